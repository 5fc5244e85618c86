using System;
using System.Collections;
using DRAVEVIO.MCSize.Config;
using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.Project
{
	/// <summary>
	/// Type of a unit node (transformer, supply, inverter, ...): the parameter definitions that
	/// every unit of this type is built from, and the invalidation rules of its parameters.
	/// </summary>
	[Serializable()]
	public class UnitType
	{
		private NodeType unitTypeName;
		private HashList parameters;
		private HashList results;

		public NodeType UnitTypeName
		{
			get { return unitTypeName; }
			set { unitTypeName = value; }
		}

		/// <summary>
		/// ProdParam definitions keyed by name; the DimRule and LoadRule scopes are kept here too,
		/// keyed by category plus name.
		/// </summary>
		public HashList Parameters
		{
			get { return parameters; }
			set { parameters = value; }
		}

		public HashList Results
		{
			get { return results; }
			set { results = value; }
		}

		/// <summary>
		/// Reads the parameter list of the node type, the items of each parameter and the
		/// invalidation rules from the design interface.
		/// </summary>
		public void InitParameters(NodeType nodeType, IDesignInterface dsgnInterface)
		{
			Hashtable ht = new Hashtable();
			unitTypeName = nodeType;

			// Rows: name, kind, label, unit, category, then dependency and dependency unit pairs.
			dsgnInterface.QueryParameter("Requirements", nodeType, string.Empty, ht);
			string[,] pars = (string[,])ht[""];
			for (int i = 0; i < pars.GetLength(0); i++)
			{
				ProdParam param = new ProdParam();
				param.Name = pars[i, 0];
				switch (pars[i, 1])
				{
					case "NUM":
						param.ParamType = ParameterType.NUM_TYPE;
						break;
					case "ENUM":
						param.ParamType = ParameterType.ENUM_TYPE;
						break;
					case "ARRAY":
						param.ParamType = ParameterType.ARRAY_TYPE;
						break;
					default:
						param.ParamType = ParameterType.TXT_TYPE;
						break;
				}
				param.Label = pars[i, 2];
				param.Unit = pars[i, 3];
				param.Category = pars[i, 4];
				param.Dep1 = pars[i, 5];
				param.DepUnit1 = pars[i, 6];
				param.Dep2 = pars[i, 7];
				param.DepUnit2 = pars[i, 8];
				param.Dep3 = pars[i, 9];
				param.DepUnit3 = pars[i, 10];
				param.DefaultValue = string.Empty;

				// Item rows: item, data, then the three dependency indexes; the first "Default"
				// row gives the default until the dependencies are resolved.
				ht = new Hashtable();
				dsgnInterface.QueryParameter("Requirements", nodeType, param.Name, ht);
				string[,] items = ht[""] as string[,];
				for (int j = 0; items != null && j < items.GetLength(0); j++)
				{
					ParItem item = new ParItem();
					item.Item = items[j, 0];
					item.Data = items[j, 1];
					item.Dep1Index = items[j, 2];
					item.Dep2Index = items[j, 3];
					item.Dep3Index = items[j, 4];
					int index;
					Int32.TryParse(item.Data, out index);
					item.EnumIndex = index;
					param.Items.Add(item);
					if (item.Item == "Default" && param.DefaultValue == string.Empty)
						param.DefaultValue = item.Data;
				}
				parameters.Add(param.Name, param);
			}

			// Rule rows: parameter or action name, dimension scope, load scope.
			ht = new Hashtable();
			dsgnInterface.QueryParameter("DimRules", nodeType, string.Empty, ht);
			string[,] rules = ht[""] as string[,];
			for (int i = 0; rules != null && i < rules.GetLength(0); i++)
			{
				addRule("DimRule", rules[i, 0], rules[i, 1]);
				addRule("LoadRule", rules[i, 0], rules[i, 2]);
			}
		}

		private void addRule(string category, string name, string scope)
		{
			ProdParam rule = new ProdParam();
			rule.Name = name;
			rule.Category = category;
			rule.DefaultValue = scope;
			parameters.Add(category + name, rule);
		}

		public ProdParam GetParameter(string parName)
		{
			return (ProdParam)parameters[parName];
		}

		/// <summary>
		/// Unit id prefixes (e.g. "TRSUIN") touched by a change of the parameter or action;
		/// scopeType is "DimRule" or "LoadRule". Empty when there is no rule.
		/// </summary>
		public string GetInvalidateScope(string scopeType, string parName)
		{
			ProdParam rule = (ProdParam)parameters[scopeType + parName];
			if (rule == null || rule.DefaultValue == null)
				return string.Empty;
			return rule.DefaultValue;
		}

		/// <summary>
		/// Validates the value against the parameter definition and stores it (corrected when it
		/// was out of limits) in the unit; enumerations also get their item text.
		/// </summary>
		public ReturnType SetParamValue(Unit unitRef, string parName, object value, bool dependencyFound, Configuration config)
		{
			ProdParam param = GetParameter(parName);
			UnitParam unitParam = (UnitParam)unitRef.UnitParamsCol[parName];

			ReturnType rt = param.Validate(ref value);
			if (rt == ReturnType.DATA_INVALID)
				return rt;
			unitParam.Value = value.ToString();
			if (param.ParamType == ParameterType.ENUM_TYPE)
			{
				// The text of the item the dependencies allow, else of any item with that data.
				HashList enums = param.GetEnumList(unitRef, config);
				ParItem item = findItem(enums == null ? null : enums.AllValues, unitParam.Value, true) ?? findItem(param.Items, unitParam.Value, true);
				if (item != null)
					unitParam.TextValue = item.Item;
			}
			else
				unitParam.TextValue = unitParam.Value;
			return rt;
		}

		/// <summary>
		/// Sets a parameter from its text: an enumeration item text (or item data), or the text
		/// itself for other parameters. Valid when the text could be set.
		/// </summary>
		public ReturnType SetParamTxtValue(Configuration config, Unit unitRef, string parName, string txtValue, bool otherChanged)
		{
			ProdParam param = GetParameter(parName);
			UnitParam unitParam = (UnitParam)unitRef.UnitParamsCol[parName];
			if (param == null || unitParam == null)
				return ReturnType.NotValid;
			if (!otherChanged && txtValue == unitParam.TextValue)
				return ReturnType.Valid;

			if (param.ParamType == ParameterType.ENUM_TYPE)
			{
				HashList enums = param.GetEnumList(unitRef, config);
				IEnumerable allowed = enums == null ? null : enums.AllValues;
				ParItem item = findItem(allowed, txtValue, false) ?? findItem(allowed, txtValue, true);
				if (item == null)
					return ReturnType.NotValid;
				unitParam.Value = item.Data;
				unitParam.TextValue = item.Item;
				return ReturnType.Valid;
			}
			object value = txtValue;
			if (param.Validate(ref value) == ReturnType.DATA_INVALID)
				return ReturnType.NotValid;
			unitParam.Value = value.ToString();
			unitParam.TextValue = unitParam.Value;
			return ReturnType.Valid;
		}

		/// <summary>
		/// The first item, "Default" left out, whose data (byData) or text equals the value.
		/// </summary>
		private static ParItem findItem(IEnumerable items, string value, bool byData)
		{
			if (items != null)
			{
				foreach (ParItem item in items)
				{
					if (item.Item != "Default" && (byData ? item.Data : item.Item) == value)
						return item;
				}
			}
			return null;
		}
	}
}
