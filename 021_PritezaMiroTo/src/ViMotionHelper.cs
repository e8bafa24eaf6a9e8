/*
 * Launches the external ViMotion viewer once its add-on is activated, its executable is installed
 * and current, and the open scene has been exported for it. StartViMotionViewer handles
 * activation, first by a silent lookup and then by the activation form. Code compares the
 * executable's write time with a date from the server and reinstalls the viewer when it is missing
 * or the user accepts an update. It then exports the scene to a fresh temporary folder and starts
 * the viewer with command-line arguments.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Priteza.Datamodel;
using static Priteza.Framework.Get;
using Priteza.CommonInternet.TransferData;
using Priteza.Framework.Util;
using System.Threading.Tasks;
using Priteza.MiroTo.Export;
using Priteza.Framework.Diagnostics;
using Priteza.MiroTo.OnlineServices;
using Priteza.Framework.Util.ZipCompression.Zip;
using Priteza.Framework.Util.Web;
using Priteza.Framework.UI;
using Priteza.Framework.AddOn;
using static Priteza.Framework.Forms.CommonForms;
using Priteza.Datamodel.Document;
using Priteza.Framework.Document;
using System.Collections.Generic;

namespace Priteza.MiroTo
{
    static class ViMotionHelper
    {
        static bool? forceUpdateViMotion;

        /// <summary>
        /// Starts the ViMotion viewer
        /// </summary>
        public static void StartViMotionViewer(Form form)
        {
            try
            {
                if (AddOnsManager.IsViMotionModuleActivated())
                {
                    Code(form);
                }
                else
                {
                    string viMotionActivationCode = string.Empty;
                    // The silent lookup is waited on for at most 3 seconds. If it has not set a
                    // code by then, the string is still empty here and the activation form is used
                    // instead.
                    Task.Run(() => { viMotionActivationCode = ActivationHelper.GetActivationCodeSilent((uint)ViMotionAddOnManager.ViMotionIDAddOnID, "Start AddOn"); }).Wait(3000);
                    if (!string.IsNullOrEmpty(viMotionActivationCode))
                    {
                        // Activation is checked again after the fetched code is stored. Settings
                        // are saved and the viewer started only if that code activates the module.
                        AddOnsManager.AddOns[(uint)ViMotionAddOnManager.ViMotionIDAddOnID].ActivationCode = viMotionActivationCode;
                        if (AddOnsManager.IsViMotionModuleActivated())
                        {
                            PritezaSettings.SaveSettings(true, null);
                            Code(form);
                            return;
                        }
                    }



                    // On the manual path the form is refilled with this add-on selected and shown
                    // modally if not already visible. Settings are saved whatever the user did,
                    // but the viewer starts only if the module is activated afterwards.
                    Framework.Get.UIManager.RaiseDialogShown();
                    ActivationCodeForm.Refill();
                    ActivationCodeForm.SelectByID((uint)ViMotionAddOnManager.ViMotionIDAddOnID);
                    if (!ActivationCodeForm.Visible)
                    {
                        ActivationCodeForm.ShowDialog();
                    }
                    PritezaSettings.SaveSettings(true, null);
                    if (AddOnsManager.IsViMotionModuleActivated())
                    {
                        Code(form);
                    }
                }
            }
            catch (Exception viewerException)
            {
                PritezaMessageBox.Show("Error starting ViMotion Viewer: " + viewerException.Message, PritezaMessageBoxTypes.Error);
            }
        }

        private static void Code(Form form)
        {
            string searchPath = PritezaSettings.AllUsersDataPath + "\\ViMotionViewer\\";
            string viMotionPath = PritezaSettings.AllUsersDataPath + "\\ViMotionViewer\\Unreal3DViewer.exe";

            bool viMotionExists = File.Exists(viMotionPath);

            string getVersionUrl = "https://downloads.example/download/GetViMotionVersion";
            // This stays DateTime.MinValue when the request or the JSON parse fails. No file date
            // is earlier than that, so no update is offered, though a missing viewer is still
            // downloaded.
            DateTime versionSevrver = DateTime.MinValue;
            try
            {
                using (new WaitCursor())
                {
                    using (WebClient wc = new WebClient())
                    {
                        wc.Headers.Add("User-Agent", "JsonDownloadSync/1.0");
                        string jsonData = wc.DownloadString(getVersionUrl);
                        versionSevrver = Newtonsoft.Json.JsonConvert.DeserializeObject<DateTime>(jsonData);
                    }
                }
            }
            catch
            {

            }

            bool mustUpdateViMotion = false;
            if (viMotionExists)
            {
                // After an install the executable is stamped with the server date, so this prompt
                // comes back only once the server reports a later date.
                DateTime vmDate = File.GetLastWriteTimeUtc(viMotionPath);
                if (vmDate < versionSevrver)
                {
                    var dialogUpdate = new global::MiroTo.ViMotionUpdateDialog();
                    string verString = versionSevrver.ToString("yyyy.MM.dd.HH");
                    dialogUpdate.SetVersionInfo(verString);
                    dialogUpdate.ShowDialog();
                    if (dialogUpdate.DialogResult.Value)
                        mustUpdateViMotion = true;
                }

            }


            if (!viMotionExists || mustUpdateViMotion)
            {
                string urlViMotion = "https://downloads.example/download/ViMotion";
                Uri uploadUri = new Uri(urlViMotion);
                // An empty path or a missing file counts as a cancelled download, and the method
                // returns without launching even an installed viewer.
                string zipViMotionFilePath = WebDownloader.DownloadFile(uploadUri, true, null);
                if (string.IsNullOrEmpty(zipViMotionFilePath) || !File.Exists(zipViMotionFilePath))
                {
                    PritezaMessageBox.Show("The operation was canceled!", PritezaMessageBoxTypes.Warning);
                    return;
                }

                using (new WaitCursor())
                {
                    try
                    {
                        // Failures while ending processes or deleting the old folder are ignored,
                        // so extraction is still attempted.
                        KillRunningViewer(viMotionPath);
                        if (Directory.Exists(searchPath))
                        {
                            Directory.Delete(searchPath, true);
                        }
                    }
                    catch
                    {

                    }
                    string path = PritezaSettings.AllUsersDataPath;
                    var zipHelper = new ZipCompressionHelper();
                    zipHelper.CreateEmptyDirectories = true;
                    // Unpacks into AllUsersDataPath. The check below reports an error if the
                    // executable did not end up at viMotionPath.
                    zipHelper.ExtractZip(zipViMotionFilePath, path, "", "*");
                    // Without a server date there is no stamp, and the stored ticks are 0.
                    if (versionSevrver != DateTime.MinValue)
                        File.SetLastWriteTimeUtc(viMotionPath, versionSevrver);
                    ModuleProperties.Instance.UnrealViewerVersion = versionSevrver.Ticks;


                }

                if (!File.Exists(viMotionPath))
                {
                    PritezaMessageBox.Show("ViMotion Viewer not found!", PritezaMessageBoxTypes.Error);
                    return;
                }
            }

            // Each launch gets its own folder, named by a GUID with its dashes removed, which
            // holds project.glb.
            string temporalPath = Path.Combine(PritezaSettings.TempPath, "ViMotionProjects", Guid.NewGuid().ToString().Replace("-", ""));
            string projectPathPath = Path.Combine(temporalPath, "project.glb");

            // Create temporal path
            if (!Directory.Exists(temporalPath))
            {
                Directory.CreateDirectory(temporalPath);
            }

            // The export runs only when a current room exists, and a Cancel result stops the
            // launch. Without a room the viewer still receives the same project path.
            if (Priteza.Framework.Get.CurRoom != null)
            {
                var exportDialog = new ExportProgressDialog();
                var result = exportDialog.ShowDialog(form, projectPathPath);
                if (result == DialogResult.Cancel)
                {
                    return;
                }
            }

            Process process = new Process();

            string arguments = " -projectpath=\"" + projectPathPath + "\"";
            // The whole path is lowercased before .glb becomes .json.
            arguments += " -projectjsonpath=\"" + projectPathPath.ToLower().Replace(".glb", ".json") + "\"";
            var currentDocument = Framework.Get.Document;
            string savePicturePath = currentDocument == null ? null : DocumentUtils.PicturesFolder(currentDocument);
            arguments += " -savepicturepath=\"" + savePicturePath + "\"";
            arguments += " -languageid=\"" + Priteza360Helper.GetShortLanguageIDForUnreal(PritezaSettings.CurrentUserSettings.CurrentLanguage) + "\"";
            arguments += " -developersmode=" + PritezaSettings.CurrentUserSettings.DevelopersMode.ToString().ToLower();
            var screen = Priteza.Framework.UI.UIManager.GetMainFormScreen();
            // The window keeps the screen's aspect ratio. For example, on a 1920x1080 screen where
            // CompensateDpi returns 560, the width is 1360 and the height is 1360 / 1.777... =
            // 765.
            double aspectRatio = (double)screen.Bounds.Width / (double)screen.Bounds.Height;
            int windowWidth = screen.Bounds.Width - DpiCompensateHelper.CompensateDpi(560);
            int windowHeight = (int)(windowWidth / aspectRatio);
            arguments += $" -ResX={windowWidth} -ResY={windowHeight} -WINDOWED";

            process.StartInfo = new ProcessStartInfo(viMotionPath, arguments);

            KillRunningViewer(viMotionPath);

            process.Start();

            // The usage report is not awaited.
            Task.Run(() =>
                            Priteza360Helper.ReportProgramAction(ActionType.RunPritezaViMotion, string.Empty));
        }

        private static void KillRunningViewer(string viMotionPath)
        {
            // Matches processes by the executable's base name and by that name with
            // -Win64-Shipping appended.
            string exeBaseName = Path.GetFileNameWithoutExtension(viMotionPath);
            string shippingName = Path.GetFileNameWithoutExtension(exeBaseName + "-Win64-Shipping");

            var procs1 = Process.GetProcessesByName(exeBaseName);
            var procs2 = Process.GetProcessesByName(shippingName);

            var procs = new List<Process>(procs1);
            procs.AddRange(procs2);

            foreach (var proc in procs)
            {
                try
                {
                    // Kill errors are swallowed so the loop continues. The finally block still
                    // waits up to 3 seconds and disposes each process.
                    ForceKill(proc.Id);
                }
                catch (InvalidOperationException)
                {

                }
                catch (Win32Exception)
                {

                }
                finally
                {
                    try
                    {
                        proc.WaitForExit(3000);
                    }
                    catch
                    {

                    }

                    proc.Dispose();
                }
            }
        }

        public static void ForceKill(int pid)
        {
            // taskkill /F /T forcibly ends the process and its child processes. It runs without a
            // window, and the call blocks until taskkill exits.
            var kill = new ProcessStartInfo
            {
                FileName = "taskkill",
                Arguments = string.Format("/F /PID {0} /T", pid),
                CreateNoWindow = true,
                UseShellExecute = false
            };

            Process.Start(kill).WaitForExit();
        }


    }
}
