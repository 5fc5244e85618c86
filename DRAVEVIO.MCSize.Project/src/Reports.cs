/*
 * Builds printed or previewed reports in Excel for a project. Each public print method follows the
 * same order: it opens a progress display through config.ConfigProjInterface.PIRaiseAction with
 * "init", sends "tick" actions as work proceeds, and finishes with "ready". In between it starts
 * Excel through the XLReport, opens a new workbook, adds report sheets with XLAddReport, has the
 * ReportHandler fill them, and ends with XLPrintOut. InitReports must run, and Config must be set,
 * before any print method, because they all dereference xlReport, reportHandler and config. The
 * serializable classes at the end hold result curves, graphs, named result values and supply
 * parameters.
 */
using System;
using DRAVEVIO.MCSize.Globals;
using DRAVEVIO.MCSize.Project;



namespace DRAVEVIO.MCSize.Project
{
    public class Reports 
    {
        /// <summary>
        /// Excel session that every print method starts, adds sheets to and prints from; it is the
        /// same object InitReports gives to the ReportHandler.
        /// </summary>
        private XLReport xlReport;
        /// <summary>
        /// Project configuration that supplies the product type, the unit tree, the progress
        /// interface and the long unit ids; it is only set through Config.
        /// </summary>
        private Configuration config;
        /// <summary>
        /// Fills the current sheet with data; it writes into the XLReport assigned to it in
        /// InitReports.
        /// </summary>
        private ReportHandler reportHandler;
        
        /// <summary>
        /// Creates both collaborators and wires the new XLReport into the handler, so sheets added
        /// here and data written by the handler end up in one workbook. Assigning Excel later
        /// through the setter changes only this class's field, not reportHandler.Excel.
        /// </summary>
        public void InitReports()
        {
            xlReport = new XLReport();
            reportHandler = new ReportHandler();
            reportHandler.Excel = xlReport;
        }



        #region Properties
        public XLReport Excel
        {
            get
            {
                return xlReport;
            }
            set
            {
                xlReport = value;
            }
        }
        
        public ReportHandler ReportHandler
        {
            get
            {
                return reportHandler;
            }
            set
            {
                reportHandler = value;
            }
        }
        
        public Configuration Config
        {
            get
            {
                return config;
            }
            set
            {
                config = value;
            }
        }
        #endregion

        
        /// <summary>
        /// Project data sheet only. PrintAllReports sizes its progress bar as the unit count plus
        /// 7.
        /// </summary>
        public ReturnType PrintProjectDataSheet(bool isPreview) 
        {
            return PrintAllReports(true, false, false, isPreview);

        }

        /// <summary>
        /// Technical data sheet only. PrintAllReports uses a fixed progress maximum of 10.
        /// </summary>
        public ReturnType PrintProjectTechnicalDataSheet(bool isPreview) 
        {
            return PrintAllReports(false, true, false, isPreview);
        }
        /// <summary>
        /// Sends a "tick" progress action whose argument carries n in the form "max;n". How the
        /// receiving interface uses n is up to that interface.
        /// </summary>
        private void Tick(int n)
        {
            config.ConfigProjInterface.PIRaiseAction("progress", "tick", "max;" + n.ToString());
        }


