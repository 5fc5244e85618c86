/*
 * Builds the row tables that describe the result fields shown for motors, inverters, supply units
 * and transformers. Each row holds four strings: a key, a display label, a category tag (CAT,
 * RESGRID or RES) and a unit. Each public method chooses fragments from its selector argument and
 * joins them with Array.Copy into one string[n,4]. It then adds that table to the caller's
 * Hashtable under a fixed key. Array.Copy treats a two-dimensional array as one row-major run, so
 * every offset and length is a count of elements (rows × 4). The methods share no state;
 * GetInverterResults takes its common rows from getInverterResGrid.
 */
namespace DRAVEVIO.MCSize.Parameters
{
    using DRAVEVIO.MCSize.Globals;
    using System;
    using System.Collections;

    public partial class Parameters
    {
        /// <summary>
        /// Chooses one of two layouts from the motor type: catalog rows, then grid rows, then the
        /// eight shared result rows.
        /// </summary>
        public static void GetMotorResults(string motorType, Hashtable ht)
        {
            // The parse ignores case. A name that is not a MotorType member throws
            // ArgumentException, and a null name throws ArgumentNullException.
            MotorType type = (MotorType) Enum.Parse(typeof(MotorType), motorType, true);
            string[,] motorResults = null;
            switch (type)
            {
                case MotorType.GeneralPurpose:
                case MotorType.MCIMServo:
                case MotorType.Dynaric:
                    // 33 rows is 15 standard catalog rows, plus 10 grid rows, plus 8 result rows.
                    motorResults = new string[0x21, 4];
                    break;

                default:
                    // 35 rows is 18 servo catalog rows, plus 9 grid rows, plus 8 result rows.
                    motorResults = new string[0x23, 4];
                    break;
            }
            // Column order is key, label, category and unit. The copies below depend on this fixed
            // width of 4.
            string[,] standardCatalog = new string[15, 4] { 
                { "TypeDesignation", "TypeDesignation", "CAT", "" }, { "PU", "PU", "CAT", "" }, { "Catno", "Catno", "CAT", "" }, { "Voltage", "Voltage [V]", "CAT", "[V]" }, { "Frequency", "Frequency [Hz]", "CAT", "[Hz]" }, { "Power", "Power [kW]", "CAT", "[kW]" }, { "Torque", "Nominal torque [Nm] ", "CAT", "[Nm]" }, { "Tmax", "Tmax/Tn ", "CAT", "" }, { "Current", "Nominal current [A] ", "CAT", "[A]" }, { "Speed", "Nominal speed [rpm]", "CAT", "[rpm]" }, 
                { "MaxSpeed", "Max speed [rpm]", "CAT", "[rpm]" }, { "Poles", "Poles", "CAT", "" }, { "Efficiency", "Efficiency [%] ", "CAT", "[%]" }, { "TempRiseClass", "Temperature rise class", "CAT", "" }, { "Jrot", "Inertia [kgm^2] ", "CAT", "[kgm^2]" }
             };
            // The servo catalog has no Voltage row. It adds the stall torques, stall current, back
            // EMF, cooling and torque constant rows.
            string[,] servoCatalog = new string[0x12, 4] { 
                { "TypeDesignation", "TypeDesignation", "CAT", "" }, { "PU", "PU", "CAT", "" }, { "Catno", "Catno", "CAT", "" }, { "Frequency", "Frequency [Hz]", "CAT", "[Hz]" }, { "Power", "Power [kW]", "CAT", "[kW]" }, { "Torque", "Nominal torque [Nm] ", "CAT", "[Nm]" }, { "ConstTorque", "Const. stall torque [Nm] ", "CAT", "[Nm]" }, { "PeakTorque", "Peak stall torque [Nm] ", "CAT", "[Nm]" }, { "PeakCurrent", "Stall current [A] ", "CAT", "[A]" }, { "Current", "Nominal current [A] ", "CAT", "[A]" }, { 
                    "Speed", "Nominal speed [rpm]", "CAT", "[rpm]"
                 }, { "MaxSpeed", "Max speed [rpm]", "CAT", "[rpm]" }, { "Poles", "Poles", "CAT", "" }, { "BackEMF", "Back EMF [V]", "CAT", "[V]" }, { "Cooling", "Cooling", "CAT", "" }, { "TempRiseClass", "Temperature rise class", "CAT", "" }, 
                { "Jrot", "Inertia [kgm^2] ", "CAT", "[kgm^2]" }, { "kt", "Torque constant [Nm/A]", "CAT", "[Nm/A]" }
             };
            // The servo grid below is this table without the MargTemp row.
            string[,] standardResGrid = new string[10, 4] { 
                { "ReqTnrms", "ReqTnrms [Nm]", "RESGRID", "[Nm]" }, { "ReqTnmin", "ReqTnmin [Nm]", "RESGRID", "[Nm]" }, { "ResTnrms", "ResTnrms [Nm]", "RESGRID", "[Nm]" }, { "ResTnmin", "ResTnmin [Nm]", "RESGRID", "[Nm]" }, { "MargTnrms", "MargTnrms [%]", "RESGRID", "[Nm]" }, { "MargTnmin", "MargTnmin [%]", "RESGRID", "[Nm]" }, { "MargTemp", "MargTemp [%]", "RESGRID", "[%]" }, { "ReqPnrms", "ReqPnrms [kW]", "RESGRID", "[kW]" }, { "ResPnrms", "ResPnrms [kW]", "RESGRID", "[kW]" }, 
                { "MargPnrms", "MargPnrms [%]", "RESGRID", "[%]" }
             };
            string[,] servoResGrid = new string[9, 4] { 
                { "ReqTnrms", "ReqTnrms [Nm]", "RESGRID", "[Nm]" }, { "ReqTnmin", "ReqTnmin [Nm]", "RESGRID", "[Nm]" }, { "ResTnrms", "ResTnrms [Nm]", "RESGRID", "[Nm]" }, { "ResTnmin", "ResTnmin [Nm]", "RESGRID", "[Nm]" }, { "MargTnrms", "MargTnrms [%]", "RESGRID", "[Nm]" }, { "MargTnmin", "MargTnmin [%]", "RESGRID", "[Nm]" }, { "ReqPnrms", "ReqPnrms [kW]", "RESGRID", "[kW]" }, { "ResPnrms", "ResPnrms [kW]", "RESGRID", "[kW]" }, { "MargPnrms", "MargPnrms [%]", "RESGRID", "[%]" }
             };
            string[,] motorResValues = new string[8, 4] { 
                { "IsUserValues", "IsUserValues", "RES", "" }, { "DimState", "DimState", "RES", "" }, { "MotLosses", "MotLosses [kW]", "RES", "[kW]" }, { "InertiaRatio", "InertiaRatio", "RES", "" }, { "Imax", "Imax [A]", "RES", "[A]" }, { "Irms", "Irms [A]", "RES", "[A]" }, { "Mmax_motor", "Max.air gap torque [Nm]", "RES", "[Nm]" }, { "Mrms_motor", "RMS torque [Nm]", "RES", "[Nm]" }
             };
            // This switch must group the types exactly as the first one does. Otherwise the copies
            // would overrun the allocated table or leave rows null.
            switch (type)
            {
                case MotorType.GeneralPurpose:
                case MotorType.MCIMServo:
                case MotorType.Dynaric:
                    // 60 elements is 15 rows × 4. The grid starts at element 60 (row 15) and the
                    // result rows start at element 100 (row 25). The copy ends at element 132,
                    // which is 33 × 4.
                    Array.Copy(standardCatalog, 0, motorResults, 0, 60);
                    Array.Copy(standardResGrid, 0, motorResults, 60, 40);
                    Array.Copy(motorResValues, 0, motorResults, 100, 0x20);
                    break;

                default:
                    // 0x48 is 72, or 18 rows × 4. 0x24 is 9 rows, and 0x6c is 108, or row 27. The
                    // last copy ends at element 140, which is 35 × 4.
                    Array.Copy(servoCatalog, 0, motorResults, 0, 0x48);
                    Array.Copy(servoResGrid, 0, motorResults, 0x48, 0x24);
                    Array.Copy(motorResValues, 0, motorResults, 0x6c, 0x20);
                    break;
            }
            // Hashtable.Add throws ArgumentException if the key is already present, so ht must not
            // already hold an entry under this key.
            ht.Add("", motorResults);
        }

