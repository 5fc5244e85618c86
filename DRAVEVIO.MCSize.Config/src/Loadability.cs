using System;
using DRAVEVIO.MCSize.Data;
using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.Config
{
	/// <summary>
	/// Summary description for Loadability
	/// </summary>
	internal class Loadability
	{
		#region Public Properties

		/// <summary>
		/// Gets or sets the inu family.
		/// </summary>
		/// <value>The inu family.</value>
		public HashList InuFamily
		{
			get { return inuFamily; }
			set { inuFamily = value; }
		}

		/// <summary>
		/// Gets or sets the load curves.
		/// </summary>
		/// <value>The load curves.</value>
		public HashList LoadCurves
		{
			get { return loadCurves; }
			set { loadCurves = value; }
		}

		#endregion Public Properties

		#region Public Methods

		/// <summary>
		/// Initializes a new instance of the <see cref="Loadability"/> class.
		/// </summary>
		public Loadability()
		{
			inuFamily = new HashList();
			loadCurves = new HashList();
		}

		/// <summary>
		/// Unselects all load curves.
		/// </summary>
		public void UnselectAllLoadCurves()
		{
			foreach (LoadabLoadCurve loadCurve in loadCurves.AllValues)
				loadCurve.Selected = false;
		}

		/// <summary>
		/// Unselects all inu families.
		/// </summary>
		public void UnselectAllInuFamilies()
		{
			foreach (LoadabInuFamily family in inuFamily.AllValues)
				family.Selected = false;
		}

		/// <summary>
		/// Finds the deratingLC.
		/// </summary>
		/// <param name="motorFamily">The motor family.</param>
		/// <param name="inuFamily">The inu family.</param>
		/// <returns></returns>
		public static string FindDeratingLC(string motorFamily, string inuFamily)
		{
			// The flag is cleared for each curve, so every curve must match the INU family (or
			// have no family) before its motor families are checked.
			bool family = false;

			foreach (LoadabLoadCurve loadCurve in loadCurves.AllValues)
			{
				family = false;
				// A curve with no INU family applies to any INU family.
				if (loadCurve.InuFamily != null)
				{
					if (loadCurve.InuFamily.InuFamily.Equals(inuFamily))
						family = true;
				}
				else
					family = true;

				if (family)
				{
					foreach (object familyItem in loadCurve.LCMotors.AllValues)
					{
						if (familyItem.ToString().Equals(motorFamily))
							return loadCurve.LoadCurve;
					}
				}
			}
			// An empty string means no curve lists this motor family under an acceptable INU
			// family.
			return "";
		}

		/// <summary>
		/// Finds the derating max.
		/// </summary>
		/// <param name="TempResiClass">The temp resi class.</param>
		/// <param name="icClass">The ic class.</param>
		/// <param name="loadCurve">The load curve.</param>
		/// <returns></returns>
		public static float FindDeratingMax(string TempResiClass, string icClass, string loadCurve, MotorType motType)
		{
            LoadabSize loadabSize = null;
            bool loadSizeNotFound = true;
            string[] strICClass;
            ConfMotor.GetICClassString(icClass, out strICClass, motType);
            // Reads the curves through ConfMotor.loadability; the loadCurves field is static, so
            // every Loadability instance shares one set of curves.
            LoadabLoadCurve FoundLoadCurve = (LoadabLoadCurve)ConfMotor.loadability.LoadCurves[loadCurve];
			if (FoundLoadCurve != null && strICClass != null)
			{
                // Only the first IC class string selects the derating type.
                LoadabDerType FoundDerType = (LoadabDerType)FoundLoadCurve.DerType[strICClass[0]];
				if (FoundDerType != null)
				{
                    LoadabCurves FoundCurve = (LoadabCurves)FoundDerType.Curves[TempResiClass];
					if (FoundCurve != null)
					{
                        //temp fix - only 1 row of points per LoadCurve size
						loadabSize = (LoadabSize)FoundCurve.Size["1"];
						if (loadabSize != null)
							loadSizeNotFound = false;
					}
				}
			}

			// A zero result means one of the lookups (curve, derating type, temperature class or
			// size) failed.
			if (loadSizeNotFound)
				return 0;

			return loadabSize.CurvePeak;
		}

		/// <summary>
		/// Finds the derating.
		/// </summary>
		/// <param name="frequency">The frequency.</param>
		/// <param name="cornerFrequency">The corner frequency.</param>
		/// <param name="baseFrequency">The base frequency.</param>
		/// <param name="TempResiClass">The temp resi class.</param>
		/// <param name="icClass">The ic class.</param>
		/// <param name="loadCurve">The load curve.</param>
		/// <returns></returns>
		public static float FindDerating(float frequency, float cornerFrequency, float baseFrequency, string TempResiClass, string icClass, 
            string loadCurve, MotorType motType)
		{
			float freq1 = 0;
			float freq2 = 0;
			float value1 = 0;
			float value2 = 0;
			LoadabSize loadingSize = null;
			LoadabPoint loadingPoints = null;
			bool loadSizeNotFound = true;
            string[] strICClass;
            ConfMotor.GetICClassString(icClass, out strICClass, motType);

            LoadabLoadCurve FoundLoadCurve = (LoadabLoadCurve)ConfMotor.loadability.LoadCurves[loadCurve];
			if (FoundLoadCurve != null && strICClass != null)
			{
                LoadabDerType FoundDerType = (LoadabDerType)FoundLoadCurve.DerType[strICClass[0]];
				if (FoundDerType != null)
				{
                    LoadabCurves FoundCurve = (LoadabCurves)FoundDerType.Curves[TempResiClass];
					if (FoundCurve != null)
					{
                        //temp fix - only 1 row of points per LoadCurve size
						loadingSize = (LoadabSize)FoundCurve.Size["1"];
						if (loadingSize != null)
							loadSizeNotFound = false;
					}
				}
			}

			if (loadSizeNotFound)
				return 0;

			// Points are taken in stored order and assumed to rise in frequency; the last point
			// marks the end of the table.
			System.Collections.DictionaryEntry lastPoint = loadingSize.Points[loadingSize.Points.Count - 1];
			LoadabPoint lastPoints = (LoadabPoint)lastPoint.Value;
			int i = 0;
			float oldFrequency = frequency;
			// Scales the frequency onto the 50 Hz table axis; for example 60 Hz with a 60 Hz base
			// becomes 50, and 30 Hz with a 60 Hz base becomes 25.
			frequency = frequency * 50 / baseFrequency;

			if (frequency < lastPoints.Point)
			{
				for (i = 0; i < loadingSize.Points.Count; i++)
				{
					System.Collections.DictionaryEntry point = loadingSize.Points[i];
					loadingPoints = (LoadabPoint)point.Value;
					if (loadingPoints.Point > frequency)
						break;
				}

				// When the frequency lies below the first point, this returns that point's
				// value.
				if (i == 0)
					return loadingPoints.Value;

				System.Collections.DictionaryEntry point1 = loadingSize.Points[i - 1];
				freq1 = ((LoadabPoint)point1.Value).Point;
				value1 = ((LoadabPoint)point1.Value).Value;

				System.Collections.DictionaryEntry point2 = loadingSize.Points[i];
				freq2 = ((LoadabPoint)point2.Value).Point;
				value2 = ((LoadabPoint)point2.Value).Value;

				// Linear interpolation; between points (25, 80) and (50, 100), a frequency of 37.5
				// gives 90.
				return ((frequency - freq1) * (value2 - value1) / (freq2 - freq1)) + value1;
			}
			else
			{
				// At or above the last point, the value falls off inversely with the unscaled
				// frequency; for example a last value of 100 with base 50 at 100 Hz gives 50.
				return lastPoints.Value * baseFrequency / oldFrequency;
			}
		}
		#endregion Public Methods

		#region Private Fields

		private HashList inuFamily;				//Index: InuFamilyName; Value: instance of LoadabInuFamily
		/// <summary>
		/// Static and shared: constructing a new Loadability replaces the curves for every
		/// instance.
		/// </summary>
		private static HashList loadCurves;				//Index: LoadCurve; Value: instance of LoadabLoadCurve

		#endregion Private Fields
	}
}