        /// <summary>
        /// Prints the report kind 7 for one unit. The result is whatever ReportHandler.PrintOther
        /// returns, unless printing fails. Progress is set up as 10 and advanced by 4, 4 and 2.
        /// </summary>
        public ReturnType PrintOther(string guiid, bool isPreview)
        {
            ReturnType ret = ReturnType.RET_OK;
            // Any exception in the steps below only sets RET_ERROR. No error text is recorded, and
            // execution still reaches the final "ready" action.
            try
            {

                config.ConfigProjInterface.PIRaiseAction("progress", "init", "max;10");
                int pages = 1;

                ProductType prodType = config.ProdType;

                Tick(4);
                if (xlReport.XLStart())
                {

                    if (!Excel.XLNewWorkBook())
                    {
                        ret = ReturnType.RET_ERROR;
                        Module.SetLastErrorTxt("Error while creating new workbook.", ErrorType.ERROR_FATAL);
                        return ret;
                    }
                    // Adds one sheet of kind 7, using the configured product type and a page count
                    // of 1.
                    Excel.XLAddReport(7, 1, prodType, pages);

                    Tick(4);
                    
                    // The handler's own return value becomes the method's result, and later steps
                    // do not reset it to RET_OK.
                    ret = ReportHandler.PrintOther(guiid);
                    Tick(2);
                    if (!Excel.XLPrintOut(isPreview))
                    {
                        ret = ReturnType.RET_ERROR;
                        Module.SetLastErrorTxt("Error while printing.", ErrorType.ERROR_FATAL);

                    }
                }
                else
                {
                    // Excel could not be started, so the progress display is closed and the caller
                    // gets RET_NOEXCEL instead of an error.
                    config.ConfigProjInterface.PIRaiseAction("progress", "ready", "max;" + 20);
                    return ReturnType.RET_NOEXCEL;
                }
            }
            catch
            {
                ret = ReturnType.RET_ERROR;
            }
            config.ConfigProjInterface.PIRaiseAction("progress", "ready", "");
            return ret;

        }

        /// <summary>
        /// Prints the single-unit report chosen by the first two characters of guiid. The prefixes
        /// are TR, SU, IN, MO, RN and MS.
        /// </summary>
        public ReturnType PrintReport(string guiid, bool isPreview)
        {

            ReturnType ret;
            string sGuiidTag;

            ProductType prodType;
            int maxTick;

            // Any exception in this block, including a guiid shorter than two characters, is
            // caught below. There it records the message, closes the progress display, quits Excel
            // and returns RET_ERROR.
            try
            {
                
                // The progress maximum of 10 matches the ticks of a unit case: 2 + 3 before the
                // switch, then 3 + 2 inside it. The TR case adds only 1 + 1 + 1, for 8 in total.
                maxTick = 10;
                config.ConfigProjInterface.PIRaiseAction("progress", "init", "max;" + maxTick);

                Tick(2);


                // Long unit ids are created before the ReportHandler is asked to print units by
                // guiid.
                config.CreateLongUnitId();
                prodType = config.ProdType;
                // For example, "IN" followed by any suffix selects the inverter branch. A prefix
                // not listed below adds no sheet, but the workbook is still printed.
                sGuiidTag = guiid.Substring(0, 2);
                Tick(3);

                ret = ReturnType.RET_OK;
                if (Excel.XLStart())
                {
                    // A workbook failure here records the error but does not stop the method: the
                    // switch and XLPrintOut still run, and the method returns RET_ERROR.
                    if (!Excel.XLNewWorkBook())
                    {
                        ret = ReturnType.RET_ERROR;
                        Module.SetLastErrorTxt("Error while creating new workbook.", ErrorType.ERROR_FATAL);
                    }
                    switch (sGuiidTag)
                    {
                        // The TR summary uses sheet kind 0 with GENERIC instead of the configured
                        // product type. It is the same sequence as the project data sheet in
                        // PrintAllReports.
                        case "TR":
                            Excel.XLAddReport(0, 1, ProductType.GENERIC, 1);
                            ReportHandler.PrintProjectInfo(0);
                            Tick(1);

                            ReportHandler.PrintNetwork();
                            Tick(1);

                            ReportHandler.PrintAmbientConditions();
                            Tick(1);

                            ReportHandler.PrintSelectedUnits();
                            
                            

                            break;
                        case "SU":
                            //------------------------- LINE CONVERTER -------------------------
                            Excel.XLAddReport(3, 1, prodType, 1);

                            Tick(3);
                            ReportHandler.PrintLineConverterUnit(guiid);
                            Tick(2);
                            break;
                        case "IN":
                            //------------------------- INVERTER -------------------------
                            Excel.XLAddReport(4, 1, prodType, 1);

                            Tick(3);
                            ReportHandler.PrintInverterUnit(guiid);
                            Tick(2);
                            break;
                        case "MO":
                            //------------------------- MOTOR -------------------------
                            Excel.XLAddReport(5, 1, prodType, 1);
                            Tick(3);
                            ReportHandler.PrintMotor(guiid);
                            Tick(2);
                            break;
                        case "RN":
                            //------------------------- REDUCTION -------------------------
                            Excel.XLAddReport(8, 1, prodType, 1);

                            Tick(3);
                            ReportHandler.PrintReduction(guiid);
                            Tick(2);
                            break;
                        case "MS":
                            //------------------------- Motion & Mechanics -------------------------
                            Excel.XLAddReport(9, 1, prodType, 1);

                            Tick(3);
                            ReportHandler.PrintMotionMechanicsUnit(guiid);
                            Tick(2);
                            break;
                    }

                    // Printing runs after any switch case, and a failure sets RET_ERROR whatever
                    // happened before.
                    if (!Excel.XLPrintOut(isPreview))
                    {
                        ret = ReturnType.RET_ERROR;
                        Module.SetLastErrorTxt("Error while printing.", ErrorType.ERROR_FATAL);
                    }


                }
                else
                {
                    // Excel could not be started: the progress display is closed and RET_NOEXCEL
                    // is returned without entering the catch path.
                    config.ConfigProjInterface.PIRaiseAction("progress", "ready", "");
                    return ReturnType.RET_NOEXCEL;
                }
            }
            catch (Exception exc)
            {
                Module.SetLastErrorTxt(exc.Message, ErrorType.ERROR);
                config.ConfigProjInterface.PIRaiseAction("progress", "ready", "");
                Excel.XlQuit();
                return ReturnType.RET_ERROR;
            }

            config.ConfigProjInterface.PIRaiseAction("progress", "ready", "");
            return ret;
        }





