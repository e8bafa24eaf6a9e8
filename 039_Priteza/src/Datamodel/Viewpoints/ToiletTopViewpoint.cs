/*
 * Looks straight down on the main toilet from above. GetCameraLocation is shared by Recreate and
 * GetInvisibleObjects, so the ceiling is reported invisible exactly when the camera computed for
 * it is at or above the ceiling.
 */
using System;
using System.Collections;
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
    /// Перспектива, автоматически устанавливаемая над унитазом
    /// </summary>
    [Serializable]
    public class ToiletTopViewpoint : AutoViewpointEx
    {
        /// <summary>
        /// Resource text used as the default name by the parameterless constructor.
        /// </summary>
        public static string DEFAULT_NAME = Resources.STR_AUTO_VIEWPOINT_NAME_ABOVE_TOILET;

		/// <summary>
		/// Конструктор без параметров необходим для сериализации
		/// </summary>
		public ToiletTopViewpoint() : base(DEFAULT_NAME)
        {
        }

        /// <summary>
        /// Перспектива активна только когда есть унитаз
        /// </summary>
        /// <param name="room"></param>
        /// <returns></returns>
        public override bool IsEnabled(Room room)
	    {
	        return GetMainToilet(room) != null;
	    }

        public override void Recreate(Room room)
        {
            // Without a toilet the viewpoint keeps its previous settings.
            if (GetMainToilet(room) == null)
                return;

            Location = GetCameraLocation(room);
            AngleOfView = Viewpoint.InitialAngleOfView;
            // Straight down, with no turn about the vertical.
            Tilt = -Math.PI/2;
            Pan = 0;
        }
        
	    private static Point3D GetCameraLocation(Room room)
	    {
	        var mainToilet = GetMainToilet(room);
	        // Without a toilet the location is the origin, so the ceiling test below then compares
	        // against height 0.
	        if (mainToilet == null)
	            return Point3D.Zero;

            var bounds = mainToilet.GetShapeOnGround().GetBounds();
	        double targetHeight = mainToilet.GlobalMountingHeight + mainToilet.Height;
            double maxDim = Math.Max(bounds.Width, bounds.Height);
	        // For example, a toilet top at 400 with a 400×700 footprint gives (400 + 700) × 1.1 =
	        // 1210.
	        return new Point3D(bounds.Center, (targetHeight + maxDim)*1.1);
	    }

        public override ArrayList GetInvisibleObjects(Room room)
        {
            if (room == null)
                throw new ArgumentNullException("room");
            // Without a level or ceiling nothing is hidden.
            if (room.Level == null || room.Level.Ceil == null)
                return new ArrayList();
            // With a ceiling at 2700 and a camera at 1210 the ceiling stays visible; it is hidden
            // only once the camera reaches its mounting height.
            if (room.Level.Ceil.MountingHeight <= GetCameraLocation(room).Z)
                return new ArrayList {room.Level.Ceil};
            return new ArrayList();
		}

		/// <summary>
		/// Конструктор copy-ctor для автоматической реализации ISerializable
		/// </summary>
		/// <param name="info">Данные сериализации</param>
		/// <param name="context">Контекст сериализации</param>
		protected ToiletTopViewpoint(SerializationInfo info, StreamingContext context)
			: base(info, context)
        {
        }
    }
}
