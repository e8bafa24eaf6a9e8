/*
 * A compact colour editor shown as up to three cells of one table row: a preview swatch, a
 * GradientPanel and an "R, G, B" text box. SelectedColor is the shared state. Its setter pushes
 * the colour to all three views through UpdateDisplay and raises SelectedColorChanged only when
 * the value really changes. Input arrives from the gradient panel, from a ColorPickerDlg opened by
 * clicking the swatch, or from typed text applied on Enter. DisplayMode flags choose which cells
 * UpdateLayout places into the table, and the layout is rebuilt on each resize.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using Priteza.Framework.UI;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Skin.Controls.ColorPickerDialog;

namespace Priteza.Framework.Skin.Controls
{
    [DefaultProperty("SelectedColor")]
    [DefaultEvent("SelectedColorChanged")]
    public class ColorPicker : UserControl
    {
        [Flags]
        public enum DisplayModes
        {
            Color = 0x01,
            Gradient = 0x02,
            RgbText = 0x04,
            /// <summary>
            /// Combined values: ColorGradient is Color with Gradient, and All sets all three flags.
            /// </summary>
            ColorGradient = 0x03,
            All = 0x07,
        }

        /// <summary>
        /// Key for the SelectedColorChanged handler list, stored in the control's Events collection
        /// instead of in a delegate field.
        /// </summary>
        private static object s_selectedColorChanged = new object();
        private ColorPicker.DisplayModes m_displayMode;
        private Color m_selectedColor;

        private IContainer components;
        private TextBox m_textBoxManual;
        private GradientPanel m_gradientPanel;
        private Panel m_panelPreview;
        private TableLayoutPanel m_tableLayoutPanel;

        public event EventHandler SelectedColorChanged
        {
            add { Events.AddHandler(s_selectedColorChanged, value); }
            remove { Events.RemoveHandler(s_selectedColorChanged, value); }
        }

        public ColorPicker.DisplayModes DisplayMode
        {
            get
            {
                return m_displayMode;
            }
            set
            {
                m_displayMode = value;
                UpdateLayout();
            }
        }
        
        public Color SelectedColor
        {
            get
            {
                return m_selectedColor;
            }
            set
            {
                // Display is refreshed in both branches, but the event fires only on a real
                // change. A repeat set with the same value, such as a gradient panel echoing the
                // colour back, raises nothing.
                if (!m_selectedColor.Equals(value))
                {
                    m_selectedColor = value;

                    UpdateDisplay();
                    OnSelectedColorChanged();
                }
                else
                {
                    UpdateDisplay();
                }
            }
        }

        public ColorPicker()
        {
            this.InitializeComponent();
            // Runs UpdateLayout, which replaces the column styles and cell order set in
            // InitializeComponent.
            DisplayMode = DisplayModes.All;
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            // The preview column width is taken from Height when the gradient is shown, so the
            // layout is rebuilt on every resize.
            UpdateLayout();
        }

        protected void OnSelectedColorChanged()
        {
            EventHandler eh = (EventHandler)Events[s_selectedColorChanged];
            if (eh != null)
                eh(this, EventArgs.Empty);
        }

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        static extern uint MapVirtualKey(uint uCode, uint uMapType);

        private void m_gradientPanel_SelectedColorChanged(object sender, EventArgs e)
        {
            SelectedColor = m_gradientPanel.SelectedColor;
        }

        private void UpdateDisplay()
        {
            UpdateTextBox();
            m_panelPreview.BackColor = m_selectedColor;
            m_gradientPanel.SelectedColor = m_selectedColor;
        }

        private void UpdateTextBox()
        {
            // Writes the colour as invariant-culture "R, G, B", e.g. "255, 128, 0", which
            // SetColorFromManualEntry parses back.
            m_textBoxManual.Text = SelectedColor.R.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", " + SelectedColor.G.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", " + SelectedColor.B.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        private void SetColorFromManualEntry()
        {
            try
            {
                // The pattern is unanchored and takes three comma-separated tokens; with "1, 2, 3,
                // 4" only the first three are read.
                Regex split = new Regex(@"\s*(?<r>[^\s,]+)\s*,\s*(?<g>[^\s,]+)\s*,\s*(?<b>[^\s,]+)\s*");

                if (!split.IsMatch(m_textBoxManual.Text))
                {
                    PritezaMessageBox.Show(FrameworkStrings.INVALID_COLOR_FORMAT);
                    return;
                }

                // Each component goes through ParseInt, so "300, -5, abc" becomes 255, 0, 0 and
                // never fails on range.
                var r = ParseInt(split.Match(m_textBoxManual.Text).Groups["r"].Value);
                var g = ParseInt(split.Match(m_textBoxManual.Text).Groups["g"].Value);
                var b = ParseInt(split.Match(m_textBoxManual.Text).Groups["b"].Value);
                SelectedColor = Color.FromArgb(r, g, b);
            }
            catch (ArgumentException)
            {
                PritezaMessageBox.Show(FrameworkStrings.INVALID_COLOR_FORMAT);
            }
        }

        /// <summary>
        /// Clamps a parsed integer into 0 to 255; text that does not parse as an int gives 0.
        /// </summary>
        private int ParseInt(string value)
        {
            int parsed;
            if (int.TryParse(value, out parsed))
            {
                if (parsed > 255)
                    return 255;
                if (parsed < 0)
                    return 0;

                return parsed;
            }
            return 0;
        }

        private void m_panelPreview_Click(object sender, EventArgs e)
        {
            using (var dlg = new ColorPickerDlg())
            {
                dlg.SelectedColor = SelectedColor;

                // Only OK applies the chosen colour; cancelling leaves SelectedColor unchanged.
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    SelectedColor = dlg.SelectedColor;
                }

            }
        }

        private void m_textBoxManual_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only ASCII letters are blocked; digits, commas, spaces, minus signs and other
            // characters still reach the text box.
            if (("QWERTYUIOPASDFGHJKLZXCVBNMqwertyuiopasdfghjklzxcvbnm").IndexOf(e.KeyChar) != -1)
                e.Handled = true;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Enter anywhere inside the control applies the typed text and is consumed, so it does
            // not reach a form's default button.
            if (keyData == Keys.Return)
            {
                SetColorFromManualEntry();
                return true;
            }

            if (!m_textBoxManual.Focused)
            {
                // Map type 2 turns the virtual key into its unshifted character, so a digit key
                // typed elsewhere in the control is recognised.
                char ch = Convert.ToChar(MapVirtualKey((uint)keyData, 0x02) & 0xFFFF);
                if ("0123456789".IndexOf(ch) != -1)
                {
                    m_textBoxManual.Focus();
                    // Focus moves to the text box, its text is replaced by the one digit (pressing
                    // 5 gives "5"), and the caret goes after it.
                    m_textBoxManual.Text = new string(ch, 1);
                    m_textBoxManual.SelectionStart = 1;

                    return true;
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void UpdateLayout()
        {
            // Update column styles to display the correct layout if one or more controls is not visible
            m_tableLayoutPanel.ColumnStyles.Clear();
            // Cells are cleared and added back in preview, gradient, text order, so their columns
            // line up with the styles added in the same order.
            m_tableLayoutPanel.Controls.Clear();
            bool showPreviewPanel = (DisplayMode & DisplayModes.Color) != 0;
            bool showGradientPanel = (DisplayMode & DisplayModes.Gradient) != 0;
            bool showTextBox = (DisplayMode & DisplayModes.RgbText) != 0;

            // Preview panel
            if (showPreviewPanel)
            {
                ColumnStyle colStyle;
                if (showGradientPanel)
                    colStyle = new ColumnStyle(System.Windows.Forms.SizeType.Absolute, Height);
                else
                    colStyle = new ColumnStyle(System.Windows.Forms.SizeType.AutoSize);
                m_tableLayoutPanel.ColumnStyles.Add(colStyle);
                m_tableLayoutPanel.Controls.Add(m_panelPreview);
            }

            // Gradient panel
            if (showGradientPanel)
            {
                ColumnStyle colStyle = new ColumnStyle(System.Windows.Forms.SizeType.Percent, 100);
                m_tableLayoutPanel.ColumnStyles.Add(colStyle);
                m_tableLayoutPanel.Controls.Add(m_gradientPanel);
            }

            // Text box
            if (showTextBox)
            {
                // The text box column always has a fixed width of 75 pixels.
                ColumnStyle colStyle = new ColumnStyle(System.Windows.Forms.SizeType.Absolute, 75);
                m_tableLayoutPanel.ColumnStyles.Add(colStyle);
                m_tableLayoutPanel.Controls.Add(m_textBoxManual);
            }
        }

        #region Windows Form Designer Generated Code
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            m_textBoxManual = new System.Windows.Forms.TextBox();
            m_panelPreview = new System.Windows.Forms.Panel();
            m_tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            m_gradientPanel = new Priteza.Framework.Skin.Controls.GradientPanel();
            m_tableLayoutPanel.SuspendLayout();

            SuspendLayout();
            //
            // m_textBoxManual
            //
            m_textBoxManual.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            m_textBoxManual.BorderStyle = BorderStyle.FixedSingle;
            m_textBoxManual.Location = new System.Drawing.Point(128, 5);
            m_textBoxManual.Margin = new Padding(1);
            m_textBoxManual.Name = "m_textBoxManual";
            m_textBoxManual.Size = new System.Drawing.Size(74, 20);
            m_textBoxManual.TabIndex = 0;
            m_textBoxManual.TextAlign = HorizontalAlignment.Center;
            m_textBoxManual.KeyPress += m_textBoxManual_KeyPress;
            //
            // m_panelPreview
            //
            m_panelPreview.Dock = DockStyle.Fill;
            m_panelPreview.Location = new System.Drawing.Point(0, 0);
            m_panelPreview.Margin = new Padding(0, 0, 3, 0);
            m_panelPreview.Name = "m_panelPreview";
            m_panelPreview.Size = new System.Drawing.Size(33, 30);
            m_panelPreview.TabIndex = 3;
            m_panelPreview.Click += m_panelPreview_Click;
            //
            // m_tableLayoutPanel
            //
            m_tableLayoutPanel.ColumnCount = 3;
            m_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 28.46154F));
            m_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 71.53846F));
            m_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Absolute, 75F));
            m_tableLayoutPanel.Controls.Add(m_textBoxManual, 2, 0);
            m_tableLayoutPanel.Controls.Add(m_panelPreview, 0, 0);
            m_tableLayoutPanel.Controls.Add(m_gradientPanel, 1, 0);
            m_tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            m_tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            m_tableLayoutPanel.Name = "m_tableLayoutPanel";
            m_tableLayoutPanel.RowCount = 1;
            m_tableLayoutPanel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            m_tableLayoutPanel.Size = new System.Drawing.Size(203, 30);
            m_tableLayoutPanel.TabIndex = 4;
            //
            // m_gradientPanel
            //
            m_gradientPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            m_gradientPanel.Location = new System.Drawing.Point(36, 0);
            m_gradientPanel.Margin = new Padding(0);
            m_gradientPanel.Name = "m_gradientPanel";
            m_gradientPanel.SelectedColor = System.Drawing.Color.Empty;
            m_gradientPanel.Size = new System.Drawing.Size(91, 30);
            m_gradientPanel.TabIndex = 2;
            m_gradientPanel.SelectedColorChanged += m_gradientPanel_SelectedColorChanged;
            //
            // ColorPicker
            //
            BackColor = System.Drawing.Color.Transparent;
            Controls.Add(m_tableLayoutPanel);
            Name = "ColorPicker";
            Size = new System.Drawing.Size(203, 30);
            m_tableLayoutPanel.ResumeLayout(false);
            m_tableLayoutPanel.PerformLayout();
            ResumeLayout(false);
        }
        #endregion Windows Form Designer Generated Code
    }
}
