/*
 * Keeps the list of registered render views and manages the lifecycle of their resources.
 * Registering allocates a frame buffer and external resources through the render system, creates a
 * profiler and stores the new view. Updating swaps a view's resources in place for new info.
 * Unregistering waits for the view's frame, halts dispatched rendering, then removes and disposes
 * the view. OnLoadContent and OnUnloadContent allocate or release every view's resources together,
 * and changes to views run inside a ThreadsSuspendResumeSession.
 */
namespace Priteza.JALRILIO.Views
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Core;

    /// <summary>Provides methods of dynamic registration and updating <see cref="RenderView"/> objects.</summary>
    public sealed class RenderViewManager
    {
        #region Fields

        /// <summary>Holds all the registered render views.</summary>
        private readonly List<RenderView> m_registeredRenderViews = new List<RenderView>();
        #endregion Fields
        /// <summary>
        /// The view is added to the list only after allocation and profiler creation succeed, so an
        /// exception from either leaves the list unchanged.
        /// </summary>
        public RenderView RegisterRenderView(IRenderViewInfo info)
        {
            using(new ThreadsSuspendResumeSession( true ) )
            {
                Evdanor.Instance.RenderSystem.AllocateRenderViewResources(info, out var frameBuffer, out var renderViewExternalResources);
                var profiler = Evdanor.Instance.RenderSystem.CreateProfiler();
                var renderView = new RenderView(info, new RenderViewResources(frameBuffer, renderViewExternalResources), profiler);
                this.m_registeredRenderViews.Add(renderView);
                return renderView;
            }
        }

        /// <summary>
        /// The registration check runs before the info is validated. The info must have at least
        /// one viewport.
        /// </summary>
        public void UpdateRenderView(RenderView renderView, IRenderViewInfo info)
        {
            if(!this.m_registeredRenderViews.Contains(renderView))
                throw new InvalidOperationException();

            if(info.Viewports == null || info.Viewports.Length == 0)
                throw new ArgumentException("Viewports count should be grater than zero!");

            using( new ThreadsSuspendResumeSession( true ) )
            {
                IFrameBuffer frameBuffer = renderView.Resources.FrameBuffer;
                IEnumerable<IRenderViewExternalResources> renderViewExternalResources = renderView.Resources.ExternalResources;
                // The frame buffer and external resources are passed by ref so the render system
                // can replace or keep them. Whatever it returns is written back together with the
                // new info inside the session.
                Evdanor.Instance.RenderSystem.UpdateRenderViewResources( info, ref frameBuffer, ref renderViewExternalResources );
                renderView.Resources.FrameBuffer = frameBuffer;
                renderView.Resources.ExternalResources = renderViewExternalResources;
                renderView.Info = info;
            }
        }

        public void UnregisterRenderView(RenderView renderView)
        {
            if(renderView == null)
                throw new ArgumentNullException("renderView");

            // Waits for any pending frame before entering the session and halting, and returns at
            // once if the view is not rendering.
            renderView.WaitFrame();

            using( new ThreadsSuspendResumeSession( true ) )
            {
                Evdanor.Instance.ThreadsSynchronizer.HaltDispatchedRendering( renderView );

                // A view that is not in the list is not disposed here; ArgumentException is thrown
                // instead.
                if(!m_registeredRenderViews.Remove(renderView))
                    throw new ArgumentException("Passed render view perhaps is already unregistered.", "renderView");

                renderView.Dispose();
            }
        }

        /// <summary>Called on load content.</summary>
        /// <exception cref="Exception">Any kind of exception could be thrown because of rethrowing exceptions.</exception>
        public void OnLoadContent()
        {
            // On failure, every view whose resources are non-null is released and nulled,
            // including views allocated earlier in this loop, and then the original exception is
            // rethrown. For example, with three views where the third fails, the first two end
            // with null resources.
            try
            {
                foreach(RenderView rv in m_registeredRenderViews)
                {
                    Evdanor.Instance.RenderSystem.AllocateRenderViewResources(rv.Info, out var frameBuffer, out var renderViewExternalResources);
                    rv.Resources = new RenderViewResources(frameBuffer, renderViewExternalResources);
                }
            }
            catch
            {
                foreach(RenderView rv in m_registeredRenderViews.Where(renderView => renderView.Resources != null))
                {
                    rv.Resources.Dispose();
                    rv.Resources = null;
                }
                throw;
            }            
        }

        /// <summary>Called on unload content.</summary>
        public void OnUnloadContent()
        {
            // Expects every registered view to hold resources; nulling them lets OnLoadContent
            // allocate them again later.
            foreach(RenderView rv in this.m_registeredRenderViews)
            {
                rv.Resources.Dispose();
                rv.Resources = null;
            }
        }

        /// <summary>
        /// Membership uses the list's equality test, which for this sealed class without an
        /// equality override is reference identity.
        /// </summary>
        public bool IsRegistered(RenderView renderView )
        {
            return this.m_registeredRenderViews.Contains( renderView );
        }
    }
}
