/*
 * Builds the primary context menu from what lies under the cursor. When the first back object is a
 * room element or one of the on-face object or mural types, the menu holds only element and object
 * selection and hide/show commands. Otherwise it lists groups for elevation, chain dimensions,
 * clipboard, deletion, associated modes, draft elements, label export and unhiding.
 */
using DralaVan;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Architect.Lights;
using static Priteza.Datamodel.Architect.Lights.LightTemplateProperties;
using Priteza.Datamodel.Common;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ObjectShells;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI.Tools;

namespace ApertureCommands;

public class EditMenuProvider : DefaultMenuProvider
{
	protected override EntryGroup BuildPrimaryMenu(ViewModes viewMode)
	{
		return new EntryGroup { CreateItems() };
	}

	private static EntryGroup CreateItems()
	{
		EntryGroup group = new EntryGroup();
		if (ToolManager.BackObjects.Count > 0)
		{
			object obj = ToolManager.BackObjects[0];
			// Only the first entry of ToolManager.BackObjects decides the branch; an empty list
			// goes straight to the general menu below.
			if (obj is RoomElement || obj is RoomObjectOnFace || obj is MuralOnFace || obj is MuralOnFaceEx || obj is MuralProjectionOnFace)
			{
				group.Add(new EntryGroup
				{
					new RoomElementSelector(),
					new FaceRoomElementSelector(),
					new HideRoomElementCommand(),
					new ShowHiddenRoomElementsCommand(),
					new RoomObjectSelector(),
					new FaceRoomObjectSelector(),
					new HideRoomObjectCommand(),
					new UnhideRoomObjectsCommand()
				});
				// Returns early so none of the general groups below are added to this short menu.
				return group;
			}
		}
		group.Add(new EntryGroup { new ShowElevationPageCommand() });
		group.Add(new EntryGroup
		{
			new ChainDimensionPointCommand(),
			new ChainDimensionKnotCommand()
		});
		group.Add(new EntryGroup
		{
			new ClipboardCopyCommand(),
			new PasteCommand4(),
			new LabelEditCommand()
		});
		// Submenu titled with the delete-all string and icon that gathers three commands; it is
		// nested inside the next group rather than added on its own.
		EntryGroup fC2 = new EntryGroup(CommandsStrings.DELETE_ALL, MenuIcons.DeleteAllIcon());
		fC2.Add(new AutoCreatedElementCommand());
		fC2.Add(new OutputElementCommand());
		fC2.Add(new VisibleDraftElementsCommand());
		group.Add(new EntryGroup
		{
			new DefaultToolCommand(),
			fC2,
			new ElevationMarkCommand(),
			new HiddenElevationMarkCommand()
		});
		// The same command type appears twice, once built with false and once with true.
		group.Add(new EntryGroup
		{
			new AssociatedModeCommand2(false),
			new AssociatedModeCommand2(true)
		});
		group.Add(new EntryGroup
		{
			new DraftElementEditCommand(),
			new DraftElementCommand()
		});
		group.Add(new EntryGroup { new LabelExportCommand() });
		// These two unhide commands also appear in the short menu above, so they are offered in
		// both branches.
		group.Add(new EntryGroup
		{
			new ShowHiddenRoomElementsCommand(),
			new UnhideRoomObjectsCommand()
		});
		return group;
	}
}
