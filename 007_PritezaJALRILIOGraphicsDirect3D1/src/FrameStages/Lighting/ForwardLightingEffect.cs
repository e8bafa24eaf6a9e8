/*
 * Draws scene entities with forward shading for one lighting level and one viewport.
 * PerformDrawing first picks, per level, the rasterizer and depth-stencil states, the render and
 * depth targets, the viewport size and the extra shader features. Cube-map levels clear and fill
 * the cube reflection maps. The camera level writes to the back buffer or to an LDR or HDR chain
 * and adds shadow features. The plane-reflection levels draw once per portal through a stencil
 * test. Next it flattens the opaque entities, returns early when there is nothing to draw, and
 * binds the shared buffers, views and samplers. Last, it walks the opaque group and then the
 * semitransparent group, checking the cancellation token between groups and between entities.
 */
using System;
using System.Collections.Generic;
using SharpDX.Direct3D;
using SharpDX.Direct3D11;
using System.Linq;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting.Shadows;
using Priteza.JALRILIO.Graphics.Direct3D11.ExternalResources;
using Priteza.JALRILIO.Tools;
using Priteza.JALRILIO.Views;
using GalmeRel;
using Viewport = SharpDX.Viewport;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting
{
    public class ForwardLightingEffect : LightingDrawingEffect
    {
        /// <summary>
        /// When set, cube-map levels add the OutputNormal feature and bind the cube normal maps as
        /// a second render target.
        /// </summary>
        readonly bool m_outputCmNormalMap;
        readonly RenderSet m_renderSet;
        /// <summary>
        /// Controls which entities the draw loop keeps, based on whether an entity's key carries
        /// the PlaneReflection flag.
        /// </summary>
        RenderObjectTypes m_renderObjectType;

        public ForwardLightingEffect(LightingFrameStageResources stageResources, Direct3D11FrameStagesCommonData commonData,
            Profiling.FrameProfiler.FrameProfilingSession profilingSession, FrameCancellationToken cancellationToken,
            int viewportIndex, LightingLevel level, bool isSimultaneousViewportsPass, bool outputCmNormalMap, RenderObjectTypes renderObjectType)
            : base(stageResources, commonData, profilingSession, cancellationToken, viewportIndex, level)
        {
            m_outputCmNormalMap = outputCmNormalMap;
            m_renderObjectType = renderObjectType;

            // The set depends on the level, the viewport and whether a parallel viewports pass
            // covers all viewports at once.
            m_renderSet = GetCorrespondingRenderSet(m_level, m_viewportIndex, isSimultaneousViewportsPass);
        }

        protected override string ProfileText { get { return "Forward @" + m_level; } }

        protected override void PerformDrawing()
        {
            var dc = m_stageResources.DeviceContext;

            // Starts as the screen viewport. The two cube-map levels overwrite its width and
            // height with the cube texture size.
            var viewport = GetScreenBufferViewport();
            RasterizerState rasterizerState;
            DepthStencilState depthStencilState;
            RenderTargetView renderTarget;
            RenderTargetView normalBuffer = null;
            DepthStencilView depthBuffer;
            bool drawOpaqueEntites;
            bool drawTransparentEntites;
            ShaderFeatures additionFeatures;

            switch (m_level)
            {
                case LightingLevel.GenerateLqCubeMaps:
                    {
                        rasterizerState = m_stageResources.CwRasterizerState;
                        depthStencilState = m_stageResources.DepthLessEqualState;

                        renderTarget = m_commonData.CubeReflectionMapsExternalResources.LqColorMaps.GetRTV();
                        m_commonData.CubeReflectionMapsExternalResources.InvalidateMipsOfLqColorMaps();
                        depthBuffer = m_commonData.CubeReflectionMapsExternalResources.LqDepthMaps.GetDSV();
                        {
                            {
                                // The clear color is scaled by a quarter of the technique's
                                // luminance multiplier. For example, a multiplier of 2 scales the
                                // clear color by 0.5.
                                float luminanceMult = LightingFrameStage.GetLuminanceMultiplier(m_commonData.LightingTechnique) * 0.25f;
                                Float4 clearColor = m_commonData.ClearColorSrgb;
                                dc.ClearRenderTargetView(renderTarget, (clearColor * (luminanceMult)).ToSharpDXColor4());
                            }
                            // Depth is cleared to 1 so that the LessEqual depth state accepts the
                            // first surface drawn at any depth.
                            dc.ClearDepthStencilView(depthBuffer, DepthStencilClearFlags.Depth, 1f, 0);
                        }
                        int height, width;
                        Priteza.JALRILIO.Graphics.Direct3D11.ExternalResources.CubeReflectionMapsExternalResources.CalculateTextureSize(m_commonData.CubeReflectionMapsExternalResources.Quality, out height, out width);
                        // The LQ maps use the height output for both sides of a square viewport.
                        viewport.Width = viewport.Height = height;
                        drawOpaqueEntites = true;
                        drawTransparentEntites = false;
                        // Only opaque entities are drawn into cube maps, and they are drawn
                        // instanced.
                        additionFeatures = ShaderFeatures.Instancing | ShaderFeatures.SpecRT | ShaderFeatures.OutputReflDofDist | ShaderFeatures.CamPos;
                        additionFeatures |= ShaderFeatures.IES;

                        // Without the flag, normalBuffer stays null, so SetTargets binds nothing
                        // in the second color slot.
                        if (m_outputCmNormalMap)
                        {
                            additionFeatures |= ShaderFeatures.OutputNormal;
                            normalBuffer = m_commonData.CubeReflectionMapsExternalResources.LqNormalMaps.GetRTV();
                        }

                        break;
                    }
                case LightingLevel.GenerateHqCubeMaps:
                    {
                        rasterizerState = m_stageResources.CwRasterizerState;
                        depthStencilState = m_stageResources.DepthLessEqualState;

                        renderTarget = m_commonData.CubeReflectionMapsExternalResources.HqColorMaps.GetRTV();
                        m_commonData.CubeReflectionMapsExternalResources.InvalidateMipsOfHqColorMaps();
                        depthBuffer = m_commonData.CubeReflectionMapsExternalResources.HqDepthMaps.GetDSV();
                        {
                            {
                                float luminanceMult = LightingFrameStage.GetLuminanceMultiplier(m_commonData.LightingTechnique) * 0.25f;
                                Float4 clearColor = m_commonData.ClearColorSrgb;
                                dc.ClearRenderTargetView(renderTarget, (clearColor * (luminanceMult)).ToSharpDXColor4());
                            }
                            dc.ClearDepthStencilView(depthBuffer, DepthStencilClearFlags.Depth, 1f, 0);
                        }
                        int height, width;
                        Priteza.JALRILIO.Graphics.Direct3D11.ExternalResources.CubeReflectionMapsExternalResources.CalculateTextureSize(m_commonData.CubeReflectionMapsExternalResources.Quality, out height, out width);
                        // The HQ maps use the width output for both sides of a square viewport.
                        viewport.Width = viewport.Height = width;
                        drawOpaqueEntites = true;
                        drawTransparentEntites = false;
                        additionFeatures = ShaderFeatures.Instancing | ShaderFeatures.SpecRT | ShaderFeatures.OutputReflDofDist | ShaderFeatures.CamPos;
                        additionFeatures |= ShaderFeatures.IES;

                        if (m_outputCmNormalMap)
                        {
                            additionFeatures |= ShaderFeatures.OutputNormal;
                            normalBuffer = m_commonData.CubeReflectionMapsExternalResources.HqNormalMaps.GetRTV();
                        }
                        break;
                    }
                case LightingLevel.Camera:
                    {
                        rasterizerState = m_stageResources.CwRasterizerState;
                        depthStencilState = m_stageResources.DepthLessEqualState;

                        depthBuffer = m_commonData.DepthBufferExternalResources.GetBuffer(m_viewportIndex).GetDSV();
                        // Under Forward the camera pass draws opaque entities too, and targets the
                        // LDR chain, or the back buffer when no LDR chain exists. Under any other
                        // technique it writes to the HDR chain target and skips opaque entities.
                        if (m_commonData.LightingTechnique == LightingTechnique.Forward)
                        {
                            renderTarget = (m_commonData.LdrRenderChainExternalResources == null)
                                ? m_commonData.FrameBuffer.GetBackBufferRTV(m_viewportIndex)
                                : m_commonData.LdrRenderChainExternalResources.GetRenderChain(m_viewportIndex).GetTargetRTV();
                            drawOpaqueEntites = true;
                        }
                        else
                        {
                            renderTarget = m_commonData.HdrRenderChainExternalResources.GetRenderChain(m_viewportIndex).GetTargetRTV();
                            drawOpaqueEntites = false;
                        }
                        drawTransparentEntites = true;
                        
                        additionFeatures = ShaderFeatures.CamPos;
                        if (m_commonData.IesInScene) additionFeatures |= ShaderFeatures.IES;
                        // Drawing to more than one portal needs the instancing and
                        // render-target-index shader variants.
                        if (m_renderSet.Portals.Length > 1) additionFeatures |= ShaderFeatures.Instancing | ShaderFeatures.SpecRT;

                        // Hard maps to ShadowsHard and PCF to ShadowsLQ. PCSS picks its level from
                        // the Poisson quality. Any other technique or quality value adds no shadow
                        // feature.
                        if (m_commonData.AreShadowEnabled)
                        {
                            switch (m_commonData.ShadowTechnique)
                            {
                                case ShadowTechniqueType.Hard:
                                    additionFeatures |= ShaderFeatures.ShadowsHard;
                                    break;
                                case ShadowTechniqueType.PCF:
                                    additionFeatures |= ShaderFeatures.ShadowsLQ;
                                    break;
                                case ShadowTechniqueType.PCSS:
                                    {
                                        if (m_commonData.ShadowPoissonQuality == ShadowPoissonQuality.Low)
                                        {
                                            additionFeatures |= ShaderFeatures.ShadowsLQ;
                                        }
                                        else if (m_commonData.ShadowPoissonQuality == ShadowPoissonQuality.Average)
                                        {
                                            additionFeatures |= ShaderFeatures.ShadowsMQ;
                                        }
                                        else if (m_commonData.ShadowPoissonQuality == ShadowPoissonQuality.High)
                                        {
                                            additionFeatures |= ShaderFeatures.ShadowsHQ;
                                        }
                                        else if (m_commonData.ShadowPoissonQuality == ShadowPoissonQuality.Ultra)
                                        {
                                            additionFeatures |= ShaderFeatures.ShadowsUltraHQ;
                                        }
                                        break;
                                    }
                                default:
                                    break;
                            }
                        }

                        break;
                    }
                case LightingLevel.PlaneReflectionLevel1:
                    {
                        // Level 1 uses the counter-clockwise culling state, while level 2 goes
                        // back to clockwise.
                        rasterizerState = m_stageResources.CcwRasterizerState;
                        // This stencil test works with the per-portal reference value set in the
                        // draw loop, so each portal draws only where that reference matches.
                        depthStencilState = m_stageResources.DepthLessEqualStencilPlanarReflBitsEqualState;
                        depthBuffer = m_commonData.DepthBufferExternalResources.GetBuffer(m_viewportIndex).GetDSV();
                        renderTarget = m_commonData.HdrRenderChainExternalResources.GetRenderChain(m_viewportIndex).GetTargetRTV();
                        drawOpaqueEntites = false;
                        drawTransparentEntites = true;
                        additionFeatures = ShaderFeatures.ClipPlaneTest | ShaderFeatures.CamPos;
                        // Only level 1 adds IES profiles; level 2 never does.
                        if (m_commonData.IesInScene) additionFeatures |= ShaderFeatures.IES;
                        break;
                    }
                case LightingLevel.PlaneReflectionLevel2:
                    {
                        rasterizerState = m_stageResources.CwRasterizerState;
                        depthStencilState = m_stageResources.DepthLessEqualStencilPlanarReflBitsEqualState;
                        depthBuffer = m_commonData.DepthBufferExternalResources.GetBuffer(m_viewportIndex).GetDSV();
                        renderTarget = m_commonData.HdrRenderChainExternalResources.GetRenderChain(m_viewportIndex).GetTargetRTV();
                        drawOpaqueEntites = false;
                        drawTransparentEntites = true;
                        additionFeatures = ShaderFeatures.ClipPlaneTest | ShaderFeatures.CamPos;
                        break;
                    }
                default:
                    // Reaching this branch means the producer queued the effect for a level it
                    // does not handle.
                    throw new System.InvalidOperationException("Unexpected lighting level.");
            }



            // Opaque is a keyed collection of shader features to entity lists. Each entity is kept
            // paired with its key so the loop can pick shaders per entity.
            List<Tuple<ShaderFeatures, DrawingEntity>> opaqueEntities = new List<Tuple<ShaderFeatures, DrawingEntity>>();
            if (drawOpaqueEntites)
            {
                if (m_renderSet.Opaque.Count > 0)
                {
                    foreach (var entity in m_renderSet.Opaque)
                    {
                        foreach (var r in entity.Value)
                        {
                            opaqueEntities.Add(new Tuple<ShaderFeatures, DrawingEntity>(entity.Key, r));
                        }
                    }
                }
            }
            // The semitransparent list is checked even when drawTransparentEntites is false. In
            // cube-map levels a nonempty list therefore passes this check, and the loop then skips
            // that group.
            if (opaqueEntities.Count == 0 && m_renderSet.Semitransparent.Count == 0)
            {
                dc.Cleanup(m_stageResources, CleanupTargets.VsHsDsGsPsTargetsTopologyBlend);
                return;
            }

            // The light and material buffers and the initial target clears are done before any
            // pipeline state is bound for the draws.
            SetupLightsAndMatrialsBuffersOnce();
            InitialRenderTargetsClear();

            dc.InputAssembler.InputLayout = m_stageResources.MeshVertexLayout;

            dc.VertexShader.SetConstantBuffer(0, m_stageResources.PerStageConstants);
            // Per-instance matrices, camera positions and clip planes are read by the vertex
            // shader from t0, t1 and t2.
            dc.VertexShader.SetShaderResources(0,
                m_stageResources.MatrixInstBuffer.SRV,
                m_stageResources.CamPosInstBuffer.SRV,
                m_stageResources.ClipPlaneInstBuffer.SRV);
            dc.HullShader.SetConstantBuffer(0, m_stageResources.PerStageConstants);
            dc.DomainShader.SetConstantBuffer(0, m_stageResources.PerStageConstants);
            dc.DomainShader.SetShaderResources(0, m_stageResources.MatrixInstBuffer.SRV);
            dc.DomainShader.SetSamplers(0, null, null, m_stageResources.AnisotropicWrapSampler);
            dc.GeometryShader.SetShaderResources(0, m_stageResources.RTIndexBuffer.SRV);

            dc.Rasterizer.State = rasterizerState;
            dc.Rasterizer.SetViewport(viewport);

            dc.PixelShader.SetConstantBuffers(0,
                m_stageResources.PerStageConstants, // common data
                null, // common float 4
                m_stageResources.PerDrawConstants2, // per draw constant billboard and layer
                m_stageResources.UE4LightingConstants,
                m_stageResources.ShadowPerStageConstants
            );

            ShaderResourceView shadowMapsSRV = null;
            ShaderResourceView shadowMapsDataBufferSRV = null;
            // With shadows off, both shadow views stay null, which leaves pixel slots t1 and t2
            // empty. With shadows on, the technique chooses between the HQ and LQ data buffers.
            if (m_commonData.AreShadowEnabled)
            {
                if (m_commonData.IsShadowTechniqueHQ)
                {
                    shadowMapsDataBufferSRV = m_commonData.ShadowMapsExternalResources.HqDataBuffer.SRV;
                }
                else
                {
                    shadowMapsDataBufferSRV = m_commonData.ShadowMapsExternalResources.LqDataBuffer.SRV;
                }
                shadowMapsSRV = m_commonData.ShadowMapsExternalResources.ShadowMapsBuffer.GetSRV();
            }

            // The pixel shader resources use slots t0 to t4 in this order: lights, shadow data,
            // shadow maps, IES angle cosines, IES candelas.
            dc.PixelShader.SetShaderResources(0,
                    m_stageResources.LightsBuffer.SRV,
                    shadowMapsDataBufferSRV,
                    shadowMapsSRV,
                    m_stageResources.IesAnglesCosBuffer.SRV,
                    m_stageResources.IesCandelasBuffer.SRV);

            // The samplers use slots s0 to s6 and slot s3 is left empty. Shaders depend on these
            // positions.
            dc.PixelShader.SetSamplers(0,
              m_stageResources.PointWrapSampler,
              m_stageResources.LinearWrapSampler,
              m_stageResources.AnisotropicWrapSampler,
              null,
              m_stageResources.ComparisonSamplerState,
              m_stageResources.PointSamplerState,
              m_stageResources.PCFSamplerState);

            // The depth view, the color target and the optional normal target are bound together.
            // A null normal buffer leaves slot 1 empty.
            dc.OutputMerger.SetTargets(depthBuffer, renderTarget, normalBuffer);
            dc.OutputMerger.DepthStencilState = depthStencilState;
            dc.OutputMerger.BlendFactor = new SharpDX.Color4(0.0f);
            dc.OutputMerger.BlendSampleMask = int.MaxValue;
            // Per-draw constants are set once here, before any entity is drawn.
            SetPerDrawConstantsToShaiders();

            // Group 0 is opaque and group 1 is semitransparent. Drawing them in this order lets
            // semitransparent entities blend over opaque ones already drawn in this pass.
            List<Tuple<ShaderFeatures, DrawingEntity>>[] entitiesGroups = new List<Tuple<ShaderFeatures, DrawingEntity>>[2]
            {
                opaqueEntities,
                m_renderSet.Semitransparent
            };

            for (int k = 0; k < 2; k++)
            {
                if (m_cancellationToken.IsCancellationRequested)
                {
                    break;
                }

                if (entitiesGroups[k].Count < 1)
                {
                    continue;
                }

                // A group is skipped when the current level does not draw that kind of entity.
                switch (k)
                {
                    case 0:
                        if (!drawOpaqueEntites) continue;
                        break;
                    case 1:
                        if (!drawTransparentEntites) continue;
                        break;
                    default:
                        break;
                }

                // This starts as the first entry's key without additionFeatures. The check below
                // rebinds blend state and shaders only when an entity's key combined with
                // additionFeatures differs from the last value.
                ShaderFeatures entityFeatures = entitiesGroups[k][0].Item1;

                foreach (var p in entitiesGroups[k])
                {
                    // PlaneReflectionObjects keeps only entities whose key has the PlaneReflection
                    // flag. SkipPlaneReflectionObjects drops exactly those entities. All keeps
                    // every entity.
                    if (m_renderObjectType == RenderObjectTypes.PlaneReflectionObjects)
                    {
                        if (!p.Item1.HasFlag(ShaderFeatures.PlaneReflection)) continue;
                    }
                    else if (m_renderObjectType == RenderObjectTypes.SkipPlaneReflectionObjects)
                    {
                        if (p.Item1.HasFlag(ShaderFeatures.PlaneReflection)) continue;
                    }

                    if (m_cancellationToken.IsCancellationRequested)
                        break;

                    // Chose appropriate shaders set if required.
                    ShaderFeatures entityShadersFeatures = p.Item1 | additionFeatures;
                    DrawingEntity entity = p.Item2;

                    // Opaque entities get the plain blend state and semitransparent entities get
                    // alpha blending. All five shader stages are reselected for the new feature
                    // set.
                    if (entityFeatures != entityShadersFeatures)
                    {
                        switch (k)
                        {
                            case 0:
                                dc.OutputMerger.BlendState = m_stageResources.BlendState;
                                break;
                            case 1:
                                dc.OutputMerger.BlendState = m_stageResources.AlphaBlendState;
                                break;
                            default:
                                break;
                        }

                        dc.VertexShader.Set(m_stageResources.GetGeometryVS(entityShadersFeatures));
                        var intHS = m_stageResources.GetGeometryHS(entityShadersFeatures);
                        dc.HullShader.Set(intHS);
                        dc.DomainShader.Set(m_stageResources.GetGeometryDS(entityShadersFeatures));
                        dc.GeometryShader.Set(m_stageResources.GetGeometryGS(entityShadersFeatures));
                        dc.PixelShader.Set(m_stageResources.GetForwardPS(entityShadersFeatures));
                        // A hull shader requires patch input, so the topology follows whether the
                        // feature set chose tessellation.
                        dc.InputAssembler.PrimitiveTopology = (intHS == null) ? SharpDX.Direct3D.PrimitiveTopology.TriangleList : PrimitiveTopology.PatchListWith3ControlPoints;
                        entityFeatures = entityShadersFeatures;
                    }

                    if (m_cancellationToken.IsCancellationRequested) break;

                    // The returned instance list decides below between an instanced draw and a
                    // single draw.
                    int[] renderInstances = SetupGeometryDataForEntity(m_renderSet, entity, entityShadersFeatures, viewport, true);
                    SetupFragmentDataForEntity(entity, entityShadersFeatures);

                    switch (m_level)
                    {
                        case LightingLevel.GenerateHqCubeMaps:
                        case LightingLevel.GenerateLqCubeMaps:
                            {
                                // In cube-map levels an entity with no instances is skipped, and
                                // every other entity is drawn instanced.
                                if (renderInstances.Length < 1) continue;
                                m_stageResources.SetupPerDrawConstants2(entity.GetMaterialShaderStruct(), 0);

                                RenderEntityInstanced(entity, renderInstances.Length);
                                break;
                            }
                        case LightingLevel.Camera:
                            {
                                // Only an explicit false in VisibilityFlags hides an entity. An
                                // Index beyond the array's length is drawn.
                                if (m_renderSet.VisibilityFlags.Length > entity.Index)
                                {
                                    if (m_renderSet.VisibilityFlags[entity.Index] == false) { continue; }
                                }

                                // WireFrame takes precedence over MaterialDoublesided, and the
                                // clockwise state is the fallback. The state is assigned only when
                                // it differs from the current one.
                                if (entity.WireFrame)
                                {
                                    if (dc.Rasterizer.State != m_stageResources.WireFrameRasterizerState) dc.Rasterizer.State = m_stageResources.WireFrameRasterizerState;

                                }
                                else if (entity.MaterialDoublesided)
                                {
                                    if (dc.Rasterizer.State != m_stageResources.CullNoneRasterizerState) dc.Rasterizer.State = m_stageResources.CullNoneRasterizerState;
                                }
                                else if (dc.Rasterizer.State != m_stageResources.CwRasterizerState)
                                {
                                    dc.Rasterizer.State = m_stageResources.CwRasterizerState;
                                }

                                m_stageResources.SetupPerDrawConstants2(entity.GetMaterialShaderStruct(), 0);

                                // Two or more instances use the instanced draw. One instance, or
                                // none, uses a single draw.
                                if (renderInstances.Length > 1)
                                {
                                    RenderEntityInstanced(entity, renderInstances.Length);
                                }
                                else
                                {
                                    RenderEntity(entity);
                                }
                                break;
                            }
                        case LightingLevel.PlaneReflectionLevel1:
                        case LightingLevel.PlaneReflectionLevel2:
                            {
                                // Each portal gets its own stencil reference, matrices, clip plane
                                // and portal index, and the entity is drawn once per visible
                                // portal.
                                for (int renderPortalIndex = 0; renderPortalIndex < m_renderSet.Portals.Length; ++renderPortalIndex)
                                {
                                    if (m_cancellationToken.IsCancellationRequested) break;

                                    // As in the camera path, entities whose Index is beyond
                                    // VisibilityFlags are drawn.
                                    if (m_renderSet.VisibilityFlags.Length <= entity.Index || m_renderSet.VisibilityFlags[entity.Index] == true)
                                    {
                                        // ExtraReferences is indexed by portal and cast to int for
                                        // the stencil reference.
                                        dc.OutputMerger.DepthStencilReference = (int)m_renderSet.ExtraReferences[renderPortalIndex];

                                        Float4x4 viewMatrix = m_renderSet.ViewMatrices[renderPortalIndex];
                                        Float4x4 viewProjMatrix = m_renderSet.ViewProjMatrices[renderPortalIndex];
                                        // The previous view-projection matrix is computed only for
                                        // the Velocity variant; otherwise the identity matrix is
                                        // passed.
                                        Float4x4 prevViewProjMatrix = (entityShadersFeatures & ShaderFeatures.Velocity) != 0 ? GetPrevViewProjMatrix(entity, m_level) : Float4x4.Identity;
                                        Plane clipPlane = m_renderSet.ClipPlanes[renderPortalIndex];
                                        m_stageResources.SetupPerDrawConstants(entity, viewMatrix, viewProjMatrix, prevViewProjMatrix, clipPlane, viewport, m_commonData.JitterOffset[m_viewportIndex]);
                                        m_stageResources.SetupPerDrawConstants2(entity.GetMaterialShaderStruct(), (uint)renderPortalIndex);
                                        RenderEntity(entity);
                                    }
                                }
                                break;
                            }
                        default:
                            break;
                    }
                }
            }

            if (m_level == LightingLevel.GenerateLqCubeMaps || m_level == LightingLevel.GenerateHqCubeMaps)
            {
                // Each cube map counts as six portals, and integer division is used. For example,
                // 12 portals log "2 LQ CubeMaps were generated."
                VE2Logger.WriteLine(((m_renderSet.Portals.Length / 6) + (m_level == LightingLevel.GenerateLqCubeMaps ? " LQ" : " HQ") + " CubeMaps were generated."));
            }

            // This is the same cleanup as the early-exit path, so both ways out reset the same
            // pipeline stages.
            dc.Cleanup(m_stageResources, CleanupTargets.VsHsDsGsPsTargetsTopologyBlend);
        }
    }
}
