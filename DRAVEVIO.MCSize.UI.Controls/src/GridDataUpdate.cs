/*
 * Declares a callback that returns grid data as a two-dimensional string array for a unit, table
 * and combo index.
 */
namespace DRAVEVIO.MCSize.UI.Controls
{
    public delegate void GridDataUpdate(string unitId, string tableName,int cboIndex, out string[,] outData);
}
