/*
 * Presents three axis choices and an Apply button, and exposes which axis is selected. The host
 * reads the MirrorAlongX, MirrorAlongY and MirrorAlongZ properties after the ButtonApplyClicked
 * event fires. The constructor builds the child controls, loads the Apply icon and subscribes to
 * skin theme changes so the icon reloads with each new theme. Dispose removes that subscription.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework.Skin.Controls;

namespace Priteza.MiroTo.Modifiers3DForm.ModifiersControls
{
    public class MirrorModifierControl : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private AdvancedRadioButton m_radioButtonMirrorAlongZ;
        private AdvancedRadioButton m_radioButtonMirrorAlongY;
        private AdvancedRadioButton m_radioButtonMirrorAlongX;
        private AdvancedButton m_buttonApply;

        /// <summary>
        /// Reads the radio button's checked state each time it is called. InitializeComponent sets
        /// X checked and leaves Y and Z at their defaults.
        /// </summary>
        public bool MirrorAlongX
        {
            get { return this.m_radioButtonMirrorAlongX.Checked; }
        }

        public bool MirrorAlongY
        {
            get { return this.m_radioButtonMirrorAlongY.Checked; }
        }

        public bool MirrorAlongZ
        {
            get { return this.m_radioButtonMirrorAlongZ.Checked; }
        }

        public event EventHandler ButtonApplyClicked;

        private void txtPlaneMirrorAppluButton_Click(EventArgs e)
        {
            // Copying the event to a local means a subscriber removed between the null check and
            // the call cannot cause a null invocation.
            EventHandler eventHandler = ButtonApplyClicked;
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
        }

        public MirrorModifierControl()
        {
            InitializeComponent();
            ChangeIcon();
            // The skin manager holds this handler until Dispose removes it.
            Priteza.Framework.Get.SkinManager.SkinThemeChanged += new System.EventHandler(this.OnSkinChanged);
        }

        private void OnSkinChanged(object sender, System.EventArgs e)
        {
            ChangeIcon();
        }

        private void ChangeIcon()
        {
            FixDimension();
        }

        private void FixDimension()
        {
            try
            {
                // The exception is reported rather than thrown, so neither the constructor nor a
                // theme change fails when the icon lookup throws.
                m_buttonApply.Icon = Priteza.Framework.Get.SkinManager.GetIconById("Main\\apply_32_b.ico", 24);
            }
            catch (System.Exception ex)
            {
                Priteza.Framework.Diagnostics.ErrorManager.Report("TextureBoxMappingDialog::Constructor", "", ex, "", true);
            }
        }

        private void m_buttonApply_Click(object sender, System.EventArgs e)
        {
            txtPlaneMirrorAppluButton_Click(System.EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // A new delegate over the same instance and method compares equal, so this removes
                // the handler added in the constructor.
                Priteza.Framework.Get.SkinManager.SkinThemeChanged -= new System.EventHandler(this.OnSkinChanged);
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_radioButtonMirrorAlongZ = new Priteza.Framework.Skin.Controls.AdvancedRadioButton();
            this.m_radioButtonMirrorAlongY = new Priteza.Framework.Skin.Controls.AdvancedRadioButton();
            this.m_radioButtonMirrorAlongX = new Priteza.Framework.Skin.Controls.AdvancedRadioButton();
            this.m_buttonApply = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.SuspendLayout();
            // 
            // m_radioButtonMirrorAlongZ
            // 
            this.m_radioButtonMirrorAlongZ.BackColor = System.Drawing.Color.Transparent;
            this.m_radioButtonMirrorAlongZ.Location = new System.Drawing.Point(191, 3);
            this.m_radioButtonMirrorAlongZ.Name = "m_radioButtonMirrorAlongZ";
            this.m_radioButtonMirrorAlongZ.Size = new System.Drawing.Size(50, 22);
            this.m_radioButtonMirrorAlongZ.TabIndex = 2;
            this.m_radioButtonMirrorAlongZ.Text = "Z";
            this.m_radioButtonMirrorAlongZ.UseVisualStyleBackColor = false;
            // 
            // m_radioButtonMirrorAlongY
            // 
            this.m_radioButtonMirrorAlongY.BackColor = System.Drawing.Color.Transparent;
            this.m_radioButtonMirrorAlongY.Location = new System.Drawing.Point(135, 3);
            this.m_radioButtonMirrorAlongY.Name = "m_radioButtonMirrorAlongY";
            this.m_radioButtonMirrorAlongY.Size = new System.Drawing.Size(50, 22);
            this.m_radioButtonMirrorAlongY.TabIndex = 1;
            this.m_radioButtonMirrorAlongY.Text = " Y";
            this.m_radioButtonMirrorAlongY.UseVisualStyleBackColor = false;
            // 
            // m_radioButtonMirrorAlongX
            // 
            this.m_radioButtonMirrorAlongX.BackColor = System.Drawing.Color.Transparent;
            this.m_radioButtonMirrorAlongX.Checked = true;
            this.m_radioButtonMirrorAlongX.Location = new System.Drawing.Point(79, 3);
            this.m_radioButtonMirrorAlongX.Name = "m_radioButtonMirrorAlongX";
            this.m_radioButtonMirrorAlongX.Size = new System.Drawing.Size(50, 22);
            this.m_radioButtonMirrorAlongX.TabIndex = 0;
            this.m_radioButtonMirrorAlongX.TabStop = true;
            this.m_radioButtonMirrorAlongX.Text = "X";
            this.m_radioButtonMirrorAlongX.UseVisualStyleBackColor = false;
            // 
            // m_buttonApply
            // 
            this.m_buttonApply.AdvancedMode = false;
            this.m_buttonApply.AutoCheck = false;
            this.m_buttonApply.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonApply.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonApply.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonApply.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonApply.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonApply.Checked = false;
            this.m_buttonApply.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonApply.Description = "";
            this.m_buttonApply.DisabledIcon = null;
            this.m_buttonApply.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonApply.Icon = null;
            this.m_buttonApply.IconMouseDown = null;
            this.m_buttonApply.IconMouseOver = null;
            this.m_buttonApply.IgnoreSkin = false;
            this.m_buttonApply.Location = new System.Drawing.Point(79, 31);
            this.m_buttonApply.Name = "m_buttonApply";
            this.m_buttonApply.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonApply.ShowDialogIndicator = false;
            this.m_buttonApply.ShowSettingsIndicator = false;
            this.m_buttonApply.Size = new System.Drawing.Size(133, 88);
            this.m_buttonApply.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Default;
            this.m_buttonApply.TabIndex = 3;
            this.m_buttonApply.Text = "Apply";
            this.m_buttonApply.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonApply.TextAntiAlias = false;
            this.m_buttonApply.TextOffset = 0;
            this.m_buttonApply.UseVisualStyleBackColor = false;
            this.m_buttonApply.Click += new System.EventHandler(this.m_buttonApply_Click);
            // 
            // MirrorModifierControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6.3F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_buttonApply);
            this.Controls.Add(this.m_radioButtonMirrorAlongZ);
            this.Controls.Add(this.m_radioButtonMirrorAlongY);
            this.Controls.Add(this.m_radioButtonMirrorAlongX);
            this.Name = "MirrorModifierControl";
            this.Size = new System.Drawing.Size(289, 130);
            this.ResumeLayout(false);
        }
    }
}
