/*
 * Answers whether a render view's flags contain given bits. Each test ANDs the value with a mask
 * and checks for a non-zero result, so it is true when any bit of the mask is set. The HasAny
 * tests OR several flags into one mask and are true when at least one of them is present. The uint
 * overloads cast a raw value to RenderViewFlags and forward to the enum tests, so both forms
 * answer the same for the same bits.
 */
namespace Priteza.JALRILIO.Graphics.Direct3D11
{
    /// <summary>Tests of the <see cref="RenderViewFlags"/> of a render view.</summary>
    public static class RenderViewFlagsExtensions
    {
        /// <summary>
        /// A mask that covers several bits counts as present when only some of those bits are set,
        /// because the result is compared with zero and not with the mask.
        /// </summary>
        public static bool HasAdvancedRenderingFlag(this RenderViewFlags flags) => (flags & RenderViewFlags.AdvancedRendering) != 0;
        public static bool HasCubeMapLQFlag(this RenderViewFlags flags) => (flags & RenderViewFlags.CubeMapLQ) != 0;
        public static bool HasCubeMapHQFlag(this RenderViewFlags flags) => (flags & RenderViewFlags.CubeMapHQ) != 0;
        public static bool HasCubeMapNormalBufferFlag(this RenderViewFlags flags) => (flags & RenderViewFlags.CubeMapNormalBuffer) != 0;
        public static bool HasReflectionBlendingSATBoxLQFlag(this RenderViewFlags flags) => (flags & RenderViewFlags.ReflectionBlendingSATBoxLQ) != 0;
        public static bool HasReflectionBlendingSATBoxMQFlag(this RenderViewFlags flags) => (flags & RenderViewFlags.ReflectionBlendingSATBoxMQ) != 0;
        public static bool HasReflectionBlendingSATBoxHQFlag(this RenderViewFlags flags) => (flags & RenderViewFlags.ReflectionBlendingSATBoxHQ) != 0;
        /// <summary>
        /// True when any of the three quality levels is set, including several at once. It does not
        /// tell which level is set, so use the single-level tests to pick one.
        /// </summary>
        public static bool HasAnyReflectionBlendingSATBoxFlag(this RenderViewFlags flags) => (flags & (RenderViewFlags.ReflectionBlendingSATBoxLQ | RenderViewFlags.ReflectionBlendingSATBoxMQ | RenderViewFlags.ReflectionBlendingSATBoxHQ)) != 0;
        public static bool HasReflectionBlendingBokehFlag(this RenderViewFlags flags) => (flags & RenderViewFlags.ReflectionBlendingBokeh) != 0;
        public static bool HasShadowMapLqFlag(this RenderViewFlags flags) => (flags & RenderViewFlags.ShadowMapLQ) != 0;
        public static bool HasShadowMapHqFlag(this RenderViewFlags flags) => (flags & RenderViewFlags.ShadowMapHQ) != 0;
        /// <summary>
        /// True with either shadow map quality set, or both. Like the other HasAny tests, it does
        /// not choose between them.
        /// </summary>
        public static bool HasAnyShadowMapFlag(this RenderViewFlags flags) => (flags & (RenderViewFlags.ShadowMapLQ | RenderViewFlags.ShadowMapHQ)) != 0;
        public static bool HasHbaoFlag(this RenderViewFlags flags) => (flags & RenderViewFlags.HBAO) != 0;
        public static bool HasGIFlag(this RenderViewFlags flags) => (flags & RenderViewFlags.GI) != 0;
        public static bool HasGIPlaneMirrorLevel1Flag(this RenderViewFlags flags) => (flags & RenderViewFlags.GIPlaneMirrorLevel1) != 0;
        public static bool HasGIPlaneMirrorLevel2Flag(this RenderViewFlags flags) => (flags & RenderViewFlags.GIPlaneMirrorLevel2) != 0;
        public static bool HasGICubeMapFlag(this RenderViewFlags flags) => (flags & RenderViewFlags.GICubeMap) != 0;
        public static bool HasSslrFlag(this RenderViewFlags flags) => (flags & RenderViewFlags.SSLR) != 0;
        public static bool HasTaaFlag(this RenderViewFlags flags) => (flags & RenderViewFlags.TAA) != 0;
        public static bool HasFxaaFlag(this RenderViewFlags flags) => (flags & RenderViewFlags.FXAA) != 0;
        public static bool HasRenderingStylesFlag(this RenderViewFlags flags) => (flags & RenderViewFlags.RenderingStyles) != 0;

        /// <summary>
        /// Covers the four diagnostics buffers together, so a view with only one of them set still
        /// passes.
        /// </summary>
        public static bool HasAnyDiagnosticsBufferFlag(this RenderViewFlags flags) =>
            (flags & (RenderViewFlags.DiagnosticsBufferStandard | RenderViewFlags.DiagnosticsBufferFeature2 | RenderViewFlags.DiagnosticsBufferFeature3 | RenderViewFlags.DiagnosticsBufferFeature4)) != 0;

        // The flags of a render view info are kept as uint.
        public static bool HasAdvancedRenderingFlag(this uint flags) => ((RenderViewFlags)flags).HasAdvancedRenderingFlag();
        /// <summary>
        /// This class has uint overloads for only these seven tests. Any other test on a raw uint
        /// needs a cast to RenderViewFlags first.
        /// </summary>
        public static bool HasAnyDiagnosticsBufferFlag(this uint flags) => ((RenderViewFlags)flags).HasAnyDiagnosticsBufferFlag();
        public static bool HasCubeMapNormalBufferFlag(this uint flags) => ((RenderViewFlags)flags).HasCubeMapNormalBufferFlag();
        public static bool HasReflectionBlendingSATBoxLQFlag(this uint flags) => ((RenderViewFlags)flags).HasReflectionBlendingSATBoxLQFlag();
        public static bool HasReflectionBlendingSATBoxMQFlag(this uint flags) => ((RenderViewFlags)flags).HasReflectionBlendingSATBoxMQFlag();
        public static bool HasReflectionBlendingSATBoxHQFlag(this uint flags) => ((RenderViewFlags)flags).HasReflectionBlendingSATBoxHQFlag();
        public static bool HasReflectionBlendingBokehFlag(this uint flags) => ((RenderViewFlags)flags).HasReflectionBlendingBokehFlag();
    }
}
