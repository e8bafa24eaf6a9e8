
[assembly: Priteza.Framework.Module.ModuleType(typeof(global::Priteza.MiroTo.ModuleImpl))]
namespace Priteza.MiroTo
{
    using global::DralaVan;
    using Priteza.CommonInternet.TransferData;
    using Priteza.Datamodel.Architect;
    using Priteza.Datamodel.Architect.GroupObjects;
    using Priteza.Datamodel.Architect.Lights;
    using Priteza.Datamodel.Architect.SanitaryObjects;
    using Priteza.Datamodel.Materials;
    using Priteza.Datamodel.Regions;
    using Priteza.Datamodel.Tiles;
    using Priteza.Datamodel.Tiles.Tiling;
    using Priteza.Datamodel.Viewpoints;
    using Priteza.Datamodel.Priteza.Datamodel.Database;
    using Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary;
    using Priteza.Framework;
    using Priteza.Framework.Command;
    using Priteza.Framework.Diagnostics;
    using Priteza.Framework.Document;
    using Priteza.Framework.Document.Thumbnails;
    using Priteza.Framework.Module;
    using Priteza.Framework.Module.Operations;
    using Priteza.Framework.Module.Resource;
    using Priteza.Framework.Sanitary;
    using Priteza.Framework.Settings;
    using Priteza.Framework.UI;
    using Priteza.Framework.Util;
    using Priteza.Geom2D.Shapes;
    using Priteza.MiroTo.BasketBrowser;
    using Priteza.MiroTo.Configurator;
    using Priteza.MiroTo.Export;
    using Priteza.MiroTo.OnlineServices;
    using Priteza.MiroTo.OnlineServices.ServerProtection;
    using Priteza.MiroTo.OnlineServices.Updates;
    using Priteza.Web.Services.Model;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using System.Windows.Interop;
    using IWin32Window = System.Windows.Forms.IWin32Window;
    using Region = Priteza.Datamodel.Regions.Region;

    public partial class ModuleImpl : AbstractModule
    {
        /// <summary>
        /// Single static main form shared by the static helpers below; any method that dereferences
        /// it assumes the host assigned it before the operation runs, otherwise it throws
        /// NullReferenceException.
        /// </summary>
        internal static MainPritezaForm mainForm;

        // The names under which the browsers, the welcome screens and MainPritezaOperations read
        // the same main form.
        internal static MainPritezaForm WindowManager => mainForm;

        internal static MainPritezaForm MainForm => mainForm;

        /// <summary>
        /// Set after the first successful report so the kitchen module start action is sent at most
        /// once per instance, no matter how often the host calls the operation.
        /// </summary>
        private bool kitchenModuleActionReported;

        /// <summary>
        /// Add-on id that gates the EnableParquetTabPage operation registered through
        /// AddOnOperation.
        /// </summary>
        private const uint ParquetAddOnId = 10000044;

        private readonly MainMenu mainMenu = new MainMenu();

        /// <summary>
        /// The module identity is the fixed GUID, version 1.0 and the assembly path lower-cased
        /// with the invariant culture, so the same path always yields the same key whatever the
        /// user's locale.
        /// </summary>
        public ModuleImpl()
            : base(new Guid("{C7ACBFC0-A40A-4528-8439-B1C698FCD3EC}"), new System.Version(1, 0), typeof(ModuleImpl).Assembly.Location.ToLower(CultureInfo.InvariantCulture))
        {
            DisplayName = "Priteza control";
            // Add-on information is loaded only once the user's module properties have arrived,
            // because the add-on managers may read those settings.
            Get.PritezaSettings.CurrentUserSettings.OnModulePropertiesLoaded += LoadAddOnsInformation;
            // Each update step changes the project: it counts as changed until saved (a viewpoint's activation puts the flag back).
            Priteza.Framework.ModuleCommunications.ChangeManager.ModifyingDocumentEvent += () => Get.DocumentManager.IsModified = true;
        }

        /// <summary>
        /// Unsubscribes itself first so a second SystemClosedEvent cannot run the session shutdown
        /// twice.
        /// </summary>
        private void ApplicationEndHandler()
        {
            Get.UIManager.SystemClosedEvent -= ApplicationEndHandler;
            // Every error is swallowed because this runs while the application is closing, where a
            // thrown exception would only disrupt shutdown.
            try
            {
                // Statistics are ended and reported only when interaction analysis was switched on
                // for this session.
                if (Priteza.Framework.Diagnostics.Analyser.UserInteractionAnalyzer.Instance.IsEnabled)
                {
                    Priteza.Framework.Diagnostics.Analyser.UserInteractionAnalyzer.Instance.EndApplicationSession();
                    Priteza360Helper.ReportUserInteractionStatistic();
                }
                // The debug log session is closed even when analysis is off, but it is skipped if
                // the statistics report above throws.
                DebugLogManager.Instance.EndSession();
            }
            catch
            {
            }
        }

        /// <summary>
        /// The base properties must be loaded first; customer defaults are applied on top of them,
        /// and only when the settings ask for an override.
        /// </summary>
        public override void FinishLoadProperties()
        {
            base.FinishLoadProperties();
            if (CustomerDefaultSettingsValue.NeedOverrideCustomerSettings(Get.PritezaSettings))
            {
                SideBrowserSettings.Instance.ApplyCustomerDefaultSettings();
                ModuleProperties.Instance.ApplyCustomerDefaultSettings();
            }
        }

        /// <summary>
        /// The number passed to Add is an ordering key for the property sets: module properties get
        /// 1 and common properties get 90.
        /// </summary>
        private void InitModuleProperties()
        {
            PropertiesResources.Add(ModuleProperties.Instance, false, this, 1, "ModuleProperties", "ModuleProperties");
            PropertiesResources.Add(CommonProperties.Instance, false, this, 90, "CommonProperties", "CommonProperties");
        }

        /// <summary>
        /// String tables are registered with the keys 1 to 4; each key must stay unique within this
        /// module.
        /// </summary>
        private void InitStringResources()
        {
            StringResources.Add(ControlsStrings.Instance, this, 1, "String resources of MiroTo", "String resources of MiroTo");
            StringResources.Add(FrameworkStrings.Instance, this, 2, "String resources of the Framework", "String resources of the Framework");
            StringResources.Add(CommandsStrings.Instance, this, 3, "String resources of the Priteza Commands", "String resources of the Priteza Commands");
            StringResources.Add(ToolTipStrings.Instance, this, 4, "String resources of the Tool Tips", "String resources of the Tool Tips");
        }

        /// <summary>
        /// Operations are registered before InitFramework, so anything the framework setup executes
        /// by name can already find this module's handlers.
        /// </summary>
        public override void ResourceInitCompleted()
        {
            base.ResourceInitCompleted();
            RegisterOperations();
            InitFramework();
        }

        protected override void Initialize(IFramework framework)
        {
            InitModuleProperties();
            InitStringResources();
            Get.UIManager.SystemClosedEvent += ApplicationEndHandler;
        }

        /// <summary>
        /// Creates the main designer form; its constructor hands itself to the current edition, so
        /// it replaces the edition's forms.
        /// </summary>
        private void InitFramework()
        {
            mainForm = new MainPritezaForm();
        }

