using System;
using System.Linq;
using DRAVEVIO.MCSize.Globals;
using Xunit;

namespace DRAVEVIO.MCSize.Tests
{
	[Collection("app")]
	public class DimensioningTests
	{
		private readonly AppFixture fx;

		public DimensioningTests(AppFixture fx)
		{
			this.fx = fx;
		}

		/// <summary>A figure of the unit's result (name, label, unit, value) or catalogue (label, value, unit, name) grid.</summary>
		private double figure(string unitId, string gridName, string name)
		{
			string[,] grid;
			Assert.Equal(ReturnType.AllOK, fx.Engine.GetUnitGridResult(unitId, gridName, out grid));
			int nameCol = gridName == "Result" ? 0 : 3, valueCol = gridName == "Result" ? 3 : 1;
			return double.Parse(Enumerable.Range(0, grid.GetLength(0)).Where(i => grid[i, nameCol] == name).Select(i => grid[i, valueCol]).Single());
		}

		/// <summary>A rating of the selected unit against what the load needs of it.</summary>
		private static void covers(double rating, double need, string what)
		{
			Assert.True(rating >= need, what + ": " + rating + " for " + need);
		}

		/// <summary>
		/// The Dimension command on the transformer (MainApp: Transformer.CalculateTrafoDetails),
		/// and the text of the errors that its panel shows.
		/// </summary>
		private ReturnType dimension(out string errors)
		{
			string[,] none = null, lines = null;
			ReturnType result = fx.Engine.ProjAction("Calculate", "subtree", "TR1", ref none);
			fx.Engine.ProjAction("DimErrors", "all", "TR1", ref lines);
			errors = string.Join("\n", lines.Cast<string>());
			return result;
		}

		[Fact]
		public void DimensioningSelectsCatalogueUnitsWhoseRatingsCoverTheLoad()
		{
			fx.NewEngineProject(ProductType.MCSD);
			// Forty conveyors on the transformer, each 20 kg against 1000 N through an 8:1 gear box.
			Assert.Equal(ReturnType.AllOK, fx.Engine.SetUnitPar("MS5", "LoadMass", AppFixture.Cell("20")));
			Assert.Equal(ReturnType.AllOK, fx.Engine.SetUnitPar("MS5", "OpposingForce", AppFixture.Cell("1000")));
			Assert.Equal(ReturnType.AllOK, fx.Engine.SetUnitPar("RN4", "R1RequiredType", AppFixture.Cell("2")));
			Assert.Equal(ReturnType.AllOK, fx.Engine.SetUnitPar("RN4", "R1GearRatio", AppFixture.Cell("8")));
			Assert.Equal(ReturnType.AllOK, fx.Engine.SetUnitPar("IN2", "Amount", AppFixture.Cell("40")));
			string errors;
			Assert.Equal(ReturnType.Success, dimension(out errors));
			Assert.Equal("", errors);

			// The motor against the load at its shaft (the reduction's figures): torques, speed and
			// the ratio of the load's inertia to its own, within the required maximum.
			string[,] requirements;
			fx.Engine.GetRequirementGrid("MO3", "REQ", out requirements);
			double maxInertiaRatio = double.Parse(Enumerable.Range(0, requirements.GetLength(0)).Where(i => requirements[i, 3] == "MaxInertiaRatio").Select(i => requirements[i, 1]).Single());
			double rmsTorque = figure("MO3", "Result", "Mrms_motor"), maxTorque = figure("MO3", "Result", "Mmax_motor");
			covers(rmsTorque, figure("RN4", "Result", "CalcRMSTorque"), "motor RMS torque");
			covers(maxTorque, figure("RN4", "Result", "CalcQ1Torque"), "motor max torque");
			covers(figure("MO3", "Catalog", "ConstTorque"), rmsTorque, "motor continuous torque");
			covers(figure("MO3", "Catalog", "PeakTorque"), maxTorque, "motor peak torque");
			covers(figure("MO3", "Catalog", "MaxSpeed"), figure("RN4", "Result", "CalcQ1Speed"), "motor speed");
			double inertiaRatio = figure("MO3", "Result", "InertiaRatio");
			Assert.Equal(figure("RN4", "Result", "CalcReflInertia") / figure("MO3", "Catalog", "Jrot"), inertiaRatio, 1);
			covers(maxInertiaRatio, inertiaRatio, "inertia ratio");

			// The drive against the motor's currents, the transformer against the load power.
			covers(figure("IN2", "Catalog", "Icont"), figure("MO3", "Result", "Irms"), "drive continuous current");
			covers(figure("IN2", "Catalog", "Ipeak"), figure("MO3", "Result", "Imax"), "drive peak current");
			covers(figure("TR1", "Catalog", "Power"), figure("TR1", "Result", "CalcLoadPower"), "transformer power");
		}

