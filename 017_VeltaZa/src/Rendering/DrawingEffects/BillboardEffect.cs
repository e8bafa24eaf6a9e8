/*
 * Draws a text label or image as a textured quad in the 3D scene, either always facing the camera
 * or turned about a fixed axis. Initialize must supply the device manager before any render,
 * because OnRender, RecreateQuadGeometry and RecreateTextTexture all reach the Direct3D9 device
 * through it. The vertex buffer and the rendered text texture are built lazily and kept behind two
 * validity flags, which size setters and ReleaseResources clear. Each frame OnRender culls with a
 * bounding sphere, rebuilds what is stale, saves the device states it touches, draws the quad and
 * then puts those states back. Picking and the bounding box reuse the corner transform that places
 * the quad for drawing.
 */
using System;
using System.Drawing;
using GalmeRel;
using GalmeRel.Shapes2;
using SlimDX;
using SlimDX.Direct3D9;
using VeltaZa.Core;
using VeltaZa.Core.CustomVertices;
using VeltaZa.Core.Rendering;
using VeltaZa.Scene;
using VeltaZa.Scene.Culling;
using VeltaZa.Tools;
using BoundingSphere = GalmeRel.BoundingSphere;
using DrawingColor = System.Drawing.Color;
using DrawingRectangle = System.Drawing.Rectangle;

namespace VeltaZa.Rendering.DrawingEffects
{
    /// <summary>
    /// Renders one quad per instance; the quad lies in its local XY plane and is placed in the
    /// world by the billboard matrix chosen in CalculateTransfomationAndVertices.
    /// </summary>
    public class BillboardEffect : IDrawingEffect
    {
        private GraphicsDeviceManager m_graphicsDeviceManager;
        /// <summary>
        /// Four-vertex triangle strip in local space, centred on the origin and sized by QuadWidth,
        /// QuadHeight and QuadScale; created in Pool.Default, so ReleaseResources drops it and
        /// OnRender rebuilds it.
        /// </summary>
        private VertexBuffer m_quadGeometry;
        /// <summary>
        /// Render-target texture holding the drawn Text; null when Text is blank or after a
        /// release.
        /// </summary>
        private Texture m_textTexture;
        /// <summary>
        /// Cleared by the QuadWidth, QuadHeight and QuadScale setters and by ReleaseResources;
        /// OnRender rebuilds the vertex buffer while it is false.
        /// </summary>
        private bool m_isQuadGeometryValid;
        /// <summary>
        /// Cleared by the QuadWidth and QuadHeight setters and by ReleaseResources; OnRender
        /// redraws the text texture while it is false.
        /// </summary>
        private bool m_isTextTextureValid;
        private readonly SceneGraph m_sceneGraph;
        /// <summary>
        /// Largest edge in pixels of the text texture; RecreateTextTexture clamps the longer side
        /// to this and derives the other side from the quad's aspect ratio.
        /// </summary>
        private const int RENDER_TEXTURE_LENGHT = 1024;

        #region IDrawingEffect properties

        public DrawingOrderType DrawingOrderType
        {
            get { return DrawingOrderType.NeverMind; }
        }

        /// <summary>
        /// The radius is half the diagonal of the scaled quad, so the sphere holds the quad at
        /// any rotation about QuadPosition. For a 100 x 100 quad at scale 1 the halves are 50 and 50,
        /// giving a radius of about 70.7.
        /// </summary>
        public BoundingSphere GetBoundingSphereInWorldSpace(Camera camera)
        {
            float halfWidth = QuadWidth * QuadScale / 2.0f;
            float halfHeight = QuadHeight * QuadScale / 2.0f;

            var radius = (float)MathF.Sqrt(halfWidth * halfWidth + halfHeight * halfHeight);

            return new BoundingSphere(QuadPosition, radius);
        }

