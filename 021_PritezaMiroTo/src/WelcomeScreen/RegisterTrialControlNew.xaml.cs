/*
 * A WPF login window that checks the email and password, logs in through OnlineVersionOperation,
 * and hides itself on success after setting CanRunProgram. The password lives in a PasswordBox
 * with a plain TextBox twin; the show-password button swaps which one is visible, and a
 * TextChanged handler copies the twin's text back. Stored license credentials prefill the fields
 * when the window is shown and after registration. Closing, Escape and the close button all go
 * through HideWindow, which cancels any attached TokenSource and hides the window.
 */
using System;
using System.Drawing;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using Priteza.Framework;
using static Priteza.Framework.Get;
using Priteza.Utils.WPF;
using Priteza.MiroTo.OnlineServices;
using Priteza.MiroTo.OnlineServices.ServerProtection;

using Brushes = System.Windows.Media.Brushes;

namespace Priteza.MiroTo.WelcomeScreen;

/// <summary>
/// Interaction logic for RegisterTrialControlNew.xaml
/// </summary>
public partial class RegisterTrialControlNew : Window
{
    /// <summary>
    /// Browser form for registration and password reset. It is made on first use and reused until
    /// it is disposed.
    /// </summary>
    private RegisterPortalUserWebBrowserChromiumForm m_cashedForm;

    public double NonDpiScaledWidth { get; set; }

    public double NonDpiScaledHeight { get; set; }

    public bool CanRunProgram { get; set; }

    public RegisterTrialControlNew()
    {
        InitializeComponent();
        LayoutUtils.CompensateDpiScaling(this, m_mainGrid);

        IsVisibleChanged += OnWelcomeTrialControl_VisibleChanged;

        // Loads the skin images, including the Uppercase image, which serves as the Caps Lock
        // indicator.
        InitSkinResources();

        if (PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBraverexOrWelrirel())
        {
            TextBlockRegister.Visibility = Visibility.Collapsed;
            TextBlockForgotPassword.Visibility = Visibility.Hidden;
        }

        SkinManager.SkinThemeChanged += OnSkinManager_SkinThemeChanged;
    }

    private void OnSkinManager_SkinThemeChanged(object sender, EventArgs e)
    {
        InitSkinResources();
    }

    private void InitSkinResources()
    {
        m_imageClose.Source = SkinManager.GetImageById("WellcomeScreen\\Close_Button.png").ToImageSource();
        m_imagetopBGLeft.Source = SkinManager.GetImageById("WellcomeScreen\\Wave_.png").ToImageSource();
        m_imagetopUpperCase.Source = SkinManager.GetImageById("WellcomeScreen\\Uppercase.png").ToImageSource();
    }

    protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
    {
        HideWindow();
    }

    private void OnWelcomeTrialControl_VisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        if (!IsVisible)
        {
            return;
        }

        Icon = ToImageSource(SkinManager.GetIconById("MainApp.ico", 32));

        InitSkinResources();

        // Prefills from the stored license only when an account name exists and the email box is
        // empty. Text the user has already typed is therefore not overwritten on a later show.
        if (!string.IsNullOrEmpty(PritezaSettings.LicenseAccountName))
        {
            if (string.IsNullOrEmpty(m_textBlockEmail.Text))
            {
                m_textBlockEmail.Text = PritezaSettings.GetLicensePriteza360AccountName();
                m_textBlockPassword.Password = PritezaSettings.GetLicensePriteza360AccountPassword();
            }
        }

        Topmost = false;

