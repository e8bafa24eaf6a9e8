/*
 * Holds one row of an updates list as bindable state: text, flags, progress and images for a
 * single update. Setting StatusType is the main entry point: it may reload the logo, then Refresh
 * derives the status image, action texts, button caption and action button visibility from the new
 * status. A set of status images is shared by all items, and InitSkinResources must fill it before
 * any status is applied. Logo and render images load lazily from file paths on first get and are
 * cached per item. Mouse hover, IsRestricted, HideButton and a read-only environment check further
 * adjust what Refresh produces.
 */
using System;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using WPFControls.Utils;
using System.IO;
using Priteza.Framework;
using Priteza.Framework.Settings;
using Priteza.Utils.WPF;
namespace WPFControls.UpdatesManager
{
  /// <summary>
  /// List item that describes the update
  /// </summary>
  public class UpdateInfoListItem : INPCItem
  {
    /// <summary>
    /// Every item shares these fields, and only InitSkinResources fills them. UpdateStatusImage
    /// picks among them by StatusType. CancelImage, LockImage and WarningImage_16 read and write
    /// three of them directly, so assigning one of those properties on any item changes the value
    /// every item returns.
    /// </summary>
    private static ImageSource m_warningImage, m_warningImage_16, m_updateImage, m_notInstalledImage, m_errorImage, m_installedImage, m_waitImage, m_restartImage, m_refreshImage, m_showInBrowserImage, m_stopImage, m_imageLock, m_imageCancel;

    /// <summary>
    /// Should be explicitly called by the application somewhere in the early phase of the startup to load all skin
    /// image resources in order to be usable as bindable properties of the item. Loading the images during the actual 
    /// item construction can cause problems, because it happens during the initialization of the other parts of the UI.
    /// </summary>
    internal static void InitSkinResources()
    {
      // Each image is looked up by its skin id and converted once. Until this method has run,
      // every field is null, so UpdateStatusImage hands out null for every status.
      m_warningImage = WpfImageUtils.ToImageSource(Get.SkinManager.GetImageById("UpdatesManager\\Warning.png"));
      m_warningImage_16 = WpfImageUtils.ToImageSource(Get.SkinManager.GetImageById("UpdatesManager\\Warning16.png"));
      m_updateImage = WpfImageUtils.ToImageSource(Get.SkinManager.GetImageById("UpdatesManager\\Update.png"));
      m_notInstalledImage = WpfImageUtils.ToImageSource(Get.SkinManager.GetImageById("UpdatesManager\\Download.png"));
      m_errorImage = WpfImageUtils.ToImageSource(Get.SkinManager.GetImageById("UpdatesManager\\error.png"));
      m_installedImage = WpfImageUtils.ToImageSource(Get.SkinManager.GetImageById("UpdatesManager\\Installed2.png"));
      m_waitImage = WpfImageUtils.ToImageSource(Get.SkinManager.GetImageById("UpdatesManager\\Wait.png"));
      m_restartImage = WpfImageUtils.ToImageSource(Get.SkinManager.GetImageById("UpdatesManager\\Restart.png"));
      m_refreshImage = WpfImageUtils.ToImageSource(Get.SkinManager.GetImageById("UpdatesManager\\refresh.png"));
      m_showInBrowserImage = WpfImageUtils.ToImageSource(Get.SkinManager.GetImageById("UpdatesManager\\OpenOut.png"));
      m_stopImage = WpfImageUtils.ToImageSource(Get.SkinManager.GetImageById("UpdatesManager\\Stop.png"));
      m_imageLock = WpfImageUtils.ToImageSource(Get.SkinManager.GetImageById("UpdatesManager\\Lock.png"));
      m_imageCancel = WpfImageUtils.ToImageSource(Get.SkinManager.GetImageById("UpdatesManager\\cancel.png"));
    }
    #region Properties

    public decimal ID { get; set; }

    private string m_name;
    /// <summary>
    /// Name of the item
    /// </summary>
    public string Name
    {
      get
      {
        return m_name;
      }
      set
      {
        // Each settable property stores through the inherited SetValue and passes its own name as
        // a string, so renaming a property means renaming that string too.
        SetValue(ref m_name, value, "Name");
      }
    }

    /// <summary>
    /// Starts as an empty string, while the other text fields start as null.
    /// </summary>
    private string m_additinalInfo = string.Empty;
    public string AdditionalInfo
    {
      get
      {
        return m_additinalInfo;
      }
      set
      {
        SetValue(ref m_additinalInfo, value, "AdditionalInfo");
      }
    }

    private string m_size;
    /// <summary>
    /// Size of the item
    /// </summary>
    public string Size
    {
      get
      {
        return m_size;
      }
      set
      {
        SetValue(ref m_size, value, "Size");
      }
    }

