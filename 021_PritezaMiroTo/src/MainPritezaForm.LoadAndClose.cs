namespace Priteza.MiroTo
{
    using System;
    using System.ComponentModel;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using Priteza.Datamodel.Document.Basket;
    using Priteza.Framework.AddOn;
    using Priteza.Framework.Diagnostics;
    using Priteza.Framework.Skin.Controls;
    using Priteza.Framework.UI;
    using Priteza.Framework.UI.Tools;
    using Priteza.Framework.Util;
    using Context = Priteza.Framework.Get;

    /// <summary>
    /// Main form of the Priteza software.
    /// </summary>
    public partial class MainPritezaForm : Form
    {
        /// <summary>
        /// Does nothing while the price panel is hidden. Once the text is set, the button and its
        /// panel are sized to the measured text width plus a DPI-scaled margin of 15. Example: text
        /// 120 wide at 150% scaling gives about 120 + 22 = 142.
        /// </summary>
        void UpdatePriceSummaryForm()
        {
            if (!m_panelPrice.Visible)
            {
                return;
            }

            m_buttonPrice.Text = MainPritezaOperations.GetMaskedPriceString(Context.PritezaSettings.CurrentUserSettings.MaskPriceButton);
            using (var g = m_buttonPrice.CreateGraphics())
            {
                var size = g.MeasureString(m_buttonPrice.Text, m_buttonPrice.Font);
                m_buttonPrice.Width = (int)size.Width + DpiCompensateHelper.CompensateDpi(15);
                this.m_panelPrice.Width = (int)size.Width + DpiCompensateHelper.CompensateDpi(15);

            }
        }

        private void MainPritezaForm_SkinChanged(object sender, EventArgs e)
        {
            Menu_InitMenuBarIcons();
        }

        /// <summary>
        /// Fetches every skin icon and image again, which is why the SkinChanged handler calls it.
        /// Only the top logo depends on the customer, and it is set only for the matching
        /// customers, so other customers keep the logo they already have.
        /// </summary>
        void Menu_InitMenuBarIcons()
        {
            /* Get and assign Menu Icons */
            m_mainMenu.AddIconForItem(Context.SkinManager.GetIconById("Menu\\newItem.ico", 16), m_menuItemNew);
            m_mainMenu.AddIconForItem(Context.SkinManager.GetIconById("Menu\\openDocument.ico", 16), m_menuItemOpen);
            m_mainMenu.AddIconForItem(Context.SkinManager.GetIconById("Menu\\saveDocument.ico", 16), m_menuItemSave);
            m_mainMenu.AddIconForItem(Context.SkinManager.GetIconById("Menu\\saveAs.ico", 16), m_menuItemSaveAs);
            m_mainMenu.AddIconForItem(Context.SkinManager.GetIconById("Menu\\autoRecovery.ico", 16), m_menuItemAutoRecovery);
            m_mainMenu.AddIconForItem(Context.SkinManager.GetIconById("\\Menu\\PriteZa360.ico", 16), Menu_FileSaveProjectAndAutoview);
            m_mainMenu.AddIconForItem(Context.SkinManager.GetIconById("\\Menu\\PriteZa360.ico", 16), Menu_FileSaveProjectAndAutoviewAs);

            m_mainMenu.AddIconForItem(Context.SkinManager.GetIconById("Menu\\Rendering.ico", 16), m_menuItemRendering);
            m_mainMenu.AddIconForItem(Context.SkinManager.GetIconById("Menu\\ClusterRendering.ico", 16), m_menuItemRenderCluster);
            m_mainMenu.AddIconForItem(Context.SkinManager.GetIconById("Menu\\SavePicture.ico", 16), m_menuItemSavePicture);
            m_mainMenu.AddIconForItem(Context.SkinManager.GetIconById("Menu\\SaveVideo.ico", 16), m_menuItemSaveVideo);
            m_mainMenu.AddIconForItem(Context.SkinManager.GetIconById("Menu\\SavePanorama.ico", 16), m_menuItemSavePanorama);

            m_mainMenu.AddIconForItem(Context.SkinManager.GetIconById("Menu\\FastPhotoTuning_16.ico", 16), m_menuItemPhotoTuningFast);
            m_mainMenu.AddIconForItem(Context.SkinManager.GetIconById("Menu\\PhotoTuning.ico", 16), m_menuItemPhotoTuning);
            m_mainMenu.AddIconForItem(Context.SkinManager.GetIconById("Menu\\RenderingQueue.ico", 16), m_menuItemRenderingQueue);

            m_mainMenu.AddIconForItem(Context.SkinManager.GetIconById("Menu\\Info.ico", 16), m_menuItemAbout);
            m_mainMenu.AddIconForItem(Context.SkinManager.GetIconById("Menu\\CustomerInfo.ico", 16), m_menuItemCustomerInfo);

            m_mainMenu.AddIconForItem(Context.SkinManager.GetIconById("Menu\\Print.ico", 16), m_menuItemPrint);
            m_mainMenu.AddIconForItem(Context.SkinManager.GetIconById("Menu\\PrintCurrentView.ico", 16), m_menuItemPrintCurView);
            m_mainMenu.AddIconForItem(Context.SkinManager.GetIconById("Menu\\Variations.ico", 16), m_menuItemShowVariations);
            m_mainMenu.AddIconForItem(Context.SkinManager.GetIconById("Menu\\closeProgram.ico", 16), m_menuItemExit);

            m_mainMenu.AddIconForItem(Context.SkinManager.GetIconById("Menu\\undo.ico", 16), m_menuItemEditUndo);
            m_mainMenu.AddIconForItem(Context.SkinManager.GetIconById("Menu\\redo.ico", 16), m_menuItemEditRedo);
            m_mainMenu.AddIconForItem(Context.SkinManager.GetIconById("Menu\\Import.ico", 16), m_menuItemImport);
            m_mainMenu.AddIconForItem(Context.SkinManager.GetIconById("Menu\\Export.ico", 16), m_menuItemExport);
            m_mainMenu.AddIconForItem(Context.SkinManager.GetIconById("Menu\\FullScreen.ico", 16), m_menuItemFullScreenView);
            m_mainMenu.AddIconForItem(Context.SkinManager.GetIconById("Menu\\ConsultationMode.ico", 16), m_menuItemConsultationMode);
            m_mainMenu.AddIconForItem(Context.SkinManager.GetIconById("Menu\\Views.ico", 16), m_menuItemViewViews);
            m_mainMenu.AddIconForItem(Context.SkinManager.GetIconById("Menu\\PriceSummary.ico", 16), m_menuItemPriceSummary);
            m_mainMenu.AddIconForItem(Context.SkinManager.GetIconById("Menu\\Settings.ico", 16), m_menuItemPreferences);
            m_mainMenu.AddIconForItem(Context.SkinManager.GetIconById("Menu\\Help.ico", 16), m_menuItemHelpDynamic);
            m_mainMenu.AddIconForItem(Context.SkinManager.GetIconById("Menu\\CheckUpdates.ico", 16), m_menuItemHelpCheckUpdates);

            m_mainMenu.AddIconForItem(Context.SkinManager.GetIconById("Menu\\ErrorReport.ico", 16), m_menuItemSendReportErrors);
            m_mainMenu.AddIconForItem(Context.SkinManager.GetIconById("Menu\\Web.ico", 16), m_menuItemHelpPriteZaWeb);
            m_mainMenu.AddIconForItem(Context.SkinManager.GetIconById("Menu\\message.ico", 16), m_menuItemPritezaMessages);

            //help allgemeines
            m_mainMenu.AddIconForItem(Context.SkinManager.GetIconById("Menu\\lorlerel.ico", 16), Menu_ButtonHelpCreditsOpenSource);

            m_mainMenu.AddIconForItem(Context.SkinManager.GetIconById("Menu\\Price.ico", 16), Menu_ButtonProduktOrder);
            m_mainMenu.AddIconForItem(Context.SkinManager.GetIconById("Menu\\Price.ico", 16), Menu_ButtonExportProductOrder);
            m_mainMenu.AddIconForItem(Context.SkinManager.GetIconById("Menu\\Price.ico", 16), Menu_ButtonPriceOverview);
            m_mainMenu.AddIconForItem(Context.SkinManager.GetIconById("Menu\\Price.ico", 16), Menu_ButtonExportProductList);

            m_mainMenu.AddIconForItem(Context.SkinManager.GetIconById("Menu\\CadFile.ico", 16), Menu_ButtonSaveCADData);
            m_mainMenu.AddIconForItem(Context.SkinManager.GetIconById("Menu\\CadFile.ico", 16), Menu_ButtonLoadCADData);

            m_mainMenu.AddIconForItem(Context.SkinManager.GetIconById("Menu\\newItem.ico", 16), Menu_ButtonNewSession);
            m_mainMenu.AddIconForItem(Context.SkinManager.GetIconById("Menu\\PriteZa360.ico", 16), Autoview);
            m_mainMenu.AddIconForItem(Context.SkinManager.GetIconById("Menu\\Logout.ico", 16), m_menuItemSingOutPortalUser);
            m_mainMenu.AddIconForItem(Context.SkinManager.GetIconById("Menu\\priteza_teamviewer.ico", 16), m_menuItemStartTeamViewer);

            m_mainMenu.AddIconForItem(Context.SkinManager.GetIconById("Menu\\Info.ico", 16), m_menuItemWhatsNew);
            m_mainMenu.AddIconForItem(Context.SkinManager.GetIconById("Menu\\vimotion.ico", 16), Menu_RenderingVimotion);

            if (Context.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBraverexOrWelrirel())
            {
                m_pictureBoxPritezaLogo.Image = Context.SkinManager.GetImageById("Main\\logoTop_braverex.png");
            }

            m_pictureBoxPritezaLogoText.Image = Context.SkinManager.GetImageById("Main\\PritezaText.png");
            m_pictureBoxPritezaLogo.Cursor = Context.SkinManager.GetCursorById("goInside.cur");
            m_pictureBoxPritezaLogoText.Cursor = Context.SkinManager.GetCursorById("goInside.cur");

            buttonMovePanelToLeft.Icon = Context.SkinManager.GetIconById("Main\\arrow_ri.ico", 16);
            buttonMovePanelToLeft.IconMouseOver = Context.SkinManager.GetIconById("Main\\arrow_ri_.ico", 16);
            buttonMovePanelToRight.Icon = Context.SkinManager.GetIconById("Main\\arrow_le.ico", 16);
            buttonMovePanelToRight.IconMouseOver = Context.SkinManager.GetIconById("Main\\arrow_le_.ico", 16);

            ButtonCustomerSettings.Icon = Context.SkinManager.GetIconById("Menu\\CustomerInfo.ico", 16);
            m_buttonNavigationPanel.Icon = Context.SkinManager.GetIconById("Main\\navigation.ico", 24);
            m_pictureBoxPritezaLogoRight.Image = Context.SkinManager.GetImageById("Main\\logoTopRight.bmp");

            m_buttonUndo.Icon = Context.SkinManager.GetIconById("Main\\Undo.ico", 16);
            m_buttonRedo.Icon = Context.SkinManager.GetIconById("Main\\Redo.ico", 16);

            AdvancedButton.InitPrevNextButton(m_buttonNextView, @"Main\arrow_ri");
            AdvancedButton.InitPrevNextButton(m_buttonPrevView, @"Main\arrow_le");

            m_buttonDockUnDockBasketBrowser.Icon = Context.SkinManager.GetIconById("Main\\undockWindow.ico", 16);

            m_buttonShowCorrespondingBigBrowser.Icon = Context.SkinManager.GetIconById("Main\\ShowInWindow.ico", 16);
            m_buttonShowCorrespondingBigBrowser.Description = MiroTo.ControlsStrings.OPEN_IN_BROWSER;

            m_buttonClose.Icon = Context.SkinManager.GetIconById("Main\\closeProgram.ico", 16);
            m_buttonMinimize.Icon = Context.SkinManager.GetIconById("Main\\minimizeProgram.ico", 16);

            buttonMinimizePanel.Icon = Context.SkinManager.GetIconById("Main\\minimizeWindow.ico", 16);

            /* Get and assign Menu Icons */
            m_buttonNew.Icon = Context.SkinManager.GetIconById("Menu\\newItem.ico", 16);
            m_buttonSave.Icon = Context.SkinManager.GetIconById("Menu\\Save.ico", 16);
            m_buttonOpen.Icon = Context.SkinManager.GetIconById("Menu\\openDocument.ico", 16);

            // Both the normal and the highlight info icon are loaded from the same file, so the
            // info button looks the same in both states.
            _mainMenuInfoIcon = Context.SkinManager.GetIconById("Menu\\message.ico", 16);
            _mainMenuInfoHighlightIcon = Context.SkinManager.GetIconById("Menu\\message.ico", 16);
            m_buttonMessage.Icon = _mainMenuInfoHighlightIcon;

            m_buttonPriteZa360.Icon = Context.SkinManager.GetIconById("Menu\\PriteZa360.ico", 16);
            m_buttonVariations.Icon = Context.SkinManager.GetIconById("Menu\\Variations.ico", 16);

            m_buttonViMotion.Icon = Context.SkinManager.GetIconById("Menu\\vimotion.ico", 16);
            m_buttonSavePicture.Icon = Context.SkinManager.GetIconById("Menu\\SavePicture.ico", 16);
            m_buttonSavePanorama.Icon = Context.SkinManager.GetIconById("Menu\\SavePanorama.ico", 16);

            m_buttonPhotoTuning.Icon = Context.SkinManager.GetIconById("Menu\\PhotoTuning.ico", 16);
            m_buttonPhotoTuningFast.Icon = Context.SkinManager.GetIconById("Menu\\FastPhotoTuning_16.ico", 16);
            Menu_FileExports_RenderingScheduler.Tag = new ExecuteCMD_ExportRenderingScheduler(true);
            Menu_FileExports_RenderingSchedulerSmallOnly.Tag = new ExecuteCMD_ExportRenderingScheduler(false);

            Menu_FileExports_PriceReport.Tag = new ExecuteCMD_ExportPriceReport(true);
            Menu_FileExports_PriceReportSmallOnly.Tag = new ExecuteCMD_ExportPriceReport(false);

            Menu_FileExports_ProjectSpecificationsDialog.Tag = new ExecuteCMD_ExportProjectSpecificationsReport(true);
            Menu_FileExports_ProjectSpecificationsDialogSmallOnly.Tag = new ExecuteCMD_ExportProjectSpecificationsReport(false);

            Menu_FileExports_CutLists.Tag = new ExecuteCMD_ExportCutLists();
            Menu_FileExports_ShoppingList.Tag = new ExecuteCMD_ExportShoppingList();

            panelIcon.BackColor = Priteza.Framework.Skin.ColorSchema.HeaderSeparatorColor;

            buttonHiddenPanelHome.Icon = Context.SkinManager.GetIconById("Main\\b_home.ico", 16);
        }

        /// <summary>
        /// Loads the 32-pixel export icons and sets the command object that each export menu entry
        /// carries in its Tag. The true or false argument passed to each command follows the full
        /// or "SmallOnly" variant of the entry.
        /// </summary>
        void Panel_InitPanelIcons()
        {
            m_mainMenu.AddIconForItem(Context.SkinManager.GetIconById("Menu\\Export.ico", 32), Menu_FileExports_RenderingScheduler);
            m_mainMenu.AddIconForItem(Context.SkinManager.GetIconById("Menu\\Export.ico", 32), Menu_FileExports_RenderingSchedulerSmallOnly);
            m_mainMenu.AddIconForItem(Context.SkinManager.GetIconById("Menu\\Export.ico", 32), Menu_FileExports_ProjectSpecificationsDialog);
            m_mainMenu.AddIconForItem(Context.SkinManager.GetIconById("Menu\\Export.ico", 32), Menu_FileExports_ProjectSpecificationsDialogSmallOnly);

            Menu_FileExports_RenderingScheduler.Tag = new ExecuteCMD_ExportRenderingScheduler(true);
            Menu_FileExports_RenderingSchedulerSmallOnly.Tag = new ExecuteCMD_ExportRenderingScheduler(false);

            Menu_FileExports_PriceReport.Tag = new ExecuteCMD_ExportPriceReport(true);
            Menu_FileExports_PriceReportSmallOnly.Tag = new ExecuteCMD_ExportPriceReport(false);

            Menu_FileExports_ProjectSpecificationsDialog.Tag = new ExecuteCMD_ExportProjectSpecificationsReport(true);
            Menu_FileExports_ProjectSpecificationsDialogSmallOnly.Tag = new ExecuteCMD_ExportProjectSpecificationsReport(false);

            Menu_FileExports_CutLists.Tag = new ExecuteCMD_ExportCutLists();
            Menu_FileExports_ShoppingList.Tag = new ExecuteCMD_ExportShoppingList();
        }

        private void MainPritezaForm_Resize(object sender, EventArgs e)
        {
            // In borderless mode the form is forced back to the full bounds of its screen on every
            // resize, so the user cannot shrink it.
            if (FormBorderStyle == FormBorderStyle.None)
            {
                var screen = UIManager.GetMainFormScreen();
                this.Width = screen.Bounds.Width;
                this.Height = screen.Bounds.Height;
            }
        }

        /// <summary>
        /// The form activates itself and refreshes the navigation panel every time its visibility
        /// changes, whether it is being shown or hidden.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            Activate();
            MainForm_UpdateNavigationPanel();
        }

        /// <summary>
        /// Applies the skin depth-first to the control and to all of its descendants. The parent is
        /// processed before its children.
        /// </summary>
        private static void InitControlsSkin(Control con)
        {
            Context.SkinManager.Skin.ProcessControl(con);
            foreach (Control child in con.Controls)
            {
                InitControlsSkin(child);
            }
        }

        private void DockUnDockExplorerClick()
        {
            m_splitterSidePanel.ShowOpenedSideBrowser();
        }


        private void DockUnDockBrowserClick()
        {
            m_splitterSidePanel.ShowExplorer();
        }

        private void HandlePritezaExplorerButtonClick()
        {
            // Falls back to the project basket when no basket is active. If no document is open
            // either, null is passed on.
            var activeBasket = Priteza.Framework.Document.SelectionBasketManager.Instance.ActiveBasket;

            if (activeBasket == null && Context.Document != null)
            {
                activeBasket = Context.Document.ProjectSelectionBasketItems;
            }

            m_splitterSidePanel.SetActiveBasket(activeBasket);
        }

        private void ActiveSelectionBasketChanged(SelectionBasketItems newItems)
        {
            m_splitterSidePanel.SetActiveBasket(newItems);
        }

        internal void UpdateGoWebButtonVisibility()
        {
            m_buttonShowCorrespondingBigBrowser.Visible = m_splitterSidePanel.BrowserIsActive;
        }

        /// <summary>
        /// OnStatusChange of browser... set Panel size to correct value
        /// </summary>
        private void SetMainPanelSizeOnStatusChange()
        {
            // Only reapplies the side panel mode when the panel is not minimized, so a minimized
            // panel keeps its collapsed size.
            if (!m_splitterSidePanel.IsMinimized())
            {
                MainPritezaOperations.ShowCorrespondingSidePanelMode();
            }
        }


        /// <summary>
        /// Raises the <see cref="Form.Load"/> event.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Icons and tooltips are set up only on the first load. Clearing the flag afterwards
            // is what makes IsInitialize return true.
            if (m_initializeForm)
            {
                Menu_InitMenuBarIcons();
                m_initializeForm = false;
            }

            // The message filter is added on every call to OnLoad and is never removed here, so it
            // lasts for the whole application.
            Application.AddMessageFilter(new MessageFilter(this));


            // Clearing this flag lets FunctionArea_SelectedViewPanelGroupChanged react again.
            // While it is set, that handler ignores panel group changes.
            m_needClosing = false;

            // Set Room PanelDisplayMode to Standard
            ViewPanelContainer roomPanel = (ViewPanelContainer)Context.ViewPanelManager.GetViewPanel("FUNCPANEL/ROOM");
            // Each cast assumes that the named panel exists and is a ViewPanelContainer. A missing
            // panel or a panel of another type throws here and stops the rest of the load.
            roomPanel.Panels.CurrentName = "WALL";

            // Set Tile PanelDisplayMode to Standard
            ViewPanelContainer tilePanel = (ViewPanelContainer)Context.ViewPanelManager.GetViewPanel("FUNCPANEL/TILE");
            tilePanel.Panels.CurrentName = "FAST";

            // Set Tile Place PanelDisplayMode to Standard
            ViewPanelContainer tilePlacePanel = (ViewPanelContainer)Context.ViewPanelManager.GetViewPanel("FUNCPANEL/TILE/PLACE");
            tilePlacePanel.Panels.CurrentName = "TILES";

            // Set FastTile Place PanelDisplayMode to Standard
            ViewPanelContainer tileFastPanel = (ViewPanelContainer)Context.ViewPanelManager.GetViewPanel("FUNCPANEL/TILE/FAST");
            tileFastPanel.Panels.CurrentName = "TILEFAST";

            // Set View PanelDisplayMode to Standard
            ViewPanelContainer viewPanel = (ViewPanelContainer)Context.ViewPanelManager.GetViewPanel("FUNCPANEL/VIEW");
            viewPanel.Panels.CurrentName = "VIEW";

            ViewPanelContainer viewMaterialPanel = (ViewPanelContainer)Context.ViewPanelManager.GetViewPanel("FUNCPANEL/VIEW/MATERIAL");

            // Set Sanitaer PanelDisplayMode to Standard
            ViewPanelContainer sanitaerPanel = (ViewPanelContainer)Context.ViewPanelManager.GetViewPanel("FUNCPANEL/SANI");
            sanitaerPanel.Panels.CurrentName = "SANI";

            // Set Output PanelDisplayMode to Standard
            ViewPanelContainer outputPanel = (ViewPanelContainer)Context.ViewPanelManager.GetViewPanel("FUNCPANEL/OUTPUT");
            outputPanel.Panels.CurrentName = "PLAN";

            // Set ViewLight PanelDisplayMode to Standard
            ViewPanelContainer innerlightPanel = (ViewPanelContainer)Context.ViewPanelManager.GetViewPanel("FUNCPANEL/VIEW/LIGHT/INNER");
            innerlightPanel.Panels.CurrentName = "INSIDELIGHT";

            buttonMinimizePanel.Description = MiroTo.ControlsStrings.RESTORE_DOWN;

            // Tell Engine the current panel is in Wall Editing Mode.
            Context.UIManager.SwitchWorkMode(WorkModes.Walls);

            // Tell the Engine to set Default Tool to TileEdit Tool.
            Context.UIManager.SetCurrentToolType(ToolTypes.TileEdit);
            // The wall panel and the floor view are shown only after the wall edit mode and the
            // tile edit tool have been set, so both panels open in that state.
            Context.ViewPanelManager.ShowViewPanel("FUNCPANEL/ROOM/WALL");
            Context.ViewPanelManager.ShowViewPanel("MAINVIEW/LEVEL_FLOOR");

            Context.OperationManager.Execute("void EnableParquetTabPage()", null);

            // Picks full-screen or windowed mode from the saved setting. One of the two calls
            // always runs, so the border style is always set explicitly at start.
            if (Context.PritezaSettings.MainFormFullScreenMode)
            {
                EnterFullScreen();
            }
            else
            {
                RestoreWindowedMode();
            }

            MainForm_InitNavigationPanel();

            if (AddOnsManager.IsAddonRegistered((uint)PritezaAddOnID.LivingWall))
            {
                Context.OperationManager.Execute("void LivingWall::AutoStart(Form parent)", (Form)this);
            }

            // The Excel check runs on a worker thread so a slow query does not hold up the start.
            // It marshals back through BeginInvoke, so it needs the form's window handle to exist.
            Task.Run(() =>
            {
                CheckExcelInstalled();
            });

            if (DebugLogManager.Instance.NeedStartSession())
            {
                Task.Run(() =>
                {
                    DebugLogManager.Instance.StartSession();
                });
            }

            if (!Context.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivalia())
            {
                string command = "void InternetMessage::RecievePritezaMessages()";
                // Messages are fetched only if the operation is registered. This keeps the start
                // from failing when the add-on that provides it is absent.
                if (Context.OperationManager.Exist(command))
                {
                    Context.OperationManager.Execute(command, null);
                }
            }

            MiroTo.Tools.RequiredDatabaseManager.InstallRequiredDatabases();

            OnlineServices.ServerProtection.PriteZaServerProtectionManager.BeginPritezaPremiumSendHeartbeat();
        }


        public bool IsInitialize()
        {
            return !this.m_initializeForm;
        }

        private void CheckExcelInstalled()
        {
            var excelInstalled = false;
            // Any failure of the operation, including a missing operation or a result that is not
            // a bool, counts as Excel not being installed.
            try
            {
                excelInstalled = (bool)Priteza.Framework.Get.OperationManager.Execute("bool Output::ExcelInstalled");
            }
            catch
            {
                excelInstalled = false;
            }

            this.BeginInvoke(new MethodInvoker(() =>
            {
            }));
        }

        private void MainForm_PositionRepairNavigationPanel()
        {
            // Resets the stored navigation panel position when it is entirely off the form: at or
            // beyond the right or bottom edge, or moved left by at least the panel width, or up by
            // at least the caption height. Example: with a panel 200 wide, X = -200 is reset, but
            // X = -199 is kept and leaves one column visible.
            if (ModuleProperties.Instance.NavigationPanelPosition.X >= Width || ModuleProperties.Instance.NavigationPanelPosition.Y >= Height

                || ModuleProperties.Instance.NavigationPanelPosition.X <= -m_navigationViewPanel.Width
                || ModuleProperties.Instance.NavigationPanelPosition.Y <= -m_navigationViewPanel.CaptionHeight)
            {
                ModuleProperties.Instance.NavigationPanelPosition = m_navigationViewPanel.StartingLocation;
            }
            else
            {
                m_navigationViewPanel.StartingLocation = ModuleProperties.Instance.NavigationPanelPosition;
            }
        }

        protected override void OnDeactivate(EventArgs e)
        {
            // Releases any held keys when focus leaves the form, so that no key stays logically
            // pressed after a switch to another window.
            base.OnDeactivate(e);
            _keySendHelper.Release();
        }

        void FunctionPanelArea1_Paint(object sender, PaintEventArgs e)
        {
            _functionTab.UpdateButtons();
        }

        /// <summary>
        /// Stores the path before opening because FunctionArea_OpenProjectDoc reads it from the
        /// document manager. Passing true asks whether the current project should be saved before
        /// it is replaced.
        /// </summary>
        public void LoadCommandLineProject(string path)
        {
            Context.DocumentManager.CommandLineProjectPath = path;
            FunctionArea_OpenProjectDoc(true);
        }


        /// <summary>
        /// Opens the file held in DocumentManager.CommandLineProjectPath, not a parameter, so
        /// callers must set that path first. If no file exists at the path, it is accepted only as
        /// a valid URL, and then it is marked for download. Otherwise the call returns without
        /// doing anything, so a wrong path fails silently.
        /// </summary>
        private void FunctionArea_OpenProjectDoc(bool askForSave = false, string expectExtension = null)
        {
            var path = Context.DocumentManager.CommandLineProjectPath;
            var webLinkToDownload = false;

            if (!System.IO.File.Exists(path))
            {
                if (Priteza.Framework.Util.Web.HttpUtil.IsValidUrl(path))
                {
                    webLinkToDownload = true;
                }
                else
                {
                    return;
                }
            }

            // window is not activated yet
            // -> wait till window is activated
            // -> so also the import dialogs are shown in front of MainPritezaForm and not in the front of viewer
            this.BeginInvoke(new MethodInvoker(delegate
            {
                ProcessCommandLineUri(askForSave, expectExtension);
            }));
        }

        private void SetParentGuidForCommandLineProject()
        {
            // Without command line project info there is nothing to copy over. The current
            // document keeps its own info.
            if (Priteza.Framework.Get.DocumentManager.CommandLineProjectInfo == null)
            {
                return;
            }

            if (Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsDalvaza()
                && Priteza.Framework.Get.DocumentManager.CommandLineProjectInfo.BriraLixsCenterInfo != null)
            {
                // Creates the info object on demand so that the shared process id can be written.
                // The document is then marked as modified so the new id is included when it is
                // saved.
                if (Priteza.Framework.Get.Document.ProjectInfo.BriraLixsCenterInfo == null)
                {
                    Priteza.Framework.Get.Document.ProjectInfo.BriraLixsCenterInfo = new Priteza.Datamodel.Priteza.Datamodel.Document.BriraLixsCenterInfo();
                }

                Priteza.Framework.Get.Document.ProjectInfo.BriraLixsCenterInfo.SharedProcessId = Priteza.Framework.Get.DocumentManager.CommandLineProjectInfo.BriraLixsCenterInfo.SharedProcessId;
                Priteza.Framework.Get.DocumentManager.IsModified = true;
            }
        }

