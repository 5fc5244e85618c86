/*
 * Walks the main window's unit tree for a new project and selects each node as a click does. For
 * each node it checks that the visible group box has that unit's screen title. It also checks that
 * the values shown by the screen's inputs and specification grids match the project's requirement
 * grids. The screens table maps the first two characters of a node's Tag to the expected title.
 * shown collects the displayed values by parameter name, recursing through the visible containers.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DRAVEVIO.MCSize.UI;
using DRAVEVIO.MCSize.UI.Controls;
using Xunit;

namespace DRAVEVIO.MCSize.Tests
{
	[Collection("app")]
	public class MainWindowTests
	{
		/// <summary>
		/// An id such as "MO3" gives "Motor load". The table's count is also the expected length of
		/// the tree's first-child chain.
		/// </summary>
		private static readonly Dictionary<string, string> screens = new Dictionary<string, string>
			{ { "TR", "Transformer" }, { "IN", "Drive" }, { "MO", "Motor load" }, { "RN", "Reduction 1" }, { "MS", "Mechanics" } };
		private readonly AppFixture fx;

		public MainWindowTests(AppFixture fx)
		{
			this.fx = fx;
		}

		/// <summary>
		/// What the visible screens show per parameter: inputs tagged with the parameter name, and
		/// the rows of the specification grids (value, parameter name).
		/// </summary>
		private static void shown(Control parent, Dictionary<string, string> values)
		{
			foreach (Control control in parent.Controls)
			{
				// Hidden controls and everything inside them are skipped, so only the screen on
				// display is read.
				if (!control.Visible)
					continue;
				if (control is MCSizeGrid grid)
				{
					// A grid row maps its Default column, the parameter name, to its Value. A grid
					// whose source is not a DataTable adds nothing.
					if (grid.Grid.DataSource is DataTable table)
						foreach (DataRow row in table.Rows)
							values[(string)row["Default"]] = (string)row["Value"];
				}
				else if (control.Tag is string tag && (control is TextBox || control is ComboBox || control is InertiaProvider))
					values[tag] = control.Text;
				else
					shown(control, values);
			}
		}

		[Fact]
		public void SelectingEachNodeShowsItsScreenFilledFromTheProject()
		{
			MainApp main = fx.StartNewProject();
			TreeView tree = fx.Ui.Run(() => (TreeView)AppFixture.Find(main, c => c is TreeView));
			List<TreeNode> nodes = fx.Ui.Run(() =>
			{
				List<TreeNode> all = new List<TreeNode>();
				// Takes only the first child at each level and stops at a node without children.
				for (TreeNodeCollection level = tree.Nodes; level.Count > 0; level = level[0].Nodes)
					all.Add(level[0]);
				return all;
			});
			Assert.Equal(screens.Count, nodes.Count);

			foreach (TreeNode node in nodes)
			{
				string id = node.Tag.ToString();
				Dictionary<string, string> values = new Dictionary<string, string>();
				string[] titles = fx.Ui.Run(() =>
				{
					AppFixture.Click(tree, node);
					Assert.Same(node, tree.SelectedNode);
					foreach (GroupBox group in main.Controls.OfType<GroupBox>().Where(g => g.Visible))
						shown(group, values);
					return main.Controls.OfType<GroupBox>().Where(g => g.Visible).Select(g => g.Text).ToArray();
				});
				// Intersect drops visible group boxes that are not screens, so exactly one screen
				// title must remain.
				Assert.Equal(new[] { screens[id.Substring(0, 2)] }, titles.Intersect(screens.Values));

				// Every parameter of the unit that the screen shows has the project's value; the
				// specification rows are all shown.
				int compared = 0;
				foreach (string gridName in new[] { "REQ", "LOAD" })
				{
					string[,] grid;
					// A grid the project does not return AllOK for is skipped for this unit.
					if (fx.AppProject.GetRequirementGrid(id, gridName, out grid) != DRAVEVIO.MCSize.Globals.ReturnType.AllOK)
						continue;
					for (int i = 0; i < grid.GetLength(0); i++)
					{
						// Column 3 holds the parameter name and column 1 its value. Every REQ row
						// must be shown, while LOAD rows are compared only when shown.
						if (gridName == "REQ")
							Assert.True(values.ContainsKey(grid[i, 3]), id + " does not show " + grid[i, 3]);
						if (!values.ContainsKey(grid[i, 3]))
							continue;
						Assert.True(grid[i, 1] == values[grid[i, 3]], id + " " + grid[i, 3] + ": shows " + values[grid[i, 3]] + " for " + grid[i, 1]);
						compared++;
					}
				}
				// Without this check, a screen matching nothing would pass vacuously.
				Assert.True(compared > 0, id + " shows no value of the project");
			}
		}
	}
}
