/*
 * Creates and owns the GPU resources that VXGI tracing needs for a set of viewports. These are one
 * half-float GI render target per viewport, optional HQ and LQ scratch cube map faces (color,
 * normal and depth) taken from the resource manager's caches, and native view tracers for the
 * cameras, the cube maps and up to two levels of plane mirrors. The constructor allocates these in
 * order; if any step throws, DisposeGraphicsResources releases what already exists and the
 * exception is rethrown. Tracers live in native arrays from Module1.@new, one level deeper for
 * mirror sets, and the getters index those arrays directly.
 */
using System;
using GalmeRel;
using Priteza.JALRILIO.Graphics.Direct3D11.ExternalResources;
using Priteza.JALRILIO.Views;
using SharpDX.DXGI;

namespace Priteza.JALRILIO.Graphics.Direct3D11.VXGI
{
    internal unsafe partial class VxgiExternalResources
    {
        /// <summary>Size of a cube map face traced by VXGI.</summary>
        internal const int CUBEMAP_FACE_SIZE = 512;

        /// <summary>Plane mirrors of level 1 with a tracer of their own, per viewport.</summary>
        internal const int MAX_PLANE_MIRRORS_LEVEL1 = 16;

        /// <summary>Level 2 mirror sizes, three bits of a portal's extra reference, per viewport.</summary>
        internal const int MAX_PLANE_MIRRORS_LEVEL2 = 8;

        private readonly bool m_bWaitForRenders;

        /// <summary>Whether the viewports are passed one by one, so the resources wait between renders.</summary>
        public bool WaitForRenders => m_bWaitForRenders;

        /// <summary>
        /// Allocates a GI map per viewport, the scratch faces of the requested cube map qualities,
        /// and the view tracers of the cameras, the cube maps and the requested mirror levels.
        /// Whatever was created is released again when a step fails.
        /// </summary>
        public VxgiExternalResources(Direct3D11ResourceManager resourceManager, VxgiSystem* pGISystem, Rectangle[] viewports,
            bool bHQ, bool bLQ, bool gipl1, bool gipl2, ResourceQuality quality, bool bWaitForRenders)
            : base(resourceManager, viewports)
        {
            // These fields are set before the try block, so a failure inside it still finds the
            // system pointer and a token array whose unfilled entries are null for the cleanup to
            // skip.
            m_pGISystem = pGISystem;
            m_resourceQuality = quality;
            m_bWaitForRenders = bWaitForRenders;
            m_refGiMapToken = new ICachedResourceToken[viewports.Length];
            try
            {
                for (int i = 0; i < viewports.Length; i++)
                {
                    var desc = GetDefaultDescription(viewports, i, false);
                    desc.ResourceFormat = desc.RtvFormat = desc.SrvFormat = desc.UavFormat = Format.R16G16B16A16_Float;
                    desc.BindFlags = SharpDX.Direct3D11.BindFlags.RenderTarget | SharpDX.Direct3D11.BindFlags.ShaderResource;
                    // Each viewport gets its own cache index, counting down from GIMap, so
                    // viewport 2 uses GIMap - 2 and no two GI maps share a cache slot.
                    int uniqueIndex = (int)UniqueExternalResourceIndexes.GIMap - i;
                    m_refGiMapToken[i] = CppCliGenericsCompatibilityWapper.RenderTexture2DCache_Allocate(m_resourceManager, desc, uniqueIndex, "VXGI:GiMap#" + uniqueIndex);
                }

                if (bHQ)
                {
                    AllocateCubemapFace("HQ", out m_refHqCubemapFaceColorToken, out m_refHqCubemapFaceDepthToken, out m_refHqCubemapFaceNormalToken);
                    m_bHqCubeMapResourcesCreated = true;
                }
                if (bLQ)
                {
                    AllocateCubemapFace("LQ", out m_refLqCubemapFaceColorToken, out m_refLqCubemapFaceDepthToken, out m_refLqCubemapFaceNormalToken);
                    m_bLqCubeMapResourcesCreated = true;
                }

                // Cube map tracers come after the camera tracers and before the mirror sets. A
                // single shared tracer serves both cube map qualities.
                m_ppCameraGITracers = CreateTracers(viewports.Length);
                if (bHQ || bLQ)
                    m_pCubemapsGITracer = CreateTracer();
                if (gipl1)
                {
                    // The count is stored before the sets are built. If CreateTracerSets throws,
                    // it has already destroyed its own sets and the pointer field is still null,
                    // so the cleanup returns early for this level.
                    m_numerPlaneMirrorSetLevel1GITracers = viewports.Length;
                    m_pppPlaneMirrorSetLevel1GITracers = CreateTracerSets(viewports.Length, MAX_PLANE_MIRRORS_LEVEL1);
                    m_bPml1TracersCreated = true;
                }
                if (gipl2)
                {
                    m_numerPlaneMirrorSetLevel2GITracers = viewports.Length;
                    m_pppPlaneMirrorSetLevel2GITracers = CreateTracerSets(viewports.Length, MAX_PLANE_MIRRORS_LEVEL2);
                    m_bPml2TracersCreated = true;
                }
            }
            catch
            {
                // Releases the GI maps, faces and tracers created so far, then rethrows the
                // original exception so the caller never receives a half-built object.
                DisposeGraphicsResources();
                throw;
            }
        }

