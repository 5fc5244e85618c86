/*
 * Describes two fixed tables of named fields as rectangular string arrays, and hands each to a
 * caller's Hashtable. GetMechanicsResults builds a ten-row table of result fields, each with a
 * key, a display label, the tag "RES" and a unit. GetReductionParameters builds a 66-row table of
 * input parameters, in three blocks of 22 rows prefixed R1, R2 and R3. Both methods store their
 * table under the same empty-string key, and Hashtable.Add throws ArgumentException on a duplicate
 * key, so each method needs its own Hashtable that does not yet hold that key. Neither method
 * keeps any state between calls; each call builds a new array.
 */
using System;
using System.Collections;
using DRAVEVIO.MCSize.Globals;


namespace DRAVEVIO.MCSize.Parameters
{
    public partial class Parameters
    {

        /// <summary>
        /// Builds the result-field table and adds it to ht under the empty-string key. A null ht
        /// throws NullReferenceException at the Add call, and an ht that already holds the key ""
        /// throws ArgumentException. In either case nothing is stored.
        /// </summary>
        public static void GetMechanicsResults(
             System.Collections.Hashtable ht)
        {
            // Rectangular array of 10 rows by 4 columns, so GetLength(0) is 10 and GetLength(1) is
            // 4. Code that reads it back from the Hashtable must cast the stored object to
            // string[,].
            string[,] Results_L;
            // Each row holds the field key, the display label, the tag "RES" and the unit text in
            // brackets. DimState and TypeDesignation have an empty unit, and their label repeats
            // the key. Every row must have exactly four entries, because a rectangular array
            // initializer with uneven rows does not compile. Adding a column therefore means
            // editing all ten rows. The comma after the last row is allowed by C# and adds no row.
            Results_L = new string[,]  
            {  
                {
                    "OpposingTorque",
                    "Opposing torque [Nm]",
                    "RES",
                    "[Nm]"
                },
                {
                    "DriverShaftInertia",
                    "Equivalent inertia [kgm^2]",
                    "RES",
                    "[kgm^2]"
                },
                {
                    "MaxTorque",
                    "Max torque [Nm]",
                    "RES",
                    "[Nm]"
                },
                {
                    "MaxSpeed",
                    "Max speed [rpm]",
                    "RES",
                    "[rpm]"
                },
                {
                    "Maxpower",
                    "Max power [kW]",
                    "RES",
                    "[kW]"
                },
                {
                    "RMSTorque",
                    "RMS torque [Nm]",
                    "RES",
                    "[Nm]"
                },
                {
                    "RMSSpeed",
                    "RMS speed [rpm]",
                    "RES",
                    "[rpm]"
                },
                {
                    "MaxDynPwrSpeed",
                    "Speed at max dyn. power [rpm]",
                    "RES",
                    "[rpm]"
                },
                {
                    "DimState",
                    "DimState",
                    "RES",
                    ""
                },
                {
                    "TypeDesignation",
                    "TypeDesignation",
                    "RES",
                    ""
                },
                
               
                
            };

            // Hashtable.Add, not the indexer, is used, so a second call on the same table throws
            // ArgumentException instead of replacing the earlier array. This is also why
            // GetMechanicsResults and GetReductionParameters cannot share one Hashtable. The array
            // goes in as an object, and its rank and bounds survive, so a reader can get the row
            // and column counts back with GetLength.
            ht.Add("", Results_L);
        }

