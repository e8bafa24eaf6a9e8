/*
 * Builds the style-selection dialog, where a list control fills the form above a bottom panel
 * holding OK and Cancel buttons. Each button carries a DialogResult, so clicking it closes a modal
 * dialog with that result, and Escape maps to Cancel through CancelButton.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using static Priteza.Framework.Get;
using Priteza.ElneNo;

namespace SanitaryBrowser
{
    /// <summary>
    /// Form<see cref="Form"/> for visualizing and modifying the <see cref="IDMStyle"/>s.
    /// </summary>
    public partial class IdmSelectionStylesForm : System.Windows.Forms.Form
    {
        //-------------------------------------------------------------------
        #region FIELDS

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Docked to the bottom, with Cancel placed left of OK at its right edge.
        /// </summary>
        private System.Windows.Forms.Panel m_panelBottom;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonOk;
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonCancel;
        /// <summary>
        /// Fills the remaining area and holds the style list that GetSelectedStyle reads.
        /// </summary>
        private IdmStylesListControl m_idmStylesListControl;

        #endregion
        // END FIELDS
        //-------------------------------------------------------------------
        #region METHODS

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if ( disposing )
            {
                // InitializeComponent never assigns components, so here it stays null and this
                // check skips it.
                if ( components != null )
                {
                    components.Dispose();
                }
            }

            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_panelBottom = new System.Windows.Forms.Panel();
            this.m_buttonCancel = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonOk = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_idmStylesListControl = new IdmStylesListControl();
            this.m_panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelBottom
            //
            this.m_panelBottom.Controls.Add(this.m_buttonCancel);
            this.m_panelBottom.Controls.Add(this.m_buttonOk);
            this.m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_panelBottom.Location = new System.Drawing.Point(0, 480);
            this.m_panelBottom.Name = "m_panelBottom";
            this.m_panelBottom.Size = new System.Drawing.Size(949, 72);
            this.m_panelBottom.TabIndex = 4;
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
            this.m_buttonCancel.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonCancel.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonCancel.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonCancel.Checked = false;
            this.m_buttonCancel.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonCancel.Description = "";
            this.m_buttonCancel.DialogResult = DialogResult.Cancel;
            this.m_buttonCancel.DisabledIcon = null;
            this.m_buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonCancel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonCancel.Icon = null;
            this.m_buttonCancel.IconMouseDown = null;
            this.m_buttonCancel.IconMouseOver = null;
            this.m_buttonCancel.Id = null;
            this.m_buttonCancel.IgnoreSkin = false;
            this.m_buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonCancel.Location = new System.Drawing.Point(805, 0);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.OneLine = false;
            this.m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCancel.ShowDialogIndicator = false;
            this.m_buttonCancel.ShowMenuIndicator = false;
            this.m_buttonCancel.ShowSettingsIndicator = false;
            this.m_buttonCancel.Size = new System.Drawing.Size(72, 72);
            this.m_buttonCancel.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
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
            this.m_buttonOk.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonOk.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonOk.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonOk.Checked = false;
            this.m_buttonOk.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonOk.Description = "";
            this.m_buttonOk.DialogResult = DialogResult.OK;
            this.m_buttonOk.DisabledIcon = null;
            this.m_buttonOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonOk.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonOk.Icon = null;
            this.m_buttonOk.IconMouseDown = null;
            this.m_buttonOk.IconMouseOver = null;
            this.m_buttonOk.Id = null;
            this.m_buttonOk.IgnoreSkin = false;
            this.m_buttonOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonOk.Location = new System.Drawing.Point(877, 0);
            this.m_buttonOk.Name = "m_buttonOk";
            this.m_buttonOk.OneLine = false;
            this.m_buttonOk.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonOk.ShowDialogIndicator = false;
            this.m_buttonOk.ShowMenuIndicator = false;
            this.m_buttonOk.ShowSettingsIndicator = false;
            this.m_buttonOk.Size = new System.Drawing.Size(72, 72);
            this.m_buttonOk.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
            this.m_buttonOk.TabIndex = 5;
            this.m_buttonOk.Text = "OK";
            this.m_buttonOk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonOk.TextAntiAlias = false;
            this.m_buttonOk.TextOffset = 0;
            this.m_buttonOk.UseOverline = false;
            this.m_buttonOk.UseRightLine = false;
            this.m_buttonOk.UseVisualStyleBackColor = false;
            // 
            // m_idmStylesListControl
            // 
            this.m_idmStylesListControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_idmStylesListControl.Location = new System.Drawing.Point(0, 0);
            this.m_idmStylesListControl.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.m_idmStylesListControl.Name = "m_idmStylesListControl";
            this.m_idmStylesListControl.Size = new System.Drawing.Size(949, 480);
            this.m_idmStylesListControl.TabIndex = 5;
            // 
            // IDMSelectionStylesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_buttonCancel;
            this.ClientSize = new System.Drawing.Size(949, 552);
            this.Controls.Add(this.m_idmStylesListControl);
            this.Controls.Add(this.m_panelBottom);
            this.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.Name = "IDMSelectionStylesForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Selection Styles";
            this.m_panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #endregion
        // END METHODS
        //-------------------------------------------------------------------
    }
}
