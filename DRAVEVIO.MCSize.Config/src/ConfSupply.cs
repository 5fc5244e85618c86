using System;
using DRAVEVIO.MCSize.Globals;
using DRAVEVIO.MCSize.Data;
using DRAVEVIO.MCSize.Config;
using System.Collections;
namespace DRAVEVIO.MCSize.Config
{
    /// <summary>
    /// Supply unit: holds its inverters, transformer, requirements and results, and the DC-link
    /// power profile built either from phase groups or from manually entered points.
    /// </summary>
    class ConfSupply
    {
        # region attributes
        private string id;     // identification of the supply unit of the machine    
        private SupplyType supplyType;

        private MCSize.Globals.State dimState;     // flag indicating if the machine was already dimensioned

        private ConfTrafo confTransformer;            // transformer of the supply unit

        private HashList colInverters;     // list of inverters configured for the machine      

        private InverterRequirements requirements;    // input values of the machine
        private InverterResults results;     // results of the machine calculations                    


        #endregion

        #region load profile
        /// <summary>
        /// Key is the phase angle formatted with three decimals; value is an ArrayList of PdcCycle
        /// sharing that angle.
        /// </summary>
        private HashList pdcgropus;       // configured inverters's pdc groups

        /// <summary>
        /// contain the value of dc link power  summed  from inverters to trafo according to the phase , 
        /// each value is an inverter with the selected load cycle
        /// </summary>
        private HashList summedpdcGroups;

        /// <summary>
        /// contain for each group of the pdc profile from each
        /// inverter the total resultant power
        /// </summary>
        private double[,] pdc_long;// contain the value of the phase profile

        // the next values define characteristics of the phase profile
        private double pdcmax;
        private double pdcmin;
        private double pdcmaxTime;
        private double pdcminTime;
        private double totalTime;
        private double pdcavg_pos;      // positive pdc avg power
        private double pdcavg_neg;      // negatibe pdc avg power
        private double timePdcpos;      // total duration of the positive power
        private double timePdcneg;      // total duration of the negative power
        #endregion



        /// <summary>
        /// this collection will only be filled if the load profile was manually configured
        /// other whise this value will be null
        /// </summary>
        private System.Collections.ArrayList pdcManual;
        /// <summary>
        /// Selects which source describes the DC-link load: false for phase groups, true for the
        /// manual point list.
        /// </summary>
        private bool isManualPdc;

        private string[,] pdcProfiles;

        private System.Collections.ArrayList pdcLongGraph;

        #region properties
        internal DRAVEVIO.MCSize.Config.ConfTrafo Transformer
        {
            get { return this.confTransformer; }
            set { this.confTransformer = value; }
        }

        internal string ID
        {
            get { return this.id; }
            set { this.id = value; }
        }

        internal HashList Inverters
        {
            get { return this.colInverters; }
            set { this.colInverters = value; }
        }

        internal State DimState
        {
            get { return this.dimState; }
            set { this.dimState = value; }
        }

        /// <summary>
        /// property needed by configuration interface
        /// </summary>
        internal HashList pdcGroups
        {
            get { return this.pdcgropus; }
            set { this.pdcgropus = value; }
        }

        /// <summary>
        /// property needed by configuration interface
        /// </summary>
        internal HashList SummedPdcGroups
        {
            get { return this.summedpdcGroups; }
            set { this.summedpdcGroups = value; }
        }
        internal InverterRequirements Requirements
        {
            get { return this.requirements; }
            set { this.requirements = value; }
        }

        internal InverterResults Results
        {
            get { return this.results; }
            set { this.results = value; }
        }

        /// <summary>
        /// property needed by configuration interface 
        /// </summary>
        internal double[,] Pdc_long
        {
            get { return this.pdc_long; }
            set { this.pdc_long = value; }
        }

        /// <summary>
        /// property needed by configuration interface
        /// </summary>
        internal double PdcMax
        {
            get { return this.pdcmax; }
            set { this.pdcmax = value; }
        }

        /// <summary>
        /// property needed by configuration interface
        /// </summary>
        internal double PdcMin
        {
            get { return this.pdcmin; }
            set { this.pdcmin = value; }
        }

        /// <summary>
        /// property needed by configuration interface
        /// </summary>
        internal double PdcMaxTime
        {
            get { return this.pdcmaxTime; }
            set { this.pdcmaxTime = value; }
        }

        /// <summary>
        /// property needed by configuration interface
        /// </summary>
        internal double PdcMinTime
        {
            get { return this.pdcminTime; }
            set { this.pdcminTime = value; }
        }

        /// <summary>
        /// property needed by configuration interface 
        /// </summary>
        internal double TotalCycleTime
        {
            get { return this.totalTime; }
            set { this.totalTime = value; }
        }

