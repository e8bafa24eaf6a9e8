namespace Priteza.CylaRex.Import
{
    using System.ComponentModel;
    using System.Windows.Forms;
    using Framework;
    using Framework.UI;
    using Framework.Util;

    public class IfcProgressForm : Form
    {
        private System.ComponentModel.IContainer components;

        private AdvancedProgressBar m_progressBar;

        private System.Windows.Forms.Label m_progressMessageLabel;

        /// <summary>
        /// Initializes a new instance of the <see cref="IfcProgressForm"/> class.
        /// </summary>
        public IfcProgressForm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Appelée lors du chargement de la fenêtre.
        /// </summary>
        /// <param name="e">L’objet <see cref="EventArgs"/> qui contient les données de l’événement.</param>
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            this.m_progressBar.ProgressBarColor = Priteza.Framework.Skin.ColorSchema.ActiveControlColor;
        }

        /// <summary>
        /// Handles the ProgressChanged event of the IfcCreatingGeometry control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.ProgressChangedEventArgs"/> instance containing the event data.</param>
        public void IfcCreatingGeometry_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if ((sender as BackgroundWorker).CancellationPending)
            {
                this.Close();
            }

            // Exit if the handle is not created yet
            if (!this.IsHandleCreated || e.ProgressPercentage > 100 || e.ProgressPercentage < 0)
            {
                return;
            }

            this.BeginInvoke(
                (MethodInvoker)delegate
                {
                    this.m_progressBar.Value = e.ProgressPercentage;
                    this.m_progressMessageLabel.Text = e.UserState.ToString();
                    this.m_progressBar.Invalidate();
                });
        }

        /// <summary>
        /// Handles the RunWorkerCompleted event of the Worker control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.RunWorkerCompletedEventArgs"/> instance containing the event data.</param>
        public void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Exit if the handle is not created yet
            if (!this.IsHandleCreated)
            {
                return;
            }

            this.BeginInvoke(
            (MethodInvoker)delegate
            {
                if (this != null)
                {
                    this.Close();
                }
            });
        }

        /// <summary>
        /// Releases unmanaged resources and performs other cleanup operations before the
        /// <see cref="System.Windows.Forms.Form"/> is reclaimed by garbage collection.
        /// </summary>
        /// <param name="disposing">
        /// true to release both managed and unmanaged resources; false to release only unmanaged
        /// resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_progressBar = new AdvancedProgressBar();
            this.m_progressMessageLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            this.m_progressMessageLabel.Location = new System.Drawing.Point(9, 11);
            this.m_progressMessageLabel.Name = "m_progressMessageLabel";
            this.m_progressMessageLabel.Size = new System.Drawing.Size(341, 22);
            this.m_progressMessageLabel.TabIndex = 0;
            this.m_progressBar.Location = new System.Drawing.Point(9, 35);
            this.m_progressBar.Name = "m_progressBar";
            this.m_progressBar.Size = new System.Drawing.Size(341, 22);
            this.m_progressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.m_progressBar.TabIndex = 1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(361, 65);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Controls.Add(this.m_progressBar);
            this.Controls.Add(this.m_progressMessageLabel);
            this.Name = "IfcProgressForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Import";
            this.ResumeLayout(false);
        }
    }
}
