/*
 * Checks the engine's parameter library and calculations through the fixture: each node type's
 * requirement lists and invalidation scopes, the rotating table's load torque and inertia, and the
 * switch between metric and imperial units. Each test starts from a new MCSD engine project made
 * by fx.NewEngineProject, then sets values with SetUnitPar and reads them back, or calculates and
 * reads the results. The tests share the "app" collection, which xUnit runs one test at a time.
 */
using System;
using System.Collections;
using System.Linq;
using DRAVEVIO.MCSize.Config;
using DRAVEVIO.MCSize.Globals;
using DRAVEVIO.MCSize.Project;
using Xunit;

namespace DRAVEVIO.MCSize.Tests
{
	[Collection("app")]
	public class ParameterTests
	{
		/// <summary>
		/// Only these prefixes are accepted in a scope; GL, the prefix of the global unit GL0, is
		/// not among them.
		/// </summary>
		private static readonly string[] unitPrefixes = { "TR", "SU", "IN", "MO", "RN", "MS", "MN" };
		private readonly AppFixture fx;

		public ParameterTests(AppFixture fx)
		{
			this.fx = fx;
		}

		/// <summary>
		/// Picks the one row whose column 0 is the name and returns its column 3; Single throws if
		/// the name is missing or appears twice.
		/// </summary>
		private static string result(string[,] grid, string name)
		{
			return Enumerable.Range(0, grid.GetLength(0)).Where(i => grid[i, 0] == name).Select(i => grid[i, 3]).Single();
		}

		[Fact]
		public void EngineServesTheParameterListsOfEveryNodeType()
		{
			fx.NewEngineProject(ProductType.MCSD);
			IDesignInterface designer = fx.Config.ConfigDesignInterface;
			foreach (NodeType type in new[] { NodeType.Global, NodeType.Transformer, NodeType.Supply, NodeType.Inverter,
				NodeType.Motor, NodeType.Reduction, NodeType.Mechanics, NodeType.Motion })
			{
				// Rows: name, kind, label, unit, category, dependencies; each parameter has its items.
				Hashtable list = new Hashtable();
				Assert.Equal(ReturnType.OK, designer.QueryParameter("Requirements", type, "", list));
				string[,] pars = (string[,])list[""];
				// Column 0 holds the parameter's name and column 1 its kind, both used below.
				Assert.Equal(11, pars.GetLength(1));
				for (int i = 0; i < pars.GetLength(0); i++)
				{
					Hashtable items = new Hashtable();
					// Querying with a parameter's name returns that parameter's own items under
					// the empty key.
					Assert.Equal(ReturnType.OK, designer.QueryParameter("Requirements", type, pars[i, 0], items));
					if (pars[i, 1] == "ENUM")
						Assert.True(((string[,])items[""]).GetLength(0) > 0, type + " " + pars[i, 0] + " lists no items");
				}
				// Invalidation scopes are unit id prefixes, read two letters at a time.
				Hashtable rules = new Hashtable();
				Assert.Equal(ReturnType.OK, designer.QueryParameter("DimRules", type, "", rules));
				// A node type with no rules leaves no string[,] there, so the cast gives null and
				// the loop below is skipped.
				string[,] scopes = rules[""] as string[,];
				for (int i = 0; scopes != null && i < scopes.GetLength(0); i++)
				{
					foreach (string scope in new[] { scopes[i, 1], scopes[i, 2] })
					{
						// A scope such as "MOINTR" splits into MO, IN and TR, so an odd length
						// would leave a single letter over.
						Assert.True(scope.Length % 2 == 0, type + " " + scopes[i, 0] + ": " + scope);
						for (int j = 0; j < scope.Length; j += 2)
							Assert.True(unitPrefixes.Contains(scope.Substring(j, 2)), type + " " + scopes[i, 0] + ": " + scope);
					}
				}
			}

			// The mechanics types are listed by the MechanicsType index that the engine parses them to.
			Hashtable mechanics = new Hashtable();
			designer.QueryParameter("Requirements", NodeType.Mechanics, "RequiredType", mechanics);
			string[,] typeItems = (string[,])mechanics[""];
			for (int i = 0; i < typeItems.GetLength(0); i++)
			{
				// Column 0 is the type's name and column 1 its index; the Default row is skipped.
				if (typeItems[i, 0] != "Default")
					Assert.Equal((MechanicsType)int.Parse(typeItems[i, 1]), (MechanicsType)Enum.Parse(typeof(MechanicsType), typeItems[i, 0]));
			}

			// An engine that has not loaded its parameter library answers with an error.
			Assert.Equal(ReturnType.Error, new Designer().QueryParameter("Requirements", NodeType.Motor, "", new Hashtable()));
		}

