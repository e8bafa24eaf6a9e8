using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using static Priteza.Framework.Get;
using Priteza.Framework.Skin;
using Priteza.Framework.Util;

namespace Priteza.MiroTo.OnlineServices.Updates
{
    /// <summary>
    /// UpdateInfoButton
    /// </summary>
    public class UpdateInfoButton : UserControl
    {
        #region Fields

        private static readonly int m_IconStartPos = DpiCompensateHelper.CompensateDpi(10);

        /// <summary>
        /// Text
        /// </summary>
        public string Text { get; set; } = string.Empty;

        /// <summary>
        /// m_TextStartPos
        /// </summary>
        private int m_TextStartPos = DpiCompensateHelper.CompensateDpi(3);

        /// <summary>
        /// m_TextBrush
        /// </summary>
        private SolidBrush m_TextBrush;

        /// <summary>
        /// m_Icon
        /// </summary>
        private Icon m_Icon;

        /// <summary>
        /// m_BackgroundBrush;
        /// </summary>
        private SolidBrush m_BackgroundBrush = new SolidBrush(ColorSchema.PanelBackgroundColor);

        /// <summary>
        /// components
        /// </summary>
        private IContainer components;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateInfoButton" /> class.
        /// </summary>
        public UpdateInfoButton()
        {
            InitializeComponent();
            InitializeColors();
            Priteza.Framework.Get.SkinManager.SkinThemeChanged += SkinManager_SkinThemeChanged;
            // The font must be set before the first paint; DrawString in WndProc reads
            // TextFont.Height without a null check.
            TextFont = Priteza.Framework.Get.SkinManager.DefaultFont;
        }

        /// <summary>
        /// Handles the SkinThemeChanged event of the SkinManager control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void SkinManager_SkinThemeChanged(object sender, System.EventArgs e)
        {
            InitializeColors();
        }

        /// <summary>
        /// Initializes the colors.
        /// </summary>
        private void InitializeColors()
        {
            // A new brush is made per theme change so the text picks up the current fore colour.
            m_TextBrush = new SolidBrush(ColorSchema.ForeColor);

            BackColor = ColorSchema.PanelBackgroundColor;
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.BackColorChanged" /> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs" /> that contains the event data.</param>
        protected override void OnBackColorChanged(System.EventArgs e)
        {
            base.OnBackColorChanged(e);
            // The background brush is rebuilt whenever BackColor changes, since the paint code
            // fills with this brush, not with BackColor.
            m_BackgroundBrush = new SolidBrush(this.BackColor);
            Invalidate();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Icon
        /// </summary>
        public Icon Icon
        {
            get
            {
                return m_Icon;
            }
            set
            {
                m_Icon = value;
                // The text start follows the icon: 10 px margin + icon width + 1 px, all
                // DPI-scaled; e.g. a 16 px icon at 100% gives 27.
                m_TextStartPos = m_IconStartPos + (Icon?.Width ?? 0) + DpiCompensateHelper.CompensateDpi(1);
            }
        }

        /// <summary>
        /// Gets or sets the text font.
        /// </summary>
        /// <value>The text font.</value>
        public Font TextFont { get; set; }
        #endregion

        #region Overrides

        /// <inheritdoc />
        protected override void WndProc(ref Message msg)
        {
            base.WndProc(ref msg);

            // Drawing is done after the base handles the paint message, so this output covers
            // whatever the base painted.
            if (msg.Msg == 0x000F)
            {
                using (var graphics = CreateGraphics())
                {
                    // The whole client area is filled first, so stale text from a longer previous
                    // count never shows through.
                    graphics.FillRectangle(m_BackgroundBrush, ClientRectangle);
                    if (Icon != null)
                    {
                        int bottomSpaceY = DpiCompensateHelper.CompensateDpi(8);
                        // The icon sits a fixed 8 px (DPI-scaled) above the bottom edge;
                        // Location.Y is subtracted so a control docked below a strip still lines
                        // up with the window bottom.
                        int startIconY = Height - Icon.Height - bottomSpaceY - Location.Y;
                        graphics.DrawIcon(Icon, m_IconStartPos, startIconY);
                    }

                    // Text is centred vertically in the height left after Location.Y; with no icon
                    // it starts at the default 3 px offset.
                    graphics.DrawString(Text, TextFont, m_TextBrush, m_TextStartPos, (Height - TextFont.Height - Location.Y) / 2);
                }
            }

        }
        /// <summary>
        /// CalculateWidth
        /// </summary>
        /// <returns></returns>
        public int CalculateWidth()
        {
            int addSpace;
            // With no text the width only fits the icon plus 20 px of padding, so an empty counter
            // still leaves room to click.
            if (string.IsNullOrEmpty(Text))
            {
                int iconWidth = Icon?.Width ?? 0;
                int texSpaceWidth = DpiCompensateHelper.CompensateDpi(20);
                iconWidth += texSpaceWidth;
                return iconWidth;
            }
            addSpace = DpiCompensateHelper.CompensateDpi(5);
            // Width is the text start, the measured text and a 5 px right margin; e.g. 27 + 14 + 5
            // = 46 at 100%.
            return m_TextStartPos + TextRenderer.MeasureText(Text, this.TextFont).Width + addSpace;
        }
        /// <inheritdoc />
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Initializes the component.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            this.Size = new Size(56, 34);
            this.AutoScaleMode = AutoScaleMode.Font;
        }
        #endregion
    }
}
