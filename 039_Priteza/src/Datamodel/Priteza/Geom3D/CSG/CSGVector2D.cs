/*
 * A 2D value type with non-mutating arithmetic, used for texture coordinates. Each operation
 * returns a new instance, and lerp combines them so that interpolated vertices carry blended
 * texture coordinates.
 */
namespace Priteza.Datamodel.Priteza.Geom3D.CSG
{
    public class CSGVector2D
    {
        #region Ctor
        public CSGVector2D(double _x, double _y)
        {
            x = _x;
            y = _y;
        }
        public CSGVector2D(CSGVector2D vector)
        {
            x = vector.x;
            y = vector.y;
        }
        #endregion ctor
        #region Public properties
        public double x { get; set; }
        public double y { get; set; }
        #endregion Public Properties
        #region Public Methods
        public CSGVector2D clone()
        {
            return new CSGVector2D(x, y);
        }
        public CSGVector2D negated()
        {
            return new CSGVector2D(-x, -y);
        }
        public CSGVector2D plus(CSGVector2D a)
        {
            return new CSGVector2D(x + a.x, y + a.y);
        }
        public CSGVector2D minus(CSGVector2D a)
        {
            return new CSGVector2D(x - a.x, y - a.y);
        }
        public CSGVector2D times(double a)
        {
            return new CSGVector2D(x * a, y * a);
        }
        public CSGVector2D lerp(CSGVector2D a, double t)
        {
            // this + (a − this) × t. From (0,0) to (2,4) at t = 0.25, the result is (0.5,1).
            return plus(a.minus(this).times(t));
        }
        public CSGVector2D cross(CSGVector2D a)
        {
            return clone();
        }
        #endregion Public Methods

    }
}
