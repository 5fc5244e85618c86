using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DRAVEVIO.MCSize.Config;
using DRAVEVIO.MCSize.Globals;
using DRAVEVIO.MCSize.Project;
using Xunit;

namespace DRAVEVIO.MCSize.Tests
{
	[Collection("app")]
	public class UnitTypeTests
	{
		private readonly AppFixture fx;

		public UnitTypeTests(AppFixture fx)
		{
			this.fx = fx;
		}

		/// <summary>Unit id to its state as the tree shows it (Dimensioned, Modified, NotDimensioned).</summary>
		private Dictionary<string, string> states()
		{
			string[,] tree;
			fx.Engine.GetUnitTree(out tree);
			return Enumerable.Range(0, tree.GetLength(0)).ToDictionary(i => tree[i, 3], i => tree[i, 1]);
		}

		[Fact]
		public void NewUnitsOfEveryTypeTakeTheirParametersAndDefaultsFromTheEngine()
		{
			// The regenerative product has a unit of every type, the supply too.
			fx.NewEngineProject(ProductType.MCMD);
			List<string> ids = new List<string> { "GL0" };
			ids.AddRange(states().Keys);
			Assert.Equal(new[] { "GL", "TR", "SU", "IN", "MO", "RN", "MS", "MN" }, ids.Select(id => id.Substring(0, 2)));

			IDesignInterface designer = fx.Config.ConfigDesignInterface;
			foreach (string id in ids)
			{
				NodeType type = Utility.GetNodeType(id);
				Hashtable list = new Hashtable();
				designer.QueryParameter("Requirements", type, "", list);
				string[,] pars = (string[,])list[""];
				int withDefault = 0;
				for (int i = 0; i < pars.GetLength(0); i++)
				{
					Hashtable details = new Hashtable();
					designer.QueryParameter("Requirements", type, pars[i, 0], details);
					string[,] items = (string[,])details[""];
					// The "Default" item, else the item for the current value of the parameter it depends on.
					string dependency = pars[i, 5] == "" ? null : AppFixture.Par(fx.Engine, id, pars[i, 5]);
					string expected = Enumerable.Range(0, items.GetLength(0)).Where(j => items[j, 0] == "Default").Select(j => items[j, 1]).FirstOrDefault()
						?? Enumerable.Range(0, items.GetLength(0)).Where(j => dependency != null && items[j, 2] == dependency).Select(j => items[j, 1]).FirstOrDefault();
					if (expected == null)
						continue;
					// The product type is set on the drive and the supply after their defaults.
					if (pars[i, 0] == "ProdTypes")
						expected = ((int)ProductType.MCMD).ToString();
					Assert.True(expected == AppFixture.Par(fx.Engine, id, pars[i, 0]), id + " " + pars[i, 0] + ": expected " + expected);
					withDefault++;
				}
				Assert.True(withDefault > 0, id);
			}
		}

		[Fact]
		public void ChangingALoadParameterInvalidatesTheScopeItsRuleNames()
		{
			fx.NewEngineProject(ProductType.MCSD);
			string[,] none = null;
			Assert.Equal(ReturnType.No_Error, fx.Engine.ProjAction("Calculate", "subtree", "TR1", ref none));
			Assert.All(states().Values, state => Assert.Equal("Dimensioned", state));

			string scope = fx.Config.Mechanics.GetInvalidateScope("DimRule", "LoadMass");
			bool inScope(string id) => Enumerable.Range(0, scope.Length / 2).Any(i => scope.Substring(2 * i, 2) == id.Substring(0, 2));
			Assert.Contains(states().Keys, id => !inScope(id));

			// The change marks the units of the scope; the user's OK to the engine's question takes
			// their results (the changed unit itself waits for its recalculation).
			Assert.Equal(ReturnType.AllOK, fx.Engine.SetUnitPar("MS5", "LoadMass", AppFixture.Cell("30")));
			Assert.Equal(states().Keys.ToDictionary(id => id, id => inScope(id) ? "Modified" : "Dimensioned"), states());
			fx.Answer = DialogResult.OK;
			Assert.Equal(ReturnType.Dim_All, fx.Engine.ProjAction("Confirm", "", "MS5", ref none));
			Assert.Single(fx.Messages);
			Assert.Equal(states().Keys.ToDictionary(id => id, id => !inScope(id) ? "Dimensioned" : id == "MS5" ? "Modified" : "NotDimensioned"), states());
		}
	}
}
