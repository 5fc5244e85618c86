/*
 * Loads the current-harmonics table from the transformer database into a list of TrafoIHarmonics
 * objects. ThePersistent must be set before Load.
 */
using DRAVEVIO.MCSize.Globals;


namespace DRAVEVIO.MCSize.Data
{
    internal class PerHarmonics
    {
        internal PerHarmonics()
        {
        }

        public HashList ColHarmonics { get; set; }

        internal Persistent ThePersistent { get; set; }

        internal ReturnType Load()
        {
            // Any exception during the load is caught and reported as Exec. If the exception
            // occurs after ColHarmonics has been assigned, a partly filled list is left in place,
            // and the null checks of the lazy accessors treat that list as loaded.
            try
            {
                string theSQL = "";
                PersistentDB theConnection = null;
                OleDbDataReader theResult = null;
                TrafoIHarmonics theHarmonics = null;

                theConnection = ThePersistent.ConnectionTrafo();
                if (theConnection is null)
                    return ReturnType.Exec;

                theSQL = "Select * from [Iharmonic]";
                theResult = theConnection.ExecuteSQL(theSQL);
                if (theResult is null)
                {
                    theResult.Close();
                    theConnection.CloseConnection();
                    return ReturnType.Exec;
                }

                // This assignment is what callers test for. It stays null until this point is
                // reached.
                ColHarmonics = new HashList();
                if (theResult is object)
                    while (theResult.Read() == true)
                    {
                        theHarmonics = new TrafoIHarmonics();
                        theHarmonics.FillDBValues(theResult);
                        ColHarmonics.Add("", theHarmonics);
                    }

                theResult.Close();

                theConnection.CloseConnection();

                return ReturnType.Ok;
            }
            catch
            {
                return ReturnType.Exec;
            }
        }

        /// <summary>
        /// Clears the list and sets it to null so that the next access reloads it.
        /// </summary>
        internal void PerClose()
        {
            ColHarmonics.Clear();
            ColHarmonics = null;
        }

    }
}
