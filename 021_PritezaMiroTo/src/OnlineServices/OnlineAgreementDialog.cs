/*
 * A resizable WinForms dialog that shows the terms of service in an embedded browser above a
 * bottom panel holding Agree and Cancel buttons. On load it sets skin icons, shows a loading
 * placeholder, then points the browser at the publishing host's terms page for the current user's
 * language. Agree returns OK through its DialogResult and is the Enter button, while Cancel closes
 * the form and answers Escape.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework;
using static Priteza.Framework.Get;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;

namespace Priteza.MiroTo.OnlineServices
{
	/// <summary>
	/// Summary description for OnlineAgreementDialog.
	/// </summary>
	public class OnlineAgreementDialog : PritezaDialog
	{
		#region Constructor

		#region IContainer

		private System.ComponentModel.IContainer components;

		#endregion

		public OnlineAgreementDialog()
		{
			InitializeComponent();
		}

		#endregion

		#region OnVisibleChanged

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);

			// Only acts when the dialog becomes visible, so hiding it does not raise it.
			if (Visible)
			{
				BringToFront();
			}
		}
		#endregion

		// Gets publishing host
		private string PublishingHost
		{
			get { return PritezaSettings.PritezaPublishingHost; }
		}

		#region OnlineAgreementDialog_Load

		private void OnlineAgreementDialog_Load(object sender, System.EventArgs e)
		{
			m_buttonAgree.Icon = Get.SkinManager.GetOkIcon();
			m_buttonCancel.Icon = Get.SkinManager.GetCancelIcon();

			// The placeholder shows first; the Url set below replaces it once the page arrives.
			StartWaiting();

			string url = "http://" + PublishingHost + "/Account/GetTermsOfService?language=" + PritezaSettings.CurrentUserSettings.CurrentLanguage;
			m_webBrowser.Url = new Uri(url);

			#region Set Dialog Icon

			Icon = Get.SkinManager.GetIconById("Menu\\PriteZa360.ico", 32);

			#endregion
		}

		#endregion

		#region StartWaiting

		private void StartWaiting()
		{
			// Once the browser has a document, the markup is written into it. Before that, the
			// plain loading string is set through DocumentText.
			if (m_webBrowser.Document != null)
			{
				string re_loading_html = "<html>" +
				                         " <body>" +
				                         " <h3>" + FrameworkStrings.LOADING_STRING + "</h3>" +
				                         " <body>" +
				                         " </html>";

				m_webBrowser.Document.Write(re_loading_html);
				return;
			}

			m_webBrowser.DocumentText = FrameworkStrings.LOADING_STRING;
		}
		#endregion

		#region buttonCancel_Click

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			// The form is closed here, and the button's Cancel DialogResult supplies the result.
			Close();
		}

		#endregion

		#region Dispose

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.m_buttonAgree = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_buttonCancel = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this.m_panelBottom = new Priteza.Framework.Skin.Controls.AdvancedPanel();
			this.m_webBrowser = new System.Windows.Forms.WebBrowser();
			((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).BeginInit();
			this.m_panelBottom.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_buttonAgree
			// 
			this.m_buttonAgree.AdvancedMode = false;
			this.m_buttonAgree.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_buttonAgree.AutoCheck = false;
			this.m_buttonAgree.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonAgree.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonAgree.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_buttonAgree.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_buttonAgree.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonAgree.Checked = false;
			this.m_buttonAgree.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonAgree.Description = "";
			this.m_buttonAgree.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_buttonAgree.DisabledIcon = null;
			this.m_buttonAgree.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_buttonAgree.Icon = null;
			this.m_buttonAgree.IconMouseDown = null;
			this.m_buttonAgree.IconMouseOver = null;
			this.m_buttonAgree.Location = new System.Drawing.Point(564, 4);
			this.m_buttonAgree.Name = "m_buttonAgree";
			this.m_buttonAgree.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonAgree.ShowDialogIndicator = false;
			this.m_buttonAgree.ShowSettingsIndicator = false;
			this.m_buttonAgree.Size = new System.Drawing.Size(77, 68);
			this.m_buttonAgree.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
			this.m_buttonAgree.TabIndex = 0;
			this.m_buttonAgree.Text = "Agree";
			this.m_buttonAgree.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.m_buttonAgree.TextOffset = 0;
			this.m_buttonAgree.UseVisualStyleBackColor = false;
			// 
			// m_buttonCancel
			// 
			this.m_buttonCancel.AdvancedMode = false;
			this.m_buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_buttonCancel.AutoCheck = false;
			this.m_buttonCancel.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonCancel.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonCancel.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_buttonCancel.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_buttonCancel.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonCancel.Checked = false;
			this.m_buttonCancel.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonCancel.Description = "";
			this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_buttonCancel.DisabledIcon = null;
			this.m_buttonCancel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_buttonCancel.Icon = null;
			this.m_buttonCancel.IconMouseDown = null;
			this.m_buttonCancel.IconMouseOver = null;
			this.m_buttonCancel.Location = new System.Drawing.Point(484, 4);
			this.m_buttonCancel.Name = "m_buttonCancel";
			this.m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonCancel.ShowDialogIndicator = false;
			this.m_buttonCancel.ShowSettingsIndicator = false;
			this.m_buttonCancel.Size = new System.Drawing.Size(77, 68);
			this.m_buttonCancel.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
			this.m_buttonCancel.TabIndex = 1;
			this.m_buttonCancel.Text = "Cancel";
			this.m_buttonCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.m_buttonCancel.TextOffset = 0;
			this.m_buttonCancel.UseVisualStyleBackColor = false;
			this.m_buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// m_errorProvider
			// 
			this.m_errorProvider.ContainerControl = this;
			// 
			// m_panelBottom
			// 
			this.m_panelBottom.Advanced3DBorder = false;
			this.m_panelBottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_panelBottom.BackColorGradient = System.Drawing.Color.White;
			this.m_panelBottom.Controls.Add(this.m_buttonAgree);
			this.m_panelBottom.Controls.Add(this.m_buttonCancel);
			this.m_panelBottom.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_panelBottom.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_panelBottom.IsCurrent = false;
			this.m_panelBottom.Location = new System.Drawing.Point(0, 672);
			this.m_panelBottom.Name = "m_panelBottom";
			this.m_panelBottom.NeedPaintDeepness = false;
			this.m_panelBottom.Size = new System.Drawing.Size(654, 84);
			this.m_panelBottom.TabIndex = 1;
			this.m_panelBottom.UseGradient = false;
			// 
			// m_webBrowser
			// 
			this.m_webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_webBrowser.Location = new System.Drawing.Point(0, 0);
			this.m_webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
			this.m_webBrowser.Name = "m_webBrowser";
			this.m_webBrowser.ScriptErrorsSuppressed = true;
			this.m_webBrowser.Size = new System.Drawing.Size(654, 672);
			this.m_webBrowser.TabIndex = 0;
			this.m_webBrowser.Url = new System.Uri("", System.UriKind.Relative);
			// 
			// OnlineAgreementDialog
			// 
			this.AcceptButton = this.m_buttonAgree;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.m_buttonCancel;
			this.ClientSize = new System.Drawing.Size(654, 756);
			this.Controls.Add(this.m_webBrowser);
			this.Controls.Add(this.m_panelBottom);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.Name = "OnlineAgreementDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = " PriteZa 360 Terms of Service";
			this.Load += new System.EventHandler(this.OnlineAgreementDialog_Load);
			((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).EndInit();
			this.m_panelBottom.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Controls

		#region Buttons

		private AdvancedButton m_buttonAgree;
		private AdvancedButton m_buttonCancel;

		#endregion

		#region Other

		private System.Windows.Forms.ErrorProvider m_errorProvider;
		private AdvancedPanel m_panelBottom;
		private System.Windows.Forms.WebBrowser m_webBrowser;

		#endregion

		#endregion
	}
}
