/*
 * Shows a pin code and a QR code for connecting a mobile app, plus two tabs that choose which
 * app's store pages the Google Play and App Store badges open. The constructor loads skin images
 * and texts and selects the Ar tab, and it redoes these when the edition loads or the skin theme
 * changes. A tab click sets SelectedTab, then restyles the tabs and refills UrlAndroidApp and
 * UrlAppleApp, which the badge clicks read. Connecting turns the typed code into a session id,
 * stores it in ViConnectManager.SessionId, and swaps the logo for that session's QR code.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Skin;
using Priteza.Utils.WPF;

namespace Priteza.MiroTo.QrBasket
{
	public partial class ViConnectView
	{
		/// <summary>
		/// Store pages for the two tabs; UpdateButtonUrls copies one pair into the URL properties.
		/// </summary>
		private readonly string PritezaAppLink = "https://play.google.com/store/apps/details?id=com.PriteZa.PriteZaAR";
		private readonly string PritezaBasketAppLink = "https://play.google.com/store/apps/details?id=com.priteza.visoftbasket";
		private readonly string PritezaAppAppStoreLink = "https://apps.apple.com/app/priteza-ar/id1479401286";
		private readonly string PritezaBasketAppLinkAppStoreLink = "https://apps.apple.com/us/app/priteza-basket/id1473568988";

		/// <summary>
		/// Set only by UpdateButtonUrls and read when a badge is clicked.
		/// </summary>
		public string UrlAndroidApp { get; set; }
		public string UrlAppleApp { get; set; }

		public ViConnectView()
		{
			InitializeComponent();
			Get.EditionManager.EditionLoadedEvent += OnEditionLoaded;

			Init();
			UpdateLocalization();

			Get.SkinManager.SkinThemeChanged += OnSkinThemeChanged;

			// SelectedTab must be set before the two updates below, since both switch on it.
			SelectedTab = TabPageTypes.Ar;
			UpdateTabPageButtons();
			UpdateButtonUrls();
		}

		public TabPageTypes SelectedTab { get; private set; }

		private void OnSkinThemeChanged(object sender, EventArgs e)
		{
			// Init puts the skin logo back into LogoImageView, so the session QR code has to be
			// shown again afterwards.
			Init();

			SetQrCodeImageSource();
		}

		private void Init()
		{
			ImageGooglePlayView.Source = Get.SkinManager.GetImageById(@"Main\google-play-badge.png").ToImageSource();
			ImageAppStoreView.Source = Get.SkinManager.GetImageById(@"Main\app-store-badge.png").ToImageSource();
			ExternalLinkImageView.Source = Get.SkinManager.GetImageById(@"Main\external-link.png").ToImageSource();
			LogoImageView.Source = Get.SkinManager.GetImageById(@"Main\QR_Basket.png").ToImageSource();
		}

		private void OnEditionLoaded()
		{
			UpdateLocalization();
		}

		private void UpdateLocalization()
		{
			TextBlockPinCodeHeader.Text = FrameworkStrings.PIN_CODE_FOR_APP;
			LabelHowToUse.Text = FrameworkStrings.HOW_TO_USE_PRITEZA_CONNECT;
			TextBlockScanQrCode.Text = FrameworkStrings.SCAN_QR_CODE;
			TextBlockConnect.Text = FrameworkStrings.CONNECT;
			TextBlockDoNotHaveApp.Text = FrameworkStrings.DONOT_HAVE_APP;
			TextBlockDownloadItNow.Text =  FrameworkStrings.DOWNLOAD_IT_NOW;

			LabelAr.Content = FrameworkStrings.AR_TILING_APP;
			LabelBasket.Content = FrameworkStrings.BASKET_APP;
		}

		#region Event
		private void LabelAr_OnMouseUp(object sender, MouseButtonEventArgs e)
		{
			SelectedTab = TabPageTypes.Ar;
			UpdateTabPageButtons();
			UpdateButtonUrls();
		}

		private void LabelBasket_MouseUp(object sender, MouseButtonEventArgs e)
		{
			SelectedTab = TabPageTypes.Basket;
			UpdateTabPageButtons();
			UpdateButtonUrls();
		}

		private void ImageGooglePlay_MouseUp(object sender, MouseButtonEventArgs e)
		{
			VisitWebUrl(UrlAndroidApp);
		}
		private void ImageAppStore_MouseUp(object sender, MouseButtonEventArgs e)
		{
			VisitWebUrl(UrlAppleApp);
		}
		#endregion

		#region Methods
		public void SetTextBlockPinCodeText(string pinCode)
		{
			PinCodeTextBlock.Text = AppendWhitespacesToPinCode(pinCode);
		}

		/// <summary>
		/// Called after SessionId changes or after Init has reset the logo.
		/// </summary>
		public void SetQrCodeImageSource()
		{
			ShowSessionQrCode();
		}

		private void ShowSessionQrCode()
		{
			// The skin's QR_Basket picture set by Init stays until the session has a QR code.
			var qrCode = ViConnectManager.GetSessionQRCode(ViConnectManager.SessionId);
			if (qrCode != null)
				LogoImageView.Source = qrCode.ToImageSource();
		}

		/// <summary>
		/// Copies whatever LogoImageView holds, which is the skin logo if no session QR code has
		/// been shown yet.
		/// </summary>
		private void ShowQrCodeEnlarged()
		{
			// The QR code is shown enlarged in the shared QR window, which hides itself again.
			var qrWindow = SystemDialogController.Instance.QrImageContainerControl;
			qrWindow.qrImage.Source = LogoImageView.Source;
			qrWindow.Show();
			qrWindow.Activate();
		}

		public string GetTextBoxPinCodeText()
		{
			return TextBoxPinCode.Text;
		}

		public void SetTextBoxPinCodeText(string value)
		{
			TextBoxPinCode.Text = value;
		}

		public void SetProgressBarVisibility(bool isVisible)
		{
			ProgressBarPinCodeLoading.Visibility = isVisible
				? Visibility.Visible
				: Visibility.Hidden;
		}

		/// <summary>
		/// Groups the characters in pairs without a trailing space; pinCode must not be null. For
		/// "123456": a space follows index 1 (next 2) and index 3 (next 4), but not index 5,
		/// because next 6 is not below the length, giving "12 34 56". "12345" gives "12 34 5" and
		/// an empty string stays empty.
		/// </summary>
		private string AppendWhitespacesToPinCode(string pinCode)
		{
			var result = string.Empty;
			for (var i = 0; i < pinCode.Length; i++)
			{
				var digit = pinCode[i];
				var nextIndex = i + 1;
				var whitespace = " ";
				result = nextIndex < pinCode.Length && nextIndex % 2 == 0
					? result + $"{digit}{whitespace}"
					: result + $"{digit}";
			}
			return result;
		}


		private async void TextBlockConnect_Click(object sender, MouseButtonEventArgs e)
		{
			// Text that does not parse as an int, or that maps to no session id, empties the box.
			// The displayed code is the parsed number, so "007" is looked up and shown as "7".
			if (int.TryParse(TextBoxPinCode.Text, out var shortCode))
			{
				var sessionId = await ViConnectManager.GetSessionIdByShortCode(shortCode.ToString());
				if (!string.IsNullOrEmpty(sessionId))
				{
					SetProgressBarVisibility(true);

					ViConnectManager.SessionId = sessionId;

					SetTextBlockPinCodeText(shortCode.ToString());
					SetQrCodeImageSource();
				}
				else
				{
					SetTextBoxPinCodeText(string.Empty);
				}
			}
			else
			{
				SetTextBoxPinCodeText(string.Empty);
			}
		}

		/// <summary>
		/// The help link carries the current language, product name and version as query values.
		/// Any exception, including one from starting the browser, is reported rather than thrown.
		/// </summary>
		private void OnLabelHowToUse_Click(object sender, EventArgs e)
		{
			try
			{
				var currentLanguage = Get.PritezaSettings.CurrentUserSettings.CurrentLanguage;
				var productName = ProductVersionInfo.ProductName;
				var productVersion2 = ProductVersionInfo.ProductVersion;
				var url = "http://vendor-site.example/QR" + "?language=" + currentLanguage + "&productName=" + productName + "&version=" + productVersion2;
				VisitWebUrl(url);
			}
			catch (Exception ex)
			{
				ErrorManager.Report("ViConnectView.OnLabelHowToUse_Click", "Error accessing web page", ex);
			}
		}

		/// <summary>
		/// Process.Start hands the address to the system, which opens it in the default handler.
		/// </summary>
		private void VisitWebUrl(string url)
		{
			Process.Start(url);
		}

		/// <summary>
		/// Both tabs are reset to the inactive look first, so only the selected one ends up bold
		/// with the active border.
		/// </summary>
		public void UpdateTabPageButtons()
		{
			LabelAr.FontWeight = FontWeights.Regular;
			LabelBasket.FontWeight = FontWeights.Regular;

			ButtonAr.BorderBrush = ColorSchemaBrushes.ButtonHoverColorBrush;
			ButtonBasket.BorderBrush = ColorSchemaBrushes.ButtonHoverColorBrush;

			switch (SelectedTab)
			{
				case TabPageTypes.Ar:
					LabelAr.FontWeight = FontWeights.Bold;
					ButtonAr.BorderBrush = ColorSchemaBrushes.ActiveControlBrush;
					break;
				case TabPageTypes.Basket:
					LabelBasket.FontWeight = FontWeights.Bold;
					ButtonBasket.BorderBrush = ColorSchemaBrushes.ActiveControlBrush;
					break;
			}

			// Each tab change replays a 500 ms fade of both badges from half to full opacity. One
			// animation object drives both.
			var doubleAnimation = new DoubleAnimation(0.5, 1, TimeSpan.FromMilliseconds(500));
			ImageAppStoreView.BeginAnimation(OpacityProperty, doubleAnimation);
			ImageGooglePlayView.BeginAnimation(OpacityProperty, doubleAnimation);
		}

		private void UpdateButtonUrls()
		{
			// Any other SelectedTab value leaves the previous URLs in place.
			switch (SelectedTab)
			{
				case TabPageTypes.Ar:
					UrlAndroidApp = PritezaAppLink;
					UrlAppleApp = PritezaAppAppStoreLink;
					break;
				case TabPageTypes.Basket:
					UrlAndroidApp = PritezaBasketAppLink;
					UrlAppleApp = PritezaBasketAppLinkAppStoreLink;
					break;
			}
		}

		private void BorderQrCode_MouseDown(object sender, MouseButtonEventArgs e)
		{
			ShowQrCodeEnlarged();
		}
		#endregion
	}
}
