using Priteza.Datamodel.Architect;
using ApertureCommands;

namespace QuickRoom
{
	/// <summary>
	/// Builds the quick room shapes that carry roof bevels on the preview level: the walls come
	/// from RoomBuilder, then the roof bevels are put on the walls with their default height and
	/// angle. The walls are taken in the order the room command creates them.
	/// </summary>
	internal static class RoomFactory
	{
		public static void CreateRectangleRoomWithRoof(double width, double depth, Level level)
		{
			RoomBuilder.PlaceRectangularRoomOnLevel(width, depth, level);
			AddRoofs(level, 0);
		}

		/// <summary>
		/// Roofs on two opposite walls of the rectangle.
		/// </summary>
		public static void CreateRectRoomWithTwoOppRoofs(double width, double depth, Level level)
		{
			RoomBuilder.PlaceRectangularRoomOnLevel(width, depth, level);
			AddRoofs(level, 0, 2);
		}

		/// <summary>
		/// Roofs on two walls of the rectangle that meet in a corner.
		/// </summary>
		public static void CreateRectRoomWithTwoAdjRoofs(double width, double depth, Level level)
		{
			RoomBuilder.PlaceRectangularRoomOnLevel(width, depth, level);
			AddRoofs(level, 0, 1);
		}

		/// <summary>
		/// Two roofs meeting in a corner, where the roof corner forms.
		/// </summary>
		public static void CreateRectangleRoomWithRoofCorner(double width, double depth, Level level)
		{
			RoomBuilder.PlaceRectangularRoomOnLevel(width, depth, level);
			AddRoofs(level, 1, 2);
		}

		public static void CreateLShapedRoomWithRoof(double width, double depth, double lx, double ly, Level level)
		{
			RoomBuilder.PlaceLShapeRoomOnLevel(width, depth, lx, ly, level);
			AddRoofs(level, 0);
		}

		public static void CreateLShapedRoomWithTwoRoofs(double width, double depth, double lx, double ly, Level level)
		{
			RoomBuilder.PlaceLShapeRoomOnLevel(width, depth, lx, ly, level);
			AddRoofs(level, 0, 1);
		}

		/// <summary>
		/// A roof bevel needs the room beside its wall, so the update that builds the rooms runs
		/// first.
		/// </summary>
		private static void AddRoofs(Level level, params int[] wallIndexes)
		{
			Priteza.Framework.ModuleCommunications.ChangeManager.PerformUpdate();
			foreach (int index in wallIndexes)
			{
				if (index < level.Walls.Count)
				{
					new AddRoofBevelCommand("!", level.Walls[index], double.NaN, double.NaN).BuildCommand(level);
				}
			}
		}
	}
}
