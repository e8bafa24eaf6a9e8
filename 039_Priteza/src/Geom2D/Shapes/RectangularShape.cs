namespace Priteza.Geom2D.Shapes
{
    public abstract class RectangularShape : Priteza.Datamodel.Details.Common.DeepCloneable, Shape {}
}
