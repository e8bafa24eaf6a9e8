/*
 * Builds and owns a fixed set of Direct3D 11 pipeline objects for one device: rasterizer,
 * depth-stencil and blend states, and samplers, all created once in the constructor and exposed as
 * read-only properties for renderers to bind. It also holds six shader caches and three
 * render-buffer caches, each given a creation callback that compiles a shader or allocates a
 * buffer on the manager's device when the cache needs a new instance. Shader callbacks stamp each
 * compiled shader with a debug name joined from file, entry point and macros. If any step of
 * construction throws, whatever was already created is released and the exception is rethrown.
 * Dispose releases states, samplers, caches and the compiler helper, but never the device, which
 * stays with the caller.
 */
namespace Priteza.JALRILIO.Graphics.Direct3D11
{
    using System;
    using System.Text;
    using System.Collections.Generic;
    using SharpDX;
    using SharpDX.D3DCompiler;
    using SharpDX.Direct3D;
    using SharpDX.Direct3D11;

    /// <summary>
    /// Everything here is bound to the single Device passed in, so the manager must be disposed
    /// before that device is.
    /// </summary>
    public class Direct3D11ResourceManager : IDisposable
    {
        /// <summary>
        /// Count of per-LOD wrap samplers; it sets the array length and bounds both the creation
        /// loop and the release loop, so changing it keeps them in step.
        /// </summary>
        public const int NUMBER_SAMPLER_LODS = 12;

        /// <summary>
        /// Each shader cache gets a callback taking file name, entry point and macros. The callback
        /// compiles through ShaderCompilerHelper, so the helper must exist before any cache asks
        /// for a shader.
        /// </summary>
        public readonly ShadersCache<VertexShader> VertexShadersCache;
        public readonly ShadersCache<HullShader> HullShadersCache;
        public readonly ShadersCache<DomainShader> DomainShadersCache;
        public readonly ShadersCache<GeometryShader> GeometryShadersCache;
        public readonly ShadersCache<PixelShader> PixelShadersCache;
        public readonly ShadersCache<ComputeShader> ComputeShadersCache;

        /// <summary>
        /// Buffer caches hand a RenderBuffer2DDescription to their callback, which allocates the
        /// buffer on Device.
        /// </summary>
        public readonly BuffersCache<RenderTexture2D> RenderTexture2DCache;
        public readonly BuffersCache<RenderDepthBuffer> RenderDepthBufferCache;
        public readonly BuffersCache<RenderChain> RenderChainCache;


        public Device Device { get; }
        /// <summary>
        /// Not stored: each read returns the device's immediate context, which belongs to the
        /// device and isn't released by this class.
        /// </summary>
        public DeviceContext Context => Device.ImmediateContext;


        /// <summary>
        /// The four rasterizer states come from one description changed step by step in the
        /// constructor, so each inherits the settings of the one made before it.
        /// </summary>
        public RasterizerState CwRasterizerState { get; }
        public RasterizerState WireFrameRasterizerState { get; }
        public RasterizerState CcwRasterizerState { get; }
        public RasterizerState CullNoneRasterizerState { get; }


        /// <summary>
        /// Every depth-stencil state starts from the LessEqual base with depth writes on. They
        /// differ only in depth comparison, whether depth is enabled, and the stencil setup.
        /// </summary>
        public DepthStencilState DepthAlwaysState { get; }
        public DepthStencilState DepthEqualState { get; }
        public DepthStencilState DepthLessEqualState { get; }
        public DepthStencilState DepthLessEqualStencilAlwaysReplaceState { get; }
        public DepthStencilState DepthLessEqualStencilLshbEqualReplaceState { get; }
        public DepthStencilState DepthLessEqualStencilEqualKeepState { get; }
        public DepthStencilState DepthStencilDisabledState { get; }


        public BlendState BlendState { get; }
        public BlendState AlphaBlendState { get; }
        public BlendState AlphaAddBlendState { get; }
        public BlendState AlphaToCoverageBlendState { get; }
        public BlendState Object3DViewerAlphaBlendState { get; }


