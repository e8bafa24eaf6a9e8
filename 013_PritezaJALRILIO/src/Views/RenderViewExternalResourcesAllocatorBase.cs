namespace Priteza.JALRILIO.Views
{
    using System;

    /// <summary>An abstrtact methods for allocating shared buffers.</summary>
    public abstract class RenderViewExternalResourcesAllocatorBase
    {
        #region Methods
        /// <summary>Tries to allocate a resource.</summary>
        /// <param name="info">The info.</param>
        /// <param name="externalResources">The context resource.</param>
        /// <returns> <see langword="true"/> if external resource allocated otherwise <see langword="false"/></returns>
        public abstract bool TryAllocate(IRenderViewInfo info, out IRenderViewExternalResources externalResources);

        /// <summary>Ares the resources available.</summary>
        /// <param name="info">The information.</param>
        /// <returns><see langword="true"/> if resources are available otherwise <see langword="false" /></returns>
        protected abstract bool AreResourcesAvailable(IRenderViewInfo info);

        /// <summary>Determines whether resources are allocated by myself.</summary>
        /// <param name="resources">The resources.</param>
        /// <returns><see langword="true"/> if resources are allocated by myself otherwise <see langword="false"/></returns>
        protected abstract bool AreResourcesAllocatedByMyself(IRenderViewExternalResources resources);

        /// <summary>Determines whether the resources are relatives to the information.
        /// <para/>
        /// If the resource is NOT relative then <see cref="RenderViewResourceRelativityState.DisposingRequired"/>
        /// or <see cref="RenderViewResourceRelativityState.AllocationRequired"/> will be returned depending
        /// on the order of the parameters
        /// </summary>
        /// <param name="info">The information.</param>
        /// <param name="resources">The resources.</param>
        /// <param name="state">The state.</param>
        /// <param name="resourcesIndex">Index of the resources.</param>
        public virtual void CheckResuorceIsRelativeToInfo(IRenderViewInfo info, IRenderViewExternalResources[] resources, out RenderViewResourceRelativityState state, out int resourcesIndex)
        {
            // Stays -1 whenever no entry in the array was allocated by this allocator.
            resourcesIndex = -1;
            // If resources are available but none of this allocator's own are present, they must
            // be allocated. If its own are present, their viewports decide the state. resources
            // must be non-null, because its Length is read in both branches.
            if (AreResourcesAvailable(info))
            {
                state = RenderViewResourceRelativityState.AllocationRequired;

                //cycle resources to determine if the shared context resource is already allocated
                for (var i = 0; i < resources.Length; i++)
                {
                    // Only the first entry owned by this allocator is considered; the loop stops
                    // there.
                    if (AreResourcesAllocatedByMyself(resources[i]))
                    {
                        state = GetRelativityStateForResoucesAllocatedByMyself(info, resources[i]);
                        resourcesIndex = i;
                        break;
                    }
                }
            }
            else
            {
                // Resources are not available here. With nothing of this allocator's own present,
                // nothing has to change.
                state = RenderViewResourceRelativityState.NoChangesRequired;
                //cycle resources to determine if the shared context resource is already allocated
                for (var i = 0; i < resources.Length; i++)
                {
                    if (AreResourcesAllocatedByMyself(resources[i]))
                    {
                        // This allocator's own resources exist but are no longer available for
                        // this info, so they have to be released.
                        state = RenderViewResourceRelativityState.DisposingRequired;
                        resourcesIndex = i;
                        break;
                    }
                }
            }
        }

        /// <summary>Gets the relativity state for resouces allocated by myself.</summary>
        /// <param name="info">The information.</param>
        /// <param name="resources">The resources.</param>
        /// <returns>The relativity state.</returns>
        protected virtual RenderViewResourceRelativityState GetRelativityStateForResoucesAllocatedByMyself(IRenderViewInfo info, IRenderViewExternalResources resources)
        {
            //check viewports
            return (RenderViewResourceRelativityState)(Tools.CameraUtil.AreViewportsEqual(info.Viewports, resources.Viewports) ? 0 : 3);
        }
        #endregion
    }
}
