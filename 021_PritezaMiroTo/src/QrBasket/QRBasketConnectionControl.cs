/*
 * Shows a QR code for a session with a remote service, polls that session on a timer and loads the
 * items it delivers into the QR basket. InitSession clears the session state held on
 * ViConnectManager, fetches a short code, generates a session id, shows its QR image and starts a
 * two-second timer. Each tick compares the server's session timestamp with the last one applied.
 * When it is newer, UpdateBasket empties the QR basket and UpdateSession sends tile and sanitary
 * items either into the basket or into download lists. The layout code keeps the QR image square
 * and centred while the control's width is clamped between a minimum and a maximum.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using AS.Datamodel.Item;
using Priteza.CommonInternet.TransferData;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Document;
using static Priteza.Framework.Get;
using Priteza.Framework.Sanitary;
using Priteza.Framework.Util;
using Priteza.MiroTo.OnlineServices.Updates;
using Priteza.MiroTo.OnlineServices.Updates.TileUpdate;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Document.Basket;
using Priteza.Framework;
using System.Collections.Generic;
using Priteza.Framework.DB.Tile;

namespace Priteza.MiroTo.QrBasket
{
  public class QRBasketConnectionControl : UserControl
  {
    /// <summary>
    /// Created by CreateViconectView and null until then, so every call on it uses the
    /// null-conditional operator.
    /// </summary>
    private ViConnectView viConnectView;
    /// <summary>
    /// Together with isTinyResized, records that the layout is already clamped to the maximum or
    /// minimum width, so further resizes past that bound do not shift the controls again.
    /// </summary>
    private bool isWideResized = false;
    private bool isTinyResized = false;
    /// <summary>
    /// Newest server timestamp already applied to the basket; InitSession resets it to 0, so any
    /// later timestamp triggers the first load.
    /// </summary>
    private long lastTimestamp;
    /// <summary>
    /// Set while a tick is awaiting the server, so the timer firing again during that await does
    /// not start a second, overlapping update.
    /// </summary>
    private bool m_isTickRunning;
    private IContainer components;
    private ElementHost elementHost;
    private LinkLabel linkLabel;
    private PictureBox qrPictureBox;
    private PictureBox androidPictureBox;
    private PictureBox applePictureBox;
    private Priteza.Framework.Skin.Controls.AdvancedLabel m_connectionLabel;
    private Priteza.Framework.Skin.Controls.AdvancedButton m_refreshButton;
    /// <summary>
    /// Margin on each side of the QR image; the designer's width of 238 equals 32 + 174 + 32.
    /// </summary>
    private int m_borderWidth = DpiCompensateHelper.CompensateDpi(32);
    private int m_minWidth = DpiCompensateHelper.CompensateDpi(200);
    private int m_maxwidth = DpiCompensateHelper.CompensateDpi(400);
    /// <summary>
    /// Tile items from presentation activity, kept across session updates without duplicates; only
    /// ResetConnection clears them.
    /// </summary>
    private List<TileItem> m_TileItemsToDownload = new List<TileItem>(); 

    public QRBasketConnectionControl()
    {
      this.InitializeComponent();
    }

    /// <summary>
    /// The view is created and hosted only once; later calls keep the existing view.
    /// </summary>
    public void CreateViconectView()
    {
      if (this.viConnectView == null)
      {
        this.viConnectView = new ViConnectView();
        this.elementHost.Child = (System.Windows.UIElement) this.viConnectView;
      }
    }

    protected override void OnLoad(EventArgs e)
    {
      // The icon sizes are set before layout runs, because ResizeControlsWithBorder centres the
      // icons using their widths.
      this.androidPictureBox.Size = DpiCompensateHelper.CompensateDpi(new System.Drawing.Size(32, 32));
      this.applePictureBox.Size = DpiCompensateHelper.CompensateDpi(new System.Drawing.Size(32, 32));
      base.OnLoad(e);
      this.LocalizeControls();
      this.SetSkinImages();
      this.RepositionControlsIfResized();
      // After a theme change, the icons and the QR image are reloaded.
      Priteza.Framework.Get.SkinManager.SkinThemeChanged += new EventHandler(this.VSkinManager_SkinThemeChanged);
    }

    private void LocalizeControls()
    {
      this.m_connectionLabel.Text = ControlsStrings.PLEASE_CHECK_YOUR_INTERNET_CONNECTION;
      // In the localized text, "[" becomes a line break and "]" is dropped. If there is no second
      // line, or it has three or fewer words, the designer's LinkArea stays in place.
      string str = ControlsStrings.SCAN_THIS_QR_CODE_TO_IMPORT_DATA.Replace("[", "\n");
      string multiLingualString = str.Replace("]", string.Empty);
      this.linkLabel.Text = multiLingualString;
      string[] strArray = multiLingualString.Split('\n');
      if (strArray.Length <= 1)
        return;
      string[] source = strArray[1].Split(' ');
      if (source.Length <= 3)
        return;
      // The link covers the first three words of the text's second line plus the two spaces
      // between them. For a second line "PriteZa Basket App to import data" that is 8 + 6 + 3 + 2
      // = 19 characters, starting just after the newline.
      int length = source[0].Length + source[1].Length + source[2].Length + 2;
      this.linkLabel.LinkArea = new LinkArea(multiLingualString.IndexOf('\n') + 1, length);
    }

    /// <summary>
    /// The change in the QR side is the target width minus the current QR width minus both margins.
    /// With unscaled values, a width of 238 gives 238 - 174 - 64 = 0, so nothing moves. A width of
    /// 300 gives 62, so the QR image grows to 236. Above the maximum or below the minimum, the
    /// bound itself is the target, applied once.
    /// </summary>
    private void RepositionControlsIfResized()
    {
      int borderWidth;
      if (this.Width > this.m_maxwidth)
      {
        if (this.isWideResized)
          return;
        borderWidth = this.m_maxwidth - this.qrPictureBox.Width - this.m_borderWidth * 2;
        this.ResizeControlsWithBorder(borderWidth);
        this.isWideResized = true;
        this.isTinyResized = false;
      }
      else if (this.Width < this.m_minWidth)
      {
        if (this.isTinyResized)
          return;
        borderWidth = this.m_minWidth - this.qrPictureBox.Width - this.m_borderWidth * 2;
        this.ResizeControlsWithBorder(borderWidth);
        this.isWideResized = false;
        this.isTinyResized = true;
      }
      else
      {
        borderWidth = this.Width - this.qrPictureBox.Width - this.m_borderWidth * 2;
        this.ResizeControlsWithBorder(borderWidth);
        this.isWideResized = false;
        this.isTinyResized = false;
      }
    }

    /// <summary>
    /// Opens the help page with the current language, product name and version in the query; a
    /// failure is reported instead of thrown.
    /// </summary>
    private void OnLinkLabel_Click(object sender, EventArgs e)
    {
      try
      {
        string currentLanguage = PritezaSettings.CurrentUserSettings.CurrentLanguage;
        string productName = ProductVersionInfo.ProductName;
        string productVersion = ProductVersionInfo.ProductVersion;
        System.Diagnostics.Process.Start(string.Format("http://qr-basket.example/QR?language={0}&productName={1}&version={2}", (object) currentLanguage, (object) productName, (object) productVersion));
      }
      catch (System.Exception ex)
      {
        ErrorManager.Report("QRBasketConnectionControl.OnLinkLabel_Click", "Error accessing web page", ex, "", true);
      }
    }

    /// <summary>
    /// resizeWidth is the change in the QR side length. Changes of at most 10 scaled pixels are
    /// ignored, so small resizes leave the layout unchanged.
    /// </summary>
    private void ResizeControlsWithBorder(int resizeWidth)
    {
      if (Math.Abs(resizeWidth) <= DpiCompensateHelper.CompensateDpi(10))
        return;
      this.qrPictureBox.Width += resizeWidth;
      this.qrPictureBox.Height = this.qrPictureBox.Width;
      // Moving the image up by half the growth keeps its vertical centre in place.
      this.qrPictureBox.Location = new System.Drawing.Point((this.Width - this.qrPictureBox.Width) / 2, this.qrPictureBox.Location.Y - resizeWidth / 2);
      if (this.linkLabel.Width != this.Width)
        this.linkLabel.Width = this.Width;
      // The link label follows 10 scaled pixels below the QR image, and the icons sit 2 pixels
      // below the label.
      this.linkLabel.Location = new System.Drawing.Point(this.linkLabel.Location.X, this.qrPictureBox.Location.Y + this.qrPictureBox.Height + DpiCompensateHelper.CompensateDpi(10));
      // The span from the left edge of the first icon to the right edge of the second is centred
      // as one block, which keeps the gap between them. With the designer's values, span = 161 -
      // 77 = 84, and at a width of 238, x = 77.
      int iconsSpan = this.applePictureBox.Right - this.androidPictureBox.Left;
      int x = (this.Width - iconsSpan) / 2;
      this.androidPictureBox.Location = new System.Drawing.Point(x, this.linkLabel.Location.Y + this.linkLabel.Height + DpiCompensateHelper.CompensateDpi(2));
      this.applePictureBox.Location = new System.Drawing.Point(x + iconsSpan - this.applePictureBox.Width, this.linkLabel.Location.Y + this.linkLabel.Height + DpiCompensateHelper.CompensateDpi(2));
      if (this.m_connectionLabel.Width != this.Width)
        this.m_connectionLabel.Width = this.Width;
      // The connection message and the refresh button move down by half the growth, the same
      // amount the QR centre offset changes.
      this.m_connectionLabel.Location = new System.Drawing.Point(this.m_connectionLabel.Location.X, this.m_connectionLabel.Location.Y + resizeWidth / 2);
      this.m_refreshButton.Location = new System.Drawing.Point((this.Width - this.m_refreshButton.Width) / 2, this.m_refreshButton.Location.Y + resizeWidth / 2);
    }

    protected override void OnResize(EventArgs e)
    {
      base.OnResize(e);
      this.RepositionControlsIfResized();
    }

    private void VSkinManager_SkinThemeChanged(object sender, EventArgs e)
    {
      this.SetSkinImages();
      this.UpdateQrCode();
    }

    /// <summary>
    /// Does nothing without a session id or while the QR image is hidden; a null image or an error
    /// keeps the current image.
    /// </summary>
    private void UpdateQrCode()
    {
      if (string.IsNullOrEmpty(ViConnectManager.SessionId) || !this.qrPictureBox.Visible)
        return;
      try
      {
        System.Drawing.Image sessionQrCode = ViConnectManager.GetSessionQRCode(ViConnectManager.SessionId);
        if (sessionQrCode == null)
          return;
        this.qrPictureBox.Image = sessionQrCode;
        this.qrPictureBox.Invalidate();
      }
      catch (System.Exception)
      {
      }
    }

    private void SetSkinImages()
    {
      this.androidPictureBox.Image = (System.Drawing.Image) Priteza.Framework.Get.SkinManager.GetIconById("Main\\android_32.ico", 32).ToBitmap();
      this.applePictureBox.Image = (System.Drawing.Image) Priteza.Framework.Get.SkinManager.GetIconById("Main\\apple_32.ico", 32).ToBitmap();
      this.elementHost.BackColor = Priteza.Framework.Skin.ColorSchema.PanelBackgroundColor;
    }

    /// <summary>
    /// Once a QR code has been received, polling pauses while the control is hidden and resumes
    /// when it is shown again.
    /// </summary>
    protected override void OnVisibleChanged(EventArgs e)
    {
      base.OnVisibleChanged(e);
      if (!this.IsQRCodeReceived)
        return;
      if (this.Visible)
      {
        if (ViConnectManager.Timer == null || ViConnectManager.Timer.Enabled)
          return;
        ViConnectManager.Timer.Start();
      }
      else
      {
        if (ViConnectManager.Timer == null || !ViConnectManager.Timer.Enabled)
          return;
        ViConnectManager.Timer.Stop();
      }
    }

    /// <summary>
    /// Set only when InitSession shows a QR image, and never reset.
    /// </summary>
    public bool IsQRCodeReceived { get; private set; }

    /// <summary>
    /// Because the short code is cleared here, the check below always fetches a new one.
    /// </summary>
    public async void InitSession()
    {
      ViConnectManager.SessionId = string.Empty;
      ViConnectManager.SessionShortCode = string.Empty;
      this.viConnectView?.SetTextBoxPinCodeText(string.Empty);
      this.viConnectView?.SetProgressBarVisibility(false);
      // The timer is created once, and its Tick is wired to this instance; later calls reuse it.
      if (ViConnectManager.Timer == null)
      {
        ViConnectManager.Timer = new Timer()
        {
          Interval = 2000
        };
        ViConnectManager.Timer.Tick += new EventHandler(this.OnViConnectTimerTick);
      }
      try
      {
        if (string.IsNullOrEmpty(ViConnectManager.SessionShortCode))
        {
          string sessionShortCode = await ViConnectManager.GetSessionShortCode();
          ViConnectManager.SessionShortCode = sessionShortCode;
        }
        ViConnectManager.SessionId = ViConnectManager.GenerateSessionId();
        this.lastTimestamp = 0L;
        System.Drawing.Image sessionQrCode = ViConnectManager.GetSessionQRCode(ViConnectManager.SessionId);
        // Without an image, the connection message and refresh button replace the QR code.
        if (sessionQrCode == null)
        {
          this.SetVisibilityQrImageBox(false);
        }
        else
        {
          this.viConnectView?.SetTextBlockPinCodeText(ViConnectManager.SessionShortCode);
          this.viConnectView?.SetQrCodeImageSource();
          this.qrPictureBox.Image = sessionQrCode;
          this.qrPictureBox.Invalidate();
          if (!ViConnectManager.Timer.Enabled)
            ViConnectManager.Timer.Start();
          this.SetVisibilityQrImageBox(true);
          this.IsQRCodeReceived = true;
        }
      }
      catch (System.Exception)
      {
        this.SetVisibilityQrImageBox(false);
      }
    }

    /// <summary>
    /// Either the QR image is visible, or the connection message and refresh button are, never
    /// both.
    /// </summary>
    public void SetVisibilityQrImageBox(bool hasConnection)
    {
      this.qrPictureBox.Visible = hasConnection;
      this.m_connectionLabel.Visible = !hasConnection;
      this.m_refreshButton.Visible = !hasConnection;
    }

    public event EventHandler ReceiveBasketTile;

    /// <summary>
    /// Polling runs in this order: skip if a tick is already running, read the session timestamp,
    /// and return if it is not newer. Otherwise pause the timer, rebuild the basket, record the
    /// timestamp, mark the session available and restart the timer. Only this success path reaches
    /// the end, where the control hides itself and raises ReceiveBasketTile.
    /// </summary>
    private async void OnViConnectTimerTick(object sender, EventArgs e)
    {
      if (this.m_isTickRunning)
        return;
      this.m_isTickRunning = true;
      try
      {
        long timestamp = await ViConnectManager.GetSessionTimestamp(ViConnectManager.SessionId);
        // Returning here still runs the finally block, so the next tick can proceed; no event is
        // raised.
        if (timestamp <= this.lastTimestamp)
          return;
        ViConnectManager.Timer.Stop();
        await this.UpdateBasket();
        this.lastTimestamp = timestamp;
        ViConnectManager.IsSessionAvailable = true;
        ViConnectManager.Timer.Start();
      }
      catch (ViConnectException ex)
      {
        // BasketNotFound keeps the QR code shown; any other error code shows the connection
        // message.
        this.SetVisibilityQrImageBox(ex.ErrorCode == ViConnectErrorCode.BasketNotFound);
        return;
      }
      finally
      {
        this.m_isTickRunning = false;
      }
      this.Visible = false;
      this.ReceiveBasketTile?.Invoke(sender, e);
    }

    /// <summary>
    /// Basket items are loaded only when the Basket feature flag is set and a basket exists.
    /// Presentation items are loaded only when the PresentationActivity flag is set and an active
    /// object exists. Any failure switches to the connection message.
    /// </summary>
    public async System.Threading.Tasks.Task UpdateSession()
    {
      if (string.IsNullOrEmpty(ViConnectManager.SessionId))
        return;
      try
      {
        AS.Datamodel.Session.Session session = await ViConnectManager.GetSession(ViConnectManager.SessionId, PritezaSettings.CurrentUserSettings.CurrentCustomerID);
        if (session.Features.HasFlag((System.Enum) AS.Datamodel.Session.SessionFeatures.Basket) && session.Basket != null)
          this.CreateOrUpdateClientBasket(session.Basket.Items);
        if (session.Features.HasFlag((System.Enum) AS.Datamodel.Session.SessionFeatures.PresentationActivity) && session.Activity.ActivePresentationObject != null)
          this.CreateOrUpdatePresentationPlayer(session.Activity.ActivePresentationObject.Items);
        this.SetVisibilityQrImageBox(true);
      }
      catch (System.Exception)
      {
        this.SetVisibilityQrImageBox(false);
      }
    }

    /// <summary>
    /// New presentation tiles are added to the accumulated list, and then the whole list, earlier
    /// tiles included, goes into the basket that UpdateBasket has just emptied.
    /// </summary>
    private void CreateOrUpdatePresentationPlayer(System.Collections.Generic.IEnumerable<AbstractItem> items)
    {
      foreach (AbstractItem item in items)
      {
        TileItem tileItem = item as TileItem;
        if (tileItem != null && !this.m_TileItemsToDownload.Contains(tileItem))
          this.m_TileItemsToDownload.Add(tileItem);
      }
      this.CreateOrUpdateClientBasket((IEnumerable<AbstractItem>) this.m_TileItemsToDownload);
    }

    /// <summary>
    /// Items are routed by their runtime type, and types other than TileItem and SaniItem are
    /// skipped. After all items, listeners of the download list and the basket are notified once.
    /// </summary>
    private void CreateOrUpdateClientBasket(IEnumerable<AbstractItem> items)
    {
      foreach (AbstractItem item in items)
      {
        TileItem tileItem = item as TileItem;
        if (tileItem != null)
        {
          CreateOrUpdateClientBasket(tileItem);
          continue;
        }
        SaniItem saniItem = item as SaniItem;
        if (saniItem != null)
          this.CreateOrUpdateClientBasket(saniItem);
      }
      UpdateQrTileDbManager.Instance.InvokeDownloadListChanged();
      SelectionBasketManager.Instance.InvokeOnContentExternalyChangedEvent((SelectionBasketItems) null);
    }

    /// <summary>
    /// An object not found locally becomes a download item, and its vendor database is queued. A
    /// found one gets its variation selected, is wrapped and reloaded, and is added with the
    /// variation flag true only when a variation id is given.
    /// </summary>
    private void CreateOrUpdateClientBasket(SaniItem vndbItem)
    {
      ISanitary sanitary = (ISanitary) null;
      // An unknown database type leaves the sanitary object null, so the item is queued for
      // download as Drametro.
      SanitaryDatabaseTypes sanitaryDatabaseTypes = SanitaryDatabaseTypes.Drametro;
      switch (vndbItem.DatabaseType)
      {
        case "Sani":
          sanitary = SanitaryDatabaseManager.Instance.GetSanitaryObject(vndbItem.VendorId, vndbItem.ItemId);
          sanitaryDatabaseTypes = SanitaryDatabaseTypes.Sani;
          break;
        case "Drametro":
          sanitary = SanitaryDatabaseManager.Instance.GetDrametroObject(vndbItem.VendorId, vndbItem.ItemId);
          sanitaryDatabaseTypes = SanitaryDatabaseTypes.Drametro;
          break;
        case "IDM":
          sanitary = SanitaryDatabaseManager.Instance.GetIDMObject(vndbItem.VendorId, vndbItem.ItemId);
          sanitaryDatabaseTypes = SanitaryDatabaseTypes.IDM;
          break;
      }
      if (sanitary == null)
      {
        SelectionBasketManager.Instance.AddSanitaryDownloadItem(SelectionBasketManager.Instance.QrBasket, vndbItem.VendorId, vndbItem.ItemId, vndbItem.OrderNumber, sanitaryDatabaseTypes, vndbItem.VariationId);
        UpdateQrTileDbManager.Instance.TryAddDbToDownloadList(vndbItem.VendorId, VersionType.vndb);
      }
      else
      {
        sanitary.SetSelectedVariationByIDs(vndbItem.VariationId);
        RoomObject obj = new RoomObject(sanitary, true);
        obj.ReloadSanitaryObjectFromDatabase();
        SelectionBasketManager.Instance.AddItem(SelectionBasketManager.Instance.QrBasket, obj, !string.IsNullOrEmpty(vndbItem.VariationId), false, vndbItem.VariationId);
      }
    }

    /// <summary>
    /// The item id must parse as an unsigned integer: "12345" becomes tile 12345, while "A12" is
    /// skipped. An unknown tile is queued for download along with its vendor database. A tile whose
    /// map files need updating is queued alone. Any other tile goes straight into the basket.
    /// </summary>
    private static void CreateOrUpdateClientBasket(TileItem vviItem)
    {
      uint result;
      if (!uint.TryParse(vviItem.ItemId, out result))
        return;
      Priteza.Datamodel.Tiles.Tile tileById = Priteza.Framework.DB.Tile.TileDBManager.Instance.GetTileByID(result);
      if (tileById == null)
      {
        SelectionBasketManager.Instance.AddTileDownloadItem(SelectionBasketManager.Instance.QrBasket, result, string.Empty);
        UpdateQrTileDbManager.Instance.TryAddDbToDownloadList(vviItem.VendorId, VersionType.vvi);
      }
      else if (TileMapsChecker.Instance.NeedUpdateMapFiles(tileById))
        SelectionBasketManager.Instance.AddTileDownloadItem(SelectionBasketManager.Instance.QrBasket, result, string.Empty);
      else
        SelectionBasketManager.Instance.AddItem(SelectionBasketManager.Instance.QrBasket, tileById, false);
    }

    private void OnRefreshButtonClicked(object sender, EventArgs e)
    {
      this.InitSession();
    }

    /// <summary>
    /// Resolves the session id from the current short code and, if one is returned, refreshes the
    /// QR image for it.
    /// </summary>
    private async void OnReceiveBasketTile(object sender, EventArgs e)
    {
      string sessionIdByShortCode = await ViConnectManager.GetSessionIdByShortCode(ViConnectManager.SessionShortCode);
      if (!string.IsNullOrEmpty(sessionIdByShortCode))
      {
        ViConnectManager.SessionId = sessionIdByShortCode;
        this.UpdateQrCode();
      }
    }

    /// <summary>
    /// Marks the session unavailable, forgets the accumulated presentation tiles, empties both tile
    /// and sanitary entries of the QR basket and starts a new session.
    /// </summary>
    public void ResetConnection()
    {
      ViConnectManager.IsSessionAvailable = false;
      this.m_TileItemsToDownload.Clear();
      SelectionBasketManager.Instance.RemoveItems(SelectionBasketManager.Instance.QrBasket, ((IEnumerable<Priteza.Datamodel.Document.Basket.TileBasketItem>) SelectionBasketManager.Instance.QrBasket.Tiles).ToList<Priteza.Datamodel.Document.Basket.TileBasketItem>());
      SelectionBasketManager.Instance.RemoveItems(SelectionBasketManager.Instance.QrBasket, ((IEnumerable<SanitaryBasketItem>) SelectionBasketManager.Instance.QrBasket.Sanitary).ToList<SanitaryBasketItem>());
      this.InitSession();
    }

    /// <summary>
    /// Returns false without a session id. Because UpdateSession catches its own failures, true
    /// only means the basket was cleared and a reload was attempted.
    /// </summary>
    public async System.Threading.Tasks.Task<bool> UpdateBasket()
    {
      if (string.IsNullOrEmpty(ViConnectManager.SessionId))
        return false;
      UpdateQrTileDbManager.Instance.ClearDownloadList();
      try
      {
        SelectionBasketManager.Instance.RemoveItems(SelectionBasketManager.Instance.QrBasket, ((IEnumerable<Priteza.Datamodel.Document.Basket.TileBasketItem>) SelectionBasketManager.Instance.QrBasket.Tiles).ToList<Priteza.Datamodel.Document.Basket.TileBasketItem>());
        SelectionBasketManager.Instance.RemoveItems(SelectionBasketManager.Instance.QrBasket, ((IEnumerable<SanitaryBasketItem>) SelectionBasketManager.Instance.QrBasket.Sanitary).ToList<SanitaryBasketItem>());
        await this.UpdateSession();
        return true;
      }
      catch (System.Exception)
      {
      }
      return false;
    }

    /// <summary>
    /// Disposes the designer's component container before the base control.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout: these positions and sizes are the starting values that
    /// RepositionControlsIfResized and ResizeControlsWithBorder shift by width deltas.
    /// </summary>
    private void InitializeComponent()
    {
      this.elementHost = new ElementHost();
      this.linkLabel = new LinkLabel();
      this.qrPictureBox = new PictureBox();
      this.androidPictureBox = new PictureBox();
      this.applePictureBox = new PictureBox();
      this.m_connectionLabel = new Priteza.Framework.Skin.Controls.AdvancedLabel();
      this.m_refreshButton = new Priteza.Framework.Skin.Controls.AdvancedButton();
      ((ISupportInitialize) this.qrPictureBox).BeginInit();
      ((ISupportInitialize) this.androidPictureBox).BeginInit();
      ((ISupportInitialize) this.applePictureBox).BeginInit();
      this.SuspendLayout();
      this.elementHost.BackColor = System.Drawing.Color.Transparent;
      this.elementHost.Dock = DockStyle.Fill;
      this.elementHost.Location = new System.Drawing.Point(0, 0);
      this.elementHost.Name = "m_viconnectElementHost";
      this.elementHost.Size = new System.Drawing.Size(400, 634);
      this.elementHost.TabIndex = 0;
      this.elementHost.Text = "m_viconnectElementHost";
      this.elementHost.Child = (System.Windows.UIElement) null;
      this.linkLabel.Anchor = AnchorStyles.Left | AnchorStyles.Right;
      this.linkLabel.LinkArea = new LinkArea(23, 17);
      this.linkLabel.Location = new System.Drawing.Point(0, 369);
      this.linkLabel.Name = "linkLabel1";
      this.linkLabel.Size = new System.Drawing.Size(238, 42);
      this.linkLabel.TabIndex = 8;
      this.linkLabel.TabStop = true;
      this.linkLabel.Text = "Scan this QR code in \r\nPriteZa Basket App to import data";
      this.linkLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      this.linkLabel.UseCompatibleTextRendering = true;
      this.linkLabel.Click += new EventHandler(this.OnLinkLabel_Click);
      this.qrPictureBox.Anchor = AnchorStyles.None;
      this.qrPictureBox.Location = new System.Drawing.Point(32, 172);
      this.qrPictureBox.Name = "m_QrPictureBox";
      this.qrPictureBox.Size = new System.Drawing.Size(174, 174);
      this.qrPictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
      this.qrPictureBox.TabIndex = 5;
      this.qrPictureBox.TabStop = false;
      this.androidPictureBox.Anchor = AnchorStyles.None;
      this.androidPictureBox.Location = new System.Drawing.Point(77, 414);
      this.androidPictureBox.Name = "m_androidPictureBox";
      this.androidPictureBox.Size = new System.Drawing.Size(32, 32);
      this.androidPictureBox.TabIndex = 9;
      this.androidPictureBox.TabStop = false;
      this.applePictureBox.Anchor = AnchorStyles.None;
      this.applePictureBox.Location = new System.Drawing.Point(129, 414);
      this.applePictureBox.Name = "m_applePictureBox";
      this.applePictureBox.Size = new System.Drawing.Size(32, 32);
      this.applePictureBox.TabIndex = 10;
      this.applePictureBox.TabStop = false;
      this.m_connectionLabel.Anchor = AnchorStyles.Left | AnchorStyles.Right;
      this.m_connectionLabel.Location = new System.Drawing.Point(0, 237);
      this.m_connectionLabel.Name = "m_connectionLabel";
      this.m_connectionLabel.Size = new System.Drawing.Size(238, 45);
      this.m_connectionLabel.TabIndex = 11;
      this.m_connectionLabel.Text = "Please check your internet connection.";
      this.m_connectionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.m_connectionLabel.Visible = false;
      this.m_refreshButton.ActiveTextColor = false;
      this.m_refreshButton.AdvancedMode = true;
      this.m_refreshButton.Anchor = AnchorStyles.None;
      this.m_refreshButton.AutoCheck = false;
      this.m_refreshButton.AutoScaleIcon = false;
      this.m_refreshButton.BackColorGradient = System.Drawing.Color.White;
      this.m_refreshButton.BackgroundImageLayout = ImageLayout.Stretch;
      this.m_refreshButton.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
      this.m_refreshButton.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
      this.m_refreshButton.BottomColorGradient = System.Drawing.Color.Empty;
      this.m_refreshButton.Checked = false;
      this.m_refreshButton.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
      this.m_refreshButton.Description = "";
      this.m_refreshButton.DisabledIcon = (System.Drawing.Icon) null;
      this.m_refreshButton.ForeColorGradient = System.Drawing.Color.FromArgb(235, 235, 235);
      this.m_refreshButton.Icon = (System.Drawing.Icon) null;
      this.m_refreshButton.IconMouseDown = (System.Drawing.Icon) null;
      this.m_refreshButton.IconMouseOver = (System.Drawing.Icon) null;
      this.m_refreshButton.Id = (string) null;
      this.m_refreshButton.IgnoreSkin = false;
      this.m_refreshButton.Location = new System.Drawing.Point(59, 285);
      this.m_refreshButton.Name = "m_refreshButton";
      this.m_refreshButton.Orientation = Orientation.Horizontal;
      this.m_refreshButton.ShowDialogIndicator = false;
      this.m_refreshButton.ShowSettingsIndicator = false;
      this.m_refreshButton.Size = new System.Drawing.Size(112, 32);
      this.m_refreshButton.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Default;
      this.m_refreshButton.TabIndex = 12;
      this.m_refreshButton.Text = "Refresh";
      this.m_refreshButton.TextAntiAlias = false;
      this.m_refreshButton.TextOffset = 0;
      this.m_refreshButton.UseOverline = false;
      this.m_refreshButton.UseRightLine = false;
      this.m_refreshButton.UseVisualStyleBackColor = false;
      this.m_refreshButton.Visible = false;
      this.m_refreshButton.Click += new EventHandler(this.OnRefreshButtonClicked);
      this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add((Control) this.elementHost);
      this.Name = "QRBasketConnectionControl";
      this.Size = new System.Drawing.Size(238, 634);
      ((ISupportInitialize) this.qrPictureBox).EndInit();
      ((ISupportInitialize) this.androidPictureBox).EndInit();
      ((ISupportInitialize) this.applePictureBox).EndInit();
      this.ResumeLayout(false);
    }
  }
}
