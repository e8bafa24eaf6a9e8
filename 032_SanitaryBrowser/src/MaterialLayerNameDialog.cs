/*
 * A modal dialog that collects one material layer name and an apply-to-children choice. A caller
 * constructs it, shows it, checks the DialogResult set by the OK or Cancel button, and then reads
 * GetMaterialLayerName and IsApplyToChildrenChecked. InitializeComponent builds and lays out the
 * controls inside the constructor. OnLoad then assigns the skin icons once per instance, and
 * OnShown moves keyboard focus to the name box. Nothing here validates the input, so any text,
 * including an empty string, is handed back exactly as typed.
 */
using System.Windows.Forms;
using System.Drawing;
using System;
using static Priteza.Framework.Get;
using Priteza.Framework.Skin.Controls;
using System.ComponentModel;

namespace SanitaryBrowser
{
    public class MaterialLayerNameDialog : Form
    {
        /// <summary>
        /// Set after the first ApplySkin call, so a later Load event on the same instance does not
        /// fetch and assign the icons again.
        /// </summary>
        private bool skinApplied;
        /// <summary>
        /// Released in Dispose only when non-null. InitializeComponent assigns nothing to it, so
        /// the null check is what lets Dispose go straight to the base class.
        /// </summary>
        private IContainer components;
        private Panel panelBottom;
        private AdvancedButton buttonCancel;
        private AdvancedButton buttonOk;
        private Panel panelMain;
        /// <summary>
        /// Holds the text returned by GetMaterialLayerName. It receives focus in OnShown.
        /// </summary>
        private AdvancedTextBox textBoxMaterialLayer;
        private AdvancedLabel labelMaterialLayer;
        /// <summary>
        /// Starts unchecked, because InitializeComponent never sets Checked. Its state is read back
        /// through IsApplyToChildrenChecked.
        /// </summary>
        private CheckBox checkBoxApplyToChildren;

        /// <summary>
        /// Every control exists once this returns, so a caller may touch them before showing the
        /// dialog. The icons, however, are only assigned later, at Load.
        /// </summary>
        public MaterialLayerNameDialog
            ()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Replaces the null icons set in InitializeComponent with icons obtained from SkinManager:
        /// one for each button and one for the form's title bar, requested by id at size 32.
        /// </summary>
        private void ApplySkin()
        {
            buttonOk.Icon = SkinManager.GetOkIcon();
            buttonCancel.Icon = SkinManager.GetCancelIcon();
            this.Icon = SkinManager.GetIconById("MainApp.ico", 32);
        }

        /// <summary>
        /// base.OnLoad runs first, so Load handlers see the form before the icons change. The flag
        /// then limits ApplySkin to a single run per instance.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!this.skinApplied)
            {
                ApplySkin();
                this.skinApplied = true;
            }
        }

