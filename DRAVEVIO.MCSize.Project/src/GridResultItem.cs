/*
 * A serializable pair of strings, a column header and a result name, with read-write properties
 * and no other behavior; both stay null until a caller sets them.
 */
using System;
using System.Windows.Forms;

using System.Runtime.Serialization.Formatters.Binary;


namespace DRAVEVIO.MCSize.Project
{
    [Serializable()]
    class GridResultItem
    {
        public GridResultItem()
        {

        }
       
        private string colHeader;
        public string ColHeader
        {
            get { return colHeader; }
            set { colHeader = value; }
        }

        private string resName;
        public string ResName
        {
            get { return resName; }
            set { resName = value; }
        }
    }
}
