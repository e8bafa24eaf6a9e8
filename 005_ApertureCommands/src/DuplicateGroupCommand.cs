/*
 * Duplicates a group object by deep-cloning it, placing the clone, then dissolving the clone so
 * that its members stand as separate, selected elements in the room. The constructor used picks
 * one of three placement paths. A connector with updateConnector re-applies that connector to the
 * clone in place. With isAutoconnect the clone is inserted through InsertGroupCommand. Otherwise
 * CreateGroupCommand2 places it at the paste location. After placement the room selection is
 * cleared, the clone is ungrouped via UngroupToParentCommand, and the members captured before
 * placement are selected; the command DoCommand returns holds one remove command per member and
 * carries the copy description.
 */
using System.Collections.Generic;
using System.Linq;

namespace ApertureCommands
{
    public class DuplicateGroupCommand : GroupCommandBase
    {
        /// <summary>
        /// Paste position, handed to InsertGroupCommand or used as both points for
        /// CreateGroupCommand2; the second constructor never sets it.
        /// </summary>
        private readonly Priteza.Geom2D.Point2D locationToPaste;
        private readonly Priteza.Datamodel.Architect.GroupObjects.GroupObject groupToClone;
        private readonly bool isAutoconnect;
        /// <summary>
        /// Passed as the connect argument of InsertGroupCommand when autoconnecting without a
        /// connector; the first constructor defaults it to true and the other two leave it false.
        /// </summary>
        private readonly bool mirrorCopy;
        /// <summary>
        /// When true, DoCommand runs no insert command at all and instead reapplies connectorToCopy
        /// to the clone; only the second constructor can set it, and the third always passes false.
        /// </summary>
        private readonly bool updateConnector;
        private readonly Priteza.Datamodel.Architect.Connectors.AbstractConnector connectorToCopy;

        public DuplicateGroupCommand(string title, Priteza.Datamodel.Architect.GroupObjects.GroupObject groupToClone, Priteza.Geom2D.Point2D locationToPaste, bool isAutoconnect, bool mirrorCopy = true) : base(title)
        {
            this.locationToPaste = locationToPaste;
            this.groupToClone = groupToClone;
            this.isAutoconnect = isAutoconnect;
            this.mirrorCopy = mirrorCopy;
        }

        public DuplicateGroupCommand(string title, Priteza.Datamodel.Architect.GroupObjects.GroupObject groupToClone, Priteza.Datamodel.Architect.Connectors.AbstractConnector connectorToCopy, bool updateConnector) : base(title)
        {
            this.groupToClone = groupToClone;
            this.updateConnector = updateConnector;
            this.connectorToCopy = connectorToCopy;
        }

        /// <summary>
        /// Chains to the connector constructor with updateConnector false, so this overload always
        /// goes through an insert path: InsertGroupCommand with the connector when isAutoconnect is
        /// true, otherwise CreateGroupCommand2, which does not receive the connector.
        /// </summary>
        public DuplicateGroupCommand(string title, Priteza.Datamodel.Architect.GroupObjects.GroupObject groupToClone, Priteza.Datamodel.Architect.Connectors.AbstractConnector connectorToCopy, Priteza.Geom2D.Point2D locationToPaste, bool isAutoconnect) : this(title, groupToClone, connectorToCopy, false)
        {
            this.locationToPaste = locationToPaste;
            this.isAutoconnect = isAutoconnect;
        }