        /// <summary>
        /// Transforms the four quad corners into world space and takes their per-component minimum
        /// and maximum. For example, a camera-facing 100 x 100 quad at the origin seen straight
        /// down the Z axis gives corners at plus and minus 50 in X and Y, so the box runs from
        /// (-50,-50,0) to (50,50,0).
        /// </summary>
        public BoundingBoxN<Float3> GetBoundingBoxInWorldSpace()
        {
            Float4x4 t;
            Float3[] corners;
            CalculateTransfomationAndVertices(out t, out corners);

            Float3 min = corners[0];
            Float3 max = min;

            // Starts at 1 because corner 0 already seeds both min and max.
            for (int i = 1; i < corners.Length; ++i)
            {
                Float3 corner = corners[i];

                if (min.X > corner.X) { min = new Float3(corner.X, min.Y, min.Z); }
                if (min.Y > corner.Y) { min = new Float3(min.X, corner.Y, min.Z); }
                if (min.Z > corner.Z) { min = new Float3(min.X, min.Y, corner.Z); }
                if (max.X < corner.X) { max = new Float3(corner.X, max.Y, max.Z); }
                if (max.Y < corner.Y) { max = new Float3(max.X, corner.Y, max.Z); }
                if (max.Z < corner.Z) { max = new Float3(max.X, max.Y, corner.Z); }
            }

            return new BoundingBoxN<Float3>(min, max);
        }

        public DrawingEffectKind Kind { get; set; }
        public bool IsPickable { get; set; }
        public bool IsEnabled { get; set; }

        #endregion

        #region Effect specific parameters

        private int m_quadWidth = 100;

        public int QuadWidth
        {
            get { return m_quadWidth; }
            // Width changes both the vertex extent and the text texture size, so both caches are
            // marked stale.
            set
            {
                m_quadWidth = value;
                m_isQuadGeometryValid = false;
                m_isTextTextureValid = false;
            }
        }

        private int m_quadHeight = 100;

        public int QuadHeight
        {
            get { return m_quadHeight; }
            set
            {
                m_quadHeight = value;
                m_isQuadGeometryValid = false;
                m_isTextTextureValid = false;
            }
        }

        private float m_quadScale = 1.0f;

        public float QuadScale
        {
            get { return m_quadScale; }
            // Scale affects only vertex positions; the text texture size depends on width and
            // height alone, so it stays valid.
            set
            {
                m_quadScale = value;
                m_isQuadGeometryValid = false;
            }
        }

        public Float3 QuadPosition { get; set; }
        public Float4 ForegroundColor { get; set; }
        public Float4 BackgroundColor { get; set; }
        public Texture2DHolder BackgroundTexture { get; set; }
        public string Text { get; set; }
        public FontHolder FontHolder { get; set; }
        public bool IsAlphaBlendUsed { get; set; }

        public Float3 RotationAxis { get; set; }

        public bool KeepTextRightOrder { get; set; }

        public bool IsAlignedToCenter { get; set; }

        public bool IsQuadAutoRotationEnabled { get; set; }
        public bool IsZBufferEnabled { get; set; }

        public float ZOrder { get; set; }

        #endregion

        /// <summary>
        /// Starts with an opaque bluish foreground, a fully transparent background and centred,
        /// alpha-blended, auto-rotating text. isGui picks the Gui or Dynamic kind. IsEnabled starts
        /// false, so nothing is drawn until a caller enables it.
        /// </summary>
        public BillboardEffect(SceneGraph sceneGraph, bool isGui = true)
        {
            m_sceneGraph = sceneGraph;
            ForegroundColor = new Float4(0.1f, 0.1f, 1.0f, 1.0f);
            BackgroundColor = new Float4(0.0f, 0.0f, 0.0f, 0.0f);
            IsAlphaBlendUsed = true;
            KeepTextRightOrder = true;
            IsAlignedToCenter = true;
            IsQuadAutoRotationEnabled = true;
            Kind = isGui ? DrawingEffectKind.Gui : DrawingEffectKind.Dynamic;
        }

        #region Implementation of IDrawingOrderableResource

        public void OnUpdate(float elapsedTime)
        {
        }

