/*
 * Runs the context-menu actions of the database object list. For template types it adds, deletes,
 * renames and refreshes items; for environments it deletes and imports user environments; for
 * projects it offers copy and paste, info, archive import and export, publishing, read-only
 * toggling and deletion. The menu builders create their items once into cached lists and recompute
 * enabled and checked states from SelectedItems on every call. Handlers work on SelectedItems or
 * imageListView.SelectedItems and, after changing files on disk, mostly end with
 * RefreshCurrentBrand so the shown brand is loaded again. Copy stores project records in
 * m_projectsSource, which Paste later reads.
 */
using System;
using System.IO;
using System.Web;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Database;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Framework;
using Priteza.Framework.DB;
using Priteza.Framework.DB.Managers;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Document;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.Framework.Util.FileUtils;
using Priteza.MiroTo.OnlineServices;
using Priteza.MiroTo.ProjectBrowser;
using ProjectCacheManager = Priteza.Framework.Document.ProjectCacheManager;

namespace Priteza.MiroTo.BasketBrowser
{
    public partial class DatabaseObjectListView : UserControl
    {
        #region methods

        /// <summary>
        /// Loads the shown brand again, so items added, renamed or deleted show. With no brand
        /// shown there is nothing to reload.
        /// </summary>
        internal void RefreshCurrentBrand()
        {
            if (CurrentDatabaseBrand != null)
                Fill(CurrentDatabaseBrand, true, true);
        }

        /// <summary>
        /// Brand takes precedence over series: the series type is used only when no brand is shown,
        /// and None when neither is set, which makes DbTypeCanDelete refuse and the refresh handler
        /// do nothing.
        /// </summary>
        private DatabaseTypes GetCurrentDatabaseType()
        {
            if (CurrentDatabaseBrand != null)
                return CurrentDatabaseBrand.DatabaseType;

            if (CurrentDatabaseSeries != null)
                return CurrentDatabaseSeries.DatabaseType;

            return DatabaseTypes.None;
        }

        /// <summary>
        /// Asks the helper for a fresh object of the current type with no source object; a null
        /// result is ignored by the private overload.
        /// </summary>
        internal void AddItem()
        {
            var item = DatabaseItemActionHelper.CreateNewDatabaseObject(this, GetCurrentDatabaseType());

            AddItem(item);
        }

        /// <summary>
        /// Creates an object of the current type from obj; returns false when obj is null or when
        /// the helper yields no object.
        /// </summary>
        internal bool AddItem(object obj)
        {
            if (obj == null)
                return false;

            var item = DatabaseItemActionHelper.CreateNewDatabaseObject(this, GetCurrentDatabaseType(), obj);

            return AddItem(item);
        }

        /// <summary>
        /// Registers the item in ObjectsToShow, then either rebuilds the whole view or only puts
        /// the new tile in front.
        /// </summary>
        private bool AddItem(IDatabaseObject item)
        {
            if (item == null)
                return false;

            var ilvItem = new ImageListViewItemDatabase(item, IsBigPreview(), imageListView.LargeImgList.ImageSize);

            ObjectsToShow.Add(item);
            // With no objects loaded yet, the view is rebuilt from ObjectsToShow; otherwise the
            // tile goes to index 0, so the new item shows first without rebuilding the rest.
            if (DatabaseObjects == null || DatabaseObjects.Count == 0)
            {
                UpdateListViewItems();
            }
            else
            {
                imageListView.Items.Insert(0, ilvItem);
                imageListView.Refresh();
            }

            return true;
        }

        private void OnDeleteToolStripMenuItemClick(object sender, EventArgs e)
        {
            DeleteItem();
        }

        internal void DeleteItem()
        {
            DeleteItem(GetCurrentDatabaseType());
        }

