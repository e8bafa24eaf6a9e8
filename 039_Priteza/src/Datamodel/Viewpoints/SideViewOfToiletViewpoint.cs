/*
 * Sets up the automatic side view of the main toilet: the camera stands at the default centre
 * height, away from the toilet, and looks at it. The overload that takes a view size does its own
 * fitting only when FitToMax is set. In that case it pulls the survey point back with
 * GetBackShift, calls FitToView, then rescales Offset. In every other case it hands off to the
 * room-only overload. That overload builds its settings on a temporary Camera and copies them onto
 * the viewpoint at the end. Both overloads leave the viewpoint unchanged when the room has no main
 * toilet.
 */
using System;
using System.Drawing;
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
    /// Перспектива, автоматически устанавливаемая на вид сбоку унитаза
    /// </summary>
    [Serializable]
    public class SideViewOfToiletViewpoint : AutoViewpointEx
    {
        /// <summary>
        /// Resource text that the parameterless constructor passes to the base class as the
        /// viewpoint's name.
        /// </summary>
        public static string DEFAULT_NAME = Resources.STR_AUTO_VIEWPOINT_NAME_SIDE_VIEW_OF_TOILET;

		/// <summary>
		/// Конструктор без параметров необходим для сериализации
		/// </summary>
		public SideViewOfToiletViewpoint() : base(DEFAULT_NAME)
        {
        }

        #region AutoViewpoint methods implementation
        /// <summary>
        /// Перспектива активна только когда установлен унитаз
        /// </summary>
        /// <param name="room"></param>
        /// <returns></returns>
        public override bool IsEnabled(Room room)
        {
            return GetMainToilet(room) != null;
        }

	    public override bool ForbidHideWalls
	    {
	        get { return true; }
	    }

        public override void Recreate(Room room, Size viewSize)
        {
            // Without FitToMax the view size is ignored and the room-only overload does the work.
            if (!FitToMax)
            {
                Recreate(room);
                return;
            }

            #region Подсчетаем координаты унитаза
            double height = Viewpoint.DefaultCenterViewpointHeight;
            RoomObject mainToilet = GetMainToilet(room);
            if (mainToilet == null)
                return;

            // The toilet's position is the centre of its footprint's bounding rectangle, not the
            // centroid of the footprint.
            Point2D toiletCenter = mainToilet.GetShapeOnGround().GetBounds().Center;
            // The toilet's local Y axis, expressed in room plan coordinates, is the direction
            // handed to the survey search.
            Vector2D toiletPlumbing = mainToilet.GetMatrix2D().Transform(Vector2D.OrtY);
            #endregion

            #region Здесь считается максимальное положение камеры (FitToMax)
            // No extra shape is passed. The toilet object itself and NaN fill the last arguments.
            Point2D viewpointSurvey = GetMaxViewpointSurvey(room, height, toiletCenter, toiletPlumbing, null, mainToilet, Double.NaN);

            // Unit vector from the camera point toward the toilet centre; the pan and the back
            // shift below both use it.
            Vector2D centerToViewpoint = new Vector2D(viewpointSurvey, toiletCenter);
            centerToViewpoint.Normalize();

            // Pan is measured from the normal of the viewing direction against -X, the same
            // convention the sibling viewpoints use.
            Vector2D nViewpoint = centerToViewpoint.Normal();
            Pan = nViewpoint.GetAngle(-Vector2D.OrtX);

            #endregion

            AngleOfView = Viewpoint.InitialAngleOfView;

            // GetBackShift measures along the direction away from the toilet. Subtracting the
            // shift times the toilet-ward unit vector moves the point that distance further from
            // the toilet.
            viewpointSurvey -= GetBackShift(room, viewpointSurvey, -centerToViewpoint, false)*centerToViewpoint;
            Location = new Point3D(viewpointSurvey, height);
            // Location, Pan and AngleOfView are set before this call, and the Offset read next is
            // the value this call leaves.
            FitToView(room, viewSize, true);

            double offsetKoef = Offset;
            // The distance is floored at 100 so the division below stays bounded when the camera
            // ends up close to the toilet centre.
            double distance = System.Math.Max(Location.ToPointXY().Distance(toiletCenter), 100);
            // The height of the camera above the toilet's top, scaled and divided by the plan
            // distance, then rounded to a whole number.
            double height2 = System.Math.Round(SIDE_VIEW_OFFSET_KOEF*(height - mainToilet.GlobalMountingHeight - mainToilet.Height)/distance);
            // For example, a rounded value of 300 takes 0.06 off the fitted offset, and the result
            // is then halved.
            Offset = (offsetKoef - height2/5000)/2;

            // These hiding settings are written only on the FitToMax path; the room-only overload
            // does not touch them.
            HideMuralsWithWall = true;
            HideObjectsWithWall = true;
            UseGlobalHidingObjectsSettings = false;
        }

        /// <summary>
        /// Пересчитывает положение камеры согласно параметрам помещения
        /// </summary>
        /// <param name="room"></param>
        public override void Recreate(Room room)
        {
            // The temporary camera collects all settings, so returning early for a missing toilet
            // writes nothing to the viewpoint.
            var camera = new Camera();

            #region Подсчитывается максимальное положение камеры
            double height = Viewpoint.DefaultCenterViewpointHeight;
            RoomObject mainToilet = GetMainToilet(room);
            if (mainToilet == null)
                return;

            Point2D toiletCenter = mainToilet.GetShapeOnGround().GetBounds().Center;
            Vector2D toiletPlumbing = mainToilet.GetMatrix2D().Transform(Vector2D.OrtY);
            Point2D viewpointSurvey = GetMaxViewpointSurvey(room, height, toiletCenter, toiletPlumbing, null, mainToilet, Double.NaN);

            camera.Location = new Point3D(viewpointSurvey.X, viewpointSurvey.Y, height);
            #endregion

            #region Настройки камеры: угол обзора, наклон и поворот вокруг вертикальной оси
            camera.AngleOfView = Viewpoint.InitialAngleOfView;
            // Placeholder only; the perspective offset computed below replaces it.
            camera.Offset = 0;

            //Направление взгляда камеры - к унитазу
            Vector2D centerToViewpoint = new Vector2D(viewpointSurvey, toiletCenter);
            // Here the normal is taken before normalising, unlike the other overload; only the
            // length differs, so the pan is the same.
            Vector2D nViewpoint = centerToViewpoint.Normal();
            nViewpoint.Normalize();
            camera.Pan = nViewpoint.GetAngle(-Vector2D.OrtX);
            #endregion

            #region Настройка искажения перспективы
            double distance = System.Math.Max(viewpointSurvey.Distance(toiletCenter), 100);
            // The target is the top of the toilet: its global mounting height plus its height.
            double targetHeight = mainToilet.GlobalMountingHeight + mainToilet.Height;
            double resultOffset = GetSideViewOffset(height, targetHeight, distance);
            camera.Offset = resultOffset;
            #endregion

            // Shifts the camera 100 units horizontally along its heading after Pan has been set.
            camera.MoveForwardHorizontal(100);
            // Tilt is never set on this camera, so the viewpoint gets whatever Tilt a new Camera
            // holds.
            Location = camera.Location;
            Tilt = camera.Tilt;
            Pan = camera.Pan;
            AngleOfView = camera.AngleOfView;
            Offset = camera.Offset;
        }
        #endregion

        /// <summary>
        /// Конструктор copy-ctor для автоматической реализации ISerializable
        /// </summary>
        /// <param name="info">Данные сериализации</param>
        /// <param name="context">Контекст сериализации</param>
		protected SideViewOfToiletViewpoint(SerializationInfo info, StreamingContext context)
			: base(info, context)
        {
        }
    }
}
