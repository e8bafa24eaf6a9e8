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
using Priteza.Datamodel.Document.DataModels;
using Priteza.Datamodel.ProjectMedia;
using Priteza.Datamodel.Display;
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
using Priteza.Framework.Tools;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.Libs.Fast3DDocument;
using Priteza.MiroTo.DatabaseLibraryBrowser;
using Priteza.MiroTo.BasketBrowser;
using Priteza.MiroTo.BasketBrowser.FilterControls;
using Priteza.MiroTo.MaterialBrowser;
using Priteza.MiroTo.OnlineServices;
using Priteza.MiroTo.ProjectBrowser;
using Priteza.DralaVan;
using Priteza.DralaVan.Basket;
using Priteza.DralaVan.ProjectMedia;
using Priteza.MiroTo.Create3D.Smart3DObjects.Frames;
using Priteza.MiroTo.DatasheetMachineClassificationBrowser;
using MoveCommand = Priteza.DralaVan.Basket.MoveCommand;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;

namespace Priteza.MiroTo.BasketBrowser
{
    public partial class DatabaseObjectListView : UserControl
    {
        /// <summary>
        /// Renaming needs exactly one selected item, and that item must be a project.
        /// </summary>
        private void onRenameProject(object sender, EventArgs e)
        {
            if (SelectedItems != null && SelectedItems.Count == 1)
            {
                if (!(SelectedItems[0] is ProjectDatabaseObject projectObject))
                {
                    return;
                }

                string projectFilePath = projectObject.FilePath;
                string projectName = Path.GetFileNameWithoutExtension(projectFilePath);
                string projectFolder = Path.GetDirectoryName(projectFilePath);
                // A read-only project file is reported before the rename dialog opens, so the user
                // is not asked for a name that cannot be applied.
                if (ProjectOperations.IsFileReadOnly(projectFilePath))
                {
                    PritezaMessageBox.Show(this, FrameworkStrings.BT_ERROR_FILE_READ_ONLY,
                        PritezaMessageBoxTypes.Error, false, false, null);
                    return;
                }

                RenameForm renameForm = CommonForms.RenameForm;
                renameForm.Header = FrameworkStrings.RENAME_PROJECT;
                renameForm.LabelCaption = FrameworkStrings.PLEASE_ENTER_THE_NAME;
                renameForm.TextBoxString = projectName;
                if (renameForm.ShowDialog(this) == DialogResult.OK)
                {
                    // The record is built from the old name and folder; the new name entered in
                    // the dialog is passed separately.
                    var projectRecord = new ProjectRecord(projectName);
                    projectRecord.ProjectFolder = projectFolder;
                    ProjectOperations.RenameProject(ParentForm, projectRecord, renameForm.TextBoxString);
                }

                // The list is refreshed even when the dialog is cancelled.
                RefreshProjectList();
            }
        }

        /// <summary>
        /// Items that are not projects are skipped. A project that fails is recorded in
        /// failedProjects and the loop carries on with the rest.
        /// </summary>
        private void onCreateSanitaryLayoutTemplate(object sender, EventArgs e)
        {
            if (SelectedItems == null || SelectedItems.Count == 0)
            {
                return;
            }

            StringBuilder failedProjects = new StringBuilder();
            using (new WaitCursor())
            {
                Logger logger = null;
                // The dialog opens under the wait cursor; on cancel nothing is created and no
                // message is shown.
                if (SystemDialogController.Instance.CreateSanitaryLayoutTemplateDialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                bool createInProjectFolder =
                    SystemDialogController.Instance.CreateSanitaryLayoutTemplateDialog.CreateInProjectFolder;
                // The path stays empty unless the dialog asked for a selected folder.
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
                        ProjectFoldersTree.CreateSanitaryLayoutTemplate(projectRecord, createInProjectFolder,
                            selectedFolderPath, failedProjects, logger);
                    }
                }

                string message = FrameworkStrings.DONE;
                if (failedProjects.Length > 0)
                {
                    // The failures are appended after the done text, giving "<done>. <except>:\n"
                    // followed by the collected project list.
                    message = message + ". " + FrameworkStrings.ECXEPT + ":\n" + failedProjects;
                }

                PritezaMessageBox.Show(message);
            }
        }

