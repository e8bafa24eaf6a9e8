using ApertureCommands;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.UI;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI.Tools.Util;

// The wall steps of the level editor's wall tab page.
namespace App.Apertures
{
	/// <summary>
	/// The getters read the current wall and level (or the given level copy), the setters run
	/// the matching command with undo.
	/// </summary>
	public static class WallEditor
	{
		#region Getters

		/// <summary>
		/// The length of the current wall.
		/// </summary>
		public static DoubleEx GetLength()
		{
			return WallLength(Get.CurLevel);
		}

		/// <summary>
		/// The thickness of the current wall.
		/// </summary>
		public static DoubleEx GetThickness()
		{
			return WallThickness(Get.CurLevel);
		}

		/// <summary>
		/// The angle of the wall whose angle is shown, read-only when no such wall is.
		/// </summary>
		public static DoubleEx GetAngle()
		{
			return WallAngle(Get.CurLevel);
		}

		/// <summary>
		/// The radius of the current wall, NaN for a straight wall.
		/// </summary>
		public static DoubleEx GetRadius()
		{
			Wall wall = Get.CurWall;
			return wall == null ? DoubleEx.NaN : new DoubleEx(wall.Radius);
		}

		/// <summary>
		/// The name of the current wall.
		/// </summary>
		public static string GetName()
		{
			return Get.CurWall?.Name ?? string.Empty;
		}

		/// <summary>
		/// The height of the current level.
		/// </summary>
		public static DoubleEx GetLevelHeight()
		{
			Level level = Get.CurLevel;
			return level == null ? DoubleEx.NaN : new DoubleEx(level.Height);
		}

		/// <summary>
		/// The length of the level's current wall.
		/// </summary>
		public static DoubleEx GetLength(Level level)
		{
			return WallLength(level);
		}

		/// <summary>
		/// The angle of the level's wall whose angle is shown.
		/// </summary>
		public static DoubleEx GetAngle(Level level)
		{
			return WallAngle(level);
		}

		/// <summary>
		/// The thickness of the level's current wall.
		/// </summary>
		public static DoubleEx GetThickness(Level level)
		{
			return WallThickness(level);
		}

		private static DoubleEx WallLength(Level level)
		{
			Wall wall = level?.CurrentWall;
			return wall == null ? DoubleEx.NaN : new DoubleEx(wall.Length);
		}

		private static DoubleEx WallThickness(Level level)
		{
			Wall wall = level?.CurrentWall;
			return wall == null ? DoubleEx.NaN : new DoubleEx(wall.Thickness);
		}

		private static DoubleEx WallAngle(Level level)
		{
			Wall wall = FacesHelper.GetWallToShowAngle(level);
			return wall == null ? DoubleEx.NaN : new DoubleEx(wall.Angle);
		}

		#endregion

		#region Setters

		/// <summary>
		/// Sets the thickness of the current walls.
		/// </summary>
		public static void SetThickness(double thickness)
		{
			new SetWallThickness(CommandsStrings.SET_WALL_THICKNESS, thickness).Invoke(true);
		}

		/// <summary>
		/// Sets the length of the current wall.
		/// </summary>
		public static void SetLength(double length)
		{
			new ExtendWall(CommandsStrings.SET_WALL_LENGHT, length, false).Invoke(true);
		}

		/// <summary>
		/// Sets the angle between the walls at the knot.
		/// </summary>
		public static void SetKnotAngle(double angle, WallKnot knot)
		{
			new KnotAngleCommand(CommandsStrings.SET_WALL_ANGLE, angle, knot, false).Invoke(true);
		}

		/// <summary>
		/// Turns the current wall to the angle.
		/// </summary>
		public static void SetAngle(double angle)
		{
			new RotateWall(CommandsStrings.SET_WALL_ANGLE, angle).Invoke(true);
		}

		public static void SetRadius(double radius)
		{
			new WallRadiusCommand(CommandsStrings.SET_WALL_RADIUS, radius).Invoke(true);
		}

		/// <summary>
		/// Sets the height of the current level.
		/// </summary>
		public static void SetLevelHeight(double height)
		{
			new LevelHeightCommand(CommandsStrings.SET_LEVEL_HEIGHT, height).Invoke(true);
		}

		#endregion

		#region Actions

		/// <summary>
		/// Makes the previous wall the current one.
		/// </summary>
		public static void GoToPreviousWall()
		{
			new SelectPreviousWall(string.Empty).Invoke(true);
		}

		/// <summary>
		/// Makes the next wall the current one.
		/// </summary>
		public static void GoToNextWall()
		{
			new NextWallCommand(string.Empty).Invoke(true);
		}

		/// <summary>
		/// Removes the selected walls, else the current one.
		/// </summary>
		public static void RemoveSelectedWalls()
		{
			new DeleteSelectedWalls(CommandsStrings.REMOVE_WALL).Invoke(true);
		}

		/// <summary>
		/// Closes the open wall chain of the level.
		/// </summary>
		public static void CloseRoom()
		{
			ApertureUtilities.CloseRoom();
		}

		/// <summary>
		/// Flips the level horizontally: x is reflected about its centre.
		/// </summary>
		public static void FlipHorizontal()
		{
			new MirrorAcrossVerticalCommand(CommandsStrings.FLIP_HORIZONTAL).Invoke(true);
		}

		/// <summary>
		/// Flips the level vertically: y is reflected about its centre.
		/// </summary>
		public static void FlipVertical()
		{
			new MirrorAcrossHorizontalCommand(CommandsStrings.FLIP_VERTICAL).Invoke(true);
		}

		/// <summary>
		/// Turns the level by the angle in degrees.
		/// </summary>
		public static void RotateLevel(string description, double angle)
		{
			new RotateLevelCommand(description, angle).Invoke(true);
		}

		#endregion
	}

	/// <summary>
	/// The wall tab page's check before walls may be drawn.
	/// </summary>
	public static class WallDrawingCheck
	{
		/// <summary>
		/// True while there is no level to draw walls in.
		/// </summary>
		public static bool HasNoLevel()
		{
			return Get.CurLevel == null;
		}
	}

	/// <summary>
	/// Switches the program to a view mode; the face views re-apply the current one so that the
	/// view fitting the visible face takes over.
	/// </summary>
	public class ViewModeCommand : Command
	{
		private readonly ViewModes viewMode;

		public ViewModeCommand(ViewModes viewMode) : base(string.Empty)
		{
			this.viewMode = viewMode;
			Considerable = false;
		}

		protected override Command DoCommand()
		{
			Get.UIManager.ViewMode = viewMode;
			return DoNothing;
		}
	}
}
