/*
 * Checks the license against the protection server and reacts to the returned error codes by
 * clearing activation codes, showing the activation dialog or warning about concurrent sessions. A
 * login result feeds ShowhideActivationDialog, which on error code 230 records the current dongle
 * serial in ModuleProperties.Instance.ElgnodIDs; later, a null result while that serial is listed
 * forces reactivation again. DeactivateAndShowActivationDialog is the shared path that wipes the
 * stored codes and either gets a valid code or exits the application. CanWorkConcurrentSession
 * uses a separate session check and runs its warning loop on the main form's UI thread.
 */
using System;
using System.Threading.Tasks;
using static Priteza.Framework.Get;
using Priteza.MiroTo.OnlineServices.Updates;
using Priteza.Web.Services.Model;
using static Priteza.Framework.Forms.CommonForms;
using Priteza.Framework.UI;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.Coding;
using Priteza.Framework.Dongle;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Diagnostics.Analyser;

namespace Priteza.MiroTo.OnlineServices.ServerProtection
{
    public class DongleVersionOperation
    {
        public static string LoginInSeparateThread(string login, string password)
        {
            // If either credential is missing, both are replaced by the stored account pair, so a
            // login is never mixed from supplied and stored values.
            if (string.IsNullOrEmpty(login) || string.IsNullOrEmpty(password)) {
                login = PritezaSettings.GetLicensePriteza360AccountName();
                password = PritezaSettings.GetLicensePriteza360AccountPassword();
            }

            // Fire-and-forget: the caller gets an empty string at once and never sees the login
            // outcome.
            System.Threading.Tasks.Task.Run(() => LoginAndCheckActivation(login, password));
            
            return string.Empty;
        }

        public static string Login()
        {
            string login = PritezaSettings.GetLicensePriteza360AccountName();
            string password = PritezaSettings.GetLicensePriteza360AccountPassword();
            LoginServerProtection(login, password);

            return string.Empty;
        }

        private static void LoginAndCheckActivation(string login, string password)
        {
            try
            {
                LoginInfo linfo = LoginServerProtection(login, password);

                var deactivated = ShowhideActivationDialog(linfo);

                // A true result means the dialog was shown and a valid code was entered; the login
                // is then retried up to ten times until the dialog is no longer needed.
                if (deactivated == true)
                {
                    for (int i = 0; i < 10; i++)
                    {
                        linfo = LoginServerProtection(login, password);

                        deactivated = ShowhideActivationDialog(linfo);

                        // Null means no reactivation was triggered this round, so the loop stops.
                        if (deactivated == null)
                            break;

                        // On the tenth attempt (i = 9), if reactivation is still being asked for,
                        // the application exits.
                        if (i >= 9)
                            UpdateTaskManager.ExitFromApplication();
                    }
                }
                // Runs after the retry loop, so the last login result decides whether error code
                // 240 forces another deactivation.
                CheckDeactivationRequest(linfo);
            }
            catch
            {
            }
        }

        private static void CheckDeactivationRequest(LoginInfo linfo)
        {
            if (linfo != null && linfo.ErrorCode == 240)
                DeactivateAndShowActivationDialog(); 
        }

        /// <summary>
        /// Returns null when no dialog was shown, otherwise the dialog outcome. Example: error code
        /// 230 with serial 1234 and an empty ElgnodIDs stores "1234;", saves the settings and shows
        /// the dialog.
        /// </summary>
        private static bool? ShowhideActivationDialog(LoginInfo linfo)
        {
            bool? res = null;
            var id = DongleInfo.ReadSerialNumber();
            if (linfo != null && linfo.ErrorCode == 230)
            {
                if (string.IsNullOrEmpty(ModuleProperties.Instance.ElgnodIDs))
                {
                    // A serial of 0 is not recorded when the list is empty.
                    if (id != 0)
                        ModuleProperties.Instance.ElgnodIDs = id + ";";
                }
                else
                {
                    var contains = IsDongleIDInList(id);
                    if(!contains)
                        ModuleProperties.Instance.ElgnodIDs += id + ";";
                }

                PritezaSettings?.SaveSettings(true);
                res = DeactivateAndShowActivationDialog();
            }
            else if(linfo != null)
            {
                var contains = IsDongleIDInList(id);
                if (contains)
                    ModuleProperties.Instance.ElgnodIDs = ModuleProperties.Instance.ElgnodIDs.Replace(id + ";", "");
            }
            else
            {
                var contains = IsDongleIDInList(id);
                if (contains)
                    res = DeactivateAndShowActivationDialog();
            }

            return res;
        }

