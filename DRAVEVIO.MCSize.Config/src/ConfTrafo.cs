//-----------------------------------------------------------------------------
//								     Using
//-----------------------------------------------------------------------------
using System;
using DRAVEVIO.MCSize.Globals;
using System.Xml;


namespace DRAVEVIO.MCSize.Config
{
	//-----------------------------------------------------------------------------
	//			Harmonics Simulation Structures
	//-----------------------------------------------------------------------------
	internal class ConfTrafo
	{
		//-----------------------------------------------------------------------------
		//						Attributes - Properties
		//-----------------------------------------------------------------------------
		private State dimState;
		/// <summary>
		/// Set true only by SetUnitParValue for "LoadPower". GetPowerFromInverters reads it to tell
		/// a user value in the stored load input from a copy of its own result, and clears it when
		/// it makes that copy.
		/// </summary>
		protected bool userPowers;
		private string id;
		/// <summary>
		/// Load power that GetPowerFromInverters works out from the supplies. It is raised to the
		/// user's load input when that input is larger.
		/// </summary>
		private float calcLoadPower;
		/// <summary>
		/// Transformer power that GetPowerFromInverters derives from CalcLoadPower with the k1/k2
		/// weighting. It is 0 when CalcLoadPower is 0.
		/// </summary>
		private float trafoSnLoad;
		private float trafoSnLoadInput;
		private TrafoRequirement trafoRequirement;
		private TrafoType trafoType;
		private ConfAmbient confAmbient;
		private HashList colSupplys;
		/// <summary>
		/// Not created by the constructor, so it stays null until assigned through TrafoDerating.
		/// Terminate calls Clear on it and so expects it to be set.
		/// </summary>
		private HashList trafoDerating;
		/// <summary>
		/// Transformer power read from the TransformerSn entry by UpdateXMLInputParams and
		/// multiplied by 1000. ConsolidateResults uses it for the IEEE current ratios, so it stays
		/// 0 until a simulation input has been processed.
		/// </summary>
		private float harmSnTrafo;
		/// <summary>
		/// Primary voltage read from the PrimVolt entry by UpdateXMLInputParams. ConsolidateResults
		/// divides by it for the IEEE ratios.
		/// </summary>
		private float harmPrimVolt;

		/// <summary>
		/// Only the supply list and the requirement are created here. The ambient, the derating
		/// list, the type and the id keep their defaults until set through the properties.
		/// </summary>
		internal ConfTrafo()
		{
			this.colSupplys = new HashList();
			this.trafoRequirement = new TrafoRequirement();
		}// End ConfTrafo()

		//-----------------------------------------------------------------------------
		//					Fix SnLoad
		//-----------------------------------------------------------------------------
		internal float TrafoSnLoad
		{
			get{return trafoSnLoad;}
			set{trafoSnLoad = value;}
		}// End TrafoSnLoad

		//-----------------------------------------------------------------------------
		//					Fix SnLoad
		//-----------------------------------------------------------------------------
		internal float TrafoSnLoadInput
		{
			get{return trafoSnLoadInput;}
			set{trafoSnLoadInput = value;}
		}// End TrafoSnLoadInput

		//-----------------------------------------------------------------------------
		//					Fix SnLoad
		//-----------------------------------------------------------------------------
		internal float CalcLoadPower
		{
			get{return calcLoadPower;}
			set{calcLoadPower = value;}
		}// End CalcLoadPower

		//-----------------------------------------------------------------------------
		//						Trafo Derating
		//-----------------------------------------------------------------------------
		internal HashList TrafoDerating
		{
			get{return trafoDerating;}
			set{trafoDerating = value;}
		}// End set Trafo Derating

		//-----------------------------------------------------------------------
		//							ID - Get/Set
		//-----------------------------------------------------------------------
		internal string ID
		{
			get{return id;}
			set{id = value;}
		}// End ID

		//-----------------------------------------------------------------------
		//							TrafoType
		//-----------------------------------------------------------------------
		internal TrafoType ConfTrafoType
		{
			get{return this.trafoType;}
			set{this.trafoType = value;}
		}// End ConfTrafoType

		//-----------------------------------------------------------------------
		//							DimState
		//-----------------------------------------------------------------------
		internal State DimState
		{
			get{return this.dimState;}
			set{this.dimState = value;}
		}// End DimState

		//-----------------------------------------------------------------------
		//							Supllys
		//-----------------------------------------------------------------------
		internal HashList Supplys
		{
			get{return colSupplys;}
			set{colSupplys = value;}
		}// End Supplys

		//-----------------------------------------------------------------------
		//							Trafo Ambient
		//-----------------------------------------------------------------------
		internal ConfAmbient Ambient
		{
			get{return confAmbient;}
			set{confAmbient = value;}

		}// End Ambient

		//-----------------------------------------------------------------------
		//							Requirements
		//-----------------------------------------------------------------------
		internal TrafoRequirement Requirements
		{
			get{return this.trafoRequirement;}
			set{this.trafoRequirement = value;}
		}// End Requirements
		#region "Methods"
		//-----------------------------------------------------------------------
		//							Calculate
		//-----------------------------------------------------------------------
		internal virtual ReturnType Calculate()
		{
			// The base implementation does no work and reports success; derived transformer
			// classes can override it.
			return ReturnType.OK;
		}//Calculate

		//-----------------------------------------------------------------------------
		//				Build Harmonics Simulation Environment
		//-----------------------------------------------------------------------------
		internal string GetDefaultValues()
		{
			// returnValue holds the default-parameter XML returned by the last MCMD or inverter
			// visited, so the template used below is that of the last one in iteration order.
			string returnValue = string.Empty;
			NetworkCheckDefaultParams defaultParams = new NetworkCheckDefaultParams();
			// Once an MCMD supply is met, this stays true for the rest of the walk. Inverters of
			// every later supply are then counted into the motor power instead of feeding the
			// filter defaults, while inverters of supplies met before it still go through the
			// filter path.
			bool mcmdFound = false;
			float motSnSupply = 0;
			double mcmdIcont = 0;
			foreach(ConfSupply supply in this.Supplys.AllValues)
			{
				if(supply as ConfMCMD != null)
				{
					// The flag is set before this supply's own inverters are visited, so they too
					// are counted as motor power.
					mcmdFound = true;
					// The continuous current limits of all MCMD units are added up and written to
					// Icontmax at the end.
					mcmdIcont += ((ConfMCMD)supply).SelectedUnit.iContMax;
					returnValue = ((ConfMCMD)supply).GetDefaultValues();
				}
				foreach(ConfInverter confInverter in supply.Inverters.AllValues)
				{
					if(mcmdFound)
					{
						motSnSupply += confInverter.MotPcont();
					}
					else
					{
						// Each inverter's own defaults replace the previous template. The filter
						// values gathered in defaultParams are later written over it by
						// SetDefaultHarmonicsParams.
						returnValue = confInverter.GetDefaultValues();
						if(confInverter.UnitLoad.FilterTypeEnum == FilterType.ABBDSZ_ACFILTER)
						{
							// Inductances of all inverters with the same filter type are gathered
							// as a sum of reciprocals and inverted after the loop, giving the
							// parallel value: two chokes of 2 give 0.5 + 0.5 = 1, and 1/1 = 1. The
							// first inductance is used when it is positive, otherwise the second;
							// a choke with neither adds nothing.
							if(confInverter.UnitLoad.Inductance > 0)
							{
								defaultParams.LACFilter= (1/confInverter.UnitLoad.Inductance) + defaultParams.LACFilter;
							}
							else if(confInverter.UnitLoad.Inductance2 > 0)
							{
								defaultParams.LACFilter= (1/confInverter.UnitLoad.Inductance2) + defaultParams.LACFilter;
							}
							
							// Capacitances are simply added, while the DC voltage is taken from
							// the last inverter of this filter type.
							defaultParams.CdcACFilter = confInverter.UnitLoad.Capacitance + defaultParams.CdcACFilter;
							defaultParams.UdcACFilter = confInverter.UnitLoad.Udc;
						}
						else if(confInverter.UnitLoad.FilterTypeEnum == FilterType.ABBDSZ_DCFILTER)
						{
							if(confInverter.UnitLoad.Inductance > 0)
							{
								defaultParams.LDCFilter= (1/confInverter.UnitLoad.Inductance) + defaultParams.LDCFilter;
							}
							defaultParams.CdcDCFilter = confInverter.UnitLoad.Capacitance + defaultParams.CdcDCFilter;
							defaultParams.UdcDCFilter = confInverter.UnitLoad.Udc;
						}
						else if(confInverter.UnitLoad.FilterTypeEnum == FilterType.ABBDSZ_ISUFILTER)
						{
							if(confInverter.UnitLoad.Inductance > 0)
							{
								defaultParams.LISUFilter= (1/confInverter.UnitLoad.Inductance) + defaultParams.LISUFilter;
							}
							defaultParams.CdcISUFilter = confInverter.UnitLoad.Capacitance + defaultParams.CdcISUFilter;
							defaultParams.UdcISUFilter = confInverter.UnitLoad.Udc;
							// The ISU filter collects its second inductance in a separate
							// reciprocal sum, which is inverted after the loop like the first.
							if(confInverter.UnitLoad.Inductance2 > 0)
							{
								defaultParams.L2ISUFilter+= (1/confInverter.UnitLoad.Inductance2);
							}
							if(confInverter.UnitLoad.Capacitance2 > 0)
							{
								// The second ISU capacitance is also gathered as a sum of
								// reciprocals and, like the inductances, inverted afterwards.
								defaultParams.CacISUFilter = (1/confInverter.UnitLoad.Capacitance2) + defaultParams.CacISUFilter;
							}
						}
						// Cable quantities are added over every inverter handled on the filter
						// path, whatever its filter type.
						defaultParams.CableQty = confInverter.UnitLoad.CableQty + defaultParams.CableQty;
					}
				}
			}
			// Only when no MCMD was found are the reciprocal sums inverted and the choke powers
			// filled in. A sum left at 0 means no choke of that type and stays 0, which keeps the
			// division away from zero.
			if(!mcmdFound)
			{
				if(defaultParams.LDCFilter != 0)
				{
					defaultParams.LDCFilter = 1/ defaultParams.LDCFilter;
				}
				if(defaultParams.LACFilter != 0)
				{
					defaultParams.LACFilter = 1/ defaultParams.LACFilter;
				}
				if(defaultParams.LISUFilter != 0)
				{
					defaultParams.LISUFilter = 1/ defaultParams.LISUFilter;
				}
				if(defaultParams.L2ISUFilter != 0)
				{
					defaultParams.L2ISUFilter = 1/ defaultParams.L2ISUFilter;
				}
				if(defaultParams.CacISUFilter != 0)
				{
					defaultParams.CacISUFilter = 1/ defaultParams.CacISUFilter;
				}
				// The choke power for each filter type is the net motor and generator power from
				// GetPowChokeType, or 0 when no inverter uses that type.
				defaultParams.PdcDCFilter = GetPowChokeType(FilterType.ABBDSZ_DCFILTER);
				defaultParams.PdcACFilter = GetPowChokeType(FilterType.ABBDSZ_ACFILTER);
				defaultParams.PdcISUFilter = GetPowChokeType(FilterType.ABBDSZ_ISUFILTER);
			}
			// Writes every gathered value into the named entries of the template's first child
			// element. An input whose root has no children comes back as an empty string.
			returnValue = SetDefaultHarmonicsParams(returnValue,ref defaultParams);
			if(mcmdFound)
			{
				// In the MCMD case the Power entry takes the summed continuous motor power and
				// Icontmax the summed unit current, both rounded to four decimals.
				returnValue = ChangeXmlValue(returnValue,"Power",Math.Round(motSnSupply,4).ToString());
				returnValue = ChangeXmlValue(returnValue,"Icontmax",Math.Round(mcmdIcont,4).ToString());
			}
			return returnValue;
		}//GetDefaultValues