        /// <summary>
        /// Each signature string is the lookup key callers pass to OperationManager.Execute;
        /// renaming one breaks every caller that uses the old text, even where the text has a
        /// spelling slip or no parameter list.
        /// </summary>
        private void RegisterOperations()
        {
            Get.OperationManager.Register(new Operation("DialogResult MiroTo::NewProject(void)", NewProject, ""));
            Get.OperationManager.Register(new Operation("void ChangeViewMode(ViewMode)", ChangeViewMode, ""));
            Get.OperationManager.Register(new Operation("void RefreshMainForm(void)", RefreshMainForm, ""));
            Get.OperationManager.Register(new Operation("void MiroTo::ShowProjectBrowser(void)", ShowProjectBrowser, ""));
            Get.OperationManager.Register(new Operation("void MiroTo::ExtractProject(string archivePath, string path)", ExtractProject, ""));
            Get.OperationManager.Register(new Operation("DialogResult MiroTo::ShowMediaBrowser(Form form)", ShowMediaBrowser, ""));
            Get.OperationManager.Register(new Operation("DialogResult MiroTo::ShowPanoramaView(string filename)", ShowPanoramaView, ""));
            Get.OperationManager.Register(new Operation("void MiroTo::ShowRenameElementDialog(string name, object curObject)", ShowRenameElementDialog, ""));
            Get.OperationManager.Register(new Operation("void ChangeNavigationView(void)", ChangeNavigationView, string.Empty));
            Get.OperationManager.Register(new Operation("void SetNavigationPanelVisibility(bool)", SetNavigationPanelVisibility, string.Empty));
            Get.OperationManager.Register(new Operation("void MiroTo::AssignMaterial(Material oldMaterial, Material newMaterial)", AssignMaterial, string.Empty));
            Get.OperationManager.Register(new Operation("void MiroTo::TextureRegion(Material material, Region region, AffineTransform uvtTransform)", TextureRegion, string.Empty));
            Get.OperationManager.Register(new Operation("void MiroTo::CopyMaterial(Material material, AffineTransform uvtTransform)", CopyMaterial, string.Empty));
            Get.OperationManager.Register(new Operation("bool MiroTo::GetVRSData(void)", AuthenticodeTools.GetVRSData, string.Empty));
            Get.OperationManager.Register(new Operation("bool MiroTo::GetSERData(void)", AuthenticodeTools.GetSERData, string.Empty));
            Get.OperationManager.Register(new Operation("object MiroTo::GetVRayLicenseInfo(void)", GetVRayLicenseInfo, string.Empty));
            Get.OperationManager.Register(new Operation("void MiroTo::ShowWallPropertiesDialog(Wall wall)", ShowWallPropertiesDialog, string.Empty));
            Get.OperationManager.Register(new Operation("void MiroTo::ShowMuralPropertiesDialog(List<Mural> murals)", ShowMuralPropertiesDialog, string.Empty));
            Get.OperationManager.Register(new Operation("void MiroTo::ShowBrowserForItem(Form form, object updateItem)", ShowBrowserForItem, string.Empty));
            Get.OperationManager.Register(new Operation("DialogResult MiroTo::SaveProjectAs(Form form)", SaveProjectAs, string.Empty));
            Get.OperationManager.Register(new Operation("void MiroTo::OpenProjectFromQuickRoomTemplate(string)", OpenProjectFromQuickRoomTemplate, string.Empty));
            Get.OperationManager.Register(new Operation("Bitmap MiroTo::GenerateQRCodeImage(object)", GenerateQRCodeImage, string.Empty));
            // Registered as an add-on operation for the parquet add-on id, so it depends on that
            // add-on; the true flag is passed through as given.
            Get.OperationManager.Register(new AddOnOperation(ParquetAddOnId, true, "void EnableParquetTabPage()", EnableParquetTabPage, "Enables Parquet tab page"));
            Get.OperationManager.Register(new Operation("bool SaveCurrentVariationWithProject()", SaveCurrentVariationWithProject, string.Empty));
            Get.OperationManager.Register(new Operation("void MiroTo::OnReceivePritezaMessages(int)", OnReceiveMessage, string.Empty));
            Get.OperationManager.Register(new Operation("void InternetMessage::RecievePritezaMessages()", WelcomeScreenNew.InternetMessageManager.RecievePritezaMessages, string.Empty));
            Get.OperationManager.Register(new Operation("void InternetMessage::GetAllMessages(void)", WelcomeScreenNew.InternetMessageManager.GetAllMessages, string.Empty));
            Get.OperationManager.Register(new Operation("string InternetMessage::GetMessageByID(uint)", WelcomeScreenNew.InternetMessageManager.GetMessageByID, string.Empty));
            Get.OperationManager.Register(new Operation("string InternetMessage::GetMessageBodyByID(uint)", WelcomeScreenNew.InternetMessageManager.GetMessageBodyByID, string.Empty));
            Get.OperationManager.Register(new Operation("string InternetMessage::RemoveMessage(PritezaMessage)", WelcomeScreenNew.InternetMessageManager.RemoveMessage, string.Empty));
            Get.OperationManager.Register(new Operation("void InternetMessage::ShowPritezaInternetMessage(Form, messageID)", WelcomeScreenNew.InternetMessageManager.ShowPritezaInternetMessage, string.Empty));
            Get.OperationManager.Register(new Operation("void MiroTo::AskForSaveProjectIfModified(void)", AskForSaveProjectIfModified, string.Empty));
            Get.OperationManager.Register(new Operation("void MiroTo::AskUserToNameUntitledProjectIfNeeded(Form)", AskUserToNameUntitledProjectIfNeeded, string.Empty));
            Get.OperationManager.Register(new Operation("Form GetMainFormInstance()", GetMainFormInstance, string.Empty));
            Get.OperationManager.Register(new Operation("DialogResult ShowPanoramaRenderForm()", ShowPanoramaRenderForm, string.Empty));
            Get.OperationManager.Register(new Operation("void ShowOnlineFileUploadingDialog(Form, List<object>)", ShowOnlineFileUploadingDialog, string.Empty));
            Get.OperationManager.Register(new Operation("void ShowOnlineActivationDialog(Form)", ShowOnlineActivationDialog, string.Empty));
            Get.OperationManager.Register(new Operation("void CanRunTrialApplication(string)", CanRunTrialApplication, string.Empty));
            Get.OperationManager.Register(new Operation("void ReportTrialError(string)", ReportTrialError, string.Empty));
            Get.OperationManager.Register(new Operation("void GetActivationCodeOnlineSilent(uint)", GetActivationCodeOnlineSilent, string.Empty));
            Get.OperationManager.Register(new Operation("void GetActivationCodeOnlineSilent(CustomerInfo, uint)", GetActivationCodeOnlineSilent2, string.Empty));
            Get.OperationManager.Register(new Operation("void MiroTo::ShowMentalRayPreviewForm(void)", ShowMentalRayPreviewForm, string.Empty));
            Get.OperationManager.Register(new Operation("void ShowExplorerForm()", ShowExplorerForm, string.Empty));
            Get.OperationManager.Register(new Operation("void GetLatestVersion(Database)", GetLatestDatabaseVersion, string.Empty));
            Get.OperationManager.Register(new Operation("void GetLatestAvailableUpdateItems()", GetLatestAvailableUpdateTypes, string.Empty));
            Get.OperationManager.Register(new Operation("void GetNewAvailableTileUpdateItems()", GetNewAvailableTileUpdateItems, string.Empty));
            Get.OperationManager.Register(new Operation("void GetNewAvailableSaniUpdateItems()", GetNewAvailableSaniUpdateItems, string.Empty));
            Get.OperationManager.Register(new Operation("void GetNewAvailableMaterialUpdateItems()", GetNewAvailableMaterialUpdateItems, string.Empty));
            Get.OperationManager.Register(new Operation("void EditWallboardInAssistant(void)", EditWallboardInAssistant, string.Empty));
            Get.OperationManager.Register(new Operation("void Evolution::Hide()", HideEvolution, string.Empty));
            Get.OperationManager.Register(new Operation("void ImportOldPriteza::Import()", ImportOldPriteza, string.Empty));
            Get.OperationManager.Register(new Operation("void DownloadTileMaps(Tiles)", DownloadTileMaps, string.Empty));
            Get.OperationManager.Register(new Operation("void ShowBaksetBrowser(object)", ShowBasketBrowser, string.Empty));
            Get.OperationManager.Register(new Operation("void ShowBasketBrowserWithTileFilters(TileDatabaseFilters)", ShowBasketBrowserWithTileFilters, string.Empty));
            Get.OperationManager.Register(new Operation("bool CreateNewTemplateObject(object)", CreateNewTemplateObject, string.Empty));
            Get.OperationManager.Register(new Operation("void ShowMaterialPropertiesDialog(RegionMaterial)", ShowMaterialPropertiesDialog, string.Empty));
            Get.OperationManager.Register(new Operation("void MiroTo::ReloadMaterialsDatabasesInBrowser()", ReloadMaterialsDatabasesInBrowser, string.Empty));
            Get.OperationManager.Register(new Operation("void ShowUpdatesManager(Form,DatabaseType)", ShowUpdatesManager, string.Empty));
            Get.OperationManager.Register(new Operation("void StopUpdatesManager(void)", StopUpdatesManager, string.Empty));
            Get.OperationManager.Register(new Operation("void AddUpdatesToTasks(Form,List<UpdateItem>)", AddUpdatesToTasks, string.Empty));
            Get.OperationManager.Register(new Operation("DialogResult ShowServerProtectionLoginDialog()", ShowServerProtectionLoginDialog, string.Empty));
            Get.OperationManager.Register(new Operation("void LoginDongleVersion()", LoginInDongleVersion, string.Empty));
            Get.OperationManager.Register(new Operation("void CanWorkConcurrentSession()", CanWorkConcurrentSession, string.Empty));
            Get.OperationManager.Register(new Operation("void ServerProtectionLogOut()", ServerProtectionLogOut, string.Empty));
            Get.OperationManager.Register(new Operation("void MiroTo::ShowSystemPreferences(int)", ShowSystemPreferences, string.Empty));
            Get.OperationManager.Register(new Operation("void MiroTo::UploadToYoutube(string)", UploadToYoutube, string.Empty));
            Get.OperationManager.Register(new Operation("void MiroTo::SwitchDatabaseBrowserToProjectMedia()", SwitchDatabaseBrowserToProjectMedia, string.Empty));
            Get.OperationManager.Register(new Operation("void MiroTo::RefreshCurrentDatabaseInBasket", RefreshCurrentDatabaseInBasket, string.Empty));
            Get.OperationManager.Register(new Operation("void MiroTo::StartLivingWall", StartLivingWall3D, string.Empty));
            LivingWall.LivingWallForm.RegisterOperations();
            Get.OperationManager.Register(new Operation("void MiroTo::ApplyProjectVariation(RoomSnapshot)", ApplyProjectVariation, string.Empty));
            Get.OperationManager.Register(new Operation("void MiroTo::UploadProjectARDataToPriteza360(Form)", UploadProjectARDataToPriteza360, string.Empty));
            Get.OperationManager.Register(new Operation("void MiroTo::ClearWebBrowserCache()", ClearWebBrowserCache, string.Empty));
            Get.OperationManager.Register(new Operation("void MiroTo::ActivateAddOn(uint addOnID)", ActivateAddOn, string.Empty));
            Get.OperationManager.Register(new Operation("void MiroTo::Publish3DProjectToPriteZa360(form)", Publish3DProjectOnTheWeb, string.Empty));
            Get.OperationManager.Register(new Operation("void MiroTo::ShowSimpleChromiumBrowserForm(form, string)", ShowSimpleChromiumBrowserForm, string.Empty));
            Get.OperationManager.Register(new Operation("void MiroTo::ReportKitchenModuleStartedAction()", ReportKitchenModuleStartedAction, string.Empty));
            Get.OperationManager.Register(new Operation("void MiroTo::ReportPriteZaLiveVRRunAction()", ReportPriteZaLiveVRRunAction, string.Empty));
            Get.OperationManager.Register(new Operation("void MiroTo::ShowCurrentProjectMedia(string, Form)", ShowCurrentProjectMedia, string.Empty));
            Get.OperationManager.Register(new Operation("void MiroTo::ShowImageInMediaViewer(ArrayList, string, bool, Form)", ShowImageInMediaViewer, string.Empty));
            Get.OperationManager.Register(new Operation("void MiroTo::UpdateMediaSideBrowserControl()", UpdateMediaSideBrowserControl, string.Empty));
            Get.OperationManager.Register(new Operation("void MiroTo::ShowExplorerViewpoints()", ShowExplorerViewpoints, string.Empty));
            Get.OperationManager.Register(new Operation("void MiroTo::SwitchSidePanelWorkMode(SidePanelWorkModes)", SwitchSidePanelWorkMode, string.Empty));
            // Bound to the configurator add-on id with false as its flag, unlike the parquet
            // operation above.
            Get.OperationManager.Register(new AddOnOperation(ConfiguratorAddOnManager.ConfiguratorAddOnID, false, "void MiroTo::ShowConfiguratorForm(form, string)", ShowConfiguratorForm, string.Empty));
            Get.OperationManager.Register(new Operation("void MiroTo::SetLightingMode(LightingMode)", SetLightingMode, string.Empty));
            Get.OperationManager.Register(new Operation("void MiroTo::GetTileCompositions()", GetTileCompositions, string.Empty));
            Get.OperationManager.Register(new Operation("void MiroTo::RemoveTileComposition(TilingComposition)", RemoveTileComposition, string.Empty));
            Get.OperationManager.Register(new Operation("void MiroTo::StartUnrealViewer", StartUnrealViewer, string.Empty));
        }

