/*
 * Sizes one supply unit for a set of inverters and builds a network harmonics report. Calculate
 * checks the inverters, turns their grouped load cycles or manual points into a 1 ms Pdc series
 * (Pdc_long) with averages and peaks, filters the catalogue by voltage and cooling tag, and
 * thermally simulates candidates in order until one passes. PrepareResults publishes that unit
 * while a background thread simulates the rest into colCalcMCMD, which GetCalcList,
 * SetSelectedUnit and the next Calculate read only after joining it. SimulateHarmonics separately
 * parses or builds XML parameters, runs CalcHarmonics on table data and returns results XML, or
 * the echoed parameters with messages on error.
 */
using System;
using System.Xml;
using System.Threading;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace DRAVEVIO.MCSize.Config
{
    internal class ConfMCMD : ConfSupply
    {
        /// <summary>
        /// Used only by CalcHarmonics, for its degree conversions; the thermal simulation uses
        /// Math.PI instead.
        /// </summary>
        const double Pi = 3.14159265359;
        /// <summary>
        /// Set from outside through ColMCMD; Calculate filters it into colDrives, and
        /// ComputeRestOfSupplyUnits falls back to it when colDrives is still null.
        /// </summary>
        private DRAVEVIO.MCSize.Globals.HashList colMCSD; // unsorted catalogue data list
        /// <summary>
        /// Every candidate ComputeTemperatureRise simulates is appended here, passing or not, first
        /// by Calculate's loop and then by the background thread; Calculate replaces it with a new
        /// list on each run, and GetCalcList turns it into rows.
        /// </summary>
        private ArrayList colCalcMCMD;  // calculated drive list
        /// <summary>
        /// The unit whose figures PrepareResults and GetUnitResult report: the first passing
        /// candidate after Calculate, or the row picked through SetSelectedUnit.
        /// </summary>
        private CalcMCMD selectedUnit;
        /// <summary>
        /// Result of SelectItems, which keeps the catalogue order of colMCSD; startIndex counts how
        /// far into it Calculate's own loop has gone.
        /// </summary>
        private DRAVEVIO.MCSize.Globals.HashList colDrives = null;// sorted catalouge data list
        /// <summary>
        /// Started by Calculate once a unit is selected. Calculate, GetCalcList and SetSelectedUnit
        /// join it before reading colCalcMCMD.
        /// </summary>
        private Thread computeSupply;// thread to calculate the rest of the units
        /// <summary>
        /// Number of colDrives entries Calculate's loop has simulated, the passing one included;
        /// the background thread starts at this index, so no entry is simulated twice. If the third
        /// entry passes, startIndex is 3 and the thread resumes with index 3.
        /// </summary>
        private int startIndex;
        /// <summary>
        /// False after Calculate and true after SetSelectedUnit; PrepareResults turns it into
        /// DimState Optimized or UnOptimized.
        /// </summary>
        private bool userSelection = false;
        /// <summary>
        /// 25 rows of error level and message, rebuilt by every CalcHarmonics call; an empty level
        /// in the first row means no error, and WriteXmlParams writes rows until the first empty
        /// level.
        /// </summary>
        private string[,] errArray;
        /// <summary>
        /// The four base values are set by CalcHarmonics: primary current, secondary current,
        /// primary voltage and corrected secondary voltage. They are the THD denominators and the
        /// first-order row of each results table.
        /// </summary>
        private float baseCurrent1;
        private float baseCurrent2;
        private float baseU1;
        private float baseU2;
        /// <summary>
        /// Filled by ReadXmlParams and read by CalcHarmonics and WriteXmlParams; when
        /// SimulateHarmonics gets empty input the default XML is not parsed, so the values left by
        /// the last parsed input are used.
        /// </summary>
        DRAVEVIO.MCSize.Globals.NetworkCheckParams networkCheckParams;
        /// <summary>
        /// Primary- and secondary-side results that CalcHarmonics writes and WriteXmlResults
        /// serialises.
        /// </summary>
        DRAVEVIO.MCSize.Globals.NetworkCheckResults nwkChkResultsPrim;
        DRAVEVIO.MCSize.Globals.NetworkCheckResults nwkChkResultsSec;


        // LSUHarmonics.dll function definitions...
        [DllImport(@"LSUHarmonics.dll", EntryPoint = "_CalLSUHarmonics@4")]
        public static extern void CalLSUHarmonics(ref HarmSimulationValues Harmon);

        /// <summary>
        /// The catalogue has to be assigned here before Calculate runs, since Calculate filters it.
        /// </summary>
        internal DRAVEVIO.MCSize.Globals.HashList ColMCMD
        {
            get { return colMCSD; }
            set { colMCSD = value; }
        }
        /// <summary>
        /// Wraps the same field as selectedUnit, so GetUnitResult's mix of the property and the
        /// field reads one value.
        /// </summary>
        internal CalcMCMD SelectedUnit
        {
            get { return selectedUnit; }
            set { selectedUnit = value; }
        }
        internal ConfMCMD()
        {
        }
        /// <summary>
        /// Returns Okay once a candidate passes; on Failure a message is pushed and, when no
        /// candidate passed, DimState becomes OutOfScope. The selected unit is ready on return, but
        /// the rest of colCalcMCMD is still being filled by the background thread.
        /// </summary>
        internal override DRAVEVIO.MCSize.Globals.ReturnType Calculate()
        {
            // The cooling letter appended below forms the tag that SelectItems looks for inside
            // each TypeDesignation.
            string funcStat = "204";
            CalcMCMD calcUnit;

            // A pass started by the previous run must finish before startIndex and colCalcMCMD are
            // reset below, or it would append to the new list.
            if (this.computeSupply != null)
                this.computeSupply.Join();

            // Cleared first so that a failed run leaves no earlier selection behind.
            selectedUnit = null;
            // check for inverters dimension
            foreach (string id in Inverters.AllKeys)
            {
                // An inverter that is OutOfScope is dimensioned again and the profile table
                // rebuilt (CalculatePdcProfiles fills PdcProfiles but not Pdc_long); one already
                // dimensioned only has its motor recalculated.
                ConfInverter unit = (ConfInverter)Inverters[id];
                if (unit.DimState == DRAVEVIO.MCSize.Globals.State.OutOfScope)
                {
                    unit.Calculate();
                    CalculatePdcProfiles();
                }
                else
                    unit.Motor.Calculate();

                // A still undimensioned inverter only stops the run when the load cycle comes from
                // the inverters; with a manual load cycle their profiles are not summed into
                // Pdc_long.
                if (unit.DimState == DRAVEVIO.MCSize.Globals.State.OutOfScope && !IsManualPdc)
                {
                    Designer.PushMessage(ID, "Inverter dimension failed");
                    return DRAVEVIO.MCSize.Globals.ReturnType.Failure;
                }
            }

            // Air cooling appends "A"; every other cooling type, cold plate included, appends "C".
            funcStat += (Requirements.Cooling == CoolingType.AirCooled) ? "A" : "C";
            // Only entries whose Voltage equals the transformer secondary voltage exactly and
            // whose type designation contains the tag are kept.
            colDrives = this.SelectItems(colMCSD, "", Transformer.Requirements.SecondaryVoltage, funcStat);
            if (colDrives == null)
            {
                Designer.PushMessage(ID, "there are no inverters with the required voltage");
                return DRAVEVIO.MCSize.Globals.ReturnType.Failure;
            }
            if (IsManualPdc)
            {
                // interploatePdc needs a start point and at least one more point to interpolate
                // towards.
                if (PdcManual.Count < 2)
                {
                    Designer.PushMessage(ID, "entered load cycle is incoorect.Please enter atleat one load cycle");
                    return DRAVEVIO.MCSize.Globals.ReturnType.Failure;
                }
                this.interploatePdc();
            }
            else
            {
                // Passing true makes addPDCOfSameGroup also build Pdc_long, the averages
                // Pdcavg_pos and Pdcavg_neg, the times TimePdcpos and TimePdcneg and the peaks
                // from the summed group profiles.
                this.addPDCOfSameGroup(true);
            }
            // startIndex and colCalcMCMD restart here; each ComputeTemperatureRise call appends
            // its unit, so failed candidates sit in the list ahead of the selected one.
            startIndex = 0;
            colCalcMCMD = new ArrayList();
            Module.Designer.RaiseStatus("tick", "max;4");
            userSelection = false;
            // Candidates are tried in catalogue order and the first that passes ends the loop; all
            // later entries are simulated only by the background pass.
            foreach (DRAVEVIO.MCSize.Data.MCSD catalogData in colDrives.AllValues)
            {
                startIndex++;
                DRAVEVIO.MCSize.Globals.ReturnType retVal = ComputeTemperatureRise(catalogData, out calcUnit);
                if (retVal == DRAVEVIO.MCSize.Globals.ReturnType.Okay)
                {
                    selectedUnit = calcUnit;
                    break;
                }
            }
            // PrepareResults runs before the thread starts; the thread never writes the
            // selectedUnit field, because ComputeTemperatureRise only fills its own out parameter.
            if (selectedUnit != null)
            {
                DimState = DRAVEVIO.MCSize.Globals.State.UnOptimized;

                PrepareResults();

                computeSupply = new Thread(new ThreadStart(ComputeRestOfSupplyUnits));
                computeSupply.Start();
                Module.Designer.RaiseStatus("tick", "max;4");
                return DRAVEVIO.MCSize.Globals.ReturnType.Okay;
            }
            else
            {
                // No thread is started, but colCalcMCMD still holds every failed candidate, which
                // GetCalcList can list.
                this.DimState = DRAVEVIO.MCSize.Globals.State.OutOfScope;
                Designer.PushMessage(ID, "Line converter dimension failed, because there is no line converter which meets the requirements");
                return DRAVEVIO.MCSize.Globals.ReturnType.Failure;
            }
        }
        /// <summary>
        /// Simulates one catalogue unit over Pdc_long in 1 ms steps, starting from steady
        /// temperatures at the average load and repeating the cycle until the heat sink settles and
        /// every limit holds. The out parameter shadows the selectedUnit field; the filled CalcMCMD
        /// is appended to colCalcMCMD whether the unit passes (Okay) or not (Failure).
        /// </summary>
        private DRAVEVIO.MCSize.Globals.ReturnType ComputeTemperatureRise(DRAVEVIO.MCSize.Data.MCSD catalogData, out CalcMCMD selectedUnit)
        {
            double I1base;
            double wm;
            double k, k_Pdavg;
            double i, iNeg, i1, ik;
            double k_freq, ct, sign;
            double PLcond = 0, PLsw = 0, PLdcond = 0, PLDsw = 0, PLtotal = 0;
            double PLLoad;
            double ALT, altitude, ambientTemp;
            double PL_th1, PL_th2, PL_th3, PL_th4;
            double Tsk, Tsk_old;
            double Ths1, Ths2, Ths3;
            double Th1_rise, Th2_rise, Th3_rise, Th4_rise;
            double Zth1, Zth2, Zdth1, Zdth2;
            double zIgbt, zDiode;
            double Time_pdc;
            double iav = 0;
            double Tcool, Tsink = 0, Tj_igbt, Tj_diode, Tjd_max;
            double I1cont = 0, Margc = 0, Marg = 99999;
            double iMax = 0, TjMax = 0, PLmax = 0, ik_rms1 = 0;
            int count, count1 = 0, count2, maxCount;
            // K_U scales the peak line voltage I1base and caps ct; K_MI divides the current for
            // positive Pdc and multiplies it for negative Pdc.
            double K_U = 1.02;
            double K_MI = 0.975;
            // Entry 0 holds the average-load inputs and each later entry the figures of one
            // simulated cycle; GetUnitResult's DebugText lays them out as rows.
            DRAVEVIO.MCSize.Globals.HashList debugValue = new DRAVEVIO.MCSize.Globals.HashList();
            DictionaryEntry firstInverter;
            PdcLoss p;

            // Assigning here fills the out parameter, not the field of the same name.
            selectedUnit = new CalcMCMD();

            // Supply line current at the average loads
            I1base = Math.Sqrt(2) * Transformer.Requirements.SecondaryVoltage * K_U;
            // Angular line frequency for the zIgbt and zDiode factors; 50 Hz gives about 314.16
            // rad/s.
            wm = 2 * Math.PI * Transformer.Requirements.Frequency;
            // The normalisation by I1base cancels below, so i = Pdcavg_pos / (√3 · U2 · K_MI) and
            // iNeg = |Pdcavg_neg| · K_MI / (√3 · U2). With U2 = 400 and averages of +100000 and
            // −100000, i ≈ 148.0 and iNeg ≈ 140.7.
            k_Pdavg = Pdcavg_neg / I1base;
            k = Pdcavg_pos / I1base;
            iNeg = Math.Abs(k_Pdavg) * I1base / (Math.Sqrt(3) * Transformer.Requirements.SecondaryVoltage) * K_MI;
            i = k * I1base / (Math.Sqrt(3) * Transformer.Requirements.SecondaryVoltage * K_MI);

            // p becomes the first debug entry and keeps the average-load inputs.
            p = new PdcLoss();
            p.Pdcavg_neg = (float)Pdcavg_neg;
            p.Pdcavg_pos = (float)Pdcavg_pos;
            p.iphase_neg = (float)iNeg;
            p.iphase_pos = (float)i;
            debugValue.Add("", p);

            // Altitude and ambient temperature are taken from the first inverter only.
            firstInverter = Inverters[0];
            altitude = ((ConfInverter)firstInverter.Value).Ambient.DriveAltitude;
            ambientTemp = ((ConfInverter)firstInverter.Value).Ambient.DriveTemperature;

            // Switch IGBT and diode losses at the average loads
            if (Pdcavg_pos > 0)
                sign = -1;
            else
                sign = 1;
            // f / (0.92 · f) is about 1.087 for any non-zero frequency, so ct ends at K_U = 1.02.
            k_freq = Transformer.Requirements.Frequency * 0.92;
            ct = Math.Min(Transformer.Requirements.Frequency / k_freq, K_U);
            // Losses at the positive average current use sign −1 when Pdcavg_pos is above zero and
            // +1 otherwise; the next call gets the losses at the negative average current with
            // sign +1. Both results arrive through the ref arguments.
            Module.ComputeIgbtDiodeLosses(catalogData, i, ct, sign, I1base, Requirements.Fsw * 1000, ref PLcond, ref PLsw, true);
            sign = 1;
            Module.ComputeIgbtDiodeLosses(catalogData, iNeg, ct, sign, I1base, Requirements.Fsw * 1000, ref PLdcond, ref PLDsw, true);
            // Select the higher power loss
            if ((PLcond + PLsw) < (PLdcond + PLDsw))
            {
                // Whichever side loses more sets the static losses, the starting temperatures and
                // the current used for the line losses.
                PLcond = PLdcond;
                PLsw = PLDsw;
                i = iNeg;
            }

            // Losses of the six switches plus line and no load losses
            PLLoad = (PLcond + PLsw) * 6;
            // Six switches plus line losses growing with i² plus the no-load loss: 100 W per
            // switch, i = 148 and PLLmax = 0.01 give 600 + 219 + PLnoload. This static figure is
            // what the unit reports as PowerLoss.
            PLLoad = PLLoad + i * i * catalogData.PLLmax + catalogData.PLnoload;

            // Altitude correction of the thermal resistances
            if (altitude > 1000 && altitude <= 4000)
                ALT = 1 + altitude * catalogData.KAlt;
            else
                ALT = 1.0;

            // Heat sink thermal network
            PL_th1 = catalogData.Rth3 * ALT;
            // PL_th1 to PL_th3 are the three heat-sink resistances multiplied by ALT, which is 1 +
            // altitude · KAlt for altitudes above 1000 up to 4000 and 1 otherwise; 2000 with KAlt
            // = 0.0001 gives 1.2.
            PL_th2 = catalogData.Rth4 * ALT;
            PL_th3 = catalogData.Rth5 * ALT;
            // PL_th4 is the unscaled sum. Tsk starts at the steady heat-sink rise for six switches
            // and is split in proportion to each scaled resistance, so with ALT = 1 the three
            // parts add up to Tsk again.
            PL_th4 = catalogData.Rth3 + catalogData.Rth4 + catalogData.Rth5;
            Tsk = (PLcond + PLsw) * PL_th4 * 6;
            Ths1 = Tsk * PL_th1 / PL_th4;
            Ths2 = Tsk * PL_th2 / PL_th4;
            Ths3 = Tsk * PL_th3 / PL_th4;

            // Junction temperature rises over the heat sink
            Th1_rise = PLcond * catalogData.Rth1;
            // Start values for the junction rises over the heat sink are steady ones from the
            // plain resistances: conduction loss through Rth1 and Rth2, switching loss through
            // Rdth1 and Rdth2.
            Th2_rise = PLcond * catalogData.Rth2;
            Th3_rise = PLsw * catalogData.Rdth1;
            Th4_rise = PLsw * catalogData.Rdth2;

            // Time_pdc is the cycle length in seconds, since every sample counts 0.001 s. The
            // outer loop runs at least 3 times, otherwise about 270 / Time_pdc times, each with up
            // to 20 cycles: a 10 s cycle gives 27 outer rounds (540 cycles at most); for a 200 s
            // cycle 1.35 truncates to 1, so 3 are used.
            Time_pdc = TimePdcneg + TimePdcpos;
            count2 = (int)(0.5 + 270 / Time_pdc);
            maxCount = Math.Max(3, count2);

            // Each factor is 1 + (π − 1) · Σ r / √(1 + (τ · wm)²) over the two time constants; it
            // falls towards 1 as τ · wm grows, and with τ = 0 and r1 + r2 = 1 it equals π.
            zIgbt = 1 + (Math.PI - 1) * (catalogData.rigbt1 / Math.Sqrt(1 + Math.Pow(catalogData.tau1 * wm, 2)) + catalogData.rigbt2 / Math.Sqrt(1 + Math.Pow(catalogData.tau2 * wm, 2)));
            zDiode = 1 + (Math.PI - 1) * (catalogData.rdiode1 / Math.Sqrt(1 + Math.Pow(catalogData.Dtau1 * wm, 2)) + catalogData.rdiode2 / Math.Sqrt(1 + Math.Pow(catalogData.Dtau2 * wm, 2)));

            // The loop's first-order lags settle towards loss times these Zth values, while the
            // start values above used the plain resistances.
            Zth1 = catalogData.Rth1 * zIgbt;
            Zth2 = catalogData.Rth2 * zIgbt;
            Zdth1 = catalogData.Rdth1 * zDiode;
            Zdth2 = catalogData.Rdth2 * zDiode;

            // Outer rounds are counted by count1 up to maxCount; count restarts at 0 for each
            // round and allows 20 cycles.
            do
            {
                count = 0;

                // Load cycle repetition loop
                do
                {
                    // Per-cycle peaks start again, but Marg is kept, so it holds the smallest
                    // margin seen over all cycles; Tsk_old is the heat-sink rise at the start of
                    // the cycle for the settling test.
                    TjMax = 0;
                    Margc = 0;
                    iMax = 0;
                    PLmax = 0;
                    Tsk_old = Tsk;
                    iav = 0;

                    // Pdc_long has two columns (time, Pdc), so Length / 2 is its number of 1 ms
                    // rows.
                    for (int j = 0; j < Pdc_long.Length / 2; j++)
                    {
                        // sign is −1 for positive Pdc, +1 for negative and 0 for zero. The
                        // normalisation cancels, giving ik = Pdc / (√3 · U2 · K_MI) for positive
                        // values and K_MI · |Pdc| / (√3 · U2) otherwise, so zero Pdc gives ik = 0.
                        i1 = Pdc_long[j, 1] / I1base; // normalized long load PDC.
                        sign = -1 * Math.Sign(Pdc_long[j, 1]);

                        if (sign == -1)
                        {
                            ik = i1 * I1base / (Math.Sqrt(3) * Transformer.Requirements.SecondaryVoltage * K_MI);
                        }
                        else
                        {
                            ik = K_MI * (Math.Abs(i1)) * I1base / (Math.Sqrt(3) * Transformer.Requirements.SecondaryVoltage);
                        }

                        // Sum of ik² · dt; divided by Time_pdc it gives the mean square current
                        // over one cycle.
                        iav += Math.Pow((ik), 2) * 0.001f; // i_rms average calculations.

                        // Losses at this step's current replace PLcond and PLsw; the static PLLoad
                        // computed earlier is not touched.
                        Module.ComputeIgbtDiodeLosses(catalogData, ik, ct, sign, I1base, Requirements.Fsw * 1000, ref PLcond, ref PLsw, true);

                        // Sum of the losses for six switches
                        PLtotal = (PLcond + PLsw) * 6;

                        // Heat sink temperature rise, 1 ms time step
                        Ths1 += (PLtotal * PL_th1 - Ths1) / catalogData.tau3 * 0.001f;
                        // Each node is a first-order lag stepped with dt = 0.001 s: T += (P · R −
                        // T) / τ · dt. With P · R = 40, T = 30 and τ = 10 one step adds 0.001.
                        // tau3, tau4 and tau5 must be non-zero.
                        Ths2 += (PLtotal * PL_th2 - Ths2) / catalogData.tau4 * 0.001f;
                        Ths3 += (PLtotal * PL_th3 - Ths3) / catalogData.tau5 * 0.001f;
                        Tsk = Ths1 + Ths2 + Ths3;

                        // IGBT and diode temperature rise over the heat sink
                        Th1_rise += (PLcond * Zth1 - Th1_rise) / catalogData.tau1 * 0.001f;
                        // Junction lags use the frequency-corrected Zth targets, with tau1 and
                        // tau2 for the IGBT and Dtau1 and Dtau2 for the diode.
                        Th2_rise += (PLcond * Zth2 - Th2_rise) / catalogData.tau2 * 0.001f;
                        Th3_rise += (PLsw * Zdth1 - Th3_rise) / catalogData.Dtau1 * 0.001f;
                        Th4_rise += (PLsw * Zdth2 - Th4_rise) / catalogData.Dtau2 * 0.001f;

                        // The rises are added to a fixed 65 for cold-plate cooling and to the
                        // drive ambient otherwise; GetUnitResult's TcoldPlate reports the same 65.
                        if (Requirements.Cooling == CoolingType.ColdPlate)
                        {
                            Tcool = 65;
                        }
                        else
                        {
                            Tcool = ambientTemp;
                        }

                        // Absolute heat-sink temperature; each junction adds its two rises to it,
                        // and the hotter of IGBT and diode is used for the limits below.
                        Tsink = Tsk + Tcool;
                        // switch junction temp maximum...
                        Tj_igbt = Th1_rise + Th2_rise + Tsink;
                        // diode junction temp maximum....
                        Tj_diode = Th3_rise + Th4_rise + Tsink;
                        Tjd_max = Math.Max(Tj_igbt, Tj_diode);

                        // Continious current calcs...
                        if (Tjd_max < catalogData.Tilow)
                        {
                            // Allowed current falls with temperature: below Tilow it is 2 · I1N,
                            // between Tilow and Tihigh it falls linearly from 2 · I1N to I1N, both
                            // capped at I1Max, and above it is I1N. Tilow 60, Tihigh 100, Tj 80,
                            // I1N 100 and I1Max 250 give 150.
                            I1cont = Math.Min(2 * catalogData.I1N, catalogData.I1Max);
                        }
                        else if (Tjd_max < catalogData.Tihigh)
                        {
                            I1cont = Math.Min((catalogData.I1N) * (1 + (catalogData.Tihigh - Tjd_max) / (catalogData.Tihigh - catalogData.Tilow)), catalogData.I1Max);
                        }
                        else
                        {
                            I1cont = catalogData.I1N;
                        }

                        // Relative margin of the allowed current over the present one: I1cont 150
                        // and ik 120 give 0.25. At zero current Margc keeps its previous value,
                        // since it is only reset at the start of a cycle.
                        if (ik != 0)
                        {
                            Margc = (I1cont - ik) / ik;
                        }

                        // Marg starts at 99999 and keeps the smallest non-zero Margc; a margin of
                        // exactly zero is not recorded.
                        if (Margc != 0 && Marg > Margc)
                        {
                            Marg = Margc;
                        }

                        // Peak current, junction temperature and total loss are tracked for the
                        // current cycle only.
                        if (iMax < ik)
                        {
                            iMax = ik;
                        }

                        if (TjMax < Tjd_max)
                        {
                            TjMax = Tjd_max;
                        }

                        if (PLmax < PLtotal)
                        {
                            PLmax = PLtotal;
                        }
                    }// for j

                    // p takes the last step's Tsink and allowed current, the smallest margin so
                    // far and this cycle's peaks (iMax goes into iphase_pos) before being added as
                    // a debug entry.
                    p.Tsink = (float)Tsink;
                    p.ithlim = (float)I1cont;
                    p.Margc = (float)Marg;
                    p.Phs = (float)PLmax;
                    p.Tjmax = (float)TjMax;
                    p.iphase_pos = (float)iMax;
                    debugValue.Add("", p);

                    // Ikrms required at average load
                    if (count == 0 && count1 == 0)
                        ik_rms1 = Math.Sqrt(iav / Time_pdc);

                    // Pass test: the heat-sink rise changed by at most 0.001 per second of cycle
                    // and at most 1 over the cycle, Marg and the last Margc are positive, iMax is
                    // below I1Max, TjMax below Tmax, and the rms current of the very first cycle
                    // (ik_rms1, fixed on that cycle) is within I1N. A 10 s cycle whose rise
                    // changed by 0.005 meets both settling limits.
                    if ((Math.Abs((Tsk_old - Tsk) / Time_pdc) <= 0.001) && (Math.Abs(Tsk_old - Tsk) <= 1) && (Marg > 0) && iMax < catalogData.I1Max && ik_rms1 <= catalogData.I1N && Margc > 0 && TjMax < catalogData.Tmax)
                    {
                        // TemperatureMargin is Marg in percent (0.25 gives 25) and TjMaxMargin is
                        // (Tmax − TjMax) / TjMax · 100 (125 and 100 give 25); PowerLoss is the
                        // static PLLoad and iContMax is the rated I1N.
                        selectedUnit.CatalogData = catalogData;
                        selectedUnit.iMax = iMax;
                        selectedUnit.iRMS = ik_rms1;
                        selectedUnit.iContMax = catalogData.I1N;
                        selectedUnit.TemperatureMargin = Marg * 100;
                        selectedUnit.PowerLoss = PLLoad;
                        selectedUnit.TjMaxMargin = (catalogData.Tmax - TjMax) / TjMax * 100;
                        selectedUnit.DebugValues = debugValue;
                        colCalcMCMD.Add(selectedUnit);
                        return DRAVEVIO.MCSize.Globals.ReturnType.Okay;
                    }

                    count++;
                } while (count < 20);

                count1++;

            } while (count1 < maxCount);

            // After every round fails, the unit is still recorded with the last cycle's figures
            // and the lowest margin seen, so GetCalcList can show it next to the others; the
            // result is Failure.
            selectedUnit.CatalogData = catalogData;
            selectedUnit.iMax = iMax;
            selectedUnit.iRMS = ik_rms1;
            selectedUnit.iContMax = catalogData.I1N;
            selectedUnit.TemperatureMargin = Marg * 100;
            selectedUnit.PowerLoss = PLLoad;
            selectedUnit.TjMaxMargin = (catalogData.Tmax - TjMax) / TjMax * 100;
            selectedUnit.DebugValues = debugValue;
            colCalcMCMD.Add(selectedUnit);
            return DRAVEVIO.MCSize.Globals.ReturnType.Failure;
        }
        /// <summary>
        /// Answers one named result as a string grid, mostly a single cell; an unknown name gives
        /// NotFound and any exception, such as a read through a null SelectedUnit, gives Failure.
        /// </summary>
        internal override DRAVEVIO.MCSize.Globals.ReturnType GetUnitResult(string resName, out string[,] resValues)
        {
            resValues = null;
            string[,] tmp = null;

            try
            {
                switch (resName)
                {
                    // States other than the three checked leave the cell null.
                    case "DimState":
                        resValues = new string[1, 1];
                        if (this.DimState == DRAVEVIO.MCSize.Globals.State.OutOfScope)
                            resValues[0, 0] = DRAVEVIO.MCSize.Globals.State.OutOfScope.ToString();
                        else if (this.DimState == DRAVEVIO.MCSize.Globals.State.UnOptimized)
                            resValues[0, 0] = DRAVEVIO.MCSize.Globals.State.UnOptimized.ToString();
                        else if (this.DimState == DRAVEVIO.MCSize.Globals.State.Optimized)
                            resValues[0, 0] = DRAVEVIO.MCSize.Globals.State.Optimized.ToString();
                        break;

                    case "TypeDesignation":
                        resValues = new string[1, 1];
                        resValues[0, 0] = this.SelectedUnit.CatalogData.TypeDesignation;
                        break;
                    case "Voltage":
                        resValues = new string[1, 1];
                        resValues[0, 0] = Convert.ToString(this.SelectedUnit.CatalogData.Voltage);
                        break;
                    case "Pn":
                        resValues = new string[1, 1];
                        resValues[0, 0] = Convert.ToString(this.SelectedUnit.CatalogData.PdcN);
                        break;
                    case "Inn":
                        resValues = new string[1, 1];
                        resValues[0, 0] = Convert.ToString(this.SelectedUnit.CatalogData.I1N);
                        break;
                    case "Icont":
                        resValues = new string[1, 1];
                        resValues[0, 0] = this.SelectedUnit.iContMax.ToString();
                        break;
                    case "Ipeak":
                        resValues = new string[1, 1];
                        resValues[0, 0] = Convert.ToString(this.SelectedUnit.CatalogData.I1Max);
                        break;
                    case "FrameType":
                        resValues = new string[1, 1];
                        resValues[0, 0] = this.SelectedUnit.CatalogData.FrameType;
                        break;
                    case "defIPClass":
                        resValues = new string[1, 1];
                        resValues[0, 0] = this.SelectedUnit.CatalogData.DefaultIP;
                        break;
                    case "SwFre":
                        resValues = new string[1, 1];
                        // The catalogue Fsw is shown divided by 1000, the inverse of the factor
                        // applied to Requirements.Fsw in the loss calls.
                        resValues[0, 0] = Convert.ToString(this.SelectedUnit.CatalogData.Fsw / 1000f);
                        break;
                    case "InuFamily":
                        resValues = new string[1, 1];
                        resValues[0, 0] = this.SelectedUnit.CatalogData.InuFamily;
                        break;
                    case "Filter":
                        resValues = new string[1, 1];
                        resValues[0, 0] = selectedUnit.CatalogData.LineFilter;
                        break;
                    case "Temperature":
                        resValues = new string[1, 1];
                        // Rounded percent from ComputeTemperatureRise; TjMargin below works the
                        // same way with TjMaxMargin.
                        resValues[0, 0] = Math.Round(this.SelectedUnit.TemperatureMargin).ToString();
                        break;
                    case "TjMargin":
                        resValues = new string[1, 1];
                        resValues[0, 0] = Math.Round(this.SelectedUnit.TjMaxMargin).ToString();
                        break;
                    case "TcoldPlate":
                        resValues = new string[1, 1];
                        // Fixed, matching the coolant temperature ComputeTemperatureRise uses for
                        // cold-plate cooling.
                        resValues[0, 0] = "65";
                        break;
                    // These entries read Results; PrepareResults fills the Icont and Imax entries
                    // and the drive loss for the selected unit.
                    case "Irms":
                        resValues = new string[1, 1];
                        resValues[0, 0] = Math.Round((double)this.Results.Irms, 3).ToString();
                        break;
                    case "Immax":
                        resValues = new string[1, 1];
                        resValues[0, 0] = this.Results.Immax.ToString();
                        break;
                    case "ReqImax":
                        resValues = new string[1, 1];
                        resValues[0, 0] = Math.Round((double)this.Results.ReqImax, 3).ToString();
                        break;
                    case "ResImax":
                        resValues = new string[1, 1];
                        resValues[0, 0] = this.Results.ResImax.ToString();
                        break;
                    case "MargImax":
                        resValues = new string[1, 1];
                        resValues[0, 0] = Math.Round((double)this.Results.MargImax).ToString();
                        break;
                    case "ReqIcont":
                        resValues = new string[1, 1];
                        resValues[0, 0] = Math.Round((double)this.Results.ReqIcont, 3).ToString();
                        break;
                    case "ResIcont":
                        resValues = new string[1, 1];
                        resValues[0, 0] = this.Results.ResIcont.ToString();
                        break;
                    case "MargIcont":
                        resValues = new string[1, 1];
                        resValues[0, 0] = Math.Round((double)this.Results.MargIcont).ToString();
                        break;
                    case "ReqPmax":
                        resValues = new string[1, 1];
                        resValues[0, 0] = Math.Round((double)this.Results.ReqPmax, 3).ToString();
                        break;
                    case "ResPmax":
                        resValues = new string[1, 1];
                        resValues[0, 0] = this.Results.ResPmax.ToString();
                        break;
                    case "MargPmax":
                        resValues = new string[1, 1];
                        resValues[0, 0] = Math.Round((double)this.Results.MargPmax).ToString();
                        break;
                    case "ReqPmin":
                        resValues = new string[1, 1];
                        resValues[0, 0] = Math.Round((double)this.Results.ReqPmin, 3).ToString();
                        break;
                    case "ResPmin":
                        resValues = new string[1, 1];
                        resValues[0, 0] = this.Results.ResPmax.ToString();
                        break;
                    case "MargPmin":
                        resValues = new string[1, 1];
                        resValues[0, 0] = Math.Round((double)this.Results.MargPmin).ToString();
                        break;
                    case "DriveLosses":
                        resValues = new string[1, 1];
                        // PrepareResults stores the static loss; it is shown divided by 1000 and
                        // rounded to two decimals, so 1234.5 becomes 1.23.
                        resValues[0, 0] = Math.Round((double)(Results.DrivePLAtRmsSpeed / 1000), 2).ToString();
                        break;
                    case "CycleTime":
                        resValues = new string[1, 1];
                        // TotalCycleTime is the longest group cycle, or the last manual point's
                        // time.
                        resValues[0, 0] = Math.Round(TotalCycleTime).ToString();
                        break;
                    // One row per debug entry with eight columns: row 0 holds the average-load
                    // inputs, every further row one simulated cycle of the selected unit. For an
                    // OutOfScope state the grid stays null.
                    case "DebugText":
                        if (this.DimState == DRAVEVIO.MCSize.Globals.State.OutOfScope)
                            break;

                        if (selectedUnit != null)
                        {
                            char d = '\t';
                            resValues = new string[selectedUnit.DebugValues.Count + 1, 8];

                          DictionaryEntry dt=   selectedUnit.DebugValues[0];

                            var p = (PdcLoss)dt.Value;
                            resValues[0, 0] = "Input data";
                            resValues[0, 1] = "Pdcavg_neg" + d + p.Pdcavg_neg;
                            resValues[0, 2] = "Pdcavg_pos" + d + p.Pdcavg_pos;
                            resValues[0, 3] = "iphase_neg" + d + p.iphase_neg;
                            resValues[0, 4] = "iphase_pos" + d + p.iphase_pos;
                            resValues[0, 5] = "               ";
                            for (int i = 1; i < selectedUnit.DebugValues.Count; i++)
                            {
                              DictionaryEntry dt1=  selectedUnit.DebugValues[i];

                                var p1 = (PdcLoss)dt1.Value;
                                resValues[i, 0] = "Some calculated results \r\n";
                                resValues[i, 1] = "Phs" + d + d + p1.Phs;
                                resValues[i, 2] = "Iphase Max" + d + p1.iphase_pos;
                                resValues[i, 3] = "ILimit" + d + d + p1.ithlim;
                                resValues[i, 4] = "Margc" + d + d + p1.Margc;
                                resValues[i, 5] = "Tsink" + d + d + p1.Tsink;
                                resValues[i, 6] = "TjMax" + d + d + p1.Tjmax;
                                resValues[i, 7] = "*********************************************";
                            }
                        }
                        break;
                    // The empty name returns the whole result table: the designer supplies a
                    // template whose first column names each result, this method is called again
                    // for each name, and the answer lands in column 4 beside the template's four
                    // columns. Rows whose name is not answered Okay stay null, and a null answer
                    // becomes "0".
                    case "":
                        if (this.DimState == DRAVEVIO.MCSize.Globals.State.OutOfScope)
                            break;
                        string[,] result = null;
                        string evaluatePower;
                        Hashtable row;

                        // call the Results session
                        if (this.Requirements.Cooling != CoolingType.AirCooled)
                            evaluatePower = "1";
                        else
                            evaluatePower = "0";
                        row = new Hashtable();
                        // The third argument is "1" for any cooling other than air and "0" for
                        // air; the template comes back under the empty key of row.
                        Module.Designer.QueryParameter("Results", DRAVEVIO.MCSize.Globals.NodeType.Data, evaluatePower, row);
                        result = (string[,])row[""];

                        // call child sections
                        // and merge the results
                        resValues = new string[result.GetLength(0), 5];
                        for (int i = 0; i < result.GetLength(0); i++)
                        {
                            if (this.GetUnitResult(result[i, 0], out tmp) == DRAVEVIO.MCSize.Globals.ReturnType.Okay)
                            {
                                if (tmp == null)
                                {
                                    tmp = new string[1, 1];
                                    tmp[0, 0] = "0";
                                }
                                resValues[i, 0] = result[i, 0];
                                resValues[i, 1] = result[i, 1];
                                resValues[i, 2] = result[i, 2];
                                resValues[i, 3] = result[i, 3];
                                resValues[i, 4] = tmp[0, 0];
                            }
                        }
                        result = null;
                        break;
                    // The table addPDCOfSameGroup builds: per group a cycle-length row, one row
                    // per cycle and a Total row.
                    case "LoadProfile":
                        resValues = this.PdcProfiles;
                        break;
                    // Project ids of every cycle, group by group in pdcGroups order.
                    case "IDs":
                        ArrayList ids = new ArrayList();
                        for (int i = 0; i < this.pdcGroups.Count; i++)
                        {
                            DictionaryEntry entry = this.pdcGroups[i];
                            ArrayList cycles = (ArrayList)entry.Value;
                            for (int j = 0; j < cycles.Count; j++)
                            {
                                ids.Add(((PdcCycle)cycles[j]).projId);
                            }
                        }

                        resValues = new string[ids.Count, 1];
                        for (int i = 0; i < ids.Count; i++)
                        {
                            resValues[i, 0] = ids[i].ToString();
                        }
                        break;
                    // PdcMax and PdcMin were already divided by 1000 when the load cycle was
                    // built; here they are rounded to whole numbers.
                    case "PdcMax":
                        resValues = new string[1, 1];
                        resValues[0, 0] = Module.ConvDecimals(PdcMax, 0).ToString();
                        break;
                    case "PdcMin":
                        resValues = new string[1, 1];
                        resValues[0, 0] = Module.ConvDecimals(PdcMin, 0).ToString();
                        break;
                    default:
                        return DRAVEVIO.MCSize.Globals.ReturnType.NotFound;
                }
                return DRAVEVIO.MCSize.Globals.ReturnType.Okay;
            }
            catch
            {
                return DRAVEVIO.MCSize.Globals.ReturnType.Failure;
            }
        }
        /// <summary>
        /// Only "PdcLongGraph" is answered, with the graph list PrepareResults built; any other
        /// name returns Failure with an empty list.
        /// </summary>
        internal override DRAVEVIO.MCSize.Globals.ReturnType GetUnitResult(string resName, out DRAVEVIO.MCSize.Globals.HashList resValues)
        {
            resValues = null;
            resValues = new DRAVEVIO.MCSize.Globals.HashList();
            if (resName.Equals("PdcLongGraph"))
            {
                resValues = this.Results.InverterGraph;
                return DRAVEVIO.MCSize.Globals.ReturnType.Okay;
            }
            else
                return DRAVEVIO.MCSize.Globals.ReturnType.Failure;

        }
        internal override DRAVEVIO.MCSize.Globals.ReturnType GetCalcDef(out string[,] calcDef)
        {
            return Module.GetCalcDef(out calcDef, false);
        }
        /// <summary>
        /// Ensures a calculation exists, waits for the background pass, then returns one row per
        /// simulated candidate in simulation order with nine columns: index, offset from the
        /// selected row, type, PdcN, I1N, rms margin, I1Max, peak margin and temperature margin.
        /// </summary>
        internal override DRAVEVIO.MCSize.Globals.ReturnType GetCalcList(out string[,] calcList)
        {
            int selectedIndex = 0;
            calcList = null;
            int i = 0;
            int j = 0;
            CalcMCMD unit = null;

            // Its return value is ignored; a failed Calculate still leaves the rejected candidates
            // in colCalcMCMD.
            if (this.DimState == DRAVEVIO.MCSize.Globals.State.OutOfScope)
            {
                this.Calculate();
            }

            // Rows are only complete after the background pass has finished.
            if (this.computeSupply != null)
                this.computeSupply.Join();

            Module.Designer.RaiseStatus("tick", "max;4");

            // Every cell starts empty before the rows are filled.
            calcList = new string[this.colCalcMCMD.Count, 9]; ;
            for (i = 0; i < calcList.GetLength(0); i++)
            {
                for (j = 0; j < calcList.GetLength(1); j++)
                {
                    calcList[i, j] = string.Empty;
                }
            }

            Module.Designer.RaiseStatus("tick", "max;4");

            // find the selected unit index...
            if (selectedUnit != null)
            {
                // The selected row is found by type designation; if nothing matches, selectedIndex
                // ends at Count, and with no selection it stays 0. With the third row selected,
                // column 1 reads −2, −1, 0, 1 and so on.
                for (; selectedIndex < this.colCalcMCMD.Count; selectedIndex++)
                {
                    if (((CalcMCMD)this.colCalcMCMD[selectedIndex]).CatalogData.TypeDesignation.Equals(this.selectedUnit.CatalogData.TypeDesignation))
                    {
                        break;
                    }
                }
            }
            Module.Designer.RaiseStatus("tick", "max;4");

            for (i = 0; i < colCalcMCMD.Count; i++)
            {
                unit = (CalcMCMD)colCalcMCMD[i];

                calcList[i, 0] = i.ToString();
                // Offset of this row from the selected one.
                calcList[i, 1] = (i - selectedIndex).ToString();
                calcList[i, 2] = unit.CatalogData.TypeDesignation;
                calcList[i, 3] = unit.CatalogData.PdcN.ToString();
                calcList[i, 4] = unit.CatalogData.I1N.ToString();
                // Percent by which I1N exceeds the required rms current: iContMax 200 and iRMS 160
                // give 25 %; a zero rms current shows "0".
                if (unit.iRMS > 0)
                    calcList[i, 5] = Math.Round((unit.iContMax / unit.iRMS - 1) * 100).ToString() + " %";
                else
                    calcList[i, 5] = "0";

                calcList[i, 6] = unit.CatalogData.I1Max.ToString();
                // The same for the peak: I1Max 300 and iMax 250 give 20 %.
                if (unit.iMax > 0)
                    calcList[i, 7] = Math.Round((unit.CatalogData.I1Max / unit.iMax - 1) * 100).ToString() + " %";
                else
                    calcList[i, 7] = "0";

                // Marg · 100 from the simulation, rounded.
                calcList[i, 8] = Math.Round(unit.TemperatureMargin).ToString() + " %";
            }

            return DRAVEVIO.MCSize.Globals.ReturnType.Okay;
        }
        /// <summary>
        /// The first cell is the row index from GetCalcList's column 0; int.Parse throws on text
        /// that is not a whole number. An index with no matching row keeps the previous selection,
        /// and the results are still rebuilt with the state set to Optimized.
        /// </summary>
        internal override DRAVEVIO.MCSize.Globals.ReturnType SetSelectedUnit(string[,] selectedIndex)
        {
            int index = -1;
            int i = 0;

            if (selectedIndex == null)
            {
                Designer.PushMessage(this.ID, "Error in loading the Selected Motor");
                return DRAVEVIO.MCSize.Globals.ReturnType.Failure;
            }

            index = int.Parse(selectedIndex[0, 0]);
            // The list may still be growing until the background pass ends.
            if (this.computeSupply != null)
                this.computeSupply.Join();
            i = 0;
            foreach (CalcMCMD unit in this.colCalcMCMD)
            {
                if (i == index)
                {
                    this.selectedUnit = unit;
                    break;
                }
                i++;
            }

            // Marks the choice as the user's, which PrepareResults turns into Optimized.
            this.userSelection = true;
            this.PrepareResults();
            return DRAVEVIO.MCSize.Globals.ReturnType.Okay;
        }
        /// <summary>
        /// Copies the selected unit's required and rated currents and its loss into Results, sets
        /// DimState, and builds PdcLongGraph, a thinned copy of the load cycle divided by 1000 for
        /// plotting.
        /// </summary>
        private void PrepareResults()
        {
            PdcLongGraph.Clear();
            int m, n;
            DRAVEVIO.MCSize.Globals.FloatPoint point, lastPoint;
            bool raising = true;
            bool equalLevel = false;

            this.Results.ReqIcont = (float)this.selectedUnit.iRMS;
            this.Results.ResIcont = (float)this.selectedUnit.iContMax;
            // Margin in percent: rated 200 over required 160 gives 25; the division is skipped
            // when the required current is zero.
            if (this.Results.ReqIcont != 0)
            {
                this.Results.MargIcont = (Results.ResIcont - Results.ReqIcont) / Results.ReqIcont * 100;
                this.Results.MargIcont = DRAVEVIO.MCSize.Globals.Utility.RoundDecimals(this.Results.MargIcont);
            }

            // Peak margin is built the same way from iMax and I1Max.
            this.Results.ReqImax = (float)this.selectedUnit.iMax;
            this.Results.ResImax = selectedUnit.CatalogData.I1Max;
            this.Results.MargImax = (Results.ResImax - Results.ReqImax) / Results.ReqImax * 100;
            this.Results.MargImax = DRAVEVIO.MCSize.Globals.Utility.RoundDecimals(this.Results.MargImax);

            // The static loss from ComputeTemperatureRise, which GetUnitResult shows divided by
            // 1000.
            this.Results.DrivePLAtRmsSpeed = (float)this.selectedUnit.PowerLoss;

            if (this.userSelection)
                this.DimState = DRAVEVIO.MCSize.Globals.State.Optimized;
            else
                this.DimState = DRAVEVIO.MCSize.Globals.State.UnOptimized;

            // A new graph list on each call, holding the cleared and refilled PdcLongGraph under
            // "PdcLongGraph".
            Results.InverterGraph = new DRAVEVIO.MCSize.Globals.HashList();

            if (!IsManualPdc)
            {
                // Keeps the first sample, each turning point where the curve changes between
                // rising and falling, the earlier sample of equal neighbours, and every m-th
                // sample with non-zero time. m is a hundredth of the row count, so 10001 rows give
                // m = 100 and about 100 regular points.
                m = Pdc_long.GetLength(0) / 100;
                point = new DRAVEVIO.MCSize.Globals.FloatPoint();
                point.X = (float)Pdc_long[0, 0];
                point.Y = (float)Pdc_long[0, 1] / 1000;

                PdcLongGraph.Add(point);

                // The direction flag starts as falling when the first value is negative.
                if (point.Y < 0)
                    raising = false;

                lastPoint = new DRAVEVIO.MCSize.Globals.FloatPoint();
                lastPoint.X = point.X;
                lastPoint.Y = point.Y;
                for (n = 1; n < Pdc_long.GetLength(0); n++)
                {
                    point.X = (float)Pdc_long[n, 0];
                    point.Y = (float)Pdc_long[n, 1] / 1000;
                    // Two equal values in a row: the earlier one is added once, guarded by
                    // equalLevel.
                    if (lastPoint.Y == point.Y)
                    {
                        if (!equalLevel)
                        {
                            PdcLongGraph.Add(lastPoint);
                            equalLevel = true;
                        }
                    }
                    else if (lastPoint.Y > point.Y)
                    {
                        // A fall after a rise makes lastPoint a peak, so it is kept.
                        if (raising)
                        {
                            PdcLongGraph.Add(lastPoint);
                        }
                        raising = false;
                    }
                    else
                    {
                        // A rise after a fall makes lastPoint a valley, so it is kept.
                        if (!raising)
                        {
                            PdcLongGraph.Add(lastPoint);
                        }
                        raising = true;
                    }

                    // Regular samples between the turning points.
                    if ((n % m == 0) && (point.X != 0))
                    {
                        PdcLongGraph.Add(point);
                    }
                    // reset last value...
                    lastPoint = point;

                }// for
            }
            else
            {
                // Manual points are plotted as entered, with Y divided by 1000.
                for (n = 0; n < PdcManual.Count; n++)
                {
                    point = (DRAVEVIO.MCSize.Globals.FloatPoint)PdcManual[n];
                    point.Y = point.Y / 1000;
                    PdcLongGraph.Add(point);
                }
            }
            Results.InverterGraph.Add("PdcLongGraph", PdcLongGraph);
        }
        /// <summary>
        /// Calculates PDC profiles of Groups associated to DC PDC.
        /// </summary>
        private void addPDCOfSameGroup(bool isInvCalculated)
        {
            ArrayList cycles;
            double[,] data;
            DictionaryEntry pairs;
            string invKey;
            ConfMCSD unit;
            int points=0;
            double[,] Pdc_sum = null;
            float pdcMax;
            int i, x, j, k, n, n1, z;
            float t;
            float temp;
            float epsilon=0;
            int SumGroup;
            int index = 0;
            bool pdcValuesValidity = true;
            double Pdcmax= 0;
            double Pdcmin = 0;
            // PdcProfiles, SummedPdcGroups and, when isInvCalculated is true, Pdc_long with its
            // averages and peaks are all rebuilt here.
            this.SummedPdcGroups.Clear();


            // Each group takes a cycle-length row, one row per cycle and a Total row, so groups of
            // 3 and 1 cycles need 2 · 2 + 4 = 8 rows.
            SumGroup = pdcGroups.Count * 2;
            for (k = 0; k < pdcGroups.Count; k++)
            {
                pairs = pdcGroups[k];
                cycles = (ArrayList)pairs.Value;
                SumGroup += cycles.Count;
            }
            this.PdcProfiles = new string[SumGroup, 4];

            for (i = 0; i < pdcGroups.Count; i++)
            {
                Pdc_sum = null;
                pdcValuesValidity = true;
                pairs = pdcGroups[i];
                cycles = (ArrayList)pairs.Value;
                // A group's key is its cycle length in seconds; epsilon ends as the longest one,
                // which later picks the base of Pdc_long.
                invKey = ((PdcCycle)cycles[0]).InvID;
                pdcMax = float.Parse((string)pairs.Key);
                if (epsilon < pdcMax)
                    epsilon = pdcMax;

                // The group's first cycle gives the base sum; its row shows unit name, phase
                // shift, Pdcmax and PdcminBraking.
                unit = (ConfMCSD)Inverters[invKey];
                PdcProfiles[index, 0] = pdcMax.ToString() + " [s]";
                PdcProfiles[index, 1] = string.Empty;
                PdcProfiles[index, 2] = string.Empty;
                PdcProfiles[index, 3] = string.Empty;
                index++;
                PdcProfiles[index, 0] = unit.Requirements.UnitName;
                PdcProfiles[index, 1] = ((PdcCycle)cycles[0]).PhaseShift.ToString();
                // Only an inverter in state UnOptimized or Optimized contributes Pdc values;
                // otherwise the group's Total shows zeros.
                if (unit.DimState == DRAVEVIO.MCSize.Globals.State.UnOptimized || unit.DimState == DRAVEVIO.MCSize.Globals.State.Optimized)
                {
                    PdcProfiles[index, 2] = Module.ConvDecimals(unit.SelectedUnit.Pdcmax, 0).ToString();
                    PdcProfiles[index, 3] = Module.ConvDecimals(unit.SelectedUnit.PdcminBraking, 0).ToString();
                    Pdc_sum = unit.SelectedUnit.PdcValues;
                    points = unit.SelectedUnit.PdcValues.GetLength(0);
                    // Array.Copy into a new array, so the quantity scaling and the sums below
                    // leave the inverter's own PdcValues unchanged.
                    var Pdc_sum1 = new double[points,2];
                    Array.Copy(Pdc_sum, Pdc_sum1, points * 2);
                    Pdc_sum = Pdc_sum1;
                    if (unit.Requirements.Quantity != 1)
                    {
                        for (x = 0; x < points; x++)
                            Pdc_sum[x, 1] *= unit.Requirements.Quantity;
                    }
                }
                else
                {
                    pdcValuesValidity = false;
                    PdcProfiles[index, 2] = "0";
                    PdcProfiles[index, 3] = "0";
                }
                // Every further cycle of the group is added to the base with its phase shift.
                for (j = 1; j < cycles.Count; j++)
                {
                    invKey = ((PdcCycle)cycles[j]).InvID;
                    temp = ((PdcCycle)cycles[j]).PhaseShift;
                    t = float.Parse(temp.ToString());
                    index++;
                    PdcProfiles[index, 0] = unit.Requirements.UnitName;
                    PdcProfiles[index, 1] = DRAVEVIO.MCSize.Globals.Utility.RoundDecimals(t).ToString();

                    unit = (ConfMCSD)Inverters[invKey];
                    if (unit.DimState == DRAVEVIO.MCSize.Globals.State.UnOptimized || unit.DimState == DRAVEVIO.MCSize.Globals.State.Optimized)
                    {
                        PdcProfiles[index, 2] = Module.ConvDecimals(unit.SelectedUnit.Pdcmax, 0).ToString();
                        PdcProfiles[index, 3] = Module.ConvDecimals(unit.SelectedUnit.PdcminBraking, 0).ToString();
                        // The phase shift is wrapped into one cycle: 12.5 s in a 5 s cycle becomes
                        // 2.5 s.
                        if (t >= pdcMax)
                            while (t >= pdcMax)
                                t -= pdcMax;
                        if (Pdc_sum != null)
                        {
                            // The search starts near sample t · 1000 − 5 of the 1 ms series and
                            // moves forward to the first sample at or after t, or back to the last
                            // at or before t; 2.5 s starts at 2495 and stops at 2500 when sample
                            // times are index · 0.001. A start at or below zero becomes −1, so the
                            // cycle is added unshifted.
                            z = int.Parse(DRAVEVIO.MCSize.Globals.Utility.RoundDecimals(t * 1000).ToString()) - 5;
                            if (z > 0)
                            {
                                if (unit.SelectedUnit.PdcValues[z, 0] < t)
                                {

                                    while (unit.SelectedUnit.PdcValues[z, 0] < t)
                                    {
                                        z += 1;
                                        if (unit.SelectedUnit.PdcValues[z, 0] >= t) break;
                                        if (z >= unit.SelectedUnit.PdcValues.GetLength(0)) break;
                                    }
                                }
                                else if (unit.SelectedUnit.PdcValues[z, 0] > t)
                                {
                                    while (unit.SelectedUnit.PdcValues[z, 0] > t)
                                    {
                                        z -= 1;
                                        if (unit.SelectedUnit.PdcValues[z, 0] <= t) break;
                                        if (z <= 0) break;
                                    }
                                }
                            }
                            else
                            {
                                z = -1;
                            }
                            // Adds the cycle rotated by the shift: samples z + 1 to the end go to
                            // the start of the sum and samples 0 to z follow. With 5000 points and
                            // z = 2500, samples 2501 to 4999 fill 0 to 2498 and samples 0 to 2500
                            // fill 2499 to 4999. Each value is scaled by the quantity, over the
                            // base cycle's length.
                            n1 = 0;

                            for (n = z + 1; n < points; n++)
                            {
                                Pdc_sum[n1, 1] += unit.SelectedUnit.PdcValues[n, 1] * unit.Requirements.Quantity;
                                n1 += 1;
                            }

                            for (n = 0; n <= z; n++)
                            {
                                Pdc_sum[n1, 1] += unit.SelectedUnit.PdcValues[n, 1] * unit.Requirements.Quantity;
                                n1 += 1;
                            }
                        }
                    }
                    else
                    {
                        pdcValuesValidity = false;
                        PdcProfiles[index, 2] = "0";
                        PdcProfiles[index, 3] = "0";
                    }
                }
                index++;
                PdcProfiles[index, 0] = string.Empty;
                PdcProfiles[index, 1] = "Total";
                // Total row: the highest summed value and the most negative one, each divided by
                // 1000.
                if (pdcValuesValidity)
                {
                    for (n = 0; n < Pdc_sum.GetLength(0); n++)
                    {
                        if (Pdcmax < Pdc_sum[n, 1])
                        {
                            Pdcmax = Pdc_sum[n, 1];
                        }
                        if (Pdc_sum[n, 1] < 0)
                        {
                            if (Math.Abs(Pdcmin) < Math.Abs(Pdc_sum[n, 1]))
                            {
                                Pdcmin = Pdc_sum[n, 1];
                            }
                        }
                    }
                    Pdcmax=Pdcmax / 1000;
                    Pdcmin = Pdcmin / 1000;
                    PdcProfiles[index, 2] = Module.ConvDecimals((float)Pdcmax, 0).ToString();
                    PdcProfiles[index, 3] = Module.ConvDecimals((float)Pdcmin, 0).ToString();
                }
                else
                {
                    PdcProfiles[index, 2] = "0";
                    PdcProfiles[index, 3] = "0";
                }
                index++;
                // The group's sum is stored under its cycle length; it stays null when its first
                // inverter had no Pdc values.
                this.SummedPdcGroups.Add(pdcMax.ToString(), Pdc_sum);
            }
            // Only Calculate passes true; CalculatePdcProfiles stops after the table.
            if (isInvCalculated)
            {
                // The longest group's sum is the base of Pdc_long; every other group is tiled over
                // it.
                Pdc_long = (double[,])this.SummedPdcGroups[epsilon.ToString()];

                for (i = 0; i < this.SummedPdcGroups.Count; i++)
                {
                    x = 0;
                    pairs = SummedPdcGroups[i];
                    // Another group is added from the start and then repeated until the base is
                    // covered: with 10000 base rows and 3000 group rows it lands at 0, 3000 and
                    // 6000, and its first 1000 samples fill rows 9000 to 9999.
                    if (!((string)pairs.Key).Equals(epsilon.ToString()))
                    {
                        data = (double[,])pairs.Value;
                        for (x = 0; x < data.Length / 2; x++)
                        {
                            Pdc_long[x, 1] += data[x, 1];
                        }
                        n = 0;
                        do
                        {
                            if (n == data.Length / 2)
                                n = 0;
                            k = x;
                            n = 0;
                            while (n < Pdc_long.Length / 2 - k && n < (data.Length / 2))
                            {
                                Pdc_long[x, 1] += data[n, 1];
                                n += 1;
                                x += 1;
                            }
                        } while (Pdc_long.Length / 2 > x);
                    }
                }

                // final calcs
                Pdcavg_pos = 0;
                // Zero and positive samples form the positive side, negative ones the other; each
                // sample adds 0.001 s, so time · 1000 is the sample count and each average is sum
                // over count. 4000 samples summing to 4·10^8 give TimePdcpos 4 and an average of
                // 100000. Peak values and their times are tracked too.
                Pdcavg_neg = 0;
                TimePdcpos = 0;
                TimePdcneg = 0;
                for (x = 0; x < Pdc_long.Length / 2; x++)
                {
                    if (Pdc_long[x, 1] >= 0)
                    {
                        Pdcavg_pos += Pdc_long[x, 1];
                        TimePdcpos += 0.001f;
                        if (PdcMax < Pdc_long[x, 1])
                        {
                            PdcMax = Pdc_long[x, 1];
                            PdcMaxTime = Pdc_long[x, 0];
                        }
                    }
                    else
                    {
                        Pdcavg_neg += Pdc_long[x, 1];
                        TimePdcneg += 0.001f;
                        if (Math.Abs(PdcMin) < Math.Abs(Pdc_long[x, 1]))
                        {
                            PdcMin = Pdc_long[x, 1];
                            PdcMinTime = Pdc_long[x, 0];
                        }
                    }
                }
                // The cycle length is the longest group's.
                TotalCycleTime = epsilon;
                if (TimePdcpos > 0)
                    Pdcavg_pos = Pdcavg_pos / (TimePdcpos * 1000);
                if (TimePdcneg > 0)
                    Pdcavg_neg = Pdcavg_neg / (TimePdcneg * 1000);
                // Peaks are stored divided by 1000; the averages are not.
                PdcMax = PdcMax / 1000;
                PdcMin = PdcMin / 1000;
            }
        }
        /// <summary>
        /// PDC profiles interpolation....
        /// </summary>
        private void interploatePdc()
        {
            DRAVEVIO.MCSize.Globals.FloatPoint pt1;
            int points = 0;
            int i, k;
            float t = 0;
            // Averages, times and peaks restart from zero before the series is built.
            Pdcavg_pos = 0;
            Pdcavg_neg = 0;
            TimePdcpos = 0;
            TimePdcneg = 0;
            PdcMax = 0;
            PdcMin = 0;

            pt1 = (DRAVEVIO.MCSize.Globals.FloatPoint)PdcManual[PdcManual.Count - 1];
            // The last manual point sets the length, X · 1000 + 5 rows, so points are taken to be
            // in ascending time: a last X of 2.0 gives 2005 rows.
            Pdc_long = new double[((int)(pt1.X * 1000)) + 5, 2];
            pt1 = (DRAVEVIO.MCSize.Globals.FloatPoint)PdcManual[0];
            // The first row takes the first point's Y at time 0, whatever its X.
            Pdc_long[0, 0] = 0;
            Pdc_long[0, 1] = pt1.Y;
            points++;
            for (i = 1; i < PdcManual.Count; i++)
            {
                pt1 = (DRAVEVIO.MCSize.Globals.FloatPoint)PdcManual[i];
                // Fills 1 ms rows by straight-line interpolation from the previous row to the next
                // point, stopping at row index round(X, 4) · 1000. From (0, 0) towards (0.005,
                // 10), rows 1 to 4 get 2, 4, 6 and 8, and row 5 then takes the point itself.
                for (k = 0; k <= (int)((pt1.X - t) * 1000) && points != (int)(Math.Round(pt1.X, 4) * 1000); points++, k++)
                {
                    Pdc_long[points, 0] = points * 0.001f;
                    if (pt1.X - Pdc_long[points - 1, 0] != 0)
                    {
                        Pdc_long[points, 1] = (Pdc_long[points, 0] - Pdc_long[points - 1, 0]) * (pt1.Y - Pdc_long[points - 1, 1]) / (pt1.X - Pdc_long[points - 1, 0]) + Pdc_long[points - 1, 1];
                    }
                    // Only strictly positive values count as positive here; zero goes to the
                    // negative side and its time.
                    if (Pdc_long[points, 1] > 0)
                    {
                        Pdcavg_pos += Pdc_long[points, 1];
                        TimePdcpos += 0.001f;
                        if (PdcMax < Pdc_long[points, 1])
                            PdcMax = Pdc_long[points, 1];
                    }
                    else
                    {
                        Pdcavg_neg += Pdc_long[points, 1];
                        TimePdcneg += 0.001f;
                        if (Math.Abs(PdcMin) < Math.Abs(Pdc_long[points, 1]))
                            PdcMin = Pdc_long[points, 1];
                    }
                }
                // The point itself fills the row at its own time when the interpolation stopped
                // short of it.
                if (points <= (int)(Math.Round(pt1.X, 4) * 1000))
                {
                    Pdc_long[points, 0] = pt1.X;
                    Pdc_long[points, 1] = pt1.Y;
                    points += 1;
                }
                // Sets t to this point's time, the start of the next segment; after the loop it is
                // the cycle length.
                t += pt1.X - t;
            }
            TotalCycleTime = t;
            // Averages are sum over sample count, as in addPDCOfSameGroup; peaks are divided by
            // 1000.
            if (TimePdcpos > 0)
                Pdcavg_pos = Pdcavg_pos / (TimePdcpos * 1000);
            if (TimePdcneg > 0)
                Pdcavg_neg = Pdcavg_neg / (TimePdcneg * 1000);
            PdcMax = PdcMax / 1000;
            PdcMin = PdcMin / 1000;
        }
        /// <summary>
        /// Rebuilds only the PdcProfiles table; Pdc_long and its averages are left as they are.
        /// </summary>
        internal DRAVEVIO.MCSize.Globals.ReturnType CalculatePdcProfiles()
        {
            this.addPDCOfSameGroup(false);
            return DRAVEVIO.MCSize.Globals.ReturnType.Okay;
        }
        /// <summary>
        /// Keeps catalogue order; a match needs an exactly equal Voltage and the tag somewhere in
        /// TypeDesignation after index 0. The result is never null, only empty when nothing
        /// matches.
        /// </summary>
        internal DRAVEVIO.MCSize.Globals.HashList SelectItems(DRAVEVIO.MCSize.Globals.HashList colDrives, string type, float voltage, string coolingType)
        {
            DRAVEVIO.MCSize.Globals.HashList tmpCol = new DRAVEVIO.MCSize.Globals.HashList();
            foreach (DRAVEVIO.MCSize.Data.MCSD item in colDrives.AllValues)
            {
                if (item.Voltage == voltage && item.TypeDesignation.IndexOf(coolingType) > 0)
                {
                    tmpCol.Add("", item);
                }
            }

            return tmpCol;
        }
        /// <summary>
        /// Builds the default parameter XML for the harmonics check: fixed cable values (70 and 3
        /// m), 6 pulses and zero filter values, voltages, frequency and network Sk from the
        /// transformer, Sn, Pk and Zk from a selected two-winding transformer, Icontmax from the
        /// selected unit, and Udc and Pdc derived from the secondary voltage and the motors'
        /// continuous power.
        /// </summary>
        internal override string GetDefaultValues()
        {
            float cableZ = 0;
            float cableLenght = 0;
            float cableQty = 0;
            float pulse = 0;
            float inductance = 0;
            float capacitance = 0;
            float inductance2 = 0;
            float pcont = 0;
            float pk = 0;
            ConfTrafo2winding trafo = null;
            float trafoSn = 0;
            float trafoPk = 0;
            float trafoZk = 0;
            string inductance_label = string.Empty;
            string inductance2_label = string.Empty;
            string capacitance_label = string.Empty;
            string capacitance2_label = string.Empty;
            string pulse_label = string.Empty;
            string returnStr = string.Empty;
            float ULL = 0;
            double icontmax_double = 0;

            cableZ = 70f;
            cableLenght = 3f;
            pulse = 6f;

            if (selectedUnit != null)
                icontmax_double = selectedUnit.iContMax;

            // ULL = 1.41 · U2; 400 gives 564.
            ULL = (float)(1.41 * Transformer.Requirements.SecondaryVoltage);
            foreach (ConfInverter unit in Inverters.AllValues)
            {
                // Summed continuous motor power of all inverters.
                pcont += unit.MotPcont();
            }

            // pk is a current that is turned back into power as pk · ULL / 1000, so the written
            // Pdc equals pcont whenever U2 is above zero: pcont 100 and ULL 564 give pk ≈ 177.3
            // and back 100.
            pk = Transformer.Requirements.SecondaryVoltage > 0 ? pcont * 1000 / ULL : 0;

            // Other transformer kinds, or none selected, leave Sn, Pk and Zk at 0; Pk is divided
            // by 1000.
            if (Transformer.ConfTrafoType == TrafoType.ABBMCSize_Trafo2winding)
            {
                trafo = (ConfTrafo2winding)Transformer;
                if (trafo != null && trafo.SelectedUnit != null)
                {
                    trafoSn = trafo.SelectedUnit.TrafoSn;
                    trafoPk = trafo.SelectedUnit.TrafoPk / 1000;
                    trafoZk = trafo.SelectedUnit.TrafoZk;
                }
            }

            // Each Parameter element lists Name, Label and Value in that order; WriteXmlParams
            // relies on Value being the third attribute.
            returnStr = "<?xml version='1.0' encoding='UTF-8'?>" +
                "<NetworkCheckParams>" +
                "<Parameters>" +
                "<Parameter Name='PrimVolt' Label='Primary voltage [V]' Value='" + Transformer.Ambient.PrimaryVoltage.ToString() + "'/>" +
                "<Parameter Name='SecVolt' Label='Secondary voltage [V]' Value='" + Transformer.Requirements.SecondaryVoltage.ToString() + "'/>" +
                "<Parameter Name='Frequency' Label='Frequency [Hz]' Value='" + Transformer.Requirements.Frequency.ToString() + "'/>" +
                "<Parameter Name='NetworkSk' Label='Network Sk [MVA]' Value='" + Transformer.Ambient.NetworkSk.ToString() + "'/>" +
                "<Parameter Name='TransformerSn' Label='Transformer Sn [kVA]' Value='" + trafoSn.ToString() + "'/>" +
                "<Parameter Name='TransformerPk' Label='Transformer Pk kW' Value='" + trafoPk.ToString() + "'/>" +
                "<Parameter Name='TransformerZk' Label='Transformer Zk [%]' Value='" + trafoZk.ToString() + "'/>" +
                "<Parameter Name='CableType' Label='Supply cable type' Value='0'/>" +
                "<Parameter Name='CableQty' Label='Cable quantity' Value='" + cableQty.ToString() + "'/>" +
                "<Parameter Name='CableZ' Label='Cable impedance [uOhm]' Value='" + cableZ.ToString() + "'/>" +
                "<Parameter Name='CableLength' Label='Cable length [m]' Value='" + cableLenght.ToString() + "'/>" +
                "<Parameter Name='Pulse' Label='" + pulse_label + "' Value='" + pulse.ToString() + "'/>" +
                "<Parameter Name='Inductance' Label='" + inductance_label + "' Value='" + inductance.ToString() + "'/>" +
                "<Parameter Name='Inductance2' Label='" + inductance2_label + "' Value='" + inductance2.ToString() + "'/>" +
                "<Parameter Name='Capacitance' Label='" + capacitance_label + "' Value='" + capacitance.ToString() + "'/>" +
                "<Parameter Name='Capacitance2' Label='" + capacitance2_label + "' Value='0'/>" +
                "<Parameter Name='Icontmax' Label='Icontmax [A]' Value='" + Convert.ToString(Math.Round(icontmax_double, 4)) + "'/>" +
                "<Parameter Name='Voltage' Label='Udc [V]' Value='" + Convert.ToString(Math.Round(ULL, 1)) + "'/>" +
                "<Parameter Name='Power' Label='Pdc [kW]' Value='" + Convert.ToString(Math.Round((pk * ULL / 1000), 4)) + "'/>" +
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
                "</NetworkCheckParams>"; ;

            return returnStr;
        }
        /// <summary>
        /// Empty input gets the default XML, but only non-empty input is parsed into
        /// networkCheckParams. A non-empty first error level returns the parameters with messages
        /// and Failure; otherwise the results XML comes back with Okay.
        /// </summary>
        internal DRAVEVIO.MCSize.Globals.ReturnType SimulateHarmonics(string xmlInput, out string xmlOutput, DRAVEVIO.MCSize.Globals.HashList colTrafoIEEE, DRAVEVIO.MCSize.Globals.HashList colHarmonics)
        {
            xmlOutput = string.Empty;

            // if XmlInput empty, get default results from LINEsession
            if (xmlInput == string.Empty)
                xmlInput = GetDefaultValues();
            else // else read from string...
                ReadXmlParams(xmlInput);

            // CalcHarmonics rebuilds errArray, so the check below sees only this run's errors.
            CalcHarmonics(colHarmonics, colTrafoIEEE);

            // to handle additional errors
            if (errArray[0, 0] == string.Empty)
            {
                // The base values from CalcHarmonics fill the first row of each table.
                xmlOutput = WriteXmlResults(baseCurrent1, baseU1, baseCurrent2, baseU2);
            }
            else
            {
                xmlOutput = WriteXmlParams(xmlInput);
                return DRAVEVIO.MCSize.Globals.ReturnType.Failure;
            }

            return DRAVEVIO.MCSize.Globals.ReturnType.Okay;
        }
        /// <summary>
        /// Expects the root's first child to hold the parameter elements, each with Name and Value
        /// attributes; unknown names are ignored and a missing Name attribute throws. Values are
        /// parsed with the current culture, the same one GetDefaultValues formats with.
        /// </summary>
        private void ReadXmlParams(string xmlInput)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xmlInput);
            XmlElement root = doc.DocumentElement;

            // A root without children leaves every value, Current included, unchanged.
            if (root.HasChildNodes)
            {
                XmlNode node = root.FirstChild;
                if (node != null)
                {
                    int count = node.ChildNodes.Count;
                    for (int i = 0; i < count; ++i)
                    {
                        XmlNamedNodeMap car = node.ChildNodes[i].Attributes;
                        XmlNode name = car.GetNamedItem("Name");
                        XmlNode value = car.GetNamedItem("Value");
                        switch (name.Value)
                        {
                            case "Icontmax":
                                networkCheckParams.Icontmax = float.Parse(value.Value);
                                break;
                            case "PrimVolt" :
                                networkCheckParams.PrimVolt = Convert.ToSingle(value.Value);
                                break;
                            case "SecVolt" :
                                networkCheckParams.SecVolt = Convert.ToSingle(value.Value);
                                break;
                            case "Frequency" :
                                networkCheckParams.Frequency = Convert.ToSingle(value.Value);
                                break;
                            case "NetworkSk":
                                networkCheckParams.NetworkSk = Convert.ToSingle(value.Value);
                                break;
                            case "TransformerSn":
                                networkCheckParams.TrafoSn = Convert.ToSingle(value.Value);
                                break;
                            case "TransformerPk":
                                networkCheckParams.TrafoPk = Convert.ToSingle(value.Value);
                                break;
                            case "TransformerZk":
                                networkCheckParams.TrafoZk = Convert.ToSingle(value.Value);
                                break;
                            case "CableType":
                                networkCheckParams.CableType = Convert.ToSingle(value.Value);
                                break;
                            case "CableQty":
                                networkCheckParams.CableQty = Convert.ToSingle(value.Value);
                                break;
                            case "CableZ":
                                networkCheckParams.CableZ = Convert.ToSingle(value.Value);
                                break;
                            case "CableLength":
                                networkCheckParams.CableLength = Convert.ToSingle(value.Value);
                                break;
                            case "Pulse":
                                networkCheckParams.Pulse = Convert.ToSingle(value.Value);
                                break;
                            case "Inductance":
                                networkCheckParams.Inductance = Convert.ToSingle(value.Value);
                                break;
                            case "Capacitance":
                                networkCheckParams.Capacitance = Convert.ToSingle(value.Value);
                                break;
                            case "Inductance2":
                                networkCheckParams.Inductance2 = Convert.ToSingle(value.Value);
                                break;
                            case "Capacitance2":
                                networkCheckParams.Capacitance2 = Convert.ToSingle(value.Value);
                                break;
                            case "Voltage":
                                networkCheckParams.Voltage = Convert.ToSingle(value.Value);
                                break;
                            case "Power":
                                networkCheckParams.Power = Convert.ToSingle(value.Value);
                                break;
                        }
                    }
                }
            }
            else
                return;

            if (networkCheckParams.Voltage > 0)
            {
                // Current = Power · 1000 / Voltage: 100 and 564 give about 177.3; a non-positive
                // Voltage gives 0.
                networkCheckParams.Current = (networkCheckParams.Power * 1000) / networkCheckParams.Voltage;
            }
            else
            {
                networkCheckParams.Current = 0;
            }

        }
        /// <summary>
        /// Converts the parameters to base units, derives transformer and network impedances,
        /// scales a table of per-order harmonic currents by Icontmax, and computes for orders 2 to
        /// 50 the primary and secondary currents and voltage drops, THD figures and table limits.
        /// Results go into nwkChkResultsPrim and nwkChkResultsSec and the base values into the
        /// fields; zero bases stop it with an error in errArray.
        /// </summary>
        internal void CalcHarmonics(DRAVEVIO.MCSize.Globals.HashList colHarmonics, DRAVEVIO.MCSize.Globals.HashList colTrafoIEEE)
        {
            // Variable Calculations...
            int i;
            int n;
            float Sn2;
            float fn;
            float Un1;
            float Un2;
            float Pk;
            float zkn1;
            float QcN1;
            float Un1_o;
            float cableQty;
            float lenght;
            float cableZ;
            float pn;
            float Ln;
            float hCurrAmp;
            float Un2_o;
            float Pk1;
            double sumU1 = 0, sumU2 = 0, sumI1 = 0, sumI2 = 0;
            double sumU1_ieee = 0, sumI1_ieee = 0, sumI2_ieee = 0;
            double IEEE_THDcurrcalc_Limit1;
            double IEEE_THD_voltcalc_Limit1;
            double totPowerFactor;
            float Udmaxfwd = 0;
            float Udmaxrev = 0;
            float Bmin = 0;

            // data from IEEE 519
            double[] har_IEEE519_volt = new double[100];
            double[] har_IEEE519_curr = new double[100];
            double val_IEEE519_THDcurr1 = 0;
            double val_IEEE519_THDvolt1 = 0;

            // variables declaration (loop counters)
            int loop1;
            int loop2;
            int loop3;
            int loop4;

            // data arrays declaration
            double[] Z50H_calc = new double[100];
            double[] U1_calc = new double[100];
            double[] I1_calc = new double[100];
            double[] IU1_calc = new double[100];
            double[] thD_U_calc = new double[100];
            double[] U1DC_calc = new double[100];
            double[] Z50h_X_calc = new double[100];
            double[] U1DC_calcX = new double[100];
            double[] thD_U_calcX = new double[100];
            double[] IU1DC_calcX = new double[100];
            double[] IU1DC_calc = new double[100];
            double[] IEEELimit_volt = new double[100];
            double[] IEEELimit_curr = new double[100];
            int[] cnosnh = new int[100];
            int[] har_num = new int[100];


            HarmSimulationValues harmon;

            harmon = new HarmSimulationValues();
            harmon.I1harm = new float[50];
            harmon.I2harm = new float[50];
            harmon.U1harm = new float[50];
            harmon.U2harm = new float[50];
            harmon.DllVer = new byte[10];
            harmon.Status = new byte[50];

            // Clear the errArray in the case of recalculating or recaluating after modifying the system in Network Ckeck Wizard...
            if (errArray != null)
                errArray = null;

            // A new error table on each call, every cell empty, which SimulateHarmonics reads as
            // no error.
            errArray = new string[25, 2];
            for (i = 0; i < errArray.GetLength(0); ++i)
            {
                errArray[i, 0] = String.Empty;
                errArray[i, 1] = String.Empty;
            }

            // Scaling follows the XML labels: Sk in MVA times 10^6, Sn in kVA and Pk in kW times
            // 1000, Zk from percent to a fraction, cable impedance from µΩ to Ω, inductance times
            // 10^−6. Pk holds the scaled Sn and Pk1 the scaled Pk; at least one cable is assumed.
            Sn2 = (networkCheckParams.NetworkSk * 1000000);
            fn = networkCheckParams.Frequency;
            Un1 = networkCheckParams.PrimVolt;
            Un2 = networkCheckParams.SecVolt;
            Pk = (networkCheckParams.TrafoSn * 1000);
            Pk1 = (networkCheckParams.TrafoPk * 1000);
            zkn1 = (networkCheckParams.TrafoZk / 100);
            cableQty = (DRAVEVIO.MCSize.Globals.Utility.Max(1, networkCheckParams.CableQty));
            lenght = networkCheckParams.CableLength;
            cableZ = networkCheckParams.CableZ / 1000000;
            pn = networkCheckParams.Pulse;
            Ln = Convert.ToSingle(networkCheckParams.Inductance * 1E-06);
            QcN1 = Convert.ToSingle(Math.Round(((networkCheckParams.Capacitance * 10) * 1E-04), 8));
            hCurrAmp = (Math.Abs(networkCheckParams.Current));
            // Un1_o takes the DC voltage parameter and Un2_o the power parameter.
            Un1_o = networkCheckParams.Voltage;
            Un2_o = networkCheckParams.Power;
            float Mcontmax = networkCheckParams.Icontmax;

            for (i = 0; i < harmon.U1harm.GetLength(0); i++)
            {
                harmon.U1harm[i] = 0;
                harmon.U2harm[i] = 0;
                harmon.I1harm[i] = 0;
                harmon.I2harm[i] = 0;
            }

            harmon.Sk = Sn2;
            harmon.F = fn;
            harmon.SNm = Pk;
            harmon.Pk = Pk1;
            harmon.zk = zkn1;
            harmon.Un1 = Un1;
            harmon.Un2 = Un2;

            harmon.lc = lenght;
            // CableQty and Pulse must hold whole numbers, as their text is parsed as Int32.
            harmon.N = Int32.Parse(cableQty.ToString());
            harmon.L = Ln;
            harmon.c = QcN1;
            harmon.Uf = 1.5f;
            harmon.Idc = hCurrAmp;
            harmon.pn = Int32.Parse(pn.ToString());
            harmon.IN2 = hCurrAmp;
            harmon.pdc = Un2_o;
            harmon.zkD = harmon.zk;
            harmon.UnD = 0;
            harmon.LSU = 0;
            harmon.Pm = 0;
            harmon.Lmc = 0;
            harmon.Zmc = 0;
            harmon.Uer = 0;
            harmon.Ver = 0;
            harmon.Wer = 0;
            harmon.Cable_factor = cableZ;
            // cosFi = Udc / (1.414 · U2), and atan(−x / √(1 − x²)) + π/2 equals acos x, so Alfa is
            // acos(cosFi) in degrees: 564 over 565.6 gives about 4.3°.
            double cosFi = Un1_o / (Transformer.Requirements.SecondaryVoltage * 1.414);
            harmon.Alfa = Convert.ToSingle((Math.Atan((-cosFi / Math.Sqrt((-cosFi * cosFi) + 1))) + (2 * Math.Atan(1))) * (180 / Pi));
            harmon.Lac = (float)(networkCheckParams.Inductance2 * 1E-06);

            // Transformer base impedance U2² / Sn (Sn in kVA) and, scaled by 1/1000, its
            // resistance from Pk / Sn and reactance from Zk; 400 V, 1000 kVA, 10 kW and 6 % give
            // 0.0016 Ω and 0.0096 Ω.
            float Z_trans = Convert.ToSingle((harmon.Un2 * harmon.Un2) / networkCheckParams.TrafoSn);

            float UrTRAFO = Convert.ToSingle(((harmon.Pk / harmon.SNm) * Z_trans) / 1000);
            float UxTRAFO = Convert.ToSingle((harmon.zk * Z_trans) / 1000);

            // Network impedance U2² / Sk with Sk in MVA: 400 V and 100 MVA give 0.0016 Ω.
            float Z_net = Convert.ToSingle((harmon.Un2 * harmon.Un2) / networkCheckParams.NetworkSk) / 1000000;

            // Reactive part √(Ux² − Ur²), about 0.00947 Ω with the figures above.
            float UxSUPPLY = Convert.ToSingle(Math.Sqrt((Math.Pow(UxTRAFO, 2)) - (Math.Pow(UrTRAFO, 2))));

            // Secondary line current from the power parameter in kW: 100 kW at 400 V gives about
            // 144.3 A. Cosfii is then the sign of that power.
            float IdcA = Convert.ToSingle(Math.Abs(harmon.pdc) / (Math.Sqrt(3) * harmon.Un2 * 1) * 1000);

            harmon.Cosfii = Math.Sign(harmon.pdc) * 1f;

            // Secondary voltage less the resistive drop, 400 − 0.0016 · 144.3 · √3 ≈ 399.6 V, and
            // the current referred to the primary, 144.3 · 400 / 10000 ≈ 5.8 A for a 10 kV
            // primary.
            float UnHarmVd = Convert.ToSingle(harmon.Un2 - (UrTRAFO * IdcA * harmon.Cosfii * Math.Sqrt(3)));
            float Iac_d = Convert.ToSingle(IdcA * harmon.Un2 / Un1);

            int harmonnr1 = 0;

            // map the secondary voltage to the voltage class of the harmonic tables
            int s_voltage = (int)networkCheckParams.SecVolt;
            // Voltages not listed leave harmonnr1 at 0, so only harmonic rows with voltage class 0
            // would be selected.
            switch (s_voltage) {
                case 200:
                case 220:
                case 230:
                case 240:
                    harmonnr1 = 230;
                    break;
                case 380:
                case 400:
                case 415:
                    harmonnr1 = 400;
                    break;
                case 440:
                case 460:
                case 480:
                case 500:
                    harmonnr1 = 500;
                    break;
                case 525:
                case 575:
                case 600:
                case 660:
                case 690:
                    harmonnr1 = 690;
                    break;
            }

            // Harmonic current
            List<DRAVEVIO.MCSize.Data.TrafoIHarmonics> ColTrafoSelect = trafoHarmonicsSelectItemlist(colHarmonics, (int)fn, harmonnr1);

            // IEEE 519 Limits
            this.CalcIEEELimits(colTrafoIEEE, (int)pn, (Pk == 0) ? 0 : (int)(Sn2 / Pk), ref har_IEEE519_volt, ref har_IEEE519_curr, ref val_IEEE519_THDcurr1, ref val_IEEE519_THDvolt1);


            //Calcalute Harmonics
            baseCurrent1 = Iac_d;
            // Primary and secondary currents, primary voltage and corrected secondary voltage
            // become the fundamental references for THD and the first rows of the XML tables.
            baseCurrent2 = IdcA;
            baseU1 = Un1;
            baseU2 = UnHarmVd;

            // Any zero base would divide by zero in the THD figures, so the calculation stops here
            // with error level "2".
            if (baseCurrent1 == 0 || baseCurrent2 == 0 || baseU1 == 0 || baseU2 == 0)
            {
                errArray[0, 0] = "2";
                errArray[0, 1] = "Power, current and voltage values must be greater than zero";
                return;
            }

            loop1 = 1;
            loop2 = 2;

            // loop3 runs from 1 to 49 for harmonic orders h = loop3 + 1, that is 2 to 50; index 0
            // stays zero. Harmonic row loop3 − 1 times Icontmax gives the secondary current, so
            // the harmonic table for this frequency and voltage class must have at least 49 rows
            // in order of h.
            for (loop3 = 1; loop3 < 50; loop3++)
            {
                cnosnh[loop3] = 0;
                if ((loop2 - 1) % (6 * loop1 - 1) == 0 || (loop2 - 1) % (6 * loop1 + 1) == 0)
                {
                    if (loop2 != 1 && (loop2 - 1) % (6 * loop1 + 1) == 0)
                        loop1++;

                    cnosnh[loop3] = 1;
                }

                har_num[loop3] = loop3 + 1;
                Z50H_calc[loop3] = (loop3 + 1) * fn;
                I1_calc[loop3] = ((DRAVEVIO.MCSize.Globals.HarmonicData)ColTrafoSelect[loop3 - 1]).IHarmonic * Mcontmax;
                thD_U_calc[loop3] = I1_calc[loop3] / IdcA;

                // Secondary drop: the reactances grow with h, the transformer resistance does not,
                // and the result is times √3. With 20 A at h = 5 and the figures above, about 20 ·
                // 0.0553 · 1.732 ≈ 1.92 V.
                Z50h_X_calc[loop3] = I1_calc[loop3] * Math.Sqrt(Math.Pow((Z_net + UxSUPPLY) * (loop3 + 1), 2) + Math.Pow(UrTRAFO, 2)) * Math.Sqrt(3);

                thD_U_calcX[loop3] = Z50h_X_calc[loop3] / UnHarmVd;

                // The current referred to the primary by U2 / Un1, then as a fraction of the
                // primary base current.
                U1_calc[loop3] = I1_calc[loop3] * Un2 / Un1;
                IU1_calc[loop3] = U1_calc[loop3] / Iac_d;

                // The primary drop uses only the network impedance, scaled by h and by (Un1 /
                // SecVolt)², times √3; the next line gives it as a fraction of Un1.
                U1DC_calc[loop3] = U1_calc[loop3] * Z_net * (loop3 + 1) * Math.Pow(Un1 / networkCheckParams.SecVolt, 2) * Math.Sqrt(3);
                U1DC_calcX[loop3] = U1DC_calc[loop3] / Un1;

                // Primary harmonic current in percent of the rated primary current Sn / (√3 ·
                // Un1), 57.7 A for 1000 kVA at 10 kV.
                IU1DC_calc[loop3] = U1_calc[loop3] / (Pk / (Un1 * Math.Sqrt(3))) * 100;
                IU1DC_calcX[loop3] = U1DC_calc[loop3] / Un1 * 100;

                // The limit arrays are indexed by harmonic order, hence loop3 + 1.
                IEEELimit_curr[loop3] = har_IEEE519_curr[loop3 + 1];
                IEEELimit_volt[loop3] = har_IEEE519_volt[loop3 + 1];

                // The THD sums cover orders 3 to 40; the IEEE sums below cover orders 6 to 50.
                if (loop3 > 1 && loop3 < 40)
                {
                    sumU1 += Math.Pow(U1DC_calc[loop3], 2);
                    sumU2 += Math.Pow(Z50h_X_calc[loop3], 2);
                    sumI1 += Math.Pow(U1_calc[loop3], 2);
                    sumI2 += Math.Pow(I1_calc[loop3], 2);
                }

                if (loop3 > 4 && loop3 < 50)
                {
                    sumU1_ieee += Math.Pow(U1DC_calc[loop3], 2);
                    sumI1_ieee += Math.Pow(U1_calc[loop3], 2);
                    sumI2_ieee += Math.Pow(I1_calc[loop3], 2);
                }
            }

            // IEEE current distortion in percent of the rated primary current, voltage distortion
            // in percent of Un1.
            IEEE_THDcurrcalc_Limit1 = Math.Sqrt(sumI1_ieee) / (Pk / (Un1 * Math.Sqrt(3))) * 100;
            IEEE_THD_voltcalc_Limit1 = Math.Sqrt(sumU1_ieee) / Un1 * 100;
            // With Cosfii at 1, −1 or 0 the rounded cosine is 1.
            cosFi = Math.Round(Math.Cos(3.1415927f * harmon.Cosfii / 180f), 2);
            nwkChkResultsPrim.Cosfii = Convert.ToSingle(cosFi);
            nwkChkResultsPrim.Udmaxfwd = Udmaxfwd / (networkCheckParams.SecVolt * 1.35f);
            nwkChkResultsPrim.Udmaxrev = Udmaxrev / (networkCheckParams.SecVolt * 1.35f);
            nwkChkResultsPrim.Bmin = Bmin * 180 / 3.1415927f;
            // Fundamental over the root of fundamental² plus the squares of orders 6 to 50, times
            // the same cosine: 144.3 A with a harmonic square sum of 400 gives about 0.990.
            totPowerFactor = (float)(baseCurrent2 / Math.Sqrt(sumI2_ieee + Math.Pow(baseCurrent2, 2)) * Math.Cos(Pi * harmon.Cosfii / 180));
            nwkChkResultsPrim.TotPowerFactor = (float)Math.Round(totPowerFactor, 3);
            // √2 times the corrected secondary voltage, so 399.6 gives about 565.1.
            nwkChkResultsPrim.Udc = (float)(Math.Sqrt(2) * UnHarmVd);
            // THD values are fractions of the base values, not percentages.
            nwkChkResultsPrim.THDCurrent = Convert.ToSingle(Math.Sqrt(sumI1) / baseCurrent1);
            nwkChkResultsPrim.THDVoltage = Convert.ToSingle(Math.Sqrt(sumU1) / baseU1);
            nwkChkResultsPrim.IEEECalcCurrent = Convert.ToSingle(IEEE_THDcurrcalc_Limit1 / 100);
            nwkChkResultsPrim.IEEELimitCurrent = Convert.ToSingle(val_IEEE519_THDcurr1 / 100);
            nwkChkResultsPrim.IEEECalcVoltage = Convert.ToSingle(IEEE_THD_voltcalc_Limit1 / 100);
            nwkChkResultsPrim.IEEELimitVoltage = Convert.ToSingle(val_IEEE519_THDvolt1 / 100);
            nwkChkResultsSec.THDCurrent = Convert.ToSingle(Math.Sqrt(sumI2) / baseCurrent2);
            nwkChkResultsSec.THDVoltage = Convert.ToSingle(Math.Sqrt(sumU2) / baseU2);

            // Every cell starts as "0"; row 0 keeps zeros here and WriteXmlResults writes the base
            // values there instead.
            nwkChkResultsPrim.HarmonicsResults = new string[100, 11];
            nwkChkResultsSec.HarmonicsResults = new string[100, 11];

            for (loop4 = 0; loop4 < 100; loop4++)
            {
                for (n = 0; n < 11; n++)
                {
                    nwkChkResultsPrim.HarmonicsResults[loop4, n] = "0";
                    nwkChkResultsSec.HarmonicsResults[loop4, n] = "0";
                }
            }
            for (loop4 = 0; loop4 < 100; loop4++)
            {
                // To make the data structure compatible between IEEE and IEC
                nwkChkResultsPrim.HarmonicsResults[loop4, 0] = (loop4 + 1).ToString();
                nwkChkResultsPrim.HarmonicsResults[loop4, 1] = Z50H_calc[loop4].ToString();
                nwkChkResultsPrim.HarmonicsResults[loop4, 2] = U1_calc[loop4].ToString();
                nwkChkResultsPrim.HarmonicsResults[loop4, 3] = (100d * IU1_calc[loop4]).ToString();
                nwkChkResultsPrim.HarmonicsResults[loop4, 4] = U1DC_calc[loop4].ToString();
                nwkChkResultsPrim.HarmonicsResults[loop4, 5] = (100d * U1DC_calcX[loop4]).ToString();
                nwkChkResultsPrim.HarmonicsResults[loop4, 6] = IU1DC_calc[loop4].ToString();
                nwkChkResultsPrim.HarmonicsResults[loop4, 7] = IEEELimit_curr[loop4].ToString();
                nwkChkResultsPrim.HarmonicsResults[loop4, 8] = IU1DC_calcX[loop4].ToString();
                nwkChkResultsPrim.HarmonicsResults[loop4, 9] = IEEELimit_volt[loop4].ToString();
                nwkChkResultsPrim.HarmonicsResults[loop4, 10] = cnosnh[loop4].ToString();

                nwkChkResultsSec.HarmonicsResults[loop4, 0] = (loop4 + 1).ToString();
                nwkChkResultsSec.HarmonicsResults[loop4, 1] = Z50H_calc[loop4].ToString();
                nwkChkResultsSec.HarmonicsResults[loop4, 2] = I1_calc[loop4].ToString();
                nwkChkResultsSec.HarmonicsResults[loop4, 3] = (100d * thD_U_calc[loop4]).ToString();
                nwkChkResultsSec.HarmonicsResults[loop4, 4] = Z50h_X_calc[loop4].ToString();
                nwkChkResultsSec.HarmonicsResults[loop4, 5] = (100d * thD_U_calcX[loop4]).ToString();
                nwkChkResultsSec.HarmonicsResults[loop4, 6] = IU1DC_calc[loop4].ToString();
                nwkChkResultsSec.HarmonicsResults[loop4, 7] = IEEELimit_curr[loop4].ToString();
                nwkChkResultsSec.HarmonicsResults[loop4, 8] = IU1DC_calcX[loop4].ToString();
                nwkChkResultsSec.HarmonicsResults[loop4, 9] = IEEELimit_volt[loop4].ToString();
                nwkChkResultsSec.HarmonicsResults[loop4, 10] = cnosnh[loop4].ToString();

                // har_num is set only for indexes 1 to 49, so the loop ends after row 49 (order
                // 50); rows 50 to 99 keep "0", where WriteXmlResults stops.
                if (har_num[loop4 + 1] == 0)
                    return;
            }
        }

        /// <summary>
        /// Picks limits from the table: the current THD limit from the first total current row for
        /// the pulse number whose ratio bound exceeds Ishort_Iload, the voltage THD limit from the
        /// first total voltage row for pulse 0, one per-order voltage limit, and a stepped
        /// per-order current limit. Matching rows must exist for each lookup.
        /// </summary>
        private void CalcIEEELimits(DRAVEVIO.MCSize.Globals.HashList colTrafoIEEE, int Pulsen, int Ishort_Iload, ref double[] har_IEEE519_volt, ref double[] har_IEEE519_curr, ref double val_IEEE519_THDcurr1, ref double val_IEEE519_THDvolt1)
        {
            DRAVEVIO.MCSize.Data.TrafoIEEE519 trafoIEEITemp = trafoIEEESelectItem(colTrafoIEEE, "Current", Pulsen, true, Ishort_Iload, true);

            val_IEEE519_THDcurr1 = trafoIEEITemp.Harmonics;

            DRAVEVIO.MCSize.Data.TrafoIEEE519 trafoIEEITemp1 = trafoIEEESelectItem(colTrafoIEEE, "Voltage", 0, true, Ishort_Iload, false);

            val_IEEE519_THDvolt1 = trafoIEEITemp1.Harmonics;

            DRAVEVIO.MCSize.Data.TrafoIEEE519 trafoIEEITemp2 = trafoIEEESelectItem(colTrafoIEEE, "Voltage", Pulsen, false, Ishort_Iload, false);

            double tempVal = trafoIEEITemp2.Harmonics;

            // irate points at the next current row to switch to.
            int irate = 1;


            List<DRAVEVIO.MCSize.Data.TrafoIEEE519> trafoIEEE519List = trafoIEEESelectItemlist(colTrafoIEEE, "Current", Pulsen, false, Ishort_Iload, true);

            // Get the first item
            double tempValc = trafoIEEE519List[0].Harmonics;
            double nextHarmonNo = trafoIEEE519List[0].HarmonNo;

            // Orders below the first row's HarmonNo take its value, and reaching a row's HarmonNo
            // switches to the next row. Rows at 11 and 17 give orders 0 to 10 the first value and
            // 11 to 16 the second, while orders from the last HarmonNo on keep 0. The voltage
            // limit is the same for every order filled.
            for (int j = 0; j < 100; j++)
            {
                if (nextHarmonNo > j)
                {
                    har_IEEE519_curr[j] = tempValc;
                    har_IEEE519_volt[j] = tempVal;
                }
                else if (irate < trafoIEEE519List.Count)
                {
                    tempValc = trafoIEEE519List[irate].Harmonics;
                    nextHarmonNo = trafoIEEE519List[irate].HarmonNo;
                    har_IEEE519_curr[j] = tempValc;
                    har_IEEE519_volt[j] = tempVal;
                    irate += 1;
                }
            }
        }


        /// <summary>
        /// Serialises the results: a root carrying the type designation, a Results block with
        /// Cosfi, TotPowerFactor, Udc and Current, then primary and secondary sides, each with six
        /// THD results and a table of per-order rows. The first row of each table shows the base
        /// current and voltage at 100 %.
        /// </summary>
        private string WriteXmlResults(float primBaseCurrent, float primVoltage, float secBaseCurrent, float secVoltage)
        {
            XmlDocument rXmlDoc;
            XmlElement root;
            XmlNode node, nodePrim, nodeSec, nodeTHD, nodeHarmonics, child, tableChild;
            string typeDesignation = string.Empty;
            int index = 0;

            rXmlDoc = new XmlDocument();

            // Write the root element
            root = rXmlDoc.CreateElement("NetworkCheckResults");
            rXmlDoc.AppendChild(root);
            // Without a selected unit the type designation is empty.
            if (SelectedUnit != null)
                typeDesignation = this.SelectedUnit.CatalogData.TypeDesignation;

            AddAttribute(rXmlDoc, root, "TypeDesignation", typeDesignation);

            node = rXmlDoc.CreateElement("Results");
            root.AppendChild(node);

            child = rXmlDoc.CreateElement("Result");
            node.AppendChild(child);
            char c = (char)248;
            AddAttribute(rXmlDoc, child, "Name", "Cosfi");
            AddAttribute(rXmlDoc, child, "Label", "Cos " + c + "1");
            AddAttribute(rXmlDoc, child, "Value", System.Convert.ToString((float)nwkChkResultsPrim.Cosfii));

            child = rXmlDoc.CreateElement("Result");
            node.AppendChild(child);
            AddAttribute(rXmlDoc, child, "Name", "TotPowerFactor");
            AddAttribute(rXmlDoc, child, "Label", "Tot. power factor");
            AddAttribute(rXmlDoc, child, "Value", System.Convert.ToString((float)nwkChkResultsPrim.TotPowerFactor));

            child = rXmlDoc.CreateElement("Result");
            node.AppendChild(child);
            AddAttribute(rXmlDoc, child, "Name", "Udc");
            AddAttribute(rXmlDoc, child, "Label", "Udc [V]");
            AddAttribute(rXmlDoc, child, "Value", System.Convert.ToString((float)nwkChkResultsPrim.Udc));

            child = rXmlDoc.CreateElement("Result");
            node.AppendChild(child);
            AddAttribute(rXmlDoc, child, "Name", "Current");
            AddAttribute(rXmlDoc, child, "Label", "I [A]");
            AddAttribute(rXmlDoc, child, "Value", System.Convert.ToString((float)networkCheckParams.Current));

            nodeHarmonics = rXmlDoc.CreateElement("Harmonics");
            root.AppendChild(nodeHarmonics);

            nodePrim = rXmlDoc.CreateElement("PrimarySide");
            nodeHarmonics.AppendChild(nodePrim);

            nodeSec = rXmlDoc.CreateElement("SecondarySide");
            nodeHarmonics.AppendChild(nodeSec);

            nodeTHD = rXmlDoc.CreateElement("THD");
            nodePrim.AppendChild(nodeTHD);

            tableChild = rXmlDoc.CreateElement("Table");
            nodePrim.AppendChild(tableChild);

            child = rXmlDoc.CreateElement("Result");
            nodeTHD.AppendChild(child);
            AddAttribute(rXmlDoc, child, "Name", "THDCurrent");
            AddAttribute(rXmlDoc, child, "Label", "");
            AddAttribute(rXmlDoc, child, "Value", System.Convert.ToString((float)nwkChkResultsPrim.THDCurrent));

            child = rXmlDoc.CreateElement("Result");
            nodeTHD.AppendChild(child);
            AddAttribute(rXmlDoc, child, "Name", "THDVoltage");
            AddAttribute(rXmlDoc, child, "Label", "");
            AddAttribute(rXmlDoc, child, "Value", System.Convert.ToString((float)nwkChkResultsPrim.THDVoltage));

            child = rXmlDoc.CreateElement("Result");
            nodeTHD.AppendChild(child);
            AddAttribute(rXmlDoc, child, "Name", "IEEECalcCurrent");
            AddAttribute(rXmlDoc, child, "Label", "");
            AddAttribute(rXmlDoc, child, "Value", System.Convert.ToString((float)nwkChkResultsPrim.IEEECalcCurrent));

            child = rXmlDoc.CreateElement("Result");
            nodeTHD.AppendChild(child);
            AddAttribute(rXmlDoc, child, "Name", "IEEELimitCurrent");
            AddAttribute(rXmlDoc, child, "Label", "");
            AddAttribute(rXmlDoc, child, "Value", System.Convert.ToString((float)nwkChkResultsPrim.IEEELimitCurrent));

            child = rXmlDoc.CreateElement("Result");
            nodeTHD.AppendChild(child);
            AddAttribute(rXmlDoc, child, "Name", "IEEECalcVoltage");
            AddAttribute(rXmlDoc, child, "Label", "");
            AddAttribute(rXmlDoc, child, "Value", System.Convert.ToString((float)nwkChkResultsPrim.IEEECalcVoltage));

            child = rXmlDoc.CreateElement("Result");
            nodeTHD.AppendChild(child);
            AddAttribute(rXmlDoc, child, "Name", "IEEELimitVoltage");
            AddAttribute(rXmlDoc, child, "Label", "");
            AddAttribute(rXmlDoc, child, "Value", System.Convert.ToString((float)nwkChkResultsPrim.IEEELimitVoltage));

            for (index = 0; index < nwkChkResultsPrim.HarmonicsResults.GetLength(0); ++index)
            {
                child = rXmlDoc.CreateElement("Row");
                tableChild.AppendChild(child);

                // Row 0 holds base values rather than the zeros in HarmonicsResults; the primary
                // table labels its IEEE columns Calc and Limit there.
                if (index == 0)
                {
                    float base1 = 100;
                    AddAttribute(rXmlDoc, child, "n", "1");
                    AddAttribute(rXmlDoc, child, "f", System.Convert.ToString(networkCheckParams.Frequency));
                    AddAttribute(rXmlDoc, child, "Current", System.Convert.ToString(System.Math.Round(primBaseCurrent)));
                    AddAttribute(rXmlDoc, child, "InI1", base1.ToString());
                    AddAttribute(rXmlDoc, child, "Voltage", System.Convert.ToString(System.Math.Round(primVoltage, 1)));
                    AddAttribute(rXmlDoc, child, "UnU1", base1.ToString());
                    AddAttribute(rXmlDoc, child, "IEEECalcCurrent", "Calc");
                    AddAttribute(rXmlDoc, child, "IEEELimitCurrent", "Limit");
                    AddAttribute(rXmlDoc, child, "IEEECalcVoltage", "Calc");
                    AddAttribute(rXmlDoc, child, "IEEELimitVoltage", "Limit");
                    AddAttribute(rXmlDoc, child, "PrimHarmonics", "1");
                }
                else
                {
                    AddAttribute(rXmlDoc, child, "n", nwkChkResultsPrim.HarmonicsResults[index, 0]);
                    AddAttribute(rXmlDoc, child, "f", nwkChkResultsPrim.HarmonicsResults[index, 1]);
                    // The stored strings are parsed back and rounded: currents and voltages to 4
                    // decimals, percentages to 1.
                    AddAttribute(rXmlDoc, child, "Current", System.Convert.ToString(System.Math.Round(float.Parse(nwkChkResultsPrim.HarmonicsResults[index, 2]), 4)));
                    AddAttribute(rXmlDoc, child, "InI1", System.Convert.ToString(System.Math.Round(float.Parse(nwkChkResultsPrim.HarmonicsResults[index, 3]), 1)));
                    AddAttribute(rXmlDoc, child, "Voltage", System.Convert.ToString(System.Math.Round(float.Parse(nwkChkResultsPrim.HarmonicsResults[index, 4]), 4)));
                    AddAttribute(rXmlDoc, child, "UnU1", System.Convert.ToString(System.Math.Round(float.Parse(nwkChkResultsPrim.HarmonicsResults[index, 5]), 1)));
                    AddAttribute(rXmlDoc, child, "IEEECalcCurrent", System.Convert.ToString(System.Math.Round(float.Parse(nwkChkResultsPrim.HarmonicsResults[index, 6]), 1)));
                    AddAttribute(rXmlDoc, child, "IEEELimitCurrent", System.Convert.ToString(System.Math.Round(float.Parse(nwkChkResultsPrim.HarmonicsResults[index, 7]), 1)));
                    AddAttribute(rXmlDoc, child, "IEEECalcVoltage", System.Convert.ToString(System.Math.Round(float.Parse(nwkChkResultsPrim.HarmonicsResults[index, 8]), 1)));
                    AddAttribute(rXmlDoc, child, "IEEELimitVoltage", System.Convert.ToString(System.Math.Round(float.Parse(nwkChkResultsPrim.HarmonicsResults[index, 9]), 1)));
                    AddAttribute(rXmlDoc, child, "PrimHarmonics", "1");
                }

                // Stops once the next row's order is "0", so the table ends at order 50.
                if (nwkChkResultsPrim.HarmonicsResults[index + 1, 0] == "0")
                    break;
            }

            nodeTHD = rXmlDoc.CreateElement("THD");
            nodeSec.AppendChild(nodeTHD);

            tableChild = rXmlDoc.CreateElement("Table");
            nodeSec.AppendChild(tableChild);

            child = rXmlDoc.CreateElement("Result");
            nodeTHD.AppendChild(child);
            AddAttribute(rXmlDoc, child, "Name", "THDCurrent");
            AddAttribute(rXmlDoc, child, "Label", "");
            AddAttribute(rXmlDoc, child, "Value", System.Convert.ToString((float)nwkChkResultsSec.THDCurrent));

            child = rXmlDoc.CreateElement("Result");
            nodeTHD.AppendChild(child);
            AddAttribute(rXmlDoc, child, "Name", "THDVoltage");
            AddAttribute(rXmlDoc, child, "Label", "");
            AddAttribute(rXmlDoc, child, "Value", System.Convert.ToString((float)nwkChkResultsSec.THDVoltage));

            child = rXmlDoc.CreateElement("Result");
            nodeTHD.AppendChild(child);
            AddAttribute(rXmlDoc, child, "Name", "IEEECalcCurrent");
            AddAttribute(rXmlDoc, child, "Label", "");
            AddAttribute(rXmlDoc, child, "Value", System.Convert.ToString((float)nwkChkResultsSec.IEEECalcCurrent));

            child = rXmlDoc.CreateElement("Result");
            nodeTHD.AppendChild(child);
            AddAttribute(rXmlDoc, child, "Name", "IEEELimitCurrent");
            AddAttribute(rXmlDoc, child, "Label", "");
            AddAttribute(rXmlDoc, child, "Value", System.Convert.ToString((float)nwkChkResultsSec.IEEELimitCurrent));

            child = rXmlDoc.CreateElement("Result");
            nodeTHD.AppendChild(child);
            AddAttribute(rXmlDoc, child, "Name", "IEEECalcVoltage");
            AddAttribute(rXmlDoc, child, "Label", "");
            AddAttribute(rXmlDoc, child, "Value", System.Convert.ToString((float)nwkChkResultsSec.IEEECalcVoltage));

            child = rXmlDoc.CreateElement("Result");
            nodeTHD.AppendChild(child);
            AddAttribute(rXmlDoc, child, "Name", "IEEELimitVoltage");
            AddAttribute(rXmlDoc, child, "Label", "");
            AddAttribute(rXmlDoc, child, "Value", System.Convert.ToString((float)nwkChkResultsSec.IEEELimitVoltage));

            for (index = 0; index < nwkChkResultsSec.HarmonicsResults.GetLength(0); ++index)
            {
                child = rXmlDoc.CreateElement("Row");
                tableChild.AppendChild(child);

                if (index == 0)
                {
                    float base1 = 100;
                    AddAttribute(rXmlDoc, child, "n", "1");
                    AddAttribute(rXmlDoc, child, "f", System.Convert.ToString(networkCheckParams.Frequency));
                    AddAttribute(rXmlDoc, child, "Current", System.Convert.ToString(System.Math.Round(secBaseCurrent)));
                    AddAttribute(rXmlDoc, child, "InI1", base1.ToString());
                    AddAttribute(rXmlDoc, child, "Voltage", System.Convert.ToString(System.Math.Round(secVoltage, 1)));
                    AddAttribute(rXmlDoc, child, "UnU1", base1.ToString());
                    AddAttribute(rXmlDoc, child, "IEEECalcCurrent", "");
                    AddAttribute(rXmlDoc, child, "IEEELimitCurrent", "");
                    AddAttribute(rXmlDoc, child, "IEEECalcVoltage", "");
                    AddAttribute(rXmlDoc, child, "IEEELimitVoltage", "");
                    AddAttribute(rXmlDoc, child, "PrimHarmonics", "1");
                }
                else
                {
                    AddAttribute(rXmlDoc, child, "n", nwkChkResultsSec.HarmonicsResults[index, 0]);
                    AddAttribute(rXmlDoc, child, "f", nwkChkResultsSec.HarmonicsResults[index, 1]);
                    AddAttribute(rXmlDoc, child, "Current", System.Convert.ToString(System.Math.Round(float.Parse(nwkChkResultsSec.HarmonicsResults[index, 2]), 4)));
                    AddAttribute(rXmlDoc, child, "InI1", System.Convert.ToString(System.Math.Round(float.Parse(nwkChkResultsSec.HarmonicsResults[index, 3]), 1)));
                    AddAttribute(rXmlDoc, child, "Voltage", System.Convert.ToString(System.Math.Round(float.Parse(nwkChkResultsSec.HarmonicsResults[index, 4]), 4)));
                    AddAttribute(rXmlDoc, child, "UnU1", System.Convert.ToString(System.Math.Round(float.Parse(nwkChkResultsSec.HarmonicsResults[index, 5]), 1)));
                    // The IEEE columns are left empty on the secondary side.
                    AddAttribute(rXmlDoc, child, "IEEECalcCurrent", "");
                    AddAttribute(rXmlDoc, child, "IEEELimitCurrent", "");
                    AddAttribute(rXmlDoc, child, "IEEECalcVoltage", "");
                    AddAttribute(rXmlDoc, child, "IEEELimitVoltage", "");
                    AddAttribute(rXmlDoc, child, "PrimHarmonics", "1");
                }

                if (nwkChkResultsSec.HarmonicsResults[index + 1, 0] == "0")
                    break;
            }

            return rXmlDoc.OuterXml;
        }
        /// <summary>
        /// Writes the current parameter values back into the input XML. Each required Parameter
        /// must exist and carry Value as its third attribute; the three optional ones are only
        /// written when present. Power is recomputed as Voltage · Current / 1000, which gives back
        /// the parsed power whenever Voltage is above zero.
        /// </summary>
        private string WriteXmlParams(string xmlInput)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xmlInput);

            XmlNode node = doc.DocumentElement.ChildNodes[0].SelectSingleNode("Parameter[@Name = 'PrimVolt']");
            node.Attributes.Item(2).Value = networkCheckParams.PrimVolt.ToString();
            node = doc.DocumentElement.ChildNodes[0].SelectSingleNode("Parameter[@Name = 'SecVolt']");
            node.Attributes.Item(2).Value = networkCheckParams.SecVolt.ToString();
            node = doc.DocumentElement.ChildNodes[0].SelectSingleNode("Parameter[@Name = 'Frequency']");
            node.Attributes.Item(2).Value = networkCheckParams.Frequency.ToString();
            node = doc.DocumentElement.ChildNodes[0].SelectSingleNode("Parameter[@Name = 'NetworkSk']");
            node.Attributes.Item(2).Value = networkCheckParams.NetworkSk.ToString();
            node = doc.DocumentElement.ChildNodes[0].SelectSingleNode("Parameter[@Name = 'TransformerSn']");
            node.Attributes.Item(2).Value = networkCheckParams.TrafoSn.ToString();
            node = doc.DocumentElement.ChildNodes[0].SelectSingleNode("Parameter[@Name = 'TransformerPk']");
            node.Attributes.Item(2).Value = networkCheckParams.TrafoPk.ToString();
            node = doc.DocumentElement.ChildNodes[0].SelectSingleNode("Parameter[@Name = 'TransformerZk']");
            node.Attributes.Item(2).Value = networkCheckParams.TrafoZk.ToString();
            node = doc.DocumentElement.ChildNodes[0].SelectSingleNode("Parameter[@Name = 'CableType']");
            node.Attributes.Item(2).Value = networkCheckParams.CableType.ToString();
            node = doc.DocumentElement.ChildNodes[0].SelectSingleNode("Parameter[@Name = 'CableQty']");
            node.Attributes.Item(2).Value = networkCheckParams.CableQty.ToString();
            node = doc.DocumentElement.ChildNodes[0].SelectSingleNode("Parameter[@Name = 'CableZ']");
            node.Attributes.Item(2).Value = networkCheckParams.CableZ.ToString();
            node = doc.DocumentElement.ChildNodes[0].SelectSingleNode("Parameter[@Name = 'CableLength']");
            node.Attributes.Item(2).Value = networkCheckParams.CableLength.ToString();
            node = doc.DocumentElement.ChildNodes[0].SelectSingleNode("Parameter[@Name = 'Pulse']");
            node.Attributes.Item(2).Value = networkCheckParams.Pulse.ToString();
            node = doc.DocumentElement.ChildNodes[0].SelectSingleNode("Parameter[@Name = 'Inductance']");
            node.Attributes.Item(2).Value = networkCheckParams.Inductance.ToString();
            node = doc.DocumentElement.ChildNodes[0].SelectSingleNode("Parameter[@Name = 'Inductance2']");
            node.Attributes.Item(2).Value = networkCheckParams.Inductance2.ToString();
            node = doc.DocumentElement.ChildNodes[0].SelectSingleNode("Parameter[@Name = 'Capacitance']");
            node.Attributes.Item(2).Value = networkCheckParams.Capacitance.ToString();
            node = doc.DocumentElement.ChildNodes[0].SelectSingleNode("Parameter[@Name = 'Voltage']");
            node.Attributes.Item(2).Value = networkCheckParams.Voltage.ToString();
            node = doc.DocumentElement.ChildNodes[0].SelectSingleNode("Parameter[@Name = 'Power']");
            node.Attributes.Item(2).Value = Convert.ToString(Math.Round((networkCheckParams.Voltage * networkCheckParams.Current / 1000), 4));
            node = doc.DocumentElement.ChildNodes[0].SelectSingleNode("Parameter[@Name = 'Capacitance2']");
            node.Attributes.Item(2).Value = networkCheckParams.Capacitance2.ToString();
            node = doc.DocumentElement.ChildNodes[0].SelectSingleNode("Parameter[@Name = 'UdcISUFilter']");
            if (node != null)
                node.Attributes.Item(2).Value = networkCheckParams.Voltage.ToString();
            node = doc.DocumentElement.ChildNodes[0].SelectSingleNode("Parameter[@Name = 'PdcISUFilter']");
            if (node != null)
                node.Attributes.Item(2).Value = System.Convert.ToString(((networkCheckParams.Voltage * networkCheckParams.Current) / 1000));
            node = doc.DocumentElement.ChildNodes[0].SelectSingleNode("Parameter[@Name = 'Current']");
            if (node != null)
                node.Attributes.Item(2).Value = networkCheckParams.Current.ToString();


            // to handle additional errors
            if (errArray != null && errArray[0, 0] != "")
            {
                // Create another node.....
                XmlElement root = doc.DocumentElement;

                // A Messages element gets one Message per error row, stopping at the first empty
                // level.
                XmlNode node1 = doc.CreateElement("Messages");
                if (node1 != null)
                {
                    root.AppendChild(node1);
                    for (int i = 0; i < errArray.GetLength(0); ++i)
                    {
                        if (errArray[i, 0] == "")
                            break; // no more eroor

                        XmlNode node2 = doc.CreateElement("Message");
                        node1.AppendChild(node2);
                        AddAttribute(doc, node2, "ErrorLevel", errArray[i, 0]);
                        AddAttribute(doc, node2, "ErrorMessage", errArray[i, 1]);

                    }
                }
            }
            return doc.OuterXml;
        }
        /// <summary>
        /// SetNamedItem replaces an existing attribute of the same name.
        /// </summary>
        private void AddAttribute(XmlDocument document, XmlNode node, string name, string Value)
        {
            XmlAttribute attr = document.CreateAttribute(name);
            attr.Value = Value;
            node.Attributes.SetNamedItem(attr);
        }
        /// <summary>
        /// First row in table order matching distortion kind, pulse number and total flag and, when
        /// UseIshortLoad is set, a ratio bound strictly above IshortLoad; null when none matches.
        /// </summary>
        private DRAVEVIO.MCSize.Data.TrafoIEEE519 trafoIEEESelectItem(DRAVEVIO.MCSize.Globals.HashList colTrafoIEEE, string Dist, int Pulsen, bool Total, int IshortLoad, bool UseIshortLoad)
        {
            foreach (DRAVEVIO.MCSize.Data.TrafoIEEE519 item in colTrafoIEEE.AllValues)
            {
                if (item.Distortion.Equals(Dist) && item.Pulsenumber == Pulsen && item.Total == Total)
                {
                    if (!UseIshortLoad || (UseIshortLoad && item.IshortcircuitIload > IshortLoad))
                    {
                        return item;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Same filter as trafoIEEESelectItem, but every match in table order.
        /// </summary>
        private List<DRAVEVIO.MCSize.Data.TrafoIEEE519> trafoIEEESelectItemlist(DRAVEVIO.MCSize.Globals.HashList colTrafoIEEE, string Dist, int Pulsen, bool Total, int IshortLoad, bool UseIshortLoad)
        {
            List<DRAVEVIO.MCSize.Data.TrafoIEEE519> result = new List<DRAVEVIO.MCSize.Data.TrafoIEEE519>();


            foreach (DRAVEVIO.MCSize.Data.TrafoIEEE519 item in colTrafoIEEE.AllValues)
            {
                if (item.Distortion.Equals(Dist) && item.Pulsenumber == Pulsen && item.Total == Total)
                {
                    if (!UseIshortLoad || (UseIshortLoad && item.IshortcircuitIload > IshortLoad))
                    {
                        result.Add(item);
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Rows for exactly this integer frequency and voltage class, in table order; CalcHarmonics
        /// reads them by position as orders 2 upward.
        /// </summary>
        private List<DRAVEVIO.MCSize.Data.TrafoIHarmonics> trafoHarmonicsSelectItemlist(DRAVEVIO.MCSize.Globals.HashList colHarmonics, int fn, int voltage)
        {
            List<DRAVEVIO.MCSize.Data.TrafoIHarmonics> result = new List<DRAVEVIO.MCSize.Data.TrafoIHarmonics>();

            foreach (DRAVEVIO.MCSize.Data.TrafoIHarmonics item in colHarmonics.AllValues)
            {
                if (((DRAVEVIO.MCSize.Globals.HarmonicData)item).Fn == fn && ((DRAVEVIO.MCSize.Globals.HarmonicData)item).Voltage == voltage)
                {
                    result.Add(item);
                }
            }

            return result;
        }
        /// <summary>
        /// Runs on the computeSupply thread and simulates every filtered candidate from startIndex
        /// on, each call appending to colCalcMCMD. The field selectedUnit is not touched, since
        /// ComputeTemperatureRise writes only its out parameter.
        /// </summary>
        private void ComputeRestOfSupplyUnits()
        {
            // Falls back to the unfiltered catalogue if Calculate never set colDrives.
            if (colDrives == null)
                this.colDrives = this.colMCSD;

            for (int i = startIndex; i < this.colDrives.Count; i++)
            {
                CalcMCMD temp;
                DictionaryEntry pair = this.colDrives[i];
                DRAVEVIO.MCSize.Data.MCSD catalogData = (DRAVEVIO.MCSize.Data.MCSD)pair.Value;
                this.ComputeTemperatureRise(catalogData, out temp); // the calculated unit is stored in colCalcMCMD anyway, no need to keep the value

            }
        }
    }
}
