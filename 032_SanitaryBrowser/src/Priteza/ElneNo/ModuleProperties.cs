/*
 * Keeps the browser's settings in a single shared instance, built by a static initializer through
 * a private constructor. Each setting is a private field with a default, plus a property marked
 * with a SettingsType scope of User, Machine, Application or Default, and several also carry
 * CompensateDPI. Building the instance runs all instance field initializers first, so the DPI
 * helper and PritezaSettings are called at that moment. The constructor then calls
 * RefreshCustomerSettings, which may replace the page size from customer defaults. Selection
 * strings start as NoValueMarker, and ResolveObjectListViewBackColor turns the -1 colour value
 * into the skin's colour.
 */
using System;

namespace Priteza.ElneNo
{
    public class ModuleProperties
    {
        /// <summary>
        /// Initial value of CurrentDB, CurrentIDMDB, CurrentGroupname, CurrentType and
        /// CurrentObject while nothing has been chosen. A check for no selection therefore compares
        /// with this constant, not with null or an empty string.
        /// </summary>
        public const string NoValueMarker = "-";
        /// <summary>
        /// Private, so the static Instance is the only object. By the time this body runs, every
        /// field below already holds its initial value, including countObjectToShowPerPage at 200.
        /// </summary>
        private ModuleProperties()
        {
            RefreshCustomerSettings();
        }
        /// <summary>
        /// Public, so it can run again after construction. Each call starts from the field's
        /// current value, not from 200.
        /// </summary>
        public void RefreshCustomerSettings()
        {
            // Casting to object makes this a plain reference test that bypasses any overloaded !=
            // operator. Without a module settings object, the page size keeps its current value.
            if ((object)Priteza.Framework.Settings.CustomerDefaultSettingsValue.Module != null)
            {
                // The backing field is passed by ref under the key
                // "CountObjectToShowPerPageSanitaryBrowser". ModifyValue can therefore overwrite
                // it directly, without going through the property setter.
                Priteza.Framework.Settings.CustomerDefaultSettingsValue.Module.ModifyValue("CountObjectToShowPerPageSanitaryBrowser", ref countObjectToShowPerPage);
            }
        }
        /// <summary>
        /// This initializer runs before the other instance field initializers. Those initializers
        /// call DpiCompensateHelper and PritezaSettings, so those classes must be usable as soon
        /// as this type is first touched.
        /// </summary>
        private static readonly ModuleProperties instance = new ModuleProperties();
        /// <summary>
        /// Returns the one instance built by the static initializer above.
        /// </summary>
        public static ModuleProperties Instance { get { return instance; } }
        /// <summary>
        /// The default of 300 is passed through CompensateDpi once, when the instance is created,
        /// so it does not follow a DPI change made afterwards.
        /// </summary>
        private Int32 browserMainSplitterPosition = Priteza.Framework.Util.DpiCompensateHelper.CompensateDpi(300);
        [Priteza.Framework.Module.CompensateDPI()]
        [Priteza.Framework.Settings.SettingsType(
            Priteza.Framework.Settings.PriteZaSettingsType.User)]
        public Int32 BrowserMainSplitterPosition
        {
            get { return browserMainSplitterPosition; }
            set { browserMainSplitterPosition = value; }
        }
        /// <summary>
        /// Scaled the same way as the main splitter position, from a base of 230.
        /// </summary>
        private Int32 browserPreviewSplitterPosition = Priteza.Framework.Util.DpiCompensateHelper.CompensateDpi(230);
        [Priteza.Framework.Module.CompensateDPI()]
        [Priteza.Framework.Settings.SettingsType(
            Priteza.Framework.Settings.PriteZaSettingsType.User)]
        public Int32 BrowserPreviewSplitterPosition
        {
            get { return browserPreviewSplitterPosition; }
            set { browserPreviewSplitterPosition = value; }
        }
        /// <summary>
        /// The path is built once, when the singleton is created, by appending the file name to
        /// DrametroDatabasePath. If that path changes later, this value is not rebuilt.
        /// DrametroDatabasePath must already end with a separator, because a plain concatenation adds
        /// none.
        /// </summary>
        private String pathToDrametroObjectConnectionDB = Priteza.Framework.Get.PritezaSettings.DrametroDatabasePath + "DrametroObjectConnection.mdb";
        [Priteza.Framework.Settings.SettingsType(
            Priteza.Framework.Settings.PriteZaSettingsType.Application)]
        public String PathToDrametroObjectConnectionDB
        {
            get { return pathToDrametroObjectConnectionDB; }
            set { pathToDrametroObjectConnectionDB = value; }
        }
        /// <summary>
        /// Uses Machine scope, unlike CurrentGroupname and CurrentType, which are Application
        /// settings.
        /// </summary>
        private String currentDB = NoValueMarker;
        [Priteza.Framework.Settings.SettingsType(
            Priteza.Framework.Settings.PriteZaSettingsType.Machine)]
        public String CurrentDB
        {
            get { return currentDB; }
            set { currentDB = value; }
        }

