using System.Collections.Generic;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Framework.Command;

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
			CumulativeCommand all = new CumulativeCommand(CommandsStrings.CHANGE_WALL_PROPERTIES);
			foreach (Wall wall in walls)
			{
				all.Add(new WallPropertiesChange(wall, newValue));
			}
			all.Invoke();
		}
	}
}
