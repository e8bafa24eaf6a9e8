/*
 * Modal notice shown when evaluation time has expired, offering to re-activate or to exit.
 * Re-activate only closes the dialog and leaves the follow-up to the caller, while Exit either
 * ends the whole application or closes only this dialog, depending on m_mainApplication. Button
 * icons come from the skin manager in InitForm and are reapplied whenever the skin theme changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;

namespace Priteza.Framework.Forms
{
	public class TrialCodeForm : PritezaDialog
	{
		#region Private Fields

		private System.ComponentModel.IContainer components;		
		private AdvancedButton buttonReActivate;
		private AdvancedButton buttonExit;
		private AdvancedPanel m_panel;
		private Label m_labelMessage;
        private AdvancedPanel advancedPanel1;
        /// <summary>
        /// Decides what Exit does: true ends the application, false closes just this dialog.
        /// </summary>
        private bool m_mainApplication = true;

        #endregion

        public TrialCodeForm()
		{
			InitializeComponent();
		}

		#region Skin Resources and events handling
		/// <summary>
		/// Init code after initialize component
		/// </summary>
		protected override void InitForm()
		{
			base.InitForm();
			
			InitSkinResources();

			// Keeps the button icons in step with later theme changes; without this they would
			// keep the icons of the theme active when the form opened.
			Get.SkinManager.SkinThemeChanged += new EventHandler(SkinManager_SkinThemeChanged);
		}

		/// <summary>
		/// Skin theme changed event handler
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SkinManager_SkinThemeChanged(object sender, EventArgs e)
		{
			InitSkinResources();
		}

		/// <summary>
		/// Init skin recources
		/// </summary>
		protected virtual void InitSkinResources()
		{
            buttonReActivate.Icon = Get.SkinManager.GetOkIcon();
            buttonExit.Icon = Get.SkinManager.GetCancelIcon();
		}
        #endregion

        #region Events Handlers
        /// <summary>
		/// Exit button click
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonExit_Click(object sender, EventArgs e)
		{
            // Application.Exit closes all of the application's forms rather than just this one.
            if (m_mainApplication)
            {
                System.Windows.Forms.Application.Exit();
            }
            else
            {
                Close();
            }			
		}

        /// <summary>
        /// Reactivate button click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonReActivate_Click(object sender, EventArgs e)
        {
            // Only closes the form; the caller decides what re-activation means after the dialog
            // returns.
            Close();
        }
        #endregion

        #region Public Members
        public void SetMainApplicationExpiredMessage()
        {
            // Replaces the window caption with the activation string and selects the
            // application-exit behaviour for the Exit button.
            Text = FrameworkStrings.PRITEZA_ACTIVATION;
            m_mainApplication = true;
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            this.m_panel = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.m_labelMessage = new System.Windows.Forms.Label();
            this.buttonReActivate = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.buttonExit = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.advancedPanel1 = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.m_panel.SuspendLayout();
            this.advancedPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panel
            // 
            this.m_panel.Advanced3DBorder = false;
            this.m_panel.BackColorGradient = System.Drawing.Color.White;
            this.m_panel.BottomBorder = false;
            this.m_panel.Controls.Add(this.advancedPanel1);
            this.m_panel.Controls.Add(this.m_labelMessage);
            this.m_panel.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_panel.IgnoreSkin = false;
            this.m_panel.IsCurrent = false;
            this.m_panel.Location = new System.Drawing.Point(0, 0);
            this.m_panel.Name = "m_panel";
            this.m_panel.NeedPaintDeepness = false;
            this.m_panel.Size = new System.Drawing.Size(450, 160);
            this.m_panel.TabIndex = 0;
            this.m_panel.TopBorder = false;
            this.m_panel.UseGradient = false;
            // 
            // m_labelMessage
            // 
            this.m_labelMessage.BackColor = System.Drawing.Color.Transparent;
            this.m_labelMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_labelMessage.Location = new System.Drawing.Point(15, 20);
            this.m_labelMessage.Name = "m_labelMessage";
            this.m_labelMessage.Size = new System.Drawing.Size(412, 36);
            this.m_labelMessage.TabIndex = 0;
            this.m_labelMessage.Text = "Evaluation time expired, please contact PriteZa Support.";
            this.m_labelMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // buttonReActivate
            // 
            this.buttonReActivate.ActiveTextColor = false;
            this.buttonReActivate.AdvancedMode = false;
            this.buttonReActivate.AutoCheck = false;
            this.buttonReActivate.AutoScaleIcon = false;
            this.buttonReActivate.BackColor = System.Drawing.Color.Transparent;
            this.buttonReActivate.BackColorGradient = System.Drawing.Color.White;
            this.buttonReActivate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonReActivate.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.buttonReActivate.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.buttonReActivate.BottomColorGradient = System.Drawing.Color.Empty;
            this.buttonReActivate.Checked = false;
            this.buttonReActivate.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.buttonReActivate.Description = "";
            this.buttonReActivate.DisabledIcon = null;
            this.buttonReActivate.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonReActivate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonReActivate.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.buttonReActivate.Icon = null;
            this.buttonReActivate.IconMouseDown = null;
            this.buttonReActivate.IconMouseOver = null;
            this.buttonReActivate.Id = null;
            this.buttonReActivate.IgnoreSkin = false;
            this.buttonReActivate.Location = new System.Drawing.Point(302, 0);
            this.buttonReActivate.Name = "m_buttonReActivate";
            this.buttonReActivate.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.buttonReActivate.ShowDialogIndicator = false;
            this.buttonReActivate.ShowSettingsIndicator = false;
            this.buttonReActivate.Size = new System.Drawing.Size(74, 84);
            this.buttonReActivate.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.buttonReActivate.TabIndex = 1;
            this.buttonReActivate.Text = "Re-activate";
            this.buttonReActivate.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.buttonReActivate.TextAntiAlias = false;
            this.buttonReActivate.TextOffset = 0;
            this.buttonReActivate.UseOverline = false;
            this.buttonReActivate.UseRightLine = false;
            this.buttonReActivate.UseVisualStyleBackColor = false;
            this.buttonReActivate.Click += new System.EventHandler(this.buttonReActivate_Click);
            // 
            // buttonExit
            // 
            this.buttonExit.ActiveTextColor = false;
            this.buttonExit.AdvancedMode = false;
            this.buttonExit.AutoCheck = false;
            this.buttonExit.AutoScaleIcon = false;
            this.buttonExit.BackColor = System.Drawing.Color.Transparent;
            this.buttonExit.BackColorGradient = System.Drawing.Color.White;
            this.buttonExit.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonExit.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.buttonExit.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.buttonExit.BottomColorGradient = System.Drawing.Color.Empty;
            this.buttonExit.Checked = false;
            this.buttonExit.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.buttonExit.Description = "";
            this.buttonExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonExit.DisabledIcon = null;
            this.buttonExit.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonExit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonExit.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.buttonExit.Icon = null;
            this.buttonExit.IconMouseDown = null;
            this.buttonExit.IconMouseOver = null;
            this.buttonExit.Id = null;
            this.buttonExit.IgnoreSkin = false;
            this.buttonExit.Location = new System.Drawing.Point(376, 0);
            this.buttonExit.Name = "m_buttonExit";
            this.buttonExit.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.buttonExit.ShowDialogIndicator = false;
            this.buttonExit.ShowSettingsIndicator = false;
            this.buttonExit.Size = new System.Drawing.Size(74, 84);
            this.buttonExit.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
            this.buttonExit.TabIndex = 2;
            this.buttonExit.Text = "Exit";
            this.buttonExit.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.buttonExit.TextAntiAlias = false;
            this.buttonExit.TextOffset = 0;
            this.buttonExit.UseOverline = false;
            this.buttonExit.UseRightLine = false;
            this.buttonExit.UseVisualStyleBackColor = false;
            this.buttonExit.Click += new System.EventHandler(this.buttonExit_Click);
            // 
            // advancedPanel1
            // 
            this.advancedPanel1.Advanced3DBorder = false;
            this.advancedPanel1.BackColorGradient = System.Drawing.Color.White;
            this.advancedPanel1.BottomBorder = false;
            this.advancedPanel1.Controls.Add(this.buttonReActivate);
            this.advancedPanel1.Controls.Add(this.buttonExit);
            this.advancedPanel1.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.advancedPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.advancedPanel1.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.advancedPanel1.IgnoreSkin = false;
            this.advancedPanel1.IsCurrent = false;
            this.advancedPanel1.Location = new System.Drawing.Point(0, 76);
            this.advancedPanel1.Name = "advancedPanel1";
            this.advancedPanel1.NeedPaintDeepness = false;
            this.advancedPanel1.Size = new System.Drawing.Size(450, 84);
            this.advancedPanel1.TabIndex = 3;
            this.advancedPanel1.TopBorder = false;
            this.advancedPanel1.UseGradient = false;
            // 
            // TrialCodeForm
            // 
            this.AcceptButton = this.buttonReActivate;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonExit;
            this.ClientSize = new System.Drawing.Size(450, 160);
            this.Controls.Add(this.m_panel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TrialCodeForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PriteZa Activation";
            this.TopMost = true;
            this.m_panel.ResumeLayout(false);
            this.advancedPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
	}
}
