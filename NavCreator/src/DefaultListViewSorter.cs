using System.Collections;
using System.Windows.Forms;

namespace NavCreator
{
    /// <summary>
    /// This class is an implementation of the 'IComparer' interface.
    /// </summary>
    internal class DefaultListViewSorter : IComparer
    {

        /// <summary>
        /// Specifies the column to be sorted
        /// </summary>
        private int m_ColIndex;
        /// <summary>
        /// Specifies the order in which to sort (i.e. 'Ascending').
        /// </summary>
        private SortOrder m_Order;
        /// <summary>
        /// Case insensitive comparer object
        /// </summary>
        private CaseInsensitiveComparer ObjectCompare;

        /// <summary>
        /// Class constructor.  Initializes various elements
        /// </summary>
        public DefaultListViewSorter() : this(0) { }

        /// <summary>
        /// Class constructor.  Initializes various elements
        /// </summary>
        public DefaultListViewSorter(int sortCol)
        {
            // Ascending by default, so the first sort on a column is A to Z.
            m_Order = SortOrder.Ascending;
            m_ColIndex = sortCol;
            ObjectCompare = new CaseInsensitiveComparer();
        }

        /// <summary>
        /// Gets or sets the column to be sorted.
        /// </summary>
        public int SortColumn
        {
            set
            {
                m_ColIndex = value;
            }
            get
            {
                return m_ColIndex;
            }
        }

        /// <summary>
        /// Gets or sets the order in which to sort.
        /// </summary>
        public SortOrder SortOrder
        {
            set
            {
                m_Order = value;
            }
            get
            {
                return m_Order;
            }
        }

        /// <summary>
        /// This method is inherited from the IComparer interface.  It compares the two objects passed using a 
        /// case insensitive comparison.
        /// </summary>
        /// <param name="x">First object to be compared</param>
        /// <param name="y">Second object to be compared</param>
        /// <returns>The result of the comparison. "0" if equal, negative if 'x' is less than 'y' and
        /// positive if 'x' is greater than 'y'</returns>
        public int Compare(object x, object y)
        {
            int compareResult;
            // Compares subitem text, so numbers sort as strings: "10" comes before "9". Throws if
            // an item has fewer subitems than the sort column.
            compareResult = ObjectCompare.Compare(((ListViewItem)x).SubItems[m_ColIndex].Text, ((ListViewItem)y).SubItems[m_ColIndex].Text);
            // Calculate correct return value based on object comparison
            if (m_Order == SortOrder.Ascending)
            {
                // Ascending passes the comparer's sign through unchanged.
                return compareResult;
            }
            else if (m_Order == SortOrder.Descending)
            {
                // Descending flips the sign, reversing the order without a second comparer.
                return (-compareResult);
            }
            else
            {
                // Any other order, such as None, treats every pair as equal, so the items keep no
                // defined order.
                return 0;
            }
        }
    }
}
