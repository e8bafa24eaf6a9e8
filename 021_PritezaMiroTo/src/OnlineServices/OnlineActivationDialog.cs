/*
 * Shows a small progress dialog that obtains an activation code for one add-on on a background
 * task and keeps the UI responsive while it waits. The work starts on the first paint. The task
 * asks the online activation service first and, if a setting allows, falls back to a network
 * operation. Failures raise a Retry/Cancel message box that can restart the task. The form is
 * never actually closed. It hides itself and re-arms, so the same instance can be shown again to
 * repeat the process.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
// -------------------------------------------

using Priteza.Framework;
using static Priteza.Framework.Get;
using Priteza.Framework.UI;
using Priteza.Framework.Skin;
using Priteza.Web.Services;
using Priteza.Web.Services.Helper;
using Priteza.Web.Services.Model.Activation;
using EventArgs = System.EventArgs;

using Strings = Priteza.MiroTo.ControlsStrings;
namespace Priteza.MiroTo.OnlineServices
{
    public class OnlineActivationDialog : Form
    {
        /// <summary>
        /// Add-on whose code is requested; it must be set before the dialog is shown, because the
        /// first paint starts the work.
        /// </summary>
        public uint AddOnID { get; set; }

        /// <summary>
        /// Written by the background task and read by DoWork after the task completes; null means
        /// no result was obtained.
        /// </summary>
        public ActivationCodeInfo ResultCode { get; set; }
        private AdvancedProgressBar m_progressBar;
        private CancellationTokenSource ctSource = null;
        private IContainer components;
        private System.Threading.Tasks.Task ThreadTask = null;
        /// <summary>
        /// Exception captured by the fetch methods instead of being thrown out of the task, so
        /// DoWork can turn it into a message.
        /// </summary>
        private Exception OccurException { get; set; }
        /// <summary>
        /// True only when DoWork itself ends the dialog; OnClosing uses it to tell that apart from
        /// a user clicking the close button.
        /// </summary>
        private bool CloseFormInternal { get; set; }
        public OnlineActivationDialog() { InitializeComponent(); }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Icon and colour lookup failures are swallowed so a skin problem cannot stop the
            // dialog from loading.
            try
            {
                Icon = Get.SkinManager.GetIconById("MainApp.ico", 32);
                m_progressBar.ProgressBarColor = ColorSchema.ActiveControlColor;
            }
            catch (Exception) { }
        }
        private void DoWork()
        {
            ResultCode = null;
            try
            {
                DialogResult = DialogResult.None;
                m_progressBar.Style = ProgressBarStyle.Marquee;
                m_progressBar.Visible = true;
                m_progressBar.Update();
                OccurException = null;
                ctSource = new CancellationTokenSource();
                // The task is created with the token but never checks it, so Cancel only stops
                // DoWork from waiting on it.
                ThreadTask = new System.Threading.Tasks.Task(TryGetActivationCode, ctSource.Token);
                ThreadTask.Start();
                bool retry;
                do
                {
                    retry = false;
                    // Busy-waits while pumping messages with DoEvents, so painting and the close
                    // button keep working; the close button's cancel is what breaks out early.
                    while (!ThreadTask.IsCompleted)
                    {
                        Application.DoEvents();
                        if (ctSource.IsCancellationRequested)
                            break;
                    }
                    if (ctSource.IsCancellationRequested)
                        return;
                    // A result counts as failed when an exception was caught, nothing came back,
                    // or the service reported an error type.
                    if (OccurException != null || ResultCode == null || ResultCode.ErrorType != ActivationErrorTypes.None)
                    {
                        string strMessage = String.Empty;
                        if (OccurException != null)
                            strMessage = Priteza360Helper.GetErrorMessage(OccurException, true, false);
                        else if (ResultCode == null)
                            strMessage = FrameworkStrings.UNKNOWN_ERROR + "\n" + FrameworkStrings.THERE_WERE_PROBLEMS_WHILE_GETTING_ACTIVATION_CODE;
                        else strMessage += ActivationHelper.GetErrorMessage(ResultCode.ErrorType);
                        // The hotline hint is appended to every failure message, e.g. a null
                        // result gives the unknown-error line, the activation-problem line, then
                        // this line.
                        strMessage += "\n" + Strings.IF_YOU_HAVE_TROUBLES_PLEASE_CONTACT_PRITEZA_HOTLINE_OR_YOUR_REGIONAL_MANAGER;
                        var result = PritezaMessageBox.Show(this, strMessage, PritezaMessageBoxTypes.RetryCancel);
                        if (result == DialogResult.Retry)
                        {   //--TRY AGAIN!
                            OccurException = null;
                            ctSource = new CancellationTokenSource();
                            ThreadTask = new System.Threading.Tasks.Task(TryGetActivationCode, ctSource.Token);
                            ThreadTask.Start();
                            retry = true;
                        }
                    }
                } while (retry);
            }
            finally
            {
                // Runs on success, cancel and exception alike, so the dialog always hides and
                // re-arms firstPaint for the next show.
                CloseFormInternal = true;
                Hide();
                firstPaint = true;
            }
        }
        public void TryGetActivationCode()
        {
            ResultCode = null;
            OccurException = null;

            //--Try online activation first!
            ResultCode = GetActivationCode(AddOnID);
            // The network fallback runs only when the setting is enabled and the online attempt
            // produced no code at all.
            if (PritezaSettings.EnableUseNetworkUpdateServer)
            {
                //--Try network server activation if online activation fail!
                if (ResultCode == null || String.IsNullOrEmpty(ResultCode.Code))
                    ResultCode = GetActivationCodeFromNetwork(AddOnID);
            }
        }
        private ActivationCodeInfo GetActivationCodeFromNetwork(uint addOnID)
        {
            ActivationCodeInfo activationCodeInfo = null;
            try
            {
                // The operation is looked up by this signature string, and nothing happens if it
                // is not registered.
                string operationName = "void PritezaClient::GetActivationCodesSilent(CustomerInfo)";
                if (OperationManager.Exist(operationName))
                {
                    List<uint> lstCodes = new List<uint>();
                    lstCodes.Add(addOnID);
                    // A single-entry ID list is passed, and a dictionary from add-on ID to code
                    // string is expected back.
                    var result = (Dictionary<uint, string>)OperationManager.Execute(operationName, new object[] { lstCodes });
                    if (result != null && result.ContainsKey(addOnID) && !String.IsNullOrEmpty(result[addOnID]))
                    {
                        activationCodeInfo = new ActivationCodeInfo(result[addOnID]);
                        // A successful fallback clears any exception left by the failed online
                        // attempt, so DoWork treats the result as good.
                        OccurException = null;
                    }
                }
            }
            catch (Exception eX) { OccurException = eX; }
            return activationCodeInfo;
        }
        private ActivationCodeInfo GetActivationCode(uint addOnID)
        {
            ActivationCodeInfo activationCodeInfo = null;
            IDisposablePritezaActivationServiceClient activationService = null;
            try
            {
                activationService = ProxyServicesAccessHelper.ConnectToPritezaActivationService();
                var info = Priteza360Helper.GetCustomerInfo(false);

                // With this specific add-on ID on a server application, 0 is sent to the service
                // instead.
                if (addOnID == 200604 && ProductVersionInfo.IsPriteZaServerApplication())
                    addOnID = 0;
                activationCodeInfo = activationService.GetActivationCode(info, addOnID);
                if (activationCodeInfo.ErrorType != ActivationErrorTypes.None)
                {
                    // A service-reported error is also published to ResultCode immediately, and
                    // any code that came with it is still converted to text form.
                    ResultCode = activationCodeInfo;
                    if (!String.IsNullOrEmpty(activationCodeInfo.Code))
                        activationCodeInfo.Code = ActivationHelper.ConvertToTextCode(activationCodeInfo.Code);
                }
                else activationCodeInfo.Code = ActivationHelper.ConvertToTextCode(activationCodeInfo.Code);
            }
            catch (Exception eX) { OccurException = eX; }
            finally
            {
                // The service client is disposed whether the call succeeded or threw.
                if (activationService != null)
                    activationService.Dispose();
                activationService = null;
            }
            return activationCodeInfo;
        }
        private bool firstPaint = true;
        protected override void OnPaint(PaintEventArgs e)
        {
            // Starts the work only once per show; OnClosing and DoWork reset the flag, and
            // DesignMode keeps the designer from running it.
            if (firstPaint && !DesignMode)
            {
                CloseFormInternal = false;
                firstPaint = false;
                // Refreshes the bar before DoWork so it is drawn before the loop begins.
                m_progressBar.Refresh();
                DoWork();
            }
            base.OnPaint(e);
        }
        protected override void OnClosing(CancelEventArgs e)
        {
            // A user close cancels the wait and reports Cancel, but the form is only hidden.
            if (!CloseFormInternal)
            {   //--close with close button click
                ctSource.Cancel();
                Hide();
                DialogResult = DialogResult.Cancel;
                firstPaint = true;
            }
            // Closing is always cancelled, which is why this dialog hides and stays reusable
            // rather than being disposed by a close.
            e.Cancel = true;
            base.OnClosing(e);
        }
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (!Visible)
            {
                // Switching back to Blocks stops the marquee animation while the dialog is hidden.
                m_progressBar.Style = ProgressBarStyle.Blocks;
            }
        }

        #region Windows Form Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        private void InitializeComponent()
        {
            this.m_progressBar = new Framework.UI.AdvancedProgressBar();
            this.SuspendLayout();
            // 
            // m_progressBar
            // 
            this.m_progressBar.Location = new System.Drawing.Point(12, 11);
            this.m_progressBar.Name = "m_progressBar";
            this.m_progressBar.Size = new System.Drawing.Size(394, 23);
            this.m_progressBar.TabIndex = 0;
            // 
            // OnlineActivationDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(418, 46);
            this.Controls.Add(this.m_progressBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OnlineActivationDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Online Activation";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// P/Invoke declaration of the user32 call that blocks the thread until a new message
        /// arrives in its queue.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "WaitMessage", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern void WaitMessage();
    }
}
