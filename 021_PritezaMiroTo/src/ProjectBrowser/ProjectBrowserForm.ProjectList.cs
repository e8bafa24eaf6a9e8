#if OTHER_VERSION // another version of the form (its own control names); this version is ProjectBrowserForm.cs
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Forms;

using Google.Apis.YouTube.v3.Data;
using Google.Apis.YouTube.v3;

using Priteza.Datamodel.Document;
using Priteza.Framework;
using Priteza.Framework.Document;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.MiroTo.BasketBrowser;
using Priteza.MiroTo.ListBrowser;
using Priteza.MiroTo.OnlineServices;
using Priteza.Framework.Util;
using Image = System.Drawing.Image;
using Application = System.Windows.Forms.Application;
using System.Windows.Forms.Integration;

namespace Priteza.MiroTo.ProjectBrowser {
	public partial class ProjectBrowserForm : PritezaDialog {

		#region SetProjectList
		/// <summary>
		/// Rebuilds the project list from l. n says whether to sort it first, by the module's
		/// current sort mode. p says the list is a search result; when p is false the search box is
		/// cleared first, so a plain folder listing never shows alongside stale search text. The
		/// list passed in is kept as the current list in cig.
		/// </summary>
		private void SetProjectList(List<ProjectRecord> l,bool n, bool p)
		{
				if(!p) 
				{
					ClearSearchText();
				}
				// On an empty list the view and the page tabs are cleared and the method returns
				// early. In that case the panel state is not updated here, so callers that need
				// the empty-state panel must call SetStateProjectsPanel themselves.
				if(l.Count==0) 
				{
					cis.BeginUpdate();
					cis.Clear();
					cis.EndUpdate();
					cis.Refresh();
					cmf.TabPages.Clear();
					cig = l;
					return;
				}
				if(n) 
				{
					if(ModuleProperties.Instance.ProjectsSortMode==ProjectListSortModes.ByDate) 
					{
						// l is sorted in place. Because cig keeps the same instance, the caller's
						// list is reordered too.
						l.Sort(new ProjectsByDateComparer());
					}
					else 
					{
						// Sorting by name uses culture-sensitive string.Compare, so the order
						// follows the current UI culture rather than ordinal character codes.
						l.Sort(new Comparison<ProjectRecord>((first,second) => string.Compare(first.Name,second.Name)));
					}
				}
				// cig must be assigned before cmi runs, because cmi fills the page and
				// ConfigureSortButton later re-sorts this same list.
				cig = l;
				cmi(true, 0);
				// The item for the open document can be selected only after the items have been
				// added by cmi.
				TrySelectItem();
				SetStateProjectsPanel(cis.Items.Count>0);
		}

		#endregion

		#region Properties
		private int CountProjectsToShowPerPage
		{
			get
			{
				return ModuleProperties.Instance.CountProjectsToShowPerPage;
			}
		}

		private bool IsFillingListView
		{
			get;
			set;
		}
		#endregion

