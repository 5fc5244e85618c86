/*
 * Models one node of the project tree: a unit with a type, a parameter collection, a result
 * collection, a father, sons and a dimensioning state. CreateDefaultParams fills the parameters
 * from the unit type's definitions. It resolves dependencies on other parameters of the same type,
 * on the product type, or on related units found through GetDepUnitValue. SetParamValue writes a
 * string matrix from the GUI or from software; on the GUI path it may snapshot the parameters
 * (CopyUnitParams), mark scopes PreCalculated (PreInvalidate) and push dependent changes
 * (UpdateDepUnitParam). The snapshot and the accumulated DimScope and LoadScope are shared state.
 * KeepUnit or RestoreUnit later consume that state; KeepUnit invalidates in-scope units up and
 * down the tree and RestoreUnit puts the snapshot back. Scopes are strings of two-character codes
 * matched against the first two characters of each unit's Guiid.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using DRAVEVIO.MCSize.Config;
using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.Project
{
	#region Public class Unit
	/// <summary>
	/// Class for unit nodes (Equal to MATLAB structure "Unit").
	/// The unit nodes represents the nodes in the project tree view. 
	/// </summary>
	[Serializable()]
	public class Unit	
	{
		#region Private members of class Unit

		/// <summary>
		/// Defines the type of the unit
		/// </summary>
		private UnitType unitType;

		/// <summary> 
		/// Defines the unit parameter collection
		/// </summary>
		private HashList unitParamsCol;

		/// <summary>
		/// Defines the unit result collection
		/// </summary>
		private HashList unitResult;

		/// <summary>
		/// Defines the unit's father
		/// </summary>
		private Unit fatherUnit;

		/// <summary>
		/// Defines the unit's sons
		/// </summary>
		private HashList sons;

		/// <summary>
		/// Defines the current dimensioning state of the unit
		/// </summary>
		private State dimState = State.Idle;

		/// <summary>
		/// Indication if invalidation questions has already been asked.
		/// </summary>
		private bool invalidateFirst = false;

		/// <summary>
		/// User selection when invalidation questions are asked.
		/// </summary>
		private	DialogResult invalidateUser;

		/// <summary>
		/// Dimension state errors
		/// </summary>
		private	ArrayList dimensionErrors;

		/// <summary>
		/// Indication if the unit is locked by the user
		/// </summary>
		private bool lockedUnit = false;


		/// <summary>
		/// Flag for copied unit
		/// </summary>
		private	bool copied;

		/// <summary>
		/// Collection to hold copied unit params.
		/// </summary>
		private HashList copiedUnitParams;

		/// <summary>
		/// Prev state of the dimstate, when a copied object is to be deleted.
		/// </summary>
		private State prevDimState;

		/// <summary>
		/// A long id containing every shunt and series unit ref, used for identification from COM+ interface.
		/// </summary>
		private String longId;

		/// <summary>
		/// Guiid of the unit.
		/// </summary>
		private string guiid = String.Empty;

		/// <summary>
		/// Config ref, used for thermal designation.
		/// </summary>
		private string confID = String.Empty;

		/// <summary>
		/// Invalidate scope for dimension.
		/// </summary>
		private String mDimScope = String.Empty;

		/// <summary>
		/// invalidate scopr for loads.
		/// </summary>
		private String mLoadScope = String.Empty;

		/// <summary>
		/// Parameter name, needed to raise update tree after invalidation.
		/// </summary>
		private String parName = String.Empty;

		#endregion

		/// <summary>
		/// Constructor for Unit Nodes.
		/// Reset nodes collections etc.
		/// </summary>
		public Unit()
		{
			// Guiid starts empty and must be set before CreateDefaultParams, a scope check or an
			// invalidation, all of which take its first two characters. Father stays null until
			// assigned, and the dimension error list stays null until CreateDefaultParams runs.
			guiid = String.Empty;
			confID = String.Empty;
			dimState = State.Idle;
			unitResult = new HashList();
			unitParamsCol = new HashList();
			sons = new HashList();
		}

		#region Public Properties

		/// <summary>
		/// Concatenated two-character unit codes naming whose dimensioning state pending edits
		/// affect; PreInvalidate appends to it without duplicates, UpdateDimState and KeepUnit read
		/// it, and KeepUnit and RestoreUnit clear it.
		/// </summary>
		internal String DimScope
		{
			get
			{
				return mDimScope;
			}
			set
			{
				mDimScope = value;
			}
		}

		/// <summary>
		/// Same form as DimScope, but for units whose load parameters are cleared when they end up
		/// Idle; PreInvalidate fills it only when it also found a non-empty dimension scope.
		/// </summary>
		internal String LoadScope
		{
			get
			{
				return mLoadScope;
			}
			set
			{
				mLoadScope = value;
			}
		}

		/// <summary>
		/// Long guiid (every shunt and series refs separated with "|").
		/// </summary>
		public String LongId
		{
			get
			{
				return longId;
			}
			set
			{
				longId = value;
			}
		}
	
	 
		/// <summary>
		/// Property is used to set if unit is locked by user or not
		/// </summary>
		internal bool LockedUnit
		{
			get
			{
				return lockedUnit;
			}
			set
			{
				lockedUnit = value;
			}
		}

	
		/// <summary>
		/// Property to identify if it's the first invalidation since logged on
		/// </summary>
		internal bool InvalidateFirst
		{
			get
			{
				return invalidateFirst;
			}
			set
			{
				invalidateFirst = value;
			}
		}
	
		/// <summary>
		/// Property to indicate if invalidation user questions has already been asked.
		/// </summary>
		internal DialogResult InvalidateUser
		{
			get
			{
				return invalidateUser;
			}
			set
			{
				invalidateUser = value;
			}
		}
	
		/// <summary>
		/// Dimension errors.
		/// </summary>
		internal ArrayList DimErrors 
		{
			get
			{
				return (dimensionErrors);
			}
			set
			{
				dimensionErrors = value;
			}
		}
	
		/// <summary>
		/// Get and set unit result collection
		/// </summary>
		internal HashList UnitResultCol 
		{
			get
			{
				return (unitResult);
			}
			set
			{
				unitResult = value;
			}
		}
	
		/// <summary>
		/// Get and set unit parameter collection
		/// </summary>
		/// <returns>Hashlist</returns>
		/// <param name="value">Hashlist</param>
		public HashList UnitParamsCol 
		{
			get
			{
				return (unitParamsCol);
			}
			set
			{
				unitParamsCol = value;
			}
		}
	
		/// <summary>
		/// Get and set unit type
		/// </summary>
		public UnitType TypeOfUnit 
		{
			get
			{
				return ( unitType);
			}
			set
			{
				unitType = value;
			}
		}
	
		/// <summary>
		/// Get and set unit state
		/// </summary>
		/// <returns>State (Enum), possible values: Idle, Dimensioned, Invalidated</returns>
		/// <param name="value">State (Enum)</param>
		public State DimState 
		{
			get
			{
				return dimState;
			}
			set
			{
				dimState = value;
			}
		}
	
		/// <summary>
		/// Get and set unit identification (GUI ID)
		/// </summary>
		public string Guiid 
		{
			get
			{
				return guiid;
			}
			set
			{
				guiid = value;
			}
		}
	
		/// <summary>
		/// Passed to the design interface to identify this unit there, for the IDs query,
		/// ResetComputation and ReplaceMechanics.
		/// </summary>
		internal string ConfID
		{
			get
			{
				return confID;
			}
			set
			{
				confID = value;
			}
		}

		/// <summary>
		/// Get and set the unit's father unit
		/// </summary>
		/// <returns>Unit </returns>
		/// <param name="value">Unit</param>
		public Unit Father 
		{
			get
			{
				return fatherUnit;
			}
			set
			{
				fatherUnit = value;
			}
		}
	
		/// <summary>
		/// Get and set the unit's sons
		/// </summary>
		/// <returns>HashList </returns>
		/// <param name="value">HashList</param>
		public HashList Sons 
		{
			get
			{
				return sons;
			}
			set
			{
				sons = value;
			}
		}
	
		/// <summary>
		/// Written by SetParamValue when a Filter's Frequency changes and cleared by KeepUnit's
		/// snapshot branch; with no setter, only this class changes it.
		/// </summary>
		internal string ParName
		{
			get
			{
				return parName;
			}
		}
		#endregion

		#region Creation of default params
		/// <summary>
		/// Adds a parameter for each definition in the unit type that is not yet in the collection,
		/// so a second call only fills gaps; SetParamValueSpecial relies on this after removing
		/// parameters. It also resets the dimension error list and the invalidation question state
		/// (InvalidateFirst false, InvalidateUser No).
		/// </summary>
		public void CreateDefaultParams(Configuration config)
		{
			UnitParamItem tmpUnitParamItem;
			ProdParam tmpProdParam;
			UnitParam tmpRef;
			SupplyParamItem tmpSupplyParamItem;
			bool defFound;
			bool match;
			string temp = string.Empty;
		
			// Any exception, such as a missing dependency parameter or a Guiid shorter than two
			// characters, ends the whole method silently; parameters added before it stay in the
			// collection and later ones are not created.
			try
			{
				string dep1;
				string dep2;
				ParItem item;
				ParItem defItem;
				int prodCode;
				// Product code used wherever a dependency names ProdTypes: 0 for a power drive
				// system, 1 for any other product type, compared as the string "0" or "1" against
				// item indexes.
				if(config.ProdType == ProductType.PowerDriveSystem)
					prodCode = 0;
				else
					prodCode = 1;
				dimensionErrors = new ArrayList();
				invalidateFirst = false;
				invalidateUser = DialogResult.No;
				// Order of the type's parameters matters: a Number parameter with Dep1 on a
				// SwitchDevice or Drive reads its Dep1 parameter from this collection, so that
				// parameter must already exist or come earlier in the loop.
				foreach(ProdParam pp in this.unitType.Parameters.AllValues)
				{
					if(this.UnitParamsCol[pp.Name] == null )
					{
						// Parameters in the DimRule and LoadRule categories never become unit
						// parameters; these are the category names passed to GetInvalidateScope
						// elsewhere in this class.
						if(pp.Category != "DimRule" && pp.Category != "LoadRule")
						{
							UnitParam up = new UnitParam();
							up.Category = pp.Category;
							up.Name = pp.Name;
							up.Unit = pp.Unit;
							defFound = false;
							match = false;
							item = null;
							defItem = null;
							if(pp.ParamType == ParameterType.Value)
							{
								up.Value = pp.DefaultValue;
								this.unitParamsCol.Add(up.Name,up);
							}
							else if(pp.ParamType == ParameterType.Number)
								if(pp.Dep1 != string.Empty)
								{
									// For these two unit types the value is the Data of an item
									// whose Dep1Index equals the current value of the Dep1
									// parameter; if no item matches, the parameter is not added.
									// Other unit types take the plain default.
									if(this.TypeOfUnit.UnitTypeName==NodeType.SwitchDevice || this.TypeOfUnit.UnitTypeName==NodeType.Drive)
									{
										tmpRef = (UnitParam)this.unitParamsCol[pp.Dep1];
										temp = tmpRef.Value;
										foreach(ParItem pi in pp.Items)
										{
											if(pi.Dep1Index != "" && pi.Dep1Index == temp)
											{
												up.Value = pi.Data;
												this.unitParamsCol.Add(up.Name,up);
											}
										}
									}
									else
									{
										up.Value = pp.DefaultValue;
										this.unitParamsCol.Add(up.Name,up);
									}
								}
								else
								{
									up.Value = pp.DefaultValue;
									this.unitParamsCol.Add(up.Name,up);
								}
							else if(pp.ParamType == ParameterType.Segment)
							{
								up.Value = pp.DefaultValue;
								// The value takes the default, but only SegmentData, LoadProfile
								// and LoadCycle are added; a Segment parameter with any other name
								// is left out of the collection.
								switch (pp.Name)
								{
									case "SegmentData":
										// Default segments depend on the Guiid prefix: for MN the
										// speed rises to 3 and ends at 0, for IN all three rows
										// have speed 0. Each row lasts 100/60 ≈ 1.667, so the
										// three rows total about 5, equal to the default
										// LoadProfile cycle time; distances add to 10. Any other
										// prefix keeps an empty list.
										if(this.guiid.Substring(0,2).Equals("MN"))
										{
											tmpUnitParamItem = new UnitParamItem();
											tmpUnitParamItem.Time = (float) 100.0/60;
											tmpUnitParamItem.Speed = 3;
											tmpUnitParamItem.Distance = (float) 2.5;
											tmpUnitParamItem.SegmentType = "Speed & time";
											tmpUnitParamItem.AccelDecl =  (float)(1.8);
											tmpUnitParamItem.RowNum = 0;
											up.Items.Add(tmpUnitParamItem);

											tmpUnitParamItem = new UnitParamItem();
											tmpUnitParamItem.Time = (float) 100.0/60;
											tmpUnitParamItem.Speed = 3;
											tmpUnitParamItem.Distance = 5;
											tmpUnitParamItem.SegmentType = "Const.Speed- time only";
											tmpUnitParamItem.AccelDecl =  0;
											tmpUnitParamItem.RowNum = 1;
											up.Items.Add(tmpUnitParamItem);

											tmpUnitParamItem = new UnitParamItem();
											tmpUnitParamItem.Time = (float) 100.0/60;
											tmpUnitParamItem.Speed = 0;
											tmpUnitParamItem.Distance =  (float) 2.5;
											tmpUnitParamItem.SegmentType = "Speed & time";
											tmpUnitParamItem.AccelDecl = (float)(-1.8);
											tmpUnitParamItem.RowNum = 2;
											up.Items.Add(tmpUnitParamItem);
										}
										else if(this.guiid.Substring(0,2).Equals("IN"))
										{
											tmpUnitParamItem = new UnitParamItem();
											tmpUnitParamItem.Time = (float) 100.0/60;
											tmpUnitParamItem.Speed = 0;
											tmpUnitParamItem.Distance = (float) 2.5;
											tmpUnitParamItem.SegmentType = "Speed & time";
											tmpUnitParamItem.AccelDecl =  (float)(1.8);
											tmpUnitParamItem.RowNum = 0;
											up.Items.Add(tmpUnitParamItem);

											tmpUnitParamItem = new UnitParamItem();
											tmpUnitParamItem.Time = (float) 100.0/60;
											tmpUnitParamItem.Speed = 0;
											tmpUnitParamItem.Distance = 5;
											tmpUnitParamItem.SegmentType = "Const.Speed- time only";
											tmpUnitParamItem.AccelDecl =  0;
											tmpUnitParamItem.RowNum = 1;
											up.Items.Add(tmpUnitParamItem);

											tmpUnitParamItem = new UnitParamItem();
											tmpUnitParamItem.Time = (float) 100.0/60;
											tmpUnitParamItem.Speed = 0;
											tmpUnitParamItem.Distance =  (float) 2.5;
											tmpUnitParamItem.SegmentType = "Speed & time";
											tmpUnitParamItem.AccelDecl = (float)(-1.8);
											tmpUnitParamItem.RowNum = 2;
											up.Items.Add(tmpUnitParamItem);
										}
										this.unitParamsCol.Add(up.Name,up);
										break;
									// One supply item with an empty InvID, cycle time 5 and phase
									// shift 0; SetParamValue later clones it for each inverter ID
									// that no item carries yet.
									case "LoadProfile":
										tmpSupplyParamItem = new SupplyParamItem();
										tmpSupplyParamItem.InvID = "";
										tmpSupplyParamItem.CycleTime = 5;
										tmpSupplyParamItem.PhaseShift = 0;
										up.Items.Add(tmpSupplyParamItem);
										this.unitParamsCol.Add(up.Name,up);
										break;
									// A single point at (0,0) starts the load cycle.
									case "LoadCycle":
										FloatPoint tmpFloatPoint = new FloatPoint();
										tmpFloatPoint.X = 0;
										tmpFloatPoint.Y = 0;
										up.Items.Add(tmpFloatPoint);
										this.unitParamsCol.Add(up.Name,up);
										break;
								}
							}
							else if(pp.ParamType == ParameterType.Enum || pp.ParamType == ParameterType.Text)
							{
								// temp holds the value for Dep1, dep1 the value for Dep2 and dep2
								// the value for Dep3. Each comes from a default of this unit's own
								// type when no DepUnit is given, from prodCode for ProdTypes, or
								// else from the named unit type in the tree via GetDepUnitValue.
								temp = "";
								dep1 = "";
								dep2 = "";
								if(pp.Dep1 != "")
								{
									if(pp.DepUnit1 == "" && pp.Dep1 != "ProdTypes")
									{
										tmpProdParam = (ProdParam) this.TypeOfUnit.Parameters[pp.Dep1] ;
										temp = tmpProdParam.DefaultValue;
									}
									else if( pp.Dep1 == "ProdTypes")
										temp = prodCode.ToString();
									else
										temp = Convert.ToString(this.GetDepUnitValue(pp.DepUnit1,pp.Dep1));
									// Convert.ToString turns a null from GetDepUnitValue into an
									// empty string and a ReturnType.Failed result into "Failed".
									// For MotorVoltage, an empty Network frequency falls back to
									// the transformer's default Frequency.
									if(pp.Dep1 == "Frequency" && pp.Name == "MotorVoltage" && temp == "" &&  pp.DepUnit1 == "Network")
									{
										temp = ((ProdParam)config.Transformer.Parameters["Frequency"]).DefaultValue;
									}
								}
								// For SwitchFreq on a unit whose Guiid starts with IN, a Cooling
								// dependency on another unit is not looked up and is taken as "0".
								if(pp.Dep2 != "")
								{
									if(pp.DepUnit2 == "" && pp.Dep2 != "ProdTypes")
									{
										tmpProdParam = (ProdParam) this.TypeOfUnit.Parameters[pp.Dep2];
										dep1 = tmpProdParam.DefaultValue;
									}
									else if( pp.Dep2 == "ProdTypes")
										dep1 = prodCode.ToString();
									else if(pp.Dep2 == "Cooling" && pp.Name == "SwitchFreq" && guiid.Substring(0,2).Equals("IN"))
										dep1 = "0";
									else
										dep1 = Convert.ToString(this.GetDepUnitValue(pp.DepUnit2,pp.Dep2));
								}
								if(pp.Dep3 != "")
								{
									if(pp.DepUnit3 == "" && pp.Dep3 != "ProdTypes")
									{
										tmpProdParam = (ProdParam) this.TypeOfUnit.Parameters[pp.Dep3];
										dep2 = tmpProdParam.DefaultValue;
									}
									else if( pp.Dep3 == "ProdTypes")
										dep2 = prodCode.ToString();
									else
										dep2 = Convert.ToString(this.GetDepUnitValue(pp.DepUnit3,pp.Dep3));
								}
								// Called with the three dependency values before the items are
								// scanned; the scan compares item Data with pp.DefaultValue as it
								// stands after this call.
								pp.GetDefaultValue(temp,dep1,dep2);
								// Items named Default are skipped. An item with all three indexes
								// must match temp, dep1 and dep2; one with Dep1 and Dep2 must
								// match temp and dep1; one with only Dep1 must match temp; one
								// with no Dep1 always qualifies. The first qualifying item is the
								// fallback, and one whose Data equals the default ends the scan.
								// E.g. default "2", temp "0", items A(Dep1Index 0, Data 1) and
								// B(Dep1Index 0, Data 2): A is the fallback, B matches, so Value
								// is "2" with B's text.
								foreach(ParItem pi in pp.Items)
								{
									if(pi.Item != "Default")
									{
										if(pi.Dep1Index != "" && pi.Dep2Index != "" && pi.Dep3Index != "")
										{
											if(pi.Dep1Index == temp && pi.Dep2Index == dep1 && pi.Dep3Index == dep2)
											{
												if(!defFound)
												{
													defFound = true;
													item = pi;
												}
												if(pi.Data == pp.DefaultValue.ToString())
												{
													match = true;
													defItem = pi;
													break; //A perfect match is found
												}
											}
										}
										else if(pi.Dep1Index != "" && pi.Dep2Index != "")
										{
											if(pi.Dep1Index == temp && pi.Dep2Index == dep1)
											{
												if(!defFound)
												{
													defFound = true;
													item = pi;
												}
												if(pi.Data == pp.DefaultValue.ToString())
												{
													match = true;
													defItem = pi;
													break; //A perfect match is found
												}
											}
										}
										else if(pi.Dep1Index != "" && pi.Dep2Index == "")
										{
											if(pi.Dep1Index == temp)
											{
												if(!defFound)
												{
													defFound = true;
													item = pi;
												}
												if(pi.Data == pp.DefaultValue.ToString())
												{
													match = true;
													defItem = pi;
													break; //A perfect match is found
												}
											}
										}
										else if(pi.Dep1Index == "")
										{
											if(!defFound)
											{
												defFound = true;
												item = pi;
											}
											if(pp.DefaultValue != null && pi.Data == pp.DefaultValue.ToString())
											{
												match = true;
												defItem = pi;
												break; //A perfect match is found
											}
										}
									}
								}
								// Result order: the perfect match, else the first qualifying item,
								// else the raw default with the text of the first non-Default item
								// whose Data equals it. If no such item exists, TextValue is left
								// unset.
								if(match)
								{
									up.Value = defItem.Data;
									up.TextValue = defItem.Item;
									this.unitParamsCol.Add(up.Name,up);
								}
								else if(defFound)
								{
									up.Value = item.Data;
									up.TextValue = item.Item;
									this.unitParamsCol.Add(up.Name,up);
								}
								else
								{
									up.Value = pp.DefaultValue;
									foreach(ParItem pi in pp.Items)
									{
										item = pi;
										if(item.Data == pp.DefaultValue.ToString() && item.Item != "Default")
										{
											up.TextValue = item.Item;
											break;
										}
									}
									this.unitParamsCol.Add(up.Name,up);
								}
							}
						}
					}
				}
			}
			catch(Exception)
			{
			}
		}

		#endregion
		
		#region Get unit parameter value (GUI values)

		/// <summary>
		/// Method used to get dependent unit parameters for creation of default params
		/// </summary>
		/// <param name="unitType">unitType from ProdParam</param>
		/// <param name="parName">ProdParam's name eg. Voltage</param>
		/// <returns>object</returns>
		public object GetDepUnitValue(string unitType, string parName)
		{
			// Searches up the father chain from this unit, then down the chain of first sons
			// (Sons[0] only, never other branches). Returns the first non-null value of parName in
			// a unit whose type name, as a string, equals unitType. Returns null when nothing is
			// found, and the boxed ReturnType.Failed if a matching unit lacks parName or anything
			// else throws.
			object val = null;

			Unit tmpUnit;
			Unit startUnit;

			tmpUnit = this;
			startUnit = this;
			try
			{
				while(tmpUnit != null)
				{
					if(tmpUnit.TypeOfUnit.UnitTypeName.ToString()==unitType)
					{
						val = ((UnitParam)tmpUnit.unitParamsCol[parName]).Value;
						if (val != null)
							return val;
					}
					tmpUnit = tmpUnit.Father;
				}
				if (val == null)
				{
					tmpUnit = startUnit;
					while(tmpUnit != null)
					{
						if(tmpUnit.TypeOfUnit.UnitTypeName.ToString()==unitType)
						{
							val = ((UnitParam)tmpUnit.unitParamsCol[parName]).Value;
							if (val != null)
								return val;
						}
						if(tmpUnit.Sons.Count != 0)
							tmpUnit = (Unit)tmpUnit.Sons[0].Value;
						else
							tmpUnit = null;
					}
				}
				return val;
			}
			catch(Exception)
			{
				return ReturnType.Failed;
			}
		}
		#endregion

		#region Set unit parameter value (GUI values)

		/// <summary>
		/// Method used to set parameter value (GUI values)
		/// </summary>
		/// <param name="parName">Param name</param>
		/// <param name="objValue">Value to set</param>
		/// <param name="guiValues">Used to indicate whether or not Hib or Mat values are to be returned </param>
		/// <returns>ReturnType (enum): Failed,Ok,Warning, Exception</returns>
		public ReturnType SetParamValue(Configuration config, string parName, string[,] objValue, bool guiValues)
		{
			// The new value arrives as a string matrix: one row per segment, point or phase shift
			// for the three list parameters, or cell [0,0] for a scalar. With guiValues true, the
			// write may snapshot the unit, mark scopes PreCalculated and update dependent
			// parameters; false writes without snapshot or PreInvalidate. Returns Failed on null
			// input or any exception, and Warning for an unknown system unit, zero segment rows or
			// an unknown parameter.
			ReturnType rt = ReturnType.Ok;
			bool dependencyFound=false;
			bool otherChanged=false;
			UnitParamItem tmpUnitParamItem;
			ProdParam tmpProdParam;

			rt = ReturnType.Ok;
			try
			{
				if (objValue == null)
					return ReturnType.Failed;

				ArrayList itemCol = new ArrayList();
				UnitParam unitParam;
				UnitParam systemUnit = (UnitParam)config.GlobalUnit.UnitParamsCol["ParUnit"];
				bool conVersion;

				// ParUnit of the global unit picks the unit system: "0" keeps scalars as given,
				// "1" converts them through Module.ConvValue with the parameter's unit and
				// decimals. Any other value is refused before anything is written.
				if(systemUnit.Value == "0")
				{
					conVersion = false;
				}
				else if(systemUnit.Value == "1")
				{
					conVersion = true;
				}
				else
				{
					Module.SetLastErrorTxt("Unrecognized unit found",ErrorType.CriticalError);
					return ReturnType.Warning;
				}
				// Only the list branch uses this lookup, and it assumes the parameter exists; the
				// scalar branch looks it up again and checks for null.
				unitParam = (UnitParam) UnitParamsCol[parName]; 
                
				if( parName == "SegmentData" || parName == "LoadCycle" || parName == "LoadProfile")
				{


					if(parName == "SegmentData")
					{

						// Each row needs six columns: time, speed, distance, a CurveType value for
						// Enum.Parse, segment type text and acceleration. A bad number or curve
						// value throws, so the call returns Failed and the stored items stay as
						// they were.
						int rowCount = objValue.GetLength(0);
						int colCount = objValue.GetLength(1);

						if(rowCount == 0)
						{
							Module.SetLastErrorTxt("Overload time cannot be 0",ErrorType.Warning);
							return ReturnType.Warning;
						}

						for (int i = 0;i<rowCount;i++)
						{
							tmpUnitParamItem = new UnitParamItem();
							tmpUnitParamItem.RowNum = i;
							if(parName == "SegmentData")
							{
								tmpUnitParamItem.Time 			= Convert.ToSingle(objValue[i,0]);
								tmpUnitParamItem.Speed 			= Convert.ToSingle(objValue[i,1]);
								tmpUnitParamItem.Distance 		= Convert.ToSingle(objValue[i,2]);
								tmpUnitParamItem.TypeOfCurve 	= (CurveType) Enum.Parse(typeof(CurveType),objValue[i,3]);
								tmpUnitParamItem.SegmentType 	= objValue[i,4];
								tmpUnitParamItem.AccelDecl 		= Convert.ToSingle(objValue[i,5]);
							}
							else 
							{
								tmpUnitParamItem.Time 			= int.Parse(objValue[i,0]);
								tmpUnitParamItem.Speed			= 0;
								tmpUnitParamItem.Distance 		= 0;
								tmpUnitParamItem.TypeOfCurve 	= (CurveType) int.Parse(objValue[i,3]);
								tmpUnitParamItem.SegmentType 	= "Speed & Time";
								tmpUnitParamItem.AccelDecl 		= 0;
							}
							
							itemCol.Add(tmpUnitParamItem);
						}

						// otherChanged becomes true if the row count differs, or if any field of
						// any row differs from the stored item at the same position. An identical
						// table leaves the items untouched but still goes through
						// UpdateDepUnitParam below.
						otherChanged = false;

						if(itemCol.Count != unitParam.Items.Count)
						{
							otherChanged = true;
						}
						else
						{
							for (int i=0;i<itemCol.Count;i++)
							{
								if(((UnitParamItem) itemCol[i]).Time != ((UnitParamItem) unitParam.Items[i]).Time)
									otherChanged = true;

								if(((UnitParamItem) itemCol[i]).Speed != ((UnitParamItem) unitParam.Items[i]).Speed)
									otherChanged = true;

								if(((UnitParamItem) itemCol[i]).Distance != ((UnitParamItem) unitParam.Items[i]).Distance)
									otherChanged = true;

								if(((UnitParamItem) itemCol[i]).TypeOfCurve != ((UnitParamItem) unitParam.Items[i]).TypeOfCurve)
									otherChanged = true;

								if(((UnitParamItem) itemCol[i]).SegmentType != ((UnitParamItem) unitParam.Items[i]).SegmentType)
									otherChanged = true;

								if(((UnitParamItem) itemCol[i]).AccelDecl != ((UnitParamItem) unitParam.Items[i]).AccelDecl)
									otherChanged = true;
							}
						}
					}
					else if(parName.Equals("LoadProfile"))
					{
						string [,] tmpMatValue = null;
						// Ask the design interface for the inverter IDs, needed to know which phase shift
						// belongs to which supply unit.
						config.ConfigDesignInterface.GetUnitResult(ConfID,"IDs",ref tmpMatValue);
						// Row i of objValue is paired with row i of the returned IDs, so fewer ID
						// rows than input rows makes the call fail; a non-numeric phase shift
						// fails the same way.
						SupplyParamItem newParamItem = new SupplyParamItem();
						SupplyParamItem parItem = (SupplyParamItem) unitParam.Items[0];

						for(int i=0;i< objValue.GetLength(0);i++)
						{
							string id = tmpMatValue[i,0];
							foreach (SupplyParamItem si in unitParam.Items)
							{
								if(si.InvID.Equals(id))
								{
									// When no item has a matching InvID, parItem keeps its last
									// value (the first item at the start); the new item takes
									// that item's cycle time, under this inverter's ID.
									parItem = si;
									break;
								}
							}
							if(float.Parse(objValue[i,0]) != parItem.PhaseShift)
								otherChanged = true;
							// A copy, so the stored list keeps the old phase shift until the
							// state checks below replace it.
							newParamItem = parItem.Clone();
							newParamItem.InvID = id;
							newParamItem.PhaseShift = float.Parse(objValue[i,0]);
							itemCol.Add(newParamItem);
						}
					}
					else if(parName.Equals("LoadCycle"))
					{

						// Each row gives X and Y of one point; otherChanged is set when the row
						// count differs from the stored point count or any point differs at the
						// same index.
						FloatPoint tmpFloatPoint = new FloatPoint();

						for (int i = 0;i<objValue.GetLength(0);i++)
						{
							tmpFloatPoint.X 		= Convert.ToSingle(objValue[i,0]);
							tmpFloatPoint.Y            = Convert.ToSingle(objValue[i,1]);

							if(objValue.GetLength(0) == unitParam.Items.Count)
							{
								FloatPoint orgItem = (FloatPoint) unitParam.Items[i];
								if(tmpFloatPoint.X != orgItem.X || tmpFloatPoint.Y != orgItem.Y)
									otherChanged = true;
							}
							else
								otherChanged = true;

							itemCol.Add(tmpFloatPoint);
						}
					}
					// A GUI write depends on the state. Calculated snapshots the parameters first,
					// replaces the list and marks scopes through PreInvalidate; PreCalculated
					// replaces and marks without a new snapshot; Idle only replaces; any other
					// state leaves the list unchanged. A software write always replaces it.
					if(otherChanged)
					{
						if(guiValues)
						{
							if(DimState == State.Calculated)
							{
								this.CopyUnitParams(config,parName,"");
								unitParam.Items = itemCol;
								PreInvalidate(config, parName);
							}
							else if(DimState == State.Idle)
							{
								unitParam.Items = itemCol;
							}
							else if(DimState == State.PreCalculated)
							{
								unitParam.Items = itemCol;
								PreInvalidate(config, parName);
							}
						}
						else
						{
							unitParam.Items.Clear();
							unitParam.Items = itemCol;
						}
					}
					// Runs for every list write, changed or not, from GUI and software calls
					// alike. The value 0 passed here matches none of the string tests, so only the
					// branch for a load's SegmentData can act.
					UpdateDepUnitParam(unitParam , 0, config, 0);
				}
				else 
				{
					// Both the unit's value and the type's definition must exist; if either is
					// missing, the error text is set and Warning returned.
					unitParam = (UnitParam) Module.GetObjectInCol(parName, unitParamsCol);
					tmpProdParam = (ProdParam) Module.GetObjectInCol(parName, this.TypeOfUnit.Parameters);
					if(unitParam == null || tmpProdParam == null)
					{
						Module.SetLastErrorTxt("Parameter not found!", ErrorType.Error);
						return ReturnType.Warning;
					}
					object origValue;
					if(conVersion)
					{
						ProdParam pr = (ProdParam) this.TypeOfUnit.Parameters[unitParam.Name];
						origValue = Module.ConvValue(objValue[0,0],unitParam.Unit,false,pr.Decimals);
					}
					else
						origValue = objValue[0,0];
					// Only Value, Number and Enum parameters are written here; a Text parameter
					// falls through and the call returns Ok unchanged. Nothing happens either when
					// the new value, as a string, equals the stored one.
					if(tmpProdParam.ParamType == ParameterType.Value || tmpProdParam.ParamType == ParameterType.Number || tmpProdParam.ParamType == ParameterType.Enum)
					{
						if(unitParam.Value != origValue.ToString())
						{
							if(guiValues)
							{
								// Saved before the write so the Idle branch can hand it to
								// UpdateDepUnitParam as the value to revert to.
								itemCol.Add(unitParam.Value);
								string lastText = unitParam.TextValue;
								// All three states perform the same write. Drive RequiredType and
								// SwitchDevice R1/R2/R3RequiredType go through
								// SetParamValueSpecial, which rebuilds parameters; anything else
								// goes through the unit type's SetParamValue. Calculated also
								// snapshots first, Idle also runs UpdateDepUnitParam, and all
								// three call PreInvalidate. A failed special write returns Failed
								// at once.
								if(DimState == State.Calculated)
								{
									this.CopyUnitParams(config,parName,lastText);
									if(this.TypeOfUnit.UnitTypeName == NodeType.Drive && parName == "RequiredType")
									{
										if(SetParamValueSpecial(config,parName,objValue) != ReturnType.Ok)
											return ReturnType.Failed;
									} 
									else if(this.TypeOfUnit.UnitTypeName == NodeType.SwitchDevice)
										if(parName == "R1RequiredType" ||  parName=="R2RequiredType"||  parName=="R3RequiredType")
										{
											if(SetParamValueSpecial(config,parName,objValue) != ReturnType.Ok)
												return ReturnType.Failed;
										}
										else
											rt = this.TypeOfUnit.SetParamValue(this, parName, origValue, dependencyFound,config);
									else
										rt = this.TypeOfUnit.SetParamValue(this, parName, origValue, dependencyFound,config);
									PreInvalidate(config, parName);
								}
								else if(DimState == State.PreCalculated)
								{
									if(this.TypeOfUnit.UnitTypeName == NodeType.Drive && parName == "RequiredType")
									{
										if(SetParamValueSpecial(config,parName,objValue) != ReturnType.Ok)
											return ReturnType.Failed;
									} 
									else if(this.TypeOfUnit.UnitTypeName == NodeType.SwitchDevice)
										if(parName == "R1RequiredType" ||  parName=="R2RequiredType"||  parName=="R3RequiredType")
										{
											if(SetParamValueSpecial(config,parName,objValue) != ReturnType.Ok)
												return ReturnType.Failed;
										}
										else
											rt = this.TypeOfUnit.SetParamValue(this, parName, origValue, dependencyFound,config);
									else
										rt = this.TypeOfUnit.SetParamValue(this, parName, origValue, dependencyFound,config);
									PreInvalidate(config, parName);
								}
								else if(DimState == State.Idle)
								{
									if(this.TypeOfUnit.UnitTypeName == NodeType.Drive && parName == "RequiredType")
									{
										if(SetParamValueSpecial(config,parName,objValue) != ReturnType.Ok)
											return ReturnType.Failed;
									}
									else if(this.TypeOfUnit.UnitTypeName == NodeType.SwitchDevice)
										if(parName == "R1RequiredType" ||  parName=="R2RequiredType"||  parName=="R3RequiredType")
										{
											if(SetParamValueSpecial(config,parName,objValue) != ReturnType.Ok)
												return ReturnType.Failed;
										}
										else
											rt = this.TypeOfUnit.SetParamValue(this, parName, origValue, dependencyFound,config);
									else
										rt = this.TypeOfUnit.SetParamValue(this, parName, origValue, dependencyFound,config);
									PreInvalidate(config, parName);
									UpdateDepUnitParam(unitParam ,origValue, config, itemCol[0]);
								}
							}
							else
								rt = this.TypeOfUnit.SetParamValue(this, parName, origValue, dependencyFound,config);
                            
							// Runs for GUI and software writes alike; the raw objValue[0,0],
							// before any unit conversion, is sent with the action.
							if(this.TypeOfUnit.UnitTypeName == NodeType.Filter && parName.Equals("Frequency"))
							{
								this.parName = parName;
								config.ConfigProjInterface.PIRaiseAction("updaterequirements",parName,objValue[0,0]);
							}
						}
					}
				}
				// itemCol[0] is the old value, and it is only filled on the GUI path of a changed
				// scalar.
				if(this.TypeOfUnit.UnitTypeName == NodeType.Motor && parName == "RequiredType" && itemCol.Count > 0 && int.Parse(itemCol[0].ToString()) == 4)
				{
					PrepareExistingMotor(config);
				}
				return rt;
			}
			catch(Exception)
			{
				return ReturnType.Failed;
			}
		}
	
		/// <summary>
		/// Handles selection of SwitchDevice type and Bearingconstruction and recalcs everything regarding those selections
		/// </summary>
		/// <param name="config">Config ref</param>
		/// <param name="parName">Param name</param>
		/// <param name="objValue">Selection value</param>
		public ReturnType SetParamValueSpecial(Configuration config, string parName, string [,] objValue)
		{
			// For a SwitchDevice, removes every parameter whose name shares the first two
			// characters of parName, then re-adds the selected one with the new value; e.g.
			// R2RequiredType removes all R2 parameters, itself included. For a Drive, keeps only
			// RequiredType. CreateDefaultParams then recreates the removed parameters with
			// defaults that follow the new selection.
			UnitParam tmpUnitParam;
			MechanicsType type;
			string[,] matReplace = null;
			string temp = "";
			ProdParam tmpProdParam;

			try
			{
				if(this.TypeOfUnit.UnitTypeName == NodeType.SwitchDevice)
				{
					tmpUnitParam = (UnitParam) this.UnitParamsCol[parName];
					temp = parName.Substring(0,2);
					foreach(UnitParam par in unitParamsCol.AllValues)
					{
						if(par.Name.Substring(0,2).Equals(temp))
							unitParamsCol.Remove(par.Name);
					}
					tmpUnitParam.Value = objValue[0,0];
					tmpProdParam = (ProdParam) this.TypeOfUnit.Parameters[parName];
					// TextValue comes from the item whose EnumIndex equals the selected number;
					// with no such item it keeps its previous text.
					foreach(ParItem item in tmpProdParam.Items)
					{
						if(item.EnumIndex == int.Parse(objValue[0,0]))
							tmpUnitParam.TextValue = item.Item;
					}
					unitParamsCol.Add(tmpUnitParam.Name,tmpUnitParam);
				}
				else if(this.TypeOfUnit.UnitTypeName == NodeType.Drive)
				{
					tmpUnitParam = (UnitParam) this.UnitParamsCol["RequiredType"];
					tmpUnitParam.Value = objValue[0,0];
					tmpProdParam = (ProdParam) this.TypeOfUnit.Parameters[parName];
					foreach(ParItem item in tmpProdParam.Items)
					{
						if(item.EnumIndex == int.Parse(objValue[0,0]))
							tmpUnitParam.TextValue = item.Item;
					}
					unitParamsCol.Clear();
					unitParamsCol.Add(tmpUnitParam.Name,tmpUnitParam);
				}
				this.CreateDefaultParams(config);
				if(this.TypeOfUnit.UnitTypeName == NodeType.Drive) 
				{
					// The numeric selection is parsed as a MechanicsType, and its name is sent
					// with ConfID to ReplaceMechanics. A non-Ok answer returns Failed after the
					// parameters have already been rebuilt.
					type = (MechanicsType) Enum.Parse(typeof(MechanicsType),objValue[0,0],true);
					if(config.ConfigDesignInterface.DoAction("ReplaceMechanics",type.ToString(),this.ConfID,ref matReplace) != ReturnType.Ok )
						return ReturnType.Failed;
				}
				return ReturnType.Ok;
			}
			catch(Exception)
			{
				return ReturnType.Failed;
			}
		}
		#endregion

		#region New param value configuration

		/// <summary>
		/// True from the first snapshot taken by CopyUnitParams until KeepUnit, RestoreUnit or a
		/// ProdType PreInvalidate ends the edit; while true, further snapshots are skipped.
		/// </summary>
		internal bool Copied
		{
			get 
			{
				return copied;
			}
			set
			{
				copied = value;
			}
		}

		/// <summary>
		/// The snapshot: parameter copies made by CopyParameter, keyed by name; RestoreUnit makes
		/// it the live collection again.
		/// </summary>
		internal HashList CopiedUnitParams 
		{
			get
			{
				return copiedUnitParams;
			}
			set
			{
				copiedUnitParams = value;
			}
		}

		/// <summary>
		/// State recorded with the first snapshot; RestoreUnit spreads it back over the units in
		/// DimScope.
		/// </summary>
		internal State PrevDimState
		{
			get 
			{
				return prevDimState;
			}
			set
			{
				prevDimState = value;
			}
		}
		/// <summary>
		/// Walks from this unit up to the root. Each unit whose two-character Guiid prefix occurs
		/// in scope takes the given state, unless it is Idle or locked, so an Idle unit never
		/// changes here. A Guiid shorter than two characters throws, and Failed is returned.
		/// </summary>
		private ReturnType UpdateDimStateOnFathers(string scope, State dimensionState)
		{
			Unit tmpUnit;
			string guiid;
			try
			{
				tmpUnit = this;
				while(tmpUnit != null)
				{
					guiid = tmpUnit.Guiid.Substring(0,2);
					if(scope.IndexOf(guiid) >= 0)
					{
						if(tmpUnit.DimState != State.Idle)
						{
							if(!tmpUnit.LockedUnit) //LockedUnit means that the unit is locked from any changes made by the program.
								tmpUnit.DimState = dimensionState;
						}
					}
					tmpUnit = tmpUnit.Father;
				}
				return ReturnType.Ok;
			}
			catch(Exception)
			{
				return ReturnType.Failed;
			}
		}

		/// <summary>
		/// Applies the same rule recursively to every descendant of fatherUnit but not to
		/// fatherUnit itself, which the walk up covers. A failure inside one son's call ends only
		/// that call, and its result is ignored.
		/// </summary>
		private ReturnType UpdateDimStateOnChildren(string scope, State dimensionState,Unit fatherUnit)
		{
			string guiid;
			Unit tmpUnit;
			try
			{
				foreach (Unit unit in fatherUnit.Sons.AllValues)
				{
					tmpUnit = (Unit) unit;
					guiid = tmpUnit.Guiid.Substring(0,2);
					if(scope.IndexOf(guiid) >= 0)
					{
						if(tmpUnit.DimState != State.Idle)
						{
							if(!tmpUnit.LockedUnit) //LockedUnit means that the unit is locked from any changes made by the program.
								tmpUnit.DimState = dimensionState;
						}	
					}
					UpdateDimStateOnChildren(scope,dimensionState,tmpUnit);
				}
				return ReturnType.Ok;
			}
			catch(Exception)
			{
				return ReturnType.Failed;
			}
		}
		/// <summary>
		/// Applies the state to this unit and its in-scope ancestors and descendants using the
		/// stored DimScope, then asks the project interface to refresh the tree. With an empty
		/// DimScope only the refresh happens; the helpers' results are ignored and Ok is returned.
		/// </summary>
		internal ReturnType UpdateDimState(Configuration conf, State dimensionState)
		{
			UpdateDimStateOnFathers(this.mDimScope, dimensionState);
			UpdateDimStateOnChildren(this.mDimScope, dimensionState, this);
			conf.ConfigProjInterface.PIRaiseAction("updatetree", "", "");
			return (ReturnType.Ok);
		}
		/// <summary>
		/// CopyUnitParams copies all parameters (unitParamsCol) to the
		/// copiedUnitParams collection (HashList).
		/// Then, if the user decides to keep these data, 
		/// it is copied back to the unitParamsCol (ValidateParams. 
		/// </summary>
		internal ReturnType CopyUnitParams(Configuration conf, string paramName, string enumValue)
		{
			// Only the first call of an edit takes a snapshot, so it holds the values and state
			// from before the first change, not the latest ones. ProdType units are never
			// snapshotted.
			try
			{
				if(this.TypeOfUnit.UnitTypeName == NodeType.ProdType)
				{
					return (ReturnType.Ok);
				}
				if(!Copied)
				{
					PrevDimState = this.DimState;
					CopiedUnitParams = new HashList();
					foreach(UnitParam param in this.UnitParamsCol.AllValues)
						CopiedUnitParams.Add(param.Name, param.CopyParameter());

					this.Copied = true;
				}
				return (ReturnType.Ok);
			}
			catch(Exception)
			{
				return (ReturnType.Failed);
			} 
		}

		// Checks if there are sons that already are dimendsioned. 
		public void CountTotalDimSons(Unit fatherUnit, ref int count)
		{
			// Adds one to count for each descendant, at any depth, in the Calculated state;
			// fatherUnit itself is not counted and count must be set by the caller.
			// UpdateDepUnitParam uses a non-zero total to decide whether to ask before
			// invalidating.
			Unit tmpUnit;
			foreach (Unit unit in fatherUnit.Sons.AllValues)
			{
				tmpUnit = (Unit) unit;
				if (tmpUnit.DimState == State.Calculated)
					count=count+1;
				CountTotalDimSons(tmpUnit, ref count);
			}
		}

		/// <summary>
		/// Like CountTotalDimSons, but only direct sons are counted.
		/// </summary>
		public void CountCurrentDimSons(Unit fatherUnit, ref int count)
		{
			Unit tmpUnit;
			foreach (Unit unit in fatherUnit.Sons.AllValues)
			{
				tmpUnit = (Unit) unit;
				if (tmpUnit.DimState == State.Calculated)
					count=count+1;
			}
		}
		/// <summary>
		/// Propagates one parameter change to dependent parameters on this unit, its father or
		/// other units, and may ask the user before invalidating results. Value is the new value
		/// and origValue the old one, used to revert on cancel; Value is tested with Equals against
		/// strings, so a non-string Value matches none of those tests. Dependent writes go through
		/// SetParamValue with guiValues false.
		/// </summary>
		private void UpdateDepUnitParam(UnitParam tmpUnitParam, object Value, Configuration config, object origValue) 
		{
			string[,] matValue = new string[1,1];
			string prodScope = String.Empty;
			string loadScope = String.Empty;
			int count = 0;
			DialogResult questionAnswer;
			string msg=string.Empty;
			// Carriage return (Keys.Return is 13), used as the line break inside the message
			// texts.
			char c = (char) System.Windows.Forms.Keys.Return;
			UnitParam tmpRef=null;
			Unit tmpUnit = null;

			prodScope = this.TypeOfUnit.GetInvalidateScope("DimRule", tmpUnitParam.Name);
			loadScope = this.TypeOfUnit.GetInvalidateScope("LoadRule", tmpUnitParam.Name);

			// A filter's Frequency flips SecondaryVoltage: "0" sets it to "1", "1" sets it to "0",
			// and other values leave it unchanged. The tree is refreshed in every case.
			if(tmpUnitParam.Name.Equals("Frequency") && this.TypeOfUnit.UnitTypeName == NodeType.Filter)
			{
				if(Value.Equals("0"))
				{
					matValue[0,0] = "1";
					SetParamValue(config,"SecondaryVoltage",matValue,false);
				}
				else if(Value.Equals("1"))
				{
					matValue[0,0] = "0";
					SetParamValue(config, "SecondaryVoltage", matValue, false);
				}
				config.ConfigProjInterface.PIRaiseAction("updatetree","","");
			}
			else if(tmpUnitParam.Name.Equals("SecondaryVoltage") && this.TypeOfUnit.UnitTypeName == NodeType.Filter)
			{
				// For an Idle filter with any Calculated descendant, the user is asked. Yes or
				// Ignore on an unlocked unit invalidates; any other answer reverts
				// SecondaryVoltage to origValue, raises cancelupdate and returns before motors and
				// inverters are touched. An Idle filter that gets past this is then invalidated in
				// every case.
				if(this.DimState == State.Idle)
				{
					this.CountTotalDimSons(this,ref count);
					if(count > 0)
					{
						msg = "If you change the Secondary voltage now, all results"+ c +"will not be valid. All dimensioning results will be deleted."+c+"Are you sure you want change the Secondary voltage?";
						questionAnswer = config.ConfigProjInterface.PIShowMsgBox(msg,"Input data changed",MessageBoxButtons.YesNo, ErrorType.CriticalError);
						if((questionAnswer == DialogResult.Yes || questionAnswer == DialogResult.Ignore) && !lockedUnit)
						{
							this.Invalidate(config, prodScope, loadScope);
						}
						else
						{
							matValue[0,0] = origValue.ToString();
							SetParamValue(config,tmpUnitParam.Name ,matValue,false);
							config.ConfigProjInterface.PIRaiseAction("cancelupdate","","");
							return;
						}
					}
					this.Invalidate(config, prodScope, loadScope);
				}
				// A choice to keep user selected units cannot hold after this change: it is reset
				// to No and this change's scopes are invalidated again.
				if(this.InvalidateUser == DialogResult.Yes)
				{
					if(!lockedUnit)
					{
						msg = "Unable to keep User selected units because the"+ c.ToString() +"transformer secondary voltage has changed.";
						config.ConfigProjInterface.PIShowMsgBox(msg,"Input data changed",MessageBoxButtons.OK, ErrorType.CriticalError);
						this.invalidateUser = DialogResult.No;
						this.Invalidate(config, prodScope, loadScope);
					}
				}
				// Every motor in the project, not only those below this filter, whose RequiredType
				// is "2" or "3" takes the secondary voltage's display text as both catalog
				// voltages.
				foreach (Unit currentUnit in config.AllUnits.AllValues)
				{
					if (currentUnit.TypeOfUnit.UnitTypeName == NodeType.Motor)
					{
						matValue[0,0] = tmpUnitParam.TextValue;
						tmpRef = (UnitParam) currentUnit.UnitParamsCol["RequiredType"];
						if(tmpRef.Value.Equals("2") || tmpRef.Value.Equals("3"))
						{
							currentUnit.SetParamValue(config,"StdCatVoltage",matValue,false);
							currentUnit.SetParamValue(config,"ServoCatVoltage",matValue,false);
						}
					}
				}
				// Every inverter in the project keeps its RequiredType if its enum list still
				// offers it, otherwise takes the list's first entry, or "0" for an empty list.
				// Values "1" to "3" then force SwitchFreq to "1". This unit's scopes are
				// invalidated once per inverter.
				foreach(Unit currentSeries in config.AllUnits.AllValues)
				{
					if (currentSeries.TypeOfUnit.UnitTypeName == NodeType.Inverter)
					{
						HashList enumCollection = currentSeries.GetEnumList("RequiredType",config);
						UnitParam tmpUnitParamReqType = (UnitParam) currentSeries.UnitParamsCol["RequiredType"];
						matValue[0,0] = "0";
						bool toFound = false;
						foreach (ParItem tmpParItem in enumCollection.AllValues)
						{
							if (tmpUnitParamReqType.Value == tmpParItem.Data.ToString())
							{
								toFound = true;
								matValue[0,0] = tmpUnitParamReqType.Value;
								break;
							}
						}
						if (!toFound)
						{
							foreach (ParItem tmpParItem in enumCollection.AllValues)
							{
								matValue[0,0] = tmpParItem.Data.ToString();
								break;
							}
						}
						currentSeries.SetParamValue(config, "RequiredType", matValue,false);
						string cool = "0";
						if (matValue != null)
							cool = matValue[0,0] ;
						if (cool.Equals(("1")) || cool.Equals(("2")) || cool.Equals(("3")))
						{
							matValue[0,0] = "1";
							currentSeries.SetParamValue(config, "SwitchFreq", matValue, false);
						}
						this.Invalidate(config, prodScope, loadScope);
					}
				}
			}
			else if(tmpUnitParam.Name == "SwitchFreq" && this.TypeOfUnit.UnitTypeName == NodeType.Inverter && this.DimState != State.Calculated)
			{
				// Only an Idle inverter with a Calculated descendant is checked. The first direct
				// Motor son with RequiredType "0" or "2" triggers the question. Yes or Ignore on
				// an unlocked unit invalidates and stops the scan; any other answer reverts
				// SwitchFreq, raises cancelupdate and returns.
				this.CountTotalDimSons(this, ref count);
				if (count > 0 && this.DimState == State.Idle)
				{
					foreach(Unit theUnit in this.Sons.AllValues)
					{
						if(theUnit.TypeOfUnit.UnitTypeName == NodeType.Motor)
						{
							if((((UnitParam)theUnit.UnitParamsCol["RequiredType"]).Value=="0" )|| (((UnitParam)theUnit.UnitParamsCol["RequiredType"]).Value=="2"))
							{
								msg = "If you change the Switching frequency now, all results"+ c +"will not be valid. All dimensioning results will be deleted."+c+"Are you sure you want change the Switching frequency?";
								questionAnswer = config.ConfigProjInterface.PIShowMsgBox(msg,"Input data changed",MessageBoxButtons.YesNo, ErrorType.CriticalError);
								if((questionAnswer == DialogResult.Yes || questionAnswer == DialogResult.Ignore) && !lockedUnit)
								{
									this.Invalidate(config, prodScope, loadScope);
									break;
								}
								matValue[0,0] = origValue.ToString();
								SetParamValue(config,tmpUnitParam.Name ,matValue,false);
								config.ConfigProjInterface.PIRaiseAction("cancelupdate","","");
								return;
							}
						}
					}
				}
			}
			else if(tmpUnitParam.Name == "RequiredType" && this.TypeOfUnit.UnitTypeName == NodeType.Motor)
			{
				// A motor's RequiredType sets its father's SwitchFreq: "1" for "0", "2" or "4",
				// and "0" for anything else. The motor must have a father.
				tmpUnit = this.Father;
				if(Value.Equals("0") || Value.Equals("2") || Value.Equals("4"))
				{
					matValue[0,0] = "1";
					tmpUnit.SetParamValue(config, "SwitchFreq", matValue, false);
				}
				else
				{
					matValue[0,0] = "0";
					tmpUnit.SetParamValue(config, "SwitchFreq", matValue, false);
				}
			}
			else if(tmpUnitParam.Name == "SegmentData" && this.TypeOfUnit.UnitTypeName == NodeType.Load && config.ProdType == ProductType.MotionControl)
			{
				// A load's segment times are summed and written as the cycle time, with phase
				// shift 0, into a LoadProfile item of the unit five levels up. The item chosen is
				// the one whose InvID equals the Guiid of the unit four levels up, so the load
				// needs five ancestors. E.g. the default MN profile gives 3 × 1.667 ≈ 5.
				float time = 0f;
				Unit father5 = this.fatherUnit.fatherUnit.fatherUnit.fatherUnit.fatherUnit;
				Unit father4 = this.fatherUnit.fatherUnit.fatherUnit.fatherUnit;
				tmpRef = (UnitParam) father5.unitParamsCol["LoadProfile"];
				foreach (UnitParamItem paramItem in tmpUnitParam.Items)
				{
					time += paramItem.Time;
				}

				foreach (SupplyParamItem paramItem in tmpRef.Items)
				{
					if(paramItem.InvID == father4.guiid)
					{
						paramItem.CycleTime = time;
						paramItem.PhaseShift = 0;
						break;
					}
				}
			}
			else if(tmpUnitParam.Name == "RequiredType" && this.TypeOfUnit.UnitTypeName == NodeType.Inverter)
			{
				// Inverter RequiredType "1" to "5" switches off BreakingChopper and
				// BreakingResistor (both "0"); "1" to "3" also set SwitchFreq to "1". Other values
				// change nothing here.
				if(Value.Equals("1") || Value.Equals("2") || Value.Equals("3") || Value.Equals("4") || Value.Equals("5"))
				{
					matValue[0,0] = "0";
					SetParamValue(config, "BreakingChopper", matValue, false);
					SetParamValue(config, "BreakingResistor", matValue, false);
				}
				if(Value.Equals("1") || Value.Equals("2") || Value.Equals("3"))
				{
					matValue[0,0] = "1";
					SetParamValue(config, "SwitchFreq", matValue, false);
				}
			}
		}

		/// <summary>
		/// Marks results as pending instead of clearing them. If this unit or any ancestor other
		/// than a ProdType is not Idle, the parameter's DimRule codes are merged into DimScope and
		/// its LoadRule codes into LoadScope, and in-scope units go to PreCalculated. Otherwise a
		/// ProdType unit drops its snapshot and invalidates at once, and any other unit changes
		/// nothing.
		/// </summary>
		private ReturnType PreInvalidate(Configuration config, string parName)
		{
			Unit tmpUnit;
			bool calcBranch;
			string prodScope=string.Empty;
			string loadScope = string.Empty;

			calcBranch = false;
			prodScope = "";
			tmpUnit = this;

			while( tmpUnit != null)
			{
				if(tmpUnit.DimState != State.Idle && tmpUnit.TypeOfUnit.UnitTypeName != NodeType.ProdType)
					calcBranch = true;
				tmpUnit = tmpUnit.Father;
			}

			string val;
			if (calcBranch)
			{
				prodScope = this.TypeOfUnit.GetInvalidateScope("DimRule", parName);
				loadScope = this.TypeOfUnit.GetInvalidateScope("LoadRule", parName);
				if(prodScope != string.Empty && prodScope != null)
				{
					// Codes are read two characters at a time and added only if not present:
					// DimScope "MN" with prodScope "INMN" becomes "MNIN". With an empty prodScope
					// nothing is merged, LoadScope included, and no state changes.
					int i = 0;
					while(i < prodScope.Length)
					{
						val = prodScope.Substring(i,2);
						if(mDimScope != null && mDimScope != string.Empty)
						{
							if(mDimScope.IndexOf(val) < 0)
								//if string already exist, don't add it!
								mDimScope += val;
						}
						else
							mDimScope += val;
						i +=2;
					}
					if(loadScope != string.Empty && loadScope != null)
					{
						i = 0;
						while(i < loadScope.Length)
						{
							val = loadScope.Substring(i,2);
							if(mLoadScope != null && mLoadScope != string.Empty)
							{
								if(mLoadScope.IndexOf(val) < 0)
									//if string already exist, don't add it!
									mLoadScope += val;
							}
							else
								mLoadScope += val;
							i +=2;
						}
					}
					this.UpdateDimState(config,State.PreCalculated);
				}
			}
			else if(this.TypeOfUnit.UnitTypeName == NodeType.ProdType)
			{
				prodScope = this.TypeOfUnit.GetInvalidateScope("DimRule", parName);
				loadScope = this.TypeOfUnit.GetInvalidateScope("LoadRule", parName);
				this.CopiedUnitParams = null;
				this.Copied = false;
				this.Invalidate(config, prodScope, loadScope);
			}
			return (ReturnType.Ok);
		}
		#endregion

		#region Set param value (software values)
		/// <summary>
		/// Set parameter value
		/// </summary>
		/// <param name="UnitRef">Unit ref</param>
		/// <param name="ParName">Param. name</param>
		/// <param name="value">Param. value</param>
		/// <param name="otherChanged">Flag used to force a change status</param>
		/// <returns>ReturnType</returns>
		public ReturnType SetParamTxtValue(Unit UnitRef, string ParName, object value, bool otherChanged, Configuration conf)
		{
			return (ReturnType.Ok);
		}

		/// <summary>
		/// Set parameter value
		/// </summary>
		/// <param name="ParName">Param. name</param>
		/// <param name="Value">Param. value</param>
		/// <param name="otherChanged">Flag used to force a change status</param>
		/// <returns>ReturnType</returns>
		public ReturnType SetParamTxtValue(Configuration config, string ParName, string Value, bool otherChanged)
		{
			// The unit type does the work for this unit.
			return this.unitType.SetParamTxtValue(config, this, ParName, Value, otherChanged);
		}
		public void PrepareExistingMotor(Configuration conf)
		{
		}

		/// <summary>
		/// Method to get enumlist for different objects
		/// </summary>
		/// <param name="parName">Param name</param>
		/// <returns>EnumList</returns>
		internal HashList GetEnumList(string parName, Configuration conf)
		{

			// Returns null for Text parameters, which have no enumeration; the parameter must
			// exist in the unit type.
			ProdParam oParam = TypeOfUnit.GetParameter(parName);
			if (oParam.ParamType != ParameterType.Text)
				return oParam.GetEnumList(this, conf);
			return null;
		}
		#endregion
		#region Invalidate parameters

		/// <summary>
		/// Walks from startUnit to the root. An in-scope, non-Idle unit whose stored result says
		/// PreCalculated goes to Idle only if the user declined to keep user selected units, or if
		/// it has this unit's type. Other in-scope, non-Idle units go to Idle unless locked. Each
		/// such unit needs a Result entry with a DimState item, and this method has no exception
		/// handler of its own.
		/// </summary>
		internal ReturnType InvalidateFathers(Configuration conf, Unit startUnit, string dimScope, string loadScope)
		{
			Unit tmpUnit;
			ResItem tItem;
			UnitResult tUnitResult;
			UnitParam tmpRef;
			string[,] mat = null;

			tmpUnit = startUnit;
			while(tmpUnit != null)
			{
				if(dimScope.IndexOf(tmpUnit.Guiid.Substring(0,2)) >= 0)
				{
					if(tmpUnit.DimState != State.Idle)
					{
						tUnitResult = (UnitResult) tmpUnit.UnitResultCol["Result"];
						tItem = (ResItem) tUnitResult.Items["DimState"];
						if(tItem.Value == State.PreCalculated.ToString())
						{
							// The question is asked at most once and recorded on this unit, not on
							// the visited one, until CreateDefaultParams resets InvalidateFirst;
							// units of this unit's own type are reset without asking.
							if(!this.invalidateFirst && (tmpUnit.TypeOfUnit.UnitTypeName != this.TypeOfUnit.UnitTypeName))
							{
								this.invalidateFirst = true;
								this.InvalidateUser = conf.ConfigProjInterface.PIShowMsgBox("User selected units will be affected. Do you want to keep User selected units?","Input data changed",MessageBoxButtons.YesNo, ErrorType.CriticalError);
							}
							if((this.InvalidateUser == DialogResult.No || this.InvalidateUser == DialogResult.Ignore || 
								tmpUnit.TypeOfUnit.UnitTypeName == this.TypeOfUnit.UnitTypeName) && !tmpUnit.LockedUnit){
							
								tmpUnit.DimState = State.Idle;
								conf.ConfigProjInterface.PIRaiseAction("DimState","","");
							}
						}
						else
						{
							if(!tmpUnit.lockedUnit)
							{
								tmpUnit.DimState = State.Idle;
								// Only on this walk up are inverter and motor computations reset
								// through the design interface.
								if(tmpUnit.TypeOfUnit.UnitTypeName == NodeType.Inverter)
								{
									conf.ConfigDesignInterface.DoAction("ResetComputation",NodeType.Inverter.ToString(),tmpUnit.ConfID,ref mat);
								}	
								else if(tmpUnit.TypeOfUnit.UnitTypeName == NodeType.Motor)
								{
									conf.ConfigDesignInterface.DoAction("ResetComputation",NodeType.Motor.ToString(),tmpUnit.ConfID,ref mat);
								}	
								conf.ConfigProjInterface.PIRaiseAction("DimState","","");
							}
						}
					}
				}
				// When the user chose to keep selections, a PreCalculated unit whose ReqSelection
				// is "2" goes back to Calculated; this runs for every visited unit, in scope or
				// not.
				if(tmpUnit.DimState == State.PreCalculated)
				{
					if(this.InvalidateUser == DialogResult.Yes)
					{
						tmpRef = (UnitParam) tmpUnit.UnitParamsCol["ReqSelection"];
						if(tmpRef != null && tmpRef.Value == "2")
						{
							tmpUnit.DimState = State.Calculated;
						}
					}
				}
				// Load parameters are cleared only for in-scope units that ended up Idle.
				if(loadScope.IndexOf(tmpUnit.Guiid.Substring(0,2)) >= 0)
				{
					if(tmpUnit.DimState == State.Idle)
					{
						tmpUnit.ClearUnitLoad(conf);
					}
				}
				tmpUnit = tmpUnit.Father;
			}
			return (ReturnType.Ok);
		}
		/// <summary>
		/// Applies the rules of InvalidateFathers to every descendant of father, depth first;
		/// father itself is not visited. An exception ends the loop at its own level and returns
		/// Failed, which the recursive caller ignores, so the remaining sons of the levels above
		/// are still visited.
		/// </summary>
		internal ReturnType InvalidateChildren(Configuration conf, Unit father, string dimScope, string loadScope)
		{
			UnitResult tUnitResult = null;
			ResItem tItem = null;
			UnitParam tmpRef;

			try
			{
				foreach (Unit item in father.Sons.AllValues)
				{
					Unit tmpUnit = (Unit) item;
					if(dimScope.IndexOf(tmpUnit.Guiid.Substring(0,2)) >= 0)
					{
						if (tmpUnit.DimState != State.Idle)
						{
							tUnitResult = (UnitResult) tmpUnit.UnitResultCol["Result"];
							tItem = (ResItem) tUnitResult.Items["DimState"];
							if(tItem.Value == State.PreCalculated.ToString())
							{
								if(!this.invalidateFirst && (tmpUnit.TypeOfUnit.UnitTypeName != this.TypeOfUnit.UnitTypeName))
								{
									invalidateFirst = true;
									invalidateUser = conf.ConfigProjInterface.PIShowMsgBox("User selected units will be affected. Do you want to keep User selected units?","Input data changed",MessageBoxButtons.YesNo, ErrorType.CriticalError);
								}
								if((invalidateUser == DialogResult.No || invalidateUser == DialogResult.Ignore || 
									tmpUnit.TypeOfUnit.UnitTypeName == this.TypeOfUnit.UnitTypeName) && !tmpUnit.LockedUnit)
								{
									tmpUnit.DimState = State.Idle;
									conf.ConfigProjInterface.PIRaiseAction("DimState","","");
								}
							}
							else
							{
								// As in the walk up the fathers, a locked child is left as it is;
								// unlike there, no ResetComputation is sent.
								if(!tmpUnit.LockedUnit)
								{
									tmpUnit.DimState = State.Idle;
									conf.ConfigProjInterface.PIRaiseAction("DimState","","");
								}
							}
						}
					}
					if(tmpUnit.DimState == State.PreCalculated)
					{
						if(invalidateUser == DialogResult.Yes)
						{
							tmpRef = (UnitParam) tmpUnit.UnitParamsCol["ReqSelection"];
							if(tmpRef != null && tmpRef.Value == "2")
							{
								tmpUnit.DimState = State.Calculated;
							}
						}
					}
					if(loadScope.IndexOf(tmpUnit.Guiid.Substring(0,2)) >= 0)
					{
						if(tmpUnit.DimState == State.Idle)
						{
							tmpUnit.ClearUnitLoad(conf);							
						}
					}
					InvalidateChildren(conf, tmpUnit, dimScope, loadScope);
				}
				return (ReturnType.Ok);
			}
			catch(Exception)
			{
				return ReturnType.Failed;
			} 
		}

		/// <summary>
		/// Descendants first, then this unit and its ancestors. Both walks share this unit's
		/// question state, so the keep-selection question is asked at most once across them.
		/// </summary>
		internal ReturnType Invalidate(Configuration conf, string dimScope, string loadScope)
		{
			InvalidateChildren(conf, this, dimScope, loadScope);
			InvalidateFathers(conf, this, dimScope, loadScope);
			return (ReturnType.Ok);
		}


		/// <summary>
		/// Ends an edit. With a snapshot, each changed parameter, except on Drive, Load and
		/// SwitchDevice units, is replayed through UpdateDepUnitParam with its snapshot value as
		/// the old one. Then "NoRecalc" invalidates and sets Idle, "Recalc" invalidates, sets
		/// ReqSelection "1" and PreCalculated, and other actions change no state. Snapshot, scopes
		/// and parName are cleared and Ok returned. Without a snapshot it invalidates, sets Idle
		/// and returns Warning.
		/// </summary>
		internal ReturnType KeepUnit(Configuration config, string action)
		{
			string[,] mat;
			try
			{
				if(this.Copied)
				{
					if(this.TypeOfUnit.UnitTypeName != NodeType.Drive && 
						this.TypeOfUnit.UnitTypeName != NodeType.Load && 
						this.TypeOfUnit.UnitTypeName != NodeType.SwitchDevice)
					{
						// Every current parameter must have a snapshot entry; a name missing from
						// the snapshot throws, and the call returns Failed before any state
						// change.
						foreach(UnitParam param in this.UnitParamsCol.AllValues)
						{
							if(param.Value != ((UnitParam) this.CopiedUnitParams[param.Name]).Value)
								UpdateDepUnitParam(param, param.Value, config,((UnitParam) this.CopiedUnitParams[param.Name]).Value);
						}
					}
					if(action=="NoRecalc")
					{
						
						this.Invalidate(config, mDimScope, mLoadScope);
						// This unit is set Idle after the invalidation whether or not its own
						// prefix is in the scope.
						DimState = State.Idle;
						config.ConfigProjInterface.PIRaiseAction("DimState","","");
					}
					else if(action=="Recalc")
					{
						this.Invalidate(config, mDimScope, mLoadScope);
						mat = new string[1,1];
						mat[0,0] = "1";
						// Written as a software value, so no snapshot or PreInvalidate is
						// triggered from this class.
						this.SetParamValue(config,"ReqSelection",mat,false);
						DimState = State.PreCalculated;
						config.ConfigProjInterface.PIRaiseAction("DimState","","");
					}
					Copied = false;
					this.CopiedUnitParams = null;
					mDimScope = string.Empty;
					this.mLoadScope = string.Empty;
					parName = string.Empty;
					return ReturnType.Ok;

				}
				else
				{
					this.Invalidate(config, mDimScope, mLoadScope);
					DimState = State.Idle;
					config.ConfigProjInterface.PIRaiseAction("DimState","","");
				}
				mDimScope = string.Empty;
				this.mLoadScope = string.Empty;
				return ReturnType.Warning;
			}
			catch(Exception)
			{
				return ReturnType.Failed;
			}
		}
		/// <summary>
		/// Adds the number of descendants at every depth to count, excluding this unit; count must
		/// be set by the caller. E.g. one son with two sons of its own adds 3.
		/// </summary>
		internal void CountUnitSons(ref long count)
		{
			Unit tmpUnit;

			foreach (Unit unit in Sons.AllValues)
			{
				tmpUnit = (Unit) unit;
				count++;
				tmpUnit.CountUnitSons(ref count);
			}
		}
		/// <summary>
		/// Because a componentunit is always an optimumunit should the parameters for
		/// load (power, cycle) be erased when a component always is selected in optimummod
		/// </summary>
		internal void ClearUnitLoad(Configuration config)
		{
			// Only Filter, Inverter and Motor units are cleared, and never when locked. A filter
			// loses its LoadPower; an inverter gets every segment speed set to 0, so SegmentData
			// must exist; a motor gets whichever of the eight Q1 to Q4 speed and torque values are
			// present set to "0". Other types are left as they are.
			UnitParam tmpUnitParam;
			switch (TypeOfUnit.UnitTypeName)
			{
				case NodeType.Filter:
					if(!this.LockedUnit)
					{
						tmpUnitParam = (UnitParam) this.UnitParamsCol["LoadPower"];
						if(tmpUnitParam != null)
							tmpUnitParam.Value = "0";
					}
					break;
				case NodeType.Inverter:
					if(!this.LockedUnit)
					{
						tmpUnitParam = (UnitParam) this.UnitParamsCol["SegmentData"];
						foreach(UnitParamItem item in tmpUnitParam.Items)
							item.Speed = 0;
					}
					break;
				case NodeType.Motor:
					if(!this.LockedUnit)
					{
						tmpUnitParam = (UnitParam) this.UnitParamsCol["Q1Speed"];
						if(tmpUnitParam != null)
							tmpUnitParam.Value = "0";
						tmpUnitParam = (UnitParam) this.UnitParamsCol["Q1Torque"];
						if(tmpUnitParam != null)
							tmpUnitParam.Value = "0";
						tmpUnitParam = (UnitParam) this.UnitParamsCol["Q2Speed"];
						if(tmpUnitParam != null)
							tmpUnitParam.Value = "0";
						tmpUnitParam = (UnitParam) this.UnitParamsCol["Q2Torque"];
						if(tmpUnitParam != null)
							tmpUnitParam.Value = "0";
						tmpUnitParam = (UnitParam) this.UnitParamsCol["Q3Speed"];
						if(tmpUnitParam != null)
							tmpUnitParam.Value = "0";
						tmpUnitParam = (UnitParam) this.UnitParamsCol["Q3Torque"];
						if(tmpUnitParam != null)
							tmpUnitParam.Value = "0";
						tmpUnitParam = (UnitParam) this.UnitParamsCol["Q4Speed"];
						if(tmpUnitParam != null)
							tmpUnitParam.Value = "0";
						tmpUnitParam = (UnitParam) this.UnitParamsCol["Q4Torque"];
						if(tmpUnitParam != null)
							tmpUnitParam.Value = "0";
					}
					break;
			}
		}
		/// <summary>
		/// Drops this unit's links and empties its collections. The sons themselves are not
		/// destroyed and still hold this unit as their father. Most methods fail afterwards because
		/// TypeOfUnit is null.
		/// </summary>
		internal void Destroy()
		{
			TypeOfUnit = null;
			fatherUnit = null;
			if(sons != null)
			{
				sons.Clear();
				sons = null;
			}
			if(unitParamsCol != null)
			{
				unitParamsCol.Clear();
				unitParamsCol = null;
			}
			if(UnitResultCol != null)
			{
				UnitResultCol.Clear();
				UnitResultCol = null;
			}
		}
		
		/// <summary>
		/// Undoes an edit: the snapshot becomes the live parameter collection, and prevDimState is
		/// spread over the units in DimScope. The scope is cleared only after that, because
		/// UpdateDimState reads it. Idle or locked units keep their state, and with an empty scope
		/// only the tree refresh happens.
		/// </summary>
		internal void RestoreUnit(Configuration config)
		{
			if(copiedUnitParams != null)
				this.unitParamsCol = this.copiedUnitParams;
			this.UpdateDimState(config, prevDimState);
			copied = false;
			mDimScope = string.Empty;
			mLoadScope = string.Empty;
		}

		/// <summary>
		/// Checks an existing motor's catalog data: speed must not exceed frequency × 120 / poles.
		/// RequiredType "2" reads the servo entries and counts poles as value × 2; "3" reads the
		/// standard entries with (value + 1) × 2. E.g. servo poles 2 at frequency 50: 50 × 120 / 4
		/// = 1500, so 1450 passes and 1600 fails. Any other value leaves all three factors at 1,
		/// which passes since 1 ≤ 120.
		/// </summary>
		internal ReturnType ValidateExistingMotorParameters() 
		{
			UnitParam reqType;
			UnitParam unitParam;
			float cSpeed = 1;
			float cPoles = 1;
			float cFreq = 1;
			reqType = (UnitParam) UnitParamsCol["RequiredType"];
			if(!reqType.TextValue.Equals("ExistingServo") && !reqType.TextValue.Equals("ExistingInduction"))
			{
				Module.SetLastErrorTxt("Motor type is not existing motor",ErrorType.Warning);
				return ReturnType.Failed;
			}
			if(reqType.Value == "2")
			{
				unitParam = (UnitParam) UnitParamsCol["ServoCatSpeed"];
				if(unitParam != null)
					cSpeed = Convert.ToSingle(unitParam.Value);
				else
				{
					Module.SetLastErrorTxt("Catalog Speed not found",ErrorType.Warning);
					return ReturnType.Failed;
				}
				unitParam = (UnitParam) UnitParamsCol["ServoCatPoles"];
				if(unitParam != null)
				{
					cPoles = Convert.ToSingle(unitParam.Value);
					cPoles *= 2;
				}
				else
				{
					Module.SetLastErrorTxt("Catalog poles not found",ErrorType.Warning);
					return ReturnType.Failed;
				}
				unitParam = (UnitParam) UnitParamsCol["ServoCatFrequency"];
				if(unitParam != null)
					cFreq = Convert.ToSingle(unitParam.Value);
				else
				{
					Module.SetLastErrorTxt("Catalog poles not found",ErrorType.Warning);
					return ReturnType.Failed;
				}
			}
			if(reqType.Value == "3")
			{
				unitParam = (UnitParam) UnitParamsCol["StdCatSpeed"];
				if(unitParam != null)
					cSpeed = Convert.ToSingle(unitParam.Value);
				else
				{
					Module.SetLastErrorTxt("Catalogspeed not found",ErrorType.Warning);
					return ReturnType.Failed;
				}
				unitParam = (UnitParam) UnitParamsCol["StdCatPoles"];
				if(unitParam != null)
				{
					cPoles = Convert.ToSingle(unitParam.Value);
					cPoles = (cPoles + 1) * 2;
				}
				else
				{
					Module.SetLastErrorTxt("Catalog poles not found",ErrorType.Warning);
					return ReturnType.Failed;
				}
				unitParam = (UnitParam) UnitParamsCol["StdCatFrequency"];
				if(unitParam != null)
					cFreq = Convert.ToSingle(unitParam.Value);
				else
				{
					Module.SetLastErrorTxt("Catalog poles not found",ErrorType.Warning);
					return ReturnType.Failed;
				}
			}
			// A non-numeric catalog value has already thrown in Convert.ToSingle, and no handler
			// here catches it.
			if(cSpeed <= cFreq*120/cPoles)
				return ReturnType.Ok;
			else
			{
				Module.SetLastErrorTxt("The selected value of speed in relation to poles is not possible.",ErrorType.Warning);
				return ReturnType.Failed;
			}
		}

		/// <summary>
		/// For each stored dimension error, appends two entries to errList: the unit type name
		/// joined directly to the unit's TypeDesignation result, then the error text. Two errors
		/// give four entries in that pair order; errList must not be null.
		/// </summary>
		internal void GetUnitDimErrors(Configuration config, ref ArrayList errList) 
		{
			if(this.DimErrors != null && this.DimErrors.Count > 0 )
			{
				string[,] mat;
				string errItem;
				for (int i = 0;i<this.DimErrors.Count;i++)
				{
					config.GetUnitResult(this.Guiid,"TypeDesignation",out mat);
					errItem = this.TypeOfUnit.UnitTypeName + mat[0,0];
					errList.Add(errItem);
					errList.Add(this.DimErrors[i].ToString());
				}
			}
		}

		#endregion
	}
	#endregion
}
