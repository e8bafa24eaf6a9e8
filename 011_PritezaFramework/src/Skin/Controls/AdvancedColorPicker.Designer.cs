namespace Priteza.Framework.Skin.Controls
{
  partial class AdvancedColorPicker
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    private void InitializeComponent()
    {
      this.m_advancedPanel = new AdvancedPanel();
      this.m_advancedPanelControls = new AdvancedPanel();
      this.m_panelComboboxContainer = new System.Windows.Forms.Panel();
      this.m_buttonOpenPalette = new AdvancedButton();
      this.m_labelCaption = new AdvancedLabel();
      this.m_colorLabel = new AdvancedLabel();
      this.m_buttonReset = new AdvancedButton();
      this.m_advancedPanel.SuspendLayout();
      this.m_advancedPanelControls.SuspendLayout();
      this.m_panelComboboxContainer.SuspendLayout();
      this.SuspendLayout();
      // 
      // m_advancedPanel
      // 
      this.m_advancedPanel.Advanced3DBorder = false;
      this.m_advancedPanel.BackColorGradient = System.Drawing.Color.Transparent;
      this.m_advancedPanel.Controls.Add(this.m_advancedPanelControls);
      this.m_advancedPanel.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
      this.m_advancedPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.m_advancedPanel.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
      this.m_advancedPanel.IsCurrent = false;
      this.m_advancedPanel.Location = new System.Drawing.Point(0, 0);
      this.m_advancedPanel.Name = "m_advancedPanel";
      this.m_advancedPanel.NeedPaintDeepness = false;
      this.m_advancedPanel.Size = new System.Drawing.Size(166, 49);
      this.m_advancedPanel.TabIndex = 0;
      this.m_advancedPanel.UseGradient = false;
      // 
      // m_advancedPanelControls
      // 
      this.m_advancedPanelControls.Advanced3DBorder = false;
      this.m_advancedPanelControls.BackColor = System.Drawing.Color.FromArgb(233, 229, 224);
      this.m_advancedPanelControls.BackColorGradient = System.Drawing.Color.Transparent;
      this.m_advancedPanelControls.Controls.Add(this.m_panelComboboxContainer);
      this.m_advancedPanelControls.Controls.Add(this.m_labelCaption);
      this.m_advancedPanelControls.Controls.Add(this.m_buttonReset);
      this.m_advancedPanelControls.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
      this.m_advancedPanelControls.Dock = System.Windows.Forms.DockStyle.Fill;
      this.m_advancedPanelControls.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
      this.m_advancedPanelControls.IsCurrent = false;
      this.m_advancedPanelControls.Location = new System.Drawing.Point(0, 0);
      this.m_advancedPanelControls.Name = "m_advancedPanelControls";
      this.m_advancedPanelControls.NeedPaintDeepness = false;
      this.m_advancedPanelControls.Size = new System.Drawing.Size(166, 49);
      this.m_advancedPanelControls.TabIndex = 0;
      this.m_advancedPanelControls.UseGradient = false;
      // 
      // m_panelComboboxContainer
      // 
      this.m_panelComboboxContainer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.m_panelComboboxContainer.BackColor = System.Drawing.Color.Transparent;
      this.m_panelComboboxContainer.Controls.Add(this.m_colorLabel);
      this.m_panelComboboxContainer.Controls.Add(this.m_buttonOpenPalette);
      this.m_panelComboboxContainer.Location = new System.Drawing.Point(4, 23);
      this.m_panelComboboxContainer.Name = "m_panelComboboxContainer";
      this.m_panelComboboxContainer.Size = new System.Drawing.Size(156, 21);
      this.m_panelComboboxContainer.TabIndex = 8;
      // 
      // m_buttonOpenPalette
      // 
      this.m_buttonOpenPalette.AdvancedMode = false;
      this.m_buttonOpenPalette.AutoCheck = false;
      this.m_buttonOpenPalette.BackColor = System.Drawing.Color.Transparent;
      this.m_buttonOpenPalette.BackColorGradient = System.Drawing.Color.Transparent;
      this.m_buttonOpenPalette.BorderStyleLeft = BorderStyles.None;
      this.m_buttonOpenPalette.BorderStyleRight = BorderStyles.None;
      this.m_buttonOpenPalette.BottomColorGradient = System.Drawing.Color.Empty;
      this.m_buttonOpenPalette.Checked = false;
      this.m_buttonOpenPalette.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
      this.m_buttonOpenPalette.Description = "";
      this.m_buttonOpenPalette.DisabledIcon = null;
      this.m_buttonOpenPalette.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
      this.m_buttonOpenPalette.Icon = null;
      this.m_buttonOpenPalette.IconMouseDown = null;
      this.m_buttonOpenPalette.IconMouseOver = null;
      this.m_buttonOpenPalette.Location = new System.Drawing.Point(132, 0);
      this.m_buttonOpenPalette.Margin = new System.Windows.Forms.Padding(0);
      this.m_buttonOpenPalette.Name = "m_buttonOpenPalette";
      this.m_buttonOpenPalette.Orientation = System.Windows.Forms.Orientation.Horizontal;
      this.m_buttonOpenPalette.ShowDialogIndicator = false;
      this.m_buttonOpenPalette.ShowSettingsIndicator = false;
      this.m_buttonOpenPalette.Size = new System.Drawing.Size(17, 19);
      this.m_buttonOpenPalette.Style = ButtonStyles.Flat;
      this.m_buttonOpenPalette.TabIndex = 5;
      this.m_buttonOpenPalette.TextAntiAlias = false;
      this.m_buttonOpenPalette.TextOffset = 0;
      this.m_buttonOpenPalette.UseVisualStyleBackColor = false;
      this.m_buttonOpenPalette.Click += new System.EventHandler(this.OpenPalleteHandler);
      // 
      // m_colorLabel
      // 
      this.m_colorLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.m_colorLabel.BackColor = System.Drawing.Color.Transparent;
      this.m_colorLabel.Location = new System.Drawing.Point(1, 1);
      this.m_colorLabel.Name = "m_colorLabel";
      this.m_colorLabel.Size = new System.Drawing.Size(134, 19);
      this.m_colorLabel.TabIndex = 6;
      this.m_colorLabel.Paint += new System.Windows.Forms.PaintEventHandler(this.ColorLabel_Paint);
      // 
      // m_labelCaption
      // 
      this.m_labelCaption.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.m_labelCaption.BackColor = System.Drawing.Color.Transparent;
      this.m_labelCaption.Location = new System.Drawing.Point(5, 3);
      this.m_labelCaption.Name = "m_labelCaption";
      this.m_labelCaption.Size = new System.Drawing.Size(131, 20);
      this.m_labelCaption.TabIndex = 6;
      this.m_labelCaption.Text = "Caption";
      this.m_labelCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // m_buttonReset
      // 
      this.m_buttonReset.AdvancedMode = false;
      this.m_buttonReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.m_buttonReset.AutoCheck = false;
      this.m_buttonReset.BackColor = System.Drawing.Color.Transparent;
      this.m_buttonReset.BackColorGradient = System.Drawing.Color.White;
      this.m_buttonReset.BorderStyleLeft = BorderStyles.Border;
      this.m_buttonReset.BorderStyleRight = BorderStyles.Border;
      this.m_buttonReset.BottomColorGradient = System.Drawing.Color.Empty;
      this.m_buttonReset.Checked = false;
      this.m_buttonReset.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
      this.m_buttonReset.Description = "";
      this.m_buttonReset.DisabledIcon = null;
      this.m_buttonReset.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
      this.m_buttonReset.Icon = null;
      this.m_buttonReset.IconMouseDown = null;
      this.m_buttonReset.IconMouseOver = null;
      this.m_buttonReset.Location = new System.Drawing.Point(138, 2);
      this.m_buttonReset.Margin = new System.Windows.Forms.Padding(0, 3, 3, 0);
      this.m_buttonReset.Name = "m_buttonReset";
      this.m_buttonReset.Orientation = System.Windows.Forms.Orientation.Horizontal;
      this.m_buttonReset.ShowDialogIndicator = false;
      this.m_buttonReset.ShowSettingsIndicator = false;
      this.m_buttonReset.Size = new System.Drawing.Size(17, 19);
      this.m_buttonReset.Style = ButtonStyles.Flat;
      this.m_buttonReset.TabIndex = 3;
      this.m_buttonReset.TextAntiAlias = false;
      this.m_buttonReset.TextOffset = 0;
      this.m_buttonReset.UseVisualStyleBackColor = false;
      this.m_buttonReset.Visible = false;
      this.m_buttonReset.Click += new System.EventHandler(this.ResetColorHandler);
      // 
      // AdvancedColorPicker
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
      this.BackColor = System.Drawing.Color.Transparent;
      this.Controls.Add(this.m_advancedPanel);
      this.Name = "AdvancedColorPicker";
      this.Size = new System.Drawing.Size(166, 49);
      this.SizeChanged += new System.EventHandler(this.AdvancedColorPicker_SizeChanged);
      this.m_advancedPanel.ResumeLayout(false);
      this.m_advancedPanelControls.ResumeLayout(false);
      this.m_panelComboboxContainer.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    #endregion

    private AdvancedLabel m_labelCaption;
    private AdvancedLabel m_colorLabel;
    private System.Windows.Forms.Panel m_panelComboboxContainer;
    private AdvancedPanel m_advancedPanel;
    private AdvancedPanel m_advancedPanelControls;
    private AdvancedButton m_buttonReset;
    private AdvancedButton m_buttonOpenPalette;
  }
}
