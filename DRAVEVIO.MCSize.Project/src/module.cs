/*
 * Static helpers shared across the program: one last-error slot that SetLastErrorTxt writes and
 * GetLastError reads, metric-to-imperial conversion of numbers and of the bracketed unit in
 * labels, and a stack that switches the thread culture and puts it back. ConvValue picks a
 * conversion pair by the exact unit text and rounds through Utility.ConvDecimals. ConvLabel maps
 * the label's unit with GetImperialUnit and rewrites it with ChangeUnitInLabel. Error slot and
 * culture stack are static and shared; each constructor call pushes the startup culture, and each
 * SetLocalCulture or SetEnglishCulture should be paired with RestorePreviousCulture.
 */
using System;
using System.Windows.Forms;
using DRAVEVIO.MCSize.Globals;
using System.Threading;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace DRAVEVIO.MCSize.Project
{
    /// <summary>
    /// Module
    /// </summary>
    public class Module
    {
        #region CONSTANTS

        //Report table names kept instead of numbers for speed purposes
        //Must be kept in sync with xml section codes
        public const int repPDS = 0;
        public const int repPTDS = 1;
        public const int repNetwork = 2;
        public const int repSupply = 3;
        public const int repInverter = 4;
        public const int repMotor = 5;
        public const int repDutyCycle = 6;
        public const int repOtherChoice = 7;
        public const int repReduction = 8;
        public const int repMotionMech = 9;
        public const int repPTDSMD = 10;

        //Report sections names kept instead of numbers for speed purposes
        //Must be kept in sync with xml section codes
        public const int sctProjInfo1 = 0;
        public const int sctProjInfo2 = 1;
        public const int sctAmbient = 2;
        public const int sctList1 = 3;
        public const int sctList2 = 4;
        public const int sctSpecifications = 5;
        public const int sctSpecifications2 = 6;
        public const int sctCatalog = 7;
        public const int sctCalculations = 8;
        public const int sctCalculations2 = 9;
        public const int sctCalculations3 = 10;
        public const int sctLoadDataLabel = 11;
        public const int sctLoadDataValue = 12;
        public const int sctChartSection = 13;
        public const int sctGraphData = 14;
        public const int sctGraphLabel = 15;
        public const int sctGraphLegends = 16;
        public const int sctSelMethod = 17;
        public const int sctLoadCycleInu = 18;
        public const int sctOtSimple = 19;
        public const int sctCombinedLabels = 20;
        public const int sctHeading = 21;

        /// <summary>
        /// The only instance field; it is set and read solely through ConfigApp, unlike the static
        /// state below.
        /// </summary>
        private Config.IDesignInterface confApp;

        #endregion CONSTANTS

        #region DECLARATIONS
        #endregion DECLARATIONS

        #region CONSTRUCTOR/DESTRUCTOR

        /// <summary>
        /// Initializes a new instance of the <see cref="Module"/> class.
        /// </summary>
        public Module()
        {
            // Each new instance pushes the startup culture, giving RestorePreviousCulture a base
            // entry; two instances leave two such entries.
            cultureInfoStack.Push(LocalCultureInfo);
        }

        #endregion CONSTRUCTOR/DESTRUCTOR

        #region PROPERTIES

        /// <summary>
        /// Gets or sets the config app.
        /// </summary>
        /// <value>The config app.</value>
        public DRAVEVIO.MCSize.Config.IDesignInterface ConfigApp
        {
            set { confApp = value; }
            get { return confApp; }
        } 

        #endregion PROPERTIES

        #region METHODS

        /// <summary>
        /// Gets the dimension value.
        /// </summary>
        /// <param name="dimStatus">The dim status.</param>
        /// <returns></returns>
        public static string GetDimensionValue(string dimStatus)
        {
            // dim status can be 0,1,2
            switch(dimStatus)
            {
                // Unknown text, including null, falls through to "0", the same code as
                // "NotDimensioned".
                case "NotDimensioned": return "0";
                case "Dimensioned": return "1";
                case "Modified": return "2";
            }
            return "0";
        }
       

        /// <summary>
        /// Gets the last error.
        /// </summary>
        /// <param name="errorTxt">The error TXT.</param>
        /// <param name="errorType">Type of the error.</param>
        /// <param name="errorNo">The error no.</param>
        /// <returns></returns>
        public static ReturnType GetLastError(out string errorTxt, out ErrorType errorType, out int errorNo)
        {
            // Returns whatever SetLastErrorTxt stored last, without clearing it; errorNo is always
            // 1 and the result always OK. Before any error is set, the text is null and the type
            // is ErrorType's default value.
            errorTxt = errTxt;
            errorType = errType;
            errorNo = 1;
            return ReturnType.OK;
        }
        private static string errTxt;
        private static ErrorType errType;

        /// <summary>
        /// Sets the last error TXT.
        /// </summary>
        /// <param name="errTxt">The error TXT.</param>
        /// <param name="errType">Type of the error.</param>
        public static void SetLastErrorTxt(string errTxt, ErrorType errType)
        {
            // A single slot shared by all callers, so each call overwrites the previous message.
            Module.errTxt = errTxt;
            Module.errType = errType;
        }

        /// <summary>
        /// Conv the value.
        /// </summary>
        /// <param name="objValue">The obj value.</param>
        /// <param name="Unit">The unit.</param>
        /// <param name="MetricToImperial">if set to <c>true</c> [metric to imperial].</param>
        /// <param name="decimals">The decimals.</param>
        /// <returns></returns>
        public static object ConvValue(string objValue, string Unit, bool MetricToImperial, object decimals)
        {
            // returnValue starts as the input text, so an unknown unit or a failed parse hands
            // back that text unchanged and unrounded. Units must match exactly, brackets included,
            // and float.Parse follows the current culture. Example: "[kW]" with "10" and
            // MetricToImperial true gives KWToHP(10), about 13.405, which then goes to
            // ConvDecimals; "[°C]" with "100" gives 212.
            object returnValue = objValue; 
            try
            {
                #region unit conversion method
                switch (Unit)
                {
                    case "[°C]":
                        {
                            if (MetricToImperial)
                            returnValue = CelToFar(float.Parse(objValue.ToString()));                      
                            else
                            returnValue = FarToCel(float.Parse(objValue.ToString()));                      
                            break;
                        }
                    case "[m]":
                        {
                            if (MetricToImperial)
                                returnValue = MeterToFoot(float.Parse(objValue.ToString()));
                            else
                                returnValue = FootToMeter(float.Parse(objValue.ToString()));
                            break;
                        }

                    case "[Nm]":
                        {
                            if (MetricToImperial)
                                returnValue = NmTolbft(float.Parse(objValue.ToString()));
                            else
                                returnValue = lbftToNm(float.Parse(objValue.ToString()));
                            break;
                        }
                    case "[kW]":
                        {
                            if (MetricToImperial)
                                returnValue = KWToHP(float.Parse(objValue.ToString()));
                            else
                                returnValue = HPToKW(float.Parse(objValue.ToString()));
                            break;
                        }

                    case "[kgm^2]":
                        {
                            if (MetricToImperial)
                                returnValue = kgm2Tolbft2(float.Parse(objValue.ToString()));
                            else
                                returnValue = lbft2Tokgm2(float.Parse(objValue.ToString()));
                            break;
                        }
                    case "[kg]":
                        {
                            if (MetricToImperial)
                                returnValue = kgTolb(float.Parse(objValue.ToString()));
                            else
                                returnValue = lbTokg(float.Parse(objValue.ToString()));
                            break;
                        }
                    case "[N]":
                        {
                            if (MetricToImperial)
                                returnValue = NTolbf(float.Parse(objValue.ToString()));
                            else
                                returnValue = lbfToN(float.Parse(objValue.ToString()));
                            break;
                        }
                    case "[m/s^2]":
                        {
                            if (MetricToImperial)
                                returnValue = mpers2Toftpers2(float.Parse(objValue.ToString()));
                            else
                                returnValue = ftpers2Tompers2(float.Parse(objValue.ToString()));
                            break;
                        }
                    case "[m/s]":
                        {
                            if (MetricToImperial)
                                returnValue = mpersToftpers(float.Parse(objValue.ToString()));
                            else
                                returnValue = ftpersTompers(float.Parse(objValue.ToString()));
                            break;
                        }
                    case "[mm]":
                        {
                            if (MetricToImperial)
                                returnValue = mmToinch(float.Parse(objValue.ToString()));
                            else
                                returnValue = inchTomm(float.Parse(objValue.ToString()));
                            break;
                        }
                    case "[Nm/A]":
                        {
                            if (MetricToImperial)
                                returnValue = NmATolbftA(float.Parse(objValue.ToString()));
                            else
                                returnValue = lbftAToNmA(float.Parse(objValue.ToString()));
                            break;
                        }
                    case "[kg/m^2]":
                        {
                            if (MetricToImperial)
                                returnValue = kgperm2Tolbperft2(float.Parse(objValue.ToString()));
                            else
                                returnValue = lbperft2Tokgperm2(float.Parse(objValue.ToString()));
                            break;
                        }
                    case "[kg/m^3]":
                        {
                            if (MetricToImperial)
                                returnValue = kgperm3Tolbperft3(float.Parse(objValue.ToString()));
                            else
                                returnValue = lbperft3Tokgperm3(float.Parse(objValue.ToString()));
                            break;
                        }
                    default:
                        return returnValue;
                }
                #endregion conversion method
                // If ConvDecimals throws, the catch returns the converted but unrounded number,
                // since returnValue was already replaced above.
                returnValue = ConvDecimals(returnValue, decimals);
                return returnValue;
            }
            catch
            {
                return returnValue;
            }
        }

        /// <summary>
        /// Convs the label.
        /// </summary>
        /// <param name="label">The label.</param>
        /// <returns></returns>
        public static string ConvLabel(string label)
        {
            // Takes the text from the first "[" to the first "]"; a label without brackets or with
            // an unknown unit is returned unchanged. Example: "Power [kW]" yields "[kW]", which
            // maps to "[HP]" and gives "Power [HP]". A null label, or a first "]" that comes
            // before the first "[" (a negative substring length), throws; the catch records the
            // error and returns "".
            try
            {
                string unit = "";
                string imperialUnit;

                int begin = label.IndexOf("[");

                if (begin != -1)
                {
                    int end = label.IndexOf("]");
                    if (end != -1)
                    {
                        unit = label.Substring(begin, (end - begin) + 1);
                    }
                    
                }

                imperialUnit = GetImperialUnit(unit);

                if (imperialUnit == "")
                    return label;


                return ChangeUnitInLabel(label, imperialUnit);

                }
            catch (System.Exception ex)
            {
                SetLastErrorTxt(ex.ToString(), ErrorType.LOGIC);
                return "";
            }
        }

        /// <summary>
        /// Forwards to Utility.ConvDecimals; ConvValue and ConvPar round through here.
        /// </summary>
        public static object ConvDecimals(object objValue, object decimals)  
        {
            return Utility.ConvDecimals(objValue, decimals);
        }

        /// <summary>
        /// parameter value with conversion in unit
        /// </summary>
        /// <param name="objValue"></param>
        /// <param name="tmpUnit"></param>
        /// <param name="metricToImperial"></param>
        /// <returns></returns>
        public static object ConvPar(string objValue, string tmpUnit, bool metricToImperial)
        {
            // Only the metric-to-imperial direction converts units, with 0 decimals; otherwise the
            // text is not converted and only goes through ConvDecimals with 0.
            if (metricToImperial)
                return ConvValue(objValue,tmpUnit,true,0);
            else
                return ConvDecimals(objValue,0);
        }

        /// <summary>
        /// Gets the imperial unit.
        /// </summary>
        /// <param name="metricUnit">The metric unit.</param>
        /// <returns></returns>
        internal static string GetImperialUnit(string metricUnit)
        {
            // Matching is exact and case-sensitive; any other text, including "", maps to "",
            // which ConvLabel treats as no conversion. A null argument throws.
            if (metricUnit.Equals("[°C]"))
                return "[F]";
            else if (metricUnit.Equals("[m]"))
                return "[ft]";
            else if (metricUnit.Equals("[Nm]"))
                return "[lbf-ft]";
            else if (metricUnit.Equals("[kW]"))
                return "[HP]";
            else if (metricUnit.Equals("[kgm^2]"))
                return "[lb-ft^2]";
            else if (metricUnit.Equals("[kg]"))
                return "[lb]";
            else if (metricUnit.Equals("[N]"))
                return "[lbf]";
            else if (metricUnit.Equals("[m/s^2]"))
                return "[ft/s^2]";
            else if (metricUnit.Equals("[m/s]"))
                return "[ft/s]";
            else if (metricUnit.Equals("[mm]"))
                return "[in]";
            else if (metricUnit.Equals("[Nm/A]")) 
                return "[lbf-ft/A]";
            else if (metricUnit.Equals("[kg/m^2]"))
                return "[lb/ft^2]";
            else if (metricUnit.Equals("[kg/m^3]"))
                return "[lb/ft^3]";
            return "";
        }

        /// <summary>
        /// Changes the unit in label.
        /// </summary>
        /// <param name="label">The label.</param>
        /// <param name="unit">The unit.</param>
        /// <returns></returns>
        internal static string ChangeUnitInLabel(string label, string unit)
        {
            try
            {
                int begin = label.IndexOf("[");

                if (begin != -1)
                {
                    int end = label.IndexOf("]");
                    if (end != -1)
                    {
                        int imBegin = unit.IndexOf("[");
                        if (imBegin != -1)
                        {
                            int imEnd = unit.IndexOf("]");
                            if (imEnd != -1)
                            {
                                // Keeps the label up to and including its first "[", inserts the
                                // text between the brackets of unit, and keeps the label from its
                                // first "]" on. Example: "Torque [Nm] max" with "[lbf-ft]" has
                                // begin 7 and end 10, giving "Torque [" + "lbf-ft" + "] max" =
                                // "Torque [lbf-ft] max".
                                return (label.Substring(0, begin + 1) + unit.Substring(imBegin + 1, imEnd - imBegin - 1) + label.Substring(end));
                            }
                        }
                    }

                }

                // Returned when either string lacks a "[" or a "]".
                return "";
            }
            catch (System.Exception ex)
            {
                SetLastErrorTxt(ex.ToString(), ErrorType.LOGIC);
                return "";
            }
        }

        /// <summary>
        /// Gets the object in col.
        /// </summary>
        /// <param name="sKey">The s key.</param>
        /// <param name="cCol">The c col.</param>
        /// <returns></returns>
        public static object GetObjectInCol(string sKey, HashList cCol)
        {
            try
            {
                // Any exception from the lookup is recorded as the last error and turned into
                // null.
                return cCol[sKey];
            }
            catch (System.Exception ex)
            {
                SetLastErrorTxt(ex.ToString(), ErrorType.LOGIC);
                return null;
            }
        }

        //metric to imperial conversion

        #region METRIC TO IMPERIAL METHODS

        #region temp
        internal static double FarToCel(float farenHeit)
        {
            // The arithmetic runs in float and is widened to double only on return; 212 gives 100,
            // and CelToFar turns 100 back into 212.
            return ((farenHeit - 32) * 5 / 9);
        }

        internal static double CelToFar(float celsius)
        {
            return ((celsius * 9 / 5) + 32);
        }
        #endregion temp

        #region distance

        /// <summary>
        /// Every pair from here on uses one factor for both directions, multiplying one way and
        /// dividing the other, so a round trip returns the input apart from rounding.
        /// </summary>
        internal static double FootToMeter(float foot)
        {
            return (foot * 0.303);
        }

        /// <summary>
        /// MeterToes the foot.
        /// </summary>
        /// <param name="meters">The meters.</param>
        /// <returns></returns>
        internal static double MeterToFoot(float meters)
        {
            return (meters / 0.303);
        }
        #endregion distance

        #region power
        internal static double HPToKW(float horsePower)
        {
            return (horsePower * 0.746);
        }

        internal static double KWToHP(float kW)
        {
            return (kW / 0.746);
        }
        #endregion power

        #region Torque
        internal static double NmTolbft(float Nm)
        {
            return (Nm * 0.7375);
        }

        internal static double lbftToNm(float lbft)
        {
            return (lbft / 0.7375);
        }
        #endregion Torque

        #region Inertia
        internal static double kgm2Tolbft2(float kgm2)
        {
            return (kgm2 / 0.04214);
        }

        internal static double lbft2Tokgm2(float lbft2)
        {
            return (lbft2 * 0.04214);
        }
        #endregion Inertia

        #region weight
        internal static double lbTokg(float lb)
        {
            return (lb / 2.202);
        }

        internal static double kgTolb(float kg)
        {
            // The (float) cast keeps this product in float precision before widening, unlike the
            // double factors in most other conversions, so the last digits can differ slightly.
            return (kg * (float)2.202);
        }
        #endregion weight

        #region Force
        internal static double NTolbf(float N)
        {
            // Also computed in float because of the cast, as is the reverse conversion below.
            return (N * (float)0.225);
        }

        internal static double lbfToN(float lbf)
        {
            return (lbf / (float)0.225);
        }

        #endregion force

        #region acceleration
        internal static double mpers2Toftpers2(float mpers2)
        {
            return (mpers2 / 0.305);
        }

        internal static double ftpers2Tompers2(float ftpers2)
        {
            return (ftpers2 * 0.305);
        }
        #endregion acceleration

        #region speed
        internal static double mpersToftpers(float mpers)
        {
            return (mpers / 0.305);
        }

        internal static double ftpersTompers(float ftpers)
        {
            return (ftpers * 0.305);
        }
        #endregion speed

        #region length

        internal static double mmToinch(float mm)
        {
            return (mm * 0.0393);
        }

        internal static double inchTomm(float inch)
        {
            return (inch / 0.0393);
        }
        #endregion length

        #region Torque/current

        internal static double NmATolbftA(float NmA)
        {
            return (NmA * 0.7375);
        }

        internal static double lbftAToNmA(float lbftA)
        {
            return (lbftA / 0.7375);
        }
        #endregion Torque/current

        #region density

        internal static double kgperm2Tolbperft2(float kgperm2)
        {
            return (kgperm2 * 0.2049);
        }

        internal static double lbperft2Tokgperm2(float lbperft2)
        {
            return (lbperft2 / 0.2049);
        }

        internal static double kgperm3Tolbperft3(float kgperm3)
        {
            return (kgperm3 * 0.0624);
        }

        internal static double lbperft3Tokgperm3(float lbperft3)
        {
            return (lbperft3 / 0.0624);
        }
        #endregion density

        #endregion METRIC TO IMPERIAL METHODS

        /// <summary>
        /// Captured once, from the culture current on the thread that first uses the class, and
        /// never changed afterwards.
        /// </summary>
        private static readonly CultureInfo LocalCultureInfo = CultureInfo.CurrentCulture;
        /// <summary>
        /// Shared by every caller and thread; each Set call pushes the culture it replaces.
        /// </summary>
        private static Stack<CultureInfo> cultureInfoStack = new Stack<CultureInfo>();
        public static void SetLocalCulture()
        {
            cultureInfoStack.Push(CultureInfo.CurrentCulture);
            // Only CurrentCulture changes, which drives number and date parsing and formatting;
            // CurrentUICulture is left as it is.
            Thread.CurrentThread.CurrentCulture = LocalCultureInfo;
        }

        public static void SetEnglishCulture()
        {
            cultureInfoStack.Push(CultureInfo.CurrentCulture);
            // Creates a new en-US culture on each call and makes it current for the calling thread
            // only.
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
        }

        public static void RestorePreviousCulture()
        {
            // The bottom entry is never popped. Example: after one constructor call the stack
            // holds the local culture; SetEnglishCulture pushes the current culture, making two
            // entries, and the next restore pops it back; a further restore finds one entry and
            // just reapplies LocalCultureInfo. Because the stack is shared but the culture is per
            // thread, a restore on one thread can pop an entry pushed by another.
            if (cultureInfoStack.Count > 1)
            {
                CultureInfo ci = cultureInfoStack.Pop();
                Thread.CurrentThread.CurrentCulture = ci;
            }
            else
            {
                Thread.CurrentThread.CurrentCulture = LocalCultureInfo;
            }
        }
        #endregion METHODS
    }
}