        /// <summary>
        /// Deletion needs a selection, a type listed by DbTypeCanDelete and a Yes from the user, in
        /// that order, so no prompt appears for types that cannot be deleted.
        /// </summary>
        private void DeleteItem(DatabaseTypes dbType)
        {
            if (imageListView.SelectedItems.Count == 0)
                return;

            if (!DbTypeCanDelete(dbType))
                return;
            
            // One confirmation covers all selected tiles at once; any answer but Yes cancels the
            // whole deletion.
            if (PritezaMessageBox.Show(FrameworkStrings.ARE_YOU_SURE_YOU_WANT_TO_DELETE, PritezaMessageBoxTypes.Delete, false, null) !=
                DialogResult.Yes)
                return;


            // BeginUpdate and EndUpdate bracket the loop so that removing several tiles redraws
            // the view once.
            imageListView.BeginUpdate();
            foreach (ImageListViewItem item in imageListView.SelectedItems)
            {
                // Each type goes through its own manager; a tile whose Tag is not the matching
                // object type is skipped and stays in the view.
                if (dbType == DatabaseTypes.Light)
                {
                    var lightItem = item.Tag as LightTemplateDatabaseObject;
                    if (lightItem == null)
                        continue;

                    LightsTemplatesDatabaseManager.RemoveTemplate(lightItem.Properties.Filepath);
                }
                else if (dbType == DatabaseTypes.ShowerDrainGroup)
                {
                    var drainGroupItem = item.Tag as ShowerDrainGroupDatabaseObject;
                    if (drainGroupItem == null)
                        continue;

                    ShowerDrainGroupDatabaseManager.RemoveTemplate(drainGroupItem.Properties.Filepath);
                }
                else if (dbType == DatabaseTypes.KitchenTemplate)
                {
                    var kitchenTemplateItem = item.Tag as KitchenTemplatesDatabaseObject;
                    if (kitchenTemplateItem == null)
                        continue;

                    // Kitchen and sanitary managers are looked up in the shared DBManagers
                    // registry, while light and drain managers are called statically.
                    KitchenTemplateDatabaseManager dbManager = GetKitchenTemplateDatabaseManager();
                    if (dbManager != null)
                        dbManager.RemoveTemplate(kitchenTemplateItem.TemplatePath);
                }
                else if (dbType == DatabaseTypes.SaniLayoutTemplate)
                {
                    var sanitaryTemplateItem = item.Tag as SaniLayoutTemplatesDatabaseObject;
                    if (sanitaryTemplateItem == null)
                        continue;

                    SaniLayoutTemplateDatabaseManager dbManager = GetSaniLayoutTemplateDatabaseManager();
                    if (dbManager != null)
                        dbManager.RemoveTemplate(sanitaryTemplateItem.TemplatePath);
                }
                // The tile leaves the view here; the template removal through the manager above is
                // what changes the stored data.
                imageListView.Items.Remove(item);
            }
            imageListView.EndUpdate(); 
            imageListView.Refresh();
        }

        private KitchenTemplateDatabaseManager GetKitchenTemplateDatabaseManager()
        {
            return CommonDatabaseManager.Instance.DBManagers[DatabaseTypes.KitchenTemplate] as KitchenTemplateDatabaseManager;
        }

        private SaniLayoutTemplateDatabaseManager GetSaniLayoutTemplateDatabaseManager()
        {
            return CommonDatabaseManager.Instance.DBManagers[DatabaseTypes.SaniLayoutTemplate] as SaniLayoutTemplateDatabaseManager;
        }

        /// <summary>
        /// Must list the same four types that DeleteItem has branches for; a type returning true
        /// here without a branch there would only lose its tiles from the view.
        /// </summary>
        private bool DbTypeCanDelete(DatabaseTypes dbType)
        {
            if (dbType == DatabaseTypes.Light)
                    return true;
            if (dbType == DatabaseTypes.ShowerDrainGroup)
                return true;
            if (dbType == DatabaseTypes.KitchenTemplate)
                return true;
            if (dbType == DatabaseTypes.SaniLayoutTemplate)
                return true;

            return false;
        }

        /// <summary>
        /// Light templates are re-read by their manager alone. The other three types clear the
        /// manager's items and then refill the shown brand, and the refill happens only when a
        /// brand is shown.
        /// </summary>
        private void OnRefreshToolStripMenuItemClick(object sender, EventArgs e)
        {
            DatabaseTypes dbType = GetCurrentDatabaseType();
            if (dbType == DatabaseTypes.Light)
            {
                LightsTemplatesDatabaseManager.RefreshLightTemplates();
            }
            else if (dbType == DatabaseTypes.ShowerDrainGroup)
            {
                ShowerDrainGroupDatabaseManager.ClearItems();
                if (this.CurrentDatabaseBrand != null)
                {
                    this.Fill(this.CurrentDatabaseBrand, false, true, true);
                }
            }
            else if (dbType == DatabaseTypes.KitchenTemplate)
            {
                KitchenTemplateDatabaseManager.ClearItems();
                if (this.CurrentDatabaseBrand != null)
                {
                    this.Fill(this.CurrentDatabaseBrand, false, true, true);
                }
            }
            else if (dbType == DatabaseTypes.SaniLayoutTemplate)
            {
                SaniLayoutTemplateDatabaseManager.ClearItems();
                if (this.CurrentDatabaseBrand != null)
                {
                    this.Fill(this.CurrentDatabaseBrand, false, true, true);
                }
            }
        }

        private void OnRenameToolStripMenuItemClick(object sender, EventArgs e)
        {
            RenameItem();
        }