    private string m_date;
    /// <summary>
    /// Date of the item
    /// </summary>
    public string Date
    {
      get
      {
        return m_date;
      }
      set
      {
        SetValue(ref m_date, value, "Date");
      }
    }


    private string m_type;
    /// <summary>
    /// Type of the item
    /// </summary>
    public string Type
    {
      get
      {
        return m_type;
      }
      set
      {
        SetValue(ref m_type, value, "Type");
      }
    }

    public DateTime UpdateDate { get; set; }

    private string m_actionName;
    /// <summary>
    /// Name of the action of the item which is shown in the UI
    /// </summary>
    public string ActionName
    {
      get
      {
        return m_actionName;
      }
      set
      {
        SetValue(ref m_actionName, value, "ActionName");
      }
    }

    private string m_statusText;
    /// <summary>
    /// Status of the item in the UI
    /// </summary>
    public string StatusText
    {
      get
      {
        return m_statusText;
      }
      set
      {
        SetValue(ref m_statusText, value, "StatusText");
      }
    }

    private string m_UpdateStatus;
    /// <summary>
    /// UpdateStatus
    /// </summary>
    public string UpdateStatus
    {
      get
      {
        return m_UpdateStatus;
      }
      set
      {
        SetValue(ref m_UpdateStatus, value, "UpdateStatus");
      }
    }

    /// <summary>
    /// The path of the image from the server
    /// </summary>
    private string m_ImageFilePath;
    public string ImageFilePath
    {
      get { return m_ImageFilePath; }
      set
      {
        SetValue(ref m_ImageFilePath, value, "ImageFilePath");
      }
    }

    /// <summary>
    /// The path of the image if there is local copy of it
    /// </summary>
    private string m_ImageLocalFilePath;
    public string ImageLocalFilePath
    {
      get { return m_ImageLocalFilePath; }
      set
      {
        SetValue(ref m_ImageLocalFilePath, value, "ImageLocalFilePath");
      }
    }

    public object SourceType { get; set; }

    private bool m_Checked;
    /// <summary>
    /// Item check value
    /// </summary>
    public bool Checked
    {
      get
      {
        return m_Checked;
      }
      set
      {
        SetValue(ref m_Checked, value, "Checked");
      }
    }

    private bool m_isEnabled;
    /// <summary>
    /// Shows if the item is enabled in the UI, because some UI elements could become forbidden
    /// </summary>
    public bool IsEnabled
    {
      get
      {
        return m_isEnabled;
      }
      set
      {
        SetValue(ref m_isEnabled, value, "IsEnabled");
      }
    }

    private bool m_LocalServer;
    /// <summary>
    /// Shows if the item should be downloaded from the local server
    /// </summary>
    public bool LocalServer
    {
      get
      {
        return m_LocalServer;
      }
      set
      {
        SetValue(ref m_LocalServer, value, "LocalServer");
      }
    }

    private bool m_isSelected;
    public bool IsSelectedItem
    {
      get
      {
        return m_isSelected;
      }
      set
      {
        SetValue(ref m_isSelected, value, "IsSelectedItem");
      }
    }

    private bool m_ShowUpdateImage;
    public bool ShowUpdateImage
    {
      get
      {
        return m_ShowUpdateImage;
      }
      set
      {
        SetValue(ref m_ShowUpdateImage, value, "ShowUpdateImage");
      }
    }

    private bool m_ShowProgressBar;
    /// <summary>
    /// Shows if the progressbar should be displayed
    /// </summary>
    public bool ShowProgressBar
    {
      get
      {
        return m_ShowProgressBar;
      }
      set
      {
        SetValue(ref m_ShowProgressBar, value, "ShowProgressBar");
      }
    }

    private bool m_showUpdateStatusOnTop;
    /// <summary>
    /// Shows where the status of the update is going to be placed /UI/
    /// </summary>
    public bool ShowUpdateStatusOnTop
    {
      get
      {
        return m_showUpdateStatusOnTop;
      }
      set
      {
        SetValue(ref m_showUpdateStatusOnTop, value, "ShowUpdateStatusOnTop");
      }
    }

    private bool m_IsRestricted;
    /// <summary>
    /// If the action on the item is not allowed
    /// </summary>
    public bool IsRestricted
    {
      get
      {
        return m_IsRestricted;
      }
      set
      {
        SetValue(ref m_IsRestricted, value, "IsRestricted");
      }
    }

    private bool m_notInstalled;
    /// <summary>
    /// Shows if the = the update has never been downloaded
    /// </summary>
    public bool NotInstalled
    {
      get
      {
        return m_notInstalled;
      }
      set
      {
        SetValue(ref m_notInstalled, value, "NotInstalled");
        // Every NotInstalled assignment also sets Grayscale to the same value, so the two flags
        // move together. Refresh clears both when the status becomes Installed.
        Grayscale = value;
      }
    }

