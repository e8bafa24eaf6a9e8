/*
 * Draws a text string in screen space through the Direct3D font that the base class builds. Each
 * constructor forwards its arguments unchanged to the matching base constructor. Drawing first
 * lets the base refresh the rectangle and alignment, then draws the whole string into that
 * rectangle.
 */
using System.Drawing;
using SlimDX;
using SlimDX.Direct3D9;
using VeltaZa.Core.Components;
using VeltaZa.Core.Rendering;
using VeltaZa.Scene;
using VeltaZa.Scene.Culling;

namespace VeltaZa.Rendering.DrawingEffects
{
    public class Text2D : TextEffect
    {
        public Text2D(SceneGraph graph, string text, System.Drawing.Font localFont, TextPosition position)
            : base(graph, text, localFont, position)
        {

        }

        public Text2D(SceneGraph graph, string text, System.Drawing.Font localFont, TextPosition position, int shiftX, int shiftY)
            : base(graph, text, localFont, position, shiftX, shiftY)
        {

        }

        public Text2D(SceneGraph graph, string text, System.Drawing.Font localFont, Rectangle rect)
            : base(graph, text, localFont, rect)
        {

        }

        public Text2D(SceneGraph graph, string text, System.Drawing.Font localFont, Rectangle rect, int shiftX, int shiftY)
            : base(graph, text, localFont, rect, shiftX, shiftY)
        {

        }

        protected override void PerformDraw()
        {
            if (!Visible)
                return;

            // The base call must come first because, for text placed by position, it recomputes
            // TextRectangle and TextFormat from the viewport; drawing before it would use last
            // frame's layout.
            base.PerformDraw();

            // NoClip lets glyphs run past TextRectangle, WordBreak wraps lines at its width, and
            // the OR adds the alignment held in TextFormat, such as Bottom | Right.
            DrawTextFormat format = DrawTextFormat.NoClip | DrawTextFormat.ExpandTabs | DrawTextFormat.WordBreak;
            format |= TextFormat;
            Font.DrawString(null, Text, TextRectangle, format, (Color4)ForeColor);
        }

        /// <summary>
        /// Left empty because Text is read afresh on every draw, so a new string needs no extra
        /// work here.
        /// </summary>
        protected override void OnTextChanged()
        {
        }
    }
}
