using System.Collections;

namespace SanitaryBrowser
{
	/// <summary>
	/// Comparer passed to SortSegments before the height sort in FindTopSection.
	/// </summary>
	public class ElevationComparer:System.Collections.IComparer
	{
		public ElevationComparer()
		{
		}
		// Orders segments by the level they were cut at, ascending.
		int System.Collections.IComparer.Compare(object lhs, object rhs)
		{
			return ((SectionSegment)lhs).Level.CompareTo(((SectionSegment)rhs).Level);
		}
	}
}