		#region CreateProjectListViewItem
		/// <summary>
		/// Builds one list view item for a project and fills the detail columns. The order of the
		/// SubItems (name, address, phone, comment, last write date) must match the column order of
		/// the view. Most items are only created and returned; only the path with no customer info
		/// adds the item to cis itself.
		/// </summary>
		private ImageListViewItem CreateProjectListViewItem(ProjectRecord l) 
		{
			string n = l.Name;
			// In date sort mode the large-icon caption gets a second line with the last write
			// time. In Details view only the plain name is used, because the date has a column of
			// its own.
			if(ModuleProperties.Instance.ProjectsSortMode == ProjectListSortModes.ByDate) 
			{
				try {
                    n = l.Name+"\n"+l.LastWriteTime;
				}
				catch {
				}
			}
            string p = cis.ViewMode==ImageListViewMode.Details? l.Name: n;
            // The lock symbol is added only in Details view. The read-only check runs only when
            // that view is active.
            if (cis.ViewMode == ImageListViewMode.Details
						&& DocumentReadOnlyManager.CheckProjectIsReadOnly(l.ProjectFileName, false))
			{ 
				p=ProjectRecord.GetLockSymbol()+" "+p; 
			}
            ImageListViewItem q = new ProjectListViewItem(l, p);
			q.Tag = l;

			#region Add SubItems
            if (cis.ViewMode != ImageListViewMode.LargeIcon) {
				CustomerInfo r = null;
				try 
				{
                    // For network projects, customer info is read only from projects that are
                    // already loaded locally, so listing a network folder does not touch files
                    // that have not been fetched. When no info is read, the columns are left
                    // blank.
                    if (IsNetworkProject())
                    {
                        if(NetworkProjectOperation.IsLoadedProject(l))
						{
                            r = Serializer.LoadCustomerInfo(l.ProjectFileName);
						}
					}
					else 
					{
                        r = Serializer.LoadCustomerInfo(l.ProjectFileName);
					}
				}
				catch(Exception) 
				{
				}


                string pfn = l.ProjectFileName;
                // When the project file is missing, the date column is left empty instead of
                // showing the default DateTime.
                string lastDate = File.Exists(pfn) ? File.GetLastWriteTime(pfn).ToString() : string.Empty;

				// Without customer info, four empty cells keep the date in the fifth detail column
				// so it still lines up.
				if(r==null) 
				{
					string s = string.Empty;
					if(IsNetworkProject()) 
					{
						s = string.Empty;
					}
					((ListViewItem)q).SubItems.Add(s);
					((ListViewItem)q).SubItems.Add(s);
					((ListViewItem)q).SubItems.Add(s);
					((ListViewItem)q).SubItems.Add(s);

                    ((ListViewItem)q).SubItems.Add(lastDate);
                    
					// Only this path adds the item to cis before returning. The other paths leave
					// adding to the caller, so a change here must keep callers from adding an item
					// twice.
					cis.Items.Add(q);
					return q;
				}
				((ListViewItem)q).SubItems.Add(r.FirstName + " "+ r.LastName);
				((ListViewItem)q).SubItems.Add(GetCustomerAddress(r));
				((ListViewItem)q).SubItems.Add(r.PhoneNumber);
				((ListViewItem)q).SubItems.Add(r.Comment);

                ((ListViewItem)q).SubItems.Add(lastDate);
                
			}
			#endregion
			return q;
		}
		#endregion

		#region PagesTabControl_SelectedIndexChanged(object l, EventArgs n)
		/// <summary>
		/// While the list view is being filled, changing the tab index must not start a second page
		/// fill.
		/// </summary>
		private void PagesTabControl_SelectedIndexChanged(object l,EventArgs n) 
		{
            if (IsFillingListView)
            {
                return;
            }
			using(new WaitCursor()) {
				// SelectedIndex is -1 while the tab pages are being cleared or rebuilt, and there
				// is no page to show then.
				if(cmf.SelectedIndex!=-1) 
				{
					cmi(false,cmf.SelectedIndex);
				}
			}
		}
		#endregion

		#region TrySelectItem
		/// <summary>
		/// Выделяет проект, если проекта из списка редактируется
		/// </summary>

        void TrySelectItem()
        {
			// Selects the first item whose folder and name equal the open document's. Both
			// comparisons are case-sensitive, so a path that differs only in letter case is not
			// matched.
			Document doc = Get.Document;
            if(doc!=null) 
			{
				foreach(ImageListViewItem item in cis.Items) 
				{
					ProjectRecord pr = item.Tag as ProjectRecord;
					// A document whose FolderPath is null has never been saved to a folder and
					// cannot match any item.
					if(pr!=null && doc.FolderPath!=null
						&&doc.FolderPath.Equals(pr.ProjectFolder,StringComparison.InvariantCulture)
                        && doc.FileName.Equals(pr.Name, StringComparison.InvariantCulture)) 
					{
						((ListViewItem)item).Selected = true;
						break;
					}
				}
			}
        }

        #endregion

