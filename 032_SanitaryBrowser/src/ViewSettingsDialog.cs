using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Priteza.ElneNo;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Sanitary;
using Priteza.Datamodel.Additional.SaniBrowser;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using System.IO;
#if OTHER_VERSION
using Priteza.Datamodel.Tile.Configuration;
#endif
using Priteza.Framework;
using Priteza.Framework.DB.Tile.Tools;
using static Priteza.Framework.Get;
#if OTHER_VERSION
using Priteza.Framework.Integration;
#endif
using Priteza.Framework.Sanitary;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using View = System.Windows.Forms.View;

namespace SanitaryBrowser
{
	public partial class ViewSettingsDialog : PritezaDialog
	{
		private ImageList m_imageList;
		private ListViewSortManager m_sortManager;
		private bool m_handleCheckEvents = true;

		private string m_savedDrametroDbConfiguration;

		private System.ComponentModel.IContainer components;
		public ViewSettingsDialog()
		{
			InitializeComponent();

			this.m_tabControl.ItemSize = DpiCompensateHelper.CompensateDpi(new Size(200, 32));

		}

		protected override void InitForm()
		{
			ApplySkin();
			this.m_comboBoxSortedBy.Items.Clear();
			this.m_comboBoxSortedBy.Text = string.Empty;
			this.m_comboBoxSortedBy.Items.Add(FrameworkStrings.ORDER_NUMBER);
			this.m_comboBoxSortedBy.Items.Add(FrameworkStrings.ARGEOBJECT_SERIES);
			this.m_comboBoxSortedBy.Items.Add(FrameworkStrings.DESCRIPTION);
			this.m_comboBoxSortedBy.Items.Add(FrameworkStrings.TYPE);
			this.m_comboBoxSortedBy.Items.Add(DrametroResourceStrings.NEWLY_ADDED);
			this.m_comboBoxSortedBy.Items.Add(FrameworkStrings.PRICE);

			if (PritezaSettings.SanitarySortedMode == SortedModes.SeriesAsc)
			{
				this.m_comboBoxSortedBy.SelectedItem = FrameworkStrings.ARGEOBJECT_SERIES;

			}
			else if (PritezaSettings.SanitarySortedMode == SortedModes.SeriesAdded)
			{
				this.m_comboBoxSortedBy.SelectedItem = DrametroResourceStrings.NEWLY_ADDED;
			}
			else if (PritezaSettings.SanitarySortedMode == SortedModes.ByDescriptionAsc)
			{
				this.m_comboBoxSortedBy.SelectedItem = FrameworkStrings.DESCRIPTION;
			}
			else if (PritezaSettings.SanitarySortedMode == SortedModes.ByTypeAsc)
			{
				this.m_comboBoxSortedBy.SelectedItem = FrameworkStrings.TYPE;
			}
			else if (PritezaSettings.SanitarySortedMode == SortedModes.PriceAsc)
			{
				this.m_comboBoxSortedBy.SelectedItem = FrameworkStrings.PRICE;
			}
			else
			{
				this.m_comboBoxSortedBy.SelectedItem = FrameworkStrings.ORDER_NUMBER;

			}

			Get.SkinManager.SkinThemeChanged += OnSkinChanged;
			m_databaseTreeView.FillDatabases(false);
		}

		private void OnSkinChanged(object sender, EventArgs e)
		{
			ApplySkin();
		}

		private void ApplySkin()
		{
			this.Icon = Get.SkinManager.GetIconById(@"MainApp.ico", 32);
			// A new ImageList is built on every skin change so the icons follow the current theme.
			m_imageList = new ImageList();
			m_imageList.ImageSize = DpiCompensateHelper.CompensateDpi(new Size(20, 20));
			m_imageList.Images.Clear();

			// Index 0 is a blank image of the same size, so rows without a marker keep their
			// alignment. Index 1 is the "new" marker that OnNewClick checks for; the order of the
			// Adds fixes these indices.
			var empty = new Bitmap(DpiCompensateHelper.CompensateDpi(20), DpiCompensateHelper.CompensateDpi(20));

			m_imageList.Images.Add(empty);
			m_imageList.Images.Add(Get.SkinManager.GetImageById("\\TileDBBrowser\\new.png"));
			m_imageList.Images.Add(Get.SkinManager.GetImageById("\\TileDBBrowser\\warning.png"));
			m_imageList.Images.Add(Get.SkinManager.GetImageById("\\TileDBBrowser\\golden.png"));

			this.m_listViewBrands.SmallImageList = m_imageList;

			this.m_listViewBrands.View = View.Details;
			this.m_listViewBrands.FullRowSelect = true;
			this.m_listViewBrands.BackColor = ColorSchema.ControlBackColor;
			this.m_listViewBrands.ForeColor = ColorSchema.FontColor;
			this.m_buttonOk.Icon =  Get.SkinManager.GetOkIcon();
			this.m_buttonCancel.Icon = Get.SkinManager.GetCancelIcon();
			this.m_buttonExportTypes.Icon = Get.SkinManager.GetIconById(@"Main\export_32.ico", 32);
			this.m_colorBox.Color = Color.FromArgb(ModuleProperties.Instance.ResolveObjectListViewBackColor());

		}

		private void FillDescriptionItems()
		{
			if (this.m_checkedListBoxDescriptionItems == null)
			{
				return;
			}

			this.m_checkedListBoxDescriptionItems.Items.Clear();

			var di = PritezaSettings.CurrentUserSettings.SanitaryDescriptionItems;

			this.m_checkedListBoxDescriptionItems.Items.Add(FrameworkStrings.ORDER_NUMBER, di.HasFlag(SanitaryDescriptionItem.OrderNumber));
			this.m_checkedListBoxDescriptionItems.Items.Add(FrameworkStrings.SIZE, di.HasFlag(SanitaryDescriptionItem.Size));
			this.m_checkedListBoxDescriptionItems.Items.Add(FrameworkStrings.TYPE, di.HasFlag(SanitaryDescriptionItem.Type));
			this.m_checkedListBoxDescriptionItems.Items.Add(FrameworkStrings.DESCRIPTION, di.HasFlag(SanitaryDescriptionItem.Description));
			this.m_checkedListBoxDescriptionItems.Items.Add(DrametroResourceStrings.OBJECT_NAME, di.HasFlag(SanitaryDescriptionItem.ObjectName));
		}

		private ListViewSortManager SortManager
		{
			get { return m_sortManager; }
			set { m_sortManager = value; }
		}

		private void SaveSettings()
		{
			ApplyManufacturerFilter();

			ModuleProperties.Instance.CountObjectToShowPerPage = (int)this.m_numericUpDownCountObjectPerTab.Value;
			ModuleProperties.Instance.ObjectsListViewMode = this.m_radioButtonViewModeDetails.Checked ? DrametroResourceStrings.DETAILS : DrametroResourceStrings.THUMBNAILS;

			// Writes the colour only when it differs from the resolved value, so an unchanged
			// default is not stored as an explicit colour.
			if (ModuleProperties.Instance.ResolveObjectListViewBackColor() != this.GetBackColor().ToArgb())
			{
				ModuleProperties.Instance.ObjectListViewBackgroundColor = this.GetBackColor().ToArgb();
			}

			ModuleProperties.Instance.CALMEFEN_Filter = this.m_checkBoxCALMEFEN_Filter.Checked;

			// Any combo text not matched below leaves SanitarySortedMode unchanged. InitForm
			// reselects the stored mode when the dialog reopens.
			if ((string)this.m_comboBoxSortedBy.SelectedItem == FrameworkStrings.ORDER_NUMBER)
			{
				PritezaSettings.SanitarySortedMode = SortedModes.OrderNumberAsc;
			}
			else if ((string)this.m_comboBoxSortedBy.SelectedItem == FrameworkStrings.ARGEOBJECT_SERIES)
			{
				PritezaSettings.SanitarySortedMode = SortedModes.SeriesAsc;
			}
			else if ((string)this.m_comboBoxSortedBy.SelectedItem == DrametroResourceStrings.NEWLY_ADDED)
			{
				PritezaSettings.SanitarySortedMode = SortedModes.SeriesAdded;
			}
			else if ((string)this.m_comboBoxSortedBy.SelectedItem == FrameworkStrings.DESCRIPTION)
			{
				PritezaSettings.SanitarySortedMode = SortedModes.ByDescriptionAsc;
			}
			else if ((string)this.m_comboBoxSortedBy.SelectedItem == FrameworkStrings.TYPE)
			{
				PritezaSettings.SanitarySortedMode = SortedModes.ByTypeAsc;
			}
			else if ((string)this.m_comboBoxSortedBy.SelectedItem == FrameworkStrings.PRICE)
			{
				PritezaSettings.SanitarySortedMode = SortedModes.PriceAsc;
			}

			// Starts from no flags and ORs in one per checked text, so unchecking everything saves
			// 0. Items are matched by display string, so these strings must equal the ones
			// FillDescriptionItems adds.
			SanitaryDescriptionItem sdi = 0;
			foreach (var v in this.m_checkedListBoxDescriptionItems.CheckedItems)
			{
				if (v.ToString().Equals(FrameworkStrings.SIZE))
				{
					sdi |= SanitaryDescriptionItem.Size;
				}
				else if (v.ToString().Equals(FrameworkStrings.TYPE))
				{
					sdi |= SanitaryDescriptionItem.Type;
				}
				else if (v.ToString().Equals(FrameworkStrings.DESCRIPTION))
				{
					sdi |= SanitaryDescriptionItem.Description;
				}
				else if (v.ToString().Equals(DrametroResourceStrings.OBJECT_NAME))
				{
					sdi |= SanitaryDescriptionItem.ObjectName;
				}
				else if (v.ToString().Equals(FrameworkStrings.ORDER_NUMBER))
				{
					sdi |= SanitaryDescriptionItem.OrderNumber;
				}
			}

			PritezaSettings.CurrentUserSettings.SanitaryDescriptionItems = sdi;
		}

