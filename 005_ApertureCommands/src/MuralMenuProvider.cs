/*
 * Builds the room object and sanitary menus on top of MenuProviderBase, so each group is made once
 * per provider and then reused. The primary group joins edit, selection, object, editor,
 * visibility, sanitary and selection-box subgroups. The selection and visibility parts follow the
 * view mode at first build, and the selection-box part follows the current room's selection at
 * that time. The secondary group offers room object properties and the shower drain command.
 */
using System.Collections.Generic;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Geom2D;

namespace ApertureCommands
{
    public class MuralMenuProvider : MenuProviderBase
    {
        protected override EntryGroup BuildPrimaryMenu(ViewModes mode)
        {
            return new EntryGroup()
            {
                EditMenu(),
                SelectionMenu(mode),
                ObjectMenu(),
                EditorMenu(),
                VisibilityMenu(mode),
                SanitaryMenu(),
                SelectionBoxMenu()
            };
        }
        protected override EntryGroup BuildSecondaryMenu(ViewModes mode)
        {
            return new EntryGroup()
            {
                new RoomObjectPropertiesAction(),
                new ShowerDrainCommand()
            };
        }
        private static EntryGroup EditMenu()
        {
            return new EntryGroup()
            {
                new CopyElementCommand(),
                new PasteCommand(),
                new RoomObjectSelectCommand(),
                new RoomObjectCommand(),
                new GroupWorkModeCommand()
            };
        }
        private static EntryGroup SelectionMenu(ViewModes mode)
        {
            EntryGroup selectionLeaf = new EntryGroup();
            // Top and Camera add RoomShellCommand and Front and Back add face selection. N3D, Lite
            // and any other mode add nothing before the common entries that follow.
            switch (mode)
            {
                case ViewModes.Top:
                    selectionLeaf.Add(new RoomShellCommand());
                    break;
                case ViewModes.Front:
                case ViewModes.Back:
                    selectionLeaf.Add(new FaceSelectionTool());
                    break;
                case ViewModes.Camera:
                    selectionLeaf.Add(new RoomShellCommand());
                    break;
                case ViewModes.N3D:
                    break;
                case ViewModes.Lite:
                    break;
            }
            selectionLeaf.Add(new LocalEditToggleAction());
            selectionLeaf.Add(new EntryGroup(CommandsStrings.MIRROR, MenuIcons.GetIcon("\\Menu\\mirror.ico"))
            {
                new RotateElementCommand(Vector2D.OrtX, "X"),
                new RotateElementCommand(Vector2D.OrtY, "Y")
            });
            selectionLeaf.Add(new SwitchToolCommand());
            selectionLeaf.Add(new ActivateToolAction());
            selectionLeaf.Add(new EditOrExitLocalEditingAction());
            return selectionLeaf;
        }
        private static EntryGroup ObjectMenu()
        {
            EntryGroup groupingMenu = new EntryGroup(CommandsStrings.GROUPING, MenuIcons.GroupIcon())
            {
                new GroupSelectionCommand2(),
                new UngroupSelectedCommand()
            };
            // Unlike in EditMenuProvider2, the series picker is added whether or not lite mode is
            // on.
            SanitarySeriesPicker seriesPicker = new SanitarySeriesPicker();
            // TilingAction receives whatever Get.CurRoomObject is when the menu is first built,
            // and that may be null.
            return new EntryGroup()
            {
                groupingMenu,
                new EditRoomObjectCommand(),
                seriesPicker,
                new SanitaryToggleAction(),
                new TilingAction(Get.CurRoomObject)
            };
        }
        private static EntryGroup EditorMenu()
        {
            return new EntryGroup() { new SanitaryEditorAction(), new ActivateEditorCommand() };
        }
        private static EntryGroup VisibilityMenu(ViewModes mode)
        {
            EntryGroup visibilityCommand = new EntryGroup();
            visibilityCommand.Add(new ShowSideViewCommand());
            visibilityCommand.Add(new AnimateElementCommand(true));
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
        private static EntryGroup HiddenSelectionMenu(ViewModes mode)
        {
            // Top, Camera, Front and Back all get the area tool for hidden elements. Only Lite and
            // other modes return null, and VisibilityMenu then adds ShowHiddenElementCommand
            // instead.
            switch (mode)
            {
                case ViewModes.Top:
                case ViewModes.Camera:
                    return new AreaHiddenSelectionTool();
                case ViewModes.Front:
                case ViewModes.Back:
                    return new AreaHiddenSelectionTool();
                case ViewModes.Lite:
                default:
                    return null;
            }
        }
        private static EntryGroup SanitaryMenu()
        {
            return new EntryGroup()
            {
                new ExchangeSanitaryObjectAction(),
                new SanitaryObjectCommand(),
                new ShowVariationsCommand()
            };
        }
        private static EntryGroup SelectionBoxMenu()
        {
            SelectionBoxButton selectionBoxButton = new SelectionBoxButton();
            // The selection box button is initialized before it goes into the group.
            selectionBoxButton.Initialize();
            EntryGroup aggregatedCommand = new EntryGroup() { selectionBoxButton };
            List<RoomElement> selectedObjects = Get.CurRoom?.GetSelectedElements();

            // The room selection button appears only when a current room exists and fewer than two
            // elements are selected.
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