        #region GetCustomerAddress(CustomerInfo)
        /// <summary>
        /// Joins street, city, zip and country with spaces. A zip of "0" counts as empty. When
        /// every part is empty the result is "---"; blank middle parts can still leave double
        /// spaces inside the text.
        /// </summary>
        private static string GetCustomerAddress(CustomerInfo l) 
		{
            string p= l.PostalAddress.ZipPostalCode;
            if (p == "0") 
            {
                p="";
            }

            string n = l.PostalAddress.StreetAddress + " " + 
                       l.PostalAddress.City + " " + 
                       p + " " + 
                       l.PostalAddress.Country;
			n = n.Trim();

			if(n=="") 
			{
				return "---";
			}
			return n;
		}
		#endregion

		#region SetMediaDataByProject
		private void SetMediaDataByProject()
		{
            // Media panes show one project only. With no selection or several selected items, all
            // three panes are emptied.
            if (cis.SelectedItems == null || cis.SelectedItems.Count != 1)
            {
                chy.ClearItems();
                chz.ClearItems();
                clm.ClearItems();
                chy.Refresh();
                chz.Refresh();
                clm.Refresh();
                return;
            }

            ProjectRecord r = cis.SelectedItems[0].Tag as ProjectRecord;
			// Each media kind is read from a fixed subfolder of the project folder: Pictures,
			// Video and Panoramas.
			if(r!=null && !string.IsNullOrEmpty(r.ProjectFolder)) 
			{
				FillPictures(r.ProjectFolder);
				FillVideos(r.ProjectFolder);
				FillPanoramas(r.ProjectFolder);
			}
		}

		private void FillPictures(string l)
		{
			List<FileInfo> n = MediaDataProcessor.GetMediaFiles(Path.Combine(l, "Pictures"), string.Empty);
			chy.FillControl(n);
		}


		private void FillVideos(string l)
		{
			// The second argument differs only here (".jpg"). Its meaning depends on
			// MediaDataProcessor.GetMediaFiles.
			List<FileInfo> n = MediaDataProcessor.GetMediaFiles(Path.Combine(l, "Video"), ".jpg");
			chz.FillControl(n);
		}

		private void FillPanoramas(string l)
		{
            List<FileInfo> n = MediaDataProcessor.GetMediaFiles(Path.Combine(l, "Panoramas"), string.Empty);
			clm.FillControl(n);
		}
		#endregion

		#region FitPreviewImageToControlSize
		private void FitPreviewImageToControlSize()
		{
			// chv is null when no single project is selected. The preview image is then left as it
			// is, and the caller has already set it.
			if(chv==null)
				return;
			ckh.Image = Priteza.Framework.Util.ImageUtil.FitImageToScale(chv,ckh.ClientSize);
		}
		#endregion



		#region Init Buttons
		private void InitButtons() 
		{
            cjf.Visible = false;
            cjg.Visible = false;
			cix.Visible = false;
			// The hidden button's place is taken over by cjj, which closes the gap in the button
			// row.
			cjj.Location = cix.Location;
		}
		#endregion



		#region Get Customer Information
		/// <summary>
		/// Loads the customer info of the single selected project into chw. With any other
		/// selection count, chw keeps its old value. A missing file is thrown again with the
		/// localized message.
		/// </summary>
		private void LoadCustomerInformation() 
		{
			ProjectRecord l;
			if(cis.SelectedItems.Count==1) 
			{
				l = (ProjectRecord)cis.SelectedItems[0].Tag;
				try 
				{
                    chw = Serializer.LoadCustomerInfo(l.ProjectFileName);
				}
				catch(System.IO.FileNotFoundException) 
				{
					throw new System.IO.FileNotFoundException(ControlsStrings.UNABLE_TO_OPEN_PROJECT_FILE,l.ProjectFileName);
				}
			}
			else 
			{
				return;
			}
		}



		#endregion

