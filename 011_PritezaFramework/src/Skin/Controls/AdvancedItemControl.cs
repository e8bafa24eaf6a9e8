/*
 * A list item row that combines a check box or radio button, an icon panel, a text label and an
 * optional settings button. ItemStyle decides which of the two check controls is visible, and
 * Checked always reads and writes that one. Clicks on the row, the label or the icon toggle
 * Checked. The inner control's own change event is relayed as this control's CheckedChanged. The
 * control and all five children share one pair of hover handlers. These swap the background
 * between a highlight and the theme color saved in m_oldBackColor, and a skin theme change resets
 * that saved color.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Priteza.Framework.Skin.Controls
{
    public class AdvancedItemControl : UserControl
    {
        #region Fields (4)

        private Color? m_oldBackColor;
        private ItemStyles m_style;
        /// <summary>
        /// icon size for side panel
        /// </summary>
        private Size m_modeIconSize = Priteza.Framework.Util.DpiCompensateHelper.CompensateDpi(new Size(24, 24));
        #endregion Fields 

        #region Constructors (1) 

        public AdvancedItemControl()
        {
            this.InitializeComponent();
            // InitializeComponent must run first, because InitializeStyles writes to m_panelIcon
            // and m_buttonSettings, which only exist after it.
            this.InitializeStyles();

            // Subscribed to a shared manager and removed again in Dispose, so the manager does not
            // keep a reference to a disposed control.
            Get.SkinManager.SkinThemeChanged += new System.EventHandler(this.OnSkinManagerSkinThemeChanged);

            if(this.ItemStyle == ItemStyles.RadioButton)
            {
                m_checkBox.Visible = false;
            }
        }

        private void OnSkinManagerSkinThemeChanged(object sender, System.EventArgs e)
        {
            this.InitializeStyles();
        }

        /// <summary>
        /// Runs at construction and again on every skin theme change. It takes the panel background
        /// from the color schema and records it as the color MouseLeave restores. It gives the icon
        /// panel the same color so the row looks uniform.
        /// </summary>
        private void InitializeStyles()
        {
            this.BackColor = Priteza.Framework.Skin.ColorSchema.PanelBackgroundColor;
            m_oldBackColor = this.BackColor;
            m_panelIcon.BackColor = this.BackColor;

            m_buttonSettings.Icon = Get.SkinManager.GetIconById("Main\\arrow_ri.ico", 16);
        }

        #endregion Constructors 

        #region Properties (11) 

        /// <summary>
        /// These attributes show Text in the property grid again and serialize it, since
        /// UserControl hides it by default. The value is held only by the inner label.
        /// </summary>
        [Bindable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get
            {
                return m_label.Text;
            }
            set
            {
                m_label.Text = value;
            }
        }

        public Icon Icon
        { get; set; }

        public Image Image
        { get; set; }

        /// <Summary>
        /// Gets or sets item appearence: Checkbox/Radiobutton
        /// </Summary>
        public ItemStyles ItemStyle
        {
            get
            {
                return m_style;
            }

            // Both visibilities are set on every change, so exactly one of the two check controls
            // is shown. Assigning the current style again does nothing.
            set
            {
                if(m_style != value)
                {
                    m_radioButton.Visible = (value == ItemStyles.RadioButton);
                    m_checkBox.Visible = (value == ItemStyles.Checkbox);
                    m_style = value;
                }
            }
        }

        /// <summary>
        /// Reads and writes only the control that matches ItemStyle. The hidden control keeps its
        /// own separate state.
        /// </summary>
        public bool Checked
        {
            get
            {
                if(ItemStyle == ItemStyles.RadioButton)
                    return m_radioButton.Checked;
                else
                    return m_checkBox.Checked;
            }
            set
            {
                if(ItemStyle == ItemStyles.RadioButton)
                    m_radioButton.Checked = value;
                else
                    m_checkBox.Checked = value;
            }
        }

        public bool VisibleSettingsButton
        {
            get
            {
                return m_buttonSettings.Visible;
            }
            set
            {
                m_buttonSettings.Visible = value;
            }
        }

        public enum ItemStyles
        {
            Checkbox,
            RadioButton
        }
        #endregion Properties 

        #region Methods (5)

        // Public Methods (2) 

        public event EventHandler CheckedChanged;
        /// <summary>
        /// Raises CheckedChanged with this control as sender. With no subscribers it does nothing.
        /// </summary>
        public void InvokeCheckedChanged(EventArgs e)
        {
            if(this.CheckedChanged != null)
            {
                this.CheckedChanged(this, e);
            }
        }

        //basic item does not contain icon but advancedItemControl can
        private void m_panelIcon_Paint(object sender, PaintEventArgs e)
        {
            // An Icon wins over an Image when both are set. The icon is drawn at its own size,
            // while the image is scaled to m_modeIconSize, which is 24 by 24 adjusted for DPI.
            if(this.Icon != null)
                e.Graphics.DrawIcon(this.Icon, 0, 0);
            else if(this.Image != null)
                e.Graphics.DrawImage(this.Image, 0, 0, m_modeIconSize.Width, m_modeIconSize.Height);
        }

        // Public Properties (1) 
        #region Settings Button (1) 
        public AdvancedButton SettingsButton
        {
            get
            {
                return m_buttonSettings;
            }
        }
        #endregion Settings Button 

        #region Mouse Events (5)

        /// <summary>
        /// Wired to both the check box and the radio button, so a change in either reaches
        /// subscribers of CheckedChanged. This holds whether the change comes from a user click or
        /// from the Checked setter.
        /// </summary>
        private void m_checkBox_CheckedChanged(object sender, EventArgs e)
        {
            InvokeCheckedChanged(EventArgs.Empty);
        }

        private void Item_Click(object sender, EventArgs e)
        {
            // Toggling goes through the Checked property, so the visible check control flips and
            // its change event is relayed as CheckedChanged.
            Checked = !Checked;
        }

        private void AdvancedItemControl_MouseEnter(object sender, EventArgs e)
        {
            if(!m_oldBackColor.HasValue)    //simply fix item control drawing inherited from toolstrip
            {
                m_oldBackColor = this.BackColor;
            }
            // The highlight is built from the current BackColor at 0.5 opacity through the color
            // schema. It is written to both the control and the icon panel, so the row is colored
            // as one.
            this.BackColor = this.m_panelIcon.BackColor = ColorSchema.GetActiveControlColorWithOpacity(BackColor, 0.5f);
        }

        private void AdvancedItemControl_MouseLeave(object sender, EventArgs e)
        {
            // Moving the pointer from one child to another raises a leave and then an enter. The
            // row therefore returns to the saved theme color for a moment before it is highlighted
            // again.
            if(this.m_oldBackColor.HasValue)
            {
                this.BackColor = this.m_oldBackColor.Value;
                this.m_panelIcon.BackColor = this.m_oldBackColor.Value;
            }
        }
        #endregion Mouse Events 

        #endregion Methods 

        #region Component Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private AdvancedCheckBox m_checkBox;
        private AdvancedLabel m_label;
        private Panel m_panelIcon;
        private AdvancedButton m_buttonSettings;
        private AdvancedRadioButton m_radioButton;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                // A new delegate instance still removes the earlier subscription, because delegate
                // removal matches by target and method.
                Get.SkinManager.SkinThemeChanged -= new System.EventHandler(this.OnSkinManagerSkinThemeChanged);
            }
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_checkBox = new AdvancedCheckBox();
            this.m_label = new AdvancedLabel();
            this.m_panelIcon = new System.Windows.Forms.Panel();
            this.m_buttonSettings = new AdvancedButton();
            this.m_radioButton = new AdvancedRadioButton();
            this.SuspendLayout();
            // 
            // m_checkBox
            // 
            this.m_checkBox.Location = new System.Drawing.Point(4, 13);
            this.m_checkBox.Name = "m_checkBox";
            this.m_checkBox.Size = new System.Drawing.Size(24, 30);
            this.m_checkBox.TabIndex = 0;
            this.m_checkBox.UseVisualStyleBackColor = true;
            this.m_checkBox.CheckedChanged += new System.EventHandler(this.m_checkBox_CheckedChanged);
            this.m_checkBox.MouseEnter += new System.EventHandler(this.AdvancedItemControl_MouseEnter);
            this.m_checkBox.MouseLeave += new System.EventHandler(this.AdvancedItemControl_MouseLeave);
            // 
            // m_label
            // 
            this.m_label.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_label.Location = new System.Drawing.Point(60, 4);
            this.m_label.Margin = new System.Windows.Forms.Padding(0);
            this.m_label.Name = "m_label";
            this.m_label.Size = new System.Drawing.Size(121, 32);
            this.m_label.TabIndex = 2;
            this.m_label.Text = "Text";
            this.m_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_label.Click += new System.EventHandler(this.Item_Click);
            this.m_label.MouseEnter += new System.EventHandler(this.AdvancedItemControl_MouseEnter);
            this.m_label.MouseLeave += new System.EventHandler(this.AdvancedItemControl_MouseLeave);
            // 
            // m_panelIcon
            // 
            this.m_panelIcon.Location = new System.Drawing.Point(22, 5);
            this.m_panelIcon.Margin = new System.Windows.Forms.Padding(0);
            this.m_panelIcon.Name = "m_panelIcon";
            this.m_panelIcon.Size = new System.Drawing.Size(32, 31);
            this.m_panelIcon.TabIndex = 3;
            this.m_panelIcon.Click += new System.EventHandler(this.Item_Click);
            this.m_panelIcon.Paint += new System.Windows.Forms.PaintEventHandler(this.m_panelIcon_Paint);
            this.m_panelIcon.MouseEnter += new System.EventHandler(this.AdvancedItemControl_MouseEnter);
            this.m_panelIcon.MouseLeave += new System.EventHandler(this.AdvancedItemControl_MouseLeave);
            // 
            // m_buttonSettings
            // 
            this.m_buttonSettings.AdvancedMode = false;
            this.m_buttonSettings.AutoCheck = false;
            this.m_buttonSettings.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonSettings.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonSettings.BorderStyleLeft = BorderStyles.Border;
            this.m_buttonSettings.BorderStyleRight = BorderStyles.Border;
            this.m_buttonSettings.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonSettings.Checked = false;
            this.m_buttonSettings.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonSettings.Description = "";
            this.m_buttonSettings.DisabledIcon = null;
            this.m_buttonSettings.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonSettings.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonSettings.Icon = null;
            this.m_buttonSettings.IconMouseDown = null;
            this.m_buttonSettings.IconMouseOver = null;
            this.m_buttonSettings.Location = new System.Drawing.Point(184, 0);
            this.m_buttonSettings.Name = "m_buttonSettings";
            this.m_buttonSettings.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonSettings.ShowDialogIndicator = false;
            this.m_buttonSettings.ShowSettingsIndicator = false;
            this.m_buttonSettings.Size = new System.Drawing.Size(16, 40);
            this.m_buttonSettings.Style = ButtonStyles.Advanced;
            this.m_buttonSettings.TabIndex = 4;
            this.m_buttonSettings.TextOffset = 0;
            this.m_buttonSettings.UseVisualStyleBackColor = false;
            this.m_buttonSettings.Visible = false;
            this.m_buttonSettings.MouseEnter += new System.EventHandler(this.AdvancedItemControl_MouseEnter);
            this.m_buttonSettings.MouseLeave += new System.EventHandler(this.AdvancedItemControl_MouseLeave);
            // 
            // m_radioButton
            // 
            this.m_radioButton.Location = new System.Drawing.Point(2, 11);
            this.m_radioButton.Name = "m_radioButton";
            this.m_radioButton.Size = new System.Drawing.Size(28, 30);
            this.m_radioButton.TabIndex = 5;
            this.m_radioButton.TabStop = true;
            this.m_radioButton.Text = " ";
            this.m_radioButton.UseVisualStyleBackColor = true;
            this.m_radioButton.Visible = false;
            this.m_radioButton.CheckedChanged += new System.EventHandler(this.m_checkBox_CheckedChanged);
            this.m_radioButton.MouseEnter += new System.EventHandler(this.AdvancedItemControl_MouseEnter);
            this.m_radioButton.MouseLeave += new System.EventHandler(this.AdvancedItemControl_MouseLeave);
            // 
            // AdvancedItemControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.m_panelIcon);
            this.Controls.Add(this.m_buttonSettings);
            this.Controls.Add(this.m_label);
            this.Controls.Add(this.m_checkBox);
            this.Controls.Add(this.m_radioButton);
            this.Name = "AdvancedItemControl";
            this.Size = new System.Drawing.Size(200, 40);
            this.Click += new System.EventHandler(this.Item_Click);
            this.MouseEnter += new System.EventHandler(this.AdvancedItemControl_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.AdvancedItemControl_MouseLeave);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