        /// <summary>
        /// Clears the main activation code and every module code, then requires a new code, exiting
        /// the application if the dialog is cancelled or the code fails validation.
        /// </summary>
        public static bool DeactivateAndShowActivationDialog()
        {
            var activationSuccessful = false;

            PritezaSettings.ActivationCode = null;
            PritezaSettings.PhotoTuningActivationCode = null;
            PritezaSettings.LivingWallActivationCode = null;
            PritezaSettings.RoomConfiguratorActivationCode = null;
            PritezaSettings.SaveSettings(true);

            var mainForm = EditionManager?.CurrentEdtion?.MainForm;
            if (mainForm != null)
            {
                // Invoke is synchronous, so activationSuccessful is set before the method returns;
                // the dialog runs on the main form's UI thread.
                mainForm.Invoke(new Action(() =>
                {
                    ActivationCodeForm.Refill();

                    ActivationCodeForm.SelectByID(200604);

                    ActivationCodeForm.TopMost = true;

                    // Any result other than OK exits the application instead of leaving the
                    // program without a code.
                    if (ActivationCodeForm.ShowDialog(mainForm) != DialogResult.OK)
                    {
                        UpdateTaskManager.ExitFromApplication();
                        return;
                    }

                    PritezaSettings.SaveSettings(true);

                    var activationCode = PritezaSettings.ActivationCode;

                    // The dialog is expected to have written the code into settings; it is saved
                    // first and then validated.
                    bool resultValid = StringCoderHelper.CheckActivationCode(activationCode);

                    if (!resultValid)
                    {
                        PritezaMessageBox.Show(FrameworkStrings.THERE_WERE_PROBLEMS_WHILE_GETTING_ACTIVATION_CODE,
                                              Priteza.Framework.UI.PritezaMessageBoxTypes.Error);
                        UpdateTaskManager.ExitFromApplication();
                        return;
                    }
                    else
                    {
                        activationSuccessful = true;
                    }
                }));
            }
            else
            {
                // Without a main form the dialog is shown without an owner, and the entered code
                // is not validated on this path.
                ActivationCodeForm.Refill();

                if (ActivationCodeForm.ShowDialog(mainForm) != DialogResult.OK)
                {
                    UpdateTaskManager.ExitFromApplication();
                    return activationSuccessful;
                }
                activationSuccessful = true;
            }

            return activationSuccessful;
        }
        /// <summary>
        /// Compares whole ';'-separated entries as strings, so the empty entry after the trailing
        /// ';' never matches a number.
        /// </summary>
        private static bool IsDongleIDInList(int serialNumber)
        {
            var res = false;
            var splits = ModuleProperties.Instance.ElgnodIDs.Split(';');
            foreach (var s in splits)
            {
                if (s == serialNumber.ToString())
                {
                    res = true;
                    break;
                }
            }

            return res;
        }

        private static LoginInfo LoginInfo { get; set; }

