/*
 * Drives the online-license sign-in at start-up. ShowLoginOrWelcomeDialog picks given or stored
 * credentials and calls Login. Depending on the license type and the returned message, it then
 * shows the welcome screen or the register/trial dialog, hiding the splash screen around each
 * dialog. Login wraps LoginInternal with one retry under a different WCF security mode and turns
 * any exception into a message string. LoginInternal sends the credentials and session activity to
 * the protection server, copies the reply into PritezaSettings and the add-on table, and sets the
 * static state the dialogs read afterwards. AfterLoginSucceded and GetErrorMessageFromLoginInfo
 * act on and describe the server's error code, and Logout clears the state and stored credentials.
 */
using System;
using System.ServiceModel.Security;
using Priteza.Framework.AddOn;
using Priteza.Framework.Coding;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Diagnostics.Analyser;
using static Priteza.Framework.Get;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.MiroTo.WelcomeScreen;
using WPFControls.UpdatesManager;
using LoginInfo = Priteza.Web.Services.Model.LoginInfo;

using Strings = Priteza.MiroTo.ControlsStrings;
namespace Priteza.MiroTo.OnlineServices.ServerProtection
{
    public partial class OnlineVersionOperation
    {
        /// <summary>
        /// License type from the last server reply; LoginInternal sets it and
        /// ShowLoginOrWelcomeDialog compares it to 10. Being static, it keeps its previous value (0
        /// at start) when a login attempt throws before the reply arrives.
        /// </summary>
        private static int LicenseTypeID { get; set; }
        
        /// <summary>
        /// True only when the last server reply had error code 0; Logout resets it to false.
        /// </summary>
        public static bool UserIsAuthenticated { get; private set; }
        /// <summary>
        /// Full reply of the last login; nulled at the start of each LoginInternal and in Logout,
        /// and read by ShowWelcomeScreen for its error code.
        /// </summary>
        private static LoginInfo SessionLoginInfo { get; set; }
       
