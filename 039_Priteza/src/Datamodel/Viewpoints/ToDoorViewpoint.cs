/*
 * Points the camera at the main door, from the survey point that GetMaxViewpointSurvey returns
 * along the door's normal. The camera sits at the default centre height above the door's mounting
 * height. A bell curve of the distance to the door decides the perspective offset.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Viewpoints
{
    /// <summary>
    /// Перспектива, автоматически устанавливаемая на дверь
    /// </summary>
    [Serializable]
    public class ToDoorViewpoint : AutoViewpointEx
    {
        /// <summary>
        /// Resource text used as the default name by the parameterless constructor.
        /// </summary>
        public static string DEFAULT_NAME = Resources.STR_AUTO_VIEWPOINT_NAME_TO_DOOR;

		/// <summary>
		/// Конструктор без параметров необходим для сериализации
		/// </summary>
		public ToDoorViewpoint() : base(DEFAULT_NAME)
        {
        }

        #region AutoViewpoint methods implementation
        /// <summary>
        /// Перспектива активна только когда есть дверь
        /// </summary>
        /// <param name="room"></param>
        /// <returns></returns>
        public override bool IsEnabled(Room room)
        {
            return GetMainDoor(room) != null;
        }

        public override bool ForbidHideWalls
        {
            get { return true; }
        }

        public override void Recreate(Room room)
        {
            #region Подсчитаем координаты двери
            double height = Viewpoint.DefaultCenterViewpointHeight;
            Aperture door = GetMainDoor(room);
			// A door without a base plane has no normal, so nothing is changed.
			if (door == null || door.BasePlane == null)
                return;
            Point2D doorCenter = door.ShapeOnGround.GetBounds().Center;
            Vector3D doorNormal = door.BasePlane.Normal;
			// The normal's components are projected onto the floor as if they were a point, and
			// the result is used as the plan direction without normalising it.
			Point2D pos = room.Floor.Surface.Project(new Point3D(doorNormal.X, doorNormal.Y, doorNormal.Z));
			Vector2D doorDirection = new Vector2D(pos.X, pos.Y);
			// For example, a door 100 thick moves its centre 70 along that direction.
			double eps = door.Thickness * .7;
			doorCenter += doorDirection * eps;
			#endregion

			#region Здесь считается максимальное положение камеры (FitToMax)
			Point2D viewpointSurvey = GetMaxViewpointSurvey(
                        room, height, doorCenter, doorDirection, null, null, Double.NaN);
            Location = new Point3D(viewpointSurvey.X, viewpointSurvey.Y, height + door.MountingHeight);
            AngleOfView = Viewpoint.InitialAngleOfView;

            Vector2D nViewpoint = new Vector2D(viewpointSurvey, doorCenter).Normal();
            nViewpoint.Normalize();
            Pan = nViewpoint.GetAngle(-Vector2D.OrtX);

			// A distance of 3500 gives 0, and 5500 gives 1.
			var difKoef = (viewpointSurvey.Distance(doorCenter) - 3500) / 2000;
            // Math.Round turns the bell value into 1 or 0, so the offset is -1/5000 within about
            // 1665 of 3500 and zero elsewhere; at 5500, exp(-1)≈0.37 rounds to 0.
            Offset = -Math.Round(Math.Exp(-difKoef * difKoef)) / 5000;

			#endregion
		}
		#endregion

		/// <summary>
		/// Конструктор copy-ctor для автоматической реализации ISerializable
		/// </summary>
		/// <param name="info">Данные сериализации</param>
		/// <param name="context">Контекст сериализации</param>
		protected ToDoorViewpoint(SerializationInfo info, StreamingContext context)
			: base(info, context)
        {
        }
    }
}
