using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using DRAVEVIO.MCSize.Globals;
using DRAVEVIO.MCSize.Config;


namespace DRAVEVIO.MCSize.Project
{
	/// <summary>
	/// General class for handling of a motor configuration project.
	/// The object performs dimensioning, printout, import/export and showMessageBox functions.
	/// </summary>
	public class ProjectInterface
	{
		/// <summary>
		/// Event that initiates a message box on the GUI.
		/// </summary>
		/// <returns>The answer from a GUI message box. This function does not actally include any error-handling. It´s the 
		/// GUI that cares of the type of message shown on the screen.
		/// </returns>
		public event ShowMessageBox ShowMsgBox;

		/// <summary>
		/// Event that is raised from this layer to the GUI.
		/// </summary>
		public event Action RaiseAction;		

	
		#region Public methods
		/// <summary>
		/// Constructor.
		/// </summary>
		public ProjectInterface()
		{
			mod = new Module();
		}

		/// <summary>
		/// Initializes a project inteface.
		/// </summary>
		/// <returns>Returnvalue
		/// <list type="bullet">
		/// <item>
		/// <description>0 - OK</description></item>
		/// <item>
		/// <description>1 - Failed; Error occured during initialization</description></item>
		/// </list></returns>
        public ReturnType InitProjectHandler()
        {
            // The designer is created fresh on every call, while config, persistent and reports
            // are reused if they already exist and only rewired to it.
            mod.ConfigApp = new DRAVEVIO.MCSize.Config.Designer();
            ReturnType res = mod.ConfigApp.InitComponent();
            if (res != ReturnType.AllOK)
            {
                string[] errTxt = null;
                mod.ConfigApp.GetErrors(ref errTxt);
                // Only the first error text is kept as the last error; the remaining texts are
                // dropped.
                Module.SetLastErrorTxt(errTxt[0], ErrorType.Exclamation);
                return res;
            }
            // The status handler is attached only after a successful init, so a failed init leaves
            // no progress forwarding.
            mod.ConfigApp.RaiseStatusEvent += new Status(ConfigApp_RaiseStatusEvent);
      
            if (config == null)
            {
                config = new Configuration();
            }
            // Configuration needs both the designer and this interface before InitProdParams runs,
            // because it calls back through them.
            config.ConfigDesignInterface = mod.ConfigApp;
            config.ConfigProjInterface = this;
            config.InitProdParams();

            if (persistent == null)
            {
                persistent = new ProjectPersistent();
            }
            persistent.Config = config;

            if (reports == null)
            {
                reports = new Reports();
            }
            // InitReports runs before Config is assigned, so it must not depend on the
            // configuration.
            reports.InitReports();
            reports.Config = config;
            reports.ReportHandler.Config = config;
            return ReturnType.AllOK;
        }

        /// <summary>
        /// Resets all computation alreay performed in the Dimensioning Engine. This function is used when a new configuration
        /// is to be performed, and has to be called before any new dimensioning can be done.
        /// </summary>
        /// <returns>Returnvalue
        /// <list type="bullet">
        /// <item>
        /// <description>0 - OK</description></item>
        /// </list></returns>
        private ReturnType ResetComputation()
        {
            string[,] outputParam = null;
            if (config != null)
            {
                if (config.AllUnits != null)
                {


                    // Only inverter and rectifier units are reset in the engine; other unit types
                    // are skipped.
                    foreach (Unit unit in config.AllUnits.AllValues)
                    {
                        if (unit.TypeOfUnit.UnitTypeName == NodeType.Inverter)
                        {
                            config.ConfigDesignInterface.DoAction("ResetComputation", NodeType.Inverter.ToString(), unit.ConfID, ref outputParam);
                        }
                        else if (unit.TypeOfUnit.UnitTypeName == NodeType.Rectifier)
                        {

                            config.ConfigDesignInterface.DoAction("ResetComputation", NodeType.Rectifier.ToString(), unit.ConfID, ref outputParam);
                        }
                    }
                }
            }
            return ReturnType.AllOK;
        }

