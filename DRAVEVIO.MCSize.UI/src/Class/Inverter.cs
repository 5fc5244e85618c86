using System;

namespace DRAVEVIO.MCSize.UI.Class
{
    /// <summary>
    /// This class provides functionality to all operations performed on Inverter UI screen.
    /// </summary>
    class Inverter : UnitClass
    {
        /// <summary>
        /// to store the id of current node
        /// </summary>
        private string unitId;

        /// <summary>
        /// Constructor to Inverter class.
        /// </summary>
        internal Inverter()
        {
        }
        
        /// <summary>
        /// method to set the unit values and display in inverter selection screen.
        /// </summary>
        /// <param name="mainForm">main view.</param>
        /// <param name="unitId">id of one node.</param>
        internal void SetUnit(MainApp mainForm, string unitId)
        {
            this.unitId = unitId;
            string[,] parValue;

            // parValue must come back with at least one cell; [0,0] is read without a check.
            ProjectBridge.ProjectInterface.GetUnitPar(unitId, "LoadType", out parValue);
            mainForm.FillCombo("InverterDutyType", null, parValue[0, 0]);

            mainForm.SetInverterDataScreen();
        }

        /// <summary>
        /// method to call calculate.
        /// </summary>
        /// <param name="unitId">id of one node.</param>
        /// <returns>returns ReturnType(Success, Failure).</returns>
        internal DRAVEVIO.MCSize.Globals.ReturnType CalculateInverterDetails(string unitId)
        {
            DRAVEVIO.MCSize.Globals.ReturnType result;
            string[,]parValue = null;
            this.unitId = unitId;

            // "subtree" runs the calculation on this unit and the units below it, whether or not
            // it is already dimensioned.
            result = ProjectBridge.ProjectInterface.ProjAction("Calculate", "subtree", unitId, ref parValue);

            return result;
        }
        
        /// <summary>
        /// method to update requirements.
        /// </summary>
        /// <param name="unitId">id of one node.</param>
        /// <param name="tagName">updating field.</param>
        /// <param name="cntrlValue">data to be updatet.</param>
        /// <returns>returns type of return (Success, Failure etc.).</returns>
        internal DRAVEVIO.MCSize.Globals.ReturnType UpdateRequirements(string unitId, string tagName, string[,] cntrlValue)
        {
            DRAVEVIO.MCSize.Globals.ReturnType result = DRAVEVIO.MCSize.Globals.ReturnType.SUCCESS;

            // An empty tag writes nothing and returns SUCCESS. A null tag throws on Equals.
            if (!tagName.Equals(string.Empty))
            {
                this.unitId = unitId;
                result = ProjectBridge.ProjectInterface.SetUnitPar(unitId, tagName, cntrlValue);
                if (result != DRAVEVIO.MCSize.Globals.ReturnType.SUCCESS)
                {
                    // The error is shown here, and the failed result is still passed back to the
                    // caller.
                    ProjectBridge.ShowLastError();
                }
            }
            return result;
        }

        /// <summary>
        /// This function is used to get unit result
        /// </summary>
        /// <param name="unitId">id of one node.</param>
        /// <param name="resultData">out parameter of results.</param>
        /// <returns>returns ReturnType(Success, Failure).</returns>
        internal override DRAVEVIO.MCSize.Globals.ReturnType GetResultData(string unitId, out string[,] resultData)
        {
            return ProjectBridge.ProjectInterface.GetUnitGridResult(unitId, "Catalog", out resultData);
        }
    }
}
