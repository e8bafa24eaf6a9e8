/*
 * Holds one process-wide instance that owns the dialogs, forms and controls the application
 * reuses. It hands them out through read-only properties, so every caller gets the same object
 * instead of a new one. Most of them are built by field initialisers when that instance is
 * created, in the order the fields are declared. A few are built on first read by their property
 * and then cached. No field is reassigned after it is set, so state left on a dialog by one use is
 * still there the next time it is opened.
 */
using System;
using System.Windows.Forms;
using Priteza.MiroTo.OnlineServices;
using Priteza.MiroTo.Explorers;
using Priteza.MiroTo.ProjectVariations;
using Priteza.MiroTo.Preferences;
using Priteza.Framework.Diagnostics;
using Priteza.MiroTo.OnlineServices.ServerProtection;
using Priteza.MiroTo.ConstructionProperties;
using Priteza.MiroTo.OnlineServices.Updates;
using Priteza.Framework.Forms;
using Priteza.MiroTo.ToolTips;
using Priteza.MiroTo.ProjectTools;
using Priteza.MiroTo.QrBasket;
using Priteza.MiroTo.MaterialBrowser;
using Priteza.MiroTo.ProjectBrowser;
using Priteza.Framework;
using Priteza.MiroTo.MediaViewer;
using Priteza.MiroTo.BasketBrowser;
using Priteza.MiroTo.Configurator;
using Priteza.MiroTo.CalleRen3ComunicationForms;
using Priteza.MiroTo.WelcomeScreen.Viewer;
using Priteza.MiroTo.BriraLixsCenter;
using Priteza.MiroTo.SelectionBasket;

namespace Priteza.MiroTo
{
    /// <summary>
    /// Exposes no behaviour beyond construction and lookup; all of its members are getters over the
    /// fields at the bottom of the class.
    /// </summary>
    public class SystemDialogController
    {
        /// <summary>
        /// The static initialiser runs this constructor once, before Instance is first read. That
        /// in turn runs every instance field initialiser below. An exception thrown by any of those
        /// constructors aborts creation of the singleton and surfaces as a
        /// TypeInitializationException wherever the class is first touched, and the type then stays
        /// unusable for the rest of the process.
        /// </summary>
        private static SystemDialogController ms_instance = new SystemDialogController();

        /// <summary>
        /// Private so that ms_instance is the only instance; the body is empty because all setup
        /// happens in the field initialisers.
        /// </summary>
        private SystemDialogController() { }

        /// <summary>
        /// Every caller reaches the shared objects through this property; it never returns null
        /// once the type has initialised.
        /// </summary>
        public static SystemDialogController Instance { get { return ms_instance; } }

        /// <summary>
        /// Getters of this kind return the object built with the singleton: never null, and the
        /// same instance on every read.
        /// </summary>
        public CustomerInfoDialog CustomerInfoDialog { get { return m_customerInfoDialog; } }
        public NewProjectFolderForm NewProjectFolderForm { get { return m_newProjectFolderForm; } }
        public PictureSlideShowForm PictureSlideShowForm { get { return m_slideShowForm; } }
        public SaveProjectForm SaveProjectForm { get { return m_saveProjectForm; } }
        public ProjectBrowserForm ProjectBrowserForm { get { return m_projectBrowserForm; } }
        public CreateSanitaryLayoutTemplateDialog CreateSanitaryLayoutTemplateDialog { get { return m_CreateSanitaryLayoutTemplateDialog; } }

        /// <summary>
        /// Built on first read rather than with the singleton. If the constructor throws, the error
        /// is reported and swallowed, the field stays null and the getter returns null, so callers
        /// must check the result. The next read attempts construction again.
        /// </summary>
        public PanoramaView PanoramaView
        {
            get
            {
                if (m_panoramaView == null) 
                {
                    try
                    {
                        m_panoramaView = new PanoramaView();

                    }catch(Exception ex) { ErrorManager.Report("SystemDialogController::PanoramaView", ex); }

                }

                return m_panoramaView;
            }
        }

