/*
 * Builds, for one of eight node-type names, a fixed table of three-column string rows and hands it
 * to the caller by adding it to a Hashtable the caller supplies, rather than returning it.
 * GetValidationArray is static, so it uses no instance state of the partial Parameters class, and
 * each call creates a brand-new array. Each row pairs a parameter name or a bracketed name with
 * two code strings built from two-letter groups, and either code string may be empty. The table
 * always goes in under the empty-string key, so the Hashtable must not already hold that key. A
 * node type that matches no case stores null there instead of a table.
 */
using System.Collections;

namespace DRAVEVIO.MCSize.Parameters
{
	public partial class Parameters
	{
		/// <summary>
		/// Picks the table for nodeType in the switch, then stores it in ht as the last step.
		/// Preconditions: ht must be non-null, or the final Add throws NullReferenceException, and
		/// ht must not already contain the empty-string key, because Hashtable.Add throws
		/// ArgumentException on a duplicate key. This means calling twice with the same Hashtable
		/// fails on the second call. Example: GetValidationArray("Supply", ht) leaves ht[""]
		/// holding an 11-by-3 string[,] whose [0,0] is "Amount", [0,1] is "TRSU" and [0,2] is "TR".
		/// A reader casts the stored object back to string[,] and uses GetLength(0) for the row
		/// count.
		/// </summary>
		public static void GetValidationArray(string nodeType, Hashtable ht)
		{
			// Starts as null and keeps that value when no case matches, because the switch has no
			// default branch. Hashtable accepts null values, so the final Add still succeeds and
			// stores null rather than throwing.
			string[,] arraylist = null;

			// C# string switches compare ordinally and case-sensitively, so "motor" or
			// "Transformer " (trailing space) match nothing. A null nodeType also matches no case
			// and raises no exception here; both outcomes end with null stored.
			switch (nodeType)
			{
				// Nine rows. Four of them are bracketed names whose two code strings are both
				// "TR", while RequiredType and LoadPower have an empty third column.
				case "Transformer":
					// In every table, column 0 is the name and columns 1 and 2 are the two code
					// strings. The first dimension in new string[9, 3] must equal the number of
					// initializer rows or the code does not compile. Adding a tenth row therefore
					// also means changing 9 to 10; the same rule applies to every table below.
					string[,] arraylist_TR = new string[9, 3]
                                             {
                                                 { "NumOfWindings", "TRSUIN", "TRSUIN"},
                                                 { "SecondaryVoltage", "TRSUINMORNMSMN", "TRSUIN"},
                                                 { "RequiredType", "TR", ""},
                                                 { "Frequency", "TRSUINMORNMSMN", "TRSUIN"},
                                                 { "LoadPower", "TR", ""},
                                                 { "[Insert]", "TR", "TR"},
                                                 { "[Paste]", "TR", "TR"},
                                                 { "[Delete]", "TR", "TR"},
                                                 { "[Dimension]", "TR", "TR"}
                                             };
					// Only the reference is assigned; the array built on the previous line is the
					// one that ends up in the Hashtable.
					arraylist = arraylist_TR;	
					// C# forbids falling through from one non-empty case to the next, so each case
					// must end in break for the method to compile.
					break;
				// Eleven rows. IPClass and SwitchFreq are the only rows whose second code string
				// is just "SU", and five rows have an empty third column.
				case "Supply":
					// Among the bracketed rows, "[Dimension]" uses "SU" in both code columns,
					// unlike "[Insert]", "[Paste]" and "[Delete]", which use "TRSU" in both.
					string[,] arraylist_Su = new string[11, 3] 
                                             {
                                                 { "Amount", "TRSU", "TR"},
                                                 { "RequiredType", "TRSU", "TR"},
                                                 { "IPClass", "SU", ""},
                                                 { "SwitchFreq", "SU", ""},
                                                 { "LoadProfile", "TRSU", ""},
                                                 { "LoadCycle", "TRSU", ""},
                                                 { "LoadType", "TRSU", ""},
                                                 { "[Insert]", "TRSU", "TRSU"},
                                                 { "[Paste]", "TRSU", "TRSU"},
                                                 { "[Delete]", "TRSU", "TRSU"},
                                                 { "[Dimension]", "SU", "SU"}
                                             };
					// The Supply table becomes the value that is stored at the end.
					arraylist = arraylist_Su;	
					// Leaves the switch with arraylist holding the 11-row table.
					break;
				// Nineteen rows. Unlike Transformer and Supply, this table has no "[Insert]",
				// "[Paste]" or "[Delete]" rows, but it has "[Copy]". "[Copy]" is the only row in
				// any table with an empty second column and a non-empty third one.
				case "Inverter":
					// Current1 to Current4 and Duration1 to Duration4 sit in two separate runs of
					// four rows. Adding a fifth pair means adding two rows, one in each run, and
					// raising 19 to 21.
					string[,] arraylist_In = new string[19, 3] 
                                             {
                                                 { "Amount", "TRSUIN", "TR"},
                                                 { "RequiredType", "TRSUIN", "TR"},
                                                 { "IPClass", "IN", ""},
                                                 { "SwitchFreq", "INMO", ""},
                                                 { "OverloadMode", "IN", ""},
                                                 { "BreakingChopper", "IN", ""},
                                                 { "BreakingResistor", "SUIN", ""},
                                                 { "ACChoke", "IN", ""},
                                                 { "Current1", "TRSUIN", ""},
                                                 { "Current2", "TRSUIN", ""},
                                                 { "Current3", "TRSUIN", ""},
                                                 { "Current4", "TRSUIN", ""},
                                                 { "Duration1", "TRSUIN", ""},
                                                 { "Duration2", "TRSUIN", ""},
                                                 { "Duration3", "TRSUIN", ""},
                                                 { "Duration4", "TRSUIN", ""},
                                                 { "SegmentData", "TRSUIN", ""},
                                                 { "[Dimension]", "TRSUIN", "IN"},
                                                 { "[Copy]", "", "IN"}
                                             };
					// Stores a reference to the freshly built Inverter table.
					arraylist = arraylist_In;	
					// Ends the Inverter case.
					break;
				// Seventy-one rows, the largest table. The rows fall into runs: general selection
				// rows up to "[Dimension]", then Cat rows, RMS rows, Q1 to Q4 torque and speed
				// pairs, StdCat rows and ServoCat rows.
				case "Motor":
					// The first four rows use "TRSUIN" as their third code string and the next ten
					// use "TRIN". CatTypeDes, at row 14, has both code strings empty. From
					// RMSTorque at row 27 to ServoCatEMF at row 70, every third column is empty,
					// so 44 of the 71 rows carry only a second code string.
					string[,] arraylist_Mo = new string[71, 3] 
                                             {
                                                 { "Amount", "TRSUINMO", "TRSUIN"},
                                                 { "RequiredType", "TRSUINMO", "TRSUIN"},
                                                 { "Family", "TRSUINMO", "TRSUIN"},
                                                 { "Polenumber", "TRSUINMO", "TRSUIN"},
                                                 { "MaxSpeedRule", "TRSUINMO", "TRIN"},
                                                 { "MotorTmaxMargin", "TRSUINMO", "TRIN"},
                                                 { "FeedbackType", "TRSUINMO", "TRIN"},
                                                 { "MaxInertiaRatio", "TRSUINMO", "TRIN"},
                                                 { "ICClass", "TRSUINMO", "TRIN"},
                                                 { "TempRiseClass", "MO", "TRIN"},
                                                 { "Size", "TRSUINMO", "TRIN"},
                                                 { "Brake", "TRSUINMO", "TRIN"},
                                                 { "[UserSelected]", "TRSUIN", "TRIN"},
                                                 { "[Dimension]", "TRSUIN", "TRIN"},
                                                 { "CatTypeDes", "", ""},
                                                 { "CatVoltage", "TRSUINMO", "TRIN"},
                                                 { "CatFrequency", "TRSUINMO", ""},
                                                 { "CatPn", "TRSUINMO", "TRIN"},
                                                 { "CatPoles", "TRSUINMO", ""},
                                                 { "CatSpeed", "TRSUINMO", "TRIN"},
                                                 { "CatEff", "TRSUINMO", "TRIN"},
                                                 { "CatPf", "TRSUINMO", "TRIN"},
                                                 { "CatTmax", "TRSUINMO", ""},
                                                 { "CatTempriseclass", "TRSUINMO", ""},
                                                 { "FrameMaterial", "TRSUINMO", "TRIN"},
                                                 { "OverloadType", "TRSUINMO", "TRIN"},
                                                 { "FwpFreq", "TRSUINMO", "TRIN"},
                                                 { "RMSTorque", "TRSUINMO", ""},
                                                 { "RMSSpeed", "TRSUINMO", ""},
                                                 { "RMSPower", "TRINMO", ""},
                                                 { "Q1Torque", "TRSUINMO", ""},
                                                 { "Q1Speed", "TRSUINMO", ""},
                                                 { "Q2Torque", "TRSUINMO", ""},
                                                 { "Q2Speed", "TRSUINMO", ""},
                                                 { "Q3Torque", "TRSUINMO", ""},
                                                 { "Q3Speed", "TRSUINMO", ""},
                                                 { "Q4Torque", "TRSUINMO", ""},
                                                 { "Q4Speed", "TRSUINMO", ""},
                                                 { "StdCatVoltage", "TRSUINMO", ""},
                                                 { "StdCatFrequency", "MO", ""},
                                                 { "StdCatPn", "TRSUINMO", ""},
                                                 { "StdCatPoles", "MO", ""},
                                                 { "StdCatSpeed", "TRSUINMO", ""},
                                                 { "StdCatEff", "TRSUINMO", ""},
                                                 { "StdCatPf", "TRSUINMO", ""},
                                                 { "StdCatTmax", "MO", ""},
                                                 { "StdCatTempriseclass", "MO", ""},
                                                 { "StdCatInertia", "MO", ""},
                                                 { "ServoCatVoltage", "TRSUINMO", ""},
                                                 { "ServoCatFrequency", "TRSUINMO", ""},
                                                 { "ServoCatPn", "TRSUINMO", ""},
                                                 { "ServoCatPoles", "MO", ""},
                                                 { "ServoCatSpeed", "TRSUINMO", ""},
                                                 { "ServoCatEff", "TRSUINMO", ""},
                                                 { "ServoCatICClass", "MO", ""},
                                                 { "ServoCatTempriseclass", "MO", ""},
                                                 { "ServoCatInertia", "MO", ""},
                                                 { "ServoCatMcs", "TRSUINMO", ""},
                                                 { "ServoCatMn", "TRSUINMO", ""},
                                                 { "ServoCatMp1", "TRSUINMO", ""},
                                                 { "ServoCatMp2", "TRSUINMO", ""},
                                                 { "ServoCatMp3", "TRSUINMO", ""},
                                                 { "ServoCatMp0", "TRSUINMO", ""},
                                                 { "ServoCatn1", "TRSUINMO", ""},
                                                 { "ServoCatn2", "TRSUINMO", ""},
                                                 { "ServoCatn3", "TRSUINMO", ""},
                                                 { "ServoCatn4", "TRSUINMO", ""},
                                                 { "ServoCatKt", "TRSUINMO", ""},
                                                 { "ServoCatLuv", "TRSUINMO", ""},
                                                 { "ServoCatRuv", "TRSUINMO", ""},
                                                 { "ServoCatEMF", "TRSUINMO", ""}
                                             };
					// Only the reference is kept; nothing is copied.
					arraylist = arraylist_Mo;	
					// Ends the Motor case.
					break;
				// Sixty-six rows, made of three blocks of 22 prefixed R1, R2 and R3. Each block
				// repeats the same suffixes in the same order, so the row for block n at position
				// p is (n-1)*22 + p. For example, R2RequiredType is row 22 and R3GearheadInertia
				// is row 65. Every row has "TRSUINMORN" and "TRSUINMO" as its code strings.
				case "Reduction":
					// To keep the three blocks parallel, a new suffix has to be added to all of
					// them in the same position, which raises the size from 66 to 69. Adding it to
					// one block alone shifts the index of every later row.
					string[,] arraylist_Re = new string[66, 3]
                                             {
                                                { "R1RequiredType", "TRSUINMORN", "TRSUINMO"},
                                                { "R1CouplingInertia", "TRSUINMORN", "TRSUINMO"},
                                                { "R1DriverGearInertia", "TRSUINMORN", "TRSUINMO"},
                                                { "R1DrivenGearInertia", "TRSUINMORN", "TRSUINMO"},
                                                { "R1DriverGearTeeth", "TRSUINMORN", "TRSUINMO"},
                                                { "R1DrivenGearTeeth", "TRSUINMORN", "TRSUINMO"},
                                                { "R1Efficiency", "TRSUINMORN", "TRSUINMO"},
                                                { "R1GearBoxInertia", "TRSUINMORN", "TRSUINMO"},
                                                { "R1GearRatio", "TRSUINMORN", "TRSUINMO"},
                                                { "R1DriverPulleyInertia", "TRSUINMORN", "TRSUINMO"},
                                                { "R1DrivenPulleyInertia", "TRSUINMORN", "TRSUINMO"},
                                                { "R1DriverPulleyDia", "TRSUINMORN", "TRSUINMO"},
                                                { "R1DrivenPulleyDia", "TRSUINMORN", "TRSUINMO"},
                                                { "R1BeltMass", "TRSUINMORN", "TRSUINMO"},
                                                { "R1DriverSprocketInertia", "TRSUINMORN", "TRSUINMO"},
                                                { "R1DrivenSprocketInertia", "TRSUINMORN", "TRSUINMO"},
                                                { "R1DriverSprocketDia", "TRSUINMORN", "TRSUINMO"},
                                                { "R1DriverSprocketTeeth", "TRSUINMORN", "TRSUINMO"},
                                                { "R1DrivenSprocketTeeth", "TRSUINMORN", "TRSUINMO"},
                                                { "R1ChainMass", "TRSUINMORN", "TRSUINMO"},
                                                { "R1Inertia", "TRSUINMORN", "TRSUINMO"},
                                                { "R1GearheadInertia", "TRSUINMORN", "TRSUINMO"},
                                                { "R2RequiredType", "TRSUINMORN", "TRSUINMO"},
                                                { "R2CouplingInertia", "TRSUINMORN", "TRSUINMO"},
                                                { "R2DriverGearInertia", "TRSUINMORN", "TRSUINMO"},
                                                { "R2DrivenGearInertia", "TRSUINMORN", "TRSUINMO"},
                                                { "R2DriverGearTeeth", "TRSUINMORN", "TRSUINMO"},
                                                { "R2DrivenGearTeeth", "TRSUINMORN", "TRSUINMO"},
                                                { "R2Efficiency", "TRSUINMORN", "TRSUINMO"},
                                                { "R2GearBoxInertia", "TRSUINMORN", "TRSUINMO"},
                                                { "R2GearRatio", "TRSUINMORN", "TRSUINMO"},
                                                { "R2DriverPulleyInertia", "TRSUINMORN", "TRSUINMO"},
                                                { "R2DrivenPulleyInertia", "TRSUINMORN", "TRSUINMO"},
                                                { "R2DriverPulleyDia", "TRSUINMORN", "TRSUINMO"},
                                                { "R2DrivenPulleyDia", "TRSUINMORN", "TRSUINMO"},
                                                { "R2BeltMass", "TRSUINMORN", "TRSUINMO"},
                                                { "R2DriverSprocketInertia", "TRSUINMORN", "TRSUINMO"},
                                                { "R2DrivenSprocketInertia", "TRSUINMORN", "TRSUINMO"},
                                                { "R2DriverSprocketDia", "TRSUINMORN", "TRSUINMO"},
                                                { "R2DriverSprocketTeeth", "TRSUINMORN", "TRSUINMO"},
                                                { "R2DrivenSprocketTeeth", "TRSUINMORN", "TRSUINMO"},
                                                { "R2ChainMass", "TRSUINMORN", "TRSUINMO"},
                                                { "R2Inertia", "TRSUINMORN", "TRSUINMO"},
                                                { "R2GearheadInertia", "TRSUINMORN", "TRSUINMO"},
                                                { "R3RequiredType", "TRSUINMORN", "TRSUINMO"},
                                                { "R3CouplingInertia", "TRSUINMORN", "TRSUINMO"},
                                                { "R3DriverGearInertia", "TRSUINMORN", "TRSUINMO"},
                                                { "R3DrivenGearInertia", "TRSUINMORN", "TRSUINMO"},
                                                { "R3DriverGearTeeth", "TRSUINMORN", "TRSUINMO"},
                                                { "R3DrivenGearTeeth", "TRSUINMORN", "TRSUINMO"},
                                                { "R3Efficiency", "TRSUINMORN", "TRSUINMO"},
                                                { "R3GearBoxInertia", "TRSUINMORN", "TRSUINMO"},
                                                { "R3GearRatio", "TRSUINMORN", "TRSUINMO"},
                                                { "R3DriverPulleyInertia", "TRSUINMORN", "TRSUINMO"},
                                                { "R3DrivenPulleyInertia", "TRSUINMORN", "TRSUINMO"},
                                                { "R3DriverPulleyDia", "TRSUINMORN", "TRSUINMO"},
                                                { "R3DrivenPulleyDia", "TRSUINMORN", "TRSUINMO"},
                                                { "R3BeltMass", "TRSUINMORN", "TRSUINMO"},
                                                { "R3DriverSprocketInertia", "TRSUINMORN", "TRSUINMO"},
                                                { "R3DrivenSprocketInertia", "TRSUINMORN", "TRSUINMO"},
                                                { "R3DriverSprocketDia", "TRSUINMORN", "TRSUINMO"},
                                                { "R3DriverSprocketTeeth", "TRSUINMORN", "TRSUINMO"},
                                                { "R3DrivenSprocketTeeth", "TRSUINMORN", "TRSUINMO"},
                                                { "R3ChainMass", "TRSUINMORN", "TRSUINMO"},
                                                { "R3Inertia", "TRSUINMORN", "TRSUINMO"},
                                                { "R3GearheadInertia", "TRSUINMORN", "TRSUINMO"}
                                             };
					// The Reduction table becomes the value to be stored.
					arraylist = arraylist_Re;	
					// Ends the Reduction case.
					break;
				// Forty rows, all with the same code strings "TRSUINMORNMS" and "TRSUINMO", so
				// only the names differ. "Load-centerDistance" contains a hyphen inside the
				// literal, and an exact string comparison has to use that same spelling to find
				// it.
				case "Mechanics":
					// Same shape as the other tables. Rows can be reordered here without changing
					// any code strings, because all of them are identical.
					string[,] arraylist_Me = new string[40, 3] 
                                             {
                                                { "RequiredType", "TRSUINMORNMS", "TRSUINMO"},
                                                { "LoadMass", "TRSUINMORNMS", "TRSUINMO"},
                                                { "BeltMass", "TRSUINMORNMS", "TRSUINMO"},
                                                { "DriverRollerDiameter", "TRSUINMORNMS", "TRSUINMO"},
                                                { "DrivenRollerDiameter", "TRSUINMORNMS", "TRSUINMO"},
                                                { "IdlerRollerDiameter", "TRSUINMORNMS", "TRSUINMO"},
                                                { "DriverRollerInertia", "TRSUINMORNMS", "TRSUINMO"},
                                                { "DrivenRollerInertia", "TRSUINMORNMS", "TRSUINMO"},
                                                { "CouplingInertia", "TRSUINMORNMS", "TRSUINMO"},
                                                { "IdlerRollerInertia", "TRSUINMORNMS", "TRSUINMO"},
                                                { "Efficiency", "TRSUINMORNMS", "TRSUINMO"},
                                                { "InclineAngle", "TRSUINMORNMS", "TRSUINMO"},
                                                { "CoefficientFriction", "TRSUINMORNMS", "TRSUINMO"},
                                                { "OpposingForce", "TRSUINMORNMS", "TRSUINMO"},
                                                { "LoadInertia", "TRSUINMORNMS", "TRSUINMO"},
                                                { "ConversionDiameter", "TRSUINMORNMS", "TRSUINMO"},
                                                { "LeadScrewInertia", "TRSUINMORNMS", "TRSUINMO"},
                                                { "TableMass", "TRSUINMORNMS", "TRSUINMO"},
                                                { "LeadScrewPitch", "TRSUINMORNMS", "TRSUINMO"},
                                                { "CounterBalanceMass", "TRSUINMORNMS", "TRSUINMO"},
                                                { "PinionInertia", "TRSUINMORNMS", "TRSUINMO"},
                                                { "PinionDiameter", "TRSUINMORNMS", "TRSUINMO"},
                                                { "RackMass", "TRSUINMORNMS", "TRSUINMO"},
                                                { "TableInertia", "TRSUINMORNMS", "TRSUINMO"},
                                                { "Load-centerDistance", "TRSUINMORNMS", "TRSUINMO"},
                                                { "OpposingForceDistance", "TRSUINMORNMS", "TRSUINMO"},
                                                { "DriveFeedRollInertia", "TRSUINMORNMS", "TRSUINMO"},
                                                { "PinchFeedRollInertia", "TRSUINMORNMS", "TRSUINMO"},
                                                { "DriveFeedRollerDiameter", "TRSUINMORNMS", "TRSUINMO"},
                                                { "PinchFeedRollerDiameter", "TRSUINMORNMS", "TRSUINMO"},
                                                { "NoOfDriveFeedRoll", "TRSUINMORNMS", "TRSUINMO"},
                                                { "NoOfPinchFeedRoll", "TRSUINMORNMS", "TRSUINMO"},
                                                { "StripTension", "TRSUINMORNMS", "TRSUINMO"},
                                                { "FrictionalForce", "TRSUINMORNMS", "TRSUINMO"},
                                                { "CoreInertia", "TRSUINMORNMS", "TRSUINMO"},
                                                { "MaxRollerDiameter", "TRSUINMORNMS", "TRSUINMO"},
                                                { "MinRollerDiameter", "TRSUINMORNMS", "TRSUINMO"},
                                                { "Density", "TRSUINMORNMS", "TRSUINMO"},
                                                { "Tension", "TRSUINMORNMS", "TRSUINMO"},
                                                { "Width", "TRSUINMORNMS", "TRSUINMO"}
                                             };
					// Only the reference to the Mechanics table is taken.
					arraylist = arraylist_Me;	
					// Ends the Mechanics case.
					break;

                // A single row. SegmentData also appears in the Inverter table, but there its code
                // strings are "TRSUIN" and an empty string instead of the two shown here. Which
                // pair a caller receives therefore depends on the node type it passed.
                case "Motion":
					// Even with one row, this is still a string[,] with GetLength(0) equal to 1.
					// Code that loops over rows treats it the same way as the larger tables.
					string[,] arraylist_Mn = new string[1, 3] 
                                             {
                                                 { "SegmentData", "TRSUINMORNMSMN", "TRSUINMO"}
                                             };
					// The Motion table becomes the value to be stored.
					arraylist = arraylist_Mn;	
					// Ends the Motion case.
					break;
                // This is the last case, and no default follows it. Any other nodeType, including
                // null, leaves the switch with arraylist still null.
                case "Global":
					// Six rows, paired as temperature and altitude for motor, drive and
					// transformer. Each pair shares the same code strings.
					string[,] arraylist_Gl = new string[6, 3] 
                                             {
                                                { "TemperatureMotor", "TRSUINMO", "TRSUIN"},
                                                { "AltitudeMotor", "TRSUINMO", "TRSUIN"},
                                                { "TemperatureDrive", "SUIN", "SUIN"},
                                                { "AltitudeDrive", "SUIN", "SUIN"},
                                                { "TemperatureTrafo", "TR", "TR"},
                                                { "AltitudeTrafo", "TR", "TR"}
                                             };
					// The six-row Global table becomes the stored value.
					arraylist = arraylist_Gl;	
					// Ends the Global case; control continues to the single Add below for every
					// node type.
					break;
			}
            // Stores the selected table, or null, under the empty-string key. The Hashtable
            // receives the array reference, so changes the caller makes through ht[""] affect that
            // array, though never a later call's table, because each call builds a new one. Add
            // throws if ht is null or already contains this key, and nothing is stored in either
            // case.
            ht.Add("", arraylist);
        }
    }
}
