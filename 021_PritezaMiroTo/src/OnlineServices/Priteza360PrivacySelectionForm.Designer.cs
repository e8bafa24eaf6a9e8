namespace Priteza.MiroTo.OnlineServices
{
  partial class Priteza360PrivacySelectionForm
  {
    private System.ComponentModel.IContainer components = null;

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
      this.m_panelBottom = new Priteza.Framework.Skin.Controls.AdvancedPanel();
      this.m_buttonCancel = new Priteza.Framework.Skin.Controls.AdvancedButton();
      this.m_buttonOK = new Priteza.Framework.Skin.Controls.AdvancedButton();
      this.m_passwordLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
      this.m_comboBoxWhoCanWatchComboBox = new Priteza.Framework.Skin.Controls.AdvancedComboBox();
      this.m_textBoxPassword = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
      this.m_whoCanWatchLabel = new System.Windows.Forms.Label();
      this.m_panelMain = new Priteza.Framework.Skin.Controls.AdvancedPanel();
      this.m_panelBottom.SuspendLayout();
      this.m_panelMain.SuspendLayout();
      this.SuspendLayout();
      // 
      // m_panelBottom
      // 
      this.m_panelBottom.Advanced3DBorder = false;
      this.m_panelBottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
      this.m_panelBottom.BackColorGradient = System.Drawing.Color.White;
      this.m_panelBottom.BottomBorder = false;
      this.m_panelBottom.Controls.Add(this.m_buttonCancel);
      this.m_panelBottom.Controls.Add(this.m_buttonOK);
      this.m_panelBottom.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
      this.m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.m_panelBottom.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
      this.m_panelBottom.IgnoreSkin = false;
      this.m_panelBottom.IsCurrent = false;
      this.m_panelBottom.Location = new System.Drawing.Point(0, 300);
      this.m_panelBottom.Margin = new System.Windows.Forms.Padding(6);
      this.m_panelBottom.Name = "m_panelBottom";
      this.m_panelBottom.NeedPaintDeepness = false;
      this.m_panelBottom.Size = new System.Drawing.Size(810, 162);
      this.m_panelBottom.TabIndex = 2;
      this.m_panelBottom.TopBorder = false;
      this.m_panelBottom.UseGradient = false;
      // 
      // m_buttonCancel
      // 
      this.m_buttonCancel.ActiveTextColor = false;
      this.m_buttonCancel.AdvancedMode = false;
      this.m_buttonCancel.AutoCheck = false;
      this.m_buttonCancel.AutoScaleIcon = false;
      this.m_buttonCancel.BackColor = System.Drawing.Color.Transparent;
      this.m_buttonCancel.BackColorGradient = System.Drawing.Color.White;
      this.m_buttonCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.m_buttonCancel.BorderStyleLeft = default(Priteza.Framework.Skin.Controls.BorderStyles);
      this.m_buttonCancel.BorderStyleRight = default(Priteza.Framework.Skin.Controls.BorderStyles);
      this.m_buttonCancel.BottomColorGradient = System.Drawing.Color.Empty;
      this.m_buttonCancel.Checked = false;
      this.m_buttonCancel.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
      this.m_buttonCancel.Description = "";
      this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.m_buttonCancel.DisabledIcon = null;
      this.m_buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
      this.m_buttonCancel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
      this.m_buttonCancel.Icon = null;
      this.m_buttonCancel.IconID = null;
      this.m_buttonCancel.IconMouseDown = null;
      this.m_buttonCancel.IconMouseOver = null;
      this.m_buttonCancel.Id = null;
      this.m_buttonCancel.IgnoreSkin = false;
      this.m_buttonCancel.Location = new System.Drawing.Point(514, 0);
      this.m_buttonCancel.Margin = new System.Windows.Forms.Padding(6);
      this.m_buttonCancel.Name = "m_buttonCancel";
      this.m_buttonCancel.OneLine = false;
      this.m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
      this.m_buttonCancel.ShowDialogIndicator = false;
      this.m_buttonCancel.ShowMenuIndicator = false;
      this.m_buttonCancel.ShowSettingsIndicator = false;
      this.m_buttonCancel.Size = new System.Drawing.Size(148, 162);
      this.m_buttonCancel.Style = default(Priteza.Framework.Skin.Controls.ButtonStyles);
      this.m_buttonCancel.TabIndex = 1;
      this.m_buttonCancel.Text = "Cancel";
      this.m_buttonCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.m_buttonCancel.TextAntiAlias = false;
      this.m_buttonCancel.TextLineAlignment = System.Drawing.StringAlignment.Center;
      this.m_buttonCancel.TextOffset = 0;
      this.m_buttonCancel.UseOverline = false;
      this.m_buttonCancel.UseRightLine = false;
      this.m_buttonCancel.UseVisualStyleBackColor = false;
      this.m_buttonCancel.PriteZaControlUniqueID = null;
      // 
      // m_buttonOK
      // 
      this.m_buttonOK.ActiveTextColor = false;
      this.m_buttonOK.AdvancedMode = false;
      this.m_buttonOK.AutoCheck = false;
      this.m_buttonOK.AutoScaleIcon = false;
      this.m_buttonOK.BackColor = System.Drawing.Color.Transparent;
      this.m_buttonOK.BackColorGradient = System.Drawing.Color.White;
      this.m_buttonOK.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.m_buttonOK.BorderStyleLeft = default(Priteza.Framework.Skin.Controls.BorderStyles);
      this.m_buttonOK.BorderStyleRight = default(Priteza.Framework.Skin.Controls.BorderStyles);
      this.m_buttonOK.BottomColorGradient = System.Drawing.Color.Empty;
      this.m_buttonOK.Checked = false;
      this.m_buttonOK.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
      this.m_buttonOK.Description = "";
      this.m_buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.m_buttonOK.DisabledIcon = null;
      this.m_buttonOK.Dock = System.Windows.Forms.DockStyle.Right;
      this.m_buttonOK.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
      this.m_buttonOK.Icon = null;
      this.m_buttonOK.IconID = null;
      this.m_buttonOK.IconMouseDown = null;
      this.m_buttonOK.IconMouseOver = null;
      this.m_buttonOK.Id = null;
      this.m_buttonOK.IgnoreSkin = false;
      this.m_buttonOK.Location = new System.Drawing.Point(662, 0);
      this.m_buttonOK.Margin = new System.Windows.Forms.Padding(6);
      this.m_buttonOK.Name = "m_buttonOK";
      this.m_buttonOK.OneLine = false;
      this.m_buttonOK.Orientation = System.Windows.Forms.Orientation.Horizontal;
      this.m_buttonOK.ShowDialogIndicator = false;
      this.m_buttonOK.ShowMenuIndicator = false;
      this.m_buttonOK.ShowSettingsIndicator = false;
      this.m_buttonOK.Size = new System.Drawing.Size(148, 162);
      this.m_buttonOK.Style = default(Priteza.Framework.Skin.Controls.ButtonStyles);
      this.m_buttonOK.TabIndex = 2;
      this.m_buttonOK.Text = "Ok";
      this.m_buttonOK.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.m_buttonOK.TextAntiAlias = false;
      this.m_buttonOK.TextLineAlignment = System.Drawing.StringAlignment.Center;
      this.m_buttonOK.TextOffset = 0;
      this.m_buttonOK.UseOverline = false;
      this.m_buttonOK.UseRightLine = false;
      this.m_buttonOK.UseVisualStyleBackColor = false;
      this.m_buttonOK.PriteZaControlUniqueID = null;
      // 
      // m_passwordLabel
      // 
      this.m_passwordLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
      this.m_passwordLabel.Location = new System.Drawing.Point(72, 140);
      this.m_passwordLabel.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
      this.m_passwordLabel.Name = "m_passwordLabel";
      this.m_passwordLabel.Size = new System.Drawing.Size(568, 41);
      this.m_passwordLabel.TabIndex = 16;
      this.m_passwordLabel.Text = "Password:";
      this.m_passwordLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
      this.m_passwordLabel.Visible = false;
      // 
      // m_comboBoxWhoCanWatchComboBox
      // 
      this.m_comboBoxWhoCanWatchComboBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(215)))), ((int)(((byte)(215)))));
      this.m_comboBoxWhoCanWatchComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      this.m_comboBoxWhoCanWatchComboBox.DrawText = true;
      this.m_comboBoxWhoCanWatchComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.m_comboBoxWhoCanWatchComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.m_comboBoxWhoCanWatchComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
      this.m_comboBoxWhoCanWatchComboBox.FormattingEnabled = true;
      this.m_comboBoxWhoCanWatchComboBox.ItemImageShift = 0;
      this.m_comboBoxWhoCanWatchComboBox.ItemTextShift = 0F;
      this.m_comboBoxWhoCanWatchComboBox.Location = new System.Drawing.Point(78, 101);
      this.m_comboBoxWhoCanWatchComboBox.Margin = new System.Windows.Forms.Padding(6);
      this.m_comboBoxWhoCanWatchComboBox.Name = "m_comboBoxWhoCanWatchComboBox";
      this.m_comboBoxWhoCanWatchComboBox.Size = new System.Drawing.Size(558, 33);
      this.m_comboBoxWhoCanWatchComboBox.TabIndex = 15;
      this.m_comboBoxWhoCanWatchComboBox.SelectedIndexChanged += new System.EventHandler(this.m_comboBoxWhoCanWatchComboBox_SelectedIndexChanged);
      // 
      // m_textBoxPassword
      // 
      this.m_textBoxPassword.DrawHover = true;
      this.m_textBoxPassword.Location = new System.Drawing.Point(78, 192);
      this.m_textBoxPassword.MinimumSize = new System.Drawing.Size(200, 20);
      this.m_textBoxPassword.Name = "m_textBoxPassword";
      this.m_textBoxPassword.Size = new System.Drawing.Size(562, 31);
      this.m_textBoxPassword.TabIndex = 14;
      this.m_textBoxPassword.UseSystemPasswordChar = true;
      this.m_textBoxPassword.Visible = false;
      // 
      // m_whoCanWatchLabel
      // 
      this.m_whoCanWatchLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.m_whoCanWatchLabel.Location = new System.Drawing.Point(72, 29);
      this.m_whoCanWatchLabel.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
      this.m_whoCanWatchLabel.Name = "m_whoCanWatchLabel";
      this.m_whoCanWatchLabel.Size = new System.Drawing.Size(590, 54);
      this.m_whoCanWatchLabel.TabIndex = 13;
      this.m_whoCanWatchLabel.Text = "Who can watch this PriteZa360 item?";
      this.m_whoCanWatchLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
      // 
      // m_panelMain
      // 
      this.m_panelMain.Advanced3DBorder = false;
      this.m_panelMain.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
      this.m_panelMain.BackColorGradient = System.Drawing.Color.White;
      this.m_panelMain.BottomBorder = false;
      this.m_panelMain.Controls.Add(this.m_whoCanWatchLabel);
      this.m_panelMain.Controls.Add(this.m_passwordLabel);
      this.m_panelMain.Controls.Add(this.m_textBoxPassword);
      this.m_panelMain.Controls.Add(this.m_comboBoxWhoCanWatchComboBox);
      this.m_panelMain.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
      this.m_panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
      this.m_panelMain.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
      this.m_panelMain.IgnoreSkin = false;
      this.m_panelMain.IsCurrent = false;
      this.m_panelMain.Location = new System.Drawing.Point(0, 0);
      this.m_panelMain.Margin = new System.Windows.Forms.Padding(6);
      this.m_panelMain.Name = "m_panelMain";
      this.m_panelMain.NeedPaintDeepness = false;
      this.m_panelMain.Size = new System.Drawing.Size(810, 300);
      this.m_panelMain.TabIndex = 17;
      this.m_panelMain.TopBorder = false;
      this.m_panelMain.UseGradient = false;
      // 
      // Priteza360PrivacySelectionForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.m_buttonCancel;
      this.ClientSize = new System.Drawing.Size(810, 462);
      this.Controls.Add(this.m_panelMain);
      this.Controls.Add(this.m_panelBottom);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      this.Name = "Priteza360PrivacySelectionForm";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Priteza360 Privacy";
      this.m_panelBottom.ResumeLayout(false);
      this.m_panelMain.ResumeLayout(false);
      this.m_panelMain.PerformLayout();
      this.ResumeLayout(false);

    }

    #endregion

    private Priteza.Framework.Skin.Controls.AdvancedPanel m_panelBottom;
    private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonCancel;
    private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonOK;
    private Priteza.Framework.Skin.Controls.AdvancedLabel m_passwordLabel;
    private Priteza.Framework.Skin.Controls.AdvancedComboBox m_comboBoxWhoCanWatchComboBox;
    private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBoxPassword;
    private System.Windows.Forms.Label m_whoCanWatchLabel;
    private Priteza.Framework.Skin.Controls.AdvancedPanel m_panelMain;
  }
}
