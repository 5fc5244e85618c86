using System.Globalization;
using System.Xml;
using DRAVEVIO.MCSize.Globals;
using Xunit;

namespace DRAVEVIO.MCSize.Tests
{
	[Collection("app")]
	public class NetworkCheckTests
	{
		private readonly AppFixture fx;

		public NetworkCheckTests(AppFixture fx)
		{
			this.fx = fx;
		}

		/// <summary>
		/// The Network Check dialog's exchange on the dimensioned transformer: its default
		/// parameters, sent back as they are to the simulation; the results.
		/// </summary>
		private XmlDocument simulate()
		{
			string[,] none = null, parameters = null;
			Assert.Equal(ReturnType.Success, fx.Engine.ProjAction("Calculate", "subtree", "TR1", ref none));
			Assert.Equal(ReturnType.SUCCESS, fx.Engine.ProjAction("Harmonics", "GetDefaults", "TR1", ref parameters));
			Assert.Equal(ReturnType.SUCCESS, fx.Engine.ProjAction("Harmonics", "Simulate", "TR1", ref parameters));
			XmlDocument results = new XmlDocument();
			results.LoadXml(parameters[0, 0]);
			Assert.Equal("NetworkCheckResults", results.DocumentElement.Name);
			return results;
		}

		private static double value(XmlDocument results, string xpath)
		{
			return double.Parse(results.SelectSingleNode(xpath).Value, CultureInfo.InvariantCulture);
		}

		[Fact]
		public void HarmonicCurrentsOfTheDriveFallAsOneOverTheirOrder()
		{
			fx.NewEngineProject(ProductType.MCSD);
			XmlDocument results = simulate();

			// The six-pulse spectrum of the supply: I(n) = I(1) / n for n = 5, 7, none at n = 3.
			string row = "//SecondarySide/Table/Row[@n='{0}']/@{1}";
			double fundamental = value(results, string.Format(row, 1, "Current"));
			Assert.True(fundamental > 0);
			Assert.Equal(fundamental / 5, value(results, string.Format(row, 5, "Current")), 3);
			Assert.Equal(fundamental / 7, value(results, string.Format(row, 7, "Current")), 3);
			Assert.Equal(0, value(results, string.Format(row, 3, "Current")));
			Assert.Equal(100.0 / 5, value(results, string.Format(row, 5, "InI1")), 0);
			Assert.Equal(100.0 / 7, value(results, string.Format(row, 7, "InI1")), 0);
			// On the primary side through the transformer's voltage ratio.
			Assert.Equal(fundamental * 400 / 20000, value(results, "//PrimarySide/Table/Row[@n='1']/@Current"), 4);
		}

		[Fact]
		public void WeakNetworkExceedsTheIEEE519VoltageDistortionLimit()
		{
			// The same drive on the default network (150 MVA) and on a weak one (0.1 MVA).
			fx.NewEngineProject(ProductType.MCSD);
			Assert.Equal(ReturnType.AllOK, fx.Engine.SetUnitPar("MS5", "OpposingForce", AppFixture.Cell("500")));
			string thd = "//PrimarySide/THD/Result[@Name='{0}']/@Value";
			XmlDocument strong = simulate();
			Assert.True(value(strong, string.Format(thd, "IEEECalcVoltage")) <= value(strong, string.Format(thd, "IEEELimitVoltage")));

			Assert.Equal(ReturnType.AllOK, fx.Engine.SetUnitPar("GL0", "NetworkSk", AppFixture.Cell("0.1")));
			XmlDocument weak = simulate();
			Assert.True(value(weak, string.Format(thd, "IEEECalcVoltage")) > value(weak, string.Format(thd, "IEEELimitVoltage")),
				"voltage distortion " + value(weak, string.Format(thd, "IEEECalcVoltage")) + " within the limit");
		}
	}
}
