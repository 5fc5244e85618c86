/*
 * Supplies fixed metadata tables for the speed-reduction parameters and for the reduction result
 * fields. Each table is handed back by adding a string[,] to a Hashtable the caller passes in,
 * under the empty-string key. GetReductionParDetails maps a parameter name to one of two kinds of
 * table. The R1, R2 and R3 variants of a name share one case, so all three stages get identical
 * tables. GetReductionResults takes no name and adds the same result table every time. Both
 * methods are static, keep no state and build a new array on each call, and both use
 * Hashtable.Add, so the caller must pass a table that does not already hold the empty-string key,
 * or Add throws ArgumentException.
 */
using System.Collections;
using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.Parameters
{
    public partial class Parameters
    {      

        /// <summary>
        /// Picks the detail table for parName and adds it to ht. Every table built here has five
        /// columns, and columns 3 and 4 are empty in every row. Numeric parameters get a
        /// "Decimals", "MinValue", "MaxValue" header with its value in column 1, followed by
        /// trailing rows.
        /// </summary>
        public static void GetReductionParDetails(string parName, Hashtable ht)
        {
            // Stays null when no case matches, and that null is still added to ht.
            string[,] parDet = null;
            // A string switch compares ordinally and is case-sensitive, so "r1GearRatio" matches
            // nothing. A null parName also falls through to default.
            switch (parName)
            {
                case "R1RequiredType":
                case "R2RequiredType":
                case "R3RequiredType":
                    // Option list of name and numeric code, with codes 0 to 5. The "Default" row
                    // also carries 0, the same code as "None". Other tables below end with rows
                    // whose column 2 holds one of these codes.
                    parDet = new string[7, 5] { { "None", "0", "", "", "" },
                                                { "GearGear", "1", "", "", "" },
                                                { "GearBox", "2", "", "", "" },
                                                { "ChainAndSprocket", "3", "", "", "" },
                                                { "BeltAndPulley", "4", "", "", "" },
                                                { "Gearhead", "5", "", "", "" },
                                                { "Default", "0", "", "", "" } };
                    break;

                case "R1CouplingInertia":
                case "R2CouplingInertia":
                case "R3CouplingInertia":
                    // Has five trailing rows, one for each code 1 to 5 from the RequiredType list,
                    // each with "0" in columns 0 and 1. The single-type tables below carry only
                    // one such row.
                    parDet = new string[8, 5] { { "Decimals", "1", "", "", "" }, 
                                                { "MinValue", "0", "", "", "" }, 
                                                { "MaxValue", "90000", "", "", "" }, 
                                                { "0", "0", "1", "", "" }, 
                                                { "0", "0", "2", "", "" }, 
                                                { "0", "0", "3", "", "" },
                                                { "0", "0", "4", "", "" },
                                                { "0", "0", "5", "", "" } };
                    break;
            
                case "R1Inertia":
                case "R2Inertia":
                case "R3Inertia":
                    // The single trailing row carries code 0, the code the RequiredType list gives
                    // to "None".
                    parDet = new string[4, 5] { { "Decimals", "1", "", "", "" }, 
                                                { "MinValue", "0", "", "", "" }, 
                                                { "MaxValue", "90000", "", "", "" }, 
                                                { "0", "0", "0", "", "" } };
                    break;

                case "R1DriverGearInertia":
                case "R1DrivenGearInertia":
                case "R2DriverGearInertia":
                case "R2DrivenGearInertia":
                case "R3DriverGearInertia":
                case "R3DrivenGearInertia":
                    // Driver and driven gear inertia share this table, and its trailing row
                    // carries code 1, the GearGear code.
                    parDet = new string[4, 5] { { "Decimals", "1", "", "", "" }, 
                                                { "MinValue", "0", "", "", "" }, 
                                                { "MaxValue", "90000", "", "", "" }, 
                                                { "0", "0", "1", "", "" } };
                    break;

                case "R1DriverGearTeeth":
                case "R1DrivenGearTeeth":
                case "R2DriverGearTeeth":
                case "R2DrivenGearTeeth":
                case "R3DriverGearTeeth":
                case "R3DrivenGearTeeth":
                    // "Decimals" 0 and a minimum of 1 make teeth counts whole numbers of at least
                    // one. The trailing row is keyed to code 1, like the gear inertias.
                    parDet = new string[4, 5] { { "Decimals", "0", "", "", "" }, 
                                                { "MinValue", "1", "", "", "" }, 
                                                { "MaxValue", "90000", "", "", "" }, 
                                                { "1", "1", "1", "", "" } };
                    break;

                case "R1Efficiency":
                case "R2Efficiency":
                case "R3Efficiency":
                    // Bounded 0 to 100, the range of the "[%]" OverallEfficiency result. Unlike
                    // the other numeric tables, the fourth row is a labelled "Default" row with no
                    // code in column 2.
                    parDet = new string[4, 5] { { "Decimals", "1", "", "", "" }, 
                                                { "MinValue", "0", "", "", "" }, 
                                                { "MaxValue", "100", "", "", "" }, 
                                                { "Default", "100", "", "", "" } };
                    break;

                case "R1GearBoxInertia":
                case "R2GearBoxInertia":
                case "R3GearBoxInertia":
                    // Code 2 in the trailing row is the GearBox code in the RequiredType list.
                    parDet = new string[4, 5] { { "Decimals", "1", "", "", "" }, 
                                                { "MinValue", "0", "", "", "" }, 
                                                { "MaxValue", "90000", "", "", "" }, 
                                                { "0", "0", "2", "", "" } };
                    break;

                case "R1GearheadInertia":
                case "R2GearheadInertia":
                case "R3GearheadInertia":
                    // Code 5 in the trailing row is the Gearhead code.
                    parDet = new string[4, 5] { { "Decimals", "1", "", "", "" }, 
                                                { "MinValue", "0", "", "", "" }, 
                                                { "MaxValue", "90000", "", "", "" }, 
                                                { "0", "0", "5", "", "" } };
                    break;

                case "R1GearRatio":
                case "R2GearRatio":
                case "R3GearRatio":
                    // Has three trailing rows, one each for codes 0, 2 and 5, with "1" in columns
                    // 0 and 1.
                    parDet = new string[6, 5] { { "Decimals", "1", "", "", "" }, 
                                                { "MinValue", "0", "", "", "" }, 
                                                { "MaxValue", "90000", "", "", "" }, 
                                                { "1", "1", "0", "", "" },
                                                { "1", "1", "2", "", "" },
                                                { "1", "1", "5", "", "" } };
                    break;

                case "R1DriverPulleyInertia":
                case "R1DrivenPulleyInertia":
                case "R2DriverPulleyInertia":
                case "R2DrivenPulleyInertia":
                case "R3DriverPulleyInertia":
                case "R3DrivenPulleyInertia":
                    // Driver and driven pulley inertia share this table, with code 4, the
                    // BeltAndPulley code.
                    parDet = new string[4, 5] { { "Decimals", "1", "", "", "" }, 
                                                { "MinValue", "0", "", "", "" }, 
                                                { "MaxValue", "90000", "", "", "" }, 
                                                { "0", "0", "4", "", "" } };
                    break;

                case "R1DriverPulleyDia":
                case "R1DrivenPulleyDia":
                case "R2DriverPulleyDia":
                case "R2DrivenPulleyDia":
                case "R3DriverPulleyDia":
                case "R3DrivenPulleyDia":
                    // The minimum is 0.001 rather than 0, and the maximum is 100, far below the
                    // 90000 used by most other tables. Column 0 and 1 of the trailing row hold
                    // "0.2" under code 4.
                    parDet = new string[4, 5] { { "Decimals", "1", "", "", "" }, 
                                                { "MinValue", "0.001", "", "", "" }, 
                                                { "MaxValue", "100", "", "", "" }, 
                                                { "0.2", "0.2", "4", "", "" } };
                    break;

                case "R1BeltMass":
                case "R2BeltMass":
                case "R3BeltMass":
                    // The maximum is 1000000, the largest in this method. The trailing row holds
                    // "5" under code 4.
                    parDet = new string[4, 5] { { "Decimals", "1", "", "", "" }, 
                                                { "MinValue", "0", "", "", "" }, 
                                                { "MaxValue", "1000000", "", "", "" }, 
                                                { "5", "5", "4", "", "" } };
                    break;

                case "R1DriverSprocketInertia":
                case "R1DrivenSprocketInertia":
                case "R2DriverSprocketInertia":
                case "R2DrivenSprocketInertia":
                case "R3DriverSprocketInertia":
                case "R3DrivenSprocketInertia":
                    // Sprocket inertia uses code 3, the ChainAndSprocket code in the RequiredType
                    // list.
                    parDet = new string[4, 5] { { "Decimals", "1", "", "", "" }, 
                                                { "MinValue", "0", "", "", "" }, 
                                                { "MaxValue", "90000", "", "", "" }, 
                                                { "0", "0", "3", "", "" } };
                    break;

                case "R1DriverSprocketTeeth":
                case "R1DrivenSprocketTeeth":
                case "R2DriverSprocketTeeth":
                case "R2DrivenSprocketTeeth":
                case "R3DriverSprocketTeeth":
                case "R3DrivenSprocketTeeth":
                    // Same bounds as the gear teeth table (0 decimals, at least 1), but keyed to
                    // code 3.
                    parDet = new string[4, 5] { { "Decimals", "0", "", "", "" }, 
                                                { "MinValue", "1", "", "", "" }, 
                                                { "MaxValue", "90000", "", "", "" }, 
                                                { "1", "1", "3", "", "" } };
                    break;

                case "R1DriverSprocketDia":
                case "R2DriverSprocketDia":
                case "R3DriverSprocketDia":
                    // Only the driver sprocket diameter has a case here. Its bounds match the
                    // pulley diameters, but it is keyed to code 3.
                    parDet = new string[4, 5] { { "Decimals", "1", "", "", "" }, 
                                                { "MinValue", "0.001", "", "", "" }, 
                                                { "MaxValue", "100", "", "", "" }, 
                                                { "0.2", "0.2", "3", "", "" } };
                    break;

                case "R1ChainMass":
                case "R2ChainMass":
                case "R3ChainMass":
                    // Paired with the sprocket tables through code 3, with "5" in the trailing row
                    // like the belt mass table, but capped at 90000.
                    parDet = new string[4, 5] { { "Decimals", "1", "", "", "" }, 
                                                { "MinValue", "0", "", "", "" }, 
                                                { "MaxValue", "90000", "", "", "" }, 
                                                { "5", "5", "3", "", "" } };
                    break;

                // An unknown name leaves parDet null. No exception is raised at this point.
                default:
                    break;

            }


            // The result is passed back only through ht. A caller must look up the empty-string
            // key and must test for null, which is what an unrecognised name produces.
            ht.Add("", parDet);
        }

        /// <summary>
        /// Adds the list of result fields for the reduction stages and for the derived values that
        /// follow from them, such as total ratio, inertia, efficiency, the four Q points, RMS and
        /// max values, DimState and TypeDesignation.
        /// </summary>
        public static void GetReductionResults(Hashtable ht)
        {
            // There are 31 rows with four columns each: a key, a display label, the marker "RES"
            // (the same in every row) and a unit. The unit is empty for the ratio, the Q
            // visibility flags, DimState and TypeDesignation. The labels repeat across stages, for
            // example "RMS speed [rpm]" for Red1 to Red3 and for CalcRMSSpeed, so the key is the
            // only column that tells the rows apart.
            string[,] result = new string[,] {{ "Red1Speed", "RMS speed [rpm]", "RES","[rpm]" }, 
                                              { "Red1Torque", "Torque [Nm]", "RES","[Nm]" },  
                                              { "Red2Speed", "RMS speed [rpm]", "RES","[rpm]" },  
                                              { "Red2Torque", "Torque [Nm]", "RES","[Nm]" },    
                                              { "Red3Speed", "RMS speed [rpm]", "RES","[rpm]" },  
                                              { "Red3Torque", "Torque [Nm]", "RES","[Nm]" }  ,
                                              { "Red1MaxSpeed", "Max speed [rpm]", "RES","[rpm]" },
                                              { "Red2MaxSpeed", "Max speed [rpm]", "RES","[rpm]" },
                                              { "Red3MaxSpeed", "Max speed [rpm]", "RES","[rpm]" },
                                              { "TotalGearRatio", "Ratio", "RES","" }, 
                                              { "InertiaDuetoGears", "Inertia[kgm^2]", "RES","[kgm^2]" },
                                              { "OverallEfficiency", "Overall efficiency[%]", "RES","[%]" } ,
                                              { "Q1Visible", "Q1Visible", "RES","" } ,
                                              { "Q2Visible", "Q2Visible", "RES","" } ,
                                              { "Q3Visible", "Q3Visible", "RES","" } ,
                                              { "Q4Visible", "Q4Visible", "RES","" } ,
                                              { "CalcQ1Torque", "CalcQ1Torque [Nm]", "RES","[Nm]" } ,
                                              { "CalcQ2Torque", "CalcQ2Torque [Nm]", "RES","[Nm]" } ,
                                              { "CalcQ3Torque", "CalcQ3Torque [Nm]", "RES","[Nm]" } ,
                                              { "CalcQ4Torque", "CalcQ4Torque [Nm]", "RES","[Nm]" } ,
                                              { "CalcQ1Speed", "CalcQ1Speed [rpm]", "RES","[rpm]" } ,
                                              { "CalcQ2Speed", "CalcQ2Speed [rpm]", "RES","[rpm]" } ,
                                              { "CalcQ3Speed", "CalcQ3Speed [rpm]", "RES","[rpm]" } ,
                                              { "CalcQ4Speed", "CalcQ4Speed [rpm]", "RES","[rpm]" } ,
                                              { "CalcRMSTorque", "RMS torque [Nm]", "RES","[Nm]" } ,
                                              { "CalcRMSSpeed", "RMS speed [rpm]", "RES","[rpm]" } ,
                                              { "CalcRMSPower", "RMS power [kW]", "RES","[kW]" } ,
                                              { "CalcMaxPower", "Max power [kW]", "RES","[kW]" } ,
                                              { "CalcReflInertia", "Reflected inertia [kgm^2]", "RES","[kgm^2]" } , 
                                              { "DimState", "DimState", "RES","" } , 
                                              { "TypeDesignation", "TypeDesignation", "RES","" }

                                            };
            // Uses the same empty-string key as GetReductionParDetails, so passing one Hashtable
            // to both methods makes the second Add throw.
            ht.Add("",result);
        }
    }
}
