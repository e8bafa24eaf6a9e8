namespace Priteza.Framework.Skin.Controls
{
  partial class AdvancedRadioItemControl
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
      this.m_checkBox = new System.Windows.Forms.RadioButton();
      this.m_label = new System.Windows.Forms.Label();
      this.m_panelIcon = new System.Windows.Forms.Panel();
      this.SuspendLayout();
      // 
      // m_checkBox
      // 
      this.m_checkBox.Location = new System.Drawing.Point(4, 4);
      this.m_checkBox.Name = "m_checkBox";
      this.m_checkBox.Size = new System.Drawing.Size(24, 30);
      this.m_checkBox.TabIndex = 0;
      this.m_checkBox.UseVisualStyleBackColor = true;
      this.m_checkBox.CheckedChanged += new System.EventHandler(this.m_checkBox_CheckedChanged);
      this.m_checkBox.MouseEnter += new System.EventHandler(this.MouseEnteredHandler);
      this.m_checkBox.MouseLeave += new System.EventHandler(this.MouseLeavedHandler);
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
      this.m_label.Click += new System.EventHandler(this.m_label_Click);
      this.m_label.MouseEnter += new System.EventHandler(this.MouseEnteredHandler);
      this.m_label.MouseLeave += new System.EventHandler(this.MouseLeavedHandler);
      // 
      // m_panelIcon
      // 
      this.m_panelIcon.Location = new System.Drawing.Point(22, 5);
      this.m_panelIcon.Margin = new System.Windows.Forms.Padding(0);
      this.m_panelIcon.Name = "m_panelIcon";
      this.m_panelIcon.Size = new System.Drawing.Size(32, 31);
      this.m_panelIcon.TabIndex = 3;
      this.m_panelIcon.Click += new System.EventHandler(this.m_label_Click);
      this.m_panelIcon.Paint += new System.Windows.Forms.PaintEventHandler(this.panelIcon_Paint);
      this.m_panelIcon.MouseEnter += new System.EventHandler(this.MouseEnteredHandler);
      this.m_panelIcon.MouseLeave += new System.EventHandler(this.MouseLeavedHandler);
      // 
      // AdvancedRadioItemControl
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
      this.Controls.Add(this.m_panelIcon);
      this.Controls.Add(this.m_label);
      this.Controls.Add(this.m_checkBox);
      this.Name = "AdvancedItemControl";
      this.Size = new System.Drawing.Size(200, 40);
      this.Click += new System.EventHandler(this.m_label_Click);
      this.MouseEnter += new System.EventHandler(this.MouseEnteredHandler);
      this.MouseLeave += new System.EventHandler(this.MouseLeavedHandler);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    private System.Windows.Forms.Panel m_panelIcon;
    private System.Windows.Forms.Label m_label;
    private System.Windows.Forms.RadioButton m_checkBox;
  }
}
