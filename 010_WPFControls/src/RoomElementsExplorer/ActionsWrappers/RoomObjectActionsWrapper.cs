/*
 * Builds the context menu for a single room object. CreateItems first calls SetRemoveActions,
 * which appends properties, paste and two delete actions. It then adds grouping, an optional 3D
 * wall-edit entry, property collections, object-specific copy and paste, update and compose bound
 * to the object, an optional expand, and the editing, remove and sketch-vertex commands. Dispose
 * clears the held room object after the base class has been disposed.
 */
using System.Windows.Controls;
using DralaVan;
using DralaVan.Containers;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Priteza.Datamodel.Architect;
using Priteza.Datamodel.Priteza.Geom3D.Objects3d;
using Priteza.Framework;
using static Priteza.Framework.Get;

namespace WPFControls.RoomElementsExplorer.ActionsWrappers
{
    public class RoomObjectActionsWrapper : Explorers.ActionsWrapper
    {
        /// <summary>
        /// Not readonly, because Dispose sets it to null.
        /// </summary>
        private RoomObject m_roomObject;
         
        public RoomObjectActionsWrapper(RoomObject roomObject)
        {
            m_roomObject = roomObject;
        }

        public override void CreateItems()
        {
            var group = new CommandContainer
                            (CommandsStrings.GROUPING, SkinManager.GetIconById(@"\Menu\Group.ico", 32));
            group.Add(new CommandGroup());
            group.Add(new CommandUnGroup());

            var editWalls3D = new CommandVis3DPropertiesEditWalls();
            var copy = new ActionCopyRoomObject();
            var paste = new ActionPasteRoomObject(m_roomObject);
            var billboard = new ActionBillboard();
            var editWalls = new CommandEditWalls();
            var edit3dParams = new CommandEdit3DParams();
            var remove = new CommandRemove();
            // remove and editActGlobal are initialized right after construction, before any item
            // is created from them.
            remove.Initialize();
            var editActGlobal = new CommandEditActsGlobal();
            editActGlobal.Initialize();
            var editSketchVertex = new CommandEditSketchVertex();
            // Update and compose receive the room object directly, unlike the parameterless forms
            // used by the group and mural wrappers.
            var update = new CommandUpdate(m_roomObject);
            var compose = new CommandCompose(m_roomObject);
            var expand = new CommandExpand();
            // SetRemoveActions must run first so its four entries open the menu. The null that
            // follows separates them from the grouping submenu.
            SetRemoveActions();
            AddItem(null);
            AddItem(CreateItem(group));

            // The test reads the framework's current room object through Get.CurRoomObject, not
            // m_roomObject. The 3D wall-edit entry appears only when that object has no Group.
            if (Get.CurRoomObject.Group == null)
            {
                AddItem(CreateItem(editWalls3D));
            }
            var propertyCollectionManagement = new CommandPropertyCollectionManagement();
            // SaveParameters runs on the command before it is wrapped.
            propertyCollectionManagement.SaveParameters();
            AddItem(CreateItem(propertyCollectionManagement));
            AddItem(CreateItem(copy));
            AddItem(CreateItem(paste));
            AddItem(null);
            AddItem(CreateItem(update));
            AddItem(CreateItem(compose));

            if (expand.IsAvailable())
                AddItem(CreateItem(expand));

            AddItem(null);
            AddItem(CreateItem(billboard));
            AddItem(CreateItem(editWalls));
            AddItem(CreateItem(edit3dParams));
            AddItem(null);
            AddItem(CreateItem(remove));
            AddItem(CreateItem(editActGlobal));
            AddItem(null);
            AddItem(CreateItem(editSketchVertex));
        }

        /// <summary>
        /// Appends clipboard cut, the mirror submenu, clipboard copy and paste, and a separate
        /// mirror action, in that order.
        /// </summary>
        private void SetTopActions()
        {
            var cut = new ActionCutToClipboard();
            var copy = new ActionCopyToClipboard();
            var paste = new ActionPasteFromClipboard();
            var mirrorAction = new ActionMirrorRoomObject();

            AddItem(CreateItem(cut));
            AddItem(GetMirrorItem());
            AddItem(CreateItem(copy));
            AddItem(CreateItem(paste));
            AddItem(CreateItem(mirrorAction));
        }

        /// <summary>
        /// Appends the menu's opening entries, with the properties entry bound to m_roomObject.
        /// </summary>
        private void SetRemoveActions()
        {
            var properties = new RoomElementProperties(m_roomObject);
            var paste = new ActionPaste();
            var remove = new ActionDeleteRemoveGroup();
            var deleteObject = new ActionDeleteRoomObject();

            AddItem(CreateItem(properties));
            AddItem(CreateItem(paste));
            AddItem(CreateItem(remove));
            AddItem(CreateItem(deleteObject));
        }

        /// <summary>
        /// The mirror submenu is enabled only when a current room object exists and it is not a
        /// Billboard. Each child mirrors across one axis, X or Y, through a RotateFlipStep whose
        /// last argument is 0.
        /// </summary>
        private MenuItem GetMirrorItem()
        {
            var selectedRoomObject = Priteza.Framework.Get.CurRoomObject != null && !(Priteza.Framework.Get.CurRoomObject is Billboard);

            return new MenuItem
            {
                Header = CommandsStrings.MIRROR,
                IsEnabled = selectedRoomObject,
                Items =
                {
                    CreateItem(new MirrorRoomObject(new RotateFlipStep(RotateFlipStepType.Mirror,  Priteza.Geom3D.Vector3D.OrtX, 0))),
                    CreateItem(new MirrorRoomObject(new RotateFlipStep(RotateFlipStepType.Mirror,  Priteza.Geom3D.Vector3D.OrtY, 0)))
                }
            };
        }

        /// <summary>
        /// Base Dispose runs first, then the reference to the room object is dropped.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            m_roomObject = null;
        }
    }
}