        private String currentIDMDB = NoValueMarker;
        [Priteza.Framework.Settings.SettingsType(
            Priteza.Framework.Settings.PriteZaSettingsType.Machine)]
        public String CurrentIDMDB
        {
            get { return currentIDMDB; }
            set { currentIDMDB = value; }
        }

        
        private String currentGroupname = NoValueMarker;
        [Priteza.Framework.Settings.SettingsType(
            Priteza.Framework.Settings.PriteZaSettingsType.Application)]
        public String CurrentGroupname
        {
            get { return currentGroupname; }
            set { currentGroupname = value; }
        }
        private String currentType = NoValueMarker;
        [Priteza.Framework.Settings.SettingsType(
            Priteza.Framework.Settings.PriteZaSettingsType.Application)]
        public String CurrentType
        {
            get { return currentType; }
            set { currentType = value; }
        }
        /// <summary>
        /// Uses Machine scope, like CurrentDB and CurrentIDMDB.
        /// </summary>
        private String currentObject = NoValueMarker;
        [Priteza.Framework.Settings.SettingsType(
            Priteza.Framework.Settings.PriteZaSettingsType.Machine)]
        public String CurrentObject
        {
            get { return currentObject; }
            set { currentObject = value; }
        }

        /// <summary>
        /// The only property here that uses the Default settings scope.
        /// </summary>
        private Boolean isPreviewVisible = true;
        [Priteza.Framework.Settings.SettingsType(
            Priteza.Framework.Settings.PriteZaSettingsType.Default)]
        public Boolean IsPreviewVisible
        {
            get { return isPreviewVisible; }
            set { isPreviewVisible = value; }
        }
        /// <summary>
        /// The 70 by 70 default is scaled at creation, and the property is also marked
        /// CompensateDPI.
        /// </summary>
        private System.Drawing.Size currentThumbSize = Priteza.Framework.Util.DpiCompensateHelper.CompensateDpi(new System.Drawing.Size(70,70));
        [Priteza.Framework.Module.CompensateDPI()]
        [Priteza.Framework.Settings.SettingsType(
            Priteza.Framework.Settings.PriteZaSettingsType.User)]
        public System.Drawing.Size CurrentThumbSize
        {
            get { return currentThumbSize; }
            set { currentThumbSize = value; }
        }

        /// <summary>
        /// Scaled at creation like the thumbnail size, but this property carries no CompensateDPI
        /// attribute.
        /// </summary>
        private System.Drawing.Size currentPictureGenerationSize = Priteza.Framework.Util.DpiCompensateHelper.CompensateDpi(new System.Drawing.Size(256,256));
        [Priteza.Framework.Settings.SettingsType(
            Priteza.Framework.Settings.PriteZaSettingsType.User)]
        public System.Drawing.Size CurrentPictureGenerationSize
        {
            get { return currentPictureGenerationSize; }
            set { currentPictureGenerationSize = value; }
        }

        private Boolean overwritePicture = true;
        [Priteza.Framework.Settings.SettingsType(
           Priteza.Framework.Settings.PriteZaSettingsType.User)]
        public Boolean OverwritePicture
        {
            get { return overwritePicture; }
            set { overwritePicture = value; }
        }

        /// <summary>
        /// The unset value here is an empty string, not NoValueMarker.
        /// </summary>
        private String drametroDBConfiguration = "";
        [Priteza.Framework.Settings.SettingsType(
            Priteza.Framework.Settings.PriteZaSettingsType.Application)]
        public String DrametroDBConfiguration
        {
            get { return drametroDBConfiguration; }
            set { drametroDBConfiguration = value; }
        }

