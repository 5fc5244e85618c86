using System.IO;
using System.Linq;
using DRAVEVIO.MCSize.Data;
using DRAVEVIO.MCSize.Globals;
using Xunit;

namespace DRAVEVIO.MCSize.Tests
{
	[Collection("app")]
	public class DatabaseTests
	{
		private readonly AppFixture fx;

		public DatabaseTests(AppFixture fx)
		{
			this.fx = fx;
		}

		private static int rows(PersistentDB db, string table)
		{
			return db.ExecuteScalarSQL("SELECT COUNT(*) FROM " + table);
		}

		[Fact]
		public void InitialisationOpensTheShippedDatabasesAndLoadsTheirCatalogues()
		{
			// Designer.InitComponent: Persistent.Init (drives, transformers, gearheads), the motor
			// databases from the registry (ConfMotor.InitMotDBReferences), the Parameters library.
			Assert.Equal(ReturnType.AllOK, fx.Engine.InitProjectHandler());
			Assert.Equal(ReturnType.No_Error, fx.Engine.NewProject(ProductType.MCSD));

			// The drive and transformer catalogues that Designer hands to the engine's units, row for row.
			PersistentData data = new PersistentData();
			Assert.True(data.Init());
			PersistentDB trafoDb = new PersistentDB("trafo.accdb", "System.mdw", Path.GetDirectoryName(typeof(PersistentData).Assembly.Location) + "/system/");
			Assert.Equal(rows(Utility.perDrive, "[2Q-drives]"), data.MCSD().Count);
			Assert.Equal(rows(trafoDb, "[2-winding]"), data.Trafo2winding().Count);
			Assert.All(data.MCSD().AllValues.Cast<MCSD>(), d => Assert.NotEmpty(d.TypeDesignation));

			// The motor catalogues the engine selects from.
			Assert.True(rows(Utility.perServoMotor, "[ServoMotors]") > 0);
			Assert.True(rows(Utility.perInductionMotor, "[Motors]") > 0);

			// Through the project: the gearhead catalogue (manual gearhead selection) and the drive
			// database's update records.
			string[,] gears = null, general = null;
			Assert.Equal(ReturnType.No_Error, fx.Engine.ProjAction("UserSelection", "GetList", "USERGEAR", ref gears));
			Assert.Equal(data.Gearheads().Count, gears.GetLength(0));
			Assert.Equal(ReturnType.No_Error, fx.Engine.ProjAction("DBGENERALINFO", "", "GL0", ref general));
			Assert.Equal(rows(Utility.perDrive, "[General]"), general.GetLength(0));
			// Asked after the drive database's, the transformer database's records are its own.
			Assert.Equal(ReturnType.No_Error, fx.Engine.ProjAction("DBGENERALINFO", "Trafo", "GL0", ref general));
			Assert.Equal(rows(trafoDb, "[General]"), general.GetLength(0));
		}
	}
}
