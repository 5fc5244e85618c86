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
		private static readonly string folder = Path.GetDirectoryName(typeof(ImportMotor).Assembly.Location);
		private readonly AppFixture fx;

		public ImportTests(AppFixture fx)
		{
			this.fx = fx;
		}

		/// <summary>
		/// The user's workbook: the template, its sheets' rows below each header line. File > Import >
		/// Servo motors / Induction motors / Gear heads after the file dialog (MainApp.ImportUserMotors,
		/// ImportUserGears): the import dialog, Next>> to the curves (induction), Import, OK to the
		/// overwrite question and to the restart notice.
		/// </summary>
		private void import(ImportType type, string template, params string[][] sheets)
		{
			string[] lines = File.ReadAllLines(Path.Combine(folder, "Templates", template));
			string workbook = Path.Combine(Path.GetTempPath(), template);
			File.WriteAllLines(workbook, sheets.SelectMany((rows, i) => lines.Skip(2 * i).Take(2).Concat(rows)));
			fx.Ui.Post(() => new DRAVEVIO.MCSize.Import.AppInterface().OpenProject(workbook, type));
			Func<Form> dialog = () => Application.OpenForms.OfType<ImportMotor>().SingleOrDefault();
			Assert.True(fx.Ui.WaitFor(() => dialog() != null), "the import dialog did not open");
			if (sheets.Length > 1)
				fx.Ui.Run(() => ((Button)AppFixture.Find(dialog(), c => c.Text == "Next>>")).PerformClick());
			fx.Ui.Post(() => ((Button)AppFixture.Find(dialog(), c => c.Text == "Import")).PerformClick());
			fx.AnswerMessageBox("overwrite existing database", DialogResult.OK);
			fx.AnswerMessageBox("Database updated", DialogResult.OK);
			Assert.True(fx.Ui.WaitFor(() => dialog() == null), "the import dialog did not close");
		}

		/// <summary>The steps, on the shipped user database, which is put back afterwards.</summary>
		private static void withDatabase(string database, System.Action steps)
		{
			string path = Path.Combine(folder, "system", database), kept = path + ".kept";
			File.Copy(path, kept, true);
			try
			{
				steps();
			}
			finally
			{
				File.Copy(kept, path, true);
				File.Delete(kept);
			}
		}

		[Fact]
		public void ImportedGearheadsAreTheOnesTheGearheadSelectionLists()
		{
			// Two gearheads of a family the catalogue lacks.
			string[] gearheads = { "PGX70-1-4\tPGX\t4\t1.1\t1\t3000\t6000\t3.5\t5.6\t750\t14\t22\t2.5E-05\t7\t0.97",
				"PGX70-2-16\tPGX\t16\t0.4\t2\t3000\t6000\t1.2\t1.9\t187.5\t15\t24\t1.8E-05\t9\t0.94" };
			withDatabase("UserGear.accdb", () =>
			{
				import(ImportType.GEARHEAD, "UserGearheads.xls", gearheads);

				// After the restart: the list of the gearhead selection on the reduction screen.
				fx.NewEngineProject(ProductType.MCSD);
				string[,] list = null;
				Assert.Equal(ReturnType.No_Error, fx.Engine.ProjAction("UserSelection", "GetList", "USERGEAR", ref list));
				Assert.Equal(gearheads, Enumerable.Range(0, list.GetLength(0)).Select(i => string.Join("\t", Enumerable.Range(0, list.GetLength(1)).Select(j => list[i, j]))));
			});
		}

		[Fact]
		public void ImportedServoAndInductionMotorsAreTheOnesDimensioningSelects()
		{
			withDatabase("UserMot.accdb", () =>
			{
				import(ImportType.SERVO_MOTOR, "UserServoMotors.xls", new[] {
					"IMP-S140\tIMP 140-25\tImported servo\t400\t125\t4.451\t6\t2500\t7.91\t20\t17\t70\t70\t35\t2070\t2480\t2760\tIC410\tF\t2.15\t1\t0.0019\t0.13\t0.006\t0.55\t130" });
				import(ImportType.INDUCTION_MOTOR, "UserInductionMotors.xls", new[] {
					"IMP-A132\tIMP 132M-4\tImported AC\tD\t400\t50\t7.5\t4\t1455\t14.9\t49.2\t90.4\t0.81\t3\tB\t4500\tIC411\tIMP-IC411\t0.035" },
					new[] { 0, 0.2, 0.5, 1 }.Select((f, i) => "IMP-IC411\tIC411\tB\t" + f + "\t" + new[] { 0.45, 0.65, 0.85, 1 }[i]).ToArray());

				// After the restart: a conveyor of 20 kg against 1000 N through an 8:1 gear box, its
				// motor a user servo motor (type 4), then a user induction motor (type 5).
				foreach (string[] motor in new[] { new[] { "4", "IMP 140-25" }, new[] { "5", "IMP 132M-4" } })
				{
					fx.NewEngineProject(ProductType.MCSD);
					Assert.Equal(ReturnType.AllOK, fx.Engine.SetUnitPar("MS5", "LoadMass", AppFixture.Cell("20")));
					Assert.Equal(ReturnType.AllOK, fx.Engine.SetUnitPar("MS5", "OpposingForce", AppFixture.Cell("1000")));
					Assert.Equal(ReturnType.AllOK, fx.Engine.SetUnitPar("RN4", "R1RequiredType", AppFixture.Cell("2")));
					Assert.Equal(ReturnType.AllOK, fx.Engine.SetUnitPar("RN4", "R1GearRatio", AppFixture.Cell("8")));
					Assert.Equal(ReturnType.AllOK, fx.Engine.SetUnitPar("MO3", "RequiredType", AppFixture.Cell(motor[0])));
					string[,] none = null, type;
					Assert.Equal(ReturnType.Success, fx.Engine.ProjAction("Calculate", "subtree", "TR1", ref none));
					fx.Engine.GetUnitResult("MO3", "TypeDesignation", out type);
					Assert.Equal(motor[1], type[0, 0]);
				}
			});
		}
	}
}
