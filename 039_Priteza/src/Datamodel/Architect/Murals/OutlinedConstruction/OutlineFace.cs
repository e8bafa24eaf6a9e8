/*
 * Base for one segment of an outline, which either wraps a ready shape or grows from clicked
 * points. Subclasses build the shape in RebuildShape and store it through SetShape, and the Shape
 * getter calls RebuildShape whenever no shape is stored. A face built from points can take the
 * previous face's GetSmoothVectorForNextFace tangent so the two segments join smoothly. Points
 * count as fixed only when added with fixPoint, and subclasses use that count to decide when the
 * face is complete.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Priteza.Datamodel.Details.Common;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D.Objects3d;
using Priteza.Datamodel.Util;

namespace Priteza.Datamodel.Architect.Murals.OutlinedConstruction
{
    public abstract class OutlineFace
    {
        private Shape m_shape;
        private readonly bool m_smoothShape;
        private readonly OutlineFace m_prevFace;

        private List<Point2D> m_clickPoints;
        /// <summary>
        /// The number of fixed click points; the start point given to the protected constructor
        /// counts as the first.
        /// </summary>
        private int m_fixedPoints;

        public abstract Point2D GetP1();
        public abstract Point2D GetP2();
        public abstract Boolean IsShapeCompleted();
        protected abstract void RebuildShape();
        public abstract Vector2D GetSmoothVectorForNextFace();


        //ich will, das eine rundung am ende auch nur aus diesem face heraus kommt
        //deshalb verbinden wir hier auch die 2 faces noch nicht
        public OutlineFace(Shape shape)
        {
            if (shape == null)
                throw new ArgumentNullException("shape");

            m_shape = shape;
        }

        protected OutlineFace(Point2D startPoint, Boolean smoothShape, OutlineFace prevFace)
        {
            // A NaN start point is rejected; a valid one becomes the first click point and is
            // counted as fixed.
            if (startPoint.IsNaN())
                throw new ArgumentOutOfRangeException("startPoint");

            ClickPoints.Add(startPoint);
            m_fixedPoints++;
            m_smoothShape = smoothShape;
            m_prevFace = prevFace;
        }

        public Shape Shape
        {
            get
            {
                // This can still return null when the subclass cannot yet build a shape from the
                // current points.
                if (m_shape == null)
                    RebuildShape();

                return m_shape;
            }
        }

        public Boolean SmoothShape
        {
            get { return m_smoothShape; }
        }

        protected OutlineFace PrevFace
        {
            get { return m_prevFace; }
        }

        protected void SetShape(Shape shape)
        {
            m_shape = shape;
        }

        public List<Point2D> ClickPoints
        {
            get
            {
                if (m_clickPoints == null)
                    m_clickPoints = new List<Point2D>();

                return m_clickPoints;
            }
        }

        public int FixedPoints { get { return m_fixedPoints; } }

        public void AddPoint(Point2D point, Boolean fixPoint)
        {

            ClickPoints.Add(point);
            if (fixPoint)
                m_fixedPoints++;

            // The shape is rebuilt after every added point, whether or not the point is fixed.
            RebuildShape();
        }

        public void RemoveLastPoint()
        {
            // Removing a point neither changes FixedPoints nor rebuilds the shape; an empty list
            // is left untouched.
            if (ClickPoints.Count > 0)
            {
                ClickPoints.RemoveAt(ClickPoints.Count - 1);
            }
        }

    }
}