        internal global::VXGI.IViewTracer* GetCameraTracer(int viewportIndex)
        {
            // There is no bounds check here, so the index must be below the viewport count and the
            // resources must not have been disposed yet.
            return m_ppCameraGITracers[viewportIndex];
        }

        internal global::VXGI.IViewTracer* GetPlaneMirrorSetLevel1Tracer(int viewportIndex, int mirrorIndex)
        {
            // A mirror index of 16 or more yields null instead of reading past the per-viewport
            // set of MAX_PLANE_MIRRORS_LEVEL1 tracers.
            return mirrorIndex < MAX_PLANE_MIRRORS_LEVEL1 ? m_pppPlaneMirrorSetLevel1GITracers[viewportIndex][mirrorIndex] : null;
        }

        internal global::VXGI.IViewTracer* GetPlaneMirrorSetLevel2Tracer(int viewportIndex, int mirrorSize)
        {
            // The size indexes the set directly, so the caller keeps it within 0..7, the
            // MAX_PLANE_MIRRORS_LEVEL2 slots built per viewport.
            return m_pppPlaneMirrorSetLevel2GITracers[viewportIndex][mirrorSize];
        }

        /// <summary>Releases the tracers and returns the buffers to their caches; safe to call again.</summary>
        private void DisposeGraphicsResources()
        {
            if (m_refGiMapToken != null)
            {
                foreach (var token in m_refGiMapToken)
                {
                    if (token != null)
                        CppCliGenericsCompatibilityWapper.RenderTexture2DCache_Free(m_resourceManager, token);
                }
                // Clearing the array makes a second call skip the GI maps entirely.
                m_refGiMapToken = null;
            }

            FreeCubemapFace(ref m_refHqCubemapFaceColorToken, ref m_refHqCubemapFaceDepthToken, ref m_refHqCubemapFaceNormalToken);
            FreeCubemapFace(ref m_refLqCubemapFaceColorToken, ref m_refLqCubemapFaceDepthToken, ref m_refLqCubemapFaceNormalToken);
            m_bHqCubeMapResourcesCreated = false;
            m_bLqCubeMapResourcesCreated = false;

            // Uses the same viewport count that CreateTracers received, so the native array is
            // freed with the size it was allocated with. A null array returns at once.
            DestroyTracers(m_ppCameraGITracers, Viewports.Length);
            m_ppCameraGITracers = null;
            if (m_pCubemapsGITracer != null)
                global::Module1.VxgiSystem_DestroyViewTracer(m_pGISystem, m_pCubemapsGITracer);
            m_pCubemapsGITracer = null;
            DestroyTracerSets(m_pppPlaneMirrorSetLevel1GITracers, m_numerPlaneMirrorSetLevel1GITracers, MAX_PLANE_MIRRORS_LEVEL1);
            m_pppPlaneMirrorSetLevel1GITracers = null;
            // Zeroing the counts with the pointers keeps a repeated call from walking a freed
            // array.
            m_numerPlaneMirrorSetLevel1GITracers = 0;
            DestroyTracerSets(m_pppPlaneMirrorSetLevel2GITracers, m_numerPlaneMirrorSetLevel2GITracers, MAX_PLANE_MIRRORS_LEVEL2);
            m_pppPlaneMirrorSetLevel2GITracers = null;
            m_numerPlaneMirrorSetLevel2GITracers = 0;
            m_bPml1TracersCreated = false;
            m_bPml2TracersCreated = false;
        }

