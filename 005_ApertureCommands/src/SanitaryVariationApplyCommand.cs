/*
 * Applies one variation item to every sanitary object in the current room and records earlier
 * selections for undo. An initialized object that has the item's own group gets the item directly;
 * otherwise each material group holding a material-similar item gets that similar item. Earlier
 * selections are written into a VariationSnapshotCommand before each change, and that snapshot is
 * returned as the inverse. Running it restores the selections and returns yet another snapshot, so
 * undo and redo alternate. Objects are tracked by their index in the room's object list, so that
 * order must stay the same between apply and undo.
 */
using System;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Sanitary.Variation;
using Priteza.Datamodel.Architect;

namespace ApertureCommands
{
    /// <summary>
    /// Represents custom command for changing sanitary object variation.
    /// It can ignore set similarities(for example: giving different material to some of them)
    /// based are rules inside <see cref="ISanitaryVariationItem.IsSimilarMaterial"/>
    /// Since variation groups and items cannot really be cloned it is necessary to handle this part of command separately. 
    /// </summary>
    public class SanitaryVariationApplyCommand : Command
    {
        /// <summary>
        /// Item to apply; null makes DoCommand do nothing.
        /// </summary>
        private readonly ISanitaryVariationItem variationItem;
        public SanitaryVariationApplyCommand(string description, ISanitaryVariationItem variationItem) : base(description)
        {
            this.variationItem = variationItem;
        }

        /// <summary>
        /// Returns the first item, in group order, that is material-similar to the given item, or
        /// null if none is.
        /// </summary>
        private static ISanitaryVariationItem FindSimilarItem(ISanitaryVariationGroup group, ISanitaryVariationItem item)
        {
            foreach (var current in group.VariationItems)
            {
                if (current.IsSimilarMaterial(item))
                {
                    return current;
                }
            }

            return null;
        }

        /// <inheritdoc/>
        protected override Command DoCommand()
        {
            var room = Get.CurRoom;

            if (room == null || this.variationItem == null)
            {
                return DoNothing;
            }

            var invertCommand = new VariationSnapshotCommand(this.Description);

            foreach (RoomObject ro in room.RoomObjects)
            {
                var saniObj = ro.SanitaryObject;

                if (saniObj == null)
                {
                    continue;
                }

                // Data is loaded before the initialization check, and objects still not
                // initialized are skipped.
                saniObj.LoadRequiredData();

                if (!saniObj.IsInitialized())
                {
                    continue;
                }

                bool processVariation = false;

                System.Collections.Generic.List<ISanitaryVariationItem> similars = new System.Collections.Generic.List<ISanitaryVariationItem>();
                SanitaryVariationManager variationManager = new SanitaryVariationManager(saniObj);
                // The loop stops at the first equal group; similar items collected from earlier
                // material groups are then ignored. E.g. groups [material A, target]: A's similar
                // item is collected, then the match wins and only the target item is set.
                foreach (var variationGroup in variationManager.VariationGroups)
                {
                    if (variationGroup.IsEqualTo(this.variationItem.VariationGroup))
                    {
                        processVariation = true;
                        break;
                    }

                    // Only material groups are searched for similar items.
                    if (variationGroup.VariationType != SanitaryVariationTypes.Material)
                    {
                        continue;
                    }

                    ISanitaryVariationItem similar = FindSimilarItem(variationGroup, this.variationItem);

                    if (similar != null)
                    {
                        similars.Add(similar);
                    }
                }

                if (processVariation
                    || similars.Count > 0)
                {
                    //Capture RoomObject State OldVariation
                    if (processVariation)
                    {
                        // The previous selection is captured before the new item is set, so undo
                        // can restore it.
                        invertCommand.AddEntry(ro, this.variationItem.VariationGroup);
                        saniObj.SetSelectedVariationItem(this.variationItem.VariationGroup, variationItem);
                    }
                    else
                    {
                        invertCommand.AddEntry(ro, similars);

                        foreach (var similar in similars)
                        {
                            saniObj.SetSelectedVariationItem(similar.VariationGroup, similar);
                        }
                    }

                    saniObj.CalculateVariations();
                    ro.InvalidateObject3D();
                    ro.HasUniqueMaterial = false;
                    // Automatic cut-out updates are turned off only while the visual change is
                    // broadcast, then turned back on.
                    ro.AutoCutOutUpdate=false;
                    ChangeManager.Invalidate( ro, ChangeAspect.Visual);
                    ro.AutoCutOutUpdate = true;
                }
            }

            return invertCommand;
        }

