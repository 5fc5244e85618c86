/*
 * Describes a product parameter as a list of ParItem rows, each an Item name with a Data value,
 * three dependency indexes and an enum index; rows are looked up by Item text such as "Decimals",
 * "MaxLen" or "Default", and an empty index acts as a wildcard. GetEnumList calls
 * ResolveDependencies to turn Dep1 to Dep3 into current values from a Unit or the product type,
 * then keeps rows whose indexes match, pruning "RequiredType" by voltage. GetDefaultValue copies
 * the matching "Default" row's Data into DefaultValue, and Validate checks or adjusts a value by
 * ParamType, recording messages through Module.SetLastErrorTxt.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using DRAVEVIO.MCSize.Globals;
using System.Runtime.Serialization.Formatters.Binary;

namespace DRAVEVIO.MCSize.Project
{
    [Serializable()]
	public class ParItem
	{
		private string item;
		private string data;
        /// <summary>
        /// An empty dependency index matches any resolved value in GetDefaultValue and GetEnumList;
        /// a non-empty one must equal the value resolved for the same position.
        /// </summary>
        private string dep1Index;
        private string dep2Index;
        private string dep3Index;
		/// <summary>
		/// Validate accepts an ENUMERATION value when it equals the EnumIndex of any row; a row
		/// whose EnumIndex was never set holds 0, so the value 0 matches it.
		/// </summary>
		private int enumIndex;

        public string Dep1Index
        {
            get { return dep1Index; }
            set { dep1Index = value; }
        }

        public string Dep2Index
        {
            get { return dep2Index; }
            set { dep2Index = value; }
        }

        public string Dep3Index
        {
            get { return dep3Index; }
            set { dep3Index = value; }
        }

        public int EnumIndex
        {
            get { return enumIndex; }
            set { enumIndex = value; }
        }
		public string Data
		{
			get { return data; }
			set { data = value; }
		}
		public string Item
		{
			get { return item; }
			set { item = value; }
		}

		/// <summary>
		/// MemberwiseClone gives a shallow copy; since every field is a string or an int, the
		/// copy's properties can be reassigned without touching the original.
		/// </summary>
		public ParItem Clone()
		{
			ParItem newParItem = (ParItem) this.MemberwiseClone();
			return newParItem;
		}
	}

    
    [Serializable()]
	public class ProdParam
	{
		private string name;
		private string unit;
		private ParameterType paramType;
		private string category;
		private string label;
		private string defaultVal;

        // Item's indexes to be parsed for resolving
		private string dep1;
		/// <summary>
		/// Dep1 to Dep3 name what each dependency position reads: a key into the unit's parameter
		/// collection, the text "ProdTypes", or a name passed to GetDepUnitValue; an empty name
		/// leaves that position resolved as an empty string.
		/// </summary>
		private string dep2;
        private string dep3;

		/// <summary>
		/// Meant to hold ParItem rows; every loop over it casts each entry to ParItem, so any other
		/// object in it makes that loop throw.
		/// </summary>
		private ArrayList items;

        // dependencies resolved from unit paramter
        private string depUnit1;
        /// <summary>
        /// When DepUnitN is empty, DepN is read straight from the unit's own parameters; otherwise
        /// "ProdTypes" yields the product type and any other name goes through Unit.GetDepUnitValue
        /// with DepUnitN.
        /// </summary>
        private string depUnit2;
        private string depUnit3;

        public string DepUnit1
        {
            get { return depUnit1; }
            set { depUnit1 = value; }
        }
        public string DepUnit2
        {
            get { return depUnit2; }
            set { depUnit2 = value; }
        }
        public string DepUnit3
        {
            get { return depUnit3; }
            set { depUnit3 = value; }
        }
		public string Category
		{
			get { return category; }
			set { category = value; }
		}

		public string DefaultValue
		{
			get { return defaultVal; }
			set { defaultVal = value; }
		}

		public string Dep1
		{
			get { return dep1; }
			set { dep1 = value; }
		}
		public string Dep2
		{
			get { return dep2; }
			set { dep2 = value; }
		}
        public string Dep3
		{
			get { return dep3; }
			set { dep3 = value; }
		}

		public string Label
		{
			get { return label; }
			set { label = value; }
		}
		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public ParameterType ParamType
		{
			get { return paramType; }
			set { paramType = value; }
		}
		public string Unit
		{
			get { return unit; }
			set { unit = value; }
		}

		public ArrayList Items
		{
			get { return items; }
			set { items = value; }
		}

		/// <summary>
		/// Items starts empty, so until rows are added Decimals is 0 and GetDefaultValue returns
		/// false.
		/// </summary>
		public ProdParam()
		{
			items = new ArrayList();
		}

        /// <summary>
        /// Only RANGE parameters report decimals, taken from the first "Decimals" row; other types,
        /// and RANGE without such a row, give 0. There is no catch here, so non-null Data that is
        /// not a whole number within the range of short throws to the caller.
        /// </summary>
        public short Decimals
        {
            get 
            {
                short dec = 0;

                if (paramType == Globals.ParameterType.RANGE)
                {
                    foreach (ParItem pamItm in Items)
                    {
                        if (pamItm.Item == "Decimals")
                        {
                            // there is only one decimal
                            dec = Convert.ToInt16(pamItm.Data);
                            break;
                        }
                    }
                }
                return dec;
            }

        }
		/// <summary>
		/// Scans the rows in list order and stops at the first "Default" row whose three indexes
		/// each equal the matching argument or are empty. Each argument is read with as string, so
		/// a non-string argument becomes null and only an empty index matches it. Example: a row
		/// with Dep1Index "2", empty Dep2Index and Dep3Index, and Data "400", called with "2", "7",
		/// "9", sets DefaultValue to "400" and returns true. With no match, DefaultValue is
		/// unchanged and the result is false; an exception, such as from a null index, also gives
		/// false.
		/// </summary>
		public bool GetDefaultValue(object DepValue1, object DepValue2, object DepValue3)
		{
            bool bRet = false;
			try
			{
				foreach (ParItem parItem in items)
				{
                    if ((parItem.Dep1Index.Equals(DepValue1 as string) || parItem.Dep1Index == "")
                        && (parItem.Dep2Index.Equals(DepValue2 as string) || parItem.Dep2Index == "")
                        && (parItem.Dep3Index.Equals(DepValue3 as string) || parItem.Dep3Index == ""))
                    {

                        // Rows that match the dependencies but carry another Item name are passed
                        // over, so only a "Default" row can end the scan.
                        if (parItem.Item.Equals("Default"))
                        {
                            DefaultValue = parItem.Data;
                            bRet = true;
                            break;
                        }
                    }
				}
                return bRet;
			}
			catch(System.Exception)
			{
                return false;
			}
		}

        /// <summary>
        /// Resolving the dependencies will replace the dependency index (Dep1 Dep2 Dep3) and 
        /// return the respective values in according paramters
        /// if dependency is resolvable by unit parameter it will return values in depRetData
        /// if dependecy is resolvable by configuration ProdType (IN) / ProdType (DRV based on VLT types)
        /// </summary>
        /// <param name="unitRef">The unit ref.</param>
        /// <param name="conf">The conf.</param>
        /// <param name="dep1RetData">The dep RET data1.</param>
        /// <param name="dep2RetData">The dep RET data2.</param>
        /// <param name="dep3RetData">The dep RET data3.</param>
        /// <returns></returns>
        internal void ResolveDependencies(Unit unitRef, Configuration conf, ref string dep1RetData, ref string dep2RetData, ref string dep3RetData)
        {
            UnitParam unitPar;

            // Keep index for resolving dependencies
            string strDep1 = dep1;
            string strDep2 = dep2;
            string strDep3 = dep3;

            // Initialize dependencies
            dep1RetData = "";
            dep2RetData = "";
            dep3RetData = "";

            // Any exception from here on is swallowed: outputs already filled keep their values
            // and the rest stay "". A failing second dependency therefore leaves the first
            // resolved and the second and third empty, and a Guiid shorter than two characters
            // fails at once and leaves all three empty.
            try
            {
                int nProdType;

                // ProdTypeInu
                if (unitRef.Guiid.Substring(0, 2) == "IN")
                {
                    // The out argument replaces this array, so its size is not used; the call
                    // reads the unit's own "ProdTypes" value.
                    string[,] values = new string[1, 1];
                    ReturnType retVal = conf.GetUnitPar(unitRef.Guiid, "ProdTypes", out values);

                    // Falls back to the configuration-wide product type when the call does not
                    // return OK or the cell is null; units whose Guiid does not begin with "IN"
                    // use that configuration value too.
                    if (retVal == ReturnType.OK && values[0, 0] != null)
                    {
                        nProdType = Convert.ToInt32(values[0, 0]);
                    }
                    else
                    {
                        nProdType = (int)conf.ProdType;
                    }
                }
                else
                {
                    nProdType = (int)conf.ProdType;
                }

                // Find items dependences index and resolve
                if (strDep1 != "")
                {
                    // strDep1 is a copy of Dep1, so both select the same dependency; with no
                    // DepUnit1, the named unit parameter's Value string becomes the resolved
                    // value.
                    if (DepUnit1 == "")
                    {
                        unitPar = (UnitParam)(unitRef.UnitParamsCol[strDep1]);
                        dep1RetData = unitPar.Value;
                    }
                    else
                    {
                        if (strDep1 == "ProdTypes")
                            dep1RetData = nProdType.ToString();
                        else
                            dep1RetData = unitRef.GetDepUnitValue(DepUnit1, Dep1).ToString();
                    }
                }
                // Same resolution as the first position, using Dep2 and DepUnit2.
                if (strDep2 != "")
                {
                    if (DepUnit2 == "")
                    {
                        unitPar = (UnitParam)(unitRef.UnitParamsCol[strDep2]);
                        dep2RetData = unitPar.Value;
                    }
                    else
                    {
                        if (strDep2 == "ProdTypes")
                            dep2RetData = nProdType.ToString();
                        else
                            dep2RetData = unitRef.GetDepUnitValue(DepUnit2, Dep2).ToString();
                    }
                }
                // Same resolution again for the third position, using Dep3 and DepUnit3.
                if (strDep3 != "")
                {
                    if (DepUnit3 == "")
                    {
                        unitPar = (UnitParam)(unitRef.UnitParamsCol[strDep3]);
                        dep3RetData = unitPar.Value;
                    }
                    else
                    {
                        if (strDep3 == "ProdTypes")
                            dep3RetData = nProdType.ToString();
                        else
                            dep3RetData = unitRef.GetDepUnitValue(DepUnit3, Dep3).ToString();
                    }
                }
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// Gets the enum list.
        /// </summary>
        /// <param name="unitRef">The unit ref.</param>
        /// <param name="conf">The conf.</param>
        /// <returns></returns>
        internal HashList GetEnumList(Unit unitRef, Configuration conf)
        {
            // item value that needs an argument 
            string dep1RetVal = "";
            string dep2RetVal = "";
            string dep3RetVal = "";

            Unit father;
            ParItem parItem;

            // enumList collects matching rows under empty keys; newEnumList is filled only for the
            // "RequiredType" pruning below, keyed by each row's Item.
            HashList enumList = new HashList();
            HashList newEnumList = new HashList();

            try
            {
                // Resolve unit dependencies
                ResolveDependencies(unitRef, conf, ref dep1RetVal, ref dep2RetVal, ref dep3RetVal);

                // Every row except "Default" is tested. The eight branches cover each mix of empty
                // and non-empty indexes: each non-empty index must equal the value resolved for
                // its position, while empty ones are ignored. Example: Dep1Index "3", Dep2Index
                // "", Dep3Index "1" is kept when the resolved values are "3", anything, "1". A
                // dependency that failed to resolve is "", so rows with a non-empty index at that
                // position are dropped.
                foreach (ParItem parItm in Items)
                {
                    // exclude the Default param
                    if (parItm.Item != "Default")
                    {
                        if (parItm.Dep1Index != "" && parItm.Dep2Index != "" && parItm.Dep3Index != "")
                        {
                            if (parItm.Dep1Index == dep1RetVal && parItm.Dep2Index == dep2RetVal && parItm.Dep3Index == dep3RetVal)
                                enumList.Add("", parItm);
                        }
                        else if (parItm.Dep1Index != "" && parItm.Dep2Index != "" && parItm.Dep3Index == "")
                        {
                            if (parItm.Dep1Index == dep1RetVal && parItm.Dep2Index == dep2RetVal)
                                enumList.Add("", parItm);
                        }
                        else if (parItm.Dep1Index != "" && parItm.Dep2Index == "" && parItm.Dep3Index != "")
                        {
                            if (parItm.Dep1Index == dep1RetVal && parItm.Dep3Index == dep3RetVal)
                                enumList.Add("", parItm);
                        }
                        else if (parItm.Dep1Index == "" && parItm.Dep2Index != "" && parItm.Dep3Index != "")
                        {
                            if (parItm.Dep2Index == dep2RetVal && parItm.Dep3Index == dep3RetVal)
                                enumList.Add("", parItm);
                        }
                        else if (parItm.Dep1Index != "" && parItm.Dep2Index == "" && parItm.Dep3Index == "")
                        {
                            if (parItm.Dep1Index == dep1RetVal)
                                enumList.Add("", parItm);
                        }
                        else if (parItm.Dep1Index == "" && parItm.Dep2Index != "" && parItm.Dep3Index == "")
                        {
                            if (parItm.Dep2Index == dep2RetVal)
                                enumList.Add("", parItm);
                        }
                        else if (parItm.Dep1Index == "" && parItm.Dep2Index == "" && parItm.Dep3Index != "")
                        {
                            if (parItm.Dep3Index == dep3RetVal)
                                enumList.Add("", parItm);
                        }
                        else if (parItm.Dep1Index == "" && parItm.Dep2Index == "" && parItm.Dep3Index == "")
                        {
                            // Rows with no dependencies at all are always offered.
                            enumList.Add("", parItm);
                        }
                    }
                }

                // Extra filtering applies only to the parameter named "RequiredType" on units
                // whose Guiid starts with "I"; the product type is worked out the same way as in
                // ResolveDependencies. A null Name or a one-character Guiid throws here, and the
                // method returns null.
                if (Name.Equals("RequiredType") && unitRef.Guiid.StartsWith("I"))
                {
                    string[,] values = new string[1, 1];
                    ReturnType retVal = conf.GetUnitPar(unitRef.Guiid, "ProdTypes", out values);

                    int nProdType;

                    if (unitRef.Guiid.Substring(0, 2) == "IN" && retVal == ReturnType.OK)
                    {
                        if (values[0, 0] != null)
                        {
                            nProdType = Convert.ToInt32(values[0, 0]);
                        }
                        else
                        {
                            nProdType = (int)conf.ProdType;
                        }
                    }
                    else
                    {
                        nProdType = (int)conf.ProdType;
                    }

                    // Only product type 0 is pruned; for any other type the matched list is
                    // returned as built.
                    if (nProdType == 0)
                    {
                        father = unitRef.Father;

                        // Reads the parent unit's SecondaryVoltage text; a missing parent or
                        // parameter throws, and the method returns null.
                        string sSecondaryVoltage = ((UnitParam)father.UnitParamsCol["SecondaryVoltage"]).TextValue;

                        // Clones every matched row into newEnumList keyed by Item, so the removals
                        // below change only that list while the loops still walk the full
                        // enumList.
                        for (int i = 0;i < enumList.Count; i++)
                        {
                            DictionaryEntry item = enumList[i];
                            parItem = ((ParItem)item.Value).Clone();
                            newEnumList.Add(parItem.Item.ToString(), parItem);
                        }
                        // FC-derivative
                        // Remove type if SecondaryVoltage < 208 or > 500
                        if (!string.IsNullOrEmpty(sSecondaryVoltage) && (Convert.ToInt32(sSecondaryVoltage) < 208 || Convert.ToInt32(sSecondaryVoltage) > 500))
                        {
                            // The three voltage checks are independent. Example: at 120, below 208
                            // removes Data "4" and "5", within 100 to 240 keeps "1" to "3", and
                            // below 200 removes "0"; at 220 all stay; at 600 every code from "0"
                            // to "5" goes. Convert.ToInt32 throws on text that is not a whole
                            // number, making the method return null.
                            for (int i = 0; i < enumList.Count; i++)
                            {
                                DictionaryEntry item = enumList[i];
                                parItem = (ParItem)item.Value;
                                if (parItem.Data.Equals("4") || parItem.Data.Equals("5"))
                                {
                                    newEnumList.Remove(parItem.Item.ToString());
                                }
                            }
                        }
                        // HVAC-derivative
                        // Remove type if SecondaryVoltage < 100 or > 240
                        if (!string.IsNullOrEmpty(sSecondaryVoltage) && (Convert.ToInt32(sSecondaryVoltage) < 100 || Convert.ToInt32(sSecondaryVoltage) > 240))
                        {
                            for (int i = 0; i < enumList.Count; i++)
                            {
                                DictionaryEntry item = enumList[i];
                                parItem = (ParItem)item.Value;
                                if (parItem.Data.Equals("1") || parItem.Data.Equals("2") || parItem.Data.Equals("3"))
                                {
                                    newEnumList.Remove(parItem.Item.ToString());
                                }
                            }
                        }
                        // AFD-derivative
                        // Remove type 0 if SecondaryVoltage < 200 or > 500
                        if (!string.IsNullOrEmpty(sSecondaryVoltage) && (Convert.ToInt32(sSecondaryVoltage) < 200 || Convert.ToInt32(sSecondaryVoltage) > 500))
                        {
                            for (int i = 0; i < enumList.Count; i++)
                            {

                                parItem = (ParItem)enumList[i].Value;
                                if (parItem.Data.Equals("0"))
                                {
                                    newEnumList.Remove(parItem.Item.ToString());
                                }
                            }
                        }
                        // The returned list is now keyed by Item names instead of empty keys, and
                        // it holds clones rather than the original rows.
                        enumList = newEnumList;
                    }
                } 

                return enumList;
            }
            catch (System.Exception)
            {
                // Any failure returns null instead of a list, so callers must handle null.
                return null;            
            }
        }

        /// <summary>
        /// Validate a param that is free. if it comes out of limits it will be corrected.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        internal ReturnType Validate(ref object objValue)
        {
            // These defaults apply when a row is missing. With no "MaxLen" row the limit is 0, so
            // any non-empty text is cut to "" with DATA_ADJUSTED; with no "MaxValue" row, any
            // positive number is clamped to 0.
            bool bOk = false;
            int nMaxLen = 0;
            double dblMinValue = 0;
            double dblMaxValue = 0;

            int nDecimals = 0;
            string strValue;

            // Every exception outside the numeric parse below ends in the final catch and returns
            // DATA_ADJUSTED with objValue unchanged. This includes unparsable limit rows, a null
            // objValue or a non-integer enum value.
            try
            {
                switch (ParamType)
                {
                    ///////////////////
                    // Free param    //
                    ///////////////////
                    case ParameterType.FREE:
                        #region Free parameter
                        // Only the first "MaxLen" row counts.
                        foreach (ParItem parItem in Items)
                        {
                            if (parItem.Item == "MaxLen")
                            {
                                nMaxLen = Int32.Parse(parItem.Data);
                                break;
                            }
                        }

                        strValue = objValue.ToString();
                        // Example: with MaxLen 10, a 12-character text keeps its first 10
                        // characters and returns DATA_ADJUSTED; text of 10 or fewer characters
                        // passes unchanged.
                        if (strValue.Length > nMaxLen)
                        {
                            objValue = strValue.Substring(0, nMaxLen);
                            Module.SetLastErrorTxt("Name truncated. Only" + nMaxLen + "chars allowed", ErrorType.LOGIC);
                            return ReturnType.DATA_ADJUSTED;
                        }

                        return ReturnType.OK;
                        #endregion Free parameter

                    /////////////////
                    // Range param //
                    /////////////////
                    case ParameterType.RANGE:
                        #region Range param
                        // Limits are read from all rows, so a later row with the same Item
                        // overrides an earlier one, and missing rows leave 0.
                        foreach (ParItem parItem in Items)
                        {
                            switch (parItem.Item)
                            {
                                case "Decimals":
                                    nDecimals = Int32.Parse(parItem.Data);
                                    // there is only 1 decimals in this type
                                    break;
                                case "MinValue":
                                    dblMinValue = Double.Parse(parItem.Data);
                                    break;
                                case "MaxValue":
                                    dblMaxValue = Double.Parse(parItem.Data);
                                    break;
                            }
                        }

                        try
                        {
                            // Double.Parse follows the current thread culture, so which decimal
                            // separator is accepted depends on the culture active at the call.
                            double dblValue = Double.Parse(objValue.ToString());
                            // The maximum is checked first. Example: with limits 0 and 100, input
                            // 150 sets objValue to the double 100 and returns DATA_NOT_VALID,
                            // while input -5 sets it to 0 and returns DATA_CRITICAL. Clamped
                            // values are stored as double, not as the original string.
                            if (dblValue > dblMaxValue)
                            {
                                // Return max value
                                objValue = dblMaxValue;
                                Module.SetLastErrorTxt("Value too high.", ErrorType.LOGIC);
                                return ReturnType.DATA_NOT_VALID;
                            }

                            if (dblValue < dblMinValue)
                            {
                                // Return min value
                                objValue = dblMinValue;
                                Module.SetLastErrorTxt("Value too low.", ErrorType.LOGIC);
                                return ReturnType.DATA_CRITICAL;
                            }

                            // A value counts as fractional when it differs from its whole part.
                            // For example, both 2.5 and 0.1 are rounded when decimals are 0.
                            if (dblValue != Math.Truncate(dblValue) && nDecimals == 0)
                            {
                                // Only zero decimals forces rounding; with any other Decimals
                                // value a fractional number passes unchanged whatever its digit
                                // count, so 2.57 with Decimals 1 returns OK.
                                Module.SetLastErrorTxt("Data truncated. Nr. of decimals is 0", ErrorType.LOGIC);
                                // Math.Round without a mode rounds halves to the even neighbour,
                                // so 2.5 becomes 2 and 3.5 becomes 4.
                                objValue = Math.Round(dblValue);
                                return ReturnType.DATA_ADJUSTED;
                            }

                            return ReturnType.OK;
                        }
                        catch
                        {
                            // Reached only when the input text is not a number; objValue is left
                            // as given.
                            Module.SetLastErrorTxt("Not a numerical value", ErrorType.DATA); 
                            return ReturnType.DATA_INVALID;
                        }
                        #endregion Range param

                    //////////////
                    // Enumeration param
                    //////////////
                    case ParameterType.ENUMERATION:
                        #region Enumeration param
                        // Checks every row, including a "Default" row, against the value read as
                        // an integer.
                        foreach (ParItem parItem in Items)
                        {
                            if (parItem.EnumIndex == Convert.ToInt32(objValue.ToString()))
                            {
                                bOk = true;
                                break;
                            }
                        }
                        if (bOk)
                        {
                            return ReturnType.OK;
                        }
                        else
                        {
                            Module.SetLastErrorTxt("Value " + objValue.ToString() + " not found in collection", ErrorType.DATA);
                            return ReturnType.DATA_INVALID;
                        }
                        #endregion Enumeration param
                    // Read-only and plain-text values are accepted as given; any type not listed
                    // returns DATA_INVALID.
                    case ParameterType.READONLY:
                        return ReturnType.OK;

                    case ParameterType.PLAINTEXT:

                        return ReturnType.OK;
                    default:
                        return ReturnType.DATA_INVALID;
                }
            }
            catch (System.Exception)
            {
                return ReturnType.DATA_ADJUSTED;
            }
        }
    }
}
