using System;
using System.ComponentModel;
using System.Windows.Forms;
using Priteza.Datamodel.Document.Basket;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Framework;
using static Priteza.Framework.Get;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using WPFControls.Explorers;

namespace Priteza.MiroTo.BasketBrowser
{
    /// <summary>
    /// Basket browser databse selector form
    /// </summary>
    public class BasketBrowserDatabaseSelectorForm : Form
    {
        public delegate void BasketChangedDelegate(SelectionBasketItems basket);

        public delegate void SelectionChangedDelegate(ExplorerType explorerType);

        private IContainer m_components;


        private DatabaseSelectorControl m_databaseSelectorControl;
        public event Action ActivateBasket;

        public event Action ActivateBrowser;

        public event Action ActivateExplorer;

        public event BasketChangedDelegate BasketChanged;

        public event SelectionChangedDelegate ExplorerChanged;

        public BasketBrowserDatabaseSelectorForm()
        {
            InitializeComponent();

            // Each selector action resizes the form before forwarding, since the selector's
            // preferred height can change with the chosen view.
            m_databaseSelectorControl.ActivateBrowser += () => _ActivateBrowser();
            m_databaseSelectorControl.ActivateExplorer += () => _ActivateExplorer();
            m_databaseSelectorControl.ActivateBasket += () => _ActivateBasket();
            // Explorer and basket changes pass straight through; the null-conditional invoke
            // allows no subscribers.
            m_databaseSelectorControl.ExplorerChanged += e => ExplorerChanged?.Invoke(e);
            m_databaseSelectorControl.BasketChanged += b => BasketChanged?.Invoke(b);
        }

        private void _ActivateBrowser()
        {
            AdjustFormHeight();
            ActivateBrowser?.Invoke();
        }

        private void _ActivateExplorer()
        {
            AdjustFormHeight();
            ActivateExplorer?.Invoke();
        }

        private void _ActivateBasket()
        {
            AdjustFormHeight();
            ActivateBasket?.Invoke();
        }

        /// <summary>
        /// The form is used as a pop-up, so it hides itself as soon as it loses focus rather than
        /// closing.
        /// </summary>
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Hide();
        }

        internal void ApplyWorkMode(SidePanelWorkModes mode)
        {
            m_databaseSelectorControl.SetSidePanelWorkMode(mode);
        }

#if OTHER_VERSION // another version's project refresh; nothing calls it and the selector has none
        internal void ApplyRefreshProject(bool refreshProjects)
        {
            m_databaseSelectorControl.ApplyRefreshProject(refreshProjects);
        }
#endif


        public void UpdateBasketItems(SelectionBasketItems selectedItem)
        {
            m_databaseSelectorControl.UpdateBasketItems(selectedItem);
        }

        /// <summary>
        /// The height is recalculated each time the form is shown, so it fits the current position
        /// and screen.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible)
            {
                AdjustFormHeight();
            }
        }

        /// <summary>
        /// Calculates and compensate the form preferred height
        /// </summary>
        private void AdjustFormHeight()
        {
            // A negative preferred height means the selector gave no usable value; a DPI-scaled
            // 1210 is used instead.
            var prefferedHeight = m_databaseSelectorControl.GetPreferredHeight();
            if (prefferedHeight < 0)
            {
                prefferedHeight = DpiCompensateHelper.CompensateDpi(1210);
            }

            var maxHeight = 0;
            // In full-screen mode the limit is the screen holding this form, otherwise the main
            // form's height.
            if (PritezaSettings.MainFormFullScreenMode)
            {
                maxHeight = Screen.GetBounds(this).Height;
            }
            else
            {
                maxHeight = EditionManager.CurrentEdtion.MainForm.Height;
            }

            // Clip the form so its bottom never passes the limit, e.g. at Y=400 with a limit of
            // 1000 a preferred 1210 becomes 600.
            if (Location.Y + prefferedHeight > maxHeight)
            {
                prefferedHeight = maxHeight - Location.Y;
            }

            // Height is only assigned when it differs, avoiding a needless resize and layout pass.
            if (Height != prefferedHeight)
            {
                Height = prefferedHeight;
            }

            // Buttons are sized from the final Height, so this must run after the clipping above.
            m_databaseSelectorControl.UpdateButtonsHeight(Height);
        }

        /// <summary>
        /// handle the key pressed
        /// </summary>
        public bool ProcessKey(Keys key)
        {
            return m_databaseSelectorControl.ProcessKey(key);
        }


        /// <summary>
        /// Escape always hides the form; other keys go first to the selector, and B hides the form
        /// only if the selector did not consume it.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                Hide();
                return true;
            }

            if (m_databaseSelectorControl.ProcessKey(keyData))
            {
                return true;
            }

            if (keyData == Keys.B)
            {
                Hide();
                return true;
            }

            return base.ProcessDialogKey(keyData);
        }

        internal void ApplyDatabaseType(DatabaseTypes dbType)
        {
            m_databaseSelectorControl.SetDatabaseType(dbType);
        }

        internal void ApplyExplorer(ExplorerType explorerType)
        {
            m_databaseSelectorControl.SetExplorerType(explorerType);
        }

        internal void ApplyBrowserMode(ExplorerType explorerType)
        {
            m_databaseSelectorControl.NotifyExplorerSelectionChanged(explorerType);
        }

        /// <summary>
        /// Release all resources used by this form.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && m_components != null) m_components.Dispose();
            base.Dispose(disposing);
        }

        #region UI Shiz

        private void InitializeComponent()
        {
            m_databaseSelectorControl = new DatabaseSelectorControl();
            SuspendLayout();
            // 
            // m_databaseSelectorControl
            // 
            m_databaseSelectorControl.BackColor = System.Drawing.SystemColors.ControlLightLight;
            m_databaseSelectorControl.BorderStyle = BorderStyle.None;
            m_databaseSelectorControl.Dock = DockStyle.Fill;
            m_databaseSelectorControl.Location = new System.Drawing.Point(0, 0);
            m_databaseSelectorControl.Name = "m_databaseSelectorControl";
            m_databaseSelectorControl.Size = new System.Drawing.Size(300, 1000);
            m_databaseSelectorControl.TabIndex = 0;
            // 
            // BasketBrowserDatabaseSelectorForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = System.Drawing.SystemColors.ControlLightLight;
            ClientSize = new System.Drawing.Size(300, 1040);
            ControlBox = false;
            Controls.Add(m_databaseSelectorControl);
            FormBorderStyle = FormBorderStyle.None;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "BasketBrowserDatabaseSelectorForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Text = "Basket Browser Brand Series";
            ResumeLayout(false);
        }

        #endregion
    }
}
