using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Priteza.Geom2D.Shapes;

namespace Priteza.Geom2D
{
	/// <summary>
	/// List of 2D lines.
	/// </summary>
	public class Line2DCollection : List<Line2D>
	{
		/// <summary>
		/// Creates empty line2d colleciton.
		/// </summary>
		public Line2DCollection ( ) { }

		/// <summary>
		/// Creates line2d colleciton form the list of lines.
		/// </summary>
		public Line2DCollection ( IEnumerable<Line2D> lines )
		{
			// With a null argument, AddRange throws ArgumentNullException, just as the segments
			// constructor does.
			AddRange ( lines );
		}

		/// <summary>
		/// Creates line2d colleciton form the list of segments.
		/// </summary>
		public Line2DCollection ( IEnumerable<Segment2D> segments )
		{
			if ( segments == null )
				throw new ArgumentNullException ( "segments" );
			foreach ( var s in segments )
				Add ( s.P1, s.P2 );
		}

		/// <summary>
		/// Adds a line to the collection.
		/// </summary>
		public void Add ( Point2D p1, Point2D p2 )
		{
			Add ( new Line2D ( p1, p2 ) );
		}

		/// <summary>
		/// Adds a line to the collection.
		/// </summary>
		public void Add ( double x1, double y1, double x2, double y2 )
		{
			Add ( new Line2D ( x1, y1, x2, y2 ) );
		}


		/// <summary>
		/// Creates a copy of the collection.
		/// </summary>
		public Line2DCollection Clone ( )
		{
			var result = new Line2DCollection ( );
			result.AddRange ( this );
			return result;
		}

		/// <summary>
		/// Returns the Line2D after the given line with index ( order is cyclic ). Returns null if the collection is empty.
		/// </summary>
		/// <param name="index">Index of list element</param>
		/// <returns></returns>
		public Line2D GetNext ( int index )
		{
			if ( this.Count == 0 )
				return default ( Line2D );

			// Indices wrap only at the two ends. Any index outside 0..Count-1 other than Count-1
			// or 0 still throws.
			if ( index == this.Count - 1 )
				return this [ 0 ];
			else
				return this [ index + 1 ];
		}
		
		/// <summary>
		/// Returns the Line2D before the given line with index ( order is cyclic ). Returns null if the collection is empty.
		/// </summary>
		/// <param name="index">Index of list element</param>
		public Line2D GetPrev ( int index )
		{
			if ( this.Count == 0 )
				return default ( Line2D );

			if ( index == 0 )
				return this [ this.Count - 1 ];
			else
				return this [ index - 1 ];
		}

		/// <summary>
		/// Removes lines from the collection which are shorter than 0.01.
		/// </summary>
		public void RemoveZeroLengthLines ( )
		{
			for ( var i = 0; i < Count; i++ )
			{
				// This compares squared length, so lines shorter than 0.1 are removed, not lines
				// shorter than 0.01.
				if ( this [ i ].LengthSqr < 0.01 )
				{
					RemoveAt ( i );
					// Step back so that the element shifted into slot i is checked too.
					i--;
				}
			}
		}

		/// <summary>
		/// Sorts the lines in the collection by their distance from the point. The closest lines will be the firsts in the colection - see also <see cref="GetDistanceToPoint(Point2D)"/>.
		/// </summary>
		/// <param name="point">Point of reference</param>
		public void SortByDistanceToPoint ( Point2D point )
		{
			// The comparer measures distance to the infinite line (PtLineDistSq). This can order
			// lines differently from GetDistanceToPoint.
			Sort ( new LinesDistanceComparer ( point ) );
		}

		/// <summary>
		/// Converts the elements of the given collection to a GeneralPath.
		/// </summary>
		/// <param name="joinLines">Controls, if draws a new line for the new lines in the collection or joins the path even for the lines with a gap. See also <see cref="GeneralPath.LineTo(double,double)"/> same as new <see cref="GeneralPath.MoveTo(double,double)"/>.</param>
		/// <returns></returns>
		public GeneralPath ToGeneralPath ( bool joinLines )
		{
			var result = new GeneralPath ( );
			foreach ( var l in this )
			{
				if ( joinLines )
				{
					// When joining, only the first line starts a new subpath. Later lines draw
					// straight on from the previous end, across any gap.
					if ( result.IsEmpty ( ) )
						result.MoveTo ( l.X1, l.Y1 );
				}
				else
					result.MoveTo ( l.X1, l.Y1 );
				result.LineTo ( l.X2, l.Y2 );
			}
			// The path is always closed, including when lines are not joined, and also for an
			// empty collection.
			result.ClosePath ( );
			return result;
		}

