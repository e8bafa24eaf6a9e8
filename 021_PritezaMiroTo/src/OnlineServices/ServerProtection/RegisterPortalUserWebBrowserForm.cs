/*
 * A window hosting the portal web browser. The caller sets RedirectTo, OnLoad sizes the form
 * against the current screen's working area, and OnShown hands RedirectTo to the browser to sign
 * in on the site and open that page. Escape closes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using static Priteza.Framework.Get;

namespace Priteza.MiroTo.OnlineServices.ServerProtection
{
    public class RegisterPortalUserWebBrowserForm : Form
    {
        private System.ComponentModel.IContainer components;
        private Priteza360WebBrowser m_webBrowser;
        public RegisterPortalUserWebBrowserForm()
        {
            InitializeComponent();
        }

        public string RedirectTo { get; set; }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Icon = SkinManager.GetIconById("MainApp.ico", 32);
            var screen = Screen.GetWorkingArea(this);
            int width = screen.Width;
            int height = screen.Height;

            // Sized from the working area minus margins: if Width is 1200, leftX is 300, and on a
            // 1920 by 1040 area the form becomes 1620 by 840 at x 150 and 100 below the area's
            // top.
            int topY = 200;
            var leftX = Width / 4;

            Width = width - leftX;
            Height = height - topY;

            Location = new Point(leftX / 2, screen.Location.Y + topY / 2);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Basic customer info filling is off only for the exact, case-sensitive value
            // "Register-full"; any other value, null included, enables it.
            m_webBrowser.AllowFillBasicCustomerInfo = RedirectTo != "Register-full";
            m_webBrowser.LoginOnSite(RedirectTo);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Returning true marks Escape as handled after the form closes.
            if (keyData == Keys.Escape)
            {
                this.Close();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.m_webBrowser = new Priteza360WebBrowser();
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
            // RegisterPortalUserWebBrowserForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1201, 678);
            this.Controls.Add(this.m_webBrowser);
            this.Name = "RegisterPortalUserWebBrowserForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "PriteZa Portal";
            this.ResumeLayout(false);

        }


        #endregion
    }
}
