/*
 * Shows the styles of one sanitary database as thumbnails or as a detail grid, and lets the user
 * add, edit, delete, copy and paste them. SetDatabase stores the database and builds the controls
 * on its first call, and every change then ends in RefreshStyleList, which reads the styles
 * through IdmObjectsEditor and rebuilds the list in OnStylesRefreshed. Each list item carries its
 * IDMStyle in Tag, and every handler reads the style back from there. Copied styles sit in a
 * static list shared by all instances, so a copy in one control can be pasted into another control
 * that shows a different database.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Priteza.ElneNo;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Framework.Diagnostics;
using static Priteza.Framework.Get;
using Priteza.Framework.Sanitary.IDM.Helpers;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Skin.Controls.AdvancedMenu;
using Priteza.Framework.UI;
using Priteza.Framework.Util;

namespace SanitaryBrowser
{
	public class IdmStylesListControl : UserControl
	{
		public IdmStylesListControl()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Set only by SetDatabase. RefreshStyleList does nothing while it is null.
		/// </summary>
		public IDMSanitaryDatabase CurrentDB { get; private set; }

		/// <summary>
		/// CurrentDB is assigned before InitializeControls runs, so any refresh started during
		/// initialization already sees the new database. A non-empty viewMode must match one of the
		/// combo items (THUMBNAILS or DETAILS) to pick the view.
		/// </summary>
		public void SetDatabase(IDMSanitaryDatabase aDB, string viewMode = "")
		{
			this.CurrentDB = aDB;
			if (!this.m_controlInitializationCompleted)
			{
				this.InitializeControls();
			}
			if (!string.IsNullOrEmpty(viewMode))
			{
				this.m_comboBoxViewMode.SelectedItem = viewMode;
			}
			// Always reloads at the end, even when selecting viewMode has already triggered a
			// refresh through the change handler.
			this.RefreshStyleList();
		}

		/// <summary>
		/// Switches the list layout to match the combo text and then reloads, because
		/// SetDetailView(false) clears the items and detail mode needs its subitems refilled.
		/// </summary>
		private void view_mode_changed_handler(object sender, EventArgs e)
		{
			if (this.m_comboBoxViewMode.SelectedItem.ToString() == DrametroResourceStrings.DETAILS)
			{
				this.SetDetailView(true);
				this.m_listViewStyles.ZoomOut();
			}
			else if (this.m_comboBoxViewMode.SelectedItem.ToString() == DrametroResourceStrings.THUMBNAILS)
			{
				this.SetDetailView(false);
			}
			this.RefreshStyleList();
		}

		private void RefreshStyleList()
		{
			if (this.CurrentDB == null)
			{
				return;
			}
			// Goes back to the editor for a fresh list on every refresh, so the list shows what
			// was last saved rather than a cached copy.
			List<IDMStyle> styles = IdmObjectsEditor.Instance.GetStyles(this.CurrentDB?.Database);
			this.OnStylesRefreshed(styles, null);
		}

		/// <summary>
		/// The flag is set only when every step succeeds. An exception is reported and leaves the
		/// flag false, so the next SetDatabase call runs the whole setup again.
		/// </summary>
		public void InitializeControls()
		{
			if (this.m_controlInitializationCompleted)
			{
				return;
			}
			try
			{
				this.InitStyleFromInitDefinitions();
				this.InitListView();
				this.SetComboBoxItems();
				this.SetDetailView(false);
				this.m_controlInitializationCompleted = true;
			}
			catch (Exception ex)
			{
				ErrorManager.Report("IDMStylesListControl::InitControls()", ex);
			}
		}

		/// <summary>
		/// Icons and images come from the skin by path id. The three buttons and the last menu
		/// image use ids without a leading backslash, while the others have one.
		/// </summary>
		private void InitStyleFromInitDefinitions()
		{
			this.m_buttonVariationZoomIn.Icon = SkinManager.GetIconById("\\Main\\ZoomIn.ico", 32);
			this.m_buttonVariationZoomOut.Icon = SkinManager.GetIconById("\\Main\\ZoomOut.ico", 32);
			this.m_buttonAddStyle.Icon = SkinManager.GetIconById("Main\\AddTemplate.ico", 32);
			this.m_buttonDeleteStyle.Icon = SkinManager.GetIconById("Main\\Delete.ico", 32);
			this.m_buttonEditStyle.Icon = SkinManager.GetIconById("Main\\EditFile_24.ico", 32);
			this.m_menuItemAddStyle.Image = SkinManager.GetIconById("\\Menu\\AddPage.ico", 32).ToBitmap();
			this.m_menuItemPasteStyle.Image = SkinManager.GetIconById("\\Menu\\paste.ico", 32).ToBitmap();
			this.m_menuItemCopyStyle.Image = SkinManager.GetIconById("\\Menu\\copy.ico", 32).ToBitmap();
			this.m_menuItemDeleteStyle.Image = SkinManager.GetIconById("\\Menu\\delete_small.ico", 32).ToBitmap();
			this.m_menuItemStyleProperties.Image = SkinManager.GetIconById("\\Menu\\properties.ico", 32).ToBitmap();
			this.m_menuItemDefaultOptions.Image = SkinManager.GetIconById("RoomEditor\\KitchenStyles24.ico", 24).ToBitmap();
			ContextMenuRenderer.SetContextMenuStyle(this.m_contextMenuStripFeature);
		}

		/// <summary>
		/// Sets up both image lists with DPI-compensated sizes: 120×120 for large icons and 80×80
		/// for small ones.
		/// </summary>
		private void InitListView()
		{
			this.m_listViewStyles.ViewMode = ImageListViewMode.LargeIcons;
			this.m_listViewStyles.LargeImgList = new ImageList();
			this.m_listViewStyles.SetLargeImageSize(DpiCompensateHelper.CompensateDpi(new Size(120, 120)));
			this.m_listViewStyles.LargeImgList.ColorDepth = ColorDepth.Depth24Bit;
			this.m_listViewStyles.SmallImgList = new ImageList
			{
				ImageSize = DpiCompensateHelper.CompensateDpi(new Size(80, 80))
			};
			this.m_listViewStyles.SizeImageOfBothMode = new Size(40, DpiCompensateHelper.CompensateDpi(40));
			this.m_listViewStyles.InitStandardImages();
			this.m_listViewStyles.SetRowHeadersVisibility(false);
		}

		/// <summary>
		/// Detail mode makes SmallImgList the same object as LargeImgList, so the Clear on the next
		/// line empties the list that both now share, and then it adds the grid columns. Thumbnail
		/// mode empties both image lists and the items, and leaves the reload to the caller.
		/// </summary>
		public void SetDetailView(bool detailView)
		{
			if (detailView)
			{
				this.m_listViewStyles.ViewMode = ImageListViewMode.Details;
				this.m_listViewStyles.SmallImgList.Images.Clear();
				this.m_listViewStyles.SmallImgList = this.m_listViewStyles.LargeImgList;
				this.m_listViewStyles.LargeImgList.Images.Clear();
				this.SetColumns();
				return;
			}
			this.m_listViewStyles.LargeImgList.Images.Clear();
			this.m_listViewStyles.SmallImgList.Images.Clear();
			this.m_listViewStyles.Items.Clear();
			this.m_listViewStyles.ViewMode = ImageListViewMode.LargeIcons;
		}

		/// <summary>
		/// Builds four read-only, auto-sortable columns. The Tag and Name of each column match its
		/// header apart from the underscores. The order here must match the order of the subitems
		/// in FillDetailsItems.
		/// </summary>
		private void SetColumns()
		{
			DataGridViewColumn dataGridViewColumn = new DataGridViewColumn();
			dataGridViewColumn.HeaderText = "Key";
			dataGridViewColumn.Name = "Key";
			dataGridViewColumn.Tag = "Key";
			DataGridViewColumn dataGridViewColumn2 = new DataGridViewColumn();
			dataGridViewColumn2.HeaderText = "Font Depth";
			dataGridViewColumn2.Name = "Font Depth";
			dataGridViewColumn2.Tag = "Font Depth";
			DataGridViewColumn dataGridViewColumn3 = new DataGridViewColumn();
			dataGridViewColumn3.HeaderText = "FRONT DISTANCE";
			dataGridViewColumn3.Name = "FRONT_DISTANCE";
			dataGridViewColumn3.Tag = "FRONT_DISTANCE";
			DataGridViewColumn dataGridViewColumn4 = new DataGridViewColumn();
			dataGridViewColumn4.HeaderText = "FRONT APPEARANCE REF";
			dataGridViewColumn4.Name = "FRONT_APPEARANCE_REF";
			dataGridViewColumn4.Tag = "FRONT_APPEARANCE_REF";
			List<DataGridViewColumn> list = new List<DataGridViewColumn> { dataGridViewColumn, dataGridViewColumn2, dataGridViewColumn3, dataGridViewColumn4 };
			foreach (DataGridViewColumn dataGridViewColumn5 in list)
			{
				dataGridViewColumn5.ReadOnly = true;
				dataGridViewColumn5.SortMode = DataGridViewColumnSortMode.Automatic;
			}
			this.m_listViewStyles.SetDataGridViewColumns(list, false);
		}

		/// <summary>
		/// Item text fills the "Key" column with STYLE_NO, and the three subitems fill Font Depth,
		/// FRONT_DISTANCE and FRONT_APPEARANCE_REF in that order. SubItems is cleared first so that
		/// repeated calls don't append more columns.
		/// </summary>
		private void FillDetailsItems(ImageListViewItemIDMVariation item, IDMStyle aStyle)
		{
			item.SubItems.Clear();
			item.Text = aStyle.STYLE_NO;
			item.Tag = aStyle;
			item.SubItems.Add(aStyle.FrontDepth.ToString());
			item.SubItems.Add(aStyle.FRONT_DISTANCE.ToString());
			item.SubItems.Add(aStyle.FRONT_APPEARANCE_REF.ToString());
		}

		/// <summary>
		/// Falls back to index 0 if THUMBNAILS is not found, so a selection is made in any case and
		/// the control starts in thumbnail mode.
		/// </summary>
		private void SetComboBoxItems()
		{
			this.m_comboBoxViewMode.BeginUpdate();
			this.m_comboBoxViewMode.Items.Clear();
			this.m_comboBoxViewMode.Items.AddRange(new object[]
			{
				DrametroResourceStrings.THUMBNAILS,
				DrametroResourceStrings.DETAILS
			});
			int num = this.m_comboBoxViewMode.Items.IndexOf(DrametroResourceStrings.THUMBNAILS);
			if (num == -1)
			{
				num = 0;
			}
			this.m_comboBoxViewMode.SelectedIndex = num;
			this.m_comboBoxViewMode.EndUpdate();
		}

		/// <summary>
		/// A null list leaves the view empty. An empty list still sets up the columns but adds no
		/// items. The selection is matched by reference, and RefreshStyleList passes null, so a
		/// reload keeps no selection.
		/// </summary>
		private void OnStylesRefreshed(List<IDMStyle> styles, IDMStyle selection = null)
		{
			this.m_listViewStyles.Clear();
			if (styles == null)
			{
				return;
			}
			this.m_listViewStyles.BeginUpdate();
			this.SetColumns();
			foreach (IDMStyle idmstyle in styles)
			{
				// Each item gets the database and a 256×256 DPI-compensated size. Subitems are
				// filled only in a non-thumbnail view, because in LargeIcons mode only the picture
				// and the text show.
				ImageListViewItemIDMVariation imageListViewItemIDMVariation = new ImageListViewItemIDMVariation(this.CurrentDB.Database, idmstyle, DpiCompensateHelper.CompensateDpi(new Size(256, 256)));
				imageListViewItemIDMVariation.Tag = idmstyle;
				if (this.m_listViewStyles.ViewMode != ImageListViewMode.LargeIcons)
				{
					this.FillDetailsItems(imageListViewItemIDMVariation, idmstyle);
				}
				this.m_listViewStyles.Items.Add(imageListViewItemIDMVariation);
				if (selection != null && selection == idmstyle)
				{
					imageListViewItemIDMVariation.Selected = true;
				}
			}
			this.m_listViewStyles.EndUpdate();
			this.m_listViewStyles.Refresh();
			// Scrolls back to the top after each rebuild, so a reload loses the scroll position.
			this.m_listViewStyles.ScrollToTop();
		}

		private void style_properties_handler(object sender, EventArgs e)
		{
			this.EditSelectedStyle();
		}

		private void listview_Style_double_clicked(object sender, EventArgs e)
		{
			this.EditSelectedStyle();
		}

		/// <summary>
		/// The original STYLE_NO is kept before the dialog opens, so UpdateStyle2 can find the
		/// record even if the user renames the style. When CheckDatabaseWritable returns true after
		/// OK, the method returns before SaveStyle, and nothing is stored.
		/// </summary>
		private void EditSelectedStyle()
		{
			IDMStyle idmstyle = this.m_listViewStyles.SelectedItem?.Tag as IDMStyle;
			if (idmstyle == null)
			{
				return;
			}
			string style_NO = idmstyle.STYLE_NO;
			StylePropertiesForm propertiesForm = new StylePropertiesForm();
			propertiesForm.ShowStyle(idmstyle, this.CurrentDB);
			if (propertiesForm.ShowDialog() == DialogResult.OK)
			{
				if (SanitaryHelpers2.CheckDatabaseWritable((ISanitaryDatabase)this.CurrentDB))
				{
					return;
				}
				propertiesForm.SaveStyle();
				IdmObjectsEditor.Instance.UpdateStyle2(style_NO, idmstyle, this.CurrentDB.Database);
				this.RefreshStyleList();
			}
		}

		private void buttonAddStyle_Click(object sender, EventArgs e)
		{
			this.AddNewStyle();
		}

		/// <summary>
		/// The writable check runs here before the dialog opens, so when it returns true no dialog
		/// appears.
		/// </summary>
		private void AddNewStyle()
		{
			if (SanitaryHelpers2.CheckDatabaseWritable((ISanitaryDatabase)this.CurrentDB))
			{
				return;
			}
			IDMStyle idmstyle = new IDMStyle();
			Guid guid = Guid.NewGuid();
			// Guid format "X" begins with "{0x" and then the first group of hex digits, so
			// Substring(4, 3) takes hex digits two to four. For example "{0X1A2B3C4D,…" gives
			// "ST-A2B". That allows 4096 different numbers, and nothing here checks whether one is
			// already taken.
			idmstyle.STYLE_NO = "ST-" + guid.ToString("X").ToUpper().Substring(4, 3);
			StylePropertiesForm propertiesForm = new StylePropertiesForm();
			propertiesForm.ShowStyle(idmstyle, this.CurrentDB);
			if (propertiesForm.ShowDialog() == DialogResult.OK)
			{
				propertiesForm.SaveStyle();
				IdmObjectsEditor.Instance.AddStyle2(idmstyle, this.CurrentDB.Database);
				this.RefreshStyleList();
			}
		}

		private void buttonDeleteStyle_Click(object sender, EventArgs e)
		{
			this.DeleteSelectedStyles();
		}

		/// <summary>
		/// Asks once for all selected items, then deletes each tagged style in turn and reloads
		/// once at the end. Items whose Tag is not an IDMStyle are skipped.
		/// </summary>
		private void DeleteSelectedStyles()
		{
			if (SanitaryHelpers2.CheckDatabaseWritable((ISanitaryDatabase)this.CurrentDB))
			{
				return;
			}
			if (PritezaMessageBox.Show(DrametroResourceStrings.ALL_DATA_OF_SELECTED_OBJECTs_WILL_BE_LOST + "!\n" + DrametroResourceStrings.ARE_YOU_SURE, PritezaMessageBoxTypes.YESNO, false, null) != DialogResult.Yes)
			{
				return;
			}
			foreach (ImageListViewItem imageListViewItem in this.m_listViewStyles.SelectedItems)
			{
				IDMStyle idmstyle = imageListViewItem.Tag as IDMStyle;
				if (idmstyle != null)
				{
					IdmObjectsEditor.Instance.DeleteStyle2(idmstyle, this.CurrentDB.Database);
				}
			}
			this.RefreshStyleList();
		}

		/// <summary>
		/// Returns the style of the primary selected item, or null when nothing is selected.
		/// </summary>
		internal IDMStyle SelectedStyle()
		{
			return this.m_listViewStyles.SelectedItem?.Tag as IDMStyle;
		}

		private void m_menuItemAddStyle_Click(object sender, EventArgs e)
		{
			this.AddNewStyle();
		}

		private void m_menuItemStyleProperties_Click(object sender, EventArgs e)
		{
			this.EditSelectedStyle();
		}

		private void m_menuItemDeleteStyle_Click(object sender, EventArgs e)
		{
			this.DeleteSelectedStyles();
		}

		/// <summary>
		/// Replaces the shared static list with references to the selected styles. Cloning happens
		/// only at paste time, so a copied style that is edited before the paste will be pasted
		/// with those edits.
		/// </summary>
		private void m_menuItemCopyStyle_Click(object sender, EventArgs e)
		{
			IdmStylesListControl.CopiedStyles.Clear();
			foreach (ImageListViewItem imageListViewItem in this.m_listViewStyles.SelectedItems)
			{
				IDMStyle idmstyle = imageListViewItem.Tag as IDMStyle;
				if (idmstyle != null)
				{
					IdmStylesListControl.CopiedStyles.Add(idmstyle);
				}
			}
		}

		private void m_menuItemPasteStyle_Click(object sender, EventArgs e)
		{
			try
			{
				this.PasteStyles();
			}
			catch (Exception ex)
			{
				PritezaMessageBox.Show(ex.Message, PritezaMessageBoxTypes.WARNING, false, null);
			}
		}

		/// <summary>
		/// Each clone takes the target database's BrandID before the name check. If the STYLE_NO
		/// already exists, the clone is renamed. For example, "ST-A2B" becomes "ST-A2B - Copy
		/// (F01)". Exceptions reach the paste menu handler, which shows them as a warning.
		/// </summary>
		private void PasteStyles()
		{
			if (SanitaryHelpers2.CheckDatabaseWritable((ISanitaryDatabase)this.CurrentDB))
			{
				return;
			}
			foreach (IDMStyle idmstyle in IdmStylesListControl.CopiedStyles)
			{
				IDMStyle idmstyle2 = idmstyle.Clone();
				idmstyle2.BrandID = this.CurrentDB.BrandID;
				if (IdmObjectsEditor.Instance.GetStyle2(idmstyle2.STYLE_NO, this.CurrentDB.Database) != null)
				{
					Guid guid = Guid.NewGuid();
					idmstyle2.STYLE_NO = idmstyle2.STYLE_NO + " - Copy (" + guid.ToString("X").ToUpper().Substring(4, 3) + ")";
				}
				// The thumbnail file is copied only when the brand changes, because the thumbnail
				// path is worked out from the brand. A missing source file is skipped, and an
				// existing target file is overwritten.
				if (idmstyle.BrandID != idmstyle2.BrandID)
				{
					string styleThumbnailFilePath = ImageListViewItemIDMVariation.GetStyleThumbnailFilePath(idmstyle.BrandID, idmstyle);
					string styleThumbnailFilePath2 = ImageListViewItemIDMVariation.GetStyleThumbnailFilePath(idmstyle2.BrandID, idmstyle2);
					if (System.IO.File.Exists(styleThumbnailFilePath))
					{
						if (!System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(styleThumbnailFilePath2)))
						{
							System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(styleThumbnailFilePath2));
						}
						System.IO.File.Copy(styleThumbnailFilePath, styleThumbnailFilePath2, true);
					}
				}
				IdmObjectsEditor.Instance.AddStyle2(idmstyle2, this.CurrentDB.Database);
			}
			this.RefreshStyleList();
		}

		/// <summary>
		/// Add, Delete and Paste depend on IsReadOnly, while Copy depends only on there being a
		/// selection. Paste also needs at least one copied style.
		/// </summary>
		private void m_contextMenuStripFeature_Opening(object sender, CancelEventArgs e)
		{
			this.m_menuItemAddStyle.Enabled = !this.CurrentDB.IsReadOnly;
			this.m_menuItemCopyStyle.Enabled = this.m_listViewStyles.SelectedItems.Count > 0;
			this.m_menuItemDeleteStyle.Enabled = !this.CurrentDB.IsReadOnly && this.m_listViewStyles.SelectedItems.Count > 0;
			this.m_menuItemPasteStyle.Enabled = !this.CurrentDB.IsReadOnly && IdmStylesListControl.CopiedStyles.Count > 0;
		}

		private void m_menuItemDefaultOptions_Click(object sender, EventArgs e)
		{
			BrandStyleDefaultOptionGroupForm defaultOptionGroupForm = new BrandStyleDefaultOptionGroupForm();
			// Takes the Tag of the first selected item. It is null when nothing is selected, and
			// the form is still loaded and shown.
			IDMStyle idmstyle = (from x in this.m_listViewStyles.SelectedItems.Cast<ImageListViewItem>()
					select x?.Tag).FirstOrDefault<object>() as IDMStyle;
			defaultOptionGroupForm.LoadStyle(this.CurrentDB.Database, idmstyle);
			defaultOptionGroupForm.ShowDialog();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout and connects the events: the Edit button goes to the properties
		/// handler, and the Add button and the Add menu item both lead to AddNewStyle. The combo's
		/// SelectedValueChanged drives the view switch, and double-clicking the list opens the
		/// editor. The zoom buttons get no Click handler here.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new global::System.ComponentModel.Container();
			this.panelTopVariationItemsList = new global::System.Windows.Forms.Panel();
			this.m_buttonDeleteStyle = new global::Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_buttonEditStyle = new global::Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_buttonAddStyle = new global::Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_comboBoxViewMode = new global::Priteza.Framework.Skin.Controls.AdvancedComboBox();
			this.m_labelViewMode = new global::System.Windows.Forms.Label();
			this.m_buttonVariationZoomOut = new global::Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_buttonVariationZoomIn = new global::Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_listViewStyles = new global::Priteza.Framework.Skin.Controls.ImageListView();
			this.m_contextMenuStripFeature = new global::System.Windows.Forms.ContextMenuStrip(this.components);
			this.m_menuItemAddStyle = new global::Priteza.Framework.UI.AdvancedToolStripMenuItem();
			this.toolStripMenuItem2 = new global::System.Windows.Forms.ToolStripSeparator();
			this.m_menuItemCopyStyle = new global::Priteza.Framework.UI.AdvancedToolStripMenuItem();
			this.m_menuItemPasteStyle = new global::Priteza.Framework.UI.AdvancedToolStripMenuItem();
			this.m_menuItemDeleteStyle = new global::Priteza.Framework.UI.AdvancedToolStripMenuItem();
			this.toolStripMenuItem3 = new global::System.Windows.Forms.ToolStripSeparator();
			this.m_menuItemDefaultOptions = new global::Priteza.Framework.UI.AdvancedToolStripMenuItem();
			this.toolStripMenuItem1 = new global::System.Windows.Forms.ToolStripSeparator();
			this.m_menuItemStyleProperties = new global::Priteza.Framework.UI.AdvancedToolStripMenuItem();
			this.panelTopVariationItemsList.SuspendLayout();
			this.m_contextMenuStripFeature.SuspendLayout();
			base.SuspendLayout();
			this.panelTopVariationItemsList.Controls.Add(this.m_buttonDeleteStyle);
			this.panelTopVariationItemsList.Controls.Add(this.m_buttonEditStyle);
			this.panelTopVariationItemsList.Controls.Add(this.m_buttonAddStyle);
			this.panelTopVariationItemsList.Controls.Add(this.m_comboBoxViewMode);
			this.panelTopVariationItemsList.Controls.Add(this.m_labelViewMode);
			this.panelTopVariationItemsList.Controls.Add(this.m_buttonVariationZoomOut);
			this.panelTopVariationItemsList.Controls.Add(this.m_buttonVariationZoomIn);
			this.panelTopVariationItemsList.Dock = global::System.Windows.Forms.DockStyle.Top;
			this.panelTopVariationItemsList.Location = new global::System.Drawing.Point(0, 0);
			this.panelTopVariationItemsList.Margin = new global::System.Windows.Forms.Padding(4);
			this.panelTopVariationItemsList.Name = "m_panelTopVariationItemsList";
			this.panelTopVariationItemsList.Size = new global::System.Drawing.Size(1618, 83);
			this.panelTopVariationItemsList.TabIndex = 26;
			this.m_buttonDeleteStyle.ActiveTextColor = false;
			this.m_buttonDeleteStyle.AdvancedMode = false;
			this.m_buttonDeleteStyle.AutoCheck = false;
			this.m_buttonDeleteStyle.AutoScaleIcon = false;
			this.m_buttonDeleteStyle.BackColor = global::System.Drawing.Color.Transparent;
			this.m_buttonDeleteStyle.BackColorGradient = global::System.Drawing.Color.White;
			this.m_buttonDeleteStyle.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.Stretch;
			this.m_buttonDeleteStyle.BorderStyleLeft = 0;
			this.m_buttonDeleteStyle.BorderStyleRight = 0;
			this.m_buttonDeleteStyle.BottomColorGradient = global::System.Drawing.Color.Empty;
			this.m_buttonDeleteStyle.Checked = false;
			this.m_buttonDeleteStyle.DarkShadeColor = global::System.Drawing.Color.FromArgb(168, 155, 140);
			this.m_buttonDeleteStyle.Description = "";
			this.m_buttonDeleteStyle.DialogResult = global::System.Windows.Forms.DialogResult.No;
			this.m_buttonDeleteStyle.DisabledIcon = null;
			this.m_buttonDeleteStyle.ForeColorGradient = global::System.Drawing.Color.FromArgb(168, 155, 140);
			this.m_buttonDeleteStyle.Icon = null;
			this.m_buttonDeleteStyle.IconMouseDown = null;
			this.m_buttonDeleteStyle.IconMouseOver = null;
			this.m_buttonDeleteStyle.Id = null;
			this.m_buttonDeleteStyle.IgnoreSkin = false;
			this.m_buttonDeleteStyle.ImageAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
			this.m_buttonDeleteStyle.Location = new global::System.Drawing.Point(868, 10);
			this.m_buttonDeleteStyle.Margin = new global::System.Windows.Forms.Padding(6);
			this.m_buttonDeleteStyle.Name = "m_buttonDeleteStyle";
			this.m_buttonDeleteStyle.OneLine = false;
			this.m_buttonDeleteStyle.Orientation = global::System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonDeleteStyle.ShowDialogIndicator = false;
			this.m_buttonDeleteStyle.ShowMenuIndicator = false;
			this.m_buttonDeleteStyle.ShowSettingsIndicator = false;
			this.m_buttonDeleteStyle.Size = new global::System.Drawing.Size(182, 63);
			this.m_buttonDeleteStyle.Style = 0;
			this.m_buttonDeleteStyle.TabIndex = 46;
			this.m_buttonDeleteStyle.Text = "Delete";
			this.m_buttonDeleteStyle.TextAlign = global::System.Drawing.ContentAlignment.MiddleRight;
			this.m_buttonDeleteStyle.TextAntiAlias = false;
			this.m_buttonDeleteStyle.TextOffset = 0;
			this.m_buttonDeleteStyle.UseOverline = false;
			this.m_buttonDeleteStyle.UseRightLine = false;
			this.m_buttonDeleteStyle.UseVisualStyleBackColor = false;
			this.m_buttonDeleteStyle.Click += new global::System.EventHandler(this.buttonDeleteStyle_Click);
			this.m_buttonEditStyle.ActiveTextColor = false;
			this.m_buttonEditStyle.AdvancedMode = false;
			this.m_buttonEditStyle.AutoCheck = false;
			this.m_buttonEditStyle.AutoScaleIcon = false;
			this.m_buttonEditStyle.BackColor = global::System.Drawing.Color.Transparent;
			this.m_buttonEditStyle.BackColorGradient = global::System.Drawing.Color.White;
			this.m_buttonEditStyle.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.Stretch;
			this.m_buttonEditStyle.BorderStyleLeft = 0;
			this.m_buttonEditStyle.BorderStyleRight = 0;
			this.m_buttonEditStyle.BottomColorGradient = global::System.Drawing.Color.Empty;
			this.m_buttonEditStyle.Checked = false;
			this.m_buttonEditStyle.DarkShadeColor = global::System.Drawing.Color.FromArgb(168, 155, 140);
			this.m_buttonEditStyle.Description = "";
			this.m_buttonEditStyle.DialogResult = global::System.Windows.Forms.DialogResult.No;
			this.m_buttonEditStyle.DisabledIcon = null;
			this.m_buttonEditStyle.ForeColorGradient = global::System.Drawing.Color.FromArgb(168, 155, 140);
			this.m_buttonEditStyle.Icon = null;
			this.m_buttonEditStyle.IconMouseDown = null;
			this.m_buttonEditStyle.IconMouseOver = null;
			this.m_buttonEditStyle.Id = null;
			this.m_buttonEditStyle.IgnoreSkin = false;
			this.m_buttonEditStyle.ImageAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
			this.m_buttonEditStyle.Location = new global::System.Drawing.Point(676, 10);
			this.m_buttonEditStyle.Margin = new global::System.Windows.Forms.Padding(6);
			this.m_buttonEditStyle.Name = "m_buttonEditStyle";
			this.m_buttonEditStyle.OneLine = false;
			this.m_buttonEditStyle.Orientation = global::System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonEditStyle.ShowDialogIndicator = false;
			this.m_buttonEditStyle.ShowMenuIndicator = false;
			this.m_buttonEditStyle.ShowSettingsIndicator = false;
			this.m_buttonEditStyle.Size = new global::System.Drawing.Size(182, 63);
			this.m_buttonEditStyle.Style = 0;
			this.m_buttonEditStyle.TabIndex = 45;
			this.m_buttonEditStyle.Text = "Edit";
			this.m_buttonEditStyle.TextAlign = global::System.Drawing.ContentAlignment.MiddleRight;
			this.m_buttonEditStyle.TextAntiAlias = false;
			this.m_buttonEditStyle.TextOffset = 0;
			this.m_buttonEditStyle.UseOverline = false;
			this.m_buttonEditStyle.UseRightLine = false;
			this.m_buttonEditStyle.UseVisualStyleBackColor = false;
			this.m_buttonEditStyle.Click += new global::System.EventHandler(this.m_menuItemStyleProperties_Click);
			this.m_buttonAddStyle.ActiveTextColor = false;
			this.m_buttonAddStyle.AdvancedMode = false;
			this.m_buttonAddStyle.AutoCheck = false;
			this.m_buttonAddStyle.AutoScaleIcon = false;
			this.m_buttonAddStyle.BackColor = global::System.Drawing.Color.Transparent;
			this.m_buttonAddStyle.BackColorGradient = global::System.Drawing.Color.White;
			this.m_buttonAddStyle.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.Stretch;
			this.m_buttonAddStyle.BorderStyleLeft = 0;
			this.m_buttonAddStyle.BorderStyleRight = 0;
			this.m_buttonAddStyle.BottomColorGradient = global::System.Drawing.Color.Empty;
			this.m_buttonAddStyle.Checked = false;
			this.m_buttonAddStyle.DarkShadeColor = global::System.Drawing.Color.FromArgb(168, 155, 140);
			this.m_buttonAddStyle.Description = "";
			this.m_buttonAddStyle.DialogResult = global::System.Windows.Forms.DialogResult.No;
			this.m_buttonAddStyle.DisabledIcon = null;
			this.m_buttonAddStyle.ForeColorGradient = global::System.Drawing.Color.FromArgb(168, 155, 140);
			this.m_buttonAddStyle.Icon = null;
			this.m_buttonAddStyle.IconMouseDown = null;
			this.m_buttonAddStyle.IconMouseOver = null;
			this.m_buttonAddStyle.Id = null;
			this.m_buttonAddStyle.IgnoreSkin = false;
			this.m_buttonAddStyle.ImageAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
			this.m_buttonAddStyle.Location = new global::System.Drawing.Point(480, 10);
			this.m_buttonAddStyle.Margin = new global::System.Windows.Forms.Padding(6);
			this.m_buttonAddStyle.Name = "m_buttonAddStyle";
			this.m_buttonAddStyle.OneLine = false;
			this.m_buttonAddStyle.Orientation = global::System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonAddStyle.ShowDialogIndicator = false;
			this.m_buttonAddStyle.ShowMenuIndicator = false;
			this.m_buttonAddStyle.ShowSettingsIndicator = false;
			this.m_buttonAddStyle.Size = new global::System.Drawing.Size(182, 63);
			this.m_buttonAddStyle.Style = 0;
			this.m_buttonAddStyle.TabIndex = 44;
			this.m_buttonAddStyle.Text = "Add ";
			this.m_buttonAddStyle.TextAlign = global::System.Drawing.ContentAlignment.MiddleRight;
			this.m_buttonAddStyle.TextAntiAlias = false;
			this.m_buttonAddStyle.TextOffset = 0;
			this.m_buttonAddStyle.UseOverline = false;
			this.m_buttonAddStyle.UseRightLine = false;
			this.m_buttonAddStyle.UseVisualStyleBackColor = false;
			this.m_buttonAddStyle.Click += new global::System.EventHandler(this.m_menuItemAddStyle_Click);
			this.m_comboBoxViewMode.BackColor = global::System.Drawing.Color.FromArgb(215, 215, 215);
			this.m_comboBoxViewMode.DrawMode = global::System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.m_comboBoxViewMode.DrawText = true;
			this.m_comboBoxViewMode.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_comboBoxViewMode.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
			this.m_comboBoxViewMode.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 8.25f);
			this.m_comboBoxViewMode.FormattingEnabled = true;
			this.m_comboBoxViewMode.ItemImageShift = 0;
			this.m_comboBoxViewMode.ItemTextShift = 0f;
			this.m_comboBoxViewMode.Location = new global::System.Drawing.Point(152, 25);
			this.m_comboBoxViewMode.Margin = new global::System.Windows.Forms.Padding(4);
			this.m_comboBoxViewMode.Name = "m_comboBoxViewMode";
			this.m_comboBoxViewMode.Size = new global::System.Drawing.Size(246, 33);
			this.m_comboBoxViewMode.TabIndex = 18;
			this.m_comboBoxViewMode.SelectedValueChanged += new global::System.EventHandler(this.view_mode_changed_handler);
			this.m_labelViewMode.Location = new global::System.Drawing.Point(12, 19);
			this.m_labelViewMode.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
			this.m_labelViewMode.Name = "m_labelViewMode";
			this.m_labelViewMode.Size = new global::System.Drawing.Size(132, 44);
			this.m_labelViewMode.TabIndex = 17;
			this.m_labelViewMode.Text = "View :";
			this.m_labelViewMode.TextAlign = global::System.Drawing.ContentAlignment.MiddleRight;
			this.m_buttonVariationZoomOut.ActiveTextColor = false;
			this.m_buttonVariationZoomOut.AdvancedMode = false;
			this.m_buttonVariationZoomOut.AutoCheck = false;
			this.m_buttonVariationZoomOut.AutoScaleIcon = false;
			this.m_buttonVariationZoomOut.BackColor = global::System.Drawing.Color.Transparent;
			this.m_buttonVariationZoomOut.BackColorGradient = global::System.Drawing.Color.White;
			this.m_buttonVariationZoomOut.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.Stretch;
			this.m_buttonVariationZoomOut.BorderStyleLeft = 0;
			this.m_buttonVariationZoomOut.BorderStyleRight = 0;
			this.m_buttonVariationZoomOut.BottomColorGradient = global::System.Drawing.Color.Empty;
			this.m_buttonVariationZoomOut.Checked = false;
			this.m_buttonVariationZoomOut.DarkShadeColor = global::System.Drawing.Color.FromArgb(168, 155, 140);
			this.m_buttonVariationZoomOut.Description = "";
			this.m_buttonVariationZoomOut.DisabledIcon = null;
			this.m_buttonVariationZoomOut.Dock = global::System.Windows.Forms.DockStyle.Right;
			this.m_buttonVariationZoomOut.ForeColorGradient = global::System.Drawing.Color.FromArgb(168, 155, 140);
			this.m_buttonVariationZoomOut.Icon = null;
			this.m_buttonVariationZoomOut.IconMouseDown = null;
			this.m_buttonVariationZoomOut.IconMouseOver = null;
			this.m_buttonVariationZoomOut.Id = null;
			this.m_buttonVariationZoomOut.IgnoreSkin = false;
			this.m_buttonVariationZoomOut.Location = new global::System.Drawing.Point(1418, 0);
			this.m_buttonVariationZoomOut.Margin = new global::System.Windows.Forms.Padding(4);
			this.m_buttonVariationZoomOut.Name = "m_buttonVariationZoomOut";
			this.m_buttonVariationZoomOut.OneLine = false;
			this.m_buttonVariationZoomOut.Orientation = global::System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonVariationZoomOut.ShowDialogIndicator = false;
			this.m_buttonVariationZoomOut.ShowMenuIndicator = false;
			this.m_buttonVariationZoomOut.ShowSettingsIndicator = false;
			this.m_buttonVariationZoomOut.Size = new global::System.Drawing.Size(100, 83);
			this.m_buttonVariationZoomOut.Style = 0;
			this.m_buttonVariationZoomOut.TabIndex = 4;
			this.m_buttonVariationZoomOut.TextAlign = global::System.Drawing.ContentAlignment.BottomCenter;
			this.m_buttonVariationZoomOut.TextAntiAlias = false;
			this.m_buttonVariationZoomOut.TextOffset = 0;
			this.m_buttonVariationZoomOut.UseOverline = false;
			this.m_buttonVariationZoomOut.UseRightLine = false;
			this.m_buttonVariationZoomOut.UseVisualStyleBackColor = false;
			this.m_buttonVariationZoomIn.ActiveTextColor = false;
			this.m_buttonVariationZoomIn.AdvancedMode = false;
			this.m_buttonVariationZoomIn.AutoCheck = false;
			this.m_buttonVariationZoomIn.AutoScaleIcon = false;
			this.m_buttonVariationZoomIn.BackColor = global::System.Drawing.Color.Transparent;
			this.m_buttonVariationZoomIn.BackColorGradient = global::System.Drawing.Color.White;
			this.m_buttonVariationZoomIn.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.Stretch;
			this.m_buttonVariationZoomIn.BorderStyleLeft = 0;
			this.m_buttonVariationZoomIn.BorderStyleRight = 0;
			this.m_buttonVariationZoomIn.BottomColorGradient = global::System.Drawing.Color.Empty;
			this.m_buttonVariationZoomIn.Checked = false;
			this.m_buttonVariationZoomIn.DarkShadeColor = global::System.Drawing.Color.FromArgb(168, 155, 140);
			this.m_buttonVariationZoomIn.Description = "";
			this.m_buttonVariationZoomIn.DisabledIcon = null;
			this.m_buttonVariationZoomIn.Dock = global::System.Windows.Forms.DockStyle.Right;
			this.m_buttonVariationZoomIn.ForeColorGradient = global::System.Drawing.Color.FromArgb(168, 155, 140);
			this.m_buttonVariationZoomIn.Icon = null;
			this.m_buttonVariationZoomIn.IconMouseDown = null;
			this.m_buttonVariationZoomIn.IconMouseOver = null;
			this.m_buttonVariationZoomIn.Id = null;
			this.m_buttonVariationZoomIn.IgnoreSkin = false;
			this.m_buttonVariationZoomIn.Location = new global::System.Drawing.Point(1518, 0);
			this.m_buttonVariationZoomIn.Margin = new global::System.Windows.Forms.Padding(4);
			this.m_buttonVariationZoomIn.Name = "m_buttonVariationZoomIn";
			this.m_buttonVariationZoomIn.OneLine = false;
			this.m_buttonVariationZoomIn.Orientation = global::System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonVariationZoomIn.ShowDialogIndicator = false;
			this.m_buttonVariationZoomIn.ShowMenuIndicator = false;
			this.m_buttonVariationZoomIn.ShowSettingsIndicator = false;
			this.m_buttonVariationZoomIn.Size = new global::System.Drawing.Size(100, 83);
			this.m_buttonVariationZoomIn.Style = 0;
			this.m_buttonVariationZoomIn.TabIndex = 3;
			this.m_buttonVariationZoomIn.TextAlign = global::System.Drawing.ContentAlignment.BottomCenter;
			this.m_buttonVariationZoomIn.TextAntiAlias = false;
			this.m_buttonVariationZoomIn.TextOffset = 0;
			this.m_buttonVariationZoomIn.UseOverline = false;
			this.m_buttonVariationZoomIn.UseRightLine = false;
			this.m_buttonVariationZoomIn.UseVisualStyleBackColor = false;
			this.m_listViewStyles.Alignment = global::System.Windows.Forms.ListViewAlignment.Top;
			this.m_listViewStyles.AllowColumnReorder = false;
			this.m_listViewStyles.AscendingSortedImg = null;
			this.m_listViewStyles.AutoFocusWhileDragItem = false;
			this.m_listViewStyles.BorderStyle = global::System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_listViewStyles.CellSelectionColor = global::System.Drawing.Color.FromArgb(235, 93, 11);
			this.m_listViewStyles.ContextMenuStrip = this.m_contextMenuStripFeature;
			this.m_listViewStyles.CorruptImg = null;
			this.m_listViewStyles.DescendingSortedImg = null;
			this.m_listViewStyles.Dock = global::System.Windows.Forms.DockStyle.Fill;
			this.m_listViewStyles.EditMode = true;
			this.m_listViewStyles.FullRowSelect = true;
			this.m_listViewStyles.HideSelectionAdvanced = true;
			this.m_listViewStyles.IsLastColumnFill = true;
			this.m_listViewStyles.LabelEdit = false;
			this.m_listViewStyles.LoadingImg = null;
			this.m_listViewStyles.Location = new global::System.Drawing.Point(0, 83);
			this.m_listViewStyles.Margin = new global::System.Windows.Forms.Padding(6);
			this.m_listViewStyles.MultiSelect = true;
			this.m_listViewStyles.NAImg = null;
			this.m_listViewStyles.Name = "m_listViewStyles";
			this.m_listViewStyles.OverrideZoomingOnMouseWheel = false;
			this.m_listViewStyles.RowSelectionColor = global::System.Drawing.Color.FromArgb(235, 235, 235);
			this.m_listViewStyles.ShowItemText = true;
			this.m_listViewStyles.ShowProgressBar = true;
			this.m_listViewStyles.Size = new global::System.Drawing.Size(1618, 982);
			this.m_listViewStyles.SizeImageOfBothMode = new global::System.Drawing.Size(40, 40);
			this.m_listViewStyles.Sorted = global::System.Windows.Forms.SortOrder.Ascending;
			this.m_listViewStyles.SortedColumn = -1;
			this.m_listViewStyles.Sorting = global::System.Windows.Forms.SortOrder.Ascending;
			this.m_listViewStyles.TabIndex = 27;
			this.m_listViewStyles.ViewMode = global::Priteza.Framework.Skin.Controls.ImageListViewMode.LargeIcons;
			this.m_listViewStyles.DoubleClick += new global::System.EventHandler(this.listview_Style_double_clicked);
			this.m_contextMenuStripFeature.ImageScalingSize = new global::System.Drawing.Size(32, 32);
			this.m_contextMenuStripFeature.Items.AddRange(new global::System.Windows.Forms.ToolStripItem[]
			{
				this.m_menuItemAddStyle,
				this.toolStripMenuItem2,
				this.m_menuItemCopyStyle,
				this.m_menuItemPasteStyle,
				this.m_menuItemDeleteStyle,
				this.toolStripMenuItem3,
				this.m_menuItemDefaultOptions,
				this.toolStripMenuItem1,
				this.m_menuItemStyleProperties
			});
			this.m_contextMenuStripFeature.Name = "m_contextMenuStripFeature";
			this.m_contextMenuStripFeature.Size = new global::System.Drawing.Size(420, 294);
			this.m_contextMenuStripFeature.Opening += new global::System.ComponentModel.CancelEventHandler(this.m_contextMenuStripFeature_Opening);
			this.m_menuItemAddStyle.Name = "m_menuItemAddStyle";
			this.m_menuItemAddStyle.Size = new global::System.Drawing.Size(419, 38);
			this.m_menuItemAddStyle.Text = "Add Style";
			this.m_menuItemAddStyle.Click += new global::System.EventHandler(this.buttonAddStyle_Click);
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.Size = new global::System.Drawing.Size(416, 6);
			this.m_menuItemCopyStyle.Name = "m_menuItemCopyStyle";
			this.m_menuItemCopyStyle.Size = new global::System.Drawing.Size(419, 38);
			this.m_menuItemCopyStyle.Text = "Copy";
			this.m_menuItemCopyStyle.Click += new global::System.EventHandler(this.m_menuItemCopyStyle_Click);
			this.m_menuItemPasteStyle.Name = "m_menuItemPasteStyle";
			this.m_menuItemPasteStyle.Size = new global::System.Drawing.Size(419, 38);
			this.m_menuItemPasteStyle.Text = "Paste";
			this.m_menuItemPasteStyle.Click += new global::System.EventHandler(this.m_menuItemPasteStyle_Click);
			this.m_menuItemDeleteStyle.Name = "m_menuItemDeleteStyle";
			this.m_menuItemDeleteStyle.Size = new global::System.Drawing.Size(419, 38);
			this.m_menuItemDeleteStyle.Text = "Delete";
			this.m_menuItemDeleteStyle.Click += new global::System.EventHandler(this.m_menuItemDeleteStyle_Click);
			this.toolStripMenuItem3.Name = "toolStripMenuItem3";
			this.toolStripMenuItem3.Size = new global::System.Drawing.Size(416, 6);
			this.m_menuItemDefaultOptions.Name = "m_menuItemDefaultOptions";
			this.m_menuItemDefaultOptions.Size = new global::System.Drawing.Size(419, 38);
			this.m_menuItemDefaultOptions.Text = "Edit Default Options (Favorites)";
			this.m_menuItemDefaultOptions.Click += new global::System.EventHandler(this.m_menuItemDefaultOptions_Click);
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new global::System.Drawing.Size(416, 6);
			this.m_menuItemStyleProperties.Name = "m_menuItemStyleProperties";
			this.m_menuItemStyleProperties.Size = new global::System.Drawing.Size(419, 38);
			this.m_menuItemStyleProperties.Text = "Properties";
			this.m_menuItemStyleProperties.Click += new global::System.EventHandler(this.style_properties_handler);
			base.AutoScaleDimensions = new global::System.Drawing.SizeF(12f, 25f);
			base.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
			base.Controls.Add(this.m_listViewStyles);
			base.Controls.Add(this.panelTopVariationItemsList);
			base.Margin = new global::System.Windows.Forms.Padding(4);
			base.Name = "IDMStylesListControl";
			base.Size = new global::System.Drawing.Size(1618, 1065);
			this.panelTopVariationItemsList.ResumeLayout(false);
			this.m_contextMenuStripFeature.ResumeLayout(false);
			base.ResumeLayout(false);
		}

		/// <summary>
		/// Guards InitializeControls so that the icons, the image lists and the combo items are set
		/// up only once.
		/// </summary>
		private bool m_controlInitializationCompleted;

		/// <summary>
		/// Static and shared by every instance of this control for the life of the process. It is
		/// filled by Copy and read by Paste and by the menu's Opening handler.
		/// </summary>
		public static List<IDMStyle> CopiedStyles = new List<IDMStyle>();

		private IContainer components;

		private global::Priteza.Framework.Skin.Controls.ImageListView m_listViewStyles;

		private global::System.Windows.Forms.Panel panelTopVariationItemsList;

		private global::Priteza.Framework.Skin.Controls.AdvancedComboBox m_comboBoxViewMode;

		private global::System.Windows.Forms.Label m_labelViewMode;

		private global::Priteza.Framework.Skin.Controls.AdvancedButton m_buttonVariationZoomOut;

		private global::Priteza.Framework.Skin.Controls.AdvancedButton m_buttonVariationZoomIn;

		private global::System.Windows.Forms.ContextMenuStrip m_contextMenuStripFeature;

		private global::System.Windows.Forms.ToolStripMenuItem m_menuItemDefaultOptions;

		private global::System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;

		private global::System.Windows.Forms.ToolStripMenuItem m_menuItemCopyStyle;

		private global::System.Windows.Forms.ToolStripMenuItem m_menuItemPasteStyle;

		private global::System.Windows.Forms.ToolStripMenuItem m_menuItemAddStyle;

		private global::System.Windows.Forms.ToolStripMenuItem m_menuItemDeleteStyle;

		private global::Priteza.Framework.Skin.Controls.AdvancedButton m_buttonDeleteStyle;

		private global::Priteza.Framework.Skin.Controls.AdvancedButton m_buttonEditStyle;

		private global::Priteza.Framework.Skin.Controls.AdvancedButton m_buttonAddStyle;

		private global::System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;

		private global::System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;

		private global::System.Windows.Forms.ToolStripMenuItem m_menuItemStyleProperties;
	}
}