        /// <summary>
        /// Builds a new 15-row table on each call, so the caller can copy from it freely. The RES
        /// rows come first and the RESGRID margin rows follow.
        /// </summary>
        private static void getInverterResGrid(out string[,] retDriveResultValue)
        {
            retDriveResultValue = new string[15, 4] { 
                { "Irms", "RMS -current [A]", "RES", "[A]" }, { "Immax", "Max -current [A]", "RES", "[A]" }, { "DimState", "DimState", "RES", "" }, { "DriveLosses", "DriveLosses [kW]", "RES", "[kW]" }, { "ReqImax", "ReqImax [A]", "RESGRID", "[A]" }, { "ResImax", "ResImax [A]", "RESGRID", "[A]" }, { "MargImax", "MargImax [%]", "RESGRID", "[%]" }, { "ReqIcont", "ReqIcont [A]", "RESGRID", "[A]" }, { "ResIcont", "ResIcont [A]", "RESGRID", "[A]" }, 
                { "MargIcont", "MargIcont [%]", "RESGRID", "[%]" }, { "ReqPmax", "ReqPmax [kW]", "RESGRID", "[kW]" }, { "ResPmax", "ResPmax [kW]", "RESGRID", "[kW]" }, { "MargPmax", "MargPmax", "RESGRID", "[%]" }, { "Temperature", "Dyn current limit", "RESGRID", "[%]" }, { "CurrentIntegrator", "Current integrator level", "RESGRID", "[%]" }
             };
        }