        /// <summary>
        /// Prints the duty-cycle report kind 6 for the unit guiid. Its ticks of 2, 2 and 3 add up
        /// to the progress maximum of 7. This method has no exception handling, so exceptions reach
        /// the caller.
        /// </summary>
        public ReturnType PrintDutyCycle(string guiid, bool isPreview)
        {

            ReturnType ret = ReturnType.RET_OK;

            config.ConfigProjInterface.PIRaiseAction("progress", "init", "max;7");
            // Long unit ids are created before the handler resolves guiid.
            this.Config.CreateLongUnitId();
            Tick(2);
            if (Excel.XLStart())
            {


                // When the workbook cannot be created, the method returns RET_ERROR at once, so no
                // sheet is added and nothing is printed.
                if (!Excel.XLNewWorkBook())
                {
                    ret = ReturnType.RET_ERROR;
                    Module.SetLastErrorTxt("Error while creating new workbook.", ErrorType.ERROR_FATAL);
                    return ret;
                }
                ProductType prodType = config.ProdType;
                Tick(2);

                // Adds one sheet of kind 6, using the configured product type.
                Excel.XLAddReport(6, 1, prodType, 1);
                Tick(3);
                //Print DutyCycle Report
                ReportHandler.PrintDutyCycle(guiid);

                if (!Excel.XLPrintOut(isPreview))
                {
                    ret = ReturnType.RET_ERROR;
                    Module.SetLastErrorTxt("Error while printing.", ErrorType.ERROR_FATAL);

                }
            }
            else
            {
                // Excel could not be started, so the progress display is closed and RET_NOEXCEL is
                // returned.
                config.ConfigProjInterface.PIRaiseAction("progress", "ready", "max;7");
                return ReturnType.RET_NOEXCEL;
            }
            config.ConfigProjInterface.PIRaiseAction("progress", "ready", "");
            return ret;
        }