        /// <summary>
        /// Skips drawing when the effect is disabled, either quad side is below one unit, or the
        /// sphere lies outside the frustum. Otherwise it rebuilds stale resources, overrides
        /// Z-buffer, lighting and alpha-blend state and fixed-function texture stages, draws two
        /// triangles and then restores what it changed.
        /// </summary>
        public void OnRender(ViewFrustum frustum)
        {
            if (!IsEnabled)
                return;
            if (this.QuadWidth < 1)
                return;
            if (this.QuadHeight < 1)
                return;
            if (string.IsNullOrWhiteSpace(Text) && BackgroundTexture == null && BackgroundColor.A < 0)
            {
                return;
            }

            // The sphere test needs no transform because its radius holds the quad at any
            // orientation, which makes it cheaper than building the billboard matrix.
            if (!frustum.IsSphereInside(GetBoundingSphereInWorldSpace(m_sceneGraph.Camera)))
                return;

            Performance.BeginEvent(new Color4(1.0f, 0.0f, 0.0f), "VeltaZa.Rendering.DrawingEffects.BillboardEffect::OnRender()");

            if (!m_isQuadGeometryValid)
            {
                RecreateQuadGeometry();
                m_isQuadGeometryValid = true;
            }

            // Initialize must have run by now, or m_graphicsDeviceManager is null here.
            var device = m_graphicsDeviceManager.Direct3D9.Device;

            // Each render state is read before it is overwritten, so the values can be written
            // back after DrawPrimitives and later effects see the device as it was.
            var isZBufferEnabled = device.GetRenderState<bool>(RenderState.ZEnable);
            device.SetRenderState(RenderState.ZEnable, IsZBufferEnabled);
            var isLightingEnabled = device.GetRenderState<bool>(RenderState.Lighting);
            device.SetRenderState(RenderState.Lighting, false);
            var isAlphaBlendEnabled = device.GetRenderState<bool>(RenderState.AlphaBlendEnable);
            device.SetRenderState(RenderState.AlphaBlendEnable, IsAlphaBlendUsed);

            // Clearing both shaders makes the device use the fixed-function texture stages
            // configured below.
            device.VertexShader = null;
            device.PixelShader = null;

            if (!m_isTextTextureValid)
            {
                // If the render-target texture cannot be created, the frame ends here and the
                // validity flag stays false, so the next frame tries again.
                if (!RecreateTextTexture())
                    return;
                m_isTextTextureValid = true;
            }

            // store old texture states
            var stagedTexture = (BackgroundTexture == null) ? m_textTexture : BackgroundTexture.Texture;
            // With no background texture the text texture goes on stage 0 and stage 1 stays empty;
            // with a background texture that goes on stage 0 and the text, if any, is layered on
            // stage 1. The comparison stops the same texture being bound to both stages.
            var textTexture = (stagedTexture == m_textTexture) ? null : m_textTexture;

            // Stage 0 and stage 1 settings are captured up front even if they are not changed;
            // they are written back only in the branches that changed them.
            var ff_0_colorOp = device.GetTextureStageState<TextureOperation>(0, TextureStage.ColorOperation);
            var ff_0_colorArg0 = device.GetTextureStageState<TextureOperation>(0, TextureStage.ColorArgument0);
            var ff_0_colorArg1 = device.GetTextureStageState<TextureOperation>(0, TextureStage.ColorArgument1);
            var ff_0_alphaOp = device.GetTextureStageState<TextureOperation>(0, TextureStage.AlphaOperation);
            var ff_0_alphaArg0 = device.GetTextureStageState<TextureOperation>(0, TextureStage.AlphaArgument0);
            var ff_0_alphaArg1 = device.GetTextureStageState<TextureOperation>(0, TextureStage.AlphaArgument1);
            var ff_0_minFilter = device.GetSamplerState<TextureFilter>(0, SamplerState.MinFilter);
            var ff_0_magFilter = device.GetSamplerState<TextureFilter>(0, SamplerState.MagFilter);
            var ff_0_mipFilter = device.GetSamplerState<TextureFilter>(0, SamplerState.MipFilter);
            var ff_0_addressU = device.GetSamplerState<TextureAddress>(0, SamplerState.AddressU);
            var ff_0_addressV = device.GetSamplerState<TextureAddress>(0, SamplerState.AddressV);

            var ff_1_colorOp = device.GetTextureStageState<TextureOperation>(1, TextureStage.ColorOperation);
            var ff_1_colorArg0 = device.GetTextureStageState<TextureOperation>(1, TextureStage.ColorArgument0);
            var ff_1_colorArg1 = device.GetTextureStageState<TextureOperation>(1, TextureStage.ColorArgument1);
            var ff_1_alphaOp = device.GetTextureStageState<TextureOperation>(1, TextureStage.AlphaOperation);
            var ff_1_alphaArg0 = device.GetTextureStageState<TextureOperation>(1, TextureStage.AlphaArgument0);
            var ff_1_alphaArg1 = device.GetTextureStageState<TextureOperation>(1, TextureStage.AlphaArgument1);
            var ff_1_texCoordIndex = device.GetTextureStageState<int>(1, TextureStage.TexCoordIndex);
            var ff_1_minFilter = device.GetSamplerState<TextureFilter>(1, SamplerState.MinFilter);
            var ff_1_magFilter = device.GetSamplerState<TextureFilter>(1, SamplerState.MagFilter);
            var ff_1_mipFilter = device.GetSamplerState<TextureFilter>(1, SamplerState.MipFilter);
            var ff_1_addressU = device.GetSamplerState<TextureAddress>(1, SamplerState.AddressU);
            var ff_1_addressV = device.GetSamplerState<TextureAddress>(1, SamplerState.AddressV);

            // When both stagedTexture and textTexture are null, no stage is reconfigured and the
            // quad shows only its vertex colour.
            if (stagedTexture != null)
            {
                device.SetTextureStageState(0, TextureStage.ColorOperation, TextureOperation.BlendTextureAlpha);
                device.SetTextureStageState(0, TextureStage.ColorArgument0, TextureArgument.Current);
                device.SetTextureStageState(0, TextureStage.ColorArgument1, TextureArgument.Texture);

                device.SetTextureStageState(0, TextureStage.AlphaOperation, TextureOperation.BlendTextureAlpha);
                device.SetTextureStageState(0, TextureStage.AlphaArgument0, TextureArgument.Current);
                device.SetTextureStageState(0, TextureStage.AlphaArgument1, TextureArgument.Texture);

                // Clamp addressing stops texels from the opposite edge bleeding in when linear
                // filtering samples at u or v equal to 0 or 1.
                device.SetSamplerState(0, SamplerState.MinFilter, TextureFilter.Linear);
                device.SetSamplerState(0, SamplerState.MagFilter, TextureFilter.Linear);
                device.SetSamplerState(0, SamplerState.MipFilter, TextureFilter.Linear);
                device.SetSamplerState(0, SamplerState.AddressU, TextureAddress.Clamp);
                device.SetSamplerState(0, SamplerState.AddressV, TextureAddress.Clamp);

                if (textTexture != null)
                {
                    device.SetTextureStageState(1, TextureStage.ColorOperation, TextureOperation.BlendTextureAlpha);
                    device.SetTextureStageState(1, TextureStage.ColorArgument0, TextureArgument.Current);
                    device.SetTextureStageState(1, TextureStage.ColorArgument1, TextureArgument.Texture);

                    device.SetTextureStageState(1, TextureStage.AlphaOperation, TextureOperation.BlendTextureAlpha);
                    device.SetTextureStageState(1, TextureStage.AlphaArgument0, TextureArgument.Current);
                    device.SetTextureStageState(1, TextureStage.AlphaArgument1, TextureArgument.Texture);

                    // Stage 1 reads the same texture coordinates as stage 0, because each vertex
                    // carries only one UV set.
                    device.SetTextureStageState(1, TextureStage.TexCoordIndex, 0);

                    device.SetSamplerState(1, SamplerState.MinFilter, TextureFilter.Linear);
                    device.SetSamplerState(1, SamplerState.MagFilter, TextureFilter.Linear);
                    device.SetSamplerState(1, SamplerState.MipFilter, TextureFilter.Linear);
                    device.SetSamplerState(1, SamplerState.AddressU, TextureAddress.Clamp);
                    device.SetSamplerState(1, SamplerState.AddressV, TextureAddress.Clamp);
                }
            }

            Float3[] transfomnedVertices;
            Float4x4 transfom;
            // Only the matrix is used here; the device applies it to the local-space vertex
            // buffer, and the transformed corners are ignored.
            CalculateTransfomationAndVertices(out transfom, out transfomnedVertices);
            device.SetTransform(TransformState.World, transfom.ToSlimDXMatrix());
            device.SetTransform(TransformState.View, m_sceneGraph.Camera.ViewMatrix.ToSlimDXMatrix());
            device.SetTransform(TransformState.Projection, m_sceneGraph.Camera.ProjectionMatrix.ToSlimDXMatrix());

            // Binds the four-vertex strip built by RecreateQuadGeometry; the stride must match the
            // layout written into the buffer.
            device.SetStreamSource(0, m_quadGeometry, 0, PositionColoredTexturedVertex.SizeInBytes);
            device.VertexFormat = PositionColoredTexturedVertex.Format;
            device.Material = new SlimDX.Direct3D9.Material { Diffuse = BackgroundColor.ToSlimDXColor4() };

            device.SetTexture(0, stagedTexture);
            device.SetTexture(1, textTexture);

            // Two triangles from the four strip vertices, in the order left-bottom, left-top,
            // right-bottom, right-top.
            device.DrawPrimitives(PrimitiveType.TriangleStrip, 0, 2);

            // Render states are restored in every case, but texture stages only when stagedTexture
            // was set, because only then were they changed.
            device.SetRenderState(RenderState.ZEnable, isZBufferEnabled);
            device.SetRenderState(RenderState.Lighting, isLightingEnabled);
            device.SetRenderState(RenderState.AlphaBlendEnable, isAlphaBlendEnabled);

            if (stagedTexture != null)
            {
                // restore old texture states
                device.SetTexture(0, null);

                device.SetTextureStageState(0, TextureStage.ColorOperation, ff_0_colorOp);
                device.SetTextureStageState(0, TextureStage.ColorArgument0, ff_0_colorArg0);
                device.SetTextureStageState(0, TextureStage.ColorArgument1, ff_0_colorArg1);
                device.SetTextureStageState(0, TextureStage.AlphaOperation, ff_0_alphaOp);
                device.SetTextureStageState(0, TextureStage.AlphaArgument0, ff_0_alphaArg0);
                device.SetTextureStageState(0, TextureStage.AlphaArgument1, ff_0_alphaArg1);
                device.SetSamplerState(0, SamplerState.MinFilter, ff_0_minFilter);
                device.SetSamplerState(0, SamplerState.MagFilter, ff_0_magFilter);
                device.SetSamplerState(0, SamplerState.MipFilter, ff_0_mipFilter);
                device.SetSamplerState(0, SamplerState.AddressU, ff_0_addressU);
                device.SetSamplerState(0, SamplerState.AddressV, ff_0_addressV);

                if (textTexture != null)
                {
                    // Unbinds the text texture from stage 1 before restoring that stage.
                    device.SetTexture(1, null);
                    device.SetTextureStageState(1, TextureStage.ColorOperation, ff_1_colorOp);
                    device.SetTextureStageState(1, TextureStage.ColorArgument0, ff_1_colorArg0);
                    device.SetTextureStageState(1, TextureStage.ColorArgument1, ff_1_colorArg1);
                    device.SetTextureStageState(1, TextureStage.AlphaOperation, ff_1_alphaOp);
                    device.SetTextureStageState(1, TextureStage.AlphaArgument0, ff_1_alphaArg0);
                    device.SetTextureStageState(1, TextureStage.AlphaArgument1, ff_1_alphaArg1);
                    device.SetTextureStageState(1, TextureStage.TexCoordIndex, ff_1_texCoordIndex);
                    device.SetSamplerState(1, SamplerState.MinFilter, ff_1_minFilter);
                    device.SetSamplerState(1, SamplerState.MagFilter, ff_1_magFilter);
                    device.SetSamplerState(1, SamplerState.MipFilter, ff_1_mipFilter);
                    device.SetSamplerState(1, SamplerState.AddressU, ff_1_addressU);
                    device.SetSamplerState(1, SamplerState.AddressV, ff_1_addressV);
                }
            }

            Performance.EndEvent();
        }

