using System;
using System.Drawing;
using System.Windows.Forms;

namespace SanitaryBrowser
{
    partial class MaterialPropertiesForm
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
            if (disposing && components != null)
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
            this.components = new System.ComponentModel.Container();
            this.m_panelBottom = new System.Windows.Forms.Panel();
            this.m_buttonCancel = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonOk = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_pictureBoxMaterialPreview = new System.Windows.Forms.PictureBox();
            this.m_textBoxTextureName = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_labelMaterialTextureName = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_LabelMaterialID = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_textBoxMaterialID = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_textBoxRealTextureWidth = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_labelRealTextureWidth = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_textBoxRealTextureHeight = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_labelRealTextureHeight = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_textBoxTextureOrintation = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_labelTextureOrintation = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_labelColor = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_pictureBoxMaterialColor = new System.Windows.Forms.PictureBox();
            this.m_textBoxMaterialColor = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_buttonDeleteMaterialTexture = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonSelectMaterialTexture = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.m_TextBox_TEXTURE_TILE = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_Label_TEXTURE_TILE = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_colorDialog = new System.Windows.Forms.ColorDialog();
            this.advancedLabel2 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_TextBoxReflection = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.advancedLabel3 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_TextBoxGlossines = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.advancedLabel4 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_pictureBoxTexture = new System.Windows.Forms.PictureBox();
            this.m_contextMenuTexture = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_menuItemCopyTexture = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_menuItemPasteTexture = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.m_menuItemRemoveTexture = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
            this.advancedLabel5 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_panelProperties = new System.Windows.Forms.Panel();
            this.m_textBox_TRANSPARENCY = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.advancedLabel6 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_buttonPasetetexture = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.advancedLabel1 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_textBoxMaterialName = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_panelBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxMaterialPreview)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxMaterialColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxTexture)).BeginInit();
            this.m_contextMenuTexture.SuspendLayout();
            this.m_panelProperties.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelBottom
            // 
            this.m_panelBottom.Controls.Add(this.m_buttonCancel);
            this.m_panelBottom.Controls.Add(this.m_buttonOk);
            this.m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_panelBottom.Location = new System.Drawing.Point(0, 1065);
            this.m_panelBottom.Margin = new System.Windows.Forms.Padding(6);
            this.m_panelBottom.Name = "m_panelBottom";
            this.m_panelBottom.Size = new System.Drawing.Size(1028, 138);
            this.m_panelBottom.TabIndex = 3;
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
            this.m_buttonCancel.Location = new System.Drawing.Point(740, 0);
            this.m_buttonCancel.Margin = new System.Windows.Forms.Padding(6);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.OneLine = false;
            this.m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCancel.ShowDialogIndicator = false;
            this.m_buttonCancel.ShowMenuIndicator = false;
            this.m_buttonCancel.ShowSettingsIndicator = false;
            this.m_buttonCancel.Size = new System.Drawing.Size(144, 138);
            this.m_buttonCancel.Style = Priteza.Framework.Skin.Controls.ButtonStyles.None;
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
            this.m_buttonOk.Location = new System.Drawing.Point(884, 0);
            this.m_buttonOk.Margin = new System.Windows.Forms.Padding(6);
            this.m_buttonOk.Name = "m_buttonOk";
            this.m_buttonOk.OneLine = false;
            this.m_buttonOk.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonOk.ShowDialogIndicator = false;
            this.m_buttonOk.ShowMenuIndicator = false;
            this.m_buttonOk.ShowSettingsIndicator = false;
            this.m_buttonOk.Size = new System.Drawing.Size(144, 138);
            this.m_buttonOk.Style = Priteza.Framework.Skin.Controls.ButtonStyles.None;
            this.m_buttonOk.TabIndex = 5;
            this.m_buttonOk.Text = "OK";
            this.m_buttonOk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonOk.TextAntiAlias = false;
            this.m_buttonOk.TextOffset = 0;
            this.m_buttonOk.UseOverline = false;
            this.m_buttonOk.UseRightLine = false;
            this.m_buttonOk.UseVisualStyleBackColor = false;
            this.m_buttonOk.Click += new System.EventHandler(this.OnButtonOkClick);
            // 
            // m_pictureBoxMaterialPreview
            // 
            this.m_pictureBoxMaterialPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_pictureBoxMaterialPreview.Location = new System.Drawing.Point(362, 35);
            this.m_pictureBoxMaterialPreview.Margin = new System.Windows.Forms.Padding(4);
            this.m_pictureBoxMaterialPreview.Name = "m_pictureBoxMaterialPreview";
            this.m_pictureBoxMaterialPreview.Size = new System.Drawing.Size(412, 173);
            this.m_pictureBoxMaterialPreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.m_pictureBoxMaterialPreview.TabIndex = 120;
            this.m_pictureBoxMaterialPreview.TabStop = false;
            this.m_pictureBoxMaterialPreview.Click += new System.EventHandler(this.OnPictureBoxPreviewClick);
            // 
            // m_textBoxTextureName
            // 
            this.m_textBoxTextureName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBoxTextureName.DrawHover = true;
            this.m_textBoxTextureName.Location = new System.Drawing.Point(362, 335);
            this.m_textBoxTextureName.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_textBoxTextureName.Name = "m_textBoxTextureName";
            this.m_textBoxTextureName.Size = new System.Drawing.Size(612, 31);
            this.m_textBoxTextureName.TabIndex = 117;
            // 
            // m_labelMaterialTextureName
            // 
            this.m_labelMaterialTextureName.BackColor = System.Drawing.Color.Transparent;
            this.m_labelMaterialTextureName.Location = new System.Drawing.Point(88, 335);
            this.m_labelMaterialTextureName.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_labelMaterialTextureName.Name = "m_labelMaterialTextureName";
            this.m_labelMaterialTextureName.Size = new System.Drawing.Size(252, 31);
            this.m_labelMaterialTextureName.TabIndex = 119;
            this.m_labelMaterialTextureName.Text = "Texture file name";
            this.m_labelMaterialTextureName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_LabelMaterialID
            // 
            this.m_LabelMaterialID.BackColor = System.Drawing.Color.Transparent;
            this.m_LabelMaterialID.Location = new System.Drawing.Point(88, 237);
            this.m_LabelMaterialID.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_LabelMaterialID.Name = "m_LabelMaterialID";
            this.m_LabelMaterialID.Size = new System.Drawing.Size(252, 31);
            this.m_LabelMaterialID.TabIndex = 118;
            this.m_LabelMaterialID.Text = "Material ID";
            this.m_LabelMaterialID.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            // 
            // m_textBoxMaterialID
            // 
            this.m_textBoxMaterialID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBoxMaterialID.DrawHover = true;
            this.m_textBoxMaterialID.Location = new System.Drawing.Point(362, 235);
            this.m_textBoxMaterialID.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_textBoxMaterialID.Name = "m_textBoxMaterialID";
            this.m_textBoxMaterialID.Size = new System.Drawing.Size(612, 31);
            this.m_textBoxMaterialID.TabIndex = 116;
            // 
            // m_textBoxRealTextureWidth
            // 
            this.m_textBoxRealTextureWidth.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBoxRealTextureWidth.DrawHover = true;
            this.m_textBoxRealTextureWidth.Location = new System.Drawing.Point(362, 769);
            this.m_textBoxRealTextureWidth.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_textBoxRealTextureWidth.Name = "m_textBoxRealTextureWidth";
            this.m_textBoxRealTextureWidth.Size = new System.Drawing.Size(612, 31);
            this.m_textBoxRealTextureWidth.TabIndex = 121;
            // 
            // m_labelRealTextureWidth
            // 
            this.m_labelRealTextureWidth.BackColor = System.Drawing.Color.Transparent;
            this.m_labelRealTextureWidth.Location = new System.Drawing.Point(8, 758);
            this.m_labelRealTextureWidth.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_labelRealTextureWidth.Name = "m_labelRealTextureWidth";
            this.m_labelRealTextureWidth.Size = new System.Drawing.Size(332, 58);
            this.m_labelRealTextureWidth.TabIndex = 122;
            this.m_labelRealTextureWidth.Text = "Real Texture Width (mm)";
            this.m_labelRealTextureWidth.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_textBoxRealTextureHeight
            // 
            this.m_textBoxRealTextureHeight.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBoxRealTextureHeight.DrawHover = true;
            this.m_textBoxRealTextureHeight.Location = new System.Drawing.Point(362, 827);
            this.m_textBoxRealTextureHeight.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_textBoxRealTextureHeight.Name = "m_textBoxRealTextureHeight";
            this.m_textBoxRealTextureHeight.Size = new System.Drawing.Size(612, 31);
            this.m_textBoxRealTextureHeight.TabIndex = 123;
            // 
            // m_labelRealTextureHeight
            // 
            this.m_labelRealTextureHeight.BackColor = System.Drawing.Color.Transparent;
            this.m_labelRealTextureHeight.Location = new System.Drawing.Point(12, 814);
            this.m_labelRealTextureHeight.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_labelRealTextureHeight.Name = "m_labelRealTextureHeight";
            this.m_labelRealTextureHeight.Size = new System.Drawing.Size(328, 62);
            this.m_labelRealTextureHeight.TabIndex = 124;
            this.m_labelRealTextureHeight.Text = "Real Texture Height (mm)";
            this.m_labelRealTextureHeight.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_textBoxTextureOrintation
            // 
            this.m_textBoxTextureOrintation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBoxTextureOrintation.DrawHover = true;
            this.m_textBoxTextureOrintation.Location = new System.Drawing.Point(362, 889);
            this.m_textBoxTextureOrintation.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_textBoxTextureOrintation.Name = "m_textBoxTextureOrintation";
            this.m_textBoxTextureOrintation.Size = new System.Drawing.Size(612, 31);
            this.m_textBoxTextureOrintation.TabIndex = 125;
            // 
            // m_labelTextureOrintation
            // 
            this.m_labelTextureOrintation.BackColor = System.Drawing.Color.Transparent;
            this.m_labelTextureOrintation.Location = new System.Drawing.Point(88, 889);
            this.m_labelTextureOrintation.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_labelTextureOrintation.Name = "m_labelTextureOrintation";
            this.m_labelTextureOrintation.Size = new System.Drawing.Size(252, 31);
            this.m_labelTextureOrintation.TabIndex = 126;
            this.m_labelTextureOrintation.Text = "Texture Orintation";
            this.m_labelTextureOrintation.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_labelColor
            // 
            this.m_labelColor.BackColor = System.Drawing.Color.Transparent;
            this.m_labelColor.Location = new System.Drawing.Point(88, 512);
            this.m_labelColor.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_labelColor.Name = "m_labelColor";
            this.m_labelColor.Size = new System.Drawing.Size(252, 31);
            this.m_labelColor.TabIndex = 127;
            this.m_labelColor.Text = "Color";
            this.m_labelColor.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_pictureBoxMaterialColor
            // 
            this.m_pictureBoxMaterialColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_pictureBoxMaterialColor.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_pictureBoxMaterialColor.Location = new System.Drawing.Point(362, 487);
            this.m_pictureBoxMaterialColor.Margin = new System.Windows.Forms.Padding(4);
            this.m_pictureBoxMaterialColor.Name = "m_pictureBoxMaterialColor";
            this.m_pictureBoxMaterialColor.Size = new System.Drawing.Size(98, 83);
            this.m_pictureBoxMaterialColor.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.m_pictureBoxMaterialColor.TabIndex = 128;
            this.m_pictureBoxMaterialColor.TabStop = false;
            this.m_pictureBoxMaterialColor.Click += new System.EventHandler(this.OnPictureBoxColorClick);
            // 
            // m_textBoxMaterialColor
            // 
            this.m_textBoxMaterialColor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBoxMaterialColor.DrawHover = true;
            this.m_textBoxMaterialColor.Location = new System.Drawing.Point(486, 512);
            this.m_textBoxMaterialColor.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_textBoxMaterialColor.Name = "m_textBoxMaterialColor";
            this.m_textBoxMaterialColor.Size = new System.Drawing.Size(488, 31);
            this.m_textBoxMaterialColor.TabIndex = 129;
            // 
            // m_buttonDeleteMaterialTexture
            // 
            this.m_buttonDeleteMaterialTexture.ActiveTextColor = false;
            this.m_buttonDeleteMaterialTexture.AdvancedMode = false;
            this.m_buttonDeleteMaterialTexture.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonDeleteMaterialTexture.AutoCheck = false;
            this.m_buttonDeleteMaterialTexture.AutoScaleIcon = false;
            this.m_buttonDeleteMaterialTexture.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonDeleteMaterialTexture.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonDeleteMaterialTexture.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonDeleteMaterialTexture.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonDeleteMaterialTexture.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonDeleteMaterialTexture.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonDeleteMaterialTexture.Checked = false;
            this.m_buttonDeleteMaterialTexture.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonDeleteMaterialTexture.Description = "";
            this.m_buttonDeleteMaterialTexture.DisabledIcon = null;
            this.m_buttonDeleteMaterialTexture.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_buttonDeleteMaterialTexture.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonDeleteMaterialTexture.Icon = null;
            this.m_buttonDeleteMaterialTexture.IconMouseDown = null;
            this.m_buttonDeleteMaterialTexture.IconMouseOver = null;
            this.m_buttonDeleteMaterialTexture.Id = null;
            this.m_buttonDeleteMaterialTexture.IgnoreSkin = false;
            this.m_buttonDeleteMaterialTexture.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonDeleteMaterialTexture.Location = new System.Drawing.Point(780, 387);
            this.m_buttonDeleteMaterialTexture.Margin = new System.Windows.Forms.Padding(6);
            this.m_buttonDeleteMaterialTexture.Name = "m_buttonDeleteMaterialTexture";
            this.m_buttonDeleteMaterialTexture.OneLine = false;
            this.m_buttonDeleteMaterialTexture.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonDeleteMaterialTexture.ShowDialogIndicator = false;
            this.m_buttonDeleteMaterialTexture.ShowMenuIndicator = false;
            this.m_buttonDeleteMaterialTexture.ShowSettingsIndicator = false;
            this.m_buttonDeleteMaterialTexture.Size = new System.Drawing.Size(160, 73);
            this.m_buttonDeleteMaterialTexture.Style = Priteza.Framework.Skin.Controls.ButtonStyles.None;
            this.m_buttonDeleteMaterialTexture.TabIndex = 131;
            this.m_buttonDeleteMaterialTexture.Text = "Remove";
            this.m_buttonDeleteMaterialTexture.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonDeleteMaterialTexture.TextAntiAlias = false;
            this.m_buttonDeleteMaterialTexture.TextOffset = 0;
            this.m_buttonDeleteMaterialTexture.UseOverline = false;
            this.m_buttonDeleteMaterialTexture.UseRightLine = false;
            this.m_buttonDeleteMaterialTexture.UseVisualStyleBackColor = false;
            this.m_buttonDeleteMaterialTexture.Click += new System.EventHandler(this.OnButtonDeleteTextureClick);
            // 
            // m_buttonSelectMaterialTexture
            // 
            this.m_buttonSelectMaterialTexture.ActiveTextColor = false;
            this.m_buttonSelectMaterialTexture.AdvancedMode = false;
            this.m_buttonSelectMaterialTexture.AutoCheck = false;
            this.m_buttonSelectMaterialTexture.AutoScaleIcon = false;
            this.m_buttonSelectMaterialTexture.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonSelectMaterialTexture.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonSelectMaterialTexture.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonSelectMaterialTexture.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonSelectMaterialTexture.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonSelectMaterialTexture.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonSelectMaterialTexture.Checked = false;
            this.m_buttonSelectMaterialTexture.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonSelectMaterialTexture.Description = "";
            this.m_buttonSelectMaterialTexture.DisabledIcon = null;
            this.m_buttonSelectMaterialTexture.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_buttonSelectMaterialTexture.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonSelectMaterialTexture.Icon = null;
            this.m_buttonSelectMaterialTexture.IconMouseDown = null;
            this.m_buttonSelectMaterialTexture.IconMouseOver = null;
            this.m_buttonSelectMaterialTexture.Id = null;
            this.m_buttonSelectMaterialTexture.IgnoreSkin = false;
            this.m_buttonSelectMaterialTexture.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonSelectMaterialTexture.Location = new System.Drawing.Point(486, 387);
            this.m_buttonSelectMaterialTexture.Margin = new System.Windows.Forms.Padding(6);
            this.m_buttonSelectMaterialTexture.Name = "m_buttonSelectMaterialTexture";
            this.m_buttonSelectMaterialTexture.OneLine = false;
            this.m_buttonSelectMaterialTexture.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonSelectMaterialTexture.ShowDialogIndicator = false;
            this.m_buttonSelectMaterialTexture.ShowMenuIndicator = false;
            this.m_buttonSelectMaterialTexture.ShowSettingsIndicator = false;
            this.m_buttonSelectMaterialTexture.Size = new System.Drawing.Size(135, 73);
            this.m_buttonSelectMaterialTexture.Style = Priteza.Framework.Skin.Controls.ButtonStyles.None;
            this.m_buttonSelectMaterialTexture.TabIndex = 130;
            this.m_buttonSelectMaterialTexture.Text = "Change texture ";
            this.m_buttonSelectMaterialTexture.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonSelectMaterialTexture.TextAntiAlias = false;
            this.m_buttonSelectMaterialTexture.TextOffset = 0;
            this.m_buttonSelectMaterialTexture.UseOverline = false;
            this.m_buttonSelectMaterialTexture.UseRightLine = false;
            this.m_buttonSelectMaterialTexture.UseVisualStyleBackColor = false;
            this.m_buttonSelectMaterialTexture.Click += new System.EventHandler(this.OnButtonSelectTextureClick);
            // 
            // m_openFileDialog
            // 
            this.m_openFileDialog.FileName = "m_openFileDialog";
            this.m_openFileDialog.Filter = "Files|*.jpg;*.jpeg;*.png;*.bmp;";
            // 
            // m_TextBox_TEXTURE_TILE
            // 
            this.m_TextBox_TEXTURE_TILE.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_TextBox_TEXTURE_TILE.DrawHover = true;
            this.m_TextBox_TEXTURE_TILE.Location = new System.Drawing.Point(362, 942);
            this.m_TextBox_TEXTURE_TILE.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_TextBox_TEXTURE_TILE.Name = "m_TextBox_TEXTURE_TILE";
            this.m_TextBox_TEXTURE_TILE.Size = new System.Drawing.Size(612, 31);
            this.m_TextBox_TEXTURE_TILE.TabIndex = 132;
            // 
            // m_Label_TEXTURE_TILE
            // 
            this.m_Label_TEXTURE_TILE.BackColor = System.Drawing.Color.Transparent;
            this.m_Label_TEXTURE_TILE.Location = new System.Drawing.Point(88, 942);
            this.m_Label_TEXTURE_TILE.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_Label_TEXTURE_TILE.Name = "m_Label_TEXTURE_TILE";
            this.m_Label_TEXTURE_TILE.Size = new System.Drawing.Size(252, 31);
            this.m_Label_TEXTURE_TILE.TabIndex = 133;
            this.m_Label_TEXTURE_TILE.Text = "Texture Tile";
            this.m_Label_TEXTURE_TILE.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // advancedLabel2
            // 
            this.advancedLabel2.BackColor = System.Drawing.Color.Transparent;
            this.advancedLabel2.Location = new System.Drawing.Point(72, 106);
            this.advancedLabel2.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.advancedLabel2.Name = "advancedLabel2";
            this.advancedLabel2.Size = new System.Drawing.Size(270, 31);
            this.advancedLabel2.TabIndex = 134;
            this.advancedLabel2.Text = "Material Preview";
            this.advancedLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_TextBoxReflection
            // 
            this.m_TextBoxReflection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_TextBoxReflection.DrawHover = true;
            this.m_TextBoxReflection.Location = new System.Drawing.Point(362, 656);
            this.m_TextBoxReflection.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_TextBoxReflection.Name = "m_TextBoxReflection";
            this.m_TextBoxReflection.Size = new System.Drawing.Size(612, 31);
            this.m_TextBoxReflection.TabIndex = 135;
            // 
            // advancedLabel3
            // 
            this.advancedLabel3.BackColor = System.Drawing.Color.Transparent;
            this.advancedLabel3.Location = new System.Drawing.Point(22, 656);
            this.advancedLabel3.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.advancedLabel3.Name = "advancedLabel3";
            this.advancedLabel3.Size = new System.Drawing.Size(318, 31);
            this.advancedLabel3.TabIndex = 136;
            this.advancedLabel3.Text = "Reflection";
            this.advancedLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_TextBoxGlossines
            // 
            this.m_TextBoxGlossines.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_TextBoxGlossines.DrawHover = true;
            this.m_TextBoxGlossines.Location = new System.Drawing.Point(362, 710);
            this.m_TextBoxGlossines.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_TextBoxGlossines.Name = "m_TextBoxGlossines";
            this.m_TextBoxGlossines.Size = new System.Drawing.Size(612, 31);
            this.m_TextBoxGlossines.TabIndex = 137;
            // 
            // advancedLabel4
            // 
            this.advancedLabel4.BackColor = System.Drawing.Color.Transparent;
            this.advancedLabel4.Location = new System.Drawing.Point(88, 710);
            this.advancedLabel4.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.advancedLabel4.Name = "advancedLabel4";
            this.advancedLabel4.Size = new System.Drawing.Size(252, 31);
            this.advancedLabel4.TabIndex = 138;
            this.advancedLabel4.Text = "Glossines";
            this.advancedLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_pictureBoxTexture
            // 
            this.m_pictureBoxTexture.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_pictureBoxTexture.ContextMenuStrip = this.m_contextMenuTexture;
            this.m_pictureBoxTexture.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_pictureBoxTexture.Location = new System.Drawing.Point(362, 387);
            this.m_pictureBoxTexture.Margin = new System.Windows.Forms.Padding(4);
            this.m_pictureBoxTexture.Name = "m_pictureBoxTexture";
            this.m_pictureBoxTexture.Size = new System.Drawing.Size(98, 83);
            this.m_pictureBoxTexture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.m_pictureBoxTexture.TabIndex = 139;
            this.m_pictureBoxTexture.TabStop = false;
            this.m_pictureBoxTexture.Click += new System.EventHandler(this.OnPictureBoxTextureClick);
            // 
            // m_contextMenuTexture
            // 
            this.m_contextMenuTexture.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.m_contextMenuTexture.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menuItemCopyTexture,
            this.m_menuItemPasteTexture,
            this.m_menuItemRemoveTexture});
            this.m_contextMenuTexture.Name = "m_contextMenuTexture";
            this.m_contextMenuTexture.Size = new System.Drawing.Size(175, 118);
            this.m_contextMenuTexture.Opening += new System.ComponentModel.CancelEventHandler(this.OnContextMenuTextureOpening);
            // 
            // m_menuItemCopyTexture
            // 
            this.m_menuItemCopyTexture.Name = "m_menuItemCopyTexture";
            this.m_menuItemCopyTexture.Size = new System.Drawing.Size(174, 38);
            this.m_menuItemCopyTexture.Text = "Copy";
            this.m_menuItemCopyTexture.Click += new System.EventHandler(this.OnMenuItemCopyClick);
            // 
            // m_menuItemPasteTexture
            // 
            this.m_menuItemPasteTexture.Name = "m_menuItemPasteTexture";
            this.m_menuItemPasteTexture.Size = new System.Drawing.Size(174, 38);
            this.m_menuItemPasteTexture.Text = "Paste";
            this.m_menuItemPasteTexture.Click += new System.EventHandler(this.OnMenuItemPasteClick);
            // 
            // m_menuItemRemoveTexture
            // 
            this.m_menuItemRemoveTexture.Name = "m_menuItemRemoveTexture";
            this.m_menuItemRemoveTexture.Size = new System.Drawing.Size(174, 38);
            this.m_menuItemRemoveTexture.Text = "Remove";
            this.m_menuItemRemoveTexture.Click += new System.EventHandler(this.OnMenuItemRemoveClick);
            // 
            // advancedLabel5
            // 
            this.advancedLabel5.BackColor = System.Drawing.Color.Transparent;
            this.advancedLabel5.Location = new System.Drawing.Point(88, 416);
            this.advancedLabel5.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.advancedLabel5.Name = "advancedLabel5";
            this.advancedLabel5.Size = new System.Drawing.Size(252, 31);
            this.advancedLabel5.TabIndex = 140;
            this.advancedLabel5.Text = "Texture";
            this.advancedLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_panelProperties
            // 
            this.m_panelProperties.Controls.Add(this.m_textBox_TRANSPARENCY);
            this.m_panelProperties.Controls.Add(this.advancedLabel6);
            this.m_panelProperties.Controls.Add(this.m_buttonPasetetexture);
            this.m_panelProperties.Controls.Add(this.advancedLabel1);
            this.m_panelProperties.Controls.Add(this.m_textBoxMaterialName);
            this.m_panelProperties.Controls.Add(this.m_pictureBoxMaterialPreview);
            this.m_panelProperties.Controls.Add(this.advancedLabel5);
            this.m_panelProperties.Controls.Add(this.m_textBoxMaterialID);
            this.m_panelProperties.Controls.Add(this.m_pictureBoxTexture);
            this.m_panelProperties.Controls.Add(this.m_LabelMaterialID);
            this.m_panelProperties.Controls.Add(this.m_TextBoxGlossines);
            this.m_panelProperties.Controls.Add(this.m_labelMaterialTextureName);
            this.m_panelProperties.Controls.Add(this.advancedLabel4);
            this.m_panelProperties.Controls.Add(this.m_textBoxTextureName);
            this.m_panelProperties.Controls.Add(this.m_TextBoxReflection);
            this.m_panelProperties.Controls.Add(this.m_labelRealTextureWidth);
            this.m_panelProperties.Controls.Add(this.advancedLabel3);
            this.m_panelProperties.Controls.Add(this.m_textBoxRealTextureWidth);
            this.m_panelProperties.Controls.Add(this.advancedLabel2);
            this.m_panelProperties.Controls.Add(this.m_labelRealTextureHeight);
            this.m_panelProperties.Controls.Add(this.m_TextBox_TEXTURE_TILE);
            this.m_panelProperties.Controls.Add(this.m_textBoxRealTextureHeight);
            this.m_panelProperties.Controls.Add(this.m_Label_TEXTURE_TILE);
            this.m_panelProperties.Controls.Add(this.m_labelTextureOrintation);
            this.m_panelProperties.Controls.Add(this.m_buttonDeleteMaterialTexture);
            this.m_panelProperties.Controls.Add(this.m_textBoxTextureOrintation);
            this.m_panelProperties.Controls.Add(this.m_buttonSelectMaterialTexture);
            this.m_panelProperties.Controls.Add(this.m_labelColor);
            this.m_panelProperties.Controls.Add(this.m_textBoxMaterialColor);
            this.m_panelProperties.Controls.Add(this.m_pictureBoxMaterialColor);
            this.m_panelProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelProperties.Location = new System.Drawing.Point(0, 0);
            this.m_panelProperties.Margin = new System.Windows.Forms.Padding(6);
            this.m_panelProperties.Name = "m_panelProperties";
            this.m_panelProperties.Size = new System.Drawing.Size(1028, 1065);
            this.m_panelProperties.TabIndex = 141;
            // 
            // m_textBox_TRANSPARENCY
            // 
            this.m_textBox_TRANSPARENCY.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBox_TRANSPARENCY.DrawHover = true;
            this.m_textBox_TRANSPARENCY.Location = new System.Drawing.Point(362, 600);
            this.m_textBox_TRANSPARENCY.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_textBox_TRANSPARENCY.Name = "m_textBox_TRANSPARENCY";
            this.m_textBox_TRANSPARENCY.Size = new System.Drawing.Size(612, 31);
            this.m_textBox_TRANSPARENCY.TabIndex = 144;
            // 
            // advancedLabel6
            // 
            this.advancedLabel6.BackColor = System.Drawing.Color.Transparent;
            this.advancedLabel6.Location = new System.Drawing.Point(17, 600);
            this.advancedLabel6.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.advancedLabel6.Name = "advancedLabel6";
            this.advancedLabel6.Size = new System.Drawing.Size(334, 31);
            this.advancedLabel6.TabIndex = 145;
            this.advancedLabel6.Text = "Transparency";
            this.advancedLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_buttonPasetetexture
            // 
            this.m_buttonPasetetexture.ActiveTextColor = false;
            this.m_buttonPasetetexture.AdvancedMode = false;
            this.m_buttonPasetetexture.AutoCheck = false;
            this.m_buttonPasetetexture.AutoScaleIcon = false;
            this.m_buttonPasetetexture.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonPasetetexture.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonPasetetexture.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonPasetetexture.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonPasetetexture.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonPasetetexture.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonPasetetexture.Checked = false;
            this.m_buttonPasetetexture.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonPasetetexture.Description = "";
            this.m_buttonPasetetexture.DisabledIcon = null;
            this.m_buttonPasetetexture.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_buttonPasetetexture.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonPasetetexture.Icon = null;
            this.m_buttonPasetetexture.IconMouseDown = null;
            this.m_buttonPasetetexture.IconMouseOver = null;
            this.m_buttonPasetetexture.Id = null;
            this.m_buttonPasetetexture.IgnoreSkin = false;
            this.m_buttonPasetetexture.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonPasetetexture.Location = new System.Drawing.Point(633, 387);
            this.m_buttonPasetetexture.Margin = new System.Windows.Forms.Padding(6);
            this.m_buttonPasetetexture.Name = "m_buttonPasetetexture";
            this.m_buttonPasetetexture.OneLine = false;
            this.m_buttonPasetetexture.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonPasetetexture.ShowDialogIndicator = false;
            this.m_buttonPasetetexture.ShowMenuIndicator = false;
            this.m_buttonPasetetexture.ShowSettingsIndicator = false;
            this.m_buttonPasetetexture.Size = new System.Drawing.Size(135, 73);
            this.m_buttonPasetetexture.Style = Priteza.Framework.Skin.Controls.ButtonStyles.None;
            this.m_buttonPasetetexture.TabIndex = 143;
            this.m_buttonPasetetexture.Text = "Paste";
            this.m_buttonPasetetexture.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonPasetetexture.TextAntiAlias = false;
            this.m_buttonPasetetexture.TextOffset = 0;
            this.m_buttonPasetetexture.UseOverline = false;
            this.m_buttonPasetetexture.UseRightLine = false;
            this.m_buttonPasetetexture.UseVisualStyleBackColor = false;
            this.m_buttonPasetetexture.Click += new System.EventHandler(this.OnButtonPasteClick);
            // 
            // advancedLabel1
            // 
            this.advancedLabel1.BackColor = System.Drawing.Color.Transparent;
            this.advancedLabel1.Location = new System.Drawing.Point(88, 286);
            this.advancedLabel1.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.advancedLabel1.Name = "advancedLabel1";
            this.advancedLabel1.Size = new System.Drawing.Size(252, 31);
            this.advancedLabel1.TabIndex = 142;
            this.advancedLabel1.Text = "Name";
            this.advancedLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            
            // 
            // m_textBoxMaterialName
            // 
            this.m_textBoxMaterialName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBoxMaterialName.DrawHover = true;
            this.m_textBoxMaterialName.Location = new System.Drawing.Point(362, 286);
            this.m_textBoxMaterialName.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_textBoxMaterialName.Name = "m_textBoxMaterialName";
            this.m_textBoxMaterialName.Size = new System.Drawing.Size(612, 31);
            this.m_textBoxMaterialName.TabIndex = 141;
            // 
            // MaterialPropertiesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_buttonCancel;
            this.ClientSize = new System.Drawing.Size(1028, 1203);
            this.Controls.Add(this.m_panelProperties);
            this.Controls.Add(this.m_panelBottom);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "IDMMaterialPropertiesForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Material Properties";
            this.m_panelBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxMaterialPreview)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxMaterialColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxTexture)).EndInit();
            this.m_contextMenuTexture.ResumeLayout(false);
            this.m_panelProperties.ResumeLayout(false);
            this.m_panelProperties.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel m_panelBottom;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonCancel;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonOk;
        private System.Windows.Forms.PictureBox m_pictureBoxMaterialPreview;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBoxTextureName;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelMaterialTextureName;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_LabelMaterialID;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBoxMaterialID;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBoxRealTextureWidth;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelRealTextureWidth;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBoxRealTextureHeight;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelRealTextureHeight;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBoxTextureOrintation;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelTextureOrintation;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelColor;
        private System.Windows.Forms.PictureBox m_pictureBoxMaterialColor;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBoxMaterialColor;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonDeleteMaterialTexture;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonSelectMaterialTexture;
        private System.Windows.Forms.OpenFileDialog m_openFileDialog;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_TextBox_TEXTURE_TILE;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_Label_TEXTURE_TILE;
        private System.Windows.Forms.ColorDialog m_colorDialog;
        private Priteza.Framework.Skin.Controls.AdvancedLabel advancedLabel2;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_TextBoxReflection;
        private Priteza.Framework.Skin.Controls.AdvancedLabel advancedLabel3;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_TextBoxGlossines;
        private Priteza.Framework.Skin.Controls.AdvancedLabel advancedLabel4;
        private System.Windows.Forms.PictureBox m_pictureBoxTexture;
        private Priteza.Framework.Skin.Controls.AdvancedLabel advancedLabel5;
        private System.Windows.Forms.Panel m_panelProperties;
        private Priteza.Framework.Skin.Controls.AdvancedLabel advancedLabel1;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBoxMaterialName;
        private System.Windows.Forms.ContextMenuStrip m_contextMenuTexture;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemCopyTexture;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemPasteTexture;
        private System.Windows.Forms.ToolStripMenuItem m_menuItemRemoveTexture;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonPasetetexture;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBox_TRANSPARENCY;
        private Priteza.Framework.Skin.Controls.AdvancedLabel advancedLabel6;
    }
}