		//-----------------------------------------------------------------------------
		//					Change Values of a certain Node
		//-----------------------------------------------------------------------------
		private string ChangeXmlValue(string xmlInputData,string node,string value)
		{
			// Parameters are child elements of the root's first child, each with Name and Value
			// attributes. Every such child must carry both, because their values are read without
			// a check.
			XmlDocument xmlDocIn = new XmlDocument();
			xmlDocIn.LoadXml(xmlInputData);
			XmlElement xmlElemIn = xmlDocIn.DocumentElement;


			XmlNode xmlNodeInParams;
			XmlNamedNodeMap xmlNodeMap;
			XmlNode xmlNameNode;
			XmlNode xmlValueNode;
			int i,j;
			if(xmlElemIn.HasChildNodes)
			{
				xmlNodeInParams = xmlElemIn.FirstChild;
				j = xmlNodeInParams.ChildNodes.Count;
				for(i = 0; i < j; i++)
				{
					xmlNodeMap = xmlNodeInParams.ChildNodes[i].Attributes;
					xmlNameNode = xmlNodeMap.GetNamedItem("Name");
					xmlValueNode = xmlNodeMap.GetNamedItem("Value");
					// Only the first entry whose Name matches is changed. If none matches, or the
					// root has no children, the XML comes back re-serialized but otherwise
					// unchanged.
					if(xmlNameNode.Value == node)
					{
						xmlValueNode.Value = value;
						break;
					}
				}
			}
			return xmlDocIn.OuterXml;
		}

		//-----------------------------------------------------------------------------
		//				Consolidate Results MEthod
		//-----------------------------------------------------------------------------
		private static string[,] ZeroResults(int rows)
		{
			// Every cell is "0", so float.Parse on any cell yields 0 and a missing filter type
			// adds nothing to the sums. The ten columns follow the layout GetXMLResults fills: n,
			// f, Current, InI1, Voltage, UnU1, then the IEEE calculated and limit values.
			string[,] results = new string[rows,10];
			for(int i = 0; i < rows; i++)
			{
				for(int k = 0; k < 10; k++)
				{
					results[i,k] = "0";
				}
			}
			return results;
		}

