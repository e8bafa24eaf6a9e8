/*
 * Provides the shared Direct3D11 work for lighting draw effects: it binds an entity's mesh,
 * textures and constant buffers on the device context from the stage resources, then issues
 * indexed draws wrapped in profiler blocks. State for the whole frame sits in the shared common
 * data, and boolean flags there let the per-stage constants, the light and material buffers and
 * the per-viewport target clears run once, however many effects call them.
 * SetupGeometryDataForEntity itself runs the per-stage constant setup before writing per-draw
 * constants and binding buffers, and RenderEntity or RenderEntityInstanced then draw whatever mesh
 * is bound. The static GroupEntitiesByFeatures buckets entities by the shader feature flags their
 * materials imply, split into opaque and semitransparent sets. The lighting level fixed at
 * construction selects the profiler tint, while render sets and previous-frame matrices are looked
 * up per level and viewport.
 */
using System;
using System.Collections.Generic;
using SharpDX.Direct3D11;
using Priteza.JALRILIO.Profiling;
using Priteza.JALRILIO.Scene;
using Priteza.JALRILIO.Views;
using Viewport = SharpDX.Viewport;
using GalmeRel;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting
{
    /// <summary>
    /// Реализация для Direct3D11 рисовальных функций, вызывающихся из традиционных стадий рисовалки.
    /// </summary>
    public abstract class LightingDrawingEffect : Direct3D11DrawingEffect
    {
        #region Поля

        /// <summary>
        /// Ресурсы конвейера.
        /// </summary>
        protected readonly LightingFrameStageResources m_stageResources;

        /// <summary>
        /// Уровень конвейера.
        /// </summary>
        protected readonly LightingLevel m_level;
        
        #endregion

        #region Свойства
        /// <summary>
        /// The profiler tint depends only on the lighting level passed to the constructor, so all
        /// blocks of one effect share a color; a Camera-level effect, for example, reports in red
        /// through GetLevelRenderColor.
        /// </summary>
        protected override Float4 ProfileColor
        {
            get
            {
                return GetLevelRenderColor(m_level);
            }
        }        

        #endregion

        #region Конструкторы

        /// <summary>
        /// Конструктор.
        /// </summary>
        protected LightingDrawingEffect(LightingFrameStageResources stageResources,
            Direct3D11FrameStagesCommonData commonData, FrameProfiler.FrameProfilingSession profilingSession, 
            FrameCancellationToken cancellationToken, int viewportIndex, LightingLevel level)
            : base(commonData, profilingSession, cancellationToken, viewportIndex)
        {
            // The stage resources supply the device context and the constant buffers that every
            // method below writes or binds, and the level stays fixed for the effect's lifetime.
            m_stageResources = stageResources;
            m_level = level;
        }
        #endregion

        #region Методы
        
        /// <summary>
        /// Нарисовать сущность сцены.
        /// </summary>
        /// <param name="entity">Сущность сцены.</param>
        public void RenderEntity(DrawingEntity entity)
        {
            // The label carries the entity index, so the profiler attributes this draw's cost per
            // entity; every BeginBlock here is closed by the EndBlock after the draw.
            m_profilingSession.BeginBlock($"Render entity #{entity.Index}", BlockSeverity.High, Util.Yellow);

            // Draws IndexCount indices starting at index 0 with base vertex 0, using whatever
            // index buffer, vertex buffer and shaders are bound now, so this entity's mesh must
            // already be bound, as SetupGeometryDataForEntity does.
            D3D11Tools.DrawIndexedAndReportToProfiler(m_stageResources.DeviceContext,
                entity.Mesh.IndexCount, 0, 0, m_profilingSession);

            m_profilingSession.EndBlock();
        }

        /// <summary>
        /// Нарисовать инстанцированную сущность сцены.
        /// </summary>
        /// <param name="entity">Сущность сцены.</param>
        /// <param name="numberInstances"></param>
        /// <param name="startInstanceLocation"></param>
        public void RenderEntityInstanced(DrawingEntity entity, int numberInstances = 1,
            int startInstanceLocation = 0)
        {
            // For entity 7 drawn with 3 instances the label becomes "Render entity #7*3"; with one
            // instance (the default) it stays "Render entity #7".
            var profileString = $"Render entity #{entity.Index}";
            if (numberInstances > 1) profileString += $"*{numberInstances}";

            m_profilingSession.BeginBlock(profileString, BlockSeverity.High, Util.Yellow);

            // Same indexed draw as RenderEntity, but repeated numberInstances times starting from
            // startInstanceLocation in the instance data.
            D3D11Tools.DrawIndexedInstancedAndReportToProfiler(m_stageResources.DeviceContext,
                entity.Mesh.IndexCount, numberInstances,  0, 0, startInstanceLocation, m_profilingSession);

            m_profilingSession.EndBlock();
        }
        
        /// <summary>
        /// Set up geometry data for entity and return visibility flags.
        /// </summary>
        /// <param name="renderSet"></param>
        /// <param name="entity"></param>
        /// <param name="features"></param>
        /// <param name="viewport"></param>
        /// <param name="instancingSkipInvisible"></param>
        public int[] SetupGeometryDataForEntity(RenderSet renderSet, DrawingEntity entity,
            ShaderFeatures features, Viewport viewport, bool instancingSkipInvisible = true)
        {
            // A zero-length array, not null, is returned when the Instancing flag is absent, so
            // callers can always read the result's length.
            var visibilityFlags = new int[0];
            // Only the first view, view-projection matrix and clip plane of the render set are
            // used; an empty array falls back to identity or a default Plane instead of throwing.
            var viewMatrix = renderSet.ViewMatrices.Length > 0 ? renderSet.ViewMatrices[0] : Float4x4.Identity;
            var viewProjMatrix = renderSet.ViewProjMatrices.Length > 0 ? renderSet.ViewProjMatrices[0] : Float4x4.Identity;
            var clipPlane = renderSet.ClipPlanes.Length > 0 ? renderSet.ClipPlanes[0] : new Plane();
            var context = m_stageResources.DeviceContext;

            // Per-stage constants are prepared before the per-draw ones below; the shared flag
            // inside makes repeated calls across entities cost only a check.
            SetupPerStageConstantsOnce();

            // Обновить оставшиеся данные константного буффера на данном шейдере
            var prevViewProjMatrix = (features & ShaderFeatures.Velocity) != 0
                ? GetPrevViewProjMatrix(entity, LightingLevel.Camera)
                : Float4x4.Identity;

            // The jitter offset is taken for this effect's viewport index, so every viewport gets
            // its own sub-pixel offset in the per-draw constants.
            m_stageResources.SetupPerDrawConstants(entity, viewMatrix, viewProjMatrix, prevViewProjMatrix, clipPlane,
                viewport, m_commonData.JitterOffset[m_viewportIndex]);

            // With instancing, the stage resources fill the instance data for this entity and
            // return its visibility flags; instancingSkipInvisible is passed through unchanged.
            if ((features & ShaderFeatures.Instancing) != 0)
            {
                visibilityFlags = m_stageResources.SetupInstancingDependedData(renderSet, entity.Index,
                    instancingSkipInvisible);
            }
            
            // Задать данные о сущности отрисовки
            context.InputAssembler.SetIndexBuffer(entity.Mesh.IndexBuffer, entity.Mesh.IndicesFormat, 0);
            // The mesh's vertex buffer goes into input slot 0 with the mesh's own stride and
            // offset 0, matching the index buffer bound just above.
            context.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(entity.Mesh.VertexBuffer,
                entity.Mesh.StrideBytes, 0));

            // Карта плотности для шейдера оболочки
            if ((features & ShaderFeatures.Displacement) != 0 && entity.Mesh.DensityMapBufferShaderResourceView != null)
            {
                // The density map is bound to hull shader slot 0 only when displacement is
                // requested and the mesh has one; otherwise the slot keeps whatever Direct3D11 had
                // bound before.
                context.HullShader.SetShaderResource(0, entity.Mesh.DensityMapBufferShaderResourceView);
            }

            if ((features & ShaderFeatures.Displacement) != 0 && entity.NormalMap != null)
            {
                // Domain shader slot 4 receives the normal map only for displacement; the
                // pixel-shader normal map binding is done separately in
                // SetupFragmentDataForEntity.
                context.DomainShader.SetShaderResource(4, entity.NormalMap.ShaderResourceView);
            }

            // Empty unless the Instancing branch above filled it.
            return visibilityFlags;
        }

        /// <summary>
        /// Задать константные буффера для всех доступных типов шейдеров.
        /// </summary>
        public void SetPerDrawConstantsToShaiders()
        {
            // The same per-draw buffer goes into slot 1 of all five shader stages, so any stage in
            // the active pipeline reads the same per-draw data.
            var context = m_stageResources.DeviceContext;
            context.VertexShader.SetConstantBuffer(1, m_stageResources.PerDrawConstants);
            context.HullShader.SetConstantBuffer(1, m_stageResources.PerDrawConstants);
            context.DomainShader.SetConstantBuffer(1, m_stageResources.PerDrawConstants);
            context.GeometryShader.SetConstantBuffer(1, m_stageResources.PerDrawConstants);
            context.PixelShader.SetConstantBuffer(1, m_stageResources.PerDrawConstants);
        }

        /// <summary>
        /// Подготовить буффер констант, описывающих параметры рисовалки.
        /// </summary>
        public void SetupPerStageConstantsOnce()
        {
            // The flag lives in the common data shared by the effects, so once any effect has run
            // this block, the others built on the same common data skip it.
            if (!m_commonData.ArePerStageConstantsSet)
            {
                // Stays 0 when there are no shadow map resources; otherwise it is the shadow map
                // texture width in texels.
                float shadowMapsResolution = 0;
                if (m_commonData.ShadowMapsExternalResources != null)
                    shadowMapsResolution = m_commonData.ShadowMapsExternalResources.ShadowMapsBuffer.Texture.Description.Width;

                // Falls back to 9 without cube reflection resources; otherwise it is the mip count
                // those resources report.
                float maxCubemapLod = 9;
                if (m_commonData.CubeReflectionMapsExternalResources != null)
                    maxCubemapLod = m_commonData.CubeReflectionMapsExternalResources.GetNumberMipMaps();

                m_stageResources.SetupPerStageConstants(m_commonData.Lights.Count,
                    m_commonData.GlobalAmbient, shadowMapsResolution,
                    m_commonData.NormalDeviationPmCmMultiplier, maxCubemapLod);

                m_stageResources.SetupUE4LightingConstants(
                    m_commonData.InsideLightColorMultiplier,
                    m_commonData.SunColorMultiplier);

                m_stageResources.SetupShadowConstants(
                    m_commonData.ShadowTechnique,
                    m_commonData.ShadowDepthGradient,
                    m_commonData.ShadowsDensity);

                // Set only after all three setups have run, so every per-stage constant has been
                // written before later calls skip this block.
                m_commonData.ArePerStageConstantsSet = true;
            }
        }

        /// <summary>
        /// Задать параметры отрисовки в пиксельный шейдер.
        /// </summary>
        /// <param name="entity">Сущность сцены.</param>
        /// <param name="features">Используемые свойства шейдеров.</param>
        public void SetupFragmentDataForEntity(DrawingEntity entity, ShaderFeatures features)
        {
            var context = m_stageResources.DeviceContext;

            // The null-conditional binds null when the entity lacks the map, which clears the
            // texture a previous draw left in slots 5 and 6.
            if ((features & ShaderFeatures.DiffuseMap) != 0)
                context.PixelShader.SetShaderResource(5, entity.DiffuseMap?.ShaderResourceView);

            if ((features & ShaderFeatures.NormalMap) != 0)
                context.PixelShader.SetShaderResource(6, entity.NormalMap?.ShaderResourceView);

            // A cube map is bound only when the CubeReflectionMap flag is set and
            // OutputReflDofDist is not; an entity's static cubemap takes priority over the shared
            // cube map chosen by CubeMapIndex.
            if (((features & ShaderFeatures.OutputReflDofDist) == 0) && ((features & ShaderFeatures.CubeReflectionMap) != 0))
            {
                ShaderResourceView cubeMapSRV = null;

                if (entity.StaticCubemap != null)
                {
                    cubeMapSRV = entity.StaticCubemap.ShaderResourceView;
                }
                else if (m_commonData.CubeReflectionMapsExternalResources != null)
                {
                    cubeMapSRV = m_commonData.CubeReflectionMapsExternalResources.
                        GetQualitySpecificColorCubeMapSRV(entity.CubeMapIndex);
                }

                // set only if present
                if (cubeMapSRV != null)
                {
                    // Pixel shader slot 7 gets the cube map, and sampler slot 3 gets the trilinear
                    // sampler it is sampled with.
                    context.PixelShader.SetShaderResource(7, cubeMapSRV);
                    context.PixelShader.SetSampler(3, m_stageResources.TriLinearSampler);
                }
            }

            // Slots 8 and 9 follow the same rule as 5 and 6, binding null when the entity has no
            // such map.
            if ((features & ShaderFeatures.ReflectionMap) != 0)
                context.PixelShader.SetShaderResource(8, entity.ReflectionMap?.ShaderResourceView);

            if ((features & ShaderFeatures.GlossinessMap) != 0)
                context.PixelShader.SetShaderResource(9, entity.GlossinessMap?.ShaderResourceView);
        }

        private int CalclateMinimumLOD(DrawingEntity entity, ShaderResourceView cubeMapSrv)
        {
            // Maps 1 - Glossiness through Saturate and a fourth root to a fraction of the cube
            // map's mip count, truncated to int and capped at 12; a saturated value of 0.5 with 10
            // mips gives 0.5^0.25 ≈ 0.84, so 8.4, so 8.
            var cubeMapInNormalRange = (MathF.Pow(MathF.Saturate(1f - entity.Glossiness), 0.25f));

            return Math.Min((int)(cubeMapInNormalRange *
                                  cubeMapSrv.Description.TextureCube.MipLevels), 12);
        }
        
        /// <summary>
        /// Задать буффера с данными об источниках света и материалов.
        /// </summary>
        public void SetupLightsAndMatrialsBuffersOnce()
        {
            // Guarded by a shared flag like the per-stage constants: lights with their IES angle
            // and candela data, the shadow map data buffers and a material buffer built from all
            // entities in the common data are uploaded once.
            if (!m_commonData.AreLightsAndMatrialsBuffersSet)
            {
                m_stageResources.SetupLights(m_commonData.Lights, m_commonData.IesCosAngles,
                    m_commonData.IesCandelas);
                // Skipped without shadow map resources; the light and material buffers are still
                // set.
                m_commonData.ShadowMapsExternalResources?.UpdateDataBuffers();
                m_stageResources.SetupMaterialsBuffer(m_commonData.Entities);

                m_commonData.AreLightsAndMatrialsBuffersSet = true;
            }
        }

        /// <summary>
        /// Распределить переданные сущности в словари для их осуществления.
        /// </summary>
        /// <param name="scene">Сцена с данными.</param>
        /// <param name="entities">Сущности для распределения.</param>
        /// <param name="opaque">Непрозрачные сущности для рисования.</param>
        /// <param name="semitransparent">Полупрозрачные сущности для рисования (по блендингу).</param>
        public static void GroupEntitiesByFeatures(Priteza.JALRILIO.Scene.Scene scene, IEnumerable<DrawingEntity> entities,
            out Dictionary<ShaderFeatures, List<DrawingEntity>> opaque,
            out Dictionary<ShaderFeatures, List<DrawingEntity>> semitransparent)
        {
            #region Распределить сущности по категориям в зависимости от используемых свойств шейдеров

            // Fresh dictionaries are made on every call, so both outputs are assigned and empty
            // when there are no entities.
            opaque = new Dictionary<ShaderFeatures, List<DrawingEntity>>();
            semitransparent = new Dictionary<ShaderFeatures, List<DrawingEntity>>();

            foreach (var entity in entities)
            {
                // Flags accumulate per entity. Displacement and Parallax are only considered when
                // a normal map exists, so an entity with a diffuse map, a normal map and
                // ParallaxFactor 0.2 gets DiffuseMap|NormalMap|Parallax, and one with a density
                // buffer but no normal map gets no Displacement.
                var shaderFeatures = ShaderFeatures.None;
                if (entity.DiffuseMap != null)
                    shaderFeatures |= ShaderFeatures.DiffuseMap;

                if (entity.NormalMap != null)
                {
                    shaderFeatures |= ShaderFeatures.NormalMap;
                    if (entity.Mesh.DensityMapBuffer != null)
                        shaderFeatures |= ShaderFeatures.Displacement;
                    if (entity.ParallaxFactor != 0f)
                        shaderFeatures |= ShaderFeatures.Parallax;
                }

                if (entity.ReflectionMap != null)
                    shaderFeatures |= ShaderFeatures.ReflectionMap;

                if (entity.GlossinessMap != null)
                    shaderFeatures |= ShaderFeatures.GlossinessMap;

                if (entity.IsAlphaTest)
                    shaderFeatures |= ShaderFeatures.AlphaTest;

                if (entity.HasPlaneReflection)
                    shaderFeatures |= ShaderFeatures.PlaneReflection;

                if (entity.HasCubeMapReflection)
                    shaderFeatures |= ShaderFeatures.CubeReflectionMap;

                // Выделить словарь для группы, в котором располагается сущность
                var dictionary = entity.IsOpaque ? opaque : semitransparent;

                // Если такого набора фич еще нет в словаре, то выделить под них список
                if (!dictionary.TryGetValue(shaderFeatures, out var list))
                {
                    // The first entity with a given flag combination creates its list; later
                    // entities with equal flags reuse it, keeping their input order.
                    list = new List<DrawingEntity>();
                    dictionary[shaderFeatures] = list;
                }

                // Поместить сущность в список сущностей с данным набором фич
                list.Add(entity);
            }
            #endregion
        }

        /// <summary>
        /// Очистить буффер рисовалки для цвета и глубины.
        /// </summary>
        public void InitialRenderTargetsClear()
        {
            // clear only once
            if (m_commonData.AreColorRenderTargetsClear[m_viewportIndex] == false)
            {
                // The sRGB clear color has its alpha forced to 0 when the fill clear color effect
                // is enabled.
                var clearColorSrgb = m_commonData.ClearColorSrgb.ToSharpDXColor4();
                if (m_commonData.IsFillClearColorEffectEnabled)
                    clearColorSrgb.Alpha = 0;

                if (m_commonData.HdrRenderChainExternalResources != null)
                {
                    // Both the source and the target of this viewport's HDR chain are cleared to
                    // the same color.
                    m_stageResources.DeviceContext.ClearRenderTargetView(
                        m_commonData.HdrRenderChainExternalResources.GetRenderChain(m_viewportIndex).GetSourceRTV(), clearColorSrgb);

                    m_stageResources.DeviceContext.ClearRenderTargetView(
                        m_commonData.HdrRenderChainExternalResources.GetRenderChain(m_viewportIndex).GetTargetRTV(), clearColorSrgb);
                }
                // The back buffer is cleared only when there is no LDR chain, whether or not an
                // HDR chain exists.
                if (m_commonData.LdrRenderChainExternalResources != null)
                {
                    m_stageResources.DeviceContext.ClearRenderTargetView(
                        m_commonData.LdrRenderChainExternalResources.GetRenderChain(m_viewportIndex).GetSourceRTV(), clearColorSrgb);

                    m_stageResources.DeviceContext.ClearRenderTargetView(
                        m_commonData.LdrRenderChainExternalResources.GetRenderChain(m_viewportIndex).GetTargetRTV(), clearColorSrgb);
                }
                else
                    m_stageResources.DeviceContext.ClearRenderTargetView(m_commonData.FrameBuffer.GetBackBufferRTV(m_viewportIndex),
                        clearColorSrgb);

                if (m_commonData.DepthBufferExternalResources != null)
                {
                    // Depth is cleared to 1 and stencil to 0 for this viewport's depth buffer.
                    m_stageResources.DeviceContext.ClearDepthStencilView(
                        m_commonData.DepthBufferExternalResources.GetBuffer(m_viewportIndex).GetDSV(), DepthStencilClearFlags.Depth | DepthStencilClearFlags.Stencil, 1, 0);
                }

                // The flag is per viewport, so every viewport's targets are cleared once, on the
                // first call made for that viewport.
                m_commonData.AreColorRenderTargetsClear[m_viewportIndex] = true;
            }
        }

        /// <summary>
        /// Получить соответствующий уровню рендер сет.
        /// </summary>
        /// <param name="level">Уровень.</param>
        /// <param name="viewportIndex"></param>
        /// <param name="isSimultaneousViewportsPass"></param>
        /// <returns></returns>
        protected RenderSet GetCorrespondingRenderSet(LightingLevel level, int viewportIndex, bool isSimultaneousViewportsPass = false)
        {
            // GenerateShadowMaps has no case here and falls into the default, which throws
            // ArgumentOutOfRangeException.
            switch (level)
            {
                case LightingLevel.GenerateLqCubeMaps:
                    return m_commonData.LqCubeMapsGenerationRenderSet ?? default(RenderSet);
                case LightingLevel.GenerateHqCubeMaps:
                    return m_commonData.HqCubeMapsGenerationRenderSet ?? default(RenderSet);
                case LightingLevel.Camera:
                    // for simultaneous pass combine the render sets of all viewports
                    if (isSimultaneousViewportsPass)
                    {
                        // For a simultaneous pass, the camera sets of all viewports are copied
                        // into a new array and combined into one set, and viewportIndex is
                        // ignored.
                        var aggregateRenderSets = new RenderSet[m_commonData.CameraRenderSet.Length];
                        for (var i = 0; i < m_commonData.CameraRenderSet.Length; i++)
                        {
                            aggregateRenderSets[i] = m_commonData.CameraRenderSet[i];
                        }

                        return RenderSet.Combine(aggregateRenderSets);
                    }

                    // Otherwise the camera set comes straight from the array by viewport index,
                    // with no null fallback.
                    return m_commonData.CameraRenderSet[viewportIndex];
                case LightingLevel.PlaneReflectionLevel1:
                    return m_commonData.PlaneReflectionsLevel1RenderSet[viewportIndex] ?? default(RenderSet);
                case LightingLevel.PlaneReflectionLevel2:
                    return m_commonData.PlaneReflectionsLevel2RenderSet[viewportIndex] ?? default(RenderSet);
                default:
                    throw new ArgumentOutOfRangeException("level");
            }
        }
        
        /// <summary>
        /// Maps each of the six levels to a fixed profiler color; any other value throws.
        /// </summary>
        protected static Float4 GetLevelRenderColor(LightingLevel level)
        {
            switch (level)
            {
                case LightingLevel.GenerateShadowMaps:
                    return Util.Gray;
                case LightingLevel.GenerateLqCubeMaps:
                    return Util.Violet;
                case LightingLevel.GenerateHqCubeMaps:
                    return Util.Yellow;
                case LightingLevel.Camera:
                    return Util.Red;
                case LightingLevel.PlaneReflectionLevel1:
                    return Util.Green;
                case LightingLevel.PlaneReflectionLevel2:
                    return Util.Blue;
                default:
                    throw new ArgumentOutOfRangeException("level");
            }
        }

        /// <summary>
        /// Picks this effect's per-viewport dictionary of previous-frame matrices for the Camera or
        /// one of the two plane reflection levels; other levels throw.
        /// </summary>
        protected Float4x4 GetPrevViewProjMatrix(DrawingEntity entity, LightingLevel level)
        {
            Dictionary<string, Float4x4> prevFrameWorldViewProjectionMatrices;
            switch (level)
            {
                case LightingLevel.Camera:
                    prevFrameWorldViewProjectionMatrices = m_commonData.CameraPrevFrameWorldViewProjectionMatrices[m_viewportIndex];
                    break;
                case LightingLevel.PlaneReflectionLevel1:
                    prevFrameWorldViewProjectionMatrices = m_commonData.PM1PrevFrameWorldViewProjectionMatrices[m_viewportIndex];
                    break;
                case LightingLevel.PlaneReflectionLevel2:
                    prevFrameWorldViewProjectionMatrices = m_commonData.PM2PrevFrameWorldViewProjectionMatrices[m_viewportIndex];
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(level), level, null);
            }
            
            Float4x4 prevViewProjMatrix;
            // The lookup is keyed by entity name; when it has no entry, the entity's current
            // Transform is returned instead.
            if (!prevFrameWorldViewProjectionMatrices.TryGetValue(entity.Name, out prevViewProjMatrix))
                prevViewProjMatrix = entity.Transform;
            return prevViewProjMatrix;
        }

        #endregion
    }
}
