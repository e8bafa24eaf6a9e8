/*
 * Handles the list view's context-menu actions for projects and media files, creates custom
 * big-format tiles in the current material series, and hosts and sizes the filter, function and
 * additional filter panels inside panelToolBar. Project actions turn each selected project file
 * path into a ProjectRecord (file name without extension, plus parent folder) and pass it on to
 * ProjectOperations or ProjectFoldersTree. Media actions work on the selected items'
 * ThumbnailFileName values. The panel methods share m_FiltersControl, m_HelperPanelHost and
 * m_AdditionalFilterPanel, and all of them set panelToolBar.Height from the two border constants.
 * setFilterPanel clears panelFilters and resets the additional panel, so
 * onAddAdditionalFilterPanel has to run after the filter panel is set for the additional panel to
 * stay.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json;
using Priteza.Datamodel;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary;
using Priteza.Framework;
using static Priteza.Framework.Get;
using Priteza.Framework.Document;
using Priteza.Framework.DB;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Forms;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.MiroTo.BasketBrowser;
using Priteza.MiroTo.BasketBrowser.FilterControls;
using Priteza.MiroTo.MaterialBrowser;
using Priteza.MiroTo.OnlineServices;
using Priteza.MiroTo.ProjectBrowser;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;

namespace Priteza.MiroTo.BasketBrowser
{
    public partial class DatabaseObjectListView : UserControl
    {
        // The tool row above panelFilters and the margin under it, as InitializeComponent lays out
        // panelToolBar: panelFilters starts at 28 and ends 2 above the toolbar's bottom.
        private const int TOP_BORDER_HELPER_PANELS_BROWSER = 28;
        /// <summary>
        /// Every height this file assigns to panelToolBar starts from the sum of the two borders,
        /// 30, and then adds the height of whatever panels are shown.
        /// </summary>
        private const int BOTTOM_BORDER_HELPER_PANELS_BROWSER = 2;

        /// <summary>
        /// Acts only when exactly one item is selected and that item is a project; any other
        /// selection does nothing.
        /// </summary>
        private void onRenameProject(object sender, EventArgs e)
        {
            if (SelectedItems != null && SelectedItems.Count == 1)
            {
                if (!(SelectedItems[0] is ProjectDatabaseObject projectObject))
                {
                    return;
                }

                // The name is the file name without extension and the folder is its parent
                // directory; a path ending in Bath\Kitchen.x gives "Kitchen" and the Bath folder.
                string projectFilePath = projectObject.FilePath;
                string projectName = Path.GetFileNameWithoutExtension(projectFilePath);
                string projectFolder = Path.GetDirectoryName(projectFilePath);
                // A read-only project file ends the rename with an error before the name dialog is
                // shown.
                if (ProjectOperations.IsFileReadOnly(projectFilePath))
                {
                    PritezaMessageBox.Show(this, FrameworkStrings.BT_ERROR_FILE_READ_ONLY,
                        PritezaMessageBoxTypes.Error, false, false, null);
                    return;
                }

                // The shared RenameForm from CommonForms is set up again on each call, with the
                // current project name as its initial text.
                RenameForm renameForm = CommonForms.RenameForm;
                renameForm.Header = FrameworkStrings.RENAME_PROJECT;
                renameForm.LabelCaption = FrameworkStrings.PLEASE_ENTER_THE_NAME;
                renameForm.TextBoxString = projectName;
                if (renameForm.ShowDialog(this) == DialogResult.OK)
                {
                    // The record is built from the old name and folder, and the text typed by the
                    // user is passed as the new name; the text is not checked here.
                    var projectRecord = new ProjectRecord(projectName);
                    projectRecord.ProjectFolder = projectFolder;
                    ProjectOperations.RenameProject(ParentForm, projectRecord, renameForm.TextBoxString);
                }

                // Runs whether or not the dialog was confirmed, so the list is reloaded even after
                // a cancel.
                RefreshCurrentBrand();
            }
        }

        /// <summary>
        /// Saves a sanitary layout template for each selected project; selected items that are not
        /// projects are skipped.
        /// </summary>
        private void onCreateSanitaryLayoutTemplate(object sender, EventArgs e)
        {
            if (SelectedItems == null || SelectedItems.Count == 0)
            {
                return;
            }

            StringBuilder failedProjects = new StringBuilder();
            // The wait cursor is created before the options dialog, so it also covers the time the
            // dialog is open.
            using (new WaitCursor())
            {
                // This null logger is passed to every SaveSanitaryLayout call in the loop below.
                Priteza.Datamodel.Document.Logger logger = null;
                if (SystemDialogController.Instance.CreateSanitaryLayoutTemplateDialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                // The dialog options are read once and applied to every project.
                // selectedFolderPath stays empty unless the selected-folder option is set.
                bool createInProjectFolder =
                    SystemDialogController.Instance.CreateSanitaryLayoutTemplateDialog.CreateInProjectFolder;
                string selectedFolderPath = string.Empty;
                if (SystemDialogController.Instance.CreateSanitaryLayoutTemplateDialog.CreateInSelectedFolder)
                {
                    selectedFolderPath =
                        SystemDialogController.Instance.CreateSanitaryLayoutTemplateDialog.SelectedFolderPath;
                }

                foreach (IDatabaseObject databaseObject in SelectedItems)
                {
                    if (databaseObject is ProjectDatabaseObject projectObject)
                    {
                        string projectFilePath = projectObject.FilePath;
                        string projectName = Path.GetFileNameWithoutExtension(projectFilePath);
                        string projectFolder = Path.GetDirectoryName(projectFilePath);
                        var projectRecord = new ProjectRecord(projectName);
                        projectRecord.ProjectFolder = projectFolder;
                        // failedProjects is shared across the loop, so each failing project adds
                        // its entry to the same text.
                        ProjectFoldersTree.SaveSanitaryLayout(projectRecord, createInProjectFolder,
                            selectedFolderPath, failedProjects, logger);
                    }
                }

                // With no failures the message is just DONE; otherwise it becomes DONE, ". ",
                // ECXEPT, ":" and a line break, followed by the collected failures.
                string message = FrameworkStrings.DONE;
                if (failedProjects.Length > 0)
                {
                    message = message + ". " + FrameworkStrings.ECXEPT + ":\n" + failedProjects;
                }

                // The message is shown even when no selected item was a project.
                PritezaMessageBox.Show(message);
            }
        }

        /// <summary>
        /// The list is built once and kept in m_projectMediaMenuItems; later calls only update the Enabled state. The
        /// publish caption is chosen for the customer on the first call and is not changed
        /// afterwards.
        /// </summary>
        public List<ToolStripItem> GetProjectMediaMenuItems()
        {
            // A null SelectedItems gives a null list here, which disables every item below.
            var selectedForProjectMedia = SelectedItems?.Select(x => x.ThumbnailFileName).ToList();
            // All returns true for an empty list, so a non-null but empty selection enables the
            // menu. Otherwise every thumbnail file must exist on disk.
            var enableMenu = selectedForProjectMedia != null && selectedForProjectMedia.All(File.Exists);
            // Cached path: the same item objects are returned with only their Enabled state
            // refreshed.
            if (m_projectMediaMenuItems != null)
            {
                foreach (ToolStripItem menuItem in m_projectMediaMenuItems)
                {
                    menuItem.Enabled = enableMenu;
                }

                // For this customer check, publishing requires exactly one selected item, whatever
                // enableMenu says.
                if (PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivalia())
                {
                    m_publishItem.Enabled = selectedForProjectMedia?.Count == 1;
                }

                return m_projectMediaMenuItems;
            }

            m_projectMediaMenuItems = new List<ToolStripItem>();

            // A missing icon leaves icon null, and icon?.ToBitmap() then creates the item without
            // an image.
            Icon icon = Get.SkinManager.GetIconById("\\Menu\\save.ico", 32);
            m_projectMediaMenuItems.Add(new AdvancedToolStripMenuItem(FrameworkStrings.SAVE_AS, icon?.ToBitmap(), onSaveMediaAs)
                { Name = "saveAsMenuItem", AccessibleDescription = nameof(DatabaseObjectListView) });
            m_projectMediaMenuItems.Add(new AdvancedToolStripMenuItem(FrameworkStrings.PRINT_PICTURE, null, onPrintMedia)
                { Name = "printPictureMenuItem", AccessibleDescription = nameof(DatabaseObjectListView) });
            m_projectMediaMenuItems.Add(new ToolStripSeparator());

            icon = Get.SkinManager.GetIconById("\\Menu\\PriteZa360.ico", 32);
            // The default publish caption is replaced by one of two customer-specific captions
            // when either customer check matches.
            var publishBrivaliaText = FrameworkStrings.PUBLISH_TO_PRITEZA360;
            if (PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivalia())
            {
                publishBrivaliaText = FrameworkStrings.PUBLISH_TO_BRIVALIA_PRITEZA360;
            }
            else if (PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsPelvabex())
            {
                publishBrivaliaText = FrameworkStrings.PUBLISH_TO_PELVABEX_PRITEZA360;
            }

            // m_publishItem is always created, because its Enabled state is set below for every customer,
            // but it is added to the menu only when the customer is not Braverex or Welrirel.
            m_publishItem = new AdvancedToolStripMenuItem(publishBrivaliaText, icon?.ToBitmap(), onPublish2);
            m_publishItem.Name = "m_publishItem";
            m_publishItem.AccessibleDescription = nameof(DatabaseObjectListView);
            if (PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBraverexOrWelrirel() == false)
                m_projectMediaMenuItems.Add(m_publishItem);
            m_projectMediaMenuItems.Add(new AdvancedToolStripMenuItem(FrameworkStrings.SEND_BY_MAIL, null, onSendByMail)
                { Name = "sendByMailMenuItem", AccessibleDescription = nameof(DatabaseObjectListView) });
            m_projectMediaMenuItems.Add(new AdvancedToolStripMenuItem(FrameworkStrings.ADD_WATERMARK, null, onAddWatermark)
                { Name = "addWatermarkMenuItem", AccessibleDescription = nameof(DatabaseObjectListView) });
            m_projectMediaMenuItems.Add(new ToolStripSeparator());

            icon = Get.SkinManager.GetIconById(@"Menu\openDocument.ico", 32);
            m_projectMediaMenuItems.Add(new AdvancedToolStripMenuItem(FrameworkStrings.OPEN_CONTAINING_FOLDER, icon?.ToBitmap(), onOpenFolder)
                { Name = "openFolderMenuItem", AccessibleDescription = nameof(DatabaseObjectListView) });

            icon = Get.SkinManager.GetIconById(@"Menu\delete_small.ico", 32);
            m_projectMediaMenuItems.Add(new AdvancedToolStripMenuItem(ControlsStrings.DELETE_MEDIA, icon?.ToBitmap(), onDeleteMedia)
                { Name = "deleteMediaMenuItem", AccessibleDescription = nameof(DatabaseObjectListView) });

            // The first build uses the same enabling rules as the cached path, so the first call
            // and later calls agree.
            foreach (ToolStripItem menuItem in m_projectMediaMenuItems)
            {
                menuItem.Enabled = enableMenu;
            }

            if (PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivalia())
            {
                m_publishItem.Enabled = selectedForProjectMedia?.Count == 1;
            }

            return m_projectMediaMenuItems;
        }

        private void onSaveMediaAs(object sender, EventArgs e)
        {
            if (SelectedItems == null)
            {
                return;
            }

            // Every selected item's thumbnail path is passed, with ControlsStrings.PICTURES as the
            // first argument.
            var sourceFileNames = SelectedItems.Select(x => x.ThumbnailFileName).ToList();
            ProjectMediaOperations.SaveMediaAs(ControlsStrings.PICTURES, sourceFileNames);
        }

        private void onPrintMedia(object sender, EventArgs e)
        {
            if (SelectedItems == null)
            {
                return;
            }

            var mediaFileNames = SelectedItems.Select(x => x.ThumbnailFileName).ToList();
            ProjectMediaOperations.PrintMedia(mediaFileNames);
        }

        /// <summary>
        /// Counts imageListView.SelectedItems instead of SelectedItems. One selected item publishes
        /// SelectedItem's thumbnail path as a one-element list; several pass the view's selection
        /// directly; none does nothing.
        /// </summary>
        private void onPublish2(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                if (imageListView.SelectedItems.Count == 1)
                {
                    var mediaPath = SelectedItem?.ThumbnailFileName;
                    if (string.IsNullOrEmpty(mediaPath) == false)
                    {
                        Priteza360Helper.PublishOnTheWeb(this, new List<string> { mediaPath });
                    }
                }
                else if (imageListView.SelectedItems.Count > 1)
                {
                    Priteza360Helper.PublishOnTheWeb(this, imageListView.SelectedItems);
                }
            }
        }

        private void onSendByMail(object sender, EventArgs e)
        {
            if (SelectedItems == null)
            {
                return;
            }

            var mediaFileNames = SelectedItems.Select(x => x.ThumbnailFileName).ToList();
            // The mail subject and body are both the fixed text "Priteza picture".
            MainPritezaOperations.SendByMail(mediaFileNames, "Priteza picture", "Priteza picture");
        }

        private void onAddWatermark(object sender, EventArgs e)
        {
            if (SelectedItems == null)
            {
                return;
            }

            var mediaFileNames = SelectedItems.Select(x => x.ThumbnailFileName).ToList();
            // Watermarking runs between BeginUpdate and EndUpdate, so the view does not redraw for
            // each processed file.
            imageListView.BeginUpdate();
            ProjectMediaOperations.ProcessItemsToAddWatermark(mediaFileNames);
            imageListView.EndUpdate();
        }

        private void onOpenFolder(object sender, EventArgs e)
        {
            // Uses only SelectedItem, so with several items selected just that one item's folder
            // is opened.
            var selectedMediaFilePath = SelectedItem?.ThumbnailFileName;
            if (string.IsNullOrEmpty(selectedMediaFilePath))
            {
                return;
            }

            string parentFolderPath = Path.GetDirectoryName(selectedMediaFilePath);
            if (string.IsNullOrEmpty(parentFolderPath) == false)
            {
                // Process.Start with a folder path opens that folder in the system shell.
                Process.Start(parentFolderPath);
            }
        }

        private void onDeleteMedia(object sender, EventArgs e)
        {
            // Returns before the confirmation box when nothing is selected in the view.
            if (imageListView.SelectedItems.Count == 0)
            {
                return;
            }

            try
            {
                var result = PritezaMessageBox.Show(FrameworkStrings.DO_YOU_WANT_TO_DELETE_SELECTED_FILES,
                    PritezaMessageBoxTypes.YesNo);
                if (result != DialogResult.Yes)
                {
                    return;
                }

                List<string> filesToDelete = new List<string>();
                imageListView.BeginUpdate();
                // Only items whose Tag is a ProjectMediaDatabaseObject are collected and removed;
                // other selected items stay in the view.
                foreach (ImageListViewItem itemToRemove in imageListView.SelectedItems)
                {
                    if (itemToRemove.Tag is ProjectMediaDatabaseObject mediaDatabaseObject)
                    {
                        filesToDelete.Add(mediaDatabaseObject.ThumbnailFileName);
                        // A media item with a separate thumbnail adds both files, so thumbnail
                        // a.jpg and media a.mp4 give two entries; when the two paths are equal the
                        // file is added once.
                        if (mediaDatabaseObject.ThumbnailFileName != mediaDatabaseObject.MediaFilePath)
                        {
                            filesToDelete.Add(mediaDatabaseObject.MediaFilePath);
                        }

                        imageListView.Items.Remove(itemToRemove);
                    }
                }

                // The files are deleted in a single call, after all matching items have left the
                // view.
                ProjectMediaOperations.DeleteMedia(filesToDelete);
                imageListView.EndUpdate();
                imageListView.Refresh();
            }
            catch (Exception ex)
            {
                ErrorManager.Report("DatabaseObjectListView::OnDeleteMedia",
                    nameof(DatabaseObjectListView), ex);
            }
        }

        #region Methods

        #region Private

        /// <summary>
        /// Works only when the current series is a MaterialDatabaseSeries with a non-null
        /// MaterialSeries; otherwise it returns without showing a dialog.
        /// </summary>
        private void onAddBigFormatTile(object sender, EventArgs e)
        {
            if (!(CurrentDatabaseSeries is MaterialDatabaseSeries dbMaterailSeries))
            {
                return;
            }

            MaterialSeries selectedSeries = dbMaterailSeries.MaterialSeries;
            if (selectedSeries == null)
            {
                return;
            }

            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                // The dialog allows several image files at once, and each chosen file is passed on
                // to createNewCustomTileFromFile.
                dlg.Filter = MaterialLibraryBrowserForm.GetImageFilesFilter();
                dlg.Multiselect = true;
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                try
                {
                    // When at least one tile was created, CurrentDatabaseSeries is set to null and
                    // then Fill reloads the list from the same series.
                    bool createdNewTiles = createNewCustomTileFromFile(dlg.FileNames, selectedSeries);
                    if (createdNewTiles)
                    {
                        CurrentDatabaseSeries = null;
                        Fill((IDatabaseSeries)dbMaterailSeries, true, false);
                    }

                    // Returning inside the try leaves the dialog's using block after a run that
                    // throws no exception; a thrown exception shows only its message.
                    return;
                }
                catch (Exception ex)
                {
                    PritezaMessageBox.Show(ex.Message);
                }
            }
        }

        /// <summary>
        /// Same flow as onAddBigFormatTile without a file dialog; the null path list takes the
        /// empty-path branch of createNewCustomTileFromFile.
        /// </summary>
        private void onAddEmptyBigFormatTile(object sender, EventArgs e)
        {
            if (!(CurrentDatabaseSeries is MaterialDatabaseSeries dbMaterailSeries))
            {
                return;
            }

            MaterialSeries selectedSeries = dbMaterailSeries.MaterialSeries;
            if (selectedSeries == null)
            {
                return;
            }

            try
            {
                var createdNewTiles = createNewCustomTileFromFile(null, selectedSeries);
                if (createdNewTiles)
                {
                    CurrentDatabaseSeries = null;
                    Fill((IDatabaseSeries)dbMaterailSeries, true, false);
                }
            }
            catch (Exception ex)
            {
                PritezaMessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Returns whether any tile was created. The first argument to CreateNewMaterialObject is
        /// true when zero or one file is given and false for each file of a multi-selection.
        /// </summary>
        private bool createNewCustomTileFromFile(string[] imagePaths, MaterialSeries series)
        {
            try
            {
                // A null or empty array results in one call with an empty path.
                if (imagePaths == null || imagePaths.Length == 0)
                {
                    return CustomMaterialOperation.CreateNewMaterialObject(true, series, "");
                }

                if (imagePaths.Length == 1)
                {
                    return CustomMaterialOperation.CreateNewMaterialObject(true, series, imagePaths[0]);
                }

                // With several files, every file is attempted even after a false result, and |=
                // makes the result true if any call returned true: false, true, false gives true.
                bool createdNewTiles = false;
                foreach (var currentFileName in imagePaths)
                {
                    createdNewTiles |=
                        CustomMaterialOperation.CreateNewMaterialObject(false, series, currentFileName);
                }

                return createdNewTiles;
            }
            catch (Exception ex)
            {
                PritezaMessageBox.Show(ex.Message);
                return false;
            }
        }

        private void onDragOver(object sender, DragEventArgs e)
        {
            // Forwards the drag-over event to this control's own DragOver subscribers, with this
            // control as the sender.
            DragOver?.Invoke(this, e);
        }

        /// <summary>
        /// panelFilters is cleared before the new panel is added, so only one function panel is ever hosted
        /// there.
        /// </summary>
        private void setFuncPanel(DatabaseTypes dbType)
        {
            // The controller may return null for a database type, which leaves panelFilters empty
            // and hidden.
            UserControl funcPanel = _sideBrowserHelperPanelsController.GetFuncPanel(dbType);

            panelFilters.Controls.Clear();
            // panelToolBar collapses to the two borders before the new panel is measured.
            panelToolBar.Height = TOP_BORDER_HELPER_PANELS_BROWSER + BOTTOM_BORDER_HELPER_PANELS_BROWSER;

            m_HelperPanelHost = funcPanel;

            panelFilters.Visible = m_HelperPanelHost != null;
            if (m_HelperPanelHost != null)
            {
                m_HelperPanelHost.Dock = DockStyle.Fill;
                panelFilters.Controls.Add(m_HelperPanelHost);
                // UpdateHelperControlsSize uses this panel's preferred height only while
                // m_FiltersControl is null, which onSetFiltersPanel ensures before calling here.
                UpdateHelperControlsSize();
            }

            if (m_HelperPanelHost == null)
            {
                panelToolBar.Height = TOP_BORDER_HELPER_PANELS_BROWSER + BOTTOM_BORDER_HELPER_PANELS_BROWSER;
            }
        }

        /// <summary>
        /// A function panel is used only when the database type has no filter control. setFuncPanel
        /// clears panelFilters, so it must not run after a filter control has been placed.
        /// </summary>
        private void onSetFiltersPanel(DatabaseTypes dbType)
        {
            setFilterPanel(dbType);

            if (m_FiltersControl == null)
            {
                setFuncPanel(dbType);
            }
        }

        private void onAddAdditionalFilterPanel(DatabaseTypes dbType)
        {
            // The additional panel is built from CurrentDatabaseFilters; a null result adds
            // nothing and leaves all sizes unchanged.
            m_AdditionalFilterPanel = _sideBrowserHelperPanelsController.GetAdditionalFilterControl(dbType, CurrentDatabaseFilters);
            if (m_AdditionalFilterPanel == null)
            {
                return;
            }

            m_AdditionalFilterPanel.Dock = DockStyle.Bottom;
            // GetHeight receives the control width scaled by the DPI compensation factor for 1.0;
            // a result of 0 falls back to 40.
            int panelWidth = m_AdditionalFilterPanel.GetHeight(Width / DpiCompensateHelper.CompensateDpi(1.0));
            if (panelWidth == 0)
            {
                panelWidth = 40;
            }

            // Docked at the bottom of panelFilters, with the fill-docked filter or function panel
            // taking the remaining space.
            m_AdditionalFilterPanel.Height = panelWidth;
            panelFilters.Controls.Add(m_AdditionalFilterPanel);
            // A 40-pixel additional panel gives panelToolBar a height of 30 plus 40, which is 70.
            panelToolBar.Height = TOP_BORDER_HELPER_PANELS_BROWSER + BOTTOM_BORDER_HELPER_PANELS_BROWSER +
                         m_AdditionalFilterPanel.Height;

            // With a filter control, UpdateHelperControlsSize adds this panel's height to the
            // filter's and replaces the height set just above.
            if (m_FiltersControl != null)
            {
                UpdateHelperControlsSize();
            }

            // With the filters panel hidden or missing, panelToolBar still keeps room for the additional
            // panel.
            if (m_FiltersControl == null || !ModuleProperties.Instance.ShowSideBrowserFiltersPanel)
            {
                panelToolBar.Height = TOP_BORDER_HELPER_PANELS_BROWSER + BOTTOM_BORDER_HELPER_PANELS_BROWSER +
                             m_AdditionalFilterPanel.Height;
            }
        }

        private void setFilterPanel(DatabaseTypes dbType)
        {
            // m_AdditionalFilterPanel is reset because panelFilters.Controls.Clear below removes any additional panel hosted
            // there.
            m_AdditionalFilterPanel = null;
            FiltersControl filterControl = _sideBrowserHelperPanelsController.GetFilterControl(dbType, CurrentDatabaseBrand, CurrentDatabaseSeries);

            // Sanitary filter controls show or hide their additional combobox according to
            // ShowAllFilters.
            if (filterControl is SaniFiltersPanel sanitaryFilterControl)
            {
                sanitaryFilterControl.SetAdditionalComboboxVisibility(ShowAllFilters);
            }

            // For an IDMCustomFiltersPanel the grid's action button is shown and cell tooltips are
            // turned off; every other case, including no filter control, does the opposite.
            if (filterControl is IDMCustomFiltersPanel)
            {
                if (DataGridViewColumn != null)
                {
                    DataGridViewColumn.ShowActionButton = true;
                }

                imageListView.SetShowCellToolTips(false);
            }
            else
            {
                if (DataGridViewColumn != null)
                {
                    DataGridViewColumn.ShowActionButton = false;
                }

                imageListView.SetShowCellToolTips(true);
            }

            // The old control's loading is stopped and its handler detached before removal, so it
            // can no longer call FilterChanged.
            if (m_FiltersControl != null)
            {
                StopLoadingFilters();
                m_FiltersControl.OnFilterChanged -= FilterChanged;
            }

            // Clear also removes any function panel and any additional panel hosted from earlier
            // calls.
            panelFilters.Controls.Clear();
            panelToolBar.Height = TOP_BORDER_HELPER_PANELS_BROWSER + BOTTOM_BORDER_HELPER_PANELS_BROWSER;

            m_FiltersControl = filterControl;

            // The toggle buttonFilters appears whenever a filter control exists, but panelFilters is shown only when
            // the user setting allows the filters panel.
            panelFilters.Visible = m_FiltersControl != null &&
                          ModuleProperties.Instance.ShowSideBrowserFiltersPanel;
            buttonFilters.Visible = m_FiltersControl != null;
            if (m_FiltersControl != null)
            {
                m_FiltersControl.Dock = DockStyle.Fill;
                panelFilters.Controls.Add(m_FiltersControl);
                UpdateHelperControlsSize();
                // The handler is attached only after the control has been placed and sized.
                m_FiltersControl.OnFilterChanged += FilterChanged;
            }

            if (m_FiltersControl == null ||
                !ModuleProperties.Instance.ShowSideBrowserFiltersPanel)
            {
                panelToolBar.Height = TOP_BORDER_HELPER_PANELS_BROWSER + BOTTOM_BORDER_HELPER_PANELS_BROWSER;
            }
        }

        /// <summary>
        /// A filter control takes precedence over a function panel. A desired height of 0 leaves
        /// every size as it was. For a filter height of 120 and an additional panel of 40, panelFilters
        /// becomes 160 and panelToolBar becomes both borders plus 160.
        /// </summary>
        private void UpdateHelperControlsSize()
        {
            int filterPanelDesiredHeight = 0;

            if (m_FiltersControl != null)
            {
                // A filter control's own GetHeight takes priority; a function panel is asked for
                // its preferred height at the control's current size.
                filterPanelDesiredHeight = m_FiltersControl.GetHeight();
            } else if (m_HelperPanelHost != null)
            {
                filterPanelDesiredHeight = m_HelperPanelHost.GetPreferredSize(new Size(Width, Height)).Height;
            }

            if (filterPanelDesiredHeight > 0)
            {
                if (m_AdditionalFilterPanel != null)
                {
                    // The additional panel's height is measured again from the current width, so
                    // it can change when the control is resized.
                    var additionalFilterPanelWidth =
                        m_AdditionalFilterPanel.GetHeight(Width / DpiCompensateHelper.CompensateDpi(1.0));
                    if (additionalFilterPanelWidth == 0)
                    {
                        additionalFilterPanelWidth = 40;
                    }

                    m_AdditionalFilterPanel.Height = additionalFilterPanelWidth;
                    filterPanelDesiredHeight += m_AdditionalFilterPanel.Height;
                }

                panelToolBar.Height =
                    TOP_BORDER_HELPER_PANELS_BROWSER + BOTTOM_BORDER_HELPER_PANELS_BROWSER + filterPanelDesiredHeight;
                panelFilters.Height = filterPanelDesiredHeight;

                // panelFilters is placed at y = 28, directly below the tool row.
                panelFilters.Location = new Point(0, TOP_BORDER_HELPER_PANELS_BROWSER);
            }
        }

        private void FilterChanged()
        {
            // Thumbnail loading and filter loading are stopped before the filters are rebuilt and
            // the list is refilled.
            imageListView.StopThread();
            StopLoadingFilters();

            // The controller builds the new filter set from the current type, brand and series,
            // together with the filters that were active before.
            IDatabaseFilters selectedFilters =
                _sideBrowserHelperPanelsController.GetSelectedFilters(GetCurrentDatabaseType(), CurrentDatabaseBrand, CurrentDatabaseSeries,
                    CurrentDatabaseFilters);

            // The search box text is copied only into tile and sanitary filter sets; other filter
            // kinds keep their own search text.
            if (selectedFilters is TileDatabaseFilters tileDatabaseFilters)
            {
                tileDatabaseFilters.SearchText = searchTextBox.Text;
            }

            if (selectedFilters is SanitaryDatabaseFilters sanitaryDatabaseFilters)
            {
                sanitaryDatabaseFilters.SearchText = searchTextBox.Text;
            }

            CurrentDatabaseFilters = selectedFilters;
            // Objects are fetched again for the new filters. ObjectsToShow is a separate list
            // copy, so changes to it do not alter DatabaseObjects.
            DatabaseObjects = CommonDatabaseManager.Instance.GetDatabaseObjects(selectedFilters);
            ObjectsToShow = new List<IDatabaseObject>(DatabaseObjects);

            // The item size is set before the image list is filled and the items are refreshed.
            imageListView.SetLargeImageSize(GetListViewItemSize());

            FillImageList();

            RefreshListViewItems(true, 0, true);
        }

        #endregion Private

        #endregion Methods

        #region Events

        /// <summary>
        /// Raised by onDragOver for each drag-over event on the list.
        /// </summary>
        public event DragEventHandler DragOver;

        #endregion

        private void onShowHideFilter(object sender, EventArgs e)
        {
            var filterPanel = m_FiltersControl;
            // The button's Description names the next action, and Checked is true while the panel
            // is shown.
            bool isFilterPanelSet = panelFilters.Visible;

            buttonFilters.Description = isFilterPanelSet ? ControlsStrings.SHOW_FILTERS : ControlsStrings.HIDE_FILTERS;
            buttonFilters.Checked = !isFilterPanelSet;

            panelFilters.Visible = !isFilterPanelSet;
            int topPanelHeight = TOP_BORDER_HELPER_PANELS_BROWSER + BOTTOM_BORDER_HELPER_PANELS_BROWSER;
            // The height of the additional panel is added so that both panels fit while the
            // filters are shown; while they are hidden, panelToolBar keeps only the two borders.
            int filterPanelHeight = filterPanel.GetHeight();
            // With a filter of 120 and an additional panel of 40, showing gives panelToolBar 190
            // and panelFilters 160; hiding gives panelToolBar 30, and panelFilters keeps 160 while
            // hidden.
            if (m_AdditionalFilterPanel != null)
            {
                filterPanelHeight += m_AdditionalFilterPanel.Height;
            }

            if (isFilterPanelSet == false)
            {
                topPanelHeight += filterPanelHeight;
            }

            panelToolBar.Height = topPanelHeight;
            panelFilters.Height = filterPanelHeight;

            panelFilters.Location = new Point(0, TOP_BORDER_HELPER_PANELS_BROWSER);
            panelToolBar.Invalidate();

            // The new visibility is stored in the setting, and the filters are filled only when
            // the panel is being shown.
            ModuleProperties.Instance.ShowSideBrowserFiltersPanel = !isFilterPanelSet;
            if (ModuleProperties.Instance.ShowSideBrowserFiltersPanel)
            {
                FillFilters();
            }
        }

        protected override void OnResize(EventArgs e)
        {
            // The base handler runs first, so the Resize event is raised before the helper panels
            // are sized again.
            base.OnResize(e);
            // A function panel always resizes. A missing or hidden filters panel collapses panelToolBar to
            // the borders; otherwise a visible filter control is resized.
            if (m_HelperPanelHost != null)
            {
                UpdateHelperControlsSize();
            } else if( m_FiltersControl == null || ModuleProperties.Instance.ShowSideBrowserFiltersPanel == false)
            {
                panelToolBar.Height = TOP_BORDER_HELPER_PANELS_BROWSER + BOTTOM_BORDER_HELPER_PANELS_BROWSER;
            } else if(m_FiltersControl != null && m_FiltersControl.Visible)
            {
                UpdateHelperControlsSize();
            }

            // panelFilters follows the width of panelToolBar on every resize.
            panelFilters.Width = panelToolBar.Width;
            panelToolBar.Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            // components is disposed here, before the base class releases the rest of the control.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
