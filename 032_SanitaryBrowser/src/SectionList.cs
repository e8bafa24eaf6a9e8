/*
 * Keeps an offset and a list of section segments, and finds the tallest segment after first
 * ordering the segments by level.
 */
using System;
using System.Collections;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Geom3D.Objects3d;

namespace SanitaryBrowser
{
	public partial class SectionList
	{
		private double offset;
		public double Offset
		{
			get{return offset;}
			set{offset = value;}
		}
		private ArrayList segments = new ArrayList();
		public ArrayList Segments
		{
			get{return segments;}
			set{segments = value;}
		}
		private double tolerance = 0.01;

		public SectionList()
		{
		}
		public SectionSegment FindTopSection()
		{
			System.Collections.IComparer elevationComparer = new ElevationComparer();
			System.Collections.ArrayList sorted = SortSegments(elevationComparer);
			System.Collections.IComparer heightComparer = new SectionHeightComparer();
			// ArrayList.Sort is not stable, so the level order need not survive among equal
			// heights.
			sorted.Sort(heightComparer);
			// With an empty list the index is -1, which throws ArgumentOutOfRangeException.
			return (SectionSegment)sorted[sorted.Count - 1];
		}
	}
}