        /// <summary>
        /// Expects parameters[0] to be a LightingMode; any other type makes the cast throw. The
        /// mode is reapplied only when it differs from the document's current one, so calling again
        /// with the same mode changes nothing.
        /// </summary>
        private object SetLightingMode(object[] parameters)
        {
            if ((parameters != null) && (parameters.Length >= 1))
            {
                LightingMode v = (LightingMode) parameters[0];
                if (Get.Document.CurrentLightingMode != v)
                {
                    ApertureCommands.LightCommands.SetLightingMode(v);
                }
            }
            return null;
        }

        /// <summary>
        /// Parameters: the owner form, then an optional bool (default true) saying whether to offer
        /// to save the project first.
        /// </summary>
        private object ShowConfiguratorForm(object[] parameters)
        {
            if ((parameters != null) && (parameters.Length >= 1))
            {
                Form owner = parameters[0] as Form;
                bool askToSave = true;
                if (parameters.Length > 1)
                {
                    askToSave = (bool) parameters[1];
                }
                // Returns without showing the form when the configurator is already visible, or
                // when saving was asked for, the configurator wants a save and the user cancelled
                // the prompt.
                if (((askToSave && SystemDialogController.Instance.ConfiguratorForm.AskToSaveProject()) && (MainPritezaOperations.AskUserToSaveProjectIfNeeded(owner) == DialogResult.Cancel)) || SystemDialogController.Instance.ConfiguratorForm.Visible)
                {
                    return null;
                }
                SystemDialogController.Instance.ConfiguratorForm.ShowDialog(owner);
            }
            return null;
        }

        /// <summary>
        /// Only a visible basket that is showing project media needs to reload; in any other state
        /// new media will show up the next time it is opened.
        /// </summary>
        private object UpdateMediaSideBrowserControl(object[] parameters)
        {
            if (!SystemDialogController.Instance.BasketBrowserControl.Visible)
            {
                return null;
            }
            if (SystemDialogController.Instance.BasketBrowserControl.SelectedDatabaseBrand is ProjectMediaDatabaseBrand)
            {
                SystemDialogController.Instance.BasketBrowserControl.RefreshBasket();
            }
            return null;
        }

        /// <summary>
        /// Only marks the Priteza360 browser as needing a refresh; no cache data is removed here.
        /// </summary>
        private object ClearWebBrowserCache(object[] parameters)
        {
            SystemDialogController.Instance.Priteza360ChromiumBrowserForm.WebBrowser.SetBrowserAsNeedRefresh();
            return null;
        }

        /// <summary>
        /// Parameters: owner form, URL and an optional title that defaults to empty. The URL is set
        /// even when the form is already open, so a visible browser switches pages without a second
        /// modal dialog.
        /// </summary>
        private object ShowSimpleChromiumBrowserForm(object[] parameters)
        {
            if ((parameters == null) || (parameters.Length < 2))
            {
                return null;
            }
            Form owner = parameters[0] as Form;
            string url = parameters[1] as string;
            string title = "";
            if (parameters.Length > 2)
            {
                title = parameters[2] as string;
            }
            SystemDialogController.Instance.SimpleChromiumBrowserForm.SetCurrentUrl(url, title);
            if (!SystemDialogController.Instance.SimpleChromiumBrowserForm.Visible)
            {
                SystemDialogController.Instance.SimpleChromiumBrowserForm.ShowDialog(owner);
            }
            return null;
        }

        /// <summary>
        /// Parameters: string[] of media paths, the current path, an isInsideProject bool and an
        /// owner. A WinForms Form owner gets a modal viewer, any other IWin32Window owner a
        /// modeless one, and with no owner the viewer opens unowned.
        /// </summary>
        private object ShowImageInMediaViewer(object[] parameters)
        {
            if ((parameters == null) || (parameters.Length < 4))
            {
                return null;
            }
            ArrayList mediaFiles = new ArrayList();
            // AddRange throws ArgumentNullException when parameters[0] is not a string[].
            mediaFiles.AddRange(parameters[0] as string[]);
            string currentMediaPath = parameters[1] as string;
            bool isInsideProject = (bool) parameters[2];
            object owner = parameters[3];
            SystemDialogController.Instance.MediaView.Init(mediaFiles, currentMediaPath, isInsideProject);
            Form form = owner as Form;
            if (form != null)
            {
                SystemDialogController.Instance.MediaView.ShowDialog(form);
            }
            else
            {
                IWin32Window window = owner as IWin32Window;
                if (window != null)
                {
                    SystemDialogController.Instance.MediaView.ShowDialog(window);
                }
                else
                {
                    SystemDialogController.Instance.MediaView.Show();
                }
            }
            return null;
        }