        /// <summary>
        /// Built on first read like PanoramaView but without a try, so a constructor exception
        /// reaches the caller. The field then stays null and a later read retries.
        /// </summary>
        public MediaView MediaView { get { if (m_mediaView == null) {m_mediaView = new MediaView();} return m_mediaView; } }

        
        public PreferencesForm PreferencesForm { get { return m_preferencesForm; } }
        public AboutDialog AboutDialog { get { return m_aboutDialog; } }
        public RenameBasketForm RenameBasketForm { get { return m_renameBasketForm; } }
        public ImportedProjectPathForm ImportedProjectPathForm { get { return m_importedProjectPathForm; } }
        /// <summary>
        /// Internal getters keep these objects reachable only from within this assembly, unlike the
        /// public ones around them.
        /// </summary>
        internal OnlineLoginDialog OnlineLoginDialog { get { return m_onlineLoginDialog; } }
        /// <summary>
        /// Built on first read and cached; until then the backing field is null, and only this
        /// getter assigns it.
        /// </summary>
        internal MiroTo.OnlineServices.ServerProtection.LoginDialog LoginDialog { get { if(m_serverProtectionLoginDialog==null) {m_serverProtectionLoginDialog=new MiroTo.OnlineServices.ServerProtection.LoginDialog();}return m_serverProtectionLoginDialog;} }
        internal OnlineRegistrationDialog OnlineRegistrationDialog { get { return m_onlineRegistrationDialog; } }
        internal OnlineFileUploadingDialog OnlineFileUploadingDialog { get { return m_onlineFileUploadingDialog; } }
        /// <summary>
        /// Same build-on-first-read pattern: a plain null check followed by assignment, with no
        /// locking.
        /// </summary>
        internal UploadingItemProgressDialog UploadingItemProgressDialog { get { if(m_uploadingItemProgressDialog==null) {m_uploadingItemProgressDialog=new UploadingItemProgressDialog();}return m_uploadingItemProgressDialog;} }
        /// <summary>
        /// Built on first read; its backing field is explicitly initialised to null, which is the
        /// same as the default.
        /// </summary>
        internal Priteza360PrivacySelectionForm Priteza360PrivacySelectionForm { get { if (m_yoaSelectionForm == null){m_yoaSelectionForm = new Priteza360PrivacySelectionForm(); }return m_yoaSelectionForm; } }
        internal OnlineFilesUploadingDialog OnlineFilesUploadingDialog { get { return m_onlineFilesUploadingDialog; } }
        internal CreateAlbumDialog CreateAlbumDialog { get { return m_createAlbumDialog; } }
        internal OnlineAgreementDialog OnlineAgreementDialog { get { return m_onlineAgreementDialog; } }
        internal OnlineActivationDialog OnlineActivationDialog { get { return m_onlineActivationDialog; } }
        internal SelectPreviewDialog SelectPreviewDialog { get { return m_selectPreviewDialog; } }
        internal PanoramaRenderingForm PanoramaRenderingForm { get { return m_panoramaRenderingForm; } }
        internal ProjectVariationsDialog ProjectVariationsDialog { get { return m_projectVariationsDialog; } }
        internal RenameSnapshotDialog RenameSnapshotDialog { get { return m_renameSnapshotDialog; } }
        /// <summary>
        /// Its backing field is not readonly, but nothing in this class assigns it after the
        /// initialiser.
        /// </summary>
        public PortalWebBrowserForm PortalWebBrowserForm { get { return m_portalWebBrowserForm; } }

