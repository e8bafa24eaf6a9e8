/*
 * Refits hole accessories on a list of worktop room objects. For each worktop with a parent, any
 * hole accessory already in its group is taken out and removed. If the parent carries Plinth or
 * Plinthtwo equipment, a new accessory is built at the worktop height, location and angle, then
 * moved into the group. Finally a sanitary room object from the first such group is selected. All
 * steps go into one UndoCumulativeCommand.
 */
using Priteza.Framework.Command;
using System.Collections.Generic;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment;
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
    public class WorktopHoleCommand : CabinetPlacementBase
    {
        System.Collections.Generic.List<Priteza.Datamodel.Architect.RoomObject> worktopRoomObjects;
        public WorktopHoleCommand(string description,
                  System.Collections.Generic.List<Priteza.Datamodel.Architect.RoomObject> worktopRoomObjects) : base(description)
        {
            this.worktopRoomObjects = worktopRoomObjects;
        }
        protected override Priteza.Framework.Command.Command DoCommand()
        {
            if (this.worktopRoomObjects == null)
            {
                return Priteza.Framework.Command.Command.DoNothing;
            }
            var undoCommand = new UndoCumulativeCommand(this);
            Priteza.Datamodel.Architect.RoomObject selectionTarget = null;
            foreach (var worktopRoomObject in this.worktopRoomObjects)
            {
                var worktop = worktopRoomObject.SanitaryObject?.GetIDMObjectData()?.IDMObject as Priteza.Datamodel.Priteza.Datamodel.IDM.IDMWorktopObject;
                // A worktop without a parent is skipped, because the height, equipment and
                // database info all come from the parent.
                if (worktop != null && worktop.Parent != null)
                {
                    var holeAccessory = FindWorktopHoleAccessory(worktopRoomObject.Group);
                    if (holeAccessory != null)
                    {
                        undoCommand.Insert(new MoveRoomObjectOutOfGroupCommand(holeAccessory).InvokeWithUndo(true));
                        undoCommand.Insert(new RemoveRoomObjectCommand(holeAccessory).InvokeWithUndo(true));
                    }
                    // Either equipment type is enough; a parent with neither is left without an
                    // accessory after any removal above.
                    if (worktop.Parent.HasEquipmentsAny(new List<Priteza.Datamodel.Priteza.Datamodel.IDM.Enums.IDMEquipmentTypes> { IDMEquipmentTypes.Plinth, IDMEquipmentTypes.Plinthtwo }))
                    {
                        double height = Priteza.Framework.Sanitary.IDM.IDMCarcaseBasicShape.GetWorktopHeight(worktop);
                        // Location and rotation are both synced onto the worktop's own connector
                        // before it is passed to the creation call.
                        worktopRoomObject.Connector.Location = worktopRoomObject.Location;
                        worktopRoomObject.Connector.RotationZ = worktopRoomObject.Angle;
                        var created = IDMObjectEquipmentCreationCommand.CreateWorktopAccessoryObject(height, worktop.Parent.DatabaseInfo, worktopRoomObject.Connector, worktopRoomObject.Connector.Location.Z);
                        // Item2 is inserted as returned, and Item1 is moved into the worktop's
                        // group.
                        if (created.Item2 != null)
                        {
                            undoCommand.Insert(created.Item2);
                        }
                        if (created.Item1 != null)
                        {
                            undoCommand.Insert(new MoveRoomObjectToGroupCommand(created.Item1, worktopRoomObject.Group).InvokeWithUndo(true));
                        }
                        if (selectionTarget == null && worktopRoomObject.Group != null)
                        {
                            selectionTarget = FindSanitaryRoomObject(worktopRoomObject.Group, null);
                        }
                    }
                }
            }
            if (selectionTarget != null)
            {
                undoCommand.Insert(new PointerSelectCommand(selectionTarget).InvokeWithUndo(true));
            }
            return undoCommand;
        }
        /// <summary>
        /// Returns the first group member whose IDM object IsWorktopHoleAccessory accepts. A null
        /// group, or members without IDM data, give no match; with no match the result is null.
        /// </summary>
        private static Priteza.Datamodel.Architect.RoomObject FindWorktopHoleAccessory(GroupObject group)
        {
            if (group == null)
            {
                return null;
            }
            foreach (var candidate in group.RoomObjects)
            {
                var idmObject = candidate.SanitaryObject?.GetIDMObjectData()?.IDMObject;
                if (idmObject != null && Priteza.Framework.Sanitary.IDM.IDMDefaultEquipmentsManager.Instance.IsWorktopHoleAccessory(idmObject))
                {
                    return candidate;
                }
            }
            return null;
        }
    }
}
