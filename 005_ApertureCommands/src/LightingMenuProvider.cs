/*
 * Builds the aperture menus. The primary menu stacks clipboard commands, a view-mode-dependent
 * aperture group, a floor opening with LED niche choices, and a front view command; the secondary
 * menu holds only the aperture properties command. Only the aperture group changes with the view
 * mode.
 */
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Architect.Lights;
using static Priteza.Datamodel.Architect.Lights.LightTemplateProperties;
using Priteza.Datamodel.IDM;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ObjectShells;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI.Tools;
using Priteza.Geom2D;

namespace ApertureCommands;

public class LightingMenuProvider : DefaultMenuProvider
{
	protected override EntryGroup BuildPrimaryMenu(ViewModes viewMode)
	{
		EntryGroup group = new EntryGroup { CreateClipboardGroup(), CreateApertureGroup(viewMode) };
		// Submenu with one niche LED command for each of three locations: top, bottom, and both.
		EntryGroup ledGroup = new EntryGroup(CommandsStrings.ADD_LED_LIGTH);
		ledGroup.Add(new NicheLedCommand(NicheLedLocations.Top));
		ledGroup.Add(new NicheLedCommand(NicheLedLocations.Bottom));
		ledGroup.Add(new NicheLedCommand(NicheLedLocations.TopAndBottom));
		group.Add(new EntryGroup { new FloorOpeningCommand(), ledGroup });
		group.Add(new EntryGroup { new FrontViewOfApertureCommand() });
		return group;
	}

	protected override EntryGroup BuildSecondaryMenu(ViewModes viewMode)
	{
		return CreatePropertiesGroup();
	}

	private static EntryGroup CreateClipboardGroup()
	{
		return new EntryGroup { new CopyApertureCommand(), new PasteApertureCommand(), new DeleteApertureCommand() };
	}

	private static EntryGroup CreateApertureGroup(ViewModes viewMode)
	{
		EntryGroup group = new EntryGroup();
		// Picks the selection tool by view mode: plan view gets the plan tool, front elevation and
		// wall view share the face tool, and the other listed modes or any unlisted one add no
		// tool. The commands after the switch are added in every case.
		switch (viewMode)
		{
		case ViewModes.PLAN_VIEW:
			group.Add(new ApertureSelectionTool());
			break;
		case ViewModes.FRONT_ELEVATION:
		case ViewModes.WALL_VIEW:
			group.Add(new FaceApertureSelectionTool());
			break;
		case ViewModes.ELEVATION_SIDE_VIEW:
			break;
		case ViewModes.PANORAMIC:
			break;
		}
		group.Add(new SwitchApertureModeCommand());
		// Mirror submenu: the X entry is built with the Y unit vector and the Y entry with the X
		// unit vector.
		EntryGroup content = new EntryGroup(CommandsStrings.MIRROR)
		{
			new MirrorApertureCommand2(Vector2D.OrtY, "X"),
			new MirrorApertureCommand2(Vector2D.OrtX, "Y")
		};
		group.Add(content);
		group.Add(new ApertureToolCommand());
		group.Add(new ApertureOperationCommand());
		// The icon is loaded by a relative path through MenuIcons.GetIcon.
		group.Add(new EntryGroup(CommandsStrings.FIT_TO_TILE_GRID, MenuIcons.GetIcon("\\Menu\\FitToTileGrid.ico"))
		{
			new HalfApertureCommandBase(),
			new FitHalfApertureCommand()
		});
		return group;
	}

	private static EntryGroup CreatePropertiesGroup()
	{
		return new EntryGroup { new ShowAperturePropertiesCommand() };
	}
}
