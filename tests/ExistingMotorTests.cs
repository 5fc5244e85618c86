using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DRAVEVIO.MCSize.Globals;
using DRAVEVIO.MCSize.UI;
using DRAVEVIO.MCSize.UI.Controls;
using Xunit;

namespace DRAVEVIO.MCSize.Tests
{
	[Collection("app")]
	public class ExistingMotorTests
	{
		// The user's own servo motor, as typed into the Existing Motor dialog (enumerations by their item text).
		private static readonly Dictionary<string, string> myServo = new Dictionary<string, string> {
			{ "ServoCatTypeDes", "MyServo" }, { "ServoCatVoltage", "400" }, { "ServoCatFrequency", "100" }, { "ServoCatPn", "5" },
			{ "ServoCatPoles", "4" }, { "ServoCatSpeed", "3000" }, { "ServoCatEff", "90" }, { "ServoCatICClass", "IC416" },
			{ "ServoCatTempriseclass", "F[<105K]" }, { "ServoCatMcs", "40" }, { "ServoCatMn", "35" }, { "ServoCatMp0", "100" },
			{ "ServoCatMp1", "90" }, { "ServoCatMp2", "80" }, { "ServoCatn1", "3000" }, { "ServoCatn2", "3500" }, { "ServoCatn3", "4000" },
			{ "ServoCatKt", "1.5" }, { "ServoCatInertia", "0.05" }, { "ServoCatLuv", "0.01" }, { "ServoCatRuv", "0.5" }, { "ServoCatEMF", "200" } };
		private readonly AppFixture fx;

		public ExistingMotorTests(AppFixture fx)
		{
			this.fx = fx;
		}

		/// <summary>The motor node of the window's drive chain selected, as a click selects it; its unit id.</summary>
		private string selectMotor(MainApp main)
		{
			return fx.Ui.Run(() =>
			{
				TreeView tree = (TreeView)AppFixture.Find(main, c => c is TreeView);
				AppFixture.Click(tree, tree.Nodes[0].Nodes[0].Nodes[0]);
				return tree.SelectedNode.Tag.ToString();
			});
		}

		/// <summary>A choice of the motor type in the specification grid (MainApp.UpdateDataGrid, the grid's combo handler).</summary>
		private static Action chooseType(MainApp main, string motorId, int type)
		{
			return () => typeof(MainApp).GetMethod("UpdateDataGrid", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(main, new object[] { motorId, "RequiredType", type, null });
		}

		/// <summary>Dimension > Dimension Unit; the motor's catalogue figures (name to value).</summary>
		private Dictionary<string, string> dimension(MainApp main, string motorId)
		{
			fx.Ui.Run(AppFixture.Command(main, "Dimension Unit").PerformClick);
			string[,] grid, type;
			Assert.Equal(ReturnType.AllOK, fx.AppProject.GetUnitGridResult(motorId, "Catalog", out grid));
			fx.AppProject.GetUnitResult(motorId, "TypeDesignation", out type);
			Dictionary<string, string> catalogue = Enumerable.Range(0, grid.GetLength(0)).ToDictionary(i => grid[i, 3], i => grid[i, 1]);
			catalogue["TypeDesignation"] = type[0, 0];
			return catalogue;
		}

		private Dictionary<string, string> catalogueShown(string motorId)
		{
			string[,] grid;
			fx.AppProject.GetRequirementGrid(motorId, "CATALOG", out grid);
			return Enumerable.Range(0, grid.GetLength(0)).Where(i => grid[i, 3].StartsWith("ServoCat")).ToDictionary(i => grid[i, 3], i => grid[i, 1]);
		}

		[Fact]
		public void ExistingMotorTypedByTheUserIsTheOneDimensionedAlsoAfterReopening()
		{
			MainApp main = fx.StartNewProject();
			// An 8:1 gear box, so that the catalogues hold motors for the load.
			fx.AppProject.SetUnitPar("RN4", "R1RequiredType", AppFixture.Cell("2"));
			fx.AppProject.SetUnitPar("RN4", "R1GearRatio", AppFixture.Cell("8"));
			string motorId = selectMotor(main);
			Assert.NotEqual("MyServo", dimension(main, motorId)["TypeDesignation"]);

			// ExistingServoMotor opens the dialog; the user's data, then OK.
			Func<Form> dialog = fx.Open(chooseType(main, motorId, (int)MotorType.ExistingServoMotor), "ExistingMotor");
			fx.Ui.Run(() =>
			{
				foreach (DataRow row in ((DataTable)((MCSizeGrid)dialog().Controls.Find("grdExistingMtr", true).Single()).Grid.DataSource).Rows)
					row[1] = myServo[(string)row[3]];
				((Button)AppFixture.Find(dialog(), c => c.Text == "&OK")).PerformClick();
			});
			Assert.True(fx.Ui.WaitFor(() => dialog() == null), "the existing motor dialog did not close");
			Assert.Equal(myServo, catalogueShown(motorId));

			// The motor dimensioned is the user's: its figures, converted as the engine does.
			Action<Dictionary<string, string>> isMyServo = catalogue =>
			{
				Assert.Equal("MyServo", catalogue["TypeDesignation"]);
				Assert.Equal("35", catalogue["Torque"]);
				Assert.Equal("0.05", catalogue["Jrot"]);
				Assert.Equal("4", catalogue["Poles"]);
				Assert.Equal("IC416", catalogue["Cooling"]);
			};
			isMyServo(dimension(main, motorId));

			// Saved and opened again: the dialog's values as entered, and the same motor.
			string folder = Path.GetTempPath(), name = "existing motor.mdd", projType = "mdd";
			fx.AppProject.SaveProject(Path.Combine(folder, name));
			fx.Ui.Run(() => fx.App.OpenProject(ref folder, ref name, ref projType));
			main = fx.Ui.Run(() => Application.OpenForms.OfType<MainApp>().Single());
			Assert.Equal(myServo, catalogueShown(selectMotor(main)));
			isMyServo(dimension(main, motorId));

			// Back to the catalogues: a servo motor, then an induction motor of the IEC 34 catalogue.
			fx.Ui.Run(chooseType(main, motorId, (int)MotorType.ServoMotor));
			string servo = dimension(main, motorId)["TypeDesignation"];
			fx.Ui.Run(chooseType(main, motorId, (int)MotorType.InductionMotor));
			string induction = dimension(main, motorId)["TypeDesignation"];
			Assert.DoesNotContain("[undefined]", new[] { servo, induction });
			Assert.Equal(3, new HashSet<string> { "MyServo", servo, induction }.Count);

			// The induction motor's manual selection list, in imperial units: a heading for each column.
			Assert.Equal(ReturnType.AllOK, fx.AppProject.SetUnitPar("GL0", "ParUnit", AppFixture.Cell("1")));
			string[,] headings = null, list = null;
			Assert.Equal(ReturnType.Success, fx.AppProject.ProjAction("UserSelection", "GetDef", motorId, ref headings));
			Assert.Equal(ReturnType.Success, fx.Ui.Run(() => fx.AppProject.ProjAction("UserSelection", "GetList", motorId, ref list)));
			Assert.Equal(list.GetLength(1), headings.GetLength(1));
			Assert.Equal("Thermal margin", headings[0, headings.GetLength(1) - 1]);
		}
	}
}
