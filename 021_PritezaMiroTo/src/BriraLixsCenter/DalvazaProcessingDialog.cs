/*
 * A modal progress dialog that runs one of three long operations, chosen by the ShowDialog
 * overload that was called: rendering viewpoints into an ImageListView, OAuth2 authorization with
 * the given settings, or, failing both, PDF generation from two file paths. Each overload first
 * calls ResetState and then stores its inputs. OnShown inspects those inputs in that order and
 * starts the matching operation on a pool task, which passes UI work back to the UI thread through
 * BeginInvoke. Each operation ends by setting DialogResult (OK on success, otherwise No) and
 * hiding the form, which ends the modal call. Closing the dialog raises the shared upload cancel
 * flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework.Document.Thumbnails;
using static Priteza.Framework.Get;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.MiroTo.OnlineServices;

namespace Priteza.MiroTo.BriraLixsCenter
{
    public class DalvazaProcessingDialog : PritezaDialog
    {
        /// <summary>
        /// The most recently started operation. Starting a new one waits up to 5 seconds for it if
        /// it is still running and then continues regardless.
        /// </summary>
        private Task m_operationLongTask;
        private IContainer components;
        internal System.Windows.Forms.ProgressBar m_progressBar;

        public DalvazaProcessingDialog()
        {
            InitializeComponent();
        }

        private string PdfFilePath { get; set; }
        private string ConfigurationFilePath { get; set; }
        private List<Viewpoint> Viewpoints { get; set; }
        private ImageListView ImageListView { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.Icon = SkinManager.GetIconById("MainApp.ico", 32);
        }

        /// <summary>
        /// These overloads hide Form.ShowDialog rather than override it, so they only run when
        /// called through a DalvazaProcessingDialog reference.
        /// </summary>
        public new DialogResult ShowDialog(IWin32Window owner, string filename, string configurationFilePath)
        {
            // ResetState must run before the fields are assigned, since it clears all of them and would
            // wipe the new values.
            this.ResetState();
            this.PdfFilePath = filename;
            this.ConfigurationFilePath = configurationFilePath;
            return base.ShowDialog(owner);
        }

        public new DialogResult ShowDialog(IWin32Window owner, ImageListView imageListView)
        {
            this.ResetState();
            this.ImageListView = imageListView;
            return base.ShowDialog(owner);
        }

        /// <summary>
        /// A non-null m_settings is what makes OnShown choose authorization, provided no
        /// ImageListView is set.
        /// </summary>
        public DialogResult ShowDialogAuthorization(IWin32Window owner, BriraLixCenterSettings settings)
        {
            this.ResetState();
            this.m_settings = settings;
            return base.ShowDialog(owner);
        }



        private BriraLixCenterSettings m_settings { get; set; }



        /// <summary>
        /// Clears the inputs of any earlier call so that a reused dialog does not carry over state
        /// that would change OnShown's choice of operation.
        /// </summary>
        private void ResetState() 
        {
            this.DialogResult = DialogResult.No;
            this.Viewpoints = null;
            this.ImageListView = null;
            this.ConfigurationFilePath = string.Empty;
            this.PdfFilePath = string.Empty;
            this.m_settings = null;
        }

        private void GeneratePdfAsync()
        {
            // TimeSpan(0, 0, 0, 5) is 0 days, 0 hours, 0 minutes and 5 seconds.
            if (m_operationLongTask != null && m_operationLongTask.Status == TaskStatus.Running)
                m_operationLongTask.Wait(new TimeSpan(0, 0, 0, 5));

            // Passing 0 switches the bar to Marquee, because the exact progress is not known yet.
            this.SetProgressBar(0);
            m_operationLongTask = Task.Run(() =>
            {
                System.Threading.Thread.Sleep(200);
                this.BeginInvoke(new Action(() =>
                {
                    var progressHandler = new ProgressHandler(m_progressBar);
                    this.Text = "Generate pdf file.";
                    // This runs inside BeginInvoke, so SaveToPdf executes on the UI thread; the
                    // pool task ends as soon as it has posted the delegate. The operation is
                    // looked up by its signature string and receives both paths plus a
                    // ProgressHandler tied to m_progressBar.
                    OperationManager.Execute("void Output::SaveToPdf(string, string)", new object[] { PdfFilePath, ConfigurationFilePath, progressHandler });// filename, configurationFilePath

                    this.DialogResult = DialogResult.OK;
                    this.Hide();

                    // The paths are cleared only after the save has returned.
                    this.ConfigurationFilePath = string.Empty;
                    this.PdfFilePath = string.Empty;
                }));
            });
        }

        private void RenderinViewpointsAsync()
        {
            if (m_operationLongTask != null && m_operationLongTask.Status == TaskStatus.Running)
                m_operationLongTask.Wait(new TimeSpan(0, 0, 0, 5));

            this.SetProgressBar(0);
            m_operationLongTask = Task.Run(() =>
            {
                System.Threading.Thread.Sleep(200);
                this.BeginInvoke(new Action(() =>
                {
                    this.Text = "Rendering pictures. ";
                }));

                bool success = false;
                try
                {
                    // Reads the JSON settings file, or creates it with defaults, on the pool
                    // thread, solely to obtain the render resolution.
                    var settings = BriraLixCenterSettings.LoadBeratungCenterSettings(getAccessTokenFromRegistry: false);
                    var viewpointsHelper = new RenderViewpointsHelper();
                    // Blocking the pool thread here keeps the UI thread free while rendering; OK is
                    // set only after the task ends, and a faulted task throws out of Wait, so the
                    // result is then No.
                    var task = viewpointsHelper.StartRendereingAsync(this.ImageListView, settings.GetRenderResolution());
                    task.Wait();
                    success = true;
                }
                finally
                {
                    // Posted from finally, so the dialog closes even when rendering throws.
                    this.BeginInvoke(new Action(() =>
                    {
                        this.DialogResult = success ? DialogResult.OK : DialogResult.No;
                        this.Hide();
                    }));
                }
            });
        }

        private void AuthorizationAsync()
        {
            if (m_operationLongTask != null && m_operationLongTask.Status == TaskStatus.Running)
                m_operationLongTask.Wait(new TimeSpan(0, 0, 0, 5)); 

            this.SetProgressBar(0);
            m_operationLongTask = Task.Run(() =>
            {
                System.Threading.Thread.Sleep(200);
                this.BeginInvoke(new Action(() =>
                {
                    this.Text = "Authorization ... ";
                }));

                // Built from the settings passed to ShowDialogAuthorization and disposed in the
                // finally below.
                var oAuth2Service = new OAuth2Service(m_settings);
                bool success = false;
                try
                {
                    // With an async lambda, Task.Run returns a task for the whole async body, so
                    // taskAuth.Wait() also waits past the await. The captured success variable is
                    // written inside the lambda and read after the wait.
                    var taskAuth = Task.Run(async () =>
                    {
                        string error = null;
                        try
                        {
                            error = await oAuth2Service.Autorize(this);
                            success = error == null;
                        }
                        catch (Exception ex)
                        {
                            error = ex.Message;
                        }
                        // If Autorize returns an empty string, success stays false, yet no message
                        // is shown, so the result is No with no explanation.
                        if (!string.IsNullOrEmpty(error))
                            this.BeginInvoke(new Action(() =>
                            {
                                PritezaMessageBox.Show(
                                    $"Problem with authorization. {error} " +
                                    $"\nEnd point: {m_settings.TokenServiceUrl}",
                                    PritezaMessageBoxTypes.ShowError, true);
                            }));
                    });
                    // Exceptions from Autorize are caught inside the lambda, so this wait does not
                    // normally throw.
                    taskAuth.Wait();
                }
                finally
                {
                    // Disposed even if the wait throws; the result is then still No from ResetState.
                    oAuth2Service.Dispose();
                }

                this.BeginInvoke(new Action(() =>
                {
                    if (success)
                        this.DialogResult = DialogResult.OK;
                    else
                        this.DialogResult = DialogResult.No;
                    this.Hide();
                }));
            });
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Priority order: an ImageListView wins over settings, and with neither set, PDF
            // generation runs even if the paths are empty.
            if (this.ImageListView != null)
            {
                this.RenderinViewpointsAsync();
            }
            else if (m_settings != null)
            {
                this.AuthorizationAsync();
            }
            else
            {
                this.GeneratePdfAsync();
            }
        }

        private void OnProgress(int value)
        {
        }

        /// <summary>
        /// Invoke blocks until the UI thread runs the delegate; when called from the UI thread, as
        /// from OnShown, it runs inline. A value of 0 or less, or one at or above Maximum, selects
        /// Marquee. Any other value switches to Blocks and advances the bar by Step (1) rather than
        /// to the value itself: with Maximum 100, a value of 5 moves the bar forward by one.
        /// </summary>
        private void SetProgressBar(int value)
        {
            m_progressBar.Invoke(new Action(() =>
            {
                if (value <= 0 || m_progressBar.Maximum <= value)
                {
                    m_progressBar.Style = ProgressBarStyle.Marquee;
                }
                else
                {
                    if (m_progressBar.Style != ProgressBarStyle.Blocks)
                        m_progressBar.Style = ProgressBarStyle.Blocks;
                    m_progressBar.PerformStep();
                }
            }));
        }

        private DialogResult ShowMessageBoxMainThread(string text)
        {
            DialogResult result;
            // Off the UI thread, the method re-enters itself through a synchronous Invoke and
            // returns the Yes/No answer from there.
            if (InvokeRequired)
            {
                var del = new UploadPriteza360ServiceUtils.ShowMessageBoxDelegate(ShowMessageBoxMainThread);
                return (DialogResult)Invoke(del, text);
            }
            result = PritezaMessageBox.Show(this, text, PritezaMessageBoxTypes.YesNo);
            return result;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // The static flag is set before the base handling runs, so it is set even if a Closing
            // handler then cancels the close.
            UploadPriteza360ServiceUtils.CancelUpload = true;
            base.OnClosing(e);
        }





        /// <summary>
        /// Step = 1 here sets how far each PerformStep call in SetProgressBar moves the bar.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_progressBar = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // m_progressBar
            // 
            this.m_progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.m_progressBar.Location = new System.Drawing.Point(16, 23);
            this.m_progressBar.Margin = new System.Windows.Forms.Padding(6);
            this.m_progressBar.Name = "m_progressBar";
            this.m_progressBar.Size = new System.Drawing.Size(732, 40);
            this.m_progressBar.Step = 1;
            this.m_progressBar.TabIndex = 0;
            // 
            // GeneratePdfDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(770, 92);
            this.Controls.Add(this.m_progressBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Margin = new System.Windows.Forms.Padding(12);
            this.Name = "GeneratePdfDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Generating Pdf file.";
            this.ResumeLayout(false);

        }

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
