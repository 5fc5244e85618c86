using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DRAVEVIO.MCSize.Globals;
using DRAVEVIO.MCSize.Import.Dialogs;
using Xunit;

namespace DRAVEVIO.MCSize.Tests
{
	[Collection("app")]
	public class ImportTests
	{
		private readonly AppFixture fx;

		public ImportTests(AppFixture fx)
		{
			this.fx = fx;
		}

		[Fact]
		public void ImportedGearheadsAreTheOnesTheGearheadSelectionLists()
		{
			// The user's workbook: the template with two gearheads of a family the catalogue lacks.
			string folder = Path.GetDirectoryName(typeof(ImportMotor).Assembly.Location);
			string[] gearheads = { "PGX70-1-4\tPGX\t4\t1.1\t1\t3000\t6000\t3.5\t5.6\t750\t14\t22\t2.5E-05\t7\t0.97",
				"PGX70-2-16\tPGX\t16\t0.4\t2\t3000\t6000\t1.2\t1.9\t187.5\t15\t24\t1.8E-05\t9\t0.94" };
			string workbook = Path.Combine(Path.GetTempPath(), "UserGearheads.xls");
			File.WriteAllLines(workbook, File.ReadAllLines(Path.Combine(folder, "Templates", "UserGearheads.xls")).Concat(gearheads));
			string database = Path.Combine(folder, "system", "UserGear.accdb"), kept = database + ".kept";
			File.Copy(database, kept, true);
			try
			{
				// File > Import > Gear heads after the file dialog (MainApp.ImportUserGears): the
				// import dialog, Import, OK to the overwrite question and to the restart notice.
				fx.Ui.Post(() => new DRAVEVIO.MCSize.Import.AppInterface().OpenProject(workbook, ImportType.GEARHEAD));
				Func<Form> dialog = () => Application.OpenForms.OfType<ImportMotor>().SingleOrDefault();
				Assert.True(fx.Ui.WaitFor(() => dialog() != null), "the import dialog did not open");
				fx.Ui.Post(() => ((Button)AppFixture.Find(dialog(), c => c.Text == "Import")).PerformClick());
				fx.AnswerMessageBox("overwrite existing database", DialogResult.OK);
				fx.AnswerMessageBox("Database updated", DialogResult.OK);
				Assert.True(fx.Ui.WaitFor(() => dialog() == null), "the import dialog did not close");

				// After the restart: the list of the gearhead selection on the reduction screen.
				fx.NewEngineProject(ProductType.MCSD);
				string[,] list = null;
				Assert.Equal(ReturnType.No_Error, fx.Engine.ProjAction("UserSelection", "GetList", "USERGEAR", ref list));
				Assert.Equal(gearheads, Enumerable.Range(0, list.GetLength(0)).Select(i => string.Join("\t", Enumerable.Range(0, list.GetLength(1)).Select(j => list[i, j]))));
			}
			finally
			{
				File.Copy(kept, database, true);
				File.Delete(kept);
			}
		}
	}
}
