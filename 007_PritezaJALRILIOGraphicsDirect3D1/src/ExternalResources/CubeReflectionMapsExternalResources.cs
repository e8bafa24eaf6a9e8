/*
 * Owns the reflection cube-map render targets in two tiers, HQ and LQ. Each tier has a colour
 * array, a depth array and an optional normal array, all taken from the resource manager's caches
 * in the constructor and returned to them in Dispose. The static Get...Description helpers decide
 * the buffer shapes, and each one sizes its faces through CalculateTextureSize. Callers record the
 * cube maps used for a frame with UpdateLastModificationInfo and mark colour mips stale with the
 * Invalidate methods. GetQualitySpecificColorCubeMapSRV then maps a cube-map index to an element
 * of the matching tier's array, regenerating that tier's mips first if needed.
 */
using System;
using Priteza.JALRILIO.Portals;
using Priteza.JALRILIO.Views;
using SharpDX.Direct3D11;
using SharpDX.DXGI;
using Priteza.JALRILIO.Tools;

namespace Priteza.JALRILIO.Graphics.Direct3D11.ExternalResources
{
    public class CubeReflectionMapsExternalResources : Direct3D11ExternalResources
    {
        #region Constants.

        /// <summary>
        /// Face edge in texels for LQ maps at High and Ultra; lower tiers clamp it in
        /// CalculateTextureSize. With both constants at 512, LQ and HQ faces come out the same size
        /// at every tier.
        /// </summary>
        public const int TEXTURE_SIZE_LQ = 512;
        public const int TEXTURE_SIZE_HQ = 512;

        #endregion

        #region Fields and Properties.

        /// <summary>
        /// Tier the buffers were sized for. The allocator compares it with the view's quality to
        /// decide on reallocation, and GetNumberMipMaps derives its count from it.
        /// </summary>
        public readonly ResourceQuality Quality;

        // The resources of HQ maps.
        private ICachedResourceToken m_hqColorMapsToken;
        private ICachedResourceToken m_hqDepthMapsToken;
        /// <summary>
        /// Stays null unless normals were requested and at least one HQ map exists, which is why
        /// Dispose tests it before freeing.
        /// </summary>
        private ICachedResourceToken m_hqNormalMapsToken;

        // Whether the mips of the color maps are invalid.
        private bool m_areHqMipsInvalid;

        // The resources of HQ maps.
        public RenderTexture2D HqColorMaps { get { return m_resourceManager.RenderTexture2DCache[m_hqColorMapsToken]; } }
        /// <summary>
        /// Each getter looks the token up in its cache on every access instead of holding the
        /// texture, so a read before allocation or after Dispose hands a null token to the cache.
        /// </summary>
        public RenderDepthBuffer HqDepthMaps { get { return m_resourceManager.RenderDepthBufferCache[m_hqDepthMapsToken]; } }
        public RenderTexture2D HqNormalMaps { get { return m_resourceManager.RenderTexture2DCache[m_hqNormalMapsToken]; } }

        // Amount of HQ maps in these resources.
        public int NumberHqMaps { get; }

        /// <summary>
        /// Only sets a flag and defers the GPU work to UpdateMipsOfHqColorMaps, so rendering
        /// several faces and invalidating after each one still costs a single mip generation.
        /// </summary>
        public void InvalidateMipsOfHqColorMaps()
        {
            m_areHqMipsInvalid = true;
        }

        /// <summary>
        /// Rebuilds the mip chain of the whole HQ colour array through the device context, but only
        /// when flagged. The flag starts false, so nothing happens until
        /// InvalidateMipsOfHqColorMaps has been called.
        /// </summary>
        public void UpdateMipsOfHqColorMaps()
        {
            if (!m_areHqMipsInvalid)
                return;

            m_resourceManager.Context.GenerateMips(m_resourceManager.RenderTexture2DCache[m_hqColorMapsToken].GetSRV());
            // Cleared after generation so that repeated SRV lookups in the same frame don't
            // regenerate.
            m_areHqMipsInvalid = false;
        }

        // The resources of LQ maps.
        private ICachedResourceToken m_lqColorMapsToken;
        private ICachedResourceToken m_lqDepthMapsToken;
        private ICachedResourceToken m_lqNormalMapsToken;

        public RenderTexture2D LqColorMaps { get { return m_resourceManager.RenderTexture2DCache[m_lqColorMapsToken]; } }
        public RenderDepthBuffer LqDepthMaps { get { return m_resourceManager.RenderDepthBufferCache[m_lqDepthMapsToken]; } }
        public RenderTexture2D LqNormalMaps { get { return m_resourceManager.RenderTexture2DCache[m_lqNormalMapsToken]; } }