        /// <summary>
        /// Sends customer info with session statistics, copies avatar and profile URLs from the
        /// reply, and clears the activity counters only after a successful call.
        /// </summary>
        private static LoginInfo LoginServerProtection(string login, string password)
        {
            LoginInfo res = null;
            Exception exc = null;
            try
            {
                CustomerInformation customerInfo = Priteza360Helper.GetCustomerInfo(false);
                customerInfo.ActiveUserTimeInSession = UnhandledExceptionManager.Instance.ActiveUserTimeForReport;
                customerInfo.AmountCreatedProjectsInSession = UnhandledExceptionManager.Instance.AmountCreatedProjectsForReport;

                res = PriteZaServerProtectionManager.Login(customerInfo, login, password);

                PritezaSettings.CurrentUserSettings.UserAvatarUrl = res.AvatarUrl;

                PritezaSettings.CurrentUserSettings.UserProfileUrl = res.UserProfileUrl;

                if (res.CollectUserInteractionAnalyticsEnabled)
                {
                    // Interaction analysis is switched on only when the local setting is Disabled
                    // or Unspecified.
                    if (PritezaSettings.AnalysisEnabled == CollectStatisticsFlags.Disabled ||
                       PritezaSettings.AnalysisEnabled == CollectStatisticsFlags.Unspecified)
                    {
                        UserInteractionAnalyzer.Instance.IsEnabled = true;
                    }
                }

                UnhandledExceptionManager.Instance.ClearUserActivityInfo();
            }
            catch (Exception ex)
            {
                exc = ex;
            }

            // If the direct call throws and the network update server is enabled, the login is
            // retried through OperationManager; if that also fails, null is returned.
            if (exc != null && PritezaSettings.EnableUseNetworkUpdateServer)
            {
                try
                {
                    res = OperationManager.Execute("void PritezaClient::LoginOnPriteza360(CustomerInfo)", Priteza360Helper.GetCustomerInfo(false)) as LoginInfo;
                }
                catch (Exception ex)
                {
                    exc = ex;
                }
            }

            return res;
        }

        /// <summary>
        /// Same fallback pattern as the login overload, but for the concurrent-session check.
        /// </summary>
        private static LoginInfo LoginServerProtection()
        {
            LoginInfo res = null;
            Exception exc = null;
            try
            {
                res = RealLoginServerProtection();
            }
            catch (Exception ex)
            {
                exc = ex;
            }

            if (exc != null && PritezaSettings.EnableUseNetworkUpdateServer)
            {
                try
                {
                    res = OperationManager.Execute("void PritezaClient::CanWorkConcurrentSession(CustomerInfo)", Priteza360Helper.GetCustomerInfo(false)) as LoginInfo;
                }
                catch (Exception ex)
                {
                    exc = ex;
                }
            }

            return res;
        }

        private static LoginInfo RealLoginServerProtection()
        {
            var customerInfo = Priteza360Helper.GetCustomerInfo(false);

            return PriteZaServerProtectionManager.CanWorkConcurrentSession(customerInfo);
        }

        /// <summary>
        /// Always returns null; its effect is the warning dialog loop queued on the main form.
        /// </summary>
        public static int? CanWorkConcurrentSession()
        {
            var err = LoginServerProtection();

            var allertActivationForm = false;
            var retry = false;

            if (err != null)
            {
                // Error codes 210 and 220 both raise the warning; when the result is null, the
                // stored KcolbTnerrucnocOnisses flag raises it instead.
                allertActivationForm = err.ErrorCode == 210 ||
                                       err.ErrorCode == 220;
            }
            else
            {
                retry = ModuleProperties.Instance.KcolbTnerrucnocOnisses; 
            }

            if (allertActivationForm || retry)
            {
                if(allertActivationForm)
                    ModuleProperties.Instance.KcolbTnerrucnocOnisses = err.ErrorCode == 220;

                // BeginInvoke queues the loop on the UI thread and does not wait; if there is no
                // main form, nothing is shown.
                EditionManager?.CurrentEdtion?.MainForm?.BeginInvoke(new Action(() =>
                {
                    var parentForm = EditionManager.CurrentEdtion.MainForm;

                    var dr = DialogResult.Retry;

                    while (dr == DialogResult.Retry)
                    {
                        dr = PritezaMessageBox.Show(parentForm, FrameworkStrings.PRITEZA_PREMIUM_LICENSE_IS_ALREADY_IN_USE_IN_ANOTHER_WINDOWS_SESSION + "\n" + FrameworkStrings.CONCURRENT_SESSIONS_ARE_NOT_SUPPORTED_IN_YOUR_TYPE_OF_LICENSE, PritezaMessageBoxTypes.Warning, true, false);

                        if (dr == DialogResult.Retry)
                        {
                            // Retry leaves the loop only once CanRunConcurrentSession reports
                            // true; otherwise the message is shown again.
                            if (UnhandledExceptionManager.Instance.CanRunConcurrentSession())
                            {
                                return;
                            }
                        }
                        else
                        {
                            // Any answer other than Retry exits the application.
                            UpdateTaskManager.ExitFromApplication();
                        }
                    }
                }));
            }

            return null;
        }
    }
}
