/*
 * Reports whether a string matches any one of three number patterns.
 */
using System;
using System.Text.RegularExpressions;

namespace DRAVEVIO.MCSize.Globals
{
	/// <summary>
	/// Summary description for Validations.
	/// </summary>
	public class Validate
	{
		public static bool IsNumeric(string stringValue)
		{
			// Null becomes empty, which no pattern matches, so null returns false.
			if(stringValue == null)
				stringValue = String.Empty;
			const string LONG_NUMBER=@"^-?\d+$";
			// Here "1,5" and "-.5" pass; only the next pattern accepts exponents or a leading
			// plus, as in "1e5" or "+5".
			const string DOUBLE_NUMBER=@"^-?\d*\.?\,?\d+$|^-?\d+\.?\,?\d*$";
			const string DOUBLE_NUMBER1=@"^[+-]?([0-9]*\.?[0-9]+|[0-9]+\.?[0-9]*)([eE][+-]?[0-9]+)?$";
			Regex rgLng = new Regex(LONG_NUMBER,RegexOptions.Compiled);
			Match mtchLng = rgLng.Match(stringValue);
			Regex rgDbl = new Regex(DOUBLE_NUMBER,RegexOptions.Compiled);
			Regex rgDbl1 = new Regex(DOUBLE_NUMBER1);
			Match mtchDbl = rgDbl.Match(stringValue);
			Match mtchDbl1 = rgDbl1.Match(stringValue);
			return (mtchLng.Success || mtchDbl.Success || mtchDbl1.Success);
		}
	}
}
