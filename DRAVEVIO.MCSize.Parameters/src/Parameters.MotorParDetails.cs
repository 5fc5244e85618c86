/*
 * Builds, for one named motor parameter, a table of choices and constraints as a five-column
 * string array and adds it to the caller's Hashtable under the empty-string key. Most cases return
 * fixed literal tables. RequiredType, Brake, MaxSpeedRule and MotorTmaxMargin size and fill their
 * table from the user-motor counts held in the class. Size joins fixed rows with entries read from
 * Utility.servoSizeList, and Family and ICClass take their table from getDynamicFamilyTypes and
 * getDynamicICClass. Rows are either choice rows (label, value, group number) or constraint rows
 * such as Decimals, MinValue, MaxValue or MaxLen, and a Default row, where present, gives the
 * starting value in its second column.
 */
using System;
using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.Parameters
{
   public partial class Parameters
   {
       /// <summary>
       /// Picks the table for parName in one switch and adds it to ht as the very last step, so on
       /// success each call adds exactly one entry. The switch compares strings case-sensitively,
       /// and a name that matches no case leaves result null, which is still added.
       /// </summary>
       public static void GetMotorParDetails(string parName,  System.Collections.Hashtable ht) 
       {
           // List of the parameter values
           string[,] result = null;

           // i counts rows written in the RequiredType and Size cases, and j walks rows when
           // RequiredType blanks its trailing columns; each case resets them before use.
           int i = 0, j=0;

           // Scratch arrays for cases that build their result from pieces joined with Array.Copy.
           string[,] users, servomot, allfams, userimot;

           // servoMotCnt and index size and fill the Size table, and familyCnt numbers the entries
           // within one size list.
           int servoMotCnt, familyCnt = 0, index;
           switch(parName)
           {
               // Text parameter: the MaxLen row caps the length at 25 characters and the Default
               // row supplies the starting text.
               case("Name"):
               {
                   string[,] parLabelNameItemList  = new string[,]{{"MaxLen", "25", "", "", ""},
                                                                   {"Default", "[motor]", "", "", ""}};
                   result = parLabelNameItemList;
                   break;
               }
               // Lists the motor kinds to choose from. The four fixed entries always appear, a
               // user-defined servo or induction entry is added only when its count is above zero,
               // and a Default row closes the list, so the table has 5, 6 or 7 rows.
               case("RequiredType"):
               {
                    i = 0;
                    // Called before the counts are read, so the array size chosen below and the
                    // conditional rows written later both work from the values it leaves in
                    // userInductionMotCnt and userServoMotCnt; if they disagreed, rows would be
                    // missing or would run past the array.
                    getUserMotorsCount();
                    if ( userInductionMotCnt > 0 && userServoMotCnt > 0 ) 
                    {
                        // Four fixed rows, two user-defined rows and the Default row.
                        result = new string[7, 5];
                    }
                    else if ( userInductionMotCnt > 0 || userServoMotCnt > 0 ) 
                    {
                        // Exactly one user-defined row is written below: four fixed rows, that row
                        // and Default.
                        result = new string[6, 5];
                    }
                    else
                    {
                        // Only the four fixed rows and Default.
                        result = new string[5, 5];
                    }
                    // The indexer on the left reads i before i++ on the right runs, so each row
                    // gets its own position as its value. This row becomes ServoMotor with "0" and
                    // i moves to 1; the next three pairs write "1", "2" and "3".
                    result[i,0] = "ServoMotor"; 
                    result[i,1] = (i++).ToString();
                    result[i,0] = "IEC 34 catalog"; 
                    result[i,1] = (i++).ToString();
                    result[i,0] = "ExistingServoMotor"; 
                    result[i,1] = (i++).ToString();
                    result[i,0] = "ExistingInductionMotor"; 
                    result[i,1] = (i++).ToString();
                    // Takes position 4 when present. If only induction motors exist,
                    // UserDefinedInductionMotor takes position 4 instead, and with both present it
                    // takes 5, so the values of these two entries depend on which counts are
                    // nonzero.
                    if (userServoMotCnt>0)
                    {
                        result[i,0] = "UserDefinedServoMotor"; 
                        result[i,1] = (i++).ToString();
                    }
                    if ( userInductionMotCnt > 0 ) 
                    {
                        result[i,0] = "UserDefinedInductionMotor"; 
                        result[i,1] = (i++).ToString();
                    }
                    // i now equals the index of the last row (4, 5 or 6, matching array sizes 5, 6
                    // and 7), and Default's value "0" selects ServoMotor.
                    result[i,0] = "Default"; 
                    result[i,1] = "0";
                    
                    // A new string[,] holds null in every element, so columns 2 to 4 of all rows,
                    // Default at index i included, are set to empty strings like the literal
                    // tables. Example: with one count nonzero, i is 5 and rows 0 through 5 are
                    // blanked.
                    for (j = 0; j <= i; j++)
                    {
                        result[j, 2] = "";
                        result[j, 3] = "";
                        result[j, 4] = "";
                    }
                    break;
               }
               // Whole number from 1 to 100, starting at 1.
               case("Amount"):
               {
                    string[,] parAmountItemList  = new string[,]{{"Decimals", "0", "", "", ""},
                                                                 {"MinValue", "1", "", "", ""},
                                                                 {"MaxValue", "100", "", "", ""},
                                                                 {"Default", "1", "", "", ""}};
                    result = parAmountItemList;
                    break;
               }
               // Pole-number choices grouped by the third column. Groups 0, 1, 3, 4 and 5 offer
               // Not specified and 2 to 12 poles with values 0 to 6, while group 2 offers only Not
               // specified. Group numbers 0 to 3 are the values RequiredType gives its four fixed
               // entries. The closing Default row has no group and selects value 0.
               case("Polenumber"):
               {
                    string[,] parPoleNoItemList  = new string[,]{{"Not specified", "0", "0", "", ""},
                                                                 {"2", "1", "0", "", ""},
                                                                 {"4", "2", "0", "", ""},
                                                                 {"6", "3", "0", "", ""},
                                                                 {"8", "4", "0", "", ""},
                                                                 {"10", "5", "0", "", ""},
                                                                 {"12", "6", "0", "", ""},
                                                                 {"Not specified", "0", "1", "", ""},
                                                                 {"2", "1", "1", "", ""},
                                                                 {"4", "2", "1", "", ""},
                                                                 {"6", "3", "1", "", ""},
                                                                 {"8", "4", "1", "", ""},
                                                                 {"10","5", "1", "", ""},
                                                                 {"12","6", "1", "", ""},
                                                                 {"Not specified", "0", "2", "", ""},
                                                                 {"Not specified", "0", "3", "", ""},
                                                                 {"2", "1", "3", "", ""},
                                                                 {"4", "2", "3", "", ""},
                                                                 {"6", "3", "3", "", ""},
                                                                 {"8", "4", "3", "", ""},
                                                                 {"10","5", "3", "", ""},
                                                                 {"12","6", "3", "", ""},
                                                                 {"Not specified", "0", "4", "", ""},
                                                                 {"2", "1", "4", "", ""},
                                                                 {"4", "2", "4", "", ""},
                                                                 {"6", "3", "4", "", ""},
                                                                 {"8", "4", "4", "", ""},
                                                                 {"10","5", "4", "", ""},
                                                                 {"12","6", "4", "", ""},
                                                                 {"Not specified", "0", "5", "", ""},
                                                                 {"2", "1", "5", "", ""},
                                                                 {"4", "2", "5", "", ""},
                                                                 {"6", "3", "5", "", ""},
                                                                 {"8", "4", "5", "", ""},
                                                                 {"10","5", "5", "", ""},
                                                                 {"12","6", "5", "", ""},
                                                                 {"Default","0", "", "", ""}};
                    // 37 rows: six groups of seven, except group 2 with one, plus Default.
                    result = parPoleNoItemList;
                    break;
               }
               // The table comes entirely from getDynamicFamilyTypes through its out parameter, so
               // its shape is whatever that method builds.
               case("Family"):
               {
                   result = null;
                   getDynamicFamilyTypes(out result);
                   break;
               }
               // Only group 0 offers Encoder (1) and Resolver (2); groups 1 to 4 offer just Not
               // specified. Each group carries its own Default row, all selecting 0.
               case("FeedbackType"):
               {
                    string[,] parFeedbackTypeItemList  = new string[,]{{"Not specified", "0", "0", "", ""},
                                                                        {"Encoder", "1", "0", "", ""},
                                                                        {"Resolver", "2", "0", "", ""},
                                                                        {"Default", "0", "0", "", ""},
                                                                        {"Not specified", "0", "1", "", ""},
                                                                        {"Default", "0", "1", "", ""},
                                                                        {"Not specified", "0", "2", "", ""},
                                                                        {"Default", "0", "2", "", ""},
                                                                        {"Not specified", "0", "3", "", ""},
                                                                        {"Default", "0", "3", "", ""},
                                                                        {"Not specified", "0", "4", "", ""},
                                                                        {"Default", "0", "4", "", ""}};
                    result = parFeedbackTypeItemList;
                    break;
               }
               // Holding brake is offered only in group 0, group 2 has just "-", and group 4 gets
               // a "-" row only when userServoMotCnt is above zero. This case does not call
               // getUserMotorsCount, so it uses whatever value that field holds at the time.
               case("Brake"):
               {
                    string[,] parBrakeServomots  =  new string[,]{{"-", "0", "4", "", ""}};
                    // Four rows of five columns, 20 elements, which is the length copied below.
                    string [,] parBrakeInductionMots = new string[,]{{"-", "0", "0", "", ""},
                                                                     {"Holding", "1", "0", "", ""},
                                                                     {"-", "0", "2", "", ""},
                                                                     {"Default", "0", "", "", ""}};

                    if (userServoMotCnt > 0)
                    {
                        result = new string[5,5];
                        // Array.Copy treats a multidimensional array as one row-major run of
                        // elements, so a length of 20 moves all four rows.
                        System.Array.Copy(parBrakeInductionMots,0,result,0,20);
                        // Destination index 20 is the start of row 4, so the single five-element
                        // group 4 row lands after the Default row.
                        System.Array.Copy(parBrakeServomots,0,result,20,5);
                    }
                    else
                    {
                        // The same four rows without the group 4 row.
                        result = new string[4, 5];
                        System.Array.Copy(parBrakeInductionMots,0,result,0,20);
                    }
                    break;
               }
               // Joins fixed frame-size rows for groups 0 to 3 with servo sizes from
               // Utility.servoSizeList. Each servo row takes its label from a list entry, its
               // 1-based position in that list as the value, group "0", and in the fourth column
               // the 1-based number of the list it came from; no other table here fills the fourth
               // column.
               case("Size"):
               {
                    i = 0;
                    index = 0;
                    servoMotCnt = 0;
                    // The first pass only counts entries so servomot can be allocated at its full
                    // size. The second pass must enumerate the same lists in the same order for
                    // index to end at servoMotCnt. The typed foreach casts each element to
                    // HashList and, below, to string, so any other element type throws
                    // InvalidCastException.
                    foreach(HashList h in Utility.servoSizeList.AllValues)
                    {
                        servoMotCnt += h.Count;
                    }
                    // One row per counted entry; with no entries it has zero rows and nothing is
                    // copied later.
                    servomot = new string[servoMotCnt, 5];
                    foreach(HashList h in Utility.servoSizeList.AllValues)
                    {
                        // Restarts the per-list numbering, so positions begin at 1 in every list.
                        familyCnt = 1;
                        foreach(string obj in h.AllValues)
                        {
                            servomot[index,0] = obj;
                            servomot[index,1] = (familyCnt).ToString();
                            servomot[index,2] = "0";
                            servomot[index,3] = (i+1).ToString();
                            servomot[index,4] = "";
                            index++;
                            familyCnt++;
                        }
                        // i counts lists, giving the fourth column 1 for the first list, 2 for the
                        // second, and so on.
                        i++;
                    }
                    // 26 fixed rows of five columns, 130 elements. Group 1 lists the IECH frame
                    // sizes with values 1 to 18, and every group ends with its own Default row.
                    allfams  = new string[,]{{"Not specified", "0", "0", "", ""},
                                                       {"Default", "0", "0", "", ""},
                                                       {"Not specified", "0", "1", "", ""},
                                                       {"IECH 56", "1", "1", "", ""},
                                                       {"IECH 63", "2", "1", "", ""},
                                                       {"IECH 71", "3", "1", "", ""},
                                                       {"IECH 80", "4", "1", "", ""},
                                                       {"IECH 90", "5", "1", "", ""},
                                                       {"IECH 100", "6", "1", "", ""},
                                                       {"IECH 112", "7", "1", "", ""},
                                                       {"IECH 132", "8", "1", "", ""},
                                                       {"IECH 160", "9", "1", "", ""},
                                                       {"IECH 180", "10", "1", "", ""},
                                                       {"IECH 200", "11", "1", "", ""},
                                                       {"IECH 225", "12", "1", "", ""},
                                                       {"IECH 250", "13", "1", "", ""},
                                                       {"IECH 280", "14", "1", "", ""},
                                                       {"IECH 315", "15", "1", "", ""},
                                                       {"IECH 355", "16", "1", "", ""},
                                                       {"IECH 400", "17", "1", "", ""},
                                                       {"IECH 450", "18", "1", "", ""},
                                                       {"Default", "0", "1", "", ""},
                                                       {"Not specified", "0", "2", "", ""},
                                                       {"Default", "0", "2", "", ""},
                                                       {"Not specified", "0", "3", "", ""},
                                                       {"Default", "0", "3", "", ""}};
                    // Example: two lists with 3 and 2 sizes give index 5 and a 31-row table. The
                    // fixed rows fill rows 0 to 25 and the servo rows follow at flat offset 130,
                    // which is row 26. With no sizes, index is 0 and the table holds just the 26
                    // fixed rows.
                    result = new string[index+26, 5];
                    System.Array.Copy(allfams,0,result,0,130);
                    System.Array.Copy(servomot,0,result,130,index*5);
                    break;
               }
               // Default value 4 selects the row labelled "7".
               case("MaxInertiaRatio"):
               {
                    string[,] parMaxInertiaRatioItemList = new string[,]{{"Not specified", "0", "", "", ""},
                                                                         {"2", "1", "", "", ""},
                                                                         {"3", "2", "", "", ""},
                                                                         {"4", "3", "", "", ""},
                                                                         {"7", "4", "", "", ""},
                                                                         {"10", "5", "", "", ""},
                                                                         {"100", "6", "", "", ""},
                                                                         {"Default", "4", "", "", ""}};
                    result = parMaxInertiaRatioItemList;
                    break;
               }
               case ("MaxSpeedRule"):
               {
                    // A 1x1 array that is copied only when userInductionMotCnt is above zero, and
                    // by then the block below has replaced it with userimot.
                    string[,] MCSItem = new string[1, 1];
                    // Fixed rows for groups 1 and 3: Standard (0) and, for group 1 only, Metal fan
                    // (1), each group with a Default selecting Standard. Five rows, 25 elements.
                    string[,] stMotMaxSpeedRuleItemList  = new string[,]{{"Standard", "0", "1", "", ""},
                                                                         {"Metal fan", "1", "1", "", ""},
                                                                         {"Default", "0", "1", "", ""},
                                                                         {"Standard", "0", "3", "", ""},
                                                                         {"Default", "0", "3", "", ""}};
                    users = stMotMaxSpeedRuleItemList;
                    // Like Brake, this case reads userInductionMotCnt without calling
                    // getUserMotorsCount.
                    if (userInductionMotCnt > 0)
                    {
                        // The user induction rows take their group number from inductionMotIndex,
                        // so they join whatever group that member names.
                        userimot = new string[,]{{"Standard", "0", inductionMotIndex.ToString(), "", ""},
                                                 {"Default", "0", inductionMotIndex.ToString(), "", ""}};
                        MCSItem  = userimot;
                    }

                    // Tests the same condition as the block above, so MCSItem always holds the two
                    // user rows when it is copied. Example: a count of 2 gives 7 rows, the 25
                    // fixed elements followed by 10 user elements starting at row 5.
                    if (userInductionMotCnt > 0)
                    {
                        result = new string[7, 5];
                        System.Array.Copy(users,0,result,0,25);
                        System.Array.Copy(MCSItem,0,result,25,10);
                    }
                    else
                    {
                        // Only the five fixed rows; MCSItem stays 1x1 and is not used.
                        result = new string[5, 5];
                        System.Array.Copy(users,0,result,0,25);
                    }
                    break;
               }
               // Same layout as MaxSpeedRule: margins 43% (0) and 20% (1) for groups 1 and 3, each
               // defaulting to 43%, plus three rows in the inductionMotIndex group when user
               // induction motors exist.
               case("MotorTmaxMargin"):
               {
                    string[,] MCSItem = new string[1, 1];
                    users = new string[,]{{"43%", "0", "1", "", ""},
                                          {"20%", "1", "1", "", ""},
                                          {"Default", "0", "1", "", ""},
                                          {"43%", "0", "3", "", ""},
                                          {"20%", "1", "3", "", ""},
                                          {"Default", "0", "3", "", ""}};
                    if (userInductionMotCnt > 0)
                    {
                        userimot = new string[,]{{"43%", "0", inductionMotIndex.ToString(), "", ""},
                                                 {"20%", "1", inductionMotIndex.ToString(), "", ""},
                                                 {"Default", "0", inductionMotIndex.ToString(), "", ""}};
                        MCSItem = userimot;
                    }
                    if (userInductionMotCnt > 0)
                    {
                        // Six fixed rows (30 elements) plus three user rows (15 elements) starting
                        // at flat offset 30, which is row 6, for 9 rows.
                        result = new string[9, 5];
                        System.Array.Copy(users, 0, result, 0, 30);
                        System.Array.Copy(MCSItem, 0, result, 30, 15);
                    }
                    else
                    {
                        // Without user induction motors MCSItem stays 1x1 and is never copied.
                        result = new string[6, 5];
                        System.Array.Copy(users, 0, result, 0, 30);
                    }
                    break;
               }
               // The table comes from getDynamicICClass; the case then builds a new FrameMaterial
               // from Utility.perInductionMotor and calls its GetParameterDetails, so every
               // ICClass request also replaces the FrameMaterial member.
               case ("ICClass"):
               {
                   result = null;
                   getDynamicICClass(out result);
                   FrameMaterial = new FrameMaterial(Utility.perInductionMotor);
                   FrameMaterial.GetParameterDetails(); 
                   break;
               }
               // Temperature rise classes B (1) and F (2) for groups 0, 1, 3, 4 and 5, while group
               // 2 offers only Not specified. Group 1 has its own Default row, and a final Default
               // row with no group selects 0.
               case("TempRiseClass"):
               {
                    string[,] items = new string[,]{{"Not specified", "0", "0", "", ""},
                                                    {"B[<80K]", "1", "0", "", ""},
                                                    {"F[<105K]", "2", "0", "", ""},
                                                    {"Not specified", "0", "1", "", ""},
                                                    {"B[<80K]", "1", "1", "", ""},
                                                    {"F[<105k]", "2", "1", "", ""},
                                                    {"Default", "0", "1", "", ""},
                                                    {"Not specified", "0", "2", "", ""},
                                                    {"Not specified", "0", "3", "", ""},
                                                    {"B[<80K]", "1", "3", "", ""},
                                                    {"F[<105k]", "2", "3", "", ""},
                                                    {"Not specified", "0", "4", "", ""},
                                                    {"B[<80K]", "1", "4", "", ""},
                                                    {"F[<105k]", "2", "4", "", ""},
                                                    {"Not specified", "0", "5", "", ""},
                                                    {"B[<80K]", "1", "5", "", ""},
                                                    {"F[<105k]", "2", "5", "", ""},
                                                    {"Default", "0", "", "", ""}};
                    result = items;
                    break;
               }
               // StdCat tables tag their value rows with group 3, the value RequiredType gives its
               // ExistingInductionMotor entry. This one allows text up to 45 characters, with
               // "[motor]" as both the group 3 entry and the default.
               case("StdCatTypeDes"):
               {
                    string[,] parStdCatTypeDesItemList  = new string[,]{{"MaxLen", "45", "", "", ""},
                                                                        {"[motor]", "[motor]", "3", "", ""},
                                                                        {"Default", "[motor]", "", "", ""}};
                    result = parStdCatTypeDesItemList;
                    break;
               }
               // Numeric StdCat tables share one shape: Decimals, MinValue and MaxValue rows, then
               // a row whose label and value both hold the starting value for group 3. Here a
               // whole number from 0 to 480, starting at 400.
               case("StdCatVoltage"):
               {
                    string[,] parStdCatVoltageItemList = new string[,]{{"Decimals", "0", "", "", ""},
                                                                       {"MinValue", "0", "", "", ""},
                                                                       {"MaxValue", "480", "", "", ""},
                                                                       {"400", "400", "3", "", ""}};
                   result = parStdCatVoltageItemList;
                    break;
               }
               // Whole number from 8 to 300, starting at 50.
               case("StdCatFrequency"):
               {
                    string[,] parStdCatFrequencyItemList = new string[,]{{"Decimals", "0", "", "", ""},
                                                                         {"MinValue", "8", "", "", ""},
                                                                         {"MaxValue", "300", "", "", ""},
                                                                         {"50", "50", "3", "", ""}};
                   result = parStdCatFrequencyItemList;
                   break;
               }
               // One decimal place, 0 to 4000, starting at 1.
               case("StdCatPn"):
               {
                    string[,] parStdCatPnItemList =  new string[,]{{"Decimals", "1", "", "", ""},
                                                                   {"MinValue", "0", "", "", ""},
                                                                   {"MaxValue", "4000", "", "", ""},
                                                                   {"1", "1", "3", "", ""}};
                   result = parStdCatPnItemList;
                   break;
               }
               // One decimal place, 0 to 90000, starting at 0.001.
               case("StdCatInertia"):
               {
                    string[,] parStdCatInertiaItemList =  new string[,]{{"Decimals", "1", "", "", ""},
                                                                        {"MinValue", "0", "", "", ""},
                                                                        {"MaxValue", "90000", "", "", ""},
                                                                        {"0.001", "0.001", "3", "", ""}};
                   result = parStdCatInertiaItemList;
                   break;
               }
               // Poles 2 to 20 in steps of 2 with values 0 to 9; Default value 0 selects 2 poles.
               case("StdCatPoles"):
               {
                    string[,] parStdCatPolesItemList =  new string[,]{{"2", "0", "3", "", ""},
                                                                      {"4", "1", "3", "", ""},
                                                                      {"6", "2", "3", "", ""},
                                                                      {"8", "3", "3", "", ""},
                                                                      {"10", "4", "3", "", ""},
                                                                      {"12", "5", "3", "", ""},
                                                                      {"14", "6", "3", "", ""},
                                                                      {"16", "7", "3", "", ""},
                                                                      {"18", "8", "3", "", ""},
                                                                      {"20", "9", "3", "", ""},
                                                                      {"Default", "0", "3", "", ""}};
                   result = parStdCatPolesItemList;
                   break;
               }
               // Whole number from 100 to 4000, starting at 1000.
               case("StdCatSpeed"):
               {
                    string[,] parStdCatSpeedItemList =  new string[,]{{"Decimals", "0", "", "", ""},
                                                                      {"MinValue", "100", "", "", ""},
                                                                      {"MaxValue", "4000", "", "", ""},
                                                                      {"1000", "1000", "3", "", ""}};
                   result = parStdCatSpeedItemList;
                   break;
               }
               // One decimal place, 50 to 100, starting at 90.
               case("StdCatEff"):
               {
                    string[,] parStdCatEffItemList =  new string[,]{{"Decimals", "1", "", "", ""},
                                                                    {"MinValue", "50", "", "", ""},
                                                                    {"MaxValue", "100", "", "", ""},
                                                                    {"90", "90", "3", "", ""}};
                   result = parStdCatEffItemList;
                   break;
               }
               // Two decimal places, 0.05 to 1, starting at 0.8.
               case("StdCatPf"):
               {
                    string[,] parStdCatPfItemList = new string[,]{{"Decimals", "2", "", "", ""},
                                                                  {"MinValue", "0.05", "", "", ""},
                                                                  {"MaxValue", "1", "", "", ""},
                                                                  {"0.8", "0.8", "3", "", ""}};
                   result = parStdCatPfItemList;
                   break;
               }
               // One decimal place, 1 to 10, starting at 3.
               case("StdCatTmax"):
               {
                    string[,] parStdCatTmaxItemList =  new string[,]{{"Decimals", "1", "", "", ""},
                                                                     {"MinValue", "1", "", "", ""},
                                                                     {"MaxValue", "10", "", "", ""},
                                                                     {"3", "3", "3", "", ""}};
                   result = parStdCatTmaxItemList;
                   break;
               }
               // Two classes, B (0) and F (1), defaulting to B.
               case("StdCatTempriseclass"):
               {
                    string[,] parStdCatTempriseclassItemList = new string[,]{{"B[<80K]", "0", "3", "", ""},
                                                                             {"F[<105K]", "1", "3", "", ""},
                                                                             {"Default", "0", "3", "", ""}};
                   result = parStdCatTempriseclassItemList;
                   break;
               }
               // IC411 (0) or IC416 (1), defaulting to IC411.
               case("StdCatICClass"):
               {
                    string[,] parStdCatICClassItemList  = new string[,]{{"IC411", "0", "3", "", ""},
                                                                        {"IC416", "1", "3", "", ""},
                                                                        {"Default", "0", "3", "", ""}};
                    result = parStdCatICClassItemList;
                    break;
               }
               // ServoCat tables follow the StdCat layout but tag rows with group 2, the value
               // RequiredType gives its ExistingServoMotor entry. This one allows 45 characters,
               // starting at "[motor]".
               case("ServoCatTypeDes"):
               {
                   string[,] parServoCatTypeDesItemList = new string[,]{{"MaxLen", "45", "", "", ""},
                                                                         {"[motor]", "[motor]", "2", "", ""},
                                                                         {"Default", "[motor]", "", "", ""}};
                   result = parServoCatTypeDesItemList;
                   break;//for parameter ServoCatTypeDes
               }
               // Whole number from 0 to 480, starting at 400.
               case("ServoCatVoltage"):
               {
                   string[,] parServoCatVoltageItemList= new string[,]{{"Decimals", "0", "", "", ""},
                                                                       {"MinValue", "0", "", "", ""},
                                                                       {"MaxValue", "480", "", "", ""},
                                                                       {"400", "400", "2", "", ""}};
                   result = parServoCatVoltageItemList;
                   break;//for parameter ServoCatVoltage
               }
               // Whole number from 8 to 300, starting at 50.
               case("ServoCatFrequency"):
               {
                   string[,] parServoCatFrequencyItemList = new string[,]{{"Decimals", "0", "", "", ""},
                                                                          {"MinValue", "8", "", "", ""},
                                                                          {"MaxValue", "300", "", "", ""},
                                                                          {"50", "50", "2", "", ""}};
                   result = parServoCatFrequencyItemList;
                   break;//for parameter ServoCatFrequency
               }
               // One decimal place, 0 to 4000, starting at .62.
               case("ServoCatPn"):
               {
                   string[,] parServoCatPnItemList = new string[,]{{"Decimals", "1", "", "", ""},
                                                                   {"MinValue", "0", "", "", ""},
                                                                   {"MaxValue", "4000", "", "", ""},
                                                                   {".62", ".62", "2", "", ""}};
                   result = parServoCatPnItemList;
                   break;//for parameter ServoCatPn
               }
               // One decimal place, 0 to 90000, starting at 0.001.
               case("ServoCatInertia"):
               {
                   string[,] parServoCatInertiaItemList = new string[,]{{"Decimals", "1", "", "", ""},
                                                                        {"MinValue", "0", "", "", ""},
                                                                        {"MaxValue", "90000", "", "", ""},
                                                                        {"0.001", "0.001", "2", "", ""}};
                   result = parServoCatInertiaItemList;
                   break;//for parameter ServoCatInertia
               }
               // The same pole list as StdCatPoles, tagged with group 2.
               case("ServoCatPoles"):
               {
                   string[,] parServoCatPolesItemList = new string[,]{{"2", "0", "2", "", ""},
                                                                      {"4", "1", "2", "", ""},
                                                                      {"6", "2", "2", "", ""},
                                                                      {"8", "3", "2", "", ""},
                                                                      {"10", "4", "2", "", ""},
                                                                      {"12", "5", "2", "", ""},
                                                                      {"14", "6", "2", "", ""},
                                                                      {"16", "7", "2", "", ""},
                                                                      {"18", "8", "2", "", ""},
                                                                      {"20", "9", "2", "", ""},
                                                                      {"Default", "0", "2", "", ""}};
                   result = parServoCatPolesItemList;
                   break;//for parameter ServoCatPoles
               }
               // 100 to 4000, starting at 1500, where the StdCat speed starts at 1000.
               case("ServoCatSpeed"):
               {
                   string[,] parServoCatSpeedItemList = new string[,]{{"Decimals", "0", "", "", ""},
                                                                      {"MinValue", "100", "", "", ""},
                                                                      {"MaxValue", "4000", "", "", ""},
                                                                      {"1500", "1500", "2", "", ""}};
                   result = parServoCatSpeedItemList;
                   break;//for parameter ServoCatSpeed
               }
               // One decimal place, 50 to 100, starting at 90.
               case("ServoCatEff"):
               {
                   string[,] parServoCatEffItemList = new string[,]{{"Decimals", "1", "", "", ""},
                                                                    {"MinValue", "50", "", "", ""},
                                                                    {"MaxValue", "100", "", "", ""},
                                                                    {"90", "90", "2", "", ""}};
                   result = parServoCatEffItemList;
                   break;//for parameter ServoCatEff
               }
               // IC411 (0) or IC416 (1), defaulting to IC411.
               case("ServoCatICClass"):
               {
                   string[,] parServoCatICClassItemList = new string[,]{{"IC411", "0", "2", "", ""},
                                                                        {"IC416", "1", "2", "", ""},
                                                                        {"Default", "0", "2", "", ""}};
                   result = parServoCatICClassItemList;
                   break;//for parameter ServoCatICClass
               }
               // B (0) or F (1), defaulting to B.
               case("ServoCatTempriseclass"):
               {
                   string[,] parServoCatTempriseclassItemList = new string[,]{{"B[<80K]", "0", "2", "", ""},
                                                                              {"F[<105K]", "1", "2", "", ""},
                                                                              {"Default", "0", "2", "", ""}};
                   result = parServoCatTempriseclassItemList;
                   break;//for parameter ServoCatTempriseclass
               }
               // Both names share one table: 0 to 90000, starting at 3.9.
               case("ServoCatMcs"):
               case("ServoCatMn"):
               {
                   string[,] parServoCatMcsMnItemList = new string[,]{{"Decimals", "1", "", "", ""},
                                                                      {"MinValue", "0", "", "", ""},
                                                                      {"MaxValue", "90000", "", "", ""},
                                                                      {"3.9", "3.9", "2", "", ""}};
                   result = parServoCatMcsMnItemList;
                   break;//for parameter ServoCatMcs ServoCatMn
               }
               // Three names share one table: 0 to 90000, starting at 14.
               case("ServoCatMp0"):
               case("ServoCatMp1"):
               case("ServoCatMp2"):
               {
                   string[,] parServoCatMp0MP1Mp2ItemList = new string[,]{{"Decimals", "1", "", "", ""},
                                                                          {"MinValue", "0", "", "", ""},
                                                                          {"MaxValue", "90000", "", "", ""},
                                                                          {"14", "14", "2", "", ""}};
                   result = parServoCatMp0MP1Mp2ItemList;
                   break;//for parameter ServoCatMp0,ServoCatMp1,ServoCatMp2
               }
               // Two names share one table: 0 to 90000, starting at 1500.
               case("ServoCatn1"):
               case("ServoCatn2"):
               {
                   string[,] parServoCatn1N2ItemList = new string[,]{{"Decimals", "1", "", "", ""},
                                                                     {"MinValue", "0", "", "", ""},
                                                                     {"MaxValue", "90000", "", "", ""},
                                                                     {"1500", "1500", "2", "", ""}};
                   result = parServoCatn1N2ItemList;
                   break;//for parameter ServoCatn1,ServoCatn2
               }
               // 0 to 90000, starting at 6000.
               case("ServoCatn3"):
               {
                   string[,] parServoCatn3ItemList = new string[,]{{"Decimals", "1", "", "", ""},
                                                                   {"MinValue", "0", "", "", ""},
                                                                   {"MaxValue", "90000", "", "", ""},
                                                                   {"6000", "6000", "2", "", ""}};
                   result = parServoCatn3ItemList;
                   break;//for parameter ServoCatn3
               }
               // 0 to 100, starting at 3.04.
               case("ServoCatKt"):
               {
                   string[,] parServoCatKtItemList = new string[,]{{"Decimals", "1", "", "", ""},
                                                                   {"MinValue", "0", "", "", ""},
                                                                   {"MaxValue", "100", "", "", ""},
                                                                   {"3.04", "3.04", "2", "", ""}};
                   result = parServoCatKtItemList;
                   break;//for parameter ServoCatKt
               }
               // 0 to 9999, starting at 0.004.
               case("ServoCatLuv"):
               {
                   string[,] parServoCatLuvItemList = new string[,]{{"Decimals", "1", "", "", ""},
                                                                    {"MinValue", "0", "", "", ""},
                                                                    {"MaxValue", "9999", "", "", ""},
                                                                    {"0.004", "0.004", "2", "", ""}};
                   result = parServoCatLuvItemList;
                   break;//for parameter ServoCatLuv
               }
               // 0 to 9999, starting at 2.
               case("ServoCatRuv"):
               {
                   string[,] parServoCatRuvItemList = new string[,]{{"Decimals", "1", "", "", ""},
                                                                    {"MinValue", "0", "", "", ""},
                                                                    {"MaxValue", "9999", "", "", ""},
                                                                    {"2", "2", "2", "", ""}};
                   result = parServoCatRuvItemList;
                   break;//for parameter ServoCatRuv
               }
               // 0 to 1000, starting at 190.
               case("ServoCatEMF"):
               {
                   string[,] parServoCatEMFItemList = new string[,]{{"Decimals", "1", "", "", ""},
                                                                    {"MinValue", "0", "", "", ""},
                                                                    {"MaxValue", "1000", "", "", ""},
                                                                    {"190", "190", "2", "", ""}};
                   result = parServoCatEMFItemList;
                   break;//for parameter ServoCatEMF
               }
               // Text up to 45 characters, defaulting to "[undefined]"; no group numbers.
               case("ReqTypeDes"):
               {
                   string[,] parReqTypeDesItemList = new string[,]{{"MaxLen", "45", "", "", ""},
                                                                   {"Default", "[undefined]", "", "", ""}};
                   result = parReqTypeDesItemList;
                   break;
               }
               // Three choices with values 0 to 2, defaulting to Not dimensioned.
               case("ReqSelection"):
               {
                   string[,] parReqSelectionItemList = new string[,]{{"Not dimensioned", "0", "", "", ""},
                                                                     {"DriveSize", "1", "", "", ""},
                                                                     {"User", "2", "", "", ""},
                                                                     {"Default", "0", "", "", ""}};
                   result = parReqSelectionItemList;
                   break;
               }
               // Same layout and default as ReqTypeDes.
               case("ReqPU"):
               {
                   string[,] parReqPUItemList = new string[,]{{"MaxLen", "45", "", "", ""},
                                                              {"Default", "[undefined]", "", "", ""}};
                   result = parReqPUItemList;
                   break;
               }
               // Both margins use labels 0, 5, 10 and 20 with values 0 to 3; Default value 0
               // selects the label 0.
               case "PeakSafetyMargin":
               case "RMSSafetyMargin":
               {
                   string[,] parMotorPeakSafetyMarginItemList = new string[,]{{"0", "0", "", "", ""}, 
                                                                              {"5", "1", "", "", ""},
                                                                              {"10", "2", "", "", ""},
                                                                              {"20", "3", "", "", ""},
                                                                              {"Default", "0", "", "", ""}};
                   result = parMotorPeakSafetyMarginItemList;
                   break;
               }
               // Three label rows, each with value 0, and no Default row.
               case "QuadrantValues":
               {
                   string[,] parQuadrantValuesItemList = new string[,]{{"Quadrant", "0", "", "", ""},
                                                                       {"Speed", "0", "", "", ""},
                                                                       {"Torque", "0", "", "", ""}};
                   result = parQuadrantValuesItemList;
                   break;
               }
               // One decimal place over -90000 to 90000, so these values may take either sign.
               case "RMSTorque":
               case "RMSSpeed":
               case "RMSPower":
               {
                   string[,] parRMSItemList = new string[,]{{"Decimals", "1", "", "", ""},
                                                            {"MinValue", "-90000", "", "", ""},
                                                            {"MaxValue", "90000", "", "", ""},
                                                            {"Default", "0", "", "", ""}};
                   result = parRMSItemList;
                   break;
               }
               // These names accept 0 to 90000. Together with the next case this fixes the signs
               // per quadrant: Q1 has positive speed and torque, Q2 positive speed and negative
               // torque, Q3 both negative, and Q4 positive torque and negative speed.
               case "Q1Torque":
               case "Q4Torque":
               case "Q1Speed":
               case "Q2Speed":
               {
                   string[,] parSpeedTorqParaItemList = new string[,]{{"Decimals", "1", "", "", ""},
                                                                      {"MinValue", "0", "", "", ""},
                                                                      {"MaxValue", "90000", "", "", ""},
                                                                      {"Default", "0", "", "", ""}};
                   result = parSpeedTorqParaItemList;
                   break;
               }
               // The mirror range, -90000 to 0, for the negative side of each quadrant.
               case "Q3Torque":
               case "Q2Torque":
               case "Q4Speed":
               case "Q3Speed":
               {
                   string[,] parSpeedTorqParaItemMinus = new string[,]{{"Decimals", "1", "", "", ""},
                                                                       {"MinValue", "-90000", "", "", ""},
                                                                       {"MaxValue", "0", "", "", ""},
                                                                       {"Default", "0", "", "", ""}};
                   result = parSpeedTorqParaItemMinus;
                   break;
               }
               // Integer flag, 0 or 1, starting at 0.
               case "Q1Changed":
               {
                   string[,] parQ1ChangedItemList = new string[,]{{"Decimals", "0", "", "", ""},
                                                                  {"MinValue", "0", "", "", ""},
                                                                  {"MaxValue", "1", "", "", ""},
                                                                  {"Default", "0", "", "", ""}};
                   result = parQ1ChangedItemList;
                   break;
               }
               // The same 0-or-1 flag as Q1Changed, built as a separate identical table.
               case "Q4Changed":
               case "Q2Changed":
               case "Q3Changed":
               {
                   string[,] parQ3ChangedItemList  = new string[,]{{"Decimals", "0", "", "", ""},
                                                                   {"MinValue", "0", "", "", ""},
                                                                   {"MaxValue", "1", "", "", ""},
                                                                   {"Default", "0", "", "", ""}};
                   result = parQ3ChangedItemList;
                   break;
               }
           }
           // Stored under the empty-string key, and an unmatched parName stores null here.
           // Hashtable.Add throws ArgumentException when that key is already present, so each call
           // needs a table that does not yet hold it.
           ht.Add("", result);
       }
   }
}
