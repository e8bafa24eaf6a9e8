using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Forms;

using ApertureCommands;
using DralaVan;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Priteza.Datamodel.Document;
using Priteza.MiroTo.OnlineServices;
using Priteza.MiroTo.WelcomeScreenNew;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Document;
using Priteza.Framework.Module;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Skin.Controls.AdvancedMenu;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.Framework.Util.Web;
using Form = System.Windows.Forms.Form;


namespace Priteza.MiroTo {

    public partial class MainPritezaForm : Form {

        /// <summary>
        /// Process command line project.
        /// </summary>
        /// <param name="path">
        /// If the path is:
        ///  - to an existing file, the project is loaded
        ///  - a protocol link, the project named by its parameters is opened, created or imported
        ///  - anything else, a "cannot open file" message is shown and the error is reported
        /// </param>
        void ProcessCommandLine(string path) {
            Get.DocumentManager.CommandLineProjectInfo = null;//reset the previous command line project info
            var pathLower = path;
            if (!string.IsNullOrEmpty(path))        //if the welcome screen is visible it will be hidden
                if (m_welcomeScreen != null && m_welcomeScreen.Visibility == Visibility.Visible)
                    m_welcomeScreen.Visibility = Visibility.Hidden;
            if (File.Exists(pathLower)) { //load the project from command line path
                MainPritezaOperations.LoadCommandLineProject(pathLower);
            } else //process the protocol link
            if (path.ToLower().Contains("visoftpremium://")) {

                var cmdLineProject = HttpUtil.ParseUrlParameter(path, "OPEN-PROJECT");
                var cmdLineNewProject = HttpUtil.ParseUrlParameter(path, "NEW-PROJECT");
                var cmdLineUpdateProject = HttpUtil.ParseUrlParameter(path, "UPDATE-PROJECT-PARAMETERS");
                var cmdLineDalvazaTemplateProject = HttpUtil.ParseUrlParameter(path, "OPEN-VIPLAN-PROJECT");
                var cmdLineDalvazaModel3DProject = HttpUtil.ParseUrlParameter(path, "OPEN-OBJECT3D");
                
                if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsDalvaza()) {
                    Get.DocumentManager.CommandLineProjectInfo = HttpUtil.ParseCustomerProjectInfoParameters(path);
                    if (cmdLineUpdateProject != null) {
                        var res = SystemDialogController.Instance.AssignPlanningParametersForm.ShowDialog(this);
                        if (res == DialogResult.OK) {
                            RefreshExplorer();
                            if (SystemDialogController.Instance.UploadingDataToBriraLixCenterForm.Visible)
                                SystemDialogController.Instance.UploadingDataToBriraLixCenterForm.RefreshAnfrageIdInControls();
                        }
                        return;
                    }
                }

                if (cmdLineProject != null) {
                    if (File.Exists(cmdLineProject)) { //try to open a local file
                        MainPritezaOperations.LoadCommandLineProject(cmdLineProject);
                    } else {
                        var pathInProjects = Get.PritezaSettings.ProjectsPath + "\\" + cmdLineProject;
                        if (File.Exists(pathInProjects)) { //try opening a local file in projects folder
                            MainPritezaOperations.LoadCommandLineProject(pathInProjects);
                        } else if (HttpUtil.IsValidUrl(cmdLineProject)) { //open a URL link
                            MainPritezaOperations.LoadCommandLineProject(cmdLineProject);
                        } else {
                            PritezaMessageBox.Show(FrameworkStrings.CANNOT_OPEN_FILE + " " + cmdLineProject, PritezaMessageBoxTypes.Error);
                        }
                    }
                } else if (cmdLineNewProject != null) { //command for creating a new project
                    MainPritezaOperations.NewProject(this);
                    RefreshExplorer();
                } else if (cmdLineDalvazaTemplateProject != null) {
                    
                    var res = (DialogResult)Get.OperationManager.Execute("DialogResult MiroTo::NewProject(void)");
                    if (res == DialogResult.Cancel)
                        return;

                    using(new WaitCursor()) { 
                        Get.DocumentManager.CommandLineProjectPath = cmdLineDalvazaTemplateProject;
                        ProcessCommandLineUri(false, ".vwp");
                    }
                } else if (cmdLineDalvazaModel3DProject != null) {
                    Get.DocumentManager.CommandLineProjectPath = cmdLineDalvazaModel3DProject;
                    ProcessCommandLineUri(false, ".veltaza");
                }
            } else {
                PritezaMessageBox.Show(FrameworkStrings.CANNOT_OPEN_FILE + " " + pathLower, PritezaMessageBoxTypes.Error);
                ErrorManager.Report("MainPritezaForm::WndProc(ref Message Utils.Win32.WM.COPYDATA)", 
                    "File " + pathLower + " doesn't exist", true, true);
            }
        }

