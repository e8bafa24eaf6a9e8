using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Framework;
using Priteza.Framework.Sanitary.IDM.Helpers;
using Priteza.Framework.Skin.Controls;

namespace SanitaryBrowser
{
    public class IdmObjectEditorControl : UserControl
    {
        private bool m_initialized;

        private System.ComponentModel.IContainer components;

        public IdmObjectEditorControl()
        {
            InitializeComponent();
        }

        internal void ApplySkin()
        {
            Get.SkinManager.Skin.ProcessControlHirerarchy(this, new List<Type>());
        }

        public void EnsureInitialized()
        {
            if (m_initialized)
            {
                return;
            }

            LoadShapeTypes();

            LoadMaterialTypes();

            m_initialized = true;
        }


        private IDMObject IdmObject { get; set; }


        // Called to load data in the combobox.

        private void LoadShapeTypes()
        {
            m_comboBox_ShapeType.BeginUpdate();
            m_comboBox_ShapeType.Items.Clear();
            foreach (ShapeKeyEntry shapeType in KitchenTemplateManager.GetShapeKeyEntries())
            {
                m_comboBox_ShapeType.Items.Add(shapeType);
            }

            m_comboBox_ShapeType.EndUpdate();
        }

        private void LoadMaterialTypes()
        {
            m_comboBox_MaterialTypes.BeginUpdate();
            m_comboBox_MaterialTypes.Items.Clear();
            foreach (MaterialKeyEntry materialType in KitchenTemplateManager.GetMaterialKeyEntries())
            {
                m_comboBox_MaterialTypes.Items.Add(materialType);
            }

            m_comboBox_MaterialTypes.EndUpdate();
        }

        internal void DisplayObject(IDMObject idmObject)
        {
            EnsureInitialized();
            m_textBox_OrderNumber.Text = idmObject.OrderNumber;
            string description = idmObject.Description;
            if (!string.IsNullOrEmpty(description))
            {
                description = description.Replace("<br>", "\n");
            }

            m_textBox_Description.Text = description;
            m_textBox_Name.Text = idmObject.Name;
            if (idmObject.TypeKey != null)
            {
                m_textBox_TYPE_KEY.Text = IDMDbBuilder.GetTypeKeyName(idmObject.TypeKey.TK_TYPE);
                m_comboBox_ShapeType.Text = IDMStringHelper.GetShapeKeyName((IDMShapeKeys)idmObject.TypeKey.TK_SHAPE);
                m_comboBox_MaterialTypes.Text =
                    IDMStringHelper.GetMaterialKeyName((IDMMaterialKeys)idmObject.TypeKey.TK_MATERIAL);
                string equipment = string.Empty;
                foreach (IDMEquipmentTypes equipmentType in idmObject.EquipmentTypes)
                {
                    equipment = equipment + IDMStringHelper.GetEquipmentKeyName(equipmentType) + "; ";
                }

                m_textBox_Equipment.Text = equipment;

                var installation = string.Empty;
                foreach (IDMInstallationInformationKey installationKey in idmObject.InstallationInformationKeys)
                {
                    installation = installation + IDMStringHelper.GetInstallationInformationKeyName(installationKey) + "; ";
                }

                m_textBox_Installation.Text = installation;
            }
            else
            {
                m_textBox_TYPE_KEY.Text = string.Empty;
                m_comboBox_ShapeType.SelectedIndex = -1;
                m_comboBox_MaterialTypes.SelectedIndex = -1;
                m_textBox_Equipment.Text = string.Empty;
                m_textBox_Installation.Text = string.Empty;
            }

            m_textBox_EAN.Text = idmObject.EAN_NUMBER;
            m_textBox_HINGE.Text = idmObject.Hinge;
            m_textBox_ITEM_IDENTIFICATION.Text = idmObject.ITEM_IDENTIFICATION;
            m_textBox_CONSTRUCTION_ID.Text = idmObject.CONSTRUCTION_ID;
            m_textBox_VOLUME.Text = idmObject.VOLUME.ToString();
            m_textBox_WEIGHT.Text = idmObject.WEIGHT.ToString();
            m_textBox_RANGE_DEPENDENT.Text = idmObject.RANGE_DEPENDENT.ToString();
            m_textBox_EDP_NUMBER.Text = idmObject.EDP_NUMBER?.ToString();
            m_textBox_ECO_MOBILIER.Text = idmObject.ECO_MOBILIER?.ToString();
            m_textBox_MODELING_GRAPHIC_ID.Text = idmObject.MODELING_GRAPHIC_ID?.ToString();
            m_textBox_VALID_FROM.Text = idmObject.VALID_FROM.ToString();
            m_textBox_VALID_UNTIL.Text = idmObject.VALID_UNTIL.ToString();
            m_textBox_CatalogPage.Text = idmObject.CATALOG_PAGE as string;
        }

