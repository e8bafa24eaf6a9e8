namespace SanitaryBrowser
{
    partial class IdmObjectPropertiesControl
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_topPanel = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.m_connectionTypeComboBox = new Priteza.Framework.Skin.Controls.AdvancedComboBox();
            this.m_connectionTypeLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_handingLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_buttonsPanel = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.m_buttonLeft = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonRight = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_typeLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_typeTextBox = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_catalogPageLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_catalogPageTextBox = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_installationLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_installationTextBox = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_materialLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_materialTextBox = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_textBoxDescription = new System.Windows.Forms.RichTextBox();
            this.m_shapeLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_shapeTextBox = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_typeClassAdvancedLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_typeClassAdvancedTextBox = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_equipmentAdvancedLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_equipmentAdvancedTextBox = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_frontAppearanceAdvancedLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_frontAppearanceAdvancedTextBox = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_eanLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_eanTextBox = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_LabelPrice = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_TextBoxPrice = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_descriptionLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_textBoxName = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_nameLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_orderNumberLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_textBoxOrderNumber = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_sizePanel = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.m_generatedPartsPanel = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.m_checkBoxGenerateCeilingFiller = new System.Windows.Forms.CheckBox();
            this.m_checkBoxGenerateRecessElement = new System.Windows.Forms.CheckBox();
            this.m_checkBoxGenerateWorktop = new System.Windows.Forms.CheckBox();
            this.m_checkBoxGeneratePlinth = new System.Windows.Forms.CheckBox();
            this.m_topPanel.SuspendLayout();
            this.m_buttonsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_topPanel
            // 
            this.m_topPanel.Advanced3DBorder = false;
            this.m_topPanel.BackColorGradient = System.Drawing.Color.White;
            this.m_topPanel.BottomBorder = false;
            this.m_topPanel.Controls.Add(this.m_connectionTypeComboBox);
            this.m_topPanel.Controls.Add(this.m_connectionTypeLabel);
            this.m_topPanel.Controls.Add(this.m_handingLabel);
            this.m_topPanel.Controls.Add(this.m_buttonsPanel);
            this.m_topPanel.Controls.Add(this.m_typeLabel);
            this.m_topPanel.Controls.Add(this.m_typeTextBox);
            this.m_topPanel.Controls.Add(this.m_catalogPageLabel);
            this.m_topPanel.Controls.Add(this.m_catalogPageTextBox);
            this.m_topPanel.Controls.Add(this.m_installationLabel);
            this.m_topPanel.Controls.Add(this.m_installationTextBox);
            this.m_topPanel.Controls.Add(this.m_materialLabel);
            this.m_topPanel.Controls.Add(this.m_materialTextBox);
            this.m_topPanel.Controls.Add(this.m_textBoxDescription);
            this.m_topPanel.Controls.Add(this.m_shapeLabel);
            this.m_topPanel.Controls.Add(this.m_shapeTextBox);
            this.m_topPanel.Controls.Add(this.m_typeClassAdvancedLabel);
            this.m_topPanel.Controls.Add(this.m_typeClassAdvancedTextBox);
            this.m_topPanel.Controls.Add(this.m_equipmentAdvancedLabel);
            this.m_topPanel.Controls.Add(this.m_equipmentAdvancedTextBox);
            this.m_topPanel.Controls.Add(this.m_frontAppearanceAdvancedLabel);
            this.m_topPanel.Controls.Add(this.m_frontAppearanceAdvancedTextBox);
            this.m_topPanel.Controls.Add(this.m_eanLabel);
            this.m_topPanel.Controls.Add(this.m_eanTextBox);
            this.m_topPanel.Controls.Add(this.m_LabelPrice);
            this.m_topPanel.Controls.Add(this.m_TextBoxPrice);
            this.m_topPanel.Controls.Add(this.m_descriptionLabel);
            this.m_topPanel.Controls.Add(this.m_textBoxName);
            this.m_topPanel.Controls.Add(this.m_nameLabel);
            this.m_topPanel.Controls.Add(this.m_orderNumberLabel);
            this.m_topPanel.Controls.Add(this.m_textBoxOrderNumber);
            this.m_topPanel.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_topPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_topPanel.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_topPanel.IgnoreSkin = false;
            this.m_topPanel.IsCurrent = false;
            this.m_topPanel.Location = new System.Drawing.Point(0, 0);
            this.m_topPanel.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.m_topPanel.Name = "m_topPanel";
            this.m_topPanel.NeedPaintDeepness = false;
            this.m_topPanel.Size = new System.Drawing.Size(724, 938);
            this.m_topPanel.TabIndex = 79;
            this.m_topPanel.TopBorder = false;
            this.m_topPanel.UseGradient = false;
            // 
            // m_connectionTypeComboBox
            // 
            this.m_connectionTypeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_connectionTypeComboBox.BackColor = System.Drawing.Color.FromArgb(215, 215, 215);
            this.m_connectionTypeComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.m_connectionTypeComboBox.DrawText = true;
            this.m_connectionTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_connectionTypeComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_connectionTypeComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_connectionTypeComboBox.FormattingEnabled = true;
            this.m_connectionTypeComboBox.ItemImageShift = 0;
            this.m_connectionTypeComboBox.ItemTextShift = 0F;
            this.m_connectionTypeComboBox.Location = new System.Drawing.Point(212, 877);
            this.m_connectionTypeComboBox.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.m_connectionTypeComboBox.Name = "m_connectionTypeComboBox";
            this.m_connectionTypeComboBox.Size = new System.Drawing.Size(436, 33);
            this.m_connectionTypeComboBox.TabIndex = 95;
            this.m_connectionTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.OnConnectionTypeSelectedIndexChanged);
            // 
            // m_connectionTypeLabel
            // 
            this.m_connectionTypeLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_connectionTypeLabel.Location = new System.Drawing.Point(0, 865);
            this.m_connectionTypeLabel.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_connectionTypeLabel.Name = "m_connectionTypeLabel";
            this.m_connectionTypeLabel.Size = new System.Drawing.Size(200, 58);
            this.m_connectionTypeLabel.TabIndex = 94;
            this.m_connectionTypeLabel.Text = "Worktop connection type";
            this.m_connectionTypeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_handingLabel
            // 
            this.m_handingLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_handingLabel.Location = new System.Drawing.Point(0, 815);
            this.m_handingLabel.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_handingLabel.Name = "m_handingLabel";
            this.m_handingLabel.Size = new System.Drawing.Size(200, 37);
            this.m_handingLabel.TabIndex = 93;
            this.m_handingLabel.Text = "Handing";
            this.m_handingLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_buttonsPanel
            // 
            this.m_buttonsPanel.Advanced3DBorder = false;
            this.m_buttonsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonsPanel.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonsPanel.BottomBorder = false;
            this.m_buttonsPanel.Controls.Add(this.m_buttonLeft);
            this.m_buttonsPanel.Controls.Add(this.m_buttonRight);
            this.m_buttonsPanel.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonsPanel.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonsPanel.IgnoreSkin = false;
            this.m_buttonsPanel.IsCurrent = false;
            this.m_buttonsPanel.Location = new System.Drawing.Point(212, 804);
            this.m_buttonsPanel.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.m_buttonsPanel.Name = "m_buttonsPanel";
            this.m_buttonsPanel.NeedPaintDeepness = false;
            this.m_buttonsPanel.Size = new System.Drawing.Size(440, 58);
            this.m_buttonsPanel.TabIndex = 92;
            this.m_buttonsPanel.TopBorder = false;
            this.m_buttonsPanel.UseGradient = false;
            this.m_buttonsPanel.SizeChanged += new System.EventHandler(this.OnButtonsPanelSizeChanged);
            // 
            // m_buttonLeft
            // 
            this.m_buttonLeft.ActiveTextColor = false;
            this.m_buttonLeft.AdvancedMode = false;
            this.m_buttonLeft.AutoCheck = false;
            this.m_buttonLeft.AutoScaleIcon = false;
            this.m_buttonLeft.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonLeft.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonLeft.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonLeft.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonLeft.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonLeft.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonLeft.Checked = true;
            this.m_buttonLeft.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonLeft.Description = "";
            this.m_buttonLeft.DisabledIcon = null;
            this.m_buttonLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_buttonLeft.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonLeft.Icon = null;
            this.m_buttonLeft.IconMouseDown = null;
            this.m_buttonLeft.IconMouseOver = null;
            this.m_buttonLeft.Id = null;
            this.m_buttonLeft.IgnoreSkin = false;
            this.m_buttonLeft.Location = new System.Drawing.Point(0, 0);
            this.m_buttonLeft.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.m_buttonLeft.Name = "m_buttonLeft";
            this.m_buttonLeft.OneLine = false;
            this.m_buttonLeft.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonLeft.ShowDialogIndicator = false;
            this.m_buttonLeft.ShowMenuIndicator = false;
            this.m_buttonLeft.ShowSettingsIndicator = false;
            this.m_buttonLeft.Size = new System.Drawing.Size(220, 58);
            this.m_buttonLeft.Style = Priteza.Framework.Skin.Controls.ButtonStyles.RadioButton;
            this.m_buttonLeft.TabIndex = 64;
            this.m_buttonLeft.Text = "Left";
            this.m_buttonLeft.TextAntiAlias = false;
            this.m_buttonLeft.TextOffset = 0;
            this.m_buttonLeft.UseOverline = false;
            this.m_buttonLeft.UseRightLine = false;
            this.m_buttonLeft.UseVisualStyleBackColor = false;
            this.m_buttonLeft.Click += new System.EventHandler(this.OnLeftButtonClick);
            // 
            // m_buttonRight
            // 
            this.m_buttonRight.ActiveTextColor = false;
            this.m_buttonRight.AdvancedMode = false;
            this.m_buttonRight.AutoCheck = false;
            this.m_buttonRight.AutoScaleIcon = false;
            this.m_buttonRight.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonRight.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonRight.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonRight.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonRight.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonRight.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonRight.Checked = false;
            this.m_buttonRight.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonRight.Description = "";
            this.m_buttonRight.DisabledIcon = null;
            this.m_buttonRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonRight.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonRight.Icon = null;
            this.m_buttonRight.IconMouseDown = null;
            this.m_buttonRight.IconMouseOver = null;
            this.m_buttonRight.Id = null;
            this.m_buttonRight.IgnoreSkin = false;
            this.m_buttonRight.Location = new System.Drawing.Point(220, 0);
            this.m_buttonRight.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.m_buttonRight.Name = "m_buttonRight";
            this.m_buttonRight.OneLine = false;
            this.m_buttonRight.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonRight.ShowDialogIndicator = false;
            this.m_buttonRight.ShowMenuIndicator = false;
            this.m_buttonRight.ShowSettingsIndicator = false;
            this.m_buttonRight.Size = new System.Drawing.Size(220, 58);
            this.m_buttonRight.Style = Priteza.Framework.Skin.Controls.ButtonStyles.RadioButton;
            this.m_buttonRight.TabIndex = 65;
            this.m_buttonRight.Text = "Right";
            this.m_buttonRight.TextAntiAlias = false;
            this.m_buttonRight.TextOffset = 0;
            this.m_buttonRight.UseOverline = false;
            this.m_buttonRight.UseRightLine = false;
            this.m_buttonRight.UseVisualStyleBackColor = false;
            this.m_buttonRight.Click += new System.EventHandler(this.OnRightButtonClick);
            // 
            // m_typeLabel
            // 
            this.m_typeLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_typeLabel.Location = new System.Drawing.Point(0, 125);
            this.m_typeLabel.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_typeLabel.Name = "m_typeLabel";
            this.m_typeLabel.Size = new System.Drawing.Size(200, 37);
            this.m_typeLabel.TabIndex = 91;
            this.m_typeLabel.Text = "Type";
            this.m_typeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_typeTextBox
            // 
            this.m_typeTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_typeTextBox.DrawHover = true;
            this.m_typeTextBox.Location = new System.Drawing.Point(212, 125);
            this.m_typeTextBox.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.m_typeTextBox.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_typeTextBox.Name = "m_typeTextBox";
            this.m_typeTextBox.ReadOnly = true;
            this.m_typeTextBox.Size = new System.Drawing.Size(440, 31);
            this.m_typeTextBox.TabIndex = 90;
            // 
            // m_catalogPageLabel
            // 
            this.m_catalogPageLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_catalogPageLabel.Location = new System.Drawing.Point(0, 462);
            this.m_catalogPageLabel.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_catalogPageLabel.Name = "m_catalogPageLabel";
            this.m_catalogPageLabel.Size = new System.Drawing.Size(200, 37);
            this.m_catalogPageLabel.TabIndex = 89;
            this.m_catalogPageLabel.Text = "Catalog page";
            this.m_catalogPageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_catalogPageTextBox
            // 
            this.m_catalogPageTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_catalogPageTextBox.DrawHover = true;
            this.m_catalogPageTextBox.Location = new System.Drawing.Point(212, 462);
            this.m_catalogPageTextBox.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.m_catalogPageTextBox.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_catalogPageTextBox.Name = "m_catalogPageTextBox";
            this.m_catalogPageTextBox.ReadOnly = true;
            this.m_catalogPageTextBox.Size = new System.Drawing.Size(440, 31);
            this.m_catalogPageTextBox.TabIndex = 88;
            // 
            // m_installationLabel
            // 
            this.m_installationLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_installationLabel.Location = new System.Drawing.Point(0, 267);
            this.m_installationLabel.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_installationLabel.Name = "m_installationLabel";
            this.m_installationLabel.Size = new System.Drawing.Size(200, 37);
            this.m_installationLabel.TabIndex = 87;
            this.m_installationLabel.Text = "Installation";
            this.m_installationLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_installationTextBox
            // 
            this.m_installationTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_installationTextBox.DrawHover = true;
            this.m_installationTextBox.Location = new System.Drawing.Point(212, 267);
            this.m_installationTextBox.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.m_installationTextBox.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_installationTextBox.Name = "m_installationTextBox";
            this.m_installationTextBox.ReadOnly = true;
            this.m_installationTextBox.Size = new System.Drawing.Size(440, 31);
            this.m_installationTextBox.TabIndex = 86;
            // 
            // m_materialLabel
            // 
            this.m_materialLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_materialLabel.Location = new System.Drawing.Point(0, 412);
            this.m_materialLabel.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_materialLabel.Name = "m_materialLabel";
            this.m_materialLabel.Size = new System.Drawing.Size(200, 37);
            this.m_materialLabel.TabIndex = 85;
            this.m_materialLabel.Text = "Material";
            this.m_materialLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_materialTextBox
            // 
            this.m_materialTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_materialTextBox.DrawHover = true;
            this.m_materialTextBox.Location = new System.Drawing.Point(212, 412);
            this.m_materialTextBox.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.m_materialTextBox.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_materialTextBox.Name = "m_materialTextBox";
            this.m_materialTextBox.ReadOnly = true;
            this.m_materialTextBox.Size = new System.Drawing.Size(440, 31);
            this.m_materialTextBox.TabIndex = 84;
            // 
            // m_textBoxDescription
            // 
            this.m_textBoxDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBoxDescription.Location = new System.Drawing.Point(212, 512);
            this.m_textBoxDescription.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.m_textBoxDescription.Name = "m_textBoxDescription";
            this.m_textBoxDescription.ReadOnly = true;
            this.m_textBoxDescription.Size = new System.Drawing.Size(436, 181);
            this.m_textBoxDescription.TabIndex = 83;
            this.m_textBoxDescription.Text = "";
            // 
            // m_shapeLabel
            // 
            this.m_shapeLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_shapeLabel.Location = new System.Drawing.Point(0, 363);
            this.m_shapeLabel.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_shapeLabel.Name = "m_shapeLabel";
            this.m_shapeLabel.Size = new System.Drawing.Size(200, 37);
            this.m_shapeLabel.TabIndex = 82;
            this.m_shapeLabel.Text = "Shape";
            this.m_shapeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_shapeTextBox
            // 
            this.m_shapeTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_shapeTextBox.DrawHover = true;
            this.m_shapeTextBox.Location = new System.Drawing.Point(212, 363);
            this.m_shapeTextBox.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.m_shapeTextBox.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_shapeTextBox.Name = "m_shapeTextBox";
            this.m_shapeTextBox.ReadOnly = true;
            this.m_shapeTextBox.Size = new System.Drawing.Size(440, 31);
            this.m_shapeTextBox.TabIndex = 81;
            // 
            // m_typeClassAdvancedLabel
            // 
            this.m_typeClassAdvancedLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_typeClassAdvancedLabel.Location = new System.Drawing.Point(0, 315);
            this.m_typeClassAdvancedLabel.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_typeClassAdvancedLabel.Name = "m_typeClassAdvancedLabel";
            this.m_typeClassAdvancedLabel.Size = new System.Drawing.Size(200, 37);
            this.m_typeClassAdvancedLabel.TabIndex = 80;
            this.m_typeClassAdvancedLabel.Text = "Type class";
            this.m_typeClassAdvancedLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_typeClassAdvancedTextBox
            // 
            this.m_typeClassAdvancedTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_typeClassAdvancedTextBox.DrawHover = true;
            this.m_typeClassAdvancedTextBox.Location = new System.Drawing.Point(212, 315);
            this.m_typeClassAdvancedTextBox.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.m_typeClassAdvancedTextBox.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_typeClassAdvancedTextBox.Name = "m_typeClassAdvancedTextBox";
            this.m_typeClassAdvancedTextBox.ReadOnly = true;
            this.m_typeClassAdvancedTextBox.Size = new System.Drawing.Size(440, 31);
            this.m_typeClassAdvancedTextBox.TabIndex = 79;
            // 
            // m_equipmentAdvancedLabel
            // 
            this.m_equipmentAdvancedLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_equipmentAdvancedLabel.Location = new System.Drawing.Point(0, 219);
            this.m_equipmentAdvancedLabel.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_equipmentAdvancedLabel.Name = "m_equipmentAdvancedLabel";
            this.m_equipmentAdvancedLabel.Size = new System.Drawing.Size(200, 37);
            this.m_equipmentAdvancedLabel.TabIndex = 78;
            this.m_equipmentAdvancedLabel.Text = "Equipment";
            this.m_equipmentAdvancedLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_equipmentAdvancedTextBox
            // 
            this.m_equipmentAdvancedTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_equipmentAdvancedTextBox.DrawHover = true;
            this.m_equipmentAdvancedTextBox.Location = new System.Drawing.Point(212, 219);
            this.m_equipmentAdvancedTextBox.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.m_equipmentAdvancedTextBox.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_equipmentAdvancedTextBox.Name = "m_equipmentAdvancedTextBox";
            this.m_equipmentAdvancedTextBox.ReadOnly = true;
            this.m_equipmentAdvancedTextBox.Size = new System.Drawing.Size(440, 31);
            this.m_equipmentAdvancedTextBox.TabIndex = 77;
            // 
            // m_frontAppearanceAdvancedLabel
            // 
            this.m_frontAppearanceAdvancedLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_frontAppearanceAdvancedLabel.Location = new System.Drawing.Point(0, 171);
            this.m_frontAppearanceAdvancedLabel.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_frontAppearanceAdvancedLabel.Name = "m_frontAppearanceAdvancedLabel";
            this.m_frontAppearanceAdvancedLabel.Size = new System.Drawing.Size(200, 37);
            this.m_frontAppearanceAdvancedLabel.TabIndex = 76;
            this.m_frontAppearanceAdvancedLabel.Text = "Front appearance";
            this.m_frontAppearanceAdvancedLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_frontAppearanceAdvancedTextBox
            // 
            this.m_frontAppearanceAdvancedTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_frontAppearanceAdvancedTextBox.DrawHover = true;
            this.m_frontAppearanceAdvancedTextBox.Location = new System.Drawing.Point(212, 171);
            this.m_frontAppearanceAdvancedTextBox.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.m_frontAppearanceAdvancedTextBox.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_frontAppearanceAdvancedTextBox.Name = "m_frontAppearanceAdvancedTextBox";
            this.m_frontAppearanceAdvancedTextBox.ReadOnly = true;
            this.m_frontAppearanceAdvancedTextBox.Size = new System.Drawing.Size(440, 31);
            this.m_frontAppearanceAdvancedTextBox.TabIndex = 75;
            // 
            // m_eanLabel
            // 
            this.m_eanLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_eanLabel.Location = new System.Drawing.Point(0, 708);
            this.m_eanLabel.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_eanLabel.Name = "m_eanLabel";
            this.m_eanLabel.Size = new System.Drawing.Size(200, 37);
            this.m_eanLabel.TabIndex = 74;
            this.m_eanLabel.Text = "EAN";
            this.m_eanLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_eanTextBox
            // 
            this.m_eanTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_eanTextBox.DrawHover = true;
            this.m_eanTextBox.Location = new System.Drawing.Point(212, 708);
            this.m_eanTextBox.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.m_eanTextBox.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_eanTextBox.Name = "m_eanTextBox";
            this.m_eanTextBox.ReadOnly = true;
            this.m_eanTextBox.Size = new System.Drawing.Size(440, 31);
            this.m_eanTextBox.TabIndex = 73;
            // 
            // m_LabelPrice
            // 
            this.m_LabelPrice.BackColor = System.Drawing.Color.Transparent;
            this.m_LabelPrice.Location = new System.Drawing.Point(0, 756);
            this.m_LabelPrice.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_LabelPrice.Name = "m_LabelPrice";
            this.m_LabelPrice.Size = new System.Drawing.Size(200, 37);
            this.m_LabelPrice.TabIndex = 72;
            this.m_LabelPrice.Text = "Price points";
            this.m_LabelPrice.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_TextBoxPrice
            // 
            this.m_TextBoxPrice.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_TextBoxPrice.DrawHover = true;
            this.m_TextBoxPrice.Location = new System.Drawing.Point(212, 756);
            this.m_TextBoxPrice.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.m_TextBoxPrice.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_TextBoxPrice.Name = "m_TextBoxPrice";
            this.m_TextBoxPrice.ReadOnly = true;
            this.m_TextBoxPrice.Size = new System.Drawing.Size(440, 31);
            this.m_TextBoxPrice.TabIndex = 71;
            // 
            // m_descriptionLabel
            // 
            this.m_descriptionLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_descriptionLabel.Location = new System.Drawing.Point(0, 512);
            this.m_descriptionLabel.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_descriptionLabel.Name = "m_descriptionLabel";
            this.m_descriptionLabel.Size = new System.Drawing.Size(200, 37);
            this.m_descriptionLabel.TabIndex = 70;
            this.m_descriptionLabel.Text = "Description";
            this.m_descriptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_textBoxName
            // 
            this.m_textBoxName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBoxName.DrawHover = true;
            this.m_textBoxName.Location = new System.Drawing.Point(212, 75);
            this.m_textBoxName.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.m_textBoxName.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_textBoxName.Name = "m_textBoxName";
            this.m_textBoxName.ReadOnly = true;
            this.m_textBoxName.Size = new System.Drawing.Size(440, 31);
            this.m_textBoxName.TabIndex = 66;
            // 
            // m_nameLabel
            // 
            this.m_nameLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_nameLabel.Location = new System.Drawing.Point(0, 75);
            this.m_nameLabel.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_nameLabel.Name = "m_nameLabel";
            this.m_nameLabel.Size = new System.Drawing.Size(200, 31);
            this.m_nameLabel.TabIndex = 69;
            this.m_nameLabel.Text = "Name";
            this.m_nameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_orderNumberLabel
            // 
            this.m_orderNumberLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_orderNumberLabel.Location = new System.Drawing.Point(0, 29);
            this.m_orderNumberLabel.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_orderNumberLabel.Name = "m_orderNumberLabel";
            this.m_orderNumberLabel.Size = new System.Drawing.Size(200, 31);
            this.m_orderNumberLabel.TabIndex = 68;
            this.m_orderNumberLabel.Text = "Order number";
            this.m_orderNumberLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_textBoxOrderNumber
            // 
            this.m_textBoxOrderNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBoxOrderNumber.DrawHover = true;
            this.m_textBoxOrderNumber.Location = new System.Drawing.Point(212, 27);
            this.m_textBoxOrderNumber.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.m_textBoxOrderNumber.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_textBoxOrderNumber.Name = "m_textBoxOrderNumber";
            this.m_textBoxOrderNumber.ReadOnly = true;
            this.m_textBoxOrderNumber.Size = new System.Drawing.Size(440, 31);
            this.m_textBoxOrderNumber.TabIndex = 65;
            // 
            // m_sizePanel
            // 
            this.m_sizePanel.Advanced3DBorder = false;
            this.m_sizePanel.BackColorGradient = System.Drawing.Color.White;
            this.m_sizePanel.BottomBorder = false;
            this.m_sizePanel.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_sizePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_sizePanel.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_sizePanel.IgnoreSkin = false;
            this.m_sizePanel.IsCurrent = false;
            this.m_sizePanel.Location = new System.Drawing.Point(0, 1185);
            this.m_sizePanel.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.m_sizePanel.Name = "m_sizePanel";
            this.m_sizePanel.NeedPaintDeepness = false;
            this.m_sizePanel.Size = new System.Drawing.Size(724, 247);
            this.m_sizePanel.TabIndex = 80;
            this.m_sizePanel.TopBorder = false;
            this.m_sizePanel.UseGradient = false;
            // 
            // m_generatedPartsPanel
            // 
            this.m_generatedPartsPanel.Advanced3DBorder = false;
            this.m_generatedPartsPanel.BackColorGradient = System.Drawing.Color.White;
            this.m_generatedPartsPanel.BottomBorder = false;
            this.m_generatedPartsPanel.Controls.Add(this.m_checkBoxGeneratePlinth);
            this.m_generatedPartsPanel.Controls.Add(this.m_checkBoxGenerateWorktop);
            this.m_generatedPartsPanel.Controls.Add(this.m_checkBoxGenerateRecessElement);
            this.m_generatedPartsPanel.Controls.Add(this.m_checkBoxGenerateCeilingFiller);
            this.m_generatedPartsPanel.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_generatedPartsPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_generatedPartsPanel.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_generatedPartsPanel.IgnoreSkin = false;
            this.m_generatedPartsPanel.IsCurrent = false;
            this.m_generatedPartsPanel.Location = new System.Drawing.Point(0, 938);
            this.m_generatedPartsPanel.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.m_generatedPartsPanel.Name = "m_generatedPartsPanel";
            this.m_generatedPartsPanel.NeedPaintDeepness = false;
            this.m_generatedPartsPanel.Size = new System.Drawing.Size(724, 200);
            this.m_generatedPartsPanel.TabIndex = 80;
            this.m_generatedPartsPanel.TopBorder = false;
            this.m_generatedPartsPanel.UseGradient = false;
            // 
            // m_checkBoxGenerateCeilingFiller
            // 
            this.m_checkBoxGenerateCeilingFiller.AutoSize = true;
            this.m_checkBoxGenerateCeilingFiller.Checked = true;
            this.m_checkBoxGenerateCeilingFiller.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_checkBoxGenerateCeilingFiller.Location = new System.Drawing.Point(212, 157);
            this.m_checkBoxGenerateCeilingFiller.Name = "m_checkBoxGenerateCeilingFiller";
            this.m_checkBoxGenerateCeilingFiller.Size = new System.Drawing.Size(400, 31);
            this.m_checkBoxGenerateCeilingFiller.TabIndex = 20;
            this.m_checkBoxGenerateCeilingFiller.Text = "Generate Ceiling Filler";
            this.m_checkBoxGenerateCeilingFiller.UseVisualStyleBackColor = true;
            this.m_checkBoxGenerateCeilingFiller.CheckedChanged += new System.EventHandler(this.OnGeneratedPartsCheckedChanged);
            // 
            // m_checkBoxGenerateRecessElement
            // 
            this.m_checkBoxGenerateRecessElement.AutoSize = true;
            this.m_checkBoxGenerateRecessElement.Checked = true;
            this.m_checkBoxGenerateRecessElement.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_checkBoxGenerateRecessElement.Location = new System.Drawing.Point(212, 111);
            this.m_checkBoxGenerateRecessElement.Name = "m_checkBoxGenerateRecessElement";
            this.m_checkBoxGenerateRecessElement.Size = new System.Drawing.Size(400, 31);
            this.m_checkBoxGenerateRecessElement.TabIndex = 19;
            this.m_checkBoxGenerateRecessElement.Text = "Generate Recess Element";
            this.m_checkBoxGenerateRecessElement.UseVisualStyleBackColor = true;
            this.m_checkBoxGenerateRecessElement.CheckedChanged += new System.EventHandler(this.OnGeneratedPartsCheckedChanged);
            // 
            // m_checkBoxGeneratePlinth
            // 
            this.m_checkBoxGeneratePlinth.AutoSize = true;
            this.m_checkBoxGeneratePlinth.Checked = true;
            this.m_checkBoxGeneratePlinth.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_checkBoxGeneratePlinth.Location = new System.Drawing.Point(212, 19);
            this.m_checkBoxGeneratePlinth.Name = "m_checkBoxGeneratePlinth";
            this.m_checkBoxGeneratePlinth.Size = new System.Drawing.Size(400, 31);
            this.m_checkBoxGeneratePlinth.TabIndex = 20;
            this.m_checkBoxGeneratePlinth.Text = "Generate plinth";
            this.m_checkBoxGeneratePlinth.UseVisualStyleBackColor = true;
            this.m_checkBoxGeneratePlinth.CheckedChanged += new System.EventHandler(this.OnGeneratedPartsCheckedChanged);
            // 
            // m_checkBoxGenerateWorktop
            // 
            this.m_checkBoxGenerateWorktop.AutoSize = true;
            this.m_checkBoxGenerateWorktop.Checked = true;
            this.m_checkBoxGenerateWorktop.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_checkBoxGenerateWorktop.Location = new System.Drawing.Point(212, 65);
            this.m_checkBoxGenerateWorktop.Name = "m_checkBoxGenerateWorktop";
            this.m_checkBoxGenerateWorktop.Size = new System.Drawing.Size(400, 31);
            this.m_checkBoxGenerateWorktop.TabIndex = 19;
            this.m_checkBoxGenerateWorktop.Text = "Generate worktop";
            this.m_checkBoxGenerateWorktop.UseVisualStyleBackColor = true;
            this.m_checkBoxGenerateWorktop.CheckedChanged += new System.EventHandler(this.OnGeneratedPartsCheckedChanged);
            // 
            // IdmObjectPropertiesControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_sizePanel);
            this.Controls.Add(this.m_generatedPartsPanel);
            this.Controls.Add(this.m_topPanel);
            this.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.Name = "IDMObjectPropertiesControl";
            this.Size = new System.Drawing.Size(724, 1185);
            this.m_topPanel.ResumeLayout(false);
            this.m_topPanel.PerformLayout();
            this.m_buttonsPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Priteza.Framework.Skin.Controls.AdvancedPanel m_topPanel;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_descriptionLabel;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBoxName;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_nameLabel;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_orderNumberLabel;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBoxOrderNumber;
        private Priteza.Framework.Skin.Controls.AdvancedPanel m_sizePanel;
        private Priteza.Framework.Skin.Controls.AdvancedPanel m_generatedPartsPanel;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_LabelPrice;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_TextBoxPrice;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_shapeLabel;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_shapeTextBox;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_typeClassAdvancedLabel;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_typeClassAdvancedTextBox;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_equipmentAdvancedLabel;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_equipmentAdvancedTextBox;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_frontAppearanceAdvancedLabel;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_frontAppearanceAdvancedTextBox;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_eanLabel;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_eanTextBox;
        private System.Windows.Forms.RichTextBox m_textBoxDescription;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_installationLabel;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_installationTextBox;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_materialLabel;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_materialTextBox;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_catalogPageLabel;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_catalogPageTextBox;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_typeLabel;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_typeTextBox;
        private Priteza.Framework.Skin.Controls.AdvancedPanel m_buttonsPanel;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonLeft;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonRight;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_handingLabel;
        private Priteza.Framework.Skin.Controls.AdvancedComboBox m_connectionTypeComboBox;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_connectionTypeLabel;
        private System.Windows.Forms.CheckBox m_checkBoxGenerateCeilingFiller;
        private System.Windows.Forms.CheckBox m_checkBoxGenerateRecessElement;
        private System.Windows.Forms.CheckBox m_checkBoxGenerateWorktop;
        private System.Windows.Forms.CheckBox m_checkBoxGeneratePlinth;
    }
}
