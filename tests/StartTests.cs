using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DRAVEVIO.MCSize.UI;
using Xunit;

namespace DRAVEVIO.MCSize.Tests
{
	[Collection("app")]
	public class StartTests
	{
		private readonly AppFixture fx;

		public StartTests(AppFixture fx)
		{
			this.fx = fx;
		}

		[Fact]
		public void NewSingleDriveProjectShowsTheDefaultDriveChain()
		{
			fx.Requests.Clear();
			MainApp main = fx.StartNewProject();

			// The window's tree: one chain TR > IN > MO > RN > MS (motion shares the mechanics screen).
			List<string> chain = fx.Ui.Run(() =>
			{
				List<string> tags = new List<string>();
				TreeNodeCollection nodes = ((TreeView)AppFixture.Find(main, c => c is TreeView)).Nodes;
				while (nodes.Count == 1)
				{
					tags.Add(nodes[0].Tag.ToString());
					nodes = nodes[0].Nodes;
				}
				Assert.Empty(nodes);
				return tags;
			});
			Assert.Equal(new[] { "TR", "IN", "MO", "RN", "MS" }, chain.Select(id => id.Substring(0, 2)));
			Assert.Equal("DriveSize/MCSize Single drive [ Untitled ]", fx.Ui.Run(() => main.Visible ? main.Text : null));
			Assert.Empty(fx.Requests);

			// The project behind it: the same units, each under the one before, and the motion under the mechanics.
			string[,] tree;
			fx.AppProject.GetUnitTree(out tree);
			chain.Add(tree[tree.GetLength(0) - 1, 3]);
			Assert.Equal(new[] { "TR", "IN", "MO", "RN", "MS", "MN" }, chain.Select(id => id.Substring(0, 2)));
			Assert.Equal(chain, Enumerable.Range(0, tree.GetLength(0)).Select(i => tree[i, 3]));
			Assert.Equal(new[] { "GL0" }.Concat(chain.Take(5)), Enumerable.Range(0, tree.GetLength(0)).Select(i => tree[i, 4]));
		}
	}
}
