/*
 * Central owner of the three database connections (MCSD, transformer and gearhead) and of one
 * loader object per table. Init must run first. It fixes the database file names and the folder
 * they live in, opens each database once to check that its main table returns a non-zero count,
 * and only then creates the loaders. Each loader receives this instance and later asks it for a
 * connection through the ConnectionX methods. Those methods reuse the connection objects kept here
 * and create one only if none exists yet.
 */
using System.Reflection;
using System.IO;
using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.Data
{
	public class Persistent
	{
		/// <summary>
		/// Connection objects created in Init or on first request and then reused. Loaders close
		/// them after each query, and this class keeps them for the next request.
		/// </summary>
		private PersistentDB conMCSD;
		private PersistentDB conTrafo;
		private PersistentDB conGearhead;
		private string mcsd_DatabaseName;
		private string trafo_DatabaseName;
		private string gearhead_DatabaseName;
		/// <summary>
		/// Passed together with each database name when a connection is created.
		/// </summary>
		private string system_Database;
		/// <summary>
		/// Folder holding the databases, ending in a backslash. It is built from the assembly
		/// folder plus "system\".
		/// </summary>
		private string executablePath;
		private PerMCSD perMCSD;
		private PerLoadabCurve perLoadabCurve;
		/// <summary>
		/// Two derating loaders and two general loaders exist so that the MCSD and transformer
		/// versions of the same table are cached separately.
		/// </summary>
		private PerDerating perTrafoDerating;
		private PerDerating perMCSDDerating;
		private PerGeneral perGeneral;
		private PerGeneral perTrafoGeneral;
		private PerTrafo2winding perTrafo2winding;
		private PerTrafoIEEE perTrafoIEEE;
		private PerPowerLossConst perPowerLossConst;
		private PerThermalConst perThermalConst;
		private PerBreakingChopper perBreakingChopper;
		private PerBreakingResistor perBreakingResistor;
		private PerGearhead perGearhead;
		private PerHarmonics perTrafoHarmonics;


		internal PersistentDB ConMCSD
		{
		    get { return conMCSD; }
		}

		internal PersistentDB ConTrafo
		{
		    get { return conTrafo; }
		}

		internal PersistentDB ConGearhead
		{
		    get { return conGearhead; }
		}

		internal string MCSDDatabaseName
		{
		    get { return mcsd_DatabaseName; }
		}

		internal string TrafoDatabaseName
		{
		    get { return trafo_DatabaseName; }
		}

		internal string GearheadDatabaseName
		{
		    get { return gearhead_DatabaseName; }
		}

		internal string SystemDatabaseName
		{
		    get { return system_Database; }
		}

		internal string ExecutablePath
		{
		    get { return executablePath; }
		}

		internal PerMCSD PersistentMCSD
		{
		    get { return perMCSD; }
		}

		internal PerLoadabCurve PersistentLoadabCurve
		{
		    get { return perLoadabCurve; }
		}

		internal PerDerating PersistentTrafoDerating
		{
		    get { return perTrafoDerating; }
		}

		internal PerDerating PersistentMCSDDerating
		{
		    get { return perMCSDDerating; }
		}

		internal PerGeneral PersistentGeneral
		{
		    get { return perGeneral; }
		}

		internal PerGeneral PersistentTrafoGeneral
		{
		    get { return perTrafoGeneral; }
		}

		internal PerTrafo2winding PersistentTrafo2winding
		{
		    get { return perTrafo2winding; }
		}

		internal PerTrafoIEEE PersistentTrafoIEE
		{
		    get { return perTrafoIEEE; }
		}

		internal PerPowerLossConst PersistentPowerLossConst
		{
		    get { return perPowerLossConst; }
		}

		internal PerThermalConst PersistentThermalConst
		{
		    get { return perThermalConst; }
		}

		internal PerBreakingChopper PersistentBreakingChopper
		{
		    get { return perBreakingChopper; }
		}

		internal PerBreakingResistor PersistentBreakingResistor
		{
		    get { return perBreakingResistor; }
		}

		internal PerGearhead PersistenGearhead
		{
		    get { return perGearhead; }
		}

		internal PerHarmonics PersistentTrafoHarmonics
		{
		    get { return perTrafoHarmonics; }
		}

		public Persistent()
		{
		}

		/// <summary>
		/// Returns false as soon as one database check yields a count of 0. In that case the
		/// remaining checks are skipped, and none of the loader objects are created, so every
		/// PersistentX accessor returns null. Returns true only after all three checks pass and all
		/// loaders exist.
		/// </summary>
		public bool Init()
		{
			string theSQL = string.Empty;
			int count = 0;


			//******************** Determine paths ********************

			// Executable path
			executablePath = GetExecutablePath() + @"system\";
			
			// Database names
            mcsd_DatabaseName = "00518546.accdb";
			// File names are relative to executablePath and are fixed here. They are the names
			// ConnectionMCSD and ConnectionTrafo use when they must recreate a connection.
			trafo_DatabaseName = "trafo.accdb";
			gearhead_DatabaseName = "UserGear.accdb";
			system_Database = "System.mdw";
			//**************** End of Determine paths ****************


			//********************* Open connection *********************

			// Open  MCSD DataBase
            conMCSD = new PersistentDB(mcsd_DatabaseName, system_Database, executablePath);

            // Check if mcsd DB is broken
            theSQL = "SELECT Count(TypeDesignation) FROM [2Q-drives]";
			// Counts TypeDesignation values in the drive table. The connection is closed right
			// after, but the object is kept in conMCSD for later loads.
			count = conMCSD.ExecuteScalarSQL(theSQL);
			conMCSD.CloseConnection();
			if ( count == 0) return false;


            // Open Tarafo DataBase
            conTrafo = new PersistentDB(trafo_DatabaseName, system_Database, executablePath);

            // Check if trafo DB is broken
            theSQL = "SELECT Count(TypeDesignation) FROM [2-winding]";
			// Same check for the transformer database, using the two-winding table. This step is
			// reached only if the MCSD check passed.
			count = conTrafo.ExecuteScalarSQL(theSQL);
			conTrafo.CloseConnection();
			if ( count == 0) return false;


            // Open  Gearhead DataBase
			conGearhead = new PersistentDB(gearhead_DatabaseName, system_Database, executablePath);

            // Check if Gear-db is broken
            theSQL = "SELECT Count(TypeDesignation) FROM [PlanetaryGearheads]";
			// The gearhead check runs last. A zero count here still leaves conMCSD and conTrafo
			// set but no loaders created.
			count = conGearhead.ExecuteScalarSQL(theSQL);
			conGearhead.CloseConnection();
			if ( count == 0) return false;

			//********************* End of Open connection *********************

			
			//*********************** Create persistent dta ********************

			perMCSD = new PerMCSD();
			// Each loader gets a back-reference to this instance, because its Load calls
			// ConnectionMCSD, ConnectionTrafo or ConnectionGearhead on it.
			perMCSD.ThePersistent = this;

			perLoadabCurve = new PerLoadabCurve();
			perLoadabCurve.ThePersistent = this;

			perTrafoDerating = new PerDerating();
			perTrafoDerating.ThePersistent = this;
   
			perMCSDDerating = new PerDerating();
			perMCSDDerating.ThePersistent = this;
 
			perGeneral = new PerGeneral();
			perGeneral.ThePersistent = this;

			perTrafoGeneral = new PerGeneral();
			perTrafoGeneral.ThePersistent = this;

			perTrafo2winding = new PerTrafo2winding();
			perTrafo2winding.ThePersistent = this;

			perTrafoIEEE = new PerTrafoIEEE();
			perTrafoIEEE.ThePersistent = this;

			perPowerLossConst = new PerPowerLossConst();
			perPowerLossConst.ThePersistent = this;

			perThermalConst = new PerThermalConst();
			perThermalConst.ThePersistent = this;


			perBreakingChopper = new PerBreakingChopper();
			perBreakingChopper.ThePersistent = this;

			perBreakingResistor = new PerBreakingResistor();
			perBreakingResistor.ThePersistent = this;

			perGearhead = new PerGearhead();
			perGearhead.ThePersistent = this;

			perTrafoHarmonics = new PerHarmonics();
			perTrafoHarmonics.ThePersistent = this;

			//******************* End of Create persistent data ******************
			return true;
		}

        /// <summary>
        /// Creates the connection from the stored names only if none exists, and otherwise returns
        /// the same object. Calling it before Init would use names that are still unset.
        /// </summary>
        internal PersistentDB ConnectionTrafo()
		{
			if(conTrafo is null)
			{
                conTrafo = new PersistentDB(trafo_DatabaseName, system_Database, executablePath);
                return conTrafo;
			}
			else return conTrafo;
		}

		/// <summary>
		/// Lazily creates or returns the shared MCSD connection, following the same pattern as
		/// ConnectionTrafo.
		/// </summary>
		internal PersistentDB ConnectionMCSD()
		{
			if(conMCSD is null)
			{
                conMCSD = new PersistentDB(mcsd_DatabaseName, system_Database, executablePath);
                return conMCSD;
			}
			else return conMCSD;
		}

		/// <summary>
		/// Returns the stored gearhead connection if Init has set one, and otherwise creates a new
		/// connection object.
		/// </summary>
		internal PersistentDB ConnectionGearhead()
		{
            if(conGearhead is null)
			{
                conGearhead = new PersistentDB(mcsd_DatabaseName, system_Database, executablePath);
                return conGearhead;
			}
			else return conGearhead;
		}

		/// <summary>
		/// Takes the folder of the executing assembly's first module and makes sure it ends with a
		/// backslash. For example, a module in D:\Tools gives "D:\Tools\", and Init then appends
		/// "system\" to get "D:\Tools\system\".
		/// </summary>
		private string GetExecutablePath()
		{
			string rt = "";
			
				Module[] Mods = Assembly.GetExecutingAssembly().GetModules();
				rt = Path.GetDirectoryName(Mods[0].FullyQualifiedName);
				// The length check is needed before indexing the last character. A path that
				// already ends with a backslash is returned unchanged.
				if(rt != "" && rt[rt.Length-1] != '\\') rt += '\\'; 
			return rt;
		}
	}
}