		/// <summary>
		/// Main public function to be called in order to interact with the project. Performs different actions depending on the value of action. 
		/// </summary>
		/// <param name="action">The action that is to be performed
		/// <list type="bullet">
		/// <item>
		/// <description>Calculate</description></item>
		/// <item>
		/// <description>Get<subaction></description></item>
		/// <item>
		/// <description>PrintReport<subaction></description></item>
		/// <item>
		/// <description>ComponentVersions</description></item>
		/// </list></param>
		/// <param name="subAction">String value further describing the action that is to be performed.</param>
		/// <param name="guiid">The project unit id, i.e. against which unit is the action performed e.g. "GL0". If not using multiple
		/// motors according to the heading sheet, or if not printing to excel/aditive managers, this value is not used.</param>
		/// <param name="outputParam">The input and output parameter</param>
		/// <returns>Returnvalue
		/// <list type="bullet">
		/// <item>
		/// <description>0 - OK</description></item>
		/// <item>
		/// <description>1 - Failed; Error occured during processing</description></item>
		/// </list></returns>
		public ReturnType ProjAction(string action, string subAction, string guiid, ref string[,] outputParam)
		{

            // The last error is cleared on entry, so GetLastError reports only what this call set.
            Module.SetLastErrorTxt(string.Empty, ErrorType.NoError);
			ReturnType returnCode = ReturnType.AllOK;

			switch (action)
			{

				case "PrintReport":
					Module.SetEnglishCulture();
					isReportViewed = true;
                    //This is to always restore the file path between calls 
                    reports.Excel.XLFileName = string.Empty;

                    reports.Excel.NewInstance = false;

					switch (subAction)
					{
						case "pds":
							returnCode = reports.PrintProjectDataSheet(false);
							break;
						case "ptds":
							returnCode = reports.PrintProjectTechnicalDataSheet(false);
							break;
						case "all":
							returnCode = reports.PrintAllDataSheets(false);
							break;
						case "unit":
							returnCode = reports.PrintReport(guiid,false);
							break;
						case "other":
							returnCode = reports.PrintOther(guiid, false);
							break;
						case "dutycycle":
							returnCode = reports.PrintDutyCycle(guiid, false);
							break;
						default:
							Module.SetLastErrorTxt("SubAction not found",ErrorType.Error);
							// This early return skips RestorePreviousCulture, so the English
							// culture stays active after an unknown subaction.
							return ReturnType.Failed;
					}

					Module.RestorePreviousCulture();
					break;

				case "PrintReportPreview":
					isReportViewed = true;
					// outputParam must already hold at least one cell; a non-empty path opens that
					// file in a new Excel instance.
					if (!outputParam[0, 0].Equals(""))
					{
						reports.Excel.XLFileName = outputParam[0, 0];
						reports.Excel.NewInstance = true;
					}
					else
					{
						reports.Excel.XLFileName = "";
						reports.Excel.NewInstance = false;
					}
					
					Module.SetEnglishCulture();
					switch (subAction)
					{
						case "pds":
							returnCode = reports.PrintProjectDataSheet(true);
							break;
						case "ptds":
							returnCode = reports.PrintProjectTechnicalDataSheet(true);
							break;
						case "all":
							returnCode = reports.PrintAllDataSheets(true);
							break;
						case "unit":
							returnCode = reports.PrintReport(guiid, true);
							break;
						case "other":
							returnCode = reports.PrintOther(guiid, true);
							break;
						case "dutycycle":
							returnCode = reports.PrintDutyCycle(guiid, true);
							break;
						default:
							Module.SetLastErrorTxt("SubAction not found",ErrorType.Error);
							return ReturnType.Failed;
					}
					Module.RestorePreviousCulture();
					break;

				case "PrintHarmonicsPreview":
					reports.Excel.XLFileName = "";
					reports.Excel.NewInstance = false;
					isReportViewed = true;
					// The first cell is read before the harmonics simulation overwrites
					// outputParam with the spectrum.
					string theguiid = outputParam[0,0];

					// The simulation's return code is ignored; the spectrum is whatever it leaves
					// in cell [0,0].
					ProjAction("Harmonics", "Simulate", guiid, ref outputParam);
					string spectrum = outputParam[0, 0];
					
					Module.SetEnglishCulture();
					returnCode = reports.PrintHarmonics(theguiid, spectrum, subAction, true, guiid);
					Module.RestorePreviousCulture();
					break;

				case "Calculate":
					// Calculate and PartialCalculate both call Dimension in the same way; the
					// subaction decides the scope.
					returnCode = config.Dimension(subAction, guiid);
					break;

				case "Get":
					switch (subAction)
					{
						case "ProdType":	
							outputParam = new string[1, 1];
							outputParam[0, 0] = Enum.GetName(typeof(DRAVEVIO.MCSize.Globals.ProductType), config.ProdType);	
							return ReturnType.AllOK;
						default:
							// An unknown Get subaction fails without setting an error text.
							return ReturnType.Failed;
					}

				case "Harmonics":
					returnCode = config.DoHarmonics(action, subAction, guiid, ref outputParam);
					break;

				case "ComponentVersions":
					returnCode = config.GetComponentInfo(out outputParam);
					break;

				case "DBGENERALINFO":
					returnCode = config.ConfigDesignInterface.DoAction(action, subAction, "", ref outputParam);
					break;

				case "DimErrors":
					returnCode = config.GetDimErrors(subAction, guiid,  out outputParam);
					break;

                case "SetMDBLocation":
                    this.AcMotorsPath = outputParam[0, 0];
                    break;

				case "Confirm":
					returnCode = config.ConfirmInvalidateUnit(guiid, subAction);
					break;
					
                case "PartialCalculate":
                    returnCode = config.Dimension(subAction, guiid);
					break;

				case "UserSelection":
					switch (subAction)
					{
						case "GetList":
							returnCode = config.GetList(subAction, guiid, out outputParam);
							break;
						case "SetSelection":
                            returnCode = config.SetUserSelection(guiid, ref outputParam);
							break;
						case "GetDef":
							returnCode = config.GetList(subAction, guiid, out outputParam);
							break;
					}
					break;

				case "ValidateExisting":
					// The cast requires guiid to name an existing unit in AllUnits.
					returnCode = (config.AllUnits[guiid] as Unit).ValidateExistingMotorParameters();
					break;

				case "Debug":
					returnCode = config.GetDebug(guiid, out outputParam);
					break;

				default:
					Module.SetLastErrorTxt("Action not found.", ErrorType.Error);
					// Unknown actions return WrongInput rather than Failed.
					return ReturnType.WrongInput;
			}

			return returnCode;
		}

