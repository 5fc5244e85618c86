/*
 * Opens each .mdd example beside the UI assembly through the host's OpenProject call. It then
 * compares the loaded project with the file's XML. The unit tree must list every saved unit except
 * GL0 with its father, in the saved order. Every parameter not of Type 3 and every unit result
 * must read back with its saved value. Requests are cleared before each open and must still be
 * empty afterwards, so opening an example raises none.
 */
using System.IO;
using System.Linq;
using System.Xml;
using DRAVEVIO.MCSize.UI;
using Xunit;

namespace DRAVEVIO.MCSize.Tests
{
	[Collection("app")]
	public class ProjectFileTests
	{
		private readonly AppFixture fx;

		public ProjectFileTests(AppFixture fx)
		{
			this.fx = fx;
		}

		[Fact]
		public void ExampleProjectsOpenWithTheirUnitsAsSaved()
		{
			// The examples beside the UI assembly, each opened as the host opens a file.
			string folder = Path.GetDirectoryName(typeof(MainApp).Assembly.Location);
			string[] examples = Directory.GetFiles(folder, "*.mdd");
			Assert.NotEmpty(examples);
			foreach (string example in examples)
			{
				// Cleared per example so the check after the open sees only what that open raised.
				fx.Requests.Clear();
				fx.Ui.Run(() =>
				{
					string path = folder, name = Path.GetFileName(example), projType = "mdd";
					fx.App.OpenProject(ref path, ref name, ref projType);
				});
				Assert.Empty(fx.Requests);

				XmlDocument saved = new XmlDocument();
				// The DTD is ignored, so a DOCTYPE in an example does not stop the load.
				using (XmlReader reader = XmlReader.Create(example, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore }))
					saved.Load(reader);
				XmlElement[] units = saved.SelectNodes("//Unit").Cast<XmlElement>().ToArray();

				// The tree: the saved units under their fathers; each parameter and result of a unit
				// as saved.
				string[,] tree, values;
				fx.AppProject.GetUnitTree(out tree);
				// Tree rows hold the unit id in column 3 and the father id in column 4. The
				// sequence comparison checks order as well as content.
				Assert.Equal(units.Where(u => u.GetAttribute("ID") != "GL0").Select(u => u.GetAttribute("ID") + " < " + u.GetAttribute("FatherID")),
					Enumerable.Range(0, tree.GetLength(0)).Select(i => tree[i, 3] + " < " + tree[i, 4]));
				foreach (XmlElement unit in units)
				{
					string id = unit.GetAttribute("ID");
					foreach (XmlElement par in unit.SelectNodes("Parameter[@Type!='3']"))
					{
						fx.AppProject.GetUnitPar(id, par.GetAttribute("Name"), out values);
						// Only the first cell of the returned value is compared against the saved
						// attribute.
						Assert.True(par.GetAttribute("Value") == values[0, 0], example + ": " + id + " " + par.GetAttribute("Name") + " is " + values[0, 0] + ", saved " + par.GetAttribute("Value"));
					}
					foreach (XmlElement result in unit.SelectNodes("UnitResult"))
					{
						fx.AppProject.GetUnitResult(id, result.GetAttribute("Name"), out values);
						Assert.True(result.GetAttribute("Value") == values[0, 0], example + ": " + id + " " + result.GetAttribute("Name") + " is " + values[0, 0] + ", saved " + result.GetAttribute("Value"));
					}
				}
			}
		}
	}
}
