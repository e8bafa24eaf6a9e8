/*
 * IComparer that IntersectFaces sorts its section list with before reversing it.
 */
using System.Collections;

namespace SanitaryBrowser
{
	public class SectionOrderComparer:System.Collections.IComparer
	{
		public SectionOrderComparer()
		{
		}
	}
}
