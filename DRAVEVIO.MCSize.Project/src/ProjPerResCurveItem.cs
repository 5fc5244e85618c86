/*
 * Holds the XML document and the owning ProjectPersistent for result curve items.
 * ProjectPersistent sets the back-reference when it is constructed and sets the document only
 * while a save runs.
 */
using System.Xml;
using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.Project
{
	public class ProjPerResCurveItem
	{
		public ProjPerResCurveItem()
		{
		}
	
		#region Public methods and properties
		public XmlDocument XmlDoc
		{
			get { return xmlDoc; }
			set { xmlDoc = value; }
		}
		
		public ProjectPersistent Persistent
		{
			get { return persistent; }
			set { persistent = value; }
		}
		#endregion

		#region Private and protected fields
		private XmlDocument xmlDoc;
		private ProjectPersistent persistent;
		#endregion
	}
}
