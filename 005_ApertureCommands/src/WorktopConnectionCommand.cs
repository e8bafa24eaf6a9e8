/*
 * Adds worktop connection objects to a list of worktop room objects. For each worktop, the group
 * member found by FindInstallableRoomObject is taken out and removed. If the worktop allows a
 * connection and its parent closes on the left or right side, a connection object is built at the
 * worktop's location and moved into the worktop's group. Finally a sanitary room object of the
 * first such group is selected. Every step lands in one UndoCumulativeCommand.
 */
using Priteza.Framework.Command;
using System.Collections.Generic;
using Priteza.Geom2D;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;

namespace ApertureCommands
{
    public class WorktopConnectionCommand : CabinetPlacementBase
    {
        System.Collections.Generic.List<Priteza.Datamodel.Architect.RoomObject> worktopRoomObjects;
        public WorktopConnectionCommand(string description,
                  System.Collections.Generic.List<Priteza.Datamodel.Architect.RoomObject> worktopRoomObjects) : base(description)
        {
            this.worktopRoomObjects = worktopRoomObjects;
        }
        protected override Priteza.Framework.Command.Command DoCommand()
        {
            if (this.worktopRoomObjects == null)
            {
                // A null list returns DoNothing; an empty list returns an empty cumulative.
                return Priteza.Framework.Command.Command.DoNothing;
            }
            var undoCommand = new UndoCumulativeCommand(this);
            Priteza.Datamodel.Architect.RoomObject selectionTarget = null;
            foreach (var worktopRoomObject in this.worktopRoomObjects)
            {
                // Room objects without IDM worktop data are skipped.
                var worktop = worktopRoomObject.SanitaryObject?.GetIDMObjectData()?.IDMObject as Priteza.Datamodel.Priteza.Datamodel.IDM.IDMWorktopObject;
                if (worktop != null)
                {
                    var installable = FindInstallableRoomObject(worktopRoomObject.Group);
                    if (installable != null)
                    {
                        // The existing object leaves the group before it is removed, so the group
                        // no longer holds it.
                        undoCommand.Insert(new MoveRoomObjectOutOfGroupCommand(installable).InvokeWithUndo(true));
                        undoCommand.Insert(new RemoveRoomObjectCommand(installable).InvokeWithUndo(true));
                    }
                    if (worktop.EnabledWorktopConnection())
                    {
                        if (worktop.Parent.WorktopConnectionType == IDMWorktopConnectionTypes.ConnectorClosingRightSide ||
                            worktop.Parent.WorktopConnectionType == IDMWorktopConnectionTypes.ConnectorClosingLeftSide)
                        {
                            // The original object's carcase height is used when there is one;
                            // otherwise the room object's own height is used.
                            double height = worktop.OriginalIDMObject == null ? worktopRoomObject.Height : worktop.OriginalIDMObject.GetCarcaseHeight();
                            // This sets the worktop's own connector to its current location; the
                            // same connector is then passed to the creation call.
                            worktopRoomObject.Connector.Location = worktopRoomObject.Location;
                            var created = IDMObjectEquipmentCreationCommand.CreateWorktopConnectionObject(worktop.Parent, height, worktopRoomObject.Connector, worktopRoomObject.Connector.Location.Z);
                            // Item2 is inserted exactly as returned, without being invoked here;
                            // Item1 is the new room object, which is moved into the worktop's
                            // group.
                            if (created.Item2 != null)
                            {
                                undoCommand.Insert(created.Item2);
                            }
                            if (created.Item1 != null)
                            {
                                undoCommand.Insert(new MoveRoomObjectToGroupCommand(created.Item1, worktopRoomObject.Group).InvokeWithUndo(true));
                            }
                            // Only the first worktop that reaches this point with a group picks
                            // the object to select.
                            if (selectionTarget == null && worktopRoomObject.Group != null)
                            {
                                selectionTarget = FindSanitaryRoomObject(worktopRoomObject.Group, null);
                            }
                        }
                    }
                }
            }
            if (selectionTarget != null)
            {
                // Selection is the last step, after all objects have been created.
                undoCommand.Insert(new PointerSelectCommand(selectionTarget).InvokeWithUndo(true));
            }
            return undoCommand;
        }
    }
}
