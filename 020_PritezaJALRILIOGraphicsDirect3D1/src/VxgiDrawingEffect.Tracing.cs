/*
 * Sets up and runs the VXGI indirect-light pass for one viewport and lighting level. The
 * constructor reads GI settings from the scene's VXGI entity, or defaults when there is none. It
 * allocates the native diffuse and specular parameter blocks and fills their fields in place.
 * PerformGI then copies the view rectangle and camera into native arrays and traces through
 * VxgiSystem_TraceView. Disabled tracings get a null parameter block. PerformGI wraps the returned
 * views and passes them to the compose step.
 */
using System;
using SharpDX;
using SharpDX.Direct3D11;
using GalmeRel;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting;
using Priteza.JALRILIO.Scene;
using Priteza.JALRILIO.Tools;
using Priteza.JALRILIO.Views;
using static Priteza.JALRILIO.Profiling.FrameProfiler;
using Rectangle = GalmeRel.Rectangle;

namespace Priteza.JALRILIO.Graphics.Direct3D11.VXGI
{
    /// <summary>What the VXGI debug rendering shows instead of the traced light.</summary>
    public enum EffectDebugMode
    {
        /// <summary>
        /// ToEffectDebugMode also returns this for a missing or unknown mode string.
        /// </summary>
        NoDebugRendering,
        AllocationMap,
        OpacityTexture,
        EmittanceTexture,
        IrradianceTexture,
        VoxelizationOutput,
    }

    public partial class VxgiDrawingEffect
    {
        /// <summary>Native size of the diffuse tracing parameter block.</summary>
        private const ulong DIFFUSE_TRACING_PARAMETERS_SIZE = 216ul;

        /// <summary>Native size of the specular tracing parameter block.</summary>
        private const ulong SPECULAR_TRACING_PARAMETERS_SIZE = 96ul;

