/*
 * Each method forwards to one resource-manager cache: a render-texture cache, a depth-buffer cache
 * or a pixel-shader cache. Allocate returns a token, Get resolves a token to the current resource,
 * and Free hands the token back. A token is resolved and released through the methods of the cache
 * that issued it. The two render-set accessors substitute RenderSet.Empty when a viewport has no
 * mirror set, so callers never receive null.
 */
using SharpDX.Direct3D;
using SharpDX.Direct3D11;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages;
using Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting;

namespace Priteza.JALRILIO.Graphics.Direct3D11.VXGI
{
    /// <summary>
    /// Non-generic access to the generic caches and nullable render sets, for the C++/CLI code of
    /// the VXGI plug-in, which can't name the closed generic types itself.
    /// </summary>
    internal static class CppCliGenericsCompatibilityWapper
    {
        /// <summary>
        /// Resolves the token through the cache's indexer.
        /// </summary>
        public static RenderTexture2D RenderTexture2DCache_Get(Direct3D11ResourceManager resourceManager, ICachedResourceToken token) =>
            resourceManager.RenderTexture2DCache[token];

        public static RenderDepthBuffer RenderDepthBufferCache_Get(Direct3D11ResourceManager resourceManager, ICachedResourceToken token) =>
            resourceManager.RenderDepthBufferCache[token];

        /// <summary>
        /// The texture is not returned directly. The caller keeps the token and resolves it with
        /// RenderTexture2DCache_Get. The description, uniqueIndex and debugName are passed through
        /// unchanged.
        /// </summary>
        public static ICachedResourceToken RenderTexture2DCache_Allocate(Direct3D11ResourceManager resourceManager, RenderBuffer2DDescription description, int uniqueIndex, string debugName) =>
            resourceManager.RenderTexture2DCache.Allocate(description, uniqueIndex, debugName);

        public static void RenderTexture2DCache_Free(Direct3D11ResourceManager resourceManager, ICachedResourceToken token) =>
            resourceManager.RenderTexture2DCache.Free(token);

        /// <summary>
        /// Depth buffers follow the same token scheme as render textures, but in their own cache.
        /// </summary>
        public static ICachedResourceToken RenderDepthBufferCache_Allocate(Direct3D11ResourceManager resourceManager, RenderBuffer2DDescription description, int uniqueIndex, string debugName) =>
            resourceManager.RenderDepthBufferCache.Allocate(description, uniqueIndex, debugName);

        public static void RenderDepthBufferCache_Free(Direct3D11ResourceManager resourceManager, ICachedResourceToken token) =>
            resourceManager.RenderDepthBufferCache.Free(token);

        /// <summary>
        /// The shader is keyed by file name, entry point and macro set.
        /// </summary>
        public static ICachedResourceToken PixelShaderCache_Allocate(Direct3D11ResourceManager resourceManager, string fileName, string entryPoint, ShaderMacro[] macros) =>
            resourceManager.PixelShadersCache.Allocate(fileName, entryPoint, macros);

        public static void PixelShaderCache_Free(Direct3D11ResourceManager resourceManager, ICachedResourceToken token) =>
            resourceManager.PixelShadersCache.Free(token);

        /// <summary>
        /// The name is spelled PixelshaderCache_Get, and callers must use that exact spelling.
        /// </summary>
        public static PixelShader PixelshaderCache_Get(Direct3D11ResourceManager resourceManager, ICachedResourceToken token) =>
            resourceManager.PixelShadersCache[token];

        /// <summary>Render set of the viewport's level 1 plane mirrors; empty when the viewport has none.</summary>
        public static RenderSet GetCommonDataPlaneReflectionsLevel1RenderSetAt(Direct3D11FrameStagesCommonData commonData, int viewportIndex) =>
            commonData.PlaneReflectionsLevel1RenderSet[viewportIndex] ?? RenderSet.Empty;

        /// <summary>Render set of the viewport's level 2 plane mirrors; empty when the viewport has none.</summary>
        public static RenderSet GetCommonDataPlaneReflectionsLevel2RenderSetAt(Direct3D11FrameStagesCommonData commonData, int viewportIndex) =>
            commonData.PlaneReflectionsLevel2RenderSet[viewportIndex] ?? RenderSet.Empty;
    }
}