        /// <summary>
        /// Represents custom command which stores all necessary data before changing sanitary object variation.
        /// It is also used when Undo operation is performed because stored data will be restored in the process.
        /// </summary>
        private class VariationSnapshotCommand : Command
        {
            /// <summary>
            /// One room object's list index and its captured group and previously selected item
            /// pairs.
            /// </summary>
            internal class VariationTarget
            {
                public int roomIndex;
                public System.Collections.ArrayList selections;

                public VariationTarget(RoomObject ro, ISanitaryVariationGroup variationGroup)
                {
                    // The index is looked up in the object's own room, while restoring reads the
                    // current room's list.
                    roomIndex = ro.Room.RoomObjects.IndexOf(ro);
                    selections = new System.Collections.ArrayList();
                    CaptureRoomObjectState(ro, variationGroup);
                }

                public VariationTarget(RoomObject ro, System.Collections.Generic.List<ISanitaryVariationItem> variationItems)
                {
                    roomIndex = ro.Room.RoomObjects.IndexOf(ro);
                    selections = new System.Collections.ArrayList();

                    foreach (var item in variationItems)
                    {
                        CaptureRoomObjectState(ro, item.VariationGroup);
                    }
                }

                private void CaptureRoomObjectState(RoomObject ro, ISanitaryVariationGroup variationGroup)
                {
                    roomIndex = ro.Room.RoomObjects.IndexOf(ro);
                    // May return null when the group had no selection; restoring then removes the
                    // selection instead of setting one.
                    ISanitaryVariationItem prevVariationItem = ro.SanitaryObject.GetSelectedVariationItem(variationGroup);
                    VariationSelection item = new VariationSelection(variationGroup, prevVariationItem);
                    selections.Add(item);
                }

                public class VariationSelection
                {
                    public ISanitaryVariationGroup variationGroup;
                    public ISanitaryVariationItem selectedItem;
                    public VariationSelection(ISanitaryVariationGroup group, ISanitaryVariationItem item)
                    {
                        variationGroup = group;
                        selectedItem = item;
                    }
                }
            }

            /// <summary>
            /// VariationTarget entries in the order the objects were changed.
            /// </summary>
            private System.Collections.ArrayList eachRoomObject = new System.Collections.ArrayList();

            /// <summary>
            /// Creates an instance of an <see cref="VariationSnapshotCommand"/>.
            /// </summary>
            /// <param name="description">Description of the command.</param>
            public VariationSnapshotCommand(string description): base(description)
            {

            }

            public void AddEntry(RoomObject ro, ISanitaryVariationGroup variationGroup)
            {
                eachRoomObject.Add(new VariationTarget(ro, variationGroup));
            }

            public void AddEntry(RoomObject ro, System.Collections.Generic.List<ISanitaryVariationItem> variationItems)
            {
                eachRoomObject.Add(new VariationTarget(ro, variationItems));
            }

            /// <inheritdoc/>
            protected override Command DoCommand()
            {
                // The inverse is filled before each restore, so it captures the selections the
                // restore overwrites.
                var invertCommand = new VariationSnapshotCommand(this.Description);
                var room = Get.CurRoom;

                foreach (VariationTarget data in this.eachRoomObject)
                {
                    // The object is found by its stored index in the current room.
                    RoomObject ro = room.RoomObjects[data.roomIndex];
                    ISanitary saniObject = ro.SanitaryObject;
                    System.Collections.Generic.List<ISanitaryVariationItem> items = new System.Collections.Generic.List<ISanitaryVariationItem>();

                    foreach (VariationTarget.VariationSelection item in data.selections)
                    {
                        // Only each item's group matters here: AddEntry captures whatever item is
                        // currently selected in that group, not the default item itself.
                        items.Add(item.variationGroup.DefaultVariationItem);
                    }

                    invertCommand.AddEntry(ro, items);

                    foreach (VariationTarget.VariationSelection item in data.selections)
                    {
                        if (item.selectedItem == null)
                        {
                            // A null previous item means nothing was selected, so the selection is
                            // removed rather than set.
                            saniObject.RemoveSelectedVariationItem(item.variationGroup);
                        }
                        else
                        {
                            saniObject.SetSelectedVariationItem(item.variationGroup, item.selectedItem);
                        }
                    }

                    saniObject.CalculateVariations();
                    ro.InvalidateObject3D();
                    ro.HasUniqueMaterial = false;
                    // Same cut-out suppression around invalidation as in the apply path.
                    ro.AutoCutOutUpdate = false;
                    ChangeManager.Invalidate(ro, ChangeAspect.Visual);
                    ro.AutoCutOutUpdate = true;
                }

                return invertCommand;
            }
        }
    }
}