        /// <summary>
        /// Takes the GI settings of the scene's VXGI entity; missing settings keep the VXGI
        /// defaults, with both tracings on.
        /// </summary>
        internal unsafe VxgiDrawingEffect(LightingFrameStageResources stageResources, Direct3D11FrameStagesCommonData commonData,
            FrameProfilingSession profilingSession, FrameCancellationToken cancellationToken, int viewportIndex, LightingLevel level,
            VxgiSystem* pVxgiSystem, VxgiResources vxgiResources, VxgiExternalResources vxgiExternalResources, Scene.Scene scene, SceneEntity vxgiEntity)
            : base(stageResources, commonData, profilingSession, cancellationToken, viewportIndex, level)
        {
            m_pVxgiSystem = pVxgiSystem;
            m_refVxgiResources = vxgiResources;
            m_refVxgiExternalResources = vxgiExternalResources;
            m_scene = scene;
            // The viewport rectangle and camera are captured once, at construction, for this
            // viewport.
            m_ViewportRect = commonData.RenderRect[viewportIndex];
            m_f3CamPos = commonData.CameraPosition;
            m_f3CamDir = commonData.CameraDirection;
            // The emittance format is fixed at FLOAT16 and is not read from the parameters.
            m_EmittanceFormat = global::VXGI.EmittanceFormat.Enum.FLOAT16;

            // A null entity gives an empty parameter set, so each lookup below falls back to the
            // default in its call.
            var parameters = vxgiEntity?.Parameters ?? new Parameters.ParametersSet();
            parameters.TryGetParameter(StandardSceneParameters.SCENE_ENTITY_VXGI_DIFFUSETRACINGISENABLED, true, out m_DiffuseTracingIsEnabled);
            parameters.TryGetParameter(StandardSceneParameters.SCENE_ENTITY_VXGI_SPECULARTRACINGISENABLED, true, out m_SpecularTracingIsEnabled);
            parameters.TryGetParameter(StandardSceneParameters.SCENE_ENTITY_VXGI_CLIPMAPRANGE, 0f, out m_fClipmapRange);
            // Max samples must be read before the cone count, because it serves as that count's
            // default. For example, with no cone setting and max samples 5, numCones becomes 5.
            parameters.TryGetParameter(StandardSceneParameters.SCENE_ENTITY_VXGI_MAXSAMPLES, 3, out m_iMaxSamples);
            parameters.TryGetParameter(StandardSceneParameters.SCENE_ENTITY_VXGI_STACKLEVELS, 2, out m_iStackLevels);
            parameters.TryGetParameter(StandardSceneParameters.SCENE_ENTITY_VXGI_DEBUGLEVEL, 0, out m_iDebugLevel);
            parameters.TryGetParameter(StandardSceneParameters.SCENE_ENTITY_VXGI_VIXELIZEDEBUGSCENE, false, out m_bVoxelizeDebugScene);
            parameters.TryGetParameter(StandardSceneParameters.SCENE_ENTITY_VXGI_REFLECTIONDOFDISTANCE, 0f, out m_fReflDOFDistance);
            parameters.TryGetParameter(StandardSceneParameters.SCENE_ENTITY_VXGI_PMLEVEL1REFLECTIONTHRESHOLD, 0f, out m_PMlevel1ReflectionThreshold);
            parameters.TryGetParameter(StandardSceneParameters.SCENE_ENTITY_VXGI_PMLEVEL2REFLECTIONTHRESHOLD, 0f, out m_PMlevel2ReflectionThreshold);
            parameters.TryGetParameter(StandardSceneParameters.SCENE_ENTITY_VXGI_VOXELIZATION_ENTITY_VOLUME_THRESHOLD, 0f, out m_fVoxelizationEntityVolumeThreshold);
            parameters.TryGetParameter(StandardSceneParameters.SCENE_ENTITY_VXGI_DEBUGMODE, StandardSceneParameters.SCENE_ENTITY_VXGI_DEBUGMODE_NODEBUGRENDERING, out string debugMode);
            // The debug mode is stored as a string parameter and mapped to the enum here.
            m_EffectDebugMode = ToEffectDebugMode(debugMode);

            // The blocks are allocated natively with the byte sizes of the native structs. The
            // lookups below write straight into their fields through out.
            m_pDiffuseTracingParameters = (global::VXGI.DiffuseTracingParameters*)global::Module1.@new(DIFFUSE_TRACING_PARAMETERS_SIZE);
            m_pSpecularTracingParameters = (global::VXGI.SpecularTracingParameters*)global::Module1.@new(SPECULAR_TRACING_PARAMETERS_SIZE);
            parameters.TryGetParameter(StandardSceneParameters.SCENE_ENTITY_VXGI_DIFFUSETRACINGINDIRECTLIGHTINGINTENSITY, 1f, out m_pDiffuseTracingParameters->irradianceScale);
            parameters.TryGetParameter(StandardSceneParameters.SCENE_ENTITY_VXGI_DIFFUSETRACINGNUMBEROFCONES, m_iMaxSamples, out m_pDiffuseTracingParameters->numCones);
            parameters.TryGetParameter(StandardSceneParameters.SCENE_ENTITY_VXGI_DIFFUSETRACINGTRACINGSTEP, 1f, out m_pDiffuseTracingParameters->tracingStep);
            parameters.TryGetParameter(StandardSceneParameters.SCENE_ENTITY_VXGI_DIFFUSETRACINGMULTIBOUNCEIRRADIANCESCALE, 0f, out m_pDiffuseTracingParameters->multiBounceScale);
            parameters.TryGetParameter(StandardSceneParameters.SCENE_ENTITY_VXGI_SPECULARTRACINGINDIRECTLIGHTINGINTENSITY, 1f, out m_pSpecularTracingParameters->irradianceScale);
            parameters.TryGetParameter(StandardSceneParameters.SCENE_ENTITY_VXGI_SPECULARTRACINGTRACINGSTEP, 1f, out m_pSpecularTracingParameters->tracingStep);
            // Managed copies mirror the block values that were just read.
            m_fDiffuseScale = m_pDiffuseTracingParameters->irradianceScale;
            m_fSpecularScale = m_pSpecularTracingParameters->irradianceScale;
            m_fMultiBounceScale = m_pDiffuseTracingParameters->multiBounceScale;
            // Multi-bounce is enabled only for a scale above 0. The default of 0 leaves it off;
            // 0.5 turns it on.
            m_bEnableMultiBounce = m_fMultiBounceScale > 0f;
        }

