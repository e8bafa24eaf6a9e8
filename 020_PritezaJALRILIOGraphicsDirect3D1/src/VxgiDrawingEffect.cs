/*
 * Runs voxel-based global illumination tracing for whichever lighting level is current.
 * PerformDrawing chooses, per level, the render set, G-buffer or cube-map face textures, view
 * tracer and output target, then hands them to PerformGI, looping over cube-map faces or
 * reflecting portals. Afterwards it resets the pipeline stages.
 * ComposeIndirectDiffuseAndSpecularMaps draws full-screen triangles that blend the traced indirect
 * diffuse and specular results into their targets, stencil-masked for plane reflections.
 * CopyToDiagnosticsBuffers mirrors traced results into optional diagnostic textures. Native
 * tracing-parameter structs held by pointer are freed on Dispose, after which the getters that
 * copy them out must not be used.
 */
using SharpDX;
using SharpDX.Direct3D;
using SharpDX.Direct3D11;
using SharpDX.Mathematics.Interop;
using System;
using System.Runtime.InteropServices;
using Priteza.JALRILIO.Graphics;
using Priteza.JALRILIO.Graphics.Direct3D11;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting;
using Priteza.JALRILIO.Profiling;
using Priteza.JALRILIO.Scene;
using Priteza.JALRILIO.Tools;
using GalmeRel;
using Float3 = GalmeRel.Float3;
using Float4 = GalmeRel.Float4;
using Rectangle = GalmeRel.Rectangle;

namespace Priteza.JALRILIO.Graphics.Direct3D11.VXGI
{
    public partial class VxgiDrawingEffect : LightingDrawingEffect, IDisposable
    {
        unsafe VxgiSystem* m_pVxgiSystem;
        VxgiResources m_refVxgiResources;
        VxgiExternalResources m_refVxgiExternalResources;

        /// <summary>
        /// Holds shadow-map matrices by reference; the "ref" prefix on this and the resource fields
        /// marks objects owned elsewhere, which this effect does not dispose.
        /// </summary>
        Float4x4[] m_refShadowMapMatrices;
        /// <summary>
        /// Viewport rectangle for the Camera and both plane-reflection levels; cube-map levels
        /// ignore it and use a fixed 512x512 rectangle.
        /// </summary>
        Rectangle m_ViewportRect;

        /// <summary>
        /// Camera position and direction are used only at the Camera level; cube-map and
        /// plane-reflection levels derive them from each render set's view matrix instead.
        /// </summary>
        Float3 m_f3CamPos;
        Float3 m_f3CamDir;

        float m_fAmbientScale;
        float m_fDiffuseScale;
        float m_fSpecularScale;

        int m_iMaxSamples;
        int m_iStackLevels;
        float m_fClipmapRange;

        float m_fMultiBounceScale;
        bool m_bEnableMultiBounce;

        unsafe global::VXGI.EmittanceFormat.Enum m_EmittanceFormat;
        bool m_bEnableNvidiaExtensions;

        EffectDebugMode m_EffectDebugMode;
        int m_iDebugLevel;
        bool m_bVoxelizeDebugScene;

        /// <summary>
        /// Optional diagnostic targets: when non-null they receive a copy of the traced result or
        /// are cleared to black; when null, CopyToDiagnosticsBuffers skips them.
        /// </summary>
        RenderTexture2D m_diffuseIndirrectIlluminationDiagnosticsBuffer;
        RenderTexture2D m_specularIndirrectIlluminationDiagnosticsBuffer;

        float m_fReflDOFDistance;

        /// <summary>
        /// If both this and m_SpecularTracingIsEnabled are false, PerformDrawing returns before
        /// touching the device context, so no cleanup runs either.
        /// </summary>
        bool m_DiffuseTracingIsEnabled;
        /// <summary>
        /// Native allocation freed by DeallocateManagedMembers and copied out by
        /// GetDiffuseTracingParameters; it is null after disposal.
        /// </summary>
        unsafe global::VXGI.DiffuseTracingParameters* m_pDiffuseTracingParameters;