		/// <summary>
		/// Merges the primary and secondary results of up to three filter simulations (DC, AC, ISU)
		/// into one report built on xmlInput. The report root has an identification list at child 0
		/// and a results group at child 1; in that group, child 0 is the primary winding and child
		/// 1 the secondary. Each winding holds identification values at child 0 and harmonic rows
		/// at child 1. Rows are matched by index, so every table must have at least as many rows as
		/// the template.
		/// </summary>
		private string ConsolidateResults(string xmlInput,NetworkCheckResults dcPrim,NetworkCheckResults dcSec,NetworkCheckResults acPrim,NetworkCheckResults acSec,NetworkCheckResults isuPrim,NetworkCheckResults isuSec)
		{
			XmlDocument xmlDocIn = new XmlDocument();
			xmlDocIn.LoadXml(xmlInput);
			XmlElement xmlElemIn = xmlDocIn.DocumentElement;

			XmlNode xmlRootParams;
			XmlNode xmlNodeInParams;
			XmlNamedNodeMap xmlNodeMap;
			XmlNode xmlNameNode;
			XmlNode xmlValueNode;
			XmlNode xmlHarmonicsParams;
			XmlNode xmlIdentParams;
			XmlNode xmlHarmonicsResults;


			int i,j;
			// prodVrms gathers squared primary voltages and prodVrmsSec squared primary currents.
			// Urms and UrmsSec hold the summed row-0 currents. prodV and prodISec gather the
			// secondary squares, and IrmsTotal the squared secondary currents of all rows.
			float prodVrms = 0;
			float prodVrmsSec = 0;
			float Urms = 0;
			float UrmsSec = 0;
			float Isingle = 0;
			float IsingleSec = 0;
			float IrmsTotal = 0;	
			float Vterminal = 0;
			float prodV = 0;
			float prodISec = 0;
			float VterminalSec = 0;
			float sinCosfiiDc = 0;
			float sinCosfiiAc = 0;
			float sinCosfiiIsu = 0;
			float cosfi = 0;
			float totPowFactor = 0;
			string typeDesignation = string.Empty;

			ConfTrafo2winding confTrafo = null;

			// Only a two-winding transformer supplies a type designation; for other types the
			// attribute is written empty.
			if(this.trafoType == TrafoType.TWOWINDING)
			{
				confTrafo = (ConfTrafo2winding)this;
				if(confTrafo != null)
				{
					if(confTrafo.SelectedUnit != null)
					{
						typeDesignation = confTrafo.SelectedUnit.TypeDesignation;
					}
					else
					{
						typeDesignation = string.Empty;
					}
				}
			}
			// The root element carries the type designation.
			xmlRootParams = xmlDocIn.DocumentElement;
			xmlNodeMap = xmlRootParams.Attributes;
			xmlValueNode = xmlNodeMap.GetNamedItem("TypeDesignation");
			xmlValueNode.Value = typeDesignation;
			xmlHarmonicsResults = xmlElemIn.ChildNodes[1];
			xmlNodeInParams = xmlHarmonicsResults.ChildNodes[0];
			xmlIdentParams = xmlNodeInParams.ChildNodes[0];
			xmlHarmonicsParams = xmlNodeInParams.ChildNodes[1];
			xmlRootParams = xmlHarmonicsParams;
			// j is the primary row count of the template and also sizes the zero tables, so each
			// zero table matches the template's rows.
			j = xmlRootParams.ChildNodes.Count;
			// A filter type that was never simulated has no table; a table of "0" is put in its place.
			if(dcPrim.HarmonicsResults == null)
			{
				dcPrim.HarmonicsResults = ZeroResults(j);
			}
			if(acPrim.HarmonicsResults == null)
			{
				acPrim.HarmonicsResults = ZeroResults(j);
			}
			if(isuPrim.HarmonicsResults == null)
			{
				isuPrim.HarmonicsResults = ZeroResults(j);
			}
			if(dcSec.HarmonicsResults == null)
			{
				dcSec.HarmonicsResults = ZeroResults(j);
			}
			if(acSec.HarmonicsResults == null)
			{
				acSec.HarmonicsResults = ZeroResults(j);
			}
			if(isuSec.HarmonicsResults == null)
			{
				isuSec.HarmonicsResults = ZeroResults(j);
			}
			// The terminal voltage is the row-0 voltage of the first table, in the order DC, AC,
			// ISU, that has a positive value. If none has, it stays 0.
			if(float.Parse(dcPrim.HarmonicsResults[0,4]) > 0)
			{
				Vterminal = float.Parse(dcPrim.HarmonicsResults[0, 4]);
			}
			else if(float.Parse(acPrim.HarmonicsResults[0,4]) > 0)
			{
				Vterminal = float.Parse(acPrim.HarmonicsResults[0,4]);
			}
			else if(float.Parse(isuPrim.HarmonicsResults[0,4]) > 0)
			{
				Vterminal = float.Parse(isuPrim.HarmonicsResults[0,4]);
			}
			if(float.Parse(dcSec.HarmonicsResults[0,4]) > 0)
			{
				VterminalSec = float.Parse(dcSec.HarmonicsResults[0, 4]);
			}
			else if(float.Parse(acSec.HarmonicsResults[0,4]) > 0)
			{
				VterminalSec = float.Parse(acSec.HarmonicsResults[0,4]);
			}
			else if(float.Parse(isuSec.HarmonicsResults[0,4]) > 0)
			{
				VterminalSec = float.Parse(isuSec.HarmonicsResults[0,4]);
			}
			// Urms and UrmsSec add the row-0 currents (column 2) of the three tables; they are the
			// divisors of the THD current values below.
			Urms = float.Parse(dcPrim.HarmonicsResults[0,2]) + float.Parse(acPrim.HarmonicsResults[0,2]) + float.Parse(isuPrim.HarmonicsResults[0,2]);
			UrmsSec = float.Parse(dcSec.HarmonicsResults[0,2]) + float.Parse(acSec.HarmonicsResults[0,2]) + float.Parse(isuSec.HarmonicsResults[0,2]);
			// The sine of each angle follows from cos φ as √(1 − cos²φ); for example, cos φ 0.8
			// gives 0.6. The cos φ values are the secondary ones read from the root identification
			// list, and they are used for both windings.
			sinCosfiiDc = Convert.ToSingle(Math.Sqrt(1 - Math.Pow(dcSec.Cosfii,2)));
			sinCosfiiAc = Convert.ToSingle(Math.Sqrt(1 - Math.Pow(acSec.Cosfii,2)));
			sinCosfiiIsu = Convert.ToSingle(Math.Sqrt(1 - Math.Pow(isuSec.Cosfii,2)));
			for(i = 0; i < j; i++)
			{
				xmlNodeMap = xmlHarmonicsParams.ChildNodes[i].Attributes;
				// Rows are told apart by their harmonic order attribute n. The fundamental (n = 1)
				// and the other orders are combined differently.
				if(xmlNodeMap.GetNamedItem("n").Value == "1")
				{
					// The fundamental currents of the three filter types are added as vectors:
					// active parts with cos φ, reactive parts with sin φ. For example, 100 at cos
					// φ 0.8 with the others at 0 gives √(80² + 60²) = 100.
					Isingle = Convert.ToSingle(Math.Sqrt(Math.Pow((Single.Parse(dcPrim.HarmonicsResults[i,2]) * dcSec.Cosfii + Single.Parse(acPrim.HarmonicsResults[i,2]) * acSec.Cosfii + Single.Parse(isuPrim.HarmonicsResults[i,2]) * isuSec.Cosfii),2) + Math.Pow((Single.Parse(dcPrim.HarmonicsResults[i,2]) * sinCosfiiDc + Single.Parse(acPrim.HarmonicsResults[i,2]) * sinCosfiiAc+ Single.Parse(isuPrim.HarmonicsResults[0,2]) * sinCosfiiIsu),2)));
					// Values are written with ToString and read back with Single.Parse, both in
					// the current culture, so the round trip keeps one number format.
					xmlNodeMap.GetNamedItem("Current").Value =Isingle.ToString();
					// InI1 and UnU1 are percentages of the row-0 Current and Voltage of this list.
					// When row 0 is the fundamental it has just been overwritten, so it reads 100
					// and later rows are measured against the merged fundamental. This depends on
					// the fundamental row coming first.
					xmlNodeMap.GetNamedItem("InI1").Value = (100 * Isingle / Single.Parse(xmlHarmonicsParams.ChildNodes[0].Attributes.GetNamedItem("Current").Value)).ToString();
					// The fundamental voltage is not summed; it is the terminal voltage picked
					// above.
					xmlNodeMap.GetNamedItem("Voltage").Value = Vterminal.ToString();
					xmlNodeMap.GetNamedItem("UnU1").Value = (100 * Vterminal / Single.Parse(xmlHarmonicsParams.ChildNodes[0].Attributes.GetNamedItem("Voltage").Value)).ToString();
				}
				else
				{
					// Currents and voltages of the other orders are added as root sum of squares;
					// for example, 3 and 4 give 5.
					xmlNodeMap.GetNamedItem("Current").Value = (Math.Sqrt(Math.Pow(Single.Parse(dcPrim.HarmonicsResults[i,2]),2) + Math.Pow(Single.Parse(acPrim.HarmonicsResults[i,2]),2) + Math.Pow(Single.Parse(isuPrim.HarmonicsResults[i,2]),2))).ToString();
					xmlNodeMap.GetNamedItem("InI1").Value = (100 * Single.Parse(xmlNodeMap.GetNamedItem("Current").Value) / Single.Parse(xmlHarmonicsParams.ChildNodes[0].Attributes.GetNamedItem("Current").Value)).ToString();
					xmlNodeMap.GetNamedItem("Voltage").Value = (Math.Sqrt(Math.Pow(Single.Parse(dcPrim.HarmonicsResults[i,4]),2) + Math.Pow(Single.Parse(acPrim.HarmonicsResults[i,4]),2) + Math.Pow(Single.Parse(isuPrim.HarmonicsResults[i,4]),2))).ToString();
					xmlNodeMap.GetNamedItem("UnU1").Value = (100 * Single.Parse(xmlNodeMap.GetNamedItem("Voltage").Value) / Single.Parse(xmlHarmonicsParams.ChildNodes[0].Attributes.GetNamedItem("Voltage").Value)).ToString();
					// The IEEE current is the percentage of the rated current Sn/(√3·U) built from
					// harmSnTrafo and harmPrimVolt. With TransformerSn 1000 (stored as 1,000,000)
					// and PrimVolt 400, the rated current is about 1443.4, so a current of 14.43
					// gives 1.
					xmlNodeMap.GetNamedItem("IEEECalcCurrent").Value = (Single.Parse(xmlNodeMap.GetNamedItem("Current").Value)/(harmSnTrafo/(harmPrimVolt*Math.Sqrt(3))) * 100).ToString();
					xmlNodeMap.GetNamedItem("IEEECalcVoltage").Value = (Single.Parse(xmlNodeMap.GetNamedItem("Voltage").Value)/harmPrimVolt * 100).ToString();
					// Only rows with index below 40 enter the THD sums. Rows beyond that keep
					// their merged values but are left out of the totals.
					if(i < 40)
					{
						prodVrms += Convert.ToSingle(Math.Pow(Single.Parse(xmlNodeMap.GetNamedItem("Voltage").Value),2));
						prodVrmsSec += Convert.ToSingle(Math.Pow(Single.Parse(xmlNodeMap.GetNamedItem("Current").Value),2));
					}
				}
			}

			// Next comes the primary identification list, where THD and the IEEE totals are
			// written from the sums above.
			xmlHarmonicsParams = xmlIdentParams;
			j = xmlHarmonicsParams.ChildNodes.Count;
			for(i = 0; i < j; i++)
			{
				xmlNodeMap = xmlHarmonicsParams.ChildNodes[i].Attributes;
				xmlNameNode = xmlNodeMap.GetNamedItem("Name");
				xmlValueNode = xmlNodeMap.GetNamedItem("Value");
				switch (xmlNameNode.Value)
				{
					case "THDCurrent":
						// THD current is √(sum of squared harmonic currents) divided by Urms. For
						// example, harmonics of 3 and 4 over row-0 currents adding to 100 give
						// 5/100 = 0.05, a ratio rather than a percentage.
						xmlValueNode.Value = (Math.Sqrt(prodVrmsSec)/Urms).ToString();						
						break;
					case "THDVoltage":
						xmlValueNode.Value = (Math.Sqrt(prodVrms)/Vterminal).ToString();						
						break;
					case "IEEECalcCurrent":
						// The IEEE totals repeat the per-row formulas on the root-sum-square
						// values, but without the factor 100 and rounded to three decimals.
						xmlValueNode.Value = Math.Round(Math.Sqrt(prodVrmsSec)/(harmSnTrafo/(harmPrimVolt*Math.Sqrt(3))),3).ToString();
						break;
					case "IEEECalcVoltage":
						xmlValueNode.Value = Math.Round(Math.Sqrt(prodVrms)/harmPrimVolt,3).ToString();
						break;
					default:
						break;
				}
			}


			// The secondary winding follows, with the same structure and formulas as the primary,
			// except that no IEEE values are written per row or in total.
			xmlHarmonicsResults = xmlElemIn.ChildNodes[1];
			xmlNodeInParams = xmlHarmonicsResults.ChildNodes[1];
			xmlHarmonicsParams = xmlNodeInParams.ChildNodes[1];
			xmlIdentParams = xmlNodeInParams.ChildNodes[0];

			xmlRootParams = xmlHarmonicsParams;
			j = xmlRootParams.ChildNodes.Count;
			for(i = 0; i < j; i++)
			{
				xmlNodeMap = xmlRootParams.ChildNodes[i].Attributes;
				if(xmlNodeMap.GetNamedItem("n").Value == "1")
				{
					// The secondary fundamental uses the same vector sum, built from the secondary
					// tables.
					IsingleSec = Convert.ToSingle(Math.Sqrt(Math.Pow((Single.Parse(dcSec.HarmonicsResults[i,2]) * dcSec.Cosfii + Single.Parse(acSec.HarmonicsResults[i,2]) * acSec.Cosfii + Single.Parse(isuSec.HarmonicsResults[i,2]) * isuSec.Cosfii),2) + Math.Pow((Single.Parse(dcSec.HarmonicsResults[i,2]) * sinCosfiiDc + Single.Parse(acSec.HarmonicsResults[i,2]) * sinCosfiiAc+ Single.Parse(isuSec.HarmonicsResults[0,2]) * sinCosfiiIsu),2)));
					xmlNodeMap.GetNamedItem("Current").Value = IsingleSec.ToString();
					xmlNodeMap.GetNamedItem("InI1").Value = (100 * IsingleSec / Single.Parse(xmlHarmonicsParams.ChildNodes[0].Attributes.GetNamedItem("Current").Value)).ToString();
					xmlNodeMap.GetNamedItem("Voltage").Value = VterminalSec.ToString();
					xmlNodeMap.GetNamedItem("UnU1").Value = (100 * VterminalSec / Single.Parse(xmlHarmonicsParams.ChildNodes[0].Attributes.GetNamedItem("Voltage").Value)).ToString();
				}
				else
				{
					xmlNodeMap.GetNamedItem("Current").Value = (Math.Sqrt(Math.Pow(Single.Parse(dcSec.HarmonicsResults[i,2]),2) + Math.Pow(Single.Parse(acSec.HarmonicsResults[i,2]),2) + Math.Pow(Single.Parse(isuSec.HarmonicsResults[i,2]),2))).ToString();
					xmlNodeMap.GetNamedItem("InI1").Value = (100 * Single.Parse(xmlNodeMap.GetNamedItem("Current").Value) / Single.Parse(xmlHarmonicsParams.ChildNodes[0].Attributes.GetNamedItem("Current").Value)).ToString();
					xmlNodeMap.GetNamedItem("Voltage").Value = (Math.Sqrt(Math.Pow(Single.Parse(dcSec.HarmonicsResults[i,4]),2) + Math.Pow(Single.Parse(acSec.HarmonicsResults[i,4]),2) + Math.Pow(Single.Parse(isuSec.HarmonicsResults[i,4]),2))).ToString();
					xmlNodeMap.GetNamedItem("UnU1").Value = (100 * Single.Parse(xmlNodeMap.GetNamedItem("Voltage").Value) / Single.Parse(xmlHarmonicsParams.ChildNodes[0].Attributes.GetNamedItem("Voltage").Value)).ToString();

					if(i < 40)
					{
						prodV += Convert.ToSingle(Math.Pow(Single.Parse(xmlNodeMap.GetNamedItem("Voltage").Value),2));
						prodISec += Convert.ToSingle(Math.Pow(Single.Parse(xmlNodeMap.GetNamedItem("Current").Value),2));
					}
				}
				// IrmsTotal adds the squared current of every secondary row, including the
				// fundamental and rows from index 40 on, so its root is the total current used for
				// the power factor.
				IrmsTotal += Convert.ToSingle(Math.Pow(Single.Parse(xmlNodeMap.GetNamedItem("Current").Value),2));
			}


			//----------------------- Identification Params - Cosfi and Fundamental PowerFactor
			xmlHarmonicsParams = xmlIdentParams;
			j = xmlHarmonicsParams.ChildNodes.Count;
			for(i = 0; i < j; i++)
			{
				xmlNodeMap = xmlHarmonicsParams.ChildNodes[i].Attributes;
				xmlNameNode = xmlNodeMap.GetNamedItem("Name");
				xmlValueNode = xmlNodeMap.GetNamedItem("Value");
				switch (xmlNameNode.Value)
				{
					case "THDCurrent":
						xmlValueNode.Value = (Math.Sqrt(prodISec)/UrmsSec).ToString();						
						break;
					case "THDVoltage":
						xmlValueNode.Value = (Math.Sqrt(prodV)/VterminalSec).ToString();						
						break;
					default:
						break;
				}
			}


			// Last, the root's own identification list gets cos φ and the total power factor of
			// the secondary side.
			xmlHarmonicsResults = xmlElemIn.ChildNodes[0];
			j = xmlHarmonicsResults.ChildNodes.Count;
			for(i = 0; i < j; i++)
			{
				xmlNodeMap = xmlHarmonicsResults.ChildNodes[i].Attributes;
				xmlNameNode = xmlNodeMap.GetNamedItem("Name");
				xmlValueNode = xmlNodeMap.GetNamedItem("Value");
				switch (xmlNameNode.Value)
				{
					case "Cosfi":
						if(IsingleSec != 0)
						{
							// Cos φ is the active part of the vector sum divided by its magnitude:
							// 100 at cos φ 0.8 alone gives 80 / 100 = 0.8. It stays 0 when the
							// fundamental is 0.
							cosfi = (Single.Parse(dcSec.HarmonicsResults[0,2]) * dcSec.Cosfii + Single.Parse(acSec.HarmonicsResults[0,2]) * acSec.Cosfii + Single.Parse(isuSec.HarmonicsResults[0,2]) * isuSec.Cosfii) / IsingleSec;
						}
						else
						{
							cosfi = 0;
						}
						xmlValueNode.Value = cosfi.ToString();
						break;
					// Total power factor = fundamental current × cos φ / RMS current.
					// This relies on Cosfi coming before TotPowerFactor in the parameter list, so
					// that cosfi is already set.
					case "TotPowerFactor":
						if(IrmsTotal != 0)
						{
							// For example, a fundamental of 100 at cos φ 0.9 with one harmonic of
							// 20 gives IrmsTotal 10400 and a root of about 101.98, so the result
							// is 100 × 0.9 / 101.98 ≈ 0.883.
							totPowFactor = IsingleSec * cosfi / (float)Math.Sqrt(IrmsTotal);
						}
						else
						{
							totPowFactor = 0;
						}
						xmlValueNode.Value = totPowFactor.ToString();
						break;
					default:
						break;
				}
			}
			return xmlDocIn.OuterXml;
		}//ConsolidateResults()

