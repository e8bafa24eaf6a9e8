using System;

namespace Priteza.JALRILIO.Graphics.Direct3D11
{
    [Flags]
    public enum RenderViewFlags
    {
        None                        = 0x0,
        BackBufferAlphaChannel      = 0x1,
        AdvancedRendering           = 0x2,                  //HDR,SSLR,TAA...
        CubeMapLQ                   = 0x4,
        CubeMapHQ                   = 0x8,
        CubeMapNormalBuffer         = 0x10,                  //Additional normal buffer for better results
        ReflectionBlendingSATBoxLQ  = 0x20,
        ReflectionBlendingSATBoxMQ  = 0x40,
        ReflectionBlendingSATBoxHQ  = 0x80,
        ReflectionBlendingBokeh     = 0x100,
        ShadowMapLQ                 = 0x200,
        ShadowMapHQ                 = 0x400, 
        HBAO                        = 0x800,                //Horizon-based ambient occlusion
        GI                          = 0x1000,               //Global illumination
        GIPlaneMirrorLevel1         = 0x2000,
        GIPlaneMirrorLevel2         = 0x4000,
        /// <summary>
        /// Has the same value as CubeMapNormalBuffer, so the two flags cannot be told apart.
        /// </summary>
        GICubeMap                   = 0x10,
        SSLR                        = 0x8000,
        TAA                         = 0x10000,
        FXAA                        = 0x20000,

        RenderingStyles             = 0x40000,

        DiagnosticsBufferZBuffer    = 0x80000,             //Because of MSAA
        DiagnosticsBufferGBuffer1   = 0x100000,
        DiagnosticsBufferGBuffer2   = 0x200000,            //One at time
        DiagnosticsBufferGBuffer3   = 0x400000,
        DiagnosticsBufferGBuffer4   = 0x800000,
        DiagnosticsBufferShadowMap0 = 0x1000000,
        DiagnosticsBufferFeature1   = 0x2000000,
        DiagnosticsBufferFeature2   = 0x4000000,
        DiagnosticsBufferFeature3   = 0x8000000,
        DiagnosticsBufferFeature4   = 0x10000000,
        /// <summary>
        /// Combines the Z-buffer, the four GBuffer bits, ShadowMap0 and Feature1, leaving Features
        /// 2 to 4 out.
        /// </summary>
        DiagnosticsBufferStandard   =  DiagnosticsBufferZBuffer | DiagnosticsBufferGBuffer1 | DiagnosticsBufferGBuffer2 | DiagnosticsBufferGBuffer3 | DiagnosticsBufferGBuffer4 |
                                       DiagnosticsBufferShadowMap0 | DiagnosticsBufferFeature1
    }

    /// <summary>
    /// Evdanor can operate incorrectly if these flags don't match with texture description,
    /// so is advised to set these flags as it should be set because:
    /// 1) If more textures are allocated than is needed then memory is wasted
    /// 2) If textures with smaller dimensions are allocated then for the normal operation, programmer must implement code which join different textures 
    /// on different screen parts. Evdanor doesn't have this capability because crashes are certain and development is forbidden.
    /// 
    /// Every control on GUI (except for GUI2D) which is not inside IShadedPickSearch and which gradient is not PM_WIRE must have MASK overlapped on and 
    /// that MASK must have SharedResourceFlags.ScreenSize flag - these controls will be masked to fast GUI occlusion.
    /// PM_WIRE controls filling PickStencil if is not marked with SharedResourceFlags.ScreenSize flag.
    /// </summary>
    [Flags]
    public enum SharedResourceFlags
    {
        None = 0,
        ScreenSize = 0x1,
        /// <summary>
        /// Every screen-relative size variant includes the ScreenSize bit, so a ScreenSize test
        /// also matches them.
        /// </summary>
        ScreenMaxSize = ScreenSize | 0x100,
        ScreenHalfSize = ScreenSize | 0x200,
        ScreenHalfMaxSize = ScreenSize | 0x400,
        MultiSampled = 0x2,
        CubeMap = 0x4,
    }

}
