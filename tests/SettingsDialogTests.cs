/*
 * Drives the Ambient Condition, Options and About dialogs through the main window's menu commands
 * on the UI thread. It checks what each dialog writes to the global unit GL0, the status bar, the
 * tree labels and the registry. open clicks a command and returns the opened form. close clicks a
 * button and polls until the form leaves Application.OpenForms. statusBar reads the first four
 * panels. The options test reads the METRIC and UNITNAME registry values first and writes them
 * back in a finally block, so a failed assertion still restores them.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DRAVEVIO.MCSize.Globals;
using DRAVEVIO.MCSize.UI;
using Microsoft.Win32;
using Xunit;

namespace DRAVEVIO.MCSize.Tests
{
	[Collection("app")]
	public class SettingsDialogTests
	{
		private readonly AppFixture fx;

		public SettingsDialogTests(AppFixture fx)
		{
			this.fx = fx;
		}

		/// <summary>Clicks a command of the main window's menus; returns the dialog it opens.</summary>
		private Form open(MainApp main, string command, string dialogName)
		{
			// fx.Open gives a lookup of the dialog; running it on the UI thread yields the form
			// itself, which close later looks for by reference.
			return fx.Ui.Run(fx.Open(AppFixture.Command(main, command).PerformClick, dialogName));
		}

		/// <summary>Clicks the dialog's button; waits until the dialog has closed.</summary>
		private void close(Form dialog, string button)
		{
			fx.Ui.Run(() => ((Button)AppFixture.Find(dialog, c => c is Button && c.Text == button)).PerformClick());
			Assert.True(fx.Ui.WaitFor(() => !Application.OpenForms.Cast<Form>().Contains(dialog)), dialog.Name + " did not close");
		}

		/// <summary>The texts of the window's status bar: altitude and transformer, drive, motor temperatures.</summary>
		private string[] statusBar(MainApp main)
		{
			// Panel order is altitude, then transformer, drive and motor temperature; later panels
			// are ignored.
			return fx.Ui.Run(() => ((StatusBar)AppFixture.Find(main, c => c is StatusBar)).Panels.Cast<StatusBarPanel>().Take(4).Select(p => p.Text).ToArray());
		}

		[Fact]
		public void AmbientConditionsReachTheProjectAndTheStatusBarWithTheAltitudeClamped()
		{
			MainApp main = fx.StartNewProject();
			Form ambient = open(main, "Ambient Condition", "Ambient");
			// Sets the Text of a box found by name at any depth of the dialog.
			Action<string, string> type = (box, text) => fx.Ui.Run(() => ambient.Controls.Find(box, true).Single().Text = text);
			type("txtAltitude", "9000");
			type("txtMotor", "35");

			// 9000 m is above the altitude's range: OK keeps the dialog open with the maximum.
			fx.Ui.Post(((Button)AppFixture.Find(ambient, c => c.Text == "&OK")).PerformClick);
			fx.AnswerMessageBox("Value too high", DialogResult.OK);
			// The rejected 9000 has been replaced in the box by the range's maximum, 5000.
			Assert.Equal("5000", fx.Ui.Run(() => ambient.Controls.Find("txtAltitude", true).Single().Text));
			close(ambient, "&OK");

			// The one altitude box sets all three altitude parameters.
			Assert.All(new[] { "AltitudeMotor", "AltitudeDrive", "AltitudeTrafo" }, par => Assert.Equal("5000", AppFixture.Par(fx.AppProject, "GL0", par)));
			Assert.Equal("35", AppFixture.Par(fx.AppProject, "GL0", "TemperatureMotor"));
			// Only the motor temperature moved from the default 40°C.
			Assert.Equal(new[] { "Altitude  5000 m", "40°C", "40°C", "35°C" }, statusBar(main));
		}

		[Fact]
		public void OptionsSwitchUnitsAndTreeLabels()
		{
			MainApp main = fx.StartNewProject();
			Assert.Equal(ReturnType.AllOK, fx.AppProject.SetUnitPar("IN2", "Name", AppFixture.Cell("Feed drive")));
			Func<string[]> labels = () => fx.Ui.Run(() =>
			{
				TreeView tree = (TreeView)AppFixture.Find(main, c => c is TreeView);
				return tree.Nodes.Cast<TreeNode>().Concat(tree.Nodes[0].Nodes.Cast<TreeNode>()).Select(n => n.Text).ToArray();
			});
			Action<string, string> options = (units, names) =>
			{
				Form dialog = open(main, "Options", "OptionsScreen");
				fx.Ui.Run(() =>
				{
					((RadioButton)AppFixture.Find(dialog, c => c.Text == units)).Checked = true;
					((RadioButton)AppFixture.Find(dialog, c => c.Text == names)).Checked = true;
				});
				close(dialog, "&OK");
			};
			string[] metric = { "Altitude  1000 m", "40°C", "40°C", "40°C" };
			// Metric defaults: 1000 m altitude and 40°C for all three temperatures.
			Assert.Equal(metric, statusBar(main));
			// Not dimensioned, the drive has no type designation yet.
			Assert.Equal(new[] { "[transformer]", "[drive]" }, labels());

			// The dialog writes the choice to the registry for the next projects: restored after.
			string key = Utility.MCSZ_REG_COMMON;
			// Read before the dialog changes them, so the finally block can put them back.
			object metricSetting = Registry.LocalMachine.OpenSubKey(key).GetValue("METRIC"), unitNameSetting = Registry.LocalMachine.OpenSubKey(key).GetValue("UNITNAME");
			try
			{
				options("Imperial", "Unit Name");
				// The registry holds both flags as the string "False".
				Assert.Equal(new object[] { "False", "False" }, new[] { "METRIC", "UNITNAME" }.Select(name => Registry.LocalMachine.OpenSubKey(key).GetValue(name)));
				Assert.Equal("1", AppFixture.Par(fx.AppProject, "GL0", "ParUnit"));
				// Values in feet (the program's foot is 0.303 m) and degrees Fahrenheit.
				Assert.Equal("3300.3", AppFixture.Par(fx.AppProject, "GL0", "AltitudeTrafo"));
				// 1000 m / 0.303 = 3300.33, stored as 3300.3 and shown as 3300 ft; 40°C is
				// 40·9/5+32 = 104°F.
				Assert.Equal(new[] { "Altitude  3300 ft", "104°F", "104°F", "104°F" }, statusBar(main));
				// With Unit Name chosen, the drive shows the name set above, while the
				// transformer, not renamed, keeps its bracketed label.
				Assert.Equal(new[] { "[transformer]", "Feed drive" }, labels());

				options("Metric", "Type designation");
				// ParUnit reads 0 for metric and 1 for imperial, as the two checks show.
				Assert.Equal("0", AppFixture.Par(fx.AppProject, "GL0", "ParUnit"));
				Assert.Equal(metric, statusBar(main));
				Assert.Equal(new[] { "[transformer]", "[drive]" }, labels());
			}
			finally
			{
				// CreateSubKey opens the key for writing, creating it if absent.
				using (RegistryKey common = Registry.LocalMachine.CreateSubKey(key))
				{
					common.SetValue("METRIC", metricSetting);
					common.SetValue("UNITNAME", unitNameSetting);
				}
			}
		}

		[Fact]
		public void AboutShowsTheVersionThatGetCompInfoGivesTheHost()
		{
			MainApp main = fx.StartNewProject();
			string infoType = "VERSION";
			Array names = new string[0], values = new object[0];
			fx.App.GetCompInfo(ref infoType, ref names, ref values);
			// Index 1 of the returned values holds the version, expected as three dot-separated
			// numbers.
			string version = (string)values.GetValue(1);
			Assert.Matches(@"^\d+\.\d+\.\d+$", version);

			Form about = open(main, "About", "About");
			Assert.Equal("About MCSize", fx.Ui.Run(() => about.Text));
			// The product label's second line carries that same version.
			Assert.Equal("Motion Control DriveSize\nMCSize " + version, fx.Ui.Run(() => about.Controls.Find("lblProduct", true).Single().Text));
			close(about, "&OK");
		}
	}
}
