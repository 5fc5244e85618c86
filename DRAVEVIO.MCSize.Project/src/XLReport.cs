/*
 * Builds reports in Excel through COM interop by copying template sheets into one master workbook
 * and writing values at fixed anchor cells. The calls must run in order. XLStart starts Excel and
 * fills RangeMap. XLNewWorkBook opens report.xlt as the master book. XLAddReport appends numbered
 * copies of a template sheet and selects the first. The XLPrint methods then write buffers,
 * clipboard text and charts to the current sheet, xlSheet, at positions looked up as
 * RangeMap[report, section] plus offsets, while XLSetNextSheet moves currentSheet to the next
 * copy. XLPrintOut finally shows, prints or saves the master book and, except for a preview, quits
 * Excel. Several steps record failures through Module.SetLastErrorTxt instead of throwing.
 */
using System;
using System.Reflection;
using System.IO;
using System.Windows.Forms;
using DRAVEVIO.MCSize.Globals;
using Excel = Microsoft.Office.Interop.Excel;

namespace DRAVEVIO.MCSize.Project
{
	/// <summary>
	/// Row and column of a template anchor cell, both 1-based as Excel's Cells indexer expects.
	/// </summary>
	internal struct RangeType
	{
		internal int	row;
		internal int	col;
	}

	/// <summary>
	/// Report templates; the value is the first index of RangeMap.
	/// </summary>
	internal enum ReportID
	{
		PROJECT_REPORT = 0,
		LINE_TECH_REPORT = 1,
		CON_REPORT = 2,
		SEC_TECH_REPORT = 3,
		INV_TECH_REPORT = 4,
		MOT_TECH_REPORT = 5,
		DT_REPORT = 6,
		OTH_REPORT = 7,
		RED_REPORT = 8,
		MM_REPORT = 9,
		LINE_TECH_MD_REPORT = 10
	}

	public class XLReport
	{
		private Excel.Application	xlApp;
		private Excel.Workbook		xlWorkBook;
		private Excel.Workbook		xlMasterBook;
		private Excel.Worksheet		xlSheet;
		/// <summary>
		/// Anchor cells per report and section. The first index is a ReportID value and the second
		/// a section number chosen by callers. Entries that xlBindRanges never sets stay at row 0,
		/// column 0.
		/// </summary>
		private RangeType[,]		RangeMap = new RangeType[11, 22];
		/// <summary>
		/// Number of the sheet copy that xlSheet points at; it is appended to the template's prefix
		/// to form sheet names such as "T3".
		/// </summary>
		private int					currentSheet;
		/// <summary>
		/// When true, xlCopySheet writes the "[ft]"/"[HP]" unit labels into each new sheet; when
		/// false, it writes the "[m]"/"[kW]" set.
		/// </summary>
		private bool				metricImperial;
		/// <summary>
		/// An empty name makes XLPrintOut show or print the workbook; any other value is the path
		/// the workbook is saved to.
		/// </summary>
		private string				fileName;
		private bool				isNewInstance;
		private object				missing;
		private string				path;

		public XLReport()
		{
			// Type.Missing is passed for each optional COM parameter left at Excel's default.
			missing = Type.Missing;
			// Removes the assembly's file name from its full path, leaving the folder under which
			// the Reports templates are looked up.
			path = Assembly.GetExecutingAssembly().Location;
			path = path.Replace("DRAVEVIO.MCSize.Project.dll", "");
		}

		public string XLFileName
		{
			get
			{
				return fileName;
			}
			set
			{
				fileName = value;
			}
		}

		public bool NewInstance
		{
			get
			{
				return isNewInstance;
			}
			set
			{
				isNewInstance = value;
			}
		}

		public bool MetricImperial
		{
			set 
			{
				metricImperial = value;
			}
		}


		/// <summary>
		/// Creates the Excel instance if none exists, shows it minimized, checks its version and
		/// loads the cell map. It returns false, with the error text recorded, on any failure. It
		/// must run before the other XL methods, since they dereference xlApp or read RangeMap.
		/// </summary>
		public bool XLStart()
		{
			bool rc = false;
			if (xlApp == null)
			{
				xlApp = new Excel.Application();
			}
			try
			{
				xlApp.WindowState = Excel.XlWindowState.xlMinimized;
				xlApp.Visible = true;
				// Version is parsed as a number; for example, "11.0" gives 11.0 and passes, while
				// values under 8.0 reject the instance.
				if(Double.Parse(xlApp.Version) < 8.0 )
				{
					Module.SetLastErrorTxt("MCSize requires Microsoft Excel 97 or later", ErrorType.ERROR);
					xlApp = null;
					return rc;
				}
				xlBindRanges();
				// Starts with an empty clipboard; XLPrintClip also clears it after each paste.
				Clipboard.SetDataObject( new DataObject() );
				rc = true;
				return rc;
			}
			catch(Exception ex)
			{
				Module.SetLastErrorTxt( ex.Message, ErrorType.ERROR );
				return rc;
			}
		}

