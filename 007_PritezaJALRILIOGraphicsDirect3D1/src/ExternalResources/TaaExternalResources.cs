/*
 * Holds the state a temporal antialiasing pass keeps between frames for one render view: one
 * previous-frame render texture per separated buffer, a dynamic constant buffer, and the TaaPS
 * shader. Textures and shader come from the resource manager's caches by token and are returned in
 * Dispose. RequiredFrameRedrawCount is a countdown that starts at FRAME_REFINING_DRAW_COUNT. It
 * resets whenever LastSceneHashCode is assigned or ResetFrameRedrawCount is called, and drops one
 * step per DecreaseFrameRedrawCount until it reaches zero.
 */
using SharpDX.Direct3D11;
using System;
using GalmeRel;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.PostProcessing.Antialiazing;
using System.Runtime.InteropServices;
using Priteza.JALRILIO.Tools;
using Priteza.JALRILIO.Views;

using Buffer = SharpDX.Direct3D11.Buffer;
using SharpShaderMacro = SharpDX.Direct3D.ShaderMacro;

namespace Priteza.JALRILIO.Graphics.Direct3D11.ExternalResources
{
    public class TaaExternalResources : Direct3D11ExternalResources
    {
        /// <summary>
        /// Start and reset value of the redraw countdown. Ten calls to DecreaseFrameRedrawCount
        /// bring it from 10 to 0.
        /// </summary>
        private const int FRAME_REFINING_DRAW_COUNT = 10;

        /// <summary>
        /// Indexed by the argument of GetPrevFrameTarget. Its length comes from
        /// GetNumberSeparatedBuffers, not directly from the viewport count.
        /// </summary>
        private readonly ICachedResourceToken[] m_prevFrameTargetTokens;

        private readonly ICachedResourceToken m_taaPSToken;

        public Buffer TaaConstants { get; set; }
        public PixelShader TaaPS => m_resourceManager.PixelShadersCache[m_taaPSToken];

        public int RequiredFrameRedrawCount { get; private set; } = FRAME_REFINING_DRAW_COUNT;

        private int m_lastSceneHashCode;
        public int LastSceneHashCode
        {
            get => m_lastSceneHashCode;
            // Any assignment restarts the countdown, even one that stores the same hash again.
            set
            {
                m_lastSceneHashCode = value;
                RequiredFrameRedrawCount = FRAME_REFINING_DRAW_COUNT;
            }
        }

        public RenderTexture2D GetPrevFrameTarget(int viewportIndex)
        {
            // Throws IndexOutOfRangeException for an index that is not below the number of
            // separated buffers.
            return m_resourceManager.RenderTexture2DCache[m_prevFrameTargetTokens[viewportIndex]];
        }

        public TaaExternalResources(Direct3D11ResourceManager resourceManager,
            Rectangle[] viewports, string viewID, bool isSimultaneousViewportsPass) : base(resourceManager, viewports)
        {
            int numSeparatedBuffers = GetNumberSeparatedBuffers(viewports, isSimultaneousViewportsPass);
            m_prevFrameTargetTokens = new ICachedResourceToken[numSeparatedBuffers];

            for (int i = 0; i < numSeparatedBuffers; i++)
            {
                // Each description comes from the same LdrRenderChainExternalResources helper,
                // using the same index and pass mode.
                var taaDesc = LdrRenderChainExternalResources.GetBufferDesc(viewports, i,
                    isSimultaneousViewportsPass);

                // The allocation is tagged with index i, the "Taa:PrevFrame" name and the view ID.
                m_prevFrameTargetTokens[i] = m_resourceManager.RenderTexture2DCache.Allocate(taaDesc, i, 
                    "Taa:PrevFrame", viewID);
            }

            var taaConstsDesc = new BufferDescription()
            {
                SizeInBytes = (int)Math.Round(6.25, MidpointRounding.AwayFromZero) * 16,
                Usage = ResourceUsage.Dynamic,
                BindFlags = BindFlags.ConstantBuffer,
                CpuAccessFlags = CpuAccessFlags.Write
            };

            TaaConstants = new Buffer(resourceManager.Device, taaConstsDesc)
            {
                DebugName = "TaaConstants"
            };

            m_taaPSToken = m_resourceManager.PixelShadersCache.Allocate("TAA.hlsl", "TaaPS", null);
        }

        public void SetupTaaConstants(SharpDX.Viewport viewport, TaaConstants constants)
        {
            // WriteDiscard replaces the buffer's contents, so the full struct is written on each
            // call and unmapped right after.
            var taaConstantsStream = m_resourceManager.Context.MapSubresource(TaaConstants, 
                0, MapMode.WriteDiscard, MapFlags.None);
            Marshal.StructureToPtr(constants, taaConstantsStream.DataPointer, false);
            m_resourceManager.Context.UnmapSubresource(TaaConstants, 0);
        }

        public void DecreaseFrameRedrawCount()
        {
            // The guard holds the count at zero so it never goes negative.
            if (RequiredFrameRedrawCount > 0)
            {
                RequiredFrameRedrawCount--;
            }
        }

        public void ResetFrameRedrawCount()
        {
            RequiredFrameRedrawCount = FRAME_REFINING_DRAW_COUNT;
        }

        public override void Dispose()
        {
            // Tokens are nulled after freeing so the array holds no released handles.
            for (int i = 0; i < m_prevFrameTargetTokens.Length; i++)
            {
                m_resourceManager.RenderTexture2DCache.Free(m_prevFrameTargetTokens[i]);
                m_prevFrameTargetTokens[i] = null;
            }

            TaaConstants.Dispose();

            m_resourceManager.PixelShadersCache.Free(m_taaPSToken);
        }
    }
}
