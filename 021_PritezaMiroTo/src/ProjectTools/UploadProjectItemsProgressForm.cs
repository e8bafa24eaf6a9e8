/*
 * A progress window for an upload run by UploadProjectItemsHelper. Upload subscribes to the
 * helper's progress, completion and error events, starts the asynchronous upload, and shows the
 * form owned by the caller's form while the helper's thread is alive. The handlers may run off the
 * UI thread, so they marshal screen changes with BeginInvoke and skip them while no window handle
 * exists. The UploadCompleted and OccurError flags drive closing. Completion without error closes
 * the form automatically; an error keeps it open with red messages; closing before either asks the
 * user to confirm cancellation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.UI;
using Color = System.Drawing.Color;

using Strings = Priteza.MiroTo.ControlsStrings;
namespace Priteza.MiroTo.ProjectTools
{
    public class UploadProjectItemsProgressForm : Form
    {
        #region Private Member Variables
        private System.ComponentModel.IContainer components;
        private ProgressBar m_progressBar;
        private RichTextBox m_richTextBox;


        #endregion Private Member Variables

        #region Constructors

        public UploadProjectItemsProgressForm()
        {
            InitializeComponent();

            // Percent values from progress events go straight into Value, so the bar must span
            // 0–100. A value outside Minimum..Maximum makes the ProgressBar setter throw.
            m_progressBar.Maximum = 100;
        }

        #endregion Constructors

        #region Public Properties

        /// <summary>
        /// Set only when the user confirms cancellation in OnClosing, so callers can tell a
        /// cancelled run from a finished one after the form closes.
        /// </summary>
        public bool Cancel { get; private set; } = false;

        private bool UploadCompleted { get; set; } = false;

        private bool OccurError { get; set; } = false;

        private UploadProjectItemsHelper UploadProjectItemsHelper { get; set; }

        #endregion Public Properties

        #region Private Methods

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            Text = Strings.UPLOAD_PROJECT_DESIGN_ITEMS;

            try
            {
                Icon = Framework.Get.SkinManager.GetIconById("MainApp.ico", 32);
            }
            catch
            {
            }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible)
            {
                BringToFront();
            }
        }

        /// <summary>
        /// The handlers are attached before UploadProjectItemsAsync, so events raised as soon as
        /// the upload runs reach this form.
        /// </summary>
        public void Upload(Form form, UploadProjectItemsHelper uploadProjectItemsHelper)
        {
            try
            {
                m_progressBar.Value = 0;
                UploadProjectItemsHelper = uploadProjectItemsHelper;
                uploadProjectItemsHelper.UploadProgressChanged += UploadProjectProgressHelper_UploadProgressChanged;
                uploadProjectItemsHelper.UploadCompleted += UploadProjectProgressHelper_UploadCompleted;
                uploadProjectItemsHelper.UploadErrors += UploadProjectProgressHelper_UploadError;
                uploadProjectItemsHelper.UploadProjectItemsAsync();

                // When the helper's thread has already ended by this check, the form is not shown
                // from here.
                if (uploadProjectItemsHelper.IsAliveThread())
                {
                    this.Show(form);
                }

            }
            catch (Exception ex)
            {
                // Setting OccurError lets the user close without the cancel prompt, and stops the
                // completion handler from closing the form.
                OccurError = true;
                ShowErrorMessage(ex.Message);
                if (!Visible)
                {
                    this.Show(form);
                }
            }
        }

        private void ShowErrorMessage(string msg)
        {
            m_richTextBox.AppendText(msg, Color.Red);
            // The text box is anchored on all sides and built with zero height, so growing the
            // window is what makes the message visible.
            this.Height = 250;
        }

        private void ShowErrors(List<Tuple<string, string>> errors)
        {

            foreach (var error in errors)
            {
                m_richTextBox.AppendText(error.Item1, Color.Black);
                // add ending with red color
                m_richTextBox.AppendText("  -  [" + error.Item2 + "]", Color.Red);
                m_richTextBox.AppendText(Environment.NewLine);

            }

            // The height is 80 plus 15 per error, clamped to 250..600. For example, 3 errors give
            // 125, raised to 250; 20 give 380; 40 give 680, cut to 600.
            var height = 80 + (errors.Count * 15);
            if (height > 600)
            {
                height = 600;
            }

            if (height < 250)
            {
                height = 250;
            }

            this.Height = height;
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Form.Closing" /> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.ComponentModel.CancelEventArgs" /> that contains the event data.</param>
        protected override void OnClosing(CancelEventArgs e)
        {
            // The prompt appears only while the upload is still running; after completion or an
            // error the window closes without asking.
            if (!UploadCompleted && !OccurError)
            {
                var dialogResult = PritezaMessageBox.Show(this, Strings.DO_YOU_WANT_CANCEL_OPERATION, PritezaMessageBoxTypes.YesNo);
                if (dialogResult == DialogResult.Yes)
                {
                    Cancel = true;
                    if (UploadProjectItemsHelper != null)
                    {
                        UploadProjectItemsHelper.CancelUpload();
                        // Detaching after CancelUpload keeps later progress, completion and error
                        // events from reaching the closing form.
                        UploadProjectItemsHelper.UploadProgressChanged -= UploadProjectProgressHelper_UploadProgressChanged;
                        UploadProjectItemsHelper.UploadCompleted -= UploadProjectProgressHelper_UploadCompleted;
                        UploadProjectItemsHelper.UploadErrors -= UploadProjectProgressHelper_UploadError;
                    }
                }
                else
                {
                    // Answering No keeps the window open and leaves the upload running.
                    e.Cancel = true;
                    return;
                }
            }
        }

        private void UploadProjectProgressHelper_UploadError(object sender, List<Tuple<string, string>> errors)
        {
            OccurError = true;
            // BeginInvoke needs a window handle. Without one the error is only recorded in
            // OccurError, which still prevents the automatic close.
            if (IsHandleCreated)
            {
                BeginInvoke(new Action(() => ShowErrors(errors)));
            }
        }

        private void UploadProjectProgressHelper_UploadCompleted(object sender, EventArgs e)
        {
            UploadCompleted = true;
            if (UploadProjectItemsHelper != null)
            {
                UploadProjectItemsHelper.UploadProgressChanged -= UploadProjectProgressHelper_UploadProgressChanged;
                UploadProjectItemsHelper.UploadCompleted -= UploadProjectProgressHelper_UploadCompleted;
            }
            // Gives the handle one 500 ms chance to appear. If it is still missing afterwards, no
            // close is queued.
            if (!IsHandleCreated)
            {
                Thread.Sleep(500);
            }
            if (IsHandleCreated && !OccurError)
            {
                // Close is queued to the UI thread. With OccurError set the form stays open so the
                // errors remain readable.
                BeginInvoke(new Action(() => Close()));
            }
        }

        private void UploadProjectProgressHelper_UploadProgressChanged(object sender, int percent)
        {
            // Updates that arrive before the handle exists are dropped, not queued.
            if (IsHandleCreated == false)
                return;

            BeginInvoke(new Action(() =>
                {

                    m_progressBar.Value = percent;
                    // A percent of 0 keeps the bar in marquee mode, showing activity without an
                    // amount; any positive value switches to blocks that show the fill.
                    if (m_progressBar.Value > 0)
                    {
                        m_progressBar.Style = ProgressBarStyle.Blocks;
                    }
                    else
                    {
                        m_progressBar.Style = ProgressBarStyle.Marquee;
                    }
                }
                ));
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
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
            m_progressBar = new ProgressBar();
            m_richTextBox = new RichTextBox();
            SuspendLayout();
            // 
            // m_progressBar
            // 
            m_progressBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_progressBar.Location = new System.Drawing.Point(9, 11);
            m_progressBar.Name = "m_progressBar";
            m_progressBar.Size = new System.Drawing.Size(416, 22);
            m_progressBar.Style = ProgressBarStyle.Marquee;
            m_progressBar.TabIndex = 0;
            // 
            // m_richTextBox 
            // 
            m_richTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_richTextBox.Location = new System.Drawing.Point(9, 56);
            m_richTextBox.Name = "m_richTextBox";
            m_richTextBox.Size = new System.Drawing.Size(415, 0);
            m_richTextBox.TabIndex = 1;
            m_richTextBox.Text = "";
            // 
            // UploadProjectItemsProgressForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(436, 43);
            Controls.Add(m_richTextBox);
            Controls.Add(m_progressBar);
            MaximizeBox = false;
            Name = "UploadProjectItemsProgressForm";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Upload project design items";
            ResumeLayout(false);

        }

        #endregion Windows Form Designer generated code

        #endregion Private Methods


    }

    static class RichTextBoxExtensions
    {
        /// <summary>
        /// Placing an empty selection at the end makes SelectionColor apply only to the appended
        /// text. Resetting it to ForeColor afterwards keeps later plain AppendText calls, such as
        /// the newline in ShowErrors, in the default color.
        /// </summary>
        public static void AppendText(this RichTextBox box, string text, Color color)
        {
            box.SelectionStart = box.TextLength;
            box.SelectionLength = 0;

            box.SelectionColor = color;
            box.AppendText(text);
            box.SelectionColor = box.ForeColor;
        }
    }
}
