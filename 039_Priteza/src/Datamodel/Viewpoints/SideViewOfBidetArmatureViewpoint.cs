/*
 * Places a side camera on the bidet armature, meaning a room object whose sanitary subcategory is
 * ArmatureBidet. The armature is found through the main bidet: first any connected room object,
 * then an armature whose ground centre lies within 300 of the bidet shape. With no bidet, the
 * first such armature in the room is used. Recreate looks from a focus point toward the bidet
 * centre and lists nearby elements to skip. When GetArmatureFocus also yields an opposite point,
 * it sets a target and an OppositeViewpoint that looks back from the other side.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Forms;

namespace Priteza.Datamodel.Viewpoints
{
    [Serializable]
    public class SideViewOfBidetArmatureViewpoint : AutoViewpointEx
    {
        public static string DEFAULT_NAME = "Боковой вид на выпуск смесителя с биде";

        public SideViewOfBidetArmatureViewpoint() : base(DEFAULT_NAME) { }

        /// <summary>
        /// The viewpoint is offered only when an armature can be found for the room's main bidet,
        /// or in the room when there is no bidet.
        /// </summary>
        public override bool IsEnabled(Room room)
        {
            return GetBidetArmature(room) != null;
        }

        /// <summary>
        /// Always true, so walls are never hidden for this viewpoint.
        /// </summary>
        public override bool ForbidHideWalls
        {
            get
            {
                return true;
            }
        }

        private static RoomObject GetBidetArmature(Room room)
        {
            return GetBidetArmature(GetMainBidet(room), room);
        }

        /// <summary>
        /// A null room gives null. Without a bidet, the first room object whose sanitary object has
        /// subcategory ArmatureBidet is returned. With a bidet, any connected RoomObject wins
        /// first. Otherwise a nearby ArmatureBidet is searched for in the bidet's own room, and
        /// null is returned if none matches.
        /// </summary>
        private static RoomObject GetBidetArmature(RoomObject bidet, Room room)
        {
            if (room == null) return null;
            if (bidet == null)
            {
                foreach (RoomObject roomObject in room.RoomObjects)
                {
                    if (ExistSanitaryObject(roomObject))
                    {
                        if (roomObject.SanitaryObject.GetObjectSubcategory() == SanitarySubCategoryTypes.ArmatureBidet)
                            return roomObject;
                    }
                }
                return null;
            }
            // Connected elements take priority, and their subcategory is not checked.
            foreach (RoomElement roomElement in ConnectorUtil.GetConnectedElements(bidet))
            {
                if (roomElement is RoomObject)
                {
                    return roomElement as RoomObject;
                }
            }
            foreach (RoomObject roomObject in bidet.Room.RoomObjects)
            {
                if (roomObject != bidet && ExistSanitaryObject(roomObject) &&
                    roomObject.SanitaryObject.GetObjectSubcategory() == SanitarySubCategoryTypes.ArmatureBidet &&
                    bidet.GetShapeOnGround().ApproximateContains(roomObject.GetShapeOnGround().GetBounds().Center, 300)) return roomObject;
            }
            return null;
        }

        /// <summary>
        /// Collects elements whose ground shape overlaps the armature's bounds and approximately
        /// contains its centre, within half the larger bounds side. For example, bounds of 60 by 40
        /// give a tolerance of 30. The list becomes SkippedRoomElements.
        /// </summary>
        private static List<RoomElement> GetSkippedObjects(RoomObject armature)
        {
            List<RoomElement> skippedObjects = new List<RoomElement>();
            Rectangle2D armatureBounds = armature.GetShapeOnGround().GetBounds();
            foreach (RoomElement element in GetRoomElements(armature.Room))
            {
                Area shapeOnGround = element.GetShapeOnGround();
                // Because of the short-circuit &&, the approximate containment is evaluated only
                // for elements whose bounds intersect the armature bounds.
                if (shapeOnGround.GetBounds().Intersects(armatureBounds)
                    && shapeOnGround.ApproximateContains(armatureBounds.Center, Math.Max(armatureBounds.Width / 2, armatureBounds.Height / 2)))
                {
                    skippedObjects.Add(element);
                }
            }
            return skippedObjects;
        }

        public override void Recreate(Room room)
        {
            // The angle of view is reset before the armature check, so it changes even when the
            // method returns early.
            AngleOfView = InitialAngleOfView;
            RoomObject bidet = GetMainBidet(room);
            RoomObject armature = GetBidetArmature(bidet, room);
            if (armature == null) return;
            SkippedRoomElements = GetSkippedObjects(armature);
            // Orientation comes from the bidet's matrix when there is a bidet, and otherwise from
            // the armature's own matrix.
            AffineTransform matrix = bidet != null ? bidet.GetMatrix2D() : armature.GetMatrix2D();
            // The armature reference point is its local (Width/2, 30) mapped onto the plan.
            Point2D armatureCenter = armature.GetMatrix2D().Transform(new Point2D(armature.Width / 2.0, 30));
            double viewHeight = armature.GlobalMountingHeight + armature.Height / 2;
            // GetArmatureFocus returns the camera point and an opposite point. The opposite point
            // may be NaN, which the IsNaN test below handles.
            var focus = GetArmatureFocus(matrix, armature, armatureCenter, viewHeight, room, 1000, 500);
            var cameraLocationPoint = focus.Item1;
            var ortArmatureLocationPoint = focus.Item2;
            // The look-at point is the bidet's local centre (Width/2, Thickness/2). Without a
            // bidet it is a point 300 along the armature's local Y axis.
            Point2D bidetCenterPoint = bidet == null ? matrix.Transform(new Point2D(armature.Width / 2, 300)) : matrix.Transform(new Point2D(bidet.Width / 2, bidet.Thickness / 2));
            Vector2D viewVector = new Vector2D(cameraLocationPoint, bidetCenterPoint);
            Location = new Point3D(cameraLocationPoint.X, cameraLocationPoint.Y, viewHeight);
            Offset = 0;
            Vector2D normalViewVector = viewVector.Normal();
            normalViewVector.Normalize();
            Pan = normalViewVector.GetAngle(-Vector2D.OrtX);
            double viewDistance = Math.Max(cameraLocationPoint.Distance(armatureCenter), 100);
            // viewHeight equals GlobalMountingHeight + Height/2, so the difference in the
            // numerator is zero and the offset rounds to 0. The reset to 0 above therefore stands.
            Offset = -Math.Round((SIDE_VIEW_OFFSET_KOEF * (viewHeight - armature.GlobalMountingHeight - armature.Height / 2)) / viewDistance) / (1000 * 5);
            // With an opposite point, the viewpoint gets a target at the bidet centre pointing
            // along the bidet's local Y axis. It also gets an OppositeViewpoint whose name is the
            // description with _OPPOSITE appended. That viewpoint shares the angle, offset and
            // target, but stands at the opposite point and is panned toward the bidet centre.
            if (!ortArmatureLocationPoint.IsNaN())
            {
                var bidetDirection = matrix.Transform(Vector2D.OrtY);
                bidetDirection.Normalize();
                HasTarget = true;
                TargetLocation = new Point3D(bidetCenterPoint, viewHeight);
                TargetDirection = new Vector3D(bidetDirection, 0);
                Vector2D oppositeViewVector = new Vector2D(ortArmatureLocationPoint, bidetCenterPoint);
                Vector2D oppositeNormalViewVector = oppositeViewVector.Normal();
                oppositeNormalViewVector.Normalize();

                OppositeViewpoint = new Viewpoint(Description + "_OPPOSITE")
                {
                    AngleOfView = AngleOfView,
                    Location = new Point3D(ortArmatureLocationPoint.X, ortArmatureLocationPoint.Y, viewHeight),
                    Pan = oppositeNormalViewVector.GetAngle(-Vector2D.OrtX),
                    Offset = Offset,
                    TargetDirection = TargetDirection,
                    TargetLocation = TargetLocation,
                };
            }
        }

        protected SideViewOfBidetArmatureViewpoint(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
