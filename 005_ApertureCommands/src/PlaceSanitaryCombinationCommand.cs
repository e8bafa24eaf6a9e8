/*
 * Places a sanitary object combination, or a copy of a prebuilt group, into a room as an undoable
 * command. DoCommand takes the connector nearest the pick point and moves it to the target point.
 * It then follows one of three paths: it clones the base group through CreateGroupCommand2, copies
 * and positions that group by hand, or builds and places the combination itself. On the
 * combination path it adjusts heights, registers the new instances and, for the current room,
 * records the mural, remove and ungroup steps in one cumulative undo. The static helpers add a
 * bathtub foot space and an LED border edge, and ReattachMuralObjectConnector rebinds the mural
 * object after positioning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Common;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Framework;
using Priteza.Framework.Materials;
using BorderTools = Priteza.Geom2D.Shapes.BorderTools;

namespace ApertureCommands {
    /// <summary>
    /// Holds one placement request; all work happens in DoCommand, so the stored combination is
    /// changed in place when the command runs.
    /// </summary>
    public class PlaceSanitaryCombinationCommand : GroupCommandBase {
        /// <summary>
        /// Target point in room coordinates; it becomes the connector's location once converted
        /// into the connector's local frame.
        /// </summary>
        private readonly Point2D targetPoint;
        /// <summary>
        /// Point used only to choose the nearest connector.
        /// </summary>
        private readonly Point2D pickPoint;
        private readonly ObjectCombination combination;
        private readonly Room targetRoom;

        /// <summary>
        /// Only stores its arguments.
        /// </summary>
        public PlaceSanitaryCombinationCommand(Room room, Point2D pickPoint, Point2D targetPoint, ObjectCombination combination) : base(string.Empty) {
            targetRoom = room;
            this.targetPoint = targetPoint;
            this.pickPoint = pickPoint;
            this.combination = combination;
        }

        /// <summary>
        /// Returns Command.DoNothing when no connector is found and whenever the room is not the
        /// current room. Otherwise it returns an UndoCumulativeCommand, either from the base-group
        /// branch or from the combination branch at the end.
        /// </summary>
        protected override Command DoCommand() {
            Room room = targetRoom;
            bool isCurrentRoom = room == Get.CurRoom;

            // A non-current room with no wall faces is swapped for the current room, and from then
            // on it is treated as the current room.
            if (!isCurrentRoom && room.WallFaces.Count == 0) {
                room = Get.CurRoom;
                isCurrentRoom = true;
            }

            // A null room gives a null connector, so the command then does nothing.
            AbstractConnector connector = room != null ? ConnectorUtil.GetNearestConnectorWithoutTops(room, pickPoint, false, false) : null;

            if (connector == null) {
                return Command.DoNothing;
            }

            // The target point is lifted to Z = 0 and mapped into connector-local space with the
            // inverse connector matrix.
            connector.Location = connector.Matrix.Inverse.Transform(new Point3D(targetPoint, 0d));

            // Combination parts are built here only when no base group is supplied; the base-group
            // paths below copy an existing group instead.
            if (combination.BaseGroup == null) {
                // Only a bathtub with a mural object is positioned on its side face here. Other
                // connector types skip this block.
                if (combination.MuralObject != null && combination.SaniType == SaniObjectType.BathTub) {
                    SideFaceConnector connector2 = connector as SideFaceConnector;

                    if (connector2 != null) {
                        combination.MuralObject.Connector = connector.Copy();
                        Point3D location = combination.MuralObject.Connector.Location;

                        // d1 is the Y offset and d2 the X offset of the mural object from the face
                        // start; both begin at the enlarge size from the settings.
                        double enlargeMuralSize = Get.PritezaSettings.ImmureBathtubsEnlargeSize;
                        double d1 = enlargeMuralSize;
                        double d2 = enlargeMuralSize;
                        // A NaN segment length falls back to the full face length. Example: face
                        // 3000, object width 1700 gives 1300 of free space.
                        double freeSpaceInMural =
                            (double.IsNaN(combination.MuralSegmentLength) ? connector2.Face.Length : combination.MuralSegmentLength) -
                            combination.MuralObject.Width;

                        // When the free space minus the enlargement on both sides is below the
                        // layout threshold, d2 becomes half the free space, which centres the
                        // object. Example: free 300, enlarge 100 leaves 100; if that is under the
                        // threshold, d2 = 150.
                        if (freeSpaceInMural - 2 * enlargeMuralSize <
                            AutoLayoutParams.Instance.BathMuralLengthDifference) {
                            d2 = freeSpaceInMural / 2;
                        }

                        // Compares the distance to the face start with the space left past the
                        // object. Example: face 3000, width 1700, X 500 gives 500 <= 2500 - 1700 =
                        // 800, so the object goes at the start. X 1000 gives 1000 <= 300, which is
                        // false, so it goes at the end.
                        bool placeAtStart =
                            connector.Location.X <= (connector2.Face.Length - connector.Location.X) -
                            combination.MuralObject.Width;
                        combination.MuralObject.Connector.Location = placeAtStart
                            ? new Point3D(d2, d1, location.Z)
                            : new Point3D((connector2.Face.Length - combination.MuralObject.Width) - d2, d1, location.Z);
                        combination.MuralObject.SetGlobalProperties(combination.MuralObject.Connector);
                        // The main object uses the same X offset as the mural object.
                        combination.MainObjectDistanceX = d2;
                    }
                }

                // A shower is anchored directly at the connector only when its first main object
                // is in the Shower subcategory.
                if (combination.SaniType == SaniObjectType.Shower && combination.MainObjects.Count > 0 && combination.MainObjects[0].SanitaryObject.GetObjectSubcategory() == Priteza.Datamodel.Architect.SanitaryObjects.SanitarySubCategoryTypes.Shower) {
                    combination.Connector = connector;
                    Point3D location = connector.Matrix.Transform(connector.Location);
                    combination.GlobalConnector.Location = location;

                    // The connector's world X axis is turned back by its own Z rotation (degrees
                    // converted to radians). The angle from the global connector's X axis to that
                    // vector becomes the combination's rotation, in degrees.
                    double angleInRadian = connector.RotationZ * Math.PI / 180d;
                    Vector3D vector3D = connector.Matrix.Transform(Vector3D.OrtX);
                    Vector3D vector2 = Matrix4D.BuildRotation(Vector3D.OrtZ, -angleInRadian).Transform(vector3D);
                    angleInRadian = combination.GlobalConnector.OrtX.GetAngle(vector2);
                    combination.GlobalConnector.RotationZ = angleInRadian * 180.0 / Math.PI;
                }

                // Builds the combination's parts for this room; each resulting mural then receives
                // the default surface material.
                combination.ConstructCombination(room, true);

                foreach (Mural mural in combination.Murals) {
                    MaterialsHelper.SetMuralDefaultSurfaceMaterial(mural);
                }
            }

            // The selection before placement is kept so that ObjectCombinationRemoveCommand can
            // restore it on undo.
            Mural previousMural = null;
            RoomObject previousRoomObject = null;

            if (isCurrentRoom) {
                previousMural = room.CurrentMural;
                previousRoomObject = room.CurrentRoomObject;

                // Current room with a base group: a deep clone is placed, so the stored base group
                // stays unchanged and can be placed again.
                if (combination.BaseGroup != null) {
                    UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand(this);
                    var clonedGroup = (GroupObject)combination.BaseGroup.DeepClone();

                    // An interior group with mounting height below 600 and height below 1500 gets
                    // Z = 1000. Every other group keeps its own global mounting height.
                    if (combination.SaniType == SaniObjectType.Interior && combination.BaseGroup.MountingHeight < 600 && combination.BaseGroup.Height < 1500) {
                        connector.Location = new Point3D(connector.Location.X, connector.Location.Y, 1000);
                    } else {
                        connector.Location = new Point3D(connector.Location.X, connector.Location.Y, clonedGroup.GlobalMountingHeight);
                    }

                    // The creation runs at once with undo, and its undo step is the only entry in
                    // the returned cumulative command.
                    undoCumulativeCommand.Insert(new CreateGroupCommand2(clonedGroup, connector, true).InvokeWithUndo(true));

                    return undoCumulativeCommand;
                }
            }

            // For side-face connectors, the face surface thickness at the connector location is
            // read at the projected local point.
            SideFaceConnector sideFaceConnector = connector as SideFaceConnector;
            if (sideFaceConnector != null) {
                Point2D projectedPoint = sideFaceConnector.Face.Surface.ProjectLocal(connector.Location);
                double thicknessOfPoint = sideFaceConnector.Face.Surface.GetThickness(projectedPoint, false);

                // Shower and interior murals keep the unshifted Y. For the other types, Y moves
                // outward by the thickness; NaN means no thickness is known and nothing changes.
                bool isCreatingMuralLeftover = combination.MuralType == SaniMuralTypes.Shower || combination.MuralType == SaniMuralTypes.Interior;

                if (!double.IsNaN(thicknessOfPoint) && !isCreatingMuralLeftover) {
                    connector.Location = new Point3D(connector.Location.X, connector.Location.Y + thicknessOfPoint, connector.Location.Z);
                }
            }

            // The current-room base-group case has already returned, so this branch runs only for
            // a non-current room. No undo is recorded for it.
            if (combination.BaseGroup != null) {
                var grClone = (GroupObject)combination.BaseGroup.DeepClone();
                // Z is taken from the clone's global mounting height before the clone's global
                // properties are set from the connector.
                connector.Location = new Point3D(connector.Location.X, connector.Location.Y, grClone.GlobalMountingHeight);
                grClone.SetGlobalProperties(connector);
                grClone.Connector = connector.Copy();

                // A shower drain group gets the same rotation derivation as the shower branch
                // above.
                if (grClone is ShowerDrainGroup) {
                    double angleInRadian2 = connector.RotationZ * Math.PI / 180d;
                    Vector3D vector3D = connector.Matrix.Transform(Vector3D.OrtX);
                    Vector3D vector2 = Matrix4D.BuildRotation(Vector3D.OrtZ, -angleInRadian2).Transform(vector3D);
                    angleInRadian2 = grClone.GlobalConnector.OrtX.GetAngle(vector2);
                    grClone.GlobalConnector.RotationZ = angleInRadian2 * 180.0 / Math.PI;
                }


                GroupObject groupObject = grClone;
                List<RoomElement> allSubgroupsChildren = groupObject.GetAllSubgroupsChildren();

                // Each descendant's current global location is read as an offset from the group
                // origin. That offset is rotated by the group's Z rotation and added to the group
                // location.
                foreach (var roomElement in allSubgroupsChildren) {
                    Vector3D globalTranslation = new Vector3D(roomElement.GlobalConnector.Location);

                    // Elements not attached to another element of this group are re-anchored on a
                    // copy of the placement connector and inherit the group's location and origin
                    // types. Nested elements keep their parent connector.
                    if (roomElement.Connector == null || roomElement.Connector.Parent == null || !allSubgroupsChildren.Contains(roomElement.Connector.Parent)) {
                        roomElement.Connector = connector.Copy();
                        roomElement.SetUserLocationType(groupObject.UserLocationType);
                        roomElement.Connector.UserOriginType = groupObject.Connector.UserOriginType;
                    }

                    Vector2D vector2D3 = new Vector2D(globalTranslation.X, globalTranslation.Y).Rotate(groupObject.GlobalConnector.RotationZ*Math.PI/180.0);
                    roomElement.GlobalConnector.Location = groupObject.GlobalConnector.Location + new Vector3D(vector2D3, globalTranslation.Z);
                    roomElement.GlobalConnector.RotationZ = roomElement.GlobalConnector.RotationZ + groupObject.GlobalConnector.RotationZ;
                    // The summed rotation is reduced modulo 360. Example: 300 + 90 = 390 gives 30.
                    // C# % keeps the sign, so -30 stays -30.
                    roomElement.GlobalConnector.RotationZ = roomElement.GlobalConnector.RotationZ % 360;

                    // The local connector is recomputed from the new global location, so both
                    // frames agree before the location is invalidated.
                    roomElement.Connector.Location = roomElement.LocalConnectorMatrix.Inverse.Transform(roomElement.GlobalConnector.Location);
                    roomElement.Connector.RotationZ = roomElement.Angle;

                    GroupObject groupObject2 = roomElement as GroupObject;

                    // Nested groups lay out their own children from the updated position.
                    if (groupObject2 != null) {
                        groupObject2.SetupLocation(true);
                    }

                    roomElement.InvalidateLocation();
                }

                // The clone is added to the room, laid out and registered; the caller gets no undo
                // step for it.
                room.GroupObjects.Add(grClone);
                grClone.SetupLocation(true);
                Enumerator.RegisterNewInstance(grClone);

                return Command.DoNothing;
            }

            // From here on the combination itself is placed.
            combination.Connector = connector;
            combination.SetGlobalProperties(connector);

            // SetElementsConnector is skipped only when all three hold: shower, tray shower type
            // and shower mural.
            if (combination.SaniType != SaniObjectType.Shower ||
                combination.ShowerType != ShowerTypes.Tray ||
                combination.MuralType != SaniMuralTypes.Shower) {
                combination.SetElementsConnector();
            }

            // Non-shower main objects are raised by the sanitary mounting offset computed from
            // their current height.
            if (combination.SaniType != SaniObjectType.Shower) {
                foreach (RoomObject roomObject2 in combination.MainObjects) {
                    roomObject2.MountingHeight +=
                        PlacementCommand.GetSanitaryMountingOffset(roomObject2, roomObject2.MountingHeight);
                }
            } else if (combination.ShowerType == ShowerTypes.Tray && combination.MainObjects.Count > 1) {
                RoomObject roomObject3 = combination.MainObjects[1];

                if (roomObject3.Connector != null) {
                    // The object's top location point is mapped to room coordinates, and the floor
                    // thickness there raises its mounting height.
                    Point2D point2D = roomObject3.GetUserLocationPoint(RoomElement.UserLocationTypes.Top);
                    Point2D point2D2 = roomObject3.GetMatrix2D().Transform(point2D);
                    double thicknessOfPoint = room.Floor.Surface.GetThickness(point2D2, true);
                    roomObject3.MountingHeight += thicknessOfPoint;

                    SideFaceConnector sideFaceConnector2 = roomObject3.Connector as SideFaceConnector;
                    if (sideFaceConnector2 != null) {
                        // The face thickness at half the object's height is added to DistanceY,
                        // which moves the object off the face by that amount.
                        Point2D p = sideFaceConnector2.Face.Surface.ProjectLocal(new Point3D(point2D2, roomObject3.Height / 2));
                        double faceThickness = sideFaceConnector2.Face.Surface.GetThickness(p, false);
                        roomObject3.DistanceY += faceThickness;
                    }
                }
            }

            // RotationAngle is in radians and NaN means unset. Basin-and-shelf murals store the
            // negated angle in degrees, and bathtubs store the angle unchanged.
            if (combination.MuralType == SaniMuralTypes.BasinAndShelf && !double.IsNaN(combination.RotationAngle)) {
                combination.Angle = -combination.RotationAngle * 180d / Math.PI;
            } else if (combination.MuralType == SaniMuralTypes.Bathtub && combination.SaniType == SaniObjectType.BathTub && !double.IsNaN(combination.RotationAngle)) {
                combination.Angle = combination.RotationAngle * 180d / Math.PI;
            }

            // The layout must run first because ReattachMuralObjectConnector reads the mural
            // object's resulting matrix, location and angle.
            combination.SetupLocation(true);
            ReattachMuralObjectConnector();

            // The bathtub foot space is added only in the current room and only when the user
            // setting is on.
            if (isCurrentRoom && combination.SaniType == SaniObjectType.BathTub && Get.PritezaSettings.CurrentUserSettings.CreateFootSpaceForBath) {
                AddBathtubFootSpace(combination, room.Floor.Area);
            }

            // The first mural, when a mural object exists, or else the first main object decides
            // the combination's location type and connector origin type. Without either, the
            // default location type is set.
            RoomElement roomElement1 = null;

            if (combination.Murals.Count > 0 && combination.MuralObject != null) {
                roomElement1 = combination.Murals[0];
            } else if (combination.MainObjects.Count > 0 && combination.MainObjects[0] != null) {
                roomElement1 = combination.MainObjects[0];
            }

            if (roomElement1 != null) {
                if (roomElement1.UserLocationType == RoomElement.UserLocationTypes.HeightAndLine) {
                    combination.SetUserLocationType(RoomElement.UserLocationTypes.HeightAndLine);
                }

                if (roomElement1.Connector != null) {
                    combination.Connector.UserOriginType = roomElement1.Connector.UserOriginType;
                }
            } else {
                combination.SetUserLocationType();
            }

            room.GroupObjects.Add(combination);

            // The cutout is updated only after the combination is in the room and only for the
            // current room.
            if (isCurrentRoom && combination.MuralObject != null) {
                combination.MuralObject.UpdateCutOut();
            }

            var murals = combination.Murals;
            var roomObjects = combination.RoomObjects;

            // For tray showers whose first child is a ShowerDrainGroup, that group's room objects
            // are the ones selected and registered.
            if (combination.SaniType == SaniObjectType.Shower && combination.ShowerType == ShowerTypes.Tray) {
                ShowerDrainGroup showerDrainGroup = combination.Children.Count > 0 ? combination.Children[0] as ShowerDrainGroup : null;
                if (showerDrainGroup != null) {
                    roomObjects = showerDrainGroup.RoomObjects;
                }
            }

            // Interior murals are left grouped; this flag skips the ungroup step below.
            bool isInteriorMural = murals.Count > 0 && combination.MuralType == SaniMuralTypes.Interior;

            if (isCurrentRoom) {
                if (murals.Any()) {
                    PlacementCommand.SetCurrentMural(murals.First());
                }

                if (roomObjects.Any()) {
                    PlacementCommand.SetCurrentRoomObject(roomObjects.First());
                }
            }

            if (isCurrentRoom) {
                room.SetParentFaceAsCurrent(combination);
            }

            // The combination and each room object are registered in every room. Children of a
            // tray shower are registered only in the current room.
            Enumerator.RegisterNewInstance(combination);

            foreach (RoomObject roomObject in roomObjects) {
                Enumerator.RegisterNewInstance(roomObject);
            }

            if (isCurrentRoom && combination.SaniType == SaniObjectType.Shower && combination.ShowerType == ShowerTypes.Tray) {
                foreach (AbstractChild abstractChild in combination.Children) {
                    GroupObject groupObject3 = abstractChild as GroupObject;
                    if (groupObject3 != null) {
                        Enumerator.RegisterNewInstance(groupObject3);
                    } else if (abstractChild is RoomObject) {
                        Enumerator.RegisterNewInstance((RoomObject)abstractChild);
                    }
                }
            }

            // In a non-current room the placement stays in place with no undo step.
            if (!isCurrentRoom) {
                return Command.DoNothing;
            }

            UndoCumulativeCommand undoCumulativeCommand2 = new UndoCumulativeCommand(this);

            // The LED border edge for bathtubs with at least two murals is invoked directly and is
            // not added to the undo command.
            if (combination.SaniType == SaniObjectType.BathTub && combination.Murals.Count > 1 && Get.PritezaSettings.CurrentUserSettings.CreateLedLightForBath) {
                Command command = CreateBorderEdgeCommand(combination.Murals, room.Floor.Area);
                if (command != null && command != Command.DoNothing) {
                    command.BlankInvoke();
                }
            }

            // Order matters: the mural command runs first, then the remove step holding the
            // previous selection, then the ungroup. A DoNothing ungroup result is not recorded.
            undoCumulativeCommand2.Insert(new ObjectCombinationMuralCommand(combination).Perform());
            undoCumulativeCommand2.Insert(new ObjectCombinationRemoveCommand(this, combination, previousMural, previousRoomObject));

            if (!isInteriorMural) {
                Command command2 = new UngroupToParentCommand(combination).InvokeWithUndo(true);

                if (command2 != Command.DoNothing) {
                    undoCumulativeCommand2.Insert(command2);
                }
            }

            // Children and then the combination are flagged for location changes so that dependent
            // views refresh.
            foreach (AbstractChild abstractChild in combination.Children) {
                ChangeManager.Invalidate(abstractChild, ChangeAspect.ChangeLocation);
            }

            ChangeManager.Invalidate(combination, ChangeAspect.ChangeLocation);

            return undoCumulativeCommand2;
        }

        /// <summary>
        /// Does nothing for a null combination, one without murals, or one not on a side face.
        /// Otherwise it builds a foot-space mural under the first mural, sized by the user depth
        /// and height settings.
        /// </summary>
        internal static void AddBathtubFootSpace(ObjectCombination objectCombination, Area floorArea) {
            if (objectCombination == null || objectCombination.Murals.Count == 0) {
                return;
            }

            if (!(objectCombination.Connector is SideFaceConnector)) {
                return;
            }

            Mural mural = objectCombination.Murals[0];
            double bathtubFootSpaceDepth = Get.PritezaSettings.CurrentUserSettings.BathtubFootSpaceDepth;
            double bathtubFootSpaceHeight = Get.PritezaSettings.CurrentUserSettings.BathtubFootSpaceHeight;
            FreeMural freeMural = CreateSanitaryMuralCommand2.BuildMuralOutline(mural, floorArea, bathtubFootSpaceDepth, bathtubFootSpaceHeight, objectCombination.MuralObject.Width, true);

            if (freeMural != null) {
                freeMural.SetGlobalProperties(freeMural.Connector);
                objectCombination.Add(freeMural);

                // The first mural is raised and shortened by the foot-space height, so its top
                // stays where it was. Example: mounting 0 and height 600 with a 100 foot space
                // become 100 and 500.
                mural.GlobalMountingHeight += freeMural.Height;
                mural.Height -= freeMural.Height;

                SanitaryMural sanitaryMural = mural as SanitaryMural;

                // Only a SanitaryMural records the foot-space settings and the LED light flag.
                if (sanitaryMural != null) {
                    sanitaryMural.EnabledFootSpace = true;
                    sanitaryMural.FootSpaceDepth = bathtubFootSpaceDepth;
                    sanitaryMural.FootSpaceHeight = bathtubFootSpaceHeight;
                    sanitaryMural.EnabledFootSpaceLight = Get.PritezaSettings.CurrentUserSettings.CreateLedLightForBath;
                }
            }
        }

        /// <summary>
        /// Builds an edge border along the second mural's floor-facing faces, projected onto the
        /// first mural's bottom face. It returns null when there are fewer than two murals, the
        /// edge object is not found, or no face qualifies.
        /// </summary>
        internal static Command CreateBorderEdgeCommand(List<Mural> murals, Area floorArea) {
            if (murals == null || murals.Count < 2) {
                return null;
            }

            EdgeObject edgeObject = Get.EdgeDBManager.GetEdgeObjectByID(4374);

            if (edgeObject == null) {
                return null;
            }

            ConstructionFace constructionFace = murals[0].BottomFace;
            Mural mural3 = murals[1];

            List<Point2DCollection> points = new List<Point2DCollection>();
            Point2DCollection points2 = new Point2DCollection();

            // A face qualifies when the point 30 units from its midpoint, along the normalised
            // face normal, lies inside the floor area.
            foreach (ConstructionFace constructionFace2 in mural3.Faces) {
                Vector2D vector2D = constructionFace2.GlobalDirection.Normal();
                vector2D.Normalize();
                Point2D point2D = Point2D.GetMiddlePoint(constructionFace2.GlobalStartPoint, constructionFace2.GlobalEndPoint);
                point2D -= 30.0 * vector2D;

                if (floorArea.Contains(point2D)) {
                    Point2D point2D2 = constructionFace.Surface.Project(new Point3D(constructionFace2.GlobalStartPoint, 0d));
                    Point2D point2D3 = constructionFace.Surface.Project(new Point3D(constructionFace2.GlobalEndPoint, 0d));

                    // Projected segments are chained with a tolerance of 1.0: appended when they
                    // start at the chain end, prepended when they end at the chain start,
                    // otherwise a new chain begins. Example: 0→1 then 1→2 gives [0,1,2], and a
                    // later 5→6 starts a new chain.
                    if (points2.Count == 0) {
                        points2.Add(point2D2);
                        points2.Add(point2D3);
                    } else if (point2D2.Equals(points2[points2.Count - 1], 1.0)) {
                        points2.Add(point2D3);
                    } else if (point2D3.Equals(points2[0], 1.0)) {
                        points2.Insert(0, point2D2);
                    } else {
                        points.Add(points2);
                        points2 = new Point2DCollection();
                        points2.Add(point2D2);
                        points2.Add(point2D3);
                    }
                }
            }

            // The last chain is always added, even if it is empty because no face qualified.
            points.Add(points2);

            if (points.Count == 1) {
                points2 = points[0];
            } else if (points.Count == 2 && points[1].Count > 0) {
                Point2DCollection firstChain = points[0];
                Point2DCollection secondChain = points[1];

                if (firstChain[0].Equals(secondChain[secondChain.Count - 1], 1.0)) {
                    points2 = secondChain;

                    for (int index = 1; index < firstChain.Count; index++) {
                        points2.Add(firstChain[index]);
                    }
                } else {
                    // In every other case the longest chain wins: sorting is ascending by count,
                    // so the last entry is taken.
                    points.Sort((Point2DCollection left, Point2DCollection right) => left.Count.CompareTo(right.Count));
                    points2 = points[points.Count - 1];
                }
            } else {
                points.Sort((Point2DCollection left, Point2DCollection right) => left.Count.CompareTo(right.Count));
                points2 = points[points.Count - 1];
            }

            // Three or more points give a closed path and a plane-surface border command. Exactly
            // two points give an open edge border command.
            if (points2.Count > 0) {
                GeneralPath generalPath = new GeneralPath(points2);
                bool isClosed = points2.Count > 2;

                if (isClosed) {
                    generalPath.ClosePath();
                }

                BorderCreationParams borderCreationParams = new BorderCreationParams(generalPath, BorderTools.CornerTypes.Closed, BorderTools.CreatingTypes.Border, false, true, constructionFace.Surface.Reversed, null, null, null);

                if (isClosed) {
                    return new PlaneEdgeBorderCommand(CommandsStrings.CREATE_EDGE, borderCreationParams, (PlaneSurface)constructionFace.Surface, edgeObject, false);
                }

                return new CreateEdgeBorderCommand(CommandsStrings.CREATE_EDGE, borderCreationParams, constructionFace.Surface, edgeObject, false, false);
            }

            return null;
        }

        /// <summary>
        /// Does nothing without a mural object or for showers. For shower and basin-and-shelf
        /// murals, the mural object is reattached to the mural face that passes next to it.
        /// </summary>
        private void ReattachMuralObjectConnector() {
            if (combination.MuralObject == null) {
                return;
            }

            if (combination.SaniType == SaniObjectType.Shower) {
                return;
            }

            if (combination.MuralType == SaniMuralTypes.Shower || combination.MuralType == SaniMuralTypes.BasinAndShelf) {
                // Midpoint of the object's local bottom edge (half its width at Y = 0), in room
                // coordinates.
                Point2D point2D = combination.MuralObject.GetMatrix2D().Transform(new Point2D(combination.MuralObject.Width / 2.0, 0d));

                foreach (Mural mural in combination.Murals) {
                    foreach (ConstructionFace constructionFace in mural.Faces) {
                        // A squared distance below 10 means within about 3.16 units. The first
                        // matching face wins, and the current location and angle are copied so the
                        // object does not move. If no face matches, the connector is left as it
                        // is.
                        if (new Segment2D(constructionFace.GlobalStartPoint, constructionFace.GlobalEndPoint).DistanceSqr(point2D) < 10.0) {
                            combination.MuralObject.Connector = new SideFaceConnector(constructionFace);
                            combination.MuralObject.Connector.Location = combination.MuralObject.Location;
                            combination.MuralObject.Connector.RotationZ = combination.MuralObject.Angle;
                            combination.MuralObject.SetUserLocationType();

                            return;
                        }
                    }
                }
            }
        }
    }
}