        /// <summary>
        /// Reads driveType as positional flag characters. Index 0 selects 10 or 11 catalog rows,
        /// index 1 set to '1' adds chopper rows, index 2 set to '1' adds resistor rows, and index 3
        /// other than '0' adds option rows.
        /// </summary>
        public static void GetInverterResults(string driveType, Hashtable ht)
        {
            string[,] driveResults = null;
            int length = 0;
            int startIndex = 0;
            int catalogRows = 0;
            string[,] resGrid = null;
            string[,] catalog = null;
            bool hasOptions = false;
            // Index 3 is read only when it exists, so a three-character string means no options.
            // Indexes 0 to 2 are read later without a length check, so a shorter string throws
            // IndexOutOfRangeException.
            if ((driveType.Length >= 4) && (driveType[3] != '0'))
            {
                hasOptions = true;
                // This variant has Overload as its seventh row where the other has ACChoke. Both
                // have 11 rows, so every later offset stays the same.
                catalog = new string[11, 4] { 
                    { "TypeDesignation", "TypeDesignation", "CAT", "" }, { "Voltage", "Voltage [V]", "CAT", "[V]" }, { "Pn", "Nominal power [kW]", "CAT", "[kW]" }, { "Inn", "Nominal current [A]", "CAT", "[A]" }, { "Icont", "Continous current [A]", "CAT", "[A]" }, { "Ipeak", "Imax [A]", "CAT", "[A]" }, { "Overload", "Overload", "CAT", "" }, { "NominalACChoke", "Nominal AC choke [uH]", "CAT", "[uH]" }, { "defIPClass", "IP class", "CAT", "" }, 
                    { "SwFre", "Nominal fsw [kHz]", "CAT", "[kHz]" }, { "TcoldPlate", "Cold plate temperature [C]", "CAT", "[C]" }
                 };
            }
            else
            {
                catalog = new string[11, 4] { 
                    { "TypeDesignation", "TypeDesignation", "CAT", "" }, { "Voltage", "Voltage [V]", "CAT", "[V]" }, { "Pn", "Nominal power [kW]", "CAT", "[kW]" }, { "Inn", "Nominal current [A]", "CAT", "[A]" }, { "Icont", "Continous current [A]", "CAT", "[A]" }, { "Ipeak", "Imax [A]", "CAT", "[A]" }, { "ACChoke", "Included AC choke [uH]", "CAT", "[uH]" }, { "NominalACChoke", "Nominal AC choke [uH]", "CAT", "[uH]" }, { "defIPClass", "IP class", "CAT", "" }, 
                    { "SwFre", "Nominal fsw [kHz]", "CAT", "[kHz]" }, { "TcoldPlate", "Cold plate temperature [C]", "CAT", "[C]" }
                 };
            }
            string[,] chopper = new string[3, 4] { { "Chopper", "Braking chopper", "CAT", "" }, { "CRmin", "Minimum resistance [ohm]", "CAT", "[ohm]" }, { "CUdc", "Max dc voltage [V]", "CAT", "[V]" } };
            string[,] resistor = new string[5, 4] { { "Resistor", "Braking resistor ", "CAT", "" }, { "ResistorTypeDes", "Type ", "CAT", "" }, { "BREmax", "Maximum power [W]", "CAT", "[W]" }, { "BRPn", "Nominal power [W]", "CAT", "[W]" }, { "BRR", "Resistor [ohm]", "CAT", "" } };
            string[,] options = new string[5, 4] { { "Options", "Options", "CAT", "" }, { "ACChokeType", "AC choke", "CAT", "" }, { "DCChokeType", "DC choke", "CAT", "" }, { "BrakingResistorType", "Braking resistor", "CAT", "" }, { "EMCFilterType", "EMC filter", "CAT", "" } };
            getInverterResGrid(out resGrid);
            string[,] bcTemperature = new string[1, 4] { { "BCTemperature", "BrakingChopper temp", "RESGRID", "[%]" } };
            string[,] dcPower = new string[2, 4] { { "Pdcmin", "pdcmin breaking", "RESGRID", "[kW]" }, { "Pdcavg", "pdcavg breaking", "RESGRID", "[kW]" } };
            // A '0' here keeps only the first 10 catalog rows, which drops TcoldPlate. The base
            // length is then 10 + 15 = 25, or 30 with the 5 option rows.
            if (driveType[0] == '0')
            {
                length = hasOptions ? 30 : 0x19;
                catalogRows = 10;
            }
            else
            {
                length = hasOptions ? 0x1f : 0x1a;
                catalogRows = 11;
            }
            // Only the character '1' enables this section. Any other character skips it, both here
            // and at the matching copy below.
            if (driveType[1] == '1')
            {
                length += 4;
            }
            if (driveType[2] == '1')
            {
                // 7 rows is 5 resistor rows plus 2 DC power rows.
                length += 7;
            }
            driveResults = new string[length, 4];
            // This is the element offset just past the catalog and result grid. For example, 11
            // catalog rows give (11 + 15) × 4 = 104.
            startIndex = (catalogRows + 15) * 4;
            // Trace for "1110": there are no options, the table has 26 + 4 + 7 = 37 rows, and the
            // chopper starts at element 104. The chopper temperature row sits at 116, the resistor
            // starts at 120 and the DC power rows end at 148, which is 37 × 4.
            Array.Copy(catalog, 0, driveResults, 0, catalogRows * 4);
            Array.Copy(resGrid, 0, driveResults, catalogRows * 4, 60);
            if (driveType[1] == '1')
            {
                Array.Copy(chopper, 0, driveResults, startIndex, 12);
                Array.Copy(bcTemperature, 0, driveResults, startIndex + 12, 4);
                // 0x10 is 16 elements, the 4 rows just written.
                startIndex += 0x10;
            }
            if (driveType[2] == '1')
            {
                Array.Copy(resistor, 0, driveResults, startIndex, 20);
                Array.Copy(dcPower, 0, driveResults, startIndex + 20, 8);
                // 0x1c is 28 elements, the 7 rows just written.
                startIndex += 0x1c;
            }
            if (hasOptions)
            {
                // The options block always comes last, so it lands after whichever optional
                // sections came before it. Its 5 rows are already counted in the base lengths of
                // 30 and 31.
                Array.Copy(options, 0, driveResults, startIndex, 20);
            }
            ht.Add("", driveResults);
            catalog = null;
            chopper = null;
            resGrid = null;
            bcTemperature = null;
        }

