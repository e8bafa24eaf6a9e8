/*
 * Places the camera above the centre of the main toilet at seated eye height. It faces toward the
 * survey point that GetViewpointSurvey returns for the toilet centre and the toilet's local Y
 * axis. The survey point sets only the direction; perspective offset is reset to zero.
 */
using System;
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
    /// Перспектива, автоматически устанавливаемая на "Сидя на унитазе"
    /// </summary>
    [Serializable]
    public class SittingOnToiletViewpoint : AutoViewpointEx
    {
        /// <summary>
        /// Resource text used as the default name by the parameterless constructor.
        /// </summary>
        public static string DEFAULT_NAME = Resources.STR_AUTO_VIEWPOINT_NAME_SITTING_ON_TOILET;

		/// <summary>
		/// Конструктор без параметров необходим для сериализации
		/// </summary>
		public SittingOnToiletViewpoint() : base(DEFAULT_NAME)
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
            // The view is available only when a main toilet exists.
            return GetMainToilet(room) != null;
        }

        public override void Recreate(Room room)
        {
            #region Подсчитаем координаты унитаза
            double height = Viewpoint.DefaultCenterViewpointHeight;
            RoomObject mainToilet = GetMainToilet(room);
			if (mainToilet == null)
                return;
            // Centre of the toilet footprint's bounding rectangle.
            Point2D toiletCenter = mainToilet.GetShapeOnGround().GetBounds().Center;
            Vector2D toiletPlumbing = mainToilet.GetMatrix2D().Transform(Vector2D.OrtY);
            #endregion

            #region Подсчитывается камера
            Point2D viewpointSurvey = GetViewpointSurvey(
                        room, height, toiletCenter, toiletPlumbing, null, mainToilet);
            // Toilet height counts for at most 500. For example, a toilet 800 high mounted at 0
            // puts the camera at 500 plus half the default height.
            Location = new Point3D(toiletCenter.X, toiletCenter.Y, mainToilet.GlobalMountingHeight + Math.Min(mainToilet.Height, 500) + height / 2);
            AngleOfView = Viewpoint.InitialAngleOfView;

            //Параметры наклона камеры
            Offset = 0;
            // The vector runs from the toilet toward the survey point, so the camera looks toward
            // that point under the usual pan convention.
            Vector2D nViewpoint = new Vector2D(toiletCenter, viewpointSurvey).Normal();
            nViewpoint.Normalize();
            Pan = nViewpoint.GetAngle(-Vector2D.OrtX);

            //Параметры искажения перспективы
            Offset = 0;

            #endregion
        }
        #endregion

        /// <summary>
        /// Конструктор copy-ctor для автоматической реализации ISerializable
        /// </summary>
        /// <param name="info">Данные сериализации</param>
        /// <param name="context">Контекст сериализации</param>
		protected SittingOnToiletViewpoint(SerializationInfo info, StreamingContext context)
			: base(info, context)
        {
        }
    }
}