		/// <summary>
		/// Fills RangeMap with the fixed anchor cells of each template. Moving a cell in a .xlt
		/// file requires changing the matching entry here.
		/// </summary>
		private void xlBindRanges()
		{
			// Project report

			RangeMap[0, 0].row = 4;
			RangeMap[0, 0].col = 3;

			RangeMap[0, 1].row = 3;
			RangeMap[0, 1].col = 9;

			RangeMap[0, 5].row = 9;
			RangeMap[0, 5].col = 4;

			RangeMap[0, 2].row = 10;
			RangeMap[0, 2].col = 12;

			RangeMap[0, 3].row = 18;
			RangeMap[0, 3].col = 1;

			// Line/Section Technical report

			RangeMap[1, 0].row = 4;
			RangeMap[1, 0].col = 3;

			RangeMap[1, 1].row = 3;
			RangeMap[1, 1].col = 9;

			RangeMap[1, 3].row = 12;
			RangeMap[1, 3].col = 1;

			RangeMap[1, 4].row = 19;
			RangeMap[1, 4].col = 1;

			// Line/Section Tecnhical report MasterDrive

			RangeMap[10, 0].row = 4;
			RangeMap[10, 0].col = 3;

			RangeMap[10, 1].row = 3;
			RangeMap[10, 1].col = 9;

			RangeMap[10, 3].row = 12;
			RangeMap[10, 3].col = 1;

			RangeMap[10, 4].row = 21;
			RangeMap[10, 4].col = 1;

			// Motor Technical report

			RangeMap[5, 0].row = 4;
			RangeMap[5, 0].col = 2;
			
			RangeMap[5, 1].row = 3;
			RangeMap[5, 1].col = 5;
			
			RangeMap[5, 5].row = 6;
			RangeMap[5, 5].col = 1;

			RangeMap[5, 7].row = 7;
			RangeMap[5, 7].col = 5;
			
			RangeMap[5, 11].row = 24;
			RangeMap[5, 11].col = 1;
			
			RangeMap[5, 12].row = 24;
			RangeMap[5, 12].col = 2;

			RangeMap[5, 8].row = 24;
			RangeMap[5, 8].col = 5;

			RangeMap[5, 15].row = 36;
			RangeMap[5, 15].col = 1;

			RangeMap[5, 14].row = 4;
			RangeMap[5, 14].col = 9;

			RangeMap[5, 16].row = 3;
			RangeMap[5, 16].col = 9;

			RangeMap[5, 17].row = 33;
			RangeMap[5, 17].col = 4;

			RangeMap[5, 3].row = 30;
			RangeMap[5, 3].col = 1;

			// Drive Technical report

			RangeMap[3, 0].row = 4;
			RangeMap[3, 0].col = 2;
			
			RangeMap[3, 1].row = 4;
			RangeMap[3, 1].col = 5;
			
			RangeMap[3, 5].row = 6;
			RangeMap[3, 5].col = 1;

			RangeMap[3, 7].row = 6;
			RangeMap[3, 7].col = 5;
			
			RangeMap[3, 8].row = 22;
			RangeMap[3, 8].col = 5;

			RangeMap[3, 14].row = 4;
			RangeMap[3, 14].col = 9;

			RangeMap[3, 16].row = 3;
			RangeMap[3, 16].col = 9;

			RangeMap[3, 15].row = 37;
			RangeMap[3, 15].col = 1;

			RangeMap[3, 11].row = 22;
			RangeMap[3, 11].col = 1;
			
			RangeMap[3, 12].row = 22;
			RangeMap[3, 12].col = 2;
			
			RangeMap[3, 17].row = 33;
			RangeMap[3, 17].col = 4;
			
			RangeMap[3, 18].row = 29;
			RangeMap[3, 18].col = 1;
			
			RangeMap[3, 19].row = 26;
			RangeMap[3, 19].col = 3;

			RangeMap[3, 21].row = 3;
			RangeMap[3, 21].col = 1;

			// Drive & Motor Components

			RangeMap[4, 0].row = 4;
			RangeMap[4, 0].col = 2;
			
			RangeMap[4, 1].row = 4;
			RangeMap[4, 1].col = 5;
			
			RangeMap[4, 5].row = 6;
			RangeMap[4, 5].col = 1;

			RangeMap[4, 7].row = 6;
			RangeMap[4, 7].col = 5;
			
			RangeMap[4, 8].row = 26;
			RangeMap[4, 8].col = 5;

			RangeMap[4, 14].row = 4;
			RangeMap[4, 14].col = 9;

			RangeMap[4, 16].row = 3;
			RangeMap[4, 16].col = 9;

			RangeMap[4, 15].row = 37;
			RangeMap[4, 15].col = 1;

			RangeMap[4, 11].row = 26;
			RangeMap[4, 11].col = 1;

			RangeMap[4, 12].row = 26;
			RangeMap[4, 12].col = 2;

			RangeMap[4, 17].row = 33;
			RangeMap[4, 17].col = 4;

			RangeMap[4, 18].row = 29;
			RangeMap[4, 18].col = 1;

			RangeMap[4, 19].row = 26;
			RangeMap[4, 19].col = 3;

			RangeMap[4, 21].row = 3;
			RangeMap[4, 21].col = 1;

			// This entry belongs to OTH_REPORT (index 7) and is its only anchor.
			RangeMap[7, 5].row = 7;
			RangeMap[7, 5].col = 1;

			// Conveyor Spread Sheet

			RangeMap[2, 0].row = 4;
			RangeMap[2, 0].col = 1;

			RangeMap[2, 1].row = 4;
			RangeMap[2, 1].col = 5;

			RangeMap[2, 5].row = 7;
			RangeMap[2, 5].col = 1;

			RangeMap[2, 6].row = 7;
			RangeMap[2, 6].col = 5;

			RangeMap[2, 8].row = 19;
			RangeMap[2, 8].col = 1;

			RangeMap[2, 9].row = 19;
			RangeMap[2, 9].col = 5;

			RangeMap[2, 10].row = 19;
			RangeMap[2, 10].col = 7;

			RangeMap[2, 14].row = 25;
			RangeMap[2, 14].col = 1;

			RangeMap[2, 20].row = 6;
			RangeMap[2, 20].col = 7;

			// Invertor Report

			RangeMap[6, 0].row = 4;
			RangeMap[6, 0].col = 2;

			RangeMap[6, 5].row = 7;
			RangeMap[6, 5].col = 1;

			RangeMap[6, 8].row = 8;
			RangeMap[6, 8].col = 1;

			RangeMap[6, 14].row = 8;
			RangeMap[6, 14].col = 9;

			// Motion Report
			RangeMap[8, 0].row = 4;
			RangeMap[8, 0].col = 2;

			RangeMap[8, 5].row = 6;
			RangeMap[8, 5].col = 1;

			RangeMap[8, 8].row = 6;
			RangeMap[8, 8].col = 6;

			RangeMap[8, 3].row = 17;
			RangeMap[8, 3].col = 1;

			RangeMap[8, 9].row = 17;
			RangeMap[8, 9].col = 6;

			RangeMap[8, 4].row = 28;
			RangeMap[8, 4].col = 1;

			RangeMap[8, 10].row = 28;
			RangeMap[8, 10].col = 6;

			RangeMap[8, 20].row = 39;
			RangeMap[8, 20].col = 6;

			RangeMap[8, 14].row = 4;
			RangeMap[8, 14].col = 10;
		

			//Motion Mechanics Analysis
			RangeMap[9, 0].row = 4;
			RangeMap[9, 0].col = 2;

			RangeMap[9, 5].row = 6;
			RangeMap[9, 5].col = 1;


			RangeMap[9, 7].row = 6;
			RangeMap[9, 7].col = 6;

			RangeMap[9, 11].row = 14;
			RangeMap[9, 11].col = 1;

			RangeMap[9, 8].row = 14;
			RangeMap[9, 8].col = 6;

			RangeMap[9, 17].row = 18;
			RangeMap[9, 17].col = 6;

			RangeMap[9, 14].row = 4;
			RangeMap[9, 14].col = 9;
		}


