/*
 * A confirmation dialog that asks whether the planning should be linked to the request shown by
 * the caller. The OK button sets DialogResult.OK and hides the form. The cancel button ends the
 * dialog through its own DialogResult and the form's CancelButton, so the caller reads the answer
 * from the dialog result.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Net.Http;
using System.Web;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Priteza.Framework;
using static Priteza.Framework.Get;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;

#endregion

namespace Priteza.MiroTo.BriraLixsCenter
{
    public class AssignPlanningParametersForm : Form
    {
        #region Member

        private IContainer components;
        private Label m_labelInfo;
        private AdvancedButton m_buttonCancel;
        private AdvancedButton m_buttonOK;

        #endregion

        #region Konstruktoren

        public AssignPlanningParametersForm()
        {
            InitializeComponent();
        }

        #endregion

        #region Überschriebene Funktionen

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            try
            {
                // If the skin icon cannot be loaded, the error is swallowed and the form keeps its
                // default icon.
                Icon = SkinManager.GetIconById("MainApp.ico", 32);
            }
            catch (Exception)
            {
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Each time the dialog is shown, the designer's orange is replaced by this tone and OK
            // is re-enabled.
            var foreColor = Color.FromArgb(232, 100, 30);
            m_buttonOK.ForeColor = foreColor;
            m_buttonOK.Enabled = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Private Funktionen

        private void OnButtonOK_Click(object sender, EventArgs e)
        {
            // Setting DialogResult ends a modal ShowDialog with OK, and Hide also covers the case
            // where the form was shown without ShowDialog.
            DialogResult = DialogResult.OK;
            this.Hide();
        }

        private void InitializeComponent()
        {
            m_labelInfo = new Label();
            m_buttonCancel = new AdvancedButton();
            m_buttonOK = new AdvancedButton();
            SuspendLayout();
            // m_labelInfo
            m_labelInfo.Location = new Point(13, 13);
            m_labelInfo.Margin = new Padding(2, 0, 2, 0);
            m_labelInfo.Name = "m_labelInfo";
            m_labelInfo.Size = new Size(407, 44);
            m_labelInfo.TabIndex = 35;
            m_labelInfo.Text = "Wollen Sie die Planung mit der hier aufgeführten Anfrage verknüpfen?";
            m_labelInfo.TextAlign = ContentAlignment.MiddleLeft;
            // m_buttonCancel
            m_buttonCancel.ActiveTextColor = false;
            m_buttonCancel.AdvancedMode = false;
            m_buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            m_buttonCancel.AutoCheck = false;
            m_buttonCancel.AutoScaleIcon = false;
            m_buttonCancel.BackColor = Color.Transparent;
            m_buttonCancel.BackColorGradient = Color.White;
            m_buttonCancel.BackgroundImageLayout = ImageLayout.Stretch;
            m_buttonCancel.BorderStyleLeft = BorderStyles.None;
            m_buttonCancel.BorderStyleRight = BorderStyles.None;
            m_buttonCancel.BottomColorGradient = Color.Empty;
            m_buttonCancel.Checked = false;
            m_buttonCancel.DarkShadeColor = Color.FromArgb(168, 155, 140);
            m_buttonCancel.Description = "";
            m_buttonCancel.DialogResult = DialogResult.Cancel;
            m_buttonCancel.DisabledIcon = null;
            m_buttonCancel.FlatStyle = FlatStyle.Popup;
            m_buttonCancel.Font = new Font("Microsoft Sans Serif", 7.875F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            m_buttonCancel.ForeColorGradient = Color.FromArgb(233, 229, 224);
            m_buttonCancel.Icon = null;
            m_buttonCancel.IconMouseDown = null;
            m_buttonCancel.IconMouseOver = null;
            m_buttonCancel.Id = null;
            m_buttonCancel.IgnoreSkin = false;
            m_buttonCancel.Location = new Point(98, 81);
            m_buttonCancel.Name = "m_buttonCancel";
            m_buttonCancel.OneLine = false;
            m_buttonCancel.Orientation = Orientation.Horizontal;
            m_buttonCancel.ShowDialogIndicator = false;
            m_buttonCancel.ShowMenuIndicator = false;
            m_buttonCancel.ShowSettingsIndicator = false;
            m_buttonCancel.Size = new Size(112, 36);
            m_buttonCancel.Style = ButtonStyles.DialogButton;
            m_buttonCancel.TabIndex = 34;
            m_buttonCancel.Text = "Abbrechen";
            m_buttonCancel.TextAntiAlias = false;
            m_buttonCancel.TextOffset = 0;
            m_buttonCancel.UseOverline = false;
            m_buttonCancel.UseRightLine = false;
            m_buttonCancel.UseVisualStyleBackColor = false;
            // m_buttonOK
            m_buttonOK.ActiveTextColor = false;
            m_buttonOK.AdvancedMode = false;
            m_buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            m_buttonOK.AutoCheck = false;
            m_buttonOK.AutoScaleIcon = false;
            m_buttonOK.BackColor = Color.Transparent;
            m_buttonOK.BackColorGradient = Color.White;
            m_buttonOK.BackgroundImageLayout = ImageLayout.Stretch;
            m_buttonOK.BorderStyleLeft = BorderStyles.None;
            m_buttonOK.BorderStyleRight = BorderStyles.None;
            m_buttonOK.BottomColorGradient = Color.Empty;
            m_buttonOK.Checked = false;
            m_buttonOK.DarkShadeColor = Color.FromArgb(168, 155, 140);
            m_buttonOK.Description = "";
            m_buttonOK.DisabledIcon = null;
            m_buttonOK.FlatStyle = FlatStyle.Popup;
            m_buttonOK.Font = new Font("Microsoft Sans Serif", 7.875F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            m_buttonOK.ForeColor = Color.FromArgb(255, 125, 0);
            m_buttonOK.ForeColorGradient = Color.FromArgb(233, 229, 224);
            m_buttonOK.Icon = null;
            m_buttonOK.IconMouseDown = null;
            m_buttonOK.IconMouseOver = null;
            m_buttonOK.Id = null;
            m_buttonOK.IgnoreSkin = false;
            m_buttonOK.Location = new Point(226, 81);
            m_buttonOK.Name = "m_buttonOK";
            m_buttonOK.OneLine = false;
            m_buttonOK.Orientation = Orientation.Horizontal;
            m_buttonOK.ShowDialogIndicator = false;
            m_buttonOK.ShowMenuIndicator = false;
            m_buttonOK.ShowSettingsIndicator = false;
            m_buttonOK.Size = new Size(184, 36);
            m_buttonOK.Style = ButtonStyles.DialogButton;
            m_buttonOK.TabIndex = 33;
            m_buttonOK.Text = "Planung mit Anfrage verknüpfen";
            m_buttonOK.TextAntiAlias = false;
            m_buttonOK.TextOffset = 0;
            m_buttonOK.UseOverline = false;
            m_buttonOK.UseRightLine = false;
            m_buttonOK.UseVisualStyleBackColor = false;
            m_buttonOK.Click += new EventHandler(OnButtonOK_Click);
            // AssignPlanningParametersForm
            AcceptButton = m_buttonOK;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = m_buttonCancel;
            ClientSize = new Size(426, 135);
            Controls.Add(m_labelInfo);
            Controls.Add(m_buttonCancel);
            Controls.Add(m_buttonOK);
            Margin = new Padding(1, 1, 1, 1);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "AssignPlanningParametersForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Planung verknüpfen";
            ResumeLayout(false);
        }

        #endregion
    }
}
