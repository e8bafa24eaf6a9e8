/*
 * Runs the login gate against the protection server and keeps the result in static state.
 * ShowLoginOrWelcomeDialog falls back to stored credentials and calls Login. Depending on the
 * license type and the error text, it then opens the trial welcome dialog, the register dialog or
 * lets the program proceed. Login wraps LoginInternal so that exceptions become an error string.
 * LoginInternal clears the session, stores the returned LoginInfo in static properties and
 * settings, and lets UpdateFrameworkPritezaSettingAfterLogin act on the error code.
 * GetErrorMessageFromLoginInfo turns that code into the text callers test for emptiness, and
 * Logout clears the state that login fills.
 */
using System;
using System.Windows.Forms;
using Priteza.Framework.AddOn;
using Priteza.Framework.Coding;
using Priteza.Framework.Diagnostics;
using static Priteza.Framework.Get;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.MiroTo.WelcomeScreen;
using Priteza.Web.Services.Model;
using WPFControls.Common;
using WPFControls.UpdatesManager;
using FrameworkPritezaSettings = Priteza.Framework.Get.PritezaSettings;

namespace Priteza.MiroTo.OnlineServices.ServerProtection
{
    /// <summary>
    /// All members are static, so one login result is shared by every caller in the process,
    /// whatever thread it runs on.
    /// </summary>
    public class LimitedVersionOperation
    {
        // true if user's is authenticated, false if user's login failed
        public static bool UserIsAuthenticated { get; private set; }

        /// <summary>
        /// Set by LoginInternal from the server's LicenseType and read by ShowLoginOrWelcomeDialog
        /// to send trial users to the welcome dialog.
        /// </summary>
        private static int LicenseTypeID { get; set; }

        /// <summary>
        /// Null until a server login returns and again after Logout; ShowWelcomeDialog reads its
        /// ErrorCode, so that dialog must only follow a login.
        /// </summary>
        private static LoginInfo SessionLoginInfo { get; set; }

        /// <summary>
        /// Show login or welcome dialog.
        /// </summary>
        /// <param name="login"></param>
        /// <param name="password"></param>
        /// <returns>True if it's allowed to proceed, false otherwise.</returns>
        public static bool ShowLoginOrWelcomeDialog(string login, string password)
        {
            // Empty arguments fall back to the credentials saved in settings; if those are empty
            // too, the register screen opens without any server call.
            if (string.IsNullOrEmpty(login) || string.IsNullOrEmpty(password))
            {
                login = FrameworkPritezaSettings.PritezaPublishingUsername;
                password = FrameworkPritezaSettings.PritezaPublishingPassword;
            }


            if (string.IsNullOrEmpty(login) || string.IsNullOrEmpty(password))
                return ShowRegisterScreen();

            var errorMessage = Login(login, password);
            // Trial licenses get the welcome dialog whatever the error text is, so an expired or
            // blocked trial is handled by that dialog rather than by the register screen.
            if (LicenseTypeID == (int)LicenseTypes.Trial)
            {
                return ShowWelcomeDialog();
            }

            // A non-empty error opens the register screen with the message and its CanRunProgram
            // decides; an empty error makes the second branch evaluate to true.
            return !string.IsNullOrEmpty(errorMessage) ? ShowRegisterScreen(errorMessage) : string.IsNullOrEmpty(errorMessage);
        }

        /// <summary>
        /// Covers the screen of the initial main form with the welcome control, shows it modally
        /// and returns the choice the user made there.
        /// </summary>
        private static bool ShowWelcomeDialog()
        {
            var welcome = new WelcomeTrialControl();
            // The blocked flag and its text are set before ShowDialog, because the modal call does
            // not return until the user closes the control.
            if (SessionLoginInfo.ErrorCode == (int) LoginErrorCode.AppBlocked)
            {
                welcome.IsAppBlocked = true;
                welcome.SetTextBlock();
            }

            var rect = Priteza.Framework.UI.UIManager.GetInitialMainformScreen().Bounds;

            welcome.NonDpiScaledWidth = rect.Width;
            welcome.NonDpiScaledHeight = rect.Height;
            welcome.Left = rect.Left;
            welcome.Top = rect.Top;

            welcome.Activate();
            welcome.Topmost = true;
            welcome.Focus();
            welcome.ShowDialog();
            welcome.Close();

            // CanRunProgram is read after Close, so the control must keep that value once closed.
            return welcome.CanRunProgram;
        }

