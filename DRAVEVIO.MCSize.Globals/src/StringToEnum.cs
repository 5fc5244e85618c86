using System;

namespace DRAVEVIO.MCSize.Globals
{
	/// <summary>
	/// Summary description for StringToEnum.
	/// </summary>
	public class StringToEnum
	{
		public static State GetStateEnum(string str)
		{
			// Matching ignores case, so "dimensioned" parses to State.Dimensioned; an unknown name
			// or a null or empty string throws instead of returning a default.
			State levelState = (State) Enum.Parse(typeof(State), str, true);
			return levelState;
		}
	}
}
