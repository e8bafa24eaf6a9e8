/*
 * Brings sanitary objects in a room into line with a chosen sanitary set and records how many were
 * changed in a static counter. ExecuteOnRoom resets the counter, first rebuilds combinations
 * through RevealAndBuildCombinationInfo and then swaps loose room objects through
 * RecombineBathrooms, joining both results in one cumulative command. Combinations that already
 * hold the set's objects are counted but left alone. A WC or bidet WC combination with a mural
 * object has only its main object swapped in place. Every other matching combination is replaced
 * by a new one built from the set, placed at the old place and search points. Socket-attached
 * elements are moved onto the new mural object's socket or removed. GetNearestSanitary picks set
 * objects by width for loose objects and towel radiators.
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
using Priteza.Datamodel.Sanitary.Sets;
using Priteza.Framework.Command;
using Priteza.Geom2D;
using Priteza.Geom3D;


namespace ApertureCommands
{
    /// <summary>
    /// Update saniset for combinations.
    /// </summary>
    public sealed class ReplaceSanitaryObjectsCommand : RoomLayoutCommandBase
    {
        public ReplaceSanitaryObjectsCommand(String description, SanitarySet saniSet) : base(description)
        {
            SaniSet = saniSet;
        }

        /// <summary>
        /// The set every replacement object and new combination is taken from, and a null set makes
        /// ExecuteOnRoom return DoNothing.
        /// </summary>
        private SanitarySet SaniSet { get; set; }

        /// <summary>
        /// Static, so the count is shared by all instances. It is reset at the start of each
        /// ExecuteOnRoom and then counts matched, swapped and newly placed combinations and
        /// replaced loose objects.
        /// </summary>
        public static int NumberOfChangedObjects { get; private set; }

        public override Command ExecuteOnRoom(Room room)
        {
            if (SaniSet == null)
            {
                return Command.DoNothing;
            }

            if (room == null)
            {
                return Command.DoNothing;
            }

            NumberOfChangedObjects = 0;

            // Combinations are rebuilt before loose objects are swapped, and the two results are
            // added to the cumulative command in that order.
            var grInfoCommand = RevealAndBuildCombinationInfo(room);
            var combineCommand = RecombineBathrooms(room);

            var command = new CumulativeCommand(Description);

            command.Add(grInfoCommand);
            command.Add(combineCommand);
            // Forces a blocking collection of every generation before the combined command is
            // returned.
            GC.Collect(GC.MaxGeneration, GCCollectionMode.Forced);

            return command;
        }

        /// <summary>
        /// Replaces room objects outside combinations with the set's object of nearest width.
        /// </summary>
        private Command RecombineBathrooms(Room room)
        {
            // Iterates a snapshot of the room's objects, so objects swapped in by the commands
            // below are not visited again in this pass.
            var command = new CumulativeCommand("!");

            var objects = new List<RoomObject>();
            objects.AddRange(room.RoomObjects);

            for (int i = 0; i < objects.Count; i++)
            {
                var obj = objects[i];

                // Objects belonging to an object combination are skipped because combinations are
                // handled by RevealAndBuildCombinationInfo.
                if (obj.Group != null && obj.Group is ObjectCombination)
                {
                    continue;
                }

                if (obj.SanitaryObject == null || obj.SanitaryObject.IsInitialized() == false)
                {
                    continue;
                }

                var type = obj.SanitaryObject.GetObjectType();

                var subType = SaniSet.GetSubCategoryType(type);

                if (subType == SanitarySubCategoryTypes.UnknownType)
                {
                    continue;
                }

                var group = SaniSet.GetTypeGroup(subType);
                if (group == null || group.Count == 0)
                {
                    continue;
                }


                var san = GetNearestSanitary(group, obj.Width);
                if (san == null)
                {
                    continue;
                }

                // The replacement keeps the old object's user location type, and
                // ChangeObjectVariationCommand performs the swap at once, with its result
                // collected.
                var newObj = new RoomObject(san, true);
                newObj.SetUserLocationType(obj.UserLocationType);

                command.Insert(new ChangeObjectVariationCommand("!", obj, newObj).Perform());

                NumberOfChangedObjects += 1;
            }

            return command;
        }


        /// <summary>
        /// Returns the group member whose width is closest to target, and null for a null or empty
        /// group. Because only a strictly larger distance is skipped, ties go to the later member:
        /// with widths 800, 900 and 1000 and target 850, 800 gives 50 and 900 also gives 50, so 900
        /// wins. The winner's data is loaded if it is not yet initialized.
        /// </summary>
        private ISanitary GetNearestSanitary(TypeGroup group, double target)
        {
            if (group == null)
            {
                return null;
            }

            double best = Double.MaxValue;
            ISanitary result = null;

            foreach (var s in group)
            {
                var d = Math.Abs(s.Width-target);
                if (d > best)
                {
                    continue;
                }

                best = d;
                result = s;
            }

            if (result != null && result.IsInitialized() == false)
            {
                result.LoadRequiredData();
            }


            return result;
        }


        private Command RevealAndBuildCombinationInfo(Room room)
        {
            if (SaniSet == null)
            {
                return Command.DoNothing;
            }
            // combinationGroups, cornerAngles and groups are parallel lists, so index i of each
            // refers to the same old and new combination pair.
            var combinationGroups = new List<ObjectCombination>();

            var cornerAngles = new List<Double>();
            var groups = new List<ObjectCombination>();
            var cmdList = new CumulativeCommand(Description);
            var murals = new Dictionary<ObjectCombination, MuralSurfaceStyles>();
            var reconnectCmd = new CumulativeCommand("Reconnect");

            foreach (var group in room.GroupObjects)
            {
                var tmpCombination = group as ObjectCombination;

                if (tmpCombination == null)
                {
                    continue;
                }


                if (SaniSet.ContainsType(tmpCombination.SaniType) == false)
                {
                    continue;
                }

                // A combination that already holds the set's objects is counted as changed but is
                // neither rebuilt nor replaced.
                if (ContainsDecribedTypes(tmpCombination, SaniSet))
                {
                    NumberOfChangedObjects += 1;
                    continue;
                }

                if (tmpCombination.SaniType == SaniObjectType.WC ||
                    tmpCombination.SaniType == SaniObjectType.BidetWc)
                {
                    // The WC keeps its combination and only its mural object is exchanged.
                    // Connector, angle and user distances are read before removal so the new
                    // object can take the old position. The distances are copied only when the new
                    // object's location type matches the old one.
                    if (tmpCombination.MuralObject != null)
                    {
                        var connector = tmpCombination.MuralObject.Connector.Copy();
                        var angle = tmpCombination.MuralObject.Angle;
                        var uLocType = tmpCombination.MuralObject.UserLocationType;
                        var x = tmpCombination.MuralObject.UserDistanceX;
                        var y = tmpCombination.MuralObject.UserDistanceY;

                        tmpCombination.Remove(tmpCombination.MuralObject);

                        tmpCombination.MainObjects.Clear();

                        var cmnType = (tmpCombination.SaniType == SaniObjectType.WC)
                             ? SanitarySubCategoryTypes.WcType
                             : SanitarySubCategoryTypes.BidetWcType;

                        var newObject = new RoomObject(SaniSet.GetObjectOfType(cmnType), true);
                        tmpCombination.Add(newObject);

                        tmpCombination.MainObjects.Add(newObject);

                        Enumerator.RegisterNewInstance(newObject);

                        newObject.Connector = connector;
                        newObject.SetGlobalProperties(connector);
                        newObject.Angle = angle;
                        if (newObject.UserLocationType == uLocType)
                        {
                            newObject.UserDistanceX = x;
                            newObject.UserDistanceY = y;
                        }

                        // The mounting height is reset to the new object's default instead of
                        // being copied from the old one.
                        newObject.MountingHeight = newObject.GetDefaultMountingHeight();

                        NumberOfChangedObjects += 1;
                        continue;
                    }
                }

                // Points the set's towel radiator group at the member closest in width to the
                // current radiator, so the new combination built below picks up that radiator.
                if (tmpCombination.SaniType == SaniObjectType.Towelradiator && tmpCombination.MainObjects[0] != null)
                {
                    var curGroup = SaniSet.GetTypeGroup(SanitarySubCategoryTypes.TowelradiatorType);
                    var san = GetNearestSanitary(curGroup, tmpCombination.MainObjects[0].Width);
                    if (san != null)
                    {
                        if (curGroup.CurrentObject != san)
                        {
                            curGroup.SetCurrentIndex(curGroup.IndexOf(san));
                        }
                    }
                }


                var area = room?.GetShape();
                // A room without a shape passes NaN as the floor area to the new combination.
                var shapeArea = area == null ? Double.NaN : area.CalculateArea();
                var newCombination = new ObjectCombination(SaniSet, tmpCombination.SaniType,
                    tmpCombination.MuralType, tmpCombination.ShowerType, shapeArea, null);


                // When the set cannot supply main objects for this type, the old combination is
                // left untouched. It is not added to the lists, so it is neither removed nor
                // replaced.
                if (newCombination.MainObjects.Count == 0)
                {
                    continue;
                }

                newCombination.Connector = null;
                newCombination.SetPlacePoint(new Point2D(tmpCombination.PlacePoint.X, tmpCombination.PlacePoint.Y));
                newCombination.SetSearchPoint(tmpCombination.SearchPoint);

                var cornerAngle = tmpCombination.Angle;
                // For a right corner shower the stored corner angle is 0 rather than the old
                // combination's angle.
                if (tmpCombination.ShowerType == ShowerTypes.RightCornerShower &&
                    tmpCombination.SaniType == SaniObjectType.Shower)
                {
                    cornerAngle = 0;
                }

                cornerAngles.Add(cornerAngle);

                if (!Double.IsNaN(tmpCombination.CornerAngle))
                {
                    newCombination.CornerAngle = tmpCombination.CornerAngle;
                }

                combinationGroups.Add(newCombination);
                groups.Add(tmpCombination);

                // Socket-attached elements are moved onto the new mural object's socket. Every
                // element that ReconnectElements returns is removed from the room right away, with
                // its removal command collected.
                foreach (var cmd in ReconnectElements(reconnectCmd, tmpCombination, newCombination))
                {
                    cmdList.Insert(new RemoveRoomObjectCommand(cmd).Perform());
                }

                // The surface styles come from the old first mural when there is one, and
                // otherwise from the old combination's stored material info. They are kept by new
                // combination for reapplication after placement.
                var muralMatInfo = tmpCombination.Murals.Any() ? new MuralSurfaceStyles(tmpCombination.Murals.First()) : null;
                if (muralMatInfo == null)
                {
                    muralMatInfo = tmpCombination.MuralMaterialInfo as MuralSurfaceStyles;
                }
                newCombination.MuralMaterialInfo = muralMatInfo;
                    
                if (muralMatInfo != null)
                {
                    murals.Add(newCombination, muralMatInfo);    
                }
            }

            // All old combinations are removed before any new one is placed.
            for (var i = 0; i < groups.Count; i++)
            {
                var cmd = new RemoveGroupCommand(groups[i]);
                cmdList.Insert(cmd.Perform());
            }

            for (var i = 0; i < combinationGroups.Count; i++)
            {
                // Each new combination is placed with the corner angle recorded at the same index.
                var cmd = new PlaceObjectCombinationCommand("!", combinationGroups[i], cornerAngles[i]);
                cmdList.Insert(cmd.Perform());

                if (combinationGroups[i].MuralObject != null)
                {
                    // Elements connected to the new mural object have their locations invalidated
                    // so they follow its new position.
                    foreach (var connectedElement in ConnectorUtil.GetConnectedElements((combinationGroups[i].MuralObject)))
                    {
                        connectedElement.InvalidateLocation();
                    }
                }

                var muralMatInfo = murals.ContainsKey(combinationGroups[i]) ? murals[combinationGroups[i]] : null;
                var mural = combinationGroups[i].Murals;
                if (muralMatInfo != null && mural.Any())
                {
                    
                    var appMatCmd = new MuralMaterialCommand(mural.First(), muralMatInfo);
                    cmdList.Insert(appMatCmd.BuildCommand());
                }

                NumberOfChangedObjects += 1;
            }

            // Reconnection commands are added only when at least one element was moved.
            if (reconnectCmd.Commands.Count > 0)
            {
                cmdList.Insert(reconnectCmd);
            }

            cmdList.Insert(new RefreshRoomCommand("!").Execute());
            cmdList.Add(new RefreshRoomCommand("!").Execute());

            return cmdList;
        }

        /// <summary>
        /// For each room element whose connector is a socket connector, it checks whether the
        /// socket belongs to the old combination's mural object. If it does, the element is moved
        /// to the first socket of the new mural object, with the loop breaking after that socket.
        /// If the element has a pin, the negated pin location is transformed by the socket matrix
        /// to give the new location. The angle between the element's global X axis and the socket's
        /// X axis is converted from radians to degrees. Socket-connected elements not attached to
        /// the old mural object, including those left unmoved when the new mural object has no
        /// sockets, are returned for removal. Elements without a socket connector are neither moved
        /// nor returned.
        /// </summary>
        private IEnumerable<RoomObject> ReconnectElements(CumulativeCommand reconnectCmd,
            ObjectCombination oldCombination,
            ObjectCombination newCombination)
        {
            var toRemove = new List<RoomObject>();

            foreach (var element in EffectiveRoom.RoomObjects)
            {
                var roomObject = element.Connector as SocketConnector;
                if (roomObject == null)
                {
                    continue;
                }

                bool removeFromGroup = false;
                if (roomObject.Socket?.RoomObject == oldCombination.MuralObject)
                {
                    foreach (var socket in newCombination.MuralObject.Sockets)
                    {
                        var socConnector = new SocketConnector(socket);

                        var pin = element.Pin;

                        if (pin != null)
                        {
                            var vector = new Point3D(
                                -element.Pin.Location.X,
                                -pin.Location.Y,
                                -pin.Location.Z);

                            var newLoc = socConnector.Matrix.Transform(vector);

                            var x = socConnector.Matrix.Transform(Vector3D.OrtX);

                            var cmd = new ConnectorLocationCommand(
                                element, newLoc,
                                element.GlobalConnector.OrtX.GetAngle(x) * 180 / Math.PI, socConnector,
                                element.UserLocationType);


                            reconnectCmd.Insert(cmd.InvokeWithUndo(true));
                        }

                        removeFromGroup = true;
                        break;
                    }
                }

                if (removeFromGroup == false)
                {
                    toRemove.Add(element);
                }
            }

            return toRemove;
        }

        /// <summary>
        /// Checks whether the combination already holds the set's objects.
        /// </summary>
        private static bool ContainsDecribedTypes(ObjectCombination combinationGroup, SanitarySet saniset)
        {
            // Compares the set's object for the combination's subcategory with the combination's
            // first main object by ObjectID. Any missing group, set object or main object gives
            // false.
            var tg = GetTypeGroup(combinationGroup);

            if (tg == null)
            {
                return false;
            }

            var subType = tg.Type;
            // A right corner shower is compared against the set's corner shower object rather than
            // the plain shower object.
            if (subType == SanitarySubCategoryTypes.ShowerType && combinationGroup.ShowerType == ShowerTypes.RightCornerShower)
            {
                subType = SanitarySubCategoryTypes.CornerShowerType;
            }

            var groupSani = saniset.GetObjectOfType(subType);
            if (groupSani == null)
            {
                return false;
            }

            var origSani = combinationGroup.MainObjects.Count > 0 ? combinationGroup.MainObjects[0].SanitaryObject : null;
            if (origSani == null)
            {
                return false;
            }

            // A towel radiator with a second main object also needs that object to match the set's
            // short angle basin. The check applies only when both objects exist.
            if (tg.Type == SanitarySubCategoryTypes.TowelradiatorType && combinationGroup.MainObjects.Count > 1)
            {
                var tmpSan = combinationGroup.MainObjects[1].SanitaryObject;
                var soloBasin = saniset.GetObjectOfType(SanitarySubCategoryTypes.ShortAngleBasin);
                if (tmpSan != null && soloBasin != null && string.Equals(tmpSan.ObjectID, soloBasin.ObjectID, StringComparison.InvariantCulture) == false)
                {
                    return false;
                }
            }

            return string.Equals(groupSani.ObjectID, origSani.ObjectID, StringComparison.InvariantCulture);
        }

        /// <summary>
        /// Gets typegroup of combination.
        /// </summary>
        private static TypeGroup GetTypeGroup(ObjectCombination combination)
        {
            // With no sani set on the combination, a single-member group is built from the first
            // room object's sanitary object, loading its data first. The result is null if the
            // data still is not initialized. With a set, the combination's SaniType selects the
            // subcategory group, and any type without a case here throws NotImplementedException.
            var objects = combination.RoomObjects;

            if (objects.Any() == false)
            {
                return null;
            }

            if (combination.SaniSet == null)
            {
                var curSanitary = objects.First().SanitaryObject;
                if (curSanitary.IsInitialized() == false)
                {
                    curSanitary.LoadRequiredData();
                }

                if (curSanitary.IsInitialized() == false)
                {
                    return null;
                }

                var tmpGroup = new TypeGroup(curSanitary.GetObjectSubcategory());
                tmpGroup.Add(curSanitary);
                return tmpGroup;
            }

            switch (combination.SaniType)
            {
                case SaniObjectType.WC:
                    return combination.SaniSet.GetTypeGroup(SanitarySubCategoryTypes.WcType);
                case SaniObjectType.BidetWc:
                    return combination.SaniSet.GetTypeGroup(SanitarySubCategoryTypes.BidetWcType);
                case SaniObjectType.Bath:
                    return combination.SaniSet.GetTypeGroup(SanitarySubCategoryTypes.BathType);
                case SaniObjectType.Shower:
                    return combination.SaniSet.GetTypeGroup(SanitarySubCategoryTypes.ShowerType);
                case SaniObjectType.Towelradiator:
                    return combination.SaniSet.GetTypeGroup(SanitarySubCategoryTypes.TowelradiatorType);
                case SaniObjectType.Cabinet:
                    return combination.SaniSet.GetTypeGroup(SanitarySubCategoryTypes.CabinetType);
                default:
                    throw new NotImplementedException();
            }
        }
    }
}