		/// <summary>
		/// Returns wheter the collection contains a given line.
		/// </summary>
		/// <remarks>Lines with distance lower than 0.00001 are considered to be the same.</remarks>
		/// <returns></returns>
		public bool ContainsLine ( Line2D line )
		{
			// Both endpoints of line must lie within squared distance 0.00001 of the same stored
			// segment. A shorter line lying on a longer one therefore counts as contained.
			return this.Any ( thisLine => thisLine.PtSegDistSq ( line.GetP1 ( ) ) < 0.00001 && thisLine.PtSegDistSq ( line.GetP2 ( ) ) < 0.00001 );
		}

		/// <summary>
		/// Returns the list of points used in this collection without repetitions.
		/// </summary>
		/// <returns></returns>
		public Point2DCollection GetUniquePoints ( )
		{
			var result = new Point2DCollection ( );
			foreach ( var l in this )
			{
				// AddUnique uses squared distance 10 by default, so endpoints closer than about
				// 3.16 are merged.
				result.AddUnique ( l.GetP1 ( ) );
				result.AddUnique ( l.GetP2 ( ) );
			}
			return result;
		}

		/// <summary>
		/// Returns the distance to the closest line from the point. If the collection is empty, returns NaN.
		/// </summary>
		/// <param name="point">Point.</param>
		/// <returns></returns>
		public double GetDistanceToPoint ( Point2D point )
		{
			if ( Count == 0 )
				return double.NaN;
			// The MaxValue sentinel only guards Min against an empty sequence, and the Count check
			// above already covers that case.
			return Enumerable.Concat ( this.Select ( delegate ( Line2D line ) { return line.GetDistanceFromPoint ( point ); } ), new [ ] { double.MaxValue } ).Min ( );
		}

		/// <summary>
		/// Returns bounding rectangle for all lines in the collection.
		/// </summary>
		/// <returns></returns>
		public Rectangle2D GetBounds ( )
		{
			var result = new Rectangle2D ( double.NaN, double.NaN, double.NaN, double.NaN );
			foreach ( var l in this )
			{
				// The first line sets the start bounds. An empty collection returns an all-NaN
				// rectangle.
				if ( double.IsNaN ( result.X ) )
					result = l.GetBounds ( ).Clone ( );
				result.Add ( l.GetBounds ( ) );
			}
			return result;
		}

		/// <summary>
		/// Returns the segments of the lines as PointF, ( 0.5 = border of pixels, so better: Graphics.DrawLines(Pen, pointf.Select(p=>new PointF(p.X+0.5f,p.Y+0.5f))).
		/// </summary>
		/// <returns></returns>
		public PointF [ ] ToPointFs ( )
		{
			// Lines are not joined: each line gives its own pair of points, so the array suits
			// DrawLines only when the lines are chained.
			var result = new PointF [ Count * 2 ];
			for ( int i = 0; i < Count; i++ )
			{
				var l = this [ i ];
				result [ i * 2 ] = new PointF ( ( float ) l.X1, ( float ) l.Y1 );
				result [ i * 2 + 1 ] = new PointF ( ( float ) l.X2, ( float ) l.Y2 );
			}
			return result;
		}
	}


	/// <summary>
	/// Comparer of the distance of the lines from a given point. Closest lines will be at the front.
	/// </summary>
	public class LinesDistanceComparer : IComparer<Line2D>
	{
		private readonly Point2D m_point;

		/// <summary>
		/// Will compare the distance of the lines from the given point.
		/// </summary>
		public LinesDistanceComparer ( Point2D point )
		{
			if ( point.IsNaN ( ) )
				throw new ArgumentException ( "Point cannot contain NaN values." );
			this.m_point = point;
		}

		/// <summary>
		/// Comparsion function. Closest lines will be at the front.
		/// </summary>
		public int Compare ( Line2D line1, Line2D line2 )
		{
			// Squared distances keep the same order as distances and avoid a square root.
			var distance1 = line1.PtLineDistSq ( this.m_point );
			var distance2 = line2.PtLineDistSq ( this.m_point );
			if ( distance1 > distance2 )
				return 1;
			if ( distance2 > distance1 )
				return -1;
			else
				return 0;
		}
	}
}
