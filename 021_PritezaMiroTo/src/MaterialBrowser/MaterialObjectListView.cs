/*
 * Presents material library entries in a paged image list. One of the Fill overloads loads and
 * sorts the objects of a brand, a series or a group into DatabaseObjects. Filters and quick search
 * narrow that list into ObjectsToShow, and ReloadItems builds the page tabs and shows one page of
 * items. Every Fill calls Clear before storing its brand, series or group, and ShowLandingPage,
 * GetBackButtonText and HasValidBreadCrumb read that key as breadcrumb state. A hosted landing
 * control can replace the list; it is created on the first SetLandingPageVisibility call and must
 * exist before UpdateLandingControl runs. InitControl is needed after construction to set up image
 * lists, drag handlers, sort options and skin colours, and list selection, double click and drag
 * events reach the owner through this control's own events.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary;
using Priteza.Framework;
using Priteza.Framework.DB.MaterialLibrary;
using static Priteza.Framework.Get;
using Priteza.Framework.Materials;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Util;
using Priteza.Framework.UI;
using WPFControls.LandingControl;

#endregion

namespace Priteza.MiroTo.MaterialBrowser
{
	/// <summary>
	/// Represents a control that aggregates a list view on which displayed MaterialObjects, a tool bar for quick search
	/// and sorting, and page tabs.
	/// </summary>
	public partial class MaterialObjectListView : UserControl
	{
		private readonly List<IMaterialLibraryListItem> DatabaseMaterialObjects = new List<IMaterialLibraryListItem>();

		/// <summary>
		/// Details-view column definitions, built once by CreateMaterialDetailsGridColumns on the
		/// first switch to Details or Both mode and null until then.
		/// </summary>
		private List<DataGridViewColumn> m_materialDetailsDataGridViewColumn;

		/// <summary>
		/// Landing-page visibility as last set by SetLandingPageVisibility, kept so a call can
		/// report whether it changed anything.
		/// </summary>
		private bool m_enableLandingPage;
		/// <summary>
		/// Static, so it is shared by every instance: whichever instance last ran FillLandingHost
		/// decides the control that UpdateLandingControl works on.
		/// </summary>
		private static SeriesLandingControl m_seriesLandingControl;
		private System.ComponentModel.IContainer components = null;

		// Main controls on MaterialBrowser panel which aggregates all library controls.
		protected ImageListView m_listViewObjects;
		private Panel m_panelToolBar;
		private Panel m_pageControlPanel;
		private AdvancedTabControl m_tabControlCounter;
		private AdvancedTextBox m_textBoxQuickSearch;
		private Label m_labelQuickSearch;
		private AdvancedComboBox m_sourtByComboBox;
		private Label m_labelSortBy;
		private AdvancedPanel m_panelMain;
		private ElementHost m_landingHost;

		/// <summary>
		/// Creates an instance of a control.
		/// </summary>
		public MaterialObjectListView()
		{
			InitializeComponent();
			// Only the tab strip height is rescaled at other DPIs; the width stays at the
			// designer's 806 pixels.
			if (DeviceDpi != 96)
			{
				m_tabControlCounter.Size = new Size(806, DpiCompensateHelper.CompensateDpi(24));
			}
		}

		public void InitControl()
		{
			m_listViewObjects.ViewMode = ImageListViewMode.Thumbnails;

			// Create large image ImageList
			m_listViewObjects.LargeImgList = new ImageList { ImageSize = new Size(256, 256) };
			// The 256x256 starting size is replaced through SetLargeImageSize with the thumbnail
			// size kept in the module properties, which OnListView_ZoomChanged updates after each
			// zoom.
			m_listViewObjects.SetLargeImageSize(ModuleProperties.Instance.CurrentMaterialBrowserThumbSize);
			m_listViewObjects.LargeImgList.ColorDepth = ColorDepth.Depth24Bit;

			// Create small image imageList
			m_listViewObjects.SmallImgList = new ImageList { ImageSize = new Size(20, 20) };
			// InitializeComponent already subscribes this handler, so removing it first leaves one
			// subscription instead of two.
			m_listViewObjects.ItemDrag -= OnListView_ItemDrag;
			m_listViewObjects.ItemDrag += OnListView_ItemDrag;
			m_listViewObjects.DragOver += OnListView_DragOver;
			m_listViewObjects.DragDrop += OnListView_DragDrop;
			m_listViewObjects.OverrideZoomingOnMouseWheel = true;

			m_listViewObjects.InitStandardImages();
			UpdateColors();

			// The item order is relied on by OnSortByComboBox_SelectedIndexChanged: index 0 means
			// newly added and index 1 means name.
			m_sourtByComboBox.Items.Add(ControlsStrings.NEWLY_ADDED);
			m_sourtByComboBox.Items.Add(FrameworkStrings.NAME);
			if (ModuleProperties.Instance.MaterialBrowserSortMode == MaterialBrowserSortModes.NewlyAdded)
			{
				m_sourtByComboBox.SelectedIndex = 0;
			}
			else
			{
				m_sourtByComboBox.SelectedIndex = 1;
			}

			// Subscribed after the initial SelectedIndex is set, so restoring the saved mode
			// neither writes it back nor reloads the list. Theme changes recolour the list and
			// toolbar through UpdateColors.
			m_sourtByComboBox.SelectedIndexChanged += OnSortByComboBox_SelectedIndexChanged;
			Get.SkinManager.SkinThemeChanged += OnSkinManager_SkinThemeChanged;
		}

		/// <summary>
		/// Compares viewMode against localized strings; any other string only reloads. Details and
		/// Both get a fresh 60x60 small image list scaled for DPI and clear the large images, so
		/// previews load again at the new size. Thumbnails clears both image lists and the items.
		/// In every case the current page is then shown again without rebuilding the tabs.
		/// </summary>
		public void SetViewMode(string viewMode)
		{
			if (viewMode == ControlsStrings.DETAILS)
			{
				m_listViewObjects.ViewMode = ImageListViewMode.Details;

				m_listViewObjects.SmallImgList.Images.Clear();
				m_listViewObjects.SmallImgList = new ImageList
				{
					ImageSize = DpiCompensateHelper.CompensateDpi(new Size(60, 60))
				};
				m_listViewObjects.SizeImageOfBothMode = DpiCompensateHelper.CompensateDpi(new Size(60, 60));

				m_listViewObjects.LargeImgList.Images.Clear();

				// Column definitions are created only once; later switches reuse them.
				CreateMaterialDetailsGridColumns();
			}

			if (viewMode == ControlsStrings.BOTH)
			{
				m_listViewObjects.ViewMode = ImageListViewMode.Both;

				m_listViewObjects.SmallImgList.Images.Clear();
				m_listViewObjects.SmallImgList = new ImageList
				{
					ImageSize = DpiCompensateHelper.CompensateDpi(new Size(60, 60))
				};
				m_listViewObjects.SizeImageOfBothMode = DpiCompensateHelper.CompensateDpi(new Size(60, 60));

				m_listViewObjects.LargeImgList.Images.Clear();

				CreateMaterialDetailsGridColumns();
			}
			else if (viewMode == ControlsStrings.THUMBNAILS)
			{
				m_listViewObjects.LargeImgList.Images.Clear();
				m_listViewObjects.SmallImgList.Images.Clear();
				m_listViewObjects.Items.Clear();
				m_listViewObjects.ViewMode = ImageListViewMode.Thumbnails;
			}

			ReloadItems(false, m_tabControlCounter.SelectedIndex);
		}

		/// <summary>
		/// Creates the eleven read-only, automatically sortable details columns and hands them to
		/// the list view. Their order must match FillItem, where the item text fills the first
		/// column and ten sub items fill the rest in the same order. Names and tags are fixed
		/// English keys, while header texts are localized.
		/// </summary>
		private void CreateMaterialDetailsGridColumns()
		{
			if (m_materialDetailsDataGridViewColumn == null)
			{
				var orderNumColumn = new DataGridViewColumn
				{
					HeaderText = FrameworkStrings.ORDER_NUMBER,
					Name = "Order number",
					Tag = "Order number"
				};

				var nameColumn = new DataGridViewColumn
				{
					HeaderText = FrameworkStrings.NAME,
					Name = "Name",
					Tag = "Name"
				};

				var descriptionColumn = new DataGridViewColumn
				{
					HeaderText = FrameworkStrings.DESCRIPTION,
					Name = "Description",
					Tag = "Description"
				};

				var typeColumn = new DataGridViewColumn
				{
					HeaderText = FrameworkStrings.TYPE,
					Name = "Type",
					Tag = "Type"
				};

				var widthColumn = new DataGridViewColumn
				{
					HeaderText = FrameworkStrings.WIDTH,
					Name = "Width",
					Tag = "Width"
				};

				var heightColumn = new DataGridViewColumn
				{
					HeaderText = FrameworkStrings.HEIGHT,
					Name = "Height",
					Tag = "Height"
				};

				var previewNameColumn = new DataGridViewColumn
				{
					HeaderText = FrameworkStrings.TEXTURES,
					Name = "Preview name",
					Tag = "Preview name"
				};

				var assignModeColumn = new DataGridViewColumn
				{
					HeaderText = ControlsStrings.ASSIGN_MODE,
					Name = "Assign mode",
					Tag = "Assign mode"
				};

				var transparencyColumn = new DataGridViewColumn
				{
					HeaderText = FrameworkStrings.TRANSPARENCY,
					Name = "Transparency",
					Tag = "Transparency"
				};

				var reflectionColumn = new DataGridViewColumn
				{
					HeaderText = FrameworkStrings.REFLECTION,
					Name = "Reflection",
					Tag = "Reflection"
				};

				var priceColumn = new DataGridViewColumn
				{
					HeaderText = FrameworkStrings.PRICE,
					Name = "Price",
					Tag = "Price"
				};



				m_materialDetailsDataGridViewColumn = new List<DataGridViewColumn>
				{
					orderNumColumn,
					nameColumn,
					descriptionColumn,
					typeColumn,
					widthColumn,
					heightColumn,
					previewNameColumn,
					assignModeColumn,
					transparencyColumn,
					reflectionColumn,
					priceColumn
				};

				foreach (var column in m_materialDetailsDataGridViewColumn)
				{
					column.ReadOnly = true;
					column.SortMode = DataGridViewColumnSortMode.Automatic;
				}

				m_listViewObjects.SetDataGridViewColumns(m_materialDetailsDataGridViewColumn, false);
			}
		}

		private void OnSkinManager_SkinThemeChanged(object sender, EventArgs e)
		{
			UpdateColors();
		}

		/// <summary>
		/// Applies a skin to the controls.
		/// </summary>
		private void UpdateColors()
		{
			m_listViewObjects.BackColor = ColorSchema.ListViewBackColor;
			m_listViewObjects.ForeColor = ColorSchema.FontColor;
			m_listViewObjects.RefreshLoadingImage();

			m_panelToolBar.BackColor = ColorSchema.PanelBackgroundColor;
			m_panelToolBar.ForeColor = ColorSchema.FontColor;
		}

		#region Filling

		/// <summary>
		/// Breadcrumb state: each Fill clears all three before setting its own key, so after a Fill
		/// at most one of them is non-null.
		/// </summary>
		private MaterialBrand CurrentDatabaseBrand { get; set; }
		private MaterialSeries CurrentDatabaseSeries { get; set; }
		private MaterialLibraryGroup CurrentMaterialGroup { get; set; }

		/// <summary>
		/// ObjectsToShow is the filtered subset that paging works on, while DatabaseObjects keeps
		/// the full sorted result of the last Fill as the starting point for every later filter.
		/// </summary>
		private List<IMaterialLibraryListItem> ObjectsToShow { get; set; }
		private List<IMaterialLibraryListItem> DatabaseObjects { get; set; }

		private List<IMaterialLibraryListItem> CurrentMaterialObjects
		{
			get { return DatabaseMaterialObjects; }
		}

		/// <summary>
		/// Number of objects per page, read from the module properties at each use; ReloadItems and
		/// SetSelectMaterialObjectByID treat values below 1 as 1.
		/// </summary>
		private int CountPages
		{
			get { return ModuleProperties.Instance.CountMaterialObjectToShowPerPage; }
		}

		/// <summary>
		/// Set while ReloadItems changes the tab selection, so
		/// OnTabControlCounter_SelectedIndexChanged does not start a second reload.
		/// </summary>
		private bool IsFillingListView { get; set; }

		/// <summary>
		/// Shows one page of ObjectsToShow, CountPages objects a page. With resetPages the page tabs
		/// are built again, one tab a page, shown only when there is more than one. The page index
		/// starts at 0.
		/// </summary>
		private void ReloadItems(bool resetPages, int page)
		{
			// The tab selection below must not reload the page a second time.
			IsFillingListView = true;
			try
			{
				// A zero or negative setting would divide by zero or show nothing, so at least one
				// object a page is used.
				int countPerPage = Math.Max(1, CountPages);
				int objectsCount = ObjectsToShow == null ? 0 : ObjectsToShow.Count;
				if (resetPages)
				{
					m_tabControlCounter.TabPages.Clear();
					// Rounds up: with 45 objects and 20 a page, pagesCount is (45 + 19) / 20 = 3,
					// and page 2 later shows indices 40 to 44 because end is Min(45, 60).
					int pagesCount = (objectsCount + countPerPage - 1) / countPerPage;
					for (int i = 0; i < pagesCount; i++)
					{
						m_tabControlCounter.TabPages.Add((i + 1).ToString());
					}
					// A single page or an empty list hides the strip; an empty list leaves no tabs
					// at all.
					m_tabControlCounter.Visible = pagesCount > 1;
				}

				// An index beyond the tabs, or -1 when none is selected, falls back to the first
				// page.
				if (page < 0 || page >= m_tabControlCounter.TabPages.Count)
				{
					page = 0;
				}
				// Setting SelectedIndex raises the tab change event, which IsFillingListView turns
				// into a no-op here.
				if (m_tabControlCounter.TabPages.Count > 0 && m_tabControlCounter.SelectedIndex != page)
				{
					m_tabControlCounter.SelectedIndex = page;
				}

				// BeginUpdate and EndUpdate bracket the rebuild so the list is redrawn once rather
				// than for every added item.
				m_listViewObjects.BeginUpdate();
				m_listViewObjects.Items.Clear();
				int end = Math.Min(objectsCount, (page + 1) * countPerPage);
				for (int i = page * countPerPage; i < end; i++)
				{
					ImageListViewItemMaterialObject item = new ImageListViewItemMaterialObject(ObjectsToShow[i]);
					FillItem(item, ObjectsToShow[i]);
					m_listViewObjects.Items.Add(item);
				}
				m_listViewObjects.EndUpdate();
			}
			finally
			{
				IsFillingListView = false;
			}
		}

		/// <summary>
		/// Shows the page that holds the material object with this id and selects it there; an id
		/// that is not in the list changes nothing.
		/// </summary>
		public void SetSelectMaterialObjectByID(uint materialObjectID)
		{
			// Only MaterialObject entries can match; other list items are skipped, and an id that
			// is not found returns before anything changes.
			int index = ObjectsToShow == null ? -1 : ObjectsToShow.FindIndex(x => x is MaterialObject m && m.ObjectID == materialObjectID);
			if (index < 0) return;
			int countPerPage = Math.Max(1, CountPages);
			// With 20 a page, index 45 shows page 45 / 20 = 2 and selects position 45 % 20 = 5 on
			// it.
			ReloadItems(false, index / countPerPage);
			m_listViewObjects.SetSelectedIndex(index % countPerPage);
		}

		/// <summary>
		/// Empties the list and its page tabs; the shown brand, series and group are forgotten, so
		/// the next Fill loads again.
		/// </summary>
		public void Clear()
		{
			// SearchText and the type and size selections are kept, so the next Filter call
			// applies them again.
			m_listViewObjects.Items.Clear();
			m_tabControlCounter.TabPages.Clear();
			ObjectsToShow = null;
			DatabaseObjects = null;
			CurrentDatabaseBrand = null;
			CurrentDatabaseSeries = null;
			CurrentMaterialGroup = null;
		}

		/// <summary>
		/// Fills the list of database materials according tot he specified brand.
		/// </summary>
		/// <param name="databaseBrand">The selected database brand.</param>
		/// <param name="force">Determinates the list should be refilled even for the same brand</param>
		public void Fill(MaterialBrand databaseBrand, bool force = false)
		{
			// The same brand without force keeps the shown list and only resumes thumbnail
			// loading; after Clear a null brand also matches, so the list stays empty.
			if (CurrentDatabaseBrand == databaseBrand && !force)
			{
				m_listViewObjects.ResumeLoadListViewImages();
				return;
			}

			Clear();
			CurrentDatabaseBrand = databaseBrand;

			List<MaterialObject> foundMaterialObjects = new List<MaterialObject>();
			if (databaseBrand != null)
			{
				SetBackColorListView(Color.FromArgb(databaseBrand.BackgroundColor));

				// A null brand skips the database and leaves an empty list, giving no tabs and no
				// items.
				foundMaterialObjects = MaterialLibraryDBManager.Instance.GetManufacturerDBManager(databaseBrand)
																	.GetMaterialObjects();
			}

			List<IMaterialLibraryListItem> tmpObjectsToShow = foundMaterialObjects.Cast<IMaterialLibraryListItem>().ToList();
			// Sorted by name, then description, using SortMaterialObjects.
			tmpObjectsToShow.Sort(SortMaterialObjects);
			
			DatabaseObjects = tmpObjectsToShow;
			// A separate copy, so narrowing ObjectsToShow later never changes DatabaseObjects.
			ObjectsToShow = new List<IMaterialLibraryListItem>(DatabaseObjects);

			ReloadItems(true, 0);
		}

		/// <summary>
		/// Comparison used for every list in this class: orders by Name with culture-aware
		/// string.Compare, and by Description when the names are equal; a null string sorts before
		/// any text.
		/// </summary>
		public int SortMaterialObjects(IMaterialLibraryListItem x, IMaterialLibraryListItem y)
		{
			if (string.Compare(x.Name, y.Name) == 0)
				return string.Compare(x.Description, y.Description);
			return string.Compare(x.Name, y.Name);
		}

		/// <summary>
		/// Fills the list of database materials according tot he specified series.
		/// </summary>
		/// <param name="databaseSeries">The selected database series.</param>
		/// <param name="forse">Determinates the list should be refilled even for the same series</param>
		public void Fill(MaterialSeries databaseSeries, bool forse = false)
		{
			// Unlike the other overloads, this one needs a non-null series, because the series'
			// brand is read right after Clear.
			if (false == forse && CurrentDatabaseSeries == databaseSeries)
			{
				m_listViewObjects.ResumeLoadListViewImages();
				return;
			}

			Clear();
			CurrentDatabaseSeries = databaseSeries;
			SetBackColorListView(Color.FromArgb(databaseSeries.Brand.BackgroundColor));


			// Loads only the objects of this series, through the database manager of the series'
			// brand.
			List<MaterialObject> foundMaterialObjects = MaterialLibraryDBManager.Instance.GetManufacturerDBManager(databaseSeries.Brand)
																   .GetMaterialObjects(databaseSeries);

			List<IMaterialLibraryListItem> tmpDatabaseObjects = foundMaterialObjects.Cast<IMaterialLibraryListItem>().ToList();
			tmpDatabaseObjects.Sort(SortMaterialObjects);			
			DatabaseObjects = tmpDatabaseObjects;

			ObjectsToShow = new List<IMaterialLibraryListItem>(DatabaseObjects);

			ReloadItems(true, 0);
		}

		/// <summary>
		/// Fills the list of database materials according tot he specified group.
		/// </summary>
		/// <param name="materialGroup">The selected group.</param>
		/// <param name="force">Determinates the list should be refilled even for the same group</param>
		public void Fill(MaterialLibraryGroup materialGroup, bool force = false)
		{
			if (CurrentMaterialGroup == materialGroup && !force)
			{
				m_listViewObjects.ResumeLoadListViewImages();
				return;
			}

			Clear();
			CurrentMaterialGroup = materialGroup;
			SetBackColorListView(Color.White);

			var result = new List<IMaterialLibraryListItem>();
			List<MaterialObject> materialObjects = new List<MaterialObject>();

			if (materialGroup != null)
			{
				// A null group leaves the object list empty; group members come from the library
				// manager itself rather than from a brand database.
				materialObjects = MaterialLibraryDBManager.Instance.GetMaterialObjects(materialGroup);
			}

			result.AddRange(materialObjects);
			result.Sort(SortMaterialObjects);

			// Entries of group.Databases are sorted with the same comparison and placed before all
			// material objects. Reversing and then inserting each one at index 0 keeps them
			// ascending: sorted A, B, C becomes C, B, A, and inserting C, then B, then A puts A,
			// B, C at the front.
			if (materialGroup?.Databases != null)
			{
				var sortedBrands = new List<IMaterialLibraryListItem>(materialGroup.Databases);
				sortedBrands.Sort(SortMaterialObjects);

				sortedBrands.Reverse();
				foreach (var m in sortedBrands)
				{
					result.Insert(0, m);
				}
			}

			DatabaseObjects = result;
			ObjectsToShow = new List<IMaterialLibraryListItem>(DatabaseObjects);

			ReloadItems(true, 0);
		}

		/// <summary>
		/// Sub items are cleared first so each call starts from an empty row. Material objects get
		/// the order number as text and ten sub items in the column order of
		/// CreateMaterialDetailsGridColumns; any other list item gets only its name and one
		/// description sub item.
		/// </summary>
		private void FillItem(ImageListViewItem item, IMaterialLibraryListItem databaseListItem)
		{
			item.SubItems.Clear();

			MaterialObject databaseObject;
			if (null != (databaseObject = databaseListItem as MaterialObject))
			{
				item.Text = databaseObject.OrderNumber;

				item.SubItems.Add(databaseObject.Name);
				item.SubItems.Add(databaseObject.Description);
				// A type id unknown to MaterialTypeManager gives a null sub item text instead of
				// an exception.
				item.SubItems.Add(MaterialTypeManager.Instance.GetMaterialType(databaseObject.MaterialTypeID)?.Description);
				item.SubItems.Add(databaseObject.TextureWidth.ToString());
				item.SubItems.Add(databaseObject.TextureHeight.ToString());
				item.SubItems.Add(Path.GetFileName(databaseObject.ThumbnailFileName));
				// Assign modes without a localized string fall back to the enum member name.
				string AssignModeStr = databaseObject.AssignMode.ToString();
				if (databaseObject.AssignMode == MaterialObject.AssignModes.ResetAllParameters)
				{
					AssignModeStr = ControlsStrings.RESET_ALL_PARAMETERS;
				}
				else if (databaseObject.AssignMode == MaterialObject.AssignModes.ResetAllExceptMaps)
				{
					AssignModeStr = ControlsStrings.RESET_ALL_EXCEPT_MAPS;
				}
				else if (databaseObject.AssignMode == MaterialObject.AssignModes.NoReset)
				{
					AssignModeStr = ControlsStrings.NO_RESET;
				}
				item.SubItems.Add(AssignModeStr);
				item.SubItems.Add(databaseObject.Material.Transparency.ToString());
				item.SubItems.Add(databaseObject.Material.Reflectivity.ToString());
				item.SubItems.Add(databaseObject.Price.ToString());
			}
			else
			{
				item.Text = databaseListItem.Name;
				item.SubItems.Add(databaseListItem.Description);
			}

		}

		/// <summary>
		/// Only the first selected item is updated, because the loop breaks after it. A given
		/// materialObject also replaces that item's Tag, which SelectedMaterialObject and the
		/// selection events read.
		/// </summary>
		public void ReloadPreviewOfSelectedItem(Image previewImage, MaterialObject materialObject = null)
		{
			foreach (ImageListViewItemMaterialObject item in m_listViewObjects.SelectedItems)
			{
				item.SetImage(previewImage);
				item.Refresh();

				if (materialObject != null)
				{
					item.Tag = materialObject;
				}

				m_listViewObjects.RefreshItem(item);
				break;
			}

			m_listViewObjects.Invalidate();
		}

		/// <summary>
		/// Unlike ReloadPreviewOfSelectedItem, every selected item loses its image and is
		/// refreshed, so each of their previews loads again.
		/// </summary>
		public void ReloadSelectedItems()
		{
			foreach (ImageListViewItemMaterialObject item in m_listViewObjects.SelectedItems)
			{
				item.SetImage(null);
				item.Refresh();
				m_listViewObjects.RefreshSingleItem(item, true, false);
			}

			m_listViewObjects.Invalidate();
		}

		#endregion


		#region Quick search

		private bool DissableQuickSearch { get; set; }
		/// <summary>
		/// Last text passed to QuickSearch; GetSearchedItems applies it together with the type and
		/// size selections.
		/// </summary>
		public string SearchText { get; set; }

		/// <summary>
		/// Quick search a material object in the list on the specified text.
		/// </summary>
		/// <param name="searchText">Text to compare material items with.</param>
		public void QuickSearch(string searchText)
		{
			// Each call starts from the full DatabaseObjects and does not apply the type, width
			// and height selections, which only Filter uses. With text, an entry is kept only if
			// it is a MaterialObject whose order number, description and name, joined by spaces
			// and lower-cased, contain the text. Empty text shows every entry again, brands
			// included.
			SearchText = searchText;
			var materialObjects = DatabaseObjects;
			if (null == materialObjects)
			{
				return;
			}

			var foundedMaterialObjects = new List<IMaterialLibraryListItem>();

			if (!string.IsNullOrEmpty(searchText))
			{
				foreach (var mLI in materialObjects)
				{
					var mObject = mLI as MaterialObject;
					if (null != mObject)
					{
						string searchString = (mObject).OrderNumber + " " + (mObject).Description + " " + (mObject).Name;
						if (searchString.ToLowerInvariant().Contains(searchText))
						{
							foundedMaterialObjects.Add(mObject);
						}
					}
				}
			}
			else
			{
				foundedMaterialObjects.AddRange(materialObjects);
			}

			ObjectsToShow = foundedMaterialObjects;

			// Tabs are rebuilt and the first page shown, because the number of results may have
			// changed.
			ReloadItems(true, 0);
		}

		#endregion

		#region Zoom

		public void ZoomIn()
		{
			m_listViewObjects.ZoomIn();
		}

		/// <summary>
		/// Raised by the list view after a zoom. The new large image size is saved so InitControl
		/// restores it next time, and the current page is shown again at that size under a wait
		/// cursor.
		/// </summary>
		public void OnListView_ZoomChanged()
		{
			using (new WaitCursor())
			{
				SaveMaterialBrowserSize();
				ReloadItems(false, m_tabControlCounter.SelectedIndex);
			}
		}

		public void Reload()
		{
			ReloadItems(false, m_tabControlCounter.SelectedIndex);
		}

		public void ZoomOut()
		{
			m_listViewObjects.ZoomOut();
		}

		private void SaveMaterialBrowserSize()
		{
			ModuleProperties.Instance.CurrentMaterialBrowserThumbSize = m_listViewObjects.LargeImgList.ImageSize;
		}

		#endregion

		#region Drag & Drop

		/// <summary>
		/// Drags only MaterialObject items, as a region material with the Link effect. When the
		/// thumbnail file exists the drag goes through PictureDragDrop with the image path;
		/// otherwise a plain drag is started from the list view.
		/// </summary>
		private void OnListView_ItemDrag(object sender, ItemDragEventArgs e)
		{
			var item = m_listViewObjects.SelectedItem;
			MaterialObject materialObject = item.Tag as MaterialObject;
			if (materialObject == null)
			{
				return;
			}

			string imagePath = materialObject.ThumbnailFileName;
			if (!File.Exists(imagePath))
			{
				m_listViewObjects.DoDragDrop(MaterialsHelper.CreateRegionMaterial(materialObject), DragDropEffects.Link);
				return;
			}
			PictureDragDrop.DoDragDrop(imagePath, MaterialsHelper.CreateRegionMaterial(materialObject), DragDropEffects.Link);
		}

		/// <summary>
		/// Re-raised from the inner list with this control as the sender, so owners subscribe here
		/// rather than on the list view.
		/// </summary>
		public event DragEventHandler DragOver;
		private void OnListView_DragOver(object sender, DragEventArgs e)
		{
			if (DragOver != null)
				DragOver(this, e);
		}

		public event DragEventHandler DragDrop;
		private void OnListView_DragDrop(object sender, DragEventArgs e)
		{
			if (DragDrop != null)
				DragDrop(this, e);
		}

		#endregion

		#region Control event handler

		public void SetBackColorListView(Color color)
		{
		}

		/// <summary>
		/// Raises SelectedIndexChanged only while an item is selected; the object passed is null
		/// when that item's Tag is not a MaterialObject.
		/// </summary>
		private void OnListView_SelectedIndexChanged(object sender, EventArgs e)
		{

			if (m_listViewObjects.SelectedItem == null)
			{
				return;
			}
			MaterialObject mObject = m_listViewObjects.SelectedItem.Tag as MaterialObject;

			if (SelectedIndexChanged != null)
				SelectedIndexChanged(this, mObject);
		}

		public event SelectedIndexChangedDelegate SelectedIndexChanged;

		public event EventHandler DoubleClick;
		/// <summary>
		/// Forwards the double click only when an item is selected and its Tag is a library list
		/// item.
		/// </summary>
		private void OnListView_DoubleClick(object sender, EventArgs e)
		{
			if (m_listViewObjects.SelectedItem == null)
			{
				return;
			}

			IMaterialLibraryListItem databaseObject = m_listViewObjects.SelectedItem.Tag as IMaterialLibraryListItem;
			if (null == databaseObject)
			{
				return;
			}

			if (DoubleClick != null)
				DoubleClick(this, e);
		}

		#endregion

		/// <summary>
		/// Stores the chosen mode in the module properties by index, matching the item order set in
		/// InitControl, then rebuilds the tabs and shows the first page.
		/// </summary>
		private void OnSortByComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (m_sourtByComboBox.SelectedIndex == 0)
			{
				ModuleProperties.Instance.MaterialBrowserSortMode = MaterialBrowserSortModes.NewlyAdded;
			}
			if (m_sourtByComboBox.SelectedIndex == 1)
			{
				ModuleProperties.Instance.MaterialBrowserSortMode = MaterialBrowserSortModes.Name;
			}
			ReloadItems(true, 0);
		}
		public MaterialObject SelectedMaterialObject
		{
			get
			{
				if (m_listViewObjects.SelectedItem == null)
				{
					return null;
				}

				return m_listViewObjects.SelectedItem.Tag as MaterialObject;
			}
		}
		public MaterialBrand SelectedMaterialBrand
		{
			get
			{
				if (m_listViewObjects.SelectedItem == null)
				{
					return null;
				}

				return m_listViewObjects.SelectedItem.Tag as MaterialBrand;
			}
		}

		/// <summary>
		/// Returns the first item on the current page, not necessarily the first object overall.
		/// The result is null on an empty page or when that item's Tag is not a MaterialObject.
		/// </summary>
		internal MaterialObject GetDefaultMaterialObject()
		{
			if (m_listViewObjects.Items.Count == 0)
			{
				return null;
			}

			return m_listViewObjects.Items[0].Tag as MaterialObject;
		}

		/// <summary>
		/// Builds a new list on each call that holds only the MaterialObject tags of the selection;
		/// it is empty when nothing is selected.
		/// </summary>
		public List<MaterialObject> SelectedItems
		{
			get
			{
				List<MaterialObject> selectedMaterialObjects = new List<MaterialObject>();
				if (m_listViewObjects.SelectedItems.Count > 0)
				{
					foreach (ImageListViewItem item in m_listViewObjects.SelectedItems)
					{
						MaterialObject databaseObject = item.Tag as MaterialObject;
						if (null != databaseObject)
						{
							selectedMaterialObjects.Add(databaseObject);
						}
					}
				}
				return selectedMaterialObjects;
			}
		}

		/// <summary>
		/// Gets the size of the icon for navigation panel.
		/// </summary>
		private Size GetBackButtonIconSize()
		{
			return new Size(15, 15);
		}

		/// <summary>
		/// When selecting a tab is happened to show the tab page. Also fills the page.
		/// </summary>
		private void OnTabControlCounter_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Changes made by ReloadItems itself are ignored through IsFillingListView. Any other
			// change loads the selected page, and an index of -1, when no tab is selected, loads
			// nothing.
			if (IsFillingListView)
				return;
			using (new WaitCursor())
			{
				if (m_tabControlCounter.SelectedIndex != -1)
				{
					ReloadItems(false, m_tabControlCounter.SelectedIndex);
				}
			}
		}

		public void SetFocusToQuickSearch()
		{
			// Focus goes to the search box only while the toolbar is visible, and the designer
			// starts the toolbar hidden.
			if (m_panelToolBar.Visible)
			{
				m_textBoxQuickSearch.Focus();
				m_textBoxQuickSearch.Select();
			}
		}

		/// <summary>
		/// Creates the landing control on first use, then shows either it or the list view, never
		/// both. Returns true when the visibility differs from the previous call; the stored flag
		/// starts false, so hiding the page on the first call returns false.
		/// </summary>
		public bool SetLandingPageVisibility(bool isVisible)
		{
			if (m_landingHost.Child == null)
			{
				var materialLandingControl = FillLandingHost();
				m_landingHost.Child = materialLandingControl;
			}

			m_listViewObjects.Visible = !isVisible;

			m_landingHost.Visible = isVisible;

			var retVal = m_enableLandingPage != isVisible;

			m_enableLandingPage = isVisible;

			return retVal;
		}

		public SeriesLandingControl FillLandingHost()
		{
			// Each call makes a new control and stores it in the static field, so
			// UpdateLandingControl works on the newest one.
			m_seriesLandingControl = new SeriesLandingControl();
			m_seriesLandingControl.ItemClick += OnSeriesLandingControlItemClick;
			m_seriesLandingControl.GenerateLogo += MaterialObjectListView_GenerateLogo;
			return m_seriesLandingControl;
		}

		/// <summary>
		/// Looks for BrandID.jpg in a folder named after the brand id under the material library
		/// path. A read error, a missing file or a sender that is not a MaterialBrand gives null.
		/// </summary>
		private static Image MaterialObjectListView_GenerateLogo(object sender)
		{
			if (sender is MaterialBrand brand)
			{
				try
				{
					var logoPath = Path.Combine(PritezaSettings.MaterialLibraryPath, brand.BrandID, brand.BrandID + ".jpg");
					if (File.Exists(logoPath))
					{
						return ImageUtil.ReadImageFromFile(logoPath, true);
					}
				}
				catch { }

			}
			return null;
		}

		public void UpdateLandingControl()
		{
			var useSmallSize = true;
			// useSmallSize is overwritten by the out argument, and the method needs the landing
			// control from FillLandingHost. When the helper returns the source already shown, the
			// control is left untouched; otherwise it is cleared, resized and refilled, with
			// SelectedLandingItem as the selection.
			var items = LandingListItemsHelper.GetMaterialsLandingItems(IsDatabaseSelected, out useSmallSize, CurrentDatabaseBrand, CurrentMaterialGroup);
			if (m_seriesLandingControl.IsSameSource(items))
				return;

			m_seriesLandingControl.ClearItems();
			m_seriesLandingControl.UpdateSizeResources(useSmallSize);
			m_seriesLandingControl.SetSource(items, SelectedLandingItem);
		}

		public object SelectedLandingItem { get; set; }
		public bool IsDatabaseSelected { get; internal set; }

		public bool EnabledZoomIn { get { return m_listViewObjects.EnabledZoomIn; } }
		public bool EnabledZoomOut { get { return m_listViewObjects.EnabledZoomOut; } }

		public event EventHandler UpdateBackButton;
		/// <summary>
		/// Tells the owner to refresh its back button first, with a null sender and arguments, then
		/// decides. A group or a series never gets a landing page. A brand gets one only when the
		/// user setting allows it and the brand database has at least one series, and with nothing
		/// selected the answer is true.
		/// </summary>
		public bool ShowLandingPage()
		{
			UpdateBackButton?.Invoke(null, null);

			if (CurrentMaterialGroup != null)
				return false;

			if (CurrentDatabaseSeries != null)
				return false;

			if (CurrentDatabaseBrand != null)
			{
				if (false == PritezaSettings.CurrentUserSettings.ShowLandingPageInMaterialBrowser)
					return false;

				var db = MaterialLibraryDBManager.Instance.GetManufacturerDBManager(CurrentDatabaseBrand.BrandID);
				if (null == db)
					return false;

				List<MaterialSeries> series;
				try
				{
					// The connection is opened only to read the series and is closed in finally,
					// even if GetSeries throws.
					db.OpenConnection();
					series = db.GetSeries();
				}
				finally
				{
					db?.CloseConnection();
				}

				if (series.Count == 0)
					return false;
			}
			return true;
		}

		/// <summary>
		/// Checks in priority order: a shown series, then IsDatabaseSelected, then a group, then a
		/// brand, with back to all groups as the default.
		/// </summary>
		public string GetBackButtonText()
		{
			if (CurrentDatabaseSeries != null)
			{
				return FrameworkStrings.BACK_TO_BRAND;
			}

			if (IsDatabaseSelected)
			{
				return FrameworkStrings.BACK_TO_ALL_BRANDS;
			}

			//Material group
			if (CurrentMaterialGroup != null)
			{
				return FrameworkStrings.BACK_TO_ALL_GROUPS;
			}

			if (CurrentDatabaseBrand != null)
			{
				return FrameworkStrings.BACK_TO_GROUP;
			}

			if (IsDatabaseSelected)
			{
				return FrameworkStrings.BACK_TO_ALL_BRANDS;
			}

			return FrameworkStrings.BACK_TO_ALL_GROUPS;
		}

		/// <summary>
		/// True when the last Fill stored a brand, series or group; Clear, or a Fill with a null
		/// key, makes it false.
		/// </summary>
		internal bool HasValidBreadCrumb()
		{
			if (CurrentMaterialGroup != null)
				return true;

			if (CurrentDatabaseSeries != null)
				return true;

			if (CurrentDatabaseBrand != null)
				return true;

			return false;
		}

		public event LandingControlItemClickDelegate LandingControlItemClick;

		private void OnSeriesLandingControlItemClick(object tag)
		{
			LandingControlItemClick?.Invoke(tag);
		}

		/// <summary>
		/// Combo box entry for the type, width and height filters, with ToString giving the
		/// displayed text. Only the property set by the chosen constructor is meaningful; the other
		/// keeps its default.
		/// </summary>
		public class MaterialComboboxItem
		{
			public uint MaterialTypeId { get; }
			public double Size { get; }

			public MaterialComboboxItem(uint materialTypeId)
			{
				MaterialTypeId = materialTypeId;
				// A type id unknown to MaterialTypeManager leaves the display text null.
				name = MaterialTypeManager.Instance.GetMaterialType(materialTypeId)?.Description;
			}
			public MaterialComboboxItem(double size)
			{
				Size = size;
				name = size.ToString();
			}

			private string name;
			public override string ToString()
			{
				return name;
			}
		}

		/// <summary>
		/// Collects the distinct material type ids among the currently filtered items in the order
		/// they first appear, after a leading ALL string; entries that are not material objects add
		/// nothing.
		/// </summary>
		internal List<object> GetAvailableMaterialsAndTextures()
		{
			var result = new List<object>();
			var foudetTypes = new List<uint>();
			var items = GetSearchedItems();
			foreach (var item in items)
			{
				if (item is MaterialObject materialObject)
				{
					if (foudetTypes.Contains(materialObject.MaterialTypeID))
					{
						continue;
					}
					foudetTypes.Add(materialObject.MaterialTypeID);
				}
			}
			result.Add(FrameworkStrings.ALL);
			foreach (var materialType in foudetTypes)
			{
				result.Add(new MaterialComboboxItem(materialType));
			}
			return result;
		}

		/// <summary>
		/// Same as the type list but for texture widths, sorted ascending: widths 2, 1, 2 give ALL,
		/// 1, 2.
		/// </summary>
		internal List<object> GetAvailableMaterialsAndWidths()
		{
			var result = new List<object>();
			var foundWidth = new List<double>();
			var items = GetSearchedItems();
			foreach (var item in items)
			{
				if (item is MaterialObject materialObject)
				{
					if (foundWidth.Contains(materialObject.TextureWidth))
					{
						continue;
					}
					foundWidth.Add(materialObject.TextureWidth);
				}
			}
			foundWidth.Sort();
			result.Add(FrameworkStrings.ALL);
			foreach (var width in foundWidth)
			{
				result.Add(new MaterialComboboxItem(width));
			}
			return result;
		}

		/// <summary>
		/// Texture heights, collected and sorted the same way as the widths.
		/// </summary>
		internal List<object> GetAvailableMaterialsAndHeigths()
		{
			var result = new List<object>();
			var foundHeight = new List<double>();
			var items = GetSearchedItems();
			foreach (var item in items)
			{
				if (item is MaterialObject materialObject)
				{
					if (foundHeight.Contains(materialObject.TextureHeight))
					{
						continue;
					}
					foundHeight.Add(materialObject.TextureHeight);
				}
			}
			foundHeight.Sort();
			result.Add(FrameworkStrings.ALL);
			foreach (var height in foundHeight)
			{
				result.Add(new MaterialComboboxItem(height));
			}
			return result;
		}

		public uint? SelctedMaterialTypeId { get; set; }
		public double? SelctedWidth { get; set; }
		public double? SelctedHeight { get; set; }

		/// <summary>
		/// A null item clears the type selection; each change runs Filter, which rebuilds the tabs
		/// and shows the first page.
		/// </summary>
		internal void UpdateSelctedMaterialService(MaterialComboboxItem item)
		{
			if (item == null)
			{
				SelctedMaterialTypeId = null;
			}
			else
			{
				SelctedMaterialTypeId = item.MaterialTypeId;
			}
			Filter();
		}
		internal void UpdateSelctedWidth(MaterialComboboxItem result)
		{
			if (result == null)
			{
				SelctedWidth = null;
			}
			else
			{
				SelctedWidth = result.Size;
			}
			Filter();
		}

		internal void UpdateSelctedHeight(MaterialComboboxItem result)
		{
			if (result == null)
			{
				SelctedHeight = null;
			}
			else
			{
				SelctedHeight = result.Size;
			}
			Filter();
		}

		/// <summary>
		/// Applies all four criteria to DatabaseObjects and shows the first page of the result.
		/// </summary>
		private void Filter()
		{
			ObjectsToShow = GetSearchedItems();
			ReloadItems(true, 0);
		}

		/// <summary>
		/// Narrows the full list in steps: type, then width, then height, then search text, each
		/// step working on the result of the one before. Any active criterion drops entries that
		/// are not MaterialObject. With no criterion active the result is a new list holding every
		/// entry of DatabaseObjects. Width and height match only exact values, and the method
		/// returns null when nothing has been filled.
		/// </summary>
		private List<IMaterialLibraryListItem> GetSearchedItems()
		{
			var items = DatabaseObjects;
			if (items == null)
				return null;
			var result = new List<IMaterialLibraryListItem>();
			if (SelctedMaterialTypeId == null)
			{
				result.AddRange(items);
			}
			else
			{
				foreach (var item in items)
				{
					if (item is MaterialObject materialObject)
					{
						if (materialObject.MaterialTypeID == SelctedMaterialTypeId)
						{
							result.Add(materialObject);
						}
					}
				}
			}
			if (SelctedWidth != null)
			{
				var objects = new List<IMaterialLibraryListItem>();
				foreach (var item in result)
				{
					if (item is MaterialObject materialObject)
					{
						if (materialObject.TextureWidth == SelctedWidth)
						{
							objects.Add(materialObject);
						}
					}
				}
				result = objects;
			}
			if (SelctedHeight != null)
			{
				var objects = new List<IMaterialLibraryListItem>();
				foreach (var item in result)
				{
					if (item is MaterialObject materialObject)
					{
						if (materialObject.TextureHeight == SelctedHeight)
						{
							objects.Add(materialObject);
						}
					}
				}
				result = objects;
			}
			if (!string.IsNullOrEmpty(SearchText))
			{
				var objects = new List<IMaterialLibraryListItem>();
				foreach (var item in result)
				{
					if (item is MaterialObject materialObject)
					{
						// Same match rule as QuickSearch: order number, description and name
						// joined by spaces and lower-cased.
						var searchString = (materialObject).OrderNumber + " " + (materialObject).Description + " " + (materialObject).Name;
						if (searchString.ToLowerInvariant().Contains(SearchText))
						{
							objects.Add(materialObject);
						}
					}
				}
				result = objects;
			}

			return result;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The designer's component container is disposed only when disposing is true, that is
			// on an explicit Dispose and not from a finalizer.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.m_panelToolBar = new System.Windows.Forms.Panel();
			this.m_sourtByComboBox = new AdvancedComboBox();
			this.m_labelSortBy = new System.Windows.Forms.Label();
			this.m_textBoxQuickSearch = new AdvancedTextBox();
			this.m_labelQuickSearch = new System.Windows.Forms.Label();
			this.m_pageControlPanel = new System.Windows.Forms.Panel();
			this.m_tabControlCounter = new AdvancedTabControl();
			this.m_listViewObjects = new ImageListView();
			this.m_panelMain = new AdvancedPanel();
			this.m_landingHost = new ElementHost();
			this.m_panelToolBar.SuspendLayout();
			this.m_pageControlPanel.SuspendLayout();
			this.m_panelMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_panelMain
			// 
			this.m_panelMain.Advanced3DBorder = false;
			this.m_panelMain.BackColorGradient = System.Drawing.Color.White;
			this.m_panelMain.BottomBorder = false;
			this.m_panelMain.Controls.Add(this.m_listViewObjects);
			this.m_panelMain.Controls.Add(this.m_pageControlPanel);
			this.m_panelMain.Controls.Add(this.m_landingHost);
			this.m_panelMain.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_panelMain.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_panelMain.IgnoreSkin = false;
			this.m_panelMain.IsCurrent = false;
			this.m_panelMain.Location = new System.Drawing.Point(0, 47);
			this.m_panelMain.Name = "m_panelMain";
			this.m_panelMain.NeedPaintDeepness = false;
			this.m_panelMain.Size = new System.Drawing.Size(806, 552);
			this.m_panelMain.TabIndex = 8;
			this.m_panelMain.TopBorder = false;
			this.m_panelMain.UseGradient = false;
			// 
			// m_landingHost
			// 
			this.m_landingHost.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_landingHost.Location = new System.Drawing.Point(0, 0);
			this.m_landingHost.Name = "m_landingHost";
			this.m_landingHost.Size = new System.Drawing.Size(1768, 552);
			this.m_landingHost.TabIndex = 6;
			this.m_landingHost.Text = "m_landingHost";
			this.m_landingHost.Visible = false;
			this.m_landingHost.Child = null;

			// 
			// m_panelToolBar
			// 
			this.m_panelToolBar.BackColor = System.Drawing.SystemColors.Control;
			this.m_panelToolBar.Controls.Add(this.m_sourtByComboBox);
			this.m_panelToolBar.Controls.Add(this.m_labelSortBy);
			this.m_panelToolBar.Controls.Add(this.m_textBoxQuickSearch);
			this.m_panelToolBar.Controls.Add(this.m_labelQuickSearch);
			this.m_panelToolBar.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_panelToolBar.Location = new System.Drawing.Point(0, 0);
			this.m_panelToolBar.Name = "m_panelToolBar";
			this.m_panelToolBar.Size = new System.Drawing.Size(806, 47);
			this.m_panelToolBar.TabIndex = 0;
			this.m_panelToolBar.Visible = false;
			// 
			// m_textBoxQuickSearch
			// 
			this.m_textBoxQuickSearch.Location = new System.Drawing.Point(143, 15);
			this.m_textBoxQuickSearch.Name = "m_textBoxQuickSearch";
			this.m_textBoxQuickSearch.Size = new System.Drawing.Size(168, 20);
			this.m_textBoxQuickSearch.TabIndex = 1;
			// 
			// m_labelQuickSearch
			// 
			this.m_labelQuickSearch.Location = new System.Drawing.Point(43, 12);
			this.m_labelQuickSearch.Name = "m_labelQuickSearch";
			this.m_labelQuickSearch.Size = new System.Drawing.Size(94, 24);
			this.m_labelQuickSearch.TabIndex = 0;
			this.m_labelQuickSearch.Text = "Quick Search:";
			this.m_labelQuickSearch.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_pageControlPanel
			// 
			this.m_pageControlPanel.BackColor = System.Drawing.Color.LightGray;
			this.m_pageControlPanel.Controls.Add(this.m_tabControlCounter);
			this.m_pageControlPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_pageControlPanel.Location = new System.Drawing.Point(0, 627);
			this.m_pageControlPanel.Name = "m_pageControlPanel";
			this.m_pageControlPanel.Size = new System.Drawing.Size(806, 24);
			this.m_pageControlPanel.TabIndex = 19;
			// 
			// m_tabControlCounter
			// 
			this.m_tabControlCounter.ActiveBackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
			this.m_tabControlCounter.Alignment = System.Windows.Forms.TabAlignment.Bottom;
			this.m_tabControlCounter.BackColorGradient = System.Drawing.Color.White;
			this.m_tabControlCounter.BackColorGradientSelected = System.Drawing.Color.White;
			this.m_tabControlCounter.BoldFont = false;
			this.m_tabControlCounter.ControlColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
			this.m_tabControlCounter.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_tabControlCounter.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
			this.m_tabControlCounter.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_tabControlCounter.ForeColorGradientSelected = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
			this.m_tabControlCounter.HotTrack = true;
			this.m_tabControlCounter.ItemSize = new System.Drawing.Size(150, 32);
			this.m_tabControlCounter.LeftActiveLine = false;
			this.m_tabControlCounter.LeftBorder = false;
			this.m_tabControlCounter.LineActiveStatusColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(93)))), ((int)(((byte)(11)))));
			this.m_tabControlCounter.LineStatusColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(213)))), ((int)(((byte)(213)))));
			this.m_tabControlCounter.Location = new System.Drawing.Point(0, 0);
			this.m_tabControlCounter.MouseOverBackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
			this.m_tabControlCounter.MouseOverLineStatusColor = System.Drawing.Color.FromArgb(((int)(((byte)(178)))), ((int)(((byte)(178)))), ((int)(((byte)(178)))));
			this.m_tabControlCounter.Name = "m_tabControlCounter";
			this.m_tabControlCounter.SelectedIndex = 0;
			this.m_tabControlCounter.Size = new System.Drawing.Size(806, 24);
			this.m_tabControlCounter.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
			this.m_tabControlCounter.Style = AdvancedTabControlStyle.WindowsXP;
			this.m_tabControlCounter.TabButtonBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
			this.m_tabControlCounter.TabIndex = 0;
			this.m_tabControlCounter.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.m_tabControlCounter.Visible = true;
			this.m_tabControlCounter.SelectedIndexChanged += new System.EventHandler(this.OnTabControlCounter_SelectedIndexChanged);
			// 
			// m_listViewObjects
			// 
			this.m_listViewObjects.Alignment = System.Windows.Forms.ListViewAlignment.Top;
			this.m_listViewObjects.AllowColumnReorder = false;
			this.m_listViewObjects.AllowDrop = true;
			this.m_listViewObjects.AscendingSortedImg = null;
			this.m_listViewObjects.AutoFocusWhileDragItem = false;
			this.m_listViewObjects.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_listViewObjects.CellSelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(93)))), ((int)(((byte)(11)))));
			this.m_listViewObjects.CorruptImg = null;
			this.m_listViewObjects.DescendingSortedImg = null;
			this.m_listViewObjects.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_listViewObjects.EditMode = true;
			this.m_listViewObjects.FullRowSelect = true;
			this.m_listViewObjects.HideSelectionAdvanced = true;
			this.m_listViewObjects.IsLastColumnFill = true;
			this.m_listViewObjects.LabelEdit = false;
			this.m_listViewObjects.LoadingImg = null;
			this.m_listViewObjects.Location = new System.Drawing.Point(0, 47);
			this.m_listViewObjects.MultiSelect = true;
			this.m_listViewObjects.NAImg = null;
			this.m_listViewObjects.Name = "m_listViewObjects";
			this.m_listViewObjects.RowSelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
			this.m_listViewObjects.ShowProgressBar = true;
			this.m_listViewObjects.Size = new System.Drawing.Size(806, 580);
			this.m_listViewObjects.SizeImageOfBothMode = new System.Drawing.Size(60, 60);
			this.m_listViewObjects.Sorted = System.Windows.Forms.SortOrder.None;
			this.m_listViewObjects.SortedColumn = -1;
			this.m_listViewObjects.Sorting = System.Windows.Forms.SortOrder.None;
			this.m_listViewObjects.TabIndex = 1;
			this.m_listViewObjects.ViewMode = ImageListViewMode.Thumbnails;
			this.m_listViewObjects.SelectedIndexChanged += new System.EventHandler(this.OnListView_SelectedIndexChanged);
			this.m_listViewObjects.ItemDrag += new ItemDragEventHandler(this.OnListView_ItemDrag);
			this.m_listViewObjects.DoubleClick += new System.EventHandler(this.OnListView_DoubleClick);
			this.m_listViewObjects.ZoomChanged += this.OnListView_ZoomChanged;
			// 
			// m_sourtByComboBox
			// 
			this.m_sourtByComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_sourtByComboBox.FormattingEnabled = true;
			this.m_sourtByComboBox.Location = new System.Drawing.Point(391, 15);
			this.m_sourtByComboBox.Name = "m_sourtByComboBox";
			this.m_sourtByComboBox.Size = new System.Drawing.Size(168, 20);
			this.m_sourtByComboBox.TabIndex = 5;
			this.m_sourtByComboBox.Visible = false;
			// 
			// m_labelSortBy
			// 
			this.m_labelSortBy.Location = new System.Drawing.Point(291, 12);
			this.m_labelSortBy.Name = "m_labelSortBy";
			this.m_labelSortBy.Size = new System.Drawing.Size(94, 24);
			this.m_labelSortBy.TabIndex = 4;
			this.m_labelSortBy.Text = "Sort by:";
			this.m_labelSortBy.Visible = false;
			this.m_labelSortBy.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// MaterialObjectListView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_panelMain);
			this.Controls.Add(this.m_panelToolBar);
			this.Name = "MaterialObjectListView";
			this.Size = new System.Drawing.Size(806, 651);
			this.m_panelToolBar.ResumeLayout(false);
			this.m_panelToolBar.PerformLayout();
			this.m_pageControlPanel.ResumeLayout(false);
			this.m_panelMain.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Signature of LandingControlItemClick, which passes on the tag of the clicked landing
		/// item.
		/// </summary>
		public delegate void LandingControlItemClickDelegate(object tag);

		/// <summary>
		/// Signature of SelectedIndexChanged; mObject is null when the selected item's Tag is not a
		/// material object.
		/// </summary>
		public delegate void SelectedIndexChangedDelegate(object sender, MaterialObject mObject);
	}
}
