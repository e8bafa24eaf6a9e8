/*
 * Draws the scene environment for one lighting level and one viewport, either as a solid color or
 * as a mesh (WorldBox, WorldSphere, Phisical, Partial). PerformDrawing makes its choices in
 * separate steps. The lighting level picks the rasterizer state, depth-stencil state, render and
 * depth targets, viewport and whether to instance. The environment type picks the input buffers
 * and the shader triple. It then fills the instance buffers when instancing, binds the pipeline,
 * writes the environment constants and issues draws whose form again depends on type and level,
 * and finally calls D3D11Tools.Cleanup. The render set chosen in the constructor supplies the
 * portal count, view matrices, render target indices and stencil references that drive the
 * instanced and per-portal draws.
 */
namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting.Environment
{
    using System;
    using SharpDX;
    using SharpDX.Direct3D;
    using SharpDX.Direct3D11;
    using SharpDX.DXGI;
    using JALRILIO.Graphics.Direct3D11.ExternalResources;
    using GalmeRel;
    using JALRILIO.Profiling;
    using JALRILIO.Views;

    public class EnvironmentDrawingEffect : LightingDrawingEffect
    {
        /// <summary>
        /// Not readonly: CalculateWorldMatrix takes it by ref, and PerformDrawing scales its
        /// Multiplier in place before writing constants at the cube map and plane reflection
        /// levels.
        /// </summary>
        private Environment m_environment;
        /// <summary>
        /// Per level and viewport: portals, view matrices, render target indices and stencil
        /// references. Portals.Length sets either the instance count or the number of per-portal
        /// draws.
        /// </summary>
        private readonly RenderSet m_renderSet;

        public EnvironmentDrawingEffect(
            LightingFrameStageResources stageResources,
            Direct3D11FrameStagesCommonData commonData,
            FrameProfiler.FrameProfilingSession profilingSession,
            FrameCancellationToken cancellationToken,
            Environment environment,
            int viewportIndex,
            LightingLevel level,
            bool isSimultaneousViewportsPass)
            : base(stageResources, commonData, profilingSession, cancellationToken, viewportIndex, level)
        {
            m_environment = environment;
            // Looked up from m_level and m_viewportIndex, which the base constructor has already
            // stored, so the choice of render set follows the level this effect draws.
            m_renderSet = GetCorrespondingRenderSet(m_level, m_viewportIndex, isSimultaneousViewportsPass);
        }

        protected override string ProfileText => "Environment @" + m_level;

        /// <summary>
        /// Throws InvalidOperationException for an unhandled level or for a mesh-based environment
        /// with a null Mesh, and ArgumentOutOfRangeException for an unknown type. Both throws come
        /// after InitialRenderTargetsClear has run, but before any pipeline binding.
        /// </summary>
        protected override void PerformDrawing()
        {
            var deviceContext = m_stageResources.DeviceContext;
            // Computed up front because both the instance buffer setup and the mesh constants use
            // it; the projection comes from the environment itself, indexed by viewport.
            var worldMat = CalculateWorldMatrix(ref m_environment);
            var camProjMat = m_environment.ProjectionMatrices[m_viewportIndex];
            InitialRenderTargetsClear();

            // Prepare shader config
            RasterizerState rasterizerState;
            DepthStencilState depthState;
            RenderTargetView targetRenderView;
            DepthStencilView depthView;
            // Starts as the screen buffer viewport; only the two cube map levels replace it with a
            // square viewport sized to the cube map texture.
            Viewport viewport = GetScreenBufferViewport();
            // These two values select the shader variants and decide whether instance buffers are
            // bound. They must agree with the draw chosen at the end, which is instanced for both
            // cube map levels and for Camera with more than one portal.
            var useInstancing = false;
            var shaderFeatures = ShaderFeatures.None;
            switch (m_level)
            {
                // -----------------------------------------------------
                case LightingLevel.GenerateLqCubeMaps:
                    // SolidColor gets the clockwise rasterizer state and mesh types the
                    // counter-clockwise one. Every level repeats this rule except
                    // PlaneReflectionLevel1, which always uses the clockwise state.
                    rasterizerState = (m_environment.EnvironmentType == EnvironmentType.SolidColor) ? m_stageResources.CwRasterizerState : m_stageResources.CcwRasterizerState;
                    depthState = m_stageResources.DepthLessEqualState;
                    targetRenderView = m_commonData.CubeReflectionMapsExternalResources.LqColorMaps.GetRTV();
                    m_commonData.CubeReflectionMapsExternalResources.InvalidateMipsOfLqColorMaps();
                    depthView = m_commonData.CubeReflectionMapsExternalResources.LqDepthMaps.GetDSV();
                    // Cube map generation always renders instanced, one instance per portal, with
                    // the render set's target indices written to RTIndexBuffer for the geometry
                    // shader.
                    useInstancing = true;
                    shaderFeatures |= ShaderFeatures.Instancing | ShaderFeatures.SpecRT;
                    // CalculateTextureSize returns the Lq size in its first out parameter and the
                    // Hq size in its second; this level keeps only the first.
                    CubeReflectionMapsExternalResources.CalculateTextureSize(m_commonData.CubeReflectionMapsExternalResources.Quality, out int size, out _);
                    viewport = new Viewport(0, 0, size, size);
                    break;

                // -----------------------------------------------------
                case LightingLevel.GenerateHqCubeMaps:
                    rasterizerState = (m_environment.EnvironmentType == EnvironmentType.SolidColor) ? m_stageResources.CwRasterizerState : m_stageResources.CcwRasterizerState;
                    depthState = m_stageResources.DepthLessEqualState;
                    targetRenderView = m_commonData.CubeReflectionMapsExternalResources.HqColorMaps.GetRTV();
                    m_commonData.CubeReflectionMapsExternalResources.InvalidateMipsOfHqColorMaps();
                    depthView = m_commonData.CubeReflectionMapsExternalResources.HqDepthMaps.GetDSV();
                    useInstancing = true;
                    shaderFeatures |= ShaderFeatures.Instancing | ShaderFeatures.SpecRT;
                    // The Hq level keeps only the second out value, so its viewport matches the Hq
                    // maps.
                    CubeReflectionMapsExternalResources.CalculateTextureSize(m_commonData.CubeReflectionMapsExternalResources.Quality, out _, out int hqSize);
                    viewport = new Viewport(0, 0, hqSize, hqSize);
                    break;

                // -----------------------------------------------------
                case LightingLevel.Camera:
                    rasterizerState = (m_environment.EnvironmentType == EnvironmentType.SolidColor) ? m_stageResources.CwRasterizerState : m_stageResources.CcwRasterizerState;
                    depthState = m_stageResources.DepthLessEqualState;
                    // Forward lighting draws into the LDR render chain and every other technique
                    // into the HDR chain; both cases use this viewport's depth buffer.
                    if (m_commonData.LightingTechnique == LightingTechnique.Forward)
                    {
                        targetRenderView = m_commonData.LdrRenderChainExternalResources.GetRenderChain(m_viewportIndex).GetTargetRTV();
                        depthView = m_commonData.DepthBufferExternalResources.GetBuffer(m_viewportIndex).GetDSV();
                    }
                    else
                    {
                        targetRenderView = m_commonData.HdrRenderChainExternalResources.GetRenderChain(m_viewportIndex).GetTargetRTV();
                        depthView = m_commonData.DepthBufferExternalResources.GetBuffer(m_viewportIndex).GetDSV();
                    }
                    // With more than one portal, the camera view switches to the instanced shader
                    // variants to match the instanced draw calls below, and the instance buffers
                    // are refreshed and bound.
                    if (m_renderSet.Portals.Length > 1)
                    {
                        useInstancing = true;
                        shaderFeatures |= ShaderFeatures.Instancing | ShaderFeatures.SpecRT;
                    }
                    break;

                // -----------------------------------------------------
                case LightingLevel.PlaneReflectionLevel1:
                    rasterizerState = m_stageResources.CwRasterizerState;
                    // Plane reflection levels draw into the normal viewport targets. They limit
                    // the covered pixels through this stencil-aware depth state, with a stencil
                    // reference set per portal in the draw loop below.
                    depthState = m_stageResources.DepthLessEqualStencilPlanarReflBitsEqualState;
                    targetRenderView = m_commonData.HdrRenderChainExternalResources.GetRenderChain(m_viewportIndex).GetTargetRTV();
                    depthView = m_commonData.DepthBufferExternalResources.GetBuffer(m_viewportIndex).GetDSV();
                    break;

                // -----------------------------------------------------
                case LightingLevel.PlaneReflectionLevel2:
                    rasterizerState = (m_environment.EnvironmentType == EnvironmentType.SolidColor) ? m_stageResources.CwRasterizerState : m_stageResources.CcwRasterizerState;
                    depthState = m_stageResources.DepthLessEqualStencilPlanarReflBitsEqualState;
                    targetRenderView = m_commonData.HdrRenderChainExternalResources.GetRenderChain(m_viewportIndex).GetTargetRTV();
                    depthView = m_commonData.DepthBufferExternalResources.GetBuffer(m_viewportIndex).GetDSV();
                    break;

                // -----------------------------------------------------
                default: throw new InvalidOperationException("Unexpected lighting level.");
            }

            // Get input buffers
            SharpDX.Direct3D11.Buffer meshIndexBuffer;
            Format meshIndexBufferFormat;
            PrimitiveTopology meshTopology;
            InputLayout meshInputLayout;
            VertexBufferBinding meshVerJBinding;
            ShaderResourceView envSRV;
            switch (m_environment.EnvironmentType)
            {
                // -----------------------------------------------------
                case EnvironmentType.SolidColor:
                    // SolidColor binds no index buffer, layout, vertex buffer or texture. Its
                    // draws use 3 vertices, so the solid vertex shader must produce positions
                    // without vertex input, and a 3-vertex TriangleStrip forms a single triangle.
                    meshIndexBuffer = null;
                    meshIndexBufferFormat = Format.Unknown;
                    meshTopology = PrimitiveTopology.TriangleStrip;
                    meshInputLayout = null;
                    meshVerJBinding = new VertexBufferBinding(null, 0, 0);
                    envSRV = null;
                    break;

                // -----------------------------------------------------
                case EnvironmentType.WorldBox:
                case EnvironmentType.WorldSphere:
                case EnvironmentType.Phisical:
                case EnvironmentType.Partial:
                    // Every mesh type needs Mesh for its buffers and for IndexCount in the draws
                    // below, so a null mesh is rejected here.
                    if (m_environment.Mesh == null)
                    {
                        throw new InvalidOperationException("Mesh cannot be null for this type of environment.");
                    }
                    meshIndexBuffer = m_environment.Mesh.IndexBuffer;
                    meshIndexBufferFormat = m_environment.Mesh.IndicesFormat;
                    meshTopology = PrimitiveTopology.TriangleList;
                    meshInputLayout = m_stageResources.MeshVertexLayout;
                    meshVerJBinding = new VertexBufferBinding(m_environment.Mesh.VertexBuffer, m_environment.Mesh.StrideBytes, 0);
                    // Phisical never binds a texture at slot 0; the other mesh types bind the
                    // environment texture's view, or null when Texture is null.
                    envSRV = m_environment.EnvironmentType == EnvironmentType.Phisical || m_environment.Texture == null ? null : m_environment.Texture.ShaderResourceView;
                    break;

                // -----------------------------------------------------
                default: throw new ArgumentOutOfRangeException("Environment type is not implemented!");
            }

            // Calculate shaders
            VertexShader envVS;
            GeometryShader envGS;
            PixelShader envPS;
            // Each type maps to a vertex, geometry and pixel shader, all requested with the same
            // shaderFeatures so instanced levels get instanced variants. Partial uses the same
            // shaders as WorldSphere.
            switch (m_environment.EnvironmentType)
            {
                // -----------------------------------------------------
                case EnvironmentType.SolidColor:
                    envVS = m_stageResources.GetEnvironmentSolidVS(shaderFeatures);
                    envGS = m_stageResources.GetEnvironmentSolidGS(shaderFeatures);
                    envPS = m_stageResources.GetEnvironmentSolidPS(shaderFeatures);
                    break;

                // -----------------------------------------------------
                case EnvironmentType.WorldBox:
                    envVS = m_stageResources.GetEnvironmentUVVS(shaderFeatures);
                    envGS = m_stageResources.GetEnvironmentUVGS(shaderFeatures);
                    envPS = m_stageResources.GetEnvironmentWorldBoxPS(shaderFeatures);
                    break;
                    
                // -----------------------------------------------------
                case EnvironmentType.WorldSphere:
                    envVS = m_stageResources.GetEnvironmentUVVS(shaderFeatures);
                    envGS = m_stageResources.GetEnvironmentUVGS(shaderFeatures);
                    envPS = m_stageResources.GetEnvironmentWorldSpherePS(shaderFeatures);
                    break;

                // -----------------------------------------------------
                case EnvironmentType.Phisical:
                    envVS = m_stageResources.GetEnvironmentViewDirVS(shaderFeatures);
                    envGS = m_stageResources.GetEnvironmentViewDirGS(shaderFeatures);
                    envPS = m_stageResources.GetEnvironmentPhysicsPS(shaderFeatures);
                    break;

                // -----------------------------------------------------
                case EnvironmentType.Partial:
                    envVS = m_stageResources.GetEnvironmentUVVS(shaderFeatures);
                    envGS = m_stageResources.GetEnvironmentUVGS(shaderFeatures);
                    envPS = m_stageResources.GetEnvironmentWorldSpherePS(shaderFeatures);
                    break;

                // -----------------------------------------------------
                default: throw new ArgumentOutOfRangeException();
            }
            
            // Setup instancing buffers and RT indices
            if (useInstancing)
            {
                // Fills the per-instance matrix buffer from the world matrix, render set and
                // camera projection, and writes the render target indices. These buffers are bound
                // below at vertex shader slot 0 and geometry shader slot 0.
                m_stageResources.SetupEnvironmentSpaceInstBuffers(worldMat, m_renderSet, camProjMat);
                m_stageResources.RTIndexBuffer.Write(deviceContext, m_renderSet.RenderTargetIndices);
            }

            // Setup pipeline and run
            var dofDistance = m_commonData.EnvironmentDofDistance;
            deviceContext.InputAssembler.PrimitiveTopology = meshTopology;
            deviceContext.InputAssembler.InputLayout = meshInputLayout;
            // For SolidColor these calls bind null buffers and a null layout, so no input
            // assembler state from an earlier effect is left bound.
            deviceContext.InputAssembler.SetIndexBuffer(meshIndexBuffer, meshIndexBufferFormat, 0);
            deviceContext.InputAssembler.SetVertexBuffers(0, meshVerJBinding);

            deviceContext.VertexShader.Set(envVS);
            // The same EnvironmentConstants buffer feeds vertex and pixel shader slot 0; its
            // contents are written just before each draw, after all bindings are made.
            deviceContext.VertexShader.SetConstantBuffers(0, new[] { m_stageResources.EnvironmentConstants });
            if (useInstancing)
            {
                deviceContext.VertexShader.SetShaderResources(0, new ShaderResourceView[] { m_stageResources.MatrixInstBuffer.SRV });
            }
            if (useInstancing)
            {
                deviceContext.GeometryShader.SetShaderResources(0, new ShaderResourceView[] { m_stageResources.RTIndexBuffer.SRV });
            }
            deviceContext.GeometryShader.Set(envGS);

            deviceContext.Rasterizer.State = rasterizerState;
            deviceContext.Rasterizer.SetViewport(viewport);

            // envSRV is null for SolidColor, for Phisical and when Texture is missing, leaving
            // pixel shader slot 0 empty.
            deviceContext.PixelShader.SetShaderResources(0, new[] { envSRV });
            deviceContext.PixelShader.SetConstantBuffers(0, new[] { m_stageResources.EnvironmentConstants });
            deviceContext.PixelShader.SetSampler(0, m_stageResources.LinearWrapSampler);
            deviceContext.PixelShader.Set(envPS);
            
            deviceContext.OutputMerger.SetTargets(depthView, targetRenderView);
            deviceContext.OutputMerger.DepthStencilState = depthState;
            deviceContext.OutputMerger.BlendState = m_stageResources.BlendState;
            deviceContext.OutputMerger.BlendFactor = new Color4(0);
            // int.MaxValue sets every sample mask bit except the highest.
            deviceContext.OutputMerger.BlendSampleMask = int.MaxValue;

            // SolidColor issues non-indexed 3-vertex draws and mesh types issue indexed draws of
            // Mesh.IndexCount; within each branch the level picks instanced, single or per-portal
            // drawing. Levels not listed here were already rejected by the first switch.
            switch (m_environment.EnvironmentType)
            {
                case EnvironmentType.SolidColor:
                    switch (m_level)
                    {
                        // -----------------------------------------------------
                        case LightingLevel.GenerateHqCubeMaps:
                        case LightingLevel.GenerateLqCubeMaps:
                            // Reflection-bound levels scale the multiplier before writing
                            // constants; for example, a Multiplier of 2.0 with a highlight
                            // multiplier of 0.5 gives 1.0. The Camera level leaves it unscaled.
                            m_environment.Multiplier *= m_commonData.EnvironmentInReflectionHighlightMutliplier;
                            m_stageResources.SetupEnvironmentConstants(m_environment, Float4x4.Identity, dofDistance);
                            // One instance per portal; with 3 portals the 3-vertex triangle is
                            // drawn 3 times, with per-instance data from the buffers filled above.
                            D3D11Tools.DrawInstancedAndReportToProfiler(deviceContext, 3, m_renderSet.Portals.Length, 0, 0, m_profilingSession);
                            break;

                        // -----------------------------------------------------
                        case LightingLevel.Camera:
                            m_stageResources.SetupEnvironmentConstants(m_environment, Float4x4.Identity, dofDistance);
                            // Zero or one portal takes the non-instanced path, which matches the
                            // non-instanced shader variants the Camera level selected for that
                            // case.
                            if (m_renderSet.Portals.Length > 1)
                            {
                                D3D11Tools.DrawInstancedAndReportToProfiler(deviceContext, 3, m_renderSet.Portals.Length, 0, 0, m_profilingSession);
                            }
                            else
                            {
                                D3D11Tools.DrawAndReportToProfiler(deviceContext, 3, 0, m_profilingSession);
                            }
                            break;

                        // -----------------------------------------------------
                        case LightingLevel.PlaneReflectionLevel1:
                        case LightingLevel.PlaneReflectionLevel2:
                            m_environment.Multiplier *= m_commonData.EnvironmentInReflectionHighlightMutliplier;
                            // One draw per portal, each with its own stencil reference from
                            // ExtraReferences[i]; with zero portals nothing is drawn at these
                            // levels.
                            for (var i = 0; i < m_renderSet.Portals.Length; i++)
                            {
                                m_stageResources.SetupEnvironmentConstants(m_environment, Float4x4.Identity, dofDistance);
                                deviceContext.OutputMerger.DepthStencilReference = (int)m_renderSet.ExtraReferences[i];
                                D3D11Tools.DrawAndReportToProfiler(deviceContext, 3, 1, m_profilingSession);
                            }
                            break;
                    }
                    break;
                    
                default:
                    switch (m_level)
                    {
                        // -----------------------------------------------------
                        case LightingLevel.GenerateHqCubeMaps:
                        case LightingLevel.GenerateLqCubeMaps:
                            m_environment.Multiplier *= m_commonData.EnvironmentInReflectionHighlightMutliplier;
                            m_stageResources.SetupEnvironmentConstants(m_environment, Float4x4.Identity, dofDistance);
                            // At cube map levels the constants carry Identity even for meshes, and
                            // worldMat reaches the GPU only through the instance buffers filled
                            // above.
                            D3D11Tools.DrawIndexedInstancedAndReportToProfiler(deviceContext, m_environment.Mesh.IndexCount, m_renderSet.Portals.Length, 0, 0, 0, m_profilingSession);
                            break;

                        // -----------------------------------------------------
                        case LightingLevel.Camera:
                            // The non-instanced transform combines worldMat, only ViewMatrices[0]
                            // and the environment's projection for this viewport.
                            m_stageResources.SetupEnvironmentConstants(m_environment, worldMat * m_renderSet.ViewMatrices[0] * camProjMat, dofDistance);
                            if (m_renderSet.Portals.Length > 1)
                            {
                                D3D11Tools.DrawIndexedInstancedAndReportToProfiler(deviceContext, m_environment.Mesh.IndexCount, m_renderSet.Portals.Length, 0, 0, 0, m_profilingSession);
                            }
                            else
                            {
                                D3D11Tools.DrawIndexedAndReportToProfiler(deviceContext, m_environment.Mesh.IndexCount, 0, 0, m_profilingSession);
                            }
                            break;

                        // -----------------------------------------------------
                        case LightingLevel.PlaneReflectionLevel1:
                        case LightingLevel.PlaneReflectionLevel2:
                            m_environment.Multiplier *= m_commonData.EnvironmentInReflectionHighlightMutliplier;
                            for (var i = 0; i < m_renderSet.Portals.Length; i++)
                            {
                                // Uses ViewMatrices[i] and ExtraReferences[i], so both must have
                                // at least Portals.Length entries.
                                m_stageResources.SetupEnvironmentConstants(m_environment, worldMat * m_renderSet.ViewMatrices[i] * camProjMat, dofDistance);
                                deviceContext.OutputMerger.DepthStencilReference = (int)m_renderSet.ExtraReferences[i];
                                D3D11Tools.DrawIndexedAndReportToProfiler(deviceContext, m_environment.Mesh.IndexCount, 0, 0, m_profilingSession);
                            }
                            break;
                    }
                    break;
            }

            // Cleanup
            D3D11Tools.Cleanup(deviceContext, m_stageResources, CleanupTargets.VsGsPsTargetsTopology);
        }

        /// <summary>
        /// Places the Y rotation by -Yaw between translations by minus and plus the mesh bounds
        /// center. With row vectors, where the leftmost factor applies first, the yaw pivots about
        /// a vertical line through that center. The HorizonHeight shift along Y commutes with every
        /// other factor. Example: Yaw 0 makes the two center translations cancel, leaving only a
        /// lift of HorizonHeight.
        /// </summary>
        private static Float4x4 CalculateWorldMatrix(ref Environment environment)
        {
            var localMeshBounds = environment.MeshBounds;
            return Float4x4.Translation(new Float3(0.0f, environment.HorizonHeight, 0.0f)) *
                   Float4x4.Translation(-localMeshBounds.Center) *
                   Float4x4.RotationY(-environment.Yaw) *
                   Float4x4.Translation(localMeshBounds.Center);
        }
    }
}
