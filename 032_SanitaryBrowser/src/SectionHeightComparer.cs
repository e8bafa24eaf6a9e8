/*
 * Orders section segments by GetHeight, smallest first, with equal heights tied at 0;
 * FindTopSection sorts with it and takes the last, tallest segment.
 */
using System.Collections;

namespace SanitaryBrowser
{
	public class SectionHeightComparer:System.Collections.IComparer
	{
		public SectionHeightComparer()
		{
		}
		int System.Collections.IComparer.Compare(object lhs, object rhs)
		{ 
		    SectionSegment first = (SectionSegment)lhs;
		    SectionSegment second = (SectionSegment)rhs;
		    if (first.GetHeight() > second.GetHeight())
		    {
            return 1;
        }
        if (first.GetHeight() < second.GetHeight())
        {
            return -1;
        }
        return 0;
		} 
	}
}
