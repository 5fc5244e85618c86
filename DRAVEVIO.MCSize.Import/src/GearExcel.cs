using System;
using System.Data;
using System.Data.OleDb;
using System.Collections;
using DRAVEVIO.MCSize.Globals;
using Excel = Microsoft.Office.Interop.Excel;

namespace DRAVEVIO.MCSize.Import
{
	/// <summary>
	/// Gear excel class is the data access class which access the 
	/// excel reader.
	/// </summary>
	internal class GearExcel
	{
		#region private data
		/// <summary>
		/// One hidden Excel instance per read, used only to check the header cells of the
		/// template and quit once they are checked.
		/// </summary>
		private Excel.Application excelApp;
		private Excel.Workbook workBoox;
		private Excel.Sheets sheet;
		private Excel.Worksheet workSheet;
		private int noOfGearSheetColumns;
		private Hashtable colSheets;
		
		private OleDbConnection connection;
		private string connectionString;
		#endregion
			
		#region constructor/destructor
		/// <summary>
		/// App opens excel application in invisible mode
		/// </summary>
		public GearExcel()
		{
			excelApp = new Excel.ApplicationClass();
			excelApp.Visible = false;
		}
		#endregion
		#region public methods
		/// <summary>
		/// This method reads the contents of user input excel file,
		/// validates the template and reads the gear values from the excel file.
		/// </summary>
		/// <param name="pathFileName">Excel user input file name</param>
		/// <param name="userGears">User Gear values to validate the template</param>
		public ReturnType ReadUserGearData(string pathFileName,UserGears userGears)
		{
			#region local data
			ReturnType retVal;
			#endregion
			
			#region implementation
			try
			{
				retVal		=	OpenExcelFile(pathFileName);
				if(retVal	!=	ReturnType.SUCCESS)
					return ReturnType.FAIL;
			
				// Headers are checked through Excel before the data is read through OLE DB, so a sheet
				// with the wrong template is never loaded.
				retVal		=	ValidateExcelSheet(userGears);
				if(retVal	!=	ReturnType.SUCCESS)
					return ReturnType.FAIL;
			}
			finally
			{
				ReleaseExcel();
			}

			// A new table set on each read, so an earlier import is not mixed with this one.
			colSheets	=	new Hashtable();
			openConnection(pathFileName);
			// The sheet name here must match the name used by GetFieldNames and by the caller of
			// GetUserGearValues.
			DataTable dataTable = readTable("PlanetaryGearheads");
			colSheets.Add("PlanetaryGearheads" ,dataTable);

			closeConnection();

			return ReturnType.SUCCESS;
			#endregion
		}
			
		/// <summary>
		/// Get the gear values from user input excel files
		/// </summary>
		/// <param name="sheetName">Excel Sheet name</param>
		/// <returns>Gear all values</returns>	
		public DataTable GetUserGearValues(string sheetName)
		{
			#region local data
			#endregion
			
			#region implementation
			// Throws if ReadUserGearData has not succeeded, since colSheets is only created there.
			if(colSheets.Count == 0)
				return null;
			else
				return (DataTable)colSheets[sheetName];
			#endregion
		}
		#endregion

		#region private methods
		#region excel methods
		/// <summary>
		/// Open excel file
		/// </summary>
		/// <param name="filename">Excel file name</param>
		/// <returns></returns>
		private ReturnType OpenExcelFile(string filename)
		{
			#region implementation
			// Opened read-only; the workbook is never written by this class.
			workBoox	=	excelApp.Workbooks.Open(filename,0,true,5,"","",true,Excel.XlPlatform.xlWindows,"",true,false,0,true);
			if(workBoox == null)
				return ReturnType.FAIL;
			else
				return ReturnType.SUCCESS;
			#endregion
		}
		
		/// <summary>
		/// Close the workbook and quit the hidden Excel instance.
		/// </summary>
		private void ReleaseExcel()
		{
			workSheet = null;
			sheet = null;
			if(workBoox != null)
			{
				workBoox.Close(false, Type.Missing, Type.Missing);
				workBoox = null;
			}
			if(excelApp != null)
			{
				excelApp.Quit();
				excelApp = null;
			}
		}

		/// <summary>
		/// Prepare the column sheet and row count for the sheets.
		/// Compare the 1st column values with DB values.
		/// </summary>
		/// <returns></returns>
		private ReturnType ValidateExcelSheet(UserGears userGears)
		{
			#region local data
			Hashtable names;
			Excel.Range range;
			#endregion
			
			#region implementation
			sheet		=	workBoox.Worksheets;
			
			// Check the template of the gears
			try
			{
				// get_Item throws rather than returning null when the sheet is missing, so the
				// exception is the missing-template signal.
				workSheet		=	(Excel.Worksheet)sheet.get_Item("PlanetaryGearheads");
			}
			catch
			{
				return ReturnType.FAIL;
			}
			
			names			=	userGears.GetFieldNames("PlanetaryGearheads");
			
			// UserGears only knows the PlanetaryGearheads sheet; any other name gives null.
			if(names == null)
				return ReturnType.FAIL;

			noOfGearSheetColumns		=	names.Count;
			foreach(object name in names.Keys)
			{
				// Each key is a header cell address such as "A1", and its value is the exact text
				// that cell must hold; the comparison is case-sensitive.
				range	=	workSheet.get_Range(name.ToString(),name.ToString());
				if(range.Value2 == null)
					return ReturnType.FAIL;
				if(range.Value2.ToString() != names[name].ToString())
					return ReturnType.FAIL;
			}
			
			return ReturnType.SUCCESS;
			#endregion
		}
		#endregion
		
		#region database methods
		/// <summary>
		/// Open the connection with the excel file
		/// </summary>
		private void openConnection(string pathFileName)
		{
			#region implementation		
			// HDR=Yes makes row 1 the column names, so the validated headers become the DataTable
			// columns; Convert.ToChar(34) quotes the Extended Properties value.
			connectionString	=	"Provider=Microsoft.Jet.OLEDB.4.0;Data Source="+pathFileName
									+";;Extended Properties="+Convert.ToChar(34)
									+"Excel 8.0;HDR=Yes"+Convert.ToChar(34);
			
			connection			=	new OleDbConnection(connectionString);
			connection.Open();
			#endregion
		}

		/// <summary>
		/// Read the given excel sheet into a data table
		/// </summary>
		private DataTable readTable(string sheetName)
		{
			#region local data
			string strQuery;
			#endregion
			
			#region implementation
			// Returns null when the connection is not open, so callers get no table for that
			// sheet.
			if(connection.State == ConnectionState.Open)
			{
				// The "$" suffix addresses a whole worksheet through the Jet Excel driver.
				strQuery					=	"SELECT * FROM [" + sheetName + "$]";
				OleDbDataAdapter adapter	=	new OleDbDataAdapter(strQuery,connection);
				DataTable table				=	new DataTable("sheetName");
				
				// FillSchema first so column types and keys come from the source before the rows
				// are loaded.
				adapter.FillSchema(table,SchemaType.Source);
				adapter.Fill(table);
			
				return table;
			}
			else
				return null;
			#endregion
		}
		/// <summary>
		/// Close the excel file connection
		/// </summary>
		private void closeConnection()
		{
			#region implementation
			connection.Close();
			#endregion
		}
	
		#endregion
		#endregion
	}
}
