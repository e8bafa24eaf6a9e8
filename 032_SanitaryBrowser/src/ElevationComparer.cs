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
	}
}
