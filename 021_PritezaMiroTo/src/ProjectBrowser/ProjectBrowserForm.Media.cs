#if OTHER_VERSION // another version of the form (its own control names); this version is ProjectBrowserForm.cs
using Priteza.Framework.Skin;
using Priteza.Framework.UI;
using Priteza.Framework.Document;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms.Integration;
using System.Windows.Forms;
using Priteza.Framework.Logging;
using static Priteza.Framework.Get;
using Priteza.Framework.Skin.Controls;
using System.Collections.Generic;
using System.Globalization;
using Priteza.Framework.Util;
using Priteza.Framework.Storage;
using Priteza.Framework.Properties;
using System.IO;
using Priteza.Framework.App;
using System.Drawing;
using System.Collections;
using Priteza.Framework.Utils;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Settings.Customer;

namespace Priteza.MiroTo.ProjectBrowser
{
    public partial class ProjectBrowserForm : PritezaDialog
    {
        private void OnSetPanoramaImage(object sender, System.Windows.RoutedEventArgs e)
        {
            // Marking the routed event handled stops it from bubbling to parent WPF elements.
            e.Handled = true;
            string filePath = ((ListViewItem)this.cjn.SelectedItem).Tag.ToString();
            SystemDialogController.Instance.PanoramaView?.Init(filePath);
            SystemDialogController.Instance.PanoramaView?.ShowDialog();
            // After the panorama dialog closes, the stored AutoRotate value is pushed back onto
            // this viewer and its menu check mark, so both match the setting.
            UpdatePerspectiveMenuItem();
        }

        private void OnPanoramaViewerDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            e.Handled = true;
            OnFullScreen();
        }

        private void OnUpdatePerspectiveMenuItem()
        {
            ModuleProperties moduleProp = ModuleProperties.Instance;
            // The auto-rotate entry is expected at index 1 of the viewer's context menu.
            // Reordering that menu breaks both this method and UpdatePerspectiveMenuItem.
            System.Windows.Controls.MenuItem autoRotateMenuItem = (System.Windows.Controls.MenuItem)((WPFControls.PanoramaViewer.PritezaPanoramaViewer)this.cii.Child).ContextMenu.Items[1];
            moduleProp.AutoRotate = autoRotateMenuItem.IsChecked;
        }

        private void UpdatePerspectiveMenuItem()
        {
            ModuleProperties moduleProp = ModuleProperties.Instance;
            WPFControls.PanoramaViewer.PritezaPanoramaViewer panoramaViewer = (WPFControls.PanoramaViewer.PritezaPanoramaViewer)this.cii.Child;
            // The menu check mark and the viewer are set from ModuleProperties together, so they
            // cannot disagree.
            System.Windows.Controls.MenuItem autoRotateMenuItem = (System.Windows.Controls.MenuItem)panoramaViewer.ContextMenu.Items[1];
            autoRotateMenuItem.IsChecked = moduleProp.AutoRotate;
            panoramaViewer.SetAutorotate(autoRotateMenuItem.IsChecked);
        }

        private void OnAutorotate(object sender, System.Windows.RoutedEventArgs e)
        {
            System.Windows.Controls.MenuItem autoRotateMenuItem = sender as System.Windows.Controls.MenuItem;
            WPFControls.PanoramaViewer.PritezaPanoramaViewer panoramaViewer = (WPFControls.PanoramaViewer.PritezaPanoramaViewer)this.cii.Child;

            panoramaViewer.SetAutorotate(autoRotateMenuItem.IsChecked);
            // The new state goes to the viewer first and is then stored in ModuleProperties, so
            // later panoramas start with the same auto-rotate choice.
            OnUpdatePerspectiveMenuItem();
        }

        private void ShowPanoramaImage(System.Drawing.Image panoramaImage)
        {
            WPFControls.PanoramaViewer.PanoramaViewer panoramaViewer = (WPFControls.PanoramaViewer.PanoramaViewer)this.cij.Child;
            panoramaViewer.SetImage(panoramaImage);

            cij.BringToFront();
            cij.Update();

            panoramaViewer.Focus();
            cij.Focus();
            // cib records that the plain panorama image host is now the front view.
            cib = true;
        }

