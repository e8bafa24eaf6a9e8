/*
 * A modal dialog that collects one line of search text. The OK and Cancel buttons set the dialog
 * result. They are also the accept and cancel buttons, so Enter and Escape close the form with
 * that result. The caller reads GetSearchText after the dialog closes. InitForm replaces the
 * designer's null button icons with the skin's OK and Cancel icons.
 */
using System.Windows.Forms;
using Priteza.Framework.UI;

namespace Priteza.MiroTo.ProjectBrowser
{
    public class SearchProjectForm : PritezaDialog
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label m_labelSearchtext;
        private System.Windows.Forms.TextBox m_textBoxSearch;
        private System.Windows.Forms.Panel m_panelBottom;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonOk;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonCancel;

        public SearchProjectForm()
        {
            InitializeComponent();
        }

        protected override void InitForm()
        {
            base.InitForm();
            // The designer sets both icons to null, and the skin icons are applied here, after
            // base initialisation.
            m_buttonOk.Icon = Framework.Get.SkinManager.GetOkIcon();
            m_buttonCancel.Icon = Framework.Get.SkinManager.GetCancelIcon();
        }

        public string GetSearchText()
        {
            return m_textBoxSearch.Text;
        }

        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit dispose, and only when the designer
            // created one.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_labelSearchtext = new System.Windows.Forms.Label();
            this.m_textBoxSearch = new System.Windows.Forms.TextBox();
            this.m_panelBottom = new System.Windows.Forms.Panel();
            this.m_buttonOk = new Framework.Skin.Controls.AdvancedButton();
            this.m_buttonCancel = new Framework.Skin.Controls.AdvancedButton();
            this.m_panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_labelSearchtext
            // 
            this.m_labelSearchtext.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_labelSearchtext.Location = new System.Drawing.Point(12, 45);
            this.m_labelSearchtext.Name = "m_labelSearchtext";
            this.m_labelSearchtext.Size = new System.Drawing.Size(136, 23);
            this.m_labelSearchtext.TabIndex = 0;
            this.m_labelSearchtext.Text = "Search text:";
            this.m_labelSearchtext.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_textBoxSearch
            // 
            this.m_textBoxSearch.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_textBoxSearch.Location = new System.Drawing.Point(154, 44);
            this.m_textBoxSearch.Name = "m_textBoxSearch";
            this.m_textBoxSearch.Size = new System.Drawing.Size(317, 29);
            this.m_textBoxSearch.TabIndex = 1;
            // 
            // m_panelBottom
            // 
            this.m_panelBottom.Controls.Add(this.m_buttonOk);
            this.m_panelBottom.Controls.Add(this.m_buttonCancel);
            this.m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_panelBottom.Location = new System.Drawing.Point(0, 105);
            this.m_panelBottom.Name = "m_panelBottom";
            this.m_panelBottom.Size = new System.Drawing.Size(487, 84);
            this.m_panelBottom.TabIndex = 14;
            // 
            // m_buttonOk
            // 
            this.m_buttonOk.AdvancedMode = false;
            this.m_buttonOk.AutoCheck = false;
            this.m_buttonOk.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonOk.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonOk.BorderStyleLeft = Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonOk.BorderStyleRight = Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonOk.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonOk.Checked = false;
            this.m_buttonOk.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonOk.Description = "";
            this.m_buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_buttonOk.DisabledIcon = null;
            this.m_buttonOk.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonOk.Icon = null;
            this.m_buttonOk.IconMouseDown = null;
            this.m_buttonOk.IconMouseOver = null;
            this.m_buttonOk.IgnoreSkin = false;
            this.m_buttonOk.Location = new System.Drawing.Point(396, 3);
            this.m_buttonOk.Name = "m_buttonOk";
            this.m_buttonOk.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonOk.ShowDialogIndicator = false;
            this.m_buttonOk.ShowSettingsIndicator = false;
            this.m_buttonOk.Size = new System.Drawing.Size(74, 74);
            this.m_buttonOk.Style = Framework.Skin.Controls.ButtonStyles.Normal;
            this.m_buttonOk.TabIndex = 0;
            this.m_buttonOk.Text = "OK";
            this.m_buttonOk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonOk.TextAntiAlias = false;
            this.m_buttonOk.TextOffset = 0;
            this.m_buttonOk.UseVisualStyleBackColor = false;
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.AdvancedMode = false;
            this.m_buttonCancel.AutoCheck = false;
            this.m_buttonCancel.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonCancel.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonCancel.BorderStyleLeft = Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonCancel.BorderStyleRight = Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonCancel.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonCancel.Checked = false;
            this.m_buttonCancel.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonCancel.Description = "";
            this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonCancel.DisabledIcon = null;
            this.m_buttonCancel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonCancel.Icon = null;
            this.m_buttonCancel.IconMouseDown = null;
            this.m_buttonCancel.IconMouseOver = null;
            this.m_buttonCancel.IgnoreSkin = false;
            this.m_buttonCancel.Location = new System.Drawing.Point(316, 3);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCancel.ShowDialogIndicator = false;
            this.m_buttonCancel.ShowSettingsIndicator = false;
            this.m_buttonCancel.Size = new System.Drawing.Size(74, 74);
            this.m_buttonCancel.Style = Framework.Skin.Controls.ButtonStyles.Normal;
            this.m_buttonCancel.TabIndex = 1;
            this.m_buttonCancel.Text = "Cancel";
            this.m_buttonCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonCancel.TextAntiAlias = false;
            this.m_buttonCancel.TextOffset = 0;
            this.m_buttonCancel.UseVisualStyleBackColor = false;
            // 
            // SearchProjectForm
            // 
            this.AcceptButton = this.m_buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_buttonCancel;
            this.ClientSize = new System.Drawing.Size(487, 189);
            this.Controls.Add(this.m_panelBottom);
            this.Controls.Add(this.m_textBoxSearch);
            this.Controls.Add(this.m_labelSearchtext);
            this.Name = "SearchProjectForm";
            this.Text = "Search Project";
            this.m_panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
