/*
 * Owns the in-memory list of room snapshots and mirrors its changes to
 * ExternalManagers.VariationsManager. Adding, inserting and renaming call GetRoom on the snapshot
 * and then save it externally. DeleteVariation removes a snapshot from both places, while
 * ClearSnapshots and SetSnapshotsInternal change only the list. Name lookups ignore case, and
 * next/previous navigation wraps around the ends of the list; a static event reports changes to a
 * document's current variation info.
 */
using System;
using System.Drawing;
using System.Linq;
using Image = System.Drawing.Image;

using Priteza.Datamodel.Architect;
using Priteza.Datamodel.ExternalManagment;
using Priteza.Datamodel.Document.Variations;
using Priteza.Datamodel.Priteza.Datamodel.Document.Variations;

namespace Priteza.Datamodel.Document.Variations
{
    public sealed class VariationsManager
    {
        #region ProjectVariationHandler & event

        public delegate void ProjectVariationHandler();

        /// <summary>
        /// Static, so it is shared by all VariationsManager instances and raised by
        /// SetCurrentProjectVariationInfo on any of them.
        /// </summary>
        public static event ProjectVariationHandler CurrentProjectVariationInfoChanged;

        #endregion

        /// <summary>
        /// Written by GetNextSnapshot and GetPrevSnapshot; each recomputes it from the current name
        /// first, so its earlier value doesn't affect their result.
        /// </summary>
        private int m_lastSelectedSnapshotIndex = -1;
        private bool m_projectIsSavedAfterApplyingVariation = true;

        public VariationsManager()
        {
            RoomSnapshots = new RoomSnapshotCollection();
        }

        public RoomSnapshotCollection RoomSnapshots
        {
            get;
            private set;
        }

        public int GetSnapshotIndex(Room room)
        {
            RoomSnapshot snapshot = RoomSnapshots.GetSnapshot(room);
            if (snapshot != null)
            {
                return RoomSnapshots.IndexOf(snapshot);
            }

            return -1;
        }

        public RoomSnapshot CreateSnapshot(string name, Image thumbnail, Document document, bool isIncessant)
        {
            int snapshotIndex = AddSnapshot(document, name, thumbnail, isIncessant);
            if (snapshotIndex < 0)
            {
                return null;
            }

            return RoomSnapshots[snapshotIndex];
        }

        /// <summary>
        /// GetRoom is called before saving, as in AddSnapshot and InsertSnapshot, and its return
        /// value is discarded.
        /// </summary>
        public void RenameSnapshot(RoomSnapshot snapshot, string newName)
        {
            snapshot.GetRoom();
            snapshot.Name = newName;
            ExternalManagers.VariationsManager.SaveSnapshot(snapshot);
        }

        /// <summary>
        /// Only -1 and indexes at or past the end mean append: with three snapshots, index 5
        /// appends and returns 3. Any other index goes to the collection's insert unchanged, and
        /// the position actually used is returned.
        /// </summary>
        public int InsertSnapshot(int index, Document document, string name, Image image, bool isIncessant)
        {
            if (index != -1 && index < RoomSnapshots.Count)
            {
                RoomSnapshots.InsertSnapshot(index, document, name, image, isIncessant);
            }
            else
            {
                RoomSnapshots.AddSnapshot(document, name, image, isIncessant);
                index = RoomSnapshots.Count - 1;
            }
            
            RoomSnapshots[index].GetRoom();

            ExternalManagers.VariationsManager.SaveSnapshot(RoomSnapshots[index]);
            return index;
        }

        public void SaveVariationInfo(RoomSnapshot roomSnapshot)
        {
            ExternalManagers.VariationsManager.SaveSnapshotInfo(roomSnapshot);
        }

        /// <summary>
        /// Appends, then saves the new last snapshot externally; returns its index, Count - 1,
        /// which is at least 0 after the add.
        /// </summary>
        public int AddSnapshot(Document document, string name, Image image, bool isIncessant)
        {
            RoomSnapshots.AddSnapshot(document, name, image, isIncessant);
            RoomSnapshots[RoomSnapshots.Count - 1].GetRoom();
            ExternalManagers.VariationsManager.SaveSnapshot(RoomSnapshots[RoomSnapshots.Count - 1]);

            return RoomSnapshots.Count - 1;
        }

