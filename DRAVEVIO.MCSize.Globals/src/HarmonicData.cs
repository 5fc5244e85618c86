/*
 * Holds three integer properties and one float property as a serializable record, with no logic.
 */
namespace DRAVEVIO.MCSize.Globals
{
	[System.Serializable]
	public class HarmonicData
	{
		public int Fn
		{
			get;
			set;
		}

		public int Voltage
		{
			get;
			set;
		}

		public int N
		{
			get;
			set;
		}

		public float IHarmonic
		{
			get;
			set;
		}
	}
}
