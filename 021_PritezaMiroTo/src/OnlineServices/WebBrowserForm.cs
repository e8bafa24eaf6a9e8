/*
 * Shows a resizable dialog with a SketchupWebBrowser docked in a panel. The caller stores the URL
 * through SetInstanceProperties, which also makes it the browser's home URL, and may set location
 * overrides. InitForm then sets the icon, navigates, sizes the form against the screen and applies
 * the overrides.
 */
using System.Windows;
using System.Windows.Forms;
using Size = System.Drawing.Size;

using Priteza.Framework.UI;
using static Priteza.Framework.Get;

namespace Priteza.MiroTo.OnlineServices
{
    public class WebBrowserForm : PritezaDialog
    {

        private string url;

        #region Designer controls
        private System.ComponentModel.IContainer components = null;
        private Panel m_panelMain;
        private SketchupWebBrowser m_webBrowser;

        #endregion
        public WebBrowserForm()
        {
            // The url field is still null at this point; InitializeComponent does not read its
            // parameter.
            InitializeComponent(url);
        }

        public int? LocationXToSet { get; set; }

        public int? LocationYToSet { get; set; }

        public void SetInstanceProperties(string url)
        {
            this.url = url;
            m_webBrowser.HomeUrl = url;
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
        }

        public SketchupWebBrowser WebBrowser
        {
            get { return m_webBrowser; }   
        }
         
        /// <summary>
        /// The URL must be set through SetInstanceProperties before this runs, because it navigates
        /// to the stored field.
        /// </summary>
        protected override void InitForm()
        {
            base.InitForm();
            Icon = SkinManager.GetIconById("Menu\\PriteZa360.ico", 32); 
            WebBrowser.NavigateTo(this.url);
            Priteza.Framework.UI.UIManager.ResizeFormToScreen(this, 50, null);
            // Each override is applied after ResizeFormToScreen and on its own, so setting only X
            // keeps the Y coordinate the resize produced.
            if (LocationXToSet != null)
            {
                Location = new System.Drawing.Point((int)LocationXToSet, Location.Y);
            }           
            if (LocationYToSet != null)
            {
                Location = new System.Drawing.Point(Location.X, (int)LocationYToSet);
            }
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent(string url)
        {
            this.m_panelMain = new System.Windows.Forms.Panel();
            this.m_webBrowser = new Priteza.MiroTo.OnlineServices.SketchupWebBrowser();
            this.m_panelMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelMain
            // 
            this.m_panelMain.Controls.Add(this.m_webBrowser);
            this.m_panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelMain.Location = new System.Drawing.Point(0, 0);
            this.m_panelMain.Name = "m_panelMain";
            this.m_panelMain.Size = new System.Drawing.Size(1225, 779);
            this.m_panelMain.TabIndex = 1;
            // 
            // m_webBrowser
            // 
            this.m_webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_webBrowser.Location = new System.Drawing.Point(0, 0);
            this.m_webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.m_webBrowser.Name = "m_webBrowser";
            this.m_webBrowser.Size = new System.Drawing.Size(1225, 779);
            this.m_webBrowser.TabIndex = 0;
            // 
            // PortalWebBrowserForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1225, 779);
            this.Controls.Add(this.m_panelMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MaximizeBox = true;
            this.MinimizeBox = true;
            this.MinimumSize = new System.Drawing.Size(200, 400);
            this.Name = "PortalWebBrowserForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Web Browser";
            this.m_panelMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }

      

    }
}
