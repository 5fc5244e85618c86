/*
 * Holds three equipment lists read from the MCSD database: drives, supplies and inverters. Each
 * one is filled by a separate Load call, selected by a product key. All rows become MCSD objects,
 * which receive the key so they can interpret the row. A drive load also rereads the Flex table
 * into ColFlex, which is kept as one list object that is cleared and refilled rather than
 * replaced. ThePersistent must be set before any Load.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.Data
{
	public class PerMCSD
	{
		private Persistent thePersistent;
		private HashList colMCSD;		// Drive List
		private HashList colMCMD;		// Supply List
		private HashList colMCMDI;		// Inverter List

		public PerMCSD()
		{
		    // ColFlex exists from construction on and is never null. Each Flex load refills it.
		    ColFlex = new HashList();
        }

		public HashList ColMCSD
		{
		    get { return colMCSD; }
		    set { colMCSD = value; }
		}

		public HashList ColMCMD
		{
		    get { return colMCMD; }
		    set { colMCMD = value; }
		}

		public HashList ColMCMDI
		{
		    get { return colMCMDI; }
		    set { colMCMDI = value; }
		}
		internal Persistent ThePersistent
		{
		    get { return thePersistent; }
		    set { thePersistent = value; }
		}

		public HashList ColFlex { get; private set; }

		/// <summary>
		/// prodType must not be null, because Equals is called on it. "MCSD" selects the drive
		/// table and "MCMD" the supply table; every other value falls to the inverter table.
		/// </summary>
		internal ReturnType Load(string prodType)
		{
			string theSQL = "";
            PersistentDB theConnection = null;
            OleDbDataReader theResult = null;
            MCSD theDrive = null;
			HashList theCol = new HashList();

            theConnection = thePersistent.ConnectionMCSD();
            if (theConnection is null) return ReturnType.Exec;

            if (prodType.Equals("MCSD"))
            {
                theSQL = "Select * from [2Q-drives] ORDER BY Sn, TypeDesignation";
                // The empty list is published to its field before the query runs. If the query
                // then gives no reader, the field holds an empty list rather than null, and lazy
                // accessors will not retry.
                colMCSD = theCol;
            }
            else
                if (prodType.Equals("MCMD"))
            {
                theSQL = "Select * from [4Q-supplies] ORDER BY Sn, TypeDesignation";
                ColMCMD = theCol;
            }
            else
            {
                theSQL = "Select * from [Inverters] ORDER BY Sn, TypeDesignation";
                ColMCMDI = theCol;
            }
            // Only one of the three lists is touched per call. The other two keep whatever earlier
            // calls stored.
            theResult = theConnection.ExecuteSQL(theSQL);
            if (theResult is null)
            {
                theConnection.CloseConnection();
                return ReturnType.Exec;
            }

            if (theResult is object)
                while (theResult.Read() == true)
                {
                    theDrive = new MCSD();
                    theDrive.FillDBValues(theResult, prodType);
                    theCol.Add("", theDrive);
                }

            theResult.Close();

            theConnection.CloseConnection();

            // read Flex data from table "Flex"
            if (prodType.Equals("MCSD"))
            {
                theSQL = "Select * from [Flex] ORDER BY Inn, Typedesignation, OLType";
                ColFlex.Clear();

                theResult = theConnection.ExecuteSQL(theSQL);
                if (theResult is object)
                {
                    while (theResult.Read() == true)
                    {
                        // Flex rows are read into MCSD objects through FillFlexDBValues instead of
                        // FillDBValues.
                        theDrive = new MCSD();
                        theDrive.FillFlexDBValues(theResult);
                        ColFlex.Add("", theDrive);
                    }
                    theResult.Close();
                    theConnection.CloseConnection();
                }
                else
                {
                    theConnection.CloseConnection();
                    return ReturnType.Exec;
                }
            }

            return ReturnType.Ok;
		}
        
		/// <summary>
		/// Only the drive list is cleared and set to null. The supply, inverter and Flex lists are
		/// left as they are.
		/// </summary>
		internal void PerClose()
		{
			colMCSD.Clear();
			colMCSD = null;
		}

	}
}
