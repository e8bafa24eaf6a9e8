/*
 * Builds the context-menu entries for a group object in the room-elements explorer. CreateItems
 * creates each command or action, wraps it with the inherited CreateItem and appends it through
 * AddItem, with null entries placed between runs of related commands. Which entries appear depends
 * on the UI work mode, on whether the group directly holds any Mural children, and on whether the
 * expand command reports itself available. The group passed to the constructor feeds the
 * properties entry and the mural test.
 */
using System.Linq;
using System.Windows.Controls;
using DralaVan;
using DralaVan.Containers;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework.UI;
using static Priteza.Framework.Get;

namespace WPFControls.RoomElementsExplorer.ActionsWrappers
{
    public class GroupsActionsWrapper : Explorers.ActionsWrapper
    {
        /// <summary>
        /// The group whose menu is built. It is set once by the constructor and never replaced.
        /// </summary>
        private readonly GroupObject m_group;

        public GroupsActionsWrapper(GroupObject group)
        {
            m_group = group;
        }

        public override void CreateItems()
        {
            var cut = new ActionCutGroup();
            var copy = new ActionCopyGroup();
            var unGroup = new CommandUnGroup();
            var paste = new ActionPaste();
            var update = new CommandUpdate();
            var compose = new CommandCompose();
            var expand = new CommandExpand();
            var exportCollections = new CommandExportCollections();
            // exportCollections is initialized here, well before it is wrapped near the end of the
            // menu; editActGlobal follows the same initialize-then-wrap order.
            exportCollections.Initialize();
            AddItem(CreateItem(new RoomElementProperties(m_group)));
            AddItem(CreateItem(paste));
            AddItem(CreateItem(cut));
            AddItem(CreateItem(copy));
            AddItem(null);
            AddItem(CreateItem(unGroup));

            // Only the 2D and 3D visualization modes add a wall entry, and the two are exclusive.
            // In any other work mode neither entry appears.
            if (Priteza.Framework.Get.UIManager.WorkMode == WorkModes.Visulization2DMode)
            {
                var selectWalls = new CommandVis2DPropertiesSelectWalls();
                AddItem(CreateItem(selectWalls));
            }
            else if (Priteza.Framework.Get.UIManager.WorkMode == WorkModes.Visulization3DMode)
            {
                var editWalls = new CommandVis3DPropertiesEditWalls();
                AddItem(CreateItem(editWalls));
            }
            var propertyCollectionManagement = new CommandPropertyCollectionManagement();
            // SaveParameters runs on the command before it is wrapped into a menu item.
            propertyCollectionManagement.SaveParameters();
            AddItem(CreateItem(propertyCollectionManagement));

            // OfType<Mural> looks only at direct children, so a mural nested inside a child group
            // does not bring up the export submenu.
            if (m_group.Children.OfType<Mural>().Any())
            {
                AddItem(null);
                // The export submenu is built by hand as a WPF MenuItem rather than through
                // CreateItem. It is disabled while the view mode is ParameterDefinition, and WPF
                // then disables its nested entries too.
                var exportToPdf = new MenuItem
                                      {
                                          Header = CommandsStrings.EXPORT_MURAL, 
                                          IsEnabled = Priteza.Framework.Get.UIManager.ViewMode != ViewModes.ParameterDefinition
                                      };

                var mural2D = new MenuItem {Header = CommandsStrings.GEOMETRY_2D};
                var mural3D = new MenuItem {Header = CommandsStrings.GEOMETRY_3D};

                // The boolean argument picks the variant: true for the entries under the 2D
                // geometry heading and false for the 3D ones. Each heading carries the same three
                // export actions.
                mural2D.Items.Add(CreateItem(new ActionMuralExportToPdf(true)));
                mural2D.Items.Add(CreateItem(new ActionMuralExportToPdf2(true)));
                mural2D.Items.Add(CreateItem(new ActionMuralExportToJpeg(true)));

                mural3D.Items.Add(CreateItem(new ActionMuralExportToPdf(false)));
                mural3D.Items.Add(CreateItem(new ActionMuralExportToPdf2(false)));
                mural3D.Items.Add(CreateItem(new ActionMuralExportToJpeg(false)));

                exportToPdf.Items.Add(mural2D);
                exportToPdf.Items.Add(mural3D);
                AddItem(exportToPdf);
            }

            AddItem(null);
            AddItem(CreateItem(update));
            AddItem(CreateItem(compose));

            // Expand is added only when IsAvailable returns true at the moment the menu is built.
            if (expand.IsAvailable())
            {
                AddItem(CreateItem(expand));
            }

            AddItem(null);
            AddItem(CreateItem(exportCollections));
            var editActGlobal = new CommandEditActsGlobal();
            editActGlobal.Initialize();
            AddItem(CreateItem(editActGlobal));
            AddItem(null);
            AddItem(CreateItem(new CommandCreateNewItem()));
        }

        /// <summary>
        /// Builds a Mirror submenu with one ActionMirror per axis, X and Y. The parent's enabled
        /// state comes from a parameterless ActionMirror's CanExecute, evaluated once at build
        /// time.
        /// </summary>
        private MenuItem GetMirrorItem()
        {
            return new MenuItem
            {
                Header = CommandsStrings.MIRROR,
                IsEnabled = new ActionMirror().CanExecute(),
                Items =
                {
                    CreateItem(new ActionMirror(Priteza.Geom2D.Vector2D.OrtX, "X")),
                    CreateItem(new ActionMirror(Priteza.Geom2D.Vector2D.OrtY, "Y"))
                }
            };
        }
    }
}
