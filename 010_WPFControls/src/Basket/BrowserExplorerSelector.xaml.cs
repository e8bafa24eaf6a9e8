/*
 * A WPF side-panel header that switches among three panes: a database browser list, an explorer
 * selector and a basket selector. Clicking one of the three header borders marks it as selected,
 * shows only its pane and raises the matching Activate event. Events from the child controls for
 * browser, basket, explorer and the kitchen button are passed on unchanged through this control's
 * own events. Sizing, key handling and selection setters delegate to the children. m_showHeader
 * records whether the header is shown, so height calculations count the 35-unit header only when
 * it is visible.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Media = System.Windows.Media;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Framework.UI;
using WPFControls.Explorers;
using Priteza.Datamodel.Document.Basket;
using Priteza.Framework;

namespace WPFControls.Basket
{
  public partial class BrowserExplorerSelector : UserControl
  {
    private Style m_borderStyle = null;
    private Style m_borderSelectedStyle = null;
    private bool m_showHeader = true;

    public BrowserExplorerSelector()
    {
      InitializeComponent();

      // FindResource throws if a key is missing. The 'as' cast leaves the field null when the
      // resource is not a Style, and SetSidePanelWorkMode would then clear the border's style.
      m_borderStyle = FindResource("TextBorderStyle") as Style;
      m_borderSelectedStyle = FindResource( "TextBorderSelectedStyle" ) as Style;

      m_databaseSelectorListClontrol.KitchenButtonClick += OnButtonKitchen_Click;
      m_databaseSelectorListClontrol.BrowserChanged += OnDatabaseSelectorListClontrol_BrowserChanged;
      m_explorerSelectorControl.SelectionChanged += OnExplorerSelectorControl_SelectionChanged;
      // Labels are filled here and again whenever the language changes.
      InitStringResources();
      Priteza.Framework.Get.UIManager.ChangeLanguageEvent += InitStringResources;
      m_basketSelectorControl.BasketChanged += OnBasketSelectorControl_SelectionChanged;

      // Handlers are attached before the children are initialized, so any event a child raises
      // during InitControl already reaches the forwarders below.
      m_databaseSelectorListClontrol.InitControl();
      m_explorerSelectorControl.InitControl();
      m_basketSelectorControl.InitControl();
    }

    private void OnDatabaseSelectorListClontrol_BrowserChanged()
    {
      BrowserChanged?.Invoke();
    }

    private void OnBasketSelectorControl_SelectionChanged( Priteza.Datamodel.Document.Basket.SelectionBasketItems basket )
    {
      BasketChanged?.Invoke( basket );
    }

    public delegate void BasketChangedDelegate(Priteza.Datamodel.Document.Basket.SelectionBasketItems basket);
    public event BasketChangedDelegate BasketChanged;

    public event Action BrowserChanged;

    public delegate void SelectionChangedDelegate(ExplorerType explorerType);
    private void OnExplorerSelectorControl_SelectionChanged(ExplorerType explorerType)
    {
      ExplorerChanged?.Invoke( explorerType );
    }

    public event SelectionChangedDelegate ExplorerChanged;

    private void InitStringResources()
    {
      m_browserTextBlock.Text = FrameworkStrings.DEFAULT_BROWSER;
      m_explorerTextBlock.Text = FrameworkStrings.DEFAULT_EXPLORER;
      m_basketTextBlock.Text = FrameworkStrings.BASKET;
    }


    /// <summary>
    /// The sender is compared by reference with each header border. A null sender or any other
    /// element does nothing. Each branch updates its pane, then restyles and switches panes, then
    /// raises its Activate event.
    /// </summary>
    private void Border_PreviewMouseDown(object sender, MouseButtonEventArgs e)
    {
      Border selectedButton = sender as Border;
      if (selectedButton == null)
      {
        return;
      }

      if (selectedButton == m_browserBorder)
      {
        SetSidePanelWorkMode(SidePanelWorkModes.Browser);
        ActivateBrowser?.Invoke();
    }
      if (selectedButton == m_explorerBorder)
      {
        // The explorer control's current type is passed back into it before its pane is shown.
        SetSelectedExplorerType(m_explorerSelectorControl.GetSelectedExplorerType());
        SetSidePanelWorkMode(SidePanelWorkModes.Explorer);
        ActivateExplorer?.Invoke();
      }
      if (selectedButton == m_basketBorder)
      {
        // The basket pane is reloaded from the manager's active basket each time it is opened, so
        // it does not show items from an earlier update.
        m_basketSelectorControl.UpdateBasketItems(Priteza.Framework.Document.SelectionBasketManager.Instance.ActiveBasket);
        SetSidePanelWorkMode(SidePanelWorkModes.Basket);
        ActivateBasket?.Invoke();
      }
    }

    public event Action ActivateBrowser;
    public event Action ActivateExplorer;
    public event Action ActivateBasket;

    /// <summary>
    /// True if either the database list asks to skip lost focus or the basket's context menu is
    /// locked; one of them is enough.
    /// </summary>
    public bool SkipLostFocus
    {
      get
      {
        if (m_databaseSelectorListClontrol.SkipLostFocus)
        {
          return true;
        }
        if (m_basketSelectorControl.ContextMenuLock == true)
        {
          return true;
        }
        return false;
      }
    }

    /// <summary>
    /// Collapsed, unlike Hidden, removes the borders from layout. The stored flag is read later by
    /// UpdateButtonsHeight and GetPreferredHeight.
    /// </summary>
    public void ShowHeader(bool showHeader)
    {
      m_browserBorder.Visibility = showHeader ? Visibility.Visible : Visibility.Collapsed;
      m_explorerBorder.Visibility = showHeader ? Visibility.Visible : Visibility.Collapsed;
      m_basketBorder.Visibility = showHeader ? Visibility.Visible : Visibility.Collapsed;

      m_showHeader = showHeader;
    }

    public void UpdateBasketItems(SelectionBasketItems selectedItem)
    {
      m_basketSelectorControl.UpdateBasketItems( selectedItem );
    }

    /// <summary>
    /// For Browser, Explorer or Basket, exactly one border gets the selected style and exactly one
    /// pane is visible. A mode matching none of the three leaves every border in the normal style
    /// and every pane collapsed.
    /// </summary>
    public void SetSidePanelWorkMode(SidePanelWorkModes workMode)
    {
      m_browserBorder.Style = workMode == SidePanelWorkModes.Browser ? m_borderSelectedStyle : m_borderStyle;
      m_explorerBorder.Style = workMode == SidePanelWorkModes.Explorer ? m_borderSelectedStyle : m_borderStyle;
      m_basketBorder.Style = workMode == SidePanelWorkModes.Basket ? m_borderSelectedStyle : m_borderStyle;

      m_databaseSelectorListClontrol.Visibility = workMode == SidePanelWorkModes.Browser ? Visibility.Visible : Visibility.Collapsed;
      m_explorerSelectorControl.Visibility = workMode == SidePanelWorkModes.Explorer ? Visibility.Visible : Visibility.Collapsed;
      m_basketSelectorControl.Visibility = workMode == SidePanelWorkModes.Basket ? Visibility.Visible : Visibility.Collapsed;
    }

    public event Action KitchenButtonClick;
    private void OnButtonKitchen_Click()
    {
      KitchenButtonClick?.Invoke();
    }

    public void ShowKitchenNewLabel()
    {
      m_databaseSelectorListClontrol.ShowKitchenNewLabel();
    }

    public void UpdateButtonsHeight(int height)
    {
      // The header offset is passed as a raw 35, or 0 when the header is hidden.
      // GetPreferredHeight applies DPI compensation to the same value instead.
      m_databaseSelectorListClontrol.UpdateButtonsHeight(height, m_showHeader ? 35 : 0);
    }

    public void UpdateButtonSettings(Dictionary<DatabaseTypes, Tuple<bool, string>> settings)
    {
      m_databaseSelectorListClontrol.UpdateButtonSettings(settings);
    }

    /// <summary>
    /// Only the database and explorer panes are measured, never the basket. For example, with the
    /// header shown, a database height of 200 and an explorer height of 150, the result is the
    /// DPI-compensated 35 plus 200.
    /// </summary>
    public double GetPreferredHeight()
    {
      double height = 0;
      if (m_showHeader == true)
      {
        height = Priteza.Framework.Util.DpiCompensateHelper.CompensateDpi(35);
      }

      double dbHeight = m_databaseSelectorListClontrol.GetPreferredHeight();
      double exPloHeight = m_explorerSelectorControl.GetPreferredHeight();
      height += Math.Max(dbHeight, exPloHeight);
      return height;
    }

    /// <summary>
    /// Keys are handled only by the database list, and its return value is passed back unchanged.
    /// </summary>
    public bool ProcessKey(System.Windows.Forms.Keys key)
    {
      return m_databaseSelectorListClontrol.ProcessKey(key);
    }

    public void SetSelectedDbType(DatabaseTypes databaseType)
    {
      m_databaseSelectorListClontrol.SetSelectedDbType(databaseType);
    }

    public void SetSelectedExplorerType(ExplorerType explorerType)
    {
      m_explorerSelectorControl.SetSelectedExplorerType(explorerType);
    }

    public void NotifySelectionChanged(ExplorerType projectVariations)
    {
      m_explorerSelectorControl.NotifySelectionChanged( projectVariations );
    }
  }
}
