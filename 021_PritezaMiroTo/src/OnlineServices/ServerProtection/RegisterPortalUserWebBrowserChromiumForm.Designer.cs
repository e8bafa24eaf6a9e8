namespace Priteza.MiroTo.OnlineServices.ServerProtection
{
    partial class RegisterPortalUserWebBrowserChromiumForm
    {
        private System.ComponentModel.IContainer components = null;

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
            this.m_webBrowser = new Priteza360ChromiumBrowser();
            this.SuspendLayout();
            // 
            // m_webBrowser
            // 
            this.m_webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_webBrowser.IsLogged = false;
            this.m_webBrowser.Location = new System.Drawing.Point(0, 0);
            this.m_webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.m_webBrowser.Name = "m_webBrowser";
            this.m_webBrowser.Size = new System.Drawing.Size(1201, 678);
            this.m_webBrowser.TabIndex = 1;
            // 
            // RegisterPortalUserWebBrowserChromiumForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1201, 678);
            this.Controls.Add(this.m_webBrowser);
            this.Name = "RegisterPortalUserWebBrowserForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "PriteZa Portal";
            this.MaximizeBox = true;
            this.ResumeLayout(false);
        }

        private Priteza360ChromiumBrowser m_webBrowser;
    }
}