    private bool m_grayscale;
    /// <summary>
    /// Sets the object in grayscale mode
    /// </summary>
    public bool Grayscale
    {
      get
      {
        return m_grayscale;
      }
      set
      {
        SetValue(ref m_grayscale, value, "Grayscale");
      }
    }

    private bool m_autoUpdate;
    /// <summary>
    /// Shows if the item is with enabled autoupdate
    /// </summary>
    public bool AutoUpdate
    {
      get
      {
        return m_autoUpdate;
      }
      set
      {
        SetValue(ref m_autoUpdate, value, "AutoUpdate");
      }
    }

    private int m_progressValue;
    /// <summary>
    /// Value that describes the progress of the update download
    /// </summary>
    public int ProgressValue
    {
      get
      {
        return m_progressValue;
      }
      set
      {
        SetValue(ref m_progressValue, value, "ProgressValue");
      }
    }

    private bool m_MarqueeProgressBarStyle;
    /// <summary>
    /// Shows that the progressbar should be in indeterminate loop style
    /// </summary>
    public bool MarqueeProgressBarStyle
    {
      get
      {
        return m_MarqueeProgressBarStyle;
      }
      set
      {
        SetValue(ref m_MarqueeProgressBarStyle, value, "MarqueeProgressBarStyle");
      }
    }

    private bool m_ShowCancelIcon;
    /// <summary>
    /// Shows if the download for that item could be cancelled
    /// </summary>
    public bool ShowCancelIcon
    {
      get
      {
        return m_ShowCancelIcon;
      }
      set
      {
        SetValue(ref m_ShowCancelIcon, value, "ShowCancelIcon");
      }
    }

    private string m_errorMessage;
    /// <summary>
    /// Error message if there is an error with the download or install of the update
    /// </summary>
    public string ErrorMessage
    {
      get
      {
        return m_errorMessage;
      }
      set
      {
        SetValue(ref m_errorMessage, value, "ErrorMessage");
      }
    }

    private string m_description;
    /// <summary>
    /// Description of the item
    /// </summary>
    public string Description
    {
      get
      {
        return m_description;
      }
      set
      {
        SetValue(ref m_description, value, "Description");
      }
    }

    /// <summary>
    /// When false, the Thumbnail and RenderThumbnail getters return null instead of loading while
    /// nothing is cached. Either of those setters turns it back on.
    /// </summary>
    public bool AllowGetImageResources { get; set; } = true;

    private ImageSource m_thumbnail;
    /// <summary>
    /// Image
    /// </summary>
    public ImageSource Thumbnail
    {
      get
      {
        // A cached logo is returned first. Otherwise, if loading is allowed, GetLogoImage reads
        // the file, and the getter returns whatever it produces, a placeholder included.
        if (m_casheImage != null)
          return m_casheImage;
        if (!AllowGetImageResources)
          return null;
        return GetLogoImage();
      }
      set
      {
        // Re-enables lazy loading for both image getters, because they share this single flag.
        AllowGetImageResources = true;
        SetValue(ref m_thumbnail, value, "Thumbnail");
      }
    }

    /// <summary>
    /// Filled only by successful loads. Failed loads return a placeholder without caching it, so
    /// the next get tries the file again. m_casheImage is cleared only in the StatusType setter.
    /// </summary>
    private ImageSource m_casheImage, m_casheRender;
    public ImageSource GetLogoImage(bool ignoreImageCache = false)
    {
      // A cached image is returned even when ignoreImageCache is true. A caller that wants a fresh
      // read must null m_casheImage first, as the StatusType setter does.
      if (m_casheImage != null)
        return m_casheImage;
      BitmapImage src = new BitmapImage();

      string filePath = ImageFilePath;
      // A local copy wins only if its path is set and the file exists. If the local path is set
      // but the file is gone, ImageFilePath is used.
      if (!String.IsNullOrEmpty(ImageLocalFilePath) && File.Exists(ImageLocalFilePath))
        filePath = ImageLocalFilePath;
      if (!String.IsNullOrEmpty(filePath))
      {
        try
        {
          src.BeginInit();
          // OnLoad decodes the whole image during EndInit, so nothing keeps reading the file
          // afterwards.
          src.CacheOption = BitmapCacheOption.OnLoad;
          // The two options are exclusive here. A forced reload bypasses WPF's image cache for the
          // same URI, so a file replaced at that path is read again. A normal load only skips the
          // colour profile.
          if (ignoreImageCache)
            src.CreateOptions = BitmapCreateOptions.IgnoreImageCache;
          else
            src.CreateOptions = BitmapCreateOptions.IgnoreColorProfile;
          // A relative or malformed path makes the Uri constructor throw. The catch below turns
          // that into a 1x1 placeholder.
          src.UriSource = new Uri(filePath, UriKind.Absolute);
          src.EndInit();
          // Freezing makes the bitmap read-only and usable from other threads. Only the forced
          // reload path freezes.
          if (ignoreImageCache)
            src.Freeze();
          m_casheImage = src;
          return src;
        }
        catch(Exception)
        {
          // Any load failure yields an uncached 1x1 bitmap, so the binding still receives an
          // image.
          return WpfImageUtils.ToImageSource(new System.Drawing.Bitmap(1, 1));
        }
      }
      else
      {
        return WpfImageUtils.ToImageSource(new System.Drawing.Bitmap(1, 1));
      }
    }