        #region ShowButtons
        private void ShowButtons()
        {
			// The tab is added only when it is missing, so calling this repeatedly never adds it
			// twice. It is inserted at index 0 so that it stays the first tab.
			if(!cio.TabPages.Contains(cir)) {
				cio.TabPages.Insert(0,cir);
			}

			if(!cin.TabPages.Contains(cjh))
			{
				cin.TabPages.Add(cjh);
			}
            cio.SelectTab(cir);

            cit.Text = FrameworkStrings.OPEN;
        }
        #endregion

        #region HideButtons
        private void HideButtons()
        {
			// This is the reverse of ShowButtons. The fallback tabs are selected after the removal
			// because the removed tab may have been the selected one.
			if(cio.TabPages.Contains(cir)) 
			{
				cio.TabPages.Remove(cir);
			}
			if(cin.TabPages.Contains(cjh)) 
			{
				cin.TabPages.Remove(cjh);
			}
			cio.SelectTab(cjl);
            cin.SelectTab(ciq);
            
            
            cit.Text = FrameworkStrings.OK;
        }
        #endregion

        private bool IsOnlineProjectsSelected()
		{
			if(civ.IsSelectedOlineProjects()) {
				return true;
			}
			return false;
		}
		private bool IsCustomerProjectsSelected()
		{
			if(civ.IsSelectedCustomerProjects()) {
				return true;
			}
			return false;
		}

        #region ConfigureSortButton
        /// <summary>
        /// Saves the chosen sort mode to module properties, updates the two check items and the
        /// caption, then sorts and refills the current list again. The search state is kept, so
        /// search text is not cleared. Values other than ByDate and ByName change nothing, but the
        /// list is still refilled.
        /// </summary>
        private void ConfigureSortButton(ProjectListSortModes l)
        {
            if(l==ProjectListSortModes.ByDate) 
            {
                ModuleProperties.Instance.ProjectsSortMode = ProjectListSortModes.ByDate;
                cjt.Checked = true;
                cjs.Checked = false;
                cjq.Text = ControlsStrings.SORT+":\n"+ControlsStrings.DATE;
            }
            else if(l==ProjectListSortModes.ByName) 
            {
                ModuleProperties.Instance.ProjectsSortMode = ProjectListSortModes.ByName;
                cjt.Checked = false;
                cjs.Checked = true;
                cjq.Text = ControlsStrings.SORT+":\n"+ControlsStrings.NAME;
            }
			SetProjectList(cig,true,IsSearchActive());
		}
		#endregion

		private List<ProjectRecord> GetProjectsFromList() 
		{
			List<ProjectRecord> l = new List<ProjectRecord>();
			foreach(ListViewItem i in cis.Items) {
				if(i.Tag is ProjectRecord) {
					l.Add((ProjectRecord)i.Tag);
				}
			}
			return l;
		}
		#region ConfigureMediaSortButton
		private void ConfigureMediaSortButton(ProjectListSortModes l)
		{
			if(l==ProjectListSortModes.ByDate) 
			{
				ModuleProperties.Instance.MediaSortMode = ProjectListSortModes.ByDate;
				D.Checked = true;
				clf.Checked = false;
				cld.Text = ControlsStrings.SORT+":\n"+ControlsStrings.DATE;
			}
			else if(l==ProjectListSortModes.ByName) 
			{
				ModuleProperties.Instance.MediaSortMode = ProjectListSortModes.ByName;
				D.Checked = false;
				clf.Checked = true;
				cld.Text = ControlsStrings.SORT+":\n"+ControlsStrings.NAME;
			}
			// cie is reset before p9 runs again for the new media sort mode.
			cie = false;
			p9();
		}
		#endregion

