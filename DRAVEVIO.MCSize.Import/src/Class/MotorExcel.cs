using System;
using System.Data;
using System.Data.OleDb;
using System.Collections;
using DRAVEVIO.MCSize.Globals;
using Excel = Microsoft.Office.Interop.Excel;

namespace DRAVEVIO.MCSize.Import.Class
{
	/// <summary>
	/// Motor excel class is the data access class which access the 
	/// excel reader.
	/// </summary>
	public class MotorExcel
	{
		#region private data
		private Excel.Application excelApp;
		private Excel.Workbook workBoox;
		private Excel.Sheets sheet;
		private Excel.Worksheet workSheet;
		private int noOfMotorSheetColumns;
		private int noOfLoadabilitySheetColumns;
		private Hashtable colSheets;
		
		private OleDbConnection connection;
		private string connectionString;
		#endregion
			
		#region constructor/destructor
		/// <summary>
		/// App opens excel application in invisible mode
		/// </summary>
		public MotorExcel()
		{
			excelApp = new Excel.ApplicationClass();
			excelApp.Visible = false;
		}
		#endregion
		#region public methods
		/// <summary>
		/// This method reads the contents of user input excel file,
		/// validates the template and reads the motor values from the excel file.
		/// </summary>
		/// <param name="pathFileName">Excel user input file name</param>
		/// <param name="userMotors">User Motor values to validate the template</param>
		public ReturnType ReadUserMotorData(string pathFileName,UserMotors userMotors)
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
			
				retVal		=	ValidateExcelSheet(userMotors);
				if(retVal	!=	ReturnType.SUCCESS)
					return ReturnType.FAIL;
			}
			finally
			{
				if(workBoox != null)
					workBoox.Close(false,Type.Missing,Type.Missing);
				excelApp.Quit();
			}

			colSheets	=	new Hashtable();
			openConnection(pathFileName);
			DataTable dataTable = readTable("Motors");
			colSheets.Add("Motors" ,dataTable);

			// Only induction motors have a second sheet of loadability curves, stored under the
			// key "LoadabilityCurve", not the sheet name.
			if(userMotors.GetMotorType() == MotorType.INDUCTION_MOTOR)
			{
				dataTable	=	readTable("Own loadability curves");
				colSheets.Add("LoadabilityCurve",dataTable);
			}
			
			closeConnection();

			return ReturnType.SUCCESS;
			#endregion
		}

		/// <summary>
		/// Get the motors values from user input excel files
		/// </summary>
		/// <param name="sheetName">Excel Sheet name</param>
		/// <returns>motors all values</returns>	
		public DataTable GetUserMotorValues(string sheetName)
		{
			#region local data
			#endregion
			
			#region implementation
			// Throws if ReadUserMotorData has not succeeded, since colSheets is only created
			// there; an unread key gives null.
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
			// Opened read-only; the workbook is only used for header checks.
			workBoox	=	excelApp.Workbooks.Open(filename,0,true,5,"","",true,Excel.XlPlatform.xlWindows,"",true,false,0,true);
			if(workBoox == null)
				return ReturnType.FAIL;
			else
				return ReturnType.SUCCESS;
			#endregion
		}
		
		/// <summary>
		/// Prepare the column sheet and row count for the sheets.
		/// Compare the 1st column values with DB values.
		/// </summary>
		/// <returns></returns>
		private ReturnType ValidateExcelSheet(UserMotors userMotors)
		{
			#region local data
			Hashtable names;
			Excel.Range range;
			#endregion
			
			#region implementation
			sheet		=	workBoox.Worksheets;
			
			// Check the template of the motors
			try
			{
				// get_Item throws when the sheet is missing, so the exception means the template
				// does not match.
				workSheet		=	(Excel.Worksheet)sheet.get_Item("Motors");
			}
			catch
			{
				return ReturnType.FAIL;
			}
			
			names			=	userMotors.GetFieldNames("Motors");

			noOfMotorSheetColumns		=	names.Count;
			foreach(object name in names.Keys)
			{
				// Each key is a header cell address such as "A1"; its value is the exact,
				// case-sensitive header text required.
				range	=	workSheet.get_Range(name.ToString(),name.ToString());
				if(range.Value2 == null)
					return ReturnType.FAIL;
				if(range.Value2.ToString() != names[name].ToString())
					return ReturnType.FAIL;
			}

			// Check the template of the loadability Curves

			if(userMotors.GetMotorType() == MotorType.INDUCTION_MOTOR)
			{
				try
				{
					// The curve sheet must also exist and match for induction motors; servo motors
					// skip this check.
					workSheet		=	(Excel.Worksheet)sheet.get_Item("Own loadability curves");
				}
				catch
				{
					return ReturnType.FAIL;
				}

				names			=	userMotors.GetFieldNames("LoadabilityCurve");

				noOfLoadabilitySheetColumns		=	names.Count;
				foreach(object name in names.Keys)
				{
					range	=	workSheet.get_Range(name.ToString(),name.ToString());
					if(range.Value2 == null)
						return ReturnType.FAIL;
					if(range.Value2.ToString() != names[name].ToString())
						return ReturnType.FAIL;
				}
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
			// columns.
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