        /// <summary>
        /// Default page size. RefreshCustomerSettings can replace it during construction, before
        /// any caller reads it.
        /// </summary>
        private Int32 countObjectToShowPerPage = 200;
        [Priteza.Framework.Settings.SettingsType(
            Priteza.Framework.Settings.PriteZaSettingsType.User)]
        public Int32 CountObjectToShowPerPage
        {
            get { return countObjectToShowPerPage; }
            set { countObjectToShowPerPage = value; }
        }

        /// <summary>
        /// The mode is stored as the display text of DrametroResourceStrings.THUMBNAILS. It takes that
        /// string's value at the moment this singleton is initialized, so the result depends on
        /// whether translation has already replaced the string. Comparisons should use those same
        /// fields rather than literals.
        /// </summary>
        private string objectsListViewMode = DrametroResourceStrings.THUMBNAILS;
        [Priteza.Framework.Settings.SettingsType(
            Priteza.Framework.Settings.PriteZaSettingsType.User)]
        public string ObjectsListViewMode
        {
            get { return objectsListViewMode; }
            set { objectsListViewMode = value; }
        }
        /// <summary>
        /// Defaults to an empty string rather than NoValueMarker.
        /// </summary>
        private string brandIDForDisableDoubleSide = "";
        [Priteza.Framework.Settings.SettingsType(
            Priteza.Framework.Settings.PriteZaSettingsType.Application)]
        public string BrandIDForDisableDoubleSide
        {
            get { return brandIDForDisableDoubleSide; }
            set { brandIDForDisableDoubleSide = value; }
        }

        private Boolean showFiltersPanel = true;
        [Priteza.Framework.Settings.SettingsType(
            Priteza.Framework.Settings.PriteZaSettingsType.User)]
        public Boolean ShowFiltersPanel
        {
            get { return showFiltersPanel; }
            set { showFiltersPanel = value; }
        }
        /// <summary>
        /// A public field, so code can write it without the property. The value -1 means no colour
        /// has been chosen.
        /// </summary>
        public Int32 objectListViewBackgroundColor = -1;
        [Priteza.Framework.Settings.SettingsType(
            Priteza.Framework.Settings.PriteZaSettingsType.User)]
        public Int32 ObjectListViewBackgroundColor
        {
            get { return objectListViewBackgroundColor; }
            set { objectListViewBackgroundColor = value; }
        }
        /// <summary>
        /// Returns the stored ARGB integer, or the skin's list view back colour when the stored
        /// value is -1. Opaque white also has the ARGB value -1 (0xFFFFFFFF), so storing white
        /// yields the skin colour. Any other value, such as opaque black (-16777216), comes back
        /// unchanged.
        /// </summary>
        public Int32 ResolveObjectListViewBackColor() 
        {
            if (ObjectListViewBackgroundColor == -1)
            {
                return Priteza.Framework.Skin.ColorSchema.ListViewBackColor.ToArgb();
            }
            return ObjectListViewBackgroundColor;        
        }
        private Boolean livingWallSceneMode = false;
        [Priteza.Framework.Settings.SettingsType(
           Priteza.Framework.Settings.PriteZaSettingsType.User)]
        public Boolean LivingWallSceneMode
        {
            get { return livingWallSceneMode; }
            set { livingWallSceneMode = value; }
        }

        private Boolean calmefenFilter = false;
        [Priteza.Framework.Settings.SettingsType(
           Priteza.Framework.Settings.PriteZaSettingsType.User)]
        public Boolean CALMEFEN_Filter
        {
            get { return calmefenFilter; }
            set { calmefenFilter = value; }
        }