        /// <summary>
        /// The helper returns the new name, or null or empty when nothing was renamed, which leaves
        /// the tile untouched.
        /// </summary>
        private void RenameItem()
        {
            if (this.SelectedItem == null)
                return;

            var newName = DatabaseItemActionHelper.RenameDatabaseObject(TopLevelControl, this.SelectedItem);

            if (!string.IsNullOrEmpty(newName))
            {
                // Only the big preview shows a text caption to replace; RefreshItem then redraws
                // the tile in either mode.
                if (IsBigPreview())
                {
                    imageListView.SelectedItem.Text = newName;
                }
                imageListView.RefreshItem(imageListView.SelectedItem);
            }
        }        

        /// <summary>
        /// Builds the two environment items once and caches them in m_environmentMenuItems. Only
        /// the Delete item is kept in a field, because its enabled state is recomputed on every
        /// call.
        /// </summary>
        public List<ToolStripItem> GetEnvironmentMenuItems()
        {
            if (m_environmentMenuItems == null)
            {
                m_environmentMenuItems = new List<ToolStripItem>();

                var m_menuItemEnvironmentImport = new AdvancedToolStripMenuItem(FrameworkStrings.IMPORT_NEW_HDR_OR_PICTURE, null, OnMenuItemEnvironmentImport_Click);
                m_menuItemEnvironmentImport.Name = "menuItemEnvironmentImport";
                m_menuItemEnvironmentImport.AccessibleDescription = nameof(DatabaseObjectListView);
                m_menuItemEnvironmentImport.Image = Get.SkinManager.GetIconById(@"LevelEditor\ImportEnvironment.ico", 16).ToBitmap();

                m_menuItemEnvironmentDelete = new AdvancedToolStripMenuItem(FrameworkStrings.DELETE, null, OnMenuItemEnvironmentDelete_Click);
                m_menuItemEnvironmentDelete.Name = "m_menuItemEnvironmentDelete";
                m_menuItemEnvironmentDelete.AccessibleDescription = nameof(DatabaseObjectListView);
                m_menuItemEnvironmentDelete.Image = Get.SkinManager.GetIconById(@"\Menu\delete_small.ico", 32).ToBitmap();

                m_environmentMenuItems.Add(m_menuItemEnvironmentImport);
                m_environmentMenuItems.Add(m_menuItemEnvironmentDelete);
            }

            // Delete starts enabled whenever SelectedItems exists and is turned off as soon as one
            // selected environment lives outside the user data folder; selected objects that are
            // not environments do not affect it. For example, two user environments plus one
            // built-in environment disable Delete.
            bool enableItems = this.SelectedItems != null;
            if (this.SelectedItems != null)
            {
                foreach (var item in this.SelectedItems)
                {
                    EnvironmentDatabaseObject environmentDBObj = item as EnvironmentDatabaseObject;
                    if (environmentDBObj != null)
                    {
                      if (!this.IsUserEnvironment(environmentDBObj.Name))
                        {
                            enableItems = false;
                            break;
                        }
                    }
                }
            }

            m_menuItemEnvironmentDelete.Enabled = enableItems;

            return m_environmentMenuItems;
        }

        /// <summary>
        /// An environment counts as the user's when a folder with its name exists under the user
        /// data environments folder; the name is used directly as the folder name.
        /// </summary>
        private bool IsUserEnvironment(string environmentName)
        {
          string pathUserDataEnvironments =Priteza.Framework.Util.SkyManager.GetPathToEnvironmentsInUserDataFolder();

          if (Directory.Exists(Path.Combine(pathUserDataEnvironments, environmentName)))
            return true;

            return false;
        }

        /// <summary>
        /// Each user environment folder is removed recursively; a failure is reported for that item
        /// and the loop goes on with the next one.
        /// </summary>
        private void OnMenuItemEnvironmentDelete_Click(object sender, EventArgs e)
        {
            foreach (var item in this.SelectedItems)
            {
                EnvironmentDatabaseObject environmentDBObj = item as EnvironmentDatabaseObject;
                if (environmentDBObj!=null)
                {
                    try
                    {
                        if (this.IsUserEnvironment(environmentDBObj.Name))
                        {
                            // delete
                            string pathUserDataEnvironments =Priteza.Framework.Util.SkyManager.GetPathToEnvironmentsInUserDataFolder();
                            Directory.Delete(Path.Combine(pathUserDataEnvironments, environmentDBObj.Name), true);
                        }
                    }
                    catch (Exception ex)
                    {
                        ErrorManager.Report("DatabaseObjectListView::OnMenuItemEnvironmentDelete_Click", ex);
                    }
                }
            }
            // The sky name list is rebuilt after deleting so removed environments no longer
            // appear, then the brand is reloaded to drop their tiles.
            Get.Framework.SkyManager.FillPossibleSkyNames();

            RefreshCurrentBrand();
        }

