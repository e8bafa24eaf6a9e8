/*
 * Base type for the pieces of an outline band. Shape is built by BuildPartShape on first read and
 * then cached, unless a subclass has set it first. The backside shape and backside part stay null
 * until their setters run. The abstract line and point members give OutlineBorderMaker the
 * geometry at each end of a part.
 */
namespace Priteza.Geom2D.Shapes.BorderTools
{
    public abstract class OutlineBorderPart
    {
        private Area m_shape;
        public Area Shape
        {
            get
            {
                if (m_shape == null)
                {
                    m_shape = BuildPartShape();
                }
                return m_shape;
            }
            // Setting null here makes the next read rebuild the shape.
            protected set { m_shape = value; }
        }

        private Area m_backsideShape;
        public Area BacksideShape
        {
            get { return m_backsideShape; }
        }
        public void SetBacksideShape(Area shape)
        {
            m_backsideShape = shape;
        }

        private OutlineBorderPart m_backsidePart;
        public OutlineBorderPart BacksidePart
        {
            get { return m_backsidePart; }
        }
        public void SetBacksidePart(OutlineBorderPart part)
        {
            m_backsidePart = part;
        }

        protected abstract Area BuildPartShape();
        public abstract StreightLine2D GetAdjoiningLineAtBeginning();
        public abstract StreightLine2D GetAdjoiningLineAtEnd();
        public abstract Point2D GetStartPointOriginal();
        public abstract Point2D GetEndPointOriginal();
    }

    /// <summary>
    /// Piece with a fixed area, as OutlineBorderMaker inserts at joints. Its shape is set in the
    /// constructor, so the Shape getter never calls BuildPartShape, and every geometry member
    /// throws NotImplementedException. Code must not ask a CornerPart for adjoining lines or end
    /// points.
    /// </summary>
    public class CornerPart : OutlineBorderPart
    {
        public CornerPart(Shape shape)
        {
            if(shape == null)
            {
                throw new System.ArgumentNullException("shape");
            }
            Shape = new Area(shape);
        }

        protected override Area BuildPartShape()
        {
            throw new System.NotImplementedException();
        }

        public override StreightLine2D GetAdjoiningLineAtBeginning()
        {
            throw new System.NotImplementedException();
        }

        public override StreightLine2D GetAdjoiningLineAtEnd()
        {
            throw new System.NotImplementedException();
        }

        public override Point2D GetStartPointOriginal()
        {
            throw new System.NotImplementedException();
        }

        public override Point2D GetEndPointOriginal()
        {
            throw new System.NotImplementedException();
        }
    }
}
