/*
 * Builds the context menu for a multiple selection of room elements in the explorer. CreateItems
 * adds a generic properties entry, a multi-paste, a grouping submenu, property-collection
 * management, update and compose, and an optional expand, and it ends with remove. The billboard
 * entry is added only when every selected element is a RoomObject.
 */
using System.Collections.Generic;
using System.Linq;
using DralaVan;
using DralaVan.Containers;
using Priteza.Datamodel.Architect;
using static Priteza.Framework.Get;

namespace WPFControls.RoomElementsExplorer.ActionsWrappers
{
    internal class MultiselectedElementsActionsWrapper : Explorers.ActionsWrapper
    {
        /// <summary>
        /// The selection list as handed in. Only the RoomObject test in CreateItems reads it.
        /// </summary>
        List<RoomElement> m_selectedElements;

        public MultiselectedElementsActionsWrapper(List<RoomElement> selectedElements)
        {
            m_selectedElements = selectedElements;
        }

        public override void CreateItems()
        {
            var paste = new ActionPasteMultiple();
            var update = new CommandUpdate();
            var compose = new CommandCompose();
            var expand = new CommandExpand();

            // All() on an empty list returns true, so an empty but non-null selection still counts
            // as all room objects. A null list gives false.
            var isRoomObject = (m_selectedElements != null) && m_selectedElements.All(element => element is RoomObject);

            // The properties entry is built without an element, unlike the single-element
            // wrappers.
            AddItem(CreateItem(new RoomElementProperties()));
            AddItem(CreateItem(paste));
            AddItem(null);

            // One container entry, shown with the group icon at size 32, holds both the group and
            // ungroup commands.
            var group = new CommandContainer(CommandsStrings.GROUPING,
                                             SkinManager.GetIconById(@"\Menu\Group.ico", 32));
            group.Add(new CommandGroup());
            group.Add(new CommandUnGroup());

            AddItem(CreateItem(group));

            var propertyCollectionManagement = new CommandPropertyCollectionManagement();
            propertyCollectionManagement.SaveParameters();
            AddItem(CreateItem(propertyCollectionManagement));

            AddItem(null);
            AddItem(CreateItem(update));
            AddItem(CreateItem(compose));

            if (expand.IsAvailable())
                AddItem(CreateItem(expand));

            AddItem(null);

            // When the billboard entry is added it brings its own trailing null. Remove is
            // therefore preceded by a null entry whether or not the billboard appears.
            if (isRoomObject)
            {
                AddItem(CreateItem(new ActionBillboard()));
                AddItem(null);
            }

            var remove = new CommandRemove();
            // remove is initialized before it is wrapped.
            remove.Initialize();
            AddItem(CreateItem(remove));
        }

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
