/*
 * Collects diagnostics into an error-report e-mail and hands it to the SendMail helper process. It
 * attaches whichever of the error log, system-info file and settings file exist, optionally adds a
 * JPEG screenshot written to the temp folder, and builds the subject and body from the current
 * user's settings. SendReportEvent subscribers are run before the text is composed and the helper
 * is launched. The recipient is fixed, and the helper is told not to show a mail client.
 */
using Priteza.Framework.Diagnostics;

using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace Priteza.Framework.Util.SendMail{
    /// <summary>
    /// Sends the error report, optionally with a screenshot image, in an e-mail.
    /// </summary>
    public class SendReportErrors{
        public delegate void SendReportDelegate();

        /// <summary>
        /// Raised synchronously once per report, before sending; exceptions thrown by handlers are
        /// swallowed so they cannot stop the report.
        /// </summary>
        public static event SendReportDelegate SendReportEvent;

        private SendReportErrors(){
        }

        /// <summary>
        /// Sends a report without a screenshot and with an empty extra message.
        /// </summary>
        public static void Send(){
            SendInformation(false);
        }

        /// <summary>
        /// The message is appended to the body after a blank line.
        /// </summary>
        public static void SendWithScreenShort(string message){
            SendInformation(message, true);
        }

        private static void SendInformation(bool isScreenshotNedded){
            SendInformation(string.Empty, isScreenshotNedded);
        }

        private static void SendInformation(string message, bool isScreenshotNedded){
            MailArgumentsCreator mailArguments = new MailArgumentsCreator();
            // With no edition or main form, the handle stays IntPtr.Zero, which the argument
            // string formats as "0".
            Form mainForm = Get.EditionManager?.CurrentEdtion?.MainForm;
			if (mainForm != null){
				mailArguments.SetWinHandle(mainForm.Handle);
			}

			// Each file is attached only if it exists at this moment, giving the order: error log,
			// system info, settings, screenshot.
			string errorsLogFileName = Get.PritezaSettings.ErrorsLogFilename;
            if (File.Exists(errorsLogFileName)){
                mailArguments.AddAttachment(errorsLogFileName);
            }

            string systemInfoLogFileName = Get.PritezaSettings.SystemInfoFilename;
			if (File.Exists(systemInfoLogFileName)){
				mailArguments.AddAttachment(systemInfoLogFileName);
			}

            string pritezaSettingsFileName = Get.PritezaSettings.PathToSettingsFile;
            if (File.Exists(pritezaSettingsFileName)){
                mailArguments.AddAttachment(pritezaSettingsFileName);
            }

            string imagePath = "";
            if (isScreenshotNedded){
                // The name carries only the date, so a second screenshot on the same day reuses
                // the path and Save overwrites the earlier file.
                imagePath = Path.Combine(Get.PritezaSettings.TempPath, "CapturedScreen-" + DateTime.Now.ToString("yyyy-MM-dd") + ".jpg");
                try{
                    // Any capture, directory or save failure is reported; the screenshot is then
                    // attached only if a file is already at that path.
                    Image screenImage = ImageCapturer.CaptureScreen();
                    if (!Directory.Exists(Get.PritezaSettings.TempPath)){
                        Directory.CreateDirectory(Get.PritezaSettings.TempPath);
                    }
                    screenImage.Save(imagePath, ImageFormat.Jpeg);
                } catch (Exception){
                    ErrorManager.Report("Send email", "Problem making screenshot", true, true, "");
                }
                if (File.Exists(imagePath)){
                    mailArguments.AddAttachment(imagePath);
                }
            }

            // The recipient is fixed here regardless of any earlier value.
            mailArguments.SetRecipient("report@mailhost.example");

            string address = "";
            string company = "";
            string name = "";
            string email = "";
            string customerId = "";
            string version = "";
            // The reads run in order and the first exception stops the rest. For example, if the
            // current edition is null, version stays empty while the user values already read are
            // kept.
            try{
                address = Get.PritezaSettings.CurrentUserSettings.CurrentAddress;
                company = Get.PritezaSettings.CurrentUserSettings.CurrentCompany;
                email = Get.PritezaSettings.CurrentUserSettings.CurrentUserEmail;
                name = Get.PritezaSettings.CurrentUserSettings.CurrentName;
                customerId = Get.PritezaSettings.CurrentUserSettings.CurrentCustomerID;
                version = Get.EditionManager.CurrentEdtion.Version;
            }catch (Exception){
            }

            try{
                if (SendReportEvent != null) {
                    SendReportEvent();
                }
            }catch (Exception){
            }

            // Subject and body use the local short date and time formats, and any missing value
            // appears as an empty string.
            string subject = "Company " + company + ", user name " + name + " - " + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString();
            string body = "Report errors " + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() +
                ", address: " + address + ", company: " + company + ", name: " + name + ", e-mail: " + email +
                ", userID: " + customerId + ", version: " + version;
            if (message != null){
                body += "\n\n" + message;
            }
            mailArguments.SetSubject(subject);
            mailArguments.SetBody(body);
            // The helper receives this flag as the text "False".
            mailArguments.ShowMailClient = false;
            // Becomes true only when Process.Start returned without throwing; it says nothing
            // about whether the mail was delivered.
            bool helperStarted = false;
            try{
                MailSender.SendEmail(mailArguments);
                helperStarted = true;
            } catch (Exception ex){
                ErrorManager.Report("Send E-mail failed!", ex);
            }
            // The screenshot is deleted only if the helper could not be started, since the launch
            // does not wait for it to finish and the helper still reads the file.
            if (isScreenshotNedded && !helperStarted && File.Exists(imagePath)){
                try{
                    File.Delete(imagePath);
                } catch (Exception ex){
                    ErrorManager.Report("SendReport: Deleting screenshot file", ex);
                }
            }
        }
    }
}