		//-----------------------------------------------------------------------------
		//				Update Input Params
		//-----------------------------------------------------------------------------
		private string UpdateXMLInputParams(ref string xmlInputData,ConfInverter confInverter)
		{
			// Builds the simulation input for one inverter from the shared template. The first
			// pass reads all per-filter default values and the transformer data into a fresh
			// parameter set and the harm fields. The second pass writes the generic Inductance,
			// Capacitance, Voltage, Power and Current entries from the set that matches the
			// inverter's filter type. Using two passes keeps this independent of the order in
			// which entries appear. The returned string is the edited XML; a root without children
			// gives an empty string.
			XmlDocument xmlDocIn = new XmlDocument();
			xmlDocIn.LoadXml(xmlInputData);
			XmlElement xmlElemIn = xmlDocIn.DocumentElement;

			XmlNode xmlNodeInParams;
			XmlNamedNodeMap xmlNodeMap;
			XmlNode xmlNameNode;
			XmlNode xmlValueNode;
			NetworkCheckDefaultParams xmlDefaultParam;
			xmlDefaultParam = new NetworkCheckDefaultParams();

			if(xmlElemIn.HasChildNodes)
			{
				xmlNodeInParams = xmlElemIn.FirstChild;
				int j = xmlNodeInParams.ChildNodes.Count;
				for(int i = 0; i < j; i++)
				{
					xmlNodeMap = xmlNodeInParams.ChildNodes[i].Attributes;
					xmlNameNode = xmlNodeMap.GetNamedItem("Name");
					xmlValueNode = xmlNodeMap.GetNamedItem("Value");

					switch (xmlNameNode.Value)
					{
						case "PdcDCFilter":
							xmlDefaultParam.PdcDCFilter = Single.Parse(xmlValueNode.Value);
							break;
						case "UdcDCFilter":
							xmlDefaultParam.UdcDCFilter = Single.Parse(xmlValueNode.Value);
							break;
						case "CdcDCFilter":
							xmlDefaultParam.CdcDCFilter = Single.Parse(xmlValueNode.Value);
							break;
						case "PdcACFilter":
							xmlDefaultParam.PdcACFilter = Single.Parse(xmlValueNode.Value);
							break;
						case "UdcACFilter":
							xmlDefaultParam.UdcACFilter = Single.Parse(xmlValueNode.Value);
							break;
						case "CdcACFilter":
							xmlDefaultParam.CdcACFilter = Single.Parse(xmlValueNode.Value);
							break;
						case "PdcISUFilter":
							xmlDefaultParam.PdcISUFilter = Single.Parse(xmlValueNode.Value);
							break;
						case "UdcISUFilter":
							xmlDefaultParam.UdcISUFilter = Single.Parse(xmlValueNode.Value);
							break;
						case "CdcISUFilter":
							xmlDefaultParam.CdcISUFilter = Single.Parse(xmlValueNode.Value);
							break;
						case "CacISUFilter":
							xmlDefaultParam.CacISUFilter = Single.Parse(xmlValueNode.Value);
							break;
						case "LDCFilter":
							xmlDefaultParam.LDCFilter = Single.Parse(xmlValueNode.Value);
							break;
						case "LACFilter":
							xmlDefaultParam.LACFilter = Single.Parse(xmlValueNode.Value);
							break;
						case "LISUFilter":
							xmlDefaultParam.LISUFilter =Single.Parse(xmlValueNode.Value);
							break;
						case "L2ISUFilter":
							xmlDefaultParam.L2ISUFilter =Single.Parse(xmlValueNode.Value);
							break;
						case "PrimVolt":
							// These two fields outlive the call and are what ConsolidateResults
							// later uses for the IEEE ratios, so the last input processed decides
							// them.
							this.harmPrimVolt = Single.Parse(xmlValueNode.Value);
							break;
						case "TransformerSn":
							// TransformerSn is multiplied by 1000 before it is stored; for
							// example, 1000 becomes 1,000,000.
							this.harmSnTrafo = Single.Parse(xmlValueNode.Value) * 1000;
							break;
					}
				}
				j = xmlNodeInParams.ChildNodes.Count;
				for(int i = 0; i < j; i++)
				{
					xmlNodeMap = xmlNodeInParams.ChildNodes[i].Attributes;
					xmlNameNode = xmlNodeMap.GetNamedItem("Name");
					xmlValueNode = xmlNodeMap.GetNamedItem("Value");
					
					switch (xmlNameNode.Value)
					{
						// For a filter type other than DC, AC and ISU, the generic entries keep
						// their template values.
						case "Inductance":
							if(confInverter.UnitLoad.FilterTypeEnum == FilterType.ABBDSZ_DCFILTER)
							{
								xmlValueNode.Value = Convert.ToString(xmlDefaultParam.LDCFilter);
							}
							else if(confInverter.UnitLoad.FilterTypeEnum == FilterType.ABBDSZ_ACFILTER)
							{
								xmlValueNode.Value = Convert.ToString(xmlDefaultParam.LACFilter);
							}
							else if(confInverter.UnitLoad.FilterTypeEnum == FilterType.ABBDSZ_ISUFILTER)
							{
								xmlValueNode.Value = Convert.ToString(xmlDefaultParam.LISUFilter);
							}
							break;
						// Only the ISU filter has a second inductance and capacitance; DC and AC
						// set them to "0".
						case "Inductance2":
							if(confInverter.UnitLoad.FilterTypeEnum == FilterType.ABBDSZ_DCFILTER)
							{
								xmlValueNode.Value = "0";
							}
							else if(confInverter.UnitLoad.FilterTypeEnum == FilterType.ABBDSZ_ACFILTER)
							{
								xmlValueNode.Value = "0";
							}
							else if(confInverter.UnitLoad.FilterTypeEnum == FilterType.ABBDSZ_ISUFILTER)
							{
								xmlValueNode.Value = Convert.ToString(xmlDefaultParam.L2ISUFilter);
							}
							break;
						case "Capacitance":
							if(confInverter.UnitLoad.FilterTypeEnum == FilterType.ABBDSZ_DCFILTER)
							{
								xmlValueNode.Value = Convert.ToString(xmlDefaultParam.CdcDCFilter);
							}
							else if(confInverter.UnitLoad.FilterTypeEnum == FilterType.ABBDSZ_ACFILTER)
							{
								xmlValueNode.Value = Convert.ToString(xmlDefaultParam.CdcACFilter);
							}
							else if(confInverter.UnitLoad.FilterTypeEnum == FilterType.ABBDSZ_ISUFILTER)
							{
								xmlValueNode.Value = Convert.ToString(xmlDefaultParam.CdcISUFilter);
							}
							break;
						case "Capacitance2":
							if(confInverter.UnitLoad.FilterTypeEnum == FilterType.ABBDSZ_DCFILTER)
							{
								xmlValueNode.Value = "0";
							}
							else if(confInverter.UnitLoad.FilterTypeEnum == FilterType.ABBDSZ_ACFILTER)
							{
								xmlValueNode.Value = "0";
							}
							else if(confInverter.UnitLoad.FilterTypeEnum == FilterType.ABBDSZ_ISUFILTER)
							{
								xmlValueNode.Value = Convert.ToString(xmlDefaultParam.CacISUFilter);
							}
							break;
						case "Voltage":
							if(confInverter.UnitLoad.FilterTypeEnum == FilterType.ABBDSZ_DCFILTER)
							{
								xmlValueNode.Value = Convert.ToString(xmlDefaultParam.UdcDCFilter);
							}
							else if(confInverter.UnitLoad.FilterTypeEnum == FilterType.ABBDSZ_ACFILTER)
							{
								xmlValueNode.Value = Convert.ToString(xmlDefaultParam.UdcACFilter);
							}
							else if(confInverter.UnitLoad.FilterTypeEnum == FilterType.ABBDSZ_ISUFILTER)
							{
								xmlValueNode.Value = Convert.ToString(xmlDefaultParam.UdcISUFilter);
							}
							break;
						case "Power":
							if(confInverter.UnitLoad.FilterTypeEnum == FilterType.ABBDSZ_DCFILTER)
							{
								xmlValueNode.Value = Convert.ToString(xmlDefaultParam.PdcDCFilter);
							}
							else if(confInverter.UnitLoad.FilterTypeEnum == FilterType.ABBDSZ_ACFILTER)
							{
								xmlValueNode.Value = Convert.ToString(xmlDefaultParam.PdcACFilter);
							}
							else if(confInverter.UnitLoad.FilterTypeEnum == FilterType.ABBDSZ_ISUFILTER)
							{
								xmlValueNode.Value = Convert.ToString(xmlDefaultParam.PdcISUFilter);
							}
							break;
						case "Current":
							if(confInverter.UnitLoad.FilterTypeEnum == FilterType.ABBDSZ_DCFILTER)
							{
								if(xmlDefaultParam.UdcDCFilter > 0)
								{
									// Current is power × 1000 over the DC voltage; for example,
									// 100 and 540 give about 185.19. A voltage of 0 or less gives
									// "0", which avoids dividing by zero.
									xmlValueNode.Value = Convert.ToString((xmlDefaultParam.PdcDCFilter * 1000) / xmlDefaultParam.UdcDCFilter);
								}
								else
								{
									xmlValueNode.Value = "0";
								}
							}
							else if(confInverter.UnitLoad.FilterTypeEnum == FilterType.ABBDSZ_ACFILTER)
							{
								if(xmlDefaultParam.UdcACFilter > 0)
								{
									xmlValueNode.Value = Convert.ToString((xmlDefaultParam.PdcACFilter * 1000) / xmlDefaultParam.UdcACFilter);
								}
								else
								{
									xmlValueNode.Value = "0";
								}
							}
							else if(confInverter.UnitLoad.FilterTypeEnum == FilterType.ABBDSZ_ISUFILTER)
							{
								if(xmlDefaultParam.UdcISUFilter > 0)
								{
									xmlValueNode.Value =Convert.ToString((xmlDefaultParam.PdcISUFilter * 1000) / xmlDefaultParam.UdcISUFilter);
								}
								else
								{
									xmlValueNode.Value = "0";
								}
							}
							break;
					}
				}
			}
			else
			{
				return string.Empty;
			}
			return xmlDocIn.OuterXml;
		}//UpdateXMLInputParams()

