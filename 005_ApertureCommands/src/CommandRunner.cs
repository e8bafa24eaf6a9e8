/*
 * Wraps a viewpoint rename in a RenameViewpointCommand and runs it through a shared helper that
 * invokes commands with message boxes shown.
 */
using DralaVan;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework.Command;
using Priteza.Framework.UI;

namespace ApertureCommands;

public class CommandRunner
{
	protected static void ExecuteCommand(Command command)
	{
		command.Invoke(showMessageBoxes: true);
	}

	public static void ExecuteViewpointCommand(string name, Viewpoint viewpoint)
	{
		ExecuteCommand(new RenameViewpointCommand(name, viewpoint));
	}
}
