/*
 * Copies the finished LDR image of one viewport, or of a run of viewports, into the frame's
 * back-buffer textures as a GUI effect in the Final pool with ZOrder 0, using GPU copies rather
 * than a draw. The flag given to the constructor decides whether only this effect's own viewport
 * is copied, or every viewport from its index to the last camera render set.
 */
using GalmeRel;
using SharpDX.Direct3D11;
using Priteza.JALRILIO.Profiling;
using Priteza.JALRILIO.Views;


namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.GUI
{
    public class FinalDrawingEffect : GuiDrawingEffect
    {
        #region -> Internal fields/properties <-

        private readonly bool m_isSimultaneousViewportsPass;

        #endregion -> Internal fields/properties <-

        #region -> Overridden fields/properties <-

        protected override string ProfileText => "[LDR] Copy: RC -> BB";
        protected override Float4 ProfileColor => Util.Green;

        #endregion -> Overridden fields/properties <-

        #region -> Constructors <-

        public FinalDrawingEffect(GuiFrameStageResources stageResources, Direct3D11FrameStagesCommonData commonData, FrameProfiler.FrameProfilingSession profilingSession, FrameCancellationToken cancellationToken, int viewportIndex,
            bool isSimultaneousViewportsPass)
            : base(stageResources, commonData, profilingSession, cancellationToken, viewportIndex, GuiRenderPool.Final, 0.0f)
        {
            m_isSimultaneousViewportsPass = isSimultaneousViewportsPass;
        }

        #endregion -> Constructors <-

        #region -> Overridden methods <-

        protected override void PerformDrawing()
        {
            DeviceContext dc = m_stageResources.DeviceContext;
            FrameBufferBase backBuffer = m_commonData.FrameBuffer;
            RenderChain ldrRenderChain = m_commonData.LdrRenderChainExternalResources.GetRenderChain(m_viewportIndex);

            // Flip comes before the source is read, the same order the FXAA and TAA effects follow
            // before they read the chain's source and write its target.
            ldrRenderChain.Flip();

            // Example: with three camera render sets, a simultaneous pass built for viewport 1
            // copies viewports 1 and 2; otherwise only viewport 1 is copied.
            int toIndex = m_isSimultaneousViewportsPass ? m_commonData.CameraRenderSet.Length - 1 : m_viewportIndex;

            for (int i = m_viewportIndex; i <= toIndex; i++)
            {
                Rectangle targetRect = m_commonData.RenderRect[i];
                Texture2DDescription desc = ldrRenderChain.GetSourceTexture().Description;

                ResourceRegion region = new ResourceRegion(0, 0, 0, desc.Width, desc.Height, 1);

                // In a simultaneous pass viewport i is read from source subresource i; otherwise
                // subresource 0 is read.
                int fromViewport = m_isSimultaneousViewportsPass ? i : 0;

                // The copied region spans the whole source texture, so the copy is sized by the
                // source and not by targetRect; only the rect's X and Y are used, as the top-left
                // corner in back-buffer texture i.
                dc.CopySubresourceRegion(ldrRenderChain.GetSourceTexture(), fromViewport, region, backBuffer.GetBackBufferTexture(i), 0, targetRect.X, targetRect.Y);
            }
        }

        #endregion -> Overridden methods <-
    }
}