        private void ShowPanorama(string panoramaFile)
        {
            try
            {

                WPFControls.PanoramaViewer.PritezaPanoramaViewer panoramaViewer = (WPFControls.PanoramaViewer.PritezaPanoramaViewer)this.cii.Child;

                // adds the new panorama every time
                panoramaViewer.SetPanorama(panoramaFile, false);
                // The camera is reset before it is adjusted, so the adjustment starts from the
                // default view of the new panorama.
                panoramaViewer.ResetCameraPosition();
                panoramaViewer.AdjustCameraPosition();

                cii.BringToFront();
                cii.Update();

                panoramaViewer.Focus();
                cii.Focus();

                // cia records that the panorama host is now the front view.
                cia = true;
                UpdatePerspectiveMenuItem();
            }
            catch (Exception exc)
            {
                ErrorManager.Report("ProjectBrowser:ShowPanorama", exc);
            }

            // The file details below run even when the viewer failed above. GetExtension returns
            // null only for a null path, and an empty string when there is no extension.
            string extension = Path.GetExtension(panoramaFile);
            if (extension != null)
            {
                this.ckl.Text = extension
                            .Replace(".", "")
                            .ToUpper(System.Globalization.CultureInfo.InvariantCulture);
            }

            this.ckt.Text = Path.GetFileName(panoramaFile);
            // For panoramas ckj is enabled, while ShowVideo disables it. ckn is cleared and
            // disabled for both kinds.
            this.ckj.Enabled = true;
            this.ckn.Enabled = false;
            this.ckn.Text = "";
            this.ckm.Text = File.GetLastWriteTime(panoramaFile).ToShortDateString();

            FileInfo fi = new FileInfo(panoramaFile);
            this.ckv.Text = ToFileSizeString(fi.Length);

        }


        /// <summary>
        /// Converts a file size from bytes to human readable format
        /// </summary>
        /// <param name="source">Byte</param>
        /// <returns>Human readable file size format</returns>
        public static string ToFileSizeString(Int64 source)
        {
            const Double kilo = 1024;
            const Double mega = 1024 * kilo;
            const Double giga = 1024 * mega;

            Double d = Convert.ToDouble(source);

            // Thresholds are in powers of 1024: 500 gives "500 Bytes", 1536 gives "1.5 KB" and
            // 1048576 gives "1 MB". ToString uses the current culture, so the decimal separator
            // follows the user's locale.
            if (d >= Math.Pow(kilo, 3))
                return Math.Round((d / giga), 2).ToString() + " GB";
            if (d >= Math.Pow(kilo, 2))
                return Math.Round((d / mega), 2).ToString() + " MB";
            if (d >= kilo)
                return Math.Round((d / kilo), 2).ToString() + " KB";

            return d + " Bytes";
        }




        private void ShowVideo(string video)
        {
            this.ckl.Text = Path.GetExtension(video)
                            .Replace(".", "")
                            .ToUpper(System.Globalization.CultureInfo.InvariantCulture);
            this.ckt.Text = Path.GetFileName(video);

            this.ckj.Enabled = false;
            this.ckn.Enabled = false;
            this.ckn.Text = "";

            this.ckm.Text = File.GetLastWriteTime(video).ToShortDateString();

            FileInfo fi = new FileInfo(video);
            this.ckv.Text = ToFileSizeString(fi.Length);




            try
            {
                // Docking to fill and bringing the player to the front must happen before playback
                // so the video covers the preview area.
                this.chx.Dock = DockStyle.Fill;
                this.chx.BringToFront();
                this.chx.ShowVideo(video);
            }
            catch (Exception ex)
            {
                ErrorManager.Report("ProjectBrowserForm::ShowVideo", ex.Message, true, true, "");
                // If playback fails, the player is stopped so it does not stay half-started.
                this.chx.StopPlayer();
            }
        }

        private void ResetMoviePlayer()
        {
            try
            {
                this.chx.StopPlayer();
                this.chx.Dock = DockStyle.None;
                // The player is not hidden. It is undocked and moved far outside the visible area.
                this.chx.Location = new Point(10000, 10000);
            }
            catch (Exception ex)
            {
                ErrorManager.Report("ProjectBrowserForm::ResetMoviePlayer", "ResetMoviePlayer Failed", ex, "", true);
            }
        }