		/// <summary>
		/// Creating a new unit configurations. Removes all units from the configuration and uses the default numbers.
		/// </summary>
		/// <param name="productType">Value:
		/// <list type="bullet">
		/// <item>
		/// <description>SJM - Squirrel Motor</description></item>
		/// <item>
		/// <description>DCM - DCM Motor</description></item>
		/// <item>
		/// <description>ACMV - AC Modular VSD</description></item>
		/// <item>
		/// <description>ACMACM - AC ACS800 Regen</description></item>
		/// <item>
		/// <description>ACMDCF - AC Direct Converter</description></item>
		/// </list></param>
		/// <returns>Returnvalue
		/// <list type="bullet">
		/// <item>
		/// <description>0 - OK</description></item>
		/// <item>
		/// <description>1 - Failed; Error occured during processing</description></item>
		/// </list></returns>
		public ReturnType NewProject(ProductType productType)
		{
			string[,] outputParam = null;
			// The engine computations must be reset while the old units still exist, because
			// ResetComputation walks config.AllUnits.
			ResetComputation();

			config.Reset();
			config.ConfigDesignInterface.DoAction("Reset", "", "", ref outputParam);
			
			// Destroy runs after both resets, and the defaults for the new product type are then
			// built on an empty configuration.
			config.Destroy();

            ReturnType returnCode = config.InitDefaults(productType);
			return returnCode;
		}