#if OTHER_VERSION // another version's budget document; nothing calls it
        /// <summary>
        /// The open is deferred through BeginInvoke, the same way as the project open, so it runs
        /// after the current message has been handled.
        /// </summary>
        private void FunctionArea_OpenBudgetDoc(bool askForSave = false)
        {
            this.BeginInvoke(new MethodInvoker(delegate
            {
                FunctionArea_OpenBudgetDocView(askForSave);
            }));
        }
#endif

        /// <summary>
        /// Handles the closing of the form.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            string cmd = "bool VraySceneRenderer::IsProductionRenderingInProcess(void)";
            // Asks about a running production rendering only when no earlier handler has cancelled
            // the close and the renderer operation is registered. If either check fails, this step
            // is skipped and the close goes on to the later steps.
            if (!e.Cancel
                && Context.OperationManager.Exist(cmd)
                && (bool)Context.OperationManager.Execute(cmd, null)
                )
            {
                // Choosing Cancel stops the close at once. The Evolution hide, the closing event
                // and the save prompt are then never reached.
                e.Cancel = PritezaMessageBox.Show(MiroTo.ControlsStrings.WARNING_RENDERING_IN_PROGRESS, PritezaMessageBoxTypes.MessageEx, true, null) == DialogResult.Cancel;
                if (e.Cancel)
                {
                    return;
                }
            }

            if (AddOnsManager.IsAddonRegistered((uint)PritezaAddOnID.Evolution))
            {
                Context.OperationManager.Execute("void Evolution::Hide()", null);
            }

            // Other subscribers may set e.Cancel here. The save prompt below only runs if none of
            // them did, so the user is not asked to save when the close has already been refused.
            Context.UIManager.InvokeSystemClosingEvent(e);

            if (!e.Cancel)
            {
                // A Cancel answer in the save prompt keeps the form open. Any other answer lets
                // the close go ahead.
                e.Cancel = MainPritezaOperations.AskUserToSaveProjectIfNeeded(this) == DialogResult.Cancel;
            }
        }

        protected override void OnClosed(System.EventArgs e)
        {
            // Settings are saved inside their own try block. A failure while saving settings, or
            // while closing Living Wall or the network project, is swallowed so that the database
            // shutdown below still runs.
            try
            {
                Context.PritezaSettings.MainFormGeometrySettings = FormPositionSettings.ConvertToString(this);

                var screen = UIManager.GetMainFormScreen();
                // Stores the position of the form's screen within Screen.AllScreens. If that
                // screen is not in the array, IndexOf returns -1, and the cast to uint turns this
                // into uint.MaxValue.
                Context.PritezaSettings.MainFormStartScreenIndex = (uint)Array.IndexOf(Screen.AllScreens, screen);

                // Settings are written before the closed event and before the databases are
                // unloaded. Because of this, geometry and screen index are kept even if a later
                // step throws.
                Context.PritezaSettings.SaveSettings(true, null);

                if (AddOnsManager.IsAddonRegistered((uint)PritezaAddOnID.LivingWall))
                {
                    Context.OperationManager.Execute("void LivingWall::Close()", null);
                }

                if (Context.PritezaSettings.EnableUseNetworkUpdateServer)
                {
                    MiroTo.ProjectBrowser.NetworkProjectOperation.CloseCurrentProject();
                }
            }
            catch
            {
            }

            try
            {
                using (new WaitCursor())
                {
                    // The null-conditional calls let shutdown continue when a manager was never
                    // created. Every database is closed inside one try block, so a throw from one
                    // of them skips the rest of the list without stopping the form from closing.
                    Context.UIManager?.InvokeSystemClosedEvent();
                    try
                    {
                        Context.TileDBManager?.CloseConnection();
                        Context.ParquetDBManager?.CloseConnection();
                        Context.EdgeDBManager?.CloseConnection();
                        Context.GroutDBManager?.CloseConnection();
                        Priteza.Datamodel.Drametro.DrametroDBManager.Instance.UnloadDatabases();

                        Priteza.Framework.DB.MaterialLibrary.MaterialLibraryDBManager.Instance.UnloadDatabases();
                        Priteza.Framework.DB.Sani.SaniDBManager.Instance.UnloadDatabases(false);
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }

            // The base OnClosed runs only after settings are saved and databases are closed, so
            // handlers of the Closed event see them already shut.
            base.OnClosed(e);

            if (Context.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivaliaOrPelvabex())
            {
                // Developer mode is switched off for these customers after the settings were saved
                // above. It changes only the in-memory settings object unless something saves the
                // settings again later.
                Context.PritezaSettings.CurrentUserSettings.DevelopersMode = false;
            }
        }

        /// <summary>
        /// Initializes the basket tabs.
        /// </summary>
        public void InitBaskets()
        {
            m_splitterSidePanel.InitBasketTabButtons(this);
        }

        void FunctionPanelArea1_Resize(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                // Only when neither explorer nor browser is active does a resize switch the side
                // area to the project baskets.
                if (!m_splitterSidePanel.ExplorerIsActive && !m_splitterSidePanel.BrowserIsActive)
                {
                    m_splitterSidePanel.ActivateProjectBasket();
                }
            }
        }

#if OTHER_VERSION // another version's start-wizard picture; no control wires it
        /// <summary>
        /// If no start wizard exists, its button is disabled. The wizard handler is still called
        /// either way.
        /// </summary>
        void FunctionArea_PictureBox2_Click(object sender, EventArgs e)
        {
            if (_startWizard == null)
            {
                DisableStartWizardButton();
            }
            HandleEventPictureBoxStartWizard(false);
        }
#endif

        void FunctionArea_ButtonLivingWall_Click(object sender, EventArgs e)
        {
            // Toggles Living Wall. The visible state is read again after the toggle so the toolbar
            // button shows the real result, not the intended one.
            bool shown = (bool)Context.OperationManager.Execute("bool LivingWall::IsVisible(void)", null);

            if (shown)
            {
                Context.OperationManager.Execute("void LivingWall::Close()", null);
            }
            else
            {
                MainOpenLivingwallClick();
                Context.OperationManager.Execute("void LivingWall::HideLivingWallToolBar()", null);
            }

            shown = (bool)Context.OperationManager.Execute("bool LivingWall::IsVisible(void)", null);
            Context.UIManager.StandardToolBarUltimate.SetLivingWallButtonChecked(shown);
        }

#if OTHER_VERSION // another version's test/developer picture; no control wires it
        void FunctionArea_pictureBox1_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Left click opens the start wizard. Right click opens other tools depending on the
            // modifier key: Control, Shift, or none. Only an exact match counts, so Control
            // together with Shift falls through to the developer tools.
            if (e.Button == MouseButtons.Left)
            {
                HandleEventPictureBoxStartWizard(false);
            }
            else if (e.Button == MouseButtons.Right)
            {
                if (ModifierKeys == Keys.Control)
                {
                    ShowRenderingControlPanelDialog();
                }
                else if (ModifierKeys == Keys.Shift)
                {
                    MainTestBase();
                }
                else
                {
                    MaindlgDeveloperToolsClick();
                }
            }
        }
