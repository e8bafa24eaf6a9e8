/*
 * Shows a dialog that wraps a GeometryModifierControl, which fills the area above a bottom panel
 * holding OK and Cancel buttons. Callers hand in a material object or an Object3D, show the form,
 * then read the processed material back. Skin icons are applied on first load and again from
 * OnSkinChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Geom3D.Objects3d;
using Priteza.Framework.Skin.Controls;

namespace SanitaryBrowser
{
    public class GeometryModifierForm : Form
    {
        public GeometryModifierForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Guards OnLoad so skin setup and control initialization run only on the first load, even
        /// if OnLoad fires again.
        /// </summary>
        private bool m_isLoaded;

        private void OnSkinChanged(object sender, EventArgs e)
        {
            ChangeSkin();
        }

        /// <summary>
        /// Fetches each icon from the shared SkinManager, so calling this again picks up the
        /// current skin.
        /// </summary>
        private void ChangeSkin()
        {
            m_buttonOk.Icon = Priteza.Framework.Get.SkinManager.GetOkIcon();
            m_buttonCancel.Icon = Priteza.Framework.Get.SkinManager.GetCancelIcon();
            Icon = Priteza.Framework.Get.SkinManager.GetIconById("MainApp.ico", 32);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!m_isLoaded)
            {
                ChangeSkin();
                m_drametroGeometryModifierControl.EnsureInitialized();
                m_isLoaded = true;
            }
        }

        /// <summary>
        /// Calls EnsureInitialized itself because data may be passed in before the form is shown
        /// and OnLoad has run.
        /// </summary>
        public void SetMaterialObject(MaterialObejct3D materialObject)
        {
            m_drametroGeometryModifierControl.EnsureInitialized();
            m_drametroGeometryModifierControl.SetMaterial(materialObject);
        }

        public void SetObject(Object3D obj)
        {
            m_drametroGeometryModifierControl.EnsureInitialized();
            m_drametroGeometryModifierControl.SetObject3D(obj);
        }

        /// <summary>
        /// Only forwards the control's processed result; the form keeps no copy.
        /// </summary>
        public MaterialObejct3D GetMaterialObject()
        {
            return m_drametroGeometryModifierControl.GetProcessedMaterial();
        }

        private IContainer components;
        private Panel m_panelBottom;
        private AdvancedButton m_buttonCancel;
        private AdvancedButton m_buttonOk;
        private GeometryModifierControl m_drametroGeometryModifierControl;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// OK sits at the right edge (x 365) with Cancel beside it (x 293), both 72 wide on the
        /// 437-wide panel. Their DialogResult values close a modal dialog with OK or Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            m_panelBottom = new Panel();
            m_buttonCancel = new AdvancedButton();
            m_buttonOk = new AdvancedButton();
            m_drametroGeometryModifierControl = new GeometryModifierControl();
            m_panelBottom.SuspendLayout();
            SuspendLayout();
            // 
            // m_panelBottom
            // 
            m_panelBottom.Controls.Add(m_buttonCancel);
            m_panelBottom.Controls.Add(m_buttonOk);
            m_panelBottom.Dock = DockStyle.Bottom;
            m_panelBottom.Location = new Point(0, 728);
            m_panelBottom.Name = "m_panelBottom";
            m_panelBottom.Size = new Size(437, 72);
            m_panelBottom.TabIndex = 9;
            // 
            // m_buttonCancel
            // 
            m_buttonCancel.ActiveTextColor = false;
            m_buttonCancel.AdvancedMode = false;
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
            m_buttonCancel.Dock = DockStyle.Right;
            m_buttonCancel.ForeColorGradient = Color.FromArgb(168, 155, 140);
            m_buttonCancel.Icon = null;
            m_buttonCancel.IconMouseDown = null;
            m_buttonCancel.IconMouseOver = null;
            m_buttonCancel.Id = null;
            m_buttonCancel.IgnoreSkin = false;
            m_buttonCancel.ImageAlign = ContentAlignment.MiddleLeft;
            m_buttonCancel.Location = new Point(293, 0);
            m_buttonCancel.Name = "m_buttonCancel";
            m_buttonCancel.OneLine = false;
            m_buttonCancel.Orientation = Orientation.Horizontal;
            m_buttonCancel.ShowDialogIndicator = false;
            m_buttonCancel.ShowMenuIndicator = false;
            m_buttonCancel.ShowSettingsIndicator = false;
            m_buttonCancel.Size = new Size(72, 72);
            m_buttonCancel.Style = ButtonStyles.Default;
            m_buttonCancel.TabIndex = 6;
            m_buttonCancel.Text = "Cancel";
            m_buttonCancel.TextAlign = ContentAlignment.BottomCenter;
            m_buttonCancel.TextAntiAlias = false;
            m_buttonCancel.TextOffset = 0;
            m_buttonCancel.UseOverline = false;
            m_buttonCancel.UseRightLine = false;
            m_buttonCancel.UseVisualStyleBackColor = false;
            // 
            // m_buttonOk
            // 
            m_buttonOk.ActiveTextColor = false;
            m_buttonOk.AdvancedMode = false;
            m_buttonOk.AutoCheck = false;
            m_buttonOk.AutoScaleIcon = false;
            m_buttonOk.BackColor = Color.Transparent;
            m_buttonOk.BackColorGradient = Color.White;
            m_buttonOk.BackgroundImageLayout = ImageLayout.Stretch;
            m_buttonOk.BorderStyleLeft = BorderStyles.None;
            m_buttonOk.BorderStyleRight = BorderStyles.None;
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
            m_buttonOk.Location = new Point(365, 0);
            m_buttonOk.Name = "m_buttonOk";
            m_buttonOk.OneLine = false;
            m_buttonOk.Orientation = Orientation.Horizontal;
            m_buttonOk.ShowDialogIndicator = false;
            m_buttonOk.ShowMenuIndicator = false;
            m_buttonOk.ShowSettingsIndicator = false;
            m_buttonOk.Size = new Size(72, 72);
            m_buttonOk.Style = ButtonStyles.Default;
            m_buttonOk.TabIndex = 5;
            m_buttonOk.Text = "OK";
            m_buttonOk.TextAlign = ContentAlignment.BottomCenter;
            m_buttonOk.TextAntiAlias = false;
            m_buttonOk.TextOffset = 0;
            m_buttonOk.UseOverline = false;
            m_buttonOk.UseRightLine = false;
            m_buttonOk.UseVisualStyleBackColor = false;
            // 
            // m_drametroGeometryModifierControl
            // 
            m_drametroGeometryModifierControl.Dock = DockStyle.Fill;
            m_drametroGeometryModifierControl.Location = new Point(0, 0);
            m_drametroGeometryModifierControl.Name = "m_drametroGeometryModifierControl";
            m_drametroGeometryModifierControl.Size = new Size(437, 728);
            m_drametroGeometryModifierControl.TabIndex = 10;
            // 
            // GeometryModifierForm
            // 
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(437, 800);
            Controls.Add(m_drametroGeometryModifierControl);
            Controls.Add(m_panelBottom);
            Margin = new Padding(2);
            Name = "DrametroGeometryModifierForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Geometry Modifier";
            m_panelBottom.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
