using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DRAVEVIO.MCSize.Globals;
using DRAVEVIO.MCSize.UI;
using DRAVEVIODriveSizeLib2;
using Xunit;

namespace DRAVEVIO.MCSize.Tests
{
	[Collection("app")]
	public class DriveChainTests
	{
		private readonly AppFixture fx;

		public DriveChainTests(AppFixture fx)
		{
			this.fx = fx;
		}

		/// <summary>
		/// A command of the Edit menu, clicked; returns once the window's tree holds the expected
		/// shape: each node's tag, its children in brackets, e.g. "TR1(IN2(MO3(RN4(MS5))))".
		/// </summary>
		private void edit(MainApp main, string command, string expected)
		{
			TreeView tree = fx.Ui.Run(() => (TreeView)AppFixture.Find(main, c => c is TreeView));
			string shape(TreeNodeCollection nodes) => string.Join(",", nodes.Cast<TreeNode>().Select(n => n.Tag + (n.Nodes.Count > 0 ? "(" + shape(n.Nodes) + ")" : "")));
			fx.Ui.Post(AppFixture.Command(main, command).PerformClick);
			fx.Ui.WaitFor(() => shape(tree.Nodes) == expected, 5000);
			Assert.Equal(expected, fx.Ui.Run(() => shape(tree.Nodes)));
			Assert.EndsWith("* ]", fx.Ui.Run(() => main.Text));
		}

		/// <summary>A left click on the unit's node in the window's tree.</summary>
		private void select(MainApp main, string unitId)
		{
			fx.Ui.Run(() =>
			{
				TreeView tree = (TreeView)AppFixture.Find(main, c => c is TreeView);
				IEnumerable<TreeNode> all(TreeNodeCollection nodes) => nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(all(n.Nodes)));
				AppFixture.Click(tree, all(tree.Nodes).Single(n => n.Tag.ToString() == unitId));
			});
		}

		/// <summary>The project's units as "id &lt; father id".</summary>
		private string[] units()
		{
			string[,] tree;
			fx.AppProject.GetUnitTree(out tree);
			return Enumerable.Range(0, tree.GetLength(0)).Select(i => tree[i, 3] + " < " + tree[i, 4]).ToArray();
		}

		[Fact]
		public void DriveMotorMechanicsAddsADriveChainUnderTheTransformer()
		{
			MainApp main = fx.StartNewProject();
			edit(main, "Drive + Motor + Mechanics", "TR1(IN2(MO3(RN4(MS5))),IN7(MO8(RN9(MS10))))");
			Assert.Equal(new[] { "TR1 < GL0", "IN2 < TR1", "MO3 < IN2", "RN4 < MO3", "MS5 < RN4", "MN6 < MS5",
				"IN7 < TR1", "MO8 < IN7", "RN9 < MO8", "MS10 < RN9", "MN11 < MS10" }, units());
			// A single drive (product type 0) like the first.
			Assert.Equal("0", AppFixture.Par(fx.AppProject, "IN7", "ProdTypes"));
		}

		[Fact]
		public void SupplyDriveMotorMechanicsAddsASupplyWithItsDriveChain()
		{
			// File > New (not saving) before the host starts the new project, as the program expects:
			// it clears the selected unit, whose id the regenerative tree may lack.
			MainApp open = fx.Ui.Run(() => Application.OpenForms.OfType<MainApp>().SingleOrDefault(f => f.Visible));
			if (open != null)
			{
				fx.Requests.Clear();
				fx.Ui.Post(open.Menu.MenuItems[0].MenuItems[0].PerformClick);
				fx.AnswerMessageBox("Save changes", DialogResult.No);
				Assert.True(fx.Ui.WaitFor(() => fx.Requests.Contains(dsRequestEnum.dsOPEN)));
			}
			MainApp main = fx.StartNewProject(regenerative: true);
			edit(main, "Supply+Drive+Motor+Mechanics", "TR1(SU2(IN3(MO4(RN5(MS6)))),SU8(IN9(MO10(RN11(MS12)))))");
			Assert.Equal(new[] { "SU8 < TR1", "IN9 < SU8", "MO10 < IN9", "RN11 < MO10", "MS12 < RN11", "MN13 < MS12" }, units().Skip(7));
			// Both regenerative (product type 1), like the first supply and drive.
			Assert.All(new[] { "SU2", "IN3", "SU8", "IN9" }, id => Assert.Equal("1", AppFixture.Par(fx.AppProject, id, "ProdTypes")));
			// The transformer, which every project has, stays selected for the tests after.
			select(main, "TR1");
		}

		[Fact]
		public void ConvertToLineConverterMovesTheDriveWithItsChainUnderANewSupply()
		{
			MainApp main = fx.StartNewProject();
			Assert.Equal(ReturnType.AllOK, fx.AppProject.SetUnitPar("IN2", "Amount", AppFixture.Cell("3")));
			Assert.Equal(ReturnType.AllOK, fx.AppProject.SetUnitPar("MS5", "LoadMass", AppFixture.Cell("30")));
			select(main, "IN2");
			edit(main, "ConvertToLineConverter", "TR1(SU7(IN18(MO19(RN20(MS21)))))");
			Assert.Equal(new[] { "TR1 < GL0", "SU7 < TR1", "IN18 < SU7", "MO19 < IN18", "RN20 < MO19", "MS21 < RN20", "MN22 < MS21" }, units());
			// The drive and its load as they were, now regenerative like the new supply.
			Assert.Equal("3", AppFixture.Par(fx.AppProject, "IN18", "Amount"));
			Assert.Equal("30", AppFixture.Par(fx.AppProject, "MS21", "LoadMass"));
			Assert.All(new[] { "SU7", "IN18" }, id => Assert.Equal("1", AppFixture.Par(fx.AppProject, id, "ProdTypes")));
		}
	}
}