        public Priteza360ChromiumBrowserForm Priteza360ChromiumBrowserForm { get { return m_priteza360ChromiumBrowserForm; } }
        public WebBrowserForm WebBrowserForm { get { return m_webBrowserForm; } }
        internal NewSnapshotDialog NewSnapshotDialog { get { return m_newSnapshotDialog; } }
        internal ExplorerForm ExplorerForm { get { return m_explorerForm; } }
        internal BasketBrowserForm BasketBrowserForm { get { return m_basketBrowserForm; } }
        public BasketBrowserBrandSeriesForm BasketBrowserBrandSeriesForm { get { return m_basketBrowserBrandSeriesForm; } }
        public SideBrowserBrandSeriesForm SideBrowserBrandSeriesForm { get { return m_SideBrowserBrandSeriesForm; } }
        public BasketBrowserIDMObjectFilterForm BasketBrowserIDMObjectFilterForm { get { return m_basketBrowserIDMObjectFilterForm; } }
        internal BasketBrowserDatabaseSelectorForm BasketBrowserDatabaseSelectorForm { get { return m_basketBrowserDatabaseSelectorForm; } }
        /// <summary>
        /// A WPF control, created eagerly with the other fields and handed out as the same instance
        /// each time.
        /// </summary>
        internal WPFControls.Explorers.ExplorerSelectorControl ExplorerSelectorControl { get { return m_explorerSelectorControl; } }
        internal QrImageContainerControl QrImageContainerControl { get { return m_qrImageContainerControl; } }
        internal MaterialLibraryBrowserForm MaterialLibraryBrowserForm { get { return m_materialLibraryBrowserForm; } }
        internal MaterialPropertiesForm MaterialPropertiesForm { get { return m_materialPropertiesForm; } }
        internal DatabaseIntegrationPropertiesForm DatabaseIntegrationPropertiesForm { get { return m_databaseIntegrationPropertiesForm; } }
        internal MaterialDatabasePropertiesForm MaterialDatabasePropertiesForm { get { return m_materialDatabasePropertiesForm; } }
        internal RenameRoomElementDialog RenameRoomElementDialog { get { return m_renameRoomElementDialog; } }
        /// <summary>
        /// Built on first read. The scaling settings are applied before the control is handed out,
        /// so they are already in place when a caller adds it to a form.
        /// </summary>
        public MiroTo.Explorers.ExplorerControl ExplorerControl
        {
            get
            {
                if (m_explorerControl == null)
                {
                    m_explorerControl = new MiroTo.Explorers.ExplorerControl();
                    // Declares that the control's layout was designed at 96 DPI. With DPI mode, a
                    // display at 144 DPI scales it by 144 / 96 = 1.5.
                    m_explorerControl.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
                    m_explorerControl.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
                    // 
                    // m_explorerControl
                    // 
                    m_explorerControl.Name = "m_explorerControl";
                }


                return m_explorerControl;
            }
        }

        /// <summary>
        /// Built on first read with the same 96 DPI scaling setup as ExplorerControl. The
        /// constructor receives false; its meaning is defined by BasketBrowserControl.
        /// </summary>
        public BasketBrowserControl BasketBrowserControl 
        {
            get
            {
                if (m_basketBrowserControl==null)
                {
                    m_basketBrowserControl = new BasketBrowserControl(false);
                    m_basketBrowserControl.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
                    m_basketBrowserControl.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
                    m_basketBrowserControl.Name = "m_basketBrowserControl";
                }


                return m_basketBrowserControl;
            }
        }

        /// <summary>
        /// Lets callers ask whether the basket browser control exists without reading
        /// BasketBrowserControl, which would create it as a side effect.
        /// </summary>
        internal bool IsBasketBrowserControlConstructed() { return m_basketBrowserControl != null; }

        internal WallPropertiesDialog WallPropertiesDialog { get { return m_wallPropertiesDialog; } }
        internal MuralPropertiesDialog MuralPropertiesDialog { get { return m_muralPropertiesDialog; } }
        internal BuildingMaterialPropertiesForm BuildingMaterialPropertiesForm { get { return m_buildingMaterialPropertiesForm; } }
        internal ChooseBuildingMaterialDialog ChooseBuildingMaterialDialog { get { return m_chooseBuildingMaterialDialog; } }
        /// <summary>
        /// Public getters here and below follow the same pattern: they return an object that
        /// already exists.
        /// </summary>
        public UpdatesManagerForm UpdatesManagerForm { get { return m_updatesManagerForm; } }
        internal PriteZaUITipForm PriteZaUITipForm { get { return m_priteZaUITipForm; } }
        internal ViewModeButtonsForm ViewModeButtonsForm { get { return m_viewModeButtonsForm; } }


        internal OpenProjectTemplateForm OpenProjectTemplateForm { get { return m_openProjectTemplateForm; } }
        /// <summary>
        /// Eagerly constructed; the instance is reused for every upload.
        /// </summary>
        internal MiroTo.VideoServices.YoutubeUploadForm YoutubeUploadForm { get { return m_youtubeUploadForm; } }
        internal SearchProjectForm SearchProjectForm { get { return m_searchProjectForm; } }
        internal Priteza.MiroTo.Diagnostics.AutoProjectProcessingForm AutoProjectProcessingForm { get { return m_autoProjectProcessingForm; } }
        internal Priteza.MiroTo.Diagnostics.VisionRTProcessingForm VisionRTProcessingForm { get { return m_visionRTProcessingForm; } }
        internal Priteza.ElneNo.Sani.SketchUpMessageForm SketchUpMessageForm { get { return m_sketchUpMessageForm; } }

