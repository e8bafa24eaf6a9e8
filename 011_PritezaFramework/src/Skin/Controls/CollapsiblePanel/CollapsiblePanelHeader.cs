/*
 * Header strip for the collapsible panel. It is an AdvancedPanel that skips background painting
 * and, after the base paint, draws a single outline-colored line along its bottom edge.
 */
using System.ComponentModel;
using System.Drawing;

namespace Priteza.Framework.Skin.Controls.CollapsiblePanel
{
    public sealed class CollapsiblePanelHeader : AdvancedPanel
    {
        private Color m_outlineColor = Color.LightGray;

        protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e)
        {
        }

        [Category("Appearance")]
        [Description("Gets or sets the color of outline.")]
        public Color OutlineColor
        {
            get { return m_outlineColor; }
            set { m_outlineColor = value; }
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint(e);
            Pen pen = new Pen(OutlineColor);
            // Height - 1 keeps the line on the last visible pixel row.
            e.Graphics.DrawLine(pen, 0, Height - 1, Width, Height - 1);
        }
    }
}
