/*
 * Adapts a light to IConnectable with zero width and thickness, pairing a local connector with a
 * world-space copy. Assigning a local connector that has a parent locks its location and rotation,
 * then recomputes the global connector's location and Z rotation in degrees from the local
 * connector's matrix. The height and mounting-height backing fields start at -1.
 */
using System;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Geom3D;
namespace Priteza.Framework.UI.Tools;

public class LightConnectable : IConnectable
{
    private AbstractConnector connector;
    private readonly AbstractConnector globalConnector;

    private double height = -1;
    private double mountingHeight = -1;

    public double DistanceX { get; set; }

    public double DistanceY { get; set; }

    public LightConnectable(AbstractConnector globalConnector)
    {
        // A null argument is replaced by a new DefaultConnector, so GlobalConnector is never null
        // and the setter below can write to it without checks.
        this.globalConnector = globalConnector ?? new DefaultConnector();
    }

    public AbstractConnector Connector
    {
        get => connector;
        set
        {
            connector = value;
            if (connector != null && connector.Parent != null)
            {
                connector.SupportLocation = false;
                connector.SupportRotation = false;
                this.globalConnector.Location = connector.Matrix.Transform(connector.Location);
                Vector3D ortX = connector.Matrix.Transform(Vector3D.OrtX);
                // With no local Z rotation (NaN), the global angle is the angle from the global X
                // axis to the local X axis after the matrix transform, converted from radians to
                // degrees.
                if (double.IsNaN(Connector.RotationZ))
                    this.globalConnector.RotationZ = GlobalConnector.OrtX.GetAngle(ortX)
                        * 180.0 / Math.PI;
                else
                {
                    // Otherwise the local rotation is converted to radians (90 becomes pi/2) and
                    // removed by rotating the transformed X axis by its negative about the
                    // connector's Z axis, before measuring against the global X axis.
                    double angle = Connector.RotationZ * Math.PI / 180.0;
                    Matrix4D rotationMatrix = Matrix4D.BuildRotation(Connector.OrtZ, -angle);
                    Vector3D globalOrt = rotationMatrix.Transform(ortX);
                    angle = GlobalConnector.OrtX.GetAngle(globalOrt);
                    this.globalConnector.RotationZ = angle * 180.0 / Math.PI;
                }
            }
        }
    }

    public AbstractConnector GlobalConnector => globalConnector;
    public Matrix4D GlobalMatrix => GlobalConnector.Matrix;

    /// <summary>
    /// Width and Thickness always read 0 and ignore assignments.
    /// </summary>
    public double Width
    {
        get => 0;
        set { }
    }

    public double Thickness
    {
        get => 0;
        set { }
    }

    public virtual double Height
    {
        get => height;
        set => height = value;
    }

    public virtual double MountingHeight
    {
        get => mountingHeight;
        set => mountingHeight = value;
    }
}
