namespace SanitaryBrowser
{
  partial class IdmOptionPropertiesForm
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.m_panelBottom = new System.Windows.Forms.Panel();
      this.m_buttonCancel = new Priteza.Framework.Skin.Controls.AdvancedButton();
      this.m_buttonOk = new Priteza.Framework.Skin.Controls.AdvancedButton();
      this.m_textBoxGlobalDetailInfo = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
      this.advancedLabel3 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
      this.m_textBoxFRONT_APPEARANCE_NO = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
      this.m_LabelFRONT_APPEARANCE_NO = new Priteza.Framework.Skin.Controls.AdvancedLabel();
      this.m_textBoxHANDLE_POSITION_NO = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
      this.advancedLabel2 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
      this.m_textBoxHANDLE_ORIENTATION_NO = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
      this.advancedLabel1 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
      this.m_textBoxForm = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
      this.m_labelForm = new Priteza.Framework.Skin.Controls.AdvancedLabel();
      this.m_textBoxMaterial = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
      this.m_labelMaterial = new Priteza.Framework.Skin.Controls.AdvancedLabel();
      this.m_textBoxStyle = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
      this.m_labelStyle = new Priteza.Framework.Skin.Controls.AdvancedLabel();
      this.m_textBoxName = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
      this.m_nameLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
      this.m_LabelOptionKey = new Priteza.Framework.Skin.Controls.AdvancedLabel();
      this.m_textBoxOptionKey = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
      this.m_buttonSelectMaterial = new Priteza.Framework.Skin.Controls.AdvancedButton();
      this.m_pictureBoxMaterial = new System.Windows.Forms.PictureBox();
      this.m_buttonDelete = new Priteza.Framework.Skin.Controls.AdvancedButton();
      this.m_buttonDeleteStyle = new Priteza.Framework.Skin.Controls.AdvancedButton();
      this.m_pictureBoxStyle = new System.Windows.Forms.PictureBox();
      this.m_buttonSelectStyle = new Priteza.Framework.Skin.Controls.AdvancedButton();
      this.advancedLabel4 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
      this.advancedLabel5 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
      this.advancedLabel6 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
      this.m_pictureBoxOptionType = new System.Windows.Forms.PictureBox();
      this.m_labelOptionType = new Priteza.Framework.Skin.Controls.AdvancedLabel();
      this.advancedLabel7 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
      this.advancedButton1 = new Priteza.Framework.Skin.Controls.AdvancedButton();
      this.m_pictureBoxGeometryPreview = new System.Windows.Forms.PictureBox();
      this.advancedButton2 = new Priteza.Framework.Skin.Controls.AdvancedButton();
      this.advancedTextBox1 = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
      this.advancedLabel8 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
      this.m_panelProperties = new System.Windows.Forms.Panel();
      this.m_panelBottom.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxMaterial)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxStyle)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxOptionType)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxGeometryPreview)).BeginInit();
      this.m_panelProperties.SuspendLayout();
      this.SuspendLayout();
      // 
      // m_panelBottom
      // 
      this.m_panelBottom.Controls.Add(this.m_buttonCancel);
      this.m_panelBottom.Controls.Add(this.m_buttonOk);
      this.m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.m_panelBottom.Location = new System.Drawing.Point(0, 645);
      this.m_panelBottom.Name = "m_panelBottom";
      this.m_panelBottom.Size = new System.Drawing.Size(514, 72);
      this.m_panelBottom.TabIndex = 2;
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
      this.m_buttonCancel.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
      this.m_buttonCancel.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
      this.m_buttonCancel.BottomColorGradient = System.Drawing.Color.Empty;
      this.m_buttonCancel.Checked = false;
      this.m_buttonCancel.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
      this.m_buttonCancel.Description = "";
      this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.m_buttonCancel.DisabledIcon = null;
      this.m_buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
      this.m_buttonCancel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
      this.m_buttonCancel.Icon = null;
      this.m_buttonCancel.IconMouseDown = null;
      this.m_buttonCancel.IconMouseOver = null;
      this.m_buttonCancel.Id = null;
      this.m_buttonCancel.IgnoreSkin = false;
      this.m_buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.m_buttonCancel.Location = new System.Drawing.Point(370, 0);
      this.m_buttonCancel.Name = "m_buttonCancel";
      this.m_buttonCancel.OneLine = false;
      this.m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
      this.m_buttonCancel.ShowDialogIndicator = false;
      this.m_buttonCancel.ShowMenuIndicator = false;
      this.m_buttonCancel.ShowSettingsIndicator = false;
      this.m_buttonCancel.Size = new System.Drawing.Size(72, 72);
      this.m_buttonCancel.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
      this.m_buttonCancel.TabIndex = 6;
      this.m_buttonCancel.Text = "Cancel";
      this.m_buttonCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.m_buttonCancel.TextAntiAlias = false;
      this.m_buttonCancel.TextOffset = 0;
      this.m_buttonCancel.UseOverline = false;
      this.m_buttonCancel.UseRightLine = false;
      this.m_buttonCancel.UseVisualStyleBackColor = false;
      // 
      // m_buttonOk
      // 
      this.m_buttonOk.ActiveTextColor = false;
      this.m_buttonOk.AdvancedMode = false;
      this.m_buttonOk.AutoCheck = false;
      this.m_buttonOk.AutoScaleIcon = false;
      this.m_buttonOk.BackColor = System.Drawing.Color.Transparent;
      this.m_buttonOk.BackColorGradient = System.Drawing.Color.White;
      this.m_buttonOk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.m_buttonOk.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
      this.m_buttonOk.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
      this.m_buttonOk.BottomColorGradient = System.Drawing.Color.Empty;
      this.m_buttonOk.Checked = false;
      this.m_buttonOk.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
      this.m_buttonOk.Description = "";
      this.m_buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.m_buttonOk.DisabledIcon = null;
      this.m_buttonOk.Dock = System.Windows.Forms.DockStyle.Right;
      this.m_buttonOk.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
      this.m_buttonOk.Icon = null;
      this.m_buttonOk.IconMouseDown = null;
      this.m_buttonOk.IconMouseOver = null;
      this.m_buttonOk.Id = null;
      this.m_buttonOk.IgnoreSkin = false;
      this.m_buttonOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.m_buttonOk.Location = new System.Drawing.Point(442, 0);
      this.m_buttonOk.Name = "m_buttonOk";
      this.m_buttonOk.OneLine = false;
      this.m_buttonOk.Orientation = System.Windows.Forms.Orientation.Horizontal;
      this.m_buttonOk.ShowDialogIndicator = false;
      this.m_buttonOk.ShowMenuIndicator = false;
      this.m_buttonOk.ShowSettingsIndicator = false;
      this.m_buttonOk.Size = new System.Drawing.Size(72, 72);
      this.m_buttonOk.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
      this.m_buttonOk.TabIndex = 5;
      this.m_buttonOk.Text = "OK";
      this.m_buttonOk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.m_buttonOk.TextAntiAlias = false;
      this.m_buttonOk.TextOffset = 0;
      this.m_buttonOk.UseOverline = false;
      this.m_buttonOk.UseRightLine = false;
      this.m_buttonOk.UseVisualStyleBackColor = false;
      // 
      // m_textBoxGlobalDetailInfo
      // 
      this.m_textBoxGlobalDetailInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.m_textBoxGlobalDetailInfo.DrawHover = true;
      this.m_textBoxGlobalDetailInfo.Location = new System.Drawing.Point(184, 589);
      this.m_textBoxGlobalDetailInfo.MinimumSize = new System.Drawing.Size(100, 20);
      this.m_textBoxGlobalDetailInfo.Name = "m_textBoxGlobalDetailInfo";
      this.m_textBoxGlobalDetailInfo.Size = new System.Drawing.Size(294, 20);
      this.m_textBoxGlobalDetailInfo.TabIndex = 112;
      // 
      // advancedLabel3
      // 
      this.advancedLabel3.BackColor = System.Drawing.Color.Transparent;
      this.advancedLabel3.Location = new System.Drawing.Point(22, 589);
      this.advancedLabel3.Name = "advancedLabel3";
      this.advancedLabel3.Size = new System.Drawing.Size(150, 16);
      this.advancedLabel3.TabIndex = 113;
      this.advancedLabel3.Text = "Global Detail Info";
      this.advancedLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // m_textBoxFRONT_APPEARANCE_NO
      // 
      this.m_textBoxFRONT_APPEARANCE_NO.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.m_textBoxFRONT_APPEARANCE_NO.DrawHover = true;
      this.m_textBoxFRONT_APPEARANCE_NO.Location = new System.Drawing.Point(184, 558);
      this.m_textBoxFRONT_APPEARANCE_NO.MinimumSize = new System.Drawing.Size(100, 20);
      this.m_textBoxFRONT_APPEARANCE_NO.Name = "m_textBoxFRONT_APPEARANCE_NO";
      this.m_textBoxFRONT_APPEARANCE_NO.Size = new System.Drawing.Size(294, 20);
      this.m_textBoxFRONT_APPEARANCE_NO.TabIndex = 110;
      // 
      // m_LabelFRONT_APPEARANCE_NO
      // 
      this.m_LabelFRONT_APPEARANCE_NO.BackColor = System.Drawing.Color.Transparent;
      this.m_LabelFRONT_APPEARANCE_NO.Location = new System.Drawing.Point(4, 558);
      this.m_LabelFRONT_APPEARANCE_NO.Name = "m_LabelFRONT_APPEARANCE_NO";
      this.m_LabelFRONT_APPEARANCE_NO.Size = new System.Drawing.Size(168, 16);
      this.m_LabelFRONT_APPEARANCE_NO.TabIndex = 111;
      this.m_LabelFRONT_APPEARANCE_NO.Text = "FRONT_APPEARANCE_NO";
      this.m_LabelFRONT_APPEARANCE_NO.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // m_textBoxHANDLE_POSITION_NO
      // 
      this.m_textBoxHANDLE_POSITION_NO.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.m_textBoxHANDLE_POSITION_NO.DrawHover = true;
      this.m_textBoxHANDLE_POSITION_NO.Location = new System.Drawing.Point(184, 527);
      this.m_textBoxHANDLE_POSITION_NO.MinimumSize = new System.Drawing.Size(100, 20);
      this.m_textBoxHANDLE_POSITION_NO.Name = "m_textBoxHANDLE_POSITION_NO";
      this.m_textBoxHANDLE_POSITION_NO.Size = new System.Drawing.Size(294, 20);
      this.m_textBoxHANDLE_POSITION_NO.TabIndex = 108;
      // 
      // advancedLabel2
      // 
      this.advancedLabel2.BackColor = System.Drawing.Color.Transparent;
      this.advancedLabel2.Location = new System.Drawing.Point(22, 527);
      this.advancedLabel2.Name = "advancedLabel2";
      this.advancedLabel2.Size = new System.Drawing.Size(150, 16);
      this.advancedLabel2.TabIndex = 109;
      this.advancedLabel2.Text = "HANDLE_POSITION_NO";
      this.advancedLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // m_textBoxHANDLE_ORIENTATION_NO
      // 
      this.m_textBoxHANDLE_ORIENTATION_NO.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.m_textBoxHANDLE_ORIENTATION_NO.DrawHover = true;
      this.m_textBoxHANDLE_ORIENTATION_NO.Location = new System.Drawing.Point(184, 498);
      this.m_textBoxHANDLE_ORIENTATION_NO.MinimumSize = new System.Drawing.Size(100, 20);
      this.m_textBoxHANDLE_ORIENTATION_NO.Name = "m_textBoxHANDLE_ORIENTATION_NO";
      this.m_textBoxHANDLE_ORIENTATION_NO.Size = new System.Drawing.Size(294, 20);
      this.m_textBoxHANDLE_ORIENTATION_NO.TabIndex = 106;
      // 
      // advancedLabel1
      // 
      this.advancedLabel1.BackColor = System.Drawing.Color.Transparent;
      this.advancedLabel1.Location = new System.Drawing.Point(4, 498);
      this.advancedLabel1.Name = "advancedLabel1";
      this.advancedLabel1.Size = new System.Drawing.Size(168, 16);
      this.advancedLabel1.TabIndex = 107;
      this.advancedLabel1.Text = "HANDLE_ORIENTATION_NO";
      this.advancedLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // m_textBoxForm
      // 
      this.m_textBoxForm.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.m_textBoxForm.DrawHover = true;
      this.m_textBoxForm.Location = new System.Drawing.Point(184, 467);
      this.m_textBoxForm.MinimumSize = new System.Drawing.Size(100, 20);
      this.m_textBoxForm.Name = "m_textBoxForm";
      this.m_textBoxForm.Size = new System.Drawing.Size(294, 20);
      this.m_textBoxForm.TabIndex = 104;
      // 
      // m_labelForm
      // 
      this.m_labelForm.BackColor = System.Drawing.Color.Transparent;
      this.m_labelForm.Location = new System.Drawing.Point(42, 467);
      this.m_labelForm.Name = "m_labelForm";
      this.m_labelForm.Size = new System.Drawing.Size(132, 16);
      this.m_labelForm.TabIndex = 105;
      this.m_labelForm.Text = "From";
      this.m_labelForm.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // m_textBoxMaterial
      // 
      this.m_textBoxMaterial.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.m_textBoxMaterial.DrawHover = true;
      this.m_textBoxMaterial.Location = new System.Drawing.Point(184, 109);
      this.m_textBoxMaterial.MinimumSize = new System.Drawing.Size(100, 20);
      this.m_textBoxMaterial.Name = "m_textBoxMaterial";
      this.m_textBoxMaterial.ReadOnly = true;
      this.m_textBoxMaterial.Size = new System.Drawing.Size(294, 20);
      this.m_textBoxMaterial.TabIndex = 102;
      // 
      // m_labelMaterial
      // 
      this.m_labelMaterial.BackColor = System.Drawing.Color.Transparent;
      this.m_labelMaterial.Location = new System.Drawing.Point(42, 109);
      this.m_labelMaterial.Name = "m_labelMaterial";
      this.m_labelMaterial.Size = new System.Drawing.Size(132, 16);
      this.m_labelMaterial.TabIndex = 103;
      this.m_labelMaterial.Text = "Material";
      this.m_labelMaterial.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // m_textBoxStyle
      // 
      this.m_textBoxStyle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.m_textBoxStyle.DrawHover = true;
      this.m_textBoxStyle.Location = new System.Drawing.Point(184, 235);
      this.m_textBoxStyle.MinimumSize = new System.Drawing.Size(100, 20);
      this.m_textBoxStyle.Name = "m_textBoxStyle";
      this.m_textBoxStyle.ReadOnly = true;
      this.m_textBoxStyle.Size = new System.Drawing.Size(294, 20);
      this.m_textBoxStyle.TabIndex = 100;
      // 
      // m_labelStyle
      // 
      this.m_labelStyle.BackColor = System.Drawing.Color.Transparent;
      this.m_labelStyle.Location = new System.Drawing.Point(42, 235);
      this.m_labelStyle.Name = "m_labelStyle";
      this.m_labelStyle.Size = new System.Drawing.Size(132, 16);
      this.m_labelStyle.TabIndex = 101;
      this.m_labelStyle.Text = "Style";
      this.m_labelStyle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // m_textBoxName
      // 
      this.m_textBoxName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.m_textBoxName.DrawHover = true;
      this.m_textBoxName.Location = new System.Drawing.Point(184, 81);
      this.m_textBoxName.MinimumSize = new System.Drawing.Size(100, 20);
      this.m_textBoxName.Name = "m_textBoxName";
      this.m_textBoxName.Size = new System.Drawing.Size(294, 20);
      this.m_textBoxName.TabIndex = 97;
      // 
      // m_nameLabel
      // 
      this.m_nameLabel.BackColor = System.Drawing.Color.Transparent;
      this.m_nameLabel.Location = new System.Drawing.Point(46, 81);
      this.m_nameLabel.Name = "m_nameLabel";
      this.m_nameLabel.Size = new System.Drawing.Size(126, 16);
      this.m_nameLabel.TabIndex = 99;
      this.m_nameLabel.Text = "Name";
      this.m_nameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // m_LabelOptionKey
      // 
      this.m_LabelOptionKey.BackColor = System.Drawing.Color.Transparent;
      this.m_LabelOptionKey.Location = new System.Drawing.Point(4, 53);
      this.m_LabelOptionKey.Name = "m_LabelOptionKey";
      this.m_LabelOptionKey.Size = new System.Drawing.Size(168, 16);
      this.m_LabelOptionKey.TabIndex = 98;
      this.m_LabelOptionKey.Text = "Option Key";
      this.m_LabelOptionKey.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // m_textBoxOptionKey
      // 
      this.m_textBoxOptionKey.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.m_textBoxOptionKey.DrawHover = true;
      this.m_textBoxOptionKey.Location = new System.Drawing.Point(184, 52);
      this.m_textBoxOptionKey.MinimumSize = new System.Drawing.Size(100, 20);
      this.m_textBoxOptionKey.Name = "m_textBoxOptionKey";
      this.m_textBoxOptionKey.Size = new System.Drawing.Size(294, 20);
      this.m_textBoxOptionKey.TabIndex = 96;
      // 
      // m_buttonSelectMaterial
      // 
      this.m_buttonSelectMaterial.ActiveTextColor = false;
      this.m_buttonSelectMaterial.AdvancedMode = false;
      this.m_buttonSelectMaterial.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.m_buttonSelectMaterial.AutoCheck = false;
      this.m_buttonSelectMaterial.AutoScaleIcon = false;
      this.m_buttonSelectMaterial.BackColor = System.Drawing.Color.Transparent;
      this.m_buttonSelectMaterial.BackColorGradient = System.Drawing.Color.White;
      this.m_buttonSelectMaterial.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.m_buttonSelectMaterial.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
      this.m_buttonSelectMaterial.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
      this.m_buttonSelectMaterial.BottomColorGradient = System.Drawing.Color.Empty;
      this.m_buttonSelectMaterial.Checked = false;
      this.m_buttonSelectMaterial.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
      this.m_buttonSelectMaterial.Description = "";
      this.m_buttonSelectMaterial.DisabledIcon = null;
      this.m_buttonSelectMaterial.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.m_buttonSelectMaterial.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
      this.m_buttonSelectMaterial.Icon = null;
      this.m_buttonSelectMaterial.IconMouseDown = null;
      this.m_buttonSelectMaterial.IconMouseOver = null;
      this.m_buttonSelectMaterial.Id = null;
      this.m_buttonSelectMaterial.IgnoreSkin = false;
      this.m_buttonSelectMaterial.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.m_buttonSelectMaterial.Location = new System.Drawing.Point(375, 144);
      this.m_buttonSelectMaterial.Name = "m_buttonSelectMaterial";
      this.m_buttonSelectMaterial.OneLine = false;
      this.m_buttonSelectMaterial.Orientation = System.Windows.Forms.Orientation.Horizontal;
      this.m_buttonSelectMaterial.ShowDialogIndicator = false;
      this.m_buttonSelectMaterial.ShowMenuIndicator = false;
      this.m_buttonSelectMaterial.ShowSettingsIndicator = false;
      this.m_buttonSelectMaterial.Size = new System.Drawing.Size(103, 29);
      this.m_buttonSelectMaterial.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
      this.m_buttonSelectMaterial.TabIndex = 114;
      this.m_buttonSelectMaterial.Text = "Select";
      this.m_buttonSelectMaterial.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.m_buttonSelectMaterial.TextAntiAlias = false;
      this.m_buttonSelectMaterial.TextOffset = 0;
      this.m_buttonSelectMaterial.UseOverline = false;
      this.m_buttonSelectMaterial.UseRightLine = false;
      this.m_buttonSelectMaterial.UseVisualStyleBackColor = false;
      this.m_buttonSelectMaterial.Click += new System.EventHandler(this.m_buttonSelectMaterial_Click);
      // 
      // m_pictureBoxMaterial
      // 
      this.m_pictureBoxMaterial.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.m_pictureBoxMaterial.Location = new System.Drawing.Point(184, 137);
      this.m_pictureBoxMaterial.Margin = new System.Windows.Forms.Padding(2);
      this.m_pictureBoxMaterial.Name = "m_pictureBoxMaterial";
      this.m_pictureBoxMaterial.Size = new System.Drawing.Size(176, 85);
      this.m_pictureBoxMaterial.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
      this.m_pictureBoxMaterial.TabIndex = 115;
      this.m_pictureBoxMaterial.TabStop = false;
      this.m_pictureBoxMaterial.Click += new System.EventHandler(this.m_pictureBoxMaterial_Click);
      // 
      // m_buttonDelete
      // 
      this.m_buttonDelete.ActiveTextColor = false;
      this.m_buttonDelete.AdvancedMode = false;
      this.m_buttonDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.m_buttonDelete.AutoCheck = false;
      this.m_buttonDelete.AutoScaleIcon = false;
      this.m_buttonDelete.BackColor = System.Drawing.Color.Transparent;
      this.m_buttonDelete.BackColorGradient = System.Drawing.Color.White;
      this.m_buttonDelete.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.m_buttonDelete.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
      this.m_buttonDelete.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
      this.m_buttonDelete.BottomColorGradient = System.Drawing.Color.Empty;
      this.m_buttonDelete.Checked = false;
      this.m_buttonDelete.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
      this.m_buttonDelete.Description = "";
      this.m_buttonDelete.DisabledIcon = null;
      this.m_buttonDelete.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.m_buttonDelete.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
      this.m_buttonDelete.Icon = null;
      this.m_buttonDelete.IconMouseDown = null;
      this.m_buttonDelete.IconMouseOver = null;
      this.m_buttonDelete.Id = null;
      this.m_buttonDelete.IgnoreSkin = false;
      this.m_buttonDelete.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.m_buttonDelete.Location = new System.Drawing.Point(375, 180);
      this.m_buttonDelete.Name = "m_buttonDelete";
      this.m_buttonDelete.OneLine = false;
      this.m_buttonDelete.Orientation = System.Windows.Forms.Orientation.Horizontal;
      this.m_buttonDelete.ShowDialogIndicator = false;
      this.m_buttonDelete.ShowMenuIndicator = false;
      this.m_buttonDelete.ShowSettingsIndicator = false;
      this.m_buttonDelete.Size = new System.Drawing.Size(103, 29);
      this.m_buttonDelete.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
      this.m_buttonDelete.TabIndex = 116;
      this.m_buttonDelete.Text = "Delete";
      this.m_buttonDelete.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.m_buttonDelete.TextAntiAlias = false;
      this.m_buttonDelete.TextOffset = 0;
      this.m_buttonDelete.UseOverline = false;
      this.m_buttonDelete.UseRightLine = false;
      this.m_buttonDelete.UseVisualStyleBackColor = false;
      this.m_buttonDelete.Click += new System.EventHandler(this.m_buttonDelete_Click);
      // 
      // m_buttonDeleteStyle
      // 
      this.m_buttonDeleteStyle.ActiveTextColor = false;
      this.m_buttonDeleteStyle.AdvancedMode = false;
      this.m_buttonDeleteStyle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.m_buttonDeleteStyle.AutoCheck = false;
      this.m_buttonDeleteStyle.AutoScaleIcon = false;
      this.m_buttonDeleteStyle.BackColor = System.Drawing.Color.Transparent;
      this.m_buttonDeleteStyle.BackColorGradient = System.Drawing.Color.White;
      this.m_buttonDeleteStyle.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.m_buttonDeleteStyle.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
      this.m_buttonDeleteStyle.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
      this.m_buttonDeleteStyle.BottomColorGradient = System.Drawing.Color.Empty;
      this.m_buttonDeleteStyle.Checked = false;
      this.m_buttonDeleteStyle.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
      this.m_buttonDeleteStyle.Description = "";
      this.m_buttonDeleteStyle.DisabledIcon = null;
      this.m_buttonDeleteStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.m_buttonDeleteStyle.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
      this.m_buttonDeleteStyle.Icon = null;
      this.m_buttonDeleteStyle.IconMouseDown = null;
      this.m_buttonDeleteStyle.IconMouseOver = null;
      this.m_buttonDeleteStyle.Id = null;
      this.m_buttonDeleteStyle.IgnoreSkin = false;
      this.m_buttonDeleteStyle.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.m_buttonDeleteStyle.Location = new System.Drawing.Point(375, 294);
      this.m_buttonDeleteStyle.Name = "m_buttonDeleteStyle";
      this.m_buttonDeleteStyle.OneLine = false;
      this.m_buttonDeleteStyle.Orientation = System.Windows.Forms.Orientation.Horizontal;
      this.m_buttonDeleteStyle.ShowDialogIndicator = false;
      this.m_buttonDeleteStyle.ShowMenuIndicator = false;
      this.m_buttonDeleteStyle.ShowSettingsIndicator = false;
      this.m_buttonDeleteStyle.Size = new System.Drawing.Size(103, 29);
      this.m_buttonDeleteStyle.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
      this.m_buttonDeleteStyle.TabIndex = 119;
      this.m_buttonDeleteStyle.Text = "Delete";
      this.m_buttonDeleteStyle.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.m_buttonDeleteStyle.TextAntiAlias = false;
      this.m_buttonDeleteStyle.TextOffset = 0;
      this.m_buttonDeleteStyle.UseOverline = false;
      this.m_buttonDeleteStyle.UseRightLine = false;
      this.m_buttonDeleteStyle.UseVisualStyleBackColor = false;
      this.m_buttonDeleteStyle.Click += new System.EventHandler(this.m_buttonDeleteStyle_Click);
      // 
      // m_pictureBoxStyle
      // 
      this.m_pictureBoxStyle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.m_pictureBoxStyle.Location = new System.Drawing.Point(184, 258);
      this.m_pictureBoxStyle.Margin = new System.Windows.Forms.Padding(2);
      this.m_pictureBoxStyle.Name = "m_pictureBoxStyle";
      this.m_pictureBoxStyle.Size = new System.Drawing.Size(176, 76);
      this.m_pictureBoxStyle.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
      this.m_pictureBoxStyle.TabIndex = 118;
      this.m_pictureBoxStyle.TabStop = false;
      this.m_pictureBoxStyle.Click += new System.EventHandler(this.m_pictureBoxStyle_Click);
      // 
      // m_buttonSelectStyle
      // 
      this.m_buttonSelectStyle.ActiveTextColor = false;
      this.m_buttonSelectStyle.AdvancedMode = false;
      this.m_buttonSelectStyle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.m_buttonSelectStyle.AutoCheck = false;
      this.m_buttonSelectStyle.AutoScaleIcon = false;
      this.m_buttonSelectStyle.BackColor = System.Drawing.Color.Transparent;
      this.m_buttonSelectStyle.BackColorGradient = System.Drawing.Color.White;
      this.m_buttonSelectStyle.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.m_buttonSelectStyle.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
      this.m_buttonSelectStyle.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
      this.m_buttonSelectStyle.BottomColorGradient = System.Drawing.Color.Empty;
      this.m_buttonSelectStyle.Checked = false;
      this.m_buttonSelectStyle.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
      this.m_buttonSelectStyle.Description = "";
      this.m_buttonSelectStyle.DisabledIcon = null;
      this.m_buttonSelectStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.m_buttonSelectStyle.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
      this.m_buttonSelectStyle.Icon = null;
      this.m_buttonSelectStyle.IconMouseDown = null;
      this.m_buttonSelectStyle.IconMouseOver = null;
      this.m_buttonSelectStyle.Id = null;
      this.m_buttonSelectStyle.IgnoreSkin = false;
      this.m_buttonSelectStyle.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.m_buttonSelectStyle.Location = new System.Drawing.Point(375, 258);
      this.m_buttonSelectStyle.Name = "m_buttonSelectStyle";
      this.m_buttonSelectStyle.OneLine = false;
      this.m_buttonSelectStyle.Orientation = System.Windows.Forms.Orientation.Horizontal;
      this.m_buttonSelectStyle.ShowDialogIndicator = false;
      this.m_buttonSelectStyle.ShowMenuIndicator = false;
      this.m_buttonSelectStyle.ShowSettingsIndicator = false;
      this.m_buttonSelectStyle.Size = new System.Drawing.Size(103, 29);
      this.m_buttonSelectStyle.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
      this.m_buttonSelectStyle.TabIndex = 117;
      this.m_buttonSelectStyle.Text = "Select";
      this.m_buttonSelectStyle.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.m_buttonSelectStyle.TextAntiAlias = false;
      this.m_buttonSelectStyle.TextOffset = 0;
      this.m_buttonSelectStyle.UseOverline = false;
      this.m_buttonSelectStyle.UseRightLine = false;
      this.m_buttonSelectStyle.UseVisualStyleBackColor = false;
      this.m_buttonSelectStyle.Click += new System.EventHandler(this.m_buttonSelectStyle_Click);
      // 
      // advancedLabel4
      // 
      this.advancedLabel4.BackColor = System.Drawing.Color.Transparent;
      this.advancedLabel4.Location = new System.Drawing.Point(42, 166);
      this.advancedLabel4.Name = "advancedLabel4";
      this.advancedLabel4.Size = new System.Drawing.Size(132, 16);
      this.advancedLabel4.TabIndex = 120;
      this.advancedLabel4.Text = "Material preview";
      this.advancedLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // advancedLabel5
      // 
      this.advancedLabel5.BackColor = System.Drawing.Color.Transparent;
      this.advancedLabel5.Location = new System.Drawing.Point(42, 282);
      this.advancedLabel5.Name = "advancedLabel5";
      this.advancedLabel5.Size = new System.Drawing.Size(132, 16);
      this.advancedLabel5.TabIndex = 121;
      this.advancedLabel5.Text = "Style preview";
      this.advancedLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // advancedLabel6
      // 
      this.advancedLabel6.BackColor = System.Drawing.Color.Transparent;
      this.advancedLabel6.Location = new System.Drawing.Point(46, 20);
      this.advancedLabel6.Name = "advancedLabel6";
      this.advancedLabel6.Size = new System.Drawing.Size(126, 16);
      this.advancedLabel6.TabIndex = 123;
      this.advancedLabel6.Text = "Type";
      this.advancedLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // m_pictureBoxOptionType
      // 
      this.m_pictureBoxOptionType.Location = new System.Drawing.Point(184, 12);
      this.m_pictureBoxOptionType.Margin = new System.Windows.Forms.Padding(2);
      this.m_pictureBoxOptionType.Name = "m_pictureBoxOptionType";
      this.m_pictureBoxOptionType.Size = new System.Drawing.Size(43, 33);
      this.m_pictureBoxOptionType.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
      this.m_pictureBoxOptionType.TabIndex = 124;
      this.m_pictureBoxOptionType.TabStop = false;
      // 
      // m_labelOptionType
      // 
      this.m_labelOptionType.BackColor = System.Drawing.Color.Transparent;
      this.m_labelOptionType.Location = new System.Drawing.Point(231, 20);
      this.m_labelOptionType.Name = "m_labelOptionType";
      this.m_labelOptionType.Size = new System.Drawing.Size(162, 16);
      this.m_labelOptionType.TabIndex = 125;
      this.m_labelOptionType.Text = "Option Type";
      this.m_labelOptionType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // advancedLabel7
      // 
      this.advancedLabel7.BackColor = System.Drawing.Color.Transparent;
      this.advancedLabel7.Location = new System.Drawing.Point(42, 395);
      this.advancedLabel7.Name = "advancedLabel7";
      this.advancedLabel7.Size = new System.Drawing.Size(132, 16);
      this.advancedLabel7.TabIndex = 131;
      this.advancedLabel7.Text = "Geometry preview";
      this.advancedLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // advancedButton1
      // 
      this.advancedButton1.ActiveTextColor = false;
      this.advancedButton1.AdvancedMode = false;
      this.advancedButton1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.advancedButton1.AutoCheck = false;
      this.advancedButton1.AutoScaleIcon = false;
      this.advancedButton1.BackColor = System.Drawing.Color.Transparent;
      this.advancedButton1.BackColorGradient = System.Drawing.Color.White;
      this.advancedButton1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.advancedButton1.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
      this.advancedButton1.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
      this.advancedButton1.BottomColorGradient = System.Drawing.Color.Empty;
      this.advancedButton1.Checked = false;
      this.advancedButton1.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
      this.advancedButton1.Description = "";
      this.advancedButton1.DisabledIcon = null;
      this.advancedButton1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.advancedButton1.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
      this.advancedButton1.Icon = null;
      this.advancedButton1.IconMouseDown = null;
      this.advancedButton1.IconMouseOver = null;
      this.advancedButton1.Id = null;
      this.advancedButton1.IgnoreSkin = false;
      this.advancedButton1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.advancedButton1.Location = new System.Drawing.Point(375, 406);
      this.advancedButton1.Name = "advancedButton1";
      this.advancedButton1.OneLine = false;
      this.advancedButton1.Orientation = System.Windows.Forms.Orientation.Horizontal;
      this.advancedButton1.ShowDialogIndicator = false;
      this.advancedButton1.ShowMenuIndicator = false;
      this.advancedButton1.ShowSettingsIndicator = false;
      this.advancedButton1.Size = new System.Drawing.Size(103, 29);
      this.advancedButton1.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
      this.advancedButton1.TabIndex = 130;
      this.advancedButton1.Text = "Delete";
      this.advancedButton1.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.advancedButton1.TextAntiAlias = false;
      this.advancedButton1.TextOffset = 0;
      this.advancedButton1.UseOverline = false;
      this.advancedButton1.UseRightLine = false;
      this.advancedButton1.UseVisualStyleBackColor = false;
      // 
      // m_pictureBoxGeometryPreview
      // 
      this.m_pictureBoxGeometryPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.m_pictureBoxGeometryPreview.Location = new System.Drawing.Point(184, 371);
      this.m_pictureBoxGeometryPreview.Margin = new System.Windows.Forms.Padding(2);
      this.m_pictureBoxGeometryPreview.Name = "m_pictureBoxGeometryPreview";
      this.m_pictureBoxGeometryPreview.Size = new System.Drawing.Size(176, 76);
      this.m_pictureBoxGeometryPreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
      this.m_pictureBoxGeometryPreview.TabIndex = 129;
      this.m_pictureBoxGeometryPreview.TabStop = false;
      // 
      // advancedButton2
      // 
      this.advancedButton2.ActiveTextColor = false;
      this.advancedButton2.AdvancedMode = false;
      this.advancedButton2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.advancedButton2.AutoCheck = false;
      this.advancedButton2.AutoScaleIcon = false;
      this.advancedButton2.BackColor = System.Drawing.Color.Transparent;
      this.advancedButton2.BackColorGradient = System.Drawing.Color.White;
      this.advancedButton2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.advancedButton2.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
      this.advancedButton2.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
      this.advancedButton2.BottomColorGradient = System.Drawing.Color.Empty;
      this.advancedButton2.Checked = false;
      this.advancedButton2.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
      this.advancedButton2.Description = "";
      this.advancedButton2.DisabledIcon = null;
      this.advancedButton2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.advancedButton2.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
      this.advancedButton2.Icon = null;
      this.advancedButton2.IconMouseDown = null;
      this.advancedButton2.IconMouseOver = null;
      this.advancedButton2.Id = null;
      this.advancedButton2.IgnoreSkin = false;
      this.advancedButton2.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.advancedButton2.Location = new System.Drawing.Point(375, 371);
      this.advancedButton2.Name = "advancedButton2";
      this.advancedButton2.OneLine = false;
      this.advancedButton2.Orientation = System.Windows.Forms.Orientation.Horizontal;
      this.advancedButton2.ShowDialogIndicator = false;
      this.advancedButton2.ShowMenuIndicator = false;
      this.advancedButton2.ShowSettingsIndicator = false;
      this.advancedButton2.Size = new System.Drawing.Size(103, 29);
      this.advancedButton2.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
      this.advancedButton2.TabIndex = 128;
      this.advancedButton2.Text = "Select";
      this.advancedButton2.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.advancedButton2.TextAntiAlias = false;
      this.advancedButton2.TextOffset = 0;
      this.advancedButton2.UseOverline = false;
      this.advancedButton2.UseRightLine = false;
      this.advancedButton2.UseVisualStyleBackColor = false;
      // 
      // advancedTextBox1
      // 
      this.advancedTextBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.advancedTextBox1.DrawHover = true;
      this.advancedTextBox1.Location = new System.Drawing.Point(184, 345);
      this.advancedTextBox1.MinimumSize = new System.Drawing.Size(100, 20);
      this.advancedTextBox1.Name = "advancedTextBox1";
      this.advancedTextBox1.ReadOnly = true;
      this.advancedTextBox1.Size = new System.Drawing.Size(294, 20);
      this.advancedTextBox1.TabIndex = 126;
      // 
      // advancedLabel8
      // 
      this.advancedLabel8.BackColor = System.Drawing.Color.Transparent;
      this.advancedLabel8.Location = new System.Drawing.Point(42, 345);
      this.advancedLabel8.Name = "advancedLabel8";
      this.advancedLabel8.Size = new System.Drawing.Size(132, 16);
      this.advancedLabel8.TabIndex = 127;
      this.advancedLabel8.Text = "Geometry";
      this.advancedLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // m_panelProperties
      // 
      this.m_panelProperties.Controls.Add(this.m_pictureBoxOptionType);
      this.m_panelProperties.Controls.Add(this.advancedLabel7);
      this.m_panelProperties.Controls.Add(this.m_textBoxOptionKey);
      this.m_panelProperties.Controls.Add(this.advancedButton1);
      this.m_panelProperties.Controls.Add(this.m_LabelOptionKey);
      this.m_panelProperties.Controls.Add(this.m_pictureBoxGeometryPreview);
      this.m_panelProperties.Controls.Add(this.m_nameLabel);
      this.m_panelProperties.Controls.Add(this.advancedButton2);
      this.m_panelProperties.Controls.Add(this.m_textBoxName);
      this.m_panelProperties.Controls.Add(this.advancedTextBox1);
      this.m_panelProperties.Controls.Add(this.m_labelStyle);
      this.m_panelProperties.Controls.Add(this.advancedLabel8);
      this.m_panelProperties.Controls.Add(this.m_textBoxStyle);
      this.m_panelProperties.Controls.Add(this.m_labelOptionType);
      this.m_panelProperties.Controls.Add(this.m_labelMaterial);
      this.m_panelProperties.Controls.Add(this.m_textBoxMaterial);
      this.m_panelProperties.Controls.Add(this.advancedLabel6);
      this.m_panelProperties.Controls.Add(this.m_labelForm);
      this.m_panelProperties.Controls.Add(this.advancedLabel5);
      this.m_panelProperties.Controls.Add(this.m_textBoxForm);
      this.m_panelProperties.Controls.Add(this.advancedLabel4);
      this.m_panelProperties.Controls.Add(this.advancedLabel1);
      this.m_panelProperties.Controls.Add(this.m_buttonDeleteStyle);
      this.m_panelProperties.Controls.Add(this.m_textBoxHANDLE_ORIENTATION_NO);
      this.m_panelProperties.Controls.Add(this.m_pictureBoxStyle);
      this.m_panelProperties.Controls.Add(this.advancedLabel2);
      this.m_panelProperties.Controls.Add(this.m_buttonSelectStyle);
      this.m_panelProperties.Controls.Add(this.m_textBoxHANDLE_POSITION_NO);
      this.m_panelProperties.Controls.Add(this.m_buttonDelete);
      this.m_panelProperties.Controls.Add(this.m_LabelFRONT_APPEARANCE_NO);
      this.m_panelProperties.Controls.Add(this.m_pictureBoxMaterial);
      this.m_panelProperties.Controls.Add(this.m_textBoxFRONT_APPEARANCE_NO);
      this.m_panelProperties.Controls.Add(this.m_buttonSelectMaterial);
      this.m_panelProperties.Controls.Add(this.advancedLabel3);
      this.m_panelProperties.Controls.Add(this.m_textBoxGlobalDetailInfo);
      this.m_panelProperties.Dock = System.Windows.Forms.DockStyle.Fill;
      this.m_panelProperties.Location = new System.Drawing.Point(0, 0);
      this.m_panelProperties.Name = "m_panelProperties";
      this.m_panelProperties.Size = new System.Drawing.Size(514, 645);
      this.m_panelProperties.TabIndex = 132;
      // 
      // IdmOptionPropertiesForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.m_buttonCancel;
      this.ClientSize = new System.Drawing.Size(514, 717);
      this.Controls.Add(this.m_panelProperties);
      this.Controls.Add(this.m_panelBottom);
      this.Margin = new System.Windows.Forms.Padding(2);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "IDMOptionPropertiesForm";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Option Properties";
      this.m_panelBottom.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxMaterial)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxStyle)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxOptionType)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxGeometryPreview)).EndInit();
      this.m_panelProperties.ResumeLayout(false);
      this.m_panelProperties.PerformLayout();
      this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.Panel m_panelBottom;
    private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonCancel;
    private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonOk;
    private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBoxName;
    private Priteza.Framework.Skin.Controls.AdvancedLabel m_nameLabel;
    private Priteza.Framework.Skin.Controls.AdvancedLabel m_LabelOptionKey;
    private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBoxOptionKey;
    private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBoxStyle;
    private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelStyle;
    private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBoxMaterial;
    private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelMaterial;
    private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBoxForm;
    private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelForm;
    private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBoxHANDLE_ORIENTATION_NO;
    private Priteza.Framework.Skin.Controls.AdvancedLabel advancedLabel1;
    private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBoxHANDLE_POSITION_NO;
    private Priteza.Framework.Skin.Controls.AdvancedLabel advancedLabel2;
    private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBoxFRONT_APPEARANCE_NO;
    private Priteza.Framework.Skin.Controls.AdvancedLabel m_LabelFRONT_APPEARANCE_NO;
    private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBoxGlobalDetailInfo;
    private Priteza.Framework.Skin.Controls.AdvancedLabel advancedLabel3;
    private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonSelectMaterial;
    private System.Windows.Forms.PictureBox m_pictureBoxMaterial;
    private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonDelete;
    private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonDeleteStyle;
    private System.Windows.Forms.PictureBox m_pictureBoxStyle;
    private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonSelectStyle;
    private Priteza.Framework.Skin.Controls.AdvancedLabel advancedLabel4;
    private Priteza.Framework.Skin.Controls.AdvancedLabel advancedLabel5;
    private Priteza.Framework.Skin.Controls.AdvancedLabel advancedLabel6;
    private System.Windows.Forms.PictureBox m_pictureBoxOptionType;
    private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelOptionType;
    private Priteza.Framework.Skin.Controls.AdvancedLabel advancedLabel7;
    private Priteza.Framework.Skin.Controls.AdvancedButton advancedButton1;
    private System.Windows.Forms.PictureBox m_pictureBoxGeometryPreview;
    private Priteza.Framework.Skin.Controls.AdvancedButton advancedButton2;
    private Priteza.Framework.Skin.Controls.AdvancedTextBox advancedTextBox1;
    private Priteza.Framework.Skin.Controls.AdvancedLabel advancedLabel8;
    private System.Windows.Forms.Panel m_panelProperties;
  }
}
