/*
 * Dialog for editing a series' name and description. LoadSeries fills both text boxes from a
 * series, and the caller reads the edited values back through the two getters. The OK and Cancel
 * buttons set the dialog result. Icons come from the shared skin manager and are reapplied
 * whenever its theme changes.
 */
namespace SanitaryBrowser
{
    public class SeriesPropertiesDialog : Priteza.Framework.UI.PritezaDialog {
        private System.ComponentModel.IContainer components = null;
        private Priteza.Framework.Skin.Controls.AdvancedPanel m_panelBottom;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonCancel;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonOk;
        private System.Windows.Forms.Label m_labelName;
        private System.Windows.Forms.TextBox m_textBoxSeriesName;
        private System.Windows.Forms.TextBox m_textBoxDescription;
        private System.Windows.Forms.Label m_labelDescription;

        public SeriesPropertiesDialog()
            : base() {
            InitializeComponent();
        }

        /// <summary>
        /// Returns the text as it currently stands, whichever button closed the dialog.
        /// </summary>
        public string GetSeriesName() {
            return this.m_textBoxSeriesName.Text;
        }

        public string GetDescription() {
            return this.m_textBoxDescription.Text;
        }

        /// <summary>
        /// series must not be null, since both of its properties are read directly.
        /// </summary>
        public void LoadSeries(Priteza.Datamodel.Architect.SanitaryObjects.ISanitarySeries series) {
            m_textBoxSeriesName.Text = series.Name;
        	m_textBoxDescription.Text = series.Description;
        }

        /// <summary>
        /// Focus moves to the name box once the dialog is visible, so typing starts there.
        /// </summary>
        protected override void OnShown(System.EventArgs e) {
            base.OnShown(e);
            this.m_textBoxSeriesName.Focus();
        }

        protected override void InitForm() {
            ApplyIcons();
            // The handler is registered on the shared skin manager, so it must be removed in
            // Dispose. Otherwise the manager keeps a reference to this dialog.
            Priteza.Framework.Get.SkinManager.SkinThemeChanged += SkinManager_SkinThemeChanged;
        }

        void SkinManager_SkinThemeChanged(object sender, System.EventArgs e) {
            ApplyIcons();
        }


        private void ApplyIcons() {
            this.Icon = Priteza.Framework.Get.SkinManager.GetIconById("MainApp.ico", 32);
            this.m_buttonOk.Icon = Priteza.Framework.Get.SkinManager.GetOkIcon();
            this.m_buttonCancel.Icon = Priteza.Framework.Get.SkinManager.GetCancelIcon();
        }