        /// <summary>
        /// Prints the harmonics report kind 2. The XML parameter and result strings, subAction and
        /// guiid are passed unchanged to the handler together with the configured product type. As
        /// in PrintDutyCycle, the ticks add up to 2 + 2 + 3 = 7, and there is no exception
        /// handling.
        /// </summary>
        public ReturnType PrintHarmonics(string xmlPar,string xmlRes,string subAction, bool preview, string guiid)
        {
            ReturnType ret = ReturnType.RET_OK;



            config.ConfigProjInterface.PIRaiseAction("progress", "init", "max;7");

            Tick(2);
            if (this.Excel.XLStart())
            {
                // A workbook failure returns RET_ERROR here.
                if (!this.Excel.XLNewWorkBook())
                {
                    ret = ReturnType.RET_ERROR;
                    Module.SetLastErrorTxt("Error while creating new workbook.", ErrorType.ERROR_FATAL);
                    return ret;
                }
                
                ProductType prodType = config.ProdType;
                Tick(2);

                this.Excel.XLAddReport(2, 1, prodType, 1);
                Tick(3);
                //Print Harmonics Report
                reportHandler.PrintHarmonics(xmlPar,xmlRes,subAction,guiid,prodType);

                // A print failure is logged and the method returns RET_ERROR.
                if (!this.Excel.XLPrintOut(preview))
                {
                    ret = ReturnType.RET_ERROR;
                    Module.SetLastErrorTxt("Error while printing.", ErrorType.ERROR_FATAL);

                }
            }
            else
            {
                // Excel could not be started, so the progress display is closed and RET_NOEXCEL is
                // returned.
                config.ConfigProjInterface.PIRaiseAction("progress", "ready", "max;7");
                return ReturnType.RET_NOEXCEL;
            }
            
            config.ConfigProjInterface.PIRaiseAction("progress", "ready", "");
            return ret;
        }

        /// <summary>
        /// Full set: project data sheet, technical data sheet and every unit report. The progress
        /// maximum becomes the unit count times 5.
        /// </summary>
        public ReturnType PrintAllDataSheets(bool isPreview) 
        {
            return PrintAllReports(true, true, true,isPreview);
        }