        /// <summary>
        /// Enables or disables the operation buttons.
        /// </summary>
        /// <param name="enable">True =enable button else disables it.</param>
        private void EnableProjectsBrowseOperationButtons(bool enable)
        {
            // Any disabled state or empty selection turns off every operation button and returns
            // early.
            if (!enable || this.cjn.SelectedItem == null || this.cjn.SelectedItems.Count == 0)
            {
                this.cjk.Enabled = false;
                this.cju.Enabled = false;
                this.cka.Enabled = false;
                this.cjz.Enabled = false;
                this.ckd.Enabled = false;
                this.cjj.Enabled = false;
                this.clb.Enabled = false;
                this.cke.Enabled = false;
                this.clc.Enabled = false;

                return;
            }

            bool oneItemSelect = (this.cjn.SelectedItems.Count == 1);
            // The picture check uses SelectedItem only, so with several items selected the other
            // items do not affect these buttons.
            bool isPicture = MediaDataProcessor.IsPicture(((ListViewItem)this.cjn.SelectedItem).Tag.ToString());

            this.cjk.Enabled = isPicture;
            this.cju.Enabled = true;
            this.cka.Enabled = true;
            this.clb.Enabled = true;
            
            // For the customers checked here, clb is allowed only for a single item. The count
            // branches below then set clb again.
            if(PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivalia() || PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsPelvabex())
            {
                this.clb.Enabled = oneItemSelect;
            }         

            this.cjz.Enabled = true;
            this.ckd.Enabled = isPicture;
            // cix and cjf work on one item only, whatever the customer.
            this.cix.Enabled = oneItemSelect;
            this.cjf.Enabled = oneItemSelect;

            this.cjj.Enabled = true;
            this.cke.Enabled = isPicture;

            if (this.cjn.SelectedItems.Count == 0)
            {

                this.clb.Enabled = false;
                this.clc.Enabled = false;

            }
            else if (this.cjn.SelectedItems.Count == 1)
            {
                string strFileName = ((ListViewItem)this.cjn.SelectedItem).Tag.ToString();
              
                this.clb.Enabled = true;
                // Only a single video enables clc.
                this.clc.Enabled = MediaDataProcessor.IsVideo(strFileName);
            }
            else if (this.cjn.SelectedItems.Count > 1)
            {
                
                this.clc.Enabled = false;
                this.clb.Enabled = true;
                if (PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivalia() || PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsPelvabex())
                {
                    this.clb.Enabled = false;
                }
            }
        }

        private void lstvwMedia_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With no selection the buttons are disabled and the cursor reverts to the default
            // arrow.
            if (this.cjn.SelectedItem == null || this.cjn.SelectedItems.Count == 0)
            {
                EnableProjectsBrowseOperationButtons(false);
                this.cjm.Cursor = Cursors.Arrow;
                return;
            }

            // File details and the project match are updated only for exactly one selected item. A
            // multi-selection keeps the details of the earlier item.
            if (this.cjn.SelectedItems.Count == 1)
            {

                EnableProjectsBrowseOperationButtons(true);
                this.cjm.Cursor = Priteza.Framework.Get.SkinManager.GetCursorById("goInside.cur");
                string filePath = ((ListViewItem)this.cjn.SelectedItem).Tag.ToString();
                ShowMediaFileInformation(filePath);
                SelectedFile(filePath);
            }

