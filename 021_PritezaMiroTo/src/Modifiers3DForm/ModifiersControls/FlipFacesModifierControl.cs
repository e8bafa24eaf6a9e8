/*
 * Wraps a single Apply button whose clicks are re-raised as ApplyButtonClicked, with this control
 * as sender and empty args. The button's icon comes from the current skin and is reloaded on each
 * theme change until the control is disposed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework.Diagnostics;
using static Priteza.Framework.Get;
using Priteza.Framework.Skin.Controls;

namespace Priteza.MiroTo.Modifiers3DForm.ModifiersControls
{
    public class FlipFacesModifierControl : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private AdvancedButton m_buttonApply;

        public FlipFacesModifierControl()
        {
            InitializeComponent();
            Initialize();
        }


        public event EventHandler ApplyButtonClicked;

        private void OnApplyButtonClicked(EventArgs args)
        {
            // Copying the delegate before the null check keeps it from becoming null between the
            // check and the call if the last handler unsubscribes.
            EventHandler handler = ApplyButtonClicked;
            if (handler != null)
                handler(this, args);
        }

        private void Initialize()
        {
            OnSkinThemeChanged();
            
            // Static subscription, so the SkinManager refreshes the icon on every theme change;
            // Dispose removes it.
            SkinManager.SkinThemeChanged += OnSkinThemeChanged;
        }

        private void OnSkinThemeChanged(object sender, EventArgs e)
        {
            OnSkinThemeChanged();
        }

        private void OnSkinThemeChanged()
        {
            SetButtonIcons();
        }

        private void SetButtonIcons()
        {
            try
            {
                // Loaded at size 24; a failed lookup is reported rather than thrown, leaving the
                // button without an icon.
                m_buttonApply.Icon = SkinManager.GetIconById("Main\\apply_32_b.ico", 24);
            }
            catch (Exception ex)
            {
                ErrorManager.Report("TextureBoxMappingDialog::Constructor", "", ex, "", true);
            }
        }

        private void ButtonApplyClicked(object sender, EventArgs e)
        {
            OnApplyButtonClicked(EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Removing the static handler stops the SkinManager from referencing this control
                // after it is disposed.
                SkinManager.SkinThemeChanged -= OnSkinThemeChanged;
            }
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_buttonApply = new AdvancedButton();
            this.SuspendLayout();
            // 
            // m_buttonApply
            // 
            this.m_buttonApply.AdvancedMode = false;
            this.m_buttonApply.AutoCheck = false;
            this.m_buttonApply.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonApply.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonApply.BorderStyleLeft = BorderStyles.Normal;
            this.m_buttonApply.BorderStyleRight = BorderStyles.Normal;
            this.m_buttonApply.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonApply.Checked = false;
            this.m_buttonApply.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonApply.Description = "";
            this.m_buttonApply.DisabledIcon = null;
            this.m_buttonApply.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonApply.Icon = null;
            this.m_buttonApply.IconMouseDown = null;
            this.m_buttonApply.IconMouseOver = null;
            this.m_buttonApply.Location = new System.Drawing.Point(74, 5);
            this.m_buttonApply.Name = "m_buttonApply";
            this.m_buttonApply.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonApply.ShowDialogIndicator = false;
            this.m_buttonApply.ShowSettingsIndicator = false;
            this.m_buttonApply.Size = new System.Drawing.Size(133, 88);
            this.m_buttonApply.Style = ButtonStyles.Normal;
            this.m_buttonApply.TabIndex = 0;
            this.m_buttonApply.Text = "Apply";
            this.m_buttonApply.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonApply.TextOffset = 0;
            this.m_buttonApply.UseVisualStyleBackColor = false;
            this.m_buttonApply.Click += new System.EventHandler(this.ButtonApplyClicked);
            // 
            // FlipFacesModifierControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6.3F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_buttonApply);
            this.Name = "FlipFacesModifierControl";
            this.Size = new System.Drawing.Size(289, 100);
            this.ResumeLayout(false);
        }
    }
}