        /// <summary>
        /// Both product group modes start as LanguageDependent and are stored separately, so
        /// changing one leaves the other as it is.
        /// </summary>
        private Priteza.Datamodel.Additional.SaniBrowser.ProductGroupModes productGroupMode = Priteza.Datamodel.Additional.SaniBrowser.ProductGroupModes.LanguageDependent;
        [Priteza.Framework.Settings.SettingsType(
           Priteza.Framework.Settings.PriteZaSettingsType.User)]
        public Priteza.Datamodel.Additional.SaniBrowser.ProductGroupModes ProductGroupMode
        {
            get { return productGroupMode; }
            set { productGroupMode = value; }
        }
        private Priteza.Datamodel.Additional.SaniBrowser.ProductGroupModes idmProductGroupMode = Priteza.Datamodel.Additional.SaniBrowser.ProductGroupModes.LanguageDependent;
        [Priteza.Framework.Settings.SettingsType(
           Priteza.Framework.Settings.PriteZaSettingsType.User)]
        public Priteza.Datamodel.Additional.SaniBrowser.ProductGroupModes IDMProductGroupMode
        {
            get { return idmProductGroupMode; }
            set { idmProductGroupMode = value; }
        }
        /// <summary>
        /// Starts as an empty string until a geometry string is stored.
        /// </summary>
        private string saniBrowserFormGeometrySettings = string.Empty;
        [Priteza.Framework.Settings.SettingsType(
           Priteza.Framework.Settings.PriteZaSettingsType.User)]
        public string SaniBrowserFormGeometrySettings
        {
            get { return saniBrowserFormGeometrySettings; }
            set { saniBrowserFormGeometrySettings = value; }
        }
        private Boolean showSaniToolTip = true;
        [Priteza.Framework.Settings.SettingsType(
           Priteza.Framework.Settings.PriteZaSettingsType.User)]
        public Boolean ShowSaniToolTip
        {
            get { return showSaniToolTip; }
            set { showSaniToolTip = value; }
        }
        private Boolean showSaniInfoSymbols = true;
        [Priteza.Framework.Settings.SettingsType(
           Priteza.Framework.Settings.PriteZaSettingsType.User)]
        public Boolean ShowSaniInfoSymbols
        {
            get { return showSaniInfoSymbols; }
            set { showSaniInfoSymbols = value; }
        }
        /// <summary>
        /// Starts empty and, like the geometry settings, is a single User-scoped string.
        /// </summary>
        private string idmGridColumnList = string.Empty;
        [Priteza.Framework.Settings.SettingsType(
           Priteza.Framework.Settings.PriteZaSettingsType.User)]
        public string IDMGridColumnList
        {
            get { return idmGridColumnList; }
            set { idmGridColumnList = value; }
        }
        private string idmKitchenStylingDialogSizeLocationSettings = string.Empty;
        [Priteza.Framework.Settings.SettingsType(
           Priteza.Framework.Settings.PriteZaSettingsType.User)]
        public string IDMKitchenStylingDialogSizeLocationSettings
        {
            get { return idmKitchenStylingDialogSizeLocationSettings; }
            set { idmKitchenStylingDialogSizeLocationSettings = value; }
        }


        /// <summary>
        /// Unlike the other thumbnail size, the 60 by 60 default is not passed through
        /// CompensateDpi at creation, although the property is marked CompensateDPI.
        /// </summary>
        private System.Drawing.Size currentBothModeThumbSize = new System.Drawing.Size(60, 60);
        [Priteza.Framework.Module.CompensateDPI()]
        [Priteza.Framework.Settings.SettingsType(Priteza.Framework.Settings.PriteZaSettingsType.User)]
        public System.Drawing.Size CurrentBothModeThumbSize
        {
            get { return currentBothModeThumbSize; }
            set { currentBothModeThumbSize = value; }
        }
        /// <summary>
        /// The side browser form's size, kept when the user resizes it; the default is the form's
        /// designed size.
        /// </summary>
        private System.Drawing.Size objectSideBrowserFormSize = new System.Drawing.Size(800, 990);
        [Priteza.Framework.Settings.SettingsType(Priteza.Framework.Settings.PriteZaSettingsType.User)]
        public System.Drawing.Size ObjectSideBrowserFormSize
        {
            get { return objectSideBrowserFormSize; }
            set { objectSideBrowserFormSize = value; }
        }
       /// <summary>
       /// Uses Application scope, while the default orientation below is a User setting.
       /// </summary>
       private bool idmTextureOrientationByDBSize = true;
       [Priteza.Framework.Settings.SettingsType(Priteza.Framework.Settings.PriteZaSettingsType.Application)]
        public bool IDMTextureOrientationByDBSize
        {
            get { return idmTextureOrientationByDBSize; }
            set { idmTextureOrientationByDBSize = value; }
        }
        /// <summary>
        /// Starts as an empty string.
        /// </summary>
        private string idmDefaultDBTextureOrientationForAll = "";
        [Priteza.Framework.Settings.SettingsType(Priteza.Framework.Settings.PriteZaSettingsType.User)]
        public string IDMDefaultDBTextureOrientationForAll
        {
            get { return idmDefaultDBTextureOrientationForAll; }
            set { idmDefaultDBTextureOrientationForAll = value; }
        }
                
    }
}