        private void AllocateCubemapFace(string quality, out ICachedResourceToken colorToken, out ICachedResourceToken depthToken, out ICachedResourceToken normalToken)
        {
            // One 512 by 512 rectangle describes the face, and index 0 selects it in
            // GetDefaultDescription.
            var face = new[] { new Rectangle(0, 0, CUBEMAP_FACE_SIZE, CUBEMAP_FACE_SIZE) };
            // The three buffers of a quality take the three slots below its base index: color at
            // base - 1, normal at base - 2 and depth at base - 3. For example, "LQ" color uses
            // CubeMapsLQ - 1. Any quality string other than "HQ" falls to the LQ indexes.
            int uniqueIndex = quality == "HQ" ? (int)UniqueExternalResourceIndexes.CubeMapsHQ : (int)UniqueExternalResourceIndexes.CubeMapsLQ;

            var colorDesc = GetDefaultDescription(face, 0, false);
            colorDesc.ResourceFormat = colorDesc.RtvFormat = colorDesc.SrvFormat = colorDesc.UavFormat = Format.R16G16B16A16_Float;
            colorToken = CppCliGenericsCompatibilityWapper.RenderTexture2DCache_Allocate(m_resourceManager, colorDesc, uniqueIndex - 1, "VXGI:" + quality + "CubemapFaceColor");

            var normalDesc = GetDefaultDescription(face, 0, false);
            // Normals use a 10-10-10-2 unsigned normalized format, not the half-float format used
            // for color.
            normalDesc.ResourceFormat = normalDesc.RtvFormat = normalDesc.SrvFormat = normalDesc.UavFormat = Format.R10G10B10A2_UNorm;
            normalToken = CppCliGenericsCompatibilityWapper.RenderTexture2DCache_Allocate(m_resourceManager, normalDesc, uniqueIndex - 2, "VXGI:" + quality + "CubemapFaceNormal");

            var depthDesc = DepthBufferExternalResources.GetDepthBufferDesc(face, 0, false);
            depthToken = CppCliGenericsCompatibilityWapper.RenderDepthBufferCache_Allocate(m_resourceManager, depthDesc, uniqueIndex - 3, "VXGI:" + quality + "CubemapFaceDepth");
        }

        private void FreeCubemapFace(ref ICachedResourceToken colorToken, ref ICachedResourceToken depthToken, ref ICachedResourceToken normalToken)
        {
            if (colorToken != null)
                CppCliGenericsCompatibilityWapper.RenderTexture2DCache_Free(m_resourceManager, colorToken);
            if (normalToken != null)
                CppCliGenericsCompatibilityWapper.RenderTexture2DCache_Free(m_resourceManager, normalToken);
            if (depthToken != null)
                CppCliGenericsCompatibilityWapper.RenderDepthBufferCache_Free(m_resourceManager, depthToken);
            // Nulling all three references lets the HQ and LQ frees run on every dispose, even
            // when that quality was never allocated.
            colorToken = depthToken = normalToken = null;
        }

        private global::VXGI.IViewTracer* CreateTracer()
        {
            global::VXGI.IViewTracer* tracer;
            var status = global::Module1.VxgiSystem_CreateViewTracer(m_pGISystem, &tracer);
            // Any status other than OK becomes an InvalidOperationException that carries the
            // status value.
            if (status != global::VXGI.Status.Enum.OK)
                throw new InvalidOperationException("VXGI failed to create a view tracer: " + status);
            return tracer;
        }

        private global::VXGI.IViewTracer** CreateTracers(int count)
        {
            // The byte size is the count times the pointer size; three viewports in a 64-bit
            // process give 24 bytes.
            var tracers = (global::VXGI.IViewTracer**)global::Module1.@new((ulong)(count * sizeof(global::VXGI.IViewTracer*)));
            try
            {
                for (int i = 0; i < count; i++)
                    tracers[i] = CreateTracer();
            }
            catch
            {
                // Destroys the partly filled array and frees its memory before rethrowing, so a
                // failed tracer creation leaves no native allocation behind.
                DestroyTracers(tracers, count);
                throw;
            }
            return tracers;
        }

        private global::VXGI.IViewTracer*** CreateTracerSets(int count, int setSize)
        {
            // The outer array holds one pointer per viewport, and each entry points to its own
            // array of setSize tracers.
            var sets = (global::VXGI.IViewTracer***)global::Module1.@new((ulong)(count * sizeof(global::VXGI.IViewTracer**)));
            try
            {
                for (int i = 0; i < count; i++)
                    sets[i] = CreateTracers(setSize);
            }
            catch
            {
                DestroyTracerSets(sets, count, setSize);
                throw;
            }
            return sets;
        }

        private void DestroyTracers(global::VXGI.IViewTracer** tracers, int count)
        {
            if (tracers == null)
                return;
            for (int i = 0; i < count; i++)
            {
                if (tracers[i] != null)
                    global::Module1.VxgiSystem_DestroyViewTracer(m_pGISystem, tracers[i]);
                // Each slot is cleared after its tracer is destroyed, before the block itself is
                // freed.
                tracers[i] = null;
            }
            // The size passed to delete repeats the allocation formula, so count must equal the
            // count used at creation.
            global::Module1.@delete(tracers, (ulong)(count * sizeof(global::VXGI.IViewTracer*)));
        }

        private void DestroyTracerSets(global::VXGI.IViewTracer*** sets, int count, int setSize)
        {
            if (sets == null)
                return;
            for (int i = 0; i < count; i++)
                DestroyTracers(sets[i], setSize);
            // Each inner set is destroyed with setSize before the outer array is freed with the
            // outer count.
            global::Module1.@delete(sets, (ulong)(count * sizeof(global::VXGI.IViewTracer**)));
        }
    }
}
