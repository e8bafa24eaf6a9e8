/*
 * A modal dialog for renaming a material layer. It shows an old-name box, which the caller can
 * prefill with SetOldLayerName before showing the form, plus a new-name box and an
 * apply-to-children check box. The caller shows it, checks the DialogResult set by the OK or
 * Cancel button, then reads GetOldLayerName, GetNewLayerName and IsApplyToChildrenChecked.
 * InitializeComponent builds the controls in the constructor, OnLoad assigns the skin icons once
 * per instance, and OnShown focuses the old-name box. Both names come back exactly as the boxes
 * hold them; the two are never compared or validated against each other.
 */
using System.Windows.Forms;
using System.Drawing;
using System;
using System.ComponentModel;
using static Priteza.Framework.Get;
using Priteza.Framework.Skin.Controls;

namespace SanitaryBrowser
{
    public class MaterialLayerRenameDialog : Form
    {
        /// <summary>
        /// Set after the first ApplySkin call, so a repeated Load event on this instance does not
        /// assign the icons again.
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
        /// <summary>
        /// Starts unchecked, because InitializeComponent never sets Checked. Its state is read back
        /// through IsApplyToChildrenChecked.
        /// </summary>
        private CheckBox checkBoxApplyToChildren;
        /// <summary>
        /// Starts empty and is filled only by the user. GetNewLayerName returns its text as typed.
        /// </summary>
        private AdvancedTextBox textBoxNewLayerName;
        private AdvancedLabel labelNewLayerName;
        /// <summary>
        /// Prefilled by SetOldLayerName. GetOldLayerName reads this box at call time rather than a
        /// stored copy, so it returns the prefilled value unless the box was edited.
        /// </summary>
        private AdvancedTextBox textBoxOldLayerName;
        private AdvancedLabel labelOldLayerName;

        /// <summary>
        /// All controls exist when this returns, which is what allows SetOldLayerName to be called
        /// before the dialog is shown.
        /// </summary>
        public MaterialLayerRenameDialog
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
        /// then limits ApplySkin to one run per instance.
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
        /// Focus goes to the old-name box, the topmost field, once the form is visible. Doing this
        /// in OnLoad would have no effect, because a control that is not yet visible cannot take
        /// focus.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            textBoxOldLayerName.Focus();
        }

        /// <summary>
        /// Returns the new-name text untrimmed. It is empty if nothing was typed and may equal the
        /// old name; neither case is rejected here, so the caller must check for both.
        /// </summary>
        public string GetNewLayerName
            ()
        {
            return this.textBoxNewLayerName.Text;
        }
        /// <summary>
        /// Reflects any edit the user made after SetOldLayerName, because the value is read from
        /// the box only when this is called.
        /// </summary>
        public string GetOldLayerName
            ()
        {
            return this.textBoxOldLayerName.Text;
        }
        /// <summary>
        /// Writes straight into the text box. Call it after construction and before ShowDialog, so
        /// the name is already there when the form opens and OnShown focuses this box.
        /// </summary>
        public void SetOldLayerName
            (string name)
        {
            textBoxOldLayerName.Text = name;
        }

        /// <summary>
        /// Returns true only if the user ticked the box. What applying to children means is left to
        /// the caller.
        /// </summary>
        public bool IsApplyToChildrenChecked
            ()
        {
            return this.checkBoxApplyToChildren.Checked;
        }

