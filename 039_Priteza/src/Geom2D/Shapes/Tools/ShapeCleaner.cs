namespace Priteza.Geom2D.Shapes.Tools
{
    /// <summary>
    /// Removes details smaller than a step from an outline.
    /// </summary>
    public static class ShapeCleaner
    {
        /// <summary>
        /// Moves the outline step inwards and back outwards, which drops spikes, slivers and necks
        /// narrower than twice the step and may split the shape; with cutCorners the corners of the
        /// moved outlines are cut (see ShapeScaler.ScaleShapeProtected).
        /// </summary>
        public static Area Clean(Shape shape, double step, bool cutCorners)
        {
            Area reduced = ShapeScaler.ScaleShapeProtected(AreaTools.CleanShape(new Area(shape)), -step, cutCorners);
            return ShapeScaler.ScaleShapeProtected(reduced, step, cutCorners);
        }

        /// <summary>
        /// As Clean(shape, step, cutCorners), cut corners limited to cutCornersLength times the step.
        /// </summary>
        public static Area Clean(Shape shape, double step, bool cutCorners, double cutCornersLength)
        {
            Area reduced = ShapeScaler.ScaleShapeProtected(AreaTools.CleanShape(new Area(shape)), -step, cutCorners, cutCornersLength);
            return ShapeScaler.ScaleShapeProtected(reduced, step, cutCorners, cutCornersLength);
        }
    }
}
