/*
 * A plain holder of string values (a group, a main label, a row label, a name, three column
 * values, and a dependency parameter and index), each with a property over its field, plus a
 * private HashList made by the constructor. Destroy is the only other code that touches that list:
 * it empties it and then drops the reference.
 */
using System.Windows.Forms;

using System.Runtime.Serialization.Formatters.Binary;
using DRAVEVIO.MCSize.Globals;

namespace DRAVEVIO.MCSize.Project
{
    class GridResult
    {
        public GridResult()
        {
            items = new HashList();
        }

        private string resGroup;
        public string ResGroup
        {
            get { return resGroup; }
            set { resGroup = value; }
        }

        private string mainLabel;
        public string MainLabel
        {
            get { return mainLabel; }
            set { mainLabel = value; }
        }

        private string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        private string rowLabel;
        public string RowLabel
        {
            get { return rowLabel; }
            set { rowLabel = value; }
        }

        public string valueCol1;
        public string ValueCol1
        {
            get { return valueCol1; }
            set { valueCol1 = value; }
        }

        public string valueCol2;
        public string ValueCol2
        {
            get { return valueCol2; }
            set { valueCol2 = value; }
        }

        public string valueCol3;
        public string ValueCol3
        {
            get { return valueCol3; }
            set { valueCol3 = value; }
        }

        private string depPar;
        public string DepPar
        {
            get { return depPar; }
            set { depPar = value; }
        }

        private string depIndex;
        public string DepIndex
        {
            get { return depIndex; }
            set { depIndex = value; }
        }
        /// <summary>
        /// Not exposed by any property. After Destroy it is null, so a second Destroy call does
        /// nothing because of the null check.
        /// </summary>
        private HashList items;

        public void Destroy()
        {
            // Destroy items
            if (items != null)
            {
                // Positions are passed from Count down to 1, so a list of three items receives
                // Remove(3), Remove(2), Remove(1); an empty list skips the loop.
                for (int i = items.Count; i >= 1; i += -1)
                {
                    items.Remove(i);
                }
                items = null;
            }
        }
    }
}
