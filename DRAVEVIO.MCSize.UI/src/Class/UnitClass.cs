namespace DRAVEVIO.MCSize.UI.Class
{
    /// <summary>
    /// Base class for all unit UI screen classes.
    /// </summary>
    class UnitClass
    {
        /// <summary>
        /// Constructor to UnitClass class.
        /// </summary>
        protected UnitClass()
        {
        }

        /// <summary>
        /// This function is used to get unit result
        /// </summary>
        /// <param name="unitId">id of one node.</param>
        /// <param name="resultData">out parameter of results.</param>
        /// <returns>returns ReturnType(Success, Failure).</returns>
        internal virtual DRAVEVIO.MCSize.Globals.ReturnType GetResultData(string unitId, out string[,] resultData)
        {
            // The base class asks for the "Result" grid; Inverter and Motor override this to ask
            // for "Catalog".
            return ProjectBridge.ProjectInterface.GetUnitGridResult(unitId, "Result", out resultData);
        }
    }
}