        bool m_SpecularTracingIsEnabled;
        unsafe global::VXGI.SpecularTracingParameters* m_pSpecularTracingParameters;
        /// <summary>
        /// Plane-reflection portals whose PassIntensity is below the threshold for their level are
        /// skipped, so raising a threshold reduces how many mirrors get traced.
        /// </summary>
        float m_PMlevel1ReflectionThreshold;
        float m_PMlevel2ReflectionThreshold;

        float m_fVoxelizationEntityVolumeThreshold;

        Scene.Scene m_scene;

        /// <summary>
        /// Dispatches on m_level. Levels that loop stop at the first PerformGI call returning
        /// false; the break there leaves only the for loop, so the code after the loop (mip
        /// invalidation, then cleanup) still runs. Any level not listed throws.
        /// </summary>
        unsafe protected override void PerformDrawing()
        {
            if (!m_DiffuseTracingIsEnabled && !m_SpecularTracingIsEnabled)
                return;

            DeviceContext refContext = m_stageResources.DeviceContext;
            CleanupTargets cleanupTargets;

            switch (m_level)
            {
                case LightingLevel.GenerateHqCubeMaps:
                    {
                        // A null generation render set means no high-quality cube maps are
                        // pending, so the level does nothing beyond the final cleanup.
                        if (m_commonData.HqCubeMapsGenerationRenderSet == null)
                            break;

                        // With the origin at 0,0, Right and Bottom equal Width and Height, so the
                        // viewport built from them below is 512x512.
                        Rectangle cmViewpotRect = new Rectangle(0, 0, 512, 512);

                        // Each portal entry is one cube-map face, so cmi runs over every face of
                        // every cube map in the set.
                        for (int cmi = 0; cmi < m_commonData.HqCubeMapsGenerationRenderSet.Value.Portals.Length; ++cmi)
                        {
                            SharpDX.Viewport vp = new SharpDX.Viewport(cmViewpotRect.Left, cmViewpotRect.Top, cmViewpotRect.Right, cmViewpotRect.Bottom);

                            // CopyElement takes out the single-face render set for this index, so
                            // PerformGI sees only the geometry for one face.
                            RenderSet renderSet = m_commonData.HqCubeMapsGenerationRenderSet.Value.CopyElement(cmi);

                            // The same scratch face textures are reused for every face; each
                            // iteration overwrites them before tracing, which is why the copies
                            // must precede PerformGI.
                            Texture2D refCmapFaceDepthTexture = m_refVxgiExternalResources.GetHqCubemapFaceDepth().Texture;
                            Texture2D refCmapFaceNormalTexture = m_refVxgiExternalResources.GetHqCubemapFaceNormal().Texture;
                            Texture2D refCmapFaceColorTexture = m_refVxgiExternalResources.GetHqCubemapFaceColor().Texture;
                            ShaderResourceView refCmapFaceColorSRV = m_refVxgiExternalResources.GetHqCubemapFaceColor().GetSRV();

                            Texture2DDescription cmapColorDesc = m_commonData.CubeReflectionMapsExternalResources.HqColorMaps.Texture.Description;

                            ResourceRegion region = new ResourceRegion();
                            region.Right = cmViewpotRect.Width;
                            region.Bottom = cmViewpotRect.Height;
                            region.Back = 1;

                            // The color array has mips, so slice cmi at mip 0 is subresource
                            // MipLevels * cmi; for example, with 10 mips, face 3 is subresource
                            // 30. Depth and normal are indexed by cmi directly, which picks slice
                            // cmi's top level only when those arrays have a single mip.
                            refContext.CopySubresourceRegion(m_commonData.CubeReflectionMapsExternalResources.HqColorMaps.Texture, cmapColorDesc.MipLevels * cmi, null, refCmapFaceColorTexture, 0, 0, 0, 0);
                            refContext.CopySubresourceRegion(m_commonData.CubeReflectionMapsExternalResources.HqDepthMaps.Texture, cmi, null, refCmapFaceDepthTexture, 0, 0, 0, 0);
                            refContext.CopySubresourceRegion(m_commonData.CubeReflectionMapsExternalResources.HqNormalMaps.Texture, cmi, null, refCmapFaceNormalTexture, 0, 0, 0, 0);

                            Float3 vCamPos = Util.GetViewPositionFromViewMatrix(m_commonData.HqCubeMapsGenerationRenderSet.Value.ViewMatrices[cmi]);
                            Float3 vCamDir = Util.GetViewDirectionFromViewMatrix(m_commonData.HqCubeMapsGenerationRenderSet.Value.ViewMatrices[cmi]);
                            // The traced result is written straight into mip 0 of this face's
                            // slice in the color array, which is why its mips are invalidated
                            // after the loop.
                            RenderTargetView cubeMapRTV = m_commonData.CubeReflectionMapsExternalResources.HqColorMaps.GetRTVElement(cmi, 0);
                            global::VXGI.IViewTracer* pCubemapsTracer = m_refVxgiExternalResources.GetCubemapsTracer();

                            // The shared cubemap tracer serves every face; a false return stops
                            // processing the remaining faces.
                            if (!PerformGI(vp, renderSet, refCmapFaceColorSRV, refCmapFaceDepthTexture, refCmapFaceNormalTexture, cmViewpotRect, vCamPos, vCamDir, pCubemapsTracer, cubeMapRTV, m_DiffuseTracingIsEnabled, m_SpecularTracingIsEnabled, false))
                                break;

                            // Six faces per cube map: cmi 13 gives index 2 and face 1.
                            int index = cmi / 6;
                            int face = cmi - index * 6;
                            VE2Logger.WriteLine("HQ CubeMap#" + index + " face#" + face + " was processed by VXGI.");
                        }

                        // Marks the high-quality color maps' lower mips as stale, since only mip 0
                        // of each traced face was rewritten.
                        m_commonData.CubeReflectionMapsExternalResources.InvalidateMipsOfHqColorMaps();
                    }
                    break;
                // Same steps as the high-quality branch, but with the low-quality render set,
                // scratch textures and cube-map arrays.
                case LightingLevel.GenerateLqCubeMaps:
                    {
                        if (m_commonData.LqCubeMapsGenerationRenderSet == null)
                            break;

                        // Same fixed 512x512 face size as the high-quality branch.
                        Rectangle cmViewpotRect = new Rectangle(0, 0, 512, 512);

                        for (int cmi = 0; cmi < m_commonData.LqCubeMapsGenerationRenderSet.Value.Portals.Length; ++cmi)
                        {
                            SharpDX.Viewport vp = new SharpDX.Viewport(cmViewpotRect.Left, cmViewpotRect.Top, cmViewpotRect.Right, cmViewpotRect.Bottom);

                            RenderSet renderSet = m_commonData.LqCubeMapsGenerationRenderSet.Value.CopyElement(cmi);

                            Texture2D refCmapFaceDepthTexture = m_refVxgiExternalResources.GetLqCubemapFaceDepth().Texture;
                            Texture2D refCmapFaceNormalTexture = m_refVxgiExternalResources.GetLqCubemapFaceNormal().Texture;
                            Texture2D refCmapFaceColorTexture = m_refVxgiExternalResources.GetLqCubemapFaceColor().Texture;
                            ShaderResourceView refCmapFaceColorSRV = m_refVxgiExternalResources.GetLqCubemapFaceColor().GetSRV();

                            Texture2DDescription cmapColorDesc = m_commonData.CubeReflectionMapsExternalResources.LqColorMaps.Texture.Description;

                            ResourceRegion region = new ResourceRegion();
                            region.Right = cmViewpotRect.Width;
                            region.Bottom = cmViewpotRect.Height;
                            region.Back = 1;

                            // Color subresource again skips MipLevels entries per face, while
                            // depth and normal use cmi directly.
                            refContext.CopySubresourceRegion(m_commonData.CubeReflectionMapsExternalResources.LqColorMaps.Texture, cmapColorDesc.MipLevels * cmi, null, refCmapFaceColorTexture, 0, 0, 0, 0);
                            refContext.CopySubresourceRegion(m_commonData.CubeReflectionMapsExternalResources.LqDepthMaps.Texture, cmi, null, refCmapFaceDepthTexture, 0, 0, 0, 0);
                            refContext.CopySubresourceRegion(m_commonData.CubeReflectionMapsExternalResources.LqNormalMaps.Texture, cmi, null, refCmapFaceNormalTexture, 0, 0, 0, 0);

                            Float3 vCamPos = Util.GetViewPositionFromViewMatrix(m_commonData.LqCubeMapsGenerationRenderSet.Value.ViewMatrices[cmi]);
                            Float3 vCamDir = Util.GetViewDirectionFromViewMatrix(m_commonData.LqCubeMapsGenerationRenderSet.Value.ViewMatrices[cmi]);
                            RenderTargetView cubeMapRTV = m_commonData.CubeReflectionMapsExternalResources.LqColorMaps.GetRTVElement(cmi, 0);
                            global::VXGI.IViewTracer* pCubemapsTracer = m_refVxgiExternalResources.GetCubemapsTracer();

                            if (!PerformGI(vp, renderSet, refCmapFaceColorSRV, refCmapFaceDepthTexture, refCmapFaceNormalTexture, cmViewpotRect, vCamPos, vCamDir, pCubemapsTracer, cubeMapRTV, m_DiffuseTracingIsEnabled, m_SpecularTracingIsEnabled, false))
                                break;

                            // Index and face of the processed face for the log line: cmi 7 gives
                            // index 1, face 1.
                            int index = cmi / 6;
                            int face = cmi - index * 6;
                            VE2Logger.WriteLine("LQ CubeMap#" + index + " face#" + face + " was processed by VXGI.");
                        }

                        // Flags the low-quality color maps' lower mips for regeneration after
                        // their top level was retraced.
                        m_commonData.CubeReflectionMapsExternalResources.InvalidateMipsOfLqColorMaps();
                    }
                    break;
                // Traces once for the current viewport using the stored camera position and
                // direction; PerformGI's result is not checked here, because there is no loop to
                // stop.
                case LightingLevel.Camera:
                    {
                        SharpDX.Viewport vp = new SharpDX.Viewport(m_ViewportRect.X, m_ViewportRect.Y, m_ViewportRect.Width, m_ViewportRect.Height);
                        RenderSet renderSet = m_commonData.CameraRenderSet[m_viewportIndex];
                        // G-buffer 0's SRV and G-buffer 2's texture occupy the same argument slots
                        // that receive the face color SRV and face normal texture in the cube-map
                        // branches.
                        ShaderResourceView gbuffer0SRV = m_commonData.GBufferExternalResources.GetBuffer0(m_viewportIndex).GetSRV();
                        Texture2D depthBufferTexture = m_commonData.DepthBufferExternalResources.GetBuffer(m_viewportIndex).Texture;
                        Texture2D albedoTexture = m_commonData.GBufferExternalResources.GetBuffer2(m_viewportIndex).Texture;

                        // Each viewport has its own GI map and its own camera tracer, both
                        // selected by m_viewportIndex.
                        RenderTargetView outputRTV = m_refVxgiExternalResources.GetViewportGiMap(m_viewportIndex).GetRTV();
                        global::VXGI.IViewTracer* pCameraTracer = m_refVxgiExternalResources.GetCameraTracer(m_viewportIndex);

                        PerformGI(vp, renderSet, gbuffer0SRV, depthBufferTexture, albedoTexture, m_ViewportRect, m_f3CamPos, m_f3CamDir, pCameraTracer, outputRTV, m_DiffuseTracingIsEnabled, m_SpecularTracingIsEnabled, true);
                    }
                    break;
                case LightingLevel.PlaneReflectionLevel1:
                    {
                        // Every reflecting portal of the current viewport is traced in turn, and
                        // all of them write into the same viewport GI map.
                        RenderSet renderSetPME1 = CppCliGenericsCompatibilityWapper.GetCommonDataPlaneReflectionsLevel1RenderSetAt(m_commonData, m_viewportIndex);
                        for (int pi = 0; pi < renderSetPME1.Portals.Length; ++pi)
                        {
                            double passIntensity = renderSetPME1.Portals[pi].PassIntensity;
                            if (passIntensity < m_PMlevel1ReflectionThreshold)
                                continue;

                            RenderSet renderSet = renderSetPME1.CopyElement(pi);
                            SharpDX.Viewport vp = new SharpDX.Viewport(m_ViewportRect.X, m_ViewportRect.Y, m_ViewportRect.Width, m_ViewportRect.Height);
                            ShaderResourceView gbuffer0SRV = m_commonData.GBufferExternalResources.GetBuffer0(m_viewportIndex).GetSRV();
                            Texture2D depthBufferTexture = m_commonData.DepthBufferExternalResources.GetBuffer(m_viewportIndex).Texture;
                            Texture2D albedoTexture = m_commonData.GBufferExternalResources.GetBuffer2(m_viewportIndex).Texture;

                            Priteza.JALRILIO.Portals.PortalTreeNode currentPortal = renderSetPME1.Portals[pi];
                            // The portal's Reference, cast to int, selects which level-1 mirror
                            // tracer to use, so each mirror keeps its own tracer.
                            int mirrorIndex = (int)currentPortal.Reference;

                            global::VXGI.IViewTracer* pViewTracer = m_refVxgiExternalResources.GetPlaneMirrorSetLevel1Tracer(m_viewportIndex, mirrorIndex);

                            // Camera position and direction come from the copied portal set's
                            // first view matrix, that is, the reflected view rather than
                            // m_f3CamPos.
                            Float3 vCamPos = Util.GetViewPositionFromViewMatrix(renderSet.ViewMatrices[0]);
                            Float3 vCamDir = Util.GetViewDirectionFromViewMatrix(renderSet.ViewMatrices[0]);
                            RenderTargetView outputRTV = m_refVxgiExternalResources.GetViewportGiMap(m_viewportIndex).GetRTV();

                            if (!PerformGI(vp, renderSet, gbuffer0SRV, depthBufferTexture, albedoTexture, m_ViewportRect, vCamPos, vCamDir, pViewTracer, outputRTV, m_DiffuseTracingIsEnabled, m_SpecularTracingIsEnabled, false))
                                break;
                        }
                    }
                    break;
                case LightingLevel.PlaneReflectionLevel2:
                    {
                        // Level 2 repeats level 1 with its own threshold; the tracer is chosen by
                        // a value packed into ExtraReferences rather than by the portal Reference.
                        RenderSet renderSetPME2 = CppCliGenericsCompatibilityWapper.GetCommonDataPlaneReflectionsLevel2RenderSetAt(m_commonData, m_viewportIndex);
                        for (int pi = 0; pi < renderSetPME2.Portals.Length; ++pi)
                        {
                            double passIntensity = renderSetPME2.Portals[pi].PassIntensity;
                            if (passIntensity < m_PMlevel2ReflectionThreshold)
                                continue;

                            RenderSet renderSet = renderSetPME2.CopyElement(pi);
                            SharpDX.Viewport vp = new SharpDX.Viewport(m_ViewportRect.X, m_ViewportRect.Y, m_ViewportRect.Width, m_ViewportRect.Height);
                            ShaderResourceView gbuffer0SRV = m_commonData.GBufferExternalResources.GetBuffer0(m_viewportIndex).GetSRV();
                            Texture2D depthBufferTexture = m_commonData.DepthBufferExternalResources.GetBuffer(m_viewportIndex).Texture;
                            Texture2D albedoTexture = m_commonData.GBufferExternalResources.GetBuffer2(m_viewportIndex).Texture;

                            // Shifts right by 4 and keeps the low 3 bits, giving 0 to 7; for
                            // example, 0x35 gives 3.
                            int mirrorSize = (int)renderSetPME2.ExtraReferences[pi] >> 0x4 & ((1 << 3) - 1);

                            global::VXGI.IViewTracer* pViewTracer = m_refVxgiExternalResources.GetPlaneMirrorSetLevel2Tracer(m_viewportIndex, mirrorSize);

                            Float3 vCamPos = Util.GetViewPositionFromViewMatrix(renderSet.ViewMatrices[0]);
                            Float3 vCamDir = Util.GetViewDirectionFromViewMatrix(renderSet.ViewMatrices[0]);
                            RenderTargetView outputRTV = m_refVxgiExternalResources.GetViewportGiMap(m_viewportIndex).GetRTV();

                            if (!PerformGI(vp, renderSet, gbuffer0SRV, depthBufferTexture, albedoTexture, m_ViewportRect, vCamPos, vCamDir, pViewTracer, outputRTV, m_DiffuseTracingIsEnabled, m_SpecularTracingIsEnabled, false))
                                break;
                        }
                    }
                    break;
                default:
                    throw new InvalidOperationException("Unexpected lighting level.");
            }

            // Resets the shader stages, topology and blend state bound during tracing and
            // composition, so the next stage starts from a known pipeline state.
            cleanupTargets = CleanupTargets.VsHsDsGsPsTargetsTopologyBlend;
            D3D11Tools.Cleanup(refContext, m_stageResources, cleanupTargets);
        }

