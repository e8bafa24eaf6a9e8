/*
 * Popup window that shows the current user's name, customer ID, Priteza360 e-mail, avatar and
 * support expiry. It closes itself when it loses focus, on Escape, or on a border click. Fill
 * sizes the window for the login state and starts a background thread that fetches the support
 * date and posts it back to the UI thread. The avatar comes from a single static URL-to-image
 * cache shared by every instance, and logging out clears that cache. Callers read UpdateInfo after
 * the window closes; it is true only after a sign-out.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing.Imaging;

using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

using Priteza.Utils.WPF;
using Priteza.Framework;
using Priteza.MiroTo.OnlineServices;
using System.Threading;
using System.Windows.Media.Imaging;
using System.Windows.Controls;

using System.Windows.Interop;
using static Priteza.Framework.Get;
using Priteza.Framework.Util;
using Priteza.Framework.Diagnostics;

namespace Priteza.MiroTo.WelcomeScreenNew
{
    /// <summary>
    /// Interaction logic for UserInfoControl.xaml
    /// </summary>
    public partial class UserInfoControl : Window
    {
        #region Public fields

        /// <summary>
        /// One-entry cache of the last avatar loaded, keyed by URL. It is static, so it outlives
        /// any single window.
        /// </summary>
        private static KeyValuePair<string, System.Windows.Media.ImageSource>? m_cachedImage = null;
        
        /// <summary>
        /// Reset to false by each Fill and set to true only by sign-out, so the opener knows
        /// whether to refresh its own display.
        /// </summary>
        public bool UpdateInfo { get; private set; }

        #endregion

        #region Constructor

        public UserInfoControl()
        {
            InitializeComponent();
            Deactivated += new EventHandler(UserInfoControl_Deactivated);

            InitSkinResources();
        }

        #endregion

        #region Public methods

        public void InitSkinResources()
        {
            m_avatarImage.ImageSource = WpfImageUtils.ToImageSource(Framework.Get.SkinManager.GetImageById("WellcomeScreen\\Avatar-Default.png"));
        }

        public void Fill(bool enable = false)
        {
            // A true argument disables the name, avatar and support areas; false leaves their
            // enabled state as it is.
            if (enable)
            {
                m_userNameLabel.IsEnabled = false;
                m_avatarBorder.IsEnabled = false;
                m_supportStackPanel.IsEnabled = false;
            }

            m_supportImage.Source = null;

            UpdateInfo = false;

            if (Priteza360Helper.PriteZa360AccountIsLoggedIn())
            {
                m_emailLabel.Content = PritezaSettings.GetLicensePriteza360AccountName();
                // Logged-in accounts get 50 extra pixels (280 rather than 230) to fit the e-mail
                // line. The border stays 6 pixels shorter than the window.
                Height = 280;
                m_border.Height = 274;
            }
            else
            {
                Height = 230;
                m_border.Height = 224;
            }

            // For these customer IDs the compact 230 height wins, even when an account is logged
            // in.
            if (PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivalia() ||
                PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsPelvabex() ||
                PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBraverexOrWelrirel())
			{
                Height = 230;
                m_border.Height = 224;
            }

            m_customerIDLabel.Content = FrameworkStrings.CUSTOMER_ID + ": " + PritezaSettings.CurrentUserSettings.CurrentCustomerID;
            m_settingsTextBlock.IsEnabled = Priteza360Helper.PriteZa360AccountIsLoggedIn();

            m_userNameLabel.Content = PritezaSettings.CurrentUserSettings.CurrentName;

            // The expiry lookup runs off the UI thread so Fill returns at once. A background
            // thread will not keep the application alive.
            Thread t = new Thread(ShowSupportExpirationDate);
            t.IsBackground = true;
            t.Start();

            if (!String.IsNullOrEmpty(PritezaSettings.CurrentUserSettings.UserAvatarUrl))
            {
                m_avatarImage.ImageSource = GetThumbnail(PritezaSettings.CurrentUserSettings.UserAvatarUrl);
            }
            else
            {
                m_avatarImage.ImageSource = WpfImageUtils.ToImageSource(Framework.Get.SkinManager.GetImageById("WellcomeScreen\\Avatar-Default.png"));
            }

            m_textBoxLogout.Text		 = ControlsStrings.SIGN_OUT;
            m_settingsTextBlock.Text	 = ControlsStrings.PRITEZA360_ACCOUNT_SETTINGS;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Returns the cached image when the URL matches the cached key. Otherwise it starts a new
        /// BitmapImage load from the absolute URL, bypassing WPF's image cache, and caches it. An
        /// empty or invalid URL gives a 1x1 placeholder, which is not cached.
        /// </summary>
        public ImageSource GetThumbnail(String imageUrl)
        {
            if (m_cachedImage != null)
            {
                if (m_cachedImage.Value.Key == imageUrl)
                {
                    return m_cachedImage.Value.Value;
                }
            }

            BitmapImage result = new BitmapImage();
            if (!String.IsNullOrEmpty(imageUrl))
            {
                try
                {
                    result.BeginInit();
                    result.CreateOptions = BitmapCreateOptions.IgnoreImageCache;
                    result.UriSource = new Uri(imageUrl, UriKind.Absolute);
                    result.EndInit();
                    // The cache entry is replaced before the caller gets the image, so a later
                    // call with the same URL reuses this BitmapImage.
                    m_cachedImage = new KeyValuePair<string, ImageSource>(imageUrl, result);
                }
                catch (Exception)
                {
                    System.Drawing.Image img = new System.Drawing.Bitmap(1, 1);
                    return WpfImageUtils.ToImageSource(img);
                }
            }
            else
            {
                System.Drawing.Image img = new System.Drawing.Bitmap(1, 1);
                return WpfImageUtils.ToImageSource(img);
            }

            return result;
        }

        private void ShowSupportExpirationDate()
        {
            DateTime supportDate = ActivationHelper.GetSupportExpirationDate(false);
            // UI elements may only be touched on the dispatcher thread, so the text and icon
            // updates are posted there.
            Dispatcher.BeginInvoke((Action)(() =>
            {
                m_supportTextBlock.Text = ControlsStrings.SUPPORT_DATE_TILL + "\n\n" + supportDate.ToLongDateString();

                // A date later than now gets the check icon; today's past time or any earlier date
                // gets the close icon.
                if (supportDate > DateTime.Now)
                {
                    m_supportImage.Source = WpfImageUtils.ToImageSource(Framework.Get.SkinManager.GetImageById("WellcomeScreen\\Check-Circle.png"));
                }
                else
                {
                    m_supportImage.Source = WpfImageUtils.ToImageSource(Framework.Get.SkinManager.GetImageById("WellcomeScreen\\Close-Circle.png"));
                }
            }), null);
        }

        #endregion

        #region Event handling

        private void UserInfoControl_Deactivated(object sender, EventArgs e)
        {
            // Acts as popup behaviour: clicking elsewhere dismisses the window. The IsVisible test
            // skips windows that are already hidden.
            if (IsVisible)
            {
                Close();
            }
        }

        private void OnLogOutTextBlock_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            using (new WaitCursor())
            {
                Priteza360Helper.SingOutPriteZa360Account(true);
            }
            // Cleared so the next login loads the new user's avatar rather than the signed-out
            // one.
            m_cachedImage = null;
            UpdateInfo = true;
            Close();
        }

        private void OnAccountSettingsTextBlock_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                // Any failure to open the profile URL is silently ignored.
                Process.Start(PritezaSettings.CurrentUserSettings.UserProfileUrl);
            }
            catch { }
        }

        private void Border_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Close();
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                Close();
            }
        }

        #endregion
    }
}
