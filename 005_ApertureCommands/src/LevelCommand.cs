/*
 * Base for commands that act on the level from Get.CurLevel, read anew on each access. Run lets
 * other commands in this assembly call DoCommand directly.
 */
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.Command;

namespace ApertureCommands;

public abstract class LevelCommand : Command
{
	protected Level CurrentLevel => Get.CurLevel;

	public LevelCommand(string description)
		: base(description)
	{
	}

	internal Command Run()
	{
		return DoCommand();
	}
}