    private ImageSource m_renderThumbnail;
    /// <summary>
    /// Image of the update
    /// </summary>
    public ImageSource RenderThumbnail
    {
      get
      {
        // Mirrors Thumbnail: cache first, null if loading is disabled, otherwise
        // GetRenderThumbnail.
        if (m_casheRender != null)
          return m_casheRender;
        if (!AllowGetImageResources)
          return null;
        return GetRenderThumbnail();
      }
      set
      {
        AllowGetImageResources = true;
        SetValue(ref m_renderThumbnail, value, "RenderThumbnail");
      }
    }
    public ImageSource GetRenderThumbnail()
    {
      if (m_casheRender != null)
        return m_casheRender;

      if (!String.IsNullOrEmpty(RenderFilePath))
      {
        try
        {
          BitmapImage src = new BitmapImage();
          src.BeginInit();
          src.CacheOption = BitmapCacheOption.OnLoad;
          // The image is decoded at this width. With only the width given, WPF scales the height
          // to keep the aspect ratio, which avoids decoding a large render at full size.
          src.DecodePixelWidth = Priteza.Framework.Util.DpiCompensateHelper.CompensateDpi(215);
          src.UriSource = new Uri(RenderFilePath, UriKind.Absolute);
          src.EndInit();
          m_casheRender = src;
          return src;
        }
        catch (Exception)
        {
          // An uninitialised BitmapImage stands for "no render". It is not cached, so a later get
          // tries again.
          return new BitmapImage();
        }
      }
      else
      {
        return new BitmapImage();
      }
    }

    /// <summary>
    /// The path of the update image
    /// </summary>
    public string RenderFilePath { get; set; }

    /// <summary>
    /// Kept as a string and defaults to "50".
    /// </summary>
    private string m_ThumbnailHeight = "50";
    /// <summary>
    /// Height of the image /thubnail//
    /// </summary>
    public string ThumbnailHeight
    {
      get
      {
        return m_ThumbnailHeight;
      }
      set
      {
        SetValue(ref m_ThumbnailHeight, value, "ThumbnailHeight");
      }
    }

    /// <summary>
    /// The switches in this class match numeric values, so each alias below lands in the case of
    /// the value it equals. Paused, PAUSED and StatusDownloadingHalted are all 100 and behave
    /// exactly as StopDownload. Values from 190 upward have no case in Refresh and fall into its
    /// default branch.
    /// </summary>
    public enum UpdateStatusTypes
    {
      Unknown = 0,
      Has_new_update = 10,
      Not_installed = 20,
      Installed = 40,
      Downloading = 50,
      WaitingToDownload = 70,
      Installing = 80,
      WaitingToInstall = 90,
      StopDownload = 100,
      ErrorDownload = 110,
      ErrorInstall = 120,
      FailedInstallation = 130,
      DownloadingTileMaps = 150,
      WaitingToDownloadMaps = 160,
      StopDownloadingTileMaps = 170,
      WaitingToProgramRestart = 180,
      // Names the update task manager and its forms use (another version's set): same states
      // under other names, plus the states this set has no name for.
      StatusDownloadedSuccessfully = 190,
      StatusInstallationInterrupted = 200,
      Canceled = 210,
      UninstallationInProgress = 220,
      UninstallationSucceeded = 230,
      UninstallingFailed = 240,
      InstallationSucceeded = 250,
      RequestInProgress = 260,
      RequestSucceeded = 270,
      RequestFailed = 280,
      ExtractionInProgress = 290,
      ExtractionSucceeded = 300,
      ExtractionFailed = 310,
      InternetConnectionError = 320,
      CloudRestart = 330,
      WaitingUpdate = 340,
      /// <summary>
      /// Idle is 0, the same as Unknown, which is also the default of m_statusType. A new item
      /// therefore reports Unknown, or Idle, until StatusType is set.
      /// </summary>
      Idle = Unknown,
      Available = Has_new_update,
      NotUpdated = Has_new_update,
      StatusNotInstalled = Not_installed,
      NotInstalled = Not_installed,
      Installable = Not_installed,
      StatusInstalled = Installed,
      StatusDownloading = Downloading,
      StatusInQueue = WaitingToDownload,
      StatusWaitingToBeDownloaded = WaitingToDownload,
      WAITING = WaitingToDownload,
      StatusInstallationInProgress = Installing,
      InstallationInProgress = Installing,
      INSTALLING = Installing,
      StatusWaitingForInstallation = WaitingToInstall,
      AddedInInstallationQueue = WaitingToInstall,
      DOWNLOADED_NOT_STARTED = WaitingToInstall,
      DOWNLOADED = StatusDownloadedSuccessfully,
      Completed = StatusDownloadedSuccessfully,
      StatusDownloadingHalted = StopDownload,
      PAUSED = StopDownload,
      Paused = StopDownload,
      StatusDownloadingError = ErrorDownload,
      DownloadFailed = ErrorDownload,
      ERROR_HACH_NOT_CORRECT = ErrorDownload,
      StatusInstallationError = ErrorInstall,
      InstallingPartialUpdateFailed = ErrorInstall,
      InstallationFailed = FailedInstallation,
      StatusDownloadingTileMaps = DownloadingTileMaps,
      OnlyDBImportation = DownloadingTileMaps,
      Restart = WaitingToProgramRestart,
    }