        private static EffectDebugMode ToEffectDebugMode(string value)
        {
            // A null string matches no case and falls through to the default.
            switch (value)
            {
                case StandardSceneParameters.SCENE_ENTITY_VXGI_DEBUGMODE_ALLOCATION_MAP: return EffectDebugMode.AllocationMap;
                case StandardSceneParameters.SCENE_ENTITY_VXGI_DEBUGMODE_OPACITY_TEXTURE: return EffectDebugMode.OpacityTexture;
                case StandardSceneParameters.SCENE_ENTITY_VXGI_DEBUGMODE_EMITTANCE_TEXTURE: return EffectDebugMode.EmittanceTexture;
                case StandardSceneParameters.SCENE_ENTITY_VXGI_DEBUGMODE_IRRADIANCE_TEXTURE: return EffectDebugMode.IrradianceTexture;
                case StandardSceneParameters.SCENE_ENTITY_VXGI_DEBUGMODE_VOXELIZATIONOUTPUT: return EffectDebugMode.VoxelizationOutput;
                default: return EffectDebugMode.NoDebugRendering;
            }
        }

        /// <summary>
        /// Traces the indirect light of one view with its tracer and composes it into the output
        /// target. Returns false, after logging, when VXGI fails, so the caller stops tracing
        /// further views of the pass.
        /// </summary>
        private unsafe bool PerformGI(Viewport viewport, RenderSet renderSet, ShaderResourceView albedoSRV, Texture2D depthTexture, Texture2D normalTexture,
            Rectangle viewportRect, Float3 cameraPosition, Float3 cameraDirection, global::VXGI.IViewTracer* tracer, RenderTargetView outputRTV,
            bool diffuseTracingIsEnabled, bool specularTracingIsEnabled, bool isMainCamera)
        {
            // Without a tracer nothing is traced, and the false result tells the caller to stop.
            if (tracer == null)
            {
                VE2Logger.WriteLine("VXGI @ " + m_level + ": no tracer for the view.");
                return false;
            }

            // The stack arrays live only for this call. The rectangle is ordered X, Y, Width,
            // Height, and the camera vectors are ordered X, Y, Z.
            float* rect = stackalloc float[4];
            rect[0] = viewportRect.X;
            rect[1] = viewportRect.Y;
            rect[2] = viewportRect.Width;
            rect[3] = viewportRect.Height;
            float* position = stackalloc float[3];
            position[0] = cameraPosition.X;
            position[1] = cameraPosition.Y;
            position[2] = cameraPosition.Z;
            float* direction = stackalloc float[3];
            direction[0] = cameraDirection.X;
            direction[1] = cameraDirection.Y;
            direction[2] = cameraDirection.Z;

            global::ID3D11ShaderResourceView* indirectDiffuse;
            global::ID3D11ShaderResourceView* indirectSpecular;
            // A tracing whose flag is off receives a null parameter block.
            var status = global::Module1.VxgiSystem_TraceView(m_pVxgiSystem, tracer, depthTexture.NativePointer, normalTexture.NativePointer, rect, position, direction,
                diffuseTracingIsEnabled ? m_pDiffuseTracingParameters : null, specularTracingIsEnabled ? m_pSpecularTracingParameters : null,
                &indirectDiffuse, &indirectSpecular);
            // The call is reported before the status check, so failed traces are counted too.
            m_profilingSession.ReportVxgiComputeGICall();
            if (status != global::VXGI.Status.Enum.OK)
            {
                VE2Logger.WriteLine("VXGI @ " + m_level + " failed to trace: " + status);
                return false;
            }

            // Only the main camera's results are copied to the diagnostics buffers.
            if (isMainCamera)
                CopyToDiagnosticsBuffers(diffuseTracingIsEnabled, specularTracingIsEnabled, indirectDiffuse, indirectSpecular);

            // A null native output gives a null view, which the compose step receives together
            // with the enable flags.
            var diffuseSRV = indirectDiffuse != null ? new ShaderResourceView((IntPtr)indirectDiffuse) : null;
            var specularSRV = indirectSpecular != null ? new ShaderResourceView((IntPtr)indirectSpecular) : null;
            // The stencil reference comes from the first portal of the render set, or 0 when there
            // are none.
            int stencilRef = renderSet.Portals.Length > 0 ? (int)renderSet.Portals[0].Reference : 0;
            ComposeIndirectDiffuseAndSpecularMaps(viewport, diffuseSRV, specularSRV, albedoSRV, outputRTV, diffuseTracingIsEnabled, specularTracingIsEnabled, stencilRef);
            return true;
        }
    }
}