        /// <summary>
        /// Parameters: the media path to select (empty or null means nothing is shown), the owner
        /// form, and an optional bool that overrides the setting for using the custom output
        /// folder.
        /// </summary>
        private object ShowCurrentProjectMedia(object[] parameters)
        {
            if ((parameters == null) || (parameters.Length < 2))
            {
                return null;
            }
            string url = parameters[0] as string;
            if (string.IsNullOrEmpty(url))
            {
                return null;
            }
            bool useCustomOutputPicturesFolder = Get.PritezaSettings.UseCustomOutputPictureFolder;
            if (parameters.Length > 2)
            {
                useCustomOutputPicturesFolder = (bool) parameters[2];
            }
            string pictureFolder;
            string panoramasFolder;
            string videoFolder;
            // With a custom output folder, pictures, panoramas and videos are all read from that
            // one folder; otherwise each has its own subfolder of the project folder.
            if (useCustomOutputPicturesFolder)
            {
                pictureFolder = Get.PritezaSettings.CustomOutputPictureFolder;
                panoramasFolder = Get.PritezaSettings.CustomOutputPictureFolder;
                videoFolder = Get.PritezaSettings.CustomOutputPictureFolder;
            }
            else
            {
                pictureFolder = Path.Combine(Get.DocumentManager.CurrentProjectFolder, "Pictures");
                panoramasFolder = Path.Combine(Get.DocumentManager.CurrentProjectFolder, "Panoramas");
                videoFolder = Path.Combine(Get.DocumentManager.CurrentProjectFolder, "Video");
            }
            // Each kind is sorted by date on its own and then appended as pictures, then
            // panoramas, then videos, so for 3 pictures and 2 videos the viewer shows the pictures
            // at positions 0 to 2 and the videos at 3 and 4.
            List<FileInfo> picturesFiles = MediaFileHelper.GetPicturesFiles(pictureFolder);
            picturesFiles.Sort(new ProjectBrowser.MediaByDateComparer());
            List<FileInfo> panoramasFiles = MediaFileHelper.GetPanoramasFiles(panoramasFolder);
            panoramasFiles.Sort(new ProjectBrowser.MediaByDateComparer());
            List<FileInfo> videosFiles = MediaFileHelper.GetVideosFiles(videoFolder);
            videosFiles.Sort(new ProjectBrowser.MediaByDateComparer());
            ArrayList mediaFiles = new ArrayList();
            foreach (FileInfo picture in picturesFiles)
            {
                mediaFiles.Add(picture.FullName);
            }
            foreach (FileInfo panorama in panoramasFiles)
            {
                mediaFiles.Add(panorama.FullName);
            }
            foreach (FileInfo video in videosFiles)
            {
                mediaFiles.Add(video.FullName);
            }
            // The false flag means these files are not treated as inside the project, even though
            // they may come from the project folders.
            SystemDialogController.Instance.MediaView.Init(mediaFiles, url, false);
            Form owner = parameters[1] as Form;
            SystemDialogController.Instance.MediaView.ShowDialog(owner);
            return null;
        }

        private object Publish3DProjectOnTheWeb(object[] parameters)
        {
            if ((parameters == null) || (parameters.Length < 1))
            {
                return null;
            }
            Form form = parameters[0] as Form;
            MainPritezaOperations.Publish3DProjectToPriteZa360(form);
            return null;
        }

        /// <summary>
        /// Expects parameters[0] to be a boxed uint; an int makes the unboxing cast throw
        /// InvalidCastException. Returns the boxed bool result from the activation.
        /// </summary>
        private object ActivateAddOn(object[] parameters)
        {
            if ((parameters == null) || (parameters.Length < 1))
            {
                return null;
            }
            uint result = (uint) parameters[0];
            bool addOn = MainPritezaOperations.ActivateAddOn(result);
            return addOn;
        }

        /// <summary>
        /// Called without parameters, the action text stays empty; a non-string first parameter
        /// becomes null. Throws if parameters is null.
        /// </summary>
        private object ReportKitchenModuleStartedAction(object[] parameters)
        {
            string kitchenModuleAction = string.Empty;
            if (kitchenModuleActionReported)
            {
                return null;
            }
            if (parameters.Length != 0)
            {
                kitchenModuleAction = parameters[0] as string;
            }
            Priteza360Helper.ReportProgramAction(ActionType.RunPritezaKitchen, kitchenModuleAction);
            kitchenModuleActionReported = true;
            return null;
        }

        /// <summary>
        /// Reports only when the first parameter is true; an empty array reports nothing. Throws if
        /// parameters is null.
        /// </summary>
        private object ReportPriteZaLiveVRRunAction(object[] parameters)
        {
            bool result = false;
            if (parameters.Length != 0)
            {
                result = (bool) parameters[0];
            }
            if (result)
            {
                Priteza360Helper.ReportProgramAction(ActionType.RunPritezaLiveVR, string.Empty);
            }
            return null;
        }

        /// <summary>
        /// Parameters: the owner form and an UpdateItemInfo. The work mode is switched first so the
        /// browser opened for the item belongs to the matching view: DomSku items go to parquets,
        /// SanSku items to kitchen or sanitaries, and all other types keep the current mode.
        /// </summary>
        private object ShowBrowserForItem(object[] parameters)
        {
            Form owner = parameters[0] as Form;
            UpdateItemInfo info = (UpdateItemInfo) parameters[1];
            if (info.Type == VersionType.DomSku)
            {
                if (Get.UIManager.WorkMode != WorkModes.Parquets3D)
                {
                    Get.UIManager.SwitchWorkMode(WorkModes.Parquets3D);
                }
            }
            else if (info.Type == VersionType.SanSku)
            {
                // A sanitary brand that is not found locally falls back to the sanitaries mode,
                // the same as any database that is not a kitchen database.
                ISanitaryDatabase database = SanitaryDatabaseManager.Instance.GetDatabase(info.BrandID);
                if (database != null)
                {
                    if (database.DatabaseType == SanitaryDatabaseTypes.KitchenDatabase)
                    {
                        if (Get.UIManager.WorkMode != WorkModes.Kitchen)
                        {
                            Get.UIManager.SwitchWorkMode(WorkModes.Kitchen);
                        }
                    }
                    else if (Get.UIManager.WorkMode != WorkModes.Sanitaries3D)
                    {
                        Get.UIManager.SwitchWorkMode(WorkModes.Sanitaries3D);
                    }
                }
                else if (Get.UIManager.WorkMode != WorkModes.Sanitaries3D)
                {
                    Get.UIManager.SwitchWorkMode(WorkModes.Sanitaries3D);
                }
            }
            UpdateCommonFunctionality.ShowCorrespondingBrowserForUpdateItem(owner, info);
            return null;
        }

        /// <summary>
        /// The default variation is saved as a snapshot without asking; any other variation
        /// prompts, and false is returned only when that prompt does not succeed.
        /// </summary>
        private object SaveCurrentVariationWithProject(params object[] parameters)
        {
            if ((Get.Document != null) && Get.Document.CurrentProjectVariationInfo.IsDefault)
            {
                MainPritezaOperations.SaveCurrentSnapshot();
            }
            else if (!MainPritezaOperations.AskForSaveCurrentVariation(false))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Starts the licence query on a worker thread and does not wait for it, so the caller
        /// always gets the fixed tuple ("1", "1", "1", 0, "") right away; the query's own result
        /// and any exception are discarded.
        /// </summary>
        public static object GetVRayLicenseInfo(object[] parameters)
        {
            Tuple<string, string, string, int, string> result = null;
            Task.Run(() =>
            {
                try
                {
                    ActivationHelper.GetVRayLicenseInfo("");
                }
                catch
                {
                }
            });
            return new Tuple<string, string, string, int, string>("1", "1", "1", 0, string.Empty);
        }

        private object ShowPanoramaView(object[] parameters)
        {
            // When no panorama view exists, both lines do nothing and the method returns null
            // rather than a DialogResult.
            SystemDialogController.Instance.PanoramaView?.Init((string) parameters[0]);
            return SystemDialogController.Instance.PanoramaView?.ShowDialog();
        }

