/*
 * Runs a blur pass and then hands the quad to the shared screen-space draw in the base class. Each
 * Perform picks the technique from Mode. Initialize looks up the gQuadTex0 parameter once, and
 * SetSceneTexture writes into it, so Initialize must run before SetSceneTexture.
 */
using System;
using VeltaZa.Core.Rendering;
using VeltaZa.Mediate;
using VeltaZa.Rendering.Sas.Parameters;
using System.Linq;
using SlimDX.Direct3D9;

namespace VeltaZa.Rendering.ScreenSpace
{
    public class GaussianBlur : ScreenSpaceProcess
    {
        private SasParameter m_quadTex0Handle;

        public GaussianBlurMode Mode { get; set; }

        /// <summary>
        /// Instantiates the GaussianBlur process.
        /// </summary>
        public GaussianBlur()
            : base("PostProcess.fx", "GaussianBlur", DrawingOrderType.NeverMind)
        {
            
        }

        public override void Initialize(GraphicsDeviceManager graphicsDeviceManager)
        {
            base.Initialize(graphicsDeviceManager);
            m_quadTex0Handle = SasEffect.Parameters.FirstOrDefault(p => p.Name == "gQuadTex0");

        }

        public override void Perform(RenderQuad renderQuad)
        {
            bool isBlurUseStencil = false;

            // Techniques are taken by index, so the modes rely on the effect's technique order: 0
            // is the plain blur, and 1, 2 and 3 are the 1X, 2X and 8X stencil mirror variants. Any
            // other Mode value throws NotImplementedException.
            switch(Mode)
            {
                case GaussianBlurMode.GaussianBlur:
                    m_techniqueName = SasEffect.Techniques[0].Name;
                    break;
                case GaussianBlurMode.GaussianBlur1XStencilMirror:
                    m_techniqueName = SasEffect.Techniques[1].Name;
                    isBlurUseStencil = true;
                    break;
                case GaussianBlurMode.GaussianBlur2XStencilMirror:
                    m_techniqueName = SasEffect.Techniques[2].Name;
                    isBlurUseStencil = true;
                    break;
                case GaussianBlurMode.GaussianBlur8XStencilMirror:
                    m_techniqueName = SasEffect.Techniques[3].Name;
                    isBlurUseStencil = true;
                    break;
                default:
                    throw new NotImplementedException();
            }

            // The stencil variants set every slot of the effect's screen-buffer render-target
            // array to null before drawing.
            if(isBlurUseStencil)
                for(int i = 0 ; i < SasEffect.ScreenBufferRenderTargets.Length;i++)
                    SasEffect.ScreenBufferRenderTargets[i] = null;

            // The base class reads m_techniqueName only in BeginScene, so the technique chosen
            // here takes effect when BeginScene next runs.
            base.Perform(renderQuad);
        }

        public void SetSceneTexture(Texture texture)
        {
            m_quadTex0Handle.SetTexture(texture);
        }
    }
}
