using System;
using System.Linq;
using System.Windows.Forms;
using DRAVEVIO.MCSize.UI;
using Xunit;

namespace DRAVEVIO.MCSize.Tests
{
	[Collection("app")]
	public class TreeEditingTests
	{
		private readonly AppFixture fx;

		public TreeEditingTests(AppFixture fx)
		{
			this.fx = fx;
		}

		/// <summary>
		/// A right-click on the node, then a click on the context menu's entry unless it is greyed
		/// (false then). The click is queued, so that a message box it opens cannot block the test.
		/// </summary>
		private bool menu(TreeView tree, Func<TreeNode> node, string entry)
		{
			MenuItem item = fx.Ui.Run(() =>
			{
				AppFixture.Click(tree, node(), MouseButtons.Right);
				return tree.ContextMenu.MenuItems.Cast<MenuItem>().Single(m => m.Text == entry);
			});
			if (!fx.Ui.Run(() => item.Enabled))
				return false;
			fx.Ui.Post(item.PerformClick);
			return true;
		}

		[Fact]
		public void DrivesAreCopiedPastedCutAndDeletedButTheLastDriveStays()
		{
			MainApp main = fx.StartNewProject();
			TreeView tree = fx.Ui.Run(() => (TreeView)AppFixture.Find(main, c => c is TreeView));
			// The tree is built anew after each change; it shows the transformer and n drive chains
			// of four nodes each.
			Func<TreeNode> transformer = () => tree.Nodes[0], first = () => tree.Nodes[0].Nodes[0], second = () => tree.Nodes[0].Nodes[1];
			Func<int, bool> drives = n => fx.Ui.WaitFor(() => tree.GetNodeCount(true) == 1 + 4 * n);

			// The only drive of a single drive project can be copied, not cut or deleted.
			Assert.False(menu(tree, first, "Cut"));
			Assert.False(menu(tree, first, "Delete"));
			Assert.True(menu(tree, first, "Copy"));
			// Pasted onto the transformer, the copy is a second drive chain.
			Assert.True(menu(tree, transformer, "Paste"));
			Assert.True(drives(2));
			Assert.True(menu(tree, second, "Cut"));
			Assert.True(drives(1));
			Assert.True(menu(tree, transformer, "Paste"));
			Assert.True(drives(2));
			Assert.True(menu(tree, second, "Delete"));
			Assert.True(drives(1));
			Assert.False(menu(tree, first, "Delete"));
			string[,] units;
			fx.AppProject.GetUnitTree(out units);
			Assert.Single(Enumerable.Range(0, units.GetLength(0)).Where(i => units[i, 0] == "IN"));
		}
	}
}