        /// <summary>
        /// positive pdc avg power
        /// </summary>
        internal double Pdcavg_pos
        {
            get { return this.pdcavg_pos; }
            set { this.pdcavg_pos = value; }
        }

        internal double Pdcavg_neg
        {
            get { return this.pdcavg_neg; }
            set { this.pdcavg_neg = value; }
        }

        internal double TimePdcpos
        {
            get { return this.timePdcpos; }
            set { this.timePdcpos = value; }
        }

        internal double TimePdcneg
        {
            get { return this.timePdcneg; }
            set { this.timePdcneg = value; }
        }

        internal System.Collections.ArrayList PdcManual
        {
            get { return this.pdcManual; }
            set { this.pdcManual = value; }
        }
        internal SupplyType confSupplyType
        {
            get { return this.supplyType; }
            set { this.supplyType = value; }
        }

        internal bool IsManualPdc
        {
            get { return this.isManualPdc; }
            set { this.isManualPdc = value; }
        }
        
    
        internal string[,] PdcProfiles
        {
            get { return this.pdcProfiles; }
            set { this.pdcProfiles = value; }
        }
        
        internal System.Collections.ArrayList PdcLongGraph
        {
            get { return this.pdcLongGraph; }
            set { this.pdcLongGraph = value; }
        }
        #endregion



        /// <summary>
        /// Collections are created up front so callers can add to them before any parameter is set;
        /// pdcManual stays null until a LoadCycle is set.
        /// </summary>
        internal ConfSupply()
        {
            colInverters = new HashList();
            pdcgropus = new HashList();
            this.SummedPdcGroups = new HashList();
            this.requirements = new InverterRequirements();
            this.results = new InverterResults();
            PdcLongGraph = new System.Collections.ArrayList();
        }

        /// <summary>
        /// Only a supply of type NOSUPPLY dimensions its inverters here; every other type returns
        /// SUCCESS without changing DimState.
        /// </summary>
        internal virtual ReturnType Calculate()
        {
            if (confSupplyType == SupplyType.NOSUPPLY)
            {
                 ConfInverter inv;       // auxiliar variable

                // calculates all the inverters of the supply unit
                foreach (string key in Inverters.AllKeys)
                {
                    // Undimensioned inverters are fully calculated; already dimensioned ones only
                    // recalculate their motor.
                    inv = (ConfInverter)Inverters[key];
                    
                    if (inv.DimState == State.UNDIMENSIONED)
                    {
                        inv.Calculate();

                    }
                    else
                    {
                        inv.Motor.Calculate(); 
                    }

                    // Checked again after Calculate because the inverter reports failure by
                    // staying UNDIMENSIONED; the first failure stops the loop and the supply keeps
                    // its previous state.
                    if (inv.DimState == State.UNDIMENSIONED)
                    {
                        // there is one inverter that can not be dimensioned
                        Designer.PushMessage(this.ID, "Inverter dimension failed");
                        return ReturnType.ERROR;
                    }    
                }
                this.DimState = State.DIMENSIONED;
            
             }
            return ReturnType.SUCCESS;
        }

        internal virtual bool ValidateInputValues()
        {
            return true;
        }

        /// <summary>
        /// Calculates all inverters dimension requirements
        /// </summary>
        /// <returns></returns>
        internal ReturnType CalcInverters()
        {
            
            ConfInverter inv;       // auxiliar variable
            foreach (string key in Inverters.AllKeys)
            {
                inv = (ConfInverter)Inverters[key];

                if (inv.Motor.DimState == State.UNDIMENSIONED)
                {
                    // motor not dimensioned
                    inv.Motor.Calculate();                    
                }

                if (inv.DimState == State.UNDIMENSIONED)
                {
                    inv.Calculate();

                    if (inv.DimState == State.UNDIMENSIONED)
                    {
                        // there is one inverter that can not be dimensioned
                        return ReturnType.ERROR;
                    }
                }
            }
            return ReturnType.SUCCESS;
        }


