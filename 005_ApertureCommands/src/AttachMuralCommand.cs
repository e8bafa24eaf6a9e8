/*
 * Replays a saved snapshot to put a mural back into the current room, together with the group
 * chain it sat in. The constructor records the mural's group, that group's parent and the
 * connector of each when the command is built. DoCommand restores from that snapshot, so later
 * edits to the mural do not change what it puts back. It adds the mural to Get.CurRoom, then a
 * missing parent group, then the mural's own group, and finally reparents the mural and announces
 * it as created.
 */
using Priteza.Framework.Command;
using Priteza.Framework;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
    internal class AttachMuralCommand : Priteza.Framework.Command.UndoCommand
    {
        readonly Priteza.Datamodel.Architect.Murals.Mural mural;
        readonly GroupObject group;
        readonly AbstractChild groupParent;
        /// <summary>
        /// Set only when the group's parent is a GroupObject; otherwise it stays null and no parent
        /// group is restored.
        /// </summary>
        readonly AbstractConnector groupParentConnector;
        readonly AbstractConnector muralConnector;
        readonly bool makeCurrent;
        readonly AbstractConnector groupConnector;


        public AttachMuralCommand(Priteza.Framework.Command.Command parent, Priteza.Datamodel.Architect.Murals.Mural item, bool select)
            : base(parent)
        {
            mural = item;
            group = item.Group;
            groupParent = (item.Group as AbstractChild)?.Parent;
            if (groupParent is GroupObject go)
                groupParentConnector = go.Connector;
            groupConnector = item.Group?.Connector;
            muralConnector = item.Connector;
            makeCurrent = select;
        }


        protected override Command DoCommand()
        {


            Room curRoom = Get.CurRoom;
            GroupObject parentGroupObject = groupParent as GroupObject;

            curRoom.Murals.Add(mural);
            mural.Connector = muralConnector;

            // The parent group is added back only when the room lacks it, and its saved connector
            // is set before SetupLocation(true) runs.
            if (parentGroupObject != null && !curRoom.Contains(parentGroupObject))
            {
                parentGroupObject.Connector = groupParentConnector;
                curRoom.GroupObjects.Add(parentGroupObject);
                parentGroupObject.SetupLocation(true);
            }


   

            if (group != null)
            {
                if (groupConnector != null)
                    group.Connector = groupConnector;
                // A group already in the room keeps its present parent; only a group that is added
                // back is hooked under the captured parent.
                if (!curRoom.GroupObjects.Contains(group))
                {
                    curRoom.GroupObjects.Add(group);
                    group.SetParent(groupParent);
                }
                mural.SetParent(group);
            }

            if (makeCurrent && mural is Priteza.Datamodel.Architect.Murals.Mural murral)
                curRoom.CurrentMural = murral;

            ChangeManager.Invalidate(mural, ChangeAspect.MURAL_Created);
            return base.DoCommand();
        }
    }
}
