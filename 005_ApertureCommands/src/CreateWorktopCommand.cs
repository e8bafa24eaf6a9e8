/*
 * Replaces a worktop room object with a newly built worktop on the same parent IDM object. The old
 * room object leaves its group and is removed. A new IDMWorktopObject is built with the same
 * worktop type and sink object. It keeps the original object only when the carcase shapes are
 * compatible. It is placed at the old global location and rotation, optionally shifted by the
 * anchor point, then added with a copy of the old connector and returned to the old group. All
 * steps sit in one UndoCumulativeCommand.
 */
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment;
using Priteza.Framework.Command;
using System;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Framework.Sanitary.IDM;

namespace ApertureCommands
{
    public class CreateWorktopCommand : CabinetPlacementBase
    {
        Priteza.Datamodel.Architect.RoomObject worktopRoomObject;
        /// <summary>
        /// NaN means no anchor; the new worktop then stays exactly at the old global location.
        /// </summary>
        private Priteza.Geom2D.Point2D anchorPoint = Priteza.Geom2D.Point2D.NaN;
        public CreateWorktopCommand(Priteza.Datamodel.Architect.RoomObject worktopRoomObject,
                  Priteza.Geom2D.Point2D anchorPoint) : base("RcCreate Worktop")
        {
            this.worktopRoomObject = worktopRoomObject;
            this.anchorPoint = anchorPoint;
        }
        protected override Priteza.Framework.Command.Command DoCommand()
        {
            // A missing room object or connector stops the command before anything is changed.
            if (this.worktopRoomObject == null || this.worktopRoomObject.Connector == null)
            {
                return Priteza.Framework.Command.Command.DoNothing;
            }
            var objectData = this.worktopRoomObject?.SanitaryObject as Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM.IDMObjectData;
            if (objectData == null)
            {
                return Priteza.Framework.Command.Command.DoNothing;
            }
            var worktop = objectData.IDMObject as Priteza.Datamodel.Priteza.Datamodel.IDM.IDMWorktopObject;
            if (worktop == null)
            {
                return Priteza.Framework.Command.Command.DoNothing;
            }
            var undoCommand = new UndoCumulativeCommand(this);
            // Copied while the old object still exists; the copy connects the replacement in
            // AddRoomObjectCommand below.
            var connector = this.worktopRoomObject.Connector.Copy();
            var parent = worktop.Parent;
            var group = this.worktopRoomObject.Group;
            // A grouped worktop is taken out of its group before it is removed.
            if (group != null)
            {
                undoCommand.Insert(new MoveRoomObjectOutOfGroupCommand(this.worktopRoomObject).InvokeWithUndo(true));
            }
            undoCommand.Insert(new RemoveRoomObjectCommand(this.worktopRoomObject).InvokeWithUndo(true));
            // Without a parent only the removal runs, so the worktop disappears and no replacement
            // is built.
            if (parent != null)
            {
                Priteza.Datamodel.Priteza.Datamodel.IDM.IDMObject original = null;
                // The original object is carried over only when IsApplicableWorktop accepts the
                // worktop and parent carcase shapes; otherwise null is passed.
                if (IDMCarcaseBasicShape.IsApplicableWorktop(worktop.CarcaseShapeNumber, parent.CarcaseShapeNumber))
                {
                    original = worktop.OriginalIDMObject;
                }
                var newWorktop = new Priteza.Datamodel.Priteza.Datamodel.IDM.IDMWorktopObject(parent, original, null, worktop.WorktopType);
                newWorktop.SinkObject = worktop.SinkObject;
                var newRoomObject = new Priteza.Datamodel.Architect.RoomObject(
                    new Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM.IDMObjectData(newWorktop),
                    true
                );
                newRoomObject.RefreshOrederNumber();
                newRoomObject.GlobalConnector.Location = this.worktopRoomObject.GlobalConnector.Location;
                newRoomObject.GlobalConnector.RotationZ = this.worktopRoomObject.GlobalConnector.RotationZ;
                if (this.anchorPoint != Priteza.Geom2D.Point2D.NaN)
                {
                    var worktopConnector = Priteza.Framework.Sanitary.IDM.IDMGeometryBuilder.Instance.GetWorktopConnector(newWorktop);
                    var connectorPoint = worktopConnector.Location.ToPointXY();
                    // Offset runs from the anchor to the new worktop's connector point. It is
                    // rotated by the global rotation minus the connector rotation, converted from
                    // degrees to radians. For example, a global rotation of 90 and a connector
                    // rotation of 0 turn an offset (10, 0) into (0, 10), which is added to the
                    // location with Z 0.
                    var offset = new Priteza.Geom2D.Vector2D(this.anchorPoint, connectorPoint);
                    var rotation = Priteza.Geom2D.Shapes.AffineTransform.GetRotateInstance((newRoomObject.GlobalConnector.RotationZ - worktopConnector.RotationZ) * Math.PI / 180d);
                    var rotatedOffset = rotation.Transform(offset);
                    newRoomObject.GlobalConnector.Location += new Vector3D(rotatedOffset, 0);
                }
                // The connection type is copied from the parent so the new worktop matches it.
                newWorktop.WorktopConnectionType = newWorktop.Parent.WorktopConnectionType;
                // Unlike the other steps, this one is added without being invoked first.
                undoCommand.Add(
                    new RemoveIdmChildCommand(
                        parent,
                        newWorktop
                    )
                );
                undoCommand.Insert(new AddRoomObjectCommand(newRoomObject, connector).InvokeWithUndo(true));
                if (group != null)
                {
                    // The replacement rejoins the group the old worktop was taken out of.
                    undoCommand.Insert(new MoveRoomObjectToGroupCommand(newRoomObject, group).InvokeWithUndo(true));
                }
            }
            return undoCommand;
        }
    }
}