		/// <summary>
		/// Gets the 2 dimentional array (as written in the Requirement section of an unit in the heading sheet) that 
		/// represents the requirements for a specific unit
		/// </summary>
		/// <param name="unitID">The name of the unit</param>
		/// <param name="gridName">Always "matrix"</param>
		/// <param name="reqOutput">The output parameter</param>
		/// <returns>Returnvalue
		/// <list type="bullet">
		/// <item>
		/// <description>0 - OK</description></item>
		/// <item>
		/// <description>1 - Failed; Error occured during processing</description></item>
		/// </list></returns>
		public ReturnType GetRequirementGrid(string unitID, string gridName, out string[,] reqOutput)
		{
			reqOutput = null;
			return config.GetRequirementGrid(unitID, gridName, out reqOutput);
		}

		/// <summary>
		/// Gets a hash list (i.e. it binds a value to a key, as in a Dictionary in c#) with all the possible values for a certain optional in the
		/// heading sheet. This is used to let GUI:s create a list of possible selections in GUI-specific comboboxes.
		/// </summary>
		/// <param name="unitID">The name of the unit.</param>
		/// <param name="parName">Name of the parameter.</param>
		/// <param name="listOutput">The output parameter.</param>
		/// <returns>Returnvalue
		/// <list type="bullet">
		/// <item>
		/// <description>0 - OK</description></item>
		/// <item>
		/// <description>1 - Failed; Error occured during processing</description></item>
		/// </list></returns>
		public ReturnType GetEnumList(string unitID, string parName, out string[,] listOutput)
		{
			listOutput = null;
			// An empty unit id together with "ProdTypes" reads the product-type list from the
			// inverter parameters; column 1 holds Data instead of an enum index.
			if (unitID == "" && parName == "ProdTypes")
			{
				ProdParam param = config.Inverter.GetParameter(parName);
				// An empty list is reported as a failure rather than returned as an empty array.
				if (param.Items.Count == 0)
				{
					Module.SetLastErrorTxt("No enumeration list for parameter.", ErrorType.Error);
					return ReturnType.Failed;
				}
				
				listOutput = new string[param.Items.Count,2];
				int i=0;
				foreach (ParItem item in param.Items)
				{
					listOutput[i,0] = item.Item;
					listOutput[i,1] = item.Data;
					i++;
				}
			}
			else if (unitID != "" && parName != "")
			{
				Unit myUnit = (Unit)config.AllUnits[unitID];
				HashList enums = myUnit.GetEnumList(parName, config);
                if (enums == null)
                {
                    Module.SetLastErrorTxt("No enumeration list for parameter.", ErrorType.Error);
                    return ReturnType.Failed;
                }

				// Rows follow the HashList order; column 1 holds the EnumIndex as text, e.g. a
				// third item gives "2".
				listOutput = new string[enums.Count,2];
				int i = 0;
				foreach (ParItem item in enums.AllValues)
				{
					listOutput[i,0] = item.Item;
					listOutput[i, 1] = ((ParItem)item).EnumIndex.ToString();
					i++;
				}
			}
			else
			{
				// One of unitID or parName is empty without matching the ProdTypes case.
				return ReturnType.WrongInput;
			}
			return ReturnType.AllOK;
		}

		/// <summary>
		/// This method is used to set any heading sheet value.
		/// </summary>
		/// <param name="unitID">The name of the unit, e.g. "GL0"</param>
		/// <param name="parName">The name of the parameter, e.g. "ProdTypes"</param>
		/// <param name="values">The new value for the parameter, in GUI-format</param>
		/// <returns>Returnvalue
		/// <list type="bullet">
		/// <item>
		/// <description>0 - OK</description></item>
		/// <item>
		/// <description>1 - Failed; Error occured during processing</description></item>
		/// </list></returns>
		public ReturnType SetUnitPar(string unitID, string parName, string[,] values)
		{
			return config.SetUnitPar(unitID, parName, values);
		}