        /// <summary>
        /// Picks a camera-facing billboard when RotationAxis is zero and otherwise one that turns
        /// only about that axis, honouring KeepTextRightOrder and IsQuadAutoRotationEnabled. It
        /// then transforms four local corners ordered left-top, right-top, left-bottom,
        /// right-bottom. Pick depends on that order to split the quad into two triangles.
        /// </summary>
        private void CalculateTransfomationAndVertices(out Float4x4 transfom, out Float3[] transfomnedVertices)
        {
            if (RotationAxis == Float3.Zero)
            {
                // camera aligned
                transfom = Float4x4.Billboard(QuadPosition, m_sceneGraph.Camera.Position, m_sceneGraph.Camera.UpVector,
                    m_sceneGraph.Camera.CameraForward);
            }
            else
            {
                // rotation axis
                transfom = Float4x4.AxisAlignedBillboard(m_sceneGraph.Camera.Position, m_sceneGraph.Camera.UpVector, QuadPosition,
                    RotationAxis, KeepTextRightOrder, IsQuadAutoRotationEnabled);
            }

            // Half extents in world units; a 200 x 50 quad at scale 2 gives hTarget 200 and
            // vTarget 50.
            var hTarget = QuadWidth*QuadScale/2.0f;
            var vTarget = QuadHeight*QuadScale/2.0f;
            var left = -hTarget;
            var right = hTarget;
            var top = vTarget;
            var bottom = -vTarget;

            var vertexArray = new[]
            {
                new Float3(left, top, 0), new Float3(right, top, 0), new Float3(left, bottom, 0), new Float3(right, bottom, 0)
            };

            transfomnedVertices = Float3.TransformCoordinate(vertexArray, ref transfom);
        }