        public string GetOrderNumber()
        {
            return m_textBox_OrderNumber.Text;
        }

        public void WriteToObject(IDMObject idmObject)
        {
            idmObject.OrderNumber = m_textBox_OrderNumber.Text;
            idmObject.ItemText.FULL_TEXT = m_textBox_Description.Text;
            string firstShortText = idmObject.ItemText.SHORT_TEXT.FirstOrDefault();
            idmObject.ItemText.SHORT_TEXT.Remove(firstShortText);
            var newShortTextCollection = new List<string>();
            newShortTextCollection.Add(m_textBox_Name.Text);
            newShortTextCollection.AddRange(idmObject.ItemText.SHORT_TEXT);
            idmObject.ItemText.SHORT_TEXT = newShortTextCollection;
            idmObject.EAN_NUMBER = m_textBox_EAN.Text;
            idmObject.Hinge = m_textBox_HINGE.Text;
            idmObject.ITEM_IDENTIFICATION = m_textBox_ITEM_IDENTIFICATION.Text;
            idmObject.CONSTRUCTION_ID = m_textBox_CONSTRUCTION_ID.Text;
            uint
                vOLUME;
            uint.TryParse(m_textBox_VOLUME.Text, out vOLUME);
            idmObject.VOLUME = vOLUME;
            uint
                weight;
            uint.TryParse(m_textBox_WEIGHT.Text, out weight);
            idmObject.WEIGHT = weight;
            bool
                rANGE_DEPENDENT;
            bool.TryParse(m_textBox_RANGE_DEPENDENT.Text, out rANGE_DEPENDENT);
            idmObject.RANGE_DEPENDENT = rANGE_DEPENDENT;
            idmObject.EDP_NUMBER = m_textBox_EDP_NUMBER.Text;
            idmObject.ECO_MOBILIER = m_textBox_ECO_MOBILIER.Text;
            idmObject.MODELING_GRAPHIC_ID = m_textBox_MODELING_GRAPHIC_ID.Text;
            DateTime vALID_FROM;
            DateTime.TryParse(m_textBox_VALID_FROM.Text, out vALID_FROM);
            idmObject.VALID_FROM = vALID_FROM;
            DateTime
                vALID_UNTIL;
            DateTime.TryParse(m_textBox_VALID_UNTIL.Text, out vALID_UNTIL);
            idmObject.VALID_UNTIL = vALID_UNTIL;
            idmObject.CATALOG_PAGE = m_textBox_CatalogPage.Text;
            if (idmObject.TypeKey != null && m_comboBox_ShapeType.SelectedItem is ShapeKeyEntry shapeEntry)
            {
                idmObject.TypeKey.TK_SHAPE = (uint)shapeEntry.ShapeKey;
            }

            if (idmObject.TypeKey != null && m_comboBox_MaterialTypes.SelectedItem is MaterialKeyEntry materialEntry)
            {
                idmObject.TypeKey.TK_MATERIAL = (uint)materialEntry.MaterialKey;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing &&
                (components != null))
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
            this.m_typeLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_catalogPageLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_textBox_CatalogPage = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_installationLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_textBox_Installation = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_materialLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_textBox_Description = new System.Windows.Forms.RichTextBox();
            this.m_shapeLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_equipmentAdvancedLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_textBox_Equipment = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_eanLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_textBox_EAN = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_descriptionLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_textBox_Name = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_nameLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_orderNumberLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_textBox_OrderNumber = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_comboBox_ShapeType = new Priteza.Framework.Skin.Controls.AdvancedComboBox();
            this.m_textBox_TYPE_KEY = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_comboBox_MaterialTypes = new Priteza.Framework.Skin.Controls.AdvancedComboBox();
            this.advancedLabel1 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_textBox_HINGE = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.advancedLabel2 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_textBox_ITEM_IDENTIFICATION = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.advancedLabel3 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_textBox_CONSTRUCTION_ID = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.advancedLabel4 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_textBox_VOLUME = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.advancedLabel5 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_textBox_WEIGHT = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.advancedLabel6 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_textBox_RANGE_DEPENDENT = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.advancedLabel7 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_textBox_EDP_NUMBER = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.advancedLabel8 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_textBox_MODELING_GRAPHIC_ID = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.advancedLabel9 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_textBox_VALID_FROM = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.advancedLabel10 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_textBox_VALID_UNTIL = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.advancedLabel11 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_textBox_ECO_MOBILIER = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_panelMain = new System.Windows.Forms.Panel();
            this.m_panelMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_typeLabel
            // 
            this.m_typeLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_typeLabel.Location = new System.Drawing.Point(20, 14);
            this.m_typeLabel.Name = "m_typeLabel";
            this.m_typeLabel.Size = new System.Drawing.Size(118, 19);
            this.m_typeLabel.TabIndex = 117;
            this.m_typeLabel.Text = "Base Type";
            this.m_typeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_catalogPageLabel
            // 
            this.m_catalogPageLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_catalogPageLabel.Location = new System.Drawing.Point(20, 534);
            this.m_catalogPageLabel.Name = "m_catalogPageLabel";
            this.m_catalogPageLabel.Size = new System.Drawing.Size(118, 19);
            this.m_catalogPageLabel.TabIndex = 115;
            this.m_catalogPageLabel.Text = "Catalog page";
            this.m_catalogPageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_textBox_CatalogPage
            // 
            this.m_textBox_CatalogPage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBox_CatalogPage.DrawHover = true;
            this.m_textBox_CatalogPage.Location = new System.Drawing.Point(144, 534);
            this.m_textBox_CatalogPage.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_textBox_CatalogPage.Name = "m_textBox_CatalogPage";
            this.m_textBox_CatalogPage.Size = new System.Drawing.Size(290, 20);
            this.m_textBox_CatalogPage.TabIndex = 114;
            // 
            // m_installationLabel
            // 
            this.m_installationLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_installationLabel.Location = new System.Drawing.Point(21, 119);
            this.m_installationLabel.Name = "m_installationLabel";
            this.m_installationLabel.Size = new System.Drawing.Size(118, 19);
            this.m_installationLabel.TabIndex = 113;
            this.m_installationLabel.Text = "Installation";
            this.m_installationLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_textBox_Installation
            // 
            this.m_textBox_Installation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBox_Installation.DrawHover = true;
            this.m_textBox_Installation.Location = new System.Drawing.Point(144, 119);
            this.m_textBox_Installation.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_textBox_Installation.Name = "m_textBox_Installation";
            this.m_textBox_Installation.Size = new System.Drawing.Size(290, 20);
            this.m_textBox_Installation.TabIndex = 112;
            // 
            // m_materialLabel
            // 
            this.m_materialLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_materialLabel.Location = new System.Drawing.Point(20, 179);
            this.m_materialLabel.Name = "m_materialLabel";
            this.m_materialLabel.Size = new System.Drawing.Size(118, 19);
            this.m_materialLabel.TabIndex = 111;
            this.m_materialLabel.Text = "Material";
            this.m_materialLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_textBox_Description
            // 
            this.m_textBox_Description.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBox_Description.Location = new System.Drawing.Point(144, 562);
            this.m_textBox_Description.Name = "m_textBox_Description";
            this.m_textBox_Description.Size = new System.Drawing.Size(290, 107);
            this.m_textBox_Description.TabIndex = 109;
            this.m_textBox_Description.Text = "";
            // 
            // m_shapeLabel
            // 
            this.m_shapeLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_shapeLabel.Location = new System.Drawing.Point(20, 147);
            this.m_shapeLabel.Name = "m_shapeLabel";
            this.m_shapeLabel.Size = new System.Drawing.Size(118, 19);
            this.m_shapeLabel.TabIndex = 108;
            this.m_shapeLabel.Text = "Shape";
            this.m_shapeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_equipmentAdvancedLabel
            // 
            this.m_equipmentAdvancedLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_equipmentAdvancedLabel.Location = new System.Drawing.Point(21, 94);
            this.m_equipmentAdvancedLabel.Name = "m_equipmentAdvancedLabel";
            this.m_equipmentAdvancedLabel.Size = new System.Drawing.Size(118, 19);
            this.m_equipmentAdvancedLabel.TabIndex = 104;
            this.m_equipmentAdvancedLabel.Text = "Equipment";
            this.m_equipmentAdvancedLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_textBox_Equipment
            // 
            this.m_textBox_Equipment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBox_Equipment.DrawHover = true;
            this.m_textBox_Equipment.Location = new System.Drawing.Point(144, 94);
            this.m_textBox_Equipment.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_textBox_Equipment.Name = "m_textBox_Equipment";
            this.m_textBox_Equipment.Size = new System.Drawing.Size(290, 20);
            this.m_textBox_Equipment.TabIndex = 103;
            // 
            // m_eanLabel
            // 
            this.m_eanLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_eanLabel.Location = new System.Drawing.Point(-13, 395);
            this.m_eanLabel.Name = "m_eanLabel";
            this.m_eanLabel.Size = new System.Drawing.Size(152, 19);
            this.m_eanLabel.TabIndex = 100;
            this.m_eanLabel.Text = "EAN";
            this.m_eanLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_textBox_EAN
            // 
            this.m_textBox_EAN.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBox_EAN.DrawHover = true;
            this.m_textBox_EAN.Location = new System.Drawing.Point(144, 395);
            this.m_textBox_EAN.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_textBox_EAN.Name = "m_textBox_EAN";
            this.m_textBox_EAN.Size = new System.Drawing.Size(290, 20);
            this.m_textBox_EAN.TabIndex = 99;
            // 
            // m_descriptionLabel
            // 
            this.m_descriptionLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_descriptionLabel.Location = new System.Drawing.Point(20, 562);
            this.m_descriptionLabel.Name = "m_descriptionLabel";
            this.m_descriptionLabel.Size = new System.Drawing.Size(118, 19);
            this.m_descriptionLabel.TabIndex = 96;
            this.m_descriptionLabel.Text = "Description";
            this.m_descriptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_textBox_Name
            // 
            this.m_textBox_Name.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBox_Name.DrawHover = true;
            this.m_textBox_Name.Location = new System.Drawing.Point(144, 67);
            this.m_textBox_Name.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_textBox_Name.Name = "m_textBox_Name";
            this.m_textBox_Name.Size = new System.Drawing.Size(290, 20);
            this.m_textBox_Name.TabIndex = 93;
            // 
            // m_nameLabel
            // 
            this.m_nameLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_nameLabel.Location = new System.Drawing.Point(20, 67);
            this.m_nameLabel.Name = "m_nameLabel";
            this.m_nameLabel.Size = new System.Drawing.Size(118, 16);
            this.m_nameLabel.TabIndex = 95;
            this.m_nameLabel.Text = "Name";
            this.m_nameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_orderNumberLabel
            // 
            this.m_orderNumberLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_orderNumberLabel.Location = new System.Drawing.Point(3, 43);
            this.m_orderNumberLabel.Name = "m_orderNumberLabel";
            this.m_orderNumberLabel.Size = new System.Drawing.Size(135, 16);
            this.m_orderNumberLabel.TabIndex = 94;
            this.m_orderNumberLabel.Text = "Order number";
            this.m_orderNumberLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_textBox_OrderNumber
            // 
            this.m_textBox_OrderNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBox_OrderNumber.DrawHover = true;
            this.m_textBox_OrderNumber.Location = new System.Drawing.Point(144, 42);
            this.m_textBox_OrderNumber.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_textBox_OrderNumber.Name = "m_textBox_OrderNumber";
            this.m_textBox_OrderNumber.Size = new System.Drawing.Size(290, 20);
            this.m_textBox_OrderNumber.TabIndex = 92;
            // 
            // m_comboBox_ShapeType
            // 
            this.m_comboBox_ShapeType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_comboBox_ShapeType.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(215)))), ((int)(((byte)(215)))));
            this.m_comboBox_ShapeType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.m_comboBox_ShapeType.DrawText = true;
            this.m_comboBox_ShapeType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboBox_ShapeType.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_comboBox_ShapeType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_comboBox_ShapeType.FormattingEnabled = true;
            this.m_comboBox_ShapeType.ItemImageShift = 0;
            this.m_comboBox_ShapeType.ItemTextShift = 0F;
            this.m_comboBox_ShapeType.Location = new System.Drawing.Point(144, 149);
            this.m_comboBox_ShapeType.Margin = new System.Windows.Forms.Padding(2);
            this.m_comboBox_ShapeType.Name = "m_comboBox_ShapeType";
            this.m_comboBox_ShapeType.Size = new System.Drawing.Size(292, 21);
            this.m_comboBox_ShapeType.TabIndex = 120;
            // 
            // m_textBox_TYPE_KEY
            // 
            this.m_textBox_TYPE_KEY.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBox_TYPE_KEY.DrawHover = true;
            this.m_textBox_TYPE_KEY.Location = new System.Drawing.Point(144, 16);
            this.m_textBox_TYPE_KEY.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_textBox_TYPE_KEY.Name = "m_textBox_TYPE_KEY";
            this.m_textBox_TYPE_KEY.ReadOnly = true;
            this.m_textBox_TYPE_KEY.Size = new System.Drawing.Size(290, 20);
            this.m_textBox_TYPE_KEY.TabIndex = 121;
            // 
            // m_comboBox_MaterialTypes
            // 
            this.m_comboBox_MaterialTypes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_comboBox_MaterialTypes.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(215)))), ((int)(((byte)(215)))));
            this.m_comboBox_MaterialTypes.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.m_comboBox_MaterialTypes.DrawText = true;
            this.m_comboBox_MaterialTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboBox_MaterialTypes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_comboBox_MaterialTypes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_comboBox_MaterialTypes.FormattingEnabled = true;
            this.m_comboBox_MaterialTypes.ItemImageShift = 0;
            this.m_comboBox_MaterialTypes.ItemTextShift = 0F;
            this.m_comboBox_MaterialTypes.Location = new System.Drawing.Point(144, 180);
            this.m_comboBox_MaterialTypes.Margin = new System.Windows.Forms.Padding(2);
            this.m_comboBox_MaterialTypes.Name = "m_comboBox_MaterialTypes";
            this.m_comboBox_MaterialTypes.Size = new System.Drawing.Size(292, 21);
            this.m_comboBox_MaterialTypes.TabIndex = 122;
            // 
            // advancedLabel1
            // 
            this.advancedLabel1.BackColor = System.Drawing.Color.Transparent;
            this.advancedLabel1.Location = new System.Drawing.Point(-16, 210);
            this.advancedLabel1.Name = "advancedLabel1";
            this.advancedLabel1.Size = new System.Drawing.Size(155, 19);
            this.advancedLabel1.TabIndex = 124;
            this.advancedLabel1.Text = "HINGE";
            this.advancedLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_textBox_HINGE
            // 
            this.m_textBox_HINGE.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBox_HINGE.DrawHover = true;
            this.m_textBox_HINGE.Location = new System.Drawing.Point(144, 210);
            this.m_textBox_HINGE.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_textBox_HINGE.Name = "m_textBox_HINGE";
            this.m_textBox_HINGE.Size = new System.Drawing.Size(290, 20);
            this.m_textBox_HINGE.TabIndex = 123;
            // 
            // advancedLabel2
            // 
            this.advancedLabel2.BackColor = System.Drawing.Color.Transparent;
            this.advancedLabel2.Location = new System.Drawing.Point(-13, 237);
            this.advancedLabel2.Name = "advancedLabel2";
            this.advancedLabel2.Size = new System.Drawing.Size(152, 19);
            this.advancedLabel2.TabIndex = 126;
            this.advancedLabel2.Text = "ITEM_IDENTIFICATION";
            this.advancedLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_textBox_ITEM_IDENTIFICATION
            // 
            this.m_textBox_ITEM_IDENTIFICATION.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBox_ITEM_IDENTIFICATION.DrawHover = true;
            this.m_textBox_ITEM_IDENTIFICATION.Location = new System.Drawing.Point(144, 237);
            this.m_textBox_ITEM_IDENTIFICATION.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_textBox_ITEM_IDENTIFICATION.Name = "m_textBox_ITEM_IDENTIFICATION";
            this.m_textBox_ITEM_IDENTIFICATION.Size = new System.Drawing.Size(290, 20);
            this.m_textBox_ITEM_IDENTIFICATION.TabIndex = 125;
            // 
            // advancedLabel3
            // 
            this.advancedLabel3.BackColor = System.Drawing.Color.Transparent;
            this.advancedLabel3.Location = new System.Drawing.Point(-13, 264);
            this.advancedLabel3.Name = "advancedLabel3";
            this.advancedLabel3.Size = new System.Drawing.Size(152, 19);
            this.advancedLabel3.TabIndex = 128;
            this.advancedLabel3.Text = "CONSTRUCTION_ID";
            this.advancedLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_textBox_CONSTRUCTION_ID
            // 
            this.m_textBox_CONSTRUCTION_ID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBox_CONSTRUCTION_ID.DrawHover = true;
            this.m_textBox_CONSTRUCTION_ID.Location = new System.Drawing.Point(144, 264);
            this.m_textBox_CONSTRUCTION_ID.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_textBox_CONSTRUCTION_ID.Name = "m_textBox_CONSTRUCTION_ID";
            this.m_textBox_CONSTRUCTION_ID.Size = new System.Drawing.Size(290, 20);
            this.m_textBox_CONSTRUCTION_ID.TabIndex = 127;
            // 
            // advancedLabel4
            // 
            this.advancedLabel4.BackColor = System.Drawing.Color.Transparent;
            this.advancedLabel4.Location = new System.Drawing.Point(-13, 290);
            this.advancedLabel4.Name = "advancedLabel4";
            this.advancedLabel4.Size = new System.Drawing.Size(152, 19);
            this.advancedLabel4.TabIndex = 130;
            this.advancedLabel4.Text = "VOLUME";
            this.advancedLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_textBox_VOLUME
            // 
            this.m_textBox_VOLUME.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBox_VOLUME.DrawHover = true;
            this.m_textBox_VOLUME.Location = new System.Drawing.Point(144, 290);
            this.m_textBox_VOLUME.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_textBox_VOLUME.Name = "m_textBox_VOLUME";
            this.m_textBox_VOLUME.Size = new System.Drawing.Size(290, 20);
            this.m_textBox_VOLUME.TabIndex = 129;
            // 
            // advancedLabel5
            // 
            this.advancedLabel5.BackColor = System.Drawing.Color.Transparent;
            this.advancedLabel5.Location = new System.Drawing.Point(-13, 318);
            this.advancedLabel5.Name = "advancedLabel5";
            this.advancedLabel5.Size = new System.Drawing.Size(152, 19);
            this.advancedLabel5.TabIndex = 132;
            this.advancedLabel5.Text = "WEIGHT";
            this.advancedLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_textBox_WEIGHT
            // 
            this.m_textBox_WEIGHT.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBox_WEIGHT.DrawHover = true;
            this.m_textBox_WEIGHT.Location = new System.Drawing.Point(144, 318);
            this.m_textBox_WEIGHT.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_textBox_WEIGHT.Name = "m_textBox_WEIGHT";
            this.m_textBox_WEIGHT.Size = new System.Drawing.Size(290, 20);
            this.m_textBox_WEIGHT.TabIndex = 131;
            // 
            // advancedLabel6
            // 
            this.advancedLabel6.BackColor = System.Drawing.Color.Transparent;
            this.advancedLabel6.Location = new System.Drawing.Point(-13, 344);
            this.advancedLabel6.Name = "advancedLabel6";
            this.advancedLabel6.Size = new System.Drawing.Size(152, 19);
            this.advancedLabel6.TabIndex = 134;
            this.advancedLabel6.Text = "RANGE_DEPENDENT";
            this.advancedLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_textBox_RANGE_DEPENDENT
            // 
            this.m_textBox_RANGE_DEPENDENT.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBox_RANGE_DEPENDENT.DrawHover = true;
            this.m_textBox_RANGE_DEPENDENT.Location = new System.Drawing.Point(144, 344);
            this.m_textBox_RANGE_DEPENDENT.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_textBox_RANGE_DEPENDENT.Name = "m_textBox_RANGE_DEPENDENT";
            this.m_textBox_RANGE_DEPENDENT.Size = new System.Drawing.Size(290, 20);
            this.m_textBox_RANGE_DEPENDENT.TabIndex = 133;
            // 
            // advancedLabel7
            // 
            this.advancedLabel7.BackColor = System.Drawing.Color.Transparent;
            this.advancedLabel7.Location = new System.Drawing.Point(-13, 368);
            this.advancedLabel7.Name = "advancedLabel7";
            this.advancedLabel7.Size = new System.Drawing.Size(152, 19);
            this.advancedLabel7.TabIndex = 136;
            this.advancedLabel7.Text = "EDP_NUMBER";
            this.advancedLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_textBox_EDP_NUMBER
            // 
            this.m_textBox_EDP_NUMBER.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBox_EDP_NUMBER.DrawHover = true;
            this.m_textBox_EDP_NUMBER.Location = new System.Drawing.Point(144, 368);
            this.m_textBox_EDP_NUMBER.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_textBox_EDP_NUMBER.Name = "m_textBox_EDP_NUMBER";
            this.m_textBox_EDP_NUMBER.Size = new System.Drawing.Size(290, 20);
            this.m_textBox_EDP_NUMBER.TabIndex = 135;
            // 
            // advancedLabel8
            // 
            this.advancedLabel8.BackColor = System.Drawing.Color.Transparent;
            this.advancedLabel8.Location = new System.Drawing.Point(-13, 451);
            this.advancedLabel8.Name = "advancedLabel8";
            this.advancedLabel8.Size = new System.Drawing.Size(152, 19);
            this.advancedLabel8.TabIndex = 138;
            this.advancedLabel8.Text = "MODELING_GRAPHIC_ID";
            this.advancedLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_textBox_MODELING_GRAPHIC_ID
            // 
            this.m_textBox_MODELING_GRAPHIC_ID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBox_MODELING_GRAPHIC_ID.DrawHover = true;
            this.m_textBox_MODELING_GRAPHIC_ID.Location = new System.Drawing.Point(144, 451);
            this.m_textBox_MODELING_GRAPHIC_ID.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_textBox_MODELING_GRAPHIC_ID.Name = "m_textBox_MODELING_GRAPHIC_ID";
            this.m_textBox_MODELING_GRAPHIC_ID.Size = new System.Drawing.Size(290, 20);
            this.m_textBox_MODELING_GRAPHIC_ID.TabIndex = 137;
            // 
            // advancedLabel9
            // 
            this.advancedLabel9.BackColor = System.Drawing.Color.Transparent;
            this.advancedLabel9.Location = new System.Drawing.Point(-13, 478);
            this.advancedLabel9.Name = "advancedLabel9";
            this.advancedLabel9.Size = new System.Drawing.Size(152, 19);
            this.advancedLabel9.TabIndex = 140;
            this.advancedLabel9.Text = "VALID_FROM";
            this.advancedLabel9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_textBox_VALID_FROM
            // 
            this.m_textBox_VALID_FROM.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBox_VALID_FROM.DrawHover = true;
            this.m_textBox_VALID_FROM.Location = new System.Drawing.Point(144, 478);
            this.m_textBox_VALID_FROM.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_textBox_VALID_FROM.Name = "m_textBox_VALID_FROM";
            this.m_textBox_VALID_FROM.Size = new System.Drawing.Size(290, 20);
            this.m_textBox_VALID_FROM.TabIndex = 139;
            // 
            // advancedLabel10
            // 
            this.advancedLabel10.BackColor = System.Drawing.Color.Transparent;
            this.advancedLabel10.Location = new System.Drawing.Point(-13, 506);
            this.advancedLabel10.Name = "advancedLabel10";
            this.advancedLabel10.Size = new System.Drawing.Size(152, 19);
            this.advancedLabel10.TabIndex = 142;
            this.advancedLabel10.Text = "VALID_UNTIL";
            this.advancedLabel10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_textBox_VALID_UNTIL
            // 
            this.m_textBox_VALID_UNTIL.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBox_VALID_UNTIL.DrawHover = true;
            this.m_textBox_VALID_UNTIL.Location = new System.Drawing.Point(144, 506);
            this.m_textBox_VALID_UNTIL.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_textBox_VALID_UNTIL.Name = "m_textBox_VALID_UNTIL";
            this.m_textBox_VALID_UNTIL.Size = new System.Drawing.Size(290, 20);
            this.m_textBox_VALID_UNTIL.TabIndex = 141;
            // 
            // advancedLabel11
            // 
            this.advancedLabel11.BackColor = System.Drawing.Color.Transparent;
            this.advancedLabel11.Location = new System.Drawing.Point(-13, 422);
            this.advancedLabel11.Name = "advancedLabel11";
            this.advancedLabel11.Size = new System.Drawing.Size(152, 19);
            this.advancedLabel11.TabIndex = 144;
            this.advancedLabel11.Text = "ECO_MOBILIER";
            this.advancedLabel11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_textBox_ECO_MOBILIER
            // 
            this.m_textBox_ECO_MOBILIER.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBox_ECO_MOBILIER.DrawHover = true;
            this.m_textBox_ECO_MOBILIER.Location = new System.Drawing.Point(144, 422);
            this.m_textBox_ECO_MOBILIER.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_textBox_ECO_MOBILIER.Name = "m_textBox_ECO_MOBILIER";
            this.m_textBox_ECO_MOBILIER.Size = new System.Drawing.Size(290, 20);
            this.m_textBox_ECO_MOBILIER.TabIndex = 143;
            // 
            // m_panelMain
            // 
            this.m_panelMain.Controls.Add(this.m_typeLabel);
            this.m_panelMain.Controls.Add(this.advancedLabel11);
            this.m_panelMain.Controls.Add(this.m_textBox_OrderNumber);
            this.m_panelMain.Controls.Add(this.m_textBox_ECO_MOBILIER);
            this.m_panelMain.Controls.Add(this.m_orderNumberLabel);
            this.m_panelMain.Controls.Add(this.advancedLabel10);
            this.m_panelMain.Controls.Add(this.m_nameLabel);
            this.m_panelMain.Controls.Add(this.m_textBox_VALID_UNTIL);
            this.m_panelMain.Controls.Add(this.m_textBox_Name);
            this.m_panelMain.Controls.Add(this.advancedLabel9);
            this.m_panelMain.Controls.Add(this.m_descriptionLabel);
            this.m_panelMain.Controls.Add(this.m_textBox_VALID_FROM);
            this.m_panelMain.Controls.Add(this.m_textBox_EAN);
            this.m_panelMain.Controls.Add(this.advancedLabel8);
            this.m_panelMain.Controls.Add(this.m_eanLabel);
            this.m_panelMain.Controls.Add(this.m_textBox_MODELING_GRAPHIC_ID);
            this.m_panelMain.Controls.Add(this.m_textBox_Equipment);
            this.m_panelMain.Controls.Add(this.advancedLabel7);
            this.m_panelMain.Controls.Add(this.m_equipmentAdvancedLabel);
            this.m_panelMain.Controls.Add(this.m_textBox_EDP_NUMBER);
            this.m_panelMain.Controls.Add(this.m_shapeLabel);
            this.m_panelMain.Controls.Add(this.advancedLabel6);
            this.m_panelMain.Controls.Add(this.m_textBox_Description);
            this.m_panelMain.Controls.Add(this.m_textBox_RANGE_DEPENDENT);
            this.m_panelMain.Controls.Add(this.m_materialLabel);
            this.m_panelMain.Controls.Add(this.advancedLabel5);
            this.m_panelMain.Controls.Add(this.m_textBox_Installation);
            this.m_panelMain.Controls.Add(this.m_textBox_WEIGHT);
            this.m_panelMain.Controls.Add(this.m_installationLabel);
            this.m_panelMain.Controls.Add(this.advancedLabel4);
            this.m_panelMain.Controls.Add(this.m_textBox_CatalogPage);
            this.m_panelMain.Controls.Add(this.m_textBox_VOLUME);
            this.m_panelMain.Controls.Add(this.m_catalogPageLabel);
            this.m_panelMain.Controls.Add(this.advancedLabel3);
            this.m_panelMain.Controls.Add(this.m_comboBox_ShapeType);
            this.m_panelMain.Controls.Add(this.m_textBox_CONSTRUCTION_ID);
            this.m_panelMain.Controls.Add(this.m_textBox_TYPE_KEY);
            this.m_panelMain.Controls.Add(this.advancedLabel2);
            this.m_panelMain.Controls.Add(this.m_comboBox_MaterialTypes);
            this.m_panelMain.Controls.Add(this.m_textBox_ITEM_IDENTIFICATION);
            this.m_panelMain.Controls.Add(this.m_textBox_HINGE);
            this.m_panelMain.Controls.Add(this.advancedLabel1);
            this.m_panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelMain.Location = new System.Drawing.Point(0, 0);
            this.m_panelMain.Name = "m_panelMain";
            this.m_panelMain.Size = new System.Drawing.Size(457, 723);
            this.m_panelMain.TabIndex = 145;
            // 
            // IDMObjectEditablePropertiesControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_panelMain);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "IDMObjectEditablePropertiesControl";
            this.Size = new System.Drawing.Size(457, 723);
            this.m_panelMain.ResumeLayout(false);
            this.m_panelMain.PerformLayout();
            this.ResumeLayout(false);

        }

        private AdvancedLabel m_typeLabel;
        private AdvancedLabel m_catalogPageLabel;
        private AdvancedTextBox m_textBox_CatalogPage;
        private AdvancedLabel m_installationLabel;
        private AdvancedTextBox m_textBox_Installation;
        private AdvancedLabel m_materialLabel;
        private RichTextBox m_textBox_Description;
        private AdvancedLabel m_shapeLabel;
        private AdvancedLabel m_equipmentAdvancedLabel;
        private AdvancedTextBox m_textBox_Equipment;
        private AdvancedLabel m_eanLabel;
        private AdvancedTextBox m_textBox_EAN;
        private AdvancedLabel m_descriptionLabel;
        private AdvancedTextBox m_textBox_Name;
        private AdvancedLabel m_nameLabel;
        private AdvancedLabel m_orderNumberLabel;
        private AdvancedTextBox m_textBox_OrderNumber;
        private AdvancedComboBox m_comboBox_ShapeType;
        private AdvancedTextBox m_textBox_TYPE_KEY;
        private AdvancedComboBox m_comboBox_MaterialTypes;
        private AdvancedLabel advancedLabel1;
        private AdvancedTextBox m_textBox_HINGE;
        private AdvancedLabel advancedLabel2;
        private AdvancedTextBox m_textBox_ITEM_IDENTIFICATION;
        private AdvancedLabel advancedLabel3;
        private AdvancedTextBox m_textBox_CONSTRUCTION_ID;
        private AdvancedLabel advancedLabel4;
        private AdvancedTextBox m_textBox_VOLUME;
        private AdvancedLabel advancedLabel5;
        private AdvancedTextBox m_textBox_WEIGHT;
        private AdvancedLabel advancedLabel6;
        private AdvancedTextBox m_textBox_RANGE_DEPENDENT;
        private AdvancedLabel advancedLabel7;
        private AdvancedTextBox m_textBox_EDP_NUMBER;
        private AdvancedLabel advancedLabel8;
        private AdvancedTextBox m_textBox_MODELING_GRAPHIC_ID;
        private AdvancedLabel advancedLabel9;
        private AdvancedTextBox m_textBox_VALID_FROM;
        private AdvancedLabel advancedLabel10;
        private AdvancedTextBox m_textBox_VALID_UNTIL;
        private AdvancedLabel advancedLabel11;
        private AdvancedTextBox m_textBox_ECO_MOBILIER;
        private Panel m_panelMain;

        #endregion
    }
}
