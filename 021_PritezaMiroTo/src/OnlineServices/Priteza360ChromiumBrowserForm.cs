using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.MiroTo.Properties;
using System;
using System.Drawing;

namespace Priteza.MiroTo.OnlineServices
{
    public class Priteza360ChromiumBrowserForm : PritezaDialog
    {
        private Priteza360ChromiumBrowser m_Priteza360ChromiumBrowser = null;

        System.ComponentModel.IContainer components = null;


        /// <summary>
        /// Diese Eigenschaft muss gesetzt werden, damit das 
        /// Startformular auf dem Bildschirm verschoben werden kann.
        /// </summary>
        public int? LocationXToSet { get; set; } = null;
        /// <summary>
        /// Diese Eigenschaft muss gesetzt werden, damit das 
        /// Startformular auf dem Bildschirm verschoben werden kann.
        /// </summary>
        public int? LocationYToSet { get; set; } = null;

        /// <summary>
        /// Diese Eigenschaft muss gesetzt werden, damit das 
        /// Startformular auf dem Bildschirm verschoben werden kann.2.
        /// Es bedeutet, dass dass Startformular mit der Bildschirmgröße
        /// größenverändert wird. Der Wert von 0 bis 100 sagt, um wie viel Prozent
        /// der Bildschirm verkleinert werden soll.
        /// </summary>
        public int? ResizeFormToScreen { get; set; } = null;

        /// <summary>
        /// Neuer Konstruktor
        /// </summary>
        public Priteza360ChromiumBrowserForm() : base()
        {
            InitializeComponent();
            // In design mode no browser control is created, so WebBrowser stays null.
            if (DesignMode)
                return;
  
            m_Priteza360ChromiumBrowser = new Priteza360ChromiumBrowser();
            m_Priteza360ChromiumBrowser.Name = "m_Priteza360ChromiumBrowser";
            this.Controls.Add(m_Priteza360ChromiumBrowser);
            m_Priteza360ChromiumBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
        }

        /// <summary>
        /// Das Formular wird mit der Besonderheiten gezeichnet.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (ResizeFormToScreen.HasValue)
            {
                // Only an explicit resize is centered; the default 50 below keeps the position
                // chosen by StartPosition or the location overrides.
                UIManager.ResizeFormToScreen(this, ResizeFormToScreen.Value);
                this.CenterToScreen();
            }
            else
            {
                UIManager.ResizeFormToScreen(this, 50);
            }
            // X and Y are applied separately after resizing, so either can be set alone and the
            // other keeps the value resizing or centering gave it.
            if (LocationXToSet.HasValue)
            {
                Location = new Point(LocationXToSet.Value, Location.Y);
            }
            if (LocationYToSet.HasValue)
            {
                Location = new Point(Location.X, LocationYToSet.Value);
            }

            // Called here and in InitForm; the null check covers the designer path, where the
            // constructor returns before creating the browser.
            this.WebBrowser?.TryRefreshBrowserIfNeed();
        }

        /// <summary>
        /// Webbrowser zurück geben.
        /// </summary>
        public Priteza360ChromiumBrowser WebBrowser
        {
            get { return m_Priteza360ChromiumBrowser; }
        }


        protected override void InitForm()
        {
            base.InitForm();

            this.Icon = Get.SkinManager.GetIconById("Menu\\PriteZa360.ico", 32);

            // Title is set only for the two checked customer ids; every other customer keeps the
            // default text from InitializeComponent.
            if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivalia())
                Text = ControlsStrings.BRABERIA_PriteZa360_BROWSER;
            else if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsPelvabex())
                Text = ControlsStrings.PELVABEX_PriteZa360_BROWSER;

            this.WebBrowser?.TryRefreshBrowserIfNeed();

            // The handler is removed before it is added, so repeated InitForm calls register it once;
            // Dispose removes it so the edition manager does not keep a reference to this form.
            Get.EditionManager.EditionLoadedEvent -= EditionManager_EditionLoadedEvent;
            Get.EditionManager.EditionLoadedEvent += EditionManager_EditionLoadedEvent;
        }

        /// <summary>
        /// Methode löst das Problem das Nr. 61016. Wech Edition wurde geändert der 
        /// Webbrowser muss eine neue Edition bekommen.
        /// </summary>
        private void EditionManager_EditionLoadedEvent()
        {
            // Clearing IsLogged makes the browser log in again for the newly loaded edition.
            this.WebBrowser.IsLogged = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Get.EditionManager.EditionLoadedEvent -= EditionManager_EditionLoadedEvent;
            // components is never assigned in the shown code, so only base.Dispose does work here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(2207, 1246);
            this.Name = "Priteza360ChromiumBrowserForm";
            this.Text = "Priteza360 Browser";
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MaximizeBox = true;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(600, 400);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
        
    }
}