		#region FillFolderMenu(ToolStripMenuItem l, TreeNode n)
		/// <summary>
		/// Recursively fills a menu from a folder tree. A node that has children gets a first
		/// "root" entry that opens the node itself, followed by a separator, and then one entry for
		/// each child. Every entry stores its folder in Tag and uses the cns handler.
		/// </summary>
		private void FillFolderMenu(ToolStripMenuItem l, TreeNode n)
		{
			#region Check Arguments
			if(n==null) return;
			#endregion
			if(n.Nodes.Count>0) 
			{   
                ToolStripMenuItem j = new AdvancedToolStripMenuItem(FrameworkStrings.ROOT);
			    j.Name = "rootMenuItem";
                j.AccessibleDescription = "ProjectBrowserForm";

				j.Tag = n.Tag;
				j.Click += cns;
				l.DropDownItems.Add(j);
				l.DropDownItems.Add(new ToolStripSeparator());
			}
			foreach(TreeNode node in n.Nodes) 
			{
                ToolStripMenuItem j = new AdvancedToolStripMenuItem(node.Text);
                j.Name = "nodeBrowserForm" + node.Text;
                j.AccessibleDescription = "ProjectBrowserForm";

				j.Tag = node.Tag;
				j.Click += cns;
				l.DropDownItems.Add(j);

				if(node.Nodes.Count>0) 
				{
					FillFolderMenu(j,node);
				}
			}
		}
		#endregion
	
        #region HideImageEditor
        private void HideImageEditor()
        {
            // Every call to the display wall is checked with Exist first, because these operations
            // are present only when that module is loaded. Calls are made only while the wall is
            // visible.
            string text3 = "void LivingWall::SetSelectetModeInToolBar(void)";
            if (Priteza.Framework.Get.OperationManager.Exist(text3))
            {
                bool isVisible = (bool)Priteza.Framework.Get.OperationManager.Execute("bool LivingWall::IsVisible(void)", null);
                if (!isVisible)
                {
                    return;
                }
                Priteza.Framework.Get.OperationManager.Execute(text3, new object[0]);
            }
        }
        #endregion

        #region ShowImage
        private void ShowImage(string l)
        {
            string text = "void LivingWall::ShowAmbientPicture(string, bool)";
            if (Priteza.Framework.Get.OperationManager.Exist(text))
            {
                bool isVisible = (bool)Priteza.Framework.Get.OperationManager.Execute("bool LivingWall::IsVisible(void)", null);
                if (isVisible)
                {
                    Priteza.Framework.Get.OperationManager.Execute(text, new object[]
					{
						l,
						true
					});
                }
            }
        }
        #endregion

        #region ShowVideo
        /// <summary>
        /// Returns true only when the wall took the video. On false the caller falls back to the
        /// built-in media viewer.
        /// </summary>
        private bool ShowVideo(string l)
        {
            string text = "void LivingWall::ShowVideo(string)";
            if (Priteza.Framework.Get.OperationManager.Exist(text))
            {
                bool isVisible = (bool)Priteza.Framework.Get.OperationManager.Execute("bool LivingWall::IsVisible(void)", null);
                if (!isVisible)
                {
                    return false;
                }
                Priteza.Framework.Get.OperationManager.Execute(text, new object[]
				{
					l
				});
                return true;
            }
            return false;
        }
        #endregion

        #region StopVideo
        private void StopVideo()
        {
            string text = "void LivingWall::StopPlayVideo(void)";
            if (Priteza.Framework.Get.OperationManager.Exist(text))
            {
                Priteza.Framework.Get.OperationManager.Execute(text, null);
            }
        }
        #endregion

        #region UploadOneProjectToWeb
        private void UploadOneProjectToWeb(string l)
        {
            Priteza360Helper.PublishOnTheWeb(this, new List<string>
			{
				l
			});
        }
        #endregion

        #region UploadMultipleProjectsToWeb
        private void UploadMultipleProjectsToWeb(ImageListViewItemCollection l)
        {
            Priteza360Helper.PublishOnTheWeb(this, l);
        }
        #endregion

