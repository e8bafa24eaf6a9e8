/*
 * Draws text as a 3D mesh built by Direct3D's Mesh.CreateText from the effect's font and text. The
 * mesh is built lazily: OnTextChanged only raises a flag, and the next PerformDraw rebuilds the
 * mesh before drawing. PerformDraw sets a fixed projection, view and world transform, plus a
 * material whose color follows ForeColor, and these settings stay on the device after the draw.
 */
namespace VeltaZa.Rendering.DrawingEffects
{
    #region using

    using Core.Rendering;
    using Scene;
    using System;
    using System.Drawing;
    using Rectangle = System.Drawing.Rectangle;
    using SlimDX.Direct3D9;
    using Tools;
    using GalmeRel;
    using Texture = SlimDX.Direct3D9.Texture;
    using Mesh = SlimDX.Direct3D9.Mesh;
    using Material = Scene.Material;
    using Font = System.Drawing.Font;
    using TransformState = SlimDX.Direct3D9.TransformState;

    #endregion

    class Text3D : TextEffect
    {
        #region Private fields

        private Mesh m_mesh;
        /// <summary>
        /// May be null; ForeColor then updates only the base color.
        /// </summary>
        private readonly Material m_meshMaterial;

        #endregion

        #region Public properties

        public override Color ForeColor
        {
            get
            {                
                return base.ForeColor;
            }
            set
            {                
                base.ForeColor = value;
                if (this.m_meshMaterial != null)
                {
                    // Passed through a packed ARGB integer, so alpha and all color channels reach
                    // the material.
                    this.m_meshMaterial.Color = Float4.FromArgb(value.ToArgb());
                }
            }
        }

        #endregion

        #region Private fields

        /// <summary>
        /// Starts true so the first draw builds the mesh.
        /// </summary>
        private bool m_needRecreateMesh = true;
        

        #endregion

        #region Public constructors

        public Text3D(SceneGraph graph, String text, Font localFont, TextPosition position, int shiftX, int shiftY, Material m_meshMaterial)
            : base(graph, text, localFont, position, shiftX, shiftY)
        {
            this.m_meshMaterial = m_meshMaterial;
        }

        public Text3D(SceneGraph graph, String text, Font localFont, Rectangle rect, int shiftX, int shiftY, Material m_meshMaterial)
            : base(graph, text, localFont, rect, shiftX, shiftY)
        {
            this.m_meshMaterial = m_meshMaterial;
        }

        public Text3D(SceneGraph graph, String text, Font localFont, Rectangle rect, Material m_meshMaterial)
            : base(graph, text, localFont, rect)
        {
            this.m_meshMaterial = m_meshMaterial;
        }

        public Text3D(SceneGraph graph, String text, Font localFont, TextPosition position, Material m_meshMaterial)
            : base(graph, text, localFont, position)
        {
            this.m_meshMaterial = m_meshMaterial;
        }

        #endregion

        #region Overriden methods

        protected override void PerformDraw()
        {
            if (m_needRecreateMesh)
            {
                RecreateMesh();
            }
            Device device = m_graphicsDeviceManager.Direct3D9.Device;

            // A 45-degree field of view, the viewport's aspect ratio, a near plane at 1 and a far
            // plane at 100. Example: an 800 by 600 viewport gives an aspect of 1.333.
            Float4x4 matProj = Float4x4.PerspectiveFovLH((float)(Math.PI / 4), (float)device.Viewport.Width / (float)device.Viewport.Height, 1.0f, 100.0f);
            device.SetTransform(TransformState.Projection, matProj.ToSlimDXMatrix());
            // Set the view
            Float4x4 matView = Float4x4.LookAtLH(new Float3(0.0f, 0.0f, -9.0f), new Float3(), new Float3(0.0f, 1.0f, 0.0f));
            // The camera sits 9 units back on negative z, looking at the origin with y up.
            device.SetTransform(TransformState.View, matView.ToSlimDXMatrix());

            // Set up world matrix
            Float4x4 matWorld = Float4x4.RotationAxis(new Float3(1f, 1f, 0f), 0.0f)
              * Float4x4.Translation(new Float3(-3.0f, 0.0f, 0.0f));
            // Rotating by angle 0 leaves the mesh unturned, so the world matrix only moves it 3
            // units along negative x.
            device.SetTransform(TransformState.World, matWorld.ToSlimDXMatrix());

            device.Material = Scene.Material.ToSlimDxMaterial(this.m_meshMaterial, null, false, false, 0.0f);

            // Only subset 0 is drawn, with the material just set on the device.
            m_mesh.DrawSubset(0);
        }

        protected override void OnTextChanged()
        {
            m_needRecreateMesh = true;
        }

        #endregion
        
        #region Private methods

        private void RecreateMesh()
        {
            // An existing mesh that is not yet disposed is released before the new one replaces
            // it.
            if (m_mesh != null && !m_mesh.Disposed)
            {
                m_mesh.Dispose();
            }
            Device device = m_graphicsDeviceManager.Direct3D9.Device;
            // 0.001 is the deviation allowed from the font outlines and 0.4 the extrusion depth
            // along z.
            m_mesh = Mesh.CreateText(device, LocalFont, Text, 0.001f, 0.4f);
            m_needRecreateMesh = false;
        }

        #endregion
    }
}
