using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using DRAVEVIO.MCSize.UI;
using Xunit;

namespace DRAVEVIO.MCSize.Tests
{
	/// <summary>Dialogs of the main window whose values go into the project.</summary>
	[Collection("app")]
	public class EntryDialogTests
	{
		private readonly AppFixture fx;

		public EntryDialogTests(AppFixture fx)
		{
			this.fx = fx;
		}

		/// <summary>Clicks the button on the UI thread without waiting, and returns the dialog it opens.</summary>
		private Form open(Action click, string dialogName)
		{
			return fx.Ui.Run(fx.Open(click, dialogName));
		}

		[Fact]
		public void CatalogueGearheadGivesItsRatioEfficiencyAndInertiaToTheReduction()
		{
			MainApp main = fx.StartNewProject();
			Button select = fx.Ui.Run(() =>
			{
				TreeView tree = (TreeView)AppFixture.Find(main, c => c is TreeView);
				AppFixture.Click(tree, tree.Nodes[0].Nodes[0].Nodes[0].Nodes[0]);
				((ComboBox)AppFixture.Find(main, c => "R1RequiredType".Equals(c.Tag))).SelectedItem = "Gearhead";
				return (Button)AppFixture.Find(main, c => c.Visible && c.Text == "Select...");
			});

			// The catalogue's PGH160-1-5 (ratio 5, efficiency 0.97, inertia 0.0025 kgm²), then OK
			// and Yes to the question whether to change the unit.
			Form dialog = open(select.PerformClick, "UserGearSelection");
			fx.Ui.Run(() =>
			{
				DataGrid grid = (DataGrid)dialog.Controls.Find("grdData", true).Single();
				DataTable table = (DataTable)grid.DataSource;
				grid.CurrentCell = new DataGridCell(table.Rows.IndexOf(table.Rows.Cast<DataRow>().Single(r => (string)r[0] == "PGH160-1-5")), 0);
			});
			fx.Ui.Post(((Button)dialog.Controls.Find("btnOk", true).Single()).PerformClick);
			fx.AnswerMessageBox("You have selected a new unit", DialogResult.Yes);
			// The handler ends by disabling the three boxes that it filled.
			TextBox[] boxes = fx.Ui.Run(() => select.Parent.Controls.OfType<TextBox>().ToArray());
			Assert.True(fx.Ui.WaitFor(() => boxes.Any(t => t.Text == "0.0025") && boxes.All(t => !t.Enabled)), "the selection did not end");

			Assert.Equal("5", AppFixture.Par(fx.AppProject, "RN4", "R1GearRatio"));
			Assert.Equal("97", AppFixture.Par(fx.AppProject, "RN4", "R1Efficiency"));
			Assert.Equal("0.0025", AppFixture.Par(fx.AppProject, "RN4", "R1GearheadInertia"));
		}

		[Fact]
		public void ProjectInformationIsKeptInTheGlobalUnitAndSaved()
		{
			MainApp main = fx.StartNewProject();
			// Each field of the dialog and its GL0 parameter: all that the project data sheet
			// prints but Filename, which saving sets.
			Dictionary<string, string> fields = new Dictionary<string, string> { { "txtCustomer", "Customer" }, { "txtProject", "Project" },
				{ "txtCustRef", "CustRef" }, { "txtLocation", "Location" }, { "txtReference", "DRAVEVIORef" }, { "txtDate", "Date" },
				{ "txtHandledby", "Handledby" }, { "txtCase", "Case" }, { "txtRev", "Rev" } };
			Form dialog = open(AppFixture.Command(main, "Project Info..").PerformClick, "ProjectDetails");
			fx.Ui.Run(() =>
			{
				foreach (string box in fields.Keys)
					dialog.Controls.Find(box, true).Single().Text = "entered " + fields[box];
			});
			fx.Ui.Post(((Button)dialog.Controls.Find("btnOk", true).Single()).PerformClick);
			Assert.True(fx.Ui.WaitFor(() => !dialog.Visible), "the dialog did not close");

			string file = Path.Combine(Path.GetTempPath(), "project info.mdd");
			fx.AppProject.SaveProject(file);
			XmlDocument saved = new XmlDocument();
			using (XmlReader reader = XmlReader.Create(file, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore }))
				saved.Load(reader);
			foreach (string par in fields.Values)
			{
				Assert.Equal("entered " + par, AppFixture.Par(fx.AppProject, "GL0", par));
				Assert.Equal("entered " + par, ((XmlElement)saved.SelectSingleNode("//Unit[@ID='GL0']/Parameter[@Name='" + par + "']")).GetAttribute("Value"));
			}
			Assert.Equal("project info", AppFixture.Par(fx.AppProject, "GL0", "Filename"));
		}
	}
}
