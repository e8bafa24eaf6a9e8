namespace SanitaryBrowser
{
    partial class DrametroMaterialPropertiesControl
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.m_checkBox_RepeatS = new System.Windows.Forms.CheckBox();
            this.m_checkBox_RepeatT = new System.Windows.Forms.CheckBox();
            this.m_pictureBoxDiffuse = new System.Windows.Forms.PictureBox();
            this.m_pictureBoxEmissive = new System.Windows.Forms.PictureBox();
            this.m_pictureBoxSpecular = new System.Windows.Forms.PictureBox();
            this.m_pictureBoxTexture = new System.Windows.Forms.PictureBox();
            this.m_openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.m_panelMain = new System.Windows.Forms.Panel();
            this.advancedLabel9 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_textBox_Bezeichnung = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_comboBoxMaterialTypes = new Priteza.Framework.Skin.Controls.AdvancedComboBox();
            this.m_orderInfotext = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_textBox_Shininess = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_LabelAuspraegung_GeometrieTyp = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.advancedLabel8 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_textBox_TexturDatei = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_textBox_Info_ID = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.advancedLabel7 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_LabelMaterial_ID = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.advancedLabel6 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_TextBox_Specular = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_textBox_Deff_INFOTEXT = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.advancedLabel5 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.advancedLabel3 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_TextBox_Emissive = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.advancedLabel2 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_textBox_Transparency = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_labelColor = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_textBox_MaterialDef_ID = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_textBoxDiffuseColor = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.advancedLabel1 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_Label_IdealeReflexion = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_textBox_AmbientIntensity = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_TextBox_IdealeReflexion = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.advancedLabel4 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxDiffuse)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxEmissive)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxSpecular)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxTexture)).BeginInit();
            this.m_panelMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_checkBox_RepeatS
            // 
            this.m_checkBox_RepeatS.AutoSize = true;
            this.m_checkBox_RepeatS.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_checkBox_RepeatS.Location = new System.Drawing.Point(188, 410);
            this.m_checkBox_RepeatS.Margin = new System.Windows.Forms.Padding(4);
            this.m_checkBox_RepeatS.Name = "m_checkBox_RepeatS";
            this.m_checkBox_RepeatS.Size = new System.Drawing.Size(127, 29);
            this.m_checkBox_RepeatS.TabIndex = 152;
            this.m_checkBox_RepeatS.Text = "RepeatS";
            this.m_checkBox_RepeatS.UseVisualStyleBackColor = true;
            // 
            // m_checkBox_RepeatT
            // 
            this.m_checkBox_RepeatT.AutoSize = true;
            this.m_checkBox_RepeatT.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_checkBox_RepeatT.Location = new System.Drawing.Point(188, 454);
            this.m_checkBox_RepeatT.Margin = new System.Windows.Forms.Padding(4);
            this.m_checkBox_RepeatT.Name = "m_checkBox_RepeatT";
            this.m_checkBox_RepeatT.Size = new System.Drawing.Size(126, 29);
            this.m_checkBox_RepeatT.TabIndex = 153;
            this.m_checkBox_RepeatT.Text = "RepeatT";
            this.m_checkBox_RepeatT.UseVisualStyleBackColor = true;
            // 
            // m_pictureBoxDiffuse
            // 
            this.m_pictureBoxDiffuse.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_pictureBoxDiffuse.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_pictureBoxDiffuse.Location = new System.Drawing.Point(292, 860);
            this.m_pictureBoxDiffuse.Margin = new System.Windows.Forms.Padding(4);
            this.m_pictureBoxDiffuse.Name = "m_pictureBoxDiffuse";
            this.m_pictureBoxDiffuse.Size = new System.Drawing.Size(124, 31);
            this.m_pictureBoxDiffuse.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.m_pictureBoxDiffuse.TabIndex = 165;
            this.m_pictureBoxDiffuse.TabStop = false;
            this.m_pictureBoxDiffuse.Click += new System.EventHandler(this.m_pictureBoxDiffuse_Click);
            // 
            // m_pictureBoxEmissive
            // 
            this.m_pictureBoxEmissive.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_pictureBoxEmissive.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_pictureBoxEmissive.Location = new System.Drawing.Point(292, 908);
            this.m_pictureBoxEmissive.Margin = new System.Windows.Forms.Padding(4);
            this.m_pictureBoxEmissive.Name = "m_pictureBoxEmissive";
            this.m_pictureBoxEmissive.Size = new System.Drawing.Size(124, 31);
            this.m_pictureBoxEmissive.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.m_pictureBoxEmissive.TabIndex = 168;
            this.m_pictureBoxEmissive.TabStop = false;
            this.m_pictureBoxEmissive.Click += new System.EventHandler(this.m_pictureBoxEmissive_Click);
            // 
            // m_pictureBoxSpecular
            // 
            this.m_pictureBoxSpecular.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_pictureBoxSpecular.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_pictureBoxSpecular.Location = new System.Drawing.Point(292, 956);
            this.m_pictureBoxSpecular.Margin = new System.Windows.Forms.Padding(4);
            this.m_pictureBoxSpecular.Name = "m_pictureBoxSpecular";
            this.m_pictureBoxSpecular.Size = new System.Drawing.Size(124, 31);
            this.m_pictureBoxSpecular.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.m_pictureBoxSpecular.TabIndex = 171;
            this.m_pictureBoxSpecular.TabStop = false;
            this.m_pictureBoxSpecular.Click += new System.EventHandler(this.m_pictureBoxSpecular_Click);
            // 
            // m_pictureBoxTexture
            // 
            this.m_pictureBoxTexture.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_pictureBoxTexture.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_pictureBoxTexture.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_pictureBoxTexture.Location = new System.Drawing.Point(292, 238);
            this.m_pictureBoxTexture.Margin = new System.Windows.Forms.Padding(4);
            this.m_pictureBoxTexture.Name = "m_pictureBoxTexture";
            this.m_pictureBoxTexture.Size = new System.Drawing.Size(406, 152);
            this.m_pictureBoxTexture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.m_pictureBoxTexture.TabIndex = 173;
            this.m_pictureBoxTexture.TabStop = false;
            this.m_pictureBoxTexture.Click += new System.EventHandler(this.m_pictureBoxTexture_Click);
            // 
            // m_openFileDialog
            // 
            this.m_openFileDialog.FileName = "m_openFileDialog";
            this.m_openFileDialog.Filter = "Files|*.jpg;*.jpeg;*.png;*.bmp;";
            // 
            // m_panelMain
            // 
            this.m_panelMain.AutoScroll = true;
            this.m_panelMain.Controls.Add(this.m_pictureBoxTexture);
            this.m_panelMain.Controls.Add(this.advancedLabel9);
            this.m_panelMain.Controls.Add(this.m_textBox_Bezeichnung);
            this.m_panelMain.Controls.Add(this.m_comboBoxMaterialTypes);
            this.m_panelMain.Controls.Add(this.m_orderInfotext);
            this.m_panelMain.Controls.Add(this.m_textBox_Shininess);
            this.m_panelMain.Controls.Add(this.m_LabelAuspraegung_GeometrieTyp);
            this.m_panelMain.Controls.Add(this.advancedLabel8);
            this.m_panelMain.Controls.Add(this.m_textBox_TexturDatei);
            this.m_panelMain.Controls.Add(this.m_textBox_Info_ID);
            this.m_panelMain.Controls.Add(this.advancedLabel7);
            this.m_panelMain.Controls.Add(this.m_LabelMaterial_ID);
            this.m_panelMain.Controls.Add(this.advancedLabel6);
            this.m_panelMain.Controls.Add(this.m_checkBox_RepeatS);
            this.m_panelMain.Controls.Add(this.m_TextBox_Specular);
            this.m_panelMain.Controls.Add(this.m_checkBox_RepeatT);
            this.m_panelMain.Controls.Add(this.m_pictureBoxSpecular);
            this.m_panelMain.Controls.Add(this.m_textBox_Deff_INFOTEXT);
            this.m_panelMain.Controls.Add(this.advancedLabel5);
            this.m_panelMain.Controls.Add(this.advancedLabel3);
            this.m_panelMain.Controls.Add(this.m_TextBox_Emissive);
            this.m_panelMain.Controls.Add(this.advancedLabel2);
            this.m_panelMain.Controls.Add(this.m_pictureBoxEmissive);
            this.m_panelMain.Controls.Add(this.m_textBox_Transparency);
            this.m_panelMain.Controls.Add(this.m_labelColor);
            this.m_panelMain.Controls.Add(this.m_textBox_MaterialDef_ID);
            this.m_panelMain.Controls.Add(this.m_textBoxDiffuseColor);
            this.m_panelMain.Controls.Add(this.advancedLabel1);
            this.m_panelMain.Controls.Add(this.m_pictureBoxDiffuse);
            this.m_panelMain.Controls.Add(this.m_Label_IdealeReflexion);
            this.m_panelMain.Controls.Add(this.m_textBox_AmbientIntensity);
            this.m_panelMain.Controls.Add(this.m_TextBox_IdealeReflexion);
            this.m_panelMain.Controls.Add(this.advancedLabel4);
            this.m_panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelMain.Location = new System.Drawing.Point(0, 0);
            this.m_panelMain.Margin = new System.Windows.Forms.Padding(6);
            this.m_panelMain.Name = "m_panelMain";
            this.m_panelMain.Size = new System.Drawing.Size(832, 1129);
            this.m_panelMain.TabIndex = 179;
            // 
            // advancedLabel9
            // 
            this.advancedLabel9.BackColor = System.Drawing.Color.Transparent;
            this.advancedLabel9.Location = new System.Drawing.Point(64, 140);
            this.advancedLabel9.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.advancedLabel9.Name = "advancedLabel9";
            this.advancedLabel9.Size = new System.Drawing.Size(220, 31);
            this.advancedLabel9.TabIndex = 178;
            this.advancedLabel9.Text = "Material Type";
            this.advancedLabel9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_textBox_Bezeichnung
            // 
            this.m_textBox_Bezeichnung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBox_Bezeichnung.DrawHover = true;
            this.m_textBox_Bezeichnung.Location = new System.Drawing.Point(292, 88);
            this.m_textBox_Bezeichnung.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_textBox_Bezeichnung.Name = "m_textBoxInfo_Bezeichnung";
            this.m_textBox_Bezeichnung.Size = new System.Drawing.Size(476, 31);
            this.m_textBox_Bezeichnung.TabIndex = 142;
            this.m_textBox_Bezeichnung.TextChanged += new System.EventHandler(this.m_textBox_Bezeichnung_TextChanged);
            // 
            // m_comboBoxMaterialTypes
            // 
            this.m_comboBoxMaterialTypes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_comboBoxMaterialTypes.BackColor = System.Drawing.Color.FromArgb(215, 215, 215);
            this.m_comboBoxMaterialTypes.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.m_comboBoxMaterialTypes.DrawText = true;
            this.m_comboBoxMaterialTypes.DropDownHeight = 800;
            this.m_comboBoxMaterialTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboBoxMaterialTypes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_comboBoxMaterialTypes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_comboBoxMaterialTypes.FormattingEnabled = true;
            this.m_comboBoxMaterialTypes.IntegralHeight = false;
            this.m_comboBoxMaterialTypes.ItemHeight = 26;
            this.m_comboBoxMaterialTypes.ItemImageShift = 0;
            this.m_comboBoxMaterialTypes.ItemTextShift = 0F;
            this.m_comboBoxMaterialTypes.Location = new System.Drawing.Point(292, 140);
            this.m_comboBoxMaterialTypes.Margin = new System.Windows.Forms.Padding(4);
            this.m_comboBoxMaterialTypes.Name = "m_comboBoxMaterialTypes";
            this.m_comboBoxMaterialTypes.Size = new System.Drawing.Size(476, 32);
            this.m_comboBoxMaterialTypes.TabIndex = 177;
            // 
            // m_orderInfotext
            // 
            this.m_orderInfotext.BackColor = System.Drawing.Color.Transparent;
            this.m_orderInfotext.Location = new System.Drawing.Point(64, 83);
            this.m_orderInfotext.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_orderInfotext.Name = "m_orderInfotext";
            this.m_orderInfotext.Size = new System.Drawing.Size(220, 38);
            this.m_orderInfotext.TabIndex = 144;
            this.m_orderInfotext.Text = "Description";
            this.m_orderInfotext.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_textBox_Shininess
            // 
            this.m_textBox_Shininess.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBox_Shininess.DrawHover = true;
            this.m_textBox_Shininess.Location = new System.Drawing.Point(292, 802);
            this.m_textBox_Shininess.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_textBox_Shininess.Name = "m_textBox_Shininess";
            this.m_textBox_Shininess.Size = new System.Drawing.Size(476, 31);
            this.m_textBox_Shininess.TabIndex = 175;
            this.m_textBox_Shininess.TextChanged += new System.EventHandler(this.m_textBox_Bezeichnung_TextChanged);
            // 
            // m_LabelAuspraegung_GeometrieTyp
            // 
            this.m_LabelAuspraegung_GeometrieTyp.BackColor = System.Drawing.Color.Transparent;
            this.m_LabelAuspraegung_GeometrieTyp.Location = new System.Drawing.Point(64, 192);
            this.m_LabelAuspraegung_GeometrieTyp.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_LabelAuspraegung_GeometrieTyp.Name = "m_LabelAuspraegung_GeometrieTyp";
            this.m_LabelAuspraegung_GeometrieTyp.Size = new System.Drawing.Size(220, 31);
            this.m_LabelAuspraegung_GeometrieTyp.TabIndex = 145;
            this.m_LabelAuspraegung_GeometrieTyp.Text = "Texture Name";
            this.m_LabelAuspraegung_GeometrieTyp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // advancedLabel8
            // 
            this.advancedLabel8.BackColor = System.Drawing.Color.Transparent;
            this.advancedLabel8.Location = new System.Drawing.Point(64, 802);
            this.advancedLabel8.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.advancedLabel8.Name = "advancedLabel8";
            this.advancedLabel8.Size = new System.Drawing.Size(220, 31);
            this.advancedLabel8.TabIndex = 176;
            this.advancedLabel8.Text = "Shininess";
            this.advancedLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_textBox_TexturDatei
            // 
            this.m_textBox_TexturDatei.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBox_TexturDatei.DrawHover = true;
            this.m_textBox_TexturDatei.Location = new System.Drawing.Point(292, 192);
            this.m_textBox_TexturDatei.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_textBox_TexturDatei.Name = "m_textBox_TexturDatei";
            this.m_textBox_TexturDatei.Size = new System.Drawing.Size(476, 31);
            this.m_textBox_TexturDatei.TabIndex = 143;
            this.m_textBox_TexturDatei.TextChanged += new System.EventHandler(this.m_textBox_Bezeichnung_TextChanged);
            // 
            // m_textBox_Info_ID
            // 
            this.m_textBox_Info_ID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBox_Info_ID.DrawHover = true;
            this.m_textBox_Info_ID.Location = new System.Drawing.Point(292, 40);
            this.m_textBox_Info_ID.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_textBox_Info_ID.Name = "m_textBox_Material_ID";
            this.m_textBox_Info_ID.ReadOnly = true;
            this.m_textBox_Info_ID.Size = new System.Drawing.Size(476, 31);
            this.m_textBox_Info_ID.TabIndex = 150;
            // 
            // advancedLabel7
            // 
            this.advancedLabel7.BackColor = System.Drawing.Color.Transparent;
            this.advancedLabel7.Location = new System.Drawing.Point(12, 294);
            this.advancedLabel7.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.advancedLabel7.Name = "advancedLabel7";
            this.advancedLabel7.Size = new System.Drawing.Size(270, 35);
            this.advancedLabel7.TabIndex = 174;
            this.advancedLabel7.Text = "Texture";
            this.advancedLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_LabelMaterial_ID
            // 
            this.m_LabelMaterial_ID.BackColor = System.Drawing.Color.Transparent;
            this.m_LabelMaterial_ID.Location = new System.Drawing.Point(64, 37);
            this.m_LabelMaterial_ID.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_LabelMaterial_ID.Name = "m_LabelMaterial_ID";
            this.m_LabelMaterial_ID.Size = new System.Drawing.Size(220, 38);
            this.m_LabelMaterial_ID.TabIndex = 151;
            this.m_LabelMaterial_ID.Text = "Material_ID";
            this.m_LabelMaterial_ID.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // advancedLabel6
            // 
            this.advancedLabel6.BackColor = System.Drawing.Color.Transparent;
            this.advancedLabel6.Location = new System.Drawing.Point(24, 956);
            this.advancedLabel6.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.advancedLabel6.Name = "advancedLabel6";
            this.advancedLabel6.Size = new System.Drawing.Size(258, 31);
            this.advancedLabel6.TabIndex = 170;
            this.advancedLabel6.Text = "Specular";
            this.advancedLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_TextBox_Specular
            // 
            this.m_TextBox_Specular.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_TextBox_Specular.DrawHover = true;
            this.m_TextBox_Specular.Location = new System.Drawing.Point(424, 956);
            this.m_TextBox_Specular.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_TextBox_Specular.Name = "m_TextBox_Specular";
            this.m_TextBox_Specular.ReadOnly = true;
            this.m_TextBox_Specular.Size = new System.Drawing.Size(344, 31);
            this.m_TextBox_Specular.TabIndex = 172;
            // 
            // m_textBox_Deff_INFOTEXT
            // 
            this.m_textBox_Deff_INFOTEXT.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBox_Deff_INFOTEXT.DrawHover = true;
            this.m_textBox_Deff_INFOTEXT.Location = new System.Drawing.Point(292, 610);
            this.m_textBox_Deff_INFOTEXT.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_textBox_Deff_INFOTEXT.Name = "m_textBox_Deff_INFOTEXT";
            this.m_textBox_Deff_INFOTEXT.Size = new System.Drawing.Size(476, 31);
            this.m_textBox_Deff_INFOTEXT.TabIndex = 154;
            this.m_textBox_Deff_INFOTEXT.TextChanged += new System.EventHandler(this.m_textBox_Bezeichnung_TextChanged);
            // 
            // advancedLabel5
            // 
            this.advancedLabel5.BackColor = System.Drawing.Color.Transparent;
            this.advancedLabel5.Location = new System.Drawing.Point(48, 908);
            this.advancedLabel5.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.advancedLabel5.Name = "advancedLabel5";
            this.advancedLabel5.Size = new System.Drawing.Size(236, 31);
            this.advancedLabel5.TabIndex = 167;
            this.advancedLabel5.Text = "Emissive";
            this.advancedLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // advancedLabel3
            // 
            this.advancedLabel3.BackColor = System.Drawing.Color.Transparent;
            this.advancedLabel3.Location = new System.Drawing.Point(64, 604);
            this.advancedLabel3.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.advancedLabel3.Name = "advancedLabel3";
            this.advancedLabel3.Size = new System.Drawing.Size(220, 38);
            this.advancedLabel3.TabIndex = 156;
            this.advancedLabel3.Text = "INFOTEXT";
            this.advancedLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_TextBox_Emissive
            // 
            this.m_TextBox_Emissive.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_TextBox_Emissive.DrawHover = true;
            this.m_TextBox_Emissive.Location = new System.Drawing.Point(424, 908);
            this.m_TextBox_Emissive.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_TextBox_Emissive.Name = "m_TextBox_Emissive";
            this.m_TextBox_Emissive.ReadOnly = true;
            this.m_TextBox_Emissive.Size = new System.Drawing.Size(344, 31);
            this.m_TextBox_Emissive.TabIndex = 169;
            // 
            // advancedLabel2
            // 
            this.advancedLabel2.BackColor = System.Drawing.Color.Transparent;
            this.advancedLabel2.Location = new System.Drawing.Point(64, 660);
            this.advancedLabel2.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.advancedLabel2.Name = "advancedLabel2";
            this.advancedLabel2.Size = new System.Drawing.Size(220, 31);
            this.advancedLabel2.TabIndex = 157;
            this.advancedLabel2.Text = "Transparency";
            this.advancedLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_textBox_Transparency
            // 
            this.m_textBox_Transparency.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBox_Transparency.DrawHover = true;
            this.m_textBox_Transparency.Location = new System.Drawing.Point(292, 660);
            this.m_textBox_Transparency.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_textBox_Transparency.Name = "m_TextBox_Transparency";
            this.m_textBox_Transparency.Size = new System.Drawing.Size(476, 31);
            this.m_textBox_Transparency.TabIndex = 155;
            this.m_textBox_Transparency.TextChanged += new System.EventHandler(this.m_textBox_Bezeichnung_TextChanged);
            // 
            // m_labelColor
            // 
            this.m_labelColor.BackColor = System.Drawing.Color.Transparent;
            this.m_labelColor.Location = new System.Drawing.Point(48, 860);
            this.m_labelColor.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_labelColor.Name = "m_labelColor";
            this.m_labelColor.Size = new System.Drawing.Size(236, 31);
            this.m_labelColor.TabIndex = 164;
            this.m_labelColor.Text = "Diffuse";
            this.m_labelColor.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_textBox_MaterialDef_ID
            // 
            this.m_textBox_MaterialDef_ID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBox_MaterialDef_ID.DrawHover = true;
            this.m_textBox_MaterialDef_ID.Location = new System.Drawing.Point(292, 562);
            this.m_textBox_MaterialDef_ID.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_textBox_MaterialDef_ID.Name = "m_textBox_MaterialDef_ID";
            this.m_textBox_MaterialDef_ID.ReadOnly = true;
            this.m_textBox_MaterialDef_ID.Size = new System.Drawing.Size(476, 31);
            this.m_textBox_MaterialDef_ID.TabIndex = 158;
            this.m_textBox_MaterialDef_ID.TextChanged += new System.EventHandler(this.m_textBox_Bezeichnung_TextChanged);
            // 
            // m_textBoxDiffuseColor
            // 
            this.m_textBoxDiffuseColor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBoxDiffuseColor.DrawHover = true;
            this.m_textBoxDiffuseColor.Location = new System.Drawing.Point(424, 860);
            this.m_textBoxDiffuseColor.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_textBoxDiffuseColor.Name = "m_textBox_DiffuseColor";
            this.m_textBoxDiffuseColor.ReadOnly = true;
            this.m_textBoxDiffuseColor.Size = new System.Drawing.Size(344, 31);
            this.m_textBoxDiffuseColor.TabIndex = 166;
            // 
            // advancedLabel1
            // 
            this.advancedLabel1.BackColor = System.Drawing.Color.Transparent;
            this.advancedLabel1.Location = new System.Drawing.Point(64, 556);
            this.advancedLabel1.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.advancedLabel1.Name = "advancedLabel1";
            this.advancedLabel1.Size = new System.Drawing.Size(220, 38);
            this.advancedLabel1.TabIndex = 159;
            this.advancedLabel1.Text = "MaterialDef_ID";
            this.advancedLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_Label_IdealeReflexion
            // 
            this.m_Label_IdealeReflexion.BackColor = System.Drawing.Color.Transparent;
            this.m_Label_IdealeReflexion.Location = new System.Drawing.Point(64, 706);
            this.m_Label_IdealeReflexion.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_Label_IdealeReflexion.Name = "m_Label_IdealeReflexion";
            this.m_Label_IdealeReflexion.Size = new System.Drawing.Size(220, 31);
            this.m_Label_IdealeReflexion.TabIndex = 161;
            this.m_Label_IdealeReflexion.Text = "Ideale Reflexion";
            this.m_Label_IdealeReflexion.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_textBox_AmbientIntensity
            // 
            this.m_textBox_AmbientIntensity.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBox_AmbientIntensity.DrawHover = true;
            this.m_textBox_AmbientIntensity.Location = new System.Drawing.Point(292, 756);
            this.m_textBox_AmbientIntensity.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_textBox_AmbientIntensity.Name = "m_textBox_AmbientIntensity";
            this.m_textBox_AmbientIntensity.Size = new System.Drawing.Size(476, 31);
            this.m_textBox_AmbientIntensity.TabIndex = 162;
            this.m_textBox_AmbientIntensity.TextChanged += new System.EventHandler(this.m_textBox_Bezeichnung_TextChanged);
            // 
            // m_TextBox_IdealeReflexion
            // 
            this.m_TextBox_IdealeReflexion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_TextBox_IdealeReflexion.DrawHover = true;
            this.m_TextBox_IdealeReflexion.Location = new System.Drawing.Point(292, 706);
            this.m_TextBox_IdealeReflexion.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_TextBox_IdealeReflexion.Name = "m_TextBox_IdealeReflexion";
            this.m_TextBox_IdealeReflexion.Size = new System.Drawing.Size(476, 31);
            this.m_TextBox_IdealeReflexion.TabIndex = 160;
            this.m_TextBox_IdealeReflexion.TextChanged += new System.EventHandler(this.m_textBox_Bezeichnung_TextChanged);
            // 
            // advancedLabel4
            // 
            this.advancedLabel4.BackColor = System.Drawing.Color.Transparent;
            this.advancedLabel4.Location = new System.Drawing.Point(64, 756);
            this.advancedLabel4.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.advancedLabel4.Name = "advancedLabel4";
            this.advancedLabel4.Size = new System.Drawing.Size(220, 31);
            this.advancedLabel4.TabIndex = 163;
            this.advancedLabel4.Text = "Ambient Intensity";
            this.advancedLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // DrametroMaterialPropertiesControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_panelMain);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "DrametroMaterialPropertiesControl";
            this.Size = new System.Drawing.Size(832, 1129);
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxDiffuse)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxEmissive)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxSpecular)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxTexture)).EndInit();
            this.m_panelMain.ResumeLayout(false);
            this.m_panelMain.PerformLayout();
            this.ResumeLayout(false);
        }

        private Priteza.Framework.Skin.Controls.AdvancedLabel m_LabelMaterial_ID;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBox_Info_ID;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBox_TexturDatei;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_LabelAuspraegung_GeometrieTyp;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_orderInfotext;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBox_Bezeichnung;
        private System.Windows.Forms.CheckBox m_checkBox_RepeatS;
        private System.Windows.Forms.CheckBox m_checkBox_RepeatT;
        private Priteza.Framework.Skin.Controls.AdvancedLabel advancedLabel1;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBox_MaterialDef_ID;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBox_Transparency;
        private Priteza.Framework.Skin.Controls.AdvancedLabel advancedLabel2;
        private Priteza.Framework.Skin.Controls.AdvancedLabel advancedLabel3;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBox_Deff_INFOTEXT;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_TextBox_IdealeReflexion;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_Label_IdealeReflexion;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBox_AmbientIntensity;
        private Priteza.Framework.Skin.Controls.AdvancedLabel advancedLabel4;
        private Priteza.Framework.Skin.Controls.AdvancedLabel m_labelColor;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBoxDiffuseColor;
        private System.Windows.Forms.PictureBox m_pictureBoxDiffuse;
        private Priteza.Framework.Skin.Controls.AdvancedLabel advancedLabel5;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_TextBox_Emissive;
        private System.Windows.Forms.PictureBox m_pictureBoxEmissive;
        private Priteza.Framework.Skin.Controls.AdvancedLabel advancedLabel6;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_TextBox_Specular;
        private System.Windows.Forms.PictureBox m_pictureBoxSpecular;
        private System.Windows.Forms.PictureBox m_pictureBoxTexture;
        private Priteza.Framework.Skin.Controls.AdvancedLabel advancedLabel7;
        private System.Windows.Forms.OpenFileDialog m_openFileDialog;
        private Priteza.Framework.Skin.Controls.AdvancedTextBox m_textBox_Shininess;
        private Priteza.Framework.Skin.Controls.AdvancedLabel advancedLabel8;
        private Priteza.Framework.Skin.Controls.AdvancedComboBox m_comboBoxMaterialTypes;
        private Priteza.Framework.Skin.Controls.AdvancedLabel advancedLabel9;
        private System.Windows.Forms.Panel m_panelMain;
    }
}
