using System;
using System.Collections.Generic;
using Priteza.Datamodel.Details.Common;
using Priteza.Geom2D.Shapes.Tools;

namespace Priteza.Geom2D.Shapes
{
    /// <summary>
    /// Base class of the shapes whose geometry is described by a rectangular frame (rectangle,
    /// ellipse, arc). The frame is kept here; the subclasses describe what lies inside it.
    /// </summary>
    [Serializable]
    public abstract class RectangularShape : DeepCloneable, Shape, ICloneableShape
    {
        private double m_x;
        private double m_y;
        private double m_width;
        private double m_height;

        protected RectangularShape()
        {
        }

        protected RectangularShape(double x, double y, double w, double h)
        {
            m_x = x;
            m_y = y;
            m_width = w;
            m_height = h;
        }

        protected RectangularShape(RectangularShape s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
            m_x = s.m_x;
            m_y = s.m_y;
            m_width = s.m_width;
            m_height = s.m_height;
        }

        /// <summary>
        /// X coordinate of the upper-left corner of the frame.
        /// </summary>
        public double X
        {
            get { return m_x; }
            set { m_x = value; }
        }

        /// <summary>
        /// Y coordinate of the upper-left corner of the frame.
        /// </summary>
        public double Y
        {
            get { return m_y; }
            set { m_y = value; }
        }

        public double Width
        {
            get { return m_width; }
            set { m_width = value; }
        }

        public double Height
        {
            get { return m_height; }
            set { m_height = value; }
        }

        public double MinX
        {
            get { return X; }
        }

        public double MinY
        {
            get { return Y; }
        }

        public double MaxX
        {
            get { return X + Width; }
        }

        public double MaxY
        {
            get { return Y + Height; }
        }

        public double CenterX
        {
            get { return X + Width / 2.0; }
        }

        public double CenterY
        {
            get { return Y + Height / 2.0; }
        }

        /// <summary>
        /// Center of the frame.
        /// </summary>
        public Point2D Center
        {
            get { return new Point2D(CenterX, CenterY); }
        }

        /// <summary>
        /// Corner with the smallest coordinates.
        /// </summary>
        public Point2D Min
        {
            get { return new Point2D(MinX, MinY); }
        }

        /// <summary>
        /// Corner with the largest coordinates.
        /// </summary>
        public Point2D Max
        {
            get { return new Point2D(MaxX, MaxY); }
        }

        /// <summary>
        /// True when the shape encloses no area.
        /// </summary>
        public abstract bool IsEmpty();

        /// <summary>
        /// Sets the frame of the shape.
        /// </summary>
        public virtual void SetFrame(double x, double y, double w, double h)
        {
            m_x = x;
            m_y = y;
            m_width = w;
            m_height = h;
        }

        public void SetFrame(Point2D location, Dimension2D size)
        {
            SetFrame(location.X, location.Y, size.GetWidth(), size.GetHeight());
        }

        public void SetFrame(Rectangle2D r)
        {
            SetFrame(r.X, r.Y, r.Width, r.Height);
        }

        /// <summary>
        /// Sets the frame so that the two points are its opposite corners.
        /// </summary>
        public void SetFrameFromDiagonal(double x1, double y1, double x2, double y2)
        {
            SetFrame(Math.Min(x1, x2), Math.Min(y1, y2), Math.Abs(x2 - x1), Math.Abs(y2 - y1));
        }

        public void SetFrameFromDiagonal(Point2D p1, Point2D p2)
        {
            SetFrameFromDiagonal(p1.X, p1.Y, p2.X, p2.Y);
        }

        /// <summary>
        /// Returns a copy of the frame.
        /// </summary>
        public Rectangle2D GetFrame()
        {
            return new Rectangle2D(X, Y, Width, Height);
        }

        /// <summary>
        /// Bounds of the shape: its frame.
        /// </summary>
        public virtual Rectangle2D GetBounds()
        {
            return GetFrame();
        }

        public abstract bool Contains(double x, double y);

        public bool Contains(Point2D p)
        {
            return Contains(p.X, p.Y);
        }

        public abstract bool Intersects(double x, double y, double w, double h);

        public bool Intersects(Rectangle2D r)
        {
            return Intersects(r.X, r.Y, r.Width, r.Height);
        }

        public abstract bool Contains(double x, double y, double w, double h);

        public virtual bool Contains(Rectangle2D r)
        {
            return Contains(r.X, r.Y, r.Width, r.Height);
        }

        public abstract PathIterator GetPathIterator(AffineTransform at);

        /// <summary>
        /// Iterator whose curves are replaced by line segments no farther than flatness from them.
        /// </summary>
        public virtual PathIterator GetPathIterator(AffineTransform at, double flatness)
        {
            return new FlatteningPathIterator(GetPathIterator(at), flatness);
        }

        public double GetDistanceFromPoint(Point2D point)
        {
            return ShapeTools.GetDistanceFromPoint(this, point);
        }

        public abstract Shape Copy();
    }
}
