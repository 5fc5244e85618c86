/*
 * Moves a unit's parameters between the in-memory configuration and project XML. LoadXml picks the
 * global unit or the unit found by id, applies the gear or converter required types first, then
 * matches each unit parameter to its Parameter or Catalog node. It converts and stores each value,
 * and records rejected ones in the global unit's error list. SaveXml does the reverse: it writes
 * parameters under the unit element or the general element, then selected results. Persistent must
 * be set before either call and XmlDoc before SaveXml; item lists are handed to the persistent's
 * UnitParamItemPersistent in both directions.
 */
using System;
using System.Xml;
using DRAVEVIO.MCSize.Config;
using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.Project
{
	/// <summary>
	/// 此类负责工作步、设备基本参数XML序列化、反序列化
	/// </summary>
	public class ProjPerUnitParam
	{
		#region Fields

		/// <summary>
		/// Source of the configuration, the error list, OpenStatus and the item serializer used by
		/// both LoadXml and SaveXml.
		/// </summary>
		private ProjectPersistent persistent;
		/// <summary>
		/// Document that SaveXml creates its elements and attributes in; LoadXml reads only from
		/// the node it is given.
		/// </summary>
		private XmlDocument xmlDoc;

		#endregion

		#region Constructors

		public ProjPerUnitParam()
		{
		}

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

		#region LoadXML_Methods

        /// <summary>
		/// 反序列化工作步或设备基本参数，如齿轮箱尺寸计算方式等，并配置低一级对象（如该工作步下的
        /// 不同工况）XML反序列化结构
        /// </summary>
        /// <param name="uType">序列化对象类型</param>
        /// <param name="id">对象标示符号</param>
        /// <param name="currNode">当前对象序列化节点</param>
        public void LoadXml(string uType, string id, XmlNode currNode)
		{
			Unit unit = null;
			XmlNode pNode;
			ParameterType paramType = ParameterType.EnumParam;
			ReturnType rtType = ReturnType.Valid;
			string value = string.Empty;
		    bool boolRet = false;

			// Both "Global" and "General" map to the single global unit, so id is ignored for
			// them. Any other type name is looked up by id, and the as cast gives null when that
			// entry is not a Unit.
			if (uType.Equals("Global") || uType.Equals("General")) 
            {
				unit = persistent.Config.GlobalUnit;
			} 
            else 
            {
				unit = persistent.Config.AllUnits[id] as Unit;
			}

			// Gear units need R1, R2 and R3 required-type nodes in currNode, and converter units
			// need RequiredType. SelectSingleNode returns null for a missing node, so the
			// Attributes access that follows would throw. These values are set through
			// SetParamValueSpecial before the general loop runs.
			if (unit.TypeOfUnit.UnitTypeName == NodeType.Gear) 
            {
				XmlNode nodeRatio2, nodeRatio3; 
				nodeRatio2 = currNode.SelectSingleNode("Parameter[@Name = \"R1RequiredType\"]");		
				value      = nodeRatio2.Attributes.GetNamedItem("Value").Value;
				unit.SetParamValueSpecial(persistent.Config, "R1RequiredType", new string[,]{{value}});	
				
				nodeRatio2 = currNode.SelectSingleNode("Parameter[@Name = \"R2RequiredType\"]");		
				value      = nodeRatio2.Attributes.GetNamedItem("Value").Value;
				unit.SetParamValueSpecial(persistent.Config, "R2RequiredType", new string[,]{{value}});

				nodeRatio3 = currNode.SelectSingleNode("Parameter[@Name = \"R3RequiredType\"]");		
				value      = nodeRatio3.Attributes.GetNamedItem("Value").Value;
				unit.SetParamValueSpecial(persistent.Config, "R3RequiredType", new string[,]{{value}});
			}
            else if (unit.TypeOfUnit.UnitTypeName == NodeType.Converter)
            {
                XmlNode nodeConv = currNode.SelectSingleNode("Parameter[@Name = \"RequiredType\"]");
                value = nodeConv.Attributes.GetNamedItem("Value").Value;
                unit.SetParamValueSpecial(persistent.Config, "RequiredType", new string[,]{{value}});
            }
		    
			// Each parameter defined on the unit is looked up in the XML; a parameter with no
			// matching node keeps its current value.
			foreach (object obj in unit.UnitParamsCol.AllValues)
			{
				UnitParam currUnitParam = obj as UnitParam;
				pNode = searchAttribute(currNode, currUnitParam);
				string[,] pStrArray = new string[,]{{""}} as string[,];
				if (pNode != null)
				{
					// Type holds the integer value of ParameterType as SaveXml writes it; a
					// non-numeric value makes Int32.Parse throw.
					paramType = (ParameterType)Int32.Parse(pNode.Attributes.GetNamedItem("Type").Value);                   

					pStrArray= new string[,]{{pNode.Attributes.GetNamedItem("Value").Value}};
					switch (paramType)
					{
						case ParameterType.EnumParam:
							rtType = unit.SetParamValue(persistent.Config, currUnitParam.Name, pStrArray, false);
							break;
						case ParameterType.NumParam:
							// Numeric values were passed through ConvertToGlobal by SaveXml, so
							// ConvertToLocal reverses that step before SetParamValue sees the
							// string.
							pStrArray[0,0]  = Utility.ConvertToLocal(pStrArray[0, 0]);
                            rtType   = unit.SetParamValue(persistent.Config, currUnitParam.Name, pStrArray, false);
							break;
						case ParameterType.TxtParam:
							rtType   = unit.SetParamTxtValue(persistent.Config, currUnitParam.Name, pStrArray[0,0], true);
							break;
						// Item lists are rebuilt from the node's children by the item serializer
						// and always count as valid here.
						case ParameterType.ItemParam:
							rtType = ReturnType.Valid;
							persistent.UnitParamItemPersistent.LoadXml(currUnitParam, pNode);
							break;
						case ParameterType.TxtValParam:
							rtType   = unit.SetParamTxtValue(persistent.Config, currUnitParam.Name, pNode.Attributes.GetNamedItem("Value").Value, false);
							break;
						default:
							break;
					}

					// When the Config unit rejects a stored MaxSpeedRule value and that value is
					// one of the three listed strings, it is replaced by "Standard". Any other
					// rejected value stays NotValid and is reported below.
					if (unit.TypeOfUnit.UnitTypeName == NodeType.Config && currUnitParam.Name.Equals("MaxSpeedRule") && rtType != ReturnType.Valid)
					{
						if (pNode.Attributes.GetNamedItem("Value").Value.Equals("100 %")|| pNode.Attributes.GetNamedItem("Value").Value.Equals("120 %") || pNode.Attributes.GetNamedItem("Value").Value.Equals("Standard+20%"))
						{
							rtType = unit.SetParamTxtValue(persistent.Config, currUnitParam.Name, "Standard", false);//修改为取默认值
						}
					}

					// For the Config unit's Family, the stored family must exist for the stored
					// RequiredType in the motor's Family parameter. Example: RequiredType "A" with
					// Family 3 is kept only if some item has Dep1Index "A" and EnumIndex 3;
					// otherwise Family is set to "0".
					if (unit.TypeOfUnit.UnitTypeName == NodeType.Config && currUnitParam.Name.Equals("Family"))
					{
                        string reqType = currNode.SelectSingleNode("Parameter[@Name = \"RequiredType\"]").Attributes.GetNamedItem("Value").Value;
						int paramValue; 
						// A Family of 0, or one that fails to parse, leaves paramValue at 0, and
						// continue then skips both the lookup and the error report for this
						// parameter.
						Int32.TryParse(currNode.SelectSingleNode("Parameter[@Name = \"Family\"]").Attributes.GetNamedItem("Value").Value, out paramValue);
					    if (paramValue == 0)
					    {
					        continue;
					    }
						ProdParam enumPara = (ProdParam)persistent.Config.Motor.Parameters["Family"];
						foreach (ParItem item in enumPara.Items)
						{
							if (item.Dep1Index == reqType && item.EnumIndex == paramValue)
							{
								boolRet = true;
								break;
							}
						}

						if (!boolRet)
						{
							rtType = unit.SetParamTxtValue(persistent.Config, currUnitParam.Name, "0", false);	
						}
					}
				}

				// A rejected parameter does not stop loading: the message is added to the global
				// unit's DimErrors, OpenStatus is set false, and the loop goes on with the next
				// parameter.
				if (rtType == ReturnType.NotValid)
				{
					persistent.Config.GlobalUnit.DimErrors.Add(unit.TypeOfUnit.UnitTypeName + " parameter " + currUnitParam.Name + " is not valid");
					persistent.OpenStatus = false;
				}
			}
		}

        #endregion

        #region SaveXML_Methods
        /// <summary>
		/// 序列化工作步及设备基本参数XML建构器
		/// </summary>
		/// <param name="unitObj"></param>
		/// <param name="elmLastUnit"></param>
		/// <param name="elmGeneral"></param>
		public void SaveXml(Unit unitObj, XmlElement elmLastUnit, XmlElement elmGeneral)
		{
			XmlAttribute xmlAttr;
			XmlElement   elmLastUnitParam, elmLastUnitResult;
			ParameterType paramType;
            string paramValue = string.Empty;
            ReturnType retType = ReturnType.Valid;
            HashList currUnitParamCol;
            ProdParam pPar;
            bool convert = false;
            string reqType;

            currUnitParamCol = unitObj.UnitParamsCol;

			foreach(object currObj in currUnitParamCol.AllValues)
			{
				UnitParam currUnitParam = currObj as UnitParam;

				// A parameter with no product definition is written as EnumParam with its
				// current value.
				pPar = unitObj.TypeOfUnit.Parameters[currUnitParam.Name] as ProdParam;
				if (pPar == null)
				{
					paramType = ParameterType.EnumParam;
					paramValue = currUnitParam.Value;
					retType = ReturnType.Valid;
				}
				else
				{
					paramType = pPar.ParamType;
					// Text parameters are written with their stored Value, but their TextValue is
					// first set again through SetParamTxtValue. Only a Valid result lets the
					// parameter be written below.
					if (paramType == ParameterType.TxtParam || paramType == ParameterType.TxtValParam)
					{
						paramValue = currUnitParam.Value;
						retType = unitObj.SetParamTxtValue(persistent.Config, currUnitParam.Name, currUnitParam.TextValue, convert);
					}
					else
					{
						paramValue = currUnitParam.Value;
						retType = ReturnType.Valid;
					}
				}

				// There are three write paths. CATALOG parameters on the Config unit become
				// Catalog elements, LOC parameters on the global unit go under elmGeneral, and any
				// other non-LOC parameter becomes a Parameter under elmLastUnit. A CATALOG
				// parameter on a non-Config unit takes the third path; LOC parameters on other
				// units, and anything not Valid, are not written.
				if (retType == ReturnType.Valid && currUnitParam.Category.Equals("CATALOG") && unitObj.TypeOfUnit.UnitTypeName == NodeType.Config)
				{
					reqType = (unitObj.UnitParamsCol["RequiredType"] as UnitParam).TextValue;
					// Only catalog entries for the selected existing motor kind are saved. With
					// RequiredType ExistingServoMotor, names starting with Servo are written; with
					// ExistingInductionMotor, names starting with Std are written. Other CATALOG
					// parameters of the Config unit are dropped, because this branch has already
					// been taken and the later branches are skipped.
					if ((reqType.Equals("ExistingServoMotor") && currUnitParam.Name.StartsWith("Servo")) || (reqType.Equals("ExistingInductionMotor") && currUnitParam.Name.StartsWith("Std")))
					{
						elmLastUnitParam = xmlDoc.CreateElement("Catalog");
						elmLastUnit.AppendChild(elmLastUnitParam);
						//UnitParamName
						xmlAttr = xmlDoc.CreateAttribute("Name");
						xmlAttr.Value = currUnitParam.Name;
						elmLastUnitParam.Attributes.SetNamedItem(xmlAttr);
						//ParamValue
						xmlAttr = xmlDoc.CreateAttribute("Type");
						xmlAttr.Value = ((int)paramType).ToString();
						elmLastUnitParam.Attributes.SetNamedItem(xmlAttr);
						xmlAttr = xmlDoc.CreateAttribute("Value");
						// An empty numeric catalog value is written as "0" instead of being passed
						// through ConvertToGlobal.
						if (paramType == ParameterType.NumParam && string.IsNullOrEmpty(paramValue))
						{
							xmlAttr.Value = "0";
						}
						else
						{
							xmlAttr.Value = Utility.ConvertToGlobal(paramValue);
						}
						elmLastUnitParam.Attributes.SetNamedItem(xmlAttr);
						//UnitParamUnit
						xmlAttr = xmlDoc.CreateAttribute("Unit");
						xmlAttr.Value = currUnitParam.Unit;
						elmLastUnitParam.Attributes.SetNamedItem(xmlAttr);
						//Sonder-Look
						persistent.UnitParamItemPersistent.SaveXML(currUnitParam, elmLastUnitParam);
					}
				}
                else if (retType == ReturnType.Valid && currUnitParam.Category.Equals("LOC") && unitObj.TypeOfUnit.UnitTypeName.ToString().Equals("Global"))
                {
					// Global LOC parameters go under the general element with no Unit attribute;
					// on load, LoadXml maps both "General" and "Global" to the global unit.
					elmLastUnitParam = xmlDoc.CreateElement("Parameter");
					elmGeneral.AppendChild(elmLastUnitParam);
					//UnitParamName
					xmlAttr = xmlDoc.CreateAttribute("Name");
					xmlAttr.Value = currUnitParam.Name;
					elmLastUnitParam.Attributes.SetNamedItem(xmlAttr);
					//ParamValue
					xmlAttr = xmlDoc.CreateAttribute("Type");
					xmlAttr.Value = ((int)paramType).ToString();
					elmLastUnitParam.Attributes.SetNamedItem(xmlAttr);
                    //不管什么类型，将全部数值全部转换到全局单位后保存到工程文件统一单位
                    xmlAttr = xmlDoc.CreateAttribute("Value");
                    xmlAttr.Value = Utility.ConvertToGlobal(paramValue);
					elmLastUnitParam.Attributes.SetNamedItem(xmlAttr);
					//Sonder-Look
					persistent.UnitParamItemPersistent.SaveXML(currUnitParam, elmLastUnitParam);
				}
				else if (retType == ReturnType.Valid && !currUnitParam.Category.Equals("LOC"))
				{	
					elmLastUnitParam = xmlDoc.CreateElement("Parameter");
					elmLastUnit.AppendChild(elmLastUnitParam);
					//UnitParamName
					xmlAttr = xmlDoc.CreateAttribute("Name");
					xmlAttr.Value = currUnitParam.Name;
					elmLastUnitParam.Attributes.SetNamedItem(xmlAttr);
					//ParamValue
					xmlAttr = xmlDoc.CreateAttribute("Type");
					xmlAttr.Value = ((int)paramType).ToString();
					elmLastUnitParam.Attributes.SetNamedItem(xmlAttr);
                    //不管什么类型，将全部数值全部转换到全局单位后保存到工程文件统一单位
                    xmlAttr = xmlDoc.CreateAttribute("Value");
                    xmlAttr.Value = Utility.ConvertToGlobal(paramValue);
					elmLastUnitParam.Attributes.SetNamedItem(xmlAttr);
					//UnitParamUnit
					xmlAttr = xmlDoc.CreateAttribute("Unit");
					xmlAttr.Value = currUnitParam.Unit;
					elmLastUnitParam.Attributes.SetNamedItem(xmlAttr);
					//Sonder-Look
					persistent.UnitParamItemPersistent.SaveXML(currUnitParam, elmLastUnitParam);
				}
			}
			
            // Only Supply, Drive and Config units save results. Each gets the TypeDesignation item
            // of its Catalog result and the DimState item of its Result result, each written as a
            // UnitResult element only when it is found.
            switch (unitObj.TypeOfUnit.UnitTypeName)
            {
                case NodeType.Supply:
                case NodeType.Drive:
                case NodeType.Config:
                    // Either result may be missing; each one is checked for null before its item
                    // is looked up.
                    UnitResult catal = Module.GetObjectInCol("Catalog", unitObj.UnitResultCol) as UnitResult;
                    UnitResult reslt = Module.GetObjectInCol("Result", unitObj.UnitResultCol) as UnitResult;
                    if (reslt != null || catal != null)
                    {
                        ResItem currResItem = catal == null ? null : Module.GetObjectInCol("TypeDesignation", catal.Items) as ResItem;
                        if (currResItem != null)
                        {
                            elmLastUnitResult = xmlDoc.CreateElement("UnitResult");
                            elmLastUnit.AppendChild(elmLastUnitResult);
                            //UnitResultName
                            xmlAttr = xmlDoc.CreateAttribute("Name");
                            xmlAttr.Value = currResItem.ResName;
                            elmLastUnitResult.Attributes.SetNamedItem(xmlAttr);
                            //UnitResultItemValue
                            xmlAttr = xmlDoc.CreateAttribute("Value");
                            xmlAttr.Value = Utility.ConvertToGlobal(currResItem.Value);
                            elmLastUnitResult.Attributes.SetNamedItem(xmlAttr);
                            //UnitResultItemUnit
                            xmlAttr = xmlDoc.CreateAttribute("Unit");
                            xmlAttr.Value = currResItem.Unit;
                            elmLastUnitResult.Attributes.SetNamedItem(xmlAttr);
                        }
                        currResItem = reslt == null ? null : Module.GetObjectInCol("DimState", reslt.Items) as ResItem;
                        if (currResItem != null)
                        {
                            elmLastUnitResult = xmlDoc.CreateElement("UnitResult");
                            elmLastUnit.AppendChild(elmLastUnitResult);
                            //UnitResultName
                            xmlAttr = xmlDoc.CreateAttribute("Name");
                            xmlAttr.Value = currResItem.ResName;
                            elmLastUnitResult.Attributes.SetNamedItem(xmlAttr);
                            //UnitResultItemValue
                            xmlAttr = xmlDoc.CreateAttribute("Value");
                            xmlAttr.Value = Utility.ConvertToGlobal(currResItem.Value);
                            elmLastUnitResult.Attributes.SetNamedItem(xmlAttr);
                            //UnitResultItemUnit
                            xmlAttr = xmlDoc.CreateAttribute("Unit");
                            xmlAttr.Value = currResItem.Unit;
                            elmLastUnitResult.Attributes.SetNamedItem(xmlAttr);
                        }
                    }
                    break;
                default:
                    break;
            }
		}

		#endregion

		#region Other_Methods

		/// <summary>
		/// Finds the saved node for a parameter by Name: CATALOG parameters are matched against
		/// Catalog elements and all others against Parameter elements. A missing MaxSpeedRule falls
		/// back to a node named InstantOverspeed, so a file holding that name still loads into
		/// MaxSpeedRule.
		/// </summary>
		private XmlNode searchAttribute(XmlNode node, UnitParam unitParam)
		{
			switch (unitParam.Category)
			{
				case "CATALOG":
					return node.SelectSingleNode("Catalog[@Name = \"" + unitParam.Name + "\"]");
				default:
					XmlNode fpNode = node.SelectSingleNode("Parameter[@Name = \"" + unitParam.Name + "\"]");
					if (fpNode == null && unitParam.Name.Equals("MaxSpeedRule"))
					{
						fpNode = node.SelectSingleNode("Parameter[@Name = 'InstantOverspeed']");
					}
					return fpNode;
			}
		}

		#endregion
	}
}
