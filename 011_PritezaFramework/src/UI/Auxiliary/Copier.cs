/*
 * Makes copies of model objects: levels, rooms, group objects, murals, room objects, apertures,
 * regions, lights, materials and light container data. Some copies come from a BinaryFormatter
 * round trip in memory with a Clone streaming context. Others are handed to the object's own Copy,
 * Clone or DeepClone. For murals and room objects, the source is first detached from its room,
 * child elements, connector and cutouts so the deep clone does not carry those links. Afterwards
 * the source's parent, selection and current-item state are put back, and ChangeManager is told to
 * update. Those copies come back with a new DefaultConnector and a reset ID.
 */
namespace Priteza.Framework.UI.Auxiliary
{
    using Datamodel.Document;
    using Datamodel.Architect;
    using Datamodel.Architect.Apertures;
    using Datamodel.Architect.Connectors;
    using Datamodel.Architect.GroupObjects;
    using Datamodel.Architect.Impacts;
    using Datamodel.Architect.Lights.LightContainers;
    using Datamodel.Architect.Murals;
    using Datamodel.ExternalManagment.SerializingManager;
    using Datamodel.Regions;
    using Datamodel.Materials;
    using ModuleCommunications;
    using ObjectShells;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters.Binary;
    using Datamodel.Common;
    using Datamodel.Architect.Lights;
    using Geom2D.Shapes;
    public static class Copier
    {
        /// <summary>
        /// Deep-copies the whole object graph reachable from o by serializing it to a memory stream
        /// and reading it back. Every object in the graph must be serializable. The Clone context
        /// state is visible to any serialization hooks the types define.
        /// </summary>
        public static T SerializationClone<T>(T o)
        {
            using (var ms = new MemoryStream())
            {
                var bf = new BinaryFormatter
                {
                    Context =
                        new StreamingContext(StreamingContextStates.Clone, new SerializationContext(null))
                };
                bf.Serialize(ms, o);
                // The stream must be rewound after writing, or Deserialize would start reading at
                // the end of the data.
                ms.Seek(0, SeekOrigin.Begin);
                return (T)bf.Deserialize(ms);
            }
        }

        /// <summary>
        /// Copies only walls and knots, plus the connector and height; rooms are not copied. The
        /// selection and the current wall and knot are mirrored onto their copies.
        /// </summary>
        public static Level LightLevelCopy(Level level)
        {
            var result = new Level { Connector = level.Connector };
            foreach (var wall in level.Walls)
            {
                var col = wall.Copy();
                // Only walls whose Radius is a number, not NaN, are invalidated after copying.
                if (!double.IsNaN(col.Radius))
                {
                    col.Invalidate();
                }

                // The copy shares the source wall's connector object rather than getting a new
                // one.
                col.Connector = wall.Connector;
                result.Walls.Add(col);
                if (level.Walls.IsSelected(wall))
                {
                    result.Walls.Select(col);
                }

                if (level.CurrentWall == wall)
                {
                    result.CurrentWall = col;
                }
            }

            foreach (var col in level.Knots)
            {
                var knot = col.Copy();
                result.Knots.Add(knot);
                if (level.Knots.IsSelected(col))
                {
                    result.Knots.Select(knot);
                }

                if (level.CurrentKnot == col)
                {
                    result.CurrentKnot = knot;
                }

                // Wall copies still point at the source knots until this pass rewires them to
                // copied knots by equal Point. For example, a wall from (0,0) to (5,0) gets the
                // copied knot at (5,0) as its EndKnot. Because of the else, a knot that matches a
                // wall's start is never also set as that wall's end.
                foreach (var wall in result.Walls)
                {
                    if (knot.Point == wall.StartKnot.Point) wall.StartKnot = knot;
                    else if (knot.Point == wall.EndKnot.Point) wall.EndKnot = knot;
                }
            }

            result.Height = level.Height;
            return result;
        }