        /// <summary>
        /// Returns whether the program may run. If either argument is empty, both fall back to the
        /// stored license account name and password, so a caller passing only a login still uses
        /// the saved pair.
        /// </summary>
        public static bool ShowLoginOrWelcomeDialog(string login, string password)
        {
            bool retVal;
            if (string.IsNullOrEmpty(login) || string.IsNullOrEmpty(password))
            {
                login = PritezaSettings.LicenseAccountName;
                password = PritezaSettings.LicenseAccountPassword;
            }

            // Still no complete pair: no server call is made and the user goes straight to the
            // register/trial dialog with no message.
            if (string.IsNullOrEmpty(login) || string.IsNullOrEmpty(password))
            {

                try
                {
                    // The splash screen is hidden while the modal dialog is open, and the finally
                    // block restores it even if the dialog throws.
                    Priteza.Framework.Get.UIManager.SetSplashScreenVisibility(false);
                    retVal = ShowRegisterTrialControlNew();
                }
                finally
                {
                    Priteza.Framework.Get.UIManager.SetSplashScreenVisibility(true);
                }
            }
            else
            {
                // Login returns exceptions as text: errorMessage is empty on success (error code
                // 0) and otherwise holds the server error text or the exception message.
                var errorMessage = Login(login, password);
                // The license-type check comes before the error check, so a license type of 10
                // gets the welcome screen even when the login succeeded; the message is passed on
                // for the login dialog it may open.
                if (LicenseTypeID == 10)
                {

                    try
                    {
                        Priteza.Framework.Get.UIManager.SetSplashScreenVisibility(false);
                        retVal = ShowWelcomeScreen(errorMessage);
                    }
                    finally
                    {
                        Priteza.Framework.Get.UIManager.SetSplashScreenVisibility(true);
                    }
                }
                else if (!string.IsNullOrEmpty(errorMessage))
                {
                    try
                    {
                        Priteza.Framework.Get.UIManager.SetSplashScreenVisibility(false);
                        retVal = ShowRegisterTrialControlNew(errorMessage);
                    }
                    finally
                    {
                        Priteza.Framework.Get.UIManager.SetSplashScreenVisibility(true);
                    }
                }
                else
                {
                    // Reached only with an empty message, so this returns true.
                    return string.IsNullOrEmpty(errorMessage);
                }
            }

            return retVal;
        }
        /// <summary>
        /// Shows the full-screen welcome dialog on the initial main-form screen and returns whether
        /// the program may run. The parameter carries the login error text, which is forwarded if
        /// the user asks for the login dialog. It reads SessionLoginInfo, so it relies on a
        /// completed LoginInternal.
        /// </summary>
        static bool ShowWelcomeScreen(string login)
        {
            WelcomeTrialControl welcomeTrialControl = new WelcomeTrialControl();
            // Error code 140 marks the welcome control as blocked before SetTextBlock runs.
            if(SessionLoginInfo.ErrorCode == 140)
            {
                welcomeTrialControl.IsAppBlocked = true;
                welcomeTrialControl.SetTextBlock();
            }
            System.Drawing.Rectangle bounds = Priteza.Framework.UI.UIManager.GetInitialMainformScreen().Bounds;

            // Sized to the raw screen bounds through the non-DPI-scaled properties and placed at
            // that screen's own top-left corner.
            welcomeTrialControl.NonDpiScaledWidth = bounds.Width;
            welcomeTrialControl.NonDpiScaledHeight = bounds.Height;
            welcomeTrialControl.Left = bounds.Left;
            welcomeTrialControl.Top = bounds.Top;

            welcomeTrialControl.Activate();
            welcomeTrialControl.Topmost = true;
            welcomeTrialControl.Focus();
            // ShowDialog blocks until the user closes the welcome control; its ShowLoginDialog and
            // CanRunProgram properties are read afterwards.
            welcomeTrialControl.ShowDialog();
            welcomeTrialControl.Close();
            // Asking to log in chains into the register/trial dialog, whose result replaces the
            // welcome control's CanRunProgram.
            if (welcomeTrialControl.ShowLoginDialog)
            {
                return ShowRegisterTrialControlNew(login);
            }
            return welcomeTrialControl.CanRunProgram;
        }
        /// <summary>
        /// Shows the modal register/trial dialog, optionally with an error text, and returns its
        /// CanRunProgram. The default empty string means no message is shown.
        /// </summary>
        static bool ShowRegisterTrialControlNew(string login = "")
        {
            RegisterTrialControlNew hhh = new RegisterTrialControlNew();
            System.Drawing.Rectangle bounds = Priteza.Framework.UI.UIManager.GetInitialMainformScreen().Bounds;
            hhh.Activate();
            hhh.Topmost = true;
            hhh.Focus();
            // Fixed 768 by 512 size, centered on the initial main-form screen.
            int formWidth = 768;
            int formHeight = 512;
            hhh.Width = (double)formWidth;
            hhh.Height = (double)formHeight;
            // Each screen bound is divided by the factor CompensateDpi(1.0) to bring it into the
            // window's units before centering. For example, with a factor of 1.5 on a 1920 by 1080
            // screen at the origin: Left = (1280 - 768) / 2 = 256 and Top = (720 - 512) / 2 = 104.
            hhh.Top = (bounds.Height / DpiCompensateHelper.CompensateDpi(1.0) - (int)hhh.Height) / 2.0 + bounds.Top / DpiCompensateHelper.CompensateDpi(1.0);
            hhh.Left = (bounds.Width / DpiCompensateHelper.CompensateDpi(1.0) - (int)hhh.Width) / 2.0 + bounds.Left / DpiCompensateHelper.CompensateDpi(1.0);
            // Non-empty text in login is shown as an error before the dialog opens.
            if (!string.IsNullOrEmpty(login))
            {
                hhh.ShowErrorMessage(login);
            }
            hhh.ShowDialog();
            hhh.Close();
            return hhh.CanRunProgram;
        }
        /// <summary>
        /// Logs in again with the credentials held in settings; returns the same kind of result as
        /// Login(login, password).
        /// </summary>
        public static string Login()
        {
            string login = PritezaSettings.LicenseAccountName;
            string password = PritezaSettings.LicenseAccountPassword;
            return Login(login, password);
        }

