using System;

namespace DRAVEVIO.MCSize.UI.Controls.Utils
{
    /// <summary>
    /// Type of Column of DataGrid.
    /// </summary>
    public enum ColumnType
    {
        /// <summary>
        /// Plain cell with no special handling.
        /// </summary>
        Default,
        ReadOnly,
        /// <summary>
        /// Column flagged as holding an error.
        /// </summary>
        ErrorColumn
    }
    public delegate void DataGridDisableCellHandler(object sender, DataGridDisableCellEventArgs e);
    public delegate bool RecalculateOnClick();
}
