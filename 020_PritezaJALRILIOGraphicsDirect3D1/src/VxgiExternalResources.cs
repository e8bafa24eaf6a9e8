/*
 * Holds the cached-resource tokens, native VXGI tracer pointers and creation flags for the voxel
 * global illumination pass, and exposes them through getters. Each texture getter passes a stored
 * token with m_resourceManager to the cache wrapper, so the live resource is looked up on every
 * call rather than held here. Cubemap resources come in a low- and a high-quality set, each with
 * color, normal and depth entries. The bool getters, Quality and GetCubemapsTracer only read
 * state; none of the members here assign it.
 */
using Priteza.JALRILIO.Graphics.Direct3D11;
using Priteza.JALRILIO.Views;
using Priteza.JALRILIO.Graphics.Direct3D11.ExternalResources;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting;
using SharpDX.DXGI;

namespace Priteza.JALRILIO.Graphics.Direct3D11.VXGI
{
    internal unsafe partial class VxgiExternalResources
    {
        /// <summary>
        /// One token per viewport, indexed by the viewport index passed to GetViewportGiMap; an
        /// index outside the array throws IndexOutOfRangeException.
        /// </summary>
        private ICachedResourceToken[] m_refGiMapToken;
        private ICachedResourceToken m_refLqCubemapFaceColorToken;
        private ICachedResourceToken m_refLqCubemapFaceDepthToken;
        private ICachedResourceToken m_refLqCubemapFaceNormalToken;
        private ICachedResourceToken m_refHqCubemapFaceColorToken;
        private ICachedResourceToken m_refHqCubemapFaceDepthToken;
        private ICachedResourceToken m_refHqCubemapFaceNormalToken;
        private VxgiSystem* m_pGISystem;
        /// <summary>
        /// Native array of tracer pointers, handled as raw memory rather than as managed objects.
        /// </summary>
        private global::VXGI.IViewTracer** m_ppCameraGITracers;
        private global::VXGI.IViewTracer* m_pCubemapsGITracer;
        /// <summary>
        /// Element count for the triple-pointer field below, which holds an array of tracer-pointer
        /// arrays.
        /// </summary>
        private int m_numerPlaneMirrorSetLevel1GITracers;
        private global::VXGI.IViewTracer*** m_pppPlaneMirrorSetLevel1GITracers;
        private int m_numerPlaneMirrorSetLevel2GITracers;
        private global::VXGI.IViewTracer*** m_pppPlaneMirrorSetLevel2GITracers;
        /// <summary>
        /// Flags read by the matching getters; the cubemap getters above do not check them before
        /// resolving their tokens.
        /// </summary>
        private bool m_bHqCubeMapResourcesCreated;
        private bool m_bLqCubeMapResourcesCreated;
        private bool m_bPml1TracersCreated;
        private bool m_bPml2TracersCreated;
        private ResourceQuality m_resourceQuality;

        public RenderTexture2D GetViewportGiMap(int viewportIndex)
        {
            return CppCliGenericsCompatibilityWapper.RenderTexture2DCache_Get(m_resourceManager, m_refGiMapToken[viewportIndex]);
        }

        public RenderDepthBuffer GetLqCubemapFaceDepth()
        { 
            return CppCliGenericsCompatibilityWapper.RenderDepthBufferCache_Get(m_resourceManager, m_refLqCubemapFaceDepthToken);
        }

        public RenderTexture2D GetLqCubemapFaceNormal()
        {
            return CppCliGenericsCompatibilityWapper.RenderTexture2DCache_Get(m_resourceManager, m_refLqCubemapFaceNormalToken);
        }

        public RenderTexture2D GetLqCubemapFaceColor()
        {
            return CppCliGenericsCompatibilityWapper.RenderTexture2DCache_Get(m_resourceManager, m_refLqCubemapFaceColorToken);
        }

        public RenderDepthBuffer GetHqCubemapFaceDepth()
        {
            return CppCliGenericsCompatibilityWapper.RenderDepthBufferCache_Get(m_resourceManager, m_refHqCubemapFaceDepthToken);
        }

        public RenderTexture2D GetHqCubemapFaceNormal()
        {
            return CppCliGenericsCompatibilityWapper.RenderTexture2DCache_Get(m_resourceManager, m_refHqCubemapFaceNormalToken);
        }

        public RenderTexture2D GetHqCubemapFaceColor()
        {
            return CppCliGenericsCompatibilityWapper.RenderTexture2DCache_Get(m_resourceManager, m_refHqCubemapFaceColorToken);
        }

        public bool GetHqCubeMapResourcesCreated()
        {
            return m_bHqCubeMapResourcesCreated;
        }

        public bool GetLqCubeMapResourcesCreated()
        {            
            return m_bLqCubeMapResourcesCreated;
        }

        public bool GetPml1TracersCreated()
        {
            return m_bPml1TracersCreated;
        }

        public bool GetPml2TracersCreated()
        {
            return m_bPml2TracersCreated;
        }

        public ResourceQuality Quality
        {
            get { return m_resourceQuality; }
        }

        /// <summary>
        /// Returns the raw pointer as stored, without a null check.
        /// </summary>
        internal global::VXGI.IViewTracer* GetCubemapsTracer()
        {
            return m_pCubemapsGITracer;
        }
    }
}