		/// <summary>
		/// This method is used to retrieve any heading sheet value.
		/// </summary>
		/// <param name="unitID">The name of the unit, e.g. "GL0"</param>
		/// <param name="parName">The name of the parameter, e.g. "ProdTypes"</param>
		/// <param name="values">The value of the parameter, in GUI-format</param>
		/// <returns>Returnvalue
		/// <list type="bullet">
		/// <item>
		/// <description>0 - OK</description></item>
		/// <item>
		/// <description>1 - Failed; Error occured during processing</description></item>
		/// </list></returns>
		public ReturnType GetUnitPar(string unitID, string parName, out string[,] values)
		{
			values = null;
			return config.GetUnitPar(unitID, parName, out values);
		}

        public bool IsReportViewed
        {
            get { return isReportViewed; }
        }

        /// <summary>
        /// True when the GL0 parameter "ParUnit" is "0"; any other value counts as not metric.
        /// </summary>
        public bool IsMetric
        {
            get {
                string[,] returnedvalues;
                GetUnitPar("GL0", "ParUnit", out returnedvalues);

                if (returnedvalues[0, 0].Equals("0"))
                    return true;
                else
                    return false;
                 }
        }
		/// <summary>
		/// Gets a tree of all units, e.g. "<"/>ROOT<">"/>GL0<">"/>TR1<">"/>INV1". This function is usefull when creating a GUI displaying all existing
		/// units the configuration.
		/// </summary>
		/// <param name="resOutput">The output parameter</param>
		/// <returns>Returnvalue
		/// <list type="bullet">
		/// <item>
		/// <description>0 - OK</description></item>
		/// <item>
		/// <description>1 - Failed; Error occured during processing</description></item>
		/// </list></returns>
		public ReturnType GetUnitTree(out string[,] resOutput)
		{
			resOutput = null;
			Unit go = config.GlobalUnit;
			// The array list is switched on only while the tree is built and switched off again
			// afterwards.
			config.CreateArrayList(true);
			config.GetUnitTree(out resOutput, go);
			config.CreateArrayList(false);
			return ReturnType.AllOK;

		}
		/// <summary>
		/// Gets the result for a unit in e.g. a heading sheet.
		/// </summary>
		/// <param name="unitID">The name of the unit, e.g. "GL0"</param>
		/// <param name="resName">The name of the parameter, e.g. "ParidlPower_max"</param>
		/// <param name="resValues">The value of the parameter, in GUI-format</param>
		/// <returns>Returnvalue
		/// <list type="bullet">
		/// <item>
		/// <description>0 - OK</description></item>
		/// <item>
		/// <description>1 - Failed; Error occured during processing</description></item>
		/// </list></returns>
		public ReturnType GetUnitResult(string unitID, string resName, out string[,] resValues)
		{
			resValues = null;
			return config.GetUnitResult(unitID, resName, out resValues);
		}

		/// <summary>
		/// Gets graph result for a unit, e.g curve result whoes result is presented with two arrays <value>x</value> and <value>y</value>
		/// </summary>
		/// <param name="unitID">The name of the unit, e.g. "GL0"</param>
		/// <param name="resName">The name of the parameter, e.g. "MPI"</param>
		/// <param name="resValues">The value of the parameter, i.e. a two dimensional array were the first coulmn is the x-values, 
		/// and the second column is the y values</param>
		/// <returns>Returnvalue
		/// <list type="bullet">
		/// <item>
		/// <description>0 - OK</description></item>
		/// <item>
		/// <description>1 - Failed; Error occured during processing</description></item>
		/// </list></returns>
		public ReturnType GetUnitGraphResult(string unitID, string resName, out string[,] resValues)
		{
			resValues = null;
			return config.GetUnitGraphResult(unitID, resName, out resValues);
		}

        /// <summary>
        /// Same as the string-array overload, but returns the curve as a HashList.
        /// </summary>
        public ReturnType GetUnitGraphResult(string unitID, string resName, out HashList resValues)
        {
            resValues = null;
            return config.GetUnitGraphResult(unitID, resName, out resValues);
        }