		//-----------------------------------------------------------------------------
		//				Get XML Results
		//-----------------------------------------------------------------------------
		private int GetXMLResults(string xmlInputData,ref NetworkCheckResults nwkChkResultsPrim,ref NetworkCheckResults nwkChkResultsSec)
		{
			// Reads one simulation output into a primary and a secondary result set. The root's
			// first child holds the cos φ, power-factor and DC values, which go to the secondary
			// set only. The second child holds the primary and secondary windings, each as an
			// identification list followed by harmonic rows. Both harmonic tables are rebuilt, so
			// earlier contents are dropped. Every identification entry must carry Name and Value,
			// and every number must parse as a float. The method returns 0 whenever it completes.
			XmlDocument xmlDocIn = new XmlDocument();
			xmlDocIn.LoadXml(xmlInputData);
			XmlElement xmlElemIn = xmlDocIn.DocumentElement;

			XmlNode xmlRootParams;
			XmlNode xmlNodeInParams;
			XmlNode xmlNodeInParam;
			XmlNamedNodeMap xmlNodeMap;
			XmlNode xmlNameNode;
			XmlNode xmlValueNode;
			XmlNode xmlHarmonicsResults;
			XmlNode xmlIdentResults;
			XmlNode xmlHarmonicsParams;
			XmlNode xmlIdentParams;

			xmlIdentParams = xmlElemIn.ChildNodes[0];
			xmlHarmonicsResults = xmlElemIn.ChildNodes[1];
			xmlIdentResults = xmlHarmonicsResults.ChildNodes[0];
			xmlHarmonicsParams = xmlHarmonicsResults.ChildNodes[1];

			xmlRootParams = xmlIdentParams;
			int j = xmlRootParams.ChildNodes.Count;
			for(int i = 0; i < j; i++)
			{
				xmlNodeMap = xmlRootParams.ChildNodes[i].Attributes;
				xmlNameNode = xmlNodeMap.GetNamedItem("Name");
				xmlValueNode = xmlNodeMap.GetNamedItem("Value");

				switch (xmlNameNode.Value)
				{
					case "Cosfi":
						nwkChkResultsSec.Cosfii = Single.Parse(xmlValueNode.Value);
						break;
					case "TotPowerFactor":
						nwkChkResultsSec.TotPowerFactor = Single.Parse(xmlValueNode.Value);
						break;
					case "Udmaxfwd":
						nwkChkResultsSec.Udmaxfwd = Single.Parse(xmlValueNode.Value);
						break;
					case "Udmaxrev":
						nwkChkResultsSec.Udmaxrev = Single.Parse(xmlValueNode.Value);
						break;
					case "bmin":
						nwkChkResultsSec.Bmin = Single.Parse(xmlValueNode.Value);
						break;
					case "Udc":
						nwkChkResultsSec.Udc = Single.Parse(xmlValueNode.Value);
						break;
					case "Current":
						nwkChkResultsSec.Current = Single.Parse(xmlValueNode.Value);
						break;
				}
			}
			//------------------ Harmonic Results
			xmlRootParams = xmlHarmonicsResults.ChildNodes[0];
			xmlNodeInParams = xmlRootParams.ChildNodes[0];
			xmlNodeInParam = xmlRootParams.ChildNodes[1];
			xmlRootParams = xmlNodeInParams;
			// numRows counts the primary identification entries, not harmonic rows; entries with
			// unknown names are skipped.
			int numRows = xmlRootParams.ChildNodes.Count;
			for(int i = 0; i < numRows; i++)
			{
				xmlNodeMap = xmlRootParams.ChildNodes[i].Attributes;
				xmlNameNode = xmlNodeMap.GetNamedItem("Name");
				xmlValueNode = xmlNodeMap.GetNamedItem("Value");
				switch (xmlNameNode.Value)
				{
					case "THDCurrent":
						nwkChkResultsPrim.THDCurrent = Single.Parse(xmlValueNode.Value);
						break;
					case "THDVoltage":
						nwkChkResultsPrim.THDVoltage = Single.Parse(xmlValueNode.Value);
						break;
					case "IEEECalcCurrent":
						nwkChkResultsPrim.IEEECalcCurrent = Single.Parse(xmlValueNode.Value);
						break;
					case "IEEELimitCurrent":
						nwkChkResultsPrim.IEEELimitCurrent = Single.Parse(xmlValueNode.Value);
						break;
					case "IEEECalcVoltage":
						nwkChkResultsPrim.IEEECalcVoltage = Single.Parse(xmlValueNode.Value);
						break;
					case "IEEELimitVoltage":
						nwkChkResultsPrim.IEEELimitVoltage = Single.Parse(xmlValueNode.Value);
						break;
				}
			}
			xmlRootParams = xmlNodeInParam;
			// numColumns is the number of primary harmonic rows: one table row per XML row, each
			// with ten fixed columns.
			int numColumns = xmlRootParams.ChildNodes.Count;
			if(nwkChkResultsPrim.HarmonicsResults != null)
			{
				nwkChkResultsPrim.HarmonicsResults = null;
			}
			// Cells start as "0", so a row missing an attribute still parses as 0 in
			// ConsolidateResults.
			nwkChkResultsPrim.HarmonicsResults = new string[numColumns,10];
			//-------------------------- Initialize array
			for(int i = 0; i < numColumns; i++)
			{
				for(int k = 0; k< 10; k++)
				{
					nwkChkResultsPrim.HarmonicsResults[i,k] = "0"; 
				}
			}
			//-------------------------- Fill array with params values
			for(int i = 0; i < numColumns; i++)
			{
				xmlNodeMap = xmlRootParams.ChildNodes[i].Attributes;
				// Each attribute of a row is one column of the table.
				for(int k = 0; k < xmlNodeMap.Count; k++)
				{
				xmlNameNode = xmlNodeMap.Item(k);
				// Attributes are matched by name, so their order in the XML does not matter, and
				// unknown attributes are ignored.
				switch (xmlNameNode.Name)
				{
					case "n":
						nwkChkResultsPrim.HarmonicsResults[i,0] = xmlNameNode.Value;
						break;
					case "f":
						nwkChkResultsPrim.HarmonicsResults[i,1] = xmlNameNode.Value;
						break;
					case "Current":
						nwkChkResultsPrim.HarmonicsResults[i,2] = xmlNameNode.Value;
						break;
					case "InI1":
						nwkChkResultsPrim.HarmonicsResults[i,3] = xmlNameNode.Value;
						break;
					case "Voltage":
						nwkChkResultsPrim.HarmonicsResults[i,4] = xmlNameNode.Value;
						break;
					case "UnU1":
						nwkChkResultsPrim.HarmonicsResults[i,5] = xmlNameNode.Value;
						break;
					case "IEEECalcCurrent":
						nwkChkResultsPrim.HarmonicsResults[i,6] = xmlNameNode.Value;
						break;
					case "IEEELimitCurrent":
						nwkChkResultsPrim.HarmonicsResults[i,7] = xmlNameNode.Value;
						break;
					case "IEEECalcVoltage":
						nwkChkResultsPrim.HarmonicsResults[i,8] = xmlNameNode.Value;
						break;
					case "IEEELimitVoltage":
						nwkChkResultsPrim.HarmonicsResults[i,9] = xmlNameNode.Value;
						break;
				}
				}
			}
			//------------------Secondary Identification Results
			xmlRootParams = xmlHarmonicsParams.ChildNodes[0];
			// In the secondary identification list, the THD and IEEE values go to the secondary
			// set.
			int numIdenRows = xmlRootParams.ChildNodes.Count;
			for(int i = 0; i < numIdenRows; i++)
			{
				xmlNodeMap = xmlRootParams.ChildNodes[i].Attributes;
				xmlNameNode = xmlNodeMap.GetNamedItem("Name");
				xmlValueNode = xmlNodeMap.GetNamedItem("Value");
				switch (xmlNameNode.Value)
				{
					case "THDCurrent":
						nwkChkResultsSec.THDCurrent = Single.Parse(xmlValueNode.Value);
						break;
					case "THDVoltage":
						nwkChkResultsSec.THDVoltage = Single.Parse(xmlValueNode.Value);
						break;
					case "IEEECalcCurrent":
						nwkChkResultsSec.IEEECalcCurrent = Single.Parse(xmlValueNode.Value);
						break;
					case "IEEELimitCurrent":
						nwkChkResultsSec.IEEELimitCurrent = Single.Parse(xmlValueNode.Value);
						break;
					case "IEEECalcVoltage":
						nwkChkResultsSec.IEEECalcVoltage = Single.Parse(xmlValueNode.Value);
						break;
					case "IEEELimitVoltage":
						nwkChkResultsSec.IEEELimitVoltage = Single.Parse(xmlValueNode.Value);
						break;
				}
			}
			//--------------------Secondary Harmonics Results
			xmlRootParams = xmlHarmonicsResults.ChildNodes[1];
			xmlNodeInParams = xmlRootParams.ChildNodes[0];
			xmlNodeInParam = xmlRootParams.ChildNodes[1];
			xmlRootParams = xmlNodeInParam;
			// The secondary table is sized by its own row count, which can differ from the primary
			// one.
			int numHarmnRows = xmlRootParams.ChildNodes.Count;
			if(nwkChkResultsSec.HarmonicsResults != null)
			{
				nwkChkResultsSec.HarmonicsResults = null;
			}
			nwkChkResultsSec.HarmonicsResults = new string[numHarmnRows,10];
			//-------------------------- Initialize array
			for(int i = 0; i < numHarmnRows; i++)
			{
				for(int k = 0; k< 10; k++)
				{
					nwkChkResultsSec.HarmonicsResults[i,k] = "0"; 
				}
			}
			//-------------------------- Fill arrays with paramas values
			for(int i = 0; i < numHarmnRows; i++)
			{
				xmlNodeMap = xmlRootParams.ChildNodes[i].Attributes;
				// Each attribute of a row is one column of the table.
				for(int k = 0; k < xmlNodeMap.Count; k++)
				{
				xmlNameNode = xmlNodeMap.Item(k);
				switch (xmlNameNode.Name)
				{
					case "n":
						nwkChkResultsSec.HarmonicsResults[i,0] = xmlNameNode.Value;
						break;
					case "f":
						nwkChkResultsSec.HarmonicsResults[i,1] = xmlNameNode.Value;
						break;
					case "Current":
						nwkChkResultsSec.HarmonicsResults[i,2] = xmlNameNode.Value;
						break;
					case "InI1":
						nwkChkResultsSec.HarmonicsResults[i,3] = xmlNameNode.Value;
						break;
					case "Voltage":
						nwkChkResultsSec.HarmonicsResults[i,4] = xmlNameNode.Value;
						break;
					case "UnU1":
						nwkChkResultsSec.HarmonicsResults[i,5] = xmlNameNode.Value;
						break;
					case "IEEECalcCurrent":
						nwkChkResultsSec.HarmonicsResults[i,6] = xmlNameNode.Value;
						break;
					case "IEEELimitCurrent":
						nwkChkResultsSec.HarmonicsResults[i,7] = xmlNameNode.Value;
						break;
					case "IEEECalcVoltage":
						nwkChkResultsSec.HarmonicsResults[i,8] = xmlNameNode.Value;
						break;
					case "IEEELimitVoltage":
						nwkChkResultsSec.HarmonicsResults[i,9] = xmlNameNode.Value;
						break;
				}
				}
			}
			return 0;
		}//GetXMLResults()

