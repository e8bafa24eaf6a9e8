/*
 * A text box sits beside two buttons that are docked to the right, and the control re-raises their
 * clicks as ButtonPrevClick and ButtonNextClick with itself as sender. Edits in the text box are
 * forwarded through the control's own TextChanged event. Assigning Text also sets Enabled from
 * whether the string is empty, and Enabled switches the buttons and the background colours
 * together. On the first OnLoad, CreateUI sizes the text box, loads the arrow icons and subscribes
 * to skin changes; Dispose removes that subscription only if CreateUI ran. The background is
 * painted from OnPaint, and after it the Paint handler draws a border around the text area.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Priteza.Framework.Util;

namespace Priteza.Framework.Skin.Controls
{
    public class TextPrevNextControl : UserControl
    {
        #region Const Def
        /// <summary>
        /// Unscaled border width in pixels; DrawTextBoxBorder also subtracts it from the scaled
        /// width to get the rectangle's offset.
        /// </summary>
        private const int                   m_depthDelta = 1;
        #endregion

        #region Class Data
        /// <summary>
        /// Set by OnPaintBackground and cleared by OnPaint, so the background is painted at most
        /// once for each background request.
        /// </summary>
        private bool                        m_paint;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Only the two buttons and the colours follow this flag; the text box and the base
        /// control's enabled state are left as they are.
        /// </summary>
        private bool                        m_enabled = true;
        /// <summary>
        /// Stays true until CreateUI has run; it keeps CreateUI to one run and tells Dispose
        /// whether the skin handler was attached.
        /// </summary>
        private bool                        m_newOne = true;
        #endregion

        #region Constructor
        public TextPrevNextControl()
        {
            InitializeComponent();
            m_textBoxName.TextChanged += new EventHandler(m_textBoxName_TextChanged);
        }
        #endregion

        #region Public Properties
        public string Text
        {
            get { return m_textBoxName.Text; }
            set
            {
                // A null or empty value disables both buttons and applies the inactive colours
                // before the text is stored.
                Enabled = !String.IsNullOrEmpty(value);
                m_textBoxName.Text = value;
            }
        }
        public Font Font
        {
            get { return m_textBoxName.Font; }
            set { m_textBoxName.Font = value; }
        }
        public bool Enabled
        {
            get { return m_enabled; }
            set 
            { 
                m_enabled = value;
                m_buttonPrev.Enabled = m_enabled;
                m_buttonNext.Enabled = m_enabled;
                SetDisabledColor(!m_enabled);
            }
        }

        /// <summary>
        /// Gives the control and its text box the same colour so that no seam shows between them.
        /// </summary>
        private void SetDisabledColor(bool disable)
        {
            if (disable)
            {
                BackColor = ColorSchema.InActiveNumericBackcolor;
                m_textBoxName.BackColor = ColorSchema.InActiveNumericBackcolor;
            }
            else
            {
                BackColor = ColorSchema.ControlBackColor;
                m_textBoxName.BackColor = ColorSchema.ControlBackColor;
            }
        }
        public HorizontalAlignment TextAlign
        {
            get { return m_textBoxName.TextAlign; }
            set { m_textBoxName.TextAlign = value; }
        }
        public string ButtonPrevDescription
        {
            get { return m_buttonPrev.Description; }
            set { m_buttonPrev.Description = value; }
        }
        public string ButtonNextDescription
        {
            get { return m_buttonNext.Description; }
            set { m_buttonNext.Description = value; }
        }
        /// <summary>
        /// InitializeComponent starts the text box as read-only.
        /// </summary>
        public bool Readonly
        {
            get { return m_textBoxName.ReadOnly; }
            set { m_textBoxName.ReadOnly = value; }
        }
        #endregion

        #region Protected Properties
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams ccp = base.CreateParams;
                // Without clearing this bit, Windows draws its own sunken frame outside the border
                // that DrawTextBoxBorder paints.
                ccp.ExStyle = ccp.ExStyle & ~0x0200; // remove WS_EX_CLIENTEDGE
                return ccp;
            }
        }
        #endregion

        #region Protected Functions
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            // Limits layout and the skin subscription to the first load, so the theme handler is
            // never added twice.
            if (m_newOne)
            {
                CreateUI();
                m_newOne = false;
            }
        }
        private void CreateUI()
        {
            // Sets the width of the spacer between the text box and the Prev button.
            m_textBoxButtonsSpacePanel.Width = 2;
            m_textBoxName.Location =
                DpiCompensateHelper.CompensateDpi(new Point(3, 4));
            // With the designer sizes and no scaling (assuming CompensateDpi(6) gives 6): 192 - 35
            // - 35 - 6 - 2 = 114; the text box's anchors then keep it in step with later resizes.
            m_textBoxName.Width =
                Width - m_buttonPrev.Width - 
                m_buttonNext.Width - DpiCompensateHelper.CompensateDpi(6) -
                m_textBoxButtonsSpacePanel.Width;
            // Loads the icons now; the subscription below reloads them whenever the skin theme
            // changes.
            UpdateImages();
            // The handler is removed in Dispose, so the skin manager keeps a reference to this
            // control only until then.
            Get.SkinManager.SkinThemeChanged += UpdateImagesOnSkinChanged;
        }

        void UpdateImagesOnSkinChanged(object sender, System.EventArgs e)
        {
            UpdateImages();
        }

        private void UpdateImages()
        {
            m_buttonPrev.Icon = Get.SkinManager.GetIconById("Main\\arrow_le.ico", 16);
            m_buttonNext.Icon = Get.SkinManager.GetIconById("Main\\arrow_ri.ico", 16);
        }

        public event EventHandler ButtonPrevClick;
        public event EventHandler TextChanged;
        /// <summary>
        /// Re-raises the click with this control as sender, so subscribers never see the inner
        /// button.
        /// </summary>
        private void m_buttonPrev_Click(object sender, System.EventArgs e)
        {
            if (ButtonPrevClick != null)
            {
                ButtonPrevClick.Invoke(this, e);
            }
        }
        public event EventHandler ButtonNextClick;
        private void m_buttonNext_Click(object sender, System.EventArgs e)
        {
            if (ButtonNextClick != null)
            {
                ButtonNextClick.Invoke(this, e);
            }
        }
        /// <summary>
        /// No background is painted here; the flag defers it to OnPaint, which paints it just
        /// before the Paint handler draws the border on top.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            m_paint = true;
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            if (m_paint)
            {
                base.OnPaintBackground(e);
                m_paint = false;
            }
            base.OnPaint(e);
        }
        private void m_textBoxName_TextChanged(object sender, System.EventArgs e)
        {
            if (TextChanged != null)
            {
                // Unlike the button events, this passes on the inner text box as sender.
                TextChanged(sender, e);
            }
        }
        /// <summary>
        /// Draws with a Graphics from CreateGraphics instead of the paint arguments, covering the
        /// area from the left edge to the spacer panel over the full height.
        /// </summary>
        private void DrawTextBoxBorder(
            Color color)
        {
            int widthBorder = DpiCompensateHelper.CompensateDpi(m_depthDelta);
            int correctedWidthBorder = widthBorder - m_depthDelta;

            using (Pen pen = new Pen(color, widthBorder))
            using (Graphics graphics = CreateGraphics())
            {
                // Example with widthBorder 1: the offset is 0, and with the spacer at X 118 and
                // Height 20 the outline spans 117 by 19.
                graphics.DrawRectangle(
                    pen,
                    correctedWidthBorder,
                    correctedWidthBorder,
                    (m_textBoxButtonsSpacePanel.Location.X - widthBorder),
                    (Height - widthBorder));
            }
        }

        private void TextPrevNextControl_Paint(object sender, PaintEventArgs e)
        {
            Color color = ColorSchema.TextBoxBorder;
            // The border is skipped when it would be the same colour as the background.
            if (BackColor != color)
            {
                DrawTextBoxBorder(color);
            }
        }
        #endregion

        #region IDisposable Implementation
        protected override void Dispose(bool disposing)
        {
            // A control that was never loaded never subscribed, so it has nothing to remove.
            if (disposing && !m_newOne)
            {
                Get.SkinManager.SkinThemeChanged -= UpdateImagesOnSkinChanged;
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Visual Components
        /// <summary>
        /// Right-docked controls fill from the right edge, starting with the one added last; this
        /// places Next at 157, a spacer at 155, Prev at 120 and the text spacer at 118.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_textBoxName = new System.Windows.Forms.TextBox();
            this.m_buttonPrev = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonNext = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_textBoxButtonsSpacePanel = new Priteza.Framework.Skin.Controls.Panels.Default();
            this.m_prevNextButtonsSpacePanel = new Priteza.Framework.Skin.Controls.Panels.Default();
            this.SuspendLayout();
            // 
            // m_textBoxName
            // 
            this.m_textBoxName.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBoxName.BackColor = System.Drawing.Color.White;
            this.m_textBoxName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_textBoxName.Location = new System.Drawing.Point(3, 4);
            this.m_textBoxName.Name = "m_textBoxName";
            this.m_textBoxName.ReadOnly = true;
            this.m_textBoxName.Size = new System.Drawing.Size(112, 13);
            this.m_textBoxName.TabIndex = 0;
            // 
            // m_buttonPrev
            // 
            this.m_buttonPrev.ActiveTextColor = false;
            this.m_buttonPrev.AdvancedMode = false;
            this.m_buttonPrev.AutoCheck = false;
            this.m_buttonPrev.AutoScaleIcon = false;
            this.m_buttonPrev.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonPrev.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonPrev.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonPrev.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonPrev.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonPrev.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonPrev.Checked = false;
            this.m_buttonPrev.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonPrev.Description = "";
            this.m_buttonPrev.DisabledIcon = null;
            this.m_buttonPrev.Dock = DockStyle.Right;
            this.m_buttonPrev.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonPrev.Icon = null;
            this.m_buttonPrev.IconMouseDown = null;
            this.m_buttonPrev.IconMouseOver = null;
            this.m_buttonPrev.Id = null;
            this.m_buttonPrev.IgnoreSkin = false;
            this.m_buttonPrev.Location = new System.Drawing.Point(120, 0);
            this.m_buttonPrev.Name = "m_buttonPrev";
            this.m_buttonPrev.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonPrev.ShowDialogIndicator = false;
            this.m_buttonPrev.ShowSettingsIndicator = false;
            this.m_buttonPrev.Size = new System.Drawing.Size(35, 20);
            this.m_buttonPrev.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Flat;
            this.m_buttonPrev.TabIndex = 1;
            this.m_buttonPrev.TextAntiAlias = false;
            this.m_buttonPrev.TextOffset = 0;
            this.m_buttonPrev.UseOverline = false;
            this.m_buttonPrev.UseRightLine = false;
            this.m_buttonPrev.UseVisualStyleBackColor = false;
            this.m_buttonPrev.Click += new System.EventHandler(this.m_buttonPrev_Click);
            // 
            // m_buttonNext
            // 
            this.m_buttonNext.ActiveTextColor = false;
            this.m_buttonNext.AdvancedMode = false;
            this.m_buttonNext.AutoCheck = false;
            this.m_buttonNext.AutoScaleIcon = false;
            this.m_buttonNext.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonNext.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonNext.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonNext.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonNext.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonNext.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonNext.Checked = false;
            this.m_buttonNext.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonNext.Description = "";
            this.m_buttonNext.DisabledIcon = null;
            this.m_buttonNext.Dock = DockStyle.Right;
            this.m_buttonNext.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonNext.Icon = null;
            this.m_buttonNext.IconMouseDown = null;
            this.m_buttonNext.IconMouseOver = null;
            this.m_buttonNext.Id = null;
            this.m_buttonNext.IgnoreSkin = false;
            this.m_buttonNext.Location = new System.Drawing.Point(157, 0);
            this.m_buttonNext.Name = "m_buttonNext";
            this.m_buttonNext.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonNext.ShowDialogIndicator = false;
            this.m_buttonNext.ShowSettingsIndicator = false;
            this.m_buttonNext.Size = new System.Drawing.Size(35, 20);
            this.m_buttonNext.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Flat;
            this.m_buttonNext.TabIndex = 2;
            this.m_buttonNext.TextAntiAlias = false;
            this.m_buttonNext.TextOffset = 0;
            this.m_buttonNext.UseOverline = false;
            this.m_buttonNext.UseRightLine = false;
            this.m_buttonNext.UseVisualStyleBackColor = false;
            this.m_buttonNext.Click += new System.EventHandler(this.m_buttonNext_Click);
            // 
            // m_textBoxButtonsSpacePanel
            // 
            this.m_textBoxButtonsSpacePanel.Dock = DockStyle.Right;
            this.m_textBoxButtonsSpacePanel.Location = new System.Drawing.Point(118, 0);
            this.m_textBoxButtonsSpacePanel.Name = "m_textBoxButtonsSpacePanel";
            this.m_textBoxButtonsSpacePanel.Size = new System.Drawing.Size(2, 20);
            this.m_textBoxButtonsSpacePanel.TabIndex = 3;
            //
            //  m_prevNextButtonsSpacePanel
            //
            this.m_prevNextButtonsSpacePanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_prevNextButtonsSpacePanel.Location = new System.Drawing.Point(155, 0);
            this.m_prevNextButtonsSpacePanel.Name = "m_prevNextButtonsSpacePanel";
            this.m_prevNextButtonsSpacePanel.Size = new System.Drawing.Size(2, 20);
            this.m_prevNextButtonsSpacePanel.TabIndex = 4;
            // 
            // TextPrevNextControl
            // 
            this.Controls.Add(this.m_textBoxButtonsSpacePanel);
            this.Controls.Add(this.m_textBoxName);
            this.Controls.Add(this.m_buttonPrev);
            this.Controls.Add(this.m_prevNextButtonsSpacePanel);
            this.Controls.Add(this.m_buttonNext);
            this.MinimumSize = new System.Drawing.Size(100, 20);
            this.Name = "TextPrevNextControl";
            this.Size = new System.Drawing.Size(192, 20);
            this.Paint += new System.Windows.Forms.PaintEventHandler(
                this.TextPrevNextControl_Paint);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private System.Windows.Forms.TextBox m_textBoxName;
        private AdvancedButton m_buttonPrev;
        private AdvancedButton m_buttonNext;
        private Priteza.Framework.Skin.Controls.Panels.Default m_textBoxButtonsSpacePanel;
        private Priteza.Framework.Skin.Controls.Panels.Default m_prevNextButtonsSpacePanel;
        #endregion
    }
}
