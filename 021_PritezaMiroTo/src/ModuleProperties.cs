/*
 * Holds the MiroTo module's stored preferences as one shared object reached through Instance. Each
 * value is a property tagged with a SettingsTypeAttribute category (CurrentSelection, UI,
 * Settings, UserSensitiveInfo, Internal or Pathes), and many pixel sizes and positions also carry
 * a CompensateDPI marker. Most properties are plain get/set pairs over a private field or are
 * auto-properties, so they do no validation, scaling or change notification and return a written
 * value unchanged. ApplyCustomerDefaultSettings, the only method, lets a customer defaults source
 * overwrite five backing fields by reference. ConsultationModeSideBrowserWidth is computed on each
 * read, and SideBrowserVisibleItemsSettings forwards to the SideBrowserSettings singleton instead
 * of keeping its own field.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Module;
using Priteza.MiroTo.MaterialBrowser;
using Priteza.Framework.Settings;
using Priteza.Framework.Util;
using Priteza.MiroTo.ProjectBrowser;
using Priteza.MiroTo.SelectionBasket;
using Priteza.MiroTo.Configurator;

namespace Priteza.MiroTo
{
    public class ModuleProperties
    {
        /// <summary>
        /// Применяет настройки поумолчанию (кастомные) 
        /// </summary>
        public void ApplyCustomerDefaultSettings()
        {
            // When CustomerDefaultSettingsValue.Module is null the method changes nothing. For
            // example, a SelectionBasketWidth of 300 set earlier is still 300 afterwards.
            if (CustomerDefaultSettingsValue.Module != null)
            {
                // The backing fields are passed by ref, not the properties, so ModifyValue can
                // write straight into storage without going through any setter. Only five keys are
                // looked up: SelectionBasketWidth, NavigationPanelSizeScale,
                // ShowOrderNumbersInBasket, ExplorerIsFront and BasketBrowserIsFront. Every other
                // property keeps the value it already had. Each key string is spelled the same as
                // the property it feeds.
                CustomerDefaultSettingsValue.Module.ModifyValue(
                    "SelectionBasketWidth", ref m_selectionBasketWidth);
                CustomerDefaultSettingsValue.Module.ModifyValue(
                    "NavigationPanelSizeScale", ref m_navigationPanelSizeScale);
                CustomerDefaultSettingsValue.Module.ModifyValue(
                    "ShowOrderNumbersInBasket", ref m_showOrderNumbersInBasket);
                CustomerDefaultSettingsValue.Module.ModifyValue(
                    "ExplorerIsFront", ref m_explorerIsFront);
                CustomerDefaultSettingsValue.Module.ModifyValue(
                    "BasketBrowserIsFront", ref m_basketBrowserIsFront);
            }
        }

        /// <summary>
        /// Created once by the static field initializer when the type is first initialized.
        /// Instance returns this same object on every call, so all code that goes through Instance
        /// shares one set of values. A ModuleProperties made with new is a separate object, and its
        /// values are not seen through Instance.
        /// </summary>
        static ModuleProperties m_instance = new ModuleProperties();
        public static ModuleProperties Instance
        {
            get
            {
                return m_instance;
            }
        }


        /// <summary>
        /// Starts false, as every bool field and bool auto-property here does, until a setter or
        /// ApplyCustomerDefaultSettings changes it.
        /// </summary>
        bool m_isShowNavigationPanelIn2DView;
        /// <summary>
        /// The 2D and 3D flags use separate fields, so turning the panel on in one view leaves the
        /// other view's flag as it was.
        /// </summary>
        [SettingsTypeAttribute(PriteZaSettingsType.CurrentSelection)]
        public bool ShowNavigationPanelIn2DView
        {
            get { return m_isShowNavigationPanelIn2DView; }
            set
            {
                m_isShowNavigationPanelIn2DView = value;
            }
        }


        bool m_isShowNavigationPanelIn3DView;
        [SettingsTypeAttribute(PriteZaSettingsType.CurrentSelection)]
        public bool ShowNavigationPanelIn3DView
        {
            get { return m_isShowNavigationPanelIn3DView; }
            set
            {
                m_isShowNavigationPanelIn3DView = value;
            }
        }


        Point m_navigationPanelPosition;
        /// <summary>
        /// The setter stores the Point exactly as given. Here, as with the other CompensateDPI
        /// properties, the marker is only an attribute, and no scaling happens in this class.
        /// </summary>
        [SettingsTypeAttribute(PriteZaSettingsType.UI)]
        [CompensateDPI]
        public Point NavigationPanelPosition
        {
            get { return m_navigationPanelPosition; }
            set
            {
                m_navigationPanelPosition = value;
            }
        }


        Size m_navigationPanelSize;
        /// <summary>
        /// Unlike NavigationPanelPosition above, this size carries no CompensateDPI marker. The
        /// setter keeps the Size as given, and the field starts as Size.Empty (0 by 0).
        /// </summary>
        [SettingsTypeAttribute(PriteZaSettingsType.UI)]
        public Size NavigationPanelSize
        {
            get { return m_navigationPanelSize; }
            set
            {
                m_navigationPanelSize = value;
            }
        }


        /// <summary>
        /// This is an auto-property with no named field. Because of that,
        /// ApplyCustomerDefaultSettings could not hand it to ModifyValue by ref the way it does the
        /// field-backed values.
        /// </summary>
        [SettingsTypeAttribute(PriteZaSettingsType.CurrentSelection)]
        public NavigationPanelDockType NavigationPanelDockType { get; set; }

        /// <summary>
        /// This is one of the five fields ApplyCustomerDefaultSettings may overwrite. As a float it
        /// keeps fractional scales such as 0.75, and it reads 0 until something sets it.
        /// </summary>
        float m_navigationPanelSizeScale;
        [SettingsTypeAttribute(PriteZaSettingsType.Settings)]
        public float NavigationPanelSizeScale
        {
            get { return m_navigationPanelSizeScale; }
            set { m_navigationPanelSizeScale = value; }
        }


        /// <summary>
        /// This and the next two splitter positions use separate int fields, all tagged UI and
        /// CompensateDPI. Moving one splitter value never changes the others.
        /// </summary>
        int m_splitterLeftRightPosition;
        [SettingsTypeAttribute(PriteZaSettingsType.UI)]
        [CompensateDPI]
        public int SplitterLeftRightPosition
        {
			get { return m_splitterLeftRightPosition; }
			set
			{
				m_splitterLeftRightPosition = value;
			}
        }


        int m_splitterProjectFoldersPosition;
        [SettingsTypeAttribute(PriteZaSettingsType.UI)]
        [CompensateDPI]
        public int SplitterProjectFoldersPosition
        {
            get { return m_splitterProjectFoldersPosition; }
            set
            {
                m_splitterProjectFoldersPosition = value;
            }
        }


        int m_splitterProjectsRightPosition;
        [SettingsTypeAttribute(PriteZaSettingsType.UI)]
        [CompensateDPI]
        public int SplitterProjectsRightPosition
        {
            get { return m_splitterProjectsRightPosition; }
            set
            {
                m_splitterProjectsRightPosition = value;
            }
        }


        /// <summary>
        /// LastUsingResolution and LastUsingRenderer hold bare ints. Nothing here ties them to a
        /// list or range, and each reads 0 until set.
        /// </summary>
        int m_lastUsingResolution;
        [SettingsTypeAttribute(PriteZaSettingsType.CurrentSelection)]
        public int LastUsingResolution
        {
            get
            {
                return m_lastUsingResolution;
            }
            set
            {
                m_lastUsingResolution = value;
            }
        }


        int m_lastUsingRenderer;
        [SettingsTypeAttribute(PriteZaSettingsType.CurrentSelection)]
        public int LastUsingRenderer
        {
            get 
            {
                return m_lastUsingRenderer;
            }
            set
            {
                m_lastUsingRenderer = value;
            }
        }


        /// <summary>
        /// ApplyCustomerDefaultSettings can overwrite this field directly through ModifyValue, so a
        /// customer default bypasses this setter.
        /// </summary>
        int m_selectionBasketWidth;
        [SettingsTypeAttribute(PriteZaSettingsType.UI)]
        [CompensateDPI]
        public int SelectionBasketWidth
        {
            get { return m_selectionBasketWidth; }
            set
            {
                m_selectionBasketWidth = value;
            }
        }


        /// <summary>
        /// Basket visibility is in the Settings category, while the basket width above is in UI, so
        /// the two values are grouped differently by their attributes.
        /// </summary>
        bool m_showSelectionBasket;
        [SettingsTypeAttribute(PriteZaSettingsType.Settings)]
        public bool ShowSelectionBasket
        {
            get { return m_showSelectionBasket; }
            set
            {
                m_showSelectionBasket = value;
            }
        }


        //Список сортировки проектов
        ProjectListSortModes m_projectListSortMode;
        /// <summary>
        /// ProjectsSortMode and MediaSortMode share the ProjectListSortModes type but have their
        /// own fields, so changing one sort order leaves the other alone.
        /// </summary>
        [SettingsTypeAttribute(PriteZaSettingsType.CurrentSelection)]
        public ProjectListSortModes ProjectsSortMode
        {
            get { return m_projectListSortMode; }
            set
            {
                m_projectListSortMode = value;
            }
        }

        [SettingsTypeAttribute(PriteZaSettingsType.CurrentSelection)]
        public ProjectListSortModes MediaSortMode
        {
            get { return m_mediaListSortMode; }
            set
            {
                m_mediaListSortMode = value;
            }
        }

        /// <summary>
        /// This backing field for MediaSortMode comes after its property. In C# the order of field
        /// declarations does not affect which member the property uses.
        /// </summary>
        ProjectListSortModes m_mediaListSortMode;

        /// <summary>
        /// The list view mode is stored as given. Its default is the ImageListViewMode member whose
        /// value is 0.
        /// </summary>
        ImageListViewMode m_viewMode;
        [SettingsTypeAttribute(PriteZaSettingsType.UI)]
        public ImageListViewMode ViewMode
        {
			get { return m_viewMode; }
			set
			{
				m_viewMode = value;
			}
        }


        /// <summary>
        /// The code is a string with no format or length check, and it is null until set. It is one
        /// of six properties tagged UserSensitiveInfo, along with SideBrowserVisibleItemsSettings,
        /// CachedPTLicense, UriGetAppClientID, UriGetBasketByAppClientID and
        /// UpdatesMangerBrowserMode.
        /// </summary>
        private string m_parquetActivationCode;
        [SettingsTypeAttribute(PriteZaSettingsType.UserSensitiveInfo)]
        public string ParquetActivationCode
        {
            get
            {
                return m_parquetActivationCode;
            }
            set
            {
                m_parquetActivationCode = value;
            }
        }


        bool m_isAutoRotate;
        [SettingsTypeAttribute(PriteZaSettingsType.Settings)]
        public bool AutoRotate
        {
            get { return m_isAutoRotate; }
            set
            {
                m_isAutoRotate = value;
            }
        }

        /// <summary>
        /// This backing field for UploadBufferSize accepts any int, including 0 or a negative
        /// number, and the getter returns it unchanged.
        /// </summary>
        int m_uloadBufferSize;
        [SettingsTypeAttribute(PriteZaSettingsType.Settings)]
        public int UploadBufferSize
        {
            get { return m_uloadBufferSize; }
            set
            {
                m_uloadBufferSize = value;
            }
        }

        /// <summary>
        /// The basket thumbnail size starts as Size.Empty (0 by 0) until set. Like the other
        /// thumbnail and form sizes, it is stored without clamping.
        /// </summary>
        Size m_currentBasketThumbSize;
        [SettingsTypeAttribute(PriteZaSettingsType.UI)]
        [CompensateDPI]
        public Size CurrentBasketThumbSize
        {
            get { return m_currentBasketThumbSize; }
            set
            {
                m_currentBasketThumbSize = value;
            }
        }


        /// <summary>
        /// ApplyCustomerDefaultSettings may overwrite this field by ref, so a customer default can
        /// replace the value even when CurrentSelection state has set it.
        /// </summary>
        bool m_showOrderNumbersInBasket;
        [SettingsTypeAttribute(PriteZaSettingsType.CurrentSelection)]
        public bool ShowOrderNumbersInBasket
        {
            get { return m_showOrderNumbersInBasket; }
            set { m_showOrderNumbersInBasket = value; }
        }


        /// <summary>
        /// The explorer's size, location, undocked flag and front flag are four independent values.
        /// Setting one does not update or check the others.
        /// </summary>
        Size m_explorerFormSize;
        [SettingsTypeAttribute(PriteZaSettingsType.UI)]
        [CompensateDPI]
        public Size ExplorerFormSize
        {
            get { return m_explorerFormSize; }
            set { m_explorerFormSize = value; }
        }
        Point m_explorerFormLocation;
        [SettingsTypeAttribute(PriteZaSettingsType.UI)]
        [CompensateDPI]
        public Point ExplorerFormLocation
        {
            get { return m_explorerFormLocation; }
            set { m_explorerFormLocation = value; }
        }

        bool m_explorerIsUndocked;
        [SettingsTypeAttribute(PriteZaSettingsType.Settings)]
        public bool ExplorerIsUndocked
        {
            get { return m_explorerIsUndocked; }
            set { m_explorerIsUndocked = value; }
        }

        /// <summary>
        /// ApplyCustomerDefaultSettings may overwrite this field by ref, just like
        /// BasketBrowserIsFront further down.
        /// </summary>
        bool m_explorerIsFront;
        [SettingsTypeAttribute(PriteZaSettingsType.Settings)]
        public bool ExplorerIsFront
        {
            get { return m_explorerIsFront; }
            set { m_explorerIsFront = value; }
        }

        bool m_explorerSelectorAutoChangeMode;
        [SettingsTypeAttribute(PriteZaSettingsType.Settings)]
        public bool ExplorerSelectorAutoChangeMode
        {
            get { return m_explorerSelectorAutoChangeMode; }
            set 
            { 
                m_explorerSelectorAutoChangeMode = value;
            }
        }

        /// <summary>
        /// The basket browser has the same group as the explorer: a size, a location, an undocked
        /// flag and a front flag, each stored on its own.
        /// </summary>
        Size m_basketBrowserFormSize;
        [SettingsTypeAttribute(PriteZaSettingsType.UI)]
        [CompensateDPI]
        public Size BasketBrowserFormSize
        {
            get { return m_basketBrowserFormSize; }
            set { m_basketBrowserFormSize = value; }
        }
        Point m_basketBrowserFormLocation;
        [SettingsTypeAttribute(PriteZaSettingsType.UI)]
        [CompensateDPI]
        public Point BasketBrowserFormLocation
        {
            get { return m_basketBrowserFormLocation; }
            set { m_basketBrowserFormLocation = value; }
        }
        bool m_basketBrowserIsUndocked;
        [SettingsTypeAttribute(PriteZaSettingsType.Settings)]
        public bool BasketBrowserIsUndocked
        {
            get { return m_basketBrowserIsUndocked; }
            set { m_basketBrowserIsUndocked = value; }
        }

        /// <summary>
        /// ApplyCustomerDefaultSettings may overwrite this field by ref, so customer defaults can
        /// decide which browser starts in front.
        /// </summary>
        bool m_basketBrowserIsFront;
        [SettingsTypeAttribute(PriteZaSettingsType.Settings)]
        public bool BasketBrowserIsFront
        {
            get { return m_basketBrowserIsFront; }
            set { m_basketBrowserIsFront = value; }
        }


        bool m_uploadAllDataOfProject;
        [SettingsTypeAttribute(PriteZaSettingsType.Settings)]
        public bool UploadAllDataOfProject
        {
            get { return m_uploadAllDataOfProject; }
            set { m_uploadAllDataOfProject = value; }
        }
        
        /// <summary>
        /// The geometry for each project dialog is kept as one opaque string. This class neither
        /// parses nor checks it, and it is null until set.
        /// </summary>
        string m_openProjectFormGeometrySettings;
        [SettingsTypeAttribute(PriteZaSettingsType.UI)]
        public string OpenProjectFormGeometrySettings
        {
            get { return m_openProjectFormGeometrySettings; }
            set { m_openProjectFormGeometrySettings = value; }
        }
        string m_saveProjectFormGeometrySettings;
        [SettingsTypeAttribute(PriteZaSettingsType.UI)]
        public string SaveProjectFormGeometrySettings
        {
            get { return m_saveProjectFormGeometrySettings; }
            set { m_saveProjectFormGeometrySettings = value; }
        }

        /// <summary>
        /// The selected databases are held in one string, and the current database type is a
        /// separate int. Both are Internal, and nothing here keeps them in step.
        /// </summary>
        string m_basketBrowserSelectedDatabases;
        [SettingsTypeAttribute(PriteZaSettingsType.Internal)]
        public string BasketBrowserSelectedDatabases
        {
            get { return m_basketBrowserSelectedDatabases; }
            set { m_basketBrowserSelectedDatabases = value; }
        }
        int m_basketBrowserCurrentDatabaseTypeID;
        [SettingsTypeAttribute(PriteZaSettingsType.Internal)]
        public int BasketBrowserCurrentDatabaseTypeID
        {
            get { return m_basketBrowserCurrentDatabaseTypeID; }
            set { m_basketBrowserCurrentDatabaseTypeID = value; }
        }

        bool m_basketBrowserAutoChangeMode;
        [SettingsTypeAttribute(PriteZaSettingsType.Settings)]
        public bool BasketBrowserAutoChangeMode
        {
            get { return m_basketBrowserAutoChangeMode; }
            set { m_basketBrowserAutoChangeMode = value; }
        }

        /// <summary>
        /// The material browser thumbnail size and its two splitter positions below are stored
        /// independently of the basket and project equivalents.
        /// </summary>
        Size m_currentMaterialBrowserThumbSize;
        [SettingsTypeAttribute(PriteZaSettingsType.UI)]
        [CompensateDPI]
        public Size CurrentMaterialBrowserThumbSize
        {
            get { return m_currentMaterialBrowserThumbSize; }
            set { m_currentMaterialBrowserThumbSize = value; }
        }

        int m_materialBrowserSplitterLeftPosition;
        [SettingsTypeAttribute(PriteZaSettingsType.UI)]
        [CompensateDPI]
        public int MaterialBrowserSplitterLeftPosition
        {
            get { return m_materialBrowserSplitterLeftPosition; }
            set
            {
                m_materialBrowserSplitterLeftPosition = value;
            }
        }

        int m_materialBrowserSplitterPreviewPosition;
        [SettingsTypeAttribute(PriteZaSettingsType.UI)]
        [CompensateDPI]
        public int MaterialBrowserSplitterPreviewPosition
        {
            get { return m_materialBrowserSplitterPreviewPosition; }
            set
            {
                m_materialBrowserSplitterPreviewPosition = value;
            }
        }

        /// <summary>
        /// The page size starts at 0, and no lower bound is applied here, so readers can see 0
        /// before a value is loaded or assigned.
        /// </summary>
        int m_countMaterialObjectToShowPerPage;
        [SettingsTypeAttribute(PriteZaSettingsType.Settings)]
        public int CountMaterialObjectToShowPerPage
        {
            get { return m_countMaterialObjectToShowPerPage; }
            set
            {
                m_countMaterialObjectToShowPerPage = value;
            }
        }

        /// <summary>
        /// DownloadTileMapsOnDemand is the only property in this class that also carries
        /// ExportProperty.
        /// </summary>
        [SettingsTypeAttribute(PriteZaSettingsType.CurrentSelection)]
        [ExportProperty]
        public bool DownloadTileMapsOnDemand { get; set; }
        /// <summary>
        /// The timeout is a plain int. This class applies no unit or range to it.
        /// </summary>
        [SettingsTypeAttribute(PriteZaSettingsType.Settings)]
        public int TimeoutForIntallUpdate { get; set; }
        /// <summary>
        /// Процент новых (VMaps) плиток при которых необходимо устанавливать полноценное обновление
        /// </summary>
        [SettingsTypeAttribute(PriteZaSettingsType.Settings)]
        public int PercentageNewTilesToSwitchInstallFullUpdate { get; set; } 
        /// <summary>
        /// Like the percentage above, this int is stored with no range check, so values outside
        /// 0–100 are kept exactly as written.
        /// </summary>
        [SettingsTypeAttribute(PriteZaSettingsType.Settings)]
        public int PercentageTilesMapsErors { get; set; } 

        /// <summary>
        /// The update-check mode uses a fully qualified enum type from the online updates schedule
        /// namespace. The hour below is a separate bare int, and values outside 0–23 are not
        /// rejected here.
        /// </summary>
        Priteza.MiroTo.OnlineServices.Updates.Schedule.CheckInternetUpdatesModes m_checkInternetUpdatesMode;
        [SettingsTypeAttribute(PriteZaSettingsType.CurrentSelection)]
        public Priteza.MiroTo.OnlineServices.Updates.Schedule.CheckInternetUpdatesModes CheckInternetUpdatesMode
        {
            get{ return m_checkInternetUpdatesMode;}
            set{ m_checkInternetUpdatesMode = value;}
        }
        [SettingsTypeAttribute(PriteZaSettingsType.CurrentSelection)]
        public int CheckInternetUpdatesHour { get; set; }

        [SettingsTypeAttribute(PriteZaSettingsType.CurrentSelection)]
        public bool EnableVrForPanoramas { get; set; } 

        /// <summary>
        /// This property is read-only and recomputed on every get by passing the fixed base 270 to
        /// DpiCompensateHelper.CompensateDpi. It has no field and no setter, so nothing can store a
        /// different width through it. It also carries CompensateDPI like the stored widths.
        /// </summary>
        [SettingsTypeAttribute(PriteZaSettingsType.UI)]
        [CompensateDPI]
        public int ConsultationModeSideBrowserWidth
        {
            get
            {
                return DpiCompensateHelper.CompensateDpi(270);
            }
        }

        /// <summary>
        /// There is no field here. Both get and set go to
        /// SideBrowserSettings.Instance.SideBrowserItemsSettings, so writing through this property
        /// changes that singleton, and reads reflect whatever it currently holds.
        /// </summary>
        [SettingsTypeAttribute(PriteZaSettingsType.UserSensitiveInfo)]
        public string SideBrowserVisibleItemsSettings
        {
            get { return Priteza.MiroTo.BasketBrowser.SideBrowserSettings.Instance.SideBrowserItemsSettings; }
            set 
            { 
                Priteza.MiroTo.BasketBrowser.SideBrowserSettings.Instance.SideBrowserItemsSettings = value; 
            }
        }

        [SettingsTypeAttribute(PriteZaSettingsType.UI)]
        public bool ShowSideBrowserFiltersPanel { get; set; }

        /// <summary>
        /// The project thumbnail sizes, unlike the basket and material browser ones, carry no
        /// CompensateDPI marker. They start as Size.Empty.
        /// </summary>
        Size m_projectThumbnailSize;
        [SettingsTypeAttribute(PriteZaSettingsType.UI)]
        public Size ProjectThumbnailSize
        {
            get { return m_projectThumbnailSize; }
            set
            {
                m_projectThumbnailSize = value;
            }
        }

        Size m_projectPreviewThumbnailSize;
        [SettingsTypeAttribute(PriteZaSettingsType.UI)]
        public Size ProjectPreviewThumbnailSize
        {
            get { return m_projectPreviewThumbnailSize; }
            set
            {
                m_projectPreviewThumbnailSize = value;
            }
        }

        /// <summary>
        /// The cached license is a string that is stored as given and is null until set. It is
        /// tagged UserSensitiveInfo.
        /// </summary>
        string m_cachedPTLicense;
        [SettingsTypeAttribute(PriteZaSettingsType.UserSensitiveInfo)]
        public string CachedPTLicense
        {
            get { return m_cachedPTLicense; }
            set { m_cachedPTLicense = value; }
        }

        [SettingsTypeAttribute(PriteZaSettingsType.Settings)]
        public bool PriteZaUITipFormFullSize { get; set; }

        /// <summary>
        /// The two client-ID URIs are UserSensitiveInfo, while the tile and sanitary object URIs
        /// below are Settings. Each is a plain string with no URI parsing here.
        /// </summary>
        [SettingsTypeAttribute(PriteZaSettingsType.UserSensitiveInfo)]
        public string UriGetAppClientID { get; set;}


        [SettingsTypeAttribute(PriteZaSettingsType.UserSensitiveInfo)]
        public string UriGetBasketByAppClientID { get; set; }

        [SettingsTypeAttribute(PriteZaSettingsType.Settings)]
        public string UriGetTileObjectById { get; set; }

        [SettingsTypeAttribute(PriteZaSettingsType.Settings)]
        public string UriGetSanitaryObjectById { get; set; }

        /// <summary>
        /// The updates manager browser mode is an enum tagged UserSensitiveInfo rather than
        /// CurrentSelection like the extended-info flag that follows.
        /// </summary>
        [SettingsTypeAttribute(PriteZaSettingsType.UserSensitiveInfo)]
        public Priteza.MiroTo.OnlineServices.Updates.UpdateMangerBrowserModes UpdatesMangerBrowserMode { get; set; }

        [SettingsTypeAttribute(PriteZaSettingsType.CurrentSelection)]
        public bool ShowExtendedInfoInUpdatesManger { get; set; }

        /// <summary>
        /// The material browser sort order uses MaterialBrowserSortModes, a different enum from the
        /// project and media sort modes above.
        /// </summary>
        [SettingsTypeAttribute(PriteZaSettingsType.CurrentSelection)]
        public MaterialBrowserSortModes MaterialBrowserSortMode { get; set; }

        //PRINT
        [SettingsTypeAttribute(PriteZaSettingsType.CurrentSelection)]
        public bool PrintOneItemOnPage { get; set; }

        /// <summary>
        /// The QR image size is an auto-property Size that starts at Size.Empty. Like the print
        /// margins, it is a CurrentSelection value with no DPI marker.
        /// </summary>
        [SettingsTypeAttribute(PriteZaSettingsType.CurrentSelection)]
        public Size PrintQRCodeImageSize { get; set; }

        /// <summary>
        /// The horizontal and vertical print margins are bare ints. Nothing here rejects negative
        /// spacing.
        /// </summary>
        [SettingsTypeAttribute(PriteZaSettingsType.CurrentSelection)]
        public int PrintHorizontalMarginBetweenItems { get; set; }

        [SettingsTypeAttribute(PriteZaSettingsType.CurrentSelection)]
        public int PrintVerticalMarginBetweenItems { get; set; }

        [SettingsTypeAttribute(PriteZaSettingsType.CurrentSelection)]
        public bool PrintHorizontalOrientation { get; set; }

        [SettingsTypeAttribute(PriteZaSettingsType.CurrentSelection)]
        public bool PrintQRcode { get; set; }

        [SettingsTypeAttribute(PriteZaSettingsType.CurrentSelection)]
        public bool UseOrderNumberForSaniQrCode { get; set; }

        /// <summary>
        /// The QR description text is a string that can be null or empty. This class does not check
        /// it.
        /// </summary>
        [SettingsTypeAttribute(PriteZaSettingsType.CurrentSelection)]
        public string QrCodeDescriptionString { get; set; }

        [SettingsTypeAttribute(PriteZaSettingsType.CurrentSelection)]
        public bool IncludeURLToQrCOde { get; set; }

        /// <summary>
        /// The base app URI and the app URI for QR baskets are separate Settings strings, and
        /// nothing here combines or validates them.
        /// </summary>
        [SettingsTypeAttribute(PriteZaSettingsType.Settings)]
        public string QrBasketBaseAppUri { get; set; }

        [SettingsTypeAttribute(PriteZaSettingsType.Settings)]
        public string QrBasketAppUri { get; set; }

        /// <summary>
        /// The visible configurator columns are kept as one string, while CurrentConfiguratorColumn
        /// further down is a typed ConfiguratorColumns value in a different category.
        /// </summary>
        [SettingsTypeAttribute(PriteZaSettingsType.CurrentSelection)]
        public string VisibleConfiguratorColumns { get; set; }

        [SettingsTypeAttribute(PriteZaSettingsType.UI)]
        public int ConfiguratorPanelsWidth { get; set; }

        [SettingsTypeAttribute(PriteZaSettingsType.CurrentSelection)]
        public bool ConfiguratorAutoWidth { get; set; } 

        /// <summary>
        /// The configuration and production list item sizes are opaque UI strings with no parsing
        /// here.
        /// </summary>
        [SettingsTypeAttribute(PriteZaSettingsType.UI)]
        public string ConfigurationListItemsSizes { get; set; }

        [SettingsTypeAttribute(PriteZaSettingsType.UI)]
        public string ProductionListItemsSizes { get; set; } 

        [SettingsTypeAttribute(PriteZaSettingsType.CurrentSelection)]
        public bool ConfiguratorAutoApply { get; set; }

        /// <summary>
        /// The photo tuning watermark, copied here from the user settings by the preferences form.
        /// </summary>
        [SettingsTypeAttribute(PriteZaSettingsType.Settings)]
        public string WatermarkFilename { get; set; }

        /// <summary>
        /// The watermark position is an enum in the Settings category. It defaults to the
        /// WatermarkPositions member with value 0.
        /// </summary>
        [SettingsTypeAttribute(PriteZaSettingsType.Settings)]
        public WatermarkPositions WatermarkPosition { get; set; }

        /// <summary>
        /// Read by the preferences form into its spline animation check box.
        /// </summary>
        [SettingsTypeAttribute(PriteZaSettingsType.Settings)]
        public bool EnableSplineAnimation { get; set; }
        [SettingsTypeAttribute(PriteZaSettingsType.Settings)]
        public string ElgnodIDs{ get; set; }

        [SettingsTypeAttribute(PriteZaSettingsType.Settings)]
        public bool KcolbTnerrucnocOnisses { get; set; }

        [SettingsTypeAttribute(PriteZaSettingsType.Settings)]
        public string LastClosedWelcomeScreenInfoID { get; set; }

        [SettingsTypeAttribute(PriteZaSettingsType.CurrentSelection)]
        public bool GenerateCompositionPreviewsAutomatically { get; set; }

        /// <summary>
        /// This property's type is the enum nested in ConfiguratorForm, so ModuleProperties depends
        /// on that form type.
        /// </summary>
        [SettingsTypeAttribute(PriteZaSettingsType.CurrentSelection)]
        public ConfiguratorForm.WorckModes SelectedConfiguratorWorckMode { get; set; }

        [SettingsTypeAttribute(PriteZaSettingsType.Settings)]
        public ConfiguratorColumns CurrentConfiguratorColumn { get; set; }

        [SettingsTypeAttribute(PriteZaSettingsType.UI)]
        public string ConfiguratorColumnWidth { get; set; }

        /// <summary>
        /// The three AllInOne splitter positions are UI auto-properties without CompensateDPI,
        /// unlike the earlier field-backed splitters.
        /// </summary>
        [SettingsTypeAttribute(PriteZaSettingsType.UI)]
        public int AllInOneSpliterPosition{get;set;}

        [SettingsTypeAttribute(PriteZaSettingsType.UI)]
        public int AllInOneSanitarySpliterPosition { get; set; }

        [SettingsTypeAttribute(PriteZaSettingsType.UI)]
        public int AllInOneTileSpliterPosition { get; set; }

        /// <summary>
        /// The side browser form size is field-backed and carries CompensateDPI. It starts as
        /// Size.Empty.
        /// </summary>
        Size m_objectSideBrowserFormSize;
        [SettingsTypeAttribute(PriteZaSettingsType.UI)]
        [CompensateDPI]
        public Size ObjectSideBrowserFormSize
        {
            get { return m_objectSideBrowserFormSize; }
            set { m_objectSideBrowserFormSize = value; }
        }
        
        /// <summary>
        /// Like the other settings in this category, these Priteza360 values are left out of
        /// customer defaults.
        /// </summary>
        [SettingsTypeAttribute(PriteZaSettingsType.Internal)]
        public int Priteza360CurrentPrivacyType{get;set;}

        /// <summary>
        /// The album ID is an Internal int that reads 0 until set.
        /// </summary>
        [SettingsTypeAttribute(PriteZaSettingsType.Internal)]
        public int Priteza360CurrentAlbumID { get; set; }

        /// <summary>
        /// The height used when the navigation panel is docked right is separate from
        /// NavigationPanelSize. It is marked CompensateDPI, and that size is not.
        /// </summary>
        int m_navigationPanelDockRightHeight;
        [SettingsTypeAttribute(PriteZaSettingsType.UI)]
        [CompensateDPI]
        public int NavigationPanelDockRightHeight
        {
            get { return m_navigationPanelDockRightHeight; }
            set { m_navigationPanelDockRightHeight = value; }
        }

        /// <summary>
        /// The album sorting is an Internal string, null until set. Its format is up to whoever
        /// writes it.
        /// </summary>
        string m_userAlbumsSorting;
        [SettingsTypeAttribute(PriteZaSettingsType.Internal)]
        public string UserAlbumsSorting
        {
            get { return m_userAlbumsSorting; }
            set { m_userAlbumsSorting = value; }
        }

        bool m_animateViewpointsInSidebrowser;
        [SettingsTypeAttribute(PriteZaSettingsType.CurrentSelection)]
        public bool AnimateViewpointsInSidebrowser
        {
            get { return m_animateViewpointsInSidebrowser; }
            set { m_animateViewpointsInSidebrowser = value; }
        }

        /// <summary>
        /// UltimateProjectsSamplePath is the only property in the Pathes category. The path is
        /// stored as given and is not checked for existence.
        /// </summary>
        string m_ultimateProjectsSamplePath;
        [SettingsTypeAttribute(PriteZaSettingsType.Pathes)]
        public string UltimateProjectsSamplePath
        {
            get { return m_ultimateProjectsSamplePath; }
            set
            {
                m_ultimateProjectsSamplePath = value;
            }
        }

        /// <summary>
        /// The projects-per-page count starts at 0, and no lower bound is applied here, just as
        /// with the material page size.
        /// </summary>
        int m_countProjectsToShowPerPage;
        [SettingsTypeAttribute(PriteZaSettingsType.Settings)]
        public int CountProjectsToShowPerPage
        {
            get { return m_countProjectsToShowPerPage; }
            set
            {
                m_countProjectsToShowPerPage = value;
            }
        }

        string m_selectedSideBrowserSettingsID;
        [SettingsTypeAttribute(PriteZaSettingsType.Internal)]
        public string SelectedSideBrowserSettingsID
        {
            get { return m_selectedSideBrowserSettingsID; }
            set
            {
                m_selectedSideBrowserSettingsID = value;
            }
        }

        /// <summary>
        /// Despite being a show flag, this value is a string in the Internal category, stored
        /// without conversion.
        /// </summary>
        string m_showLandingItemsInSideBrowser;
        [SettingsTypeAttribute(PriteZaSettingsType.Internal)]
        public string ShowLandingItemsInSideBrowser
        {
            get { return m_showLandingItemsInSideBrowser; }
            set
            {
                m_showLandingItemsInSideBrowser = value;
            }
        }

        /// <summary>
        /// Only the number is stored here. Any incrementing is done by whoever reads and writes the
        /// property.
        /// </summary>
        [SettingsTypeAttribute(PriteZaSettingsType.Settings)]
        public int CountKitchenSelectorButtonClick { get; set; }

        [SettingsTypeAttribute(PriteZaSettingsType.CurrentSelection)]
        public int CountObjectToShowPerPageInSideBrowser { get; set; }


        /// <summary>
        /// The viewer and sanitary template versions are longs in the Settings category. Each reads
        /// 0 until set.
        /// </summary>
        [SettingsTypeAttribute(PriteZaSettingsType.Settings)]
        public long UnrealViewerVersion { get; set; }

        [SettingsTypeAttribute(PriteZaSettingsType.Settings)]
        public long SanitaryLayoutTemplatesVersion { get; set; }

        /// <summary>
        /// The installation ID is a Settings string that is null until set, and nothing here
        /// generates it.
        /// </summary>
        [SettingsTypeAttribute(PriteZaSettingsType.Settings)]
        public string InstallationID { get; set; }
    }
}
