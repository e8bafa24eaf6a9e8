using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Priteza.Datamodel;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Document.Basket;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Framework;
using Priteza.Framework.DB;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Document;
using Priteza.Framework.Forms;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Framework.Util.SendMail;
using Priteza.MiroTo.BasketBrowser;
using Priteza.MiroTo;
using Priteza.MiroTo.OnlineServices;
using WPFControls.Explorers;
using Button = System.Windows.Forms.Button;
using Control = System.Windows.Forms.Control;
using Font = System.Drawing.Font;
using FontFamily = System.Drawing.FontFamily;
using MenuItem = System.Windows.Forms.MenuItem;
using Point = System.Drawing.Point;
using TextBox = System.Windows.Forms.TextBox;
using Timer = System.Windows.Forms.Timer;
using Priteza.Framework.Util;
namespace Priteza.MiroTo
{
    public partial class MainPritezaForm : Form
    {
        #region EventHandlers

        private void OnMenuItemImportOldPriteza_Click(object sender, EventArgs e)
        {
            Priteza.Framework.Get.OperationManager.Execute("void ImportOldPriteza::Import()", null);
        }

        private void OnMenuItemHydroLexExport_Click(object sender, EventArgs e)
        {
            Get.OperationManager.Execute("void Output::HydrolexExportDialog.Show()");
        }
        
        private void OnMenuItemSaveFavoritesToArchive_Click(object sender, EventArgs e)
        {
            FavoritesFileExporter.ExportFavoritesToArchive();
        }

        private void OnMenuItemFullscreen_Click(object sender, EventArgs e)
        {
            Get.UIManager.FullscreenView = true;
        }

        /// <summary>
        /// Switches to consultation mode.
        /// </summary>
        private void OnMenuItemConsultationMode_Click(object sender, EventArgs e)
        {
            Get.UIManager.ConsultationMode = true;
        }

#if OTHER_VERSION // another version's "my models" form; no menu item wires it
        /// <summary>
        /// Opens form which contains user's 3D office models.
        /// </summary>
        private void OnMenuItemMyModels_Click(object sender, EventArgs e)
        {
            ShowMyModels();
        }
#endif

        /// <summary>
        /// Opens form which allows to select a color scheme for application.
        /// </summary>
        private void OnMenuItemColorSchemasSelection_Click(object sender, EventArgs e)
        {
            // The form stays on top after it is shown, so it remains above the main window.
            ColorSchemaSelectionForm form = CommonForms.ColorSchemaSelectionForm;
            form.Show();
            form.TopMost = true;
        }

        /// <summary>
        /// Opens form which allows to view price summary.
        /// </summary>
        private void OnMenuItemPriceSummary_Click(object sender, EventArgs e)
        {
            Get.OperationManager.Execute("void Output::ShowPriceSummary(Point startingLocation)",
                                                                            PointToScreen(Get.UIManager.DefaultToolBarLocation),
                                                                            FormBorderStyle.FixedSingle);
        }

        

        /// <summary>
        /// Logout
        /// </summary>
        private void OnMenuItemLogout_Click(object sender, EventArgs e)
        {
            LogOutPriteza360(sender, e);
        }