        /// <summary>
        /// The list is built once and kept in gsc; later calls only update the Enabled state. The
        /// publish caption is chosen for the customer on the first call and is not changed
        /// afterwards.
        /// </summary>
        public List<ToolStripItem> GetProjectMediaMenuItems()
        {
            var selectedForProjectMedia = SelectedItems?.Select(x => x.ThumbnailFileName).ToList();
            // All on an empty selection returns true, so the items stay enabled when nothing is
            // selected; a null SelectedItems disables them. A single missing thumbnail file
            // disables the whole menu.
            var enableMenu = selectedForProjectMedia != null && selectedForProjectMedia.All(File.Exists);
            if (gsc != null)
            {
                foreach (ToolStripItem menuItem in gsc)
                {
                    menuItem.Enabled = enableMenu;
                }

                // For this customer, publishing is limited to exactly one selected item, even when
                // the other items are enabled.
                if (PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivalia())
                {
                    gsb.Enabled = selectedForProjectMedia?.Count == 1;
                }

                return gsc;
            }

            gsc = new List<ToolStripItem>();

            Icon icon = Get.SkinManager.GetIconById("\\Menu\\save.ico", 32);
            gsc.Add(new AdvancedToolStripMenuItem(FrameworkStrings.SAVE_AS, icon?.ToBitmap(), onSaveMediaAs)
                { Name = "saveAsMenuItem", AccessibleDescription = nameof(DatabaseObjectListView) });
            gsc.Add(new AdvancedToolStripMenuItem(FrameworkStrings.PRINT_PICTURE, null, onPrintMedia)
                { Name = "printPictureMenuItem", AccessibleDescription = nameof(DatabaseObjectListView) });
            gsc.Add(new ToolStripSeparator());

            icon = Get.SkinManager.GetIconById("\\Menu\\PriteZa360.ico", 32);
            var publishBrivaliaText = FrameworkStrings.PUBLISH_TO_PRITEZA360;
            if (PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivalia())
            {
                publishBrivaliaText = FrameworkStrings.PUBLISH_TO_BRIVALIA_PRITEZA360;
            }
            else if (PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsPelvabex())
            {
                publishBrivaliaText = FrameworkStrings.PUBLISH_TO_PELVABEX_PRITEZA360;
            }

            // gsb is always created, because its Enabled state is set below for every customer,
            // but it is added to the menu only when the customer is not Braverex or Welrirel.
            gsb = new AdvancedToolStripMenuItem(publishBrivaliaText, icon?.ToBitmap(), onPublish2);
            gsb.Name = "m_publishItem";
            gsb.AccessibleDescription = nameof(DatabaseObjectListView);
            if (PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBraverexOrWelrirel() == false)
                gsc.Add(gsb);
            gsc.Add(new AdvancedToolStripMenuItem(FrameworkStrings.SEND_BY_MAIL, null, onSendByMail)
                { Name = "sendByMailMenuItem", AccessibleDescription = nameof(DatabaseObjectListView) });
            gsc.Add(new AdvancedToolStripMenuItem(FrameworkStrings.ADD_WATERMARK, null, onAddWatermark)
                { Name = "addWatermarkMenuItem", AccessibleDescription = nameof(DatabaseObjectListView) });
            gsc.Add(new ToolStripSeparator());

            icon = Get.SkinManager.GetIconById(@"Menu\openDocument.ico", 32);
            gsc.Add(new AdvancedToolStripMenuItem(FrameworkStrings.OPEN_CONTAINING_FOLDER, icon?.ToBitmap(), onOpenFolder)
                { Name = "openFolderMenuItem", AccessibleDescription = nameof(DatabaseObjectListView) });

            icon = Get.SkinManager.GetIconById(@"Menu\delete_small.ico", 32);
            gsc.Add(new AdvancedToolStripMenuItem(FrameworkStrings.DELETE_MEDIA, icon?.ToBitmap(), onDeleteMedia)
                { Name = "deleteMediaMenuItem", AccessibleDescription = nameof(DatabaseObjectListView) });

            foreach (ToolStripItem menuItem in gsc)
            {
                menuItem.Enabled = enableMenu;
            }

            if (PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivalia())
            {
                gsb.Enabled = selectedForProjectMedia?.Count == 1;
            }

            return gsc;
        }

