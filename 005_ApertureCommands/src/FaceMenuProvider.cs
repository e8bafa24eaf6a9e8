/*
 * Supplies a fixed primary menu of four groups: light container tool, paste and selection;
 * visibility and shadow for selected lights; an editing-mode switch; and container and aperture
 * commands. The secondary menu holds only the advanced light properties command. Neither menu uses
 * the view mode passed in.
 */
using DralaVan;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Architect.Lights;
using static Priteza.Datamodel.Architect.Lights.LightTemplateProperties;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Regions.Borders;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI.Tools;

namespace ApertureCommands;

public class FaceMenuProvider : DefaultMenuProvider
{
	protected override EntryGroup BuildPrimaryMenu(ViewModes viewMode)
	{
		return new EntryGroup { CreateLightGroup(), new EntryGroup
		{
			new SelectedLightsVisibilityCommand(),
			new SelectedLightsShadowCommand()
		}, CreateEditingModeGroup(), new EntryGroup
		{
			new MakeSameSpaceCommand(),
			new EditLightContainerCommand(),
			new LightContainerCommand(),
			new ApertureUnderCursorCommand()
		} };
	}

	/// <summary>
	/// Built first so it heads the primary menu.
	/// </summary>
	private static EntryGroup CreateLightGroup()
	{
		return new EntryGroup
		{
			new ToggleLightContainerToolCommand(),
			new PasteLightCommand(),
			new LightSelectionCommand(true)
		};
	}

	private static EntryGroup CreateEditingModeGroup()
	{
		return new EntryGroup { new SwitchEditingModeCommand3() };
	}

	protected override EntryGroup BuildSecondaryMenu(ViewModes viewMode)
	{
		return new EntryGroup { new AdvancedLightPropertiesCommand() };
	}
}