        /// <summary>
        /// Builds the reduction input-parameter table and adds it to ht under the empty-string key,
        /// with the same null and duplicate-key behaviour as GetMechanicsResults. The table has
        /// three blocks, R1, R2 and R3, with the same 22 key suffixes in the same order. A row's
        /// index is therefore block number times 22 plus its position in the block, counting from
        /// zero. For example, R2RequiredType is row 1*22+0 = 22, and R3Efficiency is row 2*22+6 =
        /// 50. Inserting or reordering a row in one block shifts these positions for every later
        /// row.
        /// </summary>
        public static void GetReductionParameters(
            System.Collections.Hashtable ht)
        {
            // Rectangular array of 66 rows by 11 columns: three blocks of 22 rows, each row with
            // 11 strings. Because the array is rectangular, every row must carry all 11 entries,
            // even where columns 7 to 10 are empty.
            string[,] Para_L;
            Para_L = new string[,]  
            {                
                
                {
                    "R1RequiredType", 
                    "ENUM",
                    "Type",
                    "",
                    "LOAD",
                    "",
                    "",
                    "",
                    "",
                    "",
                    ""
                },
                {
                    "R1CouplingInertia", 
                    "NUM", 
                    "Coupling inertia [kgm^2]", 
                    "[kgm^2]",
                    "LOAD",
                    "R1RequiredType",
                    "Reduction",
                    "",
                    "",
                    "",
                    ""
                },
                {
                    "R1DriverGearInertia", 
                    "NUM", 
                    "Driver gear inertia", 
                    "[kgm^2]",
                    "LOAD",
                    "R1RequiredType",
                    "Reduction",
                    "",
                    "",
                    "",
                    ""
                },
                {
                    "R1DrivenGearInertia", 
                    "NUM", 
                    "Driven gear inertia", 
                    "[kgm^2]",
                    "LOAD",
                    "R1RequiredType",
                    "Reduction",
                    "",
                    "",
                    "",
                    ""
                },
                {
                    "R1DriverGearTeeth", 
                    "NUM",
                    "Driver gear teeth", 
                    "",
                    "LOAD",
                    "R1RequiredType",
                    "Reduction",
                    "",
                    "",
                    "",
                    ""
                },
                {
                    "R1DrivenGearTeeth",
                    "NUM",
                    "Driven gear teeth", 
                    "",
                    "LOAD",
                    "R1RequiredType",
                    "Reduction",
                    "",
                    "",
                    "",
                    ""
                },
                {
                    "R1Efficiency",
                    "NUM", 
                    "Efficiecny [%]", 
                    "[%]",
                    "LOAD",
                    "",
                    "",
                    "",
                    "",
                    "",
                    ""
                },
                {
                    "R1GearBoxInertia",
                    "NUM",
                    "Inertia [kgm^2]",
                    "[kgm^2]",
                    "LOAD",
                    "R1RequiredType",
                    "Reduction",
                    "",
                    "",
                    "",
                    ""
                },
                {
                    "R1GearRatio",
                    "NUM",
                    "Gear ratio",
                    "",
                    "LOAD",
                    "R1RequiredType",
                    "Reduction",
                    "",
                    "",
                    "",
                    ""
                },
                {
                    "R1DriverPulleyInertia",
                    "NUM",
                    "Driver pulley inertia",
                    "[kgm^2]",
                    "LOAD",
                    "R1RequiredType",
                    "Reduction",
                    "",
                    "",
                    "",
                    ""
                },
                {
                    "R1DrivenPulleyInertia",
                    "NUM",
                    "Driven pulley inertia",
                    "[kgm^2]",
                    "LOAD",
                    "R1RequiredType",
                    "Reduction",
                    "",
                    "",
                    "",
                    ""
                },
                {
                    "R1DriverPulleyDia",
                    "NUM",
                    "Driver pulley inertia",
                    "[m]",
                    "LOAD",
                    "R1RequiredType",
                    "Reduction",
                    "",
                    "",
                    "",
                    ""
                },
                {
                    "R1DrivenPulleyDia",
                    "NUM",
                    "Driven pulley inertia",
                    "[m]",
                    "LOAD",
                    "R1RequiredType",
                    "Reduction",
                    "",
                    "",
                    "",
                    ""
                },
                {
                    "R1BeltMass",
                    "NUM",
                    "Belt mass [kg]",
                    "[kg]",
                    "LOAD",
                    "R1RequiredType",
                    "Reduction",
                    "",
                    "",
                    "",
                    ""
                },
                {
                    "R1DriverSprocketInertia",
                    "NUM",
                    "Driver pulley inertia",
                    "[kgm^2]",
                    "LOAD",
                    "R1RequiredType",
                    "Reduction",
                    "",
                    "",
                    "",
                    ""
                },
                {
                    "R1DrivenSprocketInertia",
                    "NUM",
                    "Driven pulley inertia",
                    "[kgm^2]",
                    "LOAD",
                    "R1RequiredType",
                    "Reduction",
                    "",
                    "",
                    "",
                    ""
                },
                {
                    "R1DriverSprocketDia",
                    "NUM",
                    "Driver sprocket diameter [m]",
                    "[m]",
                    "LOAD",
                    "R1RequiredType",
                    "Reduction",
                    "",
                    "",
                    "",
                    ""
                },
                {
                    "R1DriverSprocketTeeth",
                    "NUM",
                    "Driver sprocket teeth",
                    "",
                    "LOAD",
                    "R1RequiredType",
                    "Reduction",
                    "",
                    "",
                    "",
                    ""
                },
                {
                    "R1DrivenSprocketTeeth",
                    "NUM",
                    "Driven sprocket teeth",
                    "",
                    "LOAD",
                    "R1RequiredType",
                    "Reduction",
                    "",
                    "",
                    "",
                    ""
                },
                {
                    "R1ChainMass",
                    "NUM",
                    "Chain mass [kg]",
                    "[kg]",
                    "LOAD",
                    "R1RequiredType",
                    "Reduction",
                    "",
                    "",
                    "",
                    ""
                },
                {
                    "R1Inertia",
                    "NUM",
                    "Inertia [kgm^2]",
                    "[kgm^2]",
                    "LOAD",
                    "R1RequiredType",
                    "Reduction",
                    "",
                    "",
                    "",
                    ""
                },
                {
                    "R1GearheadInertia",
                    "NUM",
                    "Inertia [kgm^2]",
                    "[kgm^2]",
                    "LOAD",
                    "R1RequiredType",
                    "Reduction",
                    "",
                    "",
                    "",
                    ""
                },
                {
                    "R2RequiredType", 
                    "ENUM",
                    "Type", 
                    "",
                    "LOAD",
                    "",
                    "",
                    "",
                    "",
                    "",
                    ""
                },
                {
                    "R2CouplingInertia",
                    "NUM",
                    "Coupling inertia [kgm^2]", 
                    "[kgm^2]",
                    "LOAD",
                    "R2RequiredType",
                    "Reduction",
                    "",
                    "",
                    "",
                    ""
                },
                {
                    "R2DriverGearInertia",
                    "NUM", 
                    "Driver gear inertia", 
                    "[kgm^2]",
                    "LOAD",
                    "R2RequiredType",
                    "Reduction",
                    "",
                    "",
                    "",
                    ""
                },
                {
                    "R2DrivenGearInertia",
                    "NUM",
                    "Driven gear inertia", 
                    "[kgm^2]",
                    "LOAD",
                    "R2RequiredType",
                    "Reduction",
                    "",
                    "",
                    "",
                    ""
                },
                {
                    "R2DriverGearTeeth", 
                    "NUM",
                    "Driver gear teeth", 
                    "",
                    "LOAD",
                    "R2RequiredType",
                    "Reduction",
                    "",
                    "",
                    "",
                    ""
                },
                {
                    "R2DrivenGearTeeth",
                    "NUM",
                    "Driven gear teeth",
                    "",
                    "LOAD",
                    "R2RequiredType",
                    "Reduction",
                    "",
                    "",
                    "",
                    ""
                },
                {
                    "R2Efficiency",
                    "NUM",
                    "Efficiecny [%]", 
                    "[%]",
                    "LOAD",
                    "",
                    "",
                    "",
                    "",
                    "",
                    ""
                },
                {
                    "R2GearBoxInertia",
                    "NUM",
                    "Inertia [kgm^2]",
                    "[kgm^2]",
                    "LOAD",
                    "R2RequiredType",
                    "Reduction",
                    "",
                    "",
                    "",
                    ""
                },
                {
                    "R2GearRatio",
                    "NUM",
                    "Gear ratio", 
                    "",
                    "LOAD",
                    "R2RequiredType",
                    "Reduction",
                    "",
                    "",
                    "",
                    ""
                },
                {
                    "R2DriverPulleyInertia",
                    "NUM",
                    "Driver pulley inertia",
                    "[kgm^2]",
                    "LOAD",
                    "R2RequiredType",
                    "Reduction",
                    "",
                    "",
                    "",
                    ""
                },
                {
                    "R2DrivenPulleyInertia",
                    "NUM",
                    "Driven pulley inertia",
                    "[kgm^2]",
                    "LOAD",
                    "R2RequiredType",
                    "Reduction",
                    "",
                    "",
                    "",
                    ""
                },
                {
                    "R2DriverPulleyDia",
                    "NUM",
                    "Driver pulley inertia",
                    "[m]",
                    "LOAD",
                    "R2RequiredType",
                    "Reduction",
                    "",
                    "",
                    "",
                    ""
                },
                {
                    "R2DrivenPulleyDia",
                    "NUM",
                    "Driven pulley inertia",
                    "[m]",
                    "LOAD",
                    "R2RequiredType",
                    "Reduction",
                    "",
                    "",
                    "",
                    ""
                },
                {
                    "R2BeltMass",
                    "NUM",
                    "Belt mass [kg]",
                    "[kg]",
                    "LOAD",
                    "R2RequiredType",
                    "Reduction",
                    "",
                    "",
                    "",
                    ""
                },
                {
                    "R2DriverSprocketInertia",
                    "NUM",
                    "Driver pulley inertia",
                    "[kgm^2]",
                    "LOAD",
                    "R2RequiredType",
                    "Reduction",
                    "",
                    "",
                    "",
                    ""
                },
                {
                    "R2DrivenSprocketInertia",
                    "NUM",
                    "Driven pulley inertia",
                    "[kgm^2]",
                    "LOAD",
                    "R2RequiredType",
                    "Reduction",
                    "",
                    "",
                    "",
                    ""
                },
                {
                    "R2DriverSprocketDia",
                    "NUM",
                    "Driver sprocket diameter [m]",
                    "[m]",
                    "LOAD",
                    "R2RequiredType",
                    "Reduction",
                    "",
                    "",
                    "",
                    ""
                },
                {
                    "R2DriverSprocketTeeth",
                    "NUM",
                    "Driver gear teeth",
                    "",
                    "LOAD",
                    "R2RequiredType",
                    "Reduction",
                    "",
                    "",
                    "",
                    ""
                },
                {
                    "R2DrivenSprocketTeeth",
                    "NUM",
                    "Driven gear teeth",
                    "",
                    "LOAD",
                    "R2RequiredType",
                    "Reduction",
                    "",
                    "",
                    "",
                    ""
                },
                {
                    "R2ChainMass",
                    "NUM",
                    "Chain mass [kg]",
                    "[kg]",
                    "LOAD",
                    "R2RequiredType",
                    "Reduction",
                    "",
                    "",
                    "",
                    ""
                },
                {
                    "R2Inertia",
                    "NUM",
                    "Inertia [kgm^2]",
                    "[kgm^2]",
                    "LOAD",
                    "R2RequiredType",
                    "Reduction",
                    "",
                    "",
                    "",
                    ""
                },
                {
                    "R2GearheadInertia",
                    "NUM",
                    "Inertia [kgm^2]",
                    "[kgm^2]",
                    "LOAD",
                    "R2RequiredType",
                    "Reduction",
                    "",
                    "",
                    "",
                    ""
                },
                {
                    "R3RequiredType", 
                    "ENUM",
                    "Type", 
                    "",
                    "LOAD",
                    "",
                    "",
                    "",
                    "",
                    "",
                    ""
                },
                {
                    "R3CouplingInertia", 
                    "NUM", 
                    "Coupling inertia [kgm^2]", 
                    "[kgm^2]",
                    "LOAD",
                    "R3RequiredType",
                    "Reduction",
                    "",
                    "",
                    "",
                    ""
                },
                {
                    "R3DriverGearInertia", 
                    "NUM", 
                    "Driver gear inertia", 
                    "[kgm^2]",
                    "LOAD",
                    "R3RequiredType",
                    "Reduction",
                    "",
                    "",
                    "",
                    ""
                },
                {
                    "R3DrivenGearInertia", 
                    "NUM", 
                    "Driven gear inertia", 
                    "[kgm^2]",
                    "LOAD",
                    "R3RequiredType",
                    "Reduction",
                    "",
                    "",
                    "",
                    ""
                },
                {
                    "R3DriverGearTeeth", 
                    "NUM",
                    "Driver gear teeth", 
                    "",
                    "LOAD",
                    "R3RequiredType",
                    "Reduction",
                    "",
                    "",
                    "",
                    ""
                },
                {
                    "R3DrivenGearTeeth",
                    "NUM",
                    "Driven gear teeth", 
                    "",
                    "LOAD",
                    "R3RequiredType",
                    "Reduction",
                    "",
                    "",
                    "",
                    ""
                },
                {
                    "R3Efficiency",
                    "NUM", 
                    "Efficiecny [%]", 
                    "[%]",
                    "LOAD",
                    "",
                    "",
                    "",
                    "",
                    "",
                    ""
                },
                {
                    "R3GearBoxInertia",
                    "NUM",
                    "Inertia [kgm^2]",
                    "[kgm^2]",
                    "LOAD",
                    "R3RequiredType",
                    "Reduction",
                    "",
                    "",
                    "",
                    ""
                },
                {
                    "R3GearRatio",
                    "NUM",
                    "Gear ratio",
                    "",
                    "LOAD",
                    "R3RequiredType",
                    "Reduction",
                    "",
                    "",
                    "",
                    ""
                },
                {
                    "R3DriverPulleyInertia",
                    "NUM",
                    "Driver pulley inertia",
                    "[kgm^2]",
                    "LOAD",
                    "R3RequiredType",
                    "Reduction",
                    "",
                    "",
                    "",
                    ""
                },
                {
                    "R3DrivenPulleyInertia",
                    "NUM",
                    "Driven pulley inertia",
                    "[kgm^2]",
                    "LOAD",
                    "R3RequiredType",
                    "Reduction",
                    "",
                    "",
                    "",
                    ""
                },
                {
                    "R3DriverPulleyDia",
                    "NUM",
                    "Driver pulley inertia",
                    "[m]",
                    "LOAD",
                    "R3RequiredType",
                    "Reduction",
                    "",
                    "",
                    "",
                    ""
                },
                {
                    "R3DrivenPulleyDia",
                    "NUM",
                    "Driven pulley inertia",
                    "[m]",
                    "LOAD",
                    "R3RequiredType",
                    "Reduction",
                    "",
                    "",
                    "",
                    ""
                },
                {
                    "R3BeltMass",
                    "NUM",
                    "Belt mass [kg]",
                    "[kg]",
                    "LOAD",
                    "R3RequiredType",
                    "Reduction",
                    "",
                    "",
                    "",
                    ""
                },
                {
                    "R3DriverSprocketInertia",
                    "NUM",
                    "Driver pulley inertia",
                    "[kgm^2]",
                    "LOAD",
                    "R3RequiredType",
                    "Reduction",
                    "",
                    "",
                    "",
                    ""
                },
                {
                    "R3DrivenSprocketInertia",
                    "NUM",
                    "Driven pulley inertia",
                    "[kgm^2]",
                    "LOAD",
                    "R3RequiredType",
                    "Reduction",
                    "",
                    "",
                    "",
                    ""
                },
                {
                    "R3DriverSprocketDia",
                    "NUM",
                    "Driver sprocket diameter [m]",
                    "[m]",
                    "LOAD",
                    "R3RequiredType",
                    "Reduction",
                    "",
                    "",
                    "",
                    ""
                },
                {
                    "R3DriverSprocketTeeth",
                    "NUM",
                    "Driver gear teeth",
                    "",
                    "LOAD",
                    "R3RequiredType",
                    "Reduction",
                    "",
                    "",
                    "",
                    ""
                },
                {
                    "R3DrivenSprocketTeeth",
                    "NUM",
                    "Driven gear teeth",
                    "",
                    "LOAD",
                    "R3RequiredType",
                    "Reduction",
                    "",
                    "",
                    "",
                    ""
                },
                {
                    "R3ChainMass",
                    "NUM",
                    "Chain mass [kg]",
                    "[kg]",
                    "LOAD",
                    "R3RequiredType",
                    "Reduction",
                    "",
                    "",
                    "",
                    ""
                },
                {
                    "R3Inertia",
                    "NUM",
                    "Inertia [kgm^2]",
                    "[kgm^2]",
                    "LOAD",
                    "R3RequiredType",
                    "Reduction",
                    "",
                    "",
                    "",
                    ""
                },
                {
                    "R3GearheadInertia",
                    "NUM",
                    "Inertia [kgm^2]",
                    "[kgm^2]",
                    "LOAD",
                    "R3RequiredType",
                    "Reduction",
                    "",
                    "",
                    "",
                    ""
                }
            };
            // This is the same empty-string key that GetMechanicsResults uses. If ht already holds
            // that key, for example after GetMechanicsResults ran on the same Hashtable, Add
            // throws ArgumentException and the reduction table is not stored.
            ht.Add("", Para_L);

        }
    }

}
