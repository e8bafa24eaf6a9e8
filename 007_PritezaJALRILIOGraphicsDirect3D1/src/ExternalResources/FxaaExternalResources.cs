/*
 * Owns the GPU objects an FXAA pass uses for one render view: a 16-byte dynamic constant buffer
 * and two pixel shader variants compiled from one FXAA.hlsl entry point. The shaders live in the
 * resource manager's shared pixel shader cache and are reached through tokens. The properties look
 * the shaders up on each access, and Dispose hands both tokens back. SetupFxaaConstants refills
 * the buffer from a viewport.
 */
using System;
using System.Runtime.InteropServices;
using Priteza.JALRILIO.Tools;
using Priteza.JALRILIO.Views;
using SharpDX.Direct3D11;
using GalmeRel;

using Buffer = SharpDX.Direct3D11.Buffer;
using SharpShaderMacro = SharpDX.Direct3D.ShaderMacro;

namespace Priteza.JALRILIO.Graphics.Direct3D11.ExternalResources
{
    public class FxaaExternalResources : Direct3D11ExternalResources
    {
        private readonly ICachedResourceToken m_fxaaPSFastToken;
        private readonly ICachedResourceToken m_fxaaPSQualityToken;

        /// <summary>
        /// The shader is looked up in the cache on every read rather than held in a field.
        /// </summary>
        public PixelShader FxaaPSFast => m_resourceManager.PixelShadersCache[m_fxaaPSFastToken];
        public PixelShader FxaaPSQuality => m_resourceManager.PixelShadersCache[m_fxaaPSQualityToken];

        public Buffer FxaaConstants { get; }

        /// <summary>
        /// Passes null viewports to the base, since nothing here is sized per viewport.
        /// </summary>
        public FxaaExternalResources(Direct3D11ResourceManager resourceManager) : base(resourceManager, null)
        {  
            var fxaaConstsDesc = new BufferDescription()
            {
                SizeInBytes = 16,
                Usage = ResourceUsage.Dynamic,
                BindFlags = BindFlags.ConstantBuffer,
                CpuAccessFlags = CpuAccessFlags.Write
            };

            FxaaConstants = new Buffer(resourceManager.Device, fxaaConstsDesc);

            // Both variants use the FxaaPS entry point and differ only in the value of the
            // FXAA_PRESET macro.
            m_fxaaPSFastToken = m_resourceManager.PixelShadersCache.Allocate("FXAA.hlsl", "FxaaPS", new SharpShaderMacro[]
            {
                new SharpShaderMacro("FXAA_PRESET", "3")
            });

            m_fxaaPSQualityToken = m_resourceManager.PixelShadersCache.Allocate("FXAA.hlsl", "FxaaPS", new SharpShaderMacro[]
            {
                new SharpShaderMacro("FXAA_PRESET", "5")
            });
        }

        public void SetupFxaaConstants(SharpDX.Viewport viewport)
        {
            // Packs the reciprocal pixel size with two zero pad components. For example, a
            // 1920x1080 viewport gives (1/1920, 1/1080) ≈ (0.000521, 0.000926). A zero width or
            // height yields infinity.
            var constants = new Float4(1.0f / viewport.Width, 1.0f / viewport.Height, 0.0f, 0.0f);

            // WriteDiscard returns fresh memory and drops the old contents, so the whole Float4 is
            // rewritten on every call. The unmap below must follow before the buffer is bound for
            // drawing.
            var fxaaConstantsStream = m_resourceManager.Context.MapSubresource(FxaaConstants, 
                0, MapMode.WriteDiscard, MapFlags.None);
            Marshal.StructureToPtr(constants, fxaaConstantsStream.DataPointer, false);
            m_resourceManager.Context.UnmapSubresource(FxaaConstants, 0);
        }

        public override void Dispose()
        {
            FxaaConstants.Dispose();

            m_resourceManager.PixelShadersCache.Free(m_fxaaPSFastToken);
            m_resourceManager.PixelShadersCache.Free(m_fxaaPSQualityToken);
        }
    }
}