        private delegate void PritezaMessagesReceivedDelegate(uint unread, uint newmess);

        #region priteza360 news event handlers------------
        private void ShowFVOnlineWebBrowser(object sender, EventArgs e) {
            Priteza360Helper.ShowWebBrowser(this, null);
        }

        private void LogOutPriteza360(object sender, EventArgs e) {
            using (new WaitCursor())
                Priteza360Helper.SingOutPriteZa360Account(true);
        }
        #endregion


        private void ShowUpdatesManagerForm(object sender, EventArgs e) {
            SystemDialogController.Instance.UpdatesManagerForm.ShowDialog(this);
        }

        #region Window message handlers, implementation ------------------------------------------------
        private static void SFRblur(int bActive, int hwnd) {
            if (hwnd == 0) return;
            if (bActive == 1) Get.UIManager.RaiseApplicationActivated();
            else if (bActive == 0) Get.UIManager.RaiseApplicationDeactivated();
        }
        #endregion

        #region context menu handlers -----------------------------

        private void onDesignFurnitureEventHandler(object sender, EventArgs e) {
            ShowStartupScreen(true);
        }

#if OTHER_VERSION // another version's menu refresh; nothing calls it
        private void RefreshMenu() {
            refreshMenu();
        }
#endif

        private void MenuItem_Popup(MenuItem miSender) {
            foreach (MenuItem item in miSender.MenuItems) {
                item.Enabled = ((MenuCommand)item.Tag).IsEnabled;
            }
            miSender.Enabled = true;
        }

        private void OnSnapshotsHandler(object sender, EventArgs e) {
            InvokeCommand(abc.Tag as MenuCommand);
        }

        private void OnCopyPropertiestHandler(object sender, EventArgs e) {
            InvokeCommand(abd.Tag as MenuCommand);
        }


        private void OninsertHandler(object sender, EventArgs e) {
            InvokeCommand(abe.Tag as MenuCommand);
        }

        private void onimportProjectHandler(object sender, EventArgs e) {
            InvokeCommand(abg.Tag as MenuCommand);
        }

        private void On360ViewHandler(object sender, EventArgs e) {
            InvokeCommand(abh.Tag as MenuCommand);
        }

        private void OnDesignFurnitureHandler(object sender, EventArgs e) {
            InvokeCommand(abi.Tag as MenuCommand);
        }

        private void InvokeCommand(MenuCommand command) {
            if (command == null) throw new ArgumentNullException();
            MenuCommand icommand = command;
            icommand.OnClick(null, EventArgs.Empty);
        }
        #endregion




        #region biblitek Handlers

        private void OnBibliotekClick(object sender, EventArgs e) {
            InvokeCommand(abj.Tag as MenuCommand);
        }

        #endregion


        private void OnmiPlayCatalogClick(object sender, EventArgs e) {
            Get.OperationManager.Execute("void Output::SaveTileReuseDxfData()");
        }
        #region libraryManager Handlers


        private void OnMiLibraryClick(object sender, EventArgs e) {
            InvokeCommand(abl.Tag as MenuCommand);
        }

        #endregion




        #region ToolBar ------------------------------------------------------------------

        private void onProjectFolderLinkClick(object sender, EventArgs e) {
            ShowStartupScreen(true);
        }


        private void optionsLabel_MouseOut(object sender, EventArgs e) {
            OptionsLabelMouseOut();
        }

        private void OptionsLabelMouseOut() {
            aby.ForeColor = ColorSchema.ForeColor;

        }

        private void optionsLabel_MouseOver(object sender, EventArgs e) {
            OptionsLabelMouseOver();
        }

        private void OptionsLabelMouseOver() {
            aby.ForeColor = ColorSchema.SelectedObjectColor;
        }

        private void projectLabel_MouseOver(object sender, EventArgs e) {
            OptionsLabelMouseOver();
        }

        private void projectLabel_MouseOut(object sender, EventArgs e) {
            OptionsLabelMouseOut();
        }

        private bool undo() {
            if (Get.Document != null && !Get.DocumentManager.IsModified && Get.Document.CurrentProjectVariationInfo.IsDefault)
                MainPritezaOperations.SaveCurrentSnapshot();
            else {
                if (!MainPritezaOperations.AskForSaveCurrentVariation(false))
                    return false;
            }
            try {
                abz.Enabled = false;
                Undo();
            } finally {
                abz.Enabled = true;
            }
            return true;
        }

