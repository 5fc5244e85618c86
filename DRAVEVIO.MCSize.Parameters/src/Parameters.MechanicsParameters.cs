/*
 * Builds a fixed table of forty input parameters and stores the whole table in a caller-supplied
 * Hashtable as a single entry. Each row describes one parameter in eleven string columns: its key,
 * its kind ("ENUM" or "NUM"), a display label, a unit, the string "LOAD", two columns that point
 * back at the first row, and four columns left empty. Rows are written in source order by
 * advancing one shared counter, so a row's index is fixed by where it appears. The method keeps no
 * state between calls, and every call allocates a new table.
 */
using System;
using System.Collections;

namespace DRAVEVIO.MCSize.Parameters
{
    public partial class Parameters
    {
        /// <summary>
        /// Fills the table completely before touching ht, then hands it over with a single Add, so
        /// the caller reaches the result only through ht. Hashtable.Add throws ArgumentException if
        /// ht already holds an entry with the same key, so calling this twice with the same
        /// Hashtable fails unless that entry is removed first. A null ht is not detected early: the
        /// table is fully built and the final Add then throws NullReferenceException.
        /// </summary>
        public static void GetMechanicsParameters(Hashtable ht)
        {
            // The size of 40 rows by 11 columns exactly matches the rows written below, with i
            // running from 0 to 39. Adding a row without raising the first dimension throws
            // IndexOutOfRangeException on the 41st write. Unassigned cells would stay null, but
            // every row here sets all eleven columns, so consumers see empty strings rather than
            // nulls.
            string[,] parameters = new string[40, 11];

            // i is the only row cursor. Each row is written at index i, then i is incremented.
            // Inserting or removing a row anywhere shifts the index of every later row, so code
            // that reads the table by position rather than by the key in column 0 would pick up
            // different parameters.
            int i = 0;

            // Row 0 is the only "ENUM" row and has no unit. Its columns 5 and 6 are empty. Every
            // later row except CouplingInertia instead names this row's key "RequiredType" in
            // column 5 and holds "Mechanics" in column 6.
            parameters[i, 0] = "RequiredType"; parameters[i, 1] = "ENUM"; parameters[i, 2] = "Type"; parameters[i, 3] = ""; parameters[i, 4] = "LOAD"; parameters[i, 5] = ""; parameters[i, 6] = ""; parameters[i, 7] = ""; parameters[i, 8] = ""; parameters[i, 9] = ""; parameters[i, 10] = "";
            i = i + 1;
            // This is the pattern for most numeric rows. Column 3 repeats the bracketed unit from
            // the label in column 2, column 4 is "LOAD", columns 5 and 6 link the row to row 0
            // with the value "Mechanics", and columns 7 to 10 are empty. For example, LoadMass is
            // written at i = 1 with unit "[kg]".
            parameters[i, 0] = "LoadMass"; parameters[i, 1] = "NUM"; parameters[i, 2] = "Load mass [kg]"; parameters[i, 3] = "[kg]"; parameters[i, 4] = "LOAD"; parameters[i, 5] = "RequiredType"; parameters[i, 6] = "Mechanics"; parameters[i, 7] = ""; parameters[i, 8] = ""; parameters[i, 9] = ""; parameters[i, 10] = "";
            i = i + 1;
            parameters[i, 0] = "BeltMass"; parameters[i, 1] = "NUM"; parameters[i, 2] = "Belt mass [kg]"; parameters[i, 3] = "[kg]"; parameters[i, 4] = "LOAD"; parameters[i, 5] = "RequiredType"; parameters[i, 6] = "Mechanics"; parameters[i, 7] = ""; parameters[i, 8] = ""; parameters[i, 9] = ""; parameters[i, 10] = "";
            i = i + 1;
            parameters[i, 0] = "DriverRollerDiameter"; parameters[i, 1] = "NUM"; parameters[i, 2] = "Driver roller diameter [m]"; parameters[i, 3] = "[m]"; parameters[i, 4] = "LOAD"; parameters[i, 5] = "RequiredType"; parameters[i, 6] = "Mechanics"; parameters[i, 7] = ""; parameters[i, 8] = ""; parameters[i, 9] = ""; parameters[i, 10] = "";
            i = i + 1;
            parameters[i, 0] = "DrivenRollerDiameter"; parameters[i, 1] = "NUM"; parameters[i, 2] = "Driven roller diameter [m]"; parameters[i, 3] = "[m]"; parameters[i, 4] = "LOAD"; parameters[i, 5] = "RequiredType"; parameters[i, 6] = "Mechanics"; parameters[i, 7] = ""; parameters[i, 8] = ""; parameters[i, 9] = ""; parameters[i, 10] = "";
            i = i + 1;
            parameters[i, 0] = "IdlerRollerDiameter"; parameters[i, 1] = "NUM"; parameters[i, 2] = "Idler roller diameter [m]"; parameters[i, 3] = "[m]"; parameters[i, 4] = "LOAD"; parameters[i, 5] = "RequiredType"; parameters[i, 6] = "Mechanics"; parameters[i, 7] = ""; parameters[i, 8] = ""; parameters[i, 9] = ""; parameters[i, 10] = "";
            i = i + 1;
            parameters[i, 0] = "DriverRollerInertia"; parameters[i, 1] = "NUM"; parameters[i, 2] = "Driver roller inertia [kgm^2]"; parameters[i, 3] = "[kgm^2]"; parameters[i, 4] = "LOAD"; parameters[i, 5] = "RequiredType"; parameters[i, 6] = "Mechanics"; parameters[i, 7] = ""; parameters[i, 8] = ""; parameters[i, 9] = ""; parameters[i, 10] = "";
            i = i + 1;
            parameters[i, 0] = "DrivenRollerInertia"; parameters[i, 1] = "NUM"; parameters[i, 2] = "Driven roller inertia[kgm^2]"; parameters[i, 3] = "[kgm^2]"; parameters[i, 4] = "LOAD"; parameters[i, 5] = "RequiredType"; parameters[i, 6] = "Mechanics"; parameters[i, 7] = ""; parameters[i, 8] = ""; parameters[i, 9] = ""; parameters[i, 10] = "";
            i = i + 1;
            // CouplingInertia, at row 8, is the one numeric row whose columns 5 and 6 are empty.
            // Unlike its neighbours, it carries no link to "RequiredType" and "Mechanics".
            parameters[i, 0] = "CouplingInertia"; parameters[i, 1] = "NUM"; parameters[i, 2] = "Coupling inertia [kgm^2]"; parameters[i, 3] = "[kgm^2]"; parameters[i, 4] = "LOAD"; parameters[i, 5] = ""; parameters[i, 6] = ""; parameters[i, 7] = ""; parameters[i, 8] = ""; parameters[i, 9] = ""; parameters[i, 10] = "";
            i = i + 1;
            parameters[i, 0] = "IdlerRollerInertia"; parameters[i, 1] = "NUM"; parameters[i, 2] = "Idler roller inertia [kgm^2]"; parameters[i, 3] = "[kgm^2]"; parameters[i, 4] = "LOAD"; parameters[i, 5] = "RequiredType"; parameters[i, 6] = "Mechanics"; parameters[i, 7] = ""; parameters[i, 8] = ""; parameters[i, 9] = ""; parameters[i, 10] = "";
            i = i + 1;
            parameters[i, 0] = "Efficiency"; parameters[i, 1] = "NUM"; parameters[i, 2] = "Efficiency [%]"; parameters[i, 3] = "[%]"; parameters[i, 4] = "LOAD"; parameters[i, 5] = "RequiredType"; parameters[i, 6] = "Mechanics"; parameters[i, 7] = ""; parameters[i, 8] = ""; parameters[i, 9] = ""; parameters[i, 10] = "";
            i = i + 1;
            parameters[i, 0] = "InclineAngle"; parameters[i, 1] = "NUM"; parameters[i, 2] = "Incline angle [deg]"; parameters[i, 3] = "[deg]"; parameters[i, 4] = "LOAD"; parameters[i, 5] = "RequiredType"; parameters[i, 6] = "Mechanics"; parameters[i, 7] = ""; parameters[i, 8] = ""; parameters[i, 9] = ""; parameters[i, 10] = "";
            i = i + 1;
            // Dimensionless values leave column 3 empty. This coefficient and the two roll counts
            // further down are the rows that do so.
            parameters[i, 0] = "CoefficientFriction"; parameters[i, 1] = "NUM"; parameters[i, 2] = "Coefficient of friction"; parameters[i, 3] = ""; parameters[i, 4] = "LOAD"; parameters[i, 5] = "RequiredType"; parameters[i, 6] = "Mechanics"; parameters[i, 7] = ""; parameters[i, 8] = ""; parameters[i, 9] = ""; parameters[i, 10] = "";
            i = i + 1;
            parameters[i, 0] = "OpposingForce"; parameters[i, 1] = "NUM"; parameters[i, 2] = "Opposing force [N]"; parameters[i, 3] = "[N]"; parameters[i, 4] = "LOAD"; parameters[i, 5] = "RequiredType"; parameters[i, 6] = "Mechanics"; parameters[i, 7] = ""; parameters[i, 8] = ""; parameters[i, 9] = ""; parameters[i, 10] = "";
            i = i + 1;
            parameters[i, 0] = "LoadInertia"; parameters[i, 1] = "NUM"; parameters[i, 2] = "Load inertia [kgm^2]"; parameters[i, 3] = "[kgm^2]"; parameters[i, 4] = "LOAD"; parameters[i, 5] = "RequiredType"; parameters[i, 6] = "Mechanics"; parameters[i, 7] = ""; parameters[i, 8] = ""; parameters[i, 9] = ""; parameters[i, 10] = "";
            i = i + 1;
            parameters[i, 0] = "ConversionDiameter"; parameters[i, 1] = "NUM"; parameters[i, 2] = "Conversion diameter [m]"; parameters[i, 3] = "[m]"; parameters[i, 4] = "LOAD"; parameters[i, 5] = "RequiredType"; parameters[i, 6] = "Mechanics"; parameters[i, 7] = ""; parameters[i, 8] = ""; parameters[i, 9] = ""; parameters[i, 10] = "";
            i = i + 1;
            parameters[i, 0] = "LeadScrewInertia"; parameters[i, 1] = "NUM"; parameters[i, 2] = "Lead screw inertia [kgm^2]"; parameters[i, 3] = "[kgm^2]"; parameters[i, 4] = "LOAD"; parameters[i, 5] = "RequiredType"; parameters[i, 6] = "Mechanics"; parameters[i, 7] = ""; parameters[i, 8] = ""; parameters[i, 9] = ""; parameters[i, 10] = "";
            i = i + 1;
            parameters[i, 0] = "TableMass"; parameters[i, 1] = "NUM"; parameters[i, 2] = "Table mass [kg]"; parameters[i, 3] = "[kg]"; parameters[i, 4] = "LOAD"; parameters[i, 5] = "RequiredType"; parameters[i, 6] = "Mechanics"; parameters[i, 7] = ""; parameters[i, 8] = ""; parameters[i, 9] = ""; parameters[i, 10] = "";
            i = i + 1;
            // The pitch unit is millimetres, while the lengths and diameters elsewhere in the
            // table are in metres. Anything combining pitch with those values must convert between
            // them; for example, a pitch of 5 [mm] is 0.005 m.
            parameters[i, 0] = "LeadScrewPitch"; parameters[i, 1] = "NUM"; parameters[i, 2] = "Leadscrew pitch [mm]"; parameters[i, 3] = "[mm]"; parameters[i, 4] = "LOAD"; parameters[i, 5] = "RequiredType"; parameters[i, 6] = "Mechanics"; parameters[i, 7] = ""; parameters[i, 8] = ""; parameters[i, 9] = ""; parameters[i, 10] = "";
            i = i + 1;
            parameters[i, 0] = "CounterBalanceMass"; parameters[i, 1] = "NUM"; parameters[i, 2] = "Counter balance mass [kg]"; parameters[i, 3] = "[kg]"; parameters[i, 4] = "LOAD"; parameters[i, 5] = "RequiredType"; parameters[i, 6] = "Mechanics"; parameters[i, 7] = ""; parameters[i, 8] = ""; parameters[i, 9] = ""; parameters[i, 10] = "";
            i = i + 1;
            parameters[i, 0] = "PinionInertia"; parameters[i, 1] = "NUM"; parameters[i, 2] = "Pinion inertia [kg]"; parameters[i, 3] = "[kgm^2]"; parameters[i, 4] = "LOAD"; parameters[i, 5] = "RequiredType"; parameters[i, 6] = "Mechanics"; parameters[i, 7] = ""; parameters[i, 8] = ""; parameters[i, 9] = ""; parameters[i, 10] = "";
            i = i + 1;
            parameters[i, 0] = "PinionDiameter"; parameters[i, 1] = "NUM"; parameters[i, 2] = "Pinion diameter [m]"; parameters[i, 3] = "[m]"; parameters[i, 4] = "LOAD"; parameters[i, 5] = "RequiredType"; parameters[i, 6] = "Mechanics"; parameters[i, 7] = ""; parameters[i, 8] = ""; parameters[i, 9] = ""; parameters[i, 10] = "";
            i = i + 1;
            parameters[i, 0] = "RackMass"; parameters[i, 1] = "NUM"; parameters[i, 2] = "Rack mass [kg]"; parameters[i, 3] = "[kg]"; parameters[i, 4] = "LOAD"; parameters[i, 5] = "RequiredType"; parameters[i, 6] = "Mechanics"; parameters[i, 7] = ""; parameters[i, 8] = ""; parameters[i, 9] = ""; parameters[i, 10] = "";
            i = i + 1;
            parameters[i, 0] = "TableInertia"; parameters[i, 1] = "NUM"; parameters[i, 2] = "Table inertia [kgm^2]"; parameters[i, 3] = "[kgm^2]"; parameters[i, 4] = "LOAD"; parameters[i, 5] = "RequiredType"; parameters[i, 6] = "Mechanics"; parameters[i, 7] = ""; parameters[i, 8] = ""; parameters[i, 9] = ""; parameters[i, 10] = "";
            i = i + 1;
            // This is the only key in the table with a hyphen. Lookups by column 0 must use
            // "Load-centerDistance" exactly as written.
            parameters[i, 0] = "Load-centerDistance"; parameters[i, 1] = "NUM"; parameters[i, 2] = "Load-center distance [m]"; parameters[i, 3] = "[m]"; parameters[i, 4] = "LOAD"; parameters[i, 5] = "RequiredType"; parameters[i, 6] = "Mechanics"; parameters[i, 7] = ""; parameters[i, 8] = ""; parameters[i, 9] = ""; parameters[i, 10] = "";
            i = i + 1;
            parameters[i, 0] = "OpposingForceDistance"; parameters[i, 1] = "NUM"; parameters[i, 2] = "Opposing force distance [m]"; parameters[i, 3] = "[m]"; parameters[i, 4] = "LOAD"; parameters[i, 5] = "RequiredType"; parameters[i, 6] = "Mechanics"; parameters[i, 7] = ""; parameters[i, 8] = ""; parameters[i, 9] = ""; parameters[i, 10] = "";
            i = i + 1;
            // Rows 26 to 29 share the labels "Inertia [kgm^2]" and "Diameter [m]". On screen the
            // label cannot tell drive and pinch feed rolls apart, so only column 0 distinguishes
            // them.
            parameters[i, 0] = "DriveFeedRollInertia"; parameters[i, 1] = "NUM"; parameters[i, 2] = "Inertia [kgm^2]"; parameters[i, 3] = "[kgm^2]"; parameters[i, 4] = "LOAD"; parameters[i, 5] = "RequiredType"; parameters[i, 6] = "Mechanics"; parameters[i, 7] = ""; parameters[i, 8] = ""; parameters[i, 9] = ""; parameters[i, 10] = "";
            i = i + 1;
            parameters[i, 0] = "PinchFeedRollInertia"; parameters[i, 1] = "NUM"; parameters[i, 2] = "Inertia [kgm^2]"; parameters[i, 3] = "[kgm^2]"; parameters[i, 4] = "LOAD"; parameters[i, 5] = "RequiredType"; parameters[i, 6] = "Mechanics"; parameters[i, 7] = ""; parameters[i, 8] = ""; parameters[i, 9] = ""; parameters[i, 10] = "";
            i = i + 1;
            parameters[i, 0] = "DriveFeedRollerDiameter"; parameters[i, 1] = "NUM"; parameters[i, 2] = "Diameter [m]"; parameters[i, 3] = "[m]"; parameters[i, 4] = "LOAD"; parameters[i, 5] = "RequiredType"; parameters[i, 6] = "Mechanics"; parameters[i, 7] = ""; parameters[i, 8] = ""; parameters[i, 9] = ""; parameters[i, 10] = "";
            i = i + 1;
            parameters[i, 0] = "PinchFeedRollerDiameter"; parameters[i, 1] = "NUM"; parameters[i, 2] = "Diameter [m]"; parameters[i, 3] = "[m]"; parameters[i, 4] = "LOAD"; parameters[i, 5] = "RequiredType"; parameters[i, 6] = "Mechanics"; parameters[i, 7] = ""; parameters[i, 8] = ""; parameters[i, 9] = ""; parameters[i, 10] = "";
            i = i + 1;
            // The count rows are typed "NUM" like every other numeric row. Nothing in the table
            // marks them as whole numbers, so any restriction to integers has to come from whoever
            // reads the values.
            parameters[i, 0] = "NoOfDriveFeedRoll"; parameters[i, 1] = "NUM"; parameters[i, 2] = "Number of drive feedroll"; parameters[i, 3] = ""; parameters[i, 4] = "LOAD"; parameters[i, 5] = "RequiredType"; parameters[i, 6] = "Mechanics"; parameters[i, 7] = ""; parameters[i, 8] = ""; parameters[i, 9] = ""; parameters[i, 10] = "";
            i = i + 1;
            parameters[i, 0] = "NoOfPinchFeedRoll"; parameters[i, 1] = "NUM"; parameters[i, 2] = "Number of pinch feedroll"; parameters[i, 3] = ""; parameters[i, 4] = "LOAD"; parameters[i, 5] = "RequiredType"; parameters[i, 6] = "Mechanics"; parameters[i, 7] = ""; parameters[i, 8] = ""; parameters[i, 9] = ""; parameters[i, 10] = "";
            i = i + 1;
            parameters[i, 0] = "StripTension"; parameters[i, 1] = "NUM"; parameters[i, 2] = "Strip tension [N]"; parameters[i, 3] = "[N]"; parameters[i, 4] = "LOAD"; parameters[i, 5] = "RequiredType"; parameters[i, 6] = "Mechanics"; parameters[i, 7] = ""; parameters[i, 8] = ""; parameters[i, 9] = ""; parameters[i, 10] = "";
            i = i + 1;
            parameters[i, 0] = "FrictionalForce"; parameters[i, 1] = "NUM"; parameters[i, 2] = "Frictional force [N]"; parameters[i, 3] = "[N]"; parameters[i, 4] = "LOAD"; parameters[i, 5] = "RequiredType"; parameters[i, 6] = "Mechanics"; parameters[i, 7] = ""; parameters[i, 8] = ""; parameters[i, 9] = ""; parameters[i, 10] = "";
            i = i + 1;
            parameters[i, 0] = "CoreInertia"; parameters[i, 1] = "NUM"; parameters[i, 2] = "Core's inertia [kgm^2]"; parameters[i, 3] = "[kgm^2]"; parameters[i, 4] = "LOAD"; parameters[i, 5] = "RequiredType"; parameters[i, 6] = "Mechanics"; parameters[i, 7] = ""; parameters[i, 8] = ""; parameters[i, 9] = ""; parameters[i, 10] = "";
            i = i + 1;
            parameters[i, 0] = "MaxRollerDiameter"; parameters[i, 1] = "NUM"; parameters[i, 2] = "Max roller diameter [m]"; parameters[i, 3] = "[m]"; parameters[i, 4] = "LOAD"; parameters[i, 5] = "RequiredType"; parameters[i, 6] = "Mechanics"; parameters[i, 7] = ""; parameters[i, 8] = ""; parameters[i, 9] = ""; parameters[i, 10] = "";
            i = i + 1;
            parameters[i, 0] = "MinRollerDiameter"; parameters[i, 1] = "NUM"; parameters[i, 2] = "Min roller diameter [m]"; parameters[i, 3] = "[m]"; parameters[i, 4] = "LOAD"; parameters[i, 5] = "RequiredType"; parameters[i, 6] = "Mechanics"; parameters[i, 7] = ""; parameters[i, 8] = ""; parameters[i, 9] = ""; parameters[i, 10] = "";
            i = i + 1;
            // Density is the only row with a compound unit in kg/m^3. Its unit string in column 3
            // matches the bracketed part of its label.
            parameters[i, 0] = "Density"; parameters[i, 1] = "NUM"; parameters[i, 2] = "Density [kg/m^3]"; parameters[i, 3] = "[kg/m^3]"; parameters[i, 4] = "LOAD"; parameters[i, 5] = "RequiredType"; parameters[i, 6] = "Mechanics"; parameters[i, 7] = ""; parameters[i, 8] = ""; parameters[i, 9] = ""; parameters[i, 10] = "";
            i = i + 1;
            parameters[i, 0] = "Tension"; parameters[i, 1] = "NUM"; parameters[i, 2] = "Tension [N]"; parameters[i, 3] = "[N]"; parameters[i, 4] = "LOAD"; parameters[i, 5] = "RequiredType"; parameters[i, 6] = "Mechanics"; parameters[i, 7] = ""; parameters[i, 8] = ""; parameters[i, 9] = ""; parameters[i, 10] = "";
            i = i + 1;
            // Width fills index 39, the 40th and last row of the array. i is not incremented
            // afterwards, so it ends at 39 and no empty row remains.
            parameters[i, 0] = "Width"; parameters[i, 1] = "NUM"; parameters[i, 2] = "Width [m]"; parameters[i, 3] = "[m]"; parameters[i, 4] = "LOAD"; parameters[i, 5] = "RequiredType"; parameters[i, 6] = "Mechanics"; parameters[i, 7] = ""; parameters[i, 8] = ""; parameters[i, 9] = ""; parameters[i, 10] = "";

            // The whole table goes in as one value, not as one entry per parameter. Hashtable
            // stores it as object, so callers must fetch it with the same key and cast it back to
            // string[,] before indexing rows and columns.
            ht.Add("", parameters);
        }
    }
}