        /// <summary>
        /// Builds a row-major matrix whose first three rows are the right, up and look basis
        /// vectors and whose fourth row is the translation.
        /// </summary>
        private Float4x4 CreateBillboardMatrix(Float3 right, Float3 up, Float3 look, Float3 pos)
        {
            Float4x4 result = new Float4x4();
            result.M11 = right.X; result.M12 = right.Y; result.M13 = right.Z; result.M14 = 0.0f;
            result.M21 = up.X; result.M22 = up.Y; result.M23 = up.Z; result.M24 = 0.0f;
            result.M31 = look.X; result.M32 = look.Y; result.M33 = look.Z; result.M34 = 0.0f;
            result.M41 = pos.X; result.M42 = pos.Y; result.M43 = pos.Z; result.M44 = 1.0f;
            return result;
        }

        /// <summary>
        /// Draws Text into a render-target texture whose aspect ratio matches the quad. It returns
        /// false only when the texture cannot be created. A blank Text releases any existing
        /// texture and still returns true, so OnRender then binds no text.
        /// </summary>
        private bool RecreateTextTexture()
        {
            if (string.IsNullOrWhiteSpace(Text))
            {
                // Release texture
                if (m_textTexture != null)
                {
                    m_textTexture.Dispose();
                    m_textTexture = null;
                }
            }
            else
            {
                // Image dimensions
                int imageWidth, imageHeight;
                // The longer side is capped at RENDER_TEXTURE_LENGHT and the shorter side follows
                // the ratio, with a floor of 1 pixel. For example, a 2048 x 512 quad gives width
                // 1024, ratio 0.25 and height 256; a 100 x 300 quad gives height 300 and width
                // 100.
                if (QuadWidth > QuadHeight)
                {
                    imageWidth = Math.Min(QuadWidth, RENDER_TEXTURE_LENGHT);
                    float ratio = (float)QuadHeight / (float)QuadWidth;
                    imageHeight = Math.Max((int)(imageWidth * ratio), 1);
                }
                else
                {
                    imageHeight = Math.Min(QuadHeight, RENDER_TEXTURE_LENGHT);
                    var ratio = (float)QuadWidth / (float)QuadHeight;
                    imageWidth = Math.Max((int)(imageHeight * ratio), 1);
                }

                // Check if texture is valid
                if (m_textTexture != null)
                {
                    // An existing texture is reused only if its top level still matches the
                    // computed size; otherwise it is disposed and recreated.
                    var level0 = m_textTexture.GetLevelDescription(0);
                    if (level0.Width != imageWidth || level0.Height != imageHeight)
                    {
                        m_textTexture.Dispose();
                        m_textTexture = null;
                    }
                }

                // Create texture
                var manager = m_graphicsDeviceManager.Direct3D9;
                if (m_textTexture == null)
                {
                    try
                    {
                        // A mip level count of 0 together with AutoGenerateMipMap asks for a full
                        // automatically generated chain; RenderTarget usage requires Pool.Default.
                        m_textTexture = new Texture(manager.Device, imageWidth, imageHeight, 0, Usage.RenderTarget | Usage.AutoGenerateMipMap,
                            Format.A8R8G8B8, Pool.Default);
                    }
                    catch (SlimDX.SlimDXException e)
                    {
						Console.WriteLine(e);
                        return false;
                    }
                }

                // Store old render targets
                var toClose0 = manager.Device.GetRenderTarget(0);
                var toClose1 = manager.Device.DepthStencilSurface;

                // Set texture as render targets
                var surface = m_textTexture.GetSurfaceLevel(0);
                manager.Device.SetRenderTarget(0, surface);
                // Detaching depth-stencil avoids pairing the text texture with a depth buffer of a
                // different size, and text drawing needs no depth test.
                manager.Device.DepthStencilSurface = null;

                // Clears to the foreground RGB with zero alpha, so filtered or mip-reduced edge
                // texels fade toward the text colour rather than toward black.
                var clearColor = ((ForegroundColor.ToArgb(false) & 0x00ffffff));
                manager.Device.Clear(ClearFlags.Target, clearColor, 0.0f, 0);
                manager.Device.SetTexture(0, null);

                // Without a FontHolder the texture stays fully transparent, but it is still
                // created and reported as valid.
                if (FontHolder != null)
                {
                    // Draw text
                    var drawTextFormat = DrawTextFormat.Top;
                    // Text always starts at the top of the texture; centring is horizontal only
                    // and is controlled by IsAlignedToCenter.
                    if (IsAlignedToCenter)
                    {
                        drawTextFormat |= DrawTextFormat.Center;
                    }

                    // The layout rectangle is the whole texture, so text outside it is clipped by
                    // the font's draw call.
                    var rect = new DrawingRectangle(0, 0, imageWidth, imageHeight);
                    FontHolder.Font.DrawString(null, this.Text, rect, drawTextFormat, this.ForegroundColor.ToSlimDXColor4());
                }

                // Restore old render targets
                manager.Device.SetRenderTarget(0, toClose0);
                manager.Device.DepthStencilSurface = toClose1;
                toClose0.Dispose();
                // DepthStencilSurface may have been null before, in which case there is nothing to
                // dispose.
                if (toClose1 != null)
                {
                    toClose1.Dispose();
                }
                surface.Dispose();

                // Generate mips for the texture
                m_textTexture.GenerateMipSublevels();
            }

            return true;
        }