        /// <summary>
        /// Creates new basket.
        /// </summary>
        private void OnMenuItemNewBasket_Click(object sender, EventArgs e)
        {
            m_splitterSidePanel.CreateNewBasket();
        }

#if OTHER_VERSION // another version's view manager menu; no menu item wires it
        /// <summary>
        /// Updates viewmanager
        /// </summary>
        private void OnMenuItemViewManager_Click(object sender, EventArgs e)
        {
            m_splitterSidePanel.HideCurrentActiveExplorer();
            if (sender == m_menuItemViewDocument)
            {
                SystemDialogController.Instance.ExplorerControl.UpdateExplorerControl(ExplorerType.Document);
            }
            else if (sender == m_menuItemViewFile)
            {
                SystemDialogController.Instance.ExplorerControl.UpdateExplorerControl(ExplorerType.File);
            }
            else if (sender == m_menuItemViewEdit)
            {
                SystemDialogController.Instance.ExplorerControl.UpdateExplorerControl(ExplorerType.Edit);
            }
            else if (sender == m_menuItemViewTools)
            {
                SystemDialogController.Instance.ExplorerControl.UpdateExplorerControl(ExplorerType.Tools);
            }
            else if (sender == m_menuItemViewHelp)
            {
                SystemDialogController.Instance.ExplorerControl.UpdateExplorerControl(ExplorerType.Help);
            }
            else if (sender == m_menuItemViewPictures)
            {
                SystemDialogController.Instance.ExplorerControl.UpdateExplorerControl(ExplorerType.Picture);
            }
            else if (sender == m_menuItemViewClips)
            {
                SystemDialogController.Instance.ExplorerControl.UpdateExplorerControl(ExplorerType.AddOnToolbox);
            }

            else if (sender == m_menuItemViewMaterial)
            {
                SystemDialogController.Instance.ExplorerControl.UpdateExplorerControl(ExplorerType.Material);
            }
            else if (sender == m_menuItemViewDimension)
            {
                SystemDialogController.Instance.ExplorerControl.UpdateExplorerControl(ExplorerType.Dimension);
            }
            else if (sender == m_menuItemViewColors)
            {
                SystemDialogController.Instance.ExplorerControl.UpdateExplorerControl(ExplorerType.Color);
            }
            else if (sender == m_menuItemViewImages)
            {
                SystemDialogController.Instance.ExplorerControl.UpdateExplorerControl(ExplorerType.Object3D);
            }
            else if (sender == m_menuItemViewScene)
            {
                SystemDialogController.Instance.ExplorerControl.UpdateExplorerControl(ExplorerType.Scene);
            }
        }
#endif

#if OTHER_VERSION // another version's view mode context menu; no menu item wires it
        /// <summary>
        /// Sets the selected view mode (Context Menu)
        /// </summary>
        private void OnContextMenuModeItem_Click(object sender, EventArgs e)
        {
            MenuItem menuItem = sender as MenuItem;

            // Unknown senders return early so the radio states are not refreshed needlessly.
            if (menuItem == m_2d)
            {
                SetSelectedView(ViewModes.View2D);
            }
            else if (menuItem == m_2DPV)
            {
                SetSelectedView(ViewModes.View2DPerspective);
            }
            else if (menuItem == m_3d)
            {
                SetSelectedView(ViewModes.View3D);
            }
            else if (menuItem == m_3DViewContextMenuItemInside)
            {
                SetSelectedView(ViewModes.View3DInside);
            }    
            else if (menuItem == m_3DViewContextMenuItemVirtualReality)
            {
                SetSelectedView(ViewModes.View3DVirtualReality);
            }  
            else if (menuItem == m_3DViewContextMenuItemOutside)
            {
                SetSelectedView(ViewModes.View3DOutside);
            }
            else if (menuItem == m_3DViewContextMenuItemNighttime )
            {
                SetSelectedView(ViewModes.View3DNighttime);
            }
            else if (menuItem == m_3DViewContextMenuItemGallery )
            {
                SetSelectedView(ViewModes.View3DGallery);
            }
            else
            {
                return;
            }

            // mass refreshes are not necessary,call only the required methods.
            UpdateSidePanelModesRadioState();
            UpdateMainToolBarModesRadioState();
        }
#endif

        /// <summary>
        /// Opens about dialog
        /// </summary>
        private void OnMenuItemHelpAbout_Click(object sender, EventArgs e)
        {
            SystemDialogController.Instance.AboutDialog.ShowDialog();
        }

        /// <summary>
        /// Opens back up tool
        /// </summary>
        private void OnMenuItemBackUpTool_Click(object sender, EventArgs e)
        {
            // The form is closed before the backup tool is started.
            Close();
            MainPritezaOperations.StartBackUpTool();
        }

        /// <summary>
        /// Opens a web page
        /// </summary>
        private void OnMenuItemHelpWhatsNew_Click(object sender, EventArgs e)
        {
            string pritezaLanguage = Get.PritezaSettings.CurrentUserSettings.CurrentLanguage;
            string productVersion = ProductVersionInfo.ProductVersion;
            string productName = ProductVersionInfo.ProductName;
            string customerID = Get.PritezaSettings.CurrentUserSettings.CurrentCustomerID;

            Get.OperationManager.Execute("void MiroTo::ShowSimpleChromiumBrowserForm(form, string)", this,
                                    $"http://designstudio360.example/premium/whatnews?language={pritezaLanguage}&productName={productName}&version={productVersion}&customerID={customerID}",
                                    FrameworkStrings.WHATS_NEW);
        }

        /// <summary>
        /// Opens help
        /// </summary>
        private void OnMenuItemHelpHowDoI_Click(object sender, EventArgs e)
        {
            PritezaHelpProvider.ShowHelp(this);
        }

        /// <summary>
        /// Opens web page with keyboard shortcuts
        /// </summary>
        private void OnMenuItemShortcuts_Click(object sender, EventArgs e)
        {
            var shortLanguageId = OnlineServices.Priteza360Helper.GetShortLanguageID(Get.PritezaSettings.CurrentUserSettings.CurrentLanguage);
            try
            {
                Process.Start($"https://faq.designstudio.example/{shortLanguageId}/keyboard-shortcuts-2025/");
            }
            catch (Exception ex)
            {
                ErrorManager.Report("OnMenuItemShortcuts_Click", "Error accessing web page", ex);
            }
        }