    private UpdateStatusTypes m_statusType;
    public UpdateStatusTypes StatusType
    {
      // The setter runs a fixed sequence: compare the old and new values, store the new one, set
      // ShowStatusStatic, then call Refresh.
      get { return m_statusType; }
      set
      {

        // This comparison needs the old value, so it must stay before the assignment to
        // m_statusType.
        if (m_statusType == UpdateStatusTypes.Installing && value == UpdateStatusTypes.Installed)//In order to refresh the image upon done update refresh
        {
          // CurrentDispatcher belongs to the calling thread, so the delegate runs synchronously on
          // the thread that sets StatusType. The cache is cleared first because GetLogoImage would
          // otherwise return the old bitmap, and passing true makes WPF read the possibly replaced
          // file again. Assigning Thumbnail also re-enables lazy loading.
          Dispatcher.CurrentDispatcher.Invoke(() =>
          {
            m_casheImage = null;
            GetLogoImage(true);
            Thumbnail = m_casheImage;
          });
        }

        m_statusType = value;
        // ShowStatusStatic is false only for Has_new_update and Not_installed, and for their
        // aliases Available, NotUpdated, Installable and the rest. Every other status, Unknown
        // included, sets it true.
        switch (m_statusType)
        {
          case UpdateStatusTypes.Has_new_update:
          case UpdateStatusTypes.Not_installed:
            {
              this.ShowStatusStatic = false;
              break;
            }
          default:
            {
              this.ShowStatusStatic = true;
              break;
            }
        }
        Refresh();
      }
    }