        private bool redo() {
            if (Get.Document != null && !Get.DocumentManager.IsModified && Get.Document.CurrentProjectVariationInfo.IsDefault)
                MainPritezaOperations.SaveCurrentSnapshot();
            else {
                if (!MainPritezaOperations.AskForSaveCurrentVariation(false))
                    return false;
            }
            try {
                abx.Enabled = false;
                Redo();
            } finally {
                abx.Enabled = true;
            }
            return true;
        }
        #endregion

        private void redo_Click(object sender, EventArgs e) {
            this.redo();
        }

        private void undo_Click(object sender, EventArgs e) {
            this.undo();
        }


        private void btAccount_Click(object sender, EventArgs e) {
            UserInfoControl userInfo = new UserInfoControl();
            userInfo.Fill(true);

            System.Drawing.Point p = aca.PointToScreen(new System.Drawing.Point(0, 0));
            userInfo.Left = p.X / DpiCompensateHelper.CompensateDpi(1d) - userInfo.Width + aca.Width / DpiCompensateHelper.CompensateDpi(1d) + 3/* some shift */;
            userInfo.Top = p.Y / DpiCompensateHelper.CompensateDpi(1d) + aca.Height / DpiCompensateHelper.CompensateDpi(1d) - 3;

            userInfo.Show();

        }

        private void btPrices_Click(object sender, EventArgs e) {
            Get.PritezaSettings.CurrentUserSettings.MaskPriceButton = !Get.PritezaSettings.CurrentUserSettings.MaskPriceButton;
            UpdatePriceSummaryForm();
        }

        private void btPriceSummary_Click(object sender, EventArgs e) {
            Get.OperationManager.Execute("void Output::ShowPriceSummary(Point startingLocation)", new System.Drawing.Point(acb.PointToScreen(new System.Drawing.Point(0, 0)).X - DpiCompensateHelper.CompensateDpi(50), acb.PointToScreen(new System.Drawing.Point(0, 0)).Y + acb.Height), FormBorderStyle.None);
        }

        private void ShowPriteza360WebBrowser(object sender, EventArgs e) {
            Priteza360Helper.ShowWebBrowser(this, null);
        }

        public void ResetLanguage() {
            m_mainMenu.RemoveAllItems();

            m_mainMenu.AddMenuItem(ControlsStrings.FILE, m_contextMenuFile);
            m_mainMenu.AddMenuItem(ControlsStrings.EDIT, m_contextMenuEdit);
            m_mainMenu.AddMenuItem(ControlsStrings.VIEW, m_contextMenuView);
            m_mainMenu.AddMenuItem(ControlsStrings.HELP, m_contextMenuHelp);

            UpdateProjectNameLabel();
            SetToolBar();

            SystemDialogController.Instance.ExplorerControl.UpdateExplorerControl();
        }

        #region private data

#if OTHER_VERSION // another version's edit commands (EditObjectCommand...); nothing calls it
        private void handleViewMode() {
            if (Get.UIManager.ViewMode == ViewModes.VIEW_COMPACT)
                return;

            if (((Get.UIManager.WorkMode == WorkModes.WORK_WITH_FURNITURE && Get.CurRoomObject != null) ||
                (Get.UIManager.WorkMode == WorkModes.WORK_WITH_MURAL && Get.CurMural != null))) {
                var editContextMenuItem = new EditObjectCommand();
                editContextMenuItem.Execute(null, EventArgs.Empty);
            } else if (Get.UIManager.WorkMode == WorkModes.WORK_WITH_EDGE && Get.CurEdge != null) {
                var editContextMenuItem = new EditEdgeCommand();
                editContextMenuItem.Execute(null, EventArgs.Empty);
            } else if (Get.UIManager.WorkMode == WorkModes.WORK_APERTURES && Get.CurAperture != null) {
                var editContextMenuItem = new EditApertureCommand();
                editContextMenuItem.Execute(null, EventArgs.Empty);
            } else if (Get.UIManager.WorkMode == WorkModes.WORK_WITH_ROOM ||
                    Get.UIManager.WorkMode == WorkModes.WORK_WITH_PATH ||
                    Get.UIManager.WorkMode == WorkModes.WORK_WITH_WALL ||
                    Get.UIManager.WorkMode == WorkModes.WORK_WITH_AREAS ||
                    Get.UIManager.WorkMode == WorkModes.WORK_WITH_CEILING ||
                    Get.UIManager.WorkMode == WorkModes.WORK_WITH_REGION && Get.CurRegion != null) {
                var editContextMenuItem = new EditRoomCommand();
                editContextMenuItem.Execute(null, EventArgs.Empty);
            }
        }
#endif

        private void viewLabel_MouseOver(object sender, EventArgs e) {

        }

