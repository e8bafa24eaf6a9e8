/*
 * Builds and owns the fixed GPU pipeline states, shader variants and constant buffer for the HBAO
 * lighting stage, and hands them out to callers. The constructor creates the blend, depth-stencil,
 * rasterizer and sampler states directly on the device. It then asks the resource manager's
 * vertex, pixel and compute shader caches for shaders, keeping only the tokens those caches
 * return. Shader accessors resolve a token through its cache on every call rather than storing the
 * shader object. Dispose releases the states and constant buffer and frees every token back to the
 * cache it came from.
 */
using SharpDX;
using SharpDX.Direct3D;
using SharpDX.Direct3D11;
using System;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting.Hbao
{
    public class HbaoResources : IDisposable
    {
        private readonly Direct3D11ResourceManager m_resourceManager;

        /// <summary>
        /// Indexed by step size minus one: slot i is compiled with STEP_SIZE = i + 1, so slot 0 is
        /// step 1 and slot 7 is step 8; the Y array below follows the same mapping.
        /// </summary>
        public readonly ICachedResourceToken[] m_hbaoXCSTokens = new ICachedResourceToken[8];
        public readonly ICachedResourceToken[] m_hbaoYCSTokens = new ICachedResourceToken[8];
        /// <summary>
        /// Slot i of this array and the two blur arrays below uses KERNEL_RADIUS = 2 * i, running
        /// from 0 at slot 0 to 16 at slot 8.
        /// </summary>
        public readonly ICachedResourceToken[] m_upsampleAndBlurXCSTokens = new ICachedResourceToken[9];
        public readonly ICachedResourceToken[] m_blurXCSTokens = new ICachedResourceToken[9];
        public readonly ICachedResourceToken[] m_blurYCSTokens = new ICachedResourceToken[9];
        public ICachedResourceToken m_fullScreenTriangleVSToken;
        public ICachedResourceToken m_linearizeDepthPSToken;
        public ICachedResourceToken m_downsampleDepthPSToken;
        public ICachedResourceToken m_blurCompositePSToken;

        public HbaoConstantBuffer ConstantBuffer { get; private set; }

        public BlendState BlendState_Disabled { get; private set; }

        public BlendState BlendState_Multiply { get; private set; }

        public DepthStencilState DepthStencilState_Disabled { get; private set; }

        public RasterizerState RasterizerState_Fullscreen_NoScissor { get; private set; }

        public SamplerState SamplerState_PointClamp { get; private set; }

        public SamplerState SamplerState_LinearClamp { get; private set; }

        /// <summary>
        /// The cache is looked up on each read, so the returned shader is whatever the cache holds
        /// for the token at that moment.
        /// </summary>
        public VertexShader FullScreenTriangleVS => m_resourceManager.VertexShadersCache[m_fullScreenTriangleVSToken];

        public PixelShader LinearizeDepthPS => m_resourceManager.PixelShadersCache[m_linearizeDepthPSToken];
        public PixelShader DownsampleDepthPS => m_resourceManager.PixelShadersCache[m_downsampleDepthPSToken];

        /// <summary>
        /// index must be 0 to 7 here and for GetHbaoYCS, and 0 to 8 for the three blur getters; any
        /// other value throws IndexOutOfRangeException from the token array. For example,
        /// GetHbaoXCS(2) returns the variant built with STEP_SIZE 3.
        /// </summary>
        public ComputeShader GetHbaoXCS(int index) { return m_resourceManager.ComputeShadersCache[m_hbaoXCSTokens[index]]; }
        public ComputeShader GetHbaoYCS(int index) { return m_resourceManager.ComputeShadersCache[m_hbaoYCSTokens[index]]; }
        /// <summary>
        /// Slot i here adds HALF_RES_AO = 1 to the same KERNEL_RADIUS that GetBlurXCS(i) uses; for
        /// example, index 4 means radius 8 for all three blur getters.
        /// </summary>
        public ComputeShader GetUpsampleAndBlurXCS(int index) { return m_resourceManager.ComputeShadersCache[m_upsampleAndBlurXCSTokens[index]]; }
        public ComputeShader GetBlurXCS(int index) { return m_resourceManager.ComputeShadersCache[m_blurXCSTokens[index]]; }
        public ComputeShader GetBlurYCS(int index) { return m_resourceManager.ComputeShadersCache[m_blurYCSTokens[index]]; }
        public PixelShader BlurCompositePS => m_resourceManager.PixelShadersCache[m_blurCompositePSToken];

        public HbaoResources(Direct3D11ResourceManager resourceManager)
        {
            m_resourceManager = resourceManager;

            // States and shader tokens are set up before the constant buffer, and Dispose later
            // calls into every one of them.
            CreateStates();
            CreateShaders();

            ConstantBuffer = new HbaoConstantBuffer(m_resourceManager.Device);
        }

        private void CreateStates()
        {
            Device device = m_resourceManager.Device;

            //blend states
            {
                BlendStateDescription desc = new BlendStateDescription();
                desc.AlphaToCoverageEnable = false;
                // With independent blending each render target uses its own entry, so the loop
                // gives all eight targets a full write mask with blending off.
                desc.IndependentBlendEnable = true;
                for (int i = 0; i < 8; i++)
                {
                    desc.RenderTarget[i].IsBlendEnabled = false;
                    desc.RenderTarget[i].RenderTargetWriteMask = ColorWriteMaskFlags.All;
                }
                BlendState_Disabled = new BlendState(device, desc);

                // desc is reused, so targets 1 to 7 keep the disabled settings and only target 0
                // changes; BlendState_Disabled does not follow these later edits because a state
                // object is fixed once created.
                desc.RenderTarget[0].IsBlendEnabled = true;
                desc.RenderTarget[0].RenderTargetWriteMask = ColorWriteMaskFlags.All;
                // Color becomes src * 0 + dest * srcColor, so the target is multiplied by the
                // shader output: a pixel of 0.8 under an output of 0.5 becomes 0.4. Alpha becomes
                // src * 0 + dest * 1, so destination alpha is kept.
                desc.RenderTarget[0].SourceBlend = BlendOption.Zero;
                desc.RenderTarget[0].DestinationBlend = BlendOption.SourceColor;
                desc.RenderTarget[0].BlendOperation = BlendOperation.Add;
                desc.RenderTarget[0].SourceAlphaBlend = BlendOption.Zero;
                desc.RenderTarget[0].DestinationAlphaBlend = BlendOption.One;
                desc.RenderTarget[0].AlphaBlendOperation = BlendOperation.Add;
                BlendState_Multiply = new BlendState(device, desc);
            }

            //depth_stencil states
            {
                // Depth and stencil tests are both off, so the stencil masks and Keep operations
                // below have no effect while this state is bound.
                var desc = new DepthStencilStateDescription()
                {
                    IsDepthEnabled = false,
                    DepthWriteMask = DepthWriteMask.Zero,
                    DepthComparison = Comparison.Never,
                    IsStencilEnabled = false,
                    StencilReadMask = 0xFF,
                    StencilWriteMask = 0xFF,
                    FrontFace = new DepthStencilOperationDescription()
                    {
                        FailOperation = StencilOperation.Keep,
                        DepthFailOperation = StencilOperation.Keep,
                        PassOperation = StencilOperation.Keep,
                        Comparison = Comparison.Always
                    },
                    BackFace = new DepthStencilOperationDescription()
                    {
                        FailOperation = StencilOperation.Keep,
                        DepthFailOperation = StencilOperation.Keep,
                        PassOperation = StencilOperation.Keep,
                        Comparison = Comparison.Always
                    },
                };
                DepthStencilState_Disabled = new DepthStencilState(device, desc);
            }

            //rasterizer states
            {
                // Back faces are culled and IsFrontCounterClockwise is false, so only
                // clockwise-wound triangles are drawn; a full-screen triangle wound the other way
                // would produce no pixels.
                var desc = new RasterizerStateDescription()
                {
                    FillMode = FillMode.Solid,
                    CullMode = CullMode.Back,
                    IsFrontCounterClockwise = false,
                    DepthBias = 0,
                    DepthBiasClamp = 0.0f,
                    SlopeScaledDepthBias = 0.0f,
                    IsDepthClipEnabled = true,
                    IsScissorEnabled = false,
                    IsMultisampleEnabled = false,
                    IsAntialiasedLineEnabled = false,
                };
                RasterizerState_Fullscreen_NoScissor = new RasterizerState(device, desc);
            }

            //sampler states
            {
                // The LOD range from float.MinValue to float.MaxValue places no limit on mip
                // selection, and the border color is unused under Clamp addressing.
                var desc = new SamplerStateDescription()
                {
                    Filter = Filter.MinMagMipPoint,
                    AddressU = TextureAddressMode.Clamp,
                    AddressV = TextureAddressMode.Clamp,
                    AddressW = TextureAddressMode.Clamp,
                    MipLodBias = 0.0f,
                    MaximumAnisotropy = 1,
                    ComparisonFunction = Comparison.Never,
                    BorderColor = new Color4(0.0f, 0.0f, 0.0f, 0.0f),
                    MinimumLod = float.MinValue,
                    MaximumLod = float.MaxValue
                };
                SamplerState_PointClamp = new SamplerState(device, desc);

                // Reuses desc with only the filter changed; AddressW stays Clamp from the point
                // sampler, and the two address lines below repeat values already set.
                desc.Filter = Filter.MinMagMipLinear;
                desc.AddressU = TextureAddressMode.Clamp;
                desc.AddressV = TextureAddressMode.Clamp;
                SamplerState_LinearClamp = new SamplerState(device, desc);
            }

        }

        private void CreateShaders()
        {
            // Each Allocate call passes a file, a name string and an optional macro list (null
            // here); the returned token, not the shader, is what this class keeps.
            m_fullScreenTriangleVSToken = m_resourceManager.VertexShadersCache.Allocate("FullScreenTriangle.hlsl", "FullScreenTriangleVS", null);
            m_linearizeDepthPSToken = m_resourceManager.PixelShadersCache.Allocate("HBAO_LinearizeDepth_PS.hlsl", "LinearizeDepth_PS11", null);
            m_downsampleDepthPSToken = m_resourceManager.PixelShadersCache.Allocate("HBAO_DownsampleDepth_PS.hlsl", "DownsampleDepth_PS11", null);
            m_blurCompositePSToken = m_resourceManager.PixelShadersCache.Allocate("HBAO_Blur_Composite_PS.hlsl", "Blur_Composite_PS11", null);

            for (int i = 0; i < 8; i++)
            {
                // One macro array serves both the X and Y variants of the same step, so both are
                // built with an identical STEP_SIZE.
                var macros = new ShaderMacro[] { new ShaderMacro("STEP_SIZE", i + 1) };
                m_hbaoXCSTokens[i] = m_resourceManager.ComputeShadersCache.Allocate("HBAO_CS.hlsl", $"HBAOX_CS11_{i + 1}", macros);
                m_hbaoYCSTokens[i] = m_resourceManager.ComputeShadersCache.Allocate("HBAO_CS.hlsl", $"HBAOY_CS11_{i + 1}", macros);
            }

            // Radii are 2 * i for i = 0 to 8; the loop count of 9 must match this table and the
            // three array lengths.
            int[] kernelRadii = { 0, 2, 4, 6, 8, 10, 12, 14, 16 };
            for (int i = 0; i < 9; i++)
            {
                var macros2 = new ShaderMacro[] { new ShaderMacro("KERNEL_RADIUS", kernelRadii[i]) };
                // macros1 is the upsample set, HALF_RES_AO = 1 plus the radius, and is built from
                // the BlurX source; macros2 holds only the radius and serves both blur directions.
                var macros1 = new ShaderMacro[] { new ShaderMacro("HALF_RES_AO", 1), new ShaderMacro("KERNEL_RADIUS", kernelRadii[i]) };
                m_upsampleAndBlurXCSTokens[i] = m_resourceManager.ComputeShadersCache.Allocate("HBAO_BlurX_CS.hlsl", $"UpsampleAndBlurX_CS11_{kernelRadii[i]}", macros1);
                m_blurXCSTokens[i] = m_resourceManager.ComputeShadersCache.Allocate("HBAO_BlurX_CS.hlsl", $"BlurX_CS11_{kernelRadii[i]}", macros2);
                m_blurYCSTokens[i] = m_resourceManager.ComputeShadersCache.Allocate("HBAO_BlurY_CS.hlsl", $"BlurY_CS11_{kernelRadii[i]}", macros2);
            }
        }
        public void Dispose()
        {

            // States were created here with new and are disposed directly, while shaders belong to
            // the caches and are only freed by token.
            BlendState_Disabled.Dispose();
            BlendState_Multiply.Dispose();
            DepthStencilState_Disabled.Dispose();
            RasterizerState_Fullscreen_NoScissor.Dispose();
            SamplerState_PointClamp.Dispose();
            SamplerState_LinearClamp.Dispose();

            m_resourceManager.VertexShadersCache.Free(m_fullScreenTriangleVSToken);
            m_resourceManager.PixelShadersCache.Free(m_linearizeDepthPSToken);
            m_resourceManager.PixelShadersCache.Free(m_downsampleDepthPSToken);
            // Loop bounds mirror CreateShaders, 8 HBAO pairs and 9 blur triples, so each token
            // allocated there is freed exactly once.
            for (int i = 0; i < 8; i++)
            {
                m_resourceManager.ComputeShadersCache.Free(m_hbaoXCSTokens[i]);
                m_resourceManager.ComputeShadersCache.Free(m_hbaoYCSTokens[i]);
            }
            for (int i = 0; i < 9; i++)
            {
                m_resourceManager.ComputeShadersCache.Free(m_upsampleAndBlurXCSTokens[i]);
                m_resourceManager.ComputeShadersCache.Free(m_blurXCSTokens[i]);
                m_resourceManager.ComputeShadersCache.Free(m_blurYCSTokens[i]);
            }
            m_resourceManager.PixelShadersCache.Free(m_blurCompositePSToken);

            ConstantBuffer.Dispose();
        }
    }
}
