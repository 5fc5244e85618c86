/*
 * Reduction shows a unit's three reduction stages, R1 to R3, on the main form and keeps them in
 * step with the project when a requirement changes. SetUnit reads one LOAD grid and hands that
 * same grid to each stage's screen, together with the stage's RequiredType. It then calculates the
 * unit if needed and displays its results.
 */
using System;

namespace DRAVEVIO.MCSize.UI.Class
{
    class Reduction : UnitClass
    {
        private string[,] reductionData;
        private string unitId;

        internal void SetUnit(MainApp mainForm, string unitId)
        {
            this.unitId = unitId;

            readReductionDetails(unitId);

            string[,] parValue;
            ProjectBridge.ProjectInterface.GetUnitPar(unitId, "R1RequiredType", out parValue);
            mainForm.FillCombo("ReductionType1", null, parValue[0, 0]);
            mainForm.SetReductionDataScreen("Reduction1", parValue[0, 0], reductionData);
            
            ProjectBridge.ProjectInterface.GetUnitPar(unitId, "R2RequiredType", out parValue);
            mainForm.FillCombo("ReductionType2", null, parValue[0, 0]);
            mainForm.SetReductionDataScreen("Reduction2", parValue[0, 0], reductionData);

            ProjectBridge.ProjectInterface.GetUnitPar(unitId, "R3RequiredType", out parValue);
            mainForm.FillCombo("ReductionType3", null, parValue[0, 0]);
            mainForm.SetReductionDataScreen("Reduction3", parValue[0, 0], reductionData);

            CalculateReductionDetails(unitId);
            mainForm.DisplayUnitResults(unitId);
        }
        
        private void readReductionDetails(string unitId)
        {
            string[,] gridData;
            ProjectBridge.ProjectInterface.GetRequirementGrid(unitId, "LOAD", out gridData);
            reductionData = gridData;
        }

        internal void CalculateReductionDetails(string unitId)
        {
            string[,] retVal = null;
            string[,] result = null;

            // The subtree is calculated only when DimState is not "Dimensioned". The statuses of
            // both calls are ignored.
            ProjectBridge.ProjectInterface.GetUnitResult(unitId, "DimState", out result);
            if (!result[0, 0].Equals("Dimensioned"))
            {
                ProjectBridge.ProjectInterface.ProjAction("Calculate", "subtree", unitId, ref retVal);
            }
        }

        /// <summary>
        /// An empty tagName changes nothing and returns SUCCESS.
        /// </summary>
        internal DRAVEVIO.MCSize.Globals.ReturnType UpdateRequirements(MainApp mainFrm, string unitId, string tagName, string[,] cntrlValue)
        {
            DRAVEVIO.MCSize.Globals.ReturnType result = DRAVEVIO.MCSize.Globals.ReturnType.SUCCESS;

            if (!tagName.Equals(string.Empty))
            {
                this.unitId = unitId;
                result = ProjectBridge.ProjectInterface.SetUnitPar(unitId, tagName, cntrlValue);
                if (result != DRAVEVIO.MCSize.Globals.ReturnType.SUCCESS)
                {
                    ProjectBridge.ShowLastError();
                }

                string[,] retValue = new string[1, 1];
                // Re-reading the parameter replaces the write's status, so the value returned is
                // that of this read.
                result = ProjectBridge.ProjectInterface.GetUnitPar(unitId, tagName, out retValue);

                mainFrm.confirmUserAction();

                // Changing any stage's type rebuilds the whole screen through SetUnit, which also
                // recalculates and redisplays. Other tags only recalculate and refresh the
                // results.
                if (tagName.Equals("R1RequiredType") || tagName.Equals("R2RequiredType") || tagName.Equals("R3RequiredType"))
                {
                    this.SetUnit(mainFrm, unitId);
                }
                else
                {
                    CalculateReductionDetails(unitId);
                    mainFrm.DisplayUnitResults(unitId);
                }
            }
            return result;
        }
    }
}