        /// <summary>
        /// Builds one workbook from up to three sections chosen by the flags. pds is the project
        /// data sheet, ptds the technical data sheet and units the per-unit reports. Public callers
        /// only use the combinations (T,F,F), (F,T,F) and (T,T,T). Any other combination sends no
        /// "init" progress action, and nMaxTick stays 0. Sheet page counts come from
        /// CountCurrentDimSons, which adds to the ref counter it is given.
        /// </summary>
        private ReturnType PrintAllReports(bool pds, bool ptds, bool units, bool isPreview)
        {
            int n, p;
            int n1, n2;
            int nUnitCntr = 0;
            int nSupplyCntr = 0;
            int nInverterCntr = 0;
            int nSubUnitCntr = 0;
            int nTotal = 0;
            
            ProductType prType;
            
            
            int nMaxTick = 0;
            string strMetricImperial;

            // A "ParUnit" value of exactly "1" turns MetricImperial on, and any other value turns
            // it off. The workbook is formatted from this flag.
            strMetricImperial = ((UnitParam)config.GlobalUnit.UnitParamsCol["ParUnit"]).Value;
            if (strMetricImperial.Equals("1"))
            {
                this.Excel.MetricImperial = true;
            }
            else
            {
                this.Excel.MetricImperial = false;
            }



            config.CreateLongUnitId();

            Unit unitGetTemp;
            Unit unitTemp;
            Unit unitTempLC;
            Unit unitMotor;
            Unit unitReduction;
            Unit unitMotionMechanics;
            Unit unitInverterToInverter;
            Unit unitSupplyIn;
            Unit unitSupplyOut;
            Unit unitTRAndINV;

            ReturnType ret;
            // The first son of the global unit is the root whose sons are the inverters and
            // supplies walked below. In the MASTER unit section it is later replaced by the
            // collected inverter list.
            unitGetTemp = config.GlobalUnit.Sons[0].Value as Unit;

            prType = config.ProdType;
            if (pds && !ptds && !units)
            {
                
                // For example, 12 units give a progress maximum of 19.
                nMaxTick = config.AllUnits.Count + 7; //all components included in SessionProject, the global unit and 6 computing components.
                config.ConfigProjInterface.PIRaiseAction("progress", "init", "max;" + nMaxTick);
            }
            else if (!pds && ptds && !units)
            {
                nMaxTick = 10; 
                config.ConfigProjInterface.PIRaiseAction("progress", "init", "max;" + nMaxTick);
            }
            else if (pds && ptds && units)
            {
                // For example, 12 units give a progress maximum of 60.
                nMaxTick = config.AllUnits.Count * 5; 
                config.ConfigProjInterface.PIRaiseAction("progress", "init", "max;" + nMaxTick);
            }
            
            
            
            ret = ReturnType.RET_OK;
            Tick(4);
            // When Excel starts, the sections below are added in a fixed order: project data,
            // technical data, then the unit reports. XLSetNextSheet moves on to the next prepared
            // page of the current sheet kind.
            if (this.Excel.XLStart())
            {
                // A workbook failure records the error and sets RET_ERROR, but the sections are
                // still built and printed. Nothing later resets ret to RET_OK.
                if (!this.Excel.XLNewWorkBook())
                {
                    ret = ReturnType.RET_ERROR;
                    Module.SetLastErrorTxt("Error while creating new workbook.", ErrorType.ERROR_FATAL);
                }
                if (pds)
                {
                    // With p fixed at 1, the loop body runs exactly once. The sheet is added with
                    // the GENERIC product type, and page count p is 1.
                    p = 1;
                    Tick(1);
                    this.Excel.XLAddReport(0, p, ProductType.GENERIC, 1);
                    for (n = 1; n <= p; n++)
                    {
                        Tick(1);
                        ReportHandler.PrintProjectInfo(0);
                        Tick(1);
                        ReportHandler.PrintNetwork();
                        Tick(1);
                        ReportHandler.PrintAmbientConditions();
                        Tick(1);
                        ReportHandler.PrintSelectedUnits();
                        Tick(1);
                        // A false result from XLSetNextSheet means there is no further page, so
                        // the loop stops.
                        if (!this.Excel.XLSetNextSheet(0, ProductType.GENERIC))
                        {
                            break;
                        }
                    }


                }
                // The CABINET technical sheet (kind 1) takes the whole root unit as its inverter
                // list.
                if (prType == ProductType.CABINET)
                {

                    if (ptds)
                    {
                        p = 1;
                        Tick(1);
                        this.Excel.XLAddReport(1, p, prType, 1);
                        
                        Tick(1);

                        ReportHandler.PrintProjectInfo(1);

                        Tick(2);
                        ReportHandler.PrintSelectedInverterTech(unitGetTemp);

                    }




                }

                if (prType == ProductType.MASTER)
                {

                    if (ptds)
                    {
                        p = 1;



                        // Temporary container units gather the root's sons by guiid prefix:
                        // inverters under "TR" and supplies under "SU". This lets each group be
                        // printed as one list.
                        unitTRAndINV = new Unit();
                        unitTRAndINV.Guiid = "TR";

                        unitSupplyIn = new Unit();
                        unitSupplyIn.Guiid = "SU";
                        foreach (Unit unitTemp2 in unitGetTemp.Sons.AllValues)
                        {
                            unitTempLC = unitTemp2;
                            if (unitTempLC.Guiid.Substring(0, 2) == "IN")
                            {
                                unitTRAndINV.Sons.Add(unitTempLC.Guiid, unitTempLC);

                            }
                            if (unitTempLC.Guiid.Substring(0, 2) == "SU")
                            {
                                unitSupplyIn.Sons.Add(unitTempLC.Guiid, unitTempLC);
                            }
                        }

                        // The inverter technical sheet is added only when at least one inverter
                        // was found.
                        if (unitTRAndINV.Sons.Count > 0)
                        {
                            Tick(1);
                            this.Excel.XLAddReport(1, 1, prType, 1);
                           
                            Tick(1);

                            ReportHandler.PrintProjectInfo(1);

                            Tick(2);
                            ReportHandler.PrintSelectedInverterTech(unitTRAndINV);

                        }




                        Tick(1);

                        // The last argument is 2 when an inverter technical sheet was added before
                        // the supply sheets, and 1 otherwise. In both cases the page count equals
                        // the number of collected supplies.
                        if (unitTRAndINV.Sons.Count > 0)
                        {
                            this.Excel.XLAddReport(10, unitSupplyIn.Sons.Count, prType, 2);
                        }
                        else
                        {
                            this.Excel.XLAddReport(10, unitSupplyIn.Sons.Count, prType, 1);
                        }
 
                        // Project info is written on every pass, but supply data is printed, and
                        // the sheet advanced, only for supplies in the CURRENT_COMPUTED state.
                        for (n1 = 0; n1 < unitSupplyIn.Sons.Count; n1++)
                        {
                            Tick(1);
                            ReportHandler.PrintProjectInfo(10);

                            Tick(2);
                            unitTemp = unitSupplyIn.Sons[n1].Value as Unit;
                            if (unitTemp.DimState == State.CURRENT_COMPUTED)
                            {
                                ReportHandler.PrintSelectedSupplyTech(unitTemp);
                                if (!this.Excel.XLSetNextSheet(10, prType))
                                {
                                    break;
                                }
                            }
                        }
                    }
                }


                if (units)
                {

                    // CABINET: one inverter page for each currently dimensioned unit under the
                    // root, counted into nUnitCntr.
                    if (prType == ProductType.CABINET)
                    {
                        //------------------- INVERTER -------------------
                        unitGetTemp.CountCurrentDimSons(unitGetTemp, ref nUnitCntr);

                        this.Excel.XLAddReport(4, nUnitCntr, prType, 1);

                        Tick(2);
                        
                        foreach (Unit unitTemp22 in unitGetTemp.Sons.AllValues)
                        {

                            unitTemp = unitTemp22;
                            // nSubUnitCntr is never reset, so after this loop it holds the total
                            // across all inverters. It later sizes the motor, reducer and motion
                            // sheets.
                            unitTemp.CountCurrentDimSons(unitTemp, ref nSubUnitCntr);
                            nTotal = nSubUnitCntr;

                            if (unitTemp.DimState == State.CURRENT_COMPUTED)
                            {
                                ReportHandler.PrintInverterUnit(unitTemp.Guiid);

                                // A break here also skips the Tick(2) of the remaining inverters.
                                if (!this.Excel.XLSetNextSheet(4, prType))
                                {
                                    break;
                                }
                            }

                            Tick(2);
                        }

                    }
                    if (prType == ProductType.MASTER)
                    {
                        // MASTER: two new containers are built again. unitInverterToInverter
                        // collects inverters found directly under the root and, in the loop below,
                        // inverters nested under each supply.
                        unitInverterToInverter = new Unit();
                        unitInverterToInverter.Guiid = "TR";
                        unitSupplyOut = new Unit();
                        unitSupplyOut.Guiid = "SU";
                        
                        //Calc lines to find out how many pages we need

                        
                        unitGetTemp.CountCurrentDimSons(unitGetTemp, ref nUnitCntr); //number of pages all inverters
                        foreach (Unit unitTemp3 in unitGetTemp.Sons.AllValues)
                        {
                            unitTempLC = unitTemp3;
                            if (unitTempLC.Guiid.Substring(0, 2).Equals("IN"))
                            {
                                unitInverterToInverter.Sons.Add(unitTempLC.Guiid, unitTempLC);
                            }
                            if (unitTempLC.Guiid.Substring(0, 2).Equals("SU"))
                            { 
                                unitSupplyOut.Sons.Add(unitTempLC.Guiid, unitTempLC);
                            }
                        }
                        
                        // Counts the currently dimensioned units under the collected supplies. The
                        // count sets the page count of the supply-out sheet (kind 3).
                        unitSupplyOut.CountCurrentDimSons(unitSupplyOut, ref nSupplyCntr); //number of pages SuppliesOut

                        this.Excel.XLAddReport(3, nSupplyCntr, prType, 1); //Supply Out

                        Tick(2);

                        for (n2 = 0; n2 < unitSupplyOut.Sons.Count; n2++)
                        {
                            unitTemp = unitSupplyOut.Sons[n2].Value as Unit;
                            // nInverterCntr accumulates over all supplies and later sets the page
                            // count of the inverter sheet (kind 4).
                            unitTemp.CountCurrentDimSons(unitTemp, ref nInverterCntr);
                            // Inverters hanging under a supply are added to the same collection as
                            // the root-level inverters, so the inverter and downstream sections
                            // include them.
                            for (n1 = 0; n1 < unitTemp.Sons.Count; n1++)
                            {
                                unitTempLC = unitTemp.Sons[n1].Value as Unit;
                                if (unitTempLC.Guiid.Substring(0, 2).Equals("IN"))
                                {
                                    unitInverterToInverter.Sons.Add(unitTempLC.Guiid, unitTempLC);
                                }
                            }

                            // Only computed supplies print a line-converter page. Uncomputed ones
                            // still contribute their nested inverters and a tick.
                            if (unitTemp.DimState == State.CURRENT_COMPUTED)
                            {
                                ReportHandler.PrintLineConverterUnit(unitTemp.Guiid);

                                if (!this.Excel.XLSetNextSheet(3, prType))
                                {
                                    break;
                                }
                            }
                            Tick(2);

                        }

                        this.Excel.XLAddReport(4, nInverterCntr, prType, 1); //Inverter (for only inverters)
                        Tick(2);

                        foreach (Unit unitTemp33 in unitInverterToInverter.Sons.AllValues)
                        {
                            unitTemp = unitTemp33;
                            // As in the CABINET branch, nSubUnitCntr keeps accumulating and later
                            // sizes the motor, reducer and motion sheets.
                            unitTemp.CountCurrentDimSons(unitTemp, ref nSubUnitCntr);
                            if (unitTemp.DimState == State.CURRENT_COMPUTED)
                            {
                                ReportHandler.PrintInverterUnit(unitTemp.Guiid);

                                if (!this.Excel.XLSetNextSheet(4, prType))
                                {
                                    break;
                                }
                            }
                            Tick(2);
                        }
                        // From here on, the motor, reducer and motion loops walk the collected
                        // inverter list instead of the root unit.
                        unitGetTemp = unitInverterToInverter;

                    }

                    //------------------- MOTOR -------------------

                    this.Excel.XLAddReport(5, nSubUnitCntr, prType, 1);
                    // nUnitCntr is reset and re-counted per motor, but the motor sheet is sized
                    // from nSubUnitCntr above.
                    Tick(2);
                    nUnitCntr = 0;
                    foreach (Unit unitInverter in unitGetTemp.Sons.AllValues)
                    {
                        // The motor is taken to be each inverter's first son, found by its first
                        // key. Each level below follows the same first-son rule: inverter, then
                        // motor, then reduction, then motion and mechanics.
                        unitMotor = unitInverter.Sons[unitInverter.Sons.AllKeys.GetValue(0).ToString()] as Unit;
                        unitMotor.CountCurrentDimSons(unitMotor, ref nUnitCntr);

                        if (unitMotor.DimState == State.CURRENT_COMPUTED)
                        {
                            ReportHandler.PrintMotor(unitMotor.Guiid);
                            Tick(1);
                            // Stops when XLSetNextSheet has no further page; uncomputed motors get
                            // no page and no tick.
                            if (!this.Excel.XLSetNextSheet(5, prType))
                            {
                                break;
                            }
                        }

                    }

                    //------------------- REDUCER -------------------

                    this.Excel.XLAddReport(8, nSubUnitCntr, prType, 1);
                    Tick(2);
                    foreach (Unit unitInverter in unitGetTemp.Sons.AllValues)
                    {
                        unitMotor = unitInverter.Sons[unitInverter.Sons.AllKeys.GetValue(0).ToString()] as Unit;
                        //Regardless whether a motor is selected, one reducer must be selected for each inverter
                        unitReduction = unitMotor.Sons[unitMotor.Sons.AllKeys.GetValue(0).ToString()] as Unit;

                        // Only computed reductions print and advance the sheet.
                        if (unitReduction.DimState == State.CURRENT_COMPUTED)
                        {
                            ReportHandler.PrintReduction(unitReduction.Guiid);
	                        Tick(1);
	                        if (!this.Excel.XLSetNextSheet(8, prType))
	                        {
	                            break;
	                        }
                        }

                    }

                    //------------------- MOTION & MECHANICS -------------------

                    this.Excel.XLAddReport(9, nSubUnitCntr, prType, 1);
                    Tick(2);
                    foreach (Unit unitInverter in unitGetTemp.Sons.AllValues)
                    {
                        unitMotor = unitInverter.Sons[unitInverter.Sons.AllKeys.GetValue(0).ToString()] as Unit;
                        //Regardless whether a motor is selected, one reducer must be selected for each inverter
                        unitReduction = unitMotor.Sons[unitMotor.Sons.AllKeys.GetValue(0).ToString()] as Unit;

                        // The motion and mechanics unit is the first son of the reduction, which
                        // is the first son of the motor of each inverter.
                        unitMotionMechanics = unitReduction.Sons[unitReduction.Sons.AllKeys.GetValue(0).ToString()] as Unit;
                        if (unitMotionMechanics.DimState == State.CURRENT_COMPUTED)
                        {
                            ReportHandler.PrintMotionMechanicsUnit(unitMotionMechanics.Guiid);
                            Tick(1);
                            if (!this.Excel.XLSetNextSheet(9, prType))
                            {
                                break;
                            }
                        }

                    }
                }                
            }
            else
            {
                config.ConfigProjInterface.PIRaiseAction("progress", "ready", "");
                return ReturnType.RET_NOEXCEL;
            }

            // The remaining progress is sent as one tick carrying nMaxTick before printing.
            Tick(nMaxTick);

            // A print failure overrides the result with RET_ERROR; otherwise ret keeps its earlier
            // value.
            if (!this.Excel.XLPrintOut(isPreview))
            {
                ret = ReturnType.RET_ERROR;
                Module.SetLastErrorTxt("Error while printing.", ErrorType.ERROR_FATAL);
            }

            config.ConfigProjInterface.PIRaiseAction("progress", "ready", "");
            return ret;
        }
    }

