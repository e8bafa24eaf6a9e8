using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.Collections;
using Priteza.Datamodel.Architect;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Viewpoints
{
	/// <summary>
	/// Перспектива сверху, автоматически высчитываемая исходя из размера помещения
	/// </summary>
	[Serializable]
	public class TopViewpoint : AutoViewpoint
	{
        public static string DEFAULT_NAME = Resources.STR_AUTO_VIEWPOINT_NAME_TOP;

		/// <summary>
		/// Конструктор без параметров необходим для сериализации
		/// </summary>
		public TopViewpoint() : base(DEFAULT_NAME)
        {
        }

        /// <summary>
        /// Пересчитывает положение камеры согласно параметрам помещения
        /// </summary>
        /// <param name="room"></param>
        public override void Recreate(Room room, Size viewSize)
        {
            if (room == null)
                throw new ArgumentNullException("room");

            //Нужно считать без стен, так как Тилт получится "лишний" от стен
            Rectangle2D roomSize = GetFloorInnerBounds(room, true);

            // AngleOfView is reset first, so the height is computed with the angle that is used.
            AngleOfView = Viewpoint.InitialAngleOfView;
            Location = new Point3D(roomSize.CenterX, roomSize.CenterY, GetCameraHeight(room, roomSize, viewSize, AngleOfView, FitToMax));

	        Tilt = -Math.PI/2;
            Pan = 0;
        }

        /// <summary>
		/// Пересчитывает положение камеры без учета высоты потолка
		/// </summary>
		/// <param name="room"></param>
		public override void Recreate(Room room)
        {
	        // Clearing FitToMax makes this path use the distance formula and not the fit-to-view
	        // height, and it stays cleared for later calls.
	        FitToMax = false;
            Recreate(room, Size.Empty);
		}

        /// <summary>
        /// Расчитывает высоту камеры
        /// </summary>
        /// <param name="room">Помещение</param>
        /// <returns>Высота камеры </returns>
        public static double GetCameraHeight(Room room)
        {
            if (room == null)
                throw new ArgumentNullException("room");
            return GetCameraHeight(room, Rectangle2D.Empty, Size.Empty, Double.NaN, false);
        }

        private static double GetCameraHeight(Room room, Rectangle2D roomSize, Size viewSize, double angleOfView, bool fitToMax)
        {
            if (room == null)
                throw new ArgumentNullException("room");
            // NaN means use the document camera's angle, or π/4 when there is none.
            if (Double.IsNaN(angleOfView))
                angleOfView = room.Document?.Camera?.AngleOfView ?? Math.PI/4;

            // An empty rectangle means the bounds are computed here, with walls excluded.
            var bounds = (roomSize.IsEmpty()) ? GetFloorInnerBounds(room, false) : roomSize;

            //Высота камеры
            double cameraHeight = room.Level.Floor.MountingHeight + room.Level.Height;
		    if (fitToMax && !viewSize.IsEmpty)
		    {
		        double angle = angleOfView/2;
                var viewAspect = (float)viewSize.Width/viewSize.Height;
                // The distance that fits half of each side into the half-angle is cot(a/2)·side/2;
                // the width is divided by the aspect ratio. The smaller of the two is taken, so
                // one axis may be cropped.
                var xAngle = bounds.Width * Math.Cos(angle) / Math.Sin(angle) / 2 / viewAspect;
                var yAngle = bounds.Height * Math.Cos(angle) / Math.Sin(angle) / 2;
                // The distance is added on top of the ceiling plane, which is the floor plus the
                // level height.
                return cameraHeight + Math.Min(xAngle, yAngle);
            }
            return cameraHeight + GetAutoSideViewpointDistance(bounds.Width, bounds.Height, angleOfView, viewSize);
        }

        
		/// <summary>
        /// Для вида сверху - если вид сверху получится сквозь невидимую крышу
        /// </summary>
        /// <param name="room"></param>
        /// <returns></returns>
	    public override ArrayList GetInvisibleObjects(Room room)
	    {
            if (room == null)
                throw new ArgumentNullException("room");
	        // The ceiling is always hidden from above, and this throws if Level is null.
	        return new ArrayList { room.Level.Ceil };
	    }

		/// <summary>
		/// Конструктор copy-ctor для автоматической реализации ISerializable
		/// </summary>
		/// <param name="info">Данные сериализации</param>
		/// <param name="context">Контекст сериализации</param>
		protected TopViewpoint(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
