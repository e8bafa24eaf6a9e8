/*
 * A WinForms control that shows the features of one product group's feature class in a list on the
 * left, with an embedded objects control on the right. SetProductGroup is the entry point: it runs
 * one-time initialization, stores the database and product group, and fills the list from the
 * manufacturer database manager's feature-class map. The Add button, the context menu Add item and
 * the Delete item all change that feature class through IdmObjectsEditor and then reload the list.
 * CurrentDB and ProductGroup are set only in SetProductGroup and read by every edit path. Object
 * selections in the embedded control are passed on through SelectedIndexChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.DB.IDM;
using static Priteza.Framework.Get;
using Priteza.Framework.Sanitary.IDM.Helpers;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Skin.Controls.AdvancedMenu;
using Priteza.Framework.UI;
using Priteza.Framework.Util;

namespace SanitaryBrowser
{
	public class FeatureClassesControl : UserControl
	{
		/// <summary>
		/// Becomes true only after every step in EnsureInitialized succeeds. If a step throws, it
		/// stays false, so the next SetProductGroup call tries again.
		/// </summary>
		private bool m_initialized;
		private IContainer components;

		private Panel m_panelLeft;

		private Splitter m_splitterLeft;

		private Panel m_panelMain;

		private Panel m_panelTop;

		private ImageListView m_listViewFeatures;

		private Label m_labelFeatureClass;

		private AdvancedButton m_buttonAddFeature;

		private IdmObjectsControl m_idmObjectsListViewControl;

		private ContextMenuStrip m_contextMenuFeatureClasses;

		private ToolStripMenuItem m_menuItemAddFeature;

		private ToolStripMenuItem m_menuItemDeleteFeature;
		/// <summary>
		/// Null until a non-null product group is set. It is also null when the group's Database is
		/// not an IDMSanitaryDatabase.
		/// </summary>
		private IDMDatabaseInfo CurrentDB { get; set; }

		private IDMSanitarySeriesProductGroup ProductGroup { get; set; }

		/// <summary>
		/// Raised with whatever object the embedded objects control reports as selected.
		/// </summary>
		public event EventHandler<ISanitary> SelectedIndexChanged;

		public FeatureClassesControl()
		{
			InitializeComponent();
			// Subscribed in the constructor, so selections are forwarded even before
			// EnsureInitialized has run.
			m_idmObjectsListViewControl.ObjectSelected += OnObjectSelected;
		}

		public void SetProductGroup(IDMSanitarySeriesProductGroup productGroup)
		{
			if (!m_initialized)
			{
				EnsureInitialized();
			}
			// A null group clears only the list and the label. CurrentDB, ProductGroup and the
			// objects control's context are not reset.
			if (productGroup == null)
			{
				m_listViewFeatures.Clear();
				m_labelFeatureClass.Text = "Feature Class: ";
				return;
			}
			// The `as` cast plus `?.` yields null instead of throwing when the database is of
			// another type.
			CurrentDB = (productGroup.Database as IDMSanitaryDatabase)?.Database;
			ProductGroup = productGroup;
			m_labelFeatureClass.Text = "Feature Class: " + productGroup?.ProductGroup?.FeatureClassID;
			LoadFeatures(productGroup.ProductGroup);
			m_idmObjectsListViewControl.SetCurrentContext(null, productGroup, null, null, null);
		}

		public void EnsureInitialized()
		{
			if (m_initialized)
			{
				return;
			}
			try
			{
				InitIcons();
				InitListView();
				// Switches the list to Details mode with ID and Name columns, so it never stays in
				// the Icons mode set just above.
				SetViewMode(true);
				m_initialized = true;
			}
			catch (Exception arg)
			{
				ErrorManager.Report("IDMProductGroupFeatureClassControl::InitControls()", arg);
			}
		}

		private void InitIcons()
		{
			m_buttonAddFeature.Icon = SkinManager.GetIconById("Main\\AddTemplate.ico", 32);
			m_menuItemAddFeature.Image = SkinManager.GetIconById("\\Menu\\AddPage.ico", 32).ToBitmap();
			m_menuItemDeleteFeature.Image = SkinManager.GetIconById("\\Menu\\delete_small.ico", 32).ToBitmap();
			ContextMenuRenderer.SetContextMenuStyle(m_contextMenuFeatureClasses);
		}

		private void InitListView()
		{
			m_listViewFeatures.ViewMode = ImageListViewMode.Icons;
			m_listViewFeatures.LargeImgList = new ImageList();
			// Sizes pass through DpiCompensateHelper so thumbnails scale with the display DPI.
			m_listViewFeatures.SetLargeImageSize(DpiCompensateHelper.CompensateDpi(new Size(120, 120)));
			m_listViewFeatures.LargeImgList.ColorDepth = ColorDepth.Depth24Bit;
			ImageList imageList = new ImageList();
			imageList.ImageSize = DpiCompensateHelper.CompensateDpi(new Size(100, 100));
			ImageList listImages = imageList;
			m_listViewFeatures.SmallImgList = listImages;
			m_listViewFeatures.SizeImageOfBothMode = DpiCompensateHelper.CompensateDpi(new Size(40, 40));
			m_listViewFeatures.InitStandardImages();
			m_listViewFeatures.SetRowHeadersVisibility(isVisible: false);
		}

		public void LoadFeatures(IDMProductGroup productGroup)
		{
			if (productGroup == null)
			{
				return;
			}
			m_listViewFeatures.Clear();
			IDMManufacturerDBManager manufacturerDBManager;
			// The manager is looked up per database. Its variations data is read before the
			// feature-class map is queried.
			IDMManufacturerDBManager iDMManufacturerDBManager = (manufacturerDBManager = IDMDbManager.Instance.GetManufacturerDBManager(CurrentDB));
			iDMManufacturerDBManager.ReadVariationsDataIfNecessary();
			IDMFeatureClass iDMFeatureClass = null;
			// When the group has no feature class ID, or the ID is not in the map, the method
			// returns with the list already cleared, so it stays empty.
			if (productGroup.FeatureClassID != null && manufacturerDBManager.MapFeatureClasses != null && manufacturerDBManager.MapFeatureClasses.ContainsKey(productGroup.FeatureClassID))
			{
				iDMFeatureClass = manufacturerDBManager.MapFeatureClasses[productGroup.FeatureClassID];
			}
			else
			{
				return;
			}
			// BeginUpdate is paired with EndUpdate in finally, so the list is unlocked even if
			// building an item throws.
			m_listViewFeatures.BeginUpdate();
			try
			{
				foreach (IDMFeature feature in iDMFeatureClass.Features)
				{
					string text = feature.Name;
					string shortLanguageID = IDMStringHelper.GetShortLanguageID(PritezaSettings.CurrentUserSettings.CurrentLanguage);
					// The stored feature name is kept only when the catalog language matches the
					// user's language. For example, if the short ID is "en" and the catalog says
					// "DE", then "de" != "en" and GetVariationTypeName(FeatureID) is used instead.
					// A missing catalog also takes this path.
					if (CurrentDB.Catalog == null || CurrentDB.Catalog.ISO_Language_ID.ToLower() != shortLanguageID)
					{
						text = IDMStringHelper.GetVariationTypeName(feature.FeatureID);
					}
					Image prevImage = ImageListViewItemIDMVariation.GetFeaturePreviewImage(feature.FeatureID, null, CurrentDB);
					ImageListViewItem imageListViewItem = new ImageListViewItem(text, prevImage, "");
					imageListViewItem.Tag = feature;
					// UpdateItem replaces the text given to the constructor with the feature ID
					// and puts the name into a sub-item, matching the id and Name columns.
					UpdateItem(imageListViewItem, feature);
					m_listViewFeatures.Items.Add(imageListViewItem);
				}
			}
			finally
			{
				m_listViewFeatures.EndUpdate();
			}
			m_listViewFeatures.Refresh();
			m_listViewFeatures.ScrollToTop();
		}

		private void UpdateItem(ImageListViewItem listItem, IDMFeature feature)
		{
			listItem.SubItems.Clear();
			string variationTypeName = feature.Name;
			string shortLanguageID = IDMStringHelper.GetShortLanguageID(PritezaSettings.CurrentUserSettings.CurrentLanguage);
			if (CurrentDB.Catalog == null || CurrentDB.Catalog.ISO_Language_ID.ToLower() != shortLanguageID)
			{
				variationTypeName = IDMStringHelper.GetVariationTypeName(feature.FeatureID);
			}
			// Text fills the first column (id) and the sub-item fills the second (Name), in the
			// order InitColumns creates them.
			listItem.Text = feature.FeatureID.ToString();
			listItem.Tag = feature;
			listItem.SubItems.Add(variationTypeName);
		}

		public void SetViewMode(bool visible)
		{
			if (visible)
			{
				m_listViewFeatures.ViewMode = ImageListViewMode.Details;
				// After this step both image-list properties refer to the same ImageList, so the
				// Clear on the next-but-one line empties the one shared list.
				m_listViewFeatures.SmallImgList.Images.Clear();
				m_listViewFeatures.SmallImgList = m_listViewFeatures.LargeImgList;
				m_listViewFeatures.LargeImgList.Images.Clear();
				InitColumns();
			}
			else
			{
				m_listViewFeatures.LargeImgList.Images.Clear();
				m_listViewFeatures.SmallImgList.Images.Clear();
				// Leaving Details mode also removes every item, so the list must be reloaded
				// afterwards.
				m_listViewFeatures.Items.Clear();
				m_listViewFeatures.ViewMode = ImageListViewMode.Icons;
			}
		}

		private void InitColumns()
		{
			DataGridViewColumn dataGridViewColumn = new DataGridViewColumn();
			dataGridViewColumn.HeaderText = FrameworkStrings.NAME;
			dataGridViewColumn.Name = "Name";
			dataGridViewColumn.Tag = "Name";
			DataGridViewColumn dataGridViewColumn2 = new DataGridViewColumn();
			dataGridViewColumn2.HeaderText = "ID";
			dataGridViewColumn2.Name = "id";
			dataGridViewColumn2.Tag = "id";
			// The order of this list sets the column order: id first, then Name.
			List<DataGridViewColumn> list = new List<DataGridViewColumn>
			{
				dataGridViewColumn2,
				dataGridViewColumn
			};
			foreach (DataGridViewColumn item in list)
			{
				item.ReadOnly = true;
				item.SortMode = DataGridViewColumnSortMode.Automatic;
			}
			m_listViewFeatures.SetDataGridViewColumns(list, false);
		}

		private void OnAddFeatureButtonClick(object sender, EventArgs e)
		{
			AddFeatures();
		}

		private void OnAddFeatureMenuItemClick(object sender, EventArgs e)
		{
			AddFeatures();
		}

		private void OnDeleteFeatureMenuItemClick(object sender, EventArgs e)
		{
			DeleteSelectedFeature();
		}

		private void DeleteSelectedFeature()
		{
			// When the helper returns true, nothing is deleted. This check runs before the null
			// checks below.
			if (SanitaryHelpers2.CheckDatabaseWritable(CurrentDB))
			{
				return;
			}
			if (CurrentDB == null || ProductGroup == null)
			{
				PritezaMessageBox.Show("Database or ProductGroup is not selected!");
				return;
			}
			// MultiSelect is off, so at most one item is selected. Its Tag holds the IDMFeature
			// stored when the list was filled.
			IDMFeature tag = m_listViewFeatures.SelectedItems.FirstOrDefault()?.Tag as IDMFeature;
			IDMFeatureClass featureClassByID = IdmObjectsEditor.Instance.FindFeatureClass(ProductGroup.ProductGroup.FeatureClassID, CurrentDB);
			if (tag != null)
			{
				// The feature is removed from the class's list, the class is saved with
				// UpdateFeatureClass2, and the list is reloaded to show the result.
				featureClassByID.Features.Remove(tag);
				IdmObjectsEditor.Instance.UpdateFeatureClass2(featureClassByID, CurrentDB);
				LoadFeatures(ProductGroup.ProductGroup);
			}
		}

		private void AddFeatures()
		{
			if (CurrentDB == null || ProductGroup == null)
			{
				PritezaMessageBox.Show("Database or ProductGroup is not selected!");
				return;
			}
			FeaturesListForm featuresForm = new FeaturesListForm();
			featuresForm.ShowDatabaseFeatures(CurrentDB);
			// Cancelling the dialog leaves the feature class unchanged.
			if (featuresForm.ShowDialog() == DialogResult.OK)
			{
				// Writability is checked against the series' DatabaseInfo, not against CurrentDB.
				if (SanitaryHelpers2.CheckDatabaseWritable(ProductGroup.ProductGroup.Series.DatabaseInfo))
				{
					return;
				}
				List<IDMFeature> selectedFeatures = featuresForm.GetSelectedFeatures();
				if (selectedFeatures.Count <= 0)
				{
					return;
				}
				IDMFeatureClass featureClassByID = IdmObjectsEditor.Instance.FindFeatureClass(ProductGroup.ProductGroup.FeatureClassID, CurrentDB);
				if (featureClassByID != null)
				{
					// ToDictionary throws if the class already holds two features with the same
					// FeatureID.
					Dictionary<uint, IDMFeature> dictionary = featureClassByID.Features.ToDictionary((IDMFeature x) => x.FeatureID);
					List<IDMFeature> list = new List<IDMFeature>();
					foreach (IDMFeature item in selectedFeatures)
					{
						// Each selected feature already in the class triggers its own message, and
						// only new ones are collected. For example, with IDs 5 and 7 in the class
						// and 5 and 9 selected, a message is shown for 5 and only 9 is added.
						if (dictionary.ContainsKey(item.FeatureID))
						{
							PritezaMessageBox.Show("This Feature added to this Feature Class. " + item.Name + "; " + item.FeatureID);
						}
						else
						{
							list.Add(item);
						}
					}
					// The class is saved only when at least one new feature was added.
					if (list.Count > 0)
					{
						featureClassByID.Features.AddRange(list);
						IdmObjectsEditor.Instance.UpdateFeatureClass2(featureClassByID, CurrentDB);
					}
				}
				else
				{
					// With no existing class, a new one is created under the group's
					// FeatureClassID and registered, holding a fresh list of every selected
					// feature.
					featureClassByID = new IDMFeatureClass
					{
						FeatureClassID = ProductGroup.ProductGroup.FeatureClassID,
						Features = new List<IDMFeature>(selectedFeatures)
					};
					IdmObjectsEditor.Instance.RegisterFeatureClass(featureClassByID, CurrentDB);
				}
				LoadFeatures(ProductGroup.ProductGroup);
			}
		}

		private void OnObjectSelected(object sender, ISanitary sanitaryObject)
		{
			this.SelectedIndexChanged?.Invoke(this, sanitaryObject);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout: a top panel with the label and Add button, a left panel holding the
		/// feature list with its context menu, a splitter, and a filling main panel with the
		/// objects control.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new Container();
            this.m_panelLeft = new Panel();
            this.m_listViewFeatures = new ImageListView();
            this.m_contextMenuFeatureClasses = new ContextMenuStrip(this.components);
            this.m_menuItemAddFeature = new AdvancedToolStripMenuItem();
            this.m_menuItemDeleteFeature = new AdvancedToolStripMenuItem();
            this.m_splitterLeft = new Splitter();
            this.m_panelMain = new Panel();
            this.m_idmObjectsListViewControl = new IdmObjectsControl();
            this.m_panelTop = new Panel();
            this.m_labelFeatureClass = new Label();
            this.m_buttonAddFeature = new AdvancedButton();
            this.m_panelLeft.SuspendLayout();
            this.m_contextMenuFeatureClasses.SuspendLayout();
            this.m_panelMain.SuspendLayout();
            this.m_panelTop.SuspendLayout();
            base.SuspendLayout();
            this.m_panelLeft.Controls.Add(this.m_listViewFeatures);
            this.m_panelLeft.Dock = DockStyle.Left;
            this.m_panelLeft.Location = new Point(0, 44);
            this.m_panelLeft.Margin = new Padding(2);
            this.m_panelLeft.Name = "m_panelLeft";
            this.m_panelLeft.Size = new Size(336, 595);
            this.m_panelLeft.TabIndex = 0;
            this.m_listViewFeatures.Alignment = ListViewAlignment.Top;
            this.m_listViewFeatures.AllowColumnReorder = false;
            this.m_listViewFeatures.AscendingSortedImg = null;
            this.m_listViewFeatures.AutoFocusWhileDragItem = false;
            this.m_listViewFeatures.BorderStyle = BorderStyle.Fixed3D;
            this.m_listViewFeatures.CellSelectionColor = Color.FromArgb(235, 93, 11);
            this.m_listViewFeatures.ContextMenuStrip = this.m_contextMenuFeatureClasses;
            this.m_listViewFeatures.CorruptImg = null;
            this.m_listViewFeatures.DescendingSortedImg = null;
            this.m_listViewFeatures.Dock = DockStyle.Fill;
            this.m_listViewFeatures.EditMode = true;
            this.m_listViewFeatures.FullRowSelect = true;
            this.m_listViewFeatures.HideSelectionAdvanced = true;
            this.m_listViewFeatures.IsLastColumnFill = true;
            this.m_listViewFeatures.LabelEdit = false;
            this.m_listViewFeatures.LoadingImg = null;
            this.m_listViewFeatures.Location = new Point(0, 0);
            this.m_listViewFeatures.MultiSelect = false;
            this.m_listViewFeatures.NAImg = null;
            this.m_listViewFeatures.Name = "m_listViewFeatures";
            this.m_listViewFeatures.OverrideZoomingOnMouseWheel = false;
            this.m_listViewFeatures.RowSelectionColor = Color.FromArgb(235, 235, 235);
            this.m_listViewFeatures.ShowItemText = true;
            this.m_listViewFeatures.ShowProgressBar = true;
            this.m_listViewFeatures.Size = new Size(336, 595);
            this.m_listViewFeatures.SizeImageOfBothMode = new Size(60, 60);
            this.m_listViewFeatures.Sorted = SortOrder.Ascending;
            this.m_listViewFeatures.SortedColumn = -1;
            this.m_listViewFeatures.Sorting = SortOrder.Ascending;
            this.m_listViewFeatures.TabIndex = 22;
            this.m_listViewFeatures.ViewMode = ImageListViewMode.Icons;
            this.m_contextMenuFeatureClasses.Items.AddRange(new ToolStripItem[]
            {
                this.m_menuItemAddFeature,
                this.m_menuItemDeleteFeature
            });
            this.m_contextMenuFeatureClasses.Name = "m_contextMenuFeatureClasses";
            this.m_contextMenuFeatureClasses.Size = new Size(181, 70);
            this.m_menuItemAddFeature.Name = "m_menuItemAddFeature";
            this.m_menuItemAddFeature.Size = new Size(180, 22);
            this.m_menuItemAddFeature.Text = "Add Feature";
            this.m_menuItemAddFeature.Click += this.OnAddFeatureMenuItemClick;
            this.m_menuItemDeleteFeature.Name = "m_menuItemDeleteFeature";
            this.m_menuItemDeleteFeature.Size = new Size(180, 22);
            this.m_menuItemDeleteFeature.Text = "Delete";
            this.m_menuItemDeleteFeature.Click += this.OnDeleteFeatureMenuItemClick;
            this.m_splitterLeft.Location = new Point(336, 44);
            this.m_splitterLeft.Margin = new Padding(2);
            this.m_splitterLeft.Name = "m_splitterLeft";
            this.m_splitterLeft.Size = new Size(2, 595);
            this.m_splitterLeft.TabIndex = 1;
            this.m_splitterLeft.TabStop = false;
            this.m_panelMain.Controls.Add(this.m_idmObjectsListViewControl);
            this.m_panelMain.Dock = DockStyle.Fill;
            this.m_panelMain.Location = new Point(338, 44);
            this.m_panelMain.Margin = new Padding(2);
            this.m_panelMain.Name = "m_panelMain";
            this.m_panelMain.Size = new Size(691, 595);
            this.m_panelMain.TabIndex = 2;
            this.m_idmObjectsListViewControl.Dock = DockStyle.Fill;
            this.m_idmObjectsListViewControl.Location = new Point(0, 0);
            this.m_idmObjectsListViewControl.Margin = new Padding(1);
            this.m_idmObjectsListViewControl.Name = "m_idmObjectsListViewControl";
            this.m_idmObjectsListViewControl.Size = new Size(691, 595);
            this.m_idmObjectsListViewControl.TabIndex = 1;
            this.m_panelTop.Controls.Add(this.m_labelFeatureClass);
            this.m_panelTop.Controls.Add(this.m_buttonAddFeature);
            this.m_panelTop.Dock = DockStyle.Top;
            this.m_panelTop.Location = new Point(0, 0);
            this.m_panelTop.Margin = new Padding(2);
            this.m_panelTop.Name = "m_panelTop";
            this.m_panelTop.Size = new Size(1029, 44);
            this.m_panelTop.TabIndex = 0;
            this.m_labelFeatureClass.AutoSize = true;
            this.m_labelFeatureClass.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.m_labelFeatureClass.Location = new Point(13, 11);
            this.m_labelFeatureClass.Margin = new Padding(2, 0, 2, 0);
            this.m_labelFeatureClass.Name = "m_labelFeatureClass";
            this.m_labelFeatureClass.Size = new Size(121, 20);
            this.m_labelFeatureClass.TabIndex = 9;
            this.m_labelFeatureClass.Text = "Feature Class";
            this.m_buttonAddFeature.ActiveTextColor = false;
            this.m_buttonAddFeature.AdvancedMode = false;
            this.m_buttonAddFeature.AutoCheck = false;
            this.m_buttonAddFeature.AutoScaleIcon = false;
            this.m_buttonAddFeature.BackColor = Color.Transparent;
            this.m_buttonAddFeature.BackColorGradient = Color.White;
            this.m_buttonAddFeature.BackgroundImageLayout = ImageLayout.Stretch;
            this.m_buttonAddFeature.BorderStyleLeft = BorderStyles.None;
            this.m_buttonAddFeature.BorderStyleRight = BorderStyles.None;
            this.m_buttonAddFeature.BottomColorGradient = Color.Empty;
            this.m_buttonAddFeature.Checked = false;
            this.m_buttonAddFeature.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this.m_buttonAddFeature.Description = "";
            this.m_buttonAddFeature.DisabledIcon = null;
            this.m_buttonAddFeature.ForeColorGradient = Color.FromArgb(168, 155, 140);
            this.m_buttonAddFeature.Icon = null;
            this.m_buttonAddFeature.IconMouseDown = null;
            this.m_buttonAddFeature.IconMouseOver = null;
            this.m_buttonAddFeature.Id = null;
            this.m_buttonAddFeature.IgnoreSkin = false;
            this.m_buttonAddFeature.ImageAlign = ContentAlignment.MiddleLeft;
            this.m_buttonAddFeature.Location = new Point(187, 4);
            this.m_buttonAddFeature.Name = "m_buttonAddFeature";
            this.m_buttonAddFeature.OneLine = false;
            this.m_buttonAddFeature.Orientation = Orientation.Horizontal;
            this.m_buttonAddFeature.ShowDialogIndicator = false;
            this.m_buttonAddFeature.ShowMenuIndicator = false;
            this.m_buttonAddFeature.ShowSettingsIndicator = false;
            this.m_buttonAddFeature.Size = new Size(136, 37);
            this.m_buttonAddFeature.Style = ButtonStyles.Normal;
            this.m_buttonAddFeature.TabIndex = 8;
            this.m_buttonAddFeature.Text = "Add Feature";
            this.m_buttonAddFeature.TextAlign = ContentAlignment.MiddleRight;
            this.m_buttonAddFeature.TextAntiAlias = false;
            this.m_buttonAddFeature.TextImageRelation = TextImageRelation.TextAboveImage;
            this.m_buttonAddFeature.TextOffset = 0;
            this.m_buttonAddFeature.UseOverline = false;
            this.m_buttonAddFeature.UseRightLine = false;
            this.m_buttonAddFeature.UseVisualStyleBackColor = false;
            this.m_buttonAddFeature.Click += this.OnAddFeatureButtonClick;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.m_panelMain);
            base.Controls.Add(this.m_splitterLeft);
            base.Controls.Add(this.m_panelLeft);
            base.Controls.Add(this.m_panelTop);
            base.Margin = new Padding(2);
            base.Name = "IDMProductGroupToFeatureClassesControl";
            base.Size = new Size(1029, 639);
            this.m_panelLeft.ResumeLayout(false);
            this.m_contextMenuFeatureClasses.ResumeLayout(false);
            this.m_panelMain.ResumeLayout(false);
            this.m_panelTop.ResumeLayout(false);
            this.m_panelTop.PerformLayout();
            base.ResumeLayout(false);
        }
	}
}
