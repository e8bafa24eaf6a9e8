/*
 * Sets up a Direct3D 11 rendering backend: it creates a graphics device with fixed settings, then
 * builds the asset manager, frame buffer allocators, frame stages and per-view resource allocators
 * on top of that device's resource manager. The three frame stages run in the order lighting,
 * post-processing, GUI, each with its own resources object, which this class keeps so it can
 * release it. Allocator limits for reflection and shadow maps come from the capabilities set in
 * the constructor. The shader methods forward to the device's shader compiler helper. Dispose
 * releases stage resources before the device manager and the asset manager.
 */
using NineRays.Obfuscator;
using SharpDX.Direct3D;
using SharpDX.Diagnostics;
using System;
using System.Collections.Generic;
using System.Text;
using Priteza.JALRILIO.Assets;
using Priteza.JALRILIO.Graphics.Direct3D11.ExternalResources;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.GUI;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.PostProcessing;
using Priteza.JALRILIO.Profiling;
using Priteza.JALRILIO.Scene;
using Priteza.JALRILIO.Views;

namespace Priteza.JALRILIO.Graphics.Direct3D11
{
    /// <summary>
    /// A Direct3D11 render system
    /// </summary>
    [NotObfuscate]
    public sealed class Direct3D11RenderSystem : RenderSystem
    {
        /// <summary>
        /// Each frame stage gets one of these resource objects, but this class keeps them so that
        /// Dispose can release them.
        /// </summary>
        readonly LightingFrameStageResources m_lightingFrameStageResources;
        readonly PostProcessingFrameStageResources m_postProcessingFrameStageResources;
        readonly GuiFrameStageResources m_guiFrameStageResources;

        readonly Direct3D11AssetManager m_assetManager;
        public GraphicsDeviceManager GraphicsDeviceManager { get; }

        public override List<IFrameStage> Stages { get; }
        public override List<IFrameBufferAllocator> FrameBufferAllocators { get; }
        public override List<RenderViewExternalResourcesAllocatorBase> ExternalBufferAllocators { get; }
        public override AssetManager AssetManager => m_assetManager;

        public override GraphicsCapabilities Capabilities { get; }

        public string DeviceInformation => GraphicsDeviceManager.DeviceInformation;

        public Direct3D11RenderSystem(RenderFeatures features)
            : base(features)
        {
            GraphicsDeviceManager = new Direct3D11.GraphicsDeviceManager();

            // Windowed 640x480 with vsync, one back buffer and no multisampling. The device gets
            // no automatic depth-stencil; depth buffers come from the depth buffer allocator in
            // the external allocator list.
            var deviceSettings = new DeviceSettings() {BackBufferWidth = 640, BackBufferHeight = 480, DeviceVersion = DeviceVersion.Direct3D11, Windowed = true, EnableAutoDepthStencil = false, Multithreaded = false, FpuPreserve = true, MultisampleCount = 1, MultisampleQuality = 0, EnableVSync = true, BackBufferCount = 1};

            // The device must exist before ResourceManager is read below and before the asset
            // manager, allocators and stage resources are built from it.
            GraphicsDeviceManager.ChangeDevice(deviceSettings);

            var resourceManager = GraphicsDeviceManager.ResourceManager;

            m_assetManager = new Direct3D11AssetManager(GraphicsDeviceManager);

            FrameBufferAllocators = new List<IFrameBufferAllocator> { new WindowFrameBufferAllocator(GraphicsDeviceManager), new OffscreenFrameBufferAllocator(GraphicsDeviceManager)};

            // SharpDX.Configuration is static, so these settings apply to the whole process and
            // not just to this render system.
            SharpDX.Configuration.ThrowOnShaderCompileError = true;

            PixHelper.AllowProfiling(false);
            // With object tracking off, SharpDX does not register new objects, so
            // GetAllocatedResourcesInfo only lists objects created while tracking was on.
            SharpDX.Configuration.EnableObjectTracking = false;


            // Fixed limits rather than values queried from the device. MaxCubeReflectionMaps and
            // MaxShadowMaps size the allocators below, so this must be assigned before that list
            // is built.
            Capabilities = new GraphicsCapabilities() { MaxTextureWidth = 8192, MaxTextureHeight = 8192, MaxCubeReflectionMaps = 32, MaxShadowMaps = 30, ParallelViewportsPass = true };

            // The order of the Add calls sets the order of the stages in this list.
            Stages = new List<IFrameStage>();
            m_lightingFrameStageResources = new LightingFrameStageResources(resourceManager, m_assetManager);
            var lightingFrameStage = new LightingFrameStage(m_lightingFrameStageResources);
            Stages.Add(lightingFrameStage);

            m_postProcessingFrameStageResources = new PostProcessingFrameStageResources(resourceManager, m_assetManager);
            var postProcessingFrameStage = new PostProcessingFrameStage(m_postProcessingFrameStageResources);
            Stages.Add(postProcessingFrameStage);

            m_guiFrameStageResources = new GuiFrameStageResources(resourceManager, m_assetManager);
            var guiFrameStage = new GuiFrameStage(m_guiFrameStageResources);
            Stages.Add(guiFrameStage);

            ExternalBufferAllocators = new List<RenderViewExternalResourcesAllocatorBase>
            {
                new DepthBufferExternalResourcesAllocator(GraphicsDeviceManager),

                new LdrRenderChainExternalResourcesAllocator(resourceManager),
                new HdrRenderChainExternalResourcesAllocator(resourceManager),

                new GBufferExternalResourcesAllocator(resourceManager),
                new CubeReflectionMapsExternalResourcesAllocator(resourceManager, Capabilities.MaxCubeReflectionMaps),
                new ShadowMapsExternalResourcesAllocator(resourceManager, Capabilities.MaxShadowMaps),

                new HbaoExternalResourcesAllocator(resourceManager),
                new LinearDepthExternalResourcesAllocator(resourceManager),

                new SslrExternalResourcesAllocator(resourceManager),

                new ReflectionBlendSatBoxExternalResourcesAllocator(resourceManager),
                new ReflectionBlendBokehExternalResourcesAllocator(resourceManager),

                new TonemapperExternalResourcesAllocator(resourceManager),
                new FxaaExternalResourcesAllocator(resourceManager),
                new TaaExternalResourcesAllocator(resourceManager),
                new VelocityExternalResourcesAllocator(resourceManager),
                new DiagnosticsBufferExternalResourcesAllocator(resourceManager),

                new RenderingStylesExternalResourcesAllocator(resourceManager, m_assetManager)
            };
        }

