/*
 * Runs the deferred lighting compute pass for one viewport at one lighting level. It reads the
 * four G-buffer targets, the lights, materials and IES buffers, the shadow maps and the GI map,
 * and writes into the HDR render chain target through a UAV. PerformDrawing builds a
 * ShaderFeatures mask that selects the shader variant, binds everything at the slots the shader
 * expects, dispatches one group per 16 by 16 tile, and then clears the compute bindings.
 */
using SharpDX;
using SharpDX.Direct3D11;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting.Shadows;
using Priteza.JALRILIO.Profiling;
using static Priteza.JALRILIO.Profiling.FrameProfiler;
using Priteza.JALRILIO.Scene;
using Priteza.JALRILIO.Views;
using GalmeRel;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting
{
	public class DeferredLightingEffect : LightingDrawingEffect
	{
	    /// <summary>
	    /// Tile edge in pixels. The dispatch divides the viewport by this value, so it has to match
	    /// the thread-group size of the deferred compute shader.
	    /// </summary>
	    public const int COMPUTE_SHADER_TILE_GROUP_DIM = 16;
	    public const int COMPUTE_SHADER_TILE_GROUP_SIZE= (COMPUTE_SHADER_TILE_GROUP_DIM * COMPUTE_SHADER_TILE_GROUP_DIM);

		private readonly RenderSet m_renderSet;

		public DeferredLightingEffect(LightingFrameStageResources stageResources, Direct3D11FrameStagesCommonData commonData, FrameProfilingSession profilingSession, FrameCancellationToken cancellationToken, int viewportIndex, LightingLevel level) : base(stageResources, commonData, profilingSession, cancellationToken, viewportIndex, level)
		{
			// Fetched once for this level, and used only when reflection data is output.
			m_renderSet  = GetCorrespondingRenderSet(m_level, m_viewportIndex, false);
		}


		protected override string ProfileText => $"Deferred @{m_level}";

		protected override void PerformDrawing()
        {
            // This is true for every level except Camera. Those levels get Instancing and, when
            // matte reflection is available, reflection output.
            var isCameraRenderLevel = m_level != LightingLevel.Camera;
            var outputReflectionData = isCameraRenderLevel && m_commonData.IsMatteReflectionAvailable;

            var viewPosition = Util.GetViewPositionFromViewMatrix(m_commonData.CameraRenderSet[m_viewportIndex].ViewMatrices[0]);
            
            var dc = m_stageResources.DeviceContext;
            var viewport = GetScreenBufferViewport();
            var gBuffer0SRV = m_commonData.GBufferExternalResources.GetBuffer0(m_viewportIndex).GetSRV();
            var gBuffer1SRV = m_commonData.GBufferExternalResources.GetBuffer1(m_viewportIndex).GetSRV();
            var gBuffer2SRV = m_commonData.GBufferExternalResources.GetBuffer2(m_viewportIndex).GetSRV();
            var gBuffer3SRV = m_commonData.GBufferExternalResources.GetBuffer3(m_viewportIndex).GetSRV();
            var shadowMap = (ShaderResourceView)null;
            if (m_commonData.AreShadowEnabled)
            {
                // The technique flag picks the HQ or LQ shadow data buffer. With shadows off, SRV
                // slot 1 stays null.
                shadowMap = m_commonData.IsShadowTechniqueHQ ? m_commonData.ShadowMapsExternalResources.HqDataBuffer.SRV : m_commonData.ShadowMapsExternalResources.LqDataBuffer.SRV;
            }


            var targetRtv = m_commonData.HdrRenderChainExternalResources.GetRenderChain(m_viewportIndex).GetTargetUAV();
            var outputReflUav = (ShaderResourceView)null;

            var shaderFlags = ShaderFeatures.None;

            if (isCameraRenderLevel)
            {
                shaderFlags |= ShaderFeatures.Instancing;

                if (outputReflectionData)
                {
                    shaderFlags |= ShaderFeatures.OutputReflDofDist;

                    // The clip-plane instance buffer is filled from this level's render set before
                    // its SRV goes into slot 11.
                    m_stageResources.SetupClipPlanesInstBuffer(m_renderSet);
                    outputReflUav = m_stageResources.ClipPlaneInstBuffer.SRV;
                }

            }

            if (m_commonData.AreShadowEnabled)
            {

                // Hard and PCF add one flag each, and PCSS picks its flag by Poisson quality. A
                // quality other than the four tested, or any other technique, adds no shadow flag.
                switch (m_commonData.ShadowTechnique)
                {
					case ShadowTechniqueType.Hard:
						shaderFlags |= ShaderFeatures.ShadowsHard;
                        break;
					case ShadowTechniqueType.PCF:
						shaderFlags |= ShaderFeatures.ShadowsLQ;
                        break;
					case ShadowTechniqueType.PCSS:
						if (m_commonData.ShadowPoissonQuality == ShadowPoissonQuality.Low)
                        {
                            shaderFlags |= ShaderFeatures.ShadowsLQ;
                        }
                        else if (m_commonData.ShadowPoissonQuality == ShadowPoissonQuality.Average)
                        {
                            shaderFlags |= ShaderFeatures.ShadowsMQ;
                        }
                        else if (m_commonData.ShadowPoissonQuality == ShadowPoissonQuality.High)
                        {
                            shaderFlags |= ShaderFeatures.ShadowsHQ;
                        }
                        else if (m_commonData.ShadowPoissonQuality == ShadowPoissonQuality.Ultra)
                        {
                            shaderFlags |= ShaderFeatures.ShadowsUltraHQ;
                        }

                        break;
                }
            }

            if (m_commonData.IesInScene)
            {
                shaderFlags |= ShaderFeatures.IES;
            }


            // Per-stage constants and the lights and materials buffers must be ready before they
            // are bound below.
            SetupPerStageConstantsOnce();
            SetupLightsAndMatrialsBuffersOnce();


            m_stageResources.SetupPerComputeConstants(viewport, viewPosition);
            dc.ComputeShader.SetConstantBuffers(0, new[]
            {
                m_stageResources.PerStageConstants,
                m_stageResources.PerComputeConstants,
                null,
                m_stageResources.UE4LightingConstants,
                m_stageResources.ShadowPerStageConstants
            });
            // Samplers start at slot 4: comparison, point and PCF go into slots 4, 5 and 6.
            dc.ComputeShader.SetSamplers(4, new[]
           {
                m_stageResources.ComparisonSamplerState,
                m_stageResources.PointSamplerState,
                m_stageResources.PCFSamplerState
            });
            // This order fixes SRV slots 0 to 11, so inserting or moving an entry shifts every
            // later slot.
            dc.ComputeShader.SetShaderResources(0, new[]
            {
                m_stageResources.LightsBuffer.SRV,
                shadowMap,
                m_commonData.ShadowMapsExternalResources?.ShadowMapsBuffer.GetSRV(),
                m_stageResources.IesAnglesCosBuffer.SRV,
                m_stageResources.IesCandelasBuffer.SRV,
                m_stageResources.MaterialsBuffer.SRV,
                gBuffer0SRV,
                gBuffer1SRV,
                gBuffer2SRV,
                gBuffer3SRV,
                m_commonData.GiMapSRV,
                outputReflUav
            });
            dc.ComputeShader.SetUnorderedAccessView(0, targetRtv);
            dc.ComputeShader.Set(m_stageResources.DeferredCS(shaderFlags));
            // Ceiling division gives partial edge tiles a group: 1920 by 1080 yields (1920+15)/16
            // = 120 by (1080+15)/16 = 68 groups.
            uint groupsX = ((uint)viewport.Width + COMPUTE_SHADER_TILE_GROUP_DIM - 1) / COMPUTE_SHADER_TILE_GROUP_DIM;
            uint groupsY = ((uint)viewport.Height + COMPUTE_SHADER_TILE_GROUP_DIM - 1) / COMPUTE_SHADER_TILE_GROUP_DIM;
            dc.DispatchAndReportToProfiler((int)groupsX, (int)groupsY, 1, m_profilingSession);

            dc.Cleanup(m_stageResources, CleanupTargets.Cs);
        }
    }
}
