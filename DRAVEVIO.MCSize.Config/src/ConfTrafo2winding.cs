/*
 * Sizes a two-winding transformer for its supplies. Calculate first dimensions every connected
 * supply, then takes the required load power from their inverters, derates it for ambient
 * conditions and picks the first catalog unit from Trafo2windingUnits that SelectItems accepts.
 * The chosen unit is kept in selectedUnit and read back through GetUnitResult, so the
 * unit-specific result names need a successful Calculate first. DimState reaches a complete state
 * only on success, and every failure path leaves it NOT_DIMENSIONED.
 */
using System;
using System.Data.SqlClient;
using DRAVEVIO.MCSize.Data;
using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.Config
{
	internal class ConfTrafo2winding : ConfTrafo
	{
		/// <summary>
		/// Null until Calculate finds a matching unit; GetUnitResult dereferences it for the
		/// unit-specific result names.
		/// </summary>
		private Trafo2winding selectedUnit = null;

		internal ConfTrafo2winding()
		{
		}

		internal Trafo2winding SelectedUnit
		{
			get
			{
				return this.selectedUnit;
			}
		}

        /// <summary>
        /// Catalog of candidate units that SelectItems scans in AllValues order; it must be set
        /// before Calculate, because it is enumerated without a null check.
        /// </summary>
        private HashList trafo2windingUnits = null;
		internal HashList Trafo2windingUnits
		{
			get
			{
				return this.trafo2windingUnits;
			}
			set
			{
				this.trafo2windingUnits = value;
			}
		}

        

		internal override ReturnType Calculate()
		{
			float ambDeratingFactor = 0.0f;			
			int oneUnit = 0;
			ConfSupply confSupply = null;
			HashList hTrafo2WindingUnits = null;

			// Reset first, so that any early return below reports the transformer as not
			// dimensioned.
			DimState = State.NOT_DIMENSIONED;

			foreach (string s in this.Supplys.AllKeys)			
			{
				confSupply = (ConfSupply)this.Supplys[s];

				// Supplies not yet dimensioned are fully calculated, and dimensioned ones only
				// refresh their inverters. A supply still undimensioned afterwards aborts the
				// whole transformer.
				if (confSupply.DimState == State.NOT_DIMENSIONED)
				{
                    confSupply.Calculate();
				}
				else
                    confSupply.CalcInverters();

				if (confSupply.DimState == State.NOT_DIMENSIONED)
				{
					Designer.PushMessage(this.ID, "Supply dimension failed");
					return ReturnType.FAILURE;
				}
			}

			// Must follow the supply loop, because the load power comes from the inverters that
			// the loop has just calculated. A resulting TrafoSnLoad of 0 fails without pushing a
			// message.
			this.GetPowerFromInverters();

            //Transformer power not considered in power calculation if there i no connection between Supply and transformer
            if (this.TrafoSnLoad == 0)            
                return ReturnType.FAILURE;

			ambDeratingFactor = Ambient.AmbientDerating("All", this.TrafoDerating);

			// A zero factor would divide by zero in SelectItems, so selection is skipped and
			// control also falls through to the generic failure message.
			if (ambDeratingFactor == 0)
			{
				Designer.PushMessage(this.ID, "Error: in ambient conditions. Please, check input data.");
			}
			else
			{
	            // Both branches give 1, so on success the quantity is always one unit.
	            if (this.Requirements.NumberOfWindings != 0)
	                oneUnit = 1;
	            else
	                oneUnit = 1;

				// Only the first entry of the returned list is used, so catalog order decides
				// between several matching units.
				hTrafo2WindingUnits = this.SelectItems(Requirements.Frequency, Requirements.SecondaryVoltage,
					Convert.ToSingle(this.Ambient.PrimaryVoltage), this.TrafoSnLoad, ambDeratingFactor, this.Requirements.RequiredType.ToString());

				if (hTrafo2WindingUnits != null && hTrafo2WindingUnits.Count > 0)
				{
					bool unitFound = true;
					this.selectedUnit = new Trafo2winding();
	                System.Collections.DictionaryEntry de = hTrafo2WindingUnits[0];
	                this.selectedUnit = (Trafo2winding)de.Value;

					// With no requested designation, any unit with a non-empty designation counts
					// as found. With a requested designation, a different unit is still accepted
					// and only a warning is pushed.
					if (this.Requirements.ReqTypeDes == string.Empty || this.Requirements.ReqTypeDes.Equals("[undefined]") )
					{
						if (this.selectedUnit.TypeDesignation == string.Empty)
	                        unitFound = false;
					}
					else
					{
						if (this.selectedUnit.TypeDesignation != this.Requirements.ReqTypeDes)
							Designer.PushMessage(this.ID, "Warning: Requested transformer not selected");
					}

					if (unitFound)
					{
						this.Requirements.Quantity = oneUnit;
						Module.Designer.RaiseStatus("tick", "max;4");
						if (this.userPowers)
							DimState = State.DIMENSION_COMPLETE_USER_POWERS;
						else
							DimState = State.DIMENSION_COMPLETE;
						return ReturnType.SUCCESS;
					}
				}
			}

			DimState = State.NOT_DIMENSIONED;
			Designer.PushMessage(this.ID, "Error: Transformer dimensioning failed because there is no transformer which meets the requirements.");
			return ReturnType.FAILURE;
		}

		/// <summary>
		/// Returns true only for the two-winding type. The ref assignments write back the value it
		/// already holds, so trafoType never changes.
		/// </summary>
		internal override bool ChkType(ref TrafoType trafoType)
		{
			switch (trafoType)
			{
				case TrafoType.ABBMCSize_Trafo2winding:
					trafoType = TrafoType.ABBMCSize_Trafo2winding;
					return true;

				case TrafoType.ABBMCSize_Trafo3winding:
					trafoType = TrafoType.ABBMCSize_Trafo3winding;
					return false;

				default:
					return false;
			}
		}

		/// <summary>
		/// Fills resValues with a 1×1 string for a single named result, or with a table for the
		/// empty name. Unknown names leave it null but still return SUCCESS.
		/// </summary>
		internal override ReturnType GetUnitResult(string resName, out string[,] resValues)
		{
			resValues = null;
			string[,] resValues1 = null;

			switch (resName)
			{
				case "DimState":
					resValues = new string[1, 1];
					// A DimState other than these three leaves the cell null.
					if (this.DimState == State.NOT_DIMENSIONED)
						resValues[0, 0] = State.NOT_DIMENSIONED.ToString();
					else if (this.DimState == State.DIMENSION_COMPLETE)
						resValues[0, 0] = State.DIMENSION_COMPLETE.ToString();
					else if (this.DimState == State.DIMENSION_COMPLETE_USER_POWERS)
						resValues[0, 0] = State.DIMENSION_COMPLETE_USER_POWERS.ToString();

					break;


				// This case and the unit cases after it read SelectedUnit, which only a successful
				// Calculate sets.
				case "TypeDesignation":
					resValues = new string[1, 1];
					resValues[0, 0] = this.SelectedUnit.TypeDesignation.ToString();
					break;

				case "VectorGroup":
					resValues = new string[1, 1];
					resValues[0, 0] = this.SelectedUnit.VectorGroup.ToString();
					break;

				case "Frequency":
					resValues = new string[1, 1];
					resValues[0, 0] = this.SelectedUnit.TrafoFrequency.ToString();
					break;

				case "WindingNo":
					resValues = new string[1, 1];
					resValues[0, 0] = this.SelectedUnit.WindingNo.ToString();
					break;

				case "Power":
					resValues = new string[1, 1];
					resValues[0, 0] = this.SelectedUnit.TrafoSn.ToString();
					break;

				case "NoLoadLosses":
					resValues = new string[1, 1];
					resValues[0, 0] = this.SelectedUnit.TrafoP0.ToString();
					break;

				case "Zk":
					resValues = new string[1, 1];
					resValues[0, 0] = this.SelectedUnit.TrafoZk.ToString();
					break;

				case "CalcLoadPower":
					resValues = new string[1, 1];
					resValues[0, 0] = this.CalcLoadPower.ToString();
					break;

				// The empty name builds the full result table. Rows come from the Results node as
				// a four-column array stored under the empty key, and each row's first column is
				// fed back into this method as a result name.
				case "":

					if (this.DimState == State.NOT_DIMENSIONED)
						break;

					System.Collections.Hashtable loadValues = new System.Collections.Hashtable();
					string[,] sarray = null;
					Module.Designer.QueryParameter("Results", NodeType.NODE_RO, "", loadValues);
					sarray = (string[,])loadValues[""];
					resValues = new string[sarray.GetLength(0), 5];
					for (int i = 0; i < sarray.GetLength(0); i++)
					{
						this.GetUnitResult(sarray[i, 0], out resValues1);
						// Names that yield no value, including unknown ones, show as "0" in the
						// fifth column.
						if (resValues1 == null)
						{
							resValues1 = new string[1, 1];
							resValues1[0, 0] = "0";
						}
						resValues[i, 0] = sarray[i, 0];
						resValues[i, 1] = sarray[i, 1];
						resValues[i, 2] = sarray[i, 2];
						resValues[i, 3] = sarray[i, 3];
						resValues[i, 4] = resValues1[0, 0];
					}
					sarray = null;
					break;

				default:
					break;
			}

			return ReturnType.SUCCESS;
		}

		// select transformers value
		private HashList SelectItems(int frequency, float secVoltage, float primaryVoltage, float snLoad, float trafoAmbDerating, string insulation)
		{
			HashList selectedItems = null;

			selectedItems = new HashList();

			// A unit matches when its frequency equals the requirement and the first three
			// characters of InsulationType equal the required type name. Its secondary voltage
			// range must include the required voltage, its primary voltage class must be at least
			// the ambient primary voltage, and its rated power must cover the derated load.
			// Example: a load of 400 with a factor of 0.8 needs a TrafoSn of at least 500.
			foreach (Trafo2winding trafo2winding in this.Trafo2windingUnits.AllValues)
			{
				if (trafo2winding.TrafoFrequency == frequency && //Frequency matches
					trafo2winding.InsulationType.Substring(0,3) == insulation.ToString() && //Cls matches
					trafo2winding.TrafoMinSecVoltage <= secVoltage && trafo2winding.TrafoMaxSecVoltage >= secVoltage && 
					trafo2winding.TrafoPrimVoltClass >= primaryVoltage && 						
					trafo2winding.TrafoSn >= snLoad/trafoAmbDerating
					)

					selectedItems.Add(string.Empty, trafo2winding);

			}

			return selectedItems;
		}
        

	} // class
}  // namespace