		/// <summary>
		/// Gets the ID of the child of a given ID. This function is used to discover the IDs in the GUI-format, as well as to discover
		/// all possible children to a certain father. E.g. Transformer 2 (ID TR1) is the child of Grid 0 (ID GL0).
		/// When receiving the value "error", try the same method again. The error is raised because of an optional is inorrectly set
		/// in the hs, and is corrected in a second run of the method.
		/// </summary>
		/// <param name="fatherID">The father ID.</param>
		/// <returns>The child ID.</returns>
		public string GetChildID(string fatherID)
		{
			return config.GetChildID(fatherID);
		}

        public string GetRecentId(string fatherID)
        {
            return config.GetRecentId(fatherID);
        }

		/// <summary>
		/// Gets the father ID of a given ID. This function is used to discover the IDs in the GUI-format, as well as to discover
		/// all possible fathers to a certain child. E.g. Grid 0 (ID GL0) is the father of Transformer 2 (ID TR1).
		/// </summary>
		/// <param name="childId">The child ID.</param>
		/// <returns>The father ID.</returns>
		public string GetFatherId(string childId)
		{
			return config.GetFatherId(childId);
		}

		internal void PIRaiseAction(string action, string subAction, string value)
		{
			// Raising this with no subscriber throws, so the GUI must subscribe before any project
			// operation.
			RaiseAction(action, subAction, value);
		}

		internal DialogResult PIShowMsgBox(string prompt, string title, MessageBoxButtons buttons, ErrorType errType)
		{
			// Requires a subscriber; the GUI's answer is returned unchanged.
			return ShowMsgBox(prompt, title, buttons, errType);
		}

		private void ConfigApp_RaiseStatusEvent(string eventName, string Value)
		{
			// Engine status events are forwarded to the GUI as "progress" actions.
			RaiseAction("progress", eventName, Value);
		}

		/// <summary>
		/// Gets the result for a unit connected to a grid, e.g a dimensioned complete drive. The result is presented
		/// as a two dimnensional array, as in the grid result section of a heading sheet.
		/// </summary>
		/// <param name="unitID">The name of the unit, e.g. "TD0"</param>
		/// <param name="resName">The name of the parameter, e.g. "HS_Positions"</param>
		/// <param name="resValues">The value of the parameter, in GUI-format</param>
		/// <returns>Returnvalue
		/// <list type="bullet">
		/// <item>
		/// <description>0 - OK</description></item>
		/// <item>
		/// <description>1 - Failed; Error occured during processing</description></item>
		/// </list></returns>
		public ReturnType GetUnitGridResult(string unitID, string resName, out string[,] resValues)
		{
			resValues = null;
			return config.GetUnitGridResult(unitID, resName, out resValues);
		}

		/// <summary>
		/// Saves the project to a specific file.
		/// </summary>
		/// <param name="filePathName">Full path name of the file.</param>
		public void SaveProject(string filePathName)
		{
			persistent.SaveProjectXml(filePathName);
		}

		/// <summary>
		/// Opens a project from a specific file.
		/// </summary>
		/// <param name="filePathName">Full path name of the file.</param>
		/// <returns>Returnvalue
		/// <list type="bullet">
		/// <item>
		/// <description>0 - OK</description></item>
		/// <item>
		/// <description>1 - Failed; Error occured during processing</description></item>
		/// </list></returns>
		public ReturnType OpenProject(string filePathName)
		{
			ReturnType result = ReturnType.AllOK;

			ResetComputation();
			// Units are cleared before loading, so a failed load leaves an empty configuration.
			config.Reset();

			RaiseAction("progress", "init", "max;100");
			// Progress is started here; on failure "ready" is raised below so the GUI can close
			// it.
			RaiseAction("progress", "tick", "max;2");
			// Format "1" means the argument is a file path; format "2" would treat it as XML text.
			result = persistent.LoadProjectXml(filePathName, "1");
			if (result != ReturnType.AllOK)
			{
				RaiseAction("progress", "ready", "");
				Module.SetLastErrorTxt("File format not recognized",ErrorType.Error);
			}

			return result;
		}