        protected override void Dispose(bool disposing) {
            if (disposing) {
                // Unsubscribes only on explicit disposal, matching the subscription made in
                // InitForm.
                Priteza.Framework.Get.SkinManager.SkinThemeChanged -= SkinManager_SkinThemeChanged;
            }
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Enter and Esc map to OK and Cancel through AcceptButton and CancelButton. The tab order
        /// runs name, description, OK, Cancel.
        /// </summary>
        private void InitializeComponent() {
            this.m_panelBottom = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.m_buttonCancel = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonOk = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_labelName = new System.Windows.Forms.Label();
            this.m_textBoxSeriesName = new System.Windows.Forms.TextBox();
            this.m_textBoxDescription = new System.Windows.Forms.TextBox();
            this.m_labelDescription = new System.Windows.Forms.Label();
            this.m_panelBottom.SuspendLayout();
            this.SuspendLayout();
            this.m_panelBottom.Advanced3DBorder = false;
            this.m_panelBottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_panelBottom.BackColorGradient = System.Drawing.Color.White;
            this.m_panelBottom.Controls.Add(this.m_buttonCancel);
            this.m_panelBottom.Controls.Add(this.m_buttonOk);
            this.m_panelBottom.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_panelBottom.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_panelBottom.IsCurrent = false;
            this.m_panelBottom.Location = new System.Drawing.Point(0, 126);
            this.m_panelBottom.Name = "m_panelBottom";
            this.m_panelBottom.NeedPaintDeepness = false;
            this.m_panelBottom.Size = new System.Drawing.Size(484, 84);
            this.m_panelBottom.TabIndex = 5;
            this.m_panelBottom.UseGradient = false;
            this.m_buttonCancel.AdvancedMode = false;
            this.m_buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonCancel.AutoCheck = false;
            this.m_buttonCancel.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonCancel.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonCancel.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonCancel.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonCancel.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonCancel.Checked = false;
            this.m_buttonCancel.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonCancel.Description = "";
            this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonCancel.DisabledIcon = null;
            this.m_buttonCancel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonCancel.Icon = null;
            this.m_buttonCancel.IconMouseDown = null;
            this.m_buttonCancel.IconMouseOver = null;
            this.m_buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonCancel.Location = new System.Drawing.Point(322, 6);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCancel.ShowDialogIndicator = false;
            this.m_buttonCancel.ShowSettingsIndicator = false;
            this.m_buttonCancel.Size = new System.Drawing.Size(72, 72);
            this.m_buttonCancel.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonCancel.TabIndex = 4;
            this.m_buttonCancel.Text = "Cancel";
            this.m_buttonCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonCancel.TextAntiAlias = false;
            this.m_buttonCancel.TextOffset = 0;
            this.m_buttonCancel.UseVisualStyleBackColor = false;
            this.m_buttonOk.AdvancedMode = false;
            this.m_buttonOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonOk.AutoCheck = false;
            this.m_buttonOk.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonOk.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonOk.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonOk.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonOk.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonOk.Checked = false;
            this.m_buttonOk.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonOk.Description = "";
            this.m_buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_buttonOk.DisabledIcon = null;
            this.m_buttonOk.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonOk.Icon = null;
            this.m_buttonOk.IconMouseDown = null;
            this.m_buttonOk.IconMouseOver = null;
            this.m_buttonOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonOk.Location = new System.Drawing.Point(400, 6);
            this.m_buttonOk.Name = "m_buttonOk";
            this.m_buttonOk.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonOk.ShowDialogIndicator = false;
            this.m_buttonOk.ShowSettingsIndicator = false;
            this.m_buttonOk.Size = new System.Drawing.Size(72, 72);
            this.m_buttonOk.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.m_buttonOk.TabIndex = 3;
            this.m_buttonOk.Text = "OK";
            this.m_buttonOk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonOk.TextAntiAlias = false;
            this.m_buttonOk.TextOffset = 0;
            this.m_buttonOk.UseVisualStyleBackColor = false;
            this.m_labelName.Location = new System.Drawing.Point(12, 34);
            this.m_labelName.Name = "m_labelName";
            this.m_labelName.Size = new System.Drawing.Size(90, 23);
            this.m_labelName.TabIndex = 6;
            this.m_labelName.Text = "Name:";
            this.m_labelName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_textBoxSeriesName.Location = new System.Drawing.Point(108, 36);
            this.m_textBoxSeriesName.Name = "m_textBoxSeriesName";
            this.m_textBoxSeriesName.Size = new System.Drawing.Size(364, 20);
            this.m_textBoxSeriesName.TabIndex = 1;
            this.m_textBoxDescription.Location = new System.Drawing.Point(108, 66);
            this.m_textBoxDescription.Name = "m_textBoxDescription";
            this.m_textBoxDescription.Size = new System.Drawing.Size(364, 20);
            this.m_textBoxDescription.TabIndex = 2;
            this.m_labelDescription.Location = new System.Drawing.Point(12, 64);
            this.m_labelDescription.Name = "m_labelDescription";
            this.m_labelDescription.Size = new System.Drawing.Size(90, 23);
            this.m_labelDescription.TabIndex = 8;
            this.m_labelDescription.Text = "Description:";
            this.m_labelDescription.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.AcceptButton = this.m_buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_buttonCancel;
            this.ClientSize = new System.Drawing.Size(484, 210);
            this.Controls.Add(this.m_textBoxDescription);
            this.Controls.Add(this.m_labelDescription);
            this.Controls.Add(this.m_textBoxSeriesName);
            this.Controls.Add(this.m_labelName);
            this.Controls.Add(this.m_panelBottom);
            this.Name = "SeriesPropertiesForm";
            this.Text = "Series Properties";
            this.m_panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
