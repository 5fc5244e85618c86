using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.Data
{
	/// <summary>
	/// Public entry point to the reference data. Each accessor loads its table on first use and
	/// returns the cached list afterwards.
	/// </summary>
	public class PersistentData
	{
		private Persistent thePersistent;

		public PersistentData()
		{
		}

		/// <summary>
		/// Must be called, and must return true, before any accessor is used, because the accessors
		/// dereference the loaders created in Persistent.Init.
		/// </summary>
		public bool Init()
		{
			bool rt = false;

			thePersistent = new Persistent();
			rt = thePersistent.Init();

			return rt;
		}

		/// <summary>
		/// Motor Sizing engine relevant
		/// </summary>
		/// <returns></returns>
		public HashList MCSDGeneral()
		{
			// TrafoGeneral uses its own loader, so this list always holds the MCSD rows.
			if(thePersistent.PersistentGeneral.ColGeneral is null) 
				thePersistent.PersistentGeneral.Load("MCSD");

			return thePersistent.PersistentGeneral.ColGeneral;
		}

		/// <summary>
		/// Transformers relevant
		/// </summary>
		/// <returns></returns>
		public HashList TrafoGeneral()
		{
			// This uses its own loader, so it is cached separately from MCSDGeneral.
			if(thePersistent.PersistentTrafoGeneral.ColGeneral is null) 
				thePersistent.PersistentTrafoGeneral.Load("Trafo");

			return thePersistent.PersistentTrafoGeneral.ColGeneral;
		}

		/// <summary>
		/// Transformers relevant
		/// </summary>
		/// <returns></returns>
		public HashList TrafoDerating()
		{
			// This uses its own loader, so it is cached separately from MCSDDerating.
			if(thePersistent.PersistentTrafoDerating.ColDerating is null) 
				thePersistent.PersistentTrafoDerating.Load("Trafo");

			return thePersistent.PersistentTrafoDerating.ColDerating;
		}

		/// <summary>
		/// Motor Sizing engine relevant
		/// </summary>
		/// <returns></returns>
		public HashList MCSDDerating()
		{
			if(thePersistent.PersistentMCSDDerating.ColDerating is null) 
				thePersistent.PersistentMCSDDerating.Load("MCSD");

			return thePersistent.PersistentMCSDDerating.ColDerating;
		}

		/// <summary>
		/// Motor sizing engine relevant
		/// </summary>
		/// <returns></returns>
		public HashList MCSDLoadabCurve()
		{
			if(thePersistent.PersistentLoadabCurve.ColLoadabCurve is null) 
				thePersistent.PersistentLoadabCurve.Load("MCSD");

			return thePersistent.PersistentLoadabCurve.ColLoadabCurve;
		}

		/// <summary>
		/// Motor Sizing relevant
		/// </summary>
		/// <returns></returns>
		public HashList MCSD()
		{
			if(thePersistent.PersistentMCSD.ColMCSD is null) 
				thePersistent.PersistentMCSD.Load("MCSD");

			return thePersistent.PersistentMCSD.ColMCSD;
		}

		/// <summary>
		/// Get Flex data
		/// </summary>
		/// <returns></returns>
		public HashList MCSDFlex()
		{
			// The drive check is used as the trigger because the Flex rows are loaded only as part
			// of the drive load.
			if (thePersistent.PersistentMCSD.ColMCSD is null) 
				thePersistent.PersistentMCSD.Load("MCSD");

			return thePersistent.PersistentMCSD.ColFlex;
		}

		/// <summary>
		/// Motor Sizing engine relevant
		/// </summary>
		/// <returns></returns>
		public HashList MCMD()
		{
			if(thePersistent.PersistentMCSD.ColMCMD is null) 
				thePersistent.PersistentMCSD.Load("MCMD");

			return thePersistent.PersistentMCSD.ColMCMD;
		}

		/// <summary>
		/// Inverter relevant
		/// </summary>
		/// <returns></returns>
		public HashList MCMDI()
		{
			// Any string other than "MCSD" or "MCMD" selects the inverter table.
			if(thePersistent.PersistentMCSD.ColMCMDI is null) 
				thePersistent.PersistentMCSD.Load("MCMDI");

			return thePersistent.PersistentMCSD.ColMCMDI;
		}

		/// <summary>
		/// Tranformers relevant
		/// </summary>
		/// <returns></returns>
		public HashList Trafo2winding()
		{
			if (thePersistent.PersistentTrafo2winding.ColTrafo2winding is null) 
				thePersistent.PersistentTrafo2winding.Load();

			return thePersistent.PersistentTrafo2winding.ColTrafo2winding;
		}

		/// <summary>
		/// Tranformers relevant
		/// </summary>
		/// <returns></returns>
		public HashList TrafoIEEE()
		{
			if(thePersistent.PersistentTrafoIEE.ColTrafoIEEE is null) 
				thePersistent.PersistentTrafoIEE.Load();

			return thePersistent.PersistentTrafoIEE.ColTrafoIEEE;
		}

		/// <summary>
		/// Tranformers relevant
		/// </summary>
		/// <returns></returns>
		public HashList PowerLossConst()
		{
			if(thePersistent.PersistentPowerLossConst.ColPowerLossConst is null) 
				thePersistent.PersistentPowerLossConst.Load();

			return thePersistent.PersistentPowerLossConst.ColPowerLossConst;
		}

		/// <summary>
		/// Tranformers relevant
		/// </summary>
		/// <returns></returns>
		public HashList ThermalConst()
		{
			if(thePersistent.PersistentThermalConst.ColThermalconstant is null) 
				thePersistent.PersistentThermalConst.Load();

			return thePersistent.PersistentThermalConst.ColThermalconstant;
		}

		/// <summary>
		/// Damat Helper uses
		/// </summary>
		/// <returns></returns>
		public HashList BrakingChoppers()
		{
			if(thePersistent.PersistentBreakingChopper.ColChoppers is null) 
				thePersistent.PersistentBreakingChopper.Load();

			return thePersistent.PersistentBreakingChopper.ColChoppers;
		}

		/// <summary>
		/// Damat Helper uses
		/// </summary>
		/// <returns></returns>
		public HashList BrakingResistors()
		{
			if(thePersistent.PersistentBreakingResistor.ColResistors is null) 
				thePersistent.PersistentBreakingResistor.Load();

			return thePersistent.PersistentBreakingResistor.ColResistors;
		}

		/// <summary>
		/// motorSizingEngine relevant
		/// </summary>
		/// <returns></returns>
		public HashList Gearheads()
		{
			if(thePersistent.PersistenGearhead.ColGearheads is null) 
				thePersistent.PersistenGearhead.Load();

			return thePersistent.PersistenGearhead.ColGearheads;
		}

		/// <summary>
		/// Load
		/// Tranformers relevant
		/// </summary>
		/// <returns></returns>
		public HashList Harmonics()
		{
			if(thePersistent.PersistentTrafoHarmonics.ColHarmonics is null) 
				thePersistent.PersistentTrafoHarmonics.Load();

			return thePersistent.PersistentTrafoHarmonics.ColHarmonics;
		}
	}
}
