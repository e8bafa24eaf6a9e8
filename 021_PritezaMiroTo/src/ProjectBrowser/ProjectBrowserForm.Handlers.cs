#if OTHER_VERSION // another version of the form (its own control names); this version is ProjectBrowserForm.cs
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Document;
using static Priteza.Framework.Get;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.Utils.WPF;
using Priteza.MiroTo.OnlineServices;
using WPFControls.PanoramaViewer;


namespace Priteza.MiroTo.ProjectBrowser
{
    public partial class ProjectBrowserForm : PritezaDialog
    {
        // Events
        private void OnTabControlLeft_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any running player is stopped first so audio or video from the previous tab never
            // keeps playing behind the newly selected page.
            StopMediaPlayer();
            ((Control) btnDelete).Visible = !PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsDalvaza();
            ((Control)btnSavetoDisk).Visible = true;
            AcceptButton = (IButtonControl) btnBrowse;
            if (((TabControl) tabControlLeft).SelectedTab == tabPageMedia)
            {
                panelMediaList.Visible = true;
                ((Control)btnDelete).Visible = false;
                ((Control) btnDeleteSelectedProject).Visible = false;
                ((Control) btnOk).Visible = true;
                ((Control)btnNavigateToProject).Visible = false;
                ((Control)btnSavetoDisk).Text = ControlsStrings.DELETE_MEDIA;
                ((Control) btnExpandItem).Visible = true;
                ((Control) btnExpandItem).BringToFront();
                ((Control) btnSortProjects).Visible = true;
                ((Control) btnSortProjects).BringToFront();
                ((Control) btnGenerateMobileQR).Visible = true;
                // For these customers the link button is hidden and the direct send button is left
                // as it was, so its visibility then depends on the previous tab state.
                if(!PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBraverexOrWelrirel())
                {
                    ((Control) btnGenerateayLink).Visible = true;
                    ((Control) btnSendDirectly).Visible = true;
                }
                else
                    ((Control) btnGenerateayLink).Visible = false;
                btnExpand360.Visible = true;
                btnExpand360.BringToFront();

                // The upload button is only made visible here; it is hidden again on the other two
                // tabs, so it appears only on the media tab.
                if (PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsDalvaza())
                {
                    ((Control) btnDalvazaFilialeUpload).Visible = true;
                    ((Control) btnDalvazaFilialeUpload).BringToFront();
                }

                // The server product hides the expand buttons even though they were just shown
                // above, so this check has to stay after those lines.
                if (Application.ProductName == "PriteZa Server")
                {
                    btnExpand360.Visible = false;
                    ((Control) btnExpandItem).Visible = false;
                }

                // The info panel is brought in front before the tab content is rebuilt, so the
                // refresh draws into the visible panel.
                panelMediaInfo.BringToFront();
                UpdateMediaTab();
            }
            else if (((TabControl) tabControlLeft).SelectedTab == tabPageProjects)
            {

                // Online and album modes have no project list of their own, so the tree is moved
                // back to its root before the project view is refreshed.
                if (IsOnlineProjectsMode() || IsMyAlbum())
                    treeViewProjectFolders.SelectRootNode();

                panelMediaList.Visible = true;
                // Media items and the preview image from the media tab are cleared so they do not
                // show against the project list.
                imageListViewMedia.ClearItems();
                pictureBoxLeft.Image = null;
                ((Control)btnDelete).Visible = true;
                ((Control) btnDeleteSelectedProject).Visible = true;
                ((Control) btnOk).Visible = false;
                ((Control)btnNavigateToProject).Visible = true;
                ((Control)btnSavetoDisk).Text = ControlsStrings.DELETE_PROJECT;

                // The null-conditional only covers a null collection; when SelectedItems is null
                // the comparison is false and the buttons are disabled.
                var enabled = listViewProject.SelectedItems?.Count > 0;
                ((Control)btnSavetoDisk).Enabled = enabled;
                ((Control)btnDelete).Enabled = enabled;

                isDontUpdateProjectControls = false;
                ((Control) btnExpandItem).Visible = false;
                ((Control) btnSortProjects).Visible = false;
                ((Control) btnGenerateMobileQR).Visible = false;
                ((Control)btnGenerateayLink).Visible = !PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBraverexOrWelrirel();
                ((Control)btnGenerateayLink).Enabled = listViewProject.SelectedItems.Count > 0;
                // For these customers a link can only be made from a single project, so the rule
                // above of one or more selected is narrowed to exactly one.
                if (PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivalia())
                {
                    ((Control)btnGenerateayLink).Enabled = listViewProject.SelectedItems.Count == 1;
                }
                else if (PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsPelvabex())
                {
                    ((Control)btnGenerateayLink).Enabled = listViewProject.SelectedItems.Count == 1;
                }

                ((Control)btnSendDirectly).Visible = false;
                ((Control) btnExpand360).Visible = false;
                ((Control)btnDalvazaFilialeUpload).Visible = false;
                pictureBoxRight.BringToFront();
                UpdateProjectsTab();
            }
            else if (((TabControl) tabControlLeft).SelectedTab == tabPage360)
            {
                // The 360 tab only shows online pages, so when the tree is in a local mode it is
                // switched to online projects first.
                if(!IsOnlineProjectsMode() && !IsMyAlbum())
                     treeViewProjectFolders.SelectOnlineProjects();

                // With no accept button on this tab, Enter does not trigger browse while the
                // embedded web page has focus.
                AcceptButton = null;
                panelMediaList.Visible = false;
                ((Control)btnDeleteSelectedProject).Visible = false;
                ((Control)btnOk).Visible = false;
                ((Control)btnNavigateToProject).Visible = false;
                ((Control)btnSavetoDisk).Enabled = false;
                isDontUpdateProjectControls = false;
                ((Control) btnExpandItem).Visible = false;
                ((Control) btnSortProjects).Visible = false;
                ((Control) btnGenerateMobileQR).Visible = false;
                ((Control)btnGenerateayLink).Visible = false;
                ((Control)btnSendDirectly).Visible = false;
                ((Control) btnExpand360).Visible = false;
                ((Control)btnDalvazaFilialeUpload).Visible = false;
                ((Control)btnDelete).Visible = false;
                ((Control)btnSavetoDisk).Visible = false;
                // Page navigation in the header can throw; the error is reported and the tab still
                // stays selected.
                try
                {
                    
                    if (IsOnlineProjectsMode())
                        panorama360Header.ShowOnlineProjectsPage();
                    else if(IsMyAlbum())
                        panorama360Header.ShowCustomerProjectsPage();
                    else
                        panorama360Header.ShowMyAlbumPage();
                    
                }
                catch(Exception exception)
                {
                    // The tag names a different handler than the one this code is in; keep it as
                    // it is if log searches depend on that text.
                    ErrorManager.Report("ProjectBrowser::OnTabControlRight_SelectedIndexChanged", exception);
                }
            }
            // This block runs after every tab branch, so for these two customers it overrides
            // whatever visibility the branch above just set, on all three tabs.
            if (PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivalia() || PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsPelvabex())
            {
                ((Control) btnExpand360).Visible = false;
                ((Control) btnGenerateMobileQR).Visible = false;
                ((Control) btnSortProjects).Visible = false;
                ((Control)btnSendDirectly).Visible = false;
                ((Control)btnOk).Visible = false;
            }
        }