    /// <summary>
    /// Refresh the object with the statustype
    /// </summary>
    private void Refresh()
    {
      // Refresh rebuilds the display from StatusType. First come the status image and its
      // visibility, then the texts and button caption by status, then the read-only override, and
      // last the action button visibility.
      UpdateStatusImage();
      ShowStatusImage = CanShowStatusImage();
      // Reset here so that only the Installed and waiting branches below can turn it on for the
      // new status.
      ShowUpdateStatusOnTop = false;
      // A restricted item skips the status switch entirely. It gets an empty action text and the
      // OPEN caption, and UpdateStatus keeps its previous value.
      if (IsRestricted)
      {
        ActionName = string.Empty;
        ActionButtonName = FrameworkStrings.OPEN;
      }
      else
      {
        // Each branch sets only some properties. The rest keep earlier values: ShowProgressBar set
        // by Downloading stays true after a later Installed, and ActionButtonName is not set for
        // the Downloading, Installing or waiting branches.
        switch (this.StatusType)
        {
          case UpdateStatusTypes.Installed:
            ShowUpdateStatusOnTop = true;
            ActionName = string.Empty;
            UpdateStatus = "✔" + FrameworkStrings.UP_TO_DATE;
            ActionButtonName = FrameworkStrings.OPEN;
            NotInstalled = false;
            break;
          case UpdateStatusTypes.Has_new_update:
            ActionName = FrameworkStrings.TO_UPDATE;
            UpdateStatus = FrameworkStrings.HAS_NEW_UPDATE;
            ActionButtonName = FrameworkStrings.TO_UPDATE;
            break;
          case UpdateStatusTypes.Not_installed:
            ActionName = FrameworkStrings.INSTALL;
            UpdateStatus = FrameworkStrings.NOT_INSTALLED;
            ActionButtonName = FrameworkStrings.INSTALL;
            break;
          case UpdateStatusTypes.Downloading:
            ActionName = FrameworkStrings.DOWNLOADING;
            UpdateStatus = FrameworkStrings.DOWNLOADING;
            // With LocalServer on, both texts get the suffix " [Local]", for example the
            // DOWNLOADING text followed by " [Local]".
            if (LocalServer)
            {
              ActionName += " [Local]";
              UpdateStatus += " [Local]";
            }
            ShowProgressBar = true;
            ShowCancelIcon = true;
            IsRestricted = false;
            break;
          case UpdateStatusTypes.DownloadingTileMaps:
            ActionName = FrameworkStrings.DOWNLOADING_TILE_MAPS;
            UpdateStatus = FrameworkStrings.DOWNLOADING_TILE_MAPS;
            ShowProgressBar = true;
            ShowCancelIcon = true;
            IsRestricted = false;
            break;
          case UpdateStatusTypes.WaitingToDownload:
            ActionName = FrameworkStrings.WAITING_FOR_DOWNLOAD;
            UpdateStatus = FrameworkStrings.WAITING_FOR_DOWNLOAD;
            ShowUpdateStatusOnTop = true;
            break;
          case UpdateStatusTypes.WaitingToDownloadMaps:
            ActionName = FrameworkStrings.STOPPED;
            UpdateStatus = FrameworkStrings.STOPPED;
            ShowUpdateStatusOnTop = true;
            break;
          case UpdateStatusTypes.WaitingToInstall:
            ActionName = FrameworkStrings.WAITING_FOR_INSTALL;
            UpdateStatus = FrameworkStrings.WAITING_FOR_INSTALL;
            ShowUpdateStatusOnTop = true;
            break;
          case UpdateStatusTypes.WaitingToProgramRestart:
            ActionName = FrameworkStrings.RESTART_AND_INSTALL_THE_UPDATE;
            UpdateStatus = FrameworkStrings.WAITING_TO_BE_INSTALLED;
            ActionButtonName = FrameworkStrings.CLOSE_PRITEZA_AND_INSTALL;
            break;
          case UpdateStatusTypes.Installing:
            ActionName = FrameworkStrings.INSTALLING;
            UpdateStatus = FrameworkStrings.INSTALLING;
            ShowProgressBar = true;
            // Installing shows an indeterminate progress bar and sets the progress value to 0.
            MarqueeProgressBarStyle = true;
            ProgressValue = 0;
            IsRestricted = false;
            break;
          case UpdateStatusTypes.StopDownload:
            ActionName = FrameworkStrings.STOPPED;
            UpdateStatus = FrameworkStrings.STOPPED;
            ActionButtonName = FrameworkStrings.RENEW;
            break;
          case UpdateStatusTypes.StopDownloadingTileMaps:
            ActionName = FrameworkStrings.DOWNLOAD_TILE_MAPS_STOPPED;
            UpdateStatus = FrameworkStrings.DOWNLOAD_TILE_MAPS_STOPPED;
            ActionButtonName = FrameworkStrings.RENEW;
            break;
          case UpdateStatusTypes.ErrorDownload:
            ActionName = FrameworkStrings.ERROR_DOWNLOAD;
            UpdateStatus = FrameworkStrings.ERROR_DOWNLOAD;
            ActionButtonName = FrameworkStrings.RENEW;
            IsRestricted = false;
            break;
          case UpdateStatusTypes.ErrorInstall:
            ActionName = FrameworkStrings.ERROR_INSTALLATION;
            UpdateStatus = FrameworkStrings.ERROR_INSTALLATION;
            ActionButtonName = FrameworkStrings.RENEW;
            IsRestricted = false;
            break;
          case UpdateStatusTypes.FailedInstallation:
            ActionName = FrameworkStrings.INSTALLATION_FAILED;
            UpdateStatus = FrameworkStrings.INSTALLATION_FAILED;
            ActionButtonName = FrameworkStrings.RENEW;
            IsRestricted = false;
            break;
          default:
            // Statuses without a case land here, and the text is built from the enum name. For
            // StatusType 190 it reads "Unknown " followed by the name Enum.ToString picks among
            // DOWNLOADED, Completed and StatusDownloadedSuccessfully, which all share that value.
            ActionName = "Unknown " + StatusType;
            break;
        }
      }
      // Read-only mode is applied after the switch, so it overrides both restricted and
      // unrestricted results: the button always says OPEN, and the status text is cleared.
      if (CustomerEnvironmentHelper.ShowUpdatesManagerReadOnlyMode())
      {
        ActionButtonName = FrameworkStrings.OPEN;
        UpdateStatus = string.Empty;
      }
      // Runs last, because HideActionButton reads the status stored just before.
      UpdateVisibuilityActionButtom();
    }

    private ImageSource m_statusImage;
    public ImageSource StatusImage
    {
      get
      {
        return m_statusImage;
      }
      set
      {
        SetValue(ref m_statusImage, value, "StatusImage");
      }
    }

