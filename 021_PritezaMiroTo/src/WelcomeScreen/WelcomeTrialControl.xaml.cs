/*
 * Shows a welcome window for a trial edition, with its texts and Try button chosen from the days
 * left on the stored activation code and from IsAppBlocked. The texts are rebuilt whenever an
 * edition loads, and the images whenever the skin theme changes. Each time the window becomes
 * visible, its size is recomputed from NonDpiScaledWidth and NonDpiScaledHeight. The Close button,
 * Escape and closing the window all cancel TokenSource and hide the window. The Try button also
 * records ShowLoginDialog and CanRunProgram for the caller to read afterwards.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Priteza.Framework.UI;
using Priteza.Framework;
using Priteza.Framework.Util;
using Priteza.Framework.Coding;
using Priteza.Utils.WPF;
using WPFControls.Utils;

namespace Priteza.MiroTo.WelcomeScreen
{
	public partial class WelcomeTrialControl : Window
	{
		private static readonly ImageSource m_topRightBg = ImageUtils.GetBitmapImage(new Uri(@"Resources/TopRightBG2.png", UriKind.Relative));

		public WelcomeTrialControl()
		{
			InitializeComponent();
			// This first run happens inside the constructor, before any caller can set
			// IsAppBlocked, so it always sees false; a blocked state shows only after an edition
			// reload or a SetTextBlock call.
			InitStringResources();
			Framework.Get.EditionManager.EditionLoadedEvent += OnEditionLoadedEvent;
			LayoutUtils.CompensateDpiScaling(this, m_mainGrid);
			IsVisibleChanged += OnWelcomeTrialControl_VisibleChanged;
			InitSkinResources();
			Get.SkinManager.SkinThemeChanged += OnSkinManager_SkinThemeChanged;
		}
		private void OnSkinManager_SkinThemeChanged(object sender, EventArgs e)
		{
			InitSkinResources();
		}
		private void InitSkinResources()
		{
			m_imagetopBGLeft.Source = WpfImageUtils.ToImageSource(Get.SkinManager.GetImageById(@"WellcomeScreen\Wave_.png"));
			m_imageClose.Source = WpfImageUtils.ToImageSource(Get.SkinManager.GetImageById(@"WellcomeScreen\Close_Button.png"));
		}

		#region public properties
		public double NonDpiScaledWidth { get; set; }
		public double NonDpiScaledHeight { get; set; }
		public bool IsAppBlocked { get; set; }
		public bool CanRunProgram { get; set; }
		#endregion public properties

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			HideWindow();
		}
		private void OnEditionLoadedEvent()
		{
			InitStringResources();
		}
		public void UpdateControls()
		{
		}
		private void OnWelcomeTrialControl_VisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			if (!IsVisible)
			{
				return;
			}

			// The icon is reloaded on every show rather than once in the constructor.
			Icon = ToImageSource(Framework.Get.SkinManager.GetIconById("MainApp.ico", 32));
			PresentationSource pr = PresentationSource.FromVisual(this);
			if (pr != null)
			{
				// TransformToDevice maps device-independent units to pixels, so M11 and M22 are
				// the horizontal and vertical scale factors.
				Matrix xMatrix = pr.CompositionTarget.TransformToDevice;
				var xFactor = xMatrix.M11;
				var yFactor = xMatrix.M22;
				// Dividing cancels the system scaling: at 150% (M11 = 1.5), a NonDpiScaledWidth of
				// 900 gives Width 600, so the window stays 900 physical pixels wide.
				Width = NonDpiScaledWidth / xFactor;
				Height = NonDpiScaledHeight / yFactor;

				Top = Top / xFactor;
				Left = Left / yFactor;
			}

			UpdateControls();
			Topmost = false;
		}
		public static ImageSource ToImageSource(Icon icon)
		{
			ImageSource imageSource = Imaging.CreateBitmapSourceFromHIcon(
				icon.Handle,
				Int32Rect.Empty,
				BitmapSizeOptions.FromEmptyOptions());
			return imageSource;
		}
		public CancellationTokenSource TokenSource { get; set; }

		public bool ShowLoginDialog { get; internal set; }

		private void OnButtonClose_Click(object sender, RoutedEventArgs e)
		{
			HideWindow();
		}
		/// <summary>
		/// Hide keeps the window instance alive, so the same object can be shown again and the
		/// caller can still read its flags.
		/// </summary>
		private void HideWindow()
		{
			// Cancelling signals whatever holds the token that the window was dismissed. Cancel
			// may run twice through Try then Close, and CancellationTokenSource allows repeated
			// calls.
			TokenSource?.Cancel();
			Hide();
		}

		/// <summary>
		/// Forces the expired or blocked texts whatever the remaining days are, matching the first
		/// branch of InitStringResources.
		/// </summary>
		public void SetTextBlock()
		{
			var signOut = ControlsStrings.SIGN_OUT;
			m_buttonTry.Content = new TextBlock() { Text = signOut, TextWrapping = TextWrapping.Wrap };
			m_textBlockTrialInfo.Text = IsAppBlocked ? ControlsStrings.YOUR_ACCOUNT_HAS_BEEN_BLOCKED : ControlsStrings.TRIAL_PERIOD_EXPIRED;
			m_textBlockTrialInfo.Foreground = new SolidColorBrush(Colors.Red);
		}

		#region private
		private void InitStringResources()
		{
			m_buttonClose.ToolTip = FrameworkStrings.CLOSE;

			int remainDays = StringCoderHelper.RemainDays(Framework.Get.PritezaSettings.ActivationCode);
			m_welcomeLabel.Content = new TextBlock() { Text = ControlsStrings.WELCOME_TO_PRITEZA_PREMIUM_PROGRAM, TextWrapping = TextWrapping.Wrap };
			m_buttonBuy.Content = ControlsStrings.BUY;
			m_textBlock.Text = ControlsStrings.PURCHASE_A_LICENSE_OF_PRITEZA_PREMIUM_OR_CONTACT_US_AT + "\n" + @"info@company.example" + "\n+49 0000 / 00000-00";
			// Zero or negative days and a blocked account share the sign-out layout; only the info
			// line tells them apart.
			if (remainDays <= 0 || IsAppBlocked)
			{
				var signOut = ControlsStrings.SIGN_OUT;
				m_buttonTry.Content = new TextBlock() { Text = signOut, TextWrapping = TextWrapping.Wrap };
				m_textBlockTrialInfo.Text = IsAppBlocked ? ControlsStrings.YOUR_ACCOUNT_HAS_BEEN_BLOCKED : ControlsStrings.TRIAL_PERIOD_EXPIRED;
				m_textBlockTrialInfo.Foreground = new SolidColorBrush(Colors.Red);
			}
			else
			{
				// With remainDays = 5 this reads the TRY text, then " (5 ", the DAYS_LEFT text and
				// ")".
				var txt = ControlsStrings.TRY + @" (" + remainDays + @" " + ControlsStrings.DAYS_LEFT + @")";
				m_buttonTry.Content = new TextBlock() { Text = txt, TextWrapping = TextWrapping.Wrap };
				m_textBlockTrialInfo.Text = ControlsStrings.CONTINUE_EVALUATION_OF_PRITEZA_PREMIUM + "\n" + ControlsStrings.YOUR_FREE_TRIAL_PERIOD_WILL_BE_OVER_IN + @" " + remainDays + @" " + ControlsStrings.DAYS;
			}
		}
		private void WelcomeScreenControl_OnKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Escape) HideWindow();
		}
		private void OnButtonBuy_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				using (WaitCursor xNative = new WaitCursor())
				{
					// WaitCursor is disposed when the using block ends, so the busy cursor goes
					// away even if sending throws.
					OnlineServices.ActivationHelper.SendMailBuyLicense();
				}
			}
			catch (Exception xEx)
			{
				string message = "Sending request to buy license was failed. \n" + OnlineServices.Priteza360Helper.GetErrorMessage(xEx);
				PritezaMessageBox.Show(message, PritezaMessageBoxTypes.Warning);
			}
			// This block runs whether or not the mail request failed, and any failure in it is
			// swallowed.
			try
			{
				// "de" is used only if GetShortLanguageID throws; otherwise the next line replaces
				// it.
				string lang = "de";
				lang = OnlineServices.Priteza360Helper.GetShortLanguageID(Get.PritezaSettings.CurrentUserSettings.CurrentLanguage);
				Process.Start(@"https://www.company.example/contact-2/?lang=" + lang + @"#contact-persons");
			}
			catch
			{
			}
		}

		private void OnButtonTry_Click(object sender, RoutedEventArgs e)
		{
			// Days are recomputed at click time rather than read from the shown text, so the
			// decision follows the current activation code.
			int remainDays = StringCoderHelper.RemainDays(Framework.Get.PritezaSettings.ActivationCode);
			if (remainDays <= 0 || IsAppBlocked)
			{
				ShowLoginDialog = true;
				CanRunProgram = false;
			}
			else
			{
				ShowLoginDialog = false;
				CanRunProgram = true;
			}
			HideWindow();
			// The flags are set before hiding and closing, so a caller waiting on the window sees
			// the final outcome.
			Close();
		}
		#endregion private
	}
}
