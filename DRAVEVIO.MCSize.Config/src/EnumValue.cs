/*
 * Translates selection indices, passed as decimal strings such as "0" or "3", into the values they
 * select: secondary voltage, supply frequency, switching frequencies, winding count and pole
 * numbers. Every lookup is a static switch with a fallback, so an index outside its list, or a
 * null index, yields the default instead of an error. The class holds no state, and the methods do
 * not depend on each other.
 */
using System;

namespace DRAVEVIO.MCSize.Config
{
	/// <summary>
	/// This class is to store and get selection value from array to actual value
	/// </summary>
	internal class EnumValue
	{
		internal EnumValue()
		{
		}

		/// <summary>
		/// The index is read against one of two lists, chosen by the frequency string. That string
		/// must equal "50" or "60" exactly: any other value gives 400, and a null frequency throws
		/// on Equals. The lists differ, so index "3" gives 200 at 50 and 120 at 60, and an unknown
		/// index defaults to 400 or 440 respectively.
		/// </summary>
		static internal float GetSecVoltageValue(string enumIndex, string frequency)
        {
            if (frequency.Equals("50"))
                switch (enumIndex)
                {
                    case "0": return (100);
                    case "1": return (110);
                    case "2": return (115);
                    case "3": return (200);
                    case "4": return (220);
                    case "5": return (230);
                    case "6": return (240);
                    case "7": return (380);
                    case "8": return (400);
                    case "9": return (415);
                    case "10": return (500);
                    default: return (400);
                }
            else if (frequency.Equals("60"))
                switch (enumIndex)
                {
                    case "0": return (100);
                    case "1": return (110);
                    case "2": return (115);
                    case "3": return (120);
                    case "4": return (200);
                    case "5": return (208);
                    case "6": return (220);
                    case "7": return (240);
                    case "8": return (380);
                    case "9": return (440);
                    case "10": return (460);
                    case "11": return (480);
                    default: return (440);
                }
            else
                return (400.0f);
        }

        static internal int GetFrequencyValue(string enumIndex)
        {
            switch (enumIndex)
            {
                case "0": return 50;
                case "1": return 60;
                default: return 50;
            }
        }

        static internal int GetSwitchingFreqValue(string enumIndex)
        {
            switch (enumIndex)
            {
                case "0": return 4;
                case "1": return 8;
                case "2": return 16;
                default: return 4;
            }
        }

		/// <summary>
		/// Unlike GetSwitchingFreqValue, index "1" here gives 4 rather than 8, because this list
		/// starts at 3. Its fallback is also 4, not the first entry.
		/// </summary>
		static internal int GetSupplySwitchingFreqValue(string enumIndex)
		{
			switch (enumIndex)
			{
				case "0": return 3;
				case "1": return 4;
				case "2": return 5;
				case "3": return 8;
				case "4": return 16;
				default: return 4;
			}
		}

		static internal int GetWindingValue(string enumIndex)
		{
			switch (enumIndex)
			{
				case "0": return 2;
				case "1": return 3;
				default: return 2;
			}
		}

		/// <summary>
		/// Returns text and starts at "0", so index "1" gives "2", whereas
		/// GetExistingMotorPoleNumber maps "1" to 4.
		/// </summary>
		static internal string GetPoleNumber(string enumIndex)
        {
            switch (enumIndex)
            {
                case "0": return "0";
                case "1": return "2";
                case "2": return "4";
                case "3": return "6";
                case "4": return "8";
                case "5": return "10";
                case "6": return "12";
				default: return "0";
            }
        }

		static internal int GetExistingMotorPoleNumber(string enumIndex)
		{
			switch (enumIndex)
			{
				case "0": return 2;
				case "1": return 4;
				case "2": return 6;
				case "3": return 8;
				case "4": return 10;
				case "5": return 12;
				case "6": return 14;
				case "7": return 16;
				case "8": return 18;
				case "9": return 20;
				default: return 2;
			}
		}
    }
}
