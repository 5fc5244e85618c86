/*
 * Passes a supply unit's screen switch, calculation, tag edits and result reads to the project
 * interface, and keeps the last unit id it was given. Each call takes the id from its argument and
 * returns the interface's status code unchanged.
 */
using System;
using DRAVEVIO.MCSize.UI;
using DRAVEVIO.MCSize.UI.Controls;
using DRAVEVIO.MCSize.Project;
using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.UI.Class
{
	internal class Supply : UnitClass
	{
		private String unitId;
		internal Supply()
		{
		}

		internal void SetUnit(MainApp mainForm,String unitId)
		{
			this.unitId = unitId;
			mainForm.SetSupplyDataScreen();
		}

		internal ReturnType CalculateSupplyDetails(String unitId)
		{
			String[,] dataArray = null;
            
			this.unitId = unitId;
			// Runs the calculation over the unit's subtree. The data array is dropped, and only
			// the status code goes back to the caller.
			ReturnType errorCode = ProjectBridge.ProjectInterface.ProjAction("Calculate","subtree",unitId,ref dataArray);
			return errorCode;
		}

		//Update the supply values to tags after modification from UI
		internal ReturnType UpdateRequirements(String unitId, String tagName, String[,] cntrlValue)
		{
			ReturnType errorReturn = ReturnType.RETURN_MCSIZE_SUCCESS;
			// An empty tag name skips the write and reports success.
			if(!tagName.Equals(string.Empty))
			{
				this.unitId = unitId;
                errorReturn = ProjectBridge.ProjectInterface.SetUnitPar(unitId, tagName, cntrlValue);
				//Indicate errors in UI
				if(errorReturn != ReturnType.RETURN_MCSIZE_SUCCESS)
					ProjectBridge.ShowLastError();
			}
			return errorReturn;
		}

		internal override ReturnType GetResultData(String unitId, out String[,] resultData)
		{			
			return ProjectBridge.ProjectInterface.GetUnitGridResult(unitId, "Catalog", out resultData);
		}
	}
}