        /// <summary>
        /// Copies the room without updating the ceiling or recomputing room connections.
        /// </summary>
        public static Room LightRoomCopy(Room room)
        {
            return CopyRoom(room, false);
        }

        /// <summary>
        /// Builds a new Level that holds only the new room. Every wall of the source level is
        /// copied, but only faces that belonged to the given room are attached to the new room.
        /// When updateConnections is true, the ceiling and room connections are also recalculated.
        /// </summary>
        private static Room CopyRoom(Room room, bool updateConnections)
        {
            if (room == null) return null;
            // Selection change handling is switched off while the copy is built and switched back
            // on near the end. An exception in between leaves it switched off.
            SelectionChangeUpdator.Blocked = true;
            var sourceLevel = room.Level;
            var newLevel = new Level { Connector = sourceLevel.Connector, Height = sourceLevel.Height };
            var newRoom = new Room();
            newLevel.Rooms.Add(newRoom);
            foreach (var wall in sourceLevel.Walls)
            {
                var wallCopy = wall.Copy();
                wallCopy.Connector = wall.Connector;
                newLevel.Walls.Add(wallCopy);
                var hasRoomFace = false;
                foreach (var face in wall.Faces)
                {
                    if (face.Room == room)
                    {
                        // Takes the face in the wall copy at the same index as the matching source
                        // face.
                        var faceCopy = (WallFace)wallCopy.Faces[wall.Faces.IndexOf(face)];
                        faceCopy.SetRoom(newRoom);
                        newRoom.WallFaces.Add(faceCopy);
                        hasRoomFace = true;
                    }
                }

                if (hasRoomFace)
                {
                    // Apertures are copied only for walls that border the room. Each copy is
                    // attached to the wall copy first, then given the source's distance and
                    // mounting height.
                    foreach (var aperture in wall.Apertures)
                    {
                        var apertureCopy = aperture.Copy();
                        apertureCopy.SetOwner(wallCopy);
                        apertureCopy.Distance = aperture.Distance;
                        apertureCopy.MountingHeight = aperture.MountingHeight;
                    }
                }
            }

            // Same point-matching rewiring of wall ends to the copied knots as in LightLevelCopy.
            foreach (var knot in sourceLevel.Knots)
            {
                var knotCopy = knot.Copy();
                newLevel.Knots.Add(knotCopy);
                foreach (var wall in newLevel.Walls)
                {
                    if (knotCopy.Point == wall.StartKnot.Point) wall.StartKnot = knotCopy;
                    else if (knotCopy.Point == wall.EndKnot.Point) wall.EndKnot = knotCopy;
                }
            }

            // Runs backwards so that removing an entry does not shift the entries not yet visited.
            // This pass prunes knots without walls from the source level, not from the copy.
            for (var index = sourceLevel.Knots.Count - 1; index >= 0; index--)
            {
                if (sourceLevel.Knots[index].Walls.Count == 0)
                {
                    sourceLevel.Knots.Remove(sourceLevel.Knots[index]);
                }
            }

            newLevel.Height = sourceLevel.Height;
            // Updates walls first, then apertures, then the ceiling (only when updateConnections
            // is true), then the floor (always).
            foreach (var wall in newLevel.Walls)
            {
                wall.Update();
            }

            foreach (var aperture in newLevel.Apertures)
            {
                aperture.Update();
            }

            if (updateConnections)
            {
                newRoom.Ceil.Update();
            }

            newRoom.Floor.Update();
            if (updateConnections)
            {
                DataModelUpdator.UpdateAllRoomConnections(newRoom);
            }

            // Pairs source and copied walls by index, which works because the copies were added in
            // source order. Mounting height, angle and height are copied only when the bevel is
            // available.
            for (var index = 0; index < sourceLevel.Walls.Count; index++)
            {
                var sourceWall = sourceLevel.Walls[index];
                var targetWall = newLevel.Walls[index];
                var isAvailable = sourceWall.RoofBevel.IsAvailable;
                targetWall.RoofBevel.IsAvailable = isAvailable;
                if (isAvailable)
                {
                    targetWall.RoofBevel.MountingHeight = sourceWall.RoofBevel.MountingHeight;
                    targetWall.RoofBevel.Angle = sourceWall.RoofBevel.Angle;
                    targetWall.RoofBevel.Height = sourceWall.RoofBevel.Height;
                }
            }

            // Unblocked before PerformUpdate so that the queued changes are processed with
            // selection handling active again.
            SelectionChangeUpdator.Blocked = false;
            ChangeManager.PerformUpdate();
            return newRoom;
        }

