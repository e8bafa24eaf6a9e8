/*
 * Three-way transform orientation: Undefined is the default 0, then Left 1 and Right 2.
 */
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D.Objects3d;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Priteza.Datamodel.Architect.Apertures.Constructive
{
    /// <summary>
    /// Defines the <see cref="TransformOrientation" />
    /// </summary>
    public enum TransformOrientation
    {
        Undefined,
        Left,
        Right
    }
}