		/// <summary>
		/// Writes the filter from whichever tab is showing: on the manufacturers tab the brand list
		/// is the source, on the series tab the tree is. The other view is brought back in line
		/// only when the tab changes.
		/// </summary>
		private void ApplyManufacturerFilter()
		{
			if (this.m_tabControl.SelectedTab == this.m_manufacturersTabPage)
			{
				var ids = new List<string>();

				var v = string.Empty;
				foreach (ListViewItem item in this.m_listViewBrands.Items)
				{
					if (!item.Checked)
					{
						// Column 3 holds the database ID. Unchecked IDs are joined into one string
						// with a trailing ';' each, e.g. "A;B;", and stored as
						// DrametroDBConfiguration; checked IDs go to SetVisibleDatabases.
						v += item.SubItems[3].Text + @";";
					}
					else
					{
						ids.Add(item.SubItems[3].Text);
					}
				}

				SanitaryFilterHelper.SetVisibleDatabases(ids);

				PritezaSettings.DrametroDBConfiguration = v;
			}
			else
			{
				ApplyTreeFilter(this.m_databaseTreeView.Nodes);
			}
		}

		public Color GetBackColor()
		{
			return this.m_colorBox.Color;
		}

		private void OnExportTypesClick(object sender, EventArgs e)
		{
			var sd = new SaveFileDialog();
			sd.InitialDirectory = @".";
			sd.Filter = @"Files csv (*.csv)|*.csv|All files (*.*)|*.*";
			string defaultFileName = @"ObjectTypes";
			// If ObjectTypes.csv already exists in the current directory, the next free generated
			// name is suggested instead.
			var neededFileName = sd.InitialDirectory + @"\" + defaultFileName + @".csv";
			if (File.Exists(neededFileName))
				defaultFileName = FileNameGenerator.GenerateNextFileName(neededFileName);
			sd.FileName = defaultFileName;
			if (sd.ShowDialog() == DialogResult.OK)
			{
				try
				{
					using (new WaitCursor())
					{
						var dbs = new List<ISanitaryDatabase>();

						foreach (ListViewItem item in this.m_listViewBrands.Items)
						{
							if (item.Tag is ISanitaryDatabase db)
							{
								dbs.Add(db);
							}
						}

						// Keyed by ObjectTypeID so a type shared by several databases is written
						// once, from the first database that lists it.
						var types = new Dictionary<uint, SanitaryObjectType>();

						foreach (var db in dbs)
						{
							// SaniTile databases read types from their manager, which may be null
							// and then adds nothing. Other databases derive types from each of
							// their objects.
							if (db.DatabaseType == SanitaryDatabaseTypes.SaniTile)
							{
								if (db is SaniDatabase saniDb)
								{
									var ts = SaniBuilder.GetSaniDatabaseManager(saniDb.Database)?.GetObjectTypes();
									if (ts != null)
									{
										foreach (var c in ts)
										{
											if (!types.ContainsKey(c.ObjectTypeID))
											{
												types.Add(c.ObjectTypeID, c);
											}
										}
									}
								}
							}
							else
							{
								var sanitaryObjects = SanitaryDataAccess.Instance.GetSanitaryObjects(db);
								foreach (var sanitary in sanitaryObjects)
								{
									var t = sanitary.GetObjectType();

									if (!types.ContainsKey(t.ObjectTypeID))
									{
										types.Add(t.ObjectTypeID, t);
									}
								}
							}
						}

						WriteObjectTypes(sd.FileName, types);
					}
				}
				catch (Exception exc)
				{
					PritezaMessageBox.Show(exc.Message);
				}
			}
		}

		/// <summary>
		/// Tab separated despite the .csv filter: a header row, then one row per type in dictionary
		/// order.
		/// </summary>
		private static void WriteObjectTypes(string fileName, Dictionary<uint, SanitaryObjectType> types)
		{
			var c = new CsvWriter(fileName);
			c.ValueSeparator = "\t";
			c.Write(@"ObjectTypeID");
			c.Write(@"ObjectType Description");
			c.Write(@"SubCategory Type");
			c.Write(@"Category Type");

			c.WriteLine();

			foreach (var ty in types)
			{
				var t = ty.Value;

				c.Write(t.ObjectTypeID.ToString());
				c.Write(t.Description);
				c.Write(t.SubCategory.Type.ToString());
				c.Write(t.SubCategory.Category.Type.ToString());
				c.WriteLine();
			}

			c.Close();
		}

		private void OnOkClick(object sender, EventArgs e)
		{
			// OK is refused unless at least one brand row is checked. Only the brand list is
			// tested, even when the series tab is the one being applied.
			var atLeastOneBrandIsCheked = false;

			foreach (ListViewItem item in this.m_listViewBrands.Items)
			{
				if (item.Checked)
				{
					atLeastOneBrandIsCheked = true;

					break;
				}
			}

			if (!atLeastOneBrandIsCheked)
			{
				PritezaMessageBox.Show(DrametroResourceStrings.ONE_MANUFACTURER_SHOULD_BE_CHEKED_IN_THE_LIST, PritezaMessageBoxTypes.Warning);
				return;
			}

			SaveSettings();
			DialogResult = DialogResult.OK;
			Close();
		}
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// The cast to decimal throws if the stored count is outside the control's 50 to 1000
			// range.
			this.m_numericUpDownCountObjectPerTab.Value = (decimal)ModuleProperties.Instance.CountObjectToShowPerPage;

			if (ModuleProperties.Instance.ObjectsListViewMode == DrametroResourceStrings.DETAILS)
			{
				this.m_radioButtonViewModeDetails.Checked = true;
			}
			else
			{
				this.m_radioButtonViewModeThumbnails.Checked = true;
			}

			this.m_checkBoxCALMEFEN_Filter.Checked = ModuleProperties.Instance.CALMEFEN_Filter;

			FillBrandsList();

			FillDescriptionItems();
		}

		/// <summary>
		/// Events are off while checking rows so ApplyManufacturerFilter runs once instead of once
		/// per row.
		/// </summary>
		private void OnAllClick(object sender, EventArgs e)
		{
			m_handleCheckEvents = false;
			foreach (ListViewItem item in this.m_listViewBrands.Items)
			{
				item.Checked = true;
			}
			m_handleCheckEvents = true;

			ApplyManufacturerFilter();
		}

		private void OnNoneClick(object sender, EventArgs e)
		{
			m_handleCheckEvents = false;
			foreach (ListViewItem item in this.m_listViewBrands.Items)
			{
				item.Checked = false;
			}
			m_handleCheckEvents = true;

			ApplyManufacturerFilter();
		}

		/// <summary>
		/// Unchecks everything, then checks only rows showing image index 1, the "new" icon. Events
		/// are off during both passes, so the filter is applied once at the end.
		/// </summary>
		private void OnNewClick(object sender, EventArgs e)
		{
			m_handleCheckEvents = false;
			foreach (ListViewItem item in this.m_listViewBrands.Items)
			{
				item.Checked = false;
			}

			foreach (ListViewItem item in this.m_listViewBrands.Items)
			{
				if (item.ImageIndex == 1)
				{
					item.Checked = true;
				}
			}
			m_handleCheckEvents = true;

			ApplyManufacturerFilter();
		}