    /// <summary>
    /// Image of the cancel action of the download
    /// </summary>
    public ImageSource CancelImage
    {
      // The getter and setter use the shared static field, not per-item state.
      get
      {
        return m_imageCancel;
      }
      set
      {        
        SetValue(ref m_imageCancel, value, "CancelImage");
      }
    }

    /// <summary>
    /// Image of the locked status of the module
    /// </summary>
    public ImageSource LockImage
    {
      get
      {
        return m_imageLock;
      }
      set
      {
        SetValue(ref m_imageLock, value, "LockImage");
      }
    }

    /// <summary>
    /// Image for warning used for open window in admin mode
    /// </summary>
    public ImageSource WarningImage_16
    {
      get
      {
        return m_warningImage_16;
      }
      set
      {
        SetValue(ref m_warningImage_16, value, "WarningImage_16");
      }
    }

    /// <summary>
    /// Set the button the cell to show in browser
    /// </summary>
    public void SetShowInBrowserAction()
    {
      ActionName = FrameworkStrings.SHOW_IN_BROWSER;
    }

    public void SetInstalledAction()
    {
      ActionName = string.Empty;
    }


    /// <summary>
    /// Sets the refresh action of the button for the corresponding update 
    /// </summary>
    public void SetRefreshAction()
    {
      // Hides the status image unconditionally, regardless of CanShowStatusImage.
      ShowStatusImage = false;
      ActionName = FrameworkStrings.RENEW;
    }

    /// <summary>
    /// Sets the action for the update to be stopped
    /// </summary>
    public void SetStoppedAction()
    {
      // For a selected item, ShowStatusImage keeps whatever value it had. For an unselected one,
      // it is recomputed from the current status.
      if (!IsSelectedItem)
        ShowStatusImage = CanShowStatusImage();

      // Only StopDownloadingTileMaps gets the tile maps text. Every other status, including
      // StopDownload, gets the plain STOPPED text.
      ActionName = StatusType == UpdateStatusTypes.StopDownloadingTileMaps ? FrameworkStrings.DOWNLOAD_TILE_MAPS_STOPPED : FrameworkStrings.STOPPED;
    }

    /// <summary>
    /// Sets the action for the update to be in error state
    /// </summary>
    public void SetErrorAction()
    {
      // Only the two error statuses change ActionName. For FailedInstallation or any other status
      // the text is left as it was.
      switch (StatusType)
      {
        case UpdateStatusTypes.ErrorDownload:
          ActionName = FrameworkStrings.ERROR_DOWNLOAD;
          break;
        case UpdateStatusTypes.ErrorInstall:
          ActionName = FrameworkStrings.ERROR_INSTALLATION;
          break;
      }
    }

    /// <summary>
    /// Set the correct image depending on the StatusType
    /// </summary>
    public void UpdateStatusImage()
    {
      // Downloading, the statuses from 190 upward and Unknown all end with a null image. Tile map
      // downloads, Installing, StopDownload and the error statuses each map to an image.
      ImageSource statusImage = null;
      switch (StatusType)
      {
        case UpdateStatusTypes.Has_new_update:
          statusImage = m_updateImage;
          break;
        case UpdateStatusTypes.Not_installed:
          statusImage = m_notInstalledImage;
          break;
        case UpdateStatusTypes.ErrorDownload:
        case UpdateStatusTypes.ErrorInstall:
          statusImage = m_errorImage;
          break;
        case UpdateStatusTypes.FailedInstallation:
          statusImage = m_warningImage;
          break;
        case UpdateStatusTypes.Installed:
          statusImage = m_installedImage;
          break;
        case UpdateStatusTypes.WaitingToProgramRestart:
          statusImage = m_restartImage;
          break;
        case UpdateStatusTypes.WaitingToDownload:
        case UpdateStatusTypes.WaitingToInstall:
        case UpdateStatusTypes.WaitingToDownloadMaps:
          statusImage = m_waitImage;
          break;
        case UpdateStatusTypes.StopDownload:
        case UpdateStatusTypes.StopDownloadingTileMaps:
          statusImage = m_stopImage;
          break;
        case UpdateStatusTypes.Downloading:
          statusImage = null;
          break;
        default:
          statusImage = null;
          break;
      }
      // Invoked on the calling thread's dispatcher, so the property is set synchronously before
      // Refresh continues.
      Dispatcher.CurrentDispatcher.Invoke(() =>
      {
        StatusImage = statusImage;
      });
    }

    private bool m_showStatusStatic;
    public bool ShowStatusStatic
    {
      get
      {
        return m_showStatusStatic;
      }
      set
      {
        SetValue(ref m_showStatusStatic, value, "ShowStatusStatic");
      }
    }

    private string m_linkToNewsInUpdate;
    public string LinkToNewsInUpdate
    {
      get
      {
        return m_linkToNewsInUpdate;
      }
      set
      {
        SetValue(ref m_linkToNewsInUpdate, value, "LinkToNewsInUpdate");
      }
    }

