/*
 * A library dialog built on SelectionDialogEx browses custom mural files with extension "vcm"
 * under the configured murals path, shows editable details for the selected item, and offers a
 * context menu to import, delete, export, publish or add the item to a selection basket. When the
 * selection moves or the dialog forms its result, details edited in the details control are
 * written back to the file if they differ from those loaded. Import, export, basket and publish
 * actions convert between exchange files and stored vcm group objects, loading the selected object
 * from disk each time. Dragging a single item hands its jpg thumbnail and relative file name to
 * the drag-drop helper.
 */
using System;
using System.Windows.Forms;
using System.Collections.Specialized;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Document;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Util;
using System.IO;
using System.Globalization;
using Priteza.Datamodel.Details;
using System.Collections.Generic;
using Priteza.Framework.UI;
using Priteza.Datamodel.Document.Basket;

namespace Priteza.Framework.Forms
{
	/// <summary>
	/// Zusammenfassung für SelectCustomMuralDialog.
	/// </summary>
	public class SelectCustomMuralDialog : SelectionDialogEx, IGlobalDragDrop
	{
		#region Vars

		private System.ComponentModel.Container components = null;
		private ContextMenuStrip m_contextMenuCustomMural;
		private ToolStripMenuItem m_menuItemDeleteCustomMural;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem m_menuItemExportToPritezaFiles;
		private ToolStripMenuItem m_menuItemAddToBasket;
		private ToolStripMenuItem m_menuItemImportFromFile;
		private ToolStripMenuItem m_menuItemPublishToPriteZa360;
		/// <summary>
		/// Relative name of the item whose details are shown, or null when nothing is selected; it
		/// is the save target when the selection moves away.
		/// </summary>
		private string m_currentFileName = null;
		/// <summary>
		/// Details as loaded from disk, kept as the baseline to decide whether the control's edited
		/// details must be saved.
		/// </summary>
		private Priteza.Datamodel.Details.CustomMuralDetails m_currentDetails = null;
		private CustomMuralDetailsControl m_detailsControl = new CustomMuralDetailsControl();

		#endregion Vars


		#region Constuction

		/// <summary>
		/// The default constructor.
		/// </summary>
		public SelectCustomMuralDialog()
		{
			InitializeComponent();

			// Hands the details control to the base dialog, which places it and reports its
			// existence through ExistDetailsControl.
			SetDetailsControl(m_detailsControl);
		}


		protected override void InitSkinResources()
		{
			base.InitSkinResources ();

			// The delete icon is taken at 16 px and the others at 32 px, converted to bitmaps for
			// the menu items.
			m_menuItemDeleteCustomMural.Image = Get.SkinManager.GetIconById(@"\Menu\delete_small.ico", 16).ToBitmap();
			m_menuItemExportToPritezaFiles.Image = Get.SkinManager.GetIconById(@"\Menu\Export.ico", 32).ToBitmap();
			m_menuItemImportFromFile.Image = Get.SkinManager.GetIconById(@"\Menu\AddPage.ico", 32).ToBitmap();
			m_menuItemPublishToPriteZa360.Image = Get.SkinManager.GetIconById(@"\Menu\PriteZa360.ico", 32).ToBitmap();
			m_menuItemAddToBasket.Image = Get.SkinManager.GetIconById(@"\Menu\AddToBasket.ico", 32).ToBitmap();

			Priteza.Framework.Skin.Controls.AdvancedMenu.ContextMenuRenderer.SetContextMenuStyle(m_contextMenuCustomMural);
		}


