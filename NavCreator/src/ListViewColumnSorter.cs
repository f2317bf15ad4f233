using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics.Contracts;
using System.Collections;
using System.Text.RegularExpressions;
using System.Globalization;

namespace NavCreator
{
    /// <summary>
    /// This class is an implementation of the 'IComparer' interface.
    /// </summary>
    public class ListViewColumnSorter : IComparer
    {
        /// <summary>
        /// Specifies the column to be sorted
        /// </summary>
        public int ColumnToSort;
        /// <summary>
        /// the order in which the sorting should occur.
        /// </summary>
        public SortOrder OrderOfSort;
        /// <summary>
        /// Case Insensitive comparer object
        /// </summary>
        private NumberCaseInsensitiveComparer ObjectCompare;
        private ImageTextComparer FirstObjectCompare;
        private CheckboxTextComparer FirstObjectCompare2;

        /// <summary>
        /// The image and checkbox modifiers only apply while ColumnToSort is 0; any other column
        /// always compares by sub-item text.
        /// </summary>
        public enum SortModifiers
        {
            /// <summary>
            /// This modifier causes sorting by the item's imageindex first and then by the item's text.
            /// </summary>
            SortByImage = 0,
            /// <summary>
            /// This modifier causes sorting by the item's checkboxvalue first and then by the item's text.
            /// </summary>
            SortByCheckbox = 1,
            /// <summary>
            /// This modifier causes sorting by the item's text.
            /// </summary>
            SortByText = 2,
        };

        /// <summary>
        /// The Sort Modifier to be used.
        /// </summary>
        public SortModifiers _SortModifier
        {
            get { return mySortModifier; }
            set { mySortModifier = value; }
        }
        /// <summary>
        /// Starts as SortByText, so column 0 also sorts by plain text until another modifier is
        /// set.
        /// </summary>
        private SortModifiers mySortModifier = SortModifiers.SortByText;

        /// <summary>
        /// Class constructor.  Initializes various elements
        /// </summary>
        public ListViewColumnSorter()
        {
            // Initialize the column to '0'
            ColumnToSort = 0;

            // Initialize the CaseInsensitiveComparer object
            ObjectCompare = new NumberCaseInsensitiveComparer();

            //Initialize the comparer for the first object
            FirstObjectCompare = new ImageTextComparer();

            // Initialize the comparer for the first object
            FirstObjectCompare2 = new CheckboxTextComparer();
        }

