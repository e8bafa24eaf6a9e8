/*
 * Dialog that puts an OrderNumberSchemaListControl above a bottom panel with OK and Cancel
 * buttons, which close it through their DialogResult values. A caller passes the database and an
 * optional schema ID to preselect through SetDatabase, shows the form, then reads the chosen
 * schema with GetNumberSchema. The window icon, the button icons and the control's
 * InitializeControls are all set up in OnLoad.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.Priteza.Datamodel.drametro.Var;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using static Priteza.Framework.Get;
using Priteza.Framework.Util;

namespace SanitaryBrowser {
    public class OrderNumberSchemaListForm : Form {
        private IContainer components;

        private Panel m_panelBottom;

        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonCancel;

        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonOk;

        private OrderNumberSchemaListControl m_drametroOrderNumberSchemaControl;

        public OrderNumberSchemaListForm()
        {
            InitializeComponent();
        }

        private void ApplyIcons()
        {
            m_buttonOk.Icon = SkinManager.GetOkIcon();
            m_buttonCancel.Icon = SkinManager.GetCancelIcon();
        }

        /// <summary>
        /// Any error while looking up the icon is ignored, and the form keeps its default icon.
        /// </summary>
        protected virtual void LoadWindowIcon()
        {
            try
            {
                Icon = SkinManager.GetIconById("MainApp.ico", 32);
            }
            catch (Exception)
            {
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            LoadWindowIcon();
            ApplyIcons();
            // The control is set up here on load, so it runs after a SetDatabase call made before
            // the form is shown.
            m_drametroOrderNumberSchemaControl.InitializeControls();
        }

        public void SetDatabase(Priteza.Datamodel.Drametro.IDrametroDB drametroDB, string selectedSchemaID = null)
        {
            m_drametroOrderNumberSchemaControl.SetDatabase(drametroDB, selectedSchemaID);
        }

        /// <summary>
        /// Returns what the control reports as selected, whichever button closed the dialog.
        /// </summary>
        public Priteza.Datamodel.Priteza.Datamodel.drametro.Var.NummernSchema GetNumberSchema()
        {
            return m_drametroOrderNumberSchemaControl.GetSelectedSchema();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            m_panelBottom = new Panel();
            m_buttonCancel = new Priteza.Framework.Skin.Controls.AdvancedButton();
            m_buttonOk = new Priteza.Framework.Skin.Controls.AdvancedButton();
            m_drametroOrderNumberSchemaControl = new OrderNumberSchemaListControl();
            m_panelBottom.SuspendLayout();
            SuspendLayout();
            m_panelBottom.Controls.Add(m_buttonCancel);
            m_panelBottom.Controls.Add(m_buttonOk);
            m_panelBottom.Dock = DockStyle.Bottom;
            m_panelBottom.Location = new Point(0, 1384);
            m_panelBottom.Margin = new Padding(6);
            m_panelBottom.Name = "m_panelBottom";
            m_panelBottom.Size = new Size(1666, 138);
            m_panelBottom.TabIndex = 10;
            m_buttonCancel.ActiveTextColor = false;
            m_buttonCancel.AdvancedMode = false;
            m_buttonCancel.AutoCheck = false;
            m_buttonCancel.AutoScaleIcon = false;
            m_buttonCancel.BackColor = Color.Transparent;
            m_buttonCancel.BackColorGradient = Color.White;
            m_buttonCancel.BackgroundImageLayout = ImageLayout.Stretch;
            m_buttonCancel.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.BasicLine;
            m_buttonCancel.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.BasicLine;
            m_buttonCancel.BottomColorGradient = Color.Empty;
            m_buttonCancel.Checked = false;
            m_buttonCancel.DarkShadeColor = Color.FromArgb(168, 155, 140);
            m_buttonCancel.Description = "";
            m_buttonCancel.DialogResult = DialogResult.Cancel;
            m_buttonCancel.DisabledIcon = null;
            m_buttonCancel.Dock = DockStyle.Right;
            m_buttonCancel.ForeColorGradient = Color.FromArgb(168, 155, 140);
            m_buttonCancel.Icon = null;
            m_buttonCancel.IconMouseDown = null;
            m_buttonCancel.IconMouseOver = null;
            m_buttonCancel.Id = null;
            m_buttonCancel.IgnoreSkin = false;
            m_buttonCancel.ImageAlign = ContentAlignment.MiddleLeft;
            m_buttonCancel.Location = new Point(1378, 0);
            m_buttonCancel.Margin = new Padding(6);
            m_buttonCancel.Name = "m_buttonCancel";
            m_buttonCancel.OneLine = false;
            m_buttonCancel.Orientation = Orientation.Horizontal;
            m_buttonCancel.ShowDialogIndicator = false;
            m_buttonCancel.ShowMenuIndicator = false;
            m_buttonCancel.ShowSettingsIndicator = false;
            m_buttonCancel.Size = new Size(144, 138);
            m_buttonCancel.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
            m_buttonCancel.TabIndex = 6;
            m_buttonCancel.Text = "Cancel";
            m_buttonCancel.TextAlign = ContentAlignment.BottomCenter;
            m_buttonCancel.TextAntiAlias = false;
            m_buttonCancel.TextOffset = 0;
            m_buttonCancel.UseOverline = false;
            m_buttonCancel.UseRightLine = false;
            m_buttonCancel.UseVisualStyleBackColor = false;
            m_buttonOk.ActiveTextColor = false;
            m_buttonOk.AdvancedMode = false;
            m_buttonOk.AutoCheck = false;
            m_buttonOk.AutoScaleIcon = false;
            m_buttonOk.BackColor = Color.Transparent;
            m_buttonOk.BackColorGradient = Color.White;
            m_buttonOk.BackgroundImageLayout = ImageLayout.Stretch;
            m_buttonOk.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.BasicLine;
            m_buttonOk.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.BasicLine;
            m_buttonOk.BottomColorGradient = Color.Empty;
            m_buttonOk.Checked = false;
            m_buttonOk.DarkShadeColor = Color.FromArgb(168, 155, 140);
            m_buttonOk.Description = "";
            m_buttonOk.DialogResult = DialogResult.OK;
            m_buttonOk.DisabledIcon = null;
            m_buttonOk.Dock = DockStyle.Right;
            m_buttonOk.ForeColorGradient = Color.FromArgb(168, 155, 140);
            m_buttonOk.Icon = null;
            m_buttonOk.IconMouseDown = null;
            m_buttonOk.IconMouseOver = null;
            m_buttonOk.Id = null;
            m_buttonOk.IgnoreSkin = false;
            m_buttonOk.ImageAlign = ContentAlignment.MiddleLeft;
            m_buttonOk.Location = new Point(1522, 0);
            m_buttonOk.Margin = new Padding(6);
            m_buttonOk.Name = "m_buttonOk";
            m_buttonOk.OneLine = false;
            m_buttonOk.Orientation = Orientation.Horizontal;
            m_buttonOk.ShowDialogIndicator = false;
            m_buttonOk.ShowMenuIndicator = false;
            m_buttonOk.ShowSettingsIndicator = false;
            m_buttonOk.Size = new Size(144, 138);
            m_buttonOk.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
            m_buttonOk.TabIndex = 5;
            m_buttonOk.Text = "OK";
            m_buttonOk.TextAlign = ContentAlignment.BottomCenter;
            m_buttonOk.TextAntiAlias = false;
            m_buttonOk.TextOffset = 0;
            m_buttonOk.UseOverline = false;
            m_buttonOk.UseRightLine = false;
            m_buttonOk.UseVisualStyleBackColor = false;
            m_drametroOrderNumberSchemaControl.Dock = DockStyle.Fill;
            m_drametroOrderNumberSchemaControl.Location = new Point(0, 0);
            m_drametroOrderNumberSchemaControl.Name = "m_drametroOrderNumberSchemaControl";
            m_drametroOrderNumberSchemaControl.Size = new Size(1666, 1384);
            m_drametroOrderNumberSchemaControl.TabIndex = 11;
            AutoScaleDimensions = new SizeF(12f, 25f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1666, 1522);
            Controls.Add(m_drametroOrderNumberSchemaControl);
            Controls.Add(m_panelBottom);
            Name = "DrametroOrderNumberSchemaListForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "DrametroOrderNumberSchemaListForm";
            m_panelBottom.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
