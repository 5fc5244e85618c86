/*
 * Sizes a drive for a motor's motion cycle by filtering catalog drives, simulating every candidate
 * in parallel and selecting one that passes. Calculate takes one of two paths set by the required
 * type. The ACSM1 path filters colMCSD and runs a three-stage thermal model per drive
 * (ComputeTemperatureRise, with losses from getPdc). The other path filters ColMCSDFlex, derates
 * currents for altitude, builds a two-cycle current profile (CurrentIntegrationProcess) and checks
 * a current integral (ComputeFlexDrive). Workers write results into driveInfoList and
 * tempColCalcMCSD by LoopIndex under thrdObj. The first passing entry becomes selectedUnit,
 * PrepareResults fills Results, and GetCalcList waits for any background worker before building
 * the comparison table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Linq;
using System.Windows.Forms; 
using DRAVEVIO.MCSize.Globals;
using DRAVEVIO.MCSize.Data;
using System.ComponentModel;

namespace DRAVEVIO.MCSize.Config
{
    /// <summary>
    /// Drive preliminary dimensioning code.
    /// </summary>
    internal class ConfMCSD : ConfInverter
    {
        /// <summary>
        /// Catalog used by the ACSM1 path; Calculate filters it into colDrives, and
        /// ComputeRestOfDrives falls back to it when colDrives is null, so it must be filled before
        /// Calculate runs on that path.
        /// </summary>
        private HashList colMCSD;
        /// <summary>
        /// Calculated units shown in the calculation status table; GetCalcList rebuilds it from the
        /// non-null slots of tempColCalcMCSD, and SetSelectedUnit picks from it by position, so
        /// both rely on the same order.
        /// </summary>
        private ArrayList colCalcMCSD;
        private HashList colChoppers;
        private HashList colResistors;
        /// <summary>
        /// Drive currently chosen, set by Calculate or SetSelectedUnit; PrepareResults,
        /// GetUnitResult and GetCalcList read its catalog data, so it must be set before they run.
        /// </summary>
        private CalcMCSD selectedUnit;

        /// <summary>
        /// Peak current the drive must supply, from getMaxCurrent; Calculate compares each
        /// candidate's peak current against it.
        /// </summary>
        private float imaxmotor;
        /// <summary>
        /// RMS current the drive must carry continuously, from getRMSCurrent; Calculate compares
        /// each candidate's continuous rating against it.
        /// </summary>
        private float irmsmotor;
        /// <summary>
        /// True when at least one motion segment with nonzero time has a nonzero entry in
        /// InverterSegmentData; getRMSCurrent sets it. It switches getMaxCurrent, getPdc,
        /// CurrentIntegrationProcess and PrepareResults from motor results to those entered values.
        /// </summary>
        private bool userEdited;
        /// <summary>
        /// Candidate drives after filtering; Calculate enumerates it to build driveInfoList, and
        /// the background worker continues through it from a start index.
        /// </summary>
        private HashList colDrives;
        /// <summary>
        /// Set by SetSelectedUnit and cleared by Calculate; while true, PrepareResults marks the
        /// state DIM_CALCULATED and pushes the warning about losses from the previous selection.
        /// </summary>
        private bool userSelection;
        private int noOfDrives;
        /// <summary>
        /// Largest per-sample current of the two-cycle profile, set by CurrentIntegrationProcess
        /// and reported as required peak current on the non-ACSM1 path.
        /// </summary>
        private float highestCurrent;
        /// <summary>
        /// Largest positive sample power in kW from CurrentIntegrationProcess; reset to 0 there, so
        /// a fully regenerative profile leaves it at 0.
        /// </summary>
        private float highestPower;
        /// <summary>
        /// RMS of the per-sample currents over both repetitions of the profile, from
        /// CurrentIntegrationProcess; used as required continuous current on the non-ACSM1 path.
        /// </summary>
        private float irmsCurrent;
        /// <summary>
        /// Counter that hands out LoopIndex values; Calculate resets it to 0 so indexes start at 0
        /// and match positions in driveInfoList and tempColCalcMCSD.
        /// </summary>
        private int threadID;

        /// <summary>
        /// Unit found as the first passing entry of driveInfoList; Calculate copies it into
        /// selectedUnit.
        /// </summary>
        private CalcMCSD resultMCSDUnit;
        /// <summary>
        /// One entry per candidate drive, in the order Calculate enumerated colDrives; parallel
        /// workers replace entries by LoopIndex under thrdObj.
        /// </summary>
        List<DriveInfo> driveInfoList;
        /// <summary>
        /// One slot per candidate, filled with null at creation; a slot stays null until that drive
        /// has been computed, and GetCalcList skips null slots.
        /// </summary>
        List<CalcMCSD> tempColCalcMCSD;
        /// <summary>
        /// Two back-to-back repetitions of the air-gap profile, one element per 1 ms sample,
        /// written by CurrentIntegrationProcess and read by every ComputeFlexDrive call.
        /// </summary>
        SegmentData2[] calSegmentList;

        #region Internal properties

        /// <summary>
        /// IMax value for the attached motor.
        /// </summary>
        internal float Imaxmotor
        {
            get
            {
                return this.imaxmotor;
            }
            set
            {
                this.imaxmotor = value;
            }
        }

        /// <summary>
        /// IRms value for the attached motor.
        /// </summary>
        internal float Irmsmotor
        {
            get
            {
                return this.irmsmotor;
            }
            set
            {
                this.irmsmotor = value;
            }
        }


        /// <summary>
        /// Calculated MCSD collection for the Preliminary State.
        /// </summary>
        internal ArrayList ColCalcMCSD
        {
            // Null until the first Calculate creates the list; GetCalcList checks for that before
            // using it.
            get
            {
                return this.colCalcMCSD;
            }
        }


        /// <summary>
        /// MCSD collection extracted from the main DB.
        /// </summary>
        internal HashList ColMCSD
        {
            get
            {
                return this.colMCSD;
            }
            // SelectItems enumerates this collection on the ACSM1 path, so a null value there
            // makes Calculate fail through its catch block.
            set
            {
                this.colMCSD = value;
            }
        }

        /// <summary>
        /// MCSD Flex Collection
        /// </summary>
        internal HashList ColMCSDFlex { get; set; }

        /// <summary>
        /// Breaking chopper collection extracted from the main DB.
        /// </summary>
        internal HashList ColChoppers
        {
            get
            {
                return this.colChoppers;
            }
            set
            {
                this.colChoppers = value;
            }
        }


        /// <summary>
        /// Breaking resistor collection extracted from the main DB.
        /// </summary>
        internal HashList ColResistors
        {
            get
            {
                return this.colResistors;
            }
            set
            {
                this.colResistors = value;
            }
        }


        /// <summary>
        /// Currently selected drive catalog data.
        /// </summary>
        internal CalcMCSD SelectedUnit
        {
            // Null until Calculate selects a drive or SetSelectedUnit picks one.
            get
            {
                return this.selectedUnit;
            }
        }

        /// <summary>
        /// Lock shared by the parallel workers and the background worker when they write DriveInfo
        /// results, driveInfoList and tempColCalcMCSD slots.
        /// </summary>
        object thrdObj = new object();

        #endregion

        #region Constructor and Destructor

        /// <summary>
        /// MCSD class constructor.
        /// </summary>
        internal ConfMCSD()
        {
            // Starts the drive counter at 0; every other field keeps its default until Calculate
            // runs.
            this.noOfDrives = 0;
        }


        /// <summary>
        /// MCSD class destructor.
        /// </summary>
        ~ConfMCSD()
        {
            //Message to break the loops during dimensioning.
            this.BreakComputation();
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Returns the calculation definition for the unit.
        /// </summary>
        /// <param name="calcDef">Return the calculation definition as 2D arrary.</param>
        /// <returns>ReturnType describing the result of method execution.</returns>
        internal override ReturnType GetCalcDef(out string[,] calcDef)
        {
            // The ACSM1 required type passes false to Module.GetCalcDef and every other type
            // passes true, so the two families get different calculation definitions.
            if (Requirements.RequiredType == InverterRequiredType.ACSM1)
            {
                return Module.GetCalcDef(out calcDef, false);
            }
            else
            {
                return Module.GetCalcDef(out calcDef, true);
            }
        }


        /// <summary>
        /// Modifies the calculation definition of the unit.
        /// </summary>
        /// <param name="selectedIndex">Selected type designation and index.</param>
        /// <returns>ReturnType describing the result of method execution.</returns>
        internal override ReturnType SetSelectedUnit(string[,] selectedIndex)
        {
            // Stays -1 only until the parse below; a parsed index that matches no position leaves
            // selectedUnit unchanged.
            int selIndex = -1;
            int counter = 0;

            //Validate and set the selected type designation based on index.
            if (selectedIndex == null)
            {
                // A null selection is reported and rejected before any parsing, leaving the
                // current selection in place.
                Designer.PushMessage(this.ID, "Error in loading the Selected Motor");
                return ReturnType.ERROR;
            }

            // Only the first cell is read; it must hold a decimal integer, e.g. "2" selects the
            // third entry of colCalcMCSD. A non-numeric string makes Int32.Parse throw a
            // FormatException, which this method does not catch.
            selIndex = Int32.Parse(selectedIndex[0, 0]);

            //Store the selected type designation in the module.
            counter = 0;
            // Walks the ArrayList with a counter because positions in colCalcMCSD are the indexes
            // GetCalcList wrote into column 0 of its table.
            foreach (CalcMCSD drive in this.colCalcMCSD)
            {
                if (counter == selIndex)
                {
                    this.selectedUnit = drive;
                    break;
                }
                counter++;
            }

            //User selection is true. don't modify.
            this.userSelection = true;

            //Generate results according to the selected drive.
            PrepareResults();
            // Returns OK even when the index matched no entry, in which case PrepareResults runs
            // on the previous selection.
            return ReturnType.OK;
        }


        /// <summary>
        /// Called by current object to do the calculation for the object.
        /// </summary>
        /// <returns>ReturnType describing the result of method execution.</returns>
        internal override ReturnType Calculate()
        {
            // Becomes true only when some candidate ends with IsDriveSelected set.
            bool selAvailable = false;

            string inuFamily;
            float u2n;
            // Number of motors fed by the drive; the required power in the screening tests is
            // multiplied by it.
            float numMotors = Motor.Requirements.MotorAmount;
            // Restarting the counter keeps LoopIndex equal to each candidate's position in the
            // freshly built lists.
            threadID = 0;
            try
            {
                //Message to break the loops during dimensioning.
                this.BreakComputation();

                //Set the number of drives dimensioned for this calculation as zero.
                noOfDrives = 0;

                // A fresh calculation drops any manual pick so PrepareResults reports the
                // automatic result.
                userSelection = false;
                //If motor calculation is present, get values from motor.
                if (Motor.DimState == State.NONE)
                {
                    // perfrom motor dimensioning and update the motor properties.
                    Motor.Calculate();
                }

                //Recalculate the air gap values of reduction if airgap values are changed
                if (Motor.Reduction.Mechanics.Motion.Results.IsAirGapValuesChanged == true)
                {
                    // Refreshes the reduction's air-gap arrays when motion inputs changed, because
                    // both the flex profile and the thermal loop read AirGapOmega and AirGapM.
                    Motor.Reduction.GetAirgapValues();
                }


                //Get motor values
                this.Irmsmotor = this.getRMSCurrent();
                // getRMSCurrent must run first: it recomputes userEdited, which getMaxCurrent and
                // ValidateInputValues then read.
                this.Imaxmotor = this.getMaxCurrent();

                //Validate the input values for inverter dimensioning.
                if (this.ValidateInputValues() == false)
                {
                    // Validation pushes one message per failed check and stops here before any
                    // drive is filtered.
                    return ReturnType.ERROR;
                }

                //Start selecting the inverter based on requied type
                if (Requirements.RequiredType != InverterRequiredType.ACSM1)
                {
                    // The flex catalog is matched on family name, voltage range, overload text and
                    // switching frequency; Requirements.Fsw is multiplied by 1000 to match the
                    // catalog Fsw units, which GetUnitResult divides by 1000 for display, e.g. 8
                    // becomes 8000.
                    colDrives = SelectItemsForFlex(ColMCSDFlex, GetRequiredType(Requirements.RequiredType), Supply.Transformer.Requirements.SecondaryVoltage, Requirements.Overload, Requirements.Fsw * 1000);

                    // An empty filter result passes this test; it leaves driveInfoList empty, so
                    // the search ends at the failure message further down.
                    if (colDrives == null)
                    {
                        Designer.PushMessage(ID, "Drive dimension failed, because there is no drive which meets the requirements");
                        return ReturnType.ERROR;
                    }

                    //Perfrom CurrentJutegrationProcess
                    CurrentIntegrationProcess();

                    //Update progress
                    Module.Designer.RaiseStatus("tick", "max;4");

                    //Create an array list to store the calculated MCSD information for the Preliminray State.
                    colCalcMCSD = new ArrayList();
                    // One null slot per candidate lets the parallel workers store results by
                    // LoopIndex without resizing the list; CurrentIntegrationProcess, called just
                    // above, must already have filled calSegmentList because every
                    // ComputeFlexDrive call reads it.
                    this.tempColCalcMCSD = new List<CalcMCSD>();
                    this.driveInfoList = new List<DriveInfo>();

                    //COMPUTE MULITHREADING
                    foreach (MCSD tempDrive in colDrives.AllValues)
                    {
                        //Perform integration until the sufficient drive is slected.

                        DriveInfo driveInfo = new DriveInfo();
                        // LoopIndex runs 0, 1, 2… in enumeration order, so it is the candidate's
                        // position in both driveInfoList and tempColCalcMCSD.
                        driveInfo.LoopIndex = threadID++;
                        driveInfo.Drive = tempDrive;
                        driveInfo.CalculatedMCSDUnit = new CalcMCSD();

                        // Between 1000 m and 4000 m, both current ratings shrink linearly per
                        // metre above 1000 m. Example: 2000 m with KAlt 0.0001 gives 1 − 1000 ×
                        // 0.0001 = 0.9, so IContOL 10 A becomes 9 A. At exactly 1000 m the catalog
                        // values are kept unchanged.
                        float testAlt = (float)Ambient.DriveAltitude;
                        if ((testAlt > 1000) && (testAlt <= 4000))
                        {
                            driveInfo.CalculatedMCSDUnit.IContOL_hderate = tempDrive.IContOL * (1 - (testAlt - 1000) * tempDrive.KAlt);
                            driveInfo.CalculatedMCSDUnit.IPeak_hderate = tempDrive.Ipeak * (1 - (testAlt - 1000) * tempDrive.KAlt);
                        }
                        else
                        {
                            driveInfo.CalculatedMCSDUnit.IContOL_hderate = tempDrive.IContOL;
                            driveInfo.CalculatedMCSDUnit.IPeak_hderate = tempDrive.Ipeak;
                        }

                        // Entries are added in enumeration order, which later decides which
                        // passing drive is chosen.
                        driveInfoList.Add(driveInfo);
                        this.tempColCalcMCSD.Add(null);
                    }

                    // Shared among the parallel iterations to mark that the requested type
                    // designation has been reached.
                    bool foundDrive = false;
                    // Parallel.ForEach returns only after every iteration has finished, so the
                    // selection loop below sees all results.
                    System.Threading.Tasks.Parallel.ForEach(driveInfoList, (driveInfo) =>
                    {
                        // A candidate is computed only if its derated peak covers the motor peak
                        // current, its derated continuous rating covers the RMS current, and its
                        // PMax covers the reduction's maximum power times the motor count.
                        if (driveInfo.CalculatedMCSDUnit.IPeak_hderate >= Imaxmotor && driveInfo.CalculatedMCSDUnit.IContOL_hderate >= Irmsmotor && driveInfo.Drive.PMax >= Motor.Reduction.Results.MaxPower * numMotors)
                        {
                            // Drives with PMax of 40 times the required power or more are skipped
                            // as oversized, unless MaxPower lies in [0, 0.04). Example: MaxPower
                            // 0.5 with 2 motors requires PMax from 1 up to below 40.
                            if (driveInfo.Drive.PMax < 40 * Motor.Reduction.Results.MaxPower * numMotors || (Motor.Reduction.Results.MaxPower >= 0 && Motor.Reduction.Results.MaxPower < 0.04))
                            {
                                Console.WriteLine("Calc ThreadID :" + driveInfo.LoopIndex + " DriveName: " + driveInfo.Drive.TypeDesignation);
                                // With no requested type designation every screened drive is
                                // computed here; otherwise only the requested one is computed, and
                                // the drives after it in colDrives are handed to the background
                                // worker.
                                if (Requirements.ReqTypeDes == String.Empty)
                                {
                                    ComputeFlexDrive(driveInfo);
                                }
                                else if (driveInfo.Drive.TypeDesignation == Requirements.ReqTypeDes && !foundDrive)
                                {
                                    foundDrive = true;
                                    ComputeFlexDrive(driveInfo);
                                    if (computeDrive == null)
                                    {
                                        computeDrive = new BackgroundWorker();
                                        computeDrive.DoWork += new DoWorkEventHandler(computeDrive_DoWork);
                                    }
                                    // The argument is the index to start from; computeDrive_DoWork
                                    // passes it on to ComputeRestOfFlexDrives for this family.
                                    computeDrive.RunWorkerAsync(driveInfo.LoopIndex + 1);
                                }
                            }
                        }

                    });

                    ////Increment drive number and calculate the drive temperature rise.
                    noOfDrives++;

                    // Taking the first flagged entry in list order picks the passing drive with
                    // the lowest LoopIndex, whichever thread finished first; the order of
                    // colDrives therefore decides the choice.
                    foreach (DriveInfo driveInfo in driveInfoList)
                    {
                        if (driveInfo.IsDriveSelected == true)
                        {
                            selAvailable = true;
                            this.resultMCSDUnit = driveInfo.CalculatedMCSDUnit;
                            Console.WriteLine("Finally Selected Thread ID: " + driveInfo.LoopIndex +  "DriveName: " + driveInfo.Drive.TypeDesignation);
                            break;
                        }
                    }
                    //Check whether the calculation was successfull.
                    if (selAvailable == true)
                    {
                        // Status ticks here and after PrepareResults advance the progress display
                        // shared with GetCalcList.
                        Module.Designer.RaiseStatus("tick", "max;4");
                        //Update the selected unit
                        this.selectedUnit = resultMCSDUnit;

                        //Set module state.
                        DimState = State.NORMAL;

                        //Update preliminary drive results.
                        PrepareResults();

                        ////Update the status screen
                        Module.Designer.RaiseStatus("tick", "max;4");

                        // A failed thermal or integral check on every drive leads to the else
                        // branch instead of this return.
                        return ReturnType.OK;
                    }
                    else
                    {
                        Designer.PushMessage(this.ID, "Drive dimension failed, because there is no drive which meets the requirements");
                        return ReturnType.ERROR;
                    }
                    //Start selecting the inverter based on normal request
                }
                else
                {
                    //Update the inverter type based on control program type.
                    if (Requirements.Cooling == CoolingType.Standard)
                    {
                        // The family prefix depends on cooling; SelectItems and SelectItems1 keep
                        // only designations that start with it.
                        inuFamily = "ACSM1-04A";
                    }
                    else
                    {
                        inuFamily = "ACSM1-04C";
                    }

                    //Allocate the variable for the secondary voltage value.
                    u2n = Supply.Transformer.Requirements.SecondaryVoltage;

                    //Filter out the required inverter types and make them as a new collection.
                    if (Supply.confSupplyType == SupplyType.INU)
                    {
                        // An INU supply also filters on the AC choke requirement ("0" without, "1"
                        // with a choke); other supply types skip that filter.
                        colDrives = SelectItems(this.colMCSD, inuFamily, u2n, Requirements.ACChoke, Requirements.Fsw);
                    }
                    else
                    {
                        colDrives = SelectItems1(this.colMCSD, inuFamily, u2n, Requirements.Fsw);
                    }
                    if (colDrives == null)
                    {
                        // Both filter methods return a new list, so this fallback to the whole
                        // catalog only applies when the filter call itself yields null.
                        colDrives = this.colMCSD;
                    }
                    //Update progress
                    Module.Designer.RaiseStatus("tick", "max;4");

                    //Create an array list to store the calculated MCSD information for the Preliminray State.
                    colCalcMCSD = new ArrayList();
                    this.tempColCalcMCSD = new List<CalcMCSD>();
                    this.driveInfoList = new List<DriveInfo>();

                    //COMPUTE MULITHREADING
                    foreach (MCSD tempDrive in colDrives.AllValues)
                    {
                        //Perform integration until the sufficient drive is slected.

                        DriveInfo driveInfo = new DriveInfo();
                        // Same indexing as the flex path: LoopIndex matches the position in
                        // driveInfoList and tempColCalcMCSD. No altitude derating is applied here
                        // because ComputeTemperatureRise scales the thermal resistances with
                        // altitude instead.
                        driveInfo.LoopIndex = threadID++;
                        driveInfo.Drive = tempDrive;
                        driveInfo.CalculatedMCSDUnit = new CalcMCSD();

                        driveInfoList.Add(driveInfo);
                        this.tempColCalcMCSD.Add(null);
                    }

                    // Each iteration works on its own DriveInfo; ComputeTemperatureRise writes the
                    // outcome back under thrdObj.
                    System.Threading.Tasks.Parallel.ForEach(driveInfoList, (driveInfo) =>
                    {
                        // Uses the catalog peak current directly, and the continuous rating that
                        // getIcontMax picks for the requested switching frequency; a frequency
                        // other than 4, 8 or 16 gives 0 and fails every drive.
                        if (driveInfo.Drive.Ipeak >= Imaxmotor && getIcontMax(driveInfo.Drive) >= Irmsmotor && driveInfo.Drive.PMax >= Motor.Reduction.Results.MaxPower * numMotors)
                        {
                            // Same oversize rule as the flex path: PMax must stay below 40 times
                            // the required power unless MaxPower lies in [0, 0.04).
                            if (driveInfo.Drive.PMax < 40 * Motor.Reduction.Results.MaxPower * numMotors || (Motor.Reduction.Results.MaxPower >= 0 && Motor.Reduction.Results.MaxPower < 0.04))
                            {
                                Console.WriteLine("Calc ThreadID :" + driveInfo.LoopIndex + " DriveName: " + driveInfo.Drive.TypeDesignation);
                                if(Requirements.ReqTypeDes == String.Empty)
                                {
                                    // With no requested designation every screened drive gets the
                                    // full thermal simulation.
                                    ComputeTemperatureRise(driveInfo);
                                }
                                else if(driveInfo.Drive.TypeDesignation == Requirements.ReqTypeDes)
                                {
                                    // The requested designation is simulated here, and the drives
                                    // after it are computed by the background worker starting at
                                    // LoopIndex + 1.
                                    ComputeTemperatureRise(driveInfo);
                                    if (computeDrive == null)
                                    {
                                        computeDrive = new BackgroundWorker();
                                        computeDrive.DoWork += new DoWorkEventHandler(computeDrive_DoWork);
                                    }
                                    computeDrive.RunWorkerAsync(driveInfo.LoopIndex + 1);
                                }
                                
                            }
                        }



                        ////Increment drive number and calculate the drive temperature rise.
                        noOfDrives++;
                    }
                    );


                    // Taken so that the scan does not interleave with a write from the background
                    // worker, which may still be running.
                    lock (thrdObj)
                    {
                    foreach(DriveInfo driveInfo in driveInfoList)
                    {
                        if(driveInfo.IsDriveSelected == true)
                        {
                            // The first flagged entry wins, so among passing drives the earliest
                            // in colDrives order is chosen.
                            selAvailable = true;
                            this.resultMCSDUnit = driveInfo.CalculatedMCSDUnit;
                            Console.WriteLine("Finally Selected Thread ID: " + driveInfo.LoopIndex + "DriveName: " + driveInfo.Drive.TypeDesignation);
                             break;
                        }
                    }
                    }

                    //Check whether the calculation was successfull.
                    if (selAvailable == true)
                    {
                        Module.Designer.RaiseStatus("tick", "max;4");
                        //Update the selected unit
                        this.selectedUnit = resultMCSDUnit;

                        //Set module state.
                        DimState = State.NORMAL;

                        // An external braking chopper is sized only for an INU supply;
                        // computeExternalChopper itself also requires BreakingChopper to be
                        // External.
                        if (Supply.confSupplyType == SupplyType.INU)
                        {
                            // The chopper model reads resultMCSDUnit.PdcValues, which
                            // ComputeTemperatureRise filled during the first pass for this drive.
                            this.computeExternalChopper(resultMCSDUnit);
                        }

                        // Writes into resultMCSDUnit, the same object now held by selectedUnit, so
                        // PrepareResults and GetUnitResult see the chosen resistor.
                        this.ComputeBrakingResistor(resultMCSDUnit);
                        //Update preliminary drive results.
                        PrepareResults();

                        ////Update the status screen
                        Module.Designer.RaiseStatus("tick", "max;4");

                        //Return the result as OK.
                        return ReturnType.OK;
                    }
                    else
                    {
                        Designer.PushMessage(this.ID, "Drive dimension failed, because there is no drive which meets the requirements");
                        return ReturnType.ERROR;
                    }
                }
            }
            catch (Exception ex)
            {
                //Return the result as not found if exception.
                return ReturnType.ERROR;
            }
        }

        /// <summary>
        /// Builds calSegmentList for the flex check: the air-gap torque and speed profile is laid
        /// out twice, one element per 1 ms sample. For each sample it records motor current scaled
        /// by motor count, power and frequency, and it keeps the highest current, highest power and
        /// RMS current in fields. It must run before any ComputeFlexDrive call, because those calls
        /// read calSegmentList and highestCurrent.
        /// </summary>
        internal void CurrentIntegrationProcess()
        {
            try
            {
                float[] omega;
                float[] m;
                int noOfSegments = 0;
                float power;


                // Reset per run so a previous calculation's peaks do not carry over.
                highestCurrent = 0;
                highestPower = 0;

                int rndIndex = 0;
                double timeAtPointX = 0;
                float speedAtPointX = 0;
                float fAbs = 0;
                float sumOfImSquare = 0;

                float motorAmount = this.Motor.Requirements.MotorAmount;


                ReductionResults reduction = this.Motor.Reduction.Results;

                // Number of air-gap samples in one motion cycle.
                noOfSegments = this.Motor.Reduction.Mechanics.Results.NumAirGapPts;
                float totalMotionCycleTime = Motor.Reduction.Mechanics.Motion.Results.TotalTime;
                // Two cycles are modelled so ComputeFlexDrive can compare the integral at the end
                // of the second cycle with its value at the end of the first.
                int noofmovements = noOfSegments * 2;

                calSegmentList = new SegmentData2[noofmovements];
                omega = new float[noOfSegments];
                m = new float[noOfSegments];

                //Modify the monitoring data into repeated manner
                Array.Copy(reduction.AirGapOmega, omega, noOfSegments);
                // The first noOfSegments samples followed by the whole AirGapOmega array; for N =
                // 3 and [a, b, c] this gives [a, b, c, a, b, c]. The loop only reads the first 2N
                // entries.
                omega = omega.Concat(reduction.AirGapOmega).ToArray();

                Array.Copy(reduction.AirGapM, m, noOfSegments);
                // Torque gets the same doubling, so omega[i] and m[i] stay aligned sample by
                // sample.
                m = m.Concat(reduction.AirGapM).ToArray();

                rndIndex = 0;
                sumOfImSquare = 0;
                timeAtPointX = 0;

                // Each pass handles one sample; timeAtPointX grows by 0.001 per pass, so sample i
                // sits at i milliseconds.
                while (rndIndex < noofmovements)
                {
                    //Calculate absolute DC current of the monitoring segment, In addition
                    //to that, calcluate other data related to the monitoring segment.
                    calSegmentList[rndIndex].Duration = timeAtPointX;
                    // Duration holds the elapsed time of the sample, not a step length; EndTime
                    // adds these elapsed times, so samples 0, 1 and 2 get EndTime 0, 0.001 and
                    // 0.003.
                    if (rndIndex == 0)
                    {
                        calSegmentList[rndIndex].EndTime = timeAtPointX;
                    }
                    else
                    {
                        calSegmentList[rndIndex].EndTime = calSegmentList[rndIndex - 1].EndTime + timeAtPointX;
                    }
                    speedAtPointX = 0;
                    power = 0;
                    // Multiplying by half the pole number turns mechanical angular speed into
                    // electrical angular speed; dividing by 2π then gives Hz. Example: 314.16
                    // rad/s with 4 poles gives 628.3 rad/s and 100 Hz.
                    speedAtPointX = omega[rndIndex] * this.Motor.Results.PoleNo / 2;
                    calSegmentList[rndIndex].SpeedAtEnd = speedAtPointX;

                    fAbs = speedAtPointX / (float)(2 * Math.PI);
                    // Fabs is stored as a magnitude, so negative speeds are compared with the
                    // maximum frequency in ComputeFlexDrive the same way as positive ones.
                    calSegmentList[rndIndex].Fabs = Math.Abs(fAbs);
                    // Torque times speed times motor count, divided by 1000; e.g. 10 × 100 × 2 /
                    // 1000 gives 2.
                    power = m[rndIndex] * omega[rndIndex] * motorAmount / 1000;



                    // Only regenerative (negative) samples are kept in PNegative; motoring samples
                    // store 0.
                    if (power < 0)
                    {
                        calSegmentList[rndIndex].PNegative = power;
                    }
                    else
                    {
                        calSegmentList[rndIndex].PNegative = 0;
                    }

                    double id = 0;
                    // For these motor types the current is torque over the torque constant, taken
                    // as a magnitude; a zero Kt falls back to the torque value itself to avoid
                    // dividing by zero.
                    if (this.Motor.Requirements.RequiredType == MotorType.ASM || this.Motor.Requirements.RequiredType == MotorType.PMSM || this.Motor.Requirements.RequiredType == MotorType.PMSM20)
                    {

                        if (this.Motor.Results.Kt != 0)
                        {
                            id = Math.Abs(m[rndIndex] / Motor.Results.Kt);
                        }
                        else
                        {
                            id = Math.Abs(m[rndIndex]);
                        }

                    }
                    else if (this.Motor.Requirements.RequiredType == MotorType.Drive || this.Motor.Requirements.RequiredType == MotorType.SM || this.Motor.Requirements.RequiredType == MotorType.SMPLUS)
                    {
                        // The remaining types use ComputeCurrent with speed in rpm (omega times
                        // 30/π); motor types matched by neither branch leave the current at 0.
                        double isq = 0;
                        float speedPoint = omega[rndIndex] * Utility.THIRTYBYPI;

                        ComputeCurrent(speedPoint, m[rndIndex],
                            Motor.Results.Sinfi, Motor.Results.Cosfi, Motor.Results.FwpSpeed,
                            Motor.Results.MN, Motor.Results.Current, Motor.Results.TMax,
                             out id, out isq);
                    }

                    // Entered currents replace the computed one, looked up by the elapsed time of
                    // this sample in the doubled segment list.
                    if (this.userEdited)
                    {
                        id = this.GetUserEditedCurrentForFlex(timeAtPointX, id);
                    }

                    // Per-motor current is multiplied by the motor count because one drive feeds
                    // all motors.
                    calSegmentList[rndIndex].Imotor = (float)id * motorAmount;
                    calSegmentList[rndIndex].ImotorSquare = calSegmentList[rndIndex].Imotor * calSegmentList[rndIndex].Imotor;

                    calSegmentList[rndIndex].Power = power;

                    // Strictly greater, so the first sample reaching the peak sets it and later
                    // equal samples do not.
                    if (calSegmentList[rndIndex].Imotor > this.highestCurrent)
                    {
                        Console.WriteLine("Value " + calSegmentList[rndIndex].Imotor);
                        this.highestCurrent = calSegmentList[rndIndex].Imotor;
                    }

                    if (power > this.highestPower)
                    {
                        this.highestPower = power;
                    }

                    // Squares are summed for the RMS below; each sample has equal weight because
                    // samples are 1 ms apart.
                    sumOfImSquare = sumOfImSquare + calSegmentList[rndIndex].ImotorSquare;

                    rndIndex++;

                    timeAtPointX = timeAtPointX + 0.001f;
                }
                //Calculate the cuurent overtime interval.
                if (rndIndex != 0)
                {
                    // RMS over both repetitions; e.g. samples 3 and 4 give √((9 + 16) / 2) ≈ 3.54.
                    // With no samples the previous irmsCurrent value is kept.
                    this.irmsCurrent = (float)Math.Sqrt(sumOfImSquare / rndIndex);
                }
            }
            catch (Exception e)
            {
                // Any exception ends the build early and leaves the partly filled calSegmentList
                // and fields as they are.
                Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Method to compute the losses for the diode rectifier.
        /// </summary>
        /// <param name="bChoke">ACChoke existence.</param>
        /// <param name="pdc">Input DC power.</param>
        /// <param name="tUdc">Input DC voltage</param>
        /// <param name="kdip">Dip factor in p.u.</param>
        /// <param name="uor">Threshold of the current dependent component.</param>
        /// <param name="rr">Lineraized slope</param>
        /// <param name="prectfier">Power loss of rectifier module.</param>
        /// <param name="irms">Irms result of the rectifier ac current.</param>
        private void ComputeRectifierLosses(bool bChoke, double pdc, double tUdc, double kdip, double uor, double rr, ref double prectfier, ref double irms)
        {
            // DC current is power over DC voltage times the dip factor. The AC RMS current is 0.63
            // of it with a choke and 1.20 without, and the loss is uor × idc / 3 + rr × irms².
            // Example: 10000 W, 540 V, kdip 1 gives idc 18.52; with a choke irms is 11.67, and uor
            // 1 with rr 0.01 gives 6.17 + 1.36 ≈ 7.53. An exception leaves both ref outputs at
            // their incoming values.
            try
            {
                double idc;

                idc = pdc / (tUdc * kdip);
                double prectfier1 = 0.333f * idc;
                if (bChoke == true)
                {
                    irms = 0.63f * idc;
                }
                else
                {
                    irms = 1.20 * idc;
                }
                prectfier = uor * prectfier1 + rr * Math.Pow(irms, 2);
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Sizes an external braking chopper for an already computed unit. Choppers are tried in
        /// catalog order; each runs a three-stage thermal model over the unit's stored DC power
        /// samples, repeating the cycle up to 20 times until the temperature settles. The first
        /// chopper that settles with a positive margin is written into calculatedUnit and the
        /// method returns true; otherwise it returns false. calculatedUnit.PdcValues must already
        /// be filled by ComputeTemperatureRise.
        /// </summary>
        private bool computeExternalChopper(CalcMCSD calculatedUnit)
        {
            double iDC = 0;
            double Pdcmin = 0;
            double chopperPower = 0;
            double heatToCB = 0;
            double Pcooling = 0;

            double deltaTemperature = 0;
            double tempRise3 = 0;
            double tempRise4 = 0;
            double tempRise5 = 0;
            int countOuter = 0;
            double calcTemp = 0;

            float fTemp = 1.0f;
            float testAlt = 0;
            double rth3, rth4, rth5;
            double sumOfRth;


            double cbTempRise = 0;

            //Power loss model variables with chopper

            double Icurrent = 0;
            double Udynamic = 0;
            double GammaChopper = 0;
            double IDCchopper = 0;
            double cbPower = 0;


            double cbMargin = 0;
            // Large sentinel so the first positive margin replaces it; if it is never lowered the
            // margin test fails.
            double cbMarginMin = 99999;

            int countInner = 0;
            double totalMotionCycleTime = 0;

            try
            {
                //If the breaking chopper exists then calculate the risetime for the resistor.
                if (Requirements.BreakingChopper == ChopperType.External)
                {
                    // A missing chopper catalog makes the method return false without trying
                    // anything.
                    if (colChoppers != null)
                    {
                        //Loop through all the chopper collection until a sufficient chopper is found.

                        foreach (BreakingChopper datarow in colChoppers.AllValues)
                        {
                            //Compute variables of the tempeature model.
                            testAlt = Convert.ToSingle(Ambient.DriveAltitude);
                            // Altitude scales the thermal resistances by 1 + altitude × KAlt, e.g.
                            // 2000 m with KAlt 0.0001 gives 1.2. fTemp is declared outside the
                            // loop, so a value outside the band keeps the factor last set.
                            if ((testAlt > 1000) && (testAlt <= 4000))
                            {
                                fTemp = 1.0f + (testAlt * datarow.KAlt);
                            }
                            else if (testAlt == 1000)
                            {
                                fTemp = 1;
                            }
                            rth3 = datarow.Rth3 * fTemp;
                            rth4 = datarow.Rth4 * fTemp;
                            rth5 = datarow.Rth5 * fTemp;
                            sumOfRth = datarow.Rthchopper;

                            // Total of the three altitude-scaled stage resistances, used to split
                            // the starting temperature.
                            sumOfRth = rth3 + rth4 + rth5;
                            // The model starts from a 50 degree rise split across the stages in
                            // proportion to their resistances; Rth 1, 2 and 2 give 10, 20 and 20.
                            calcTemp = 50;//Drive Maximum temperature
                            cbTempRise = Ambient.DriveTemperature;
                            tempRise3 = (calcTemp * rth3) / sumOfRth;
                            tempRise4 = (calcTemp * rth4) / sumOfRth;
                            tempRise5 = (calcTemp * rth5) / sumOfRth;

                            iDC = 0;
                            countOuter = 0;
                            // The cycle length bounds the inner loop; each step is 1 ms and reads
                            // one PdcValues row.
                            totalMotionCycleTime = Motor.Reduction.Mechanics.Motion.Results.TotalTime;

                            // Each pass replays one full cycle carrying the stage temperatures
                            // over, so the model heats toward its periodic steady state; at most
                            // 20 passes per chopper.
                            do
                            {
                                Pcooling = 0;
                                cbMargin = 0;
                                cbMarginMin = 99999;
                                chopperPower = 0;
                                // Temperature at the start of this pass, compared with the end of
                                // the pass in the settle test.
                                deltaTemperature = calcTemp;
                                countInner = 0;
                                heatToCB = 0;

                                // countInner advances one PdcValues row per millisecond, matching
                                // the 1 ms spacing ComputeTemperatureRise used when it stored the
                                // rows.
                                for (double TCycle = 0; TCycle < totalMotionCycleTime; TCycle = TCycle + 0.001f)
                                {
                                    // Only regenerative (negative) DC power samples load the
                                    // chopper here; others count as zero.
                                    if (calculatedUnit.PdcValues[countInner, 1] < 0)
                                    {
                                        // Negative DC power is kept with its sign here; the
                                        // Math.Abs below turns it into a magnitude for the
                                        // current.
                                        iDC = calculatedUnit.PdcValues[countInner, 1];
                                    }
                                    else
                                    {
                                        iDC = 0;
                                    }
                                    // Chopper current is braking power over the braking DC
                                    // voltage; this ratio is then scaled against Udcbraking / Rmin
                                    // to give the chopper loss from the catalog switching and
                                    // conduction constants.
                                    Icurrent = Math.Abs(iDC / datarow.Udcbraking);
                                    Udynamic = datarow.Udcbraking / datarow.Rmin;
                                    GammaChopper = Icurrent / Udynamic;
                                    IDCchopper = (datarow.Kbrchopper * datarow.fbcsw * datarow.Udcbraking + datarow.Vbcce + datarow.rbcce * Udynamic) * Udynamic * GammaChopper;

                                    cbPower = IDCchopper;

                                    chopperPower = cbPower * datarow.Rthchopper;
                                    // Each stage is a first-order lag: per millisecond the rise
                                    // moves toward loss × Rth by (target − rise) / tau × 0.001.
                                    // Example: loss 100 and Rth 0.2 give a target of 20; from 10
                                    // with tau 1 s the step is +0.01.
                                    heatToCB = (cbPower * rth3 - tempRise3) / datarow.tau3 * 0.001f;
                                    tempRise3 = tempRise3 + heatToCB;
                                    heatToCB = (cbPower * rth4 - tempRise4) / datarow.tau4 * 0.001f;
                                    tempRise4 = tempRise4 + heatToCB;
                                    heatToCB = (cbPower * rth5 - tempRise5) / datarow.tau5 * 0.001f;
                                    tempRise5 = tempRise5 + heatToCB;
                                    calcTemp = tempRise3 + tempRise4 + tempRise5;
                                    // Absolute chopper temperature is the summed stage rise plus
                                    // the drive ambient temperature.
                                    cbTempRise = calcTemp + Ambient.DriveTemperature;


                                    // Adds the chopper loss times its own thermal resistance to
                                    // the stage temperature, giving the value the margin compares
                                    // with Tmax.
                                    Pcooling = chopperPower + cbTempRise;
                                    // Relative margin: Tmax 125 against 100 gives 0.25. Only
                                    // positive margins are kept as the minimum.
                                    cbMargin = (datarow.Tmax - Pcooling) / Pcooling;
                                    if (cbMarginMin > cbMargin && cbMargin > 0)
                                    {
                                        cbMarginMin = cbMargin;
                                    }

                                    //Adiitional parameter to avoid margin problem.
                                    if (Pdcmin > iDC)
                                    {
                                        Pdcmin = iDC;
                                    }
                                    countInner++;
                                }

                                // Settled means the end-of-pass temperature differs from the start
                                // by at most 1 degree and by at most 0.001 per second of cycle
                                // time, with a positive minimum margin.
                                if (Math.Abs((deltaTemperature - calcTemp) / totalMotionCycleTime) <= 0.001 && Math.Abs(deltaTemperature - calcTemp) <= 1 && cbMarginMin > 0)
                                {
                                    calculatedUnit.ExternalChopperPdcmin = (float)Pdcmin;
                                    // The margin is stored as a percentage, so 0.25 becomes 25.
                                    calculatedUnit.ExternalMjChoppermin = ((float)cbMarginMin) * 100; //In percentage

                                    // Set this flag so that we can put the _R in the device type designation in results form
                                    calculatedUnit.IsChopperSelected = true;
                                    // Storing the catalog row lets results show the chosen
                                    // chopper.
                                    calculatedUnit.ChopperCatalogData = datarow;


                                    return true;
                                }
                                countOuter++;
                            }
                            while (countOuter < 20);
                        }
                    }
                }
                // Reached when no chopper settled with a positive margin, or when no external
                // chopper is requested.
                return false;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Picks a braking resistor for a computed unit. Resistors that cover the peak and average
        /// braking power and the drive's minimum resistance are simulated with a single-stage
        /// thermal lag over the stored DC power samples. The cycle is repeated up to 100 times, and
        /// the first resistor that settles with a positive margin is stored and the method returns
        /// true. Runs only when BreakingResistor is Selected.
        /// </summary>
        private bool ComputeBrakingResistor(CalcMCSD calculatedUnit)
        {
            double iDC = 0;
            double heatToBR = 0;

            double testTemperature = 0;
            double tempRise5 = 0;
            int countOuter = 0;
            double calcTemp = 0;

            float fTemp = 1.0f;
            float testAlt = 0;

            double brTempRise = 0;

            double brMargin = 0;
            double brMarginMin = 99999;


            double totalMotionCycleTime = 0;

            try
            {
                //If the breaking resistor is selected then calculate the risetime for the resistor.
                if (Requirements.BreakingResistor == ResistorType.Selected)
                {
                    // A missing resistor catalog makes the method return false.
                    if (ColResistors != null)
                    {
                        //Loop through all the resistor collection until a sufficient resistor is found.
                        foreach (BreakingResistor resistorRw in ColResistors.AllValues)
                        {
                            // PdcminBraking and PdcavgBraking are stored in kW by
                            // ComputeTemperatureRise, so they are multiplied by 1000 before
                            // comparing with the resistor ratings; e.g. −4 kW needs PMax of at
                            // least 4000.
                            if (resistorRw.PMax >= Math.Abs(calculatedUnit.PdcminBraking * 1000)
                                && resistorRw.R >= calculatedUnit.CatalogData.Rmin
                                && (resistorRw.Pn >= Math.Abs(calculatedUnit.PdcavgBraking * 1000)))
                            {

                                //Compute variables of the temparature model.
                                testAlt = Convert.ToSingle(Ambient.DriveAltitude);
                                // Same altitude factor as the chopper: 1 + altitude × KAlt,
                                // applied to the resistor's thermal resistance.
                                if ((testAlt > 1000) && (testAlt <= 4000))
                                {
                                    fTemp = 1.0f + (testAlt * resistorRw.KAlt);
                                }
                                else if (testAlt == 1000)
                                {
                                    fTemp = 1;
                                }
                                double rth5 = resistorRw.Rth5 * fTemp;

                                //Set initial value for the resistor temperature 

                                brTempRise = Ambient.DriveTemperature;
                                calcTemp = brTempRise;

                                // Starting rise is the average braking power in watts times the
                                // thermal resistance, so the simulation begins near the mean
                                // temperature.
                                tempRise5 = Math.Abs(calculatedUnit.PdcavgBraking) * 1000 * rth5;

                                iDC = 0;
                                countOuter = 0;
                                totalMotionCycleTime = Motor.Reduction.Mechanics.Motion.Results.TotalTime;

                                do
                                {
                                    testTemperature = calcTemp;
                                    int countInner = 0;
                                    brMarginMin = 99999;

                                    // Bounded by both cycle time and row count, so a cycle longer
                                    // than the stored samples stops at the last row.
                                    for (double TCycle = 0; TCycle < totalMotionCycleTime && countInner < calculatedUnit.PdcValues.GetLength(0); TCycle = TCycle + 0.001f)
                                    {
                                        // Only regenerative samples heat the resistor; motoring
                                        // samples count as zero power.
                                        if (calculatedUnit.PdcValues[countInner, 1] < 0)
                                        {
                                            iDC = Math.Abs(calculatedUnit.PdcValues[countInner, 1]);
                                        }
                                        else
                                        {
                                            iDC = 0;
                                        }

                                        // Single-stage lag: per millisecond the rise moves toward
                                        // power × Rth by (target − rise) / tau × 0.001.
                                        heatToBR = (iDC * rth5 - tempRise5) / resistorRw.tau5 * 0.001f;
                                        tempRise5 = tempRise5 + heatToBR;
                                        calcTemp = tempRise5 + brTempRise;
                                        // Relative margin of Tmax over the current absolute
                                        // temperature; the minimum over the pass is kept,
                                        // including negative values.
                                        brMargin = (resistorRw.Tmax - calcTemp) / (calcTemp);
                                        if (brMarginMin > brMargin)
                                        {
                                            brMarginMin = brMargin;
                                        }
                                        countInner++;
                                    }


                                    // The first test uses the signed change, so a pass that cooled
                                    // by any amount passes it; the second test limits the change
                                    // to 1 degree either way.
                                    if ((calcTemp - testTemperature) / totalMotionCycleTime <= 0.001 && Math.Abs(testTemperature - calcTemp) <= 1 && brMarginMin > 0)
                                    {
                                        // Stored as a fraction, unlike the chopper margin, which
                                        // is stored as a percentage.
                                        calculatedUnit.Brmin = (float)brMarginMin;


                                        // Set this flag so that we can put the _R in the device type designation in results form
                                        calculatedUnit.IsResistorSelected = true;
                                        // Kept so GetUnitResult can report the resistor's R, Pn,
                                        // PMax, tau and type designation.
                                        calculatedUnit.ResistorCatalogData = resistorRw;

                                        return true;
                                    }
                                    countOuter++;
                                }
                                while (countOuter < 100);
                            }
                        }
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                return false;
            }
        }


        /// <summary>
        /// Method to compute the temperatures at the required locations based on the actual drive and application.
        /// </summary>
        /// <param name="driveInfo">Drive catalog data and the calculated unit.</param>
        /// <returns>True if the drive meets the thermal and current limits.</returns>
        private bool ComputeTemperatureRise(DriveInfo driveInfo)
        {
            // Runs the thermal check for one drive. From an initial steady state, each millisecond
            // sample computes losses through getPdc, advances three thermal stages and derives the
            // current limit at the resulting heat sink temperature. The cycle is replayed up to 20
            // times per outer round, for at least three outer rounds, until the temperature
            // settles with positive margins and peaks inside catalog limits. The outcome is
            // written into driveInfo and the shared lists under thrdObj, and a drive that fails is
            // also stored, with IsDriveSelected false.
            CalcMCSD calculatedUnit = driveInfo.CalculatedMCSDUnit;
            MCSD catalogData = driveInfo.Drive;

            double udc;
            double currentMotor = 0;
            double cosfi = 0;
            double pligbt = 0;
            double pldiode = 0;
            double ildcb = 0;
            double ialib = 0;
            double power = 0;
            double Pdcmin = 99999;
            double Pdcmax = 0;
            double kPdiode = 1;
            double prectifier = 0;
            double deltaTemperature;
            double testTemperature;
            double sumOfRth;
            double tempRise3;
            double tempRise4;
            double tempRise5;
            double totalMotionCycleTime;
            double heatToWind;
            double heatToHeat;
            double heatToCover;
            double chopperLoss = 0;
            double totalLoss = 0;
            double heatSinkTemperature = 0;
            int loopCounter = 0;
            double cycleTime;
            double isValue = 0;
            double tempMargin = 0;
            double tempMarginMin = 99999;
            double ptP = 0;
            double highestPinuout = -99999;
            double highestIinuout = -99999;
            FloatPoint limitPt;
            int numRounds = 0;
            double fTemp = 1;
            float testAlt = 0;
            double rth3, rth4, rth5;
            double Icurrent = 0;
            double Udynamic = 0;
            double GammaChopper = 0;
            double IDCchopper = 0;
            double cbPdcmin = 0;
            double cbchopperPower = 0;
            double cbMargin = 0;
            double cbMarginMin = 99999;
            double frequency = 0;
            double omega;
            double torque;
            double omegarpm;
            bool isInitial = true;
            double lastFrequency = 0;
            bool bChoke = false;
            int noOfCountOuter = 0;
            int countOuter = 0;
            double irmsrectifier = 0;
            double ambientTemperature;
            int countTime = 1;
            double currentWind = 0;
            // Number of motors; the motor current and shaft power from getPdc are per motor and
            // are multiplied by it.
            float motorAmount = this.Motor.Requirements.MotorAmount;
            HashList resultsDict;
            int noOfMotionCycles;
            PowerLoss valuesLosses;

            try
            {
                //add to midifiy the current as per altitude factor
                testAlt = Convert.ToSingle(Ambient.DriveAltitude);
                // Altitude enlarges the three thermal resistances by 1 + altitude × KAlt; e.g.
                // 3000 m with KAlt 0.0001 gives 1.3.
                if ((testAlt > 1000) && (testAlt <= 4000))
                {
                    fTemp = 1.0f + (testAlt * catalogData.KAlt);
                }
                else if (testAlt == 1000)
                {
                    fTemp = 1;
                }

                rth3 = catalogData.Rth3 * fTemp;
                rth4 = catalogData.Rth4 * fTemp;
                rth5 = catalogData.Rth5 * fTemp;

                //Create a collection which is used to plot the current limit graph.
                calculatedUnit.ILimitGraph = new ArrayList();
                calculatedUnit.PdcGraph = new ArrayList();

                // Receives one PowerLoss record per pass; GetUnitResult "DebugText" reads them
                // back by position.
                resultsDict = new HashList();

                //DC link voltage depends on the existence of the AC choke.
                if (catalogData.Lac > 0)
                {
                    // A nonzero Lac marks an AC choke, which lowers the DC link voltage and
                    // changes the rectifier current factor.
                    bChoke = true;
                    // DC link voltage from the secondary voltage: 1.3392 × 400 − 1.7 ≈ 534 V with
                    // a choke, against 1.41 × 400 − 1.7 ≈ 562 V without.
                    udc = 1.3392 * Supply.Transformer.Requirements.SecondaryVoltage - 1.7;
                }
                else
                {
                    bChoke = false;
                    udc = 1.41 * Supply.Transformer.Requirements.SecondaryVoltage - 1.7;
                }

                //Cold plate cooling is computed with a fixed plate temperature.
                if (Requirements.Cooling != CoolingType.ColdPlate)
                {
                    // The heat sink model adds the rise to the ambient temperature, or to a fixed
                    // 65 degrees for cold plate cooling, which GetUnitResult "TcoldPlate" also
                    // reports.
                    ambientTemperature = Ambient.DriveTemperature;
                }
                else
                {
                    ambientTemperature = 65;
                }

                // The initial operating point uses the first reduction speed (converted from rpm
                // to rad/s) and torque, with isInitial true.
                omega = Motor.Reduction.Results.RedSpeed[0] / Utility.THIRTYBYPI;
                torque = Motor.Reduction.Results.RedTorque[0];
                power = getPdc(isInitial, catalogData, omega, torque, 0, udc, ref pligbt, ref pldiode, ref currentMotor,
                    ref ialib, ref ildcb);

                // The value getPdc returned is replaced: DC power is rebuilt from its ref outputs
                // as motor losses (ildcb) plus shaft power (ialib) times motor count, plus six
                // times IGBT and diode loss times N.
                power = ildcb + (ialib * motorAmount) + 6 * (pligbt + pldiode) * catalogData.N;
                // Output power in kW, later compared with catalog PMax.
                ptP = (ildcb + ialib * motorAmount) / 1000;

                // Rectifier loss at the initial point is part of the starting temperature below.
                this.ComputeRectifierLosses(bChoke, power, udc, kPdiode, catalogData.Uor, catalogData.rR, ref prectifier, ref irmsrectifier);

                //Allocate sum of rth values for the temperature calculation.
                sumOfRth = rth3 + rth4 + rth5;
                //Some intial values before looping with cycles.
                deltaTemperature = (pligbt + pldiode + prectifier) * sumOfRth * 6;
                // Starting rise is six times the initial losses times the summed resistances,
                // split by stage; the model therefore starts at the initial point's steady state
                // rather than at ambient.
                tempRise3 = deltaTemperature * rth3 / sumOfRth;
                tempRise4 = deltaTemperature * rth4 / sumOfRth;
                tempRise5 = deltaTemperature * rth5 / sumOfRth;
                testTemperature = deltaTemperature;
                // Starting total loss, replaced by the per-sample value inside the loop.
                totalLoss = 6 * (pligbt + pldiode + prectifier);

                if (Motor.Results != null)
                {
                    // Speed in rpm times poles over 120 gives Hz; 50 Hz is assumed when motor
                    // results are missing.
                    frequency = Motor.Reduction.Results.RedSpeed[0] * Motor.Results.PoleNo / 120f;
                }
                else
                {
                    frequency = 50;
                }

                totalMotionCycleTime = Motor.Reduction.Mechanics.Motion.Results.TotalTime;

                //To include 3 or more number of cycles to check the temperature margin.
                noOfMotionCycles = (int)((270 / totalMotionCycleTime) + 0.5);
                noOfCountOuter = Math.Max(3, noOfMotionCycles);

                do
                {
                    loopCounter = 0;
                    // The sample table is allocated once per drive, with one extra row for the end
                    // point written after the loop.
                    if (countOuter == 0)
                    {
                        calculatedUnit.PdcValues = new double[Motor.Reduction.Mechanics.Results.NumAirGapPts + 1, 2];
                    }

                    do
                    {
                        // Each pass rebuilds the limit graph, so the stored graph reflects the
                        // last pass only.
                        calculatedUnit.ILimitGraph.Clear();

                        cycleTime = 0;
                        // Start-of-pass temperature for the settle test; the thermal stages keep
                        // their values from the previous pass.
                        testTemperature = deltaTemperature;
                        // After the first call getPdc uses the full voltage model, including
                        // resistive and inductive drops.
                        isInitial = false;
                        countTime = 1;
                        // Per-pass minima and maxima restart so the pass test judges this pass
                        // alone.
                        tempMarginMin = 99999;
                        cbMarginMin = 99999;
                        highestPinuout = -99999;
                        highestIinuout = -99999;

                        // One air-gap sample per millisecond, stopping at whichever comes first:
                        // the end of the cycle or the end of the samples.
                        for (numRounds = 0; cycleTime < totalMotionCycleTime && numRounds < Motor.Reduction.Mechanics.Results.NumAirGapPts; numRounds++, cycleTime += 0.001f)
                        {
                            omega = Motor.Reduction.Results.AirGapOmega[numRounds];
                            torque = Motor.Reduction.Results.AirGapM[numRounds];
                            // Converts rad/s to rpm (30/π) for the frequency and graph positions.
                            omegarpm = omega * Utility.THIRTYBYPI;
                            if (Motor.Results != null)
                            {
                                frequency = omegarpm * Motor.Results.PoleNo / 120d;
                            }
                            else
                            {
                                frequency = 50;
                            }

                            //Basic losses
                            power = getPdc(isInitial, catalogData, omega, torque, cycleTime, udc, ref pligbt, ref pldiode, ref currentMotor,
                                ref ialib, ref ildcb);
                            // Same rebuild as the initial point: motor losses plus shaft power
                            // times motor count plus switching losses; positive means motoring and
                            // negative means braking.
                            power = ildcb + (ialib * motorAmount) + 6 * (pligbt + pldiode) * catalogData.N;

                            // currentWind is the per-motor current divided by N and scaled by the
                            // motor count; N × currentWind below gives the total output current.
                            currentWind = currentMotor / catalogData.N * motorAmount;
                            ptP = (ildcb + ialib * motorAmount) / 1000;

                            //Compute rectifier or braking chopper losses
                            if (catalogData.FrameType == "G1" || catalogData.FrameType == "G2")
                            {
                                // G1 and G2 frames carry no rectifier or chopper loss in this
                                // model.
                                chopperLoss = 0;
                            }
                            else if (power > 0)
                            {
                                // While motoring, six times the rectifier loss is added.
                                this.ComputeRectifierLosses(bChoke, power, udc, kPdiode, catalogData.Uor, catalogData.rR, ref prectifier, ref irmsrectifier);
                                chopperLoss = 6 * prectifier;
                            }
                            else if (Requirements.BreakingChopper == ChopperType.None)
                            {
                                // While braking with no chopper, or with an external one, no
                                // braking loss is added to the drive; an external chopper is
                                // modelled separately by computeExternalChopper.
                                chopperLoss = 0;
                            }
                            else if (Requirements.BreakingChopper == ChopperType.Internal)
                            {
                                //Compute variables of the brake model.
                                Icurrent = Math.Abs(power / catalogData.Udcbraking);
                                Udynamic = catalogData.Udcbraking / catalogData.Rmin;
                                GammaChopper = Icurrent / Udynamic;
                                IDCchopper = (catalogData.Kbrchopper * catalogData.fbcsw * catalogData.Udcbraking + catalogData.Vbcce + catalogData.rbcre * Udynamic) * Udynamic * GammaChopper;
                                chopperLoss = IDCchopper;
                            }
                            else if (Requirements.BreakingChopper == ChopperType.External)
                            {
                                chopperLoss = 0;
                            }

                            //Thermal model of the drive
                            totalLoss = 6 * (pligbt + pldiode) + chopperLoss;
                            // Same per-millisecond first-order lag for all three stages: each rise
                            // moves toward totalLoss × Rth by (target − rise) / tau × 0.001.
                            heatToWind = (totalLoss * rth3 - tempRise3) / catalogData.tau3 * 0.001f;
                            tempRise3 = tempRise3 + heatToWind;
                            heatToHeat = (totalLoss * rth4 - tempRise4) / catalogData.tau4 * 0.001f;
                            tempRise4 = tempRise4 + heatToHeat;
                            heatToCover = (totalLoss * rth5 - tempRise5) / catalogData.tau5 * 0.001f;
                            tempRise5 = tempRise5 + heatToCover;
                            deltaTemperature = tempRise3 + tempRise4 + tempRise5;
                            // Absolute heat sink temperature, the input to the thermal current
                            // limit.
                            heatSinkTemperature = deltaTemperature + ambientTemperature;

                            if (Motor.DimState != State.NONE)
                            {
                                // |omega × poles / 4π| equals rpm × poles / 120; e.g. 157.08 rad/s
                                // with 4 poles gives 50 Hz.
                                frequency = Math.Abs(Motor.Reduction.Results.AirGapOmega[numRounds] * Motor.Results.PoleNo / (4 * (float)Math.PI));
                            }
                            else
                            {
                                frequency = 50;
                            }

                            // Fills isValue with the current the drive can carry at this heat sink
                            // temperature, switching frequency and output frequency.
                            Module.ComputeIThermalLimit(catalogData, heatSinkTemperature, Requirements.Fsw, frequency, ref isValue);

                            //Store ILimit graph.
                            isValue = Math.Abs(isValue);
                            // The thermal limit is taken as a magnitude and capped at the catalog
                            // peak current.
                            isValue = Utility.Min(catalogData.Ipeak, (float)isValue);

                            //Use a threashold to avoid confusion in selection.
                            if ((Math.Abs(frequency - lastFrequency) >= 0.5) || frequency == 0)
                            {
                                // A graph point is added only when the frequency moved by at least
                                // 0.5 Hz since the last point, or is zero, which keeps the graph
                                // short.
                                limitPt = new FloatPoint();
                                limitPt.X = Motor.Reduction.Results.AirGapOmega[numRounds] * Utility.THIRTYBYPI;
                                limitPt.Y = (float)isValue;
                                calculatedUnit.ILimitGraph.Add(limitPt);
                                lastFrequency = frequency;
                            }

                            //Compute the Limitgraph up to the Max Rpm 
                            if (frequency != 0 && Motor.Results == null)
                            {
                                // Without motor results the limit is also drawn at the reduction's
                                // maximum speed.
                                limitPt = new FloatPoint();
                                limitPt.X = Motor.Reduction.Results.RedMaxSpeed[0];
                                limitPt.Y = (float)isValue;
                                calculatedUnit.ILimitGraph.Add(limitPt);
                            }

                            // Samples with zero current do not affect margins or peaks, which also
                            // avoids dividing by zero.
                            if (currentWind != 0)
                            {
                                // Relative current margin: a limit of 12 A against a demand of 10
                                // A gives 0.2.
                                tempMargin = (isValue - catalogData.N * currentWind) / (catalogData.N * currentWind);

                                if (Requirements.BreakingChopper == ChopperType.Internal)
                                {
                                    // The chopper temperature is its loss times its own thermal
                                    // resistance plus the heat sink temperature, compared with
                                    // Tmax as a relative margin.
                                    cbPdcmin = IDCchopper * catalogData.Rthchopper;
                                    cbchopperPower = cbPdcmin + heatSinkTemperature;
                                    cbMargin = (catalogData.Tmax - cbchopperPower) / cbchopperPower;

                                    if (cbMarginMin > cbMargin)
                                    {
                                        cbMarginMin = cbMargin;
                                    }
                                }
                                
                                if (tempMarginMin > tempMargin)
                                {
                                    tempMarginMin = tempMargin;
                                }

                                // Pdcmin keeps the smallest positive power only; braking samples
                                // are ignored here.
                                if (Pdcmin > power && power > 0)
                                {
                                    Pdcmin = power;
                                }

                                if (Pdcmax < power)
                                {
                                    Pdcmax = power;
                                }

                                if (highestPinuout < ptP)
                                {
                                    highestPinuout = ptP;
                                }

                                // Total output current is N × currentWind, later compared with the
                                // catalog peak current.
                                if (highestIinuout < catalogData.N * currentWind)
                                {
                                    highestIinuout = catalogData.N * currentWind;
                                }

                            }
                            //Create a collection which is used to plot the power graph in results tab.
                            if ((loopCounter == 0) && (countOuter == 0))
                            {
                                calculatedUnit.PdcValues[numRounds, 0] = cycleTime;
                                calculatedUnit.PdcValues[numRounds, 1] = power;

                                if (power < 0)
                                {
                                    // PdcminBraking keeps the most negative power and
                                    // PdcavgBraking sums braking samples for the average below.
                                    if (calculatedUnit.PdcminBraking > power)
                                    {
                                        calculatedUnit.PdcminBraking = (float)power;
                                    }
                                    calculatedUnit.PdcavgBraking += (float)power;
                                    countTime++;
                                }
                            }
                        }
                        // The final row holds the last time and power; the table has one more row
                        // than there are air-gap samples, so this index fits.
                        if (((loopCounter == 0) && (countOuter == 0)) && (cycleTime != 0))
                        {
                            calculatedUnit.PdcValues[numRounds, 0] = cycleTime;
                            calculatedUnit.PdcValues[numRounds, 1] = power;
                        }

                        // Debug record per pass; Cycle reads "round-pass", e.g. "0-3".
                        valuesLosses = new PowerLoss();
                        valuesLosses.Margin = (float)tempMarginMin;
                        valuesLosses.Thsa = (float)testTemperature;
                        valuesLosses.Cycle = countOuter + "-" + loopCounter;
                        valuesLosses.Icurrent = (float)currentWind;
                        valuesLosses.Udc = (float)udc;
                        valuesLosses.Cosfi = (float)cosfi;

                        valuesLosses.PInuoutMax = (float)highestPinuout;
                        valuesLosses.IinuoutMax = (float)highestIinuout;


                        // Added with an empty key; later readers index the records by position,
                        // not by key.
                        resultsDict.Add("", valuesLosses);


                        // Continuous rating at the requested switching frequency, shown as the
                        // unit's ICont_Max.
                        calculatedUnit.ICont_Max = getIcontMax(catalogData);

                        if (loopCounter == 0 && countOuter == 0)
                        {
                            //Find the average value of the braking power with time.
                            calculatedUnit.PdcavgBraking = calculatedUnit.PdcavgBraking / numRounds;
                            // The braking sum is averaged over all samples of the pass, then both
                            // values are converted to kW: −2000 and −4000 W over 4 samples give an
                            // average of −1.5 kW and a minimum of −4 kW.
                            calculatedUnit.PdcminBraking = calculatedUnit.PdcminBraking / 1000;//kW
                            calculatedUnit.PdcavgBraking = calculatedUnit.PdcavgBraking / 1000;//kW
                        }

                        // Pass needs a settled temperature (change of at most 1 degree and at most
                        // 0.001 per second), a positive current margin, output power below PMax
                        // and output current below the catalog peak.
                        if (Math.Abs((testTemperature - deltaTemperature) / totalMotionCycleTime) <= 0.001 && Math.Abs(testTemperature - deltaTemperature) <= 1 && tempMarginMin > 0 && highestPinuout < catalogData.PMax && highestIinuout < catalogData.Ipeak)
                        {
                            if (Requirements.BreakingChopper == ChopperType.Internal)
                            {
                                // With an internal chopper its own margin must also stay positive;
                                // otherwise the loops continue.
                                if (cbMarginMin > 0)
                                {
                                    // Margins are stored as percentages, so 0.2 becomes 20.
                                    calculatedUnit.TemperatureMargin = ((float)tempMarginMin) * 100; //In percentage
                                    calculatedUnit.IinuOutMax = (float)highestIinuout;
                                    calculatedUnit.PinuOutMax = (float)highestPinuout;
                                    calculatedUnit.Pdcmin = (float)Pdcmin;
                                    calculatedUnit.Pdcmax = (float)Pdcmax / 1000;
                                    calculatedUnit.IntenralMjChoppermin = (float)cbMarginMin * 100; //In percentage
                                    calculatedUnit.CatalogData = catalogData;
                                    calculatedUnit.DebugValues = resultsDict;
                                    if (driveInfo != null)
                                    {
                                        // The lock serialises writes from the parallel workers and
                                        // the background worker into the shared lists.
                                        lock (thrdObj)
                                        {
                                            driveInfo.CalculatedMCSDUnit = calculatedUnit;
                                            driveInfo.IsDriveSelected = true;
                                            driveInfoList[driveInfo.LoopIndex] = driveInfo;
                                            tempColCalcMCSD[driveInfo.LoopIndex] = calculatedUnit;
                                        }
                                    }
                                    return true;
                                }
                            }
                            else
                            {
                                calculatedUnit.TemperatureMargin = ((float)tempMarginMin) * 100; //In percentage
                                calculatedUnit.IinuOutMax = (float)highestIinuout;
                                calculatedUnit.PinuOutMax = (float)highestPinuout;
                                calculatedUnit.Pdcmin = (float)Pdcmin;
                                calculatedUnit.Pdcmax = (float)Pdcmax / 1000;
                                // Without an internal chopper nothing lowers cbMarginMin, so the
                                // stored value is its starting 99999.
                                calculatedUnit.IntenralMjChoppermin = (float)cbMarginMin;//defualt value
                                calculatedUnit.CatalogData = catalogData;
                                calculatedUnit.DebugValues = resultsDict;
                                if (driveInfo != null)
                                {
                                    lock (thrdObj)
                                    {
                                        driveInfo.CalculatedMCSDUnit = calculatedUnit;
                                        driveInfo.IsDriveSelected = true;
                                        driveInfoList[driveInfo.LoopIndex] = driveInfo;
                                        tempColCalcMCSD[driveInfo.LoopIndex] = calculatedUnit;
                                    }
                                }
                                return true;
                            }
                        }
                        loopCounter++;
                    }
                    while (loopCounter < 20);
                    countOuter++;
                }
                while (countOuter < noOfCountOuter);

                // Reached after all rounds without a pass: the last pass's values are stored so
                // the drive still appears in the list, flagged as not selected.
                calculatedUnit.TemperatureMargin = ((float)tempMarginMin) * 100; //In percentage
                calculatedUnit.IinuOutMax = (float)highestIinuout;
                calculatedUnit.PinuOutMax = (float)highestPinuout;
                calculatedUnit.Pdcmin = (float)Pdcmin;
                calculatedUnit.Pdcmax = (float)Pdcmax / 1000;
                calculatedUnit.IntenralMjChoppermin = (float)cbMarginMin;//defualt value
                calculatedUnit.CatalogData = catalogData;
                calculatedUnit.DebugValues = resultsDict;
                if (driveInfo != null)
                {
                    lock (thrdObj)
                    {
                        driveInfo.CalculatedMCSDUnit = calculatedUnit;
                        driveInfo.IsDriveSelected = false;
                        driveInfoList[driveInfo.LoopIndex] = driveInfo;
                        tempColCalcMCSD[driveInfo.LoopIndex] = calculatedUnit;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                //Message to break the loops during dimensioning.
                this.BreakComputation();
                // Returns false, so a failing drive counts as not selected.
                return false;
            }
        }

        /// <summary>
        /// Method to calculate the losses for the given operating point.
        /// </summary>
        /// <param name="isInitial">True for the initial operating point.</param>
        /// <param name="catalogData">Drive catalog data.</param>
        /// <param name="omega">Rotational speed of the motor/gear box.</param>
        /// <param name="torque">Torque of the motor/gear box.</param>
        /// <param name="t">Time in the motion cycle.</param>
        /// <param name="tUdc">DC link voltage.</param>
        /// <param name="pligbt">Power loss of the IGBT.</param>
        /// <param name="pldiode">Power loss of the diode.</param>
        /// <param name="current">Result value of the motor current.</param>
        /// <param name="pshaft">Result value of the shaft power.</param>
        /// <param name="plmot">Result value of the motor losses.</param>
        private double getPdc(bool isInitial, MCSD catalogData, double omega, double torque, double t, double tUdc, ref double pligbt, ref double pldiode, ref double current, ref double pshaft, ref double plmot)
        {
            // Computes the power the drive delivers at one operating point and, through ref
            // parameters, the IGBT and diode losses, motor current, shaft power and motor losses.
            // With a dimensioned motor the current and voltage come from the motor model for its
            // type; otherwise the RMS current at a fixed voltage is used. The return value is
            // shaft power plus motor and switching losses, or the electrical power when currents
            // were entered by the user.
            double loss;
            double udc = 1;
            double mFactor = 1;
            double sincos = 1;
            double cosfi = 0;
            double frequency;
            int isfsw;
            double isq = 0;
            // The standard has a full load and half load apparent current and a full load and 
            // half load active current. We first compute electromagnetic torque from speed 
            // and torque. The factor Torq/fout we shall evaluate for the full load speed n_fl
            // and the half load speed n_hl.

            //Correction factor for motor current
            float motorAmount = this.Motor.Requirements.MotorAmount;

            // Losses start at zero so a motor type matched by neither branch gives zero switching
            // losses.
            pligbt = 0;
            pldiode = 0;
            if (Motor.DimState != State.NONE)
            {
                // Speed in rpm; the frequency in Hz is rpm × poles / 120, e.g. 1500 rpm with 4
                // poles gives 50 Hz.
                double speedPoint = omega * Utility.THIRTYBYPI;
                // omega is from drive to motor
                frequency = speedPoint * Motor.Results.PoleNo / 120d;
                // Shaft power uses the mechanical speed, before omega is turned into electrical
                // speed below.
                pshaft = torque * omega;
                // Frequency at the field weakening point, compared with the operating frequency
                // below.
                double ffwp = Motor.Results.FwpSpeed * Motor.Results.PoleNo / 120f;
                if (this.Motor.Requirements.RequiredType == MotorType.ASM || this.Motor.Requirements.RequiredType == MotorType.PMSM || this.Motor.Requirements.RequiredType == MotorType.PMSM20)
                {
                    udc = Motor.Results.UfwpMax;
                    // Current is torque over the torque constant; entered values replace it when
                    // userEdited is set.
                    current = Math.Abs(torque / Motor.Results.Kt);
                    if (this.userEdited)
                    {
                        current = this.GetUserEditedCurrent(t, current);
                    }
                    // From here omega is electrical speed, used for the inductive voltage drop.
                    omega = omega * Motor.Results.PoleNo / 2d;
                    if (isInitial == true)
                    {
                        // The first call uses back EMF alone; later calls add the resistive and
                        // inductive drops as a vector sum.
                        mFactor = speedPoint * Motor.Results.Ke;
                    }
                    else
                    {
                        mFactor = Math.Sqrt(Math.Pow(speedPoint * Motor.Results.Ke + current * Motor.Results.Ruv * 1.299f,2) + Math.Pow(current * omega * Motor.Results.Luv * 0.866f, 2));
                    }
                    // The sign of torque serves as cosfi, so braking yields a negative value.
                    cosfi = Math.Sign(torque);
                    plmot = 2.2366875 * Motor.Results.Ruv * Math.Pow(current, 2) * this.Motor.Requirements.MotorAmount;
                }
                else if (this.Motor.Requirements.RequiredType == MotorType.Drive || this.Motor.Requirements.RequiredType == MotorType.SM || this.Motor.Requirements.RequiredType == MotorType.SMPLUS)
                {
                    // For these types the motor's rated voltage is the reference, and current
                    // comes from ComputeCurrent together with its torque component.
                    udc = Motor.Results.Voltage;
                    ComputeCurrent((float)speedPoint, (float)torque,
                        Motor.Results.Sinfi, Motor.Results.Cosfi, Motor.Results.FwpSpeed,
                        Motor.Results.MN, Motor.Results.Current, Motor.Results.TMax,
                        out current, out isq);
                    if (this.userEdited)
                    {
                        current = this.GetUserEditedCurrent(t, current);
                    }
                    plmot = getMotorLosses(frequency, ffwp, current, isq, speedPoint);
                    // Below field weakening the voltage rises in proportion to frequency, e.g. 25
                    // Hz of 50 gives half the rated voltage; above it 95 % of rated voltage is
                    // used.
                    if (frequency < ffwp)
                    {
                        mFactor = (frequency / ffwp) * udc;
                    }
                    else
                    {
                        mFactor = 0.95 * udc;
                    }
                    if (isq == 0 || current == 0)
                    {
                        // cosfi falls back to 0.8 when either current is zero, which avoids
                        // dividing by zero.
                        cosfi = 0.8f;
                    }
                    else
                    {
                        cosfi = isq / current;
                    }
                }
                if (isInitial == true)
                {
                    // Modulation ratio of voltage over reference; on the first call it is never
                    // below 1.
                    sincos = Math.Max(mFactor / udc, 1);
                }
                else
                {
                    sincos = mFactor / udc;
                }

                // Below 5 Hz a fixed 2000 Hz switching frequency is used; above it the requested
                // frequency times 1000.
                if (Math.Abs(frequency) < 5)
                {
                    isfsw = 2000;
                }
                else
                {
                    isfsw = Requirements.Fsw * 1000;
                }
                // Losses are computed for the current of all motors together.
                Module.ComputeIgbtDiodeLosses(catalogData, current * motorAmount, sincos, cosfi, tUdc, isfsw, ref pligbt, ref pldiode, false);

                if (this.userEdited)
                {
                    // With entered currents the result is electrical power, √3 × voltage × current
                    // × cosfi × motor count, and plmot is set to it.
                    loss = Math.Sqrt(3) * mFactor * current * cosfi * motorAmount;
                    plmot = loss;
                }
                else
                {
                    loss = pshaft + plmot + pligbt + pldiode;
                }

                return loss;
            }
            else
            {
                // Without a dimensioned motor a 50 Hz operating point at 95 % of the secondary
                // voltage with unity power factor is assumed.
                pligbt = 0;
                pldiode = 0;
                cosfi = 1;
                frequency = 50;
                udc = 0.95 * Supply.Transformer.Requirements.SecondaryVoltage;
                mFactor = udc;
                if (isInitial == true)
                {
                    current = this.getRMSCurrent();
                }
                else
                {
                    // After the first call, entered currents replace the RMS current at time t.
                    current = this.GetUserEditedCurrent(t, this.getRMSCurrent());
                }
                loss = Math.Sqrt(3) * udc * current * cosfi * motorAmount;
                pshaft = 0;
                plmot = loss;
                return loss;
            }
        }



        /// <summary>
        /// Find the user edited current at current time of a run cycle.
        /// NOTE: It doesn't consider the torque data.
        /// </summary>
        /// <param name="currentTCycle">Current time of motion cycle.</param>
        /// <returns>Current user input.</returns>
        private double GetUserEditedCurrent(double currentTCycle, double Icurrent)
        {
            // Walks the motion segments adding their times; the entered value of the segment that
            // contains currentTCycle is returned. Example: times 1 and 2 with values 5 and 7
            // return 7 at t = 1.5. A segment with zero time or zero value reached first returns
            // the fallback Icurrent, and a time past all segments returns 0.
            try
            {
                float tTime = 0;
                double uCurrent = 0;
                SegmentData[] currentSegment = null;
                float iNew = 0;
                float tNew = 0;


                currentSegment = Motor.Reduction.Mechanics.Motion.MotionSegmentData;

                //Find the user edited current at the current time..
                for (int counter = 0; counter < currentSegment.GetLength(0) && counter < this.InverterSegmentData.GetLength(0); counter++)
                {
                    iNew = InverterSegmentData[counter].Speed;
                    tNew = currentSegment[counter].Time;

                    if (iNew != 0 && tNew != 0)
                    {
                        if (currentTCycle < tTime + tNew)
                        {
                            uCurrent = iNew;
                            break;
                        }
                        else
                        {
                            tTime += tNew;
                            if (tNew == 0 || iNew == 0)
                            {
                                uCurrent = Icurrent;
                                break;
                            }

                        }
                    }
                    else
                    {
                        uCurrent = Icurrent;
                        break;
                    }
                }

                return uCurrent;
            }
            catch (Exception ex)
            {
                // Any exception yields 0.
                return 0;
            }
        }

        /// <summary>
        /// Same lookup as GetUserEditedCurrent, but with both arrays laid out twice, so times in
        /// the second repetition built by CurrentIntegrationProcess still find their segment.
        /// </summary>
        private double GetUserEditedCurrentForFlex(double currentTCycle, double Icurrent)
        {
            try
            {
                float tTime = 0;
                double uCurrent = 0;
                SegmentData[] currentSegment = null;
                SegmentData[] powerSegement = null;
                float iNew = 0;
                float tNew = 0;


                currentSegment = Motor.Reduction.Mechanics.Motion.MotionSegmentData;
                powerSegement = InverterSegmentData;

                // Doubling mirrors the two-cycle profile of calSegmentList; e.g. times 1 and 2
                // become 1, 2, 1, 2, covering 0 to 6 seconds.
                currentSegment = currentSegment.Concat(Motor.Reduction.Mechanics.Motion.MotionSegmentData).ToArray();
                powerSegement = powerSegement.Concat(InverterSegmentData).ToArray();

                //Find the user edited current at the current time..
                for (int counter = 0; counter < currentSegment.GetLength(0) && counter < powerSegement.GetLength(0); counter++)
                {
                    iNew = powerSegement[counter].Speed;
                    tNew = currentSegment[counter].Time;

                    if (iNew != 0 && tNew != 0)
                    {
                        if (currentTCycle < tTime + tNew)
                        {
                            uCurrent = iNew;
                            break;
                        }
                        else
                        {
                            tTime += tNew;
                            if (tNew == 0 || iNew == 0)
                            {
                                uCurrent = Icurrent;
                                break;
                            }

                        }
                    }
                    else
                    {
                        uCurrent = Icurrent;
                        break;
                    }
                }

                return uCurrent;
            }
            catch (Exception ex)
            {
                // Any exception yields 0.
                return 0;
            }
        }

        /// <summary>
        /// Compute the maximum current based only on the user input or
        /// Motor maximum current.
        /// </summary>
        /// <returns>Result value of the max current.</returns>
        private float getMaxCurrent()
        {
            // With entered currents it returns the largest nonzero entered value; otherwise the
            // motor's maximum current. userEdited must be refreshed by getRMSCurrent first.
            try
            {
                int counter = 0;
                // Starting from −99999 lets any nonzero entry, even a negative one, become the
                // maximum.
                float iNew = -99999;

                if (this.userEdited == true)
                {
                    counter = 0;
                    // The loop ends when the counter reaches the number of inverter entries.
                    while (true)
                    {
                        if (counter >= this.InverterSegmentData.GetLength(0))
                        {
                            break;
                        }
                        if (InverterSegmentData[counter].Speed != 0 && iNew < InverterSegmentData[counter].Speed)
                        {
                            iNew = InverterSegmentData[counter].Speed;
                        }
                        counter++;
                    }
                }
                else
                {
                    // Without entered currents the motor dimensioning result is used directly.
                    iNew = Motor.Results.MaxCurrent;
                }
                return iNew;
            }
            catch (Exception ex)
            {
                return 0;
            }
        }

        /// <summary>
        /// Compute the Rms current.
        /// </summary>
        /// <returns>Result value of the Rms current.</returns>
        private float getRMSCurrent()
        {
            // Time-weighted RMS current over the motion segments. Segments with an entered value
            // use it; other segments use the motor's segment current when the motor is
            // dimensioned. Example: 10 A for 2 s and 5 A for 2 s give √((200 + 50) / 4) ≈ 7.9.
            // Without any entered value the motor's RMS current is returned. The method also
            // recomputes userEdited.
            float iRMS = 0;
            float tTotalTime = 0;
            SegmentData[] currentSegment = null;
            DictionaryEntry currentList;
            float[,] motorCurrentPoints = null;

            try
            {
                // userEdited is recomputed on every call, so removed entries switch the module
                // back to motor values.
                this.userEdited = false;
                currentSegment = Motor.Reduction.Mechanics.Motion.MotionSegmentData;
                if (Motor.Results != null)
                {
                    // The first entry of the motor's segment current table holds one row per
                    // segment; column 0 is the current and column 1 is tested for nonzero.
                    currentList = Motor.Results.SegmentCurrent[0];
                    motorCurrentPoints = (float[,])currentList.Value;
                }
                //Loop through all the time segments.
                for (int counter = 0; counter < currentSegment.GetLength(0) && counter < this.InverterSegmentData.GetLength(0); counter++)
                {
                    // Segments with zero time are skipped completely and do not add to the total
                    // time.
                    if (currentSegment[counter].Time != 0)
                    {
                        if (InverterSegmentData[counter].Speed != 0)
                        {
                            iRMS += Convert.ToSingle(Math.Pow(InverterSegmentData[counter].Speed, 2) * currentSegment[counter].Time);
                            // Any nonzero entered value marks the whole calculation as using
                            // entered currents.
                            this.userEdited = true;
                        }
                        else if (Motor.DimState != State.NONE && motorCurrentPoints[counter, 1] != 0)
                        {
                            iRMS += Convert.ToSingle(Math.Pow(motorCurrentPoints[counter, 0], 2) * currentSegment[counter].Time);
                        }

                        // Segments without either current source still add their time, which
                        // lowers the RMS.
                        tTotalTime += currentSegment[counter].Time;
                    }
                }

                // With entered values the sum is divided by the total time and the square root
                // taken; otherwise the motor result is used and the sum is discarded.
                if (this.userEdited == true)
                {
                    iRMS = Convert.ToSingle(Math.Sqrt(iRMS / tTotalTime));
                }
                else
                {
                    iRMS = Motor.Results.RMSCurrent;
                }
                return iRMS;
            }
            catch (Exception ex)
            {
                // Any exception yields 0.
                return 0;
            }
        }

        /// <summary>
        /// Validates the input values.
        /// </summary>
        /// <returns>True if there is no input errors, else false.</returns>
        internal override bool ValidateInputValues()
        {
            // Every check runs and pushes its own message, so the user sees all problems at once;
            // any failure makes the result false.
            bool nReturn = true;

            // Allowed altitude is 1000 to 4000 m, the same band the derating formulas use.
            if (Ambient.DriveAltitude > 4000)
            {
                Designer.PushMessage(this.ID, "Error: Ambient altitute is too high");
                nReturn = false;
            }

            if (Ambient.DriveAltitude < 1000)
            {
                Designer.PushMessage(this.ID, "Error: Ambient altitute is too low");
                nReturn = false;
            }

            // Without a dimensioned motor the only current source is entered values, so their
            // absence is an error.
            if (Motor.DimState == State.NONE && this.userEdited == false)
            {
                Designer.PushMessage(this.ID, "Error: No inverter currents");
                nReturn = false;
            }

            if (Ambient.DriveTemperature > 55)
            {
                Designer.PushMessage(this.ID, "Maximum Allowed Ambient temperature with protection class IP20 is 50°C.");
                nReturn = false;
            }

            return nReturn;
        }

        /// <summary>
        /// Get the result values to push to the singe design form.
        /// </summary>
        /// <returns>ReturnType describing the result of method execution.</returns>
        private ReturnType PrepareResults()
        {
            // Publishes the selected unit into Results: required against available current and
            // power with percentage margins, and the current, limit and power graphs. The ACSM1
            // branch also computes drive losses at RMS speed; the other branch sets them to 0.
            // selectedUnit must be set before this runs.
            ArrayList ActualCurrents = new ArrayList();
            ArrayList NominalCurrents = new ArrayList();
            ArrayList RmsCurrents = new ArrayList();
            ArrayList ReqCurrents = new ArrayList();
            FloatPoint limitPt = new FloatPoint();

            //Intialize the curve data to the module results
            Results.InverterGraph = new HashList();

            float tempCurrent = 0;
            int noPoints;
            float fMin = 0;
            float fMax = 0;
            float speed = 0;
            SegmentData[] currentSegment = null;
            FloatPoint ptPre;
            FloatPoint ptCrt;
            bool posSlope = true;
            bool sameFPNZeroSlope = false;

            try
            {
                if (this.Requirements.RequiredType == InverterRequiredType.ACSM1)
                {
                    // The P-loss computation is done by the inverter 
                    ComputePowerLossAtRmsSpeed();

                    // Required values come from the motor and the drive's own peaks; available
                    // values come from the selected unit's continuous rating and catalog peaks.
                    Results.ReqIcont = Irmsmotor;
                    Results.ReqImax = selectedUnit.IinuOutMax;
                    Results.ReqPmax = selectedUnit.PinuOutMax;
                    Results.ResIcont = SelectedUnit.ICont_Max;
                    Results.ResImax = SelectedUnit.CatalogData.Ipeak;
                    Results.ResPmax = SelectedUnit.CatalogData.PMax;

                    if (Results.ReqIcont != 0)
                    {
                        // Margin in percent: available 12 against required 10 gives 20; a zero
                        // requirement leaves the previous margin.
                        Results.MargIcont = Utility.RoundDecimals(((Results.ResIcont - Results.ReqIcont) / Results.ReqIcont) * 100);
                    }
                    if (Results.ReqImax != 0)
                    {
                        Results.MargImax = Utility.RoundDecimals(((Results.ResImax - Results.ReqImax) / Results.ReqImax) * 100);
                    }
                    if (Results.ReqPmax != 0)
                    {
                        Results.MargPmax = Utility.RoundDecimals(((Results.ResPmax - Results.ReqPmax) / Results.ReqPmax) * 100);
                    }

                    Results.Immax = Imaxmotor;
                    Results.Irms = Irmsmotor;

                    ////Get the Plain current with limit current from motor dimensioning.

                    if ((this.Motor.DimState != State.NONE) && !this.userEdited)
                    {
                        // With a dimensioned motor and no entered currents the motor's own current
                        // graph is reused.
                        ActualCurrents = (ArrayList)Motor.Results.ActualCurrentGraphs["ActualCurrentGraph"];
                    }
                    else
                    {
                        //Get current graph from actual maximum current.
                        currentSegment = Motor.Reduction.Mechanics.Motion.MotionSegmentData;

                        tempCurrent = 0;
                        for (int counter = 0; counter < currentSegment.GetLength(0) && counter < this.InverterSegmentData.GetLength(0); counter++)
                        {
                            // Builds a step graph from entered currents: each segment adds a point
                            // at the previous speed and one at this segment's speed, both at the
                            // entered current.
                            if (counter <= Motor.Reduction.Results.Omega.GetLength(0) || counter == this.InverterSegmentData.GetLength(0) && Motor.Reduction.Mechanics.Motion.Requirements.MovementDwellTime == 0)
                            {
                                speed = Motor.Reduction.Results.Omega[counter] * Utility.THIRTYBYPI;
                            }
                            else
                            {
                                speed = 0;
                            }
                            // FloatPoint is a value type (ptPre is assigned field by field without
                            // construction), so each Add stores a copy and reusing limitPt does
                            // not alter points already added.
                            limitPt.Y = InverterSegmentData[counter].Speed;
                            limitPt.X = tempCurrent;
                            ActualCurrents.Add(limitPt);
                            limitPt.X = speed;
                            ActualCurrents.Add(limitPt);
                            tempCurrent = limitPt.X;
                        }
                    }

                    // fMin and fMax start at 0, so the range always includes zero speed.
                    for (int counter = 0; counter < ActualCurrents.Count; counter++)
                        {
                            speed = ((FloatPoint)ActualCurrents[counter]).X;
                            if (speed > fMax)
                            {
                                fMax = speed;
                            }
                            if (speed < fMin)
                            {
                                fMin = speed;
                            }
                        }

                    // The nominal current line spans the full speed range at the selected unit's
                    // continuous rating.
                    limitPt.X = fMin;
                    limitPt.Y = selectedUnit.ICont_Max;
                    NominalCurrents.Add(limitPt);
                    limitPt.X = limitPt.X = fMax;
                    limitPt.Y = selectedUnit.ICont_Max;
                    NominalCurrents.Add(limitPt);

                    // The RMS point is placed at the requested RMS speed, or at the first
                    // reduction speed when none is given.
                    if (Motor.Requirements.RMSSpeed == 0)
                    {
                        limitPt.X = Motor.Reduction.Results.RedSpeed[0];
                    }
                    else
                    {
                        limitPt.X = Motor.Requirements.RMSSpeed;
                    }
                    limitPt.Y = Irmsmotor;
                    RmsCurrents.Add(limitPt);

                    //Update current in module results for plotting.
                    Results.InverterGraph.Add("NominalCurrentGraph", NominalCurrents);
                    Results.InverterGraph.Add("ActualCurrentGraph", ActualCurrents);
                    Results.InverterGraph.Add("RmsCurrentGraph", RmsCurrents);
                    Results.InverterGraph.Add("LimitCurrentGraph", selectedUnit.ILimitGraph);
                    Results.InverterGraph.Add("PdcGraph", selectedUnit.PdcGraph);



                    //Set the output to UserSelected Calculated.

                    if ((userSelection == true) || (userEdited == true))
                    {
                        // Manual selection or entered currents mark the result DIM_CALCULATED
                        // instead of NORMAL.
                        DimState = State.DIM_CALCULATED;
                    }
                    else
                    {
                        DimState = State.NORMAL;
                    }

                    //For Power loss graph
                    selectedUnit.PdcGraph.Clear();

                    // Keeps about 100 evenly spaced samples, e.g. 1001 rows give every 10th; slope
                    // changes are added as well.
                    noPoints = (int)(selectedUnit.PdcValues.GetLength(0) / 100);

                    ptPre.X = (float)selectedUnit.PdcValues[0, 0];
                    // This branch converts power to kW for the graph; the other branch plots the
                    // stored values unchanged.
                    ptPre.Y = (float)selectedUnit.PdcValues[0, 1] / 1000;

                    selectedUnit.PdcGraph.Add(ptPre);

                    //Check the slop weather last value is +ve or -ve
                    if (ptPre.Y < 0)
                    {
                        posSlope = false;
                    }

                    ptCrt.X = ptPre.X;
                    ptCrt.Y = ptPre.Y;

                    for (int counter = (int)1; counter < selectedUnit.PdcValues.GetLength(0); counter++)
                    {
                        ptPre.X = ptCrt.X;
                        ptCrt.X = (float)selectedUnit.PdcValues[counter, 0];
                        ptPre.Y = ptCrt.Y;
                        ptCrt.Y = (float)selectedUnit.PdcValues[counter, 1] / 1000;


                        // A flat run adds its first point only once in the whole graph; a change
                        // of slope direction adds the point where it turned.
                        if (ptPre.Y == ptCrt.Y)
                        {
                            if (sameFPNZeroSlope == false)
                            {
                                selectedUnit.PdcGraph.Add(ptPre);
                                sameFPNZeroSlope = true;
                            }
                        }
                        //If the previous value is above the current one the slope is negative.
                        else if (ptPre.Y > ptCrt.Y)
                        {
                            if (posSlope == true)
                            {
                                selectedUnit.PdcGraph.Add(ptPre);
                            }
                            posSlope = false;
                        }
                        else if (ptPre.Y < ptCrt.Y)
                        {
                            if (posSlope == false)
                            {
                                selectedUnit.PdcGraph.Add(ptPre);
                            }
                            posSlope = true;
                        }

                        if (counter % noPoints == 0)
                        {
                            selectedUnit.PdcGraph.Add(ptCrt);
                        }
                    }
                }
                else
                {
                    // This branch reports no drive losses; MotPcont then adds nothing for the
                    // drive.
                    Results.DrivePLAtRmsSpeed = 0;

                    // Required values come from the two-cycle profile; available values are the
                    // altitude-derated ratings.
                    Results.ReqIcont = this.irmsCurrent; // maximum Current from motor
                    Results.ReqImax = this.highestCurrent;
                    Results.ReqPmax = this.highestPower;
                    Results.ResIcont = SelectedUnit.IContOL_hderate;
                    Results.ResImax = SelectedUnit.IPeak_hderate;
                    Results.ResPmax = SelectedUnit.CatalogData.PMax;

                    if (Results.ReqIcont != 0)
                    {
                        Results.MargIcont = Utility.RoundDecimals(((Results.ResIcont - Results.ReqIcont) / Results.ReqIcont) * 100);
                    }
                    if (Results.ReqImax != 0)
                    {
                        Results.MargImax = Utility.RoundDecimals(((Results.ResImax - Results.ReqImax) / Results.ReqImax) * 100);
                    }
                    if (Results.ReqPmax != 0)
                    {
                        Results.MargPmax = Utility.RoundDecimals(((Results.ResPmax - Results.ReqPmax) / Results.ReqPmax) * 100);
                    }

                    // The profile's peak and RMS replace the motor values on this path.
                    Results.Immax = highestCurrent;
                    Results.Irms = irmsCurrent;

                    ////Get the Plain current with limit current from motor dimensioning.

                    if ((this.Motor.DimState != State.NONE) && !this.userEdited)
                    {
                        ActualCurrents = (ArrayList)Motor.Results.ActualCurrentGraphs["ActualCurrentGraph"];
                    }
                    else
                    {
                        //Get current graph from actual maximum current.
                        currentSegment = Motor.Reduction.Mechanics.Motion.MotionSegmentData;

                        tempCurrent = 0;
                        for (int counter = 0; counter < currentSegment.GetLength(0) && counter < this.InverterSegmentData.GetLength(0); counter++)
                        {
                            if (counter <= Motor.Reduction.Results.Omega.GetLength(0) || counter == this.InverterSegmentData.GetLength(0) && Motor.Reduction.Mechanics.Motion.Requirements.MovementDwellTime == 0)
                            {
                                speed = Motor.Reduction.Results.Omega[counter] * Utility.THIRTYBYPI;
                            }
                            else
                            {
                                speed = 0;
                            }
                            limitPt.Y = InverterSegmentData[counter].Speed;
                            limitPt.X = tempCurrent;
                            ActualCurrents.Add(limitPt);
                            limitPt.X = speed;
                            ActualCurrents.Add(limitPt);
                            tempCurrent = limitPt.X;
                        }
                    }

                    for (int counter = 0; counter < ActualCurrents.Count; counter++)
                    {
                        speed = ((FloatPoint)ActualCurrents[counter]).X;
                        if (speed > fMax)
                        {
                            fMax = speed;
                        }
                        if (speed < fMin)
                        {
                            fMin = speed;
                        }
                    }

                    limitPt.X = fMin;
                    // The nominal line uses the derated continuous rating.
                    limitPt.Y = selectedUnit.IContOL_hderate;
                    NominalCurrents.Add(limitPt);
                    limitPt.X = limitPt.X = fMax;
                    limitPt.Y = selectedUnit.IContOL_hderate;
                    NominalCurrents.Add(limitPt);

                    if (Motor.Requirements.RMSSpeed == 0)
                    {
                        limitPt.X = Motor.Reduction.Results.RedSpeed[0];
                    }
                    else
                    {
                        limitPt.X = Motor.Requirements.RMSSpeed;
                    }
                    limitPt.Y = irmsCurrent;
                    RmsCurrents.Add(limitPt);

                    //Update current in module results for plotting.
                    Results.InverterGraph.Add("NominalCurrentGraph", NominalCurrents);
                    Results.InverterGraph.Add("ActualCurrentGraph", ActualCurrents);
                    Results.InverterGraph.Add("RmsCurrentGraph", RmsCurrents);
                    Results.InverterGraph.Add("LimitCurrentGraph", selectedUnit.ILimitGraph);
                    Results.InverterGraph.Add("PdcGraph", selectedUnit.PdcGraph);



                    //Set the output to UserSelected Calculated.

                    if ((userSelection == true) || (userEdited == true))
                    {
                        DimState = State.DIM_CALCULATED;
                    }
                    else
                    {
                        DimState = State.NORMAL;
                    }

                    //For Power loss graph
                    selectedUnit.PdcGraph.Clear();

                    noPoints = (int)(selectedUnit.PdcValues.GetLength(0) / 100);

                    ptPre.X = (float)selectedUnit.PdcValues[0, 0];
                    ptPre.Y = (float)selectedUnit.PdcValues[0, 1];

                    selectedUnit.PdcGraph.Add(ptPre);

                    //Check the slop weather last value is +ve or -ve
                    if (ptPre.Y < 0)
                    {
                        posSlope = false;
                    }

                    ptCrt.X = ptPre.X;
                    ptCrt.Y = ptPre.Y;

                    for (int counter = (int)1; counter < selectedUnit.PdcValues.GetLength(0); counter++)
                    {
                        ptPre.X = ptCrt.X;
                        ptCrt.X = (float)selectedUnit.PdcValues[counter, 0];
                        ptPre.Y = ptCrt.Y;
                        ptCrt.Y = (float)selectedUnit.PdcValues[counter, 1];


                        if (ptPre.Y == ptCrt.Y)
                        {
                            if (sameFPNZeroSlope == false)
                            {
                                selectedUnit.PdcGraph.Add(ptPre);
                                sameFPNZeroSlope = true;
                            }
                        }
                        //If the previous value is above the current one the slope is negative.
                        else if (ptPre.Y > ptCrt.Y)
                        {
                            if (posSlope == true)
                            {
                                selectedUnit.PdcGraph.Add(ptPre);
                            }
                            posSlope = false;
                        }
                        else if (ptPre.Y < ptCrt.Y)
                        {
                            if (posSlope == false)
                            {
                                selectedUnit.PdcGraph.Add(ptPre);
                            }
                            posSlope = true;
                        }

                        if (counter % noPoints == 0)
                        {
                            selectedUnit.PdcGraph.Add(ptCrt);
                        }
                    }
                }

                // Shown after a manual pick while a type designation is requested, because the
                // stored losses belong to the earlier calculation.
                if (userSelection == true && Requirements.ReqTypeDes != "" )
                {
                Designer.PushMessage(this.ID, "Warning: Losses are based on previous selection to view the losses with the current selection redimension the inverter");
                }

                return ReturnType.OK;
            }
            catch (Exception ex)
            {
                return ReturnType.ERROR;
            }
        }


        /// <summary>
        /// Get the result, specified as a string name.
        /// </summary>
        /// <param name="resName">Result name specified.</param>
        /// <param name="resValues">Array returned 2D array type.</param>
        /// <returns>ReturnType describing the result of method execution.</returns>
        internal override ReturnType GetUnitResult(string resName, out string[,] resValues)
        {
            // Answers one named result as a 1×1 string array; an unknown name returns NOT_FOUND,
            // and any exception (e.g. no unit selected yet) returns ERROR.
            resValues = null;
            string[,] resSubValues = null;

            try
            {
                switch (resName)
                {
                    case "DimState":
                        resValues = new string[1, 1];
                        if (DimState == State.NONE)
                        {
                            resValues[0, 0] = State.NONE.ToString();
                        }
                        else if (DimState == State.NORMAL)
                        {
                            resValues[0, 0] = State.NORMAL.ToString();
                        }
                        else if (DimState == State.DIM_CALCULATED)
                        {
                            resValues[0, 0] = State.DIM_CALCULATED.ToString();
                        }
                        break;

                    case "TypeDesignation":
                        resValues = new string[1, 1];
                        resValues[0, 0] = SelectedUnit.CatalogData.TypeDesignation;
                        break;

                    case "Voltage":
                        resValues = new string[1, 1];
                        resValues[0, 0] = SelectedUnit.CatalogData.Voltage.ToString();
                        break;

                    case "Pn":
                        resValues = new string[1, 1];
                        resValues[0, 0] = SelectedUnit.CatalogData.Pn.ToString();
                        break;

                    case "Inn":
                        resValues = new string[1, 1];
                        resValues[0, 0] = SelectedUnit.CatalogData.Inn.ToString();
                        break;

                    case "Icont":
                        resValues = new string[1, 1];
                        // ACSM1 reports the rating at the requested switching frequency; other
                        // types report the catalog overload rating.
                        if (Requirements.RequiredType == InverterRequiredType.ACSM1)
                        {
                            resValues[0, 0] = SelectedUnit.ICont_Max.ToString();
                        }
                        else
                        {
                            resValues[0, 0] = SelectedUnit.CatalogData.IContOL.ToString();
                        }
                        break;

                    case "Ipeak":
                        resValues = new string[1, 1];                        
                        resValues[0, 0] = SelectedUnit.CatalogData.Ipeak.ToString();
                        break;

                    case "Overload":
                        resValues = new string[1, 1];
                        if (Requirements.RequiredType == InverterRequiredType.ACSM1)
                        {
                            resValues[0, 0] = "0";
                        }
                        else
                        {
                            resValues[0, 0] = SelectedUnit.CatalogData.OLType.ToString();
                        }
                        break;

                    case "FrameType":
                        resValues = new string[1, 1];
                        resValues[0, 0] = SelectedUnit.CatalogData.FrameType;
                        break;

                    case "defIPClass":
                        resValues = new string[1, 1];
                        resValues[0, 0] = SelectedUnit.CatalogData.DefaultIP;
                        break;
                        
                        case "ACChoke":
                            resValues = new string[1, 1];
                            resValues[0, 0] = SelectedUnit.CatalogData.Lac.ToString();
                            break;
                        
                        case "NominalACChoke":
                            resValues = new string[1, 1];
                            resValues[0, 0] = SelectedUnit.CatalogData.Lacnom.ToString();
                            break;
                        
                        case "SwFre":
                            resValues = new string[1, 1];
                            // Catalog Fsw divided by 1000 for display, e.g. 8000 becomes 8.
                            resValues[0, 0] = (SelectedUnit.CatalogData.Fsw / 1000f).ToString();
                            break;

                    case "InuFamily":
                        resValues = new string[1, 1];
                        resValues[0, 0] = SelectedUnit.CatalogData.InuFamily;
                        break;

                    case "Chopper":
                        resValues = new string[1, 1];
                        resValues[0, 0] = " ";
                        break;

                    case "Resistor":
                        resValues = new string[1, 1];
                        resValues[0, 0] = " ";
                        break;

                    case "CRmin":
                        resValues = new string[1, 1];
                        resValues[0, 0] = selectedUnit.CatalogData.Rmin.ToString();
                        break;

                    case "CUdc":
                        resValues = new string[1, 1];
                        resValues[0, 0] = selectedUnit.CatalogData.Udcbraking.ToString();
                        break;

                    case "BRR":
                        resValues = new string[1, 1];
                        // ResistorCatalogData is set only when ComputeBrakingResistor found a
                        // resistor, so these names need a resistor selection.
                        resValues[0, 0] = selectedUnit.ResistorCatalogData.R.ToString();
                        break;

                    case "BRPn":
                        resValues = new string[1, 1];
                        resValues[0, 0] = selectedUnit.ResistorCatalogData.Pn.ToString();
                        break;

                    case "BREmax":
                        resValues = new string[1, 1];
                        resValues[0, 0] = selectedUnit.ResistorCatalogData.PMax.ToString();
                        break;

                    case "Temperature":
                        resValues = new string[1, 1];
                        // Stored margins are already percentages and are only rounded here.
                        resValues[0, 0] = Math.Round(SelectedUnit.TemperatureMargin).ToString();
                        break;

                    case "CurrentIntegrator":
                        resValues = new string[1, 1];
                        resValues[0, 0] = Math.Round(SelectedUnit.CurrentIntegrator).ToString();
                        break;

                    case "BCTemperature":
                        resValues = new string[1, 1];
                        resValues[0, 0] = Math.Round(SelectedUnit.IntenralMjChoppermin).ToString();
                        break;

                    case "Pdcavg":
                        resValues = new string[1, 1];
                        // Braking power is already in kW from ComputeTemperatureRise.
                        resValues[0, 0] = Utility.RoundDecimals(SelectedUnit.PdcavgBraking).ToString();
                        break;

                    case "Pdcmin":
                        resValues = new string[1, 1];
                        resValues[0, 0] = Utility.RoundDecimals(SelectedUnit.PdcminBraking).ToString();
                        break;

                    case "TcoldPlate":
                        resValues = new string[1, 1];
                        resValues[0, 0] = "65";
                        break;

                    case "Irms":
                        resValues = new string[1, 1];
                        resValues[0, 0] = Results.Irms.ToString();
                        break;

                    case "Immax":
                        resValues = new string[1, 1];
                        resValues[0, 0] = Results.Immax.ToString();
                        break;

                    case "ReqImax":
                        resValues = new string[1, 1];
                        resValues[0, 0] = Results.ReqImax.ToString();
                        break;

                    case "ResImax":
                        resValues = new string[1, 1];
                        resValues[0, 0] = Results.ResImax.ToString();
                        break;

                    case "MargImax":
                        resValues = new string[1, 1];
                        resValues[0, 0] = Math.Round(Results.MargImax).ToString();
                        break;

                    case "ReqIcont":
                        resValues = new string[1, 1];
                        resValues[0, 0] = Results.ReqIcont.ToString();
                        break;

                    case "ResIcont":
                        resValues = new string[1, 1];
                        resValues[0, 0] = Results.ResIcont.ToString();
                        break;

                    case "MargIcont":
                        resValues = new string[1, 1];
                        resValues[0, 0] = Math.Round(Results.MargIcont).ToString();
                        break;

                    case "ReqPmax":
                        resValues = new string[1, 1];
                        resValues[0, 0] = Results.ReqPmax.ToString();
                        break;

                    case "ResPmax":
                        resValues = new string[1, 1];
                        resValues[0, 0] = Results.ResPmax.ToString();
                        break;

                    case "MargPmax":
                        resValues = new string[1, 1];
                        resValues[0, 0] = Math.Round(Results.MargPmax).ToString();
                        break;

                    case "PowerLossGraph":
                        this.GetPowerLossGraph(out resValues);
                        break;

                    case "DriveLosses":
                        resValues = new string[1, 1];
                        // Drive losses are stored in watts and shown in kW with two decimals.
                        resValues[0, 0] = Math.Round((double)(Results.DrivePLAtRmsSpeed / 1000f), 2).ToString();
                        break;

                    case "ResistorTau":
                        resValues = new string[1, 1];

                        resValues[0, 0] = selectedUnit.ResistorCatalogData.tau5.ToString();
                        break;

                    case "ResistorTypeDes":
                        resValues = new string[1, 1];

                        resValues[0, 0] = selectedUnit.ResistorCatalogData.TypeDesignation;
                        break;

                    case "Options":
                        resValues = new string[1, 1];
                        resValues[0, 0] = " ";
                        break;

                    case "ACChokeType":
                        resValues = new string[1, 1];
                        resValues[0, 0] = SelectedUnit.CatalogData.ACChoke;
                        break;

                    case "DCChokeType":
                        resValues = new string[1, 1];
                        resValues[0, 0] = SelectedUnit.CatalogData.DCChoke;
                        break;

                    case "BrakingResistorType":
                        resValues = new string[1, 1];
                        resValues[0, 0] = SelectedUnit.CatalogData.BrakingResistor;
                        break;

                    case "EMCFilterType":
                        resValues = new string[1, 1];
                        resValues[0, 0] = SelectedUnit.CatalogData.EMCFilter;
                        break;

                    case "DebugText":
                        if(DimState != State.NONE && selectedUnit != null)
                        {
                        // Tab separators line up labels and values in the debug text.
                        char specialchar = (char)9;//tab
                        if(Requirements.RequiredType == InverterRequiredType.ACSM1)
                        {
                        // One row per PowerLoss record written by ComputeTemperatureRise, i.e. one
                        // per simulated pass.
                        resValues = new string[this.selectedUnit.DebugValues.Count, 12];
                        for (int counter = 0; counter < this.selectedUnit.DebugValues.Count; counter++)
                        {
                            
                            DictionaryEntry u = selectedUnit.DebugValues[counter];
                            PowerLoss valuesfromLosses = (PowerLoss)u.Value;
                            resValues[counter, 0] = "Input data";
                            resValues[counter, 1] = "Cycle #" + specialchar + specialchar + valuesfromLosses.Cycle;
                            resValues[counter, 2] = "Icurrent" + specialchar + specialchar + valuesfromLosses.Icurrent;
                            resValues[counter, 3] = "Udc" + specialchar + specialchar + valuesfromLosses.Udc;
                            resValues[counter, 4] = "Cosfi" + specialchar + specialchar + valuesfromLosses.Cosfi;
                            resValues[counter, 5] = "                                ";
                            resValues[counter, 6] = "Some calculated results";
                            resValues[counter, 7] = "Margin" + specialchar + specialchar + valuesfromLosses.Margin;
                            resValues[counter, 8] = "Thsa" + specialchar + specialchar + valuesfromLosses.Thsa;
                            resValues[counter, 9] = "Power max" + specialchar + valuesfromLosses.PInuoutMax;
                            resValues[counter, 10] = "Current max" + specialchar + valuesfromLosses.IinuoutMax;
                            resValues[counter, 11] = "*********************************************";
                        }
                        }
                        else
                        {
                        // The flex path stores six values in a fixed order in ComputeFlexDrive:
                        // altitude, KAlt, maximum frequency, highest current, highest power and
                        // RMS current.
                        resValues = new string[this.selectedUnit.DebugValues.Count, 10];
                            resValues[0, 0] = "Input data";
                            resValues[0, 1] = "Drive Altitude" + specialchar + specialchar + this.selectedUnit.DebugValues[0].Value;
                            resValues[0, 2] = "KAlt" + specialchar + specialchar + specialchar + this.selectedUnit.DebugValues[1].Value;
                            resValues[0, 3] = "Max Frequency" + specialchar + specialchar + this.selectedUnit.DebugValues[2].Value;
                            resValues[0, 4] = "                                ";
                            resValues[0, 5] = "Some calculated results";
                            resValues[0, 6] = "Highest Current" + specialchar + specialchar + this.selectedUnit.DebugValues[3].Value;
                            resValues[0, 7] = "Highest Power" + specialchar + specialchar + this.selectedUnit.DebugValues[4].Value;
                            resValues[0, 8] = "Irms Current" + specialchar + specialchar + this.selectedUnit.DebugValues[5].Value;
                            resValues[0, 9] = "*********************************************";
                        } 
                        }
                        break;

                    // An empty name returns the full result table once a dimensioning exists.
                    case "": // Default one running always controller needs.
                        if (DimState != State.NONE)
                        {
                            string[,] queryValues = null;

                            //drive only
                            string tempString = "0";
                            Hashtable qpResults = new Hashtable();

                            if (Requirements.Cooling == CoolingType.Standard)
                            {
                                // The query key gets one digit for cooling, then one each for
                                // chopper and resistor presence, then the required type's number;
                                // e.g. standard cooling, no chopper, a resistor and type 3 give
                                // "0013".
                                tempString = "0"; //ACSM1
                            }
                            else
                            {
                                tempString = "1"; //ACSM 01
                            }

                            if (Requirements.BreakingChopper == ChopperType.None)
                            {
                                tempString += "0";
                            }
                            else
                            {
                                tempString += "1";
                            }
                            if (Requirements.BreakingResistor == ResistorType.None)
                            {
                                tempString += "0";
                            }
                            else
                            {
                                tempString += "1";
                            }
                            tempString += ((int)this.Requirements.RequiredType).ToString();
                            Module.Designer.QueryParameter("Results", NodeType.MODULE, tempString, qpResults);

                            // Each returned row holds a result name and three descriptive columns;
                            // the value column is filled by a recursive call with that name.
                            queryValues = (string[,])qpResults[""];

                            resValues = new string[queryValues.GetLength(0), 5];

                            for (int counter = 0; counter < queryValues.GetLength(0); counter++)
                            {
                                if (GetUnitResult(queryValues[counter, 0], out resSubValues) == ReturnType.OK)
                                {
                                    // A lookup that succeeds with no array shows "0"; rows whose
                                    // lookup fails stay null.
                                    if (resSubValues == null)
                                    {
                                        resSubValues = new string[1, 1];
                                        resSubValues[0, 0] = "0";
                                    }
                                    resValues[counter, 0] = queryValues[counter, 0];
                                    resValues[counter, 1] = queryValues[counter, 1];
                                    resValues[counter, 2] = queryValues[counter, 2];
                                    resValues[counter, 3] = queryValues[counter, 3];
                                    resValues[counter, 4] = resSubValues[0, 0];
                                }
                            }

                            queryValues = null;

                        }
                        break;

                    default:
                        return ReturnType.NOT_FOUND; // Result not found!
                }

                return ReturnType.OK;
            }
            catch (Exception e)
            {
                return ReturnType.ERROR;
            }
        }


        /// <summary>
        /// Get the result specified as a string name.
        /// </summary>
        /// <param name="resName">Result name specified.</param>
        /// <param name="resValues">Array list returned.</param>
        /// <returns>ReturnType describing the result of method execution.</returns>
        internal override ReturnType GetUnitResult(string resName, out HashList resValues)
        {
            // Only "InverterGraph" is known; it returns the graphs PrepareResults built, and any
            // other name returns ERROR.
            resValues = null;

            resValues = new HashList();
            if (resName.Equals("InverterGraph") == true)
            {
                resValues = Results.InverterGraph;
                return ReturnType.OK;
            }
            return ReturnType.ERROR; // Result not found!
        }



        /// <summary>
        /// Runs on the worker thread started by Calculate; e.Argument is the index after the
        /// requested drive.
        /// </summary>
        private void computeDrive_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            if (Requirements.RequiredType == InverterRequiredType.ACSM1)
            {
                this.ComputeRestOfDrives(worker, e.Argument);
            }
            else
            {
                this.ComputeRestOfFlexDrives(worker, e.Argument);
            }
            // If the operation was canceled by the user, 
            // set the DoWorkEventArgs.Cancel property to true.
            if (worker != null && worker.CancellationPending)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Computes every drive from startIndex to the end of colDrives without the current and
        /// power screening used in Calculate. Each result lands in the driveInfoList and
        /// tempColCalcMCSD slot for its position, and drives that pass the thermal check also get
        /// chopper and resistor sizing.
        /// </summary>
        private void ComputeRestOfDrives(BackgroundWorker bw, object startIndex)
        {
            if (colDrives == null)
            {
                this.colDrives = this.colMCSD;
            }

            // A cancellation request is checked before each drive, so cancelling stops between
            // drives, not inside one.
            for (int counter = (int)startIndex; counter < colDrives.Count; counter++)
            {
                if (bw != null && bw.CancellationPending)
                {
                    return;
                }

                DictionaryEntry pair = colDrives[counter];
                MCSD catalogData = (MCSD)pair.Value;
                CalcMCSD calculatedUnit = new CalcMCSD();
                // counter is used as LoopIndex, so the result goes into the slot Calculate
                // allocated for this position.
                DriveInfo drive = new DriveInfo() { LoopIndex = counter, Drive = catalogData, CalculatedMCSDUnit = calculatedUnit };
                if (ComputeTemperatureRise(drive) == true)
                {
                    computeExternalChopper(calculatedUnit);
                    ComputeBrakingResistor(calculatedUnit);
                }

            }
        }


        /// <summary>
        /// Prepares calculation Status.
        /// </summary>
        /// <param name="calcList"></param>
        /// <returns>ReturnType describing the result of method execution.</returns>
        internal override ReturnType GetCalcList(out string[,] calcList)
        {
            // Produces the comparison table of calculated drives. It runs Calculate first when
            // nothing is dimensioned, waits for the background worker, rebuilds colCalcMCSD from
            // the filled slots in index order, and writes one row per drive: index, offset from
            // the selected drive, type, power, ratings and margins.
            int row = 0;
            calcList = null;
            int index = 0;
            int cols = 0;

            CalcMCSD calculatedUnit = null;

            //If iteration is interrupeted/directly from Calculation Status.
            if (this.DimState == State.NONE)
            {
                this.Calculate();
            }

            // Both lists exist only after Calculate has run at least once.
            if (this.colCalcMCSD == null || this.tempColCalcMCSD == null)
            {
                return ReturnType.ERROR;
            }

            if (computeDrive != null)
            {
                while (computeDrive.IsBusy)
                {
                    // Pumps window messages while the background worker finishes, so the interface
                    // keeps responding during the wait.
                    Application.DoEvents();
                }
            }
            computeDrive = null;
            // Rebuilt from scratch so the table order follows candidate order, with never-computed
            // drives left out.
            this.colCalcMCSD.Clear();

            foreach (CalcMCSD drive in tempColCalcMCSD)
            {
                if (drive != null)
                {
                    this.colCalcMCSD.Add(drive);
                }
            }

            Module.Designer.RaiseStatus("tick", "max;4");
            //Compute the column size depends on the required type.
            cols = (Requirements.RequiredType == InverterRequiredType.ACSM1) ? 9 : 11;
            calcList = new string[colCalcMCSD.Count, cols];

            //Initialise the matrix to empty string.
            //Matrix contains the footnote information.
            for (index = 0; index < calcList.GetLength(0); index++)
            {
                for (row = 0; row < calcList.GetLength(1); row++)
                {
                    calcList[index, row] = string.Empty;
                }
            }

            row = 0;

            Module.Designer.RaiseStatus("tick", "max;4");
            //If already a drive is slected then compute the diff and indexing.
            if (this.selectedUnit != null)
            {
                //Find the select item in calculated MCSD based on selection.
                for (row = 0; row < this.colCalcMCSD.Count; row++)
                {
                    // Finds the selected drive's row: ACSM1 matches on type designation, the
                    // others also on overload type. Without a match row ends at Count.
                    if (Requirements.RequiredType == InverterRequiredType.ACSM1)
                    {
                        if (!((CalcMCSD)this.colCalcMCSD[row]).CatalogData.TypeDesignation.Equals(selectedUnit.CatalogData.TypeDesignation))
                        {
                            continue;
                        }
                        else
                        {
                            break;
                        }
                    }
                    else
                    {
                        if (((CalcMCSD)this.colCalcMCSD[row]).CatalogData.TypeDesignation.Equals(selectedUnit.CatalogData.TypeDesignation) && ((CalcMCSD)this.colCalcMCSD[row]).CatalogData.OLType.Equals(selectedUnit.CatalogData.OLType))
                        {
                            break;
                        }
                    }
                }
            }

            Module.Designer.RaiseStatus("tick", "max;4");
            //Get catalog data for each row of calculated MCSD
            for (index = 0; index < colCalcMCSD.Count; index++)
            {
                calculatedUnit = (CalcMCSD)colCalcMCSD[index];

                //Set the data to the array.
                calcList[index, 0] = index.ToString();
                // Offset from the selected row: 0 for the selected drive, −1 for the one before
                // it.
                calcList[index, 1] = (index - row).ToString();
                calcList[index, 2] = calculatedUnit.CatalogData.TypeDesignation;
                calcList[index, 3] = calculatedUnit.CatalogData.Pn.ToString();

                //If the ACSM1 sizing is selected
                if (Requirements.RequiredType == InverterRequiredType.ACSM1)
                {
                    calcList[index, 4] = calculatedUnit.CatalogData.Inn.ToString();
                    if (this.Irmsmotor > 0)
                    {
                        // Continuous margin in percent: 12 A against 10 A gives 20 %.
                        calcList[index, 5] = Math.Round((((calculatedUnit.ICont_Max / this.Irmsmotor) - 1) * 100)).ToString() + " %";
                    }
                    else
                    {
                        calcList[index, 5] = "0";
                    }
                    calcList[index, 6] = calculatedUnit.CatalogData.Ipeak.ToString();
                    if (calculatedUnit.IinuOutMax > 0)
                    {
                        // Peak margin: catalog peak 30 against a required 20 gives 50 %.
                        calcList[index, 7] = Math.Round((((calculatedUnit.CatalogData.Ipeak / calculatedUnit.IinuOutMax) - 1) * 100)).ToString() + " %";
                    }
                    else
                    {
                        calcList[index, 7] = "0";
                    }
                    calcList[index, 8] = Math.Round(calculatedUnit.TemperatureMargin).ToString() + " %";
                }
                else
                {
                    calcList[index, 4] = calculatedUnit.IContOL_hderate.ToString();
                    if (irmsCurrent > 0)
                    {
                        // Derated continuous rating against the profile RMS current, in percent.
                        calcList[index, 5] = Math.Round(((calculatedUnit.IContOL_hderate / irmsCurrent) - 1) * 100).ToString() + " %";
                    }
                    else
                    {
                        calcList[index, 5] = "0";
                    }
                    calcList[index, 6] = calculatedUnit.IPeak_hderate.ToString();
                    if (calculatedUnit.HighestCurrent > 0)
                    {
                        calcList[index, 7] = Math.Round(((calculatedUnit.IPeak_hderate / calculatedUnit.HighestCurrent) - 1) * 100).ToString() + " %";
                    }
                    else
                    {
                        calcList[index, 7] = "0";
                    }
                    calcList[index, 8] = Math.Round((calculatedUnit.CurrentIntegrator)).ToString() + " %";
                    calcList[index, 9] = calculatedUnit.CatalogData.OLType;
                    calcList[index, 10] = (SelectedUnit.CatalogData.Fsw / 1000f).ToString();
                }
            }
            return ReturnType.OK;
        }


        /// <summary>
        /// Gets the power consumption at rated current.
        /// This function is used in the height optimization.
        /// </summary>
        /// <returns>Returns the power consumption.</returns>
        internal override float MotPcont()
        {
            // Returns the supply power for this module in kW: quantity times (motor count × RMS
            // power + motor losses) plus drive losses in kW. It returns 0 until this module is
            // dimensioned.
            float ret = 0;
            float motorRmsPower = 0;
            float motorLoss = 0.0f;

            //If solution is available, ignore the inverter losses.
            if (this.DimState != State.NONE)
            {
                motorRmsPower = Motor.Reduction.Results.RmsPower;

                if (Motor.DimState != State.NONE)
                {
                    motorLoss = Motor.Results.Plossmotor;
                }
                else
                {
                    motorLoss = 0.0f;
                }
                // Drive losses are stored in watts, hence the division by 1000; e.g. 500 W adds
                // 0.5.
                ret = (Requirements.Quantity * (Motor.Requirements.MotorAmount * motorRmsPower + motorLoss)) + (Results.DrivePLAtRmsSpeed / 1000);//with drive losses
            }
            return ret;
        }


        /// <summary>
        /// Get the pcont with calculated selection or manual which has been made during dimensioning.
        /// </summary>
        /// <returns>Initial value for the pcont for Generator.</returns>
        internal override float GenPCont()
        {
            return 0;
        }


        /// <summary>
        /// Get the default value.
        /// </summary>
        /// <returns>Default string to the Network verification.</returns>
        internal override string GetDefaultValues()
        {
            // Builds the network check parameter XML from the selected drive, the transformer and
            // the summed supply power of all inverters on this supply. It also sets the filter
            // type, inductance, capacitance, DC voltage and cable quantity on UnitLoad.
            float CableYmag = 0f;
            float CableLength = 0f;
            float PowerQuantity = 0f;
            float mainL = 0f;
            float udc = 0f;

            float inductance = 0;
            float inductance2 = 0;
            float capacitance = 0;
            ConfTrafo2winding transtype = null;
            float trafoSn = 0;
            float trafoPK = 0;
            float trafoZk = 0;
            string mainLName = string.Empty;
            string inductance2Txt = string.Empty;
            string capacitorTxt = string.Empty;
            string capacitor2Txt = string.Empty;
            string pulseTxt = string.Empty;
            string returnValue = string.Empty;
            //Default Values.
            CableYmag = 70;
            CableLength = 3;
            mainL = 6;

            if (DimState != State.NONE)
            {
                PowerQuantity = PowerQuantity + Convert.ToSingle(Requirements.Quantity);
                capacitance = SelectedUnit.CatalogData.Capacitance * PowerQuantity;
                // The DC choke is checked first and the AC choke second, so a drive with both ends
                // up with the AC filter type and AC inductance.
                if (selectedUnit.CatalogData.Ldc != 0)
                {
                    UnitLoad.FilterTypeEnum = FilterType.ABBDSZ_DCFILTER;
                    // The choke value is divided by the drive quantity, e.g. 100 with 2 drives
                    // gives 50.
                    inductance = ((1.0f / (Requirements.Quantity / selectedUnit.CatalogData.Ldc))) ;
                }
                if (selectedUnit.CatalogData.Lac != 0)
                {
                    UnitLoad.FilterTypeEnum = FilterType.ABBDSZ_ACFILTER;
                    inductance = ((1.0f / (Requirements.Quantity / selectedUnit.CatalogData.Lac))) ;
                }
                UnitLoad.Inductance = inductance;
                UnitLoad.Capacitance = capacitance;
                UnitLoad.Inductance2 = inductance2;
                

            }

            // The DC voltage follows the filter type: 1.3392 × secondary voltage − 1.7 for AC,
            // 1.35 × secondary voltage − 1.7 for DC.
            if (UnitLoad.FilterTypeEnum == FilterType.ABBDSZ_ACFILTER)
            {
                UnitLoad.Udc = 1.3392f * Supply.Transformer.Requirements.SecondaryVoltage - 1.7f;
                mainLName = "Lac [uH]";
            }
            else if (UnitLoad.FilterTypeEnum == FilterType.ABBDSZ_DCFILTER)
            {
                UnitLoad.Udc = 1.35f * Supply.Transformer.Requirements.SecondaryVoltage - 1.7f;
                mainLName = "Ldc [uH]";
            }
            UnitLoad.CableQty = PowerQuantity;

            // Sums MotPcont over every inverter on the supply, so undimensioned inverters
            // contribute 0.
            foreach (ConfInverter conf in Supply.Inverters.AllValues)
            {
                udc = udc + conf.MotPcont();
            }

            if (Supply.Transformer.Requirements.SecondaryVoltage > 0)
            {
                // Converts summed kW into DC current; the Power parameter multiplies it back, e.g.
                // 10 kW at 534 V gives 18.7 A and then 10 kW again.
                udc = Math.Abs(udc) * 1000 / UnitLoad.Udc;
            }
            else
            {
                udc = 0;
            }

            if (Supply.Transformer.ConfTrafoType == TrafoType.ABBMCSize_Trafo2winding)
            {
                // Transformer values are read only from a two-winding transformer with a selected
                // unit; otherwise they stay 0.
                transtype = (ConfTrafo2winding)Supply.Transformer;
                if (transtype != null)
                {
                    if (transtype.SelectedUnit != null)
                    {
                        trafoSn = transtype.SelectedUnit.TrafoSn;
                        trafoPK = transtype.SelectedUnit.TrafoPk / 1000f;
                        trafoZk = transtype.SelectedUnit.TrafoZk;
                    }
                }
            }

            capacitorTxt = "Cdc [mF]";

            returnValue = "<?xml version='1.0' encoding='UTF-8'?>" +
                    "<NetworkCheckParams>" +
                   "<Parameters>" +
                            "<Parameter Name='PrimVolt' Label='Primary voltage [V]' Value='" + Ambient.PrimaryVoltage + "'/>" +
                            "<Parameter Name='SecVolt' Label='Secondary voltage [V]' Value='" + Convert.ToString(Supply.Transformer.Requirements.SecondaryVoltage) + "'/>" +
                            "<Parameter Name='Frequency' Label='Frequency [Hz]' Value='" + Convert.ToString(Supply.Transformer.Requirements.Frequency) + "'/>" +
                            "<Parameter Name='NetworkSk' Label='Network Sk [MVA]' Value='" + Ambient.NetworkSk + "'/>" +
                            "<Parameter Name='TransformerSn' Label='Transformer Sn [kVA]' Value='" + trafoSn + "'/>" +
                            "<Parameter Name='TransformerPk' Label='Transformer Pk kW' Value='" + trafoPK + "'/>" +
                            "<Parameter Name='TransformerZk' Label='Transformer Zk [%]' Value='" + trafoZk + "'/>" +
                            "<Parameter Name='CableType' Label='Supply cable type' Value='0'/>" +
                            "<Parameter Name='CableQty' Label='Cable quantity' Value='" + PowerQuantity + "'/>" +
                            "<Parameter Name='CableZ' Label='Cable impedance [uOhm]' Value='" + CableYmag + "'/>" +
                            "<Parameter Name='CableLength' Label='Cable length [m]' Value='" + CableLength + "'/>" +
                            "<Parameter Name='Pulse' Label='" + pulseTxt + "' Value='" + mainL + "'/>" +
                            "<Parameter Name='Inductance' Label='" + mainLName + "' Value='" + inductance + "'/>" +
                            "<Parameter Name='Inductance2' Label='" + inductance2Txt + "' Value='" + inductance2 + "'/>" +
                            "<Parameter Name='Capacitance' Label='" + capacitorTxt + "' Value='" + capacitance + "'/>" +
                            "<Parameter Name='Capacitance2' Label='" + capacitor2Txt + "' Value='0'/>" +
                            "<Parameter Name='Voltage' Label='Udc [V]' Value='" + Convert.ToString(Math.Round(UnitLoad.Udc, 1)) + "'/>" +
                            "<Parameter Name='Power' Label='Pdc [kW]' Value='" + Convert.ToString(Math.Round(udc * UnitLoad.Udc / 1000, 4)) + "'/>" +
                            "<Parameter Name='PdcDCFilter' Label='' Value='0'/>" +
                            "<Parameter Name='PdcACFilter' Label='' Value='0'/> " +
                            "<Parameter Name='PdcISUFilter' Label='' Value='0'/>" +
                            "<Parameter Name='UdcDCFilter' Label='' Value='0'/>" +
                            "<Parameter Name='UdcACFilter' Label='' Value='0'/> " +
                            "<Parameter Name='UdcISUFilter' Label='' Value='0'/>" +
                            "<Parameter Name='CdcDCFilter' Label='' Value='0'/>" +
                            "<Parameter Name='CdcACFilter' Label='' Value='0'/> " +
                            "<Parameter Name='CdcISUFilter' Label='' Value='0'/>" +
                            "<Parameter Name='CacISUFilter' Label='' Value='0'/>" +
                            "<Parameter Name='LDCFilter' Label='' Value='0'/>" +
                            "<Parameter Name='LACFilter' Label='' Value='0'/> " +
                            "<Parameter Name='LISUFilter' Label='' Value='0'/>" +
                            "<Parameter Name='L2ISUFilter' Label='' Value='0'/>" +
                            "</Parameters>" +
                        "</NetworkCheckParams>";
            return returnValue;

        }

        /// <summary>
        /// Computes motor current magnitude Im and its torque component Isq from load torque and
        /// the motor's rated data, with one formula below the field weakening speed and another
        /// above it. Example below it: load equal to rated torque (y = 1), Tmax 2, sinfi 0.6, cosfi
        /// 0.8 give a = b = 3 and iy = 0.6; x = 0.8, so Im equals the rated current and Isq is 0.8
        /// of it.
        /// </summary>
        internal void ComputeCurrent(float testSpeed,  float Tload, float sinfi, float cosfi, float fwpSpeed, float Torque, float Current, float Tmax,
            out double Im, out double Isq)
        {
            double a;
            double b;
            double x;
            double y;
            double iy;
            if (testSpeed < fwpSpeed)
            {
                y = Tload / Torque;
                a = Math.Pow(Tmax, 2) - 1;
                b = Math.Pow(Tmax, 2) - Math.Pow(y, 2);
                // A negative a or b (e.g. load above Tmax times rated torque) has no real square
                // root, so both currents are set to 0.
                if (a < 0 || b < 0)
                {
                    Im = 0;
                    Isq = 0;
                }
                else
                {
                    iy = sinfi + (cosfi * (Math.Sqrt(a) - Math.Sqrt(b)));
                    x = y * cosfi;
                    Im = Current * Math.Sqrt(Math.Pow(iy, 2) + Math.Pow(x, 2));
                    Isq = Current * x;
                }
            }
            else
            {
                // Above field weakening the load is scaled by speed over field weakening speed,
                // and the available breakdown torque shrinks by the inverse ratio.
                y = (Tload * testSpeed / (Torque * fwpSpeed));
                a = Math.Pow(Tmax, 2) - 1;
                b = Math.Pow((Tmax * fwpSpeed / testSpeed), 2) - Math.Pow(y, 2);
                if (a < 0 || b < 0)
                {
                    Im = 0;
                    Isq = 0;
                }
                else
                {
                    iy = (fwpSpeed / testSpeed) * (sinfi + cosfi * Math.Sqrt(a)) - (cosfi * Math.Sqrt(b));
                    x = y * cosfi;
                    Im = Current * Math.Sqrt(Math.Pow(iy, 2) + Math.Pow(x, 2));
                    Isq = Current * x;
                }
            }
        }

        /// <summary>
        /// Returns the first chopper whose type designation matches, or null when the catalog is
        /// missing or has no match.
        /// </summary>
        private BreakingChopper SelectItemByTypeDes(string typeDesignation)
        {
            BreakingChopper resultRow = null;
            if (colChoppers != null)
            {
                foreach (BreakingChopper datarow in colChoppers.AllValues)
                {
                    if (datarow.TypeDesignation == typeDesignation)
                    {
                        resultRow = datarow;
                        break;
                    }
                }
            }

            return resultRow;
        }


        /// <summary>
        /// Computes the power consumption at rms speed according to standard IEC61800-9-2.
        /// </summary>
        private void ComputePowerLossAtRmsSpeed()
        {
            // Computes drive losses at the RMS operating point and stores them in
            // Results.DrivePLAtRmsSpeed: switching and rectifier losses scaled by six and N, plus
            // a load-dependent term and the catalog no-load loss, times the drive quantity. It
            // stores 0 when the module is not dimensioned.
            double speed;
            double torque;
            double power = 0;
            double current = 0;
            double ulineRms;
            double epst;
            double mFactor = 1;
            double cosfi = 0;
            double pligbt = 0;
            double pldiode = 0;
            double pshaft = 0;
            double plmot = 0;
            double prectfier = 0;
            double irmsrectifier = 0;
            double IDC = 0;
            double uomain = 0;
            double mainLoss = 0;
            bool bChoke = false;
            try
            {
                // To get Irms U and f at the rms speed
                if (DimState != State.NONE)
                {
                    // These values correspond to the rms values
                    if (Motor.Requirements.RMSSpeed == 0)
                    {
                        // Requested RMS speed and torque are used when set; zero falls back to the
                        // first reduction values.
                        speed = Motor.Reduction.Results.RedSpeed[0];
                    }
                    else
                    {
                        speed = Motor.Requirements.RMSSpeed;
                    }
                    if (Motor.Requirements.RMSTorque == 0)
                    {
                        torque = Motor.Reduction.Results.RedTorque[0];
                    }
                    else
                    {
                        torque = Motor.Requirements.RMSTorque;
                    }
                    // The same choke rule as the thermal model chooses the DC voltage and the
                    // rectifier current factor.
                    if (SelectedUnit.CatalogData.Lac > 0)
                    {
                        bChoke = true;
                        ulineRms = 1.3392 * Supply.Transformer.Requirements.SecondaryVoltage - 1.7;
                    }
                    else
                    {
                        bChoke = false;
                        ulineRms = 1.41 * Supply.Transformer.Requirements.SecondaryVoltage - 1.7;
                    }

                    power = getPdc(true, SelectedUnit.CatalogData, speed / Utility.THIRTYBYPI, torque, 0,
                                                     ulineRms, ref pligbt, ref pldiode, ref current, ref pshaft, ref plmot);

                    // Power is rebuilt from getPdc outputs: motor losses plus shaft power times
                    // motor count plus six times switching losses times N.
                    power = plmot + pshaft * Motor.Requirements.MotorAmount + 6 * (pligbt + pldiode) * SelectedUnit.CatalogData.N;



                    this.ComputeRectifierLosses(bChoke, power, ulineRms, 1, SelectedUnit.CatalogData.Uor, SelectedUnit.CatalogData.rR, ref prectfier, ref irmsrectifier);

                    // With mFactor 1 this is power over voltage; epst is 0.89 of it, and its
                    // square scales the catalog PLLmax loss.
                    cosfi = power / (ulineRms * mFactor);
                    epst = Convert.ToSingle(0.89 * cosfi);
                    uomain = Convert.ToSingle(Math.Pow(epst, 2)) * SelectedUnit.CatalogData.PLLmax;


                    IDC = 6f * selectedUnit.CatalogData.N * (pligbt + pldiode + prectfier);

                    // Total loss times drive quantity, rounded to 4 decimals; any exception leaves
                    // the previous stored value.
                    mainLoss = (IDC + uomain + SelectedUnit.CatalogData.PLnoload) * Requirements.Quantity;
                    mainLoss = Math.Round(mainLoss, 4);
                    Results.DrivePLAtRmsSpeed = (float)mainLoss;
                }
                else
                {
                    Results.DrivePLAtRmsSpeed = 0;
                }

            }
            catch (Exception ex)
            {
                // returns 0
            }
        }

        /// <summary>
        /// Return the motor loss for the motor at the given operating point
        /// </summary>
        /// <param name="f">operating frequency</param>
        /// <param name="ffwp">fwp frequency of the motor</param>
        /// <param name="im">maginitization coponent of the motor current</param>
        /// <param name="isq">torque component of the motor current</param>
        /// <param name="speedPoint"> operating frequency of the motor</param>
        /// <returns>returns the losses of the motor</returns>
        private double getMotorLosses(double f, double ffwp, double im, double isq, double speedPoint)
        {
            double a; // a = 0.7 * x + 0.3 * x ^2
            double b; // b = 0.6 * x + 0.4 * x ^1.65
            double u;// u = Im ^2
            double v;// v= Isq^2 * cum/cos^2 phi
            double h;
            double output;
            try
            {
                // no load losses in watts
                float phimmeanmaxsurf = (1 / (this.Motor.Results.Efficiency / 100) - 1) * Motor.Results.Power * 1000;
                // The magnetizing component of the current

                double im2;
                double isq2;
                //Actual coompnent of current

                if (Motor.Results.Current == 0)
                {
                    // A zero rated current falls back to tiny per-unit values so the divisions
                    // below stay defined.
                    im2 = 0.0001;
                    isq2 = 0.0001;
                }
                else
                {
                    im2 = im / Motor.Results.Current;
                    isq2 = isq / Motor.Results.Current;
                }

                double xFL;
                // speed factor operating point
                if (f<0.000000001)
                {
                    // Near-zero frequency is replaced by 0.0001 so the power terms stay finite.
                    xFL = 0.0001;
                }
                else
                {
                    xFL = f / Motor.Results.Frequency;
                }

                double xFLR;
                // speed raio operating pint , FwpSpeed
                if (f == 0)
                {
                    xFLR = 0.0001;
                }
                else
                {
                    xFLR = f / ffwp;
                }

                // Below field weakening the iron term grows with frequency; above it the first
                // term falls as 0.7 over the speed ratio.
                if (speedPoint < Motor.Results.FwpSpeed)
                {
                    a = 0.7f * xFL + 0.3f * Math.Pow(xFL, 2) + Motor.Results.MotLosses.kfe;
                    b = Math.Pow(im2, 2) * (0.6f * xFL + 0.4f * Math.Pow(xFL, 1.65));
                }
                else
                {
                    a = 0.7f / xFLR + 0.3f + Motor.Results.MotLosses.kfe ;
                    b = Math.Pow(im2, 2) * (0.6f * xFLR + 0.4f * Math.Pow(xFLR, 1.65));
                }
                u = Math.Pow(im2, 2);
                // Copper term from the torque current over the rated power factor, squared and
                // scaled by kcr.
                v = Motor.Results.MotLosses.kcr * (Math.Pow(isq2 / Motor.Results.Cosfi, 2));
                
                // For IC411 the h term falls with frequency to the power 2.8; other classes use 1.
                if(Motor.Results.ICClass == "IC411")
                {
                    h = Math.Pow(xFL, 2.8);
                }
                else
                {
                    h = 1;
                }

                // Weighted loss terms times the no-load reference, times the motor count.
                output = (Motor.Results.MotLosses.fe * a + Motor.Results.MotLosses.cr * v + Motor.Results.MotLosses.cs * u + Motor.Results.MotLosses.rh*h + Motor.Results.MotLosses.add * b) * phimmeanmaxsurf * Motor.Requirements.MotorAmount;

                return output;
            }
            catch (Exception ex)
            {
                return 0;
            }
        }

        private float getIcontMax(MCSD drive)
        {
            // Only 4, 8 and 16 have ratings; any other switching frequency returns 0, which fails
            // every drive in the ACSM1 screening.
            float icontMax = 0.0f;
            switch (Requirements.Fsw)
            {
                case 4:
                    icontMax = drive.Icont_max;
                    break;
                case 8:
                    icontMax = drive.Icont_max8;
                    break;
                case 16:
                    icontMax = drive.Icont_max16;
                    break;
            }
            return icontMax;
        }

        internal HashList SelectItems(HashList colDrives, string type, float voltage, string ACChoke, int fsw)
        {
            // Keeps drives with exactly the given voltage and a designation starting with type.
            // ACChoke "0" needs Lac 0 and "1" needs a nonzero Lac; any other string keeps nothing.
            // G1 and G2 frames are kept only at switching frequency 4.
            HashList resultList = new HashList();
            foreach (MCSD drive in colDrives.AllValues)
            {
                if (drive.Voltage == voltage && drive.TypeDesignation.StartsWith(type))
                {
                    if ((ACChoke.Equals("0") && drive.Lac == 0) || (ACChoke.Equals("1") && drive.Lac != 0))
                    {
                        if (drive.FrameType == "G1" || drive.FrameType == "G2")
                        {
                            if (fsw == 4)
                            {
                                resultList.Add("", drive);
                            }
                        }
                        else
                        {
                            resultList.Add("", drive);
                        }
                    }
                }
            }
            return resultList;
        }

        internal HashList SelectItems1(HashList colDrives, string type, float voltage, int fsw)
        {
            // Same as SelectItems without the AC choke condition.
            HashList resultList = new HashList();
            foreach (MCSD drive in colDrives.AllValues)
            {
                if (drive.Voltage == voltage && drive.TypeDesignation.StartsWith(type))
                {
                    if (drive.FrameType == "G1" || drive.FrameType == "G2")
                    {
                        if (fsw == 4)
                        {
                            resultList.Add("", drive);
                        }
                    }
                    else
                    {
                        resultList.Add("", drive);
                    }

                }
            }
            return resultList;
        }

        internal HashList SelectItemsForFlex(HashList colDrives, string inuType, float voltage, string oltype, int fsw)
        {
            // Keeps drives of the family (trimmed) whose Umin..Umax contains the voltage and whose
            // Fsw equals fsw exactly; the overload type must match too unless its text is "Not
            // specified".
            HashList resultList = new HashList();

            // The text comes from GetOverloadText; an empty result still filters, on an empty
            // OLType.
            String overloadtype = GetOverloadText(oltype);

            var selecteddrive = (overloadtype != "Not specified") ? from unit in colDrives.AllValues.Cast<MCSD>() where unit.InuFamily.Trim() == inuType && unit.Umin <= voltage && unit.Umax >= voltage && unit.Fsw == fsw && unit.OLType == overloadtype select unit
                                                                  : from unit in colDrives.AllValues.Cast<MCSD>() where unit.InuFamily.Trim() == inuType && unit.Umin <= voltage && unit.Umax >= voltage && unit.Fsw == fsw select unit;

            foreach (MCSD drive in selecteddrive)
            {
                resultList.Add("", drive);

            }
            return resultList;
        }

        internal string GetOverloadText(string olType)
        {
            // Looks up the locale object's "Overload" property by reflection and calls its
            // GetOverloadValue method; any failure returns an empty string.
            string overloadtype = "";
            try
            {
                object overloadObject = Module.Designer.localeParameter.GetProperty("Overload").GetValue(Module.Designer.localeParameter, null);

                if (overloadObject != null)
                {
                    Type t = overloadObject.GetType();
                    System.Reflection.MethodInfo methodinfo = t.GetMethod("GetOverloadValue");

                    if (methodinfo != null)
                    {
                        overloadtype = (string)methodinfo.Invoke(overloadObject, new object[] { olType });
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception in GetOverloadTextMethod() - " + ex.Message);

            }
            return overloadtype;

        }

        internal string GetRequiredType(InverterRequiredType requiredType)
        {
            // Maps the required type to the catalog family text compared in SelectItemsForFlex; an
            // unmapped type gives an empty string.
            string driveType = string.Empty;

            switch (requiredType)
            {
                case InverterRequiredType.ACSM1:
                    driveType = "ACSM1";
                    break;
                case InverterRequiredType.MicroFlex:
                    driveType = "MicroFlex";
                    break;
                case InverterRequiredType.MicroFlex_E100:
                    driveType = "MicroFlex e100";
                    break;
                case InverterRequiredType.MicroFlex_E150:
                    driveType = "MicroFlex e150";
                    break;
                case InverterRequiredType.MotiFlex_E100:
                    driveType = "MotiFlex e100";
                    break;
                case InverterRequiredType.MotiFlex_E180:
                    driveType = "MotiFlex e180";
                    break;

            }
            return driveType;
        }

        private bool ComputeFlexDrive(DriveInfo driveInfo)
        {
            // Checks one flex drive against the two-cycle profile. It integrates the current above
            // the derated continuous rating and expresses the total as a percentage of the allowed
            // overload (derated peak above continuous, times the peak duration). The drive passes
            // when the integral at the end of the second cycle does not exceed its value at the
            // end of the first, stays within 100 % and never exceeds the maximum frequency.
            // calSegmentList must be filled by CurrentIntegrationProcess first.
            CalcMCSD calculatedUnit = driveInfo.CalculatedMCSDUnit;
            MCSD catalogData = driveInfo.Drive;

            float tempPower = 0;
            float power = 0;
            float tempPowerInIT = 0;
            float tempPowerBeyondMaxPercent = 0;

            // half is the last index of the first cycle and finalPoint the last of the second;
            // 2000 samples give 999 and 1999.
            int noOfPoints = this.calSegmentList.GetLength(0);
            int half = noOfPoints / 2 - 1;
            int finalPoint = noOfPoints - 1;
            float IntegratedPowerAtHalf = 0;

            // Maximum output frequency allowed for the flex family; any sample above it fails the
            // drive.
            float Freqmax = GetMaxFrequencyForFlex("MaxFrequency", "Flex");

            //Create a collection for the ILimit for plotting the limit graph across the speed.
            calculatedUnit.ILimitGraph = new ArrayList();
            calculatedUnit.PdcGraph = new ArrayList();

            //To calculate and check the power margin between peak limit and the current attained peak
            bool exceedLimit = false;
            bool ImaxAttained = false;

            // One row per air-gap sample plus one extra, matching the table size
            // ComputeTemperatureRise uses.
            calculatedUnit.PdcValues = new double[Motor.Reduction.Mechanics.Results.NumAirGapPts + 1, 2];


            double omegaRpm = 0;
            FloatPoint limitPt;
            double iContAlt = 0;
            double lastOmegaRpm = 0;

            HashList resultsDict = new HashList();
            
            for (int segment = 0; segment < noOfPoints; segment++)
            {
                //Since integration with respect t2 not t
                if (this.Requirements.RequiredType == InverterRequiredType.MicroFlex || this.Requirements.RequiredType == InverterRequiredType.MicroFlex_E100 || this.Requirements.RequiredType == InverterRequiredType.MicroFlex_E150)
                {
                    // MicroFlex types integrate the current excess linearly, using the sample's
                    // elapsed time as weight, then divide by 1000; a negative running total is
                    // reset to 0.
                    tempPower = (this.calSegmentList[segment].Imotor - calculatedUnit.IContOL_hderate) * (float)this.calSegmentList[segment].Duration / 1000;
                        //i[H], here duration is t2 not t
                    power = power + tempPower;

                    if (power < 0)
                    {
                        power = 0;
                    }

                    // Percentage of the allowed overload: 0.5 against (20 − 10) × 0.1 gives 50 %.
                    tempPowerBeyondMaxPercent = power * 100 / ((calculatedUnit.IPeak_hderate - calculatedUnit.IContOL_hderate) * catalogData.Ipeakduration);
                }
                else
                {
                    // Other types integrate the excess of squared currents, compared with the
                    // squared peak over squared continuous rating.
                    tempPower = ((float)Math.Pow(this.calSegmentList[segment].Imotor, 2) - (float)Math.Pow(calculatedUnit.IContOL_hderate, 2)) * (float)this.calSegmentList[segment].Duration / 1000;

                    power = power + tempPower;

                    if (power < 0)
                    {
                        power = 0;
                    }
                    tempPowerBeyondMaxPercent = power * 100 / (((float)Math.Pow(calculatedUnit.IPeak_hderate, 2) - (float)Math.Pow(calculatedUnit.IContOL_hderate, 2)) * catalogData.Ipeakduration);
                }




                // Any sample above 100 % fails the drive, even if the integral later falls back.
                if (tempPowerBeyondMaxPercent > 100)
                {
                    exceedLimit = true;
                }

                // The stored current integrator is the largest percentage that stayed within 100.
                if ((tempPowerBeyondMaxPercent <= 100) && (tempPowerBeyondMaxPercent > tempPowerInIT))
                {
                    tempPowerInIT = tempPowerBeyondMaxPercent;
                }

                if (calSegmentList[segment].Fabs > Freqmax)
                {
                    ImaxAttained = true;
                }



                // The first cycle's final integral is the reference for the no-accumulation test
                // at the end.
                if (segment == half)
                {
                    IntegratedPowerAtHalf = power;
                }
                // Graph data comes from the first cycle only, since the second repeats it.
                if (segment <= half)
                {
                    //Power loss graph

                    calculatedUnit.PdcValues[segment, 0] = calSegmentList[segment].Duration; //t duration not t1
                    calculatedUnit.PdcValues[segment, 1] = calSegmentList[segment].Power;
                    if (this.Motor.DimState != State.NONE)
                    {
                        // |omega × poles / 4π| gives the frequency in Hz; 50 is used when the
                        // motor is not dimensioned.
                        omegaRpm = Math.Abs(this.Motor.Reduction.Results.AirGapOmega[segment] * this.Motor.Results.PoleNo / (4 * (float)Math.PI));

                    }
                    else
                    {
                        omegaRpm = 50;
                    }
                    // The flex limit graph plots the derated peak current, the same at every
                    // speed.
                    iContAlt = calculatedUnit.IPeak_hderate;

                    // A point is added only when the frequency moved by at least 0.5 Hz, or is
                    // zero.
                    if (Math.Abs(omegaRpm - lastOmegaRpm) >= 0.5 || (omegaRpm == 0))
                    {
                        limitPt = new FloatPoint();
                        limitPt.X = this.Motor.Reduction.Results.AirGapOmega[segment] * Utility.THIRTYBYPI;
                        limitPt.Y = (float)iContAlt;
                        calculatedUnit.ILimitGraph.Add(limitPt);
                        lastOmegaRpm = omegaRpm;
                    }

                    if (omegaRpm != 0 && Motor.Results == null)
                    {
                        limitPt = new FloatPoint();
                        limitPt.X = this.Motor.Reduction.Results.RedMaxSpeed[0];
                        limitPt.Y = (float)iContAlt;
                        calculatedUnit.ILimitGraph.Add(limitPt);
                    }

                }




                if (segment == finalPoint)
                {
                    // Pass: no growth between the end of the first and second cycle, never over
                    // 100 %, never over the maximum frequency.
                    if ((power <= IntegratedPowerAtHalf) && !exceedLimit && !ImaxAttained && driveInfo != null)
                    {
                        lock (thrdObj)
                        {
                            driveInfo.IsDriveSelected = true;
                            // Clamped to 0..100 before storing; a drive that never exceeded its
                            // continuous rating stores 0.
                            driveInfo.CalculatedMCSDUnit.CurrentIntegrator = tempPowerInIT > 0 ? Math.Max(0, Math.Min(100, tempPowerInIT)) : 0;
                            driveInfo.CalculatedMCSDUnit.CatalogData = driveInfo.Drive;
                            driveInfo.CalculatedMCSDUnit.HighestCurrent = this.highestCurrent;
                            driveInfo.CalculatedMCSDUnit.HighestPower = this.highestPower;
                            driveInfoList[driveInfo.LoopIndex] = driveInfo;
                            tempColCalcMCSD[driveInfo.LoopIndex] = calculatedUnit;
                        }
                    }
                }
            }


            // The order here is the order GetUnitResult "DebugText" reads by position.
            resultsDict.Add("", Ambient.DriveAltitude.ToString());
            resultsDict.Add("", catalogData.KAlt.ToString());
            resultsDict.Add("", Freqmax.ToString());
            resultsDict.Add("", highestCurrent);
            resultsDict.Add("", highestPower);
            resultsDict.Add("", irmsCurrent);


            if (driveInfo != null)
            {
                lock (thrdObj)
                {
                    driveInfo.CalculatedMCSDUnit.DebugValues = resultsDict;
                }
            }
            // Returns true in every case; only IsDriveSelected records whether the drive passed.
            return true;
        }

        /// <summary>
        /// Computes flex drives from startIndex on for the background worker, applying the same
        /// altitude derating as Calculate but skipping its screening.
        /// </summary>
        private void ComputeRestOfFlexDrives(BackgroundWorker bw, object startIndex)
        {
            if (colDrives == null)
            {
                this.colDrives = this.ColMCSDFlex;
            }

            // A cancellation request is checked before each drive.
            for (int counter = (int)startIndex; counter < colDrives.Count; counter++)
            {
                if (bw != null && bw.CancellationPending)
                {
                    return;
                }

                DictionaryEntry pair = colDrives[counter];
                MCSD catalogData = (MCSD)pair.Value;
                CalcMCSD calculatedUnit = new CalcMCSD();

                float testAlt = (float)Ambient.DriveAltitude;
                if ((testAlt > 1000) && (testAlt <= 4000))
                {
                    calculatedUnit.IContOL_hderate = catalogData.IContOL * (1 - (testAlt - 1000) * catalogData.KAlt);
                    calculatedUnit.IPeak_hderate = catalogData.Ipeak * (1 - (testAlt - 1000) * catalogData.KAlt);
                }
                else
                {
                    calculatedUnit.IContOL_hderate = catalogData.IContOL;
                    calculatedUnit.IPeak_hderate = catalogData.Ipeak;
                }
                // counter is used as LoopIndex, so a passing result goes into the slot Calculate
                // allocated for this position.
                DriveInfo drive = new DriveInfo() { LoopIndex = counter, Drive = catalogData, CalculatedMCSDUnit = calculatedUnit };
                ComputeFlexDrive(drive);

            }
        }
        #endregion
    }
}
