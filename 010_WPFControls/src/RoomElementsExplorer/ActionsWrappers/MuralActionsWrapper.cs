/*
 * Builds the context menu for a mural in the room-elements explorer. CreateItems first constructs
 * every command and the hand-built export submenu, then appends them in a different order, so
 * construction order and display order differ. The select-walls entry depends on the framework's
 * current mural having no group, and expand depends on its own availability check. Scaling the
 * mural comes last.
 */
using System.Windows.Controls;
using DralaVan;
using DralaVan.Containers;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework;
using Priteza.Framework.UI;
using static Priteza.Framework.Get;

namespace WPFControls.RoomElementsExplorer.ActionsWrappers
{
    public class MuralActionsWrapper : Explorers.ActionsWrapper
    {
        /// <summary>
        /// The mural bound to the properties entry, set by the constructor.
        /// </summary>
        private readonly Mural m_mural;

        public MuralActionsWrapper(Mural mural)
        {
            m_mural = mural;
        }

        public override void CreateItems()
        {
            var copy = new ActionCopy();
            var paste = new ActionPaste();
            var cut = new ActionCut();
            var group = new CommandContainer
                            (CommandsStrings.GROUPING, SkinManager.GetIconById(@"\Menu\Group.ico", 32));
            group.Add(new CommandGroup());
            group.Add(new CommandUnGroup());
            var selectWalls = new CommandVis2DPropertiesSelectWalls();
            var update = new CommandUpdate();
            var compose = new CommandCompose();
            var expand = new CommandExpand();
            var properties = new RoomElementProperties(m_mural);
            var scaleMural = new ScaleMural();
            // The export submenu is disabled in the ParameterDefinition view mode. It holds a 2D
            // heading and a 3D heading, each with the same three export actions, told apart by the
            // true/false constructor argument.
            var exportToPdf = new MenuItem
                                  {
                                      Header = CommandsStrings.EXPORT_MURAL,
                                      IsEnabled = Priteza.Framework.Get.UIManager.ViewMode != ViewModes.ParameterDefinition
                                  };

            var mural2D = new MenuItem {Header = CommandsStrings.GEOMETRY_2D};
            var mural3D = new MenuItem {Header = CommandsStrings.GEOMETRY_3D};

            mural2D.Items.Add(CreateItem(new ActionMuralExportToPdf(true)));
            mural2D.Items.Add(CreateItem(new ActionMuralExportToPdf2(true)));
            mural2D.Items.Add(CreateItem(new ActionMuralExportToJpeg(true)));

            mural3D.Items.Add(CreateItem(new ActionMuralExportToPdf(false)));
            mural3D.Items.Add(CreateItem(new ActionMuralExportToPdf2(false)));
            mural3D.Items.Add(CreateItem(new ActionMuralExportToJpeg(false)));

            exportToPdf.Items.Add(mural2D);
            exportToPdf.Items.Add(mural3D);

            // Appending starts here; everything above only builds objects. An object that is built
            // but never passed to AddItem does not appear.
            AddItem(CreateItem(properties));
            AddItem(CreateItem(paste));
            AddItem(CreateItem(cut));
            AddItem(null);
            AddItem(CreateItem(copy));
            AddItem(null);
            AddItem(CreateItem(group));
            // The test reads the framework's current mural through Get.CurMural, not the m_mural
            // field. Select walls appears only when that mural has no Group.
            if (Get.CurMural.Group == null)
            {
                AddItem(CreateItem(selectWalls));
            }

            AddItem(null);
            AddItem(exportToPdf);
            AddItem(null);
            AddItem(CreateItem(update));
            AddItem(CreateItem(compose));

            // Expand is added only if IsAvailable is true at build time.
            if (expand.IsAvailable())
                AddItem(CreateItem(expand));

            AddItem(null);
            AddItem(CreateItem(scaleMural));
        }

        /// <summary>
        /// Builds a Mirror submenu with X and Y ActionMirror children. Its enabled state is taken
        /// once from a parameterless ActionMirror's CanExecute.
        /// </summary>
        private System.Windows.Controls.MenuItem GetMirrorItem()
        {
            return new System.Windows.Controls.MenuItem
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
