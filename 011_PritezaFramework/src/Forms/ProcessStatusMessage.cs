/*
 * A borderless, 60% opaque status form shows two centered lines of text while background work
 * runs, and can grow into an error panel with a caption, a message list and an OK button that
 * hides it. Both Show overloads clear any earlier error content and collapse the form to its
 * normal height, while ReportErrors fills the error controls and enlarges it. Skin fonts and
 * colors are applied on load and applied again whenever the skin manager raises its theme-changed
 * event.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework.Skin;
using Priteza.Framework.Util;


namespace Priteza.Framework.Forms
{
	/// <summary>
	/// Summary description for ProcessStatusMessage.
	/// </summary>
	public class ProcessStatusMessage : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label m_labelTop;
		private System.Windows.Forms.Label m_labelBottom;
		private System.Windows.Forms.ErrorProvider m_errorProvider;
		private System.Windows.Forms.RichTextBox m_richTextBoxErrors;
		private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonOk;
		private Priteza.Framework.Skin.Controls.AdvancedPanel m_panel;
		private System.Windows.Forms.Label m_labelErrorCaption;
		private System.Windows.Forms.Panel m_panelSplitter;
        private System.ComponentModel.IContainer components = null;

        // for high dpi screens use same values instead cardinal values

        private int m_normalHeight = DpiCompensateHelper.CompensateDpi(90);

        /// <summary>
        /// Height used while errors are shown; the DPI helper scales 410 for high-DPI screens,
        /// which leaves room for the error list and the OK button placed further down (326 + 72 =
        /// 398).
        /// </summary>
        private int m_errorHeight = DpiCompensateHelper.CompensateDpi(410);

		/// <summary>
		/// Konstructor.
		/// </summary>
		public ProcessStatusMessage()
		{
			//
			// Required for Windows Form Designer support
			//
            InitializeComponent();
		}


		/// <summary>
		/// Shows a message box which tells the user to wait... for background job finishing.
		/// </summary>
		public void Show(string labelTop, string labelBottom, Control control)	
		{
			// No controll - do nothing...
			if (control == null)
				return;

			// The error caption and list are cleared so that a form reused after ReportErrors
			// shows only the status text.
			m_labelTop.Text	= labelTop;
			m_labelBottom.Text		= labelBottom;
			m_labelErrorCaption.Text	= "";
			m_richTextBoxErrors.Text	= "";
            // The normal height keeps only the two labels visible (the bottom one ends at 52 + 23
            // = 75), cutting off the splitter and error controls placed from 136 down.
            Size = new Size(this.Width, m_normalHeight);

			// Get the parent form to center the process message above. If this fails we center it above parent control.
			Control p = control.FindForm() ?? control;

			// Aligne in center
			int x = p.Location.X + (p.Width - Width) / 2;
			// Centers over the parent, e.g. a form at X=100 that is 800 wide gives x = 100 + (800
			// - 416) / 2 = 292.
			int y = p.Location.Y + (p.Height - Height) / 2;

			Location = new Point(x, y);
			
			// Show
			if (!Visible)
				base.Show(p);

            // On repeated calls base.Show is skipped because the form is already visible, so this
            // keeps it on top while only the text changes.
            BringToFront();
		}


		/// <summary>
		/// Shows a message box which tells the user to wait... for background job finishing.
		/// </summary>
		public void Show(string labelTop, string labelBottom)
		{
			m_labelTop.Text				= labelTop;
			m_labelBottom.Text		= labelBottom;
			m_labelErrorCaption.Text			= string.Empty;
			m_richTextBoxErrors.Text			= string.Empty;
            // Same reset to the normal height as the other overload, but positioning is left to
            // CenterParent instead of being computed.
            Size = new Size(this.Width, m_normalHeight);

			// Aligne in center
			StartPosition		= FormStartPosition.CenterParent;

			// Show
			base.Show();
		}

		/// <summary>
		/// Shows the given error messages in the message box.
		/// </summary>
		public void ReportErrors(string caption, string[] messages, string labelTop, string labelBottom)
		{
			// setting title & message
			m_labelTop.Text = labelTop;
			// Only the contents and size change here; the form is not shown, so a Show call must
			// already have displayed it.
			m_labelBottom.Text = labelBottom;

			// enable red colored error message
			m_errorProvider.SetError(m_labelErrorCaption, caption);

			// positioning the red exclamation mark left to text
			m_errorProvider.SetIconAlignment(m_labelErrorCaption, ErrorIconAlignment.MiddleLeft);

			m_labelErrorCaption.Text = caption;
			// Each array element becomes one line of the error list.
			m_richTextBoxErrors.Lines = messages;
            Size = new Size(this.Width, m_errorHeight);
			// Forces an immediate repaint so the errors appear even while the caller keeps the UI
			// thread busy.
			Update();
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}


		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

			// Skin setup runs at load, once the designer controls exist, so ApplySkin can override
			// the designer fonts and colors.
			InitSkin();
		}

		private void InitSkin()
		{
			ApplySkin();
			// After the first styling, later theme switches restyle the form through this
			// subscription.
			Get.SkinManager.SkinThemeChanged += new EventHandler(OnSkinThemeChanged);
		}

		private void OnSkinThemeChanged(object sender, EventArgs e)
		{
			ApplySkin();
		}


        private void ApplySkin()
		{
            // for high dpi screens use same values instead cardinal values
            m_labelTop.Font = new Font(Get.SkinManager.DefaultFont.FontFamily, DpiCompensateHelper.CompensateDpi(18), FontStyle.Regular, GraphicsUnit.Pixel, Get.SkinManager.DefaultFont.GdiCharSet);
            // Fonts are sized in pixels from a DPI-scaled 18 and keep the skin's family and
            // character set, replacing the designer's 12 pt bold font.
            m_labelBottom.Font = new Font(Get.SkinManager.DefaultFont.FontFamily, DpiCompensateHelper.CompensateDpi(18), FontStyle.Regular, GraphicsUnit.Pixel, Get.SkinManager.DefaultFont.GdiCharSet);
			m_labelTop.ForeColor = ColorSchema.MainGUI.ProcessStatusMessageTextColor;
			m_labelBottom.ForeColor = ColorSchema.MainGUI.ProcessStatusMessageTextColor;
			// Form background comes from the color schema; together with the 0.6 opacity it sets
			// how the translucent form looks.
			BackColor = ColorSchema.MainGUI.ProcessStatusMessageBackColor;
		}


		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.m_labelTop = new System.Windows.Forms.Label();
			this.m_labelBottom = new System.Windows.Forms.Label();
			this.m_panel = new Priteza.Framework.Skin.Controls.AdvancedPanel();
			this.m_panelSplitter = new System.Windows.Forms.Panel();
			this.m_labelErrorCaption = new System.Windows.Forms.Label();
			this.m_buttonOk = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_richTextBoxErrors = new System.Windows.Forms.RichTextBox();
			this.m_errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this.m_panel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// m_labelTop
			// 
			this.m_labelTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.m_labelTop.Location = new System.Drawing.Point(40, 20);
			this.m_labelTop.Name = "m_labelTop";
			this.m_labelTop.Size = new System.Drawing.Size(344, 23);
			this.m_labelTop.TabIndex = 0;
			this.m_labelTop.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// m_labelBottom
			// 
			this.m_labelBottom.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.m_labelBottom.Location = new System.Drawing.Point(40, 52);
			this.m_labelBottom.Name = "m_labelBottom";
			this.m_labelBottom.Size = new System.Drawing.Size(344, 23);
			this.m_labelBottom.TabIndex = 0;
			this.m_labelBottom.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// m_panel
			// 
			this.m_panel.Advanced3DBorder = false;
			this.m_panel.BackColorGradient = System.Drawing.Color.White;
			this.m_panel.BackColor = System.Drawing.Color.Transparent;
			this.m_panel.Controls.Add(this.m_panelSplitter);
			this.m_panel.Controls.Add(this.m_labelErrorCaption);
			this.m_panel.Controls.Add(this.m_buttonOk);
			this.m_panel.Controls.Add(this.m_richTextBoxErrors);
			this.m_panel.Controls.Add(this.m_labelTop);
			this.m_panel.Controls.Add(this.m_labelBottom);
			this.m_panel.DarkShadeColor = System.Drawing.Color.FromArgb(((System.Byte)(168)), ((System.Byte)(155)), ((System.Byte)(140)));
			this.m_panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_panel.ForeColorGradient = System.Drawing.Color.FromArgb(((System.Byte)(233)), ((System.Byte)(229)), ((System.Byte)(224)));
			this.m_panel.IsCurrent = false;
			this.m_panel.Location = new System.Drawing.Point(0, 0);
			this.m_panel.Name = "m_panel";
			this.m_panel.NeedPaintDeepness = false;
            this.m_panel.Size = new Size(416, 404);
			this.m_panel.TabIndex = 1;
			this.m_panel.UseGradient = false;
			// 
			// m_panelSplitter
			// 
			this.m_panelSplitter.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_panelSplitter.Location = new System.Drawing.Point(8, 136);
			this.m_panelSplitter.Name = "m_panelSplitter";
			this.m_panelSplitter.Size = new System.Drawing.Size(400, 4);
			this.m_panelSplitter.TabIndex = 4;
			// 
			// m_labelErrorCaption
			// 
			this.m_labelErrorCaption.Location = new System.Drawing.Point(16, 144);
			this.m_labelErrorCaption.Name = "m_labelErrorCaption";
			this.m_labelErrorCaption.Size = new System.Drawing.Size(384, 24);
			this.m_labelErrorCaption.TabIndex = 3;
			this.m_labelErrorCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_buttonOk
			// 
			this.m_buttonOk.AdvancedMode = false;
			this.m_buttonOk.AutoCheck = false;
			this.m_buttonOk.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonOk.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonOk.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
			this.m_buttonOk.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
			this.m_buttonOk.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonOk.Checked = false;
			this.m_buttonOk.DarkShadeColor = System.Drawing.Color.FromArgb(((System.Byte)(168)), ((System.Byte)(155)), ((System.Byte)(140)));
			this.m_buttonOk.Description = "";
			this.m_buttonOk.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_buttonOk.DisabledIcon = null;
			this.m_buttonOk.ForeColorGradient = System.Drawing.Color.FromArgb(((System.Byte)(233)), ((System.Byte)(229)), ((System.Byte)(224)));
			this.m_buttonOk.Icon = null;
			this.m_buttonOk.IconMouseDown = null;
			this.m_buttonOk.IconMouseOver = null;
			this.m_buttonOk.Location = new System.Drawing.Point(336, 326);
			this.m_buttonOk.Name = "m_buttonOk";
			this.m_buttonOk.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonOk.ShowDialogIndicator = false;
			this.m_buttonOk.ShowSettingsIndicator = false;
			this.m_buttonOk.Size = new System.Drawing.Size(72, 72);
			this.m_buttonOk.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Standard;
			this.m_buttonOk.TabIndex = 2;
			this.m_buttonOk.Text = "OK";
			this.m_buttonOk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.m_buttonOk.TextOffset = 0;
			this.m_buttonOk.UseVisualStyleBackColor = false;
			this.m_buttonOk.Click += new System.EventHandler(this.OnButtonOkClick);
			// 
			// m_richTextBoxErrors
			// 
			this.m_richTextBoxErrors.Location = new System.Drawing.Point(8, 168);
			this.m_richTextBoxErrors.Name = "m_richTextBoxErrors";
			this.m_richTextBoxErrors.Size = new System.Drawing.Size(400, 152);
			this.m_richTextBoxErrors.TabIndex = 1;
			this.m_richTextBoxErrors.Text = "";
			// 
			// m_errorProvider
			// 
			this.m_errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.AlwaysBlink;
			this.m_errorProvider.ContainerControl = this;
			// 
			// ProcessStatusMessage
			// 
			this.AcceptButton = this.m_buttonOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Black;
			this.CancelButton = this.m_buttonOk;
			this.ClientSize = new System.Drawing.Size(416, 404);
			this.ControlBox = false;
			this.Controls.Add(this.m_panel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "ProcessStatusMessage";
			this.Opacity = 0.6;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.m_panel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).EndInit();
			this.ResumeLayout(false);

		}


		/// <summary>
		/// Hides instead of closing, so the same instance can be shown again by later Show calls.
		/// </summary>
		private void OnButtonOkClick(object sender, EventArgs e)
		{
			Hide();
		}
	}
}
