/*
 * Switches the worktop connection type of a parent IDM object and rebuilds the worktops around it,
 * gathering every step in an UndoCumulativeCommand. The target is either the parent of a selected
 * worktop or an object with side filler equipment. Its worktop children and their XY positions are
 * captured first. Then ConnectionTypeSetter changes the type, and a CreateWorktopCommand is
 * inserted for each captured worktop that has a matching room object. Finally the accommodation
 * worktop's connection is recreated.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Framework.Command;
using Priteza.Framework.DB.IDM;
using Priteza.Geom2D;

namespace ApertureCommands
{
    public class WorktopConnectionCommand2 : CabinetPlacementBase
    {
        /// <summary>
        /// Swaps the stored connection type in and returns a setter holding the old one, with no
        /// check for an unchanged value.
        /// </summary>
        private class ConnectionTypeSetter : CabinetPlacementBase
        {
            private readonly IDMObject targetObject;

            private readonly IDMWorktopConnectionTypes connectionType;

            public ConnectionTypeSetter(string description, IDMObject targetObject, IDMWorktopConnectionTypes connectionType)
                : base(description)
            {
                this.targetObject = targetObject;
                this.connectionType = connectionType;
            }

            protected override Command DoCommand()
            {
                IDMWorktopConnectionTypes worktopConnectionType = this.targetObject.WorktopConnectionType;
                this.targetObject.WorktopConnectionType = this.connectionType;
                return new ConnectionTypeSetter(((Command)this).Description, this.targetObject, worktopConnectionType);
            }
        }

        private readonly RoomObject roomObject;

        private readonly IDMWorktopConnectionTypes connectionType;

        public WorktopConnectionCommand2(string description, RoomObject roomObject, IDMWorktopConnectionTypes connectionType)
            : base(description)
        {
            // Both checks run at construction, which lets DoCommand dereference the chain without
            // null tests.
            if (roomObject == null)
            {
                throw new ArgumentNullException("roomObject");
            }
            if (roomObject.SanitaryObject?.GetIDMObjectData()?.IDMObject == null)
            {
                throw new ArgumentException("roomObject");
            }
            this.roomObject = roomObject;
            this.connectionType = connectionType;
        }

        protected override Command DoCommand()
        {
            // The cast to RoomElement gives the group used to match IDM worktops back to room
            // objects.
            GroupObject group = ((RoomElement)this.roomObject).Group;
            IDMObject iDMObject = this.roomObject.SanitaryObject.GetIDMObjectData().IDMObject;
            IDMObject iDMObject2 = null;
            // A worktop leads to its parent. A non-worktop qualifies only when
            // HasSideFillerEquipment is true; otherwise nothing happens.
            if (iDMObject is IDMWorktopObject)
            {
                iDMObject2 = iDMObject.Parent;
            }
            else if (CabinetPlacementBase.HasSideFillerEquipment(iDMObject))
            {
                iDMObject2 = iDMObject;
            }
            if (iDMObject2 == null)
            {
                return Command.DoNothing;
            }
            if (iDMObject2.WorktopConnectionType == this.connectionType)
            {
                return Command.DoNothing;
            }
            // Positions are read before the type change, so each CreateWorktopCommand gets the
            // location the worktop had beforehand.
            List<(IDMWorktopObject, Point2D)> list = new List<(IDMWorktopObject, Point2D)>();
            foreach (IDMObject child in iDMObject2.Children)
            {
                if (child.BaseType == IDMTypeKeys.Worktop && child is IDMWorktopObject iDMWorktopObject)
                {
                    list.Add((iDMWorktopObject, iDMWorktopObject.Location.ToPointXY()));
                }
            }
            UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand(this);
            // The setter runs immediately through InvokeWithUndo, and its result joins the
            // cumulative command.
            undoCumulativeCommand.Add(new ConnectionTypeSetter("!", iDMObject2, this.connectionType).InvokeWithUndo(true));
            foreach ((IDMWorktopObject, Point2D) current in list)
            {
                RoomObject matchingRoomObject = CabinetPlacementBase.FindMatchingRoomObject(group, current.Item1);
                // Worktops with no matching room object in the group are skipped.
                if (matchingRoomObject != null)
                {
                    Point2D item = current.Item2;
                    undoCumulativeCommand.Insert(new CreateWorktopCommand(matchingRoomObject, item).InvokeWithUndo(true));
                }
            }
            // The ST0Accommodation worktop of the target is looked up separately so that its
            // connection can be recreated.
            RoomObject roomObject2 = CabinetPlacementBase.FindMatchingRoomObject(group, IDMDatabaseBuilder.GetWorktop(iDMObject2, IDMWorktopObject.WorktopTypes.ST0Accommodation));
            if (roomObject2 != null)
            {
                undoCumulativeCommand.Insert(new WorktopConnectionCommand("Recreate Worktop Connection", new List<RoomObject> { roomObject2 }).InvokeWithUndo(true));
                // Selecting that room object is added only when the command started from a
                // worktop.
                if (iDMObject is IDMWorktopObject)
                {
                    undoCumulativeCommand.Insert(new PointerSelectCommand(roomObject2).InvokeWithUndo(true));
                }
            }
            return undoCumulativeCommand;
        }
    }
}
