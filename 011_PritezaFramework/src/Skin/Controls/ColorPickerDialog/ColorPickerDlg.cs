using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;
using ColorPickerHelpers;

namespace Priteza.Framework.Skin.Controls.ColorPickerDialog
{
    /// <summary>
    /// Color dialog of the skin controls: a hue/saturation field, a lightness slider, a hex entry,
    /// the eyedropper and a row of 16 custom colors (stored like ColorDialog.CustomColors, as
    /// 0x00BBGGRR values). Every change of the color raises SelectedColorChanged at once, so callers
    /// can preview it; OK keeps it.
    /// </summary>
    public class ColorPickerDlg : Form
    {
        private const int CustomColorCount = 16;

        private readonly HueSaturationField m_field = new HueSaturationField();
        private readonly LightnessSlider m_lightness = new LightnessSlider();
        private readonly Panel m_preview = new Panel();
        private readonly TextBox m_textBoxHex = new TextBox();
        private readonly ColorPickerHelpers.ColorPicker m_eyedrop = new ColorPickerHelpers.ColorPicker();
        private readonly Panel[] m_customPanels = new Panel[CustomColorCount];
        private readonly Button m_buttonAddCustom = new Button();
        private readonly Button m_buttonOk = new Button();
        private readonly Button m_buttonCancel = new Button();

        private HSLColor m_color = new HSLColor(Color.White);
        private int[] m_customColors = new int[CustomColorCount];
        private int m_nextCustom;
        private bool m_updating;

        public event EventHandler<Color> SelectedColorChanged;

        public ColorPickerDlg()
        {
            Text = "Color";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(332, 300);
            for (int i = 0; i < CustomColorCount; i++)
            {
                m_customColors[i] = 0xFFFFFF;
            }

            m_field.Bounds = new Rectangle(10, 10, 240, 160);
            // At lightness 0 or 1 hue and saturation do not show, so a pick there takes lightness 0.5.
            m_field.ValueChanged += (s, e) => SetColor(new HSLColor(m_field.Hue, m_field.Saturation, m_color.Lightness <= 0.01 || m_color.Lightness >= 0.99 ? 0.5 : m_color.Lightness));
            m_lightness.Bounds = new Rectangle(6, 176, 248, 26);
            m_lightness.SelectedColorChanged += (s, e) => SetColor(m_lightness.SelectedHSLColor);
            m_preview.Bounds = new Rectangle(262, 10, 60, 60);
            m_preview.BorderStyle = BorderStyle.FixedSingle;
            m_textBoxHex.Bounds = new Rectangle(262, 78, 60, 20);
            m_textBoxHex.Leave += OnHexEntered;
            m_textBoxHex.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) { OnHexEntered(s, e); e.SuppressKeyPress = true; } };
            m_eyedrop.Bounds = new Rectangle(262, 106, 60, 60);
            m_eyedrop.Zoom = 4;
            m_eyedrop.MouseUp += (s, e) => { if (!m_eyedrop.SelectedColor.IsEmpty) SetColor(new HSLColor(m_eyedrop.SelectedColor)); };
            Controls.AddRange(new Control[] { m_field, m_lightness, m_preview, m_textBoxHex, m_eyedrop });

