/*
 * Renders a depth-only shadow map for each shadow-casting opaque entity in a render set, then can
 * copy the result into a diagnostics texture. The constructor fixes the base effect to viewport
 * index 0 and the GenerateShadowMaps lighting level. PerformDrawing first clears the shadow map
 * depth to 1.0 and builds a square viewport from the texture width. It then binds the per-stage
 * constants, the instance buffers and the sampler for the vertex, hull, domain and geometry
 * stages, with no pixel shader. For each group of shader features it selects the matching shaders
 * and topology and draws every entity that casts shadows.
 */
using SharpDX;
using SharpDX.Direct3D;
using SharpDX.Direct3D11;
using Priteza.JALRILIO.Core;
using static Priteza.JALRILIO.Profiling.FrameProfiler;
using Priteza.JALRILIO.Views;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting.Shadows
{
    public class ShadowMapsGenerator : LightingDrawingEffect
    {
        /// <summary>
        /// Only the Opaque groups of this set are drawn. Each group is keyed by the entity's
        /// ShaderFeatures and holds the entities that share those features.
        /// </summary>
        readonly RenderSet m_renderSet;

        /// <summary>
        /// The producer sets this after construction when a diagnostics buffer is requested. When
        /// it is non-null, the finished shadow map is copied into it at the end of PerformDrawing.
        /// </summary>
        public RenderTexture2D ShadowMap0DiagnosticsBuffer;

        protected override string ProfileText
        {
            get { return "Render SM"; }
        }

        public ShadowMapsGenerator(LightingFrameStageResources stageResources,
                                Direct3D11FrameStagesCommonData commonData,
                                FrameProfilingSession profilingSession,
                                FrameCancellationToken cancellationToken,
                                RenderSet renderSet) :
            base(stageResources,
                 commonData,
                 profilingSession,
                 cancellationToken,
                 0, //always shadow map 0
                 LightingLevel.GenerateShadowMaps)
        {
            m_renderSet = renderSet;
        }


        protected override void PerformDrawing()
        {
            var deviceContext = m_stageResources.DeviceContext;
            // The whole shadow map is cleared to depth 1.0, the far value. Under the
            // DepthLessEqual state bound below, the first fragment drawn at any texel then always
            // passes the depth test.
            var shadowMapDSV = m_commonData.ShadowMapsExternalResources.ShadowMapsBuffer.GetDSV();
            deviceContext.ClearDepthStencilView(
                  shadowMapDSV,
                  DepthStencilClearFlags.Depth, 1.0f, 0);
            // The width is used for both sides of the viewport. A 2048-wide shadow map therefore
            // gets a 2048 x 2048 viewport, whatever the texture's height is.
            var shadowMapSize = m_commonData
                .ShadowMapsExternalResources.ShadowMapsBuffer.Texture
                .Description.Width;

            var viewport = new Viewport(0, 0,
                shadowMapSize, shadowMapSize);

            // These features are ORed into every group's key below. Shadow rendering therefore
            // always selects the instanced shader variants that carry these outputs, on top of
            // whatever the entity group already needs.
            const ShaderFeatures shadowMapShaderFeatures =
                ShaderFeatures.Instancing |
                ShaderFeatures.SpecRT |
                ShaderFeatures.OutputReflDofDist |
                ShaderFeatures.CamPos;

            SetupLightsAndMatrialsBuffersOnce();

            deviceContext.InputAssembler.InputLayout = m_stageResources.MeshVertexLayout;
            deviceContext.VertexShader.SetConstantBuffer(0,
                                                        m_stageResources.PerStageConstants);

            // The matrix, camera-position and clip-plane instance buffers go to vertex shader
            // slots 0, 1 and 2. The domain shader only receives the matrix buffer, in its slot 0.
            deviceContext.VertexShader.SetShaderResources(0,
                                                        m_stageResources.MatrixInstBuffer.SRV,
                                                        m_stageResources.CamPosInstBuffer.SRV,
                                                        m_stageResources.ClipPlaneInstBuffer.SRV);
            deviceContext.HullShader.SetConstantBuffer(0,
                                                    m_stageResources.PerStageConstants);

            deviceContext.DomainShader.SetConstantBuffer(0,
                                                    m_stageResources.PerStageConstants);
            deviceContext.DomainShader.SetShaderResource(0, m_stageResources.MatrixInstBuffer.SRV);

            // The anisotropic wrap sampler lands in domain shader slot 2. Slots 0 and 1 are
            // explicitly left unbound.
            deviceContext.DomainShader.SetSamplers(0,
                                            null,
                                            null,
                                            m_stageResources.AnisotropicWrapSampler);

            deviceContext.GeometryShader.SetShaderResources(0, m_stageResources.RTIndexBuffer.SRV);


            deviceContext.Rasterizer.State = m_stageResources.ShadowMapRasterizerState;
            deviceContext.Rasterizer.SetViewport(viewport);

            // With no pixel shader and only a depth-stencil view as the target, rasterization
            // writes depth alone into the shadow map.
            deviceContext.PixelShader.Set(null);
            deviceContext.OutputMerger.SetTargets(shadowMapDSV);
            deviceContext.OutputMerger.DepthStencilState = m_stageResources.DepthLessEqualState;
            deviceContext.OutputMerger.BlendState = m_stageResources.BlendState;
            deviceContext.OutputMerger.BlendFactor = new Color4(0);
            deviceContext.OutputMerger.BlendSampleMask = int.MaxValue;
            
            // Per-draw constants are set once, before the loop, so they are shared by every entity
            // drawn in this pass.
            SetPerDrawConstantsToShaiders();
            foreach (var instancedObjects in m_renderSet.Opaque)
            {
                var shaderFeatures = instancedObjects.Key | shadowMapShaderFeatures;

                deviceContext.VertexShader.Set(m_stageResources.GetGeometryVS(shaderFeatures));

                var hs = m_stageResources.GetGeometryHS(shaderFeatures);
                deviceContext.HullShader.Set(hs);
                deviceContext.DomainShader.Set(m_stageResources.GetGeometryDS(shaderFeatures));
                deviceContext.GeometryShader.Set(m_stageResources.GetGeometryGS(shaderFeatures));
                // A hull shader exists only for tessellated variants, and those need
                // 3-control-point patches. Every other variant draws plain triangle lists.
                deviceContext.InputAssembler.PrimitiveTopology =
                    hs == null
                        ? PrimitiveTopology.TriangleList
                        : PrimitiveTopology.PatchListWith3ControlPoints;

                var instancedEntities = instancedObjects.Value;
                foreach (var de in instancedEntities)
                {
                    // Entities that do not cast shadows are skipped, even though they stay in the
                    // opaque set.
                    if (de.IsCastShadows)
                    {
                        var originalIndices = SetupGeometryDataForEntity(m_renderSet, de,
                                                                       shaderFeatures,
                                                                       viewport, false);

                        // SetupGeometryDataForEntity returns the indices for this entity. The
                        // number of indices becomes the instance count, and an empty result draws
                        // nothing.
                        if (originalIndices.Length >= 1)
                        {
                            RenderEntityInstanced(de, originalIndices.Length, 0);

                        }
                    }
                }
            }

            // Shader stages, targets, topology and blend state are unbound first. This leaves the
            // shadow map free for the copy below and for later stages.
            D3D11Tools.Cleanup(deviceContext, m_stageResources,
                                  CleanupTargets.VsHsDsGsPsTargetsTopologyBlend);

            if (ShadowMap0DiagnosticsBuffer != null)
            {
                // With a null source region the entire subresource 0 of the shadow map is copied
                // to position (0,0,0) of the diagnostics texture. The diagnostics texture must be
                // able to hold that subresource.
                deviceContext.CopySubresourceRegion(m_commonData.
                      ShadowMapsExternalResources.ShadowMapsBuffer.Texture, 0,
                      null, ShadowMap0DiagnosticsBuffer.Texture, 0, 0, 0, 0);
            }
        }
    }
}
