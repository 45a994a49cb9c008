using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;

namespace Touch.Classes
{
    /// <summary>
    /// This class is an implementation of the 'IComparer' interface.
    /// </summary>
    public class ListViewColumnSorter : IComparer
    {
        /// <summary>
        /// Specifies the column to be sorted
        /// </summary>
        private int ColumnToSort;
        /// <summary>
        /// Specifies the order in which to sort (i.e. 'Ascending').
        /// </summary>
        private SortOrder OrderOfSort;
        /// <summary>
        /// Case insensitive comparer object
        /// </summary>
        private CaseInsensitiveComparer ObjectCompare;

        private Type colType;

        /// <summary>
        /// Class constructor.  Initializes various elements
        /// </summary>
        public ListViewColumnSorter()
        {
            // Initialize the column to '0'
            SortColumn = 0;

            // Initialize the sort order to 'none'
            Order = SortOrder.None;

            // Initialize the CaseInsensitiveComparer object
            ObjectCompare = new CaseInsensitiveComparer();
        }

        /// <summary>
        /// This method is inherited from the IComparer interface.  It compares the two objects passed using a case insensitive comparison.
        /// </summary>
        /// <param name="x">First object to be compared</param>
        /// <param name="y">Second object to be compared</param>
        /// <returns>The result of the comparison. "0" if equal, negative if 'x' is less than 'y' and positive if 'x' is greater than 'y'</returns>
        public int Compare(object x, object y)
        {
            int compareResult;
            ListViewItem listviewX, listviewY;

            // Cast the objects to be compared to ListViewItem objects
            listviewX = (ListViewItem)x;
            // The casts throw if the sorted items are not ListViewItem instances.
            listviewY = (ListViewItem)y;

            // Only an exact typeof(decimal) takes the numeric path. Any other type, including the
            // unset null, compares text, where "10" sorts before "9".
            if (ColumnType == typeof(decimal))
            {
                // Cell text is parsed again on every comparison, so large lists parse each value
                // many times.
                decimal _valX = Draberix.Class.ConvertValue.ToDecimal(listviewX.SubItems[SortColumn].Text);
                decimal _valY = Draberix.Class.ConvertValue.ToDecimal(listviewY.SubItems[SortColumn].Text);

                // Compare the two items
                compareResult = ObjectCompare.Compare(_valX, _valY);
            }
            else
            {
                // Compare the two items
                compareResult = ObjectCompare.Compare(listviewX.SubItems[SortColumn].Text, listviewY.SubItems[SortColumn].Text);
            }

            // Calculate correct return value based on object comparison
            if (Order == SortOrder.Ascending)
            {
                // Ascending sort is selected, return normal result of compare operation
                return compareResult;
            }
            else if (Order == SortOrder.Descending)
            {
                // Descending sort is selected, return negative result of compare operation
                return (-compareResult);
            }
            else
            {
                // Return '0' to indicate they are equal
                return 0;
            }
        }

        /// <summary>
        /// Gets or sets the number of the column to which to apply the sorting operation (Defaults to '0').
        /// </summary>
        public int SortColumn
        {
            // No range check is made. A column index at or beyond an item's SubItems count throws
            // during the sort.
            set { ColumnToSort = value; }
            get { return ColumnToSort; }
        }
        /// <summary>
        /// Gets or sets the order of sorting to apply (for example, 'Ascending' or 'Descending').
        /// </summary>
        public SortOrder Order
        {
            set { OrderOfSort = value; }
            get { return OrderOfSort; }
        }

        /// <summary>
        /// Set this together with SortColumn before sorting, because it stays in effect when the
        /// column changes.
        /// </summary>
        public Type ColumnType
        {
            set { colType = value; }
            get { return colType; }
        }
    }
}