		//-----------------------------------------------------------------------------
		//				Bulid Default Harmonics Params
		//-----------------------------------------------------------------------------
		internal string SetDefaultHarmonicsParams(string xmlInputData,ref NetworkCheckDefaultParams defaultParams)
		{
			// Writes the gathered default values into the named entries of the root's first child
			// and returns the new XML, or an empty string when the root has no children. Powers,
			// the AC and both ISU inductances and the ISU voltage are rounded to four decimals;
			// the other values are written in full. Entries with other names are left unchanged,
			// and defaultParams itself is not altered.
			XmlDocument xmlDocIn = new XmlDocument();
			xmlDocIn.LoadXml(xmlInputData);
			XmlElement xmlElemIn = xmlDocIn.DocumentElement;

			XmlNode xmlNodeInParams;
			XmlNamedNodeMap xmlNodeMap;
			XmlNode xmlNameNode;
			XmlNode xmlValueNode;
			
			if(xmlElemIn.HasChildNodes)
			{
				xmlNodeInParams = xmlElemIn.FirstChild;
				int j = xmlNodeInParams.ChildNodes.Count;
				for(int i = 0; i < j; i++)
				{
					xmlNodeMap = xmlNodeInParams.ChildNodes[i].Attributes;
					xmlNameNode = xmlNodeMap.GetNamedItem("Name");
					xmlValueNode = xmlNodeMap.GetNamedItem("Value");

					switch (xmlNameNode.Value)
					{
						case "PdcDCFilter":
							xmlValueNode.Value = Convert.ToString(Math.Round(defaultParams.PdcDCFilter,4));
							break;
						case "UdcDCFilter":
							xmlValueNode.Value = defaultParams.UdcDCFilter.ToString();
							break;
						case "CdcDCFilter":
							xmlValueNode.Value = defaultParams.CdcDCFilter.ToString();
							break;
						case "LDCFilter":
							xmlValueNode.Value = defaultParams.LDCFilter.ToString();
							break;
						case "PdcACFilter":
							xmlValueNode.Value = Convert.ToString(Math.Round(defaultParams.PdcACFilter,4));
							break;
						case "UdcACFilter":
							xmlValueNode.Value = defaultParams.UdcACFilter.ToString();
							break;
						case "CdcACFilter":
							xmlValueNode.Value = defaultParams.CdcACFilter.ToString();
							break;
						case "LACFilter":
							xmlValueNode.Value = Convert.ToString(Math.Round(defaultParams.LACFilter,4));
							break;
						case "PdcISUFilter":
							xmlValueNode.Value = Convert.ToString(Math.Round(defaultParams.PdcISUFilter,4));
							break;
						case "UdcISUFilter":
							xmlValueNode.Value = Convert.ToString(Math.Round(defaultParams.UdcISUFilter,4));
							break;
						case "CdcISUFilter":
							xmlValueNode.Value = defaultParams.CdcISUFilter.ToString();
							break;
						case "LISUFilter":
							xmlValueNode.Value = Convert.ToString(Math.Round(defaultParams.LISUFilter,4));
							break;
						case "CacISUFilter":
							xmlValueNode.Value = defaultParams.CacISUFilter.ToString();
							break;
						case "L2ISUFilter":
							xmlValueNode.Value = Convert.ToString(Math.Round(defaultParams.L2ISUFilter,4));
							break;
						// The generic Inductance2 entry takes the AC filter inductance and
						// Inductance takes the DC one. UpdateXMLInputParams later rewrites both
						// for the filter type of the inverter being simulated.
						case "Inductance2":
							xmlValueNode.Value = Convert.ToString(Math.Round(defaultParams.LACFilter,4));
							break;
						case "Inductance":
							xmlValueNode.Value = Convert.ToString(Math.Round(defaultParams.LDCFilter,4));
							break;
						case "CableQty":
							xmlValueNode.Value = defaultParams.CableQty.ToString();
							break;
					}
				}
			}
			else
			{
				return string.Empty;
			}
			return xmlDocIn.OuterXml;
		}//SetDefaultHarmonicsParams()