        /// <summary>
        /// Index i holds a linear wrap sampler whose minimum LOD is i, so a shader can pick a floor
        /// on mip detail by choosing the slot.
        /// </summary>
        public SamplerState[] LinearWrapSamplerLOD { get; }
        public SamplerState LinearClampSampler { get; }
        public SamplerState LinearClampCmpAlwaysSampler { get; }
        public SamplerState PointWrapSampler { get; }
        public SamplerState PointClampSampler { get; }
        public SamplerState MinMagLinearMipPointClampSampler { get; }
        
        public SamplerState LinearMirrorSampler { get; } 
        public SamplerState TriLinearSampler { get; }
        public SamplerState AnisotropicWrapSampler { get; }

        /// <summary>
        /// Created inside the constructor's try, unlike the caches, so it can still be null when
        /// cleanup runs after a failure.
        /// </summary>
        public ShaderCompilerHelper ShaderCompilerHelper { get; }

        /// <summary>
        /// Caches are made before the try because their constructors only store callbacks. That
        /// keeps them non-null in FreeResourcesNullRefSafe, which disposes them without null
        /// checks.
        /// </summary>
        public Direct3D11ResourceManager(Device device) {
            Device = device;


            VertexShadersCache = new ShadersCache<VertexShader>(CreateVertexShaderCallback);
            HullShadersCache = new ShadersCache<HullShader>(CreateHullShaderCallback);
            DomainShadersCache = new ShadersCache<DomainShader>(CreateDomainShaderCallback);
            GeometryShadersCache = new ShadersCache<GeometryShader>(CreateGeometryShaderCallback);
            PixelShadersCache = new ShadersCache<PixelShader>(CreatePixelShaderCallback);
            ComputeShadersCache = new ShadersCache<ComputeShader>(CreateComputeShaderCallback);

            RenderTexture2DCache = new BuffersCache<RenderTexture2D>(CreateRexture2DCallback);
            RenderDepthBufferCache = new BuffersCache<RenderDepthBuffer>(CreateDepthBufferCallback);
            RenderChainCache = new BuffersCache<RenderChain>(CreateRenderChainCallback);

            // Get-only auto-properties can be assigned only here. If a later state's creation
            // throws, those already assigned are released by the catch, and the ones still
            // unassigned are null and get skipped.
            try {
                ShaderCompilerHelper = new ShaderCompilerHelper();
                // Solid fill, back-face culling, clockwise front faces, no depth bias, depth
                // clipping on and antialiased lines on. These are the shared settings for all four
                // rasterizer states.
                RasterizerStateDescription RasterizerStateDesc = RasterizerStateDescription.Default();
                RasterizerStateDesc.FillMode = FillMode.Solid;  
                RasterizerStateDesc.CullMode = CullMode.Back;
                RasterizerStateDesc.IsFrontCounterClockwise = false;
                RasterizerStateDesc.DepthBias = 0;
                RasterizerStateDesc.SlopeScaledDepthBias = 0;
                RasterizerStateDesc.DepthBiasClamp = 0;
                RasterizerStateDesc.IsDepthClipEnabled = true;
                RasterizerStateDesc.IsScissorEnabled = false;
                RasterizerStateDesc.IsMultisampleEnabled = false;
                RasterizerStateDesc.IsAntialiasedLineEnabled = true;
                CwRasterizerState = new RasterizerState(Device, RasterizerStateDesc);
                // The same description is reused with front faces flipped to counter-clockwise, so
                // CcwRasterizerState still culls back faces, now judged by the opposite winding.
                RasterizerStateDesc.IsFrontCounterClockwise = true;
                CcwRasterizerState = new RasterizerState(Device, RasterizerStateDesc);
                // Culling is switched off, but the counter-clockwise setting from the line above
                // carries over. The order of these assignments decides what each state holds.
                RasterizerStateDesc.CullMode = CullMode.None;
                CullNoneRasterizerState = new RasterizerState(Device, RasterizerStateDesc);
                // Wireframe inherits no culling, so both sides of every triangle draw as lines.
                RasterizerStateDesc.FillMode = FillMode.Wireframe;
                WireFrameRasterizerState = new RasterizerState(Device, RasterizerStateDesc);
                // Base state: depth test on with LessEqual, all depth bits written, stencil off,
                // full 255 read and write masks.
                var depthStencilStateDesc = DepthStencilStateDescription.Default();
                depthStencilStateDesc.IsDepthEnabled = true;
                depthStencilStateDesc.DepthWriteMask = DepthWriteMask.All;
                depthStencilStateDesc.DepthComparison = Comparison.LessEqual;
                depthStencilStateDesc.IsStencilEnabled = false;
                depthStencilStateDesc.StencilReadMask = 255;
                depthStencilStateDesc.StencilWriteMask = 255;
                // Both stencil faces are set to pass Always and Keep everything. They have no
                // effect while IsStencilEnabled is false, but variants copied from this base start
                // from those values.
                depthStencilStateDesc.FrontFace = new DepthStencilOperationDescription() {
                    Comparison = Comparison.Always,
                    DepthFailOperation = StencilOperation.Keep,
                    PassOperation = StencilOperation.Keep,
                    FailOperation = StencilOperation.Keep
                }; ;
                depthStencilStateDesc.BackFace = new DepthStencilOperationDescription() {
                    Comparison = Comparison.Always,
                    DepthFailOperation = StencilOperation.Keep,
                    PassOperation = StencilOperation.Keep,
                    FailOperation = StencilOperation.Keep
                }; ;
                DepthLessEqualState = new DepthStencilState(Device, depthStencilStateDesc);

                {
                    // Equal passes only pixels whose depth matches the stored value exactly, with
                    // depth writes still on. Always skips the depth comparison but still writes
                    // depth.
                    var depthEqualStateDesc = depthStencilStateDesc;
                    depthEqualStateDesc.DepthComparison = Comparison.Equal;
                    DepthEqualState = new DepthStencilState(Device, depthEqualStateDesc);

                    var depthAlwaysStateDesc = depthStencilStateDesc;
                    depthAlwaysStateDesc.DepthComparison = Comparison.Always;
                    DepthAlwaysState = new DepthStencilState(Device, depthAlwaysStateDesc);

                    // With depth disabled, no depth test runs and no depth is written, whatever
                    // the write mask says. The stencil stays off too.
                    var DisabledStateDesc = depthStencilStateDesc;
                    DisabledStateDesc.IsDepthEnabled = false;
                    DepthStencilDisabledState = new DepthStencilState(Device, DisabledStateDesc);

                    // Stencil on with Equal and Keep on both faces: a pixel draws only where the
                    // stored stencil matches the reference value bound with the state, and the
                    // stencil buffer itself never changes.
                    var DepthLessEqualStencilEqualKeepStateDesc = depthStencilStateDesc;
                    DepthLessEqualStencilEqualKeepStateDesc.IsStencilEnabled = true;
                    DepthLessEqualStencilEqualKeepStateDesc.FrontFace = new DepthStencilOperationDescription() {
                        Comparison = Comparison.Equal,
                        DepthFailOperation = StencilOperation.Keep,
                        PassOperation = StencilOperation.Keep,
                        FailOperation = StencilOperation.Keep
                    }; ;
                    DepthLessEqualStencilEqualKeepStateDesc.BackFace = new DepthStencilOperationDescription() {
                        Comparison = Comparison.Equal,
                        DepthFailOperation = StencilOperation.Keep,
                        PassOperation = StencilOperation.Keep,
                        FailOperation = StencilOperation.Keep
                    }; ;
                    DepthLessEqualStencilEqualKeepState = new DepthStencilState(Device, DepthLessEqualStencilEqualKeepStateDesc);

                    // Always passes the stencil test. Replace writes the bound reference value
                    // wherever the depth test also passes, so this state marks pixels for later
                    // Equal tests.
                    var DepthLessEqualStencilAlwaysReplaceStateDesc = depthStencilStateDesc;
                    DepthLessEqualStencilAlwaysReplaceStateDesc.IsStencilEnabled = true;
                    DepthLessEqualStencilAlwaysReplaceStateDesc.FrontFace = new DepthStencilOperationDescription() {
                        Comparison = Comparison.Always,
                        DepthFailOperation = StencilOperation.Keep,
                        PassOperation = StencilOperation.Replace,
                        FailOperation = StencilOperation.Keep
                    }; ;
                    DepthLessEqualStencilAlwaysReplaceStateDesc.BackFace = new DepthStencilOperationDescription() {
                        Comparison = Comparison.Always,
                        DepthFailOperation = StencilOperation.Keep,
                        PassOperation = StencilOperation.Replace,
                        FailOperation = StencilOperation.Keep
                    }; ;
                    DepthLessEqualStencilAlwaysReplaceState = new DepthStencilState(Device, DepthLessEqualStencilAlwaysReplaceStateDesc);

                    // Reuses the AlwaysReplace description after that state has been created, so
                    // it must stay below it. Only the read mask changes, from 255 to 127, which
                    // keeps the low seven bits.
                    DepthLessEqualStencilAlwaysReplaceStateDesc.StencilWriteMask = 255;
                    DepthLessEqualStencilAlwaysReplaceStateDesc.StencilReadMask = 127;
                    DepthLessEqualStencilLshbEqualReplaceState = new DepthStencilState(Device, DepthLessEqualStencilAlwaysReplaceStateDesc);

                    // No blending: the source colour overwrites the target. With
                    // IndependentBlendEnable false, only RenderTarget[0]'s settings apply to every
                    // bound target.
                    var blendStateDesc = BlendStateDescription.Default();
                    blendStateDesc.AlphaToCoverageEnable = false; 
                    blendStateDesc.IndependentBlendEnable = false;
                    blendStateDesc.RenderTarget[0].RenderTargetWriteMask = ColorWriteMaskFlags.All;
                    BlendState = new BlendState(Device, blendStateDesc);
                    {
                        // Classic "over" blending: colour = src × srcAlpha + dst × (1 − srcAlpha).
                        // With srcAlpha 0.25, src 1.0 and dst 0.0, the result is 0.25.
                        // Alpha-channel blending keeps the description's defaults.
                        var alphaBlendStateDesc = BlendStateDescription.Default();
                        for (int i = 0; i < alphaBlendStateDesc.RenderTarget.Length; i++) {
                            alphaBlendStateDesc.RenderTarget[i].IsBlendEnabled = true;
                            alphaBlendStateDesc.RenderTarget[i].SourceBlend = BlendOption.SourceAlpha;
                            alphaBlendStateDesc.RenderTarget[i].DestinationBlend = BlendOption.InverseSourceAlpha;
                        }
                        AlphaBlendState = new BlendState(Device, alphaBlendStateDesc);
                        {
                            // Colour = src × (1 − dstAlpha) + dst. For example dstAlpha 0.25, src
                            // 0.8 and dst 0.2 give 0.8 × 0.75 + 0.2 = 0.8. Alpha = src × 0 + dst ×
                            // 1, so the target's alpha is left as it was.
                            var alphaAddBlendStateDesc = BlendStateDescription.Default();
                            for (int i = 0; i < alphaAddBlendStateDesc.RenderTarget.Length; i++) {
                                alphaAddBlendStateDesc.RenderTarget[i].IsBlendEnabled = true;
                                alphaAddBlendStateDesc.RenderTarget[i].BlendOperation = BlendOperation.Add;
                                alphaAddBlendStateDesc.RenderTarget[i].SourceBlend = BlendOption.InverseDestinationAlpha;
                                alphaAddBlendStateDesc.RenderTarget[i].DestinationBlend = BlendOption.One;
                                alphaAddBlendStateDesc.RenderTarget[i].AlphaBlendOperation = BlendOperation.Add;
                                alphaAddBlendStateDesc.RenderTarget[i].SourceAlphaBlend = BlendOption.Zero;
                                alphaAddBlendStateDesc.RenderTarget[i].DestinationAlphaBlend = BlendOption.One;
                            }
                            AlphaAddBlendState = new BlendState(Device, alphaAddBlendStateDesc);
                            {
                                // Same colour math as AlphaBlendState, plus alpha-to-coverage,
                                // which turns pixel alpha into a multisample coverage mask.
                                var alphaCoverageBlendStateDesc = BlendStateDescription.Default();
                                alphaCoverageBlendStateDesc.AlphaToCoverageEnable = true;
                                for (int i = 0; i < alphaCoverageBlendStateDesc.RenderTarget.Length; i++) {
                                    alphaCoverageBlendStateDesc.RenderTarget[i].IsBlendEnabled = true;
                                    alphaCoverageBlendStateDesc.RenderTarget[i].SourceBlend = BlendOption.SourceAlpha;
                                    alphaCoverageBlendStateDesc.RenderTarget[i].DestinationBlend = BlendOption.InverseSourceAlpha;
                                }
                                AlphaToCoverageBlendState = new BlendState(Device, alphaCoverageBlendStateDesc);
                                {
                                    // Colour = src × (1 − dstAlpha) + dst × dstAlpha: the target's
                                    // own alpha picks the mix. With dstAlpha 0.5, src 1.0 and dst
                                    // 0.0, the result is 0.5. Alpha is kept unchanged, as in
                                    // AlphaAddBlendState.
                                    var blendState = BlendStateDescription.Default();
                                    blendState.AlphaToCoverageEnable = false;
                                    blendState.IndependentBlendEnable = false;
                                    for (int i = 0; i < blendState.RenderTarget.Length; i++) {
                                        blendState.RenderTarget[i].IsBlendEnabled = true;
                                        blendState.RenderTarget[i].SourceBlend = BlendOption.InverseDestinationAlpha;
                                        blendState.RenderTarget[i].DestinationBlend = BlendOption.DestinationAlpha;
                                        blendState.RenderTarget[i].BlendOperation = BlendOperation.Add;
                                        blendState.RenderTarget[i].SourceAlphaBlend = BlendOption.Zero;
                                        blendState.RenderTarget[i].DestinationAlphaBlend = BlendOption.One;
                                        blendState.RenderTarget[i].AlphaBlendOperation = BlendOperation.Add;
                                        blendState.RenderTarget[i].RenderTargetWriteMask = ColorWriteMaskFlags.All;
                                    }
                                    Object3DViewerAlphaBlendState = new BlendState(Device, blendState);

                                    // One trilinear wrap description is reused, and only
                                    // MinimumLod changes per slot. With no upper LOD limit, slot 3
                                    // on a 1024-texel texture never reads a mip finer than 128
                                    // texels (1024 >> 3).
                                    LinearWrapSamplerLOD = new SamplerState[NUMBER_SAMPLER_LODS];
                                    var sampDesc = SamplerStateDescription.Default();
                                    sampDesc.Filter = Filter.MinMagMipLinear;
                                    sampDesc.AddressU = TextureAddressMode.Wrap;
                                    sampDesc.AddressV = TextureAddressMode.Wrap;
                                    sampDesc.AddressW = TextureAddressMode.Wrap;
                                    sampDesc.MaximumLod = float.MaxValue;
                                    for (int i = 0; i < NUMBER_SAMPLER_LODS; i++) {
                                        sampDesc.MinimumLod = i;
                                        LinearWrapSamplerLOD[i] = new SamplerState(Device, sampDesc);
                                    }
                                    {
                                        // Trilinear filtering with coordinates clamped to the
                                        // edge, across all mips.
                                        var clampSampDesc = SamplerStateDescription.Default();
                                        clampSampDesc.Filter = Filter.MinMagMipLinear;
                                        clampSampDesc.AddressU = TextureAddressMode.Clamp;
                                        clampSampDesc.AddressV = TextureAddressMode.Clamp;
                                        clampSampDesc.AddressW = TextureAddressMode.Clamp;
                                        clampSampDesc.MinimumLod = 0.0f;
                                        clampSampDesc.MaximumLod = float.MaxValue;
                                        LinearClampSampler = new SamplerState(Device, clampSampDesc);
                                        {
                                            // Set on clampSampDesc after LinearClampSampler has
                                            // been created, so this line must stay below that
                                            // creation for the two samplers to differ.
                                            clampSampDesc.ComparisonFunction = Comparison.Always;
                                            LinearClampCmpAlwaysSampler = new SamplerState(Device, clampSampDesc);
                                            {
                                                // Starts from the default description rather than
                                                // clampSampDesc, so LOD limits and anisotropy take
                                                // the library defaults.
                                                var triLinearSampDesc = SamplerStateDescription.Default();
                                                triLinearSampDesc.ComparisonFunction = Comparison.Never;
                                                triLinearSampDesc.AddressU = TextureAddressMode.Clamp;
                                                triLinearSampDesc.AddressV = TextureAddressMode.Clamp;
                                                triLinearSampDesc.AddressW = TextureAddressMode.Clamp;
                                                triLinearSampDesc.Filter = Filter.MinMagMipLinear;
                                                triLinearSampDesc.BorderColor = new Color4(1e+30f, 0.0f, 0.0f, 0.0f);
                                                TriLinearSampler = new SamplerState(Device, triLinearSampDesc);
                                                {
                                                    // Nearest-texel sampling with wrapping and every mip
                                                    // allowed. Point filtering keeps texels unblended,
                                                    // as lookup or integer-like data needs.
                                                    var pointWrapSampDesc = SamplerStateDescription.Default();
                                                    pointWrapSampDesc.Filter = Filter.MinMagMipPoint;
                                                    pointWrapSampDesc.AddressU = TextureAddressMode.Wrap;
                                                    pointWrapSampDesc.AddressV = TextureAddressMode.Wrap;
                                                    pointWrapSampDesc.AddressW = TextureAddressMode.Wrap;
                                                    pointWrapSampDesc.MinimumLod = 0.0f;
                                                    pointWrapSampDesc.MaximumLod = float.MaxValue;
                                                    PointWrapSampler = new SamplerState(Device, pointWrapSampDesc);
                                                    {
                                                        var pointClampSampDesc = SamplerStateDescription.Default();
                                                        pointClampSampDesc.Filter = Filter.MinMagMipPoint;
                                                        pointClampSampDesc.AddressU = TextureAddressMode.Clamp;
                                                        pointClampSampDesc.AddressV = TextureAddressMode.Clamp;
                                                        pointClampSampDesc.AddressW = TextureAddressMode.Clamp;
                                                        pointClampSampDesc.MinimumLod = 0.0f;
                                                        pointClampSampDesc.MaximumLod = float.MaxValue;
                                                        PointClampSampler = new SamplerState(Device, pointClampSampDesc);

                                                        {
                                                            // Linear within a mip level but point between
                                                            // levels, so it never mixes two mips. Coordinates
                                                            // are clamped.
                                                            var linearMipPointSampDesc = SamplerStateDescription.Default();
                                                            linearMipPointSampDesc.Filter = Filter.MinMagLinearMipPoint;
                                                            linearMipPointSampDesc.AddressU = TextureAddressMode.Clamp;
                                                            linearMipPointSampDesc.AddressV = TextureAddressMode.Clamp;
                                                            linearMipPointSampDesc.AddressW = TextureAddressMode.Clamp;
                                                            linearMipPointSampDesc.MinimumLod = 0.0f;
                                                            linearMipPointSampDesc.MaximumLod = float.MaxValue;
                                                            MinMagLinearMipPointClampSampler = new SamplerState(Device, linearMipPointSampDesc);
                                                            {
                                                                // Mirror addressing flips the texture at every
                                                                // integer boundary. A u of 1.25 samples like 0.75.
                                                                var mirrorSampDesc = SamplerStateDescription.Default();
                                                                mirrorSampDesc.Filter = Filter.MinMagMipLinear;
                                                                mirrorSampDesc.AddressU = TextureAddressMode.Mirror;
                                                                mirrorSampDesc.AddressV = TextureAddressMode.Mirror;
                                                                mirrorSampDesc.AddressW = TextureAddressMode.Mirror;
                                                                mirrorSampDesc.MinimumLod = 0.0f;
                                                                mirrorSampDesc.MaximumLod = float.MaxValue;
                                                                LinearMirrorSampler = new SamplerState(Device, mirrorSampDesc);
                                                                {
                                                                    var anisotropicSampDesc = SamplerStateDescription.Default();
                                                                    // Anisotropic filtering at 16 samples, the highest
                                                                    // level Direct3D 11 accepts, with wrap addressing
                                                                    // and all mips.
                                                                    anisotropicSampDesc.Filter = Filter.Anisotropic;
                                                                    anisotropicSampDesc.AddressU = TextureAddressMode.Wrap;
                                                                    anisotropicSampDesc.AddressV = TextureAddressMode.Wrap;
                                                                    anisotropicSampDesc.AddressW = TextureAddressMode.Wrap;
                                                                    anisotropicSampDesc.MaximumAnisotropy = 16;
                                                                    anisotropicSampDesc.MinimumLod = 0.0f;
                                                                    anisotropicSampDesc.MaximumLod = float.MaxValue;
                                                                    AnisotropicWrapSampler = new SamplerState(Device, anisotropicSampDesc);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch {
                // Releases whatever was created before the failure, then rethrows the original
                // exception so the caller sees why construction failed.
                FreeResourcesNullRefSafe();
                throw;
            }
        }

        /// <summary>
        /// The buffer cache callbacks construct each buffer on this manager's Device and pass null
        /// as the third argument.
        /// </summary>
        RenderTexture2D CreateRexture2DCallback(RenderBuffer2DDescription desc) => new RenderTexture2D(Device, desc, null);
        RenderDepthBuffer CreateDepthBufferCallback(RenderBuffer2DDescription desc) => new RenderDepthBuffer(Device, desc, null);
        RenderChain CreateRenderChainCallback(RenderBuffer2DDescription desc) => new RenderChain(Device, desc, null);

        /// <summary>
        /// Compiles through the helper for this device, then sets DebugName to the file, entry
        /// point and macro string so the shader object can be told apart from others in graphics
        /// debugging. The other five shader callbacks follow the same steps for their stage.
        /// </summary>
        VertexShader CreateVertexShaderCallback(string fileName, string entryPoint, ShaderMacro[] macros) {
            var vShader = ShaderCompilerHelper.CompileVertexShader(Device, fileName, entryPoint, macros);
            vShader.DebugName = GetUniqueShaderName(fileName, entryPoint, macros);
            return vShader;
        }

        HullShader CreateHullShaderCallback(string fileName, string entryPoint, ShaderMacro[] macros) {
            var hShader = ShaderCompilerHelper.CompileHullShader(Device, fileName, entryPoint, macros);
            hShader.DebugName = GetUniqueShaderName(fileName, entryPoint, macros);
            return hShader;
        }

        DomainShader CreateDomainShaderCallback(string fileName, string entryPoint, ShaderMacro[] macros) {
            var dShader = ShaderCompilerHelper.CompileDomainShader(Device, fileName, entryPoint, macros);
            dShader.DebugName = GetUniqueShaderName(fileName, entryPoint, macros);
            return dShader;
        }

        GeometryShader CreateGeometryShaderCallback(string fileName, string entryPoint, ShaderMacro[] macros) {
            var gShader = ShaderCompilerHelper.CompileGeometryShader(Device, fileName, entryPoint, macros);
            gShader.DebugName = GetUniqueShaderName(fileName, entryPoint, macros);
            return gShader;
        }

        PixelShader CreatePixelShaderCallback(string fileName, string entryPoint, ShaderMacro[] macros) {
            var pShader = ShaderCompilerHelper.CompilePixelShader(Device, fileName, entryPoint, macros);
            pShader.DebugName = GetUniqueShaderName(fileName, entryPoint, macros);
            return pShader;
        }

        ComputeShader CreateComputeShaderCallback(string fileName, string entryPoint, ShaderMacro[] macros) {
            var cShader = ShaderCompilerHelper.CompileComputeShader(Device, fileName, entryPoint, macros);
            cShader.DebugName = GetUniqueShaderName(fileName, entryPoint, macros);
            return cShader;
        }

        /// <summary>
        /// Joins file name, entry point, then each macro's name and definition, with no separators.
        /// "Blur.hlsl", "PS" and one macro RADIUS=4 give "Blur.hlslPSRADIUS4".
        /// </summary>
        public static string GetUniqueShaderName(string fileName, string entryPoint, IEnumerable<ShaderMacro> defines)
        {
            var uniqueName = new StringBuilder();
            uniqueName.Append(fileName);
            uniqueName.Append(entryPoint);
            // A null macro list is allowed and adds nothing, so the name is then just file plus
            // entry point.
            if (defines != null) {
                foreach (var define in defines) {
                    uniqueName.Append(define.Name);
                    uniqueName.Append(define.Definition);
                }
            }
            return uniqueName.ToString();
        }

        /// <summary>
        /// Returns raw vs_5_0 bytecode instead of a shader object, without going through
        /// VertexShadersCache and without using Device. A null define list is passed on to the
        /// helper unchanged.
        /// </summary>
        public ShaderBytecode GetVertexShaderBytecode(string fileName, string entryPoint, ShaderMacro[] specficDefines = null)
        {
            return ShaderCompilerHelper.CompileShaderBytecode(fileName, entryPoint,"vs_5_0", specficDefines);
        }

        /// <summary>
        /// Dispose and constructor-failure cleanup share one routine. Device and its immediate
        /// context are left for the caller to release.
        /// </summary>
        public void Dispose() => FreeResourcesNullRefSafe();

        /// <summary>
        /// Uses ?. on everything created inside the constructor's try, because after a failure some
        /// of those properties are still null. The caches are created before the try and are always
        /// non-null here.
        /// </summary>
        void FreeResourcesNullRefSafe()
        {
            // Each slot is checked on its own, since a failure partway through the LOD loop leaves
            // the later slots null.
            if (LinearWrapSamplerLOD != null) {
                for (int i = 0; i < NUMBER_SAMPLER_LODS; i++) {
                    LinearWrapSamplerLOD[i]?.Dispose();
                }
            }
            LinearClampSampler?.Dispose();
            LinearClampCmpAlwaysSampler?.Dispose();
            TriLinearSampler?.Dispose();
            PointWrapSampler?.Dispose();
            PointClampSampler?.Dispose();
            MinMagLinearMipPointClampSampler?.Dispose();
            LinearMirrorSampler?.Dispose();
            AnisotropicWrapSampler?.Dispose();

            BlendState?.Dispose();
            AlphaBlendState?.Dispose();
            AlphaAddBlendState?.Dispose();
            AlphaToCoverageBlendState?.Dispose();
            Object3DViewerAlphaBlendState?.Dispose();

            DepthAlwaysState?.Dispose();
            DepthEqualState?.Dispose();
            DepthLessEqualState?.Dispose();
            DepthStencilDisabledState?.Dispose();
            DepthLessEqualStencilEqualKeepState?.Dispose();
            DepthLessEqualStencilAlwaysReplaceState?.Dispose();
            DepthLessEqualStencilLshbEqualReplaceState?.Dispose();

            CwRasterizerState?.Dispose();
            CcwRasterizerState?.Dispose();
            CullNoneRasterizerState?.Dispose();
            WireFrameRasterizerState?.Dispose();

            // Disposing each cache is left to that cache's own Dispose, which covers whatever
            // shaders or buffers it created through the callbacks above.
            VertexShadersCache.Dispose();
            HullShadersCache.Dispose();
            DomainShadersCache.Dispose();
            GeometryShadersCache.Dispose();
            PixelShadersCache.Dispose();
            ComputeShadersCache.Dispose();

            RenderTexture2DCache.Dispose();
            RenderDepthBufferCache.Dispose();
            RenderChainCache.Dispose();
            
            // Released last, after all six shader caches have been disposed.
            ShaderCompilerHelper?.Dispose();
        }
    }
}
