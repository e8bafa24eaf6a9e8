/*
 * Single-sash form of the BW95_80 builder. It inherits all element creation and adds connection
 * points: two corners of the aperture bounds reduced by 34.0, placed on the aperture's center
 * plane after that plane is shifted by 43.0.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.Apertures.Constructive;

[Serializable]
internal class WelrirenWelrirenBw9580SingleBuilder : WelrirenBW95_80Builder
{
    #region Constructors and Finalizers
    /// <summary>
    /// Regular constructor.
    /// </summary>
    public WelrirenWelrirenBw9580SingleBuilder() : base()
    {
    }

    /// <summary>
    /// Serialization constructor.
    /// </summary>
    protected WelrirenWelrirenBw9580SingleBuilder(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }

    #endregion

    #region Public members
    public override void UpdateElements()
    {
    }
    public override Point3DCollection GetConnectionPoints()
    {
        Plane workingPlane = Aperture.GetCenterPlane();
        Rectangle2D localBox = Aperture.Shape.GetBounds().Clone();
        // Shift is called only for its effect on workingPlane; its return value is not kept.
        workingPlane.Shift(43.0d);

        localBox = localBox.Reduce(34.0d); // top profile width

        // Both points lie on the minimum-X edge of the reduced box, bottom then top, and are
        // mapped into 3D on the shifted center plane.
        var corner1 = workingPlane.TransformTo3D(new Point2D(localBox.MinX, localBox.MinY));
        var corner2 = workingPlane.TransformTo3D(new Point2D(localBox.MinX, localBox.MaxY));
        return new Point3DCollection { corner1, corner2 };
    }

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        base.GetObjectData(info, context);
    }
    #endregion
}
