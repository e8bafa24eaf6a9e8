/*
 * Lets a user move or resize a rectangle with the mouse, keeping eight square grab handles and
 * eight edge segments around it. SetMode is called on press to choose move or resize from the hit
 * point and to snapshot the rectangle. PerformTransform is called on each move to compute a new
 * rectangle from that snapshot, and SetModeNone on release. Every new rectangle passes through
 * Rebuild, which, while Transform is on, lays out handles and segments sized for the view scale.
 * GetCursor gives the drag cursor during a drag and a hover cursor otherwise, and Proportion makes
 * corner drags keep the snapshot's aspect ratio.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Priteza.Geom2D.Shapes;

namespace Priteza.Framework.Util.BaseNSFunctionality
{
	public class TransformRectangle
	{
		private double  curScale = 1;
		/// <summary>
		/// Snapshot taken by SetMode at the start of a drag; ResizeIt always computes from it, and
		/// later steps assign new rectangles to PrevRect rather than changing this one.
		/// </summary>
		private Priteza.Geom2D.Shapes.Rectangle2D curRect;
		private ArrayList rectangles = new ArrayList();
		private ArrayList segments = new ArrayList();
		/// <summary>
		/// Offset of the press point from the rectangle's X/Y corner, so a move keeps the grabbed
		/// spot under the pointer.
		/// </summary>
		private Priteza.Geom2D.Point2D zeroPoint;
		private Cursor curCursor;
		/// <summary>
		/// Handle hit by SetMode; its EdgesResize picks which sides ResizeIt and
		/// GetProportionalPoint move.
		/// </summary>
		private ResizeRect curRectagnle;
		private enum TransformMode {Move, Resize, None};
		private TransformMode			resizing  = TransformMode.None;
		private Priteza.Geom2D.Shapes.Rectangle2D prevRect;
		private bool transformEnabled;
		private bool proportion;

		public TransformRectangle(Priteza.Geom2D.Shapes.Rectangle2D rect, double scale)
		{
			// Handles are built here even while Transform is still false, unlike in Rebuild(rect).
			PrevRect = rect;
			CurScale = scale;
			Rebuild(scale);
		}

		public void Rebuild(Priteza.Geom2D.Shapes.Rectangle2D rect, double scale)
		{
			// Scale is stored first so that the following rebuild sizes the handles for it.
			CurScale = scale;
			Rebuild(rect);
		}

		public void Rebuild(Priteza.Geom2D.Shapes.Rectangle2D rect)
		{
			PrevRect = rect;
			// With Transform off only the rectangle is replaced, and handles and segments keep
			// their old positions.
			if (Transform) Rebuild(CurScale);
		}

		/// <summary>
		/// For corner handles, keeps the pointer's X and derives Y so the new size keeps
		/// SavedRect's height-to-width ratio. Example: SavedRect 0..100 by 0..50 (ratio 0.5),
		/// BottomRight dragged to (80,70) gives (80, 0+80*0.5) = (80,40), an 80 by 40 rectangle.
		/// </summary>
		private Priteza.Geom2D.Point2D GetProportionalPoint(Priteza.Geom2D.Point2D point)
		{
			double minX = SavedRect.MinX;
			double minY = SavedRect.MinY;
			double maxX = SavedRect.MaxX;
			double maxY = SavedRect.MaxY;
			Priteza.Geom2D.Shapes.Rectangle2D rct = PrevRect;

			// A zero width or height gives an infinite or NaN ratio in double arithmetic, not an
			// exception.
			double ratio = SavedRect.Height / SavedRect.Width;
			double invRatio = SavedRect.Width / SavedRect.Height;

			Priteza.Geom2D.Point2D ret = point;

			switch(curRectagnle.EdgesResize)
			{
					//Corner
				case ResizeEdges.TopLeft:
					ret = new Priteza.Geom2D.Point2D(point.X, maxY - (maxX - point.X) * ratio);
					break;
				case ResizeEdges.LeftRightTop:
					ret = new Priteza.Geom2D.Point2D(maxX - (maxY - point.Y) * invRatio, point.Y);
					break;
				case ResizeEdges.TopRight:
					ret = new Priteza.Geom2D.Point2D(point.X, maxY - (point.X - minX) * ratio);
					break;
				case ResizeEdges.TopBottomLeft:
					ret = new Priteza.Geom2D.Point2D(point.X, maxY - (maxX - point.X) * ratio);
					break;
				case ResizeEdges.TopBottomRight:
					ret = new Priteza.Geom2D.Point2D(point.X, maxY - (point.X - minX) * ratio);
					break;
				case ResizeEdges.BottomLeft:
					ret = new Priteza.Geom2D.Point2D(point.X, minY + (maxX - point.X) * ratio);
					break;
				case ResizeEdges.LeftRightBottom:
					ret = new Priteza.Geom2D.Point2D(maxX - (point.Y - minY) * invRatio,point.Y);
					break;
				case ResizeEdges.BottomRight:
					ret = new Priteza.Geom2D.Point2D(point.X, minY + (point.X - minX) * ratio);
					break;
			}

			return ret;
		}

		public ArrayList Segments
		{
			get{return segments;}
		}

		public ArrayList Rectangles
		{
			get{return rectangles;}
		}
		#region Variables and Properties

		private double CurScale
		{
			get{return curScale;}
			set{curScale = value;}
		}

		private TransformMode Resizing
		{
			get{return resizing;}
			set{resizing = value;}
		}

		private Priteza.Geom2D.Shapes.Rectangle2D SavedRect
		{
			get{return curRect;}
			set{curRect = value;}
		}

		/// <summary>
		/// True only in Resize mode; a move drag reports false.
		/// </summary>
		public bool ResizingMode
		{
			get
			{
				if (Resizing == TransformMode.Resize)
					return true;
				return false;
			}
		}
		#endregion

		/// <summary>
		/// Handles are tested before the body, so a handle wins where it overlaps the rectangle;
		/// returns false and leaves the mode unchanged when p hits neither.
		/// </summary>
		public bool SetMode(Priteza.Geom2D.Point2D p)
		{
			SavedRect = PrevRect;
			if (Transform)
			{
				foreach (ResizeRect r in Rectangles)
				{
					if (r.Bounds.Contains(p))
					{
						Resizing = TransformMode.Resize;
						CurCursor = r.Cursor;
						curRectagnle = r;
						return true;
					}
				}
			}
			if ( PrevRect.Contains(p) )
			{
				Resizing = TransformMode.Move;
				CurCursor = Cursors.SizeAll;
				// Example: rectangle at (10,20), press at (15,25) gives ZeroPoint (5,5); a later
				// move to (40,60) places the rectangle at (35,55).
				double xx = p.X - PrevRect.X;
				double yy = p.Y - PrevRect.Y;
				ZeroPoint = new Priteza.Geom2D.Point2D(xx,yy);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Does nothing while the mode is None.
		/// </summary>
		public void PerformTransform(Priteza.Geom2D.Point2D p)
		{
			if (Resizing == TransformMode.Move)
			{
				Priteza.Geom2D.Shapes.Rectangle2D newRect = new Priteza.Geom2D.Shapes.Rectangle2D(p.X - ZeroPoint.X,
					p.Y - ZeroPoint.Y, PrevRect.Width, PrevRect.Height);
				Rebuild(newRect);
			}
			else
				if (Resizing == TransformMode.Resize)
			{
				ResizeIt(p);
			}
		}
		/// <summary>
		/// Keeps the sides of SavedRect that the handle does not own and takes the dragged sides
		/// from the pointer, or from its proportional form; for example TopRight keeps minX and
		/// maxY and takes p.X and p.Y.
		/// </summary>
		private void ResizeIt(Priteza.Geom2D.Point2D point)
		{
			// Stays a parameterless Rectangle2D if the handle's EdgesResize matches none of the
			// cases below.
			Priteza.Geom2D.Shapes.Rectangle2D newRect = new Priteza.Geom2D.Shapes.Rectangle2D();
			double minX = SavedRect.MinX;
			double minY = SavedRect.MinY;
			double maxX = SavedRect.MaxX;
			double maxY = SavedRect.MaxY;

			Priteza.Geom2D.Point2D p = point;

			if (Proportion)
			{
				p = GetProportionalPoint(point);
			}

			switch(curRectagnle.EdgesResize)
			{
					//Corner
				case ResizeEdges.TopLeft:
					newRect = new Priteza.Geom2D.Shapes.Rectangle2D(p, new Priteza.Geom2D.Point2D(maxX, maxY));
					break;
				case ResizeEdges.LeftRightTop:
					newRect = new Priteza.Geom2D.Shapes.Rectangle2D(new Priteza.Geom2D.Point2D(minX, p.Y), new Priteza.Geom2D.Point2D(maxX, maxY));
					break;
				case ResizeEdges.TopRight:

					newRect = new Priteza.Geom2D.Shapes.Rectangle2D(new Priteza.Geom2D.Point2D(minX, p.Y), new Priteza.Geom2D.Point2D(p.X, maxY));
					break;
				case ResizeEdges.TopBottomLeft:
					newRect = new Priteza.Geom2D.Shapes.Rectangle2D(new Priteza.Geom2D.Point2D(p.X, minY), new Priteza.Geom2D.Point2D(maxX, maxY));
					break;
				case ResizeEdges.TopBottomRight:
					newRect = new Priteza.Geom2D.Shapes.Rectangle2D(new Priteza.Geom2D.Point2D(minX, minY), new Priteza.Geom2D.Point2D(p.X, maxY));
					break;
				case ResizeEdges.BottomLeft:
					newRect = new Priteza.Geom2D.Shapes.Rectangle2D(new Priteza.Geom2D.Point2D(p.X, minY), new Priteza.Geom2D.Point2D(maxX, p.Y));
					break;
				case ResizeEdges.LeftRightBottom:
					newRect = new Priteza.Geom2D.Shapes.Rectangle2D(new Priteza.Geom2D.Point2D(minX, minY), new Priteza.Geom2D.Point2D(maxX, p.Y));
					break;
				case ResizeEdges.BottomRight:
					newRect = new Priteza.Geom2D.Shapes.Rectangle2D(new Priteza.Geom2D.Point2D(minX, minY), p);
					break;
			}
			Rebuild(newRect);
		}

		/// <summary>
		/// Clearing the cursor lets GetCursor fall back to hover testing.
		/// </summary>
		public void SetModeNone()
		{
			Resizing = TransformMode.None;
			curCursor = null;
		}
		private Priteza.Geom2D.Point2D ZeroPoint
		{
			get{return zeroPoint;}
			set{zeroPoint = value;}
		}

		/// <summary>
		/// During a drag returns the cursor fixed by SetMode, so it does not change when the
		/// pointer leaves the handle.
		/// </summary>
		public Cursor GetCursor(Priteza.Geom2D.Point2D p)
		{
			if (CurCursor != null)
				return CurCursor;
			return InnerGetCursor(p);
		}
		/// <summary>
		/// Same hit order as SetMode: handles only while Transform is on, then the rectangle body;
		/// null outside both.
		/// </summary>
		private Cursor InnerGetCursor(Priteza.Geom2D.Point2D p)
		{
			if (Transform)
			{
				foreach (ResizeRect r in Rectangles)
				{
					if (r.Bounds.Contains(p))
						return r.Cursor;
				}
			}
			if ( PrevRect.Contains(p) )
			{
				return Cursors.SizeAll;
			}
			return null;
		}

		private Cursor CurCursor
		{
			get{return curCursor;}
			set{curCursor = value;}
		}
		private ResizeRect ResizeRect
		{
			get{return curRectagnle;}
			set{curRectagnle = value;}
		}

		private Priteza.Geom2D.Shapes.Rectangle2D PrevRect 
		{
			get{return prevRect;}
			set{prevRect = value;}
		}
		public bool Transform
		{
			get{return transformEnabled;}
			set
			{
				curCursor = null;
				transformEnabled = value;
				// Turning on calls Rebuild(rect), which now sees Transform true and rebuilds the
				// handles at CurScale.
				if ( value )
					Rebuild(PrevRect);
			}
		}
		public bool Proportion
		{
			get{return proportion;}
			set
			{
				curCursor = null;
				proportion = value;
				// Rebuilds the handles only when Transform is also on, since Rebuild(rect) checks
				// it.
				if ( value )
					Rebuild(PrevRect);
			}
		}

		public Priteza.Geom2D.Shapes.Rectangle2D GetBounds()
		{
			return PrevRect;
		}

		public Priteza.Geom2D.Shapes.Rectangle2D GetAllBounds()
		{
			// Starts from a new rectangle built from PrevRect's corners and adds each handle's
			// bounds, including handles left from the last build even if Transform is now off.
			Priteza.Geom2D.Shapes.Rectangle2D ret = new Priteza.Geom2D.Shapes.Rectangle2D(PrevRect.Min, PrevRect.Max);
			foreach (ResizeRect r in Rectangles)
			{
				ret.Add(r.Bounds);
			}
			return ret;
		}

		/// <summary>
		/// Replaces PrevRect with a new rectangle from its Min and Max, then centres handles of
		/// size 7/scale on the corners and edge midpoints. Example: scale 2 gives size 3.5 and
		/// delta 1.75, so the TopLeft handle spans x-1.75 to x+1.75.
		/// </summary>
		private void Rebuild(double scale)
		{
			// Both lists are cleared first, so repeated rebuilds never stack handles.
			Rectangles.Clear();
			Segments.Clear();
			Priteza.Geom2D.Shapes.Rectangle2D rect = new Priteza.Geom2D.Shapes.Rectangle2D(PrevRect.Min,PrevRect.Max);
			PrevRect = rect;
			double x = rect.X;
			double y = rect.Y;
			double w = rect.Width;
			double h = rect.Height;
			double size = 7.0/scale;
			double delta = size/2.0;
			ResizeRect r;
			r = new ResizeRect(new Priteza.Geom2D.Shapes.Rectangle2D(x-delta, y-delta, size, size), Cursors.SizeNWSE, ResizeEdges.TopLeft);
			rectangles.Add(r);

			r = new ResizeRect(new Priteza.Geom2D.Shapes.Rectangle2D(x+w/2.0-delta, y-delta, size, size), Cursors.SizeNS, ResizeEdges.LeftRightTop);
			rectangles.Add(r);

			r = new ResizeRect(new Priteza.Geom2D.Shapes.Rectangle2D(x+w-delta, y-delta, size, size), Cursors.SizeNESW, ResizeEdges.TopRight);
			rectangles.Add(r);

			r = new ResizeRect(new Priteza.Geom2D.Shapes.Rectangle2D(x-delta, y+h-delta, size, size), Cursors.SizeNESW, ResizeEdges.BottomLeft);
			rectangles.Add(r);

			r = new ResizeRect(new Priteza.Geom2D.Shapes.Rectangle2D(x+w/2.0-delta, y+h-delta, size, size), Cursors.SizeNS, ResizeEdges.LeftRightBottom);
			rectangles.Add(r);

			r = new ResizeRect(new Priteza.Geom2D.Shapes.Rectangle2D(x+w-delta, y+h-delta, size, size), Cursors.SizeNWSE, ResizeEdges.BottomRight);
			rectangles.Add(r);

			r = new ResizeRect(new Priteza.Geom2D.Shapes.Rectangle2D(x-delta, y+h/2.0-delta, size, size), Cursors.SizeWE, ResizeEdges.TopBottomLeft);
			rectangles.Add(r);

			r = new ResizeRect(new Priteza.Geom2D.Shapes.Rectangle2D(x+w-delta, y+h/2.0-delta, size, size), Cursors.SizeWE, ResizeEdges.TopBottomRight);
			rectangles.Add(r);
			// Each edge is split into two segments that stop delta short of every handle centre;
			// at scale 1 the top edge's first piece runs from x+3.5 to x+w/2-3.5.
			Priteza.Geom2D.Segment2D s;

			s = new Priteza.Geom2D.Segment2D(new Priteza.Geom2D.Point2D(x+delta, y),
				new Priteza.Geom2D.Point2D(x+w/2.0-delta, y));
			Segments.Add(s);

			s = new Priteza.Geom2D.Segment2D(new Priteza.Geom2D.Point2D(x+w/2.0+delta, y),
				new Priteza.Geom2D.Point2D(x+w-delta, y));
			Segments.Add(s);

			s = new Priteza.Geom2D.Segment2D(new Priteza.Geom2D.Point2D(x+delta, y+h),
				new Priteza.Geom2D.Point2D(x+w/2.0-delta, y+h));
			Segments.Add(s);

			s = new Priteza.Geom2D.Segment2D(new Priteza.Geom2D.Point2D(x+w/2.0+delta, y+h),
				new Priteza.Geom2D.Point2D(x+w-delta, y+h));
			Segments.Add(s);

			s = new Priteza.Geom2D.Segment2D(new Priteza.Geom2D.Point2D(x, y+delta),
				new Priteza.Geom2D.Point2D(x, y+h/2.0-delta));
			Segments.Add(s);

			s = new Priteza.Geom2D.Segment2D(new Priteza.Geom2D.Point2D(x, y+h/2.0+delta),
				new Priteza.Geom2D.Point2D(x, y+h-delta));
			Segments.Add(s);

			s = new Priteza.Geom2D.Segment2D(new Priteza.Geom2D.Point2D(x+w, y+delta),
				new Priteza.Geom2D.Point2D(x+w, y+h/2.0-delta));
			Segments.Add(s);

			s = new Priteza.Geom2D.Segment2D(new Priteza.Geom2D.Point2D(x+w, y+h/2.0+delta),
				new Priteza.Geom2D.Point2D(x+w, y+h-delta));
			Segments.Add(s);
		}
	}
}
