/*
 * Breaks a room object whose 3D model is a group of parts into a GroupObject made of separate room
 * objects. CanBeGrouped decides whether this applies. DoCommand clones the model, takes its parts
 * from GetLeafChildren, and reconnects socket-connected elements. It builds one positioned
 * RoomObject per non-empty part and adds each to the group, then gives the group the original's
 * connector and name and removes the original. A RemoveRoomObjectCommand per component goes into
 * the returned undo. The components are kept, so a later run reuses the same instances.
 * EnumerateComponents builds the same components without touching the room.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Impacts;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace ApertureCommands {
    internal class GroupObjectsCommand : RoomCommandBase3 {
        /// <summary>
        /// The group is created once in the constructor, so every run of the command adds
        /// components to this same group instance.
        /// </summary>
        private readonly Priteza.Datamodel.Architect.GroupObjects.GroupObject groupObject;

        public GroupObjectsCommand(string name, RoomObject roomObject) : base(name) {
            if (roomObject == null) {
                throw new NullReferenceException();
            }

            RoomObject = roomObject;
            RoomObjectComponents = new List<RoomObject>();
            groupObject = new GroupObject();
        }

        private RoomObject RoomObject { get; set; }

        /// <summary>
        /// This list is empty on the first run and filled there. Later runs match its entries to
        /// the parts by index instead of creating new objects.
        /// </summary>
        private List<RoomObject> RoomObjectComponents { get; set; }

        /// <summary>
        /// This is true only for the Others, BowlsLavabos and ShowerTray categories. It is false
        /// when the object has no sanitary object or its subcategory or category is missing.
        /// </summary>
        private bool ShowWholeGroupDimensions {
            get {
                var sanitaryObjectType = RoomObject.SanitaryObject?.GetObjectType();
                if (sanitaryObjectType == null) {
                    return false;
                }

                var type = sanitaryObjectType.SubCategory?.Category?.Type;
                if (type == null) {
                    return false;
                }

                switch (type) {
                    case SanitaryCategoryTypes.Others:
                    case SanitaryCategoryTypes.BowlsLavabos:
                    case SanitaryCategoryTypes.ShowerTray: return true;
                    default: return false;
                }
            }
        }

        /// <summary>
        /// Grouping needs a current room, an object that is not already in a group and is not an
        /// Impact, and an Object3DGroup model with at least two leaf children.
        /// </summary>
        public static bool CanBeGrouped(RoomObject roomObject) {
            if (roomObject == null) {
                return false;
            }

            if (Priteza.Framework.Get.CurRoom == null) {
                return false;
            }

            if (roomObject.Group != null || roomObject is Impact) {
                return false;
            }

            if (!(roomObject.Object3D is Object3DGroup)) {
                return false;
            }

            return HasSeveralChildren((Object3DGroup)roomObject.Object3D);
        }

        protected override Command DoCommand() {
            if (!CanBeGrouped(RoomObject)) {
                return Command.DoNothing;
            }

            using (new WaitCursor()) {
                var directCommand = new UndoCumulativeCommand(this);
                // The model is cloned so the parts are read from a copy. sourceBox is the bounds
                // of the whole model and is the origin for each part's offset.
                var @object = ((Object3DGroup)RoomObject.Object3D).Clone();
                var sourceBox = @object.CalculateBoundingBox();
                var parts = GetLeafChildren((Object3DGroup)@object);
                ReconnectSocketElements(directCommand, RoomObject);
                EffectiveRoom.GroupObjects.Add(groupObject);
                if (RoomObjectComponents.Count == 0) {
                    foreach (var part in parts) {
                        var object3D = part.Clone();
                        var componentBox = object3D.CalculateBoundingBox();
                        // Parts with an empty bounding box are skipped, so there can be fewer
                        // components than parts.
                        if (componentBox.IsEmpty) {
                            continue;
                        }

                        // The clone is divided by the object's scale factors because the new
                        // RoomObject carries those same factors. For example, ScaleWidth 2 shrinks
                        // the part by 0.5, and the component's ScaleWidth 2 restores it.
                        object3D.Scale(1.0 / RoomObject.ScaleWidth, 1.0 / RoomObject.ScaleThickness,
                            1.0 / RoomObject.ScaleHeight);
                        var roomObject = new RoomObject(object3D, null);
                        roomObject.ScaleWidth = RoomObject.ScaleWidth;
                        roomObject.ScaleHeight = RoomObject.ScaleHeight;
                        roomObject.ScaleThickness = RoomObject.ScaleThickness;
                        PositionComponent(RoomObject, roomObject, componentBox, sourceBox);
                        RoomObjectComponents.Add(roomObject);
                        AddComponent(roomObject);
                        // Each added component gets a removal command in the undo, so undoing
                        // takes it out again.
                        directCommand.Add(new RemoveRoomObjectCommand(roomObject));
                    }
                } else {
                    for (var i = 0; i < RoomObjectComponents.Count; i++) {
                        var componentBox = parts[i].CalculateBoundingBox();
                        PositionComponent(RoomObject, RoomObjectComponents[i], componentBox, sourceBox);
                        AddComponent(RoomObjectComponents[i]);
                        directCommand.Add(new RemoveRoomObjectCommand(RoomObjectComponents[i]));
                    }
                }

                // The group takes the original's global connector parameters and a copy of its
                // connector, so it is placed where the original object was.
                RoomObject.GlobalConnector.SetParametersTo(groupObject.GlobalConnector);
                groupObject.Connector = RoomObject.Connector.Copy();
                groupObject.SetupLocation(true);
                groupObject.Name = RoomObject.Name;
                groupObject.Details.ShowWholeGroupDimensions = ShowWholeGroupDimensions;
                Enumerator.RegisterNewInstance(groupObject);
                // The removal of the original object is inserted last, after its connected sockets
                // were moved and the group was set up.
                directCommand.Insert(CreateRemoveRoomObjectCommand(RoomObject, true, -1, null, true, true));
                return directCommand;
            }
        }

        /// <summary>
        /// Elements attached to the object that use a SocketConnector are moved onto the nearest
        /// connector. The candidate connectors come from the object, the attached elements and all
        /// their children. Each ConnectorLocationCommand is performed at once, and its result is
        /// inserted into the caller's undo.
        /// </summary>
        private void ReconnectSocketElements(UndoCumulativeCommand command, RoomObject roomObject) {
            var connectedElements = ConnectorUtil.GetConnectedElements(roomObject, roomObject.Room);
            if (connectedElements == null || connectedElements.Count == 0) {
                return;
            }

            var elements = new List<RoomElement> { roomObject };
            elements.AddRange(connectedElements);
            for (var i = 0; i < connectedElements.Count; i++) {
                elements.AddRange(RoomShell.GetAllChildren(connectedElements[i]));
            }

            var allConnectors = ConnectorUtil.GetAllConnectors(roomObject.Room, elements, true);
            for (var i = connectedElements.Count - 1; i >= 0; i--) {
                if (!(connectedElements[i].Connector is SocketConnector)) {
                    continue;
                }

                var roomElement = connectedElements[i];
                // The nearest connector is chosen by the element's current location projected to
                // XY.
                var nearestConnector =
                    ConnectorUtil.GetNearestConnector(allConnectors, roomElement.GlobalConnector.Location.ToPointXY());
                if (nearestConnector != null) {
                    command.Insert(new ConnectorLocationCommand(roomElement, roomElement.GlobalConnector.Location,
                            nearestConnector, default(RoomElement.UserLocationTypes))
                        .Perform());
                }
            }
        }

        private void AddComponent(RoomObject roomObject) {
            groupObject.Add(roomObject);
            Enumerator.RegisterNewInstance(roomObject);
            ChangeManager.Invalidate(roomObject, ChangeAspect.Extension);
        }

        /// <summary>
        /// The component takes the source's placement, then moves by the offset between the two
        /// boxes' minimum corners. The XY part of that offset is rotated by the component's Angle,
        /// converted from degrees to radians, and the Z part is added unrotated. Example:
        /// componentBox.MinX 0.3 and sourceBox.MinX 0.1 give dx 0.2 before rotation.
        /// </summary>
        private static void PositionComponent(RoomObject source, RoomObject component, BoundingBox componentBox,
            BoundingBox sourceBox) {
            source.GlobalConnector.SetParametersTo(component.GlobalConnector);
            component.Connector = source.Connector.Copy();
            var dx = componentBox.MinX - sourceBox.MinX;
            var dy = componentBox.MinY - sourceBox.MinY;
            var dz = componentBox.MinZ - sourceBox.MinZ;
            var offset = new Vector2D(dx, dy).Rotate(component.Angle * 3.1415926535897931 / 180.0);
            component.Location += new Vector3D(offset.X, offset.Y, dz);
        }

        /// <summary>
        /// This is the same construction as the first-run loop in DoCommand, done lazily. It
        /// registers nothing and adds nothing to a room or group. The cast throws if the object's
        /// model is not an Object3DGroup.
        /// </summary>
        public static IEnumerable<RoomObject> EnumerateComponents(RoomObject roomObject) {
            var model = (Object3DGroup)roomObject.Object3D;
            var sourceBox = model.CalculateBoundingBox();
            var parts = GetLeafChildren(model);
            foreach (var part in parts) {
                var partModel = part.Clone();
                var componentBox = partModel.CalculateBoundingBox();
                if (componentBox.IsEmpty) {
                    continue;
                }

                partModel.Scale(1.0 / roomObject.ScaleWidth, 1.0 / roomObject.ScaleThickness,
                    1.0 / roomObject.ScaleHeight);
                var component = new RoomObject(partModel, null);
                component.ScaleWidth = roomObject.ScaleWidth;
                component.ScaleHeight = roomObject.ScaleHeight;
                component.ScaleThickness = roomObject.ScaleThickness;
                PositionComponent(roomObject, component, componentBox, sourceBox);
                yield return component;
            }
        }

        /// <summary>
        /// The method descends while a group has exactly one child and that child is a group, then
        /// returns the children collection itself, not a copy. Example: G{G2{a,b}} yields {a,b},
        /// while G{a, G2{b,c}} yields {a, G2} unchanged.
        /// </summary>
        protected internal static Object3DCollection GetLeafChildren(Object3DGroup group) {
            foreach (var child in group.Children) {
                if (group.Children.Count == 1 && child is Object3DGroup) {
                    return GetLeafChildren((Object3DGroup)child);
                }
            }

            return group.Children;
        }

        private static bool HasSeveralChildren(Object3DGroup group) {
            if (GetLeafChildren(group).Count < 2) {
                return false;
            }

            return true;
        }
    }
}