        private void OnMenuItemEnvironmentImport_Click(object sender, EventArgs e)
        {
            // The dialog gets the current level's apertures so the user can pick a base window for
            // a partial environment.
            var dlg = new DralaVanLibrary.Commands.MenuToolsCommand.ImportEnvironmentDlg();
            dlg.Apertures = Get.CurLevel.Apertures;

            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                try
                {
                    var skyFile = dlg.SkyFile;
                    var skyName = dlg.SkyName;
                    var type = dlg.SkyType;
                    var baseAperture = dlg.BaseAperture;
                    Priteza.Framework.Util.SkyManager skyManager = Get.Framework.SkyManager;

                    // Import runs first so that the sky named skyName exists before it is placed.
                    skyManager.ImportEnvironment(skyFile, skyName, type);
                    // The new environment becomes the document's sky, edited in the sun and sky mode.
                    DragDropHandler.PlaceSunSky(this, skyName);

                    // Window alignment runs only for partial environments with a chosen base
                    // aperture; the resulting angle then turns the environment.
                    if (baseAperture != null && type == "Partial")
                    {
                        int distance;
                        // distance comes out of the alignment and is passed on unchanged as the
                        // sky offset.
                        skyManager.AlignCurrentPartialEnvironmentToWindow(baseAperture, out distance);
                        ApertureCommands.LightCommands.SetSkyOffset(distance);
                    }
                }
                catch (Exception ex)
                {
                    // A failure in import, placement or alignment is reported here; the brand is
                    // reloaded afterwards in either case.
                    ErrorManager.Report("DatabaseObjectListView::OnButtonImport_Click", ex);
                }
                this.RefreshCurrentBrand();
            }
        }

        /// <summary>
        /// Creates the project items on first use, then sets their states for the current selection
        /// each time the menu is requested.
        /// </summary>
        public List<ToolStripItem> GetProjectMenuItems()
        {
            if (m_projectMenuItems == null)
            {
              CreateProjectMenu();
            }

            // Most items only need SelectedItems to exist. Paste depends on records saved by Copy,
            // and Create sanitary layouts additionally needs at least one selected item.
            bool enableItems = this.SelectedItems != null;
            this.m_projectInfoMenuItem.Enabled = enableItems;
            this.m_projectExportMenuItem.Enabled = enableItems;
            this.m_projectExportAndSendMenuItem.Enabled = enableItems;
            this.m_projectPublishMenuItem.Enabled = enableItems;
            this.m_projectMarkAsReadonlyMenuItem.Enabled = enableItems;
            this.m_projectDeleteMenuItem.Enabled = enableItems;
            this.m_projectRenameMenuItem.Enabled = enableItems;
            this.m_menuItemProjectCopy.Enabled = enableItems;
            this.m_menuItemProjectPaste.Enabled = m_projectsSource.Count > 0;

            // The read-only check mark reflects the project only when exactly one item is
            // selected; otherwise it keeps its last state.
            if ((this.SelectedItems != null && this.SelectedItems.Count == 1))
            {
                ProjectDatabaseObject projDBObject = this.SelectedItems[0] as ProjectDatabaseObject;
                if (projDBObject != null)
                {
                    this.m_projectMarkAsReadonlyMenuItem.Checked = DocumentReadOnlyManager.CheckProjectIsReadOnly(projDBObject.FilePath, false);
                }   
            }

            this.m_projectCreateSanitaryLayoutsMenuItem.Enabled = enableItems && SelectedItems.Count > 0;

            return m_projectMenuItems;
        }

