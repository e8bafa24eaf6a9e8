using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Priteza.Framework;
using Priteza.Framework.Settings;
using Priteza.Utils.WPF;

namespace Priteza.MiroTo.WelcomeScreenNew
{
  /// <summary>
  /// The welcome screen's tab strip: one header per page type, the counters of unread messages and
  /// latest updates, and the user's name. A click selects a tab and raises TabChanged;
  /// UpdateSelectedTab only selects, the caller shows the page.
  /// </summary>
  public partial class WelcomeScreanTabControl : UserControl
  {
    public event EventHandler TabChanged;

    public WelcomeScreenTabPageTypes CurrentTabPageType { get; private set; } = WelcomeScreenTabPageTypes.GettingStarted;

    public WelcomeScreanTabControl()
    {
      InitializeComponent();
      UpdateSelectedTab( CurrentTabPageType );
    }

    private void OnTab_MouseDown( object sender, MouseButtonEventArgs e )
    {
      UpdateSelectedTab( ( WelcomeScreenTabPageTypes )( ( FrameworkElement )sender ).Tag );
      TabChanged?.Invoke( this, EventArgs.Empty );
    }

    /// <summary>
    /// Underlines the tab of the given page type and makes it the current one.
    /// </summary>
    public void UpdateSelectedTab( WelcomeScreenTabPageTypes tabPageType )
    {
      CurrentTabPageType = tabPageType;
      foreach ( Border tab in m_tabsPanel.Children )
      {
        tab.BorderThickness = new Thickness( 0, 0, 0, ( WelcomeScreenTabPageTypes )tab.Tag == tabPageType ? 2 : 0 );
      }
    }

    /// <summary>
    /// The latest updates tab follows the customer's rule for updates in browsers. A hidden
    /// current tab falls back to getting started.
    /// </summary>
    public void UpdateTabsVisibuility()
    {
      m_tabLatestUpdates.Visibility = CustomerEnvironmentHelper.ShowUpdatesInBrowsers() ? Visibility.Visible : Visibility.Collapsed;
      SelectVisibleTab();
    }

    /// <summary>
    /// Hidden for the customer that also hides the support entries of the Help menu.
    /// </summary>
    public void UpdateSupportTabVisibility()
    {
      m_tabSupport.Visibility = Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsNORRINO() ? Visibility.Collapsed : Visibility.Visible;
      SelectVisibleTab();
    }

    private void SelectVisibleTab()
    {
      foreach ( Border tab in m_tabsPanel.Children )
      {
        if ( ( WelcomeScreenTabPageTypes )tab.Tag == CurrentTabPageType && tab.Visibility != Visibility.Visible )
        {
          UpdateSelectedTab( WelcomeScreenTabPageTypes.GettingStarted );
          return;
        }
      }
    }

    public void UpdateCountOfMessages( int count )
    {
      SetCount( m_countMessages, count );
    }

    public void UpdateCountOfLatestUpdates( int count )
    {
      SetCount( m_countLatestUpdates, count );
    }

    private static void SetCount( TextBlock textBlock, int count )
    {
      textBlock.Text = count.ToString();
      textBlock.Visibility = count > 0 ? Visibility.Visible : Visibility.Collapsed;
    }

    public void SetNewsText( string text )
    {
      m_textMessages.Text = text;
    }

    public void SetPriteza360Text( string text )
    {
      m_textPriteza360.Text = text;
    }

    public void UpdateUserInfo()
    {
      m_userNameLabel.Content = Get.PritezaSettings.CurrentUserSettings.CurrentName;
    }

    public void InitSkinResources()
    {
      m_avatarImage.Source = WpfImageUtils.ToImageSource( Get.SkinManager.GetImageById( "WellcomeScreen\\Avatar-Default.png" ) );
    }

    public void InitStringResources()
    {
      m_textGettingStarted.Text = ControlsStrings.GET_STARTED;
      m_textLatestUpdates.Text = ControlsStrings.LATEST_UPDATES;
      m_textLearnWithPriteZa.Text = ControlsStrings.LEARN_WITH_PRITEZA;
      m_textMessages.Text = ControlsStrings.MESSAGES;
      m_textPriteza360.Text = ControlsStrings.PriteZa_360;
      m_textSolutions.Text = ControlsStrings.SOLUTIONS;
      m_textSupport.Text = ControlsStrings.SUPPORT;
      m_textUltimate.Text = ControlsStrings.ULTIMATE;
    }
  }
}
