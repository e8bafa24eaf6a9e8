/*
 * Extends Segment2D with StartPoint and EndPoint properties that read and write P1 and P2, plus a
 * Level that ElevationComparer sorts segments by.
 */
using Priteza.Geom2D;

namespace SanitaryBrowser
{
	public class SectionSegment:Priteza.Geom2D.Segment2D
	{
		public SectionSegment()
		{
		}
		public Priteza.Geom2D.Point2D StartPoint
		{
			get{return base.P1;}
			set{base.P1 = value;}
		}
		public Priteza.Geom2D.Point2D EndPoint
		{
			get{return base.P2;}
			set{base.P2 = value;}
		}
	    public Priteza.Geom2D.Point2D CenterPoint
		{
		    get;
		}
	    private double level;
		public double Level
		{
			get{return level;}
			set{level = value;}
		}
	}
}
