using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using System.Globalization;

namespace Priteza.Framework.Skin.Controls
{
	/// <summary>
	/// Base class for ListView sort helper classes
	/// </summary>
	public class ListViewTextSort : System.Collections.IComparer
	{
		public ListViewTextSort(int sortColumn, bool ascending)
		{
			m_sortColumn = sortColumn;
			m_ascending = ascending;
		}

		/// <summary>
		/// IComparer interface method
		/// </summary>
		public int Compare(object lhs, object rhs)
		{
			ListViewItem itemLeft = lhs as System.Windows.Forms.ListViewItem;
			ListViewItem itemRight = rhs as System.Windows.Forms.ListViewItem;
			// Items that are not list items compare as equal.
			if (itemLeft == null || itemRight == null)
				return 0;
			ListViewItem.ListViewSubItemCollection subitemsLeft = itemLeft.SubItems;
			ListViewItem.ListViewSubItemCollection subitemsRight = itemRight.SubItems;
			// A row lacking the sort column sorts as empty text.
			string textLeft = subitemsLeft.Count > m_sortColumn ? subitemsLeft[m_sortColumn].Text : string.Empty;
			string textRight = subitemsRight.Count > m_sortColumn ? subitemsRight[m_sortColumn].Text : string.Empty;
			int result = 0;
			// When either text is empty the plain string compare is used, so empty cells sort
			// first without reaching the typed parsers.
			if (textLeft.Length == 0 || textRight.Length == 0)
			{
				result = textLeft.CompareTo(textRight);
			}
			else
			{
				result = OnCompare(textLeft, textRight);
			}
			// Descending order just negates the result.
			if (!m_ascending)
				result = -result;
			return result;
		}


		/// <summary>
		/// Implements comparison
		/// </summary>
		protected virtual int OnCompare(string lhs, string rhs)
		{
			return string.Compare(lhs, rhs, false);
		}

		private int m_sortColumn;
		private bool m_ascending;
	}

	/// <summary>
	/// This class implements ListView case insensitive text column sort
	/// </summary>
	public class ListViewTextCaseInsensitiveSort : ListViewTextSort
	{
		public ListViewTextCaseInsensitiveSort(int sortColumn, bool ascending) : base(sortColumn, ascending)
		{
		}

		/// <summary>
		/// Implements comparison
		/// </summary>
		protected override int OnCompare(string lhs, string rhs)
		{
            return string.Compare(lhs, rhs, true);
		}
	}

	/// <summary>
	/// This class implements ListView datetime column sort
	/// </summary>
	public class ListViewDateSort : ListViewTextSort
	{
		public ListViewDateSort(int sortColumn, bool ascending) : base(sortColumn, ascending)
		{
		}

		/// <summary>
		/// Implements comparison
		/// </summary>
		protected override int OnCompare(string lhs, string rhs)
		{
			// Parsing uses the current culture; text that is not a date throws.
			return DateTime.Parse(lhs).CompareTo(DateTime.Parse(rhs));
		}
	}

	/// <summary>
	/// This class implements ListView int32 column sort
	/// </summary>
	public class ListViewInt32Sort : ListViewTextSort
	{
		public ListViewInt32Sort(int sortColumn, bool ascending) : base(sortColumn, ascending)
		{
		}

		/// <summary>
		/// Implements comparison
		/// </summary>
		protected override int OnCompare(string lhs, string rhs)
		{
			// Only digits are kept, so "1,234 px" compares as 1234; signs and decimals are
			// dropped, and text with no digits throws on parse.
			string lhsDigits = new string(lhs.Where(Char.IsDigit).ToArray());
			string rhsDigits = new string(rhs.Where(Char.IsDigit).ToArray());
			// Subtraction gives the order by sign.
			return Int32.Parse(lhsDigits, NumberStyles.Number) - Int32.Parse(rhsDigits, NumberStyles.Number);

		}
	}

	/// <summary>
	/// This class implements ListView int64 column sort
	/// </summary>
	public class ListViewInt64Sort : ListViewTextSort
	{
		public ListViewInt64Sort(int sortColumn, bool ascending) : base(sortColumn, ascending)
		{
		}

		/// <summary>
		/// Implements comparison
		/// </summary>
		protected override int OnCompare(string lhs, string rhs)
		{
			// Number style allows thousands separators and a sign, so "1,000" parses as 1000.
			return Int64.Parse(lhs, NumberStyles.Number).CompareTo(Int64.Parse(rhs, NumberStyles.Number));
		}
	}

	/// <summary>
	/// This class implements ListView double column sort
	/// </summary>
	public class ListViewDoubleSort : ListViewTextSort
	{
		public ListViewDoubleSort(int sortColumn, bool ascending) : base(sortColumn, ascending)
		{
		}

		/// <summary>
		/// Implements comparison
		/// </summary>
		protected override int OnCompare(string lhs, string rhs)
		{
			// The difference is turned into -1, 0 or 1, so 2.5 against 2.2 gives 1.
			double result = Double.Parse(lhs) - Double.Parse(rhs);
			// for the return parameter, we want integers, so no 0.3234
			if (result > 0)
			{
				return 1;
			}
			else if (result < 0) {
				return -1;
			}
			return 0;
		}
	}
}