        /// <summary>
        /// Rebuilds the vertex buffer from the current size and scale. The background colour is
        /// baked into every vertex here, so the vertex colour reflects BackgroundColor as it was at
        /// the last rebuild.
        /// </summary>
        private void RecreateQuadGeometry()
        {
            if (m_quadGeometry != null)
            {
                m_quadGeometry.Dispose();
            }

            var vertexArray = new PositionColoredTexturedVertex[4];

            var width = QuadWidth * QuadScale;
            var height = QuadHeight * QuadScale;

            var halfWidth = width / 2.0f;
            var halfHeight = height / 2.0f;
            var left = -halfWidth;
            var right = halfWidth;
            var top = halfHeight;
            var bottom = -halfHeight;

            int backgroundArgb = BackgroundColor.ToArgb(false);
            // V runs from 0 at the top to 1 at the bottom, so the texture's first row appears at
            // the top of the quad.
            vertexArray[0].X = left; vertexArray[0].Y = bottom; vertexArray[0].Z = 0.0f; vertexArray[0].Tu = 0.0f; vertexArray[0].Tv = 1.0f; vertexArray[0].Color = backgroundArgb;
            vertexArray[1].X = left; vertexArray[1].Y = top; vertexArray[1].Z = 0.0f; vertexArray[1].Tu = 0.0f; vertexArray[1].Tv = 0.0f; vertexArray[1].Color = backgroundArgb;
            vertexArray[2].X = right; vertexArray[2].Y = bottom; vertexArray[2].Z = 0.0f; vertexArray[2].Tu = 1.0f; vertexArray[2].Tv = 1.0f; vertexArray[2].Color = backgroundArgb;
            vertexArray[3].X = right; vertexArray[3].Y = top; vertexArray[3].Z = 0.0f; vertexArray[3].Tu = 1.0f; vertexArray[3].Tv = 0.0f; vertexArray[3].Color = backgroundArgb;

            // WriteOnly with Pool.Default matches a buffer that is filled once and then only read
            // by the GPU; Default-pool buffers are freed through ReleaseResources.
            m_quadGeometry = new VertexBuffer(m_graphicsDeviceManager.Direct3D9.Device, 4 *
                PositionColoredTexturedVertex.SizeInBytes, Usage.WriteOnly,
                PositionColoredTexturedVertex.Format, Pool.Default);

            // Lock offsets and sizes of 0 lock the whole buffer; the four vertices fill it
            // exactly.
            using (var stream = m_quadGeometry.Lock(0, 0, LockFlags.None))
            {
                stream.WriteRange(vertexArray);
                m_quadGeometry.Unlock();
            }
        }