        /// <summary>
        /// This method is inherited from the IComparer interface.  It compares the two objects passed using a case insensitive comparison.
        /// </summary>
        /// <param name="x">First object to be compared</param>
        /// <param name="y">Second object to be compared</param>
        /// <returns>The result of the comparison. "0" if equal, negative if 'x' is less than 'y' and positive if 'x' is greater than 'y'</returns>
        public int Compare(object x, object y)
        {
            // Both the owning list view's Sorting and OrderOfSort must be Ascending or Descending.
            // OrderOfSort starts as SortOrder.None, so a new sorter reports every pair as equal
            // until Order is assigned.
            int compareResult = 0;
            ListViewItem listviewX, listviewY;

            // Cast the objects to be compared to ListViewItem objects
            listviewX = (ListViewItem)x;
            listviewY = (ListViewItem)y;

            // Sorting is read from the item's own list view, so the compared items must belong to
            // a ListView.
            ListView lstView = listviewX.ListView;
            if (lstView.Sorting != SortOrder.Ascending && lstView.Sorting != SortOrder.Descending)
            {
                return compareResult;
            }

            // Compare the two items
            int result;
            if ((mySortModifier.Equals(SortModifiers.SortByText)) || (ColumnToSort > 0))
            {
                // A row with too few sub-items counts as null for this column, and null sorts
                // before any text. With ColumnToSort 2, an item with two sub-items comes before
                // one with three in ascending order.
                result = ((listviewX.SubItems.Count <= ColumnToSort) || (listviewY.SubItems.Count <= ColumnToSort)) ?
                    ((listviewX.SubItems.Count > ColumnToSort) ?
                    ObjectCompare.Compare(listviewX.SubItems[ColumnToSort].Text.Trim(), null)
                    :
                    ((listviewY.SubItems.Count > ColumnToSort) ?
                    ObjectCompare.Compare(null, listviewY.SubItems[ColumnToSort].Text.Trim())
                    :
                    ObjectCompare.Compare(null, null))
                    )
                    :
                    ObjectCompare.Compare(listviewX.SubItems[ColumnToSort].Text.Trim(), listviewY.SubItems[ColumnToSort].Text.Trim());
            }
            else
            {
                // Reached only for column 0 with the image or checkbox modifier. The default
                // branch catches values outside the named members and falls back to
                // image-then-text.
                switch (mySortModifier)
                {
                    case (SortModifiers.SortByImage):
                        result = FirstObjectCompare.Compare(x, y);
                        break;
                    case (SortModifiers.SortByCheckbox):
                        result = FirstObjectCompare2.Compare(x, y);
                        break;
                    default:
                        result = FirstObjectCompare.Compare(x, y);
                        break;
                }
            }

            // Calculate correct return value based on object comparison
            if (OrderOfSort == SortOrder.Ascending)
            {
                // Ascending sort is selected, return normal result of compare operation
                return result;
            }
            else if (OrderOfSort == SortOrder.Descending)
            {
                // Descending sort is selected, return negative result of compare operation
                return (-result);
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
            // Not checked against the column count; a column an item lacks is treated as null in
            // Compare.
            set
            {
                ColumnToSort = value;
            }
            get
            {
                return ColumnToSort;
            }
        }

        /// <summary>
        /// Gets or sets the order of sorting to apply (for example, 'Ascending' or 'Descending').
        /// </summary>
        public SortOrder Order
        {
            set
            {
                OrderOfSort = value;
            }
            get
            {
                return OrderOfSort;
            }
        }

    }

    /// <summary>
    /// Compares the respective imageindexes of listviewitems, and returns the difference.
    /// </summary>
    public class ImageTextComparer : IComparer
    {
        /// <summary>
        /// Case Insensitive comparer object
        /// </summary>
        private NumberCaseInsensitiveComparer ObjectCompare;
        /// <summary>
        /// Class constructor.  Initializes various elements
        /// </summary>
        public ImageTextComparer()
        {
            // Initialize the CaseInsensitiveComparer object
            ObjectCompare = new NumberCaseInsensitiveComparer();
        }
        /// <summary>
        /// Compares the respective imageindexes of listviewitems, and returns the difference.
        /// </summary>
        /// <param name="x">First object to be compared</param>
        /// <param name="y">Second object to be compared</param>
        /// <returns>The result of the comparison. "0" if equal, negative if 'x' is less than 'y' and positive if 'x' is greater than 'y'</returns>
        public int Compare(object x, object y)
        {
            var itemX = (ListViewItem)x;
            var currentImageIndexX = itemX.ImageIndex;
            var itemY = (ListViewItem)y;
            var currentImageIndexY = itemY.ImageIndex;
            // Lower image index sorts first. An item with no image has ImageIndex -1, so it comes
            // ahead of any item with one.
            if (currentImageIndexX < currentImageIndexY)
            {
                return -1;
            }
            else if (currentImageIndexX > currentImageIndexY)
            {
                return 1;
            }
            // Equal image indexes fall back to the trimmed, number-aware text comparison.
            return ObjectCompare.Compare(itemX.Text.Trim(), itemY.Text.Trim());
        }
    }

