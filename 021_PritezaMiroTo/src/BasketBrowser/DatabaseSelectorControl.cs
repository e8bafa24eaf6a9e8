/*
 * Hosts a WPF selector element inside a WinForms user control and relays its activate and
 * selection events as this control's own events. It also hides the parent form when focus leaves
 * the hosted content. Each relay sets SkipLostFocus while subscribers run, then refocuses the
 * element host in a finally block, so focus moves caused by those subscribers do not trigger the
 * hide logic. The other public and internal methods pass settings, heights, keys and selection
 * state straight to the hosted element. Button settings come from the SideBrowserSettings
 * singleton on first load and again each time it raises SettingsChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms.Integration;
using System.Windows.Media;
using Priteza.Datamodel.Document.Basket;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using WPFControls.Basket;
using WPFControls.Explorers;

namespace Priteza.MiroTo.BasketBrowser
{
    public class DatabaseSelectorControl : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private ElementHost elementHost2;
        private ElementHost m_dbSelElementHost;

        public DatabaseSelectorControl()
        {
            InitializeComponent();

            // The hosted element is created by its field initializer, which runs before the
            // constructor body, so it already exists here and can be attached to the host right
            // after InitializeComponent.
            m_dbSelElementHost.Child = m_dbSelElement;
            // LostFocus on the WPF element and on its host both lead to HideIfNotFocusedChild, so
            // focus leaving either layer can hide the parent form.
            m_dbSelElement.LostFocus += m_dbSelElement_LostFocus;
            m_dbSelElement.KitchenButtonClick += m_dbSelElement_KitchenButtonClick;
            m_dbSelElementHost.LostFocus += ElementHost1_LostFocus;
            SideBrowserSettings.Instance.SettingsChanged += Instance_SettingsChanged;
            m_dbSelElement.ActivateBrowser += DbSelElement_ActivateBrowser;
            m_dbSelElement.ActivateExplorer += DbSelElement_ActivateExplorer;
            m_dbSelElement.ActivateBasket += DbSelElement_ActivateBasket;
            m_dbSelElement.ExplorerChanged += DbSelElement_ExplorerChanged;
            m_dbSelElement.BasketChanged += DbSelElement_BasketChanged;
            m_dbSelElement.BrowserChanged += DbSelElement_BrowserChanged;

        }

        /// <summary>
        /// Raises BasketChanged with the basket picked in the hosted element. The finally block
        /// restores focus to the host before clearing the flag, and it does so even when a
        /// subscriber throws.
        /// </summary>
        private void DbSelElement_BasketChanged(SelectionBasketItems basket)
        {
            try
            {
                SkipLostFocus = true;
                BasketChangedDelegate handler = this.BasketChanged;
                if (handler != null) handler(basket);
            }
            finally
            {
                this.m_dbSelElementHost.Focus();
                SkipLostFocus = false;
            }
        }

        /// <summary>
        /// Unlike the other relays, this raises no event of its own and only returns focus to the
        /// host.
        /// </summary>
        private void DbSelElement_BrowserChanged()
        {
            m_dbSelElementHost.Focus();
        }

        public delegate void BasketChangedDelegate(SelectionBasketItems basket);

        public event BasketChangedDelegate BasketChanged;

        public delegate void SelectionChangedDelegate(ExplorerType explorerType);

        public event SelectionChangedDelegate ExplorerChanged;

        /// <summary>
        /// Same guard as the basket relay: SkipLostFocus covers both the subscriber call and the
        /// focus restore.
        /// </summary>
        private void DbSelElement_ExplorerChanged(ExplorerType explorerType)
        {
            try
            {
                SkipLostFocus = true;
                SelectionChangedDelegate handler = this.ExplorerChanged;
                if (handler != null)
                    handler(explorerType);
            }
            finally
            {
                this.m_dbSelElementHost.Focus();
                SkipLostFocus = false;
            }

        }

        public event Action ActivateBrowser;

        public event Action ActivateExplorer;

        public event Action ActivateBasket;

        /// <summary>
        /// The Explorer and Basket activation relays below follow the same guarded pattern as this
        /// one.
        /// </summary>
        private void DbSelElement_ActivateBrowser()
        {
            try
            {
                SkipLostFocus = true;
                Action handler = this.ActivateBrowser;
                if (handler != null) handler();
            }
            finally
            {
                this.m_dbSelElementHost.Focus();
                SkipLostFocus = false;
            }
        }

        private void DbSelElement_ActivateExplorer()
        {
            try
            {
                SkipLostFocus = true;
                Action handler = this.ActivateExplorer;
                if (handler != null) handler();
            }
            finally
            {
                this.m_dbSelElementHost.Focus();
                SkipLostFocus = false;
            }
        }

        private void DbSelElement_ActivateBasket()
        {
            try
            {
                SkipLostFocus = true;
                Action handler = this.ActivateBasket;
                if (handler != null) handler();
            }
            finally
            {
                this.m_dbSelElementHost.Focus();
                SkipLostFocus = false;
            }
        }

        public void SetFocus()
        {
            this.m_dbSelElementHost.Focus();
        }

        /// <summary>
        /// While true, HideIfNotFocusedChild returns without hiding. The relays set it around
        /// subscriber calls, and because the setter is public, outside callers can hold it too.
        /// </summary>
        public bool SkipLostFocus
        {
            get;
            set;
        }

        /// <summary>
        /// Makes the OnLoad setup run only once, even if the control is loaded again later.
        /// </summary>
        private bool m_bFirstShow = true;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (m_bFirstShow)
            {
                // Applies the current settings once at load, so the buttons do not wait for the
                // first SettingsChanged event.
                Instance_SettingsChanged(this, EventArgs.Empty);
                m_bFirstShow = false;

                ShowKitchenButtonNewInfo();
            }
        }

        /// <summary>
        /// Shows the new-item label on the kitchen button only while it has been clicked at most
        /// twice and the current time is before a fixed cutoff. For example, counts 0, 1 and 2 show
        /// it, while 3 or any later time skips it.
        /// </summary>
        private void ShowKitchenButtonNewInfo()
        {
            if (ModuleProperties.Instance.CountKitchenSelectorButtonClick > 2)
                return;
            if (DateTime.Now > new DateTime(2025, 6, 1))
                return;

            m_dbSelElement.ShowKitchenNewLabel();
        }

        /// <summary>
        /// The count is kept in ModuleProperties, and ShowKitchenButtonNewInfo reads it on the next
        /// first load.
        /// </summary>
        void m_dbSelElement_KitchenButtonClick()
        {
            ModuleProperties.Instance.CountKitchenSelectorButtonClick++;
        }


        internal void UpdateButtonsHeight(int height)
        {
            m_dbSelElement.UpdateButtonsHeight(height);
        }

        void ElementHost1_LostFocus(object sender, EventArgs e)
        {
            HideIfNotFocusedChild();
        }

        void m_dbSelElement_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            HideIfNotFocusedChild();
        }

        /// <summary>
        /// Hides the whole parent form, not just this control, unless this control's or the hosted
        /// element's SkipLostFocus flag is set. If the control is not on a form, nothing happens.
        /// </summary>
        private void HideIfNotFocusedChild()
        {
            if (SkipLostFocus)
                return;
            if (m_dbSelElement.SkipLostFocus)
                return;

            var parentForm = this.FindForm();
            if (parentForm != null)
                parentForm.Hide();
        }

        /// <summary>
        /// The settings are read from the singleton on each call; the sender and event args are not
        /// used.
        /// </summary>
        void Instance_SettingsChanged(object sender, EventArgs e)
        {
            var settings = SideBrowserSettings.Instance.GetSettings();

            this.m_dbSelElement.UpdateButtonSettings(settings);
        }

        private readonly BrowserExplorerSelector m_dbSelElement = new BrowserExplorerSelector();

        /// <summary>
        /// Returns -1 when the hosted element reports zero or less, so callers can read -1 as no
        /// preferred height. A positive value is cast to int.
        /// </summary>
        public int GetPreferredHeight()
        {
            var height = this.m_dbSelElement.GetPreferredHeight();
            if (height > 0)
                return (int)height;
            return -1;
        }

        /// <summary>
        /// Upper height for the control, scaled from a base of 1210 by DpiCompensateHelper.
        /// </summary>
        public int MaxHeight = DpiCompensateHelper.CompensateDpi(1210);

        /// <summary>
        /// Passes on the hosted element's result, which tells the caller whether the key was
        /// handled there.
        /// </summary>
        public bool ProcessKey(System.Windows.Forms.Keys key)
        {
            return m_dbSelElement.ProcessKey(key);
        }

        internal void SetSidePanelWorkMode(SidePanelWorkModes mode)
        {
            m_dbSelElement.SetSidePanelWorkMode(mode);
        }

        internal void SetHeaderVisibility(bool showHeader)
        {
            m_dbSelElement.ShowHeader(showHeader);
        }

        public void UpdateBasketItems(SelectionBasketItems selectedItem)
        {
            m_dbSelElement.UpdateBasketItems(selectedItem);
        }

        internal void SetDatabaseType(DatabaseTypes type)
        {
            m_dbSelElement.SetSelectedDbType(type);
        }

        internal void SetExplorerType(ExplorerType explorerType)
        {
            m_dbSelElement.SetSelectedExplorerType(explorerType);
        }

        internal void NotifyExplorerSelectionChanged(ExplorerType explorerType)
        {
            m_dbSelElement.NotifySelectionChanged(explorerType);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the element host fills the 300x645 control. Its WPF child is attached
        /// later, in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.elementHost2 = new System.Windows.Forms.Integration.ElementHost();
            this.m_dbSelElementHost = new System.Windows.Forms.Integration.ElementHost();
            this.SuspendLayout();
            // 
            // m_dbSelElementHost
            // 
            this.m_dbSelElementHost.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_dbSelElementHost.Location = new System.Drawing.Point(0, 0);
            this.m_dbSelElementHost.Name = "m_dbSelElementHost";
            this.m_dbSelElementHost.Size = new System.Drawing.Size(300, 645);
            this.m_dbSelElementHost.TabIndex = 1;
            this.m_dbSelElementHost.Text = "elementHost1";
            this.m_dbSelElementHost.Child = null;
            // 
            // DatabaseSelectorControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_dbSelElementHost);
            this.Controls.Add(this.elementHost2);
            this.Name = "DatabaseSelectorControl";
            this.Size = new System.Drawing.Size(300, 645);
            this.ResumeLayout(false);
        }
    }
}
