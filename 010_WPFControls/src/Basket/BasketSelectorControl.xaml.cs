/*
 * Shows a project basket button, a QR basket button and a row of custom basket buttons, and raises
 * BasketChanged when the user picks one. UpdateBasketItems rebuilds the custom row from
 * SelectionBasketManager and reuses the button objects kept in m_buttons. UpdateSelectedItem keeps
 * the highlight in step with the chosen basket. The context menu works on the basket under the
 * mouse: opening it enables only the commands that basket allows. Each menu click forwards to
 * BasketContextMenuHelper with ContextMenuLock set, and some clicks then redraw the row.
 * InitControl must run once so that images, captions and the skin and language subscriptions are
 * in place.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Priteza.Datamodel.Document.Basket;
using Priteza.Framework;
using Priteza.Framework.AddOn;
using Priteza.Framework.Document;
using Priteza.Utils.WPF;

namespace WPFControls.Basket
{
	using System;

	public partial class BasketSelectorControl : UserControl
    {
        public delegate void BasketChangedDelegate(SelectionBasketItems basket);

        public BasketSelectorControl()
        {
            InitializeComponent();

            // FindResource throws if "MyButtonStyle" cannot be resolved, so the style must be
            // reachable from this control. The style is applied only to custom buttons created
            // later in UpdateBasketItems.
            m_buttonStyle = FindResource("MyButtonStyle") as Style;
        }

        /// <summary>
        /// With a null argument the method falls back to the current document's project basket. If
        /// there is also no document, the project and QR flags are left as they were, and no custom
        /// button ends up selected because none is compared equal to null.
        /// </summary>
        public void UpdateBasketItems(SelectionBasketItems basket)
        {
            if (basket == null && Priteza.Framework.Get.Document != null)
            {
                basket = Priteza.Framework.Get.Document.ProjectSelectionBasketItems;
            }

            if (basket != null)
            {
                m_buttonProjectBasket.IsSelected = basket.ProjectBasket;

                m_buttonQRBasket.IsSelected = basket.IsQrBasket;
            }

            // The panel is emptied but the buttons stay in m_buttons. For example, with 3 pooled
            // buttons and 5 baskets, buttons 0–2 are reused and two new ones are created and
            // pooled. With 2 baskets, only buttons 0–1 go back into the panel.
            m_customBasketsPanel.Children.Clear();
            var baskets = SelectionBasketManager.Instance.AllBaskets.ToList();
            // Custom buttons appear in the reverse of the order in which AllBaskets lists them.
            baskets.Reverse();
            for (var i = 0; i < baskets.Count; i++)
            {
                SBDatabaseSelectorButton button;
                if (m_buttons.Count > i)
                {
                    button = m_buttons[i];
                }
                else
                {
                    button = new SBDatabaseSelectorButton();
                    button.Style = m_buttonStyle;
                    // Subscribed only when the button is first created, so reuse never adds a
                    // second handler. Because it is PreviewMouseDown, a press of any mouse button
                    // selects the basket.
                    button.PreviewMouseDown += Button_Click;
                    m_buttons.Add(button);
                }

                button.Content = baskets[i].Name;
                // Tag carries the basket itself. Button_Click and the context menu read the basket
                // back from Tag.
                button.Tag = baskets[i];
                m_customBasketsPanel.Children.Add(button);
                button.IsSelected = baskets[i] == basket;
            }
        }

        public event BasketChangedDelegate BasketChanged;

        private List<SBDatabaseSelectorButton> m_buttons = new List<SBDatabaseSelectorButton>();

        private Style m_buttonStyle;

        /// <summary>
        /// Buttons whose Tag is not a basket are ignored. Otherwise the highlight is updated before
        /// subscribers are told.
        /// </summary>
        private void Button_Click(object sender, MouseButtonEventArgs e)
        {
            if (sender is SBDatabaseSelectorButton button)
            {
                if (button.Tag is SelectionBasketItems basket)
                {
                    UpdateSelectedItem(basket);
                    BasketChanged?.Invoke(basket);
                }
            }
        }

        private void OnButtonQRBasket_Click(object sender, MouseButtonEventArgs e)
        {
            UpdateSelectedItem(SelectionBasketManager.Instance.QrBasket);

            BasketChanged?.Invoke(SelectionBasketManager.Instance.QrBasket);
        }

        private void OnButtonProjectBasket_Click(object sender, MouseButtonEventArgs e)
        {
            // Without an open document there is no project basket, so the click does nothing and
            // raises no event.
            if (Priteza.Framework.Get.Document != null)
            {
                UpdateSelectedItem(Priteza.Framework.Get.Document.ProjectSelectionBasketItems);

                BasketChanged?.Invoke(Priteza.Framework.Get.Document.ProjectSelectionBasketItems);
            }
        }

        /// <summary>
        /// A null basket leaves every highlight unchanged. Tag is typed object, so the comparison
        /// is by reference: only the button holding this exact basket instance is selected.
        /// </summary>
        private void UpdateSelectedItem(SelectionBasketItems basket)
        {
            if (basket != null)
            {
                m_buttonProjectBasket.IsSelected = basket.ProjectBasket;
                m_buttonQRBasket.IsSelected = basket.IsQrBasket;
                foreach (var button in m_buttons)
                {
                    button.IsSelected = button.Tag == basket;
                }
            }
        }

        /// <summary>
        /// Call once per control: each call adds another subscription to both framework events, and
        /// nothing shown removes them.
        /// </summary>
        internal void InitControl()
        {
            InitSkinResouses();
            InitStringResources();
            Priteza.Framework.Get.SkinManager.SkinThemeChanged += OnSkinManager_SkinThemeChanged;
            Priteza.Framework.Get.UIManager.ChangeLanguageEvent += InitStringResources;
        }

        private void OnSkinManager_SkinThemeChanged(object sender, EventArgs e)
        {
            InitSkinResouses();
        }

        private void InitSkinResouses()
        {
            // Re-run on every skin theme change, so the QR image follows the current skin.
            m_buttonQRBasket.Image = WpfImageUtils.ToImageSource(Priteza.Framework.Get.SkinManager.GetImageById("WPFControls\\QRBasket.png"));
        }

        /// <summary>
        /// Also runs on every language change, so every caption here must be set from
        /// FrameworkStrings rather than from fixed text. The only exception is the literal "QR "
        /// prefix.
        /// </summary>
        private void InitStringResources()
        {
            m_buttonQRBasket.Content = "QR " + FrameworkStrings.BASKET;
            m_buttonProjectBasket.Content = FrameworkStrings.PROJECT;

            m_menuItemCreateNew.Header = FrameworkStrings.CREATE_NEW_BASKET;
            m_menuItemAddToFavorites.Header = FrameworkStrings.ADD_TO_FAVORITES;
            m_menuItemDelete.Header = FrameworkStrings.DELETE;
            m_menuItemRename.Header = FrameworkStrings.RENAME;
            m_menuItemOpenBasket.Header = FrameworkStrings.OPEN_BASKET;
            m_menuItemSaveBasket.Header = FrameworkStrings.SAVE_BASKET;
            m_menuItemImportFromFile.Header = FrameworkStrings.IMPORT_BASKET_FROM_CSV_FILE;
            m_menuItemImportIDMObjectsToBasket.Header = FrameworkStrings.IMPORT_IDM_OBJECTS_TO_BASKET;
            m_menuItemExportToFile.Header = FrameworkStrings.EXPORT_BASKET_TO_CSV_FILE;
        }

        /// <summary>
        /// Finds the basket under the mouse by hit-testing m_mainPanel and walking up the visual
        /// tree to the nearest SBDatabaseSelectorButton. Create New is never changed here, so it
        /// stays available even over empty space.
        /// </summary>
        private void OnPasteMenu_Opened(object sender, RoutedEventArgs e)
        {
            try
            {
                var mp = Mouse.GetPosition(m_mainPanel);
                SelectionBasketItems si = null;
                var hitResult = VisualTreeHelper.HitTest(m_mainPanel, mp);
                if (hitResult != null)
                {
                    DependencyObject dependencyObject = hitResult.VisualHit;

                    while (dependencyObject != null && !(dependencyObject is SBDatabaseSelectorButton))
                        dependencyObject = VisualTreeHelper.GetParent(dependencyObject);

                    if (dependencyObject is SBDatabaseSelectorButton button)
                    {
                        si = button.Tag as SelectionBasketItems;
                    }
                }

                // No basket button was hit, or its Tag is not a basket, so every basket-specific
                // command is disabled.
                if (si == null)
                {
                    m_menuItemAddToFavorites.IsEnabled = false;
                    m_menuItemDelete.IsEnabled = false;
                    m_menuItemRename.IsEnabled = false;
                    m_menuItemOpenBasket.IsEnabled = false;
                    m_menuItemSaveBasket.IsEnabled = false;
                    m_menuItemImportFromFile.IsEnabled = false;
                    m_menuItemImportIDMObjectsToBasket.IsEnabled = false;
                    m_menuItemExportToFile.IsEnabled = false;
                }
                else
                {
                    m_menuItemAddToFavorites.IsEnabled = true;
                    m_menuItemOpenBasket.IsEnabled = true;
                    // Rename and Delete are offered only for a basket that is not read-only, not
                    // the project basket and not the QR basket.
                    m_menuItemRename.IsEnabled = m_menuItemDelete.IsEnabled = !si.Readonly && !si.ProjectBasket && !si.IsQrBasket;
                    // For any non-QR basket these four are enabled. For the QR basket they are
                    // enabled only when AddOnsManager.IsLiveActivated() returns true.
                    m_menuItemSaveBasket.IsEnabled = m_menuItemImportFromFile.IsEnabled = m_menuItemImportIDMObjectsToBasket.IsEnabled = m_menuItemExportToFile.IsEnabled = !si.IsQrBasket || AddOnsManager.IsLiveActivated();
                }
            }
            catch
            {
                // DO NOTHING
            }
        }

        /// <summary>
        /// True only while a menu command's event is being raised, plus any redraw that follows.
        /// The finally blocks reset it even when a handler throws.
        /// </summary>
        public bool ContextMenuLock { get; private set; }

        private void OnMenuItemCreateNew_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ContextMenuLock = true;
                // Commands that can add, remove, rename or fill baskets redraw the row afterwards,
                // highlighting the manager's ActiveBasket. Add-to-favorites, export, save and open
                // do not redraw.
                BasketContextMenuHelper.OnCreateNewBasket();
                UpdateBasketItems(SelectionBasketManager.Instance.ActiveBasket);
            }
            finally
            {
                ContextMenuLock = false;
            }
        }

        private void OnMenuItemAddToFavorites_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ContextMenuLock = true;
                BasketContextMenuHelper.OnAddToFavorites();
            }
            finally
            {
                ContextMenuLock = false;
            }
        }

        private void OnMenuItemDelete_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ContextMenuLock = true;
                BasketContextMenuHelper.OnDeleteBasket();
                UpdateBasketItems(SelectionBasketManager.Instance.ActiveBasket);
            }
            finally
            {
                ContextMenuLock = false;
            }
        }

        private void OnMenuItemRename_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ContextMenuLock = true;
                BasketContextMenuHelper.OnRenameBasket();
                UpdateBasketItems(SelectionBasketManager.Instance.ActiveBasket);
            }
            finally
            {
                ContextMenuLock = false;
            }
        }

        private void OnMenuItemImport_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ContextMenuLock = true;
                BasketContextMenuHelper.OnImportBasket();
                UpdateBasketItems(SelectionBasketManager.Instance.ActiveBasket);
            }
            finally
            {
                ContextMenuLock = false;
            }
        }

        private void OnMenuItemImportIDM_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ContextMenuLock = true;
                BasketContextMenuHelper.OnImportIDMBasket();
                UpdateBasketItems(SelectionBasketManager.Instance.ActiveBasket);
            }
            finally
            {
                ContextMenuLock = false;
            }
        }

        private void OnMenuItemExport_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ContextMenuLock = true;
                BasketContextMenuHelper.OnExportBasket();
            }
            finally
            {
                ContextMenuLock = false;
            }
        }

        private void OnMenuItemSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ContextMenuLock = true;
                BasketContextMenuHelper.OnSaveBasket();
            }
            finally
            {
                ContextMenuLock = false;
            }
        }

        private void OnMenuItemOpen_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ContextMenuLock = true;
                BasketContextMenuHelper.OnOpenBasket();
            }
            finally
            {
                ContextMenuLock = false;
            }
        }
    }
}