        private void viewLabel_MouseOut(object sender, EventArgs e) {

        }
        #endregion


        private void InitTb() {
            string s = "0|0|1816|905|Normal|1";
            ya.Visible = false;
            m_buttonWindowMode.Icon = Get.SkinManager.GetIconById("Main\\maximizeWindow.ico", 16);
            m_buttonWindowMode.Description = MiroTo.ControlsStrings.MAXIMIZE;

            FormBorderStyle = FormBorderStyle.Sizable;

            FormPositionSettings.ApplyFormSettings(s, this);

            if (!UIManager.IsOnScreen(this)) {
                UIManager.ResizeFormToScreen(this, 30);
            }
        }


        internal bool isWelcomePanelVisible() {
            if (this.m_welcomeScreen == null)
                return false;
            return this.m_welcomeScreen.IsVisible;
        }


#if OTHER_VERSION // another version's GL context; nothing calls it
        private void simulate_gl_context() {
            InitializeGlContext();
        }
#endif

        #region Control's base methods

        public void ProcessCommandLineUri(bool askForSave, string expectExtension = "") {
            if (askForSave && MainPritezaOperations.AskUserToSaveProjectIfNeeded(this) == DialogResult.Cancel)
                return;

            var path = Get.DocumentManager.CommandLineProjectPath;
            bool webLinkToDownload = false;

            var Url = path.ToLower();
            if (Url.Contains("http://") ||Url.Contains("https://") ){
                webLinkToDownload = true;
            }

            if (webLinkToDownload) {
                try {
                    if(string.IsNullOrEmpty(expectExtension) && !string.IsNullOrEmpty(Get.DocumentManager.CommandLineProjectType))
                        expectExtension = Get.DocumentManager.CommandLineProjectType;

                    if (expectExtension == ".vwp" || expectExtension == ".veltaza") {
                        path = MainPritezaOperations.DownloadViplanProjectOrModel3D(path, expectExtension);
                    } else {
                        path = MainPritezaOperations.DownloadProject(path);
                    }
                } catch (Exception ex) {
                    PritezaMessageBox.Show(ex.Message, PritezaMessageBoxTypes.Error, false);
                    return;
                }
            }


            string extension = Path.GetExtension(path)?.ToLower();
            if (extension == ".vprt") {
                MainPritezaOperations.CreateProjectFromTemplate(this,path);
                return;
            }
            else if (extension == ".vwp") {
                //start import
                Get.OperationManager.Execute("void LevelEditor::ImportWebPlannerProject(string)", path);
                return;
            }
            else if (extension == ".veltaza") {
                //start import
                Get.OperationManager.Execute("void Irrlicht3DView::ImportObject3D(bool)", true, path, this);
                return;
            }
            else if (extension == ".vpr") {
                string ProjectName = Path.GetFileNameWithoutExtension(path);
                string ProjectFolder = Path.GetDirectoryName(path);
                ProjectRecord progectRecord = new ProjectRecord(ProjectName);
                progectRecord.ProjectFolder = ProjectFolder;
                Get.DocumentManager.NewMainDocument();
                Updator.FireUpdate();
                Get.DocumentManager.LoadFromFile(progectRecord, true, true, this.GetCurrentView());
                Updator.FireUpdate();
                Get.DocumentManager.IsModified = false;
            }

            RefreshExplorer();
        }

        public void CreateNewProject(bool askForSave) {
            if (askForSave && MainPritezaOperations.AskUserToSaveProjectIfNeeded(this) == DialogResult.Cancel)
                return;

            Get.DocumentManager.NewMainDocument();
            RefreshExplorer();
        }
        #endregion
    }

    internal class CheckDigitalSignature3 {

        internal static bool IsSignatureValid() {
            return SignatureState > 12;
        }


        private static int SignatureState {
            get {
                return signatureState;
            }
        }


        internal static void StartCheck(int index) {
            if (checkCounter == index) {
                Thread checkThread = new Thread(new ThreadStart(CheckSignature));
                checkThread.IsBackground = true;
                checkThread.Start();
            }
           
            checkCounter++;
        }

       

        private static void CheckSignature() {
            string tx = "bool Viso"
                + "ftControls::Ge"
                + "tVR"
                + "SData(void)";
            bool ad = (bool)Priteza.Framework.Module.Operations.OperationManager.Instance.Execute(tx, new object[] { Assembly.GetExecutingAssembly().Location });
            if (!ad) {
                signatureState = 9;
                return;
            }
            signatureState = 15;
        }

        public CheckDigitalSignature3() {

        }

        static int signatureState = 20;

        static int checkCounter = 0;
    }
}
