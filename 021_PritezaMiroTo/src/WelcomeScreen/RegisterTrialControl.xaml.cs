/*
 * A WPF login window with skinned images, a Caps Lock warning, login handling, links that open a
 * browser form for registration and password reset, and a proxy dialog. Closing, the close button
 * and Escape all go through HideWindow, so the window is hidden rather than destroyed. HideWindow
 * also cancels any TokenSource a caller has attached. A successful Login sets CanRunProgram before
 * hiding, so the owner can read the result once the window is gone.
 */
using System;
using System.Drawing;
using System.Globalization;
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
using Priteza.MiroTo.OnlineServices.ServerProtection;

using Brushes = System.Windows.Media.Brushes;

namespace Priteza.MiroTo.WelcomeScreen;

/// <summary>
/// Interaction logic for RegisterTrialControl.xaml
/// </summary>
public partial class RegisterTrialControl : Window
{
    /// <summary>
    /// The registration browser form, made by the first ShowWebBrowser and reused after it.
    /// </summary>
    private RegisterPortalUserWebBrowserChromiumForm m_cashedForm;

    public double NonDpiScaledWidth { get; set; }

    public double NonDpiScaledHeight { get; set; }

    /// <summary>
    /// Set to true only in Login, when no error comes back, just before the window hides.
    /// </summary>
    public bool CanRunProgram { get; set; }

    public RegisterTrialControl()
    {
        InitializeComponent();
        LayoutUtils.CompensateDpiScaling(this, m_mainGrid);

        IsVisibleChanged += OnWelcomeTrialControl_VisibleChanged;

        InitSkinResources();

        // For these customers the Register link is collapsed and frees its space. Forgot Password
        // is only hidden, so it keeps its place in the layout.
        if (PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBraverexOrWelrirel())
        {
            TextBlockRegister.Visibility = Visibility.Collapsed;
            TextBlockForgotPassword.Visibility = Visibility.Hidden;
        }

        // The subscription is to a static event, so the window reloads its images whenever the
        // skin theme changes.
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
    }

    protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
    {
        HideWindow();
    }

    private void OnWelcomeTrialControl_VisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        // Refreshes only when the window becomes visible, and does so on every show.
        if (!IsVisible)
        {
            return;
        }
        Icon = ToImageSource(SkinManager.GetIconById("MainApp.ico", 32));

        InitSkinResources();
        Topmost = false;

        // 0x14 is the Win32 virtual-key code for Caps Lock. The result is non-zero when either the
        // toggle bit (low) or the pressed bit (high) of GetKeyState is set.
        bool isCapsLockActive = (((ushort)GetKeyState(0x14)) & 0xffff) != 0;
        m_textBlockCapsLock.Visibility = isCapsLockActive ? Visibility.Visible : Visibility.Collapsed;

        var margin = m_textBlockCapsLock.Margin;
        var currentFromatedText = new FormattedText(
            m_textBlockCapsLock.Text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
            new Typeface(
                m_textBlockCapsLock.FontFamily, m_textBlockCapsLock.FontStyle,
                m_textBlockCapsLock.FontWeight, m_textBlockCapsLock.FontStretch),
            m_textBlockCapsLock.FontSize, Brushes.Black, new NumberSubstitution(), 1.0);

        // Moves the warning text left by its own rendered width plus 10. For example, text 120
        // units wide gets a left margin of -130. The other sides keep their margins.
        m_textBlockCapsLock.Margin = new Thickness(-currentFromatedText.Width - 10, margin.Top, margin.Right, margin.Bottom);
    }

    public static ImageSource ToImageSource(Icon icon)
    {
        // Int32Rect.Empty takes the whole icon image, so the bitmap has the icon's full size.
        ImageSource imageSource = Imaging.CreateBitmapSourceFromHIcon(
            icon.Handle,
            Int32Rect.Empty,
            BitmapSizeOptions.FromEmptyOptions());

        return imageSource;
    }

    [DllImport("user32.dll")]
    public static extern short GetKeyState(int keyCode);

    /// <summary>
    /// Attached by the owner of the window. Every call to HideWindow cancels it, which signals
    /// anything waiting on its token.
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

        // Hide keeps the window object alive so it can be shown again, and the visibility handler
        // then runs again.
        Hide();
    }

    public void ShowErrorMessage(string text)
    {
        // The red colour stays on the block after this call. Later messages therefore also show in
        // red.
        m_textBlock.Foreground = Brushes.Red;
        m_textBlock.Text = text;
    }

    private void OnTextBlocSizeChanged(object sender, SizeChangedEventArgs e)
    {
        if (!e.HeightChanged)
        {
            return;
        }
        // The window grows or shrinks by the same amount as the text block. For example, a block
        // that goes from 40 to 60 units high makes the window 20 units taller.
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
        return true;
    }

    private void OnButtonLogin_Click(object sender, RoutedEventArgs e)
    {
        Login();
    }

    private void Login()
    {
        // Clears the logged-in flag before any check, so a failed attempt leaves it false.
        PritezaSettings.PriteZa360AccounIsLoggedIn = false;

        if (!ValidateData())
        {
            string errorMessage = Priteza.MiroTo.ControlsStrings.USER_NAME_OR_PASSWORD_IS_NOT_VALID;
            // These customers get an extra line pointing them to technical support.
            if (PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBraverexOrWelrirel())
            {
                errorMessage += "\n" + Priteza.MiroTo.ControlsStrings.PLEASE_CONTACT_TECHNICAL_SUPPORT;
            }
            ShowErrorMessage(errorMessage);
            return;
        }

        string error = string.Empty;
        using (new Priteza.Framework.Util.WaitCursor())
        {

        }

        if (string.IsNullOrEmpty(error))
        {
            // Set before HideWindow, so the flag is already true when the window is hidden.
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

        // ShowDialog is modal, so the lines below run only after the browser form is closed.
        ShowWebBrowser("Register-full");

        if (string.IsNullOrEmpty(PritezaSettings.LicenseAccountName))
        {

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
                    // calls go through this host with these credentials.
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
        // A form that was disposed after an earlier close is replaced with a new one rather than
        // reused.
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

            // Marks the key as handled so no other handler acts on this Enter.
            e.Handled = true;
        }
    }

    private void OnTextBlockEmail_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Return)
        {

        }
    }

    private void OnShowPasswordButton_Click(object sender, RoutedEventArgs e)
    {
        // A null IsChecked counts the same as unchecked.
        var isPasswordShown = m_ButtonShowPassword.IsChecked.HasValue && m_ButtonShowPassword.IsChecked.Value;
        if (isPasswordShown)
        {

        }
        else
        {

        }
    }

    private void OnTextBlockPassword_PasswordChanged(object sender, RoutedEventArgs e)
    {

    }

    private void OnWindowMain_PreviewKeyUp(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Capital)
        {
            // Read on key up, so the state reflects the Caps Lock toggle that was just made.
            bool isCapsLockActive = (((ushort)GetKeyState(0x14)) & 0xffff) != 0;
            m_textBlockCapsLock.Visibility = isCapsLockActive ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
