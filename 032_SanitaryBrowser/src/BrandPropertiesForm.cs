/*
 * Shows a modal dialog with a sanitary database's brand details: name, home page, country, update
 * date, version, series and object counts, and a logo. LoadDatabase fills the fields and stores
 * the database that the deep link, export and OK handlers use later. InitForm wires the home page
 * link and subscribes to skin theme changes so the button icons are reloaded; Dispose removes that
 * subscription. In developers mode, a Drametro database also gets its short brand name shown when
 * the form becomes visible, and OK writes that text back to the database's additional info.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Diagnostics;

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Priteza.Framework;
using static Priteza.Framework.Get;
using Priteza.Framework.UI;
using Priteza.Framework.Diagnostics;
using Priteza.Datamodel.Architect.SanitaryObjects;

using Priteza.Framework.Sanitary;
using Priteza.Framework.Util;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.ElneNo;

namespace SanitaryBrowser
{
    /// <summary>
    /// Brand Properties Form - informations about some SanitaryDatabase.
    /// </summary>
    public partial class BrandPropertiesForm : PritezaDialog
    {
        /// <summary>
        /// SanitaryDatabase
        /// </summary>
        private ISanitaryDatabase Database { get; set; }

        /// <summary>
        /// .ctor
        /// </summary>
        public BrandPropertiesForm()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Runs on every visibility change, so the short brand name is read again from the database
        /// each time the form is shown.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible)
            {
                // The short brand name is shown only in developers mode and only for a
                // DrametroDatabase; every other case falls through and hides it.
                if (PritezaSettings.CurrentUserSettings.DevelopersMode)
                {
                    // The as-cast gives null for any other database type, and also when Database
                    // was never set because LoadDatabase was not called or got null.
                    DrametroDatabase sanDb = Database as DrametroDatabase;
                    if (sanDb != null)
                    {
                        this.m_labelShortBrandName.Visible = true;
                        Priteza.Datamodel.Priteza.Datamodel.drametro.AdditionalInfoDrametro additionalInfo = sanDb.DrametroDb.GetAdditionalInfo();
                        this.m_labelShortBrandName.Text = additionalInfo.ShortBrandName;
                        // Returning here skips the line below, which otherwise hides the short
                        // brand name.
                        return;
                    }
                }
                this.m_labelShortBrandName.Visible = false;
            }
        }
        /// <summary>
        /// Initializes form.
        /// </summary>
        protected override void InitForm()
        {
            // The base initialisation runs before the icons are set and the handlers are attached.
            base.InitForm();
            SetImages();
            m_linkLabelHomePage.LinkClicked += new LinkLabelLinkClickedEventHandler(OnLabelClicked);
            // Subscribes to a static event; the handler is removed again in Dispose so the skin
            // manager does not keep this form referenced.
            Get.SkinManager.SkinThemeChanged += new EventHandler(Instance_SkinThemeChanged);
        }
        /// <summary>
        /// Subscribes for skin manager to change a skin.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Instance_SkinThemeChanged(object sender, EventArgs e)
        {
            // Reloads every button icon so they match the newly selected skin.
            SetImages();
        }
        /// <summary>
        /// Sets all images on all buttons...
        /// </summary>
        void SetImages()
        {
            m_buttonOk.Icon = Get.SkinManager.GetOkIcon();
            m_buttonCancel.Icon = Get.SkinManager.GetCancelIcon();
            // The two extra buttons take 32-pixel icons looked up by id in the current skin.
            m_buttonDeepLink.Icon = Get.SkinManager.GetIconById(@"Main\www32.ico", 32);
            m_buttonExportDetailes.Icon = Get.SkinManager.GetIconById(@"Main\export.ico", 32);
        }
        /// <summary>
        /// Sets manufacturer properties.
        /// </summary>
        /// <param name="database"></param>
        public void LoadDatabase(Priteza.Datamodel.Architect.SanitaryObjects.ISanitaryDatabase database)
        {
            // A null database leaves the stored Database and all field texts as they were.
            if (database == null) return;
            this.Database = database;

            // Manufacturer name
            this.m_labelBrandName.Text = database.BrandName;
            // Homepage
            this.m_linkLabelHomePage.Text = database.HomePage;
            // The link is underlined only while the mouse is over it; clicks go to OnLabelClicked.
            this.m_linkLabelHomePage.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            // CountryName
            this.m_labelCountryName.Text = database.CountryName;

            // Updated
            this.m_labelUpdated.Text = DrametroResourceStrings.UPDATED + ": " + database.Updated.ToShortDateString();

            // Drametro databases also show their brand ID, e.g. "Version: [12] 3.1" rather than
            // "Version: 3.1".
            if (database.DatabaseType == SanitaryDatabaseTypes.DRAMETRO)
                this.m_labelDBVersion.Text = DrametroResourceStrings.VERSION + ": " + "[" + database.BrandID + "] " + database.Version;
            else
                this.m_labelDBVersion.Text = DrametroResourceStrings.VERSION + ": " + database.Version;
            this.m_labelSeriesCount.Text = DrametroResourceStrings.SERIES + ": " + database.GetCountSeries();
            // The object count comes from the list the database manager returns for this database,
            // not from the database itself.
            this.m_labelObjectsCount.Text = DrametroResourceStrings.OBJECTS + ": " + SanitaryDatabaseManager.Instance.GetSanitaryObjects(database).Count;

            // Image...
            try
            {
                // The logo falls back in steps: the logo file if it exists, then a generated brand
                // logo if the file is missing or reading it gives null.
                Image image = null;
                if (File.Exists(database.GetLogoFileName()))
                    image = ImageUtil.ReadImageFromFile(database.GetLogoFileName(), true);
                if (image == null)
                    image = SanitaryUtil.GenerateBrandLogo(database);

                // The chosen image is scaled to the picture box size, 160 by 48 pixels.
                this.m_pictureBoxLogoImage.Image = ImageUtil.FitImageToScale(image, this.m_pictureBoxLogoImage.Size);
            }
            catch
            {
                // Any exception from reading, generating or scaling the logo ends here, and the
                // skin's NothingFound.png is shown in its place.
                this.m_pictureBoxLogoImage.Image = ImageUtil.FitImageToScale(Get.SkinManager.GetImageById("NothingFound.png"), this.m_pictureBoxLogoImage.Size);
            }
        }

        /// <summary>
        /// Open a webpage.
        /// </summary>
        private void OnLabelClicked(Object sender, LinkLabelLinkClickedEventArgs e)
        {
            // A null link text becomes empty; trimming removes surrounding spaces before parsing.
            string target = (m_linkLabelHomePage.Text ?? string.Empty).Trim();
            try
            {
                Uri uri;
                if (!Uri.TryCreate(target, UriKind.Absolute, out uri))
                    Uri.TryCreate("http://" + target, UriKind.Absolute, out uri);
                // If both parses fail, uri stays null; only http and https addresses are opened,
                // and other schemes are ignored silently.
                if (uri == null || (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps))
                    return;
                // Hands the address to the shell, which opens it with the default handler; any
                // failure is reported under this method's tag.
                System.Diagnostics.Process.Start(uri.AbsoluteUri);
            }
            catch (Exception ex)
            {
                Priteza.Framework.Diagnostics.ErrorManager.Report("BrandPropertiesForm:OnLabelClicked", ex);
            }
        }

        /// <summary>
        /// Opens the deep link settings of the brand's database.
        /// </summary>
        private void OnDeepLinkSettings(object sender, EventArgs e)
        {
            // The dialog comes from ServiceHub and gets this form's Database before it is shown
            // modally with this form as owner.
            DeepLinkSettingsDialog dialog = ServiceHub.Instance.DeepLinkSettingsDialog;
            dialog.Database = Database;
            dialog.ShowDialog(this);
        }

        /// <summary>
        /// Opens the export of the object details of the brand's database.
        /// </summary>
        private void OnExportDetails(object sender, EventArgs e)
        {
            // The exporter form gets the same Database and is shown modally over this form.
            SanitaryObjectDetailsExporterForm form = ServiceHub.Instance.SanitaryObjectDetailsExporterForm;
            form.SetDatabase(Database);
            form.ShowDialog(this);
        }

        /// <summary>
        /// on Ok
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnOk(object sender, EventArgs e)
        {
            // The save below runs after Close returns and uses the text the short name box holds
            // at that moment; a non-Drametro database or normal mode saves nothing.
            this.Close();
            if (PritezaSettings.CurrentUserSettings.DevelopersMode)
            {
                DrametroDatabase database = Database as DrametroDatabase;
                if (database != null)
                {
                    Priteza.Datamodel.Priteza.Datamodel.drametro.AdditionalInfoDrametro additionalInfo = database.DrametroDb.GetAdditionalInfo();
                    additionalInfo.ShortBrandName = this.m_labelShortBrandName.Text;
                    database.DrametroDb.UpdateAdditionalInfo(additionalInfo);
                }
            }
        }

        /// <summary>
        /// Stays null unless components are added, which is why Dispose checks it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private AdvancedPanel m_advancedPanelMain;
        private System.Windows.Forms.PictureBox m_pictureBoxLogoImage;
        private AdvancedTextBox m_labelCountryName;
        private AdvancedTextBox m_labelSeriesCount;
        private AdvancedTextBox m_labelObjectsCount;
        private AdvancedTextBox m_labelUpdated;
        private System.Windows.Forms.LinkLabel m_linkLabelHomePage;
        private AdvancedTextBox m_labelBrandName;
        private AdvancedTextBox m_labelShortBrandName;
        private AdvancedTextBox m_labelDBVersion;
        private AdvancedPanel m_panelBottom;
        private AdvancedButton m_buttonCancel;
        private AdvancedButton m_buttonOk;
        private AdvancedButton m_buttonDeepLink;
        private AdvancedButton m_buttonExportDetailes;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // A new delegate for the same method and target is equal to the one added in
                // InitForm, so this removes that subscription.
                Get.SkinManager.SkinThemeChanged -= new EventHandler(Instance_SkinThemeChanged);
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: an 84-pixel bottom panel holds Deep Link and Export docked left and
        /// Cancel and OK docked right. OK is the accept button and Cancel is the cancel button, so
        /// Enter and Escape trigger them. The short name box starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_advancedPanelMain = new AdvancedPanel();
            this.m_panelBottom = new AdvancedPanel();
            this.m_buttonExportDetailes = new AdvancedButton();
            this.m_buttonCancel = new AdvancedButton();
            this.m_buttonDeepLink = new AdvancedButton();
            this.m_buttonOk = new AdvancedButton();
            this.m_labelDBVersion = new AdvancedTextBox();
            this.m_labelBrandName = new AdvancedTextBox();
            this.m_labelShortBrandName = new AdvancedTextBox();
            this.m_linkLabelHomePage = new System.Windows.Forms.LinkLabel();
            this.m_pictureBoxLogoImage = new System.Windows.Forms.PictureBox();
            this.m_labelCountryName = new AdvancedTextBox();
            this.m_labelSeriesCount = new AdvancedTextBox();
            this.m_labelObjectsCount = new AdvancedTextBox();
            this.m_labelUpdated = new AdvancedTextBox();
            this.m_advancedPanelMain.SuspendLayout();
            this.m_panelBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxLogoImage)).BeginInit();
            this.SuspendLayout();
            // 
            // m_advancedPanelMain
            // 
            this.m_advancedPanelMain.Advanced3DBorder = false;
            this.m_advancedPanelMain.BackColor = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_advancedPanelMain.BackColorGradient = System.Drawing.Color.White;
            this.m_advancedPanelMain.BottomBorder = false;
            this.m_advancedPanelMain.Controls.Add(this.m_panelBottom);
            this.m_advancedPanelMain.Controls.Add(this.m_labelDBVersion);
            this.m_advancedPanelMain.Controls.Add(this.m_labelBrandName);
            this.m_advancedPanelMain.Controls.Add(this.m_labelShortBrandName);
            this.m_advancedPanelMain.Controls.Add(this.m_linkLabelHomePage);
            this.m_advancedPanelMain.Controls.Add(this.m_pictureBoxLogoImage);
            this.m_advancedPanelMain.Controls.Add(this.m_labelCountryName);
            this.m_advancedPanelMain.Controls.Add(this.m_labelSeriesCount);
            this.m_advancedPanelMain.Controls.Add(this.m_labelObjectsCount);
            this.m_advancedPanelMain.Controls.Add(this.m_labelUpdated);
            this.m_advancedPanelMain.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_advancedPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_advancedPanelMain.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_advancedPanelMain.IgnoreSkin = false;
            this.m_advancedPanelMain.IsCurrent = false;
            this.m_advancedPanelMain.Location = new System.Drawing.Point(0, 0);
            this.m_advancedPanelMain.Name = "m_advancedPanelMain";
            this.m_advancedPanelMain.NeedPaintDeepness = false;
            this.m_advancedPanelMain.Size = new System.Drawing.Size(504, 262);
            this.m_advancedPanelMain.TabIndex = 0;
            this.m_advancedPanelMain.TopBorder = false;
            this.m_advancedPanelMain.UseGradient = false;
            // 
            // m_panelBottom
            // 
            this.m_panelBottom.Advanced3DBorder = false;
            this.m_panelBottom.BackColor = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_panelBottom.BackColorGradient = System.Drawing.Color.White;
            this.m_panelBottom.BottomBorder = false;
            this.m_panelBottom.Controls.Add(this.m_buttonExportDetailes);
            this.m_panelBottom.Controls.Add(this.m_buttonCancel);
            this.m_panelBottom.Controls.Add(this.m_buttonDeepLink);
            this.m_panelBottom.Controls.Add(this.m_buttonOk);
            this.m_panelBottom.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_panelBottom.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_panelBottom.IgnoreSkin = false;
            this.m_panelBottom.IsCurrent = false;
            this.m_panelBottom.Location = new System.Drawing.Point(0, 178);
            this.m_panelBottom.Name = "m_panelBottom";
            this.m_panelBottom.NeedPaintDeepness = false;
            this.m_panelBottom.Size = new System.Drawing.Size(504, 84);
            this.m_panelBottom.TabIndex = 26;
            this.m_panelBottom.TopBorder = false;
            this.m_panelBottom.UseGradient = false;
            // 
            // m_buttonExportDetailes
            // 
            this.m_buttonExportDetailes.ActiveTextColor = false;
            this.m_buttonExportDetailes.AdvancedMode = false;
            this.m_buttonExportDetailes.AutoCheck = false;
            this.m_buttonExportDetailes.AutoScaleIcon = false;
            this.m_buttonExportDetailes.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonExportDetailes.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonExportDetailes.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonExportDetailes.BorderStyleLeft = default(BorderStyles);
            this.m_buttonExportDetailes.BorderStyleRight = default(BorderStyles);
            this.m_buttonExportDetailes.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonExportDetailes.Checked = false;
            this.m_buttonExportDetailes.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonExportDetailes.Description = "";
            this.m_buttonExportDetailes.DisabledIcon = null;
            this.m_buttonExportDetailes.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_buttonExportDetailes.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonExportDetailes.Icon = null;
            this.m_buttonExportDetailes.IconMouseDown = null;
            this.m_buttonExportDetailes.IconMouseOver = null;
            this.m_buttonExportDetailes.Id = null;
            this.m_buttonExportDetailes.IgnoreSkin = false;
            this.m_buttonExportDetailes.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonExportDetailes.Location = new System.Drawing.Point(147, 0);
            this.m_buttonExportDetailes.Name = "m_buttonExportDetailes";
            this.m_buttonExportDetailes.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonExportDetailes.ShowDialogIndicator = false;
            this.m_buttonExportDetailes.ShowSettingsIndicator = false;
            this.m_buttonExportDetailes.Size = new System.Drawing.Size(82, 84);
            this.m_buttonExportDetailes.Style = default(ButtonStyles);
            this.m_buttonExportDetailes.TabIndex = 13;
            this.m_buttonExportDetailes.Text = "Export Details";
            this.m_buttonExportDetailes.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonExportDetailes.TextAntiAlias = false;
            this.m_buttonExportDetailes.TextOffset = 0;
            this.m_buttonExportDetailes.UseOverline = false;
            this.m_buttonExportDetailes.UseRightLine = false;
            this.m_buttonExportDetailes.UseVisualStyleBackColor = false;
            this.m_buttonExportDetailes.Click += new System.EventHandler(this.OnExportDetails);
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.ActiveTextColor = false;
            this.m_buttonCancel.AdvancedMode = false;
            this.m_buttonCancel.AutoCheck = false;
            this.m_buttonCancel.AutoScaleIcon = false;
            this.m_buttonCancel.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonCancel.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonCancel.BorderStyleLeft = default(BorderStyles);
            this.m_buttonCancel.BorderStyleRight = default(BorderStyles);
            this.m_buttonCancel.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonCancel.Checked = false;
            this.m_buttonCancel.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonCancel.Description = "";
            this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonCancel.DisabledIcon = null;
            this.m_buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonCancel.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonCancel.Icon = null;
            this.m_buttonCancel.IconMouseDown = null;
            this.m_buttonCancel.IconMouseOver = null;
            this.m_buttonCancel.Id = null;
            this.m_buttonCancel.IgnoreSkin = false;
            this.m_buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonCancel.Location = new System.Drawing.Point(360, 0);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCancel.ShowDialogIndicator = false;
            this.m_buttonCancel.ShowSettingsIndicator = false;
            this.m_buttonCancel.Size = new System.Drawing.Size(72, 84);
            this.m_buttonCancel.Style = default(ButtonStyles);
            this.m_buttonCancel.TabIndex = 1;
            this.m_buttonCancel.Text = "Cancel";
            this.m_buttonCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonCancel.TextAntiAlias = false;
            this.m_buttonCancel.TextOffset = 0;
            this.m_buttonCancel.UseOverline = false;
            this.m_buttonCancel.UseRightLine = false;
            this.m_buttonCancel.UseVisualStyleBackColor = false;
            // 
            // m_buttonDeepLink
            // 
            this.m_buttonDeepLink.ActiveTextColor = false;
            this.m_buttonDeepLink.AdvancedMode = false;
            this.m_buttonDeepLink.AutoCheck = false;
            this.m_buttonDeepLink.AutoScaleIcon = false;
            this.m_buttonDeepLink.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonDeepLink.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonDeepLink.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonDeepLink.BorderStyleLeft = default(BorderStyles);
            this.m_buttonDeepLink.BorderStyleRight = default(BorderStyles);
            this.m_buttonDeepLink.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonDeepLink.Checked = false;
            this.m_buttonDeepLink.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonDeepLink.Description = "";
            this.m_buttonDeepLink.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_buttonDeepLink.DisabledIcon = null;
            this.m_buttonDeepLink.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_buttonDeepLink.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonDeepLink.Icon = null;
            this.m_buttonDeepLink.IconMouseDown = null;
            this.m_buttonDeepLink.IconMouseOver = null;
            this.m_buttonDeepLink.Id = null;
            this.m_buttonDeepLink.IgnoreSkin = false;
            this.m_buttonDeepLink.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonDeepLink.Location = new System.Drawing.Point(0, 0);
            this.m_buttonDeepLink.Name = "m_buttonDeepLink";
            this.m_buttonDeepLink.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonDeepLink.ShowDialogIndicator = false;
            this.m_buttonDeepLink.ShowSettingsIndicator = false;
            this.m_buttonDeepLink.Size = new System.Drawing.Size(147, 84);
            this.m_buttonDeepLink.Style = default(ButtonStyles);
            this.m_buttonDeepLink.TabIndex = 12;
            this.m_buttonDeepLink.Text = "Deep Link Settings";
            this.m_buttonDeepLink.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonDeepLink.TextAntiAlias = false;
            this.m_buttonDeepLink.TextOffset = 0;
            this.m_buttonDeepLink.UseOverline = false;
            this.m_buttonDeepLink.UseRightLine = false;
            this.m_buttonDeepLink.UseVisualStyleBackColor = false;
            this.m_buttonDeepLink.Click += new System.EventHandler(this.OnDeepLinkSettings);
            // 
            // m_buttonOk
            // 
            this.m_buttonOk.ActiveTextColor = false;
            this.m_buttonOk.AdvancedMode = false;
            this.m_buttonOk.AutoCheck = false;
            this.m_buttonOk.AutoScaleIcon = false;
            this.m_buttonOk.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonOk.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonOk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonOk.BorderStyleLeft = default(BorderStyles);
            this.m_buttonOk.BorderStyleRight = default(BorderStyles);
            this.m_buttonOk.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonOk.Checked = false;
            this.m_buttonOk.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonOk.Description = "";
            this.m_buttonOk.DisabledIcon = null;
            this.m_buttonOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonOk.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonOk.Icon = null;
            this.m_buttonOk.IconMouseDown = null;
            this.m_buttonOk.IconMouseOver = null;
            this.m_buttonOk.Id = null;
            this.m_buttonOk.IgnoreSkin = false;
            this.m_buttonOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonOk.Location = new System.Drawing.Point(432, 0);
            this.m_buttonOk.Name = "m_buttonOk";
            this.m_buttonOk.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonOk.ShowDialogIndicator = false;
            this.m_buttonOk.ShowSettingsIndicator = false;
            this.m_buttonOk.Size = new System.Drawing.Size(72, 84);
            this.m_buttonOk.Style = default(ButtonStyles);
            this.m_buttonOk.TabIndex = 0;
            this.m_buttonOk.Text = "OK";
            this.m_buttonOk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonOk.TextAntiAlias = false;
            this.m_buttonOk.TextOffset = 0;
            this.m_buttonOk.UseOverline = false;
            this.m_buttonOk.UseRightLine = false;
            this.m_buttonOk.UseVisualStyleBackColor = false;
            this.m_buttonOk.Click += new System.EventHandler(this.OnOk);
            // 
            // m_labelDBVersion
            // 
            this.m_labelDBVersion.BackColor = System.Drawing.Color.WhiteSmoke;
            this.m_labelDBVersion.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_labelDBVersion.ForeColor = System.Drawing.SystemColors.ControlText;
            this.m_labelDBVersion.Location = new System.Drawing.Point(178, 99);
            this.m_labelDBVersion.Name = "m_labelDBVersion";
            this.m_labelDBVersion.ReadOnly = true;
            this.m_labelDBVersion.Size = new System.Drawing.Size(314, 19);
            this.m_labelDBVersion.TabIndex = 4;
            // 
            // m_labelBrandName
            // 
            this.m_labelBrandName.BackColor = System.Drawing.Color.WhiteSmoke;
            this.m_labelBrandName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_labelBrandName.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.m_labelBrandName.Location = new System.Drawing.Point(178, 16);
            this.m_labelBrandName.Name = "m_labelBrandName";
            this.m_labelBrandName.ReadOnly = true;
            this.m_labelBrandName.Size = new System.Drawing.Size(314, 25);
            this.m_labelBrandName.TabIndex = 0;
            // 
            // m_labelShortBrandName
            // 
            this.m_labelShortBrandName.BackColor = System.Drawing.Color.WhiteSmoke;
            this.m_labelShortBrandName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_labelShortBrandName.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.m_labelShortBrandName.Location = new System.Drawing.Point(12, 145);
            this.m_labelShortBrandName.Name = "m_labelShortBrandName";
            this.m_labelShortBrandName.Visible = false;
            this.m_labelShortBrandName.Size = new System.Drawing.Size(480, 25);
            this.m_labelShortBrandName.TabIndex = 0;
            // 
            // m_linkLabelHomePage
            // 
            this.m_linkLabelHomePage.BackColor = System.Drawing.Color.WhiteSmoke;
            this.m_linkLabelHomePage.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_linkLabelHomePage.Location = new System.Drawing.Point(178, 45);
            this.m_linkLabelHomePage.Name = "m_linkLabelHomePage";
            this.m_linkLabelHomePage.Size = new System.Drawing.Size(314, 19);
            this.m_linkLabelHomePage.TabIndex = 1;
            // 
            // m_pictureBoxLogoImage
            // 
            this.m_pictureBoxLogoImage.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_pictureBoxLogoImage.Location = new System.Drawing.Point(12, 16);
            this.m_pictureBoxLogoImage.Name = "m_pictureBoxLogoImage";
            this.m_pictureBoxLogoImage.Size = new System.Drawing.Size(160, 48);
            this.m_pictureBoxLogoImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.m_pictureBoxLogoImage.TabIndex = 11;
            this.m_pictureBoxLogoImage.TabStop = false;
            // 
            // m_labelCountryName
            // 
            this.m_labelCountryName.BackColor = System.Drawing.Color.WhiteSmoke;
            this.m_labelCountryName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_labelCountryName.ForeColor = System.Drawing.SystemColors.ControlText;
            this.m_labelCountryName.Location = new System.Drawing.Point(12, 76);
            this.m_labelCountryName.Name = "m_labelCountryName";
            this.m_labelCountryName.ReadOnly = true;
            this.m_labelCountryName.Size = new System.Drawing.Size(480, 19);
            this.m_labelCountryName.TabIndex = 2;
            // 
            // m_labelSeriesCount
            // 
            this.m_labelSeriesCount.BackColor = System.Drawing.Color.WhiteSmoke;
            this.m_labelSeriesCount.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_labelSeriesCount.ForeColor = System.Drawing.SystemColors.ControlText;
            this.m_labelSeriesCount.Location = new System.Drawing.Point(12, 122);
            this.m_labelSeriesCount.Name = "m_labelSeriesCount";
            this.m_labelSeriesCount.ReadOnly = true;
            this.m_labelSeriesCount.Size = new System.Drawing.Size(160, 19);
            this.m_labelSeriesCount.TabIndex = 5;
            // 
            // m_labelObjectsCount
            // 
            this.m_labelObjectsCount.BackColor = System.Drawing.Color.WhiteSmoke;
            this.m_labelObjectsCount.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_labelObjectsCount.ForeColor = System.Drawing.SystemColors.ControlText;
            this.m_labelObjectsCount.Location = new System.Drawing.Point(178, 122);
            this.m_labelObjectsCount.Name = "m_labelObjectsCount";
            this.m_labelObjectsCount.ReadOnly = true;
            this.m_labelObjectsCount.Size = new System.Drawing.Size(314, 19);
            this.m_labelObjectsCount.TabIndex = 6;
            // 
            // m_labelUpdated
            // 
            this.m_labelUpdated.BackColor = System.Drawing.Color.WhiteSmoke;
            this.m_labelUpdated.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_labelUpdated.ForeColor = System.Drawing.SystemColors.ControlText;
            this.m_labelUpdated.Location = new System.Drawing.Point(12, 99);
            this.m_labelUpdated.Name = "m_labelUpdated";
            this.m_labelUpdated.ReadOnly = true;
            this.m_labelUpdated.Size = new System.Drawing.Size(160, 19);
            this.m_labelUpdated.TabIndex = 3;
            // 
            // BrandPropertiesForm
            // 
            this.AcceptButton = this.m_buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_buttonCancel;
            this.ClientSize = new System.Drawing.Size(504, 262);
            this.Controls.Add(this.m_advancedPanelMain);
            this.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.Name = "BrandPropertiesForm";
            this.Text = "Manufacturer Properties";
            this.m_advancedPanelMain.ResumeLayout(false);
            this.m_panelBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxLogoImage)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
