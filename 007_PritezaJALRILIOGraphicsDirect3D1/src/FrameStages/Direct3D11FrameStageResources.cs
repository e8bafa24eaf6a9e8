/*
 * Gives frame stages one place to reach the device context, the asset manager and the resource
 * manager's prebuilt rasterizer, sampler, depth-stencil and blend states. Each property forwards
 * to the resource manager on every read instead of storing the state. Subclasses add their own
 * stage resources and release them in Dispose. They can also rebuild scene-dependent buffers each
 * frame by overriding RecreateBuffersPerFrame.
 */
using SharpDX.Direct3D11;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages
{
    public abstract class Direct3D11FrameStageResources : IFrameStageResources
    {
        public Direct3D11ResourceManager ResourceManager { get; }
        public Direct3D11AssetManager AssetManager { get; private set; }
        public DeviceContext DeviceContext => ResourceManager.Context;

        public RasterizerState CwRasterizerState => ResourceManager.CwRasterizerState;
        public RasterizerState CcwRasterizerState => ResourceManager.CcwRasterizerState;
        public RasterizerState CullNoneRasterizerState => ResourceManager.CullNoneRasterizerState;
        public RasterizerState WireFrameRasterizerState => ResourceManager.WireFrameRasterizerState;

        /// <summary>
        /// Same object as GetLinearWrapSamplerMinimumLODSpecified(0), because the array is indexed
        /// by minimum LOD.
        /// </summary>
        public SamplerState LinearWrapSampler => ResourceManager.LinearWrapSamplerLOD[0];
        public SamplerState TriLinearSampler => ResourceManager.TriLinearSampler;
        /// <summary>
        /// minimumLod indexes LinearWrapSamplerLOD directly with no bounds check, so it must be a
        /// valid index of that array.
        /// </summary>
        public SamplerState GetLinearWrapSamplerMinimumLODSpecified(int minimumLod) => ResourceManager.LinearWrapSamplerLOD[minimumLod];
        public SamplerState LinearClampSampler => ResourceManager.LinearClampSampler;
        public SamplerState LinearClampCmpAlwaysSampler => ResourceManager.LinearClampCmpAlwaysSampler;
        public SamplerState PointWrapSampler => ResourceManager.PointWrapSampler;
        public SamplerState PointClampSampler => ResourceManager.PointClampSampler;
        public SamplerState MinMagLinearMipPointClampSampler => ResourceManager.MinMagLinearMipPointClampSampler;
        public SamplerState LinearMirrorSampler => ResourceManager.LinearMirrorSampler;
        public SamplerState AnisotropicWrapSampler => ResourceManager.AnisotropicWrapSampler;

        public DepthStencilState DepthAlwaysState => ResourceManager.DepthAlwaysState;
        public DepthStencilState DepthEqualState => ResourceManager.DepthEqualState;
        public DepthStencilState DepthLessEqualState => ResourceManager.DepthLessEqualState;
        public DepthStencilState DepthLessEqualStencilEqualKeepState => ResourceManager.DepthLessEqualStencilEqualKeepState;
        public DepthStencilState DepthLessEqualStencilAlwaysReplaceState => ResourceManager.DepthLessEqualStencilAlwaysReplaceState;
        public DepthStencilState DepthLessEqualStencilLshbEqualReplaceState => ResourceManager.DepthLessEqualStencilLshbEqualReplaceState;
        /// <summary>
        /// This name differs from the member it forwards to, DepthStencilDisabledState.
        /// </summary>
        public DepthStencilState DepthDisabledState => ResourceManager.DepthStencilDisabledState;

        public BlendState BlendState => ResourceManager.BlendState;
        public BlendState AlphaBlendState => ResourceManager.AlphaBlendState;
        public BlendState AlphaAddBlendState => ResourceManager.AlphaAddBlendState;
        public BlendState AlphaToCoverageBlendState => ResourceManager.AlphaToCoverageBlendState;
        public BlendState Object3DViewerAlphaBlendState => ResourceManager.Object3DViewerAlphaBlendState;

        protected Direct3D11FrameStageResources(Direct3D11ResourceManager resourceManager, Direct3D11AssetManager assetManager)
        {
            ResourceManager = resourceManager;
            AssetManager = assetManager;
        }

        /// <summary>
        /// Does nothing by default; a stage overrides it when it has buffers to rebuild from the
        /// scene each frame.
        /// </summary>
        public virtual void RecreateBuffersPerFrame(Priteza.JALRILIO.Scene.Scene scene)
        {
        }

        /// <summary>
        /// Each subclass releases what it allocated itself. The states above come from the resource
        /// manager, and this base releases none of them.
        /// </summary>
        public abstract void Dispose();
    }
}
