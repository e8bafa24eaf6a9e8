/*
 * Lets a user browse and edit the variation features of an IDM sanitary database, and the options
 * under each feature, in a two-pane control: features on the left, options of the first selected
 * feature on the right. SetDatabase is the entry point: it stores CurrentDB, runs the one-time
 * setup and rebuilds the feature list. After that, selecting a feature, typing in either search
 * box, switching view mode or zooming all lead to RefreshFeatures or the LoadVariationOptions
 * chain, which rebuild their lists from scratch and can reselect given options. Edits go through
 * IdmObjectsEditor.Instance against CurrentDB.Database and then reload the list they affect, and
 * most of them first call SanitaryHelpers2.CheckDatabaseWritable and stop when it returns true.
 * Copied options and dragged materials sit in static lists, so they are shared by every instance
 * of the control and may come from another database.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using System.Xml.Linq;

using Priteza.ElneNo;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using static Priteza.Framework.Get;
using Priteza.Framework.Sanitary.IDM;
using Priteza.Framework.Sanitary.IDM.Helpers;
using Priteza.Framework.Sanitary.IDM.Variation;
using Priteza.Framework.UI;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Util;
using AdvancedMenu = Priteza.Framework.Skin.Controls.AdvancedMenu;
using Priteza.MiroTo.BasketBrowser;
 
namespace SanitaryBrowser
{
	/// <summary>
	/// The host must call SetDatabase before the user acts, because nearly every handler
	/// dereferences CurrentDB and CurrentDB.Database without a null check. Only the drag-over
	/// handler and RefreshFeatures test CurrentDB for null.
	/// </summary>
	public class VariationFeatureOptionsControl : UserControl
	{
		#region Properties
		/// <summary>
		/// Set to true only for the short time a search box is being cleared by code, so that both
		/// TextChanged handlers return at once instead of reloading a list.
		/// </summary>
		public bool DissableQuickSearch { get; private set; }
		#endregion

		/// <summary>
		/// Becomes true only after InitializeControls finishes without an exception, so a failed
		/// setup is tried again on the next SetDatabase call.
		/// </summary>
		bool m_isInitialized;

        /// <summary>
        /// Wires the two quick-search boxes here rather than in the designer code. Options accept
        /// drops so texture files and materials can be dragged onto them.
        /// </summary>
        public VariationFeatureOptionsControl()
        {
			InitializeComponent();
            m_textBoxQuickSearchInOptions.TextChanged += OnQuickSearchTextChanged;
            m_textBoxQuickSearchInFeatures.TextChanged+= OnSearchInFeaturesTextChanged;
            m_listViewOptions.AllowDrop = true;
        }

        /// <summary>
        /// Static, so one copy buffer is shared by all instances of this control. It holds
        /// references to the copied options, not clones; PasteVariationOption clones each option
        /// when it is pasted.
        /// </summary>
        public static System.Collections.Generic.List<IDMOption> copiedOptions = new System.Collections.Generic.List<IDMOption>();
        /// <summary>
        /// Set only through SetDatabase. Its BrandID is compared with a copied option's BrandID to
        /// detect a paste from another database.
        /// </summary>
        private IDMSanitaryDatabase CurrentDB { get; set; }
        /// <summary>
        /// Raised by the "Go to Material" menu item when no material browser window of this control
        /// is visible, so the host can show the option's material. The argument is null when the
        /// option has no material.
        /// </summary>
        public event System.EventHandler<IDMMaterial> GoToMaterial;

        /// <summary>
        /// The single material browser window opened by the Materials button. The button replaces
        /// it each time it is clicked, and the "Go to Material" menu item reuses it while it is
        /// visible.
        /// </summary>
        private MaterialBrowserForm m_materialBrowserForm;

        /// <summary>
        /// The order matters. The options search box is cleared first, with reloads suppressed, so
        /// that the old filter does not apply to the new database. CurrentDB is then set, since
        /// setup and RefreshFeatures read it. Finally the options list is emptied, because the
        /// rebuilt feature list has no selection yet.
        /// </summary>
        public void SetDatabase(IDMSanitaryDatabase vl)
        {
			DissableQuickSearchInOptions();
			CurrentDB = vl;
			if (!m_isInitialized)
			{
				InitializeControls();
			}
			RefreshFeatures();
			// Stops the options view's worker thread before its items are cleared.
			m_listViewOptions.StopThread();
			m_listViewOptions.Clear();
			m_listViewOptions.Refresh();
		}
		
		/// <summary>
		/// Runs once. The order matters: images, then list geometry, then view modes, then the
		/// combo box. Setting the combo's index triggers the view-mode handler, which expects the
		/// lists to be set up already. If any step throws, the error is reported and
		/// m_isInitialized stays false.
		/// </summary>
		public void InitializeControls()
		{
			if (m_isInitialized)
				return;

            try
			{
				InitImages();
                InitTopControlView();
				SetFeatureViewMode(true);
				SetOptionViewMode(false);
				InitCombos();

				m_isInitialized = true;
            }
			catch (Exception ex) {
				ErrorManager.Report("IDMVariationFeatureOptionsControl::InitControls()", ex);
			}
		}

        /// <summary>
        /// Loads the skin icons for the buttons and the menu items. Menu items need an Image, so
        /// each icon is converted with ToBitmap before it is assigned.
        /// </summary>
        private void InitImages()
        {
            m_buttonAddFeature.Icon = SkinManager.GetIconById("Main\\AddTemplate.ico", 32);
			m_buttonAddOption.Icon = SkinManager.GetIconById("Main\\AddTemplate.ico", 32);

			m_buttonDeleteOption.Icon = SkinManager.GetIconById("Main\\Delete.ico", 32);
            m_buttonEditOption.Icon = SkinManager.GetIconById("Main\\EditFile_24.ico", 32);
			m_buttonShowMaterials.Icon = SkinManager.GetIconById("RoomEditor\\KitchenStyles24.ico", 24);

            m_buttonVariationZoomIn.Icon = SkinManager.GetIconById("\\Main\\ZoomIn.ico", 32);
            m_buttonVariationZoomOut.Icon = SkinManager.GetIconById("\\Main\\ZoomOut.ico", 32);

            //Fix for non bitmap icons (Icon.ICO)
            m_menuItemAddOption.Image =(Image) SkinManager.GetIconById("\\Menu\\AddPage.ico",32).ToBitmap();
            m_menuItemAddFeature.Image = (Image)SkinManager.GetIconById("\\Menu\\AddPage.ico", 32).ToBitmap();
            m_menuItemPaste.Image = (Image)SkinManager.GetIconById("\\Menu\\paste.ico", 32).ToBitmap();
            m_menuItemCopy.Image = (Image)SkinManager.GetIconById("\\Menu\\copy.ico", 32).ToBitmap();
            m_menuItemDeleteOption.Image = (Image)SkinManager.GetIconById("\\Menu\\delete_small.ico", 32).ToBitmap();
            m_menuItemDeleteFeature.Image = (Image)SkinManager.GetIconById("\\Menu\\delete_small.ico", 32).ToBitmap();
            m_menuItemOptionProperties.Image = (Image)SkinManager.GetIconById("\\Menu\\properties.ico", 32).ToBitmap();
            AdvancedMenu.ContextMenuRenderer.SetContextMenuStyle(m_contextMenuStripFeature);
            AdvancedMenu.ContextMenuRenderer.SetContextMenuStyle(m_contextMenuStripOption);
        }

        /// <summary>
        /// Gives both lists an image list for large icons and one for small icons. Their sizes go
        /// through DpiCompensateHelper so the thumbnails scale with the screen DPI. Row headers are
        /// hidden in the grid (Details) layout.
        /// </summary>
        private void InitTopControlView()
        {
			m_listViewFeatures.ViewMode = ImageListViewMode.LARGE_ICONS;
            m_listViewFeatures.LargeImgList = new ImageList();
            m_listViewFeatures.SetLargeImageSize(DpiCompensateHelper.CompensateDpi(new Size(120, 120)));
            m_listViewFeatures.LargeImgList.ColorDepth = ColorDepth.Depth24Bit;
            m_listViewFeatures.SmallImgList = new ImageList { ImageSize = DpiCompensateHelper.CompensateDpi(new Size(100, 100)) };
            m_listViewFeatures.SizeImageOfBothMode = DpiCompensateHelper.CompensateDpi(new Size(50, 50));
            m_listViewFeatures.InitStandardImages();
			m_listViewFeatures.SetRowHeadersVisibility(false);

            //initial view for variation
			m_listViewOptions.ViewMode = ImageListViewMode.LARGE_ICONS;
            m_listViewOptions.LargeImgList = new ImageList();
            m_listViewOptions.SetLargeImageSize(DpiCompensateHelper.CompensateDpi(new Size(120, 120)));
            m_listViewOptions.LargeImgList.ColorDepth = ColorDepth.Depth24Bit;
            m_listViewOptions.SmallImgList = new ImageList { ImageSize = DpiCompensateHelper.CompensateDpi(new Size(80, 80)) };
			m_listViewOptions.SizeImageOfBothMode = new Size(40, DpiCompensateHelper.CompensateDpi(40));
			m_listViewOptions.InitStandardImages();
			m_listViewOptions.SetRowHeadersVisibility(false);

		}

        /// <summary>
        /// true switches the feature list to the grid (SECTIONS) layout and false to large icons.
        /// In the grid case the small image list is replaced by the large one, so from then on both
        /// modes share one ImageList. The feature columns are also set up there.
        /// </summary>
        public void SetFeatureViewMode(bool vl)
        {
            if (vl)
            {
				
				m_listViewFeatures.ViewMode = ImageListViewMode.SECTIONS;
				m_listViewFeatures.SmallImgList.Images.Clear();
				m_listViewFeatures.SmallImgList = m_listViewFeatures.LargeImgList;
				m_listViewFeatures.LargeImgList.Images.Clear();

                InitFeaturesColumns();
            }
           else
            {
				// Clearing the items as well as the images means the caller must reload the list
				// after switching to icons.
				m_listViewFeatures.LargeImgList.Images.Clear();
				m_listViewFeatures.SmallImgList.Images.Clear();
				m_listViewFeatures.Items.Clear();

				m_listViewFeatures.ViewMode = ImageListViewMode.LARGE_ICONS;
			}
            
        }

        /// <summary>
        /// Same switch as SetFeatureViewMode, but for the options list. The grid layout uses the
        /// Key, Name, Material, Style and Form columns.
        /// </summary>
        public void SetOptionViewMode(bool vl)
        {
          if (vl)
            {
				m_listViewOptions.ViewMode = ImageListViewMode.SECTIONS;
				m_listViewOptions.SmallImgList.Images.Clear();
				m_listViewOptions.SmallImgList = m_listViewOptions.LargeImgList;
				m_listViewOptions.LargeImgList.Images.Clear();
				
				InitOptionsWithMaterialColumns();
            }
            else
            {
				m_listViewOptions.LargeImgList.Images.Clear();
				m_listViewOptions.SmallImgList.Images.Clear();
				m_listViewOptions.Items.Clear();
				
				m_listViewOptions.ViewMode = ImageListViewMode.LARGE_ICONS;
			}


        }

        /// <summary>
        /// Builds read-only, auto-sorting columns in the order Key, Name, Material, Style, Form.
        /// FillAVariationRow must fill the row in that same order: the Text holds the key, followed
        /// by four sub-items.
        /// </summary>
        private void InitOptionsWithMaterialColumns()
        {
            #region OptionsWithMaterial
            DataGridViewColumn dgvcName = new DataGridViewColumn();
            dgvcName.HeaderText = FrameworkStrings.NAME;
            dgvcName.Name = "Name";
            dgvcName.Tag = "Name";

            DataGridViewColumn dgvcID = new DataGridViewColumn();
            dgvcID.HeaderText = "Key";
            dgvcID.Name = "Key";
            dgvcID.Tag = "Key";

            DataGridViewColumn dgvcMaterial = new DataGridViewColumn();
            dgvcMaterial.HeaderText = "Material";
            dgvcMaterial.Name = "Material";
            dgvcMaterial.Tag = "Material";

            DataGridViewColumn dgvcStyle = new DataGridViewColumn();
            dgvcStyle.HeaderText = "Style";
            dgvcStyle.Name = "Style";
            dgvcStyle.Tag = "Style";
            
            DataGridViewColumn dgvcForm = new DataGridViewColumn();
            dgvcForm.HeaderText = "Form";
            dgvcForm.Name = "Form";
            dgvcForm.Tag = "Form";

            var cols = new System.Collections.Generic.List<DataGridViewColumn> { dgvcID, dgvcName,dgvcMaterial,dgvcStyle,dgvcForm };

            foreach (var col in cols)
            {
                col.ReadOnly = true;
                col.SortMode = DataGridViewColumnSortMode.Automatic;
            }
            
            m_listViewOptions.SetDataGridViewColumns(cols, false);
            #endregion OptionsWithMaterial
        }

        /// <summary>
        /// Fills one options row for the grid layout. The sub-items are cleared first so that
        /// refilling a row never appends duplicates. Material, Style and Form show an empty cell
        /// when they are null.
        /// </summary>
        private void FillAVariationRow(ImageListViewItemIDMVariation cIVLI,IDMOption option)
        {
            cIVLI.SubItems.Clear();
            cIVLI.Text = option.OptionKey;
            cIVLI.Tag = option;
            cIVLI.SubItems.Add(option.Name);
            cIVLI.SubItems.Add(option.Material?.ToString());
            cIVLI.SubItems.Add(option.Style?.ToString());
            cIVLI.SubItems.Add(option.Form?.ToString());
        }

        #region QuickSearch
        /// <summary>
        /// Clears the options search box without a reload. The flag is reset in finally, so an
        /// exception thrown from a text-change listener cannot leave both searches disabled.
        /// </summary>
        private void DissableQuickSearchInOptions()
        {
            try
            {
                DissableQuickSearch = true;
                m_textBoxQuickSearchInOptions.Text = "";
            }
            finally
            {
                DissableQuickSearch = false;
            }
            
        }

		/// <summary>
		/// Same as DissableQuickSearchInOptions, but for the features search box. Nothing in the
		/// code shown calls it.
		/// </summary>
		private void DissableQuickSearchInFeatures()
		{
			try
			{
				DissableQuickSearch = true;
				m_textBoxQuickSearchInFeatures.Text = "";
			}
			finally
			{
				DissableQuickSearch = false;
			}
		}
        /// <summary>
        /// Every keystroke rebuilds the options list with no preselection. Focus is then put back
        /// on the box, in case rebuilding the list took it away.
        /// </summary>
        private void OnQuickSearchTextChanged(object sender, EventArgs e)
        {
            if (DissableQuickSearch)
                return;

            using (new WaitCursor())
            {
                ReloadOptions();
                m_textBoxQuickSearchInOptions.Focus();
            }
        }

        private void ReloadOptions()
        {
            LoadVariationOptions((IDMOption)null);
        }

		/// <summary>
		/// Every keystroke rebuilds the whole feature list, which also clears the feature selection
		/// and, through it, the options list.
		/// </summary>
		private void OnSearchInFeaturesTextChanged(object sender, EventArgs e)
		{
			if (DissableQuickSearch)
				return;

			using (new WaitCursor())
			{
				ReloadFeatures();
				m_textBoxQuickSearchInFeatures.Focus();
			}
		}

		private void ReloadFeatures()
		{
			RefreshFeatures();
		}
		#endregion
		/// <summary>
		/// Left empty. Reloading on a change of the checkbox is done by the Click handler below.
		/// </summary>
		private void m_checkBoxSearchInOptions_CheckedChanged(object sender, EventArgs e)
        {
            
        }

		/// <summary>
		/// Reapplies the feature search at once, because ticking the box changes which fields the
		/// filter checks.
		/// </summary>
		private void m_checkBoxSearchInOptions_Click(object sender, EventArgs e)
		{
			ReloadFeatures();
		}

        /// <summary>
        /// Fills the view-mode combo with the Thumbnails and Details entries and selects
        /// Thumbnails, or index 0 if it cannot be found. Assigning SelectedIndex raises
        /// SelectedIndexChanged, which sets the options view mode and loads the options.
        /// </summary>
        private void InitCombos()
        {
            m_comboBoxViewMode.BeginUpdate();
            m_comboBoxViewMode.Items.Clear();
            m_comboBoxViewMode.Items.AddRange(new object[] { DrametroResourceStrings.THUMBNAILS, DrametroResourceStrings.DETAILS });
            int indexOfSelectedItem = m_comboBoxViewMode.Items.IndexOf(DrametroResourceStrings.THUMBNAILS);
            if (indexOfSelectedItem == -1)
                indexOfSelectedItem = 0;
            m_comboBoxViewMode.SelectedIndex = indexOfSelectedItem;
            m_comboBoxViewMode.EndUpdate();
			
        }

        /// <summary>
        /// First of four chained overloads. This one and the list overload below read the first
        /// selected feature. The (feature, option) overload wraps a single option in a list, and
        /// the last overload does the actual rebuild.
        /// </summary>
        private void LoadVariationOptions(IDMOption selectedItem =null)
        {
            var selectedFeature = (m_listViewFeatures.SelectedItems.FirstOrDefault() as ImageListViewItem)?.Tag as IDMFeature;
			using (new WaitCursor())
			{
				LoadVariationOptions(selectedFeature, selectedItem);
			}
		}
        private void LoadVariationOptions(System.Collections.Generic.List<IDMOption> selectedOptions)
        {
            var selectedFeature = (m_listViewFeatures.SelectedItems.FirstOrDefault() as ImageListViewItem)?.Tag as IDMFeature;
            using (new WaitCursor())
            {
                LoadVariationOptions(selectedFeature, selectedOptions);
            }
        }
        /// <summary>
        /// A null option leaves selectedOptions null, which makes the final overload scroll to the
        /// top instead of to a selection.
        /// </summary>
        private void LoadVariationOptions(IDMFeature selectedFeature, IDMOption selectedItem=null)
        {
            System.Collections.Generic.List<IDMOption> selectedOptions = null;
            if (selectedItem != null)
            {
                selectedOptions = new System.Collections.Generic.List<IDMOption> { selectedItem };
            }
            LoadVariationOptions(selectedFeature, selectedOptions);
        }
        /// <summary>
        /// Rebuilds the options list for one feature. The list is always cleared first, so a null
        /// feature leaves it empty. Options are kept when the filter is empty, or when it appears
        /// in the option's name or key. Matching options are selected if they are in
        /// selectedOptions (reference or Equals match through List.Contains). With a non-null list
        /// the view scrolls to the selection, even if the list is empty; with null it scrolls to
        /// the top.
        /// </summary>
        private void LoadVariationOptions(IDMFeature selectedFeature, System.Collections.Generic.List<IDMOption> selectedOptions)
        {
			m_listViewOptions.Clear();
			if (selectedFeature == null)
				return;
			m_listViewOptions.BeginUpdate();

			// Lowercased and trimmed, so " Oak " becomes "oak" and matches the name "Dark Oak" or
			// the key "OAK12".
			var filter = m_textBoxQuickSearchInOptions.Text.ToLower(System.Globalization.CultureInfo.InvariantCulture).Trim();
			var options = selectedFeature.Options;
			if(options!=null)
			{
                foreach (var o in options)
                {
                    if (!string.IsNullOrEmpty(filter) && !o.Name.ToLower().Contains(filter) && !o.OptionKey.ToLower().Contains(filter))
                        continue;
                    
                    // The item gets a 256×256 preview size, DPI-compensated, and keeps the option
                    // in Tag. Every handler that works on a selected option reads the option back
                    // from Tag.
                    var cIVLI = new ImageListViewItemIDMVariation(CurrentDB.Database, o,DpiCompensateHelper.CompensateDpi(new Size(256, 256)));
                    cIVLI.Tag = o;
                    // Grid rows need their sub-items. Large-icon items only show the preview and
                    // the text.
                    if (m_listViewOptions.ViewMode != ImageListViewMode.LARGE_ICONS)
                    {
						FillAVariationRow(cIVLI, o);
                    }
                    m_listViewOptions.Items.Add(cIVLI);
                    if (selectedOptions != null&&selectedOptions.Contains(o))
                    {
                        cIVLI.Selected = true;
					}
				}
			}
			m_listViewOptions.EndUpdate();
			m_listViewOptions.Refresh();
			if (selectedOptions!=null)
			{
				m_listViewOptions.EnsureVisibleSelected();
			}
			else
				m_listViewOptions.ScrollToTop();
		}

        /// <summary>
        /// Builds the two read-only, auto-sorting feature columns in the order id, Name.
        /// FillADimensionalArray writes the feature ID as the row text and the display name as its
        /// single sub-item.
        /// </summary>
        private void InitFeaturesColumns()
        {
            #region Variation
            DataGridViewColumn dgvcName = new DataGridViewColumn();
            dgvcName.HeaderText = FrameworkStrings.NAME;
            dgvcName.Name = "Name";
            dgvcName.Tag = "Name";

            DataGridViewColumn dgvcID = new DataGridViewColumn();
            dgvcID.HeaderText = "ID";
            dgvcID.Name = "id";
            dgvcID.Tag = "id";

			var cols = new System.Collections.Generic.List<DataGridViewColumn> { dgvcID, dgvcName };

			foreach (var col in cols)
			{
				col.ReadOnly = true;
				col.SortMode = DataGridViewColumnSortMode.Automatic;
			}
			
			m_listViewFeatures.SetDataGridViewColumns(cols, false);
            #endregion Variation
        }

        /// <summary>
        /// Rebuilds the feature list, which also drops the feature selection. The count label is
        /// first set to the total number of features. After filtering it is set again to the number
        /// of items shown; if the loop throws, the total stays. EndUpdate is in finally so the list
        /// is not left frozen.
        /// </summary>
        public void RefreshFeatures()
        {
			if (CurrentDB == null)
				return;
            var features = IDMVariationManager.Instance.GetFeatures(CurrentDB.Database,false);

			m_listViewFeatures.Clear();
			m_listViewFeatures.BeginUpdate();

			m_labelFeaturesCount.Text = "Features (" + features.Count + ")";
			var filter =m_textBoxQuickSearchInFeatures.Text.ToLower(System.Globalization.CultureInfo.InvariantCulture).Trim();

			// The user's interface language is compared with the catalog's ISO language. When the
			// catalog is missing or its language differs, the display name comes from
			// IDMStringHelper.GetVariationTypeName for the feature ID rather than from the stored
			// name.
			string lang = IDMStringHelper.GetShortLanguageID(PritezaSettings.CurrentUserSettings.CurrentLanguage);
			
			try
			{
				foreach (var feature in features)
				{
					string featureName = feature.Name;
					if (CurrentDB.Database.Catalog==null ||CurrentDB.Database.Catalog.ISO_Language_ID.ToLower() != lang)
					{
						featureName = IDMStringHelper.GetVariationTypeName(feature.FeatureID);
					}
					// Without "Search in options", a feature is kept when the filter appears in
					// its display name or its stored name. With it, the feature is kept only when
					// at least one of its options has the filter in its name or key; for example,
					// "oak" keeps a feature with an option named "Dark Oak" even if the feature's
					// own name does not match.
					if (!string.IsNullOrEmpty(filter))
					{
						if (!m_checkBoxSearchInOptions.Checked)
						{
							if (!featureName.ToLower().Contains(filter) && !feature.Name.ToLower().Contains(filter))
								continue;
						}
						else
						{
							var optionFound = false;
							foreach (var op in feature.Options)
							{
								if (op.Name.ToLower().Contains(filter) || op.OptionKey.ToLower().Contains(filter))
								{
									optionFound = true;
									break;
								}
							}
							if (!optionFound)
								continue;
						}
					}
					Image imgCustomer = ImageListViewItemIDMVariation.GetFeaturePreviewImage(feature.FeatureID,null, CurrentDB.Database);
					// The name passed here is later replaced by FillADimensionalArray, which sets
					// the item text to the feature ID.
					ImageListViewItem cFeatureIVLI = new ImageListViewItem(featureName, imgCustomer, "");
					cFeatureIVLI.Tag = feature;
					FillADimensionalArray(cFeatureIVLI, feature);
					m_listViewFeatures.Items.Add(cFeatureIVLI);
				}
				m_labelFeaturesCount.Text = "Features (" + m_listViewFeatures.Items.Count + ")";
			}
			finally
			{
				m_listViewFeatures.EndUpdate();
			}

			m_listViewFeatures.Refresh();
			m_listViewFeatures.ScrollToTop();
		}

        /// <summary>
        /// Fills a feature row in the column order id, Name. Text becomes the feature ID, and the
        /// single sub-item is the display name, chosen by the same language rule as in
        /// RefreshFeatures.
        /// </summary>
        private void FillADimensionalArray(ImageListViewItem cIVLI, IDMFeature feature)
        {
            cIVLI.SubItems.Clear();
            string featureName = feature.Name;
            string lang = IDMStringHelper.GetShortLanguageID(PritezaSettings.CurrentUserSettings.CurrentLanguage);
            if (CurrentDB.Database.Catalog == null || CurrentDB.Database.Catalog.ISO_Language_ID.ToLower() != lang)
            {
                featureName = IDMStringHelper.GetVariationTypeName(feature.FeatureID);
            }

            cIVLI.Text = feature.FeatureID.ToString();
            cIVLI.Tag = feature;
            cIVLI.SubItems.Add(featureName);
        }

        #region #### Features
        /// <summary>
        /// Loads the options of the first selected feature. When "Search in options" is ticked and
        /// the feature search has text, the options matching that text are preselected, which
        /// highlights the ones that made the feature pass the filter. The options search box still
        /// filters the list independently.
        /// </summary>
        private void variationsListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            var selectedFeature = (m_listViewFeatures.SelectedItems.FirstOrDefault() as ImageListViewItem)?.Tag as IDMFeature;
			
			using (new WaitCursor())
			{
				var filter = m_textBoxQuickSearchInFeatures.Text.ToLower(System.Globalization.CultureInfo.InvariantCulture).Trim();
				System.Collections.Generic.List<IDMOption> selOpts = null;
				if (m_checkBoxSearchInOptions.Checked&&!string.IsNullOrEmpty(filter) && selectedFeature != null)
				{
					selOpts= selectedFeature.Options.Where(op => op.Name.ToLower().Contains(filter) || op.OptionKey.ToLower().Contains(filter)).ToList();
				}
				LoadVariationOptions(selectedFeature, selOpts);
			}
		}

        /// <summary>
        /// Details switches to the grid layout and zooms out once; Thumbnails switches back to
        /// icons. Both cases clear the list, so it is always reloaded without a selection
        /// afterwards.
        /// </summary>
        private void m_comboBoxViewMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_comboBoxViewMode.SelectedItem.ToString() == DrametroResourceStrings.DETAILS)
            {
                SetOptionViewMode(true);                
				m_listViewOptions.ZoomOut();
			}
			else if(m_comboBoxViewMode.SelectedItem.ToString() == DrametroResourceStrings.THUMBNAILS)
			{
				SetOptionViewMode(false);
			}
			LoadVariationOptions((IDMOption)null);
        }

        /// <summary>
        /// After zooming out, the Zoom Out button is enabled only if the view can zoom out further,
        /// and Zoom In is enabled again. The list is reloaded so the items are rebuilt at the new
        /// size.
        /// </summary>
        private void m_ivlvBeforeConditionListView_VariationZoomOut(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                m_listViewOptions.ZoomOut();
                m_buttonVariationZoomOut.Enabled = m_listViewOptions.EnabledZoomOut;
                m_buttonVariationZoomIn.Enabled = true;
                LoadVariationOptions((IDMOption)null);
            }
        }

        /// <summary>
        /// Mirror of the zoom-out handler. Zoom In is disabled once the view reports that it cannot
        /// zoom in further.
        /// </summary>
        private void m_ivlvBeforeConditionListView_VariationZoomIn(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                m_listViewOptions.ZoomIn();
                m_buttonVariationZoomIn.Enabled = m_listViewOptions.EnabledZoomIn;
                m_buttonVariationZoomOut.Enabled = true;
                LoadVariationOptions((IDMOption)null);
            }
        }

        /// <summary>
        /// Stops if the writability helper returns true or the user does not confirm. Every
        /// selected feature is deleted, since the list allows multi-select, and the feature list is
        /// then rebuilt.
        /// </summary>
        private void m_menuItemDeleteFeature_Click(object sender, EventArgs e)
        {
			if (SanitaryHelpers2.CheckDatabaseWritable((ISanitaryDatabase)CurrentDB))
            {
                return;
			}

			if (PritezaMessageBox.Show(DrametroResourceStrings.ALL_DATA_OF_SELECTED_OBJECTs_WILL_BE_LOST + @"!" + "\n" + DrametroResourceStrings.ARE_YOU_SURE,
				PritezaMessageBoxTypes.Question) != DialogResult.Yes)
				return;

			var features = new System.Collections.Generic.List<IDMFeature>();
			foreach (ImageListViewItem item in m_listViewFeatures.SelectedItems)
			{
				features.Add(item.Tag as IDMFeature);
			}
			using (new WaitCursor())
			{
				IdmObjectsEditor.Instance.DeleteFeatures(features, CurrentDB.Database);
				RefreshFeatures();
			}
		}

        private void m_buttonAddFeature_Click(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                AddANewVariationFeature();
            }
        }

        private void MenuItemAddFeature_Click(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                AddANewVariationFeature();
            }
        }

        /// <summary>
        /// The user first picks a system feature. Writability is checked only after that choice,
        /// and the user then edits a new feature that takes its ID and name from the choice, if one
        /// was returned. The feature is added and the list refreshed only when the editor returns
        /// OK. Any exception is shown as a message instead of being thrown on.
        /// </summary>
        private void AddANewVariationFeature()
        {
			try
			{
				FeaturesListForm featuresList = new FeaturesListForm();
				featuresList.ShowSystemFeatures();
				IDMFeature systemFeature = null;
				if (featuresList.ShowDialog() != DialogResult.OK)
				{
					return;
				}
				systemFeature = featuresList.GetSelectedFeature();
				if (SanitaryHelpers2.CheckDatabaseWritable((ISanitaryDatabase)CurrentDB))
				{
					return;
				}

				FeatureEditorDialog fVSE = new FeatureEditorDialog();
				IDMFeature newFeature = new IDMFeature();
				if (systemFeature != null)
				{
					newFeature.FeatureID = systemFeature.FeatureID;
					newFeature.Name = systemFeature.Name;
				}
				fVSE.LoadFeature(newFeature, CurrentDB.Database, false);

				if (fVSE.ShowDialog() == DialogResult.OK)
				{
					fVSE.SaveToFeature();
					IdmObjectsEditor.Instance.AddFeature2(newFeature, CurrentDB.Database);
					RefreshFeatures();
				}
			}
			catch (Exception ex)
			{
				PritezaMessageBox.Show(ex.Message);
			}
        }

		/// <summary>
		/// Opens the editor on the selected feature object itself. Writability is checked only
		/// after OK, and returning at that point skips both SaveToFeature and the database update.
		/// </summary>
		private void MenuItemFeatureProperties_Click(object sender, EventArgs e)
		{
			FeatureEditorDialog fVSE = new FeatureEditorDialog();
			var varSK = (m_listViewFeatures.SelectedItems.FirstOrDefault() as ImageListViewItem)?.Tag as IDMFeature;
			fVSE.LoadFeature(varSK, CurrentDB.Database, true);
			if (fVSE.ShowDialog() == DialogResult.OK)
			{
				if (SanitaryHelpers2.CheckDatabaseWritable((ISanitaryDatabase)CurrentDB))
				{
					return;
				}
				fVSE.SaveToFeature();
				IdmObjectsEditor.Instance.UpdateFeature2(varSK, CurrentDB.Database);

				RefreshFeatures();
			}
		}

        #endregion

        #region #### Variation Feature options

        private void menuItemAddOption_Click(object sender, EventArgs e)
        {
            AddVariationFeaturesOptions();
        }

        private void m_buttonAddOption_Click(object sender, EventArgs e)
        {
            AddVariationFeaturesOptions();
        }

        /// <summary>
        /// Builds a new option for the selected feature with a generated key and name, then opens
        /// the properties form. The key is checked only after the user's edits: if it already
        /// exists for this feature, nothing is saved. Otherwise the option is added, updated under
        /// the same key, and shown selected.
        /// </summary>
        private void AddVariationFeaturesOptions()
        {
			if (SanitaryHelpers2.CheckDatabaseWritable((ISanitaryDatabase)CurrentDB))
			{
				return;
			}

            var feature = (m_listViewFeatures.SelectedItems.FirstOrDefault() as ImageListViewItem)?.Tag as IDMFeature;
			if (feature == null)
			{
				PritezaMessageBox.Show("Please select the feature!\n", PritezaMessageBoxTypes.Error);
				return;
			}

            IdmOptionPropertiesForm fVSE = new IdmOptionPropertiesForm();
            IDMOption idmVL = new IDMOption();
            idmVL.FeatureID = feature.FeatureID.ToString();
            Guid GUID = Guid.NewGuid();
            // Key example: for a feature named "Color" and a Guid whose "X" form starts
            // "{0x3f2a1c...", Substring(3, 5) gives "3f2a1", so the key is "C3f2a1". Without a
            // feature name the prefix is "OP".
            if (!string.IsNullOrEmpty(feature.Name))
            {
                idmVL.OptionKey = feature.Name.Substring(0, 1).ToUpper() + GUID.ToString("X").Substring(3, 5);
            }
            else
            {
                idmVL.OptionKey = "OP" + GUID.ToString("X").Substring(3, 5);
            }
            idmVL.Name = "New option " + GUID.ToString("X").Substring(3, 5);

            fVSE.LoadOption(idmVL, CurrentDB);
            if (fVSE.ShowDialog() == DialogResult.OK)
            {
				fVSE.ApplyEditsToOption();
                
				if (IdmObjectsEditor.Instance.GetOptionByKey2(feature.FeatureID, idmVL.OptionKey, CurrentDB.Database) != null)
                {
                    PritezaMessageBox.Show("Option with same Key exist in database !!\n", PritezaMessageBoxTypes.Error);
                    return;
                }
                IdmObjectsEditor.Instance.AddOption2(idmVL, CurrentDB.Database);
                IdmObjectsEditor.Instance.UpdateOption2(idmVL.OptionKey, idmVL, CurrentDB.Database);
                LoadVariationOptions(idmVL);
            }

        }

		private void m_buttonEditOption_Click(object sender, EventArgs e)
		{
			EditVariationOption();
		}

		private void menuItemOptionProperties_Click(object sender, EventArgs e)
		{
			EditVariationOption();
		}

		private void m_listViewOptions_DoubleClick(object sender, EventArgs e)
		{
			EditVariationOption();
		}

		/// <summary>
		/// Edits a clone of the selected option, so the displayed object changes only after OK, the
		/// writability check and the key check all pass. The old key is kept because UpdateOption2
		/// finds the stored option by it when the key has been renamed. Assign then copies the
		/// edits into the displayed option, and the reload keeps it selected.
		/// </summary>
		private void EditVariationOption()
		{
			var varSK = (m_listViewFeatures.SelectedItems.FirstOrDefault() as ImageListViewItem)?.Tag as IDMFeature;
			IdmOptionPropertiesForm fVSE = new IdmOptionPropertiesForm();
			var varV = (m_listViewOptions.SelectedItems.FirstOrDefault() as ImageListViewItem)?.Tag as IDMOption;
			var editedOption = varV?.Clone();
			if (editedOption == null)
			{
				PritezaMessageBox.Show("Please select the option!!\n", PritezaMessageBoxTypes.Error);
				return;
			}
			string oldKey = editedOption.OptionKey;
			fVSE.LoadOption(editedOption, CurrentDB);

			if (fVSE.ShowDialog() == DialogResult.OK)
			{
				if (SanitaryHelpers2.CheckDatabaseWritable((ISanitaryDatabase)CurrentDB))
				{
					return;
				}
				fVSE.ApplyEditsToOption();

				// The duplicate check runs only when the key changed, because an unchanged key
				// would always find the option itself. The check is made within the selected
				// feature's ID.
				if (oldKey != editedOption.OptionKey && IdmObjectsEditor.Instance.GetOptionByKey2(varSK.FeatureID, editedOption.OptionKey, CurrentDB.Database) != null)
                {
                    PritezaMessageBox.Show("Option with same Key exist in database!!\n", PritezaMessageBoxTypes.Error);
					return;
				}
				IdmObjectsEditor.Instance.UpdateOption2(oldKey, editedOption, CurrentDB.Database);
				varV.Assign(editedOption);
				LoadVariationOptions(varV);
			}
		}

        /// <summary>
        /// Replaces the static copy buffer with the options of all selected items, skipping items
        /// whose Tag is not an IDMOption. An empty selection empties the buffer.
        /// </summary>
        private void m_menuItemCopy_Click(object sender, EventArgs e)
        {
            copiedOptions.Clear();
            foreach (ImageListViewItem item in m_listViewOptions.SelectedItems)
            {
                var varV = item.Tag as IDMOption;
                if (varV == null)
                    continue;
                copiedOptions.Add(varV);
            }
        }

        /// <summary>
        /// Any exception from pasting is shown as a warning. Options already added before the
        /// exception stay in the database.
        /// </summary>
        private void m_menuItemPaste_Click(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                try
                {
                    PasteVariationOption();
                }
                catch (Exception ex)
                {
                    PritezaMessageBox.Show(ex.Message, PritezaMessageBoxTypes.Warning);
                }
            }
        }

        /// <summary>
        /// Each copied option is cloned and moved to the selected feature. If the key is already
        /// taken there, it gets a suffix; for example, "C3f2a1" becomes "C3f2a1 - Copy (9b04e)".
        /// After it is added and updated, the list is reloaded with only the first pasted option
        /// selected.
        /// </summary>
        private void PasteVariationOption()
        {
			if (SanitaryHelpers2.CheckDatabaseWritable((ISanitaryDatabase)CurrentDB))
			{
				return;
			}
						
			var selectedFeature = (m_listViewFeatures.SelectedItems.FirstOrDefault() as ImageListViewItem)?.Tag as IDMFeature;
			if (selectedFeature == null)
            {
                PritezaMessageBox.Show("Please select the feature!\n", PritezaMessageBoxTypes.Error);
                return;
			}
			System.Collections.Generic.List<IDMOption> pastedOptions = new System.Collections.Generic.List<IDMOption>();
			foreach (var varV in copiedOptions)
			{
				var pastedOption = varV.Clone();
				pastedOption.FeatureID = selectedFeature.FeatureID.ToString();
				// check if key exist already
				if (IdmObjectsEditor.Instance.GetOptionByKey2(selectedFeature.FeatureID, pastedOption.OptionKey, CurrentDB.Database)!=null)
				{
                    // change the key of the pasted option
                    Guid GUID = Guid.NewGuid();
                    pastedOption.OptionKey = pastedOption.OptionKey + " - Copy (" + GUID.ToString("X").Substring(3, 5) + ")";
				}
				
				// The copied option can be from another database
				if (varV.BrandID != CurrentDB.BrandID)
				{
					// If the option has a material that we need to copy it in the new database
					if (pastedOption.Material != null)
					{
						// The material receives the next free material number and the current
						// brand, and its texture file is copied from the source material when it
						// has one. It is then added to the current database.
						var material = pastedOption.Material;
						material.MATERIAL_NO = IdmObjectsEditor.Instance.GetNextMaterialId(CurrentDB.Database).ToString();
						material.BrandID = CurrentDB.BrandID;
						if (!string.IsNullOrEmpty(varV.Material.TextureFileName))
						{
							MaterialsListViewControl.CopyTextureFile(varV.Material, material, CurrentDB.Database);
						}
						IdmObjectsEditor.Instance.AddMaterial3(material, CurrentDB.Database);
					}
					// Because pastedOption.FeatureID was set to the selected feature's ID above,
					// this condition holds exactly when the selected feature ID is 300 or 303.
					if (selectedFeature.FeatureID == 300 ||
	(selectedFeature.FeatureID == 303 && (pastedOption.FeatureID== 300.ToString()|| pastedOption.FeatureID == 303.ToString())))
					{
						var fileName1 = varV.OptionKey + ".VeltaZa";

						// Source path: SaniDatabasePath, the source brand, Objects\Handles, then
						// the old key with the .VeltaZa extension. The copy goes to the same
						// folder under the current brand, named after the possibly renamed key,
						// and overwrites an existing file. The .png of the same base name is
						// copied in the same way.
						fileName1 = Path.Combine(PritezaSettings.SaniDatabasePath,varV.BrandID, "Objects\\Handles", fileName1);
						if (File.Exists(fileName1))
						{
							var fileName2 = pastedOption.OptionKey + ".VeltaZa";
							string destFolder = Path.Combine(PritezaSettings.SaniDatabasePath, CurrentDB.BrandID, "Objects\\Handles");
							if (!Directory.Exists(destFolder))
							{
								Directory.CreateDirectory(destFolder);
							}

							fileName2 = Path.Combine(destFolder, fileName2);
							File.Copy(fileName1, fileName2,true);
							
							var fileName3 = fileName1.Replace(".VeltaZa",".png");
							var fileName4 = fileName2.Replace(".VeltaZa", ".png");							
							File.Copy(fileName3, fileName4,true);
						}
					}
				}
				IdmObjectsEditor.Instance.AddOption2(pastedOption, CurrentDB.Database);
				IdmObjectsEditor.Instance.UpdateOption2(pastedOption.OptionKey, pastedOption, CurrentDB.Database);
				pastedOptions.Add(pastedOption);
			}
			
			LoadVariationOptions(pastedOptions.FirstOrDefault());
		}

        private void menuItemDeleteOption_Click(object sender, EventArgs e)
        {
            DeleteVariationFeaturesOptions();
        }

        private void m_buttonDeleteOption_Click(object sender, EventArgs e)
        {
            DeleteVariationFeaturesOptions();
        }

        /// <summary>
        /// Stops if the writability helper returns true or the user does not confirm. All selected
        /// options are deleted in a single call, and the list is reloaded without a selection.
        /// </summary>
        private void DeleteVariationFeaturesOptions()
        {
			if (SanitaryHelpers2.CheckDatabaseWritable((ISanitaryDatabase)CurrentDB))
			{
				return;
			}

			if (PritezaMessageBox.Show(DrametroResourceStrings.ALL_DATA_OF_SELECTED_OBJECTs_WILL_BE_LOST + @"!" + "\n" + DrametroResourceStrings.ARE_YOU_SURE,
					PritezaMessageBoxTypes.Question) != DialogResult.Yes)
				return;

			var toBeDeleted = new System.Collections.Generic.List<IDMOption>();
			foreach (ImageListViewItem item in m_listViewOptions.SelectedItems)
			{
				toBeDeleted.Add(item.Tag as IDMOption);
			}
            using (new WaitCursor())
            {
				IdmObjectsEditor.Instance.DeleteOptions(toBeDeleted, CurrentDB.Database);
                LoadVariationOptions((IDMOption)null);
            }
        }

		/// <summary>
		/// Creates and stores a new option for the selected feature with the given material. The
		/// key uses the same scheme as AddVariationFeaturesOptions, and the name is the given one
		/// or a generated "New option xxxxx". If the key already exists, a message is shown and
		/// null is returned, with nothing stored. A feature must be selected.
		/// </summary>
		private IDMOption CreateOptpionFromMaterial(IDMMaterial material, string name = null)
		{
            var selectedFeature = (m_listViewFeatures.SelectedItems.FirstOrDefault() as ImageListViewItem)?.Tag as IDMFeature;
			IDMOption option = new IDMOption();
			option.FeatureID = selectedFeature.FeatureID.ToString();
			Guid GUID = Guid.NewGuid();
			if (!string.IsNullOrEmpty(selectedFeature.Name))
			{
				option.OptionKey = selectedFeature.Name.Substring(0, 1).ToUpper() + GUID.ToString("X").Substring(3, 5);
			}
			else
			{
				option.OptionKey = "OP" + GUID.ToString("X").Substring(3, 5);
			}
			if (!string.IsNullOrEmpty(name))
			{
				option.Name = name;
			}
			else
			{
				option.Name = "New option " + GUID.ToString("X").Substring(3, 5);
			}
			option.Material = material;
			if (IdmObjectsEditor.Instance.GetOptionByKey2(selectedFeature.FeatureID, option.OptionKey, CurrentDB.Database) != null)
			{
				PritezaMessageBox.Show("Option with same Key exist in database !!\n", PritezaMessageBoxTypes.Error);
				return null;
			}
			IdmObjectsEditor.Instance.AddOption2(option, CurrentDB.Database);
			IdmObjectsEditor.Instance.UpdateOption2(option.OptionKey, option, CurrentDB.Database);
			return option;
			
		}

        /// <summary>
        /// When this control's material browser is open and visible, it is brought to the front and
        /// selects the option's material. Otherwise the GoToMaterial event is raised so the host
        /// can navigate.
        /// </summary>
        private void menuItemGoToMaterialDefinishion_Click(object sender, EventArgs e)
        {
            var selectedOption = (m_listViewOptions.SelectedItems.FirstOrDefault() as ImageListViewItem)?.Tag as IDMOption;
            if(m_materialBrowserForm != null && m_materialBrowserForm.Visible)
            {
                m_materialBrowserForm.BringToFront();
                m_materialBrowserForm.SetSelectedMaterial(selectedOption?.Material);
            }
            else
            {
                GoToMaterial.Invoke(sender, selectedOption?.Material);
            }
        }

        /// <summary>
        /// Closes and disposes any earlier browser window, then opens a new one owned by this
        /// control, loaded with CurrentDB's materials.
        /// </summary>
        private void m_buttonShowMaterials_Click(object sender, EventArgs e)
        {
            if (m_materialBrowserForm != null)
            {
                m_materialBrowserForm.Close();
                if (!m_materialBrowserForm.IsDisposed)
                {
                    m_materialBrowserForm.Dispose();
                }
                m_materialBrowserForm = null;
            }
            m_materialBrowserForm = new MaterialBrowserForm();

            m_materialBrowserForm.LoadMaterials(CurrentDB,null);
            m_materialBrowserForm.Show(this);
        }
        #endregion

        #region Drag Drop
        /// <summary>
        /// No drop is allowed without a database or when it is read-only. In every other case the
        /// effect is decided by UpdateDragEffect.
        /// </summary>
        private void optionsListView_DragOver(object sender, DragEventArgs e)
        {
            if (CurrentDB == null || CurrentDB.IsReadOnly)
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            UpdateDragEffect(sender, e);
            
        }

        /// <summary>
        /// Drops are accepted only when the selected feature's variation type uses materials as
        /// options. The item under the cursor becomes the only selection, and
        /// optionsListView_DragDrop later reads that selection as the drop target. Compatible
        /// texture files give Copy; anything else gives Link. Over empty space the selection is
        /// cleared, which means "create new options".
        /// </summary>
        public void UpdateDragEffect(object sender, DragEventArgs e)
        {
            var selectedFeature = (m_listViewFeatures.SelectedItems.FirstOrDefault() as ImageListViewItem)?.Tag as IDMFeature;
            if (selectedFeature == null)
            {
                e.Effect = DragDropEffects.None;
            }
            else
            {
				var variationType= IDMVariationDictionary.GetVariationInfoType(selectedFeature.FeatureID);
				if (variationType == null||variationType.OptionType != IDMVarOptionTypes.MATERIAL)
				{
					e.Effect = DragDropEffects.None;
					return;
				}
                var point = m_listViewOptions.HitTest(m_listViewOptions.PointToClient(new Point(e.X, e.Y)))?.Item; 
                
                // One compatible file in a multi-file drop is enough for Copy. Incompatible files
                // are filtered out again when they are dropped.
                if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    var filePaths = (string[])e.Data.GetData(DataFormats.FileDrop);
                    if (filePaths != null)
                    {
                        
                        foreach (var filePath in filePaths)
                        {
                            if (DragDropHandler.IsCompatibleTextureFile(filePath))
                            {
                                e.Effect = DragDropEffects.Copy;
                                if (point != null)
                                {
                                    m_listViewOptions.ClearSelection();
                                    point.Selected = true;
                                    point.Focused = true;
                                }
                                return;
                            }
                        }


                    }
                }

                if (point != null)
                {
                    m_listViewOptions.ClearSelection();
                    e.Effect = DragDropEffects.Link;
                    point.Selected = true;
                    point.Focused = true;
                }
                else
                {
                    m_listViewOptions.ClearSelection();
                    e.Effect = DragDropEffects.Link;
                }
			}            
		}
		/// <summary>
		/// Wraps the drop in a wait cursor, because creating materials from texture files can be
		/// slow.
		/// </summary>
		private void optionsListView_DragDrop(object sender, DragEventArgs e)
		{
			using(new WaitCursor())
			{
				optionsListView_DragDrop(e);
			}
		}

		/// <summary>
		/// Texture files dropped on an option: only the first file becomes that option's material.
		/// Dropped on empty space: every compatible file becomes a material plus a new option named
		/// after the file, so "Walnut.jpg" gives an option "Walnut". Materials dragged from the
		/// materials list follow the same rule: the first one goes onto the option under the
		/// cursor, or each one becomes a new option. The shared drag buffer is then cleared.
		/// </summary>
		private void optionsListView_DragDrop(DragEventArgs e)
        {
            var selectedFeature = (m_listViewFeatures.SelectedItems.FirstOrDefault() as ImageListViewItem)?.Tag as IDMFeature;
            // Unlike the drag-over path, selectedFeature is dereferenced here without a null test.
            // The drag-over handler returns None when there is no feature, which blocks the drop
            // in that case.
            var variationType = IDMVariationDictionary.GetVariationInfoType(selectedFeature.FeatureID);
            if (variationType == null || variationType.OptionType != IDMVarOptionTypes.MATERIAL)
            {
                return;
            }
            var point = m_listViewOptions.HitTest(m_listViewOptions.PointToClient(new Point(e.X, e.Y)))?.Item;
 
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                if (point != null)
                {
	                // Add the info
	                var filePaths = (string[])e.Data.GetData(DataFormats.FileDrop);
	                if (filePaths!=null && DragDropHandler.IsCompatibleTextureFile(filePaths[0]))
	                {
		                var selectedOption = (m_listViewOptions.SelectedItems.FirstOrDefault() as ImageListViewItem)?.Tag as IDMOption;
		                var material = MaterialsListViewControl.CreateMaterialFromFile(filePaths[0], CurrentDB.Database);
		                selectedOption.Material = material;
		                MaterialsListViewControl.DragMaterialItems.Clear();
		                IdmObjectsEditor.Instance.UpdateOption2(selectedOption.OptionKey, selectedOption, CurrentDB.Database);
		                LoadVariationOptions(selectedOption);
	                }
                }
                else // to create more variation from the texture files.
                {
	                var filePaths = (string[])e.Data.GetData(DataFormats.FileDrop);
	                if (filePaths != null)
	                {
		                var options = new System.Collections.Generic.List<IDMOption>();
		                foreach (var filePath in filePaths)
		                {
			                if (DragDropHandler.IsCompatibleTextureFile(filePath))
			                {
				                var material = MaterialsListViewControl.CreateMaterialFromFile(filePath, CurrentDB.Database);
				                var option = CreateOptpionFromMaterial(material, Path.GetFileNameWithoutExtension(filePath));
				                options.Add(option);
			                }
		                }
		                LoadVariationOptions(options);
	                }
                }
                return;
            }
            

            if(MaterialsListViewControl.DragMaterialItems.Count > 0)
            {
                if(point!=null)
                {
	                var selectedOption = (m_listViewOptions.SelectedItems.FirstOrDefault() as ImageListViewItem)?.Tag as IDMOption;
	                selectedOption.Material = MaterialsListViewControl.DragMaterialItems.FirstOrDefault();
	                MaterialsListViewControl.DragMaterialItems.Clear();
	                IdmObjectsEditor.Instance.UpdateOption2(selectedOption.OptionKey, selectedOption, CurrentDB.Database);
	                LoadVariationOptions(selectedOption);
                }
                else
                {
                    var materials = MaterialsListViewControl.DragMaterialItems;
                    var options = new System.Collections.Generic.List<IDMOption>() ;
                    foreach (var material in materials)
                    {
                        // The option name is the material's name, or, when that is empty, the
                        // texture file name without its extension.
                        var fileName = material.MATERIAL_NAME;
                        if (string.IsNullOrEmpty(fileName) && !string.IsNullOrEmpty(material.TextureFileName))
                        {
                            fileName = Path.GetFileNameWithoutExtension(material.TextureFileName);
                        }
                        var option = CreateOptpionFromMaterial(material, fileName);
                        options.Add(option);
                    }
                    MaterialsListViewControl.DragMaterialItems.Clear();
                    LoadVariationOptions(options);
                }
            }
        }

        /// <summary>
        /// Sets which menu items are available each time the options menu opens. Add, Paste and
        /// Delete need a database that is not read-only. Copy and Delete also need a selection,
        /// Paste needs a non-empty copy buffer, and "Go to Material" needs the first selected
        /// option to have a material.
        /// </summary>
        private void m_listViewOptions_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            m_menuItemAddOption.Enabled = !CurrentDB.IsReadOnly;
            m_menuItemCopy.Enabled = m_listViewOptions.SelectedItems.Count > 0;
			m_menuItemPaste.Enabled = copiedOptions.Count > 0 && !CurrentDB.IsReadOnly; 
			m_menuItemDeleteOption.Enabled = (m_listViewOptions.SelectedItems.Count > 0)&&!CurrentDB.IsReadOnly;
            var item=(m_listViewOptions.SelectedItems.FirstOrDefault() as ImageListViewItem)?.Tag as IDMOption;
            m_menuItemGoToMaterialDefinishion.Enabled = item?.Material!=null;
		}
		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Container that owns the two context menus, so Dispose releases them.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel m_panelTop;
		private System.Windows.Forms.Panel m_panelLeft;
		private System.Windows.Forms.Panel m_panelTopLeft;
		private System.Windows.Forms.Panel m_panelMain;
		private System.Windows.Forms.Splitter m_splitterLeft;
		/// <summary>
		/// Left pane. Its selection drives the options pane through
		/// variationsListView_SelectedIndexChanged.
		/// </summary>
		private ImageListView m_listViewFeatures;
		private System.Windows.Forms.Label m_labelFeaturesCount;
		private System.Windows.Forms.Panel m_panelTopVariationItemsList;
		private AdvancedComboBox m_comboBoxViewMode;
		private System.Windows.Forms.Label m_labelViewMode;
		private AdvancedButton m_buttonVariationZoomOut;
		private AdvancedButton m_buttonVariationZoomIn;
		/// <summary>
		/// Right pane. It is the drop target, and the Tag of each item holds its IDMOption.
		/// </summary>
		private ImageListView m_listViewOptions;
		private System.Windows.Forms.ContextMenuStrip m_contextMenuStripFeature;
		private System.Windows.Forms.ToolStripMenuItem m_menuItemAddFeature;
		private System.Windows.Forms.ToolStripMenuItem m_menuItemProperties;
		private System.Windows.Forms.ToolStripMenuItem m_menuItemDeleteFeature;
		private System.Windows.Forms.ContextMenuStrip m_contextMenuStripOption;
		private System.Windows.Forms.ToolStripMenuItem m_menuItemAddOption;
		private System.Windows.Forms.ToolStripMenuItem m_menuItemOptionProperties;
		private System.Windows.Forms.ToolStripMenuItem m_menuItemDeleteOption;
		private AdvancedButton m_buttonAddFeature;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
		private System.Windows.Forms.ToolStripMenuItem m_menuItemCopy;
		private System.Windows.Forms.ToolStripMenuItem m_menuItemPaste;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
		private AdvancedButton m_buttonDeleteOption;
		private AdvancedButton m_buttonEditOption;
		private AdvancedButton m_buttonAddOption;
		/// <summary>
		/// Filters options by name or key; hooked up in the constructor.
		/// </summary>
		private SearchObjectTextBoxControl m_textBoxQuickSearchInOptions;
		private System.Windows.Forms.Label m_labelQuickSearch;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
		private System.Windows.Forms.ToolStripMenuItem m_menuItemGoToMaterialDefinishion;
		private AdvancedButton m_buttonShowMaterials;
		/// <summary>
		/// Filters features, or their options when m_checkBoxSearchInOptions is ticked; hooked up
		/// in the constructor.
		/// </summary>
		private SearchObjectTextBoxControl m_textBoxQuickSearchInFeatures;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Makes the feature search match option names and keys instead of feature names. It also
		/// makes selecting a feature preselect the matching options.
		/// </summary>
		private System.Windows.Forms.CheckBox m_checkBoxSearchInOptions;

		/// <summary>
		/// Disposes the designer's components container (the context menus) before the base control
		/// disposes its child controls. m_materialBrowserForm is not released here.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout: a hidden top panel, the feature pane on the left with its search and
		/// Add controls, a splitter, and the options pane with its toolbar. It also wires most
		/// handlers, including feature selection, drag-over, drop and double-click on options, the
		/// options menu's Opening event, the combo box, the zoom buttons and the menu items. The
		/// quick-search TextChanged handlers are the exception, as the constructor adds them.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.m_panelTop = new System.Windows.Forms.Panel();
			this.m_panelLeft = new System.Windows.Forms.Panel();
			this.m_listViewFeatures = new ImageListView();
			this.m_contextMenuStripFeature = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.m_menuItemAddFeature = new AdvancedToolStripMenuItem();
			this.m_menuItemDeleteFeature = new AdvancedToolStripMenuItem();
			this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
			this.m_menuItemProperties = new AdvancedToolStripMenuItem();
			this.m_panelTopLeft = new System.Windows.Forms.Panel();
			this.m_checkBoxSearchInOptions = new System.Windows.Forms.CheckBox();
			this.m_textBoxQuickSearchInFeatures = new SearchObjectTextBoxControl();
			this.label1 = new System.Windows.Forms.Label();
			this.m_buttonAddFeature = new AdvancedButton();
			this.m_labelFeaturesCount = new System.Windows.Forms.Label();
			this.m_panelMain = new System.Windows.Forms.Panel();
			this.m_listViewOptions = new ImageListView();
			this.m_contextMenuStripOption = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.m_menuItemAddOption = new AdvancedToolStripMenuItem();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
			this.m_menuItemCopy = new AdvancedToolStripMenuItem();
			this.m_menuItemPaste = new AdvancedToolStripMenuItem();
			this.m_menuItemDeleteOption = new AdvancedToolStripMenuItem();
			this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
			this.m_menuItemGoToMaterialDefinishion = new AdvancedToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.m_menuItemOptionProperties = new AdvancedToolStripMenuItem();
			this.m_panelTopVariationItemsList = new System.Windows.Forms.Panel();
			this.m_buttonShowMaterials = new AdvancedButton();
			this.m_textBoxQuickSearchInOptions = new SearchObjectTextBoxControl();
			this.m_labelQuickSearch = new System.Windows.Forms.Label();
			this.m_buttonDeleteOption = new AdvancedButton();
			this.m_buttonEditOption = new AdvancedButton();
			this.m_buttonAddOption = new AdvancedButton();
			this.m_comboBoxViewMode = new AdvancedComboBox();
			this.m_labelViewMode = new System.Windows.Forms.Label();
			this.m_buttonVariationZoomOut = new AdvancedButton();
			this.m_buttonVariationZoomIn = new AdvancedButton();
			this.m_splitterLeft = new System.Windows.Forms.Splitter();
			this.m_panelLeft.SuspendLayout();
			this.m_contextMenuStripFeature.SuspendLayout();
			this.m_panelTopLeft.SuspendLayout();
			this.m_panelMain.SuspendLayout();
			this.m_contextMenuStripOption.SuspendLayout();
			this.m_panelTopVariationItemsList.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_panelTop
			// 
			this.m_panelTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_panelTop.Location = new System.Drawing.Point(0, 0);
			this.m_panelTop.Margin = new System.Windows.Forms.Padding(4);
			this.m_panelTop.Name = "m_panelTop";
			this.m_panelTop.Size = new System.Drawing.Size(2554, 77);
			this.m_panelTop.TabIndex = 0;
			this.m_panelTop.Visible = false;
			// 
			// m_panelLeft
			// 
			this.m_panelLeft.Controls.Add(this.m_listViewFeatures);
			this.m_panelLeft.Controls.Add(this.m_panelTopLeft);
			this.m_panelLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.m_panelLeft.Location = new System.Drawing.Point(0, 77);
			this.m_panelLeft.Margin = new System.Windows.Forms.Padding(4);
			this.m_panelLeft.Name = "m_panelLeft";
			this.m_panelLeft.Size = new System.Drawing.Size(884, 1083);
			this.m_panelLeft.TabIndex = 1;
			// 
			// m_listViewFeatures
			// 
			this.m_listViewFeatures.Alignment = System.Windows.Forms.ListViewAlignment.Top;
			this.m_listViewFeatures.AllowColumnReorder = false;
			this.m_listViewFeatures.AscendingSortedImg = null;
			this.m_listViewFeatures.AutoFocusWhileDragItem = false;
			this.m_listViewFeatures.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_listViewFeatures.CellSelectionColor = System.Drawing.Color.FromArgb(235, 93, 11);
			this.m_listViewFeatures.ContextMenuStrip = this.m_contextMenuStripFeature;
			this.m_listViewFeatures.CorruptImg = null;
			this.m_listViewFeatures.DescendingSortedImg = null;
			this.m_listViewFeatures.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_listViewFeatures.EditMode = true;
			this.m_listViewFeatures.FullRowSelect = true;
			this.m_listViewFeatures.HideSelectionAdvanced = true;
			this.m_listViewFeatures.IsLastColumnFill = true;
			this.m_listViewFeatures.LabelEdit = false;
			this.m_listViewFeatures.LoadingImg = null;
			this.m_listViewFeatures.Location = new System.Drawing.Point(0, 99);
			this.m_listViewFeatures.Margin = new System.Windows.Forms.Padding(6);
			this.m_listViewFeatures.MultiSelect = true;
			this.m_listViewFeatures.NAImg = null;
			this.m_listViewFeatures.Name = "m_listViewFeatures";
			this.m_listViewFeatures.OverrideZoomingOnMouseWheel = false;
			this.m_listViewFeatures.RowSelectionColor = System.Drawing.Color.FromArgb(235, 235, 235);
			this.m_listViewFeatures.ShowItemText = true;
			this.m_listViewFeatures.ShowProgressBar = true;
			this.m_listViewFeatures.Size = new System.Drawing.Size(884, 984);
			this.m_listViewFeatures.SizeImageOfBothMode = new System.Drawing.Size(60, 60);
			this.m_listViewFeatures.Sorted = System.Windows.Forms.SortOrder.Ascending;
			this.m_listViewFeatures.SortedColumn = -1;
			this.m_listViewFeatures.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.m_listViewFeatures.TabIndex = 19;
			this.m_listViewFeatures.ViewMode = ImageListViewMode.LARGE_ICONS;
			this.m_listViewFeatures.SelectedIndexChanged += new System.EventHandler(this.variationsListView_SelectedIndexChanged);
			// 
			// m_contextMenuStripFeature
			// 
			this.m_contextMenuStripFeature.ImageScalingSize = new System.Drawing.Size(32, 32);
			this.m_contextMenuStripFeature.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.m_menuItemAddFeature,
			this.m_menuItemDeleteFeature,
			this.toolStripMenuItem3,
			this.m_menuItemProperties});
			this.m_contextMenuStripFeature.Name = "m_contextMenuStripFeature";
			this.m_contextMenuStripFeature.Size = new System.Drawing.Size(219, 124);
			// 
			// m_menuItemAddFeature
			// 
			this.m_menuItemAddFeature.Name = "m_menuItemAddFeature";
			this.m_menuItemAddFeature.Size = new System.Drawing.Size(218, 38);
			this.m_menuItemAddFeature.Text = "Add Feature";
			this.m_menuItemAddFeature.Click += new System.EventHandler(this.MenuItemAddFeature_Click);
			// 
			// m_menuItemDeleteFeature
			// 
			this.m_menuItemDeleteFeature.Name = "m_menuItemDeleteFeature";
			this.m_menuItemDeleteFeature.Size = new System.Drawing.Size(218, 38);
			this.m_menuItemDeleteFeature.Text = "Delete";
			this.m_menuItemDeleteFeature.Click += new System.EventHandler(this.m_menuItemDeleteFeature_Click);
			// 
			// toolStripMenuItem3
			// 
			this.toolStripMenuItem3.Name = "toolStripMenuItem3";
			this.toolStripMenuItem3.Size = new System.Drawing.Size(215, 6);
			// 
			// m_menuItemProperties
			// 
			this.m_menuItemProperties.Name = "m_menuItemProperties";
			this.m_menuItemProperties.Size = new System.Drawing.Size(218, 38);
			this.m_menuItemProperties.Text = "Properties";
			this.m_menuItemProperties.Click += new System.EventHandler(this.MenuItemFeatureProperties_Click);
			// 
			// m_panelTopLeft
			// 
			this.m_panelTopLeft.Controls.Add(this.m_checkBoxSearchInOptions);
			this.m_panelTopLeft.Controls.Add(this.m_textBoxQuickSearchInFeatures);
			this.m_panelTopLeft.Controls.Add(this.label1);
			this.m_panelTopLeft.Controls.Add(this.m_buttonAddFeature);
			this.m_panelTopLeft.Controls.Add(this.m_labelFeaturesCount);
			this.m_panelTopLeft.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_panelTopLeft.Location = new System.Drawing.Point(0, 0);
			this.m_panelTopLeft.Margin = new System.Windows.Forms.Padding(4);
			this.m_panelTopLeft.Name = "m_panelTopLeft";
			this.m_panelTopLeft.Size = new System.Drawing.Size(884, 99);
			this.m_panelTopLeft.TabIndex = 3;
			// 
			// m_checkBoxSearchInOptions
			// 
			this.m_checkBoxSearchInOptions.AutoSize = true;
			this.m_checkBoxSearchInOptions.Location = new System.Drawing.Point(12, 9);
			this.m_checkBoxSearchInOptions.Name = "m_checkBoxSearchInOptions";
			this.m_checkBoxSearchInOptions.Size = new System.Drawing.Size(211, 29);
			this.m_checkBoxSearchInOptions.TabIndex = 48;
			this.m_checkBoxSearchInOptions.Text = "Search in options";
			this.m_checkBoxSearchInOptions.TextAlign = System.Drawing.ContentAlignment.BottomRight;
			this.m_checkBoxSearchInOptions.UseVisualStyleBackColor = true;
			this.m_checkBoxSearchInOptions.CheckedChanged += new System.EventHandler(this.m_checkBoxSearchInOptions_CheckedChanged);
			this.m_checkBoxSearchInOptions.Click += new System.EventHandler(this.m_checkBoxSearchInOptions_Click);
			// 
			// m_textBoxQuickSearchInFeatures
			// 
			this.m_textBoxQuickSearchInFeatures.BackColor = System.Drawing.Color.FromArgb(215, 215, 215);
			this.m_textBoxQuickSearchInFeatures.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.m_textBoxQuickSearchInFeatures.Location = new System.Drawing.Point(12, 43);
			this.m_textBoxQuickSearchInFeatures.Margin = new System.Windows.Forms.Padding(12);
			this.m_textBoxQuickSearchInFeatures.MinimumSize = new System.Drawing.Size(200, 38);
			this.m_textBoxQuickSearchInFeatures.Name = "m_textBoxQuickSearchInFeatures";
			this.m_textBoxQuickSearchInFeatures.Size = new System.Drawing.Size(287, 38);
			this.m_textBoxQuickSearchInFeatures.TabIndex = 46;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(223, 7);
			this.label1.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(96, 31);
			this.label1.TabIndex = 47;
			this.label1.Text = "Search:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.label1.Visible = false;
			// 
			// m_buttonAddFeature
			// 
			this.m_buttonAddFeature.ActiveTextColor = false;
			this.m_buttonAddFeature.AdvancedMode = false;
			this.m_buttonAddFeature.AutoCheck = false;
			this.m_buttonAddFeature.AutoScaleIcon = false;
			this.m_buttonAddFeature.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonAddFeature.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonAddFeature.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.m_buttonAddFeature.BorderStyleLeft = BorderStyles.None;
			this.m_buttonAddFeature.BorderStyleRight = BorderStyles.None;
			this.m_buttonAddFeature.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonAddFeature.Checked = false;
			this.m_buttonAddFeature.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
			this.m_buttonAddFeature.Description = "";
			this.m_buttonAddFeature.DisabledIcon = null;
			this.m_buttonAddFeature.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
			this.m_buttonAddFeature.Icon = null;
			this.m_buttonAddFeature.IconMouseDown = null;
			this.m_buttonAddFeature.IconMouseOver = null;
			this.m_buttonAddFeature.Id = null;
			this.m_buttonAddFeature.IgnoreSkin = false;
			this.m_buttonAddFeature.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_buttonAddFeature.Location = new System.Drawing.Point(331, 14);
			this.m_buttonAddFeature.Margin = new System.Windows.Forms.Padding(6);
			this.m_buttonAddFeature.Name = "m_buttonAddFeature";
			this.m_buttonAddFeature.OneLine = false;
			this.m_buttonAddFeature.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonAddFeature.ShowDialogIndicator = false;
			this.m_buttonAddFeature.ShowMenuIndicator = false;
			this.m_buttonAddFeature.ShowSettingsIndicator = false;
			this.m_buttonAddFeature.Size = new System.Drawing.Size(245, 71);
			this.m_buttonAddFeature.Style = ButtonStyles.Default;
			this.m_buttonAddFeature.TabIndex = 7;
			this.m_buttonAddFeature.Text = "Add Feature";
			this.m_buttonAddFeature.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.m_buttonAddFeature.TextAntiAlias = false;
			this.m_buttonAddFeature.TextImageRelation = System.Windows.Forms.TextImageRelation.TextAboveImage;
			this.m_buttonAddFeature.TextOffset = 0;
			this.m_buttonAddFeature.UseOverline = false;
			this.m_buttonAddFeature.UseRightLine = false;
			this.m_buttonAddFeature.UseVisualStyleBackColor = false;
			this.m_buttonAddFeature.Click += new System.EventHandler(this.m_buttonAddFeature_Click);
			// 
			// m_labelFeaturesCount
			// 
			this.m_labelFeaturesCount.AutoSize = true;
			this.m_labelFeaturesCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_labelFeaturesCount.Location = new System.Drawing.Point(607, 34);
			this.m_labelFeaturesCount.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.m_labelFeaturesCount.Name = "m_labelFeaturesCount";
			this.m_labelFeaturesCount.Size = new System.Drawing.Size(212, 29);
			this.m_labelFeaturesCount.TabIndex = 0;
			this.m_labelFeaturesCount.Text = "Styles (Features)";
			// 
			// m_panelMain
			// 
			this.m_panelMain.Controls.Add(this.m_listViewOptions);
			this.m_panelMain.Controls.Add(this.m_panelTopVariationItemsList);
			this.m_panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_panelMain.Location = new System.Drawing.Point(884, 77);
			this.m_panelMain.Margin = new System.Windows.Forms.Padding(4);
			this.m_panelMain.Name = "m_panelMain";
			this.m_panelMain.Size = new System.Drawing.Size(1670, 1083);
			this.m_panelMain.TabIndex = 2;
			// 
			// m_listViewOptions
			// 
			this.m_listViewOptions.Alignment = System.Windows.Forms.ListViewAlignment.Top;
			this.m_listViewOptions.AllowColumnReorder = false;
			this.m_listViewOptions.AscendingSortedImg = null;
			this.m_listViewOptions.AutoFocusWhileDragItem = false;
			this.m_listViewOptions.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_listViewOptions.CellSelectionColor = System.Drawing.Color.FromArgb(235, 93, 11);
			this.m_listViewOptions.ContextMenuStrip = this.m_contextMenuStripOption;
			this.m_listViewOptions.CorruptImg = null;
			this.m_listViewOptions.DescendingSortedImg = null;
			this.m_listViewOptions.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_listViewOptions.EditMode = true;
			this.m_listViewOptions.FullRowSelect = true;
			this.m_listViewOptions.HideSelectionAdvanced = true;
			this.m_listViewOptions.IsLastColumnFill = true;
			this.m_listViewOptions.LabelEdit = false;
			this.m_listViewOptions.LoadingImg = null;
			this.m_listViewOptions.Location = new System.Drawing.Point(0, 98);
			this.m_listViewOptions.Margin = new System.Windows.Forms.Padding(6);
			this.m_listViewOptions.MultiSelect = true;
			this.m_listViewOptions.NAImg = null;
			this.m_listViewOptions.Name = "m_listViewOptions";
			this.m_listViewOptions.OverrideZoomingOnMouseWheel = false;
			this.m_listViewOptions.RowSelectionColor = System.Drawing.Color.FromArgb(235, 235, 235);
			this.m_listViewOptions.ShowItemText = true;
			this.m_listViewOptions.ShowProgressBar = true;
			this.m_listViewOptions.Size = new System.Drawing.Size(1670, 985);
			this.m_listViewOptions.SizeImageOfBothMode = new System.Drawing.Size(40, 40);
			this.m_listViewOptions.Sorted = System.Windows.Forms.SortOrder.Ascending;
			this.m_listViewOptions.SortedColumn = -1;
			this.m_listViewOptions.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.m_listViewOptions.TabIndex = 25;
			this.m_listViewOptions.ViewMode = ImageListViewMode.LARGE_ICONS;
			this.m_listViewOptions.DragOver += new System.Windows.Forms.DragEventHandler(this.optionsListView_DragOver);
			this.m_listViewOptions.DragDrop += new System.Windows.Forms.DragEventHandler(this.optionsListView_DragDrop);
			this.m_listViewOptions.DoubleClick += new System.EventHandler(this.m_listViewOptions_DoubleClick);
			// 
			// m_contextMenuStripOption
			// 
			this.m_contextMenuStripOption.ImageScalingSize = new System.Drawing.Size(32, 32);
			this.m_contextMenuStripOption.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.m_menuItemAddOption,
			this.toolStripMenuItem2,
			this.m_menuItemCopy,
			this.m_menuItemPaste,
			this.m_menuItemDeleteOption,
			this.toolStripMenuItem4,
			this.m_menuItemGoToMaterialDefinishion,
			this.toolStripMenuItem1,
			this.m_menuItemOptionProperties});
			this.m_contextMenuStripOption.Name = "m_contextMenuStripFeature";
			this.m_contextMenuStripOption.Size = new System.Drawing.Size(268, 250);
			this.m_contextMenuStripOption.Opening += new System.ComponentModel.CancelEventHandler(this.m_listViewOptions_Opening);
			// 
			// m_menuItemAddOption
			// 
			this.m_menuItemAddOption.Name = "m_menuItemAddOption";
			this.m_menuItemAddOption.Size = new System.Drawing.Size(267, 38);
			this.m_menuItemAddOption.Text = "Add New Option";
			this.m_menuItemAddOption.Click += new System.EventHandler(this.menuItemAddOption_Click);
			// 
			// toolStripMenuItem2
			// 
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.Size = new System.Drawing.Size(264, 6);
			// 
			// m_menuItemCopy
			// 
			this.m_menuItemCopy.Name = "m_menuItemCopy";
			this.m_menuItemCopy.Size = new System.Drawing.Size(267, 38);
			this.m_menuItemCopy.Text = "Copy";
			this.m_menuItemCopy.Click += new System.EventHandler(this.m_menuItemCopy_Click);
			// 
			// m_menuItemPaste
			// 
			this.m_menuItemPaste.Name = "m_menuItemPaste";
			this.m_menuItemPaste.Size = new System.Drawing.Size(267, 38);
			this.m_menuItemPaste.Text = "Paste";
			this.m_menuItemPaste.Click += new System.EventHandler(this.m_menuItemPaste_Click);
			// 
			// m_menuItemDeleteOption
			// 
			this.m_menuItemDeleteOption.Name = "m_menuItemDeleteOption";
			this.m_menuItemDeleteOption.Size = new System.Drawing.Size(267, 38);
			this.m_menuItemDeleteOption.Text = "Delete";
			this.m_menuItemDeleteOption.Click += new System.EventHandler(this.menuItemDeleteOption_Click);
			// 
			// toolStripMenuItem4
			// 
			this.toolStripMenuItem4.Name = "toolStripMenuItem4";
			this.toolStripMenuItem4.Size = new System.Drawing.Size(264, 6);
			// 
			// m_menuItemGoToMaterialDefinishion
			// 
			this.m_menuItemGoToMaterialDefinishion.Name = "m_menuItemGoToMaterialDefinishion";
			this.m_menuItemGoToMaterialDefinishion.Size = new System.Drawing.Size(267, 38);
			this.m_menuItemGoToMaterialDefinishion.Text = "Go to Material ";
			this.m_menuItemGoToMaterialDefinishion.Click += new System.EventHandler(this.menuItemGoToMaterialDefinishion_Click);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(264, 6);
			// 
			// m_menuItemOptionProperties
			// 
			this.m_menuItemOptionProperties.Name = "m_menuItemOptionProperties";
			this.m_menuItemOptionProperties.Size = new System.Drawing.Size(267, 38);
			this.m_menuItemOptionProperties.Text = "Properties";
			this.m_menuItemOptionProperties.Click += new System.EventHandler(this.menuItemOptionProperties_Click);
			// 
			// m_panelTopVariationItemsList
			// 
			this.m_panelTopVariationItemsList.Controls.Add(this.m_buttonShowMaterials);
			this.m_panelTopVariationItemsList.Controls.Add(this.m_textBoxQuickSearchInOptions);
			this.m_panelTopVariationItemsList.Controls.Add(this.m_labelQuickSearch);
			this.m_panelTopVariationItemsList.Controls.Add(this.m_buttonDeleteOption);
			this.m_panelTopVariationItemsList.Controls.Add(this.m_buttonEditOption);
			this.m_panelTopVariationItemsList.Controls.Add(this.m_buttonAddOption);
			this.m_panelTopVariationItemsList.Controls.Add(this.m_comboBoxViewMode);
			this.m_panelTopVariationItemsList.Controls.Add(this.m_labelViewMode);
			this.m_panelTopVariationItemsList.Controls.Add(this.m_buttonVariationZoomOut);
			this.m_panelTopVariationItemsList.Controls.Add(this.m_buttonVariationZoomIn);
			this.m_panelTopVariationItemsList.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_panelTopVariationItemsList.Location = new System.Drawing.Point(0, 0);
			this.m_panelTopVariationItemsList.Margin = new System.Windows.Forms.Padding(4);
			this.m_panelTopVariationItemsList.Name = "m_panelTopVariationItemsList";
			this.m_panelTopVariationItemsList.Size = new System.Drawing.Size(1670, 98);
			this.m_panelTopVariationItemsList.TabIndex = 24;
			// 
			// m_buttonShowMaterials
			// 
			this.m_buttonShowMaterials.ActiveTextColor = false;
			this.m_buttonShowMaterials.AdvancedMode = false;
			this.m_buttonShowMaterials.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_buttonShowMaterials.AutoCheck = false;
			this.m_buttonShowMaterials.AutoScaleIcon = false;
			this.m_buttonShowMaterials.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonShowMaterials.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonShowMaterials.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.m_buttonShowMaterials.BorderStyleLeft = BorderStyles.None;
			this.m_buttonShowMaterials.BorderStyleRight = BorderStyles.None;
			this.m_buttonShowMaterials.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonShowMaterials.Checked = false;
			this.m_buttonShowMaterials.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
			this.m_buttonShowMaterials.Description = "";
			this.m_buttonShowMaterials.DialogResult = System.Windows.Forms.DialogResult.No;
			this.m_buttonShowMaterials.DisabledIcon = null;
			this.m_buttonShowMaterials.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
			this.m_buttonShowMaterials.Icon = null;
			this.m_buttonShowMaterials.IconMouseDown = null;
			this.m_buttonShowMaterials.IconMouseOver = null;
			this.m_buttonShowMaterials.Id = null;
			this.m_buttonShowMaterials.IgnoreSkin = false;
			this.m_buttonShowMaterials.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_buttonShowMaterials.Location = new System.Drawing.Point(1278, 18);
			this.m_buttonShowMaterials.Margin = new System.Windows.Forms.Padding(6);
			this.m_buttonShowMaterials.Name = "m_buttonShowMaterials";
			this.m_buttonShowMaterials.OneLine = false;
			this.m_buttonShowMaterials.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonShowMaterials.ShowDialogIndicator = false;
			this.m_buttonShowMaterials.ShowMenuIndicator = false;
			this.m_buttonShowMaterials.ShowSettingsIndicator = false;
			this.m_buttonShowMaterials.Size = new System.Drawing.Size(182, 63);
			this.m_buttonShowMaterials.Style = ButtonStyles.Default;
			this.m_buttonShowMaterials.TabIndex = 46;
			this.m_buttonShowMaterials.Text = "Materials";
			this.m_buttonShowMaterials.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.m_buttonShowMaterials.TextAntiAlias = false;
			this.m_buttonShowMaterials.TextOffset = 0;
			this.m_buttonShowMaterials.UseOverline = false;
			this.m_buttonShowMaterials.UseRightLine = false;
			this.m_buttonShowMaterials.UseVisualStyleBackColor = false;
			this.m_buttonShowMaterials.Click += new System.EventHandler(this.m_buttonShowMaterials_Click);
			// 
			// m_textBoxQuickSearchInOptions
			// 
			this.m_textBoxQuickSearchInOptions.BackColor = System.Drawing.Color.FromArgb(215, 215, 215);
			this.m_textBoxQuickSearchInOptions.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.m_textBoxQuickSearchInOptions.Location = new System.Drawing.Point(20, 43);
			this.m_textBoxQuickSearchInOptions.Margin = new System.Windows.Forms.Padding(12);
			this.m_textBoxQuickSearchInOptions.MinimumSize = new System.Drawing.Size(200, 38);
			this.m_textBoxQuickSearchInOptions.Name = "m_textBoxQuickSearchInOptions";
			this.m_textBoxQuickSearchInOptions.Size = new System.Drawing.Size(263, 38);
			this.m_textBoxQuickSearchInOptions.TabIndex = 44;
			// 
			// m_labelQuickSearch
			// 
			this.m_labelQuickSearch.Location = new System.Drawing.Point(22, 7);
			this.m_labelQuickSearch.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
			this.m_labelQuickSearch.Name = "m_labelQuickSearch";
			this.m_labelQuickSearch.Size = new System.Drawing.Size(261, 31);
			this.m_labelQuickSearch.TabIndex = 45;
			this.m_labelQuickSearch.Text = "Search:";
			this.m_labelQuickSearch.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// m_buttonDeleteOption
			// 
			this.m_buttonDeleteOption.ActiveTextColor = false;
			this.m_buttonDeleteOption.AdvancedMode = false;
			this.m_buttonDeleteOption.AutoCheck = false;
			this.m_buttonDeleteOption.AutoScaleIcon = false;
			this.m_buttonDeleteOption.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonDeleteOption.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonDeleteOption.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.m_buttonDeleteOption.BorderStyleLeft = BorderStyles.None;
			this.m_buttonDeleteOption.BorderStyleRight = BorderStyles.None;
			this.m_buttonDeleteOption.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonDeleteOption.Checked = false;
			this.m_buttonDeleteOption.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
			this.m_buttonDeleteOption.Description = "";
			this.m_buttonDeleteOption.DialogResult = System.Windows.Forms.DialogResult.No;
			this.m_buttonDeleteOption.DisabledIcon = null;
			this.m_buttonDeleteOption.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
			this.m_buttonDeleteOption.Icon = null;
			this.m_buttonDeleteOption.IconMouseDown = null;
			this.m_buttonDeleteOption.IconMouseOver = null;
			this.m_buttonDeleteOption.Id = null;
			this.m_buttonDeleteOption.IgnoreSkin = false;
			this.m_buttonDeleteOption.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_buttonDeleteOption.Location = new System.Drawing.Point(943, 18);
			this.m_buttonDeleteOption.Margin = new System.Windows.Forms.Padding(6);
			this.m_buttonDeleteOption.Name = "m_buttonDeleteOption";
			this.m_buttonDeleteOption.OneLine = false;
			this.m_buttonDeleteOption.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonDeleteOption.ShowDialogIndicator = false;
			this.m_buttonDeleteOption.ShowMenuIndicator = false;
			this.m_buttonDeleteOption.ShowSettingsIndicator = false;
			this.m_buttonDeleteOption.Size = new System.Drawing.Size(182, 63);
			this.m_buttonDeleteOption.Style = ButtonStyles.Default;
			this.m_buttonDeleteOption.TabIndex = 43;
			this.m_buttonDeleteOption.Text = "Delete";
			this.m_buttonDeleteOption.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.m_buttonDeleteOption.TextAntiAlias = false;
			this.m_buttonDeleteOption.TextOffset = 0;
			this.m_buttonDeleteOption.UseOverline = false;
			this.m_buttonDeleteOption.UseRightLine = false;
			this.m_buttonDeleteOption.UseVisualStyleBackColor = false;
			this.m_buttonDeleteOption.Click += new System.EventHandler(this.m_buttonDeleteOption_Click);
			// 
			// m_buttonEditOption
			// 
			this.m_buttonEditOption.ActiveTextColor = false;
			this.m_buttonEditOption.AdvancedMode = false;
			this.m_buttonEditOption.AutoCheck = false;
			this.m_buttonEditOption.AutoScaleIcon = false;
			this.m_buttonEditOption.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonEditOption.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonEditOption.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.m_buttonEditOption.BorderStyleLeft = BorderStyles.None;
			this.m_buttonEditOption.BorderStyleRight = BorderStyles.None;
			this.m_buttonEditOption.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonEditOption.Checked = false;
			this.m_buttonEditOption.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
			this.m_buttonEditOption.Description = "";
			this.m_buttonEditOption.DialogResult = System.Windows.Forms.DialogResult.No;
			this.m_buttonEditOption.DisabledIcon = null;
			this.m_buttonEditOption.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
			this.m_buttonEditOption.Icon = null;
			this.m_buttonEditOption.IconMouseDown = null;
			this.m_buttonEditOption.IconMouseOver = null;
			this.m_buttonEditOption.Id = null;
			this.m_buttonEditOption.IgnoreSkin = false;
			this.m_buttonEditOption.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_buttonEditOption.Location = new System.Drawing.Point(749, 18);
			this.m_buttonEditOption.Margin = new System.Windows.Forms.Padding(6);
			this.m_buttonEditOption.Name = "m_buttonEditOption";
			this.m_buttonEditOption.OneLine = false;
			this.m_buttonEditOption.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonEditOption.ShowDialogIndicator = false;
			this.m_buttonEditOption.ShowMenuIndicator = false;
			this.m_buttonEditOption.ShowSettingsIndicator = false;
			this.m_buttonEditOption.Size = new System.Drawing.Size(182, 63);
			this.m_buttonEditOption.Style = ButtonStyles.Default;
			this.m_buttonEditOption.TabIndex = 42;
			this.m_buttonEditOption.Text = "Edit";
			this.m_buttonEditOption.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.m_buttonEditOption.TextAntiAlias = false;
			this.m_buttonEditOption.TextOffset = 0;
			this.m_buttonEditOption.UseOverline = false;
			this.m_buttonEditOption.UseRightLine = false;
			this.m_buttonEditOption.UseVisualStyleBackColor = false;
			this.m_buttonEditOption.Click += new System.EventHandler(this.m_buttonEditOption_Click);
			// 
			// m_buttonAddOption
			// 
			this.m_buttonAddOption.ActiveTextColor = false;
			this.m_buttonAddOption.AdvancedMode = false;
			this.m_buttonAddOption.AutoCheck = false;
			this.m_buttonAddOption.AutoScaleIcon = false;
			this.m_buttonAddOption.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonAddOption.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonAddOption.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.m_buttonAddOption.BorderStyleLeft = BorderStyles.None;
			this.m_buttonAddOption.BorderStyleRight = BorderStyles.None;
			this.m_buttonAddOption.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonAddOption.Checked = false;
			this.m_buttonAddOption.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
			this.m_buttonAddOption.Description = "";
			this.m_buttonAddOption.DialogResult = System.Windows.Forms.DialogResult.No;
			this.m_buttonAddOption.DisabledIcon = null;
			this.m_buttonAddOption.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
			this.m_buttonAddOption.Icon = null;
			this.m_buttonAddOption.IconMouseDown = null;
			this.m_buttonAddOption.IconMouseOver = null;
			this.m_buttonAddOption.Id = null;
			this.m_buttonAddOption.IgnoreSkin = false;
			this.m_buttonAddOption.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_buttonAddOption.Location = new System.Drawing.Point(555, 18);
			this.m_buttonAddOption.Margin = new System.Windows.Forms.Padding(6);
			this.m_buttonAddOption.Name = "m_buttonAddOption";
			this.m_buttonAddOption.OneLine = false;
			this.m_buttonAddOption.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonAddOption.ShowDialogIndicator = false;
			this.m_buttonAddOption.ShowMenuIndicator = false;
			this.m_buttonAddOption.ShowSettingsIndicator = false;
			this.m_buttonAddOption.Size = new System.Drawing.Size(182, 63);
			this.m_buttonAddOption.Style = ButtonStyles.Default;
			this.m_buttonAddOption.TabIndex = 41;
			this.m_buttonAddOption.Text = "Add ";
			this.m_buttonAddOption.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.m_buttonAddOption.TextAntiAlias = false;
			this.m_buttonAddOption.TextOffset = 0;
			this.m_buttonAddOption.UseOverline = false;
			this.m_buttonAddOption.UseRightLine = false;
			this.m_buttonAddOption.UseVisualStyleBackColor = false;
			this.m_buttonAddOption.Click += new System.EventHandler(this.m_buttonAddOption_Click);
			// 
			// m_comboBoxViewMode
			// 
			this.m_comboBoxViewMode.BackColor = System.Drawing.Color.FromArgb(215, 215, 215);
			this.m_comboBoxViewMode.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.m_comboBoxViewMode.DrawText = true;
			this.m_comboBoxViewMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_comboBoxViewMode.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_comboBoxViewMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.m_comboBoxViewMode.FormattingEnabled = true;
			this.m_comboBoxViewMode.ItemImageShift = 0;
			this.m_comboBoxViewMode.ItemTextShift = 0F;
			this.m_comboBoxViewMode.Location = new System.Drawing.Point(317, 48);
			this.m_comboBoxViewMode.Margin = new System.Windows.Forms.Padding(4);
			this.m_comboBoxViewMode.Name = "m_comboBoxViewMode";
			this.m_comboBoxViewMode.Size = new System.Drawing.Size(206, 33);
			this.m_comboBoxViewMode.TabIndex = 18;
			this.m_comboBoxViewMode.SelectedIndexChanged += new System.EventHandler(this.m_comboBoxViewMode_SelectedIndexChanged);
			// 
			// m_labelViewMode
			// 
			this.m_labelViewMode.Location = new System.Drawing.Point(317, 4);
			this.m_labelViewMode.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.m_labelViewMode.Name = "m_labelViewMode";
			this.m_labelViewMode.Size = new System.Drawing.Size(206, 34);
			this.m_labelViewMode.TabIndex = 17;
			this.m_labelViewMode.Text = "View :";
			this.m_labelViewMode.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// m_buttonVariationZoomOut
			// 
			this.m_buttonVariationZoomOut.ActiveTextColor = false;
			this.m_buttonVariationZoomOut.AdvancedMode = false;
			this.m_buttonVariationZoomOut.AutoCheck = false;
			this.m_buttonVariationZoomOut.AutoScaleIcon = false;
			this.m_buttonVariationZoomOut.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonVariationZoomOut.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonVariationZoomOut.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.m_buttonVariationZoomOut.BorderStyleLeft = BorderStyles.None;
			this.m_buttonVariationZoomOut.BorderStyleRight = BorderStyles.None;
			this.m_buttonVariationZoomOut.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonVariationZoomOut.Checked = false;
			this.m_buttonVariationZoomOut.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
			this.m_buttonVariationZoomOut.Description = "";
			this.m_buttonVariationZoomOut.DisabledIcon = null;
			this.m_buttonVariationZoomOut.Dock = System.Windows.Forms.DockStyle.Right;
			this.m_buttonVariationZoomOut.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
			this.m_buttonVariationZoomOut.Icon = null;
			this.m_buttonVariationZoomOut.IconMouseDown = null;
			this.m_buttonVariationZoomOut.IconMouseOver = null;
			this.m_buttonVariationZoomOut.Id = null;
			this.m_buttonVariationZoomOut.IgnoreSkin = false;
			this.m_buttonVariationZoomOut.Location = new System.Drawing.Point(1470, 0);
			this.m_buttonVariationZoomOut.Margin = new System.Windows.Forms.Padding(4);
			this.m_buttonVariationZoomOut.Name = "m_buttonVariationZoomOut";
			this.m_buttonVariationZoomOut.OneLine = false;
			this.m_buttonVariationZoomOut.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonVariationZoomOut.ShowDialogIndicator = false;
			this.m_buttonVariationZoomOut.ShowMenuIndicator = false;
			this.m_buttonVariationZoomOut.ShowSettingsIndicator = false;
			this.m_buttonVariationZoomOut.Size = new System.Drawing.Size(100, 98);
			this.m_buttonVariationZoomOut.Style = ButtonStyles.Default;
			this.m_buttonVariationZoomOut.TabIndex = 4;
			this.m_buttonVariationZoomOut.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.m_buttonVariationZoomOut.TextAntiAlias = false;
			this.m_buttonVariationZoomOut.TextOffset = 0;
			this.m_buttonVariationZoomOut.UseOverline = false;
			this.m_buttonVariationZoomOut.UseRightLine = false;
			this.m_buttonVariationZoomOut.UseVisualStyleBackColor = false;
			this.m_buttonVariationZoomOut.Click += new System.EventHandler(this.m_ivlvBeforeConditionListView_VariationZoomOut);
			// 
			// m_buttonVariationZoomIn
			// 
			this.m_buttonVariationZoomIn.ActiveTextColor = false;
			this.m_buttonVariationZoomIn.AdvancedMode = false;
			this.m_buttonVariationZoomIn.AutoCheck = false;
			this.m_buttonVariationZoomIn.AutoScaleIcon = false;
			this.m_buttonVariationZoomIn.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonVariationZoomIn.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonVariationZoomIn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.m_buttonVariationZoomIn.BorderStyleLeft = BorderStyles.None;
			this.m_buttonVariationZoomIn.BorderStyleRight = BorderStyles.None;
			this.m_buttonVariationZoomIn.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonVariationZoomIn.Checked = false;
			this.m_buttonVariationZoomIn.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
			this.m_buttonVariationZoomIn.Description = "";
			this.m_buttonVariationZoomIn.DisabledIcon = null;
			this.m_buttonVariationZoomIn.Dock = System.Windows.Forms.DockStyle.Right;
			this.m_buttonVariationZoomIn.ForeColorGradient = System.Drawing.Color.FromArgb(168, 155, 140);
			this.m_buttonVariationZoomIn.Icon = null;
			this.m_buttonVariationZoomIn.IconMouseDown = null;
			this.m_buttonVariationZoomIn.IconMouseOver = null;
			this.m_buttonVariationZoomIn.Id = null;
			this.m_buttonVariationZoomIn.IgnoreSkin = false;
			this.m_buttonVariationZoomIn.Location = new System.Drawing.Point(1570, 0);
			this.m_buttonVariationZoomIn.Margin = new System.Windows.Forms.Padding(4);
			this.m_buttonVariationZoomIn.Name = "m_buttonVariationZoomIn";
			this.m_buttonVariationZoomIn.OneLine = false;
			this.m_buttonVariationZoomIn.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonVariationZoomIn.ShowDialogIndicator = false;
			this.m_buttonVariationZoomIn.ShowMenuIndicator = false;
			this.m_buttonVariationZoomIn.ShowSettingsIndicator = false;
			this.m_buttonVariationZoomIn.Size = new System.Drawing.Size(100, 98);
			this.m_buttonVariationZoomIn.Style = ButtonStyles.Default;
			this.m_buttonVariationZoomIn.TabIndex = 3;
			this.m_buttonVariationZoomIn.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.m_buttonVariationZoomIn.TextAntiAlias = false;
			this.m_buttonVariationZoomIn.TextOffset = 0;
			this.m_buttonVariationZoomIn.UseOverline = false;
			this.m_buttonVariationZoomIn.UseRightLine = false;
			this.m_buttonVariationZoomIn.UseVisualStyleBackColor = false;
			this.m_buttonVariationZoomIn.Click += new System.EventHandler(this.m_ivlvBeforeConditionListView_VariationZoomIn);
			// 
			// m_splitterLeft
			// 
			this.m_splitterLeft.Location = new System.Drawing.Point(884, 77);
			this.m_splitterLeft.Margin = new System.Windows.Forms.Padding(4);
			this.m_splitterLeft.Name = "m_splitterLeft";
			this.m_splitterLeft.Size = new System.Drawing.Size(4, 1083);
			this.m_splitterLeft.TabIndex = 3;
			this.m_splitterLeft.TabStop = false;
			// 
			// VariationFeatureOptionsControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_splitterLeft);
			this.Controls.Add(this.m_panelMain);
			this.Controls.Add(this.m_panelLeft);
			this.Controls.Add(this.m_panelTop);
			this.Margin = new System.Windows.Forms.Padding(4);
			this.Name = "IDMVariationFeatureOptionsControl";
			this.Size = new System.Drawing.Size(2554, 1160);
			this.m_panelLeft.ResumeLayout(false);
			this.m_contextMenuStripFeature.ResumeLayout(false);
			this.m_panelTopLeft.ResumeLayout(false);
			this.m_panelTopLeft.PerformLayout();
			this.m_panelMain.ResumeLayout(false);
			this.m_contextMenuStripOption.ResumeLayout(false);
			this.m_panelTopVariationItemsList.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