        /// <summary>
        /// Shows a fixed 1000 x 426 register window centred on the initial main form's screen and
        /// returns its CanRunProgram.
        /// </summary>
        private static bool ShowRegisterScreen(string errorMessage = "")
        {
            var registerTrialForm = new RegisterTrialControl();

            var rect = Priteza.Framework.UI.UIManager.GetInitialMainformScreen().Bounds;
            registerTrialForm.Activate();
            registerTrialForm.Topmost = true;
            registerTrialForm.Focus();

             // default dpi scale is 1 - DpiCompensateHelper = 1 == compensateDpi = 1
            var compensateDpi = DpiCompensateHelper.CompensateDpi();

            var defauldWidth = 1000;
            var defauldHeight = 426;


            registerTrialForm.Width = defauldWidth;
            registerTrialForm.Height = defauldHeight;
            // Screen bounds are divided by compensateDpi to match the window's units. With a
            // factor of 1 and bounds 1920 x 1080 at (0,0), Top = (1080 - 426) / 2 = 327 and Left =
            // (1920 - 1000) / 2 = 460.
            registerTrialForm.Top = (((rect.Height / compensateDpi) - (int)registerTrialForm.Height) / 2) + (rect.Top / compensateDpi);
            registerTrialForm.Left = (((rect.Width / compensateDpi) - (int)registerTrialForm.Width) / 2) + (rect.Left / compensateDpi);

            if (!string.IsNullOrEmpty(errorMessage))
            {
                // The message is put in place before the modal ShowDialog call, since nothing can
                // reach the form while it is open.
                registerTrialForm.ShowErrorMessage(errorMessage);
            }

            registerTrialForm.ShowDialog();
            registerTrialForm.Close();

            return registerTrialForm.CanRunProgram;
        }

        /// <summary>
        /// Logs in again with the saved credentials and returns the same error string as Login,
        /// where empty means success.
        /// </summary>
        public static string Login()
        {
            var login = FrameworkPritezaSettings.PritezaPublishingUsername;
            var pass = FrameworkPritezaSettings.PritezaPublishingPassword;
            return Login(login, pass);
        }

        /// <summary>
        /// Signs out on the server and from the 360 account, then clears the static session and the
        /// stored password, activation codes and customer fields.
        /// </summary>
        public static void Logout()
        {
            PriteZaServerProtectionManager.LogOut();
            Priteza360Helper.SingOutPriteZa360Account();

            UserIsAuthenticated = false;
            SessionLoginInfo = null;
            FrameworkPritezaSettings.ClearPublishingUsernameAndPassFromRegistry();
            FrameworkPritezaSettings.ActivationCode = string.Empty;
            FrameworkPritezaSettings.TrialActivationCode = string.Empty;
            FrameworkPritezaSettings.CurrentUserSettings.CurrentCustomerID = string.Empty;
            FrameworkPritezaSettings.PritezaPublishingPassword = string.Empty;
            FrameworkPritezaSettings.CurrentUserSettings.CurrentName = string.Empty;
            FrameworkPritezaSettings.CurrentUserSettings.CurrentCompany = string.Empty;
        }

        /// <summary>
        /// Login method in public scope for allowing app authentication from secondary thread.
        /// </summary>
        /// <param name="login"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public static string Login(string login, string password)
        {
            // Any exception from the server call or from writing settings is turned into
            // CANNOT_LOGIN_USER plus helper text, so callers always receive a string rather than
            // an exception.
            try
            {
                return LoginInternal(login, password);
            }
            catch (Exception ex)
            {
                var error = $"{RegisterPortalUser.CANNOT_LOGIN_USER}\n" + Priteza360Helper.GetErrorMessage(ex);
                return error;
            }
        }