		/// <summary>
		/// Opens report.xlt from the Reports folder and keeps it as xlMasterBook, the workbook
		/// every report sheet is copied into. If the open fails, it records a warning and returns
		/// false.
		/// </summary>
		public bool XLNewWorkBook()
		{
			bool rc = false;
			try
			{
				xlApp.Workbooks.Open ( path + "\\Reports\\report.xlt",  
					missing, //UpdateLinks, 
					missing, // ReadOnly, 
					missing, // Format, 
					missing, // Password, 
					missing, // WriteResPassword, 
					missing, // IgnoreReadOnlyRecommended, 
					missing, // Origin, 
					missing, // Delimiter, 
					missing, // Editable, 
					missing, // Notify, 
					missing, // Converter, 
					missing); // AddToMru);
				// Open makes the new book active, so ActiveWorkbook is the one just opened.
				xlMasterBook = xlApp.ActiveWorkbook;
				rc = true;
				return rc;
			}
			catch(Exception ex)
			{
				Module.SetLastErrorTxt(ex.Message, ErrorType.WARNING);
				rc = false;
			}
			return rc;
		}
		
		/// <summary>
		/// Appends pageCount copies of the template's sheet to the master book, numbered from
		/// startSheet, then makes the first copy current. Example: LINE_TECH_REPORT with pageCount
		/// 2 and startSheet 1 adds T1 and T2 and selects T1.
		/// </summary>
		public void XLAddReport(int tmpReport, int pageCount, ProductType prodType, int startSheet)
		{
			string	fileName	= string.Empty;
			string	sheetPrefix = string.Empty;

			// A zero or negative page count adds nothing and leaves xlSheet and currentSheet
			// unchanged.
			if(pageCount < 1)
			{
				return;
			}
			currentSheet = startSheet;

			xlGetTemplateName(tmpReport, ref fileName, ref	sheetPrefix, prodType);

			xlCopySheet(fileName, sheetPrefix , pageCount, currentSheet);
			// xlCopySheet's error path closes Excel and nulls the master book, so the sheet lookup
			// is skipped in that case.
			if (xlMasterBook == null)
			{
				return;
			}

			xlSheet = xlMasterBook.Sheets[sheetPrefix + currentSheet.ToString()] as Excel.Worksheet;
			xlSheet.Activate();
		}
		/// <summary>
		/// Maps a ReportID to its template file and sheet name prefix; an id not listed leaves both
		/// ref arguments as passed.
		/// </summary>
		private void xlGetTemplateName(int tmpReport, ref string templateName, ref string sheetPrefix, ProductType prodType)
		{
			switch(tmpReport)
			{
				case (int) ReportID.PROJECT_REPORT:
					templateName	= "project.xlt";
					sheetPrefix		= "P";
					break;
				case (int) ReportID.LINE_TECH_REPORT:
					// For other product types, templateName is left unchanged and only the prefix
					// is set.
					if (prodType == ProductType.PRODUCT_CM  || prodType == ProductType.PRODUCT_MD)
					{
						templateName = "projtec.xlt";
					}
					sheetPrefix		= "T";
					break;
				case (int) ReportID.LINE_TECH_MD_REPORT:
					if (prodType == ProductType.PRODUCT_MD)
					{
						templateName = "projtecmd.xlt";
					}
					sheetPrefix		= "T";
					break;
				case (int) ReportID.SEC_TECH_REPORT:
					templateName	= "lineconvtec.xlt";
					sheetPrefix		= "SU";
					break;
				case (int) ReportID.INV_TECH_REPORT:
					templateName	= "invtec.xlt";
					sheetPrefix		= "IN";
					break;
				case (int) ReportID.MOT_TECH_REPORT:
					templateName	= "mottec.xlt";
					sheetPrefix		= "MO";
					break;
				case (int) ReportID.CON_REPORT:
					templateName	= "network.xlt";
					sheetPrefix		= "NW";
					break;
				case (int) ReportID.DT_REPORT:
					templateName	= "dcycle.xlt";
					sheetPrefix		= "DC";
					break;
				case (int) ReportID.OTH_REPORT:
					templateName	= "other.xlt";
					sheetPrefix		= "Other";
					break;
				case (int) ReportID.RED_REPORT:
					templateName	= "Reduction.xlt";
					sheetPrefix		= "RN";
					break;
				case (int) ReportID.MM_REPORT:
					templateName	= "MotionMechanics.xlt";
					sheetPrefix		= "MN";
					break;
			}
		}

