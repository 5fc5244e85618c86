using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DRAVEVIO.MCSize.Globals;
using DRAVEVIO.MCSize.UI;
using Xunit;
using Chart = System.Windows.Forms.DataVisualization.Charting.Chart;

namespace DRAVEVIO.MCSize.Tests
{
	[Collection("app")]
	public class SelectionTests
	{
		private readonly AppFixture fx;

		public SelectionTests(AppFixture fx)
		{
			this.fx = fx;
		}

		/// <summary>Selects the node of the unit in the window's tree, as a click does.</summary>
		private void select(MainApp main, string unitId)
		{
			fx.Ui.Run(() =>
			{
				TreeView tree = (TreeView)AppFixture.Find(main, c => c is TreeView);
				TreeNode node = tree.Nodes[0];
				while (node.Tag.ToString() != unitId)
					node = node.Nodes[0];
				AppFixture.Click(tree, node);
			});
		}

		/// <summary>A new project, dimensioned, with the given node selected in the window.</summary>
		private MainApp dimensioned(string unitId)
		{
			MainApp main = fx.StartNewProject();
			string[,] none = null;
			Assert.Equal(ReturnType.Success, fx.AppProject.ProjAction("Calculate", "subtree", "TR1", ref none));
			select(main, unitId);
			return main;
		}

		/// <summary>Opens a dialog from the window's menu (modal: its loop runs on the UI thread).</summary>
		private Func<Form> open(MainApp main, string item, string dialogName)
		{
			return fx.Open(AppFixture.Command(main, item).PerformClick, dialogName);
		}

		private string result(string unitId, string name)
		{
			string[,] value;
			fx.AppProject.GetUnitResult(unitId, name, out value);
			return value[0, 0];
		}

		[Fact]
		public void ManualSelectionMakesTheChosenCatalogueMotorTheSelection()
		{
			MainApp main = dimensioned("MO3");
			Func<Form> dialog = open(main, "Manual Selection", "UserSelection");
			// The list numbers its rows from the engine's choice (0); the user picks the motor two
			// sizes below it (checked once the dialog has closed), then OK (the pointer on it), and Yes
			// to the question.
			string[,] list = fx.Ui.Run(() => AppFixture.Field<string[,]>(dialog(), "calcList"));
			int row = Enumerable.Range(0, list.GetLength(0)).First(i => list[i, 1] == "-2" || i == list.GetLength(0) - 1);
			fx.Ui.Post(() =>
			{
				AppFixture.Field<DataGrid>(dialog(), "grdData").CurrentCell = new DataGridCell(row, 2);
				Button ok = AppFixture.Field<Button>(dialog(), "btnOk");
				Cursor.Position = ok.PointToScreen(new System.Drawing.Point(ok.Width / 2, ok.Height / 2));
				ok.PerformClick();
			});
			fx.AnswerMessageBox("Are you sure you want to change the unit", DialogResult.Yes);
			Assert.True(fx.Ui.WaitFor(() => dialog() == null), "the manual selection did not close");
			// Back to the transformer: a new project opens on the node selected last, and the
			// motor's screen marks its project as changed.
			select(main, "TR1");

			Assert.Equal("-2", list[row, 1]);
			Assert.Equal(list[row, 2], result("MO3", "TypeDesignation"));
			Assert.Equal(State.Manual.ToString(), result("MO3", "Selection"));
		}

		[Fact]
		public void GraphsAndUnitsSelectedShowTheDimensionedUnits()
		{
			MainApp main = dimensioned("IN2");
			// Results > Graphs on the drive: its type and its current curves, the actual current first.
			Func<Form> dialog = open(main, "Graphs", "Graphs");
			HashList graphs;
			fx.AppProject.GetUnitGraphResult("IN2", "InverterGraph", out graphs);
			fx.Ui.Run(() =>
			{
				Chart chart = (Chart)AppFixture.Find(AppFixture.Field<Control>(dialog(), "graphMaster"), c => c is Chart);
				string type = AppFixture.Field<Label>(dialog(), "lblMasterType").Text;
				((Button)AppFixture.Find(dialog(), c => c.Text == "Return")).PerformClick();
				Assert.Equal(result("IN2", "TypeDesignation"), type);
				Assert.Equal(((ArrayList)graphs["ActualCurrentGraph"]).Cast<FloatPoint>().Select(p => new { p.X, p.Y }),
					chart.Series[0].Points.Select(p => new { X = (float)p.XValue, Y = (float)p.YValues[0] }));
			});
			Assert.True(fx.Ui.WaitFor(() => dialog() == null), "the graphs did not close");

			// Results > Units Selected: the selected units, motion, reduction and mechanics aside.
			dialog = open(main, "Units Selected", "ListSelected");
			DataTable table = fx.Ui.Run(() => (DataTable)AppFixture.Field<DataGrid>(dialog(), "grdData").DataSource);
			fx.Ui.Run(() => ((Button)AppFixture.Find(dialog(), c => c.Text == "&Return")).PerformClick());
			Assert.True(fx.Ui.WaitFor(() => dialog() == null), "the units selected did not close");
			Assert.Equal(new[] { "TR1", "IN2", "MO3" }.Select(id => new[] { result(id, "TypeDesignation"), AppFixture.Par(fx.AppProject, id, "Name"), "MCSize" }),
				table.Rows.Cast<DataRow>().Select(r => r.ItemArray.Skip(3).Cast<string>().ToArray()));
		}
	}
}
