/*
 * Shows reported errors in a topmost, read-only text window. The form subscribes to ErrorManager's
 * ReceiveErrorEvent when it is constructed and unsubscribes when it is disposed. It appends each
 * formatted error on the UI thread and beeps. Closing the window only hides it, so it keeps
 * receiving errors.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

using Priteza.Framework.Diagnostics;
using Priteza.Framework.UI;

namespace Priteza.Framework.Diagnostics
{
    public class ErrorReportForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.RichTextBox m_textBox;
        private System.ComponentModel.Container components = null;

        public ErrorReportForm()
        {
            InitializeComponent();
            ErrorManager.Instance.ReceiveErrorEvent +=
                new ErrorManager.ReceiveErrorHandler(Instance_ReceiveErrorEvent);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                // A new delegate for the same instance and method compares equal to the one added,
                // so this removes the subscription.
                ErrorManager.Instance.ReceiveErrorEvent -=
                   new ErrorManager.ReceiveErrorHandler(Instance_ReceiveErrorEvent);
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ErrorReportForm));
            this.m_textBox = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // m_textBox
            // 
            this.m_textBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_textBox.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.m_textBox.Location = new System.Drawing.Point(0, 0);
            this.m_textBox.Name = "m_textBox";
            this.m_textBox.ReadOnly = true;
            this.m_textBox.Size = new System.Drawing.Size(642, 166);
            this.m_textBox.TabIndex = 1;
            this.m_textBox.Text = "";
            // 
            // ErrorReportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(642, 166);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.m_textBox});
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ErrorReportForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "PriteZa errors reporter";
            this.TopMost = true;

            this.ResumeLayout(false);

        }
        #endregion

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling the close and hiding the form keeps it alive and subscribed, so it can be
            // shown again with its text kept.
            e.Cancel = true;
            base.OnClosing(e);
            this.Hide();
        }

        /// <summary>
        /// Appends the reported error to the text box
        /// </summary>
        private void Instance_ReceiveErrorEvent(string info, string msg, ErrorMessageItem errorMessageItem
                                                            , string decription) {
            // The text is formatted on the reporting thread; only the append runs on the UI
            // thread.
            string text = ErrorManager.FormatErrorMessage(info, msg, errorMessageItem, decription);

            MethodInvoker msgHandler = new MethodInvoker(delegate() {
                try {
                    m_textBox.AppendText(text + "\r\n");
                    m_textBox.Select();
                } catch { }
            });

            // From another thread the append is posted with BeginInvoke and does not wait. If the
            // handle does not exist yet, the text is dropped, but the beep below still sounds.
            if (m_textBox.InvokeRequired) {
                if (m_textBox.IsHandleCreated) {
                    m_textBox.BeginInvoke(msgHandler);
                }
            } else
                msgHandler.Invoke();

            PritezaMessageBox.Beep(MessageBeepType.Error);
        }
    }
}
