/*
 * Applies a saved room snapshot and then resets the document so the applied state starts fresh.
 * ApplySnapshot runs the snapshot command, clears the undo and redo stacks, forces a garbage
 * collection, clears the snapshot's cache and marks the document unmodified. ApplyNextSnapshot and
 * ApplyPrevSnapshot pick the neighbouring snapshot by the current project variation name, and do
 * nothing when no snapshots exist or no neighbour is found.
 */
using Priteza.Datamodel.Document.Variations;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.Diagnostics;
using System;

namespace ApertureCommands
{
    public static class RoomSnapshotApplier
    {
        public static void ApplySnapshot(RoomSnapshot snapshot)
        {
            if (snapshot == null) throw new ArgumentNullException("snapshot");

            new ApplyRoomSnapshotCommand(snapshot).Invoke(true);

            // The stacks are cleared after applying, so undo cannot step back across a snapshot
            // change.
            Command.Processor.ClearStacks();

            // Forces a full collection after the old room objects are released, and (on Windows)
            // waits at most 1000 ms for it to finish.
            CollectGarbage();
            // The cache is cleared only after the collection has run.
            snapshot.ClearCache();

            ResetModifiedState();
        }
        private static void CollectGarbage()
        {            
            // The profiler entry times the whole collection sequence.
            TimeProfiler.Start("Calling GC.Collect()");
            GC.GetTotalMemory(false);
            GC.Collect(GC.MaxGeneration, GCCollectionMode.Forced);
            if (Environment.OSVersion.Platform == PlatformID.Win32NT) GC.WaitForFullGCComplete(1000); // not implemented by Mono
            // Passing true makes GetTotalMemory collect again before returning, which also covers
            // platforms where the wait is skipped.
            GC.GetTotalMemory(true);
            TimeProfiler.End();
        }
        private static void ResetModifiedState()
        {
            //reset document state to unmodified
            Get.DocumentManager.IsModified = false;
            // This flag is reset together with IsModified.
            Get.Document.VariationsManager.ProjectIsSavedAfterApplyingVariation = false;
        }
        public static void ApplyNextSnapshot()
        {
            // An empty snapshot list returns at once, and a null neighbour below is also ignored.
            if (Get.Document.VariationsManager.RoomSnapshots.Count == 0) return;
            RoomSnapshot snapshot = Get.Document.VariationsManager.GetNextSnapshot(Get.Document.CurrentProjectVariationInfo.Name);
            if (snapshot != null) ApplySnapshot(snapshot);
        }
        public static void ApplyPrevSnapshot()
        {
            if (Get.Document.VariationsManager.RoomSnapshots.Count == 0) return;
            RoomSnapshot snapshot = Get.Document.VariationsManager.GetPrevSnapshot(Get.Document.CurrentProjectVariationInfo.Name);
            if (snapshot != null) ApplySnapshot(snapshot);
        }
    }
}
