/*
 * Finds the corner between the pair of consecutive wall faces whose combined length is greatest.
 * It casts a line from that corner along the corner's bisector and takes the nearest crossing with
 * any other wall face as the camera point. The camera pans back toward the corner and tilts 30°
 * down. Its height starts at the ceiling mounting height, drops to the height of a crossed wall
 * whenever a lower one becomes the nearest crossing, and ends 100 below that.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Viewpoints
{
    /// <summary>
    /// Перспектива, автоматически устанавливаемая на угол обзора (стеську)
    /// </summary>
    [Serializable]
    public class ToBestAngleViewpoint : AutoViewpoint
    {
        /// <summary>
        /// Resource text used as the default name by the parameterless constructor.
        /// </summary>
        public static string DEFAULT_NAME = Resources.STR_AUTO_VIEWPOINT_NAME_TO_CORNER;

		/// <summary>
		/// Конструктор без параметров необходим для сериализации
		/// </summary>
		public ToBestAngleViewpoint() : base(DEFAULT_NAME)
        {
        }

        /// <summary>
        /// Пересчитывает положение камеры согласно параметрам помещения
        /// </summary>
        /// <param name="room"></param>
        public override void Recreate(Room room)
        {
            var camera = new Camera();

			#region Вычисляется точка в стеське
			double maxWidth = 0;
            Point2D corner = Point2D.Zero;
            double pan = 0;

	        // Faces are paired cyclically, so the last face pairs with the first. With no faces
	        // the corner stays at the origin.
	        int wallFacesCount = room.WallFaces.Count;
			Vector2D viewpointDirection = new Vector2D(0, 0);
			WallFace firstWallFace = null, secondWallFace = null;
			double cameraHeight = room.Level.Ceil.MountingHeight;

            for (int i = 0; i < wallFacesCount; i++)
			{
				int j = i+1;
				if (j >= wallFacesCount)
					j -= wallFacesCount;

				var wall1 = room.WallFaces[i] as WallFace;
				var wall2 = room.WallFaces[j] as WallFace;

				double wallsLength = wall1.StartPoint.Distance(wall1.EndPoint) + wall2.StartPoint.Distance(wall2.EndPoint);
				// Strict comparison keeps the first pair when combined lengths are equal.
				if (wallsLength > maxWidth)
				{
					maxWidth = wallsLength;

					// Both unit vectors point toward the shared corner: along the first wall to
					// its end, and back along the second wall to its start.
					var wall1Dir = wall1.EndPoint - wall1.StartPoint;
					wall1Dir.Normalize();
					var wall2Dir = wall2.StartPoint - wall2.EndPoint;
					wall2Dir.Normalize();

					corner = wall1.EndPoint;


					// The sum lies on the corner's bisector; its normal is taken here and taken
					// again after the loop.
					viewpointDirection = (wall1Dir + wall2Dir).Normal();

					// Pan is fixed from the winning pair before the second normal is applied.
					pan = (-viewpointDirection).GetAngle(Vector2D.OrtX);
					firstWallFace = wall1;
					secondWallFace = wall2;
				}
			}
			viewpointDirection = viewpointDirection.Normal();
			#endregion

	        // Fallback if no other wall is crossed: 100 from the corner along the final direction.
	        var survey = corner + viewpointDirection*100;
            var maxFloorBounds = room.Floor.Surface.MainRegion.Area.GetBounds();
			// Width plus height is never shorter than the floor's diagonal (3000×4000 gives 7000
			// against 5000), so the line crosses the whole floor.
			var viewpointLine = new Segment2D(corner, corner + viewpointDirection*(maxFloorBounds.Width + maxFloorBounds.Height));

			double dist = -1;

			foreach (WallFace wall in room.WallFaces)
			{
				// The two faces that form the corner cannot be hit.
				if (wall != firstWallFace && wall != secondWallFace)
				{
					var line = new Segment2D(wall.StartPoint, wall.EndPoint);
					if (viewpointLine.CrossedWith(line, out var crossPoint, true))
					{
					    double currDist = corner.Distance(crossPoint);
						// With <=, a later crossing at equal distance replaces an earlier one.
						if (dist == -1 || currDist <= dist)
						{
							dist = currDist;
							survey = crossPoint;
							// The height is lowered only on a new nearest crossing, and a lowering
							// made by a crossing that is later replaced still stands.
							if (wall.Wall.Height < cameraHeight)
								cameraHeight = wall.Wall.Height;
						}
					}
				}
			}

            #region Параметры камеры

            camera.Location = new Point3D(survey.X, survey.Y, cameraHeight - 100);
			camera.AngleOfView = Viewpoint.InitialAngleOfView;

			camera.Pan = pan;
            // -30 degrees, in radians.
            camera.Tilt = -30 * Math.PI / 180;
            camera.MoveForwardHorizontal(100);

            Location = camera.Location;
            Tilt = camera.Tilt;
            Pan = camera.Pan;
            AngleOfView = camera.AngleOfView;
            Offset = camera.Offset;

			#endregion
		}

        /// <summary>
        /// Конструктор copy-ctor для автоматической реализации ISerializable
        /// </summary>
        /// <param name="info">Данные сериализации</param>
        /// <param name="context">Контекст сериализации</param>
		protected ToBestAngleViewpoint(SerializationInfo info, StreamingContext context)
			: base(info, context)
        {
        }
    }
}