        #region UploadProjectsToWeb
        /// <summary>
        /// Uploading accepts at most 50 projects at once. More than that shows an error and uploads
        /// nothing. A single project is passed by the string form of its Tag.
        /// </summary>
        private void UploadProjectsToWeb(ImageListViewItemCollection l)
        {
            if (l.Count == 0)
            {
                return;
            }
            using (new WaitCursor())
            {
                if (l.Count == 1)
                {
                    UploadOneProjectToWeb(l[0].Tag.ToString());
                    return;
                }
                if (l.Count > 1)
                {
                    if (l.Count > 50)
                    {
                        PritezaMessageBox.Show(string.Format(ControlsStrings.UPLOADING_COUNT_LIMIT, 50), PritezaMessageBoxTypes.Error, false, null);
                        return;
                    }
                    UploadMultipleProjectsToWeb(l);
                }
            }
        }
        #endregion

        #region IsNetworkProject
        private bool IsNetworkProject()
        {
            return civ.IsNetworkProject();
        }
        #endregion

        #region SelectAllItems
        private void SelectAllItems()
        {
            foreach (ImageListViewItem item in cis.Items)
            {
                ((ListViewItem)item).Selected = true;
            }
        }
        #endregion

        #region ShowInFolder
        private static void ShowInFolder(ImageListView l)
        {
            // Opens the folder that contains the first selected item's path in the Windows shell.
            // Nothing happens when the path has no directory part.
            string directoryName = Path.GetDirectoryName((l.SelectedItems[0]).Tag.ToString());
            if (!string.IsNullOrEmpty(directoryName))
            {
                Process.Start(directoryName);
            }
        }
        #endregion

        #region FindProjects
        /// <summary>
        /// Case-insensitive substring search on .vpr file names under the projects path and all its
        /// subfolders. Each hit becomes a record named after its containing folder, not after the
        /// file. Any IO error is reported and cuts the search short, so the result may be partial
        /// or empty.
        /// </summary>
        private List<ProjectRecord> FindProjects(string l)
        {
            List<ProjectRecord> n = new List<ProjectRecord>();
            try
            {
				List<FileInfo> first = new List<FileInfo>();
                FileInfo[] files = new DirectoryInfo(Get.PritezaSettings.ProjectsPath).GetFiles("*.vpr", SearchOption.AllDirectories);
                FileInfo[] array = files;
                foreach (FileInfo file in array)
                {
                    string text = Path.GetFileNameWithoutExtension(file.Name).ToLowerInvariant();
                    
                    if (text.ToLowerInvariant().Contains(l.ToLowerInvariant()))
                    { 
                        first.Add(file);
                    }
                }
                if (first.Count > 0)
                {
					foreach(FileInfo file in first) 
					{
						ProjectRecord projectRecord = new ProjectRecord(Path.GetFileName(file.DirectoryName));
						projectRecord.ProjectFolder = file.DirectoryName;
						n.Add(projectRecord);
					}
                }
            }
            catch (Exception exception)
            {
                Priteza.Framework.Diagnostics.ErrorManager.Report("ProjectBrowserForm::FindProjects", exception);
            }
            return n;
        }
        /// <summary>
        /// An empty search result clears the view and shows the empty-state panel in place of the
        /// list.
        /// </summary>
        private void ShowFoundProjects(List<ProjectRecord> l)
        {
            bool flag = l.Count > 0;
            if (flag)
            {
                SetProjectList(l, false, true);
            }
            else
            {
                cis.Clear();
            }
            SetStateProjectsPanel(flag);
        }
        #endregion

        #region SetStateProjectsPanel
        /// <summary>
        /// l says whether the list has items. When it does not, cmb fills the area on top of the
        /// list and the list is hidden.
        /// </summary>
        private void SetStateProjectsPanel(bool l)
        {
            cma.Font = Priteza.Framework.Get.SkinManager.GetDefaultFont(28f, cma.Font.Style);
			cmb.Visible = !l;
            cmb.Dock = DockStyle.Fill;
            cmb.BringToFront();
			cis.Visible = l;
        }
        #endregion

        #region IsSearchActive
        private bool IsSearchActive()
        {
            return !string.IsNullOrEmpty(clx.Text.Trim());
        }
		#endregion

		#region ClearSearchText
		private void ClearSearchText()
		{
			// cid is raised while the box is cleared from code, so a text-change handler can tell
			// this apart from typing by the user.
			cid = true;
			clx.Text = string.Empty;
			cid = false;
		}
		#endregion

