/*
 * Extends Shape with get and set access to two end points and two control points, two vectors,
 * moving by a vector and affine transformation.
 */
namespace Priteza.Geom2D.Shapes
{
    public interface ShapePart : Shape
    {
        Point2D GetP1();
        void SetP1(Point2D p);

        Point2D GetP2();
        void SetP2(Point2D p);

        Vector2D GetN1();
        Vector2D GetN2();

        void MoveToVector(Vector2D vector);

        void ApplyTransformation(AffineTransform transform);

        Point2D GetCtrlP1();
        void SetCtrlP1(Point2D p);

        Point2D GetCtrlP2();
        void SetCtrlP2(Point2D p);
    }
}