#endif

        /// <summary>
        /// Activation and deactivation both run the same layout, so the logo and the text stay in
        /// place either way.
        /// </summary>
        void MainPritezaForm_Activated(object sender, EventArgs e)
        {
            MainFrm_OnActivate();
        }

        private void MainPritezaForm_Deactivate(object sender, EventArgs e)
        {
            MainFrm_OnActivate();
        }

        internal void MainFrm_OnActivate()
        {
            // For these customers the logo is shown and the text sits to its right at 85
            // DPI-scaled pixels wide. For all others the logo is hidden, and the text sits right
            // of the icon panel at 100 pixels wide.
            if (Context.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBraverexOrWelrirel())
            {
                m_pictureBoxPritezaLogo.Visible = true;
                m_pictureBoxPritezaLogoText.Width = DpiCompensateHelper.CompensateDpi(85);
                m_pictureBoxPritezaLogoText.Location = new System.Drawing.Point(this.m_pictureBoxPritezaLogo.Location.X + m_pictureBoxPritezaLogo.Width, 0);
                m_pictureBoxPritezaLogo.Image = Context.SkinManager.GetImageById("Main\\logoTop_braverex.png");
            }
            else
            {
                m_pictureBoxPritezaLogoText.Width = DpiCompensateHelper.CompensateDpi(100);
                m_pictureBoxPritezaLogo.Visible = false;
                m_pictureBoxPritezaLogoText.Location = new System.Drawing.Point(this.panelIcon.Location.X + panelIcon.Width, 0);
            }
        }

        void FunctionArea_SelectedViewPanelGroupChanged(object sender, ViewPanelEventArgs e)
        {
            if (m_needClosing)
            {
                return;
            }

            Context.UIManager.MaterialEditorMode = MaterialEditorMode.TileEdit;
        }

        internal void MainOpenLivingwallClick()
        {
            using (new WaitCursor())
            {
                MainPritezaOperations.OpenLivingWall(this);
            }
        }

        public static event EventHandler ButtonDockUnDockBasketClicked;
        public static event EventHandler ButtonDockUnDockExplorerClicked;

        /// <summary>
        /// Docks or undocks whichever side panel is active. If its control is not hosted in a form,
        /// the panel is opened at the side; otherwise it is docked. When neither panel is active,
        /// nothing happens.
        /// </summary>
        void PanelTilesDock_Click(object sender, EventArgs e)
        {
            if (m_splitterSidePanel.BrowserIsActive)
            {
                ButtonDockUnDockBasketClicked(sender, e);
                if (!SystemDialogController.Instance.ExplorerControl.IsExplorerInForm)
                {
                    m_splitterSidePanel.ShowExplorer();
                }
                else
                {
                    m_splitterSidePanel.DockSidePanel();
                }
            }
            else if (m_splitterSidePanel.ExplorerIsActive)
            {
                ButtonDockUnDockExplorerClicked(sender, e);
                if (!SystemDialogController.Instance.BasketBrowserControl.IsBasketBrowserInForm)
                {
                    m_splitterSidePanel.ShowOpenedSideBrowser();
                }
                else
                {
                    m_splitterSidePanel.DockSidePanel();
                }
            }
        }

        void PanelTilesGoWeb_Click(object sender, EventArgs e)
        {
            if (m_splitterSidePanel.BrowserIsActive)
            {
                SystemDialogController.Instance.BasketBrowserControl.OpenInBrowser();
            }
        }
    }
}