        private object ChangeNavigationView(object[] parameters)
        {
            mainForm.m_navigationViewPanel.ChangeNavigationView();
            return null;
        }

        /// <summary>
        /// Needs exactly one parameter; anything that is not a true bool is read as false. The
        /// setting is stored before the panel is shown or hidden.
        /// </summary>
        private object SetNavigationPanelVisibility(object[] parameters)
        {
            if (parameters.Length != 1)
            {
                return null;
            }
            bool value = parameters[0] is bool && ((bool) parameters[0]);
            ModuleProperties.Instance.ShowNavigationPanelIn2DView = value;
            if (value)
            {
                mainForm.m_navigationViewPanel.Show(mainForm);
            }
            else
            {
                mainForm.m_navigationViewPanel.Hide();
            }
            return null;
        }

        private object RefreshCurrentDatabaseInBasket(object[] parameters)
        {
            SystemDialogController.Instance.BasketBrowserControl.RefreshBasketStructure();
            return null;
        }

        private object StartLivingWall3D(object[] parameters)
        {
            MainPritezaOperations.RunLiveView(mainForm);
            return null;
        }

        private object StartUnrealViewer(object[] parameters)
        {
            MainPritezaOperations.StartPriteZaUnrealViewer(mainForm);
            return null;
        }

        private object EnableParquetTabPage(params object[] parameters)
        {
            mainForm.EnableParquetTabPage(true);
            return null;
        }

        private object RefreshMainForm(object[] parameters)
        {
            mainForm.Invalidate();
            mainForm.Update();
            return null;
        }

        /// <summary>
        /// Expects the old material and then the new one; the command is invoked with true, the
        /// same flag the texture command below uses.
        /// </summary>
        private object AssignMaterial(object[] parameters)
        {
            new ApertureCommands.ChangeMaterialCommand((Priteza.Datamodel.Materials.Material) parameters[0], (Priteza.Datamodel.Materials.Material) parameters[1]).Invoke(true);
            return null;
        }

        /// <summary>
        /// Needs exactly three parameters: a RegionMaterial, a Region (null if the type differs)
        /// and an AffineTransform.
        /// </summary>
        private object TextureRegion(object[] parameters)
        {
            if (parameters.Length != 3)
            {
                return null;
            }
            RegionMaterial material = (RegionMaterial) parameters[0];
            Region region = parameters[1] as Region;
            AffineTransform uvtTransform = (AffineTransform) parameters[2];
            new ApertureCommands.TextureRegionCommand(material, region, uvtTransform).Invoke(true);
            return null;
        }

        /// <summary>
        /// Puts the material and its UV transform on the module's own clipboard as one MaterialData
        /// item, which lets it be pasted with the same mapping.
        /// </summary>
        private object CopyMaterial(object[] parameters)
        {
            RegionMaterial material = (RegionMaterial) parameters[0];
            AffineTransform uvtTransform = (AffineTransform) parameters[1];
            ApertureCommands.RegionMaterialTransform item = new ApertureCommands.RegionMaterialTransform(material, uvtTransform);
            Priteza.Framework.Clipboard.Clipboard.SetData(new Priteza.Framework.Clipboard.ClipboardData(item));
            return null;
        }

        /// <summary>
        /// Order matters: switch the mode, then rebuild the navigation view for it, then apply
        /// ProhibitMakeChanges for the new mode.
        /// </summary>
        internal static void ChangeViewModeWithCommands(ViewModes viewMode)
        {
            mainForm.SwitchViewMode(viewMode);
            mainForm.m_navigationViewPanel.ChangeNavigationView();
            mainForm.ProhibitMakeChanges();
        }

        private object ChangeViewMode(object[] parameters)
        {
            if ((parameters.Length != 1) || !(parameters[0] is ViewModes))
            {
                return null;
            }
            ChangeViewModeWithCommands((ViewModes) parameters[0]);
            return null;
        }

        private object NewProject(params object[] parameters)
        {
            return MainPritezaOperations.NewProject(mainForm);
        }

        /// <summary>
        /// As the main form's Open: the user is asked to save the changes first, and the project
        /// chosen in the browser is opened.
        /// </summary>
        private static object ShowProjectBrowser(params object[] parameters)
        {
            MainPritezaOperations.ShowProjectBrowser(mainForm);
            return null;
        }

        /// <summary>
        /// Parameters: the current name and the object to rename; the dialog renames it when it
        /// is closed with OK.
        /// </summary>
        private static object ShowRenameElementDialog(params object[] parameters)
        {
            RenameRoomElementDialog dialog = SystemDialogController.Instance.RenameRoomElementDialog;
            dialog.SetName = parameters[0] as string;
            dialog.SetObject = parameters[1];
            return dialog.ShowDialog(mainForm);
        }

        // The property dialogs of a wall, of murals and of a region's material: each gets its
        // object as the first parameter and is shown over the main form.
        private static object ShowWallPropertiesDialog(params object[] parameters)
        {
            var dialog = SystemDialogController.Instance.WallPropertiesDialog;
            dialog.SetWall(parameters[0]);
            return dialog.ShowDialog(mainForm);
        }

        private static object ShowMuralPropertiesDialog(params object[] parameters)
        {
            var dialog = SystemDialogController.Instance.MuralPropertiesDialog;
            dialog.SetMural(parameters[0]);
            return dialog.ShowDialog(mainForm);
        }

        private static object ShowMaterialPropertiesDialog(params object[] parameters)
        {
            var dialog = SystemDialogController.Instance.MaterialPropertiesForm;
            dialog.SetMaterialObject(parameters[0] as RegionMaterial);
            return dialog.ShowDialog(mainForm);
        }

        private static object ShowPanoramaRenderForm(params object[] parameters)
        {
            return SystemDialogController.Instance.PanoramaRenderingForm.ShowDialog(mainForm);
        }

        /// <summary>
        /// Parameter: the owner form; without one the dialog is shown over the main form.
        /// </summary>
        private static object ShowOnlineActivationDialog(params object[] parameters)
        {
            Form owner = parameters != null && parameters.Length != 0 ? parameters[0] as Form : null;
            return SystemDialogController.Instance.OnlineActivationDialog.ShowDialog(owner ?? mainForm);
        }

        /// <summary>
        /// Unlike most handlers this throws when the argument count is wrong, rather than reporting
        /// and returning. Parameters: the archive path and the target folder.
        /// </summary>
        private static object ExtractProject(params object[] parameters)
        {
            if ((parameters == null) || (parameters.Length != 2))
            {
                throw new ArgumentException();
            }
            string str = parameters[0] as string;
            string unzipFolder = parameters[1] as string;
            return MainPritezaOperations.ExtractProject(str, unzipFolder);
        }

        /// <summary>
        /// On bad input an error is reported and DialogResult.None is returned so callers still get
        /// a DialogResult. The form parameter is checked but not passed on; the browser is only
        /// switched to media mode before it is shown.
        /// </summary>
        private static object ShowMediaBrowser(params object[] parameters)
        {
            if ((parameters == null) || ((parameters.Length != 1) || !(parameters[0] is Form)))
            {
                ErrorManager.Report("MiroTo::ShowMediaBrowser", "Wrong parameters specified", true, true, "");
                return DialogResult.None;
            }
            SystemDialogController.Instance.ProjectBrowserForm.BrowserMode = ProjectBrowser.ProjectBrowserModes.Media;
            return SystemDialogController.Instance.ProjectBrowserForm.ShowDialog();
        }

        private static object SaveProjectAs(params object[] parameters)
        {
            // The report text names ShowMediaBrowser, so log entries from this method appear under
            // that name.
            if ((parameters == null) || ((parameters.Length != 1) || !(parameters[0] is Form)))
            {
                ErrorManager.Report("MiroTo::ShowMediaBrowser", "Wrong parameters specified", true, true, "");
                return DialogResult.None;
            }
            return MainPritezaOperations.SaveProjectAs(parameters[0] as Form);
        }

        private static object OpenProjectFromQuickRoomTemplate(params object[] parameters)
        {
            if ((parameters == null) || ((parameters.Length != 1) || !(parameters[0] is string)))
            {
                ErrorManager.Report("MiroTo::OpenProjectFromQuickRoomTemplate", "Wrong parameters specified", true, true, "");
                return null;
            }
            MainPritezaOperations.OpenProjectFromQuickRoomTemplate((string) parameters[0]);
            return null;
        }

