using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DRAVEVIO.MCSize.Globals;
using DRAVEVIO.MCSize.UI;
using DRAVEVIO.MCSize.UI.Controls;
using Xunit;

namespace DRAVEVIO.MCSize.Tests
{
	[Collection("app")]
	public class ResultTests
	{
		private readonly AppFixture fx;

		public ResultTests(AppFixture fx)
		{
			this.fx = fx;
		}

		/// <summary>The rows of a grid of the project, its non-empty cells each.</summary>
		private static string[][] rows(string[,] grid)
		{
			return Enumerable.Range(0, grid.GetLength(0))
				.Select(i => Enumerable.Range(0, grid.GetLength(1)).Select(j => grid[i, j]).Where(c => c.Trim() != "").ToArray()).ToArray();
		}

		[Fact]
		public void DimensioningResultDialogShowsTheDrivesResultGrid()
		{
			MainApp main = fx.StartNewProject();
			string[,] none = null, grid, type;
			Assert.Equal(ReturnType.Success, fx.AppProject.ProjAction("Calculate", "subtree", "TR1", ref none));
			fx.Ui.Run(() =>
			{
				TreeView tree = (TreeView)AppFixture.Find(main, c => c is TreeView);
				AppFixture.Click(tree, tree.Nodes[0].Nodes[0]);
			});

			// Results > Dimensioning Result opens the dialog modally.
			Func<Form> dialog = fx.Open(AppFixture.Command(main, "Dimensioning Result").PerformClick, "DriveResult");
			string typeShown = fx.Ui.Run(() => dialog().Controls.Find("lblTypeDesVal", true).Single().Text);
			DataTable table = fx.Ui.Run(() => (DataTable)((MCSizeGrid)dialog().Controls.Find("grdResult", true).Single()).Grid.DataSource);
			fx.Ui.Run(() => ((Button)AppFixture.Find(dialog(), c => c.Text == "&Return")).PerformClick());
			Assert.True(fx.Ui.WaitFor(() => dialog() == null), "the result dialog did not close");

			fx.AppProject.GetUnitResult("IN2", "TypeDesignation", out type);
			Assert.Equal(type[0, 0], typeShown);
			Assert.Equal(ReturnType.AllOK, fx.AppProject.GetUnitGridResult("IN2", "ResultGrid", out grid));
			Assert.True(grid.GetLength(0) > 2);
			// Row 0 of the project's grid titles the columns.
			Assert.Equal(Enumerable.Range(0, grid.GetLength(1)).Select(j => grid[0, j]), table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
			Assert.Equal(Enumerable.Range(1, grid.GetLength(0) - 1).Select(i => Enumerable.Range(0, grid.GetLength(1)).Select(j => grid[i, j])),
				table.Rows.Cast<DataRow>().Select(r => r.ItemArray.Cast<string>()));
		}

		[Fact]
		public void ReportOfADimensionedDriveHoldsItsRequirementsCatalogueDataAndResults()
		{
			fx.NewEngineProject(ProductType.MCSD);
			string[,] none = null, requirements, catalogue, results, type;
			Assert.Equal(ReturnType.Success, fx.Engine.ProjAction("Calculate", "subtree", "TR1", ref none));

			// Results > Reports (MainApp.projectReports): a preview, which the Excel stand-in writes
			// out as text under the workbook's name.
			string shown = Path.Combine(Path.GetTempPath(), "report.txt");
			File.Delete(shown);
			string[,] file = { { "" } };
			Assert.Equal(ReturnType.OK, fx.Engine.ProjAction("PrintReportPreview", "unit", "IN2", ref file));
			// A line of the sheet holds the cells when they stand side by side there, blank cells aside.
			string[] report = File.ReadAllLines(shown).Select(line => "\t" + string.Join("\t", line.Split('\t').Where(c => c.Trim() != "")) + "\t").ToArray();
			Func<string[], bool> holds = cells => report.Any(line => line.Contains("\t" + string.Join("\t", cells) + "\t"));

			fx.Engine.GetUnitResult("IN2", "TypeDesignation", out type);
			Assert.True(holds(new[] { "Type", type[0, 0] }));
			fx.Engine.GetRequirementGrid("IN2", "REQ", out requirements);
			fx.Engine.GetUnitGridResult("IN2", "Catalog", out catalogue);
			fx.Engine.GetUnitGridResult("IN2", "ResultGrid", out results);
			// Label and value of each requirement and catalogue row; each row of the result grid
			// below its column titles.
			Assert.All(rows(requirements).Concat(rows(catalogue)).Select(r => r.Take(2).ToArray()).Concat(rows(results).Skip(1)),
				cells => Assert.True(holds(cells), string.Join(" ", cells)));
		}
	}
}