		#region Host_GotFocus(object sender, System.EventArgs e)
		/// <summary>
		/// Focus is passed on once, to whichever control was flagged, and then both flags are
		/// reset. If both flags are set, cij gets focus last.
		/// </summary>
		private void Host_GotFocus(object sender, System.EventArgs e)
		{
			if(cia) 
			{
				cii.Focus();
			}
			if(cib) 
			{
				cij.Focus();
			}
			cib = false;
			cia = false;
		}
		#endregion






		#region ProjectsListView_SelectedIndexChanged(object sender, System.EventArgs e) 
		private void ProjectsListView_SelectedIndexChanged(object sender, System.EventArgs e) 
		{

            using(new WaitCursor()) {
                // With exactly one item selected, its preview and buttons are shown. With none or
                // several selected, the preview is cleared.
                if (cis.SelectedItems.Count == 1) {
                    ProjectRecord r = (ProjectRecord)cis.SelectedItems[0].Tag;

                    chv = r.PreviewImage;
                    cjf.Enabled = true;

                    if (cio.SelectedTab == cir) {
                        cjj.Enabled = true;

                        cjk.Visible = false;
                        cju.Visible = false;
                        ckd.Visible = false;
                        cke.Visible = false;

                        cix.Enabled = true;
                        
                    }
                    else {
                        cov(true);
                    }
                }
                else {
                    chv = null;

                    cjf.Enabled = false;

                    cjj.Enabled = true;

                    cix.Enabled = false;
                }

				clb.Enabled = cis.SelectedItems.Count>0;
				// For these two customer ids, the button is enabled only when exactly one item is
				// selected, not when several are.
				if(Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivalia() || Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsPelvabex()) 
				{
					clb.Enabled = cis.SelectedItems.Count==1;
				}
				cjj.Enabled = cis.SelectedItems.Count>0;
				cje.Enabled = true;
				F.Enabled = cis.SelectedItems.Count>0;

                if (cio.SelectedTab == cir) {
					SetMediaDataByProject();
                }
                // The raw preview is set first and then replaced by a scaled copy. When chv is
                // null, this line alone clears the image.
                ckh.Image = chv;
				FitPreviewImageToControlSize();
			}
		}
		#endregion


        #region RightSplitter_SplitterMoved(object sender, EventArgs e)
        private void RightSplitter_SplitterMoved(object sender, EventArgs e)
        {
            FitPreviewImageToControlSize();
        }
        #endregion




        #region ProjectSplitter_SplitterMoved(object sender, SplitterEventArgs e)
        private void ProjectSplitter_SplitterMoved(object sender, SplitterEventArgs e)
        {
			FitPreviewImageToControlSize();
            ModuleProperties.Instance.SplitterProjectFoldersPosition = cji.SplitPosition;            
        }
        #endregion

        #region SplitterLeftRight_SplitterMoved(object sender, SplitterEventArgs e)
        private void SplitterLeftRight_SplitterMoved(object sender, SplitterEventArgs e)
        {
            FitPreviewImageToControlSize();
            ModuleProperties.Instance.SplitterLeftRightPosition = cip.SplitPosition;

            // The tab header width follows the splitter, so the tab headers fill the left pane.
            cin.ItemSize = new System.Drawing.Size(cip.SplitPosition, cin.ItemSize.Height);
        }
        #endregion




        #region CoustomerInfo_ClickHandler(object sender, System.EventArgs e)
        private void CoustomerInfo_ClickHandler(object sender, System.EventArgs e)
        {
            if (cis.SelectedItems.Count == 1)
            {
                LoadCustomerInformation();
                ProjectRecord r = (ProjectRecord)cis.SelectedItems[0].Tag;
                CustomerInfoDialog customerInfoDialog = SystemDialogController.Instance.CustomerInfoDialog;
                customerInfoDialog.Initialize(false, chw, r.ProjectFileName);
                customerInfoDialog.ShowDialog();
            }
            else
            {
                cjf.Enabled = false;
                cje.Enabled = false;
            }
        }
        #endregion