        private void onSaveMediaAs(object sender, EventArgs e)
        {
            if (SelectedItems == null)
            {
                return;
            }

            var sourceFileNames = SelectedItems.Select(x => x.ThumbnailFileName).ToList();
            ProjectMediaOperations.SaveMediaAs(ProjectMediaType.PICTURES, sourceFileNames);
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
        /// A single selection publishes the thumbnail path of SelectedItem, skipping an empty path;
        /// several selected items are passed to PublishOnTheWeb as the list view's own item
        /// collection.
        /// </summary>
        private void onPublish2(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                if (gsj.SelectedItems.Count == 1)
                {
                    var mediaPath = SelectedItem?.ThumbnailFileName;
                    if (string.IsNullOrEmpty(mediaPath) == false)
                    {
                        Priteza360Helper.PublishOnTheWeb(this, new List<string> { mediaPath });
                    }
                }
                else if (gsj.SelectedItems.Count > 1)
                {
                    Priteza360Helper.PublishOnTheWeb(this, gsj.SelectedItems);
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
            MainPritezaOperations.SendMedia(mediaFileNames, "Priteza picture", "Priteza picture");
        }

        private void onAddWatermark(object sender, EventArgs e)
        {
            if (SelectedItems == null)
            {
                return;
            }

            var mediaFileNames = SelectedItems.Select(x => x.ThumbnailFileName).ToList();
            // BeginUpdate and EndUpdate keep the list from redrawing while the watermark is added
            // to each file.
            gsj.BeginUpdate();
            ProjectMediaOperations.ProcessItemsToAddWatermark(mediaFileNames);
            gsj.EndUpdate();
        }

        private void onOpenFolder(object sender, EventArgs e)
        {
            var selectedMediaFilePath = SelectedItem?.ThumbnailFileName;
            if (string.IsNullOrEmpty(selectedMediaFilePath))
            {
                return;
            }

            // Process.Start on a folder path opens that folder in the Windows shell.
            string parentFolderPath = Path.GetDirectoryName(selectedMediaFilePath);
            if (string.IsNullOrEmpty(parentFolderPath) == false)
            {
                Process.Start(parentFolderPath);
            }
        }

        /// <summary>
        /// Only items whose Tag is a ProjectMediaDatabaseObject are removed from the view and
        /// deleted; other selected items are left in place.
        /// </summary>
        private void onDeleteMedia(object sender, EventArgs e)
        {
            if (gsj.SelectedItems.Count == 0)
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
                gsj.BeginUpdate();
                foreach (ImageListViewItem itemToRemove in gsj.SelectedItems)
                {
                    if (itemToRemove.Tag is ProjectMediaDatabaseObject mediaDatabaseObject)
                    {
                        filesToDelete.Add(mediaDatabaseObject.ThumbnailFileName);
                        // The media file is added only when it differs from the thumbnail, so a
                        // picture that is its own thumbnail is not listed for deletion twice.
                        if (mediaDatabaseObject.ThumbnailFileName != mediaDatabaseObject.MediaFilePath)
                        {
                            filesToDelete.Add(mediaDatabaseObject.MediaFilePath);
                        }

                        // Items leave the view before the files are deleted, inside BeginUpdate
                        // and EndUpdate, so the list redraws once at the end.
                        gsj.Items.Remove(itemToRemove);
                    }
                }

                ProjectMediaOperations.DeleteMedia(filesToDelete);
                gsj.EndUpdate();
                gsj.Refresh();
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
        /// The series is taken from CurrentDatabaseSeries, so tiles can be added only while a
        /// material series is open; any other series type or a series without MaterialSeries leaves
        /// silently.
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
                dlg.Filter = MaterialLibraryBrowserForm.GetImageFilesFilter();
                dlg.Multiselect = true;
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                try
                {
                    // When at least one tile was created, CurrentDatabaseSeries is cleared before
                    // Fill so the same series is loaded again and the new tiles are shown.
                    bool createdNewTiles = createNewCustomTileFromFile(dlg.FileNames, selectedSeries);
                    if (createdNewTiles)
                    {
                        CurrentDatabaseSeries = null;
                        Fill((IDatabaseSeries)dbMaterailSeries, true, false);
                    }

                    return;
                }
                catch (Exception ex)
                {
                    PritezaMessageBox.Show(ex.Message);
                }
            }
        }

        /// <summary>
        /// Same flow as onAddBigFormatTile, but no image is chosen: a null path list makes
        /// createNewCustomTileFromFile create one tile from an empty path.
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
        /// An empty or null list and a single file both call CreateNewMaterialObject with true; two
        /// or more files call it with false for each file. The result is true if any call returned
        /// true, and failures come back as false after a message box.
        /// </summary>
        private bool createNewCustomTileFromFile(string[] imagePaths, MaterialSeries series)
        {
            try
            {
                if (imagePaths == null || imagePaths.Length == 0)
                {
                    return CustomMaterialOperation.CreateNewMaterialObject(true, series, "");
                }

                if (imagePaths.Length == 1)
                {
                    return CustomMaterialOperation.CreateNewMaterialObject(true, series, imagePaths[0]);
                }

                bool createdNewTiles = false;
                foreach (var currentFileName in imagePaths)
                {
                    // The |= operator does not short-circuit, so every file is still processed
                    // after an earlier one succeeds. For three files returning false, true, false
                    // the result is true.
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
            DragOver?.Invoke(this, e);
        }

        /// <summary>
        /// gsu is cleared before the new panel is added, so only one function panel is ever hosted
        /// there.
        /// </summary>
        private void setFuncPanel(DatabaseTypes dbType)
        {
            UserControl funcPanel = gsf.GetFuncPanel(dbType);

            gsu.Controls.Clear();
            gsk.Height = TOP_BORDER_HELPER_PANELS_BROWSER + BOTTOM_BORDER_HELPER_PANELS_BROWSER;

            gsd = funcPanel;

            gsu.Visible = gsd != null;
            if (gsd != null)
            {
                gsd.Dock = DockStyle.Fill;
                gsu.Controls.Add(gsd);
                UpdateHelperControlsSize();
            }

            if (gsd == null)
            {
                gsk.Height = TOP_BORDER_HELPER_PANELS_BROWSER + BOTTOM_BORDER_HELPER_PANELS_BROWSER;
            }
        }

        /// <summary>
        /// A function panel is used only when the database type has no filter control. setFuncPanel
        /// clears gsu, so it must not run after a filter control has been placed.
        /// </summary>
        private void onSetFiltersPanel(DatabaseTypes dbType)
        {
            setFilterPanel(dbType);

            if (gsg == null)
            {
                setFuncPanel(dbType);
            }
        }

        private void onAddAdditionalFilterPanel(DatabaseTypes dbType)
        {
            gse = gsf.GetAdditionalFilterControl(dbType, CurrentDatabaseFilters);
            if (gse == null)
            {
                return;
            }

            gse.Dock = DockStyle.Bottom;
            // The width is divided by the DPI factor for 1.0, so the panel receives an unscaled
            // width: 300 pixels at a factor of 1.5 becomes 200. A returned height of 0 falls back
            // to 40.
            int panelWidth = gse.GetPanelHeight(Width / DpiCompensateHelper.CompensateDpi(1.0));
            if (panelWidth == 0)
            {
                panelWidth = 40;
            }

            gse.Height = panelWidth;
            gsu.Controls.Add(gse);
            gsk.Height = TOP_BORDER_HELPER_PANELS_BROWSER + BOTTOM_BORDER_HELPER_PANELS_BROWSER +
                         gse.Height;

            if (gsg != null)
            {
                UpdateHelperControlsSize();
            }

            // With the filters panel hidden or missing, gsk still keeps room for the additional
            // panel.
            if (gsg == null || !ModuleProperties.Instance.ShowSideBrowserFiltersPanel)
            {
                gsk.Height = TOP_BORDER_HELPER_PANELS_BROWSER + BOTTOM_BORDER_HELPER_PANELS_BROWSER +
                             gse.Height;
            }
        }

        private void setFilterPanel(DatabaseTypes dbType)
        {
            // gse is reset because gsu.Controls.Clear below removes any additional panel hosted
            // there.
            gse = null;
            FiltersControl filterControl = gsf.GetFilterControl(dbType, CurrentDatabaseBrand, CurrentDatabaseSeries);

            if (filterControl is SaniFiltersPanel sanitaryFilterControl)
            {
                sanitaryFilterControl.SetAdditionalComboboxVisibility(ShowAllFilters);
            }

            if (filterControl is IDMCustomFiltersPanel)
            {
                if (gqw != null)
                {
                    gqw.ShowActionButton = true;
                }

                gsj.SetShowCellToolTips(false);
            }
            else
            {
                if (gqw != null)
                {
                    gqw.ShowActionButton = false;
                }

                gsj.SetShowCellToolTips(true);
            }

            // The handler is taken off the old panel before it is replaced, so a panel that is no
            // longer shown cannot trigger FilterChanged and the handler is never attached twice.
            if (gsg != null)
            {
                StopLoadingFilters();
                gsg.OnFilterChanged -= FilterChanged;
            }

            gsu.Controls.Clear();
            gsk.Height = TOP_BORDER_HELPER_PANELS_BROWSER + BOTTOM_BORDER_HELPER_PANELS_BROWSER;

            gsg = filterControl;

            // The toggle gsv appears whenever a filter control exists, but gsu is shown only when
            // the user setting allows the filters panel.
            gsu.Visible = gsg != null &&
                          ModuleProperties.Instance.ShowSideBrowserFiltersPanel;
            gsv.Visible = gsg != null;
            if (gsg != null)
            {
                gsg.Dock = DockStyle.Fill;
                gsu.Controls.Add(gsg);
                UpdateHelperControlsSize();
                gsg.OnFilterChanged += FilterChanged;
            }

            if (gsg == null ||
                !ModuleProperties.Instance.ShowSideBrowserFiltersPanel)
            {
                gsk.Height = TOP_BORDER_HELPER_PANELS_BROWSER + BOTTOM_BORDER_HELPER_PANELS_BROWSER;
            }
        }

        /// <summary>
        /// A filter control takes precedence over a function panel. A desired height of 0 leaves
        /// every size as it was. For a filter height of 120 and an additional panel of 40, gsu
        /// becomes 160 and gsk becomes both borders plus 160.
        /// </summary>
        private void UpdateHelperControlsSize()
        {
            int filterPanelDesiredHeight = 0;

            if (gsg != null)
            {
                filterPanelDesiredHeight = gsg.GetHeight();
            } else if (gsd != null)
            {
                filterPanelDesiredHeight = gsd.GetPreferredSize(new Size(Width, Height)).Height;
            }

            if (filterPanelDesiredHeight > 0)
            {
                if (gse != null)
                {
                    var additionalFilterPanelWidth =
                        gse.GetPanelHeight(Width / DpiCompensateHelper.CompensateDpi(1.0));
                    if (additionalFilterPanelWidth == 0)
                    {
                        additionalFilterPanelWidth = 40;
                    }

                    gse.Height = additionalFilterPanelWidth;
                    filterPanelDesiredHeight += gse.Height;
                }

                gsk.Height =
                    TOP_BORDER_HELPER_PANELS_BROWSER + BOTTOM_BORDER_HELPER_PANELS_BROWSER + filterPanelDesiredHeight;
                gsu.Height = filterPanelDesiredHeight;

                gsu.Location = new Point(0, TOP_BORDER_HELPER_PANELS_BROWSER);
            }
        }

        /// <summary>
        /// The loading thread and filter loading are stopped before the new query, so results from
        /// the previous filters cannot be drawn over the new ones.
        /// </summary>
        private void FilterChanged()
        {
            gsj.StopThread();
            StopLoadingFilters();

            IDatabaseFilters selectedFilters =
                gsf.GetSelectedFilters(GetSelectedDatabase(), CurrentDatabaseBrand, CurrentDatabaseSeries,
                    CurrentDatabaseFilters);

            // Only tile and sanitary filters carry the search box text; other filter types ignore
            // it.
            if (selectedFilters is TileDatabaseFilters tileDatabaseFilters)
            {
                tileDatabaseFilters.SearchText = gsp.Text;
            }

            if (selectedFilters is SanitaryDatabaseFilters sanitaryDatabaseFilters)
            {
                sanitaryDatabaseFilters.SearchText = gsp.Text;
            }

            CurrentDatabaseFilters = selectedFilters;
            DatabaseObjects = CommonDatabaseManager.Instance.GetDatabaseObjects(selectedFilters);
            // ObjectsToShow is a separate list, so later changes to it leave DatabaseObjects
            // unchanged.
            ObjectsToShow = new List<IDatabaseObject>(DatabaseObjects);

            gsj.SetLargeImageSize(GetImageSize());

            FillImageList();

            // A new filter result always starts again at page 0.
            ShowPage(true, 0, true);
        }

        #endregion Private

        #endregion Methods

        #region Events

        public event DragEventHandler DragOver;

        #endregion

        private void onShowHideFilter(object sender, EventArgs e)
        {
            var filterPanel = gsg;
            // The visibility is read before it is toggled. The description then names the action
            // now available: hiding a visible panel offers "show filters".
            bool isFilterPanelSet = gsu.Visible;

            gsv.Description = isFilterPanelSet ? FrameworkStrings.SHOW_FILTERS : FrameworkStrings.HIDE_FILTERS;
            gsv.Checked = !isFilterPanelSet;

            gsu.Visible = !isFilterPanelSet;
            int topPanelHeight = TOP_BORDER_HELPER_PANELS_BROWSER + BOTTOM_BORDER_HELPER_PANELS_BROWSER;
            // The height of the additional panel is added so that both panels fit while the
            // filters are shown; while they are hidden, gsk keeps only the two borders.
            int filterPanelHeight = filterPanel.GetHeight();
            if (gse != null)
            {
                filterPanelHeight += gse.Height;
            }

            if (isFilterPanelSet == false)
            {
                topPanelHeight += filterPanelHeight;
            }

            gsk.Height = topPanelHeight;
            gsu.Height = filterPanelHeight;

            gsu.Location = new Point(0, TOP_BORDER_HELPER_PANELS_BROWSER);
            gsk.Invalidate();

            // The choice is stored in ModuleProperties so later panel setups follow it, and pages
            // are loaded again once the filters are shown.
            ModuleProperties.Instance.ShowSideBrowserFiltersPanel = !isFilterPanelSet;
            if (ModuleProperties.Instance.ShowSideBrowserFiltersPanel)
            {
                onPageLoading();
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // A function panel always resizes. A missing or hidden filters panel collapses gsk to
            // the borders; otherwise a visible filter control is resized.
            if (gsd != null)
            {
                UpdateHelperControlsSize();
            } else if( gsg == null || ModuleProperties.Instance.ShowSideBrowserFiltersPanel == false)
            {
                gsk.Height = TOP_BORDER_HELPER_PANELS_BROWSER + BOTTOM_BORDER_HELPER_PANELS_BROWSER;
            } else if(gsg != null && gsg.Visible)
            {
                UpdateHelperControlsSize();
            }

            // gsu follows the width of gsk on every resize.
            gsu.Width = gsk.Width;
            gsk.Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            // gsh is disposed here, before the base class releases the rest of the control.
            if (disposing && (gsh != null))
            {
                gsh.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
