/*
 * Builds the element editing menus on top of MenuProviderBase, which keeps each group after its
 * first build. The primary group joins edit, selection, grouping, export, visibility and preview
 * subgroups. Some of these depend on the view mode, the lite-mode flag or the current room's
 * selection, and because of the caching those are read only once per provider instance. The
 * secondary group holds the mural properties and shower drain commands.
 */
using System.Collections.Generic;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Geom2D;

namespace ApertureCommands
{
    public class EditMenuProvider2 : MenuProviderBase
    {
        protected override EntryGroup BuildPrimaryMenu(ViewModes mode)
        {
            // The order of the Add calls sets the order of the subgroups in the menu.
            EntryGroup depthLeaf = new EntryGroup();
            depthLeaf.Add(EditMenu());
            depthLeaf.Add(SelectionMenu(mode));
            depthLeaf.Add(GroupingMenu());
            // In lite mode the sanitary series picker is left out entirely.
            if (!Get.UIManager.IsLiteMode)
            {
                depthLeaf.Add(new SanitarySeriesPicker());
            }
            depthLeaf.Add(ExportMenu());
            depthLeaf.Add(VisibilityMenu(mode));
            depthLeaf.Add(SelectionPreviewMenu());
            return depthLeaf;
        }
        protected override EntryGroup BuildSecondaryMenu(ViewModes mode)
        {
            return new EntryGroup
            {
                new ShowMuralPropertiesCommand(),
                new ShowerDrainCommand()
            };
        }
        private static EntryGroup ExportMenu()
        {
            // The same three DXF export actions appear under both headings, with true passed under
            // the 2D heading and false under the 3D heading.
            EntryGroup geometry2D = new EntryGroup(CommandsStrings.GEOMETRY_2D)
            {
                new ExportCurrentMuralDxfAction(true),
                new ExportMuralsDxfAction(true),
                new ExportGroupDxfAction(true)
            };
            EntryGroup geometry3D = new EntryGroup(CommandsStrings.GEOMETRY_3D)
            {
                new ExportCurrentMuralDxfAction(false),
                new ExportMuralsDxfAction(false),
                new ExportGroupDxfAction(false)
            };
            EntryGroup exportMural = new EntryGroup(CommandsStrings.EXPORT_MURAL, MenuIcons.ExportIcon())
            {
                geometry2D,
                geometry3D
            };
            // Wrapped once more so the export submenu sits in a group of its own within the
            // primary menu.
            return new EntryGroup() { exportMural };
        }
        private static EntryGroup EditMenu()
        {
            return new EntryGroup
            {
                new CopyElementCommand(),
                new PasteCommand3(),
                new DeleteCommand(),
                new GroupWorkModeCommand()
            };
        }
        private static EntryGroup SelectionMenu(ViewModes mode)
        {
            EntryGroup selectionLeaf = new EntryGroup();
            // Top and Camera get point selection and Front and Back get face selection. N3D, Lite
            // and any other mode add no selection tool, but the entries after the switch are added
            // in every mode.
            switch (mode)
            {
                case ViewModes.Top:
                    selectionLeaf.Add(new SelectAtPointCommand());
                    break;
                case ViewModes.Front:
                case ViewModes.Back:
                    selectionLeaf.Add(new FaceSelectionTool());
                    break;
                case ViewModes.Camera:
                    selectionLeaf.Add(new SelectAtPointCommand());
                    break;
                case ViewModes.N3D:
                    break;
                case ViewModes.Lite:
                    break;
            }
            selectionLeaf.Add(new FaceMuralCommand());
            // Mirroring is offered about the X and Y unit axes, one command each.
            selectionLeaf.Add(new EntryGroup(CommandsStrings.MIRROR, MenuIcons.GetIcon("\\Menu\\mirror.ico"))
            {
                new RotateElementCommand(Vector2D.OrtX, "X"),
                new RotateElementCommand(Vector2D.OrtY, "Y")
            });
            selectionLeaf.Add(new EntryGroup(CommandsStrings.FIT_TO_TILE_GRID, MenuIcons.GetIcon("\\Menu\\FitToTileGrid.ico"))
            {
                new TileFitCommand(),
                new StandardMuralCommand()
            });
            selectionLeaf.Add(new DistanceEditCommand());
            selectionLeaf.Add(new ActivateToolCommand());
            selectionLeaf.Add(new ExitLocalEditCommand());
            selectionLeaf.Add(new NoSelectionToolCommand());
            return selectionLeaf;
        }
        private static EntryGroup GroupingMenu()
        {
            EntryGroup groupingLeaf = new EntryGroup();
            EntryGroup groupingMenu = new EntryGroup(CommandsStrings.GROUPING, MenuIcons.GroupIcon());
            groupingMenu.Add(new GroupSelectionCommand2());
            groupingMenu.Add(new UngroupSelectedCommand());
            groupingLeaf.Add(groupingMenu);
            if (!Get.UIManager.IsLiteMode)
            {
                groupingLeaf.Add(new RoomElementCommand());
            }
            return groupingLeaf;
        }
        private static EntryGroup VisibilityMenu(ViewModes mode)
        {
            EntryGroup visibilityCommand = new EntryGroup();
            visibilityCommand.Add(new ShowSideViewCommand());
            visibilityCommand.Add(new ShowElementCommand());
            EntryGroup arrayItem = HiddenSelectionMenu(mode);
            if (arrayItem != null)
            {
                visibilityCommand.Add(arrayItem);
            }
            else
            {
                visibilityCommand.Add(new ShowHiddenElementCommand());
            }
            visibilityCommand.Add(new ShowAllHiddenCommand());
            return visibilityCommand;
        }
        /// <summary>
        /// Top and Camera return an area tool for selecting hidden elements. Front, Back, Lite and
        /// any other mode return null, and VisibilityMenu then adds ShowHiddenElementCommand in its
        /// place.
        /// </summary>
        private static EntryGroup HiddenSelectionMenu(ViewModes mode)
        {
            switch (mode)
            {
                case ViewModes.Top:
                case ViewModes.Camera:
                    return new AreaHiddenSelectionTool();
                case ViewModes.Front:
                case ViewModes.Back:
                    return null;
                case ViewModes.Lite:
                default:
                    return null;
            }
        }
        private static EntryGroup SelectionPreviewMenu()
        {
            // The preview button is initialized before it goes into the group.
            SelectionPreviewButton previewButton = new SelectionPreviewButton();
            previewButton.Initialize();
            EntryGroup aggregatedCommand = new EntryGroup() { previewButton };
            // Without a current room this is null, and the room selection button is not added.
            List<RoomElement> selectedObjects = Get.CurRoom?.GetSelectedElements();

            // The room selection button appears only when zero or one element is selected. For
            // example, with two selected elements Count is 2, the test fails and the group holds
            // only the preview button.
            if (selectedObjects != null && selectedObjects.Count < 2)
            {
                RoomSelectionButton roomSelectionButton = new RoomSelectionButton();
                roomSelectionButton.Initialize();
                aggregatedCommand.Add(roomSelectionButton);
            }
            return aggregatedCommand;
        }
    }
}