        /// <summary>
        /// May throw; callers that need an error string instead should go through Login.
        /// </summary>
        public static string LoginInternal(string login, string password)
        {
            // The old session is cleared before the server call, so if the call throws the user is
            // left logged out instead of keeping the previous session.
            SessionLoginInfo = null;
            FrameworkPritezaSettings.UserIsLoggedIn = false;
            Priteza360Helper.SingOutPriteZa360Account();
            var loginInfo = PriteZaServerProtectionManager.Login(login, password);
            SessionLoginInfo = loginInfo;
            // The network token is the server token and this machine's hardware ID joined by '#'.
            PriteZaServerProtectionManager.NetworkToken = loginInfo.Token + "#" + StringCoderHelper.GetHardwareID();
            FrameworkPritezaSettings.ActivationCode = loginInfo.ActivationCode;
            FrameworkPritezaSettings.CurrentUserSettings.CurrentCustomerID = loginInfo.CustomerID;
            // The password and e-mail are stored even for failed codes; only the Ok and
            // NotAllRequireData branches below also store the username.
            FrameworkPritezaSettings.PritezaPublishingPassword = password;
            FrameworkPritezaSettings.CurrentUserSettings.CurrentUserEmail = login;
            FrameworkPritezaSettings.CurrentUserSettings.CurrentName = loginInfo.UserName;
            FrameworkPritezaSettings.CurrentUserSettings.CurrentCompany = loginInfo.Company;

            uint photoTuningAddOnID = 10000025;
            uint pritezaLiveAddOnID = 10000012;
            // Activation codes are copied only to add-ons that are already registered; absent IDs
            // are skipped, so no entries are added to AddOns.
            if (AddOnsManager.AddOns.ContainsKey(photoTuningAddOnID))
            {
                AddOnsManager.AddOns[photoTuningAddOnID].ActivationCode = loginInfo.ActivationCodePhotoTuning;
            }
            if (AddOnsManager.AddOns.ContainsKey(pritezaLiveAddOnID))
            {
                AddOnsManager.AddOns[pritezaLiveAddOnID].ActivationCode = loginInfo.ActivationCodePritezaLive;
            }

            // Only Ok counts as authenticated; NotAllRequireData still sets UserIsLoggedIn below
            // but leaves this false.
            UserIsAuthenticated = loginInfo.ErrorCode == (int) LoginErrorCode.Ok;
            LicenseTypeID = loginInfo.LicenseType;
            FrameworkPritezaSettings.CurrentUserSettings.MaxRenderResolution = loginInfo.MaxPhotoTuningRenderSize;
            FrameworkPritezaSettings.CurrentUserSettings.OnlineVersionLicenseTypeID = LicenseTypeID;
            // Side effects run before the message is built, and the ProgramUpdateAvailable branch
            // shows a modal question here, so LoginInternal can block on UI.
            UpdateFrameworkPritezaSettingAfterLogin(loginInfo, login, password);
            return GetErrorMessageFromLoginInfo(loginInfo);
        }

        /// <summary>
        /// Acts only on Ok, NotAllRequireData and ProgramUpdateAvailable; every other code changes
        /// no settings here.
        /// </summary>
        private static void UpdateFrameworkPritezaSettingAfterLogin(LoginInfo loginInfo, string login, string password)
        {
            switch (loginInfo.ErrorCode)
            {
                case (int)LoginErrorCode.Ok:
                    FrameworkPritezaSettings.UserIsLoggedIn = true;
                    FrameworkPritezaSettings.PritezaPublishingUsername = login;
                    FrameworkPritezaSettings.PritezaPublishingPassword = password;

                    // write to registry indefornation about login and password
                    FrameworkPritezaSettings.WritePublishingUsernameAndPassInRegistry(login, password);
                    // The heartbeat starts only after a fully successful login and after the
                    // credentials are saved to the registry.
                    PriteZaServerProtectionManager.BeginSendHeartbeat();
                    break;
                case (int)LoginErrorCode.NotAllRequireData:
                    FrameworkPritezaSettings.UserIsLoggedIn = true;
                    FrameworkPritezaSettings.PritezaPublishingUsername = login;
                    FrameworkPritezaSettings.PritezaPublishingPassword = password;
                    // Opens a modal browser form at the account-settings page so the user can
                    // supply the missing data.
                    OpenWebBrowser("account-settings");
                    break;
                case (int)LoginErrorCode.ProgramUpdateAvailable:
                    string question =
                        RegisterPortalUser.THIS_VERSION_OF_PROGRAM_IS_NOT_SUPPORTED + "\n" +
                        RegisterPortalUser.DO_YOU_WANT_TO_DOWNLOAD_THE_NEW_UPDATE;
                    var result = PritezaMessageBox.Show(question, PritezaMessageBoxTypes.YesNo);
                    // If the user declines, nothing else happens and the login still returns the
                    // unsupported-version message.
                    if(result == DialogResult.Yes)
                    {
                        SystemDialogController.Instance.UpdatesManagerForm.TabPageToSelect = TabPageTypes.OnlineVersion;
                        SystemDialogController.Instance.UpdatesManagerForm.ShowDialog();
                    }
                    break;
            }
        }