		/// <summary>
		/// Opens the template, copies its first sheet after the last sheet of the master book as
		/// many times as copies asks, then closes the template without saving. Any exception
		/// records a warning and shuts Excel down through quitExcel.
		/// </summary>
		private void xlCopySheet(string fileName, string newName, int copies, int currentsheet)
		{
			string[]	tStr = new string[4];
			int			i;

			try
			{
				xlApp.Workbooks.Open(path + "\\Reports\\" + fileName,  
					missing, //UpdateLinks, 
					missing, // ReadOnly, 
					missing, // Format, 
					missing, // Password, 
					missing, // WriteResPassword, 
					missing, // IgnoreReadOnlyRecommended, 
					missing, // Origin, 
					missing, // Delimiter, 
					missing, // Editable, 
					missing, // Notify, 
					missing, // Converter, 
					missing); // AddToMru);
				xlWorkBook = xlApp.ActiveWorkbook;

				// Each copy is named newName plus a running number; with currentsheet 3 and copies
				// 2, the sheets become "MO3" and "MO4" for prefix "MO".
				for(i=1;i<=copies;i++)
				{
					(xlWorkBook.Sheets[1] as Excel.Worksheet).Copy(missing, 
						xlMasterBook.Sheets[xlMasterBook.Sheets.Count]);
					
					// Copying a sheet activates the new copy, so ActiveSheet is the sheet just
					// added.
					xlSheet	= xlMasterBook.ActiveSheet as Excel.Worksheet;
					xlSheet.Name = newName + (currentsheet - 1 + i).ToString();
					if(metricImperial)
					{
						tStr[0]	= "[ft]";
						tStr[1]	= "[HP]";
						tStr[2]	= "[F]";
						tStr[3]	= "[lb-ft]";
					}
					else
					{
						tStr[0]	= "[m]";
						tStr[1]	= "[kW]";
						tStr[2]	= "[C]";
						tStr[3]	= "[N]";
					}
					try
					{
						// The UNITS named range receives the four labels. If a template lacks it,
						// only a warning is logged and the loop continues.
						Excel.Range srange	= xlSheet.get_Range("UNITS", missing);

						srange.Value2	= tStr;
					}
					catch
					{
						Module.SetLastErrorTxt("Exception in assinging units array", ErrorType.WARNING);
					}

					object cobjs = xlSheet.ChartObjects(missing);
					Excel.ChartObjects cos = cobjs as Excel.ChartObjects;
					// In every copied sheet except those from network.xlt, the first chart is
					// bound to the copy's own range named DefPlotRange.
					if (cos.Count > 0 &&( fileName.ToLower() != "network.xlt"))
					{
						Excel.ChartObject	chartobject	= xlSheet.ChartObjects(1) as Excel.ChartObject;
						chartobject.Chart.ChartWizard(xlSheet.get_Range("DefPlotRange", missing),  missing,  missing,  
							2, 1, 1, missing, missing, missing, missing, missing);
					}
				} 
				// Marking the template as saved lets Close proceed without a save prompt.
				xlWorkBook.Saved	= true ;
				xlWorkBook.Close(missing, missing, missing);
				xlWorkBook = null;
			}
			catch(Exception ex)
			{
				Module.SetLastErrorTxt(ex.Message, ErrorType.WARNING);
				quitExcel();
			}
		}
		