    #region ResultItems

    /// <summary>
    /// One labelled curve. values stays null until a list is assigned.
    /// </summary>
    [Serializable]
    class ResCurveItem
    {
        string label;
        System.Collections.ArrayList values;

        internal ResCurveItem()
        {
            label = "";
            values = null;
        }
        internal string Label
        {
            get { return label; }
            set { label = value; }
        }
        internal System.Collections.ArrayList Values
        {
            get { return values; }
            set { values = value; }
        }
    }

    /// <summary>
    /// A named graph holding a list of curves; the list starts empty but not null.
    /// </summary>
    [Serializable]
    class ResGraph
    {
        string name;
        System.Collections.ArrayList resCurve;

        internal ResGraph()
        {
            name = "";
            resCurve = new System.Collections.ArrayList();
        }
        internal string Name
        {
            get { return name; }
            set { name = value; }
        }
        internal System.Collections.ArrayList ResCurve
        {
            get { return resCurve; }
            set { resCurve = value; }
        }
        /// <summary>
        /// Empties the curve list from the last index down to 0 and then drops it, so ResCurve
        /// returns null afterwards. A second call does nothing because of the null check.
        /// </summary>
        internal void Destory()
        {
            if (this.resCurve != null)
            {
                for (int n = this.resCurve.Count - 1; n >= 0; n--)
                {
                    this.resCurve.RemoveAt(n);
                }
                this.resCurve = null;
            }
        }
    }