        /// <summary>
        /// Sets the values of a specific supply property
        /// </summary>
        /// <param name="parName">master&package double</param>
        /// <param name="Values">values serparated by ,</param>
        /// <returns></returns>
        internal ReturnType SetUnitParValue(string parName, string[] Values)
        {
            PdcCycle cycle;

            switch (parName)
            {
                case "DimState":
                    // Set the global state of the particular unit
                    if ( Values[0] == State.DIMENSIONED.ToString())
                    {
                        this.DimState = State.DIMENSIONED;
                    }
                    else if ( Values[0] == State.UNDIMENSIONED.ToString())
                    {
                        this.DimState = State.UNDIMENSIONED;
                    }
                    else if (Values[0] == State.PARIALDIMENSIONED.ToString())
                    {
                        this.DimState = State.PARIALDIMENSIONED;
                    }
                    break;
                case "Name":
                    Requirements.UnitName= Values[0].ToString();
                    break;
                case "Amount":
                    Requirements.Quantity = Int32.Parse(Values[0].ToString());
                    break;
                case "RequiredType":
                    // Cooling and IP class arrive as the numeric enum value, not the member name.
                    Requirements.Cooling = (CoolingType)Int32.Parse(Values[0]);
                    break;
                case "IPClass":
                    Requirements.IPClass = (DriveIPClassType)Int32.Parse(Values[0]);
                    break;
                case "SwitchFreq":
                    Requirements.Fsw= EnumValue.GetSupplySwitchingFreqValue(Values[0]);
                    break;
                case "LoadProfile" :
                    // configured inverter pdc's , aux variables
                    string key;
                    ArrayList list;
                    // Groups are rebuilt from scratch on every LoadProfile call, so earlier
                    // entries are dropped.
                    pdcgropus.Clear();
                    // Values come in records of four: project id, inverter id, phase angle used as
                    // group key, and phase shift; e.g. eight values form two cycles. A length not
                    // a multiple of four throws IndexOutOfRangeException.
                    for (int i = Values.GetLowerBound(0); i < Values.Length; i += 4)
                    {
                        // Formatting to three decimals makes angles such as 90 and 90.0001 share
                        // one group; the format uses the current culture.
                        key = string.Format("{0:0.000}", System.Single.Parse(Values[i + 2])); // phase angle used as key

                        if (pdcGroups.Count == 0 || pdcGroups[key] == null)
                        {
                            list = new System.Collections.ArrayList();          // list of pdc cycles with the same phase shift
                            cycle = new PdcCycle();
                            cycle.projId = Values[i];
                            cycle.InvID = Values[i + 1];
                            cycle.PhaseShift = System.Single.Parse(Values[i + 3]);
                            list.Add(cycle);

                            pdcGroups.Add(key, list);
                        }
                        else
                        {
                            list = (ArrayList)pdcGroups[key];
                            cycle = new PdcCycle();
                            cycle.projId = Values[i];
                            cycle.InvID = Values[i + 1];
                            cycle.PhaseShift = System.Single.Parse(Values[i + 3]);
                            list.Add(cycle);
                        }
                    }
                    
                    break;

                case "LoadCycle":
                    // pdc profile
                    MCSize.Globals.FloatPoint fp;

                    // Each LoadCycle call replaces the whole manual profile.
                    pdcManual = new System.Collections.ArrayList();

                    // Values are X/Y pairs and j is advanced twice per point; an odd count throws
                    // on the last Y.
                    for (int j = Values.GetLowerBound(0); j < Values.Length; j++)
                    {
                        fp.X = System.Single.Parse(Values[j]);
                        j++;
                        // Y is multiplied by 1000 before storing, so stored power is in a unit a
                        // thousand times smaller than the entered one.
                        fp.Y = System.Single.Parse(Values[j]) * 1000;

                        // pdc values Y in MWatts 
                        PdcManual.Add(fp);
                    }
                    break;

                case "LoadType":        // manually configured
                    // Only the exact string "0" selects the grouped profile; any other value,
                    // including empty, selects manual.
                    if (Values[0] == "0")
                    {
                        isManualPdc = false;
                    }
                    else
                    {
                        isManualPdc = true;
                    }
                    break;
                 
                default:
                    return ReturnType.ERROR;
            }
            return ReturnType.SUCCESS;
        }

        internal  ReturnType GetUnitParValue(string parName, out string[] Values)
        {
            Values = new string[1];
            return ReturnType.SUCCESS;
        }

        internal virtual ReturnType GetUnitResult(string resName, out string[,] resValues)
        {
            resValues = null;
            return ReturnType.SUCCESS;
        }

        internal virtual ReturnType GetUnitResult(string resName, out HashList resValues)
        {
            resValues = null;
            return ReturnType.SUCCESS;
        }

        internal virtual ReturnType GetCalcDef(out string[,] calcDef)
        {
            calcDef = null;
            return ReturnType.SUCCESS;
        }

        internal virtual ReturnType GetCalcList(out string[,] calcList)
        {
            calcList = null;
            return ReturnType.SUCCESS;
        }

        internal virtual ReturnType SetSelectedUnit(string[,] selectedIndex)
        {
            return ReturnType.SUCCESS;
        }

        internal virtual string GetDefaultValues()
        {
            return string.Empty;
        }
    }

}
