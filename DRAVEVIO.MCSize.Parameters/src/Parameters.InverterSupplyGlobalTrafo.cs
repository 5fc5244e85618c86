/*
 * Supplies the parameter catalogues for four unit kinds: inverter, supply, global project settings
 * and transformer. Each kind has a pair of methods. One lists its parameters as rows of eleven
 * strings. The other takes one parameter name and returns that parameter's options or limits as
 * rows of five strings. Both hand their table back by adding it to the caller's Hashtable under
 * the empty-string key, so each Hashtable can receive only one table. Some list rows name other
 * parameters in their later columns, and the matching option rows carry values in their third and
 * fourth columns.
 */
using System;
using System.Collections;
using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.Parameters
{
    public partial class Parameters
    {
        /// <summary>
        /// Builds the inverter parameter list as a 15 by 11 string array. Column 0 is the name, and
        /// every name here has a matching case in GetInverterParDetails. Column 1 is the value kind
        /// (ENUM, TXT, NUM, ARRAY or TEXT), column 2 the label, column 3 the unit text and column 4
        /// a category such as PROD, LOAD, REQ or REQUEST. Later columns name other parameters:
        /// ProdTypes in column 5 and RequiredType in column 7, plus Cooling and Motor in columns 9
        /// and 10 for SwitchFreq.
        /// </summary>
        public static void GetInverterParameters(Hashtable ht)
        {
            string[,] parData1 =
            {
                {"ProdTypes",         	"ENUM",     "",         "",         	"PROD",		"",         "",     		"",     "",     "", ""},
                {"LoadType",        	"ENUM",     "Load type",""          ,	"LOAD",   	"",     	"",     		"",     "",     "", ""},
                {"Name",        		"TXT",      "Name",		""          ,	"REQ",   	"",     	"",     		"",     "",     "", ""},
                {"Amount",         		"NUM",      "Inverter amount","",		"REQ",		"",			"",				"",		"",		"", ""},
                {"RequiredType",	    "ENUM",     "Type",		"",			"REQ",		"ProdTypes","",				"",		"",		"", ""},
                {"Cooling",    			"ENUM",     "Cooling",	"",			"REQ",		"ProdTypes","",	"RequiredType",		"",		"", ""},
                {"ACChoke",         	"ENUM",     "AC choke",	"",			"REQ",		"ProdTypes","",	"RequiredType",		"",		"", ""},
                {"IPClass",         	"ENUM",     "IP class",	"",			"REQ",		"ProdTypes","",	"RequiredType",		"",		"", ""},
                {"OverloadMode",		"ENUM",     "Overload mode","",		"REQ",		"ProdTypes","",	"RequiredType",		"",		"", ""},
                {"SwitchFreq",  		"ENUM",     "Switching frequency","",	"REQ",		"ProdTypes","",	"RequiredType",		"",		"Cooling","Motor"},
                {"BreakingChopper",		"ENUM",     "Braking chopper","",		"REQ",		"ProdTypes","",				"",		"",		"", ""},
                {"BreakingResistor",	"ENUM",     "Braking resistor","",		"REQ",		"",			"",				"",		"",		"", ""},
                {"SegmentData",			"ARRAY",    "SegmentData",	"",			"LOAD",		"",     	"",     		"",     "",     "", ""},
                {"ReqTypeDes",			"TEXT",      "",		"",		"REQUEST",		"",		"",		"",     "",     "", ""},
                {"ReqSelection",		"ENUM",     "",		"",		"REQUEST",		"",		"",		"",     "",     "", ""}
            };
            // Hashtable.Add throws ArgumentException when the key is already present, so the
            // caller must pass a table without an empty-string entry. A second call on the same
            // Hashtable fails.
            ht.Add("", parData1);
        }

        /// <summary>
        /// Returns the option or limit rows for one inverter parameter name under the empty-string
        /// key. Each row has five columns: a text, a value, then two columns that, where filled,
        /// line up with the ProdTypes and RequiredType names in that parameter's list row.
        /// Enumerations end with a Default row whose column 1 is the preset value. Numbers use
        /// Decimals, MinValue, MaxValue and Default rows, and text uses MaxLen and Default. It is
        /// the only detail method here that is not static, and its OverloadMode case assigns
        /// Overload.
        /// </summary>
        public void GetInverterParDetails(string parName, Hashtable ht)
        {
            // Stays null when parName matches no case. Hashtable accepts null values, so an
            // unknown name adds a null entry instead of throwing.
            string[,] parData = null;

            // A string switch compares ordinally and case-sensitively, so the name must match
            // column 0 of GetInverterParameters exactly.
            switch (parName)
            {
                case "ProdTypes":
                    // Two product families with values 0 and 1. Later tables use these values in
                    // column 2; for example, RequiredType lists six types under 0 but only ACSM1
                    // under 1.
                    string[,] parData1 =
                    {
                        {"MCSD", "0", "", "", ""},
                        {"MCMD", "1", "", "", ""},
                        {"Default", "0", "", "", ""}
                    };
                    parData = parData1;
                    break;

                case "Name":
                    string[,] parData2 =
                    {
                        {"MaxLen", "25", "", "", ""},
                        {"Default", "[drive]", "", "", ""}
                    };
                    parData = parData2;
                    break;

                case "Amount":
                    string[,] parData3 =
                    {
                        {"Decimals", "0", "", "", ""},
                        {"MinValue", "1", "", "", ""},
                        {"MaxValue", "100", "", "", ""},
                        {"Default", "1", "", "", ""}
                    };
                    parData = parData3;
                    break;

                case "RequiredType":
                    // Type values 0 to 5 appear only with column 2 at 0. With column 2 at 1, the
                    // single option is ACSM1 with value 0, so the later tables either key column 3
                    // on 0 for that family or leave it empty.
                    string[,] parData4 =
                    {
                        {"ACSM1", "0", "0", "", ""},
                        {"MicroFlex", "1", "0", "", ""},
                        {"MicroFlex e100", "2", "0", "", ""},
                        {"MicroFlex e150", "3", "0", "", ""},
                        {"MotiFlex e100", "4", "0", "", ""},
                        {"MotiFlex e180", "5", "0", "", ""},
                        {"ACSM1", "0", "1", "", ""},
                        {"Default", "0", "", "", ""}
                    };
                    parData = parData4;
                    break;

                case "Cooling":
                    // Traced: with column 2 at 0 and column 3 at 0, both Air cooled and Cold plate
                    // are listed. With column 3 at 1 to 5, only Air cooled is listed. With column
                    // 2 at 1, column 3 is empty and both options appear. The Default value 0 is
                    // Air cooled, which exists in every one of these combinations.
                    string[,] parData5 =
                    {
                        {"Air cooled", "0", "0", "0", ""},
                        {"Cold plate", "1", "0", "0", ""},
                        {"Air cooled", "0", "0", "1", ""},
                        {"Air cooled", "0", "0", "2", ""},
                        {"Air cooled", "0", "0", "3", ""},
                        {"Air cooled", "0", "0", "4", ""},
                        {"Air cooled", "0", "0", "5", ""},
                        {"Air cooled", "0", "1", "", ""},
                        {"Cold plate", "1", "1", "", ""},
                        {"Default", "0", "", "", ""}
                    };
                    parData = parData5;
                    break;

                case "ACChoke":
                    // No and Yes are listed for column 2 at 0 with column 3 at 0, and for column 2
                    // at 1 with column 3 empty. The Default row presets value 1 (Yes) and fills
                    // column 2 with 0.
                    string[,] parData6 =
                    {
                        {"No", "0", "0", "0", ""},
                        {"Yes", "1", "0", "0", ""},
                        {"No", "0", "1", "", ""},
                        {"Yes", "1", "1", "", ""},
                        {"Default", "1", "0", "", ""}
                    };
                    parData = parData6;
                    break;

                case "IPClass":
                    // Follows the same shape as ACChoke, with Not specified and IP20 as the two
                    // options. The Default value 0 is Not specified.
                    string[,] parData7 =
                    {
                        {"Not specified", "0", "0", "0", ""},
                        {"IP20", "1", "0", "0", ""},
                        {"Not specified", "0", "1", "", ""},
                        {"IP20", "1", "1", "", ""},
                        {"Default", "0", "", "", ""}
                    };
                    parData = parData7;
                    break;

                case "OverloadMode":
                    // Builds a new OverloadMode on every request for this name and stores it in
                    // Overload, replacing any earlier one. The rows for this case come from its
                    // GetParameterDetails, not from a literal table.
                    Overload = new OverloadMode(Utility.perDrive);
                    parData = Overload.GetParameterDetails();
                    break;


                case "SwitchFreq":
                    // Traced by columns 2 and 3: the combinations 0/0, 0/4, 0/5 and 1/0 offer 4, 8
                    // and 16 kHz, while 0/1, 0/2 and 0/3 offer only 8 kHz. The Default value 1 is
                    // 8 kHz, which is present in each of these combinations. The SwitchFreq list
                    // row also names Cooling and Motor in columns 9 and 10, but no row here fills
                    // column 4.
                    string[,] parData8 =
                    {
                        {"4 kHz", "0", "0", "0", ""},
                        {"8 kHz", "1", "0", "0", ""},
                        {"16 kHz", "2", "0", "0", ""},
                        {"8 kHz", "1", "0", "1", ""},
                        {"8 kHz", "1", "0", "2", ""},
                        {"8 kHz", "1", "0", "3", ""},
                        {"4 kHz", "0", "0", "4", ""},
                        {"8 kHz", "1", "0", "4", ""},
                        {"16 kHz", "2", "0", "4", ""},
                        {"4 kHz", "0", "0", "5", ""},
                        {"8 kHz", "1", "0", "5", ""},
                        {"16 kHz", "2", "0", "5", ""},
                        {"4 kHz", "0", "1", "0", ""},
                        {"8 kHz", "1", "1", "0", ""},
                        {"16 kHz", "2", "1", "0", ""},
                        {"Default", "1", "", "", ""}
                    };
                    parData = parData8;
                    break;

                case "LoadType":
                    // Two load forms with values 0 and 1, and 0 as the default. In
                    // GetSupplyParameters the same name is a NUM limited to 0 or 1 instead.
                    string[,] parData9 =
                    {
                        {"Simple cyclic", "0", "", "", ""},
                        {"Multiform cyclic", "1", "", "", ""},
                        {"Default", "0", "", "", ""}
                    };
                    parData = parData9;
                    break;

                case "SegmentData":
                    // For this ARRAY parameter, the rows name the six fields of one segment, each
                    // with a number in column 1. Unlike the ENUM and NUM tables, there is no
                    // Default row.
                    string[,] parData10 =
                    {
                        {"CurveType", "0", "", "", ""},
                        {"Time", "-90000", "", "", ""},
                        {"Speed", "90000", "", "", ""},
                        {"Distance", "0", "", "", ""},
                        {"SegmentType", "1", "", "", ""},
                        {"AccelDecl", "0", "", "", ""}
                    };
                    parData = parData10;
                    break;

                case "BreakingChopper":
                    // Every row, including Default, has column 2 at 0, lining up with the
                    // ProdTypes name in column 5 of its list row. No options are listed for
                    // ProdTypes value 1.
                    string[,] parData11 =
                    {
                        {"Ignored", "0", "0", "", ""},
                        {"Internal", "1", "0", "", ""},
                        {"Default", "0", "0", "", ""}
                    };
                    parData = parData11;
                    break;

                case "BreakingResistor":
                    // No column 2 values appear here, matching the BreakingResistor list row,
                    // which names no other parameter.
                    string[,] parData12 =
                    {
                        {"Not considered", "0", "", "", ""},
                        {"Selected", "1", "", "", ""},
                        {"Default", "0", "", "", ""}
                    };
                    parData = parData12;
                    break;

                case "ReqTypeDes":
                    // Allows text up to 45 characters, longer than the 25 allowed for Name.
                    string[,] parData13 =
                    {
                        {"MaxLen", "45", "", "", ""},
                        {"Default", "[undefined]", "", "", ""}
                    };
                    parData = parData13;
                    break;

                case "ReqSelection":
                    // Three selection states with value 0 (Not dimensioned) as the default. The
                    // supply and transformer tables repeat these four rows.
                    string[,] parData14 =
                    {
						{"Not dimensioned", "0", "", "", ""},
						{"DriveSize", "1", "", "", ""},
						{"User", "2", "", "", ""},
						{"Default", "0", "", "", ""}
                    };
                    parData = parData14;
                    break;
            }

            ht.Add("", parData);
        }

        /// <summary>
        /// Lists the twelve supply parameters in the same eleven-column layout as
        /// GetInverterParameters. No row names another parameter in columns 5 to 10, and every
        /// supply option table leaves columns 2 and 3 empty.
        /// </summary>
        public static void GetSupplyParameters(Hashtable ht)
        {
            string[,] parData1 =
            {
                {"ProdTypes", 		"ENUM",     "",         	"",     	"PROD",		"",     		"",     		"",     "",     "", ""},
                {"Name",         	"TXT",      "Name",     	"",     	"REQ",   	"",     		"",     		"",     "",     "", ""},
                {"Amount",         	"NUM",      "Supply amount","",			"REQ",		"",				"",				"",		"",		"", ""},
                {"RequiredType",	"ENUM",     "Type",			"",			"REQ",		"",				"",				"",		"",		"", ""},
                {"LineFilter",    	"ENUM",     "Line filter",	"",			"REQ",		"",				"",				"",		"",		"", ""},
                {"IPClass",         "ENUM",     "IP class",		"",			"REQ",		"",				"",				"",		"",		"", ""},
                {"SwitchFreq",      "ENUM",     "Switching frequency","",	"REQ",		"",				"",				"",		"",		"", ""},
                {"LoadCycle",       "ARRAY",    "Load Cycle",	"",     	"LOAD",		"",				"",				"",		"",		"", ""},
                {"LoadProfile",     "ARRAY",    "Load Profiles","",			"LOAD",		"",				"",				"",		"",		"", ""},
                {"LoadType",		"NUM",    	"Load Selection","",		"LOAD",		"",				"",				"",		"",		"", ""},
                {"ReqTypeDes",		"TEXT",     "",				"",			"REQUEST",	"",				"",				"",		"",		"", ""},
                {"ReqSelection",	"ENUM",     "",			"",				"REQUEST",	"",				"",				"",		"",		"", ""}
            };
            ht.Add("", parData1);
        }

        /// <summary>
        /// Static counterpart of GetInverterParDetails for supply names; every name in
        /// GetSupplyParameters has a case here. An unmatched name leaves parData null, and that
        /// null is added as the value.
        /// </summary>
        public static void GetSupplyParDetails(string parName, Hashtable ht)
        {
            string[,] parData = null;

            switch (parName)
            {
                case "ProdTypes":
                    string[,] parData1 =
                    {
                        {"MCSD", "0", "", "", ""},
                        {"MCMD", "1", "", "", ""},
                        {"Default", "0", "", "", ""}
                    };
                    parData = parData1;
                    break;

                case "Name":
                    // Same 25-character limit as the inverter Name, with its own placeholder
                    // default.
                    string[,] parData2 =
                    {
                        {"MaxLen", "25", "", "", ""},
                        {"Default", "[supply unit]", "", "", ""}
                    };
                    parData = parData2;
                    break;

                case "Amount":
                    string[,] parData3 =
                    {
                        {"Decimals", "0", "", "", ""},
                        {"MinValue", "1", "", "", ""},
                        {"MaxValue", "100", "", "", ""},
                        {"Default", "1", "", "", ""}
                    };
                    parData = parData3;
                    break;

                case "RequiredType":
                    // Unlike the inverter RequiredType, the options here are two cooling forms,
                    // with value 0 (Air cooled) as the default.
                    string[,] parData4 =
                    {
                        {"Air cooled", "0", "", "", ""},
                        {"Cold plate", "1", "", "", ""},
                        {"Default", "0", "", "", ""}
                    };
                    parData = parData4;
                    break;

                case "LineFilter":
                    // Has a single option, value 0, which is also the default, so the list offers
                    // no alternative.
                    string[,] parData5 =
                    {
                        {"Included", "0", "", "", ""},
                        {"Default", "0", "", "", ""}
                    };
                    parData = parData5;
                    break;

                case "IPClass":
                    string[,] parData6 =
                    {
                        {"Not specified", "0", "", "", ""},
                        {"IP20", "1", "", "", ""},
                        {"Default", "0", "", "", ""}
                    };
                    parData = parData6;
                    break;

                case "SwitchFreq":
                    // Five frequencies with values 0 to 4, and 0 (3 kHz) as the default. The same
                    // index means different things in the two tables: value 0 is 3 kHz here but 4
                    // kHz in the inverter table.
                    string[,] parData7 =
                    {
                        {"3 kHz", "0", "", "", ""},
                        {"4 kHz", "1", "", "", ""},
                        {"5 kHz", "2", "", "", ""},
                        {"8 kHz", "3", "", "", ""},
                        {"16 kHz", "4", "", "", ""},
                        {"Default", "0", "", "", ""}
                    };
                    parData = parData7;
                    break;

                case "LoadProfile":
                    // Fields of one profile entry for the ARRAY parameter. C# allows the trailing
                    // comma after the last row and adds no row for it, so the table has three
                    // rows.
                    string[,] parData8 =
                    {
                        {"ID", "0", "", "", ""},
                        {"PhaseShift", "0", "", "", ""},
                        {"Speed", "90000", "", "", ""},
                    };
                    parData = parData8;
                    break;

                case "LoadCycle":
                    // Two fields per cycle point, time and pdc, each starting at 0.
                    string[,] parData9 =
                    {
                        {"time", "0", "", "", ""},
                        {"pdc", "0", "", "", ""},
                    };
                    parData = parData9;
                    break;

                case "ReqTypeDes":
                    string[,] parData10 =
                    {
                        {"MaxLen", "45", "", "", ""},
                        {"Default", "[undefined]", "", "", ""}
                    };
                    parData = parData10;
                    break;

                case "ReqSelection":
                    string[,] parData11 =
                    {
						{"Not dimensioned", "0", "", "", ""},
						{"DriveSize", "1", "", "", ""},
						{"User", "2", "", "", ""},
						{"Default", "0", "", "", ""}
                    };
                    parData = parData11;
                    break;

                case "LoadType":
                    // A whole number from 0 to 1 with default 0, matching the NUM kind this name
                    // has in the supply list.
                    string[,] parData12 =
                    {
						{"Decimals", "0", "", "", ""},
						{"MinValue", "0", "", "", ""},
						{"MaxValue", "1", "", "", ""},
						{"Default", "0", "", "", ""}
                    };
                    parData = parData12;
                    break;
            }

            ht.Add("", parData);
        }

        /// <summary>
        /// Project-wide parameters of the global unit, in the layout of GetInverterParameters. The
        /// REQ rows are the ambient values handed to the engine with SetGlobalParValue; the PROJ
        /// rows are options and project information only.
        /// </summary>
        public static void GetGlobalParameters(Hashtable ht)
        {
            // Contains 21 rows. FileName and Filename are separate rows because names are compared
            // exactly, and each has its own case in GetGlobalParDetails.
            string[,] parData1 =
            {
                {"ParUnit",         "ENUM",     "Units",                "",         "PROJ",     "", "", "", "", "", ""},
                {"Treelabels",      "ENUM",     "Tree labels",          "",         "PROJ",     "", "", "", "", "", ""},
                {"FileName",        "TXT",      "File name",            "",         "PROJ",     "", "", "", "", "", ""},
                {"Customer",        "TXT",      "Customer",             "",         "PROJ",     "", "", "", "", "", ""},
                {"Project",         "TXT",      "Project",              "",         "PROJ",     "", "", "", "", "", ""},
                {"CustRef",         "TXT",      "Customer reference",   "",         "PROJ",     "", "", "", "", "", ""},
                {"Location",        "TXT",      "Location",             "",         "PROJ",     "", "", "", "", "", ""},
                {"DRAVEVIORef",     "TXT",      "Reference",            "",         "PROJ",     "", "", "", "", "", ""},
                {"Date",            "TXT",      "Date",                 "",         "PROJ",     "", "", "", "", "", ""},
                {"Handledby",       "TXT",      "Handled by",           "",         "PROJ",     "", "", "", "", "", ""},
                {"Filename",        "TXT",      "Filename",             "",         "PROJ",     "", "", "", "", "", ""},
                {"Case",            "TXT",      "Case",                 "",         "PROJ",     "", "", "", "", "", ""},
                {"Rev",             "TXT",      "Revision",             "",         "PROJ",     "", "", "", "", "", ""},
                {"AltitudeMotor",   "NUM",      "Motor altitude [m]",   "[m]",      "REQ",      "", "", "", "", "", ""},
                {"AltitudeDrive",   "NUM",      "Drive altitude [m]",   "[m]",      "REQ",      "", "", "", "", "", ""},
                {"AltitudeTrafo",   "NUM",      "Transformer altitude [m]", "[m]",  "REQ",      "", "", "", "", "", ""},
                {"TemperatureMotor","NUM",      "Motor temperature [°C]", "[°C]",   "REQ",      "", "", "", "", "", ""},
                {"TemperatureDrive","NUM",      "Drive temperature [°C]", "[°C]",   "REQ",      "", "", "", "", "", ""},
                {"TemperatureTrafo","NUM",      "Transformer temperature [°C]", "[°C]", "REQ",  "", "", "", "", "", ""},
                {"PrimaryVoltage",  "NUM",      "Primary voltage [V]",  "[V]",      "REQ",      "", "", "", "", "", ""},
                {"NetworkSk",       "NUM",      "Network Sk [MVA]",     "[MVA]",    "REQ",      "", "", "", "", "", ""}
            };
            ht.Add("", parData1);
        }

        /// <summary>
        /// Same "" key rule as GetSupplyParDetails. ParUnit 0 is metric and 1 imperial; Treelabels
        /// 0 shows the type designation and 1 the unit name in the tree.
        /// </summary>
        public static void GetGlobalParDetails(string parName, Hashtable ht)
        {
            // Stays null when parName matches no case, and that null is what gets added.
            string[,] parData = null;

            switch (parName)
            {
                case "ParUnit":
                    parData = new string[,] { {"Metric", "0", "", "", ""}, {"Imperial", "1", "", "", ""}, {"Default", "0", "", "", ""} };
                    break;

                case "Treelabels":
                    parData = new string[,] { {"Type designation", "0", "", "", ""}, {"Unit name", "1", "", "", ""}, {"Default", "0", "", "", ""} };
                    break;

                case "Customer":
                    // Customer and Project share the 45-character limit of the other PROJ text
                    // fields but have their own placeholder defaults.
                    parData = new string[,] { {"MaxLen", "45", "", "", ""}, {"Default", "[undefined]", "", "", ""} };
                    break;

                case "Project":
                    parData = new string[,] { {"MaxLen", "45", "", "", ""}, {"Default", "[untitled]", "", "", ""} };
                    break;

                case "Location":
                    // Location defaults to the plain text none, not a bracketed placeholder.
                    parData = new string[,] { {"MaxLen", "45", "", "", ""}, {"Default", "none", "", "", ""} };
                    break;

                case "Case":
                    // Case is a TXT field, so its default 1 is text limited to 45 characters, not
                    // a number with limits.
                    parData = new string[,] { {"MaxLen", "45", "", "", ""}, {"Default", "1", "", "", ""} };
                    break;

                case "FileName":
                case "CustRef":
                case "DRAVEVIORef":
                case "Date":
                case "Handledby":
                case "Filename":
                case "Rev":
                    // Seven text names share one table: a 45-character limit and an empty default.
                    // Fall-through case labels let them reuse the same assignment.
                    parData = new string[,] { {"MaxLen", "45", "", "", ""}, {"Default", "", "", "", ""} };
                    break;

                case "AltitudeMotor":
                case "AltitudeDrive":
                case "AltitudeTrafo":
                    // The derating tables start at 1000 m, and the engine reads the altitude as a
                    // 16-bit whole number.
                    parData = new string[,] { {"Decimals", "0", "", "", ""}, {"MinValue", "0", "", "", ""}, {"MaxValue", "5000", "", "", ""}, {"Default", "1000", "", "", ""} };
                    break;

                case "TemperatureMotor":
                case "TemperatureDrive":
                case "TemperatureTrafo":
                    // All three temperature names share whole degrees from 0 to 60, with a default
                    // of 40.
                    parData = new string[,] { {"Decimals", "0", "", "", ""}, {"MinValue", "0", "", "", ""}, {"MaxValue", "60", "", "", ""}, {"Default", "40", "", "", ""} };
                    break;

                case "PrimaryVoltage":
                    // Whole volts from 100 to 36000, with a default of 20000.
                    parData = new string[,] { {"Decimals", "0", "", "", ""}, {"MinValue", "100", "", "", ""}, {"MaxValue", "36000", "", "", ""}, {"Default", "20000", "", "", ""} };
                    break;

                case "NetworkSk":
                    // The only global number with one decimal place, so its MinValue of 0.1 is a
                    // single decimal step. The default is 150.
                    parData = new string[,] { {"Decimals", "1", "", "", ""}, {"MinValue", "0.1", "", "", ""}, {"MaxValue", "10000", "", "", ""}, {"Default", "150", "", "", ""} };
                    break;
            }

            ht.Add("", parData);
        }

        /// <summary>
        /// Transformer parameters, in the layout of GetInverterParameters. SecondaryVoltage
        /// depends on Frequency, as the engine maps its index per frequency.
        /// </summary>
        public static void GetTrafoParameters(Hashtable ht)
        {
            // LoadPower is the only NUM row and the only LOAD row. Apart from Name (TXT) and
            // ReqTypeDes (TEXT), every row is an ENUM.
            string[,] parData1 =
            {
                {"Name",            "TXT",      "Name",                 "",         "REQ",      "",         "", "", "", "", ""},
                {"NumOfWindings",   "ENUM",     "Number of windings",   "",         "REQ",      "",         "", "", "", "", ""},
                {"RequiredType",    "ENUM",     "Type",                 "",         "REQ",      "",         "", "", "", "", ""},
                {"Frequency",       "ENUM",     "Frequency [Hz]",       "[Hz]",     "REQ",      "",         "", "", "", "", ""},
                {"SecondaryVoltage","ENUM",     "Secondary voltage [V]","[V]",      "REQ",      "Frequency","", "", "", "", ""},
                {"LoadPower",       "NUM",      "Load power [kVA]",     "[kVA]",    "LOAD",     "",         "", "", "", "", ""},
                {"ReqTypeDes",      "TEXT",     "",                     "",         "REQUEST",  "",         "", "", "", "", ""},
                {"ReqSelection",    "ENUM",     "",                     "",         "REQUEST",  "",         "", "", "", "", ""}
            };
            ht.Add("", parData1);
        }

        /// <summary>
        /// Same "" key rule as GetSupplyParDetails. The option values are the indexes that the
        /// engine's EnumValue maps to windings, frequencies and voltages; the voltage texts are
        /// plain numbers because callers convert them.
        /// </summary>
        public static void GetTrafoParDetails(string parName, Hashtable ht)
        {
            // Stays null when parName matches no case, and that null is what gets added.
            string[,] parData = null;

            switch (parName)
            {
                case "Name":
                    parData = new string[,] { {"MaxLen", "25", "", "", ""}, {"Default", "[transformer]", "", "", ""} };
                    break;

                case "NumOfWindings":
                    // The only option is two windings, with both the text and the value set to 2
                    // instead of an index counted from 0.
                    parData = new string[,] { {"2", "2", "", "", ""}, {"Default", "2", "", "", ""} };
                    break;

                case "RequiredType":
                    // Two transformer types, with value 0 (Dry type) as the default.
                    parData = new string[,] { {"Dry type", "0", "", "", ""}, {"Oil type", "1", "", "", ""}, {"Default", "0", "", "", ""} };
                    break;

                case "Frequency":
                    // The default value 0 is 50 Hz, so SecondaryVoltage starts on its 50 Hz rows.
                    parData = new string[,] { {"50", "0", "", "", ""}, {"60", "1", "", "", ""}, {"Default", "0", "", "", ""} };
                    break;

                case "SecondaryVoltage":
                    // Column 2 is the Frequency value: 0 is 50 Hz, 1 is 60 Hz.
                    parData = new string[,]
                    {
                        {"100", "0", "0", "", ""}, {"110", "1", "0", "", ""}, {"115", "2", "0", "", ""}, {"200", "3", "0", "", ""},
                        {"220", "4", "0", "", ""}, {"230", "5", "0", "", ""}, {"240", "6", "0", "", ""}, {"380", "7", "0", "", ""},
                        {"400", "8", "0", "", ""}, {"415", "9", "0", "", ""}, {"500", "10", "0", "", ""}, {"Default", "8", "0", "", ""},
                        {"100", "0", "1", "", ""}, {"110", "1", "1", "", ""}, {"115", "2", "1", "", ""}, {"120", "3", "1", "", ""},
                        {"200", "4", "1", "", ""}, {"208", "5", "1", "", ""}, {"220", "6", "1", "", ""}, {"240", "7", "1", "", ""},
                        {"380", "8", "1", "", ""}, {"440", "9", "1", "", ""}, {"460", "10", "1", "", ""}, {"480", "11", "1", "", ""},
                        {"Default", "9", "1", "", ""}
                    };
                    break;

                case "LoadPower":
                    // One decimal place, from 0 to 100000, with a default of 0.
                    parData = new string[,] { {"Decimals", "1", "", "", ""}, {"MinValue", "0", "", "", ""}, {"MaxValue", "100000", "", "", ""}, {"Default", "0", "", "", ""} };
                    break;

                case "ReqTypeDes":
                    // Same 45-character limit and placeholder as the inverter and supply
                    // ReqTypeDes.
                    parData = new string[,] { {"MaxLen", "45", "", "", ""}, {"Default", "[undefined]", "", "", ""} };
                    break;

                case "ReqSelection":
                    // Same three selection states and default as in the inverter and supply
                    // tables.
                    parData = new string[,] { {"Not dimensioned", "0", "", "", ""}, {"DriveSize", "1", "", "", ""}, {"User", "2", "", "", ""}, {"Default", "0", "", "", ""} };
                    break;
            }

            ht.Add("", parData);
        }
    }
}
