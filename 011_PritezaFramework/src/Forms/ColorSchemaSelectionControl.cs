/*
 * A row editor for one named colour that keeps a colour box and an "R;G;B" text box in step.
 * Picking in the box updates Color and the text and raises ColorChanged. Typed text is applied
 * only when the text box loses focus, and invalid text is replaced by the box's current value
 * instead of changing the colour.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework.Skin.Controls;

namespace Priteza.Framework.Forms
{
    public class ColorSchemaSelectionControl : UserControl
    {
        private const string SEPARATOR = ";";

        private AdvancedLabel m_colorIdLabel;
        private ColorBox m_colorBox;
        private TextBox m_textBoxRGB;

        public ColorSchemaSelectionControl(string colorId, Color color)
        {
            InitializeComponent();
            m_colorBox.Color = color;
            m_textBoxRGB.Text = color.R + SEPARATOR + color.G + SEPARATOR + color.B;
            ColorId = colorId;
            Color = color;
            // The label shows the ID from its first dot onward, dot included, so "Walls.Tile"
            // shows ".Tile"; an ID without a dot leaves the default "Color" text.
            int nFirstDotIndex = colorId.IndexOf('.');
            if (nFirstDotIndex != -1)
                m_colorIdLabel.Text = colorId.Substring(nFirstDotIndex);
        }

        public event EventHandler ColorChanged;

        public string ColorId { get; }

        public Color Color { get; private set; }

        private void InitializeComponent()
        {
            m_textBoxRGB = new TextBox();
            m_colorIdLabel = new AdvancedLabel();
            m_colorBox = new ColorBox();
            SuspendLayout();
            // 
            // m_textBoxRGB
            // 
            m_textBoxRGB.Dock = DockStyle.Right;
            m_textBoxRGB.Location = new Point(200, 0);
            m_textBoxRGB.MinimumSize = new Size(100, 20);
            m_textBoxRGB.Name = "m_textBoxRGB";
            m_textBoxRGB.Size = new Size(100, 20);
            m_textBoxRGB.TabIndex = 0;
            m_textBoxRGB.LostFocus += m_textBoxRGB_LostFocus;
            // 
            // m_colorIdLabel
            // 
            m_colorIdLabel.AutoSize = true;
            m_colorIdLabel.Dock = DockStyle.Right;
            m_colorIdLabel.Location = new Point(68, 0);
            m_colorIdLabel.Name = "m_colorIdLabel";
            m_colorIdLabel.Size = new Size(31, 13);
            m_colorIdLabel.TabIndex = 1;
            m_colorIdLabel.Text = "Color";
            m_colorIdLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // m_colorBox
            // 
            m_colorBox.Color = Color.Empty;
            m_colorBox.Dock = DockStyle.Right;
            m_colorBox.Location = new Point(99, 0);
            m_colorBox.MinimumSize = new Size(20, 20);
            m_colorBox.Name = "m_colorBox";
            m_colorBox.Size = new Size(101, 21);
            m_colorBox.TabIndex = 2;
            m_colorBox.ColorChanged += m_colorBox_ColorChanged;
            // 
            // ColorSchemaSelectionControl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(m_colorIdLabel);
            Controls.Add(m_colorBox);
            Controls.Add(m_textBoxRGB);
            MinimumSize = new Size(300, 21);
            Name = "ColorSchemaSelectionControl";
            Size = new Size(300, 21);
            ResumeLayout(false);
            PerformLayout();
        }

        private void m_colorBox_ColorChanged(object sender, System.EventArgs e)
        {
            // Returning early when the value is unchanged avoids a repeated event. Apart from the
            // constructor, this handler is the only place Color is set.
            if (Color == m_colorBox.Color)
                return;
            Color = m_colorBox.Color;
            m_textBoxRGB.Text = m_colorBox.Color.R + SEPARATOR + m_colorBox.Color.G + SEPARATOR + m_colorBox.Color.B;
            if (ColorChanged != null)
                ColorChanged(this, e);
        }

        private void m_textBoxRGB_LostFocus(object sender, System.EventArgs e)
        {
            m_textBoxRGB.Text = m_textBoxRGB.Text.Trim();
            // Valid text is applied through the colour box rather than through Color, so Color and
            // ColorChanged follow the box's own change notification.
            if (IsValidRGB(m_textBoxRGB.Text))
                m_colorBox.Color = ParseColor(m_textBoxRGB.Text);
            else
                //Obnova
                m_textBoxRGB.Text = m_colorBox.Color.R + SEPARATOR + m_colorBox.Color.G + SEPARATOR + m_colorBox.Color.B;
        }

        /// <summary>
        /// Expects exactly three ';'-separated integers from 0 to 255. Int32.TryParse tolerates
        /// surrounding spaces, so " 255; 128 ;0" gives (255,128,0), while "256;0;0" or "1;2" give
        /// Color.Empty.
        /// </summary>
        private static Color ParseColor(string rgb)
        {
            string[] colors = rgb.Split(SEPARATOR.ToCharArray());
            if (colors.Length != 3)
                return Color.Empty;
            int r;
            if (!Int32.TryParse(colors[0], out r))
                return Color.Empty;
            if (r < 0 || r > 255)
                return Color.Empty;
            int g;
            if (!Int32.TryParse(colors[1], out g))
                return Color.Empty;
            if (g < 0 || g > 255)
                return Color.Empty;
            int b;
            if (!Int32.TryParse(colors[2], out b))
                return Color.Empty;
            if (b < 0 || b > 255)
                return Color.Empty;
            return Color.FromArgb(r, g, b);
        }

        /// <summary>
        /// Applies the same checks as ParseColor, so text that passes here never reaches
        /// ParseColor's Color.Empty branches.
        /// </summary>
        private bool IsValidRGB(string rgb)
        {
            string[] colors = rgb.Split(SEPARATOR.ToCharArray());
            if (colors.Length != 3)
                return false;
            int r;
            if (!Int32.TryParse(colors[0], out r))
                return false;
            if (r < 0 || r > 255)
                return false;
            int g;
            if (!Int32.TryParse(colors[1], out g))
                return false;
            if (g < 0 || g > 255)
                return false;
            int b;
            if (!Int32.TryParse(colors[2], out b))
                return false;
            if (b < 0 || b > 255)
                return false;
            return true;
        }
    }
}