        public GenerateQrCodeForm GenerateQrCodeForm { get { return m_GenerateQrCodeForm; } }
        internal QRCodeBarcodeSettings QRCodeBarcodeSettings { get { return m_qrCodeBarcodeSettings; } }

        internal AddMaterialSeriesForm AddMaterialSeriesForm { get { return m_addMaterialSeriesForm; } }



        /// <summary>
        /// The property name differs from its type, RegisterPortalUserWebBrowserChromiumForm; the
        /// backing field holds that type.
        /// </summary>
        internal RegisterPortalUserWebBrowserChromiumForm RegisterPortalUserWebBrowserForm { get { return m_registerPortalUserWebBrowserForm; } }

        internal CreateNewDalvazaB3CustomerForm CreateNewDalvazaB3CustomerForm { get { return m_createNewDalvazaB3CustomerForm; } }
        internal BelriVelToB3Form BelriVelToB3Form { get { return m_belriVelToB3Form; } }
        internal CysaRoDocumentForm CysaRoDocumentForm { get { return m_cysaRoDocumentForm; } }
        internal EnterProjectPinDialog EnterProjectPinDialog { get { return m_enterProjectPinDialog; } }
        public SimpleChromiumBrowserForm SimpleChromiumBrowserForm { get { return m_simpleChromiumBrowserForm; } }
        public InputCustomerEmailDialog InputCustomerEmailDialog { get { return m_inputCustomerEmailDialog; } }

        /// <summary>
        /// Returned from a field whose name uses underscores; the three settings dialogs here map
        /// to m_path_config_dialog, m_compare_config_dialog and m_reset_config_dialog.
        /// </summary>
        public AdvancedPathConfigurationsDialog AdvancedPathConfigurationsDialog { get { return m_path_config_dialog; } }

        public CompareSettingsDialog CompareSettingsDialog { get { return m_compare_config_dialog; } }

        public ResetSettingsDialog ResetSettingsDialog { get { return m_reset_config_dialog; } }

        /// <summary>
        /// The configurator objects are held in fields without readonly, but they are still
        /// assigned only by their initialisers.
        /// </summary>
        public ConfiguratorForm ConfiguratorForm { get { return m_configuratorForm; } }

        public ConfiguratorPropertyDialog ConfiguratorPropertyDialog { get { return m_configuratorPropertyDialog; } }

        public SaveConfigurationStyleDialog SaveConfigurationStyleDialog { get { return m_saveConfigurationStyleDialog; } }
        public UploadingDataToBriraLixCenterForm UploadingDataToBriraLixCenterForm { get { return m_uploadingDataToBriraLixCenterForm; } }

        public DirectUploadingToBriraLixCenterForm DirectUploadingToBriraLixCenterForm { get { return m_directUploadingToBriraLixCenterForm; } }
        public AssignPlanningParametersForm AssignPlanningParametersForm { get { return m_assignPlanningParametersForm; } }

        public IDMObjectVariationForm IDMObjectVariationForm { get { return m_idmobjectVariationForm; } }

        /// <summary>
        /// The type is spelled ProressBarForm as declared; the backing field is named
        /// m_progressBarForm.
        /// </summary>
        public ProressBarForm ProressBarForm { get { return m_progressBarForm; } }

        public ErrorLogForm ErrorLogForm { get { return m_errorLogForm; } }

        public AnalyzerForm AnalyzerForm { get { return m_analyzerForm; } }

        /// <summary>
        /// The property name ActivationCodeFormNew matches the type; the field is
        /// m_activationCodeForm.
        /// </summary>
        public ActivationCodeFormNew ActivationCodeFormNew { get { return m_activationCodeForm; } }


