/*
 * Groups the HDR and LDR render chains and five intermediate textures as plain public fields; the
 * class itself creates, checks and releases none of them.
 */
using SharpDX;
using System.Runtime.CompilerServices;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.Lighting.Tonemapper
{
    public class TonemapperEffectTargets
    {
        public RenderChain HdrRenderChain;
        public RenderChain LdrRenderChain;
        public RenderTexture2D TmLuminance;
        public RenderTexture2D TmBright;
        public RenderTexture2D TmSummed;
        public RenderTexture2D TmBlurredH;
        public RenderTexture2D TmBlurredHV;
    }
}
