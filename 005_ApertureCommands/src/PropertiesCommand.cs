using System.Collections.Generic;
using DralaVan;
using Priteza.Datamodel.Architect;

namespace ApertureCommands
{
	/// <summary>
	/// Gives walls the building material of an edited copy, as one undo step.
	/// </summary>
	public static class PropertiesCommand
	{
		public static void ProcessWall(Wall wall, Wall newValue)
		{
			new WallPropertiesChange(wall, newValue).Invoke();
		}

		public static void ProcessWalls(List<Wall> walls, Wall newValue)
		{
			MuralCollectionCommands.InvokeOnAll(walls, CommandsStrings.CHANGE_WALL_PROPERTIES, wall => new WallPropertiesChange(wall, newValue));
		}
	}
}
