// Stand-in for the Microsoft.Office.Interop.Excel enumerations the code uses (Excel cannot be had
// here), with Excel's values.
namespace Microsoft.Office.Interop.Excel
{
	public enum XlWindowState { xlMaximized = -4137, xlMinimized = -4140, xlNormal = -4143 }

	public enum XlSheetVisibility { xlSheetVisible = -1, xlSheetHidden = 0 }

	public enum XlSaveAsAccessMode { xlNoChange = 1 }

	public enum XlPlatform { xlWindows = 2 }

	public enum XlInsertShiftDirection { xlShiftDown = -4121 }

	public enum XlDisplayBlanksAs { xlNotPlotted = 1 }

	public enum XlMarkerStyle { xlMarkerStyleNone = -4142 }

	public enum XlBorderWeight { xlMedium = -4138 }

	public enum XlAxisType { xlValue = 2 }

	public enum XlAxisGroup { xlSecondary = 2 }
}
