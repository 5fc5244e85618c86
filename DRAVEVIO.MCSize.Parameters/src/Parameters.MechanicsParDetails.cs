/*
 * Maps a mechanics parameter name to a table of validation rules and values, and hands that table
 * back to the caller through a Hashtable. One static method picks a hard-coded five-column string
 * array in a switch on the name, then stores it under the empty-string key of the table the caller
 * passes in. Every numeric table starts with "Decimals", "MinValue" and "MaxValue" rows whose
 * setting sits in the second column. "RequiredType" lists named choices instead. No state is kept
 * between calls, and each call builds a new array.
 */
using DRAVEVIO.MCSize.Globals;
using System.Collections;




namespace DRAVEVIO.MCSize.Parameters
{
    /// <summary>
    /// Function to get (and return) the details of any mechanics parameter,
    /// Including input limits, decimal amounts.
    /// </summary>
    public partial class Parameters
    {

        /// <summary>
        /// This method provides optional parameters and the validation rules they obey
        /// </summary>
        /// <param name="parName">Parameter name string</param>
        /// <param name="ht">Hashtable which receives all the optional parameter validation rules</param>
        public static void GetMechanicsParDetails(string parName, Hashtable ht)
        {
            // Stays null when no case matches, so an unknown or misspelled name still reaches the
            // Add at the end and stores a null value instead of throwing here.
            string[,] mechArr = null;

            // This is an ordinary C# string switch, so matching is exact and case-sensitive:
            // "loadmass" finds no case. Stacked labels, such as the two roller diameters, share
            // one table, so editing that table changes both parameters.
            switch (parName)
            {
                case "RequiredType":
                    // Each row pairs a choice name in the first column with a number string in the
                    // second, running 0 through 8 over the nine named rows; the closing "Default"
                    // row carries "0", the same number as the first row.
                    mechArr = new string[,] {  	{"Conveyor","0","","",""},
												{"Cylinder","1","","",""},
												{"FeedRoll","2","","",""},
												{"LeadScrew","3","","",""},
												{"RackAndPinion","4","","",""},
												{"RotatingTable","5","","",""},
                                                {"UserDefined","6","","",""},
												{"Winder","7","","",""},
												{"UnWinder","8","","",""},											
                                              { "Default","0","","","" } };
                    break;

                case "LoadMass":
                    // After the three limit rows, each row holds a value in its first two columns
                    // and a number in the third. For LoadMass both value columns are "10", and the
                    // third column takes 0, 2, 3, 4, 5 and 6, skipping 1. These third-column
                    // numbers fall in the same 0 to 8 range as the numbers listed under
                    // "RequiredType".
                    mechArr = new string[,] {  	{"Decimals","1","","",""},
												{"MinValue","0","","",""},
												{"MaxValue","1000000","","",""},
												{"10","10", "0","",""},
												{"10","10", "2","",""},
												{"10","10", "3","",""},
												{"10","10", "4","",""},
												{"10","10", "5","",""},
                                                { "10","10", "6","","" } };
                    break;

                case "BeltMass":
                    // A single trailing row with third column "0" is BeltMass's only value entry.
                    mechArr = new string[,] {  	{"Decimals","1","","",""},
												{"MinValue","0","","",""},
												{"MaxValue","1000000","","",""},
												{"5","5", "0","",""} };
                    break;

                case "DriverRollerDiameter":
                case "DrivenRollerDiameter":
                    // MinValue is "0.001" rather than "0", so the lower limit for these diameters
                    // is above zero, unlike IdlerRollerDiameter below, which starts at "0".
                    mechArr = new string[,] {  	{"Decimals","1","","",""},
												{"MinValue","0.001","","",""},
												{"MaxValue","100","","",""},
                                                { "0.2","0.2", "0","","" }};
                    break;

                case "IdlerRollerDiameter":
                    mechArr = new string[,] {  	{"Decimals","1","","",""},
												{"MinValue","0","","",""},
												{"MaxValue","100","","",""},
                                                { "0.0","0.0", "0","","" } };
                    break;

                case "DriverRollerInertia":
                case "DrivenRollerInertia":
                case "IdlerRollerInertia":
                    mechArr = new string[,] {  	{"Decimals","1","","",""},
												{"MinValue","0","","",""},
												{"MaxValue","90000","","",""},
                                                { "0","0", "0","","" } };
                    break;

                case "CouplingInertia":
                    // Ends with a "Default" row like RequiredType instead of a numbered value row,
                    // so this table has no row with a number in its third column.
                    mechArr = new string[,] {   {"Decimals","1","","",""},
                                                {"MinValue","0","","",""},
                                                {"MaxValue","90000","","",""},
                                                { "Default","0","","","" } };
                    break;

                case "Efficiency":
                    // The two value columns do not always agree: in the rows with third-column "1"
                    // and "2", the first column is "99" while the second is "95". Each
                    // third-column number from 0 through 8 appears exactly once.
                    mechArr = new string[,] {  	{"Decimals","1","","",""},
												{"MinValue","1","","",""},
												{"MaxValue","100","","",""},
												{"95","95", "0","",""},
												{"99","95", "1","",""},
												{"99","95", "2","",""},
												{"90","90", "3","",""},
												{"97","97", "4","",""},
												{"99","99", "5","",""},
												{"99","99", "6","",""},
												{"90","90", "7","",""},
                                                { "90","90", "8","","" } };
                    break;

                case "InclineAngle":
                    // This is the only table here with a negative lower limit, running from "-90"
                    // to "90". It has value rows for third-column numbers 0, 3 and 4.
                    mechArr = new string[,] {  	{"Decimals","1","","",""},
												{"MinValue","-90","","",""},
												{"MaxValue","90","","",""},
                                                {"0","0","0","",""},
                                                {"0","0","3","",""},
                                                { "0","0","4","","" } };
                    break;

                case "CoefficientFriction":
                    // The limits are "0" and "1", and the value "0.001" repeats for third-column
                    // numbers 0, 2, 3, 4 and 6.
                    mechArr = new string[,] {  	{"Decimals","1","","",""},
												{"MinValue","0","","",""},
												{"MaxValue","1","","",""},
												{"0.001","0.001", "0","",""},
												{"0.001","0.001", "2","",""},
												{"0.001","0.001", "3","",""},
												{"0.001","0.001", "4","",""},
                                                { "0.001","0.001", "6","","" } };
                    break;

                case "OpposingForce":
                    // There are value rows for every third-column number from 0 to 8 except 2, all
                    // holding "0".
                    mechArr = new string[,] {  	{"Decimals","1","","",""},
												{"MinValue","0","","",""},
												{"MaxValue","90000","","",""},
                                                {"0","0","0","",""},
                                                {"0","0","1","",""},
                                                {"0","0","3","",""},
                                                {"0","0","4","",""},
                                                {"0","0","5","",""},
                                                {"0","0","6","",""},
                                                {"0","0","7","",""},
                                                { "0","0","8","","" } };
                    break;

                case "LeadScrewInertia":
                    // Each single-row table from here on ties its one value row to one
                    // third-column number. For example, "3" serves LeadScrewInertia, TableMass,
                    // CounterBalanceMass and LeadScrewPitch, and "4" serves the pinion and rack
                    // entries.
                    mechArr = new string[,] {  	{"Decimals","1","","",""},
												{"MinValue","0","","",""},
												{"MaxValue","90000","","",""},
                                                { "0","0", "3","","" } };
                    break;

                case "TableMass":
                    mechArr = new string[,] {  	{"Decimals","1","","",""},
												{"MinValue","0","","",""},
												{"MaxValue","90000","","",""},
                                                { "5","5", "3","","" } };
                    break;

                case "CounterBalanceMass":
                    mechArr = new string[,] {   {"Decimals","1","","",""},
                                                {"MinValue","0","","",""},
                                                {"MaxValue","90000","","",""},
                                                { "0","0", "3","","" } };
                    break;

                case "LeadScrewPitch":
                    mechArr = new string[,] {  	{"Decimals","1","","",""},
												{"MinValue","0","","",""},
												{"MaxValue","1000","","",""},
                                                { "50","50", "3","","" } };
                    break;

                case "PinionInertia":
                    mechArr = new string[,] {  	{"Decimals","1","","",""},
												{"MinValue","0","","",""},
												{"MaxValue","90000","","",""},
                                                { "0","0", "4","","" } };
                    break;

                case "PinionDiameter":
                    mechArr = new string[,] {  	{"Decimals","1","","",""},
												{"MinValue","0.001","","",""},
												{"MaxValue","100","","",""},
                                                { "0.2","0.2", "4","","" } };
                    break;

                case "RackMass":
                    mechArr = new string[,] {  	{"Decimals","1","","",""},
												{"MinValue","0","","",""},
												{"MaxValue","90000","","",""},
                                                { "5","5", "4","","" } };
                    break;

                case "DriveFeedRollInertia":
                case "PinchFeedRollInertia":
                    mechArr = new string[,] {  	{"Decimals","1","","",""},
												{"MinValue","0","","",""},
												{"MaxValue","90000","","",""},
                                                { "0","0", "2","","" } };
                    break;

                case "DriveFeedRollerDiameter":
                case "PinchFeedRollerDiameter":
                    mechArr = new string[,] {  	{"Decimals","1","","",""},
												{"MinValue","0.001","","",""},
												{"MaxValue","100","","",""},
                                                { "0.2","0.2", "2","","" } };
                    break;
                case "NoOfDriveFeedRoll":
                case "NoOfPinchFeedRoll":
                    // Decimals is "0" here, while every other numeric table in this method uses
                    // "1", so the feed roll counts are the only whole-number settings.
                    mechArr = new string[,] {  	{"Decimals","0","","",""},
												{"MinValue","0","","",""},
												{"MaxValue","100","","",""},
                                                { "1","1","2","","" } };
                    break;

                case "StripTension":
                // StripTension and FrictionalForce share this table, whose one value row sits at
                // third-column number 2.
                case "FrictionalForce":
                    mechArr = new string[,] {  	{"Decimals","1","","",""},
												{"MinValue","0","","",""},
												{"MaxValue","90000","","",""},
                                                { "0","0","2","","" } };
                    break;

                case "LoadInertia":
                    mechArr = new string[,] {  	{"Decimals","1","","",""},
												{"MinValue","0","","",""},
												{"MaxValue","90000","","",""},
                                                { "0.4","0.4","1","","" } };
                    break;


                case "ConversionDiameter":
                    // The two value rows carry the same "0.2" for third-column numbers 1 and 6.
                    mechArr = new string[,] {  	{"Decimals","1","","",""},
												{"MinValue","0.001","","",""},
												{"MaxValue","100","","",""},
												{"0.2","0.2","1","",""},
                                                { "0.2","0.2","6","","" } };
                    break;
                case "TableInertia":
                    mechArr = new string[,] {  	{"Decimals","1","","",""},
												{"MinValue","0","","",""},
												{"MaxValue","90000","","",""},
                                                { "0","0","5","","" } };
                    break;
                case "Load-centerDistance":
                // The hyphen in "Load-centerDistance" is part of the case label, so callers must
                // pass the name with it to match.
                case "OpposingForceDistance":
                    mechArr = new string[,] {  	{"Decimals","1","","",""},
												{"MinValue","0.001","","",""},
												{"MaxValue","100","","",""},
                                                { "0.2","0.2","5","","" } };
                    break;
                case "CoreInertia":
                    // From here to the end of the switch, each table holds value rows only for
                    // third-column numbers 7 and 8, and each pair repeats the same value, for
                    // example "0.24" twice for MaxRollerDiameter.
                    mechArr = new string[,] {  	{"Decimals","1","","",""},
												{"MinValue","0","","",""},
												{"MaxValue","90000","","",""},
												{"0.1","0.1", "7","",""},
                                                { "0.1","0.1", "8","","" } };
                    break;

                case "MaxRollerDiameter":
                    mechArr = new string[,] {  	{"Decimals","1","","",""},
												{"MinValue","0","","",""},
												{"MaxValue","100","","",""},
												{"0.24","0.24","7","",""},
                                                { "0.24","0.24","8","","" } };
                    break;
                case "MinRollerDiameter":
                    // MinRollerDiameter and MaxRollerDiameter share limits of 0 to 100 and hold
                    // "0.08" and "0.24" as values. Nothing in this method checks that the minimum
                    // stays below the maximum.
                    mechArr = new string[,] {  	{"Decimals","1","","",""},
												{"MinValue","0","","",""},
												{"MaxValue","100","","",""},
												{"0.08","0.08","7","",""},
                                                { "0.08","0.08","8","","" } };
                    break;
                case "Width":
                    mechArr = new string[,] {  	{"Decimals","1","","",""},
												{"MinValue","0","","",""},
												{"MaxValue","100","","",""},
												{"0.7","0.7","7","",""},
                                                { "0.7","0.7","8","","" } };
                    break;
                case "Density":
                    mechArr = new string[,] {  	{"Decimals","1","","",""},
												{"MinValue","0","","",""},
												{"MaxValue","90000","","",""},
												{"1200","1200","7","",""},
                                                { "1200","1200","8","","" } };
                    break;
                case "Tension":
                    mechArr = new string[,] {  	{"Decimals","1","","",""},
												{"MinValue","0","","",""},
												{"MaxValue","90000","","",""},
												{"100","100","7","",""},
                                                { "100","100","8","","" } };
                    break;

            }
            // Hashtable.Add throws ArgumentException when the key is already present. The caller
            // must therefore pass a table that does not yet hold the empty-string key, and a
            // second call with the same table fails. A null array from an unmatched name is stored
            // as a null value.
            ht.Add("", mechArr);

        }
    }
}
