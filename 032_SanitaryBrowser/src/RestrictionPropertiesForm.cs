/*
 * Shows one restriction record in a dialog of labelled text boxes, with OK and Cancel buttons that
 * close it with a dialog result. A caller creates the form, then calls ShowRestriction to copy the
 * record's values into the boxes before showing it. When the form loads, OnLoad applies skin icons
 * to the window and both buttons.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Framework;
using Priteza.Framework.Skin.Controls;

namespace SanitaryBrowser
{
    public class RestrictionPropertiesForm : Form
    {
        private Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM.IDMSanitaryDatabase Database { get; set; }
        private Priteza.Datamodel.Priteza.Datamodel.IDM.IDMRestriction Restriction{get;set;}

        public RestrictionPropertiesForm()
        {
            this.InitializeComponent();
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.LoadFormIcon();
            // Runs after base.OnLoad, so handlers of the Load event see the buttons without icons.
            this.SetButtonIcons();
        }

        void SetButtonIcons()
        {
            // InitializeComponent leaves both button icons null, so this is where they get their
            // images.
            this.m_buttonOk.Icon = global::Priteza.Framework.Get.SkinManager.GetOkIcon();
            this.m_buttonCancel.Icon = global::Priteza.Framework.Get.SkinManager.GetCancelIcon();

        }
        /// <summary>
        /// Virtual, so a derived form can choose its own icon.
        /// </summary>
        protected virtual void LoadFormIcon()
        {
            try
            {
                // Any exception from the skin manager is swallowed here, and the form keeps its
                // default icon.
                this.Icon = global::Priteza.Framework.Get.SkinManager.GetIconById("MainApp.ico", 32);
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Each call overwrites every box, so the form can be refilled with another record. A null
        /// restriction throws at the first property read, after both fields have already been
        /// stored.
        /// </summary>
        public void ShowRestriction(IDMRestriction restriction, IDMSanitaryDatabase database)
        {
            this.Database = database;
            this.Restriction = restriction;
            // Numeric and enum values are shown through ToString, so the boxes hold text and
            // nothing is parsed back.
            this.m_textBoxRestrictionNo.Text = restriction.RESTRICTION_NO.ToString();
            this.m_textBoxName.Text = restriction.Name;
            this.m_textBoxValidationType.Text = restriction.ValidationType.ToString();
            this.m_textBoxTestId.Text = restriction.TestID.ToString();
            this.m_textBoxFeature1No.Text = restriction.FEATURE_1_NO.ToString();
            this.m_textBoxFeature2No.Text = restriction.FEATURE_2_NO.ToString();
            this.m_textBoxFeature3No.Text = restriction.FEATURE_3_NO.ToString();

        }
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

        private IContainer components;
        private Panel m_panelBottom;
        private AdvancedButton m_buttonCancel;
        private AdvancedButton m_buttonOk;
        private AdvancedTextBox m_textBoxRestrictionNo;
        private AdvancedLabel m_labelRestrictionNo;
        private AdvancedLabel m_labelName;
        private AdvancedTextBox m_textBoxName;
        private AdvancedLabel m_labelValidationType;
        private AdvancedTextBox m_textBoxValidationType;
        private Panel m_panelMain;
        private AdvancedLabel m_labelTestId;
        private AdvancedTextBox m_textBoxTestId;
        private AdvancedLabel m_labelFeature1No;
        private AdvancedTextBox m_textBoxFeature1No;
        private AdvancedLabel m_labelFeature3No;
        private AdvancedTextBox m_textBoxFeature3No;
        private AdvancedLabel m_labelFeature2No;
        private AdvancedTextBox m_textBoxFeature2No;

        /// <summary>
        /// Enter clicks OK and Esc clicks Cancel through AcceptButton and CancelButton. Each
        /// button's DialogResult closes a modal dialog with OK or Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_panelBottom = new System.Windows.Forms.Panel();
            this.m_buttonCancel = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonOk = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_textBoxRestrictionNo = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_labelRestrictionNo = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_labelName = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_textBoxName = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_labelValidationType = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_textBoxValidationType = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_panelMain = new System.Windows.Forms.Panel();
            this.m_labelTestId = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_textBoxTestId = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_labelFeature1No = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_textBoxFeature1No = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_labelFeature2No = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_textBoxFeature2No = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.m_labelFeature3No = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_textBoxFeature3No = new Priteza.Framework.Skin.Controls.AdvancedTextBox();

            this.m_panelBottom.SuspendLayout();
            this.m_panelMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelBottom
            // 
            this.m_panelBottom.Controls.Add(this.m_buttonCancel);
            this.m_panelBottom.Controls.Add(this.m_buttonOk);
            this.m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_panelBottom.Location = new System.Drawing.Point(0, 887);
            this.m_panelBottom.Margin = new System.Windows.Forms.Padding(6);
            this.m_panelBottom.Name = "m_panelBottom";
            this.m_panelBottom.Size = new System.Drawing.Size(1025, 138);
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
            this.m_buttonCancel.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.NoBorder;
            this.m_buttonCancel.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.NoBorder;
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
            this.m_buttonCancel.Location = new System.Drawing.Point(737, 0);
            this.m_buttonCancel.Margin = new System.Windows.Forms.Padding(6);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.OneLine = false;
            this.m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCancel.ShowDialogIndicator = false;
            this.m_buttonCancel.ShowMenuIndicator = false;
            this.m_buttonCancel.ShowSettingsIndicator = false;
            this.m_buttonCancel.Size = new System.Drawing.Size(144, 138);
            this.m_buttonCancel.Style = Priteza.Framework.Skin.Controls.ButtonStyles.NormalBackgroundImage;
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
            this.m_buttonOk.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.NoBorder;
            this.m_buttonOk.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.NoBorder;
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
            this.m_buttonOk.Location = new System.Drawing.Point(881, 0);
            this.m_buttonOk.Margin = new System.Windows.Forms.Padding(6);
            this.m_buttonOk.Name = "m_buttonOk";
            this.m_buttonOk.OneLine = false;
            this.m_buttonOk.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonOk.ShowDialogIndicator = false;
            this.m_buttonOk.ShowMenuIndicator = false;
            this.m_buttonOk.ShowSettingsIndicator = false;
            this.m_buttonOk.Size = new System.Drawing.Size(144, 138);
            this.m_buttonOk.Style = Priteza.Framework.Skin.Controls.ButtonStyles.NormalBackgroundImage;
            this.m_buttonOk.TabIndex = 5;
            this.m_buttonOk.Text = "OK";
            this.m_buttonOk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonOk.TextAntiAlias = false;
            this.m_buttonOk.TextOffset = 0;
            this.m_buttonOk.UseOverline = false;
            this.m_buttonOk.UseRightLine = false;
            this.m_buttonOk.UseVisualStyleBackColor = false;
            // 
            // m_textBox_RESTRICTION_NO
            // 
            this.m_textBoxRestrictionNo.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.m_textBoxRestrictionNo.DrawHover = true;
            this.m_textBoxRestrictionNo.Location = new System.Drawing.Point(373, 72);
            this.m_textBoxRestrictionNo.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_textBoxRestrictionNo.Name = "m_textBox_RESTRICTION_NO";
            this.m_textBoxRestrictionNo.Size = new System.Drawing.Size(552, 31);
            this.m_textBoxRestrictionNo.TabIndex = 137;
            // 
            // m_LabelStyleNo
            // 
            this.m_labelRestrictionNo.BackColor = System.Drawing.Color.Transparent;
            this.m_labelRestrictionNo.Location = new System.Drawing.Point(37, 74);
            this.m_labelRestrictionNo.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_labelRestrictionNo.Name = "m_LabelStyleNo";
            this.m_labelRestrictionNo.Size = new System.Drawing.Size(316, 31);
            this.m_labelRestrictionNo.TabIndex = 139;
            this.m_labelRestrictionNo.Text = "RESTRICTION_NO";
            this.m_labelRestrictionNo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_labelName
            // 
            this.m_labelName.BackColor = System.Drawing.Color.Transparent;
            this.m_labelName.Location = new System.Drawing.Point(37, 132);
            this.m_labelName.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_labelName.Name = "m_labelName";
            this.m_labelName.Size = new System.Drawing.Size(316, 31);
            this.m_labelName.TabIndex = 140;
            this.m_labelName.Text = "NAME";
            this.m_labelName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_textBox_NAME
            // 
            this.m_textBoxName.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.m_textBoxName.DrawHover = true;
            this.m_textBoxName.Location = new System.Drawing.Point(373, 132);
            this.m_textBoxName.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_textBoxName.Name = "m_textBox_NAME";
            this.m_textBoxName.Size = new System.Drawing.Size(552, 31);
            this.m_textBoxName.TabIndex = 138;
            // 
            // m_LabelValidationType
            // 
            this.m_labelValidationType.BackColor = System.Drawing.Color.Transparent;
            this.m_labelValidationType.Location = new System.Drawing.Point(37, 197);
            this.m_labelValidationType.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_labelValidationType.Name = "m_LabelValidationType";
            this.m_labelValidationType.Size = new System.Drawing.Size(316, 31);
            this.m_labelValidationType.TabIndex = 142;
            this.m_labelValidationType.Text = "Validation Type";
            this.m_labelValidationType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_TextBox_ValidationType
            // 
            this.m_textBoxValidationType.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.m_textBoxValidationType.DrawHover = true;
            this.m_textBoxValidationType.Location = new System.Drawing.Point(373, 197);
            this.m_textBoxValidationType.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_textBoxValidationType.Name = "m_TextBox_ValidationType";
            this.m_textBoxValidationType.Size = new System.Drawing.Size(552, 31);
            this.m_textBoxValidationType.TabIndex = 141;
            // 
            // m_panelMain
            // 
            this.m_panelMain.Controls.Add(this.m_labelFeature3No);
            this.m_panelMain.Controls.Add(this.m_textBoxFeature3No);
            this.m_panelMain.Controls.Add(this.m_labelFeature2No);
            this.m_panelMain.Controls.Add(this.m_textBoxFeature2No);
            this.m_panelMain.Controls.Add(this.m_labelFeature1No);
            this.m_panelMain.Controls.Add(this.m_textBoxFeature1No);
            this.m_panelMain.Controls.Add(this.m_labelTestId);
            this.m_panelMain.Controls.Add(this.m_textBoxTestId);
            this.m_panelMain.Controls.Add(this.m_textBoxRestrictionNo);
            this.m_panelMain.Controls.Add(this.m_labelValidationType);
            this.m_panelMain.Controls.Add(this.m_textBoxName);
            this.m_panelMain.Controls.Add(this.m_textBoxValidationType);
            this.m_panelMain.Controls.Add(this.m_labelName);
            this.m_panelMain.Controls.Add(this.m_labelRestrictionNo);

            this.m_panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelMain.Location = new System.Drawing.Point(0, 0);
            this.m_panelMain.Name = "m_panelMain";
            this.m_panelMain.Size = new System.Drawing.Size(1025, 887);
            this.m_panelMain.TabIndex = 143;
            // 
            // m_LabelTestID
            // 
            this.m_labelTestId.BackColor = System.Drawing.Color.Transparent;
            this.m_labelTestId.Location = new System.Drawing.Point(37, 259);
            this.m_labelTestId.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_labelTestId.Name = "m_LabelTestID";
            this.m_labelTestId.Size = new System.Drawing.Size(316, 31);
            this.m_labelTestId.TabIndex = 144;
            this.m_labelTestId.Text = "Test ID";
            this.m_labelTestId.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_textBox_TestID
            // 
            this.m_textBoxTestId.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.m_textBoxTestId.DrawHover = true;
            this.m_textBoxTestId.Location = new System.Drawing.Point(373, 259);
            this.m_textBoxTestId.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_textBoxTestId.Name = "m_textBox_TestID";
            this.m_textBoxTestId.Size = new System.Drawing.Size(552, 31);
            this.m_textBoxTestId.TabIndex = 143;

            // 
            // m_Label_FEATURE_1_NO
            // 
            this.m_labelFeature1No.BackColor = System.Drawing.Color.Transparent;
            this.m_labelFeature1No.Location = new System.Drawing.Point(37, 381);
            this.m_labelFeature1No.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_labelFeature1No.Name = "m_Label_FEATURE_1_NO";
            this.m_labelFeature1No.Size = new System.Drawing.Size(316, 31);
            this.m_labelFeature1No.TabIndex = 146;
            this.m_labelFeature1No.Text = "FEATURE_1_NO";
            this.m_labelFeature1No.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_TextBox_FEATURE_1_NO
            // 
            this.m_textBoxFeature1No.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.m_textBoxFeature1No.DrawHover = true;
            this.m_textBoxFeature1No.Location = new System.Drawing.Point(373, 381);
            this.m_textBoxFeature1No.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_textBoxFeature1No.Name = "m_TextBox_FEATURE_1_NO";
            this.m_textBoxFeature1No.Size = new System.Drawing.Size(552, 31);
            this.m_textBoxFeature1No.TabIndex = 145;

            // 
            // m_Label_FEATURE_2_NO
            // 
            this.m_labelFeature2No.BackColor = System.Drawing.Color.Transparent;
            this.m_labelFeature2No.Location = new System.Drawing.Point(37, 452);
            this.m_labelFeature2No.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_labelFeature2No.Name = "m_Label_FEATURE_2_NO";
            this.m_labelFeature2No.Size = new System.Drawing.Size(316, 31);
            this.m_labelFeature2No.TabIndex = 148;
            this.m_labelFeature2No.Text = "FEATURE_2_NO";
            this.m_labelFeature2No.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_TextBox_FEATURE_2_NO
            // 
            this.m_textBoxFeature2No.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.m_textBoxFeature2No.DrawHover = true;
            this.m_textBoxFeature2No.Location = new System.Drawing.Point(373, 452);
            this.m_textBoxFeature2No.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_textBoxFeature2No.Name = "m_TextBox_FEATURE_2_NO";
            this.m_textBoxFeature2No.Size = new System.Drawing.Size(552, 31);
            this.m_textBoxFeature2No.TabIndex = 147;
            // 
            // advancedLabel2
            // 
            this.m_labelFeature3No.BackColor = System.Drawing.Color.Transparent;
            this.m_labelFeature3No.Location = new System.Drawing.Point(37, 520);
            this.m_labelFeature3No.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.m_labelFeature3No.Name = "advancedLabel2";
            this.m_labelFeature3No.Size = new System.Drawing.Size(316, 31);
            this.m_labelFeature3No.TabIndex = 150;
            this.m_labelFeature3No.Text = "FEATURE_3_NO";
            this.m_labelFeature3No.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_TextBox_FEATURE_3_NO
            // 
            this.m_textBoxFeature3No.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.m_textBoxFeature3No.DrawHover = true;
            this.m_textBoxFeature3No.Location = new System.Drawing.Point(373, 520);
            this.m_textBoxFeature3No.MinimumSize = new System.Drawing.Size(200, 20);
            this.m_textBoxFeature3No.Name = "m_TextBox_FEATURE_3_NO";
            this.m_textBoxFeature3No.Size = new System.Drawing.Size(552, 31);
            this.m_textBoxFeature3No.TabIndex = 149;
            // 
            // IDMRestrictionPropertiesForm
            // 
            this.AcceptButton = this.m_buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_buttonCancel;
            this.ClientSize = new System.Drawing.Size(1025, 1025);
            this.Controls.Add(this.m_panelMain);
            this.Controls.Add(this.m_panelBottom);
            this.Name = "IDMRestrictionPropertiesForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Restriction Properties";
            this.m_panelBottom.ResumeLayout(false);
            this.m_panelMain.ResumeLayout(false);
            this.m_panelMain.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
