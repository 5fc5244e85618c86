/*
 * Plain record of the constants for one CurveType. ConfWinderMechanics obtains it from
 * MotionCurveTable and scales its peak speed by Vdynpower.
 */
using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.Config
{
	internal class CurveConstants 
	{
		public CurveType Name;
		public float AcelJerkFactor;
		public float ConstAcelfactor;
		public float Alpharmax;
		public float Jerk;
		public float Alpharrms;
		public float Vdynpower;

		public CurveConstants(CurveType name, float jerkFactor, float acelfactor, float rmax, float jerk, float rrms, float v)
		{
			this.Name = name;
			this.AcelJerkFactor = jerkFactor;
			this.ConstAcelfactor = acelfactor;
			this.Alpharmax = rmax;
			this.Jerk = jerk;
			this.Alpharrms = rrms;
			this.Vdynpower = v;		
		}

	}
}