    private bool m_showLinkToNewsInUpdate;
    public bool ShowLinkToNewsInUpdate
    {
      get
      {
        return m_showLinkToNewsInUpdate;
      }
      set
      {
        SetValue(ref m_showLinkToNewsInUpdate, value, "ShowLinkToNewsInUpdate");
      }
    }

    private bool m_showAdminRoleWarning;
    /// <summary>
    /// Warning show when the item will be a description for a download process that can be stopped by other user
    /// </summary>
    public bool ShowAdminRoleWarning
    {
      get
      {
        return m_showAdminRoleWarning;
      }
      set
      {
        SetValue(ref m_showAdminRoleWarning, value, "ShowAdminRoleWarning");
      }
    }

    private bool m_showStatusImage;
    public bool ShowStatusImage
    {
      get
      {
        return m_showStatusImage;
      }
      set
      {
        SetValue(ref m_showStatusImage, value, "ShowStatusImage");
      }
    }

    /// <summary>
    /// Waiting states always show their image. Stop and error states show it only while the item is
    /// not selected. Every other status hides it. This value is computed only when Refresh or
    /// SetStoppedAction runs, not when IsSelectedItem changes on its own.
    /// </summary>
    private bool CanShowStatusImage()
    {
      switch (StatusType)
      {
        case UpdateStatusTypes.WaitingToDownload:
        case UpdateStatusTypes.WaitingToInstall:
        case UpdateStatusTypes.WaitingToDownloadMaps:
          return true;
        case UpdateStatusTypes.StopDownload:
        case UpdateStatusTypes.ErrorDownload:
        case UpdateStatusTypes.ErrorInstall:
        case UpdateStatusTypes.StopDownloadingTileMaps:
          return !IsSelectedItem;
      }
      return false;
    }
    public void SetShowAdminRoleWarning(bool show)
    {
      // Assigns the shared 16 px warning image back through its own property on the calling
      // thread's dispatcher, then sets the flag.
      Dispatcher.CurrentDispatcher.Invoke(() =>
      {
        WarningImage_16 = m_warningImage_16;
      });
      ShowAdminRoleWarning = show;
    }

    private bool m_showActionButton;
    public bool ShowActionButton
    {
      get
      {
        return m_showActionButton;
      }
      set
      {
        SetValue(ref m_showActionButton, value, "ShowActionButton");
      }
    }
    /// <summary>
    /// A plain auto-property: setting it changes nothing until UpdateVisibuilityActionButtom runs
    /// again, through MouseOver or Refresh.
    /// </summary>
    public bool HideButton { get; set; }

    private string m_actionButtonName;
    public string ActionButtonName
    {
      get
      {
        return m_actionButtonName;
      }
      set
      {
        SetValue(ref m_actionButtonName, value, "ActionButtonName");
      }
    }

    private bool m_isApplicationUpdate;
    public bool IsApplicationUpdate
    {
      get
      {
        return m_isApplicationUpdate;
      }
      set
      {
        SetValue(ref m_isApplicationUpdate, value, "IsApplicationUpdate");
      }
    }

    private string m_sharedElmentIDs;
    public string SharedElmentIDs
    {
      get
      {
        return m_sharedElmentIDs;
      }
      set
      {
        SetValue(ref m_sharedElmentIDs, value, "SharedElmentIDs");
      }
    }
    #endregion

    private bool m_isMuseOver;
    /// <summary>
    /// Stores the hover state and recomputes button visibility at once, so the button follows the
    /// pointer.
    /// </summary>
    public void MouseOver(bool isMouseOver)
    {
      m_isMuseOver = isMouseOver;
      UpdateVisibuilityActionButtom();
    }
    public void UpdateVisibuilityActionButtom()
    {
      // Rules apply in order of increasing precedence: hover, forced on for Type equal to the
      // APPLICATION string, then forced off by busy statuses or HideButton. An application item
      // that is Downloading is hidden even while hovered.
      bool showButton = m_isMuseOver;
      if (Type == FrameworkStrings.APPLICATION)
      {
        showButton = true;
      }

      if (HideActionButton())
      {
        showButton = false;
      }

      if (HideButton)
        showButton = false;

      this.ShowActionButton = showButton;
    }
    private bool HideActionButton()
    {
      // The button is hidden while a download, install, tile map download or queued wait is in
      // progress. Every other status leaves the decision to the hover and Type rules.
      switch (StatusType)
      {
        case UpdateStatusTypes.Downloading:
        case UpdateStatusTypes.WaitingToDownload:
        case UpdateStatusTypes.Installing:
        case UpdateStatusTypes.WaitingToInstall:
        case UpdateStatusTypes.DownloadingTileMaps:
          return true;
      }
      return false;
    }
  }
}