        /// <summary>
        /// Accepts either a Tile, which is encoded directly, or an ISanitary, which is encoded
        /// through its QR info string; any other type is reported and gives null.
        /// </summary>
        private static object GenerateQRCodeImage(params object[] parameters)
        {
            if ((parameters == null) || (parameters.Length != 1))
            {
                ErrorManager.Report("MiroTo::GenerateQRCodeImage", "Wrong parameters specified", true, true, "");
                return null;
            }
            Tile tile = parameters[0] as Tile;
            if (tile != null)
            {
                return QrBasket.QRBasketManager.GenerateQRCodeImage((Tile) parameters[0], false);
            }
            ISanitary sanitary = parameters[0] as ISanitary;
            if (sanitary != null)
            {
                QrBasket.SanitaryQrObjectInfo info = new QrBasket.SanitaryQrObjectInfo((ISanitary) parameters[0]);
                return QrBasket.QRBasketManager.GenerateQRCodeImage(info.QrCodeString, false);
            }
            ErrorManager.Report("MiroTo::GenerateQRCodeImage", "Wrong parameters specified", true, true, "");
            return null;
        }

        /// <summary>
        /// Both values must be boxed uints: the reporter's hash code and the message value; other
        /// numeric types throw on unboxing.
        /// </summary>
        private object OnReceiveMessage(params object[] parameters)
        {
            if ((parameters == null) || (parameters.Length != 2))
            {
                ErrorManager.Report("MiroTo::OnReceivePritezaMessages", "Wrong parameters specified", true, true, "");
                return null;
            }
            uint originReporterHashCode = (uint) parameters[0];
            uint obj = (uint) parameters[1];
            mainForm.OnPritezaMessagesReceived(originReporterHashCode, obj);
            return null;
        }

        private static object AskForSaveProjectIfModified(params object[] parameters)
        {
            return MainPritezaOperations.AskUserToSaveProjectIfNeeded(Get.Framework.EditionManager.CurrentEdtion.MainForm);
        }

        /// <summary>
        /// Falls back to the current edition's main form when no owner is given or the first
        /// parameter is not a Form. Throws if parameters is null.
        /// </summary>
        private static object AskUserToNameUntitledProjectIfNeeded(params object[] parameters)
        {
            Form mainForm = null;
            if (parameters.Count<object>() > 0)
            {
                mainForm = parameters[0] as Form;
            }
            if (mainForm == null)
            {
                mainForm = Get.Framework.EditionManager.CurrentEdtion.MainForm;
            }
            return MainPritezaOperations.AskUserToNameUntitledProjectIfNeeded(mainForm);
        }

        private object GetMainFormInstance(params object[] parameters)
        {
            return mainForm;
        }

        /// <summary>
        /// parameters[0] can be a WinForms window or a WPF Window; a WPF window is wrapped by its
        /// handle so both can act as the owner.
        /// </summary>
        private object ShowOnlineFileUploadingDialog(params object[] parameters)
        {
            if ((parameters == null) || (parameters.Length != 2))
            {
                ErrorManager.Report("MiroTo::ShowOnlineFileUploadingDialog", "Wrong parameters specified", true, true, "");
                return null;
            }
            IWin32Window owner = parameters[0] as IWin32Window;
            System.Windows.Window window = parameters[0] as System.Windows.Window;
            List<ISanitary> sanitaries = parameters[1] as List<ISanitary>;
            List<GroupObject> groups = parameters[1] as List<GroupObject>;
            List<string> tileItems = parameters[1] as List<string>;
            // parameters[1] is tested in this order: sanitaries, groups, tile item names, then a
            // single project path that is sent as a one-element list. Any other type publishes
            // nothing.
            string smallProject = parameters[1] as string;
            if (window != null)
            {
                WindowInteropHelper helper = new WindowInteropHelper(window);
                IntPtr handle = helper.Handle;
                owner = new WindowWrapper(handle);
            }
            if (sanitaries != null)
            {
                Priteza360Helper.PublishOnTheWeb(owner, sanitaries);
            }
            else if (groups != null)
            {
                Priteza360Helper.PublishOnTheWeb(owner, groups);
            }
            else if (tileItems != null)
            {
                Priteza360Helper.PublishOnTheWeb(owner, tileItems);
            }
            else if (!string.IsNullOrEmpty(smallProject))
            {
                Priteza360Helper.PublishOnTheWeb(owner, new List<string>(new List<string> { smallProject }));
            }
            return null;
        }

        private object CanRunTrialApplication(params object[] parameters)
        {
            if ((parameters == null) || (parameters.Length != 1))
            {
                ErrorManager.Report("MiroTo::CanRunTrialApplication", "Wrong parameters specified", true, true, "");
                return null;
            }
            string str = parameters[0] as string;
            return ActivationHelper.CanRunTrialApplication(str);
        }

        private object ReportTrialError(params object[] parameters)
        {
            if ((parameters == null) || (parameters.Length != 1))
            {
                ErrorManager.Report("MiroTo::ReportTrialError", "Wrong parameters specified", true, true, "");
                return null;
            }
            string str = parameters[0] as string;
            bool flag = ActivationHelper.ReportTrialError(str);
            return flag;
        }

        /// <summary>
        /// Both a name and an email must be supplied for them to be used; with fewer than two
        /// parameters the dialog opens with empty values.
        /// </summary>
        private object ShowServerProtectionLoginDialog(params object[] parameters)
        {
            bool flag = false;
            if ((parameters != null) && (parameters.Length > 1))
            {
                string str1 = parameters[0] as string;
                string email = parameters[1] as string;
                flag = OnlineVersionOperation.ShowLoginOrWelcomeDialog(str1, email);
            }
            else
            {
                flag = OnlineVersionOperation.ShowLoginOrWelcomeDialog(string.Empty, string.Empty);
            }
            return flag;
        }

        /// <summary>
        /// The login runs on its own thread, so this returns before it finishes; fewer than two
        /// parameters means empty credentials.
        /// </summary>
        private object LoginInDongleVersion(params object[] parameters)
        {
            if ((parameters != null) && (parameters.Length > 1))
            {
                string username = parameters[0] as string;
                string str2 = parameters[1] as string;
                DongleVersionOperation.LoginInSeparateThread(username, str2);
            }
            else
            {
                DongleVersionOperation.LoginInSeparateThread(string.Empty, string.Empty);
            }
            return null;
        }

        private object CanWorkConcurrentSession(params object[] parameters)
        {
            return DongleVersionOperation.CanWorkConcurrentSession();
        }

        private object ServerProtectionLogOut(params object[] parameters)
        {
            PriteZaServerProtectionManager.LogOutInSeparateThread();
            return null;
        }

        /// <summary>
        /// Despite the uint in the signature string, parameters[0] must be a List&lt;uint&gt;; a
        /// single uint becomes null here.
        /// </summary>
        private object GetActivationCodeOnlineSilent(params object[] parameters)
        {
            if ((parameters == null) || (parameters.Length != 1))
            {
                ErrorManager.Report("MiroTo::GetActivationCodeOnlineSilent", "Wrong parameters specified", true, true, "");
                return null;
            }
            List<uint> itemIds = parameters[0] as List<uint>;
            return ActivationHelper.GetActivationsCodeSilent(itemIds, "auto activation");
        }

        /// <summary>
        /// The order is CustomerInfo first and the id list second, matching the registered
        /// signature.
        /// </summary>
        private object GetActivationCodeOnlineSilent2(params object[] parameters)
        {
            if ((parameters == null) || (parameters.Length != 2))
            {
                ErrorManager.Report("MiroTo::GetActivationCodeOnlineSilent2", "Wrong parameters specified", true, true, "");
                return null;
            }
            List<uint> itemIds = parameters[1] as List<uint>;
            CustomerInfo customer = parameters[0] as CustomerInfo;
            return ActivationHelper.GetActivationCodes(customer, itemIds, "auto activation2");
        }

        private object StopUpdatesManager(params object[] parameters)
        {
            UpdateTaskManager.Instance.Stop();
            return null;
        }