        #region ClearProjectSearchLine_ClickHandler(object sender, System.EventArgs e)
        private void ClearProjectSearchLine_ClickHandler(object sender, System.EventArgs e)
        {
            // In Media mode the second tab returns to the first one. Otherwise the active tab's
            // list is reloaded: the folder tree for the first tab, recent projects for the second.
            if (BrowserMode == ProjectBrowserModes.Media && cin.SelectedTab == cjh)
            {
                cin.SelectedTab = ciq;
            }
            else if (cin.SelectedTab == ciq)
            {
                civ.FillTreeViewProjectFolders(false);
                civ.SelectFolderByName(CurrentProjectsFolderName, DocumentManager.CurrentFolderOfProjects, false);
            }
            else if (cin.SelectedTab == cjh)
            {
                SetProjectList(Get.DocumentManager.RecentProjects.GetRecords(), false, false);
            }
        }
        #endregion

        #region ProjectList_SelectedIndexChanged(object sender, EventArgs e)
        private void ProjectList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cis.SelectedItems.Count != 1)
            {
                return;
            }
            if (cis.SelectedItem != null)
            {
                Q(sender,e);
            }
        }
        #endregion

        #region ViewPictureMenuItem_Click(object sender, System.EventArgs e)
        private void ViewPictureMenuItem_Click(object sender, System.EventArgs e)
        {
            if (chy.SelectedItem == null)
            {
                return;
            }
            // The pictures of the whole project are passed, and the viewer starts at the selected
            // picture so it can page through the rest.
            ProjectRecord projectRecord = cis.SelectedItems[0].Tag as ProjectRecord;
            if (projectRecord == null || string.IsNullOrEmpty(projectRecord.ProjectFolder))
            {
                return;
            }

            System.Collections.ArrayList list = new System.Collections.ArrayList();
            List<FileInfo> mediaFiles = MediaDataProcessor.GetMediaFiles(Path.Combine(projectRecord.ProjectFolder, "Pictures"), string.Empty);
            foreach (FileInfo item in mediaFiles)
            {
                list.Add(item.FullName);
            }
            SystemDialogController.Instance.MediaView.Init(list, chy.SelectedItem.Tag.ToString(), true);
            SystemDialogController.Instance.MediaView.fao(this);
        }

        #endregion

        #region ShowOnBillboardToolStripMenuItem_Click(object sender, System.EventArgs e)
        private void ShowOnBillboardToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            if (chy.SelectedItem != null)
            {
                ShowImage(chy.SelectedItem.Tag.ToString());
            }
        }
        #endregion

        #region PlayInMediaPlayerMenuItem_Click(object sender, System.EventArgs e)
        private void PlayInMediaPlayerMenuItem_Click(object sender, System.EventArgs e)
        {
            if (chz.SelectedItem == null)
            {
                return;
            }
            ProjectRecord projectRecord = cis.SelectedItems[0].Tag as ProjectRecord;
            if (projectRecord == null || string.IsNullOrEmpty(projectRecord.ProjectFolder))
            {
                return;
            }

            string text = chz.SelectedItem.Tag.ToString();
            // The display wall has first choice. Only when it declines is the built-in viewer
            // opened with the video files of the project.
            if (ShowVideo(text))
            {
                return;
            }

            System.Collections.ArrayList list = new System.Collections.ArrayList();
            List<FileInfo> mediaFiles = MediaDataProcessor.GetMediaFiles(Path.Combine(projectRecord.ProjectFolder, "Video"), string.Empty);
            foreach (FileInfo item in mediaFiles)
            {
                if (MediaDataProcessor.IsVideo(item.FullName))
                {
                    list.Add(item.FullName);
                }
            }
            SystemDialogController.Instance.MediaView.Init(list, chz.SelectedItem.Tag.ToString(), true);
            SystemDialogController.Instance.MediaView.fao(this);
        }
        #endregion

    }
}
#endif