        /// <summary>
        /// Profiler label made from the current level's enum name, for example "VXGI @ Camera".
        /// </summary>
        protected override string ProfileText
        {
            get
            {
                LightingLevel lightingLevel = m_level;
                return "VXGI @ " + lightingLevel;
            }
        }

        /// <summary>
        /// Frees both native parameter structs, passing Module1.@delete a size argument for each,
        /// and nulls the pointers, so a second call skips them.
        /// </summary>
        unsafe void DeallocateManagedMembers()
        {
            if (m_pDiffuseTracingParameters != null)
                global::Module1.@delete(m_pDiffuseTracingParameters, 216ul);
            m_pDiffuseTracingParameters = null;
            if (m_pSpecularTracingParameters != null)
                global::Module1.@delete(m_pSpecularTracingParameters, 96ul);
            m_pSpecularTracingParameters = null;
        }

        internal Float3 CamPos { get { return m_f3CamPos; } set { m_f3CamPos = value; } }
        internal Float3 CamDir { get { return m_f3CamDir; } set { m_f3CamDir = value; } }

        internal float ClipmapRange { get { return m_fClipmapRange; } set { m_fClipmapRange = value; } }

        internal int MaxSamples { get { return m_iMaxSamples; } set { m_iMaxSamples = value; } }
        internal int StackLevels { get { return m_iStackLevels; } set { m_iStackLevels = value; } }
        internal EffectDebugMode DebugRenderMode { get { return m_EffectDebugMode; } set { m_EffectDebugMode = value; } }
        internal int DebugLevel { get { return m_iDebugLevel; } set { m_iDebugLevel = value; } }
        internal bool VoxelizeDebugScene { get { return m_bVoxelizeDebugScene; } set { m_bVoxelizeDebugScene = value; } }