        //metoda zwraca message bledow takich jak (login failed, uzytkownik ma licensje na wiecej komputerow)
        public static string GetErrorMessageFromLoginInfo(LoginInfo loginInfo, bool errorDescription = false)
        {
            string errorMessage = string.Empty;
            switch (loginInfo.ErrorCode)
            {
                case (int)LoginErrorCode.Ok:
                    errorMessage = string.Empty;
                    break;

                case (int)LoginErrorCode.BadLoginInfo:
                    errorMessage = RegisterPortalUser.USER_NAME_OR_PASSWORD_IS_NOT_VALID;
                    break;

                case (int)LoginErrorCode.UserNotConfirmed:
                    errorMessage = RegisterPortalUser.PORTAL_USER_IS_NOT_CONFIRMED + " " +
                        RegisterPortalUser.PLEASE_CHECK_EMAIL;
                    break;

                case (int)LoginErrorCode.NotAllRequireData:
                    errorMessage = RegisterPortalUser.PORTAL_USER_HAS_NOT_ALL_REQUIRED_INFORMATION;
                    break;

                case (int)LoginErrorCode.MaximumUseLimit:
                    errorMessage = RegisterPortalUser.MAXIMUM_USE_LIMIT_PORTAL_USER_FOR_INSTALLATIONS;
                    break;

                case (int)LoginErrorCode.MaximumInstallationsForContractHit:
                    errorMessage = RegisterPortalUser.LIMIT_MAX_INSTALLATION_FOR_CONTRACT;
                    break;

                case (int)LoginErrorCode.MaximumOfflineInstallationsHit:
                    errorMessage = RegisterPortalUser.LICENSE_LIMIT_EXEEDED + "\n" +
                        RegisterPortalUser.PLEASE_CONTACT_ADMINISTRATOR_OR_PRITEZA_SUPPORT;
                    break;

                case (int)LoginErrorCode.PortalUserWasLoggedFromAnotherInstallation:
                    errorMessage = RegisterPortalUser.PORTAL_USER_WAS_LOGGED_FROM_ANOTHER_INSTALLATION;
                    break;
                case (int)LoginErrorCode.LicenseLimitExceeded:
                    errorMessage = RegisterPortalUser.YOU_DONT_HAVE_AVAILABLE_LICENCES;
                    break;
                case (int)LoginErrorCode.CustomerNotExist:
                    errorMessage = RegisterPortalUser.CUSTOMER_DOESNT_EXIST_IN_DATABASE;
                    break;
                case (int) LoginErrorCode.TrialPeriodExpired:
                    errorMessage = RegisterPortalUser.TRIAL_PERIOD_EXPIRED;
                    break;
                case (int)LoginErrorCode.AppBlocked:
                    errorMessage = RegisterPortalUser.TRIAL_PERIOD_EXPIRED;
                    break;
                case (int)LoginErrorCode.MaintenancePeriodExpired:
                    errorMessage = RegisterPortalUser.SUPPORT_DATE_IS_EXPIRED;
                    break;
                case (int)LoginErrorCode.ProgramUpdateAvailable:
                    errorMessage = RegisterPortalUser.THIS_VERSION_OF_PROGRAM_IS_NOT_SUPPORTED + "\n" +
                                    RegisterPortalUser.DO_YOU_WANT_TO_DOWNLOAD_THE_NEW_UPDATE;
                    break;
                default:
                    errorMessage = RegisterPortalUser.UNEXPECTED_ERROR + " \n Error code: " +
                                   loginInfo.ErrorCode;
                    break;


            }
            // The server description is added only for positive codes, and only when the caller
            // asks for it or diagnostics mode is on. The result is then the mapped text, a newline
            // and the description.
            if (loginInfo.ErrorCode > 0)
            {
                if (errorDescription ||
                    FrameworkPritezaSettings.CurrentUserSettings.IsRealTime3DDiagnosticsModeEnabled)
                {
                    errorMessage += "\n" + loginInfo.Description;
                }
            }
            return errorMessage;
        }
        
        /// <summary>
        /// Blocks until the user closes the browser form.
        /// </summary>
        private static void OpenWebBrowser(string redirectTo)
        {
            RegisterPortalUserWebBrowserForm registerPortalUserWebBrowserForm = new RegisterPortalUserWebBrowserForm();
            registerPortalUserWebBrowserForm.RedirectTo = redirectTo;
            registerPortalUserWebBrowserForm.ShowDialog();
        }
    }
}
