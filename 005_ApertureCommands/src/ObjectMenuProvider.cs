/*
 * Builds region menus. The primary menu adds region, editing, removal and insert entries, then a
 * transformation submenu unless the current region is a border or a tiled region inside one, then
 * tile placement and a 3D view action. The secondary menu shows only the tile region command.
 */
using DralaVan;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Regions.Borders;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI.Tools;
using Priteza.Geom2D;

namespace ApertureCommands;

public class ObjectMenuProvider : DefaultMenuProvider
{
	protected override EntryGroup BuildPrimaryMenu(ViewModes viewMode)
	{
		EntryGroup group = new EntryGroup();
		group.Add(CreateRegionGroup());
		group.Add(CreateEditingGroup());
		group.Add(new RegionRemovalCommand());
		group.Add(new RegionInsertCommand());
		// Transformation entries are skipped for borders and for tiled regions whose parent is a
		// border; with Get.CurRegion null both type tests fail and the group is added.
		if (!(Get.CurRegion is TiledRegion && Get.CurRegion.ParentRegion is IBorder) && !(Get.CurRegion is IBorder))
		{
			group.Add(CreateTransformationGroup());
		}
		group.Add(CreateTileGroup());
		group.Add(new EntryGroup { new ShowRegionIn3DAction() });
		return group;
	}

	private static EntryGroup CreateRegionGroup()
	{
		return new EntryGroup { new BorderRegionCommand(), new PasteRegionCommand(), new BorderActionCommand(), new WallFaceCommand() };
	}

	private static EntryGroup CreateEditingGroup()
	{
		return new EntryGroup
		{
			new SwitchEditingModeCommand4(),
			new EntryGroup(CommandsStrings.MIRROR)
			{
				new FreeBorderCommand2("X", Vector2D.OrtY),
				new FreeBorderCommand2("Y", Vector2D.OrtX)
			}
		};
	}

	private static EntryGroup CreateSimpleToolGroup()
	{
		return new EntryGroup { new SimpleToolCommand(), new SimpleToolAltCommand() };
	}

	private static EntryGroup CreateRotationGroup()
	{
		return new EntryGroup
		{
			new RotateHalfTurnCommand(),
			new RotateRightCommand(),
			new RotateLeftCommand(),
			new RotateByAngleCommand()
		};
	}

	/// <summary>
	/// Titled submenu with a null icon that nests the rotation group and then the simple tool
	/// group.
	/// </summary>
	private static EntryGroup CreateTransformationGroup()
	{
		return new EntryGroup(CommandsStrings.TRANSFORMATION, null)
		{
			CreateRotationGroup(),
			CreateSimpleToolGroup()
		};
	}

	private static EntryGroup CreateTileGroup()
	{
		return new EntryGroup { new TilePlaceCommand() };
	}

	protected override EntryGroup BuildSecondaryMenu(ViewModes viewMode)
	{
		return new EntryGroup { new ShowTileRegionCommand() };
	}
}
