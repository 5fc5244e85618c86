/*
 * Fills spreadsheet report sheets from a project configuration: unit technical sheets for
 * reductions, motion mechanics, supply units, inverters and motors, plus project header, network,
 * ambient conditions, selected-unit tables, duty cycles and harmonics results. The public Print
 * methods read parameters, requirement grids, result grids and graph curves through the
 * Configuration held in Config. They reshape that data into string or double buffers and pass them
 * to the XLReport held in Excel, whose second argument selects the report sheet. Both properties
 * must be set before any Print call, because neither is checked for null. fillUpSheet and
 * getLoadArr build the requirement, catalog, load and result blocks shared by the inverter, supply
 * and motor sheets. The printGraphValues family writes curve points one after another and advances
 * a caller's row offset, which XLPrintChart then receives as the number of rows to plot.
 */
using System;
using System.Collections;

using DRAVEVIO.MCSize.Config;
using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.Project
{
public class ReportHandler
{
	/// <summary>
	/// Workbook wrapper that receives every buffer printed here; exposed through Excel and null
	/// until that property is assigned.
	/// </summary>
	private XLReport xlReport;
    /// <summary>
    /// Source of all unit parameters, grids and graph results; exposed through Config and
    /// dereferenced by every Print method without a null check.
    /// </summary>
    private Configuration	config;
    /// <summary>
    /// Raw value of the global "ParUnit" parameter as last read by getLoadArr or PrintDutyCycle.
    /// Both methods overwrite it, so it reflects whichever of them ran last.
    /// </summary>
    private string metricImperial;
    

	//Constructor
    public ReportHandler()
    {
    }

    /// <summary>
    /// Target workbook for all output; the Print methods reach it only through this property.
    /// </summary>
    public XLReport Excel
    {
        get { return xlReport; }
        set { xlReport = value; }
    }

    /// <summary>
    /// Configuration the Print methods read from; assign it before printing, since each method
    /// starts by indexing into it.
    /// </summary>
    public Configuration Config
    {
        get { return config; }
        set { config = value; }
    }

    /// <summary>
    /// Writes the definition rows of a user selection, followed by its list rows, into report 7
    /// starting at row 5. The results of both the "GetDef" and the "GetList" calls are checked
    /// before the grids are merged.
    /// </summary>
    public ReturnType PrintOther(string guiid)
    {
        ReturnType returnValue;
        string[,] resArr;

        returnValue = config.UserSelection("GetDef", guiid, out resArr);
        if (returnValue != ReturnType.R_OK)
        {
           Module.SetLastErrorTxt("Error while trying to read UserSelection.", ErrorType.Error);
           return returnValue;
        }
        // The definition grid must be kept in its own variable here, because the next
        // UserSelection call reuses resArr as its out parameter and would replace it.
        string[,] guiDescArr = resArr;
        returnValue = config.UserSelection("GetList", guiid, out resArr);

        if (returnValue != ReturnType.R_OK)
        {
           Module.SetLastErrorTxt("Error while trying to read UserSelection.", ErrorType.Error);
           return returnValue;
        }
        // appendArray drops column 0 of both grids and the last row of the definition grid, so the
        // merged grid is one column narrower than the definition grid.
        resArr = appendArray(guiDescArr, resArr);
        // Print "Other parameters" to report
        string[] dataBuffer = new string[resArr.GetLength(1)];
        // Each merged row is copied into one reused buffer of the merged width and printed at row
        // index y, so the rows land one after another; the buffer can be reused because it is
        // overwritten in full before every print.
        for (short y = 0; y < resArr.GetLength(0); y++)
        {
            for (short x = 0; x < resArr.GetLength(1); x++)
            {
                dataBuffer[x] = resArr[y, x];
            }
            this.Excel.XLPrintBufferRow(dataBuffer, 7, 5, y, false);
        }
        return returnValue;
    }

    /// <summary>
    /// Stacks two grids vertically: every row of src1 except its last, then every row of src2, each
    /// without column 0. The width comes from src1, so src2 must not be wider than src1 or the copy
    /// runs out of range. Example: src1 3x4 and src2 5x4 give a 7x3 result; src1 rows 0-1 go to
    /// rows 0-1 and src2 rows 0-4 go to rows 2-6.
    /// </summary>
    private string[,] appendArray(string[,] src1, string[,] src2)
    {
        string[,] resArr = new string[src1.GetLength(0) + src2.GetLength(0)-1, src1.GetLength(1) - 1 ]; 

        // offset equals the number of src1 rows actually copied, so the first src2 row lands
        // directly below them and takes the slot the dropped last src1 row would have used.
        int offset = src1.GetLength(0) - 1;
        for (int r = 0; r < src1.GetLength(0)-1; r++)
        {
            for (int c = 1; c < src1.GetLength(1); c++)
            {
                resArr[r, c - 1] = src1[r, c];
            }
        }
        for (int r = 0; r < src2.GetLength(0); r++)
        {
            for (int c = 1; c < src2.GetLength(1); c++)
            {
                resArr[r + offset, c - 1] = src2[r, c];
            }
        }
        return resArr;
    }

    /// <summary>
    /// Turns a reduction type code into its display name, written back through the ref argument,
    /// and returns how many slots that type's label and value arrays need. The returned count
    /// includes one extra slot for the "Type" row. Example: "3" becomes "Chain and sprocket" and
    /// returns 9. A code outside "0" to "4" leaves the string unchanged and returns 1, which leaves
    /// room for the "Type" row only.
    /// </summary>
    private int getLengthForReductionType(ref string reductionType)
    {
        int retVal = 0;

        switch (reductionType)
        {
            case "0": retVal = 4;
                reductionType = "None";
                break;
            case "1": retVal = 6;
                reductionType = "Gear/gear";
                break;
            case "2": retVal = 4;
                reductionType = "Gearbox";
                break;
            case "3": retVal = 8;
                reductionType = "Chain and sprocket";
                break;
            case "4": retVal = 8;
                reductionType = "Belt and pulley";
                break;
        }
        // The +1 reserves index 0 for the "Type" row that PrintReduction writes before the load
        // rows.
        return retVal + 1;
    }

    /// <summary>
    /// Prints report 8: the unit's short id, then the three reduction stages R1, R2 and R3, each as
    /// a label column and a value column, and finally four groups of result values. Any exception
    /// is caught at the end and passed to Module.SetLastErrorTxt, so a failing step ends printing
    /// while everything already written stays on the sheet.
    /// </summary>
    public void PrintReduction(string guiid)
    {
        int guiDescCount;
        int itemCount1 = 1, itemCount2 = 1, itemCount3 = 1;
        int c = 8;
        string redType = string.Empty;
        // RTcell1 starts with one slot because only the header id is known at this point; all six
        // arrays are sized again once each stage's reduction type is read.
        string[] RTcell1 = new string[1], RTcell2, RTcell3, RTcell4, RTcell5, RTcell6;

        try
        {
            string[,] resArr;
            Unit libUnit = (config.AllUnits[guiid] as Unit);
            // Write header description
            RTcell1[0] = getShrinkedId(libUnit.LongId);
            this.Excel.XLPrintBufferCol(RTcell1, c, 0, 0);

            // Create new structural arrays to fit number of entries
            config.GetUnitPar(guiid, "R1RequiredType", out resArr);
            // Only cell [0,0] of the parameter grid is used as the type code for the stage.
            redType = resArr[0, 0];
            guiDescCount = getLengthForReductionType(ref redType);
            // Each stage gets a label array and a value array of the same length, so a label and
            // its value share an index.
            RTcell1 = new string[guiDescCount];
            RTcell2 = new string[guiDescCount];
            // Index 0 of each pair holds the type row; the load rows below fill from index 1,
            // which is why itemCount1 to itemCount3 start at 1.
            RTcell1[0] = "Type";
            RTcell2[0] = redType;

            config.GetUnitPar(guiid, "R2RequiredType", out resArr);
            redType = resArr[0, 0];
            guiDescCount = getLengthForReductionType(ref redType);
            RTcell3 = new string[guiDescCount];
            RTcell4 = new string[guiDescCount];
            RTcell3[0] = "Type";
            RTcell4[0] = redType;

            config.GetUnitPar(guiid, "R3RequiredType", out resArr);
            redType = resArr[0, 0];
            guiDescCount = getLengthForReductionType(ref redType);
            RTcell5 = new string[guiDescCount];
            RTcell6 = new string[guiDescCount];
            RTcell5[0] = "Type";
             RTcell6[0] = redType;

            // Row 0 of the LOAD grid is skipped. Column 3 holds a key whose first two characters
            // name the stage and whose remainder names the parameter, so "R2Ratio" would go to the
            // R2 pair. RequiredType rows are left out because the type is already in slot 0, and
            // keys with any other prefix are ignored.
            config.GetRequirementGrid(guiid, "LOAD", out resArr);
            for (int i = 1; i < resArr.GetLength(0); i++)
            {
                // Substring(2) needs keys of at least two characters. If a stage has more rows
                // than getLengthForReductionType allowed for, the array write throws and the catch
                // block ends the method.
                if (!resArr[i, 3].Substring(2).Equals("RequiredType"))
                {
                    switch (resArr[i, 3].Substring(0, 2))
                    {
                        case "R1":
                            RTcell1[itemCount1] = resArr[i, 0];
                            RTcell2[itemCount1] = resArr[i, 1];
                            itemCount1++;
                            break;
                        case "R2":
                            RTcell3[itemCount2] = resArr[i, 0];
                            RTcell4[itemCount2] = resArr[i, 1];
                            itemCount2++;
                            break;
                        case "R3":
                            RTcell5[itemCount3] = resArr[i, 0];
                            RTcell6[itemCount3] = resArr[i, 1];
                            itemCount3++;
                            break;
                    }
                }
            }// for i

            // The three stage pairs are printed with position arguments 5, 3 and 4 respectively,
            // so R1 is not placed by the first of these numbers; each pair puts labels at 0 and
            // values at 2.
            this.Excel.XLPrintBufferCol(RTcell1, c, 5, 0);
            this.Excel.XLPrintBufferCol(RTcell2, c, 5, 2);
            this.Excel.XLPrintBufferCol(RTcell3, c, 3, 0);
            this.Excel.XLPrintBufferCol(RTcell4, c, 3, 2);
            this.Excel.XLPrintBufferCol(RTcell5, c, 4, 0);
            this.Excel.XLPrintBufferCol(RTcell6, c, 4, 2);

            // The Result grid must have at least 12 rows. Values come from columns 1 and 3, taken
            // in the row triples (1,0,6), (3,2,7), (5,4,8) and (9,10,11); the first entry of each
            // of the first three triples gets an "RMS " prefix.
            config.GetUnitGridResult(guiid, "Result", out resArr);
            RTcell1 = new string[] { "RMS " + resArr[1, 1], resArr[0, 1], resArr[6, 1] };
            RTcell2 = new string[] { resArr[1, 3], resArr[0, 3], resArr[6, 3] };
            this.Excel.XLPrintBufferCol(RTcell1, c, 8, 0);
            this.Excel.XLPrintBufferCol(RTcell2, c, 8, 2);

            RTcell1 = new string[] { "RMS " + resArr[3, 1], resArr[2, 1], resArr[7, 1] };
            RTcell2 = new string[] { resArr[3, 3], resArr[2, 3], resArr[7, 3] };
            this.Excel.XLPrintBufferCol(RTcell1, c, 9, 0);
            this.Excel.XLPrintBufferCol(RTcell2, c, 9, 2);

            RTcell1 = new string[] { "RMS " + resArr[5, 1], resArr[4, 1], resArr[8, 1] };
            RTcell2 = new string[] { resArr[5, 3], resArr[4, 3], resArr[8, 3] };
            this.Excel.XLPrintBufferCol(RTcell1, c, 10, 0);
            this.Excel.XLPrintBufferCol(RTcell2, c, 10, 2);

            RTcell1 = new string[] {resArr[9, 1], resArr[10, 1], resArr[11, 1]};
            RTcell2 = new string[] { resArr[9, 3], resArr[10, 3], resArr[11, 3] };
            this.Excel.XLPrintBufferCol(RTcell1, c, 20, 0);
            this.Excel.XLPrintBufferCol(RTcell2, c, 20, 2);




        }
        catch (System.Exception excep)
        {
            // Only the exception message is recorded; the method returns normally, so callers see
            // no failure.
            Module.SetLastErrorTxt(excep.Message, ErrorType.Error);
        }
    }

    /// <summary>
    /// Prints report 9 for a motion unit. Profile settings, the converted result values and the
    /// speed and displacement curves come from the child returned by GetChildID(guiid). The
    /// requirement and result grids printed at the end come from guiid itself. The distance unit of
    /// the child selects one conversion factor and a pair of axis labels, and both are applied to
    /// the result rows and the curves.
    /// </summary>
    public void PrintMotionMechanicsUnit(string guiid)
    {
        int rowOffset;
        int rowCnt = 0;
        int colCnt = 9;
        string guiChildId = string.Empty;
        string[] dataBuffer, dataBuffer2;
        string[,] resArr;

        ReturnType returnVal;
        Unit reqUnit;
            
        Unit tmpUnit;
        string[,] unitPar = null;
        DistanceUnitType distUnitType;

        // The default factor 1.0 is kept for Meter and Foot, so those units print the values as
        // stored.
        float convertValue = 1.0f;
        string labelVelStr = "Speed ";
        string labelDistStr = "Displacement ";

        bool isMetric = true;

        tmpUnit = config.AllUnits[guiid] as Unit;
        dataBuffer = new string[1];
        dataBuffer[0] = getShrinkedId(tmpUnit.LongId);

        this.Excel.XLPrintBufferCol( dataBuffer, colCnt, 0, 0);

        HashList resultGraphs = null;
        DictionaryEntry graph;
        string[] distanceLabel = null;
        ArrayList guiDescArr = new ArrayList();
        ArrayList buf = new ArrayList();

        guiChildId = config.GetChildID(guiid);
        reqUnit = config.AllUnits[guiChildId] as Unit;

        // print guidesc col

        dataBuffer = new string[] { "Duty type", "Profile type", "Accel/Decel type", "Movement distance[m]", "Move time[s]", "Hold/Dwell time[s]" };
        // The design interface supplies the label for the distance row, which replaces the fixed
        // "Movement distance[m]" text in slot 3.
        config.ConfigDesignInterface.GetUnitParValue(reqUnit.ConfID, "DistanceLabel", ref distanceLabel);
        dataBuffer[3] = distanceLabel[0];
        this.Excel.XLPrintBufferCol(dataBuffer, colCnt, 5, 0);

        config.GetUnitPar(guiChildId, "DistanceUnit", out unitPar);
        // Parsing ignores case, but a string that names no DistanceUnitType member throws, and
        // this method has no catch.
        distUnitType = (DistanceUnitType)Enum.Parse(typeof(DistanceUnitType), unitPar[0, 0], true);
        // Factor per unit: Degree uses 180/pi, about 57.2958; Revolution uses 1/(2pi), about
        // 0.15915; RPM uses 60/(2pi), about 9.5493. Example: a stored speed of 1 shown under RPM
        // becomes about 9.5493.
        switch (distUnitType)
        {
            case DistanceUnitType.Meter:
            case DistanceUnitType.Foot:
                convertValue = 1.0f;
                labelVelStr = labelVelStr + "[m/s]";
                labelDistStr = labelDistStr + "[m]";
                break;
            case DistanceUnitType.Degree:
                convertValue = (float)(180 / Math.PI);
                labelVelStr = labelVelStr + "[deg/s]";
                labelDistStr = labelDistStr + "[deg]";
                break;
            case DistanceUnitType.Revolution:
                convertValue = (float)(1 / (Math.PI * 2));
                labelVelStr = labelVelStr + "[rev/s]";
                labelDistStr = labelDistStr + "[rev]";
                break;
            case DistanceUnitType.RPM:
                convertValue = (float)(60 / (Math.PI * 2));
                labelVelStr = labelVelStr + "[rpm]";
                labelDistStr = labelDistStr + "[rotations]";
                break;
        }

        returnVal = config.GetUnitPar(guiChildId, "LoadType", out unitPar);
        if (returnVal == ReturnType.R_OK)
        {
            // Enum.Parse runs without ignoreCase, and a numeric string yields the matching
            // member's name. A MultiformCyclic load then overrides the labels with radian units
            // and clears isMetric for the graph conversion.
            dataBuffer[0] = ((LoadType)Enum.Parse(typeof(LoadType), unitPar[0, 0])).ToString();
            if (dataBuffer[0].Equals("MultiformCyclic"))
            {
                isMetric = false;
                labelVelStr = "Speed [rad/s]";
                labelDistStr = "Displacement [rad]";
            }
        }
        else
        {
            // On a failed read the duty type cell is left empty; since "" differs from "0", the
            // profile block below still runs.
            dataBuffer[0] = "";
        }

        // The profile block is skipped only when slot 0 holds the text "0". Enum.ToString returns
        // bare digits only for a value with no named member.
        if (!dataBuffer[0].Equals("0"))
        {
            // ProfileType "0", "1" and "2" map to the three fixed profiles and any other value
            // reads as user defined; if the read fails, slot 1 stays null.
            returnVal = config.GetUnitPar(guiChildId, "ProfileType", out unitPar);
            if (returnVal == ReturnType.R_OK)
            {
                if (unitPar[0, 0].Equals("0"))
                {
                    dataBuffer[1] = "Trapezoidal 1/3,1/3,1/3";
                }
                else
                {
                    if (unitPar[0, 0].Equals("1"))
                    {
                        dataBuffer[1] = "Trapezoidal 1/4,1/2,1/4";
                    }
                    else
                    {
                        if (unitPar[0, 0].Equals("2"))
                        {
                            dataBuffer[1] = "Triangular 1/2,1/2";
                        }
                        else
                        {
                            dataBuffer[1] = "User defined";
                        }
                    }
                }
            }
            returnVal = config.GetUnitPar(guiChildId, "AccelType", out unitPar);
            if (returnVal == ReturnType.R_OK)
            {
                // Unlike the load type, a failed AccelType read leaves slot 2 null instead of
                // empty.
                dataBuffer[2] = ((CurveType)Enum.Parse(typeof(CurveType), unitPar[0, 0])).ToString();
            }
            // Rows 3 to 5, column 1, of the child's LOAD grid supply distance, move time and hold
            // time; the grid must have at least six rows.
            returnVal = config.GetRequirementGrid(guiChildId, "LOAD", out unitPar);
            if (returnVal == ReturnType.R_OK)
            {
                dataBuffer[3] = unitPar[3, 1];
                dataBuffer[4] = unitPar[4, 1];
                dataBuffer[5] = unitPar[5, 1];
            }
            else
            {
                dataBuffer[3] = "";
                dataBuffer[4] = "";
                dataBuffer[5] = "";
            }
        }
        this.Excel.XLPrintBufferCol(dataBuffer, colCnt, 5, 2);

        // Print guival and guicom col        
        returnVal = config.GetUnitGridResult(guiChildId, "Result", out resArr);
        // The buffers get one slot fewer than the grid has rows, and the loop fills two slots
        // fewer again, so the last two slots stay null. Example: a 10-row grid gives 9-slot
        // buffers, rows 0-6 copied and slots 7 and 8 null.
        rowCnt = resArr.GetLength(0) - 1;
        dataBuffer = new string[rowCnt];
        dataBuffer2 = new string[rowCnt];
        for (int i = 0; i < rowCnt - 2; i++)
        {
            dataBuffer[i] = resArr[i, 1];
            dataBuffer2[i] = resArr[i, 3];
        }
        // Slots 2 to 5 of the comment column are rescaled. Each value is normalised with
        // ConvertToGlobal, parsed, multiplied by convertValue, rounded and turned back with
        // ConvertToLocal. Example: a stored 1 under Degree becomes about 57.2958 before rounding.
        // The null checks skip slots the copy loop did not reach.
        if (dataBuffer2[2] != null)
        {
            dataBuffer2[2] = Utility.RoundDecimals((float.Parse(Utility.ConvertToGlobal(dataBuffer2[2])) * convertValue)).ToString();
            dataBuffer2[2] = Utility.ConvertToLocal(dataBuffer2[2]);
        }
        if (dataBuffer2[3] != null)
        {
            dataBuffer2[3] = Utility.RoundDecimals((float.Parse(Utility.ConvertToGlobal(dataBuffer2[3])) * convertValue)).ToString();
            dataBuffer2[3] = Utility.ConvertToLocal(dataBuffer2[3]);
        }
        if (dataBuffer2[4] != null)
        {
            dataBuffer2[4] = Utility.RoundDecimals((float.Parse(Utility.ConvertToGlobal(dataBuffer2[4])) * convertValue)).ToString();
            dataBuffer2[4] = Utility.ConvertToLocal(dataBuffer2[4]);
        }
        if (dataBuffer2[5] != null)
        {
            dataBuffer2[5] = Utility.RoundDecimals((float.Parse(Utility.ConvertToGlobal(dataBuffer2[5])) * convertValue)).ToString();
            dataBuffer2[5] = Utility.ConvertToLocal(dataBuffer2[5]);
        }
        this.Excel.XLPrintBufferCol(dataBuffer, colCnt, 7, 0);
        this.Excel.XLPrintBufferCol(dataBuffer2, colCnt, 7, 2);

        // Both curves share one row offset, so the displacement points are written directly after
        // the speed points.
        rowOffset = 0;

        // print SpeedGraph
        config.GetUnitGraphResult(guiChildId, "SpeedGraph", out resultGraphs);
        // Only the first entry of the graph list is used, whatever its key.
        graph = resultGraphs[0];
        buf = (ArrayList)graph.Value;
        // The same guiDescArr list receives the converted points for both curves; printGraphValues
        // reads it right after each conversion.
        Utility.ConvertGraphData(isMetric, convertValue, buf, guiDescArr);
        printGraphValues(guiChildId, colCnt, 1, ref rowOffset, guiDescArr);

        // print DisplacementGraph
        config.GetUnitGraphResult(guiChildId, "DisplacementGraph", out resultGraphs);
        graph = resultGraphs[0];
        buf = (ArrayList)graph.Value;
        Utility.ConvertGraphData(isMetric, convertValue, buf, guiDescArr);
        printGraphValues(guiChildId, colCnt, 2, ref rowOffset, guiDescArr);

        // rowOffset now equals the total point count of both curves, which tells the chart how
        // many rows of the stacked data it spans.
        this.Excel.XLPrintChart(colCnt, 14, 2, rowOffset, labelVelStr, "Time [s]", labelDistStr);


        // Print guicom and guirange cols (requirement grid)
        returnVal = config.GetUnitPar(guiid, "RequiredType", out unitPar);
        if (returnVal == ReturnType.R_OK)
        {
            string requiredType = unitPar[0, 0];
        }
        // The requirement grid of guiid itself, not of the child, is printed as label column 0 and
        // value column 1.
        config.GetRequirementGrid(guiid, "LOAD", out unitPar);
        dataBuffer = new string[unitPar.GetLength(0)];
        dataBuffer2 = new string[unitPar.GetLength(0)];
        for (int i = 0; i < unitPar.GetLength(0); i++)
        {
            dataBuffer[i] = unitPar[i, 0];
            dataBuffer2[i] = unitPar[i, 1];
        }
        this.Excel.XLPrintBufferCol(dataBuffer, colCnt, 11, 0);
        this.Excel.XLPrintBufferCol(dataBuffer2, colCnt, 11, 2);


        // Print guival and guicom cols (results grid)
        returnVal = config.GetUnitGridResult(guiid, "Result", out unitPar);
        // The first two result rows go to position 8; the rest go to position 17 below.
        dataBuffer = new string[] { unitPar[0, 1], unitPar[1, 1] };
        dataBuffer2 = new string[] { unitPar[0, 3], unitPar[1, 3] };
        this.Excel.XLPrintBufferCol(dataBuffer, colCnt, 8, 0);
        this.Excel.XLPrintBufferCol(dataBuffer2, colCnt, 8, 2);

        // The buffers have three slots fewer than the grid has rows, but the loop copies rows 2 up
        // to four from the end, so the last slot stays null. Example: 10 rows give 7 slots, with
        // rows 2-7 in slots 0-5 and slot 6 null.
        rowCnt = unitPar.GetLength(0) - 3;
        dataBuffer = new string[rowCnt];
        dataBuffer2 = new string[rowCnt];
        for (int i = 2; i < unitPar.GetLength(0) - 2; i++)
        {
            dataBuffer[i - 2] = unitPar[i, 1];
            dataBuffer2[i - 2] = unitPar[i, 3];
        }
        this.Excel.XLPrintBufferCol(dataBuffer, colCnt, 17, 0);
        this.Excel.XLPrintBufferCol(dataBuffer2, colCnt, 17, 2);
    }

    /// <summary>
    /// Prints report 3, the supply unit sheet: a fixed title, the short id, the catalog type
    /// designation, the shared blocks from fillUpSheet, and the PdcLongGraph curve with its chart.
    /// The unit must have a "Catalog" result containing "TypeDesignation", or the cast chain
    /// throws.
    /// </summary>
    public void PrintLineConverterUnit(string guiid)
    {
        string[] dataBuffer = new string[1];
        string powerLabelStr;

        Unit tmpUnit;
        int rowOffset = 0;

        ArrayList guiGraphDescArr = new ArrayList();

        tmpUnit = config.AllUnits[guiid] as Unit;

        //Header
        dataBuffer[0] = "Supply Unit Technical Data Sheet";
        this.Excel.XLPrintBufferCol(dataBuffer, 3, 21, 0);

        // Drive type designation
        dataBuffer[0] = getShrinkedId(tmpUnit.LongId);
        this.Excel.XLPrintBufferCol(dataBuffer, 3, 0, 0);

        // Drive label
        dataBuffer[0] = (((ResItem)(tmpUnit.UnitResultCol["Catalog"] as UnitResult).Items["TypeDesignation"])).Value;
        this.Excel.XLPrintBufferCol(dataBuffer, 3, 1, 0);

        fillUpSheet(guiid, 3);

        // print PowerGraph
        rowOffset = 0;
        HashList resultGraphs;
        config.GetUnitGraphResult(guiid, "PdcLongGraph", out resultGraphs);
        // Here the curve is looked up by name rather than by position. When it is missing,
        // rowOffset stays 0 and the chart is still drawn over zero rows.
        ArrayList buf = (ArrayList)resultGraphs["PdcLongGraph"];
        if (buf != null)
        {
            printGraphValues(guiid, 3, 1, ref rowOffset, buf);
        }

        // In metric mode the kW label is used as written; otherwise Module.ConvLabel supplies the
        // converted label.
        if (isMetric())
        {
            powerLabelStr = "Pdc [kW]";
        }
        else
        {
            powerLabelStr = Module.ConvLabel("Pdc [kW]");
        }
        this.Excel.XLPrintChart(3, 14, 1, rowOffset, powerLabelStr, "Time [s]");
    }

    /// <summary>
    /// Prints report 4, the drive sheet: a fixed title, the short id, the catalog type designation,
    /// the fillUpSheet blocks, and up to four current curves stacked in the order actual, RMS,
    /// nominal and limit. They go to value columns 2, 3, 4 and 1. A missing curve is skipped
    /// without moving rowOffset, so the next curve takes its rows.
    /// </summary>
    public void PrintInverterUnit(string guiid)
    {
        string[] resArr;
        Unit tmpUnit;
        int rowOffset = 0;

        tmpUnit = config.AllUnits[guiid] as Unit;

        //Header
        resArr = new string[] { "Drive Technical Data Sheet" };
        this.Excel.XLPrintBufferCol(resArr, 4, 21, 0);

        // Insert drive type designation and label 
        resArr = new string[] { getShrinkedId(tmpUnit.LongId) };
        this.Excel.XLPrintBufferCol(resArr, 4, 0, 0);

        resArr = new string[] { (((ResItem)(tmpUnit.UnitResultCol["Catalog"] as UnitResult).Items["TypeDesignation"])).Value };
        this.Excel.XLPrintBufferCol(resArr, 4, 1, 0);

        fillUpSheet(guiid, 4);

        // print Graphcurves
        rowOffset = 0;
        HashList resultGraphs;
        config.GetUnitGraphResult(guiid, "InverterGraph", out resultGraphs);
        ArrayList buf = (ArrayList)resultGraphs["ActualCurrentGraph"];
        if (buf != null)
        {
            printGraphValues(guiid, 4, 2, ref rowOffset, buf);
        }
        buf = (ArrayList)resultGraphs["RmsCurrentGraph"];
        if (buf != null)
        {
            printGraphValues(guiid, 4, 3, ref rowOffset, buf);
        }
        buf = (ArrayList)resultGraphs["NominalCurrentGraph"];
        if (buf != null)
        {
            printGraphValues(guiid, 4, 4, ref rowOffset, buf);
        }
        buf = (ArrayList)resultGraphs["LimitCurrentGraph"];
        if (buf != null)
        {
            printGraphValues(guiid, 4, 1, ref rowOffset, buf);
        }
        this.Excel.XLPrintChart(4, 14, 4, rowOffset, "Current [A]", "Speed [rpm]");
    }

    /// <summary>
    /// Splits a list of FloatPoint items into X and Y double arrays. X goes to column 0 and Y to
    /// colNo, both starting at rowOffset, and rowOffset then advances by the item count so the next
    /// curve follows directly. Any item that fails the cast leaves 0 in both arrays, because the
    /// empty catch swallows the error; appendPoints placeholders therefore print as 0,0 rows.
    /// Example: rowOffset 0 and 50 items fill rows 0-49 and leave rowOffset at 50.
    /// </summary>
    private void printGraphValues(string guiid, int reportNo, int colNo, ref int rowOffset, ArrayList values)
    {
        double[] guiDescArr = new double[values.Count], guiValArr = new double[values.Count];
        int index = 0;

        foreach (Object tmpParArr in values)
        {
            try
            {
                FloatPoint fp = (FloatPoint)tmpParArr;
                guiDescArr[index] = (double)fp.X;
                guiValArr[index] = (double)fp.Y;
            }
            catch (Exception) { }
            finally
            {
                // Advancing the index in finally keeps X and Y aligned with the list position even
                // when an item is rejected.
                index++;
            }
        }

        // Report position 14 is fixed for all curve data; only the value column and starting row
        // vary.
        this.Excel.XLPrintBufferCol(guiDescArr, reportNo, 14, 0, rowOffset);
        this.Excel.XLPrintBufferCol(guiValArr, reportNo, 14, colNo, rowOffset);

        // Increment result array pointer with numbers of axis for print macro navigation
        rowOffset = rowOffset + guiDescArr.GetLength(0);
    }

    /// <summary>
    /// Same layout as the double overload but with strings. A rejected item becomes "0" for X and
    /// an empty Y, so an appendPoints placeholder prints as a break with no value. PrintMotor uses
    /// it for the RMS torque and dynamic curve groups.
    /// </summary>
    private void printGraphValuesEx(string guiid, int reportNo, int colNo, ref int rowOffset, ArrayList values)
           {
        string[] guiDescArr = new string[values.Count], guiValArr = new string[values.Count];
        int index = 0;

        foreach (Object tmpParArr in values)
        {
            try
            {
                FloatPoint fp = (FloatPoint)tmpParArr;
                guiDescArr[index] = fp.X.ToString();
                guiValArr[index] = fp.Y.ToString();
            }
            catch (Exception) 
            {
                guiDescArr[index] = "0";
                guiValArr[index] = string.Empty;
            }
            finally
            {
                index++;
            }
        }

        this.Excel.XLPrintBufferCol(guiDescArr, reportNo, 14, 0, rowOffset);
        this.Excel.XLPrintBufferCol(guiValArr, reportNo, 14, colNo, rowOffset);

        // Increment result array pointer with numbers of axis for print macro navigation
        rowOffset = rowOffset + guiDescArr.GetLength(0);
    }

    /// <summary>
    /// Reads the named graph as a string grid and prints column 0 as X and column 1 as Y, starting
    /// at rowOffset. It then advances rowOffset by the grid's row count.
    /// </summary>
    private void printGraphValues(string graphName, string guiid, int reportNo, int colNo, ref int rowOffset)
    {
        string[,] resArr;
        string[] guiDescArr, guiValArr;
        int rowCnt = 0;

        config.GetUnitGraphResult(guiid, graphName, out resArr);
        rowCnt = resArr.GetLength(0);
        guiDescArr = new string[rowCnt];
        guiValArr = new string[rowCnt];
        for (int i = 0; i < rowCnt; i++)
        {
            guiDescArr[i] = resArr[i, 0];
            guiValArr[i] = resArr[i, 1];
        }
        this.Excel.XLPrintBufferCol(guiDescArr, reportNo, 14, 0, rowOffset);
        this.Excel.XLPrintBufferCol(guiValArr, reportNo, 14, colNo, rowOffset);

        // Increment result array pointer with numbers of axis for print macro navigation
        rowOffset = rowOffset + guiDescArr.GetLength(0);
    }

    /// <summary>
    /// Builds a short id from three three-digit fields at positions 0, 4 and 8 of longId, dropping
    /// leading zeros. The characters at positions 3 and 7 are not read. Example: "012.003.100"
    /// becomes "12.3.100". longId needs at least 11 characters and digits in those fields, or
    /// Substring or Int32.Parse throws.
    /// </summary>
    private string getShrinkedId(string longId)
    {
        string outStr;

        int n1 = Int32.Parse(longId.Substring(0, 3));
        int n2 = Int32.Parse(longId.Substring(4, 3));
        int n3 = Int32.Parse(longId.Substring(8, 3));

        outStr = n1 + "." + n2 + "." + n3;
        return outStr;
    }

    /// <summary>
    /// Prints report 5, the motor sheet: short id, type designation, selection text, a product code
    /// row, the fillUpSheet blocks, and then the motor curves in one stacked data area. The order
    /// is the four maximum-torque quadrants, continuous loadability, RMS torque and the dynamic
    /// curves. All curves pass through ConvertGraphData with the flag !isMetric() and the factor
    /// below. The chart is drawn only when the DynamicCurves group exists.
    /// </summary>
    public void PrintMotor(string guiid)
    {
        string[] dataBuffer;
        string[,] resArr;
        int rowCnt = 0;

        Unit tmpUnit;
        string labelStr;

        float convertValue = 0.7375f;

        HashList resources;
        ArrayList values = new ArrayList();
        ArrayList buf = new ArrayList();

        tmpUnit = config.AllUnits[guiid] as Unit;

        // Insert drive type designation and label 
        dataBuffer = new string[] { getShrinkedId(tmpUnit.LongId) };
        this.Excel.XLPrintBufferCol(dataBuffer, 5, 0, 0);
        dataBuffer = new string[] { (((ResItem)(tmpUnit.UnitResultCol["Catalog"] as UnitResult).Items["TypeDesignation"])).Value };
        this.Excel.XLPrintBufferCol(dataBuffer, 5, 1, 0);

        config.GetUnitResult(guiid, "Selection", out resArr);
        // An empty or null selection is replaced by a single space, so the cell always receives
        // some text.
        if (resArr[0, 0] != null && resArr[0, 0] != String.Empty)
        {
            dataBuffer = new string[] { resArr[0, 0] };
        }
        else
        {
            dataBuffer = new string[] { " " };
        }
        this.Excel.XLPrintBufferCol(dataBuffer, 5, 1, 2, 1);

        config.GetUnitResult(guiid, "Catno", out resArr);
        // A missing Catno result leaves the product code empty instead of failing; the row is
        // printed at index -1.
        if (resArr != null)
        {
            dataBuffer = new string[] { "Product code", "", resArr[0, 0] };
        }
        else
        {
            dataBuffer = new string[] { "Product code", "", "" };
        }
        this.Excel.XLPrintBufferRow(dataBuffer, 5, 7, -1, false);

        fillUpSheet(guiid, 5);

        // print Graphcurves
        HashList motorGraphs;
        config.GetUnitGraphResult(guiid, "MotorGraph", out motorGraphs);
        HashList maxTorqueCurves = (HashList)motorGraphs["MaxTorqueCurves"];

        // The quadrant curves are written in the order Q1, Q4, Q3, Q2, all into value column 1.
        ArrayList graphCurve = (ArrayList)maxTorqueCurves["Q1"];
        if (graphCurve != null)
        {
            Utility.ConvertGraphData(!isMetric(), convertValue, graphCurve, values);
            printGraphValues(guiid, 5, 1, ref rowCnt, values);
        }

        graphCurve = (ArrayList)maxTorqueCurves["Q4"];

        // rowCnt is advanced between quadrant curves even when a curve is missing, leaving one
        // unwritten row between blocks. Example: Q1 with 40 points fills rows 0-39, and Q4 starts
        // at row 41.
        rowCnt++;
        if (graphCurve != null)
        {
            Utility.ConvertGraphData(!isMetric(), convertValue, graphCurve, values);
            printGraphValues(guiid, 5, 1, ref rowCnt, values);
        }

        graphCurve = (ArrayList)maxTorqueCurves["Q3"];
        rowCnt++;
        if (graphCurve != null)
        {
            Utility.ConvertGraphData(!isMetric(), convertValue, graphCurve, values);
            printGraphValues(guiid, 5, 1, ref rowCnt, values);
        }

        graphCurve = (ArrayList)maxTorqueCurves["Q2"];
        rowCnt++;
        if (graphCurve != null)
        {
            Utility.ConvertGraphData(!isMetric(), convertValue, graphCurve, values);
            printGraphValues(guiid, 5, 1, ref rowCnt, values);
        }
        printGraphValues(guiid, 5, 1, ref rowCnt, buf);

        // buf is cleared before each group, and appendPoints puts a placeholder before each curve,
        // so each group starts with a 0,0 or "0"/empty separator row.
        buf.Clear();
        graphCurve = (ArrayList)motorGraphs["ContLoadabilityCurve"];
        if (graphCurve != null)
        {
            Utility.ConvertGraphData(!isMetric(), convertValue, graphCurve, values);
            appendPoints(values, buf);
        }
        // Continuous loadability goes to value column 4 through the double overload.
        printGraphValues(guiid, 5, 4, ref rowCnt, buf);

        buf.Clear();
        graphCurve = (ArrayList)motorGraphs["RMSTorque"];
        if (graphCurve != null)
        {
            Utility.ConvertGraphData(!isMetric(), convertValue, graphCurve, values);
            appendPoints(values, buf);
        }
        // RMS torque uses the string overload, so its placeholder row shows "0" with an empty
        // value.
        printGraphValuesEx(guiid, 5, 2, ref rowCnt, buf);

        buf.Clear();
        // The eight dynamic curves (max speed and max torque for q1 to q4) are concatenated into
        // one buffer, each behind its own placeholder, and printed as a single block in value
        // column 3.
        resources = (HashList)motorGraphs["DynamicCurves"];

        if (resources != null)
        {
            graphCurve = (ArrayList)resources["q1MaxSpeed"];
            if (graphCurve != null)
            {
                Utility.ConvertGraphData(!isMetric(), convertValue, graphCurve, values);
                appendPoints(values, buf);
            }
            graphCurve = (ArrayList)resources["q1MaxTorque"];
            if (graphCurve != null)
            {
                Utility.ConvertGraphData(!isMetric(), convertValue, graphCurve, values);
                appendPoints(values, buf);
            }
            graphCurve = (ArrayList)resources["q2MaxSpeed"];
            if (graphCurve != null)
            {
                Utility.ConvertGraphData(!isMetric(), convertValue, graphCurve, values);
                appendPoints(values, buf);
            }
            graphCurve = (ArrayList)resources["q2MaxTorque"];
            if (graphCurve != null)
            {
                Utility.ConvertGraphData(!isMetric(), convertValue, graphCurve, values);
                appendPoints(values, buf);
            }
            graphCurve = (ArrayList)resources["q3MaxSpeed"];
            if (graphCurve != null)
            {
                Utility.ConvertGraphData(!isMetric(), convertValue, graphCurve, values);
                appendPoints(values, buf);
            }
            graphCurve = (ArrayList)resources["q3MaxTorque"];
            if (graphCurve != null)
            {
                Utility.ConvertGraphData(!isMetric(), convertValue, graphCurve, values);
                appendPoints(values, buf);
            }
            graphCurve = (ArrayList)resources["q4MaxSpeed"];
            if (graphCurve != null)
            {
                Utility.ConvertGraphData(!isMetric(), convertValue, graphCurve, values);
                appendPoints(values, buf);
            }
            graphCurve = (ArrayList)resources["q4MaxTorque"];
            if (graphCurve != null)
            {
                Utility.ConvertGraphData(!isMetric(), convertValue, graphCurve, values);
                appendPoints(values, buf);
            }
            printGraphValuesEx(guiid, 5, 3, ref rowCnt, buf);
            if (isMetric())
            {
                labelStr = "Torque [Nm]";
            }
            else
            {
                labelStr = Module.ConvLabel("Torque [Nm]");
            }
            // rowCnt here covers every curve group written above, so the chart spans the whole
            // stacked area.
            this.Excel.XLPrintChart(5, 14, 4, rowCnt, labelStr, "Speed [rpm]");
        }
   
    }

    /// <summary>
    /// Fills the blocks shared by the supply, inverter and motor sheets of the given report: the
    /// REQ requirement grid, a catalog excerpt sized by node type, optional extra catalog rows, the
    /// load summary from getLoadArr, the result grid with headers and, for motors, the inertia
    /// ratio. For motors, zero or empty load values are replaced with calculated values from the
    /// child unit's Result grid.
    /// </summary>
    private void fillUpSheet(string guiid, int reportNo)
    {
        int rowCnt;
        string[,] resArr;
        string[] dataBuffer, dataBuffer2, dataBuffer3, dataBuffer4, dataBuffer5;

        // Declare variables for known Gui items
        NodeType nodeType = Utility.GetNodeType(guiid); ;
        bool calc1 = false;
        bool calc2 = false;
        bool extFilter = false;
        string[,] tmpResArr = new string[1, 1];
        // On an inverter node, a RequiredType of "1" to "5" enables the extra filter catalog rows.
        config.GetUnitPar(guiid, "RequiredType", out tmpResArr);
        if (nodeType == NodeType.Inv)
        {
            if (tmpResArr[0, 0] == "1" || tmpResArr[0, 0] == "2" || tmpResArr[0, 0] == "3" || tmpResArr[0, 0] == "4" || tmpResArr[0, 0] == "5")
            {
                extFilter = true;
            }
        }
        Unit tmpUnit = config.AllUnits[guiid] as Unit;
        config.GetRequirementGrid(guiid, "REQ", out resArr);

        rowCnt = resArr.GetLength(0);
        dataBuffer = new string[rowCnt];
        dataBuffer2 = new string[rowCnt];
        for (int i = 0; i < rowCnt; i++)
        {
            dataBuffer[i] = resArr[i, 0];
            dataBuffer2[i] = resArr[i, 1];
        }

        // For LowVoltage products the last two REQ values decide calc1 ("Internal") and calc2
        // ("Selected"). Otherwise REQ row 7 decides calc2, so the grid then needs at least eight
        // rows.
        if ((config.ProdType == ProductType.LowVoltage))
        {
            if (dataBuffer2[rowCnt-2].Equals("Internal"))
            {
                calc1 = true;
            }
            if (dataBuffer2[rowCnt-1].Equals("Selected"))
            {
                calc2 = true;
            }
        }
        else
        {
            if (dataBuffer2[7].Equals("Selected"))
            {
                calc2 = true;
            }
        }

        this.Excel.XLPrintBufferCol(dataBuffer, reportNo, 5, 0);
        this.Excel.XLPrintBufferCol(dataBuffer2, reportNo, 5, 2);

        config.GetUnitGridResult(guiid, "Catalog", out resArr);
        rowCnt = resArr.GetLength(0);
        // The catalog excerpt is capped at 15 rows, but inverters always take 9 and Tran nodes 7
        // rows. The grid must hold at least that many, or the copy loop throws.
        if (rowCnt > 15)
        {
            rowCnt = 15;
        }
        if (nodeType == NodeType.Inv)
        {
            rowCnt = 9;
        }
        else if (nodeType == NodeType.Tran)
        {
            rowCnt = 7;
        }
        dataBuffer = new string[rowCnt];
        dataBuffer2 = new string[rowCnt];
        int catalogRow;
        for (catalogRow = 0; catalogRow < rowCnt; catalogRow++)
        {
            dataBuffer[catalogRow] = resArr[catalogRow, 0];
            dataBuffer2[catalogRow] = resArr[catalogRow, 1];
        }
        this.Excel.XLPrintBufferCol(dataBuffer, reportNo, 7, 0);
        this.Excel.XLPrintBufferCol(dataBuffer2, reportNo, 7, 2);

        // The filter rows are catalog rows 9 to 13, printed at row offset 9, so the grid needs at
        // least 14 rows; the font style change follows this print.
        if (extFilter)
        {
            dataBuffer = new string[5];
            dataBuffer2 = new string[5];
            for (int i = 9; i < 14; i++)
            {
                dataBuffer[i - 9] = resArr[i, 0];
                dataBuffer2[i - 9] = resArr[i, 1];
            }
            this.Excel.XLPrintBufferCol(dataBuffer, reportNo, 7, 0, 9);
            this.Excel.XLPrintBufferCol(dataBuffer2, reportNo, 7, 2, 9);
            this.Excel.ChangeExcelFontStyle(19, 5, false);
        }
        else
        {
            // calc1 adds catalog rows 10 and 11 at row offset 10.
            if (calc1)
            {
                dataBuffer = new string[2];
                dataBuffer2 = new string[2];
                for (catalogRow = 10; catalogRow < 12; catalogRow++)
                {
                    dataBuffer[catalogRow - 10] = resArr[catalogRow, 0];
                    dataBuffer2[catalogRow - 10] = resArr[catalogRow, 1];
                }
                this.Excel.XLPrintBufferCol(dataBuffer, reportNo, 7, 0, 10);
                this.Excel.XLPrintBufferCol(dataBuffer2, reportNo, 7, 2, 10);
            }
            // catalogRow carries over from the last loop that ran. After the calc1 loop it is 12,
            // so the increment starts reading at row 13. Without it, catalogRow equals the excerpt
            // length, so an excerpt of 15 rows makes this read rows 16-19. The four rows always
            // print at offset 14.
            if (calc2)
            {
                dataBuffer = new string[4];
                dataBuffer2 = new string[4];
                int rowOffset = 14;
                catalogRow++;
                for (int i = 0; i < 4; i++)
                {
                    dataBuffer[i] = resArr[catalogRow, 0];
                    dataBuffer2[i] = resArr[catalogRow, 1];
                    catalogRow++;
                }
                this.Excel.XLPrintBufferCol(dataBuffer, reportNo, 7, 0, rowOffset);
                this.Excel.XLPrintBufferCol(dataBuffer2, reportNo, 7, 2, rowOffset);
            }
        }

        // Print guidesc and guival cols (requirement grid)
        dataBuffer = new string[1];
        dataBuffer2 = new string[1];
        getLoadArr(guiid, out resArr);

        int cnt = 0;

        dataBuffer = new string[resArr.GetLength(0)];
        dataBuffer2 = new string[resArr.GetLength(0)];
        // Load rows with an empty value are left out, except motor rows 2-11, which take "0" so
        // the calculated values are used. The kept rows are packed to the front, and any slots
        // left at the end stay null.
        for (int i = 0; i < resArr.GetLength(0); i++)
        {
            // Motor rows 2 to 11 never drop out, so dataBuffer2 index i matches load row i as long
            // as rows 0 and 1 are non-empty, as getLoadArr's "MO" branch fills them.
            if (nodeType == NodeType.Mot && i >= 2 && i < 12 && (resArr[i, 1] == null || resArr[i, 1].Equals("")))
            {
                resArr[i, 1] = "0";
            }
            if (resArr[i, 1] != null && !resArr[i, 1].Equals(""))
            {
                dataBuffer[cnt] = resArr[i, 0];
                dataBuffer2[cnt] = resArr[i, 1];
                cnt++;
            }
        }

        // Calculated values come from column 3 of the child's Result grid, matched by the key in
        // column 0. Index 0-3 of q1Torque and q1Speed take quadrants Q1 to Q4, and rmsPart[0] and
        // [1] take RMS torque and RMS speed.
        if (nodeType == NodeType.Mot)
        {

            string childId = this.Config.ConfigProjInterface.GetChildID(guiid);
            this.Config.ConfigProjInterface.GetUnitGridResult(childId, "Result", out resArr);
            string[] q1Torque = new string[4];
            string[] q1Speed = new string[4];
            string[] rmsPart = new string[3];
            string[] powerPart = new string[2];

            for (int i = 0; i < resArr.GetLength(0); i++)
            {
                if (resArr[i, 0].Equals("CalcQ1Torque"))
                {
                    q1Torque[0] = resArr[i, 3];
                }
                else if (resArr[i, 0].Equals("CalcQ2Torque"))
                {
                    q1Torque[1] = resArr[i, 3];
                }
                else if (resArr[i, 0].Equals("CalcQ3Torque"))
                {
                    q1Torque[2] = resArr[i, 3];
                }
                else if (resArr[i, 0].Equals("CalcQ4Torque"))
                {
                    q1Torque[3] = resArr[i, 3];
                }
                else if (resArr[i, 0].Equals("CalcQ1Speed"))
                {
                    q1Speed[0] = resArr[i, 3];
                }
                else if (resArr[i, 0].Equals("CalcQ2Speed"))
                {
                    q1Speed[1] = resArr[i, 3];
                }
                else if (resArr[i, 0].Equals("CalcQ3Speed"))
                {
                    q1Speed[2] = resArr[i, 3];
                }
                else if (resArr[i, 0].Equals("CalcQ4Speed"))
                {
                    q1Speed[3] = resArr[i, 3];
                }
                else if (resArr[i, 0].Equals("CalcRMSTorque"))
                {
                    rmsPart[0] = resArr[i, 3];
                }
                else if (resArr[i, 0].Equals("CalcRMSSpeed"))
                {
                    rmsPart[1] = resArr[i, 3];
                }
                else if (resArr[i, 0].Equals("CalcRMSPower"))
                {
                    rmsPart[2] = resArr[i, 3];
                }
                else if (resArr[i, 0].Equals("CalcMaxPower"))
                {
                    powerPart[0] = resArr[i, 3];
                }
                else if (resArr[i, 0].Equals("CalcReflInertia"))
                {
                    powerPart[1] = resArr[i, 3];
                }
            }

            // A load value of "0" is replaced by the calculated one; any other value is
            // reformatted through ConvDecimals with 0. Slot 2 takes RMS torque, slot 3 RMS speed,
            // slots 4-7 the quadrant torques and slots 8-11 the quadrant speeds.
            if (dataBuffer2[2].Equals("0"))
            {
                dataBuffer2[2] = rmsPart[0];
            }
            else
            {
                dataBuffer2[2] = Module.ConvDecimals(dataBuffer2[2], 0).ToString();
            }
            
            if (dataBuffer2[3].Equals("0"))
            {
                dataBuffer2[3] = rmsPart[1];
            }
            else
            {
                dataBuffer2[3] = Module.ConvDecimals(dataBuffer2[3], 0).ToString();
            }
            
            for (int i = 4; i < 8; i++)
            {
                if (dataBuffer2[i].Equals("0"))
                {
                    dataBuffer2[i] = q1Torque[i-4];
                }
                else
                {
                    dataBuffer2[i] = Module.ConvDecimals(dataBuffer2[i], 0).ToString();
                }
            }

            for (int i = 8; i < 12; i++)
            {
                if (dataBuffer2[i].Equals("0"))
                {
                    dataBuffer2[i] = q1Speed[i-8];
                }
                else
                {
                    dataBuffer2[i] = Module.ConvDecimals(dataBuffer2[i], 0).ToString();
                }
            }
        }

        // Labels and values are printed with different position arguments, (11, 0) and (12, 1).
        this.Excel.XLPrintBufferCol(dataBuffer, reportNo, 11, 0);
        this.Excel.XLPrintBufferCol(dataBuffer2, reportNo, 12, 1);


        // Print guidesc and guival col (results grid)
        Module.SetLocalCulture();
        config.GetUnitGridResult(guiid, "ResultGrid", out resArr);
        rowCnt = resArr.GetLength(0);
        // Seven extra slots leave room for the header row, a title row and shifted rows. Row 0
        // holds the "Required", "Result" and "Margin" headers, row 1 the grid's first label with
        // blank values, and rows 2-3 grid rows 1-2.
        int offSet = 7;
        dataBuffer = new string[rowCnt + offSet];
        dataBuffer2 = new string[rowCnt + offSet];
        dataBuffer3 = new string[rowCnt + offSet];
        dataBuffer4 = new string[rowCnt + offSet];
        dataBuffer5 = new string[rowCnt + offSet];
        dataBuffer2[0] = "Required";
        dataBuffer3[0] = "Result";
        dataBuffer4[0] = "Margin";
        dataBuffer[1] = resArr[0, 0];
        dataBuffer2[1] = "";
        dataBuffer3[1] = "";
        dataBuffer4[1] = "";
        for (int i = 1; i < 3; i++)
        {
            dataBuffer[i + 1] = resArr[i, 0];
            dataBuffer2[i + 1] = resArr[i, 1];
            dataBuffer3[i + 1] = resArr[i, 2];
            dataBuffer4[i + 1] = resArr[i, 3];
        }
        int index = 0;
        // Motors place grid row 3 and later four slots down, leaving slots 5 and 6 empty. When row
        // 3 is "Temperature", it goes to slot 5 and the rest shift by three instead, so row 4
        // lands in slot 7 either way.
        if (nodeType == NodeType.Mot)
        {
            index = 4;
            int i = 3;
            if (resArr[i, 0].Equals("Temperature"))
            {
                dataBuffer[i + 2] = resArr[i, 0];
                dataBuffer2[i + 2] = resArr[i, 1];
                dataBuffer3[i + 2] = resArr[i, 2];
                dataBuffer4[i + 2] = resArr[i, 3];
                i++;
                index = 3;
            }
            for (; i < rowCnt; i++)
            {
                dataBuffer[i + index] = resArr[i, 0];
                dataBuffer2[i + index] = resArr[i, 1];
                dataBuffer3[i + index] = resArr[i, 2];
                dataBuffer4[i + index] = resArr[i, 3];
            }
        }
        else
        {
            // Other node types shift grid rows by two, so row 3 goes to slot 5 directly after the
            // first rows.
            index = 2;
            for (int i = 3; i < rowCnt; i++)
            {
                dataBuffer[i + index] = resArr[i, 0];
                dataBuffer2[i + index] = resArr[i, 1];
                dataBuffer3[i + index] = resArr[i, 2];
                dataBuffer5[i + index] = " ";
                dataBuffer4[i + index] = resArr[i, 3];
            }
        }

        // The local culture is undone first, then English is set for the prints, and the final
        // RestorePreviousCulture undoes that second switch.
        Module.RestorePreviousCulture();
        Module.SetEnglishCulture();
        this.Excel.XLPrintBufferCol(dataBuffer, reportNo, 8, 0);
        this.Excel.XLPrintBufferCol(dataBuffer2, reportNo, 8, 1);
        this.Excel.XLPrintBufferCol(dataBuffer3, reportNo, 8, 2);
        this.Excel.XLPrintBufferCol(dataBuffer4, reportNo, 8, 3);
        // Motors also get the inertia ratio in one cell; a missing result prints "0".
        if (Utility.GetNodeType(guiid) == NodeType.Mot)
        {
            string[,] unitPar;
            config.GetUnitResult(guiid, "InertiaRatio", out unitPar);
            dataBuffer = new string[] { "Ratio" };
            if (unitPar != null)
            {
                dataBuffer[0] = unitPar[0, 0];
            }
            else
            {
                dataBuffer[0] = "0";
            }
            this.Excel.XLPrintBufferRow(dataBuffer, reportNo, 8, 12, false);
        }
        Module.RestorePreviousCulture();
    }

    /// <summary>
    /// Builds a two-column load summary, labels in column 0 and values in column 1, chosen by the
    /// first two characters of guiid. "SU" gives 5 rows, "IN" 9 rows and "MO" 14 rows. Any other
    /// prefix leaves outArr null, which makes fillUpSheet fail when it reads the length. The local
    /// culture is active for the whole method, and the global ParUnit is stored in metricImperial
    /// on the way.
    /// </summary>
    private void getLoadArr(string guiid, out string[,] outArr)
    {
        string[,] loadProfile, loadProfileRef;

        float[,] loadParam = null;
        outArr = null;

        string[,] resArr;

        ReturnType returnVal;
        HashList resources;

        object pdcMax = null;
        object pdcMin = null;
        
        string guiType = guiid.Substring(0, 2);
        Unit reqUnit = config.AllUnits[guiid] as Unit;

        Module.SetLocalCulture();
        returnVal = config.GetUnitPar("GL0", "ParUnit", out resArr);
        metricImperial = resArr[0, 0];

        switch (guiType)
        {
            case "SU":
                    {
                        outArr = new string[5, 2];
                        string guiChildId = config.GetChildID(config.GetChildID(config.GetChildID(config.GetChildID(config.GetChildID(guiid)))));

                        //Get ProfileType
                        config.GetUnitPar(guiid, "LoadType", out resArr);
                        outArr[0, 0] = "Profile type";
                        // LoadType "0" reads as a manual profile; any other value as derived.
                        if (resArr[0, 0].Equals("0"))
                        {
                            outArr[0, 1] = "Manual";
                        }
                        else
                        {
                            outArr[0, 1] = "Derived";
                        }

                        // Row 1 is a blank spacer between the profile type and the cycle figures.
                        outArr[1, 0] = " ";
                        outArr[1, 1] = " ";
                        outArr[2, 0] = "Cycle time [s] ";
                        config.ConfigDesignInterface.GetUnitResult(reqUnit.ConfID, "CycleTime", ref resArr);
                        outArr[2, 1] = resArr[0, 0];
                        config.ConfigDesignInterface.GetUnitResult(reqUnit.ConfID, "PdcMax", ref resArr);
                        // In non-metric mode PdcMax is converted by Module.ConvValue from kW; the
                        // row labels are set only after PdcMin is read below.
                        if (isMetric())
                        {
                                outArr[3, 1] = resArr[0, 0];
                        }
                        else
                        {
                                pdcMax = Module.ConvValue(resArr[0, 0], "[kW]", true, 1);
                                outArr[3, 1] = pdcMax.ToString();
                        }

                        config.ConfigDesignInterface.GetUnitResult(reqUnit.ConfID, "PdcMin", ref resArr);
                        // Both Pdc labels are set in this second branch, so rows 3 and 4 carry
                        // matching metric or converted labels.
                        if (isMetric())
                        {
                            outArr[4, 1] = resArr[0, 0];
                            outArr[3, 0] = "Pdcmax [kW]";
                            outArr[4, 0] = "Pdcmin [kW]";
                        }
                        else
                        {
                            pdcMin = Module.ConvValue(resArr[0, 0], "[kW]", true, 1);
                            outArr[4, 1] = pdcMin.ToString();
                            outArr[3, 0] = Module.ConvLabel("Pdcmax [kW]");
                            outArr[4, 0] = Module.ConvLabel("Pdcmin [kW]");
                        }
                    }
                break;

            case "IN":
                {
                    // Inverter labels are fixed; values alternate between current (odd rows) and
                    // time (even rows) for up to four segments. LoadType "1" of the child four
                    // levels down marks a multiform load, and every value then reads "custom".
                    outArr = new string[9, 2];
                    string guiChildId = config.GetChildID(config.GetChildID(config.GetChildID(config.GetChildID(guiid))));
                    
                    //Get LoadType
                    config.GetUnitPar(guiChildId, "LoadType", out resArr);
                    
                    outArr[0, 0] = "Duty type";
                    outArr[0, 1] = "Simple cyclic";
                    outArr[1, 0] = "Current at accel [A]";
                    outArr[2, 0] = "Accel time [s] ";
                    outArr[3, 0] = "Current at const speed [A]";
                    outArr[4, 0] = "Const speed time [s]";
                    outArr[5, 0] = "Current at decel time [A]";
                    outArr[6, 0] = "Decel time [s]";
                    outArr[7, 0] = "Current at hold time [A]";
                    outArr[8, 0] = "Hold time [s]";
                    if (resArr[0, 0].Equals("1"))
                    {
                        outArr[0, 1] = "Multiform cyclic";
                        for (int i = 1; i < outArr.GetLength(0); i++)
                        {
                            outArr[i, 1] = "custom";
                        }
                    }
                    else
                    {
                        //Get Utilized format: Simple, Multiform or None
                        config.GetUnitPar(guiid, "SegmentData", out loadProfile);
                        config.GetUnitGraphResult(config.GetChildID(guiid), "CalcCurrents", out resources);
                        if (resources != null)
                        {
                            loadParam = (float[,])resources["CalcCurrents"];
                        }
                        config.GetUnitPar(guiChildId, "SegmentData", out loadProfileRef);

                        // Without its own SegmentData, the unit gets a zero-filled profile sized
                        // like the child's, so every current falls back to the calculated value
                        // below.
                        if (loadProfile == null)
                        {
                            loadProfile = new string[loadProfileRef.GetLength(0), 6];
                            for (int i = 0; i < loadProfileRef.GetLength(0); i++)
                            {
                                loadProfile[i, 1] = "0";
                            }
                        }

                        for (int i = 0; i < loadProfile.GetLength(0); i++)
                        {
                            // Segment i fills rows 2i+1 (current) and 2i+2 (time). Example:
                            // segment 0 uses rows 1 and 2, segment 3 uses rows 7 and 8. A current
                            // of "0" is replaced by CalcCurrents row i. The time comes from the
                            // child's SegmentData, which must have at least as many rows.
                            outArr[i*2+1, 1] = (Module.ConvDecimals(loadProfile[i, 1], 0)).ToString();
                            if (loadProfile[i, 1].Equals("0"))
                            {
                                outArr[i*2+1, 1] = loadParam[i, 0].ToString();
                            }

                            outArr[i*2+2, 1] = (Module.ConvDecimals(loadProfileRef[i, 0], 0)).ToString();
                        }
                        // Segments after the profile's last, up to four, take a calculated current
                        // when CalcCurrents has that row, else "0", and a time of "0". More than
                        // four profile segments run past the nine rows and throw.
                        for (int i = loadProfile.GetLength(0); i < 4; i++)
                        {
                            if (loadParam.GetLength(0) > i)
                            {
                                outArr[i*2+1, 1] = loadParam[i, 0].ToString();
                            }
                            else
                            {
                                outArr[i*2+1, 1] = "0";
                            }

                            outArr[i*2+2, 1] = "0";
                        }
                    }
                }
                break;

            case "MO":
                {
                    // The mechanics type comes from RequiredType two child levels down, parsed as
                    // an int and cast to MechanicsType; the overload type comes from LoadType one
                    // level further.
                    outArr = new string[14, 2];

                    outArr[0, 0] = "Load type";
                    string guiChildId = config.GetChildID(config.GetChildID(guiid));
                    config.GetUnitPar(guiChildId, "RequiredType", out loadProfileRef);
                    MechanicsType mechType = (MechanicsType)int.Parse(loadProfileRef[0, 0]);
                    outArr[0, 1] = mechType.ToString();
                    outArr[1, 0] = "Overload Type";

                    guiChildId = config.GetChildID(guiChildId);
                    config.GetUnitPar(guiChildId, "LoadType", out loadProfileRef);
                    if (loadProfileRef[0, 0].Equals("0"))
                    {
                        outArr[1, 1] = "Simple Cyclic";
                    }
                    else
                    {
                        outArr[1, 1] = "Multiform Cyclic";
                    }

                    outArr[2, 0] = "RMS Torque [Nm]";
                    outArr[3, 0] = "RMS Speed [rpm]";
                    outArr[4, 0] = "Q1 Max Torque [Nm]";
                    outArr[5, 0] = "Q2 Max Torque [Nm]";
                    outArr[6, 0] = "Q3 Max Torque [Nm]";
                    outArr[7, 0] = "Q4 Max Torque [Nm]";
                    outArr[8, 0] = "Q1 Max Speed [rpm]";
                    outArr[9, 0] = "Q2 Max Speed [rpm]";
                    outArr[10, 0] = "Q3 Max Speed [rpm]";
                    outArr[11, 0] = "Q4 Max Speed [rpm]";
                    outArr[12, 0] = "Max power [kW]";
                    outArr[13, 0] = "Refl Inertia [kgm^2]";
                    
                    // Get maximum demands
                    returnVal = config.GetRequirementGrid(guiid, "LOAD", out resArr);
                    // The LOAD grid interleaves quadrant torque and speed: rows 0 and 1 are RMS
                    // torque and speed, and rows 2/3, 4/5, 6/7 and 8/9 hold torque and speed for
                    // Q1 to Q4. Example: Q2 max torque comes from row 4 and Q2 max speed from row
                    // 5.
                    if (returnVal == ReturnType.R_OK)
                    {
                        outArr[2, 1] = resArr[0, 1];
                        outArr[3, 1] = resArr[1, 1];
                        outArr[4, 1] = resArr[2, 1];
                        outArr[5, 1] = resArr[4, 1];
                        outArr[6, 1] = resArr[6, 1];
                        outArr[7, 1] = resArr[8, 1];
                        outArr[8, 1] = resArr[3, 1];
                        outArr[9, 1] = resArr[5, 1];
                        outArr[10, 1] = resArr[7, 1];
                        outArr[11, 1] = resArr[9, 1];
                    }
                    else
                    {
                        outArr[2, 1] = "";
                        outArr[3, 1] = "";
                        outArr[4, 1] = "";
                        outArr[5, 1] = "";
                        outArr[6, 1] = "";
                        outArr[7, 1] = "";
                        outArr[8, 1] = "";
                        outArr[9, 1] = "";
                        outArr[10, 1] = "";
                        outArr[11, 1] = "";
                    }

                    // Get max power and refl inertia
                    config.GetUnitGridResult(config.GetChildID(guiid), "Result", out resArr);
                    // Rows 12 and 13 stay null when the child's Result grid lacks the keys;
                    // fillUpSheet then drops them because they are empty.
                    for (int i = 0; i < resArr.GetLength(0); i++)
                    {
                        if (resArr[i, 0].Equals("CalcMaxPower"))
                        {
                            outArr[12, 1] = resArr[i, 3];
                        }
                        else if (resArr[i, 0].Equals("CalcReflInertia"))
                        {
                            outArr[13, 1] = resArr[i, 3];
                        }
                    }
                }
                break;

        } // end switch

        Module.RestorePreviousCulture();
    }

    /// <summary>
    /// Returns true whenever the grid has more than one row and false for zero or one row.
    /// </summary>
    private bool isMultiform(string[,] outArr)
    {
        bool retVal = false;

        if (outArr.GetLength(0) > 1)
        {
            retVal = true;

            if (!outArr[0, 1].Equals(outArr[1, 1]) ||
                !outArr[0, 2].Equals(outArr[1, 2]))
            {
                retVal = true;
            }
        }
        return retVal;
    }

    /// <summary>
    /// Builds label and value lines from the "LoadProfile" items of an "IN" or "MO" unit. Both
    /// outputs stay null when the unit is not found or the prefix is neither.
    /// </summary>
    private void getDutyCycleInfo(string unitId, out string[] dataBuffer1, out string[] dataBuffer2)
    {
        UnitParam tmpObject;
        Unit skapUnit;
        int index = 0;

        dataBuffer1 = null;
        dataBuffer2 = null;
        skapUnit = config.AllUnits[unitId] as Unit;

        // Get ProfileType
        if (skapUnit != null)
        {
            switch (unitId.Substring(0,2))
            {
                case "IN" :
                    index  = 0;
                    tmpObject = (Module.GetObjectInCol("LoadProfile", skapUnit.UnitParamsCol) as UnitParam);

                    // For "IN" the buffers get one slot more than there are items, and slot 0
                    // holds the "Ol definition:" header; this allocation happens only when
                    // OverloadType is "1".
                    if ((skapUnit.UnitParamsCol["OverloadType"] as UnitParam).Value.Equals("1"))
                    {
                        dataBuffer1 = new string[tmpObject.Items.Count+1];
                        dataBuffer2 = new string[tmpObject.Items.Count+1];
                        dataBuffer1[index] = "Ol definition:";
                        dataBuffer2[index] = "";
                        index++;
                    }
                    //Load max 7 points
                    if (tmpObject != null)
                    {
                        foreach (UnitParamItem unitParam in tmpObject.Items)
                        {
                            // Items are written while the index is at most 7; the next item writes
                            // a note that not all points are shown, and the loop stops.
                            if (index <= 7)
                            {
                                dataBuffer1[index] = unitParam.Distance + " A";
                                dataBuffer2[index] = unitParam.Time + "s";
                                index++;
                            }
                            else
                            {
                                dataBuffer1[index] = "(not all points shown here...)";
                                dataBuffer2[index] = "";
                                break;
                            }
                        }
                    }
                    break;

                case "MO" :                    
                    tmpObject = (Module.GetObjectInCol("LoadProfile", skapUnit.UnitParamsCol) as UnitParam);
                    if (tmpObject != null)
                    {
                        dataBuffer1 = new string[tmpObject.Items.Count];
                        dataBuffer2 = new string[tmpObject.Items.Count];
                        foreach (UnitParamItem unitParam in tmpObject.Items)
                        {
                            // For "MO" the cut-off index is 3, and each line combines distance,
                            // speed and time.
                            if (index <= 3)
                            {
                                dataBuffer1[index] = unitParam.Distance + "-" + unitParam.Speed + " rpm / " + unitParam.Time + " %";
                                dataBuffer2[index] = unitParam.Time + "s";
                                index++;
                            }
                            else
                            {
                                dataBuffer1[index] = "(not all points shown here...)";
                                dataBuffer2[index] = "";
                                break;
                            }
                        }
                    }
                    break;

            }//switch
        }
    }

    /// <summary>
    /// Returns a copy of srcArray padded with nulls to newSize. When newSize is smaller, the same
    /// array instance comes back unchanged; an equal size still makes a new copy. Example: 3
    /// elements to 5 gives elements 0-2 copied and slots 3-4 null.
    /// </summary>
    private string[] reDimArray(string[] srcArray, int newSize)
    {

        if (newSize < srcArray.GetLength(0)) { return srcArray; }

        string[] destArray = new string[newSize];

        for (int i = 0; i < srcArray.GetLength(0); i++)
        {
            destArray[i] = srcArray[i];
        }
        return destArray;
    }

    public void PrintProjectInfo(int reportToPrint)
    {
        string[] dataBuf = new string[5];

        // Every key read here must exist in the global unit's parameters, or the as-cast yields
        // null and reading Value throws. Slot 1 of the first block is left blank.
        dataBuf[0] = (config.GlobalUnit.UnitParamsCol["Customer"] as UnitParam).Value;
        dataBuf[1] = "";
        dataBuf[2] = (config.GlobalUnit.UnitParamsCol["Project"] as UnitParam).Value;
        dataBuf[3] = (config.GlobalUnit.UnitParamsCol["CustRef"] as UnitParam).Value;
        dataBuf[4] = (config.GlobalUnit.UnitParamsCol["Location"] as UnitParam).Value;
        this.Excel.XLPrintBufferCol(dataBuf, reportToPrint, 0, 0);

        dataBuf = new string[6];
        dataBuf[0] = (config.GlobalUnit.UnitParamsCol["DRAVEVIORef"] as UnitParam).Value;
        dataBuf[1] = (config.GlobalUnit.UnitParamsCol["Date"] as UnitParam).Value;
        dataBuf[2] = (config.GlobalUnit.UnitParamsCol["Handledby"] as UnitParam).Value;
        dataBuf[3] = (config.GlobalUnit.UnitParamsCol["Filename"] as UnitParam).Value;
        dataBuf[4] = (config.GlobalUnit.UnitParamsCol["Case"] as UnitParam).Value;
        dataBuf[5] = (config.GlobalUnit.UnitParamsCol["Rev"] as UnitParam).Value;
        this.Excel.XLPrintBufferCol(dataBuf, reportToPrint, 1, 0);
    }

    public void PrintNetwork()
    {
        string[] dataBuf = new string[7];
        // The supply unit is the first son of the global unit, taken by its first key.
        Unit suppUnit = config.GlobalUnit.Sons[config.GlobalUnit.Sons.AllKeys.GetValue(0).ToString()] as Unit;

        dataBuf[0] = (config.GlobalUnit.UnitParamsCol["NetworkSk"] as UnitParam).Value + " MVA";
        dataBuf[2] = (config.GlobalUnit.UnitParamsCol["PrimaryVoltage"] as UnitParam).Value + " V ";
        dataBuf[3] = (suppUnit.UnitParamsCol["SecondaryVoltage"] as UnitParam).TextValue;
        dataBuf[4] = (suppUnit.UnitParamsCol["Frequency"] as UnitParam).TextValue + " Hz ";

		// The catalog fields (type designation, power and Zk in slots 1, 5 and 6) are filled only
		// when the supply unit's DimState is OK; otherwise those slots print empty.
		if (suppUnit.DimState == State.OK)
		{
			dataBuf[1] = ((suppUnit.UnitResultCol["Catalog"] as UnitResult).Items["TypeDesignation"] as ResItem).Value;
			dataBuf[5] = ((suppUnit.UnitResultCol["Catalog"] as UnitResult).Items["Power"] as ResItem).Value+ " kVA";
			dataBuf[6] = ((suppUnit.UnitResultCol["Catalog"] as UnitResult).Items["Zk"] as ResItem).Value;
		}
        this.Excel.XLPrintBufferCol(dataBuf, 0, 5, 0);
    }

    public void PrintAmbientConditions()
    {
        string[,] resArr;
        string[] dataBuf = new string[4];

        config.GetUnitPar("GL0", "ParUnit", out resArr);
        // ParUnit "0" selects metric suffixes and any other value imperial ones. Only the suffixes
        // change; the stored numbers are printed as they are.
        if (resArr[0, 0].Equals("0")) // Metric
        {
            config.GetUnitPar("GL0", "AltitudeMotor", out resArr);
            dataBuf[0] = (resArr[0, 0] + " m");
            config.GetUnitPar("GL0", "TemperatureMotor", out resArr);
            dataBuf[1] = (resArr[0, 0] + " C");
            config.GetUnitPar("GL0", "TemperatureDrive", out resArr);
            dataBuf[2] = (resArr[0, 0] + " C");
            config.GetUnitPar("GL0", "TemperatureTrafo", out resArr);
            dataBuf[3] = resArr[0, 0] + " C";
        }
        else //Imperial
        {
            config.GetUnitPar("GL0", "AltitudeMotor", out resArr);
            dataBuf[0] = (resArr[0, 0] + " ft");
            config.GetUnitPar("GL0", "TemperatureMotor", out resArr);
            dataBuf[1] = (resArr[0, 0] + " F");
            config.GetUnitPar("GL0", "TemperatureDrive", out resArr);
            dataBuf[2] = (resArr[0, 0] + " F");
            config.GetUnitPar("GL0", "TemperatureTrafo", out resArr);
            dataBuf[3] = resArr[0, 0] + " F";
        }
        this.Excel.XLPrintBufferCol(dataBuf, 0, 2, 0);
    }

    /// <summary>
    /// Prints one row of report 0 for a unit and its first son. The catalog type designations go to
    /// slots 10 and 6, each only when that unit's DimState is not INPROC. The progress action is
    /// raised twice per row.
    /// </summary>
    public void printBufData(object tmpObj, int row)
    {
        Unit skUnit;
        string[] dataBuf = new string[12];

        Unit hsUnit = tmpObj as Unit;
        config.ConfigProjInterface.PIRaiseAction("progress", "tick", "max;1");
        
        skUnit = hsUnit.Sons[hsUnit.Sons.AllKeys.GetValue(0).ToString()] as Unit;

        dataBuf[0] = getShrinkedId(hsUnit.LongId);
        dataBuf[1] = (hsUnit.UnitParamsCol["Name"] as UnitParam).Value;
        dataBuf[9] = (hsUnit.UnitParamsCol["Amount"] as UnitParam).Value;

        if (hsUnit.DimState != State.INPROC)
        {
            dataBuf[10] = (((ResItem)(hsUnit.UnitResultCol["Catalog"] as UnitResult).Items["TypeDesignation"])).Value;
        }
        if (skUnit.DimState != State.INPROC)
        {
            dataBuf[6] = (((ResItem)(skUnit.UnitResultCol["Catalog"] as UnitResult).Items["TypeDesignation"])).Value;
        }

        config.ConfigProjInterface.PIRaiseAction("progress", "tick", "max;1");
        dataBuf[4] = (skUnit.UnitParamsCol["Amount"] as UnitParam).Value;

        this.Excel.XLPrintBufferRow(dataBuf, 0, 3, row, true);
        row++;
    }

    /// <summary>
    /// Lists the selected units in report 0, one row each, starting at row 0 under the first son of
    /// the global unit. For LowVoltage each son goes through printBufData. For MediumVoltage, sons
    /// whose Guiid starts with "IN" also do, while any other son gets its own row followed by one
    /// row per son of its own. Example: an IN son followed by another son with two sons fills rows
    /// 0 to 3.
    /// </summary>
    public void PrintSelectedUnits()
    {
        Unit suppDrvUnit;
        int row;
        string[] dataBuf = new string[12];

        config.ConfigProjInterface.PIRaiseAction("progress", "tick", "max;1");

        suppDrvUnit = config.GlobalUnit.Sons[config.GlobalUnit.Sons.AllKeys.GetValue(0).ToString()] as Unit;
        row = 0; //First row reserved to di supply
        
        if (config.ProdType == ProductType.LowVoltage)
        {
            foreach (Object tmpObj in suppDrvUnit.Sons.AllValues)
            {
                printBufData(tmpObj, row);
                row++;
            }
        }

        if (config.ProdType == ProductType.MediumVoltage)
        {
            foreach (Object tmpObj in suppDrvUnit.Sons.AllValues)
            {
                Unit tmpUnit = tmpObj as Unit;
                dataBuf = new string[12];
                if (tmpUnit.Guiid.Substring(0, 2).Equals("IN"))
                {
                    printBufData(tmpObj, row);
                    row++;
                }
                else
                {
                    config.ConfigProjInterface.PIRaiseAction("progress", "tick", "max;1");
                    dataBuf[0] = getShrinkedId(tmpUnit.LongId);
                    dataBuf[1] = (tmpUnit.UnitParamsCol["Name"] as UnitParam).Value;
                    dataBuf[9] = (tmpUnit.UnitParamsCol["Amount"] as UnitParam).Value;
                    if (tmpUnit.DimState != State.INPROC)
                    {
                        dataBuf[10] = (((ResItem)(tmpUnit.UnitResultCol["Catalog"] as UnitResult).Items["TypeDesignation"])).Value;
                    }

                    config.ConfigProjInterface.PIRaiseAction("progress", "tick", "max;1");
                    this.Excel.XLPrintBufferRow(dataBuf, 0, 3, row, true);
                    row++;

                    foreach (Object xfmr in tmpUnit.Sons.AllValues)
                    {
                        printBufData(xfmr, row);
                        row++;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Prints report 6: the short id, a segment header, one row per duty cycle segment, and the
    /// speed and displacement curves with their chart. ParUnit "0" sets isImp, and that case keeps
    /// the metric labels and values. Any other value switches to foot labels and divides values by
    /// 0.305. A father RequiredType of "1" or "5" switches the labels to revolutions. An empty
    /// guiid returns before anything is printed.
    /// </summary>
    public void PrintDutyCycle(string guiid)
    {
        Unit libUnit;
        string xLabel = "Time [s]";
        string yLabel1 = "Speed [m/s]";
        string yLabel2 = "Displacement [m]";

        string[] dataBuffer;
        int rowLoop;
        float totalTime = 0;
        string[,] resArr;

        bool isImp = false;
        if (guiid == "")
        {
            return;
        }
        metricImperial = (config.GlobalUnit.UnitParamsCol["ParUnit"] as UnitParam).Value;
        if (metricImperial.Equals("0"))
        {
            isImp = true;
        }

        libUnit = config.AllUnits[guiid] as Unit;

        // Insert drive type designation and label 
        dataBuffer = new string[] { getShrinkedId(libUnit.LongId) };
        this.Excel.XLPrintBufferCol(dataBuffer, 6, 0, 0);

        // Insert Duty cycle param and headers
        dataBuffer = new string[] { "Segment", "Segment Type", "Accel/DeclType", "Time\n[s]", "Speed\n[m/s]", "Distance\n[m]", "Accel/Decl\n[m/sec^2]", "Total Dist.\n[m]" };
        if (!isImp)
        {
            dataBuffer[4] = "Speed \n [ft/s]";
            dataBuffer[5] = "Distance \n [ft]";
            dataBuffer[6] = "Accel/Decl\n [ft/sec^2]";
            dataBuffer[7] = "Total Dist.\n [ft]";
            yLabel1 = "Speed [ft/s]";
            yLabel2 = "Displacement [ft]";
        }

        // Check for rotational or translational load type
        string fatherId = config.GetFatherId(guiid);
        config.GetUnitPar(fatherId, "RequiredType", out resArr);
        bool isRotational = false;
        // These revolution labels override the foot ones, since they are applied after the unit
        // check.
        if (resArr[0, 0].Equals("1") || resArr[0, 0].Equals("5"))
        {
            dataBuffer[4] = "Speed \n [rev/s]";
            dataBuffer[5] = "Distance \n [rev]";
            dataBuffer[6] = "Accel/Decl\n [rev/sec^2]";
            dataBuffer[7] = "Total Dist.\n [rev]";
            yLabel1 = "Speed [rev/s]";
            yLabel2 = "Displacement [rev]";
            isRotational = true;
        }
        
        //Print segment header
        this.Excel.XLPrintBufferRow(dataBuffer, 6, 5, 0, false);

        // Print segment data
        config.GetUnitPar(guiid, "SegmentData", out resArr);
        dataBuffer = new string[8];
        // SegmentData columns map as: 0 time, 1 speed, 2 distance, 3 accel/decel type, 4 segment
        // type, 5 acceleration. totalTime is a running sum of column 2 and goes to the "Total
        // Dist." column with up to three decimals. Example: distances 0.5 and 1.25 with isImp set
        // print totals "0.5" and "1.75".
        for (rowLoop = 0; rowLoop < resArr.GetLength(0); rowLoop++)
        {
            if (isImp)
            {
                totalTime += float.Parse(resArr[rowLoop, 2]);
            }
            else
            {
                totalTime += meterToFoot(float.Parse(resArr[rowLoop, 2]));
            }

            // Segments are numbered from 1 on the sheet.
            dataBuffer[0] = (rowLoop+1).ToString();
            dataBuffer[1] = resArr[rowLoop, 4];
            dataBuffer[2] = resArr[rowLoop, 3];
            if (isImp)
            {
                dataBuffer[3] = formatDigit(resArr[rowLoop, 0]);
                dataBuffer[4] = formatDigit(resArr[rowLoop, 1]);
                dataBuffer[5] = formatDigit(resArr[rowLoop, 2]);
                dataBuffer[6] = formatDigit(resArr[rowLoop, 5]);
            }
            else
            {
                dataBuffer[3] = formatDigit(resArr[rowLoop, 0]);
                dataBuffer[4] = meterToFoot(resArr[rowLoop, 1]);
                dataBuffer[5] = meterToFoot(resArr[rowLoop, 2]);
                dataBuffer[6] = meterToFoot(resArr[rowLoop, 5]);
            }
            dataBuffer[7] = totalTime.ToString("0.###");
            this.Excel.XLPrintBufferRow(dataBuffer, 6, 8, rowLoop, true);
        }

        // print speed-graph
        HashList resultGraphs = null;
        DictionaryEntry graph;
        ArrayList sourceValues = new ArrayList();

        int rowOffset = 0;
        float convertValue = 1.0f;
        bool isMetrics = false;

        resArr = new string[1, 1];


        config.GetUnitPar(guiid, "DistanceUnit", out resArr);
        DistanceUnitType distanceUnitType = (DistanceUnitType)System.Enum.Parse(typeof(DistanceUnitType), resArr[0, 0], true);
        ArrayList outValues = new ArrayList();

        string[,] unitPar = null;
        ReturnType retVal = config.GetUnitPar(guiid, "LoadType", out unitPar);
        if (retVal != ReturnType.R_OK || unitPar == null)
        {
            unitPar = new string[1, 1];
            unitPar[0, 0] = "0";

        }
        // A LoadType of "1" on a rotational load keeps the conversion flag false. Foot uses
        // 100/30.5, about 3.2787, and sets the flag only when isImp is false. Degree, Revolution
        // and RPM use the same factors as PrintMotionMechanicsUnit with the flag set. Meter keeps
        // the factor 1 and the flag false.
        if ((unitPar[0, 0] == "1") && isRotational != false)
        {
            isMetrics = false;
        }
        else if (distanceUnitType == DistanceUnitType.Foot)
        {
            convertValue = (float)100 / 30.5f;
            if (!isImp)
            {
                isMetrics = true;
            }
        }
        else
        {
            if (distanceUnitType == DistanceUnitType.Degree)
            {
                convertValue = (float)(180 / Math.PI);
                isMetrics = true;
            }
            if (distanceUnitType == DistanceUnitType.Revolution)
            {
                convertValue = (float)(1 / (Math.PI * 2));
                isMetrics = true;
            }
            if (distanceUnitType == DistanceUnitType.RPM)
            {
                convertValue = (float)(60 / (Math.PI * 2));
                isMetrics = true;
            }
        }
        Utility.ConvertGraphData(isMetrics, convertValue, sourceValues, outValues);

        config.GetUnitGraphResult(guiid, "SpeedGraph", out resultGraphs);
        if (resultGraphs != null)
        {
            // Each curve is optional; a missing graph is skipped and does not move rowOffset.
            graph = resultGraphs[0];
            sourceValues = (ArrayList)graph.Value;
            Utility.ConvertGraphData(isMetrics, convertValue, sourceValues, outValues);
            printGraphValues(guiid, 6, 1, ref rowOffset, outValues);
        }
        // print displacement-graph
        config.GetUnitGraphResult(guiid, "DisplacementGraph", out resultGraphs);
        if (resultGraphs != null)
        {
            graph = resultGraphs[0];
            sourceValues = (ArrayList)graph.Value;
            Utility.ConvertGraphData(isMetrics, convertValue, sourceValues, outValues);
            printGraphValues(guiid, 6, 2, ref rowOffset, outValues);
        }
        this.Excel.XLPrintChart(6, 14, 2, rowOffset, yLabel1, xLabel, yLabel2);

    }

    /// <summary>
    /// Parses with the current culture and rounds to three decimals. Example: "2.34567" becomes
    /// "2.346", using the culture's decimal separator.
    /// </summary>
    private string formatDigit(string strVal)
    {
        float floatVal = float.Parse(strVal);
        return System.Math.Round(floatVal, 3).ToString();
    }

    private string formatDigit(float floatVal)
    {
        return System.Math.Round(floatVal, 3).ToString();
    }

    /// <summary>
    /// Divides by 0.305 and then rounds to three decimals. Example: "1" becomes about 3.27869,
    /// shown as "3.279". The float overload below returns the quotient without rounding.
    /// </summary>
    private string meterToFoot(string meters)
    {
        return formatDigit((float.Parse(meters) / 0.305).ToString());
    }

    private float meterToFoot(float meters)
    {
        return (float)(meters / 0.305);
    }

    /// <summary>
    /// Prints one 26-slot row of report 10 at row - 1, so row counts from 1. PdcMax, PdcMin,
    /// catalog data and margins are filled only when the unit is not INPROC. Values are read under
    /// the local culture and printed under the English culture.
    /// </summary>
    public void PrintSupplyTech(Unit sUnit, int row)
    {
        string[] dataBuffer = new string[26];
        string[,] resArr = null;

        Module.SetLocalCulture();

        dataBuffer[0] = getShrinkedId(sUnit.LongId);
        dataBuffer[1] = (sUnit.UnitParamsCol["Name"] as UnitParam).Value;

        if (sUnit.DimState != State.INPROC)
        {
            config.ConfigDesignInterface.GetUnitResult(sUnit.ConfID, "PdcMax", ref resArr);
            dataBuffer[6] = resArr[0, 0];
            config.ConfigDesignInterface.GetUnitResult(sUnit.ConfID, "PdcMin", ref resArr);
            dataBuffer[7] = resArr[0, 0];
            dataBuffer[9] = (((ResItem)(sUnit.UnitResultCol["Catalog"] as UnitResult).Items["TypeDesignation"])).Value;
            dataBuffer[13] = (((ResItem)(sUnit.UnitResultCol["Catalog"] as UnitResult).Items["Voltage"])).Value;
            dataBuffer[14] = (((ResItem)(sUnit.UnitResultCol["Catalog"] as UnitResult).Items["Inn"])).Value;
            dataBuffer[15] = (((ResItem)(sUnit.UnitResultCol["Catalog"] as UnitResult).Items["Ipeak"])).Value;
            dataBuffer[16] = (((ResItem)(sUnit.UnitResultCol["Catalog"] as UnitResult).Items["Pn"])).Value;
            dataBuffer[21] = (((ResItem)(sUnit.UnitResultCol["ResultGrid"] as UnitResult).Items["MargIcont"])).Value + " %";
            dataBuffer[22] = (((ResItem)(sUnit.UnitResultCol["ResultGrid"] as UnitResult).Items["MargImax"])).Value + " %";
        }
        Module.RestorePreviousCulture();

        Module.SetEnglishCulture();
        this.Excel.XLPrintBufferRow(dataBuffer, 10, 4, row - 1, true);
        Module.RestorePreviousCulture();
        row++;
    }

    /// <summary>
    /// The inverter rows are printed first; the supply row is then placed with the son count as its
    /// 1-based row.
    /// </summary>
    public void PrintSelectedSupplyTech(Unit tUnit)
    {
        PrintSelectedInverterTech(tUnit);
        PrintSupplyTech(tUnit, tUnit.Sons.Count);
        
    }

    /// <summary>
    /// Prints one row of report 1 per son of tUnit. Each row covers the drive, the drive's first
    /// son (motor), the motor's first son and that unit's first son. Values are read under the
    /// local culture and printed under the English culture, switching back after each row.
    /// </summary>
    public void PrintSelectedInverterTech(Unit tUnit)
    {
        ResItem resItem;
        int rowCnt = 0;
        Unit drvUnit,motUnit;

        string[] dataBuffer = new string[26];
        for (int i = 0; i < tUnit.Sons.Count; i++)
        {
            Module.SetLocalCulture();
            DictionaryEntry de = tUnit.Sons[i];
            drvUnit = de.Value as Unit;

            dataBuffer[0] = getShrinkedId(drvUnit.LongId);
            dataBuffer[1] = (drvUnit.UnitParamsCol["Name"] as UnitParam).Value;
            dataBuffer[20] = (drvUnit.UnitParamsCol["Amount"] as UnitParam).Value;
            if (drvUnit.DimState != State.INPROC)
            {
                dataBuffer[21] = (((ResItem)(drvUnit.UnitResultCol["Catalog"] as UnitResult).Items["TypeDesignation"])).Value;
                dataBuffer[22] = (((ResItem)(drvUnit.UnitResultCol["Catalog"] as UnitResult).Items["Inn"])).Value;
                dataBuffer[23] = (((ResItem)(drvUnit.UnitResultCol["Catalog"] as UnitResult).Items["Ipeak"])).Value;
                dataBuffer[24] = (((ResItem)(drvUnit.UnitResultCol["ResultGrid"] as UnitResult).Items["MargIcont"])).Value + " %";
                dataBuffer[25] = (((ResItem)(drvUnit.UnitResultCol["ResultGrid"] as UnitResult).Items["MargImax"])).Value + " %";
            }

            DictionaryEntry de1 = drvUnit.Sons[0];
            motUnit = de1.Value as Unit;
            if (motUnit.DimState != State.INPROC)
            {
                dataBuffer[2] = (motUnit.UnitParamsCol["Amount"] as UnitParam).Value;
                dataBuffer[9] = (((ResItem)(motUnit.UnitResultCol["Catalog"] as UnitResult).Items["TypeDesignation"])).Value;
                // The is-check is false when the "Voltage" item is absent, which prints a single
                // space; a missing "Efficiency" prints an empty string.
                if ((((ResItem)(motUnit.UnitResultCol["Catalog"] as UnitResult).Items["Voltage"])) is ResItem)
                {
                    dataBuffer[10] = (((ResItem)(motUnit.UnitResultCol["Catalog"] as UnitResult).Items["Voltage"])).Value;
                }
                else
                {
                    dataBuffer[10] = " ";
                }
                dataBuffer[11] = (((ResItem)(motUnit.UnitResultCol["Catalog"] as UnitResult).Items["Frequency"])).Value;
                dataBuffer[12] = (((ResItem)(motUnit.UnitResultCol["Catalog"] as UnitResult).Items["Power"])).Value;
                dataBuffer[13] = (((ResItem)(motUnit.UnitResultCol["Catalog"] as UnitResult).Items["Current"])).Value;
                resItem = (((ResItem)(motUnit.UnitResultCol["Catalog"] as UnitResult).Items["Efficiency"]));
                if (resItem != null)
                {
                    dataBuffer[14] = resItem.Value;
                }
                else
                {
                    dataBuffer[14] = "";
                }

                dataBuffer[15] = (((ResItem)(motUnit.UnitResultCol["Catalog"] as UnitResult).Items["TempRiseClass"])).Value;
                dataBuffer[16] = (((ResItem)(motUnit.UnitResultCol["ResultGrid"] as UnitResult).Items["MargTnrms"])).Value + " %";
                dataBuffer[17] = (((ResItem)(motUnit.UnitResultCol["ResultGrid"] as UnitResult).Items["MargTnmin"])).Value + " %";
                dataBuffer[7] = (((ResItem)(motUnit.UnitResultCol["Result"] as UnitResult).Items["InertiaRatio"])).Value;
                dataBuffer[18] = (((ResItem)(motUnit.UnitResultCol["Result"] as UnitResult).Items["Irms"])).Value;
                dataBuffer[19] = (((ResItem)(motUnit.UnitResultCol["Result"] as UnitResult).Items["Imax"])).Value;
            }

            DictionaryEntry de2 = motUnit.Sons[0];
            Unit gearUnit = de2.Value as Unit;
            Unit tmpUnit = gearUnit.Sons[0].Value as Unit; 
            if (tmpUnit.DimState != State.INPROC)
            {
                dataBuffer[3] = (tmpUnit.UnitParamsCol["RequiredType"] as UnitParam).TextValue;
                dataBuffer[4] = (((ResItem)(tmpUnit.UnitResultCol["Result"] as UnitResult).Items["RMSTorque"])).Value;
                dataBuffer[5] = (((ResItem)(tmpUnit.UnitResultCol["Result"] as UnitResult).Items["RMSSpeed"])).Value;
                dataBuffer[6] = (((ResItem)(tmpUnit.UnitResultCol["Result"] as UnitResult).Items["MaxSpeed"])).Value;
                // The gear ratio needs the middle unit's result as well, so it is shown only when
                // that unit is not INPROC either.
                if (gearUnit.DimState != State.INPROC)
                {
                    dataBuffer[8] = (((ResItem)(gearUnit.UnitResultCol["Result"] as UnitResult).Items["TotalGearRatio"])).Value;
                }
                else
                {
                    dataBuffer[8] = "";
                }
            }
            Module.RestorePreviousCulture();

            Module.SetEnglishCulture();
            this.Excel.XLPrintBufferRow(dataBuffer, 1, 3, rowCnt, true);
            Module.RestorePreviousCulture();
            rowCnt++;
        }
    }

    /// <summary>
    /// Prints report 2 from two XML strings: specification data and harmonic results. With
    /// XmlResolver set to null, the documents resolve no external resources. subAction
    /// "secondarySide" changes the title and selects the secondary branch of the results.
    /// productType decides which specification entries are shown and whether rows are inserted or
    /// deleted before the maximum-values table.
    /// </summary>
    public void PrintHarmonics(string xmlSpecData, string xmlRes, string subAction, string guiid, ProductType productType)
    {
        System.Xml.XmlElement rootNode;

        System.Xml.XmlNode specDataOuterNode;
        System.Xml.XmlNode specDataNode;
        System.Xml.XmlNode specDataAttrNode;
        System.Xml.XmlNamedNodeMap xmlNamedItems;
        System.Xml.XmlNode outer, middel, inner, resultInner;

        System.Xml.XmlDocument xmlDoc, xmlResDoc;

        if (subAction.Equals("secondarySide"))
        {
            this.Excel.XLPrintBufferCol(new string[] { "Secondary Side" }, 2, 0, 0);
        }
        else
        {
            this.Excel.XLPrintBufferCol(new string[] { "Primary Side" }, 2, 0, 0);
        }
        //Specification part
        xmlDoc = new System.Xml.XmlDocument();
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(xmlSpecData);
        rootNode = xmlDoc.DocumentElement;
        if (!rootNode.HasChildNodes) { return; }
        // Specification entries are the children of the root's first child; each carries Name,
        // Label and Value attributes.
        specDataOuterNode = rootNode.FirstChild;

        int specDataOuterNodeCount = specDataOuterNode.ChildNodes.Count;
        string[] specDataBuffer = new string[11];
        string[] specDataBuffer2 = new string[11];
        double[] specValueArr = new double[11];
        double[] specValueArr2 = new double[11];
        int arrIndex = 0, dataBufferCnt = 0;
        for (int i = 0; i < specDataOuterNodeCount; i++)
        {
            xmlNamedItems = specDataOuterNode.ChildNodes[i].Attributes;
            specDataNode = xmlNamedItems.GetNamedItem("Name");
            specDataAttrNode = xmlNamedItems.GetNamedItem("Label");
            outer = xmlNamedItems.GetNamedItem("Value");

            // The eleven general names fill the first block. Pulse and the DC filter entries are
            // kept only for LowVoltage and Power only for MediumVoltage, and they fill the second
            // block. A continue inside this switch skips to the next XML entry. Each block has
            // eleven slots, so more matching entries than that throw.
            switch (specDataNode.Value)
            {
                case "PrimVolt":
                case "SecVolt":
                case "Frequency":
                case "NetworkSk":
                case "TransformerSn":
                case "TransformerPk":
                case "TransformerZk":
                case "CableType":
                case "CableQty":
                case "CableZ":
                case "CableLength":
                    specDataBuffer[arrIndex] = specDataAttrNode.Value;
                    // Spec values parse under the current culture; only Power switches to the
                    // local culture and rounds to two decimals.
                    specValueArr[arrIndex] = Double.Parse(outer.Value);
                    arrIndex++;
                    break;
                case "Pulse":
                    if (productType != ProductType.LowVoltage) 
                    {
                        continue;
                    }

                    specDataBuffer2[dataBufferCnt] = "Pulse#";
                    specValueArr2[dataBufferCnt] = Double.Parse(outer.Value);
                    dataBufferCnt++;        
                    break;

                //New low Voltage productspecific part
                case "PdcDCFilter":
                    if ( productType != ProductType.LowVoltage)
                    {
                        continue;
                    }
                   
                    specDataBuffer2[dataBufferCnt] = "PdcDCFilter";
                    specValueArr2[dataBufferCnt] = Double.Parse(outer.Value);
                    dataBufferCnt++;
                    break;
                case "UdcDCFilter":
                    if (productType != ProductType.LowVoltage)
                    {
                        continue;
                    }

                    specDataBuffer2[dataBufferCnt] = "UdcDCFilter";
                    specValueArr2[dataBufferCnt] = Double.Parse(outer.Value);
                    dataBufferCnt++;
                    break;
                case "CdcDCFilter":
                    if (productType != ProductType.LowVoltage)
                    {
                        continue;
                    }

                    specDataBuffer2[dataBufferCnt] = "CdcDCFilter";
                    specValueArr2[dataBufferCnt] = Double.Parse(outer.Value);
                    dataBufferCnt++;
                    break;
                case "LDCFilter":
                    if (productType != ProductType.LowVoltage)
                    {
                        continue;
                    }

                    specDataBuffer2[dataBufferCnt] = "LDCFilter";
                    specValueArr2[dataBufferCnt] = Double.Parse(outer.Value);
                    dataBufferCnt++;
                    break;
                case "Power":
                    if (productType != ProductType.MediumVoltage)
                    {
                        continue;
                    }

                    specDataBuffer2[dataBufferCnt] = specDataAttrNode.Value;
                    Module.SetLocalCulture();
                    specValueArr2[dataBufferCnt] = Math.Round(Double.Parse(outer.Value.ToString()), 2);
                    Module.RestorePreviousCulture();
                    dataBufferCnt++;

                    break;
            }// switch
        }// for i

        this.Excel.XLPrintBufferCol(specDataBuffer, 2, 5, 0);
        this.Excel.XLPrintBufferCol(specValueArr, 2, 5, 2,0,arrIndex);

        // specData part one done
        this.Excel.XLPrintBufferCol(specDataBuffer2, 2, 6, 0);
        this.Excel.XLPrintBufferCol(specValueArr2, 2, 6, 2,0,dataBufferCnt );

        // Results --------------------------------------------------------------
        // Results part
        xmlResDoc = new System.Xml.XmlDocument();
        xmlResDoc.XmlResolver = null;
        xmlResDoc.LoadXml(xmlRes);
        rootNode = xmlResDoc.DocumentElement;

        outer = xmlResDoc.DocumentElement;

        if (!rootNode.HasChildNodes) { return; }

        // The results root carries the type designation as an attribute.
        xmlNamedItems = outer.Attributes;
        specDataNode = xmlNamedItems.GetNamedItem("TypeDesignation");
        this.Excel.XLPrintBufferCol(new string[] { specDataNode.Value }, 2, 1, 0);


        // The first results child holds the overview values. Cosfi is taken as is, TotPowerFactor
        // rounded to 3 decimals, Udmaxfwd to 2 and Udc to 1; at most four entries fit.
        specDataOuterNode = rootNode.ChildNodes[0];
        // Results overview

        int res1Cnt = specDataOuterNode.ChildNodes.Count;
        double[] res1ValArr = new double[4];
        specDataBuffer = new string[4];
        arrIndex = 0;
        for (int i = 0; i < res1Cnt; i++)
        {
            xmlNamedItems = specDataOuterNode.ChildNodes[i].Attributes;
            specDataNode = xmlNamedItems.GetNamedItem("Name");
            specDataAttrNode = xmlNamedItems.GetNamedItem("Label");
            outer = xmlNamedItems.GetNamedItem("Value");

            switch (specDataNode.Value)
            {
                case "Cosfi":
                    Module.SetLocalCulture();
                    res1ValArr[arrIndex] = Double.Parse(outer.Value);
                    specDataBuffer[arrIndex] = specDataAttrNode.Value;
                    Module.RestorePreviousCulture();
                    arrIndex++;
                    break;
                case "TotPowerFactor":
                    Module.SetLocalCulture();
                    res1ValArr[arrIndex] = Math.Round(Double.Parse(outer.Value), 3);
                    Module.RestorePreviousCulture();
                    specDataBuffer[arrIndex] = specDataAttrNode.Value;
                    arrIndex++;
                    break;
                case "Udmaxfwd":
                    res1ValArr[arrIndex] = Math.Round(Double.Parse(outer.Value),2);
                    specDataBuffer[arrIndex] = specDataAttrNode.Value;
                    arrIndex++;
                    break;
                case "Udc":
                    Module.SetLocalCulture();
                    res1ValArr[arrIndex] = Math.Round(Double.Parse(outer.Value), 1);
                    specDataBuffer[arrIndex] = specDataAttrNode.Value;
                    Module.RestorePreviousCulture();
                    arrIndex++;
                    break;
            }
        }

        this.Excel.XLPrintBufferCol(specDataBuffer, 2, 8, 0);
        this.Excel.XLPrintBufferCol(res1ValArr, 2, 8, 1,0,arrIndex);

        // Overload iTHD2 and uTHD2
        outer = rootNode.ChildNodes[1];
        middel = outer.ChildNodes[0];
        inner = middel.ChildNodes[0];
        resultInner = middel;
        if (subAction.Equals("secondarySide"))
        {
            resultInner = outer.ChildNodes[1];
            inner = (resultInner).ChildNodes[0];
        }
        res1Cnt = inner.ChildNodes.Count;
        specDataBuffer = new string[2];
        res1ValArr = new double[2];
        Module.SetLocalCulture();
        for (int i = 0; i < res1Cnt; i++)
        {
            xmlNamedItems = inner.ChildNodes[i].Attributes;
            specDataNode = xmlNamedItems.GetNamedItem("Name");
            specDataAttrNode = xmlNamedItems.GetNamedItem("Label");
            outer = xmlNamedItems.GetNamedItem("Value");
            switch (specDataNode.Value)
            {
                case "THDCurrent":
                    res1ValArr[0] = System.Convert.ToDouble(outer.Value);
                    break;
                case "THDVoltage":
                    res1ValArr[1] = System.Convert.ToDouble(outer.Value);
                    break;
                case "IEEECalcCurrent":
                    // IEEE fractions are multiplied by 100 and rounded to one decimal, and the
                    // limit is appended after " / ". Example: calc 0.0523 with limit 0.08 gives
                    // "5.2 % / 8 %". A limit appearing before its calc value produces text that
                    // starts with " / ", because += on a null string concatenates with empty.
                    specDataBuffer[0] = System.Math.Round(System.Convert.ToSingle(outer.Value) * 100, 1).ToString() + " %";
                    break;
                case "IEEELimitCurrent":
                    specDataBuffer[0] += " / " + System.Math.Round(System.Convert.ToSingle(outer.Value) * 100, 1).ToString() + " %";
                    break;
                case "IEEECalcVoltage":
                    specDataBuffer[1] = System.Math.Round(System.Convert.ToSingle(outer.Value) * 100, 1).ToString() + " %";
                    break;
                case "IEEELimitVoltage":
                    specDataBuffer[1] += " / " + System.Math.Round(System.Convert.ToSingle(outer.Value) * 100, 1).ToString() + " %";
                    break;
            }
        }
        Module.RestorePreviousCulture();

        this.Excel.XLPrintBufferCol(res1ValArr, 2, 9, 1, 0, 2);
        // The IEEE line is left out only for MediumVoltage on the secondary side.
        if (!((productType == ProductType.MediumVoltage) &&
              subAction.Equals("secondarySide")))
        {
            this.Excel.XLPrintBufferCol(specDataBuffer, 2, 10, 1);
        }

        // Maximum values
        outer = resultInner.ChildNodes[1];

        // Maximum values come from the second child of the branch chosen above, one element per
        // harmonic.
        res1Cnt = outer.ChildNodes.Count;
        specDataBuffer = new string[res1Cnt];
        if (productType == ProductType.MediumVoltage)
        {
            this.Excel.xlInsertRows(42, 8, 31); //MV
        }
        else
        {
            this.Excel.xlDeleteRows(42, 8, 2);
        }

        // Rows 0 to 7 are n, f, current, current ratio, voltage, voltage ratio and the two IEEE
        // strings. The secondary side stops after row 5. Every pass walks all harmonics, keeping
        // those whose PrimHarmonics is "1", and index2 counts the kept ones.
        int rowLimit = 8;
        if ((subAction.Equals("secondarySide")))
        {
            rowLimit = 6;
        }

        for (int loop1 = 0; loop1 < rowLimit; loop1++)
        {
            int index2 = 0;
            string[] tmpStrArr1 = new string[res1Cnt];
            res1ValArr = new double[res1Cnt];
            for (int loop2 = 0; loop2 < res1Cnt; loop2++)
            {
                xmlNamedItems = outer.ChildNodes[loop2].Attributes;
                if (xmlNamedItems.GetNamedItem("PrimHarmonics").Value.Equals("1"))
                {
                    switch (loop1)
                    {
                        case 0:
                            tmpStrArr1[index2] = xmlNamedItems.GetNamedItem("n").Value;
                            break;
                        case 1:
                            tmpStrArr1[index2] = xmlNamedItems.GetNamedItem("f").Value;
                            break;

                        case 2:
                            // The first harmonic's current parses under the English culture and
                            // all others under the local culture.
                            if (loop2 == 0)
                            {
                                Module.SetEnglishCulture();
                            }
                            else
                            {
                                Module.SetLocalCulture();
                            } 
                            res1ValArr[index2] = Double.Parse(xmlNamedItems.GetNamedItem("Current").Value);
                            Module.RestorePreviousCulture();
                            break;
                        case 3:
                            Module.SetLocalCulture();
                            // Both ratio attributes are divided by 100, so a value of 35 is stored
                            // as 0.35.
                            res1ValArr[index2] = Double.Parse(xmlNamedItems.GetNamedItem("InI1").Value) / 100;
                            Module.RestorePreviousCulture();
                            break;
                        case 4:
                            Module.SetLocalCulture();
                            res1ValArr[index2] = Math.Round(Double.Parse(xmlNamedItems.GetNamedItem("Voltage").Value), 1);
                            Module.RestorePreviousCulture();
                            break;
                        case 5:
                            Module.SetLocalCulture();
                            res1ValArr[index2] = Double.Parse(xmlNamedItems.GetNamedItem("UnU1").Value) / 100;
                            Module.RestorePreviousCulture();
                            break;
                        case 6:
                            tmpStrArr1[index2] = xmlNamedItems.GetNamedItem("IEEECalcCurrent").Value + " % / " + xmlNamedItems.GetNamedItem("IEEELimitCurrent").Value + " %";
                            break;
                        case 7:
                            tmpStrArr1[index2] = xmlNamedItems.GetNamedItem("IEEECalcVoltage").Value + " % / " + xmlNamedItems.GetNamedItem("IEEELimitVoltage").Value + " %";
                            break;
                    }
                    index2++;
                }
            }
            // Rows 0, 1, 6 and 7 are text and print from the string buffer; rows 2 to 5 are
            // numbers and print from the double buffer with the kept count index2.
            switch (loop1)
            {
                case 0:
                case 1:
                case 6:
                case 7:
                    this.Excel.XLPrintBufferCol(tmpStrArr1, 2, 14, loop1);
                    break;
                case 2:
                case 3:
                case 4:
                case 5:
                    this.Excel.XLPrintBufferCol(res1ValArr, 2, 14, loop1, 0, index2);
                    break;
            }// switch
        }
    }

    // *** Private Helper functions..

    private bool isMetric()
    {
        // Any ParUnit value other than "1" counts as metric, so "0" and any unexpected value both
        // give true.
        UnitParam tmpPar = (config.GlobalUnit.UnitParamsCol["ParUnit"] as UnitParam);
        return !tmpPar.Value.Equals("1");
    }

    /// <summary>
    /// Appends one bare Object as a separator and then every item of src, without clearing
    /// destination. The separator fails the FloatPoint cast, so it prints as 0,0 in
    /// printGraphValues and as "0"/empty in printGraphValuesEx. Example: three points add four
    /// entries.
    /// </summary>
    private void appendPoints(ArrayList src, ArrayList destination)
    {
        Object nullPoint = new Object();
        destination.Add(nullPoint);
        foreach (Object seg in src)
        {
            destination.Add(seg);
        }
    }
}

}