        /// <summary>
        /// Result table of the line converter under the "" key, in the layout of
        /// GetInverterResults. evaluatePower "1" (any cooling other than air) adds the cold plate
        /// temperature row.
        /// </summary>
        public static void GetSupplyResults(string evaluatePower, Hashtable ht)
        {
            string[,] catalog = new string[11, 4] { 
                { "TypeDesignation", "TypeDesignation", "CAT", "" }, { "Voltage", "Voltage [V]", "CAT", "[V]" }, { "Pn", "Nominal power [kW]", "CAT", "[kW]" }, { "Inn", "Nominal current [A]", "CAT", "[A]" }, { "Icont", "Continous current [A]", "CAT", "[A]" }, { "Ipeak", "Imax [A]", "CAT", "[A]" }, { "FrameType", "Frame type", "CAT", "" }, { "defIPClass", "IP class", "CAT", "" }, { "SwFre", "Nominal fsw [kHz]", "CAT", "[kHz]" }, 
                { "Filter", "Line filter", "CAT", "" }, { "TcoldPlate", "Cold plate temperature [C]", "CAT", "[C]" }
             };
            string[,] resGrid = new string[21, 4] { 
                { "Irms", "RMS -current [A]", "RES", "[A]" }, { "Immax", "Max -current [A]", "RES", "[A]" }, { "DimState", "DimState", "RES", "" }, { "DriveLosses", "DriveLosses [kW]", "RES", "[kW]" }, { "CycleTime", "Cycle time [s]", "RES", "[s]" }, { "PdcMax", "Pdc max [kW]", "RES", "[kW]" }, { "PdcMin", "Pdc min [kW]", "RES", "[kW]" }, 
                { "ReqImax", "ReqImax [A]", "RESGRID", "[A]" }, { "ResImax", "ResImax [A]", "RESGRID", "[A]" }, { "MargImax", "MargImax [%]", "RESGRID", "[%]" }, { "ReqIcont", "ReqIcont [A]", "RESGRID", "[A]" }, { "ResIcont", "ResIcont [A]", "RESGRID", "[A]" }, { "MargIcont", "MargIcont [%]", "RESGRID", "[%]" }, 
                { "ReqPmax", "ReqPmax [kW]", "RESGRID", "[kW]" }, { "ResPmax", "ResPmax [kW]", "RESGRID", "[kW]" }, { "MargPmax", "MargPmax", "RESGRID", "[%]" }, { "ReqPmin", "ReqPmin [kW]", "RESGRID", "[kW]" }, { "ResPmin", "ResPmin [kW]", "RESGRID", "[kW]" }, { "MargPmin", "MargPmin", "RESGRID", "[%]" }, 
                { "Temperature", "Dyn current limit", "RESGRID", "[%]" }, { "TjMargin", "Tj margin", "RESGRID", "[%]" }
             };
            // Without cold plate only the first 10 catalog rows are copied.
            int catalogRows = (evaluatePower == "1") ? 11 : 10;
            // With "1" the table has 32 rows and the grid starts at element 44. Any other value,
            // null included, gives 31 rows with the grid starting at element 40.
            string[,] supplyResults = new string[catalogRows + 21, 4];
            Array.Copy(catalog, 0, supplyResults, 0, catalogRows * 4);
            // The first seven grid rows are RES and the remaining fourteen are RESGRID margin
            // rows.
            Array.Copy(resGrid, 0, supplyResults, catalogRows * 4, 21 * 4);
            ht.Add("", supplyResults);
        }

        /// <summary>
        /// The layout is fixed at 9 rows with no selector: seven catalog rows, then two result
        /// rows.
        /// </summary>
        public static void GetTrafoResults(Hashtable ht)
        {
            string[,] trafoResults = new string[9, 4] { 
                { "TypeDesignation", "Type Designation", "CAT", "" }, { "VectorGroup", "Vector group", "CAT", "" }, { "Frequency", "Frequency", "CAT", "[Hz]" }, { "WindingNo", "Winding No", "CAT", "" }, { "Power", "Rated power [kVA]", "CAT", "[kVA]" }, { "NoLoadLosses", "No load losses [kW]", "CAT", "[kW]" }, { "Zk", "Zk", "CAT", "" }, { "CalcLoadPower", "Calc load power [kVA]", "RES", "[kVA]" }, { "DimState", "DimState", "RES", "" }
             };
            // As in the other methods, Add throws if ht already holds this key.
            ht.Add("", trafoResults);
        }
    }
}
