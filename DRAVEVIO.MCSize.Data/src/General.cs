/*
 * Holds one row of table metadata (table name, updating date and responsible person) and fills it
 * from an OleDb reader's current row. A NULL string becomes empty, and a NULL date becomes the
 * current local time at the moment of filling.
 */
using System;
using System.Data.OleDb;

namespace DRAVEVIO.MCSize.Data
{
	public class General
	{
		private string tableName;
		private DateTime updatingDate;
		private string responsiblePerson;

		/// <summary>
		/// Read-only; the field is set only in FillDBValues.
		/// </summary>
		public string TableName
		{get {return tableName;}}
        
		public string ResponsiblePerson
		{get {return responsiblePerson;}}

        public DateTime UpdatingDate
        {get {return updatingDate;}}

        public General()
		{
		}

        /// <summary>
        /// Reads columns by name, including two whose names contain spaces; a missing column makes
        /// GetOrdinal throw.
        /// </summary>
        internal Globals.ReturnType FillDBValues(OleDbDataReader r1)
		{
			if (r1.IsDBNull(r1.GetOrdinal("TableName")))
			{
				this.tableName = "";
			}
			else
			{
				this.tableName = 
					r1.GetString(r1.GetOrdinal("TableName")).ToString();
			}

			if (r1.IsDBNull(r1.GetOrdinal("Updating Date")))
			{
				// With no stored date the current local time is used, so two fills of the same
				// NULL row give different dates.
				this.updatingDate = DateTime.Now;
			}
			else
			{
				this.updatingDate = 
					r1.GetDateTime(r1.GetOrdinal("Updating Date"));
			}

			if (r1.IsDBNull(r1.GetOrdinal("Responsible Person")))
			{
				this.responsiblePerson = "";
			}
			else
			{
				this.responsiblePerson = 
					r1.GetString(r1.GetOrdinal("Responsible Person")).ToString();
			}
			return Globals.ReturnType.OK;
		}
	}
}