		/// <summary>
		/// Writes bufData across one row, starting at the section anchor and rowNo rows below it.
		/// Example: PROJECT_REPORT section 3 anchors at (18, 1), so rowNo 2 writes A20, B20 and
		/// onward. insertRow then inserts a blank block at row 21, pushing the cells below down by
		/// one.
		/// </summary>
		public void XLPrintBufferRow(string[] bufData, int tmpReport, int section, int rowNo, bool insertRow)
		{
			int	row = RangeMap[tmpReport, section].row + rowNo;
			int col = RangeMap[tmpReport, section].col;

			for( int i = 0; i < bufData.GetLength(0); i++)
			{
				(xlSheet.Cells[row, col + i] as Excel.Range).Value2 = bufData[i];
			}

			if(insertRow)
			{
				xlInsertRows(row + 1, 30 ,1);
			}
		}
		
		/// <summary>
		/// Inserts numrows rows of columns + 1 cells starting at startrow and shifts the cells
		/// below down; only that block moves, not whole rows. Example: startrow 21, columns 30 and
		/// numrows 1 cover A21:AE21.
		/// </summary>
		public void xlInsertRows (int startrow, int columns, int numrows)
		{
			Excel.Range c1, c2, srange; 

			c1 = xlSheet.Cells[startrow,1] as Excel.Range;
			c2 = xlSheet.Cells[startrow + numrows - 1,columns + 1] as Excel.Range;
			srange = xlSheet.get_Range(c1, c2);

			srange.Insert(Excel.XlInsertShiftDirection.xlShiftDown);
		}

