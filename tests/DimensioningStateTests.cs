using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using DRAVEVIO.MCSize.Globals;
using DRAVEVIO.MCSize.Project;
using DRAVEVIO.MCSize.UI;
using Xunit;

namespace DRAVEVIO.MCSize.Tests
{
	[Collection("app")]
	public class DimensioningStateTests
	{
		private readonly AppFixture fx;

		public DimensioningStateTests(AppFixture fx)
		{
			this.fx = fx;
		}

		private static string[] states(ProjectInterface project)
		{
			string[,] tree;
			project.GetUnitTree(out tree);
			return Enumerable.Range(0, tree.GetLength(0)).Select(i => tree[i, 3] + " " + tree[i, 1]).ToArray();
		}

		/// <summary>The saved project file.</summary>
		private static XmlDocument saved(string file)
		{
			XmlDocument document = new XmlDocument();
			using (XmlReader reader = XmlReader.Create(file, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore }))
				document.Load(reader);
			return document;
		}

		/// <summary>The transformer's request parameters as the file holds them.</summary>
		private static string savedRequest(string file)
		{
			XmlDocument document = saved(file);
			Func<string, string> par = name => ((XmlElement)document.SelectSingleNode("//Unit[@ID='TR1']/Parameter[@Name='" + name + "']")).GetAttribute("Value");
			return par("ReqSelection") + " " + par("ReqTypeDes");
		}

		[Fact]
		public void AUnitTheUserKeptOpensAgainAsSaved()
		{
			// The lead screw example; a new load power on its transformer, and Yes to "keep the same
			// unit?" when the user moves on (the window then recalculates the unit), then Save.
			string folder = Path.GetDirectoryName(typeof(MainApp).Assembly.Location), file = Path.Combine(Path.GetTempPath(), "kept unit.mdd");
			fx.NewEngineProject(ProductType.MCSD);
			Assert.Equal(ReturnType.AllOK, fx.Engine.OpenProject(Path.Combine(folder, "Single drive lead screw.mdd")));
			Assert.Equal(ReturnType.AllOK, fx.Engine.SetUnitPar("TR1", "LoadPower", AppFixture.Cell("0.2")));
			string[,] none = null;
			Assert.Equal(ReturnType.Dim_All, fx.Engine.ProjAction("Confirm", "", "TR1", ref none));
			Assert.Contains(fx.Messages, m => m.Contains("keep the same unit"));
			Assert.Equal(ReturnType.No_Error, fx.Engine.ProjAction("Calculate", "recalc", "TR1", ref none));
			fx.Engine.SaveProject(file);
			Assert.Equal("2 TRD-100-24/0.4", savedRequest(file));

			reopenKept(file);

			// The same when the drive below it was undimensioned: a new load mass, OK to undimension
			// and Yes to keep the user selected units; the drive's empty request is loaded as saved.
			Assert.Equal(ReturnType.AllOK, fx.Engine.OpenProject(Path.Combine(folder, "Single drive lead screw.mdd")));
			Assert.Equal(ReturnType.AllOK, fx.Engine.SetUnitPar("MS5", "LoadMass", AppFixture.Cell("65")));
			fx.Engine.ProjAction("Confirm", "", "MS5", ref none);
			Assert.Contains(fx.Messages, m => m.Contains("keep User selected units"));
			fx.Engine.SaveProject(file);
			Assert.Equal("2 TRD-100-24/0.4", savedRequest(file));
			reopenKept(file);
			Assert.Contains("IN2 NotDimensioned", states(fx.Engine));

			// Cancel instead puts the motion back as it was, and it is saved with its segments.
			Assert.Equal(ReturnType.AllOK, fx.Engine.OpenProject(Path.Combine(folder, "Single drive lead screw.mdd")));
			string[,] segments;
			fx.Engine.GetUnitPar("MN6", "SegmentData", out segments);
			segments[0, 2] = "2";
			Assert.Equal(ReturnType.AllOK, fx.Engine.SetUnitPar("MN6", "SegmentData", segments));
			fx.Answer = DialogResult.Cancel;
			Assert.Equal(ReturnType.Failure, fx.Engine.ProjAction("Confirm", "", "MN6", ref none));
			fx.Answer = DialogResult.Yes;
			fx.Engine.SaveProject(file);
			Assert.Equal(ReturnType.AllOK, fx.Engine.OpenProject(file));

			// So does Cancel after a new phase shift of the regenerative example's supply.
			Assert.Equal(ReturnType.AllOK, fx.Engine.OpenProject(Path.Combine(folder, "Regenerative drive rotating table.mdd")));
			Assert.Equal(ReturnType.AllOK, fx.Engine.SetUnitPar("SU2", "LoadProfile", AppFixture.Cell("0.5")));
			fx.Answer = DialogResult.Cancel;
			Assert.Equal(ReturnType.Failure, fx.Engine.ProjAction("Confirm", "", "SU2", ref none));
			fx.Answer = DialogResult.Yes;
			fx.Engine.SaveProject(file);
			Assert.Equal("0", ((XmlElement)saved(file).SelectSingleNode("//Unit[@ID='SU2']/Parameter[@Name='LoadProfile']/ParamItem")).GetAttribute("PhaseShift"));
			File.Delete(file);
		}

