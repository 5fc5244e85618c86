/*
 * Holds one inverter's requirements and runs a network harmonics check for it. Requirement values
 * go in and out as strings through SetUnitParValue and GetUnitParValue, keyed by parameter name.
 * SimulateHarmonics drives the check in a fixed order. ReadXmlParams first fills the shared
 * networkCheckParams from an XML parameter list. CalcHarmonics then scales those values, calls the
 * native harmonics routine and CalcIEEELimits, and stores THD, power factor, per-harmonic rows and
 * four base values in fields, which WriteXmlResults turns into result XML; when CalcHarmonics
 * records an error, WriteXmlParams echoes the parameters with a Messages list instead.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Xml;
using System.ComponentModel;
using System.Windows.Forms;

using DRAVEVIO.MCSize.Data;
using DRAVEVIO.MCSize.Globals;


namespace DRAVEVIO.MCSize.Config
{
    #region Harmonics Unmanaged Code Declaration
    /// <summary>
    /// Mirrors the native routine's parameter block: fields are laid out in declaration order with
    /// 4-byte packing and passed by reference, so adding, removing or reordering a field or
    /// changing an array size shifts every later field as the native side sees it. The block
    /// carries both the inputs CalcHarmonics sets and the outputs it reads back after the call.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    struct HarmSimulationValues
    {
        /// <summary>
        /// Sk receives NetworkSk multiplied by 1e6 and F the frequency as entered, both set by
        /// CalcHarmonics.
        /// </summary>
        public float Sk, F;
        /// <summary>
        /// SNm receives TrafoSn times 1000, Pk receives TrafoPk times 1000, and zk receives TrafoZk
        /// divided by 100.
        /// </summary>
        public float SNm, Pk, zk;
        public float Un1, Un2, Udn;
        public float UnD, xmk;

        public UInt32 Pulse;

        /// <summary>
        /// L receives the Inductance input times 1e-6 for every filter type.
        /// </summary>
        public float L;
        public UInt32 LkMin;
        /// <summary>
        /// c receives the Capacitance input times 0.001, rounded to 8 decimal places.
        /// </summary>
        public float c;
        /// <summary>
        /// Lac stays 0 unless the filter type sets it: the AC filter copies L into it, and the ISU
        /// filter puts Inductance2 times 1e-6 there.
        /// </summary>
        public float Lmc, Lac;
        /// <summary>
        /// lc receives CableLength unchanged.
        /// </summary>
        public float lc;
        public float Zmc, Uf;
        /// <summary>
        /// Idc and IN2 both receive the absolute value of the current that ReadXmlParams derives
        /// from power and voltage.
        /// </summary>
        public float Idc;

        public float Ich, Inh, Inhwf, Inhacf;
        public float Inhf, Inhla, ILoadRated;
        public float Ich11pf;
        /// <summary>
        /// pn receives the pulse number and N the cable quantity, which is never below 1.
        /// </summary>
        public int pn;
        public int N;

        /// <summary>
        /// Pm and LSU are cleared to 0 before the call, and zkD is given the same value as zk.
        /// </summary>
        public float Pm, zkD, Ver, LSU;
        /// <summary>
        /// Cosfii is read back after the call as an angle in degrees and turned into a cosine; Uer,
        /// Wer and pdc go in as 0.
        /// </summary>
        public float Uer, Wer, pdc, Cosfii;
        public float Uz, Pz;

        /// <summary>
        /// Cable_factor receives CableZ divided by 1e6.
        /// </summary>
        public float Cable_factor;
        public UInt32 LSUValue;

        /// <summary>
        /// The four harmonic arrays are outputs indexed by harmonic order; index 1 is read as the
        /// fundamental and index 0 is never read. CalcHarmonics allocates each with exactly 50
        /// elements, matching SizeConst, before the call.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
        public float[] I1harm;//[50];
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
        public float[] I2harm;//[50];
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
        public float[] U1harm;//[50];
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
        public float[] U2harm;//[50];

        public float IN, IN5, IN2, l, iz1, zdk;
        public float Ids, Vds, Udc;
        public float E1rms, w1;
        public float l1, i1, l2, i2, lz01, lz11, lz12, efic;
        /// <summary>
        /// Uc is copied into the primary results' Udc after the call.
        /// </summary>
        public float Uc, x, Un, Rc;
        public float Rmc;
        public float Uf_UDC;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10, ArraySubType = UnmanagedType.U1)]
        public byte[] DllVer;//[10];

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 50, ArraySubType = UnmanagedType.U1)]
        public byte[] Status;//[50];
        public UInt32 Isu;

        public float Uf_filter;

        /// <summary>
        /// Firing angle in degrees, set by ConfMCMD.
        /// </summary>
        public float Alfa;
    }
    #endregion

    /// <summary>
    /// Configurator Inverter Type base class.
    /// </summary>
    internal class ConfInverter
    {


        #region Private Data

        /// <summary>
        /// Native entry point whose decorated name declares a single 4-byte stack argument, the
        /// pointer to the marshalled struct. Because the struct holds arrays, the marshaler copies
        /// it into native memory and copies the filled values back into the caller's struct on
        /// return.
        /// </summary>
        [DllImport("LSUHarmonics.dll", EntryPoint = "_CalLSUHarmonics@4")]
        public static extern void CalLSUHarmonics(ref HarmSimulationValues Harmon);
                
        /// <summary>
        /// Load-cycle segments, null until SetUnitParValue receives "SegmentData"; in the string
        /// form each segment takes six consecutive entries.
        /// </summary>
        private SegmentData[] segmentData;

        /// <summary>
        /// Background worker that derived types can start; BreakComputation cancels it and drops
        /// the reference.
        /// </summary>
        protected BackgroundWorker computeDrive;

        private string id; // ID of the Inverter
        private InverterType inverterType;
        /// <summary>
        /// Set directly by the "DimState" parameter and reset to Defined when "ReqSelection" is set
        /// to 0.
        /// </summary>
        private State dimState;		// Calculation status
        private ConfSupply confSupply;
        private ConfMotor confMotor;
        private ConfAmbient confAmbient;
        private InverterRequirements requirements;	// Requirements
        private InverterResults results;		// Load & Results
        private HashList mcsdDerating;
        private HashList motorLoadability;
        private HashList powerlossgraph;
        private HashList drivelosses;
        /// <summary>
        /// Per-unit load data; CalcHarmonics and WriteXmlParams branch on its FilterTypeEnum to
        /// choose the inductance inputs and the filter-specific parameter names.
        /// </summary>
        internal InverterLoad UnitLoad;

        /// <summary>
        /// Messages from the last harmonics run, stored as rows of level and text. CalcHarmonics
        /// rebuilds it with 25 empty rows, an empty level in row 0 means the run succeeded, and the
        /// first row with an empty level ends the list.
        /// </summary>
        private string[,] errArray;

        /// <summary>
        /// Fundamental (order 1) current and voltage on each side, saved by CalcHarmonics from
        /// index 1 of the native output arrays and passed by SimulateHarmonics to WriteXmlResults
        /// for the first table row.
        /// </summary>
        private float baseCurrent1;
        private float baseCurrent2;
        private float baseU1;
        private float baseU2;

        /// <summary>
        /// Inputs from ReadXmlParams; they persist between runs, so a parameter absent from a later
        /// input keeps its earlier value.
        /// </summary>
        private NetworkCheckParams networkCheckParams;
        /// <summary>
        /// Primary and secondary results of the last CalcHarmonics run, read by WriteXmlResults
        /// when building the result XML.
        /// </summary>
        private NetworkCheckResults nwkChkResultsPrim;
        private NetworkCheckResults nwkChkResultsSec;
        #endregion

        #region Properties
        /// <summary>
        /// Returns the same array reference that SetUnitParValue replaces, so derived types see
        /// newly parsed segments through it.
        /// </summary>
        protected SegmentData[] InverterSegmentData
        {
            get { return segmentData; }
            set { segmentData = value; }
        }

        internal HashList DriveLosses
        {
            get { return drivelosses; }
            set { drivelosses = value; }
        }

        /// <summary>
        /// Keyed by each speed point's ToString text, which is how GetPowerLossGraph looks entries
        /// up.
        /// </summary>
        internal HashList PowerLossGraph
        {
            get { return powerlossgraph; }
            set { powerlossgraph = value; }
        }

        /// <summary>
        /// Derating entries scanned by GetMaxFrequencyForFlex.
        /// </summary>
        internal HashList MCSDDerating
        {
            get { return mcsdDerating; }
            set { mcsdDerating = value; }
        }

        internal HashList MotorLoadability
        {
            get { return motorLoadability; }
            set { motorLoadability = value; }
        }

        internal InverterResults Results
        {
            get { return results; }
            set { results = value; }
        }
        internal ConfAmbient Ambient
        {
            get { return confAmbient; }
            set { confAmbient = value; }
        }
        internal ConfMotor Motor
        {
            get { return confMotor; }
            set { confMotor = value; }
        }

        internal ConfSupply Supply
        {
            get { return confSupply; }
            set { confSupply = value; }
        }

        internal InverterRequirements Requirements
        {
            get { return requirements; }
            set { requirements = value; }
        }

        internal InverterType ConfInverterType
        {
            get { return inverterType; }
            set { inverterType = value; }
        }

        internal string ID    // param Name unique among all inverter types
        {
            get { return id; }
            set { id = value; }
        }

        internal State DimState
        {
            get { return dimState; }
            set { dimState = value; }
        }
        #endregion


        #region Functions

        /// <summary>
        /// Requests cancellation only when a worker exists and is running, then drops the reference
        /// in every case. CancelAsync only sets CancellationPending for the work routine to check,
        /// and it throws InvalidOperationException if the worker was not set to support
        /// cancellation.
        /// </summary>
        public void BreakComputation()
        {
            if (computeDrive != null && computeDrive.IsBusy)
            {
                computeDrive.CancelAsync();
            }

            computeDrive = null;

        }

        #endregion


        /// <summary>
        /// Constructor for ConfInverter.
        /// </summary>
        internal ConfInverter()
        {
            // Requirement, result, load and network-check objects are created here so the
            // parameter setters and the harmonics path start with non-null targets; segmentData,
            // the HashLists and the linked supply, motor and ambient objects stay null until
            // assigned.
            requirements = new InverterRequirements();
            results = new InverterResults();
            UnitLoad = new InverterLoad();

            networkCheckParams = new NetworkCheckParams();
            nwkChkResultsPrim = new NetworkCheckResults();
            nwkChkResultsSec = new NetworkCheckResults();

            computeDrive = null;
        }

        /// <summary>
        /// Method for calculating the inverter. Base method of calculation !
        /// </summary>
        internal virtual ReturnType Calculate()
        {
            // The base version does no work and reports success; derived types can override it.
            return ReturnType.Operation_OK;
        }

        /// <summary>
        /// Method for validating the input values based on the requirements type.
        /// </summary>

        internal virtual bool ValidateInputValues()
        {
            // The base version accepts every input.
            return true;
        }

        /// <summary>
        /// Method for obtaining basic inverter calculation definition.
        /// </summary>
        /// <param name="calcDef">Basic inverter calculation definition.
        /// </param>
        internal virtual ReturnType GetCalcDef(out string[,] calcDef)
        {
            // The base version provides no table and returns null with success, so callers must
            // handle a null definition.
            calcDef = null;

            return ReturnType.Operation_OK;
        }

        /// <summary>
        /// Method for obtaining basic inverter calculation list.
        /// </summary>
        /// <param name="calcList">Basic inverter calculation list.
        /// </param>
        internal virtual ReturnType GetCalcList(out string[,] calcList)
        {
            // As with GetCalcDef, the base version returns a null list with success.
            calcList = null;

            return ReturnType.Operation_OK;
        }

        /// <summary>
        /// Method for selecting basic inverter unit.
        /// </summary>
        /// <returns><see cref="ReturnType"/> enum</returns>
        internal virtual ReturnType SetSelectedUnit(string[,] selectedIndex)
        {
            // The base version ignores the selection and reports success.
            return ReturnType.Operation_OK;
        }

        /// <summary>
        /// Method for obtaining unit result.
        /// </summary>
        /// <param name="resName">Unit result name.
        /// </param>
        /// <param name="resValues">Unit result values.
        /// </param>
        internal virtual ReturnType GetUnitResult(string resName, out string[,] resValues)
        {
            // The base version returns a null table with success.
            resValues = null;

            return ReturnType.Operation_OK;
        }

        /// <summary>
        /// Method for obtaining unit result.
        /// </summary>
        /// <param name="resName">Unit result name.
        /// </param>
        /// <param name="resValues">Unit result values.
        /// </param>
        internal virtual ReturnType GetUnitResult(string resName, out HashList resValues)
        {
            // The base version returns a null list with success.
            resValues = null;

            return ReturnType.Operation_OK;
        }


        /// <summary>
        /// Method for setting configurator parameter value.
        /// </summary>
        /// <param name="parName">Parameter name.
        /// </param>
        /// <param name="Values">Parameter value(s).
        /// </param>
        internal ReturnType SetUnitParValue(string parName, string[] Values)
        {
            // Set to Operation_OK only after the switch finishes without an exception.
            ReturnType tempReturn;

            try
            {
                // A null array is rejected here; an empty array instead throws on Values[0], and
                // the catch below turns that into Value_Error.
                if (Values == null)
                    return ReturnType.Value_Error;

                switch (parName)
                {

                    // Only the three exact state names are recognised; any other text leaves
                    // DimState unchanged and still returns Operation_OK.
                    case "DimState":

                        if (Values[0] == State.Defined.ToString())
                        {
                            DimState = State.Defined;
                        }
                        else
                            if (Values[0] == State.Calculated.ToString())
                            {
                                DimState = State.Calculated;
                            }
                            else
                                if (Values[0] == State.Data_Error.ToString())
                                {
                                    DimState = State.Data_Error;
                                }

                        break;

                    case "Name":

                        Requirements.UnitName = Values[0].ToString();
                        break;

                    case "Amount":

                        // int.Parse uses the current culture; non-numeric text throws and the
                        // method returns Value_Error.
                        Requirements.Quantity = int.Parse(Values[0].ToString());
                        break;

                    case "RequiredType":

                        // Enum values arrive as integer codes; a number with no matching member is
                        // still cast and stored, because an enum cast does not check the range.
                        Requirements.RequiredType = (InverterRequiredType)(int.Parse(Values[0]));
                        break;

                    case "Cooling":

                        Requirements.Cooling = (CoolingType)int.Parse(Values[0]);
                        break;

                    case "ACChoke":

                        Requirements.ACChoke = Values[0];
                        break;

                    case "IPClass":

                        Requirements.IPClass = (DriveIPClassType)int.Parse(Values[0]);
                        break;

                    case "OverloadMode":

                        Requirements.Overload = Values[0].ToString();
                        break;

                    case "SwitchFreq":

                        Requirements.Fsw = EnumValue.GetSwitchingFreqValue(Values[0]);
                        break;

                    case "BreakingChopper":

                        Requirements.BreakingChopper = (ChopperType)int.Parse(Values[0]);
                        break;

                    case "BreakingResistor":

                        Requirements.BreakingResistor = (ResistorType)int.Parse(Values[0]);
                        break;

                    case "LoadType":

                        Requirements.InverterLoadType = (LoadType)int.Parse(Values[0]);
                        break;

                    // Values is a flat list with six strings per segment, in the order CurveType
                    // code, Time, Speed, Distance, SegmentType, AccelDecl. Integer division drops
                    // a trailing partial group: 13 strings give 2 segments and the 13th string is
                    // ignored.
                    case "SegmentData": 
                        {
                            // The new array replaces the old one before parsing begins. A parse
                            // failure partway through therefore leaves a partly filled array in
                            // place, while the method returns Value_Error.
                            segmentData = new SegmentData[Values.Length / 6];

                            // Reading starts at the lower bound, which is 0 for a string array,
                            // and j advances by six for each segment.
                            int j = Values.GetLowerBound(0);
                            for (int i = 0; (j < Values.Length) && (i < Values.Length / 6); i++)
                            {
                                segmentData[i].CurveType = (CurveType)int.Parse(Values[j]);
                                j++;
                                segmentData[i].Time = float.Parse(Values[j]);
                                j++;
                                segmentData[i].Speed = float.Parse(Values[j]);
                                j++;
                                segmentData[i].Distance = float.Parse(Values[j]);
                                j++;
                                segmentData[i].SegmentType = Values[j];
                                j++;
                                segmentData[i].AccelDecl = float.Parse(Values[j]);
                                j++;
                            }
                            break;
                        }                    

                    case "ReqTypeDes":

                        Requirements.ReqTypeDes = Values[0];
                        break;

                    // A selection of 0 also resets DimState to Defined; any other number leaves
                    // the state as it is.
                    case "ReqSelection": 
                        {
                            Requirements.ReqSelection = int.Parse(Values[0]);
                            if (Requirements.ReqSelection == 0)
                            {
                                DimState = State.Defined;
                            }
                            break;
                        }
                    // Unknown names return Result_Error, not Value_Error, so a bad name and a bad
                    // value give different codes.
                    default:

                        return ReturnType.Result_Error;
                }

                tempReturn = ReturnType.Operation_OK;
            }
            catch (Exception)
            {

                return ReturnType.Value_Error;
            }

            return tempReturn;
        }

        /// <summary>
        /// Method for obtaining configurator parameter value.
        /// </summary>
        /// <param name="parName">Parameter name.
        /// </param>
        /// <param name="Values">Parameter value(s).
        /// </param>
        internal ReturnType GetUnitParValue(string parName, out string[] Values)
        {
            // Values stays null for unknown names and for failures.
            Values = null;

            try
            {
                // DimState, ACChoke, ReqTypeDes and ReqSelection can be set but have no case here,
                // so reading them returns Result_Error.
                switch (parName)
                {

                    case "Name":

                        Values = new string[1];
                        Values[0] = Requirements.UnitName;

                        break;

                    case "Amount":

                        Values = new string[1];
                        Values[0] = Requirements.Quantity.ToString();

                        break;

                    case "RequiredType":

                        Values = new string[1];
                        Values[0] = ((int)Requirements.RequiredType).ToString();

                        break;

                    case "Cooling":

                        Values = new string[1];
                        Values[0] = ((int)Requirements.Cooling).ToString();

                        break;

                    case "IPClass":

                        Values = new string[1];
                        Values[0] = ((int)Requirements.IPClass).ToString();

                        break;

                    case "OverloadMode":

                        Values = new string[1];
                        Values[0] = Requirements.Overload;

                        break;

                    case "SwitchFreq":

                        Values = new string[1];
                        Values[0] = Requirements.Fsw.ToString();

                        break;

                    case "BreakingChopper":

                        Values = new string[1];
                        Values[0] = ((int)Requirements.BreakingChopper).ToString();

                        break;

                    case "BreakingResistor":

                        Values = new string[1];
                        Values[0] = ((int)Requirements.BreakingResistor).ToString();

                        break;

                    case "LoadType":

                        Values = new string[1];
                        Values[0] = ((int)Requirements.InverterLoadType).ToString();

                        break;

                    // Produces six strings per segment, in the same order the setter reads them,
                    // but CurveType is written as its enum member name rather than its integer
                    // code. Before any segments are set, segmentData is null, and the resulting
                    // NullReferenceException becomes Value_Error.
                    case "SegmentData":

                        Values = new string[segmentData.Length * 6];

                        for (int i = 0, j = 0; (j < Values.Length) && (i < Values.Length / 6); i++)
                        {
                            Values[j] = Enum.GetName(typeof(CurveType), segmentData[i].CurveType);
                            j++;
                            Values[j] = segmentData[i].Time.ToString();
                            j++;
                            Values[j] = segmentData[i].Speed.ToString();
                            j++;
                            Values[j] = segmentData[i].Distance.ToString();
                            j++;
                            Values[j] = segmentData[i].SegmentType;
                            j++;
                            Values[j] = segmentData[i].AccelDecl.ToString();
                            j++;
                        }

                        break;
                    default:

                        Values = null;

                        return ReturnType.Result_Error;
                }
            }


            catch (Exception)
            {

                return ReturnType.Value_Error;
            }

            return ReturnType.Operation_OK;
        }

        /// <summary>
        /// The base version returns 0; derived types can override it.
        /// </summary>
        internal virtual float MotPcont()
        {
            return 0.0f;
        }

        /// <summary>
        /// The base version returns 0; derived types can override it.
        /// </summary>
        internal virtual float GenPCont()
        {
            return 0.0f;
        }

        /// <summary>
        /// The base version returns an empty string; SimulateHarmonics substitutes this text for an
        /// empty input.
        /// </summary>
        internal virtual string GetDefaultValues()
        {
            return string.Empty;
        }

        /// <summary>
        /// This method creates an XML from the Harmonic model outputs and also calculates the THDs and IEEE limits
        /// </summary>
        internal ReturnType SimulateHarmonics(string xmlInput, out string xmlOutput, HashList colTrafoIEEE, bool bCombined)
        {
            // Output starts empty, so every return path leaves a defined string.
            xmlOutput = string.Empty;

            // ReadXmlParams runs only for non-empty input; with empty input networkCheckParams
            // keeps its current values, and the default text is used only if the error branch
            // echoes parameters.
            if (xmlInput == string.Empty)
            {
                xmlInput = GetDefaultValues();
            }
            else
            {
                ReadXmlParams(xmlInput);
            }

            // CalcHarmonics always rebuilds errArray, so the check below reads the status of this
            // run.
            CalcHarmonics(colTrafoIEEE, bCombined);

            if (errArray[0, 0] == string.Empty)
            {
                // On success the result XML uses the fundamentals that CalcHarmonics saved in the
                // base fields.
                xmlOutput = WriteXmlResults(baseCurrent1, baseU1, baseCurrent2, baseU2);
            }
            else
            {
                // On error the input is echoed with the current parameter values and the errArray
                // messages, and Value_Error is returned.
                xmlOutput = WriteXmlParams(xmlInput);
                return ReturnType.Value_Error;
            }

            return ReturnType.Operation_OK;
        }

        /// <summary>
        /// Method reads the network check parameters from the xmlInput and derives the current.
        /// </summary>

        private void ReadXmlParams(string xmlInput)
        {
            // Expects a root whose first child holds parameter elements, each with Name and Value
            // attributes; only that first child is scanned. Errors from LoadXml, or a child
            // lacking a Name attribute, throw to the caller.
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(xmlInput);
            XmlElement rootNode = xmlDoc.DocumentElement;

            if (rootNode.HasChildNodes)
            {
                XmlNode node = rootNode.FirstChild;

                for (int noOfChildNodes = node.ChildNodes.Count, childNode = 0; childNode < noOfChildNodes; childNode++)
                {
                    XmlNamedNodeMap nodeMap = node.ChildNodes[childNode].Attributes;
                    XmlNode nodeName = nodeMap.GetNamedItem("Name");
                    XmlNode nodeValue = nodeMap.GetNamedItem("Value");

                    // Unrecognised names are ignored. Values go through Convert.ToSingle under the
                    // current culture, so the decimal separator in the text must match it.
                    switch (nodeName.Value)
                    {

                        case "PrimVolt":
                            networkCheckParams.PrimVolt = Convert.ToSingle(nodeValue.Value);
                            break;
                        case "SecVolt":
                            networkCheckParams.SecVolt = Convert.ToSingle(nodeValue.Value);
                            break;
                        case "Frequency":
                            networkCheckParams.Frequency = Convert.ToSingle(nodeValue.Value);
                            break;
                        case "NetworkSk":
                            networkCheckParams.NetworkSk = Convert.ToSingle(nodeValue.Value);
                            break;
                        case "TransformerSn":
                            networkCheckParams.TrafoSn = Convert.ToSingle(nodeValue.Value);
                            break;
                        case "TransformerPk":
                            networkCheckParams.TrafoPk = Convert.ToSingle(nodeValue.Value);
                            break;
                        case "TransformerZk":
                            networkCheckParams.TrafoZk = Convert.ToSingle(nodeValue.Value);
                            break;
                        case "CableType":
                            networkCheckParams.CableType = Convert.ToSingle(nodeValue.Value);
                            break;
                        case "CableQty":
                            networkCheckParams.CableQty = Convert.ToSingle(nodeValue.Value);
                            break;
                        case "CableZ":
                            networkCheckParams.CableZ = Convert.ToSingle(nodeValue.Value);
                            break;
                        case "CableLength":
                            networkCheckParams.CableLength = Convert.ToSingle(nodeValue.Value);
                            break;
                        case "Pulse":
                            networkCheckParams.Pulse = Convert.ToSingle(nodeValue.Value);
                            break;
                        case "Inductance":
                            networkCheckParams.Inductance = Convert.ToSingle(nodeValue.Value);
                            break;
                        case "Capacitance":
                            networkCheckParams.Capacitance = Convert.ToSingle(nodeValue.Value);
                            break;
                        case "Inductance2":
                            networkCheckParams.Inductance2 = Convert.ToSingle(nodeValue.Value);
                            break;
                        case "Capacitance2":
                            networkCheckParams.Capacitance2 = Convert.ToSingle(nodeValue.Value);
                            break;
                        case "Voltage":
                            networkCheckParams.Voltage = Convert.ToSingle(nodeValue.Value);
                            break;
                        case "Power":
                            networkCheckParams.Power = Convert.ToSingle(nodeValue.Value);
                            break;

                    }
                }
            }
            else
            {
                // With no children nothing is read, and Current is not recomputed.
                return;
            }

            // Current is Power × 1000 / Voltage, so Power 250 and Voltage 540 give about 462.96. A
            // zero or negative Voltage sets Current to 0 and avoids the division.
            if (networkCheckParams.Voltage > 0)
            {
                networkCheckParams.Current = networkCheckParams.Power * 1000 / networkCheckParams.Voltage;
            }
            else
            {
                networkCheckParams.Current = 0;
            }

        }

        /// <summary>
        /// Method simulates Harmonics
        /// </summary>
        internal void CalcHarmonics(HashList colTrafoIEEE, bool bCombined)
        {
            float Sk = 0F;
            float F = 0F;
            float Un1 = 0F;
            float Un2 = 0F;
            float Tn = 0F;
            float Pk = 0F;
            float zk = 0F;
            float Cables = 0F;
            float l = 0F;
            float Ri = 0F;
            float Pulse = 0F;
            float L = 0F;
            float L2min = 0F;
            float Ca = 0F;
            float Coseno = 0F;

            long IShortOverILoad;
            float tNxIN = 0F;
            float Uf = 0F;
            float Ver = 0F;
            float Uer = 0F;
            HarmSimulationValues harmonicsValue;
            harmonicsValue = new HarmSimulationValues();

            harmonicsValue.I1harm = new float[50];
            harmonicsValue.I2harm = new float[50];
            harmonicsValue.U1harm = new float[50];
            harmonicsValue.U2harm = new float[50];
            harmonicsValue.DllVer = new byte[10];
            harmonicsValue.Status = new byte[50];
            // Per-harmonic work arrays of 100 slots. Only the first 49 slots, for orders 1 to 49,
            // are filled from the 50-element native arrays; the rest stay 0, which later marks the
            // end of the table.
            int[] ord = new int[100];
            double[] DEN_FC = new double[100];
            double[] NUM_FC = new double[100];
            int[] harmonicNo = new int[100];
            double[] Harmonic_current_one = new double[100];
            double[] Harmonic_current_two = new double[100];
            double[] Harmonic_current_percent_one = new double[100];
            double[] Harmonic_current_percent_two = new double[100];
            double[] Harmonic_voltage_one = new double[100];
            double[] Harmonic_voltage_two = new double[100];
            double[] Harmonic_voltage_percent_one = new double[100];
            double[] Harmonic_voltage_percent_two = new double[100];
            double[] Harmonic_frequency = new double[100];
            double[] IN_IL2 = new double[100];
            double[] UN_U1 = new double[100];
            float[] har_IEEE519_volt = new float[100];
            float[] har_IEEE519_curr = new float[100];

            double val_IEEE519_THDvolt1 = 0F;
            double val_IEEE519_THDcurr1 = 0F;

            if (errArray != null)
            {
                errArray = null;
            }
            // A fresh 25-row message table of empty strings, so an empty row 0 means no error;
            // SimulateHarmonics and WriteXmlParams both rely on that.
            errArray = new string[25, 2];
            for (int i = 0; i < errArray.GetLength(0); i++)
            {
                errArray[i, 0] = string.Empty;
                errArray[i, 1] = string.Empty;
            }

            // Inputs are scaled to the units the native block takes: NetworkSk × 1e6, TrafoSn and
            // TrafoPk × 1000, TrafoZk / 100, CableZ / 1e6, inductances × 1e-6, and Capacitance ×
            // 0.001 rounded to 8 places. The cable count is raised to at least 1, and the current
            // is taken as an absolute value.
            Sk = (networkCheckParams.NetworkSk) * 1e6F;
            F = networkCheckParams.Frequency;
            Un1 = networkCheckParams.PrimVolt;
            Un2 = networkCheckParams.SecVolt;
            Tn = networkCheckParams.TrafoSn * 1000.0F;
            Pk = networkCheckParams.TrafoPk * 1000.0F;
            zk = networkCheckParams.TrafoZk / 100.0F;
            Cables = Utility.Max(1.0F, networkCheckParams.CableQty);
            l = networkCheckParams.CableLength;
            Ri = networkCheckParams.CableZ / 1000000.0F;
            Pulse = networkCheckParams.Pulse;
            L = Convert.ToSingle((((networkCheckParams.Inductance) * 0.000001)));
            L2min = Convert.ToSingle((((networkCheckParams.Inductance2) * 0.000001)));
            Ca = Convert.ToSingle(Math.Round((networkCheckParams.Capacitance * 10 * 0.0001), 8));
            Coseno = Math.Abs(networkCheckParams.Current);

            for (int i = 0; i < harmonicsValue.U1harm.GetLength(0); i++)
            {
                harmonicsValue.U1harm[i] = 0;
                harmonicsValue.U2harm[i] = 0;
                harmonicsValue.I1harm[i] = 0;
                harmonicsValue.I2harm[i] = 0;
            }

            harmonicsValue.Sk = Sk;
            harmonicsValue.F = F;
            harmonicsValue.SNm = Tn;
            harmonicsValue.Pk = Pk;
            harmonicsValue.zk = zk;
            harmonicsValue.Un1 = Un1;
            harmonicsValue.Un2 = Un2;
            harmonicsValue.lc = l;
            // int.Parse of the float's string form accepts only whole numbers: a CableQty of 2
            // gives "2", but 2.5 throws FormatException, which is not caught here; the pulse
            // number below is converted the same way.
            harmonicsValue.N = int.Parse(Cables.ToString());
            harmonicsValue.L = L;
            harmonicsValue.c = Ca;
            harmonicsValue.Uf = 1.5F;
            harmonicsValue.Idc = Coseno;
            harmonicsValue.pn = int.Parse(Pulse.ToString());
            harmonicsValue.IN2 = Coseno;
            harmonicsValue.pdc = tNxIN;
            harmonicsValue.zkD = harmonicsValue.zk;
            harmonicsValue.UnD = 0;
            harmonicsValue.LSU = 0;
            harmonicsValue.Pm = 0;
            harmonicsValue.Lmc = 0;
            harmonicsValue.Zmc = 0;
            harmonicsValue.Uer = 0;
            harmonicsValue.Ver = 0;
            harmonicsValue.Wer = 0;
            harmonicsValue.Cable_factor = Ri;

            // L is already set above for every filter type. The AC filter also copies that value
            // into Lac, the ISU filter puts the Inductance2 value into Lac, and other types leave
            // Lac at 0.
            if (UnitLoad.FilterTypeEnum == FilterType.DC_FILTER)
            {
                harmonicsValue.L = L;
            }
            else if (UnitLoad.FilterTypeEnum == FilterType.ABBDSZ_ACFILTER)
            {
                harmonicsValue.Lac = L;
            }
            else if (UnitLoad.FilterTypeEnum == FilterType.ABBDSZ_ISUFILTER)
            {
                harmonicsValue.L = L;
                harmonicsValue.Lac = L2min;
            }

            // Reports progress through the designer's status channel before the native call.
            Module.Designer.RaiseStatus("tick", "max" + ";" + "6");
            // The native routine fills the harmonic arrays and the other outputs in
            // harmonicsValue; every step after this reads those outputs.
            CalLSUHarmonics(ref harmonicsValue);

            // For the AC filter, the angle returned by the native routine is replaced with a fixed
            // value before the power factors are derived.
            if (UnitLoad.FilterTypeEnum == FilterType.ABBDSZ_ACFILTER)
            {
                harmonicsValue.Cosfii = 11.5F;
            }

            // The ratio Sk / Tn selects the IEEE 519 rows: NetworkSk 100 and TrafoSn 1000 give 1e8
            // / 1e6 = 100. A zero Tn gives 0 instead of a division, and Convert.ToInt64 rounds the
            // ratio to the nearest integer.
            if (Tn == 0F)
            {
                IShortOverILoad = 0;
            }
            else
            {
                IShortOverILoad = Convert.ToInt64(Sk / Tn);
            }

            // Fills the per-order limit arrays and the two THD limits; if any lookup finds
            // nothing, they keep their zeros.
            CalcIEEELimits(int.Parse(Pulse.ToString()), IShortOverILoad, colTrafoIEEE,
                ref har_IEEE519_volt, ref har_IEEE519_curr, ref val_IEEE519_THDvolt1, ref val_IEEE519_THDcurr1);

            float var_SumHarmCurrentSqr = 0.0F, var_SumHarmCurrentSqrSec = 0.0F, var_SumHarmCurrentSqrAll = 0.0F;

            float var_SumCurrentHarmonicsSqrAll = 0.0F, var_SumCurrentHarmonicsSqrSecAll = 0.0F;

            Double var_SumHarmVoltageSqrByBaseVoltageSqr = 0F;

            Double var_SumHarmCurrentSqrByBaseCurrentSqr = 0F;

            float var_SumHarmCurrentSqrInBaseCurrent = 0.0F;
            float varSumHarmCurrentSqrSecInBaseCurrent = 0.0F;

            float var_CosOfi1RadianPrim = 0.0F;
            double var_CosOfi1RadianPrimAccorToIEEE = 0.0F;

            // Index 1 of each native array is the fundamental. These four values are kept in
            // fields for WriteXmlResults, and they are the divisors for every percentage and THD
            // below.
            baseCurrent1 = harmonicsValue.I1harm[1];
            baseCurrent2 = harmonicsValue.I2harm[1];
            baseU1 = harmonicsValue.U1harm[1];
            baseU2 = harmonicsValue.U2harm[1];

            // A zero fundamental on any side ends the run with an error before anything is
            // stored.
            if (baseCurrent1 == 0
                || baseCurrent2 == 0
                || baseU1 == 0
                || baseU2 == 0)
            {
                errArray[0, 0] = "2";
                errArray[0, 1] = "Power, current and voltage values must be greater than zero";
                return;
            }
            // pulsemultiples steps k = 1, 2, 3, ... so that ord flags orders 6k − 1 and 6k + 1.
            // With k = 1, order 5 matches 5 % 5 and order 7 matches 7 % 7, which moves k to 2;
            // then 11 and 13 match and k becomes 3, giving 17 and 19. An order below a divisor
            // never divides evenly, so no other order is flagged.
            int pulsemultiples = 1;
            int sequencecounter = 0;

            for (int i = 0; i < harmonicsValue.I1harm.GetLength(0); i++)
            {

                // Order 0 is skipped, so row sequencecounter holds order i + 1 of the row index:
                // row 0 is order 1 and row 48 is order 49.
                if (i != 0)
                {
                    ord[sequencecounter] = 0;
                    if ((i % ((6 * pulsemultiples) - 1)) == 0 || (i % ((6 * pulsemultiples) + 1) == 0))
                    {
                        if (i != 0 && i % ((6 * pulsemultiples) + 1) == 0)
                        {
                            pulsemultiples++;
                        }
                        ord[sequencecounter] = 1;
                    }

                    harmonicNo[sequencecounter] = i;
                    Harmonic_frequency[sequencecounter] = i * F;
                    Harmonic_current_one[sequencecounter] = harmonicsValue.I1harm[i];
                    Harmonic_current_two[sequencecounter] = harmonicsValue.I2harm[i];
                    Harmonic_current_percent_one[sequencecounter] = harmonicsValue.I1harm[i] / baseCurrent1;
                    Harmonic_current_percent_two[sequencecounter] = harmonicsValue.I2harm[i] / baseCurrent2;
                    Harmonic_voltage_one[sequencecounter] = harmonicsValue.U1harm[i];
                    Harmonic_voltage_two[sequencecounter] = harmonicsValue.U2harm[i];
                    Harmonic_voltage_percent_one[sequencecounter] = Harmonic_voltage_one[sequencecounter] / baseU1;
                    Harmonic_voltage_percent_two[sequencecounter] = Harmonic_voltage_two[sequencecounter] / baseU2;
                    // IN_IL2 gives each primary harmonic current as a percent of Tn / (√3 · Un1):
                    // Tn 1e6 and Un1 400 give about 1443.4 A, so 144.3 A becomes 10 %. UN_U1 gives
                    // the primary harmonic voltage as a percent of Un1.
                    IN_IL2[sequencecounter] = (harmonicsValue.I1harm[i] / (Tn / (Un1 * Math.Sqrt(3)))) * 100;
                    UN_U1[sequencecounter] = (harmonicsValue.U1harm[i] / Un1) * 100;

                    // Limits are read by harmonic order i, while the row index is i − 1.
                    NUM_FC[sequencecounter] = har_IEEE519_curr[i];

                    DEN_FC[sequencecounter] = har_IEEE519_volt[i];

                    sequencecounter++;
                }

                // Orders 2 to 39 feed the THD sums. var_SumHarmCurrentSqr and
                // var_SumHarmCurrentSqrSec accumulate squared U1harm and U2harm values; the other
                // two accumulate squared I1harm and I2harm values.
                if (i > 1 && i < 40)
                {
                    var_SumHarmCurrentSqr = var_SumHarmCurrentSqr + Convert.ToSingle(Math.Pow(harmonicsValue.U1harm[i], 2));

                    var_SumHarmCurrentSqrSec = var_SumHarmCurrentSqrSec + Convert.ToSingle(Math.Pow(harmonicsValue.U2harm[i], 2));

                    var_SumHarmCurrentSqrInBaseCurrent = var_SumHarmCurrentSqrInBaseCurrent + Convert.ToSingle(Math.Pow(harmonicsValue.I1harm[i], 2));

                    varSumHarmCurrentSqrSecInBaseCurrent = varSumHarmCurrentSqrSecInBaseCurrent + Convert.ToSingle(Math.Pow(harmonicsValue.I2harm[i], 2));
                }

                // Orders 5 to 49 feed the IEEE figures and the total power factor.
                if (i > 4 && i < 50)
                {
                    var_SumHarmCurrentSqrAll = var_SumHarmCurrentSqrAll + Convert.ToSingle(Math.Pow(harmonicsValue.U1harm[i], 2));

                    var_SumCurrentHarmonicsSqrAll = var_SumCurrentHarmonicsSqrAll + Convert.ToSingle(Math.Pow(harmonicsValue.I1harm[i], 2));

                    var_SumCurrentHarmonicsSqrSecAll = var_SumCurrentHarmonicsSqrSecAll + Convert.ToSingle(Math.Pow(harmonicsValue.I2harm[i], 2));
                }
            }

            // The IEEE voltage figure is the root of the summed squares divided by Un1, in
            // percent; the current figure divides by Tn / (√3 · Un1) instead.
            var_SumHarmVoltageSqrByBaseVoltageSqr = Math.Sqrt(var_SumHarmCurrentSqrAll) / Un1 * 100;

            var_SumHarmCurrentSqrByBaseCurrentSqr = Math.Sqrt(var_SumCurrentHarmonicsSqrAll) / (Tn / (Un1 * Math.Sqrt(3))) * 100;

            // Cosfii is in degrees; multiplying by π/180 converts it to radians, and the cosine is
            // rounded to two places.
            Double tempCosoFAng = 3.1415927F * harmonicsValue.Cosfii / 180F;
            var_CosOfi1RadianPrim = (float)Math.Round((Math.Cos((double)tempCosoFAng)), 2);

            // The total power factor scales that cosine by the ratio of fundamental to RMS
            // secondary current. A fundamental of 100 A with squared harmonics summing to 400
            // gives 100 / √10400 ≈ 0.981; with 20° (cosine 0.940) the result rounds to 0.92.
            var_CosOfi1RadianPrimAccorToIEEE = Math.Round((baseCurrent2 / Math.Sqrt(var_SumCurrentHarmonicsSqrSecAll + Math.Pow(baseCurrent2, 2))) * Math.Cos((double)tempCosoFAng), 2);

            nwkChkResultsPrim.Cosfii = Convert.ToSingle(var_CosOfi1RadianPrim);
            nwkChkResultsPrim.Udmaxfwd = Uf / (Un2 * 1.35f);
            nwkChkResultsPrim.Udmaxrev = Ver / (Un2 * 1.35f);
            nwkChkResultsPrim.Bmin = Uer * 180.0F / (float)Math.PI;
            nwkChkResultsPrim.TotPowerFactor = Convert.ToSingle(var_CosOfi1RadianPrimAccorToIEEE);
            nwkChkResultsPrim.Udc = harmonicsValue.Uc;

            // THD is the root of the summed squares over orders 2 to 39 divided by the
            // fundamental, kept as a fraction: a fundamental of 100 with harmonics of 20 and 10
            // gives √500 / 100 ≈ 0.224.
            nwkChkResultsPrim.THDCurrent = Convert.ToSingle((Math.Sqrt(var_SumHarmCurrentSqrInBaseCurrent) / baseCurrent1));
            nwkChkResultsPrim.THDVoltage = Convert.ToSingle((Math.Sqrt(var_SumHarmCurrentSqr) / baseU1));

            // The IEEE figures and limits are divided by 100, so they are fractions like the THD
            // values.
            nwkChkResultsPrim.IEEECalcCurrent = Convert.ToSingle(var_SumHarmCurrentSqrByBaseCurrentSqr / 100);
            nwkChkResultsPrim.IEEELimitCurrent = Convert.ToSingle(val_IEEE519_THDcurr1 / 100);
            nwkChkResultsPrim.IEEECalcVoltage = Convert.ToSingle(var_SumHarmVoltageSqrByBaseVoltageSqr / 100);
            nwkChkResultsPrim.IEEELimitVoltage = Convert.ToSingle(val_IEEE519_THDvolt1 / 100);

            nwkChkResultsSec.THDCurrent = Convert.ToSingle((Math.Sqrt(varSumHarmCurrentSqrSecInBaseCurrent) / baseCurrent2));
            nwkChkResultsSec.THDVoltage = Convert.ToSingle((Math.Sqrt(var_SumHarmCurrentSqrSec) / baseU2));


            // Both tables get 100 rows of 11 columns, prefilled with "0" so unfilled rows read
            // "0"; WriteXmlResults stops at the first row whose order column is "0".
            nwkChkResultsPrim.HarmonicsResults = new string[harmonicNo.GetLength(0), 11];
            nwkChkResultsSec.HarmonicsResults = new string[harmonicNo.GetLength(0), 11];

            for (int i = 0; i < harmonicNo.GetLength(0); i++)
            {
                for (int j = 0; j < 11; j++)
                {
                    nwkChkResultsPrim.HarmonicsResults[i, j] = "0";
                    nwkChkResultsSec.HarmonicsResults[i, j] = "0";
                }
            }

            // Columns are 0 order, 1 frequency, 2 current, 3 current percent of fundamental, 4
            // voltage, 5 voltage percent, 6 IN_IL2, 7 current limit, 8 UN_U1, 9 voltage limit, and
            // 10 the 6k ± 1 flag. The secondary table reuses the primary's columns 6 to 10.
            for (int i = 0; i < harmonicNo.GetLength(0); i++)
            {
                nwkChkResultsPrim.HarmonicsResults[i, 0] = harmonicNo[i].ToString();
                nwkChkResultsPrim.HarmonicsResults[i, 1] = Harmonic_frequency[i].ToString();
                nwkChkResultsPrim.HarmonicsResults[i, 2] = Harmonic_current_one[i].ToString();
                nwkChkResultsPrim.HarmonicsResults[i, 3] = (Harmonic_current_percent_one[i] * 100).ToString();
                nwkChkResultsPrim.HarmonicsResults[i, 4] = Harmonic_voltage_one[i].ToString();
                nwkChkResultsPrim.HarmonicsResults[i, 5] = (Harmonic_voltage_percent_one[i] * 100).ToString();
                nwkChkResultsPrim.HarmonicsResults[i, 6] = IN_IL2[i].ToString();
                nwkChkResultsPrim.HarmonicsResults[i, 7] = NUM_FC[i].ToString();
                nwkChkResultsPrim.HarmonicsResults[i, 8] = UN_U1[i].ToString();
                nwkChkResultsPrim.HarmonicsResults[i, 9] = DEN_FC[i].ToString();
                nwkChkResultsPrim.HarmonicsResults[i, 10] = ord[i].ToString();

                nwkChkResultsSec.HarmonicsResults[i, 0] = harmonicNo[i].ToString();
                nwkChkResultsSec.HarmonicsResults[i, 1] = Harmonic_frequency[i].ToString();
                nwkChkResultsSec.HarmonicsResults[i, 2] = Harmonic_current_two[i].ToString();
                nwkChkResultsSec.HarmonicsResults[i, 3] = (Harmonic_current_percent_two[i] * 100).ToString();
                nwkChkResultsSec.HarmonicsResults[i, 4] = Harmonic_voltage_two[i].ToString();
                nwkChkResultsSec.HarmonicsResults[i, 5] = (Harmonic_voltage_percent_two[i] * 100).ToString();
                nwkChkResultsSec.HarmonicsResults[i, 6] = IN_IL2[i].ToString();
                nwkChkResultsSec.HarmonicsResults[i, 7] = NUM_FC[i].ToString();
                nwkChkResultsSec.HarmonicsResults[i, 8] = UN_U1[i].ToString();
                nwkChkResultsSec.HarmonicsResults[i, 9] = DEN_FC[i].ToString();
                nwkChkResultsSec.HarmonicsResults[i, 10] = ord[i].ToString();

                // The loop ends after the row for order 49, because the following row's order is
                // still 0.
                if (harmonicNo[i + 1] == 0)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Fills per-order current and voltage limit arrays and the two THD limits from the IEEE
        /// 519 table, using the pulse number and the Sk / Tn ratio. Four lookups run in turn. The
        /// first one that finds nothing posts a message and returns, leaving the remaining outputs
        /// as the caller passed them, which are all zeros from CalcHarmonics.
        /// </summary>
        private void CalcIEEELimits(int pulseNo, long IShort_ILoad, HashList perIEEE,
            ref float[] har_IEEE519_volt, ref float[] har_IEEE519_curr, ref double val_IEEE519_THDvolt1, ref double val_IEEE519_THDcurr1)
        {
            TrafoIEEE519 objIEEE519 = null;
            HashList objHarmVector = null;

            objIEEE519 = (TrafoIEEE519)Module.SelectIEEE519Item(perIEEE, "Current", pulseNo, true, IShort_ILoad, true);

            if (objIEEE519 == null)
            {
                Designer.PushMessage(ID, "No IEEE items avialable");
                return;
            }

            // The first lookup gives the THD current limit and the second gives the THD voltage
            // limit; the third gives one voltage limit that is used for every filled order.
            val_IEEE519_THDcurr1 = objIEEE519.Harmonics;
            objIEEE519 = (TrafoIEEE519)Module.SelectIEEE519Item(perIEEE, "Voltage", 0, true, IShort_ILoad, false);

            if (objIEEE519 == null)
            {
                Designer.PushMessage(ID, "No IEEE items avialable");
                return;
            }

            val_IEEE519_THDvolt1 = objIEEE519.Harmonics;
            objIEEE519 = (TrafoIEEE519)Module.SelectIEEE519Item(perIEEE, "Voltage", pulseNo, false, IShort_ILoad, false);

            if (objIEEE519 == null)
            {
                Designer.PushMessage(ID, "No IEEE items avialable");
                return;
            }

            float val_IEEE519_trafoLim = objIEEE519.Harmonics;
            // The list of current rows is walked in order. Each row's HarmonNo is the first order
            // that row's limit no longer covers.
            objHarmVector = (HashList)Module.SelectIEEE519Items(perIEEE, "Current", pulseNo, false, IShort_ILoad, true);

            if (objHarmVector == null)
            {
                Designer.PushMessage(ID, "No IEEE items avialable");
                return;
            }

            objIEEE519 = (TrafoIEEE519)objHarmVector[0].Value;

            float val_IEEE519_currentLim = objIEEE519.Harmonics;
            float val_IEEE519_nextHarmonics = objIEEE519.HarmonNo;
            // HarmonNo passes through ToString and int.Parse, so it must be a whole number.
            int lastIEEEMeasured = int.Parse(val_IEEE519_nextHarmonics.ToString());
            int indexInIEEEList = 1;

            // Below the current bound, each order gets the current row's limit. At the bound, the
            // loop moves to the next row, writes its limit and takes its HarmonNo as the new
            // bound. With rows bounded at 11, 17 and 23, orders 0 to 10 get row 0, orders 11 to 16
            // row 1 and orders 17 to 22 row 2; from 23 on the list is exhausted and entries stay
            // 0.
            for (int i = 0; i < 100; i++)
            {
                if (lastIEEEMeasured > i)  // measuring harmon of IEEE Hm items
                {
                    har_IEEE519_curr[i] = val_IEEE519_currentLim;
                    har_IEEE519_volt[i] = val_IEEE519_trafoLim;
                }
                else
                {  
                    if (objHarmVector.Count > indexInIEEEList)
                    {
                        objIEEE519 = (TrafoIEEE519)objHarmVector[indexInIEEEList].Value;
                        val_IEEE519_currentLim = objIEEE519.Harmonics;
                        lastIEEEMeasured = int.Parse(objIEEE519.HarmonNo.ToString());

                        har_IEEE519_curr[i] = val_IEEE519_currentLim;
                        har_IEEE519_volt[i] = val_IEEE519_trafoLim;

                        indexInIEEEList++;
                    }
                }
            }
        }

        /// <summary>
        /// Builds the result XML: a NetworkCheckResults root with a TypeDesignation attribute, a
        /// Results list of four summary values, and Harmonics with PrimarySide and SecondarySide,
        /// each holding a THD list and a Table of per-order rows. It reads the NetworkCheckResults
        /// fields and networkCheckParams, so CalcHarmonics must have succeeded first.
        /// </summary>
        private string WriteXmlResults(float primBaseCurrent, float primVoltage, float secBaseCurrent, float secVoltage)
        {
            string DCVoltage = string.Empty;
            ConfMCSD configuration = null;

            // Only MCSD inverters get a type designation, taken from the first inverter in the
            // supply. If that entry's value is null this object is cast instead, which throws
            // InvalidCastException unless it is a ConfMCSD. Other inverter types write an empty
            // attribute.
            if (ConfInverterType == InverterType.MCSD)
            {
                DictionaryEntry deInverter = (DictionaryEntry)Supply.Inverters[0];
                configuration = (ConfMCSD)deInverter.Value;

                if (configuration == null)
                {
                    configuration = (ConfMCSD)(object)this;
                }

                if (configuration.SelectedUnit != null)
                {
                    DCVoltage = configuration.SelectedUnit.CatalogData.TypeDesignation;
                }
            }

            XmlDocument xmlDoc = new XmlDocument();
            XmlElement root;
            XmlNode xmlResults;
            XmlNode xmlResultsNode;
            XmlNode xmlResultNode;
            XmlNode xmlHarmonics;
            XmlNode xmlSubHarnnics;
            XmlNode xmlSubHarnnicsSec;
            XmlNode xmlSubResults;
            XmlNode xmlHarmonicsNode;
            XmlNode xmlHarmonicsNodeSec;
            int i = 0;

            root = xmlDoc.CreateElement("NetworkCheckResults");
            xmlDoc.AppendChild(root);

            AddAttribute(xmlDoc, root, "TypeDesignation", DCVoltage);

            xmlResults = xmlDoc.CreateElement("Results");
            root.AppendChild(xmlResults);

            xmlResultsNode = xmlDoc.CreateElement("Result");
            xmlResults.AppendChild(xmlResultsNode);

            char c = 'ø';
            AddAttribute(xmlDoc, xmlResultsNode, "Name", "Cosfi");
            AddAttribute(xmlDoc, xmlResultsNode, "Label", "Cos " + c.ToString() + "1");
            AddAttribute(xmlDoc, xmlResultsNode, "Value", Convert.ToString(nwkChkResultsPrim.Cosfii));

            xmlResultsNode = xmlDoc.CreateElement("Result");
            xmlResults.AppendChild(xmlResultsNode);
            AddAttribute(xmlDoc, xmlResultsNode, "Name", "TotPowerFactor");
            AddAttribute(xmlDoc, xmlResultsNode, "Label", "Tot. power factor");
            AddAttribute(xmlDoc, xmlResultsNode, "Value", Convert.ToString(nwkChkResultsPrim.TotPowerFactor));

            xmlResultsNode = xmlDoc.CreateElement("Result");
            xmlResults.AppendChild(xmlResultsNode);
            AddAttribute(xmlDoc, xmlResultsNode, "Name", "Udc");
            AddAttribute(xmlDoc, xmlResultsNode, "Label", "Udc [V]");
            AddAttribute(xmlDoc, xmlResultsNode, "Value", Convert.ToString(nwkChkResultsPrim.Udc));

            xmlResultsNode = xmlDoc.CreateElement("Result");
            xmlResults.AppendChild(xmlResultsNode);
            AddAttribute(xmlDoc, xmlResultsNode, "Name", "Current");
            AddAttribute(xmlDoc, xmlResultsNode, "Label", "I [A]");
            // Current is the value derived in ReadXmlParams from power and voltage.
            AddAttribute(xmlDoc, xmlResultsNode, "Value", Convert.ToString(networkCheckParams.Current));

            xmlHarmonics = xmlDoc.CreateElement("Harmonics");
            root.AppendChild(xmlHarmonics);

            xmlHarmonicsNode = xmlDoc.CreateElement("PrimarySide");
            xmlHarmonics.AppendChild(xmlHarmonicsNode);

            xmlHarmonicsNodeSec = xmlDoc.CreateElement("SecondarySide");
            xmlHarmonics.AppendChild(xmlHarmonicsNodeSec);

            xmlSubResults = xmlDoc.CreateElement("THD");
            xmlHarmonicsNode.AppendChild(xmlSubResults);

            xmlSubHarnnics = xmlDoc.CreateElement("Table");
            xmlHarmonicsNode.AppendChild(xmlSubHarnnics);

            xmlResultNode = xmlDoc.CreateElement("Result");
            xmlSubResults.AppendChild(xmlResultNode);
            AddAttribute(xmlDoc, xmlResultNode, "Name", "THDCurrent");
            AddAttribute(xmlDoc, xmlResultNode, "Label", "");
            AddAttribute(xmlDoc, xmlResultNode, "Value", Convert.ToString(nwkChkResultsPrim.THDCurrent));

            xmlResultNode = xmlDoc.CreateElement("Result");
            xmlSubResults.AppendChild(xmlResultNode);
            AddAttribute(xmlDoc, xmlResultNode, "Name", "THDVoltage");
            AddAttribute(xmlDoc, xmlResultNode, "Label", "");
            AddAttribute(xmlDoc, xmlResultNode, "Value", Convert.ToString(nwkChkResultsPrim.THDVoltage));

            xmlResultNode = xmlDoc.CreateElement("Result");
            xmlSubResults.AppendChild(xmlResultNode);
            AddAttribute(xmlDoc, xmlResultNode, "Name", "IEEECalcCurrent");
            AddAttribute(xmlDoc, xmlResultNode, "Label", "");
            AddAttribute(xmlDoc, xmlResultNode, "Value", Convert.ToString(nwkChkResultsPrim.IEEECalcCurrent));

            xmlResultNode = xmlDoc.CreateElement("Result");
            xmlSubResults.AppendChild(xmlResultNode);
            AddAttribute(xmlDoc, xmlResultNode, "Name", "IEEELimitCurrent");
            AddAttribute(xmlDoc, xmlResultNode, "Label", "");
            AddAttribute(xmlDoc, xmlResultNode, "Value", Convert.ToString(nwkChkResultsPrim.IEEELimitCurrent));

            xmlResultNode = xmlDoc.CreateElement("Result");
            xmlSubResults.AppendChild(xmlResultNode);
            AddAttribute(xmlDoc, xmlResultNode, "Name", "IEEECalcVoltage");
            AddAttribute(xmlDoc, xmlResultNode, "Label", "");
            AddAttribute(xmlDoc, xmlResultNode, "Value", Convert.ToString(nwkChkResultsPrim.IEEECalcVoltage));

            xmlResultNode = xmlDoc.CreateElement("Result");
            xmlSubResults.AppendChild(xmlResultNode);
            AddAttribute(xmlDoc, xmlResultNode, "Name", "IEEELimitVoltage");
            AddAttribute(xmlDoc, xmlResultNode, "Label", "");
            AddAttribute(xmlDoc, xmlResultNode, "Value", Convert.ToString(nwkChkResultsPrim.IEEELimitVoltage));

            // Row 0 is the fundamental: it uses the base values passed in, shows 100 for both
            // percentages and puts caption text in the IEEE attributes. Later rows parse the
            // stored strings back with float.Parse under the same current culture that wrote them,
            // then round them: currents and voltages to 4 places, percents and IEEE values to 1,
            // and the flag to 0.
            if (nwkChkResultsPrim.HarmonicsResults != null)
            {
                for (i = 0; i < nwkChkResultsPrim.HarmonicsResults.GetLength(0); i++)
                {
                    xmlHarmonicsNode = xmlDoc.CreateElement("Row");
                    xmlSubHarnnics.AppendChild(xmlHarmonicsNode);

                    if (i == 0)
                    {
                        float a = 100.0F;
                        AddAttribute(xmlDoc, xmlHarmonicsNode, "n", "1");
                        AddAttribute(xmlDoc, xmlHarmonicsNode, "f", Convert.ToString(networkCheckParams.Frequency));
                        AddAttribute(xmlDoc, xmlHarmonicsNode, "Current", Convert.ToString(Math.Round(primBaseCurrent, 4)));
                        AddAttribute(xmlDoc, xmlHarmonicsNode, "InI1", a.ToString());
                        AddAttribute(xmlDoc, xmlHarmonicsNode, "Voltage", Convert.ToString(Math.Round(primVoltage, 1)));
                        AddAttribute(xmlDoc, xmlHarmonicsNode, "UnU1", a.ToString());
                        AddAttribute(xmlDoc, xmlHarmonicsNode, "IEEECalcCurrent", "Calc");
                        AddAttribute(xmlDoc, xmlHarmonicsNode, "IEEELimitCurrent", "Limit");
                        AddAttribute(xmlDoc, xmlHarmonicsNode, "IEEECalcVoltage", "Calc");
                        AddAttribute(xmlDoc, xmlHarmonicsNode, "IEEELimitVoltage", "Limit");
                        AddAttribute(xmlDoc, xmlHarmonicsNode, "PrimHarmonics", "1");
                    }
                    else
                    {
                        AddAttribute(xmlDoc, xmlHarmonicsNode, "n", nwkChkResultsPrim.HarmonicsResults[i, 0]);
                        AddAttribute(xmlDoc, xmlHarmonicsNode, "f", nwkChkResultsPrim.HarmonicsResults[i, 1]);
                        AddAttribute(xmlDoc, xmlHarmonicsNode, "Current", Convert.ToString(Math.Round(float.Parse(
                            nwkChkResultsPrim.HarmonicsResults[i, 2]), 4)));
                        AddAttribute(xmlDoc, xmlHarmonicsNode, "InI1", Convert.ToString(Math.Round(float.Parse(
                            nwkChkResultsPrim.HarmonicsResults[i, 3]), 1)));
                        AddAttribute(xmlDoc, xmlHarmonicsNode, "Voltage", Convert.ToString(Math.Round(float.Parse(
                            nwkChkResultsPrim.HarmonicsResults[i, 4]), 4)));
                        AddAttribute(xmlDoc, xmlHarmonicsNode, "UnU1", Convert.ToString(Math.Round(float.Parse(
                            nwkChkResultsPrim.HarmonicsResults[i, 5]), 1)));
                        AddAttribute(xmlDoc, xmlHarmonicsNode, "IEEECalcCurrent", Convert.ToString(Math.Round(float.Parse(
                            nwkChkResultsPrim.HarmonicsResults[i, 6]), 1)));
                        AddAttribute(xmlDoc, xmlHarmonicsNode, "IEEELimitCurrent", Convert.ToString(Math.Round(float.Parse(
                            nwkChkResultsPrim.HarmonicsResults[i, 7]), 1)));
                        AddAttribute(xmlDoc, xmlHarmonicsNode, "IEEECalcVoltage", Convert.ToString(Math.Round(float.Parse(
                            nwkChkResultsPrim.HarmonicsResults[i, 8]), 1)));
                        AddAttribute(xmlDoc, xmlHarmonicsNode, "IEEELimitVoltage", Convert.ToString(Math.Round(float.Parse(
                            nwkChkResultsPrim.HarmonicsResults[i, 9]), 1)));
                        AddAttribute(xmlDoc, xmlHarmonicsNode, "PrimHarmonics", Convert.ToString(Math.Round(float.Parse(
                            nwkChkResultsPrim.HarmonicsResults[i, 10]), 0)));
                    }

                    // Checking row i + 1 ends the table at the first row of zeros, after order 49.
                    if (nwkChkResultsPrim.HarmonicsResults[i + 1, 0] == "0")
                    {
                        break;
                    }
                }
            }

            // The secondary side uses the same layout, but its rows leave every IEEE attribute
            // empty.
            xmlSubResults = xmlDoc.CreateElement("THD");
            xmlHarmonicsNodeSec.AppendChild(xmlSubResults);

            xmlSubHarnnicsSec = xmlDoc.CreateElement("Table");
            xmlHarmonicsNodeSec.AppendChild(xmlSubHarnnicsSec);

            xmlResultNode = xmlDoc.CreateElement("Result");
            xmlSubResults.AppendChild(xmlResultNode);
            AddAttribute(xmlDoc, xmlResultNode, "Name", "THDCurrent");
            AddAttribute(xmlDoc, xmlResultNode, "Label", "");
            AddAttribute(xmlDoc, xmlResultNode, "Value", Convert.ToString(nwkChkResultsSec.THDCurrent));

            xmlResultNode = xmlDoc.CreateElement("Result");
            xmlSubResults.AppendChild(xmlResultNode);
            AddAttribute(xmlDoc, xmlResultNode, "Name", "THDVoltage");
            AddAttribute(xmlDoc, xmlResultNode, "Label", "");
            AddAttribute(xmlDoc, xmlResultNode, "Value", Convert.ToString(nwkChkResultsSec.THDVoltage));

            xmlResultNode = xmlDoc.CreateElement("Result");
            xmlSubResults.AppendChild(xmlResultNode);
            AddAttribute(xmlDoc, xmlResultNode, "Name", "IEEECalcCurrent");
            AddAttribute(xmlDoc, xmlResultNode, "Label", "");
            AddAttribute(xmlDoc, xmlResultNode, "Value", Convert.ToString(nwkChkResultsSec.IEEECalcCurrent));

            xmlResultNode = xmlDoc.CreateElement("Result");
            xmlSubResults.AppendChild(xmlResultNode);
            AddAttribute(xmlDoc, xmlResultNode, "Name", "IEEELimitCurrent");
            AddAttribute(xmlDoc, xmlResultNode, "Label", "");
            AddAttribute(xmlDoc, xmlResultNode, "Value", Convert.ToString(nwkChkResultsSec.IEEELimitCurrent));

            xmlResultNode = xmlDoc.CreateElement("Result");
            xmlSubResults.AppendChild(xmlResultNode);
            AddAttribute(xmlDoc, xmlResultNode, "Name", "IEEECalcVoltage");
            AddAttribute(xmlDoc, xmlResultNode, "Label", "");
            AddAttribute(xmlDoc, xmlResultNode, "Value", Convert.ToString(nwkChkResultsSec.IEEECalcVoltage));

            xmlResultNode = xmlDoc.CreateElement("Result");
            xmlSubResults.AppendChild(xmlResultNode);
            AddAttribute(xmlDoc, xmlResultNode, "Name", "IEEELimitVoltage");
            AddAttribute(xmlDoc, xmlResultNode, "Label", "");
            AddAttribute(xmlDoc, xmlResultNode, "Value", Convert.ToString(nwkChkResultsSec.IEEELimitVoltage));

            if (nwkChkResultsSec.HarmonicsResults != null)
            {
                for (i = 0; i < nwkChkResultsSec.HarmonicsResults.GetLength(0); i++)
                {
                    xmlHarmonicsNode = xmlDoc.CreateElement("Row");
                    xmlSubHarnnicsSec.AppendChild(xmlHarmonicsNode);

                    if (i == 0)
                    {
                        float a = 100F;
                        AddAttribute(xmlDoc, xmlHarmonicsNode, "n", "1");
                        AddAttribute(xmlDoc, xmlHarmonicsNode, "f", Convert.ToString(networkCheckParams.Frequency));
                        AddAttribute(xmlDoc, xmlHarmonicsNode, "Current", Convert.ToString(Math.Round(secBaseCurrent, 4)));
                        AddAttribute(xmlDoc, xmlHarmonicsNode, "InI1", a.ToString());
                        AddAttribute(xmlDoc, xmlHarmonicsNode, "Voltage", Convert.ToString(Math.Round(secVoltage, 1)));
                        AddAttribute(xmlDoc, xmlHarmonicsNode, "UnU1", a.ToString());
                        AddAttribute(xmlDoc, xmlHarmonicsNode, "IEEECalcCurrent", "");
                        AddAttribute(xmlDoc, xmlHarmonicsNode, "IEEELimitCurrent", "");
                        AddAttribute(xmlDoc, xmlHarmonicsNode, "IEEECalcVoltage", "");
                        AddAttribute(xmlDoc, xmlHarmonicsNode, "IEEELimitVoltage", "");
                        AddAttribute(xmlDoc, xmlHarmonicsNode, "PrimHarmonics", "1");
                    }
                    else
                    {
                        AddAttribute(xmlDoc, xmlHarmonicsNode, "n", nwkChkResultsSec.HarmonicsResults[i, 0]);
                        AddAttribute(xmlDoc, xmlHarmonicsNode, "f", nwkChkResultsSec.HarmonicsResults[i, 1]);
                        AddAttribute(xmlDoc, xmlHarmonicsNode, "Current", Convert.ToString(Math.Round(float.Parse(
                            nwkChkResultsSec.HarmonicsResults[i, 2]), 4)));
                        AddAttribute(xmlDoc, xmlHarmonicsNode, "InI1", Convert.ToString(Math.Round(float.Parse(
                            nwkChkResultsSec.HarmonicsResults[i, 3]), 1)));
                        AddAttribute(xmlDoc, xmlHarmonicsNode, "Voltage", Convert.ToString(Math.Round(float.Parse(
                            nwkChkResultsSec.HarmonicsResults[i, 4]), 4)));
                        AddAttribute(xmlDoc, xmlHarmonicsNode, "UnU1", Convert.ToString(Math.Round(float.Parse(
                            nwkChkResultsSec.HarmonicsResults[i, 5]), 1)));
                        AddAttribute(xmlDoc, xmlHarmonicsNode, "IEEECalcCurrent", "");
                        AddAttribute(xmlDoc, xmlHarmonicsNode, "IEEELimitCurrent", "");
                        AddAttribute(xmlDoc, xmlHarmonicsNode, "IEEECalcVoltage", "");
                        AddAttribute(xmlDoc, xmlHarmonicsNode, "IEEELimitVoltage", "");
                        AddAttribute(xmlDoc, xmlHarmonicsNode, "PrimHarmonics", Convert.ToString(Math.Round(float.Parse(
                            nwkChkResultsSec.HarmonicsResults[i, 10]), 0)));
                    }
                    if (nwkChkResultsSec.HarmonicsResults[i + 1, 0] == "0")
                    {
                        break;
                    }
                }
            }

            return xmlDoc.OuterXml;
        }

        /// <summary>
        /// Echoes the input XML with the current parameter values written back, plus the errArray
        /// messages. Each named Parameter element must exist under the root's first child, except
        /// Current and the filter-specific entries. The value is written by position to the
        /// attribute at index 2, so that attribute must hold the value.
        /// </summary>
        private string WriteXmlParams(string xmlInput)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(xmlInput);
            XmlElement root;
            XmlNode node;

            node = xmlDoc.DocumentElement.ChildNodes[0].SelectSingleNode("Parameter[@Name = 'PrimVolt']");
            node.Attributes.Item(2).Value = networkCheckParams.PrimVolt.ToString();

            node = xmlDoc.DocumentElement.ChildNodes[0].SelectSingleNode("Parameter[@Name = 'SecVolt']");
            node.Attributes.Item(2).Value = networkCheckParams.SecVolt.ToString();

            node = xmlDoc.DocumentElement.ChildNodes[0].SelectSingleNode("Parameter[@Name = 'Frequency']");
            node.Attributes.Item(2).Value = networkCheckParams.Frequency.ToString();

            node = xmlDoc.DocumentElement.ChildNodes[0].SelectSingleNode("Parameter[@Name = 'NetworkSk']");
            node.Attributes.Item(2).Value = networkCheckParams.NetworkSk.ToString();

            node = xmlDoc.DocumentElement.ChildNodes[0].SelectSingleNode("Parameter[@Name = 'TransformerSn']");
            node.Attributes.Item(2).Value = networkCheckParams.TrafoSn.ToString();

            node = xmlDoc.DocumentElement.ChildNodes[0].SelectSingleNode("Parameter[@Name = 'TransformerPk']");
            node.Attributes.Item(2).Value = networkCheckParams.TrafoPk.ToString();

            node = xmlDoc.DocumentElement.ChildNodes[0].SelectSingleNode("Parameter[@Name = 'TransformerZk']");
            node.Attributes.Item(2).Value = networkCheckParams.TrafoZk.ToString();

            node = xmlDoc.DocumentElement.ChildNodes[0].SelectSingleNode("Parameter[@Name = 'CableType']");
            node.Attributes.Item(2).Value = networkCheckParams.CableType.ToString();

            node = xmlDoc.DocumentElement.ChildNodes[0].SelectSingleNode("Parameter[@Name = 'CableQty']");
            node.Attributes.Item(2).Value = networkCheckParams.CableQty.ToString();

            node = xmlDoc.DocumentElement.ChildNodes[0].SelectSingleNode("Parameter[@Name = 'CableZ']");
            node.Attributes.Item(2).Value = networkCheckParams.CableZ.ToString();

            node = xmlDoc.DocumentElement.ChildNodes[0].SelectSingleNode("Parameter[@Name = 'CableLength']");
            node.Attributes.Item(2).Value = networkCheckParams.CableLength.ToString();

            node = xmlDoc.DocumentElement.ChildNodes[0].SelectSingleNode("Parameter[@Name = 'Pulse']");
            node.Attributes.Item(2).Value = networkCheckParams.Pulse.ToString();

            node = xmlDoc.DocumentElement.ChildNodes[0].SelectSingleNode("Parameter[@Name = 'Inductance']");
            node.Attributes.Item(2).Value = networkCheckParams.Inductance.ToString();

            node = xmlDoc.DocumentElement.ChildNodes[0].SelectSingleNode("Parameter[@Name = 'Inductance2']");
            node.Attributes.Item(2).Value = networkCheckParams.Inductance2.ToString();

            node = xmlDoc.DocumentElement.ChildNodes[0].SelectSingleNode("Parameter[@Name = 'Capacitance']");
            node.Attributes.Item(2).Value = networkCheckParams.Capacitance.ToString();

            node = xmlDoc.DocumentElement.ChildNodes[0].SelectSingleNode("Parameter[@Name = 'Voltage']");
            node.Attributes.Item(2).Value = networkCheckParams.Voltage.ToString();

            // Power is rebuilt as Voltage × Current / 1000 rounded to 4 places, which reverses
            // ReadXmlParams: 540 V and 462.96 A give 249.9984.
            node = xmlDoc.DocumentElement.ChildNodes[0].SelectSingleNode("Parameter[@Name = 'Power']");
            node.Attributes.Item(2).Value = Convert.ToString(Math.Round((networkCheckParams.Voltage *
                networkCheckParams.Current / 1000), 4));

            node = xmlDoc.DocumentElement.ChildNodes[0].SelectSingleNode("Parameter[@Name = 'Capacitance2']");
            node.Attributes.Item(2).Value = networkCheckParams.Capacitance2.ToString();

            // The filter type selects which Udc entry, and below which Pdc entry, to update. For
            // any other type, or when the entry is missing, nothing is written.
            if (UnitLoad.FilterTypeEnum == FilterType.DC_FILTER)
                node = xmlDoc.DocumentElement.ChildNodes[0].SelectSingleNode("Parameter[@Name = 'UdcDCFilter']");
            else if (UnitLoad.FilterTypeEnum == FilterType.ABBDSZ_ACFILTER)
                node = xmlDoc.DocumentElement.ChildNodes[0].SelectSingleNode("Parameter[@Name = 'UdcACFilter']");
            else if (UnitLoad.FilterTypeEnum == FilterType.ABBDSZ_ISUFILTER)
                node = xmlDoc.DocumentElement.ChildNodes[0].SelectSingleNode("Parameter[@Name = 'UdcISUFilter']");
            else
                node = null;

            if (node != null)
                node.Attributes.Item(2).Value = networkCheckParams.Voltage.ToString();

            if (UnitLoad.FilterTypeEnum == FilterType.DC_FILTER)
                node = xmlDoc.DocumentElement.ChildNodes[0].SelectSingleNode("Parameter[@Name = 'PdcDCFilter']");
            else if (UnitLoad.FilterTypeEnum == FilterType.ABBDSZ_ACFILTER)
                node = xmlDoc.DocumentElement.ChildNodes[0].SelectSingleNode("Parameter[@Name = 'PdcACFilter']");
            else if (UnitLoad.FilterTypeEnum == FilterType.ABBDSZ_ISUFILTER)
                node = xmlDoc.DocumentElement.ChildNodes[0].SelectSingleNode("Parameter[@Name = 'PdcISUFilter']");
            else
                node = null;

            // Pdc takes the same Voltage × Current / 1000 product as Power, but without rounding.
            if (node != null)
                node.Attributes.Item(2).Value = Convert.ToString(networkCheckParams.Voltage *
                networkCheckParams.Current / 1000);

            node = xmlDoc.DocumentElement.ChildNodes[0].SelectSingleNode("Parameter[@Name = 'Current']");
            if (node != null)
                node.Attributes.Item(2).Value = networkCheckParams.Current.ToString();

            // Messages are added only when row 0 holds an error, and rows are copied until the
            // first one with an empty level.
            if (errArray != null && errArray[0, 0] != "")
            {
                XmlNode xmlMessages;
                XmlNode xmlMessage;

                root = xmlDoc.DocumentElement;
                xmlMessages = xmlDoc.CreateElement("Messages");

                if (xmlMessages != null)
                {
                    root.AppendChild(xmlMessages);

                    for (int i = 0; i < errArray.GetLength(0); i++)
                    {
                        if (errArray[i, 0] == "")
                        {
                            break;
                        }
                        xmlMessage = xmlDoc.CreateElement("Message");
                        xmlMessages.AppendChild(xmlMessage);
                        AddAttribute(xmlDoc, xmlMessage, "ErrorLevel", errArray[i, 0]);
                        AddAttribute(xmlDoc, xmlMessage, "ErrorMessage", errArray[i, 1]);
                    }
                }
            }

            return xmlDoc.OuterXml;
        }

        /// <summary>
        /// SetNamedItem replaces an existing attribute of the same name, so setting one name twice
        /// keeps only the later value.
        /// </summary>
        private void AddAttribute(XmlDocument document, XmlNode node, string name, string Value)
        {
            XmlAttribute attribute;

            attribute = document.CreateAttribute(name);
            attribute.Value = Value;
            node.Attributes.SetNamedItem(attribute);
        }

        /// <summary>
        /// Builds a table with a caption row followed by one row per PowerLossGraph entry, holding
        /// the speed rounded to whole rpm and the loss in each of the five load columns. The
        /// motor's Speedpoints must have at least as many entries as PowerLossGraph, and each entry
        /// is looked up by the speed's ToString text, so 1487.6 must be stored under "1487.6" and
        /// is shown as 1488.
        /// </summary>
        internal void GetPowerLossGraph(out string[,] lossValues)
        {
            double[] Speedpoints = null;
            HashList PowerLossTable = null;
            int index = 0;
            this.Motor.GetSpeedPoints(ref Speedpoints);
            lossValues = new string[PowerLossGraph.Count + 1, 6];
            index = 0;

            lossValues[index, 0] = "speed [rpm]";
            lossValues[index, 1] = "25%";
            lossValues[index, 2] = "50%";
            lossValues[index, 3] = "75%";
            lossValues[index, 4] = "100%";
            lossValues[index, 5] = "125%";
            index++;

            for (int i = 0; i < PowerLossGraph.Count; i++)
            {

                PowerLossTable = (HashList)PowerLossGraph[Speedpoints[i].ToString()];
                lossValues[index, 0] = Convert.ToString(Math.Round(Speedpoints[i]));
                // The unboxing casts require each stored loss to be a float exactly; any other
                // boxed type throws InvalidCastException.
                lossValues[index, 1] = Convert.ToString((float)PowerLossTable["PowerLoss25"]);
                lossValues[index, 2] = Convert.ToString((float)PowerLossTable["PowerLoss50"]);
                lossValues[index, 3] = Convert.ToString((float)PowerLossTable["PowerLoss75"]);
                lossValues[index, 4] = Convert.ToString((float)PowerLossTable["PowerLoss100"]);
                lossValues[index, 5] = Convert.ToString((float)PowerLossTable["PowerLoss125"]);
                index++;
            }
        }

        /// <summary>
        /// Returns the Value of the first derating entry whose DeratingType and Product equal the
        /// two arguments, or 0 when none matches; MCSDDerating must be set before this is called.
        /// </summary>
        internal float GetMaxFrequencyForFlex(string derType, string productType)
        {
            float returnValue = 0.0F;

            foreach (Derating oDating in MCSDDerating.AllValues)
            {
                if (oDating.DeratingType.Equals(derType) && oDating.Product.Equals(productType))
                {
                    returnValue = oDating.Value;
                    break;
                }
            }

            return returnValue;
        }
    }
}
