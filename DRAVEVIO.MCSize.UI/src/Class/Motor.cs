using System;
using System.Linq;

namespace DRAVEVIO.MCSize.UI.Class
{
    class Motor : UnitClass
    {
        /// <summary>
        /// Variable to unit motor Data
        /// </summary>
        private string[,] motorData;

        /// <summary>
        /// Variable to hold GridData
        /// </summary>
        private string[,] gridData;

        /// <summary>
        /// Variable to hold unit Id.
        /// </summary>
        private string unitId;

        /// <summary>
        /// Constructor for Motor class
        /// </summary>
        internal Motor()
        {
        }

        /// <summary>
        /// This function is to set unit details in view
        /// </summary>
        /// <param name="mainForm"></param>
        /// <param name="unitId"></param>
        internal void SetUnit(MainApp mainForm, string unitId)
        {
            this.unitId = unitId;

            // Both grids must be loaded before the screen is filled, since SetMotorDataScreen uses
            // motorData and gridData.
            readMotorDetails(unitId);

            mainForm.SetMotorDataScreen(motorData, gridData);
        }

        /// <summary>
        /// This function will get the Unit Parameter data from native code.
        /// </summary>
        /// <param name="unitId">"Id of the unit to select data"</param>
        private void readMotorDetails(string unitId)
        {
            this.unitId = unitId;
            // motorData holds the "LOAD" grid and gridData holds the "REQ" grid.
            ProjectBridge.ProjectInterface.GetRequirementGrid(unitId, "LOAD", out motorData);
            ProjectBridge.ProjectInterface.GetRequirementGrid(unitId, "REQ", out gridData);            
        }

        /// <summary>
        /// function to calculate motor details
        /// </summary>
        /// <param name="unitId">"Id of the unit to calculate motor details"</param>
        internal DRAVEVIO.MCSize.Globals.ReturnType CalculateMotorDetails(string unitId)
        {
            string[,] retVal = new string[,] { { "" } };
            this.unitId = unitId;

            // The motor always recalculates its subtree, with no DimState check like the other
            // units have.
            DRAVEVIO.MCSize.Globals.ReturnType result = ProjectBridge.ProjectInterface.ProjAction("Calculate", "subtree", unitId, ref retVal);
            
            return result;
        }

        /// <summary>
        /// function to update motor requirements
        /// </summary>
        /// <param name="unitId">"Id of the unit to update motor details"</param>
        internal DRAVEVIO.MCSize.Globals.ReturnType UpdateRequirements(string unitId, string tagName, string [,] cntrlValue)
        {
            DRAVEVIO.MCSize.Globals.ReturnType result = DRAVEVIO.MCSize.Globals.ReturnType.SUCCESS;

            // An empty tag writes nothing and returns SUCCESS; errors are shown and the failed
            // result is passed back.
            if (!tagName.Equals(string.Empty))
            {
                this.unitId = unitId;
                result = ProjectBridge.ProjectInterface.SetUnitPar(unitId, tagName, cntrlValue);
                if (result != DRAVEVIO.MCSize.Globals.ReturnType.SUCCESS)
                {
                    ProjectBridge.ShowLastError();
                }            
            }
            return result;
        }

        /// <summary>
        /// This function is used to get unit result
        /// </summary>
        /// <param name="unitId">Unit Id</param>
        /// <param name="resultData">out parameter for result data to store</param>
        internal override DRAVEVIO.MCSize.Globals.ReturnType GetResultData(string unitId, out string[,] resultData)
        {
            // The motor shows the "Catalog" grid rather than the base class's "Result".
            return ProjectBridge.ProjectInterface.GetUnitGridResult(unitId, "Catalog", out resultData);
        }
    }
}