        /// <summary>
        /// The order of the list is the menu order: Copy, Paste, Info, archive import, export,
        /// export and send, publish, mark read-only, delete, rename and create sanitary layouts,
        /// with separators between the groups. Items using ?. leave their image null when the icon
        /// lookup returns null, and export-and-send and create-sanitary-layouts get no image.
        /// </summary>
        private void CreateProjectMenu()
        {
            m_projectMenuItems = new List<ToolStripItem>();

            m_menuItemProjectCopy = new AdvancedToolStripMenuItem(FrameworkStrings.COPY, null, OnMenuItemProjectCopy_Click);
            m_menuItemProjectCopy.Name = "m_menuItemProjectCopy";
            m_menuItemProjectCopy.AccessibleDescription = nameof(DatabaseObjectListView);
            m_menuItemProjectCopy.Image = Get.SkinManager.GetIconById(@"\Menu\copy.ico", 32).ToBitmap();

            m_projectMenuItems.Add(m_menuItemProjectCopy);


            m_menuItemProjectPaste = new AdvancedToolStripMenuItem(FrameworkStrings.PASTE, null, OnMenuItemProjectPaste_Click);
            m_menuItemProjectPaste.Name = "m_menuItemProjectPaste";
            m_menuItemProjectPaste.AccessibleDescription = nameof(DatabaseObjectListView);
            m_menuItemProjectPaste.Image = Get.SkinManager.GetIconById(@"\Menu\paste.ico", 32).ToBitmap();

            m_projectMenuItems.Add(m_menuItemProjectPaste);
            m_projectMenuItems.Add(new ToolStripSeparator());

            m_projectInfoMenuItem = new AdvancedToolStripMenuItem(FrameworkStrings.PROJECT_INFORMATION, null,
                                                        OnProjectInfoMenuItemClick);
            m_projectInfoMenuItem.Name = "m_projectInfoMenuItem";
            m_projectInfoMenuItem.AccessibleDescription = nameof(DatabaseObjectListView);
            m_projectInfoMenuItem.Image = Get.SkinManager.GetIconById(@"\Menu\Info.ico", 32)?.ToBitmap();

            m_projectMenuItems.Add(m_projectInfoMenuItem);

            m_projectMenuItems.Add(new ToolStripSeparator());

            m_projectImportFromArchiveMenuItem = new AdvancedToolStripMenuItem(FrameworkStrings.IMPORT_FROM_ARCHIVE, null,
                                                        OnProjectImportFromArchiveMenuItemClick);
            m_projectImportFromArchiveMenuItem.Name = "m_projectImportFromArchiveMenuItem";
            m_projectImportFromArchiveMenuItem.AccessibleDescription = nameof(DatabaseObjectListView);
            m_projectImportFromArchiveMenuItem.Image = Get.SkinManager.GetIconById(@"\Menu\Import.ico", 32).ToBitmap();

            m_projectMenuItems.Add(m_projectImportFromArchiveMenuItem);

            m_projectExportMenuItem = new AdvancedToolStripMenuItem(FrameworkStrings.EXPORT_TO_ARCHIVE, null,
                                                        OnProjectExportMenuItemClick);
            m_projectExportMenuItem.Name = "m_projectExportMenuItem";
            m_projectExportMenuItem.AccessibleDescription = nameof(DatabaseObjectListView);
            m_projectExportMenuItem.Image = Get.SkinManager.GetIconById(@"\Menu\Export.ico", 32).ToBitmap();

            m_projectMenuItems.Add(m_projectExportMenuItem);

            m_projectExportAndSendMenuItem = new AdvancedToolStripMenuItem(
                FrameworkStrings.EXPORT_TO_ARCHIVE_AND_SEND_BY_MAIL, null,
                OnProjectExportAndSendMenuItemClick);
            m_projectExportAndSendMenuItem.Name = "m_projectExportAndSendMenuItem";
            m_projectExportAndSendMenuItem.AccessibleDescription = nameof(DatabaseObjectListView);

            m_projectMenuItems.Add(m_projectExportAndSendMenuItem);

            m_projectPublishMenuItem = new AdvancedToolStripMenuItem(FrameworkStrings.PUBLISH_TO_PRITEZA360, null,
                                                        OnProjectPublishMenuItemClick);
            m_projectPublishMenuItem.Name = "m_projectPublishMenuItem";

            m_projectPublishMenuItem.AccessibleDescription = nameof(DatabaseObjectListView);
            m_projectPublishMenuItem.Image = Get.SkinManager.GetIconById(@"\Menu\PriteZa360.ico", 32).ToBitmap();

            m_projectMenuItems.Add(m_projectPublishMenuItem);

            m_projectMenuItems.Add(new ToolStripSeparator());

            m_projectMarkAsReadonlyMenuItem = new AdvancedToolStripMenuItem(
                FrameworkStrings.MARK_AS_READONLY, null,
                OnProjectMarkAsReadonlyMenuItemClick);

            m_projectMarkAsReadonlyMenuItem.Name = "m_projectMarkAsReadonlyMenuItem";
            m_projectMarkAsReadonlyMenuItem.AccessibleDescription = nameof(DatabaseObjectListView);
            m_projectMarkAsReadonlyMenuItem.Image = Get.SkinManager.GetIconById(@"Main\locked.ico", 16)?.ToBitmap();

            m_projectMenuItems.Add(m_projectMarkAsReadonlyMenuItem);

            m_projectDeleteMenuItem = new AdvancedToolStripMenuItem(FrameworkStrings.DELETE, null,
                                                        OnProjectDeleteMenuItemClick);
            m_projectDeleteMenuItem.Name = "m_projectDeleteMenuItem";
            m_projectDeleteMenuItem.AccessibleDescription = nameof(DatabaseObjectListView);
            m_projectDeleteMenuItem.Image = Get.SkinManager.GetIconById(@"\Menu\delete_small.ico", 32).ToBitmap();

            m_projectMenuItems.Add(m_projectDeleteMenuItem);

            m_projectRenameMenuItem = new AdvancedToolStripMenuItem(FrameworkStrings.RENAME, null,
                                                        onRenameProject);
            m_projectRenameMenuItem.Name = "m_projectRenameMenuItem";
            m_projectRenameMenuItem.AccessibleDescription = nameof(DatabaseObjectListView);
            m_projectRenameMenuItem.Image = Get.SkinManager.GetIconById(@"\Menu\rename.ico", 32)?.ToBitmap();
            

            m_projectMenuItems.Add(m_projectRenameMenuItem);

            m_projectMenuItems.Add(new ToolStripSeparator());

            m_projectCreateSanitaryLayoutsMenuItem = new AdvancedToolStripMenuItem(FrameworkStrings.CREATE_SANITARY_LAYOUTS + "...", null,
                                                        onCreateSanitaryLayoutTemplate);
            m_projectCreateSanitaryLayoutsMenuItem.Name = "m_projectCreateSanitaryLayoutsMenuItem";
            m_projectCreateSanitaryLayoutsMenuItem.AccessibleDescription = nameof(DatabaseObjectListView);
            m_projectMenuItems.Add(m_projectCreateSanitaryLayoutsMenuItem);
        }