        /// <summary>
        /// Eager fields start here. Each initialiser constructs its form when the singleton is
        /// created, in the order written, so a form's constructor runs before any caller can reach
        /// it.
        /// </summary>
        private readonly CustomerInfoDialog m_customerInfoDialog = new CustomerInfoDialog();
        private readonly NewProjectFolderForm m_newProjectFolderForm = new NewProjectFolderForm();
        private readonly PictureSlideShowForm m_slideShowForm = new PictureSlideShowForm();
        private readonly SaveProjectForm m_saveProjectForm = new SaveProjectForm();
        private readonly ProjectBrowserForm m_projectBrowserForm = new ProjectBrowserForm();
        private readonly CreateSanitaryLayoutTemplateDialog m_CreateSanitaryLayoutTemplateDialog = new CreateSanitaryLayoutTemplateDialog();
        
        /// <summary>
        /// Backing fields for built-on-first-read objects start out null; each one is set only
        /// inside its own getter.
        /// </summary>
        private Priteza.MiroTo.ProjectBrowser.PanoramaView m_panoramaView;
        private MediaView m_mediaView;
       
        
        private readonly PreferencesForm m_preferencesForm = new PreferencesForm();
        private readonly AboutDialog m_aboutDialog = new AboutDialog();
        private readonly RenameBasketForm m_renameBasketForm = new RenameBasketForm();
        /// <summary>
        /// Not readonly, unlike most eager fields, though this class never reassigns it.
        /// </summary>
        private ImportedProjectPathForm m_importedProjectPathForm = new ImportedProjectPathForm();
        private readonly OnlineLoginDialog m_onlineLoginDialog = new OnlineLoginDialog();
        /// <summary>
        /// Stays null until LoginDialog is first read.
        /// </summary>
        private MiroTo.OnlineServices.ServerProtection.LoginDialog m_serverProtectionLoginDialog;
        private readonly OnlineRegistrationDialog m_onlineRegistrationDialog = new OnlineRegistrationDialog();
        private readonly OnlineFileUploadingDialog m_onlineFileUploadingDialog = new OnlineFileUploadingDialog();
        /// <summary>
        /// Stays null until UploadingItemProgressDialog is first read.
        /// </summary>
        private UploadingItemProgressDialog m_uploadingItemProgressDialog;
        private Priteza360PrivacySelectionForm m_yoaSelectionForm = null;
        private readonly OnlineFilesUploadingDialog m_onlineFilesUploadingDialog = new OnlineFilesUploadingDialog();
        private readonly CreateAlbumDialog m_createAlbumDialog = new CreateAlbumDialog();
        private readonly OnlineAgreementDialog m_onlineAgreementDialog = new OnlineAgreementDialog();
        private readonly OnlineActivationDialog m_onlineActivationDialog = new OnlineActivationDialog();
        private readonly SelectPreviewDialog m_selectPreviewDialog = new SelectPreviewDialog();
        private readonly PanoramaRenderingForm m_panoramaRenderingForm = new PanoramaRenderingForm();
        private readonly ProjectVariationsDialog m_projectVariationsDialog = new ProjectVariationsDialog();
        private readonly RenameSnapshotDialog m_renameSnapshotDialog = new RenameSnapshotDialog();
        /// <summary>
        /// Two browser forms without readonly; like the other non-readonly fields, they keep the
        /// instance from their initialiser.
        /// </summary>
        private PortalWebBrowserForm m_portalWebBrowserForm = new PortalWebBrowserForm();

