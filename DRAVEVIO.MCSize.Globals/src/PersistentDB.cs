using System;
using System.Data;
using System.Data.OleDb;

namespace DRAVEVIO.MCSize.Globals
{
	/// <summary>
	/// Summary description for PersistentDB.
	/// </summary>
	public class PersistentDB
	{
		private OleDbConnection connection;
		private string ConnString;
	
		/// <summary>
		/// The database and system database names are appended directly to path, so path must end
		/// with a separator.
		/// </summary>
		public  PersistentDB(string dbName,string systemDbName,string path)
		{
			this.ConnString = Utility.conn2+""+path+dbName+";Jet OLEDB:System database = "+path+systemDbName+";";
			this.connection = new OleDbConnection(ConnString);
		}

		//Execute the sql query
		public OleDbDataReader ExecuteSQL(string SQL)
		{
			try
			{
				if (connection.State != ConnectionState.Open) 
					connection.Open() ; // Open the connection if not already open
				OleDbCommand  command = new OleDbCommand(SQL, connection);
				OleDbDataReader dataReader =command.ExecuteReader();
				return dataReader;
			}
			catch 
			{
				return null;
			}
		}

		//Open the connection
		public bool Openconnection()
		{
			try
			{
				this.connection.Open();
				return true;
			}
			catch
			{
				return false;
			}
		} 

		/// <summary>
		/// The first column of the first row must be a 32-bit integer; any other type or an empty
		/// result throws, because only OleDbException is caught.
		/// </summary>
		public int ExecuteScalarSQL(string SQL)
		{
			try
			{
				if (connection.State != ConnectionState.Open)
					this.connection.Open();
				OleDbCommand command = new OleDbCommand(SQL,connection);
				int records = (int)command.ExecuteScalar();
				return records;
					
			}
			catch(OleDbException exc)
			{
				Console.WriteLine(exc.ToString());
				return 0;
			}				
		}
		//Call This function to update database tables
		public bool UpdateDatabase(string SQL,DataTable table)
		{
			try
			{
				//1. create a new dataadapter for table mentioned in the sql query.
				if (connection.State != ConnectionState.Open)
					this.connection.Open();
				OleDbDataAdapter adapter = new OleDbDataAdapter(SQL,connection);
				OleDbCommandBuilder cb = new OleDbCommandBuilder(adapter);
				//2. create new datatable .
				DataTable srcTable = new DataTable();
				//3. fill this table (it contains any record,incase there are no records,it returns a table withou any rows).
				adapter.Fill(srcTable);
				foreach(DataRow row in table.Rows)
				{
					//4. modify the query rows also(by adding or deleting etc).
					srcTable.Rows.Add(row.ItemArray);
				}
				//5. update srctable.
				adapter.Update(srcTable);
				
				//successful
				return true;

			}
			catch(Exception)
			{
				//unsucessful
				return false;
			}
		}
		//Closing the Connection
		public void CloseConnection()
		{
			try
			{
				this.connection.Close();
			}
			catch(OleDbException exc)
			{
				Console.WriteLine(exc.ToString());
			}
		}
	}
}