        // Events
        private void OnMenuButtonLeftClick(object sender, EventArgs e)
        {
            // The menu is placed at the button's top-left corner, converted from the parent's
            // coordinates to this form's. The sender must be an AdvancedButton that has a
            // ContextMenuStrip.
            AdvancedButton btn = sender as AdvancedButton;
            Point pt = PointToClient(btn.Parent.PointToScreen(btn.Location));
            ((Control)btn).ContextMenuStrip.Show(this, pt);
        }

        private void ApplyAndClose(object sender, EventArgs e)
        {
            // The thumbnail thread and the player are stopped before the dialog applies and
            // closes, so neither keeps running on a closed form.
            imageListViewMedia.StopThread();
            StopMediaPlayer();
            base.Apply(sender, e);
        }

        private void OnOk(object sender, EventArgs e)
        {
            // The server product and media mode close through apply rather than OK, and also stop
            // the media player on the way out.
            if (Application.ProductName == "PriteZa Server" || BrowserMode == ProjectBrowserModes.Media)
            {
                ApplyAndClose(sender, e);
                return;
            }

            imageListViewMedia.StopThread();
            base.OK(sender, e);
        }

        private void OnProjectsSortClick(object sender, EventArgs e)
        {
            // Two menu pairs share this handler: the first two sort media items and the last two
            // sort projects.
            if (sender == _mnByNewProj)
                SortMediaItems(ProjectListSortModes.ByDate);
            else if (sender == _menuSortName)
                SortMediaItems(ProjectListSortModes.ByName);
            else if (sender == _mnByDate)
                SortProjectItems(ProjectListSortModes.ByDate);
            else if (sender == _mnByName)
                SortProjectItems(ProjectListSortModes.ByName);
        }