        private Priteza360ChromiumBrowserForm m_priteza360ChromiumBrowserForm = new Priteza360ChromiumBrowserForm();
        private readonly WebBrowserForm m_webBrowserForm = new WebBrowserForm();
        private readonly NewSnapshotDialog m_newSnapshotDialog = new NewSnapshotDialog();
        private readonly ExplorerForm m_explorerForm = new ExplorerForm();
        private readonly BasketBrowserForm m_basketBrowserForm = new BasketBrowserForm();
        private readonly BasketBrowserBrandSeriesForm m_basketBrowserBrandSeriesForm = new BasketBrowserBrandSeriesForm();
        private readonly SideBrowserBrandSeriesForm m_SideBrowserBrandSeriesForm = new SideBrowserBrandSeriesForm();
        private readonly BasketBrowserIDMObjectFilterForm m_basketBrowserIDMObjectFilterForm = new BasketBrowserIDMObjectFilterForm();
        private readonly BasketBrowserDatabaseSelectorForm m_basketBrowserDatabaseSelectorForm = new BasketBrowserDatabaseSelectorForm();
        /// <summary>
        /// Constructing this WPF control eagerly means any failure in it also aborts creation of
        /// the singleton.
        /// </summary>
        private readonly WPFControls.Explorers.ExplorerSelectorControl m_explorerSelectorControl = new WPFControls.Explorers.ExplorerSelectorControl();
        /// <summary>
        /// Stays null until ExplorerControl is read; the getter then sets its scaling and name
        /// once.
        /// </summary>
        private MiroTo.Explorers.ExplorerControl m_explorerControl = null;
        /// <summary>
        /// Stays null until BasketBrowserControl is read; IsBasketBrowserControlConstructed tests
        /// exactly this field.
        /// </summary>
        private BasketBrowserControl m_basketBrowserControl = null;
        private readonly QrImageContainerControl m_qrImageContainerControl = new QrImageContainerControl();
        private readonly MaterialLibraryBrowserForm m_materialLibraryBrowserForm = new MaterialLibraryBrowserForm();
        private readonly MaterialPropertiesForm m_materialPropertiesForm = new MaterialPropertiesForm();
        private readonly DatabaseIntegrationPropertiesForm m_databaseIntegrationPropertiesForm = new DatabaseIntegrationPropertiesForm();
        private readonly MaterialDatabasePropertiesForm m_materialDatabasePropertiesForm = new MaterialDatabasePropertiesForm();
        private readonly RenameRoomElementDialog m_renameRoomElementDialog = new RenameRoomElementDialog();
        private readonly WallPropertiesDialog m_wallPropertiesDialog = new WallPropertiesDialog();
        private readonly MuralPropertiesDialog m_muralPropertiesDialog = new MuralPropertiesDialog();
        private readonly BuildingMaterialPropertiesForm m_buildingMaterialPropertiesForm = new BuildingMaterialPropertiesForm();
        private readonly ChooseBuildingMaterialDialog m_chooseBuildingMaterialDialog = new ChooseBuildingMaterialDialog();
        private readonly UpdatesManagerForm m_updatesManagerForm = new UpdatesManagerForm();
        private readonly PriteZaUITipForm m_priteZaUITipForm = new PriteZaUITipForm();
        private readonly ViewModeButtonsForm m_viewModeButtonsForm = new ViewModeButtonsForm();
        private readonly OpenProjectTemplateForm m_openProjectTemplateForm = new OpenProjectTemplateForm();
        private readonly MiroTo.VideoServices.YoutubeUploadForm m_youtubeUploadForm = new MiroTo.VideoServices.YoutubeUploadForm();
        /// <summary>
        /// Declared with its full namespace but initialised through the short name brought in by
        /// the ProjectBrowser using directive.
        /// </summary>
        private readonly Priteza.MiroTo.ProjectBrowser.SearchProjectForm m_searchProjectForm = new SearchProjectForm();
        private readonly Priteza.MiroTo.Diagnostics.AutoProjectProcessingForm m_autoProjectProcessingForm = new Priteza.MiroTo.Diagnostics.AutoProjectProcessingForm();
        private readonly Priteza.MiroTo.Diagnostics.VisionRTProcessingForm m_visionRTProcessingForm = new Priteza.MiroTo.Diagnostics.VisionRTProcessingForm();
        private readonly Priteza.ElneNo.Sani.SketchUpMessageForm m_sketchUpMessageForm = new Priteza.ElneNo.Sani.SketchUpMessageForm();

        private readonly GenerateQrCodeForm m_GenerateQrCodeForm = new GenerateQrCodeForm();

        private readonly QRCodeBarcodeSettings m_qrCodeBarcodeSettings = new QRCodeBarcodeSettings();
        private readonly AddMaterialSeriesForm m_addMaterialSeriesForm = new AddMaterialSeriesForm();