        /// <summary>
        /// Ends the server session and the 360 account sign-in, then clears authentication state,
        /// the stored password, registry credentials, activation codes and profile fields. The
        /// license account name setting and LicenseTypeID are left as they are.
        /// </summary>
        public static void Logout()
        {
            PriteZaServerProtectionManager.LogOut();
            Priteza360Helper.SingOutPriteZa360Account(false);
            UserIsAuthenticated = false;
            SessionLoginInfo = null;
            PritezaSettings.LicenseAccountPassword = string.Empty;
            PritezaSettings.ClearLicenseAccountCredentialsFromRegistry();
            PritezaSettings.ActivationCode = string.Empty;
            PritezaSettings.TrialActivationCode = string.Empty;
            PritezaSettings.CurrentUserSettings.CurrentCustomerID = string.Empty;
            PritezaSettings.PritezaPublishingPassword = string.Empty;
            PritezaSettings.CurrentUserSettings.CurrentName = string.Empty;
            PritezaSettings.CurrentUserSettings.CurrentCompany = string.Empty;
        }
        /// <summary>
        /// Returns an empty string on success, otherwise a user-facing message; exceptions are
        /// reported and turned into text instead of propagating.
        /// </summary>
        public static string Login(string login, string password)
        {
            string result;
            try
            {
                try
                {
                    result = LoginInternal(login, password);
                }
                catch (SecurityNegotiationException)
                {
                    // A security negotiation failure is retried once with
                    // SecurityModeTransportWithMessageCredential switched on. If transport mode is
                    // already configured or the switch was already made, there is nothing left to
                    // try and the exception is rethrown to the outer handler.
                    if (PritezaSettings.EnableTransportModeForWCFServices || ProxyServicesAccessHelper.SecurityModeTransportWithMessageCredential)
                    {
                        throw;
                    }

                    // Nothing here resets the flag, so later logins use this mode too.
                    ProxyServicesAccessHelper.SecurityModeTransportWithMessageCredential = true;
                    result = LoginInternal(login, password);
                }
            }
            catch (Exception ex)
            {
                // Covers the rethrown negotiation error, a failed retry and any other exception;
                // the message joins the generic text with the details from GetErrorMessage.
                result = Strings.CANNOT_LOGIN_USER + "\n" + Priteza360Helper.GetErrorMessage(ex, false, false);
                ErrorManager.Report("LimitedVersionOperation::Login", "Login online version", ex, ex.InnerException?.Message, true);
            }

            return result;
        }
        /// <summary>
        /// Performs one server login and applies the reply. Exceptions from the server call
        /// propagate to Login; in that case SessionLoginInfo stays null and none of the settings
        /// below are written.
        /// </summary>
        public static string LoginInternal(string login, string password)
        {
            SessionLoginInfo = null;

            // Any current 360 sign-in is ended first; on error code 0, AfterLoginSucceded signs in
            // again on a separate thread.
            Priteza360Helper.SingOutPriteZa360Account(false);
            var user = Priteza360Helper.GetCustomerInfo(false);
            // Session activity figures ride along with the login request and are cleared only
            // after the server call returns, so a failed call keeps them for the next attempt.
            user.ActiveUserTimeInSession = UnhandledExceptionManager.Instance.ActiveUserTimeForReport;
            user.AmountCreatedProjectsInSession = UnhandledExceptionManager.Instance.AmountCreatedProjectsForReport;
            var loginInfo = PriteZaServerProtectionManager.Login(user, login, password);
            UnhandledExceptionManager.Instance.ClearUserActivityInfo();
            SessionLoginInfo = loginInfo;

            // Binds the server token to this machine: token "abc" becomes "abc#" followed by the
            // hardware ID.
            PriteZaServerProtectionManager.NetworkToken = loginInfo.Token + "#" + StringCoderHelper.GetHardwareID();

            PritezaSettings.ActivationCode = loginInfo.ActivationCode;
            if (!string.IsNullOrEmpty(loginInfo.CustomerID))
            {
                PritezaSettings.CurrentUserSettings.CurrentCustomerID = loginInfo.CustomerID;
            }
            // Credentials are kept in settings whatever the error code; only error code 0 in
            // AfterLoginSucceded writes them to the registry.
            PritezaSettings.LicenseAccountName = login;
            PritezaSettings.LicenseAccountPassword = password;
            PritezaSettings.CurrentUserSettings.CurrentUserEmail = login;
            // A separate publishing account equal to the license login is dropped along with its
            // password.
            if (PritezaSettings.PritezaPublishingUsername == login)
            {
                PritezaSettings.PritezaPublishingUsername = string.Empty;
                PritezaSettings.PritezaPublishingPassword = string.Empty;
            }

            // Profile fields are overwritten only when the server sends a value, whereas the
            // activation codes below are copied as sent, empty or not.
            if (!string.IsNullOrEmpty(loginInfo.UserName))
            {
                PritezaSettings.CurrentUserSettings.CurrentName = loginInfo.UserName;
            }

            if (!string.IsNullOrEmpty(loginInfo.Company))
            {
                PritezaSettings.CurrentUserSettings.CurrentCompany = loginInfo.Company;
            }

            PritezaSettings.PhotoTuningActivationCode = loginInfo.ActivationCodePhotoTuning;
            PritezaSettings.ServerActivationCode = loginInfo.ActivationCodePriteZaServer;
            PritezaSettings.RoomConfiguratorActivationCode = loginInfo.ActivationCodeBathRoomConfigurator;
            PritezaSettings.KitchenActivationCode = loginInfo.ActivationCodeKitchen;
            PritezaSettings.ViMotionActivationCode = loginInfo.ActivationCodeViMotion;

            if (!string.IsNullOrEmpty(loginInfo.AvatarUrl))
            {
                PritezaSettings.CurrentUserSettings.UserAvatarUrl = loginInfo.AvatarUrl;
            }
            if (!string.IsNullOrEmpty(loginInfo.UserProfileUrl))
            {
                PritezaSettings.CurrentUserSettings.UserProfileUrl = loginInfo.UserProfileUrl;
            }

            // Add-on IDs whose activation codes come from the login reply.
            uint photoTuningAddOnId = 10000025;
            uint pritezaLiveAddOnId = 10000012;
            uint kitchenAddOnId = 10000027;
            uint roomConfigAddOnId = 10000026;
            uint viMotionAddOnId = 10000028;

            // Each add-on is updated only if it is present in AddOnsManager.AddOns; absent add-ons
            // are skipped.
            if (AddOnsManager.AddOns.ContainsKey(photoTuningAddOnId))
            {
                AddOnsManager.AddOns[photoTuningAddOnId].ActivationCode = loginInfo.ActivationCodePhotoTuning;
            }
            if (AddOnsManager.AddOns.ContainsKey(pritezaLiveAddOnId))
            {
                AddOnsManager.AddOns[pritezaLiveAddOnId].ActivationCode = loginInfo.ActivationCodePritezaLive;
            }
            if (AddOnsManager.AddOns.ContainsKey(kitchenAddOnId))
            {
                AddOnsManager.AddOns[kitchenAddOnId].ActivationCode = loginInfo.ActivationCodeKitchen;
            }
            if (AddOnsManager.AddOns.ContainsKey(roomConfigAddOnId))
            {
                AddOnsManager.AddOns[roomConfigAddOnId].ActivationCode = loginInfo.ActivationCodeBathRoomConfigurator;
            }
            if (AddOnsManager.AddOns.ContainsKey(viMotionAddOnId))
            {
                AddOnsManager.AddOns[viMotionAddOnId].ActivationCode = loginInfo.ActivationCodeViMotion;
            }

            // Only error code 0 counts as authenticated; the license type and render limit are
            // stored whatever the code.
            UserIsAuthenticated = loginInfo.ErrorCode == 0;
            LicenseTypeID = loginInfo.LicenseType;
            PritezaSettings.CurrentUserSettings.MaxRenderResolution = loginInfo.MaxPhotoTuningRenderSize;
            PritezaSettings.CurrentUserSettings.OnlineVersionLicenseTypeID = LicenseTypeID;
            // Server-side analytics consent turns the analyzer on only when the local setting is
            // EnabledWithPopupNotification or Disabled; other settings are left alone, and nothing
            // here turns it off.
            if (loginInfo.CollectUserInteractionAnalyticsEnabled)
            {
                if (PritezaSettings.AnalysisEnabled == CollectStatisticsFlags.EnabledWithPopupNotification
                    || PritezaSettings.AnalysisEnabled == CollectStatisticsFlags.Disabled)
                {
                    UserInteractionAnalyzer.Instance.IsEnabled = true;
                }
            }

            // Runs for every error code, not just success, so it may show dialogs before the
            // message is built and returned.
            AfterLoginSucceded(loginInfo, login, password);
            return GetErrorMessageFromLoginInfo(loginInfo);
        }