		[Fact]
		public void RotatingTableLoadTorqueAndInertiaFollowItsParameters()
		{
			fx.NewEngineProject(ProductType.MCSD);
			ProjectInterface project = fx.Engine;
			project.SetUnitPar("MS5", "RequiredType", AppFixture.Cell(((int)MechanicsType.RotatingTable).ToString()));
			// Worked numbers: torque 100 * 0.2 = 20; inertia 0.01 + 0.5 + 20 * 0.3 * 0.3 = 2.31,
			// each compared to three decimals.
			double mass = 20, tableInertia = 0.5, distance = 0.3, force = 100, forceDistance = 0.2, couplingInertia = 0.01;
			Assert.Equal(ReturnType.AllOK, project.SetUnitPar("MS5", "LoadMass", AppFixture.Cell(mass.ToString())));
			Assert.Equal(ReturnType.AllOK, project.SetUnitPar("MS5", "TableInertia", AppFixture.Cell(tableInertia.ToString())));
			Assert.Equal(ReturnType.AllOK, project.SetUnitPar("MS5", "Load-centerDistance", AppFixture.Cell(distance.ToString())));
			Assert.Equal(ReturnType.AllOK, project.SetUnitPar("MS5", "OpposingForce", AppFixture.Cell(force.ToString())));
			Assert.Equal(ReturnType.AllOK, project.SetUnitPar("MS5", "OpposingForceDistance", AppFixture.Cell(forceDistance.ToString())));
			Assert.Equal(ReturnType.AllOK, project.SetUnitPar("MS5", "CouplingInertia", AppFixture.Cell(couplingInertia.ToString())));

			string[,] none = null, results;
			// Only the mechanics subtree is calculated, and this call is expected to return
			// No_Error.
			Assert.Equal(ReturnType.No_Error, project.ProjAction("Calculate", "subtree", "MS5", ref none));
			Assert.Equal(ReturnType.AllOK, project.GetUnitGridResult("MS5", "Result", out results));
			// ConfRTMechanics: opposing torque = F * d; inertia = Jcoupling + Jtable + m * r^2.
			Assert.Equal(force * forceDistance, double.Parse(result(results, "OpposingTorque")), 3);
			Assert.Equal(couplingInertia + tableInertia + mass * distance * distance, double.Parse(result(results, "DriverShaftInertia")), 3);
		}

		[Fact]
		public void ImperialUnitsConvertTheProjectValuesBothWays()
		{
			fx.NewEngineProject(ProductType.MCSD);
			ProjectInterface project = fx.Engine;
			double kg = double.Parse(AppFixture.Par(project, "MS5", "LoadMass"));
			// ParUnit 1 switches the project to imperial units; 0 switches it back further down.
			Assert.Equal(ReturnType.AllOK, project.SetUnitPar("GL0", "ParUnit", AppFixture.Cell("1")));

			// Module.ConvValue: 1 kg = 2.202 lb, for the screens' values and labels.
			string[,] load;
			project.GetRequirementGrid("MS5", "LOAD", out load);
			// Column 3 holds the parameter's name, column 0 the label shown with its unit, and
			// column 1 the converted value.
			int row = Enumerable.Range(0, load.GetLength(0)).Single(i => load[i, 3] == "LoadMass");
			Assert.Equal("Load mass [lb]", load[row, 0]);
			Assert.Equal(kg * 2.202, double.Parse(load[row, 1]), 2);

			// A value entered in pounds is kept in kilograms.
			Assert.Equal(ReturnType.AllOK, project.SetUnitPar("MS5", "LoadMass", AppFixture.Cell("440.4")));
			Assert.Equal(ReturnType.AllOK, project.SetUnitPar("GL0", "ParUnit", AppFixture.Cell("0")));
			// 440.4 lb / 2.202 = 200 kg, read back after returning to metric and compared to one
			// decimal.
			Assert.Equal(440.4 / 2.202, double.Parse(AppFixture.Par(project, "MS5", "LoadMass")), 1);

			// A parameter with no decimals takes a fraction rounded, also one that a float holds exactly.
			project.SetUnitPar("MO3", "Amount", AppFixture.Cell("2.5"));
			Assert.Equal("2", AppFixture.Par(project, "MO3", "Amount"));
		}
	}
}