		/// <summary>
		/// Deletes the same block shape as xlInsertRows; with the shift argument missing, Excel
		/// picks the direction from the range's shape.
		/// </summary>
		public void xlDeleteRows (int startrow, int columns, int numrows)
		{
			Excel.Range c1,c2, srange; 
			c1 = xlSheet.Cells[startrow,1] as Excel.Range;
			c2 = xlSheet.Cells[startrow + numrows - 1,columns + 1] as Excel.Range;
			srange = xlSheet.get_Range(c1,c2);
			
			srange.Delete(System.Reflection.Missing.Value);
		}

		public bool XLPrintOut(bool isPreview)
		{
			bool rc;

			try
			{
				if(xlMasterBook.Sheets.Count > 1)
				{
					// Only a first sheet still named "Sheet1" is hidden, and only when other
					// sheets exist, because a workbook needs at least one visible sheet.
					if((xlMasterBook.Sheets[1] as Excel.Worksheet).Name.Equals("Sheet1"))
					{
						(xlMasterBook.Sheets["Sheet1"] as Excel.Worksheet).Visible = Excel.XlSheetVisibility.xlSheetHidden;
					}
				}
				// rename sheets for motor components and motion related components
				foreach(object item in xlMasterBook.Sheets)
				{
					xlSheet = item as Excel.Worksheet;
					string t_prefix = xlSheet.Name.Substring(0,1);
					if (t_prefix.Equals("M") || t_prefix.Equals("I"))
					{

						Excel.Range	srange = xlSheet.Cells[RangeMap[5,5].row, 3] as Excel.Range;
						string sheetname = string.Empty;
						if (srange != null && srange.Value2 != null)
						{
							sheetname	= srange.Value2.ToString();
						}
						// If Excel refuses a rename, for example because of a duplicate name, the
						// error is ignored and the sheet keeps its numbered name.
						try
						{
							// Empty cells and the listed placeholders keep the numbered name; for
							// example, sheet "MO3" holding "[motor A]" becomes "M-motor A".
							if (!sheetname.Equals("") && !sheetname.Equals("[undefined]") && !sheetname.Equals("[motor]") && !sheetname.Equals("[drive]"))
							{
								xlSheet.Name = t_prefix + "-"+replaceBracket(sheetname);
							}
						}
						catch
						{

						}
					}
				}

				// An empty file name means the output goes to the screen or printer rather than to
				// a file.
				if(fileName.Equals(""))
				{
					if(!xlApp.Visible)
					{
						xlApp.Visible	= true;
					}

					if(isPreview)
					{
						((Excel.Worksheet)xlMasterBook.Sheets[1]).Activate();
						xlApp.WindowState = Excel.XlWindowState.xlMaximized;
					}
					else
					{
						((Excel.Worksheet)xlMasterBook.Sheets[1]).Activate();
						xlMasterBook.PrintOut( 1,
							missing, //Object From,
							missing, //Object To,
							missing, //Object Copies,
							missing, //Object Preview,
							missing, //Object ActivePrinter,
							missing, //Object PrintToFile,
							missing); //Object Collate);
					}
					
					// Flagged as saved so that closing the workbook later raises no save prompt.
					xlMasterBook.Saved	= true;
				}
				else
				{
					// An existing file is deleted first, so SaveAs writes a new file instead of
					// stopping at an overwrite question.
					if(File.Exists(fileName))
					{
						File.Delete(fileName);
					}

					((Excel.Worksheet)xlMasterBook.Sheets[1]).Activate();
					xlMasterBook.SaveAs( fileName, 
						missing, 
						missing, 
						missing, 
						missing, 
						missing, 
						Excel.XlSaveAsAccessMode.xlNoChange, 
						missing,
						missing, 
						missing,
						missing);
				}

				// A preview keeps Excel and the workbook open for the user; every other path
				// releases them and nulls the fields.
				if(isPreview && fileName.Equals(""))
				{
					xlApp.ScreenUpdating	= true;
				}
				else
				{
					xlMasterBook.Close(missing, missing, missing);
					xlMasterBook = null;
					xlSheet = null;
					xlApp.Application.Quit();
					xlApp = null;
				}

				rc = true;
			}
			catch
			{
				rc = false;
			}
			return rc;
		}

