/*
 * Shows one feature's fields in a modal dialog and writes the edited text back. The caller runs
 * LoadFeature to fill the controls and keep the object in Feature, shows the dialog, and then runs
 * SaveToFeature to copy the text back onto that same object; the dialog itself never calls
 * SaveToFeature. The select-feature path, from the button or the preview picture, opens
 * FeaturesListForm and changes only the text boxes and the preview. Skin icons are applied when
 * the form loads.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Framework;
using Priteza.Framework.Sanitary.IDM.Helpers;
using Priteza.Framework.Skin.Controls;

namespace SanitaryBrowser
{
    public class FeatureEditorDialog : System.Windows.Forms.Form
    {
        public FeatureEditorDialog()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            LoadWindowIcon();
            // Icons come from the skin manager at load time, after the base load, rather than from
            // the designer, which leaves both button icons null.
            UpdateButtonIcons();
        }

        private void SkinManager_OnSkinChanged(object sender, EventArgs e)
        {
            UpdateButtonIcons();
        }

        private void UpdateButtonIcons()
        {
            this.m_buttonOk.Icon = Get.SkinManager.GetOkIcon();
            this.m_buttonCancel.Icon = Get.SkinManager.GetCancelIcon();
        }

        protected virtual void LoadWindowIcon()
        {
            // If the icon lookup throws, the exception is swallowed, so the form keeps its default
            // icon and loading continues.
            try
            {
                this.Icon = Get.SkinManager.GetIconById("MainApp.ico", 32);
            }
            catch (Exception)
            {
            }
        }

        public IDMFeature Feature { get; private set; }

        public void LoadFeature(IDMFeature feature, IDMDatabaseInfo database, bool systemLocked = false)
        {
            // SaveToFeature writes to this same reference, so LoadFeature must run first or
            // Feature is still null.
            this.Feature = feature;

            this.m_textBoxFeatureNo.Text = feature.FeatureID.ToString();
            this.m_textBoxDbName.Text = feature.Name;
            // Locking disables both the number box and the select button; the preview picture's
            // click checks the button's Enabled state, so it is locked too.
            this.m_textBoxFeatureNo.Enabled = !systemLocked;
            this.m_buttonSelectFeature.Enabled = !systemLocked;
            this.m_textBox_ECLASS_VALUE.Text = feature.ECLASS_VALUE;
            this.m_textBox_HEADER_POS_VARIATION_TYPE.Text = feature.HEADER_POS_VARIATION_TYPE;
            this.m_textBox_INHERIT_VARIATION_TYPE_REF_FEATURE_NO.Text = feature.INHERIT_VARIATION_TYPE_REF_FEATURE_NO.ToString();
            this.m_textBox_SEQUENCE_NO.Text = feature.SEQUENCE_NO.ToString();            
            string featureSystemName = feature.Name;            
            string currentLanguageID = IDMStringHelper.GetShortLanguageID(Get.PritezaSettings.CurrentUserSettings.CurrentLanguage);
            // The system name falls back to the helper's name for the feature ID when there is no
            // catalog or the catalog's language ID, lowercased, differs from the user's short
            // language ID. For example, a catalog ID of "DE" becomes "de", and any other current
            // ID makes the helper name win.
            if ((object)database.Catalog == null || database.Catalog.ISO_Language_ID.ToLower() != currentLanguageID)
            {
                featureSystemName = IDMStringHelper.GetVariationTypeName(feature.FeatureID);
            }
            this.m_textBoxSystemName.Text = featureSystemName;
            this.m_LabelType.Text = featureSystemName;
            if (string.IsNullOrEmpty(m_textBoxDbName.Text) && !systemLocked)
            {
                m_textBoxDbName.Text = feature.Name;
            }
            // A feature ID of 0 gets no preview, and whatever image is already there stays.
            if (feature.FeatureID != 0)
            {
                m_pictureBoxFeaturePreview.Image = ImageListViewItemIDMVariation.GetFeaturePreviewImage(feature.FeatureID, null, database);
            }
        }

        public void SaveToFeature()
        {
            uint id = 0;
            // TryParse rejects text that is empty, non-numeric, negative or above uint.MaxValue,
            // so "abc" or "-5" keeps the old FeatureID. The two numeric fields below follow the
            // same rule.
            if (uint.TryParse(this.m_textBoxFeatureNo.Text, out id))
            {
                this.Feature.FeatureID = id;
            }
            // String fields are copied without checks, so empty text overwrites the stored value.
            this.Feature.Name = this.m_textBoxDbName.Text;

            this.Feature.ECLASS_VALUE = this.m_textBox_ECLASS_VALUE.Text;
            this.Feature.HEADER_POS_VARIATION_TYPE = this.m_textBox_HEADER_POS_VARIATION_TYPE.Text;

            uint productNumber = 0;
            if (uint.TryParse(this.m_textBox_INHERIT_VARIATION_TYPE_REF_FEATURE_NO.Text, out productNumber))
            {
                this.Feature.INHERIT_VARIATION_TYPE_REF_FEATURE_NO = productNumber;
            }

            uint sequenceNumber = 0;
            if (uint.TryParse(this.m_textBox_SEQUENCE_NO.Text, out sequenceNumber))
            {
                this.Feature.SEQUENCE_NO = sequenceNumber;
            }
        }

        private void OnSelectFeatureButtonClick(object sender, EventArgs e)
        {
            this.ShowSelectFeatureDialog();
        }


        private void ShowSelectFeatureDialog()
        {
            FeaturesListForm f = new FeaturesListForm();
            f.ShowSystemFeatures();
            // Only an OK result changes anything; a cancel leaves the text boxes untouched.
            if (f.ShowDialog() == DialogResult.OK)
            {
                IDMFeature feature = f.GetSelectedFeature();
                // The object cast makes this a plain reference check that ignores any overloaded
                // equality operator.
                if ((object)feature != null)
                {
                    this.m_textBoxFeatureNo.Text = feature.FeatureID.ToString();
                    this.m_textBoxSystemName.Text = feature.Name.ToString();
                    this.m_textBoxDbName.Text = feature.Name.ToString();
                    if (feature.FeatureID != 0)
                    {
                        // The preview uses a fresh IDMDatabaseInfo rather than the database given
                        // to LoadFeature, because the dialog does not keep that one. The type
                        // label is not updated on this path.
                        m_pictureBoxFeaturePreview.Image = ImageListViewItemIDMVariation.GetFeaturePreviewImage(feature.FeatureID, null,new IDMDatabaseInfo());
                    }
                }
            }
        }

        private void m_pictureBoxFeaturePreview_Click(object sender, EventArgs e)
        {
            if (this.m_buttonSelectFeature.Enabled)
            {
                this.ShowSelectFeatureDialog();
            }
        }
        
        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private IContainer components;

        AdvancedButton m_buttonOk;
        AdvancedButton m_buttonCancel;
        AdvancedLabel m_nameDBLabel;
        AdvancedLabel m_LabelFeatureNo;
        Panel m_panelBottom;
        Panel m_panelProperties;
        AdvancedTextBox m_textBoxDbName;
        AdvancedTextBox m_textBoxFeatureNo;
        private PictureBox m_pictureBoxFeaturePreview;
        private AdvancedTextBox m_textBox_SEQUENCE_NO;
        private AdvancedLabel advancedLabel1;
        private AdvancedTextBox m_textBox_HEADER_POS_VARIATION_TYPE;
        private AdvancedLabel advancedLabel2;
        private AdvancedTextBox m_textBox_INHERIT_VARIATION_TYPE_REF_FEATURE_NO;
        private AdvancedLabel advancedLabel3;
        private AdvancedTextBox m_textBox_ECLASS_VALUE;
        private AdvancedLabel advancedLabel4;
        private AdvancedButton m_buttonSelectFeature;
        private AdvancedTextBox m_textBoxSystemName;
        private AdvancedLabel advancedLabel5;
        private AdvancedLabel m_LabelType;

        /// <summary>
        /// The OK and Cancel buttons close the dialog through their DialogResult values, and
        /// CancelButton lets Escape act as Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_panelBottom = new System.Windows.Forms.Panel();
            this.m_buttonCancel = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonOk = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_textBoxDbName = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_nameDBLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_LabelFeatureNo = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_textBoxFeatureNo = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_pictureBoxFeaturePreview = new System.Windows.Forms.PictureBox();
            this.m_textBox_SEQUENCE_NO = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.advancedLabel1 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_textBox_HEADER_POS_VARIATION_TYPE = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.advancedLabel2 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_textBox_INHERIT_VARIATION_TYPE_REF_FEATURE_NO = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.advancedLabel3 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_textBox_ECLASS_VALUE = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.advancedLabel4 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_buttonSelectFeature = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_textBoxSystemName = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.advancedLabel5 = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_LabelType = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_panelProperties = new System.Windows.Forms.Panel();
            this.m_panelBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxFeaturePreview)).BeginInit();
            this.m_panelProperties.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelBottom
            // 
            this.m_panelBottom.Controls.Add(this.m_buttonCancel);
            this.m_panelBottom.Controls.Add(this.m_buttonOk);
            this.m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_panelBottom.Location = new System.Drawing.Point(0, 315);
            this.m_panelBottom.Name = "m_panelBottom";
            this.m_panelBottom.Size = new System.Drawing.Size(684, 72);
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
            this.m_buttonCancel.Location = new System.Drawing.Point(540, 0);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.OneLine = false;
            this.m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCancel.ShowDialogIndicator = false;
            this.m_buttonCancel.ShowMenuIndicator = false;
            this.m_buttonCancel.ShowSettingsIndicator = false;
            this.m_buttonCancel.Size = new System.Drawing.Size(72, 72);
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
            this.m_buttonOk.Location = new System.Drawing.Point(612, 0);
            this.m_buttonOk.Name = "m_buttonOk";
            this.m_buttonOk.OneLine = false;
            this.m_buttonOk.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonOk.ShowDialogIndicator = false;
            this.m_buttonOk.ShowMenuIndicator = false;
            this.m_buttonOk.ShowSettingsIndicator = false;
            this.m_buttonOk.Size = new System.Drawing.Size(72, 72);
            this.m_buttonOk.Style = Priteza.Framework.Skin.Controls.ButtonStyles.None;
            this.m_buttonOk.TabIndex = 5;
            this.m_buttonOk.Text = "OK";
            this.m_buttonOk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonOk.TextAntiAlias = false;
            this.m_buttonOk.TextOffset = 0;
            this.m_buttonOk.UseOverline = false;
            this.m_buttonOk.UseRightLine = false;
            this.m_buttonOk.UseVisualStyleBackColor = false;
            // 
            // m_textBoxDbName
            // 
            this.m_textBoxDbName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_textBoxDbName.DrawHover = true;
            this.m_textBoxDbName.Location = new System.Drawing.Point(390, 101);
            this.m_textBoxDbName.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_textBoxDbName.Name = "m_textBoxDbName";
            this.m_textBoxDbName.Size = new System.Drawing.Size(277, 20);
            this.m_textBoxDbName.TabIndex = 100;
            // 
            // m_nameDBLabel
            // 
            this.m_nameDBLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_nameDBLabel.Location = new System.Drawing.Point(199, 101);
            this.m_nameDBLabel.Name = "m_nameDBLabel";
            this.m_nameDBLabel.Size = new System.Drawing.Size(186, 16);
            this.m_nameDBLabel.TabIndex = 102;
            this.m_nameDBLabel.Text = "Database Name";
            this.m_nameDBLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_LabelFeatureNo
            // 
            this.m_LabelFeatureNo.BackColor = System.Drawing.Color.Transparent;
            this.m_LabelFeatureNo.Location = new System.Drawing.Point(199, 45);
            this.m_LabelFeatureNo.Name = "m_LabelFeatureNo";
            this.m_LabelFeatureNo.Size = new System.Drawing.Size(186, 16);
            this.m_LabelFeatureNo.TabIndex = 101;
            this.m_LabelFeatureNo.Text = "Feature No";
            this.m_LabelFeatureNo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_textBoxFeatureNo
            // 
            this.m_textBoxFeatureNo.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_textBoxFeatureNo.DrawHover = true;
            this.m_textBoxFeatureNo.Location = new System.Drawing.Point(390, 45);
            this.m_textBoxFeatureNo.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_textBoxFeatureNo.Name = "m_textBoxFeatureNo";
            this.m_textBoxFeatureNo.Size = new System.Drawing.Size(148, 20);
            this.m_textBoxFeatureNo.TabIndex = 103;
            // 
            // m_pictureBoxFeaturePreview
            // 
            this.m_pictureBoxFeaturePreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_pictureBoxFeaturePreview.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_pictureBoxFeaturePreview.Location = new System.Drawing.Point(9, 45);
            this.m_pictureBoxFeaturePreview.Margin = new System.Windows.Forms.Padding(2);
            this.m_pictureBoxFeaturePreview.Name = "m_pictureBoxFeaturePreview";
            this.m_pictureBoxFeaturePreview.Size = new System.Drawing.Size(116, 222);
            this.m_pictureBoxFeaturePreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.m_pictureBoxFeaturePreview.TabIndex = 116;
            this.m_pictureBoxFeaturePreview.TabStop = false;
            this.m_pictureBoxFeaturePreview.Click += new System.EventHandler(this.m_pictureBoxFeaturePreview_Click);
            // 
            // m_textBox_SEQUENCE_NO
            // 
            this.m_textBox_SEQUENCE_NO.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_textBox_SEQUENCE_NO.DrawHover = true;
            this.m_textBox_SEQUENCE_NO.Location = new System.Drawing.Point(390, 132);
            this.m_textBox_SEQUENCE_NO.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_textBox_SEQUENCE_NO.Name = "m_textBox_SEQUENCE_NO";
            this.m_textBox_SEQUENCE_NO.Size = new System.Drawing.Size(277, 20);
            this.m_textBox_SEQUENCE_NO.TabIndex = 117;
            // 
            // advancedLabel1
            // 
            this.advancedLabel1.BackColor = System.Drawing.Color.Transparent;
            this.advancedLabel1.Location = new System.Drawing.Point(199, 132);
            this.advancedLabel1.Name = "advancedLabel1";
            this.advancedLabel1.Size = new System.Drawing.Size(186, 16);
            this.advancedLabel1.TabIndex = 118;
            this.advancedLabel1.Text = "SEQUENCE_NO";
            this.advancedLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_textBox_HEADER_POS_VARIATION_TYPE
            // 
            this.m_textBox_HEADER_POS_VARIATION_TYPE.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_textBox_HEADER_POS_VARIATION_TYPE.DrawHover = true;
            this.m_textBox_HEADER_POS_VARIATION_TYPE.Location = new System.Drawing.Point(390, 167);
            this.m_textBox_HEADER_POS_VARIATION_TYPE.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_textBox_HEADER_POS_VARIATION_TYPE.Name = "m_textBox_HEADER_POS_VARIATION_TYPE";
            this.m_textBox_HEADER_POS_VARIATION_TYPE.Size = new System.Drawing.Size(277, 20);
            this.m_textBox_HEADER_POS_VARIATION_TYPE.TabIndex = 119;
            // 
            // advancedLabel2
            // 
            this.advancedLabel2.BackColor = System.Drawing.Color.Transparent;
            this.advancedLabel2.Location = new System.Drawing.Point(176, 159);
            this.advancedLabel2.Name = "advancedLabel2";
            this.advancedLabel2.Size = new System.Drawing.Size(210, 30);
            this.advancedLabel2.TabIndex = 120;
            this.advancedLabel2.Text = "HEADER_POS_VARIATION_TYPE";
            this.advancedLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_textBox_INHERIT_VARIATION_TYPE_REF_FEATURE_NO
            // 
            this.m_textBox_INHERIT_VARIATION_TYPE_REF_FEATURE_NO.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_textBox_INHERIT_VARIATION_TYPE_REF_FEATURE_NO.DrawHover = true;
            this.m_textBox_INHERIT_VARIATION_TYPE_REF_FEATURE_NO.Location = new System.Drawing.Point(390, 201);
            this.m_textBox_INHERIT_VARIATION_TYPE_REF_FEATURE_NO.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_textBox_INHERIT_VARIATION_TYPE_REF_FEATURE_NO.Name = "m_textBox_INHERIT_VARIATION_TYPE_REF_FEATURE_NO";
            this.m_textBox_INHERIT_VARIATION_TYPE_REF_FEATURE_NO.Size = new System.Drawing.Size(277, 20);
            this.m_textBox_INHERIT_VARIATION_TYPE_REF_FEATURE_NO.TabIndex = 121;
            // 
            // advancedLabel3
            // 
            this.advancedLabel3.BackColor = System.Drawing.Color.Transparent;
            this.advancedLabel3.Location = new System.Drawing.Point(128, 192);
            this.advancedLabel3.Name = "advancedLabel3";
            this.advancedLabel3.Size = new System.Drawing.Size(258, 34);
            this.advancedLabel3.TabIndex = 122;
            this.advancedLabel3.Text = "INHERIT_VARIATION_TYPE_REF_FEATURE_NO";
            this.advancedLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_textBox_ECLASS_VALUE
            // 
            this.m_textBox_ECLASS_VALUE.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_textBox_ECLASS_VALUE.DrawHover = true;
            this.m_textBox_ECLASS_VALUE.Location = new System.Drawing.Point(390, 236);
            this.m_textBox_ECLASS_VALUE.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_textBox_ECLASS_VALUE.Name = "m_textBox_ECLASS_VALUE";
            this.m_textBox_ECLASS_VALUE.Size = new System.Drawing.Size(277, 20);
            this.m_textBox_ECLASS_VALUE.TabIndex = 123;
            // 
            // advancedLabel4
            // 
            this.advancedLabel4.BackColor = System.Drawing.Color.Transparent;
            this.advancedLabel4.Location = new System.Drawing.Point(199, 233);
            this.advancedLabel4.Name = "advancedLabel4";
            this.advancedLabel4.Size = new System.Drawing.Size(186, 21);
            this.advancedLabel4.TabIndex = 124;
            this.advancedLabel4.Text = "ECLASS_VALUE";
            this.advancedLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_buttonSelectFeature
            // 
            this.m_buttonSelectFeature.ActiveTextColor = false;
            this.m_buttonSelectFeature.AdvancedMode = false;
            this.m_buttonSelectFeature.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonSelectFeature.AutoCheck = false;
            this.m_buttonSelectFeature.AutoScaleIcon = false;
            this.m_buttonSelectFeature.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonSelectFeature.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonSelectFeature.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonSelectFeature.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonSelectFeature.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonSelectFeature.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonSelectFeature.Checked = false;
            this.m_buttonSelectFeature.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonSelectFeature.Description = "";
            this.m_buttonSelectFeature.DisabledIcon = null;
            this.m_buttonSelectFeature.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_buttonSelectFeature.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonSelectFeature.Icon = null;
            this.m_buttonSelectFeature.IconMouseDown = null;
            this.m_buttonSelectFeature.IconMouseOver = null;
            this.m_buttonSelectFeature.Id = null;
            this.m_buttonSelectFeature.IgnoreSkin = false;
            this.m_buttonSelectFeature.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonSelectFeature.Location = new System.Drawing.Point(558, 38);
            this.m_buttonSelectFeature.Name = "m_buttonSelectFeature";
            this.m_buttonSelectFeature.OneLine = false;
            this.m_buttonSelectFeature.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonSelectFeature.ShowDialogIndicator = false;
            this.m_buttonSelectFeature.ShowMenuIndicator = false;
            this.m_buttonSelectFeature.ShowSettingsIndicator = false;
            this.m_buttonSelectFeature.Size = new System.Drawing.Size(109, 24);
            this.m_buttonSelectFeature.Style = Priteza.Framework.Skin.Controls.ButtonStyles.None;
            this.m_buttonSelectFeature.TabIndex = 125;
            this.m_buttonSelectFeature.Text = "Select feature ...";
            this.m_buttonSelectFeature.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonSelectFeature.TextAntiAlias = false;
            this.m_buttonSelectFeature.TextOffset = 0;
            this.m_buttonSelectFeature.UseOverline = false;
            this.m_buttonSelectFeature.UseRightLine = false;
            this.m_buttonSelectFeature.UseVisualStyleBackColor = false;
            this.m_buttonSelectFeature.Click += new System.EventHandler(this.OnSelectFeatureButtonClick);
            // 
            // m_textBoxSystemName
            // 
            this.m_textBoxSystemName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_textBoxSystemName.DrawHover = true;
            this.m_textBoxSystemName.Location = new System.Drawing.Point(390, 73);
            this.m_textBoxSystemName.MinimumSize = new System.Drawing.Size(100, 20);
            this.m_textBoxSystemName.Name = "m_textBoxSystemName";
            this.m_textBoxSystemName.ReadOnly = true;
            this.m_textBoxSystemName.Size = new System.Drawing.Size(277, 20);
            this.m_textBoxSystemName.TabIndex = 126;
            // 
            // advancedLabel5
            // 
            this.advancedLabel5.BackColor = System.Drawing.Color.Transparent;
            this.advancedLabel5.Location = new System.Drawing.Point(199, 73);
            this.advancedLabel5.Name = "advancedLabel5";
            this.advancedLabel5.Size = new System.Drawing.Size(188, 16);
            this.advancedLabel5.TabIndex = 127;
            this.advancedLabel5.Text = "System Name";
            this.advancedLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_LabelType
            // 
            this.m_LabelType.BackColor = System.Drawing.Color.Transparent;
            this.m_LabelType.Location = new System.Drawing.Point(9, 14);
            this.m_LabelType.Name = "m_LabelType";
            this.m_LabelType.Size = new System.Drawing.Size(144, 30);
            this.m_LabelType.TabIndex = 128;
            this.m_LabelType.Text = "Type: ";
            this.m_LabelType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_panelProperties
            // 
            this.m_panelProperties.Controls.Add(this.m_LabelFeatureNo);
            this.m_panelProperties.Controls.Add(this.m_LabelType);
            this.m_panelProperties.Controls.Add(this.m_nameDBLabel);
            this.m_panelProperties.Controls.Add(this.m_textBoxSystemName);
            this.m_panelProperties.Controls.Add(this.m_textBoxDbName);
            this.m_panelProperties.Controls.Add(this.advancedLabel5);
            this.m_panelProperties.Controls.Add(this.m_textBoxFeatureNo);
            this.m_panelProperties.Controls.Add(this.m_buttonSelectFeature);
            this.m_panelProperties.Controls.Add(this.m_pictureBoxFeaturePreview);
            this.m_panelProperties.Controls.Add(this.m_textBox_ECLASS_VALUE);
            this.m_panelProperties.Controls.Add(this.advancedLabel1);
            this.m_panelProperties.Controls.Add(this.advancedLabel4);
            this.m_panelProperties.Controls.Add(this.m_textBox_SEQUENCE_NO);
            this.m_panelProperties.Controls.Add(this.m_textBox_INHERIT_VARIATION_TYPE_REF_FEATURE_NO);
            this.m_panelProperties.Controls.Add(this.advancedLabel2);
            this.m_panelProperties.Controls.Add(this.advancedLabel3);
            this.m_panelProperties.Controls.Add(this.m_textBox_HEADER_POS_VARIATION_TYPE);
            this.m_panelProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelProperties.Location = new System.Drawing.Point(0, 0);
            this.m_panelProperties.Name = "m_panelProperties";
            this.m_panelProperties.Size = new System.Drawing.Size(684, 315);
            this.m_panelProperties.TabIndex = 129;
            // 
            // IDMFeaturePropertiesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_buttonCancel;
            this.ClientSize = new System.Drawing.Size(684, 387);
            this.Controls.Add(this.m_panelProperties);
            this.Controls.Add(this.m_panelBottom);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "IDMFeaturePropertiesForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Feature Properties";
            this.m_panelBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxFeaturePreview)).EndInit();
            this.m_panelProperties.ResumeLayout(false);
            this.m_panelProperties.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