        public void AddSnapshot(SnapshotInfo info, Document document, bool createClone)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            RoomSnapshots.AddSnapshot(info, document, createClone);
        }

        /// <summary>
        /// A snapshot is removed only if it is in the list, and only then is its external copy
        /// deleted.
        /// </summary>
        public void DeleteVariation(RoomSnapshot snapshot)
        {
            if (RoomSnapshots.Contains(snapshot))
            {
                RoomSnapshots.Remove(snapshot);
                ExternalManagers.VariationsManager.RemoveSnapshot(snapshot);
            }
        }

        /// <summary>
        /// Clears the list only; external copies stay.
        /// </summary>
        public void ClearSnapshots()
        {
            RoomSnapshots.Clear();
        }

        public void SetSnapshotsInternal(RoomSnapshotCollection snapshots)
        {
            if (snapshots == null)
            {
                throw new ArgumentNullException("snapshots");
            }

            RoomSnapshots.Clear();
            RoomSnapshots.AddRangeInternal(snapshots);
        }

        public void EnsureVariationsLoaded()
        {
            foreach (RoomSnapshot snapshot in RoomSnapshots)
            {
                snapshot.GetRoom();
            }
        }

        public void DeleteVariationFile(string name)
        {
            ExternalManagers.VariationsManager.RemoveSnapshot(name);
        }

        /// <summary>
        /// Finds the index of the current name and moves one forward, wrapping to 0 past the end.
        /// An unknown or blank name gives -1, so the first snapshot is returned; the list must not
        /// be empty, since index 0 is read anyway.
        /// </summary>
        public RoomSnapshot GetNextSnapshot(string currentName)
        {
            m_lastSelectedSnapshotIndex = GetSnapshotIndexByName(currentName);
            m_lastSelectedSnapshotIndex++;
            if (m_lastSelectedSnapshotIndex >= RoomSnapshots.Count)
            {
                m_lastSelectedSnapshotIndex = 0;
            }

            return RoomSnapshots[m_lastSelectedSnapshotIndex];
        }

        /// <summary>
        /// Moves one back, wrapping to the last snapshot; with an unknown name, -1 becomes -2,
        /// which wraps to Count - 1.
        /// </summary>
        public RoomSnapshot GetPrevSnapshot(string currentName)
        {
            m_lastSelectedSnapshotIndex = GetSnapshotIndexByName(currentName);
            m_lastSelectedSnapshotIndex--;
            if (m_lastSelectedSnapshotIndex < 0)
            {
                m_lastSelectedSnapshotIndex = RoomSnapshots.Count - 1;
            }

            return RoomSnapshots[m_lastSelectedSnapshotIndex];
        }

        /// <summary>
        /// Unlike RoomSnapshotCollection.GetByName, names aren't trimmed, so " A" doesn't match
        /// "A".
        /// </summary>
        public RoomSnapshot GetSnapshotByName(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                return null;
            }

            return RoomSnapshots.FirstOrDefault(snapshot => string.Compare(snapshot.Name, name, StringComparison.OrdinalIgnoreCase) == 0);
        }

        public int GetSnapshotIndexByName(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                return -1;
            }

            for (int i = 0; i < RoomSnapshots.Count; i++)
            {
                if (string.Compare(RoomSnapshots[i].Name, name, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Stores the info on the document before raising the event, so handlers see the new value.
        /// </summary>
        public void SetCurrentProjectVariationInfo(Document doc, SnapshotInfo info)
        {
            doc.CurrentProjectVariationInfo = info;

            if (CurrentProjectVariationInfoChanged != null)
            {
                CurrentProjectVariationInfoChanged();
            }
        }

        public bool ProjectIsSavedAfterApplyingVariation
        {
            get
            {
                return m_projectIsSavedAfterApplyingVariation;
            }

            set
            {
                m_projectIsSavedAfterApplyingVariation = value;
            }
        }

    }
}