		[Fact]
		public void AProfileThatStartsAtRestIsDimensioned()
		{
			fx.NewEngineProject(ProductType.MCSD);
			string[,] segments, profile;
			fx.Engine.GetUnitPar("MN6", "SegmentData", out segments);
			profile = new string[segments.GetLength(0) + 1, segments.GetLength(1)];
			for (int i = 0; i < segments.GetLength(0); i++)
				for (int j = 0; j < segments.GetLength(1); j++)
					profile[i + 1, j] = segments[i, j];
			string[] rest = { "1", "0", "0", segments[0, 3], "Dwell segment", "0" };
			for (int j = 0; j < rest.Length; j++)
				profile[0, j] = rest[j];
			Assert.Equal(ReturnType.AllOK, fx.Engine.SetUnitPar("MN6", "SegmentData", profile));
			string errors;
			Assert.True(dimension(out errors) == ReturnType.Success, errors);
		}

		[Fact]
		public void AMotorTemperatureBetweenTwoTabulatedPointsIsDeratedByInterpolation()
		{
			// The motor derating table gives 1.0 at 40 °C and 0.96 at 45 °C: 42 °C derates by 0.984.
			// The margin of the motor's continuous torque over the RMS torque (% in the result grid).
			Func<double> rmsMargin = () =>
			{
				string errors;
				string[,] grid;
				Assert.Equal(ReturnType.Success, dimension(out errors));
				fx.Engine.GetUnitGridResult("MO3", "ResultGrid", out grid);
				Assert.Equal("n rms", grid[1, 0]);
				return 1 + double.Parse(grid[1, 3].TrimEnd(' ', '%')) / 100;
			};
			fx.NewEngineProject(ProductType.MCSD);
			double atForty = rmsMargin();
			Assert.Equal(ReturnType.AllOK, fx.Engine.SetUnitPar("GL0", "TemperatureMotor", AppFixture.Cell("42")));
			Assert.Equal(0.984, rmsMargin() / atForty, 2);
		}

		[Fact]
		public void ALoadBeyondEveryCatalogueEntryReportsTheEngineErrorInsteadOfASelection()
		{
			fx.NewEngineProject(ProductType.MCSD);
			Assert.Equal(ReturnType.AllOK, fx.Engine.SetUnitPar("MS5", "LoadMass", AppFixture.Cell("100000")));
			string errors;
			Assert.NotEqual(ReturnType.Success, dimension(out errors));
			Assert.Contains("Error: Motor dimensioning failed", errors);
			// Dimensioned again, the panel shows this run's messages only, not the earlier run's too.
			string again;
			Assert.NotEqual(ReturnType.Success, dimension(out again));
			Assert.Equal(errors, again);
			string[,] tree, type;
			fx.Engine.GetUnitTree(out tree);
			Assert.All(Enumerable.Range(0, tree.GetLength(0)), i => Assert.Equal("NotDimensioned", tree[i, 1]));
			fx.Engine.GetUnitResult("MO3", "TypeDesignation", out type);
			Assert.Equal("[undefined]", type[0, 0]);
		}
	}
}
