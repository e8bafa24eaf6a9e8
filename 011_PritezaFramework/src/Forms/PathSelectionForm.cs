/*
 * Shows a fixed dialog that asks the user to pick one of two options, each a radio button under a
 * caption label. The caller fills Label, Choise1 and Choise2, may preselect with UserChoise, then
 * shows the form and reads UserChoise after OK closes it. The OK button is the accept button and
 * carries DialogResult.OK. It is enabled only while one of the radio buttons is checked, a rule
 * CheckControls reapplies on Load and on each CheckedChanged.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using Priteza.Framework.Util;
using static Priteza.Framework.Get;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Skin;

namespace Priteza.Framework.Forms
{
	internal class PathSelectionForm : System.Windows.Forms.Form
	{
		#region Designer Code
        private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonOK;
        private Priteza.Framework.Skin.Controls.AdvancedRadioButton m_radioButton2;
        private Priteza.Framework.Skin.Controls.AdvancedRadioButton m_radioButton1;
        private System.Windows.Forms.Label m_label;
        private System.ComponentModel.Container components;

		public PathSelectionForm()
		{
            InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
            this.m_buttonOK = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_radioButton2 = new Priteza.Framework.Skin.Controls.AdvancedRadioButton();
            this.m_radioButton1 = new Priteza.Framework.Skin.Controls.AdvancedRadioButton();
            this.m_label = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_buttonOK
            // 
            this.m_buttonOK.AdvancedMode = false;
            this.m_buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonOK.AutoCheck = false;
            this.m_buttonOK.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonOK.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonOK.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonOK.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonOK.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonOK.Checked = false;
            this.m_buttonOK.DarkShadeColor = System.Drawing.Color.FromArgb(((System.Byte)(168)), ((System.Byte)(155)), ((System.Byte)(140)));
            this.m_buttonOK.Description = "";
            this.m_buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_buttonOK.DisabledIcon = null;
            this.m_buttonOK.ForeColorGradient = System.Drawing.Color.FromArgb(((System.Byte)(233)), ((System.Byte)(229)), ((System.Byte)(224)));
            this.m_buttonOK.Icon = null;
            this.m_buttonOK.IconMouseDown = null;
            this.m_buttonOK.IconMouseOver = null;
            this.m_buttonOK.Location = new System.Drawing.Point(553, 120);
            this.m_buttonOK.Name = "m_buttonOK";
            this.m_buttonOK.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonOK.ShowDialogIndicator = false;
            this.m_buttonOK.ShowSettingsIndicator = false;
            this.m_buttonOK.Size = new System.Drawing.Size(72, 72);
            this.m_buttonOK.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Advanced;
            this.m_buttonOK.TabIndex = 0;
            this.m_buttonOK.Text = "OK";
            this.m_buttonOK.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonOK.TextOffset = 0;
            this.m_buttonOK.UseVisualStyleBackColor = false;
            // 
            // m_radioButton2
            // 
            this.m_radioButton2.Location = new System.Drawing.Point(16, 80);
            this.m_radioButton2.Name = "m_radioButton2";
            this.m_radioButton2.Size = new System.Drawing.Size(600, 64);
            this.m_radioButton2.AutoSize = false;
            this.m_radioButton2.TabIndex = 8;
            this.m_radioButton2.CheckedChanged += new System.EventHandler(this.m_radioButton2_CheckedChanged);
            // 
            // m_radioButton1
            // 
            this.m_radioButton1.Checked = true;
            this.m_radioButton1.Location = new System.Drawing.Point(16, 40);
            this.m_radioButton1.Name = "m_radioButton1";
            this.m_radioButton1.Size = new System.Drawing.Size(600, 64);
            this.m_radioButton1.AutoSize = false;
            this.m_radioButton1.TabIndex = 7;
            this.m_radioButton1.TabStop = true;
            this.m_radioButton1.CheckedChanged += new System.EventHandler(this.m_radioButton1_CheckedChanged);
            // 
            // m_label
            // 
            this.m_label.Location = new System.Drawing.Point(16, 8);
            this.m_label.Name = "m_label";
            this.m_label.Size = new System.Drawing.Size(600, 32);
            this.m_label.TabIndex = 6;
            // 
            // PathSelectionForm
            // 
            this.AcceptButton = this.m_buttonOK;
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(250)), ((System.Byte)(250)), ((System.Byte)(250)));
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(626, 193);
            this.ControlBox = false;
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.m_buttonOK,
                                                                          this.m_radioButton2,
                                                                          this.m_radioButton1,
                                                                          this.m_label});
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "PathSelectionForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Path Settings";
            this.Load += new System.EventHandler(this.PathSelectionForm_Load);
            this.ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// base.OnLoad raises Load first, so CheckControls runs before the skin icon and the
        /// ColorSchema colors replace the designer's fixed background.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.Icon = Priteza.Framework.Get.SkinManager.GetIconById("MainApp.ico", Priteza.Framework.SysIcon.SmallIcon);
            this.m_buttonOK.Icon = Priteza.Framework.Get.SkinManager.GetOkIcon();

            this.BackColor = ColorSchema.PanelBackgroundColor;
            this.ForeColor = ColorSchema.FontColor;
        }
        
        private void m_radioButton1_CheckedChanged(object sender, System.EventArgs e)
        {
            CheckControls();
        }

        private void PathSelectionForm_Load(object sender, System.EventArgs e)
        {
            CheckControls();
        }

        private void m_radioButton2_CheckedChanged(object sender, System.EventArgs e)
        {
            CheckControls();
        }

        /// <summary>
        /// Keeps OK usable only when a choice exists. After UserChoise is set to a value other than
        /// 1 or 2, both buttons are cleared and this turns OK off.
        /// </summary>
        private void CheckControls()
        {
            m_buttonOK.Enabled = m_radioButton1.Checked || m_radioButton2.Checked;
        }

        public string Label
        {
            get
            {
                return m_label.Text;
            }
            set
            {
                m_label.Text = value;
            }
        }

        public string Choise1
        {
            get
            {
                return m_radioButton1.Text;
            }
            set
            {
                m_radioButton1.Text = value;
            }
        }

        public string Choise2
        {
            get
            {
                return m_radioButton2.Text;
            }
            set
            {
                m_radioButton2.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets the UserChoise. Returns -1 if no choise was taken.
        /// </summary>
        public int UserChoise
        {
            get
            {
                // Radio button 1 is tested first, so if both were somehow checked the result is 1.
                if(m_radioButton1.Checked)return 1;
                if(m_radioButton2.Checked)return 2;
                return -1;
            }
            set
            {
                // Any value other than 1 or 2, for example 0 or -1, clears both buttons, after
                // which the getter returns -1.
                switch(value)
                {
                    case 1:
                        m_radioButton1.Checked = true;
                        m_radioButton2.Checked = false;
                        break;
                    case 2:
                        m_radioButton1.Checked = false;
                        m_radioButton2.Checked = true;
                        break;
                    default:
                        m_radioButton1.Checked = false;
                        m_radioButton2.Checked = false;
                        break;
                }
            }
        }
	}
}