    /// <summary>
    /// Compares the checkbox value first and then the respective imageindexes of listviewitems, and returns the difference.
    /// </summary>
    public class CheckboxTextComparer : IComparer
    {
        /// <summary>
        /// Case Insensitive comparer object
        /// </summary>
        private NumberCaseInsensitiveComparer ObjectCompare;
        /// <summary>
        /// Class constructor.  Initializes various elements
        /// </summary>
        public CheckboxTextComparer()
        {
            // Initialize the CaseInsensitiveComparer object
            ObjectCompare = new NumberCaseInsensitiveComparer();
        }
        /// <summary>
        /// Compares the checkbox value first and then the respective imageindexes of listviewitems, and returns the difference.
        /// </summary>
        /// <param name="x">First object to be compared</param>
        /// <param name="y">Second object to be compared</param>
        /// <returns>The result of the comparison. "0" if equal, negative if 'x' is less than 'y' and positive if 'x' is greater than 'y'</returns>
        public int Compare(object x, object y)
        {
            ListViewItem itemX, itemY;
            // Cast the objects to be compared to ListViewItem objects
            itemX = (ListViewItem)x;
            itemY = (ListViewItem)y;

            // Checked items sort before unchecked ones in ascending order.
            if (itemX.Checked && (!itemY.Checked))
            {
                return -1;
            }
            else if (!itemX.Checked.Equals(itemY.Checked))
            {
                // Reached only when x is unchecked and y is checked.
                return 1;
            }

            // Same checked state: break the tie by image index, then by text.
            var currentImageIndexX = itemX.ImageIndex;
            var currentImageIndexY = itemY.ImageIndex;
            if (currentImageIndexX < currentImageIndexY)
            {
                return -1;
            }
            else if (currentImageIndexX > currentImageIndexY)
            {
                return 1;
            }

            return ObjectCompare.Compare(itemX.Text.Trim(), itemY.Text.Trim());
        }
    }

    /// <summary>
    /// Compare two objects with numbers and case insensitive
    /// </summary>
    public class NumberCaseInsensitiveComparer : CaseInsensitiveComparer
    {
        /// <summary>
        /// Compare two objects with numbers and case insensitive
        /// </summary>
        /// <param name="x">the first object</param>
        /// <param name="y">the second object</param>
        /// <returns>A signed number indicating the relative values of x and y </returns>
        /// <exception cref="T:System.ArgumentException">Neither x nor y implements the <see cref="T:System.IComparable"></see> interface.-or- x and y are of different types and neither one can handle comparisons with the other.</exception>
        public new int Compare(object x, object y)
        {
            #region special handle of null object
            // This hides the base method rather than overriding it. It runs only when called
            // through a NumberCaseInsensitiveComparer reference; through IComparer or
            // CaseInsensitiveComparer, the plain base comparison runs. Null sorts before any
            // value.
            if (x == null && y == null)
            {
                return 0;
            }
            else if (x == null && y != null)
            {
                return -1;
            }
            else if (x != null && y == null)
            {
                return 1;
            }
            #endregion

            // Numbers compare by value only when both strings match the pattern, so "10" follows
            // "9", while text order would put it first. A number against plain text falls through
            // to text order.
            if (x is string && IsDecimalNumber((string)x) && y is string && IsDecimalNumber((string)y))
            {

                // decimal.Parse uses the current culture, so a string the pattern accepts can
                // still fail to parse, and too many digits overflow decimal. Either way the two
                // fall back to text order.
                try
                {
                    return base.Compare(decimal.Parse(((string)x).Trim()),
                                   decimal.Parse(((string)y).Trim()));
                }
                catch
                {
                    return base.Compare(x, y);
                }
            }
            else
            {
                // Case-insensitive comparison from the base class, using the current culture.
                return base.Compare(x, y);
            }

        }

        private string GetNumberDecimalSeparator()
        {
            // 获取当前文化环境的NumberFormatInfo对象
            NumberFormatInfo numberFormat = CultureInfo.CurrentCulture.NumberFormat;

            // 返回小数点分隔符
            return numberFormat.NumberDecimalSeparator;
        }

        /// <summary>
        /// Accepts an optional leading minus, plain or three-digit grouped digits, and an optional
        /// fraction, with comma or dot as either separator, e.g. "-1,234.5" or "3,5". No
        /// whitespace, plus sign or exponent is allowed, so callers trim first.
        /// </summary>
        private bool IsDecimalNumber(string strNumber)
        {
            // Confirm whether string is a valid decimalnumber.
            string strRegex = @"^-?(\d+|(\d{1,3}((,|\.)\d{3})*))((,|\.)\d+)?$";//小数和整數

            Regex re = new Regex(strRegex);

            if (re.IsMatch(strNumber))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