		/// <summary>
		/// Removes the copied units, e.g. the Aditive manager units. Used to make it possible to remove and add a copy everytime
		/// the user selects a new motor.
		/// </summary>
		/// <param name="unitId">The id of the unit to be removed, e.g. "MC1"</param>
		/// <returns>Returnvalue
		/// <list type="bullet">
		/// <item>
		/// <description>0 - OK</description></item>
		/// <item>
		/// <description>1 - Failed; Error occured during processing</description></item>
		/// </list></returns>
		public ReturnType RemoveCopyUnits(string unitId)
		{
			return config.RemoveCopyUnits(unitId);
		}

		/// <summary>
		/// Copies multiple units (optionals, parameters, possible children, results etc.) between configurations.
		/// Used in order to move Additives, control units and mtm modules. These units can then be removed when not in use.
		/// The application keeps a valid copy in "Multiple motor conf".
		/// </summary>
		/// <param name="unitIds">The ids of the units to be copied.</param>
		/// <returns>Returnvalue
		/// <list type="bullet">
		/// <item>
		/// <description>0 - OK</description></item>
		/// <item>
		/// <description>1 - Failed; Error occured during processing</description></item>
		/// </list></returns>
		public ReturnType CopyMultipleUnits(string[] unitIds)
		{
			return config.CopyMultipleUnits(unitIds);
		}

		/// <summary>
		/// Pastes units to a specific father, used to paste the Aditive manager units that have been copied to "Multiple motor conf".
		/// </summary>
		/// <param name="fatherId">The id of the father to be pasted to.</param>
		/// <returns>Returnvalue
		/// <list type="bullet">
		/// <item>
		/// <description>0 - OK</description></item>
		/// <item>
		/// <description>1 - Failed; Error occured during processing</description></item>
		/// </list></returns>
		public ReturnType PasteUnits(string fatherId)
		{
			return config.PasteUnits(fatherId);
		}

		/// <summary>
		/// Deletes a specific unit. 
		/// </summary>
		/// <param name="unitId">The id of the unit to be deleted.</param>
		/// <returns>Returnvalue
		/// <list type="bullet">
		/// <item>
		/// <description>0 - OK</description></item>
		/// <item>
		/// <description>1 - Failed; Error occured during processing</description></item>
		/// </list></returns>
		public ReturnType DeleteUnits(string unitId)
		{
			return config.DeleteUnits(unitId);
		}

		/// <summary>
		/// Inserts any specific unit into the configuration and initializes the default values for that unit.
		/// </summary>
		/// <param name="fatherId">The id of the father into which to insert the unit.</param>
		/// <param name="insertDMM">True if the Double Machine Module is to be inserted, false otherwise.</param>
		/// <returns>Returnvalue
		/// <list type="bullet">
		/// <item>
		/// <description>0 - OK</description></item>
		/// <item>
		/// <description>1 - Failed; Error occured during processing</description></item>
		/// </list></returns>
		public ReturnType InsertUnits(string fatherId, bool insertDMM)
		{
			return config.InsertUnits(fatherId, insertDMM);
		}

		/// <summary>
		/// Gets the last error that occurred.
		/// </summary>
		/// <param name="errTxt">The error text.</param>
		/// <param name="errType">Type of the error.</param>
		/// <param name="errNo">The error number.</param>
		/// <returns>Returnvalue
		/// <list type="bullet">
		/// <item>
		/// <description>0 - OK</description></item>
		/// <item>
		/// <description>1 - Failed; Error occured during processing</description></item>
		/// </list></returns>
		public ReturnType GetLastError(out string errTxt, out ErrorType errType, out int errNo)
		{
			return Module.GetLastError(out errTxt, out errType, out errNo);
		}

		#endregion

		#region Private and protected fields

		private bool isReportViewed = false;
		private Configuration config;
		private Module mod;
		private string AcMotorsPath;

		private ProjectPersistent persistent;
		private Reports reports;

        #endregion

    }
}
