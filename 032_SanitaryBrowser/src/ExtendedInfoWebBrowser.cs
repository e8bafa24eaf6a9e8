/*
 * Hosts a CefSharp Chromium browser in a WinForms user control, with a toolbar that shows a
 * selected sanitary object in one of three modes: an HTML info page built from catalogue data, the
 * manufacturer's page reached through a configured deep link, or a Google image search. The
 * browser is created only when CEF is initialized. Until that browser reports it is ready, the
 * latest requested URL is held and then loaded from its initialization event. URL requests go
 * through ShowUrl, which first loads a placeholder page and then navigates. The current object and
 * the current database are shared state, and the deep link and search paths overwrite the database
 * from the object's series.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Dynamic;
using System.Windows.Forms;
using System.Drawing;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Util.FileUtils;
using Priteza.Framework.UI;
using static Priteza.Framework.Get;
using Priteza.Framework.Coding;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Skin;
using Priteza.MiroTo.OnlineServices;
using CefSharp;
using CefSharp.SchemeHandler;
using CefSharp.WinForms;
using CefSharp.WinForms.Host;
using CefSharp.WinForms.Internals;

namespace SanitaryBrowser
{
  public partial class ExtendedInfoWebBrowser : UserControl
  {
    /// <summary>
    /// Placeholders substituted into a deep link; they are matched case-insensitively because the
    /// whole link is lowercased before replacement.
    /// </summary>
    public const string OrderNumberToken = "[OrderNumber]";
    public const string OrderNumberDrametroToken = "[OrderNumberDrametro]";
    public const string SeriesToken = "[Series]";
    public const string LoginToken = "[Login]";
    public const string PasswordToken = "[Password]";

    /// <summary>
    /// Stays null when CEF is not initialized; the navigation and page helpers check for that and
    /// do nothing.
    /// </summary>
    private ChromiumWebBrowser m_chromiumWebBrowser;
    private const string FileUriPrefix = "file:///";
    /// <summary>
    /// Root below which the Back button may not go; Back is refused while it is empty.
    /// </summary>
    private string m_rootPath;

    private List<HtmlElement> m_htmlElements = new List<HtmlElement>();

    /// <summary>
    /// Holds only the most recent URL requested before the browser finished initializing, so
    /// earlier requests are overwritten; it is cleared once loaded.
    /// </summary>
    private string m_pendingUrl = string.Empty;

    private System.ComponentModel.IContainer components;
    private AdvancedPanel m_panelTopToolbar;
    private AdvancedProgressBar m_progressBar;
    private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonRefresh;
    private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonForward;
    private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonBack;
    private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonHome;
    private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonDeepLink;
    private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonExtendedInfo;
    private System.Windows.Forms.Panel m_panelDeepLinkIsNotExist;
    private System.Windows.Forms.Label m_labelDeepLinkIsNotExist;
    private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonDeepLinkSettings;
    private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonWebSearch;
    private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonClose;

    public ExtendedInfoWebBrowser()
    {
      InitializeComponent();
      InitializeControl();
    }

    /// <summary>
    /// Object the Info, Deep Link and Web Search buttons act on; each of those paths returns
    /// without loading anything when it is null.
    /// </summary>
    private ISanitary SanitaryObject { get; set; }

    /// <summary>
    /// Compared in ShowDatabaseHomePage to skip reloading the same home page, used for the brand in
    /// web search, and handed to the deep link settings dialog.
    /// </summary>
    private ISanitaryDatabase SanitaryDatabase { get; set; }

    /// <summary>
    /// Raised by the toolbar close button, with that button passed as sender.
    /// </summary>
    public event CloseInfoHandler ButtonCloseInfoClick;
    public event EventHandler ObjectVariationChanged;

    public delegate void CloseInfoHandler(object sender);

    #region инициализация контрола
    /// <summary>
    /// The skin is applied before the browser is created, and the theme subscription re-applies it
    /// on every theme change.
    /// </summary>
    private void InitializeControl()
    {
      ApplySkin();
      Get.SkinManager.SkinThemeChanged += new EventHandler(OnSkinThemeChanged);
      if (m_chromiumWebBrowser == null)
      {
        InitializeWebBrowser();
      }
    }

    /// <summary>
    /// CEF settings are initialized first; if CEF still reports not initialized, the method returns
    /// and m_chromiumWebBrowser stays null.
    /// </summary>
    private void InitializeWebBrowser()
    {
      Priteza.MiroTo.OnlineServices.Priteza360BrowserHelper.InitializeCefSettings();

      // Проверка на инициализированность Cef
      if (!CefSharp.Cef.IsInitialized.HasValue || !CefSharp.Cef.IsInitialized.Value)
        return;

      try
      {
        m_chromiumWebBrowser = new CefSharp.WinForms.ChromiumWebBrowser("http://", null);

        m_chromiumWebBrowser.Dock = DockStyle.Fill;
        m_chromiumWebBrowser.Location = new Point(0, 28);
        m_chromiumWebBrowser.MinimumSize = new Size(20, 20);
        m_chromiumWebBrowser.Name = "m_chromiumWebBrowser";
        m_chromiumWebBrowser.Size = new Size(980, 592);
        m_chromiumWebBrowser.TabIndex = 1;

        // Добавление WebBrowser на контрол
        this.Controls.Add(m_chromiumWebBrowser);
        // Moving the browser to the top of the z-order makes it docked last, so its Fill takes the
        // space left under the top toolbar.
        m_chromiumWebBrowser.BringToFront();

        m_chromiumWebBrowser.IsBrowserInitializedChanged += OnBrowserInitializedChanged;
      }
      catch (Exception ex)
      {
        // Creation failures are reported rather than thrown, leaving the control usable without a
        // browser.
        ErrorManager.Report("ExtendedInfoWebBrowser::InitializeWebBrowser()", ex);
      }
    }


    /// <summary>
    /// Fires when initialization state flips; a URL queued by NavigateTo is loaded only once the
    /// browser is actually initialized.
    /// </summary>
    private void OnBrowserInitializedChanged(object sender, EventArgs e)
    {
      if (m_chromiumWebBrowser.IsBrowserInitialized)
      {
        if (!string.IsNullOrEmpty(m_pendingUrl))
        {
          m_chromiumWebBrowser.Load(m_pendingUrl);
          m_pendingUrl = string.Empty;
        }
      }
    }

    /// <summary>
    /// When the browser exists but is not ready, the URL is queued instead of loaded; when no
    /// browser exists, the call has no effect.
    /// </summary>
    internal void NavigateTo(string url)
    {
      if (m_chromiumWebBrowser != null && !m_chromiumWebBrowser.IsBrowserInitialized)
      {
        m_pendingUrl = url;
        return;
      }

      if (m_chromiumWebBrowser != null)
      {
        m_chromiumWebBrowser.Load(url);
      }
    }
    #endregion


    private void OnSkinThemeChanged(object sender, EventArgs e)
    {
      ApplySkin();
    }

    /// <summary>
    /// Also hides the missing-deep-link panel, so a theme change dismisses that hint.
    /// </summary>
    private void ApplySkin()
    {
      m_panelDeepLinkIsNotExist.Visible = false;
      m_buttonBack.Icon = Get.SkinManager.GetIconById("\\Menu\\b_back.ico", 16);
      m_buttonForward.Icon = Get.SkinManager.GetIconById("\\Menu\\b_forward.ico", 16);
      m_buttonHome.Icon = Get.SkinManager.GetIconById("\\Menu\\b_home.ico", 16);
      m_buttonRefresh.Icon = Get.SkinManager.GetIconById("\\Menu\\b_refresh.ico", 16);

      m_buttonDeepLinkSettings.Icon = Get.SkinManager.GetIconById("Main\\www.ico", 16);
      m_buttonClose.Icon = Get.SkinManager.GetIconById("Menu\\delete_small.ico", 16);
      m_progressBar.ProgressBarColor = ColorSchema.ActiveControlColor;
    }

    #region публичные функции

    /// <summary>
    /// The loading placeholder is shown first so the old page is replaced at once; errors are
    /// reported, not thrown.
    /// </summary>
    public void ShowUrl(string url)
    {
      try
      {
        ShowLoadingPage();
        NavigateTo(url);
      }
      catch (Exception ex)
      {
        ErrorManager.Report("ExtendedInfoWebBrowser::ShowUrl()", ex);
      }
    }

    public void ShowDatabaseHomePage(ISanitaryDatabase database)
    {
      m_panelDeepLinkIsNotExist.Visible = false;

      if (database == null || String.IsNullOrEmpty(database.HomePage))
      {
        SanitaryDatabase = database;
        ShowEmptyPage();
        return;
      }

      if (SanitaryDatabase == database)
        return;

      SanitaryDatabase = database;
      ShowLoadingPage();
      try
      {
        NavigateTo("http://" + database.HomePage);
      }
      catch (Exception ex)
      {
        ErrorManager.Report("ExtendedInfoWebBrowser::ShowDatabaseHomePage()", ex);
      }
    }

    private void ShowLoadingPage()
    {
      if (m_chromiumWebBrowser == null)
        return;
      string html = "<html> " + "<body> " + "<h3>" + FrameworkStrings.LOADING_STRING + "</h3> " + "<body> " + "</html>";
      m_chromiumWebBrowser.LoadHtml(html);
    }

    private void ShowEmptyPage()
    {
      if (m_chromiumWebBrowser == null)
        return;
      string html = "<html> " + "<body> " + "<body> " + "</html>";
      m_chromiumWebBrowser.LoadHtml(html);
    }

    public void ShowDeepLinkMissingPanel()
    {
      m_panelDeepLinkIsNotExist.Visible = true;
    }
    #endregion


    /// <summary>
    /// Вывод страницы выделенного объекта по глубокой ссылке
    /// </summary>
    /// <param name="properties">Свойства объекта</param>
    /// <param name="obj">Объект</param>
    private void ShowDeepLink(SanitaryDatabaseExtendedInfo properties, ISanitary obj)
    {
      // Common databases identify objects by ObjectID; all other types use OrderNumber.
      string objectID = obj.OrderNumber;
      if (obj.DatabaseType == SanitaryDatabaseTypes.Common)
      {
        objectID = obj.ObjectID;
      }

      // Remembers the object's database so that a later ShowDatabaseHomePage with the same
      // database is treated as already shown.
      if (obj.Series != null)
      {
        SanitaryDatabase = obj.Series.Database;
      }

      // Lowercasing makes token matching case-insensitive, but it also lowercases the rest of the
      // link; the substituted values keep their own case.
      string deepLink = properties.DeepLink.ToLowerInvariant();
      if (deepLink.Contains(OrderNumberToken.ToLowerInvariant()) ||
          deepLink.Contains(LoginToken.ToLowerInvariant()) ||
          deepLink.Contains(PasswordToken.ToLowerInvariant()) ||
          deepLink.Contains(OrderNumberDrametroToken.ToLowerInvariant()))
      {
        // [OrderNumber] takes the per-database identifier chosen above, while [OrderNumberDrametro]
        // always takes OrderNumber.
        deepLink = deepLink.Replace(OrderNumberToken.ToLowerInvariant(), objectID);
        // The series token is substituted only when at least one of the other four tokens is
        // present.
        deepLink = deepLink.Replace(SeriesToken.ToLowerInvariant(), obj.SeriesName);
        deepLink = deepLink.Replace(LoginToken.ToLowerInvariant(), properties.DeepLinkLogin);
        deepLink = deepLink.Replace(OrderNumberDrametroToken.ToLowerInvariant(), obj.OrderNumber);

        try
        {
          // If decryption throws, the empty catch leaves the password token in the link as text.
          deepLink = deepLink.Replace(PasswordToken.ToLowerInvariant(), StringCoderHelper.DecryptString(properties.DeepLinkPassword));
        }
        catch (Exception)
        {
        }
      }
      else
      {
        // Links without tokens get the identifier appended to the unmodified link, e.g. a link
        // ending "id=" with identifier "A1" gives "id=A1".
        deepLink = properties.DeepLink + objectID;
      }

      ShowUrl(deepLink);
    }

    private void ShowWebSearch(ISanitary obj)
    {
      if (obj == null)
        return;

      string objectID = obj.OrderNumber;
      if (obj.DatabaseType == SanitaryDatabaseTypes.Common)
      {
        objectID = obj.ObjectID;
      }

      // Underscores become spaces for the query, e.g. "AB_12" becomes "AB 12".
      objectID = objectID.Replace("_", " ");

      if (obj.Series != null)
      {
        SanitaryDatabase = obj.Series.Database;
      }

      // "&" would end the q parameter early, so it is replaced. If Series is null,
      // SanitaryDatabase comes from an earlier call, and with none the brand is left empty.
      var brand = SanitaryDatabase != null ? SanitaryDatabase.BrandName.Replace("&", " ") : string.Empty;
      // A brand containing "priteza" is lowercased and has that word removed, e.g. "Priteza Demo"
      // becomes " demo".
      if (brand.ToLower().Contains("priteza"))
      {
        brand = brand.ToLower().Replace("priteza", "");
      }
      string deepLink = "https://www.google.com/search?q=" + brand + "+" + objectID + "&tbm=isch";

      ShowUrl(deepLink);
    }


    #region обработка работы панели просмотра


    /// <summary>
    /// A progress of -1 resets and hides the bar; a value above the maximum shows 0, e.g. 150
    /// against a maximum of 100; reaching the maximum hides the bar.
    /// </summary>
    private void OnProgressChanged(object sender, WebBrowserProgressChangedEventArgs e)
    {
      m_progressBar.Visible = true;
      m_progressBar.Maximum = (int)e.MaximumProgress;

      // при получении значения -1 скрываем прогресс
      if (e.CurrentProgress == -1)
      {
        m_progressBar.Value = 0;
        m_progressBar.Visible = false;
        return;
      }

      // Значение не может быть больше максимального
      if (m_progressBar.Maximum >= e.CurrentProgress)
      {
        m_progressBar.Value = (int)e.CurrentProgress;
      }
      else
      {
        m_progressBar.Value = 0;
      }

      if (m_progressBar.Value == m_progressBar.Maximum)
      {
        m_progressBar.Visible = false;
      }
    }

    /// <summary>
    /// The file URI prefix is stripped and slashes normalized so the address can be compared with
    /// m_rootPath before stepping back.
    /// </summary>
    private void OnBackClick(object sender, EventArgs e)
    {
      if (m_chromiumWebBrowser.CanGoBack)
      {
        string address = m_chromiumWebBrowser.Address;
        if (address.StartsWith(FileUriPrefix))
        {
          address = address.Remove(0, FileUriPrefix.Length);
        }

        address = IOUtils.FixPathSlashes(address);
        // Проверка пути, если мы пытаемся уйти дальше, то запрещаем
        if (string.IsNullOrEmpty(address) || string.IsNullOrEmpty(m_rootPath) || address == m_rootPath)
        {
          return;
        }

        m_chromiumWebBrowser.Back();
      }
    }

    private void OnForwardClick(object sender, EventArgs e)
    {
      if (m_chromiumWebBrowser.CanGoForward)
      {
        m_chromiumWebBrowser.Forward();
      }
    }

    /// <summary>
    /// Reload(true) reloads while ignoring the cache.
    /// </summary>
    private void OnRefreshClick(object sender, EventArgs e)
    {
      m_chromiumWebBrowser.Reload(true);
    }

    private void OnDocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
    {
    }
    #endregion


    #region обработка кнопок
    /// <summary>
    /// AutoCheck is off on the mode buttons, so each click handler sets all three Checked states
    /// itself to keep exactly one selected.
    /// </summary>
    private void OnExtendedInfoClick(object sender, EventArgs e)
    {
      m_buttonExtendedInfo.Checked = true;
      m_buttonDeepLink.Checked = false;
      m_buttonWebSearch.Checked = false;
      ShowExtendedInfo(SanitaryObject);
    }

    /// <summary>
    /// Shows the object's information page, built from the catalogue data.
    /// </summary>
    private void ShowExtendedInfo(ISanitary obj)
    {
      if (obj == null)
        return;
      m_panelDeepLinkIsNotExist.Visible = false;
      // The page is generated HTML loaded directly, not a URL, so it does not pass through
      // NavigateTo's pending queue.
      m_chromiumWebBrowser.LoadHtml(SanitaryInfoHtmlBuilder.Instance.BuildHtml(obj));
    }

    /// <summary>
    /// Opens the manufacturer's page of the object through the brand's deep link; without one the
    /// settings hint is shown.
    /// </summary>
    private void OnDeepLinkClick(object sender, EventArgs e)
    {
      // The button is checked before the null check, so it shows as selected even when there is no
      // object.
      m_buttonDeepLink.Checked = true;
      m_buttonExtendedInfo.Checked = false;
      m_buttonWebSearch.Checked = false;
      if (SanitaryObject == null)
        return;
      SanitaryDatabaseExtendedInfo properties;
      // A null BrandID is looked up as an empty key; a brand without an entry or with an empty
      // DeepLink shows the settings hint instead.
      if (SanitaryInfoHtmlBuilder.Instance.ExtendedInfos.TryGetValue(SanitaryObject.BrandID ?? "", out properties) && !String.IsNullOrEmpty(properties.DeepLink))
        ShowDeepLink(properties, SanitaryObject);
      else
        ShowDeepLinkMissingPanel();
    }

    /// <summary>
    /// Opens the deep link settings of the object's database.
    /// </summary>
    private void OnDeepLinkSettingsClick(object sender, EventArgs e)
    {
      // The dialog instance comes from ServiceHub and is reused; Database may be null if no
      // database has been recorded yet.
      DeepLinkSettingsDialog dialog = ServiceHub.Instance.DeepLinkSettingsDialog;
      dialog.Database = SanitaryDatabase;
      dialog.ShowDialog(this);
    }

    /// <summary>
    /// Same mutual checking as the other mode buttons, then a Google image search for the current
    /// object.
    /// </summary>
    private void OnWebSearchClick(object sender, EventArgs e)
    { 
      m_buttonWebSearch.Checked = true;
      m_buttonDeepLink.Checked = false;
      m_buttonExtendedInfo.Checked = false;
      ShowWebSearch(SanitaryObject);
    }

    /// <summary>
    /// Only raises the event; closing or hiding the control is left to subscribers.
    /// </summary>
    private void OnCloseClick(object sender, EventArgs e)
    {
      if (ButtonCloseInfoClick != null)
      {
        ButtonCloseInfoClick(sender);
      }
    }


    #endregion


    #region дизайн InfoBrowser
    /// <summary>
    /// Disposes the designer container when disposing is true, then the base control.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the toolbar of left-docked buttons plus a right-anchored progress bar, and the
    /// full-size missing-deep-link panel with its label and settings button. It wires each button's
    /// Click except Home, and adds the panel before the toolbar.
    /// </summary>
    private void InitializeComponent()
    {
      m_panelTopToolbar = new AdvancedPanel();
      m_buttonDeepLink = new Priteza.Framework.Skin.Controls.AdvancedButton();
      m_buttonExtendedInfo = new Priteza.Framework.Skin.Controls.AdvancedButton();
      m_progressBar = new AdvancedProgressBar();
      m_buttonRefresh = new Priteza.Framework.Skin.Controls.AdvancedButton();
      m_buttonForward = new Priteza.Framework.Skin.Controls.AdvancedButton();
      m_buttonBack = new Priteza.Framework.Skin.Controls.AdvancedButton();
      m_buttonHome = new Priteza.Framework.Skin.Controls.AdvancedButton();
      m_buttonClose = new Priteza.Framework.Skin.Controls.AdvancedButton();
      m_panelDeepLinkIsNotExist = new System.Windows.Forms.Panel();
      m_buttonDeepLinkSettings = new Priteza.Framework.Skin.Controls.AdvancedButton();
      m_labelDeepLinkIsNotExist = new System.Windows.Forms.Label();
      m_buttonWebSearch = new Priteza.Framework.Skin.Controls.AdvancedButton();
      m_panelTopToolbar.SuspendLayout();
      m_panelDeepLinkIsNotExist.SuspendLayout();
      SuspendLayout();
      //
      // m_panelTopToolbar
      //
      m_panelTopToolbar.Advanced3DBorder = false;
      m_panelTopToolbar.BackColorGradient = System.Drawing.Color.White;
      m_panelTopToolbar.BottomBorder = false;
      m_panelTopToolbar.Controls.Add(m_buttonRefresh);
      m_panelTopToolbar.Controls.Add(m_buttonForward);
      m_panelTopToolbar.Controls.Add(m_buttonBack);
      m_panelTopToolbar.Controls.Add(m_buttonHome);
      m_panelTopToolbar.Controls.Add(m_buttonWebSearch);
      m_panelTopToolbar.Controls.Add(m_buttonDeepLink);
      m_panelTopToolbar.Controls.Add(m_buttonExtendedInfo);
      m_panelTopToolbar.Controls.Add(m_progressBar);
      m_panelTopToolbar.Controls.Add(m_buttonClose);
      m_panelTopToolbar.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
      m_panelTopToolbar.Dock = System.Windows.Forms.DockStyle.Top;
      m_panelTopToolbar.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
      m_panelTopToolbar.IsCurrent = false;
      m_panelTopToolbar.Location = new System.Drawing.Point(0, 0);
      m_panelTopToolbar.Name = "m_panelTopToolbar";
      m_panelTopToolbar.NeedPaintDeepness = false;
      m_panelTopToolbar.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);
      m_panelTopToolbar.Size = new System.Drawing.Size(1084, 28);
      m_panelTopToolbar.TabIndex = 4;
      m_panelTopToolbar.TopBorder = false;
      m_panelTopToolbar.UseGradient = false;

      //
      // m_buttonDeepLink
      //
      m_buttonDeepLink.AdvancedMode = false;
      m_buttonDeepLink.AutoCheck = false;
      m_buttonDeepLink.BackColor = System.Drawing.Color.Transparent;
      m_buttonDeepLink.BackColorGradient = System.Drawing.Color.White;
      m_buttonDeepLink.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
      m_buttonDeepLink.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
      m_buttonDeepLink.BottomColorGradient = System.Drawing.Color.Empty;
      m_buttonDeepLink.Checked = false;
      m_buttonDeepLink.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
      m_buttonDeepLink.Description = "Hyperlink to search manufacturer's web page";
      m_buttonDeepLink.DisabledIcon = null;
      m_buttonDeepLink.Dock = System.Windows.Forms.DockStyle.Left;
      m_buttonDeepLink.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
      m_buttonDeepLink.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
      m_buttonDeepLink.Icon = null;
      m_buttonDeepLink.IconMouseDown = null;
      m_buttonDeepLink.IconMouseOver = null;
      m_buttonDeepLink.Location = new System.Drawing.Point(114, 0);
      m_buttonDeepLink.Name = "m_buttonDeepLink";
      m_buttonDeepLink.Orientation = System.Windows.Forms.Orientation.Horizontal;
      m_buttonDeepLink.ShowDialogIndicator = false;
      m_buttonDeepLink.ShowSettingsIndicator = false;
      m_buttonDeepLink.Size = new System.Drawing.Size(78, 28);
      m_buttonDeepLink.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
      m_buttonDeepLink.TabIndex = 13;
      m_buttonDeepLink.Text = "Deep Link";
      m_buttonDeepLink.TextOffset = 0;
      m_buttonDeepLink.UseVisualStyleBackColor = false;
      m_buttonDeepLink.Click += new System.EventHandler(OnDeepLinkClick);

      //
      // m_buttonExtendedInfo
      //
      m_buttonExtendedInfo.AdvancedMode = false;
      m_buttonExtendedInfo.AutoCheck = false;
      m_buttonExtendedInfo.BackColor = System.Drawing.Color.Transparent;
      m_buttonExtendedInfo.BackColorGradient = System.Drawing.Color.White;
      m_buttonExtendedInfo.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
      m_buttonExtendedInfo.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
      m_buttonExtendedInfo.BottomColorGradient = System.Drawing.Color.Empty;
      m_buttonExtendedInfo.Checked = false;
      m_buttonExtendedInfo.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
      m_buttonExtendedInfo.Description = "Extended info";
      m_buttonExtendedInfo.DisabledIcon = null;
      m_buttonExtendedInfo.Dock = System.Windows.Forms.DockStyle.Left;
      m_buttonExtendedInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
      m_buttonExtendedInfo.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
      m_buttonExtendedInfo.Icon = null;
      m_buttonExtendedInfo.IconMouseDown = null;
      m_buttonExtendedInfo.IconMouseOver = null;
      m_buttonExtendedInfo.Location = new System.Drawing.Point(36, 0);
      m_buttonExtendedInfo.Name = "m_buttonExtendedInfo";
      m_buttonExtendedInfo.Orientation = System.Windows.Forms.Orientation.Horizontal;
      m_buttonExtendedInfo.ShowDialogIndicator = false;
      m_buttonExtendedInfo.ShowSettingsIndicator = false;
      m_buttonExtendedInfo.Size = new System.Drawing.Size(78, 28);
      m_buttonExtendedInfo.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
      m_buttonExtendedInfo.TabIndex = 12;
      m_buttonExtendedInfo.Text = "Info";
      m_buttonExtendedInfo.TextOffset = 0;
      m_buttonExtendedInfo.UseVisualStyleBackColor = false;
      m_buttonExtendedInfo.Click += new System.EventHandler(OnExtendedInfoClick);

      //
      // m_progressBar
      //
      m_progressBar.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
      m_progressBar.Location = new System.Drawing.Point(895, 3);
      m_progressBar.Name = "m_progressBar";
      m_progressBar.Size = new System.Drawing.Size(186, 21);
      m_progressBar.TabIndex = 3;
      m_progressBar.Visible = false;

      //
      // m_buttonRefresh
      //
      m_buttonRefresh.AdvancedMode = false;
      m_buttonRefresh.AutoCheck = false;
      m_buttonRefresh.BackColor = System.Drawing.Color.Transparent;
      m_buttonRefresh.BackColorGradient = System.Drawing.Color.White;
      m_buttonRefresh.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
      m_buttonRefresh.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
      m_buttonRefresh.BottomColorGradient = System.Drawing.Color.Empty;
      m_buttonRefresh.Checked = false;
      m_buttonRefresh.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
      m_buttonRefresh.Description = "Refresh";
      m_buttonRefresh.DisabledIcon = null;
      m_buttonRefresh.Dock = System.Windows.Forms.DockStyle.Left;
      m_buttonRefresh.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
      m_buttonRefresh.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
      m_buttonRefresh.Icon = null;
      m_buttonRefresh.IconMouseDown = null;
      m_buttonRefresh.IconMouseOver = null;
      m_buttonRefresh.Location = new System.Drawing.Point(366, 0);
      m_buttonRefresh.Name = "m_buttonRefresh";
      m_buttonRefresh.Orientation = System.Windows.Forms.Orientation.Horizontal;
      m_buttonRefresh.ShowDialogIndicator = false;
      m_buttonRefresh.ShowSettingsIndicator = false;
      m_buttonRefresh.Size = new System.Drawing.Size(32, 28);
      m_buttonRefresh.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
      m_buttonRefresh.TabIndex = 11;
      m_buttonRefresh.TextOffset = 0;
      m_buttonRefresh.UseVisualStyleBackColor = false;
      m_buttonRefresh.Click += new System.EventHandler(OnRefreshClick);

      //
      // m_buttonForward
      //
      m_buttonForward.AdvancedMode = false;
      m_buttonForward.AutoCheck = false;
      m_buttonForward.BackColor = System.Drawing.Color.Transparent;
      m_buttonForward.BackColorGradient = System.Drawing.Color.White;
      m_buttonForward.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
      m_buttonForward.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
      m_buttonForward.BottomColorGradient = System.Drawing.Color.Empty;
      m_buttonForward.Checked = false;
      m_buttonForward.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
      m_buttonForward.Description = "Forward";
      m_buttonForward.DisabledIcon = null;
      m_buttonForward.Dock = System.Windows.Forms.DockStyle.Left;
      m_buttonForward.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
      m_buttonForward.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
      m_buttonForward.Icon = null;
      m_buttonForward.IconMouseDown = null;
      m_buttonForward.IconMouseOver = null;
      m_buttonForward.Location = new System.Drawing.Point(334, 0);
      m_buttonForward.Name = "m_buttonForward";
      m_buttonForward.Orientation = System.Windows.Forms.Orientation.Horizontal;
      m_buttonForward.ShowDialogIndicator = false;
      m_buttonForward.ShowSettingsIndicator = false;
      m_buttonForward.Size = new System.Drawing.Size(32, 28);
      m_buttonForward.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
      m_buttonForward.TabIndex = 11;
      m_buttonForward.TextOffset = 0;
      m_buttonForward.UseVisualStyleBackColor = false;
      m_buttonForward.Click += new System.EventHandler(OnForwardClick);

      //
      // m_buttonBack
      //
      m_buttonBack.AdvancedMode = false;
      m_buttonBack.AutoCheck = false;
      m_buttonBack.BackColor = System.Drawing.Color.Transparent;
      m_buttonBack.BackColorGradient = System.Drawing.Color.White;
      m_buttonBack.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
      m_buttonBack.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
      m_buttonBack.BottomColorGradient = System.Drawing.Color.Empty;
      m_buttonBack.Checked = false;
      m_buttonBack.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
      m_buttonBack.Description = "Back";
      m_buttonBack.DisabledIcon = null;
      m_buttonBack.Dock = System.Windows.Forms.DockStyle.Left;
      m_buttonBack.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
      m_buttonBack.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
      m_buttonBack.Icon = null;
      m_buttonBack.IconMouseDown = null;
      m_buttonBack.IconMouseOver = null;
      m_buttonBack.Location = new System.Drawing.Point(302, 0);
      m_buttonBack.Name = "m_buttonBack";
      m_buttonBack.Orientation = System.Windows.Forms.Orientation.Horizontal;
      m_buttonBack.ShowDialogIndicator = false;
      m_buttonBack.ShowSettingsIndicator = false;
      m_buttonBack.Size = new System.Drawing.Size(32, 28);
      m_buttonBack.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
      m_buttonBack.TabIndex = 11;
      m_buttonBack.TextOffset = 0;
      m_buttonBack.UseVisualStyleBackColor = false;
      m_buttonBack.Click += new System.EventHandler(OnBackClick);

      //
      // m_buttonHome
      //
      m_buttonHome.AdvancedMode = false;
      m_buttonHome.AutoCheck = false;
      m_buttonHome.BackColor = System.Drawing.Color.Transparent;
      m_buttonHome.BackColorGradient = System.Drawing.Color.White;
      m_buttonHome.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
      m_buttonHome.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
      m_buttonHome.BottomColorGradient = System.Drawing.Color.Empty;
      m_buttonHome.Checked = false;
      m_buttonHome.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
      m_buttonHome.Description = "Home";
      m_buttonHome.DisabledIcon = null;
      m_buttonHome.Dock = System.Windows.Forms.DockStyle.Left;
      m_buttonHome.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
      m_buttonHome.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
      m_buttonHome.Icon = null;
      m_buttonHome.IconMouseDown = null;
      m_buttonHome.IconMouseOver = null;
      m_buttonHome.Location = new System.Drawing.Point(270, 0);
      m_buttonHome.Name = "m_buttonHome";
      m_buttonHome.Orientation = System.Windows.Forms.Orientation.Horizontal;
      m_buttonHome.ShowDialogIndicator = false;
      m_buttonHome.ShowSettingsIndicator = false;
      m_buttonHome.Size = new System.Drawing.Size(32, 28);
      m_buttonHome.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
      m_buttonHome.TabIndex = 11;
      m_buttonHome.TextOffset = 0;
      m_buttonHome.UseVisualStyleBackColor = false;

      // 
      // m_panelDeepLinkIsNotExist
      // 
      this.m_panelDeepLinkIsNotExist.BackColor = System.Drawing.Color.White;
      this.m_panelDeepLinkIsNotExist.Controls.Add(this.m_buttonDeepLinkSettings);
      this.m_panelDeepLinkIsNotExist.Controls.Add(this.m_labelDeepLinkIsNotExist);
      this.m_panelDeepLinkIsNotExist.Dock = System.Windows.Forms.DockStyle.Fill;
      this.m_panelDeepLinkIsNotExist.Location = new System.Drawing.Point(0, 28);
      this.m_panelDeepLinkIsNotExist.Name = "m_panelDeepLinkIsNotExist";
      this.m_panelDeepLinkIsNotExist.Size = new System.Drawing.Size(1084, 754);
      this.m_panelDeepLinkIsNotExist.TabIndex = 5;
      this.m_panelDeepLinkIsNotExist.Visible = false;

      // 
      // m_buttonDeepLinkSettings
      // 
      m_buttonDeepLinkSettings.ActiveTextColor = false;
      m_buttonDeepLinkSettings.AdvancedMode = false;
      m_buttonDeepLinkSettings.Anchor = System.Windows.Forms.AnchorStyles.None;
      m_buttonDeepLinkSettings.AutoCheck = false;
      m_buttonDeepLinkSettings.AutoScaleIcon = false;
      m_buttonDeepLinkSettings.BackColor = System.Drawing.Color.Transparent;
      m_buttonDeepLinkSettings.BackColorGradient = System.Drawing.Color.White;
      m_buttonDeepLinkSettings.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      m_buttonDeepLinkSettings.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
      m_buttonDeepLinkSettings.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
      m_buttonDeepLinkSettings.BottomColorGradient = System.Drawing.Color.Empty;
      m_buttonDeepLinkSettings.Checked = false;
      m_buttonDeepLinkSettings.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
      m_buttonDeepLinkSettings.Description = "";
      m_buttonDeepLinkSettings.DialogResult = System.Windows.Forms.DialogResult.OK;
      m_buttonDeepLinkSettings.DisabledIcon = null;
      m_buttonDeepLinkSettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      m_buttonDeepLinkSettings.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
      m_buttonDeepLinkSettings.Icon = null;
      m_buttonDeepLinkSettings.IconMouseDown = null;
      m_buttonDeepLinkSettings.IconMouseOver = null;
      m_buttonDeepLinkSettings.Id = null;
      m_buttonDeepLinkSettings.IgnoreSkin = false;
      m_buttonDeepLinkSettings.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      m_buttonDeepLinkSettings.Location = new System.Drawing.Point(469, 366);
      m_buttonDeepLinkSettings.Name = "m_buttonDeepLinkSettings";
      m_buttonDeepLinkSettings.Orientation = System.Windows.Forms.Orientation.Horizontal;
      m_buttonDeepLinkSettings.ShowDialogIndicator = false;
      m_buttonDeepLinkSettings.ShowSettingsIndicator = false;
      m_buttonDeepLinkSettings.Size = new System.Drawing.Size(147, 80);
      m_buttonDeepLinkSettings.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
      m_buttonDeepLinkSettings.TabIndex = 13;
      m_buttonDeepLinkSettings.Text = "Deep Link Settings";
      m_buttonDeepLinkSettings.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      m_buttonDeepLinkSettings.TextAntiAlias = false;
      m_buttonDeepLinkSettings.TextOffset = 0;
      m_buttonDeepLinkSettings.UseOverline = false;
      m_buttonDeepLinkSettings.UseRightLine = false;
      m_buttonDeepLinkSettings.UseVisualStyleBackColor = false;
      m_buttonDeepLinkSettings.Click += new System.EventHandler(OnDeepLinkSettingsClick);

      // 
      // m_labelDeepLinkIsNotExist
      // 
      this.m_labelDeepLinkIsNotExist.Anchor = System.Windows.Forms.AnchorStyles.None;
      this.m_labelDeepLinkIsNotExist.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.m_labelDeepLinkIsNotExist.Location = new System.Drawing.Point(192, 319);
      this.m_labelDeepLinkIsNotExist.Name = "m_labelDeepLinkIsNotExist";
      this.m_labelDeepLinkIsNotExist.Size = new System.Drawing.Size(701, 26);
      this.m_labelDeepLinkIsNotExist.TabIndex = 0;
      this.m_labelDeepLinkIsNotExist.Text = "Deep link is not set. Please check settings.";
      this.m_labelDeepLinkIsNotExist.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

      //
      // m_buttonWebSearch
      //
      m_buttonWebSearch.AdvancedMode = false;
      m_buttonWebSearch.AutoCheck = false;
      m_buttonWebSearch.BackColor = System.Drawing.Color.Transparent;
      m_buttonWebSearch.BackColorGradient = System.Drawing.Color.White;
      m_buttonWebSearch.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
      m_buttonWebSearch.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
      m_buttonWebSearch.BottomColorGradient = System.Drawing.Color.Empty;
      m_buttonWebSearch.Checked = false;
      m_buttonWebSearch.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
      m_buttonWebSearch.Description = "Search with Google search engine";
      m_buttonWebSearch.DisabledIcon = null;
      m_buttonWebSearch.Dock = System.Windows.Forms.DockStyle.Left;
      m_buttonWebSearch.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
      m_buttonWebSearch.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
      m_buttonWebSearch.Icon = null;
      m_buttonWebSearch.IconMouseDown = null;
      m_buttonWebSearch.IconMouseOver = null;
      m_buttonWebSearch.Location = new System.Drawing.Point(192, 0);
      m_buttonWebSearch.Name = "m_buttonWebSearch";
      m_buttonWebSearch.Orientation = System.Windows.Forms.Orientation.Horizontal;
      m_buttonWebSearch.ShowDialogIndicator = false;
      m_buttonWebSearch.ShowSettingsIndicator = false;
      m_buttonWebSearch.Size = new System.Drawing.Size(78, 28);
      m_buttonWebSearch.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
      m_buttonWebSearch.TabIndex = 14;
      m_buttonWebSearch.Text = "Web Search";
      m_buttonWebSearch.TextOffset = 0;
      m_buttonWebSearch.UseVisualStyleBackColor = false;
      m_buttonWebSearch.Click += new System.EventHandler(OnWebSearchClick);

      //
      // m_buttonClose
      //
      m_buttonClose.ActiveTextColor = false;
      m_buttonClose.AdvancedMode = false;
      m_buttonClose.AutoCheck = false;
      m_buttonClose.AutoScaleIcon = false;
      m_buttonClose.BackColor = System.Drawing.Color.Transparent;
      m_buttonClose.BackColorGradient = System.Drawing.Color.White;
      m_buttonClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      m_buttonClose.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
      m_buttonClose.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
      m_buttonClose.BottomColorGradient = System.Drawing.Color.Empty;
      m_buttonClose.Checked = false;
      m_buttonClose.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
      m_buttonClose.Description = "Close";
      m_buttonClose.DisabledIcon = null;
      m_buttonClose.Dock = System.Windows.Forms.DockStyle.Left;
      m_buttonClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
      m_buttonClose.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
      m_buttonClose.Icon = null;
      m_buttonClose.IconMouseDown = null;
      m_buttonClose.IconMouseOver = null;
      m_buttonClose.Id = null;
      m_buttonClose.IgnoreSkin = false;
      m_buttonClose.Location = new System.Drawing.Point(4, 0);
      m_buttonClose.Name = "m_buttonClose";
      m_buttonClose.Orientation = System.Windows.Forms.Orientation.Horizontal;
      m_buttonClose.ShowDialogIndicator = false;
      m_buttonClose.ShowSettingsIndicator = false;
      m_buttonClose.Size = new System.Drawing.Size(32, 28);
      m_buttonClose.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
      m_buttonClose.TabIndex = 15;
      m_buttonClose.TextAntiAlias = false;
      m_buttonClose.UseOverline = false;
      m_buttonClose.UseRightLine = false;
      m_buttonClose.TextOffset = 0;
      m_buttonClose.UseVisualStyleBackColor = false;
      m_buttonClose.Click += new System.EventHandler(OnCloseClick);

      //
      // ExtendedInfoWebBrowser
      //
      AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      Controls.Add(m_panelDeepLinkIsNotExist);
      Controls.Add(m_panelTopToolbar);

      this.Name = "ExtendedInfoWebBrowser";
      this.Size = new System.Drawing.Size(1084, 782);
      this.m_panelTopToolbar.ResumeLayout(false);
      this.m_panelDeepLinkIsNotExist.ResumeLayout(false);
      this.ResumeLayout(false);
    }
    #endregion
  }
}