        /// <summary>
        /// Returns a new impact built from the source's Type only; no other property of the source
        /// is carried over.
        /// </summary>
        public static Impact ImpactCopy(Impact impact)
        {
            return ImpactConstructor.Construct(impact.Type);
        }

        public static Room LightRoomCopyWithImpacts(Room room)
        {
            return room.Clone();
        }

        /// <summary>
        /// Places a clone of the room in a new Document with a new Building so it can be shown on
        /// its own. CurrentFace is the first face, or null when the room has no faces.
        /// </summary>
        public static Room CreateRoomCopy(Room curRoom)
        {
            if (curRoom == null) return null;
            var room = LightRoomCopyWithImpacts(curRoom);
            room.CurrentFace = room.Faces.Count > 0 ? room.Faces[0] : null;
            var document = new Document();
            var building = new Building();
            building.Levels.Clear();
            building.Levels.Add(room.Level);
            // The Building added to the land area is the one read from room.Level, not the local
            // building variable.
            document.LandArea.Buildings.Add(room.Level.Building);

            var boundingRectangle = room.Level.BoundingRectangle;
            // Assumes a new Document already has at least one light. For a 4 by 6 bounding
            // rectangle, the light sits at its center with radius max(4,6)*2.5 = 15 and mounting
            // height 6/2 = 3.
            var light = document.Lights[0];
            light.Location2D = boundingRectangle.Center;
            light.Radius = Math.Max(boundingRectangle.Width, boundingRectangle.Height) * 2.5;
            light.MountingHeight = boundingRectangle.Height / 2;
            light.IntensityLumen = 6000;
            light.IsVisibleToRender = true;
            room.Document.CurrentBuilding.Levels.Current = room.Level;
            room.Level.CurrentRoom = room;

            return room;
        }

        public static GroupObject Copy(GroupObject group)
        {
            return Copy(group, false);
        }

        /// <summary>
        /// Copies a group by saving it with the document Serializer and reading it back through
        /// BinaryFormatter with a Clone context. resetGlobalProperties is passed on to the save.
        /// Get.CurRoom must be available, because its selection is read first.
        /// </summary>
        public static GroupObject Copy(GroupObject group, bool resetMountingHeight, bool resetGlobalProperties = true)
        {
            if (group == null) throw new ArgumentNullException("group");
            var selection = Get.CurRoom.GetSelectedElements();
            var memoryStream = new MemoryStream();
            Priteza.Framework.Document.Serializer.SaveGroupObject(group, memoryStream, true, resetGlobalProperties);
            var binaryFormatter = new BinaryFormatter();
            binaryFormatter.Context = new StreamingContext(StreamingContextStates.Clone, new SerializationContext(null));
            memoryStream.Seek(0, SeekOrigin.Begin);

            var groupCopy = (GroupObject)binaryFormatter.Deserialize(memoryStream);
            // The top-level copy always gets a new DefaultConnector; nested children get one only
            // if their connector is null.
            groupCopy.Connector = new DefaultConnector();
            foreach (var child in groupCopy.GetAllSubgroupsChildren())
            {
                if (child.Connector == null)
                {
                    child.Connector = new DefaultConnector();
                }
            }

            // Unless the mounting height is reset, both the current and the default mounting
            // height are taken from the source.
            if (!resetMountingHeight)
            {
                groupCopy.MountingHeight = group.MountingHeight;
                groupCopy.SetDefaultMountingHeight(group.MountingHeight);
            }

            // If the source group was in the selection, it is added to Selected again; the copy is
            // not selected.
            if (selection.Contains(group))
            {
                Get.CurRoom.GroupObjects.Selected.Add(group);
            }

            // The new copy is reported with the Create aspect and invalidated immediately.
            ChangeManager.InvalidateImmediately(groupCopy, ChangeAspect.Create);
            selection = null;
            return groupCopy;
        }

