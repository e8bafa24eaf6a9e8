/*
 * Keeps a room's snapshots as an observable list and finds the snapshot that matches a given room.
 * GetSnapshot first compares element counts, then asks SnapshotUtils.GetElementsToReplace whether
 * every room element has a counterpart, and finally compares surfaces region by region through
 * EqualSurfaces and FindEqualSurface. The public Add and Insert are hidden by empty methods, so
 * snapshots enter through the internal AddSnapshot, InsertSnapshot and AddRangeInternal, which
 * pass them to the base collection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Priteza.Datamodel.Document.Variations;
using Image = System.Drawing.Image;

namespace Priteza.Datamodel.Document.Variations
{
    [Serializable]
    public sealed class RoomSnapshotCollection: ObservableCollection<RoomSnapshot>
    {
        /// <summary>
        /// Returns the first matching snapshot, or null, and skips snapshots whose GetRoom yields
        /// null. The &amp;&amp; chain short-circuits, so foundElements is read only after
        /// GetElementsToReplace has set it. A match needs no unmatched room elements and exactly as
        /// many found elements as the room has.
        /// </summary>
        public RoomSnapshot GetSnapshot(Room room)
        {
            if (room == null)
            {
                throw new ArgumentNullException("room");
            }

            int roomElementsCount = room.GetAllChildElements().Count;
            foreach (RoomSnapshot roomSnapshot in this)
            {
                Room snapshotRoom = roomSnapshot.GetRoom();
                if (snapshotRoom == null)
                    continue;
                int snapshotRoomElementsCount = snapshotRoom.GetAllChildElements().Count;
                List<RoomElement> foundElements;
                if (roomElementsCount == snapshotRoomElementsCount && !SnapshotUtils.GetElementsToReplace(room, roomSnapshot, out foundElements).Any() && foundElements.Count == roomElementsCount && EqualSurfaces(room, snapshotRoom))
                {
                    return roomSnapshot;
                }
            }

            return null;
        }

        /// <summary>
        /// Skips the three aperture surface types, and every other room surface needs an equal
        /// snapshot surface. The check goes one way only, so extra snapshot surfaces don't prevent
        /// a match.
        /// </summary>
        private bool EqualSurfaces(Room room, Room snapshotRoom)
        {
            List<Surface> snapshotSurfaces = snapshotRoom.AllSurfaces;
            foreach (Surface roomSurface in room.AllSurfaces)
            {
                if (roomSurface.Type != SurfaceType.ApertureDiagonal && roomSurface.Type != SurfaceType.ApertureHorizontal && roomSurface.Type != SurfaceType.ApertureVertical)
                    if (!FindEqualSurface(roomSurface, snapshotSurfaces))
                    {
                        return false;
                    }
            }

            return true;
        }

        /// <summary>
        /// A snapshot surface qualifies when its ID matches and its non-connection regions pair one
        /// to one with regions of the room surface. Pairing is greedy: each snapshot region takes
        /// the first untaken room region that Equals it. For example, with snapshot [S1, S2] and
        /// room [R1, R2], S1 takes R1, so S2 must equal R2.
        /// </summary>
        private bool FindEqualSurface(Surface roomSurface, IEnumerable<Surface> snapshotSurfaces)
        {
            ICollection<Region> roomSurfaceRegions = roomSurface.MainRegion.RegionsInHiererhy;
            bool findEqualSurface = false;
            foreach (Surface snapshotSurface in snapshotSurfaces)
            {
                if (snapshotSurface.GetID() == roomSurface.GetID())
                {
                    ICollection<Region> snapshotSurfaceRegions = snapshotSurface.MainRegion.RegionsInHiererhy;
                    List<Region> filteredSnapshotRegions = FilterRegions(snapshotSurfaceRegions);
                    List<Region> filteredRoomRegions = FilterRegions(roomSurfaceRegions);
                    // Counts use the filtered lists, so connection regions on either side don't
                    // affect the size comparison.
                    if (filteredSnapshotRegions.Count == filteredRoomRegions.Count)
                    {
                        bool equalRegionCollections = true;
                        Dictionary<Region, Region> equalRegions = new Dictionary<Region, Region>();
                        foreach (Region snapshotRegion in snapshotSurfaceRegions)
                        {
                            if (snapshotRegion is ConnectionRegion || snapshotRegion is RoomObjectConnectionRegion)
                                continue;

                            bool findEqualRegion = false;
                            foreach (Region roomRegion in roomSurfaceRegions)
                            {
                                if (!equalRegions.ContainsValue(roomRegion))
                                {
                                    if (roomRegion.Equals(snapshotRegion))
                                    {
                                        equalRegions.Add(snapshotRegion, roomRegion);
                                        findEqualRegion = true;
                                        break;
                                    }
                                }
                            }

                            if (!findEqualRegion)
                            {
                                equalRegionCollections = false;
                                break;
                            }
                        }

                        if (equalRegionCollections)
                        {
                            findEqualSurface = true;
                            break;
                        }
                    }
                }
            }

            return findEqualSurface;
        }

        /// <summary>
        /// Drops ConnectionRegion and RoomObjectConnectionRegion entries; used only to compare
        /// counts.
        /// </summary>
        private List<Region> FilterRegions(IEnumerable<Region> snapshotRegions)
        {
            return snapshotRegions.Where(snapshotRegion => !(snapshotRegion is ConnectionRegion) && !(snapshotRegion is RoomObjectConnectionRegion)).ToList();
        }

        internal void AddSnapshot(Document document, string name, Image image, bool isIncessant)
        {
            base.Add(new RoomSnapshot(name, image, document, isIncessant));
        }

        internal void AddSnapshot(SnapshotInfo info, Document document, bool createClone)
        {
            base.Add(new RoomSnapshot(info, document, createClone));
        }

        internal void InsertSnapshot(int index, Document document, string name, Image image, bool isIncessant)
        {
            base.Insert(index, new RoomSnapshot(name, image, document, isIncessant));
        }

        /// <summary>
        /// Hides the inherited Add with a method that does nothing; a call made through a
        /// Collection or ObservableCollection reference still reaches the base Add.
        /// </summary>
        public new void Add(RoomSnapshot item)
        {
        }

        public new void Insert(int index, RoomSnapshot item)
        {
        }

        internal void AddRangeInternal(RoomSnapshotCollection snapshots)
        {
            foreach (RoomSnapshot snapshot in snapshots)
                base.Add(snapshot);
        }

        public RoomSnapshot GetByName(string name)
        {
            // Compares trimmed names case-insensitively, so name and each snapshot's Name must be
            // non-null. Returns the first match or null.
            return this.FirstOrDefault(snapshot => string.Compare(snapshot.Name.Trim(), name.Trim(), StringComparison.OrdinalIgnoreCase) == 0);
        }
    }
}
