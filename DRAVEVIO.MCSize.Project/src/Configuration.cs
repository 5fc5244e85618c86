/*
 * Holds the in-memory model of one sizing project: a tree of Unit objects under a global root
 * unit, an index of every other unit keyed by its Guiid, and one shared UnitType per kind of unit
 * that all units of that kind point to. Callers set ConfigDesignInterface first, then call
 * InitProdParams to build the unit types and InitDefaults to build the default
 * transformer-to-motion chain. Dimension drives a sizing run. It clears old errors, mirrors
 * missing units to the design interface through SynchronizeUnits, pushes parameter values with
 * SetConfInputParams, asks the interface to dimension, and reads the outcome back through
 * GetConfUnitResults and SetUnitResults into each unit's result groups. Copy, paste, insert and
 * delete edit the same tree and index and keep supply load profiles pointing at the right
 * inverters. The copy buffer is also serialized to a file under the local application data folder,
 * and PasteUnits reads it back from there.
 */
using DRAVEVIO.MCSize.Config;
using DRAVEVIO.MCSize.Globals;
using System;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;

namespace DRAVEVIO.MCSize.Project
{
	/// <summary>
	/// Class holds information about the current project.
	/// </summary>
	public class Configuration
	{
		/// <summary>
		/// Used to show message boxes and to raise progress events; dialogs in SynchronizeUnits,
		/// ConfirmInvalidateUnit and ConfirmChange all go through it.
		/// </summary>
		private ProjectInterface projInterface;

		/// <summary>
		/// Design-side counterpart of the project: it receives DoAction calls, parameter values and
		/// dimension states, and returns results, graphs and errors keyed by each unit's ConfID. It
		/// must be set before InitProdParams, which hands it to every UnitType.
		/// </summary>
		private IDesignInterface dsgnInterface;

		/// <summary>
		/// Root of the unit tree, given the Guiid "GL0" by InitDefaults. It is never added to
		/// allUnits, which is why several lookups test for the "GL" prefix before indexing
		/// allUnits.
		/// </summary>
		private Unit globalUnit;

		/// <summary>
		/// One shared UnitType per kind of unit. Every Unit of that kind points its TypeOfUnit at
		/// the same instance, so parameter definitions and invalidation scopes depend only on the
		/// unit kind.
		/// </summary>
		private UnitType globalType;

		private UnitType transformer;

		private UnitType inverter;

		private UnitType motor;

		private UnitType reduction;

		private UnitType mechanics;

		private UnitType motion;

		private UnitType supply;

		/// <summary>
		/// Counter behind IDSerial. It is shared by all prefixes, so numbers are unique across the
		/// project rather than per unit kind; InitProdParams, Reset and Destroy set it back to zero
		/// and InsertUnit raises it to the highest loaded number.
		/// </summary>
		private int idSeries;

		/// <summary>
		/// Every unit except the global one, keyed by Guiid. It is also read by position:
		/// DeleteUnits takes AllUnits[0] as the unit that direct inverters hang under, which after
		/// InitDefaults is the transformer because it is added first.
		/// </summary>
		private HashList allUnits;

		/// <summary>
		/// ConfIDs of units deleted on the project side but not yet removed on the design side;
		/// SynchronizeUnits sends a RemoveUnit action for each and then clears the list.
		/// </summary>
		private ArrayList deletedUnits;

		private ProductType productType;

		/// <summary>
		/// Flat list of copied units keyed by their new Guiids. Only the top unit of each copied
		/// chain has a null Father, and PasteUnits uses that to find the chains to paste.
		/// </summary>
		private HashList copyBuffer;

		private HashList dragBuffer;

		/// <summary>
		/// The five unitTree lists run in parallel: index i in each belongs to the same unit.
		/// GetUnitTree appends to them, so they must be created by CreateArrayList(true) before a
		/// walk and are discarded with CreateArrayList(false) afterwards.
		/// </summary>
		private ArrayList unitTreeIdList;

		private ArrayList unitTreeNameList;

		private ArrayList unitTreeDimStatusList;

		private ArrayList unitTreeCurrentUnitList;

		private ArrayList unitTreeFatherUnitList;

		/// <summary>
		/// Per-user folder for the application's data; it ends in a separator, and the Reports
		/// subfolder under it holds the CopyBuffer file.
		/// </summary>
		private string path;

		/// <summary>
		/// Leaves the model empty; InitProdParams must run before any member that touches
		/// collections or unit types.
		/// </summary>
		public Configuration()
		{
			idSeries = 0;

			unitTreeIdList = null;

			unitTreeNameList = null;

			unitTreeDimStatusList = null;

			unitTreeCurrentUnitList = null;

			unitTreeFatherUnitList = null;

			deletedUnits = null;

			copyBuffer = null;

			dragBuffer = null;

			// Lets a failed assembly load, such as one triggered while BinaryFormatter
			// deserializes the copy buffer, be answered with an already loaded assembly of the
			// same simple name.
			AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);

			path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DriveWare\\DriveSize\\MCSize\\");


			// The Reports folder must exist before CopyMultipleUnits writes the CopyBuffer file
			// into it.
			if (System.IO.Directory.Exists(path + "\\Reports\\\\") == false)
			{
				System.IO.Directory.CreateDirectory(path + "\\Reports\\\\");
			}
		}

		/// <summary>
		/// Strips the request down to the simple assembly name, the text before the first comma, so
		/// "Foo, Version=..., Culture=..." becomes "Foo", and returns the first loaded assembly
		/// whose full name starts with the same simple name. Returning null leaves the load failure
		/// to the runtime.
		/// </summary>
		private static System.Reflection.Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
		{
			System.Reflection.Assembly retAssembly = null;

			string assemblyName = args.Name;
			assemblyName = assemblyName.Split(new char[] { ',' })[0];
			System.Reflection.Assembly[] assembly = AppDomain.CurrentDomain.GetAssemblies();

			foreach (System.Reflection.Assembly assem in assembly)
			{
				if (assemblyName == assem.FullName.Split(new char[] { ',' })[0])
				{
					retAssembly = assem;
					break;
				}
			}
			return retAssembly;
		}


		/// <summary>
		/// Null after RemoveCopyUnits, and briefly inside CopyMultipleUnits before the buffer is
		/// rebuilt.
		/// </summary>
		internal HashList CopyBuffer
		{
			get { return copyBuffer; }
		}

		internal HashList DragBuffer
		{
			get { return dragBuffer; }
		}

		/// <summary>
		/// Root unit of the tree; assigning a new one does not touch AllUnits or the sons already
		/// linked elsewhere.
		/// </summary>
		public Unit GlobalUnit
		{
			set { globalUnit = value; }

			get { return globalUnit; }
		}

		public UnitType GlobalType
		{
			set { globalType = value; }

			get { return globalType; }
		}

		public UnitType Transformer
		{
			get { return transformer; }
		}

		public UnitType Inverter
		{
			get { return inverter; }
			set { inverter = value; }
		}

		public UnitType Supply
		{
			get { return supply; }
			set { supply = value; }
		}

		public UnitType Motor
		{
			get { return motor; }
			set { motor = value; }
		}

		public UnitType Reduction
		{
			get { return reduction; }
			set { reduction = value; }
		}

		public UnitType Motion
		{
			get { return motion; }
			set { motion = value; }
		}

		public UnitType Mechanics
		{
			get { return mechanics; }
			set { mechanics = value; }
		}

		/// <summary>
		/// Replacing this list does not change Father or Sons links, so the tree and the index must
		/// be kept consistent by the caller.
		/// </summary>
		public HashList AllUnits
		{
			get { return allUnits; }
			set { allUnits = value; }
		}

		/// <summary>
		/// Selects the product layout: DMM puts a supply between transformer and inverter, and
		/// several methods check for DMM or MCSD before they act on supplies or inverters.
		/// </summary>
		public ProductType ProdType
		{
			get { return productType; }
			set { productType = value; }
		}

		public ProjectInterface ConfigProjInterface
		{
			get { return projInterface; }
			set { projInterface = value; }
		}		

		public IDesignInterface ConfigDesignInterface
		{
			get { return dsgnInterface; }
			set { dsgnInterface = value; }
		}

		/// <summary>
		/// Getter/Setter for arraylist of UIDs of the deleted units.
		/// </summary>
		internal ArrayList DeletedUnits
		{
			get { return deletedUnits; }
			set { deletedUnits = value; }
		}

