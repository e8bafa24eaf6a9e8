/*
 * Plugs the level editor into the host framework as a module. The constructor sets the module's
 * identity and installs global commanders. Initialize then registers forms, property sets,
 * controls and strings under numeric ids, and ResourceInitCompleted maps the editor views onto
 * named view panels and publishes the static handlers as named operations. Each operation receives
 * an object array; where a handler checks the argument count and type, a mismatch returns null
 * without doing anything, and only the catalog getters return data. Several handlers configure a
 * ViewInstances dialog with one call and show or read it with the next, so the order of those
 * calls matters.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using ApertureDialogs;
using ApertureMaterialTools;
using ApertureTools;
using ApertureUi;
using Toolbars;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Datamodel.ExternalManagment;
using Priteza.Framework;
using Priteza.Framework.Forms;
using static Priteza.Framework.Get;
using Priteza.Framework.Module;
using Priteza.Framework.Module.Operations;
using Priteza.Framework.Module.Resource;
using Priteza.Framework.Settings;
using Priteza.Framework.Skin;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.Util;
using Priteza.LevelEditor;
using Priteza.LevelEditor.ApertureConstructor;
using Priteza.LevelEditor.ApertureConstructor.XMLDescriptor;

[assembly: Priteza.Framework.Module.ModuleType(typeof(global::App.Apertures.LevelEditorModule))]

namespace App.Apertures
{
    public partial class LevelEditorModule : AbstractModule
    {
        /// <summary>
        /// Created in Initialize. Every view registered as a control or view panel is read from it,
        /// so it must exist before RegisterControls and RegisterViewPanels run.
        /// </summary>
        private LevelEditorForm levelEditorForm;

        /// <summary>
        /// The assembly path is lowercased with the invariant culture so the identity string does
        /// not vary with the user's locale, for example with the Turkish dotted and dotless i.
        /// </summary>
        public LevelEditorModule() :
            base(new Guid("{3E34ACDD-56ED-455e-81C7-0012E58A18AC}"), new Version(1, 0), typeof(LevelEditorModule).Assembly.Location.ToLower(CultureInfo.InvariantCulture))
        {
            DisplayName = "Level Editor";
            // Subscribed in the constructor rather than in Initialize, so
            // ApertureEditor2.ReloadSettings is wired up as soon as the module object exists.
            Get.PritezaSettings.CurrentUserSettings.OnModulePropertiesLoaded += OnModulePropertiesLoaded;
            // The framework's draft element and edge editing goes through the commands library's commanders.
            Priteza.Framework.DraftElements.DraftElementManager.Commander = new ApertureCommands.DraftElementCommander();
            Priteza.Framework.ModuleCommunications.DataModelUpdator.Instance.EdgeCommander = ApertureCommands.EdgeCommander2.Instance;
            // Room object pictures (plan and wall views) are rendered through the 3D viewer, not the default placeholder.
            Priteza.Geom3D.Objects3d.Object3D.CurImageGenerator = new global::Viewer3D.ViewerImageGenerator();
        }

        #region AbstractModule Members

        /// <summary>
        /// Order matters here. The serializer is added first, and the form is created before
        /// RegisterControls reads its views. The CommonForms viewers are assigned last, after
        /// RegisterForms has registered their dialog sources.
        /// </summary>
        protected override void Initialize(IFramework framework)
        {
            ExternalManagers.AddManager(ApertureSerializer.Instance);

            levelEditorForm = new LevelEditorForm();
            RegisterProperties();
            RegisterControls(framework.SkinManager.Skin);
            RegisterStrings();
            RegisterForms();

            CommonForms.Instance.AperturePropertiesViewer = new AperturePropertiesViewer2();
            // The window sill viewer comes from ViewInstances.SessionStateInstance, the same
            // source registered as form 9 in RegisterForms.
            CommonForms.Instance.WindowSillPropertiesViewer = ViewInstances.SessionStateInstance;
        }

        /// <summary>
        /// Each dialog gets a numeric id unique among this module's forms: 1 to 9, and 1006. The
        /// explicit casts to Form throw InvalidCastException if a ViewInstances member is not a
        /// Form.
        /// </summary>
        private void RegisterForms()
        {
            FormResources.Add((Form)ViewInstances.ToolOptionsInstance, this, 1, "Aperture construction Form", "Aperture construction Form");
            FormResources.Add((Form)ViewInstances.BrushRegistryInstance, this, 2, "Select Handle Dialog", "Select Handle Dialog");
            FormResources.Add((Form)ViewInstances.DataSourceInstance, this, 3, "Select Shape Dialog", "Select Shape Dialog");
            FormResources.Add((Form)ViewInstances.ViewCacheInstance, this, 4, "Save Custom Aperture Dialog", "Save Custom Aperture Dialog");
            FormResources.Add((Form)ViewInstances.CyPanelInstance, this, 5, "Sani Material Selection Form", "Selects material for aperture created out of sanitary");
            FormResources.Add((Form)ViewInstances.ToolStateInstance, this, 6, "Material Selection Form For Welriren",
                "Selects material for welriren windows");
            FormResources.Add((Form)ViewInstances.ViewHelperInstance, this, 7, "Advanced Light Settings Form", "Advanced Light Settings Form");
            FormResources.Add((Form)ViewInstances.CodeInputDialogInstance, this, 8, "AR Measurement Import Form", "AR Measurement Import Form");

            FormResources.Add((Form)ViewInstances.SessionStateInstance, this, 9, "WindowSillAssistant",
                "Assistant with properties for WindowSill");

            // Id 1006 sits apart from the 1 to 9 block, so new forms can take ids from 10 upward
            // without colliding with it.
            FormResources.Add((Form)ViewInstances.BrushCatalogInstance, this, 1006, "TMP: QuickRoomDialog", "");
        }

        private void OnModulePropertiesLoaded()
        {
            ApertureEditor2.ReloadSettings();
        }

        private void RegisterProperties()
        {
            PropertiesResources.Add(ModuleProperties.Instance, false, this, 1, "LevelEditor properties", "");
        }

        /// <summary>
        /// Control ids are grouped: 11 to 16 for the function-panel tab pages, 21 to 25 for the
        /// main views, and 2001 upward for toolbars.
        /// </summary>
        private void RegisterControls(Priteza.Framework.Skin.Skin skin)
        {
            ControlResources.Add(levelEditorForm.WallView, this, 11, "LevelEditor/TabPageWall", "");
            ControlResources.Add(levelEditorForm.ApertureView, this, 12, "LevelEditor/TabPageAperture", "");
            ControlResources.Add(levelEditorForm.RoofView, this, 13, "LevelEditor/TabPageRoof", "");
            ControlResources.Add(levelEditorForm.LightView, this, 14, "LevelEditor/TabPageLight", "");
            ControlResources.Add(levelEditorForm.RoofDormerView, this, 15, "LevelEditor/TabPageRoofDormer", "");
            ControlResources.Add(levelEditorForm.InsideLightView, this, 16, "LevelEditor/TabPageInsideLight", "");

            ControlResources.Add(levelEditorForm.LevelView, this, 21, "LevelEditor/ViewLevel", "");
            ControlResources.Add(levelEditorForm.FaceView, this, 22, "LevelEditor/ViewFace", "");
            ControlResources.Add(levelEditorForm.SunSkyView, this, 23, "LevelEditor/ViewSunSky", "");
            ControlResources.Add(levelEditorForm.SunSkyFaceView, this, 24, "LevelEditor/ViewSunSkyFace", "");
            ControlResources.Add(levelEditorForm.MuralFaceView, this, 25, "LevelEditor/ViewMuralFace", "");

            // Toolbar ids follow the enumeration order of GetAllToolBars. The postfix increment
            // gives the first toolbar 2001 and the third 2003, so reordering that list changes the
            // ids its toolbars are registered under.
            int index = 0;
            foreach (Control toolBar in DoubleLevelToolBarFactory.GetAllToolBars())
            {
                ControlResources.Add(toolBar, this, 2001 + index++, "TMP: " + toolBar.Name, "");
            }
        }

        private void RegisterStrings()
        {
            StringResources.Add(LevelStrings.Instance, this, 1, "String resources of LevelEditor", "String resources of LevelEditor");
        }

        /// <summary>
        /// MAINVIEW paths take the main drawing views and FUNCPANEL paths take the side tab pages.
        /// This dereferences levelEditorForm, which is only assigned in Initialize, so calling it
        /// earlier throws NullReferenceException.
        /// </summary>
        private void RegisterViewPanels()
        {
            ViewPanelManager.RegisterViewPanel("MAINVIEW/LEVEL_FLOOR", levelEditorForm.LevelView);
            ViewPanelManager.RegisterViewPanel("MAINVIEW/LEVEL_WALL", levelEditorForm.FaceView);
            ViewPanelManager.RegisterViewPanel("MAINVIEW/LEVEL_MURAL", levelEditorForm.MuralFaceView);
            ViewPanelManager.RegisterViewPanel("MAINVIEW/LEVEL_SUNSKY", levelEditorForm.SunSkyView);
            ViewPanelManager.RegisterViewPanel("MAINVIEW/LEVEL_SUNSKY_WALL", levelEditorForm.SunSkyFaceView);

            ViewPanelManager.RegisterViewPanel("FUNCPANEL/ROOM/WALL", levelEditorForm.WallView);
            ViewPanelManager.RegisterViewPanel("FUNCPANEL/ROOM/DW", levelEditorForm.ApertureView);
            ViewPanelManager.RegisterViewPanel("FUNCPANEL/ROOM/ROOF", levelEditorForm.RoofView);
            ViewPanelManager.RegisterViewPanel("FUNCPANEL/ROOM/ROOFDORMER", levelEditorForm.RoofDormerView);
            ViewPanelManager.RegisterViewPanel("FUNCPANEL/VIEW/LIGHT/LIGHT", levelEditorForm.LightView);
            ViewPanelManager.RegisterViewPanel("FUNCPANEL/VIEW/LIGHT/INNER/INSIDELIGHT", levelEditorForm.InsideLightView);
        }

        /// <summary>
        /// The base implementation runs first. View panels are then registered before the
        /// operations that other modules can invoke by name.
        /// </summary>
        public override void ResourceInitCompleted()
        {
            base.ResourceInitCompleted();
            RegisterViewPanels();
            RegisterOperations();
        }

        #endregion

        /// <summary>
        /// The dialog is shown with OnQuickRoomDialogClosed as its callback, and the room is
        /// selected afterwards. A null or empty name leaves the dialog's selection as it was, and
        /// the wait cursor is disposed when the using block ends.
        /// </summary>
        public static void OpenQuickRoom(string roomName)
        {
            using (new WaitCursor())
            {
                ViewInstances.BrushCatalogInstance.ShowDialog(EditionManager.CurrentEdtion.MainForm, OnQuickRoomDialogClosed);
                if (!String.IsNullOrEmpty(roomName))
                {
                    ViewInstances.BrushCatalogInstance.SelectRoom(roomName);
                }
            }
        }

        /// <summary>
        /// Unlike OpenQuickRoom, the room is selected before the dialog opens.
        /// OnQuickRoomDialogClosed runs with null arguments only when the dialog returns OK; any
        /// other result skips it.
        /// </summary>
        public static void OpenQuickRoomNew(string roomName)
        {
            using (new WaitCursor())
            {
                if (!String.IsNullOrEmpty(roomName))
                {
                    ViewInstances.BrushCatalogInstance.SelectRoom(roomName);
                }
                if (ViewInstances.BrushCatalogInstance.ShowDialog(EditionManager.CurrentEdtion.MainForm) == DialogResult.OK)
                    OnQuickRoomDialogClosed(null, null);
            }
        }

        #region Operations

        /// <summary>
        /// Anything but a single string argument returns null without opening the dialog. An empty
        /// string opens it without selecting a room.
        /// </summary>
        private static object ShowQuickRoomDialog(params object[] args)
        {
            if (args.Length != 1 || !(args[0] is string))
                return null;
            OpenQuickRoom((string)args[0]);
            return null;
        }

        /// <summary>
        /// Same argument rule as ShowQuickRoomDialog, but routed to the select-first variant
        /// OpenQuickRoomNew.
        /// </summary>
        private static object ShowQuickRoomDialogNew(params object[] args)
        {
            if (args.Length != 1 || !(args[0] is string))
                return null;
            OpenQuickRoomNew((string)args[0]);
            return null;
        }

        /// <summary>
        /// Casts args[0] directly, so the caller must pass at least one argument and it must be a
        /// string file path.
        /// </summary>
        private static object ImportWebPlannerProject(params object[] args)
        {
            App.Geometry.WebPlannerImporter.ImportFile((string)args[0]);
            return null;
        }

        /// <summary>
        /// The code is taken from the dialog rather than from args. Nothing is imported unless the
        /// dialog returns OK.
        /// </summary>
        private static object ImportArMeasureProject (params object[] args)
        {
            ArCodeInputDialog codeDialog = ViewInstances.CodeInputDialogInstance;

            if (codeDialog.ShowDialog() == DialogResult.OK)
            {
                Editor.Import.WebPlannerImporter.ImportByPin(codeDialog.EnteredCode);
            }

            return null;
        }


        /// <summary>
        /// Only an L-shaped room with exactly two non-system lights is changed. The first light
        /// stops casting shadows in every mode, and the second keeps its X but moves to the level's
        /// centre Y; for a level spanning Y 0 to 400, a second light at (150, 50) moves to (150,
        /// 200). Any other room type, any other light count, or a null document leaves the lights
        /// unchanged.
        /// </summary>
        private static void AdjustLightsForRoomType(String roomType)
        {
            Priteza.Datamodel.Document.Document document = Get.Document;
            if (document==null) return;
            if (roomType == FrameworkStrings.LSHAPE_ROOM)
            {
                List<Light> lights = global::ApertureCommands.LightCommands.GetNonSystemLights(document);
                if (lights.Count != 2) return;

                lights[0].EnableShadowInAllModes(false);

                lights[1].Location2D = new Priteza.Geom2D.Point2D(lights[1].Location2D.X, document.CurrentLevel.BoundingRectangle.CenterY);
            }
        }

        /// <summary>
        /// The name strings are the keys callers look up, so they must match exactly. The key
        /// ImportARMeasureProject differs in case from the handler ImportArMeasureProject, and it
        /// is the key string that counts.
        /// </summary>
        private static void RegisterOperations()
        {
            Get.OperationManager.Register(new Operation("void LevelEditor::ShowQuickRoomDialog(string)", ShowQuickRoomDialog, string.Empty));
            Get.OperationManager.Register(new Operation("void LevelEditor::ShowQuickRoomDialogNew(string)", ShowQuickRoomDialogNew, string.Empty));
            Get.OperationManager.Register(new Operation("void LevelEditor::ImportWebPlannerProject(string)", ImportWebPlannerProject, string.Empty));
            Get.OperationManager.Register(new Operation("void LevelEditor::ImportARMeasureProject(string)", ImportArMeasureProject, string.Empty));
            Get.OperationManager.Register(new Operation("void LevelEditor::GetPredefinedDoorTypes()", GetPredefinedDoorTypes, string.Empty));
            Get.OperationManager.Register(new Operation("void LevelEditor::GetPredefinedWindowTypes()", GetPredefinedWindowTypes, string.Empty));
            Get.OperationManager.Register(new Operation("void LevelEditor::GetCapApertures()", GetCapApertures, string.Empty));
            Get.OperationManager.Register(new Operation("void LevelEditor::LoadApertureAndEnableTool(ApertureDatabaseObject)", LoadApertureAndEnableTool, string.Empty));

            Get.OperationManager.Register(new Operation("void LevelEditor::ShowAdvancedLightPropertiesForm()", ShowAdvancedLightPropertiesForm, string.Empty));
            Get.OperationManager.Register(new Operation("void LevelEditor::ShowModalAdvancedLightPropertiesForm()", ShowModalAdvancedLightPropertiesForm, string.Empty));
            Get.OperationManager.Register(new Operation("void LevelEditor::ShowAdvancedLightPropertiesFormWithParam()", ShowAdvancedLightPropertiesFormWithParam, string.Empty));
          
            Get.OperationManager.Register(new Operation("void LevelEditor::CreateQuickRoom(string)", CreateQuickRoom, string.Empty));
            Get.OperationManager.Register(new Operation("void LevelEditor::ActivateRoofDormerTool(RoofDormerTypes)", ActivateRoofDormerTool, string.Empty));
            Get.OperationManager.Register(new Operation("void LevelEditor::CenterLights(void)", CenterLights, string.Empty));
            Get.OperationManager.Register(new Operation("void LevelEditor::ApplyLightTemplate(LightTemplateProperties)", ApplyLightTemplate, string.Empty));
            Get.OperationManager.Register(new Operation("void LevelEditor::ShowApertureConstructor(ApertureTypes)", ShowApertureConstructor, string.Empty));
        }

        /// <summary>
        /// With one argument, a List of ICommonLightPropertiesProvider selects those lights and any
        /// other single argument clears the selection. With zero or several arguments the previous
        /// selection stays. The finally block clears the list after the modal dialog closes, even
        /// if ShowDialog throws, so a later call does not reuse it.
        /// </summary>
        private static object ShowAdvancedLightPropertiesFormWithParam(params object[] args)
        {
            if (args.Length == 1)
            {
                List<ICommonLightPropertiesProvider> providers = args[0] as List<ICommonLightPropertiesProvider>;
                if (providers != null)
                    ViewInstances.ViewHelperInstance.SetLightsToEdit(providers);
                else
                    ViewInstances.ViewHelperInstance.SetLightsToEdit(null);
            }

            try
            {
                ViewInstances.ViewHelperInstance.ShowDialog();
            }
            finally
            {
                ViewInstances.ViewHelperInstance.SetLightsToEdit(null);
            }

            return null;
        }

        /// <summary>
        /// Single-light variant: one provider argument sets the light and any other single argument
        /// clears it. The selection is not reset after the dialog closes, so it remains for the
        /// next showing.
        /// </summary>
        private static object ShowModalAdvancedLightPropertiesForm(params object[] args)
        {
            if (args.Length == 1)
            {
                ICommonLightPropertiesProvider provider = args[0] as ICommonLightPropertiesProvider;
                if (provider != null)
                    ViewInstances.ViewHelperInstance.SetLightToEdit(provider);
                else
                    ViewInstances.ViewHelperInstance.SetLightToEdit(null);
            }
            
            ViewInstances.ViewHelperInstance.ShowDialog();

            return null;
        }

        /// <summary>
        /// Show is modeless, so the operation returns while the form is still open; it leaves the
        /// current light selection as it is.
        /// </summary>
        static object ShowAdvancedLightPropertiesForm(params object[] args)
        {
            AdvancedLightSettingsForm lightProperties = ViewInstances.ViewHelperInstance;

            lightProperties.Show();

            return null;
        }

        /// <summary>
        /// Returns the catalog items from the Doors subfolder of the shared apertures directory,
        /// joined with a backslash separator.
        /// </summary>
        private static object GetPredefinedDoorTypes(params object[] args)
        {
            return ApertureCatalog.GetDoorApertureItems(AllUsersDataPaths.AperturesDirectoryPath + "\\Doors");
        }

        private static object GetPredefinedWindowTypes(params object[] args)
        {
            return ApertureCatalog.GetWindowApertureItems(AllUsersDataPaths.AperturesDirectoryPath + "\\Windows");
        }

        /// <summary>
        /// Any argument other than a single string returns null. DoorWindow apertures are loaded
        /// first and Window apertures from the same path are appended, so the result lists them in
        /// that order.
        /// </summary>
        private static object GetCapApertures(params object[] args)
        {
            if (args.Length != 1 || !(args[0] is string))
                return null;
            string path = args[0] as string;

            List<ConstructiveAperture> apertures = ApertureLoader.LoadApertures(path, OpeningType.DoorWindow);
            apertures.AddRange(ApertureLoader.LoadApertures(path, OpeningType.Window));

            return apertures;
        }

        /// <summary>
        /// Anything but a single ApertureDatabaseObject returns null. The tool options dialog is
        /// loaded from the object and checked; only then is it asked to build an aperture from
        /// Get.CurAperture and the check result, and that aperture is placed.
        /// </summary>
        private static object LoadApertureAndEnableTool(params object[] args)
        {
            if (args.Length != 1 || !(args[0] is ApertureDatabaseObject))
                return null;
            ApertureDatabaseObject databaseObject = args[0] as ApertureDatabaseObject;

            ViewInstances.ToolOptionsInstance.LoadFromDatabase(databaseObject);
            bool checkResult = ViewInstances.ToolOptionsInstance.CheckAperture(databaseObject);

            ApertureCatalog.PlaceAperture(ViewInstances.ToolOptionsInstance.BuildAperture(Get.CurAperture, checkResult));

            return null;
        }

        /// <summary>
        /// CustomBase is mapped to CustomSquare before the dialog is set up for a new aperture. On
        /// OK the result is first added to the recent apertures and then placed; any other result
        /// places nothing.
        /// </summary>
        private static object ShowApertureConstructor(params object[] args)
        {
            if (args.Length != 1 || !(args[0] is ApertureTypes))
                return null;
            ApertureTypes apertureType = (ApertureTypes)args[0];

            if (apertureType == ApertureTypes.CustomBase)
                apertureType = ApertureTypes.CustomSquare;

            ViewInstances.ToolOptionsInstance.SetAperture(null, Orientation2.New, apertureType, false);
            if (ViewInstances.ToolOptionsInstance.ShowDialog() == DialogResult.OK)
            {
                Aperture aperture = ViewInstances.ToolOptionsInstance.GetResultAperture();

                Get.DocumentManager.RecentApertures.AddToRecent(aperture);

                ApertureCatalog.PlaceAperture(aperture);
            }

            return null;
        }

        /// <summary>
        /// SelectAperture switches to its own tool type. Every other dormer type is first stored in
        /// CreateRoofDormerTool.SharedDormerTypes and the general dormer tool is selected
        /// afterwards, so the shared value is already set when that tool becomes current.
        /// </summary>
        private static object ActivateRoofDormerTool(params object[] args)
        {
            if (args.Length != 1 || !(args[0] is RoofDormerTypes))
                return null;
            RoofDormerTypes dormerType = (RoofDormerTypes)args[0];

            if (dormerType == RoofDormerTypes.SelectAperture)
            {
                UIManager.SetCurrentToolType(ToolTypes.OtherToolTypes_RoofDormer128SelectAperture);
            }
            else
            {
                CreateRoofDormerTool.SharedDormerTypes = dormerType;
                UIManager.SetCurrentToolType(ToolTypes.OtherToolTypes_RoofDormer128);
            }

            return null;
        }

        private static object CenterLights(params object[] args)
        {
            global::ApertureCommands.LightCommands.CenterLightsInLevel();

            return null;
        }

        /// <summary>
        /// Needs exactly one LightTemplateProperties argument. A wrong count or a different type
        /// returns null before any light is placed.
        /// </summary>
        private static object ApplyLightTemplate(params object[] args)
        {
            if (args.Length != 1)
                return null;

            LightTemplateProperties templateProperties = args[0] as LightTemplateProperties;
            if (templateProperties == null)
                return null;

            global::ApertureCommands.LightPlacer.PlaceLights(templateProperties);

            return null;
        }

        #endregion
    }
}
