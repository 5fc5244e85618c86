// Compiled into each part that names OleDb types: the OleDb names stand for the SQLite-backed
// stand-in (stubs/OleDb) instead of System.Data.OleDb, which Mono does not implement.
global using OleDbConnection = OleDbStandIn.OleDbConnection;
global using OleDbCommand = OleDbStandIn.OleDbCommand;
global using OleDbDataReader = OleDbStandIn.OleDbDataReader;
global using OleDbDataAdapter = OleDbStandIn.OleDbDataAdapter;
global using OleDbCommandBuilder = OleDbStandIn.OleDbCommandBuilder;
global using OleDbException = OleDbStandIn.OleDbException;