        // Whether the mips of the color maps are invalid.
        private bool m_areLqMipsInvalid;
        /// <summary>
        /// Stored even when 0 so the allocator can compare it with a freshly computed count.
        /// </summary>
        public int NumberLqMaps { get; }

        public void InvalidateMipsOfLqColorMaps()
        {
            m_areLqMipsInvalid = true;
        }

        /// <summary>
        /// Same lazy scheme as the HQ pair, applied to the LQ colour array.
        /// </summary>
        public void UpdateMipsOfLqColorMaps()
        {
            if (!m_areLqMipsInvalid)
                return;

            m_resourceManager.Context.GenerateMips(m_resourceManager.RenderTexture2DCache[m_lqColorMapsToken].GetSRV());
            m_areLqMipsInvalid = false;
        }

        // The last cube reflection maps used to render the scene.
        public CubeReflectionMap[] LastCubeReflectionMaps { get; private set; }

        // The last scene hash code used to render the scene.
        public int LastSceneHashCode { get; private set; }

        /// <summary>
        /// Get the quality specific color cube map SRV from the last cube maps used.
        /// </summary>
        /// <param name="cubeReflectionMapIndex">The element index of requested cube map in the LastCubeReflectionMaps.</param>
        /// <returns>The SRV containing the requested cube map.</returns>
        public ShaderResourceView GetQualitySpecificColorCubeMapSRV(int cubeReflectionMapIndex)
        {
            // Before the first UpdateLastModificationInfo this is the empty array set in the
            // constructor, so callers get null instead of an exception. A non-empty list still
            // needs an index inside its bounds.
            if (LastCubeReflectionMaps.Length == 0)
                return null;

            CubeReflectionMapQuality qualityType = LastCubeReflectionMaps[cubeReflectionMapIndex].Quality;
            // The offset within a tier's array is the number of earlier entries with the same
            // quality, because each tier packs its cubes in list order. Example: for [High, Low,
            // Low] and index 2 the quality is Low and one earlier Low is counted, so element 1 of
            // LqColorMaps is returned.
            int qualityOffset = 0;

            for (int i = 0; i < Math.Min(cubeReflectionMapIndex, LastCubeReflectionMaps.Length); i++)
                if (qualityType == LastCubeReflectionMaps[i].Quality)
                    qualityOffset++;

            switch (LastCubeReflectionMaps[cubeReflectionMapIndex].Quality)
            {
                case CubeReflectionMapQuality.Low:
                    // Mips are brought up to date before the view is handed out, so sampling at
                    // lower levels reads current data.
                    UpdateMipsOfLqColorMaps();
                    return LqColorMaps.GetSRVElement(qualityOffset);
                case CubeReflectionMapQuality.High:
                    UpdateMipsOfHqColorMaps();
                    return HqColorMaps.GetSRVElement(qualityOffset);
                default:
                    // Thrown for any quality other than Low and High.
                    throw new ArgumentOutOfRangeException();
            }
        }

        // Whether these resources have a texture buffer containing normals.
        public bool HasNormalsBuffer { get; }

        #endregion