        /// <summary>
        /// Replaces the previously copied records. Each record takes the project file's name
        /// without extension and the folder holding that file; for a project file named Bath in
        /// folder D:\Work\Bath, the record is Bath with folder D:\Work\Bath.
        /// </summary>
        private void OnMenuItemProjectCopy_Click(object sender, EventArgs e)
        {
            if (this.SelectedItems == null)
                return;

            m_projectsSource.Clear();
            foreach (IDatabaseObject item in this.SelectedItems)
            {
                ProjectDatabaseObject projDBObj = item as ProjectDatabaseObject;
                if (projDBObj != null)
                {
                    string fullPath = projDBObj.FilePath;
                    string name = Path.GetFileNameWithoutExtension(fullPath);
                    string path = Path.GetDirectoryName(fullPath);

                    ProjectRecord rec = new ProjectRecord(name);
                    rec.ProjectFolder = path;
                    m_projectsSource.Add(rec);
                }
            }
        }

        /// <summary>
        /// The copy settings are set to CopyIfNewer for existing, read-only and hidden files before
        /// any copying. These are shared settings and stay set after the paste.
        /// </summary>
        private void OnMenuItemProjectPaste_Click(object sender, EventArgs e)
        {
            FileUtilsSettings.Current.ExistingFilesBehavior = ExistingFilesBehavior.CopyIfNewer;
            FileUtilsSettings.Current.ReadonlyFilesBehavior = ExistingFilesBehavior.CopyIfNewer;
            FileUtilsSettings.Current.HiddenFilesBehavior = ExistingFilesBehavior.CopyIfNewer;

            string destinationPath = string.Empty;
            ProjectDatabaseBrand brand = this.CurrentDatabaseBrand as ProjectDatabaseBrand;

            if (brand == null)
                return;

            // For the recent-projects brand, pastes go to the configured projects path; any other
            // project brand receives them in its own folder.
            if (brand.ID == ProjectDatabaseManager.RecentProjectsBrandId)
            {
                destinationPath = Get.PritezaSettings.ProjectsPath;
            }
            else
            {
                destinationPath = brand.FolderPath;
            }
            
            foreach (ProjectRecord projectRecord in m_projectsSource)
            {
                string currentProjectFolderPath = Path.Combine(destinationPath, projectRecord.Name);
                // Pasting a project into the folder it already lives in is refused. The return
                // also stops later records, while earlier ones stay pasted; the comparison is on
                // plain path strings.
                if (projectRecord.ProjectFolder == currentProjectFolderPath)
                {
                    PritezaMessageBox.Show(ParentForm,  FrameworkStrings.YOU_CANNOT_COPY_PROJECT_TO_ITSELF, PritezaMessageBoxTypes.Warning,false,false,null);
                    return;
                }

                // check if project folder still exists
                if (Directory.Exists(projectRecord.ProjectFolder))
                {
                    // Check if project is a network project
                    if (NetworkProjectOperation.IsNetworkProject(destinationPath))
                    {
                        // Send to the server by network
                        string normalizedNetworkProjectsPath = Path.GetFullPath(IOUtils.CutTrailingSlash(IOUtils.FixPathSlashes(Get.PritezaSettings.NetworkProjectsPath)));
                        // Removing the normalized network root leaves the part below it; with root
                        // \\srv\proj and destination \\srv\proj\Team, tmp is \Team.
                        string tmp = destinationPath.Replace(normalizedNetworkProjectsPath, "");
                        NetworkProjectOperation.SendProjectToServer(projectRecord, ParentForm, tmp,  true);

                    }
                    else
                    {// copy it from its folder to current destination path
                        try
                        {
                            // Copies the whole project folder to a folder named after the project
                            // under the destination; errors are ignored, so the remaining records
                            // are still tried.
                            var op = new CopyDirectoryOperation(projectRecord.ProjectFolder, currentProjectFolderPath);
                            op.RunOperation();
                        }
                        catch
                        {
                        }
                    }
                }
            }
            // m_projectsSource is not cleared here, so the same records can be pasted again.
            this.RefreshCurrentBrand();
        }

