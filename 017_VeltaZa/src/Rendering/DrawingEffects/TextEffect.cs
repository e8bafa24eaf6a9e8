/*
 * Holds the shared state of screen-space text effects: the string, the System.Drawing font, the
 * color, the alignment and the target rectangle. It also turns the System.Drawing font into a
 * Direct3D font. Initialize must run before any draw or device event, because it stores the device
 * manager and creates Font. OnUnloadContent and OnLoadContent pass device loss and reset on to
 * that font. Each render skips hidden or empty text, counts the effect in the scene graph and
 * calls PerformDraw, which subclasses override. Text placed by TextPosition gets its layout
 * recomputed from the viewport on every draw, while text given a rectangle keeps that rectangle.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Rectangle = System.Drawing.Rectangle;
using SlimDX.Direct3D9;
using GalmeRel;
using VeltaZa.Core.Components;
using VeltaZa.Core.Rendering;
using VeltaZa.Scene;
using VeltaZa.Scene.Culling;

namespace VeltaZa.Rendering.DrawingEffects
{
    [System.Diagnostics.DebuggerDisplay("TextEffect: {Kind}; {DrawingOrderType}; Visible:{Visible}")]
    public abstract class TextEffect : IDrawingEffect
    {
        #region Fields

        /// <summary>
        /// Stored by Initialize; position-placed text reads the device viewport through it, so it
        /// cannot draw before Initialize.
        /// </summary>
        protected GraphicsDeviceManager m_graphicsDeviceManager;
        /// <summary>
        /// Pixel offsets from the constructor. In position mode they move the text inward from the
        /// anchored edges. In rectangle mode they are added once to the rectangle's corner.
        /// </summary>
        private readonly int m_shiftX;
        private readonly int m_shiftY;
        /// <summary>
        /// Set only by the rectangle constructors; while false, PerformDraw recomputes
        /// TextRectangle and TextFormat from TextPosition.
        /// </summary>
        private readonly bool m_useTextRectangle;
        private string m_text;

        #endregion

        #region Properties

        protected Scene.SceneGraph SceneGraph { get; private set; }
        public bool Visible { get; set; }
        public string Text
        {
            get { return m_text; }
            // Every assignment calls OnTextChanged, even when the new string equals the old one.
            set
            {
                m_text = value;
                OnTextChanged();
            }
        }

        public TextPosition TextPosition { get; set; }
        public Rectangle TextRectangle { get; set; }
        public DrawTextFormat TextFormat { get; set; }
        protected SlimDX.Direct3D9.Font Font { get; private set; }
        protected System.Drawing.Font LocalFont { get; private set; }
        public virtual Color ForeColor { get; set; }

        #endregion

        #region Methods

        public void OnRender(ViewFrustum frustum)
        {
            // Hidden, null or empty text returns before the counter, so it is neither drawn nor
            // counted.
            if (!Visible || string.IsNullOrEmpty(Text))
                return;

            SceneGraph.m_TotalDrawedObjects++;
            PerformDraw();
        }

        /// <summary>
        /// Called only from the Text setter; the constructors write m_text directly and do not
        /// trigger it.
        /// </summary>
        protected abstract void OnTextChanged();

        public GalmeRel.BoundingSphere GetBoundingSphereInWorldSpace(Camera camera)
        {
            return new GalmeRel.BoundingSphere();
        }

        public GalmeRel.BoundingBoxN<Float3> GetBoundingBoxInWorldSpace()
        {
            return new BoundingBoxN<Float3>();
        }

        public DrawingEffectKind Kind { get { return DrawingEffectKind.Post; } }

        #endregion

        protected TextEffect(SceneGraph graph, string text, System.Drawing.Font localFont, TextPosition position)
            : this(graph, text, localFont, position, 0, 0)
        {
        }

        protected TextEffect(SceneGraph sceneGraph, string text, System.Drawing.Font localFont, TextPosition position, int shiftX, int shiftY)
        {
            Visible = true;
            ForeColor = Color.Black;
            TextFormat = DrawTextFormat.Left;
            TextPosition = TextPosition.TopLeft;

            if (sceneGraph == null)
                throw new ArgumentNullException("sceneGraph");

            SceneGraph = sceneGraph;

            m_text = text;
            LocalFont = localFont;
            m_shiftX = shiftX;
            m_shiftY = shiftY;

            // TextRectangle is still Rectangle.Empty at this point, so shifts (5, 10) give (5, 10,
            // 0, 0). In this mode PerformDraw replaces that rectangle on every draw.
            TextPosition = position;
            TextRectangle = new Rectangle(TextRectangle.X + shiftX, TextRectangle.Y + shiftY, TextRectangle.Width, TextRectangle.Height);
        }

        protected TextEffect(SceneGraph graph, string text, System.Drawing.Font localFont, System.Drawing.Rectangle rect)
            : this(graph, text, localFont, rect, 0, 0)
        {
        }

        protected TextEffect(SceneGraph sceneGraph, string text, System.Drawing.Font localFont, System.Drawing.Rectangle rect, int shiftX, int shiftY)
        {
            Visible = true;
            ForeColor = Color.Black;
            TextFormat = DrawTextFormat.Left;
            TextPosition = TextPosition.TopLeft;

            if (sceneGraph == null)
                throw new ArgumentNullException("sceneGraph");

            SceneGraph = sceneGraph;

            m_text = text;
            LocalFont = localFont;

            // Example: rect (100, 50, 200, 30) with shifts (5, 10) becomes (105, 60, 200, 30),
            // keeping the given width and height.
            m_shiftX = shiftX;
            m_shiftY = shiftY;
            m_useTextRectangle = true;

            // This rectangle is kept for drawing; PerformDraw does not lay it out from TextPosition.
            TextRectangle = new Rectangle(rect.X + shiftX, rect.Y + shiftY, rect.Width, rect.Height);
        }

        #region IDrawingUpdatable Members

        public void OnUpdate(float elapsedTime)
        {
        }

        #endregion

        #region IDrawingEffect Members

        public void RemoveDrawingObject(DrawingObject o)
        {
        }

        public int CalculatePipelineRange()
        {
            return DrawingEffectsRanger.GetPipelineRange(this);
        }

        public bool IsPickable
        {
            get { return false; }
        }

        /// <summary>
        /// Text is never hit, and hits comes back null, so callers must check the return value
        /// before reading it.
        /// </summary>
        public bool Pick(int x, int y, Float3 rayDirection, Float3 rayOrigin, out IEnumerable<IntersectHit> hits)
        {
            hits = null;
            return false;
        }

        #endregion

        #region IDrawingOrderable Members

        public DrawingOrderType DrawingOrderType
        {
            get { return DrawingOrderType.Last; }
        }

        #endregion

        #region IResource Members

        public void OnUnloadContent()
        {
            // Requires Initialize to have created Font; the font is not recreated here.
            Font.OnLostDevice();
        }

        public void Initialize(GraphicsDeviceManager graphicsDeviceManager)
        {
            m_graphicsDeviceManager = graphicsDeviceManager;
            // Needs the device from the manager, so Initialize has to come before OnLoadContent,
            // OnUnloadContent or any draw.
            Font = new SlimDX.Direct3D9.Font(m_graphicsDeviceManager.Direct3D9.Device, LocalFont);
        }

        public void OnLoadContent()
        {
            Font.OnResetDevice();
        }

        public void Dispose()
        {
            // The null check makes a second Dispose do nothing; afterwards Font is null, so
            // Initialize must run again before further use.
            if (Font != null)
            {
                Font.Dispose();
                Font = null;
            }
        }

        #endregion

        /// <summary>
        /// The base part only refreshes the layout and draws nothing; subclasses override this to
        /// do the drawing.
        /// </summary>
        protected virtual void PerformDraw()
        {
            // For effects created from a position, runs on every draw so the layout follows
            // viewport size changes; it replaces any TextFormat set from outside.
            if (!m_useTextRectangle)
                UpdateTextRectangleAndFormatByPosition();
        }

        /// <summary>
        /// Anchors text to a viewport corner. Bottom and Right alignments draw against the
        /// rectangle's lower and right edges, so shrinking height and width by the shifts moves the
        /// text up and left, and adding the shifts to X and Y moves it right and down. Example:
        /// viewport (0, 0, 800, 600) with shifts (10, 20) and BottomRight gives rectangle (0, 0,
        /// 790, 580), placing the text 10 px from the right and 20 px from the bottom.
        /// </summary>
        private void UpdateTextRectangleAndFormatByPosition()
        {
            Viewport viewport = m_graphicsDeviceManager.Direct3D9.Device.Viewport;

            switch (TextPosition)
            {
                case TextPosition.BottomLeft:
                    TextFormat = DrawTextFormat.Bottom;
                    TextRectangle = new Rectangle(viewport.X + m_shiftX, viewport.Y, viewport.Width, viewport.Height - m_shiftY);
                    break;

                case TextPosition.BottomRight:
                    TextFormat = DrawTextFormat.Bottom | DrawTextFormat.Right;
                    TextRectangle = new Rectangle(viewport.X, viewport.Y, viewport.Width - m_shiftX, viewport.Height - m_shiftY);
                    break;

                case TextPosition.TopLeft:
                    TextFormat = DrawTextFormat.Left;
                    TextRectangle = new Rectangle(viewport.X + m_shiftX, viewport.Y + m_shiftY, viewport.Width, viewport.Height);
                    break;

                case TextPosition.TopRight:
                    TextFormat = DrawTextFormat.Right;
                    TextRectangle = new Rectangle(viewport.X, viewport.Y + m_shiftY, viewport.Width - m_shiftX, viewport.Height);
                    break;

                default:
                    // Any other TextPosition value throws here on the first draw, not when the
                    // value is assigned.
                    throw new NotImplementedException("Text position is not supported: " + TextPosition);
            }
        }
    }
}
