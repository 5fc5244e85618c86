using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DRAVEVIO.MCSize.UI;
using Xunit;

namespace DRAVEVIO.MCSize.Tests
{
	[Collection("app")]
	public class MotionTests
	{
		private readonly AppFixture fx;

		public MotionTests(AppFixture fx)
		{
			this.fx = fx;
		}

		/// <summary>A new project's main window with its mechanics node selected; the motion's id.</summary>
		private MainApp mechanics(out string motionId)
		{
			MainApp main = fx.StartNewProject();
			fx.Ui.Run(() =>
			{
				TreeView tree = (TreeView)AppFixture.Find(main, c => c is TreeView);
				TreeNode node = tree.Nodes[0];
				while (node.Tag.ToString() != "MS5")
					node = node.Nodes[0];
				AppFixture.Click(tree, node);
			});
			motionId = fx.AppProject.GetChildID("MS5");
			return main;
		}

		/// <summary>The user's edit of a box of the window: typed in, then left.</summary>
		private static void type(MainApp main, string box, string text)
		{
			TextBox input = AppFixture.Field<TextBox>(main, box);
			input.Text = text;
			input.Modified = true;
			typeof(Control).GetMethod("OnLeave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(input, new object[] { EventArgs.Empty });
		}

		[Fact]
		public void SimpleCyclicThirdsProfileMovesTenMetresInFiveSecondsAtThreeMetresPerSecond()
		{
			string motionId;
			MainApp main = mechanics(out motionId);
			string[] shown = fx.Ui.Run(() =>
			{
				// The 1/3-1/3-1/3 profile picked in its combo (from another one), then the inputs.
				ComboBox profile = AppFixture.Field<ComboBox>(main, "cboProfileType");
				profile.SelectedIndex = 1;
				profile.SelectedIndex = 0;
				type(main, "txtMovDist", "10");
				type(main, "txtMveTime", "5");
				type(main, "txtDwellTime", "1");
				return new[] { "txtMNResVel", "txtMNResAccelTime", "txtMNResDecelTime", "txtMNResAccel" }.Select(f => AppFixture.Field<TextBox>(main, f).Text).ToArray();
			});
			// 10 = v (T/3 / 2 + T/3 + T/3 / 2) with T = 5 s: v = 3 m/s, reached in 5/3 s (1.8 m/s²).
			Assert.Equal(new[] { "3", "1.667", "1.667", "1.8" }, shown);
			string[,] segments;
			fx.AppProject.GetUnitPar(motionId, "SegmentData", out segments);
			Assert.Equal(new[] { "2.5", "5", "2.5", "0" }, Enumerable.Range(0, segments.GetLength(0)).Select(i => segments[i, 2]));
		}

		[Fact]
		public void MultiformDutyCycleDialogKeepsItsSegmentsOnOkAndRestoresThemOnCancel()
		{
			string motionId;
			MainApp main = mechanics(out motionId);
			Func<string[,]> segments = () => { string[,] s; fx.AppProject.GetUnitPar(motionId, "SegmentData", out s); return s; };
			int before = segments().GetLength(0);
			// Dimension > Motion Profile (multiform duty): the last segment deleted from the grid's
			// row header menu (the model follows each edit), then OK; the same again, then Cancel.
			string[,] afterOk = null;
			foreach (string button in new[] { "btnOK", "btnCancel" })
			{
				Func<Form> dialog = fx.Open(AppFixture.Command(main, "Motion Profile").PerformClick, "OverloadConditions");
				int rows = segments().GetLength(0);
				fx.Ui.Run(() =>
				{
					DataGrid grid = AppFixture.Field<DataGrid>(dialog(), "GrdMotionProfile");
					System.Drawing.Rectangle last = grid.GetCellBounds(rows - 1, 0);
					typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
						.Invoke(grid, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 3, last.Y + last.Height / 2, 0) });
					AppFixture.Field<MenuItem>(dialog(), "cnuDeleteRow").PerformClick();
				});
				Assert.Equal(rows - 1, segments().GetLength(0));
				fx.Ui.Run(() => AppFixture.Field<Button>(dialog(), button).PerformClick());
				Assert.True(fx.Ui.WaitFor(() => dialog() == null), "the motion profile dialog did not close");
				afterOk = afterOk ?? segments();
			}
			Assert.Equal(before - 1, afterOk.GetLength(0));
			Assert.Equal(afterOk, segments());
			Assert.Equal("1", AppFixture.Par(fx.AppProject, motionId, "LoadType"));
		}
	}
}