        internal RenderTexture2D DiffuseIndirrectIlluminationDiagnosticsBuffer
        {
            get { return m_diffuseIndirrectIlluminationDiagnosticsBuffer; }
            set { m_diffuseIndirrectIlluminationDiagnosticsBuffer = value; }
        }

        internal RenderTexture2D SpecularIndirrectIlluminationDiagnosticsBuffer
        {
            get { return m_specularIndirrectIlluminationDiagnosticsBuffer; }
            set { m_specularIndirrectIlluminationDiagnosticsBuffer = value; }
        }

        internal float GetReflDOFDistance()
        {
            return m_fReflDOFDistance;
        }

        internal void SetReflDOFDistance(float value)
        {
            m_fReflDOFDistance = value;
        }

        internal bool GetDiffuseTracingIsEnabled()
        {
            return m_DiffuseTracingIsEnabled;
        }

        internal void SetDiffuseTracingIsEnabled(bool value)
        {
            m_DiffuseTracingIsEnabled = value;
        }

        /// <summary>
        /// Copies the whole native struct into the caller's buffer and returns that same pointer;
        /// it dereferences m_pDiffuseTracingParameters without a check, so it must not be called
        /// after DeallocateManagedMembers.
        /// </summary>
        internal unsafe global::VXGI.DiffuseTracingParameters* GetDiffuseTracingParameters(global::VXGI.DiffuseTracingParameters* retrnValue)
        {
            *retrnValue = *m_pDiffuseTracingParameters;
            return retrnValue;
        }

