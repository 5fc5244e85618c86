/*
 * Carries the shared XML document and the ProjectPersistent back-reference for result items.
 * ProjectPersistent assigns itself when constructed, hands over the document only while saving,
 * and clears it afterwards.
 */
using System.Xml;
using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.Project
{
	#region Class ProjPerResItem
	public class ProjPerResItem
	{
		public ProjPerResItem()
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
	#endregion
}
