/*
 * Shows a skinned modal message dialog through one shared instance that is built once and reused
 * by every static Show call. Each call sets the title, icon and text for the given type, resizes
 * the form to fit the measured text within the screen, and hides all six buttons before showing
 * the ones that type uses. The first shown button becomes the accept button and the last becomes
 * the cancel button. A delay overload disables Yes and counts seconds down on its caption with a
 * WinForms timer. Every button click sets DialogResult and closes the form.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Skin.Controls;
using Get = Priteza.Framework.Get;

namespace Priteza.Framework.UI
{
	public class PritezaMessageBox : Form
	{
		private AdvancedPanel m_panelBottom;
		private AdvancedButton m_buttonOk;
		private Panel m_panelIcon;
		private Label m_labelText;
		private Panel m_panelRight;
		private AdvancedButton m_buttonCancel;
		private AdvancedButton m_buttonYes;
		private AdvancedButton m_buttonNo;
		private AdvancedButton m_buttonIgnore;
		private AdvancedButton m_buttonRetry;

		/// <summary>
		/// Makes Init run only on the first load, so the shared form does not subscribe its timer
		/// and skin handlers again on each show.
		/// </summary>
		private bool m_firstLoad = true;
		/// <summary>
		/// Set to true whenever the form becomes visible, so that the next paint focuses the accept
		/// button once.
		/// </summary>
		private bool m_focusAfterPaint = true;

		[DllImport( "user32.dll", SetLastError = true )]
		[return: MarshalAs( UnmanagedType.Bool )]
		private static extern bool MessageBeep( MessageBeepType uType );

		private PritezaMessageBox()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			m_panelBottom = new AdvancedPanel();
			m_panelIcon = new Panel();
			m_labelText = new Label();
			m_panelRight = new Panel();
			m_buttonIgnore = new AdvancedButton();
			m_buttonRetry = new AdvancedButton();
			m_buttonNo = new AdvancedButton();
			m_buttonYes = new AdvancedButton();
			m_buttonCancel = new AdvancedButton();
			m_buttonOk = new AdvancedButton();
			m_panelBottom.SuspendLayout();
			SuspendLayout();
			// 
			// m_panelBottom
			// 
			m_panelBottom.BackColor = Color.Transparent;
			m_panelBottom.Controls.Add( m_buttonOk );
			m_panelBottom.Controls.Add( m_buttonYes );
			m_panelBottom.Controls.Add( m_buttonNo );
			m_panelBottom.Controls.Add( m_buttonCancel );
			m_panelBottom.Controls.Add( m_buttonRetry );
			m_panelBottom.Controls.Add( m_buttonIgnore );
			m_panelBottom.IgnoreSkin = true;
			m_panelBottom.Margin = new Padding( 0 );
			m_panelBottom.Dock = DockStyle.Bottom;
			m_panelBottom.Location = new Point( 0, 139 );
			m_panelBottom.Name = "m_panelBottom";
			m_panelBottom.Size = new Size( 647, 84 );
			m_panelBottom.TabIndex = 6;
			// 
			// m_panelIcon
			// 
			m_panelIcon.BackColor = Color.Transparent;
			m_panelIcon.Dock = DockStyle.Left;
			m_panelIcon.Location = new Point( 0, 0 );
			m_panelIcon.Name = "m_panelIcon";
			m_panelIcon.Size = new Size( 113, 139 );
			m_panelIcon.TabIndex = 7;
			m_panelIcon.Paint += MyPictureBox_Paint;
			// 
			// m_labelText
			// 
			m_labelText.BackColor = Color.Transparent;
			m_labelText.Dock = DockStyle.Fill;
			m_labelText.Location = new Point( 113, 0 );
			m_labelText.Name = "m_labelText";
			m_labelText.Size = new Size( 486, 139 );
			m_labelText.TabIndex = 8;
			m_labelText.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// m_panelRight
			// 
			m_panelRight.BackColor = Color.Transparent;
			m_panelRight.Dock = DockStyle.Right;
			m_panelRight.Location = new Point( 599, 0 );
			m_panelRight.Name = "m_panelRight";
			m_panelRight.Size = new Size( 48, 139 );
			m_panelRight.TabIndex = 10;
			// 
			// m_buttonIgnore
			// 
			m_buttonIgnore.AdvancedMode = false;
			m_buttonIgnore.Anchor = AnchorStyles.None;
			m_buttonIgnore.Dock = DockStyle.Right;
			m_buttonIgnore.AutoCheck = false;
			m_buttonIgnore.BackColor = Color.Transparent;
			m_buttonIgnore.BackColorGradient = Color.White;
			m_buttonIgnore.BorderStyleLeft = BorderStyles.Border;
			m_buttonIgnore.BorderStyleRight = BorderStyles.Border;
			m_buttonIgnore.BottomColorGradient = Color.Empty;
			m_buttonIgnore.Checked = false;
			m_buttonIgnore.DarkShadeColor = Color.FromArgb( 168, 155, 140 );
			m_buttonIgnore.Description = "";
			m_buttonIgnore.DialogResult = DialogResult.Cancel;
			m_buttonIgnore.DisabledIcon = null;
			m_buttonIgnore.FlatStyle = FlatStyle.Flat;
			m_buttonIgnore.ForeColorGradient = Color.FromArgb( 233, 229, 224 );
			m_buttonIgnore.Icon = null;
			m_buttonIgnore.IconMouseDown = null;
			m_buttonIgnore.IconMouseOver = null;
			m_buttonIgnore.Location = new Point( 399, 4 );
			m_buttonIgnore.Name = "m_buttonIgnore";
			m_buttonIgnore.Orientation = Orientation.Horizontal;
			m_buttonIgnore.ShowDialogIndicator = false;
			m_buttonIgnore.ShowSettingsIndicator = false;
			m_buttonIgnore.Size = new Size( 84, 76 );
			m_buttonIgnore.Style = ButtonStyles.Standard;
			m_buttonIgnore.TabIndex = 8;
			m_buttonIgnore.Text = "Ignore";
			m_buttonIgnore.TextAlign = ContentAlignment.BottomCenter;
			m_buttonIgnore.TextOffset = 0;
			m_buttonIgnore.UseVisualStyleBackColor = false;
			m_buttonIgnore.Click += IgnoreButton_Click;
			// 
			// m_buttonRetry
			// 
			m_buttonRetry.AdvancedMode = false;
			m_buttonRetry.Anchor = AnchorStyles.None;
			m_buttonRetry.Dock = DockStyle.Right;
			m_buttonRetry.AutoCheck = false;
			m_buttonRetry.BackColor = Color.Transparent;
			m_buttonRetry.BackColorGradient = Color.White;
			m_buttonRetry.BorderStyleLeft = BorderStyles.Border;
			m_buttonRetry.BorderStyleRight = BorderStyles.Border;
			m_buttonRetry.BottomColorGradient = Color.Empty;
			m_buttonRetry.Checked = false;
			m_buttonRetry.DarkShadeColor = Color.FromArgb( 168, 155, 140 );
			m_buttonRetry.Description = "";
			m_buttonRetry.DialogResult = DialogResult.Cancel;
			m_buttonRetry.DisabledIcon = null;
			m_buttonRetry.FlatStyle = FlatStyle.Flat;
			m_buttonRetry.ForeColorGradient = Color.FromArgb( 233, 229, 224 );
			m_buttonRetry.Icon = null;
			m_buttonRetry.IconMouseDown = null;
			m_buttonRetry.IconMouseOver = null;
			m_buttonRetry.Location = new Point( 310, 4 );
			m_buttonRetry.Name = "m_buttonRetry";
			m_buttonRetry.Orientation = Orientation.Horizontal;
			m_buttonRetry.ShowDialogIndicator = false;
			m_buttonRetry.ShowSettingsIndicator = false;
			m_buttonRetry.Size = new Size( 84, 76 );
			m_buttonRetry.Style = ButtonStyles.Standard;
			m_buttonRetry.TabIndex = 7;
			m_buttonRetry.Text = "Retry";
			m_buttonRetry.TextAlign = ContentAlignment.BottomCenter;
			m_buttonRetry.TextOffset = 0;
			m_buttonRetry.UseVisualStyleBackColor = false;
			m_buttonRetry.Click += RetryButton_Click;
			// 
			// m_buttonNo
			// 
			m_buttonNo.AdvancedMode = false;
			m_buttonNo.Anchor = AnchorStyles.None;
			m_buttonNo.Dock = DockStyle.Right;
			m_buttonNo.AutoCheck = false;
			m_buttonNo.BackColor = Color.Transparent;
			m_buttonNo.BackColorGradient = Color.White;
			m_buttonNo.BorderStyleLeft = BorderStyles.Border;
			m_buttonNo.BorderStyleRight = BorderStyles.Border;
			m_buttonNo.BottomColorGradient = Color.Empty;
			m_buttonNo.Checked = false;
			m_buttonNo.DarkShadeColor = Color.FromArgb( 168, 155, 140 );
			m_buttonNo.Description = "";
			m_buttonNo.DisabledIcon = null;
			m_buttonNo.FlatStyle = FlatStyle.Flat;
			m_buttonNo.ForeColorGradient = Color.FromArgb( 233, 229, 224 );
			m_buttonNo.Icon = null;
			m_buttonNo.IconMouseDown = null;
			m_buttonNo.IconMouseOver = null;
			m_buttonNo.Location = new Point( 221, 4 );
			m_buttonNo.Name = "m_buttonNo";
			m_buttonNo.Orientation = Orientation.Horizontal;
			m_buttonNo.ShowDialogIndicator = false;
			m_buttonNo.ShowSettingsIndicator = false;
			m_buttonNo.Size = new Size( 76, 76 );
			m_buttonNo.Style = ButtonStyles.Standard;
			m_buttonNo.TabIndex = 6;
			m_buttonNo.Text = "No";
			m_buttonNo.TextAlign = ContentAlignment.BottomCenter;
			m_buttonNo.TextOffset = 0;
			m_buttonNo.UseVisualStyleBackColor = false;
			m_buttonNo.Click += NoButton_Click;
			// 
			// m_buttonYes
			// 
			m_buttonYes.AdvancedMode = false;
			m_buttonYes.Anchor = AnchorStyles.None;
			m_buttonYes.Dock = DockStyle.Right;
			m_buttonYes.AutoCheck = false;
			m_buttonYes.BackColor = Color.Transparent;
			m_buttonYes.BackColorGradient = Color.White;
			m_buttonYes.BorderStyleLeft = BorderStyles.Border;
			m_buttonYes.BorderStyleRight = BorderStyles.Border;
			m_buttonYes.BottomColorGradient = Color.Empty;
			m_buttonYes.Checked = false;
			m_buttonYes.DarkShadeColor = Color.FromArgb( 168, 155, 140 );
			m_buttonYes.Description = "";
			m_buttonYes.DisabledIcon = null;
			m_buttonYes.FlatStyle = FlatStyle.Flat;
			m_buttonYes.ForeColorGradient = Color.FromArgb( 233, 229, 224 );
			m_buttonYes.Icon = null;
			m_buttonYes.IconMouseDown = null;
			m_buttonYes.IconMouseOver = null;
			m_buttonYes.Location = new Point( 132, 4 );
			m_buttonYes.Name = "m_buttonYes";
			m_buttonYes.Orientation = Orientation.Horizontal;
			m_buttonYes.ShowDialogIndicator = false;
			m_buttonYes.ShowSettingsIndicator = false;
			m_buttonYes.Size = new Size( 76, 76 );
			m_buttonYes.Style = ButtonStyles.Standard;
			m_buttonYes.TabIndex = 5;
			m_buttonYes.Text = "Yes";
			m_buttonYes.TextAlign = ContentAlignment.BottomCenter;
			m_buttonYes.TextOffset = 0;
			m_buttonYes.UseVisualStyleBackColor = false;
			m_buttonYes.Click += YesButton_Click;
			// 
			// m_buttonCancel
			// 
			m_buttonCancel.AdvancedMode = false;
			m_buttonCancel.Dock = DockStyle.Right;
			m_buttonCancel.AutoCheck = false;
			m_buttonCancel.BackColor = Color.Transparent;
			m_buttonCancel.BackColorGradient = Color.White;
			m_buttonCancel.BorderStyleLeft = BorderStyles.Border;
			m_buttonCancel.BorderStyleRight = BorderStyles.Border;
			m_buttonCancel.BottomColorGradient = Color.Empty;
			m_buttonCancel.Checked = false;
			m_buttonCancel.DarkShadeColor = Color.FromArgb( 168, 155, 140 );
			m_buttonCancel.Description = "";
			m_buttonCancel.DialogResult = DialogResult.Cancel;
			m_buttonCancel.DisabledIcon = null;
			m_buttonCancel.ForeColorGradient = Color.FromArgb( 233, 229, 224 );
			m_buttonCancel.Icon = null;
			m_buttonCancel.IconMouseDown = null;
			m_buttonCancel.IconMouseOver = null;
			m_buttonCancel.Location = new Point( 488, 4 );
			m_buttonCancel.Name = "m_buttonCancel";
			m_buttonCancel.Orientation = Orientation.Horizontal;
			m_buttonCancel.ShowDialogIndicator = false;
			m_buttonCancel.ShowSettingsIndicator = false;
			m_buttonCancel.Size = new Size( 76, 76 );
			m_buttonCancel.Style = ButtonStyles.Standard;
			m_buttonCancel.TabIndex = 4;
			m_buttonCancel.Text = "Cancel";
			m_buttonCancel.TextAlign = ContentAlignment.BottomCenter;
			m_buttonCancel.TextOffset = 0;
			m_buttonCancel.UseVisualStyleBackColor = false;
			m_buttonCancel.Click += CancelButton_Click;
			// 
			// m_buttonOk
			// 
			m_buttonOk.AdvancedMode = false;
			m_buttonOk.Anchor = AnchorStyles.None;
			m_buttonOk.Dock = DockStyle.Right;
			m_buttonOk.AutoCheck = false;
			m_buttonOk.BackColor = Color.Transparent;
			m_buttonOk.BackColorGradient = Color.White;
			m_buttonOk.BorderStyleLeft = BorderStyles.Border;
			m_buttonOk.BorderStyleRight = BorderStyles.Border;
			m_buttonOk.BottomColorGradient = Color.Empty;
			m_buttonOk.Checked = false;
			m_buttonOk.DarkShadeColor = Color.FromArgb( 168, 155, 140 );
			m_buttonOk.Description = "";
			m_buttonOk.DisabledIcon = null;
			m_buttonOk.FlatStyle = FlatStyle.Flat;
			m_buttonOk.ForeColorGradient = Color.FromArgb( 233, 229, 224 );
			m_buttonOk.Icon = null;
			m_buttonOk.IconMouseDown = null;
			m_buttonOk.IconMouseOver = null;
			m_buttonOk.Location = new Point( 43, 4 );
			m_buttonOk.Name = "m_buttonOk";
			m_buttonOk.Orientation = Orientation.Horizontal;
			m_buttonOk.ShowDialogIndicator = false;
			m_buttonOk.ShowSettingsIndicator = false;
			m_buttonOk.Size = new Size( 76, 76 );
			m_buttonOk.Style = ButtonStyles.Standard;
			m_buttonOk.TabIndex = 3;
			m_buttonOk.Text = "OK";
			m_buttonOk.TextAlign = ContentAlignment.BottomCenter;
			m_buttonOk.TextOffset = 0;
			m_buttonOk.UseVisualStyleBackColor = false;
			m_buttonOk.Click += OkButton_Click;
			// 
			// PritezaMessageBox
			// 
			AutoScaleDimensions = new SizeF( 6F, 13F );
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size( 647, 223 );
			Controls.Add( m_labelText );
			Controls.Add( m_panelRight );
			Controls.Add( m_panelIcon );
			Controls.Add( m_panelBottom );
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			MinimumSize = new Size( 400, 150 );
			Name = "PritezaMessageBox";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			Text = "PritezaMessageBox";
			m_panelBottom.ResumeLayout( false );
			ResumeLayout( false );
		}

		/// <summary>
		///     Processes all controls skins
		/// </summary>
		internal static void ProcessSkin()
		{
			MessageBox.ProcessChildSkin();
		}

		private void ProcessChildSkin()
		{
			Get.SkinManager.Skin.ProcessForm( MessageBox );
			Get.SkinManager.Skin.ProcessControl( m_buttonOk );
			Get.SkinManager.Skin.ProcessControl( m_buttonYes );
			Get.SkinManager.Skin.ProcessControl( m_buttonNo );
			Get.SkinManager.Skin.ProcessControl( m_buttonCancel );
			Get.SkinManager.Skin.ProcessControl( m_buttonRetry );
			Get.SkinManager.Skin.ProcessControl( m_buttonIgnore );

			foreach(var cont in MessageBox.Controls)
			{
				Get.SkinManager.Skin.ProcessControl( cont as Control );
			}
		}

		/// <summary>
		/// The only instance, since the constructor is private; Show fails with Cancel while it is
		/// already visible.
		/// </summary>
		public static PritezaMessageBox MessageBox { get; } = new PritezaMessageBox();

		private Icon MessageIcon { get; set; }

		/// <summary>
		/// A Windows Forms timer, so TimerTick runs on the UI thread and can touch the buttons
		/// directly.
		/// </summary>
		private static Timer DelayTimer { get; } = new Timer();

		private static int DelaySeconds { get; set; }

		private static int TimerValue { get; set; } = 0;

		/// <summary>
		/// Worked example for a delay of 3, with one tick per second: tick 1 shows "Yes (2)" while
		/// disabled, tick 2 shows "Yes (1)", and tick 3 enables Yes and removes the suffix.
		/// </summary>
		private void TimerTick( object sender, EventArgs e )
		{
			TimerValue++;

			if(TimerValue >= DelaySeconds)
			{
				DelayTimer.Stop();
				m_buttonYes.Enabled = true;
				SetButtonCounter( m_buttonYes, string.Empty );
			}
			else
			{
				m_buttonYes.Enabled = false;
				SetButtonCounter( m_buttonYes, ( DelaySeconds - TimerValue ).ToString() );
			}
		}

		/// <summary>
		/// Replaces any bracketed suffix with the new counter; an empty counter leaves only the
		/// trimmed caption.
		/// </summary>
		private static void SetButtonCounter( Button button, string counter )
		{
			string caption = button.Text;

			int suffixStart = caption.LastIndexOf( '(' );
			// LastIndexOf returns -1 when the text has no '(', so count is then Length + 1; it is
			// only used inside the suffixStart >= 0 branch. Everything from the last '(' onward is
			// dropped, e.g. "Yes (3)" becomes "Yes", so a caption with its own parenthesis also
			// loses that part.
			int count = caption.Length - suffixStart;

			if(suffixStart >= 0)
			{
				caption = caption.Remove( suffixStart, count );
			}

			caption = caption.Trim();

			button.Text = counter == string.Empty ? caption : caption + " (" + counter + ")";
		}

		public static DialogResult Show( string message )
		{
			return Show( message, PritezaMessageBoxTypes.Message, false );
		}

		public static DialogResult Show( IWin32Window parent, string message )
		{
			return Show( parent, message, PritezaMessageBoxTypes.Message );
		}

		/// <param name="buttonsNames"> Количество строк в буферном листе должно соответствовать количеству кнопок для данного типа</param>
		public static DialogResult Show( string message, PritezaMessageBoxTypes type, bool topMost = false, List<string> buttonsNames = null )
		{
			// Uses the active form as the owner, so the dialog centres on whatever window
			// currently has focus.
			return Show( Form.ActiveForm, message, type, topMost: topMost, buttonsNames: buttonsNames );
		}

		public static DialogResult Show( string message, PritezaMessageBoxTypes type, int delay )
		{
			if(delay <= 0 || delay > 10)
			{
				throw new ArgumentOutOfRangeException( "delay", "delay must be between 0 and 10" );
			}

			SetButtonCounter( MessageBox.m_buttonYes, delay.ToString() );

			MessageBox.m_buttonYes.Enabled = false;
			DelaySeconds = delay;

			TimerValue = 0;
			DelayTimer.Start();

			// Passes disableYesButton so the main Show keeps Yes disabled; the timer re-enables it
			// when the countdown ends.
			return Show( Form.ActiveForm, message, type, disableYesButton: true );
		}

		public static DialogResult Show( IWin32Window parent, string message, PritezaMessageBoxTypes type, bool disableYesButton = false, bool topMost = false,
										 List<string> buttonsNames = null )
		{
			// Clears the owner when it is this box itself, which can happen when the box is the
			// active form.
			if(ReferenceEquals( parent, MessageBox ))
			{
				parent = null;
			}

			if(MessageBox.Visible)
			{
				return DialogResult.Cancel;
			}

			MessageBox.m_buttonYes.Enabled = !disableYesButton;

			MessageBox.Text = GetTitle( type );
			// Widens or narrows the form by the gap between the measured text and the current
			// label size. Because the label fills the form, the next call measures against the
			// resized label. For example, with a 486-wide label and a 300-wide message,
			// widthGrowth is -186 and the form goes from 647 to 525 wide after the 64 padding.
			SizeF measureString = MessageBox.CreateGraphics().MeasureString( message, MessageBox.m_labelText.Font );
			int widthGrowth = (int)measureString.Width - MessageBox.m_labelText.Size.Width;
			int heightGrowth = (int)measureString.Height - MessageBox.m_labelText.Size.Height;
			Size messageSize = MessageBox.Size;
			MessageBox.Size = messageSize + new Size( widthGrowth + 64, heightGrowth + Priteza.Framework.Util.DpiCompensateHelper.CompensateDpi( 80 ) );

			// Caps both dimensions at 80 pixels below the bounds of the screen holding the main
			// form; MinimumSize still sets the lower limit of 400 by 150.
			int maxWidth = UIManager.GetMainFormScreen().Bounds.Width - 80;
			int maxHeight = UIManager.GetMainFormScreen().Bounds.Height - 80;

			if(MessageBox.Width > maxWidth)
			{
				MessageBox.Width = maxWidth;
			}

			if(MessageBox.Height > maxHeight)
			{
				MessageBox.Height = maxHeight;
			}

			MessageBox.m_labelText.Text = message;
			MessageBox.MessageIcon = GetMessageIcon( type );

			// Hides every button first, because the shared form keeps whatever the previous call
			// showed.
			MessageBox.DisableAllButtons();

			List<Control> buttonsList = MessageBox.GetButtonList( type );

			// Custom captions are applied only when their count exactly matches the buttons for
			// the type; otherwise the default captions stay.
			if(buttonsNames != null && buttonsList.Count == buttonsNames.Count)
			{
				for(int i = 0; i < buttonsList.Count; i++)
					buttonsList[i].Text = buttonsNames[i];
			}

			MessageBox.ShowButtonList( buttonsList );
			ApplyButtonVisibility( buttonsList );
			ApplyButtonShortcuts( buttonsList );

			// Stays on top if the owner form is topmost or the caller asks for it.
			MessageBox.TopMost = ( parent is Form form && form.TopMost ) | topMost;

			try
			{
				// Raises the dialog-shown notification before the blocking ShowDialog call, which
				// returns the DialogResult set by a button handler.
				if( Environment.OSVersion.Platform == PlatformID.Win32NT ) MessageBeep( GetBeepForMessageBox( type ) ); // user32 exists only on Windows
				Get.UIManager.RaiseDialogShown();
				return MessageBox.ShowDialog( parent );
			}
			catch(ObjectDisposedException ex)
			{
				ErrorManager.Report( "MessageBox::Show", "", ex );

				return DialogResult.Cancel;
			}
			catch(InvalidOperationException)
			{
				try
				{
					if( Environment.OSVersion.Platform == PlatformID.Win32NT ) MessageBeep( GetBeepForMessageBox( type ) ); // user32 exists only on Windows
					MessageBox.BeginInvoke( new MethodInvoker( () => MessageBox.ShowDialog( parent ) ) );
				}
				catch(ObjectDisposedException ex)
				{
					ErrorManager.Report( "MessageBox::Show", "", ex );

					return DialogResult.Cancel;
				}

				return DialogResult.OK;
			}
		}

		/// <summary>
		/// Centres the current message icon in the left panel; nothing is drawn while no icon is
		/// set.
		/// </summary>
		private void MyPictureBox_Paint( object sender, PaintEventArgs e )
		{
			if(MessageIcon != null)
			{
				int x = ( m_panelIcon.ClientRectangle.Width - MessageIcon.Width ) / 2;
				int y = ( m_panelIcon.ClientRectangle.Height - MessageIcon.Height ) / 2;
				e.Graphics.DrawIcon( MessageIcon, x, y );
			}
		}

		protected override void OnLoad( EventArgs e )
		{
			base.OnLoad( e );

			if(m_firstLoad)
			{
				Init();
				m_firstLoad = false;
			}
		}

		protected void Init()
		{
			// Loads the window icon and the button icons, sets a one-second timer interval and
			// subscribes to skin changes so that the button icons follow the theme.
			Icon = Get.SkinManager.GetIconById( "MainApp.ico", 32 );

			try
			{
				LoadButtonsIcons();
			}
			catch(Exception ex)
			{
				ErrorManager.Report( "PritezaMessageBox::InitForm()", ex );
			}

			DelayTimer.Interval = 1000;
			DelayTimer.Tick += TimerTick;

			Get.SkinManager.SkinThemeChanged += SkinManagerSkinChanged;
		}

		private void SkinManagerSkinChanged( object sender, EventArgs e )
		{
			LoadButtonsIcons();
		}

		private void LoadButtonsIcons()
		{
			m_buttonOk.Icon = Get.SkinManager.GetOkIcon();
			m_buttonCancel.Icon = Get.SkinManager.GetCancelIcon();
			m_buttonYes.Icon = Get.SkinManager.GetIconById( @"Main\Yes_b.ico", 32 );
			m_buttonNo.Icon = Get.SkinManager.GetIconById( @"Main\No_b.ico", 32 );
			m_buttonRetry.Icon = Get.SkinManager.GetIconById( @"Main\Retry_b.ico", 32 );
			m_buttonIgnore.Icon = Get.SkinManager.GetIconById( @"Main\Ignore.ico", 32 );
		}

		private static string GetTitle( PritezaMessageBoxTypes type )
		{
			string title = Title;

			// Error types get the localized error word appended, e.g. "PriteZa - " followed by
			// that word.
			if(type == PritezaMessageBoxTypes.Error || type == PritezaMessageBoxTypes.ErrorEx || type == PritezaMessageBoxTypes.ErrorEx2)
			{
				title = title + " - " + FrameworkStrings.ERROR;
			}

			return title;
		}

		public static string Title { get; set; } = "PriteZa";

		/// <summary>
		/// Prefers the skin icon for the type and falls back to the matching system icon when the
		/// skin returns null.
		/// </summary>
		private static Icon GetMessageIcon( PritezaMessageBoxTypes type )
		{
			switch(type)
			{
				case PritezaMessageBoxTypes.Warning:
				case PritezaMessageBoxTypes.WarningEx:
					return Get.SkinManager.GetIconById( @"Common\Allert.ico", 64 ) ?? SystemIcons.Exclamation;
				case PritezaMessageBoxTypes.Error:
				case PritezaMessageBoxTypes.ErrorEx:
				case PritezaMessageBoxTypes.ErrorEx2:
					return Get.SkinManager.GetIconById( @"Common\Allert.ico", 64 ) ?? SystemIcons.Error;
				case PritezaMessageBoxTypes.Question:
				case PritezaMessageBoxTypes.QuestionEx:
				case PritezaMessageBoxTypes.QuestionWithButtonRetry:
					return Get.SkinManager.GetIconById( @"Common\Question.ico", 64 ) ?? SystemIcons.Question;
				default:
					return Get.SkinManager.GetIconById( @"Common\Info.ico", 64 ) ?? SystemIcons.Information;
			}
		}

		/// <summary>
		/// Resets all captions to the localized defaults on each call, which removes custom names,
		/// shortcut prefixes and counters left from the previous show. The list order is also the
		/// left-to-right display order.
		/// </summary>
		private List<Control> GetButtonList( PritezaMessageBoxTypes type )
		{
			var result = new List<Control>();
			m_buttonOk.Text = FrameworkStrings.OK;
			m_buttonCancel.Text = FrameworkStrings.CANCEL;
			m_buttonIgnore.Text = FrameworkStrings.IGNORE;
			m_buttonNo.Text = FrameworkStrings.NO;
			m_buttonRetry.Text = FrameworkStrings.RETRY;
			m_buttonYes.Text = FrameworkStrings.YES;

			switch(type)
			{
				case PritezaMessageBoxTypes.Message:
				case PritezaMessageBoxTypes.Warning:
				case PritezaMessageBoxTypes.Error:
					result.Add( m_buttonOk );

					break;
				case PritezaMessageBoxTypes.ErrorEx:
					result.Add( m_buttonRetry );
					result.Add( m_buttonCancel );

					break;
				case PritezaMessageBoxTypes.ErrorEx2:
					result.Add( m_buttonRetry );
					result.Add( m_buttonIgnore );
					result.Add( m_buttonCancel );

					break;
				case PritezaMessageBoxTypes.WarningEx:
				case PritezaMessageBoxTypes.MessageEx:
					result.Add( m_buttonOk );
					result.Add( m_buttonCancel );

					break;
				case PritezaMessageBoxTypes.Question:
					result.Add( m_buttonYes );
					result.Add( m_buttonNo );

					break;
				case PritezaMessageBoxTypes.QuestionEx:
					result.Add( m_buttonYes );
					result.Add( m_buttonNo );
					result.Add( m_buttonCancel );

					break;
				case PritezaMessageBoxTypes.QuestionWithButtonRetry:
					result.Add( m_buttonRetry );
					result.Add( m_buttonNo );
					result.Add( m_buttonCancel );

					break;
			}

			return result;
		}

		/// <summary>
		/// The first button becomes AcceptButton (Enter) and the last becomes CancelButton (Esc);
		/// with a single OK both are the same button. Buttons are then laid out left to right so
		/// that the row ends a DPI-scaled 16 pixels before the form's right edge. For example, Yes,
		/// No and Cancel total 228, so on a 647-wide form the first starts at 647 - 228 -
		/// CompensateDpi(16).
		/// </summary>
		private void ShowButtonList( ICollection buttonList )
		{
			int btnCounter = 0;
			int buttonListWidth = 0;

			foreach(Button button in buttonList)
			{
				if(btnCounter == 0)
				{
					AcceptButton = button;
				}

				if(btnCounter == buttonList.Count - 1)
				{
					CancelButton = button;
				}

				btnCounter++;

				buttonListWidth += button.Width;
			}

			int buttonsMargin = 0 * ( buttonList.Count - 1 );
			int buttonLeft = buttonListWidth + buttonsMargin;

			const int minWidth = 0;

			if(Width < minWidth)
			{
				Width = minWidth;
			}

			int buttonX = Width - buttonLeft - Priteza.Framework.Util.DpiCompensateHelper.CompensateDpi( 16 );

			foreach(Button button in buttonList)
			{
				button.Location = new Point( buttonX, button.Location.Y );
				buttonX += button.Width;
			}
		}

		private void DisableAllButtons()
		{
			m_buttonOk.Visible = false;
			m_buttonCancel.Visible = false;
			m_buttonYes.Visible = false;
			m_buttonNo.Visible = false;
			m_buttonRetry.Visible = false;
			m_buttonIgnore.Visible = false;
		}

		private static void ApplyButtonVisibility( ICollection buttonList )
		{
			foreach(var i in buttonList)
			{
				( (Button)i ).Visible = true;
			}
		}

		private void OkButton_Click( object sender, EventArgs e )
		{
			DialogResult = DialogResult.OK;
			Close();
		}

		private void CancelButton_Click( object sender, EventArgs e )
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void YesButton_Click( object sender, EventArgs e )
		{
			DialogResult = DialogResult.Yes;
			Close();
		}

		private void NoButton_Click( object sender, EventArgs e )
		{
			DialogResult = DialogResult.No;
			Close();
		}

		private void RetryButton_Click( object sender, EventArgs e )
		{
			DialogResult = DialogResult.Retry;
			Close();
		}

		private void IgnoreButton_Click( object sender, EventArgs e )
		{
			DialogResult = DialogResult.Ignore;
			Close();
		}

		/// <summary>
		/// Hiding the form ends any countdown, re-enabling Yes and clearing its counter, so the
		/// next show does not start with a disabled button.
		/// </summary>
		protected override void OnVisibleChanged( EventArgs e )
		{
			base.OnVisibleChanged( e );
			m_focusAfterPaint = Visible;

			if(!Visible && DelayTimer.Enabled)
			{
				DelayTimer.Stop();
				m_buttonYes.Enabled = true;
				SetButtonCounter( m_buttonYes, string.Empty );
			}
		}

		/// <summary>
		/// Focus is set after the first paint following a show, so the accept button has focus once
		/// the dialog is on screen.
		/// </summary>
		protected override void OnPaint( PaintEventArgs e )
		{
			base.OnPaint( e );

			if(m_focusAfterPaint)
			{
				SetAcceptButtonFocus();
				m_focusAfterPaint = false;
			}
		}

		private void SetAcceptButtonFocus()
		{
			( AcceptButton as Button ).Focus();
		}

		/// <summary>
		/// Adds a leading ampersand so that each caption's first letter acts as an Alt shortcut;
		/// empty captions and ones that already start with an ampersand are left unchanged.
		/// </summary>
		private static void ApplyButtonShortcuts( ICollection list )
		{
			foreach(Button i in list)
			{
				if(( i.Text.Length > 0 ) && ( i.Text[0] != '&' ))
				{
					i.Text = "&" + i.Text;
				}
			}
		}

		/// <summary>
		/// Uses the same type groups as GetMessageIcon, so the sound matches the icon.
		/// </summary>
		private static MessageBeepType GetBeepForMessageBox( PritezaMessageBoxTypes type )
		{
			switch(type)
			{
				case PritezaMessageBoxTypes.Warning:
				case PritezaMessageBoxTypes.WarningEx:
					return MessageBeepType.Warning;
				case PritezaMessageBoxTypes.Error:
				case PritezaMessageBoxTypes.ErrorEx:
				case PritezaMessageBoxTypes.ErrorEx2:
					return MessageBeepType.Error;
				case PritezaMessageBoxTypes.Question:
				case PritezaMessageBoxTypes.QuestionEx:
				case PritezaMessageBoxTypes.QuestionWithButtonRetry:
					return MessageBeepType.Question;
				default:
					return MessageBeepType.Information;
			}
		}

		/// <summary>
		/// Calls the user32 MessageBeep import directly, with no platform check.
		/// </summary>
		public static void Beep( MessageBeepType type )
		{
			MessageBeep( type );
		}
	}
}
