/*
 * Shows a fixed-size crash dialog with an optional read-only details box and two buttons, one that
 * calls SendReportErrors.Send and one that only closes. The caller sets ErrorDetails and Exception
 * before the form loads, because OnLoad decides from ErrorDetails whether to show the details box.
 * Every way of closing passes through OnClosing, which hands the details and exception message to
 * SystemInfo.ShowTroubleshootingPage.
 */
namespace Priteza.Framework.Forms
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using Priteza.Framework.Edition;
	using Priteza.Framework.Skin.Controls;
	using Priteza.Framework.UI;
	using Priteza.Framework.Util;
	using Priteza.Framework.Util.SendMail;
	/// <summary>
	/// Summary description for SendReportErrorsForm.
	/// </summary>
	public class SendReportErrorsForm : PritezaDialog
	{
		#region Constructor and destructor
		private AdvancedPanel m_panel;
		private Panel m_panelIcon;
		private Label m_label;
		private AdvancedButton m_buttonSendErrorReport;
		private AdvancedButton m_buttonDontSend;
		private Label m_labelMessage2;
		private AdvancedTextBox m_textBoxDetails;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public SendReportErrorsForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_buttonSendErrorReport = new AdvancedButton();
			this.m_buttonDontSend = new AdvancedButton();
			this.m_label = new Label();
			this.m_panel = new AdvancedPanel();
			this.m_textBoxDetails = new AdvancedTextBox();
			this.m_labelMessage2 = new Label();
			this.m_panelIcon = new Panel();
			this.m_panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_buttonSendErrorReport
			// 
			this.m_buttonSendErrorReport.AdvancedMode = false;
			this.m_buttonSendErrorReport.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
			this.m_buttonSendErrorReport.AutoCheck = false;
			this.m_buttonSendErrorReport.BackColor = Color.Transparent;
			this.m_buttonSendErrorReport.BackColorGradient = Color.White;
			this.m_buttonSendErrorReport.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
			this.m_buttonSendErrorReport.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
			this.m_buttonSendErrorReport.BottomColorGradient = Color.Empty;
			this.m_buttonSendErrorReport.Checked = false;
			this.m_buttonSendErrorReport.DarkShadeColor = Color.FromArgb(168, 155, 140);
			this.m_buttonSendErrorReport.Description = "";
			this.m_buttonSendErrorReport.DisabledIcon = null;
			this.m_buttonSendErrorReport.FlatStyle = FlatStyle.Popup;
			this.m_buttonSendErrorReport.ForeColorGradient = Color.FromArgb(233, 229, 224);
			this.m_buttonSendErrorReport.Icon = null;
			this.m_buttonSendErrorReport.IconMouseDown = null;
			this.m_buttonSendErrorReport.IconMouseOver = null;
			this.m_buttonSendErrorReport.Location = new Point(266, 241);
			this.m_buttonSendErrorReport.Name = "m_buttonSendErrorReport";
			this.m_buttonSendErrorReport.Orientation = Orientation.Horizontal;
			this.m_buttonSendErrorReport.ShowDialogIndicator = false;
			this.m_buttonSendErrorReport.ShowSettingsIndicator = false;
			this.m_buttonSendErrorReport.Size = new Size(80, 80);
			this.m_buttonSendErrorReport.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
			this.m_buttonSendErrorReport.TabIndex = 4;
			this.m_buttonSendErrorReport.Text = "Send Error Report";
			this.m_buttonSendErrorReport.TextAlign = ContentAlignment.BottomCenter;
			this.m_buttonSendErrorReport.TextOffset = 0;
			this.m_buttonSendErrorReport.UseVisualStyleBackColor = false;
			this.m_buttonSendErrorReport.Click += new EventHandler(OnButtonSend_Click);
			// 
			// m_buttonDontSend
			// 
			this.m_buttonDontSend.AdvancedMode = false;
			this.m_buttonDontSend.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
			this.m_buttonDontSend.AutoCheck = false;
			this.m_buttonDontSend.BackColor = Color.Transparent;
			this.m_buttonDontSend.BackColorGradient = Color.White;
			this.m_buttonDontSend.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
			this.m_buttonDontSend.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
			this.m_buttonDontSend.BottomColorGradient = Color.Empty;
			this.m_buttonDontSend.Checked = false;
			this.m_buttonDontSend.DarkShadeColor = Color.FromArgb(168, 155, 140);
			this.m_buttonDontSend.Description = "";
			this.m_buttonDontSend.DisabledIcon = null;
			this.m_buttonDontSend.FlatStyle = FlatStyle.Popup;
			this.m_buttonDontSend.ForeColorGradient = Color.FromArgb(233, 229, 224);
			this.m_buttonDontSend.Icon = null;
			this.m_buttonDontSend.IconMouseDown = null;
			this.m_buttonDontSend.IconMouseOver = null;
			this.m_buttonDontSend.Location = new Point(352, 241);
			this.m_buttonDontSend.Name = "m_buttonDontSend";
			this.m_buttonDontSend.Orientation = Orientation.Horizontal;
			this.m_buttonDontSend.ShowDialogIndicator = false;
			this.m_buttonDontSend.ShowSettingsIndicator = false;
			this.m_buttonDontSend.Size = new Size(80, 80);
			this.m_buttonDontSend.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
			this.m_buttonDontSend.TabIndex = 5;
			this.m_buttonDontSend.Text = "Close";
			this.m_buttonDontSend.TextAlign = ContentAlignment.BottomCenter;
			this.m_buttonDontSend.TextOffset = 0;
			this.m_buttonDontSend.UseVisualStyleBackColor = false;
			this.m_buttonDontSend.Click += new EventHandler(OnButtonDontSend_Click);
			// 
			// m_label
			// 
			this.m_label.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
			this.m_label.BackColor = Color.Transparent;
			this.m_label.Location = new Point(80, 24);
			this.m_label.Name = "m_label";
			this.m_label.Size = new Size(352, 27);
			this.m_label.TabIndex = 1;
			this.m_label.Text = "Program has encoutered a problem and needs to close.";
			// 
			// m_panel
			// 
			this.m_panel.Advanced3DBorder = false;
			this.m_panel.BackColorGradient = Color.White;
			this.m_panel.Controls.Add(this.m_textBoxDetails);
			this.m_panel.Controls.Add(this.m_labelMessage2);
			this.m_panel.Controls.Add(this.m_buttonDontSend);
			this.m_panel.Controls.Add(this.m_label);
			this.m_panel.Controls.Add(this.m_buttonSendErrorReport);
			this.m_panel.Controls.Add(this.m_panelIcon);
			this.m_panel.DarkShadeColor = Color.FromArgb(168, 155, 140);
			this.m_panel.Dock = DockStyle.Fill;
			this.m_panel.ForeColorGradient = Color.FromArgb(233, 229, 224);
			this.m_panel.IsCurrent = false;
			this.m_panel.Location = new Point(0, 0);
			this.m_panel.Name = "m_panel";
			this.m_panel.NeedPaintDeepness = false;
			this.m_panel.Size = new Size(444, 333);
			this.m_panel.TabIndex = 0;
			this.m_panel.UseGradient = true;
			// 
			// m_textBoxDetails
			// 
			this.m_textBoxDetails.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
			this.m_textBoxDetails.Location = new Point(83, 54);
			this.m_textBoxDetails.Multiline = true;
			this.m_textBoxDetails.Name = "m_textBoxDetails";
			this.m_textBoxDetails.ReadOnly = true;
			this.m_textBoxDetails.ScrollBars = ScrollBars.Vertical;
			this.m_textBoxDetails.Size = new Size(349, 129);
			this.m_textBoxDetails.TabIndex = 0;
			// 
			// m_labelMessage2
			// 
			this.m_labelMessage2.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right)));
			this.m_labelMessage2.BackColor = Color.Transparent;
			this.m_labelMessage2.Location = new Point(80, 196);
			this.m_labelMessage2.Name = "m_labelMessage2";
			this.m_labelMessage2.Size = new Size(352, 40);
			this.m_labelMessage2.TabIndex = 3;
			this.m_labelMessage2.Text = "If you need help or additional information, please contact PriteZa Hotline. We are" +
				" sorry for the inconvenience";
			// 
			// m_panelIcon
			// 
			this.m_panelIcon.BackColor = Color.Transparent;
			this.m_panelIcon.Location = new Point(17, 23);
			this.m_panelIcon.Name = "m_panelIcon";
			this.m_panelIcon.Size = new Size(63, 64);
			this.m_panelIcon.TabIndex = 2;
			this.m_panelIcon.Paint += new PaintEventHandler(this.OnPanelIconPaint);
			// 
			// SendReportErrorsForm
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(444, 333);
			this.Controls.Add(this.m_panel);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.Name = "SendReportErrorsForm";
			this.ShowInTaskbar = true;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Error occured";
			this.m_panel.ResumeLayout(false);
			this.m_panel.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Error details.
		/// </summary>
		public string ErrorDetails
		{
			get
			{
				return m_textBoxDetails.Text;
			}
			set
			{
				// A null value becomes empty and the text is trimmed, so whitespace-only details
				// count as empty and the details box is hidden on load.
				if (value == null)
					value = string.Empty;
				m_textBoxDetails.Text = value.Trim();
			}
		}
		/// <summary>
		/// Error that cloesed the application.
		/// </summary>
		public Exception Exception { get; set; }

		/// <summary>
		/// Raises the Load event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			SetButtonsIcons();
			// This check only has effect if ErrorDetails was set before the form was shown.
			if (ErrorDetails == string.Empty)
			{
				HideErrorDetailsControls();
			}
			try
			{
				// If loading the localized strings throws, the designer's default English texts
				// stay in place.
				UpdateStrings();
			}
			catch (Exception)
			{
			}
			// Icons are reloaded whenever the skin theme changes, so they follow the new theme.
			Get.SkinManager.SkinThemeChanged += OnSkinChanged;
		}

		void OnSkinChanged(object a, EventArgs b)
		{
			SetButtonsIcons();
		}

		private void SetButtonsIcons()
		{
			m_buttonSendErrorReport.Icon = Get.SkinManager.GetIconById(@"Main\email.ico", 32);
			m_buttonDontSend.Icon = Get.SkinManager.GetCancelIcon();
		}

		private void HideErrorDetailsControls()
		{
			m_textBoxDetails.Visible = false;
			// The form shrinks by the text box height (129 in the designer). The buttons and the
			// second label are anchored to the bottom, so they move up with it.
			this.Height -= m_textBoxDetails.Height;
		}

		private void UpdateStrings()
		{
			this.Text = FastEditionResourceLoader.GetFrameworkStringById("ERROR", "edition.xml");
			m_label.Text = FastEditionResourceLoader.GetFrameworkStringById("PRITEZA_HAS_ENCOUNTERED_A_CRITICAL_ERROR_AND_NEEDS_TO_CLOSE", "edition.xml");
			string msg2 = FastEditionResourceLoader.GetFrameworkStringById("IF_YOU_NEED_HELP_CONTACT_HOTLINE", "edition.xml");
			// A space is added so the two localized sentences do not run together.
			msg2 += " ";
			msg2 += FastEditionResourceLoader.GetFrameworkStringById("WE_ARE_SORRY_FOR_THE_INCONVENIENCE", "edition.xml");
			m_labelMessage2.Text = msg2;
			m_buttonSendErrorReport.Text = FastEditionResourceLoader.GetFrameworkStringById("SEND_ERROR_REPORT", "edition.xml");
			m_buttonDontSend.Text = FastEditionResourceLoader.GetFrameworkStringById("CLOSE", "edition.xml");
		}
		#region Event Handlers

		/// <summary>
		/// Button Send was clicked.
		/// </summary>
		private void OnButtonSend_Click(object a, EventArgs b)
		{
			// Close follows, so OnClosing also runs after a send.
			SendReportErrors.Send();
			Close();
		}

		private void OnPanelIconPaint(object a, PaintEventArgs b)
		{
			int x = 0;
			int y = 0;
			b.Graphics.DrawIcon(System.Drawing.SystemIcons.Error, x, y);
		}

		/// <summary>
		/// Button Don't Send was clicked.
		/// </summary>
		private void OnButtonDontSend_Click(object a, EventArgs b)
		{
			Close();
		}
		#endregion

		#region Utility

		protected override bool ProcessDialogKey(Keys keyData)
		{
			// Escape closes the dialog, and OnClosing still runs before it closes.
			if (keyData == Keys.Escape)
			{
				Close();
			}
			return base.ProcessDialogKey(keyData);
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			string json = ErrorDetails;
			// The two strings are joined with no separator. With details "X" and message "Y" the
			// text is "XY". When Exception is null, only the details are passed.
			json += Exception?.Message;
			SystemInfo.ShowTroubleshootingPage("MAIN_APPLICATION_CRASH", json, Exception);
			base.OnClosing(e);
		}
		#endregion
	}
}