        public void RemoveDrawingObject(DrawingObject o)
        {
        }

        public int CalculatePipelineRange()
        {
            return DrawingEffectsRanger.GetPipelineRangeForGui(this, ZOrder);
        }

        /// <summary>
        /// Tests the ray against the world-space quad as two triangles, corners 0-1-2 and 2-1-3. A
        /// hit reports triangle index 0 or 1 with the barycentric u, v and distance d. Only the
        /// first triangle hit is reported, and hits stays null on a miss.
        /// </summary>
        public bool Pick(int x, int y, Float3 rayDirection, Float3 rayOrigin, out System.Collections.Generic.IEnumerable<IntersectHit> hits)
        {
            hits = null;
            var ray = new Ray<Float3>(rayOrigin, rayDirection);

            Float4x4 t;
            Float3[] corners;
            CalculateTransfomationAndVertices(out t, out corners);
            float d, u, v;

            if (GalmeRel.Intersect.Intersects(ray, corners[0], corners[1], corners[2], out d, out u, out v))
            {
                hits = new[] { new IntersectHit(this, -1, 0, u, v, d) };
            }
            else if (GalmeRel.Intersect.Intersects(ray, corners[2], corners[1], corners[3], out d, out u, out v))
            {
                hits = new[] { new IntersectHit(this, -1, 1, u, v, d) };
            }
            // The return value and a non-null hits always agree.
            return hits != null;
        }
        #endregion // Implementation of IDrawingOrderableResource

        #region Implementation of IResource
        /// <summary>
        /// Only stores the manager; no GPU resource is created until the first OnRender.
        /// </summary>
        public void Initialize(GraphicsDeviceManager graphicsDeviceManager)
        {
            m_graphicsDeviceManager = graphicsDeviceManager;
        }

        public void OnLoadContent()
        {
        }

        /// <summary>
        /// Freeing here and clearing the flags lets OnRender rebuild both Pool.Default resources on
        /// its next call after reload.
        /// </summary>
        public void OnUnloadContent()
        {
            ReleaseResources();
        }

        public void Dispose()
        {
            ReleaseResources();
        }

        #endregion //  Implementation of IResource

        /// <summary>
        /// Each resource is disposed at most once and nulled with its flag cleared, so calling this
        /// twice, through both OnUnloadContent and Dispose, is harmless.
        /// </summary>
        private void ReleaseResources()
        {
            if (m_textTexture != null)
            {
                m_textTexture.Dispose();
                m_textTexture = null;
                m_isTextTextureValid = false;
            }
            if (m_quadGeometry != null)
            {
                m_quadGeometry.Dispose();
                m_quadGeometry = null;
                m_isQuadGeometryValid = false;
            }
        }
    }
}
