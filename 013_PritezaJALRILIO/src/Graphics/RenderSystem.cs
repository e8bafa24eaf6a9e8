/*
 * Turns a scene and camera into a Frame, runs that frame's render items, and manages the frame
 * buffer and extra resources of each render view. Capture builds shared data once and lets every
 * stage set up against it. It then lets each stage add effects for each viewport. RenderMaster and
 * RenderSlave later perform the master list or one slave list, and only while CheckState returns
 * true. Resources come from ordered allocator lists: the first frame-buffer allocator that
 * succeeds supplies the buffer, and each external allocator may add one resource.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.JALRILIO.Assets;
using Priteza.JALRILIO.Core;
using Priteza.JALRILIO.Profiling;
using Priteza.JALRILIO.Scene;
using Priteza.JALRILIO.Tools;
using Priteza.JALRILIO.Views;

namespace Priteza.JALRILIO.Graphics
{
    /// <summary>
    /// Owns no stages or allocators itself, so a derived class must fill each abstract list before
    /// Capture or the resource methods run; list order decides which stage or allocator acts first.
    /// </summary>
    public abstract class RenderSystem : IDisposable
    {
        protected readonly RenderFeatures m_features;
        public abstract List<IFrameStage> Stages { get; }
        /// <summary>
        /// Tried in list order; when allocating, later allocators are not asked once one succeeds.
        /// </summary>
        public abstract List<IFrameBufferAllocator> FrameBufferAllocators { get; }
        /// <summary>
        /// Each allocator here adds at most one resource per render view, so a view can hold fewer
        /// external resources than there are allocators.
        /// </summary>
        public abstract List<RenderViewExternalResourcesAllocatorBase> ExternalBufferAllocators { get; }
        public abstract AssetManager AssetManager { get; }
        public abstract GraphicsCapabilities Capabilities { get; }
        protected RenderSystem(RenderFeatures features)
        {
            m_features = features;
        }

        /// <summary>
        /// Called once per Capture; the same object goes to every stage's setup and effect calls
        /// for that frame.
        /// </summary>
        protected abstract IFrameStagesCommonData CreateCommonData(Scene.Scene scene, BaseCamera camera);

        internal Frame Capture(Scene.Scene scene, BaseCamera camera, ulong frameIndex, FrameProfiler.FrameProfilingSession profilingSession, FrameCancellationToken cancellationToken)
        {
            profilingSession.BeginBlock("Frame Capture", BlockSeverity.Medium, new GalmeRel.Float4(0,1,0,1));
            try
            {
                // Read before any stage runs, so the frame records the scene's identity and edit
                // count as they were when capture began.
                int passedSceneID = scene.ID;
                int passedSceneVerID = scene.EditID;
                IFrameStagesCommonData commonData = CreateCommonData(scene, camera);

                // Every stage is set up before any stage produces effects, so effects may rely on
                // setup done by stages later in the list.
                foreach (var stage in Stages)
                {
                    stage.SetupCommonData(scene, camera, frameIndex, commonData);
                }

                Frame frame = new Frame(scene, camera, frameIndex, profilingSession, cancellationToken, passedSceneID, passedSceneVerID);

                // Viewport-major order: with stages A and B and two viewports, the calls run A(0),
                // B(0), A(1), B(1). A view with no viewports gets no effects from this loop.
                for (int i = 0; i < camera.RenderView.Info.Viewports.Length; ++i)
                {
                    foreach (var stage in Stages)
                    {
                        stage.ProduceEffects(scene, camera, i, commonData, frame);
                    }
                }
                return frame;
            }
            finally
            {
                // Runs on success and on exception, so the block begun above is closed even when a
                // stage throws and no frame is returned.
                profilingSession.EndBlock();
            }
        }

        /// <summary>
        /// Performs the master items in list order on the calling thread; when CheckState is false
        /// nothing is performed, but the profiling block still opens and closes.
        /// </summary>
        public void RenderMaster(Frame frame)
        {
            frame.ProfilingSession.BeginBlock("Frame Render Master", BlockSeverity.Medium, new GalmeRel.Float4(0,0,1,1));
            try
            {
                if(CheckState())
                    using(new ThreadIsolatedOperationBatch("RenderSystem::RenderMaster:loop frame.MasterRenderItems"))
                    foreach (IRenderItem item in frame.MasterRenderItems)
                    {
                        // Each item gets its own batch, named after its runtime type and nested in
                        // the batch for the whole loop.
                        using(new ThreadIsolatedOperationBatch("RenderSystem::RenderMaster:loop:" + item.GetType() + ".Perform()"))
                        item.Perform();
                    }
            }
            finally
            {
                frame.ProfilingSession.EndBlock();
            }
        }

        /// <summary>
        /// Performs only the item list at slaveIndex, without the per-item batches that
        /// RenderMaster uses.
        /// </summary>
        public void RenderSlave(Frame frame, int slaveIndex)
        {
            frame.ProfilingSession.BeginBlock($"Frame Render Slave#{slaveIndex}", BlockSeverity.Medium, new GalmeRel.Float4(0, 1, 1, 1));
            try
            {
                if (CheckState())
                    foreach (IRenderItem item in frame.SlavesRenderItems[slaveIndex])
                    {
                        item.Perform();
                    }
            }
            finally
            {
                frame.ProfilingSession.EndBlock();
            }
        }


        /// <summary>
        /// Creates the resources of a new render view. The frame buffer is required, and the method
        /// throws if no allocator gives one, including when the list is empty. External resources
        /// are optional, so the returned array may be empty.
        /// </summary>
        public void AllocateRenderViewResources(IRenderViewInfo info, out IFrameBuffer frameBuffer, out IRenderViewExternalResources[] externalResources)
        {
            frameBuffer = null;

            foreach (var buffMif in FrameBufferAllocators)
            {
                if(buffMif.TryAllocate(info, out frameBuffer))
                    break;
            }
            if(frameBuffer == null)
                throw new ArgumentException("Can't allocate frame buffer for passed render view.", nameof(info));

            List<IRenderViewExternalResources> extResList = new List<IRenderViewExternalResources>();
            // If an external allocator throws, the frame buffer and every external resource made
            // so far are disposed and both outputs are nulled before the rethrow, so the caller
            // ends up owning nothing.
            try
            {
                foreach (var resAllocMif in ExternalBufferAllocators)
                {
                    if(resAllocMif.TryAllocate(info, out IRenderViewExternalResources extResAlloc))
                        extResList.Add(extResAlloc);
                }
            }
            catch
            {
                frameBuffer.Dispose();
                frameBuffer = null;
                foreach (var extResAlloc in extResList)
                {
                    extResAlloc.Dispose();
                }
                externalResources = null;
                throw;
            }
            externalResources = extResList.ToArray();
        }


        /// <summary>
        /// Brings a view's existing resources in line with info and replaces both references in
        /// place. Frame-buffer requests are carried out in a fixed order: reallocate, then dispose,
        /// then allocate. A dispose request paired with an allocate request therefore replaces the
        /// buffer. External resources are then rebuilt from each allocator's report of a state and
        /// an index into the current list.
        /// </summary>
        public void UpdateRenderViewResources(IRenderViewInfo info, ref IFrameBuffer frameBuffer, ref IEnumerable<IRenderViewExternalResources> externalResources)
        {
            /*Frame buffer handling*/
            {
                if(frameBuffer == null)
                    throw new ArgumentNullException(nameof(frameBuffer));
                if(externalResources == null)
                    throw new ArgumentNullException(nameof(externalResources));

                // Keyed by the requested action; if two allocators request the same action, the
                // later one in the list overwrites the earlier and is the one used.
                Dictionary<RenderViewResourceRelativityState, IFrameBufferAllocator> frameBufferTasks = new Dictionary<RenderViewResourceRelativityState, IFrameBufferAllocator>();

                foreach (IFrameBufferAllocator buffAllocMIF in FrameBufferAllocators)
                {
                    RenderViewResourceRelativityState buffCheckResult = buffAllocMIF.CheckFrameBufferIsRelativeToInfo(info, frameBuffer);
                    switch (buffCheckResult)
                    {
                        case RenderViewResourceRelativityState.NoChangesRequired:
                            continue;
                        case RenderViewResourceRelativityState.DisposingRequired:
                        case RenderViewResourceRelativityState.AllocationRequired:
                        case RenderViewResourceRelativityState.ReallocationRequired:
                            {
                                if(!frameBufferTasks.ContainsKey(buffCheckResult)) VE2Logger.WriteLine("ERROR: frameBufferTasks doesn't contains key = " + buffCheckResult);
                                frameBufferTasks[buffCheckResult] = buffAllocMIF;
                                break;
                            }
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                }

                // Reallocation updates the existing buffer in place with the new viewports and
                // flags instead of replacing the object.
                if (frameBufferTasks.ContainsKey(RenderViewResourceRelativityState.ReallocationRequired))
                {
                    frameBuffer.Update(info.Viewports, info.Flags);
                    VE2Logger.WriteLine("Frame buffer Reallocated.");
                }
                // If disposal is requested without allocation, the buffer stays null and the check
                // below throws, with the caller's reference already null.
                if (frameBufferTasks.ContainsKey(RenderViewResourceRelativityState.DisposingRequired))
                {
                    frameBuffer.Dispose();
                    frameBuffer = null;
                    VE2Logger.WriteLine("Frame buffer Disposed.");
                }
                if (frameBufferTasks.ContainsKey(RenderViewResourceRelativityState.AllocationRequired))
                {
                    // Runs after any disposal above, so a dispose-and-allocate pair ends with a
                    // fresh buffer from the allocator that asked.
                    bool bufferIsAllocated = frameBufferTasks[RenderViewResourceRelativityState.AllocationRequired].TryAllocate(info, out frameBuffer);
                    VE2Logger.WriteLine("Frame buffer Allocated.");
                }

                if(frameBuffer == null)
                    throw new ArgumentException("Can't allocate frame buffer for passed render view.", nameof(info));
            }

            /*External resources handling*/
            {
                // Snapshot of the current resources; the indices that allocators report point into
                // this array.
                IRenderViewExternalResources[] externResArray = externalResources.ToArray();

                Dictionary<RenderViewExternalResourcesAllocatorBase, Tuple<RenderViewResourceRelativityState,int>> extResTaskTuples = new Dictionary<RenderViewExternalResourcesAllocatorBase, Tuple<RenderViewResourceRelativityState,int>>(ExternalBufferAllocators.Count);
                List<IRenderViewExternalResources> resList = new List<IRenderViewExternalResources>(ExternalBufferAllocators.Count);

                foreach (var extResAlloc in ExternalBufferAllocators)
                {
                    extResAlloc.CheckResuorceIsRelativeToInfo(info, externResArray, out RenderViewResourceRelativityState state, out int index);
                    switch (state)
                    {
                        case RenderViewResourceRelativityState.NoChangesRequired:
                            extResTaskTuples[extResAlloc] = new Tuple<RenderViewResourceRelativityState, int>(RenderViewResourceRelativityState.NoChangesRequired, index);
                            break;
                        case RenderViewResourceRelativityState.DisposingRequired:
                            extResTaskTuples[extResAlloc] = new Tuple<RenderViewResourceRelativityState, int>(RenderViewResourceRelativityState.DisposingRequired, index);
                            break;
                        case RenderViewResourceRelativityState.AllocationRequired:
                            extResTaskTuples[extResAlloc] = new Tuple<RenderViewResourceRelativityState, int>(RenderViewResourceRelativityState.AllocationRequired, index);
                            break;
                        case RenderViewResourceRelativityState.ReallocationRequired:
                            extResTaskTuples[extResAlloc] = new Tuple<RenderViewResourceRelativityState, int>(RenderViewResourceRelativityState.ReallocationRequired, index);
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                }

                // Unchanged resources are kept when their index is zero or more, and new
                // allocations are added on success. Disposals drop the old resource. Reallocations
                // dispose the old one, then add a replacement if TryAllocate succeeds. Example: a
                // snapshot R0, R1 with reports (NoChanges, 0), (Disposing, 1) and (Allocation, -1)
                // yields R0 and a new resource, with R1 disposed.
                foreach (var taskTuple in extResTaskTuples)
                {
                    switch (taskTuple.Value.Item1)
                    {
                        case RenderViewResourceRelativityState.NoChangesRequired:
                            if (taskTuple.Value.Item2 >= 0) resList.Add(externResArray[taskTuple.Value.Item2]);
                            break;
                        case RenderViewResourceRelativityState.AllocationRequired:
                            if (taskTuple.Key.TryAllocate(info, out IRenderViewExternalResources allocatedExternalResource))
                            {
                                VE2Logger.WriteLine("External resources" + allocatedExternalResource.GetType().Name + " Allocated.");
                                resList.Add(allocatedExternalResource);
                            }
                            break;
                        case RenderViewResourceRelativityState.DisposingRequired:
                            externResArray[taskTuple.Value.Item2].Dispose();
                            VE2Logger.WriteLine("External resources" + externResArray[taskTuple.Value.Item2].GetType().Name + " Disposed.");
                            break;
                        case RenderViewResourceRelativityState.ReallocationRequired:
                            externResArray[taskTuple.Value.Item2].Dispose();
                            if (taskTuple.Key.TryAllocate(info, out IRenderViewExternalResources reallocatedExternalResource))
                            {
                                VE2Logger.WriteLine("External resources" + reallocatedExternalResource.GetType().Name + " Reallocated.");
                                resList.Add(reallocatedExternalResource);
                            }
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                }

                // The caller's enumerable is replaced by the newly built list; the original
                // sequence is left as it was.
                externalResources = resList;
            }
        }
        /// <summary>
        /// Gates both RenderMaster and RenderSlave; when it returns false their items are skipped.
        /// </summary>
        public abstract bool CheckState();

        public abstract FrameProfiler CreateProfiler();

        public abstract string GetAllocatedResourcesInfo(bool sortResourcesInInfo);
        public abstract void Dispose();
    }
}
