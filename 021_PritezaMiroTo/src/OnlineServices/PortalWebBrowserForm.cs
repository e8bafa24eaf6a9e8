/*
 * Hosts a docked web browser control in a resizable dialog. On load it scales the form to the
 * screen and then applies optional X and Y overrides, each on its own. InitForm sets the icon and
 * replaces the designer title for two specific customer ids.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.UI;

namespace Priteza.MiroTo.OnlineServices
{
    public class PortalWebBrowserForm : PritezaDialog
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel m_panelMain;
        private Priteza360WebBrowser m_webBrowser;

        public PortalWebBrowserForm()
        {
            InitializeComponent();
            OverrideFullScreenMode = true;
        }

        /// <summary>
        /// Null keeps the position chosen by ResizeFormToScreen. A value replaces only that
        /// coordinate.
        /// </summary>
        public int? LocationXToSet { get; set; }
        public int? LocationYToSet { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Resizing happens first so that the coordinate overrides below are not undone by it.
            UIManager.ResizeFormToScreen(this, 50);
            if (LocationXToSet != null)
            {
                Location = new Point(LocationXToSet.Value, Location.Y);
            }
            if (LocationYToSet != null)
            {
                Location = new Point(Location.X, LocationYToSet.Value);
            }
        }

        public Priteza360WebBrowser WebBrowser
        {
            get
            {
                return m_webBrowser;
            }
        }

        protected override void InitForm()
        {

            base.InitForm();
            Icon = Get.SkinManager.GetIconById("Menu\\PriteZa360.ico", 32);
            // For any other customer the title stays as the designer text set in
            // InitializeComponent.
            if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivalia())
            {
                Text = ControlsStrings.BRABERIA_PriteZa360_BROWSER;
            }
            else if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsPelvabex())
            {
                Text = ControlsStrings.PELVABEX_PriteZa360_BROWSER;
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here. Disposing the base form handles its
            // child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_panelMain = new System.Windows.Forms.Panel();
            this.m_webBrowser = new Priteza.MiroTo.OnlineServices.Priteza360WebBrowser();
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
            this.m_webBrowser.IsLogged = false;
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
            this.MinimumSize = new System.Drawing.Size(600, 400);
            this.Name = "PortalWebBrowserForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Priteza 360 Browser";
            this.m_panelMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