        /// <summary>
        /// Standard dispose pattern: components is released only on an explicit Dispose (disposing
        /// true). The base Form then frees the window and its child controls.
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
        /// Builds the controls and puts only the two buttons in a panel. The labels, text boxes and
        /// check box sit directly on the form at fixed positions, so resizing the form only widens
        /// the anchored text boxes and moves nothing else.
        /// </summary>
        private void InitializeComponent
                    ()
        {
            this.panelBottom = new System.Windows.Forms.Panel();
            this.buttonCancel = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.buttonOk = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.checkBoxApplyToChildren = new System.Windows.Forms.CheckBox();
            this.textBoxNewLayerName = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.labelNewLayerName = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.textBoxOldLayerName = new Priteza.Framework.Skin.Controls.AdvancedTextBox();
            this.labelOldLayerName = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            // Layout is suspended only on panelBottom and the form, as they are the only
            // containers created here.
            this.panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelBottom
            // 
            this.panelBottom.Controls.Add(this.buttonCancel);
            this.panelBottom.Controls.Add(this.buttonOk);
            // The only docked child of the form, so it takes a 138 pixel strip at the bottom: 433
            // - 138 = 295, which is the y position recorded here.
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 295);
            this.panelBottom.Margin = new System.Windows.Forms.Padding(6);
            // These Name strings differ from the field names, so a lookup by control name, such as
            // Controls.Find, has to use the strings rather than the fields.
            this.panelBottom.Name = "m_panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(963, 138);
            this.panelBottom.TabIndex = 135;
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
            // Clicking this closes the modal form, and ShowDialog returns DialogResult.Cancel; no
            // click handler is needed.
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
            // Right docking starts from the back of the z-order, which puts OK, added after
            // Cancel, against the edge: 963 - 144 = 819 for OK, then 819 - 144 = 675 for Cancel.
            this.buttonCancel.Location = new System.Drawing.Point(675, 0);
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
            // ShowDialog returns DialogResult.OK when this is clicked, which is the caller's cue
            // to read both names and the check box.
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
            this.buttonOk.Location = new System.Drawing.Point(819, 0);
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
            // m_checkBoxApplyToChilderenNodes
            // 
            this.checkBoxApplyToChildren.AutoSize = true;
            // Sits below both text boxes at the same left edge, x = 319, so the three inputs line
            // up in one column.
            this.checkBoxApplyToChildren.Location = new System.Drawing.Point(319, 219);
            this.checkBoxApplyToChildren.Name = "m_checkBoxApplyToChilderenNodes";
            this.checkBoxApplyToChildren.Size = new System.Drawing.Size(269, 29);
            this.checkBoxApplyToChildren.TabIndex = 138;
            this.checkBoxApplyToChildren.Text = "Apply to children nodes";
            this.checkBoxApplyToChildren.UseVisualStyleBackColor = true;
            // 
            // m_TextBox_Material_Layer_New
            // 
            this.textBoxNewLayerName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // The Top, Left and Right anchor set just above widens this box along with the form
            // from its 445 pixel start. MinimumSize keeps it from shrinking below 200 by 20.
            this.textBoxNewLayerName.DrawHover = true;
            this.textBoxNewLayerName.Location = new System.Drawing.Point(319, 154);
            this.textBoxNewLayerName.MinimumSize = new System.Drawing.Size(200, 20);
            this.textBoxNewLayerName.Name = "m_TextBox_Material_Layer_New";
            this.textBoxNewLayerName.Size = new System.Drawing.Size(445, 31);
            this.textBoxNewLayerName.TabIndex = 136;
            // 
            // m_LabelMaterial_Layer
            // 
            this.labelNewLayerName.BackColor = System.Drawing.Color.Transparent;
            this.labelNewLayerName.Location = new System.Drawing.Point(15, 151);
            this.labelNewLayerName.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelNewLayerName.Name = "m_LabelMaterial_Layer";
            this.labelNewLayerName.Size = new System.Drawing.Size(280, 37);
            this.labelNewLayerName.TabIndex = 137;
            this.labelNewLayerName.Text = "New Material Layer Name";
            this.labelNewLayerName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_TextBox_Material_Layer_Old
            // 
            this.textBoxOldLayerName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxOldLayerName.DrawHover = true;
            this.textBoxOldLayerName.Location = new System.Drawing.Point(319, 81);
            this.textBoxOldLayerName.MinimumSize = new System.Drawing.Size(200, 20);
            this.textBoxOldLayerName.Name = "m_TextBox_Material_Layer_Old";
            this.textBoxOldLayerName.Size = new System.Drawing.Size(445, 31);
            // Tab order on the form follows TabIndex, so Tab visits panelBottom (135), the
            // new-name box (136), the check box (138) and then this box (139). Initial focus comes
            // from OnShown, not from this ordering.
            this.textBoxOldLayerName.TabIndex = 139;
            // 
            // advancedLabel1
            // 
            this.labelOldLayerName.BackColor = System.Drawing.Color.Transparent;
            this.labelOldLayerName.Location = new System.Drawing.Point(31, 78);
            this.labelOldLayerName.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelOldLayerName.Name = "advancedLabel1";
            this.labelOldLayerName.Size = new System.Drawing.Size(264, 37);
            this.labelOldLayerName.TabIndex = 140;
            this.labelOldLayerName.Text = "Old Material Layer Name";
            this.labelOldLayerName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // DrametroMaterialLayerReplaceNameForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(963, 433);
            // Only panelBottom is docked, so the order of these Add calls affects only z-order
            // overlap, not where the other controls end up.
            this.Controls.Add(this.textBoxOldLayerName);
            this.Controls.Add(this.labelOldLayerName);
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.checkBoxApplyToChildren);
            this.Controls.Add(this.textBoxNewLayerName);
            this.Controls.Add(this.labelNewLayerName);
            this.Name = "DrametroMaterialLayerReplaceNameForm";
            // CenterParent centres the dialog over its owner when it is shown with
            // ShowDialog(owner).
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Rename Material Names";
            // The panel resumes without an immediate layout pass; PerformLayout then lays out the
            // form once all of its children are in place.
            this.panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