        /// <summary>
        /// Opens priteza web page
        /// </summary>
        private void OnMenuItemHelpPritezaWeb_Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start("http://www.designstudio.example");
            }
            catch (Exception ex)
            {
                ErrorManager.Report("OnMenuItemHelpPritezaWeb_Click", "Error accessing web page", ex);
            }
        }

        /// <summary>
        /// Internet updates
        /// </summary>
        private void OnMenuItemInternetUpdates_Click(object sender, EventArgs e)
        {
            CheckInternetUpdates();
        }

        /// <summary>
        /// Checks for the Internet Updates.
        /// Show the updates manager or the new Priteza Client.
        /// </summary>
        public void CheckInternetUpdates()
        {
            // For this customer the updates manager is always shown, whatever the network update
            // server setting is.
            if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivalia())
            {
                SystemDialogController.Instance.UpdatesManagerForm.ShowDialog(this);
                return;
            }

            if (Get.PritezaSettings.EnableUseNetworkUpdateServer)
            {
                Get.OperationManager.Execute("void PritezaClient::RunPritezaClient()", this);
            }
            else
            {
                SystemDialogController.Instance.UpdatesManagerForm.ShowDialog(this);
            }
        }

        /// <summary>
        /// Opens Priteza license form.
        /// </summary>
        private void OnMenuItemLicense_Click(object sender, EventArgs e)
        {
            Get.UIManager.RaiseDialogShown();
            // Settings are saved after the activation dialog closes, so license changes are
            // persisted right away.
            using (new WaitCursor())
            {
                CommonForms.ActivationCodeForm.Refill();
                CommonForms.ActivationCodeForm.SelectByID(200604u);
                CommonForms.ActivationCodeForm.ShowDialog();
                Get.PritezaSettings.SaveSettings(true);
            }
        }

        /// <summary>
        /// Opens the send mail form for Priteza errors
        /// </summary>
        private void OnMenuItemSendPritezaErrors_Click(object sender, EventArgs e)
        {
            try
            {
                SendReportErrors.Send();
            }

            catch (Exception ex)
            {
                ErrorManager.Report("OnMenuItemSendPritezaErrors_Click", "Failed send report errors", ex);
            }
            finally
            {
                Activate();
                BringToFront();
            }
        }

        /// <summary>
        /// Opens TeamViewer application
        /// </summary>
        private void OnMenuItemStartTeamViewer_Click(object sender, EventArgs e)
        {
            string teamViewerPath = GetTeamViewerExecutablePath();

            try
            {
                // A missing executable is skipped silently, and start failures are reported rather
                // than thrown.
                if (File.Exists(teamViewerPath))
                {
                    Process.Start(teamViewerPath);
                }
            }
            catch (Exception ex)
            {
                ErrorManager.Report("OnMenuItemStartTeamViewer_Click", ex);
            }
        }

        /// <summary>
        /// Returns the team viewer executable path.
        /// </summary>
        public static string GetTeamViewerExecutablePath()
        {
            // The path is relative, so it resolves against the process working directory. Only the
            // exact language value "German" selects the second file name; every other language
            // gets the first.
            string teamViewerPath = @"Utils\TeamViewer\PriteZaTV";

            string teamViewerExecutableNameEnglish = "_eng-idce8egucm.exe";
            string teamViewerExecutableNameGerman = "_ger-idchkwa6qc.exe";

            if (Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.CurrentLanguage == "German")
            {
                teamViewerExecutableNameEnglish = teamViewerExecutableNameGerman;
            }

            return teamViewerPath + teamViewerExecutableNameEnglish;
        }

        /// <summary>
        /// Init window menu item
        /// </summary>
        private void InitWindowMenuItem()
        {
            m_eventSeparator.Visible = Visible;
            // The window menu is rebuilt on every popup, so baskets added or removed since the
            // last popup appear.
            m_eventBasketList.MenuItems.Clear();
            m_eventBasketList.MenuItems.Add(m_windowMenu);

            m_eventBasketList.MenuItems.Add(new AdvancedMenuItem("-"));

            var mainBasketMenuItem = new AdvancedMenuItem(FrameworkStrings.PROJECT);
            mainBasketMenuItem.Click += OnBasketMenuItemClick;

            // Without a document, the project item has no tag, and clicking it does nothing.
            if (Get.Document != null)
            {
                mainBasketMenuItem.Tag = Get.Document.ProjectSelectionBasketItems;
            }

            m_eventBasketList.MenuItems.Add(mainBasketMenuItem);

            MenuItem qrBasketMenuItem = new AdvancedMenuItem(ControlsStrings.QR_BASKET);
            qrBasketMenuItem.Click += OnBasketMenuItemClick;

            qrBasketMenuItem.Tag = SelectionBasketManager.Instance.QrBasket;
            m_eventBasketList.MenuItems.Add(qrBasketMenuItem);


            // The separator depends on the total basket count, QR baskets included. The QR basket
            // is skipped in the loop because it already has its own fixed item.
            if (SelectionBasketManager.Instance.Baskets.Count > 0)
            {
                m_eventBasketList.MenuItems.Add(new AdvancedMenuItem("-"));
            }

            foreach (SelectionBasketItems basket in SelectionBasketManager.Instance.Baskets)
            {
                if (!basket.IsQrBasket)
                {
                    MenuItem item = new AdvancedMenuItem(basket.Name);
                    item.Click += OnBasketMenuItemClick;
                    item.Tag = basket;
                    m_eventBasketList.MenuItems.Add(item);
                }
            }

            m_eventBrowserList.MenuItems.Clear();

            var catalogs = SideBrowserSettings.Instance.GetSettings();
            foreach (KeyValuePair<DatabaseTypes, Tuple<bool, string>> catalog in catalogs)
            {
                // Only catalogs enabled in the side-browser settings get an item. The tag holds
                // the database type used by the click handler.
                if (catalog.Value.Item1)
                {
                    MenuItem browserMenuItem = new AdvancedMenuItem(SideBrowserSettings.Instance.GetItemName(catalog.Key));
                    browserMenuItem.Tag = catalog.Key;
                    browserMenuItem.Click += OnBrowserMenuItemClick;
                    m_eventBrowserList.MenuItems.Add(browserMenuItem);
                }
            }
        }

        private void OnBrowserMenuItemClick(object sender, EventArgs e)
        {
            // The side browser is opened before the selection change is raised, so the notified
            // catalog is visible.
            m_splitterSidePanel.ShowOpenedSideBrowser();

            if (sender is MenuItem item)
            {
                if (item.Tag is DatabaseTypes type)
                {
                    CommonDatabaseManager.Instance.NotifySelectionChanged(type);
                }
            }
        }

        private void OnBasketMenuItemClick(object sender, EventArgs e)
        {
            if (sender is MenuItem item)
            {
                if (item.Tag is SelectionBasketItems basket)
                {
                    m_splitterSidePanel.SetActiveBasket(basket);
                }
            }
        }

        /// <summary>
        /// Init Tools Menu Item
        /// </summary>
        private void InitToolsMenuItem()
        {
            // Visibility rules are applied in order, and the later customer checks override the
            // login-based logout visibility set above.
            m_undoRedoMenu.MenuItems.Clear();

            if (OnlineServices.Priteza360Helper.PriteZa360AccountIsLoggedIn())
            {
                m_menuItemSingOutPortalUser.Visible = true;
                m_menuItemSingOutPortalUser.Text = ControlsStrings.SIGN_OUT + " (" + Get.PritezaSettings.GetLicensePriteza360AccountName() + ")";
            }
            else
            {
                m_menuItemSingOutPortalUser.Visible = false;
            }

            // The item is enabled only when the executable exists relative to the current working
            // directory.
            m_menuItemStartTeamViewer.Enabled =
                File.Exists(GetTeamViewerExecutablePath());

            if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsNORRINO())
            {
                m_menuItemStartTeamViewer.Visible = false;
                m_menuItemSendReportErrors.Visible = false;
            }

            if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivalia() ||
                Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsPelvabex())
            {
                m_menuItemSingOutPortalUser.Visible = false;
            }
        }

        /// <summary>
        /// Init Undo/Redo Menu Item
        /// </summary>
        private void InitUndoRedoMenuItem()
        {
            m_menuItemEditUndo.Enabled = Priteza.Framework.Command.Command.Processor.CanUndo();
            m_menuItemEditRedo.Enabled = Priteza.Framework.Command.Command.Processor.CanRedo();

            UpdateUndoRedoMenuItems();
        }

        /// <summary>
        /// Event handler which is called when an undo command is being performed from the menu item.
        /// </summary>
        private void OnMenuItemUndo_Clicked(object sender, EventArgs e)
        {
            Undo();
        }

        /// <summary>
        /// Event handler which is called when a redo command is being performed from the menu item.
        /// </summary>
        private void OnMenuItemRedo_Clicked(object sender, EventArgs e)
        {
            Redo();
        }

        /// <summary>
        /// Event handler which is called when a context menu is about report his parent
        /// </summary>
        private void OnContextMenuStrip_Popup(ContextMenu contextMenu)
        {
            if (contextMenu == m_contextMenuEdit)
            {
                InitUndoRedoMenuItem();
            }
            else if (contextMenu == m_contextMenuFile)
            {
                InitFileMenuItem();
            }
            else if (contextMenu == m_toolContextMenu)
            {
                InitToolsMenuItem();
            }
            else if (contextMenu == m_eventContextMenu)
            {
                InitWindowMenuItem();
            }
        }

        private void UpdateProjectLabel()
        {
            // The variation part is hidden when the caption is too narrow, has no project name, or
            // the project has no room snapshots.
            if (m_labelProjectName.Width < FRAME_CAPION_SHOW_MODE_WIDTH ||
                String.IsNullOrEmpty(m_labelProjectName.Text) ||
                Get.Document.VariationsManager.RoomSnapshots.Count == 0)
            {
                m_labelVariationName.Text = String.Empty;
                m_panelVariations.Visible = false;
                return;
            }

            // The label can still read untitled while the main document already has a real file
            // name. In that case the project name is recomputed, and that recomputation calls back
            // here.
            if (m_labelProjectName.Text == ControlsStrings.UNTITLED &&
                Get.DocumentManager.MainDocument.FileName != "Untitled")
            {
                UpdateProjectNameLabel();
                return;
            }

            int variationsCount = Get.Document.VariationsManager.RoomSnapshots.Count;
            // Nothing is redrawn when the shown variation name is already current.
            if (m_labelVariationName.Text == Get.Document.CurrentProjectVariationInfo.Name)
            {
                return;
            }

            // Layout is suspended during resizing and resumed from the inner panel to the outer
            // one, so the control lays out once.
            m_myUserControl1.SuspendLayout();
            m_panelVariations.SuspendLayout();
            m_labelVariationName.Text = String.Empty;
            // The default variation is not among the snapshots, so it is added to the count. For
            // example, the default plus 1 snapshot gives 2, which shows the navigator; a single
            // variation keeps it hidden.
            if (Get.Document.CurrentProjectVariationInfo.IsDefault)
            {
                variationsCount += 1;
            }
            bool visibility = variationsCount > 1;

            if (visibility)
            {
                using (Graphics g = m_labelVariationName.CreateGraphics())
                {
                    SizeF variationNameSize =
                        g.MeasureString(
                            Get.Document.CurrentProjectVariationInfo.Name, m_labelVariationName.Font);
                    m_labelVariationName.Width = (int)variationNameSize.Width;
                    // The panel width is two navigation buttons plus the measured name width.
                    m_panelVariations.Width = m_buttonPrevVariation.Width * 2 + m_labelVariationName.Width;
                }
            }

            m_panelVariations.Visible = visibility;
            m_panelVariations.ResumeLayout(false);
            m_myUserControl1.ResumeLayout(true);
            m_labelVariationName.Text = Get.Document.CurrentProjectVariationInfo.Name;
        }

        public void UpdateProjectNameLabel()
        {
            m_labelProjectName.Text = String.Empty;
            // When the label is narrower than the caption threshold, or there is no document, the
            // name stays empty. The variation label is still refreshed so it gets hidden.
            if (m_labelProjectName.Width < FRAME_CAPION_SHOW_MODE_WIDTH || (Get.Document == null))
            {
                UpdateProjectLabel();
                return;
            }
            string projectsPath = Path.GetFullPath(Priteza.Framework.Get.PritezaSettings.ProjectsPath);
            string projectPath = Path.GetFullPath(Priteza.Framework.Get.DocumentManager.MainDocument.FolderPath);

            string text = string.Empty;
            // Backslashes are stripped from both paths before comparing, so a trailing separator
            // on either path does not prevent a match. A project stored in the user recover folder
            // is shown as untitled.
            if (Path.GetFullPath(DocumentRecoverItemsManager.Instance.GetUserRecoverPath()).Replace(@"\", "") == projectPath.Replace(@"\", ""))
            {
                text = "Untitled";
            }
            else
            {
                string path =
                        string.Empty;
                // Network projects are shown relative to the network projects root with a fixed
                // folder prefix. Local projects are shown relative to the projects path.
                if (MiroTo.ProjectBrowser.NetworkProjectOperation.IsNetworkProject(projectPath))
                {
                    path = projectPath.Replace(Path.GetFullPath(Get.PritezaSettings.NetworkProjectsPath), string.Empty);
                    path = @"NetworkProjekte\" + path;
                }
                else
                {
                    path = projectPath.Replace(projectsPath, string.Empty);
                }

                // Doubled separators collapse into one, and each separator is spaced out as " \ ".
                // The truncation loop below searches for that exact spaced form.
                text = path.Replace(@"\\", @"\").Replace(@"\", @" \ ");
            }


            if (text == "Untitled")
            {
                m_labelProjectName.Text = ControlsStrings.UNTITLED;
                UpdateProjectLabel();
                return;
            }

            // The project path is shortened from the left until it fits. Each pass drops the
            // leading folder segment and prefixes "...". For example, "A \ B \ C" that is too wide
            // becomes "... B \ C". If no separator is left, chars are cut from the end and the
            // last 4 are replaced with " ...".
            Graphics graph = m_labelProjectName.CreateGraphics();

            for (; text != string.Empty; text = "..." + text)
            {
                int width = (int)(graph.MeasureString(text, m_labelProjectName.Font).Width);
                if (width < m_labelProjectName.Width)
                {
                    break;
                }

                text.Replace("...", string.Empty);
                int nextPosition = text.IndexOf(" \\ ");
                if (nextPosition == -1)
                {
                    for (int i = text.Length, j = 1; j < i; j++)
                    {
                        text = text.Substring(0, i - j);
                        int width1 = (int)(graph.MeasureString(text, m_labelProjectName.Font).Width);

                        if (width1 < m_labelProjectName.Width)
                        {
                            break;
                        }
                    }
                    text = text.Substring(0, text.Length - 4) + " ...";
                    break;
                }

                text = text.Remove(0, nextPosition + 1);

            }

            m_labelProjectName.Text = text;
            UpdateProjectLabel();
        }

        public void SetFocusToDefaultControlOnTabPage(char c)
        {
            PritezaTabPage tabPage = Priteza.Framework.Get.ViewPanelManager.GetCurrentTabPage();

            if (tabPage != null)
            {
                tabPage.ActivateDefaultControl(c);
            }
        }


        public void EnableParquetTabPage(bool value)
        {
            // Only the first matching parquet button whose state differs is changed.
            foreach (AdvancedTabButton vtpb in m_tabButtonsContainer.Buttons)
            {
                if ((vtpb.ViewPanelName == "PARQUET") && vtpb.Enabled != value)
                {
                    vtpb.Enabled = value;
                    break;
                }
            }
        }

        /// <summary>
        /// Copies the graphic data of the current 2d/3d view to the clipboard.
        /// </summary>
        private void OnMenuItemToolsCopyViewToClipboard_Click(object sender, EventArgs e)
        {
            MainPritezaOperations.CopyViewToClipboard();
        }

        /// <summary>
        /// Copies the graphic data of a 3d view (without the background image) to the clipboard.
        /// </summary>
        private void OnMenuItemToolsCopy3dSceneToClipboard_Click(object sender, EventArgs e)
        {
            MainPritezaOperations.Copy3dSceneToClipboard();
        }

        internal void UpdateUndoRedoMenuItems()
        {
            UpdateUndoMenuItemText();
            PritezaView currentView = GetCurrentView() as PritezaView;
            MenuItem[] newMenuItems = ApertureCommands.MenuBuilder.BuildMenuItems(currentView, Geom2D.Point2D.NaN);

            if (newMenuItems != null)
            {
                // The separator and the design-tool items are added only when the handler returns
                // items.
                m_contextMenuEdit.MenuItems.Add(m_submenuSeparator);

                m_contextMenuEdit.MenuItems.AddRange(newMenuItems);
            }
        }

        private void UpdateUndoMenuItemText()
        {
            // Undo and Redo are removed and re-added after the design-tool items are refreshed,
            // which keeps them last in the menu. The separator is removed as well so it is not
            // duplicated on each popup.
            m_contextMenuEdit.MenuItems.Remove(m_menuItemEditUndo);
            m_contextMenuEdit.MenuItems.Remove(m_menuItemEditRedo);

            m_contextMenuEdit.MenuItems.Remove(m_submenuSeparator);
            ApertureCommands.MenuBuilder.DisposeMenuItems(m_contextMenuEdit.MenuItems);
            m_contextMenuEdit.MenuItems.Add(m_menuItemEditUndo);
            m_contextMenuEdit.MenuItems.Add(m_menuItemEditRedo);
        }

        /// <summary>
        /// Opens Live Operation form.
        /// </summary>
        private void OnMenuItemLiveOperations_Click(object sender, EventArgs e)
        {
            Get.OperationManager.Execute("void PritezaClient::RunPritezaClient()", this);
        }

        /// <summary>
        /// Export the partlists to the mdb file.
        /// </summary>
        private void OnMenuItemExportPartListsToMDB_Click(object sender, EventArgs e)
        {
            Get.OperationManager.Execute("void Output::ExportPartListsToMdb", null);
        }

        /// <summary>
        /// Export the DRAMETRO prices to the MS Excel file.
        /// </summary>
        private void OnMenuItemOutputExportPrices_Click(object sender, EventArgs e)
        {
            Get.OperationManager.Execute("void ElneNo::ExportPrices(void)", this);
        }

        /// <summary>
        /// Import the DRAMETRO prices to the system.
        /// </summary>
        private void OnMenuItemOutputImportPrices_Click(object sender, EventArgs e)
        {
            Get.OperationManager.Execute("void ElneNo::ImportPrices(void)", this);
        }

        /// <summary>
        /// Export the Tiling product prices to the MS Excel file.
        /// </summary>
        private void OnMenuItemOutputExportTilePrices_Click(object sender, EventArgs e)
        {
            Get.OperationManager.Execute("void TilingFunctionality::ExporTilePrices(Form)", this);
        }

        /// <summary>
        /// Saves the current 2d/3d view to a file.
        /// </summary>
        private void OnMenuItemOutputSaveBitmap_Click(object sender, EventArgs e)
        {
            Get.OperationManager.Execute("void SavePictureWithDialog(void)", this);
        }

        /// <summary>
        /// Show the Priteza save video dialog.
        /// </summary>
        private void OnMenuItemOutputSaveMovie_Click(object sender, EventArgs e)
        {
            Get.OperationManager.Execute("View3D.Controls::void SaveVideo()", this);
        }

        /// <summary>
        /// Import the Tiling product prices to the system.
        /// </summary>
        private void OnMenuItemOutputImportTilePrices_Click(object sender, EventArgs e)
        {
            Get.OperationManager.Execute("void TilingFunctionality::ImportTilePrices(void)", null);
        }

#if OTHER_VERSION // another version's title bar panel; no control wires it
        private void OnPanel_Paint(object sender, PaintEventArgs e)
        {
            base.OnPaint(e);

            // Draw the line at the left border of the form (between the toolbars on the left and the design view).
            using (Pen splitterPen = new Pen(ColorSchema.SplitterBackColor))
            {
                // A one-pixel splitter line is drawn on the left border, spanning the full form
                // height.
                e.Graphics.DrawLine(splitterPen, /* x, y, width */ 0, 0, 0, this.Height);
            }
       
            var visibleTabPage = GetTabPageThatCurrentlyInteractWithUser(m_titleBar);
            // The header separator is drawn only when the visible tab page scrolls, with its width
            // scaled to the DPI.
            if (visibleTabPage!= null && visibleTabPage.HasScroll)
            {
                using (Pen whitePen = new Pen(ColorSchema.HeaderSeparatorColor, DpiCompensateHelper.CompensateDpi(2)))
                {
                    e.Graphics.DrawLine(whitePen, /* x, y, width */ 0, DpiCompensateHelper.CompensateDpi(1), m_ViewPanelHeader.Width, DpiCompensateHelper.CompensateDpi(1));
                }
            }
        }
#endif
        /// <summary>
        /// This is a depth-first search that returns the first visible tab page, checking the
        /// control itself before its children.
        /// </summary>
        private PritezaTabPage GetTabPageThatCurrentlyInteractWithUser(Control control)
        {
            PritezaTabPage tabPage = control as PritezaTabPage; 
            if (tabPage is PritezaTabPage && tabPage.Visible == true) 
            {
                return tabPage; 
            }
            
            foreach (Control innerControl in control.Controls) 
            {
                var innerControlTabPage = GetTabPageThatCurrentlyInteractWithUser(innerControl);
                if (innerControlTabPage != null) 
                {
                    return innerControlTabPage; // Child control is a PritezaTabPage
                } 
            }
            
            return null;
        }
       
        /// <summary>
        /// Import 3d object
        /// </summary>
        private void OnMenuItemImportObject_Click(object sender, EventArgs e)
        {
            Get.OperationManager.Execute("void Irrlicht3DView::ImportObject3D(bool)", true);
        }

        /// <summary>
        /// Import BIM room model to the 3d view.
        /// </summary>
        private void OnMenuItemImportBimRoom_Click(object sender, EventArgs e)
        {
            Get.OperationManager.Execute("void Irrlicht3DView::ImportBimRoom(void)");
        }

        /// <summary>
        /// Export the 3d scene to the file.
        /// </summary>
        private void OnMenuItemExportScene_Click(object sender, EventArgs e)
        {
            Get.OperationManager.Execute("void Irrlicht3DView::ExportSceneToFile()", null);
        }

        /// <summary>
        /// Import the project from the WebPlanner2D tool.
        /// </summary>
        private void OnMenuItemWebPlannerProjectImport_Click(object sender, EventArgs e)
        {
            DialogResult newProjectFormResult = (DialogResult)Get.OperationManager.Execute("DialogResult MiroTo::NewProject(void)");

            // Cancelling the new-project dialog aborts the import, so nothing is imported into the
            // current project.
            if (newProjectFormResult == DialogResult.Cancel)
            {
                return;
            }

            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.DefaultExt = ".vwp";
                openFileDialog.Filter = ControlsStrings.WEB_PLANNER_PROJECT + "|*.vwp";

                if (openFileDialog.ShowDialog(this) == DialogResult.OK)
                {
                    Get.OperationManager.Execute("void LevelEditor::ImportWebPlannerProject(string)", openFileDialog.FileName);
                }
            }
        }

        private void OnMenuItemPriteza360ViPlanImport_Click(object sender, EventArgs e)
        {
            MiroTo.OnlineServices.Priteza360Helper.ShowChromiumWebBrowserForAlbumName(this,"ViPlan");
        }

        /// <summary>
        /// Import ARMeasure project
        /// </summary>
        private void OnMenuItemARMeasureProjectImport_Click(object sender, EventArgs e)
        {
            DialogResult newProjectFormResult = (DialogResult)Get.OperationManager.Execute("DialogResult MiroTo::NewProject(void)");

            if (newProjectFormResult == DialogResult.Cancel)
            {
                return;
            }

            // An empty path is passed, so choosing the file is left to the import operation.
            Get.OperationManager.Execute("void LevelEditor::ImportARMeasureProject(string)", string.Empty);
        }

        /// <summary>
        /// Opens Priteza online messenger window
        /// </summary>
        private void OnPritezaMessengerControl_Clicked(object sender, EventArgs e)
        {
            OpenPritezaMessengerControlWindow();
        }

        /// <summary>
        /// Opens Priteza online messenger window
        /// </summary>
        private void OnPritezaMessengerPictureBox_Clicked(object sender, EventArgs e)
        {
            OpenPritezaMessengerControlWindow();
        }

        private void OpenPritezaMessengerControlWindow()
        {
            // This customer has no messenger, so the call does nothing.
            if (!Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivalia())
            {
                m_pritezaMessageControl?.SelectMessageSenter();
                ShowStartupScreen(false);
            }
        }

        internal void OnPritezaMessagesReceived(uint aNrOfUnreadMsgs, uint aNrOfMsgsArrived)
        {
            if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivalia())
            {
                return;
            }

            if (m_pritezaMessageControl != null && m_pritezaMessageControl.IsVisible)
            {
                m_pritezaMessageControl.OnPritezaMessagesReceived();
            }

            if (!Get.PritezaSettings.NotifyAboutIncomingPritezaMessages)
            {
                return;
            }

            if (InvokeRequired)
            {
                try
                {
                    PritezaMessagesReceivedDelegate pritezaMessagesReceivedDelegate = OnPritezaMessagesReceived;
                    BeginInvoke(pritezaMessagesReceivedDelegate, aNrOfUnreadMsgs, aNrOfMsgsArrived);
                }
                catch (ObjectDisposedException)
                {
                    // Application main window no longer exists
                }

                return;
            }

            if (aNrOfUnreadMsgs > 0)
            {
                bool visible = IsShownPritezaMessageControl(m_buttonMessage.Id);
                m_buttonMessage.Visible = visible;
                m_nrOfMessagesControl.Visible = true;
                if (aNrOfUnreadMsgs == 1)
                {
                    m_buttonMessage.Description = aNrOfUnreadMsgs + " " + ControlsStrings.UNREAD_MESSAGE;
                }
                else
                {
                    m_buttonMessage.Description = aNrOfUnreadMsgs + " " + ControlsStrings.UNREAD_MESSAGES;
                }

                // A new arrival always restarts the blinking from zero. With no new arrivals,
                // blinking restarts only when the counter is still 0, meaning it has not run since
                // it was last reset to 1. That way a repeated unread count does not restart a
                // finished blink cycle.
                if (aNrOfMsgsArrived > 0 || m_messageWarningIterations == 0)
                {
                    m_messageWarningIterations = 0;
                    m_messageWarningTimer.Start();
                }
            }
            else
            {
                // With nothing unread, the counter is parked at 1 so that a later call with zero
                // new arrivals does not start blinking again.
                m_messageWarningTimer.Stop();
                m_messageWarningIterations = 1;
            }
        }


        private void MessageWarningTimer_Tick(object sender, EventArgs e)
        {
            if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivalia())
            {
                return;
            }

            if (m_buttonMessage.Icon == m_imageNewMessage)
            {
                m_buttonMessage.Icon = m_imageOldMessage;
            }
            else
            {
                m_buttonMessage.Icon = m_imageNewMessage;
            }

            // The counter goes up once per tick and the icon swaps each tick. After 60 ticks the
            // timer stops and leaves the "new message" icon showing. For example, a 500 ms
            // interval would blink for about 30 seconds.
            m_messageWarningIterations++;
            if (m_messageWarningIterations > 60)
            {
                m_messageWarningTimer.Stop();
                m_messageWarningIterations = 1;
                m_buttonMessage.Icon = m_imageNewMessage;
            }
        }

        /// <summary>
        /// Runs the update client or shows the updates manager.
        /// </summary>
        private void OnMenuItemCheckUpdates_Click(object sender, EventArgs e)
        {
            // Unlike CheckInternetUpdates, this handler has no customer check and only looks at
            // the network update setting.
            if (Get.PritezaSettings.EnableUseNetworkUpdateServer)
            {
                Get.OperationManager.Execute("void PritezaClient::RunPritezaClient()", this);
                return;
            }

            SystemDialogController.Instance.UpdatesManagerForm.ShowDialog(this);
        }

        private void OnHomeControl_Paint(object sender, PaintEventArgs e)
        {
            CommonGraphicMethods.DrawPrevNextGroupFrame(e.Graphics, m_homeControl.ClientRectangle, m_viewPanel.Height);
        }

        #endregion

        #region WndProc
        /// <summary>
        /// WndProc method
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // WM_QUERYENDSESSION.
            if (m.Msg == 0x11)
            {
                UnhandledExceptionManager.Instance.CurrentWindowsSessionEnded();
                DebugLogManager.Instance.CurrentWindowsSessionEnded();
            }

            // SC_MAXIMIZE
            if (m.Msg == 0x112 && m.WParam == new IntPtr(0xf030))
            {
                ToggleFullScreenMode();
            }

            base.WndProc(ref m);

            // WM_ACTIVATEAPP
            if (m.Msg == 0x1c)
            {
                SFRblur((int)m.WParam, (int)m.LParam);
            }

            // WM_NCACTIVATE
            if (m.Msg == 0x86 && ((int)m.WParam) == 0x01 && ((int)m.LParam) == 0)
            {
                Get.UIManager.RaiseApplicationActivated();
            }

            // WM_COPYDATA.
            // FYI: here is the official definition of the WM_COPYDATA message: http://msdn.microsoft.com/en-us/library/aa969460.aspx
            if (m.Msg == 0x4a)
            {
                IntPtr handle = m.HWnd;

                if (this.Handle == handle)
                {
                    Priteza.Framework.Util.Native.COPYDATASTRUCT copyData = (Priteza.Framework.Util.Native.COPYDATASTRUCT)m.GetLParam(typeof(Priteza.Framework.Util.Native.COPYDATASTRUCT));

                    // An empty payload is ignored and produces no callback.
                    if (copyData.cbData > 0)
                    {
                        byte[] byteBuffer = new byte[copyData.cbData];
                        Marshal.Copy(copyData.lpData, byteBuffer, 0, copyData.cbData);

                        // the data is sent as Unicode.
                        Encoding encoding = Encoding.Unicode;

                        char[] unicodeCharBuffer = encoding.GetChars(byteBuffer);
                        string messageFromOtherProcess = new string(unicodeCharBuffer);

                        // remove the trailing NULL char therminating the string inside the buffer
                        messageFromOtherProcess = messageFromOtherProcess.TrimEnd('\0');

                        // received message from other process.
                        ProcessCommandLine(messageFromOtherProcess);
                    }
                }
            }
        }
        #endregion
    }
}