        /// <summary>
        /// Collects each room object linked to any face of the mural through a
        /// RoomObjectConnectionRegion in that face's main surface region. The Contains check keeps
        /// each object once.
        /// </summary>
        private static RoomObjectCollection GetConnectedRoomObjects(Mural mural)
        {
            var roomObjectCollection = new RoomObjectCollection();
            foreach (var col in mural.AllFaces)
            {
                foreach (var region in col.Surface.MainRegion.Connections)
                {
                    var connectorRegion = region as RoomObjectConnectionRegion;
                    if (connectorRegion != null)
                    {
                        var roomObject = connectorRegion.RoomObject;
                        if (roomObject != null && !roomObjectCollection.Contains(roomObject))
                        {
                            roomObjectCollection.Add(roomObject);
                        }
                    }
                }
            }

            return roomObjectCollection;
        }

        /// <summary>
        /// Clones a mural without its edge links, child room elements, connector or cutouts. The
        /// source is restored afterwards and the clone is returned with a new connector and ID.
        /// </summary>
        public static Mural Copy(Mural mural)
        {
            if (mural == null) throw new ArgumentNullException("mural");
            var room = mural.Room;
            var connector = mural.Connector;
            var curMural = room.CurrentMural;
            var parent = mural.Parent;
            var selection = room.GetSelectedElements();
            List<EdgeRestoreData> edgeDataList;
            List<CornerEdgeRestoreData> cornerEdgeDataList;
            // Edge links are cut so the clone does not carry them; the saved restore data is used
            // by ConstructionShell.RestoreEdges below.
            new MuralShell(mural).DisconnectEdges(out edgeDataList, out cornerEdgeDataList);
            var roomElementCollection = new RoomElementCollection();
            // Child room elements are moved out before the clone is made and put back on the
            // source afterwards.
            roomElementCollection.AddRange(mural.GetChildren().OfType<RoomElement>());
            mural.GetChildren().RemoveAll((Predicate<AbstractChild>)(a => a is RoomElement));
            var murals = GetConnectedRoomObjects(mural);
            // Connected room objects stop cutting out the mural while it is cloned, and cut it out
            // again afterwards.
            foreach (var col in murals)
            {
                col.CutOutFillingInMurals = false;
                col.UpdateCutOut();
            }

            mural.DisconectSurfaces();
            // The index is saved so the mural goes back to its old place in room.Murals.
            var index = room.Murals.IndexOf(mural);
            room.Murals.Remove(mural);
            // With the connector set to null, DeepClone does not carry the source's connector; the
            // source gets it back right after.
            mural.Connector = null;
            var result = (Mural)mural.DeepClone();
            mural.Connector = connector;
            room.Murals.Insert(index, mural);
            // Putting the mural back in the list can change its parent, so the old parent is set
            // again when they differ.
            if (mural.Parent != parent)
            {
                mural.SetParent(parent);
            }

            if (selection.Contains(mural))
            {
                room.Murals.Selected.Add(mural);
            }

            mural.GetChildren().AddRange(roomElementCollection);
            if (room.CurrentMural != curMural)
            {
                room.CurrentMural = curMural;
            }

            foreach (var col in murals)
            {
                col.CutOutFillingInMurals = true;
                col.UpdateCutOut();
            }

            // Tile board regions anywhere in the clone's surface hierarchies are rebuilt with
            // CreateRegionsForced.
            foreach (var surface in result.AllSurfaces)
            {
                foreach (var region in surface.MainRegion.RegionsInHiererhy.OfType<WallTileBoardRegion>())
                {
                    region.CreateRegionsForced();
                }
            }

            ConstructionShell.RestoreEdges(edgeDataList, cornerEdgeDataList);
            ChangeManager.Invalidate(mural, ChangeAspect.Resize);
            ChangeManager.PerformUpdate();
            result.Connector = new DefaultConnector();
            result.MountingHeight = mural.MountingHeight;
            result.ResetID();
            return result;
        }