		//-----------------------------------------------------------------------------
		//					Harmonics Simulation
		//-----------------------------------------------------------------------------
		internal ReturnType SimulateHarmonics(string xmlInput,out string xmlOutput,HashList colTrafoIEEE)
		{
			// Runs one harmonics simulation per filter type (DC, AC, ISU) and merges the results.
			// For each type only the first inverter with it is simulated; the flags skip later
			// inverters of the same type. Types that are never met keep empty result sets, which
			// ConsolidateResults fills with zero tables.
			xmlOutput = string.Empty;
			bool dcPrimChkFlag = false;
			bool acPrimChkFlag = false;
			bool isuPrimChkFlag = false;
			NetworkCheckResults nwkChkResultsDCPrim;
			NetworkCheckResults nwkChkResultsDCSec;
			NetworkCheckResults nwkChkResultsACPrim;
			NetworkCheckResults nwkChkResultsACSec;
			NetworkCheckResults nwkChkResultsISUPrim;
			NetworkCheckResults nwkChkResultsISUSec;
			string strInputXML = string.Empty;
			// The untouched input is kept so that every simulation starts from the original
			// template, not from the edits made for an earlier filter type.
			strInputXML = xmlInput;
			nwkChkResultsDCPrim = new NetworkCheckResults();
			nwkChkResultsDCSec = new NetworkCheckResults();
			nwkChkResultsACPrim = new NetworkCheckResults();
			nwkChkResultsACSec  = new NetworkCheckResults();
			nwkChkResultsISUPrim = new NetworkCheckResults();
			nwkChkResultsISUSec = new NetworkCheckResults();

			ReturnType rv;

			foreach(ConfSupply confSupply in Supplys.AllValues)
			{
				foreach(ConfInverter confInverter in confSupply.Inverters.AllValues)
				{
					if(confInverter.UnitLoad.FilterTypeEnum == FilterType.ABBDSZ_DCFILTER && dcPrimChkFlag == false)
					{
						xmlInput = strInputXML;
						xmlInput = UpdateXMLInputParams(ref xmlInput,confInverter);
						// colTrafoIEEE is passed through unchanged, and the last argument is true
						// on each call.
						if(confInverter.SimulateHarmonics(xmlInput,out xmlOutput,colTrafoIEEE,true) == ReturnType.OK)
						{
							GetXMLResults(xmlOutput,ref nwkChkResultsDCPrim,ref nwkChkResultsDCSec);
							dcPrimChkFlag = true;
						}
						else 
						{
							// The first failed simulation ends the run with Value_Error; results
							// gathered so far are dropped and no merge is done.
							rv = ReturnType.Value_Error;
							return rv;
						}
					}
					else if(confInverter.UnitLoad.FilterTypeEnum == FilterType.ABBDSZ_ACFILTER && acPrimChkFlag == false)
					{
						xmlInput = strInputXML;
						xmlInput = UpdateXMLInputParams(ref xmlInput,confInverter);
						if(confInverter.SimulateHarmonics(xmlInput,out xmlOutput,colTrafoIEEE,true) == ReturnType.OK)
						{
							GetXMLResults(xmlOutput,ref nwkChkResultsACPrim,ref nwkChkResultsACSec);
							acPrimChkFlag = true;
						}
						else
						{
							rv = ReturnType.Value_Error;
							return rv;
						}
					}
					else if(confInverter.UnitLoad.FilterTypeEnum == FilterType.ABBDSZ_ISUFILTER && (isuPrimChkFlag == false))
					{
						xmlInput = strInputXML;
						xmlInput = UpdateXMLInputParams(ref xmlInput,confInverter);
						if(confInverter.SimulateHarmonics(xmlInput,out xmlOutput,colTrafoIEEE,true) == ReturnType.OK)
						{
							GetXMLResults(xmlOutput,ref nwkChkResultsISUPrim,ref nwkChkResultsISUSec);
							isuPrimChkFlag = true;
						}
						else
						{
							rv = ReturnType.Value_Error;
							return rv;
						}
					}
				}
			}

			// The result of the last simulated filter type is the template for the merged report.
			xmlOutput = ConsolidateResults(xmlOutput,nwkChkResultsDCPrim,nwkChkResultsDCSec,nwkChkResultsACPrim,nwkChkResultsACSec,nwkChkResultsISUPrim,nwkChkResultsISUSec);


			return ReturnType.OK;
		}//SimulateHarmonics()
		#endregion
		//-----------------------------------------------------------------------
		//						Get Value
		//-----------------------------------------------------------------------
		internal virtual ReturnType GetUnitResult(string resName, out string[,] resValues)
		{
			resValues = null;
			return ReturnType.OK;
		}//GetUnitResult

		//-----------------------------------------------------------------------
		//						Set Value
		//-----------------------------------------------------------------------
		internal ReturnType SetUnitParValue(string parName,string[] Values)
		{
			// Every parameter reads Values[0], so the array must hold at least one element. A null
			// array gives DATA_ERROR and an unknown name gives PARAMETER_ERROR.
			if(Values == null)
			{
				return ReturnType.DATA_ERROR;
			}

			switch(parName)
			{
				case "DimState":
					// The value is compared with the enum member names. A string that matches none
					// leaves DimState unchanged and still returns OK.
					if(Values[0] == State.DIMENSIONING.ToString())
					{
						this.DimState = State.DIMENSIONING;
					}
					else if(Values[0] == State.NOT_DIMENSIONED.ToString())
					{
						this.DimState = State.NOT_DIMENSIONED;
					}
					else if(Values[0] == State.DIM_FORCED.ToString())
					{
						this.DimState = State.DIM_FORCED;
					}
					break;
				case "Name":
					this.trafoRequirement.UnitName = Values[0];
					break;
				case "RequiredType":
					// The required type arrives as its integer value, the same form
					// GetUnitParValue returns.
					this.trafoRequirement.RequiredType = (TrafoRequiredType) Int32.Parse(Values[0].ToString());
					break;
				case "NumOfWindings":
					this.trafoRequirement.NumberOfWindings = EnumValue.GetWindingValue(Values[0]);
					break;
				case "SecondaryVoltage":
					// The secondary voltage is looked up with the frequency stored at that moment,
					// so Frequency must be set before SecondaryVoltage for the two to agree.
					this.trafoRequirement.SecondaryVoltage = EnumValue.GetSecVoltageValue(Values[0],this.trafoRequirement.Frequency.ToString());
					break;
				case "Frequency":
					this.trafoRequirement.Frequency = EnumValue.GetFrequencyValue(Values[0]);
					break;
				case "LoadPower":
					// Storing a load power marks it as a user value. GetPowerFromInverters then
					// keeps it as long as it is not 0, and uses it when it exceeds the computed
					// load.
					this.trafoRequirement.TrafoSnLoadInput = float.Parse(Values[0].ToString());
					this.userPowers = true;
					break;
				case "ReqTypeDes":
					this.trafoRequirement.ReqTypeDes = Values[0];
					break;
				case "ReqSelection":
					this.trafoRequirement.ReqSelection = int.Parse(Values[0]);
					// A selection of 0 resets the dimensioning state to NOT_DIMENSIONED.
					if(this.trafoRequirement.ReqSelection == 0)
					{
						this.DimState = State.NOT_DIMENSIONED;
					}
					break;
				default:
					return ReturnType.PARAMETER_ERROR;
			}
			return ReturnType.OK;
		}//SetUnitParValue

