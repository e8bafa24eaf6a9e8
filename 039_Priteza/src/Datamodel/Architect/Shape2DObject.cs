using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Architect
{
    /// <summary>
    /// tvary v rovině 
    /// </summary>
    public class Shape2DObject: IShapeEditable
    {
        /// <summary>
        /// originalni tvar
        /// </summary>
        private Area m_shape = new Area();
        /// <summary>
        /// pocatek tvaru originalu
        /// </summary>
        private Point2D m_origin = Point2D.Zero;
        /// <summary>
        /// Unit X axis by default, so a new shape has no rotation relative to the world axes.
        /// </summary>
        private Vector2D m_ortX = Vector2D.OrtX;
        /// <summary>
        /// konstruktor
        /// </summary>
        public Shape2DObject()
        {
        }
        /// <summary>
        /// originalni tvar
        /// </summary>
        public Area Shape
        {
            get { return m_shape;}
        }
        /// <summary>
        /// pocatek tvaru
        /// </summary>
        public Point2D Origin
        {
            get { return m_origin; }
        }
        /// <summary>
        /// orientace tvaru
        /// </summary>
        public Vector2D OrtX
        {
            get { return m_ortX; }
        }
        /// <summary>
        /// nastavi buj tvar
        /// </summary>
        /// <param name="obj">nastavovany tvar</param>
        public void Set(IShapeEditable obj)
        {
            m_origin = obj.Origin;
            m_ortX = obj.OrtX;
            // The source shape is cloned, so later edits to the source do not alter this shape.
            Shape.Set(obj.Shape.Clone());
        }
        /// <summary>
        /// ziska matici posunu a rotace z daneho tvaru
        /// </summary>
        /// <param name="obj">objekt pro ktery zjistuju transformaci</param>
        /// <returns>navrati matici</returns>
        public static AffineTransform GetTransformMartix(IShapeEditable obj)
        {
            // The translation is applied first and then the rotation, so the shape rotates about
            // its own origin before being moved to Origin in world coordinates.
            AffineTransform result = new AffineTransform();
            result.Translate(obj.Origin.X, obj.Origin.Y);
            // The rotation is the angle between OrtX and the world X axis, so an OrtX equal to
            // Vector2D.OrtX gives no rotation.
            result.Rotate(obj.OrtX.GetAngle(Vector2D.OrtX));
            return result;
        }
        /// <summary>
        /// posun a rotace tvaru do svetoveho souradnoho systemu
        /// </summary>
        public AffineTransform Matrix
        {
            // A new matrix is built on every read, so it always reflects the current Origin and
            // OrtX.
            get { return Shape2DObject.GetTransformMartix(this); }
        }
    }
}
