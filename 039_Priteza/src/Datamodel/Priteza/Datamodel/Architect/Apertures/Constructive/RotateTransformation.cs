/*
 * Describes a rotation of a constructive element about a hinge line. The hinge location is stored
 * as percentages of the element and aperture sizes plus an absolute offset, together with an axis,
 * two angle limits and a movable length that combines a relative and an absolute part.
 * GetTransformablePart resolves all of these against the parent aperture's current plane, bounding
 * box, matrix, thickness and width, and returns a RotatableGeometry. Copy, the serialization pair
 * and the deep-clone constructor all carry the same seven fields.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Datamodel.Architect.Apertures.Elements;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Priteza.Geom3D.Objects3d;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

using Vector2D = Priteza.Geom2D.Vector2D;

namespace Priteza.Datamodel.Priteza.Datamodel.Architect.Apertures.Constructive
{
    [Serializable]
    public sealed class RotateTransformation : ElementTransformation
    {
        /// <summary>
        /// In the parameter list the relative location comes before the absolute one, and the
        /// absolute length comes before the relative one. Copy keeps this order.
        /// </summary>
        public RotateTransformation(ConstructiveElement parentElement, TransformOrientation orientation,
            Point3D locationPointRel, Point3D locationPointAbs, Vector3D rotationVector, double minAngle,
            double maxAngle, double movablePartLengthAbs, double movablePartLengthRel)
            : base(
                parentElement, orientation)
        {
            LocationPointAbs = locationPointAbs;
            LocationPointRel = locationPointRel;
            RotationVector = rotationVector;
            MinAngle = minAngle;
            MaxAngle = maxAngle;
            MovablePartLengthAbs = movablePartLengthAbs;
            MovablePartLengthRel = movablePartLengthRel;
        }

        /// <summary>
        /// The absolute location is an offset in aperture-local space. The relative location holds
        /// percentages: X of the element bounding box width, Z of its height, and Y of the aperture
        /// thickness.
        /// </summary>
        private Point3D LocationPointAbs { get; set; }
        private Point3D LocationPointRel { get; set; }
        private Vector3D RotationVector { get; set; }
        private double MinAngle { get; set; }
        private double MaxAngle { get; set; }
        private double MovablePartLengthRel { get; set; }
        private double MovablePartLengthAbs { get; set; }

        
        #region Overrides of ElementTransformation

        /// <summary>
        /// Geometry includes child elements, so parts such as handles attached to the element
        /// rotate with it. Location and axis both pass through the same aperture matrix, so they
        /// end up in one space.
        /// </summary>
        public override TransformableGeometry GetTransformablePart()
        {
            ConstructiveAperture parentAperture = ParentElement.ParentAperture;
            Object3DGroup geometry = ParentElement.GetGeometryWithChildren();
            Rectangle2D bBox = ParentElement.GetBBox();
            Plane plane = ParentElement.GetPlane();
            Matrix4D matrix = MatrixTools.CalculateApertureMatrix(parentAperture);

            // Example: a bounding box 800 wide with LocationPointRel.X = 50 gives shiftX = 400. A
            // box 2000 high with Z = 100 gives shiftY = 2000, which is the top edge.
            double shiftX = LocationPointRel.X * bBox.Width / 100.0;
            double shiftY = LocationPointRel.Z * bBox.Height / 100.0;

            // The 2D point is measured from the bounding box minimum in the element's own plane
            // and then lifted into 3D.
            Point3D location = plane.TransformTo3D(bBox.Min + new Vector2D(shiftX, shiftY));
            // The absolute offset is brought from aperture-local space into world space through
            // the aperture matrix, as a direction, before it is added.
            Vector3D hingesTranslated = matrix.Transform(new Vector3D(LocationPointAbs));
            location += hingesTranslated;
            // Depth along the plane normal. For example, Y = 50 on an aperture 200 thick moves the
            // point 100 into the thickness.
            location += plane.Normal * (LocationPointRel.Y * parentAperture.Thickness / 100.0);

            double angle1;
            double angle2;
            // Only an inside-opening aperture gets a swing range, from -MaxAngle to MinAngle. Any
            // other opening direction gives 0 to 0.
            if (parentAperture.OpeningDirection == OpeningDirections.Inside)
            {
                angle1 = -MaxAngle;
                angle2 = MinAngle;
            }
            else
            {
                angle1 = 0;
                angle2 = 0;
            }
            Vector3D axis = matrix.Transform(RotationVector);
            // Example: MovablePartLengthRel = 50 on an aperture 900 wide, plus
            // MovablePartLengthAbs = 10, gives 50 * 900 / 100 + 10 = 460.
            double movablePartLength = MovablePartLengthRel * parentAperture.Width/100.0 + MovablePartLengthAbs;
            // The current angle starts at 0. The literal true sits in the position where
            // HiddenDoor passes its hinge-enabled flag.
            return new RotatableGeometry(ParentElement.ParentAperture, geometry, angle1, angle2, 0, location, axis, true,
                movablePartLength, parentAperture.HingesDirection);
        }

        /// <summary>
        /// Makes the same rotation for a different parent element. Copying a whole element onto a
        /// new owner can use this instead of a deep clone.
        /// </summary>
        public override ElementTransformation Copy(ConstructiveElement parentElement)
        {
            return new RotateTransformation(parentElement, Orientation, LocationPointRel, LocationPointAbs,
                    RotationVector, MinAngle, MaxAngle, MovablePartLengthAbs, MovablePartLengthRel);
        }
        #endregion
        /// <summary>
        /// Key names here must match those written in GetObjectData.
        /// </summary>
        private RotateTransformation(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            LocationPointAbs = (Point3D)info.GetValue("LocationPointAbs", typeof(Point3D));
            LocationPointRel = (Point3D)info.GetValue("LocationPointRel", typeof(Point3D));
            RotationVector = (Vector3D)info.GetValue("RotationVector", typeof(Vector3D));
            MinAngle = info.GetDouble("MinAngle");
            MaxAngle = info.GetDouble("MaxAngle");
            MovablePartLengthAbs = info.GetDouble("MovablePartLengthAbs");
            MovablePartLengthRel = info.GetDouble("MovablePartLengthRel");
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("LocationPointAbs", LocationPointAbs);
            info.AddValue("LocationPointRel", LocationPointRel);
            info.AddValue("RotationVector", RotationVector);

            info.AddValue("MinAngle", MinAngle);
            info.AddValue("MaxAngle", MaxAngle);
            info.AddValue("MovablePartLengthAbs", MovablePartLengthAbs);
            info.AddValue("MovablePartLengthRel", MovablePartLengthRel);
        }

        /// <summary>
        /// Deep cloning goes through the private copy constructor, which copies every field by
        /// assignment.
        /// </summary>
        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new RotateTransformation(this, mapDict);
        }

        private RotateTransformation(RotateTransformation s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
            LocationPointAbs = s.LocationPointAbs;
            LocationPointRel = s.LocationPointRel;
            RotationVector = s.RotationVector;

            MinAngle = s.MinAngle;
            MaxAngle = s.MaxAngle;
            MovablePartLengthAbs = s.MovablePartLengthAbs;
            MovablePartLengthRel = s.MovablePartLengthRel;
        }
    }
}