        /// <summary>
        /// Focus is set here rather than in OnLoad because a control can only take focus once it is
        /// visible, which holds by the time Shown is raised on first display.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            textBoxMaterialLayer.Focus();
        }

        /// <summary>
        /// Reads the text box at call time and returns its content untrimmed and unchecked; an
        /// untouched box yields an empty string. Cancel does not clear the box, so the caller must
        /// check for DialogResult.OK before trusting this value.
        /// </summary>
        public string GetMaterialLayerName
            ()
        {
            return this.textBoxMaterialLayer.Text;
        }

        /// <summary>
        /// Returns true only if the user ticked the box. The dialog attaches no behaviour to it, so
        /// what applying to children means is left to the caller.
        /// </summary>
        public bool IsApplyToChildrenChecked
            ()
        {
            return this.checkBoxApplyToChildren.Checked;
        }

        /// <summary>
        /// Follows the standard dispose pattern: components is released only on an explicit Dispose
        /// (disposing true), never from a finalizer. The base Form then frees the window and its
        /// child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates every control and suspends layout while their properties are set, then resumes
        /// it at the end so docking is computed in one go. The Location and Size values below are
        /// what docking yields for an 800 by 358 client area, and they are recomputed at run time.
        /// </summary>
        private void InitializeComponent
                    ()
        {
            this.panelBottom = new System.Windows.Forms.Panel();
            this.buttonCancel = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.buttonOk = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.panelMain = new System.Windows.Forms.Panel();
            this.checkBoxApplyToChildren = new System.Windows.Forms.CheckBox();
            this.textBoxMaterialLayer = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.labelMaterialLayer = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            // Layout is suspended on both panels and on the form, so the property assignments
            // below do not each trigger a separate layout pass. The matching ResumeLayout calls
            // close the method.
            this.panelBottom.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelBottom
            // 
            this.panelBottom.Controls.Add(this.buttonCancel);
            this.panelBottom.Controls.Add(this.buttonOk);
            // Docking is processed from the back of the z-order. panelBottom is added to the form
            // after panelMain, so it claims its 138 pixel strip first: 358 - 138 = 220, which is
            // both the y position here and the height left for panelMain.
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 220);
            this.panelBottom.Margin = new System.Windows.Forms.Padding(6);
            // These Name strings differ from the field names, so any lookup by control name, such
            // as Controls.Find, has to use the strings rather than the fields.
            this.panelBottom.Name = "m_panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(800, 138);
            this.panelBottom.TabIndex = 7;
            // 
            // m_buttonCancel
            // 
            this.buttonCancel.ActiveTextColor = false;
            this.buttonCancel.AdvancedMode = false;
            this.buttonCancel.AutoCheck = false;
            this.buttonCancel.AutoScaleIcon = false;
            this.buttonCancel.BackColor = System.Drawing.Color.Transparent;
            this.buttonCancel.BackColorGradient = System.Drawing.Color.White;
            this.buttonCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonCancel.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.buttonCancel.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.buttonCancel.BottomColorGradient = System.Drawing.Color.Empty;
            this.buttonCancel.Checked = false;
            this.buttonCancel.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.buttonCancel.Description = "";
            // Clicking a button that has a DialogResult closes a modal form and makes ShowDialog
            // return that value, so Cancel needs no click handler.
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.DisabledIcon = null;
            this.buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonCancel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.buttonCancel.Icon = null;
            this.buttonCancel.IconMouseDown = null;
            this.buttonCancel.IconMouseOver = null;
            this.buttonCancel.Id = null;
            this.buttonCancel.IgnoreSkin = false;
            this.buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // Both buttons dock right. OK was added to the panel after Cancel, so it is docked
            // first against the edge: 800 - 144 = 656 for OK, then 656 - 144 = 512 for Cancel.
            this.buttonCancel.Location = new System.Drawing.Point(512, 0);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(6);
            this.buttonCancel.Name = "m_buttonCancel";
            this.buttonCancel.OneLine = false;
            this.buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.buttonCancel.ShowDialogIndicator = false;
            this.buttonCancel.ShowMenuIndicator = false;
            this.buttonCancel.ShowSettingsIndicator = false;
            this.buttonCancel.Size = new System.Drawing.Size(144, 138);
            this.buttonCancel.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
            this.buttonCancel.TabIndex = 6;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.buttonCancel.TextAntiAlias = false;
            this.buttonCancel.TextOffset = 0;
            this.buttonCancel.UseOverline = false;
            this.buttonCancel.UseRightLine = false;
            this.buttonCancel.UseVisualStyleBackColor = false;
            // 
            // m_buttonOk
            // 
            this.buttonOk.ActiveTextColor = false;
            this.buttonOk.AdvancedMode = false;
            this.buttonOk.AutoCheck = false;
            this.buttonOk.AutoScaleIcon = false;
            this.buttonOk.BackColor = System.Drawing.Color.Transparent;
            this.buttonOk.BackColorGradient = System.Drawing.Color.White;
            this.buttonOk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonOk.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.buttonOk.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.buttonOk.BottomColorGradient = System.Drawing.Color.Empty;
            this.buttonOk.Checked = false;
            this.buttonOk.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.buttonOk.Description = "";
            // ShowDialog returns DialogResult.OK when this button is clicked, which is the
            // caller's signal to read the entered values.
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.DisabledIcon = null;
            this.buttonOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonOk.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.buttonOk.Icon = null;
            this.buttonOk.IconMouseDown = null;
            this.buttonOk.IconMouseOver = null;
            this.buttonOk.Id = null;
            this.buttonOk.IgnoreSkin = false;
            this.buttonOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonOk.Location = new System.Drawing.Point(656, 0);
            this.buttonOk.Margin = new System.Windows.Forms.Padding(6);
            this.buttonOk.Name = "m_buttonOk";
            this.buttonOk.OneLine = false;
            this.buttonOk.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.buttonOk.ShowDialogIndicator = false;
            this.buttonOk.ShowMenuIndicator = false;
            this.buttonOk.ShowSettingsIndicator = false;
            this.buttonOk.Size = new System.Drawing.Size(144, 138);
            this.buttonOk.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
            this.buttonOk.TabIndex = 5;
            this.buttonOk.Text = "OK";
            this.buttonOk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.buttonOk.TextAntiAlias = false;
            this.buttonOk.TextOffset = 0;
            this.buttonOk.UseOverline = false;
            this.buttonOk.UseRightLine = false;
            this.buttonOk.UseVisualStyleBackColor = false;
            // 
            // m_panelMain
            // 
            this.panelMain.Controls.Add(this.checkBoxApplyToChildren);
            this.panelMain.Controls.Add(this.textBoxMaterialLayer);
            this.panelMain.Controls.Add(this.labelMaterialLayer);
            // Fill takes whatever area the bottom-docked panel leaves, here 800 by 220.
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(0, 0);
            this.panelMain.Margin = new System.Windows.Forms.Padding(6);
            this.panelMain.Name = "m_panelMain";
            this.panelMain.Size = new System.Drawing.Size(800, 220);
            this.panelMain.TabIndex = 8;
            // 
            // m_checkBoxApplyToChilderenNodes
            // 
            this.checkBoxApplyToChildren.AutoSize = true;
            this.checkBoxApplyToChildren.Location = new System.Drawing.Point(274, 143);
            this.checkBoxApplyToChildren.Name = "m_checkBoxApplyToChilderenNodes";
            this.checkBoxApplyToChildren.Size = new System.Drawing.Size(269, 29);
            this.checkBoxApplyToChildren.TabIndex = 134;
            this.checkBoxApplyToChildren.Text = "Apply to children nodes";
            this.checkBoxApplyToChildren.UseVisualStyleBackColor = true;
            // 
            // m_TextBox_Material_Layer
            // 
            this.textBoxMaterialLayer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // The Top, Left and Right anchor set just above widens the box by as much as the form
            // widens, starting from 461 pixels. MinimumSize keeps it from shrinking below 200 by
            // 20.
            this.textBoxMaterialLayer.DrawHover = true;
            this.textBoxMaterialLayer.Location = new System.Drawing.Point(274, 78);
            this.textBoxMaterialLayer.MinimumSize = new System.Drawing.Size(200, 20);
            this.textBoxMaterialLayer.Name = "m_TextBox_Material_Layer";
            this.textBoxMaterialLayer.Size = new System.Drawing.Size(461, 31);
            this.textBoxMaterialLayer.TabIndex = 132;
            // 
            // m_LabelMaterial_Layer
            // 
            this.labelMaterialLayer.BackColor = System.Drawing.Color.Transparent;
            this.labelMaterialLayer.Location = new System.Drawing.Point(30, 72);
            this.labelMaterialLayer.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelMaterialLayer.Name = "m_LabelMaterial_Layer";
            this.labelMaterialLayer.Size = new System.Drawing.Size(220, 37);
            this.labelMaterialLayer.TabIndex = 133;
            this.labelMaterialLayer.Text = "Material Layer";
            this.labelMaterialLayer.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // DrametroMaterialLayerNameForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 358);
            // panelMain is added first so that panelBottom, added after it, sits behind it and is
            // docked before the Fill panel takes the remainder. Swapping these two calls would
            // give the Fill panel the whole client area, with the button strip overlapping its
            // bottom.
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.panelBottom);
            this.Name = "DrametroMaterialLayerNameForm";
            this.Text = "Material Laye Name";
            // ResumeLayout(false) re-enables layout without forcing an immediate pass. Only
            // panelMain is laid out explicitly here, through PerformLayout.
            this.panelBottom.ResumeLayout(false);
            this.panelMain.ResumeLayout(false);
            this.panelMain.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
