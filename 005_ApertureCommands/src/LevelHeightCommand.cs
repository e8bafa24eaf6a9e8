/*
 * Sets a level's height and returns a command holding the old height as its reverse. Walls are
 * marked for a display refresh only when the level is the current one.
 */
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands;

public class LevelHeightCommand : LevelEditCommand
{
	private double height;

	public double Height
	{
		get
		{
			return height;
		}
		set
		{
			height = value;
		}
	}

	public LevelHeightCommand(string description, double height)
		: base(description)
	{
		Height = height;
	}

	public override Command BuildCommand(Level level)
	{
		double previousHeight = level.Height;
		level.Height = Height;
		if (level == Get.CurLevel)
		{
			foreach (Wall wall in level.Walls)
			{
				ChangeManager.Invalidate(wall, ChangeAspect.GeometryDisplayOnly);
			}
		}
		return new LevelHeightCommand("", previousHeight);
	}
}