        private void OnContextMenuStripProjectOpening(object sender, CancelEventArgs e)
        {
            _menuProjectDelete.Enabled = listViewProject.SelectedItems.Count != 0;
            // This uses the shared list of sent projects, not the current list selection, so it
            // can be enabled while nothing is selected.
            _mnSendDeleteOnServer.Enabled = ProjectOperations._selectedProjects.Count > 0;

            _mnLockProject.Enabled = listViewProject.SelectedItems.Count == 1;
            if (listViewProject.SelectedItems.Count == 1)
            {
                // The lock menu item shows its checked state only when exactly one project is
                // selected.
                var project = ((ListViewItem) listViewProject.SelectedItems[0])?.Tag as ProjectRecord;
                _mnLockProject.Checked = DocumentReadOnlyManager.CheckProjectIsReadOnly(project?.ProjectFileName, false);
            }

            _mnGenerateTiles.Enabled = listViewProject.SelectedItems.Count == 1 && !IsNetworkMode();
            _mnCreateThumbnail.Enabled = listViewProject.SelectedItems.Count > 0;
            _mnExport.Enabled = listViewProject.SelectedItems.Count > 0;
            var visible = listViewProject.SelectedItems.Count == 1;
            _mnSetThumbnail.Enabled = visible;
            _mnMerge.Enabled = visible;
            _mnFormatTitle.Enabled = listViewProject.SelectedItems.Count > 0;

            // The folder submenu is rebuilt from scratch each time the menu opens, so network
            // folders added since the last opening appear.
            _mnUpdateOnServer.Visible = PritezaSettings.EnableUseNetworkUpdateServer && !IsNetworkMode();
            if (_mnUpdateOnServer.Visible)
            {
                _mnUpdateOnServer.DropDownItems.Clear();
                _mnUpdateOnServer.Tag = string.Empty;

                // The root entry has an empty tag, so sending through it uses an empty subfolder
                // path, which means the network root.
                var contextMenu = new AdvancedToolStripMenuItem(FrameworkStrings.NETWORK_PROJECTS + " (" + FrameworkStrings.ROOT + ")");
                contextMenu.AccessibleDescription = "ProjectBrowserForm";
                contextMenu.Name = "networkProjectMenuItem";
                contextMenu.Tag = string.Empty;
                contextMenu.Click += OnConvertProjectsToPanoramasClick;
                _mnUpdateOnServer.DropDownItems.Add(contextMenu);
                _mnUpdateOnServer.DropDownItems.Add(new ToolStripSeparator());
                var currentTreeNode = treeViewProjectFolders.GetNetworkNode();
                AddNetworkFolderMenuItems(_mnUpdateOnServer, currentTreeNode);
            }

            _mnSettings.Enabled = !IsNetworkMode();

            _mnReloadChanged.Visible = IsNetworkMode() && listViewProject.SelectedItems.Count > 0;
            // In network mode delete, send, thumbnail and merge are allowed only for projects that
            // are loaded, and this overrides the rules set above.
            if (IsNetworkMode())
            {
                if (listViewProject.SelectedItems.Count == 1)
                {
                    var project = ((ListViewItem) listViewProject.SelectedItems[0]).Tag as ProjectRecord;
                    _menuProjectDelete.Enabled = _mnSend.Enabled = project != null && NetworkProjectOperation.IsLoadedProject(project);
                    _mnSetThumbnail.Enabled = _mnMerge.Enabled = _mnSend.Enabled;
                }
                else if (listViewProject.SelectedItems.Count > 1)
                {
                    // With several projects selected, a single project that is not loaded disables
                    // delete for the whole selection.
                    foreach (ImageListViewItem item in listViewProject.SelectedItems)
                    {
                        var project = ((ListViewItem) item).Tag as ProjectRecord;
                        if (!NetworkProjectOperation.IsLoadedProject(project))
                        {
                            _menuProjectDelete.Enabled = false;
                            break;
                        }
                    }
                }
            }
            // This customer never sees merge, and may reformat the title of only one project at a
            // time.
            if (PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivalia())
            {
                _mnMerge.Visible = false;
                _mnFormatTitle.Enabled = listViewProject.SelectedItems.Count == 1;
            }
        }