		private void OnResetBackColorClick(object sender, EventArgs e)
		{
			// -1 is stored to clear the user colour; the box then shows the skin's list view
			// colour.
			ModuleProperties.Instance.ObjectListViewBackgroundColor = -1;
			this.m_colorBox.Color = ColorSchema.ListViewBackColor;
		}

		/// <summary>
		/// Children are filled only when a node expands, so their check state is taken from the
		/// filter helper here instead of from the parent. Events are off so this sync does not
		/// cascade into the filter.
		/// </summary>
		private void OnTreeAfterExpand(object sender, TreeViewEventArgs e)
		{
			this.m_handleCheckEvents = false;

			foreach (TreeNode node in e.Node.Nodes)
			{
				var sg = node.Tag as ISanitarySeriesGroup;
				if (sg != null)
				{
					node.Checked = !SanitaryFilterHelper.IsSeriesGroupExcluded(sg);
				}

				var ss = node.Tag as ISanitarySeries;
				if (ss != null)
				{
					node.Checked = !SanitaryFilterHelper.IsSeriesExcluded(ss);
				}
			}

			this.m_handleCheckEvents = true;
		}

		/// <summary>
		/// Leaving the series tab commits the tree checks to the filter helper before the brand
		/// list is rebuilt from its hidden IDs, so both views agree. The order matters: refreshing
		/// first would show the stale filter.
		/// </summary>
		private void OnTabSelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.m_tabControl.SelectedTab == this.m_manufacturersTabPage)
			{
				ApplyTreeFilter(this.m_databaseTreeView.Nodes);
				RefreshBrandChecks();
			}
			else
			{
				RefreshTreeChecks();
			}
		}

		public DateTime UpdatedFrom
		{
			get { return this.m_dateTimePickerStartNew.Value; }
			// Dates before MinDate are clamped to MinDate. IsUpdatedFromEmpty and ResetUpdatedFrom
			// also treat MinDate as "no date".
			set
			{
				if (value < this.m_dateTimePickerStartNew.MinDate)
				{
					this.m_dateTimePickerStartNew.Value = this.m_dateTimePickerStartNew.MinDate;
				}
				else
				{
					this.m_dateTimePickerStartNew.Value = value;
				}
			}
		}

		public bool IsUpdatedFromEmpty
		{
			get
			{
				return this.m_dateTimePickerStartNew.Value == this.m_dateTimePickerStartNew.MinDate;
			}
		}

		public bool IsUpdatedFromChecked
		{
			get { return this.m_checkBoxUpdatedFrom.Checked; }
		}

		internal void ResetUpdatedFrom()
		{
			this.m_dateTimePickerStartNew.Value = this.m_dateTimePickerStartNew.MinDate;
		}

		private void RefreshTreeChecks()
		{
			m_handleCheckEvents = false;
			UpdateTreeChecks(this.m_databaseTreeView.Nodes);
			m_handleCheckEvents = true;
		}

		/// <summary>
		/// Walks the whole tree recursively. A node's check comes from the hidden-manufacturer IDs
		/// for databases and from the exclusion lists for series groups and series.
		/// </summary>
		private void UpdateTreeChecks(TreeNodeCollection ns)
		{
			if (ns == null)
			{
				return;
			}

			var ids = SanitaryFilterHelper.GetIDsHidenManufactures();

			foreach (TreeNode node in ns)
			{
				var db = node.Tag as ISanitaryDatabase;
				if (db != null)
				{
					if (ids.Contains(db.BrandID))
					{
						node.Checked = false;
					}
					else
					{
						node.Checked = true;
					}
				}

				var sg = node.Tag as ISanitarySeriesGroup;
				if (sg != null)
				{
					node.Checked = !SanitaryFilterHelper.IsSeriesGroupExcluded(sg);
				}

				var ss = node.Tag as ISanitarySeries;
				if (ss != null)
				{
					node.Checked = !SanitaryFilterHelper.IsSeriesExcluded(ss);
				}

				if (node.Nodes != null)
				{
					UpdateTreeChecks(node.Nodes);
				}
			}
		}

		/// <summary>
		/// Lists every catalogue in the brands list: name, country, update date and, in column 3,
		/// the ID the filter reads. Catalogues updated since the "updated from" date get the "new" icon.
		/// </summary>
		private void FillBrandsList()
		{
			this.m_listViewBrands.CheckBoxes = true;
			this.m_listViewBrands.Items.Clear();
			if (this.m_listViewBrands.Columns.Count == 0)
			{
				this.m_listViewBrands.Columns.Add(FrameworkStrings.BRAND, 250);
				this.m_listViewBrands.Columns.Add(string.Empty, 150);
				this.m_listViewBrands.Columns.Add(string.Empty, 100);
				this.m_listViewBrands.Columns.Add("ID", 100);
			}
			foreach (var db in SanitaryDataAccess.Instance.GetDatabases(false))
			{
				var item = new ListViewItem(new[] { db.BrandName, db.CountryName, db.Updated.ToShortDateString(), db.BrandID });
				item.Tag = db;
				item.ImageIndex = this.IsUpdatedFromChecked && db.Updated >= this.UpdatedFrom ? 1 : 0;
				this.m_listViewBrands.Items.Add(item);
			}
			RefreshBrandChecks();
		}

		private void RefreshBrandChecks()
		{
			m_handleCheckEvents = false;
			var ids = SanitaryFilterHelper.GetIDsHidenManufactures();

			foreach (ListViewItem item in this.m_listViewBrands.Items)
			{
				if (ids.Contains(item.SubItems[3].Text))
				{
					item.Checked = false;
				}
				else
				{
					item.Checked = true;
				}
			}
			m_handleCheckEvents = true;
		}

		/// <summary>
		/// Checking a node pushes its state down to its direct children, then sets the parent to
		/// checked if any sibling is checked. Both writes run with m_handleCheckEvents off so the
		/// handler does not re-enter for each node it changes.
		/// </summary>
		private void OnTreeAfterCheck(object sender, TreeViewEventArgs e)
		{
			if (!m_handleCheckEvents)
			{
				return;
			}

			// The flag is saved and put back rather than forced to true, so a caller that turned
			// it off keeps it off.
			var osp = m_handleCheckEvents;
			m_handleCheckEvents = false;

			foreach (TreeNode node in e.Node.Nodes)
			{
				if (node.Checked != e.Node.Checked)
				{
					node.Checked = e.Node.Checked;
				}
			}

			m_handleCheckEvents = osp;

			if (e.Node.Parent != null)
			{
				var pc = false;
				foreach (TreeNode node in e.Node.Parent.Nodes)
				{
					if (node.Checked)
					{
						pc = true;
						break;
					}
				}

				if (e.Node.Parent.Checked != pc)
				{
					osp = m_handleCheckEvents;
					m_handleCheckEvents = false;
					e.Node.Parent.Checked = pc;
					m_handleCheckEvents = osp;
				}
			}
		}

		/// <summary>
		/// Depth-first over every node; only series and database nodes change the filter, other
		/// tags are passed over.
		/// </summary>
		private void ApplyTreeFilter(TreeNodeCollection ns)
		{
			if (ns == null)
			{
				return;
			}

			foreach (TreeNode node in ns)
			{
				ApplyNodeFilter(node);

				if (node.Nodes != null)
				{
					ApplyTreeFilter(node.Nodes);
				}
			}
		}

		private static void ApplyNodeFilter(TreeNode node)
		{
			var series = node.Tag as ISanitarySeries;
			var db = node.Tag as ISanitaryDatabase;
			if (series != null)
			{
				SanitaryFilterHelper.ExcludeSeries(series, node.Checked);
			}

			if (db != null)
			{
				SanitaryFilterHelper.ExcludeBrand(db, node.Checked);
			}
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);

			if (Visible)
			{
				// Snapshot taken when the dialog shows, because ApplyManufacturerFilter writes
				// DrametroDBConfiguration live on every brand check. Closing without OK restores this
				// snapshot.
				m_savedDrametroDbConfiguration = PritezaSettings.DrametroDBConfiguration;

				this.m_buttonExportTypes.Visible = PritezaSettings.CurrentUserSettings.DevelopersMode;
			}
			else
			{
				// Only DrametroDBConfiguration is rolled back here; SetVisibleDatabases and the tree
				// exclusions made while the dialog was open are not undone by this branch.
				if (DialogResult != DialogResult.OK)
				{
					PritezaSettings.DrametroDBConfiguration = m_savedDrametroDbConfiguration;
				}
			}
		}

		private void OnBrandItemChecked(object sender, ItemCheckedEventArgs e)
		{
			if (m_handleCheckEvents)
			{
				ApplyManufacturerFilter();
			}
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				Get.SkinManager.SkinThemeChanged -= OnSkinChanged;
			}
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.m_databaseTreeView = new DatabaseTreeView();
			this.m_panelBottom = new Priteza.Framework.Skin.Controls.AdvancedPanel();
			this.m_buttonCancel = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_buttonOk = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_buttonExportTypes = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_listViewBrands = new System.Windows.Forms.ListView();
			this.panel2 = new Priteza.Framework.Skin.Controls.AdvancedPanel();
			this.m_buttonAll = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_buttonNew = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_buttonNone = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_groupBoxShow = new Priteza.Framework.Skin.Controls.SeparatedGroupBox(this.components);
			this.m_buttonResetBackColor = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_colorBox = new Priteza.Framework.Skin.Controls.ColorBox();
			this.m_labelBackgroundColor = new System.Windows.Forms.Label();
			this.m_numericUpDownCountObjectPerTab = new Priteza.Framework.Skin.Controls.NumericUpDownEx();
			this.m_labelCount = new System.Windows.Forms.Label();
			this.m_panelViewSettings = new Priteza.Framework.Skin.Controls.AdvancedPanel();
			this.m_groupBoxDescription = new Priteza.Framework.Skin.Controls.SeparatedGroupBox(this.components);
			this.m_checkedListBoxDescriptionItems = new Priteza.Framework.Skin.Controls.AdvancedCheckedListBox();
			this.m_groupBoxViewMode = new Priteza.Framework.Skin.Controls.SeparatedGroupBox(this.components);
			this.m_labelSortedBy = new System.Windows.Forms.Label();
			this.m_checkBoxUpdatedFrom = new Priteza.Framework.Skin.Controls.AdvancedCheckBox();
			this.m_checkBoxCALMEFEN_Filter = new Priteza.Framework.Skin.Controls.AdvancedCheckBox();
			this.m_dateTimePickerStartNew = new System.Windows.Forms.DateTimePicker();
			this.m_radioButtonViewModeThumbnails = new Priteza.Framework.Skin.Controls.AdvancedRadioButton();
			this.m_radioButtonViewModeDetails = new Priteza.Framework.Skin.Controls.AdvancedRadioButton();
			this.m_comboBoxSortedBy = new Priteza.Framework.Skin.Controls.AdvancedComboBox();
			this.m_tabControl = new Priteza.Framework.Skin.Controls.AdvancedTabControl();
			this.m_manufacturersTabPage = new System.Windows.Forms.TabPage();
			this.m_seriesTreeTabPage = new System.Windows.Forms.TabPage();
			this.advancedPanel1 = new Priteza.Framework.Skin.Controls.AdvancedPanel();
			this.m_panelBottom.SuspendLayout();
			this.panel2.SuspendLayout();
			this.m_groupBoxShow.SuspendLayout();
			this.m_panelViewSettings.SuspendLayout();
			this.m_groupBoxDescription.SuspendLayout();
			this.m_groupBoxViewMode.SuspendLayout();
			this.m_tabControl.SuspendLayout();
			this.m_manufacturersTabPage.SuspendLayout();
			this.advancedPanel1.SuspendLayout();
			this.SuspendLayout();

			this.m_panelBottom.Advanced3DBorder = false;
			this.m_panelBottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_panelBottom.BackColorGradient = System.Drawing.Color.White;
			this.m_panelBottom.BottomBorder = false;
			this.m_panelBottom.Controls.Add(this.m_buttonCancel);
			this.m_panelBottom.Controls.Add(this.m_buttonOk);
			this.m_panelBottom.Controls.Add(this.m_buttonExportTypes);
			this.m_panelBottom.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_panelBottom.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_panelBottom.IgnoreSkin = false;
			this.m_panelBottom.IsCurrent = false;
			this.m_panelBottom.Location = new System.Drawing.Point(0, 704);
			this.m_panelBottom.Name = "m_panelBottom";
			this.m_panelBottom.NeedPaintDeepness = false;
			this.m_panelBottom.Size = new System.Drawing.Size(918, 84);
			this.m_panelBottom.TabIndex = 4;
			this.m_panelBottom.TopBorder = false;
			this.m_panelBottom.UseGradient = false;

			this.m_buttonCancel.ActiveTextColor = false;
			this.m_buttonCancel.AdvancedMode = false;
			this.m_buttonCancel.AutoCheck = false;
			this.m_buttonCancel.AutoScaleIcon = false;
			this.m_buttonCancel.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonCancel.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.m_buttonCancel.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.NO_BORDER;
			this.m_buttonCancel.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.NO_BORDER;
			this.m_buttonCancel.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonCancel.Checked = false;
			this.m_buttonCancel.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonCancel.Description = "";
			this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_buttonCancel.DisabledIcon = null;
			this.m_buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
			this.m_buttonCancel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonCancel.Icon = null;
			this.m_buttonCancel.IconMouseDown = null;
			this.m_buttonCancel.IconMouseOver = null;
			this.m_buttonCancel.Id = null;
			this.m_buttonCancel.IgnoreSkin = false;
			this.m_buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_buttonCancel.Location = new System.Drawing.Point(774, 0);
			this.m_buttonCancel.Name = "m_buttonCancel";
			this.m_buttonCancel.OneLine = false;
			this.m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonCancel.ShowDialogIndicator = false;
			this.m_buttonCancel.ShowMenuIndicator = false;
			this.m_buttonCancel.ShowSettingsIndicator = false;
			this.m_buttonCancel.Size = new System.Drawing.Size(72, 84);
			this.m_buttonCancel.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
			this.m_buttonCancel.TabIndex = 1;
			this.m_buttonCancel.Text = "Cancel";
			this.m_buttonCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.m_buttonCancel.TextAntiAlias = false;
			this.m_buttonCancel.TextOffset = 0;
			this.m_buttonCancel.UseOverline = false;
			this.m_buttonCancel.UseRightLine = false;
			this.m_buttonCancel.UseVisualStyleBackColor = false;

			this.m_buttonOk.ActiveTextColor = false;
			this.m_buttonOk.AdvancedMode = false;
			this.m_buttonOk.AutoCheck = false;
			this.m_buttonOk.AutoScaleIcon = false;
			this.m_buttonOk.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonOk.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonOk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.m_buttonOk.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.NO_BORDER;
			this.m_buttonOk.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.NO_BORDER;
			this.m_buttonOk.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonOk.Checked = false;
			this.m_buttonOk.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonOk.Description = "";
			this.m_buttonOk.DisabledIcon = null;
			this.m_buttonOk.Dock = System.Windows.Forms.DockStyle.Right;
			this.m_buttonOk.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonOk.Icon = null;
			this.m_buttonOk.IconMouseDown = null;
			this.m_buttonOk.IconMouseOver = null;
			this.m_buttonOk.Id = null;
			this.m_buttonOk.IgnoreSkin = false;
			this.m_buttonOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_buttonOk.Location = new System.Drawing.Point(846, 0);
			this.m_buttonOk.Name = "m_buttonOk";
			this.m_buttonOk.OneLine = false;
			this.m_buttonOk.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonOk.ShowDialogIndicator = false;
			this.m_buttonOk.ShowMenuIndicator = false;
			this.m_buttonOk.ShowSettingsIndicator = false;
			this.m_buttonOk.Size = new System.Drawing.Size(72, 84);
			this.m_buttonOk.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
			this.m_buttonOk.TabIndex = 0;
			this.m_buttonOk.Text = "OK";
			this.m_buttonOk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.m_buttonOk.TextAntiAlias = false;
			this.m_buttonOk.TextOffset = 0;
			this.m_buttonOk.UseOverline = false;
			this.m_buttonOk.UseRightLine = false;
			this.m_buttonOk.UseVisualStyleBackColor = false;
			this.m_buttonOk.Click += new System.EventHandler(this.OnOkClick);

			this.m_buttonExportTypes.ActiveTextColor = false;
			this.m_buttonExportTypes.AdvancedMode = false;
			this.m_buttonExportTypes.AutoCheck = false;
			this.m_buttonExportTypes.AutoScaleIcon = false;
			this.m_buttonExportTypes.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonExportTypes.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonExportTypes.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.m_buttonExportTypes.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.NO_BORDER;
			this.m_buttonExportTypes.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.NO_BORDER;
			this.m_buttonExportTypes.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonExportTypes.Checked = false;
			this.m_buttonExportTypes.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonExportTypes.Description = "Export types from selected databases";
			this.m_buttonExportTypes.DisabledIcon = null;
			this.m_buttonExportTypes.Dock = System.Windows.Forms.DockStyle.Left;
			this.m_buttonExportTypes.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonExportTypes.Icon = null;
			this.m_buttonExportTypes.IconMouseDown = null;
			this.m_buttonExportTypes.IconMouseOver = null;
			this.m_buttonExportTypes.Id = null;
			this.m_buttonExportTypes.IgnoreSkin = false;
			this.m_buttonExportTypes.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_buttonExportTypes.Location = new System.Drawing.Point(846, 0);
			this.m_buttonExportTypes.Name = "m_buttonExportTypes";
			this.m_buttonExportTypes.OneLine = false;
			this.m_buttonExportTypes.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonExportTypes.ShowDialogIndicator = false;
			this.m_buttonExportTypes.ShowMenuIndicator = false;
			this.m_buttonExportTypes.ShowSettingsIndicator = false;
			this.m_buttonExportTypes.Size = new System.Drawing.Size(84, 84);
			this.m_buttonExportTypes.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
			this.m_buttonExportTypes.TabIndex = 0;
			this.m_buttonExportTypes.Text = "Export types";
			this.m_buttonExportTypes.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.m_buttonExportTypes.TextAntiAlias = false;
			this.m_buttonExportTypes.TextOffset = 0;
			this.m_buttonExportTypes.UseOverline = false;
			this.m_buttonExportTypes.UseRightLine = false;
			this.m_buttonExportTypes.UseVisualStyleBackColor = false;
			this.m_buttonExportTypes.Click += new System.EventHandler(this.OnExportTypesClick);

			this.m_listViewBrands.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_listViewBrands.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_listViewBrands.HideSelection = false;
			this.m_listViewBrands.Location = new System.Drawing.Point(3, 3);
			this.m_listViewBrands.Name = "m_listViewBrands";
			this.m_listViewBrands.Size = new System.Drawing.Size(651, 637);
			this.m_listViewBrands.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.m_listViewBrands.TabIndex = 1;
			this.m_listViewBrands.UseCompatibleStateImageBehavior = false;
			this.m_listViewBrands.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.OnBrandItemChecked);

			this.panel2.Advanced3DBorder = false;
			this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.panel2.BackColorGradient = System.Drawing.Color.White;
			this.panel2.BottomBorder = false;
			this.panel2.Controls.Add(this.m_tabControl);
			this.panel2.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.panel2.IgnoreSkin = false;
			this.panel2.IsCurrent = false;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.NeedPaintDeepness = false;
			this.panel2.Size = new System.Drawing.Size(665, 704);
			this.panel2.TabIndex = 2;
			this.panel2.TopBorder = false;
			this.panel2.UseGradient = false;

			this.m_buttonAll.ActiveTextColor = false;
			this.m_buttonAll.AdvancedMode = false;
			this.m_buttonAll.AutoCheck = false;
			this.m_buttonAll.AutoScaleIcon = false;
			this.m_buttonAll.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonAll.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonAll.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.m_buttonAll.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.NO_BORDER;
			this.m_buttonAll.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.SOLID_BORDER_LAST;
			this.m_buttonAll.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonAll.Checked = false;
			this.m_buttonAll.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonAll.Description = "Check all";
			this.m_buttonAll.DisabledIcon = null;
			this.m_buttonAll.Dock = System.Windows.Forms.DockStyle.Left;
			this.m_buttonAll.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonAll.Icon = null;
			this.m_buttonAll.IconMouseDown = null;
			this.m_buttonAll.IconMouseOver = null;
			this.m_buttonAll.Id = null;
			this.m_buttonAll.IgnoreSkin = false;
			this.m_buttonAll.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_buttonAll.Location = new System.Drawing.Point(0, 0);
			this.m_buttonAll.Name = "m_buttonAll";
			this.m_buttonAll.OneLine = false;
			this.m_buttonAll.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonAll.ShowDialogIndicator = false;
			this.m_buttonAll.ShowMenuIndicator = false;
			this.m_buttonAll.ShowSettingsIndicator = false;
			this.m_buttonAll.Size = new System.Drawing.Size(108, 32);
			this.m_buttonAll.Style = Priteza.Framework.Skin.Controls.ButtonStyles.WhiteTextOnly;
			this.m_buttonAll.TabIndex = 0;
			this.m_buttonAll.Text = "All";
			this.m_buttonAll.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.m_buttonAll.TextAntiAlias = false;
			this.m_buttonAll.TextOffset = 0;
			this.m_buttonAll.UseOverline = false;
			this.m_buttonAll.UseRightLine = false;
			this.m_buttonAll.UseVisualStyleBackColor = false;
			this.m_buttonAll.Click += new System.EventHandler(this.OnAllClick);

			this.m_buttonNew.ActiveTextColor = false;
			this.m_buttonNew.AdvancedMode = false;
			this.m_buttonNew.AutoCheck = false;
			this.m_buttonNew.AutoScaleIcon = false;
			this.m_buttonNew.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonNew.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonNew.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.m_buttonNew.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.SOLID_BORDER;
			this.m_buttonNew.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.SOLID_BORDER_LAST;
			this.m_buttonNew.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonNew.Checked = false;
			this.m_buttonNew.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonNew.Description = "Check new";
			this.m_buttonNew.DisabledIcon = null;
			this.m_buttonNew.Dock = System.Windows.Forms.DockStyle.Left;
			this.m_buttonNew.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonNew.Icon = null;
			this.m_buttonNew.IconMouseDown = null;
			this.m_buttonNew.IconMouseOver = null;
			this.m_buttonNew.Id = null;
			this.m_buttonNew.IgnoreSkin = false;
			this.m_buttonNew.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_buttonNew.Location = new System.Drawing.Point(108, 0);
			this.m_buttonNew.Name = "m_buttonNew";
			this.m_buttonNew.OneLine = false;
			this.m_buttonNew.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonNew.ShowDialogIndicator = false;
			this.m_buttonNew.ShowMenuIndicator = false;
			this.m_buttonNew.ShowSettingsIndicator = false;
			this.m_buttonNew.Size = new System.Drawing.Size(108, 32);
			this.m_buttonNew.Style = Priteza.Framework.Skin.Controls.ButtonStyles.WhiteTextOnly;
			this.m_buttonNew.TabIndex = 1;
			this.m_buttonNew.Text = "New";
			this.m_buttonNew.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.m_buttonNew.TextAntiAlias = false;
			this.m_buttonNew.TextOffset = 0;
			this.m_buttonNew.UseOverline = false;
			this.m_buttonNew.UseRightLine = false;
			this.m_buttonNew.UseVisualStyleBackColor = false;
			this.m_buttonNew.Click += new System.EventHandler(this.OnNewClick);

			this.m_buttonNone.ActiveTextColor = false;
			this.m_buttonNone.AdvancedMode = false;
			this.m_buttonNone.AutoCheck = false;
			this.m_buttonNone.AutoScaleIcon = false;
			this.m_buttonNone.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonNone.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonNone.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.m_buttonNone.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.SOLID_BORDER;
			this.m_buttonNone.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.NO_BORDER;
			this.m_buttonNone.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonNone.Checked = false;
			this.m_buttonNone.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonNone.Description = "Uncheck all";
			this.m_buttonNone.DisabledIcon = null;
			this.m_buttonNone.Dock = System.Windows.Forms.DockStyle.Left;
			this.m_buttonNone.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonNone.Icon = null;
			this.m_buttonNone.IconMouseDown = null;
			this.m_buttonNone.IconMouseOver = null;
			this.m_buttonNone.Id = null;
			this.m_buttonNone.IgnoreSkin = false;
			this.m_buttonNone.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_buttonNone.Location = new System.Drawing.Point(216, 0);
			this.m_buttonNone.Name = "m_buttonNone";
			this.m_buttonNone.OneLine = false;
			this.m_buttonNone.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonNone.ShowDialogIndicator = false;
			this.m_buttonNone.ShowMenuIndicator = false;
			this.m_buttonNone.ShowSettingsIndicator = false;
			this.m_buttonNone.Size = new System.Drawing.Size(108, 32);
			this.m_buttonNone.Style = Priteza.Framework.Skin.Controls.ButtonStyles.WhiteTextOnly;
			this.m_buttonNone.TabIndex = 2;
			this.m_buttonNone.Text = "None";
			this.m_buttonNone.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.m_buttonNone.TextAntiAlias = false;
			this.m_buttonNone.TextOffset = 0;
			this.m_buttonNone.UseOverline = false;
			this.m_buttonNone.UseRightLine = false;
			this.m_buttonNone.UseVisualStyleBackColor = false;
			this.m_buttonNone.Click += new System.EventHandler(this.OnNoneClick);

			this.m_groupBoxShow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
			this.m_groupBoxShow.BoldHeader = true;
			this.m_groupBoxShow.BottomBorderImage = null;
			this.m_groupBoxShow.BottomBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.NONE;
			this.m_groupBoxShow.Checked = false;
			this.m_groupBoxShow.Controls.Add(this.m_buttonResetBackColor);
			this.m_groupBoxShow.Controls.Add(this.m_colorBox);
			this.m_groupBoxShow.Controls.Add(this.m_labelBackgroundColor);
			this.m_groupBoxShow.Controls.Add(this.m_numericUpDownCountObjectPerTab);
			this.m_groupBoxShow.Controls.Add(this.m_labelCount);
			this.m_groupBoxShow.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_groupBoxShow.DrawLeftLine = false;
			this.m_groupBoxShow.Location = new System.Drawing.Point(0, 0);
			this.m_groupBoxShow.Name = "m_groupBoxShow";
			this.m_groupBoxShow.Size = new System.Drawing.Size(253, 138);
			this.m_groupBoxShow.TabIndex = 1;
			this.m_groupBoxShow.TabStop = false;
			this.m_groupBoxShow.Text = "Show";
			this.m_groupBoxShow.TextLocationX = 16;
			this.m_groupBoxShow.TextLocationY = 10;
			this.m_groupBoxShow.TopBorderImage = null;
			this.m_groupBoxShow.TopBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.THREE_POINT;
			this.m_groupBoxShow.VisibleCheckbox = false;

			this.m_buttonResetBackColor.ActiveTextColor = false;
			this.m_buttonResetBackColor.AdvancedMode = false;
			this.m_buttonResetBackColor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_buttonResetBackColor.AutoCheck = false;
			this.m_buttonResetBackColor.AutoScaleIcon = false;
			this.m_buttonResetBackColor.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonResetBackColor.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonResetBackColor.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.m_buttonResetBackColor.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.SOLID_BORDER;
			this.m_buttonResetBackColor.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.NO_BORDER;
			this.m_buttonResetBackColor.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonResetBackColor.Checked = false;
			this.m_buttonResetBackColor.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonResetBackColor.Description = "Reset";
			this.m_buttonResetBackColor.DisabledIcon = null;
			this.m_buttonResetBackColor.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonResetBackColor.Icon = null;
			this.m_buttonResetBackColor.IconMouseDown = null;
			this.m_buttonResetBackColor.IconMouseOver = null;
			this.m_buttonResetBackColor.Id = null;
			this.m_buttonResetBackColor.IgnoreSkin = false;
			this.m_buttonResetBackColor.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_buttonResetBackColor.Location = new System.Drawing.Point(179, 52);
			this.m_buttonResetBackColor.Name = "m_buttonResetBackColor";
			this.m_buttonResetBackColor.OneLine = false;
			this.m_buttonResetBackColor.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonResetBackColor.ShowDialogIndicator = false;
			this.m_buttonResetBackColor.ShowMenuIndicator = false;
			this.m_buttonResetBackColor.ShowSettingsIndicator = false;
			this.m_buttonResetBackColor.Size = new System.Drawing.Size(61, 22);
			this.m_buttonResetBackColor.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
			this.m_buttonResetBackColor.TabIndex = 2;
			this.m_buttonResetBackColor.Text = "Reset";
			this.m_buttonResetBackColor.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.m_buttonResetBackColor.TextAntiAlias = false;
			this.m_buttonResetBackColor.TextOffset = 0;
			this.m_buttonResetBackColor.UseOverline = false;
			this.m_buttonResetBackColor.UseRightLine = false;
			this.m_buttonResetBackColor.UseVisualStyleBackColor = false;
			this.m_buttonResetBackColor.Click += new System.EventHandler(this.OnResetBackColorClick);

			this.m_colorBox.Color = System.Drawing.Color.Empty;
			this.m_colorBox.Location = new System.Drawing.Point(52, 53);
			this.m_colorBox.MinimumSize = new System.Drawing.Size(20, 20);
			this.m_colorBox.Name = "m_colorBox";
			this.m_colorBox.Size = new System.Drawing.Size(124, 20);
			this.m_colorBox.TabIndex = 1;

			this.m_labelBackgroundColor.BackColor = System.Drawing.Color.Transparent;
			this.m_labelBackgroundColor.Location = new System.Drawing.Point(49, 33);
			this.m_labelBackgroundColor.Name = "m_labelBackgroundColor";
			this.m_labelBackgroundColor.Size = new System.Drawing.Size(176, 16);
			this.m_labelBackgroundColor.TabIndex = 0;
			this.m_labelBackgroundColor.Text = "Background color";

			this.m_numericUpDownCountObjectPerTab.BackColor = System.Drawing.Color.White;
			this.m_numericUpDownCountObjectPerTab.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_numericUpDownCountObjectPerTab.DecimalPlaces = 0;
			this.m_numericUpDownCountObjectPerTab.Empty = false;
			this.m_numericUpDownCountObjectPerTab.Increment = new decimal(new int[] { 50, 0, 0, 0 });
			this.m_numericUpDownCountObjectPerTab.IncrementImperial = new decimal(new int[] { 1, 0, 0, 0 });
			this.m_numericUpDownCountObjectPerTab.IsIncrementOnMouseWheel = true;
			this.m_numericUpDownCountObjectPerTab.ListIncrement = new decimal[] {
			new decimal(new int[] {
			1,
			0,
			0,
			65536}),
			new decimal(new int[] {
			5,
			0,
			0,
			65536}),
			new decimal(new int[] {
			1,
			0,
			0,
			0}),
			new decimal(new int[] {
			5,
			0,
			0,
			0}),
			new decimal(new int[] {
			10,
			0,
			0,
			0}),
			new decimal(new int[] {
			50,
			0,
			0,
			0}),
			new decimal(new int[] {
			100,
			0,
			0,
			0})};
			this.m_numericUpDownCountObjectPerTab.ListIncrementForImperialSystem = new string[] {
			"1/16\"",
			"1/4\"",
			"3/8\"",
			"1/2\"",
			"1\"",
			"5\"",
			"25\"",
			"50\""};
			this.m_numericUpDownCountObjectPerTab.Location = new System.Drawing.Point(52, 99);
			this.m_numericUpDownCountObjectPerTab.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
			this.m_numericUpDownCountObjectPerTab.MeasurementSystem = Priteza.Framework.Unit.MeasurementSystem.Metric;
			this.m_numericUpDownCountObjectPerTab.Minimum = new decimal(new int[] { 50, 0, 0, 0 });
			this.m_numericUpDownCountObjectPerTab.MinimumSize = new System.Drawing.Size(0, 20);
			this.m_numericUpDownCountObjectPerTab.Name = "m_numericUpDownCountObjectPerTab";
			this.m_numericUpDownCountObjectPerTab.QuickMode = false;
			this.m_numericUpDownCountObjectPerTab.ReadOnly = false;
			this.m_numericUpDownCountObjectPerTab.Size = new System.Drawing.Size(104, 20);
			this.m_numericUpDownCountObjectPerTab.SizeButtons = new System.Drawing.Size(20, 20);
			this.m_numericUpDownCountObjectPerTab.TabIndex = 4;
			this.m_numericUpDownCountObjectPerTab.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.m_numericUpDownCountObjectPerTab.UnitID = Priteza.Framework.Unit.UnitID.Metric;
			this.m_numericUpDownCountObjectPerTab.UseUnitsFromSettings = false;
			this.m_numericUpDownCountObjectPerTab.Value = new decimal(new int[] { 100, 0, 0, 0 });
			this.m_numericUpDownCountObjectPerTab.ValueHidden = false;
			this.m_numericUpDownCountObjectPerTab.VisibleButtons = true;
			this.m_numericUpDownCountObjectPerTab.VisibleIncrementButton = false;
			this.m_numericUpDownCountObjectPerTab.VisibleUnit = false;

			this.m_labelCount.BackColor = System.Drawing.Color.Transparent;
			this.m_labelCount.Location = new System.Drawing.Point(49, 80);
			this.m_labelCount.Name = "m_labelCount";
			this.m_labelCount.Size = new System.Drawing.Size(176, 16);
			this.m_labelCount.TabIndex = 3;
			this.m_labelCount.Text = "Count on tab";

			this.m_panelViewSettings.Advanced3DBorder = false;
			this.m_panelViewSettings.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_panelViewSettings.BackColorGradient = System.Drawing.Color.White;
			this.m_panelViewSettings.BottomBorder = false;
			this.m_panelViewSettings.Controls.Add(this.m_groupBoxDescription);
			this.m_panelViewSettings.Controls.Add(this.m_groupBoxViewMode);
			this.m_panelViewSettings.Controls.Add(this.m_groupBoxShow);
			this.m_panelViewSettings.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_panelViewSettings.Dock = System.Windows.Forms.DockStyle.Right;
			this.m_panelViewSettings.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_panelViewSettings.IgnoreSkin = false;
			this.m_panelViewSettings.IsCurrent = false;
			this.m_panelViewSettings.Location = new System.Drawing.Point(665, 0);
			this.m_panelViewSettings.Name = "m_panelViewSettings";
			this.m_panelViewSettings.NeedPaintDeepness = false;
			this.m_panelViewSettings.Size = new System.Drawing.Size(253, 704);
			this.m_panelViewSettings.TabIndex = 3;
			this.m_panelViewSettings.TopBorder = false;
			this.m_panelViewSettings.UseGradient = false;

			this.m_groupBoxDescription.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
			this.m_groupBoxDescription.BoldHeader = true;
			this.m_groupBoxDescription.BottomBorderImage = null;
			this.m_groupBoxDescription.BottomBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.NONE;
			this.m_groupBoxDescription.Checked = false;
			this.m_groupBoxDescription.Controls.Add(this.m_checkedListBoxDescriptionItems);
			this.m_groupBoxDescription.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_groupBoxDescription.DrawLeftLine = false;
			this.m_groupBoxDescription.Location = new System.Drawing.Point(0, 355);
			this.m_groupBoxDescription.Name = "separatedGroupBox1";
			this.m_groupBoxDescription.Size = new System.Drawing.Size(253, 349);
			this.m_groupBoxDescription.TabIndex = 4;
			this.m_groupBoxDescription.TabStop = false;
			this.m_groupBoxDescription.Text = "Show description";
			this.m_groupBoxDescription.TextLocationX = 16;
			this.m_groupBoxDescription.TextLocationY = 10;
			this.m_groupBoxDescription.TopBorderImage = null;
			this.m_groupBoxDescription.TopBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.ONE_POINT;
			this.m_groupBoxDescription.VisibleCheckbox = false;

			this.m_checkedListBoxDescriptionItems.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(215)))), ((int)(((byte)(215)))));
			this.m_checkedListBoxDescriptionItems.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_checkedListBoxDescriptionItems.CheckItemOnClick = false;
			this.m_checkedListBoxDescriptionItems.CheckOnClick = true;
			this.m_checkedListBoxDescriptionItems.FormattingEnabled = true;
			this.m_checkedListBoxDescriptionItems.Location = new System.Drawing.Point(34, 35);
			this.m_checkedListBoxDescriptionItems.Name = "m_checkedListBoxDescriptionItems";
			this.m_checkedListBoxDescriptionItems.Size = new System.Drawing.Size(192, 120);
			this.m_checkedListBoxDescriptionItems.TabIndex = 0;

			this.m_groupBoxViewMode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
			this.m_groupBoxViewMode.BoldHeader = true;
			this.m_groupBoxViewMode.BottomBorderImage = null;
			this.m_groupBoxViewMode.BottomBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.NONE;
			this.m_groupBoxViewMode.Checked = false;
			this.m_groupBoxViewMode.Controls.Add(this.m_dateTimePickerStartNew);
			this.m_groupBoxViewMode.Controls.Add(this.m_checkBoxUpdatedFrom);
			this.m_groupBoxViewMode.Controls.Add(this.m_labelSortedBy);
			this.m_groupBoxViewMode.Controls.Add(this.m_checkBoxCALMEFEN_Filter);
			this.m_groupBoxViewMode.Controls.Add(this.m_radioButtonViewModeThumbnails);
			this.m_groupBoxViewMode.Controls.Add(this.m_radioButtonViewModeDetails);
			this.m_groupBoxViewMode.Controls.Add(this.m_comboBoxSortedBy);
			this.m_groupBoxViewMode.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_groupBoxViewMode.DrawLeftLine = false;
			this.m_groupBoxViewMode.Location = new System.Drawing.Point(0, 138);
			this.m_groupBoxViewMode.Name = "m_groupBoxViewMode";
			this.m_groupBoxViewMode.Size = new System.Drawing.Size(253, 240);
			this.m_groupBoxViewMode.TabIndex = 2;
			this.m_groupBoxViewMode.TabStop = false;
			this.m_groupBoxViewMode.Text = "View Mode";
			this.m_groupBoxViewMode.TextLocationX = 16;
			this.m_groupBoxViewMode.TextLocationY = 10;
			this.m_groupBoxViewMode.TopBorderImage = null;
			this.m_groupBoxViewMode.TopBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.ONE_POINT;
			this.m_groupBoxViewMode.VisibleCheckbox = false;

			this.m_dateTimePickerStartNew.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.m_dateTimePickerStartNew.Location = new System.Drawing.Point(61, 215);
			this.m_dateTimePickerStartNew.MinDate = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
			this.m_dateTimePickerStartNew.Name = "m_dateTimePickerStartNew";
			this.m_dateTimePickerStartNew.Size = new System.Drawing.Size(112, 20);
			this.m_dateTimePickerStartNew.TabIndex = 3;

			this.m_checkBoxUpdatedFrom.AutoSize = true;
			this.m_checkBoxUpdatedFrom.BackColor = System.Drawing.Color.Transparent;
			this.m_checkBoxUpdatedFrom.Checked = false;
			this.m_checkBoxUpdatedFrom.Location = new System.Drawing.Point(44, 188);
			this.m_checkBoxUpdatedFrom.Name = "m_checkBoxUpdatedFrom";
			this.m_checkBoxUpdatedFrom.Size = new System.Drawing.Size(112, 17);
			this.m_checkBoxUpdatedFrom.TabIndex = 3;
			this.m_checkBoxUpdatedFrom.Text = "Update from:";
			this.m_checkBoxUpdatedFrom.UseVisualStyleBackColor = false;

			this.m_labelSortedBy.Location = new System.Drawing.Point(49, 124);
			this.m_labelSortedBy.Name = "m_labelSortedBy";
			this.m_labelSortedBy.Size = new System.Drawing.Size(184, 23);
			this.m_labelSortedBy.TabIndex = 2;
			this.m_labelSortedBy.Text = "Sorted by";
			this.m_labelSortedBy.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			this.m_checkBoxCALMEFEN_Filter.AutoSize = true;
			this.m_checkBoxCALMEFEN_Filter.BackColor = System.Drawing.Color.Transparent;
			this.m_checkBoxCALMEFEN_Filter.Checked = true;
			this.m_checkBoxCALMEFEN_Filter.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_checkBoxCALMEFEN_Filter.Location = new System.Drawing.Point(44, 188);
			this.m_checkBoxCALMEFEN_Filter.Name = "m_checkBoxCALMEFEN_Filter";
			this.m_checkBoxCALMEFEN_Filter.Size = new System.Drawing.Size(112, 17);
			this.m_checkBoxCALMEFEN_Filter.TabIndex = 3;
			this.m_checkBoxCALMEFEN_Filter.Text = "BRIVALIA Filter";
			this.m_checkBoxCALMEFEN_Filter.UseVisualStyleBackColor = false;
			this.m_checkBoxCALMEFEN_Filter.Visible = false;

			this.m_radioButtonViewModeThumbnails.AutoSize = true;
			this.m_radioButtonViewModeThumbnails.BackColor = System.Drawing.Color.Transparent;
			this.m_radioButtonViewModeThumbnails.Checked = true;
			this.m_radioButtonViewModeThumbnails.Location = new System.Drawing.Point(52, 58);
			this.m_radioButtonViewModeThumbnails.Name = "m_radioButtonViewModeThumbnails";
			this.m_radioButtonViewModeThumbnails.Size = new System.Drawing.Size(79, 17);
			this.m_radioButtonViewModeThumbnails.TabIndex = 0;
			this.m_radioButtonViewModeThumbnails.TabStop = true;
			this.m_radioButtonViewModeThumbnails.Text = "Thumbnails";
			this.m_radioButtonViewModeThumbnails.UseVisualStyleBackColor = false;

			this.m_radioButtonViewModeDetails.AutoSize = true;
			this.m_radioButtonViewModeDetails.BackColor = System.Drawing.Color.Transparent;
			this.m_radioButtonViewModeDetails.Location = new System.Drawing.Point(52, 90);
			this.m_radioButtonViewModeDetails.Name = "m_radioButtonViewModeDetails";
			this.m_radioButtonViewModeDetails.Size = new System.Drawing.Size(57, 17);
			this.m_radioButtonViewModeDetails.TabIndex = 1;
			this.m_radioButtonViewModeDetails.Text = "Details";
			this.m_radioButtonViewModeDetails.UseVisualStyleBackColor = false;

			this.m_comboBoxSortedBy.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(215)))), ((int)(((byte)(215)))));
			this.m_comboBoxSortedBy.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.m_comboBoxSortedBy.DrawText = true;
			this.m_comboBoxSortedBy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_comboBoxSortedBy.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_comboBoxSortedBy.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.m_comboBoxSortedBy.ItemImageShift = 0;
			this.m_comboBoxSortedBy.ItemTextShift = 0F;
			this.m_comboBoxSortedBy.Location = new System.Drawing.Point(61, 150);
			this.m_comboBoxSortedBy.Name = "m_comboBoxSortedBy";
			this.m_comboBoxSortedBy.Size = new System.Drawing.Size(151, 21);
			this.m_comboBoxSortedBy.TabIndex = 3;

			this.m_tabControl.ActiveBackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
			this.m_tabControl.BackColorGradient = System.Drawing.Color.White;
			this.m_tabControl.BackColorGradientSelected = System.Drawing.Color.White;
			this.m_tabControl.BoldFont = false;
			this.m_tabControl.ControlColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
			this.m_tabControl.Controls.Add(this.m_manufacturersTabPage);
			this.m_tabControl.Controls.Add(this.m_seriesTreeTabPage);
			this.m_tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_tabControl.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
			this.m_tabControl.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_tabControl.ForeColorGradientSelected = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
			this.m_tabControl.HotTrack = true;
			this.m_tabControl.LeftActiveLine = false;
			this.m_tabControl.LeftBorder = false;
			this.m_tabControl.LineActiveStatusColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(93)))), ((int)(((byte)(11)))));
			this.m_tabControl.LineStatusColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(213)))), ((int)(((byte)(213)))));
			this.m_tabControl.Location = new System.Drawing.Point(0, 0);
			this.m_tabControl.MouseOverBackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
			this.m_tabControl.MouseOverLineStatusColor = System.Drawing.Color.FromArgb(((int)(((byte)(178)))), ((int)(((byte)(178)))), ((int)(((byte)(178)))));
			this.m_tabControl.Name = "m_advancedTabControl";
			this.m_tabControl.SelectedIndex = 0;
			this.m_tabControl.Size = new System.Drawing.Size(665, 704);
			this.m_tabControl.Style = Priteza.Framework.Skin.Controls.AdvancedTabControlStyle.Normal;
			this.m_tabControl.TabButtonBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
			this.m_tabControl.TabIndex = 3;
			this.m_tabControl.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.m_tabControl.SelectedIndexChanged += new System.EventHandler(this.OnTabSelectedIndexChanged);

			this.m_manufacturersTabPage.Controls.Add(this.m_listViewBrands);
			this.m_manufacturersTabPage.Controls.Add(this.advancedPanel1);
			this.m_manufacturersTabPage.Location = new System.Drawing.Point(4, 25);
			this.m_manufacturersTabPage.Name = "m_manufacturersTabPage";
			this.m_manufacturersTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.m_manufacturersTabPage.Size = new System.Drawing.Size(657, 675);
			this.m_manufacturersTabPage.TabIndex = 0;
			this.m_manufacturersTabPage.Text = "Manufacturers info";
			this.m_manufacturersTabPage.UseVisualStyleBackColor = true;

			this.m_seriesTreeTabPage.Controls.Add(this.m_databaseTreeView);
			this.m_seriesTreeTabPage.Location = new System.Drawing.Point(4, 25);
			this.m_seriesTreeTabPage.Name = "m_seriesTreeTabPage";
			this.m_seriesTreeTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.m_seriesTreeTabPage.Size = new System.Drawing.Size(657, 675);
			this.m_seriesTreeTabPage.TabIndex = 1;
			this.m_seriesTreeTabPage.Text = "Series tree";
			this.m_seriesTreeTabPage.UseVisualStyleBackColor = true;

			this.m_databaseTreeView.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
			this.m_databaseTreeView.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_databaseTreeView.CheckBoxes = true;
			this.m_databaseTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_databaseTreeView.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
			this.m_databaseTreeView.FullRowSelect = true;
			this.m_databaseTreeView.HotTracking = true;
			this.m_databaseTreeView.ImageIndex = 0;
			this.m_databaseTreeView.IntergartionToolHighlightMode = false;
			this.m_databaseTreeView.Location = new System.Drawing.Point(0, 54);
			this.m_databaseTreeView.Name = "m_databaseTreeView";
			this.m_databaseTreeView.SelectedImageIndex = 0;
			this.m_databaseTreeView.Size = new System.Drawing.Size(324, 206);
			this.m_databaseTreeView.SkipDrametroDatabase = false;
			this.m_databaseTreeView.SkipSaniDatabase = false;
			this.m_databaseTreeView.TabIndex = 29;
			this.m_databaseTreeView.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.OnTreeAfterExpand);
			this.m_databaseTreeView.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.OnTreeAfterCheck);

			this.advancedPanel1.Advanced3DBorder = false;
			this.advancedPanel1.BackColorGradient = System.Drawing.Color.White;
			this.advancedPanel1.BottomBorder = false;
			this.advancedPanel1.Controls.Add(this.m_buttonNone);
			this.advancedPanel1.Controls.Add(this.m_buttonNew);
			this.advancedPanel1.Controls.Add(this.m_buttonAll);
			this.advancedPanel1.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.advancedPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.advancedPanel1.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.advancedPanel1.IgnoreSkin = false;
			this.advancedPanel1.IsCurrent = false;
			this.advancedPanel1.Location = new System.Drawing.Point(3, 640);
			this.advancedPanel1.Name = "advancedPanel1";
			this.advancedPanel1.NeedPaintDeepness = false;
			this.advancedPanel1.Size = new System.Drawing.Size(651, 32);
			this.advancedPanel1.TabIndex = 2;
			this.advancedPanel1.TopBorder = false;
			this.advancedPanel1.UseGradient = false;

			this.AcceptButton = this.m_buttonOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.m_buttonCancel;
			this.ClientSize = new System.Drawing.Size(918, 788);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.m_panelViewSettings);
			this.Controls.Add(this.m_panelBottom);
			this.Name = "FormSettings";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Settings";
			this.m_panelBottom.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.m_groupBoxShow.ResumeLayout(false);
			this.m_panelViewSettings.ResumeLayout(false);
			this.m_groupBoxDescription.ResumeLayout(false);
			this.m_groupBoxViewMode.ResumeLayout(false);
			this.m_groupBoxViewMode.PerformLayout();
			this.m_tabControl.ResumeLayout(false);
			this.m_manufacturersTabPage.ResumeLayout(false);
			this.advancedPanel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}



		private Priteza.Framework.Skin.Controls.AdvancedPanel m_panelBottom;
		private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonCancel;
		private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonOk;
		private System.Windows.Forms.ListView m_listViewBrands;
		private Priteza.Framework.Skin.Controls.AdvancedPanel m_panelViewSettings;
		private Priteza.Framework.Skin.Controls.SeparatedGroupBox m_groupBoxShow;
		private Priteza.Framework.Skin.Controls.NumericUpDownEx m_numericUpDownCountObjectPerTab;
		private System.Windows.Forms.Label m_labelCount;
		private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonAll;
		private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonNew;
		private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonNone;
		private Priteza.Framework.Skin.Controls.AdvancedPanel panel2;
		private Priteza.Framework.Skin.Controls.SeparatedGroupBox m_groupBoxViewMode;
		private Priteza.Framework.Skin.Controls.AdvancedRadioButton m_radioButtonViewModeThumbnails;
		private Priteza.Framework.Skin.Controls.AdvancedRadioButton m_radioButtonViewModeDetails;
		private Priteza.Framework.Skin.Controls.AdvancedComboBox m_comboBoxSortedBy;
		private Priteza.Framework.Skin.Controls.ColorBox m_colorBox;
		private System.Windows.Forms.Label m_labelBackgroundColor;
		private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonResetBackColor;
		private System.Windows.Forms.Label m_labelSortedBy;
		private Priteza.Framework.Skin.Controls.AdvancedCheckBox m_checkBoxUpdatedFrom;
		private Priteza.Framework.Skin.Controls.SeparatedGroupBox m_groupBoxDescription;
		private Priteza.Framework.Skin.Controls.AdvancedCheckedListBox m_checkedListBoxDescriptionItems;
		private Priteza.Framework.Skin.Controls.AdvancedCheckBox m_checkBoxCALMEFEN_Filter;
		private Priteza.Framework.Skin.Controls.AdvancedTabControl m_tabControl;
		private System.Windows.Forms.TabPage m_manufacturersTabPage;
		private Priteza.Framework.Skin.Controls.AdvancedPanel advancedPanel1;
		private System.Windows.Forms.TabPage m_seriesTreeTabPage;
		private DatabaseTreeView m_databaseTreeView;
		private System.Windows.Forms.DateTimePicker m_dateTimePickerStartNew;
		private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonExportTypes;
	}
}