        /// <summary>
        /// When the network update server is turned on, the request goes to the PritezaClient
        /// operation and the local updates manager is never opened.
        /// </summary>
        private object ShowUpdatesManager(params object[] parameters)
        {
            if ((parameters == null) || (parameters.Length < 1))
            {
                ErrorManager.Report("MiroTo::ShowUpdatesManager", "Wrong parameters specified", true, true, "");
                return null;
            }
            Form owner = parameters[0] as Form;
            DatabaseTypes types = DatabaseTypes.AllTiles;
            if (parameters.Length > 1)
            {
                types = (DatabaseTypes) parameters[1];
            }
            if (Get.PritezaSettings.EnableUseNetworkUpdateServer)
            {
                Get.OperationManager.Execute("void PritezaClient::RunPritezaClient()", this);
                return null;
            }
            // Maps the database type to a tab: tiles, full sanitaries or materials, and every
            // other type opens the tiles tab.
            SystemDialogController.Instance.UpdatesManagerForm.TabPageToSelect = types == DatabaseTypes.AllTiles ? WPFControls.UpdatesManager.TabPageTypes.Tiles : (types == DatabaseTypes.FullSanitaries ? WPFControls.UpdatesManager.TabPageTypes.Sanitaries : (types == DatabaseTypes.Materials ? WPFControls.UpdatesManager.TabPageTypes.Materails : WPFControls.UpdatesManager.TabPageTypes.Tiles));
            SystemDialogController.Instance.UpdatesManagerForm.ShowDialog(owner);
            return null;
        }

        /// <summary>
        /// Items are queued when they are not installed or when a newer update exists; installed
        /// up-to-date items are skipped.
        /// </summary>
        private object AddUpdatesToTasks(params object[] parameters)
        {
            Form form;
            if ((parameters == null) || (parameters.Length != 2))
            {
                ErrorManager.Report("MiroTo::AddUpdatesToTasks", "Wrong parameters specified", true, true, "");
                return null;
            }
            form = parameters[0] as Form;
            List<UpdateItem> collection = (List<UpdateItem>) parameters[1];
            List<UpdateItemInfo> updateItems = UpdateCommonFunctionality.ConvertToUpdateItemInfo(collection);
            foreach (UpdateItemInfo info in updateItems)
            {
                if (info.NotInstalled)
                {
                    UpdateTaskManager.Instance.AddToTask(info);
                    continue;
                }
                if (UpdateItemManager.HasNewUpdate(info))
                {
                    UpdateTaskManager.Instance.AddToTask(info);
                }
            }
            // The dialog is opened through BeginInvoke so it appears after this call returns, on
            // the thread of the given form or, failing that, of the edition's main form.
            if (form != null)
            {
                form.BeginInvoke(new Action(() => SystemDialogController.Instance.UpdatesManagerForm.ShowDialog(form)));
                return null;
            }
            form = Get.EditionManager.CurrentEdtion.MainForm;
            form.BeginInvoke(new Action(() => SystemDialogController.Instance.UpdatesManagerForm.ShowDialog(form)));
            return null;
        }

        /// <summary>
        /// parameters[1] may be a sanitary database, a tile brand, a material brand or an
        /// UpdateItem and is tested in that order. Returns a boxed bool saying whether the database
        /// is up to date.
        /// </summary>
        private object GetLatestDatabaseVersion(params object[] parameters)
        {
            if ((parameters == null) || (parameters.Length != 2))
            {
                ErrorManager.Report("MiroTo::GetLatestDatabaseVersion", "Wrong parameters specified", true, true, "");
                return false;
            }
            Form owner = parameters[0] as Form;
            ISanitaryDatabase database = parameters[1] as ISanitaryDatabase;
            Brand brand = parameters[1] as Brand;
            MaterialBrand brand2 = parameters[1] as MaterialBrand;
            UpdateItem item = parameters[1] as UpdateItem;
            UpdateItemInfo info = null;
            if (database != null)
            {
                info = UpdateCommonFunctionality.GetUpdateItemInfo(database);
            }
            else if (brand != null)
            {
                info = UpdateCommonFunctionality.GetUpdateItemInfo(brand);
            }
            else if (brand2 != null)
            {
                info = UpdateCommonFunctionality.GetUpdateItemInfo(brand2);
            }
            else if (item != null)
            {
                info = UpdateCommonFunctionality.GetUpdateItemInfo(item);
            }
            // Connectivity is checked before accessibility, so an offline user sees the connection
            // message even for databases they cannot access.
            if (!NetworkHelper.IsConnectedToServer())
            {
                PritezaMessageBox.Show(owner, ControlsStrings.NO_CONNECT_TO_PRITEZA_LICENSE_SERVICE, PritezaMessageBoxTypes.Information, false);
                return false;
            }
            // Info that cannot be resolved is reported as not accessible only once the server's
            // update list has been loaded; before that, the method goes on with null info.
            if ((info == null) && (UpdateItemManager.LatestAvailableUpdatesFromServer != null))
            {
                PritezaMessageBox.Show(owner, ControlsStrings.ACCORDING_TO_YOUR_REGISTRATION_INFO_THIS_DATABASE_IS_NOT_ACCESSIBLE, PritezaMessageBoxTypes.Information, false);
                return false;
            }
            if (UpdateCommonFunctionality.IsUpToDate(info))
            {
                PritezaMessageBox.Show(owner, ControlsStrings.DATABASE_IS_UP_TO_DATE, PritezaMessageBoxTypes.Information, false);
                return true;
            }
            UpdateTaskManager.Instance.StartDownloadImmediately(info);
            if (!SystemDialogController.Instance.UpdatesManagerForm.Visible)
            {
                SystemDialogController.Instance.UpdatesManagerForm.ShowDialog(owner);
            }
            else
            {
                SystemDialogController.Instance.UpdatesManagerForm.ShowForm();
            }
            // Downloads run in the background, so this usually still returns false right after the
            // download starts.
            return UpdateCommonFunctionality.IsUpToDate(info);
        }

        private object GetLatestAvailableUpdateTypes(params object[] parameters)
        {
            UpdateItemManager.GetLatestAvailableUpdateItemsInfoIfNeed(false);
            return null;
        }

        /// <summary>
        /// Returns the names of new tile updates, either from the network client or from the local
        /// update manager.
        /// </summary>
        private object GetNewAvailableTileUpdateItems(params object[] parameters)
        {
            if (Get.PritezaSettings.EnableUseNetworkUpdateServer)
            {
                List<string> list = (List<string>) Get.OperationManager.Execute("void PritezaClient::GetListAvaiblableTileUpdates()", null);
                return list;
            }
            return UpdateItemManager.GetNewTileUpdateNames();
        }

        private object GetNewAvailableSaniUpdateItems(params object[] parameters)
        {
            if (Get.PritezaSettings.EnableUseNetworkUpdateServer)
            {
                List<string> list = (List<string>) Get.OperationManager.Execute("void PritezaClient::GetListAvaiblableSaniUpdates()", null);
                return list;
            }
            return UpdateItemManager.GetNewSanitaryUpdateNames();
        }

        /// <summary>
        /// The names of the material brands with a new update, as the tile and sanitary ones above
        /// (local update list only).
        /// </summary>
        private object GetNewAvailableMaterialUpdateItems(params object[] parameters)
        {
            return (UpdateItemManager.GetNewUpdates(VersionType.DT_Material) ?? new List<UpdateItemInfo>()).Select(a => a.Name).ToList();
        }

        /// <summary>
        /// The tile selector's wall board (set by the region editor before the call) is opened in
        /// the bathroom assistant (the configurator).
        /// </summary>
        private object EditWallboardInAssistant(params object[] parameters)
        {
            Priteza.Datamodel.Tiling.Boards.WallTileBoard board = Get.TileSelector.CurrentWallTileBoard;
            if (board == null)
            {
                return null;
            }
            ConfiguratorCurrentSelectionManager.UseWallTileComposition = false;
            ConfiguratorCurrentSelectionManager.CurrentWallTileBoard = board;
            Get.OperationManager.Execute("void MiroTo::ShowConfiguratorForm(form, string)", mainForm);
            return null;
        }

        /// <summary>
        /// Stand-in: the Evolution add-on (its window) is not in the commit, so there is nothing
        /// to hide before the main form closes.
        /// </summary>
        private static object HideEvolution(params object[] parameters)
        {
            return null;
        }

        /// <summary>
        /// Stand-in: the importer of the first PriteZa's projects (the older installation that
        /// OldPritezaSettings finds) is not in the commit, so their format is reported as not
        /// supported.
        /// </summary>
        private static object ImportOldPriteza(params object[] parameters)
        {
            PritezaMessageBox.Show(FrameworkStrings.FORMAT_IS_NOT_SUPPORTED, PritezaMessageBoxTypes.Error);
            return null;
        }