        public CubeReflectionMapsExternalResources(Direct3D11ResourceManager resourceManager, int numberHqMaps,
            int numberLqMaps, bool createNormalsBuffer, ResourceQuality quality, bool isSimultaneousViewportsPass) : base(resourceManager, null)
        {
            Quality = quality;

            // Create the HQ buffers.
            if (numberHqMaps > 0)
            {
                // Colour, depth and optional normal arrays share the same map count and face size,
                // so slice k of one lines up with slice k of the others.
                RenderBuffer2DDescription desc = GetColorBufferDescription(numberHqMaps, Quality, isHighQuality: true);
                // Colour arrays get near-maximum priorities (int.MaxValue - 28 here and
                // int.MaxValue - 32 for LQ), while depth and normal arrays get small ones. The
                // strings are cache labels.
                m_hqColorMapsToken = m_resourceManager.RenderTexture2DCache.Allocate(desc,
                    int.MaxValue - 28, "CubeMapsHQ:Color");

                desc = GetDepthBufferDescription(numberHqMaps, Quality, isHighQuality: true);
                m_hqDepthMapsToken = m_resourceManager.RenderDepthBufferCache.Allocate(desc,
                    0, "CubeMapsHQ:Depth");

                if (createNormalsBuffer)
                {
                    desc = GetNormalBufferDescription(numberHqMaps, Quality, isHighQuality: true, isSimultaneousViewportsPass);
                    m_hqNormalMapsToken = m_resourceManager.RenderTexture2DCache.Allocate(desc,
                        0, "CubeMapsHQ:Normal");
                }
            }
            // Assigned even when zero so the property matches the request. With zero maps the HQ
            // tokens stay null.
            NumberHqMaps = numberHqMaps;

            // Create the LQ buffers.
            if (numberLqMaps > 0)
            {
                RenderBuffer2DDescription desc = GetColorBufferDescription(numberLqMaps, Quality, isHighQuality: false);
                m_lqColorMapsToken = m_resourceManager.RenderTexture2DCache.Allocate(desc,
                    int.MaxValue - 32, "CubeMapsLQ:Color");

                // The sizes are used only for the priority below. With the shown constants sizeLQ
                // equals sizeHQ at every tier, which gives a priority of 1.
                CalculateTextureSize(Quality, out int sizeLQ, out int sizeHQ);
                desc = GetDepthBufferDescription(numberLqMaps, Quality, isHighQuality: false);

                int cachePriority = sizeLQ == sizeHQ ? 1 : 0;
                m_lqDepthMapsToken = m_resourceManager.RenderDepthBufferCache.Allocate(desc, cachePriority, "CubeMapsLQ:Depth");

                if (createNormalsBuffer)
                {
                    desc = GetNormalBufferDescription(numberLqMaps, Quality, isHighQuality: false, isSimultaneousViewportsPass);
                    m_lqNormalMapsToken = m_resourceManager.RenderTexture2DCache.Allocate(desc, cachePriority, "CubeMapsLQ:Normal");
                }
            }
            NumberLqMaps = numberLqMaps;

            HasNormalsBuffer = createNormalsBuffer;

            // Empty instead of null so the length test in GetQualitySpecificColorCubeMapSRV works
            // before any update.
            LastCubeReflectionMaps = new CubeReflectionMap[0];
        }

        /// <summary>
        /// Six array slices per map, one per cube face, viewed as a plain 2D array for rendering
        /// and as a cube array for sampling. Example: three maps at Medium give a 256x256 texture
        /// with 18 slices.
        /// </summary>
        public static RenderBuffer2DDescription GetColorBufferDescription(int numberMaps, ResourceQuality quality, bool isHighQuality)
        {
            CalculateTextureSize(quality, out int sizeLQ, out int sizeHQ);
            int size = isHighQuality ? sizeHQ : sizeLQ;

            RenderBuffer2DDescription bufferDescription = RenderBuffer2DDescription.Default;
            bufferDescription.Width = size;
            bufferDescription.Height = size;
            bufferDescription.ArraySize = numberMaps * 6;
            bufferDescription.ResourceFormat = Format.R16G16B16A16_Float;
            bufferDescription.RtvFormat = Format.R16G16B16A16_Float;
            bufferDescription.SrvFormat = Format.R16G16B16A16_Float;
            bufferDescription.RtvDimension = RenderTargetViewDimension.Texture2DArray;
            bufferDescription.SrvDimension = SharpDX.Direct3D.ShaderResourceViewDimension.TextureCubeArray;
            // The only description built with MipLevels 0; these colour arrays are the ones whose
            // mips the UpdateMips methods regenerate.
            bufferDescription.MipLevels = 0;
            return bufferDescription;
        }

        public static RenderBuffer2DDescription GetDepthBufferDescription(int numberMaps, ResourceQuality quality, bool isHighQuality)
        {
            CalculateTextureSize(quality, out int sizeLQ, out int sizeHQ);
            int size = isHighQuality ? sizeHQ : sizeLQ;

            RenderBuffer2DDescription bufferDescription = RenderBuffer2DDescription.Default;
            bufferDescription.Width = size;
            bufferDescription.Height = size;
            // A typeless 16-bit resource lets the same memory be bound as a D16_UNorm depth target
            // and read as R16_UNorm in shaders, which the combined bind flags below need.
            bufferDescription.ResourceFormat = Format.R16_Typeless;
            bufferDescription.DsvFormat = Format.D16_UNorm;
            bufferDescription.SrvFormat = Format.R16_UNorm;
            bufferDescription.ArraySize = numberMaps * 6;
            bufferDescription.RtvDimension = RenderTargetViewDimension.Texture2DArray;
            bufferDescription.SrvDimension = SharpDX.Direct3D.ShaderResourceViewDimension.Texture2DArray;
            bufferDescription.MipLevels = 0;
            bufferDescription.DsvDimension = DepthStencilViewDimension.Texture2DArray;
            bufferDescription.BindFlags = BindFlags.DepthStencil | BindFlags.ShaderResource;
            return bufferDescription;
        }

