/*
 * Final wizard step that hands the downloaded updates to the external installer. When activated,
 * it closes the dialog if nothing is stored locally. Otherwise it hides the form, waits in a modal
 * WaitingDialog, closes the form and starts Installer2.exe. The installer's command line describes
 * the product, version, bitness, data paths, language and update folder. The modal wait always
 * finishes before the installer starts, and the dialog is already closed by then.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;


using Priteza.ItemProcessor;
using Priteza.CommonInternet;
using Priteza.CommonInternet.TransferData;

namespace Priteza.InternetUpdate
{
	public class FinishPage : Priteza.ItemProcessor.EmbeddedPage
	{        
        private System.ComponentModel.IContainer components = null;

        #region Constructor
        public FinishPage()
        {            
            InitializeComponent();                        
        }
        #endregion                                       
        #region page overrides
        protected override void OnActivate()
		{
			base.OnActivate ();

			// With no local items there is nothing to install, so the wizard simply closes.
			List<LocalUpdateItem> localItems = Priteza.ItemProcessor.ItemManager.LoadLocalItems();
			if(localItems.Count == 0)
			{
				this.FindForm().Close();
				return;
			}

			this.FindForm().Hide();
			CheckPritezaClosing();
			this.FindForm().Close();
			GoToInstaller();
		}
        #endregion                

		// Start new process -> eliminate Vista Elevated from thise process...
		public static void GoToInstaller()
		{
			// call installer ...
            try
            {       
                // The path is relative, so it is resolved against the current directory at the
                // time of the call. Changing it also makes the later FileInfo("Installer2.exe")
                // point into that folder.
                Directory.SetCurrentDirectory("Installer\\Installer2");

                // Each value is quoted so a path with spaces stays one argument.
                string commandLine = "program:\"" + Priteza.Framework.ProductVersionInfo.ProductName + "\"";

                VersionInfo currVer = VersionManager.GetPritezaVersionInfo();
                // Only major and minor are passed; for example, version 5.2.1 gives version:"5.2".
                commandLine += " version:\"" + currVer.Version.Major + "." + currVer.Version.Minor + "\"";
                // Bitness comes from the product name, not from the running process: it is x64
                // only when the name contains "x64".
                string bitness = "x86";
                if (Priteza.Framework.ProductVersionInfo.ProductName.Contains("x64"))
                    bitness = "x64";
                commandLine += " bitness:\"" + bitness + "\"";
                // Trailing slashes are cut so these paths do not end in a backslash just before
                // their closing quote.
                commandLine += " PritezaDir:\"" + Priteza.Framework.Util.FileUtils.IOUtils.CutTrailingSlash(Priteza.Framework.Get.PritezaSettings.PritezaPath) + "\"";
                commandLine += " TileDBPath:\"" + Priteza.Framework.Util.FileUtils.IOUtils.CutTrailingSlash(Path.GetDirectoryName(Priteza.Framework.Get.PritezaSettings.TileDBFileName)) + "\"";
                commandLine += " TileImagesPath:\"" + Priteza.Framework.Util.FileUtils.IOUtils.CutTrailingSlash(Priteza.Framework.Get.PritezaSettings.TilesPicturesRoot) + "\"";

                if (IUResourceManager.Instance.CurrentCultureInfo != null 
                    && !string.IsNullOrEmpty(IUResourceManager.Instance.CurrentCultureInfo.Name))
                {
                    // The culture name is added without quotes, and only when one is set.
                    commandLine += " language:" + IUResourceManager.Instance.CurrentCultureInfo.Name;
                }

                commandLine += " pathtoupdates:\"" + Priteza.Framework.Get.PritezaSettings.InternetUpdatesPath + "\"";
                                                                                                                
                Process process = new Process();

                // Configure the process using the StartInfo properties.
                FileInfo fileInfo = new FileInfo("Installer2.exe");
                String execDir = Directory.GetCurrentDirectory();
                process.StartInfo = new ProcessStartInfo(fileInfo.FullName, commandLine);
                // HACK: Vista - we need elevated rights for installation
                if (System.Environment.OSVersion.Version.Major >= 6) // only Vista and Windows 7/8
                    process.StartInfo.Verb = "runas"; // elevated rights
                // HACK: end
                process.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
                
                // Shell execution is needed for the "runas" verb set above. A declined elevation
                // prompt comes back as an exception, which the handler below catches.
                process.StartInfo.UseShellExecute = true;
                process.Start();

            }
            catch (Exception e)
            {
                // Any failure is logged and also shown to the user with a localized message.
                string message = IUResourceManager.Instance.GetString("CannotRunInstallation");
                ErrorManager.Report("FinishPage::GoToInstaller", message, e);
                MessageBox.Show(message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            
        }

		// Checks whether Priteza is opened. If so, user is force to close it
		static private void CheckPritezaClosing()
		{
            // Blocks until the WaitingDialog closes, so the installer never starts before then.
            WaitingDialog wait = new WaitingDialog();
            wait.ShowDialog();
		}

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // FinishPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "FinishPage";
            this.Size = new System.Drawing.Size(580, 350);
            this.ResumeLayout(false);
        }

	}
}