        internal bool GetSpecularTracingIsEnabled()
        {
            return m_SpecularTracingIsEnabled;
        }

        internal void SetSpecularTracingIsEnabled(bool value)
        {
            m_SpecularTracingIsEnabled = value;
        }

        /// <summary>
        /// Same copy-out contract as the diffuse getter; the source pointer must still be
        /// allocated.
        /// </summary>
        internal unsafe global::VXGI.SpecularTracingParameters* GetSpecularTracingParameters(global::VXGI.SpecularTracingParameters* retrnValue)
        {
            *retrnValue = *m_pSpecularTracingParameters;
            return retrnValue;
        }

        /// <summary>
        /// Receives raw native SRV pointers, wraps them in SharpDX views and copies the underlying
        /// textures into the diagnostic buffers. CopyResource needs the source and destination to
        /// match in size and format.
        /// </summary>
        unsafe void CopyToDiagnosticsBuffers(bool diffuseTracingIsEnabled, bool specularTracingIsEnabled, ID3D11ShaderResourceView* indirectDiffuseSRV, ID3D11ShaderResourceView* indirectSpecularSRV)
        {
            DeviceContext refContext = m_stageResources.DeviceContext;

            if (DiffuseIndirrectIlluminationDiagnosticsBuffer != null)
            {
                if (diffuseTracingIsEnabled)
                {
                    // QueryInterfaceOrNull gets the texture behind the view; the using block
                    // releases that texture reference after the copy.
                    using (Texture2D refTexture = new ShaderResourceView((IntPtr)indirectDiffuseSRV).Resource.QueryInterfaceOrNull<Texture2D>())
                        refContext.CopyResource(refTexture, DiffuseIndirrectIlluminationDiagnosticsBuffer.Texture);
                }
                else
                {
                    // Clearing to black when this tracing pass is off keeps the diagnostic view
                    // from showing a result left over from an earlier frame.
                    RawColor4 clearColorValue = Color4.Black;
                    refContext.ClearRenderTargetView(DiffuseIndirrectIlluminationDiagnosticsBuffer.GetRTV(), clearColorValue);
                }
            }

            if (SpecularIndirrectIlluminationDiagnosticsBuffer != null)
            {
                if (specularTracingIsEnabled)
                {
                    using (Texture2D refTexture = new ShaderResourceView((IntPtr)indirectSpecularSRV).Resource.QueryInterfaceOrNull<Texture2D>())
                        refContext.CopyResource(refTexture, SpecularIndirrectIlluminationDiagnosticsBuffer.Texture);
                }
                else
                {
                    RawColor4 clearColorValue = Color4.Black;
                    refContext.ClearRenderTargetView(SpecularIndirrectIlluminationDiagnosticsBuffer.GetRTV(), clearColorValue);
                }
            }
        }

