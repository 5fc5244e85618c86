/*
 * Writes the unit tree to the project XML and reads it back. The tree is stored as a flat list of
 * Unit elements under the document element, linked by ID and FatherID attributes, plus one General
 * element for global parameters. Both directions work on the XmlDoc that ProjectPersistent assigns
 * beforehand, and each element's parameter content is handed to Persistent.UnitParamPersistent.
 * Saving walks the tree depth first, so a parent's element always comes before its children's.
 */
using System;
using System.Xml;
using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.Project
{
	#region Class ProjPerUnit
	public class ProjPerUnit
	{
		public ProjPerUnit()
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

		/// <summary>
		/// Reads every child of the document element except General as a unit, registering its ID
		/// and FatherID in the configuration before its parameters are loaded from the same node. A
		/// child missing Type, ID or FatherID gets null from GetNamedItem and throws on .Value.
		/// </summary>
		public void LoadXml()
		{
			XmlNode aNode;
			int count;
			int i;
			count = xmlDoc.DocumentElement.ChildNodes.Count;
			for (i = 0; i < count; i++)
			{
				// Found unit and parameters
				aNode = xmlDoc.DocumentElement.ChildNodes.Item(i);
				// General holds global parameters and is handled after the loop, once every unit
				// has been inserted.
				if (aNode.LocalName.Equals("General"))
					continue;
				string p1 = aNode.Attributes.GetNamedItem("Type").Value;
				string p2 = aNode.Attributes.GetNamedItem("ID").Value;
				string p3 = aNode.Attributes.GetNamedItem("FatherID").Value;;

				// SaveXml writes parents before their children, so for a file it produced, the
				// FatherID named here has already been inserted.
				Persistent.Config.InsertUnit(p2, p3);

				Persistent.UnitParamPersistent.LoadXml(p1, p2, aNode);
			}

			// Global params
			aNode = xmlDoc.DocumentElement.SelectSingleNode("General");
			if (aNode != null)
			{
				string p1 = aNode.LocalName;
				// Pass in empty guiid
				Persistent.UnitParamPersistent.LoadXml(p1, "", aNode);
			}
		}

		/// <summary>
		/// Writes General first, then the root unit with empty FatherID and LongID, and lets the
		/// parameter writer fill both elements before the descendants follow.
		/// </summary>
		public void SaveXml(Unit unitObj)
		{
			XmlAttribute anAttribute;
			XmlElement peranElem;
			XmlElement peranElem2 = xmlDoc.CreateElement("General");
			xmlDoc.DocumentElement.AppendChild(peranElem2);
			peranElem = xmlDoc.CreateElement("Unit");
			this.xmlDoc.DocumentElement.AppendChild(peranElem);

			anAttribute = xmlDoc.CreateAttribute("Type");
			anAttribute.Value =((object)unitObj.TypeOfUnit.UnitTypeName).ToString();
			peranElem.Attributes.SetNamedItem(anAttribute);

			anAttribute = xmlDoc.CreateAttribute("ID");
			anAttribute.Value = unitObj.Guiid;
			peranElem.Attributes.SetNamedItem(anAttribute);

			anAttribute = xmlDoc.CreateAttribute("FatherID");
			anAttribute.Value =("");
			peranElem.Attributes.SetNamedItem(anAttribute);

			anAttribute = xmlDoc.CreateAttribute("LongID");
			anAttribute.Value = "";
			peranElem.Attributes.SetNamedItem(anAttribute);

			Persistent.UnitParamPersistent.SaveXml(unitObj, peranElem, peranElem2);

			// Descendants are appended after the root as siblings of it, not nested inside it.
			LoopRecursive(unitObj);

		}

		/// <summary>
		/// Pre-order walk over Sons.AllValues: for a root R with child A whose child is B, the
		/// elements come out R, A (FatherID R), B (FatherID A). Sibling order follows AllValues.
		/// </summary>
		private void LoopRecursive(Unit unitObj)
		{
			XmlAttribute anAttribute;
			XmlElement peranElem;
			foreach(object theObject in unitObj.Sons.AllValues)
			{
				Unit theChild = theObject as Unit; 
				peranElem = xmlDoc.CreateElement("Unit");
				this.xmlDoc.DocumentElement.AppendChild(peranElem);
				anAttribute = xmlDoc.CreateAttribute("Type");
				anAttribute.Value = ((object)theChild.TypeOfUnit.UnitTypeName).ToString();
				peranElem.Attributes.SetNamedItem(anAttribute);

				anAttribute = xmlDoc.CreateAttribute("ID");
				anAttribute.Value = theChild.Guiid;
				peranElem.Attributes.SetNamedItem(anAttribute);

				anAttribute = xmlDoc.CreateAttribute("FatherID");
				anAttribute.Value = theChild.Father.Guiid;
				peranElem.Attributes.SetNamedItem(anAttribute);

				anAttribute = xmlDoc.CreateAttribute("LongID");
				anAttribute.Value = theChild.LongId;
				peranElem.Attributes.SetNamedItem(anAttribute);

				// Only the root passes the General element; descendants pass null.
				Persistent.UnitParamPersistent.SaveXml(theChild, peranElem, null);

				LoopRecursive(theChild);

			}
		}
		#endregion
		#region Private and protected fields
		private XmlDocument xmlDoc;
		private ProjectPersistent persistent;
		#endregion
	}
	#endregion
}