    /// <summary>
    /// One result entry as strings: name, display label, unit and value, all empty after
    /// construction.
    /// </summary>
    [Serializable]
    class ResItem
    {
        string name;
        string label;
        string unit;
        string objValue;

        internal ResItem()
        {
            name = "";
            label = "";
            unit = "";
            objValue = "";
        }
        internal string ResName
        {
            get { return name; }
            set { name = value; }
        }
        internal string Label
        {
            get { return label; }
            set { label = value; }
        }
        internal string Unit
        {
            get { return unit; }
            set { unit = value; }
        }
        internal string Value
        {
            get { return objValue; }
            set { objValue = value; }
        }
    }

    /// <summary>
    /// Per-inverter supply parameters: an id, a phase shift and a cycle time.
    /// </summary>
    [Serializable]
    class SupplyParamItem
    {
        string invID;
        float phaseShift;
        float cycleTime;

        internal string InvID
        {
            get { return invID; }
            set { invID = value; }
        }
        internal float PhaseShift
        {
            get { return phaseShift; }
            set { phaseShift = value; }
        }
        internal float CycleTime
        {
            get { return cycleTime; }
            set { cycleTime = value; }
        }

        /// <summary>
        /// Returns a new item with the three fields copied. The id string is shared by reference,
        /// and the two floats are copied by value.
        /// </summary>
        public SupplyParamItem Clone()
        {
            SupplyParamItem newItem = new SupplyParamItem();

            newItem.CycleTime = cycleTime;
            newItem.InvID = invID;
            newItem.PhaseShift = phaseShift;

            return newItem;
        }
    }

    #endregion //ResultItems

}