        // 0x14 is the Win32 virtual-key code for Caps Lock. The value is non-zero when either its
        // toggle bit or its pressed bit is set.
        bool isCapsLockActive = (((ushort)GetKeyState(0x14)) & 0xffff) != 0;
        m_imagetopUpperCase.Visibility = isCapsLockActive ? Visibility.Visible : Visibility.Collapsed;
    }

    public static ImageSource ToImageSource(Icon icon)
    {
        ImageSource imageSource = Imaging.CreateBitmapSourceFromHIcon(
            icon.Handle,
            Int32Rect.Empty,
            BitmapSizeOptions.FromEmptyOptions());

        return imageSource;
    }

    [DllImport("user32.dll")]
    public static extern short GetKeyState(int keyCode);

    /// <summary>
    /// Attached by the owner of the window. Every call to HideWindow cancels it.
    /// </summary>
    public CancellationTokenSource TokenSource { get; set; }

    private void OnButtonClose_Click(object sender, RoutedEventArgs e)
    {
        HideWindow();
    }

    private void HideWindow()
    {
        if (TokenSource != null)
        {
            TokenSource.Cancel();
        }

        Hide();
    }

    public void ShowErrorMessage(string text)
    {
        // Only the text changes here, so the colour set in the layout is used.
        m_textBlock.Text = text;
    }

    private void OnTextBlocSizeChanged(object sender, SizeChangedEventArgs e)
    {
        if (!e.HeightChanged)
        {
            return;
        }

        // Skips the first layout pass, where the old height is 0. Without this, the window would
        // grow by the block's full initial height. For example, 0 to 30 is ignored, but 30 to 50
        // adds 20.
        if (e.PreviousSize.Height == 0.0)
        {
            return;
        }

        Height += (e.NewSize.Height - e.PreviousSize.Height);
    }

    private void WelcomeScreenControl_OnKeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Escape)
        {
            HideWindow();
        }
    }

    private bool ValidateData()
    {
        // The user name is trimmed before it is checked. The password is checked as entered.
        string userName = m_textBlockEmail.Text.Trim();
        bool emailIsValid = Priteza360Helper.IsValideEmailArgument(userName);
        // Beta builds also accept an internal login ID when the text is not a valid email.
        if (!emailIsValid && ProductVersionInfo.IsBetaProduct())
        {
            emailIsValid = Priteza360Helper.IsLoginAsIntenalID(userName);
        }
        if (!emailIsValid)
        {
            return false;
        }

        string password = m_textBlockPassword.Password;
        // IsNullOrWhiteSpace already covers empty, so a password made only of spaces fails.
        if (string.IsNullOrWhiteSpace(password) || string.IsNullOrEmpty(password))
        {
            return false;
        }

        return true;
    }

    private void OnButtonLogin_Click(object sender, RoutedEventArgs e)
    {
        Login();
    }

    private void Login()
    {
        PritezaSettings.PriteZa360AccounIsLoggedIn = false;

        if (!ValidateData())
        {
                string errorMessage = Priteza.MiroTo.ControlsStrings.USER_NAME_OR_PASSWORD_IS_NOT_VALID;
                if (PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBraverexOrWelrirel()) {
                errorMessage += "\n" + Priteza.MiroTo.ControlsStrings.PLEASE_CONTACT_TECHNICAL_SUPPORT;
                }
                // Marks all three inputs red, including the visible password twin, whichever of
                // the two is on screen.
                m_textBlockEmail.BorderBrush = Brushes.Red;
                m_textBlockPassword.BorderBrush = Brushes.Red;
                m_textBlockPasswordVisible.BorderBrush = Brushes.Red;

                ShowErrorMessage(errorMessage);
                return;
        }

        string error = string.Empty;
        // Login runs on the UI thread under a wait cursor. A null or empty result means success;
        // any other string is the message to show.
        using (new Priteza.Framework.Util.WaitCursor())
        {
            error = OnlineVersionOperation.Login(m_textBlockEmail.Text, m_textBlockPassword.Password);
        }

        if (string.IsNullOrEmpty(error))
        {
            // Set before HideWindow, so the owner sees true once the window is hidden.
            CanRunProgram = true;
            HideWindow();
        }
        else
        {
            ShowErrorMessage(error);
        }
    }

    private void OnTextBlockRegister_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        PritezaSettings.PriteZa360AccounIsLoggedIn = false;

        // ShowDialog blocks, so the refill below runs after the browser form closes and picks up
        // credentials that registration stored.
        ShowWebBrowser("Register-full");

        if (!string.IsNullOrEmpty(PritezaSettings.GetLicensePriteza360AccountName()))
        {
            m_textBlockEmail.Text = PritezaSettings.GetLicensePriteza360AccountName();
            m_textBlockPassword.Password = PritezaSettings.GetLicensePriteza360AccountPassword();
        }
    }

    private void OnTextBlockProxySettings_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        ProxySettingsWindow proxySettings = new ProxySettingsWindow();
        proxySettings.ShowDialog();

        // A null or false dialog result leaves the current default proxy unchanged.
        if (proxySettings.DialogResult != null)
        {
            if (proxySettings.DialogResult.Value)
            {
                if (PritezaSettings.UseCustomProxy)
                {
                    WebProxy proxy = new WebProxy(PritezaSettings.ProxyHost, PritezaSettings.ProxyPort);
                    ICredentials myCreads = new NetworkCredential(PritezaSettings.ProxyUserName, PritezaSettings.ProxyPassword);
                    proxy.Credentials = myCreads;
                    // Sets the default proxy for the whole process, so later WebRequest-based
                    // calls use this host and these credentials.
                    WebRequest.DefaultWebProxy = proxy;
                }
                else
                {
                    // Null as the default means WebRequest-based calls use no proxy.
                    WebRequest.DefaultWebProxy = null;
                }
            }
        }
    }

    /// <summary>
    /// Opens the portal page named by redirectTo ("Register-full", "FogotPassword") in the
    /// registration browser form, made on first use and kept in m_cashedForm for the next call.
    /// </summary>
    private void ShowWebBrowser(string redirectTo)
    {
        // A form that was disposed after an earlier close is replaced instead of reused.
        if (m_cashedForm == null || m_cashedForm.IsDisposed)
        {
            m_cashedForm = new RegisterPortalUserWebBrowserChromiumForm();
        }
        m_cashedForm.RedirectTo = redirectTo;
        m_cashedForm.ShowDialog();
    }

    private void OnTextBlockForgotPassword_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        PritezaSettings.PriteZa360AccounIsLoggedIn = false;

        ShowWebBrowser("FogotPassword");
    }


    private void OnTextBlockPassword_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Return)
        {
            Login();

            // Handled stops any other handler from acting on this Enter.
            e.Handled = true;
        }
    }

    private void OnTextBlockEmail_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Return)
        {
            // Enter in the email box does not log in. It moves focus to whichever password box is
            // visible.
            e.Handled = true;

            if (m_textBlockPasswordVisible.Visibility == Visibility.Visible)
            {
                m_textBlockPasswordVisible.Focus();
            }

            if (m_textBlockPassword.Visibility == Visibility.Visible)
            {
                m_textBlockPassword.Focus();
            }

        }
    }

    private void OnShowPasswordButton_Click(object sender, RoutedEventArgs e)
    {
        // A null IsChecked counts as unchecked, so the masked box is shown.
        var isPasswordShown = m_ButtonShowPassword.IsChecked.HasValue && m_ButtonShowPassword.IsChecked.Value;
        if (isPasswordShown)
        {
            // Copies the password into the twin before showing it. Setting Text also fires the
            // TextChanged handler, which writes the same value back to the PasswordBox.
            m_textBlockPasswordVisible.Text = m_textBlockPassword.Password;
            m_textBlockPassword.Visibility = Visibility.Collapsed;
            m_textBlockPasswordVisible.Visibility = Visibility.Visible;
        }
        else
        {
            // No copy is needed when hiding, because the TextChanged handler has kept the
            // PasswordBox in step with every edit.
            m_textBlockPasswordVisible.Visibility = Visibility.Collapsed;
            m_textBlockPassword.Visibility = Visibility.Visible;
        }
    }

    private void OnWindowMain_PreviewKeyUp(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Capital)
        {
            // Read on key up, so the indicator follows the Caps Lock state after the toggle.
            bool isCapsLockActive = ((ushort)GetKeyState(0x14) & 0xffff) != 0;
            m_imagetopUpperCase.Visibility = isCapsLockActive ? Visibility.Visible : Visibility.Collapsed;
        }
    }

    private void OnTextBlockPasswordVisible_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
    {
        // Keeps the PasswordBox in step with the plain twin, so ValidateData and Login, which read
        // Password, see edits typed while the password was shown.
        m_textBlockPassword.Password = m_textBlockPasswordVisible.Text;
    }
}