            for (int i = 0; i < CustomColorCount; i++)
            {
                Panel panel = new Panel();
                panel.Bounds = new Rectangle(10 + ((i % 8) * 30), 210 + ((i / 8) * 24), 24, 18);
                panel.BorderStyle = BorderStyle.FixedSingle;
                panel.Cursor = Cursors.Hand;
                panel.Click += (s, e) => SetColor(new HSLColor(((Panel)s).BackColor));
                m_customPanels[i] = panel;
                Controls.Add(panel);
            }
            m_buttonAddCustom.Bounds = new Rectangle(262, 210, 60, 42);
            m_buttonAddCustom.Text = "+";
            m_buttonAddCustom.Click += OnAddCustomColor;
            m_buttonOk.Bounds = new Rectangle(166, 266, 75, 24);
            m_buttonOk.Text = "OK";
            m_buttonOk.DialogResult = DialogResult.OK;
            m_buttonCancel.Bounds = new Rectangle(247, 266, 75, 24);
            m_buttonCancel.Text = "Cancel";
            m_buttonCancel.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { m_buttonAddCustom, m_buttonOk, m_buttonCancel });
            AcceptButton = m_buttonOk;
            CancelButton = m_buttonCancel;

            UpdateControls();
            UpdateCustomPanels();
        }

        public Color SelectedColor
        {
            get { return m_color.Color; }
            set { SetColor(new HSLColor(value)); }
        }

        /// <summary>16 colors as 0x00BBGGRR, the format of ColorDialog.CustomColors.</summary>
        public int[] CustomColors
        {
            get { return (int[])m_customColors.Clone(); }
            set
            {
                m_customColors = new int[CustomColorCount];
                for (int i = 0; i < CustomColorCount; i++)
                {
                    m_customColors[i] = value != null && i < value.Length ? value[i] : 0xFFFFFF;
                }
                UpdateCustomPanels();
            }
        }

        private void SetColor(HSLColor color)
        {
            if (m_updating)
            {
                return;
            }
            bool changed = color.Color != m_color.Color;
            m_color = color;
            UpdateControls();
            if (changed && SelectedColorChanged != null)
            {
                SelectedColorChanged(this, m_color.Color);
            }
        }

        private void UpdateControls()
        {
            m_updating = true;
            try
            {
                Color color = m_color.Color;
                m_field.SetValue(m_color.Hue, m_color.Saturation);
                m_lightness.SelectedHSLColor = m_color;
                m_preview.BackColor = color;
                m_textBoxHex.Text = string.Format("{0:X2}{1:X2}{2:X2}", color.R, color.G, color.B);
            }
            finally
            {
                m_updating = false;
            }
        }

        private void UpdateCustomPanels()
        {
            for (int i = 0; i < CustomColorCount; i++)
            {
                m_customPanels[i].BackColor = ColorTranslator.FromWin32(m_customColors[i]);
            }
        }

        private void OnHexEntered(object sender, EventArgs e)
        {
            string text = m_textBoxHex.Text.Trim().TrimStart('#');
            int rgb;
            if (text.Length == 6 && int.TryParse(text, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out rgb))
            {
                SetColor(new HSLColor(Color.FromArgb(255, Color.FromArgb(rgb))));
            }
            else
            {
                UpdateControls();
            }
        }

        private void OnAddCustomColor(object sender, EventArgs e)
        {
            m_customColors[m_nextCustom] = ColorTranslator.ToWin32(m_color.Color);
            m_nextCustom = (m_nextCustom + 1) % CustomColorCount;
            UpdateCustomPanels();
        }

        /// <summary>
        /// Hue runs left to right, saturation from full at the top to grey at the bottom, shown at
        /// lightness 0.5.
        /// </summary>
        private class HueSaturationField : Control
        {
            private Bitmap m_image;
            private double m_hue;
            private double m_saturation;

            public event EventHandler ValueChanged;

            public HueSaturationField()
            {
                SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            }

            public double Hue
            {
                get { return m_hue; }
            }

            public double Saturation
            {
                get { return m_saturation; }
            }

            public void SetValue(double hue, double saturation)
            {
                m_hue = hue;
                m_saturation = saturation;
                Invalidate();
            }

            protected override void OnMouseDown(MouseEventArgs e)
            {
                base.OnMouseDown(e);
                Pick(e);
            }

            protected override void OnMouseMove(MouseEventArgs e)
            {
                base.OnMouseMove(e);
                Pick(e);
            }

            private void Pick(MouseEventArgs e)
            {
                if (e.Button != MouseButtons.Left || Width < 2 || Height < 2)
                {
                    return;
                }
                m_hue = Math.Max(0, Math.Min(359.999, 360.0 * e.X / (Width - 1)));
                m_saturation = Math.Max(0, Math.Min(1, 1 - ((double)e.Y / (Height - 1))));
                Invalidate();
                if (ValueChanged != null)
                {
                    ValueChanged(this, EventArgs.Empty);
                }
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);
                if (m_image == null || m_image.Size != ClientSize)
                {
                    if (m_image != null)
                    {
                        m_image.Dispose();
                    }
                    m_image = new Bitmap(Math.Max(1, ClientSize.Width), Math.Max(1, ClientSize.Height));
                    for (int x = 0; x < m_image.Width; x++)
                    {
                        for (int y = 0; y < m_image.Height; y++)
                        {
                            double hue = 360.0 * x / Math.Max(1, m_image.Width - 1);
                            double saturation = 1 - ((double)y / Math.Max(1, m_image.Height - 1));
                            m_image.SetPixel(x, y, new HSLColor(hue, saturation, 0.5).Color);
                        }
                    }
                }
                e.Graphics.DrawImage(m_image, 0, 0);
                int cx = (int)Math.Round(m_hue / 360.0 * (Width - 1));
                int cy = (int)Math.Round((1 - m_saturation) * (Height - 1));
                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                e.Graphics.DrawEllipse(Pens.Black, cx - 5, cy - 5, 10, 10);
                e.Graphics.DrawEllipse(Pens.White, cx - 4, cy - 4, 8, 8);
            }

            protected override void Dispose(bool disposing)
            {
                if (disposing && m_image != null)
                {
                    m_image.Dispose();
                    m_image = null;
                }
                base.Dispose(disposing);
            }
        }
    }
}
