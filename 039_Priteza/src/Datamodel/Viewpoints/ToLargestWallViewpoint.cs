/*
 * Places the camera across the room from the longest wall face and facing it. It casts a line from
 * that wall's midpoint along the wall's normal and takes the nearest crossing with another wall
 * face as the camera point. The camera stands at half the level height above the floor, looks
 * level, and is then moved 100 units forward. It falls back to the wall's own midpoint when
 * nothing is crossed.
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
    /// Перспектива, автоматически устанавливаемая на самую большую стену напротив стеськи
    /// </summary>
    [Serializable]
    public class ToLargestWallViewpoint : AutoViewpoint
    {
        /// <summary>
        /// Resource text used as the default name by the parameterless constructor.
        /// </summary>
        public static string DEFAULT_NAME = Resources.STR_AUTO_VIEWPOINT_NAME_TO_LARGEST_WALL;

		/// <summary>
		/// Конструктор без параметров необходим для сериализации
		/// </summary>
		public ToLargestWallViewpoint() : base(DEFAULT_NAME)
        {
        }


        /// <summary>
        /// Пересчитывает положение камеры согласно параметрам помещения
        /// </summary>
        /// <param name="room"></param>
        public override void Recreate(Room room)
        {
            var camera = new Camera();

			#region ищем самую длинную стену
			// Any real length beats this start value, and strict > keeps the first of equally long
			// walls.
			double maxLength = -1e99;
			WallFace maxWall = null;
			foreach (WallFace wall in room.WallFaces)
			{
			    double length = wall.Length;
				if (length > maxLength)
				{
					maxLength = length;
					maxWall = wall;
				}
			}

			// Still the full wall vector here; it gives the midpoint before being turned into a
			// unit normal.
			var survey = maxWall.EndPoint - maxWall.StartPoint;
			var wallCenter = maxWall.StartPoint + survey / 2;

			survey.Normalize();
			survey = survey.Normal();

			var floorBounds = room.Floor.Surface.MainRegion.Area.GetBounds();
			var resultPoint = wallCenter;//запасное решение
            // Pan is taken from the normal before the search and measured against -Y, not -X.
            var resultPan = survey.GetAngle(-Vector2D.OrtY);
			// The line runs along the negated normal for the floor bounds' width plus height,
			// enough to cross the floor.
			var viewpointLine = new Segment2D(wallCenter, wallCenter - survey * (floorBounds.Width + floorBounds.Height));

			double dist = -1;

			foreach (WallFace wall in room.WallFaces)
			{
				if (wall != maxWall)
				{
					var line = new Segment2D(wall.StartPoint, wall.EndPoint);
					if (viewpointLine.CrossedWith(line, out var crossPoint, true))
					{
					    double currDist = wallCenter.Distance(crossPoint);
						// Strict < keeps the first of equally near crossings.
						if (dist == -1 || currDist < dist)
						{
							dist = currDist;
							resultPoint = crossPoint;
						}
					}
				}
			}
			#endregion
            
			#region Вычисление координат положения камеры и направления на СМ в зависимости от положения камеры
			// Half the level height above the level's floor mounting height.
			double height = room.Level.Floor.MountingHeight + room.Level.Height / 2;
			#endregion

			#region Параметры камеры
			camera.Location = new Point3D(resultPoint.X, resultPoint.Y, height);
			camera.AngleOfView = Viewpoint.InitialAngleOfView;
			
			camera.Pan = resultPan;
            camera.Tilt = 0;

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
		protected ToLargestWallViewpoint(SerializationInfo info, StreamingContext context)
			: base(info, context)
        {
        }
    }
}
