/*
 * Owns the two VXGI compose pixel shaders and the blend state used for the indirect specular
 * compose. The constructor requests both shaders from the engine's pixel shader cache by file and
 * entry point, and builds the blend state on the device. The shader getters resolve their tokens
 * through the cache on each call, while the blend state is held directly. Dispose returns the
 * tokens to the cache, releases the blend state and clears every field.
 */
using System;
using Priteza.JALRILIO.Graphics.Direct3D11;
using SharpDX.Direct3D11;

namespace Priteza.JALRILIO.Graphics.Direct3D11.VXGI
{
    public unsafe class VxgiResources : IDisposable
    {
        private Direct3D11ResourceManager m_refDirect3D11;
        private ICachedResourceToken m_refComposeIndirectDiffusePSToken;
        private ICachedResourceToken m_refComposeIndirectSpecularPSToken;
        private BlendState m_refComposeIndirectSpecularBlendState;

        public VxgiResources(Direct3D11ResourceManager engineResourceManager)
        {
            m_refDirect3D11 = engineResourceManager;

            // Fields start null so the null checks in Dispose skip anything that was never
            // created.
            m_refComposeIndirectDiffusePSToken = null;
            m_refComposeIndirectSpecularPSToken = null;
            m_refComposeIndirectSpecularBlendState = null;

            m_refComposeIndirectDiffusePSToken = CppCliGenericsCompatibilityWapper.PixelShaderCache_Allocate(m_refDirect3D11, "VXGI_Compose.hlsl", "ComposeIndirectDiffusePS", null);
            m_refComposeIndirectSpecularPSToken = CppCliGenericsCompatibilityWapper.PixelShaderCache_Allocate(m_refDirect3D11, "VXGI_Compose.hlsl", "ComposeIndirectSpecularPS", null);
            {
                var desc = BlendStateDescription.Default();
                desc.AlphaToCoverageEnable = false;
                // With independent blending off, Direct3D 11 applies the RenderTarget[0] settings
                // to every bound render target.
                desc.IndependentBlendEnable = false;
                desc.RenderTarget[0].IsBlendEnabled = true;
                // Color is replaced and alpha kept: for a source of (0.3, 0.2, 0.1, 0.9) over a
                // destination alpha of 0.5, color is source*1 + dest*0 = (0.3, 0.2, 0.1) and alpha
                // is source*0 + dest*1 = 0.5.
                desc.RenderTarget[0].SourceBlend = BlendOption.One;
                desc.RenderTarget[0].DestinationBlend = BlendOption.Zero;
                desc.RenderTarget[0].BlendOperation = BlendOperation.Add;
                desc.RenderTarget[0].SourceAlphaBlend = BlendOption.Zero;
                desc.RenderTarget[0].DestinationAlphaBlend = BlendOption.One;
                desc.RenderTarget[0].AlphaBlendOperation = BlendOperation.Add;

                m_refComposeIndirectSpecularBlendState = new BlendState(engineResourceManager.Device, desc);
            }
        }

        protected virtual unsafe void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_refComposeIndirectDiffusePSToken != null) { CppCliGenericsCompatibilityWapper.PixelShaderCache_Free(m_refDirect3D11, m_refComposeIndirectDiffusePSToken); }
                // Each field is cleared after release so a second Dispose call frees nothing
                // twice.
                m_refComposeIndirectDiffusePSToken = null;

                if (m_refComposeIndirectSpecularPSToken != null) { CppCliGenericsCompatibilityWapper.PixelShaderCache_Free(m_refDirect3D11, m_refComposeIndirectSpecularPSToken); }
                m_refComposeIndirectSpecularPSToken = null;

                if (m_refComposeIndirectSpecularBlendState != null) { m_refComposeIndirectSpecularBlendState.Dispose(); }
                m_refComposeIndirectSpecularBlendState = null;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public PixelShader GetComposeIndirectDiffusePS()
        {
            // Resolves the token on every call; the shader object itself is not stored in this
            // class.
            return CppCliGenericsCompatibilityWapper.PixelshaderCache_Get(m_refDirect3D11, m_refComposeIndirectDiffusePSToken);
        }

        public PixelShader GetComposeIndirectSpecularPS()
        {
            return CppCliGenericsCompatibilityWapper.PixelshaderCache_Get(m_refDirect3D11, m_refComposeIndirectSpecularPSToken);
        }

        public BlendState GetComposeIndirectSpecularBlendState()
        {
            return m_refComposeIndirectSpecularBlendState;
        }

    }
}
