/*
 * Loads a transformer unit's Frequency and SecondaryVoltage values and its LOAD and REQ grids into
 * the main form. Calculations, tag edits and result reads go to the project interface. SetUnit
 * must read the grids into the two grid fields before it hands them to the form.
 */
using System;
using DRAVEVIO.MCSize.UI;
using DRAVEVIO.MCSize.UI.Controls;
using DRAVEVIO.MCSize.Project;
using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.UI.Class
{
	internal class Transformer : UnitClass 
	{
		private String unitId;
		private String [,] gridData;
		private String[,] trafoData;
		internal Transformer()
		{
		}

		internal void SetUnit(MainApp mainForm, String unitid)
		{
			String[,] dataArray = null;
			ReturnType errorCheck = ReturnType.RETURN_MCSIZE_SUCCESS;
			String [,] enumList = null;

			unitId = unitid;
					
			// Frequency gets a null list and the first cell as its current value. A failed or null
			// read leaves its combo unfilled.
			errorCheck = ProjectBridge.ProjectInterface.GetUnitPar(unitId, "Frequency",out dataArray);
			if(errorCheck == ReturnType.RETURN_MCSIZE_SUCCESS)
			{
				if((dataArray != null))
				{
					mainForm.FillCombo("Frequency", null, dataArray[0,0]);
				}
			}
			dataArray = null;

			errorCheck= ProjectBridge.ProjectInterface.GetUnitPar(unitId, "SecondaryVoltage",out dataArray);
			if(errorCheck == ReturnType.RETURN_MCSIZE_SUCCESS)
			{
				if((dataArray != null))
				{
					// SecondaryVoltage shows the unit's enumerated choices when they can be read;
					// otherwise it falls back to a null list with the same current value.
					errorCheck = ProjectBridge.ProjectInterface.GetEnumList(unitId,"SecondaryVoltage",out enumList);
					if(errorCheck == ReturnType.RETURN_MCSIZE_SUCCESS && enumList != null)
					{
						mainForm.FillCombo("SecondaryVoltage", enumList, dataArray[0,0]);
					}
					else
					{
						mainForm.FillCombo("SecondaryVoltage", null, dataArray[0,0]);
					}
				}
			}
			
			// Must run before the form call, because it fills the trafoData and gridData that the
			// form then receives.
			ReadTransformerDetails(unitid);
			mainForm.SetTransformerDataScreen(trafoData, gridData);
		}

		private void ReadTransformerDetails(String unitid)
		{
			unitId = unitid;
			// The LOAD grid lands in trafoData and the REQ grid in gridData. The return codes of
			// these reads are not looked at.
			ProjectBridge.ProjectInterface.GetRequirementGrid(unitId,  "LOAD",out trafoData);
			ProjectBridge.ProjectInterface.GetRequirementGrid(unitId, "REQ",out gridData);
			
		}

		//Update the transformer values to tags after modification from UI
		internal ReturnType UpdateRequirements(String unitId, String tagName, String[,] cntrlValue)
		{
			ReturnType errorReturn = ReturnType.RETURN_MCSIZE_SUCCESS;
			// An empty tag name skips the write and reports success. A failed write shows the last
			// error and still returns its code.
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

		internal ReturnType CalculateTrafoDetails(String unitId)
		{
			String[,] dataArray = null;
            
			this.unitId = unitId;
			ReturnType errorCode = ProjectBridge.ProjectInterface.ProjAction("Calculate","subtree",unitId,ref dataArray);
			return errorCode;
		}

		internal override ReturnType GetResultData(String unitId, out String[,] resultData)
		{			
			return ProjectBridge.ProjectInterface.GetUnitGridResult(unitId, "Catalog", out resultData);
		}
	}
}