        /// <summary>
        /// Follows the same detach, clone and restore pattern as the mural copy, but the source is
        /// added back at the end of room.RoomObjects rather than at its old index.
        /// </summary>
        public static RoomObject Copy(RoomObject roomObject)
        {
            if (roomObject == null) throw new ArgumentNullException("roomObject");
            var room = roomObject.Room;
            var connector = roomObject.Connector;
            var curRoomObject = room.CurrentRoomObject;
            var parent = roomObject.Parent;
            var selection = room.GetSelectedElements();
            var roomElementCollection = new RoomElementCollection();
            roomElementCollection.AddRange(roomObject.GetChildren().OfType<RoomElement>());
            // Child room elements are detached before cloning and put back below.
            roomObject.GetChildren().RemoveAll((Predicate<AbstractChild>)(a => a is RoomElement));
            // The source's own cutout is switched off only if it was on, and switched back on only
            // in that case.
            var cut = roomObject.CutOutFillingInMurals;
            if (cut)
            {
                roomObject.CutOutFillingInMurals = false;
                roomObject.UpdateCutOut();
            }

            room.RoomObjects.Remove(roomObject);
            roomObject.Connector = null;
            var result = (RoomObject)roomObject.DeepClone();
            roomObject.Connector = connector;
            room.RoomObjects.Add(roomObject);
            if (roomObject.Parent != parent)
            {
                roomObject.SetParent(parent);
            }

            if (selection.Contains(roomObject))
            {
                room.RoomObjects.Selected.Add(roomObject);
            }

            roomObject.GetChildren().AddRange(roomElementCollection);
            if (room.CurrentRoomObject != curRoomObject)
            {
                room.CurrentRoomObject = curRoomObject;
            }

            if (cut)
            {
                roomObject.CutOutFillingInMurals = true;
                roomObject.UpdateCutOut();
            }

            ChangeManager.Invalidate(roomObject, ChangeAspect.Resize);
            ChangeManager.PerformUpdate();
            result.Connector = new DefaultConnector();
            // Sources on a TopFaceConnector or CeilingConnector pass GlobalMountingHeight to the
            // copy, which gets a DefaultConnector; other sources pass MountingHeight.
            result.MountingHeight = roomObject.Connector is TopFaceConnector || roomObject.Connector is CeilingConnector
                ? roomObject.GlobalMountingHeight
                : roomObject.MountingHeight;
            result.ResetID();
            return result;
        }

        public static Aperture Copy(Aperture aperture)
        {
            // The copy is reset with ResetAfterDeserialization before it is returned.
            var result = aperture.Copy();
            result.ResetAfterDeserialization();
            return result;
        }

        public static Region Copy(Region region)
        {
            return region.Clone();
        }

        public static Light Copy(Light light)
        {
            return light.Copy();
        }

        public static Material Copy(Material material)
        {
            return material.Copy();
        }

        /// <summary>
        /// Reads the container's first light, so the container must have at least one. If that
        /// light is a RoomObjectLight, its room object is copied with Copy(RoomObject) and the copy
        /// is passed to CopyData. Otherwise CopyData gets no argument.
        /// </summary>
        public static LightContainerData CopyContainerData(LightContainer lightContainer)
        {
            var roomObjectLight = lightContainer.GetLights()[0] as RoomObjectLight;
            if (roomObjectLight != null)
            {
                var roomObject = roomObjectLight.RoomObject;
                roomObject = Copy(roomObject);
                return lightContainer.CopyData(roomObject);
            }

            return lightContainer.CopyData();
        }
    }
}
