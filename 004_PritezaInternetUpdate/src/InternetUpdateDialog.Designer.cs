namespace Priteza.InternetUpdate
{
    partial class InternetUpdateDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InternetUpdateDialog));
            this.m_labelLoading = new System.Windows.Forms.Label();
            this.m_embeddedPageContainer = new Priteza.ItemProcessor.EmbeddedPageContainer();
            this.SuspendLayout();
            // 
            // m_labelLoading
            // 
            this.m_labelLoading.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_labelLoading.AutoSize = true;
            this.m_labelLoading.BackColor = System.Drawing.Color.Transparent;
            this.m_labelLoading.Font = new System.Drawing.Font("Microsoft Sans Serif", 17F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_labelLoading.Location = new System.Drawing.Point(277, 236);
            this.m_labelLoading.Name = "m_labelLoading";
            this.m_labelLoading.Size = new System.Drawing.Size(124, 29);
            this.m_labelLoading.TabIndex = 1;
            this.m_labelLoading.Text = "Loading ...";
            // 
            // m_embeddedPageContainer
            // 
            this.m_embeddedPageContainer.CurrentPage = null;
            this.m_embeddedPageContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_embeddedPageContainer.Location = new System.Drawing.Point(0, 0);
            this.m_embeddedPageContainer.Name = "m_embeddedPageContainer";
            this.m_embeddedPageContainer.Size = new System.Drawing.Size(634, 592);
            this.m_embeddedPageContainer.TabIndex = 0;
            // 
            // InternetUpdateDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(634, 592);
            this.Controls.Add(this.m_labelLoading);
            this.Controls.Add(this.m_embeddedPageContainer);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(400, 300);
            this.Name = "InternetUpdateDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Internet Update";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Priteza.ItemProcessor.EmbeddedPageContainer m_embeddedPageContainer;
        private System.Windows.Forms.Label m_labelLoading;
    }
}