            if (PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivalia() || PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsPelvabex())
            {
                //Only allow to open one item 
                this.clb.Enabled = this.cjn.SelectedItems.Count == 1;
            }
        }

        private void SelectedFile(string filePath)
        {
            // LastIndexOf is used so that a folder higher up the path with the same name does not
            // decide the project folder.
            int startIndexPicture = filePath.LastIndexOf(@"\Pictures\");
            int startIndexVideos = filePath.LastIndexOf(@"\Video\");
            int startIndexPanoramas = filePath.LastIndexOf(@"\Panoramas\");

            if (startIndexPicture == -1 && startIndexVideos == -1 && startIndexPanoramas == -1)
            {
                return;
            }

            // Math.Max picks whichever media folder marker was found; missing markers give -1 and
            // are never chosen. For "C:\P\Proj1\Pictures\a.jpg" the substring is "C:\P\Proj1", the
            // appended "\" makes it "C:\P\Proj1\", and GetDirectoryName turns that back into
            // "C:\P\Proj1" without a trailing separator.
            string projectFolder = filePath.Substring(0, Math.Max(startIndexPicture, Math.Max(startIndexVideos, startIndexPanoramas))) + @"\";
            projectFolder = Path.GetDirectoryName(projectFolder);

            this.cis.SelectedItems.Clear();
            foreach (ImageListViewItem item in cis.Items)
            {
                ProjectRecord record = (ProjectRecord)item.Tag;
                // Normalised the same way as projectFolder, so a record folder stored with or
                // without a trailing "\" still compares equal.
                string projectfolderOfRecord = Path.GetDirectoryName(record.ProjectFolder + @"\");
                if (projectfolderOfRecord == projectFolder)
                {
                    item.Selected = true;
                    this.ckq.Text = record.Name;
                    this.cks.Image = ImageUtil.FitImageToScale(record.PreviewImage, cks.ClientSize);
                    break;
                }
            }
        }



        private void EnableProjectMetaDataFields(bool shouldEnable)
        {
            if (!shouldEnable)
            {
                this.cks.Image = null;
                this.ckm.Text = string.Empty;
                this.ckn.Text = string.Empty;
                this.ckt.Text = string.Empty;
                this.ckq.Text = string.Empty;
                this.ckl.Text = string.Empty;
            }

            foreach (Control control in this.cki.Controls)
            {
                control.Enabled = shouldEnable;
            }

            this.cko.Enabled = shouldEnable;
        }

        private void pictureBoxPreview_Click(object sender, EventArgs e)
        {
            if (this.cjn.SelectedItem == null || this.cjn.SelectedItems.Count != 1)
                return;

            string path = ((ListViewItem)this.cjn.SelectedItem).Tag.ToString();
            string extension = Path.GetExtension(path);

            // The extension is lower-cased with the invariant culture, so ".JPG" also matches.
            // Other types do not open the full-screen view.
            string fileExtension = extension.ToLower(System.Globalization.CultureInfo.InvariantCulture);


            if (fileExtension == ".bmp"
                || fileExtension == ".jpg"
                || fileExtension == ".gif"
                || fileExtension == ".vipr"
                || fileExtension == ".avi"
                || fileExtension == ".mp4"
            )
            {
                OnFullScreen();
            }
        }

        private void pictureBoxProject_Click(object sender, EventArgs e)
        {            
            OnFullScreen();
        }

        /// <summary>
        /// Shows full screen view
        /// </summary>
        private void OnFullScreen()
        {

            // The viewer receives every file in cif, not only the selection, and starts at the
            // selected file. The path is empty when nothing is selected.
            if (this.cjn.Items.Count > 0)
            {
                string selectedItemPath = "";
                if (this.cjn.SelectedItem != null)
                {
                    selectedItemPath = ((ListViewItem)this.cjn.SelectedItem).Tag.ToString();
                }

                ArrayList filePaths = new ArrayList();


                foreach (FileInfo fileInfo in this.cif)
                {
                    filePaths.Add(fileInfo.FullName);
                }

                SystemDialogController.Instance.MediaView.Init(filePaths, selectedItemPath, true);
                SystemDialogController.Instance.MediaView.ShowDialog(this);


                // After the viewer closes, the list and the details follow the file the user ended
                // on.
                string currentFilePath = SystemDialogController.Instance.MediaView.CurrentFileName;
                if (!String.IsNullOrEmpty(currentFilePath))
                {
                    this.cjn.SelectItemByFileName(currentFilePath);
                    this.cjn.EnsureVisibleSelected();
                    ShowMediaFileInformation(currentFilePath);
                }
            }
        }

        private void OnMediaContextMenuOpened(object sender, CancelEventArgs e)
        {
            // The menu is shared by several media lists, and SourceControl tells which list opened
            // it.
            var owner = (sender as ContextMenuStrip)?.SourceControl as ImageListViewProjectMedia;

            if (owner == null)
                return;

            bool HasSelectedAtLeastOneItem = owner.SelectedItems != null && owner.SelectedItems.Count > 0;
            // With no selection every entry is disabled and the type checks below are skipped.
            foreach (ToolStripItem item in this.cjy.Items)
            {
                item.Enabled = HasSelectedAtLeastOneItem;
            }
            if (!HasSelectedAtLeastOneItem)
                return;

            // The first selected item decides whether the entry counts as a picture or a video.
            string mediaPath = ((ListViewItem)owner.SelectedItems[0]).Tag.ToString();
            bool isPicture = MediaDataProcessor.IsPicture(mediaPath);

            this.ckf.Visible = owner.MediaTypes != MediaTypes.Video;
            this.ckc.Enabled = isPicture;
            this.ckf.Enabled = isPicture;

            this.G.Visible = !PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBraverexOrWelrirel();

            this.i.Visible = PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsDalvaza();

            this.clo.Visible = (!PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBraverexOrWelrirel() && MediaDataProcessor.IsVideo(mediaPath));

            if (PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivalia() || PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsPelvabex())
            {
                this.clo.Visible = false;
                this.cjz.Visible = false;
                this.ckf.Visible = false;
                this.ckb.Visible = false;

            }
            // Set after the visibility rules. For the customers checked below it is narrowed to
            // exactly one item in total.
            this.G.Enabled = MediaDataProcessor.IsPanorama(mediaPath) || MediaDataProcessor.IsPicture(mediaPath) || MediaDataProcessor.IsSupportedVideoToBublishPriteza360(mediaPath); 

            if (PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivalia() || PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsPelvabex())
            {
                if (this.cio.SelectedTab == this.cir)
                {
                    // The three lists on this tab are counted together, so one item selected in
                    // each still counts as three.
                    int countSelected = 0;
                    countSelected += this.chy.SelectedItems.Count;
                    countSelected += this.clm.SelectedItems.Count;
                    countSelected += this.chz.SelectedItems.Count;

                    G.Enabled = countSelected == 1;
                }
                else if (this.cio.SelectedTab == this.cjl)
                {
                    this.G.Enabled = this.cjn.SelectedItems != null && this.cjn.SelectedItems.Count == 1;
                }
            }
        }

        private void OnPrintImage(object sender, EventArgs e)
        {
            var owner = ((sender as ToolStripMenuItem)?.Owner as ContextMenuStrip)?.SourceControl as ImageListViewProjectMedia;
            if (owner == null)
                return;

            // Cast<string> throws if any Tag is not a string.
            List<string> filenames = owner.SelectedItems.Select(x => x.Tag).Cast<string>().ToList();

            MainPritezaOperations.PrintPhotos(filenames, "Priteza picture", "Priteza picture");             
        }


        private void OnPrintImages(object sender, EventArgs e)
        {
            List<string> filenames = this.cjn.SelectedItems.Select(x => x.Tag).Cast<string>().ToList();

            MainPritezaOperations.PrintPhotos(filenames, "Priteza picture", "Priteza picture");
        }

        private void OnSaveImageAs(object sender, EventArgs e)
        {
            var owner = ((sender as ToolStripMenuItem)?.Owner as ContextMenuStrip)?.SourceControl as ImageListViewProjectMedia;
            if (owner == null)
                return;

            List<string> filenames = owner.SelectedItems.Select(x => x.Tag).Cast<string>().ToList();

            ProjectMediaOperations.SaveMediaAs(this.cjl.Text, filenames);
        }

        private void OnPrintMedia(object sender, EventArgs e)
        {
            var owner = ((sender as ToolStripMenuItem)?.Owner as ContextMenuStrip)?.SourceControl as ImageListViewProjectMedia;
            if (owner == null)
                return;

            List<string> filenames = owner.SelectedItems.Select(x => x.Tag).Cast<string>().ToList();

            ProjectMediaOperations.PrintMedia(filenames);
        }

        private void OnDeleteVIL(object sender, EventArgs e)
        {
            // The main list wins when it is visible. Otherwise the list that opened the menu
            // supplies the paths.
            if (cjn.Visible)
            {
                this.OnDeleteMedia(this.cjn.MediaTypes, this.cjn.GetPathsFromSelectedItemTag());
            }
            else
            {
                var owner = ((sender as ToolStripMenuItem)?.Owner as ContextMenuStrip)?.SourceControl as ImageListViewProjectMedia;
                if (owner == null)
                    return;

                OnDeleteMedia(owner.MediaTypes, owner.GetPathsFromSelectedItemTag());
            }
        }

        private void OnPrintSelectedMedia(object sender, System.EventArgs e)
        {
            List<string> filenames = this.cjn.GetPathsFromSelectedItemTag();

            ProjectMediaOperations.PrintMedia(filenames);
        }

        private void OnSaveImagesAs(object sender, EventArgs e)
        {
            List<string> filenames = this.cjn.GetPathsFromSelectedItemTag();

            ProjectMediaOperations.SaveMediaAs(this.cjl.Text, filenames);
        }

        private void OnDeleteMedia(MediaTypes mediaTypes, List<string> mediaPaths)
        {
            try
            {
                // Will show a dialog box asking the user for verification or whether he wants 
                // to continue with the delete operation or cancel it.
                DialogResult result = PritezaMessageBox.Show(ControlsStrings.DO_YOU_WANT_TO_DELETE_SELECTED_FILES, PritezaMessageBoxTypes.YesAndNo);
                if (result == DialogResult.Yes)
                {
                    // Removes all items from the project media list. 
                    if (mediaTypes == MediaTypes.AllMedia)
                    {
                        this.cif.Clear();
                        this.cjm.Image = null;
                        this.chx.StopPlayer();
                    }

                    ProjectMediaOperations.DeleteMedia(mediaPaths);
                    // The view is reloaded only after a confirmed deletion. The dialog answer No
                    // leaves everything unchanged.
                    this.LoadReferenceViewInformation(mediaTypes);
                }
            }
            catch (Exception exc)
            {
                ErrorManager.Report("ProjectBrowserForm:OnDeleteMedia", "ProjectBrowserForm", exc, "", true);
            }
        }

        /// <summary>
        /// Loads the reference view information.
        /// </summary>
        /// <param name="mediaTypes">The media types.</param>
        private void LoadReferenceViewInformation(MediaTypes mediaTypes)
        {
            // The Picture, Video and Panorama cases read cis.SelectedItems[0], so a project must
            // be selected. Any other value does nothing.
            switch (mediaTypes)
            {
                default:
                    // do nothing
                    break;
                // all
                case MediaTypes.AllMedia:
                    // cie is cleared before the full reload.
                    cie = false;
                    LoadProjectMediaInformation();
                    break;
                // list of images
                case MediaTypes.Picture:
                    LoadListImages(((ProjectRecord)((ListViewItem)cis.SelectedItems[0]).Tag).ProjectFolder);
                    break;
                // list of videos
                case MediaTypes.Video:
                    LoadListVideos(((ProjectRecord)((ListViewItem)cis.SelectedItems[0]).Tag).ProjectFolder);
                    break;
                //Panorama image
                case MediaTypes.Panorama:
                    LoadListPanoramaImages(((ProjectRecord)((ListViewItem)cis.SelectedItems[0]).Tag).ProjectFolder);
                    break;
            }
        }

        private void OnClickAddWatermarkToImage(object sender, EventArgs e)
        {
            List<string> mediaPaths = this.cjn.GetPathsFromSelectedItemTag();
            string processedPath = AddWatermarkToItems(MediaTypes.AllMedia, mediaPaths);
            this.cjn.SelectListItemByTag(processedPath);
            ShowMediaFile(processedPath);
        }

        private void OnButtonDirectUploadtBriraLixscenter(object sender, System.EventArgs e)
        {
            if (this.cjn.SelectedItems.Count > 0)
            {
                List<string> mediaPaths = this.cjn.GetPathsFromSelectedItemTag();
                SystemDialogController.Instance.DirectUploadingToBriraLixCenterForm.MediaFiles = mediaPaths;
                SystemDialogController.Instance.DirectUploadingToBriraLixCenterForm.ShowDialog(this);

            }
        }

        private void OnAddWatermarkToSelectedMedia(object sender, EventArgs e)
        {
            var owner = ((sender as ToolStripMenuItem)?.Owner as ContextMenuStrip)?.SourceControl as ImageListViewProjectMedia;
            if (owner == null)
                return;

            List<string> mediaPaths = owner.GetPathsFromSelectedItemTag();
            string processedPath = AddWatermarkToItems(owner.MediaTypes, mediaPaths);
            owner.SelectListItemByTag(processedPath);
        }

        private string AddWatermarkToItems(MediaTypes mediaTypes, List<string> mediaPaths)
        {
            // Only the first processed path is returned, and callers select and show that one. If
            // nothing was processed the result is empty and the view is not reloaded.
            List<String> processedItems = ProjectMediaOperations.ProcessItemsToAddWatermark(mediaPaths);
            if (processedItems == null || processedItems.Count == 0)
                return string.Empty;

            this.LoadReferenceViewInformation(mediaTypes);
            return processedItems[0];
        }

        private void addPrintLinkAsQRCodeOnMediaContextMenu(object sender, System.EventArgs e)
        {
            var owner = ((sender as ToolStripMenuItem)?.Owner as ContextMenuStrip)?.SourceControl as ImageListViewProjectMedia;
            if (owner == null)
                return;

            // This assumes SelectedItem is set whenever the menu item could be clicked.
            string filePath = ((ListViewItem)owner.SelectedItem).Tag.ToString();

            if (!string.IsNullOrEmpty(filePath) && MediaDataProcessor.IsVideo(filePath))
            {
                PrintLinkAsQR(filePath);
            }
        }

        private void OnViewPerspectiveImage(object sender, System.EventArgs e)
        {
            // Items from all three lists on the tab are collected into one collection.
            ImageListViewItemCollection selectedItems = new ImageListViewItemCollection();

            if (this.cio.SelectedTab == this.cir)
            {
                if (this.clm.SelectedItems.Count > 0)
                {
                    selectedItems.AddRange(this.clm.SelectedItems);
                }

                if (this.chy.SelectedItems.Count > 0)
                {
                    selectedItems.AddRange(this.chy.SelectedItems);
                }

                if (this.chz.SelectedItems.Count > 0)
                {
                    selectedItems.AddRange(this.chz.SelectedItems);
                }

            }
            else if (this.cio.SelectedTab == this.cjl)
            {
                selectedItems.AddRange(this.cjn.SelectedItems);
            }

            ViewPanoramImageOfSelectedItems(selectedItems);
        }

        private void OnClickSaveAs(object sender, EventArgs e)
        {
            SaveFileAs(false);
        }

        private void OnClickSaveAsToCustomerProfil(object sender, System.EventArgs e)
        {
            SaveFileAs(true);
        }

        /// <summary>
        /// Opens a fileDialog for saving a project as zip file.
        /// </summary>  
        private void SaveFileAs(bool isSgiFile)
        {
            // Export works on exactly one selected project. Otherwise nothing happens.
            if (this.cis.SelectedItems.Count == 1)
            {

                System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();

                saveFileDialog.Filter = ZipFileFilter;
                saveFileDialog.DefaultExt = ZipExtension;


                ProjectRecord projectRecord = ((ListViewItem)this.cis.SelectedItems[0]).Tag as ProjectRecord;

                if (projectRecord != null)
                {
                    saveFileDialog.FileName = projectRecord.Name;
                }

                if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
                {
                    // The form is repainted after the dialog closes so the area it covered is
                    // redrawn before the export runs.
                    this.Update();

                    // The record is read again after the dialog rather than reusing projectRecord,
                    // which may be null when the Tag has another type.
                    ProjectRecord record = (ProjectRecord)((ListViewItem)this.cis.SelectedItems[0]).Tag;
                    MainPritezaOperations.ExportProjectToFile(saveFileDialog.FileName, record.ProjectFolder, isSgiFile);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // cik is disposed only on an explicit dispose, not during finalization.
            if (disposing && cik != null)
            {
                cik.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
#endif
