using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D;

namespace ApertureCommands
{
	/// <summary>
	/// Project and level steps as the room importers call them: each runs the matching command
	/// on the current level.
	/// </summary>
	public static class RoomOperations
	{
		/// <summary>
		/// Starts an empty project (land area, building, one level) with no undo history.
		/// </summary>
		public static void ExecuteNewProjectCommand()
		{
			Get.DocumentManager.NewMainDocument();
			Command.Processor.ClearStacks();
		}

		/// <summary>
		/// Takes the project as it stands now as its saved state.
		/// </summary>
		public static void ExecuteSaveProjectCommand()
		{
			ChangeManager.PerformUpdate();
			Get.DocumentManager.IsModified = false;
		}

		/// <summary>
		/// Leaves the import's steps without keeping them for undo.
		/// </summary>
		public static void ExecuteExitWithOutSavingCommand()
		{
			Command.Processor.ClearStacks();
		}

		/// <summary>
		/// Ends the edit: the changes invalidated so far are built into the level's 3D data.
		/// </summary>
		public static void ExecuteEnd3dEditionCommand()
		{
			ChangeManager.PerformUpdate();
		}

		/// <summary>
		/// Makes the wall the current one, so the next wall step acts on it alone.
		/// </summary>
		public static void CleanIntersectionForAWall(Wall wall)
		{
			ApertureUtilities.SelectWall(wall);
		}

		/// <summary>
		/// Bends the current wall into an arc of the given radius.
		/// </summary>
		public static void GlueShapeOnNode(double radius)
		{
			new WallRadiusCommand(CommandsStrings.SET_WALL_RADIUS, radius, true).Invoke(true);
		}

		/// <summary>
		/// Places the aperture on the wall's front face at the given world point (with undo when
		/// <paramref name="withUndo"/>); it becomes the current aperture.
		/// </summary>
		public static void ExecuteAddAperture(Aperture aperture, Wall wall, Point2D position, bool withUndo)
		{
			new CreateApertureCommand(aperture, wall.FrontFace, position).Invoke(withUndo);
		}

		/// <summary>
		/// Sets the distance of the current aperture along its wall.
		/// </summary>
		public static void ExecuteSetAperture(double distance)
		{
			ApertureUtilities.SetApertureDistance(distance);
		}

		public static void ExecuteDeleteAperture(Aperture aperture)
		{
			ApertureUtilities.DeleteAperture(aperture);
		}
	}
}
