/*
 * Draws the narrow side strip of a splitter: a minimize button, an explorer button, a browser
 * button and one vertical tab for each selection basket. Clicking these switches the side panel
 * between the explorer, the browser and a basket, and collapses or restores the splitter.
 * "Minimized" means SplitPosition equals MinSize (0). ExplorerIsActive and BrowserIsActive record
 * which of the two panels is showing, and the checked basket tab marks the active basket. The
 * constructor builds the menus and panels. InitBasketTabButtons must then supply the main form,
 * because m_mainForm is assigned only there and both explorer and basket activation call into it.
 * After every create, rename, delete or external add, LayOutBasketButtons brings the tabs back in
 * line with SelectionBasketManager.Instance.Baskets.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Priteza.Datamodel.Document.Basket;
using Priteza.Framework;
using Priteza.Framework.AddOn;
using Priteza.Framework.Document;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Skin.Controls.AdvancedMenu;
using Priteza.MiroTo;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using WPFControls.Basket;
using Priteza.MiroTo.Configurator;

namespace Priteza.MiroTo.SelectionBasket
{
    /// <summary>
    /// This type for navigating between page with show\collapse effect.
    /// </summary>
    public partial class BasketTabButtonControl : Splitter
    {
        #region Fields

        /// <summary>
        /// Assigned only in InitBasketTabButtons. ActivateExplorer, ActivateBasket and
        /// ShowConfigurator all use it.
        /// </summary>
        private MainPritezaForm m_mainForm;

        /// <summary>
        /// Container for the basket tabs, docked to the bottom of m_panelBase next to the "..."
        /// button. LayOutBasketButtons sets the Bounds of its children directly.
        /// </summary>
        private Panel m_panelBasketTabButtons;

        /// <summary>
        /// Upper main panel
        /// </summary>
        private AdvancedPanel m_panelMinimize;

        /// <summary>
        /// Main basket panel 
        /// </summary>
        private AdvancedPanel m_panelBase;

        /// <summary>
        /// Explorer panel
        /// </summary>
        private AdvancedPanel m_panelExplorer;

        /// <summary>
        /// Browser panel
        /// </summary>
        private AdvancedPanel m_panelBrowser;

        /// <summary>
        /// "..." button
        /// </summary>
        private AdvancedButton m_buttonMoreBaskets;

        /// <summary>
        /// Options of "..." button
        /// </summary>
        private ContextMenuStrip m_contextMenuMoreBaskets;

        /// <summary>
        /// Starts at -1 and is overwritten by OnLocationChanged whenever the splitter sits above
        /// MinSize. RestoreSplitter treats any value of 10 or less, including this -1, as unusable
        /// and restores to 120 instead.
        /// </summary>
        private int m_prevSplitPosition = -1;

        /// <summary>
        /// Basket options
        /// </summary>
        private ContextMenuStrip m_contextMenuBasket;
        /// <summary>
        /// First separator in m_contextMenuBasket. It splits the create/favorites/delete/rename
        /// items from open/save.
        /// </summary>
        private ToolStripSeparator m_separatorImportExport;

        private bool m_isFirstRun = true;

        /// <summary>
        /// Every size below is DPI-scaled once, when the field is initialized. m_splitterWidth
        /// becomes the control's Width in InitializeTabButtons and is also the right edge of the
        /// clip region in BringBrowserPanelToFront.
        /// </summary>
        private readonly int m_splitterWidth = DpiCompensateHelper.CompensateDpi(26);
        private readonly int m_basketPanelWidth = DpiCompensateHelper.CompensateDpi(26);
        private readonly int m_moreButtonHeight = DpiCompensateHelper.CompensateDpi(32);
        private readonly int m_explorerButtonWidth = DpiCompensateHelper.CompensateDpi(26);
        private readonly int m_explorerButtonHeight = DpiCompensateHelper.CompensateDpi(90);
        private readonly int m_browserButtonWidth = DpiCompensateHelper.CompensateDpi(26);
        private readonly int m_browserButtonHeight = DpiCompensateHelper.CompensateDpi(90);
        /// <summary>
        /// Y position the explorer, browser and base panels get when created. It is also subtracted
        /// in BasketPanelHeight and is the starting point of ButtonStartOffset.
        /// </summary>
        private readonly int m_topOffset = DpiCompensateHelper.CompensateDpi(64);
        private readonly int m_textPadding = DpiCompensateHelper.CompensateDpi(16);
        /// <summary>
        /// Pulls the "..." menu left of the button's right edge by this amount, and enters
        /// ButtonOffsetCorrection.
        /// </summary>
        private readonly int m_menuOffset = DpiCompensateHelper.CompensateDpi(3);

        /// <summary>
        /// One tab per basket, in creation order, each with its SelectionBasketItems in Tag. The
        /// single checked entry identifies the basket that GetActiveButtonBasket returns.
        /// </summary>
        private List<AdvancedButton> m_basketButtons = new List<AdvancedButton>();

        /// <summary>
        /// Created in the field initializers so they already exist when InitializeComponents and
        /// OnEditionLoaded configure them.
        /// </summary>
        private AdvancedButton m_buttonMinimize = new AdvancedButton(); // Minimize sidepanel button

        private AdvancedButton m_buttonExplorer = new AdvancedButton(); // Explorer

        private AdvancedButton m_buttonBrowser = new AdvancedButton(); // Database

        private System.Windows.Forms.ToolStripMenuItem m_menuItemImportFromFile;

        private System.Windows.Forms.ToolStripMenuItem m_menuItemImportIDMObjects;

        private System.Windows.Forms.ToolStripMenuItem m_menuItemExportToFile;
        private ToolStripMenuItem m_menuItemOpenBasket;

        private ToolStripMenuItem m_menuItemSaveBasket;

        private ToolStripSeparator m_separatorImportExport2;

        /// <summary>
        /// Owns m_contextMenuBasket, which is created with this container in InitializeContextMenu.
        /// </summary>
        private System.ComponentModel.IContainer m_components;
        private ToolStripMenuItem m_menuItemCreateNew;
        private ToolStripMenuItem m_menuItemAddToFavorites;

        private AdvancedButton m_buttonQrBasket;

        /// <summary>
        /// Basket Icons
        /// </summary>
        private Icon m_iconBasketShow;

        /// <summary>
        /// Basket Icons - when section mode is minimized
        /// </summary>
        private Icon m_iconBasketHide;

        // Explorer Icon
        private Icon m_iconExplorer;

        // Database Icon
        private Icon m_iconBrowser;
        /// <summary>
        /// True while the rename or create-name dialog is open, set and cleared in try/finally.
        /// OnButtonRightClick and OnContextMenuBasketOpening check it so the basket menu does not
        /// open over the modal dialog.
        /// </summary>
        private bool m_isDialogShown;

        private ToolStripMenuItem m_menuItemDelete;

        private ToolStripMenuItem m_menuItemRename;

        #endregion

        #region Initializing

        /// <summary>
        /// This constructor is used by the designer
        /// </summary>
        public BasketTabButtonControl()
        {
            this.InitializeContextMenu();

            // User painting with double buffering and all painting in WM_PAINT is the standard
            // WinForms combination against flicker on a custom-drawn control.
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            // With MinSize 0, a collapsed splitter has SplitPosition 0. Every "is minimized" test
            // in this class compares SplitPosition with MinSize.
            this.MinSize = 0;

            this.InitializeComponents();
            ContextMenuRenderer.SetContextMenuStyle(this.m_contextMenuBasket);

            // When an edition loads, the placeholder English texts set in InitializeContextMenu
            // and InitializeComponents are replaced by ControlsStrings values.
            Get.EditionManager.EditionLoadedEvent += this.OnEditionLoaded;

            // A basket created outside this control gets its own tab here and is activated
            // straight away; see OnBasketAddedExternally.
            SelectionBasketManager.Instance.OnBasketAddedExternaly += this.OnBasketAddedExternally;
            // Every invalidation resets the base panel to the current ColorSchema splitter color,
            // so it follows a skin change without separate wiring.
            Invalidated += OnControlInvalidated;

        }
        private void OnControlInvalidated(object sender, InvalidateEventArgs e)
        {
            this.m_panelBase.BackColor = ColorSchema.SplitterBackColor;
        }
        /// <summary>
        /// Reassigns the menu and button texts from ControlsStrings. This is what localizes the
        /// items built in InitializeContextMenu.
        /// </summary>
        private void OnEditionLoaded()
        {
            this.m_menuItemDelete.Text = ControlsStrings.DELETE;
            this.m_menuItemRename.Text = ControlsStrings.RENAME;
            this.m_menuItemCreateNew.Text = ControlsStrings.CREATE_NEW_BASKET;
            this.m_menuItemOpenBasket.Text = ControlsStrings.OPEN_BASKET;
            this.m_menuItemSaveBasket.Text = ControlsStrings.SAVE_BASKET;
            this.m_menuItemExportToFile.Text = ControlsStrings.EXPORT_BASKET_TO_FILE;
            this.m_menuItemImportFromFile.Text = ControlsStrings.IMPORT_BASKET_FROM_FILE;
            // Strips any trailing periods and appends one ellipsis character, so a text ending in
            // "..." or "." ends in a single "…".
            this.m_menuItemImportIDMObjects.Text = ControlsStrings.IMPORT_IDM_OBJECTS_TO_BASKET.TrimEnd('.') + "…";

            this.m_buttonExplorer.Text=ControlsStrings.EXPLORER_SHORTNAME;
            this.m_buttonExplorer.Description = ControlsStrings.OBJECT_EXPLORER;
            this.m_buttonBrowser.Text = ControlsStrings.DATABASE_BROWSER_SHORTNAME;
            this.m_buttonBrowser.Description = ControlsStrings.DATABASE_BROWSER;

        }

        #endregion

        #region Properties

        /// <summary>
        /// If true - introduction had been performed.
        /// </summary>
        private bool IsInitTabButtons { get; set; }

        /// <summary>
        /// Exposes the height of the minimize panel. The setter also resizes the button inside it.
        /// </summary>
        public int MinimizeButtonHeight
        {
            get
            {
                return m_panelMinimize.Height;

            }
            set
            {
                this.m_panelMinimize.Height = value;
                // The button is kept 4 scaled pixels shorter than its panel. It sits at y = 2 (set
                // in InitializeComponents), leaving 2 pixels above and below. Example with
                // unscaled values: a panel height of 24 gives a button height of 20.
                this.m_buttonMinimize.Height = m_panelMinimize.Height - DpiCompensateHelper.CompensateDpi(4);//Offsets
            }
        }

        #endregion

        #region GUI Methods

        /// <summary>
        /// Applies to browser button and explorer button. Sets specific styles.
        /// </summary>
        /// <param name="button"></param>
        /// <param name="size"></param>
        /// <param name="name"></param>
        /// <param name="style"></param>
        private void SetupButton(AdvancedButton button, Size size, string name, ButtonStyles style = ButtonStyles.Bottom | ButtonStyles.Top)
        {
            // Shared setup for basket tabs; it is called only from CreateButton. Each tab gets a
            // vertical, unfocusable style, is a drop target, and uses the splitter background for
            // all its gradient colors.
            button.Size = size;
            button.TabStop = false;
            button.CanFocus = false;
            button.Orientation = Orientation.Vertical;
            button.AllowDrop = true;
            button.Style = style;
            // This Dock is overridden to None by CreateButton, because LayOutBasketButtons
            // positions tabs through Bounds.
            button.Dock = DockStyle.Bottom;
            button.Name = name;
            button.CanFocus = false;
            button.BorderStyleLeft = BorderStyles.Bottom | BorderStyles.Top;
            button.BorderStyleRight = BorderStyles.Bottom | BorderStyles.Top;
            button.BackColorGradient = ColorSchema.SplitterBackColor;
            button.BottomColorGradient = ColorSchema.SplitterBackColor;
            button.DarkShadeColor = ColorSchema.SplitterBackColor;
            button.ForeColorGradient = ColorSchema.SplitterBackColor;
            button.ForeColor = ColorSchema.FontColor;
            button.UseRightLine = true;

            // OnButtonClick tells buttons apart by sender identity, so a basket tab falls into its
            // final branch and is selected through its Tag.
            button.Click += this.OnButtonClick;
            button.DoubleClick += this.OnButtonDoubleClick;
            button.DragOver += this.OnBasketButtonDragOver;
            button.DragDrop += this.OnBasketButtonDragDrop;
            button.RightClick += this.OnButtonRightClick;
            // Sharing one ContextMenuStrip across all tabs means the menu acts on whatever basket
            // OnButtonRightClick activates before showing it.
            button.ContextMenuStrip = this.m_contextMenuBasket;
        }

        /// <summary>
        /// Set list of basket bottons
        /// </summary>
        private List<AdvancedButton> BasketButtons
        {
            get
            {
                return this.m_basketButtons;
            }
            set
            {
                this.m_basketButtons = value;
            }
        }

        /// <summary>
        /// Height of basket panel
        /// </summary>
        private int BasketPanelHeight
        {
            get
            {
                // Vertical space left for basket tabs after the browser and explorer buttons,
                // ButtonStartOffset and m_topOffset. Example with unscaled sizes and Width 26:
                // ButtonStartOffset is 36, so a control 600 high gives 600 − 90 − 90 − 36 − 64 =
                // 320.
                return this.Height - this.m_buttonBrowser.Height - this.m_buttonExplorer.Height - this.ButtonStartOffset - this.m_topOffset;
            }
        }

        /// <summary>
        /// Previous split position, used when the splitter is restored
        /// </summary>
        private int PrevSplitPosition
        {
            get
            {
                return this.m_prevSplitPosition;
            }
            set
            {
                this.m_prevSplitPosition = value;
            }
        }

        /// <summary>
        /// Lets callers seed the position that RestoreSplitter returns to.
        /// </summary>
        public void SetPrevSplitPosition(int value)
        {
            this.m_prevSplitPosition = value;
        }

        public void MinimizeSplitter()
        {
            // Collapses to 0. The minimize icon then flips when OnLocationChanged or
            // UpdateButtonIcons run.
            SplitPosition = MinSize;
        }

        public void RestoreSplitter()
        {
            // Returns to the last recorded open width.
            SplitPosition = this.PrevSplitPosition;

            // Values of 10 or less, including the initial -1, are replaced by 120 so that
            // restoring always opens the panel visibly.
            if (SplitPosition <= 10)
            {
                SplitPosition = 120;
            }
        }

        /// <summary>
        /// Double-clicking the splitter strip itself toggles between collapsed and restored.
        /// </summary>
        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            this.SwitchMode();
        }

        public void SwitchMode()
        {
            // The restore path also asks MainPritezaOperations to show the side panel mode that
            // matches the current state. Minimizing only changes the position.
            if (SplitPosition == MinSize)
            {
                this.RestoreSplitter();
                MainPritezaOperations.ShowCorrespondingSidePanelMode();
                return;
            }

            this.MinimizeSplitter();
        }

        public bool IsMinimized()
        {
            return SplitPosition == MinSize;
        }

        /// <summary>
        /// Keeps the side strip's panels in step with the splitter whenever it moves.
        /// </summary>
        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);

            // Only open positions are remembered, so collapsing never overwrites the width that
            // RestoreSplitter goes back to.
            if (SplitPosition > MinSize)
            {
                this.PrevSplitPosition = SplitPosition;
            }

            // Same icon choice as UpdateButtonIcons: the "show" icon when collapsed, the "hide"
            // icon when open.
            this.m_buttonMinimize.Icon = SplitPosition == MinSize ? this.m_iconBasketShow : this.m_iconBasketHide;
            this.m_buttonExplorer.Icon = this.m_iconExplorer;
            this.m_buttonBrowser.Icon = this.m_iconBrowser;

            // The base, explorer and browser panels follow the splitter only horizontally and keep
            // their own Y. The minimize panel takes both coordinates of the splitter.
            this.m_panelBase.Location = new Point(Location.X, this.m_panelBase.Location.Y);
            // main basket panel
            this.m_panelExplorer.Location = new Point(Location.X, this.m_panelExplorer.Location.Y);
            // explorer
            this.m_panelBrowser.Location = new Point(Location.X, this.m_panelBrowser.Location.Y);
            // database
            this.m_panelMinimize.Location = new Point(Location.X, this.Location.Y);
        }

        #endregion

        #region Event Handling methods

        private void OnButtonDoubleClick(object sender, EventArgs e)
        {
            // Runs the normal click first. The extra restore below matters when OnButtonClick
            // returned early, such as a click on an already active, docked browser, which
            // otherwise leaves a collapsed splitter collapsed.
            this.OnButtonClick(sender, e);

            if (SplitPosition == MinSize)
            {
                this.RestoreSplitter();
            }
        }

        // click response method for the side panel buttons
        private void OnButtonClick(object sender, EventArgs e)
        {
            // Explorer, browser and minimize are matched by reference. Any other AdvancedButton is
            // treated as a basket tab, and SelectBasketButton casts its Tag to
            // SelectionBasketItems.
            if (sender == this.m_buttonMinimize)
            {
                this.SwitchMode();
            }
            else if (sender == this.m_buttonExplorer)
            {
                this.ShowExplorer();
            }
            else if (sender == this.m_buttonBrowser)
            {
                // A click on the browser button is ignored when the browser is already active and
                // BasketBrowserControl does not report IsBasketBrowserInForm. In every other case
                // the browser is shown docked again.
                if (BrowserIsActive && !SystemDialogController.Instance.BasketBrowserControl.IsBasketBrowserInForm)
                    return;
                this.ShowOpenedSideBrowser();
            }
            else
            {
                AdvancedButton basketButton = sender as AdvancedButton;
                if (basketButton != null)
                {
                    this.SelectBasketButton(basketButton);
                }
            }
        }

        internal void ActivateProjectBasket()
        {
            // The null-conditional makes this a no-op when there is no document or it has no
            // project basket.
            var item = Get.Document?.ProjectSelectionBasketItems;
            if (item != null)
                this.ActivateBasket(item);
        }

        internal void ShowExplorer()
        {
            // Order matters: restore the splitter, switch off the browser, uncheck every basket
            // tab, then show the explorer. The explorer, the browser and a basket are mutually
            // exclusive.
            if (SplitPosition == MinSize)
            {
                this.RestoreSplitter();
            }

            if (BrowserIsActive)
            {
                this.MarkBrowserInactive();
            }
            CheckBasketButton(null);
            ActivateExplorer();
        }

        public void ShowOpenedSideBrowser()
        {
            // Mirror of ShowExplorer for the browser. The explorer is switched off and all basket
            // tabs are unchecked before ShowBrowser runs.
            if (SplitPosition == MinSize)
            {
                this.RestoreSplitter();
            }

            if (ExplorerIsActive)
            {
                this.MarkExplorerInactive();
            }
            CheckBasketButton(null);
            ShowBrowser();
        }

        public void MarkExplorerButtonIsDeactive()
        {
            // Public wrappers that let outside code bring the button state in line without showing
            // or hiding any panel.
            this.MarkExplorerInactive();
        }

        public void MarkExplorerButtonIsActive()
        {
            this.MarkExplorerActive();
            // Marking the explorer active also unchecks every basket tab, because only one of
            // explorer, browser or basket may be highlighted.
            CheckBasketButton(null);
        }

        private void ActivateExplorer()
        {
            // The main form switches its left side to the explorer before the button state and the
            // saved work mode follow. A null m_mainForm here means InitBasketTabButtons has not
            // run yet.
            this.m_mainForm.ShowObjectExplorerOnLeft();
            this.MarkExplorerActive();

            MainPritezaOperations.SaveSidePanelWorkMode(SidePanelWorkModes.ProjectEform);

            if (OnActivateBasket != null)
            {
                // Raised with this control as sender. ActivateBasket raises the same event with
                // the basket as sender, so handlers cannot rely on the sender's type.
                OnActivateBasket(this, EventArgs.Empty);
            }
        }

        private void MarkExplorerActive()
        {
            ExplorerIsActive = true;
            // The base panel is brought forward first and the explorer panel after it, so the
            // explorer panel ends up above the base panel in z-order.
            this.BringBasketPanelToFront();
            this.BringExplorerPanelToFront();
            this.m_buttonExplorer.Checked = true;
        }

        private void MarkExplorerInactive()
        {
            ExplorerIsActive = false;
            // Also clears the module-wide ExplorerIsFront flag. The explorer panel is still
            // brought forward so its button stays above the base panel.
            ModuleProperties.Instance.ExplorerIsFront = false;
            this.BringExplorerPanelToFront();
            this.m_buttonExplorer.Checked = false;
        }

        public void MarkBrowserButtonIsDeactive()
        {
            this.MarkBrowserInactive();
        }

        public void MarkBrowserButtonIsActive()
        {
            this.MarkBrowserActive();
            CheckBasketButton(null);
        }

        public void ShowBrowser()
        {
            // Unlike ShowOpenedSideBrowser, this does not restore the splitter or switch off the
            // explorer; callers that need that must do it themselves.
            MainPritezaOperations.ShowBasketBrowser();

            this.MarkBrowserActive();
            MainPritezaOperations.SaveSidePanelWorkMode(SidePanelWorkModes.BasketBrowser);

            if (OnActivateBasket != null)
            {
                OnActivateBasket(this, EventArgs.Empty);
            }
        }

        private void MarkBrowserActive()
        {
            BrowserIsActive = true;
            // Same z-order sequence as MarkExplorerActive: the base panel first, then the browser
            // panel, which goes through BringBrowserPanelToFront and its clip region.
            this.BringBasketPanelToFront();
            this.BringBrowserPanelToFront();
            this.m_buttonBrowser.Checked = true;
        }

        private void MarkBrowserInactive()
        {
            BrowserIsActive = false;
            // Clears the module-wide BasketBrowserIsFront flag alongside the local one.
            ModuleProperties.Instance.BasketBrowserIsFront = false;
            this.BringBrowserPanelToFront();
            this.m_buttonBrowser.Checked = false;
        }

        private void OnButtonRightClick(object sender, EventArgs e)
        {
            // Hidden first so that only a basket tab, with the configurator add-on allowed, can
            // make the favorites toggle visible again.
            this.m_menuItemAddToFavorites.Visible = false;
            if (sender == this.m_buttonMinimize)
            {
                // On the minimize button there is no basket to act on, so Delete and Rename are
                // off and only Create New stays available.
                this.m_menuItemDelete.Enabled = false;
                this.m_menuItemRename.Enabled = false;
                this.m_menuItemCreateNew.Enabled = true;

                if (!m_isDialogShown)
                {
                    this.m_contextMenuBasket.Show();
                }

            }
            else if (sender != this.m_buttonExplorer)
            {

                AdvancedButton basketButton = sender as AdvancedButton;
                if (basketButton != null && basketButton.Tag!=null && basketButton.Tag is SelectionBasketItems)
                {
                    var item = (SelectionBasketItems)basketButton.Tag;
                    // The basket is activated before the menu opens, so every menu action applies
                    // to the basket that was right-clicked.
                    this.ActivateBasket(item);

                    // Neither the document's project basket nor the manager's QrBasket can be
                    // deleted or renamed. OnContextMenuBasketOpening runs when Show() opens the
                    // menu and recomputes Delete and Rename from the active basket's own flags.
                    var enable = item != Priteza.Framework.Get.Document.ProjectSelectionBasketItems
                    && item != SelectionBasketManager.Instance.QrBasket;

                    this.m_menuItemDelete.Enabled = enable;                    
                    this.m_menuItemRename.Enabled = enable;
                    if (AddOnsManager.IsAllowed(ConfiguratorAddOnManager.ConfiguratorAddOnID))
                    {
                        this.m_menuItemAddToFavorites.Visible = enable;
                        // The item's text and icon reflect the current EnableInUltimate value, so
                        // the same item both enables and disables the flag.
                        if (item.EnableInUltimate) 
                        {
                            this.m_menuItemAddToFavorites.Text = ControlsStrings.DISABLE_IN_ULTIMATE;
                            this.m_menuItemAddToFavorites.Image = Get.SkinManager.GetIconById(@"Menu\delete_small.ico", 32).ToBitmap();
                        }
                        else 
                        {
                            this.m_menuItemAddToFavorites.Text = ControlsStrings.ENABLE_IN_ULTIMATE;
                            this.m_menuItemAddToFavorites.Image = Get.SkinManager.GetIconById(@"Menu\AddToFavorites.ico", 32).ToBitmap();
                        }

                    }
                    this.m_menuItemCreateNew.Enabled = true;
                    // No menu while a rename or create dialog is open. OnContextMenuBasketOpening
                    // checks the same flag again.
                    if (!m_isDialogShown)
                    {
                        this.m_contextMenuBasket.Show();
                    }
                }
            }
        }

        protected virtual void InitializeTabButtons()
        {
            // Runs once through InitBasketTabButtons, which the IsInitTabButtons guard protects.
            // Without that guard each call would add the static BasketContextMenuHelper handlers
            // again.
            this.Width = m_splitterWidth;

            this.ApplySkin();
            this.UpdateButtonIcons();
            this.m_panelBase.BackColor = ColorSchema.SplitterBackColor;
            this.m_buttonMoreBaskets.BackColor = ColorSchema.SplitterBackColor;
            this.BackColor = ColorSchema.SplitterBackColor;

            // menu items
            this.m_menuItemExportToFile.Click += this.OnExportToFileClick;
            // Import, export, open and save are wired only here. Until initialization they do
            // nothing, while create, favorites, delete and rename are wired in the constructor.
            this.m_menuItemImportFromFile.Click += this.OnImportFromFileClick;
            this.m_menuItemImportIDMObjects.Click += this.OnImportIDMObjectsClick;
            this.m_menuItemOpenBasket.Click += this.OnOpenBasketClick;
            this.m_menuItemSaveBasket.Click += this.OnSaveBasketClick;

            Get.SkinManager.SkinThemeChanged += this.OnSkinThemeChanged;
            // BasketContextMenuHelper events arriving from elsewhere are routed to the same
            // actions as this control's own menu items.
            BasketContextMenuHelper.CreateNewBasket += this.OnCreateNewBasketRequested;
            BasketContextMenuHelper.AddToFavorites += this.OnAddToFavoritesRequested;
            BasketContextMenuHelper.DeleteBasket += this.OnDeleteBasketRequested;
            BasketContextMenuHelper.RenameBasket += this.OnRenameBasketRequested;
            
            BasketContextMenuHelper.ImportBasket += this.OnImportBasketRequested;
            BasketContextMenuHelper.ImportIDMBasket += this.OnImportIDMBasketRequested;
            BasketContextMenuHelper.ExportBasket += this.OnExportBasketRequested;
            BasketContextMenuHelper.SaveBasket += this.OnSaveBasketRequested;
            BasketContextMenuHelper.OpenBasket += this.OnOpenBasketRequested;
        }
        private void OnCreateNewBasketRequested()
        {
            this.CreateNewBasket();
        }
        private void OnAddToFavoritesRequested()
        {
            // The basket comes from the checked tab, not from SelectionBasketManager.ActiveBasket.
            // Showing the explorer or browser unchecks every tab while ActiveBasket keeps its
            // value.
            var basket = GetActiveButtonBasket();
            basket.EnableInUltimate = !basket.EnableInUltimate;
            // After the flag is toggled, all baskets are saved, not only the changed one.
            SelectionBasketManager.Instance.SaveBaskets();
        }
        private void OnDeleteBasketRequested()
        {
            this.DeleteActiveBasket();
        }
        private void OnRenameBasketRequested()
        {
            this.RenameActiveBasket();
        }
        private void OnImportBasketRequested()
        {
            // Import, export, save and open act on SelectionBasketManager.Instance.ActiveBasket,
            // which ActivateBasket keeps in step with the checked tab.
            BasketImportExporter.ImportBasket(SelectionBasketManager.Instance.ActiveBasket);
        }
        private void OnImportIDMBasketRequested()
        {
            ImportIDMObjectsToBasket();
        }
        private void OnExportBasketRequested()
        {
            BasketImportExporter.ExportBasket(SelectionBasketManager.Instance.ActiveBasket);
        }
        private void OnSaveBasketRequested()
        {
            BasketImportExporter.SaveBasket(SelectionBasketManager.Instance.ActiveBasket);
        }
        private void OnOpenBasketRequested()
        {
            BasketImportExporter.OpenBasket(SelectionBasketManager.Instance.ActiveBasket);
        }

        private void OnSkinThemeChanged(object sender, EventArgs e)
        {
            // Reloads every icon and menu image from the new skin. The QR basket button is
            // refreshed only when it exists.
            this.ApplySkin();
            if (this.m_buttonQrBasket != null)
            {
                this.m_buttonQrBasket.Image = Get.SkinManager.GetIconById(@"Main\QRBasket.ico", 16).ToBitmap();
            }
        }

        private void ApplySkin()
        {
            // LoadIcons also calls UpdateButtonIcons, so the three strip buttons get their new
            // icons before the menu images are replaced.
            this.LoadIcons();
            this.m_menuItemCreateNew.Image = Get.SkinManager.GetIconById(@"Menu\createNew.ico", 32).ToBitmap();
            this.m_menuItemImportFromFile.Image = Get.SkinManager.GetIconById(@"Menu\Import.ico", 32).ToBitmap();
            this.m_menuItemImportIDMObjects.Image = Get.SkinManager.GetIconById(@"Menu\Import.ico", 32).ToBitmap();
            this.m_menuItemExportToFile.Image = Get.SkinManager.GetIconById(@"Menu\Export.ico", 32).ToBitmap();
            this.m_menuItemOpenBasket.Image = Get.SkinManager.GetIconById(@"Menu\openDocument.ico", 32).ToBitmap();
            this.m_menuItemSaveBasket.Image = Get.SkinManager.GetIconById(@"Menu\Save.ico", 32).ToBitmap();

            this.m_menuItemRename.Image = Get.SkinManager.GetIconById(@"Menu\rename.ico", 32).ToBitmap();
            this.m_menuItemDelete.Image = Get.SkinManager.GetIconById(@"Menu\delete_small.ico", 32).ToBitmap();
            this.m_buttonMoreBaskets.Icon = Get.SkinManager.GetIconById(@"Main\moreBaskets.ico", 32);

            // Text color and font of the two vertical labelled buttons follow the skin as well.
            m_buttonExplorer.ForeColor = ColorSchema.FontColor;
            m_buttonExplorer.Font = Get.SkinManager.DefaultFont;
            m_buttonBrowser.ForeColor = ColorSchema.FontColor;
            m_buttonBrowser.Font = Get.SkinManager.DefaultFont;
        }

        // "Save basket" context menu item
        private void OnSaveBasketClick(object sender, EventArgs e)
        {
            BasketImportExporter.SaveBasket(SelectionBasketManager.Instance.ActiveBasket);
        }

        // "Open basket" context menu item
        private void OnOpenBasketClick(object sender, EventArgs e)
        {
            BasketImportExporter.OpenBasket(SelectionBasketManager.Instance.ActiveBasket);
        }

        // Menu item "Import from file"
        private void OnImportFromFileClick(object sender, EventArgs e)
        {
            BasketImportExporter.ImportBasket(SelectionBasketManager.Instance.ActiveBasket);
        }

        private void OnImportIDMObjectsClick(object sender, EventArgs e)
        {
            this.ImportIDMObjectsToBasket();
        }
        /// <summary>
        /// Method for importing idm Objects to Selection basket
        /// </summary>
        private void ImportIDMObjectsToBasket()
        {
            // Creates a new basket named after the chosen .txt file and fills it from that file.
            System.Windows.Forms.OpenFileDialog openbaskets = new System.Windows.Forms.OpenFileDialog();
            openbaskets.Filter = string.Format("{0} (*.txt)|*.txt", @"txt files");

            if (openbaskets.ShowDialog() == DialogResult.OK)
            {
                // Example: choosing "C:\lists\ Parts A .txt" gives the trimmed name "Parts A".
                string name = System.IO.Path.GetFileNameWithoutExtension(openbaskets.FileName);
                this.CreateBasket(name.Trim());
                this.LayOutBasketButtons();

                if (OnActivateBasket != null)
                {
                    OnActivateBasket(this, EventArgs.Empty);
                }

                // Guards the index below when the manager holds no baskets.
                if (SelectionBasketManager.Instance.Baskets.Count < 1)
                    return;

                // Relies on the basket just created being the last entry in Baskets, since the
                // import targets the last entry.
                var bask = SelectionBasketManager.Instance.Baskets[SelectionBasketManager.Instance.Baskets.Count - 1];
                BasketImportExporter.ImportToIDMObjectstoBasket(bask, openbaskets.FileName);
            }
        }

        private void OnExportToFileClick(object sender, EventArgs e)
        {
            BasketImportExporter.ExportBasket(SelectionBasketManager.Instance.ActiveBasket);
        }

        private void LoadIcons()
        {
            // All four strip icons are loaded at 16 px, while the menu images use 32 px icons.
            this.m_iconBasketShow = Get.SkinManager.GetIconById(@"Main\BasketShow.ico", 16);
            this.m_iconBasketHide = Get.SkinManager.GetIconById(@"Main\BasketHide.ico", 16);
            this.m_iconExplorer = Get.SkinManager.GetIconById(@"Main\SideExplorer.ico", 16);
            this.m_iconBrowser = Get.SkinManager.GetIconById(@"Main\SideBrowser.ico", 16);
            this.UpdateButtonIcons();
        }

        private void UpdateButtonIcons()
        {
            // The minimize icon depends on the current state: "show" while collapsed, "hide" while
            // open.
            this.m_buttonMinimize.Icon = SplitPosition == MinSize ? this.m_iconBasketShow : this.m_iconBasketHide;
            this.m_buttonExplorer.Icon = this.m_iconExplorer;
            this.m_buttonBrowser.Icon = this.m_iconBrowser;
        }


        #endregion

        #region Initialization

        /// <summary>
        /// Intializes all component
        /// </summary>
        private void InitializeComponents()
        {
            // Builds the explorer, browser, base and minimize panels and their buttons. The
            // explorer, browser and base panels start at the same point (X − 1, m_topOffset).
            // Their visible stacking comes from the BringToFront calls, and OnLocationChanged
            // later moves only their X.
            this.SuspendLayout();

            this.m_panelExplorer = new AdvancedPanel();
            this.m_panelExplorer.Name = "m_panelExplorer";
            this.m_panelExplorer.Location = new Point(Location.X - 1, this.m_topOffset);
            this.m_panelExplorer.Size = new Size(this.m_explorerButtonWidth, this.m_explorerButtonHeight);
            this.m_panelExplorer.Margin = new Padding(0);
            this.m_panelExplorer.IgnoreSkin = true;
            this.m_panelExplorer.BackColor = ColorSchema.SplitterBackColor;

            this.m_buttonExplorer.Size = new Size(this.m_explorerButtonWidth, this.m_explorerButtonHeight);
            this.m_buttonExplorer.Text = ControlsStrings.EXPLORER_SHORTNAME;
            this.m_buttonExplorer.TabStop = false;
            this.m_buttonExplorer.CanFocus = false;
            this.m_buttonExplorer.Orientation = Orientation.Vertical;
            // Unlike the basket tabs, the explorer and browser buttons accept no drops, so the
            // drag handlers wired in SetupButton do not apply to them.
            this.m_buttonExplorer.AllowDrop = false;
            this.m_buttonExplorer.TextAlign = ContentAlignment.MiddleRight;
            this.m_buttonExplorer.Style = ButtonStyles.Bottom | ButtonStyles.Top;
            this.m_buttonExplorer.Dock = DockStyle.Bottom;
            this.m_buttonExplorer.Name = "m_buttonExplorer";
            this.m_buttonExplorer.UseRightLine = true;

            // The strip buttons share the basket tabs' click, double-click and right-click
            // handlers, which branch on the sender.
            this.m_buttonExplorer.Click += this.OnButtonClick;
            this.m_buttonExplorer.DoubleClick += this.OnButtonDoubleClick;
            this.m_buttonExplorer.RightClick += this.OnButtonRightClick;

            this.m_panelExplorer.Controls.Add(this.m_buttonExplorer);

            //m_panelBrowser
            this.m_panelBrowser = new AdvancedPanel();
            this.m_panelBrowser.Name = "m_panelBrowser";
            this.m_panelBrowser.Location = new Point(Location.X - 1, this.m_topOffset);
            this.m_panelBrowser.Size = new Size(this.m_browserButtonWidth, this.m_browserButtonHeight);
            this.m_panelBrowser.Margin = new Padding(0);
            this.m_panelBrowser.IgnoreSkin = true;
            this.m_panelBrowser.BackColor = ColorSchema.SplitterBackColor;

            this.m_buttonBrowser.Size = new Size(this.m_browserButtonWidth, this.m_browserButtonHeight);
            this.m_buttonBrowser.TabStop = false;
            this.m_buttonBrowser.CanFocus = false;
            this.m_buttonBrowser.Text = ControlsStrings.DATABASE_BROWSER_SHORTNAME;
            this.m_buttonBrowser.Orientation = Orientation.Vertical;
            this.m_buttonBrowser.AllowDrop = false;
            this.m_buttonBrowser.Style = ButtonStyles.Bottom | ButtonStyles.Top;
            this.m_buttonBrowser.Dock = DockStyle.Bottom;
            this.m_buttonBrowser.UseRightLine = true;
            this.m_buttonBrowser.Name = "m_buttonBrowser";

            this.m_buttonBrowser.Click += this.OnButtonClick;
            this.m_buttonBrowser.DoubleClick += this.OnButtonDoubleClick;
            this.m_buttonBrowser.RightClick += this.OnButtonRightClick;

            this.m_panelBrowser.Controls.Add(this.m_buttonBrowser);

            //main panel
            this.m_panelBase = new AdvancedPanel();
            this.m_panelBase.Name = "m_panelBase";
            this.m_panelBase.Location = new Point(Location.X - 1, this.m_topOffset);
            // The base panel height is taken from the control's Height at construction time, plus
            // two panel widths.
            this.m_panelBase.Size = new Size(this.m_basketPanelWidth, this.Height - this.m_topOffset + 2 * this.m_basketPanelWidth);
            this.m_panelBase.Margin = new Padding(0);
            this.m_panelBase.IgnoreSkin = true;

            //m_panelBasketTabButtons
            //---------------------

            this.m_panelBasketTabButtons = new Panel();
            this.m_panelBasketTabButtons.Name = "m_panelBasketTabButtons";
            // The starting height of 100 is nominal. LayOutBasketButtons places each tab by its
            // own top inside this panel.
            this.m_panelBasketTabButtons.Size = new Size(this.m_basketPanelWidth, 100);
            this.m_panelBasketTabButtons.Margin = new Padding(0);
            this.m_panelBasketTabButtons.Dock = DockStyle.Bottom;

            //m_buttonMoreBaskets 
            this.m_buttonMoreBaskets = new AdvancedButton();
            this.m_buttonMoreBaskets.Description = @"Show other available baskets...";
            this.m_buttonMoreBaskets.Size = new Size(this.m_basketPanelWidth, this.m_moreButtonHeight);
            this.m_buttonMoreBaskets.Style = ButtonStyles.Top;
            // Hidden until LayOutBasketButtons finds tabs that do not fit.
            this.m_buttonMoreBaskets.Visible = false;
            this.m_buttonMoreBaskets.Dock = DockStyle.Bottom;

            // The overflow menu opens on MouseDown, not on Click.
            this.m_buttonMoreBaskets.MouseDown += this.OnMoreBasketsMouseDown;

            this.m_panelBase.Controls.AddRange(new Control[] { this.m_buttonMoreBaskets, this.m_panelBasketTabButtons });

            //m_buttonMinimizePanel
            //------------------------
            this.m_panelMinimize = new AdvancedPanel();
            this.m_panelMinimize.Name = "m_buttonMinimizePanel";
            this.m_panelMinimize.Location = new Point(Location.X, this.Location.Y);
            // The minimize strip is 24 scaled pixels high with borders top and bottom.
            // MinimizeButtonHeight can change this later.
            this.m_panelMinimize.Size = new Size(this.m_basketPanelWidth, DpiCompensateHelper.CompensateDpi(24));
            this.m_panelMinimize.Margin = new Padding(0);
            this.m_panelMinimize.IgnoreSkin = true;
            this.m_panelMinimize.BottomBorder = true;
            this.m_panelMinimize.TopBorder = true;

            this.m_panelMinimize.Controls.Add(this.m_buttonMinimize);
            this.m_buttonMinimize.Style = ButtonStyles.None;
            this.m_buttonMinimize.Name = "m_buttonMinimize";
            this.m_buttonMinimize.Size = new Size(this.m_basketPanelWidth, this.m_panelMinimize.Height - DpiCompensateHelper.CompensateDpi(4));
            this.m_buttonMinimize.Location = new Point(0, DpiCompensateHelper.CompensateDpi(2));
            
            // Only Click is wired for the minimize button, and it goes to OnButtonClick, which
            // toggles the splitter.
            this.m_buttonMinimize.Click += this.OnButtonClick;

            this.m_contextMenuMoreBaskets = new ContextMenuStrip();

            // false resumes without forcing an immediate layout pass.
            this.ResumeLayout(false);
        }

        private void OnMoreBasketsMouseDown(object sender, EventArgs e)
        {
            // The menu is rebuilt on every press, so it always lists exactly the tabs that are
            // currently hidden.
            this.FillMoreBasketsMenu();

            // Opens at the button's top edge, m_menuOffset pixels left of its right edge.
            this.m_contextMenuMoreBaskets.Show(this.m_buttonMoreBaskets, new Point(this.m_buttonMoreBaskets.Width - m_menuOffset, 0));
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // BasketPanelHeight depends on Height, so every resize re-decides which tabs fit and
            // whether "..." shows.
            this.LayOutBasketButtons();
            this.Invalidate();
        }
        #endregion
        
        public int ButtonStartOffset
        {
            get
            {
                // Example with unscaled sizes and Width 26: ButtonOffsetCorrection is −4, so this
                // gives 64 − 32 + 4 = 36. The setter discards any value.
                return this.m_topOffset - this.m_buttonMoreBaskets.Height - this.ButtonOffsetCorrection;
            }
            set { }
        }
        private int MeasureButtonWidth(AdvancedButton button)
        {
            // Returns the tab's length along the strip: text width plus 16 scaled pixels, plus the
            // image height when the button has an image.
            Graphics graphics = this.CreateGraphics();
            SizeF size = graphics.MeasureString(button.Text, button.Font);
            int width = (int)size.Width;
            int? height = button?.Image?.Height;
            var result = width + DpiCompensateHelper.CompensateDpi(16);
            // Example: text measuring 60.7 px and no image gives 60 + 16 = 76 at unscaled sizes. A
            // 16 px image would make it 92.
            result += height ?? 0;
            return result;
        }

        /// <summary>
        /// Creates new basket and add it to baskets panel
        /// </summary>
        /// <param name="basket"></param>
        public void AddNewBasketAndSelect(SelectionBasketItems basket)
        {
            //Create browse button and return it to parent control
            AdvancedButton newBasket = this.CreateButton(basket.Name, new Size(20, 100), basket);
            // The basket must already be in SelectionBasketManager.Instance.Baskets. Otherwise
            // this layout pass removes and disposes the tab just created.
            LayOutBasketButtons();
            SelectBasketButton(newBasket);
        }

        private void OnBasketButtonDragOver(object sender, DragEventArgs e)
        {
            AdvancedButton button = sender as AdvancedButton;
            if (button != null && button.Tag is SelectionBasketItems)
            {
                // KeyState 1 + 8 means exactly the left mouse button plus Ctrl, which gives Copy.
                // Any other combination, including with Shift, gives Move.
                bool copy = e.KeyState == (1 + 8);
                e.Effect = copy ? DragDropEffects.Copy : DragDropEffects.Move;
            }
        }
        private void OnBasketButtonDragDrop(object sender, DragEventArgs e)
        {
            AdvancedButton button = sender as AdvancedButton;

            if (button != null)
            {
                // Direct cast: this handler is attached only through SetupButton, that is to
                // basket tabs, whose Tag CreateButton always sets to a basket.
                SelectionBasketItems basket = (SelectionBasketItems)button.Tag;
                SelectionBasketDragDropHelper.PerformDrop(e, basket);
            }
        }

        /// <summary>
        /// The sender is this control or a SelectionBasketItems, depending on which method raises
        /// it.
        /// </summary>
        public event EventHandler OnActivateBasket;

        private int ButtonOffsetCorrection
        {
            get
            {
                // Example with unscaled sizes and Width 26: 26 − 3 − 26 − 1 = −4, which adds 4 to
                // ButtonStartOffset.
                return this.m_basketPanelWidth - this.m_menuOffset - this.Width - 1;
            }
        }

        private void BringBasketPanelToFront()
        {
            // Raising the base panel is the first step of every activation. The explorer and
            // browser panels are raised after it where needed.
            this.m_panelBase.BringToFront();
        }

        public bool ExplorerIsActive { get; set; }

        private void BringExplorerPanelToFront()
        {
            this.m_panelExplorer.BringToFront();
        }

        public bool BrowserIsActive { get; set; }

        private void BringBrowserPanelToFront()
        {
            using (GraphicsPath path = new GraphicsPath())
            {
                // The clip region is a rectangle from x = 1 to m_splitterWidth and
                // m_browserButtonHeight tall, which cuts off the panel's leftmost pixel column.
                path.AddLines(new Point[] { new Point(1, 0), new Point(this.m_splitterWidth, 0), new Point(this.m_splitterWidth, this.m_browserButtonHeight), new Point(1, this.m_browserButtonHeight) });
                // The Region keeps its own geometry, so disposing the path at the end of the using
                // block does not affect the clip.
                Region region = new Region(path);
                this.m_panelBrowser.Region = region;

                this.m_panelBrowser.BringToFront();
            }
        }

        #region initialize

        /// <summary>
        /// CreateConfigurator Edit Basket context menu 
        /// </summary>
        private void InitializeContextMenu()
        {
            // Builds the basket menu. Items appear in the order added below: create, favorites,
            // delete, rename, then open/save, then import/import IDM/export.
            this.m_components = new System.ComponentModel.Container();

            this.m_contextMenuBasket = new System.Windows.Forms.ContextMenuStrip(this.m_components);
            this.m_menuItemCreateNew = new AdvancedToolStripMenuItem();
            m_menuItemAddToFavorites = new AdvancedToolStripMenuItem();
            this.m_menuItemDelete = new AdvancedToolStripMenuItem();
            this.m_menuItemRename = new AdvancedToolStripMenuItem();
            this.m_separatorImportExport = new System.Windows.Forms.ToolStripSeparator();
            m_menuItemImportFromFile = new AdvancedToolStripMenuItem();
            m_menuItemImportIDMObjects = new AdvancedToolStripMenuItem();
            m_menuItemExportToFile = new AdvancedToolStripMenuItem();
            this.m_menuItemSaveBasket = new AdvancedToolStripMenuItem();
            m_menuItemOpenBasket = new AdvancedToolStripMenuItem();
            this.m_separatorImportExport2 = new System.Windows.Forms.ToolStripSeparator();
            this.m_contextMenuBasket.SuspendLayout();
            this.SuspendLayout();

            this.m_contextMenuBasket.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menuItemCreateNew,
            m_menuItemAddToFavorites,
            this.m_menuItemDelete,
            m_menuItemRename,
            this.m_separatorImportExport,
            m_menuItemOpenBasket,
            this.m_menuItemSaveBasket,
            this.m_separatorImportExport2,
            m_menuItemImportFromFile,
            m_menuItemImportIDMObjects,
            m_menuItemExportToFile});
            this.m_contextMenuBasket.Name = "m_contextMenuBasket";
            this.m_contextMenuBasket.Size = new System.Drawing.Size(171, 170);
            // The Opening handler recomputes which items are enabled each time the menu opens.
            this.m_contextMenuBasket.Opening += this.OnContextMenuBasketOpening;

            // 
            // m_menuItemCreateNew
            // 
            this.m_menuItemCreateNew.Name = "m_menuItemCreateNew";
            this.m_menuItemCreateNew.Size = new Size(170, 32);
            this.m_menuItemCreateNew.Text = "Create New";
            // Create, favorites, delete and rename handlers are attached here in the constructor.
            // The file items get theirs in InitializeTabButtons.
            this.m_menuItemCreateNew.Click += this.OnCreateNewClick;
            // 
            // m_menuItemAddToFavorites
            // 
            m_menuItemAddToFavorites.Name = "m_menuItemAddToFavorites";
            m_menuItemAddToFavorites.Size = new Size(170, 32);
            m_menuItemAddToFavorites.Text = "Add to favorites";
            m_menuItemAddToFavorites.Click += this.OnAddToFavoritesClick;
            // 
            // m_menuItemDelete
            // 
            this.m_menuItemDelete.Name = "m_menuItemDelete";
            this.m_menuItemDelete.Size = new Size(170, 32);
            this.m_menuItemDelete.Text = "Delete";
            this.m_menuItemDelete.Click += this.OnDeleteClick;
            // 
            // m_menuItemRename
            // 
            this.m_menuItemRename.Name = "m_menuItemRename";
            this.m_menuItemRename.Size = new Size(170, 32);
            this.m_menuItemRename.Text = "Rename";
            this.m_menuItemRename.Click += this.OnRenameClick;
            // 
            // m_toolStripSeparatorForImportExport
            // 
            this.m_separatorImportExport.Name = "m_toolStripSeparatorForImportExport";
            this.m_separatorImportExport.Size = new Size(167, 12);
            // 
            // m_menuItemImportFromFile
            // 
            m_menuItemImportFromFile.Name = "m_menuItemImportFromFile";
            m_menuItemImportFromFile.Size = new Size(170, 32);
            m_menuItemImportFromFile.Text = "Import from file ...";
            // 
            // m_menuItemImportIDMObjectsToBasket
            // 
            m_menuItemImportIDMObjects.Name = "m_menuItemImportIDMObjectsToBasket";
            m_menuItemImportIDMObjects.Size = new Size(170, 32);
            m_menuItemImportIDMObjects.Text = "Import IDM objects to basket ...";
            // 
            // m_menuItemExportToFile
            // 
            m_menuItemExportToFile.Name = "m_menuItemExportToFile";
            m_menuItemExportToFile.Size = new Size(170, 32);
            m_menuItemExportToFile.Text = "Export to file...";
            // 
            // m_menuItemSaveBasket
            // 
            this.m_menuItemSaveBasket.Name = "m_menuItemSaveBasket";
            this.m_menuItemSaveBasket.Size = new Size(170, 32);
            this.m_menuItemSaveBasket.Text = "Save Basket...";
            // 
            // m_menuItemOpenBasket
            // 
            m_menuItemOpenBasket.Name = "m_menuItemOpenBasket";
            m_menuItemOpenBasket.Size = new Size(170, 32);
            m_menuItemOpenBasket.Text = "Open Basket...";
            // 
            // m_toolStripSeparatorForImportExport2
            // 
            this.m_separatorImportExport2.Name = "m_toolStripSeparatorForImportExport2";
            this.m_separatorImportExport2.Size = new Size(167, 12);

            // Makes the whole strip a drop target. Drop handling itself is wired per basket tab in
            // SetupButton.
            this.AllowDrop = true;

            this.m_contextMenuBasket.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #region Private methods

        private SelectionBasketItems GetActiveButtonBasket()
        {
            // Returns null when no tab is checked, which is the case after the explorer or browser
            // was shown, or when the checked tab's Tag is not a basket.
            AdvancedButton basketButton = this.GetCheckedBasketButton();
            if (basketButton == null)
            {
                return null;
            }
            else
            {
                if (basketButton.Tag != null && basketButton.Tag is SelectionBasketItems)
                {
                    SelectionBasketItems sbi = (SelectionBasketItems)basketButton.Tag;

                    return sbi;
                }
            }
            return null;
        }

        // "Rename" context menu item
        private void OnRenameClick(object sender, EventArgs e)
        {
            this.RenameActiveBasket();
        }
        private void RenameActiveBasket()
        {
            try
            {
                // Set inside try so that finally clears it even if the dialog throws, which keeps
                // the context menu from staying blocked.
                this.m_isDialogShown = true;
                SelectionBasketItems sbi = this.GetActiveButtonBasket();
                string name = string.Empty;
                // With no checked tab, the dialog opens with an empty name.
                if (sbi != null)
                {
                    name = sbi.Name;
                }
                SystemDialogController.Instance.RenameBasketForm.BasketName = name;

                if (SystemDialogController.Instance.RenameBasketForm.ShowDialog(Get.EditionManager.CurrentEdtion.MainForm) == DialogResult.OK)
                {
                    string newName = SystemDialogController.Instance.RenameBasketForm.BasketName;

                    // RenameBasket looks up the checked tab again after the dialog closes rather
                    // than reusing sbi.
                    this.RenameBasket(newName);
                }
            }
            finally
            {
                this.m_isDialogShown = false;
            }
        }
        /// <summary>
        /// Method for renaming existing bakset
        /// </summary>
        /// <param name="name"></param>
        private void RenameBasket(string name)
        {
            SelectionBasketItems basket = this.GetActiveButtonBasket();

            // The manager changes the name. LayOutBasketButtons then copies basket.Name back into
            // the tab text and re-measures its length.
            SelectionBasketManager.Instance.RenameBasket(basket, name);
            this.LayOutBasketButtons();
        }

        // "Delete" context menu item
        private void OnDeleteClick(object sender, EventArgs e)
        {
            this.DeleteActiveBasket();
        }

        // "Create new" context menu item
        private void OnCreateNewClick(object sender, EventArgs e)
        {
            this.CreateNewBasket();
        }
        public void CreateNewBasket()
        {
            try
            {
                this.m_isDialogShown = true;
                string name = ControlsStrings.SELECTION_BASKET_DEFAULT_TAB_NAME;
                // Picks a free default name. With default name D, if D and D2 already exist, D3 is
                // offered. The loop stops at the first free candidate, and if none from 2 to 98 is
                // free, D98 is offered.
                if (SelectionBasketManager.Instance.HasBasketWithName(ControlsStrings.SELECTION_BASKET_DEFAULT_TAB_NAME))
                {
                    for (int i = 2; i < 99; i++)
                    {
                        name = ControlsStrings.SELECTION_BASKET_DEFAULT_TAB_NAME + i;
                        if (!SelectionBasketManager.Instance.HasBasketWithName(name))
                            break;
                    }
                }

                SystemDialogController.Instance.RenameBasketForm.BasketName = name;
                if (SystemDialogController.Instance.RenameBasketForm.ShowDialog(Get.EditionManager.CurrentEdtion.MainForm) == DialogResult.OK)
                {
                    string newName = SystemDialogController.Instance.RenameBasketForm.BasketName;

                    // The entered name is trimmed. CreateBasket adds the basket and its tab, but
                    // the new tab is not checked or activated here.
                    this.CreateBasket(newName.Trim());

                    this.LayOutBasketButtons();

                    if (OnActivateBasket != null)
                    {
                        // Raised with this control as sender, not with the new basket.
                        OnActivateBasket(this, EventArgs.Empty);
                    }
                }
            }
            finally
            {
                this.m_isDialogShown = false;
            }
        }

        // "Add to favorites" context menu item
        private void OnAddToFavoritesClick(object sender, EventArgs e)
        {
            var basket = GetActiveButtonBasket();
            basket.EnableInUltimate = !basket.EnableInUltimate;
            SelectionBasketManager.Instance.SaveBaskets();
        }

        // Creates a new basket and its button
        private void CreateBasket(string name)
        {
            // The manager creates the basket first, so that the next layout pass, which drops tabs
            // of unknown baskets, keeps this tab.
            SelectionBasketItems sbi = SelectionBasketManager.Instance.CreateNewBasket(name);
            CreateButton(name, new Size(20, 100), sbi);
        }

        private void AddBasketButton(string name, SelectionBasketItems sbi)
        {
            // For baskets that already exist in the manager, such as during InitBasketTabButtons.
            // The 20×100 size is replaced by the next layout pass.
            CreateButton(name, new Size(20, 100), sbi);
        }

        /// <summary>
        /// Switch baskets inside sub panel (Method need for double-clicks on sub brskets )
        /// </summary>
        /// <param name="sender"></param>
        private void SelectBasketButton(AdvancedButton sender)
        {
            // Switches off the explorer and browser before activating, so only the basket is
            // highlighted. Tag is cast directly, so the sender must be a basket tab.
            this.MarkExplorerInactive();
            // mark Product Explorer button as not active
            this.MarkBrowserInactive();
            if (SplitPosition == MinSize)
            {
                RestoreSplitter();
            }
            SelectionBasketItems sbi = (SelectionBasketItems)sender.Tag;
            this.ActivateBasket(sbi);
            // Recording the work mode lets MainPritezaOperations bring back the selection basket
            // view later.
            MainPritezaOperations.SaveSidePanelWorkMode(SidePanelWorkModes.SelectionBasket);

        }

        // this method manualy activate (check) base basket 
        public void SetActiveBasket(SelectionBasketItems basket)
        {
            // Same sequence as SelectBasketButton, starting from a basket instead of a tab.
            this.MarkExplorerInactive();
            this.MarkBrowserInactive();

            //activate baseket in case invocation from outside

            if (SplitPosition == MinSize)
            {
                RestoreSplitter();
            }

            SelectionBasketItems sbi = basket as SelectionBasketItems;

            this.ActivateBasket(sbi);
            MainPritezaOperations.SaveSidePanelWorkMode(SidePanelWorkModes.SelectionBasket);
        }

        private void ActivateBasket(SelectionBasketItems sbi)
        {
            // The manager's ActiveBasket is set first. CheckBasketButton then checks the tab whose
            // Tag is the same object.
            SelectionBasketManager.Instance.ActiveBasket = sbi;

            this.CheckBasketButton(sbi);

            //open basket tab
            this.BringBasketPanelToFront();


            // The base panel comes first, then the explorer and browser panels, so the browser
            // panel ends on top in z-order even though both flags are cleared.
            this.MarkExplorerInactive();
            this.MarkBrowserInactive();

            SystemDialogController.Instance.BasketBrowserControl.ShowHideDatabaseBehaviorControls();

            if (OnActivateBasket != null)
            {
                // Raised with the basket as sender, and followed by the main form switching its
                // left side to the basket. That call needs InitBasketTabButtons to have run.
                OnActivateBasket(sbi, EventArgs.Empty);
            }
            this.m_mainForm.SetBasketOnLeft();
        }

        /// <summary>
        /// Called once the main form is built: binds it, wires the menus and makes a tab per basket.
        /// </summary>
        public void InitBasketTabButtons(MainPritezaForm mainForm)
        {
            // m_mainForm is reassigned on every call. Creating tabs and wiring handlers happen
            // only on the first call.
            this.m_mainForm = mainForm;
            if (IsInitTabButtons)
                return;
            this.InitializeTabButtons();
            // One tab per basket in the manager's order, so tab order follows the manager's list.
            foreach (SelectionBasketItems basket in SelectionBasketManager.Instance.Baskets)
                this.AddBasketButton(basket.Name, basket);
            this.LayOutBasketButtons();
            IsInitTabButtons = true;
        }

        /// <summary>
        /// Shows the active side panel docked in the side bar again.
        /// </summary>
        public void DockSidePanel()
        {
            // Priority: the browser if active, otherwise the explorer if active, otherwise only
            // restore a collapsed splitter.
            if (BrowserIsActive)
                this.ShowOpenedSideBrowser();
            else if (ExplorerIsActive)
                this.ShowExplorer();
            else if (SplitPosition == MinSize)
                this.RestoreSplitter();
        }

        public void ShowConfigurator()
        {
            // Runs the operation named by this string through Get.OperationManager, with the main
            // form as its argument.
            Get.OperationManager.Execute("void MiroTo::ShowConfiguratorForm(form, string)", this.m_mainForm);
        }

        /// <summary>
        /// Creates a basket tab; LayOutBasketButtons lays it out.
        /// </summary>
        private AdvancedButton CreateButton(string name, Size size, SelectionBasketItems basket)
        {
            AdvancedButton button = new AdvancedButton();
            this.SetupButton(button, DpiCompensateHelper.CompensateDpi(size), name);
            // SetupButton docks the tab to the bottom. Dock None is required because a docked
            // control ignores the Bounds that LayOutBasketButtons assigns.
            button.Dock = DockStyle.None;
            button.Text = name;
            button.Tag = basket;
            this.BasketButtons.Add(button);
            // The tab goes into both the list and the panel. LayOutBasketButtons removes it from
            // both when its basket disappears.
            this.m_panelBasketTabButtons.Controls.Add(button);
            return button;
        }

        /// <summary>
        /// Lays out the basket tabs top down, each as long as its text. Tabs of deleted baskets go;
        /// those that don't fit are left to the "..." menu.
        /// </summary>
        private void LayOutBasketButtons()
        {
            // Iterates over a copy because the loop removes from BasketButtons, and changing a
            // List during its own foreach throws.
            foreach (AdvancedButton button in new List<AdvancedButton>(this.BasketButtons))
            {
                SelectionBasketItems basket = button.Tag as SelectionBasketItems;
                if (basket == null || !SelectionBasketManager.Instance.Baskets.Contains(basket))
                {
                    this.BasketButtons.Remove(button);
                    this.m_panelBasketTabButtons.Controls.Remove(button);
                    button.Dispose();
                }
            }

            int top = 0;
            int space = this.BasketPanelHeight;
            // Tabs are stacked from top 0. A tab is visible only if its end fits within
            // BasketPanelHeight. Once one overflows, every later tab starts below the limit and is
            // hidden as well.
            foreach (AdvancedButton button in this.BasketButtons)
            {
                SelectionBasketItems basket = (SelectionBasketItems)button.Tag;
                button.Text = basket.Name;
                int length = this.MeasureButtonWidth(button);
                button.Bounds = new Rectangle(0, top, this.m_basketPanelWidth, length);
                // Example: space 320 and lengths 100, 150, 90 give tops 0, 100, 250. The third tab
                // ends at 340 and is hidden, top becomes 340, and the "..." button is shown.
                button.Visible = top + length <= space;
                top += length;
            }
            this.m_buttonMoreBaskets.Visible = top > space;
        }

        /// <summary>
        /// Fills the "..." menu with the baskets whose tabs don't fit.
        /// </summary>
        private void FillMoreBasketsMenu()
        {
            // Lists only the hidden tabs. Choosing an item selects that tab exactly as a click
            // would, including restoring the splitter.
            this.m_contextMenuMoreBaskets.Items.Clear();
            foreach (AdvancedButton button in this.BasketButtons)
            {
                if (button.Visible)
                    continue;
                // Each menu item's handler captures its own button.
                AdvancedButton target = button;
                this.m_contextMenuMoreBaskets.Items.Add(button.Text, null, (o, a) => this.SelectBasketButton(target));
            }
        }

        private void DeleteActiveBasket()
        {
            // No checked tab means nothing is deleted. After the manager removes the basket, the
            // layout pass disposes its tab, leaving no tab checked.
            SelectionBasketItems basket = this.GetActiveButtonBasket();
            if (basket == null)
                return;
            SelectionBasketManager.Instance.DeleteBasket(basket);
            this.LayOutBasketButtons();
        }

        private AdvancedButton GetCheckedBasketButton()
        {
            // Returns the first checked tab or null. CheckBasketButton keeps at most one tab
            // checked.
            return this.BasketButtons.Find(button => button.Checked);
        }

        /// <summary>
        /// Checks the tab of the basket; null unchecks all.
        /// </summary>
        private void CheckBasketButton(SelectionBasketItems basket)
        {
            // Compares Tag by reference with the given basket. null unchecks every tab, which is
            // how explorer and browser activation clear the highlight.
            foreach (AdvancedButton button in this.BasketButtons)
                button.Checked = basket != null && button.Tag == basket;
        }

        internal void RaiseActivateBasket(SelectionBasketItems basket)
        {
            // Lets other code raise OnActivateBasket with a basket as sender without activating
            // anything here.
            if (OnActivateBasket != null)
            {
                OnActivateBasket(basket, EventArgs.Empty);
            }
        }


        #endregion

        private void OnContextMenuBasketOpening(object sender, CancelEventArgs e)
        {
            if (this.m_isDialogShown)
            {
                // The menu is cancelled while a dialog is open. The enabled states below are still
                // computed.
                e.Cancel = true;
            }

            SelectionBasketItems basket = SelectionBasketManager.Instance.ActiveBasket;

            // Rename and Delete follow the manager's ActiveBasket flags: both are off for
            // read-only, project and QR baskets.
            m_menuItemRename.Enabled = m_menuItemDelete.Enabled = !basket.Readonly && !basket.ProjectBasket && !basket.IsQrBasket;

            // The four file items stay enabled for ordinary baskets. For the QR basket they need
            // AddOnsManager.IsLiveActivated.
            m_menuItemSaveBasket.Enabled = m_menuItemExportToFile.Enabled = m_menuItemImportFromFile.Enabled = m_menuItemImportIDMObjects.Enabled = !basket.IsQrBasket || AddOnsManager.IsLiveActivated();
        }

        private void OnBasketAddedExternally(SelectionBasketItems basket)
        {
            // Creates the tab and lays it out before activating, so CheckBasketButton finds the
            // tab to check.
            CreateButton(basket.Name, new Size(20, 100), basket);
            LayOutBasketButtons();
            this.ActivateBasket(basket);

            // ActivateBasket has already raised OnActivateBasket with the basket as sender.
            // Handlers receive the event a second time here, with this control as sender.
            if (OnActivateBasket != null)
            {
                OnActivateBasket(this, EventArgs.Empty);
            }
        }
    }

}
