/*
 * Owns the GPU objects the lighting frame stage binds: constant buffers, structured buffers,
 * sampler, rasterizer, blend and depth-stencil states, the mesh input layout, and shader variants
 * fetched from the resource manager's caches. Fixed-size objects are created once in the
 * constructor. RecreateBuffersPerFrame replaces the light, IES, material and per-instance
 * structured buffers when the scene holds more lights or entities than before. The Setup methods
 * then fill those buffers: constant buffers by mapping with WriteDiscard, structured buffers
 * through their Write method. Several Setup methods share MatrixInstBuffer, CamPosInstBuffer or
 * ClipPlaneInstBuffer, so the last call before a draw decides their contents. Shader getters turn
 * a ShaderFeatures value into preprocessor macros and allocate one cache token per distinct value,
 * kept in a dictionary per entry point, and Dispose releases GPU objects and returns held tokens
 * to the caches.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using SharpDX;
using SharpDX.D3DCompiler;
using SharpDX.Direct3D11;
using SharpDX.DXGI;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting.Diagnostics;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting.Environment;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting.Shadows;
using Priteza.JALRILIO.Scene;
using Buffer = SharpDX.Direct3D11.Buffer;
using Device = SharpDX.Direct3D11.Device;
using MapFlags = SharpDX.Direct3D11.MapFlags;
using ShaderMacro = SharpDX.Direct3D.ShaderMacro;
using Plane = GalmeRel.Plane;
using Color = SharpDX.Color;
using Float2 = GalmeRel.Float2;
using Float3 = GalmeRel.Float3;
using Float4 = GalmeRel.Float4;
using Float4x4 = GalmeRel.Float4x4;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting
{
    /// <summary>
    /// Derives from Direct3D11FrameStageResources, whose ResourceManager supplies the device, the
    /// shader caches and the shader compiler helper, and whose DeviceContext receives every buffer
    /// write made in this class.
    /// </summary>
    public class LightingFrameStageResources : Direct3D11FrameStageResources
    {
        /// <summary>
        /// Token for the full-screen triangle vertex shader. It stays null until
        /// FullScreenTriangleVS is first read, is reused by every later read, and is freed in
        /// Dispose only if it was ever set.
        /// </summary>
        public ICachedResourceToken m_fullScreenTriangleVSToken;
        /// <summary>
        /// These four tokens follow the same lazy pattern as the one above; each is filled by the
        /// first read of its matching property below.
        /// </summary>
        private ICachedResourceToken m_outputCubeTextureVSToken;
        private ICachedResourceToken m_outputCubeTexturePSToken;
        private ICachedResourceToken m_blendSimplePSToken;
        private ICachedResourceToken m_gui_BgPSToken;

        /// <summary>
        /// Input layout for mesh vertices, built once in the constructor against the GeometryVS
        /// input signature.
        /// </summary>
        public InputLayout MeshVertexLayout { get; }
        /// <summary>
        /// Constant buffers are created once with a fixed size and never replaced. Those with a
        /// Setup method below are refilled by mapping them with WriteDiscard, so their contents
        /// hold only the last write.
        /// </summary>
        public SharpDX.Direct3D11.Buffer PerStageConstants { get; }
        public SharpDX.Direct3D11.Buffer PerDrawConstants { get; }
        public SharpDX.Direct3D11.Buffer PerDrawConstants2 { get; }
        public SharpDX.Direct3D11.Buffer PerComputeConstants { get; }
        public SharpDX.Direct3D11.Buffer EnvironmentConstants { get; }
        public SharpDX.Direct3D11.Buffer CommonFloat4Constants { get; }
        public SharpDX.Direct3D11.Buffer SatConstants { get; }
        public SharpDX.Direct3D11.Buffer UE4LightingConstants { get; }
        public SharpDX.Direct3D11.Buffer OutputCubeTextureConstants { get; }
        public SharpDX.Direct3D11.Buffer ShadowPerStageConstants { get; }
        /// <summary>
        /// The setters are private because RecreateBuffersPerFrame disposes these buffers and
        /// assigns new ones when the scene grows. Callers must read the property again after that
        /// call rather than keep an older reference, which would point at a disposed buffer.
        /// </summary>
        public StructuredBuffer<LightShaderStruct> LightsBuffer { get; private set; }
        public StructuredBuffer<MaterialShaderStruct> MaterialsBuffer { get; private set; }
        public StructuredBuffer<Float4> CamPosInstBuffer { get; private set; }
        public StructuredBuffer<uint> RTIndexBuffer { get; private set; }
        public StructuredBuffer<Plane> ClipPlaneInstBuffer { get; private set; }
        public StructuredBuffer<Float4x4> MatrixInstBuffer { get; private set; }
        public StructuredBuffer<float> IesAnglesCosBuffer { get; private set; }
        public StructuredBuffer<float> IesCandelasBuffer { get; private set; }

        /// <summary>
        /// Each property allocates its cache token on first read through the ?? assignment and
        /// stores it in the matching field. It then indexes the cache with that token, so each
        /// shader is requested from the cache once per instance of this class and looked up by
        /// token afterwards.
        /// </summary>
        public VertexShader FullScreenTriangleVS => ResourceManager.VertexShadersCache[m_fullScreenTriangleVSToken ?? ( m_fullScreenTriangleVSToken = ResourceManager.VertexShadersCache.Allocate( "FullScreenTriangle.hlsl", "FullScreenTriangleVS" ) )];
        public VertexShader OutputCubeTextureVS => ResourceManager.VertexShadersCache[m_outputCubeTextureVSToken ?? ( m_outputCubeTextureVSToken = ResourceManager.VertexShadersCache.Allocate( "Diagnostics_OutputCubeTexture.hlsl", "OutputCubeTextureVS" ) )];
        public PixelShader OutputCubeTexturePS => ResourceManager.PixelShadersCache[m_outputCubeTexturePSToken ?? ( m_outputCubeTexturePSToken = ResourceManager.PixelShadersCache.Allocate( "Diagnostics_OutputCubeTexture.hlsl", "OutputCubeTexturePS" ) )];
        public PixelShader BlendSimplePS => ResourceManager.PixelShadersCache[m_blendSimplePSToken ?? ( m_blendSimplePSToken = ResourceManager.PixelShadersCache.Allocate( "LightingBlend.hlsl", "BlendSimplePS" ) )];
        public PixelShader GUI_BgPS => ResourceManager.PixelShadersCache[m_gui_BgPSToken ?? ( m_gui_BgPSToken = ResourceManager.PixelShadersCache.Allocate( "GUI.hlsl", "BgPS" ) )];

        /// <summary>
        /// Direct3D 11 pipeline state objects are immutable once created, so each configuration
        /// built in the constructor gets its own object and is bound as a whole.
        /// </summary>
        public RasterizerState ShadowMapRasterizerState { get; }
        public SamplerState ComparisonSamplerState { get; }
        public SamplerState PointSamplerState { get; }
        public SamplerState PCFSamplerState { get; }
        public SamplerState PointSamplerCHSState { get; }
        public SamplerState CmpLessEqualSamplerCHSState { get; }

        /// <summary>
        /// Blend states differ only in their blend factors, alpha-to-coverage and which render
        /// target slot they affect; see the constructor for each.
        /// </summary>
        public BlendState SaveReflDOFAlphaBlendState { get; }
        public BlendState SaveReflDOFAlphaToCoverageBlendState { get; }
        public BlendState SaveReflDOFAlphaInPrevLevelSlotBlendState { get; }
        public BlendState ComposerBlendAlphaBlendState { get; }

        /// <summary>
        /// Depth-stencil states combine a depth mode with a stencil test; the stencil reference
        /// value is supplied at bind time, not stored here.
        /// </summary>
        public DepthStencilState DepthDisabledStencilEqualKeepState { get; }
        public DepthStencilState DepthAllwaysStencilNotEqualKeepState { get; }
        public DepthStencilState DepthLessEqualStencilPlanarReflBitsEqualState { get; }
        public DepthStencilState DepthLessEqualStencilPlanarReflBitsEqualReplaceState { get; }
        public DepthStencilState DepthLessEqualStencilPlanarReflLSBitsEqualReplaceState { get; }
        public DepthStencilState DepthAllwaysNonWritableStencilPlanarReflBitsEqualState { get; }

        /// <summary>
        /// One token dictionary per shader entry point, keyed by the whole ShaderFeatures value.
        /// Each distinct feature combination therefore gets its own compiled variant, and repeated
        /// requests skip macro building and cache allocation.
        /// </summary>
        private readonly Dictionary<ShaderFeatures, ICachedResourceToken> m_geometryVSTokensDictionary = new Dictionary<ShaderFeatures, ICachedResourceToken>();
        private readonly Dictionary<ShaderFeatures, ICachedResourceToken> m_geometryHSTokensDictionary = new Dictionary<ShaderFeatures, ICachedResourceToken>();
        private readonly Dictionary<ShaderFeatures, ICachedResourceToken> m_geometryDSTokensDictionary = new Dictionary<ShaderFeatures, ICachedResourceToken>();
        private readonly Dictionary<ShaderFeatures, ICachedResourceToken> m_geometryGSTokensDictionary = new Dictionary<ShaderFeatures, ICachedResourceToken>();
        private readonly Dictionary<ShaderFeatures, ICachedResourceToken> m_forwardPSTokensDictionary = new Dictionary<ShaderFeatures, ICachedResourceToken>();
        private readonly Dictionary<ShaderFeatures, ICachedResourceToken> m_gBufferPSTokensDictionary = new Dictionary<ShaderFeatures, ICachedResourceToken>();
        private readonly Dictionary<ShaderFeatures, ICachedResourceToken> m_clipPlanePSTokensDictionary = new Dictionary<ShaderFeatures, ICachedResourceToken>();
        private readonly Dictionary<ShaderFeatures, ICachedResourceToken> m_ClipAlphaChanelPSTokensDictionary = new Dictionary<ShaderFeatures, ICachedResourceToken>();
        private readonly Dictionary<ShaderFeatures, ICachedResourceToken> m_deferredCSTokensDictionary = new Dictionary<ShaderFeatures, ICachedResourceToken>();

        /// <summary>
        /// Environment vertex shader variants, one dictionary per entry point in
        /// LightingEnvironment.hlsl.
        /// </summary>
        private readonly Dictionary<ShaderFeatures, ICachedResourceToken> m_environmentSolidVSTokensDictionary = new Dictionary<ShaderFeatures, ICachedResourceToken>();
        private readonly Dictionary<ShaderFeatures, ICachedResourceToken> m_environmentUVVSTokensDictionary = new Dictionary<ShaderFeatures, ICachedResourceToken>();
        private readonly Dictionary<ShaderFeatures, ICachedResourceToken> m_environmentViewDirVSTokensDictionary = new Dictionary<ShaderFeatures, ICachedResourceToken>();

        /// <summary>
        /// Environment geometry shader variants; entries appear only for feature values that
        /// include SpecRT, because the getters return before allocating otherwise.
        /// </summary>
        private readonly Dictionary<ShaderFeatures, ICachedResourceToken> m_environmentSolidGS = new Dictionary<ShaderFeatures, ICachedResourceToken>();
        private readonly Dictionary<ShaderFeatures, ICachedResourceToken> m_environmentUVGSTokensDictionary = new Dictionary<ShaderFeatures, ICachedResourceToken>();
        private readonly Dictionary<ShaderFeatures, ICachedResourceToken> m_environmentViewDirGSTokensDictionary = new Dictionary<ShaderFeatures, ICachedResourceToken>();

        /// <summary>
        /// Environment pixel shader variants, filled on first request of each feature value.
        /// </summary>
        private readonly Dictionary<ShaderFeatures, ICachedResourceToken> m_environmentSolidPSTokensDictionary = new Dictionary<ShaderFeatures, ICachedResourceToken>();
        private readonly Dictionary<ShaderFeatures, ICachedResourceToken> m_environmentWorldBoxPSTokensDictionary = new Dictionary<ShaderFeatures, ICachedResourceToken>();
        private readonly Dictionary<ShaderFeatures, ICachedResourceToken> m_environmentWorldSpherePSTokensDictionary = new Dictionary<ShaderFeatures, ICachedResourceToken>();
        private readonly Dictionary<ShaderFeatures, ICachedResourceToken> m_environmentPhysicsPSTokensDictionary = new Dictionary<ShaderFeatures, ICachedResourceToken>();

        /// <summary>
        /// Builds every fixed-size object up front. The structured buffers get initial capacities
        /// here. The first RecreateBuffersPerFrame call always replaces the light and IES buffers,
        /// and it replaces the entity-sized ones as soon as the scene has at least one entity.
        /// </summary>
        public LightingFrameStageResources( Direct3D11ResourceManager resourceManager, Direct3D11AssetManager assetManager ) : base( resourceManager, assetManager )
        {
            Device device = ResourceManager.Device;

            // One description is reused for all constant buffers below, and only SizeInBytes
            // changes between them. Each buffer therefore stays Dynamic with CPU write access,
            // which mapping with WriteDiscard requires.
            BufferDescription constBD;

            // GeometryVS is compiled without feature macros so that the layout can be checked
            // against its input signature. The using block releases the bytecode once the layout
            // object exists, and the layout does not need it afterwards.
            using (var vsBlob = ResourceManager.ShaderCompilerHelper.CompileShaderBytecode( "LightingRendering.hlsl", "GeometryVS", "vs_5_0" ))
            {
                // Elements are packed back to back in vertex buffer slot 0: position takes 12
                // bytes at offset 0, normal starts at 12, texCoord takes 8 bytes at 24, and
                // tangent starts at 32, giving a 44-byte vertex. Any GeometryVS variant bound with
                // this layout must read these same semantics.
                var inputElements = new[] 
                { 
                    new InputElement( "position", 0, Format.R32G32B32_Float, 0, 0 ), 
                    new InputElement( "normal", 0, Format.R32G32B32_Float, 12, 0 ), 
                    new InputElement( "texCoord", 0, Format.R32G32_Float, 24, 0 ), 
                    new InputElement( "tangent", 0, Format.R32G32B32_Float, 32, 0 ) 
                };
                // Creating the layout validates the element list against the compiled shader's
                // input signature. A semantic the shader expects but the list lacks makes creation
                // fail.
                MeshVertexLayout = new InputLayout( device, vsBlob, inputElements );
                MeshVertexLayout.DebugName = "MeshVertexLayout";
            }


            // Content is one uint plus four floats, 4 + 16 = 20 bytes, matching the five fields
            // SetupPerStageConstants writes. Direct3D 11 requires constant buffer sizes in
            // multiples of 16 bytes, which is what the AlignUp argument of 16 targets.
            constBD = new BufferDescription 
            { 
                SizeInBytes = Util.AlignUp( sizeof( uint ) + sizeof( float ) * 4, 16 ), 
                BindFlags = BindFlags.ConstantBuffer, 
                Usage = ResourceUsage.Dynamic, 
                CpuAccessFlags = CpuAccessFlags.Write 
            };
            PerStageConstants = new Buffer( device, constBD ) { DebugName = "PerStageConstants" };


            // Twenty-one float4 registers, 21 * 16 = 336 bytes, hold the PerDrawConstants struct.
            // SetupPerDrawConstants writes the whole struct into the mapped memory, so this count
            // must grow if that struct grows.
            constBD.SizeInBytes = Util.AlignUp( sizeof( float ) * 4 * 21, 16 );
            PerDrawConstants = new Buffer( device, constBD ) { DebugName = "PerDrawConstants" };

            // Two uints for the viewport size plus a three-float camera position give 8 + 12 = 20
            // bytes of content.
            constBD.SizeInBytes = Util.AlignUp( sizeof( uint ) * 2 + sizeof( float ) * 3, 16 );
            PerComputeConstants = new Buffer( device, constBD ) { DebugName = "PerComputeConstants" };

            // Thirteen uints and four floats give 52 + 16 = 68 bytes of content for the struct
            // written by SetupPerDrawConstants2.
            constBD.SizeInBytes = Util.AlignUp( sizeof( uint ) * ( 1 + 4 + 4 + 4 ) + sizeof( float ) * ( 4 ), 16 );
            PerDrawConstants2 = new Buffer( device, constBD ) { DebugName = "PerDrawConstants2" };

            // Eleven float4 registers, 176 bytes, for the fields written by
            // SetupEnvironmentConstants.
            constBD.SizeInBytes = Util.AlignUp( sizeof( float ) * ( 4 * 11 ), 16 );
            EnvironmentConstants = new Buffer( device, constBD ) { DebugName = "EnvironmentConstants" };

            // One float4, 16 bytes, holds the two multipliers SetupUE4LightingConstants writes.
            constBD.SizeInBytes = Util.AlignUp( sizeof( float ) * ( 4 ), 16 );
            UE4LightingConstants = new Buffer( device, constBD ) { DebugName = "UE4LightingConstants" };

            // One uint plus three floats fill exactly 16 bytes. SetupShadowConstants sets the uint
            // selector and two float values.
            constBD.SizeInBytes = Util.AlignUp( sizeof( uint ) + sizeof( float ) * 3, 16 );
            ShadowPerStageConstants = new Buffer( device, constBD ) { DebugName = "ShadowPerStageConstants" };

            // Two 4x4 matrices (32 floats) plus one float4 (4 floats) make 36 floats, 144 bytes,
            // for world, world-view-projection and camera position.
            constBD.SizeInBytes = Util.AlignUp( sizeof( float ) * (16 * 2 + 4), 16 );
            OutputCubeTextureConstants = new Buffer( device, constBD ) { DebugName = "OutputCubeTextureConstants" };

            // Initial capacity of 1024 light entries. It is replaced on the first
            // RecreateBuffersPerFrame call with one sized to the scene.
            LightsBuffer = new StructuredBuffer<LightShaderStruct>( device, BindFlags.ShaderResource, true, 1024 ) { Buffer = { DebugName = "LightsBuffer" } };

            // Each IES table starts with room for 131072 floats; later capacities are 128 floats
            // per counted light.
            IesAnglesCosBuffer = new StructuredBuffer<float>( device, BindFlags.ShaderResource, true, 131072 ) { Buffer = { DebugName = "IesAnglesCosBuffer" } };
            IesCandelasBuffer = new StructuredBuffer<float>( device, BindFlags.ShaderResource, true, 131072 ) { Buffer = { DebugName = "IesCandelasBuffer" } };

            // Per-entity and per-instance buffers start at 65536 entries each.
            // RecreateBuffersPerFrame replaces all five together once the entity count first
            // exceeds its stored value.
            MaterialsBuffer = new StructuredBuffer<MaterialShaderStruct>( device, BindFlags.ShaderResource, true, 65536 ) { Buffer = { DebugName = "MaterialsBuffer" } };

            RTIndexBuffer = new StructuredBuffer<uint>( device, BindFlags.ShaderResource, true, 65536 ) { Buffer = { DebugName = "RTIndexBuffer" } };

            ClipPlaneInstBuffer = new StructuredBuffer<Plane>( device, BindFlags.ShaderResource, true, 65536 ) { Buffer = { DebugName = "ClipPlaneInstBuffer" } };

            CamPosInstBuffer = new StructuredBuffer<Float4>( device, BindFlags.ShaderResource, true, 65536 ) { Buffer = { DebugName = "CamPosInstBuffer" } };

            MatrixInstBuffer = new StructuredBuffer<Float4x4>( device, BindFlags.ShaderResource, true, 65536 ) { Buffer = { DebugName = "MatrixInstBuffer" } };

            // CommonFloat4Constants and SatConstants each hold a single float4 of 16 bytes; both
            // are built from the same reused description.
            constBD.SizeInBytes = Util.AlignUp( sizeof( float ) * 4, 16 );
            CommonFloat4Constants = new Buffer( ResourceManager.Device, constBD ) { DebugName = "CommonFloat4Constants" };

            constBD.SizeInBytes = Util.AlignUp( sizeof( float ) * 4, 16 );
            SatConstants = new Buffer( ResourceManager.Device, constBD ) { DebugName = "SatConstants" };

            // Shadow map rasterizer state
            {
                // Shadow-map rendering draws both faces with no culling. It adds a fixed depth
                // bias of 5000 units plus a slope-scaled bias of 1.0 to each rasterized depth, and
                // turns off multisample rasterization.
                var shadowRSDesc = RasterizerStateDescription.Default();
                shadowRSDesc.CullMode = CullMode.None;
                shadowRSDesc.SlopeScaledDepthBias = 1.0f;
                shadowRSDesc.DepthBias = 5000;
                shadowRSDesc.IsMultisampleEnabled = false;
                ShadowMapRasterizerState = new RasterizerState( ResourceManager.Device, shadowRSDesc );

            }

            // comparison sample state
            {
                // Clamp addressing repeats edge texels outside the 0 to 1 range. The comparison
                // filter is linear for minification and magnification, so a comparison lookup
                // returns a filtered fraction of texels passing LessEqual rather than a single
                // depth.
                var comparisonSamplerDesc = SamplerStateDescription.Default();
                comparisonSamplerDesc.AddressU = TextureAddressMode.Clamp;
                comparisonSamplerDesc.AddressV = TextureAddressMode.Clamp;
                comparisonSamplerDesc.AddressW = TextureAddressMode.Clamp;
                comparisonSamplerDesc.Filter = Filter.ComparisonMinMagLinearMipPoint;
                comparisonSamplerDesc.ComparisonFunction = Comparison.LessEqual;
                ComparisonSamplerState = new SamplerState( ResourceManager.Device, comparisonSamplerDesc );
            }

            // point sample state
            {
                // Border addressing on U and V returns BorderColor outside the texture. Its red
                // channel is 1e30, so a depth read off the map comes back as a very large value; W
                // keeps the default addressing.
                var pointSamplerDesc = SamplerStateDescription.Default();
                pointSamplerDesc.AddressU = TextureAddressMode.Border;
                pointSamplerDesc.AddressV = TextureAddressMode.Border;
                pointSamplerDesc.Filter = Filter.MinMagMipPoint;
                pointSamplerDesc.BorderColor = new Color4( 1e30f, 0.0f, 0.0f, 0.0f );
                PointSamplerState = new SamplerState( ResourceManager.Device, pointSamplerDesc );
            }

            // Sample shadow map using nearest neighbor and border color
            {
                // Same point filtering and U/V border addressing as the point sampler above, but
                // the border color is 1 in all four channels.
                var pointSamplerDescCHS = SamplerStateDescription.Default();
                pointSamplerDescCHS.AddressU = TextureAddressMode.Border;
                pointSamplerDescCHS.AddressV = TextureAddressMode.Border;
                pointSamplerDescCHS.Filter = Filter.MinMagMipPoint;
                pointSamplerDescCHS.BorderColor = new Color4( 1f );
                PointSamplerCHSState = new SamplerState( ResourceManager.Device, pointSamplerDescCHS );
            }

            // Sample using nearest neighbor, border color and less equal comparison
            {
                // Point-filtered comparison with LessEqual, so each lookup compares a single
                // texel. Outside the texture the border value 1 stands in for that texel.
                var compLinearSamplerDescCHS = SamplerStateDescription.Default();
                compLinearSamplerDescCHS.ComparisonFunction = Comparison.LessEqual;
                compLinearSamplerDescCHS.AddressU = TextureAddressMode.Border;
                compLinearSamplerDescCHS.AddressV = TextureAddressMode.Border;
                compLinearSamplerDescCHS.Filter = Filter.ComparisonMinMagMipPoint;
                compLinearSamplerDescCHS.BorderColor = new Color4( 1f );
                CmpLessEqualSamplerCHSState = new SamplerState( ResourceManager.Device, compLinearSamplerDescCHS );
            }

            {
                // Linear comparison filtering with Less and a border red of 1e30. Lookups outside
                // the map compare the reference value against 1e30 instead of any stored depth.
                var pcfSamplerDesc = SamplerStateDescription.Default();
                pcfSamplerDesc.ComparisonFunction = Comparison.Less;
                pcfSamplerDesc.AddressU = TextureAddressMode.Border;
                pcfSamplerDesc.AddressV = TextureAddressMode.Border;
                pcfSamplerDesc.Filter = Filter.ComparisonMinMagLinearMipPoint;
                pcfSamplerDesc.BorderColor = new Color4( 1e30f, 0.0f, 0.0f, 0.0f );
                PCFSamplerState = new SamplerState( ResourceManager.Device, pcfSamplerDesc );
            }

            {
                // Color is source times source alpha plus the full destination, an alpha-weighted
                // add onto what is already there. Alpha uses zero times source plus one times
                // destination, so blending never changes the target's alpha.
                var blendDesc = BlendStateDescription.Default();
                blendDesc.RenderTarget[0].IsBlendEnabled = true;
                blendDesc.RenderTarget[0].SourceBlend = BlendOption.SourceAlpha;
                blendDesc.RenderTarget[0].DestinationBlend = BlendOption.One;
                blendDesc.RenderTarget[0].SourceAlphaBlend = BlendOption.Zero;
                blendDesc.RenderTarget[0].DestinationAlphaBlend = BlendOption.One;
                ComposerBlendAlphaBlendState = new BlendState( ResourceManager.Device, blendDesc );
                
            }

            {
                // Color uses over blending: source times alpha plus destination times one minus
                // alpha. Example: source alpha 0.25 keeps 25% of the new color and 75% of the old
                // one. Destination alpha is again left unchanged.
                BlendStateDescription saveReflDOFAlphaBlendStateDesc = BlendStateDescription.Default();
                saveReflDOFAlphaBlendStateDesc.RenderTarget[0].IsBlendEnabled = true;
                saveReflDOFAlphaBlendStateDesc.RenderTarget[0].SourceBlend = BlendOption.SourceAlpha;
                saveReflDOFAlphaBlendStateDesc.RenderTarget[0].DestinationBlend = BlendOption.InverseSourceAlpha;
                saveReflDOFAlphaBlendStateDesc.RenderTarget[0].SourceAlphaBlend = BlendOption.Zero;
                saveReflDOFAlphaBlendStateDesc.RenderTarget[0].DestinationAlphaBlend = BlendOption.One;
                SaveReflDOFAlphaBlendState = new BlendState( ResourceManager.Device, saveReflDOFAlphaBlendStateDesc );
                // The first state object already exists, so changing the description afterwards
                // does not affect it. Turning on alpha-to-coverage here yields a second, otherwise
                // identical state.
                saveReflDOFAlphaBlendStateDesc.AlphaToCoverageEnable = true;
                SaveReflDOFAlphaToCoverageBlendState = new BlendState( ResourceManager.Device, saveReflDOFAlphaBlendStateDesc );

                // With IndependentBlendEnable, each render target uses its own entry. Slot 4
                // receives a copy of target 0's blend from above, and the other slots keep the
                // default of no blending. Alpha-to-coverage is a flag of the whole state, not of a
                // render target, so the copy does not carry it.
                BlendStateDescription saveReflDOFAlphaInPrevLevelSlotBlendStateDesc = BlendStateDescription.Default();
                saveReflDOFAlphaInPrevLevelSlotBlendStateDesc.IndependentBlendEnable = true;
                saveReflDOFAlphaInPrevLevelSlotBlendStateDesc.RenderTarget[4] = saveReflDOFAlphaBlendStateDesc.RenderTarget[0];
                SaveReflDOFAlphaInPrevLevelSlotBlendState = new BlendState( ResourceManager.Device, saveReflDOFAlphaInPrevLevelSlotBlendStateDesc );
            }

            {
                // Depth testing is off. Pixels pass only where the stored stencil equals the
                // reference given at bind time, and every stencil operation is Keep, so stencil is
                // never written.
                var dsDesc = DepthStencilStateDescription.Default();
                dsDesc.IsDepthEnabled = false;
                dsDesc.IsStencilEnabled = true;

                dsDesc.FrontFace = new DepthStencilOperationDescription
                {
                    Comparison = Comparison.Equal,
                    DepthFailOperation = StencilOperation.Keep,
                    PassOperation = StencilOperation.Keep,
                    FailOperation = StencilOperation.Keep,
                };

                dsDesc.BackFace = new DepthStencilOperationDescription
                {
                    Comparison = Comparison.Equal,
                    DepthFailOperation = StencilOperation.Keep,
                    PassOperation = StencilOperation.Keep,
                    FailOperation = StencilOperation.Keep,
                };

                DepthDisabledStencilEqualKeepState = new DepthStencilState( ResourceManager.Device, dsDesc );

                // The depth test is on but compares Always, so it rejects nothing, while the
                // default write mask still writes depth. Stencil passes only where the stored
                // value differs from the reference.
                dsDesc = DepthStencilStateDescription.Default();
                dsDesc.IsDepthEnabled = true;
                dsDesc.DepthComparison = Comparison.Always;
                dsDesc.IsStencilEnabled = true;

                dsDesc.FrontFace = new DepthStencilOperationDescription
                {
                    Comparison = Comparison.NotEqual,
                    DepthFailOperation = StencilOperation.Keep,
                    PassOperation = StencilOperation.Keep,
                    FailOperation = StencilOperation.Keep,
                };

                dsDesc.BackFace = new DepthStencilOperationDescription
                {
                    Comparison = Comparison.NotEqual,
                    DepthFailOperation = StencilOperation.Keep,
                    PassOperation = StencilOperation.Keep,
                    FailOperation = StencilOperation.Keep,
                };

                DepthAllwaysStencilNotEqualKeepState = new DepthStencilState( ResourceManager.Device, dsDesc );

                // A read mask of 0x7F compares only the low seven bits of stored stencil and
                // reference, so the top bit has no effect on Equal. Example: stored 0x85 and
                // reference 0x05 both mask to 0x05 and pass.
                dsDesc = DepthStencilStateDescription.Default();
                dsDesc.IsDepthEnabled = true;
                dsDesc.DepthComparison = Comparison.LessEqual;
                dsDesc.IsStencilEnabled = true;
                dsDesc.StencilReadMask = 0x7F;

                dsDesc.FrontFace = new DepthStencilOperationDescription
                {
                    Comparison = Comparison.Equal,
                    DepthFailOperation = StencilOperation.Keep,
                    PassOperation = StencilOperation.Keep,
                    FailOperation = StencilOperation.Keep,
                };

                dsDesc.BackFace = new DepthStencilOperationDescription
                {
                    Comparison = Comparison.Equal,
                    DepthFailOperation = StencilOperation.Keep,
                    PassOperation = StencilOperation.Keep,
                    FailOperation = StencilOperation.Keep,
                };

                // Depth must be LessEqual, and the masked stencil must be Equal; both results are
                // kept without modifying stencil.
                DepthLessEqualStencilPlanarReflBitsEqualState = new DepthStencilState( ResourceManager.Device, dsDesc );

                // The previous description is reused with depth compared Always and depth writes
                // off, keeping the same 0x7F stencil Equal test.
                dsDesc.DepthComparison = Comparison.Always;
                dsDesc.DepthWriteMask = DepthWriteMask.Zero;

                DepthAllwaysNonWritableStencilPlanarReflBitsEqualState = new DepthStencilState( ResourceManager.Device, dsDesc );

                // Same LessEqual depth and 0x7F Equal test as above, but on pass the stencil takes
                // the reference value, written through the default 0xFF write mask.
                dsDesc = DepthStencilStateDescription.Default();

                dsDesc.IsDepthEnabled = true;
                dsDesc.DepthComparison = Comparison.LessEqual;
                dsDesc.IsStencilEnabled = true;
                dsDesc.StencilReadMask = 0x7F;

                dsDesc.FrontFace = new DepthStencilOperationDescription
                {
                    Comparison = Comparison.Equal,
                    DepthFailOperation = StencilOperation.Keep,
                    PassOperation = StencilOperation.Replace,
                    FailOperation = StencilOperation.Keep,
                };

                dsDesc.BackFace = new DepthStencilOperationDescription
                {
                    Comparison = Comparison.Equal,
                    DepthFailOperation = StencilOperation.Keep,
                    PassOperation = StencilOperation.Replace,
                    FailOperation = StencilOperation.Keep,
                };

                DepthLessEqualStencilPlanarReflBitsEqualReplaceState = new DepthStencilState( ResourceManager.Device, dsDesc );

                // Narrowing the read mask to 0x0F makes Equal look at the low four bits only,
                // while the Replace operations stay. Example: stored 0x35 and reference 0x05 both
                // mask to 0x05 and pass.
                dsDesc.StencilReadMask = 0x0F;
                DepthLessEqualStencilPlanarReflLSBitsEqualReplaceState = new DepthStencilState( ResourceManager.Device, dsDesc );

                dsDesc = DepthStencilStateDescription.Default();
                dsDesc.IsDepthEnabled = true;
                dsDesc.DepthComparison = Comparison.Always;
                dsDesc.DepthWriteMask = DepthWriteMask.Zero;
                dsDesc.IsStencilEnabled = true;
                dsDesc.StencilReadMask = 0x80;

                dsDesc.FrontFace = new DepthStencilOperationDescription
                {
                    Comparison = Comparison.Equal,
                    DepthFailOperation = StencilOperation.Keep,
                    PassOperation = StencilOperation.Keep,
                    FailOperation = StencilOperation.Keep,
                };

                dsDesc.BackFace = new DepthStencilOperationDescription
                {
                    Comparison = Comparison.Equal,
                    DepthFailOperation = StencilOperation.Keep,
                    PassOperation = StencilOperation.Keep,
                    FailOperation = StencilOperation.Keep,
                };
            }
        }

        /// <summary>
        /// Grows the scene-sized structured buffers and never shrinks them. Each branch runs only
        /// when a count exceeds the largest count stored so far. A replacement disposes the old
        /// buffer first, so anything bound or cached from it must be refreshed from the property.
        /// </summary>
        public override void RecreateBuffersPerFrame(Scene.Scene scene)
        {
            // Counting starts at 1 and adds one for each entity whose parameters hold a non-null
            // LS_TYPE string. Example: five such entities give 6.
            int countLights = 1;

            foreach (var entity in scene.Entities)
            {
                if (entity.Parameters.TryGetParameter("LS_TYPE", out string type))
                {
                    if (type != null)
                    {
                        countLights++;
                    }
                }
            }

            Device device = ResourceManager.Device;

            // PreviousCountLightEntites starts at 0 and countLights is at least 1, so the first
            // call always enters this branch. The IES tables get 128 floats per counted light: a
            // count of 6 gives 768 floats each.
            if (PreviousCountLightEntites < countLights)
            {
                LightsBuffer.Dispose();
                IesAnglesCosBuffer.Dispose();
                IesCandelasBuffer.Dispose();

                LightsBuffer = new StructuredBuffer<LightShaderStruct>(device, BindFlags.ShaderResource, true, countLights) { Buffer = { DebugName = "LightsBuffer" } };
                IesAnglesCosBuffer = new StructuredBuffer<float>(device, BindFlags.ShaderResource, true, countLights*128) { Buffer = { DebugName = "IesAnglesCosBuffer" } };
                IesCandelasBuffer = new StructuredBuffer<float>(device, BindFlags.ShaderResource, true, countLights*128) { Buffer = { DebugName = "IesCandelasBuffer" } };

                PreviousCountLightEntites = countLights;
            }

            // The stored value is the raw entity count, while the buffers get (n / 4 * 4) + 4
            // slots, rounding down to a multiple of 4 and adding 4. Example: 10 entities give 12
            // slots, and 8 entities also give 12, so there is always at least one spare slot.
            var countEntites = scene.Entities.Count;
            if (PreviousCountEntites < countEntites)
            {
                PreviousCountEntites = countEntites;

                countEntites = (countEntites / 4 * 4) + 4;
               

                // All five entity-sized buffers are disposed and recreated together so they always
                // share one capacity.
                MaterialsBuffer.Dispose();
                RTIndexBuffer.Dispose();
                ClipPlaneInstBuffer.Dispose();
                CamPosInstBuffer.Dispose();
                MatrixInstBuffer.Dispose();

                MaterialsBuffer = new StructuredBuffer<MaterialShaderStruct>(device, BindFlags.ShaderResource, true, countEntites) { Buffer = { DebugName = "MaterialsBuffer" } };
                RTIndexBuffer = new StructuredBuffer<uint>(device, BindFlags.ShaderResource, true, countEntites) { Buffer = { DebugName = "RTIndexBuffer" } };
                ClipPlaneInstBuffer = new StructuredBuffer<Plane>(device, BindFlags.ShaderResource, true, countEntites) { Buffer = { DebugName = "ClipPlaneInstBuffer" } };
                CamPosInstBuffer = new StructuredBuffer<Float4>(device, BindFlags.ShaderResource, true, countEntites) { Buffer = { DebugName = "CamPosInstBuffer" } };
                MatrixInstBuffer = new StructuredBuffer<Float4x4>(device, BindFlags.ShaderResource, true, countEntites) { Buffer = { DebugName = "MatrixInstBuffer" } };
            }
        }

        /// <summary>
        /// Largest counts seen so far. Both start at 0, and only RecreateBuffersPerFrame raises
        /// them.
        /// </summary>
        int PreviousCountEntites { get; set; }
        int PreviousCountLightEntites { get; set; }

        /// <summary>
        /// Copies each list into an array and uploads it. The buffer capacities come from
        /// RecreateBuffersPerFrame: one light entry per counted light and 128 IES floats per
        /// counted light.
        /// </summary>
        public void SetupLights(List<LightShaderStruct> lights, List<float> iesCosAngles, List<float> iesCandelas)
        {
            LightsBuffer.Write(DeviceContext, lights.ToArray());
            IesAnglesCosBuffer.Write(DeviceContext, iesCosAngles.ToArray());
            IesCandelasBuffer.Write(DeviceContext, iesCandelas.ToArray());
        }

        /// <summary>
        /// Builds a material table indexed by entity.Index and uploads it to MaterialsBuffer. An
        /// empty list writes nothing and leaves the earlier contents.
        /// </summary>
        public void SetupMaterialsBuffer(List<DrawingEntity> entities)
        {
            if (entities.Count > 0)
            {
                int maxIndexMaterial = 0;

                foreach (var entity in entities)
                    if (maxIndexMaterial < entity.Index)
                        maxIndexMaterial = entity.Index;

                // The array length is the highest Index rounded as in RecreateBuffersPerFrame.
                // Example: highest index 6 gives 6 / 4 * 4 + 4 = 8 slots, covering indices 0 to 7.
                maxIndexMaterial = (maxIndexMaterial / 4 * 4) + 4;

                var arrayMaterials = new MaterialShaderStruct[maxIndexMaterial];

                // Slots with no matching entity keep default structs, and for two entities with
                // the same Index the later one's material stays. A negative Index throws
                // IndexOutOfRangeException.
                foreach (var entity in entities)
                    arrayMaterials[entity.Index] = entity.GetMaterialShaderStruct();

                MaterialsBuffer.Write(DeviceContext, arrayMaterials);

            }
        }

        /// <summary>
        /// shadowMapSize is stored as its reciprocal, so a size of 2048 gives about 0.000488. A
        /// size of 0 yields positive infinity under float division rather than an exception.
        /// </summary>
        public void SetupPerStageConstants(int activeLights, float globalAmbient, float shadowMapSize, float normalDeviationPmCmMultiplier, float numberCubemapMipMaps)
        {

            PerStageConstants temp = new PerStageConstants
            {
                gActiveLights = (uint)activeLights,
                gGlobalAmbientIntensity = globalAmbient,
                g_rShadowMapSize = 1.0f / shadowMapSize,
                gNormalDeviationPmCmMultiplier = normalDeviationPmCmMultiplier,
                gNumberCubemapMipMaps = numberCubemapMipMaps
            };

            // WriteDiscard returns fresh memory, so the whole struct is written each time. Unmap
            // must follow before the GPU can read the buffer, and every constant buffer Setup
            // method here repeats this map, write, unmap sequence.
            Utilities.Write(DeviceContext.MapSubresource(PerStageConstants, 0, MapMode.WriteDiscard, MapFlags.None).DataPointer, ref temp);
            DeviceContext.UnmapSubresource(PerStageConstants, 0);
        }

        public void SetupUE4LightingConstants(float insideColorMultiplier, float sunColorMultiplier)
        {
            // Only the two multipliers are set; any other field of the struct stays at its default
            // value.
            UE4_LightingConstants temp = new UE4_LightingConstants
            {
                gInsideLightColorMultiplier = insideColorMultiplier,
                gSunColorMultiplier = sunColorMultiplier
            };

            Utilities.Write(DeviceContext.MapSubresource(UE4LightingConstants, 0, MapMode.WriteDiscard, MapFlags.None).DataPointer, ref temp);
            DeviceContext.UnmapSubresource(UE4LightingConstants, 0);
        }
        /// <summary>
        /// Maps the technique to the selector the shader reads: Hard gives uint.MaxValue, PCF gives
        /// 0 and PCSS gives 1. Any other enum value throws ArgumentOutOfRangeException before the
        /// buffer is mapped.
        /// </summary>
        public void SetupShadowConstants(ShadowTechniqueType technique, float depthGradient, float shadowsDensity)
        {
            uint renderingType;
            switch (technique)
            {
                case ShadowTechniqueType.Hard: renderingType = uint.MaxValue; break;
                case ShadowTechniqueType.PCF: renderingType = 0; break;
                case ShadowTechniqueType.PCSS: renderingType = 1; break;
                default: throw new ArgumentOutOfRangeException(nameof(technique), technique, null);
            }

            ShadowConstants temp = new ShadowConstants()
            {
                gRenderingType = renderingType,
                gDepthGradient = depthGradient,
                gShadowDensity = shadowsDensity,
            };

            Utilities.Write(DeviceContext.MapSubresource(ShadowPerStageConstants, 0, MapMode.WriteDiscard, MapFlags.None).DataPointer, ref temp);
            DeviceContext.UnmapSubresource(ShadowPerStageConstants, 0);
        }

        /// <summary>
        /// Fills the debug cube-texture constants, which the constructor sized for two matrices and
        /// a float4.
        /// </summary>
        public void SetupOutputCubeTextureConstants(Float4x4 world, Float4x4 worldViewProj, Float3 cameraPosition)
        {
            var gCBOutputCSMDebugValue = new OutputCubeTextureConstantsShaderStruct
            {
                gWorld = world,
                gWorldViewProj = worldViewProj,
                gCameraPosition = cameraPosition
            };

            DataBox cbDataBox = DeviceContext.MapSubresource(OutputCubeTextureConstants, 0, MapMode.WriteDiscard, MapFlags.None);

            // Marshal.StructureToPtr lays the struct out by its marshaling rules rather than
            // copying raw bytes. Passing false skips freeing any old structure at the destination,
            // which here is freshly discarded memory.
            Marshal.StructureToPtr(gCBOutputCSMDebugValue, cbDataBox.DataPointer, false);

            DeviceContext.UnmapSubresource(OutputCubeTextureConstants, 0);
        }
        /// <summary>
        /// Per-object constants for one draw: world-view-projection is entity.Transform multiplied
        /// by viewProjMatrix, in that order, while the previous-frame matrix is taken as given. The
        /// camera position is derived from viewMatrix by Util, and the clip plane packs its normal
        /// into xyz and D into w. Viewport width and height are cast to uint, dropping any
        /// fraction. The tessellation factor is a fixed (100, 100, 50, 0.1) for every draw.
        /// </summary>
        public void SetupPerDrawConstants(DrawingEntity entity, Float4x4 viewMatrix, Float4x4 viewProjMatrix, Float4x4 prevWorldViewProjMatrix, Plane clipPlane, Viewport viewport, Float2 jitterOffset)
        {
            PerDrawConstants temp = new PerDrawConstants
            {
                gJitterOffset = jitterOffset,
                gWorld = entity.Transform,
                gWorldViewProj = entity.Transform * viewProjMatrix,
                gPrevWorldViewProj = prevWorldViewProjMatrix,
                gCameraPosition = Util.GetViewPositionFromViewMatrix(viewMatrix),
                gObjectID = (uint)entity.Index,
                gClipPlane = new Float4(clipPlane.Normal, clipPlane.D),
                gGenerateSphereMapTexcoords = entity.GenerateSphereMapTexcoords,
                gHeightMapFactor = entity.HightMapFactor,
                gViewportDimensionsX = (uint)viewport.Width,
                gViewportDimensionsY = (uint)viewport.Height,
                gTessellationFactor = new Float4(100.0f, 100.0f, 50.0f, 0.1f),

                gCMPosition = entity.CubeMapPosition,
                gCMProxyGeometryType = entity.CubeMapProxyGeometryType,
                gCMProxyGeometryData1 = entity.CubeMapProxyGeometryData1,
                gCMProxyGeometryData2 = entity.CubeMapProxyGeometryData2,

                gParallaxFactor = entity.ParallaxFactor,
                gParallaxLODThreshold = entity.ParallaxLODThreshold,
                gParallaxMaxSamples = entity.ParallaxMaxSamples,
                gParallaxMinSamples = entity.ParallaxMinSamples
            };

            Utilities.Write(DeviceContext.MapSubresource(PerDrawConstants, 0, MapMode.WriteDiscard, MapFlags.None).DataPointer, ref temp);
            DeviceContext.UnmapSubresource(PerDrawConstants, 0);
        }

        /// <summary>
        /// Writes one material and its index into the second per-draw buffer using the same map,
        /// write, unmap sequence.
        /// </summary>
        public void SetupPerDrawConstants2(MaterialShaderStruct material, uint pmIndex)
        {
            PerDrawConstants2 temp = new PerDrawConstants2
            {
                gMaterial = material,
                gPmIndex = pmIndex,
            };

            Utilities.Write(DeviceContext.MapSubresource(PerDrawConstants2, 0, MapMode.WriteDiscard, MapFlags.None).DataPointer, ref temp);
            DeviceContext.UnmapSubresource(PerDrawConstants2, 0);
        }

        /// <summary>
        /// Setups RTIndexBuffer, MatrixInstBuffer, ClipPlaneInstBuffer and CamPosInstBuffer dependend on levelData.Portals.
        /// </summary>
        public int[] SetupInstancingDependedData(RenderSet levelData, int entityIndex, bool instancingSkipInvisible)
        {
            // Walks every portal and keeps those that pass the visibility test. Each kept portal
            // adds entries to the instance lists, and the kept portal indices are returned in
            // their original order.
            List<Float4x4> viewProjMatrixes = new List<Float4x4>();

            List<uint> rtIndices = new List<uint>();
            List<uint> extraReferences = new List<uint>();
            List<Plane> clipPlanes = new List<Plane>();
            List<Float4> camPoses = new List<Float4>();

            int x = 0;
            int[] validIndex = new int[levelData.Portals.Length];

            for (int i = 0; i < levelData.Portals.Length; i++)
            {
                // With instancingSkipInvisible false, every portal is kept. Otherwise
                // VisibilityFlags is read as one row of VisibilityFlagsPitch flags per portal,
                // with entityIndex picking the column: portal 2, pitch 100, entity 7 reads flag
                // 207.
                if (instancingSkipInvisible==false || levelData.VisibilityFlags[i * levelData.VisibilityFlagsPitch + entityIndex])
                {
                    // Each kept portal adds its view-projection matrix twice, so MatrixInstBuffer
                    // gets two entries per kept portal while the render target index and camera
                    // position lists get one.
                    viewProjMatrixes.Add(levelData.ViewProjMatrices[i]);
                    viewProjMatrixes.Add(levelData.ViewProjMatrices[i]);

                    rtIndices.Add(levelData.RenderTargetIndices[i]);
                    extraReferences.Add(levelData.ExtraReferences[i]);

                    // Clip planes are read only when the render set has any. When it has none, the
                    // clip plane list stays empty and an empty array is uploaded.
                    if (levelData.ClipPlanes.Length>0)
                        clipPlanes.Add(levelData.ClipPlanes[i]);

                    // The camera position derived from the portal's view matrix is stored with w =
                    // 0.
                    camPoses.Add(new Float4(Util.GetViewPositionFromViewMatrix(levelData.ViewMatrices[i]), 0));

                    // x counts the kept portals, and each slot records the original portal index.
                    // Example: three portals with flags true, false, true give slots holding 0 and
                    // 2.
                    validIndex[x++] = i;
                }
            }

            // When no portal is kept, nothing is uploaded, and the buffers keep whatever an
            // earlier call wrote.
            if (x>0)
            {
                MatrixInstBuffer.Write(DeviceContext, viewProjMatrixes.ToArray());
                RTIndexBuffer.Write(DeviceContext, rtIndices.ToArray());
                ClipPlaneInstBuffer.Write(DeviceContext, clipPlanes.ToArray());
                CamPosInstBuffer.Write(DeviceContext, camPoses.ToArray());
            }

            // Trims the array to the kept count; an empty result means no portal was kept for this
            // entity.
            Array.Resize(ref validIndex, x);

            return validIndex;
        }

        /// <summary>
        /// Writes one camera position per view matrix, with w = 0, into the same buffer
        /// SetupInstancingDependedData fills. Whichever call runs last before a draw decides its
        /// contents.
        /// </summary>
        public void SetupCamPosInst(RenderSet levelData)
        {
            CamPosInstBuffer.Write(DeviceContext, levelData.ViewMatrices.Select(viewMatrix=>new Float4(Util.GetViewPositionFromViewMatrix(viewMatrix), 0)).ToArray());
        }

        /// <summary>
        /// Fills MatrixInstBuffer with the inverse of view times projection for each view, with
        /// projMatrix shared by all views. This replaces the matrices any other Setup call placed
        /// there.
        /// </summary>
        public void SetupViewProjInvInstBuffer(RenderSet renderSet, Float4x4 projMatrix)
        {
            var viewProjInverses = new Float4x4[renderSet.ViewMatrices.Length];

            for (int i = 0; i < renderSet.ViewMatrices.Length; i++)
                viewProjInverses[i] = Float4x4.Invert(renderSet.ViewMatrices[i] * projMatrix);

            MatrixInstBuffer.Write(DeviceContext, viewProjInverses);
        }

        /// <summary>
        /// Uploads the render set's clip planes unchanged, one per entry, overwriting what
        /// SetupInstancingDependedData may have written.
        /// </summary>
        public void SetupClipPlanesInstBuffer(RenderSet renderSet)
        {
            ClipPlaneInstBuffer.Write(DeviceContext, renderSet.ClipPlanes.ToArray());
        }

        /// <summary>
        /// For each view, composes worldMatrix, the view matrix and projMatrix in that order, the
        /// same order SetupPerDrawConstants uses. It writes one matrix per view into the shared
        /// MatrixInstBuffer.
        /// </summary>
        public void SetupEnvironmentSpaceInstBuffers(Float4x4 worldMatrix, RenderSet levelData, Float4x4 projMatrix)
        {
            Float4x4[] instanceMatrixes = new Float4x4[levelData.ViewMatrices.Length];
            for (int i = 0; i < instanceMatrixes.Length; i++)
            {
                Float4x4 invViewMatrix = levelData.ViewMatrices[i];
                Float4x4 worldView = worldMatrix * invViewMatrix * projMatrix;

                instanceMatrixes[i] = worldView;
            }

            MatrixInstBuffer.Write(DeviceContext, instanceMatrixes);
        }

        /// <summary>
        /// Viewport width and height are cast to uint, truncating any fraction; the camera position
        /// is written as given.
        /// </summary>
        public void SetupPerComputeConstants(Viewport viewport, Float3 viewPos)
        {
            PerComputeConstants temp = new PerComputeConstants
            {
                gViewportDimensionsX = (uint)viewport.Width,
                gViewportDimensionsY = (uint)viewport.Height,
                gCameraPosition = viewPos
            };

            Utilities.Write(DeviceContext.MapSubresource(PerComputeConstants, 0, MapMode.WriteDiscard, MapFlags.None).DataPointer, ref temp);
            DeviceContext.UnmapSubresource(PerComputeConstants, 0);
        }

        /// <summary>
        /// Only x is required; y, z and w default to 0. Example: SetupCommonFloat4Constants(0.5f)
        /// writes (0.5, 0, 0, 0).
        /// </summary>
        public void SetupCommonFloat4Constants(float x, float y=0.0f, float z=0.0f, float w=0.0f)
        {          
            Float4 temp = new Float4(x, y, z, w);
            Utilities.Write(DeviceContext.MapSubresource(CommonFloat4Constants, 0, MapMode.WriteDiscard, MapFlags.None).DataPointer, ref temp);
            DeviceContext.UnmapSubresource(CommonFloat4Constants, 0);
        }

        /// <summary>
        /// Copies the environment settings into the constant buffer. The sun direction is negated
        /// before upload, and the on, physically_scaled_sun and y_is_up switches are fixed at 1 on
        /// every call.
        /// </summary>
        public void SetupEnvironmentConstants(Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting.Environment.Environment environment, Float4x4 worldViewProj, float dofDistance)
        {
            EnvironmentConstants temp = new EnvironmentConstants()
            {
               gWorldViewProj= worldViewProj,
               ground_color = environment.GroundColor,
               haze = environment.Haze,
               horizon_blur = environment.HorizonBlur,
               multiplier = environment.Multiplier,
               night_color = environment.NightColor,
               redblueshift = environment.RedBlueShift,
               rgb_unit_conversion = environment.RgbUnitConversion,
               saturation = environment.Saturation, 
               sun_direction = -environment.SunDirection, 
               sun_disk_intensity = environment.SunDiskIntensity, 
               sun_disk_scale = environment.SunDiskScale, 
               sun_glow_intensity = environment.SunGlowIntensity, 
               on = 1, 
               physically_scaled_sun=1,  
               y_is_up = 1, 
               dofDistance = dofDistance
            };

            Utilities.Write(DeviceContext.MapSubresource(EnvironmentConstants, 0, MapMode.WriteDiscard, MapFlags.None).DataPointer, ref temp);
            DeviceContext.UnmapSubresource(EnvironmentConstants, 0);
        }

        /// <summary>
        /// Turns each set flag into a valueless define, added in a fixed order. Each check compares
        /// (features &amp; flag) == flag, so a flag made of several bits adds its macro only when
        /// all its bits are set. Example: DiffuseMap | NormalMap yields EFFECT_FEATURE_DIFFUSE_MAP
        /// and then EFFECT_FEATURE_NORMAL_MAP.
        /// </summary>
        public static ShaderMacro[] GetShaderMacros(ShaderFeatures renderFeatures)
        {
            List<ShaderMacro> macroCollection = new List<ShaderMacro>();

            if ((renderFeatures & ShaderFeatures.DiffuseMap) == ShaderFeatures.DiffuseMap)
                macroCollection.Add(new ShaderMacro("EFFECT_FEATURE_DIFFUSE_MAP", string.Empty));

            if ((renderFeatures & ShaderFeatures.NormalMap) == ShaderFeatures.NormalMap)
                macroCollection.Add(new ShaderMacro("EFFECT_FEATURE_NORMAL_MAP", string.Empty));

            if ((renderFeatures & ShaderFeatures.Parallax) == ShaderFeatures.Parallax)
                macroCollection.Add(new ShaderMacro("EFFECT_FEATURE_PARALLAX", string.Empty));

            if ((renderFeatures & ShaderFeatures.ReflectionMap) == ShaderFeatures.ReflectionMap)
                macroCollection.Add(new ShaderMacro("EFFECT_FEATURE_REFLECTION_MAP", string.Empty));

            if ((renderFeatures & ShaderFeatures.GlossinessMap) == ShaderFeatures.GlossinessMap)
                macroCollection.Add(new ShaderMacro("EFFECT_FEATURE_GLOSSINESS_MAP", string.Empty));

            if ((renderFeatures & ShaderFeatures.Displacement) == ShaderFeatures.Displacement)
                macroCollection.Add(new ShaderMacro("EFFECT_FEATURE_DISPLACEMENT", string.Empty));

            // The alpha-test define needs all bits of both DiffuseMap and AlphaTest; AlphaTest
            // without DiffuseMap's bits adds nothing.
            if ((renderFeatures & (ShaderFeatures.DiffuseMap | ShaderFeatures.AlphaTest)) == (ShaderFeatures.DiffuseMap | ShaderFeatures.AlphaTest))
                macroCollection.Add(new ShaderMacro("EFFECT_FEATURE_ALPHA_TEST", string.Empty));

            if ((renderFeatures & ShaderFeatures.PlaneReflection) == ShaderFeatures.PlaneReflection)
                macroCollection.Add(new ShaderMacro("EFFECT_FEATURE_PLANE_REFLECTION", string.Empty));

            if ((renderFeatures & ShaderFeatures.CubeReflectionMap) == ShaderFeatures.CubeReflectionMap)
                macroCollection.Add(new ShaderMacro("EFFECT_FEATURE_CUBE_REFLECTION_MAP", string.Empty));

            if ((renderFeatures & ShaderFeatures.Instancing) == ShaderFeatures.Instancing)
                macroCollection.Add(new ShaderMacro("EFFECT_FEATURE_INSTANCING", string.Empty));

            if ((renderFeatures & ShaderFeatures.SpecRT) == ShaderFeatures.SpecRT)
                macroCollection.Add(new ShaderMacro("EFFECT_FEATURE_SPEC_RT", string.Empty));

            if ((renderFeatures & ShaderFeatures.ClipPlaneTest) == ShaderFeatures.ClipPlaneTest)
                macroCollection.Add(new ShaderMacro("EFFECT_FEATURE_CLIP_PLANE_TEST", string.Empty));

            if ((renderFeatures & ShaderFeatures.OutputReflDofDist) == ShaderFeatures.OutputReflDofDist)
                macroCollection.Add(new ShaderMacro("EFFECT_FEATURE_OUTPUT_REFL_DOF_DIST", string.Empty));

            if ((renderFeatures & ShaderFeatures.CamPos) == ShaderFeatures.CamPos)
                macroCollection.Add(new ShaderMacro("EFFECT_FEATURE_CAMPOS", string.Empty));

            if ((renderFeatures & ShaderFeatures.Velocity) == ShaderFeatures.Velocity)
                macroCollection.Add(new ShaderMacro("EFFECT_FEATURE_VELOCITY", string.Empty));

            if ((renderFeatures & ShaderFeatures.IES) == ShaderFeatures.IES)
                macroCollection.Add(new ShaderMacro("EFFECT_FEATURE_IES", string.Empty));

            if ((renderFeatures & ShaderFeatures.OutputNormal) == ShaderFeatures.OutputNormal)
                macroCollection.Add(new ShaderMacro("EFFECT_FEATURE_OUTPUT_NORMAL", string.Empty));

            // The five shadow-quality flags are tested independently, so a value with several of
            // them set defines several shadow macros.
            if ((renderFeatures & ShaderFeatures.ShadowsHard) == ShaderFeatures.ShadowsHard)
                macroCollection.Add(new ShaderMacro("EFFECT_FEATURE_SHADOWS_HARD", string.Empty));
            if ((renderFeatures & ShaderFeatures.ShadowsLQ) == ShaderFeatures.ShadowsLQ)
                macroCollection.Add(new ShaderMacro("EFFECT_FEATURE_SHADOWS_LQ", string.Empty));
            if ((renderFeatures & ShaderFeatures.ShadowsMQ) == ShaderFeatures.ShadowsMQ)
                macroCollection.Add(new ShaderMacro("EFFECT_FEATURE_SHADOWS_MQ", string.Empty));
            if ((renderFeatures & ShaderFeatures.ShadowsHQ) == ShaderFeatures.ShadowsHQ)
                macroCollection.Add(new ShaderMacro("EFFECT_FEATURE_SHADOWS_HQ", string.Empty));
            if ((renderFeatures & ShaderFeatures.ShadowsUltraHQ) == ShaderFeatures.ShadowsUltraHQ)
                macroCollection.Add(new ShaderMacro("EFFECT_FEATURE_SHADOWS_ULTRA_HQ", string.Empty));

            return macroCollection.ToArray();
        }

        /// <summary>
        /// On a dictionary miss, builds the macros, allocates a token for GeometryVS in
        /// LightingRendering.hlsl and stores it. On a hit, only the cache lookup by token runs.
        /// </summary>
        public VertexShader GetGeometryVS(ShaderFeatures renderFeatures)
        {
            if (!m_geometryVSTokensDictionary.TryGetValue(renderFeatures, out ICachedResourceToken token))
            {
                ShaderMacro[] macroCollection = GetShaderMacros(renderFeatures);

                token = ResourceManager.VertexShadersCache.Allocate("LightingRendering.hlsl", "GeometryVS", macroCollection);

                m_geometryVSTokensDictionary[renderFeatures] = token;
            }

            return ResourceManager.VertexShadersCache[token];
        }

        /// <summary>
        /// Fetches bytecode from the resource manager with ready-made defines and keeps no token in
        /// this class.
        /// </summary>
        public ShaderBytecode GetGeometryVSBytecode(ShaderMacro[] defines)
        {
            return ResourceManager.GetVertexShaderBytecode("LightingRendering.hlsl", "GeometryVS", defines);
        }

        /// <summary>
        /// Hull shaders exist only for feature values with Displacement. Without that flag this
        /// returns null and allocates no token, and in Direct3D 11 binding a null hull shader turns
        /// that stage off.
        /// </summary>
        public HullShader GetGeometryHS(ShaderFeatures renderFeatures)
        {
            if ((renderFeatures & ShaderFeatures.Displacement) != 0)
            {
                if (!m_geometryHSTokensDictionary.TryGetValue(renderFeatures, out ICachedResourceToken token))
                {
                    ShaderMacro[] macroCollection = GetShaderMacros(renderFeatures);

                    token = ResourceManager.HullShadersCache.Allocate("LightingRendering.hlsl", "GeometryHS", macroCollection);

                    m_geometryHSTokensDictionary[renderFeatures] = token;
                }

                return ResourceManager.HullShadersCache[token];
            }

            return null;
        }

        /// <summary>
        /// Mirrors GetGeometryHS for the domain stage, with the same Displacement gate and the same
        /// null result without it.
        /// </summary>
        public DomainShader GetGeometryDS(ShaderFeatures renderFeatures)
        {
            if ((renderFeatures & ShaderFeatures.Displacement) != 0)
            {
                if (!m_geometryDSTokensDictionary.TryGetValue(renderFeatures, out ICachedResourceToken token))
                {
                    ShaderMacro[] macroCollection = GetShaderMacros(renderFeatures);

                    token = ResourceManager.DomainShadersCache.Allocate("LightingRendering.hlsl", "GeometryDS", macroCollection);

                    m_geometryDSTokensDictionary[renderFeatures] = token;
                }

                return ResourceManager.DomainShadersCache[token];
            }

            return null;
        }

        /// <summary>
        /// A geometry shader is provided only when SpecRT is set; otherwise this returns null and
        /// nothing is allocated or stored.
        /// </summary>
        public GeometryShader GetGeometryGS(ShaderFeatures renderFeatures)
        {
            if ((renderFeatures & ShaderFeatures.SpecRT) != 0)
            {
                if (!m_geometryGSTokensDictionary.TryGetValue(renderFeatures, out ICachedResourceToken token))
                {
                    ShaderMacro[] macroCollection = GetShaderMacros(renderFeatures);

                    token = ResourceManager.GeometryShadersCache.Allocate("LightingRendering.hlsl", "GeometryGS", macroCollection);

                    m_geometryGSTokensDictionary[renderFeatures] = token;
                }

                return ResourceManager.GeometryShadersCache[token];
            }

            return null;
        }

        /// <summary>
        /// Forward pixel shader variants come from LightingForward.hlsl and follow the same miss,
        /// allocate, store pattern.
        /// </summary>
        public PixelShader GetForwardPS(ShaderFeatures renderFeatures)
        {
            if (!m_forwardPSTokensDictionary.TryGetValue(renderFeatures, out ICachedResourceToken token))
            {
                ShaderMacro[] macroCollection = GetShaderMacros(renderFeatures);

                token = ResourceManager.PixelShadersCache.Allocate("LightingForward.hlsl", "ForwardPS", macroCollection);

                m_forwardPSTokensDictionary[renderFeatures] = token;
            }

            return ResourceManager.PixelShadersCache[token];
        }

        /// <summary>
        /// G-buffer pixel shader variants come from LightingGBuffer.hlsl, one token per feature
        /// value.
        /// </summary>
        public PixelShader GetGBufferPS(ShaderFeatures renderFeatures)
        {
            if (!m_gBufferPSTokensDictionary.TryGetValue(renderFeatures, out ICachedResourceToken token))
            {
                ShaderMacro[] macroCollection = GetShaderMacros(renderFeatures);

                token = ResourceManager.PixelShadersCache.Allocate("LightingGBuffer.hlsl", "GBufferPS", macroCollection);

                m_gBufferPSTokensDictionary[renderFeatures] = token;
            }

            return ResourceManager.PixelShadersCache[token];
        }

        /// <summary>
        /// Clip-plane pixel shader variants from LightingRendering.hlsl, cached per feature value.
        /// </summary>
        public PixelShader GetClipPlanePS(ShaderFeatures renderFeatures)
        {
            if (!m_clipPlanePSTokensDictionary.TryGetValue(renderFeatures, out ICachedResourceToken token))
            {
                ShaderMacro[] macroCollection = GetShaderMacros(renderFeatures);

                token = ResourceManager.PixelShadersCache.Allocate("LightingRendering.hlsl", "ClipPlanePS", macroCollection);

                m_clipPlanePSTokensDictionary[renderFeatures] = token;
            }

            return ResourceManager.PixelShadersCache[token];
        }

        /// <summary>
        /// ClipAlphaChanelPS variants from LightingRendering.hlsl, cached in their own dictionary.
        /// </summary>
        public PixelShader GetClipAlphaChanelPS(ShaderFeatures renderFeatures)
        {
            if (!m_ClipAlphaChanelPSTokensDictionary.TryGetValue(renderFeatures, out ICachedResourceToken token))
            {
                ShaderMacro[] macroCollection = GetShaderMacros(renderFeatures);

                token = ResourceManager.PixelShadersCache.Allocate("LightingRendering.hlsl", "ClipAlphaChanelPS", macroCollection);

                m_ClipAlphaChanelPSTokensDictionary[renderFeatures] = token;
            }

            return ResourceManager.PixelShadersCache[token];
        }

        /// <summary>
        /// The compute variant gets three defines after the feature macros: MAX_LIGHTS 1024, a tile
        /// dimension of 16 and a tile size of 16 * 16 * 1 = 256. The token is still keyed by
        /// renderFeatures alone, since these three values never vary.
        /// </summary>
        public ComputeShader DeferredCS(ShaderFeatures renderFeatures)
        {
            if (!m_deferredCSTokensDictionary.TryGetValue(renderFeatures, out ICachedResourceToken token))
            {
                ShaderMacro[] baseMacros = GetShaderMacros(renderFeatures);
                // Array.Resize keeps the feature macros at the front and opens three slots at the
                // end for the fixed defines.
                int oldLength = baseMacros.Length;
                Array.Resize(ref baseMacros, oldLength + 3);
                baseMacros[oldLength] = new ShaderMacro("MAX_LIGHTS", 1024);
                baseMacros[oldLength + 1] = new ShaderMacro("COMPUTE_SHADER_TILE_GROUP_DIM", 16);
                baseMacros[oldLength + 2] = new ShaderMacro("COMPUTE_SHADER_TILE_GROUP_SIZE", 16 * 16 * 1);

                token = ResourceManager.ComputeShadersCache.Allocate("LightingComputeShaderTile.hlsl", "DeferredCS", baseMacros);

                m_deferredCSTokensDictionary[renderFeatures] = token;
            }

            return ResourceManager.ComputeShadersCache[token];
        }

        /// <summary>
        /// Environment vertex shader variants, cached per feature value like the geometry shaders.
        /// </summary>
        public VertexShader GetEnvironmentSolidVS(ShaderFeatures renderFeatures)
        {
            if (!m_environmentSolidVSTokensDictionary.TryGetValue(renderFeatures, out ICachedResourceToken token))
            {
                ShaderMacro[] macroCollection = GetShaderMacros(renderFeatures);

                token = ResourceManager.VertexShadersCache.Allocate("LightingEnvironment.hlsl", "EnvironmentSolidVS", macroCollection);

                m_environmentSolidVSTokensDictionary[renderFeatures] = token;
            }

            return ResourceManager.VertexShadersCache[token];
        }

        public VertexShader GetEnvironmentUVVS(ShaderFeatures renderFeatures)
        {
            if (!m_environmentUVVSTokensDictionary.TryGetValue(renderFeatures, out ICachedResourceToken token))
            {
                ShaderMacro[] macroCollection = GetShaderMacros(renderFeatures);

                token = ResourceManager.VertexShadersCache.Allocate("LightingEnvironment.hlsl", "EnvironmentUVVS", macroCollection);

                m_environmentUVVSTokensDictionary[renderFeatures] = token;
            }

            return ResourceManager.VertexShadersCache[token];
        }

        public VertexShader GetEnvironmentViewDirVS(ShaderFeatures renderFeatures)
        {
            if (!m_environmentViewDirVSTokensDictionary.TryGetValue(renderFeatures, out ICachedResourceToken token))
            {
                ShaderMacro[] macroCollection = GetShaderMacros(renderFeatures);

                token = ResourceManager.VertexShadersCache.Allocate("LightingEnvironment.hlsl", "EnvironmentViewDirVS", macroCollection);

                m_environmentViewDirVSTokensDictionary[renderFeatures] = token;
            }

            return ResourceManager.VertexShadersCache[token];
        }

        /// <summary>
        /// SpecRT is checked before the dictionary, so a value without it returns null and leaves
        /// no entry or token behind.
        /// </summary>
        public GeometryShader GetEnvironmentSolidGS(ShaderFeatures renderFeatures)
        {
            if ((renderFeatures & ShaderFeatures.SpecRT) == 0)
                return null;

            if (!m_environmentSolidGS.TryGetValue(renderFeatures, out ICachedResourceToken token))
            {
                ShaderMacro[] macroCollection = GetShaderMacros(renderFeatures);

                token = ResourceManager.GeometryShadersCache.Allocate("LightingEnvironment.hlsl", "EnvironmentSolidGS", macroCollection);

                m_environmentSolidGS[renderFeatures] = token;
            }

            return ResourceManager.GeometryShadersCache[token];
        }

        /// <summary>
        /// Same SpecRT gate as the solid variant, for the EnvironmentUVGS entry point.
        /// </summary>
        public GeometryShader GetEnvironmentUVGS(ShaderFeatures renderFeatures)
        {
            if ((renderFeatures & ShaderFeatures.SpecRT) == 0)
                return null;

            if (!m_environmentUVGSTokensDictionary.TryGetValue(renderFeatures, out ICachedResourceToken token))
            {
                ShaderMacro[] macroCollection = GetShaderMacros(renderFeatures);

                token = ResourceManager.GeometryShadersCache.Allocate("LightingEnvironment.hlsl", "EnvironmentUVGS", macroCollection);

                m_environmentUVGSTokensDictionary[renderFeatures] = token;
            }

            return ResourceManager.GeometryShadersCache[token];
        }

        /// <summary>
        /// Same SpecRT gate, for the EnvironmentViewDirGS entry point.
        /// </summary>
        public GeometryShader GetEnvironmentViewDirGS(ShaderFeatures renderFeatures)
        {
            if ((renderFeatures & ShaderFeatures.SpecRT) == 0)
                return null;

            if (!m_environmentViewDirGSTokensDictionary.TryGetValue(renderFeatures, out ICachedResourceToken token))
            {
                ShaderMacro[] macroCollection = GetShaderMacros(renderFeatures);

                token = ResourceManager.GeometryShadersCache.Allocate("LightingEnvironment.hlsl", "EnvironmentViewDirGS", macroCollection);

                m_environmentViewDirGSTokensDictionary[renderFeatures] = token;
            }

            return ResourceManager.GeometryShadersCache[token];
        }

        /// <summary>
        /// Environment pixel shader variants need no feature gate; each distinct value gets a token
        /// on first request.
        /// </summary>
        public PixelShader GetEnvironmentSolidPS(ShaderFeatures renderFeatures)
        {
            if (!m_environmentSolidPSTokensDictionary.TryGetValue(renderFeatures, out ICachedResourceToken token))
            {
                ShaderMacro[] macroCollection = GetShaderMacros(renderFeatures);

                token = ResourceManager.PixelShadersCache.Allocate("LightingEnvironment.hlsl", "EnvironmentSolidPS", macroCollection);

                m_environmentSolidPSTokensDictionary[renderFeatures] = token;
            }

            return ResourceManager.PixelShadersCache[token];
        }

        public PixelShader GetEnvironmentWorldBoxPS(ShaderFeatures renderFeatures)
        {
            if (!m_environmentWorldBoxPSTokensDictionary.TryGetValue(renderFeatures, out ICachedResourceToken token))
            {
                ShaderMacro[] macroCollection = GetShaderMacros(renderFeatures);

                token = ResourceManager.PixelShadersCache.Allocate("LightingEnvironment.hlsl", "EnvironmentWorldBoxPS", macroCollection);

                m_environmentWorldBoxPSTokensDictionary[renderFeatures] = token;
            }

            return ResourceManager.PixelShadersCache[token];
        }

        public PixelShader GetEnvironmentWorldSpherePS(ShaderFeatures renderFeatures)
        {
            if (!m_environmentWorldSpherePSTokensDictionary.TryGetValue(renderFeatures, out ICachedResourceToken token))
            {
                ShaderMacro[] macroCollection = GetShaderMacros(renderFeatures);

                token = ResourceManager.PixelShadersCache.Allocate("LightingEnvironment.hlsl", "EnvironmentWorldSpherePS", macroCollection);

                m_environmentWorldSpherePSTokensDictionary[renderFeatures] = token;
            }

            return ResourceManager.PixelShadersCache[token];
        }

        public PixelShader GetEnvironmentPhysicsPS(ShaderFeatures renderFeatures)
        {
            if (!m_environmentPhysicsPSTokensDictionary.TryGetValue(renderFeatures, out ICachedResourceToken token))
            {
                ShaderMacro[] macroCollection = GetShaderMacros(renderFeatures);

                token = ResourceManager.PixelShadersCache.Allocate("LightingEnvironment.hlsl", "EnvironmentPhysicsPS", macroCollection);

                m_environmentPhysicsPSTokensDictionary[renderFeatures] = token;
            }

            return ResourceManager.PixelShadersCache[token];
        }

        /// <summary>
        /// Disposes GPU objects through their current properties, so buffers that
        /// RecreateBuffersPerFrame replaced are released in their latest form. Shader tokens are
        /// then returned to the caches that issued them.
        /// </summary>
        public override void Dispose()
        {
            MeshVertexLayout.Dispose();
            LightsBuffer.Dispose();
            IesAnglesCosBuffer.Dispose();
            IesCandelasBuffer.Dispose();
            MaterialsBuffer.Dispose();
            RTIndexBuffer.Dispose();
            ClipPlaneInstBuffer.Dispose();
            CamPosInstBuffer.Dispose();

            PerStageConstants.Dispose();
            PerDrawConstants.Dispose();
            PerDrawConstants2.Dispose();
            PerComputeConstants.Dispose();
            UE4LightingConstants.Dispose();
            OutputCubeTextureConstants.Dispose();
            MatrixInstBuffer.Dispose();

            EnvironmentConstants.Dispose();
            CommonFloat4Constants.Dispose();

            ComposerBlendAlphaBlendState.Dispose();

            DepthDisabledStencilEqualKeepState.Dispose();
            DepthAllwaysStencilNotEqualKeepState.Dispose();
            DepthLessEqualStencilPlanarReflBitsEqualReplaceState.Dispose();
            DepthLessEqualStencilPlanarReflLSBitsEqualReplaceState.Dispose();
            DepthAllwaysNonWritableStencilPlanarReflBitsEqualState.Dispose();
            ShadowMapRasterizerState.Dispose();
            SaveReflDOFAlphaBlendState.Dispose();
            SaveReflDOFAlphaInPrevLevelSlotBlendState.Dispose();

            // A token field is non-null only if its property was read at least once, so an unread
            // shader is never freed.
            if (m_fullScreenTriangleVSToken != null)
                ResourceManager.VertexShadersCache.Free(m_fullScreenTriangleVSToken);

            if (m_outputCubeTextureVSToken != null)
                ResourceManager.VertexShadersCache.Free(m_outputCubeTextureVSToken);

            if (m_outputCubeTexturePSToken != null)
                ResourceManager.PixelShadersCache.Free(m_outputCubeTexturePSToken);

            if (m_blendSimplePSToken != null)
                ResourceManager.PixelShadersCache.Free(m_blendSimplePSToken);

            // Each helper frees tokens in the cache of one shader stage. A dictionary must go to
            // the helper matching the cache its getter allocated from.
            FreeVertexShadersDictionary(m_geometryVSTokensDictionary);
            FreeHullShadersDictionary(m_geometryHSTokensDictionary);
            FreeDomainShadersDictionary(m_geometryDSTokensDictionary);
            FreeGeometryShadersDictionary(m_geometryGSTokensDictionary);
            FreePixelShadersDictionary(m_forwardPSTokensDictionary);
            FreePixelShadersDictionary(m_gBufferPSTokensDictionary);
            FreePixelShadersDictionary(m_clipPlanePSTokensDictionary);
            FreeComputeShadersDictionary(m_deferredCSTokensDictionary);

            FreeVertexShadersDictionary(m_environmentSolidVSTokensDictionary);
            FreeVertexShadersDictionary(m_environmentUVVSTokensDictionary);
            FreeVertexShadersDictionary(m_environmentViewDirVSTokensDictionary);

            FreeGeometryShadersDictionary(m_environmentSolidGS);
            FreeGeometryShadersDictionary(m_environmentUVGSTokensDictionary);
            FreeGeometryShadersDictionary(m_environmentViewDirGSTokensDictionary);

            FreePixelShadersDictionary(m_environmentSolidPSTokensDictionary);
            FreePixelShadersDictionary(m_environmentWorldBoxPSTokensDictionary);
            FreePixelShadersDictionary(m_environmentWorldSpherePSTokensDictionary);
            FreePixelShadersDictionary(m_environmentPhysicsPSTokensDictionary);

            if (m_gui_BgPSToken != null)
                ResourceManager.PixelShadersCache.Free(m_gui_BgPSToken);
        }

        /// <summary>
        /// Frees each stored token and then clears the dictionary. A later getter call then
        /// allocates a new token instead of indexing a freed one.
        /// </summary>
        void FreeVertexShadersDictionary(Dictionary<ShaderFeatures, ICachedResourceToken> dictionary)
        {
            foreach (var token in dictionary.Values)
                ResourceManager.VertexShadersCache.Free(token);

            dictionary.Clear();
        }

        /// <summary>
        /// Same pattern for hull shader tokens.
        /// </summary>
        void FreeHullShadersDictionary(Dictionary<ShaderFeatures, ICachedResourceToken> dictionary)
        {
            foreach (var token in dictionary.Values)
                ResourceManager.HullShadersCache.Free(token);

            dictionary.Clear();
        }

        /// <summary>
        /// Same pattern for domain shader tokens.
        /// </summary>
        void FreeDomainShadersDictionary(Dictionary<ShaderFeatures, ICachedResourceToken> dictionary)
        {
            foreach (var token in dictionary.Values)
                ResourceManager.DomainShadersCache.Free(token);

            dictionary.Clear();
        }

        /// <summary>
        /// Same pattern for geometry shader tokens, used for both the geometry and environment
        /// dictionaries.
        /// </summary>
        void FreeGeometryShadersDictionary(Dictionary<ShaderFeatures, ICachedResourceToken> dictionary)
        {
            foreach (var token in dictionary.Values)
                ResourceManager.GeometryShadersCache.Free(token);

            dictionary.Clear();
        }

        /// <summary>
        /// Same pattern for pixel shader tokens.
        /// </summary>
        void FreePixelShadersDictionary(Dictionary<ShaderFeatures, ICachedResourceToken> dictionary)
        {
            foreach (var token in dictionary.Values)
                ResourceManager.PixelShadersCache.Free(token);

            dictionary.Clear();
        }

        /// <summary>
        /// Same pattern for compute shader tokens.
        /// </summary>
        void FreeComputeShadersDictionary(Dictionary<ShaderFeatures, ICachedResourceToken> dictionary)
        {
            foreach (var token in dictionary.Values)
                ResourceManager.ComputeShadersCache.Free(token);

            dictionary.Clear();
        }
    }
}