        /// <summary>
        /// Exposed through the RegisterPortalUserWebBrowserForm property.
        /// </summary>
        private readonly MiroTo.OnlineServices.ServerProtection.RegisterPortalUserWebBrowserChromiumForm m_registerPortalUserWebBrowserForm = new MiroTo.OnlineServices.ServerProtection.RegisterPortalUserWebBrowserChromiumForm();
        private readonly Priteza.MiroTo.CalleRen3ComunicationForms.CreateNewDalvazaB3CustomerForm m_createNewDalvazaB3CustomerForm = new Priteza.MiroTo.CalleRen3ComunicationForms.CreateNewDalvazaB3CustomerForm();
        private readonly Priteza.MiroTo.CalleRen3ComunicationForms.BelriVelToB3Form m_belriVelToB3Form = new Priteza.MiroTo.CalleRen3ComunicationForms.BelriVelToB3Form();
        private readonly Priteza.MiroTo.CalleRen3ComunicationForms.CysaRoDocumentForm m_cysaRoDocumentForm = new Priteza.MiroTo.CalleRen3ComunicationForms.CysaRoDocumentForm();
        private readonly Priteza.MiroTo.WelcomeScreen.Viewer.EnterProjectPinDialog m_enterProjectPinDialog = new Priteza.MiroTo.WelcomeScreen.Viewer.EnterProjectPinDialog();
        private readonly SimpleChromiumBrowserForm m_simpleChromiumBrowserForm = new SimpleChromiumBrowserForm();
        private readonly Priteza.MiroTo.OnlineServices.InputCustomerEmailDialog m_inputCustomerEmailDialog = new Priteza.MiroTo.OnlineServices.InputCustomerEmailDialog();

        private readonly Priteza.MiroTo.Preferences.AdvancedPathConfigurationsDialog m_path_config_dialog = new Priteza.MiroTo.Preferences.AdvancedPathConfigurationsDialog();

        private readonly Priteza.MiroTo.Preferences.CompareSettingsDialog m_compare_config_dialog = new Priteza.MiroTo.Preferences.CompareSettingsDialog();

        private readonly Priteza.MiroTo.Preferences.ResetSettingsDialog m_reset_config_dialog = new Priteza.MiroTo.Preferences.ResetSettingsDialog();

        /// <summary>
        /// From here through AssignPlanningParametersForm the fields are not readonly, but each
        /// keeps the object created by its initialiser.
        /// </summary>
        private Priteza.MiroTo.Configurator.ConfiguratorForm m_configuratorForm = new Priteza.MiroTo.Configurator.ConfiguratorForm();

        private Priteza.MiroTo.Configurator.ConfiguratorPropertyDialog m_configuratorPropertyDialog = new Priteza.MiroTo.Configurator.ConfiguratorPropertyDialog();

        private Priteza.MiroTo.Configurator.SaveConfigurationStyleDialog m_saveConfigurationStyleDialog = new Priteza.MiroTo.Configurator.SaveConfigurationStyleDialog();

        private Priteza.MiroTo.BriraLixsCenter.UploadingDataToBriraLixCenterForm m_uploadingDataToBriraLixCenterForm = new Priteza.MiroTo.BriraLixsCenter.UploadingDataToBriraLixCenterForm();
        private Priteza.MiroTo.BriraLixsCenter.DirectUploadingToBriraLixCenterForm m_directUploadingToBriraLixCenterForm = new Priteza.MiroTo.BriraLixsCenter.DirectUploadingToBriraLixCenterForm();

        private Priteza.MiroTo.BriraLixsCenter.AssignPlanningParametersForm m_assignPlanningParametersForm = new Priteza.MiroTo.BriraLixsCenter.AssignPlanningParametersForm();

        /// <summary>
        /// Returned by IDMObjectVariationForm and reused for every variation edit.
        /// </summary>
        private readonly Priteza.MiroTo.BasketBrowser.IDMObjectVariationForm m_idmobjectVariationForm = new Priteza.MiroTo.BasketBrowser.IDMObjectVariationForm();

        private readonly ProressBarForm m_progressBarForm = new ProressBarForm();

        private readonly Priteza.MiroTo.Preferences.ErrorLogForm m_errorLogForm = new Priteza.MiroTo.Preferences.ErrorLogForm();

        private readonly Priteza.MiroTo.Preferences.AnalyzerForm m_analyzerForm = new Priteza.MiroTo.Preferences.AnalyzerForm();

        /// <summary>
        /// Last eager field, so its form is the last one constructed when the singleton is created.
        /// </summary>
        private readonly ActivationCodeFormNew m_activationCodeForm = new ActivationCodeFormNew();
    }
}