		//-----------------------------------------------------------------------
		//						Get Value
		//-----------------------------------------------------------------------
		internal ReturnType GetUnitParValue(string parName, out string[] Values)
		{
			// Values stays null for an unknown name, which returns PARAMETER_ERROR; each known
			// name gives a one-element array. Only some of the names SetUnitParValue accepts can
			// be read back here.
			Values = null;
			switch(parName)
			{
				case "Name":
					Values = new string[1];
					Values[0] = this.Requirements.UnitName.ToString();
					break;
				case "RequiredType":
					Values = new string[1];
					int Reqtype = (Int32)this.Requirements.RequiredType;
					Values[0] = Reqtype.ToString();
					break;
				case "NumOfWindings":
					Values = new string[1];
					Values[0] = this.Requirements.NumberOfWindings.ToString();
					break;
				case "SecondaryVoltage":
					Values = new string[1];
					Values[0] = this.Requirements.SecondaryVoltage.ToString();
					break;
				case "Frequency":
					Values = new string[1];
					Values[0] = this.Requirements.Frequency.ToString();
					break;
				case "LoadPower":
					Values = new string[1];
					Values[0] = this.Requirements.TrafoSnLoadInput.ToString();
					break;
				default:
					return ReturnType.PARAMETER_ERROR;
			}
			return ReturnType.OK;
		}//GetUnitParValue
		
		//-----------------------------------------------------------------------
		//							CheckType
		//-----------------------------------------------------------------------
		internal virtual bool ChkType(ref TrafoType trafoType)
		{
			// The base version accepts any type and leaves the argument unchanged; derived classes
			// can override it.
			return true;
		}//ChkType	

		//-----------------------------------------------------------------------------
		//				Get Power From Inverters for Trafo
		//-----------------------------------------------------------------------------
		protected void GetPowerFromInverters()
		{
			// Works out the transformer power for the connected drives and stores CalcLoadPower
			// and TrafoSnLoad. It needs the secondary voltage and the supply results to be set
			// first.
			float factor = 0;
			float volts = 0;
			float trafoP = 0;
			float k1 = 0;
			float k2 = 0;
			float pMot = 0;
			float pGen = 0;
			float motSnSupplies = 0;
			float genSnSupplies = 0;

			volts = Convert.ToSingle(this.Requirements.SecondaryVoltage);
			// Motor power is scaled by 1.0714285 and generator power by 1.05 before they are
			// added; for example, 100 of motor power and no generator power give 107.14.
			motSnSupplies = 1.0714285F * CalcMotPower();
			genSnSupplies = 1.05F * CalcGenPower();
			CalcLoadPower = Convert.ToSingle(Math.Round((motSnSupplies + genSnSupplies), 2));

			// A stored input of 0 means the user gave no value. The computed load is then copied
			// into the input, and userPowers is cleared. Until the user gives a value, each call
			// copies the load again, so the copy never stands in for a user value.
			if(this.Requirements.TrafoSnLoadInput == 0 || !this.userPowers)
			{
				this.Requirements.TrafoSnLoadInput = this.CalcLoadPower;
				this.userPowers = false;
			}
			else
			{
				// A user input above the computed load replaces it. The whole load is then given
				// to whichever side was larger and the other side is set to 0, so the k1/k2
				// weighting below sees a single kind of load.
				if(this.Requirements.TrafoSnLoadInput > this.CalcLoadPower)
				{
					this.CalcLoadPower = this.Requirements.TrafoSnLoadInput;
					if(motSnSupplies > genSnSupplies)
					{
						motSnSupplies = this.CalcLoadPower;
						genSnSupplies = 0;
					}
					else
					{
						genSnSupplies = this.CalcLoadPower;
						motSnSupplies = 0;
					}
				}
			}

			if(this.CalcLoadPower != 0)
			{
				// factor grows with load over voltage and is capped at 0.2. For example, a load of
				// 107.14 at 400 gives 0.0107, and a load of 2000 at 400 reaches the cap.
				factor = (0.04F * this.CalcLoadPower) / volts;
				factor = Math.Min(factor, 0.2F);
				// k1 weights motor power and k2 generator power. Tracing 107.14 of motor load at
				// 400: k1 = √(1.0107 / 1.1529) ≈ 0.936, pMot ≈ 100.3, pGen ≈ 0.936, and trafoP =
				// 107.14 / 0.936 ≈ 114.4. In general trafoP equals CalcLoadPower² / (k1·motor +
				// k2·generator).
				k1 = Convert.ToSingle(Math.Sqrt((1 + factor)/(1.11 + (factor * 4))));
				k2 = Convert.ToSingle(Math.Sqrt((1 + factor)/(1.01 + (factor * 1.12))));
				pMot = (k1 * motSnSupplies) + (k2 * genSnSupplies);
				pGen = pMot / this.CalcLoadPower;
				trafoP = ((this.CalcLoadPower)/ pGen); 
			}
			// With a load of 0 the calculation is skipped and TrafoSnLoad becomes 0;
			// Utility.RoundDecimals sets the final precision.
			TrafoSnLoad = Convert.ToSingle(Utility.RoundDecimals(trafoP));
		}//GetPowerFromInverters()


		//-----------------------------------------------------------------------
		//				Calculate Motor Power
		//-----------------------------------------------------------------------
		private float CalcMotPower()
		{
			ConfInverter confInverter;
			float motSnSupplies = 0;

			// Only MCMD supplies count here; the MotPcont of each of their inverters is added up.
			foreach(ConfSupply confSupply in this.Supplys.AllValues)
			{
				if(confSupply.confSupplyType == SupplyType.MCMD)
				{
					foreach(string confKey in confSupply.Inverters.AllKeys)
					{
						confInverter = ((ConfInverter)confSupply.Inverters[confKey]);
						motSnSupplies = motSnSupplies + confInverter.MotPcont();
					}//foreach confInverter
				}
			}//foreach confSupply
			return motSnSupplies;
		}//end CalcMotPower()

		
		//-----------------------------------------------------------------------
		//				Calcs Gens Power
		//-----------------------------------------------------------------------
		private float CalcGenPower()
		{
			float genPower = 0;

			foreach(ConfSupply confSupply in this.Supplys.AllValues)
			{
				// ISU supplies not marked NOT_DIMENSIONED count, each adding quantity × √3 ×
				// secondary voltage × required continuous current. After the loop the total is
				// divided by 1000: 2 units at 400 with 100 give 2 × 1.732 × 400 × 100 / 1000 ≈
				// 138.56.
				if(confSupply.confSupplyType == SupplyType.ISU &&
					confSupply.DimState != State.NOT_DIMENSIONED)
				{
					genPower+= confSupply.Requirements.Quantity * Convert.ToSingle(Math.Sqrt(3))* 
						this.Requirements.SecondaryVoltage * confSupply.Results.ReqIcont;
				}
			}
			genPower /=1000;
			return genPower;
		}//CalcGenPower()

		//-----------------------------------------------------------------------------
		//				Get Choke Power for a Filter Type
		//-----------------------------------------------------------------------------
		internal float GetPowChokeType(FilterType filterType)
		{
			// Returns 0 when no inverter of any supply uses the given filter type.
			float powerChoke = 0;
			foreach(ConfSupply supply in this.Supplys.AllValues)
			{
				foreach(ConfInverter confInverter in supply.Inverters.AllValues)
				{
					if(confInverter.UnitLoad.FilterTypeEnum == filterType)
					{
						// CalcMotPower and CalcGenPower walk all supplies. The net power is
						// taken once, at the first inverter with this filter type, however many
						// have it.
						if(CalcGenPower() > 0)
						{
							// With generator power present, the result is motor minus generator
							// power, for example 150 − 100 = 50. Otherwise the generator term is 0
							// and is added.
							powerChoke = (CalcMotPower()- CalcGenPower());
						}
						else
						{
							powerChoke = (CalcMotPower()+ CalcGenPower());
						}
						return powerChoke;
					}
				}
			}
			return powerChoke;
		}//GetPowChokeType()
		#region Public Methods

		internal void Terminate()
		{
			// Empties and releases both lists. Supplys and TrafoDerating are null afterwards until
			// they are set again.
			this.colSupplys.Clear();
			this.trafoDerating.Clear();
			this.colSupplys = null;
			this.trafoDerating = null;
		}//Terminate()

		#endregion
	}//End class ConfTrafo
}//End ns Config
