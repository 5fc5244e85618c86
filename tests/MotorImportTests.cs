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
	public class MotorImportTests
	{
		private readonly AppFixture fx;

		public MotorImportTests(AppFixture fx)
		{
			this.fx = fx;
		}

		/// <summary>
		/// The user's workbook: the template, its sheets' rows below each header line. File > Import >
		/// Servo motors / Induction motors after the file dialog (MainApp.ImportUserMotors): the
		/// import dialog, Next>> to the curves (induction), Import, OK to both questions.
		/// </summary>
		private void import(ImportType type, string template, params string[][] sheets)
		{
			string[] lines = File.ReadAllLines(Path.Combine(Path.GetDirectoryName(typeof(ImportMotor).Assembly.Location), "Templates", template));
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

		[Fact]
		public void ImportedServoAndInductionMotorsAreTheOnesDimensioningSelects()
		{
			string database = Path.Combine(Path.GetDirectoryName(typeof(ImportMotor).Assembly.Location), "system", "UserMot.accdb"), kept = database + ".kept";
			File.Copy(database, kept, true);
			try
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
			}
			finally
			{
				File.Copy(kept, database, true);
				File.Delete(kept);
			}
		}
	}
}
