using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.DB.IDM;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Sanitary.IDM;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace ApertureCommands
{
    /// <summary>
    /// Rebuilds idm plinths
    /// </summary>
    internal class RebuildIdmPlinthsCommand : CabinetPlacementBase
    {
        /// <summary>
        /// Group object to rebuild
        /// </summary>
        Priteza.Datamodel.Architect.GroupObjects.GroupObject mTarget;

        /// <summary>
        /// Room objects to rebuild. If null, the mTarget will be used
        /// </summary>
        List<RoomObject> mRoomObjects;

        /// <summary>
        /// creates command for single group object
        /// </summary>
        /// <param name="target"></param>
        public RebuildIdmPlinthsCommand(Priteza.Datamodel.Architect.GroupObjects.GroupObject target) : base("RebuildIdmPlinths")
        {
            // Only the group is stored, so the carcase list is derived from it when DoCommand
            // first runs.
            mTarget = target;
        }

        /// <summary>
        /// creates command for provided room objects
        /// </summary>
        /// <param name="roomObjects"></param>
        public RebuildIdmPlinthsCommand(List<RoomObject> roomObjects) : base("RebuildIdmPlinths")
        {
            // With this constructor mTarget stays null, so no created plinth is moved into a group
            // and the group and worktop steps at the end are skipped.
            this.mRoomObjects = roomObjects;
        }

        /// <summary>
        /// Connects or disconnects neighbouring carcases and creates, resizes or removes their plinths in a cumulative command
        /// </summary>
        /// <returns>cumulative command</returns>
        protected override Command DoCommand()
        {
            if (mRoomObjects == null)
            {
                if (mTarget == null)
                {
                    return Command.DoNothing;
                }

                // The derived list is cached in mRoomObjects, so a repeated DoCommand on this
                // instance does not read the group again.
                mRoomObjects = GetIDMCarcases(mTarget);
            }

            // An empty carcase list gives DoNothing straight away.
            if (mRoomObjects == null || mRoomObjects.Count == 0)
            {
                return Command.DoNothing;
            }

            // Captured before any neighbour or plinth command runs, so the reselection at the end
            // uses the selection from the start.
            RoomObject currentRoomObject = EffectiveRoom?.CurrentRoomObject;
            UndoCumulativeCommand command = new UndoCumulativeCommand(this);

            foreach (RoomObject mRoomObject in mRoomObjects)
            {
                IDMObjectData idmObjectData = mRoomObject.SanitaryObject.GetIDMObjectData();
                if (idmObjectData != null)
                {
                    if (!idmObjectData.ExistInDatabase())
                    {
                        continue;
                    }

                    // The names are crossed: boundingBoxLeft holds this carcase's right side box,
                    // and boundingBoxRight holds its left side box. A carcase lacking either box
                    // is skipped entirely, with no neighbour, side or plinth handling.
                    BoundingBox boundingBoxLeft = idmObjectData.IDMObject.GetBoundingBoxOfRightSide(mRoomObject.GlobalMatrix);
                    BoundingBox boundingBoxRight = idmObjectData.IDMObject.GetBoundingBoxOfLeftSide(mRoomObject.GlobalMatrix);

                    if (boundingBoxLeft == null || boundingBoxRight == null)
                    {
                        continue;
                    }

                    var leftObjects = idmObjectData.IDMObject.ConnectedToLeftSideObjects;
                    if (leftObjects.Count > 0)
                    {
                        // Iterates from the end so that, if the disconnect below removes entry i
                        // from this ConnectedToLeftSideObjects list, the entries still to visit
                        // keep their indices.
                        for (int i = leftObjects.Count - 1; i >= 0; i--)
                        {
                            var connectedObject = leftObjects[i];
                            // Plinths and plinth feet recorded as connected are not neighbours to
                            // rebuild against.
                            if (connectedObject.BaseType == IDMTypeKeys.Plinth || connectedObject.BaseType == IDMTypeKeys.PlinthFoot)
                            {
                                continue;
                            }

                            // A neighbour with no room object in the current room is left
                            // untouched and keeps its connection.
                            var connectedWrapper = GetWrapper(connectedObject);
                            if (connectedWrapper != null)
                            {
                                BoundingBox connectedObjectBoundingBoxLeft = connectedObject.GetBoundingBoxOfRightSide(connectedWrapper.GlobalMatrix);
                                // Absolute difference of the global mounting heights. For example,
                                // 100 and 112 give 12, which must stay below ClearanceMargin for
                                // the pair to count as joined.
                                double mountingHeight = Math.Abs(mRoomObject.GlobalMountingHeight - connectedWrapper.GlobalMountingHeight);
                                // This carcase's left side box (held in boundingBoxRight) is
                                // tested against the left neighbour's right side box. All three
                                // conditions, including the carcase being in a room, must hold for
                                // the two to be treated as a joined pair.
                                if (mRoomObject.Room != null && boundingBoxRight.Intersects(connectedObjectBoundingBoxLeft) && mountingHeight < CabinetPlacementBase.ClearanceMargin)
                                {
                                    // The cumulative command is passed in so that any steps taken
                                    // for the pair join the same undo unit. Left names this
                                    // carcase's side that faces the neighbour.
                                    CreatePlinthCommand2.SyncPlinthPair(command, new ValueTuple<RoomObject, Priteza.Datamodel.Priteza.Datamodel.IDM.IDMObject>(mRoomObject, idmObjectData.IDMObject),
                                                             new ValueTuple<RoomObject, Priteza.Datamodel.Priteza.Datamodel.IDM.IDMObject>(connectedWrapper, connectedObject),
                                                             IDMPlinthObject.PlinthSideTypes.Left);
                                }
                                else
                                {
                                    //disconnect all connected objects on left side
                                    command.Insert(new DisconnectObjectsCommand(idmObjectData.IDMObject.ConnectedToLeftSideObjects, connectedObject).InvokeWithUndo(false));
                                    //disconnect current object on the right side of other
                                    command.Insert(new DisconnectObjectsCommand(connectedObject.ConnectedToRightSideObjects, idmObjectData.IDMObject).InvokeWithUndo(false));

                                    //try to get plinth 
                                    var result = CreatePlinthCommand2.FindPlinthAndRoomObject(connectedObject, IDMPlinthObject.PlinthSideTypes.Right);

                                    // No plinth was found on the neighbour's right side, which now
                                    // faces nothing, so one is created there.
                                    if (result.Item2 == null)
                                    {
                                        command.Insert(new CreatePlinthCommand2(connectedWrapper, IDMPlinthObject.PlinthSideTypes.Right).InvokeWithUndo(false));
                                    }
                                    else
                                    {
                                        //resize and move plinth
                                        double leftOffset = CabinetPlacementBase.AdjustForShapeSide(connectedObject, result.Item1.PlinthSideType == IDMPlinthObject.PlinthSideTypes.Left, result.Item2.Thickness);

                                        // New length is the neighbour's right carcase thickness
                                        // minus the shape-side offset minus a fixed 48; for
                                        // example, 600 and 18 give 534.
                                        double leftPlinthLength = connectedObject.GetCarcaseThicknessRight() - leftOffset - 48d;
                                        CreatePlinthCommand2.ResizeAndMovePlinth(command, connectedWrapper, result.Item2, result.Item1, leftPlinthLength);
                                    }
                                }
                            }
                        }
                    }

                    // Mirrors the left pass with the sides swapped.
                    var rightObjects = idmObjectData.IDMObject.ConnectedToRightSideObjects;
                    if (rightObjects.Count > 0)
                    {
                        // Iterates backwards for the same reason as the left pass: the disconnect
                        // below may drop entry i from ConnectedToRightSideObjects.
                        for (int i = rightObjects.Count - 1; i >= 0; i--)
                        {
                            Priteza.Datamodel.Priteza.Datamodel.IDM.IDMObject connectedObject = rightObjects[i];
                            if (connectedObject.BaseType == IDMTypeKeys.Plinth || connectedObject.BaseType == IDMTypeKeys.PlinthFoot)
                            {
                                continue;
                            }

                            RoomObject connectedWrapper = GetWrapper(connectedObject);
                            if (connectedWrapper != null)
                            {
                                // The neighbour's left side box is used on this path, and it
                                // is tested against this object's right side box held in
                                // boundingBoxLeft.
                                BoundingBox connectedObjectBoundingBoxRight = connectedObject.GetBoundingBoxOfLeftSide(connectedWrapper.GlobalMatrix);

                                double mountingHeight = Math.Abs(mRoomObject.GlobalMountingHeight - connectedWrapper.GlobalMountingHeight);
                                // Here boundingBoxLeft, which holds this carcase's right side box,
                                // is tested against the right neighbour's left side box.
                                if (mRoomObject.Room != null && boundingBoxLeft.Intersects(connectedObjectBoundingBoxRight) && mountingHeight < CabinetPlacementBase.ClearanceMargin)
                                {
                                    CreatePlinthCommand2.SyncPlinthPair(command, new ValueTuple<RoomObject, Priteza.Datamodel.Priteza.Datamodel.IDM.IDMObject>(mRoomObject, idmObjectData.IDMObject),
                                                             new ValueTuple<RoomObject, Priteza.Datamodel.Priteza.Datamodel.IDM.IDMObject>(connectedWrapper, connectedObject),
                                                             IDMPlinthObject.PlinthSideTypes.Right);
                                }
                                else
                                {
                                    //disconnect all connected objects on right side
                                    command.Insert(new DisconnectObjectsCommand(idmObjectData.IDMObject.ConnectedToRightSideObjects, connectedObject).InvokeWithUndo(false));
                                    //disconnect current object on the left side of other
                                    command.Insert(new DisconnectObjectsCommand(connectedObject.ConnectedToLeftSideObjects, idmObjectData.IDMObject).InvokeWithUndo(false));

                                    //try to get plinth 
                                    var result = CreatePlinthCommand2.FindPlinthAndRoomObject(connectedObject, IDMPlinthObject.PlinthSideTypes.Left);
                                    // The neighbour's left side is now open, so its left plinth is
                                    // created when none is found.
                                    if (result.Item2 == null)
                                    {
                                        command.Insert(new CreatePlinthCommand2(connectedWrapper, IDMPlinthObject.PlinthSideTypes.Left).InvokeWithUndo(false));
                                    }
                                    else
                                    {
                                        //resize and move plinth
                                        double rightOffset = CabinetPlacementBase.AdjustForShapeSide(connectedObject, result.Item1.PlinthSideType == IDMPlinthObject.PlinthSideTypes.Left, result.Item2.Thickness);

                                        // Mirrors the left case using the neighbour's left carcase
                                        // thickness; for example, a thickness of 580 and an offset
                                        // of 0 give 532.
                                        double rightPlinthLength = connectedObject.GetCarcaseThicknessLeft() - rightOffset - 48d;
                                        CreatePlinthCommand2.ResizeAndMovePlinth(command, connectedWrapper, result.Item2, result.Item1, rightPlinthLength);
                                    }
                                }
                            }
                        }
                    }

                    // Side connection and the carcase's own plinth generation run only for a
                    // carcase placed in a room, although the neighbour passes above may already
                    // have disconnected it.
                    if (mRoomObject.Room != null)
                    {
                        // Inserted only when ConnectSidesCommand yields a real undo step, meaning
                        // neither null nor DoNothing.
                        var extenderCommand = new ConnectSidesCommand(mRoomObject).InvokeWithUndo(true);
                        if (extenderCommand != null && extenderCommand != Command.DoNothing)
                        {
                            command.Insert(extenderCommand);
                        }

                        // Creates the side plinths of this carcase itself, after its neighbour
                        // connections were updated. Each is added only when it did something.
                        var plinthGenerationCommand = new CreatePlinthCommand2(mRoomObject, IDMPlinthObject.PlinthSideTypes.Left).InvokeWithUndo(false);
                        if (plinthGenerationCommand != Command.DoNothing)
                        {
                            command.Insert(plinthGenerationCommand);
                        }
                        plinthGenerationCommand = new CreatePlinthCommand2(mRoomObject, IDMPlinthObject.PlinthSideTypes.Right).InvokeWithUndo(false);
                        if (plinthGenerationCommand != Command.DoNothing)
                        {
                            command.Insert(plinthGenerationCommand);
                        }
                        //the plinth should be available if carcase is floored and generation is needed, otherwise remove
                        if (Math.Abs(mRoomObject.GlobalMountingHeight - IDMDatabaseBuilder.Instance.DefaultBaseCabinetMounting) > CabinetPlacementBase.ClearanceMargin)
                        {
                            // Reached when the global mounting height differs from the default
                            // base cabinet mounting by more than ClearanceMargin. Every child
                            // plinth of each supported side type is removed, side plinths
                            // included.
                            foreach (IDMPlinthObject.PlinthSideTypes sideType in IDMGeometryBuilder.Instance.GetSupportedPlinthTypes(idmObjectData.IDMObject))
                            {
                                // Iterates from the end so the indices stay valid if removing a
                                // plinth drops it from Children.
                                for (int i = idmObjectData.IDMObject.Children.Count - 1; i >= 0; i--)
                                {
                                    IDMPlinthObject plinth = idmObjectData.IDMObject.Children[i] as IDMPlinthObject;
                                    if (plinth != null && plinth.PlinthSideType == sideType)
                                    {
                                        command.Insert(new RemovePlinthCommand(idmObjectData.IDMObject, plinth).InvokeWithUndo(true));
                                    }
                                }
                            }
                        }
                        else
                        {
                            // For a carcase at the default base height, only the non-side plinth
                            // types it lacks are placed; left and right plinths were handled by
                            // CreatePlinthCommand2 above.
                            List<IDMPlinthObject.PlinthSideTypes> supportedPlinthTypes = IDMGeometryBuilder.Instance.GetSupportedPlinthTypes(idmObjectData.IDMObject);
                            {
                                List<(RoomObject, AbstractConnector)> creationData = new List<(RoomObject, AbstractConnector)>();
                                {
                                    List<IDMPlinthObject.PlinthSideTypes> creationTypes = new List<IDMPlinthObject.PlinthSideTypes>();

                                    // Records the side types of plinth children already present,
                                    // so a type that already exists is not placed again.
                                    foreach (var child in idmObjectData.IDMObject.Children)
                                    {
                                        IDMPlinthObject p = child as IDMPlinthObject;
                                        if (p != null)
                                        {
                                            creationTypes.Add(p.PlinthSideType);
                                        }
                                    }

                                    foreach (IDMPlinthObject.PlinthSideTypes type in supportedPlinthTypes)
                                    {
                                        if (type != IDMPlinthObject.PlinthSideTypes.Left && type != IDMPlinthObject.PlinthSideTypes.Right && !creationTypes.Contains(type))
                                        {
                                            // PlacePlinth returns the room object and connector to
                                            // add. They are collected here and added in the loop
                                            // below.
                                            creationData.Add(SanitaryPlacement.PlacePlinth(mRoomObject, mRoomObject.Connector, idmObjectData.IDMObject, type, null));
                                        }
                                    }
                                    // Each new plinth is added to the room and is moved into the
                                    // group only for a group build.
                                    foreach ((RoomObject, AbstractConnector) roomObjectConnector in creationData)
                                    {
                                        command.Insert(new AddRoomObjectCommand(roomObjectConnector.Item1, roomObjectConnector.Item2).InvokeWithUndo(true));

                                        if (mTarget != null)
                                        {
                                            command.Insert(new MoveRoomObjectToGroupCommand(roomObjectConnector.Item1, mTarget).InvokeWithUndo(true));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // When no step was collected for any carcase, DoNothing is returned before the group
            // location is set up or the worktop mapping is touched.
            if (command.Commands.Count == 0)
            {
                return Command.DoNothing;
            }

            if (mTarget != null)
            {
                // Runs after all plinth changes so that the group location reflects them.
                mTarget.SetupLocation(true);
            }

            if (currentRoomObject != null)
            {
                if (mTarget != null)
                {
                    if (mTarget.Children.Contains(currentRoomObject))
                    {
                        // Reselects the object that was current at the start, only if it is still
                        // a child of the group.
                        command.Insert(new PointerSelectCommand(currentRoomObject).InvokeWithUndo(true));
                    }
                }
            }

            // Does nothing for a build from a room object list, since mTarget is null then.
            FixWorktopsMapping(mTarget);
            return command;
        }

        /// <summary>
        /// Get wrapper for room object
        /// </summary>
        /// <param name="idmObject"></param>
        /// <returns></returns>
        private RoomObject GetWrapper(Priteza.Datamodel.Priteza.Datamodel.IDM.IDMObject idmObject)
        {
            // Linear scan of the current room's objects. Returns the first object whose IDM data
            // refers to this exact IDM object, or null when none matches.
            foreach (RoomObject roomObject in Get.CurRoom.RoomObjects)
            {
                if (roomObject.SanitaryObject?.GetIDMObjectData() != null)
                {
                    if (roomObject.SanitaryObject?.GetIDMObjectData().IDMObject == idmObject)
                    {
                        return roomObject;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns list of idm carcases from provided group object
        /// </summary>
        /// <param name="groupObject"></param>
        /// <returns></returns>
        private List<RoomObject> GetIDMCarcases(Priteza.Datamodel.Architect.GroupObjects.GroupObject groupObject)
        {
            List<RoomObject> results = new List<RoomObject>();

            // Unlike the generated parts command, this collects no bridges: only top-level base
            // and wall cabinets.
            foreach (RoomObject roomObject in groupObject.RoomObjects)
            {
                IDMObjectData idmObjectData = roomObject?.SanitaryObject?.GetIDMObjectData();

                if (idmObjectData != null)
                {
                    if (idmObjectData.IDMObject.Parent == null)
                    {
                        if (idmObjectData.IDMObject.BaseType == IDMTypeKeys.BaseCabinet || idmObjectData.IDMObject.BaseType == IDMTypeKeys.WallCabinet)
                        {
                            results.Add(roomObject);
                        }
                    }
                }
            }

            return results;
        }

        private void FixWorktopsMapping(Priteza.Datamodel.Architect.GroupObjects.GroupObject groupObject)
        {
            if (groupObject == null)
            {
                return;
            }
            foreach (RoomObject groupChild in groupObject.RoomObjects)
            {
                // Only the first worktop in the group is remapped. The search also stops when
                // SetWorktopTextureOffset returns no material data.
                if (groupChild.SanitaryObject != null && groupChild.SanitaryObject.DatabaseType == SanitaryDatabaseTypes.Priteza)
                {
                    IDMWorktopObject worktop = ((IDMObjectData)groupChild.SanitaryObject).IDMObject as IDMWorktopObject;
                    if (worktop != null)
                    {
                        IDMMaterialData materialData = IDMGeometryBuilder.Instance.SetWorktopTextureOffset(worktop);
                        if (materialData == null)
                        {
                            return;
                        }
                        var geometries = groupChild.Object3D.GetGeometries();
                        for (var index = 0; index < geometries.Count; index++)
                        {
                            IndexedFaceSet indexedFaceSet = geometries[index] as IndexedFaceSet;
                            if (indexedFaceSet != null)
                            {
                                // Existing texture coordinates are dropped so that auto mapping
                                // regenerates them.
                                indexedFaceSet.SetTexCoords(null);
                                double textureAllignment = materialData.TextureAllignment;
                                double textureHeight = materialData.TextureHeight;
                                double textureWidth = materialData.TextureWidth;
                                // The face set at index 1 is mapped rotated by a quarter turn,
                                // with texture width and height swapped. The rotation direction
                                // follows the parent's CONSTRUCTION_ID.
                                if (index == 1)
                                {
                                    // value is -1 when the parent's CONSTRUCTION_ID is R and 1
                                    // otherwise. With an alignment of 0, the result is π/2 for -1
                                    // and -π/2 for 1.
                                    int value = worktop.Parent.CONSTRUCTION_ID == "R" ? -1 : 1;
                                    textureAllignment = textureAllignment - value * Math.PI / 2;
                                    textureHeight = materialData.TextureWidth;
                                    textureWidth = materialData.TextureHeight;
                                }
                                // The offset is minus half of the TextureOffset, as in the recess
                                // element mapping.
                                GeometryBuilder.ApplyAutoMappingIfNeeded(indexedFaceSet, -materialData.TextureOffset / 2, textureAllignment, textureHeight, textureWidth);
                                // Each remapped face set marks the worktop's visualisation as
                                // changed.
                                ChangeManager.Invalidate(groupChild, ChangeAspect.Visualisation);

                            }

                        }
                        return;
                    }
                }
            }
        }
    }
}
