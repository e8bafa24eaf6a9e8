/*
 * Base for render-view resources backed by the Direct3D 11 resource manager. It keeps the manager
 * and the view's viewports and offers the helpers that derived classes use to size buffers.
 * GetNumberSeparatedBuffers and GetDefaultDescription together decide whether each viewport gets
 * its own buffer or all of them share one texture array.
 */
using System;
using SharpDX;
using Priteza.JALRILIO.Views;

namespace Priteza.JALRILIO.Graphics.Direct3D11.ExternalResources
{
    public abstract class Direct3D11ExternalResources : IRenderViewExternalResources, IDisposable
    {
        internal const int MAX_RESERVED_VIEWPORTS_PER_UNIQUE_ID = 4;

        protected readonly Direct3D11ResourceManager m_resourceManager;

        public abstract void Dispose();

        /// <summary>
        /// May be null; the cube reflection resources pass null here.
        /// </summary>
        public GalmeRel.Rectangle[] Viewports { get; }

        protected Direct3D11ExternalResources(Direct3D11ResourceManager resourceManager, GalmeRel.Rectangle[] viewports)
        {
            m_resourceManager = resourceManager;
            Viewports = viewports;
        }

        /// <summary>
        /// Sequential passes get one buffer per viewport and parallel passes one shared buffer.
        /// Example: three viewports give 3 buffers sequentially and 1 in parallel.
        /// </summary>
        public static int GetNumberSeparatedBuffers(GalmeRel.Rectangle[] viewports, bool isSimultaneousViewportsPass)
        {
            if (!isSimultaneousViewportsPass)
                return viewports.Length;
            return 1;
        }

        protected static RenderBuffer2DDescription GetDefaultDescription(GalmeRel.Rectangle[] viewports, int viewportIndex, bool isSimultaneousViewportsPass)
        {
            bool texArrayRequired = CheckTexArrayRequired(viewports, isSimultaneousViewportsPass);

            RenderBuffer2DDescription bufferDescription = RenderBuffer2DDescription.Default;
            // Sized from the viewport at viewportIndex. Callers in these files pass only index 0
            // in parallel mode, so the shared array takes the size of viewports[0].
            bufferDescription.Width = viewports[viewportIndex].Width;
            bufferDescription.Height = viewports[viewportIndex].Height;
            bufferDescription.ArraySize = isSimultaneousViewportsPass ? viewports.Length : 1;
            // Array view dimensions are chosen only for a parallel pass with more than one
            // viewport. A parallel pass with one viewport keeps plain Texture2D views and an array
            // size of 1.
            bufferDescription.RtvDimension = texArrayRequired ? SharpDX.Direct3D11.RenderTargetViewDimension.Texture2DArray : SharpDX.Direct3D11.RenderTargetViewDimension.Texture2D;
            bufferDescription.DsvDimension = texArrayRequired ? SharpDX.Direct3D11.DepthStencilViewDimension.Texture2DArray : SharpDX.Direct3D11.DepthStencilViewDimension.Texture2D;
            bufferDescription.SrvDimension = texArrayRequired ? SharpDX.Direct3D.ShaderResourceViewDimension.Texture2DArray : SharpDX.Direct3D.ShaderResourceViewDimension.Texture2D;
            bufferDescription.UavDimension = texArrayRequired ? SharpDX.Direct3D11.UnorderedAccessViewDimension.Texture2DArray : SharpDX.Direct3D11.UnorderedAccessViewDimension.Texture2D;
            return bufferDescription;
        }

        private static bool CheckTexArrayRequired(GalmeRel.Rectangle[] viewports, bool isSimultaneousViewportsPass)
        {
            if (isSimultaneousViewportsPass && viewports.Length > 1)
                return true;
            return false;
        }
    }
}
