/*
 * Puts the camera inside the main bath, at one end, as if sitting in it, looking along the bath's
 * length. The two candidate ends lie Width/2 - 100 from the bath centre along its local X. A shape
 * of two long thin strips, one just outside each long rim, is passed to GetMaxViewpointSurvey,
 * which is run once per end, each time with the outward direction. The end whose survey point lies
 * farther from it is kept. The camera stands on that end point, not on the survey point.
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
    /// Перспектива, автоматически устанавливаемая на "Сидя в ванной"
    /// </summary>
    [Serializable]
    public class SittingInBathViewpoint : AutoViewpointEx
    {
        /// <summary>
        /// Resource text used as the default name by the parameterless constructor.
        /// </summary>
        public static string DEFAULT_NAME = Resources.STR_AUTO_VIEWPOINT_NAME_SITTING_IN_BATH;

		/// <summary>
		/// Конструктор без параметров необходим для сериализации
		/// </summary>
		public SittingInBathViewpoint() : base(DEFAULT_NAME)
        {
        }

        #region AutoViewpoint methods implementation
        /// <summary>
        /// Перспектива активна только когда есть ванна
        /// </summary>
        /// <param name="room"></param>
        /// <returns></returns>
        public override bool IsEnabled(Room room)
        {
            // The view is available only when the room has a main bath.
            return GetMainBath(room) != null;
        }

        protected override bool SkipRoomObjects
        {
            get { return true; }
        }

        public override void Recreate(Room room)
        {
            #region Подсчитаем координаты ванны и точку взгляда камеры
            double height = Viewpoint.DefaultCenterViewpointHeight;
            RoomObject mainBath = GetMainBath(room);
			if (mainBath == null)
                return;
            Point2D bathCenter = mainBath.GetShapeOnGround().GetBounds().Center;
            Vector2D bathPipeDir = mainBath.GetMatrix2D().Transform(Vector2D.OrtX);
            bathPipeDir.Normalize();
            Vector2D bathPipeDire = -bathPipeDir;
            Vector2D bathBorder = mainBath.GetMatrix2D().Transform(Vector2D.OrtY);
            bathBorder.Normalize();
            // For example, a bath 1700 wide gives ends 750 from the centre.
            double dist = mainBath.Width / 2 - 100;

            // The end on the -X side; the next line gives the end on the +X side, because the
            // second direction is the negated axis.
            Point2D bathPipe = bathCenter - bathPipeDir * dist;
            Point2D bathPipeDiri = bathCenter - bathPipeDire * dist;

            var rays = new GeneralPath();
            // Half the bath thickness along its local Y, which moves the strips onto the rims.
            Vector2D normBorder = bathBorder*mainBath.Thickness/2;

            // Each strip starts 5000 beyond one end and runs to 5000 beyond the other, so it spans
            // the bath length plus 10000.
            var first = bathPipe - bathPipeDir * 5000;
            var firstInverted = bathPipeDiri - bathPipeDire * 5000;
            rays.MoveTo(first + normBorder);
            rays.LineTo(firstInverted + normBorder);
            // The strip reaches 100 outward past the rim; the second strip mirrors it on the other
            // side.
            rays.LineTo(firstInverted + normBorder + bathBorder*100);
            rays.LineTo(first + normBorder + bathBorder*100);
            rays.ClosePath();
            var shape = new Area(rays);

            rays = new GeneralPath();
            rays.MoveTo(first - normBorder);
            rays.LineTo(firstInverted - normBorder);
            rays.LineTo(firstInverted - normBorder - bathBorder * 100);
            rays.LineTo(first - normBorder - bathBorder * 100);
            rays.ClosePath();
            shape.Add(rays);
            #endregion

            #region Здесь считается максимальное положение камеры (FitToMax)
            // Each end is searched looking outward along its own direction.
            Point2D viewpointSurvey2 = GetMaxViewpointSurvey(
                room, height, bathPipe, bathPipeDir, shape, mainBath, Double.NaN);
            Point2D viewpointSurvey = GetMaxViewpointSurvey(
                room, height, bathPipeDiri, bathPipeDire, shape, mainBath, Double.NaN);
            bathCenter = bathPipe;
            Vector2D baseDir = bathPipeDir;
			// If the -X end's survey point is nearer, the +X end is used instead; on a tie the -X
			// end stays.
			if (viewpointSurvey2.DistanceSqr(bathPipe) < viewpointSurvey.DistanceSqr(bathPipeDiri))
			{
			    bathCenter = bathPipeDiri;
                baseDir = bathPipeDire;	
			}

            // The height is 100 above the bath's mounting height plus half the default centre
            // height.
            Location = new Point3D(bathCenter.X, bathCenter.Y, mainBath.GlobalMountingHeight + 100 + height / 2);
            AngleOfView = Viewpoint.InitialAngleOfView;

            //Параметры наклона камеры
            Offset = 0;
            // The camera faces along the chosen outward direction.
            Vector2D nViewpoint = baseDir.Normal();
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
		protected SittingInBathViewpoint(SerializationInfo info, StreamingContext context)
			: base(info, context)
        {
        }
    }
}