        private void OnLinkClickedUpperInfo(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (imageListViewMedia.SelectedItem == null)
                return;

            // The media item tag holds the full file path, and Explorer is opened on its folder.
            var text = ((ListViewItem) imageListViewMedia.SelectedItem).Tag.ToString();
            Process.Start(System.IO.Path.GetDirectoryName(text));
        }

        private void OnLinkClickedThumbInfo(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                var mediaFileName = ((ListViewItem) imageListViewMedia.SelectedItem)?.Tag?.ToString();

                // Only a single selected video gets this action; other media types and multiple
                // selections are ignored.
                if (imageListViewMedia.SelectedItems.Count == 1 && MediaDataProcessor.IsVideo(mediaFileName))
                    generateSmallVideoOrOpenNetVisionVideoPlayer(mediaFileName);
            }
        }

        private void OnLinkClickedDetail(object sender, EventArgs e)
        {
            if (((TabControl) tabControlLeft).SelectedTab == tabPageProjects)
                PrepareAndUploadAllProjectMediaDataToServer();
            else if (((TabControl) tabControlLeft).SelectedTab == tabPageMedia)
                CreateMediaAlbumPreviewFiles(imageListViewMedia.SelectedItems);
        }

        private void OnConvertProjectsToPanoramasClick(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                var menuItem = sender as ToolStripMenuItem;

                foreach (ImageListViewItem item in listViewProject.SelectedItems)
                {
                    // The menu tag holds a full folder path, and the network projects root is cut
                    // out of it to leave a path relative to that root. For example, the root plus
                    // "\A\B" gives "\A\B".
                    var subFolderFromRoot = menuItem?.Tag as string ?? string.Empty;
                    subFolderFromRoot = subFolderFromRoot.Replace(Path.GetFullPath(PritezaSettings.NetworkProjectsPath), "");

                    var project = (ProjectRecord) ((ListViewItem) item).Tag;

                    NetworkProjectOperation.SendProjectToServer(project, this, subFolderFromRoot, true);
                }
            }
        }

        private void OnClickSendDelOnServer(object sender, EventArgs e)
        {
            ProjectOperations.DeleteSentProjects(listViewProject.SelectedItems);
        }

        private void OnFormatProjectTitle(object sender, EventArgs e)
        {
            if (listViewProject.SelectedItems.Count == 0)
                return;

            if (SystemDialogController.Instance.CreateSanitaryLayoutTemplateDialog.ShowDialog() == DialogResult.OK)
            {
                var createInProjectFolder = SystemDialogController.Instance.CreateSanitaryLayoutTemplateDialog.CreateInProjectFolder;
                var folderPath = string.Empty;

                if (SystemDialogController.Instance.CreateSanitaryLayoutTemplateDialog.CreateInSelectedFolder)
                    folderPath = SystemDialogController.Instance.CreateSanitaryLayoutTemplateDialog.SelectedFolderPath;

                var unAbleToFormatTitle = new StringBuilder();
                string message;


                using (new WaitCursor())
                {
                    // The logger stays null for every call in this loop.
                    Priteza.Datamodel.Document.Logger logger = null;
                    foreach (ImageListViewItem item in listViewProject.SelectedItems)
                    {
                        var project = ((ListViewItem) item).Tag as ProjectRecord;

                        if (project == null)
                            continue;

                        ProjectFoldersTree.FormatProjectTitle(project, createInProjectFolder, folderPath, unAbleToFormatTitle, logger);
                    }
                }

                message = FrameworkStrings.DONE;

                // Titles that could not be formatted are listed after the done message, and the
                // rest of the batch is still processed.
                if (unAbleToFormatTitle.Length > 0)
                    message = message + ". " + FrameworkStrings.ECXEPT + ":\n" + unAbleToFormatTitle;

                PritezaMessageBox.Show(message);
            }
        }

        private void OnLinkShowMediaClicked(object sender, EventArgs e)
        {
            if (listViewMedia.SelectedItem == null)
                return;

            // This uses the first selected project, so it throws when no project is selected even
            // though a media item is selected.
            var project = ((ListViewItem) listViewProject.SelectedItems[0]).Tag as ProjectRecord;

            if (project == null || string.IsNullOrEmpty(project.ProjectFolder))
                return;

            var fullPanoramaPaths = new ArrayList();
            // Only files in the project's Panoramas subfolder are passed to the viewer as its
            // list.
            foreach (var fileInfo in MediaDataProcessor.GetMediaFiles(System.IO.Path.Combine(project.ProjectFolder, "Panoramas"), string.Empty))
                fullPanoramaPaths.Add(fileInfo.FullName);

            SystemDialogController.Instance.MediaView.Init(fullPanoramaPaths, ((ListViewItem) listViewMedia.SelectedItem).Tag.ToString(), true);
            SystemDialogController.Instance.MediaView.ShowViewer(this);
        }

        private void OnObjectsTabControllerRightDragEnter(object sender, DragEventArgs e)
        {
            if (IsNetworkMode())
                return;

            // The online tab refuses all drops. File drops and project lists are treated as a
            // move, and project files or folders as a link.
            if (((TabControl) tabControlRight).SelectedTab == tabPageOnline)
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Move;
                return;
            }

            if (e.Data.GetDataPresent(typeof(List<ProjectRecord>)))
            {
                e.Effect = DragDropEffects.Move;
                return;
            }

            if (DragDropHandler.IsProjectFile(e.Data) || DragDropHandler.IsProjectFolder(e.Data))
            {
                e.Effect = DragDropEffects.Link;
                return;
            }

            e.Effect = DragDropEffects.None;
        }

        private void OnBtnDalvazaFilialeUploadClick(object sender, EventArgs e)
        {
            PrepareAndUploadAllProjectMediaDataToServer();
        }

        private void OnBtnSendDirectlyClick(object sender, EventArgs e)
        {
            if (_mediaPreviewer.SelectedItems.Count > 0)
            {
                SystemDialogController.Instance.DirectUploadingToBriraLixCenterForm.MediaFiles = _mediaPreviewer.GetPathsFromSelectedItemTag();
                SystemDialogController.Instance.DirectUploadingToBriraLixCenterForm.ShowDialog(this);
            }
        }

        #region 360

        private void PrepareAndUploadAllProjectMediaDataToServer()
        {
            if (listViewProject.SelectedItems.Count == 0)
                return;

            using (new WaitCursor())
            {
                var selectedProjects = new List<ProjectRecord>();

                foreach (ImageListViewItem item in listViewProject.SelectedItems)
                    selectedProjects.Add((ProjectRecord) ((ListViewItem) item).Tag);

                // One project and several projects go to different PublishOnTheWeb overloads.
                if (selectedProjects.Count == 1)
                    Priteza360Helper.PublishOnTheWeb(this, selectedProjects[0]);
                else if (selectedProjects.Count > 1)
                    Priteza360Helper.PublishOnTheWeb(this, selectedProjects);
            }
        }

        private void OnMenuBack360Click(object sender, EventArgs e)
        {
            panorama360Header.Back();
        }

        private void OnForwardMenu360Click(object sender, EventArgs e)
        {
            panorama360Header.Forward();
        }

        private void OnRefresh360Click(object sender, EventArgs e)
        {
            panorama360Header.RefreshBrowser();
        }

        private void OnBtn360Click(object sender, EventArgs e)
        {
            panorama360Header.ShowMainPage();
        }

        #endregion

        private void OnSplitterMoved(object sender, SplitterEventArgs e)
        {
            // The splitter position is saved so it can be restored the next time the dialog is
            // opened.
            ModuleProperties.Instance.SplitterProjectsRightPosition = splitContainerRight.SplitPosition;
        }

        private void OnBtnShowExpFolderClick(object sender, EventArgs e)
        {
            var item = (sender as ToolStripMenuItem)?.Owner as ContextMenuStrip;
            var control = item?.SourceControl;

            if (!(control is ImageListViewProjectMedia mediaList))
                return;

            if (mediaList.SelectedItems.Count == 0)
                return;

            var resultFileName = ((ListViewItem) mediaList.SelectedItems[0]).Tag.ToString();

            var fullPath = System.IO.Path.GetDirectoryName(resultFileName);
            if (!string.IsNullOrEmpty(fullPath))
                Process.Start(fullPath);
        }

        private void OnBtnOkClick(object sender, EventArgs e)
        {
            // Once a creation attempt has been made, later clicks do nothing.
            if (_alreadyTriedToCreate)
                return;

            if (!IsServerMode())
                ProjectCacheManager.StopForceCasheDirectory();

            if (IsServerMode())
            {
                picPleaseWait.Visible = true;
                // Project preparation runs on a worker thread in server mode, and the wait picture
                // stays visible while it runs.
                Task.Run(new Action(PrepareProjects));
            }
            else
            {
                picPleaseWait.Visible = false;
            }

            using (new WaitCursor())
                PrepareOnlineMediaFiles();

            ((Control) txtSearch).Focus();
        }

        private void OnPictureBoxPleaseWaitVisibleChanged(object sender, EventArgs e)
        {
            // BeginInvoke defers the work until after the visibility change, and returns at once
            // when the form is no longer visible.
            BeginInvoke(new Action(() =>
            {
                if (!Visible)
                    return;

                picPleaseWait.Visible = false;
                if (!string.IsNullOrEmpty(txtSearch.Text.Trim()))
                {
                    using (new WaitCursor())
                        PrepareOnlineMediaFiles();
                }
            }));
        }

        private void OnProjectCacheFinish(object sender, EventArgs e)
        {
            BeginInvoke(new Action(() =>
            {
                // The wait picture is hidden only after project caching has fully finished,
                // because this finish event can come while caching is still going on.
                if (!ProjectCacheManager.IsProjectsCachePripering)
                    picPleaseWait.Visible = false;
            }));
        }

        private void OnSendedModeFinish(object sender, EventArgs e)
        {
            BeginInvoke(new Action(UpdateAfterSending));
        }

        private void tabbedMediaBrowserOffline()
        {
            if (((TabControl) tabControlDetails).SelectedTab == null || string.IsNullOrEmpty(((TabControl) tabControlDetails).SelectedTab.Text))
                return;

            var sTabName = ((TabControl) tabControlDetails).SelectedTab.Text;
            // The tab text is expected to end in ".N"; the number is increased and the text is
            // rebuilt as the first part, "..", then the number. For example, "Tab.3" becomes
            // "Tab..4".
            var asSplitTabName = sTabName.Split('.');
            if (asSplitTabName.Length < 2)
                return;

            var sLastOfTabName = asSplitTabName[asSplitTabName.Length - 1];
            if (int.TryParse(sLastOfTabName, out var iTabNumber))
            {
                iTabNumber = iTabNumber + 1;
                ((TabControl) tabControlDetails).SelectedTab.Text = asSplitTabName[0] + ".." + iTabNumber;
            }
        }

        private void OnProjectMediaProjectRegenerii(object sender, EventArgs e)
        {
            var selectedProject = ((ListViewItem) listViewProject.SelectedItems[0])?.Tag as ProjectRecord;

            if (selectedProject == null)
                return;

            // Projects in a read-only directory cannot have their lock toggled; the user sees an
            // error instead.
            if (DocumentReadOnlyManager.CheckDirectoryIsReadOnly(selectedProject.ProjectFolder))
            {
                PritezaMessageBox.Show(ControlsStrings.THE_PROJECT_IS_IN_READONLY_DIRECTORY_YOU_CANNOT_MODIFY_IT, PritezaMessageBoxTypes.Error, false, null);
                return;
            }

            // This toggles the lock, and the item is then rebuilt so its label and lock symbol
            // show the new state.
            DocumentReadOnlyManager.ChangeProjectIsReadOnly(selectedProject.ProjectFileName);

            var sLabelName = selectedProject.Name;
            if (ModuleProperties.Instance.ProjectsSortMode == ProjectListSortModes.ByDate)
            {
                try
                {
                    // Date sorting adds the last write time on a second line. A file that cannot
                    // be read leaves the plain name.
                    sLabelName = sLabelName + "\n" + File.GetLastWriteTime(selectedProject.ProjectFileName);
                }
                catch
                {
                    // ignored
                }
            }

            // Gallery view always shows the bare name, with a lock symbol in front when the
            // project is read-only.
            var title = listViewProject.ViewMode == ImageListViewMode.Gallery ? selectedProject.Name : sLabelName;

            if (listViewProject.ViewMode == ImageListViewMode.Gallery && DocumentReadOnlyManager.CheckProjectIsReadOnly(selectedProject.ProjectFileName, false))
                title = ProjectRecord.GetLockSymbol() + " " + title;

            var newItem = new ProjectListViewItem(selectedProject, title) {Tag = selectedProject};

            listViewProject.RefreshItem(newItem);
        }

        private void PublishRegenerateProjects()
        {
            using (new WaitCursor())
            {
                btnZoomOut.Enabled = listViewProject.EnabledZoomOut;
                btnZoomIn.Enabled = listViewProject.EnabledZoomIn;

                // The current thumbnail size is saved before the list is cleared and rebuilt.
                ModuleProperties.Instance.ProjectThumbnailSize = listViewProject.LargeImgList.ImageSize;

                listViewProject.Clear();

                if (((TabControl) tabControlDetails).SelectedIndex != -1)
                    tabControl_LooksChanged(false, ((TabControl) tabControlDetails).SelectedIndex);
            }
        }

        private void OnbtnZoomInClick(object sender, EventArgs e)
        {
            listViewProject.ZoomIn();
        }

        private void OnBtnZoomOutClick(object sender, EventArgs e)
        {
            listViewProject.ZoomOut();
        }

        private void PublishRegenerateMedia()
        {
            OnVMode();

            if (!string.IsNullOrEmpty(txtSearch.Text))
                PrepareOnlineMediaFiles();
            else
            {
                var isDirectShowTab = ((TabControl) tabControlRight).SelectedTab == tab_DirectShow;
                tabControl_LooksChanged(_myProjectMode, isDirectShowTab, IsServerMode());
            }

            pictureBoxRight.Image = null;
            onTabControlResized(null, new EventArgs());
        }

        private void OnBtnLargeZoomClick(object sender, EventArgs e)
        {
            SetMenuItemChecked(contextMenuZoom, _mnLargeZoom);
            listViewProject.ViewMode = ImageListViewMode.Gallery;
            // Gallery view starts with an empty small image list, while detail view reuses the
            // large list after the rebuild.
            listViewProject.SmallImgList = new ImageList();
            ApplyViewMode();
            PublishRegenerateMedia();
        }

        private void OnbtnMediumZoomClick(object sender, EventArgs e)
        {
            SetMenuItemChecked(contextMenuZoom, _mnMediumZoom);

            listViewProject.ViewMode = ImageListViewMode.List;
            ApplyViewMode();
            PublishRegenerateMedia();
        }

        private void OnbtnSmallZoomClick(object sender, EventArgs e)
        {
            SetMenuItemChecked(contextMenuZoom, _mnSmallZoom);
            listViewProject.ViewMode = ImageListViewMode.Detail;
            ApplyViewMode();
            PublishRegenerateMedia();
            listViewProject.SmallImgList = listViewProject.LargeImgList;
        }

        private static void SetMenuItemChecked(ContextMenuStrip menu, ToolStripMenuItem selectedItem)
        {
            if (menu == null || menu.Items == null)
                return;

            // The cast throws if the menu contains a separator or any item that is not a menu
            // item.
            foreach (ToolStripMenuItem item in menu.Items)
                item.Checked = item == selectedItem;
        }

        private TreeNode FindRoot(TreeNode currentNode)
        {
            // This walks up through the parents recursively until it reaches the node that has no
            // parent.
            if (currentNode.Parent != null)
                return FindRoot(currentNode.Parent);

            return currentNode;
        }

        private void OnListViewProjectDragOver(object sender, MouseEventArgs e)
        {
        }

        private void OnListViewProjectDragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                var dropLocations = (string[]) e.Data.GetData(DataFormats.FileDrop);

                foreach (var file in dropLocations)
                {
                }

                e.Effect = DragDropEffects.Move;
            }
            else if (e.Data.GetDataPresent(typeof(List<ProjectRecord>)))
            {
                e.Effect = DragDropEffects.Move;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        //Handle targeted drop folder from drag-drop data
        private void OnTreeViewDragDrop(object sender, DragEventArgs e)
        {
            treeViewProjectFolders.SelectFolderByLocation(e.X, e.Y);
        }

        private void OnMenu2DProjectClick(object sender, EventArgs e)
        {
            if (((TabControl) tabControlLeft).SelectedTab == tabPageProjects)
            {
                // Right tab 0 publishes with false and tab 1 with true; any other tab index
                // publishes nothing.
                if (((TabControl) tabControlRight).SelectedIndex == 0)
                    PublishProjectTo360(false);
                else if (((TabControl) tabControlRight).SelectedIndex == 1)
                    PublishProjectTo360(true);

                Focus();
                onTabControlResized(null, new EventArgs());
            }
            else if (((TabControl) tabControlLeft).SelectedTab == tabPageMedia)
            {
                RemoveMediaItems(MediaTypes.AllMedia, imageListViewMedia.GetPathsFromSelectedItemTag());
            }
        }

        private void ShowMediaFile(string fileName)
        {
            if (MediaDataProcessor.IsPicture(fileName))
            {
                ShowPicture(fileName);
                pictureBoxLeft.Invalidate();
                ShowMediaDetails(fileName);
                return;
            }

            if (MediaDataProcessor.IsVideo(fileName))
            {
                // The video is played only when no thumbnail could be shown for it.
                if (!ShowVideoThumbnail(fileName))
                    PlayVideo(fileName);
            }
            else if (MediaDataProcessor.IsPanorama(fileName))
            {
                ShowPanorama(fileName);
            }
        }

        private void ShowPicture(string pFileName)
        {
            StopMediaPlayer();
            // A missing file shows a blank 10x10 bitmap, so the preview does not keep showing the
            // previous image.
            if (!File.Exists(pFileName))
            {
                pictureBoxLeft.SizeMode = PictureBoxSizeMode.CenterImage;
                pictureBoxLeft.Image = new Bitmap(10, 10);
                pictureBoxLeft.BringToFront();
                return;
            }

            var image = ImageUtil.DecodeVsJpeg(pFileName, true);

            // The file format is the extension without its dot, upper-cased. For example, ".jpg"
            // becomes "JPG".
            lblFileFormat.Text = Path.GetExtension(pFileName).Replace(".", "").ToUpper(CultureInfo.InvariantCulture);
            lblFileName.Text = Path.GetFileName(pFileName);
            btnDeleteMedia.Enabled = true;
            lblResolution.Enabled = true;

            lblResolution.Text = image.Width + " x " + image.Height;
            lblDate.Text = File.GetLastWriteTime(pFileName).ToShortDateString();

            var fInfo = new FileInfo(pFileName);
            lblFileSize.Text = ToFileSizeString(fInfo.Length);

            DisplayMediaFileInfo(pFileName);

            // Panoramic images go to the 3D viewer; all other images go to the flat preview.
            if (ImageUtil.IsPanoramic(image))
                VPano3D(image);
            else
                Image(image);
        }

        private void Image(Image bmp)
        {
            if (bmp == null)
                return;

            pictureBoxLeft.BringToFront();
            // Images larger than the box in either direction are scaled down to fit it; smaller
            // images are centred at their real size.
            if ((bmp.Width > pictureBoxLeft.ClientSize.Width) ||
                (bmp.Height > pictureBoxLeft.ClientSize.Height))
            {
                pictureBoxLeft.SizeMode = PictureBoxSizeMode.Normal;
                pictureBoxLeft.Image = ImageUtil.FitImageToScale(bmp, pictureBoxLeft.ClientSize);
            }
            else
            {
                pictureBoxLeft.SizeMode = PictureBoxSizeMode.CenterImage;
                pictureBoxLeft.Image = bmp;
            }

            pictureBoxLeft.Update();
        }

        // Initialize the 3D view control.
        private void Init3DView()
        {
            try
            {
                var _wpfViewer = new PanoramaViewer();
                // Both WPF hosts fill the media tab and overlap there; which one shows depends on
                // z-order.
                _elementHost_wpf3DViewer = new ElementHost
                                           {
                                               Child = _wpfViewer
                                           };
                tabPageMedia.Controls.Add(_elementHost_wpf3DViewer);
                _elementHost_wpf3DViewer.Dock = DockStyle.Fill;
                _elementHost_pan3Dviewer = new ElementHost();
                var pan3DViewer = new PritezaPanoramaViewer();

                var contextMenu = new System.Windows.Controls.ContextMenu();

                // Full screen menu item
                var zoomMenuItem = new System.Windows.Controls.MenuItem();
                zoomMenuItem.Header = ControlsStrings.FULLSCREEN;
                zoomMenuItem.Icon = new System.Windows.Controls.Image {Source = WpfImageUtils.IconToBitmapFrame(SkinManager.GetIconById("Menu\\FullScreen.ico", 32))};
                zoomMenuItem.Click += OnContextMenuPan3DViewerClick;
                contextMenu.Items.Add(zoomMenuItem);

                // Autorotate menu item
                var autoRotateMenuItem = new System.Windows.Controls.MenuItem();
                autoRotateMenuItem.Header = ControlsStrings.AUTOROTATE;
                autoRotateMenuItem.IsCheckable = true;
                autoRotateMenuItem.Click += OnAutoRotateMenuItemClick;
                contextMenu.Items.Add(autoRotateMenuItem);

                pan3DViewer.ContextMenu = contextMenu;
                pan3DViewer.MouseDoubleClick += OnPanoramaViewerMouseDoubleClick;
                _elementHost_pan3Dviewer.Child = pan3DViewer;
                tabPageMedia.Controls.Add(_elementHost_pan3Dviewer);
                _elementHost_pan3Dviewer.Dock = DockStyle.Fill;
            }
            catch (Exception e)
            {
                // The tag differs from this method's name; any failure while building the viewers
                // is reported, and the media tab then has no 3D view.
                ErrorManager.Report("ProjectBrowser::InitPanoramaControls", e);
            }
        }
    }
}
#endif
