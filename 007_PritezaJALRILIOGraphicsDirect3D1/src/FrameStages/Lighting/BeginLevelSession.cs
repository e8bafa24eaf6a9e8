/*
 * Runs the depth/stencil pre-pass that opens one lighting level for a viewport. It fills depth and
 * writes stencil values that mark planar-reflection portals and cube-map reflective surfaces.
 * PerformDrawing binds the shared stage buffers and the depth view, then calls RenderDepthStencil
 * once per level from Camera up to the session's own level, with ClearZByPlanarReflectionStencil
 * called between passes. RenderDepthStencil picks the render set for a level, chooses shaders per
 * feature group and draws each opaque entity once per portal. Cancellation is checked in every
 * loop; pipeline state is cleaned up and counts go to the profiler at the end.
 */
namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting
{
    using System;
    using Profiling;
    using SharpDX.Mathematics.Interop;
    using SharpDX.Direct3D11;
    using GalmeRel;
    using Views;

    public class BeginLevelSession : LevelSessionBase
    {
        private const bool SKIP_INVISIBLE_FOR_PLANE_REFLECTION_LEVEL2 = false;        

        /// <summary>
        /// The profiler label joins "Level " with the enum value, e.g. "Level Camera".
        /// </summary>
        protected override string ProfileText => "Level " + m_level;
        protected override Float4 ProfileColor => LightingDrawingEffect.GetLevelRenderColor(m_level);

        public BeginLevelSession(LightingFrameStageResources stageResources, 
                                 Direct3D11FrameStagesCommonData commonData, 
                                 FrameProfiler.FrameProfilingSession profilingSession, 
                                 FrameCancellationToken cancellationToken, 
                                 int viewportIndex, 
                                 LightingLevel level)
            : base(stageResources, commonData, profilingSession, cancellationToken, viewportIndex, level)
        {
        }

        /// <summary>
        /// A no-op override, so the base's step after drawing does nothing here; each pass opens
        /// and closes its own block in RenderDepthStencil.
        /// </summary>
        protected override void EndProfilingBlockAfterPerformDrawing()
        {
            //Nothing Here
        }

        protected override void PerformDrawing()
        {
            DeviceContext deviceContext = m_stageResources.DeviceContext;

            //Setup depth stencil view
            DepthStencilView depthStencilView = m_commonData.DepthBufferExternalResources.GetBuffer(m_viewportIndex).GetDSV();

            InitialRenderTargetsClear();

            // Constant buffer slot 0 and the instance buffers are bound once for all passes;
            // RenderDepthStencil only swaps shaders, so these bindings must stay in place across
            // passes.
            deviceContext.VertexShader.SetConstantBuffer(0, m_stageResources.PerStageConstants);
            deviceContext.VertexShader.SetShaderResources(0, new ShaderResourceView[] { 
                m_stageResources.MatrixInstBuffer.SRV, m_stageResources.CamPosInstBuffer.SRV, m_stageResources.ClipPlaneInstBuffer.SRV 
            });
            deviceContext.HullShader.SetConstantBuffer(0, m_stageResources.PerStageConstants);
            deviceContext.DomainShader.SetConstantBuffer(0, m_stageResources.PerStageConstants);
            deviceContext.DomainShader.SetShaderResources(0, new ShaderResourceView[] { m_stageResources.MatrixInstBuffer.SRV });
            // Only domain shader sampler slot 2 gets a sampler; slots 0 and 1 are passed null.
            deviceContext.DomainShader.SetSamplers(0, new SamplerState[] { null, null, m_stageResources.AnisotropicWrapSampler });
            deviceContext.GeometryShader.SetShaderResources(0, new ShaderResourceView[] { m_stageResources.RTIndexBuffer.SRV });

            deviceContext.OutputMerger.BlendFactor = new RawColor4(0, 0, 0, 0);
            // int.MaxValue sets every sample mask bit except the sign bit.
            deviceContext.OutputMerger.BlendSampleMask = int.MaxValue;
            deviceContext.OutputMerger.BlendState = m_stageResources.BlendState;

            // Only the depth-stencil view is bound, with no color targets, so the passes below
            // write depth and stencil only.
            deviceContext.OutputMerger.SetTargets(depthStencilView);

            // Each level redraws all lower levels first; e.g. PlaneReflectionLevel2 runs Camera, a
            // clear, Level1, a clear, then Level2, each with a stricter stencil state than the
            // last.
            switch (m_level)
            {
                case LightingLevel.PlaneReflectionLevel2:
                    RenderDepthStencil(LightingLevel.Camera, m_stageResources.DepthLessEqualStencilAlwaysReplaceState, true);
                    ClearZByPlanarReflectionStencil();
                    RenderDepthStencil(LightingLevel.PlaneReflectionLevel1, m_stageResources.DepthLessEqualStencilPlanarReflBitsEqualReplaceState, true);
                    ClearZByPlanarReflectionStencil();
                    // The Level2 pass has skipInvisible false, so its visibility flags are ignored
                    // and every opaque entity is drawn.
                    RenderDepthStencil(LightingLevel.PlaneReflectionLevel2, m_stageResources.DepthLessEqualStencilPlanarReflLSBitsEqualReplaceState, false);
                    break;
                case LightingLevel.PlaneReflectionLevel1:
                    RenderDepthStencil(LightingLevel.Camera, m_stageResources.DepthLessEqualStencilAlwaysReplaceState, true);
                    ClearZByPlanarReflectionStencil();
                    RenderDepthStencil(LightingLevel.PlaneReflectionLevel1, m_stageResources.DepthLessEqualStencilPlanarReflBitsEqualReplaceState, true);
                    break;
                case LightingLevel.Camera:
                    RenderDepthStencil(LightingLevel.Camera, m_stageResources.DepthLessEqualStencilAlwaysReplaceState, true);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // Cleanup comes only after the last pass, so the shader and target bindings set above
            // persist through all passes.
            D3D11Tools.Cleanup(deviceContext, m_stageResources, CleanupTargets.VsHsDsGsPsTargetsTopologyBlend);

            ReportProfiler();
        }

        /// <summary>
        /// Draws the opaque entities of one level's render set into depth/stencil using dsState,
        /// inside its own profiler block; the block color follows the session level m_level, not
        /// the pass level.
        /// </summary>
        void RenderDepthStencil(LightingLevel level, DepthStencilState dsState, bool skipInvisible)
        {            
            m_profilingSession.BeginBlock(
                "Pre-Depth/Stencil @ " + level, Priteza.JALRILIO.Profiling.BlockSeverity.Low, LightingDrawingEffect.GetLevelRenderColor(m_level));

            DeviceContext deviceContext = m_stageResources.DeviceContext;

            var viewportF = GetScreenBufferViewport();

            //Choose currecnt render set
            RenderSet currentRenderSet;
            // The render set one level deeper, used only to find stencil references for entities
            // with a plane reflection; null at Level2 and whenever the deeper set is absent.
            RenderSet? nextLevelRenderSet;
            switch (level)
            {
                case LightingLevel.Camera:
                    currentRenderSet = m_commonData.CameraRenderSet[m_viewportIndex];
                    nextLevelRenderSet = m_commonData.PlaneReflectionsLevel1RenderSet[m_viewportIndex];
                    break;
                case LightingLevel.PlaneReflectionLevel1:
                    // The reflection render sets are nullable and a pass for an absent set throws;
                    // the Camera set is read directly as a non-nullable value.
                    if (!m_commonData.PlaneReflectionsLevel1RenderSet[m_viewportIndex].HasValue)
                    {
                        throw new InvalidOperationException();
                    }
                    currentRenderSet = m_commonData.PlaneReflectionsLevel1RenderSet[m_viewportIndex].Value;
                    nextLevelRenderSet = m_commonData.PlaneReflectionsLevel2RenderSet[m_viewportIndex];
                    break;
                case LightingLevel.PlaneReflectionLevel2:
                    if (!m_commonData.PlaneReflectionsLevel2RenderSet[m_viewportIndex].HasValue)
                    {
                        throw new InvalidOperationException();
                    }
                    currentRenderSet = m_commonData.PlaneReflectionsLevel2RenderSet[m_viewportIndex].Value;
                    nextLevelRenderSet = null;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(level), level, null);
            }

            deviceContext.InputAssembler.InputLayout = m_stageResources.MeshVertexLayout;
            deviceContext.Rasterizer.SetViewport(viewportF);
            deviceContext.OutputMerger.DepthStencilState = dsState;


            // Only Level1 uses the counter-clockwise rasterizer state; Camera and Level2 share the
            // clockwise one, matching one mirror reversing triangle winding and a second restoring
            // it.
            if (level == LightingLevel.PlaneReflectionLevel1)
                deviceContext.Rasterizer.State = m_stageResources.CcwRasterizerState;
            else
                deviceContext.Rasterizer.State = m_stageResources.CwRasterizerState;   
            

            SetPerDrawConstantsToShaiders();

            // Every reflection level adds ClipPlaneTest to each feature group, so reflected
            // geometry uses clip-plane shaders; Camera never does.
            bool addClipPlaneTest = !(level == LightingLevel.Camera);
            // Opaque maps each shader feature set to the entities drawn with it, so shaders change
            // once per group, not per entity.
            foreach (var keyValuePair in currentRenderSet.Opaque)
            {
                if (m_cancellationToken.IsCancellationRequested)
                {
                    break;
                }

                var shaderFeatures = keyValuePair.Key;
                if (addClipPlaneTest)
                {
                    shaderFeatures |= ShaderFeatures.ClipPlaneTest;
                }

                var hsTemp = m_stageResources.GetGeometryHS(shaderFeatures);

                // A non-null hull shader means tessellated drawing with 3-control-point patches;
                // otherwise plain triangle lists.
                deviceContext.InputAssembler.PrimitiveTopology =
                    (hsTemp == null) ? SharpDX.Direct3D.PrimitiveTopology.TriangleList : SharpDX.Direct3D.PrimitiveTopology.PatchListWith3ControlPoints;
                deviceContext.VertexShader.Set(m_stageResources.GetGeometryVS(shaderFeatures));
                deviceContext.HullShader.Set(hsTemp);
                deviceContext.DomainShader.Set(m_stageResources.GetGeometryDS(shaderFeatures));
                deviceContext.GeometryShader.Set(m_stageResources.GetGeometryGS(shaderFeatures));

                // Reflection levels always bind the clip-plane pixel shader. At Camera level, a
                // pixel shader is bound only when DiffuseMap comes with PlaneReflection or
                // CubeReflectionMap; otherwise none is bound and only depth/stencil is produced.
                PixelShader defTemp = null; ;
                //Set pixel shader
                if (addClipPlaneTest)
                {
                    defTemp = m_stageResources.GetClipPlanePS(shaderFeatures);
                    deviceContext.PixelShader.Set(defTemp);
                }
                else
                {
                    //Diffuse option only(just alpha chanel test)
                    if ((shaderFeatures & ShaderFeatures.DiffuseMap) != 0 && ((shaderFeatures & ShaderFeatures.PlaneReflection) != 0 || (shaderFeatures & ShaderFeatures.CubeReflectionMap) != 0))
                    {
                        defTemp = m_stageResources.GetClipAlphaChanelPS(shaderFeatures);
                        deviceContext.PixelShader.Set(m_stageResources.GetClipAlphaChanelPS(shaderFeatures));
                    }
                    else
                    {
                        deviceContext.PixelShader.Set(null);
                    }
                }

                // currentPS is the shader wanted for the current entity and updatedPixelShader the
                // one last bound, so PixelShader.Set runs only when they differ.
                PixelShader currentPS = defTemp;
                PixelShader updatedPixelShader = defTemp;

                // An entity is skipped only when skipInvisible is set and its index lies inside
                // VisibilityFlags with a false flag; an index past the array end counts as
                // visible.
                foreach (var drawingEntity in keyValuePair.Value)
                {
                    if (m_cancellationToken.IsCancellationRequested)
                    {
                        break;
                    }

                    //Skip invisible entity
                    if (skipInvisible && currentRenderSet.VisibilityFlags.Length > drawingEntity.Index && !currentRenderSet.VisibilityFlags[drawingEntity.Index])
                        continue;

                    // An entity with an alpha diffuse map switches to the alpha-clip shader only
                    // when neither the group default nor the current choice has a shader; entities
                    // without one return to the group default defTemp.
                    if (drawingEntity.DiffuseMap != null && drawingEntity.DiffuseMap.HasAlphaChannel)
                    {
                        if (currentPS == null && defTemp == null)
                            currentPS = m_stageResources.GetClipAlphaChanelPS(shaderFeatures);
                    }
                    else
                    {
                        currentPS = defTemp;
                    }
                    if (updatedPixelShader != currentPS)
                    {
                        updatedPixelShader = currentPS;
                        deviceContext.PixelShader.Set(updatedPixelShader);
                    }

                    // Portal 0 gets no constant update in the loop below, so it draws with the
                    // per-draw constants in place after this call.
                    SetupGeometryDataForEntity(currentRenderSet, drawingEntity, shaderFeatures, viewportF, true);

                    // Each entity is drawn once per portal of the current set; with zero portals
                    // nothing is drawn.
                    var portalCount = currentRenderSet.Portals.Length;

                    //for all portals
                    for (int portalIndex = 0; portalIndex < portalCount; portalIndex++)
                    {
                        if (m_cancellationToken.IsCancellationRequested)
                        {
                            break;
                        }

                        // ExtraReferences holds each portal's stencil value, used as the reference
                        // unless the plane reflection lookup replaces it.
                        var portalStencilRefValue = (int)currentRenderSet.ExtraReferences[portalIndex];
                        var stencilRefVal = portalStencilRefValue;

                        //setup planar reflection
                        if (level != LightingLevel.PlaneReflectionLevel2 && drawingEntity.HasPlaneReflection && nextLevelRenderSet != null)
                        {
                            // Finds the deeper-level portal whose Reference, read as unsigned,
                            // equals the entity's PlaneReflectionSetIndex, and takes that portal's
                            // ExtraReferences value. At Level1 the low four bits must also equal
                            // the current portal's value, e.g. 0x23 matches portal value 3. With
                            // no match the portal value stays.
                            for (var i = 0; i < nextLevelRenderSet.Value.Portals.Length; i++)
                            {
                                if ((long) (uint) nextLevelRenderSet.Value.Portals[i].Reference ==
                                    drawingEntity.PlaneReflectionSetIndex)
                                {
                                    var mirrorRefId = (int) nextLevelRenderSet.Value.ExtraReferences[i] & 0x000F;
                                    if (level == LightingLevel.PlaneReflectionLevel1 && portalStencilRefValue != mirrorRefId) continue;
                                    stencilRefVal = (int) nextLevelRenderSet.Value.ExtraReferences[i];
                                    break;
                                }
                            }
                        }

                        // Reflectivity above 0.5 with a cube-map reflection sets bit 0x80 on top
                        // of the portal or mirror value, e.g. 0x03 becomes 0x83.
                        if (drawingEntity.Reflectivity > 0.5f && drawingEntity.HasCubeMapReflection)
                        {
                            stencilRefVal |= 0x80;
                        }
                        deviceContext.OutputMerger.DepthStencilReference = stencilRefVal;

                        // Fragment data is set only at Camera level for diffuse plane-reflection
                        // groups, which are the groups given the alpha-clip pixel shader above.
                        if (!addClipPlaneTest && (shaderFeatures & ShaderFeatures.DiffuseMap) != 0 && (shaderFeatures & ShaderFeatures.PlaneReflection) != 0)
                            SetupFragmentDataForEntity(drawingEntity, shaderFeatures);

                        // Later portals upload their own view, view-projection and clip plane.
                        // Previous view-projection is identity unless Velocity is set.
                        // GetPrevViewProjMatrix gets the session level m_level, not the pass
                        // level.
                        if (portalIndex > 0)
                        {
                            //Update constants
                            Float4x4 currentViewMatrix = currentRenderSet.ViewMatrices[portalIndex];
                            Float4x4 currentViewProjMatrix = currentRenderSet.ViewProjMatrices[portalIndex];
                            Float4x4 currentPrevViewProjMatrix = ((shaderFeatures & ShaderFeatures.Velocity) == 0) ? Float4x4.Identity : GetPrevViewProjMatrix(drawingEntity, m_level);
                            Plane currentPlane = currentRenderSet.ClipPlanes[portalIndex];

                            m_stageResources.SetupPerDrawConstants(drawingEntity, currentViewMatrix, currentViewProjMatrix, currentPrevViewProjMatrix, currentPlane, viewportF, m_commonData.JitterOffset[m_viewportIndex]);
                        }

                        RenderEntity(drawingEntity);
                    }
                }
            }

            // Reached even when cancellation breaks the loops, so the block opened at the top is
            // always closed.
            m_profilingSession.EndBlock();
        }

        /// <summary>
        /// Reports counts for the session level only: mirror portals for reflection levels, cube
        /// maps and shadow maps for Camera, each skipped when its source is null.
        /// </summary>
        void ReportProfiler()
        {
            switch (m_level)
            {
                // An absent Level2 render set reports nothing.
                case LightingLevel.PlaneReflectionLevel2:
                    // Report number of plane mirrors
                    if (m_commonData.PlaneReflectionsLevel2RenderSet[m_viewportIndex] != null)
                    {
                        var renderSet = m_commonData.PlaneReflectionsLevel2RenderSet[m_viewportIndex].Value;
                        m_profilingSession.ReportPlaneMirrors(renderSet.Portals.Length);
                    }
                    break;
                case LightingLevel.PlaneReflectionLevel1:
                    // Report number of plane mirrors
                    {
                        var renderSet = m_commonData.PlaneReflectionsLevel1RenderSet[m_viewportIndex];
                        if (renderSet.HasValue)
                        {
                            m_profilingSession.ReportPlaneMirrors(renderSet.Value.Portals.Length);
                        }
                    }
                    break;
                case LightingLevel.Camera:
                    // Report number of cube probes
                    if (m_commonData.CubeReflectionMapsExternalResources != null)
                        m_profilingSession.ReportCubeMaps(m_commonData.CubeReflectionMapsExternalResources.LastCubeReflectionMaps.Length);

                    // Report number of shadow-maps
                    if (m_commonData.ShadowMapsExternalResources != null)
                        m_profilingSession.ReportShadowMaps(m_commonData.ShadowMapsExternalResources.LastLightSourceInfo.Length);
                    break;
            }
        }
    }
}