		/// <summary>
		/// Writes bufData down one column from the anchor, shifted colOffset columns right. Null
		/// entries are skipped, so the template's content in those cells stays.
		/// </summary>
		public void XLPrintBufferCol(string[] bufData, int report, int section, int colOffset)
		{
			int	row = RangeMap[report, section].row;
			int col = RangeMap[report, section].col + colOffset;

			for( int i = 0; i < bufData.GetLength(0); i++)
			{
				if(bufData[i] != null)
				{
					(xlSheet.Cells[row + i, col] as Excel.Range).Value2 = bufData[i];
				}
			}
		}
		/// <summary>
		/// Numeric variant that starts rowOffset rows below the anchor; the parameter is then
		/// reused as the loop index. Example: anchor (24, 5) with colOffset 1 and rowOffset 2
		/// writes bufData[0] to F26 and bufData[1] to F27.
		/// </summary>
		public void XLPrintBufferCol(double[] bufData, int report, int section, int colOffset, int rowOffset)
		{
			int	row = RangeMap[report, section].row + rowOffset;
			int col = RangeMap[report, section].col + colOffset;
			rowOffset = 0;
			for(; rowOffset < bufData.GetLength(0); rowOffset++)
			{
				(xlSheet.Cells[row + rowOffset, col] as Excel.Range).Value2 = bufData[rowOffset];
			}
		}

		/// <summary>
		/// Like the overload above, but writes at most maxRows values even when bufData is longer.
		/// </summary>
		public void XLPrintBufferCol(double[] bufData, int report, int section, int colOffset, int rowOffset, int maxRows)
		{
			int	row = RangeMap[report, section].row + rowOffset;
			int col = RangeMap[report, section].col + colOffset;
			rowOffset = 0;
			for(; rowOffset < bufData.GetLength(0) && rowOffset < maxRows; rowOffset++)
			{
				(xlSheet.Cells[row + rowOffset, col] as Excel.Range).Value2 = bufData[rowOffset];
			}
		}
		/// <summary>
		/// String variant with a row offset; null entries leave their cells untouched.
		/// </summary>
		public void XLPrintBufferCol(string[] bufData, int report, int section, int colOffset, int rowOffset)
		{
			int	row = RangeMap[report, section].row + rowOffset;
			int col = RangeMap[report, section].col + colOffset;
			rowOffset = 0;
			for(; rowOffset < bufData.GetLength(0); rowOffset++)
			{
				if(bufData[rowOffset] != null)
				{
					(xlSheet.Cells[row + rowOffset, col] as Excel.Range).Value2 = bufData[rowOffset];
				}
			}
		}

		/// <summary>
		/// Builds the chart through the six-argument overload, then gives its second series a
		/// medium line without markers and titles the secondary value axis. It needs a chart with
		/// at least two series and a secondary axis; otherwise a warning is recorded.
		/// </summary>
		public void XLPrintChart(int reportNo, int section, int sets, int points, string valueTitle, string catTitle, string secYAxisTitle)
		{
			XLPrintChart(reportNo, section, sets, points, valueTitle,catTitle);

			try
			{
				Excel.ChartObject	chartobject	= xlSheet.ChartObjects(1) as Excel.ChartObject;
				Excel.Series		myseries = chartobject.Chart.SeriesCollection(2) as Excel.Series;
				
				myseries.Border.Weight			= Excel.XlBorderWeight.xlMedium;
				myseries.Border.ColorIndex		= 10;
				myseries.MarkerStyle	= Excel.XlMarkerStyle.xlMarkerStyleNone;
				
				Excel.Axis	axis			= chartobject.Chart.Axes(Excel.XlAxisType.xlValue, 
					Excel.XlAxisGroup.xlSecondary) as Excel.Axis;
				
				axis.HasTitle						= true;
				axis.AxisTitle.Caption				= secYAxisTitle;
			}
			catch(Exception ex)
			{
				Module.SetLastErrorTxt(ex.Message, ErrorType.WARNING);
			}
		}

