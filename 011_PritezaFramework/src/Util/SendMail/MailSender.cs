/*
 * Starts SendMail.exe from the configured application path and passes it the argument string built
 * by MailArgumentsCreator, with no shell or console window. It returns without waiting for the
 * helper, and a start failure propagates to the caller.
 */
using System.Diagnostics;

namespace Priteza.Framework.Util.SendMail{
    public class MailSender{
        public static void SendEmail(MailArgumentsCreator arguments){
            Process.Start(new ProcessStartInfo(Get.PritezaSettings.PritezaPath + "\\SendMail.exe")
            {
                Arguments = arguments.GetArgument(),
                UseShellExecute = false,
                CreateNoWindow = true
            });
        }
    }
}
