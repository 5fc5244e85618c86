/*
 * Serializes the item lists of three parameters, SegmentData, LoadProfile and LoadCycle, as
 * ParamItem child elements and rebuilds them on load. SaveXML writes one ParamItem per item, with
 * its fields as attributes and numbers passed through ConvertToGlobal. LoadXml clears the
 * parameter's items, then creates or reads one item per child node, parsing attributes by position
 * and passing numbers through ConvertToLocal. Because attributes are read by index, LoadXml
 * depends on the attribute order that SaveXML writes. SaveXML needs XmlDoc set, and parameters
 * with any other name are neither written nor read.
 */
using System.Collections;
using System.Xml;
using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.Project
{
	/// <summary>
	/// 工作步、设备基本参数明细XML序列化、反序列化
	/// </summary>
	public class ProjPerUnitParamItem
	{
        #region Fields

        /// <summary>
        /// Document that SaveXML creates elements and attributes in.
        /// </summary>
        private XmlDocument xmlDoc;
		private ProjectPersistent persistent;
		private HashList perUnitParamItemCol;

		#endregion

		#region Constructors

		public ProjPerUnitParamItem() {}

		#endregion

		#region Properties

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
		
		#region LoadXML_Methods

		/// <summary>
		/// 反序列化工作步和设备参数明细
		/// </summary>
		/// <param name="unitParam"></param>
		/// <param name="currNode"></param>
		public void LoadXml(UnitParam unitParam, XmlNode currNode) 
		{    
			perUnitParamItemCol = new HashList(); 

		    ArrayList obj = unitParam.Items;
		    // Items are removed from the end, so each RemoveAt leaves the lower indexes in place;
		    // the list is empty before it is refilled.
		    for (int index = unitParam.Items.Count - 1; index >= 0; index--)
		    {
		        unitParam.Items.RemoveAt(index);
		    }

			// A node without children leaves the parameter with an empty item list.
			if (currNode.ChildNodes.Count > 0) 
			{
				if (unitParam.Name.Equals("SegmentData"))
				{
					// One empty UnitParamItem is added per child node; the loop below then fills
					// the items of obj in list order.
					for (int index = 0; index < currNode.ChildNodes.Count; index++) 
					{  
						unitParam.Items.Add(new UnitParamItem());    
					}

					int itemTeller = 0;
					// Each item is paired with the child node at the same position, and the loop
					// stops at the first position that has no child.
					foreach (UnitParamItem currParamItem in obj) 
					{  
						XmlNode curNode = currNode.ChildNodes.Item(itemTeller);
						if (curNode == null)
						{
							break;
						}

						// Attribute indexes 0 to 6 are RowNum, SegmentType, CurveType, Time,
						// Speed, Distance and AccelDecel, the order SaveXML writes them. CurveType
						// is parsed ignoring case, and the float fields go through ConvertToLocal
						// before float.Parse.
						currParamItem.RowNum       = int.Parse(currNode.ChildNodes.Item(itemTeller).Attributes.Item(0).Value); 
						currParamItem.SegmentType  =           currNode.ChildNodes.Item(itemTeller).Attributes.Item(1).Value;
                        currParamItem.TypeOfCurve  = (CurveType)System.Enum.Parse(typeof(CurveType), currNode.ChildNodes.Item(itemTeller).Attributes.Item(2).Value, true);                                              
                        currParamItem.Time         = float.Parse(Utility.ConvertToLocal(currNode.ChildNodes.Item(itemTeller).Attributes.Item(3).Value));
						currParamItem.Speed        = float.Parse(Utility.ConvertToLocal(currNode.ChildNodes.Item(itemTeller).Attributes.Item(4).Value));
						currParamItem.Distance     = float.Parse(Utility.ConvertToLocal(currNode.ChildNodes.Item(itemTeller).Attributes.Item(5).Value)); 
						currParamItem.AccelDecl    = float.Parse(Utility.ConvertToLocal(currNode.ChildNodes.Item(itemTeller).Attributes.Item(6).Value)); 

						itemTeller++;
					}
				}
				else if (unitParam.Name.Equals("LoadProfile")) 
				{
					for (int index = 0; index < currNode.ChildNodes.Count; index++) 
					{  
						unitParam.Items.Add(new SupplyParamItem());
					}

					int iterator = 0;
					foreach (SupplyParamItem currParamItem in obj) 
					{
						XmlNode curNode = currNode.ChildNodes.Item(iterator);
						if (curNode == null)
						{
							break;
						}

						// Attribute 0 is InvID, kept as text; attribute 1 is CycleTime and
						// attribute 2 is PhaseShift, matching SaveXML's order.
						currParamItem.InvID      = currNode.ChildNodes.Item(iterator).Attributes.Item(0).Value; 
						currParamItem.CycleTime  = float.Parse(Utility.ConvertToLocal(currNode.ChildNodes.Item(iterator).Attributes.Item(1).Value));
						currParamItem.PhaseShift = float.Parse(Utility.ConvertToLocal(currNode.ChildNodes.Item(iterator).Attributes.Item(2).Value));  
					    iterator++;
					}
				}
				else if (unitParam.Name.Equals("LoadCycle"))
				{
					// LoadCycle builds its points directly: attribute 0 (Time) becomes X and
					// attribute 1 (Pdc) becomes Y, and each point is appended in document order.
					for (int counter = 0; counter < currNode.ChildNodes.Count; counter++) 
					{
						XmlNode cuuNode = currNode.ChildNodes.Item(counter);
						if (cuuNode == null)
						{
							return;
						}

						FloatPoint point  = new FloatPoint();
						point.X = float.Parse(Utility.ConvertToLocal(currNode.ChildNodes.Item(counter).Attributes.Item(0).Value));
						point.Y = float.Parse(Utility.ConvertToLocal(currNode.ChildNodes.Item(counter).Attributes.Item(1).Value));  
						unitParam.Items.Add(point); 
					}

				}
			}
		}

		#endregion

		#region SaveXML_Methods

		public void SaveXML(UnitParam tmpUnitParam, XmlElement elmLastUnitParam)
		{
			XmlAttribute xmlAttr;
			XmlElement elmLastUnitParamItem;
			IEnumerator enumerator = null;
			ArrayList paramItems = tmpUnitParam.Items;

			// An empty list writes no ParamItem children, which LoadXml reads back as an empty
			// list.
			if (tmpUnitParam.Items.Count > 0) 
			{
				if (tmpUnitParam.Name.Equals("SegmentData"))
				{
					enumerator = paramItems.GetEnumerator();
				    
					while (enumerator.MoveNext())  
					{ 
						// The cast requires every SegmentData item to be a UnitParamItem; an item
						// of any other type throws InvalidCastException.
						UnitParamItem currParamItem = (UnitParamItem)enumerator.Current;
						elmLastUnitParamItem = xmlDoc.CreateElement("ParamItem");
						elmLastUnitParam.AppendChild(elmLastUnitParamItem);

                        xmlAttr = xmlDoc.CreateAttribute("RowNum");
                        xmlAttr.Value = currParamItem.RowNum.ToString();
                        elmLastUnitParamItem.Attributes.SetNamedItem(xmlAttr);
						
                        xmlAttr = xmlDoc.CreateAttribute("SegmentType");
                        xmlAttr.Value = currParamItem.SegmentType.ToString();
                        elmLastUnitParamItem.Attributes.SetNamedItem(xmlAttr);

                        xmlAttr = xmlDoc.CreateAttribute("CurveType");
                        xmlAttr.Value = currParamItem.TypeOfCurve.ToString();
                        elmLastUnitParamItem.Attributes.SetNamedItem(xmlAttr);

                        xmlAttr = xmlDoc.CreateAttribute("Time");
                        // Floats are formatted with ToString and then passed through
                        // ConvertToGlobal, the reverse of the ConvertToLocal step in LoadXml.
                        xmlAttr.Value = Utility.ConvertToGlobal(currParamItem.Time.ToString());
                        elmLastUnitParamItem.Attributes.SetNamedItem(xmlAttr);
						
                        xmlAttr = xmlDoc.CreateAttribute("Speed");
                        xmlAttr.Value = Utility.ConvertToGlobal(currParamItem.Speed.ToString());
                        elmLastUnitParamItem.Attributes.SetNamedItem(xmlAttr);

                        xmlAttr = xmlDoc.CreateAttribute("Distance");
                        xmlAttr.Value = Utility.ConvertToGlobal(currParamItem.Distance.ToString());
                        elmLastUnitParamItem.Attributes.SetNamedItem(xmlAttr);
						
                        xmlAttr = xmlDoc.CreateAttribute("AccelDecel");
                        xmlAttr.Value = Utility.ConvertToGlobal(currParamItem.AccelDecl.ToString());
                        elmLastUnitParamItem.Attributes.SetNamedItem(xmlAttr);
					}
				}
				else if (tmpUnitParam.Name.Equals("LoadProfile"))
				{
					enumerator = paramItems.GetEnumerator();
					while (enumerator.MoveNext())  
					{ 
						SupplyParamItem currParamItem = (SupplyParamItem)enumerator.Current;
                        elmLastUnitParamItem = xmlDoc.CreateElement("ParamItem");
                        elmLastUnitParam.AppendChild(elmLastUnitParamItem);						

                        xmlAttr = xmlDoc.CreateAttribute("InvID");                        
                        xmlAttr.Value = currParamItem.InvID.ToString();
                        elmLastUnitParamItem.Attributes.SetNamedItem(xmlAttr);
						
                        xmlAttr = xmlDoc.CreateAttribute("CycleTime");                        
                        // CycleTime and PhaseShift are converted to the global format so
                        // LoadXml can convert them back to local before parsing.
                        xmlAttr.Value = Utility.ConvertToGlobal(currParamItem.CycleTime.ToString());
                        elmLastUnitParamItem.Attributes.SetNamedItem(xmlAttr);
						
                        xmlAttr = xmlDoc.CreateAttribute("PhaseShift");                        
                        xmlAttr.Value = Utility.ConvertToGlobal(currParamItem.PhaseShift.ToString());
                        elmLastUnitParamItem.Attributes.SetNamedItem(xmlAttr);
					}
				}
				else if (tmpUnitParam.Name.Equals("LoadCycle"))
				{
					enumerator = paramItems.GetEnumerator();
					while (enumerator.MoveNext())  
					{ 
						// Each point becomes a ParamItem whose Time comes from X and whose Pdc
						// comes from Y.
						FloatPoint currParamItem = (FloatPoint)enumerator.Current;
						elmLastUnitParamItem = xmlDoc.CreateElement("ParamItem");
						elmLastUnitParam.AppendChild(elmLastUnitParamItem);
						xmlAttr = xmlDoc.CreateAttribute("Time");
						// Load cycle points are also converted to the global format, and
						// LoadXml converts them on read.
						xmlAttr.Value = Utility.ConvertToGlobal(currParamItem.X.ToString());
						elmLastUnitParamItem.Attributes.SetNamedItem(xmlAttr);
						xmlAttr = xmlDoc.CreateAttribute("Pdc");
						xmlAttr.Value = Utility.ConvertToGlobal(currParamItem.Y.ToString());
						elmLastUnitParamItem.Attributes.SetNamedItem(xmlAttr);
					}
				}
			}
		}

		#endregion
	}
}
