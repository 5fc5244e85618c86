using System;
using System.Linq;
using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.UI.Class
{
    /// <summary>
    /// This class provides functionality to all operations performed on Mechanics UI screen.
    /// </summary>
    class Mechanics : UnitClass
    {
        /// <summary>
        /// variable to set mechanics.
        /// </summary>
        private string[,] mechanicsData;
        
        /// <summary>
        /// variable to set unit.
        /// </summary>
        private string unitId;
        
        /// <summary>
        /// Constructor to Mechanics class
        /// </summary>
        internal Mechanics()
        {
        }
        
        /// <summary>
        /// method to set the unit values and display in mechanics UI screen.
        /// </summary>
        /// <param name="mainForm">main view.</param>
        /// <param name="unitId">id of one node.</param>
        internal void SetUnit(MainApp mainForm, string unitId)
        {
            this.unitId = unitId;
            
            // The grid must be read before SetMechanicsDataScreen below, which uses mechanicsData.
            readMechanicsDetails(unitId);

            string[,] parValue;
            ProjectBridge.ProjectInterface.GetUnitPar(unitId, "RequiredType", out parValue);
            mainForm.FillCombo("MechanicsType", null, parValue[0, 0]);

            // The calculation runs before the screen and results are drawn, so the results shown
            // match the stored requirements.
            this.CalculateMechanicsDetails(unitId);
            
            mainForm.SetMechanicsDataScreen(parValue[0, 0], mechanicsData);
            mainForm.DisplayUnitResults(unitId);
        }

        /// <summary>
        /// method retrieves data from framework to display unit requirements.
        /// </summary>
        /// <param name="unitId">id of one node.</param>
        private void readMechanicsDetails(string unitId)
        {
            string[,] gridData;
            ProjectBridge.ProjectInterface.GetRequirementGrid(unitId, "LOAD", out gridData);
            mechanicsData = gridData;
        }
        
        /// <summary>
        /// method to call calculate.
        /// </summary>
        /// <param name="unitId">id of one node.</param>
        internal void CalculateMechanicsDetails(string unitId)
        {
            this.unitId = unitId;
            string[,] retVal = null;
            string[,] result = null;

            ProjectBridge.ProjectInterface.GetUnitResult(unitId, "DimState", out result);
            // The calculation is skipped when DimState is already "Dimensioned"; result must have
            // at least one cell.
            if (!result[0, 0].Equals("Dimensioned"))
            {
                ProjectBridge.ProjectInterface.ProjAction("Calculate", "subtree", unitId, ref retVal);                
            }
        }
        
        /// <summary>
        /// method to update the requirement values for the unit. 
        /// </summary>
        /// <param name="frm">Main view.</param>
        /// <param name="unitId">Id of one node.</param>
        /// <param name="tagName">field name for update.</param>
        /// <param name="cntrlValue">field value for update.</param>
        /// <returns>returns type of return(Success, Failure etc.)</returns>
        internal DRAVEVIO.MCSize.Globals.ReturnType UpdateRequirements(MainApp frm, string unitId, string tagName, string[,] cntrlValue)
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
                  
                // A type change only confirms the action, because the screen has to be rebuilt for
                // the new type rather than recalculated.
                if (tagName.Equals("RequiredType"))
                {
                    frm.confirmUserAction();
                }
                else
                {
                    // Confirm and recalculate run even when SetUnitPar failed, so the results then
                    // reflect the old values.
                    frm.confirmUserAction();
                    CalculateMechanicsDetails(unitId);

                    frm.DisplayUnitResults(unitId);
                }
            }
            return result;
        }
    }
}
