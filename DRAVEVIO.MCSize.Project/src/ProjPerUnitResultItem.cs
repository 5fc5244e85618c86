/*
 * Holds the XML document and project persistent given to the result-item serializer through its
 * two properties; no loading or saving is done here.
 */
using System.Xml;

namespace DRAVEVIO.MCSize.Project
{
    /// <summary>
    /// 序列化/反序列化工作步或设备尺寸计算结果
    /// </summary>
    public class ProjPerUnitResultItem
	{
        #region Fields

        private XmlDocument xmlDoc;
		private ProjectPersistent persistent;

		#endregion

		#region Constructors

		public ProjPerUnitResultItem() 
		{}

		#endregion

		#region Properties

		public XmlDocument XmlDoc
		{
			get{ return xmlDoc; }
			set{ xmlDoc = value; }
		}

		public ProjectPersistent Persistent
		{
			get{ return persistent; }
			set{ persistent = value; }
		}

		#endregion
	}
}