		/// <summary>
		/// Binds the sheet's first chart to a block that starts one row above the anchor, with that
		/// row used as series labels and the anchor column as categories. Example: anchor (17, 1)
		/// with sets 2 and points 10 gives rows 16 to 26 and columns 1 to 3.
		/// </summary>
		public void XLPrintChart(int reportNo, int section, int sets, int points, string valueTitle, string catTitle)
		{
			int row = RangeMap[reportNo, section].row - 1;
			int	col = RangeMap[reportNo, section].col;

			try
			{
				Excel.ChartObject chartobject = xlSheet.ChartObjects(1) as Excel.ChartObject;
				chartobject.Chart.ChartWizard(xlSheet.get_Range(xlSheet.Cells[row, col], xlSheet.Cells[row + points, col + sets]),   
					missing,  
					missing,  
					2, 1, 1, 
					missing, missing, catTitle, valueTitle, missing);

				// Empty cells leave gaps in the plot instead of being drawn, and hidden cells are
				// still plotted.
				chartobject.Chart.DisplayBlanksAs	= Excel.XlDisplayBlanksAs.xlNotPlotted;
				chartobject.Chart.PlotVisibleOnly	= false;	
			}
			catch(Exception ex)
			{
				Module.SetLastErrorTxt(ex.Message, ErrorType.WARNING);
			}
		}
	
		/// <summary>
		/// Assumes the master workbook is open; the template book is closed only if it is still open.
		/// </summary>
		private void quitExcel()
		{
			if (xlApp == null)
				return;
			if (xlWorkBook != null)
			{
				xlWorkBook.Saved	= true;
				xlWorkBook.Close(missing, missing, missing);
				xlWorkBook = null;
			}
			xlMasterBook.Close(missing, missing, missing);
			xlMasterBook = null;
			xlSheet = null;
			xlApp.Application.Quit();
			xlApp = null;
		}

		/// <summary>
		/// Moves xlSheet to the next numbered copy of the template, for example from "T1" to "T2".
		/// It returns false if no sheet has that name, though currentSheet has already been
		/// incremented.
		/// </summary>
		public bool XLSetNextSheet(int reportNo, ProductType ProdType)
		{
			bool		rc = true;
			string		fileName	= string.Empty;
			string		sheetPrefix = string.Empty;

			currentSheet++;

			xlGetTemplateName(reportNo, ref fileName, ref	sheetPrefix, ProdType);

			try
			{
				xlSheet = xlMasterBook.Sheets[sheetPrefix + currentSheet] as Excel.Worksheet;
			}
			catch
			{
				rc = false;
			}
			return rc;
		}

		/// <summary>
		/// Marks every open workbook as saved so that Quit closes Excel without prompts; the fields
		/// keep their references.
		/// </summary>
		public void XlQuit()
		{
			if (xlApp == null)
				return;
			for(int i = 1; i <= xlApp.Workbooks.Count; i++)
			{
				(xlApp.Workbooks[i] as Excel.Workbook).Saved = true;
			}
			// xlMasterBook is dereferenced here, so the master workbook must still be open when
			// this runs.
			xlMasterBook.Saved = true;
			xlApp.Quit();
		}

		/// <summary>
		/// Pastes clipText through the clipboard at the anchor plus colOffset, then empties the
		/// clipboard in every case, including for empty text. Errors are recorded as warnings.
		/// </summary>
		public void XLPrintClip(string clipText, int reportNo, int section, int colOffset)
		{
			try
			{
				int	row = RangeMap[reportNo, section].row;
				int	col = RangeMap[reportNo, section].col + colOffset;

				if(clipText != "")
				{
					// Copy to clipboard
					Clipboard.SetDataObject(clipText);
					// Select destination in spreadsheet
					xlSheet.Paste(xlSheet.Cells[row, col], missing);
				}
				Clipboard.SetDataObject(new DataObject());
			}
			catch(Exception ex)
			{
				Module.SetLastErrorTxt(ex.Message, ErrorType.WARNING);
			}
		}
		
		/// <summary>
		/// Removes square brackets for use in sheet names; for example, "[motor A]" becomes "motor
		/// A".
		/// </summary>
		private string replaceBracket(string source)
		{
			return source.Replace("[", "").Replace("]","");
		}

		/// <summary>
		/// Sets bold on an absolute cell of the current sheet rather than a RangeMap position; it
		/// does nothing before a sheet is selected.
		/// </summary>
		public void ChangeExcelFontStyle(int row, int col, bool isBold)
		{
			if(xlSheet != null)
			{
				(xlSheet.Cells[row, col] as Excel.Range).Font.Bold = isBold;
			}
		}
    }
}
