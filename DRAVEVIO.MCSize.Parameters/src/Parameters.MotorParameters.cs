/*
 * Builds a fixed table of motor parameter definitions and stores it in a Hashtable supplied by the
 * caller. GetMotorParameters fills a 61-by-11 string array in which each row describes one
 * parameter. It then adds the whole array as a single Hashtable entry, so a caller reads the
 * definitions by looking up that entry and casting it back to string[,]. Nothing is kept between
 * calls, and each call allocates a fresh array. Because Hashtable.Add rejects a key that is
 * already present, the method can fill a given table only once.
 */
using System;

namespace DRAVEVIO.MCSize.Parameters
{
public partial class Parameters
{
    /// Motor properties
    public static void GetMotorParameters(System.Collections.Hashtable ht)
    {
        // Each row has eleven columns: a key, a type tag (NUM, ENUM, TEXT, TXT or ARRAY), a
        // display label, a unit string that is often empty, and a group tag. Column six is either
        // empty or holds the key RequiredType. Column eight names Family only in the Size row.
        // Columns seven and nine to eleven are empty in every row. The groups run in order: 11
        // LOAD, 13 REQ, 12 StdCat and 22 ServoCat CATALOG, then 3 REQUEST rows, which add up to
        // the declared 61. Adding a row also means raising 61, or the code will not compile.
        string[,] arrMair = new string[61, 11] { 
        {"RMSTorque",  "NUM",   "RMS torque",       "",    "LOAD",    "",  "",  "",  "",  "",  ""}, 
        {"RMSSpeed",  "NUM",    "RMS speed",        "",    "LOAD",    "",  "",  "",  "",  "",  ""}, 
      
        {"Q1Torque",    "NUM",  "Q1Torque",         "",    "LOAD",    "",  "",  "",  "",  "",  ""}, 
        {"Q1Speed",      "NUM", "Q1Speed",          "",    "LOAD",    "",  "",  "",  "",  "",  ""}, 
        {"Q2Torque",    "NUM",  "Q2Torquer",        "",    "LOAD",    "",  "",  "",  "",  "",  ""}, 
        {"Q2Speed",    "NUM",   "Q2Speed",          "",    "LOAD",    "",  "",  "",  "",  "",  ""}, 
        {"Q3Torque",   "NUM",   "Q3Torque",         "",    "LOAD",    "",  "",  "",  "",  "",  ""}, 
        {"Q3Speed",       "NUM","Q3Speed",           "",    "LOAD",    "",  "",  "",  "",  "",  ""}, 
        {"Q4Torque",   "NUM",   "Q4Torque",         "",    "LOAD",    "",  "",  "",  "",  "",  ""}, 
        {"Q4Speed",    "NUM",   "Q4Speed",          "",    "LOAD",    "",  "",  "",  "",  "",  ""}, 
      
        {"QuadrantValues",    "ARRAY","Quadrant values",     "",    "LOAD",    "",  "",  "",  "",  "",  ""}, 
      
        {"Name",      "TEXT",  "Name",             "",    "REQ",     "",  "",  "",  "",  "",  ""}, 
        {"RequiredType", "ENUM", "Motor type",      "",    "REQ",     "",  "",  "",  "",  "",  ""}, 
        {"Amount",     "NUM",  "Motors per inverter","",  "REQ",     "",  "",  "",  "",  "",  ""}, 
        {"Family",     "ENUM", "Family",           "",    "REQ",     "RequiredType",  "",  "",  "",  "",  ""}, 
        {"Polenumber", "ENUM", "Polenumber",       "",    "REQ",     "RequiredType",  "",  "",  "",  "",  ""}, 
        {"FeedbackType", "ENUM", "Feedback type",  "",    "REQ",     "RequiredType",  "",  "",  "",  "",  ""}, 
        {"MaxInertiaRatio", "ENUM", "Max inertia ratio","","REQ",     "",  "",  "",  "",  "",  ""}, 
        {"TempRiseClass","ENUM", "Temp rise class","",    "REQ",     "RequiredType",  "",  "",  "",  "",  ""}, 
        {"ICClass",   "ENUM", "IC class",          "",    "REQ",     "RequiredType",  "",  "",  "",  "",  ""}, 
        {"Size",      "ENUM", "Size",              "",    "REQ",     "RequiredType",  "",  "Family",  "",  "",  ""}, 
        {"MaxSpeedRule", "ENUM","Max speed rule",  "",    "REQ",     "RequiredType",  "",  "",  "",  "",  ""}, 
        {"MotorTmaxMargin","ENUM","Motor Tmax margin","", "REQ",     "RequiredType",  "",  "",  "",  "",  ""}, 
        {"Brake",     "ENUM", "Auxiliary brake",   "",    "REQ",     "RequiredType",  "",  "",  "",  "",  ""}, 
      
        {"StdCatTypeDes", "TXT","Type designation","",    "CATALOG", "RequiredType",  "",  "",  "",  "",  ""}, 
        {"StdCatVoltage", "NUM","Voltage [V]", "[V]",     "CATALOG", "RequiredType",  "",  "",  "",  "",  ""}, 
        {"StdCatFrequency","NUM","Frequency [Hz]", "[Hz]", "CATALOG","RequiredType",  "",  "",  "",  "",  ""}, 
        {"StdCatPn",  "NUM",  "Power [kW]",  "[kW]",     "CATALOG", "RequiredType",  "",  "",  "",  "",  ""}, 
        {"StdCatPoles","ENUM","Poles",             "",    "CATALOG", "RequiredType",  "",  "",  "",  "",  ""}, 
        {"StdCatSpeed", "NUM","Speed [rpm]", "[rpm]",     "CATALOG", "RequiredType",  "",  "",  "",  "",  ""}, 
        {"StdCatEff", "NUM","Efficiency [%]", "[%]",      "CATALOG", "RequiredType",  "",  "",  "",  "",  ""}, 
        {"StdCatPf",  "NUM",  "Power factor",  "",        "CATALOG", "RequiredType",  "",  "",  "",  "",  ""}, 
        {"StdCatTmax",  "NUM","Tmax/Tn", "",               "CATALOG", "RequiredType",  "",  "",  "",  "",  ""}, 
        {"StdCatTempriseclass","ENUM","Temp. rise class","", "CATALOG","RequiredType",  "",  "",  "",  "",  ""}, 
        {"StdCatInertia",  "NUM","Inertia [kgm^2]","",       "CATALOG","RequiredType",  "",  "",  "",  "",  ""}, 
        {"StdCatICClass", "ENUM","IC class",     "",        "CATALOG","RequiredType",  "",  "",  "",  "",  ""}, 
        
        {"ServoCatTypeDes", "TXT","Type designation","",    "CATALOG", "RequiredType",  "",  "",  "",  "",  ""}, 
        {"ServoCatVoltage", "NUM","Voltage [V]", "[V]",     "CATALOG", "RequiredType",  "",  "",  "",  "",  ""}, 
        {"ServoCatFrequency","NUM","Frequency [Hz]", "[Hz]", "CATALOG","RequiredType",  "",  "",  "",  "",  ""}, 
        {"ServoCatPn",  "NUM",  "Power [kW]",  "[kW]",     "CATALOG", "RequiredType",  "",  "",  "",  "",  ""}, 
        {"ServoCatPoles","ENUM","Poles",             "",    "CATALOG", "RequiredType",  "",  "",  "",  "",  ""}, 
        {"ServoCatSpeed", "NUM","Speed [rpm]", "[rpm]",     "CATALOG", "RequiredType",  "",  "",  "",  "",  ""}, 
        {"ServoCatEff", "NUM","Efficiency [%]", "[%]",      "CATALOG", "RequiredType",  "",  "",  "",  "",  ""}, 
        {"ServoCatICClass", "ENUM","IC class",     "",        "CATALOG","RequiredType",  "",  "",  "",  "",  ""}, 
        {"ServoCatTempriseclass","ENUM","Temp. rise class","", "CATALOG","RequiredType",  "",  "",  "",  "",  ""}, 
        {"ServoCatMcs",    "NUM","Mcs","",                "CATALOG","RequiredType",  "",  "",  "",  "",  ""}, 
        {"ServoCatMn",    "NUM","Mn","",                  "CATALOG","RequiredType",  "",  "",  "",  "",  ""}, 
        {"ServoCatMp0",    "NUM","Mp0","",                "CATALOG","RequiredType",  "",  "",  "",  "",  ""}, 
        {"ServoCatMp1",    "NUM","Mp1","",                "CATALOG","RequiredType",  "",  "",  "",  "",  ""}, 
        {"ServoCatMp2",    "NUM","Mp2","",                "CATALOG","RequiredType",  "",  "",  "",  "",  ""}, 
        {"ServoCatn1",    "NUM","n1","",                  "CATALOG","RequiredType",  "",  "",  "",  "",  ""}, 
        {"ServoCatn2",    "NUM","n2","",                  "CATALOG","RequiredType",  "",  "",  "",  "",  ""}, 
        {"ServoCatn3",    "NUM","n3","",                  "CATALOG","RequiredType",  "",  "",  "",  "",  ""}, 
        {"ServoCatKt",    "NUM","Kt","",                  "CATALOG","RequiredType",  "",  "",  "",  "",  ""}, 
        {"ServoCatInertia",  "NUM","Inertia [kgm^2]","",  "CATALOG","RequiredType",  "",  "",  "",  "",  ""}, 
        {"ServoCatLuv",    "NUM","Luv [H]","",              "CATALOG","RequiredType",  "",  "",  "",  "",  ""}, 
        {"ServoCatRuv",    "NUM","Ruv [ohm]","",            "CATALOG","RequiredType",  "",  "",  "",  "",  ""}, 
        {"ServoCatEMF",    "NUM","Back EMF [V]","",         "CATALOG","RequiredType",  "",  "",  "",  "",  ""}, 

        {"ReqTypeDes",     "TEXT","","",                   "REQUEST", "",  "",  "",  "",  "",  ""}, 
        {"ReqSelection",   "ENUM","","",                   "REQUEST", "",  "",  "",  "",  "",  ""}, 
        {"ReqPU",          "TEXT","","",                   "REQUEST", "",  "",  "",  "",  "",  ""} 
        };

        // Hashtable.Add throws ArgumentException when the key already exists, so a second call on
        // the same table fails instead of replacing the definitions. A null table throws
        // NullReferenceException here, but only after the array has been built. The array is
        // stored by reference, so any later edit to its cells made through the table is seen by
        // every reader of this entry.
        ht.Add("", arrMair);
    }
}
}