        /// <summary>
        /// Makes up to two full-screen passes. Diffuse is drawn into refIDiffRTV, and at
        /// plane-reflection levels it is masked by a stencil test against stencilRef. Specular is
        /// added into the HDR render chain's source target under a stencil test with reference 128.
        /// </summary>
        void ComposeIndirectDiffuseAndSpecularMaps(SharpDX.Viewport viewport, ShaderResourceView indirectDiffuseSRV, ShaderResourceView indirectSpecularSRV, ShaderResourceView albedoSRV, RenderTargetView refIDiffRTV, bool diffuseTracingIsEnabled, bool specularTracingIsEnabled, int stencilRef)
        {
            // Opens a profiler block colored by level, closed by EndBlock at the end, so both
            // passes are counted under one block.
            Float4 levelRenderColor = GetLevelRenderColor(m_level);
            m_profilingSession.BeginBlock("Compose Indirect Diffuse and Specular..", BlockSeverity.Low, levelRenderColor);

            RawColor4 blendFactorColor;
            DeviceContext refContext = m_stageResources.DeviceContext;

            // Only the plane-reflection levels restrict composition to the stencil-marked mirror
            // pixels.
            bool isStenclEnabled = false;
            switch (m_level)
            {
                case LightingLevel.PlaneReflectionLevel2:
                case LightingLevel.PlaneReflectionLevel1:
                    isStenclEnabled = true;
                    break;
            }

            // No input layout or vertex buffer is bound: FullScreenTriangleVS produces the three
            // vertices of the triangle drawn by each pass on its own.
            refContext.InputAssembler.PrimitiveTopology = PrimitiveTopology.TriangleList;
            refContext.InputAssembler.InputLayout = null;
            VertexBufferBinding vertexBinding = new VertexBufferBinding(null, 0, 0);
            refContext.InputAssembler.SetVertexBuffers(0, vertexBinding);
            refContext.VertexShader.Set(m_stageResources.FullScreenTriangleVS);
            refContext.Rasterizer.State = m_stageResources.CwRasterizerState;
            RawViewportF vp = viewport;
            refContext.Rasterizer.SetViewport(vp);
            refContext.OutputMerger.BlendState = m_stageResources.BlendState;
            blendFactorColor = new Color4(0, 0, 0, 0);
            refContext.OutputMerger.BlendFactor = blendFactorColor;
            refContext.OutputMerger.BlendSampleMask = int.MaxValue;

            if (diffuseTracingIsEnabled)
            {
                // GlobalAmbient goes into the shared float4 constant buffer bound to slot 0 for
                // the diffuse compose shader.
                m_stageResources.SetupCommonFloat4Constants(m_commonData.GlobalAmbient, 0, 0, 0);
                refContext.PixelShader.SetConstantBuffer(0, m_stageResources.CommonFloat4Constants);
                // Albedo goes in slot 0 and indirect diffuse in slot 1; the specular pass later
                // rebinds only slot 1, so albedo stays bound when diffuse ran first.
                refContext.PixelShader.SetShaderResources(0, new ShaderResourceView[2] { albedoSRV, indirectDiffuseSRV });
                refContext.PixelShader.Set(m_refVxgiResources.GetComposeIndirectDiffusePS());
                DepthStencilState refStencilState = m_stageResources.DepthDisabledState;
                // Without stencil, no depth-stencil view is bound, and the pass writes every pixel
                // of the viewport.
                DepthStencilView refDSV = null;
                if (isStenclEnabled)
                {
                    refStencilState = m_stageResources.DepthDisabledStencilEqualKeepState;
                    refContext.OutputMerger.DepthStencilReference = stencilRef;
                    // The stencil test needs the viewport's depth-stencil buffer, which holds the
                    // mirror masks written earlier.
                    refDSV = m_commonData.DepthBufferExternalResources.GetBuffer(m_viewportIndex).GetDSV();
                }
                refContext.OutputMerger.DepthStencilState = refStencilState;
                refContext.OutputMerger.SetTargets(refDSV, refIDiffRTV);
                D3D11Tools.DrawAndReportToProfiler(refContext, 3, 0, m_profilingSession);
            }

            if (specularTracingIsEnabled)
            {
                // At plane-reflection levels the specular pass still runs, but it uses the fixed
                // reference 128 rather than stencilRef; the log line records that.
                if (isStenclEnabled)
                    VE2Logger.Write("Stencil not supported for specular tracing");

                RenderTargetView refScOutputRTV = m_commonData.HdrRenderChainExternalResources.GetRenderChain(m_viewportIndex).GetSourceRTV();
                DepthStencilView refDSV = m_commonData.DepthBufferExternalResources.GetBuffer(m_viewportIndex).GetDSV();
                refContext.PixelShader.SetShaderResources(1, new ShaderResourceView[1] { indirectSpecularSRV });
                refContext.PixelShader.Set(m_refVxgiResources.GetComposeIndirectSpecularPS());
                // The specular pass always tests the stencil, so it only touches pixels whose
                // stencil equals 128.
                refContext.OutputMerger.DepthStencilState = m_stageResources.DepthDisabledStencilEqualKeepState;
                refContext.OutputMerger.DepthStencilReference = 128;
                refContext.OutputMerger.SetTargets(refDSV, refScOutputRTV);
                // The specular pass uses its own blend state, replacing the one set at the top of
                // the method.
                refContext.OutputMerger.BlendState = m_refVxgiResources.GetComposeIndirectSpecularBlendState();
                blendFactorColor = new Color4(0, 0, 0, 0);
                refContext.OutputMerger.BlendFactor = blendFactorColor;
                refContext.OutputMerger.BlendSampleMask = int.MaxValue;
                D3D11Tools.DrawAndReportToProfiler(refContext, 3, 0, m_profilingSession);
            }

            m_profilingSession.EndBlock();
        }

        /// <summary>
        /// The disposing flag decides whether the native parameter structs are freed; a call with
        /// false releases nothing.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
                DeallocateManagedMembers();
        }

        /// <summary>
        /// Frees the native structs and tells the garbage collector that no finalization is needed.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
