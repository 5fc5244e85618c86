using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using DRAVEVIO.MCSize.Globals;
using DRAVEVIO.MCSize.UI;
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
		/// The Network Check dialog's exchange on the dimensioned unit (the transformer unless
		/// told): its default parameters, sent back as they are to the simulation; the results.
		/// </summary>
		private XmlDocument simulate(string unit = "TR1")
		{
			string[,] none = null, parameters = null;
			Assert.Equal(ReturnType.Success, fx.Engine.ProjAction("Calculate", "subtree", unit, ref none));
			Assert.Equal(ReturnType.SUCCESS, fx.Engine.ProjAction("Harmonics", "GetDefaults", unit, ref parameters));
			Assert.Equal(ReturnType.SUCCESS, fx.Engine.ProjAction("Harmonics", "Simulate", unit, ref parameters));
			XmlDocument results = new XmlDocument();
			results.LoadXml(parameters[0, 0]);
			Assert.Equal("NetworkCheckResults", results.DocumentElement.Name);
			return results;
		}

		private static double value(XmlDocument results, string xpath)
		{
			return double.Parse(results.SelectSingleNode(xpath).Value, CultureInfo.InvariantCulture);
		}

		private static void near(double expected, double actual, string what)
		{
			Assert.True(Math.Abs(expected - actual) <= 1e-5 * Math.Abs(expected) + 1e-9, what + ": " + actual + " for " + expected);
		}

		[Fact]
		public void HarmonicTablesAndDistortionFiguresFollowFromTheSimulatedSpectrum()
		{
			fx.NewEngineProject(ProductType.MCSD);
			XmlDocument results = simulate();
			foreach (string side in new[] { "PrimarySide", "SecondarySide" })
			{
				// Each harmonic in percent of the fundamental (row n = 1); the THDs over orders 2-40.
				Func<string, double[]> column = name => results.SelectNodes("//" + side + "/Table/Row/@" + name).Cast<XmlNode>()
					.Select(a => double.Parse(a.Value, CultureInfo.InvariantCulture)).ToArray();
				double[] current = column("Current"), voltage = column("Voltage"), currentPercent = column("InI1"), voltagePercent = column("UnU1");
				Assert.Equal(49, current.Length);
				for (int i = 1; i < current.Length; i++)
				{
					near(100 * current[i] / current[0], currentPercent[i], side + " I" + (i + 1));
					near(100 * voltage[i] / voltage[0], voltagePercent[i], side + " U" + (i + 1));
				}
				Func<double[], double> thd = v => Math.Sqrt(v.Skip(1).Take(39).Sum(x => x * x)) / v[0];
				string figure = "//" + side + "/THD/Result[@Name='{0}']/@Value";
				near(thd(current), value(results, string.Format(figure, "THDCurrent")), side + " THD current");
				near(thd(voltage), value(results, string.Format(figure, "THDVoltage")), side + " THD voltage");
				// The total power factor: the fundamental's share of the drive's RMS current, times cos phi.
				if (side == "SecondarySide")
					near(current[0] * value(results, "//Results/Result[@Name='Cosfi']/@Value") / Math.Sqrt(current.Sum(x => x * x)),
						value(results, "//Results/Result[@Name='TotPowerFactor']/@Value"), "total power factor");
			}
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

			// With no primary voltage the drive's simulation fails: an error, and its parameters back.
			string[,] parameters = null;
			fx.Engine.ProjAction("Harmonics", "GetDefaults", "TR1", ref parameters);
			XmlDocument input = new XmlDocument();
			input.LoadXml(parameters[0, 0]);
			((XmlElement)input.SelectSingleNode("//Parameter[@Name='PrimVolt']")).SetAttribute("Value", "0");
			parameters[0, 0] = input.OuterXml;
			Assert.NotEqual(ReturnType.SUCCESS, fx.Engine.ProjAction("Harmonics", "Simulate", "TR1", ref parameters));
			input.LoadXml(parameters[0, 0]);
			Assert.Equal("NetworkCheckParams", input.DocumentElement.Name);
		}

		[Fact]
		public void ATransformerFeedingALineConverterIsCheckedAsThatSupply()
		{
			// The regenerative example: the check on the transformer gives the supply's results.
			fx.NewEngineProject(ProductType.MCSD);
			Assert.Equal(ReturnType.AllOK, fx.Engine.OpenProject(Path.Combine(Path.GetDirectoryName(typeof(MainApp).Assembly.Location), "Regenerative drive rotating table.mdd")));
			Assert.Equal(simulate("SU2").OuterXml, simulate().OuterXml);
		}
	}
}
