/*
 * Draws a texture from a shader resource view as a rectangle on the viewport's LDR render target,
 * either stretched to the control or fitted with its aspect ratio kept. Setting TextureSRV caches
 * the texture's pixel size, which the fit layout reads at draw time. Drawing goes through
 * ControlsRenderer.FillRectangle with a white tint and the control's blending mode.
 */
using System;
using SharpDX.Direct3D11;
using SharpDX.DXGI;
using SharpDX.Mathematics.Interop;
using Priteza.JALRILIO.Core;
using static Priteza.JALRILIO.Profiling.FrameProfiler;
using Priteza.JALRILIO.Views;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.GUI.Controls
{
    public class Texture2DBox : Control
    {
        #region FIELDS

        /// <summary>
        /// Pixel size of the texture behind m_textureSRV. It is refreshed only when a non-null view
        /// is assigned; assigning null leaves the old size in place.
        /// </summary>
        private int m_textureWidth, m_textureHeight;
        private ShaderResourceView m_textureSRV;

        #endregion  // FIELDS


        #region PUBLIC PROPERTIES

        public ShaderResourceView TextureSRV
        {
            get => m_textureSRV;
            set
            {
                m_textureSRV = value;
                if (m_textureSRV != null)
                {
                    // Queries the view's resource as a Texture2D to read its description. The
                    // using block releases that extra interface reference once the size has been
                    // read.
                    using (var texture2d = m_textureSRV.Resource.QueryInterfaceOrNull<Texture2D>())
                    {
                        m_textureWidth = texture2d.Description.Width;
                        m_textureHeight = texture2d.Description.Height;
                    }
                }
            }
            
        }

        public Texture2DLayout TextureLayout { get; set; }

        #endregion  // PUBLIC PROPERTIES


        #region PROTECTED PROPERTIES
        protected override string ProfileText => "GUI:Texture2DBox";
        #endregion // PROTECTED PROPERTIES


        #region CONSTRUCTORS
        public Texture2DBox(GuiFrameStageResources stageResources, Direct3D11FrameStagesCommonData commonData, FrameProfilingSession profilingSession, FrameCancellationToken cancellationToken, int viewportIndex, float zOrder, ShaderResourceView texture2DSRV)
            : base(stageResources, commonData, profilingSession, cancellationToken, viewportIndex, zOrder)
        {
            TextureSRV = texture2DSRV;
            // Textures are alpha blended by default, and BlendingMode can still be changed after
            // construction.
            BlendingMode = ControlBlendingMode.AlphaBlend;
        }
        #endregion // CONSTRUCTORS

        #region PROTECTED METHODS

        protected internal override void OnDraw()
        { 
            // With no texture, nothing is drawn at all, not even a background.
            if (TextureSRV == null)
                return;

            int x, y, width, height;
            switch (TextureLayout)
            {
                case Texture2DLayout.Fit:
                {
                    //fake control size to calculate the needed texture size ratio
                    var scaleX = (float)m_textureWidth / Width;
                    var scaleY = (float)m_textureHeight / Height;
                    // Fits along the axis that needs the larger shrink and centers the image along
                    // the other. Example: 1920x1080 into 100x100 gives scaleX 19.2 and scaleY
                    // 10.8, so the height becomes (int)(1080/19.2) = 56 and the image starts 22
                    // pixels below Y.
                    if (scaleX > scaleY)
                    {
                        var shrinkedHeight = (int)(m_textureHeight / scaleX);
                        x = X;
                        y = Y + (Height - shrinkedHeight) / 2;
                        width = Width;
                        height = shrinkedHeight;
                    }
                    else
                    {
                        var shrinkedWidth = (int)(m_textureWidth / scaleY);
                        x = X + (Width - shrinkedWidth) / 2;
                        y = Y;
                        width = shrinkedWidth;
                        height = Height;
                    }
                   
                    break;
                }
                case Texture2DLayout.Stretch:
                {
                    x = X;
                    y = Y;
                    width = Width;
                    height = Height;
                    break;
                }
                default:
                    // Any other layout value throws at draw time.
                    throw new ArgumentOutOfRangeException();
            }

            var chain = m_commonData.LdrRenderChainExternalResources.GetRenderChain(m_viewportIndex);
            var viewport = GetScreenBufferViewport();

            ControlsRenderer.FillRectangle(x, y, width, height, Util.White, BlendingMode, TextureSRV, m_stageResources, chain.GetTargetRTV(), viewport, m_profilingSession, m_cancellationToken);
        }
        #endregion // PROTECTED METHODS
    }
}
