/*
 * Renders the opaque scene of one viewport into the G-buffer targets, the depth buffer, the HDR
 * scene and an optional velocity target, at one lighting level. The constructor fixes the level,
 * viewport and render set. PerformDrawing clears the targets, binds shared shader inputs and a
 * level-specific rasterizer and depth-stencil state, then walks the opaque buckets, binding
 * shaders once per bucket and drawing each visible entity. The camera level draws an entity once;
 * the two plane-reflection levels draw it once per portal. At the camera level, depth and G-buffer
 * textures are then copied into any diagnostics buffers that were assigned.
 */
using SharpDX;
using SharpDX.Direct3D;
using SharpDX.Direct3D11;
using GalmeRel;
using Priteza.JALRILIO.Core;
using Priteza.JALRILIO.Profiling;
using Priteza.JALRILIO.Views;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting
{
    public class GBufferDrawingEffect : LightingDrawingEffect
    {
        /// <summary>
        /// Looked up once in the constructor for this level and viewport and reused by every
        /// PerformDrawing call.
        /// </summary>
        private readonly RenderSet m_renderSet;

        /// <summary>
        /// Optional copy destinations assigned after construction; a null field means no copy, and
        /// copies happen only at the camera level once drawing is done.
        /// </summary>
        public RenderTexture2D ZBufferDiagnosticsBuffer;
        public RenderTexture2D GBuffer1DiagnosticsBuffer;
        public RenderTexture2D GBuffer2DiagnosticsBuffer;
        public RenderTexture2D GBuffer3DiagnosticsBuffer;

        /// <summary>
        /// When true, every bucket's features get the Velocity flag, which also makes the
        /// reflection path compute a previous view-projection matrix.
        /// </summary>
        private readonly bool m_isVelocityBufferEnabled;

        public GBufferDrawingEffect(LightingFrameStageResources stageResources,
                                    Direct3D11FrameStagesCommonData commonData,
                                    FrameProfiler.FrameProfilingSession profilingSession,
                                    FrameCancellationToken cancellationToken,
                                    int viewportIndex,
                                    LightingLevel level,
                                    bool mIsVelocityBufferEnabled)
            : base(stageResources,
                   commonData,
                   profilingSession,
                   cancellationToken,
                   viewportIndex,
                   level)
        {
            m_isVelocityBufferEnabled = mIsVelocityBufferEnabled;
            m_renderSet = GetCorrespondingRenderSet(m_level, m_viewportIndex, false);
        }

        protected override string ProfileText => "G-Buffer @" + m_level;

        protected override void PerformDrawing()
        {
            DeviceContext d3dContext = m_stageResources.DeviceContext;

            Viewport screenBufferViewport = GetScreenBufferViewport();

            RenderTargetView gbuffer0RTV = m_commonData.GBufferExternalResources.GetBuffer0(m_viewportIndex).GetRTV();
            RenderTargetView gbuffer1RTV = m_commonData.GBufferExternalResources.GetBuffer1(m_viewportIndex).GetRTV();
            RenderTargetView gbuffer2RTV = m_commonData.GBufferExternalResources.GetBuffer2(m_viewportIndex).GetRTV();
            RenderTargetView gbuffer3RTV = m_commonData.GBufferExternalResources.GetBuffer3(m_viewportIndex).GetRTV();
            DepthStencilView msDSV = m_commonData.DepthBufferExternalResources.GetBuffer(m_viewportIndex).GetDSV();
            RenderTargetView hdrSceneRTV = m_commonData.HdrRenderChainExternalResources.GetRenderChain(m_viewportIndex).GetSourceRTV();
            // The null-conditional yields a null view when the frame has no velocity resources;
            // that null is then left unbound in the output merger and is not cleared.
            RenderTargetView velocityBufferRTV = m_commonData.VelocityExternalResources?.GetVelocityTarget(m_viewportIndex).GetRTV();

            InitialRenderTargetsClear();

            d3dContext.ClearRenderTargetView(gbuffer0RTV, new Color4(0));
            d3dContext.ClearRenderTargetView(gbuffer1RTV, new Color4(0));
            d3dContext.ClearRenderTargetView(gbuffer2RTV, new Color4(0));
            // The fourth G-buffer is cleared to a different value from the other three, so code
            // that reads it treats an undrawn pixel differently.
            d3dContext.ClearRenderTargetView(gbuffer3RTV, new Color4(255));
            if (velocityBufferRTV != null) {
                d3dContext.ClearRenderTargetView(velocityBufferRTV, new Color4(0f));
            }

            d3dContext.InputAssembler.InputLayout = m_stageResources.MeshVertexLayout;
            d3dContext.VertexShader.SetConstantBuffer(0, m_stageResources.PerStageConstants);
            d3dContext.VertexShader.SetShaderResources(0, m_stageResources.MatrixInstBuffer.SRV, m_stageResources.CamPosInstBuffer.SRV, m_stageResources.ClipPlaneInstBuffer.SRV);

            d3dContext.HullShader.SetConstantBuffer(0, m_stageResources.PerStageConstants);

            d3dContext.DomainShader.SetConstantBuffer(0, m_stageResources.PerStageConstants);
            d3dContext.DomainShader.SetShaderResources(0, m_stageResources.MatrixInstBuffer.SRV);
            // Slots 0 and 1 stay empty, which puts the anisotropic sampler in slot 2, the same
            // slot it has in the pixel shader binding below.
            d3dContext.DomainShader.SetSamplers(0, null, null, m_stageResources.AnisotropicWrapSampler);

            d3dContext.GeometryShader.SetShaderResources(0, m_stageResources.RTIndexBuffer.SRV);

            d3dContext.Rasterizer.SetViewport(screenBufferViewport);

            // Constant buffer slot 1 is left empty, so the second per-draw buffer sits in slot 2.
            d3dContext.PixelShader.SetConstantBuffers(0, m_stageResources.PerStageConstants, null, m_stageResources.PerDrawConstants2);
            d3dContext.PixelShader.SetSamplers(0, m_stageResources.PointWrapSampler, m_stageResources.LinearWrapSampler, m_stageResources.AnisotropicWrapSampler);

            // Depth plus up to six colour targets are bound in a fixed order, and the G-buffer
            // pixel shaders write them in that order.
            d3dContext.OutputMerger.SetTargets(msDSV, gbuffer0RTV, gbuffer1RTV, gbuffer2RTV, gbuffer3RTV, hdrSceneRTV, velocityBufferRTV);
            d3dContext.OutputMerger.BlendFactor = new Color4(0);
            d3dContext.OutputMerger.BlendSampleMask = int.MaxValue;

            ShaderFeatures additionalFeatures;

            // Level 1 culls counter-clockwise and level 2 clockwise again, matching one versus two
            // mirrorings of the winding. Both reflection levels add a stencil test and clip-plane
            // testing. Any other level throws before anything is drawn.
            switch (m_level)
            {
                case LightingLevel.Camera:
                    d3dContext.Rasterizer.State = m_stageResources.CwRasterizerState;
                    d3dContext.OutputMerger.DepthStencilState = m_stageResources.DepthLessEqualState;
                    additionalFeatures = ShaderFeatures.None;
                    break;

                case LightingLevel.PlaneReflectionLevel1:
                    d3dContext.Rasterizer.State = m_stageResources.CcwRasterizerState;
                    d3dContext.OutputMerger.DepthStencilState = m_stageResources.DepthLessEqualStencilPlanarReflBitsEqualState;
                    additionalFeatures = ShaderFeatures.ClipPlaneTest;
                    break;

                case LightingLevel.PlaneReflectionLevel2:
                    d3dContext.Rasterizer.State = m_stageResources.CwRasterizerState;
                    d3dContext.OutputMerger.DepthStencilState = m_stageResources.DepthLessEqualStencilPlanarReflBitsEqualState;
                    additionalFeatures = ShaderFeatures.ClipPlaneTest;
                    break;

                default:
                    throw new System.InvalidOperationException("Unexpected lighting level.");
            }

            if (m_isVelocityBufferEnabled)
            {
                additionalFeatures |= ShaderFeatures.Velocity;
            }

            // Runs once before the bucket loop, so it affects every draw in this pass.
            SetPerDrawConstantsToShaiders();

            RenderSet renderSet = m_renderSet;

            // Buckets are keyed by shader features, so the pipeline shaders, topology and blend
            // state change only between buckets and not per entity.
            foreach (var opaqueBucket in renderSet.Opaque) // for every shader group
            {
                // A cancel between buckets stops drawing, but the cleanup and diagnostics copies
                // below still run.
                if (m_cancellationToken.IsCancellationRequested)
                {
                    break;
                }

                // The bucket key is combined with the level and velocity flags; a NormalMap bucket
                // at PlaneReflectionLevel1 with velocity becomes NormalMap | ClipPlaneTest |
                // Velocity.
                ShaderFeatures features = opaqueBucket.Key | additionalFeatures;

                d3dContext.VertexShader.Set(m_stageResources.GetGeometryVS(features));

                HullShader hs = m_stageResources.GetGeometryHS(features);

                d3dContext.HullShader.Set(hs);
                d3dContext.DomainShader.Set(m_stageResources.GetGeometryDS(features));
                d3dContext.GeometryShader.Set(m_stageResources.GetGeometryGS(features));

                d3dContext.PixelShader.Set(m_stageResources.GetGBufferPS(features));

                // A hull shader means tessellation, which needs 3-point patches; without one the
                // mesh is drawn as plain triangles.
                d3dContext.InputAssembler.PrimitiveTopology = hs == null ? PrimitiveTopology.TriangleList : PrimitiveTopology.PatchListWith3ControlPoints;

                // A special blend state is chosen only when all three flags are present, so
                // NormalMap | PlaneReflection without CubeReflectionMap keeps the default blend
                // state.
                d3dContext.OutputMerger.BlendState = IsNormalDeviationPmCmMode(features) ? m_stageResources.SaveReflDOFAlphaInPrevLevelSlotBlendState: m_stageResources.BlendState;

                foreach (var entity in opaqueBucket.Value) // for every mesh within shader group
                {
                    switch (m_level)
                    {
                        case LightingLevel.Camera:
                        {
                            // A cancel here skips every remaining entity of the bucket, and the
                            // next bucket check then breaks out.
                            if (m_cancellationToken.IsCancellationRequested)
                            {
                                continue;
                            }

                            // An entity whose Index is outside the flag array is drawn without a
                            // visibility check.
                            if (m_renderSet.VisibilityFlags.Length > entity.Index)
                            {
                                if (!m_renderSet.VisibilityFlags[entity.Index])
                                {
                                    continue;
                                }
                            }

                            // Wireframe takes priority over double-sided. The state is set only
                            // when it differs from the current one, and it stays in place for the
                            // next entity.
                            if (entity.WireFrame)
                            {
                                if (d3dContext.Rasterizer.State != m_stageResources.WireFrameRasterizerState)
                                    d3dContext.Rasterizer.State = m_stageResources.WireFrameRasterizerState;
                            }
                            else if (entity.MaterialDoublesided)
                            {
                                if (d3dContext.Rasterizer.State != m_stageResources.CullNoneRasterizerState)
                                    d3dContext.Rasterizer.State = m_stageResources.CullNoneRasterizerState;
                            }
                            else if (d3dContext.Rasterizer.State != m_stageResources.CwRasterizerState)
                            {
                                d3dContext.Rasterizer.State = m_stageResources.CwRasterizerState;
                            }

                            SetupGeometryDataForEntity(renderSet, entity, features, screenBufferViewport, true);

                            SetupFragmentDataForEntity(entity, features);

                            // Portal index 0 is passed because the camera level has no portals.
                            m_stageResources.SetupPerDrawConstants2(entity.GetMaterialShaderStruct(), 0u);

                            RenderEntity(entity); // draw it
                            break;
                        }
                        case LightingLevel.PlaneReflectionLevel1:
                        case LightingLevel.PlaneReflectionLevel2:
                        {
                            // Geometry and fragment data are set once per entity and shared by all
                            // of its portal draws.
                            SetupGeometryDataForEntity(renderSet, entity, features, screenBufferViewport, true);

                            SetupFragmentDataForEntity(entity, features);

                            for (int portalIndex = 0; portalIndex < renderSet.Portals.Length; ++portalIndex)
                            {
                                // Cancelling stops the remaining portals of this entity; the
                                // entity loop still runs, and each later entity starts its portal
                                // loop, sees the cancel and breaks again.
                                if (m_cancellationToken.IsCancellationRequested)
                                {
                                    break;
                                }

                                // Visibility flags are laid out per portal, one row of
                                // VisibilityFlagsPitch entries per portal. With a pitch of 100,
                                // entity 7 in portal 2 is at flag 207. As in the camera path, an
                                // entity whose Index is beyond the pitch is drawn.
                                if (m_renderSet.VisibilityFlagsPitch <= entity.Index || m_renderSet.VisibilityFlags[m_renderSet.VisibilityFlagsPitch * portalIndex + entity.Index]) // if visible
                                {
                                    // Paired with the planar-reflection stencil-equal state, this
                                    // portal's reference restricts writes to pixels tagged for
                                    // this portal.
                                    d3dContext.OutputMerger.DepthStencilReference = (int)renderSet.ExtraReferences[portalIndex];

                                    m_stageResources.SetupPerDrawConstants2(entity.GetMaterialShaderStruct(), (uint)portalIndex);

                                    Float4x4 viewMatrix = renderSet.ViewMatrices[portalIndex];
                                    Float4x4 viewProjMatrix = renderSet.ViewProjMatrices[portalIndex];
                                    // The previous view-projection matrix is needed only for
                                    // velocity output; identity is passed otherwise.
                                    var prevViewProjMatrix = (features & ShaderFeatures.Velocity) != 0 ? GetPrevViewProjMatrix(entity, m_level) : Float4x4.Identity;
                                    GalmeRel.Plane clipPlane = renderSet.ClipPlanes[portalIndex];
                                    // Per-portal matrices and the clip plane overwrite the
                                    // per-draw constants for each portal, and the jitter offset
                                    // comes from this viewport.
                                    m_stageResources.SetupPerDrawConstants(entity, viewMatrix, viewProjMatrix, prevViewProjMatrix, clipPlane,
                                                                           screenBufferViewport,
                                                                           m_commonData.JitterOffset[m_viewportIndex]);
                                    RenderEntity(entity); // draw it
                                }
                            }

                            break;
                        }
                        default:
                            // Other levels were already rejected by the level switch above.
                            continue;
                    }
                }
            }

            // Resets the pipeline stages, targets, topology and blend state bound during this
            // pass, so the next effect starts without them.
            D3D11Tools.Cleanup(d3dContext, m_stageResources,
                                CleanupTargets.VsHsDsGsPsTargetsTopologyBlend);

            // If we asked, setup copy operations for our diagnostics buffer
            if (m_level == LightingLevel.Camera)
            {
                if (ZBufferDiagnosticsBuffer != null)
                {
                    // CopyResource needs a destination that matches the source in size and format,
                    // so each diagnostics buffer must be created to match its source texture.
                    d3dContext.CopyResource(m_commonData.DepthBufferExternalResources.GetBuffer(m_viewportIndex).Texture, ZBufferDiagnosticsBuffer.Texture);
                }

                if (GBuffer1DiagnosticsBuffer != null)
                {
                    d3dContext.CopyResource(m_commonData.GBufferExternalResources.GetBuffer0(m_viewportIndex).Texture, GBuffer1DiagnosticsBuffer.Texture);
                }

                if (GBuffer2DiagnosticsBuffer != null)
                {
                    d3dContext.CopyResource(m_commonData.GBufferExternalResources.GetBuffer1(m_viewportIndex).Texture, GBuffer2DiagnosticsBuffer.Texture);
                }

                if (GBuffer3DiagnosticsBuffer != null)
                {
                    d3dContext.CopyResource(m_commonData.GBufferExternalResources.GetBuffer2(m_viewportIndex).Texture, GBuffer3DiagnosticsBuffer.Texture);
                }
            }
        }

        /// <summary>
        /// True only when all three flags are present; any one missing gives false.
        /// </summary>
        static bool IsNormalDeviationPmCmMode(ShaderFeatures features)
        {
            return (features & (ShaderFeatures.NormalMap | ShaderFeatures.PlaneReflection | ShaderFeatures.CubeReflectionMap)) == (ShaderFeatures.NormalMap | ShaderFeatures.PlaneReflection | ShaderFeatures.CubeReflectionMap);
        }
    }
}