        /// <summary>
        /// Starts from the G-buffer's third target layout for a single square viewport of the face
        /// size, so the normal arrays share that format. It then becomes six slices per map with a
        /// single mip level.
        /// </summary>
        public static RenderBuffer2DDescription GetNormalBufferDescription(int numberMaps, ResourceQuality quality, bool isHighQuality,
            bool isSimultaneousViewportsPass)
        {
            CalculateTextureSize(quality, out int sizeLQ, out int sizeHQ);
            int size = isHighQuality ? sizeHQ : sizeLQ;

            GalmeRel.Rectangle[] viewports = new[] { new GalmeRel.Rectangle(0, 0, size, size) };
            RenderBuffer2DDescription bufferDescription = GBufferExternalResources.GetBuffer2Desc(viewports, 0, isSimultaneousViewportsPass);
            bufferDescription.ArraySize = numberMaps * 6;
            bufferDescription.RtvDimension = RenderTargetViewDimension.Texture2DArray;
            bufferDescription.SrvDimension = SharpDX.Direct3D.ShaderResourceViewDimension.Texture2DArray;
            bufferDescription.MipLevels = 1;
            return bufferDescription;
        }

        /// <summary>
        /// Keeps the array reference as given, and GetQualitySpecificColorCubeMapSRV relies on its
        /// order for offsets. Null is rejected so the length test there never sees null.
        /// </summary>
        public void UpdateLastModificationInfo(CubeReflectionMap[] cubeMaps, int sceneHashCode)
        {
            if (cubeMaps == null)
                throw new ArgumentNullException(nameof(cubeMaps));

            LastCubeReflectionMaps = cubeMaps;
            LastSceneHashCode = sceneHashCode;
        }

        /// <summary>
        /// Returns each token to the cache it came from and nulls the fields, so later property
        /// reads pass null tokens instead of freed ones.
        /// </summary>
        public override void Dispose()
        {
            // Free the HQ buffers.
            m_resourceManager.RenderTexture2DCache.Free(m_hqColorMapsToken);
            m_hqColorMapsToken = null;
            m_resourceManager.RenderDepthBufferCache.Free(m_hqDepthMapsToken);
            m_hqDepthMapsToken = null;

            if(m_hqNormalMapsToken != null)
                m_resourceManager.RenderTexture2DCache.Free(m_hqNormalMapsToken);
            m_hqNormalMapsToken = null;

            // Free the LQ buffers.
            m_resourceManager.RenderTexture2DCache.Free(m_lqColorMapsToken);
            m_lqColorMapsToken = null;
            m_resourceManager.RenderDepthBufferCache.Free(m_lqDepthMapsToken);
            m_lqDepthMapsToken = null;

            if (m_lqNormalMapsToken != null)
                m_resourceManager.RenderTexture2DCache.Free(m_lqNormalMapsToken);
            m_lqNormalMapsToken = null;
        }

        /// <summary>
        /// Gives the square face edge per tier. Low is capped at 128 and Medium at 256, and High
        /// and Ultra use the constants; any other value throws.
        /// </summary>
        public static void CalculateTextureSize(ResourceQuality quality, out int sizeLQ, out int sizeHQ)
        {
            switch (quality)
            {
                case ResourceQuality.Low:
                    sizeLQ = Math.Min(TEXTURE_SIZE_LQ, 128); sizeHQ = Math.Min(TEXTURE_SIZE_HQ, 128);
                    break;
                case ResourceQuality.Medium:
                    sizeLQ = Math.Min(TEXTURE_SIZE_LQ, 256); sizeHQ = Math.Min(TEXTURE_SIZE_HQ, 256);
                    break;
                case ResourceQuality.High:
                case ResourceQuality.Ultra:
                    sizeLQ = TEXTURE_SIZE_LQ; sizeHQ = TEXTURE_SIZE_HQ;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Number of mip maps which are available for LQ and/or HQ cube maps.
        /// </summary>
        /// <returns>Number of MipMaps for 512 and 512 textures - 10 for high, 9 for medium etc.</returns>
        public float GetNumberMipMaps()
        {
            // Uses the HQ size only. Example: 512 gives log2 of 9, plus one makes 10; Medium's 256
            // gives 9 and Low's 128 gives 8. The uint cast truncates any fractional log before the
            // float conversion.
            CalculateTextureSize(Quality, out _, out int sizeHQ);
            return (float)(uint)(Math.Log(sizeHQ, 2) + 1);
        }
    }
}
