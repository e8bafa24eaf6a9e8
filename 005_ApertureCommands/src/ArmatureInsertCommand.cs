/*
 * Places fittings from an armature set, such as flush plates, taps, basin and bath mixers and
 * drains, onto the sanitary objects of the current room. ExecuteOnRoom makes three passes in a
 * fixed order: object combinations, then the direct children of other groups, then objects in no
 * group. Each pass attaches a template copy to a compatible socket of the parent when there is
 * one, and otherwise positions it from the parent's geometry in PlaceableObject or the drain
 * routine. Fittings already there are taken off by GetExistingObjects and kept with their old
 * connectors in a SaniObjectRecord, and the records become the returned DetachSaniObjectsCommand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Sanitary.Sets;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.Document.Selectors;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Sanitary;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace ApertureCommands
{
    /// <summary>
    /// Room-level command that overrides ExecuteOnRoom. Placement state is carried through the
    /// private methods by the shared placedObjects list, plus the static actualSet, which persists
    /// between runs.
    /// </summary>
    public class ArmatureInsertCommand : RoomLayoutCommandBase
    {
        /// <summary>
        /// Template source given at construction. When it is null or empty, ExecuteOnRoom returns
        /// before touching the room, and GetPlaceableObjects and GetExistingObjects return null.
        /// </summary>
        private readonly ArmatureSet set;
        /// <summary>
        /// Static, so it is shared by every instance. It is written only after a run that placed
        /// something, so during a run GetExistingObjects compares room objects against the set that
        /// was current at the last successful run, not against this.set.
        /// </summary>
        private static ArmatureSet actualSet;

        public ArmatureInsertCommand(string name, ArmatureSet set)
            : base(name)
        {
            this.set = set;
        }

        /// <summary>
        /// Pass order matters. Combinations go first, then group children (Place2), then the
        /// ungrouped pass (Place), which skips grouped objects and objects whose parent element is
        /// grouped, so the second and third passes never visit the same parent. When all passes
        /// record nothing, the room is left as it was and DoNothing is returned.
        /// </summary>
        public override Command ExecuteOnRoom(Room curRoom)
        {
            if (set == null)
                return Command.DoNothing;
            if (set.IsEmpty)
                return Command.DoNothing;
            var placedObjects = new List<SaniObjectRecord>();
            PlaceCombinations(placedObjects);
            Place2(curRoom, placedObjects);
            Place(curRoom, placedObjects);
            if (placedObjects.Count == 0)
                return Command.DoNothing;
            // Remembered only when something was placed. The next run uses it to recognise
            // fittings that came from this set, so it can replace them.
            actualSet = ObjectSetSelector.Instance.CurrentArmatureSet;
            // Change propagation and the view-point refresh run once, after all three passes, not
            // per placed object.
            ChangeManager.PerformUpdate();
            Get.DocumentManager.PerformUpdateViewPointsEvent();
            return new DetachSaniObjectsCommand(this, placedObjects);
        }

        /// <summary>
        /// For each ObjectCombination in EffectiveRoom, gets templates for the combination's
        /// SaniType, with its first main object as reference. Each template is tried on the sockets
        /// of the combination's mural object. Combinations without mural sockets, templates with no
        /// pin, and templates that end up on no socket all go to PlaceOther instead.
        /// </summary>
        private void PlaceCombinations(List<SaniObjectRecord> placedObjects)
        {
            foreach (GroupObject group in EffectiveRoom.GroupObjects)
            {
                if (!(group is ObjectCombination combi))
                {
                    continue;
                }
                // Null when the combination has no mural object. That case, like an empty socket
                // collection, sends every template to PlaceOther.
                SocketCollection combiMuralSockets = combi.MuralObject?.Sockets;
                // The first main object is the reference for picking templates and for the
                // floor-height test below. It is null when the combination has no main objects.
                RoomObject parent = combi.MainObjects.Count > 0 ? combi.MainObjects[0] : null;
                var newObjects = GetPlaceableObjects(combi.SaniType, parent);
                if (newObjects == null || newObjects.Count == 0)
                {
                    continue;
                }
                foreach (var newObject in newObjects)
                {
                    // Templates can have no pin until their connections are loaded, so
                    // LoadConnections is tried once before the pin counts as missing.
                    Pin newObjectPin = newObject.Pin;
                    if (newObjectPin == null)
                    {
                        newObject.LoadConnections();
                        newObjectPin = newObject.Pin;
                    }

                    // A floor-mounted template that is taller than the reference object is not
                    // socket-mounted. Clearing its pin sends it to the geometric PlaceOther path.
                    if (newObject.SanitaryObject.GetObjectType().MountingType == MountingTypes.Floor && newObject.Height > parent.Height)
                    {
                        newObjectPin = null;
                    }

                    if (combiMuralSockets == null || combiMuralSockets.Count == 0 || newObjectPin == null)
                    {
                        PlaceOther(placedObjects, newObject, combi);
                        continue;
                    }

                    // Side effect: matching fittings are removed from the room and from
                    // combi.RoomObjects, and their connectors are cleared, before it is known
                    // whether any socket fits. The !placed branch below puts them back.
                    var connectorElements = GetExistingObjects(combi.RoomObjects, combi.SaniType);
                    bool placed = false;
                    // Every compatible socket gets its own deep clone, so a mural with two
                    // compatible sockets receives two copies. All copies are recorded against the
                    // same connectorElements dictionary.
                    foreach (var socket in combiMuralSockets)
                    {
                        if (ConnectorUtil.IsCompatible(socket, newObjectPin))
                        {
                            if (newObject.DeepClone() is RoomObject newObjectInRoom)
                            {
                                SocketConnector socketConnector = new SocketConnector(socket);
                                newObjectInRoom.Connector = socketConnector;

                                // The negated pin offset, so the clone's pin lands on the socket
                                // origin. For example, a pin at (30, 0, 50) gives a location of
                                // (-30, 0, -50).
                                var position = new Point3D(-newObjectPin.Location.X, -newObjectPin.Location.Y, -newObjectPin.Location.Z);

                                // The clone's local X axis is mapped through the connector matrix,
                                // and its angle to the global connector's X axis becomes the Z
                                // rotation. The radians are converted to degrees below, so π/2
                                // becomes 90.
                                var newConnectorDirectionVector = newObjectInRoom.LocalConnectorMatrix.Transform(Vector3D.OrtX);
                                double newRotationZInRadians = newObjectInRoom.GlobalConnector.OrtX.GetAngle(newConnectorDirectionVector);

                                newObjectInRoom.GlobalConnector.Location = newObjectInRoom.LocalConnectorMatrix.Transform(position);
                                newObjectInRoom.GlobalConnector.RotationZ = newRotationZInRadians * 180 / Math.PI;
                                EffectiveRoom.RoomObjects.Add(newObjectInRoom);

                                newObjectInRoom.Connector.Location = position;
                                newObjectInRoom.SetGlobalProperties(socketConnector);

                                // When nothing attached to the combination was removed, fittings
                                // near the mural object are searched for and removed instead. This
                                // is skipped when the first hit is the clone itself.
                                if (connectorElements.Count == 0)
                                {
                                    var mainsObjects = GetMainElements(combi.MuralObject, newObject);
                                    if (mainsObjects != null && mainsObjects.Count > 0 && mainsObjects[0] != newObjectInRoom)
                                    {
                                        connectorElements = GetExistingObjects(mainsObjects, combi.SaniType);
                                    }
                                }

                                // The clone is registered and invalidated only after its
                                // connector, location and rotation are set. The record keeps the
                                // combination as parent together with the fittings it replaced.
                                Enumerator.RegisterNewInstance(newObjectInRoom);
                                ChangeManager.Invalidate(newObjectInRoom, ChangeAspect.Properties);
                                placedObjects.Add(new SaniObjectRecord(combi, connectorElements, newObjectInRoom));
                                placed = true;
                            }
                        }
                    }
                    if (!placed)
                    {
                        // No socket took the fitting, so the fittings taken off for it are put
                        // back; PlaceOther finds and records again what it replaces.
                        foreach (var removed in connectorElements)
                        {
                            combi.Add(removed.Key);
                            removed.Key.Connector = removed.Value;
                        }
                        PlaceOther(placedObjects, newObject, combi);
                    }
                }
            }
        }

        /// <summary>
        /// Geometric fallback for combinations. The parent is the mural object, or for shower
        /// drains the drain object of the first child ShowerDrainGroup. Nothing happens when there
        /// is no mural object or when PlaceableObject rejects the pair. Otherwise the existing
        /// fittings are removed, the orientation is adjusted for bathtubs and shower drains, and
        /// the template itself (not a clone) is added.
        /// </summary>
        private void PlaceOther(List<SaniObjectRecord> placedObjects, RoomObject object1, ObjectCombination group)
        {
            if (group.MuralObject == null)
            {
                return;
            }
            SanitarySubCategoryTypes sanitaryType = SanitaryCategoryResolver.GetSubCategory(group.MuralObject);
            RoomObject element = group.MuralObject;
            if (sanitaryType == SanitarySubCategoryTypes.ShowerDrain && group.Children.Count > 0)
            {
                if (group.Children[0] is ShowerDrainGroup showerDrainGroup)
                {
                    element = showerDrainGroup.DrainObject;
                }
            }
            // PlaceableObject sets object1's connector and location as a side effect. When it
            // returns false, nothing has been removed yet, so the room stays unchanged.
            if (PlaceableObject(element, object1))
            {
                var connectorElements = GetExistingObjects(group.RoomObjects, group.SaniType);
                if (connectorElements.Count == 0)
                {
                    var mainsObjects = GetMainElements(element, object1);
                    if (mainsObjects != null && mainsObjects.Count > 0)
                    {
                        connectorElements = GetExistingObjects(mainsObjects, group.SaniType);
                    }
                }
                // Only bathtub and shower-drain parents check for a collision with an existing
                // bath armature.
                if (sanitaryType == SanitarySubCategoryTypes.Bathtub || sanitaryType == SanitarySubCategoryTypes.ShowerDrain)
                {
                    FixOrientation(object1);
                }
                EffectiveRoom.RoomObjects.Add(object1);
                Enumerator.RegisterNewInstance(object1);
                ChangeManager.Invalidate(object1, ChangeAspect.Properties);
                placedObjects.Add(new SaniObjectRecord(group, connectorElements, object1));
            }
        }

        /// <summary>
        /// Acts only on objects whose type description is in ShowerDrainNumber. The midpoint of the
        /// object's front edge (width / 2, 0) is mapped to ground coordinates and tested against
        /// bath armatures that overlap its height range. On the first hit, the object is shifted
        /// along X past that armature, and no further armatures are checked.
        /// </summary>
        private void FixOrientation(RoomObject roomObject)
        {
            if (roomObject == null || roomObject.SanitaryObject == null)
            {
                return;
            }
            if (!ShowerDrainNumber().Contains(roomObject.SanitaryObject.GetObjectType().Description))
            {
                return;
            }
            // Vertical extent of the object. An armature counts as overlapping unless it lies
            // wholly above max or wholly below min, so touching ranges count.
            double min = roomObject.GlobalMountingHeight;
            double max = roomObject.GlobalMountingHeight + roomObject.Height;

            Point2D point2D = roomObject.GetMatrix2D().Transform(new Point2D(roomObject.Width / 2.0, 0.0));
            foreach (RoomObject roomObject2 in EffectiveRoom.RoomObjects)
            {
                if (roomObject2.SanitaryObject != null)
                {
                    var info = roomObject2.SanitaryObject.GetObjectType();
                    if (info == null)
                    {
                        continue;
                    }
                    if (info.SubCategory.Type == SanitarySubCategoryTypes.BathArmature && !(roomObject2.GlobalMountingHeight > max)
                        && !(roomObject2.GlobalMountingHeight + roomObject2.Height < min))
                    {
                        // Containment test with a tolerance of 1.
                        if (roomObject2.GetShapeOnGround().ApproximateContains(point2D, 1))
                        {
                            // Moves the object by both half widths plus a 50 gap. For example, an
                            // armature 200 wide and an object 100 wide give a shift of 100 + 50 +
                            // 50 = 200.
                            roomObject.Location += Vector3D.OrtX * (roomObject2.Width / 2.0 + roomObject.Width / 2.0 + 50.0);
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Ungrouped pass. The room's objects are copied first, because placing adds clones to
        /// curRoom and removes replaced fittings from the room while the loop is running, and the
        /// copy keeps the walked sequence fixed.
        /// </summary>
        private void Place(Room curRoom, List<SaniObjectRecord> placedObjects)
        {
            RoomObjectCollection roomObjects = new RoomObjectCollection();
            foreach (RoomObject roomObject in curRoom.RoomObjects)
            {
                roomObjects.Add(roomObject);
            }
            foreach (RoomObject roomObject in roomObjects)
            {
                // Grouped objects, and objects whose parent element is grouped, are left out
                // because the combination and group passes own them.
                if (roomObject.Group == null)
                {
                    var parent = roomObject.Parent as RoomElement;
                    if (parent == null || parent.Group == null)
                    {
                        Place(curRoom, roomObject, placedObjects);
                    }
                }
            }
        }

        /// <summary>
        /// Group pass. Every non-combination group in EffectiveRoom has its direct RoomObject
        /// children copied out and placed one by one. Children of nested groups are not in
        /// Children, so they are not visited here.
        /// </summary>
        private void Place2(Room curRoom, List<SaniObjectRecord> placedObjects)
        {
            foreach (GroupObject groupObject in EffectiveRoom.GroupObjects)
            {
                if (groupObject != null)
                {
                    if (!(groupObject is ObjectCombination))
                    {
                        RoomObjectCollection roomObjects = new RoomObjectCollection();
                        foreach (RoomElement roomElement in groupObject.Children)
                        {
                            if (roomElement is RoomObject)
                            {
                                roomObjects.Add(roomElement as RoomObject);
                            }
                        }
                        foreach (RoomObject roomObject in roomObjects)
                        {
                            Place(curRoom, roomObject, placedObjects);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Core placement for one parent. It requires a non-null socket collection and a known
        /// subcategory. The subcategory is mapped to a set type, the templates for it are fetched,
        /// and each template goes through either socket mounting or the geometric path. For shower
        /// drain templates, the geometric path is the drain routine, and it ends processing after
        /// the first such template.
        /// </summary>
        private void Place(Room curRoom, RoomObject object1, List<SaniObjectRecord> placedObjects)
        {
            var sockets = object1.Sockets;
            if (sockets == null)
            {
                return;
            }
            var sanitaryType = SanitaryCategoryResolver.GetSubCategory(object1);
            if (sanitaryType == SanitarySubCategoryTypes.NotSpecified)
            {
                return;
            }
            var setType = GetSanitaryType(sanitaryType);
            var newObjects = this.GetPlaceableObjects(setType, object1);
            if (newObjects == null || newObjects.Count == 0)
            {
                return;
            }
            // A shower enclosure gets no shower mixer when a parent already recorded in this run,
            // whose type also maps to ShowerMixerBath (a bathtub, shower drain or enclosure),
            // overlaps it on the ground. This way one mixer serves both.
            if (setType == SaniObjectType.ShowerMixerBath && sanitaryType == SanitarySubCategoryTypes.ShowerEnclosure)
            {
                foreach (SaniObjectRecord placedObject in placedObjects)
                {
                    var owner = placedObject.ParentObject as RoomObject;
                    var plasedType = SanitaryCategoryResolver.GetSubCategory(owner);
                    if (plasedType == SanitarySubCategoryTypes.NotSpecified)
                    {
                        continue;
                    }
                    if (GetSanitaryType(plasedType) != setType)
                    {
                        continue;
                    }
                    if (placedObject.ParentObject.GetShapeOnGround().IntersectsArea(object1.GetShapeOnGround()))
                    {
                        return;
                    }
                }
            }
            foreach (var newObject in newObjects)
            {
                // Clones made from this template below inherit the parent's hidden state.
                newObject.Hidden = object1.Hidden;
                Pin newObjectPin = newObject.Pin;
                if (newObjectPin == null)
                {
                    newObject.LoadConnections();
                    newObjectPin = newObject.Pin;
                }
                // An empty socket collection or a missing pin skips socket mounting. A shower
                // drain type returns after handling this template, while other types continue with
                // the next template.
                if (sockets.Count == 0 || newObjectPin == null)
                {
                    if (setType == SaniObjectType.ShowerDrain)
                    {
                        this.Place(curRoom, object1, newObject, placedObjects);
                        return;
                    }
                    this.PlaceOther(curRoom, object1, placedObjects, setType, newObject);
                    continue;
                }
                else
                {
                    Dictionary<RoomObject, AbstractConnector> connectorElements2;
                    // Ungrouped parents look at what is connected to them. Grouped parents gather
                    // the room objects of the group, including the objects inside nested child
                    // groups, and if none of those match, they fall back to what is connected to
                    // each member in turn, stopping at the first member that yields something.
                    if (object1.Group == null)
                    {
                        connectorElements2 = this.GetExistingObjects(object1, setType);
                    }
                    else
                    {
                        List<RoomObject> list = new List<RoomObject>();
                        foreach (AbstractChild roomElement in object1.Group.GetChildren())
                        {
                            if (roomElement is RoomObject)
                            {
                                list.Add((RoomObject)roomElement);
                            }
                            else
                            {
                                if (roomElement is GroupObject)
                                {
                                    list.AddRange((roomElement as GroupObject).RoomObjects);
                                }
                            }
                        }
                        connectorElements2 = this.GetExistingObjects(list, setType);
                        if (connectorElements2.Count == 0)
                        {
                            foreach (RoomObject roomObject in list)
                            {
                                connectorElements2 = this.GetExistingObjects(roomObject, setType);
                                if (connectorElements2.Count != 0)
                                {
                                    break;
                                }
                            }
                        }
                    }
                    // As a last resort, fittings near the parent are searched for, but only for an
                    // ungrouped parent with a shower drain type, or for a basin type whether
                    // grouped or not.
                    if (connectorElements2.Count == 0)
                    {
                        if (setType == SaniObjectType.ShowerDrain && object1.Group == null && connectorElements2.Count == 0)
                        {
                            var mainsObjects = this.GetMainElements(object1, newObject);
                            if (mainsObjects != null && mainsObjects.Count > 0)
                            {
                                connectorElements2 = this.GetExistingObjects(mainsObjects, setType);
                            }
                        }
                        else if (setType == SaniObjectType.Basin)
                        {
                            var mainsObjects = this.GetMainElements(object1, newObject);
                            if (mainsObjects != null && mainsObjects.Count > 0)
                            {
                                connectorElements2 = this.GetExistingObjects(mainsObjects, setType);
                            }
                        }
                    }
                    bool placed = false;
                    foreach (var socket in sockets)
                    {
                        if (ConnectorUtil.IsCompatible(socket, newObjectPin))
                        {
                            if (newObject.DeepClone() is RoomObject newObjectInRoom)
                            {
                                SocketConnector socketConnector = new SocketConnector(socket);
                                // Here the clone is added to the room before its connector is set,
                                // and its Location (not Connector.Location) is set to the negated
                                // pin offset.
                                curRoom.RoomObjects.Add(newObjectInRoom);
                                newObjectInRoom.Connector = socketConnector;
                                
                                var position = new Point3D(-newObjectPin.Location.X, -newObjectPin.Location.Y, -newObjectPin.Location.Z);
                                newObjectInRoom.Location = position;

                                var newConnectorDirectionVector = newObjectInRoom.LocalConnectorMatrix.Transform(Vector3D.OrtX);
                                double newRotationZInRadians = newObjectInRoom.GlobalConnector.OrtX.GetAngle(newConnectorDirectionVector);

                                newObjectInRoom.GlobalConnector.Location = newObjectInRoom.LocalConnectorMatrix.Transform(position);
                                newObjectInRoom.GlobalConnector.RotationZ = newRotationZInRadians * 180 / Math.PI;
                                Enumerator.RegisterNewInstance(newObjectInRoom);
                                ChangeManager.Invalidate(newObjectInRoom, ChangeAspect.Properties);
                                placedObjects.Add(new SaniObjectRecord(object1, connectorElements2, newObjectInRoom));
                                // For a grouped parent, the clone joins that group when nothing
                                // was replaced or when the first replaced fitting belonged to the
                                // same group. The move goes through InvokeWithUndo.
                                if (object1.Group != null)
                                {
                                    if (connectorElements2.Count == 0 || connectorElements2.Keys.First().Group == object1.Group)
                                    {
                                        new MoveRoomObjectToGroupCommand(newObjectInRoom, object1.Group).InvokeWithUndo(true);
                                    }
                                }
                                placed = true;
                            }
                        }
                    }
                    // No compatible socket took a clone. The removed fittings go back into
                    // Get.CurRoom with their saved connectors, and then the template falls back to
                    // the same geometric paths used when no sockets are present.
                    if (!placed)
                    {
                        // No socket took the fitting, so the fittings taken off for it are put
                        // back; the paths below find and record again what they replace.
                        foreach (var removed in connectorElements2)
                        {
                            Get.CurRoom.RoomObjects.Add(removed.Key);
                            removed.Key.Connector = removed.Value;
                        }
                        if (setType == SaniObjectType.ShowerDrain)
                        {
                            this.Place(curRoom, object1, newObject, placedObjects);
                            return;
                        }
                        this.PlaceOther(curRoom, object1, placedObjects, setType, newObject);
                    }
                }
            }
        }

        /// <summary>
        /// Places drain and cover templates geometrically. It collects room objects on the parent's
        /// footprint that have the template's type id or the Drain subcategory, and then either
        /// sets free-standing templates against the nearest wall or replaces each collected object
        /// with a copy. A template without a type id (0) is ignored.
        /// </summary>
        private void Place(Room curRoom, RoomObject object1, RoomObject newObject, List<SaniObjectRecord> placedObjects)
        {
            List<RoomObject> list = new List<RoomObject>();
            var coverType = newObject.SanitaryObject?.GetObjectTypeID() ?? 0u;
            if (coverType == 0u)
            {
                return;
            }
            foreach (RoomObject roomObject in curRoom.RoomObjects)
            {
                if (roomObject.SanitaryObject != null)
                {
                    var info = roomObject.SanitaryObject.GetObjectType();
                    var objectTypeId = info?.ObjectTypeID ?? 0;
                    var subtype = roomObject.SanitaryObject.GetObjectSubcategory();
                    if (objectTypeId == coverType || subtype == SanitarySubCategoryTypes.Drain)
                    {
                        if (object1.GetShapeOnGround().IntersectsArea(roomObject.GetShapeOnGround()))
                        {
                            list.Add(roomObject);
                            // With no sockets, or with fewer than two, only the first overlapping
                            // object is collected. Parents with two or more sockets collect all of
                            // them.
                            if (object1.Sockets == null)
                            {
                                break;
                            }
                            if (object1.Sockets.Count < 2)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            // With an empty list and a template that is not free-standing, this block does nothing
            // and the loop below runs zero times, so nothing is placed.
            if (list.Count == 0 || newObject.SanitaryObject.GetObjectType().MountingType == MountingTypes.FreeStanding)
            {
                if (newObject.SanitaryObject.GetObjectType().MountingType == MountingTypes.FreeStanding)
                {
                    var objectConnector = object1.Connector?.Copy();
                    AbstractConnector nearestConnectorWithoutTops = null;
                    // Midpoint of the parent's front edge in global coordinates. Its XY point is
                    // used for the wall search and the distance check.
                    Point3D connectorLocation = object1.GlobalConnector.Matrix.Transform(new Point3D(object1.Width / 2, 0, 0));
                    Point2D point2 = connectorLocation.ToPointXY();
                    // A parent already on a side face reuses a copy of its own connector.
                    // Otherwise the nearest connector that is not a top face is looked up from the
                    // midpoint.
                    if (object1.Connector is SideFaceConnector) {
                        nearestConnectorWithoutTops = objectConnector;
                    }
                    else
                    {
                        nearestConnectorWithoutTops = ConnectorUtil.GetNearestConnectorWithoutTops(curRoom, point2, false, false);
                    }

                    if (nearestConnectorWithoutTops is SideFaceConnector connector)
                    {
                        Line2D connectorLine = new Line2D(connector.Face.GlobalStartPoint, connector.Face.GlobalEndPoint);
                        Point2D projection = connectorLine.GetProjection(point2);
                        // Free-standing placement needs a side-face connector whose wall line lies
                        // within 300 of the midpoint. Otherwise it returns with nothing placed or
                        // removed.
                        if (projection.Distance(point2) > 300)
                        {
                            return;
                        }

                        var dirVector = connectorLine.GetVector(true);
                        // Angle of the wall direction against the X axis, in radians.
                        // SetConnectorAndLocationForFreeStanding converts it to degrees.
                        var rotZ = dirVector.GetAngle(Priteza.Geom2D.Vector2D.OrtX);

                        var placedObjectsFreeStanding = new List<RoomObject>();
                        // A parent without sockets gets one object at the projected midpoint.
                        // Otherwise there is one object per socket, each at the projection of that
                        // socket's global position onto the wall line. The first reuses the
                        // template and the found connector, and the rest are new RoomObjects with
                        // connector copies.
                        if (object1.Sockets.Count == 0)
                        {
                            placedObjectsFreeStanding.Add(newObject);
                            this.SetConnectorAndLocationForFreeStanding(curRoom, newObject, object1, connector, projection, rotZ, dirVector);
                        }
                        else
                        {
                            for (int i = 0; i < object1.Sockets.Count; i++)
                            {
                                var sanitaryObject = i == 0 ? newObject: new RoomObject(newObject.SanitaryObject, false);
                                var position = object1.GlobalConnector.Matrix.Transform(object1.Sockets[i].Location);
                                var positionXY = position.ToPointXY();
                                var extrapolatedPositionXY = connectorLine.GetProjection(positionXY);
                                var placedConnector = i == 0 ? connector : (AbstractConnector)connector.Copy();
                                placedObjectsFreeStanding.Add(sanitaryObject);
                                this.SetConnectorAndLocationForFreeStanding(curRoom, sanitaryObject, object1, placedConnector, extrapolatedPositionXY, rotZ, dirVector);
                            }
                        }

                        // Overlapping objects still in the room are taken off with copies of their
                        // connectors. A record is added only when the list is not empty, and it
                        // names only newObject, even when one object per socket was placed.
                        var connectorElements = new Dictionary<RoomObject, AbstractConnector>();
                        foreach (RoomObject element in list)
                        {
                            if (curRoom.RoomObjects.Contains(element))
                            {
                                connectorElements.Add(element, element.Connector.Copy());
                                curRoom.RoomObjects.Remove(element);
                                ChangeManager.Invalidate(element, ChangeAspect.GroupObject);
                            }
                        }
                        if (list.Count > 0)
                        {
                            placedObjects.Add(new SaniObjectRecord(object1, connectorElements, newObject));
                        }
                        return;
                    }
                    return;
                }
            }

            // Replaces each collected object with a copy; the first one uses the template itself.
            // Each copy takes a connector copy from the object it replaces, moves to that object's
            // position and rotation, and the replaced object is taken out of the room with its
            // connector cleared.
            var pos3DPin = newObject.Pin;
            for (int i = 0; i < list.Count; i++)
            {
                var element = list[i];

                var sanitaryObject = i == 0 ? newObject : new RoomObject(newObject.SanitaryObject, false);


                var pin = element.Pin;

                // Pin alignment is used only when both pins lie strictly in positive X and Y.
                // Otherwise the copy is centered on the replaced object's width.
                bool objectPositiveInXAndY = pos3DPin != null && pos3DPin.Location.X > 0 && pos3DPin.Location.Y > 0;
                bool elementPositiveInXAndY = pin != null && pin.Location.X > 0 && pin.Location.Y > 0;

                bool usePinsAndRotate = objectPositiveInXAndY && elementPositiveInXAndY; 

                var connectorElements = new Dictionary<RoomObject, AbstractConnector>();
                connectorElements.Add(element, element.Connector.Copy());

                sanitaryObject.Connector = element.Connector.Copy();

                // Unit X rotated by the replaced object's Z rotation, converted from degrees. For
                // example, 90 gives (0, 1).
                var orientation = Priteza.Geom2D.Vector2D.OrtX.Rotate(element.GlobalConnector.RotationZ * Math.PI / 180.0);
                if (usePinsAndRotate)
                {
                    // The XY vector from the new pin to the old pin is rotated into the global
                    // frame and added with the Z difference, so the new pin lands where the old
                    // one was.
                    var pinDistance = new Priteza.Geom2D.Vector2D(pos3DPin.Location.ToPointXY(), pin.Location.ToPointXY());
                    pinDistance = pinDistance.Rotate(element.GlobalConnector.RotationZ * Math.PI / 180.0);

                    sanitaryObject.GlobalConnector.Location = element.GlobalConnector.Location + new Vector3D(pinDistance, pin.Location.Z - pos3DPin.Location.Z);
                }
                else
                {
                    // Centers the copy across the old width. For example, 800 old and 600 new give
                    // an offset of 100 along the orientation.
                    var diffSize = ((element.Width - sanitaryObject.Width) / 2 * orientation);
                    sanitaryObject.GlobalConnector.Location = element.GlobalConnector.Location + new Vector3D(diffSize, 0);
                }
                
                // The connector-local location and rotation are refreshed from the values just set
                // globally.
                sanitaryObject.Connector.Location = sanitaryObject.Location;
                sanitaryObject.GlobalConnector.RotationZ = element.GlobalConnector.RotationZ;
                sanitaryObject.Connector.RotationZ = sanitaryObject.Angle;
                if (Get.CurRoom.RoomObjects.Contains(element))
                {
                    Get.CurRoom.RoomObjects.Remove(element);
                }
                element.Connector = null;
                ChangeManager.Invalidate(element, ChangeAspect.GroupObject);
                curRoom.RoomObjects.Add(sanitaryObject);
                Enumerator.RegisterNewInstance(sanitaryObject);
                ChangeManager.Invalidate(sanitaryObject, ChangeAspect.Properties);
                placedObjects.Add(new SaniObjectRecord(object1, connectorElements, sanitaryObject));
            }
        }

        /// <summary>
        /// Shared setter for free-standing objects. It applies the connector and the rotation in
        /// degrees, raises the object to at least 30 above the parent's top, centers it on the
        /// given point along the wall, then adds and registers it. For example, a parent 500 high
        /// mounted at 100 gives at least 630.
        /// </summary>
        private void SetConnectorAndLocationForFreeStanding(Room curRoom, RoomObject sanitaryObject, RoomObject parentObject, AbstractConnector connector, Point2D position, double rotZ, Priteza.Geom2D.Vector2D dirVector)
        {
            sanitaryObject.Connector = connector;
            sanitaryObject.GlobalConnector.RotationZ = rotZ * 180 / Math.PI;
            double height = System.Math.Max(sanitaryObject.MountingHeight, parentObject.Height + parentObject.MountingHeight + 30);
            // Moving back half the width along the wall direction puts the given point at the
            // object's center. For example, a width of 200 moves it back 100.
            sanitaryObject.GlobalConnector.Location = new Point3D(position, height) + new Vector3D(-sanitaryObject.Width / 2 * dirVector, 0);
            sanitaryObject.Connector.Location = sanitaryObject.Location;
            sanitaryObject.Connector.RotationZ = sanitaryObject.Angle;
            curRoom.RoomObjects.Add(sanitaryObject);
            Enumerator.RegisterNewInstance(sanitaryObject);
            ChangeManager.Invalidate(sanitaryObject, ChangeAspect.Properties);
        }

        /// <summary>
        /// Geometric fallback for non-combination parents. PlaceableObject positions the template,
        /// and then existing fittings are taken off, first those connected to the parent and
        /// otherwise those nearby. If any removed fitting had a connector, the new object takes a
        /// copy of it, which replaces the connector set by PlaceableObject. The copy from the last
        /// entry visited wins.
        /// </summary>
        private void PlaceOther(Room curRoom, RoomObject object1, List<SaniObjectRecord> placedObjects, SaniObjectType setType, RoomObject object2)
        {
            if (PlaceableObject(object1, object2))
            {
                var connectorElements = GetExistingObjects(object1, setType);
                AbstractConnector copyOfParentConnector = null;
                if (connectorElements.Count == 0)
                {
                    var mainsObjects = this.GetMainElements(object1, object2);
                    if (mainsObjects != null && mainsObjects.Count > 0)
                    {
                        connectorElements = this.GetExistingObjects(mainsObjects, setType);
                    }
                }
                foreach (var connectorElement in connectorElements)
                {
                    if (connectorElement.Value != null)
                    {
                        copyOfParentConnector = connectorElement.Value.Copy();
                    }
                }

                if (copyOfParentConnector != null)
                {
                    object2.Connector = copyOfParentConnector;
                }
                // The object is added only when it ends up with a connector, taken either from
                // PlaceableObject or from a replaced fitting.
                if (object2.Connector != null)
                {
                    if (setType == SaniObjectType.ShowerMixerBath)
                    {
                        FixOrientation(object2);
                    }
                    curRoom.RoomObjects.Add(object2);
                    Enumerator.RegisterNewInstance(object2);
                    ChangeManager.Invalidate(object2, ChangeAspect.Properties);
                    placedObjects.Add(new SaniObjectRecord(object1, connectorElements, object2));
                }
            }
        }

        /// <summary>
        /// Finds existing fittings of object2's subcategory on object1's footprint, or on its
        /// group's footprint. For a bath armature next to a parent narrower than 600, the search
        /// area is a 600 × 600 square in the parent's connector frame. Bath armature groups filter
        /// candidates by description, and basin cases also accept drains.
        /// </summary>
        private List<RoomObject> GetMainElements(RoomObject object1, RoomObject object2)
        {
            var type = SanitaryCategoryResolver.GetSubCategory(object2);
            var placementSpace = object1.Group == null ? object1.GetShapeOnGround() : object1.Group.GetShapeOnGround() ;
            if (type == SanitarySubCategoryTypes.BathArmature && object1.Width < 600)
            {
                placementSpace = object1.Connector.CalculateTransformXY().CreateTransformedArea(
                    new Area(
                        new Rectangle2D(0, 0, 600, 600))
                        );
            }
            Room curRoom = object1.Room ?? EffectiveRoom;
            // Gathers the descriptions of every group that does not contain object2's description.
            // For example, with groups of 1, 2 and 6 entries and the description in the second
            // group, 7 of the 9 entries are excluded. When no group contains it, the exclusion
            // list would cover every entry, so it is cleared instead.
            List<string> numberNotPlaced = new List<string>();
            var notPlaceableNumbers = GetSetObjectsFor(type);
            if (notPlaceableNumbers != null && notPlaceableNumbers.Count > 0)
            {
                string num = object2.SanitaryObject.GetObjectType().Description;
                int count = 0;
                foreach (var nums in notPlaceableNumbers)
                {
                    if (!nums.Contains(num))
                    {
                        numberNotPlaced.AddRange(nums);
                    }
                    count = count + nums.Count;
                }
                if (numberNotPlaced.Count == count)
                {
                    numberNotPlaced.Clear();
                }
            }

            var newParents = new List<RoomObject>();

            // Without bath groups and with fewer than two sockets, only the first match is taken.
            bool stopAfterFirstMatch = (notPlaceableNumbers == null || notPlaceableNumbers.Count == 0) && object1.Sockets.Count < 2;

            // Basin fittings, or any basin parent, search for basin armatures and also accept
            // drains.
            bool startingMixerOrFreeStandingType =  type == SanitarySubCategoryTypes.BasinArmature ||
                                                   SanitaryCategoryResolver.GetSubCategory(object1) == SanitarySubCategoryTypes.Basin;
            if (startingMixerOrFreeStandingType)
            {
                type = SanitarySubCategoryTypes.BasinArmature;
            }

            foreach (RoomObject roomObject in curRoom.RoomObjects)
            {
                var subType = SanitaryCategoryResolver.GetSubCategory(roomObject);
                if (type == subType || (startingMixerOrFreeStandingType && subType == SanitarySubCategoryTypes.Drain)) 
                {
                    if (placementSpace.IntersectsArea(roomObject.GetShapeOnGround()))
                    {
                        // While exclusions apply, the first candidate whose description is not
                        // excluded is taken and the search stops. Excluded candidates are skipped.
                        if (numberNotPlaced.Count > 0) 
                        {
                            string _num = roomObject.SanitaryObject.GetObjectType().Description;
                            if (!numberNotPlaced.Contains(_num))
                            {
                                newParents.Add(roomObject);
                                break;
                            }
                        }
                        else 
                        {
                            newParents.Add(roomObject);
                        }
                        if(stopAfterFirstMatch)
                            break;
                    }
                }
            }
            return newParents;
        }

        /// <summary>
        /// Collects the room objects connected to the element through ConnectorUtil and passes them
        /// to the list overload. That overload removes the matching ones from the room.
        /// </summary>
        private Dictionary<RoomObject, AbstractConnector> GetExistingObjects(RoomElement roomElement, SaniObjectType setType)
        {
            RoomObjectCollection connectedCandidates = new RoomObjectCollection();
            var connectedElements = ConnectorUtil.GetConnectedElements(roomElement);
            foreach (RoomElement connectedElement in connectedElements)
            {
                var ro = connectedElement as RoomObject;
                if (ro != null)
                {
                    connectedCandidates.Add(ro);
                }
            }
            return this.GetExistingObjects(connectedCandidates, setType);
        }

        /// <summary>
        /// Maps a parent subcategory to the kind of fitting it takes: WC to Toilet, Basin to Basin,
        /// Bidet to Tap, bathtub, shower drain and enclosure to ShowerMixerBath, and ShowerTray to
        /// ShowerDrain. Any other subcategory gives None, for which no templates exist.
        /// </summary>
        private static SaniObjectType GetSanitaryType(SanitarySubCategoryTypes type)
        {
            var setType = SaniObjectType.None;
            if (type == SanitarySubCategoryTypes.WC)
            {
                setType = SaniObjectType.Toilet;
            }
            if (type == SanitarySubCategoryTypes.Basin)
            {
                setType = SaniObjectType.Basin;
            }
            if (type == SanitarySubCategoryTypes.Bidet)
            {
                setType = SaniObjectType.Tap;
            }
            if (type == SanitarySubCategoryTypes.Bathtub)
            {
                setType = SaniObjectType.ShowerMixerBath;
            }
            if (type == SanitarySubCategoryTypes.ShowerDrain)
            {
                setType = SaniObjectType.ShowerMixerBath;
            }
            if (type == SanitarySubCategoryTypes.ShowerEnclosure)
            {
                setType = SaniObjectType.ShowerMixerBath;
            }
            if (type == SanitarySubCategoryTypes.ShowerTray)
            {
                setType = SaniObjectType.ShowerDrain;
            }
            return setType;
        }

        /// <summary>
        /// Picks the objects in mains that count as existing fittings for setType, then takes them
        /// out. Each one is removed from mains (the caller's list), removed from Get.CurRoom if
        /// present, has its connector nulled, and is invalidated. The returned dictionary maps each
        /// removed object to the connector it had, which callers use to restore it or to reuse it
        /// for the new object.
        /// </summary>
        private Dictionary<RoomObject, AbstractConnector> GetExistingObjects(List<RoomObject> mains, SaniObjectType setType)
        {
            if (mains == null)
            {
                return null;
            }
            if (this.set == null)
            {
                return null;
            }
            var connectorElements = new Dictionary<RoomObject, AbstractConnector>();
            // Objects without a sanitary object are skipped, and a set type outside the listed
            // cases skips the object through continue.
            foreach (RoomObject main in mains)
            {
                bool flag = false;
                if (main.SanitaryObject != null)
                {
                    var subType = main.SanitaryObject.GetObjectSubcategory();
                    switch (setType)
                    {
                        // Toilets replace flush plates, including any whose id equals the flush
                        // plate of the set remembered in actualSet.
                        case SaniObjectType.Toilet:
                            if (subType == SanitarySubCategoryTypes.FlushPlate)
                            {
                                flag = true;
                            }
                            var sink = actualSet?.GetObjectOfType(SanitarySubCategoryTypes.FlushPlate);
                            if (sink != null && sink.EqualsObjectID(main.SanitaryObject))
                            {
                                flag = true;
                            }
                            break;
                        // For bidets, any object with a pin counts as its tap.
                        case SaniObjectType.Tap:
                            if (main.Pin != null)
                            {
                                flag = true;
                            }
                            break;
                        // Basins replace objects with a pin, basin armatures and drains, and the
                        // basin armature of the remembered set.
                        case SaniObjectType.Basin:
                            if (main.Pin != null)
                            {
                                flag = true;
                            }
                            if (subType == SanitarySubCategoryTypes.BasinArmature || subType == SanitarySubCategoryTypes.Drain)
                            {
                                flag = true;
                            }
                            if (actualSet != null)
                            {
                                var wc = actualSet.GetObjectOfType(SanitarySubCategoryTypes.BasinArmature);
                                if (wc != null && wc.EqualsObjectID(main.SanitaryObject))
                                {
                                    flag = true;
                                }
                            }
                            break;
                        // Shower trays replace objects with a pin, or drains.
                        case SaniObjectType.ShowerDrain:
                            if (main.Pin != null)
                            {
                                flag = true;
                            }
                            else if (subType == SanitarySubCategoryTypes.Drain)
                            {
                                flag = true;
                            }
                            break;
                        // Bathtubs, showers and enclosures replace objects with a pin and bath
                        // armatures, including the bath armature of the remembered set.
                        case SaniObjectType.ShowerMixerBath:
                            if (main.Pin != null)
                            {
                                flag = true;
                            }
                            if (subType == SanitarySubCategoryTypes.BathArmature)
                            {
                                flag = true;
                            }
                            if (actualSet != null)
                            {
                                var armature = actualSet.GetObjectOfType(SanitarySubCategoryTypes.BathArmature);
                                if (armature != null && armature.EqualsObjectID(main.SanitaryObject))
                                {
                                    flag = true;
                                }
                            }
                            break;
                        default:
                            continue;
                    }
                    if (flag)
                    {
                        connectorElements.Add(main, main.Connector);
                    }
                }
            }
            // Removal runs after selection, so the foreach over mains above does not see mains
            // shrink while it is being enumerated.
            foreach (var conn in connectorElements)
            {
                var main = conn.Key;
                if (main != null)
                {
                    mains.Remove(main);
                    if (Get.CurRoom.RoomObjects.Contains(main))
                    {
                        Get.CurRoom.RoomObjects.Remove(main);
                    }
                    main.Connector = null;
                    ChangeManager.Invalidate(main, ChangeAspect.GroupObject);
                }
            }
            return connectorElements;
        }

        /// <summary>
        /// Builds new RoomObjects from this.set for a set type. Toilets get the first flush plate
        /// at least as high as it is thick, taps the bidet armature, and drains the set's drain.
        /// Basins get one basin armature chosen by the low or high rule, and bath mixers one object
        /// per bath group. Any result without a pin is reloaded from the database.
        /// </summary>
        private List<RoomObject> GetPlaceableObjects(SaniObjectType setType, RoomObject object1 = null)
        {
            if (this.set == null)
            {
                return null;
            }
            List<RoomObject> list = new List<RoomObject>();
            switch (setType)
            {
                case SaniObjectType.Toilet:
                    var tap = this.set.GetObjectsOfType(SanitarySubCategoryTypes.FlushPlate).FirstOrDefault(sanitary => sanitary.Height >= sanitary.Thickness);
                    if (tap != null)
                    {
                        list.Add(new RoomObject(tap, true));
                    }
                    break;
                case SaniObjectType.Tap:
                    var wc = this.set.GetObjectOfType(SanitarySubCategoryTypes.BidetArmature);
                    if (wc != null)
                    {
                        list.Add(new RoomObject(wc, true));
                    }
                    break;
                case SaniObjectType.Basin:
                    foreach (TypeGroup curObjectGroup in this.set.TypeGroups)
                    {
                        if (curObjectGroup.Type == SanitarySubCategoryTypes.BasinArmature)
                        {
                            // A parent with the fixed type id 501008 asks for a low armature, and
                            // any other parent asks for one that is not low. Only the first
                            // BasinArmature group is searched, and its first armature matching
                            // that choice is taken.
                            bool placeLowBasin = object1?.SanitaryObject?.GetObjectTypeID() == 501008u;
                            ISanitary placedBasin = null;
                            foreach (ISanitary sanitary in curObjectGroup)
                            {
                                var info = sanitary.GetObjectType();
                                // Low means the free-standing bath armature description, the fixed
                                // type id 101013, or a floor-mounted armature taller than the
                                // parent.
                                var isLowBasin =
                                    info.Description == FrameworkStrings.BATH_ARMATURE_FREE_STANDING ||
                                    info.ObjectTypeID == 101013u;
                                if (!isLowBasin)
                                {
                                    isLowBasin = info.MountingType == MountingTypes.Floor && sanitary.Height > object1.Height;
                                }
                                if ((placeLowBasin && isLowBasin) || (!placeLowBasin && !isLowBasin))
                                {
                                    placedBasin = sanitary;
                                    if (!placedBasin.IsInitialized())
                                    {
                                        placedBasin.LoadRequiredData();
                                    }
                                    list.Add(new RoomObject(placedBasin, true));
                                    break;
                                }
                            }
                            break;
                        }
                    }
                    break;
                case SaniObjectType.ShowerDrain:
                    var shower = this.set.GetObjectOfType(SanitarySubCategoryTypes.Drain);
                    if (shower != null)
                    {
                        list.Add(new RoomObject(shower, true));
                    }
                    break;
                case SaniObjectType.ShowerMixerBath:
                    // When the first bath armature's type belongs to no bath group, only it is
                    // placed. Otherwise each group gets the first armature whose description it
                    // lists, and roomObjects keeps the group order.
                    var sets = this.set.GetObjectsOfType(SanitarySubCategoryTypes.BathArmature);
                    if (sets.Count > 0)
                    {
                        var sanitaryObjectType = sets[0].GetObjectType();
                        var possibleObjects = this.GetSetObjectsFor(sanitaryObjectType);
                        if (possibleObjects == null || possibleObjects.Count == 0)
                        {
                            list.Add(new RoomObject(sets[0], true));
                        }
                        else
                        {
                            RoomObject[] roomObjects = new RoomObject[possibleObjects.Count];
                            // Counts the groups still unfilled, and the walk over sets stops once
                            // every group has an armature.
                            int notPlacedSetCount = possibleObjects.Count;
                            foreach (var _sanitary in sets)
                            {
                                if (notPlacedSetCount == 0)
                                {
                                    break;
                                }
                                var info = _sanitary.GetObjectType();
                                for (int num = 0; num < possibleObjects.Count; num++)
                                {
                                    if (roomObjects[num] == null && possibleObjects[num].Contains(info.Description))
                                    {
                                        roomObjects[num] = new RoomObject(_sanitary, true);
                                        // Each time the current last group is filled, it is
                                        // dropped from possibleObjects, so later checks cover one
                                        // group fewer. The roomObjects array keeps its original
                                        // length.
                                        if (num == possibleObjects.Count - 1)//only at the last time
                                        {
                                            possibleObjects.RemoveAt(num);
                                        }
                                        notPlacedSetCount--;
                                        break;
                                    }
                                }
                            }
                            for (int i = 0; i < roomObjects.Length; i++)
                            {
                                if (roomObjects[i] != null)
                                {
                                    list.Add(roomObjects[i]);
                                }
                            }
                        }
                    }
                    break;
                case SaniObjectType.None:
                    break;
            }
            // Templates whose pin is still null are reloaded, so the socket paths can find a pin
            // afterwards.
            foreach (RoomObject item in list)
            {
                if (item.Pin == null)
                {
                    item.ReloadSanitaryObjectFromDatabase();
                }
            }
            return list;
        }

        /// <summary>
        /// Is the object able to be placed as a child of one another? 
        /// </summary>
        /// <param name="parent">The parent object of the object.</param>
        /// <param name="object1">The child object of the parent.</param>
        /// <returns>True if the object can be placed, false otherwise.</returns>
        private static bool PlaceableObject(RoomObject parent, RoomObject object1)
        {
            // Only parents mapping to ShowerMixerBath or Basin, and WC and ShowerTray parents,
            // qualify. WC parents taller than 550 are rejected.
            var type = SanitaryCategoryResolver.GetSubCategory(parent);
            var setType = GetSanitaryType(type);
            if (setType != SaniObjectType.ShowerMixerBath && setType != SaniObjectType.Basin && type != SanitarySubCategoryTypes.WC
                && type != SanitarySubCategoryTypes.ShowerTray)
            {
                return false;
            }
            if (type == SanitarySubCategoryTypes.WC && parent.Height > 550)
            {
                return false;
            }
            bool isParentOverriden = false;
            // A shower drain parent inside a ShowerDrainGroup with a cut object is replaced by
            // that cut object. Otherwise it is flagged, so the placement width is taken from a
            // mural object under it.
            if (type == SanitarySubCategoryTypes.ShowerDrain)
            {
                if (parent.Group is ShowerDrainGroup showerDrainGroup && showerDrainGroup.CutObject != null)
                {
                    parent = showerDrainGroup.CutObject;
                }
                else
                {
                    isParentOverriden = true;
                }
            }

            // The bounds of the parent's shape give the span. Its center positions the object, and
            // its width limits the tile snapping below.
            var objectSpaceToBePlaced = parent.Shape.GetBounds();

            // For a flagged drain, a mural object in the same group (or in the room) whose ground
            // shape contains the parent's center sets the width. Its smaller side is used, unless
            // that side is narrower than the parent or over 1000; then the larger side is used,
            // and a larger side over 1000 becomes 800. For example, a 1200 × 900 mural and a
            // parent 950 wide give 800.
            if (isParentOverriden && parent.Room != null)
            {
                var roomObjects = (parent.Group == null ? parent.Room.RoomObjects : parent.Group.RoomObjects);
                foreach (RoomObject item in roomObjects)
                {
                    if (item.SanitaryObject != null && item != parent) 
                    {
                        if (item.SanitaryObject.GetObjectType().SubCategory.Type == SanitarySubCategoryTypes.Mural)
                        {
                            var potentialDrainArea = item.GetShapeOnGround();
                            var parentPoint = parent.Connector.CalculateTransformXY().Transform(new Point2D(parent.Width / 2, parent.Thickness / 2));

                            if (potentialDrainArea.Contains(parentPoint))
                            {
                                double widthOfDrainObject = Math.Min(item.Width, item.Thickness);
                                const double limit = 1000;
                                if (widthOfDrainObject < parent.Width
                                    || widthOfDrainObject > limit)

                                {
                                    double maxWidth = Math.Max(item.Width, item.Thickness);
                                    if (maxWidth > limit)
                                    {
                                        maxWidth = 800;
                                    }
                                    widthOfDrainObject = maxWidth;
                                }
                                objectSpaceToBePlaced.Width = widthOfDrainObject;
                            }
                        }
                    }
                }
            }

            //object 2 width
            var object2Width = object1.Width;
            // The half width is taken from the snap point X when one is defined, so the snap
            // point, not the geometric center, lands on the span center.
            var object2WidthHalf = object2Width / 2;
            var object2ActualWidthOffset = SanitaryObjectTypeManager.Instance.GetSnapPoint(object1, null);
            if (!object2ActualWidthOffset.IsNaN())
            {
                object2WidthHalf = object2ActualWidthOffset.X;
            }

            // Only toilets keep the parent connector's Y. The others start at Y 0.
            var locationY = setType == SaniObjectType.Toilet ? parent.Connector.Location.Y : 0;
            // Centers the object on the span. For example, a span center of 400 and a half width
            // of 50 give X 350.
            var location2D = new Point2D(objectSpaceToBePlaced.CenterX - object2WidthHalf, locationY); 
            // Added along X at the end. The WC, bathtub and clamped drain cases below reset it to
            // 0.
            var locationZOffset = parent.Location.X;
            AbstractConnector newConnector = null;
            
            // A parent standing on a top face hands over to the nearest connector that is not a
            // top face, found from the midpoint of its front edge. The parent's global connector
            // location is expressed in that connector's frame. When none is found, the connector
            // stays null.
            if (parent.Connector is TopFaceConnector)
            {
                var point = parent.GetMatrix2D().Transform(new Point2D(parent.Width / 2, 0));
                var nearestConnector = ConnectorUtil.GetNearestConnectorWithoutTops(parent.Room, point, false, true);
                if (nearestConnector != null)
                {
                    newConnector = nearestConnector;
                    newConnector.Location = newConnector.Matrix.Inverse.Transform(parent.GlobalConnector.Location);
                    locationZOffset = newConnector.Location.X;
                }
            }
            else
            {
                newConnector = parent.Connector?.Copy();
            }
            
            object1.Connector = newConnector;
            // A rotated WC copies the parent's rotation and is centered across the parent's width
            // along that direction. Its own location then replaces the computed point.
            if (type == SanitarySubCategoryTypes.WC && Math.Abs(parent.Angle) > 1)
            {
                var rotZ = parent.GlobalConnector.RotationZ;
                object1.GlobalConnector.RotationZ = rotZ;

                var orientation = Priteza.Geom2D.Vector2D.OrtX.Rotate(rotZ * Math.PI / 180.0);

                object1.GlobalConnector.Location = parent.GlobalConnector.Location + new Vector3D((parent.Width - object2Width) / 2 * orientation, 0);

                location2D = object1.Location.ToPointXY();
                locationZOffset = 0;
            }
            else if (type == SanitarySubCategoryTypes.Bathtub && Math.Abs(parent.Angle) > 1 && newConnector is SideFaceConnector sideFaceConnector)
            {
                var parentCenter = parent.GetShapeOnGround().GetBounds().Center;

                Line2D connectorLine = new Line2D(sideFaceConnector.Face.GlobalStartPoint, sideFaceConnector.Face.GlobalEndPoint);
                Point2D projection = connectorLine.GetProjection(parentCenter);
                var distanceFromStartPoint = sideFaceConnector.Face.GlobalStartPoint.Distance(projection);

                double distanceAlongTheWall = distanceFromStartPoint;

                location2D = new Point2D(distanceAlongTheWall - object2Width / 2, 0);
                locationZOffset = 0;
                object1.Angle = 0;
            }
            else
            {
                // A shower drain parent outside a drain group, on a connector of known length, is
                // kept on the face. If it starts before 0, it moves to 50. If it would end past
                // the length, its start becomes length - width - 50. For example, a length of
                // 2000, a width of 300 and a start of 1800 give 1650.
                if (type == SanitarySubCategoryTypes.ShowerDrain && !(parent.Group is ShowerDrainGroup)
                    && !double.IsNaN(object1.Connector.Length))
                {
                    //make sure the object1 stays on the face
                    var temp = location2D;
                    if (temp.X + locationZOffset < 0)
                    {
                        location2D = new Point2D(50, temp.Y);
                    }
                    else if (object1.Width + temp.X + locationZOffset > object1.Connector.Length)
                    {
                        location2D = new Point2D(object1.Connector.Length - object1.Width - 50, temp.Y);
                        locationZOffset = 0;
                    }
                }
                object1.SetGlobalProperties(newConnector);

                
                if (type == SanitarySubCategoryTypes.Basin && Math.Abs(parent.Angle) > 1)
                {
                    var rotZ = parent.GlobalConnector.RotationZ;
                    object1.GlobalConnector.RotationZ = rotZ;
                }
            }

            double height;
            // Height by set type. Mixers use the wall-based height and toilets the 1000-centered
            // height. Shower trays use the parent's top, or at least 30 above it for free-standing
            // drains. Basins use the parent's top, or 0 for a floor-mounted armature taller than
            // the basin. Any other type rejects the placement.
            switch (setType)
            {
                case SaniObjectType.ShowerMixerBath:
                    height = CalculateBasinHeight(parent, object1);
                    break;
                case SaniObjectType.Basin:
                    var type2 = object1.SanitaryObject.GetObjectType();
                    if (type2.MountingType == MountingTypes.Floor && object1.Height > parent.Height)
                    {
                        height = 0;
                    }
                    else
                    {
                        height = CalculateTapHeight(parent);
                    }
                    // For a basin in a group whose DistanceY exceeds 49, the tap height snaps to
                    // the top of a group mural that is at least as wide and thick as the basin and
                    // lies within 100. For example, 850 snaps to a mural top of 900. The last
                    // qualifying mural wins.
                    if (type2.MountingType != MountingTypes.FreeStanding && parent.Group != null && height > 0 && parent.DistanceY > 49)
                    {
                        foreach (var mural in parent.Group.Murals)
                        {
                            if (mural.Width < parent.Width)
                            {
                                continue;
                            }

                            if (mural.Thickness < parent.Thickness)
                            {
                                continue;
                            }

                            var muralHeight = mural.Height + mural.MountingHeight;
                            if (Math.Abs(muralHeight - height) < 100)
                            {
                                height = muralHeight;
                            }
                        }
                    }
                    break;
                case SaniObjectType.Toilet:
                    height = CalculateToiletHeight(parent, object1.Height);
                    break;
                case SaniObjectType.ShowerDrain:
                    if (object1.SanitaryObject.GetObjectType().MountingType == MountingTypes.FreeStanding)
                    {
                        height = System.Math.Max(object1.MountingHeight, parent.Height + parent.MountingHeight + 30);
                    }
                    else
                    {
                        height = parent.Height + parent.MountingHeight;
                    }
                    break;
                default:
                    return false;
            }

            // A NaN height, such as from a wall height that cannot be found or a toilet that would
            // sit too low, rejects the placement before the location is written. The connector set
            // above stays on object1.
            if (double.IsNaN(height))
            {
                return false;
            }

            var newLocation = new Point3D(location2D, height) + Vector3D.OrtX * locationZOffset;

            // A mixer near the bottom of a wall face with a tiled master region is shifted so that
            // its snap point falls on minX or maxX of the range returned by GetTileRange for the
            // tiled region under its center. Each candidate is dropped if the object would leave
            // the span around the current center, and the closer valid one wins. Only the first
            // tiled region that contains the center is used.
            if (newConnector is SideFaceConnector sideFaceConnectorWall && setType == SaniObjectType.ShowerMixerBath && newLocation.Y < 10)
            {
                if (sideFaceConnectorWall.Face?.Surface!=null && sideFaceConnectorWall.Face.Surface.MainRegion.IsMaster)
                {    
                    Point3D pointAtCenterOfObject = newLocation + object2Width/2 * Vector3D.OrtX;
                    Point2D pointAtCenterOfObject2D = new Point2D(pointAtCenterOfObject.X, pointAtCenterOfObject.Z);
                    foreach (Region subRegion in sideFaceConnectorWall.Face.Surface.MainRegion.RegionsInHiererhy)
                    {
                        if (subRegion.Area != null)
                        {
                            if (subRegion is TiledRegion tiledRegion)
                            {
                                if (subRegion.Area.Contains(pointAtCenterOfObject2D))
                                {
                                    float tileWidth = tiledRegion.SizeOfRotatedTileWithJoints.Width;
                                    var joint = tiledRegion.JointSettings.CalculateInnerJoint(tiledRegion.TilingSchema.MainTile);
                                    (double minX, double maxX) = ApertureFitCommand.GetTileRange(tiledRegion, pointAtCenterOfObject2D.X, joint, tileWidth);

                                    double leftLimit = pointAtCenterOfObject2D.X - objectSpaceToBePlaced.Width / 2;
                                    double rightLimit = pointAtCenterOfObject2D.X + objectSpaceToBePlaced.Width / 2;

                                    double newMinXPointAtCenterOfObject = minX - object2WidthHalf;
                                    double newMaxXPointAtCenterOfObject = newMinXPointAtCenterOfObject + object2Width;
                                    double newMiddleAtCenterOfObject = (newMinXPointAtCenterOfObject + newMaxXPointAtCenterOfObject) / 2;
                                    if (newMinXPointAtCenterOfObject < leftLimit || newMaxXPointAtCenterOfObject > rightLimit)
                                    {
                                        newMiddleAtCenterOfObject = double.NaN;
                                    }

                                    double newMinXPointAtCenterOfObject2 = maxX - object2WidthHalf;
                                    double newMaxXPointAtCenterOfObject2 = newMinXPointAtCenterOfObject2 + object2Width;
                                    double newMiddleAtCenterOfObject2 = (newMinXPointAtCenterOfObject2 + newMaxXPointAtCenterOfObject2)/2;
                                    if (newMinXPointAtCenterOfObject2 < leftLimit || newMaxXPointAtCenterOfObject2 > rightLimit)
                                    {
                                        newMiddleAtCenterOfObject2 = newMiddleAtCenterOfObject;
                                    }

                                    if (!double.IsNaN(newMiddleAtCenterOfObject))
                                    {
                                        if (!double.IsNaN(newMiddleAtCenterOfObject2))
                                        {
                                            var newLeftX = Math.Abs(pointAtCenterOfObject2D.X - newMiddleAtCenterOfObject2) < Math.Abs(pointAtCenterOfObject2D.X - newMiddleAtCenterOfObject) ?
                                                newMinXPointAtCenterOfObject2 :
                                                newMinXPointAtCenterOfObject;
                                            newLocation = new Point3D(newLeftX, newLocation.Y, newLocation.Z);
                                            break;
                                        }
                                        else
                                        {
                                            newLocation = new Point3D(newMinXPointAtCenterOfObject, newLocation.Y, newLocation.Z);
                                            break;
                                        }
                                    }
                                    else if (!double.IsNaN(newMiddleAtCenterOfObject2))
                                    {
                                        newLocation = new Point3D(newMinXPointAtCenterOfObject2, newLocation.Y, newLocation.Z);
                                    }
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            // Objects on side faces are then snapped to that face's surface.
            object1.Location = newLocation;

            if (object1.Connector is SideFaceConnector faceConnector2)
            {
                PlacementCommand.SnapToSurface(object1, faceConnector2.Face.Surface);
            }

            return true;
        }

        /// <summary>
        /// Takes the wall height from the Mural or Wall that the group's connector sits on when the
        /// parent is grouped and connected, and otherwise from the parent's own connector. Without
        /// a wall height the result is NaN. Ceiling-mounted objects hang from the wall top. Others
        /// use their default mounting height, lowered so their top fits under the wall, or for
        /// top-face parents raised by the wall height.
        /// </summary>
        private static double CalculateBasinHeight(RoomElement parent, RoomObject child)
        {
            double wallHeight = Double.NaN;
            //if the parent is the original wall in group
            if (parent.Group != null && parent.Group.Connector != null && parent.Group.Connector.Parent != null)
            {
                var elem = parent.Group.Connector.Parent as Mural;
                if (elem != null)
                {
                    wallHeight = elem.Height;
                }
                var wall = parent.Group.Connector.Parent as Wall;
                if (wall != null)
                {
                    wallHeight = wall.Height;
                }
            }
            else
            {
                var elem = parent.Connector.Parent as Mural;
                if (elem != null)
                {
                    wallHeight = elem.Height;
                }
                var wall = parent.Connector.Parent as Wall;
                if (wall != null)
                {
                    wallHeight = wall.Height;
                }
            }
            double height = System.Double.NaN;
            if (!double.IsNaN(wallHeight))
            {
                height = child.GetDefaultMountingHeight();
                if (child.SanitaryObject.GetObjectType().MountingType == MountingTypes.Ceiling)
                {
                    return wallHeight - child.Height;
                }
                // For example, a default of 1100 and a child 1200 high reach 2300. Under a 2200
                // wall, a side-face parent gives 1000, while a top-face parent gives 1100 + 2200 =
                // 3300.
                var maxHeight = height + child.Height;
                if (maxHeight > wallHeight)
                {
                    if (parent.Connector is TopFaceConnector)
                    {
                        height = height + wallHeight;
                    }
                    else
                    {
                        height = height - (maxHeight - wallHeight);
                    }
                }
            }
            return height;
        }

        private static double CalculateTapHeight(IConnectable item)
        {
            // The top of the item, its mounting height plus its own height.
            return item.Height + item.MountingHeight;
        }

        /// <summary>
        /// Centers the child at 1000. In a group with murals, it is kept 30 below the top of the
        /// first mural, and NaN is returned if that puts it under 100 above the parent's top. For
        /// example, a child 200 high gives 900, and a mural top of 1100 lowers it to 870, which
        /// passes for a parent top of 700 because 870 is at least 800.
        /// </summary>
        private static double CalculateToiletHeight(RoomElement parent, double childHeight)
        {
            const double SoapHeight = 1000;

            double height = SoapHeight - childHeight / 2;
            if (parent.Group != null && parent.Group.Murals.Count > 0)
            {
                var mural = parent.Group.Murals[0];
                var testHeight = mural.GlobalMountingHeight + mural.Height - childHeight - 30;
                var parentTopHeight = parent.GlobalMountingHeight + parent.Height + 100;
                if (height > testHeight)
                {
                    height = testHeight;
                }

                if (height < parentTopHeight)
                {
                    return double.NaN;
                }
            }
            return height;
        }

        /// <summary>
        /// Gets the possible template objects from the list
        /// </summary>
        /// <param name="type">The sanitary sub category.</param>
        /// <returns>A list of the template objects.</returns>
        private List<List<string>> GetSetObjectsFor(SanitarySubCategoryTypes type)
        {
            // Only bath armatures have description groups. Every other subcategory returns null,
            // meaning no filtering.
            if (type == SanitarySubCategoryTypes.BathArmature)
            {
                return this.GetBathSetObjects();
            }
            return null;
        }

        private List<List<string>> GetSetObjectsFor(SanitaryObjectType type)
        {
            // A null type and the wall-mounted shower armature and shower set descriptions get no
            // groups. Any other type gets all groups, but only when its description is in one of
            // them.
            if (type == null)
            {
                return null;
            }
            if (type.Description == FrameworkStrings.SHOWER_ARMATURE_WALL_MOUNTED)
            {
                return null;
            }
            if (type.Description == FrameworkStrings.ARMATURE_SHOWER_SET)
            {
                return null;
            }
            var grouped = GetBathSetObjects();
            foreach (var objects in grouped)
            {
                if (objects.Contains(type.Description))
                {
                    return grouped;
                }
            }
            return null;
        }

        private List<List<string>> GetBathSetObjects()
        {
            // Three groups: one shower head, then body spray with wall holder, then the mixer
            // descriptions from ShowerDrainNumber. New lists are built on every call, so callers
            // may change them, as GetPlaceableObjects does.
            var grouped = new List<List<string>>();
            var numbers = new List<string>() { FrameworkStrings.SHOWER_HEAD_SHOWER_BATH };
            grouped.Add(numbers);
            numbers = new List<string>(){
                FrameworkStrings.ADJUSTABLE_SHOWER_BODY_SPRAY,
                FrameworkStrings.WALL_HOLDER_FOR_SHOWER_SHOWER_BATH
            };
            grouped.Add(numbers);
            grouped.Add(ShowerDrainNumber());
            return grouped;
        }

        private List<string> ShowerDrainNumber()
        {
            // Six mixer descriptions. They form the third bath group and decide which objects
            // FixOrientation moves.
            return new List<string>(){
                FrameworkStrings.TWO_HANDLE_SHOWER_FAUCET_WALL_MOUNTED,
                FrameworkStrings.SHOWER_BLENDER_OPEN_WIRING,
                FrameworkStrings.SHOWER_BLENDER__CONCEALED_INSTALLATION,
                FrameworkStrings.SHOWER_BLENDER_ROUND_FLUSH_MOUNTING,
                FrameworkStrings.SURFACE_MOUNTED_THERMOSTATIC_MIXER_SHOWER,
                FrameworkStrings.THERMOSTATIC_MIXER_SHOWER_FLUSH_MOUNTING
            };
        }
    }
}
