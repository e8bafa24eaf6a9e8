using System.Collections;

namespace SanitaryBrowser
{
	/// <summary>
	/// Point comparer with no public state of its own.
	/// </summary>
	public class DefaultPointComparer:System.Collections.IComparer
	{
		public DefaultPointComparer()
		{
		}
	}
}
