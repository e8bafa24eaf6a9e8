/*
 * Wraps an AdvancedComboBox with a caption label and a reset button inside a docked panel,
 * forwards most combo properties and re-raises the combo's events. The reset button covers the
 * combo's drop-down button whenever the text is non-empty. Clicking it clears the text and the
 * selection and hides it again. The panel's paint handler draws a border around the combo that is
 * colored only when text is present. Enter raises ComboBoxEnterKeyDown, which relies on
 * onPreviewKeyDown marking Return as an input key for editable styles.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Priteza.Framework.Util;

namespace Priteza.Framework.Skin.Controls
{
    public class ComboBoxEx : System.Windows.Forms.UserControl
    {
        #region designer

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private Container components;
        private AdvancedButton m_buttonReset;
        private Label m_labelCaption;
        private AdvancedComboBox m_comboBoxInner;
        private AdvancedPanel m_advancedPanelControls;

        private bool m_visibleButtons = true;
        private Size m_sizeButton = new Size(20, 20);
        private int m_MarginsSize = 4;

        #endregion

        #region ctor


        /// <summary>
        /// InitializeComponent must run first, because it creates the button that UpdateResources
        /// gives icons.
        /// </summary>
        public ComboBoxEx()
        {
            InitializeComponent();
            UpdateResources();
            Get.SkinManager.SkinThemeChanged += SkinManager_SkinThemeChanged;

            m_comboBoxInner.TextChanged += m_comboBoxInner_TextChanged;
            m_comboBoxInner.KeyDown += m_comboBoxInner_KeyDown;
        }

        public event EventHandler ComboBoxEnterKeyDown;
        /// <summary>
        /// Raises ComboBoxEnterKeyDown with this control, not the inner combo, as sender.
        /// </summary>
        void m_comboBoxInner_KeyDown(object sender, KeyEventArgs e)
        {
            
            if (e.KeyCode == Keys.Return)
            {
                if (ComboBoxEnterKeyDown != null)
                    ComboBoxEnterKeyDown(this, new EventArgs());
            }
        }

        /// <summary>
        /// Draw border on panel
        /// </summary>
        private void DrawBorders(Color borderColor)
        {
            int clientAreaExtraSize = DpiCompensateHelper.CompensateDpi(1);
            using (Pen borderPen = new Pen(borderColor, clientAreaExtraSize))
            using (Graphics graphics = m_advancedPanelControls.CreateGraphics())
            {
                graphics.DrawRectangle(borderPen, m_comboBoxInner.Left - 1, m_comboBoxInner.Top - 1,
                        m_comboBoxInner.ClientRectangle.Width + clientAreaExtraSize, m_comboBoxInner.ClientRectangle.Height + clientAreaExtraSize);
            }
        }

        private void SkinManager_SkinThemeChanged(object sender, EventArgs e)
        {
            UpdateResources();
        }

        private void UpdateResources()
        {
            m_buttonReset.Icon = Get.SkinManager.GetIconById(@"Main\arrow_reset.ico", (16));
            m_buttonReset.DisabledIcon = Get.SkinManager.GetIconById(@"Main\arrow_do_s_.ico", (16));
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Unsubscribes from the shared skin manager, whose event would otherwise keep a
            // reference to this control.
            if (disposing)
                Get.SkinManager.SkinThemeChanged -= SkinManager_SkinThemeChanged;
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_advancedPanelControls = new AdvancedPanel();
            this.m_comboBoxInner = new AdvancedComboBox();
            this.m_buttonReset = new AdvancedButton();
            this.m_labelCaption = new Label();
            m_advancedPanelControls.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_advancedPanelControls
            // 
            this.m_advancedPanelControls.BackColor = System.Drawing.Color.Transparent;
            this.m_advancedPanelControls.Controls.Add(this.m_buttonReset);
            this.m_advancedPanelControls.Controls.Add(this.m_comboBoxInner);
            this.m_advancedPanelControls.Controls.Add(this.m_labelCaption);
            this.m_advancedPanelControls.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_advancedPanelControls.Location = new System.Drawing.Point(0, 0);
            this.m_advancedPanelControls.Name = "m_advancedPanelControls";
            this.m_advancedPanelControls.Size = new System.Drawing.Size(166, 49);
            this.m_advancedPanelControls.TabIndex = 0;
            this.m_advancedPanelControls.Paint += AdvancedPanelControlsOnPaint;
            // 
            // m_comboBoxInner
            // 
            this.m_comboBoxInner.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right));
            this.m_comboBoxInner.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            this.m_comboBoxInner.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.m_comboBoxInner.ItemHeight = 13;
            this.m_comboBoxInner.Location = new System.Drawing.Point(6, 23);
            this.m_comboBoxInner.Name = "m_comboBoxInner";
            this.m_comboBoxInner.Size = new System.Drawing.Size(154, 21);
            this.m_comboBoxInner.TabIndex = 0;
            this.m_comboBoxInner.SelectedIndexChanged += ComboboxSelectedIndexChanged;
            this.m_comboBoxInner.PreviewKeyDown += onPreviewKeyDown;
            this.m_comboBoxInner.DropDown += onDropDown;
            this.m_comboBoxInner.BeforDropDown += onBeforeDropDown;
            // 
            // m_buttonReset
            // 
            this.m_buttonReset.AdvancedMode = false;
            this.m_buttonReset.AutoCheck = false;
            this.m_buttonReset.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonReset.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonReset.BorderStyleLeft = BorderStyles.Border;
            this.m_buttonReset.BorderStyleRight = BorderStyles.Border;
            this.m_buttonReset.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonReset.Checked = false;
            this.m_buttonReset.DarkShadeColor = System.Drawing.Color.FromArgb(((byte) (168)),
                                                                               ((byte) (155)), ((byte) (140)));
            this.m_buttonReset.Description = "";
            this.m_buttonReset.DisabledIcon = null;
            this.m_buttonReset.ForeColorGradient = System.Drawing.Color.FromArgb(((byte) (233)),
                                                                                  ((byte) (229)), ((byte) (224)));
            this.m_buttonReset.Icon = null;
            this.m_buttonReset.IconMouseDown = null;
            this.m_buttonReset.IconMouseOver = null;
            this.m_buttonReset.Location = new System.Drawing.Point(138, 2);
            this.m_buttonReset.Name = "m_buttonReset";
            this.m_buttonReset.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonReset.ShowDialogIndicator = false;
            this.m_buttonReset.ShowSettingsIndicator = false;
            this.m_buttonReset.Size = new System.Drawing.Size(17, 20);
            this.m_buttonReset.Style = ButtonStyles.Standard;
            this.m_buttonReset.TabIndex = 3;
            this.m_buttonReset.TextOffset = 0;
            this.m_buttonReset.UseVisualStyleBackColor = false;
            this.m_buttonReset.Visible = false;
            this.m_buttonReset.Click += ButtonResetOnClick;
            // 
            // m_labelCaption
            // 
            this.m_labelCaption.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right));
            this.m_labelCaption.BackColor = System.Drawing.Color.Transparent;
            this.m_labelCaption.Location = new System.Drawing.Point(5, 1);
            this.m_labelCaption.Name = "m_labelCaption";
            this.m_labelCaption.Size = new System.Drawing.Size(139, 20);
            this.m_labelCaption.TabIndex = 4;
            this.m_labelCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ComboBoxEx
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.m_advancedPanelControls);
            this.Name = "ComboBoxEx";
            this.Size = new System.Drawing.Size(166, 49);
            m_advancedPanelControls.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #region properties and methods

        #region from ComboBox
        /// <summary>
        /// Returns the inner combo's live collection, so items added here fill the drop-down
        /// directly.
        /// </summary>
        public ComboBox.ObjectCollection Items
        {
            get { return m_comboBoxInner.Items; }
        }

        public object SelectedItem
        {
            get { return m_comboBoxInner.SelectedItem; }
            set { m_comboBoxInner.SelectedItem = value; }
        }

        public int SelectedIndex
        {
            get { return m_comboBoxInner.SelectedIndex; }
            set { m_comboBoxInner.SelectedIndex = value; }
        }

        /// <summary>
        /// Font use as control font
        /// </summary>
        public new Font Font
        {
            // The getter reads the label's font and the setter sets the label and combo together;
            // this hides Control.Font.
            get { return m_labelCaption.Font; }
            set
            {
                m_labelCaption.Font = value;
                m_comboBoxInner.Font = value;
            }
        }

        public string Caption
        {
            get { return m_labelCaption.Text; }
            set { m_labelCaption.Text = value; }
        }

        public Icon CaptionIcon
        {
            set
            {

            }
        }

        /// <summary>
        /// Get\set max number of items in DropDown
        /// </summary>
        public int MaxDropDownItems
        {
            get { return m_comboBoxInner.MaxDropDownItems; }
            set { m_comboBoxInner.MaxDropDownItems = value; }
        }

        /// <summary>
        /// Get\set style
        /// </summary>
        public ComboBoxStyle DropDownStyle
        {
            get { return m_comboBoxInner.DropDownStyle; }
            set { m_comboBoxInner.DropDownStyle = value; }
        }

        /// <summary>
        /// Get\set combobox items height
        /// </summary>
        public int ItemHeight
        {
            get { return m_comboBoxInner.ItemHeight; }
            // The setter scales the value for DPI before storing it, and the getter returns that
            // stored, scaled value.
            set { m_comboBoxInner.ItemHeight = DpiCompensateHelper.CompensateDpi(value); }
        }

        /// <summary>
        /// Hides Control.Text and works on the combo text, which drives the reset button and the
        /// border color.
        /// </summary>
        public new string Text
        {
            get { return m_comboBoxInner.Text; }
            set { m_comboBoxInner.Text = value; }
        }
        #endregion

        public string SelectedText
        {
            get { return m_comboBoxInner.SelectedText; }
            set { m_comboBoxInner.SelectedText = value; }
        }

        public bool VisibleButtons
        {
            get { return m_visibleButtons; }
            set { m_visibleButtons = value; }
        }

        public bool Sorted
        {
            get { return m_comboBoxInner.Sorted; }
            set { m_comboBoxInner.Sorted = value; }
        }

        public Size SizeButtons
        {
            get { return m_buttonReset.Size; }
            // Also sets the caption label to the button height; the button width is overwritten by
            // ShowButtonTextChange whenever the button is shown.
            set
            {
                m_sizeButton = value;
                m_buttonReset.Size = m_sizeButton;
                m_labelCaption.Height = m_sizeButton.Height;
            }
        }

        public int MarginsSize
        {
            get { return m_MarginsSize; }
            set { m_MarginsSize = value; }
        }


        #endregion

        #region private methods and event's handlers

        void m_comboBoxInner_TextChanged(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(m_comboBoxInner.Text))
                ShowButtonTextChange(true);
            else
                ShowButtonTextChange(false);
        }

        private void AdvancedPanelControlsOnPaint(object sender, PaintEventArgs e)
        {
            // The border takes the panel background color while the text is empty, so it blends
            // in, and ActiveControlColor otherwise.
            DrawBorders(string.IsNullOrEmpty(m_comboBoxInner.Text) ? m_advancedPanelControls.BackColor: ColorSchema.ActiveControlColor);
        }

        /// <summary>
        /// Places the reset button over the right ButtonWidth pixels of the combo; for example,
        /// Left 6, Width 154 and ButtonWidth 17 put it at 143. Update then paints pending areas at
        /// once.
        /// </summary>
        private void ShowButtonTextChange(bool value)
        {
            if (value)
            {
                m_buttonReset.Width = m_comboBoxInner.ButtonWidth;
                m_buttonReset.Left = m_comboBoxInner.Left + m_comboBoxInner.Width - m_comboBoxInner.ButtonWidth;
                m_buttonReset.Visible = true;
            }
            else
            {
                m_buttonReset.Visible = false;
            }

            Update();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);

            // The Enabled state goes to all three children, followed by a repaint.
            m_buttonReset.Enabled = Enabled;
            m_labelCaption.Enabled = Enabled;
            m_comboBoxInner.Enabled = Enabled;
            Invalidate();
        }
        
        public event EventHandler SelectedIndexChanged;

        private void ComboboxSelectedIndexChanged(object sender, EventArgs e)
        {
            // Shows the reset button if a selection produced text while it was hidden, raises
            // SelectedIndexChanged with this control as sender, then redraws the border by calling
            // the paint handler with null arguments, which it never reads.
            if(!m_buttonReset.Visible)
                if (!string.IsNullOrEmpty(m_comboBoxInner.Text))
                    ShowButtonTextChange(true);
            if (SelectedIndexChanged != null)
                SelectedIndexChanged(this, e);
            
            AdvancedPanelControlsOnPaint(sender,null);
        }

        private void ButtonResetOnClick(object sender, EventArgs e)
        {
            m_comboBoxInner.Text = string.Empty;
            // Setting the index to -1 raises the inner SelectedIndexChanged, which reaches
            // ComboboxSelectedIndexChanged; when nothing was selected that handler is called
            // directly, so subscribers hear of the reset either way.
            if(m_comboBoxInner.SelectedIndex >= 0)
                m_comboBoxInner.SelectedIndex = -1;
            else
            {
                ComboboxSelectedIndexChanged(sender,e);
            }
            ShowButtonTextChange(false);
        }

        protected void onPreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Raises this control's own PreviewKeyDown with the combo's arguments before Return is
            // marked.
            base.OnPreviewKeyDown(e);
            if (m_comboBoxInner.DropDownStyle!=ComboBoxStyle.DropDownList  && (e.KeyCode == Keys.Return))
                e.IsInputKey = true;

        }

        /// <summary>
        /// Re-raised with the inner combo as sender, unlike the events above, which pass this
        /// control.
        /// </summary>
        public event EventHandler DropDown;

        protected void onDropDown(Object sender, EventArgs e)
        {
            if (DropDown != null)
                DropDown(sender, e);
        }


        public event HandledEventHandler BeforDropDown;

        protected void onBeforeDropDown(Object sender, HandledEventArgs e)
        {
            // Passes the same HandledEventArgs object, so Handled set by a subscriber is visible
            // on the arguments the inner combo supplied.
            if (BeforDropDown != null) BeforDropDown(sender, e);
        }


        #endregion

        #region special functions

        /// <summary>
        /// Write-only alias for DropDownStyle.
        /// </summary>
        public ComboBoxStyle Style
        {
            set
            {
                m_comboBoxInner.DropDownStyle = value;
            }
        }

        /// <summary>
        /// Forwards to the inner combo; pair each call with EndUpdate.
        /// </summary>
        public void BeginUpdate()
        {
            m_comboBoxInner.BeginUpdate();
        }

        public void EndUpdate()
        {
            m_comboBoxInner.EndUpdate();
        }

        public void DropDownCombobox()
        {
            m_comboBoxInner.DropDownCombobox();
        }

        #endregion

    }
}