		/// <summary>Opened again, the transformer is the kept one, and a second save writes it as before.</summary>
		private void reopenKept(string file)
		{
			string[,] type;
			Assert.Equal(ReturnType.AllOK, fx.Engine.OpenProject(file));
			Assert.Contains("TR1 Dimensioned", states(fx.Engine));
			fx.Engine.GetUnitResult("TR1", "TypeDesignation", out type);
			Assert.Equal("TRD-100-24/0.4", type[0, 0]);
			fx.Engine.SaveProject(file);
			Assert.Equal("2 TRD-100-24/0.4", savedRequest(file));
		}

		[Fact]
		public void DimensionAllWithAManualPdcProfileDimensionsTheWholeChain()
		{
			// A new regenerative project; on the supply, load type "Power vs time" and the profile
			// (0, 20 kW), (2, 20 kW), (5, 0) in its dialog; then Dimension All on the transformer.
			MainApp main = fx.StartNewProject(true);
			TreeView tree = fx.Ui.Run(() => (TreeView)AppFixture.Find(main, c => c is TreeView));
			fx.Ui.Run(() => AppFixture.Click(tree, tree.Nodes[0].Nodes[0]));
			ComboBox loadType = (ComboBox)typeof(MainApp).GetField("cboSuppChangeProfile", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
			Func<Form> dialog = fx.Open(() => loadType.SelectedIndex = 1, "InverterProfile");
			fx.Ui.Run(() =>
			{
				DataTable points = (DataTable)((DataGrid)dialog().Controls.Find("grdInverter", true).Single()).DataSource;
				points.Rows.Clear();
				points.Rows.Add("1", "0", "20");
				points.Rows.Add("2", "2", "20");
				points.Rows.Add("3", "5", "0");
				((Button)dialog().Controls.Find("btnOk", true).Single()).PerformClick();
			});
			Assert.True(fx.Ui.WaitFor(() => dialog() == null), "the profile dialog did not close");
			// The load type is set after the dialog has closed, on the UI thread.
			fx.Ui.WaitFor(() => AppFixture.Par(fx.AppProject, "SU2", "LoadType") == "1");
			Assert.Equal("1", AppFixture.Par(fx.AppProject, "SU2", "LoadType"));
			// The profile dialog opened again and cancelled, twice, keeps the profile.
			for (int i = 0; i < 2; i++)
			{
				dialog = fx.Open(AppFixture.Command(main, "Motion Profile").PerformClick, "InverterProfile");
				fx.Ui.Run(() => ((Button)dialog().Controls.Find("btnCancel", true).Single()).PerformClick());
				Assert.True(fx.Ui.WaitFor(() => dialog() == null), "the profile dialog did not close");
			}
			Assert.Equal("1", fx.Ui.Run(() => AppFixture.Par(fx.AppProject, "SU2", "LoadType")));

			MenuItem dimensionAll = AppFixture.Command(main, "Dimension All");
			fx.Ui.Run(() => AppFixture.Click(tree, tree.Nodes[0]));
			fx.Ui.Post(dimensionAll.PerformClick);
			Assert.True(fx.Ui.WaitFor(() => !states(fx.AppProject).Contains("TR1 NotDimensioned")), "the transformer was not dimensioned");
			Assert.Equal(new[] { "TR1", "SU2", "IN3", "MO4", "RN5", "MS6", "MN7" }.Select(id => id + " Dimensioned"), states(fx.AppProject));
			string[,] errors = null;
			fx.AppProject.ProjAction("DimErrors", "all", "TR1", ref errors);
			Assert.Empty(errors.Cast<string>().Where(e => e != ""));
		}
	}
}
