/*
 * Shows one application update and its download progress, and reacts to status and progress events
 * from UpdateTaskManager. Those events are subscribed only after the edition manager raises
 * EditionLoadedEvent. Every handler returns early until InitApplicatioUpdate has set the tracked
 * item, and events for other update IDs are ignored. UpdateApplicationBlock shows one of three
 * blocks from the item's status: the update button, the progress bar or the waiting text. Clicking
 * the button either closes the main form so the update installs, or queues the download.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

using WPFControls.UpdatesManager;

using Priteza.Framework;
using Priteza.MiroTo.OnlineServices;
using Priteza.MiroTo.OnlineServices.Updates;
using Priteza.Framework.UI;

using Priteza.Web.Services.Model;
using System.Net;

namespace Priteza.MiroTo.WelcomeScreenNew
{
  /// <summary>
  /// Interaction logic for ProgramUpdateControl.xaml
  /// </summary>
  public partial class ProgramUpdateControl : UserControl
  {
    /// <summary>
    /// The single update this control tracks; null until InitApplicatioUpdate runs.
    /// </summary>
    UpdateInfoListItem m_applicationUpdateItem;

    public ProgramUpdateControl()
    {
      InitializeComponent();

      // Task manager events are hooked in the handler, only once an edition has loaded.
      Get.EditionManager.EditionLoadedEvent += OnEditionManager_EditionLoadedEvent;
    }

    void OnEditionManager_EditionLoadedEvent()
    {
      UpdateTaskManager.Instance.ItemStatusChanged += OnTaskManager_ItemStatusChanged;
      UpdateTaskManager.Instance.DownloadItemProgressChanged += OnTaskManager_DownloadItemProgressChanged;
      UpdateTaskManager.Instance.DownloadItemProgressPercentageChanged += OnTaskManager_DownloadItemProgressPercentageChanged;
    }

    void OnTaskManager_ItemStatusChanged( UpdateItemInfo updateItem, UpdateInfoListItem.UpdateStatusTypes status )
    {
      // Events that arrive while the control is hidden are dropped, so the item's status is not
      // updated for them.
      if ( !IsVisible )
      {
        return;
      }
      if ( m_applicationUpdateItem == null )
        return;

      if ( m_applicationUpdateItem.ID == updateItem.ID )
      {
        // An ErrorDownload status is set with an extra false argument and does not copy
        // LocalServer. Other statuses copy HasLocalSever first.
        if ( status == UpdateInfoListItem.UpdateStatusTypes.ErrorDownload )
        {
          UpdateInfoListItemHelper.SetItemStatus( m_applicationUpdateItem, status, false );
        }
        else
        {
          m_applicationUpdateItem.LocalServer = updateItem.HasLocalSever;
          UpdateInfoListItemHelper.SetItemStatus( m_applicationUpdateItem, status );
        }
        UpdateApplicationBlock( m_applicationUpdateItem );
      }
    }

    void OnTaskManager_DownloadItemProgressChanged( object sender, DownloadProgressChangedEventArgs e )
    {
      if ( !IsVisible )
      {
        return;
      }
      if ( e == null || sender == null )
      {
        return;
      }

      UpdateItemInfo updateItemInfo = sender as UpdateItemInfo;
      if ( updateItemInfo == null )
      {
        return;
      }

      if ( m_applicationUpdateItem == null )
        return;

      if ( m_applicationUpdateItem.ID == updateItemInfo.ID )
      {
        // A negative total means the download's length is unknown, so the percentage comes from
        // the item's Size instead. For example, 5,000 bytes received of a Size of 20,000 gives
        // 5,000*100/20,000 = 25. A Size of 0 reports 0 so that nothing is divided by zero.
        if ( e.TotalBytesToReceive < 0 )
        {
          if ( updateItemInfo.Size != 0 )
          {
            m_applicationUpdateItem.ProgressValue = ( int )Math.Round( e.BytesReceived * 100 / updateItemInfo.Size );
          }
          else
          {
            m_applicationUpdateItem.ProgressValue = 0;
          }
        }
        else
        {
          m_applicationUpdateItem.ProgressValue = e.ProgressPercentage;
        }

        // Queued on the control's dispatcher. The closure reads ProgressValue when it runs, not
        // when it is queued. The bar is scaled to its Maximum: with a Maximum of 200 and 25%, the
        // value is 50.
        this.Dispatcher.BeginInvoke( new Action( () =>
        {
          m_percentageLabel.Content = m_applicationUpdateItem.ProgressValue + "%";
          m_progressBar.Value = m_progressBar.Maximum * m_applicationUpdateItem.ProgressValue / 100;
        } ) );

        // Any status other than Installed or Downloading is switched to Downloading on the first
        // progress event. UpdateApplicationBlock is not called here, so the visible block stays as
        // it is.
        if ( m_applicationUpdateItem.StatusType == UpdateInfoListItem.UpdateStatusTypes.Installed )
        {
          UpdateInfoListItemHelper.SetItemStatus( m_applicationUpdateItem, UpdateInfoListItem.UpdateStatusTypes.Installed );
        }
        else
        {
          if ( m_applicationUpdateItem.StatusType != UpdateInfoListItem.UpdateStatusTypes.Downloading )
          {
            UpdateInfoListItemHelper.SetItemStatus( m_applicationUpdateItem, UpdateInfoListItem.UpdateStatusTypes.Downloading );
          }
        }
      }
    }

    /// <summary>
    /// Unlike the other progress handler, this one writes to controls directly without the
    /// dispatcher. WPF therefore requires it to run on the UI thread.
    /// </summary>
    void OnTaskManager_DownloadItemProgressPercentageChanged( int persentage, UpdateItemInfo updateItem )
    {
      if ( !IsVisible )
      {
        return;
      }
      if ( m_applicationUpdateItem == null )
        return;

      if ( m_applicationUpdateItem.ID == updateItem.ID )
      {
        m_applicationUpdateItem.ProgressValue = persentage;
        m_percentageLabel.Content = persentage + "%";
        m_progressBar.Value = m_progressBar.Maximum * persentage / 100;
      }
    }

    /// <summary>
    /// Runs asynchronously through BeginInvoke. Statuses other than these four leave every block's
    /// visibility as it was.
    /// </summary>
    void UpdateApplicationBlock( UpdateInfoListItem applicationUpdateItem )
    {
      this.Dispatcher.BeginInvoke( new Action( () =>
      {
        if ( applicationUpdateItem.StatusType == UpdateInfoListItem.UpdateStatusTypes.WaitingToProgramRestart )
        {
          m_appUpdateTextBlock.Text = FrameworkStrings.CLOSE_PRITEZA_AND_INSTALL;
          m_borderUpdate.Visibility = System.Windows.Visibility.Visible;
          m_progressStackPanel.Visibility = System.Windows.Visibility.Collapsed;
          m_waitingTextBlock.Visibility = System.Windows.Visibility.Collapsed;
        }
        if ( applicationUpdateItem.StatusType == UpdateInfoListItem.UpdateStatusTypes.Has_new_update )
        {
          m_appUpdateTextBlock.Text = FrameworkStrings.UPDATE;
          m_borderUpdate.Visibility = System.Windows.Visibility.Visible;
          m_progressStackPanel.Visibility = System.Windows.Visibility.Collapsed;
          m_waitingTextBlock.Visibility = System.Windows.Visibility.Collapsed;
        }
        if ( applicationUpdateItem.StatusType == UpdateInfoListItem.UpdateStatusTypes.Downloading )
        {
          m_borderUpdate.Visibility = System.Windows.Visibility.Collapsed;
          m_progressStackPanel.Visibility = System.Windows.Visibility.Visible;
          m_waitingTextBlock.Visibility = System.Windows.Visibility.Collapsed;
        }
        if ( applicationUpdateItem.StatusType == UpdateInfoListItem.UpdateStatusTypes.WaitingToDownload )
        {
          m_borderUpdate.Visibility = System.Windows.Visibility.Collapsed;
          m_progressStackPanel.Visibility = System.Windows.Visibility.Collapsed;
          m_waitingTextBlock.Visibility = System.Windows.Visibility.Visible;
        }
      } ) );
    }

    public void InitStringResources()
    {
      m_newUpdateLabel.Content = ControlsStrings.NEW_UPDATE_AVAILABLE;
      m_appUpdateTextBlock.Text = FrameworkStrings.UPDATE;

      m_extendedInfo.Text = ControlsStrings.MORE_INFO;
    }

    /// <summary>
    /// Must be called before any event is acted on. The direct cast of SourceType throws
    /// InvalidCastException when SourceType is another type.
    /// </summary>
    public void InitApplicatioUpdate( UpdateInfoListItem applicationUpdateItem )
    {
      m_applicationUpdateItem = applicationUpdateItem;
      if ( applicationUpdateItem.StatusType == UpdateInfoListItem.UpdateStatusTypes.WaitingToProgramRestart )
      {
        m_appUpdateTextBlock.Text = FrameworkStrings.CLOSE_PRITEZA_AND_INSTALL;
      }
      m_programUpdateImage.Source = applicationUpdateItem.Thumbnail;
      UpdateItemInfo updateItem = ( UpdateItemInfo )applicationUpdateItem.SourceType;
      m_updateVersionLabel.Content = updateItem.Version.ToString( "." );
      m_updateTextLabel.Content = updateItem.BrandID;
      m_waitingTextBlock.Content = FrameworkStrings.WAITING_FOR_DOWNLOAD;
      UpdateApplicationBlock( m_applicationUpdateItem );

      // Check for "more info" url available
      UpdateItemInfo updateItemInfo = m_applicationUpdateItem.SourceType as UpdateItemInfo;

      // The more-info link is shown only when the update has a non-empty WhatsNewUrl.
      if ( updateItemInfo == null || string.IsNullOrEmpty( updateItemInfo.WhatsNewUrl ) )
      {
        m_extendedInfo.Visibility = System.Windows.Visibility.Collapsed;
      }
      else
      {
        m_extendedInfo.Visibility = System.Windows.Visibility.Visible;
      }

    }

    private void OnBorderApplicationUpdate_MouseDown( object sender, MouseButtonEventArgs e )
    {
      if ( m_applicationUpdateItem == null )
        return;
      // In the restart state, the flag is set before the main form is closed, so that closing
      // leads on to installation. In any other state, the download is queued.
      if ( m_applicationUpdateItem.StatusType == UpdateInfoListItem.UpdateStatusTypes.WaitingToProgramRestart )
      {
        UpdateTaskManager.Instance.RunInstallationWithoutQuestion = true;
        Get.EditionManager.CurrentEdtion.MainForm.Close();
      }
      else
      {
        StartDownloadingInternal( m_applicationUpdateItem );
      }
      UpdateApplicationBlock( m_applicationUpdateItem );
    }

    private void StartDownloadingInternal( UpdateInfoListItem itemToDownload )
    {
      try
      {
        UpdateItemInfo updateItemInfo = itemToDownload.SourceType as UpdateItemInfo;
        if ( updateItemInfo == null )
        {
          return;
        }

        // A restricted item that cannot be downloaded opens the manufacturer page in the browser
        // instead. An item that fails the version check is left unchanged. Any other item is
        // marked WaitingToDownload and queued with the task manager.
        if ( updateItemInfo.IsRestricted && !updateItemInfo.CanDownload )
        {
          UpdateCommonFunctionality.ShowRestrictedManufacturerUrlInBrowser( updateItemInfo );
        }
        else
        {
          if ( !UpdateItemManager.CheckRequiredPritezaVersion( updateItemInfo ) )
          {
            return;
          }
          UpdateInfoListItemHelper.SetItemStatus( itemToDownload, UpdateInfoListItem.UpdateStatusTypes.WaitingToDownload );
          UpdateTaskManager.Instance.AddToTask( updateItemInfo );
        }
      }
      catch ( Exception ex )
      {
        // Errors are shown in a message box instead of escaping the mouse handler.
        PritezaMessageBox.Show( ex.Message, PritezaMessageBoxTypes.Error );
      }
    }

    private void OnExtendedInfo_MouseDown( object sender, MouseButtonEventArgs e )
    {
      UpdateItemInfo updateItemInfo = m_applicationUpdateItem.SourceType as UpdateItemInfo;
      if ( updateItemInfo == null )
        return;

      try
      {
        string customerID = Get.PritezaSettings.CurrentUserSettings.CurrentCustomerID;
        // The default "EN" is always overwritten by the helper's result on the next line.
        string lang = "EN";
        lang = Priteza360Helper.GetShortLanguageID( Get.PritezaSettings.CurrentUserSettings.CurrentLanguage );
        // The language and customer ID are joined onto WhatsNewUrl as a query string by plain
        // concatenation. Process.Start then opens the URL, and any exception is swallowed, so a
        // failure shows nothing.
        string url = updateItemInfo.WhatsNewUrl + "?lang=" + lang + "&CustomerID=" + customerID;
        System.Diagnostics.Process.Start( url );
      }
      catch
      {
      }
    }

  }
}
