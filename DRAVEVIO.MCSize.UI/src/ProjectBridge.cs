using System;
using DRAVEVIO.MCSize.Globals;
using DRAVEVIO.MCSize.Import;
using DRAVEVIO.MCSize.Project;
using DRAVEVIO.MCSize.UI.Controls;
using DRAVEVIO.MCSize.UI.Dialogs;
using System.Windows.Forms;

namespace DRAVEVIO.MCSize.UI
{
	/// <summary>
	/// This class contains variables and methods that 
	/// controls interaction with underlying EngingeDLL ProjectHandler
	/// and SystemConfigurator modules.
	/// </summary>
	class ProjectBridge
	{
		/// <summary>
		/// Static, so every ProjectBridge member shares one engine interface; it must be set
		/// through ProjInterface before ShowLastError, GetDimErrors or GetRequiredType are called.
		/// </summary>
		public static ProjectInterface ProjectInterface;
		static string projectName = null;
		static string programName = null;
      static string productDescription = null;

		static DRAVEVIO.MCSize.Globals.NodeType unitType;
      static ProductType projectType; 
		static MainApp mainform;

		internal ProjectBridge()
		{
		}
		
		/// <summary>
		/// Sets a reference to an instance of the primary interface to the underlying ProjectHandler module.
		/// </summary>
		internal ProjectInterface ProjInterface
		{
			// Instance setter for a static field: assigning through any ProjectBridge instance
			// replaces the interface for all callers.
			set{ProjectInterface =value;}		
		}

		/// <summary>
		/// Sets a reference to the current instance of the MainApp class.
		/// </summary>
		internal static MainApp UI
		{
			get{return mainform;}
			set{mainform=value;}		
		}

		/// <summary>
		/// Gets and sets the Product Type
		/// </summary>
		internal static ProductType ProjectType
		{
			get{return projectType;}
			set{projectType=value;}		
		}

		/// <summary>
		/// Gets and sets the project name.
		/// </summary>
		internal static string ProjectName
		{
			get{return projectName;}
			set{projectName=value;}
		}

		/// <summary>
		/// Gets and sets the programName
		/// </summary>
		internal static string ProgramName
		{
			get{return programName;}
			set{programName=value;}
		}

		/// <summary>
		/// Gets and sets the product description
		/// </summary>
		internal static string ProductDescription
		{
			get{return productDescription;}
			set{productDescription=value;}
		}
		
		/// <summary>
		/// Gets and sets the NodeType
		/// </summary>
		internal static NodeType UnitType
		{
			get{return unitType;}
			set{unitType=value;}
		}

		/// <summary>
		/// Retrieves the last error that was reported into the underlying 
		/// ProjectHandler module and displays the corresponding message box.
		/// </summary>
		internal static void ShowLastError()
		{
			int nErrNo			= 0;
			string sErrTxt		= string .Empty;
         ErrorType errType = ErrorType.NONE;
			ReturnType rt;

			// The engine fills the three values; on any return other than RET_SUCCEED
			// nothing is shown.
			rt=ProjectInterface. GetLastError(out sErrTxt,out errType,out nErrNo);
			if(rt!=ReturnType. RET_SUCCEED)
				return ;

			// An empty error text means there is nothing to report, so no message box appears.
			if(sErrTxt==string. Empty) return ; 

			ProjectBridge. ShowComponentError(nErrNo,sErrTxt,errType);
		}

		/// <summary>
		/// Method that analyzes the component and type of error that was received, 
		/// and displays an appropriate message box to describe the error.
		/// </summary>
		/// <param name="errNo"></param>
		/// <param name="errTxt"></param>
		/// <param name="errType"></param>
		internal static void ShowComponentError(int errNo,string errTxt, ErrorType errType)
		{
			// The error number picks the title and icon; errType is not used here. Numbers below
			// 1000, including zero and negatives, get the general caption.
			if( errNo < 1000 )
			{
				MessageBox.Show(errTxt," DRAVEVIO MCSize",
					MessageBoxButtons. OK ,MessageBoxIcon.Asterisk);	
			}
			else if(errNo < 2000)
			{
				// Errors 1000 to 1999 come from ProjectHandler and get an OK-only box.
				MessageBox. Show(errTxt,"ProjectHandler internal error",MessageBoxButtons.OK ,MessageBoxIcon.Exclamation);
				return ;
			}
			else if(errNo >= 2000)
         {
            // Errors from 2000 up are shown with OK and Cancel, and the button pressed is not
            // returned to the caller.
            MessageBox. Show(errTxt," SystemConfigurator internal error",MessageBoxButtons.OKCancel,MessageBoxIcon.Stop);				
         }
		}

		/// <summary>
		/// Private helper method that assigns the appropriate MessageBoxIrom image
		/// to the appropriate ErrorType that is passed as argument.
		/// </summary>
		/// <param name="errType"></param>
		/// <returns></returns>
		private static MessageBoxIcon getMessageIcon(ErrorType errType)
		{
			// Maps each ErrorType to an icon; any value not listed gets no icon.
			switch( errType)
			{
				case ErrorType. UNRECOVERABLE_ERROR:
					return MessageBoxIcon. Hand;

				case ErrorType. RECOVERABLE_ERROR:
					return MessageBoxIcon. Exclamation;
				
				case ErrorType.INFORMATION:
					return MessageBoxIcon. Asterisk;
				
				case ErrorType.QUESTION:
					return MessageBoxIcon. Question;
				
				default:
					return MessageBoxIcon.None;
			}
		}

		/// <summary>
		///  The GetDimErrors method gets the dimensioning errors of the drive for the 'CurrentUnit'. 
		///  The errors are stored in a string  array.
		/// </summary>
		/// <param name="unitId"></param>
		/// <param name="dimErr"></param>
		/// <param name="action"></param>
		/// <returns></returns>
		internal static ReturnType GetDimErrors(string unitId, out string[,] dimErr,string action)
		{
			// Cleared first because out parameters must be assigned before being passed by ref.
			dimErr=null;
			return ProjectInterface. ProjAction("DimErrors",action,unitId, ref dimErr);
		}
      
      internal static string GetRequiredType(string unitId)
      { 
         // Units whose id starts with these two-letter prefixes have no required type; ids shorter
         // than two characters throw here.
         if(unitId.Substring(0,2).Equals("GL")|| 
			   unitId.Substring(0,2).Equals("MS")|| 
			   unitId.Substring(0,2).Equals("MN")||
			   unitId.Substring(0,2).Equals("RN"))
         {
            return String.Empty;
         }

         string[,] sValue;    
			// The stored value is a code; column 0 of the enum list holds the display text and
			// column 1 the code it is matched against.
			if(ProjectInterface. GetUnitPar(unitId, "RequiredType", out sValue) != ReturnType. RET_SUCCEED)
			{
				ShowLastError();
				return String.Empty;
			}
			string [,] liRetVal;

			if(ProjectInterface. GetEnumList(unitId, "RequiredType", out liRetVal) != ReturnType. RET_SUCCEED)
			{
				ShowLastError();
				return String.Empty;
			}
         // Returns the text of the first matching row; if no row matches, the result is empty.
         for(int i=0;i<liRetVal.GetLength(0);i++)
         { 
				if(liRetVal[i,1]== sValue[0,0])
               return liRetVal[i, 0];
         }
         return String.Empty;
      } 
   }
}