        /// <summary>
        /// Sizes the per-frame shared data by the number of viewports in the camera's render view,
        /// for example 2 for a view with two viewports.
        /// </summary>
        protected override IFrameStagesCommonData CreateCommonData(Scene.Scene scene, BaseCamera camera)
        {
            return new Direct3D11FrameStagesCommonData(camera.RenderView.Info.Viewports.Length, scene);
        }

        public override bool CheckState()
        {
            // Reports whether the device is still usable, as judged by the device manager.
            return GraphicsDeviceManager.CheckDevice();
        }

        public override FrameProfiler CreateProfiler()
        {
            // The profiler records on the resource manager's device context, so it only measures
            // work submitted on that context.
            return new Direct3D11FrameProfiler(GraphicsDeviceManager.ResourceManager.Context);
        }

        public override string GetAllocatedResourcesInfo(bool sortResourcesInInfo)
        {
            // Sorting is optional and compares each object's ToString text, so the order is by
            // name and not by creation.
            var resources = ObjectTracker.FindActiveObjects();
            if (sortResourcesInInfo)
            {
                resources.Sort((a, b) => string.Compare(a.ToString(), b.ToString()));
            }

            StringBuilder sb = new StringBuilder();
            foreach (var item in resources)
            {
                sb.AppendLine(item.ToString());
            }

            return sb.ToString();
        }

        public void RecompileEffectsFile()
        {
            GraphicsDeviceManager.ResourceManager.ShaderCompilerHelper.RecompileEffectsFileFromXml();
        }
        public void RecompileEffectsCache()
        {
            GraphicsDeviceManager.ResourceManager.ShaderCompilerHelper.RecompileEffectsCache();
        }
        public void ReLoadShadersCacheFromRessouce()
        {
            GraphicsDeviceManager.ResourceManager.ShaderCompilerHelper.ReLoadShadersCacheFromRessouce();
        }

        public void SaveEffectsCache(string folderName)
        {
            // Paths are joined with a backslash, so folderName should have no trailing separator:
            // "cache" gives "cache\effects.bin" and "cache\effects.xml".
            string cacheBinFile = folderName + "\\effects.bin";
            string xmlBinFile = folderName + "\\effects.xml";
            GraphicsDeviceManager.ResourceManager.ShaderCompilerHelper.SaveCompiledEffectsCacheToFile(cacheBinFile);
            GraphicsDeviceManager.ResourceManager.ShaderCompilerHelper.SaveCompiledEffectsXmlCacheToFile(xmlBinFile);
        }

        public override void Dispose()
        {
            // Stage resources are released while the device manager is still alive, and the device
            // manager goes before the asset manager.
            m_lightingFrameStageResources.Dispose();
            m_postProcessingFrameStageResources.Dispose();
            m_guiFrameStageResources.Dispose();
            GraphicsDeviceManager.Dispose();
            m_assetManager.Dispose();
        }
    }
}