		/// <summary>
		/// Builds fresh collections and the eight shared unit types, dropping any previous tree,
		/// and resets the ID counter. Returns false on any exception, which can leave some members
		/// rebuilt and others not.
		/// </summary>
		public bool InitProdParams()
		{
			try
			{
				globalUnit = new Unit();

				allUnits = new HashList();

				copyBuffer = new HashList();

				dragBuffer = new HashList();

				deletedUnits = new ArrayList();

				globalType = new UnitType();

				transformer = new UnitType();

				inverter = new UnitType();

				motor = new UnitType();

				reduction = new UnitType();

				mechanics = new UnitType();

				motion = new UnitType();

				supply = new UnitType();

				// Each UnitType gets empty Parameters and Results lists before InitParameters
				// runs, so that call has containers to fill.
				globalType.Parameters = new HashList();

				transformer.Parameters = new HashList();

				inverter.Parameters = new HashList();

				motor.Parameters = new HashList();

				reduction.Parameters = new HashList();

				mechanics.Parameters = new HashList();

				motion.Parameters = new HashList();

				supply.Parameters = new HashList();

				globalType.Results = new HashList();

				transformer.Results = new HashList();

				inverter.Results = new HashList();

				motor.Results = new HashList();

				reduction.Results = new HashList();

				mechanics.Results = new HashList();

				motion.Results = new HashList();

				supply.Results = new HashList();

				// Each type loads its parameter definitions for its node kind through the design
				// interface, which therefore must already be assigned.
				transformer.InitParameters(NodeType.Transformer, dsgnInterface);

				supply.InitParameters(NodeType.Supply, dsgnInterface);

				inverter.InitParameters(NodeType.Inverter, dsgnInterface);

				motor.InitParameters(NodeType.Motor, dsgnInterface);

				reduction.InitParameters(NodeType.Reduction, dsgnInterface);

				mechanics.InitParameters(NodeType.Mechanics, dsgnInterface);

				motion.InitParameters(NodeType.Motion, dsgnInterface);

				globalType.InitParameters(NodeType.Global, dsgnInterface);

				// With the counter at zero, the next IDSerial call yields number 1.
				idSeries = 0;

				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Builds the default chain under the global unit: transformer, a supply when the product
		/// is DMM, inverter, motor, reduction, mechanics and motion. It needs InitProdParams first.
		/// With the counter at zero, a DMM project gets TR1, SU2, IN3, MO4, RN5, MS6 and MN7, and
		/// any other product gets TR1, IN2, MO3, RN4, MS5 and MN6.
		/// </summary>
		public ReturnType InitDefaults(ProductType productType)
		{
			string[,] paramValue = null;

			Unit tUnit, iUnit, nUnit, rUnit, mUnit, iuUnit, suUnit;

			UnitParam loadUnitParam;
			SupplyParamItem profUnitParamItem;

			try
			{
				this.ProdType = productType;

				tUnit = new Unit();

				iUnit = new Unit();

				nUnit = new Unit();

				rUnit = new Unit();

				mUnit = new Unit();

				iuUnit = new Unit();

				suUnit = new Unit();

				// The global unit needs its type and fixed Guiid before CreateDefaultParams, which
				// receives the whole configuration.
				globalUnit.TypeOfUnit = globalType;

				globalUnit.Guiid = "GL0";

				globalUnit.CreateDefaultParams(this);

				tUnit.TypeOfUnit = transformer;

				iUnit.TypeOfUnit = inverter;

				nUnit.TypeOfUnit = motor;

				rUnit.TypeOfUnit = reduction;

				mUnit.TypeOfUnit = mechanics;

				iuUnit.TypeOfUnit = motion;

				// IDSerial is called in chain order, which decides the numbers shown in the
				// example above; moving these calls renumbers the default units.
				tUnit.Guiid = IDSerial("TR");

				if (productType == ProductType.DMM)
				{
					suUnit.TypeOfUnit = supply;
					suUnit.Guiid = IDSerial("SU");
				}

				iUnit.Guiid = IDSerial("IN");
				nUnit.Guiid = IDSerial("MO");

				rUnit.Guiid = IDSerial("RN");

				mUnit.Guiid = IDSerial("MS");

				iuUnit.Guiid = IDSerial("MN");

				// Father links run upward from motion to the global unit and are all set before
				// any unit's default parameters are created.
				iuUnit.Father = mUnit;

				mUnit.Father = rUnit;

				rUnit.Father = nUnit;

				nUnit.Father = iUnit;


				// In DMM the inverter hangs under the supply and the supply under the transformer;
				// otherwise the inverter hangs directly under the transformer.
				if (productType == ProductType.DMM)
				{
					iUnit.Father = suUnit;

					suUnit.Father = tUnit;
				}
				else
				{
					iUnit.Father = tUnit;
				}

				tUnit.Father = globalUnit;


				tUnit.CreateDefaultParams(this);
				if (productType == ProductType.DMM)
				{
					suUnit.CreateDefaultParams(this);
				}
				iUnit.CreateDefaultParams(this);
				nUnit.CreateDefaultParams(this);
				rUnit.CreateDefaultParams(this);
				mUnit.CreateDefaultParams(this);
				iuUnit.CreateDefaultParams(this);
				// Sons are keyed by Guiid, so every Guiid must already be assigned here.
				globalUnit.Sons.Add(tUnit.Guiid, tUnit);

				if (productType == ProductType.DMM)
				{
					tUnit.Sons.Add(suUnit.Guiid, suUnit);
					suUnit.Sons.Add(iUnit.Guiid, iUnit);
				}
				else
				{
					tUnit.Sons.Add(iUnit.Guiid, iUnit);
				}

				iUnit.Sons.Add(nUnit.Guiid, nUnit);

				nUnit.Sons.Add(rUnit.Guiid, rUnit);

				rUnit.Sons.Add(mUnit.Guiid, mUnit);

				mUnit.Sons.Add(iuUnit.Guiid, iuUnit);

				// Units enter AllUnits in chain order, making the transformer the entry at
				// position 0.
				allUnits.Add(tUnit.Guiid, tUnit);

				if (productType == ProductType.DMM)
				{
					allUnits.Add(suUnit.Guiid, suUnit);

					// The supply's default LoadProfile row is pointed at the new inverter, so the
					// profile refers to IN3 in the default DMM tree.
					loadUnitParam = (UnitParam)suUnit.UnitParamsCol["LoadProfile"];

					if (loadUnitParam != null)
					{
						profUnitParamItem = (SupplyParamItem)loadUnitParam.Items[loadUnitParam.Items.Count - 1];

						profUnitParamItem.InvID = iUnit.Guiid;
					}
				}

				allUnits.Add(iUnit.Guiid, iUnit);

				allUnits.Add(nUnit.Guiid, nUnit);

				allUnits.Add(rUnit.Guiid, rUnit);

				allUnits.Add(mUnit.Guiid, mUnit);

				allUnits.Add(iuUnit.Guiid, iuUnit);

				// ProdTypes receives the product type's integer value as a 1 by 1 matrix, the
				// shape SetParamValue takes.
				paramValue = new string[1, 1];

				paramValue[0, 0] = ((int)productType).ToString();

				iUnit.SetParamValue(this, "ProdTypes", paramValue, false);

				if (suUnit != null)
				{
					suUnit.SetParamValue(this, "ProdTypes", paramValue, false);
				}
				return ReturnType.No_Error;
			}
			catch (Exception)
			{
				return ReturnType.Failure;
			}
		}

		/// <summary>
		/// Empties the tree, the buffers and the deleted list, gives the project a new global unit
		/// with no type or Guiid, and restarts numbering. It needs InitProdParams first, because
		/// the collections must exist.
		/// </summary>
		internal void Reset()
		{
			allUnits.Clear();

			copyBuffer.Clear();

			dragBuffer.Clear();

			deletedUnits.Clear();

			globalUnit = new Unit();

			idSeries = 0;

			//Deleting file which exists during the copy/paste operation.

			try
			{
				// The copy buffer file is removed so a later paste finds nothing from before the
				// reset; a failed delete is only written to the console.
				if (File.Exists(path + "\\Reports\\CopyBuffer") == true)
				{
					File.Delete(path + "\\Reports\\CopyBuffer");
				}
			}
			catch (Exception ex)
			{
				System.Console.WriteLine("Error on File deletion" + ex.Message);
			}
		}

		/// <summary>
		/// Returns a parameter of one unit as a string matrix. The shape depends on the name:
		/// SegmentData gives n by 6, LoadProfile n by 4, LoadCycle n by 2, and any other name 1 by
		/// 1. The global ParUnit value selects the units: "0" gives stored values and "1" gives
		/// converted ones. Any exception, for example from an unknown unit ID or one shorter than
		/// two characters, becomes Failure.
		/// </summary>
		internal ReturnType GetUnitPar(string unitID, string parName, out string[,] values)
		{
			Unit tUnit = null;
			UnitParam tmpUnitParam = null;

			UnitParam tempValue;

			SupplyParamItem suparItem;

			Unit UnitTempPar = null;

			bool isSIUnit = false;

			values = null;

			int index1, index2;

			string[,] mdl = null;

			try
			{
				// Only the first two characters are compared, so any ID starting with "GL" reads
				// from the global unit, which is not in AllUnits.
				if (unitID.Substring(0, 2) == "GL")
				{
					tUnit = GlobalUnit;

					tmpUnitParam = (UnitParam)Module.GetObjectInCol(parName, tUnit.UnitParamsCol);
				}
				else
				{
					tUnit = (Unit)AllUnits[unitID];

					tmpUnitParam = (UnitParam)Module.GetObjectInCol(parName, tUnit.UnitParamsCol);
				}

				if (tmpUnitParam == null)
				{
					Module.SetLastErrorTxt("Parameter not found.", ErrorType.Normal);

					return ReturnType.Failure;
				}

				// ParUnit must be exactly "0" or "1"; any other value ends the call with
				// Unit_Not_Found before the parameter is read.
				tempValue = (UnitParam)GlobalUnit.UnitParamsCol["ParUnit"];

				if (tempValue.Value == "0")
				{
					isSIUnit = false;
				}
				else if (tempValue.Value == "1")
				{
					isSIUnit = true;
				}
				else
				{
					Module.SetLastErrorTxt("Unrecognized Unit found", ErrorType.Normal);

					return ReturnType.Unit_Not_Found;
				}

				if (parName == "SegmentData")
				{
					if (tmpUnitParam.Items.Count == 0)
					{
						Module.SetLastErrorTxt("LoadCycle Data not found.", ErrorType.Normal);

						return ReturnType.Failure;
					}

					// Column order is Time, Speed, Distance, TypeOfCurve, SegmentType, AccelDecl,
					// unlike SetConfData, which sends TypeOfCurve first.
					values = new string[tmpUnitParam.Items.Count, 6];

					index1 = 0;

					foreach (UnitParamItem indParItem in tmpUnitParam.Items)
					{
						values[index1, 0] = indParItem.Time.ToString();

						values[index1, 1] = indParItem.Speed.ToString();

						values[index1, 2] = indParItem.Distance.ToString();

						values[index1, 3] = indParItem.TypeOfCurve.ToString();

						values[index1, 4] = indParItem.SegmentType;

						values[index1, 5] = indParItem.AccelDecl.ToString();

						index1++;
					}
				}
				else if (parName == "LoadProfile")
				{
					// LoadProfile rows come from the design side by ConfID, so the unit must
					// already be synchronized; the supply's own items only supply inverter names.
					this.ConfigDesignInterface.GetUnitResult(tUnit.ConfID, parName, ref mdl);

					values = new string[mdl.GetLength(0), 4];

					if (mdl != null)
					{
						index1 = 0;

						index2 = 0;

						index1 = 0;

						for (; index1 < mdl.GetLength(0); index1++)
						{
							values[index1, 0] = mdl[index1, 0];

							values[index1, 1] = mdl[index1, 1];

							values[index1, 2] = mdl[index1, 2];

							values[index1, 3] = mdl[index1, 3];



							// Rows with a value in column 2 that are not the "Total" row are
							// matched, in order, to the supply's LoadProfile items. Each such
							// row's first column is replaced by that item's inverter Name. With
							// rows for two inverters followed by a Total row, items 0 and 1 are
							// read and the Total row keeps its text.
							if (mdl[index1, 2].Equals(string.Empty) == false && mdl[index1, 1].Equals("Total") == false)
							{
								suparItem = (SupplyParamItem)tmpUnitParam.Items[index2];

								UnitTempPar = (Unit)AllUnits[suparItem.InvID];

								tempValue = (UnitParam)UnitTempPar.UnitParamsCol["Name"];

								values[index1, 0] = tempValue.Value;

								index2++;
							}

							// Power columns are converted from kW only in SI mode; in the other
							// mode they keep the design side's text.
							if (mdl[index1, 2].Equals(string.Empty) == false)
							{
								if (isSIUnit == true)
								{
									values[index1, 2] = Module.ConvValue(mdl[index1, 2], "[kW]", isSIUnit, 1).ToString();
								}
							}

							if (mdl[index1, 3].Equals(string.Empty) == false)
							{
								if (isSIUnit == true)
								{
									values[index1, 3] = Module.ConvValue(mdl[index1, 3], "[kW]", isSIUnit, 1).ToString();
								}
							}
						}
					}
				}
				else if (parName == "LoadCycle")
				{
					values = new string[tmpUnitParam.Items.Count, 2];

					index1 = 0;

					for (; index1 < tmpUnitParam.Items.Count; index1++)
					{
						FloatPoint tempPoint = (FloatPoint)tmpUnitParam.Items[index1];

						values[index1, 0] = tempPoint.X.ToString();

						values[index1, 1] = tempPoint.Y.ToString();
					}
				}
				else
				{
					// Scalar parameters are converted using the parameter's own Unit string when
					// SI units are selected.
					object convValue;

					convValue = tmpUnitParam.Value;
					if (isSIUnit == true)
					{
						convValue = Module.ConvValue(tmpUnitParam.Value, tmpUnitParam.Unit, isSIUnit, 1);
					}

					values = new string[1, 1];

					values[0, 0] = convValue.ToString();
				}

				return ReturnType.No_Error;
			}
			catch (Exception)
			{
				return ReturnType.Failure;
			}
		}

		/// <summary>
		/// Writes a parameter value into a unit, returning No_Error without doing anything when a
		/// non-global unit or its parameter is not found. Exceptions become Failure.
		/// </summary>
		public ReturnType SetUnitPar(
			string unitID,
			string parName,
			string[,] values
			)
		{
			Unit tUnit = null;
			UnitParam tmpUnitParam = null;

			try
			{
				// The last error text is cleared first so a stale message is not reported with
				// this call's result.
				Module.SetLastErrorTxt("", ErrorType.Normal);

				if (unitID.Substring(0, 2).Equals("GL"))
				{
					tUnit = GlobalUnit;

					tmpUnitParam = (UnitParam)tUnit.UnitParamsCol[parName];
				}
				else
				{
					tUnit = (Unit)Module.GetObjectInCol(unitID, this.allUnits);

					if (tUnit == null)
					{
						return ReturnType.No_Error;
					}
					tmpUnitParam = (UnitParam)Module.GetObjectInCol(parName, tUnit.UnitParamsCol);

					if (tmpUnitParam == null)
					{
						return ReturnType.No_Error;
					}
				}

				// Motor parameters in the LOC category go through SetParamValue with the last
				// argument false and continue to the ParUnit check; every other parameter returns
				// straight from SetParamValue called with true.
				if (tUnit.TypeOfUnit.UnitTypeName == NodeType.Motor && tmpUnitParam.Category == "LOC")
				{
					if (tUnit.SetParamValue(this, parName, values, false) != ReturnType.No_Error)
					{
						return ReturnType.Failure;
					}
				}
				else
				{
					return tUnit.SetParamValue(this, parName, values, true);
				}
				if (parName == "ParUnit" && this.ConfigDesignInterface.SetProperty("Preference", "ParUnit", values) == ReturnType.No_Error)
				{
					return ReturnType.Failure;
				}
				return ReturnType.No_Error;
			}
			catch (Exception)
			{
				return ReturnType.Failure;
			}
		}

		/// <summary>
		/// Increments first and then appends, so with the counter at 6, IDSerial("IN") returns
		/// "IN7" and leaves the counter at 7.
		/// </summary>
		public string IDSerial(string id)
		{
			this.idSeries++;

			return id + this.idSeries;
		}

		/// <summary>
		/// Destroys every unit in the index and the copy buffer, then replaces the index, the copy
		/// buffer, the deleted list and the global unit with new empty ones and restarts numbering.
		/// </summary>
		public void Destroy()
		{
			int n = 0;

			if (allUnits != null)
			{
				// n starts at the last index and each Remove takes the entry at n, then decrements
				// it.
				n = allUnits.Count - 1;

				foreach (Object value in allUnits.AllValues)
				{
					(value as Unit).Destroy();

					allUnits.Remove(n--);
				}
			}

			allUnits = new HashList();


			if (copyBuffer != null)
			{
				n = copyBuffer.Count - 1;

				foreach (Object value in copyBuffer.AllValues)
				{
					(value as Unit).Destroy();

					copyBuffer.Remove(n--);
				}
			}

			copyBuffer = new HashList();

			deletedUnits = new ArrayList();

			this.GlobalUnit.Destroy();

			this.GlobalUnit = new Unit();

			this.idSeries = 0;
		}

		/// <summary>
		/// Builds a requirement grid for one unit from every parameter whose Category equals
		/// gridName, as rows of label, value, parameter type name and parameter name. Enumerative
		/// and Double parameters in the CATALOG grid appear only when a catalog item matches the
		/// resolved first dependency, or when no dependency is set and a "Default" item exists.
		/// Integer parameters show the display text of the matching item. String and Matrix
		/// parameters are counted but not shown, and any other type aborts with Unit_Not_Found.
		/// </summary>
		public ReturnType GetRequirementGrid(string unitID, string gridName, out string[,] reqOutput)
		{
			reqOutput = null;

			ArrayList label = null;

			ArrayList value = null;

			ArrayList ptype = null;

			ArrayList pname = null;

			Unit tmpUnit;

			ProdParam tmpparam;

			ParItem pItem;

			ParItem pItem1;

			UnitParam tmpval;

			string Dep1;

			string Dep2;

			string Dep3;

			string retVal = "";

			bool retBool;

			bool isSIUnit;

			long num = 0;

			object pValue = 0;

			int i;

			try
			{
				label = new ArrayList();

				value = new ArrayList();

				ptype = new ArrayList();

				pname = new ArrayList();

				// The lookup only uses the index, so a "GL" ID finds nothing and the later access
				// fails into Failure.
				tmpUnit = (Unit)this.allUnits[unitID];

				tmpval = (UnitParam)this.GlobalUnit.UnitParamsCol["ParUnit"];

				if (tmpval.Value == "0")
				{
					isSIUnit = false;
				}
				else if (tmpval.Value == "1")
				{
					isSIUnit = true;
				}
				else
				{
					Module.SetLastErrorTxt("Unrecognized Unit", ErrorType.Normal);

					return ReturnType.Unit_Not_Found;
				}

				// num counts every parameter of the category, including those left out below, so
				// the zero check later only catches a category with no parameters at all.
				foreach (UnitParam upar in tmpUnit.UnitParamsCol.AllValues)
				{
					if (upar.Category == gridName)
					{
						num++;

						Dep1 = "";

						Dep2 = "";

						Dep3 = "";

						tmpparam = (ProdParam)tmpUnit.TypeOfUnit.GetParameter(upar.Name);

						// The parameter definition from the shared UnitType decides how the stored
						// value is shown.
						if (tmpparam.ParamType == ParameterType.Enumerative)
						{
							if (gridName.Equals("CATALOG"))
							{
								retBool = false;

								tmpparam.ResolveDependencies(tmpUnit, this, ref Dep1, ref Dep2, ref Dep3);

								//** Search for parameter name in current Collection **//
								foreach (ParItem prawn in tmpparam.Items)
								{
									// Only items that depend on the first index alone are checked;
									// a match also remembers its Data as the fallback value, and a
									// later match overwrites an earlier one.
									if (prawn.Dep1Index != "" && prawn.Dep2Index == "")
									{
										if (prawn.Dep1Index == Dep1)
										{
											retBool = true;

											retVal = prawn.Data;
										}
									}
									else if (Dep1 == "" && prawn.Item == "Default")
									{
										retBool = true;
									}
								}
							}
							else
							{
								retBool = true;
							}
							if (retBool)
							{
								label.Add(tmpparam.Label);

								value.Add(upar.Value);

								ptype.Add(tmpparam.ParamType.ToString());

								pname.Add(upar.Name);
							}
						}
						else if (tmpparam.ParamType == ParameterType.Double)
						{
							if (gridName.Equals("CATALOG"))
							{
								retBool = false;

								tmpparam.ResolveDependencies(tmpUnit, this, ref Dep1, ref Dep2, ref Dep3);

								//Search for parameter name in current Collection 
								foreach (ParItem prawn in tmpparam.Items)
								{
									if (prawn.Dep1Index != "" && prawn.Dep2Index == "")
									{
										if (prawn.Dep1Index == Dep1)
										{
											retBool = true;

											retVal = prawn.Data;
										}
									}
									else if (Dep1 == "" && prawn.Item == "Default")
									{
										retBool = true;
									}
								}
								if (retBool)
								{
									if (isSIUnit)
									{
										label.Add(Module.ConvLabel(tmpparam.Label));

										if (upar.Value != null)
										{
											value.Add(Module.ConvValue(upar.Value, upar.Unit, isSIUnit, pValue));
										}
										else
										{
											// A missing value is filled with the matched catalog
											// Data and written back into the unit parameter, so
											// reading the grid can change the unit.
											upar.Value = retVal;

											value.Add(Module.ConvValue(retVal, upar.Unit, isSIUnit, pValue));
										}
									}
									else
									{
										label.Add(tmpparam.Label);

										if (upar.Value != null)
										{
											value.Add(upar.Value);
										}
										else
										{
											upar.Value = retVal;

											value.Add(retVal);
										}
									}

									ptype.Add(tmpparam.ParamType.ToString());

									pname.Add(upar.Name);
								}
							}
							else
							{
								if (isSIUnit)
								{
									label.Add(Module.ConvLabel(tmpparam.Label));

									// Outside the CATALOG grid a Double is always shown, converted
									// with label and value in SI mode.
									value.Add(Module.ConvValue(upar.Value, upar.Unit, isSIUnit, "3"));
								}
								else
								{
									label.Add(tmpparam.Label);

									value.Add(upar.Value);
								}
								ptype.Add(tmpparam.ParamType.ToString());

								pname.Add(upar.Name);
							}
						}
						else if (tmpparam.ParamType == ParameterType.Integer)
						{
							pItem = null;

							pItem1 = null;

							// Integer parameters are shown by the text of the item whose Data
							// equals the stored value, not by the raw value.
							retVal = upar.Value;

							tmpparam.ResolveDependencies(tmpUnit, this, ref Dep1, ref Dep2, ref Dep3);



							retBool = false;

							// Items are matched on whichever dependency indices they define, and
							// each defined index must equal the resolved one. pItem1 keeps the
							// first matching item and pItem the matching item whose Data equals
							// the stored value. For example, with Dep1 "A", items (A, "1", "One")
							// and (A, "2", "Two"), and a stored value "2", pItem1 is One, pItem is
							// Two, and "Two" is shown.
							foreach (ParItem par in tmpparam.Items)
							{
								if (par.Item != "Default")
								{
									if (par.Dep1Index != "" && par.Dep2Index != "" && par.Dep3Index != "")
									{
										if (par.Dep1Index == Dep1 && par.Dep2Index == Dep2 && par.Dep3Index == Dep3)
										{
											if (!retBool)
											{
												pItem1 = par;

												retBool = true;
											}

											if (par.Data == retVal)
											{
												pItem = par;
											}
										}
									}
									else if (par.Dep1Index == "" && par.Dep2Index != "" && par.Dep3Index != "")
									{
										if (par.Dep2Index == Dep2 && par.Dep3Index == Dep3)
										{
											if (!retBool)
											{
												pItem1 = par;

												retBool = true;
											}

											if (par.Data == retVal)
											{
												pItem = par;
											}
										}
									}
									else if (par.Dep1Index != "" && par.Dep2Index == "" && par.Dep3Index != "")
									{
										if (par.Dep1Index == Dep1 && par.Dep3Index == Dep3)
										{
											if (!retBool)
											{
												pItem1 = par;

												retBool = true;
											}

											if (par.Data == retVal)
											{
												pItem = par;
											}
										}
									}
									else if (par.Dep1Index != "" && par.Dep2Index != "" && par.Dep3Index == "")
									{
										if (par.Dep1Index == Dep1 && par.Dep2Index == Dep2)
										{
											if (!retBool)
											{
												pItem1 = par;

												retBool = true;
											}

											if (par.Data == retVal)
											{
												pItem = par;
											}
										}
									}
									else if (par.Dep1Index != "" && par.Dep2Index == "")
									{
										if (par.Dep1Index == Dep1)
										{
											if (!retBool)
											{
												pItem1 = par;

												retBool = true;
											}

											if (par.Data == retVal)
											{
												pItem = par;
											}
										}
									}
									else if (par.Dep1Index == "")
									{

										if (!retBool)
										{
											pItem1 = par;

											retBool = true;
										}

										if (par.Data == retVal)
										{
											pItem = par;
										}
									}
								}
							}

							// The exact match wins over the first candidate; with neither, the
							// parameter is left out of the grid.
							if (pItem != null)
							{
								label.Add(tmpparam.Label);

								value.Add(pItem.Item);

								ptype.Add(tmpparam.ParamType.ToString());

								pname.Add(upar.Name);
							}
							else if (pItem1 != null)
							{
								label.Add(tmpparam.Label);

								value.Add(pItem1.Item);

								ptype.Add(tmpparam.ParamType.ToString());

								pname.Add(upar.Name);
							}
						}
						else if (tmpparam.ParamType != ParameterType.String && tmpparam.ParamType != ParameterType.Matrix)
						{
							return ReturnType.Unit_Not_Found;
						}
					}
				}

				if (num == 0)
				{
					Module.SetLastErrorTxt("Requirementgrid has no parameters.", ErrorType.Normal);

					return ReturnType.Failure;
				}

				// The four lists grow together, so index i in each describes the same parameter.
				reqOutput = new string[label.Count, 4];

				i = 0;

				for (; i < label.Count; i++)
				{
					reqOutput[i, 0] = label[i].ToString();

					reqOutput[i, 1] = value[i].ToString();

					reqOutput[i, 2] = ptype[i].ToString();

					reqOutput[i, 3] = pname[i].ToString();
				}

				label = null;

				value = null;

				ptype = null;

				pname = null;

				return ReturnType.No_Error;
			}
			catch (Exception)
			{
				return ReturnType.Failure;
			}
		}


		//*** getResults methods ***//

		internal void CreateArrayList(bool create)
		{
			try
			{
				if (create)
				{
					//create arraylists
					unitTreeIdList = new System.Collections.ArrayList();

					unitTreeNameList = new System.Collections.ArrayList();

					unitTreeDimStatusList = new System.Collections.ArrayList();

					unitTreeCurrentUnitList = new System.Collections.ArrayList();

					unitTreeFatherUnitList = new System.Collections.ArrayList();
				}
				else
				{
					//destroy arraylists
					unitTreeIdList = null;

					unitTreeNameList = null;

					unitTreeDimStatusList = null;

					unitTreeCurrentUnitList = null;

					unitTreeFatherUnitList = null;
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Walks fatherUnit's descendants depth-first, parents before children. For each unit it
		/// appends its Guiid prefix, its dimension state name, a display name, its full Guiid and
		/// its father's Guiid to the shared lists, then recurses. Every call level rebuilds
		/// resOutput from the full lists, so the outermost call returns all descendants in
		/// pre-order. For the default DMM tree from the global unit, the rows are TR1, SU2, IN3,
		/// MO4, RN5, MS6 and MN7, each naming the previous one as father.
		/// </summary>
		internal ReturnType GetUnitTree(out string[,] resOutput, Unit fatherUnit)
		{
			int showName;

			string name = string.Empty;

			string dimState = string.Empty;

			string[,] tempStr = null;

			UnitParam prawn;

			ReturnType retOK = ReturnType.No_Error;

			tempStr = null;

			resOutput = null;

			try
			{
				//get parameter telling if user wants producttype or job name in units tree
				prawn = (UnitParam)this.GlobalUnit.UnitParamsCol["Treelabels"];

				// Treelabels chooses the label for drive-side units: 0 means the type designation
				// result, and any other number means the unit's Name parameter. A non-numeric
				// value throws, which ends as Failure.
				showName = System.Int32.Parse(prawn.Value);

				foreach (Unit item in fatherUnit.Sons.AllValues)
				{
					// Motion, mechanics and reduction always use the type designation, with
					// "[gearing]" for reduction and "[motion]" for the other two when there is
					// none.
					if (item.TypeOfUnit.UnitTypeName == NodeType.Motion || item.TypeOfUnit.UnitTypeName == NodeType.Mechanics || item.TypeOfUnit.UnitTypeName == NodeType.Reduction)
					{
						retOK = this.GetResults(item.Guiid, "TypeDesignation", out tempStr);

						if (retOK != ReturnType.No_Error || tempStr == null)
						{
							if (item.TypeOfUnit.UnitTypeName == NodeType.Reduction)
							{
								name = "[gearing]";
							}
							else
							{
								name = "[motion]";
							}
						}
						else
						{
							name = tempStr[0, 0];
						}
					}
					else
					{
						if (showName == 0)
						{
							retOK = this.GetResults(item.Guiid, "TypeDesignation", out tempStr);

							// Placeholders cover the motor, inverter, supply and transformer; for
							// any other kind the name keeps the value from the previous son.
							if (retOK != ReturnType.No_Error || tempStr == null)
							{
								if (item.TypeOfUnit.UnitTypeName == NodeType.Motor)
								{
									name = "[motor]";
								}
								else if (item.TypeOfUnit.UnitTypeName == NodeType.Inverter)
								{
									name = "[drive]";
								}
								else if (item.TypeOfUnit.UnitTypeName == NodeType.Supply)
								{
									name = "[supply]";
								}
								else if (item.TypeOfUnit.UnitTypeName == NodeType.Transformer)
								{
									name = "[transformer]";
								}
							}
							else
							{
								name = tempStr[0, 0];
							}
						}
						else
						{
							retOK = this.GetUnitPar(item.Guiid, "Name", out tempStr);

							if (retOK != ReturnType.No_Error || tempStr == null)
							{
								if (item.TypeOfUnit.UnitTypeName == NodeType.Motor)
								{
									name = "[motor]";
								}
								else if (item.TypeOfUnit.UnitTypeName == NodeType.Inverter)
								{
									name = "[drive]";
								}
								else if (item.TypeOfUnit.UnitTypeName == NodeType.Supply)
								{
									name = "[supply]";
								}
								else if (item.TypeOfUnit.UnitTypeName == NodeType.Transformer)
								{
									name = "[transformer]";
								}
							}
							else
							{
								name = tempStr[0, 0];
							}
						}
					}

					// Only the three known states are named; any other state gives an empty
					// string.
					if (item.DimState == State.MCSize)
					{
						dimState = State.MCSize.ToString();
					}
					else if (item.DimState == State.NotDimensioned)
					{
						dimState = State.NotDimensioned.ToString();
					}
					else if (item.DimState == State.Manual)
					{
						dimState = State.Manual.ToString();
					}
					else
					{
						dimState = string.Empty;
					}

					//** Append results to arraylist **//
					unitTreeIdList.Add(item.Guiid.Substring(0, 2));

					unitTreeDimStatusList.Add(dimState);

					unitTreeNameList.Add(name);

					unitTreeCurrentUnitList.Add(item.Guiid.ToString());

					unitTreeFatherUnitList.Add(fatherUnit.Guiid.ToString());

					//** Begin recursion call to expand units beneath here **//
					GetUnitTree(out resOutput, item);
				}

				// With no descendants resOutput stays null, yet the method still reports No_Error.
				if (unitTreeIdList.Count != 0)
				{
					resOutput = new string[unitTreeIdList.Count, 5];

					for (int i = 0; i < unitTreeIdList.Count; i++)
					{
						resOutput[i, 0] = unitTreeIdList[i].ToString();

						resOutput[i, 1] = unitTreeDimStatusList[i].ToString();

						resOutput[i, 2] = unitTreeNameList[i].ToString();

						resOutput[i, 3] = unitTreeCurrentUnitList[i].ToString();

						resOutput[i, 4] = unitTreeFatherUnitList[i].ToString();
					}
				}

				return ReturnType.No_Error;
			}
			catch (Exception)
			{
				return ReturnType.Failure;
			}
		}

		/// <summary>
		/// Method for getting dimensioning results of units.
		/// </summary>
		internal ReturnType GetResults(string unitID, string resName, out string[,] resOutput)
		{
			Unit tUnit;

			UnitResult catNames;

			ResItem rAngle;

			bool isSIUnit;

			string[,] StrRet;

			int i;

			int num = 0;

			int level;

			string unitType;

			string tempStr;

			string[,] noOfUnits;

			string[,] noOfMotors;

			string[,] typeDesig = null;

			string[,] typeVal = null;

			string[,] dimState = null;

			resOutput = null;

			StrRet = null;

			noOfUnits = null;

			noOfMotors = null;

			typeDesig = null;

			typeVal = null;

			dimState = null;

			try
			{
				if (resName == "")
				{
					//First create output arraylists
					this.CreateArrayList(true);

					//First retrieve units include requirements where conf id not empty
					if (this.GetUnitTree(out StrRet, this.GlobalUnit) != ReturnType.No_Error || StrRet == null)
					{
						return ReturnType.Failure;
					}

					if (StrRet != null)
					{
						resOutput = new string[StrRet.GetLength(0), 6];
					}

					//destroy output arrays since we now have same information in arraylist
					this.CreateArrayList(false);

					//Get no of drives and motors and find result value
					for (i = 0; i < StrRet.GetLength(0); i++)
					{
						// tempStr holds the row's full Guiid, so the later TypeDesignation and
						// DimState lookups read this row's unit.
						tempStr = StrRet[i, 3];

						num = 1;

						typeVal = new string[1, 1];

						typeVal[0, 0] = "[undefined]";

						if (StrRet[i, 0] == "IN")
						{
							tempStr = StrRet[i, 3];

							if (this.GetUnitPar(tempStr, "Amount", out noOfUnits) != ReturnType.No_Error || noOfUnits == null)
							{
								return ReturnType.Failure;
							}

							// The inverter's Amount is kept in noOfUnits for the motor rows that
							// follow it.
							num = System.Int32.Parse(noOfUnits[0, 0]);

							if ((this.GetUnitPar(tempStr, "Name", out typeVal) != ReturnType.No_Error || typeVal == null))
							{
								typeVal = new string[1, 1];

								typeVal[0, 0] = "[drive]";
							}
						}
						else if (StrRet[i, 0] == "MO")
						{
							tempStr = StrRet[i, 3];

							if (this.GetUnitPar(tempStr, "Amount", out noOfMotors) != ReturnType.No_Error || noOfMotors == null)
							{
								return ReturnType.Failure;
							}

							// A motor's count multiplies its own Amount by the Amount of the
							// inverter row before it in the listing; an inverter Amount of 2 and a
							// motor Amount of 3 give 6. This relies on each motor row following
							// its inverter, as the pre-order listing guarantees.
							num = (System.Int32.Parse(noOfMotors[0, 0]) * System.Int32.Parse(noOfUnits[0, 0]));

							if ((this.GetUnitPar(tempStr, "Name", out typeVal) != ReturnType.No_Error || typeVal == null))
							{
								typeVal = new string[1, 1];

								typeVal[0, 0] = "[motor]";
							}
						}
						else if (StrRet[i, 0] == "TR")
						{
							tempStr = StrRet[i, 3];

							if ((this.GetUnitPar(tempStr, "Name", out typeVal) != ReturnType.No_Error || typeVal == null))
							{
								typeVal = new string[1, 1];

								typeVal[0, 0] = "[transformer]";
							}
						}

						//Get type of designation the same way as done in projecthandlerconf's result module **//
						if (this.GetResults(tempStr, "TypeDesignation", out typeDesig) != ReturnType.No_Error || typeDesig == null)
						{
							typeDesig = new string[1, 1];

							typeDesig[0, 0] = "[undefined]";
						}

						Unit tempUnit = (Unit)Module.GetObjectInCol(tempStr, this.AllUnits);
						if (tempUnit != null)
						{
							unitType = tempUnit.TypeOfUnit.UnitTypeName.ToString();
						}
						else
						{
							unitType = "[undefined]";
						}

						// Get current block component level number
						level = i + 1;

						resOutput[i, 0] = level.ToString();

						resOutput[i, 1] = num.ToString();

						resOutput[i, 2] = unitType;

						resOutput[i, 3] = typeDesig[0, 0];

						resOutput[i, 4] = typeVal[0, 0];


						// DimState here is read from the stored result items, not from the unit's
						// DimState property; a value other than the three checked leaves column 5
						// null.
						if (this.GetResults(tempStr, "DimState", out dimState) != ReturnType.No_Error || dimState == null)
						{
							resOutput[i, 5] = "[undefined]";
						}
						else if (dimState[0, 0] == State.MCSize.ToString())
						{
							resOutput[i, 5] = "MCSize";
						}
						else if (dimState[0, 0] == State.NotDimensioned.ToString())
						{
							resOutput[i, 5] = "[undefined]";
						}
						else if (dimState[0, 0] == State.Manual.ToString())
						{
							resOutput[i, 5] = "Manual";
						}
					}//end for

					return ReturnType.No_Error;
				}//end if

				tUnit = (Unit)Module.GetObjectInCol(unitID, this.AllUnits);
				if (tUnit == null)
				{
					Module.SetLastErrorTxt("Couldn't find unit.", ErrorType.Normal);

					return ReturnType.Unit_Not_Found;
				}
				// A unit that is not dimensioned yields Unit_Not_Found without setting an error
				// text.
				if (tUnit.DimState == State.NotDimensioned)
					return ReturnType.Unit_Not_Found;

				UnitParam tmpPar = null;
				tmpPar = (UnitParam)this.GlobalUnit.UnitParamsCol["ParUnit"];
				if (tmpPar.Value == "0")
				{
					isSIUnit = false;
				}
				else if (tmpPar.Value == "1")
				{
					isSIUnit = true;
				}
				else
				{
					Module.SetLastErrorTxt("Unrecognized unit found", ErrorType.Normal);
					return ReturnType.Unit_Not_Found;
				}

				catNames = (UnitResult)Module.GetObjectInCol("Catalog", tUnit.UnitResultCol);
				if (catNames == null)
				{
					Module.SetLastErrorTxt("Couldn't find catalog collection.", ErrorType.Normal);

					return ReturnType.Unit_Not_Found;
				}
				// Catalog items are searched first; the Result group is searched only when the
				// name is not in the catalog.
				rAngle = (ResItem)Module.GetObjectInCol(resName, catNames.Items);
				if (rAngle == null)
				{
					catNames = (UnitResult)Module.GetObjectInCol("Result", tUnit.UnitResultCol);
					if (catNames == null)
					{
						Module.SetLastErrorTxt("Couldn't find result collection.", ErrorType.Normal);
						return ReturnType.Unit_Not_Found;
					}

					rAngle = (ResItem)Module.GetObjectInCol(resName, catNames.Items);
					if (rAngle == null)
					{
						Module.SetLastErrorTxt("Couldn't find result.", ErrorType.Normal);

						return ReturnType.Unit_Not_Found;
					}

					// In the Result group only values that pass the numeric check are converted,
					// and non-numeric text is returned as stored; an empty value that passes the
					// check gives Unit_Not_Found.
					if (Validate.IsNumeric(rAngle.Value))
					{
						if (rAngle.Value == "")
						{
							return ReturnType.Unit_Not_Found;
						}

						if (isSIUnit)
						{
							//** make return value like required value **//
							resOutput = new string[1, 1];

							resOutput[0, 0] = Module.ConvValue(rAngle.Value, rAngle.Unit, isSIUnit, "3").ToString();
						}
						else
						{
							resOutput = new string[1, 1];

							resOutput[0, 0] = rAngle.Value;
						}
					}
					else
					{
						resOutput = new string[1, 1];

						resOutput[0, 0] = rAngle.Value;
					}
				}
				else if (isSIUnit)
				{
					//** make return value like required value **//
					resOutput = new string[1, 1];

					resOutput[0, 0] = Module.ConvValue(rAngle.Value, rAngle.Unit, isSIUnit, "3").ToString();
				}
				else
				{
					resOutput = new string[1, 1];

					resOutput[0, 0] = rAngle.Value;
				}

				return ReturnType.No_Error;
			}
			catch (Exception)
			{
				return ReturnType.Failure;
			}
		}

		//*** getCatResults methods ***//

		internal ReturnType GetConfUnitResults(string fatherID)
		{
			HashList t = null;

			string[,] dimState = null;

			Unit fatherUnit;

			string unitType;

			UnitResult grph;

			ReturnType queryResult;

			try
			{
				// Get father unit
				if (fatherID.Substring(0, 2) == "GL")
				{
					fatherUnit = this.GlobalUnit;
				}
				else
				{
					fatherUnit = (Unit)this.AllUnits[fatherID];
				}

				//** Call units below **//
				foreach (Unit refUnit in fatherUnit.Sons.AllValues)
				{
					// Each visited son advances the progress bar by 3.
					Tick(3);
					// Dispatch uses the Guiid prefix, not TypeOfUnit, so it depends on IDs keeping
					// their two-letter prefix.
					unitType = refUnit.Guiid.Substring(0, 2);

					//** Step 1: Check if the Unit is dimensioned **//
					if (this.ConfigDesignInterface.GetUnitResult(refUnit.ConfID, "DimState", ref dimState) == ReturnType.No_Error)
					{
						switch (unitType)
						{
							case "TR":

								if (dimState[0, 0] == "NotDimensioned")
								{
									refUnit.DimState = State.NotDimensioned;
								}
								else
								{
									string[,] retValues1 = null;

									//** confInterFace.getComponentValue; **//
									if (this.ConfigDesignInterface.GetUnitResult(refUnit.ConfID, "", ref retValues1) != ReturnType.No_Error)
									{
										refUnit.DimState = State.NotDimensioned;
									}
									else
									{
										refUnit.DimState = State.MCSize;

										if (SetUnitResults(refUnit, "CatAndRes", retValues1) != ReturnType.No_Error)
										{
											refUnit.DimState = State.NotDimensioned;
										}
									}
								}

								// Transformers refresh their LoadPower parameter in every case;
								// its return value is not checked.
								this.SetUnitResults(refUnit, "LoadPower", null);

								break;

							case "SU":
								if (dimState[0, 0] == "NotDimensioned")
								{
									refUnit.DimState = State.NotDimensioned;
								}
								else
								{
									string[,] retValues1 = null;

									//** confInterFace.getComponentValue; **//
									if (this.ConfigDesignInterface.GetUnitResult(refUnit.ConfID, "", ref retValues1) != ReturnType.No_Error)
									{
										refUnit.DimState = State.NotDimensioned;
									}
									else
									{
										refUnit.DimState = State.MCSize;

										if (SetUnitResults(refUnit, "CatAndRes", retValues1) != ReturnType.No_Error)
										{
											refUnit.DimState = State.NotDimensioned;
										}
									}
								}

								// The supply rebuilds its Graph group even when not dimensioned:
								// the old group's entries are cleared and a new group is added
								// under the same key.
								grph = (UnitResult)refUnit.UnitResultCol["Graph"];

								if (grph != null)
								{
									grph.Graph.Clear();
								}

								grph = null;

								grph = new UnitResult();

								grph.ResGroup = "Graph";

								refUnit.UnitResultCol.Add("Graph", grph);

								// t is a HashList reused across calls; each graph stored keeps the
								// reference the design side returned.
								if (this.ConfigDesignInterface.GetUnitResult(refUnit.ConfID, "PdcLongGraph", ref t) == ReturnType.No_Error)
								{
									grph.Graph.Add("PdcLongGraph", t);
								}

								break;

							case "IN":

								if (dimState[0, 0] == "NotDimensioned")
								{
									refUnit.DimState = State.NotDimensioned;
								}
								else
								{
									string[,] retValues1 = null;

									//** confInterFace.getComponentValue; **//
									if (this.ConfigDesignInterface.GetUnitResult(refUnit.ConfID, "", ref retValues1) != ReturnType.No_Error)
									{
										refUnit.DimState = State.NotDimensioned;
									}
									else
									{
										refUnit.DimState = State.MCSize;

										if (SetUnitResults(refUnit, "CatAndRes", retValues1) != ReturnType.No_Error)
										{
											refUnit.DimState = State.NotDimensioned;
										}
									}

									grph = (UnitResult)refUnit.UnitResultCol["Graph"];

									if (grph != null)
									{
										grph.Graph.Clear();
									}

									grph = null;

									grph = new UnitResult();

									grph.ResGroup = "Graph";

									refUnit.UnitResultCol.Add("Graph", grph);

									if (this.ConfigDesignInterface.GetUnitResult(refUnit.ConfID, "InverterGraph", ref t) == ReturnType.No_Error)
									{
										grph.Graph.Add("InverterGraph", t);
									}
								}

								break;

							case "MO":

								if (dimState[0, 0] == "NotDimensioned")
								{
									refUnit.DimState = State.NotDimensioned;
								}
								else
								{
									string[,] retValues1 = null;

									//** confInterFace.getComponentValue; **//
									if (this.ConfigDesignInterface.GetUnitResult(refUnit.ConfID, "", ref retValues1) != ReturnType.No_Error)
									{
										refUnit.DimState = State.NotDimensioned;
									}
									else
									{
										refUnit.DimState = State.MCSize;

										if (SetUnitResults(refUnit, "CatAndRes", retValues1) != ReturnType.No_Error)
										{
											refUnit.DimState = State.NotDimensioned;
										}

									}

									// CatAndRes has removed every result group, Graph included, so
									// the graphs are re-read after it for each dimensioned unit.
									grph = (UnitResult)refUnit.UnitResultCol["Graph"];

									if (grph != null)
									{
										grph.Graph.Clear();
									}

									grph = null;

									grph = new UnitResult();

									grph.ResGroup = "Graph";

									refUnit.UnitResultCol.Add("Graph", grph);

									// Each motor graph is optional; a failed query only leaves
									// that key out.
									queryResult = this.ConfigDesignInterface.GetUnitResult(refUnit.ConfID, "MotorGraph", ref t);

									if (queryResult == ReturnType.No_Error)
									{
										grph.Graph.Add("MotorGraph", t);
									}

									queryResult = this.ConfigDesignInterface.GetUnitResult(refUnit.ConfID, "PerformanceGraph", ref t);

									if (queryResult == ReturnType.No_Error)
									{
										grph.Graph.Add("PerformanceGraph", t);
									}

									queryResult = this.ConfigDesignInterface.GetUnitResult(refUnit.ConfID, "CalcCurrents", ref t);

									if (queryResult == ReturnType.No_Error)
									{
										grph.Graph.Add("CalcCurrents", t);
									}

									queryResult = this.ConfigDesignInterface.GetUnitResult(refUnit.ConfID, "ActualCurrentGraph", ref t);

									if (queryResult == ReturnType.No_Error)
									{
										grph.Graph.Add("ActualCurrentGraph", t);
									}
								}

								// Motors always pass their segment data up to the inverter,
								// whatever their state.
								SetUnitResults(refUnit, "SegmentData", null);

								break;

							case "RN":

								if (dimState[0, 0] == "NotDimensioned")
								{
									refUnit.DimState = State.NotDimensioned;
								}
								else
								{
									string[,] retValues1 = null;

									//** confInterFace.getComponentValue; **//
									if (this.ConfigDesignInterface.GetUnitResult(refUnit.ConfID, "", ref retValues1) != ReturnType.No_Error)
									{
										refUnit.DimState = State.NotDimensioned;
									}
									else
									{
										refUnit.DimState = State.MCSize;

										if (SetUnitResults(refUnit, "CatAndRes", retValues1) != ReturnType.No_Error)
										{
											refUnit.DimState = State.NotDimensioned;
										}
									}
								}

								break;

							case "MS":

								if (dimState[0, 0] == "NotDimensioned")
								{
									refUnit.DimState = State.NotDimensioned;
								}
								else
								{
									string[,] retValues1 = null;

									//** confInterFace.getComponentValue; **//
									if (this.ConfigDesignInterface.GetUnitResult(refUnit.ConfID, "", ref retValues1) != ReturnType.No_Error)
									{
										refUnit.DimState = State.NotDimensioned;
									}
									else
									{
										refUnit.DimState = State.MCSize;

										if (SetUnitResults(refUnit, "CatAndRes", retValues1) != ReturnType.No_Error)
										{
											refUnit.DimState = State.NotDimensioned;
										}
									}

									grph = (UnitResult)refUnit.UnitResultCol["Graph"];

									if (grph != null)
									{
										grph.Graph.Clear();
									}

									grph = null;

									grph = new UnitResult();

									grph.ResGroup = "Graph";

									refUnit.UnitResultCol.Add("Graph", grph);

									queryResult = this.ConfigDesignInterface.GetUnitResult(refUnit.ConfID, "PerformanceGraph", ref t);

									if (queryResult == ReturnType.No_Error)
									{
										grph.Graph.Add("PerformanceGraph", t);
									}
								}

								break;

							case "MN":

								if (dimState[0, 0] == "NotDimensioned")
								{
									refUnit.DimState = State.NotDimensioned;
								}
								else
								{
									string[,] retValues1 = null;

									//** confInterFace.getComponentValue; **//
									if (this.ConfigDesignInterface.GetUnitResult(refUnit.ConfID, "", ref retValues1) != ReturnType.No_Error)
									{
										refUnit.DimState = State.NotDimensioned;
									}
									else
									{
										refUnit.DimState = State.MCSize;

										if (SetUnitResults(refUnit, "CatAndRes", retValues1) != ReturnType.No_Error)
										{
											refUnit.DimState = State.NotDimensioned;
										}
									}

									grph = (UnitResult)refUnit.UnitResultCol["Graph"];

									if (grph != null)
									{
										grph.Graph.Clear();
									}

									grph = null;

									grph = new UnitResult();

									grph.ResGroup = "Graph";

									refUnit.UnitResultCol.Add("Graph", grph);

									queryResult = this.ConfigDesignInterface.GetUnitResult(refUnit.ConfID, "SpeedGraph", ref t);

									if (queryResult == ReturnType.No_Error)
									{
										grph.Graph.Add("SpeedGraph", t);
									}

									// For motion units the displacement graph is required: without
									// it the unit is marked not dimensioned and the whole walk
									// stops with Failure.
									queryResult = this.ConfigDesignInterface.GetUnitResult(refUnit.ConfID, "DisplacementGraph", ref t);

									if (queryResult == ReturnType.No_Error)
									{
										grph.Graph.Add("DisplacementGraph", t);
									}
									else
									{
										refUnit.DimState = State.NotDimensioned;

										return ReturnType.Failure;
									}
								}

								break;

							default:

								break;
						}//end switch
					}
					else
					{
						refUnit.DimState = State.NotDimensioned;
					}

					//recursively call subunits
					if (this.GetConfUnitResults(refUnit.Guiid) != ReturnType.No_Error)
					{
						refUnit.DimState = State.NotDimensioned;

						return ReturnType.Failure;
					}
				}//end foreach

				dimState = null;

				return ReturnType.No_Error;
			}
			catch (Exception)
			{
				return ReturnType.Failure;
			}
		}//end function getUnitResults

		/// <summary>
		/// Continus here from get unit results.
		/// No enumerator values -> results are meant to be set as returned.
		/// </summary>
		internal ReturnType SetUnitResults(Unit tmpUnit, string resType, string[,] resArray)
		{
			UnitResult tRes;

			ResItem tmpItem;

			UnitParam loadPower;

			object loadPow;

			int i;

			string[] value;

			string[,] retArr;

			string[,] dimState;

			string UID;

			ReturnType ret;

			State prevState;

			try
			{
				if (resType == "CatAndRes")
				{
					//** this value always contains both catalog and result items **//
					if (tmpUnit.UnitResultCol != null)
					{
						i = 0;

						foreach (UnitResult tmpCol in tmpUnit.UnitResultCol.AllValues)
						{
							tmpCol.Items.Clear();

							tmpUnit.UnitResultCol.Remove(tmpCol.ResGroup);
						}
					}

					// The three groups are recreated in a fixed order under the keys that
					// GetResults and GetUnitGridResult read.
					tRes = new UnitResult();

					tRes.ResGroup = "Catalog";

					tmpUnit.UnitResultCol.Add("Catalog", tRes);

					tRes = null;

					tRes = new UnitResult();

					tRes.ResGroup = "Result";

					tmpUnit.UnitResultCol.Add("Result", tRes);

					tRes = null;

					tRes = new UnitResult();

					tRes.ResGroup = "ResultGrid";

					tmpUnit.UnitResultCol.Add("ResultGrid", tRes);

					i = 0;

					// Rows are sorted by the tag in column 2: CAT goes to Catalog, RES to Result
					// and RESGRID to ResultGrid. Rows with any other tag are dropped, and a null
					// resArray fails into Failure.
					for (; i < resArray.GetLength(0); i++)
					{
						tmpItem = new ResItem();

						if (resArray[i, 2] == "CAT")
						{
							tmpItem.ResName = resArray[i, 0];

							tmpItem.Label = resArray[i, 1];

							tmpItem.Unit = resArray[i, 3];

							tmpItem.Value = resArray[i, 4];

							tRes = (UnitResult)tmpUnit.UnitResultCol["Catalog"];

							tRes.Items.Add(tmpItem.ResName, tmpItem);
						}
						else if (resArray[i, 2] == "RES")
						{
							tmpItem.ResName = resArray[i, 0];

							tmpItem.Label = resArray[i, 1];

							tmpItem.Unit = resArray[i, 3];

							tmpItem.Value = resArray[i, 4];

							tRes = (UnitResult)tmpUnit.UnitResultCol["Result"];

							tRes.Items.Add(tmpItem.ResName, tmpItem);
						}
						else if (resArray[i, 2] == "RESGRID")
						{
							tmpItem.ResName = resArray[i, 0];

							tmpItem.Label = resArray[i, 1];

							tmpItem.Unit = resArray[i, 3];

							tmpItem.Value = resArray[i, 4];

							tRes = (UnitResult)tmpUnit.UnitResultCol["ResultGrid"];

							tRes.Items.Add(tmpItem.ResName, tmpItem);
						}
					}
				}
				else if (resType == "LoadPower")
				{
					value = null;

					if (ConfigDesignInterface.GetUnitParValue(tmpUnit.ConfID, "LoadPower", ref value) != ReturnType.No_Error)
					{
						return ReturnType.Failure;
					}

					// Only the first returned value is used and stored as text.
					loadPow = value[0];

					loadPower = (UnitParam)tmpUnit.UnitParamsCol["LoadPower"];

					loadPower.Value = loadPow.ToString();

				}
				else if (resType == "SegmentData" && tmpUnit.Guiid.Substring(0, 2) == "MO")
				{
					retArr = null;

					dimState = null;

					UID = string.Empty;

					ret = ReturnType.No_Error;


					// Three hops through the first son go from the motor to the reduction, then
					// the mechanics, then the motion unit, whose segment data is the source.
					UID = GetChildID(GetChildID(GetChildID(tmpUnit.Guiid)));

					ret = this.GetUnitPar(UID, "SegmentData", out retArr);

					if (ret != ReturnType.No_Error || retArr == null)
					{
						return ret;
					}

					// Despite its name, dimState here holds the inverter's segment data, read
					// through the motor's father.
					ret = this.GetUnitPar(tmpUnit.Father.Guiid, "SegmentData", out dimState);

					if (ret != ReturnType.No_Error || dimState == null)
					{
						return ret;
					}

					// Only when the row counts differ does the inverter get a new table: the
					// motion rows are copied with column 1, the Speed column in GetUnitPar's
					// layout, taken from the inverter's rows, and "0" for any extra row. With 4
					// motion rows and 3 inverter rows, rows 0 to 2 keep the inverter's speeds and
					// row 3 gets "0".
					if (retArr.GetLength(0) != dimState.GetLength(0))
					{
						// The inverter is set to not dimensioned only around the write and then
						// restored, so the change does not leave it undimensioned.
						prevState = tmpUnit.Father.DimState;

						tmpUnit.Father.DimState = State.NotDimensioned;

						i = 0;

						for (; i < retArr.GetLength(0); i++)
						{
							if (i >= dimState.GetLength(0))
							{
								retArr[i, 1] = "0";
							}
							else
							{
								retArr[i, 1] = dimState[i, 1].ToString();
							}
						}

						ret = tmpUnit.Father.SetParamValue(this, "SegmentData", retArr, false);

						tmpUnit.Father.DimState = prevState;
					}
				}

				return ReturnType.No_Error;
			}
			catch (Exception)
			{
				return ReturnType.Failure;
			}
		}

		//*** get general result methods ***//

		internal ReturnType GetUnitResult(string unitID, string resName, out string[,] resValues)
		{

			Unit tmpUnit;

			string[,] StrRet = null;

			resValues = null;

			try
			{
				// Selection reports the stored dimensioning result state. NotDimensioned shows
				// "[undefined]". MCSize and Manual show "[undefined]" when the unit's own DimState
				// property is Manual and their state name otherwise.
				if (resName == "Selection")
				{
					tmpUnit = (Unit)this.AllUnits[unitID];

					if (this.GetResults(unitID, "DimState", out resValues) != ReturnType.No_Error)
					{
						resValues = new string[1, 1];

						resValues[0, 0] = "[undefined]";

						Module.SetLastErrorTxt("No results in ProjHandler.", ErrorType.Normal);
					}
					else if (resValues[0, 0] == State.NotDimensioned.ToString())
					{
						resValues[0, 0] = "[undefined]";
					}
					else if (resValues[0, 0] == State.MCSize.ToString())
					{
						//** Only insert MCSize when a component is selected. **//
						if (tmpUnit.DimState == State.Manual)
						{
							resValues[0, 0] = "[undefined]";
						}
						else
						{
							resValues[0, 0] = State.MCSize.ToString();
						}
					}
					else if (resValues[0, 0] == State.Manual.ToString())
					{
						if (tmpUnit.DimState == State.Manual)
						{
							resValues[0, 0] = "[undefined]";
						}
						else
						{
							resValues[0, 0] = State.Manual.ToString();
						}
					}
				}
				else if (resName == "TypeDesignation")
				{
					if (this.GetResults(unitID, "TypeDesignation", out resValues) != ReturnType.No_Error)
					{
						resValues = new string[1, 1];

						resValues[0, 0] = "[undefined]";

						Module.SetLastErrorTxt("No results in ProjHandler.", ErrorType.Normal);
					}
				}
				else if (resName == "Catno")
				{
					// Catno ignores the return code and gives "[undefined]" whenever no array came
					// back.
					this.GetResults(unitID, "Catno", out StrRet);

					resValues = new string[1, 1];

					if (StrRet == null)
					{
						resValues[0, 0] = "[undefined]";
					}
					else
					{
						resValues[0, 0] = StrRet[0, 0];
					}
				}
				else if (resName == "DimState")
				{
					// DimState here is the unit's property, unlike Selection, which reads the
					// stored result item.
					tmpUnit = (Unit)Module.GetObjectInCol(unitID, this.AllUnits);
					if (tmpUnit == null)
					{
						Module.SetLastErrorTxt("Unit not found.", ErrorType.Normal);
						return ReturnType.Unit_Not_Found;
					}

					resValues = new string[1, 1];

					resValues[0, 0] = tmpUnit.DimState.ToString();
				}
				else if (resName == "Irms" || resName == "Immax")
				{
					if (this.GetResults(unitID, resName, out resValues) != ReturnType.No_Error)
					{
						Module.SetLastErrorTxt("Results not found.", ErrorType.Normal);
						// no results
						return ReturnType.Unit_Not_Found;
					}
				}
				else
				{
					// For any other name, a failed lookup that still produced an array is reported
					// as No_Error with "0" for numeric text and an empty string otherwise; with no
					// array it gives Unit_Not_Found.
					if (this.GetResults(unitID, resName, out resValues) != ReturnType.No_Error)
					{
						if (resValues != null)
						{
							if (Validate.IsNumeric(resValues[0, 0]))
							{
								int i1 = 0;
								resValues[0, 0] = i1.ToString();
							}
							else
							{
								resValues[0, 0] = "";
							}
						}
						else
						{
							//** no results;
							return ReturnType.Unit_Not_Found;
						}
					}
				}
				return ReturnType.No_Error;
			}
			catch (Exception)
			{
				return ReturnType.Failure;
			}
		}

		/// <summary>
		/// Returns one graph from the unit's Graph group as a string matrix. A missing group gives
		/// Dim_All and a missing entry gives Failure; an entry of another type fails the cast and
		/// also ends as Failure.
		/// </summary>
		internal ReturnType GetUnitGraphResult(string unitID, string resName, out string[,] resOutput)
		{
			resOutput = null;

			try
			{
				Unit tmpUnit = (Unit)Module.GetObjectInCol(unitID, this.AllUnits);

				if (tmpUnit == null)
				{
					Module.SetLastErrorTxt("unit not found", ErrorType.Normal);

					return ReturnType.Unit_Not_Found;
				}

				UnitResult tmpPar = (UnitResult)tmpUnit.UnitResultCol["Graph"];

				if (tmpPar == null)
				{
					Module.SetLastErrorTxt("unitparam not found", ErrorType.Normal);

					return ReturnType.Dim_All;
				}

				resOutput = (string[,])tmpPar.Graph[resName];

				if (resOutput == null)
				{
					return ReturnType.Failure;
				}

				return ReturnType.No_Error;
			}
			catch (Exception)
			{

				return ReturnType.Failure;
			}
		}

		/// <summary>
		/// Same lookup as the matrix overload, for graphs stored as HashList, which is how
		/// GetConfUnitResults stores every graph.
		/// </summary>
		internal ReturnType GetUnitGraphResult(string unitID, string resName, out HashList resOutput)
		{
			resOutput = null;

			try
			{
				Unit tmpUnit = (Unit)Module.GetObjectInCol(unitID, this.AllUnits);

				if (tmpUnit == null)
				{
					Module.SetLastErrorTxt("unit not found", ErrorType.Normal);

					return ReturnType.Unit_Not_Found;
				}

				UnitResult tmpPar = (UnitResult)tmpUnit.UnitResultCol["Graph"];

				if (tmpPar == null)
				{
					Module.SetLastErrorTxt("unitparam not found", ErrorType.Normal);

					return ReturnType.Dim_All;
				}

				resOutput = (HashList)tmpPar.Graph[resName];

				if (resOutput == null)
				{
					return ReturnType.Failure;
				}

				return ReturnType.No_Error;
			}
			catch (Exception)
			{
				return ReturnType.Failure;
			}
		}


		//*** SetConfInputParams methods ***//

		internal string GetScope(string unitID, string requirement, string scopeType)
		{
			try
			{
				switch (unitID.Substring(0, 2))
				{
					case "GL":
						return GlobalType.GetInvalidateScope(scopeType, requirement);

					case "TR":
						return Transformer.GetInvalidateScope(scopeType, requirement);

					case "SU":
						return Supply.GetInvalidateScope(scopeType, requirement);

					case "IN":
						return Inverter.GetInvalidateScope(scopeType, requirement);

					case "MO":
						return Motor.GetInvalidateScope(scopeType, requirement);

					case "RN":
						return Reduction.GetInvalidateScope(scopeType, requirement);

					case "MS":
						return Mechanics.GetInvalidateScope(scopeType, requirement);

					case "MN":
						return Motion.GetInvalidateScope(scopeType, requirement);

					default:
						return "";
				}
			}
			catch (Exception)
			{
				return "";
			}
		}

		/// <summary>
		/// Asks the design side to create the counterpart of one unit under the design-side parent
		/// confFatherID and stores the returned ID, found in the first cell, as the unit's ConfID.
		/// The global unit and any other kind give Unit_Not_Found.
		/// </summary>
		internal ReturnType SetConfInputUnits(string confFatherID, Unit tmpUnit)
		{
			string[,] retValues = null;

			UnitParam uParam = null;

			string[] errStr = null;

			try
			{
				switch (tmpUnit.TypeOfUnit.UnitTypeName)
				{
					case NodeType.Transformer:

						uParam = (UnitParam)tmpUnit.UnitParamsCol["NumOfWindings"];

						if (uParam == null)
						{//No num of windings parameter found for this unit
							return ReturnType.Failure;
						}

						// Only a winding count of "2" sends an action; for any other count
						// retValues stays null, the read below throws, and the catch returns
						// Failure.
						if (uParam.Value.Equals("2"))
						{
							//We give 2winding transformer confType as String, might want to change to actual int later
							if (ConfigDesignInterface.DoAction("AddTransformer", "2winding", confFatherID, ref retValues) != ReturnType.No_Error)
							{//Action failed
								return ReturnType.Failure;
							}
						}

						tmpUnit.ConfID = retValues[0, 0];

						break;

					case NodeType.Inverter:

						ReturnType ret;

						// The "MCSD" variant is requested only for an MCSD project whose
						// design-side parent ID starts with "TR"; every other case asks for
						// "MCMD".
						if (ProdType == ProductType.MCSD && confFatherID.Substring(0, 2).Equals("TR"))
						{
							ret = ConfigDesignInterface.DoAction("AddInverter", "MCSD", confFatherID, ref retValues);
						}
						else
						{
							ret = ConfigDesignInterface.DoAction("AddInverter", "MCMD", confFatherID, ref retValues);
						}

						if (ret != ReturnType.No_Error)
						{
							// Only the first design-side error message is kept as the last error
							// text.
							ConfigDesignInterface.GetErrors(ref errStr);

							Module.SetLastErrorTxt(errStr[0], ErrorType.Failure);

							return ReturnType.Failure;
						}

						tmpUnit.ConfID = retValues[0, 0];

						break;

					case NodeType.Supply:

						ret = ConfigDesignInterface.DoAction("AddSupply", "ISU", confFatherID, ref retValues);

						if (ret != ReturnType.No_Error)
						{
							ConfigDesignInterface.GetErrors(ref errStr);

							Module.SetLastErrorTxt(errStr[0], ErrorType.Failure);

							return ReturnType.Failure;
						}

						tmpUnit.ConfID = retValues[0, 0];

						break;
					case NodeType.Motor:

						string req;

						req = ((UnitParam)tmpUnit.UnitParamsCol["RequiredType"]).Value;

						// The required type text is parsed case-insensitively into MotorType and
						// sent by enum name; text that is no member throws into Failure.
						MotorType motorType = (MotorType)Enum.Parse(typeof(MotorType), req, true);

						if (ConfigDesignInterface.DoAction("AddMotor", motorType.ToString(), confFatherID, ref retValues) != ReturnType.No_Error)
						{
							return ReturnType.Failure;
						}

						tmpUnit.ConfID = retValues[0, 0];

						break;

					case NodeType.Reduction:

						if (ConfigDesignInterface.DoAction("AddReduction", "", confFatherID, ref retValues) != ReturnType.No_Error)
						{
							return ReturnType.Failure;
						}

						tmpUnit.ConfID = retValues[0, 0];

						break;

					case NodeType.Mechanics:

						req = ((UnitParam)tmpUnit.UnitParamsCol["RequiredType"]).Value;

						MechanicsType mType = (MechanicsType)Enum.Parse(typeof(MechanicsType), req, true);

						if (ConfigDesignInterface.DoAction("AddMechanics", mType.ToString(), confFatherID, ref retValues) != ReturnType.No_Error)
						{
							return ReturnType.Failure;
						}

						tmpUnit.ConfID = retValues[0, 0];

						break;

					case NodeType.Motion:

						if (ConfigDesignInterface.DoAction("AddMotion", "", confFatherID, ref retValues) != ReturnType.No_Error)
						{
							return ReturnType.Failure;
						}

						tmpUnit.ConfID = retValues[0, 0];

						break;
					default:

						return ReturnType.Unit_Not_Found;
				}

				return ReturnType.No_Error;
			}
			catch (Exception)
			{
				return ReturnType.Failure;
			}
		}

		/// <summary>
		/// The father's ConfID is used as the design-side parent, so the father must already be
		/// synchronized.
		/// </summary>
		private ReturnType SynchronizeAddConfUnit(Unit unit)
		{
			try
			{
				string fatherConfID = unit.Father.ConfID;

				if (this.SetConfInputUnits(fatherConfID, unit) != ReturnType.No_Error)
				{
					return ReturnType.Failure;
				}

				return ReturnType.No_Error;
			}
			catch (Exception)
			{
				return ReturnType.Failure;
			}
		}

		/// <summary>
		/// Creates design-side counterparts for every descendant that has no ConfID, parents before
		/// children, ticking progress by 1 per created unit. A failed creation stops the walk with
		/// Failure, while the recursive call's result is not checked.
		/// </summary>
		private ReturnType SynchronizeRecursive(Unit fatherUnit)
		{
			//Check if conf has the requested unit
			try
			{
				foreach (Unit uniRef in fatherUnit.Sons.AllValues)
				{
					if (uniRef.ConfID == string.Empty)
					{
						if (SynchronizeAddConfUnit(uniRef) != ReturnType.No_Error)
						{
							return ReturnType.Failure;
						}

						Tick(1);
					}

					SynchronizeRecursive(uniRef);
				}

				return ReturnType.No_Error;
			}
			catch (Exception)
			{
				return ReturnType.Failure;
			}
		}

		/// <summary>
		/// Makes the design side hold the units a run needs. "subtree" and "partial" may confirm
		/// and invalidate a dimensioned unit first; "recalc" skips that and resets the unit's
		/// invalidation flags. These three then send pending removals, create missing ancestors
		/// top-down, create the unit if needed and then its descendants. "all" removes the whole
		/// design-side tree and rebuilds it from a new transformer. Any other action gives
		/// Unit_Not_Found.
		/// </summary>
		internal ReturnType SynchronizeUnits(string action, string unitID)
		{
			Unit tmpUnit = null;

			UnitParam uParam, uParamT;

			string reqScp = string.Empty;

			string depScp = string.Empty;

			string[,] retValues = null;

			long allUnits = 0;

			string[,] supplyMode = null;

			int ind = 0;

			System.Collections.ArrayList moveTheseUnits = null;

			System.Collections.DictionaryEntry orga;

			Unit globUnit = null;

			DialogResult mResult;

			char ss;

			// Carriage return, used as the line break in the dialog text.
			ss = (char)13;

			try
			{
				switch (action)
				{
					case "subtree":

					case "partial":

						tmpUnit = (Unit)this.AllUnits[unitID];

						if (tmpUnit.DimState == State.MCSize)
						{
							uParam = (UnitParam)tmpUnit.UnitParamsCol["ReqSelection"];

							uParamT = (UnitParam)tmpUnit.UnitParamsCol["RequiredType"];

							// Only a dimensioned unit whose ReqSelection is "2" and whose
							// RequiredType text is not "Existing" asks before being
							// re-dimensioned; answering No ends the progress display and returns
							// Failure.
							if (uParam != null && uParamT != null && uParam.Value == "2" && uParamT.TextValue != "Existing")
							{
								reqScp = this.GetScope(unitID, "[Dimension]", "DimRule");

								depScp = this.GetScope(unitID, "[Dimension]", "LoadRule");

								mResult = ConfigProjInterface.PIShowMsgBox("This action will re-dimension the selected unit. Dimensioning results of" + ss + " connected units may also be affected. Do you want to continue?", "DimensionUnit", System.Windows.Forms.MessageBoxButtons.YesNo, ErrorType.Normal);
								if (mResult == System.Windows.Forms.DialogResult.No)
								{
									ConfigProjInterface.PIRaiseAction("progress", "ready", "");
									return ReturnType.Failure;
								}

								tmpUnit.Invalidate(this, reqScp, depScp);
							}
						}
						else if (tmpUnit.DimState == State.Manual)
						{
							// Manually chosen motion units keep their values with "Recalc"; all
							// other manual units use "NoRecalc".
							if (tmpUnit.TypeOfUnit.UnitTypeName == NodeType.Motion)
							{
								//**Keep values if recalculating is disabled **//
								tmpUnit.KeepUnit(this, "Recalc");
							}
							else
							{
								//**Keep values if recalculating is disabled **//
								tmpUnit.KeepUnit(this, "NoRecalc");
							}
						}

						tmpUnit.CountUnitSons(ref allUnits);

						// Progress maximum is ten steps per unit counted below the selected one.
						ConfigProjInterface.PIRaiseAction("progress", "init", "max;" + System.Convert.ToString(allUnits * 10));

						// Pending removals are sent before anything is added, and their individual
						// results are not checked.
						if (this.DeletedUnits != null)
						{
							foreach (string deleteID in this.DeletedUnits)
							{
								this.ConfigDesignInterface.DoAction("RemoveUnit", "", deleteID, ref retValues);
							}

							this.DeletedUnits.Clear();
						}

						ind = 0;

						moveTheseUnits = new System.Collections.ArrayList();

						tmpUnit = (Unit)this.allUnits[unitID];

						// Climbs while the father has no ConfID and is not the global unit. For
						// example, if MO4 is selected, IN3 and SU2 have no ConfID and TR1 has one,
						// the list becomes IN3 then SU2.
						while (ind == 0)
						{
							if (tmpUnit.Father.ConfID == "" && tmpUnit.Father.TypeOfUnit.UnitTypeName != NodeType.Global)
							{
								tmpUnit = tmpUnit.Father;

								moveTheseUnits.Add(tmpUnit);
							}
							else
							{
								ind = 1;
							}
						}

						// Walking the list backwards creates the topmost missing ancestor first,
						// so each one finds its father's ConfID already set; in the example SU2 is
						// created before IN3.
						for (int fok = moveTheseUnits.Count - 1; fok >= 0; fok--)
						{
							tmpUnit = (Unit)moveTheseUnits[fok];

							SetConfInputUnits(tmpUnit.Father.ConfID, tmpUnit);
						}

						tmpUnit = (Unit)this.allUnits[unitID];

						if (tmpUnit.ConfID == "")
							if (SynchronizeAddConfUnit(tmpUnit) != ReturnType.No_Error)
							{
								return ReturnType.Failure;
							}

						SynchronizeRecursive(tmpUnit);

						break;

					case "recalc":

						tmpUnit = (Unit)this.AllUnits[unitID];

						tmpUnit.CountUnitSons(ref allUnits);

						ConfigProjInterface.PIRaiseAction("progress", "init", "max;" + System.Convert.ToString(allUnits * 10));

						tmpUnit.InvalidateFirst = false;

						tmpUnit.InvalidateUser = DialogResult.No;

						if (this.DeletedUnits != null)
						{
							foreach (string deleteID in this.DeletedUnits)
							{
								this.ConfigDesignInterface.DoAction("RemoveUnit", "", deleteID, ref retValues);
							}

							this.DeletedUnits.Clear();
						}

						ind = 0;

						moveTheseUnits = new System.Collections.ArrayList();

						tmpUnit = (Unit)this.allUnits[unitID];

						while (ind == 0)
						{
							if (tmpUnit.Father.ConfID == "" && tmpUnit.Father.TypeOfUnit.UnitTypeName != NodeType.Global)
							{
								tmpUnit = tmpUnit.Father;

								moveTheseUnits.Add(tmpUnit);
							}
							else
							{
								ind = 1;
							}
						}

						for (int fok = moveTheseUnits.Count - 1; fok >= 0; fok--)
						{
							tmpUnit = (Unit)moveTheseUnits[fok];

							SetConfInputUnits(tmpUnit.Father.ConfID, tmpUnit);
						}

						tmpUnit = (Unit)this.allUnits[unitID];

						if (tmpUnit.ConfID == "")
							if (SynchronizeAddConfUnit(tmpUnit) != ReturnType.No_Error)
							{
								return ReturnType.Failure;
							}

						SynchronizeRecursive(tmpUnit);

						break;


					case "all":

						// Progress maximum is ten steps per unit in the whole project.
						allUnits = this.AllUnits.Count * 10;

						ConfigProjInterface.PIRaiseAction("progress", "init", "max;" + allUnits.ToString());

						// The whole design-side tree is about to be removed, so pending individual
						// removals are dropped.
						this.deletedUnits = new System.Collections.ArrayList();

						// The first son of the global unit is treated as the root of the
						// design-side tree.
						orga = this.GlobalUnit.Sons[0];

						globUnit = (Unit)orga.Value;

						if (globUnit.ConfID != string.Empty)
						{
							Tick(10);
							if (this.ConfigDesignInterface.DoAction("RemoveUnit", "", globUnit.ConfID, ref retValues) != ReturnType.No_Error)
							{
								Module.SetLastErrorTxt("Error in Forming the Units", ErrorType.Normal);

								return ReturnType.Failure;
							}
						}

						//Clear all not dim'd unit conf id's and states
						foreach (Unit ref_u in this.AllUnits.AllValues)
						{
							ref_u.ConfID = string.Empty;

							ref_u.InvalidateFirst = false;

							ref_u.InvalidateUser = DialogResult.No;

							if (ref_u.DimState == State.Manual)
							{
								ref_u.KeepUnit(this, "NoRecalc");
							}
						}

						//We give 2winding transformer confType as String, might want to change to actual int later
						if (this.ConfigDesignInterface.DoAction("AddTransformer", "2winding", "", ref supplyMode) != ReturnType.No_Error)
						{
							return ReturnType.Failure;
						}

						globUnit.ConfID = supplyMode[0, 0];

						SynchronizeRecursive(globUnit);

						break;

					default:
						return ReturnType.Unit_Not_Found;
				}



				return ReturnType.No_Error;
			}
			catch (Exception)
			{
				return ReturnType.Failure;
			}
		}//end SynchronizeUnits

		/// <summary>
		/// Method to tick the progress bar.
		/// </summary>
		internal void Tick(long n)
		{
			// Raises a progress tick; the step count is sent after the "max;" prefix.
			ConfigProjInterface.PIRaiseAction("progress", "tick", "max;" + n);
		}

		/// <summary>
		/// Clears dimension errors and invalidation flags on every descendant of fatherUnit, but
		/// not on fatherUnit itself.
		/// </summary>
		internal ReturnType ClearSonsDimErrorsRecursive(Unit fatherUnit)
		{
			try
			{
				if (fatherUnit != null)
				{
					foreach (Unit unitRef in fatherUnit.Sons.AllValues)
					{
						unitRef.DimErrors = new System.Collections.ArrayList();

						unitRef.InvalidateFirst = false;

						unitRef.InvalidateUser = DialogResult.No;

						ClearSonsDimErrorsRecursive(unitRef);
					}
				}

				return ReturnType.No_Error;
			}
			catch (Exception)
			{
				return ReturnType.Failure;
			}
		}

		/// <summary>
		/// Clears the unit's own error list, but not its invalidation flags, then every
		/// descendant's; an unknown ID is not an error.
		/// </summary>
		internal ReturnType ClearSonsDimErrors(string unitID)
		{
			Unit tmpUnit = null;

			try
			{
				tmpUnit = (Unit)Module.GetObjectInCol(unitID, this.AllUnits);

				if (tmpUnit != null)
				{
					tmpUnit.DimErrors = new System.Collections.ArrayList();

					return ClearSonsDimErrorsRecursive(tmpUnit);
				}
				else
				{
					return ReturnType.No_Error;
				}
			}
			catch (Exception)
			{
				return ReturnType.Failure;
			}
		}

		/// <summary>
		/// Copies dimensioning results back into request parameters for every descendant, parents
		/// first, skipping reduction, mechanics and motion units but still visiting their sons. A
		/// dimensioned unit gets ReqTypeDes from its catalog TypeDesignation and ReqSelection from
		/// its stored DimState result; motors also get ReqPU from the catalog or an empty string.
		/// An undimensioned unit gets an empty ReqTypeDes and ReqSelection "0". There is no catch
		/// here, so a missing Catalog or Result group throws to the caller.
		/// </summary>
		internal ReturnType SetRequestParams(Unit fatherUnit)
		{

			UnitResult tmpUnit;

			ResItem tmpItem;

			string[,] parameterValue;

			foreach (Unit unitRef in fatherUnit.Sons.AllValues)
			{
				if (unitRef.TypeOfUnit.UnitTypeName != NodeType.Reduction
						 && unitRef.TypeOfUnit.UnitTypeName != NodeType.Mechanics
						 && unitRef.TypeOfUnit.UnitTypeName != NodeType.Motion)
				{
					if (unitRef.DimState != State.NotDimensioned)
					{
						tmpUnit = (UnitResult)unitRef.UnitResultCol["Catalog"];

						tmpItem = (ResItem)tmpUnit.Items["TypeDesignation"];

						parameterValue = new string[1, 1];

						parameterValue[0, 0] = tmpItem.Value;

						unitRef.SetParamValue(this, "ReqTypeDes", parameterValue, false);

						tmpUnit = (UnitResult)unitRef.UnitResultCol["Result"];

						tmpItem = (ResItem)tmpUnit.Items["DimState"];

						parameterValue = null;

						parameterValue = new string[1, 1];

						// The stored DimState text is turned into the value ReqSelection expects
						// through Module.GetDimensionValue.
						parameterValue[0, 0] = Module.GetDimensionValue(tmpItem.Value);

						unitRef.SetParamValue(this, "ReqSelection", parameterValue, false);

						if (unitRef.TypeOfUnit.UnitTypeName == NodeType.Motor)
						{
							tmpUnit = (UnitResult)unitRef.UnitResultCol["Catalog"];

							tmpItem = (ResItem)tmpUnit.Items["PU"];

							parameterValue = null;

							parameterValue = new string[1, 1];

							if (tmpItem != null)
							{
								parameterValue[0, 0] = tmpItem.Value;

								unitRef.SetParamValue(this, "ReqPU", parameterValue, false);
							}
							else
							{
								parameterValue[0, 0] = "";

								unitRef.SetParamValue(this, "ReqPU", parameterValue, false);
							}
						}
					}
					else
					{
						parameterValue = new string[1, 1];

						parameterValue[0, 0] = string.Empty;

						unitRef.SetParamValue(this, "ReqTypeDes", parameterValue, false);

						parameterValue = null;

						parameterValue = new string[1, 1];

						parameterValue[0, 0] = "0";

						unitRef.SetParamValue(this, "ReqSelection", parameterValue, false);

						if (unitRef.TypeOfUnit.UnitTypeName == NodeType.Motor)
						{
							parameterValue = null;

							parameterValue = new string[1, 1];

							parameterValue[0, 0] = string.Empty;

							unitRef.SetParamValue(this, "ReqPU", parameterValue, false);
						}
					}
				}
				SetRequestParams(unitRef);
			}

			return ReturnType.No_Error;
		}

		/// <summary>
		/// Sends one unit parameter to the design side, if it should be sent. The matrices
		/// SegmentData, LoadProfile and LoadCycle are flattened row by row into one string vector;
		/// REQ, LOAD and REQUEST values are sent as a single value; CATALOG values are sent only
		/// for motors whose required type matches the parameter's prefix. Every other parameter is
		/// skipped with No_Error, and a parameter missing from the type definition fails into
		/// Failure.
		/// </summary>
		private ReturnType SetConfData(Unit tUnit, UnitParam tmpUnitParam)
		{
			ProdParam tmpParam = null;

			UnitParam curUnitParam;

			long nrCols, nrRows;

			string[] inParamArray = null;

			string[] valueArray = null;

			int i;

			int index;

			DRAVEVIO.MCSize.Globals.FloatPoint tempPoint;

			Unit invUnit;

			try
			{
				//** step 1, check if parameter is in solution space and should be set on conf side. **//
				if ((tUnit.TypeOfUnit.Parameters[tmpUnitParam.Name] as ProdParam).ParamType == ParameterType.Matrix)
				{
					if (tmpUnitParam.Name.Equals("SegmentData") || tmpUnitParam.Name.Equals("LoadProfile") || tmpUnitParam.Name.Equals("LoadCycle"))
					{
						tmpParam = (ProdParam)tUnit.TypeOfUnit.Parameters[tmpUnitParam.Name];

						// The column count comes from the number of items in the parameter
						// definition, and the vector holds columns times rows strings.
						nrCols = tmpParam.Items.Count;



						if (tmpUnitParam.Name.Equals("LoadProfile"))
						{
							// LoadProfile rows carry one more value than the definition lists,
							// which makes room for the inverter's ConfID next to its Guiid.
							++nrCols;
						}

						curUnitParam = (UnitParam)tUnit.UnitParamsCol[tmpUnitParam.Name];

						nrRows = curUnitParam.Items.Count;

						i = 0;

						inParamArray = new string[nrCols * nrRows];

						//** packing matrix into an vector for COM-communctaion **//
						if (tmpUnitParam.Name.Equals("SegmentData"))
						{
							// Each row is written in the order TypeOfCurve as an integer, Time,
							// Speed, Distance, SegmentType, AccelDecl, with each value written
							// only when the column count reaches it. With 6 columns and 2 rows the
							// vector holds 12 strings, and the curve index comes first in each
							// row.
							foreach (UnitParamItem matrPar in curUnitParam.Items)
							{
								if (nrCols > 1)
								{
									index = (int)matrPar.TypeOfCurve;

									inParamArray[i] = index.ToString();

									i++;
								}

								if (nrCols > 2)
								{
									inParamArray[i] = matrPar.Time.ToString();

									i++;
								}

								if (nrCols > 3)
								{
									inParamArray[i] = matrPar.Speed.ToString();

									i++;
								}

								if (nrCols > 4)
								{
									inParamArray[i] = matrPar.Distance.ToString();

									i++;
								}

								if (nrCols >= 5)
								{
									inParamArray[i] = matrPar.SegmentType;

									i++;
								}

								if (nrCols >= 6)
								{
									inParamArray[i] = matrPar.AccelDecl.ToString();

									i++;
								}
							}
						}
						else if (tmpUnitParam.Name.Equals("LoadProfile"))
						{
							foreach (SupplyParamItem matrPar in curUnitParam.Items)
							{
								// Each row sends the inverter's Guiid, its design-side ConfID, the
								// cycle time and the phase shift, so every referenced inverter
								// must exist and be synchronized.
								invUnit = (Unit)this.AllUnits[matrPar.InvID];

								inParamArray[i] = matrPar.InvID;
								i++;

								inParamArray[i] = invUnit.ConfID;
								i++;

								inParamArray[i] = matrPar.CycleTime.ToString();
								i++;

								inParamArray[i] = matrPar.PhaseShift.ToString();
								i++;
							}
						}
						else if (tmpUnitParam.Name.Equals("LoadCycle"))
						{
							i = 0;

							for (int j = 0; j < curUnitParam.Items.Count; j++)
							{
								tempPoint = (FloatPoint)curUnitParam.Items[j];

								inParamArray[i] = tempPoint.X.ToString();
								i++;

								inParamArray[i] = tempPoint.Y.ToString();
								i++;
							}
						}

						if (ConfigDesignInterface.SetUnitParValue(tUnit.ConfID, tmpUnitParam.Name, inParamArray) != ReturnType.No_Error)
						{
							return ReturnType.Failure;
						}

						return ReturnType.No_Error;
					}
				}

				if (tmpUnitParam.Category == "REQ" || tmpUnitParam.Category == "LOAD" || tmpUnitParam.Category == "REQUEST")
				{
					valueArray = new string[1];

					valueArray[0] = tmpUnitParam.Value;

					if (ConfigDesignInterface.SetUnitParValue(tUnit.ConfID, tmpUnitParam.Name, valueArray) != ReturnType.No_Error)
					{
						return ReturnType.Failure;
					}

					return ReturnType.No_Error;
				}


				if (tmpUnitParam.Category == "CATALOG")
				{
					if (tUnit.TypeOfUnit.UnitTypeName == NodeType.Motor)
					{
						valueArray = new string[1];

						valueArray[0] = tmpUnitParam.Value;

						//**Standard**//
						if (((UnitParam)tUnit.UnitParamsCol["RequiredType"]).Value == "3" && tmpUnitParam.Name.StartsWith("Std"))
						{
							if (ConfigDesignInterface.SetUnitParValue(tUnit.ConfID, tmpUnitParam.Name, valueArray) != ReturnType.No_Error)
							{
								return ReturnType.Failure;
							}

							return ReturnType.No_Error;
						}

						//**Servo**//
						if (((UnitParam)tUnit.UnitParamsCol["RequiredType"]).Value == "2" && tmpUnitParam.Name.StartsWith("Servo"))
						{
							if (ConfigDesignInterface.SetUnitParValue(tUnit.ConfID, tmpUnitParam.Name, valueArray) != ReturnType.No_Error)
							{
								return ReturnType.Failure;
							}
							return ReturnType.No_Error;
						}
					}
				}

				return ReturnType.No_Error;
			}
			catch (Exception)
			{
				return ReturnType.Failure;
			}
		}

		/// <summary>
		/// Pushes the inputs for a dimensioning run to the design side: global REQ and LOAD values
		/// first, then the transformer's state and parameters, then, for DMM and MCSD, each supply
		/// and each inverter below it, or directly below the transformer. "all" sends every
		/// parameter. Otherwise, because &amp;&amp; binds tighter than ||, a parameter is sent when
		/// its unit is not dimensioned or manual and the action is "subtree", and REQUEST
		/// parameters are always sent.
		/// </summary>
		internal ReturnType SetConfInputParams(string action, string unitID, string location)
		{
			Unit slUnit = null;

			Unit main = null;

			string[,] retVal = null;

			System.Collections.DictionaryEntry orga;

			string[] value = null;

			try
			{
				// slUnit is the selected unit, null for an unknown ID, and is compared by
				// reference below to find it in the tree.
				slUnit = AllUnits[unitID] as Unit;

				value = new string[1];


				//** Determine global data **//
				foreach (UnitParam upar in GlobalUnit.UnitParamsCol.AllValues)
				{
					if (upar.Category == "REQ" || upar.Category == "LOAD")
					{
						// Global values go over as doubles, so a non-numeric REQ or LOAD value
						// throws and the call ends with Failure.
						if (this.ConfigDesignInterface.SetGlobalParValue(upar.Name, System.Convert.ToDouble(upar.Value)) != ReturnType.No_Error)
						{
							return ReturnType.Failure;
						}
					}
				}

				// The first son of the global unit is taken to be the transformer.
				orga = this.GlobalUnit.Sons[0];

				main = (Unit)orga.Value;

				value[0] = main.DimState.ToString();

				this.ConfigDesignInterface.SetUnitParValue(main.ConfID, "DimState", value);

				foreach (UnitParam unitParam in main.UnitParamsCol.AllValues)
				{
					if (action == "all")
					{
						this.SetConfData(main, unitParam);
					}
					else if ((main.DimState == State.NotDimensioned || main.DimState == State.Manual) && action == "subtree" || unitParam.Category == "REQUEST")
					{
						this.SetConfData(main, unitParam);
					}
				}//end param loop

				if (ProdType == ProductType.DMM || ProdType == ProductType.MCSD)
				{
					foreach (Unit tmpUnit in main.Sons.AllValues)
					{
						if (tmpUnit.TypeOfUnit.UnitTypeName == NodeType.Supply)
						{
							// A supply is sent when everything is sent, when it is not MCSize, or
							// when the call comes from the selection list.
							if (action == "all" || tmpUnit.DimState != State.MCSize || location.Equals("list"))
							{
								value[0] = tmpUnit.DimState.ToString();

								this.ConfigDesignInterface.SetUnitParValue(tmpUnit.ConfID, "DimState", value);

								foreach (UnitParam unitPar in tmpUnit.UnitParamsCol.AllValues)
								{
									if (action == "all")
									{
										this.SetConfData(tmpUnit, unitPar);
									}
									else if ((tmpUnit.DimState == State.NotDimensioned || tmpUnit.DimState == State.Manual) && action == "subtree" || unitPar.Category == "REQUEST")
									{
										this.SetConfData(tmpUnit, unitPar);
									}
									else if ((tmpUnit.DimState == State.NotDimensioned || tmpUnit.DimState == State.Manual) && action == "partial")
									{
										this.SetConfData(tmpUnit, unitPar);
									}
									else if (action == "subtree" && location != "list" && tmpUnit.Equals(slUnit))
									{
										//** everything down the selected unit initialized with zero and notdim**//
										retVal = new string[1, 1];

										retVal[0, 0] = string.Empty;

										tmpUnit.SetParamValue(this, "ReqTypeDes", retVal, false);

										retVal[0, 0] = "0";

										tmpUnit.SetParamValue(this, "ReqSelection", retVal, false);

										this.SetConfData(tmpUnit, unitPar);
									}
									else if (action == "subtree" && location == "list" && tmpUnit.Equals(slUnit))
									{
										this.SetConfData(tmpUnit, unitPar);
									}
								}//end param loop
							}

							// Inverters under a supply are handled whether or not the supply
							// itself was sent.
							foreach (Unit inverter in tmpUnit.Sons.AllValues)
							{
								this.setInverterParams(action, inverter, location, slUnit);
							}//end foreach

							continue;
						}
						else//any other than supply
						{
							if (tmpUnit.TypeOfUnit.UnitTypeName == NodeType.Inverter)
							{
								this.setInverterParams(action, tmpUnit, location, slUnit);
							}
						}
					}//end foreach
				}//end if  


				return ReturnType.No_Error;
			}
			catch (Exception)
			{
				return ReturnType.Failure;
			}
		}

		/// <summary>
		/// Sends an inverter's state and parameters and then those of the chain below it, using the
		/// same rules as SetConfInputParams. Following the tree that InitDefaults and InsertUnits
		/// build, slaveUnit is the motor, subMotor the reduction, mechanicsUnit the mechanics unit
		/// and motionUnit the motion unit.
		/// </summary>
		internal ReturnType setInverterParams(string action, Unit inUnit, string location, Unit tmpUnit)
		{
			string[,] retVal = null;

			string[] value = null;
			value = new string[1];

			// The inverter itself is sent when everything is sent or it is not MCSize.
			if (action.Equals("all") || inUnit.DimState != State.MCSize || action.Equals("list"))
			{
				value[0] = inUnit.DimState.ToString();

				this.ConfigDesignInterface.SetUnitParValue(inUnit.ConfID, "DimState", value);

				foreach (UnitParam unitPar in inUnit.UnitParamsCol.AllValues)
				{
					if (action == "all")
					{
						this.SetConfData(inUnit, unitPar);
					}
					else if ((inUnit.DimState == State.NotDimensioned || inUnit.DimState == State.Manual) && action == "subtree" || unitPar.Category == "REQUEST")
					{
						this.SetConfData(inUnit, unitPar);
					}
					else if (action == "subtree" && location != "list" && inUnit.Equals(tmpUnit))
					{
						//** everything down the selected unit initialized with zero and notdim**//
						retVal = new string[1, 1];

						retVal[0, 0] = string.Empty;

						inUnit.SetParamValue(this, "ReqTypeDes", retVal, false);

						retVal[0, 0] = "0";

						inUnit.SetParamValue(this, "ReqSelection", retVal, false);

						this.SetConfData(inUnit, unitPar);
					}
					else if (action == "subtree" && location == "list" && inUnit.Equals(tmpUnit))
					{
						this.SetConfData(inUnit, unitPar);
					}
				}//end param loop
			}

			foreach (Unit slaveUnit in inUnit.Sons.AllValues)
			{
				// The two DimState clauses together cover every state, so every motor under the
				// inverter is sent.
				if (action.Equals("all") || slaveUnit.DimState != State.MCSize || action.Equals("list") || slaveUnit.DimState == State.MCSize)
				{
					value[0] = slaveUnit.DimState.ToString();

					this.ConfigDesignInterface.SetUnitParValue(slaveUnit.ConfID, "DimState", value);

					foreach (UnitParam unitPar in slaveUnit.UnitParamsCol.AllValues)
					{
						if (action == "all")
						{
							this.SetConfData(slaveUnit, unitPar);
						}
						else if ((slaveUnit.DimState == State.NotDimensioned || slaveUnit.DimState == State.Manual) && action == "subtree" || unitPar.Category == "REQUEST")
						{
							this.SetConfData(slaveUnit, unitPar);
						}
						else if (action == "subtree" && location != "list" && slaveUnit.Equals(tmpUnit))
						{
							//** everything down the selected unit initialized with zero and notdim**//
							retVal = new string[1, 1];

							retVal[0, 0] = string.Empty;

							slaveUnit.SetParamValue(this, "ReqTypeDes", retVal, false);

							retVal[0, 0] = "0";

							slaveUnit.SetParamValue(this, "ReqSelection", retVal, false);

							this.SetConfData(slaveUnit, unitPar);
						}
						else if (action == "subtree" && location == "list" && slaveUnit.Equals(tmpUnit))
						{
							this.SetConfData(slaveUnit, unitPar);
						}
					}//end param loop
				}

				#region motion unit

				foreach (Unit subMotor in slaveUnit.Sons.AllValues)
				{
					// Units below the motor are sent only for "all" or when not MCSize, and a
					// selected one gets all of its parameters in "subtree".
					if (action.Equals("all") || subMotor.DimState != State.MCSize)
					{
						value[0] = subMotor.DimState.ToString();

						this.ConfigDesignInterface.SetUnitParValue(subMotor.ConfID, "DimState", value);

						foreach (UnitParam unitPar in subMotor.UnitParamsCol.AllValues)
						{
							if (action == "all")
							{
								this.SetConfData(subMotor, unitPar);
							}
							else if ((subMotor.DimState == State.NotDimensioned || subMotor.DimState == State.Manual) && action == "subtree" || unitPar.Category == "REQUEST")
							{
								this.SetConfData(subMotor, unitPar);
							}
							else if (action == "subtree" && subMotor.Equals(tmpUnit))
							{
								this.SetConfData(subMotor, unitPar);
							}
						}//end param loop
					}

					foreach (Unit mechanicsUnit in subMotor.Sons.AllValues)
					{
						if (action.Equals("all") || mechanicsUnit.DimState != State.MCSize)
						{
							value = null;
							value = new string[1];
							value[0] = mechanicsUnit.DimState.ToString();

							this.ConfigDesignInterface.SetUnitParValue(mechanicsUnit.ConfID, "DimState", value);

							foreach (UnitParam unitPar in mechanicsUnit.UnitParamsCol.AllValues)
							{
								if (action == "all")
								{
									this.SetConfData(mechanicsUnit, unitPar);
								}
								else if ((mechanicsUnit.DimState == State.NotDimensioned || mechanicsUnit.DimState == State.Manual) && action == "subtree" || unitPar.Category == "REQUEST")
								{
									this.SetConfData(mechanicsUnit, unitPar);
								}
								else if (action == "subtree" && mechanicsUnit.Equals(tmpUnit))
								{
									this.SetConfData(mechanicsUnit, unitPar);
								}
							}//end param loop
						}

						foreach (Unit motionUnit in mechanicsUnit.Sons.AllValues)
						{
							if (action.Equals("all") || motionUnit.DimState != State.MCSize)
							{
								value = null;
								value = new string[1];
								value[0] = motionUnit.DimState.ToString();

								this.ConfigDesignInterface.SetUnitParValue(motionUnit.ConfID, "DimState", value);

								foreach (UnitParam unitPar in motionUnit.UnitParamsCol.AllValues)
								{
									if (action == "all")
									{
										this.SetConfData(motionUnit, unitPar);
									}
									else if ((motionUnit.DimState == State.NotDimensioned || motionUnit.DimState == State.Manual) && action == "subtree" || unitPar.Category == "REQUEST")
									{
										this.SetConfData(motionUnit, unitPar);
									}
									else if (action == "subtree" && motionUnit.Equals(tmpUnit))
									{
										this.SetConfData(motionUnit, unitPar);
									}
								}//end param loop
							}
						}//end foreach
					}//end foreach
				}//end foreach

				#endregion
			}//end foreach 

			return ReturnType.No_Error;
		}


		//*** dimension methods ***//

		internal ReturnType DimensionUnit(string unitID)
		{
			Unit tmpUnit = null;

			string[,] retValues = null;

			try
			{
				tmpUnit = (Unit)this.AllUnits[unitID];

				if (this.ConfigDesignInterface.DoAction("DimUnit", "", tmpUnit.ConfID, ref retValues) != ReturnType.No_Error)
				{
					return ReturnType.Failure;
				}

				return ReturnType.No_Error;
			}
			catch (Exception)
			{
				return ReturnType.Failure;
			}

		}

		/// <summary>
		/// Asks the design side for a partial dimensioning of the unit's counterpart.
		/// </summary>
		internal ReturnType PartialDimension(string unitID)
		{
			Unit tmpUnit = null;

			string[,] retValues = null;

			try
			{
				tmpUnit = (Unit)this.AllUnits[unitID];

				if (this.ConfigDesignInterface.DoAction("PartialDimUnit", "", tmpUnit.ConfID, ref retValues) != ReturnType.No_Error)
				{
					return ReturnType.Failure;
				}

				return ReturnType.No_Error;
			}
			catch (Exception)
			{
				return ReturnType.Failure;
			}
		}

		/// <summary>
		/// Reads the design side's error messages and files each under the units it names. A
		/// message is "id;text", and the text after the first ';' goes to every unit whose ConfID
		/// equals the id; "C12;Too hot" adds "Too hot" to units with ConfID "C12". A message that
		/// starts with ';' leaves the id empty, so the text goes to the global unit and to every
		/// unit whose ConfID is still empty.
		/// </summary>
		private ReturnType GetConfErrors(string unitID)
		{
			string[] retVal = null;

			int ind;

			string value;

			string paramID = "";

			try
			{
				if (this.ConfigDesignInterface.GetErrors(ref retVal) != ReturnType.No_Error)
				{
					return ReturnType.Failure;
				}

				Unit unit = (Unit)this.AllUnits[unitID];

				if (retVal != null && retVal.Length > 0)
				{
					for (int i = 0; i < retVal.GetLength(0); i++)
					{
						value = retVal[i];

						ind = value.IndexOf(";");

						if (ind > 0)
						{
							paramID = value.Substring(0, ind);
						}

						if (paramID == "")
						{
							GlobalUnit.DimErrors.Add(value.Substring(ind + 1));
						}
						foreach (Unit unitRef in this.AllUnits.AllValues)
						{
							if (unitRef.ConfID == paramID)
							{
								unitRef.DimErrors.Add(value.Substring(ind + 1, value.Length - ind - 1));
							}
						}//end foreach
					}//end for
				}
				return ReturnType.No_Error;
			}
			catch (Exception)
			{
				return ReturnType.Failure;
			}
		}

		/// <summary>
		/// main method for dimensioning from which all other dim methods are called
		/// </summary>
		internal ReturnType Dimension(string dimAction, string unitID)
		{
			try
			{
				Unit tmpUnit = (Unit)this.AllUnits[unitID];

				if (tmpUnit == null)
				{
					return ReturnType.Failure;
				}

				bool dimensioned = false;

				// Synchronizing only runs once the errors are cleared, and both must succeed
				// before any input is pushed.
				if (ClearSonsDimErrors(unitID) == ReturnType.No_Error && SynchronizeUnits(dimAction, unitID) == ReturnType.No_Error)
				{
					//at this point method should know which units exists, but not conf id's

					SetRequestParams(this.GlobalUnit);

					bool inputSet;

					switch (dimAction)
					{
						case "all":

							inputSet = SetConfInputParams(dimAction, unitID, "") == ReturnType.No_Error;

							break;

						case "subtree":

						case "recalc":

						case "partial":

							inputSet = SetConfInputParams("subtree", unitID, "") == ReturnType.No_Error;

							break;

						default:

							inputSet = false;

							break;
					}

					if (inputSet)
					{
						if (dimAction.Equals("partial"))
						{
							dimensioned = tmpUnit.DimState == State.MCSize || PartialDimension(unitID) == ReturnType.No_Error;
						}
						else if (DimensionUnit(unitID) != ReturnType.No_Error)
						{
							GetConfErrors(unitID);
						}
						//get results
						else if (this.GetConfUnitResults((this.AllUnits[unitID] as Unit).Father.Guiid) == ReturnType.No_Error)
						{
							SetRequestParams(this.GlobalUnit);

							dimensioned = true;
						}
					}
				}

				// The progress display is closed on every path except an exception.
				ConfigProjInterface.PIRaiseAction("progress", "ready", "");

				if (dimensioned)
				{
					return ReturnType.No_Error;
				}

				tmpUnit.DimState = State.NotDimensioned;

				return ReturnType.Failure;
			}
			catch (Exception)
			{
				return ReturnType.Failure;
			}
		}//end function dimension

		//**** harmonic simulator ****//
		internal ReturnType DoHarmonics(string action, string subAction, string id, ref string[,] retValues)
		{
			Unit subUnit = null;
			char ss;
			ReturnType res = ReturnType.No_Error;
			subUnit = (Unit)AllUnits[id];

			if (subUnit == null)
			{
				Module.SetLastErrorTxt(Utility.GetNodeType(id) + "unit not found", ErrorType.Failure);
				return ReturnType.Unit_Not_Found;
			}
			if (subUnit.DimState == State.NotDimensioned)
			{
				if (!(action.ToLower().Equals("harmonics")
				&& (subAction.ToLower().Equals("getdefaults") || subAction.ToLower().Equals("simulate"))))
				{
					// Line feed appended to the error text.
					ss = (char)10;
					Module.SetLastErrorTxt("Unit is not dimensioned" + ss.ToString(), ErrorType.Normal);
					return ReturnType.Failure;
				}
			}

			if (subUnit.TypeOfUnit.UnitTypeName == NodeType.Transformer)
			{
				if (ProdType == ProductType.MCSD || ProdType == ProductType.DMM)
				{
					res = this.ConfigDesignInterface.DoAction(action, subAction, subUnit.ConfID, ref retValues);
				}
			}
			else if (subUnit.TypeOfUnit.UnitTypeName == NodeType.Inverter)
			{
				if (subUnit.ConfID != string.Empty)
				{
					res = this.ConfigDesignInterface.DoAction(action, subAction, subUnit.ConfID, ref retValues);
				}
			}
			else if (subUnit.TypeOfUnit.UnitTypeName == NodeType.Motor)
			{
				if (subUnit.Father.ConfID != string.Empty)
				{
					res = this.ConfigDesignInterface.DoAction(action, subAction, subUnit.Father.ConfID, ref retValues);
				}
			}
			else if (subUnit.TypeOfUnit.UnitTypeName == NodeType.Supply)
			{
				if (ProdType == ProductType.DMM)
				{
					res = this.ConfigDesignInterface.DoAction(action, subAction, subUnit.ConfID, ref retValues);
				}
			}
			ConfigProjInterface.PIRaiseAction("progress", "ready", "");
			return res;
		}


		//*** Methods for forming documentation ***/

		internal ReturnType GetComponentInfo(out string[,] retValues)
		{
			retValues = null;

			return ReturnType.No_Error;
		}

		/// <summary>
		/// Collects dimension errors: "all" from the global unit and every descendant, "subtree"
		/// from one unit and its descendants, "unit" from that unit alone. Errors fill a single row
		/// across columns, 1 by n; with none, or with an unknown action, the result is one empty
		/// cell.
		/// </summary>
		internal ReturnType GetDimErrors(string action, string id, out string[,] retValues)
		{
			Unit tmpUnit = null;

			ArrayList errorList = new System.Collections.ArrayList();

			if (action == "all")
			{
				tmpUnit = this.GlobalUnit;

				tmpUnit.GetUnitDimErrors(this, ref errorList);

				this.GetDimErrors_recursive(tmpUnit, ref errorList);
			}
			else if (action == "subtree")
			{
				tmpUnit = (Unit)this.AllUnits[id];

				tmpUnit.GetUnitDimErrors(this, ref errorList);

				this.GetDimErrors_recursive(tmpUnit, ref errorList);
			}
			else if (action == "unit")
			{
				tmpUnit = (Unit)this.AllUnits[id];

				tmpUnit.GetUnitDimErrors(this, ref errorList);
			}

			if (errorList.Count != 0)
			{
				retValues = new string[1, errorList.Count];

				for (int i = 0; i < errorList.Count; i++)
				{
					retValues[0, i] = errorList[i].ToString();
				}
			}
			else
			{
				retValues = new string[1, 1];
				retValues[0, 0] = "";
			}

			return ReturnType.No_Error;
		}

		/// <summary>
		/// Appends each descendant's errors in pre-order, parents before their sons.
		/// </summary>
		private void GetDimErrors_recursive(Unit fatherUnit, ref ArrayList errList)
		{
			if (fatherUnit != null)
			{
				foreach (Unit unitRef in fatherUnit.Sons.AllValues)
				{
					unitRef.GetUnitDimErrors(this, ref errList);

					GetDimErrors_recursive(unitRef, ref errList);
				}
			}
		}


		//*** other methods ***//

		internal ReturnType ConfirmInvalidateUnit(string guiid, string action)
		{
			Unit tmpUnit;

			string tmpString = string.Empty;

			char ss;

			string[,] newVal;

			string title = string.Empty;

			string msg = string.Empty;

			UnitParam tmpPar;

			UnitResult tmpRes;

			ResItem tmpItem;

			DialogResult dlgRes;

			Unit invTmp = null;

			bool isNotDim = false;

			if (guiid.Equals("GL0"))
			{
				tmpUnit = this.GlobalUnit;
			}
			else
			{
				tmpUnit = (Unit)this.AllUnits[guiid];
			}

			//** init unit changed? **//
			if (tmpUnit == null)
			{
				return ReturnType.Unit_Not_Found;
			}

			//** Invalidation needed? **//
			if (tmpUnit.DimScope == null || tmpUnit.DimScope == string.Empty)
			{
				if (tmpUnit.LoadScope == null || tmpUnit.LoadScope == string.Empty)
				{
					return ReturnType.No_Error;
				}
			}

			#region step

			// The climb stops at the first relevant ancestor that is dimensioned and clears
			// isNotDim; isNotDim stays true only if every relevant ancestor is undimensioned. For
			// example, an MS6 whose MO4 is undimensioned but whose IN3 is MCSize ends with
			// isNotDim false, so the dialog path continues.
			if (tmpUnit.TypeOfUnit.UnitTypeName == NodeType.Reduction)
			{
				//Check if father unit is dimensioned and invalidate motion/mechanics
				invTmp = tmpUnit.Father;
				while (invTmp != null)
				{
					if (invTmp.TypeOfUnit.UnitTypeName != NodeType.Global)
					{
						if (invTmp.DimState == State.NotDimensioned)
						{
							isNotDim = true;
						}
						else
						{
							isNotDim = false;

							break;
						}
					}
					invTmp = invTmp.Father;
				}
			}
			else if (tmpUnit.TypeOfUnit.UnitTypeName == NodeType.Mechanics)
			{
				//Check if father unit is dimensioned and invalidate motion/mechanics
				invTmp = tmpUnit.Father;

				// Mechanics units skip the global unit and reductions when looking for a
				// dimensioned ancestor.
				while (invTmp != null)
				{
					if (invTmp.TypeOfUnit.UnitTypeName != NodeType.Global
						 && invTmp.TypeOfUnit.UnitTypeName != NodeType.Reduction)
					{
						if (invTmp.DimState == State.NotDimensioned)
						{
							isNotDim = true;
						}
						else
						{
							isNotDim = false;

							break;
						}

						invTmp = invTmp.Father;
					}
					else
					{
						invTmp = invTmp.Father;
					}
				}
			}
			else if (tmpUnit.TypeOfUnit.UnitTypeName == NodeType.Motion)
			{
				//Check if father unit is dimensioned and invalidate motion/mechanics
				invTmp = tmpUnit.Father;

				// Motion units also skip mechanics units, so the first unit checked is the motor.
				while (invTmp != null)
				{
					if (invTmp.TypeOfUnit.UnitTypeName != NodeType.Global
						 && invTmp.TypeOfUnit.UnitTypeName != NodeType.Reduction
						 && invTmp.TypeOfUnit.UnitTypeName != NodeType.Mechanics)
					{
						if (invTmp.DimState == State.NotDimensioned)
						{
							isNotDim = true;
						}
						else
						{
							isNotDim = false;

							break;
						}

						invTmp = invTmp.Father;
					}
					else
					{
						invTmp = invTmp.Father;
					}
				}
			}

			if (isNotDim)
			{
				return ReturnType.No_Error;
			}

			#endregion

			//** Check if initial dimensioning or called from Dimension Request. **//
			if (action == "DimAll")
			{
				newVal = new string[1, 1];
				newVal[0, 0] = "0";

				tmpUnit.SetParamValue(this, "ReqSelection", newVal, false);

				tmpUnit.KeepUnit(this, "NoRecalc");

				return ReturnType.No_Error;
			}

			ss = (char)13;

			tmpString = "You have changed load values and you have not"
							+ ss + "dimensioned your unit. The dimensioning may no more" + ss
							+ "be valid, but you can choose Yes to keep the same unit"
							+ ss + "with new load values."
							+ ss + "Do you want to keep the same unit when new load values are saved?";

			msg = "Dimensioning results of this unit will no longer be valid. Connected" + ss + "units may also be affected. Do you want to continue?";

			if (tmpUnit.TypeOfUnit.UnitTypeName == NodeType.Global)
			{
				tmpString = msg;

				title = "Global data changed";
			}
			else
			{
				// The dialog title uses the unit's Name unless it is empty or a placeholder, then
				// the catalog type designation of a dimensioned unit; without a Name parameter the
				// title stays empty.
				tmpPar = (UnitParam)tmpUnit.UnitParamsCol["Name"];
				if (tmpPar != null)
				{
					if (tmpPar.Value.Equals("[transformer]") == false
							&& tmpPar.Value.Equals("[drive]") == false
							&& tmpPar.Value.Equals("[motor]") == false
							&& tmpPar.Value != string.Empty)
					{
						title = "Input data changed on " + tmpUnit.TypeOfUnit.UnitTypeName + ": " + tmpPar.Value;
					}
					else if (tmpUnit.DimState != State.NotDimensioned)
					{
						tmpRes = (UnitResult)Module.GetObjectInCol("Catalog", tmpUnit.UnitResultCol);

						tmpItem = (ResItem)tmpRes.Items["TypeDesignation"];

						if (tmpItem != null)
						{
							title = "Input data changed on " + tmpUnit.TypeOfUnit.UnitTypeName + ": " + tmpItem.Value;
						}
						else
						{
							title = "Input data changed";
						}
					}
					else
					{
						title = "Input data changed";
					}
				}
			}
			// An undimensioned unit has no results to lose, so it keeps its values without a
			// dialog.
			if (tmpUnit.DimState == State.NotDimensioned)
			{
				tmpUnit.KeepUnit(this, "NoRecalc");

				return ReturnType.No_Error;
			}
			// Global changes get OK and Cancel with the general warning; reduction, mechanics and
			// motion use their own text, with OK treated as Yes; a transformer frequency change
			// gets its own text; every other unit gets Yes, No and Cancel.
			if (tmpUnit.TypeOfUnit.UnitTypeName == NodeType.Global)
			{
				dlgRes = ConfigProjInterface.PIShowMsgBox(tmpString, title, System.Windows.Forms.MessageBoxButtons.OKCancel, ErrorType.Warning);
			}
			else if (tmpUnit.TypeOfUnit.UnitTypeName == NodeType.Mechanics
							|| tmpUnit.TypeOfUnit.UnitTypeName == NodeType.Motion
							|| tmpUnit.TypeOfUnit.UnitTypeName == NodeType.Reduction)
			{
				tmpString = "You have changed load values and which will undimension the dimensioned units" + ss + "Do you want to continue or not?";
				title = "Input data changed on " + tmpUnit.TypeOfUnit.UnitTypeName;

				dlgRes = ConfigProjInterface.PIShowMsgBox(tmpString, title, System.Windows.Forms.MessageBoxButtons.OKCancel, ErrorType.Warning);
				if (dlgRes == DialogResult.OK)
				{
					dlgRes = DialogResult.Yes;
				}
			}
			else if (tmpUnit.TypeOfUnit.UnitTypeName == NodeType.Transformer && tmpUnit.ParName.Equals("Frequency"))
			{
				tmpString = "You have changed frequency value. The dimensioning will no more" + ss + "be valid. Do you want to continue with the new values?";

				dlgRes = ConfigProjInterface.PIShowMsgBox(tmpString, title, System.Windows.Forms.MessageBoxButtons.OKCancel, ErrorType.Warning);
			}
			else
			{
				dlgRes = ConfigProjInterface.PIShowMsgBox(tmpString, title, System.Windows.Forms.MessageBoxButtons.YesNoCancel, ErrorType.Warning);
			}

			// Yes keeps the unit for recalculation and returns Dim_All; Cancel restores the unit
			// and returns Failure; No resets ReqSelection to "0" and keeps values without
			// recalculation; OK or Ignore keep values without recalculation.
			if (dlgRes == System.Windows.Forms.DialogResult.Yes)
			{
				tmpUnit.KeepUnit(this, "Recalc");

				return ReturnType.Dim_All;
			}
			else if (dlgRes == System.Windows.Forms.DialogResult.Cancel)
			{
				tmpUnit.RestoreUnit(this);

				return ReturnType.Failure;
			}

			else if (dlgRes == System.Windows.Forms.DialogResult.No)
			{
				tmpPar = null;

				tmpPar = (UnitParam)tmpUnit.UnitParamsCol["ReqSelection"];

				if (tmpPar != null)
				{
					tmpPar.Value = "0";
				}

				tmpUnit.KeepUnit(this, "NoRecalc");

				return ReturnType.No_Error;
			}

			else if (dlgRes == System.Windows.Forms.DialogResult.OK || dlgRes == System.Windows.Forms.DialogResult.Ignore)
			{
				tmpUnit.KeepUnit(this, "NoRecalc");

				return ReturnType.No_Error;
			}

			return ReturnType.No_Error;
		}

		/// <summary>
		/// Fetches design-side debug text for a dimensioned unit in a DMM or MCSD project;
		/// otherwise the array stays null with No_Error, and an unknown unit gives Failure.
		/// </summary>
		internal ReturnType GetDebug(string guiid, out string[,] debugArray)
		{
			Unit tmpUnit = null;

			ReturnType retVal = ReturnType.No_Error;

			debugArray = null;

			tmpUnit = (Unit)this.AllUnits[guiid];

			if (tmpUnit == null)
			{
				return ReturnType.Failure;
			}
			if (tmpUnit.DimState != State.NotDimensioned)
			{
				if (ProdType == ProductType.DMM || ProdType == ProductType.MCSD)
				{
					retVal = this.ConfigDesignInterface.GetUnitResult(tmpUnit.ConfID, "DebugText", ref debugArray);
				}
			}

			return retVal;
		}

		/// <summary>
		/// Forwards a design-side status event to the progress display.
		/// </summary>
		internal void DIStatus(string eventName, string values)
		{
			ConfigProjInterface.PIRaiseAction("progress", eventName, values);
		}

		/// <summary>
		/// Returns the Guiid of the unit's first son, or an empty string when the unit is unknown
		/// or has no sons, where the index access throws into the catch.
		/// </summary>
		internal string GetChildID(string fatherID)
		{
			Unit tmpFatherUnit = null;

			Unit retUnit = null;

			try
			{
				tmpFatherUnit = (Unit)AllUnits[fatherID];
				if (tmpFatherUnit != null)
				{
					DictionaryEntry tmp = tmpFatherUnit.Sons[0];

					retUnit = (Unit)tmp.Value;

					if (retUnit != null)
					{
						return retUnit.Guiid;
					}
				}
				return string.Empty;
			}
			catch (Exception)
			{
				return "";
			}
		}

		/// <summary>
		/// Returns the father's Guiid, or an empty string for an unknown unit or one without a
		/// father.
		/// </summary>
		internal string GetFatherId(string childId)
		{
			Unit child = null;
			string retVal = "";
			try
			{
				child = (Unit)AllUnits[childId];
				if (child != null)
				{
					if (child.Father != null)
					{
						retVal = child.Father.Guiid;
					}
				}
				return retVal;
			}
			catch (Exception)
			{
				return "";
			}
		}

		/// <summary>
		/// Returns the Guiid of the father's last son, the one most recently added. An unknown
		/// father or one without sons throws to the caller, since there is no catch.
		/// </summary>
		internal string GetRecentId(string fatherId)
		{
			Unit father = null;

			int count = 0;

			father = (Unit)AllUnits[fatherId];

			count = father.Sons.Count;

			father = (Unit)father.Sons[count - 1].Value;

			return father.Guiid;
		}

		/// <summary>
		/// Builds display tables from one result group of a unit. "Catalog" lists every item except
		/// the identity items TypeDesignation, Catno, Family, FrameMaterial and PU as label, value,
		/// unit and name. "Result" lists all items as name, label, unit and value. "ResultGrid"
		/// builds fixed required, result and margin tables for motors, inverters and supplies. Any
		/// other group name leaves the array null with No_Error.
		/// </summary>
		internal ReturnType GetUnitGridResult(string unitID, string resName, out string[,] resValues)
		{
			resValues = null;

			UnitResult newUpar = null;

			Unit tmpUnit = null;

			UnitParam tmpPar = null;

			int i;

			bool retOK;

			object opar;

			ArrayList knames, rlabs, runits, conName;

			string par1, par2;

			DRAVEVIO.MCSize.Globals.MotorType motorType;

			bool flag;

			bool istrue;

			bool isSupply;

			string value;

			ArrayList tempVar, chkVal, totVal, tempVar_1;

			string clBrTemp, pdcVal;

			bool motorKind;

			string pdcVal1;

			int iterVal;

			string inpMode;

			DRAVEVIO.MCSize.Globals.InverterRequiredType inpModeType = DRAVEVIO.MCSize.Globals.InverterRequiredType.Converter;

			try
			{
				tmpUnit = (Unit)AllUnits[unitID];

				if (tmpUnit == null)
				{
					return ReturnType.Unit_Not_Found;
				}

				// In this method retOK is the SI flag from the global ParUnit parameter, "1"
				// meaning converted values.
				tmpPar = (UnitParam)GlobalUnit.UnitParamsCol["ParUnit"];

				if (tmpPar == null)
				{
					return ReturnType.Unit_Not_Found;
				}

				if (tmpPar.Value == "0")
				{
					retOK = false;
				}
				else if (tmpPar.Value == "1")
				{
					retOK = true;
				}
				else
				{
					Module.SetLastErrorTxt("Unrecognized unit found", ErrorType.Normal);

					return ReturnType.Unit_Not_Found;
				}

				newUpar = (UnitResult)Module.GetObjectInCol(resName, tmpUnit.UnitResultCol);

				if (newUpar == null)
				{
					Module.SetLastErrorTxt("No Result data found", ErrorType.Normal);

					return ReturnType.Unit_Not_Found;
				}
				switch (resName)
				{
					//******** CatPar or ResPar ********//  
					case "Catalog":

						knames = new ArrayList();

						conName = new ArrayList();

						rlabs = new ArrayList();

						runits = new ArrayList();

						// TypeDesignation, Catno, Family, FrameMaterial and PU are left out of the
						// catalog table.
						foreach (ResItem resRef in newUpar.Items.AllValues)
						{
							switch (resRef.ResName)
							{
								case "TypeDesignation":
								case "Catno":
								case "Family":
								case "FrameMaterial":
								case "PU":

									break;
								default:

									if (retOK)
									{
										conName.Add(Module.ConvLabel(resRef.Label));

										rlabs.Add(Module.ConvValue(resRef.Value, resRef.Unit, retOK, 0));
									}
									else
									{
										conName.Add(resRef.Label);

										rlabs.Add(resRef.Value);
									}
									runits.Add(resRef.Unit);

									knames.Add(resRef.ResName);

									break;
							}
						}

						resValues = new string[conName.Count, 4];

						i = 0;

						for (; i < conName.Count; i++)
						{
							resValues[i, 0] = conName[i].ToString();

							resValues[i, 1] = rlabs[i].ToString();

							resValues[i, 2] = runits[i].ToString();

							resValues[i, 3] = knames[i].ToString();
						}

						//****************** CatPar ******************//  
						break;

					//************ resPar ***********//  
					case "Result":

						// The Result table uses another column order than the Catalog table: name
						// first and value last.
						resValues = new string[newUpar.Items.Count, 4];

						i = 0;

						foreach (ResItem resItem in newUpar.Items.AllValues)
						{
							resValues[i, 0] = resItem.ResName;



							resValues[i, 2] = resItem.Unit;

							if (retOK)
							{
								resValues[i, 1] = Module.ConvLabel(resItem.Label);

								opar = Module.ConvValue(resItem.Value, resItem.Unit, retOK, "3");

								resValues[i, 3] = opar.ToString();
							}
							else
							{
								resValues[i, 1] = resItem.Label;

								resValues[i, 3] = resItem.Value;
							}
							i++;
						}

						break;

					//********* resGridPar ********//  
					case "ResultGrid":

						#region resultgrid part

						if (tmpUnit.TypeOfUnit.UnitTypeName == NodeType.Motor)
						{
							tempVar = new ArrayList();

							chkVal = new ArrayList();

							totVal = new ArrayList();

							tempVar_1 = new ArrayList();

							// Items are grouped by name fragments in stored order, and each group
							// must hold required, result and margin, in that order, at positions
							// 0, 1 and 2; fewer values throw into Failure. The "Tnrms" test is
							// separate from the chain that follows, so one item can join two
							// groups.
							foreach (ResItem resTmp in newUpar.Items.AllValues)
							{
								if (resTmp.ResName.IndexOf("Tnrms") >= 0)
								{
									if (retOK)
									{
										tempVar.Add(Module.ConvValue(resTmp.Value, resTmp.Unit, retOK, 1));
									}
									else
									{
										tempVar.Add(resTmp.Value);
									}
								}

								if (resTmp.ResName.IndexOf("Tnmin") >= 0)
								{
									if (retOK)
									{
										chkVal.Add(Module.ConvValue(resTmp.Value, resTmp.Unit, retOK, 1));
									}
									else
									{
										chkVal.Add(resTmp.Value);
									}
								}
								else if (resTmp.ResName.IndexOf("Pnrms") >= 0)
								{
									if (retOK)
									{
										totVal.Add(Module.ConvValue(resTmp.Value, resTmp.Unit, retOK, 1));
									}
									else
									{
										totVal.Add(resTmp.Value);
									}
								}
								else if (resTmp.ResName.IndexOf("Temp") >= 0)
								{
									if (retOK)
									{
										tempVar_1.Add(Module.ConvValue(resTmp.Value, resTmp.Unit, retOK, 1));
									}
									else
									{
										tempVar_1.Add(resTmp.Value);
									}
								}
							}

							// Motor types that start with MCIM get six rows with a temperature
							// margin row; every other type gets five rows and no temperature row.
							motorType = (MotorType)Enum.Parse(typeof(MotorType), (tmpUnit.UnitParamsCol["RequiredType"] as UnitParam).Value, true);

							motorKind = false;

							switch (motorType)
							{
								case MotorType.MCIMPlatform:
								case MotorType.MCIMStd:

								case MotorType.MCIMServo:

									resValues = new string[6, 4];

									motorKind = true;

									break;

								default:

									resValues = new string[5, 4];

									break;
							}

							i = 0;

							// For an MCIM motor the rows are the torque header, n rms, n tight,
							// the temperature margin, a Power header and prms; for other motors
							// the Power header moves up to row 3 and prms to row 4.
							for (; i < resValues.GetLength(0); i++)
							{
								switch (i)
								{
									case 0:

										if (retOK)
										{
											resValues[i, 0] = Module.ConvLabel("Torque[Nm]");
										}
										else
										{
											resValues[i, 0] = "Torque[Nm]";
										}

										resValues[i, 1] = "Required";

										resValues[i, 2] = "Result";

										resValues[i, 3] = "Margin";

										break;
									case 1:

										resValues[1, 0] = "n rms";

										resValues[i, 1] = Module.ConvDecimals(
											tempVar[0], 0).ToString();

										resValues[i, 2] = Module.ConvDecimals(
											tempVar[1], 0).ToString();

										resValues[i, 3] = Module.ConvDecimals(
											tempVar[2], 0).ToString() + " %";

										break;

									case 2:

										resValues[2, 0] = "n tight";

										resValues[i, 1] = Module.ConvDecimals(
											chkVal[0], 0).ToString();

										resValues[i, 2] = Module.ConvDecimals(
											chkVal[1], 0).ToString();

										resValues[i, 3] = Module.ConvDecimals(
											chkVal[2], 0).ToString() + " %";

										break;

									case 3:

										if (motorKind)
										{
											resValues[3, 0] = "Temperature";

											resValues[i, 1] = "";

											resValues[i, 2] = "";

											// A temperature margin of "N/A" is shown as is instead
											// of being rounded.
											if (!tempVar_1[0].Equals("N/A"))
											{
												resValues[i, 3] = Module.ConvDecimals(
													tempVar_1[0], 0).ToString() + " %";
											}
											else
											{
												resValues[i, 3] = tempVar_1[0].ToString();
											}
										}
										else
										{
											if (retOK)
											{
												resValues[3, 0] = Module.ConvLabel("Power[kW]");
											}
											else
											{
												resValues[3, 0] = "Power[kW]";
											}

											resValues[i, 1] = "";

											resValues[i, 2] = "";

											resValues[i, 3] = "";
										}

										break;

									case 4:

										if (motorKind)
										{
											if (retOK)
											{
												resValues[4, 0] = Module.ConvLabel("Power[kW]");
											}
											else
											{
												resValues[4, 0] = "Power[kW]";
											}

											resValues[i, 1] = "";

											resValues[i, 2] = "";

											resValues[i, 3] = "";
										}
										else
										{
											resValues[4, 0] = "prms";

											resValues[i, 1] = Module.ConvDecimals(
												totVal[0], 0).ToString();

											resValues[i, 2] = Module.ConvDecimals(
												totVal[1], 0).ToString();

											resValues[i, 3] = Module.ConvDecimals(
												totVal[2], 0).ToString() + " %";
										}

										break;

									case 5:

										if (motorKind)
										{
											resValues[5, 0] = "prms";

											resValues[i, 1] = Module.ConvDecimals(
												totVal[0], 0).ToString();

											resValues[i, 2] = Module.ConvDecimals(
												totVal[1], 0).ToString();

											resValues[i, 3] = Module.ConvDecimals(
												totVal[2], 0).ToString() + " %";
										}

										break;
								}
							}
						}
						else if (tmpUnit.TypeOfUnit.UnitTypeName == NodeType.Inverter ||
								tmpUnit.TypeOfUnit.UnitTypeName == NodeType.Supply)
						{
							istrue = false;

							flag = false;

							par1 = string.Empty;

							tempVar = new ArrayList();

							chkVal = new ArrayList();

							totVal = new ArrayList();

							tempVar_1 = new ArrayList();

							clBrTemp = "";

							pdcVal = "";

							isSupply = false;

							value = "";

							iterVal = 0;

							par2 = string.Empty;

							pdcVal1 = string.Empty;

							// Current, power and margin items are grouped by name; the braking
							// chopper item sets istrue and either DC power item sets flag, which
							// add rows to the table.
							foreach (ResItem tmpRitem in newUpar.Items.AllValues)
							{
								if (tmpRitem.ResName.IndexOf("Imax") >= 0)
								{
									if (retOK)
									{
										chkVal.Add(Module.ConvValue(tmpRitem.Value, tmpRitem.Unit, retOK, 1));
									}
									else
									{
										chkVal.Add(tmpRitem.Value);
									}
								}
								else if (tmpRitem.ResName.IndexOf("Icont") >= 0)
								{
									if (retOK)
									{
										tempVar.Add(Module.ConvValue(tmpRitem.Value, tmpRitem.Unit, retOK, 1));
									}
									else
									{
										tempVar.Add(tmpRitem.Value);
									}
								}
								else if (tmpRitem.ResName.IndexOf("Pmax") >= 0)
								{
									if (retOK)
									{
										totVal.Add(Module.ConvValue(tmpRitem.Value, tmpRitem.Unit, retOK, 1));
									}
									else
									{
										totVal.Add(tmpRitem.Value);
									}
								}
								else if (tmpRitem.ResName.IndexOf("Pmin") >= 0)
								{
									if (retOK)
									{
										tempVar_1.Add(Module.ConvValue(tmpRitem.Value, tmpRitem.Unit, retOK, 1));
									}
									else
									{
										tempVar_1.Add(tmpRitem.Value);
									}
								}
								else if (tmpRitem.ResName.Equals("Temperature"))
								{
									if (retOK)
									{
										clBrTemp = System.Convert.ToString(
												Module.ConvValue(tmpRitem.Value, tmpRitem.Unit, retOK, 1));
									}
									else
									{
										clBrTemp = tmpRitem.Value;
									}
								}
								else if (tmpRitem.ResName.Equals("CurrentIntegrator"))
								{
									if (retOK)
									{
										pdcVal = System.Convert.ToString(
												Module.ConvValue(tmpRitem.Value, tmpRitem.Unit, retOK, 1));
									}
									else
									{
										pdcVal = tmpRitem.Value;
									}
								}
								else if (tmpRitem.ResName.Equals("TjMargin"))
								{
									value = tmpRitem.Value;
								}
								else if (tmpRitem.ResName.Equals("BCTemperature"))
								{
									istrue = true;

									if (retOK)
									{
										par1 = System.Convert.ToString(
												Module.ConvValue(tmpRitem.Value, tmpRitem.Unit, retOK, 1));
									}
									else
									{
										par1 = tmpRitem.Value;
									}
								}
								else if (tmpRitem.ResName.IndexOf("Pdcmin") >= 0)
								{
									flag = true;

									if (retOK)
									{
										par2 = System.Convert.ToString(
												Module.ConvValue(tmpRitem.Value, tmpRitem.Unit, retOK, 1));
									}
									else
									{
										par2 = tmpRitem.Value;
									}
								}
								else if (tmpRitem.ResName.IndexOf("Pdcavg") >= 0)
								{
									flag = true;

									if (retOK)
									{
										pdcVal1 = System.Convert.ToString(
												Module.ConvValue(tmpRitem.Value, tmpRitem.Unit, retOK, 1));
									}
									else
									{
										pdcVal1 = tmpRitem.Value;
									}
								}
							}

							// Supplies always get 5 rows. Inverters get 6, 7 with a braking
							// chopper temperature, and 2 more when DC power values exist.
							if (tmpUnit.TypeOfUnit.UnitTypeName == NodeType.Supply)
							{
								iterVal = 5;

								isSupply = true;

								resValues = new string[iterVal, 4];
							}
							else
							{
								if (istrue)
								{
									iterVal = iterVal + 7;

									resValues = new string[iterVal, 4];
								}
								else
								{
									iterVal = iterVal + 6;

									resValues = new string[iterVal, 4];
								}

								if (flag)
								{
									resValues = new string[iterVal + 2, 4];
								}
							}

							i = 0;

							// Rows 0 to 2 are the current header, Irms from the Icont group and
							// Imax, and they are the same for supplies and inverters.
							for (; i < resValues.GetLength(0); i++)
							{
								switch (i)
								{
									case 0:

										resValues[i, 0] = "Current[A]";

										resValues[i, 1] = "Required";

										resValues[i, 2] = "Result";

										resValues[i, 3] = "Margin";

										break;

									case 1:

										resValues[1, 0] = "Irms";

										resValues[i, 1] = Module.ConvDecimals(
											tempVar[0], 0).ToString();

										resValues[i, 2] = Module.ConvDecimals(
											tempVar[1], 0).ToString();

										resValues[i, 3] = Module.ConvDecimals(
											tempVar[2], 0).ToString() + " %";

										break;

									case 2:

										resValues[i, 0] = "Imax";

										resValues[i, 1] = Module.ConvDecimals(
											chkVal[0], 0).ToString();

										resValues[i, 2] = Module.ConvDecimals(
											chkVal[1], 0).ToString();

										resValues[i, 3] = Module.ConvDecimals(
											chkVal[2], 0).ToString() + " %";

										break;
								}
							}
							if (isSupply == false)
							{
								i = 3;

								for (; i < resValues.GetLength(0); i++)
								{
									switch (i)
									{
										case 3:

											resValues[i, 0] = "Power[kW]";

											resValues[i, 1] = " ";

											resValues[i, 2] = " ";

											resValues[i, 3] = " ";

											break;

										case 4:

											if (retOK)
											{
												resValues[i, 0] = Module.ConvLabel("Pmax");
											}
											else
											{
												resValues[i, 0] = "Pmax";
											}
											resValues[i, 1] = Module.ConvDecimals(
												totVal[0], 0).ToString();

											resValues[i, 2] = Module.ConvDecimals(
												totVal[1], 0).ToString();

											resValues[i, 3] = Module.ConvDecimals(
												totVal[2], 0).ToString() + " %";

											break;

										case 5:

											// The inverter's required type decides whether row 5
											// shows the dynamic current limit, for a Converter, or
											// the current integrator level.
											inpMode = (tmpUnit.UnitParamsCol["RequiredType"] as UnitParam).Value;

											inpModeType = (InverterRequiredType)Enum.Parse(typeof(InverterRequiredType), inpMode, true);

											if (inpModeType == DRAVEVIO.MCSize.Globals.InverterRequiredType.Converter) //converter
											{
												resValues[i, 0] = "Dyn current limit";

												resValues[i, 1] = "";

												resValues[i, 2] = "";

												resValues[i, 3] = Module.ConvDecimals(clBrTemp, 0).ToString() + " %";
											}
											else
											{
												resValues[i, 0] = "Current integrator level";

												resValues[i, 1] = "";

												resValues[i, 2] = "";

												resValues[i, 3] = Module.ConvDecimals(pdcVal, 0).ToString() + " %";
											}

											break;

										case 6:

											// Row 6 and the rows after it are filled inside one
											// case by moving i forward. With both a braking
											// chopper and DC power values the table has 9 rows:
											// chopper temperature in row 6, Pdcmin in row 7,
											// Pdcavg in row 8. The loop's own increment then ends
											// it.
											if (istrue)
											{
												resValues[i, 0] = "BrakingChopper temp";

												resValues[i, 1] = "";

												resValues[i, 2] = "";

												resValues[i, 3] = Module.ConvDecimals(
													par1, 0).ToString() + " %";

												i = i + 1;
											}
											if (flag)
											{
												if (retOK)
												{
													resValues[i, 0] = Module.ConvLabel("Pdcmin[kW]");
												}
												else
												{
													resValues[i, 0] = "Pdcmin[kW]";
												}

												resValues[i, 1] = Module.ConvDecimals(
													par2, 0).ToString();

												resValues[i, 2] = "";

												resValues[i, 3] = "";

												i = i + 1;
											}
											if (flag)
											{
												if (retOK)
												{
													resValues[i, 0] = Module.ConvLabel("Pdcavg[kW]");
												}
												else
												{
													resValues[i, 0] = "Pdcavg[kW]";
												}

												resValues[i, 1] = Module.ConvDecimals(
													pdcVal1, 0).ToString();

												resValues[i, 2] = "";

												resValues[i, 3] = "";
											}
											break;
									}
								}
							}
							else
							{
								// Supplies show the dynamic current limit and the TjMargin
								// temperature in rows 3 and 4.
								i = 3;

								for (; i < resValues.GetLength(0); i++)
								{
									switch (i)
									{
										case 3:

											resValues[i, 0] = "Dyn current limit";

											resValues[i, 1] = "";

											resValues[i, 2] = "";

											resValues[i, 3] = Module.ConvDecimals(clBrTemp, 0).ToString() + " %";

											break;

										case 4:

											resValues[i, 0] = "Temperature";

											resValues[i, 1] = "";

											resValues[i, 2] = "";

											resValues[i, 3] = Module.ConvDecimals(value, 0).ToString() + " %";

											break;
									}
								}
							}
						}
						#endregion

						break;
				}//end switch case result

				return ReturnType.No_Error;

			}
			catch (Exception)
			{
				return ReturnType.Failure;
			}
		}

		/// <summary>
		/// Drops the in-memory copy buffer; the CopyBuffer file is left in place, so PasteUnits can
		/// still read it.
		/// </summary>
		internal ReturnType RemoveCopyUnits(string unitId)
		{
			if (copyBuffer != null)
			{
				copyBuffer.Clear();

				copyBuffer = null;
			}

			return ReturnType.No_Error;
		}

		/// <summary>
		/// Copies one unit's parameters and results into newUnit; sons, father and type are not
		/// touched, so callers link and type each copy themselves. The copy gets a new Guiid with
		/// the same prefix from the shared counter and an empty ConfID, so it must be synchronized
		/// again.
		/// </summary>
		private ReturnType CopyRecursive(Unit oldUnit, Unit newUnit)
		{
			UnitParam tmpPar;

			UnitParamItem tmpParItem;

			SupplyParamItem tmpSupplyParItem;

			UnitResult tmpRes;

			ResItem tmpResItem;

			HashList hashList = null;

			newUnit.Guiid = this.IDSerial(oldUnit.Guiid.Substring(0, 2));
			newUnit.ConfID = string.Empty;

			foreach (UnitParam tmp in oldUnit.UnitParamsCol.AllValues)
			{
				tmpPar = new UnitParam();

				tmpPar.Category = tmp.Category;

				tmpPar.TextValue = tmp.TextValue;

				tmpPar.Name = tmp.Name;

				tmpPar.Unit = tmp.Unit;

				tmpPar.Value = tmp.Value;

				if (tmp.Items.Count > 0)
				{
					// LoadProfile and segment rows are copied item by item, while LoadCycle items
					// are shared by reference with the source.
					if (tmp.Name.Equals("LoadProfile"))
					{
						foreach (SupplyParamItem unitParam in tmp.Items)
						{
							tmpSupplyParItem = new SupplyParamItem();

							tmpSupplyParItem.InvID = unitParam.InvID;

							tmpSupplyParItem.CycleTime = unitParam.CycleTime;

							tmpSupplyParItem.PhaseShift = unitParam.PhaseShift;

							tmpPar.Items.Add(tmpSupplyParItem);
						}
					}
					else if (tmp.Name.Equals("LoadCycle"))
					{
						tmpPar.Items = tmp.Items;
					}
					else
					{
						foreach (UnitParamItem unitParam in tmp.Items)
						{
							tmpParItem = new UnitParamItem();

							tmpParItem.Distance = unitParam.Distance;

							tmpParItem.RowNum = unitParam.RowNum;

							tmpParItem.SegmentType = unitParam.SegmentType;

							tmpParItem.Speed = unitParam.Speed;

							tmpParItem.Time = unitParam.Time;

							tmpParItem.TypeOfCurve = unitParam.TypeOfCurve;

							tmpParItem.AccelDecl = unitParam.AccelDecl;

							tmpPar.Items.Add(tmpParItem);
						}
					}
				}

				newUnit.UnitParamsCol.Add(tmpPar.Name, tmpPar);
			}

			foreach (UnitResult results in oldUnit.UnitResultCol.AllValues)
			{
				tmpRes = new UnitResult();

				tmpRes.Name = results.Name;

				tmpRes.ResGroup = results.ResGroup;

				tmpRes.ResType = results.ResType;

				foreach (string key in results.Graph.AllKeys)
				{
					// Graph keys are kept, but each gets a new empty HashList, so graph data are
					// not copied.
					hashList = (HashList)results.Graph[key];

					hashList = new HashList();

					tmpRes.Graph.Add(key, hashList);
				}

				foreach (ResItem item in results.Items.AllValues)
				{
					tmpResItem = new ResItem();

					tmpResItem.ResName = item.ResName;

					tmpResItem.Label = item.Label;

					tmpResItem.Unit = item.Unit;

					tmpResItem.Value = item.Value;

					tmpRes.Items.Add(tmpResItem.ResName, tmpResItem);
				}

				newUnit.UnitResultCol.Add(tmpRes.ResGroup, tmpRes);
			}

			return ReturnType.No_Error;
		}

		/// <summary>
		/// Copies multiple units to the copyBuffer variable.
		/// </summary>
		internal ReturnType CopyMultipleUnits(string[] unitIds)
		{
			Unit tmp;

			string tempString;

			string copyScope = string.Empty;

			ResItem dimState = null;

			UnitResult res = null;

			#region selections

			if (unitIds == null)
			{
				Module.SetLastErrorTxt("UThe requested unitID was not found.", ErrorType.Failure);

				return ReturnType.Unit_Not_Found;
			}

			tempString = unitIds[0].Substring(0, 2).ToString();

			//** Clear copying buffer **//
			if (copyBuffer != null)
			{
				copyBuffer.Clear();

				copyBuffer = null;
			}

			//** check the first unit if it is ok to copy. **//
			if (ProdType == ProductType.MCSD && tempString.Equals("IN") == false && tempString.Equals("SU") == false)
			{
				Module.SetLastErrorTxt("Cannot copy this unit.", ErrorType.Failure);

				return ReturnType.Failure;
			}
			if (ProdType == ProductType.DMM && tempString.Equals("SU") == false && tempString.Equals("IN") == false)
			{
				Module.SetLastErrorTxt("Cannot copy this unit.", ErrorType.Failure);

				return ReturnType.Failure;
			}
			#endregion

			copyBuffer = new HashList();

			Unit copyIn, copySu, copyMot, copyReg, copyMec, copyMnt;

			if (ProdType == ProductType.MCSD || ProdType == ProductType.DMM)
			{
				for (int i = 0; i < unitIds.GetLength(0); i++)
				{
					#region insert copyunit

					tmp = (Unit)this.AllUnits[unitIds[i]];

					// The [Copy] load rule decides whether the copy's load data must be cleared.
					copyScope = GetScope(tmp.Guiid, "[Copy]", "LoadRule");

					#region inverter

					if (tmp.Guiid.Substring(0, 2) == "IN")
					{
						// The copied inverter gets no Father, which marks it as the root of its
						// chain for PasteUnits.
						copyIn = new Unit();

						this.CopyRecursive(tmp, copyIn);

						copyBuffer.Add(copyIn.Guiid, copyIn);

						copyIn.TypeOfUnit = this.Inverter;

						// When the load scope contains "I", a dimensioned source whose stored
						// result state is not Manual makes the copy drop its load data.
						if (copyScope.IndexOf("I") < 0) //inverter isn't affected, load data may stay the same.
						{ //ignored
						}
						else
						{
							//** unit load data are affected by copying, set settings - set placed unit back to notdimensioned - clear loads and settings **//
							if (tmp.DimState != State.NotDimensioned)
							{
								//**Check Manual/Not Manual state **// 
								res = (UnitResult)tmp.UnitResultCol["Result"];

								if (res != null)
								{
									dimState = (ResItem)res.Items["DimState"];

									if (dimState != null)
									{
										if (dimState.Value != State.Manual.ToString())
										{
											copyIn.ClearUnitLoad(this);
										}
									}
								}
							}
						}

						// The chain is followed through each unit's first son only, matching the
						// single chain that InitDefaults and InsertUnits build.
						DictionaryEntry findKey = tmp.Sons[0];

						Unit sunit = (Unit)findKey.Value;

						copyMot = new Unit();

						copyMot.Father = copyIn;

						copyMot.TypeOfUnit = this.Motor;

						this.CopyRecursive(sunit, copyMot);

						copyIn.Sons.Add(copyMot.Guiid, copyMot);

						copyBuffer.Add(copyMot.Guiid, copyMot);

						findKey = sunit.Sons[0];

						Unit ssunit = (Unit)findKey.Value;

						copyReg = new Unit();

						copyReg.Father = copyMot;

						copyReg.TypeOfUnit = this.Reduction;

						this.CopyRecursive(ssunit, copyReg);

						copyMot.Sons.Add(copyReg.Guiid, copyReg);

						copyBuffer.Add(copyReg.Guiid, copyReg);

						findKey = ssunit.Sons[0];

						Unit sssunit = (Unit)findKey.Value;

						copyMec = new Unit();

						copyMec.Father = copyReg;

						copyMec.TypeOfUnit = this.Mechanics;

						this.CopyRecursive(sssunit, copyMec);

						copyReg.Sons.Add(copyMec.Guiid, copyMec);

						copyBuffer.Add(copyMec.Guiid, copyMec);

						findKey = sssunit.Sons[0];

						Unit ssssunit = (Unit)findKey.Value;

						copyMnt = new Unit();

						copyMnt.Father = copyMec;

						copyMnt.TypeOfUnit = this.Motion;

						this.CopyRecursive(ssssunit, copyMnt);

						copyMec.Sons.Add(copyMnt.Guiid, copyMnt);

						copyBuffer.Add(copyMnt.Guiid, copyMnt);
					}
					#endregion

					#region supply

					if (tmp.Guiid.Substring(0, 2) == "SU")
					{
						copySu = new Unit();

						this.CopyRecursive(tmp, copySu);

						copyBuffer.Add(copySu.Guiid, copySu);

						copySu.TypeOfUnit = this.Supply;

						if (copyScope.IndexOf("S") < 0) //supply isn't affected, load data may stay the same.
						{ //ignored
						}
						else
						{
							//** unit load data are affected by copying, set settings - set placed unit back to notdimensioned - clear loads and settings **//
							if (tmp.DimState != State.NotDimensioned)
							{
								//**Check Manual/Not Manual state **// 
								res = (UnitResult)tmp.UnitResultCol["Result"];

								if (res != null)
								{
									dimState = (ResItem)res.Items["DimState"];

									if (dimState != null)
									{
										if (dimState.Value != State.Manual.ToString())
										{
											copySu.ClearUnitLoad(this);
										}
									}
								}
							}
						}

						// Every inverter under the supply is copied with its full chain, and the
						// supply copy's Sons list keeps the same order.
						for (int c = 0; c < tmp.Sons.Count; c++)
						{
							DictionaryEntry findKey = tmp.Sons[c];

							Unit sunit = (Unit)findKey.Value;

							copyIn = new Unit();

							copyIn.Father = copySu;

							copyIn.TypeOfUnit = this.Inverter;

							this.CopyRecursive(sunit, copyIn);

							copySu.Sons.Add(copyIn.Guiid, copyIn);

							copyBuffer.Add(copyIn.Guiid, copyIn);

							findKey = sunit.Sons[0];

							Unit ssunit = (Unit)findKey.Value;

							copyMot = new Unit();

							copyMot.Father = copyIn;

							copyMot.TypeOfUnit = this.Motor;

							this.CopyRecursive(ssunit, copyMot);

							copyIn.Sons.Add(copyMot.Guiid, copyMot);

							copyBuffer.Add(copyMot.Guiid, copyMot);

							findKey = ssunit.Sons[0];

							Unit sssunit = (Unit)findKey.Value;

							copyReg = new Unit();

							copyReg.Father = copyMot;

							copyReg.TypeOfUnit = this.Reduction;

							this.CopyRecursive(sssunit, copyReg);

							copyMot.Sons.Add(copyReg.Guiid, copyReg);

							copyBuffer.Add(copyReg.Guiid, copyReg);

							findKey = sssunit.Sons[0];

							Unit ssssunit = (Unit)findKey.Value;

							copyMec = new Unit();

							copyMec.Father = copyReg;

							copyMec.TypeOfUnit = this.Mechanics;

							this.CopyRecursive(ssssunit, copyMec);

							copyReg.Sons.Add(copyMec.Guiid, copyMec);

							copyBuffer.Add(copyMec.Guiid, copyMec);

							findKey = ssssunit.Sons[0];

							Unit sssssunit = (Unit)findKey.Value;

							copyMnt = new Unit();

							copyMnt.Father = copyMec;

							copyMnt.TypeOfUnit = this.Motion;

							this.CopyRecursive(sssssunit, copyMnt);

							copyMec.Sons.Add(copyMnt.Guiid, copyMnt);

							copyBuffer.Add(copyMnt.Guiid, copyMnt);
						}
					}
					#endregion
					#endregion
				}
			}

			//** Serialize content of temporary buffer (global variable) **//
			FileStream fs = null;

			try
			{
				// FileMode.Create replaces any earlier buffer file, and serialization errors are
				// ignored so the in-memory buffer is still usable.
				fs = new FileStream(path + "\\Reports\\CopyBuffer", FileMode.Create);

				BinaryFormatter formatter = new BinaryFormatter();

				formatter.Serialize(fs, copyBuffer);
			}
			catch (Exception)
			{

			}
			finally
			{
				if (fs != null) fs.Close();
			}

			return ReturnType.No_Error;
		}

		/// <summary>
		/// Copies the units in the copyBuffer object to the specified father unit.
		/// </summary>
		internal ReturnType PasteUnits(string fatherId)
		{
			Unit tmp;

			string changeValue = string.Empty;

			string pasteScope = string.Empty;


			tmp = (Unit)this.AllUnits[fatherId];

			if (tmp == null)
			{
				Module.SetLastErrorTxt("Couldn't find father unit.", ErrorType.Failure);

				return ReturnType.Unit_Not_Found;
			}

			Unit copyIn, copySu, copyMot, copyReg, copyMec, copyMnt;

			System.IO.FileStream fs = null;

			BinaryFormatter formatter;

			try
			{

				//** De-serialize content of temporary buffer (file) **//
				fs = new FileStream(path + "\\Reports\\CopyBuffer", FileMode.Open);

				formatter = new BinaryFormatter();

				this.copyBuffer = (HashList)formatter.Deserialize(fs);

			}
			catch (Exception)
			{
				Module.SetLastErrorTxt("Copy buffer is empty. Nothing to paste!", ErrorType.Information);

				if (fs != null) fs.Close();

				return ReturnType.Failure;
			}

			if (fs != null) fs.Close();

			if (copyBuffer.Count == 0)
			{
				Module.SetLastErrorTxt("Copy buffer is empty. Nothing to paste!", ErrorType.Information);

				return ReturnType.Failure;
			}

			// The user is asked at most once per paste; a refusal returns No_Error and leaves
			// earlier roots of this paste in place.
			bool confirmDim = true;

			foreach (Unit pasteUnit in copyBuffer.AllValues)
			{

				#region selection
				// Only chain roots are pasted here; their sons come along through Sons, so the
				// other buffer entries are skipped.
				if (pasteUnit.Father == null)
				{

					if (ProdType == ProductType.MCSD || ProdType == ProductType.DMM)
					{
						// && binds tighter than ||, so this reads as an inverter pasted under a
						// transformer or an inverter pasted under a supply.
						if (pasteUnit.Guiid.Substring(0, 2).Equals("IN") && tmp.Guiid.Substring(0, 2).Equals("TR")
								 || pasteUnit.Guiid.Substring(0, 2).Equals("IN") && tmp.Guiid.Substring(0, 2).Equals("SU"))
						{
							changeValue = GetScope(fatherId, "[Paste]", "DimRule");

							pasteScope = GetScope(fatherId, "[Paste]", "LoadRule");

							if (changeValue != string.Empty || pasteScope != string.Empty)
							{
								if (confirmDim)
								{
									confirmDim = false;

									if (ConfirmChange(fatherId) == false)
									{
										return ReturnType.No_Error;
									}
								}
							}

							copyIn = new Unit();

							copyIn.Father = tmp;

							this.CopyRecursive(pasteUnit, copyIn);

							copyIn.TypeOfUnit = this.Inverter;

							tmp.Sons.Add(copyIn.Guiid, copyIn);

							this.AllUnits.Add(copyIn.Guiid, copyIn);

							DictionaryEntry findKey = pasteUnit.Sons[0];

							Unit sunit = (Unit)findKey.Value;

							copyMot = new Unit();

							copyMot.Father = copyIn;

							this.CopyRecursive(sunit, copyMot);

							copyMot.TypeOfUnit = this.Motor;

							copyIn.Sons.Add(copyMot.Guiid, copyMot);

							this.AllUnits.Add(copyMot.Guiid, copyMot);

							findKey = sunit.Sons[0];

							Unit ssunit = (Unit)findKey.Value;

							copyReg = new Unit();

							copyReg.Father = copyMot;

							this.CopyRecursive(ssunit, copyReg);

							copyReg.TypeOfUnit = this.Reduction;

							copyMot.Sons.Add(copyReg.Guiid, copyReg);

							this.AllUnits.Add(copyReg.Guiid, copyReg);

							findKey = ssunit.Sons[0];

							Unit sssunit = (Unit)findKey.Value;

							copyMec = new Unit();

							copyMec.Father = copyReg;

							this.CopyRecursive(sssunit, copyMec);

							copyMec.TypeOfUnit = this.Mechanics;

							copyReg.Sons.Add(copyMec.Guiid, copyMec);

							this.AllUnits.Add(copyMec.Guiid, copyMec);

							findKey = sssunit.Sons[0];

							Unit ssssunit = (Unit)findKey.Value;

							copyMnt = new Unit();

							copyMnt.Father = copyMec;

							this.CopyRecursive(ssssunit, copyMnt);

							copyMnt.TypeOfUnit = this.Motion;

							copyMec.Sons.Add(copyMnt.Guiid, copyMnt);

							this.AllUnits.Add(copyMnt.Guiid, copyMnt);

							#region Load profile of the supply

							// An inverter pasted under a supply gets a LoadProfile row with phase
							// 0 and a cycle time equal to the sum of its motion segment times;
							// segments of 1.5, 2 and 0.5 give 4.
							if (tmp.TypeOfUnit.UnitTypeName == NodeType.Supply)
							{
								UnitParam StringCnt = (UnitParam)tmp.UnitParamsCol["LoadProfile"];

								SupplyParamItem strngCntItem = new SupplyParamItem();

								strngCntItem.InvID = copyIn.Guiid;

								strngCntItem.PhaseShift = (float)0;

								float cycTime = 0;

								UnitParam CaSeg = (UnitParam)copyMnt.UnitParamsCol["SegmentData"];

								foreach (UnitParamItem matrPar in CaSeg.Items)
								{
									cycTime = (cycTime + matrPar.Time);
								}

								strngCntItem.CycleTime = cycTime;

								StringCnt.Items.Add(strngCntItem);

								#region Case to check if Non AC Choke for the father

								// Inverters under a supply lose their ACChoke and BreakingChopper
								// parameters, and finding ACChoke switches the project to DMM.
								CaSeg = (UnitParam)copyIn.UnitParamsCol["ACChoke"];

								if (CaSeg != null)
								{
									copyIn.UnitParamsCol.Remove("ACChoke");

									this.productType = ProductType.DMM;
								}

								#endregion

								#region Case to check BreakingChopper

								CaSeg = (UnitParam)copyIn.UnitParamsCol["BreakingChopper"];

								if (CaSeg != null)
								{
									copyIn.UnitParamsCol.Remove("BreakingChopper");
								}

								#endregion
							}

							#endregion
							#region Change default values of Type when Paste at Dif Level

							// The stored RequiredType is kept when it is valid at the new
							// position, otherwise it becomes the first allowed entry, or "0" when
							// the list is empty.
							HashList type_list = copyIn.GetEnumList("RequiredType", this);

							UnitParam prawn = (UnitParam)copyIn.UnitParamsCol["RequiredType"];

							string[,] retVal = new string[1, 1];

							retVal[0, 0] = "0";

							bool flag = false;

							foreach (ParItem par in type_list.AllValues)
							{
								if (prawn.Value == par.Data.ToString())
								{
									flag = true;
									retVal[0, 0] = prawn.Value;

									break;
								}
							}
							if (flag == false)
							{
								foreach (ParItem par in type_list.AllValues)
								{
									retVal[0, 0] = par.Data.ToString();

									break;
								}
							}

							copyIn.SetParamValue(this, "RequiredType", retVal, false);

							#endregion

							copyIn.Invalidate(this, changeValue, pasteScope);
						}
						else if (pasteUnit.Guiid.Substring(0, 2).Equals("SU") && tmp.Guiid.Substring(0, 2).Equals("TR"))
						{
							changeValue = GetScope(fatherId, "[Paste]", "DimRule");

							pasteScope = GetScope(fatherId, "[Paste]", "LoadRule");

							if (changeValue != string.Empty || pasteScope != string.Empty)
							{
								if (confirmDim)
								{
									confirmDim = false;

									if (ConfirmChange(fatherId) == false)
									{
										return ReturnType.No_Error;
									}
								}
							}

							// Pasting a supply switches the project to DMM.
							this.productType = ProductType.DMM;

							copySu = new Unit();

							this.CopyRecursive(pasteUnit, copySu);

							copySu.TypeOfUnit = this.Supply;

							copySu.Father = tmp;

							tmp.Sons.Add(copySu.Guiid, copySu);

							this.AllUnits.Add(copySu.Guiid, copySu);

							UnitParam StringCnt = (UnitParam)copySu.UnitParamsCol["LoadProfile"];

							for (int c = 0; c < pasteUnit.Sons.Count; c++)
							{
								DictionaryEntry findKey = pasteUnit.Sons[c];

								Unit sunit = (Unit)findKey.Value;

								copyIn = new Unit();

								this.CopyRecursive(sunit, copyIn);

								copyIn.TypeOfUnit = this.Inverter;

								copyIn.Father = copySu;

								copySu.Sons.Add(copyIn.Guiid, copyIn);

								this.AllUnits.Add(copyIn.Guiid, copyIn);

								// Row c of the pasted supply's LoadProfile is repointed to the
								// inverter copied from son c, so the rows must follow the same
								// order as the sons.
								SupplyParamItem strngCntItem = (SupplyParamItem)StringCnt.Items[c];

								strngCntItem.InvID = copyIn.Guiid;

								findKey = sunit.Sons[0];

								Unit ssunit = (Unit)findKey.Value;

								copyMot = new Unit();

								copyMot.Father = copyIn;

								this.CopyRecursive(ssunit, copyMot);

								copyMot.TypeOfUnit = this.Motor;

								copyIn.Sons.Add(copyMot.Guiid, copyMot);

								this.AllUnits.Add(copyMot.Guiid, copyMot);

								findKey = ssunit.Sons[0];

								Unit sssunit = (Unit)findKey.Value;

								copyReg = new Unit();

								copyReg.Father = copyMot;

								this.CopyRecursive(sssunit, copyReg);

								copyReg.TypeOfUnit = this.Reduction;

								copyMot.Sons.Add(copyReg.Guiid, copyReg);

								this.AllUnits.Add(copyReg.Guiid, copyReg);

								findKey = sssunit.Sons[0];

								Unit ssssunit = (Unit)findKey.Value;

								copyMec = new Unit();

								copyMec.Father = copyReg;

								this.CopyRecursive(ssssunit, copyMec);

								copyMec.TypeOfUnit = this.Mechanics;

								copyReg.Sons.Add(copyMec.Guiid, copyMec);

								this.AllUnits.Add(copyMec.Guiid, copyMec);

								findKey = ssssunit.Sons[0];

								Unit sssssunit = (Unit)findKey.Value;

								copyMnt = new Unit();

								copyMnt.Father = copyMec;

								this.CopyRecursive(sssssunit, copyMnt);

								copyMnt.TypeOfUnit = this.Motion;

								copyMec.Sons.Add(copyMnt.Guiid, copyMnt);

								this.AllUnits.Add(copyMnt.Guiid, copyMnt);
							}
						}
						else
						{
							Module.SetLastErrorTxt("Cannot paste selected unit(s) into this unit.", ErrorType.Failure);

							return ReturnType.Failure;
						}
					}
					else
					{
						Module.SetLastErrorTxt("Cannot paste selected unit(s) into this unit.", ErrorType.Failure);

						return ReturnType.Failure;
					}
				}
				#endregion
			}

			// The father is invalidated with the scopes of the last root handled; they stay empty
			// when nothing needed confirmation.
			tmp.Invalidate(this, changeValue, pasteScope);

			return ReturnType.No_Error;
		}

		/// <summary>
		/// Asks whether results may be invalidated. An undimensioned father needs no question and
		/// gives true, an unknown one gives false, and Yes or Ignore give true.
		/// </summary>
		private bool ConfirmChange(string fatherId)
		{
			Unit father = null;

			father = (Unit)AllUnits[fatherId];

			if (father != null)
			{
				if (father.DimState == State.NotDimensioned)
				{
					return true;
				}

				char ss = (char)13;

				DialogResult res = this.projInterface.PIShowMsgBox(
					"Dimensioning results of this unit will no longer be valid. Connected" + ss + "units may also be affected. Do you want to continue?",
					"Input data changed", MessageBoxButtons.YesNo, ErrorType.Warning);

				if (res == DialogResult.Yes || res == DialogResult.Ignore)
				{
					return true;
				}

				return false;
			}
			return false;
		}

		/// <summary>
		/// Method keeps track of units deleted from project.
		/// </summary>
		internal ReturnType DeleteUnits(string unitId)
		{
			Unit tmp = null;

			Unit father;

			Unit supplyUnit = null;

			Unit basic = null;

			string changeValue = string.Empty;

			string loadScope = string.Empty;

			string titleString = string.Empty;

			UnitParam param;

			try
			{
				if (ProdType == ProductType.MCSD)
				{
					if (unitId.Substring(0, 2).Equals("IN") == false && unitId.Substring(0, 2).Equals("SU") == false)
					{
						Module.SetLastErrorTxt("You cannot delete the basic configuration.", ErrorType.Failure);

						return ReturnType.Failure;
					}

					tmp = (Unit)AllUnits[unitId];

					if (tmp == null)
					{
						Module.SetLastErrorTxt("Couldn't find unit.", ErrorType.Failure);

						return ReturnType.Unit_Not_Found;
					}

					// A father with only this son keeps it, which protects the basic
					// configuration.
					if (tmp.Father.Sons.Count <= 1)
					{
						Module.SetLastErrorTxt("Cannot delete the basic configuration.", ErrorType.Failure);

						return ReturnType.Failure;
					}

					titleString = tmp.Father.Guiid;
				}
				if (ProdType == ProductType.DMM)
				{
					if (unitId.Substring(0, 2).Equals("SU") == false && unitId.Substring(0, 2).Equals("IN") == false)
					{
						Module.SetLastErrorTxt("You cannot delete the basic configuration.", ErrorType.Failure);

						return ReturnType.Failure;
					}

					if (unitId.Substring(0, 2).Equals("SU"))
					{
						supplyUnit = (Unit)AllUnits[unitId];

						if (supplyUnit == null)
						{
							Module.SetLastErrorTxt("Couldn't find unit.", ErrorType.Failure);

							return ReturnType.Unit_Not_Found;
						}

						if (supplyUnit.Father.Sons.Count <= 1)
						{
							Module.SetLastErrorTxt("Cannot delete the basic configuration.", ErrorType.Failure);

							return ReturnType.Failure;
						}

						titleString = supplyUnit.Father.Guiid;
					}
					if (unitId.Substring(0, 2).Equals("IN"))
					{
						tmp = (Unit)AllUnits[unitId];

						if (tmp == null)
						{
							Module.SetLastErrorTxt("Couldn't find unit.", ErrorType.Failure);

							return ReturnType.Unit_Not_Found;
						}

						if (tmp.Father.Sons.Count <= 1)
						{
							Module.SetLastErrorTxt("Cannot delete the basic configuration.", ErrorType.Failure);

							return ReturnType.Failure;
						}

						titleString = tmp.Father.Guiid;
					}
				}

				// Scopes come from the father's prefix, since the father's results are what the
				// deletion affects.
				changeValue = GetScope(titleString, "[Delete]", "DimRule");

				loadScope = GetScope(titleString, "[Delete]", "LoadRule");

				if (changeValue != string.Empty || loadScope != string.Empty)
				{
					if (this.ConfirmChange(titleString) == false)
					{
						return ReturnType.No_Error;
					}
				}

				//** Set 'recalculate' strings for changed units and foreach connected with 'RestartScope'. **//
				father = (Unit)this.AllUnits[titleString];

				father.Invalidate(this, changeValue, loadScope);

				#region conselection
				if (unitId.Substring(0, 2).Equals("IN"))
				{
					if (ProdType == ProductType.MCSD || ProdType == ProductType.DMM)
					{
						// Only synchronized units have a design-side counterpart to remove later.
						if (tmp.ConfID != string.Empty)
						{
							this.deletedUnits.Add(tmp.ConfID);
						}

						// The chain below the inverter is followed through first sons: motor,
						// reduction, mechanics, motion; each is destroyed before its father drops
						// it.
						DictionaryEntry findKey = tmp.Sons[0];

						Unit sunit = (Unit)findKey.Value;

						findKey = sunit.Sons[0];

						Unit ssunit = (Unit)findKey.Value;

						findKey = ssunit.Sons[0];

						Unit sssunit = (Unit)findKey.Value;

						findKey = sssunit.Sons[0];

						Unit ssssunit = (Unit)findKey.Value;

						ssssunit.Destroy();

						sssunit.Sons.Remove(ssssunit.Guiid);

						this.AllUnits.Remove(ssssunit.Guiid);

						ssssunit = null;

						sssunit.Destroy();

						ssunit.Sons.Remove(sssunit.Guiid);

						this.AllUnits.Remove(sssunit.Guiid);

						sssunit = null;

						ssunit.Destroy();

						sunit.Sons.Remove(ssunit.Guiid);

						this.AllUnits.Remove(ssunit.Guiid);

						ssunit = null;

						sunit.Destroy();

						tmp.Sons.Remove(sunit.Guiid);

						this.AllUnits.Remove(sunit.Guiid);

						sunit = null;

						tmp.Destroy();

						if (titleString.Substring(0, 2).Equals("SU"))
						{
							supplyUnit = (Unit)AllUnits[titleString];

							param = (UnitParam)supplyUnit.UnitParamsCol["LoadProfile"];

							long idx = 0;

							// Finds the supply's LoadProfile row for the deleted inverter. With
							// rows for IN3 and IN8, deleting IN8 gives idx 1 and that row is
							// removed; with no match idx equals the count and nothing is removed.
							foreach (SupplyParamItem profV in param.Items)
							{
								if (profV.InvID.Equals(unitId))
								{
									break;
								}

								idx++;
							}

							if (idx >= 0 && idx < param.Items.Count)
							{
								param.Items.RemoveAt((int)idx);
							}

							supplyUnit.Sons.Remove(unitId);

							this.AllUnits.Remove(unitId);

							tmp = null;
						}
						else
						{
							// An inverter not under a supply is removed from the unit at position
							// 0 of AllUnits, which is the transformer in a tree built by
							// InitDefaults.
							findKey = this.AllUnits[0];

							basic = (Unit)findKey.Value;

							basic.Sons.Remove(unitId);

							this.AllUnits.Remove(unitId);

							tmp = null;
						}
					}
				}
				else if (unitId.Substring(0, 2).Equals("SU"))
				{
					supplyUnit = (Unit)AllUnits[unitId];

					if (supplyUnit.ConfID != string.Empty)
					{
						this.deletedUnits.Add(supplyUnit.ConfID);
					}

					DictionaryEntry findKey;

					// Inverters are removed from the last to the first so that each removal leaves
					// the lower positions unchanged.
					for (int c = supplyUnit.Sons.Count - 1; c >= 0; c--)
					{
					findKey = supplyUnit.Sons[c];

					tmp = (Unit)findKey.Value;

					findKey = tmp.Sons[0];

					Unit sunit = (Unit)findKey.Value;

					findKey = sunit.Sons[0];

					Unit ssunit = (Unit)findKey.Value;

					findKey = ssunit.Sons[0];

					Unit sssunit = (Unit)findKey.Value;

					findKey = sssunit.Sons[0];

					Unit ssssunit = (Unit)findKey.Value;

					ssssunit.Destroy();

					sssunit.Sons.Remove(ssssunit.Guiid);

					this.AllUnits.Remove(ssssunit.Guiid);

					ssssunit = null;

					sssunit.Destroy();

					ssunit.Sons.Remove(sssunit.Guiid);

					this.AllUnits.Remove(sssunit.Guiid);

					sssunit = null;

					ssunit.Destroy();

					sunit.Sons.Remove(ssunit.Guiid);

					this.AllUnits.Remove(ssunit.Guiid);

					ssunit = null;

					sunit.Destroy();

					tmp.Sons.Remove(sunit.Guiid);

					this.AllUnits.Remove(sunit.Guiid);

					sunit = null;

					tmp.Destroy();

					supplyUnit.Sons.Remove(tmp.Guiid);

					this.AllUnits.Remove(tmp.Guiid);

					tmp = null;
					}

					supplyUnit.Destroy();

					findKey = this.AllUnits[0];

					basic = (Unit)findKey.Value;

					basic.Sons.Remove(unitId);

					this.AllUnits.Remove(unitId);

					supplyUnit = null;
				}
				#endregion
				return ReturnType.No_Error;
			}
			catch (Exception)
			{
				Module.SetLastErrorTxt("The requested unitID was not found.", ErrorType.Failure);

				return ReturnType.Unit_Not_Found;
			}
		}

		/// <summary>
		/// Adds a standard chain of inverter, motor, reduction, mechanics and motion under a
		/// transformer or supply, topped by a new supply when insertDMM is set, after confirming
		/// any invalidation scopes. IDs are taken in chain order: with the counter at 7 and
		/// insertDMM set, the new units are SU8, IN9, MO10, RN11, MS12 and MN13. In projects other
		/// than MCSD and DMM only the father's invalidation runs.
		/// </summary>
		internal ReturnType InsertUnits(string fatherId, bool insertDMM)
		{
			Unit unit = null;

			Unit tSupply;

			Unit tInverter;

			Unit tMotor;

			Unit tReduction;

			Unit tMechanics;

			Unit tMotion;

			string changeValue = string.Empty;

			string pasteScope = string.Empty;

			try
			{
				unit = (Unit)AllUnits[fatherId];

				if (unit == null)
				{
					Module.SetLastErrorTxt("Couldn't find father unit.", ErrorType.Failure);

					return ReturnType.Unit_Not_Found;
				}
				if (ProdType == ProductType.MCSD || ProdType == ProductType.DMM)
				{
					UnitParam loadPar;

					SupplyParamItem loadParItem;
					UnitParam tMotionPar;
					if (fatherId.Substring(0, 2).Equals("TR") == false && fatherId.Substring(0, 2).Equals("SU") == false)
					{
						Module.SetLastErrorTxt("Cannot insert unit.", ErrorType.Failure);

						return ReturnType.Unit_Not_Found;
					}

					changeValue = GetScope(fatherId, "[Insert]", "DimRule");

					pasteScope = GetScope(fatherId, "[Insert]", "LoadRule");

					if (changeValue != string.Empty || pasteScope != string.Empty)
					{
						if (this.ConfirmChange(fatherId) == false)
						{
							return ReturnType.No_Error;
						}
					}

					//** Insert 'standard' inverter-motor-reduction-mechanics-motion **//

					tSupply = new Unit();

					tInverter = new Unit();

					tMotor = new Unit();

					tReduction = new Unit();

					tMechanics = new Unit();

					tMotion = new Unit();

					tSupply.TypeOfUnit = this.Supply;

					tInverter.TypeOfUnit = this.Inverter;

					tMotor.TypeOfUnit = this.Motor;

					tReduction.TypeOfUnit = this.Reduction;

					tMechanics.TypeOfUnit = this.Mechanics;

					tMotion.TypeOfUnit = this.Motion;

					if (insertDMM)
					{
						tSupply.Guiid = this.IDSerial("SU");
					}

					tInverter.Guiid = this.IDSerial("IN");

					tMotor.Guiid = this.IDSerial("MO");

					tReduction.Guiid = this.IDSerial("RN");

					tMechanics.Guiid = this.IDSerial("MS");

					tMotion.Guiid = this.IDSerial("MN");

					// Father links are set before any default parameters are created, as in
					// InitDefaults.
					tMotion.Father = tMechanics;

					tMechanics.Father = tReduction;

					tReduction.Father = tMotor;

					tMotor.Father = tInverter;

					if (insertDMM)
					{
						tInverter.Father = tSupply;

						tSupply.Father = unit;
					}
					else
					{
						tInverter.Father = unit;
					}

					if (insertDMM)
					{
						tSupply.CreateDefaultParams(this);
					}

					tInverter.CreateDefaultParams(this);

					tMotor.CreateDefaultParams(this);

					tReduction.CreateDefaultParams(this);

					tMechanics.CreateDefaultParams(this);

					tMotion.CreateDefaultParams(this);

					tMechanics.Sons.Add(tMotion.Guiid, tMotion);

					tReduction.Sons.Add(tMechanics.Guiid, tMechanics);

					tMotor.Sons.Add(tReduction.Guiid, tReduction);

					tInverter.Sons.Add(tMotor.Guiid, tMotor);

					if (insertDMM == false)
					{
						//** No additional supply **//

						unit.Sons.Add(tInverter.Guiid, tInverter);

						// An inverter added directly under a supply gets its own LoadProfile row
						// on that supply, with a cycle time of 5.
						if (unit.TypeOfUnit == this.supply)
						{
							loadPar = (UnitParam)unit.UnitParamsCol["LoadProfile"];

							if (loadPar != null)
							{
								loadParItem = new SupplyParamItem();

								loadParItem.InvID = tInverter.Guiid;

								loadParItem.CycleTime = 5;

								loadPar.Items.Add(loadParItem);
							}
						}
					}
					else
					{
						tSupply.Sons.Add(tInverter.Guiid, tInverter);

						unit.Sons.Add(tSupply.Guiid, tSupply);

						this.AllUnits.Add(tSupply.Guiid, tSupply);

						// A new supply's default LoadProfile row is pointed at the new inverter.
						tMotionPar = (UnitParam)tSupply.UnitParamsCol["LoadProfile"];

						if (tMotionPar != null)
						{
							loadParItem = (SupplyParamItem)tMotionPar.Items[0];

							loadParItem.InvID = tInverter.Guiid;
						}
					}

					this.AllUnits.Add(tInverter.Guiid, tInverter);

					this.AllUnits.Add(tMotor.Guiid, tMotor);

					this.AllUnits.Add(tReduction.Guiid, tReduction);

					this.AllUnits.Add(tMechanics.Guiid, tMechanics);

					this.AllUnits.Add(tMotion.Guiid, tMotion);

					string[,] retVal = new string[1, 1];

					// With a new supply the ProdTypes value is "1"; otherwise it is the project's
					// product type as an integer.
					if (insertDMM)
					{
						retVal[0, 0] = 1.ToString();
					}
					else
					{
						retVal[0, 0] = ((int)ProdType).ToString();
					}

					tInverter.SetParamValue(this, "ProdTypes", retVal, false);

					if (insertDMM)
					{
						tSupply.SetParamValue(this, "ProdTypes", retVal, false);
					}
				}

				unit.Invalidate(this, changeValue, pasteScope);

				return ReturnType.No_Error;
			}
			catch (Exception)
			{
				Module.SetLastErrorTxt("Requested FatherID was not found.", ErrorType.Failure);

				return ReturnType.Failure;
			}
		}

		/// <summary>
		/// Method long unitID.
		/// </summary>
		public void CreateLongUnitId()
		{
			int trCnt = 0;

			int inCnt = 0;

			int moCnt = 0;

			int rnCnt = 0;

			int msCnt = 0;

			int mnCnt = 0;

			int suCnt = 0;

			CreateArrayList(true);

			string[,] tempString;

			GetUnitTree(out tempString, globalUnit);

			CreateArrayList(false);

			for (int i = 0; i < tempString.GetLength(0); i++)
			{
				switch (tempString[i, 0])
				{
					case "TR":

						// The supply counter is not reset by a new transformer, so supplies are
						// numbered across the whole project.
						trCnt++;

						inCnt = 0;

						moCnt = 0;

						rnCnt = 0;

						msCnt = 0;

						mnCnt = 0;

						break;

					case "SU":

						suCnt++;

						inCnt = 0;

						moCnt = 0;

						rnCnt = 0;

						msCnt = 0;

						mnCnt = 0;
						break;

					case "IN":

						inCnt++;

						moCnt = 0;

						rnCnt = 0;

						msCnt = 0;

						mnCnt = 0;

						break;

					case "MO":

						moCnt++;

						rnCnt = 0;

						msCnt = 0;

						mnCnt = 0;

						break;

					case "RN":

						rnCnt++;

						msCnt = 0;

						mnCnt = 0;

						break;

					case "MN":

						msCnt++;

						break;

					case "MS":

						mnCnt++;

						msCnt = 0;

						break;

					default:
						break;
				}
				String longId = String.Format("{0:000}", trCnt) + "." + String.Format("{0:000}", suCnt) + "." + String.Format("{0:000}", inCnt) + "." + String.Format("{0:000}", moCnt) + "." + String.Format("{0:000}", rnCnt) + "." + String.Format("{0:000}", msCnt) + "." + String.Format("{0:000}", mnCnt);
				(allUnits[tempString[i, 3]] as Unit).LongId = longId;
			}
		}

		/// <summary>
		/// Recreates one unit from a stored Guiid under a parent, as when a project is rebuilt unit
		/// by unit; the parent must already exist. The numeric part raises the ID counter so later
		/// IDSerial calls do not collide: with the counter at 5, "MO12" raises it to 12, and the
		/// next IDSerial("RN") gives "RN13". A non-numeric suffix throws to the caller, and an
		/// unknown prefix adds nothing.
		/// </summary>
		public ReturnType InsertUnit(string unitTypeId, string parentId)
		{
			Unit tmp;

			int a = int.Parse(unitTypeId.Substring(2));

			if (a > this.idSeries)
			{
				this.idSeries = a;
			}
			string guiid = unitTypeId.Substring(0, 2);
			switch (guiid)
			{
				case "GL":

					// "GL" sets up the existing global unit under the given ID instead of creating
					// a new one.
					this.GlobalUnit.TypeOfUnit = this.globalType;

					this.GlobalUnit.Guiid = unitTypeId;

					this.GlobalUnit.CreateDefaultParams(this);

					break;

				case "TR":

					tmp = new Unit();

					tmp.TypeOfUnit = this.transformer;

					tmp.Guiid = unitTypeId;

					tmp.CreateDefaultParams(this);

					// Transformers always hang under the global unit, whatever parentId says.
					tmp.Father = this.GlobalUnit;

					this.globalUnit.Sons.Add(tmp.Guiid, tmp);

					this.allUnits.Add(tmp.Guiid, tmp);

					break;

				case "SU":

					tmp = new Unit();

					tmp.TypeOfUnit = this.supply;

					tmp.Guiid = unitTypeId;

					tmp.CreateDefaultParams(this);

					tmp.Father = this.allUnits[parentId] as Unit;

					(this.allUnits[parentId] as Unit).Sons.Add(tmp.Guiid, tmp);

					this.allUnits.Add(tmp.Guiid, tmp);

					// Supplies and inverters receive the project's product type as their ProdTypes
					// value.
					tmp.SetParamValue(this, "ProdTypes", new string[1, 1] { { ((int)this.productType).ToString() } }, false);

					break;

				case "IN":

					tmp = new Unit();

					tmp.TypeOfUnit = this.inverter;

					tmp.Guiid = unitTypeId;

					tmp.CreateDefaultParams(this);

					tmp.Father = this.allUnits[parentId] as Unit;

					(this.allUnits[parentId] as Unit).Sons.Add(tmp.Guiid, tmp);

					this.allUnits.Add(tmp.Guiid, tmp);

					tmp.SetParamValue(this, "ProdTypes", new string[1, 1] { { ((int)this.productType).ToString() } }, false);

					break;

				case "MO":

					tmp = new Unit();

					tmp.TypeOfUnit = this.motor;

					tmp.Guiid = unitTypeId;

					tmp.CreateDefaultParams(this);

					tmp.Father = this.allUnits[parentId] as Unit;

					(this.allUnits[parentId] as Unit).Sons.Add(tmp.Guiid, tmp);

					this.allUnits.Add(tmp.Guiid, tmp);

					break;

				case "RN":

					tmp = new Unit();

					tmp.TypeOfUnit = this.reduction;

					tmp.Guiid = unitTypeId;

					tmp.CreateDefaultParams(this);

					tmp.Father = this.allUnits[parentId] as Unit;

					(this.allUnits[parentId] as Unit).Sons.Add(tmp.Guiid, tmp);

					this.allUnits.Add(tmp.Guiid, tmp);

					break;

				case "MS":

					tmp = new Unit();

					tmp.TypeOfUnit = this.mechanics;

					tmp.Guiid = unitTypeId;

					tmp.CreateDefaultParams(this);

					tmp.Father = this.allUnits[parentId] as Unit;

					(this.allUnits[parentId] as Unit).Sons.Add(tmp.Guiid, tmp);

					this.allUnits.Add(tmp.Guiid, tmp);

					break;

				case "MN":

					tmp = new Unit();

					tmp.TypeOfUnit = this.motion;

					tmp.Guiid = unitTypeId;

					tmp.CreateDefaultParams(this);

					tmp.Father = this.allUnits[parentId] as Unit;

					(this.allUnits[parentId] as Unit).Sons.Add(tmp.Guiid, tmp);

					this.allUnits.Add(tmp.Guiid, tmp);
					break;
			}
			return ReturnType.No_Error;
		}

		/// <summary>
		/// Prepares and fetches the selection list for a unit in four progress steps: synchronize
		/// with "recalc", refresh request parameters, push inputs as a "subtree" from the "list"
		/// location, and ask for the selection. Only the result of the last step is returned.
		/// </summary>
		internal ReturnType GetList(string action, string unitId, out string[,] retValues)
		{
			ReturnType res = ReturnType.No_Error;

			retValues = null;

			ConfigProjInterface.PIRaiseAction("progress", "init", "max;4");

			Tick(1);

			res = SynchronizeUnits("recalc", unitId);

			Tick(1);

			res = SetRequestParams(this.GlobalUnit);

			Tick(1);

			res = SetConfInputParams("subtree", unitId, "list");

			Tick(1);

			res = UserSelection(action, unitId, out retValues);

			ConfigProjInterface.PIRaiseAction("progress", "ready", "");

			return res;
		}

		/// <summary>
		/// Reads a selection list or its column definitions from the design side for a unit, or for
		/// the special ID "USERGEAR", which is sent without a unit lookup. A real unit must be
		/// synchronized, and its invalidation flags are reset. "GetList" returns the rows,
		/// converting each cell in SI mode with the unit named in row 1 of the column definitions.
		/// "GetDef" returns the definitions, with labels converted in SI mode. Other actions return
		/// a null array with No_Error.
		/// </summary>
		public ReturnType UserSelection(string action, string guiid, out string[,] retValues)
		{
			Unit tiedU = null;

			ReturnType result;

			string[,] values = null;

			string[,] unitRes = null;

			bool isSIUnit = false;

			UnitParam tmp = null;

			int iterVal, iterVal2;

			retValues = null;

			iterVal = 0;

			iterVal2 = 0;

			if (guiid != "USERGEAR")
			{
				//** Unit is selected **//
				tiedU = (Unit)AllUnits[guiid];

				if (tiedU == null)
				{
					Module.SetLastErrorTxt("Couldn't find unit.", ErrorType.Normal);

					return ReturnType.Failure;
				}

				tiedU.InvalidateFirst = false;

				tiedU.InvalidateUser = System.Windows.Forms.DialogResult.No;

				if (tiedU.ConfID == string.Empty)
				{
					Module.SetLastErrorTxt("Not a dimensioned unit.", ErrorType.Normal);

					return ReturnType.Failure;
				}
			}

			//** What Units to use? **//
			tmp = (UnitParam)GlobalUnit.UnitParamsCol["ParUnit"];

			if (tmp.Value == "0")
			{
				//** SI Units - unused **/
				isSIUnit = false;
			}
			else if (tmp.Value == "1")
			{
				//** SI-Units - used **//
				isSIUnit = true;
			}
			else
			{
				Module.SetLastErrorTxt("Unrecognized unit found", ErrorType.Normal);

				return ReturnType.Unit_Not_Found;
			}

			switch (action)
			{
				case "GetList":

					Tick(1);

					// Column definitions are fetched first, because row 1 of them gives each
					// column's unit for conversion.
					if (guiid != "USERGEAR")
					{
						result = this.ConfigDesignInterface.DoAction("UserSelection", "GetDef", tiedU.ConfID, ref values);
					}
					else
					{
						result = this.ConfigDesignInterface.DoAction("UserSelection", "GetDef", "USERGEAR", ref values);
					}

					if (values == null || result != ReturnType.No_Error)
					{
						Module.SetLastErrorTxt("Couldn't read UserSelection.", ErrorType.Normal);

						return ReturnType.Failure;
					}

					Tick(1);

					if (guiid != "USERGEAR")
					{
						result = this.ConfigDesignInterface.DoAction("UserSelection", action, tiedU.ConfID, ref unitRes);
					}
					else
					{
						result = this.ConfigDesignInterface.DoAction("UserSelection", action, "USERGEAR", ref unitRes);
					}

					if (unitRes == null || result != ReturnType.No_Error)
					{
						Module.SetLastErrorTxt("Couldn't read UserSelection.", ErrorType.Normal);

						return ReturnType.Failure;
					}

					retValues = new string[unitRes.GetLength(0), unitRes.GetLength(1)];

					Tick(1);

					//** Make a string array using values and RefTable results **//
					iterVal = 0;

					for (; iterVal < unitRes.GetLength(0); iterVal++)
					{
						iterVal2 = 0;

						for (; iterVal2 < unitRes.GetLength(1); iterVal2++)
						{
							if (isSIUnit)
							{
								retValues[iterVal, iterVal2] = System.Convert.ToString(
										Module.ConvValue(
											unitRes[iterVal, iterVal2],
											values[1, iterVal2],
											isSIUnit, 0)
										);
							}
							else
							{
								retValues[iterVal, iterVal2] = unitRes[iterVal, iterVal2];
							}
						}
					}

					break;
				case "GetDef":

					if (guiid != "USERGEAR")
					{
						result = this.ConfigDesignInterface.DoAction("UserSelection", action, tiedU.ConfID, ref values);
					}
					else
					{
						result = this.ConfigDesignInterface.DoAction("UserSelection", action, "USERGEAR", ref values);
					}

					if (values == null || result != ReturnType.No_Error)
					{
						Module.SetLastErrorTxt("Couldn't read UserSelection.", ErrorType.Normal);

						return ReturnType.Failure;
					}

					retValues = new string[values.GetLength(0), values.GetLength(1)];

					iterVal = 0;

					for (; iterVal < values.GetLength(0); iterVal++)
					{
						iterVal2 = 0;

						for (; iterVal2 < values.GetLength(1); iterVal2++)
						{
							if (isSIUnit)
							{
								retValues[iterVal, iterVal2] = Module.ConvLabel(values[iterVal, iterVal2]);
							}
							else
							{
								retValues[iterVal, iterVal2] = values[iterVal, iterVal2];
							}
						}
					}
					break;
			}
			return ReturnType.No_Error;
		}

		/// <summary>
		/// Sends the user's choice from a selection list to the design side, then reloads errors,
		/// results from the father down and request parameters. The unit's errors are cleared and
		/// it is invalidated with the [UserSelected] scopes before the ConfID check, so an
		/// unsynchronized unit is still invalidated before Failure is returned.
		/// </summary>
		internal ReturnType SetUserSelection(string guiid, ref string[,] selectedIndex)
		{
			Unit tmpUnit = null;

			string p1 = string.Empty;
			string p2 = string.Empty;

			if (selectedIndex == null)
			{
				Module.SetLastErrorTxt("Couldn't find out unit", ErrorType.Normal);

				return ReturnType.Failure;
			}

			// A first cell of "Index" only sets an information message; the selection is still
			// sent.
			if (selectedIndex[0, 0] == "Index")
			{
				Module.SetLastErrorTxt("Empty list!", ErrorType.Information);
			}

			//** clear possible component erros before sending user selected params to conf **//
			tmpUnit = (Unit)AllUnits[guiid];

			if (tmpUnit == null)
			{
				Module.SetLastErrorTxt("unit not found", ErrorType.Normal);
				return ReturnType.Unit_Not_Found;
			}

			if (tmpUnit.DimErrors != null)
			{
				tmpUnit.DimErrors.Clear();

				tmpUnit.DimErrors = null;
			}

			tmpUnit.DimErrors = new ArrayList();

			p1 = this.GetScope(tmpUnit.Guiid, "[UserSelected]", "DimRule");

			p2 = this.GetScope(tmpUnit.Guiid, "[UserSelected]", "LoadRule");

			tmpUnit.Invalidate(this, p1, p2);

			if (tmpUnit.ConfID == string.Empty)
			{
				Module.SetLastErrorTxt("Not a dimensioned unit.", ErrorType.Normal);

				return ReturnType.Failure;
			}

			ReturnType r = this.ConfigDesignInterface.DoAction("UserSelection", "SetSelection", tmpUnit.ConfID, ref selectedIndex);

			if (r != ReturnType.No_Error)
			{
				Module.SetLastErrorTxt("Couldn't set UserSelection.", ErrorType.Normal);

				return ReturnType.Failure;
			}

			this.GetConfErrors(guiid);

			// Results are reread from the father down so the unit and its siblings show the new
			// choice.
			r = GetConfUnitResults(tmpUnit.Father.Guiid);

			if (r != ReturnType.No_Error)
			{
				ConfigProjInterface.PIRaiseAction("progress", "ready", "");

				Module.SetLastErrorTxt("Error while trying to read results from conf", ErrorType.Normal);

				return ReturnType.Failure;
			}

			if (tmpUnit.Father != null)
			{
				this.SetRequestParams(tmpUnit.Father);
			}

			ConfigProjInterface.PIRaiseAction("progress", "ready", "");
			return ReturnType.No_Error;

		}
	}//end class configuration
}// end namespace
