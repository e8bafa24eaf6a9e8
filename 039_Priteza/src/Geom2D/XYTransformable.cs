/*
 * Presents an IConnectable object's 3D connector as a 2D transform in the XY plane. Positions and
 * axes are read from the connector and the Z component is dropped. Sizes and mounting height pass
 * straight through to the object. Location and Angle are worked out from the global connector,
 * expressed in the object's own connector frame. Deep cloning goes through the protected copy
 * constructor with the base class's mapping dictionary.
 */
using Priteza.Datamodel.Details.Common;
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using static Priteza.Datamodel.Architect.RoomElement;
using Priteza.Geom3D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Geom2D
{
    public class XYTransformable : AbstractTransformable
    {
        /// <summary>
        /// locationType is stored in UserLocationType; the two-argument overload uses TopLeft.
        /// </summary>
        public XYTransformable(IConnectable connectableObject, Area shape, UserLocationTypes locationType)
            : base(connectableObject, shape)
        {
            this.UserLocationType = locationType;
        }

        public XYTransformable(IConnectable connectableObject, Area shape)
            : this(connectableObject, shape, UserLocationTypes.TopLeft)
        { }


        public override Point2D Origin
        {
            get
            {
                Point3D location = Object.Connector.Origin;
                return new Point2D(location.X, location.Y);
            }
        }

        public override Vector2D UserOrigin
        {
            get
            {
                // A GroupObject with a TopLeft location returns zero without reading the
                // connector.
                if (this.Object is GroupObject && (this.UserLocationType == UserLocationTypes.TopLeft))
                {
                    // topleft we don't need to calc, cause its zero matrix, not need to calc it
                    return Vector2D.Zero;
                }
                Vector3D origin = this.Object.Connector.UserOrigin;
                return new Vector2D(origin.X, origin.Y);
            }
            set { throw new NotImplementedException(); }
        }

        public override Vector2D OrtX
        {
            get
            {
                // The connector's X axis is projected to XY and scaled to unit length. If the
                // projection has zero length, Normalize leaves it as the zero vector.
                Vector3D ortx = this.Object.Connector.OrtX;
                var v = new Vector2D(ortx.X, ortx.Y);
                v.Normalize();
                return v;
            }
            protected set
            {
                throw new NotImplementedException("Setting OrtX is not allowed.");
            }
        }

        public override Vector2D UserOrtX
        {
            get
            {
                var ortx = this.Object.Connector.UserOrtX;
                var v = new Vector2D(ortx.X, ortx.Y);
                v.Normalize();
                return v;
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public override Point2D Location
        {
            get
            {
                // When the two connectors are the same object, the global location is used as is.
                // Otherwise it is mapped through the inverse of the connector matrix into the
                // connector's frame before Z is dropped.
                if (this.Object.Connector == this.Object.GlobalConnector)
                {
                    // filter z axis
                    return this.Object.GlobalConnector.Location.ToPointXY();
                }
                else
                {
                    // filter z axis
                    return this.Object.Connector.Matrix.Inverse.Transform(this.Object.GlobalConnector.Location).ToPointXY();
                }
            }
            set
            {
                // Only X and Y change; the connector's current Z is kept.
                this.Object.Connector.Location = new Point3D(value.X, value.Y, this.Object.Connector.Location.Z);
            }
        }

        public override double Width
        {
            get
            {
                return this.Object.Width;
            }
            set
            {
                this.Object.Width = value;
            }
        }

        public override double Thickness
        {
            get
            {
                return this.Object.Thickness;
            }
            set
            {
                this.Object.Thickness = value;
            }
        }

        /// <summary>
        /// Removes the global connector's own Z rotation from its X axis. It then measures the
        /// angle from that axis to the connector matrix's image of the X axis, converting from
        /// radians to degrees.
        /// </summary>
        public override double Angle
        {
            get
            {
                // RotationZ is in degrees; it is turned into radians and negated so that the
                // rotation undoes it.
                var angleGlobalRad = this.Object.GlobalConnector.RotationZ * Math.PI / 180.0;
                var globalRot = Matrix4D.BuildRotation(this.Object.GlobalConnector.OrtZ, -angleGlobalRad);
                var newOrtX = globalRot.Transform(this.Object.GlobalConnector.OrtX);

                var angleRad = this.Object.Connector.Matrix.Transform(Vector3D.OrtX).GetAngle(newOrtX);
                return angleRad * 180.0 / Math.PI;
            }
            set
            {
                this.Object.Connector.RotationZ = value;
            }
        }

        public override double Height
        {
            get
            {
                return this.Object.Height;
            }
            set
            {
                this.Object.Height = value;
            }
        }

        public override double MountingHeight
        {
            get
            {
                return this.Object.MountingHeight;
            }
            set
            {
                this.Object.MountingHeight = value;
            }
        }

        /// <summary>
        /// Clones through the copy constructor, which passes mapDict to the base so that shared
        /// references map to their clones.
        /// </summary>
        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new XYTransformable(this, mapDict);
        }

        protected XYTransformable(XYTransformable s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {}
    }
}