		/// <summary>
		/// Clean up.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}


		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectCustomMuralDialog));
			this.m_contextMenuCustomMural = new System.Windows.Forms.ContextMenuStrip();
			this.m_menuItemDeleteCustomMural = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
			this.m_menuItemAddToBasket = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.m_menuItemExportToPritezaFiles = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
			this.m_menuItemImportFromFile = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
			this.m_menuItemPublishToPriteZa360 = new Priteza.Framework.UI.AdvancedToolStripMenuItem();
			this.SuspendLayout();
			// 
			// m_listView
			// 
			this.m_listView.ContextMenuStrip = this.m_contextMenuCustomMural;
			this.m_listView.LoadingImg = ((System.Drawing.Image)(resources.GetObject("m_listView.LoadingImg")));
			this.m_listView.Location = new System.Drawing.Point(320, 16);
			this.m_listView.Size = new System.Drawing.Size(1276, 786);
			// 
			// m_foldersTreeControl
			// 
			this.m_foldersTreeControl.ImageSize = new System.Drawing.Size(100, 100);
			this.m_foldersTreeControl.Location = new System.Drawing.Point(16, 16);
			this.m_foldersTreeControl.Size = new System.Drawing.Size(300, 942);
			// 
			// m_splitter
			// 
			this.m_splitter.Location = new System.Drawing.Point(316, 16);
			this.m_splitter.Size = new System.Drawing.Size(2, 942);
			// 
			// m_contextMenuCustomMural
			// 
			this.m_contextMenuCustomMural.Name = "m_contextMenuCustomMural";
			this.m_contextMenuCustomMural.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menuItemImportFromFile,
            this.m_menuItemDeleteCustomMural,
            this.m_menuItemAddToBasket,
            this.toolStripSeparator1,
            this.m_menuItemExportToPritezaFiles,
            this.m_menuItemPublishToPriteZa360});
			this.m_contextMenuCustomMural.Opening += new System.ComponentModel.CancelEventHandler(this.OnContextMenuOpening);
			// 
			// m_menuItemImportFromFile
            // 
            this.m_menuItemImportFromFile.Name = "m_menuItemImportFromFile";
			this.m_menuItemImportFromFile.Text = "Import from file ...";
			this.m_menuItemImportFromFile.Click += new System.EventHandler(this.OnMenuItemImportFromFileClick);
			// 
			// m_menuItemDeleteCustomMural
			// 
			this.m_menuItemDeleteCustomMural.ShortcutKeys = System.Windows.Forms.Keys.Delete;
			this.m_menuItemDeleteCustomMural.Name = "m_menuItemDeleteCustomMural";
			this.m_menuItemDeleteCustomMural.Text = "Delete";
			this.m_menuItemDeleteCustomMural.Click += new System.EventHandler(this.OnMenuItemDeleteClick);
			// 
			// m_menuItemAddToBasket
			// 
			this.m_menuItemAddToBasket.Name = "m_menuItemAddToBasket";
			this.m_menuItemAddToBasket.Text = "Add to Basket";
			this.m_menuItemAddToBasket.Visible = false;
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Text = "-";
			// 
			// m_menuItemExportToPritezaFiles
			// 
			this.m_menuItemExportToPritezaFiles.Name = "m_menuItemExportToPritezaFiles";
			this.m_menuItemExportToPritezaFiles.Text = "Export to file ...";
			this.m_menuItemExportToPritezaFiles.Click += new System.EventHandler(this.OnMenuItemExportClick);
			// 
			// m_menuItemPublishToPriteZa360
			// 
			this.m_menuItemPublishToPriteZa360.Name = "m_menuItemPublishToPriteZa360";
			this.m_menuItemPublishToPriteZa360.Text = "Publish to PriteZa360 ...";
			this.m_menuItemPublishToPriteZa360.Click += new System.EventHandler(this.OnMenuItemPublishClick);
			// 
			// SelectCustomMuralDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(1614, 958);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.MaximizeBox = true;
			this.MinimumSize = new System.Drawing.Size(400, 500);
			this.Name = "SelectCustomMuralDialog";
			this.Text = "Objects Library";
			this.ResumeLayout(false);

		}


		#endregion Construction



		public bool UseBasketAsDataSource
		{
		    // Constant false: this dialog always reads files from disk, never from a basket.
		    get { return false; }
		}


		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
		}


		protected override void InitForm()
		{
			base.InitForm();

			BackColor = System.Drawing.SystemColors.Control;

			// Designer captions are replaced by localized strings once the base form is
			// initialized.
			m_menuItemDeleteCustomMural.Text = FrameworkStrings.DELETE;
			m_menuItemExportToPritezaFiles.Text = FrameworkStrings.EXPORT_TO_FILE;
			m_menuItemImportFromFile.Text = FrameworkStrings.ADD_OBJECT;
			m_menuItemAddToBasket.Text = FrameworkStrings.ADD_TO_BASKET;
			m_menuItemPublishToPriteZa360.Text = FrameworkStrings.PUBLISH_TO_PRITEZA360;

			// The publish caption depends on which of two customer checks in the user settings
			// matches; if neither does, the generic caption set above stays.
			if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsBrivalia())
			{
				m_menuItemPublishToPriteZa360.Text = FrameworkStrings.PUBLISH_TO_BRIVALIA_PRITEZA360;
			}
			else if (Get.PritezaSettings.CurrentUserSettings.CurrentCustomerIdIsPelvabex())
			{
				m_menuItemPublishToPriteZa360.Text = FrameworkStrings.PUBLISH_TO_PELVABEX_PRITEZA360;
			}
		}

		protected override string GetPath()
		{
			return Get.PritezaSettings.CustomMuralsPath;
		}


		protected override string GetFileExtension()
		{
			// Extension without the dot; OnItemDrag prepends "." when building the thumbnail name.
			return "vcm";
		}


		protected override bool ShowDeleteButton
		{
			get { return true; }
		}


		protected override string TranslateFileName(string str)
		{
			// Invariant uppercasing makes "custom", "Custom" and "CUSTOM" all map to the localized
			// folder name; any other name goes to the base translation.
			string s = str.ToUpper(CultureInfo.InvariantCulture);

			if (s == "CUSTOM")
				return FrameworkStrings.MUR_FOLDER_CUSTOM;
			else
				return base.TranslateFileName (str);
		}


		protected override void OnSelectedObjectChanged(string fileName, ImageListViewItem item)
		{
			// Without a details control there is nothing to show or save, so selection changes are
			// ignored here.
			if (!ExistDetailsControl)
				return;

			// The previous item's edits are saved before the fields are cleared; swapping these
			// steps would lose the edits.
			if (m_currentFileName != null)
				SaveCurrentDetailsIfNeeded(CurrentDetails, m_currentFileName);

			CurrentDetails = null;
			m_currentFileName = null;

			string s = "";

			if (item != null)
			{
				// A null item leaves null details and an empty name, which clears the details
				// control.
				s = item.Text;
				CurrentDetails = LoadDetails(fileName);
				// The stored name comes from the base's GetFileName, not from the fileName
				// argument used for loading.
				m_currentFileName = GetFileName();
			}

			m_detailsControl.Update(CurrentDetails, s);
		}


		private Priteza.Datamodel.Details.CustomMuralDetails CurrentDetails
		{
			get { return m_currentDetails; }
			set { m_currentDetails = value; }
		}


		private Priteza.Datamodel.Details.CustomMuralDetails LoadDetails(string s)
		{
			// Null or empty names return null without touching the serializer.
			if (s == null || s == "")
				return null;

			try
			{
				Priteza.Datamodel.Details.CustomMuralDetails d = Serializer.LoadGroupObjectDetails(s);

				if (d != null)
					d.ThumbnailFileName = s.Replace (@".vcm", @".jpg");

				return d;
			}
			catch {}

			// Any load exception is swallowed, so an unreadable details file just shows no
			// details.
			return null;
		}


		/// <summary>
		/// Called when the images shall be dragged.
		/// </summary>
		/// <param name="resultCollection">A string collection of the selected files.
		/// This needs not be the complete path, just the filename relative to
		/// the object basket directory.</param>
		protected override void OnItemDrag(StringCollection resultCollection) 
		{
			base.OnItemDrag(resultCollection);

			// Only a single-item drag starts a picture drag; multi-selections get only the base
			// handling.
			if (resultCollection.Count != 1)
				return;

			string s = resultCollection [0];

			if (s == null)
				return;

			// E.g. "Custom\chair.vcm" gives "Custom\chair.jpg", combined with the murals path for
			// the image, while the relative vcm name is the dragged data with a Link effect.
			string thumbnail = s.Replace ("." + GetFileExtension (), ".jpg");

			PictureDragDrop.DoDragDrop(
				Path.Combine (Get.PritezaSettings.CustomMuralsPath, thumbnail),
				s,
				DragDropEffects.Link);
		}


		protected override void FormResult()
		{
			base.FormResult();
            string s = GetResultFileName();

			if (s == null || s.Length == 0)
				return;

			// On closing with a result, pending edits are saved to the result file rather than to
			// m_currentFileName.
			SaveCurrentDetailsIfNeeded(CurrentDetails, s);
		}


		private void SaveCurrentDetailsIfNeeded(Priteza.Datamodel.Details.CustomMuralDetails old, string s)
		{
			// Get new document settings.
			CustomMuralDetails d = null;

			if (ExistDetailsControl)
				d = m_detailsControl.GetDetails();

			// A null from the details control means there is nothing to save.
			if (d == null)
				return;

			// Document settings have not changed? ==> nothing to do.
			if (old != null && old.Equals(d))
				return;

			try
			{
				// The relative name is resolved under the murals path, and a missing folder is
				// created before writing.
				string fileName = Path.Combine (Get.PritezaSettings.CustomMuralsPath, s);
				string directory = Path.GetDirectoryName (fileName);

				if (!Directory.Exists (directory))
					Directory.CreateDirectory (directory);

				FileInfo fi = new FileInfo (fileName);

				// The read-only flag is cleared so the serializer can overwrite an existing file.
				if (fi.Exists && (fi.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
					fi.Attributes &= ~FileAttributes.ReadOnly;

				Serializer.SaveCustomMuralDetails (fileName, d);
			}
			catch (Exception ex)
			{
				// Failures are reported and not rethrown, so switching items or closing the dialog
				// goes on.
				ErrorManager.Report("SelectCustomMuralDialog::SaveCurrentDetailsIfNeeded", "", ex, "", true);
			}
		}


		private void ExportToFile()
		{
			SaveFileDialog sfd = new SaveFileDialog();
			sfd.Filter = @"VeltaZa file (*.VeltaZa) |*.VeltaZa";
			sfd.RestoreDirectory = true;
		    // Suggested name is the selected item's name without its extension.
		    sfd.FileName = Path.GetFileNameWithoutExtension(GetResultFileName());

			if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK) 
			{
				try 
				{
					// Load failures show their own message inside LoadSelectedGroupObject.
					GroupObject go = LoadSelectedGroupObject();

					GroupObjectUtil.SaveToVeltaZaFile (sfd.FileName, go);
				}
				catch (Exception ex) 
				{
					ErrorManager.Report("SelectCustomMuralDialog::OnButtonExportToDXF_Click", "Error exporting to DXF", ex, "", true);
					PritezaMessageBox.Show(FrameworkStrings.ERROR_EXPORT_DXF, PritezaMessageBoxTypes.Error, false);
				}
			}
		}


		private GroupObject LoadSelectedGroupObject()
		{
			GroupObject newObj = null;

			GetFileName();
			
			string path = GetResultFileName();
		    // The result name is relative; a null name yields null without any message.
		    string file = path == null ? null : Path.Combine(Get.PritezaSettings.CustomMuralsPath, path);

			if (file == null)
				return null;

			try
			{
				using (new WaitCursor())
				{
					// A missing file returns null silently, while a load exception shows a message
					// naming the relative path and also returns null.
					if (!File.Exists(file))
						return null;

                    newObj = GroupObjectUtil.LoadGroupObject(file);
				}
			}
			catch (Exception)
			{
				PritezaMessageBox.Show(
					FrameworkStrings.CANNOT_OPEN_FILE + " " + path + "\r\n" +
					FrameworkStrings.FORMAT_IS_NOT_SUPPORTED + ".", 
					PritezaMessageBoxTypes.Error,
					false);
			}

			return newObj;
		}


		private void OnContextMenuOpening(object sender, System.EventArgs e)
		{
			// Everything is hidden first; with no list selection only the import item may
			// reappear, and only when the selected folder passes EnableDeleteItem.
			foreach(object o in m_contextMenuCustomMural.Items)
				((ToolStripItem) o).Visible = false;

			m_menuItemImportFromFile.Visible = 
				m_menuItemImportFromFile.Enabled = 
					m_foldersTreeControl.SelectedNode != null &&
					EnableDeleteItem(m_foldersTreeControl.SelectedNode.Name);

			bool exist = m_listView.SelectedItem != null;

			if (!exist)
				return;

			// With a selection every item is shown, including Add to Basket, which the designer
			// left hidden.
			foreach(object o in m_contextMenuCustomMural.Items)
				((ToolStripItem) o).Visible = true;

			if (exist)
				FillBasketMenu();

			// Export and delete need both a selected item and a folder accepted by
			// EnableDeleteItem.
			m_menuItemExportToPritezaFiles.Enabled = 
				exist && 
					m_foldersTreeControl.SelectedNode != null &&
					EnableDeleteItem(m_foldersTreeControl.SelectedNode.Name);

			m_menuItemDeleteCustomMural.Enabled = 
				exist &&
					m_foldersTreeControl.SelectedNode != null &&
					EnableDeleteItem(m_foldersTreeControl.SelectedNode.Name);

			m_menuItemImportFromFile.Enabled = 
				m_foldersTreeControl.SelectedNode != null &&
					EnableDeleteItem (m_foldersTreeControl.SelectedNode.Name);
		}


		private void FillBasketMenu()
		{
			// Rebuilt on each opening so it matches the current baskets: the project basket, a
			// separator, then every basket from the manager, each with its target in Tag.
			m_menuItemAddToBasket.DropDownItems.Clear();

			ToolStripMenuItem item = new AdvancedToolStripMenuItem(FrameworkStrings.PROJECT);
			item.Click += new EventHandler(OnMenuItemBasketClick);
			item.Tag = Get.Document.ProjectSelectionBasketItems;
			m_menuItemAddToBasket.DropDownItems.Add(item);
			m_menuItemAddToBasket.DropDownItems.Add(new ToolStripSeparator());

			foreach(SelectionBasketItems sbi in SelectionBasketManager.Instance.Baskets)
			{
				item = new AdvancedToolStripMenuItem(sbi.Name);
				item.Click += new EventHandler(OnMenuItemBasketClick);
				item.Tag = sbi;
				m_menuItemAddToBasket.DropDownItems.Add(item);
			}
		}


		private void OnMenuItemBasketClick(object sender, System.EventArgs e)
		{
			using (new WaitCursor())
			{
				var item = sender as ToolStripMenuItem;

				if (item == null)
					return;

				// Items whose Tag is not a basket are ignored.
				var sbi = item.Tag as SelectionBasketItems;

				if (sbi == null)
					return;

				GroupObject newObj = LoadSelectedGroupObject();

				if (newObj == null)
					return;
				
				SelectionBasketManager.Instance.AddItem(sbi, newObj);
			}
		}


		private void OnMenuItemDeleteClick(object sender, System.EventArgs e)
		{
			// Repeats the menu's checks, so the deletion also requires a selected item in a folder
			// accepted by EnableDeleteItem.
			if (m_foldersTreeControl.SelectedNode != null && EnableDeleteItem (m_foldersTreeControl.SelectedNode.Name))
				if (m_listView.SelectedItem != null)
					m_menuItemDeleteFolder_Click();
		}


		private void OnMenuItemExportClick(object sender, System.EventArgs e)
		{
			using (new WaitCursor())
			{
				ExportToFile();
			}
		}


		private void OnMenuItemImportFromFileClick(object sender, EventArgs e)
		{

			OpenFileDialog dialog = new OpenFileDialog();
			string filter = "VeltaZa (*.VeltaZa)|*.VeltaZa";

            dialog.Filter = filter;
            // Several files may be chosen; each is imported in turn before the list is refilled
            // once.
            dialog.Multiselect = true;
            if (dialog.ShowDialog() != DialogResult.OK)
                return;

            using (new WaitCursor ())
			{
				foreach (string fileName in dialog.FileNames)
						ImportGroupObject(fileName);

				FillListView ();

				//	Just simulate a search term, which immediately displays the file's content.
			    m_listView.Refresh();
			}
		}


		private void OnMenuItemPublishClick(object sender, EventArgs e)
		{
            GroupObject newObj = LoadSelectedGroupObject();

			using (new WaitCursor ())
			{
				List<GroupObject> list = new List<GroupObject>() { newObj };

                // The upload dialog is invoked by its signature string with this form as owner and
                // a one-element list.
                Get.OperationManager.Execute("void ShowOnlineFileUploadingDialog(Form, List<object>)", new object [] { this, list });
			}
		}


		/// <summary>
		/// Loads an exchange file and saves it as "&lt;murals path&gt;\&lt;selected
		/// folder&gt;\&lt;base name&gt;.vcm", e.g. "Tile.x" in folder "Custom\Walls" becomes
		/// "&lt;murals path&gt;\Custom\Walls\Tile.vcm".
		/// </summary>
		private void ImportGroupObject(string objFileName)
		{
			// Get the group object
		    GroupObject obj = GroupObjectUtil.LoadVeltaZaFile(objFileName, true);

			// Get Name of the file to save to. Use the directory of the current item.
			string fileName = Get.PritezaSettings.CustomMuralsPath + @"\" + m_foldersTreeControl.RelativeNodePath() + @"\" + Path.GetFileNameWithoutExtension(objFileName) + ".vcm";

			// Save to vcm group object file
			GroupObjectUtil.SaveGroupObject (obj, fileName, m_foldersTreeControl.RelativeNodePath());
		}
	}
}
