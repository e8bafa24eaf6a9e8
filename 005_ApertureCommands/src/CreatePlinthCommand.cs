/*
 * Rebuilds the equipment of the IDM object behind one room object, and returns every step in a
 * single undoable command. A worktop object first gets its proxy original replaced from a worktop
 * selection. A corner object first runs this same command on its first matching right and left
 * neighbours. Then, if RequiresPlinth accepts the object, the matching equipment and accessory
 * members of its group are taken out and deleted. Equipment is then regenerated from the collected
 * proxies. Each sub-command is run at once through InvokeWithUndo(true) and inserted into the one
 * UndoCumulativeCommand, so undoing it reverts the whole chain.
 */
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment;
using Priteza.Framework.Command;
using System.Collections.Generic;
using System.Linq;
using Priteza.Framework;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using System;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;

namespace ApertureCommands
{
    /// <summary>
    /// The constructor stores the target room object and any extra proxies; DoCommand does all the
    /// work when the command is run.
    /// </summary>
    public class CreatePlinthCommand : CabinetPlacementBase
    {
        Priteza.Datamodel.Architect.RoomObject roomObject;
        /// <summary>
        /// May be null. Proxies in it are appended to those gathered from the group, skipping
        /// entries the list already contains.
        /// </summary>
        System.Collections.Generic.List<IDMEquipmentProxy> equipmentProxies;
        public CreatePlinthCommand(
            Priteza.Datamodel.Architect.RoomObject roomObject,
            System.Collections.Generic.List<IDMEquipmentProxy> equipmentProxies = null)
            : base("Create Plinth")
        {
            this.roomObject = roomObject;
            this.equipmentProxies = equipmentProxies;
        }
        protected override Priteza.Framework.Command.Command DoCommand()
        {
            // The null-conditional makes a null room object end in DoNothing too, which keeps the
            // recursive neighbour calls below harmless when GetRoomObjectByIdmObject finds no room
            // object.
            var objectData = this.roomObject?.SanitaryObject as Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM.IDMObjectData;
            if (objectData == null)
            {
                return Priteza.Framework.Command.Command.DoNothing;
            }
            var idmObject = objectData.IDMObject;
            System.Collections.Generic.List<Priteza.Datamodel.Architect.RoomObject> groupRoomObjects;
            System.Collections.Generic.List<Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment.IDMEquipmentProxy> proxies;
            // Every step below runs immediately and is inserted here, so one undo reverts all of
            // them together.
            var undoCommand = new UndoCumulativeCommand(this);
            Priteza.Datamodel.Priteza.Datamodel.IDM.IDMWorktopObject worktop = null;
            if (idmObject.BaseType == Priteza.Datamodel.Priteza.Datamodel.IDM.Enums.IDMTypeKeys.bech)
            {
                worktop = idmObject as IDMWorktopObject;
                if (worktop != null)
                {
                    // SelectWorktop returns a tuple whose Item1 becomes the new proxy original of
                    // this room object.
                    var selection = SanitaryPlacement.SelectWorktop(objectData, worktop.WorktopType, this.equipmentProxies);
                    undoCommand.Insert(new SetProxyOriginalCommand(
                        this.roomObject, // (Priteza.Datamodel.Architect.RoomObject object)
                        selection.Item1, // Priteza.Datamodel.Priteza.Datamodel.IDM.IDMObject
                        false
                    ).InvokeWithUndo(true));
                }
                else if (Priteza.Datamodel.Priteza.Datamodel.IDM.IDMWorktopObject.IsWorktopConnection(idmObject))
                {
                    // A bech-typed object that is not an IDMWorktopObject but counts as a worktop
                    // connection is left untouched.
                    return Priteza.Framework.Command.Command.DoNothing;
                }
            }
            if (idmObject.BaseType == Priteza.Datamodel.Priteza.Datamodel.IDM.Enums.IDMTypeKeys.hc_corner)
            {
                // Only the first right-side neighbour that is a bottom cupboard or built-in box is
                // rebuilt. It runs without extra proxies, and, being a cupboard or box, it cannot
                // recurse back into this corner branch.
                var rightObject = idmObject?.Parent?.ConnectedToRightSideObjects?.FirstOrDefault(o => o.BaseType == Priteza.Datamodel.Priteza.Datamodel.IDM.Enums.IDMTypeKeys.unt_bottom_cupboard || o.BaseType == Priteza.Datamodel.Priteza.Datamodel.IDM.Enums.IDMTypeKeys.hc_built_in_box);
                if (rightObject != null)
                {
                    var rightRoomObject = Priteza.Framework.Sanitary.IDM.Helpers.IDMUtils.GetRoomObjectByIdmObject(rightObject);
                    undoCommand.Insert(new CreatePlinthCommand(rightRoomObject).InvokeWithUndo(true));
                }
                var leftObject = idmObject?.Parent?.ConnectedToLeftSideObjects?.FirstOrDefault(o => o.BaseType == Priteza.Datamodel.Priteza.Datamodel.IDM.Enums.IDMTypeKeys.unt_bottom_cupboard || o.BaseType == Priteza.Datamodel.Priteza.Datamodel.IDM.Enums.IDMTypeKeys.hc_built_in_box);
                if (leftObject != null)
                {
                    var leftRoomObject = Priteza.Framework.Sanitary.IDM.Helpers.IDMUtils.GetRoomObjectByIdmObject(leftObject);
                    undoCommand.Insert(new CreatePlinthCommand(leftRoomObject).InvokeWithUndo(true));
                }
            }
            // Neighbour rebuilds above are already executed and held in undoCommand, so that
            // cumulative is returned to keep them part of this command's undo.
            if (!this.RequiresPlinth(idmObject))
            {
                return undoCommand.Commands.Count > 0 ? undoCommand : Priteza.Framework.Command.Command.DoNothing;
            }
            groupRoomObjects = new System.Collections.Generic.List<Priteza.Datamodel.Architect.RoomObject>();
            proxies = new System.Collections.Generic.List<Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment.IDMEquipmentProxy>();
            if (roomObject.Group != null)
            {
                foreach (var obj in roomObject.Group.RoomObjects)
                {
                    // The target itself and members without a sanitary object are skipped.
                    if (obj != roomObject && obj != null && obj.SanitaryObject != null)
                    {
                        var data = obj.SanitaryObject as Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM.IDMObjectData;
                        if (data == null)
                        {
                            // One group member whose sanitary object is not IDM data stops the
                            // command here with DoNothing.
                            return Priteza.Framework.Command.Command.DoNothing;
                        }
                        var proxy = data.IDMObject as Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment.IDMEquipmentProxy;
                        if (proxy != null)
                        {
                            // For a worktop target only hole-accessory proxies are collected; for
                            // any other target every proxy member is collected.
                            if (idmObject.BaseType != Priteza.Datamodel.Priteza.Datamodel.IDM.Enums.IDMTypeKeys.bech || proxy.BaseType == Priteza.Datamodel.Priteza.Datamodel.IDM.Enums.IDMTypeKeys.worktop_hole_accessory)
                            {
                                // Socket-connected members go to the front of the list, so they
                                // are moved out and removed before the others.
                                if (obj.Connector is Priteza.Datamodel.Architect.Connectors.SocketConnector)
                                {
                                    groupRoomObjects.Insert(0, obj);
                                }
                                else
                                {
                                    groupRoomObjects.Add(obj);
                                }
                                proxies.Add(proxy);
                            }
                        }
                        else if (worktop == null)
                        {
                            // When the target is not a worktop, worktop and hole-accessory members
                            // are queued for removal, but nothing is added to the proxy list for
                            // them.
                            if (data.IDMObject.BaseType == Priteza.Datamodel.Priteza.Datamodel.IDM.Enums.IDMTypeKeys.bech || Priteza.Framework.Sanitary.IDM.IDMDefaultEquipmentsManager.Instance.IsWorktopHoleAccessory(data.IDMObject))
                            {
                                groupRoomObjects.Add(obj);
                            }
                        }
                    }
                }
                if (this.equipmentProxies != null)
                {
                    foreach (var extraProxy in this.equipmentProxies)
                    {
                        if (!proxies.Contains(extraProxy))
                        {
                            proxies.Add(extraProxy);
                        }
                    }
                }
                foreach (var obj in groupRoomObjects)
                {
                    // Each member leaves the group before it is deleted, so the removal runs on an
                    // ungrouped object.
                    undoCommand.Insert(new MoveRoomObjectOutOfGroupCommand(obj).InvokeWithUndo(true));
                    undoCommand.Insert(new RemoveRoomObjectCommand(obj).InvokeWithUndo(true));
                }
                var equipmentCommand = default(Priteza.Framework.Command.Command);
                if (worktop != null)
                {
                    equipmentCommand = new GenerateRecessElementsCommand(this.roomObject, proxies).InvokeWithUndo(true);
                }
                else
                {
                    // The loop runs backwards because RemoveAt shifts later items down. For
                    // Children [A, P1, P2], i=2 removes P2, then i=1 removes P1, and A stays.
                    for (var i = idmObject.Children.Count - 1; i >= 0; i--)
                    {
                        if (idmObject.Children[i] is Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment.IDMEquipmentProxy)
                        {
                            idmObject.Children.RemoveAt(i);
                        }
                    }
                    // Proxy children were stripped just above, so only the proxies collected here
                    // end up on the object.
                    equipmentCommand = new IDMObjectEquipmentCreationCommand(this.roomObject, proxies).InvokeWithUndo(true);
                }
                // A DoNothing or null result is not inserted, so the cumulative holds only real
                // steps.
                if (equipmentCommand != null && equipmentCommand != Priteza.Framework.Command.Command.DoNothing)
                {
                    undoCommand.Insert(equipmentCommand);
                }
            }
            else
            {
                // Without a group the proxy list is still empty at this point, and
                // equipmentProxies is not read on this path.
                var equipmentCommand = new IDMObjectEquipmentCreationCommand(this.roomObject, proxies).InvokeWithUndo(true);
                if (equipmentCommand != null && equipmentCommand != Priteza.Framework.Command.Command.DoNothing)
                {
                    undoCommand.Insert(equipmentCommand);
                }
            }
            return undoCommand;
        }
        /// <summary>
        /// Returns true for bottom cupboards, bottom ovens, drawer units, dishwasher units and bech
        /// objects. A built-in box counts only if it has at least one equipment type or its "h"
        /// shape parameter exceeds BaseCabinetWorktopMaxHeight. Every other type returns false.
        /// </summary>
        bool RequiresPlinth(Priteza.Datamodel.Priteza.Datamodel.IDM.IDMObject idmObject)
        {
            if (idmObject.BaseType == Priteza.Datamodel.Priteza.Datamodel.IDM.Enums.IDMTypeKeys.unt_bottom_cupboard)
            {
                return true;
            }
            if (idmObject.BaseType == Priteza.Datamodel.Priteza.Datamodel.IDM.Enums.IDMTypeKeys.unt_bottom_oven)
            {
                return true;
            }
            if (idmObject.BaseType == Priteza.Datamodel.Priteza.Datamodel.IDM.Enums.IDMTypeKeys.unt_drawers)
            {
                return true;
            }
            if (idmObject.BaseType == Priteza.Datamodel.Priteza.Datamodel.IDM.Enums.IDMTypeKeys.dish_wash_unit)
            {
                return true;
            }
            if (idmObject.BaseType == Priteza.Datamodel.Priteza.Datamodel.IDM.Enums.IDMTypeKeys.hc_built_in_box)
            {
                if (idmObject.EquipmentTypes.Count > 0)
                {
                    return true;
                }
                // ContainsKey guards the indexer, so a profile without "h" falls through to false
                // instead of throwing.
                if (idmObject.BasicProfile != null && idmObject.BasicProfile.ShapeParameters.ContainsKey("h"))
                {
                    if (idmObject.BasicProfile.ShapeParameters["h"].Value > Priteza.Framework.Sanitary.IDM.IDMCarcaseBasicShape.BaseCabinetWorktopMaxHeight)
                    {
                        return true;
                    }
                }
            }
            if (idmObject.BaseType == Priteza.Datamodel.Priteza.Datamodel.IDM.Enums.IDMTypeKeys.bech)
            {
                return true;
            }
            return false;
        }
    }
}