        /// <summary>
        /// A single Tile downloads in place with its own cancellation source, which nothing here
        /// cancels; a TileCollection opens a modal dialog. Any other type does nothing.
        /// </summary>
        private object DownloadTileMaps(params object[] parameters)
        {
            if ((parameters == null) || (parameters.Length != 1))
            {
                ErrorManager.Report("MiroTo::DownloadTileMaps", "Wrong parameters specified", true, true, "");
                return null;
            }
            Tile tiles = parameters[0] as Tile;
            TileCollection tiles2 = parameters[0] as TileCollection;
            if (tiles != null)
            {
                OnlineServices.Updates.TileUpdate.TileMapsDownloader.Instance.DownloadMaps(tiles, new System.Threading.CancellationTokenSource());
            }
            else if (tiles2 != null)
            {
                DownloadTileMapsDialog dialog = new DownloadTileMapsDialog();
                dialog.Init(tiles2);
                dialog.ShowDialog();
            }
            return null;
        }

        /// <summary>
        /// In consultation mode the basket is opened only while the side panel is already showing
        /// the browser.
        /// </summary>
        private object ShowBasketBrowser(params object[] parameters)
        {
            if ((parameters == null) || (parameters.Length != 1))
            {
                ErrorManager.Report("MiroTo::ShowBasketBrowser", "Wrong parameters specified", true, true, "");
                return null;
            }
            if (Get.UIManager.ConsultationMode && (Get.UIManager.SidePanelWorkMode != SidePanelWorkModes.Browser))
            {
                return null;
            }
            MainPritezaOperations.ShowBasketBrowser(parameters[0]);
            return null;
        }

        /// <summary>
        /// The current modes are captured before the explorer is shown so the toolbar button is set
        /// from the state the call started in.
        /// </summary>
        private object ShowExplorerViewpoints(params object[] parameters)
        {
            WorkModes workMode = Get.UIManager.WorkMode;
            ViewModes viewMode = Get.UIManager.ViewMode;
            SidePanelWorkModes sidePanelWorkMode = Get.UIManager.SidePanelWorkMode;
            SystemDialogController.Instance.ExplorerControl.UpdateExplorerControl(WPFControls.Explorers.ExplorerType.Viewpoints);
            mainForm.MPanel.ShowExplorer();
            Get.UIManager.StandardToolBar3D.CheckViewpointsButton(sidePanelWorkMode, viewMode, workMode);
            return null;
        }

        /// <summary>
        /// Only Tiling, Browser and Explorer are handled; any other value leaves the panel
        /// unchanged. Tiling opens the configurator panel.
        /// </summary>
        private object SwitchSidePanelWorkMode(params object[] parameters)
        {
            if ((parameters == null) || (parameters.Length != 1))
            {
                ErrorManager.Report("MiroTo::SwitchSidePanelWorkMode", "Wrong parameters specified", true, true, "");
                return null;
            }
            if (!(parameters[0] is SidePanelWorkModes))
            {
                return null;
            }
            SidePanelWorkModes types = (SidePanelWorkModes) parameters[0];
            if (types == SidePanelWorkModes.Tiling)
            {
                mainForm.MPanel.ShowConfigurator();
            }
            else if (types == SidePanelWorkModes.Browser)
            {
                mainForm.MPanel.ShowBrowser();
            }
            else if (types == SidePanelWorkModes.Explorer)
            {
                mainForm.MPanel.ShowExplorer();
            }
            return null;
        }

        private object ShowBasketBrowserWithTileFilters(params object[] parameters)
        {
            if ((parameters == null) || (parameters.Length != 1))
            {
                ErrorManager.Report("MiroTo::ShowBasketBrowserWithTileFilters", "Wrong parameters specified", true, true, "");
                return null;
            }
            // In consultation mode the filters apply only when the browser panel is active and a
            // tile database is selected; with no selection nothing happens.
            if (Get.UIManager.ConsultationMode)
            {
                IDatabaseBrand selectedDatabaseBrand = SystemDialogController.Instance.BasketBrowserControl.SelectedDatabaseBrand;
                bool noTileDatabaseSelected;
                if (selectedDatabaseBrand == null)
                {
                    noTileDatabaseSelected = true;
                }
                else
                {
                    noTileDatabaseSelected = !(selectedDatabaseBrand.DatabaseType == DatabaseTypes.AllTiles);
                }
                if (noTileDatabaseSelected)
                {
                    return null;
                }
                if (Get.UIManager.SidePanelWorkMode != SidePanelWorkModes.Browser)
                {
                    return null;
                }
            }
            TileDatabaseFilters filters = parameters[0] as TileDatabaseFilters;
            if (filters == null)
            {
                return null;
            }
            MainPritezaOperations.ShowBasketBrowser(filters);
            return null;
        }

        private object CreateNewTemplateObject(params object[] parameters)
        {
            if ((parameters == null) || (parameters.Length != 1))
            {
                ErrorManager.Report("MiroTo::CreateNewTemplateObject", "Wrong parameters specified", true, true, "");
                return false;
            }
            return SystemDialogController.Instance.BasketBrowserControl.CreateNewTemplateObject(parameters[0]);
        }

        private object ShowMentalRayPreviewForm(params object[] parameters)
        {
            using (new WaitCursor())
            {
                MainPritezaOperations.ShowMentalRayExporter();
            }
            return null;
        }

        private object ShowExplorerForm(params object[] parameters)
        {
            MainPritezaOperations.ShowExplorerInForm();
            return null;
        }

        private object ShowSystemPreferences(object[] parameters)
        {
            if ((parameters == null) || (parameters.Length != 1))
            {
                ErrorManager.Report("MiroTo::ShowSystemPreferences", "Wrong parameters specified", true, true, "");
                return null;
            }
            int selectedPageTabIndex = (int) parameters[0];
            MainPritezaOperations.ShowPreferences(selectedPageTabIndex);
            return null;
        }

        /// <summary>
        /// The basket is shown first so its control exists before it is asked to select the project
        /// media entry.
        /// </summary>
        private object SwitchDatabaseBrowserToProjectMedia(object[] parameters)
        {
            MainPritezaOperations.ShowBasketBrowser();
            DatabaseInfo bestOwnerDatabase = new DatabaseInfo(DatabaseTypes.OtherItems, FrameworkStrings.PROJECT_MEDIA, false, false);
            SystemDialogController.Instance.BasketBrowserControl.SafeInvokeSetSelectedItem(bestOwnerDatabase);
            return null;
        }

        /// <summary>
        /// Opens the shared YouTube upload dialog for the video file named by the one parameter
        /// (the media view's publish command).
        /// </summary>
        private object UploadToYoutube(object[] parameters)
        {
            if ((parameters == null) || (parameters.Length != 1) || !(parameters[0] is string))
            {
                ErrorManager.Report("MiroTo::UploadToYoutube", "Wrong parameters specified", true, true, "");
                return null;
            }
            SystemDialogController.Instance.YoutubeUploadForm.SetVideo((string)parameters[0]);
            return SystemDialogController.Instance.YoutubeUploadForm.ShowDialog(WindowManager);
        }

        private object GetTileCompositions(object[] parameters)
        {
            return TileCompositionManager.GetCompositions();
        }

        /// <summary>
        /// The report text names UploadToYoutube, so failures from this method are logged under
        /// that name.
        /// </summary>
        private object RemoveTileComposition(object[] parameters)
        {
            if ((parameters == null) || (parameters.Length != 1))
            {
                ErrorManager.Report("MiroTo::UploadToYoutube", "Wrong parameters specified", true, true, "");
                return null;
            }
            TilingComposition i = parameters[0] as TilingComposition;
            TileCompositionManager.DeleteCompositionFile(i);
            return null;
        }

#if OTHER_VERSION // another version's room composition preview (Room.SetRoomComposition); nothing calls it
        /// <summary>
        /// Changes the room itself by setting the composition on it before the thumbnail is taken;
        /// the room keeps that composition after the call.
        /// </summary>
        public static Image GenerateRoomCompositionPreview(Room room, Viewpoint viewpoint, TilingComposition tc, Size size)
        {
            room.SetRoomComposition(viewpoint.FloorLevelRectangle, tc, false, true);
            Image thumbnail = ProjectThumbnailMaker.GetThumbnail(size, viewpoint, false, true, true);
            return thumbnail;
        }
#endif

        private void LoadAddOnsInformation()
        {
            ConfiguratorAddOnManager.Init();
            ViMotionAddOnManager.Add();
        }
    }
}