        /// <summary>
        /// Acts on the server's error code. Code 0 persists the credentials to the registry, starts
        /// the heartbeat and signs into the 360 account in the background. Code 30 keeps the
        /// credentials in settings only and opens the portal account-settings page. Code 110 offers
        /// the update dialog, and other codes do nothing here.
        /// </summary>
        private static void AfterLoginSucceded(LoginInfo loginInfo, string login, string password)
        {
            switch (loginInfo.ErrorCode)
            {
                case 0:
                    PritezaSettings.LicenseAccountName = login;
                    PritezaSettings.LicenseAccountPassword = password;
                    PritezaSettings.WriteLicenseAccountCredentialsInRegistry(login, password);
                    PriteZaServerProtectionManager.BeginSendHeartbeat();
                    Priteza360Helper.SingInPriteZa360AccountInSepareteThread();
                    break;
                case 30:
                    PritezaSettings.LicenseAccountName = login;
                    PritezaSettings.LicenseAccountPassword = password;
                    try
                    {
                        Priteza.Framework.Get.UIManager.SetSplashScreenVisibility(false);
                        ShowAccountSettings("account-settings");
                    }
                    finally
                    {
                        Priteza.Framework.Get.UIManager.SetSplashScreenVisibility(true);
                    }
                    break;
                case 110:
                    // Same text GetErrorMessageFromLoginInfo returns for code 110; answering No
                    // only closes the prompt, and the message is still returned to the caller.
                    string warningMessage = Strings.THIS_VERSION_OF_PROGRAM_IS_NOT_SUPPORTED + "\n" + Strings.DO_YOU_WANT_TO_DOWNLOAD_THE_NEW_UPDATE;
                    var dialogResult = PritezaMessageBox.Show(warningMessage, PritezaMessageBoxTypes.YesNo);
                    if (dialogResult == System.Windows.Forms.DialogResult.Yes)
                    {
                        try
                        {
                            Priteza.Framework.Get.UIManager.SetSplashScreenVisibility(false);
                            // The license tab is preselected before the updates dialog opens.
                            SystemDialogController.Instance.UpdatesManagerForm.TabPageToSelect = TabPageTypes.LicenseTab;
                            SystemDialogController.Instance.UpdatesManagerForm.ShowDialog();
                        }
                        finally
                        {
                            Priteza.Framework.Get.UIManager.SetSplashScreenVisibility(true);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Maps a server error code to display text. Code 0 gives an empty string, which callers
        /// treat as success, and 70 and 140 share the same text. Unlisted codes give a generic
        /// message with the number: code 55 yields the unexpected-error text, a line break and "
        /// Error code: 55".
        /// </summary>
        public static string GetErrorMessageFromLoginInfo(LoginInfo loginInfo, bool errorDescription = false)
        {
            string ErrorMessage = string.Empty;

            switch (loginInfo.ErrorCode)
            {
                case 0:
                    ErrorMessage = string.Empty;
                    break;
                case 20:
                    ErrorMessage = Strings.USER_NAME_OR_PASSWORD_IS_NOT_VALID; //User name or password not valid
                    break;
                case 40:
                    ErrorMessage = Strings.PORTAL_USER_IS_NOT_CONFIRMED + " " + Strings.PLEASE_CHECK_EMAIL; //Portal user is not confirmed
                    break;
                case 30:
                    ErrorMessage = Strings.PORTAL_USER_HAS_NOT_ALL_REQUIRED_INFORMATION; //Portal user is not have all required information
                    break;
                case 80:
                    ErrorMessage = Strings.MAXIMUM_USE_LIMIT_PORTAL_USER_FOR_INSTALLATIONS;
                    break;
                case 90:
                    ErrorMessage = Strings.LIMIT_MAX_INSTALLATION_FOR_CONTRACT; //Max intallation limit
                    break;
                case 120:
                    ErrorMessage = Strings.LICENSE_LIMIT_EXEEDED + "\n" + Strings.PLEASE_CONTACT_ADMINISTRATOR_OR_PRITEZA_SUPPORT; //You do not have enough licenses
                    break;
                case 100:
                    ErrorMessage = Strings.PORTAL_USER_WAS_LOGGED_FROM_ANOTHER_INSTALLATION;
                    break;
                case 60:
                    ErrorMessage = Strings.YOU_DONT_HAVE_AVAILABLE_LICENCES; //You don’t have available licences!
                    break;
                case 50:
                    ErrorMessage = Strings.CUSTOMER_DOESNT_EXIST_IN_DATABASE;
                    break;
                case 70:
                    ErrorMessage = Strings.TRIAL_PERIOD_EXPIRED; //Trial period expired!
                    break;
                case 140:
                    ErrorMessage = Strings.TRIAL_PERIOD_EXPIRED; //Trial period expired!
                    break;
                case 130:
                    ErrorMessage = Strings.SUPPORT_DATE_IS_EXPIRED; //Support date is expired!
                    break;
                case 110:
                    ErrorMessage = Strings.THIS_VERSION_OF_PROGRAM_IS_NOT_SUPPORTED + "\n" + Strings.DO_YOU_WANT_TO_DOWNLOAD_THE_NEW_UPDATE; //This version of program is not supported
                    break;
                default:
                    ErrorMessage = Strings.UNEXPECTED_ERROR + " \n Error code: " + loginInfo.ErrorCode;
                    break;
            }

            // The server's Description is appended only for positive codes, and only when
            // requested or in developer mode; a negative code gets the generic text without it.
            if (loginInfo.ErrorCode > 0)
            {
                if (errorDescription || PritezaSettings.CurrentUserSettings.DevelopersMode)
                {
                     ErrorMessage += "\n" + loginInfo.Description;
                }
            }

            return ErrorMessage;

        }

        // Opens the portal page for the profile the server found incomplete.
        private static void ShowAccountSettings(string redirectTo)
        {
            // RedirectTo must be set before ShowDialog because the form reads it when shown;
            // ShowDialog blocks until the portal form closes.
            RegisterPortalUserWebBrowserForm registerPortalUserWebBrowserForm = new RegisterPortalUserWebBrowserForm();
            registerPortalUserWebBrowserForm.RedirectTo = redirectTo;
            registerPortalUserWebBrowserForm.ShowDialog();
        }
    }
}
