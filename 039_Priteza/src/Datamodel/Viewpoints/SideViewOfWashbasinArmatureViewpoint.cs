/*
 * Aims the automatic view at the washbasin's faucet (armature), placed at the armature's
 * mid-height. GetArmature finds the armature in one of three ways: the first room object connected
 * to the main washbasin, or an ArmatureWashBasin object whose footprint centre lies inside the
 * washbasin footprint, or, when there is no washbasin, the first ArmatureWashBasin object in the
 * room. Recreate records the elements overlapping the armature as skipped. It asks
 * GetArmatureFocus for a camera point and a target point, then turns the view by an amount that
 * depends on which side the camera lands. When a target point exists, it also builds an opposite
 * viewpoint looking back from the target point.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Viewpoints
{
    /// <summary>
    /// Перспектива, автоматически устанавливаемая на смеситель раковины
    /// </summary>
    [Serializable]
    public class SideViewOfWashbasinArmatureViewpoint : AutoViewpointEx
    {
        /// <summary>
        /// Resource text used as the default name by the parameterless constructor.
        /// </summary>
        public static string DEFAULT_NAME = Resources.STR_AUTO_VIEWPOINT_NAME_SIDE_VIEW_OF_WASHBASIN_ARMATURE;

		/// <summary>
		/// Конструктор без параметров необходим для сериализации
		/// </summary>
		public SideViewOfWashbasinArmatureViewpoint() : base(DEFAULT_NAME)
        {
        }

        #region AutoViewpoint methods implementation
        /// <summary>
        /// Перспектива активна только когда есть смеситель в раковине
        /// </summary>
        /// <param name="room"></param>
        /// <returns></returns>
        public override bool IsEnabled(Room room)
        {
            // The view is available whenever an armature is found, with or without a main
            // washbasin.
            return GetArmature(room) != null;
        }

        public override bool ForbidHideWalls
        {
            get { return true; }
        }

        private static RoomObject GetArmature(Room room)
        {
            // Overload that looks up the main washbasin itself.
            return GetArmature(GetMainWashbasin(room), room);
        }

        private static RoomObject GetArmature(RoomObject washbasin, Room room)
        {
            // A null room yields no armature.
            if (room == null)
                return null;

            if (washbasin == null)
            {
                // With no washbasin, room objects are scanned in order and the first washbasin
                // armature that is not of the excluded type id wins.
                foreach (var roomObject in room.RoomObjects)
                {
                    if (ExistSanitaryObject(roomObject))
                    {
                        var subcategory = roomObject.SanitaryObject.GetObjectSubcategory();
                        var objTypeId = roomObject.SanitaryObject.GetObjectType().ObjectTypeID;

                        if (subcategory == SanitarySubCategoryTypes.ArmatureWashBasin && objTypeId != 104005)
                        {
                            return roomObject;
                        }
                    }
                }
                return null;
            }

            // The first connected element that is a RoomObject is returned, whatever its category.
            foreach (RoomElement re in ConnectorUtil.GetConnectedElements(washbasin))
            {
                if (re is RoomObject)
                {
                    return (RoomObject)re;
                }
            }

            // The proximity scan below uses the washbasin's own room, not the room argument.
            if (washbasin.Room == null)
            {
                return null;
            }

            foreach (var roomObject in washbasin.Room.RoomObjects)
            {
                if (ExistSanitaryObject(roomObject))
                {
                    var subcategory = roomObject.SanitaryObject.GetObjectSubcategory();
                    var objTypeId = roomObject.SanitaryObject.GetObjectTypeID();

                    // Besides category and type id, the armature's footprint centre must fall
                    // inside the washbasin footprint within a tolerance of 300.
                    if (subcategory == SanitarySubCategoryTypes.ArmatureWashBasin &&
                        objTypeId != 104005 &&
                        washbasin.GetShapeOnGround().ApproximateContains(roomObject.GetShapeOnGround().GetBounds().Center, 300))
                    {
                        return roomObject;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Collects the elements whose footprint bounds intersect the armature's bounds and whose
        /// footprint contains the armature's centre within half the larger bounds side. For
        /// example, 60×200 bounds give a tolerance of 100.
        /// </summary>
        private static List<RoomElement> GetSkippedObjects(RoomObject armature)
        {
            var skippedObjects = new List<RoomElement>();
            var armatureBounds = armature.GetShapeOnGround().GetBounds();
            foreach (var roomElement in GetRoomElements(armature.Room))
            {
                var roomElementShape = roomElement.GetShapeOnGround();
                if (roomElementShape.GetBounds().Intersects(armatureBounds) &&
                    roomElementShape.ApproximateContains(armatureBounds.Center, System.Math.Max(armatureBounds.Width / 2, armatureBounds.Height / 2)))
                {
                    skippedObjects.Add(roomElement);
                }
            }
            return skippedObjects;
        }

        
		/// <summary>
		/// Пересчитывает положение камеры согласно параметрам помещения
		/// </summary>
		/// <param name="room"></param>
		public override void Recreate(Room room)
        {
            var washbasin = GetMainWashbasin(room);
            var armature = GetArmature(washbasin, room);
			if (armature == null)
				return;

			// Set before any camera geometry, from the armature's surroundings alone.
			SkippedRoomElements = GetSkippedObjects(armature);

			#region Вычисляются координаты источника света и куда смотрит камера
	        // The camera stands level with the armature's vertical middle.
	        double locationHeight = armature.GlobalMountingHeight + armature.Height/2;
	        // The focus point is half the armature's width along its local X and 30 along its
	        // local Y, mapped into plan coordinates.
	        var centerPoint = armature.GetMatrix2D().Transform(new Point2D(armature.Width/2, 30));

			//Координаты камеры
            Point2D viewpointSurvey, targetSurvey;

            #region Вычисление координат положения камеры и направления на СМ в зависимости от положения камеры

            // The view axes come from the washbasin when there is one, otherwise from the
            // armature.
            var matrix = washbasin != null ? washbasin.GetMatrix2D() : armature.GetMatrix2D();
			Vector2D centerToViewpoint = matrix.Transform(Vector2D.OrtX);

			centerToViewpoint.Normalize();
			Vector2D normalVector = matrix.Transform(Vector2D.OrtY);
			normalVector.Normalize();

			Vector2D centerToTarget;

            (viewpointSurvey, targetSurvey) = GetArmatureFocus(matrix, armature, centerPoint, locationHeight, room, 1000, 500);

            // A dot product of the unit local X with an unnormalised vector, so this is a signed
            // distance in plan units, not a value in [-1, 1]. For example, a camera 800 units
            // along +X from the focus gives 800.
            var cos = centerToViewpoint*new Vector2D(centerPoint, viewpointSurvey);

			// At exactly zero the sign is -1.
			int sign = cos > 0 ? 1 : -1;
			// A camera on the -X side looks along +X, one on the +X side looks along -X, and at
			// zero it looks along the negative local Y.
			centerToTarget = (cos<0) ? centerToViewpoint : ((cos>0) ? -centerToViewpoint : -normalVector);
			// The turn is AngleOfView/2 times (2 - |cos|/1000), using the AngleOfView already
			// held, since this method never resets it. At 0 the turn is a full AngleOfView; at
			// 1000 it is half of one.
			centerToTarget = centerToTarget.Rotate(sign*AngleOfView/2*(2.0-System.Math.Abs(cos)/1000));

			#endregion
			
			Location = new Point3D(viewpointSurvey, locationHeight);

			//Параметры наклона камеры
			Offset = 0;
			// Pan comes from the normal of the turned direction, measured against -X.
			Vector2D nViewpoint = centerToTarget.Normal();
			nViewpoint.Normalize();
			Pan = nViewpoint.GetAngle(-Vector2D.OrtX);

            //Параметры искажения перспективы
			double distance = System.Math.Max(viewpointSurvey.Distance(centerPoint), 100);//расстояние смесителю
			// Both heights passed here are the same mid-height of the armature.
			Offset = GetSideViewOffset(locationHeight, armature.GlobalMountingHeight + armature.Height / 2, distance);

            // When the target is NaN, HasTarget, the target fields and OppositeViewpoint keep
            // whatever values they had.
            if (!targetSurvey.IsNaN())
            {
                HasTarget = true;
                // The target sits at the focus point, level with the camera, facing along the
                // local Y.
                TargetLocation = new Point3D(centerPoint, locationHeight);
                TargetDirection = new Vector3D(normalVector, 0);

                //OppositePerspective
                var distToCenterVector = new Vector2D(targetSurvey, centerPoint);
                var nOpposit = distToCenterVector.Normal();
                nOpposit.Normalize();
                // The opposite view copies angle, offset and target, stands at the target point,
                // and is panned toward the focus point.
                OppositeViewpoint = new Viewpoint(Description + "_OPPOSITE")
                {
                    AngleOfView = AngleOfView,
                    Location = new Point3D(targetSurvey, locationHeight),
                    Pan = nOpposit.GetAngle(-Vector2D.OrtX),
                    Offset = Offset,
                    TargetDirection = TargetDirection,
                    TargetLocation = TargetLocation
                };
            }
			#endregion
		}
		#endregion
        /// <summary>
        /// Конструктор copy-ctor для автоматической реализации ISerializable
        /// </summary>
        /// <param name="info">Данные сериализации</param>
        /// <param name="context">Контекст сериализации</param>
		protected SideViewOfWashbasinArmatureViewpoint(SerializationInfo info, StreamingContext context)
			: base(info, context)
        {
        }
    }
}