        protected override Priteza.Framework.Command.Command DoCommand()
        {
            Priteza.Datamodel.Architect.GroupObjects.GroupObject clonedGroup = (Priteza.Datamodel.Architect.GroupObjects.GroupObject)this.groupToClone.DeepClone();
            // Snapshot of the clone's members taken before placement and ungrouping, used at the
            // end to select them; a member that is not a RoomElement makes Cast throw.
            List<Priteza.Datamodel.Architect.RoomElement> oldChildren = clonedGroup.Children.Cast<Priteza.Datamodel.Architect.RoomElement>().ToList<Priteza.Datamodel.Architect.RoomElement>();
            Priteza.Framework.Command.UndoCumulativeCommand f = new Priteza.Framework.Command.UndoCumulativeCommand(this)
            {
                Description = DralaVan.CommandsStrings.COPY
            };
            if (this.updateConnector)
            {
                // Connector path: the clone takes the connector's properties and the connector
                // itself, then its murals are sized to it and refreshed, with no insertion command
                // run.
                clonedGroup.SetGlobalProperties(this.connectorToCopy);
                clonedGroup.Connector = this.connectorToCopy;
                MuralSizing.ApplyConnector(clonedGroup, clonedGroup.Connector);
                MuralSizing.Refresh(clonedGroup);
            }
            else
            {
                if (this.isAutoconnect)
                {
                    if (this.connectorToCopy != null)
                    {
                        new InsertGroupCommand(clonedGroup, this.connectorToCopy, this.locationToPaste).InvokeWithUndo(true);
                    }
                    else
                    {
                        new InsertGroupCommand(clonedGroup, this.locationToPaste, this.mirrorCopy).InvokeWithUndo(true);
                    }
                }
                else
                {
                    new CreateGroupCommand2(clonedGroup, this.locationToPaste, this.locationToPaste).InvokeWithUndo(true);
                }
            }
            // Existing selection is cleared so that only the duplicated members end up selected
            // after the loops below.
            this.EffectiveRoom.Murals.DeselectAll();
            this.EffectiveRoom.RoomObjects.DeselectAll();
            this.EffectiveRoom.GroupObjects.DeselectAll();
            // Each member gets a matching remove command in f, so running f takes the duplicated
            // pieces out again; members that are neither mural, room object nor group are skipped
            // here and in the selection loop.
            foreach (Priteza.Datamodel.Architect.RoomElement child in clonedGroup.Children)
            {
                Priteza.Datamodel.Architect.Murals.Mural mural = child as Priteza.Datamodel.Architect.Murals.Mural;
                Priteza.Datamodel.Architect.RoomObject roomObject = child as Priteza.Datamodel.Architect.RoomObject;
                Priteza.Datamodel.Architect.GroupObjects.GroupObject groupObject = child as Priteza.Datamodel.Architect.GroupObjects.GroupObject;
                if (mural != null)
                {
                    f.Insert(new RemoveMuralCommand(mural));
                }
                else if (roomObject != null)
                {
                    f.Insert(new RemoveRoomObjectCommand(roomObject));
                }
                else if (groupObject != null)
                {
                    f.Insert(new RemoveGroupCommand(groupObject));
                }
            }
            // Ungrouping runs only after the remove commands have been collected from
            // clonedGroup.Children.
            new UngroupToParentCommand(clonedGroup).InvokeWithUndo(true);
            // Selection walks the earlier snapshot, so it does not depend on what
            // clonedGroup.Children holds once the group has been ungrouped.
            foreach (Priteza.Datamodel.Architect.RoomElement newChild in oldChildren)
            {
                Priteza.Datamodel.Architect.Murals.Mural oldMural = newChild as Priteza.Datamodel.Architect.Murals.Mural;
                if (oldMural != null)
                {
                    this.EffectiveRoom.Murals.Select(oldMural);
                }
                else
                {
                    Priteza.Datamodel.Architect.RoomObject roomObject2 = newChild as Priteza.Datamodel.Architect.RoomObject;
                    if (roomObject2 != null)
                    {
                        this.EffectiveRoom.RoomObjects.Select(roomObject2);
                    }
                    else
                    {
                        Priteza.Datamodel.Architect.GroupObjects.GroupObject groupObject2 = newChild as Priteza.Datamodel.Architect.GroupObjects.GroupObject;
                        if (groupObject2 != null)
                        {
                            this.EffectiveRoom.GroupObjects.Select(groupObject2);
                        }
                    }
                }
            }
            return f;
        }
    }
}
