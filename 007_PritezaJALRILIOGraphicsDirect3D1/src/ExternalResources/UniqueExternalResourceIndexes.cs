/*
 * Fixed cache indexes counting down from int.MaxValue in steps of 4. They sit far above small
 * computed indexes such as the tonemapper's i * 5 + k. A new member should keep the spacing and
 * stay distinct from the existing values.
 */
namespace Priteza.JALRILIO.Graphics.Direct3D11.ExternalResources
{
    /// <summary>
    /// Indexes in forbidden zone on IExternalResourcesCache
    /// </summary>
    public enum UniqueExternalResourceIndexes
    {
        GBuffer0 = int.MaxValue,        //gGBufferAlbedo               
        GBuffer1 = int.MaxValue - 4,    //gGBufferNormal       
        GBuffer2 = int.MaxValue - 8,    //gGBufferMaterialparams       
        GBuffer3 = int.MaxValue - 12,   //GBufferDiffuseLightAccumulation (only in Forward path)           
        GBuffer_Depth = int.MaxValue - 16,
        LitHdrRenderChain = int.MaxValue - 20,
        LitLdrRenderChain = int.MaxValue - 24,
        CubeMapsHQ = int.MaxValue - 28,
        CubeMapsLQ = int.MaxValue - 32,
        ShadowMaps = int.MaxValue - 36,
        GIMap = int.MaxValue - 40,
        DiagnosticsBuffer = int.MaxValue - 44,
        /// <summary>
        /// TonemapperExternalResources uses this index for its 1x1 locked luminance textures.
        /// </summary>
        TMLockedLum = int.MaxValue - 48,
    }
}