        /// <summary>
        /// Shows info only for exactly one selected project. The customer info must be loaded into
        /// _customerInfo before Initialize reads it.
        /// </summary>
        private void OnProjectInfoMenuItemClick(object sender, EventArgs e)
        {
            if ((this.SelectedItems != null && this.SelectedItems.Count == 1))
            {
                ProjectDatabaseObject projDBObject = this.SelectedItems[0] as ProjectDatabaseObject;

                if (projDBObject == null) 
                    return;

                LoadCustomerInfo(projDBObject.FilePath);
                CustomerInfoDialog dlg = SystemDialogController.Instance.CustomerInfoDialog;
                dlg.Initialize(false, _customerInfo, projDBObject.FilePath);
                dlg.ShowDialog();
            }
        }

        /// <summary>
        /// A missing file is rethrown with a localized message and the file name; other exceptions
        /// pass through unchanged.
        /// </summary>
        private void LoadCustomerInfo(String fileName)
        {
            try
            {
                _customerInfo = Serializer.LoadCustomerInfo(fileName);
            }
            catch (FileNotFoundException)
            {
                throw new FileNotFoundException(ControlsStrings.UNABLE_TO_OPEN_PROJECT_FILE, fileName);
            }
        }

        private void OnProjectImportFromArchiveMenuItemClick(object sender, EventArgs e)
        {
            var dlg = new OpenFileDialog();
            // The destination rule matches Paste: the configured projects path for the
            // recent-projects brand, the brand folder otherwise. Without a project brand, the
            // chosen file is not used.
            dlg.Filter = ZipFileFilter;
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                string destinationPath = string.Empty;
                ProjectDatabaseBrand brand = this.CurrentDatabaseBrand as ProjectDatabaseBrand;
                if (brand == null)
                    return;

                if (brand.ID == ProjectDatabaseManager.RecentProjectsBrandId)
                {
                    destinationPath = Get.PritezaSettings.ProjectsPath;
                }
                else
                {
                    destinationPath = brand.FolderPath;
                }

                // Unpacks the archive into destinationPath; the reload afterwards makes the new
                // project appear.
                ProjectRecord newRecord = MainPritezaOperations.ExtractProject(dlg.FileName, destinationPath);
                this.RefreshCurrentBrand();
            }
        }
        
        private void OnProjectExportMenuItemClick(object sender, EventArgs e)
        {
            this.ExportProject(false);
        }

        private void OnProjectExportAndSendMenuItemClick(object sender, EventArgs e)
        {
            this.ExportProject(true);
        }

        /// <summary>
        /// Both export items share this method and pass sendByMail through. Only a single selected
        /// project is exported. The archive is built from the folder holding the project file, and
        /// the project name is offered as the file name.
        /// </summary>
        private void ExportProject(bool sendByMail)
        {
            if ((this.SelectedItems != null && this.SelectedItems.Count == 1))
            {
                ProjectDatabaseObject projDBObject = this.SelectedItems[0] as ProjectDatabaseObject;

                if (projDBObject == null) 
                    return;

                string fullPath = projDBObject.FilePath;
                string name = Path.GetFileNameWithoutExtension(fullPath);
                string path = Path.GetDirectoryName(fullPath);

                var dlg = new SaveFileDialog();
                dlg.Filter = ZipFileFilter;
                dlg.DefaultExt = ZipExtension;
                dlg.FileName = name;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    // Update repaints the control's invalidated parts at once, so the area under
                    // the closed dialog is drawn before the export runs.
                    this.Update();
                    MainPritezaOperations.ExportToVpr(dlg.FileName, path, sendByMail);
                }
            }
        }

        private void OnProjectPublishMenuItemClick(object sender, EventArgs e)
        {
            // Gathers the file paths of every selected project and skips other objects; the helper
            // is called even when the list ends up empty.
            List<string> listPaths = new List<string>();
            if (this.SelectedItems != null)
            {
                foreach (IDatabaseObject item in this.SelectedItems)
                {
                    ProjectDatabaseObject projDBObject = item as ProjectDatabaseObject;

                    if (projDBObject != null)
                    {
                        listPaths.Add(projDBObject.FilePath);
                    }
                }
            }

            Priteza360Helper.PublishOnTheWeb(this, listPaths);
        }

        /// <summary>
        /// Toggles the read-only mark of a single selected project. When its folder sits in a
        /// read-only directory, the user is warned and nothing is reloaded.
        /// </summary>
        private void OnProjectMarkAsReadonlyMenuItemClick(object sender, EventArgs e)
        {
            if ((this.SelectedItems != null && this.SelectedItems.Count == 1))
            {
                ProjectDatabaseObject projDBObject = this.SelectedItems[0] as ProjectDatabaseObject;

                if (projDBObject == null) 
                    return;

                string pathToProject = projDBObject.FilePath;
                if (DocumentReadOnlyManager.CheckDirectoryIsReadOnly(Path.GetDirectoryName(pathToProject)))
                {
                    // cannot do anything, project is residing in a readonly directory
                    PritezaMessageBox.Show(ControlsStrings.THE_PROJECT_IS_IN_READONLY_DIRECTORY_YOU_CANNOT_MODIFY_IT, PritezaMessageBoxTypes.Warning, false, null);
                    return;
                }

                // ChangeProjectIsReadOnly flips the current state. The reload afterwards updates
                // the tile, and it also runs when the selection was not exactly one.
                DocumentReadOnlyManager.ChangeProjectIsReadOnly(pathToProject);
            }
            this.RefreshCurrentBrand();
        }

        private void OnProjectDeleteMenuItemClick(object sender, EventArgs e)
        {
            if ((this.SelectedItems != null && this.SelectedItems.Count == 1))
            {
                // In the recent-projects brand, deleting only drops the entry from the recent list
                // and leaves the folder on disk.
                bool isRecentProjectsBrand = false;
                if (this.CurrentDatabaseBrand is ProjectDatabaseBrand && ((ProjectDatabaseBrand) this.CurrentDatabaseBrand).ID == ProjectDatabaseManager.RecentProjectsBrandId)
                    isRecentProjectsBrand = true;
                
                ProjectDatabaseObject projDBObject = this.SelectedItems[0] as ProjectDatabaseObject;

                if (projDBObject == null) 
                    return;
                
                string pathProject = projDBObject.FilePath;
                string projName = Path.GetFileNameWithoutExtension(pathProject);
                string path = Path.GetDirectoryName(pathProject);

                ProjectRecord projRec = new ProjectRecord(projName);
                projRec.ProjectFolder = path;
                string currentDocumentFolder = ""; 
                if (Get.Document != null)
                    currentDocumentFolder = Get.Document.FolderPath;

                // Read-only projects and the project currently open are refused before the user is
                // asked. The open project is detected by comparing folders after full-path
                // normalization.
                if (DocumentReadOnlyManager.CheckProjectIsReadOnly(projRec.ProjectFileName, false))
                {
                    // project is read only, cannot delete it
                    PritezaMessageBox.Show(String.Format(ControlsStrings.THE_PROJECT_IS_READ_ONLY_YOU_CANNOT_DELETE_IT, projRec.Name), PritezaMessageBoxTypes.Warning, false, null);
                    return;
                }
                if (!string.IsNullOrEmpty(currentDocumentFolder) && Path.GetFullPath(projRec.ProjectFolder) == Path.GetFullPath(currentDocumentFolder))
                {
                    PritezaMessageBox.Show(ControlsStrings.OPENED_PROJECT_CANNOT_BE_DELETED, PritezaMessageBoxTypes.Warning, false, null);
                    return;
                }

                // Only Yes deletes; No and Cancel fall through to the reload.
                if (PritezaMessageBox.Show(ControlsStrings.SELECTED_PROJECT_WILL_BE_DELETED, PritezaMessageBoxTypes.YesNoCancel, false, null) == DialogResult.Yes)
                {
                    // The project is removed from the recent list, from the selection used by
                    // project operations and from the project cache.
                    Get.DocumentManager.RecentProjects.RemoveFromRecent(projRec);
                    
                    // Recycler.Delete is given the project folder rather than the project file, so
                    // the whole folder goes.
                    if (!isRecentProjectsBrand)
                        Recycler.Delete(projRec.ProjectFolder);
                    ProjectOperations._SelectedProjects.Clear();
                    ProjectCacheManager.RemoveProjectFromCache(projRec.ProjectFileName);
                }

                // Runs after No or Cancel as well, but not after either warning.
                this.RefreshCurrentBrand();
            }
        }
        #endregion methods
    }
}
