/*
 * Provides the sort orders for ISanitary lists as one IComparer class per key. Most of them
 * compare a single property with that value's CompareTo, or with an ordinal string compare for
 * text keys. The series and time-stamp comparers break ties by delegating to
 * ComparerISanitaryByOrderNumber, so items with equal primary keys still get a stable secondary
 * order. Every comparer reads properties from both arguments directly, so neither argument may be
 * null.
 */
using System;
using System.Collections.Generic;

namespace Priteza.Datamodel.Architect.SanitaryObjects
{
	public class ComparerISanitaryByFrontAppearance : IComparer<ISanitary>
	{
		#region IComparer<ISanitary> Members

		public int Compare(ISanitary current, ISanitary other)
		{
			return current.IDM_FrontAppearanceID.CompareTo(other.IDM_FrontAppearanceID);
		}

		#endregion
	}

	public class ComparerISanitaryByTypeClass : IComparer<ISanitary>
	{
		#region IComparer<ISanitary> Members

		public int Compare(ISanitary current, ISanitary other)
		{
			return current.IDM_TypeClassID.CompareTo(other.IDM_TypeClassID);
		}

		#endregion
	}

	public class ComparerISanitaryByWidth : IComparer<ISanitary>
	{
		#region IComparer<ISanitary> Members

		public int Compare(ISanitary current, ISanitary other)
		{
			return current.Width.CompareTo(other.Width);
		}

		#endregion
	}

	public class ComparerISanitaryByHeight : IComparer<ISanitary>
	{
		#region IComparer<ISanitary> Members

		public int Compare(ISanitary current, ISanitary other)
		{
			return current.Height.CompareTo(other.Height);
		}

		#endregion
	}

	public class ComparerISanitaryByThickness : IComparer<ISanitary>
	{
		#region IComparer<ISanitary> Members

		public int Compare(ISanitary current, ISanitary other)
		{
			return current.Thickness.CompareTo(other.Thickness);
		}

		#endregion
	}

	public class ComparerISanitaryByPrice : IComparer<ISanitary>
	{
		#region IComparer<ISanitary> Members

		public int Compare(ISanitary current, ISanitary other)
		{
			return current.Price.CompareTo(other.Price);
		}

		#endregion
	}

	public class ComparerISanitaryByObjectId : IComparer<ISanitary>
	{
		#region IComparer<ISanitary> Members

		public int Compare(ISanitary current, ISanitary other)
		{
			// Ordinal compares raw character codes, ignoring culture and case rules, so "B" (66)
			// sorts before "a" (97). A null ObjectID sorts before any non-null one.
			return string.Compare(current.ObjectID, other.ObjectID, StringComparison.Ordinal);
		}

		#endregion
	}

	public class ComparerISanitaryByDescription : IComparer<ISanitary>
	{
		#region IComparer<ISanitary> Members

		public int Compare(ISanitary current, ISanitary other)
		{
			return string.Compare(current.Description, other.Description, StringComparison.Ordinal);
		}

		#endregion
	}

	public class ComparerISanitaryByType : IComparer<ISanitary>
	{
		#region IComparer<ISanitary> Members

		public int Compare(ISanitary current, ISanitary other)
		{
			return current.GetObjectTypeID().CompareTo(other.GetObjectTypeID());
		}

		#endregion
	}

	public class ComparerISanitaryByOrderNumber : IComparer<ISanitary>
	{
		#region IComparer<ISanitary> Members

		/// <summary>
		/// The order-number key is read from DescriptionExtended, with an ordinal comparison.
		/// </summary>
		public int Compare(ISanitary lhs, ISanitary rhs)
		{
			return string.Compare(lhs.DescriptionExtended, rhs.DescriptionExtended, StringComparison.Ordinal);
		}

		#endregion
	}

	public class ComparerISanitaryBySeries : IComparer<ISanitary>
	{
		#region IComparer<ISanitary> Members

		public int Compare(ISanitary lhs, ISanitary rhs)
		{
			// Equal series names (== on strings, case-sensitive) fall through to the order-number
			// comparison. Different names are ordered ordinally.
			if (lhs.SeriesName == rhs.SeriesName)
			{
				var l_comparer = new ComparerISanitaryByOrderNumber();
				return l_comparer.Compare(lhs, rhs);
			}

			return string.Compare(lhs.SeriesName, rhs.SeriesName, StringComparison.Ordinal);
		}

		#endregion
	}

	public class ComparerISanitaryByTimeStamp : IComparer<ISanitary>
	{
		#region IComparer<ISanitary> Members

		public int Compare(ISanitary lhs, ISanitary rhs)
		{
			// Negating reverses the natural order so newer items come first. If lhs.Updated is
			// later, CompareTo returns a positive value, which becomes negative, and lhs sorts
			// ahead of rhs.
			var l_return = lhs.Updated.CompareTo(rhs.Updated) * -1;

			// Items with identical time stamps are then ordered by order number.
			if (l_return == 0)
			{
				var l_comparer = new ComparerISanitaryByOrderNumber();
				l_return = l_comparer.Compare(lhs, rhs);
			}

			return l_return;
		}

		#endregion
	}
}
