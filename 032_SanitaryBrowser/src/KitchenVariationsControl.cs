/*
 * Lets the user choose one option per catalog feature for a set of kitchen objects and shows the
 * result. LoadVariations takes a clone of the incoming variation layer and calls ShowFeatures,
 * which builds one FeatureButton per shown feature. Clicking a button fills the option list
 * through IDMVariationManager.filter. A pick in any list writes a feature-ID-to-option-key pair
 * into SelectedVariations; markInvalidFeatureButtons then re-checks every button, VariationChanged
 * fires, and the optional 3D preview is rebuilt. The favorites and styling tabs replace the whole
 * selection at once from a default option group or a saved brand layer. Three flags
 * (m_isInitializing, m_isFillingFeatureButtons, m_imageListViewSelectedIndexChangedEnabled) mute
 * handlers while lists are rebuilt, and InitializeControls has to run first because it creates the
 * image lists and the 3D viewer that later calls use.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Priteza.ElneNo;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Variation;
using Priteza.Framework;
using Priteza.Framework.DB.IDM;
using static Priteza.Framework.Get;
using Priteza.Framework.Sanitary.IDM.Helpers;
using Priteza.Framework.Sanitary.IDM.Variation;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.Geom3D.Objects3d;
using Priteza.MiroTo.BasketBrowser;
using ObjectViewer;

namespace SanitaryBrowser
{
	/// <summary>
	/// Left side holds the feature buttons and a 3D preview; right side holds a tab control with
	/// option items, favorites and a styling landing page, above an OK/Cancel/Apply bar.
	/// </summary>
	internal class KitchenVariationsControl : UserControl
	{
		/// <summary>
		/// The tab header size is scaled only when the DPI differs from 96, because the designer
		/// size assumes 96. The preview starts hidden. The dependent-items panel starts collapsed
		/// to its header height, which is the state the collapse button tests for.
		/// </summary>
		public KitchenVariationsControl()
		{
			InitializeComponent();
			if (DeviceDpi != 96) m_tabControlVariationItems.ItemSize = DpiCompensateHelper.CompensateDpi(m_tabControlVariationItems.ItemSize);
			m_panelObject3DPreview.Visible = false;
			m_splitterObject3dPreview.Visible = false;
			m_panelConnectedVariationItems.Height = m_panelInfoLabelDependentVariation.Height;

			// These two handlers are wired here rather than in InitializeComponent; TextChanged is
			// muted by DissableQuickSearch while clearQuickSearch empties the box.
			m_textBoxQuickSearchInOptions.TextChanged += m_textBoxQuickSearch_TextChanged;
			m_favoritesControl.ClickItem += m_favoritesControl_ClickItem;
		}

		/// <summary>
		/// Maps each shown feature's numeric ID to its button. ShowFeatures rebuilds it, and
		/// connectFavoriteItemOnClickAction uses it to reach a feature's button from a string
		/// feature ID.
		/// </summary>
		private Dictionary<uint, FeatureButton> m_mapVariationFeatureButton = new Dictionary<uint, FeatureButton>();

		/// <summary>
		/// True during LoadVariations and InitializeControls so that combo box SelectedIndexChanged
		/// handlers do nothing while items are being filled.
		/// </summary>
		private bool m_isInitializing;
		/// <summary>
		/// True while ShowFeatures creates buttons; initVariationOptionItems,
		/// initConnectedVariationItems and connectItemOnClickActionVariation return at once while
		/// it is set.
		/// </summary>
		private bool m_isFillingFeatureButtons;
		/// <summary>
		/// While true, the option-list selection handler returns early. It is set only around
		/// Refresh calls, so selection events raised while pre-selected items are painted are not
		/// written back into SelectedVariations.
		/// </summary>
		private bool m_imageListViewSelectedIndexChangedEnabled;
		/// <summary>
		/// One context menu shared by every feature button, created on first use; its SourceControl
		/// tells the handlers which button opened it.
		/// </summary>
		private ContextMenu m_contextMenu;
		private MenuItem m_removeMenuItem;
		/// <summary>
		/// Height the dependent-items panel had before it was last collapsed; restored when it is
		/// expanded again.
		/// </summary>
		private int m_panelConnectedVariationItemsHeight;
		private Object3DViewerControl m_object3DViewer;

		public event EventHandler<IDMVariationPropertiesLayer> VariationChanged;
		/// <summary>
		/// Keyed by feature ID as a decimal string, with the chosen option key as the value. Every
		/// handler reads and writes selections through this property.
		/// </summary>
		public Dictionary<string, string> SelectedVariations
		{
			get { return Variations.Variations.SelectedVariationIDs; }
		}
		/// <summary>
		/// Set in LoadVariations from selectedVariation.Clone(); when the argument is null the
		/// previous layer stays in place, so a first call needs a non-null layer.
		/// </summary>
		private IDMVariationPropertiesLayer Variations;

		/// <summary>
		/// The button whose options fill the main list; null after ShowFeatures until a button is
		/// selected.
		/// </summary>
		private FeatureButton SelectedVariationFeatureButton { get; set; }

		/// <summary>
		/// Remembered by ShowFeatures when a feature with ID 1 is shown; supplies program-style
		/// options for favorites and the restriction filter for the preview object.
		/// </summary>
		private IDMFeature ProgrammStyleFeature { get; set; }
		private IDMFeature FrontColorFeature { get; set; }
		/// <summary>
		/// Remembered by ShowFeatures for feature ID 402 and exposed read-only to callers.
		/// </summary>
		public IDMFeature PlinthHeightFeature { get; private set; }

		private IDMDatabaseInfo Database { get; set; }

		public event EventHandler ApplyButtonClick;
		public event EventHandler OKButtonClick;
		public event EventHandler CancelButtonClick;

		/// <summary>
		/// Both sizes start at 150×150 scaled to the current DPI. The first is used for option and
		/// dependent items, the second for favorites.
		/// </summary>
		private Size m_imageListViewVariationItemImageSize = DpiCompensateHelper.CompensateDpi(new Size(150, 150));
		private Size m_imageListViewVariationItemImageSizeDetails = DpiCompensateHelper.CompensateDpi(new Size(150, 150));

		/// <summary>
		/// True only inside clearQuickSearch, so resetting the text does not run a search.
		/// </summary>
		public bool DissableQuickSearch { get; private set; }

		/// <summary>
		/// Loads a new catalog context. m_isInitializing is held for the whole call, and the
		/// finally block clears it even on the early return. When nothing is selected yet and at
		/// least one option carries style default groups, the buttons are shown without
		/// auto-selection and the favorites tab opens. Otherwise the feature-1 button is
		/// auto-selected.
		/// </summary>
		public void LoadVariations(IDMDatabaseInfo database, List<IDMFeature> features, IDMVariationPropertiesLayer selectedVariation)
		{
			m_isInitializing = true;
			try
			{

				// Clears the previous search text first, so ShowFeatures and the option list are
				// not filtered by text left over from an earlier load.
				clearQuickSearch();

				Database = database;
				m_features = features;
				if (selectedVariation != null)
					Variations = selectedVariation.Clone();

				// Scans until the first option whose style has at least one default option group;
				// both loops stop through the flag as soon as one is found.
				var haveStylingfeature = false;
				foreach (var feature in features)
				{
					foreach (var option in feature.Options)
					{
						if (option.Style?.DefaultOptionGroups != null && (option.Style.DefaultOptionGroups.Count > 0))
						{
							haveStylingfeature = true;
							break;
						}
					}
					if (haveStylingfeature)
						break;
				}

				// Example: an empty selection plus one styled option leads to the favorites
				// landing; a selection with any entry skips to the normal feature list.
				if (Variations.Variations.IsEmpty() && haveStylingfeature)
				{
					ShowFeatures(features, false);

					initProgramStyleList();
					initFavoritesList();

					ShowFavoritesTab();

					return;
				}

				ShowFeatures(features);
				initProgramStyleList();

			}
			finally
			{
				m_isInitializing = false;
			}
		}

		/// <summary>
		/// Shrinks every tab header to 1×1 and turns off the tab item button, so with the fixed
		/// size mode the tabs are switched through the Show*Tab methods instead of by header
		/// clicks.
		/// </summary>
		public void ResetTabItemSize()
		{
			m_tabControlVariationItems.ItemSize = new Size(1, 1);
			m_tabControlVariationItems.DrawTabItemButton = false;
		}

		public void ShowVariationItemsTab()
		{
			m_tabControlVariationItems.SelectedTab = m_tabPageVariationItems;
		}
		public void ShowFavoritesTab()
		{
			m_tabControlVariationItems.SelectedTab = m_tabPageFavorites;
		}
		/// <summary>
		/// The landing control is refreshed with the current database before its tab is shown, so
		/// it never displays items from an earlier database.
		/// </summary>
		public void ShowStylingTab()
		{
			m_favoritesControl.RefreshItems(Database, 3);
			m_tabControlVariationItems.SelectedTab = m_tabPageStylingLanding;
		}

		/// <summary>
		/// Fills the option view-mode combo with thumbnails and details and selects thumbnails, or
		/// index 0 if it is missing. BeginUpdate/EndUpdate batch the redraw.
		/// </summary>
		private void initViewModeList()
		{
			m_comboBoxViewMode.BeginUpdate();
			m_comboBoxViewMode.Items.Clear();
			m_comboBoxViewMode.Items.AddRange(new object[] { DrametroResourceStrings.THUMBNAILS, DrametroResourceStrings.DETAILS });
			var index = m_comboBoxViewMode.Items.IndexOf(DrametroResourceStrings.THUMBNAILS);

			if (index == -1)
				index = 0;

			m_comboBoxViewMode.SelectedIndex = index;
			m_comboBoxViewMode.EndUpdate();
		}

		/// <summary>
		/// The favorites view has a third mode that shows both thumbnails and details.
		/// </summary>
		private void initViewModeListFavorites()
		{
			m_comboBoxViewModeFavorites.BeginUpdate();
			m_comboBoxViewModeFavorites.Items.Clear();
			m_comboBoxViewModeFavorites.Items.AddRange(new object[] { DrametroResourceStrings.THUMBNAILS, DrametroResourceStrings.DETAILS, DrametroResourceStrings.BOTH });
			var index = m_comboBoxViewMode.Items.IndexOf(DrametroResourceStrings.THUMBNAILS);

			if (index == -1)
				index = 0;

			m_comboBoxViewModeFavorites.SelectedIndex = index;
			m_comboBoxViewModeFavorites.EndUpdate();
		}

		/// <summary>
		/// Favorites source filter: all, manufacturer recommendations only, or personal favorites
		/// only; initFavoritesList branches on the selected text.
		/// </summary>
		private void initFormatTypesList()
		{
			m_comboBoxFavoritesLocationTypes.BeginUpdate();
			m_comboBoxFavoritesLocationTypes.Items.Clear();
			m_comboBoxFavoritesLocationTypes.Items.AddRange(new object[] { DrametroResourceStrings.ALL_TYPES, DrametroResourceStrings.MANUFACTURERS_RECOMENDATIONS, DrametroResourceStrings.PERSONAL });
			var index = m_comboBoxViewMode.Items.IndexOf(DrametroResourceStrings.ALL_TYPES);

			if (index == -1)
				index = 0;

			m_comboBoxFavoritesLocationTypes.SelectedIndex = index;
			m_comboBoxFavoritesLocationTypes.EndUpdate();
		}

		/// <summary>
		/// Fills the program-style combo from the options of feature 1 in the manufacturer
		/// database. Nothing changes when there is no manager or the feature map lacks key 1.
		/// </summary>
		private void initProgramStyleList()
		{
			var manager = IDMDbManager.Instance.GetManufacturerDBManager(Database);

			if (manager == null)
				return;

			// Loads variation data on demand before MapFeatures is read.
			manager?.ReadVariationsDataIfNecessary();
			if (manager != null && manager.MapFeatures != null && manager.MapFeatures.ContainsKey(1))
			{
				m_comboBoxProgramStyle.BeginUpdate();
				m_comboBoxProgramStyle.Items.Clear();

				var options = manager.MapFeatures[1].Options;

				//start with no style
				m_comboBoxProgramStyle.Items.Add(new OptionLabel(null));

				foreach (var option in options)
				{
					m_comboBoxProgramStyle.Items.Add(new OptionLabel(option));
				}
				m_comboBoxProgramStyle.EndUpdate();
			}
		}

		/// <summary>
		/// Picks the view mode by comparing the selected text with the resource strings, so a third
		/// entry would be ignored.
		/// </summary>
		private void m_comboBoxViewMode_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (m_isInitializing)
				return;

			if (m_comboBoxViewMode.SelectedItem.ToString() == DrametroResourceStrings.DETAILS) { SwitchVariationViewMode(true); return; }
			if (m_comboBoxViewMode.SelectedItem.ToString() == DrametroResourceStrings.THUMBNAILS) { SwitchVariationViewMode(false); return; }
		}
		/// <summary>
		/// Forwards the selected text to SwitchFavoritesViewMode, which ignores any text it does
		/// not recognise.
		/// </summary>
		private void m_comboBoxViewModeFavorites_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (m_isInitializing)
				return;

			SwitchFavoritesViewMode(m_comboBoxViewModeFavorites.SelectedItem.ToString());
		}

		/// <summary>
		/// Rebuilds the buttons filtered by the given text and leaves every button unselected.
		/// </summary>
		public void ApplyQuickSearch(string feature)
		{
			ShowFeatures(m_features, false, feature);
		}
		/// <summary>
		/// The feature list from the last LoadVariations; quick search, the feature-mode radios and
		/// the favorites handlers rebuild the buttons from it.
		/// </summary>
		private List<IDMFeature> m_features;
		/// <summary>
		/// Rebuilds the button panel. It picks the base feature set, puts the additional features
		/// first, applies the optional text filter, creates buttons under
		/// m_isFillingFeatureButtons, then optionally selects the feature-1 button and refreshes
		/// dependent lists and invalid markers.
		/// </summary>
		public void ShowFeatures(List<IDMFeature> features, bool setSelectedVariationButton = true, string textFilter = null)
		{
			List<IDMFeature> basicFeatures = new List<IDMFeature>();
			// In developers mode the radio buttons choose the set: Basic uses the manager's basic
			// filter, Selected keeps only features that already have a stored selection. Outside
			// developers mode the basic filter is always used and the radio panel is hidden.
			if (PritezaSettings.CurrentUserSettings.DevelopersMode)
			{
				m_panelBottomFeatureMode.Visible = true;
				if (m_radioButtonBasicFeature.Checked)
				{
					basicFeatures = IDMVariationManager.Instance.FilteredToBasicFeatures(features);
				}
				else if (m_radioButtonSelectedFeature.Checked)
				{
					var result = new List<IDMFeature>();
					foreach (var feature in features)
					{
						if (this.Variations.Variations.ContainsKey(feature.FeatureID))
						{
							result.Add(feature);
						}
					}

					basicFeatures = result;
				}
			}
			else
			{
				basicFeatures = IDMVariationManager.Instance.FilteredToBasicFeatures(features);
				m_panelBottomFeatureMode.Visible = false;
			}

			var filteredFeatures = new List<IDMFeature>();

			//Add the additional features for basic options
			var additionalFeatures = IDMVariationManager.Instance.GetAdditionalFeatures(features, Variations.Variations);

			// The merge keeps additional features first and drops any basic feature with the same
			// FeatureID. Example: additional {5} and basic {1, 5, 7} give {5, 1, 7}.
			filteredFeatures.AddRange(additionalFeatures);
			filteredFeatures.AddRange(basicFeatures.Where(b => filteredFeatures.All(a => a.FeatureID != b.FeatureID)).ToList());

			// Old buttons are removed and disposed before new ones are created, so the panel never
			// holds two buttons for one feature.
			this.clearVariationButtons();

			SelectedVariationFeatureButton = null;
			FeatureButton firstButton = null;//autoSelect first button		
			try
			{
				// Suspends layout and sets the filling flag, so the initConnectedVariationItems
				// call inside createVariationFeatureButton does not fill a list for every button.
				m_isFillingFeatureButtons = true;
				this.SuspendLayout();


				var buttons = new List<FeatureButton>();
				foreach (var feature in filteredFeatures)
				{
					//Quick Search filter apply
					if (!string.IsNullOrEmpty(textFilter))
					{
						//feature options filter apply
						var featureNameMatcher = feature.Name.ToLower().Contains(textFilter.Trim().ToLower());

						string technicalName = "";
						string selectedOptionName = "";
						string selectedOptionKey = "";
						var currentLanguageAll = IDMStringHelper.GetShortLanguageID(PritezaSettings.CurrentUserSettings.CurrentLanguage);
						// The generic type name is looked up only when there is no catalog or the
						// catalog language differs from the UI language; otherwise it stays empty
						// and the empty filter check above already handles blank text.
						if (Database.Catalog == null || Database.Catalog.ISO_Language_ID.ToLower() != currentLanguageAll)
						{
							technicalName = IDMStringHelper.GetVariationTypeName(feature.FeatureID);

						}
						var featureTechNameMatcher = technicalName != null && technicalName.ToLower().Contains(textFilter.Trim().ToLower());

						bool optionNameMatcher;
						if (this.Variations.Variations.SelectedVariationIDs.ContainsKey(feature.FeatureID.ToString()))
						{

							var currentOPtionKey = this.Variations.Variations.SelectedVariationIDs[feature.FeatureID.ToString()];

							var option = feature.GetOptionByOptionKey(currentOPtionKey);
							selectedOptionName = option?.Name;
							selectedOptionKey = option?.OptionKey;
						}

						// Without a stored selection, both option strings stay empty, and a
						// non-empty filter never matches them.
						optionNameMatcher = (selectedOptionName != null && selectedOptionName.ToLower().Contains(textFilter.Trim().ToLower())) ||
						                    (selectedOptionKey != null &&selectedOptionKey.ToLower().Contains(textFilter.Trim().ToLower()));

						if (!featureNameMatcher && !featureTechNameMatcher && !optionNameMatcher)
							continue;

					}
					int tabIndex = 0;
					buttons.Add(this.createVariationFeatureButton(feature, ref tabIndex));
					// The feature-1 button becomes the auto-selection target. If feature 1 is
					// filtered out, firstButton stays null and no button gets selected.
					if (feature.FeatureID == 1)
					{
						this.ProgrammStyleFeature = feature;
						firstButton = buttons.LastOrDefault();
					}
					else if (feature.FeatureID == 101)
					{
						this.FrontColorFeature = feature;
					}
					else if (feature.FeatureID == 402)
					{
						this.PlinthHeightFeature = feature;
					}
				}

				// ToDictionary throws on a repeated FeatureID; the merge above keeps additional
				// and basic features from colliding.
				m_mapVariationFeatureButton = buttons.ToDictionary(d => d.Feature.FeatureID);
				m_panelVariationsButtons.SuspendLayout();
				m_panelVariationsButtons.Controls.AddRange(buttons.ToArray());
				m_panelVariationsButtons.ResumeLayout(false);


				// The panel height is set to end at the bottom of the control at index 0.
				if (m_panelVariationsButtons.Controls.Count > 0)
					m_panelVariationsButtons.Height =
						m_panelVariationsButtons.Controls[0].Location.Y + m_panelVariationsButtons.Controls[0].Height;
			}
			finally
			{
				// The flag is cleared in finally, so later selection code works again even if a
				// button fails to build.
				m_isFillingFeatureButtons = false;
				this.ResumeLayout();
			}

			if (setSelectedVariationButton)
				setVariationButtonSelected(firstButton);

			// These run after the flag is cleared, because both reach initConnectedVariationItems,
			// which does nothing while the flag is set.
			this.updateConnectedItemsOnFeatureButtonColorChanged();
			this.markInvalidFeatureButtons();
		}

		/// <summary>
		/// Set for ImageListView the following view mode : thumbnails (false) OR listView with thumbnails (true)
		/// </summary>
		/// <param name="isImageListViewItemsInDetailsView"></param>
		public void SwitchVariationViewMode(bool isImageListViewItemsInDetailsView)
		{
			// Details mode switches to a list view, reuses the large image list object as the
			// small list, and sets Key/Name columns. Thumbnail mode clears both image lists and
			// all items. Either way the selected feature's options are rebuilt, because clearing
			// removed them.
			if (isImageListViewItemsInDetailsView)
			{
				m_imageListViewVariationItems.ViewMode = ImageListViewMode.ListView;

				m_imageListViewVariationItems.SmallImgList.Images.Clear();
				m_imageListViewVariationItems.SmallImgList = m_imageListViewVariationItems.LargeImgList;

				m_imageListViewVariationItems.LargeImgList.Images.Clear();
				this.composeDataGridViewInformationColumns();
			}
			else
			{
				m_imageListViewVariationItems.LargeImgList.Images.Clear();
				m_imageListViewVariationItems.SmallImgList.Images.Clear();
				m_imageListViewVariationItems.Items.Clear();
				m_imageListViewVariationItems.ViewMode = ImageListViewMode.CustomListView;
			}

			//refresh current control of variation button
			var varControl = SelectedVariationFeatureButton?.Tag as IDMFeature;
			if (varControl != null)
				initVariationOptionItems(varControl);
		}
		/// <summary>
		/// Set for the favorites ImageListView the given view mode : thumbnails, details or both
		/// </summary>
		/// <param name="mode"></param>
		public void SwitchFavoritesViewMode(string mode)
		{
			// Details uses a grid and Both uses a list view; both install a fresh 60×60 DPI-scaled
			// small image list and the Key/Name columns. Thumbnails only clears. initFavoritesList
			// then refills the list in the new mode.
			if (mode == DrametroResourceStrings.DETAILS)
			{
				m_imageListViewFavorites.ViewMode = ImageListViewMode.DataGridView;

				m_imageListViewFavorites.SmallImgList.Images.Clear();
				m_imageListViewFavorites.SmallImgList = new ImageList()
				{
					ImageSize = DpiCompensateHelper.CompensateDpi(new Size(60, 60))
				};

				m_imageListViewFavorites.SizeImageOfBothMode = DpiCompensateHelper.CompensateDpi(new Size(60, 60));
				m_imageListViewFavorites.LargeImgList.Images.Clear();
				this.composeDataGridViewInformationColumnsFavorites();
			}
			else if (mode == DrametroResourceStrings.BOTH)
			{
				m_imageListViewFavorites.ViewMode = ImageListViewMode.ListView;
				m_imageListViewFavorites.SmallImgList.Images.Clear();
				m_imageListViewFavorites.SmallImgList = new ImageList()
				{
					ImageSize = DpiCompensateHelper.CompensateDpi(new Size(60, 60))
				};

				m_imageListViewFavorites.SizeImageOfBothMode = DpiCompensateHelper.CompensateDpi(new Size(60, 60));

				m_imageListViewFavorites.LargeImgList.Images.Clear();
				this.composeDataGridViewInformationColumnsFavorites();
			}
			else if (mode == DrametroResourceStrings.THUMBNAILS)
			{
				m_imageListViewFavorites.LargeImgList.Images.Clear();
				m_imageListViewFavorites.SmallImgList.Images.Clear();
				m_imageListViewFavorites.Items.Clear();
				m_imageListViewFavorites.ViewMode = ImageListViewMode.CustomListView;
			}

			this.initFavoritesList();
		}
		/// <summary>
		/// Key comes first and Name second, matching initVariationItemInformation, which writes the
		/// key into Text and the name as the single sub-item.
		/// </summary>
		private void composeDataGridViewInformationColumns()
		{

			var dataColNAme = new DataGridViewColumn();
			dataColNAme.HeaderText = FrameworkStrings.NAME;
			dataColNAme.Name = "Name";
			dataColNAme.Tag = "Name";

			var dataColKey = new DataGridViewColumn();
			dataColKey.HeaderText = "Key";
			dataColKey.Name = "Key";
			dataColKey.Tag = "Key";

			List<DataGridViewColumn> columns = new List<DataGridViewColumn>() { dataColKey, dataColNAme };

			foreach (var column in columns)
			{
				column.ReadOnly = true;
				column.SortMode = DataGridViewColumnSortMode.Automatic;
			}

			m_imageListViewVariationItems.SetDataGridViewColumns(columns, false);
		}

		/// <summary>
		/// For a default option group the first column shows its group number.
		/// </summary>
		private void initVariationItemInformation(ImageListViewItemIDMVariation item, IDMDefaultOptionGroup option)
		{
			item.SubItems.Clear();
			item.Text = option.OPTION_GROUP_NO.ToString();
			item.Tag = option;
			item.SubItems.Add(option.Name);
		}
		/// <summary>
		/// For a saved brand layer the first column shows its description.
		/// </summary>
		private void initVariationItemInformation(ImageListViewItemIDMVariation item, IDMBrandVariationPropertiesLayers option)
		{
			item.SubItems.Clear();
			item.Text = option.Description;
			item.Tag = option;
			item.SubItems.Add(option.Name);
		}
		/// <summary>
		/// Initialize the column's for the data view grids of favorite items ( will be shown also as native listview)
		/// </summary>
		private void composeDataGridViewInformationColumnsFavorites()
		{

			var dataColNAme = new DataGridViewColumn();
			dataColNAme.HeaderText = FrameworkStrings.NAME;
			dataColNAme.Name = "Name";
			dataColNAme.Tag = "Name";

			var dataColKey = new DataGridViewColumn();
			dataColKey.HeaderText = "Key";
			dataColKey.Name = "Key";
			dataColKey.Tag = "Key";

			List<DataGridViewColumn> columns = new List<DataGridViewColumn>() { dataColKey, dataColNAme };

			foreach (var column in columns)
			{
				column.ReadOnly = true;
				column.SortMode = DataGridViewColumnSortMode.Automatic;
			}

			m_imageListViewFavorites.SetDataGridViewColumns(columns, false);
		}

		private void initVariationItemInformation(ImageListViewItemIDMVariation item, IDMOption option)
		{
			item.SubItems.Clear();
			item.Text = option.OptionKey;
			item.Tag = option;
			item.SubItems.Add(option.Name);
		}

		/// <summary>
		/// Makes a button current. A null button is ignored. Price tooltips are computed for its
		/// feature, then the option list is filled. The dependent panel is shown only for feature
		/// 1, and the option tab is brought forward. FeatureChanged is raised even when the
		/// button's Tag is not a feature.
		/// </summary>
		private void setVariationButtonSelected(FeatureButton varButton)
		{
			if (varButton == null)
				return;
			SelectedVariationFeatureButton = varButton;
			this.connectVariationItemOnClickAction(varButton.Feature);
			using (var z = new WaitCursor())
			{
				var feature = varButton.Tag as IDMFeature;
				if (feature != null)
				{
					this.initVariationOptionItems(feature);

					if (feature.FeatureID == 1)
					{
						m_panelConnectedVariationItems.Visible = true;
					}
					else
					{
						m_panelConnectedVariationItems.Visible = false;
					}

					m_tabControlVariationItems.SelectedTab = m_tabPageVariationItems;
				}
				else
				{
					m_panelConnectedVariationItems.Visible = false;
				}
			}

			FeatureChanged?.Invoke(this, new EventArgs());
		}

		public event EventHandler FeatureChanged;

		public void ApplyIconSpacing()
		{
			m_imageListViewVariationItems.SetIconSpacing(20, 20);
		}
		/// <summary>
		/// Creates one button. tabIndex is passed by ref and incremented after use. The label falls
		/// back to the generic type name when the catalog language differs from the UI language,
		/// when there is no catalog, or for one particular database ID. A stored key that matches
		/// no option is passed to GetOptionByOptionKey unchanged.
		/// </summary>
		private FeatureButton createVariationFeatureButton(IDMFeature feature, ref int tabIndex)
		{
			FeatureButton variationFeatureButton = this.createOrLookForDinamicVariationButton();

			variationFeatureButton.TabIndex = tabIndex++;
			string name = feature.Name;
			string currentLanguage = IDMStringHelper.GetShortLanguageID(PritezaSettings.CurrentUserSettings.CurrentLanguage);
			if (Database.Catalog == null || Database.Catalog.ISO_Language_ID.ToLower() != currentLanguage || Database.ID == "PRITEZA_KITCHEN_BASIC")
			{
				name = IDMStringHelper.GetVariationTypeName(feature.FeatureID);
			}
			variationFeatureButton.Text = name;
			variationFeatureButton.Tag = feature;
			variationFeatureButton.Feature = feature;

			if (this.Variations.Variations.SelectedVariationIDs.ContainsKey(feature.FeatureID.ToString()))
			{
				string selectedOptionKey = this.Variations.Variations.SelectedVariationIDs[feature.FeatureID.ToString()];
				variationFeatureButton.SelectedIDMOption = feature.GetOptionByOptionKey(selectedOptionKey);
			}

			variationFeatureButton.MouseClick += variationFeatureButtonClick;

			// Every button gets the same lazily built menu instance.
			variationFeatureButton.ContextMenu = this.getVariationButtonContextMenu();

			this.initConnectedVariationItems(variationFeatureButton);
			return variationFeatureButton;
		}

		/// <summary>
		/// Built once. The Remove item is the only entry, and its enabled state is set on each
		/// popup.
		/// </summary>
		private ContextMenu getVariationButtonContextMenu()
		{
			if (m_contextMenu == null)
			{
				m_contextMenu = new ContextMenu();
				m_contextMenu.Popup += contextMenu_Popup;

				this.m_removeMenuItem = new AdvancedMenuItem(FrameworkStrings.REMOVE,
					removeMenuItem_Click)
				{
					AccessibleDescription = "IDMKitchentVariationsControl"
				};
				this.m_removeMenuItem.Name = "m_removeMenuItem";
				m_contextMenu.MenuItems.Add(this.m_removeMenuItem);
			}

			return m_contextMenu;
		}
		/// <summary>
		/// Remove is enabled only when the button that opened the menu has a selected option.
		/// </summary>
		private void contextMenu_Popup(object sender, EventArgs e)
		{
			var btn = ((sender as ContextMenu)?.SourceControl as FeatureButton);
			this.m_removeMenuItem.Enabled = (btn?.SelectedIDMOption != null);
		}
		/// <summary>
		/// Clears the option on the button that opened the menu and drops its entry from
		/// SelectedVariations. VariationChanged fires only if an entry was actually removed. If
		/// that button is the current one, the list selection is cleared too; with no item
		/// selected, the selection handler does nothing.
		/// </summary>
		private void removeMenuItem_Click(object sender, EventArgs e)
		{
			var variationFeatureButton = (((sender as MenuItem)?.Parent as ContextMenu)?.SourceControl as FeatureButton);

			if (variationFeatureButton != null)
			{
				var feature = variationFeatureButton.Tag as IDMFeature;
				variationFeatureButton.SelectedIDMOption = null;

				if (SelectedVariations.ContainsKey(feature.FeatureID.ToString()))
				{
					SelectedVariations.Remove(feature.FeatureID.ToString());
					VariationChanged?.Invoke(this, this.Variations);
				}
				this.initConnectedVariationItems(variationFeatureButton);
			}
			if (variationFeatureButton == SelectedVariationFeatureButton
				&& m_imageListViewVariationItems.SelectedItem != null)
			{
				m_imageListViewVariationItems.ClearSelection();
			}
		}

		private void m_leftPanel_SizeChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Loads the skin icons for the bottom bar, both zoom pairs, the delete menu item, the
		/// collapse button and the favorites button; sizes are 32, except 24 for the collapse
		/// button.
		/// </summary>
		private void initVariantsButtonBackgroundColor()
		{
			m_buttonOk.Icon = Get.SkinManager.GetOkIcon();
			m_buttonCancel.Icon = Get.SkinManager.GetCancelIcon();
			m_buttonApply.Icon = Get.SkinManager.GetIconById("Main\\Apply_to_all_48.ico", 32);
			m_buttonZoomIn.Icon = Get.SkinManager.GetIconById("\\Main\\ZoomIn.ico", 32);
			m_buttonZoomOut.Icon = Get.SkinManager.GetIconById("\\Main\\ZoomOut.ico", 32);
			m_buttonVariationZoomIn.Icon = Get.SkinManager.GetIconById("\\Main\\ZoomIn.ico", 32);
			m_buttonVariationZoomOut.Icon = Get.SkinManager.GetIconById("\\Main\\ZoomOut.ico", 32);

			m_menuItemDelete.Image = Get.SkinManager.GetIconById("\\Menu\\delete_small.ico", 32).ToBitmap();

			m_buttonCloseDependentVariationPanel.Icon = Get.SkinManager.GetIconById("Main\\BasketHide_bold.ico", 24);

			m_buttonAddToFavorites.Icon = Get.SkinManager.GetIconById("Menu\\AddToFavorites.ico", 32);
		}
		private void variationFeatureButtonClick(object sender, EventArgs e)
		{
			var btn = sender as FeatureButton;
			setVariationButtonSelected(btn);
		}

		/// <summary>
		/// Initializes the icons, the image list views, the view mode and type lists and the object preview
		/// </summary>
		public void InitializeControls()
		{
			m_isInitializing = true;

			this.initVariantsButtonBackgroundColor();
			this.initImageListViewsVariationItems();
			this.initViewModeList();
			this.initViewModeListFavorites();
			this.initFormatTypesList();
			this.initObjectPreview();

			m_isInitializing = false;
		}

		/// <summary>
		/// Each of the three lists starts in thumbnail mode with a new 24-bit large image list
		/// sized by the DPI-scaled fields and a 60×60 small list; row headers are hidden.
		/// </summary>
		private void initImageListViewsVariationItems()
		{
			m_imageListViewVariationItems.ViewMode = ImageListViewMode.CustomListView;
			m_imageListViewVariationItems.LargeImgList = new ImageList();
			m_imageListViewVariationItems.SetLargeImageSize(m_imageListViewVariationItemImageSize);
			m_imageListViewVariationItems.LargeImgList.ColorDepth = ColorDepth.Depth24Bit;
			m_imageListViewVariationItems.SmallImgList = new ImageList()
			{
				ImageSize = DpiCompensateHelper.CompensateDpi(new Size(60, 60))
			};
			m_imageListViewVariationItems.InitStandardImages();
			m_imageListViewVariationItems.SetRowHeadersVisibility(false);

			m_imageListViewFavorites.ViewMode = ImageListViewMode.CustomListView;
			m_imageListViewFavorites.LargeImgList = new ImageList();
			m_imageListViewFavorites.SetLargeImageSize(m_imageListViewVariationItemImageSizeDetails);
			m_imageListViewFavorites.LargeImgList.ColorDepth = ColorDepth.Depth24Bit;
			m_imageListViewFavorites.SmallImgList = new ImageList()
			{
				ImageSize = DpiCompensateHelper.CompensateDpi(new Size(60, 60))
			};
			m_imageListViewFavorites.InitStandardImages();
			m_imageListViewFavorites.SetRowHeadersVisibility(false);

			m_imageListViewConnectedVariationItems.ViewMode = ImageListViewMode.CustomListView;
			m_imageListViewConnectedVariationItems.LargeImgList = new ImageList();
			m_imageListViewConnectedVariationItems.SetLargeImageSize(m_imageListViewVariationItemImageSize);
			m_imageListViewConnectedVariationItems.LargeImgList.ColorDepth = ColorDepth.Depth24Bit;
			m_imageListViewConnectedVariationItems.SmallImgList = new ImageList()
			{
				ImageSize = DpiCompensateHelper.CompensateDpi(new Size(60, 60))
			};
			m_imageListViewConnectedVariationItems.InitStandardImages();
			m_imageListViewConnectedVariationItems.SetRowHeadersVisibility(false);
		}

		private void clearConnectedVariationItems()
		{
			m_imageListViewConnectedVariationItems.Clear();
			m_imageListViewConnectedVariationItems.Refresh();
		}

		/// <summary>
		/// Objects whose prices feed the option tooltips; connectVariationItemOnClickAction changes
		/// their SelectedVariationIDs in place.
		/// </summary>
		public List<IDMObject> ObjectsClones { get; set; }

		/// <summary>
		/// Refills the main option list and empties the dependent list. It does nothing while
		/// buttons are being created, and a null feature leaves both lists empty. Options come from
		/// the manager's filter for the current selections and are kept when the lower-cased,
		/// trimmed search text is empty or occurs in the name or key.
		/// </summary>
		private void initVariationOptionItems(IDMFeature forFeature)
		{
			if (m_isFillingFeatureButtons)
				return;

			this.m_imageListViewVariationItems.Clear();
			this.clearConnectedVariationItems();

			if (forFeature == null)
				return;

			this.m_imageListViewVariationItems.BeginUpdate();

			string imageListViewFilter = m_textBoxQuickSearchInOptions.Text.ToLower(CultureInfo.InvariantCulture).Trim();

			foreach (var option in IDMVariationManager.filter(forFeature, Database, this.Variations.Variations))
			{
				if (string.IsNullOrEmpty(imageListViewFilter) || option.Name.ToLower().Contains(imageListViewFilter) ||
				    option.OptionKey.ToLower().Contains(imageListViewFilter))
				{
					var viVariationItem = new ImageListViewItemIDMVariation(Database, option, m_imageListViewVariationItemImageSize);

					viVariationItem.Tag = option;
					if ((this.m_imageListViewVariationItems.ViewMode != ImageListViewMode.CustomListView))
						this.initVariationItemInformation(viVariationItem, option);

					this.m_imageListViewVariationItems.Items.Add(viVariationItem);

					// Pre-selects the stored option. The Refresh below runs with the mute flag
					// set, so this selection is not written back as a user pick.
					if (this.SelectedVariations.ContainsKey(option.FeatureID) &&
					    this.SelectedVariations[option.FeatureID] == option.OptionKey)
						viVariationItem.Selected = true;
				}
			}
			this.m_imageListViewVariationItems.EndUpdate();

			m_imageListViewSelectedIndexChangedEnabled = true;
			this.m_imageListViewVariationItems.Refresh();
			m_imageListViewSelectedIndexChangedEnabled = false;

			// Scrolls to the top first, then back down just far enough to show the selected item.
			this.m_imageListViewVariationItems.ScrollToTop();
			this.m_imageListViewVariationItems.EnsureVisibleSelected();
		}

		/// <summary>
		/// Shows per variation item the price difference of the cloned objects as tooltip
		/// </summary>
		/// <param name="variationFeature"></param>
		private void connectVariationItemOnClickAction(IDMFeature variationFeature)
		{

			double oldPrice = 0;
			if (this.ObjectsClones != null)
			{
				foreach (var obj in ObjectsClones)
				{
					if (obj.SelectedVariationIDs.ContainsKey(variationFeature.FeatureID.ToString()))
					{
						obj.SelectedVariationIDs.Remove(variationFeature.FeatureID.ToString());
					}

					oldPrice += obj.CalculatePrice();
				}
			}

			foreach (var item in this.m_imageListViewVariationItems.Items)
			{
				var viVariationItem = item as ImageListViewItemIDMVariation;
				var varItem = viVariationItem?.Tag as IDMOption;

				if (varItem != null)
				{
					double newPrice = 0;
					if (this.ObjectsClones != null)
					{
						foreach (var obj in ObjectsClones)
						{
							if (!obj.SelectedVariationIDs.ContainsKey(varItem.FeatureID))
								obj.SelectedVariationIDs.Add(varItem.FeatureID, "");
							obj.SelectedVariationIDs[varItem.FeatureID] = varItem.OptionKey;

							newPrice += obj.CalculatePrice();
						}
					}

					var diffPrice = newPrice - oldPrice;

					viVariationItem.ToolTipText = diffPrice > 0 ? "+" + diffPrice : (diffPrice).ToString();
				}
			}
		}

		private void initConnectedVariationItems(FeatureButton button)
		{
			initConnectedVariationItems(button?.Feature);
		}

		/// <summary>
		/// Fills the dependent list with every option of the feature allowed by the current
		/// selections; no text filter applies here. The header label names the feature's generic
		/// type. It uses the same mute-and-refresh pattern as the main list.
		/// </summary>
		private void initConnectedVariationItems(IDMFeature feature)
		{
			if (m_isFillingFeatureButtons)
				return;

			m_imageListViewConnectedVariationItems.Clear();

			if (feature == null)
				return;

			m_labelDependentVariation.Text = FrameworkStrings.IDM_DEPENDENT_VARIATION_ITEMS + ": " + IDMStringHelper.GetVariationTypeName(feature.FeatureID);

			m_imageListViewConnectedVariationItems.BeginUpdate();

			foreach (var option in IDMVariationManager.filter(feature, Database, this.Variations.Variations))
			{
				var viVariationItem = new ImageListViewItemIDMVariation(Database, option, m_imageListViewVariationItemImageSize);

				viVariationItem.Tag = option;
				if (m_imageListViewConnectedVariationItems.ViewMode != ImageListViewMode.CustomListView)
					this.initVariationItemInformation(viVariationItem, option);

				m_imageListViewConnectedVariationItems.Items.Add(viVariationItem);

				if (this.SelectedVariations.ContainsKey(option.FeatureID) &&
				    this.SelectedVariations[option.FeatureID] == option.OptionKey)
					viVariationItem.Selected = true;
			}

			m_imageListViewConnectedVariationItems.EndUpdate();

			m_imageListViewSelectedIndexChangedEnabled = true;
			m_imageListViewConnectedVariationItems.Refresh();
			m_imageListViewSelectedIndexChangedEnabled = false;

			m_imageListViewConnectedVariationItems.ScrollToTop();
			m_imageListViewConnectedVariationItems.EnsureVisibleSelected();
		}

		/// <summary>
		/// Marks the feature buttons whose selected option is no longer available with the current variations
		/// </summary>
		private void markInvalidFeatureButtons()
		{
			foreach (var control in m_panelVariationsButtons.Controls)
			{
				var button = control as FeatureButton;
				if (button != null)
				{
					var availableOptions = IDMVariationManager.filter(button.Feature, Database, this.Variations.Variations);
					bool isInvalid = false;
					if (button.SelectedIDMOption != null)
					{
						isInvalid = !availableOptions.Contains(button.SelectedIDMOption);
					}

					if (button.DrawLightRedBaground != isInvalid)
					{
						button.DrawLightRedBaground = isInvalid;
						initConnectedVariationItems(button);
					}
				}
			}
		}

		private List<FeatureButton> getInvalidFeatureButtons()
		{
			var result = new List<FeatureButton>();
			foreach (var control in m_panelVariationsButtons.Controls)
			{
				var button = control as FeatureButton;
				if (button != null && button.DrawLightRedBaground)
				{
					result.Add(button);
				}
			}

			return result;
		}

		/// <summary>
		/// Selects for invalid feature buttons a parent variation option that makes their selected option available
		/// </summary>
		private void resolveParentVariations()
		{
			var invalidButtons = getInvalidFeatureButtons();
			invalidButtons.Sort(new FeatureDepthComparer());
			foreach (var button in invalidButtons)
			{
				IDMVariationTypes? parentType = IDMVariationManager.Instance.GetParentVariationType((IDMVariationTypes)button.Feature.FeatureID);
				if (parentType.HasValue && !this.Variations.Variations.ContainsKey(parentType.Value))
				{
					var parentFeature = IDMDbManager.Instance.GetManufacturerDBManager(Database).MapFeatures[(uint)parentType.Value];
					var parentOptions = IDMVariationManager.filter(parentFeature, Database, this.Variations.Variations);
					if (parentOptions.Count == 1)
					{
						var parentOption = parentOptions.FirstOrDefault();
						this.Variations.Variations.Add(parentFeature.FeatureID, parentOption.OptionKey);
						connectFavoriteItemOnClickAction(parentOption);
					}
					else if (parentOptions.Count > 1)
					{
						foreach (var parentOption in parentOptions)
						{
							bool found = false;
							// The trial runs on a clone, so rejected parent options never reach
							// the real selections.
							var testVariations = this.Variations.Variations.Clone();
							testVariations.Add(parentFeature.FeatureID, parentOption.OptionKey);
							foreach (var option in IDMVariationManager.filter(button.Feature, Database, testVariations))
							{
								if (button.SelectedIDMOption.OptionKey == option.OptionKey)
								{
									this.Variations.Variations.Add(parentFeature.FeatureID, parentOption.OptionKey);
									connectFavoriteItemOnClickAction(parentOption);
									found = true;
									break;
								}
							}

							if (found)
								break;
						}
					}
				}
			}

			// Re-marks afterwards, because adding parents can turn other buttons valid or invalid.
			if (invalidButtons.Count > 0)
				this.markInvalidFeatureButtons();
		}

		/// <summary>
		/// Fills the favorites list with the default option groups of the given program-style
		/// option. With no option, or an option without groups, it uses the groups of every
		/// program-style option instead. Pass refresh false when more items will be added after it,
		/// as initFavoritesList does.
		/// </summary>
		private void connectItemOnClickActionVariation(IDMOption option, bool refresh = true)
		{
			if (m_isFillingFeatureButtons)
				return;

			this.m_imageListViewFavorites.Clear();

			List<IDMDefaultOptionGroup> defaultOptions = new List<IDMDefaultOptionGroup>();

			if (option == null || option.Style == null || option.Style.DefaultOptionGroups == null || option.Style.DefaultOptionGroups.Count == 0)
			{
				if (ProgrammStyleFeature != null)
					foreach (var fo in ProgrammStyleFeature.Options)
						if(fo?.Style?.DefaultOptionGroups != null)
							defaultOptions.AddRange(fo.Style.DefaultOptionGroups);
			}
			else
			{
				defaultOptions.AddRange(option.Style.DefaultOptionGroups);
			}

			this.m_imageListViewFavorites.BeginUpdate();

			foreach (var defOpt in defaultOptions)
			{
				var viVariationItem =
					new ImageListViewItemIDMVariation(Database, defOpt, this.m_imageListViewFavorites.LargeImgList.ImageSize);

				viVariationItem.Tag = defOpt;


				if ((this.m_imageListViewFavorites.ViewMode != ImageListViewMode.CustomListView))
					this.initVariationItemInformation(viVariationItem, defOpt);

				this.m_imageListViewFavorites.Items.Add(viVariationItem);
			}

			this.m_imageListViewFavorites.EndUpdate();

			if (refresh)
			{
				this.m_imageListViewFavorites.Refresh();
				this.m_imageListViewFavorites.ScrollToTop();
				this.m_imageListViewFavorites.EnsureVisibleSelected();
			}
		}

		/// <summary>
		/// Always creates a new button: docked to the top, as wide as the panel, 35 pixels high
		/// scaled to DPI.
		/// </summary>
		private FeatureButton createOrLookForDinamicVariationButton()
		{
			return new FeatureButton
			{
				Dock = DockStyle.Top,
				Size = new Size(this.m_panelVariationsButtons.Width,
					DpiCompensateHelper.CompensateDpi(35)),
				UseVisualStyleBackColor = true
			};
		}
		/// <summary>
		/// Buttons are collected first and removed afterwards, because removing controls while
		/// enumerating the Controls collection would change it mid-loop.
		/// </summary>
		private void clearVariationButtons()
		{
			List<Button> buttons = new List<Button>();
			foreach (var button in this.m_panelVariationsButtons.Controls)
			{
				var btn = button as Button;

				if (btn != null)
				{
					buttons.Add(btn);
				}
			}

			foreach (var btn in buttons)
			{
				this.m_panelVariationsButtons.Controls.Remove(btn);
				btn.Click -= this.variationFeatureButtonClick;
				btn.Dispose();
			}
		}

		/// <summary>
		/// Shared by the main and dependent option lists. Only a single selection counts. The
		/// picked option's key is stored under its feature ID. A feature-1 pick in the main list
		/// refreshes the front-color dependent list; a feature-101 pick in the dependent list
		/// updates that feature's own button; any other pick updates the current button. Then
		/// validity, VariationChanged and the preview follow.
		/// </summary>
		private void m_imageListViewVariationItems_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (m_imageListViewSelectedIndexChangedEnabled)
				return;

			using (var z = new WaitCursor())
			{
				var imageListView = sender as ImageListView;

				IDMOption lastSelectedVariationItem = null;
				if (imageListView.SelectedItems.Count == 1)
				{
					var viVariationItem = imageListView.SelectedItems[0].Tag as IDMOption;
					if (viVariationItem != null)
					{
						lastSelectedVariationItem = viVariationItem;

						if (this.SelectedVariations.ContainsKey(viVariationItem.FeatureID))
						{
							this.SelectedVariations[viVariationItem.FeatureID] = viVariationItem.OptionKey;
						}
						else
						{
							this.SelectedVariations.Add(viVariationItem.FeatureID, viVariationItem.OptionKey);
						}

						if (imageListView == m_imageListViewVariationItems && viVariationItem.FeatureID == 1.ToString())
						{
							initConnectedVariationItems(FrontColorFeature);
							if (this.SelectedVariationFeatureButton != null)
								this.SelectedVariationFeatureButton.SelectedIDMOption = viVariationItem;
							initConnectedVariationItems(this.SelectedVariationFeatureButton);
						}
						else if (imageListView == m_imageListViewConnectedVariationItems && viVariationItem.FeatureID == 101.ToString())
						{
							connectFavoriteItemOnClickAction(viVariationItem);
						}
						else
						{
							if (this.SelectedVariationFeatureButton != null)
								this.SelectedVariationFeatureButton.SelectedIDMOption = viVariationItem;
							initConnectedVariationItems(this.SelectedVariationFeatureButton);
						}
					}

					// These run whenever exactly one item is selected, even if its Tag is not an
					// option.
					this.markInvalidFeatureButtons();

					this.VariationChanged?.Invoke(this, Variations);

					updateObjectPreview(lastSelectedVariationItem);
				}
			}
		}


		/// <summary>
		/// Refreshes the dependent list once per button in the panel; a non-button control gets a
		/// null feature and only clears the list.
		/// </summary>
		private void updateConnectedItemsOnFeatureButtonColorChanged()
		{
			foreach (var varFeatureButton in this.m_panelVariationsButtons.Controls)
			{
				var varButton = varFeatureButton as FeatureButton;
				initConnectedVariationItems(varButton);
			}
		}

		/// <summary>
		/// The string feature ID is parsed to reach the button; a non-numeric ID yields 0 and
		/// updates only a button keyed 0, if one exists.
		/// </summary>
		private void connectFavoriteItemOnClickAction(IDMOption variationItem)
		{
			if (variationItem == null)
				return;

			uint featureId;
			uint.TryParse(variationItem.FeatureID, out featureId);

			if (m_mapVariationFeatureButton.ContainsKey(featureId))
			{
				var button = m_mapVariationFeatureButton[featureId];
				button.SelectedIDMOption = variationItem;
				initConnectedVariationItems(button);
			}
		}
		/// <summary>
		/// A landing-page pick replaces all selections. A brand layer with a FRONT layer copies
		/// that layer's selections; otherwise a default option group copies its option refs. The
		/// buttons are rebuilt without auto-selection, and the preview falls back to the default
		/// object.
		/// </summary>
		private void m_favoritesControl_ClickItem(object sender, object e)
		{
			using (var z = new WaitCursor())
			{
				this.SelectedVariations.Clear();

				var item = e as IDMBrandVariationPropertiesLayers;
				var defaultOption = e as IDMDefaultOptionGroup;
				if (item != null && item.ContainsKey(IDMTypeKeys.FRONT))
				{
					foreach (var option in item[IDMTypeKeys.FRONT].Clone().Variations.SelectedVariationIDs)
					{
						if (this.SelectedVariations.ContainsKey(option.Key))
						{
							this.SelectedVariations[option.Key] = option.Value;
						}
						else
						{
							this.SelectedVariations.Add(option.Key, option.Value);
						}
					}
				}
				else
				{
					if (defaultOption != null)
					{
						foreach (var option in defaultOption.OptionRefs)
						{
							if (this.SelectedVariations.ContainsKey(option.FeatureID.ToString()))
							{
								this.SelectedVariations[option.FeatureID.ToString()] = option.OptionKey;
							}
							else
							{
								this.SelectedVariations.Add(option.FeatureID.ToString(), option.OptionKey);
							}
						}
					}
				}


				this.ShowFeatures(m_features, false);
				this.updateConnectedItemsOnFeatureButtonColorChanged();
				this.markInvalidFeatureButtons();

				VariationChanged?.Invoke(this, Variations);
				updateObjectPreview(null);

			}
		}
		/// <summary>
		/// Same replacement as the landing page, driven by the favorites list. Only the
		/// default-group path also runs resolveParentVariations. A selection that is neither type
		/// still raises VariationChanged with the selections left as they were.
		/// </summary>
		private void m_imageListViewFavorites_SelectedIndexChanged(object sender, EventArgs e)
		{
			using (var z = new WaitCursor())
			{
				if (m_imageListViewFavorites.SelectedItems.Count == 1)
				{
					var defaultOption = m_imageListViewFavorites.SelectedItems[0].Tag as IDMDefaultOptionGroup;
					if (defaultOption != null)
					{
						this.SelectedVariations.Clear();

						foreach (var option in defaultOption.OptionRefs)
						{
							if (this.SelectedVariations.ContainsKey(option.FeatureID.ToString()))
							{
								this.SelectedVariations[option.FeatureID.ToString()] = option.OptionKey;
							}
							else
							{
								this.SelectedVariations.Add(option.FeatureID.ToString(), option.OptionKey);
							}
						}


						this.ShowFeatures(m_features, false);
						this.updateConnectedItemsOnFeatureButtonColorChanged();
						this.markInvalidFeatureButtons();
						this.resolveParentVariations();
					}
					else
					{
						var brandVariation = m_imageListViewFavorites.SelectedItems[0].Tag as IDMBrandVariationPropertiesLayers;
						if (brandVariation != null)
						{
							this.SelectedVariations.Clear();

							if (brandVariation.MapVariationPropertiesLayers.ContainsKey(IDMTypeKeys.FRONT))
							{
								foreach (var option in brandVariation.MapVariationPropertiesLayers[IDMTypeKeys.FRONT].Clone().Variations.SelectedVariationIDs)
								{
									if (this.SelectedVariations.ContainsKey(option.Key))
									{
										this.SelectedVariations[option.Key] = option.Value;
									}
									else
									{
										this.SelectedVariations.Add(option.Key, option.Value);
									}
								}
							}

							this.ShowFeatures(m_features, false);
							this.updateConnectedItemsOnFeatureButtonColorChanged();
							this.markInvalidFeatureButtons();
						}
					}

					VariationChanged?.Invoke(this, Variations);
					updateObjectPreview(null);
				}
			}
		}

		/// <summary>
		/// All three feature-mode radios share this handler; any check change rebuilds the buttons
		/// and auto-selects feature 1.
		/// </summary>
		private void m_radioButtonFeatureMode_CheckedChanged(object sender, EventArgs e)
		{
			ShowFeatures(m_features, true, null);
		}

		private void m_programmStyleImageListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (m_isInitializing)
				return;

			this.initFavoritesList();
		}

		public void ShowFavoritesAndRefresh()
		{
			m_tabControlVariationItems.SelectedTab = m_tabPageFavorites;
			this.initFavoritesList();
		}

		/// <summary>
		/// On entering the favorites tab, the program-style combo follows the stored feature-1
		/// selection; with none stored, the "no style" entry is chosen.
		/// </summary>
		private void m_tabControlVariationItems_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (m_tabControlVariationItems.SelectedTab == m_tabPageFavorites)
			{
				string programStyleKey = 1.ToString();
				if (SelectedVariations.ContainsKey(programStyleKey))
				{
					selectProgramStyle(SelectedVariations[programStyleKey]);
					return;
				}

				selectProgramStyle("");
			}
		}

		/// <summary>
		/// Selects the entry whose option key equals optionKey and leaves the combo unchanged when
		/// none matches. Example: "" matches nothing, because entry 0 has a null key, so the
		/// fallback below picks entry 0.
		/// </summary>
		private void selectProgramStyle(string optionKey)
		{
			foreach (var item in m_comboBoxProgramStyle.Items)
			{
				var programStyle = item as OptionLabel;
				if (programStyle.Option?.OptionKey == optionKey)
				{
					m_comboBoxProgramStyle.SelectedItem = programStyle;
					break;
				}
			}

			if (string.IsNullOrEmpty(optionKey) && m_comboBoxProgramStyle.Items.Count > 0)
			{
				m_comboBoxProgramStyle.SelectedItem = m_comboBoxProgramStyle.Items[0];
			}
		}

		/// <summary>
		/// Toggles the preview panel; the splitter and button text follow it, and the preview is
		/// built only when it becomes visible.
		/// </summary>
		private void m_buttonObjectPreview_Click(object sender, EventArgs e)
		{
			m_panelObject3DPreview.Visible = !m_panelObject3DPreview.Visible;
			m_splitterObject3dPreview.Visible = m_panelObject3DPreview.Visible;
			m_buttonObjectPreview.Text = !m_panelObject3DPreview.Visible ? DrametroResourceStrings.SHOW_PREVIEW : DrametroResourceStrings.HIDE_PREVIEW;
			if (m_panelObject3DPreview.Visible)
				updateObjectPreview(null);
		}

		/// <summary>
		/// Creates the 3D viewer inside the preview panel in perspective mode with a camera
		/// distance of 250, fills the panel, starts it empty and resets the camera.
		/// </summary>
		private void initObjectPreview()
		{
			m_object3DViewer = new Object3DViewerControl(true);
			m_panelObject3DPreview.Controls.Add(m_object3DViewer);
			((IObject3DViewer)m_object3DViewer).SetCameraDistance(250f);
			m_object3DViewer.Dock = DockStyle.Fill;
			((IObject3DViewer)m_object3DViewer).SetViewMode(IObject3DViewer.ViewMode.Perspective);
			m_object3DViewer.Name = "m_object3DViewerDrametro";
			m_object3DViewer.TabIndex = 15;
			m_object3DViewer.BringToFront();
			m_object3DViewer.BackColor = ColorSchema.ObjectsPreviewBackColor;
			this.clearObjectPreview();
			resetPreviewCamera();
		}

		private void resetPreviewCamera()
		{
			((IObject3DViewer)m_object3DViewer).Reset(0.3926991f, -0.3926991f, 800f);
		}

		private void clearObjectPreview()
		{
			((IObject3DViewer)m_object3DViewer).ShowObject(null);
		}

		/// <summary>
		/// Runs only while the preview is visible. The current selections are applied to the object
		/// returned by Clone(), not to the object from BuildPreviewObject, and the built geometry
		/// is shown.
		/// </summary>
		private void updateObjectPreview(IDMOption option = null)
		{
			if (m_panelObject3DPreview.Visible)
			{
				var previewObject = BuildPreviewObject(option);
				if (previewObject != null)
				{
					previewObject = previewObject.Clone();
					previewObject.SetVariarionProperties(this.Variations.Variations);
					Object3D geometry = previewObject.BuildGeometry(true);
					((IObject3DViewer)m_object3DViewer).ShowObject(geometry);
				}
			}
		}

		/// <summary>
		/// Chooses a sample object for the preview. The default is BASE with a DOOR front and
		/// STANDARD class. Options of features 150, 154 or 155 switch to WALL with a DRAWER front;
		/// 500 or 501 switch to WALL, OPEN and SPECIAL. Candidates need carcase shape "1" and a
		/// width of at least 400.
		/// </summary>
		public IDMObject BuildPreviewObject(IDMOption option = null)
		{
			IDMTypeKeys baseType = IDMTypeKeys.BASE;
			IDMFrontAppearanceTypes frontAppearanceType = IDMFrontAppearanceTypes.DOOR;
			IDMTypeKeyClass typeKeyClass = IDMTypeKeyClass.STANDARD;
			if (option != null)
			{
				if (option.FeatureID == 150.ToString() || option.FeatureID == 154.ToString() || option.FeatureID == 155.ToString())
				{
					baseType = IDMTypeKeys.WALL;
					frontAppearanceType = IDMFrontAppearanceTypes.DRAWER;
				}
				else if (option.FeatureID == 501.ToString() || option.FeatureID == 500.ToString())
				{
					baseType = IDMTypeKeys.WALL;
					frontAppearanceType = IDMFrontAppearanceTypes.OPEN;
					typeKeyClass = IDMTypeKeyClass.SPECIAL;
				}
			}

			var manager = IDMDbManager.Instance.GetManufacturerDBManager(Database);
			if (manager != null)
			{
				List<IDMObject> objects = manager.GetAllIDMObjects()
					.Where(o => o.BaseType == baseType && o.FrontAppearanceType == frontAppearanceType && o.CarcaseShapeNumber == "1" && o.Width >= 400d && o.TypeKeyClass == typeKeyClass)
					.ToList();

				var sanitaries = new List<ISanitary>();
				foreach (var obj in objects)
				{
					// Prefers objects that carry a restriction with FEATURE_1_NO 1 and
					// FEATURE_2_NO 0. If none qualify, every candidate is used, so a style filter
					// still has objects to work on.
					bool restrictedToProgramStyle = false;
					foreach (var restrictionRef in obj.Restrictions)
					{
						if (manager.MapRestrictions.ContainsKey(restrictionRef.RESTRICTION_NO))
						{
							var restriction = manager.MapRestrictions[restrictionRef.RESTRICTION_NO];
							if (restriction.FEATURE_1_NO == 1 && restriction.FEATURE_2_NO == 0)
							{
								restrictedToProgramStyle = true;
								break;
							}
						}
					}

					if (restrictedToProgramStyle)
						sanitaries.Add(new IDMObjectData(obj));
				}

				if (sanitaries.Count == 0)
				{
					foreach (var obj in objects)
						sanitaries.Add(new IDMObjectData(obj));
				}

				if (ProgrammStyleFeature != null)
				{
					if (this.Variations.Variations.SelectedVariationIDs.ContainsKey(ProgrammStyleFeature.FeatureID.ToString()))
					{
						string programStyleKey = this.Variations.Variations.SelectedVariationIDs[ProgrammStyleFeature.FeatureID.ToString()];
						sanitaries = IDMVariationManager.FilterObjectsByRestrictions(ProgrammStyleFeature, programStyleKey, Database, sanitaries);
					}
				}

				// The last object left after the program-style restriction filter is returned;
				// null when no object qualifies or there is no manager.
				return (sanitaries.LastOrDefault() as IDMObjectData)?.IDMObject;
			}

			return null;
		}

		/// <summary>
		/// The three bottom buttons only forward their clicks as events, keeping the original
		/// sender and arguments.
		/// </summary>
		private void m_buttonOk_Click(object sender, EventArgs e)
		{
			OKButtonClick?.Invoke(sender, e);
		}

		private void m_buttonCancel_Click(object sender, EventArgs e)
		{
			CancelButtonClick?.Invoke(sender, e);
		}

		private void m_buttonApply_Click(object sender, EventArgs e)
		{
			ApplyButtonClick?.Invoke(sender, e);
		}

		/// <summary>
		/// FilteredVariants is set on the manager type, not per control, and the option lists are
		/// rebuilt so the change shows at once.
		/// </summary>
		private void m_checkBoxFilteredVariants_CheckedChanged(object sender, EventArgs e)
		{
			IDMVariationManager.FilteredVariants = m_checkBoxFilteredVariants.Checked;
			if (SelectedVariationFeatureButton != null)
			{
				initVariationOptionItems(SelectedVariationFeatureButton.Feature);
				if (SelectedVariationFeatureButton.Feature.FeatureID == 1)
				{
					initConnectedVariationItems(FrontColorFeature);
				}
			}
		}

		private void m_comboBoxFavoritesLocationTypes_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (m_isInitializing)
				return;

			this.initFavoritesList();
		}

		/// <summary>
		/// After zooming, Zoom In is enabled only while the list can still zoom in, Zoom Out is
		/// re-enabled, and favorites are reloaded at the new size.
		/// </summary>
		private void m_buttonZoomIn_Click(object sender, EventArgs e)
		{
			using (var z = new WaitCursor())
			{
				m_imageListViewFavorites.ZoomIn();
				m_buttonZoomIn.Enabled = m_imageListViewFavorites.EnabledZoomIn;
				m_buttonZoomOut.Enabled = true;
				this.initFavoritesList();
			}
		}

		private void m_buttonZoomOut_Click(object sender, EventArgs e)
		{
			using (var z = new WaitCursor())
			{
				m_imageListViewFavorites.ZoomOut();
				m_buttonZoomOut.Enabled = m_imageListViewFavorites.EnabledZoomOut;
				m_buttonZoomIn.Enabled = true;
				this.initFavoritesList();
			}
		}

		/// <summary>
		/// Same pattern for the option list; the current feature's options are rebuilt afterwards.
		/// </summary>
		private void m_buttonVariationZoomIn_Click(object sender, EventArgs e)
		{
			using (var z = new WaitCursor())
			{
				m_imageListViewVariationItems.ZoomIn();
				m_buttonVariationZoomIn.Enabled = m_imageListViewVariationItems.EnabledZoomIn;
				m_buttonVariationZoomOut.Enabled = true;

				var varControl = SelectedVariationFeatureButton?.Tag as IDMFeature;
				if (varControl != null)
					initVariationOptionItems(varControl);
			}
		}

		private void m_buttonVariationZoomOut_Click(object sender, EventArgs e)
		{
			using (var z = new WaitCursor())
			{
				m_imageListViewVariationItems.ZoomOut();
				m_buttonVariationZoomOut.Enabled = m_imageListViewVariationItems.EnabledZoomOut;
				m_buttonVariationZoomIn.Enabled = true;

				var varControl = SelectedVariationFeatureButton?.Tag as IDMFeature;
				if (varControl != null)
					initVariationOptionItems(varControl);
			}
		}

		/// <summary>
		/// Fills favorites by source. All types, or no source chosen, lists the recommendations for
		/// the chosen program style, then appends the personal favorites for this database.
		/// Recommendations only or personal only list just that part. A null favorites list stops
		/// the method before the final refresh.
		/// </summary>
		private void initFavoritesList()
		{
			if (m_comboBoxFavoritesLocationTypes.SelectedItem == null ||
			    m_comboBoxFavoritesLocationTypes.SelectedItem.ToString() == DrametroResourceStrings.ALL_TYPES)
			{
				var manufaturerRecommendation = m_comboBoxProgramStyle.SelectedItem as OptionLabel;
				this.connectItemOnClickActionVariation(manufaturerRecommendation?.Option, false);
				var favorites =
					IDMFavoritesStylesManager.Instance.GetFavorites(Database.ID);

				if (favorites == null)
					return;

				//Per each favorite item create an viVariationItem
				foreach (var favorite in favorites)
				{
					var viVariationItem =
						new ImageListViewItemIDMVariation(favorite.Name, favorite, m_imageListViewFavorites.LargeImgList.ImageSize);

					viVariationItem.SetImageFileName(IDMFavoritesStylesManager.Instance.GetPreviewPath(favorite));
					viVariationItem.Tag = favorite;
					if ((this.m_imageListViewFavorites.ViewMode != ImageListViewMode.CustomListView))
						this.initVariationItemInformation(viVariationItem, favorite);

					this.m_imageListViewFavorites.Items.Add(viVariationItem);
				}

				this.m_imageListViewFavorites.EndUpdate();

				this.m_imageListViewFavorites.Refresh();
				this.m_imageListViewFavorites.ScrollToTop();
				this.m_imageListViewFavorites.EnsureVisibleSelected();
			}
			else if (m_comboBoxFavoritesLocationTypes.SelectedItem.ToString() == DrametroResourceStrings.MANUFACTURERS_RECOMENDATIONS)
			{
				var programmStyleItem = m_comboBoxProgramStyle.SelectedItem as OptionLabel;

				if (programmStyleItem != null)
					connectItemOnClickActionVariation(programmStyleItem.Option, true);
				else
				{
					this.m_imageListViewFavorites.Clear();
					connectItemOnClickActionVariation(null, true);
				}
			}
			else if (m_comboBoxFavoritesLocationTypes.SelectedItem.ToString() == DrametroResourceStrings.PERSONAL)
			{
				this.m_imageListViewFavorites.Clear();

				this.m_imageListViewFavorites.BeginUpdate();


				var favorites =
					IDMFavoritesStylesManager.Instance.GetFavorites(Database.ID);

				if (favorites == null)
					return;

				//Per each favorite item create an viVariationItem
				foreach (var favorite in favorites)
				{
					var viVariationItem =
						new ImageListViewItemIDMVariation(favorite.Name, favorite, m_imageListViewFavorites.LargeImgList.ImageSize);

					viVariationItem.SetImageFileName(IDMFavoritesStylesManager.Instance.GetPreviewPath(favorite));
					viVariationItem.Tag = favorite;

					if ((this.m_imageListViewFavorites.ViewMode != ImageListViewMode.CustomListView))
						this.initVariationItemInformation(viVariationItem, favorite);

					this.m_imageListViewFavorites.Items.Add(viVariationItem);
				}

				this.m_imageListViewFavorites.EndUpdate();

				this.m_imageListViewFavorites.Refresh();
				this.m_imageListViewFavorites.ScrollToTop();
				this.m_imageListViewFavorites.EnsureVisibleSelected();
			}
		}

		private void m_contextMenuOperatios_Opening(object sender, CancelEventArgs e)
		{

		}

		/// <summary>
		/// Only saved brand layers can be deleted; default option groups are ignored.
		/// </summary>
		private void menuItemDelete_Click(object sender, EventArgs e)
		{
			if (m_imageListViewFavorites.SelectedItems.Count == 1)
			{
				var variationBrand = m_imageListViewFavorites.SelectedItems[0].Tag as IDMBrandVariationPropertiesLayers;
				if (variationBrand != null)
				{
					IDMFavoritesStylesManager.Instance.RemoveFavorites(variationBrand);
					this.initFavoritesList();
				}
			}
		}

		/// <summary>
		/// The Property item is visible only in developers mode.
		/// </summary>
		private void m_contextMenuOperations_Popup(object sender, EventArgs e)
		{
			m_menuItemOpenPropertyGrid.Visible = PritezaSettings.CurrentUserSettings.DevelopersMode;
		}

		/// <summary>
		/// Opens a modal property grid on the Tag of the single selected option item.
		/// </summary>
		private void m_menuItemOpenPropertyGrid_Click(object sender, EventArgs e)
		{
			if (m_imageListViewVariationItems.SelectedItems.Count == 1)
			{
				var frmPropertyGrid = new PropertyGridForm();
				frmPropertyGrid.ApplySkin();
				frmPropertyGrid.ShowObject(m_imageListViewVariationItems.SelectedItems[0].Tag);
				frmPropertyGrid.ShowDialog(this.ParentForm);
			}
		}

		/// <summary>
		/// Collapsed means the panel is exactly as high as its header. Expanding restores the
		/// remembered height when it is larger than the header, else uses 170 scaled to DPI.
		/// Collapsing first saves the current height.
		/// </summary>
		private void m_buttonCloseDependentVariationPanel_Click(object sender, EventArgs e)
		{
			if (m_panelConnectedVariationItems.Height == m_panelInfoLabelDependentVariation.Height)
			{
				if (this.m_panelConnectedVariationItemsHeight > m_panelInfoLabelDependentVariation.Height)
					m_panelConnectedVariationItems.Height = this.m_panelConnectedVariationItemsHeight;
				else
					m_panelConnectedVariationItems.Height = DpiCompensateHelper.CompensateDpi(170);
			}
			else
			{
				this.m_panelConnectedVariationItemsHeight = m_panelConnectedVariationItems.Height;
				m_panelConnectedVariationItems.Height = m_panelInfoLabelDependentVariation.Height;
			}
		}

		/// <summary>
		/// The collapse button icon reflects whether the panel is collapsed or expanded.
		/// </summary>
		private void m_panelConnectedVariationItems_SizeChanged(object sender, EventArgs e)
		{
			if (m_panelConnectedVariationItems.Height != m_panelInfoLabelDependentVariation.Height)
			{
				m_buttonCloseDependentVariationPanel.Icon = Get.SkinManager.GetIconById("Main\\BasketHide_bold.ico", 24);
			}
			else
			{
				m_buttonCloseDependentVariationPanel.Icon = Get.SkinManager.GetIconById("Main\\MoveUp.ico", 24);
			}
		}

		/// <summary>
		/// Double-clicking an option acts like Apply.
		/// </summary>
		private void m_imageListViewVariationItems_DoubleClick(object sender, EventArgs e)
		{
			this.ApplyButtonClick?.Invoke(sender, e);
		}

		/// <summary>
		/// The finally block makes sure the mute flag is cleared even if setting the text throws.
		/// </summary>
		private void clearQuickSearch()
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
		/// Focus is put back in the search box after the rebuild so typing can continue.
		/// </summary>
		private void m_textBoxQuickSearch_TextChanged(object sender, EventArgs e)
		{
			if (DissableQuickSearch)
				return;

			using (var z = new WaitCursor())
			{
				this.searchVariations();
				m_textBoxQuickSearchInOptions.Focus();
			}
		}
		/// <summary>
		/// With no feature button selected the option list is cleared; the handler calls this on every text change.
		/// </summary>
		private void searchVariations()
		{
			initVariationOptionItems(this.SelectedVariationFeatureButton?.Feature);
		}

		/// <summary>
		/// A saved brand layer is written as it is. A default option group is first wrapped in a
		/// FRONT variation layer and a new brand layer for this database. Any other selection shows
		/// a message box. The dialog is pre-filled with the layer's name.
		/// </summary>
		private void m_menuItemSsaveAsFavorite_Click(object sender, EventArgs e)
		{
			var variationBrand = m_imageListViewFavorites.SelectedItems.FirstOrDefault()?.Tag as IDMBrandVariationPropertiesLayers;
			if (variationBrand == null)
			{
				var styleOption = m_imageListViewFavorites.SelectedItems.FirstOrDefault()?.Tag as IDMDefaultOptionGroup;
				if (styleOption != null)
				{
					var variationProps = new IDMVariationProperties(styleOption);
					var variation = new IDMVariationPropertiesLayer(this.Database, IDMTypeKeys.FRONT, variationProps);
					variationBrand = new IDMBrandVariationPropertiesLayers(Database.ID, variation);
				}
			}
			if (variationBrand != null)
			{
				saveFileDialog1.FileName = variationBrand.Name;
				if (saveFileDialog1.ShowDialog(this) == DialogResult.OK)
				{
					IDMFavoritesStylesManager.Instance.SaveStylingToFile(this.saveFileDialog1.FileName, variationBrand);
				}
			}
			else
			{
				PritezaMessageBox.Show(@"Wrong selection !!!");
			}
		}

		/// <summary>
		/// Orders buttons by the position of their feature in the manager's default key list; a
		/// feature not in the list gets -1 and sorts first.
		/// </summary>
		public class FeatureDepthComparer : IComparer<FeatureButton>
		{
			public int Compare(FeatureButton first, FeatureButton second)
			{
				int firstIndex = IDMVariationManager.m_defaultFeatureKeys.IndexOf((IDMVariationTypes)first.Feature.FeatureID);
				int secondIndex = IDMVariationManager.m_defaultFeatureKeys.IndexOf((IDMVariationTypes)second.Feature.FeatureID);
				if (firstIndex == secondIndex)
					return 0;
				if (firstIndex > secondIndex)
					return 1;
				return -1;
			}
		}

		/// <summary>
		/// Container for components that need disposing; Dispose releases it together with the
		/// control.
		/// </summary>
		private IContainer components;
		private ImageListView m_imageListViewVariationItems;
		private AdvancedPanel m_leftPanel;
		private AdvancedPanel m_panelVariationsButtons;
		private AdvancedPanel m_panelVariationItem;
		private AdvancedPanel m_panelInfoLabelDependentVariation;
		private Splitter m_splitter;
		private Panel m_panelMain;
		private ImageListView m_imageListViewFavorites;
		private Panel m_panelBottomFeatureMode;
		private RadioButton m_radioButtonAllFeature;
		private RadioButton m_radioButtonSelectedFeature;
		private RadioButton m_radioButtonBasicFeature;
		private Splitter m_splitterConnectedVariation;
		private Panel m_panelConnectedVariationItems;
		private ImageListView m_imageListViewConnectedVariationItems;
		private Label m_labelDependentVariation;
		private AdvancedTabControl m_tabControlVariationItems;
		private TabPage m_tabPageVariationItems;
		private TabPage m_tabPageFavorites;
		private Panel m_panelTopFavorites;
		private Panel m_panelTopVariationItemsList;
		private Label m_labelViewMode;
		private AdvancedComboBox m_comboBoxViewMode;
		private AdvancedComboBox m_comboBoxProgramStyle;
		private Label m_labelProgrammStyle;
		private AdvancedComboBox m_comboBoxViewModeFavorites;
		private Label m_labelFavoriteViewMode;
		private AdvancedButton m_buttonObjectPreview;
		private Splitter m_splitterObject3dPreview;
		private Panel m_panelObject3DPreview;
		private Panel m_panelBottom;
		private AdvancedButton m_buttonApply;
		private AdvancedButton m_buttonCancel;
		private AdvancedButton m_buttonOk;
		private Panel m_panelTopLeft;
		private CheckBox m_checkBoxFilteredVariants;
		private AdvancedButton m_buttonZoomOut;
		private AdvancedButton m_buttonVariationZoomOut;
		private AdvancedButton m_buttonZoomIn;
		private AdvancedButton m_buttonVariationZoomIn;
		private ContextMenuStrip m_contextMenuOperations;
		private ContextMenu m_contextMenuVariationItems;
		private ToolStripMenuItem m_menuItemDelete;
		private MenuItem m_menuItemOpenPropertyGrid;
		private AdvancedButton m_buttonCloseDependentVariationPanel;
		private TabPage m_tabPageStylingLanding;
		private KitchenStylingLandingControl m_favoritesControl;
		private SearchObjectTextBoxControl m_textBoxQuickSearchInOptions;
		private Label m_labelQuickSearch;
		private AdvancedComboBox m_comboBoxFavoritesLocationTypes;
		private Label m_labelFavoritesType;
		private SearchObjectTextBoxControl m_searchObjectTextBoxControl;
		private AdvancedButton m_buttonAddToFavorites;
		private ToolStripMenuItem m_menuItemSsaveAsFavorite;
		private SaveFileDialog saveFileDialog1;

		/// <summary>
		/// Disposes the component container only when called with disposing set; base disposal
		/// always runs.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout. The left panel holds the feature buttons, a hidden top strip, the
		/// preview panel and the preview toggle; the feature-mode radios sit inside the preview
		/// panel. A splitter separates it from the main panel, which holds the three tabs and the
		/// bottom bar. Both option lists share one selection handler, the three radios share
		/// another, and the save dialog filters for .kstyling files.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			this.m_imageListViewVariationItems = new ImageListView();
			this.m_contextMenuVariationItems = new ContextMenu();
			this.m_menuItemOpenPropertyGrid = new AdvancedMenuItem();
			this.m_leftPanel = new AdvancedPanel();
			this.m_splitterObject3dPreview = new Splitter();
			this.m_panelVariationsButtons = new AdvancedPanel();
			this.m_panelTopLeft = new Panel();
			this.m_searchObjectTextBoxControl = new SearchObjectTextBoxControl();
			this.m_buttonAddToFavorites = new AdvancedButton();
			this.m_panelObject3DPreview = new Panel();
			this.m_panelBottomFeatureMode = new Panel();
			this.m_radioButtonAllFeature = new RadioButton();
			this.m_radioButtonSelectedFeature = new RadioButton();
			this.m_radioButtonBasicFeature = new RadioButton();
			this.m_buttonObjectPreview = new AdvancedButton();
			this.m_panelInfoLabelDependentVariation = new AdvancedPanel();
			this.m_labelDependentVariation = new Label();
			this.m_buttonCloseDependentVariationPanel = new AdvancedButton();
			this.m_buttonZoomOut = new AdvancedButton();
			this.m_buttonVariationZoomOut = new AdvancedButton();
			this.m_buttonZoomIn = new AdvancedButton();
			this.m_buttonVariationZoomIn = new AdvancedButton();
			this.m_contextMenuOperations = new ContextMenuStrip(this.components);
			this.m_menuItemDelete = new AdvancedToolStripMenuItem();
			this.m_menuItemSsaveAsFavorite = new AdvancedToolStripMenuItem();
			this.m_panelVariationItem = new AdvancedPanel();
			this.m_splitterConnectedVariation = new Splitter();
			this.m_panelConnectedVariationItems = new Panel();
			this.m_imageListViewConnectedVariationItems = new ImageListView();
			this.m_panelTopVariationItemsList = new Panel();
			this.m_textBoxQuickSearchInOptions = new SearchObjectTextBoxControl();
			this.m_labelQuickSearch = new Label();
			this.m_comboBoxViewMode = new AdvancedComboBox();
			this.m_labelViewMode = new Label();
			this.m_splitter = new Splitter();
			this.m_panelMain = new Panel();
			this.m_tabControlVariationItems = new AdvancedTabControl();
			this.m_tabPageVariationItems = new TabPage();
			this.m_tabPageFavorites = new TabPage();
			this.m_imageListViewFavorites = new ImageListView();
			this.m_panelTopFavorites = new Panel();
			this.m_comboBoxFavoritesLocationTypes = new AdvancedComboBox();
			this.m_labelFavoritesType = new Label();
			this.m_comboBoxViewModeFavorites = new AdvancedComboBox();
			this.m_labelFavoriteViewMode = new Label();
			this.m_comboBoxProgramStyle = new AdvancedComboBox();
			this.m_labelProgrammStyle = new Label();
			this.m_tabPageStylingLanding = new TabPage();
			this.m_favoritesControl = new KitchenStylingLandingControl();
			this.m_panelBottom = new Panel();
			this.m_checkBoxFilteredVariants = new CheckBox();
			this.m_buttonApply = new AdvancedButton();
			this.m_buttonCancel = new AdvancedButton();
			this.m_buttonOk = new AdvancedButton();
			this.saveFileDialog1 = new SaveFileDialog();
			this.m_leftPanel.SuspendLayout();
			this.m_panelTopLeft.SuspendLayout();
			this.m_panelObject3DPreview.SuspendLayout();
			this.m_panelBottomFeatureMode.SuspendLayout();
			this.m_panelInfoLabelDependentVariation.SuspendLayout();
			this.m_contextMenuOperations.SuspendLayout();
			this.m_panelVariationItem.SuspendLayout();
			this.m_panelConnectedVariationItems.SuspendLayout();
			this.m_panelTopVariationItemsList.SuspendLayout();
			this.m_panelMain.SuspendLayout();
			this.m_tabControlVariationItems.SuspendLayout();
			this.m_tabPageVariationItems.SuspendLayout();
			this.m_tabPageFavorites.SuspendLayout();
			this.m_panelTopFavorites.SuspendLayout();
			this.m_tabPageStylingLanding.SuspendLayout();
			this.m_panelBottom.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_imageListViewVariationItems
			// 
			this.m_imageListViewVariationItems.Alignment = ListViewAlignment.Top;
			this.m_imageListViewVariationItems.AllowColumnReorder = false;
			this.m_imageListViewVariationItems.AscendingSortedImg = null;
			this.m_imageListViewVariationItems.AutoFocusWhileDragItem = false;
			this.m_imageListViewVariationItems.BorderStyle = BorderStyle.Fixed3D;
			this.m_imageListViewVariationItems.CellSelectionColor = Color.FromArgb(235, 93, 11);
			this.m_imageListViewVariationItems.ContextMenu = this.m_contextMenuVariationItems;
			this.m_imageListViewVariationItems.CorruptImg = null;
			this.m_imageListViewVariationItems.DescendingSortedImg = null;
			this.m_imageListViewVariationItems.Dock = DockStyle.Fill;
			this.m_imageListViewVariationItems.EditMode = true;
			this.m_imageListViewVariationItems.EnableAdvancedScrollbar = false;
			this.m_imageListViewVariationItems.FullRowSelect = true;
			this.m_imageListViewVariationItems.HideSelectionAdvanced = true;
			this.m_imageListViewVariationItems.IsLastColumnFill = true;
			this.m_imageListViewVariationItems.LabelEdit = false;
			this.m_imageListViewVariationItems.LoadingImg = null;
			this.m_imageListViewVariationItems.Location = new Point(0, 100);
			this.m_imageListViewVariationItems.Margin = new Padding(6);
			this.m_imageListViewVariationItems.MultiSelect = false;
			this.m_imageListViewVariationItems.NAImg = null;
			this.m_imageListViewVariationItems.Name = "m_listViewVariationItems";
			this.m_imageListViewVariationItems.OverrideZoomingOnMouseWheel = false;
			this.m_imageListViewVariationItems.RowSelectionColor = Color.FromArgb(235, 235, 235);
			this.m_imageListViewVariationItems.ShowItemText = true;
			this.m_imageListViewVariationItems.ShowProgressBar = true;
			this.m_imageListViewVariationItems.Size = new Size(1636, 700);
			this.m_imageListViewVariationItems.SizeImageOfBothMode = new Size(60, 60);
			this.m_imageListViewVariationItems.Sorted = SortOrder.Ascending;
			this.m_imageListViewVariationItems.SortedColumn = -1;
			this.m_imageListViewVariationItems.Sorting = SortOrder.Ascending;
			this.m_imageListViewVariationItems.TabIndex = 17;
			this.m_imageListViewVariationItems.ViewMode = ImageListViewMode.CustomListView;
			this.m_imageListViewVariationItems.SelectedIndexChanged += new EventHandler(this.m_imageListViewVariationItems_SelectedIndexChanged);
			this.m_imageListViewVariationItems.DoubleClick += new EventHandler(this.m_imageListViewVariationItems_DoubleClick);
			// 
			// m_contextMenuVariationItems
			// 
			this.m_contextMenuVariationItems.MenuItems.AddRange(new MenuItem[] { this.m_menuItemOpenPropertyGrid });
			this.m_contextMenuVariationItems.Name = "m_contextMenuVariationItems";
			this.m_contextMenuVariationItems.Popup += new EventHandler(this.m_contextMenuOperations_Popup);
			// 
			// m_menuItemOpenPropertyGrid
			// 
			this.m_menuItemOpenPropertyGrid.Index = 0;
			this.m_menuItemOpenPropertyGrid.Name = "m_menuItemOpenPropertyGrid";
			this.m_menuItemOpenPropertyGrid.Text = "Property";
			this.m_menuItemOpenPropertyGrid.Click += new EventHandler(this.m_menuItemOpenPropertyGrid_Click);
			// 
			// m_leftPanel
			// 
			this.m_leftPanel.Advanced3DBorder = false;
			this.m_leftPanel.BackColorGradient = Color.White;
			this.m_leftPanel.BottomBorder = false;
			this.m_leftPanel.Controls.Add(this.m_splitterObject3dPreview);
			this.m_leftPanel.Controls.Add(this.m_panelVariationsButtons);
			this.m_leftPanel.Controls.Add(this.m_panelTopLeft);
			this.m_leftPanel.Controls.Add(this.m_panelObject3DPreview);
			this.m_leftPanel.Controls.Add(this.m_buttonObjectPreview);
			this.m_leftPanel.DarkShadeColor = Color.FromArgb(168, 155, 140);
			this.m_leftPanel.Dock = DockStyle.Left;
			this.m_leftPanel.ForeColorGradient = Color.FromArgb(233, 229, 224);
			this.m_leftPanel.IgnoreSkin = false;
			this.m_leftPanel.IsCurrent = false;
			this.m_leftPanel.Location = new Point(0, 0);
			this.m_leftPanel.Margin = new Padding(6);
			this.m_leftPanel.Name = "m_leftPanel";
			this.m_leftPanel.NeedPaintDeepness = false;
			this.m_leftPanel.Size = new Size(862, 1442);
			this.m_leftPanel.TabIndex = 18;
			this.m_leftPanel.TopBorder = false;
			this.m_leftPanel.UseGradient = false;
			this.m_leftPanel.SizeChanged += new EventHandler(this.m_leftPanel_SizeChanged);
			// 
			// m_splitterObject3dPreview
			// 
			this.m_splitterObject3dPreview.Dock = DockStyle.Bottom;
			this.m_splitterObject3dPreview.Location = new Point(0, 936);
			this.m_splitterObject3dPreview.Name = "m_splitterObject3dPreview";
			this.m_splitterObject3dPreview.Size = new Size(862, 6);
			this.m_splitterObject3dPreview.TabIndex = 8;
			this.m_splitterObject3dPreview.TabStop = false;
			// 
			// m_panelVariationsButtons
			// 
			this.m_panelVariationsButtons.Advanced3DBorder = false;
			this.m_panelVariationsButtons.AutoScroll = true;
			this.m_panelVariationsButtons.BackColorGradient = Color.White;
			this.m_panelVariationsButtons.BottomBorder = false;
			this.m_panelVariationsButtons.DarkShadeColor = Color.FromArgb(168, 155, 140);
			this.m_panelVariationsButtons.Dock = DockStyle.Fill;
			this.m_panelVariationsButtons.ForeColorGradient = Color.FromArgb(233, 229, 224);
			this.m_panelVariationsButtons.IgnoreSkin = false;
			this.m_panelVariationsButtons.IsCurrent = false;
			this.m_panelVariationsButtons.Location = new Point(0, 54);
			this.m_panelVariationsButtons.Margin = new Padding(6);
			this.m_panelVariationsButtons.Name = "m_variationButtonsPanel";
			this.m_panelVariationsButtons.NeedPaintDeepness = false;
			this.m_panelVariationsButtons.Size = new Size(862, 888);
			this.m_panelVariationsButtons.TabIndex = 0;
			this.m_panelVariationsButtons.TopBorder = false;
			this.m_panelVariationsButtons.UseGradient = false;
			// 
			// m_panelTopLeft
			// 
			this.m_panelTopLeft.Controls.Add(this.m_searchObjectTextBoxControl);
			this.m_panelTopLeft.Controls.Add(this.m_buttonAddToFavorites);
			this.m_panelTopLeft.Dock = DockStyle.Top;
			this.m_panelTopLeft.Location = new Point(0, 0);
			this.m_panelTopLeft.Name = "m_panelTopLeft";
			this.m_panelTopLeft.Size = new Size(862, 54);
			this.m_panelTopLeft.TabIndex = 9;
			this.m_panelTopLeft.Visible = false;
			// 
			// m_searchObjectTextBoxControl
			// 
			this.m_searchObjectTextBoxControl.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.m_searchObjectTextBoxControl.BackColor = Color.FromArgb(215, 215, 215);
			this.m_searchObjectTextBoxControl.BackgroundImageLayout = ImageLayout.None;
			this.m_searchObjectTextBoxControl.Location = new Point(139, 7);
			this.m_searchObjectTextBoxControl.Margin = new Padding(12);
			this.m_searchObjectTextBoxControl.MinimumSize = new Size(200, 38);
			this.m_searchObjectTextBoxControl.Name = "searchObjectTextBoxControl1";
			this.m_searchObjectTextBoxControl.Size = new Size(263, 38);
			this.m_searchObjectTextBoxControl.TabIndex = 47;
			// 
			// m_buttonAddToFavorites
			// 
			this.m_buttonAddToFavorites.ActiveTextColor = false;
			this.m_buttonAddToFavorites.AdvancedMode = false;
			this.m_buttonAddToFavorites.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.m_buttonAddToFavorites.AutoCheck = false;
			this.m_buttonAddToFavorites.AutoScaleIcon = false;
			this.m_buttonAddToFavorites.BackColor = Color.Transparent;
			this.m_buttonAddToFavorites.BackColorGradient = Color.White;
			this.m_buttonAddToFavorites.BackgroundImageLayout = ImageLayout.Stretch;
			this.m_buttonAddToFavorites.BorderStyleLeft = BorderStyles.None;
			this.m_buttonAddToFavorites.BorderStyleRight = BorderStyles.None;
			this.m_buttonAddToFavorites.BottomColorGradient = Color.Empty;
			this.m_buttonAddToFavorites.Checked = false;
			this.m_buttonAddToFavorites.DarkShadeColor = Color.FromArgb(168, 155, 140);
			this.m_buttonAddToFavorites.Description = "";
			this.m_buttonAddToFavorites.DisabledIcon = null;
			this.m_buttonAddToFavorites.ForeColorGradient = Color.FromArgb(168, 155, 140);
			this.m_buttonAddToFavorites.Icon = null;
			this.m_buttonAddToFavorites.IconMouseDown = null;
			this.m_buttonAddToFavorites.IconMouseOver = null;
			this.m_buttonAddToFavorites.Id = null;
			this.m_buttonAddToFavorites.IgnoreSkin = false;
			this.m_buttonAddToFavorites.ImageAlign = ContentAlignment.MiddleLeft;
			this.m_buttonAddToFavorites.Location = new Point(419, 4);
			this.m_buttonAddToFavorites.Margin = new Padding(6);
			this.m_buttonAddToFavorites.Name = "m_buttonAddToFavorites";
			this.m_buttonAddToFavorites.OneLine = false;
			this.m_buttonAddToFavorites.Orientation = Orientation.Horizontal;
			this.m_buttonAddToFavorites.ShowDialogIndicator = false;
			this.m_buttonAddToFavorites.ShowMenuIndicator = false;
			this.m_buttonAddToFavorites.ShowSettingsIndicator = false;
			this.m_buttonAddToFavorites.Size = new Size(246, 44);
			this.m_buttonAddToFavorites.Style = ButtonStyles.Normal;
			this.m_buttonAddToFavorites.TabIndex = 15;
			this.m_buttonAddToFavorites.Text = "Add to favorites";
			this.m_buttonAddToFavorites.TextAntiAlias = false;
			this.m_buttonAddToFavorites.TextOffset = 0;
			this.m_buttonAddToFavorites.UseOverline = false;
			this.m_buttonAddToFavorites.UseRightLine = false;
			this.m_buttonAddToFavorites.UseVisualStyleBackColor = false;
			// 
			// m_panelObject3DPreview
			// 
			this.m_panelObject3DPreview.Controls.Add(this.m_panelBottomFeatureMode);
			this.m_panelObject3DPreview.Dock = DockStyle.Bottom;
			this.m_panelObject3DPreview.Location = new Point(0, 942);
			this.m_panelObject3DPreview.Name = "m_panelObject3DPreview";
			this.m_panelObject3DPreview.Size = new Size(862, 445);
			this.m_panelObject3DPreview.TabIndex = 7;
			// 
			// m_panelBottomFeatureMode
			// 
			this.m_panelBottomFeatureMode.Controls.Add(this.m_radioButtonAllFeature);
			this.m_panelBottomFeatureMode.Controls.Add(this.m_radioButtonSelectedFeature);
			this.m_panelBottomFeatureMode.Controls.Add(this.m_radioButtonBasicFeature);
			this.m_panelBottomFeatureMode.Dock = DockStyle.Top;
			this.m_panelBottomFeatureMode.Location = new Point(0, 0);
			this.m_panelBottomFeatureMode.Name = "m_panelBottomFeatureMode";
			this.m_panelBottomFeatureMode.Size = new Size(862, 43);
			this.m_panelBottomFeatureMode.TabIndex = 0;
			// 
			// m_radioButtonAllFeature
			// 
			this.m_radioButtonAllFeature.Location = new Point(520, 5);
			this.m_radioButtonAllFeature.Name = "m_radioButtonAllFeature";
			this.m_radioButtonAllFeature.Size = new Size(180, 34);
			this.m_radioButtonAllFeature.TabIndex = 2;
			this.m_radioButtonAllFeature.Text = "All";
			this.m_radioButtonAllFeature.UseVisualStyleBackColor = true;
			this.m_radioButtonAllFeature.CheckedChanged += new EventHandler(this.m_radioButtonFeatureMode_CheckedChanged);
			// 
			// m_radioButtonSelectedFeature
			// 
			this.m_radioButtonSelectedFeature.Location = new Point(340, 5);
			this.m_radioButtonSelectedFeature.Name = "m_radioButtonSelectedFeature";
			this.m_radioButtonSelectedFeature.Size = new Size(180, 34);
			this.m_radioButtonSelectedFeature.TabIndex = 1;
			this.m_radioButtonSelectedFeature.Text = "Selected";
			this.m_radioButtonSelectedFeature.UseVisualStyleBackColor = true;
			this.m_radioButtonSelectedFeature.CheckedChanged += new EventHandler(this.m_radioButtonFeatureMode_CheckedChanged);
			// 
			// m_radioButtonBasicFeature
			// 
			this.m_radioButtonBasicFeature.Checked = true;
			this.m_radioButtonBasicFeature.Location = new Point(160, 5);
			this.m_radioButtonBasicFeature.Name = "m_radioButtonBasicFeature";
			this.m_radioButtonBasicFeature.Size = new Size(180, 34);
			this.m_radioButtonBasicFeature.TabIndex = 0;
			this.m_radioButtonBasicFeature.TabStop = true;
			this.m_radioButtonBasicFeature.Text = "Basic ";
			this.m_radioButtonBasicFeature.UseVisualStyleBackColor = true;
			this.m_radioButtonBasicFeature.CheckedChanged += new EventHandler(this.m_radioButtonFeatureMode_CheckedChanged);
			// 
			// m_buttonObjectPreview
			// 
			this.m_buttonObjectPreview.ActiveTextColor = false;
			this.m_buttonObjectPreview.AdvancedMode = false;
			this.m_buttonObjectPreview.AutoCheck = false;
			this.m_buttonObjectPreview.AutoScaleIcon = false;
			this.m_buttonObjectPreview.BackColor = Color.Transparent;
			this.m_buttonObjectPreview.BackColorGradient = Color.White;
			this.m_buttonObjectPreview.BackgroundImageLayout = ImageLayout.Stretch;
			this.m_buttonObjectPreview.BorderStyleLeft = BorderStyles.None;
			this.m_buttonObjectPreview.BorderStyleRight = BorderStyles.None;
			this.m_buttonObjectPreview.BottomColorGradient = Color.Empty;
			this.m_buttonObjectPreview.Checked = false;
			this.m_buttonObjectPreview.DarkShadeColor = Color.FromArgb(168, 155, 140);
			this.m_buttonObjectPreview.Description = "";
			this.m_buttonObjectPreview.DisabledIcon = null;
			this.m_buttonObjectPreview.Dock = DockStyle.Bottom;
			this.m_buttonObjectPreview.ForeColorGradient = Color.FromArgb(168, 155, 140);
			this.m_buttonObjectPreview.Icon = null;
			this.m_buttonObjectPreview.IconMouseDown = null;
			this.m_buttonObjectPreview.IconMouseOver = null;
			this.m_buttonObjectPreview.Id = null;
			this.m_buttonObjectPreview.IgnoreSkin = false;
			this.m_buttonObjectPreview.ImageAlign = ContentAlignment.MiddleLeft;
			this.m_buttonObjectPreview.Location = new Point(0, 1387);
			this.m_buttonObjectPreview.Margin = new Padding(6);
			this.m_buttonObjectPreview.Name = "m_buttonObjectPreview";
			this.m_buttonObjectPreview.OneLine = false;
			this.m_buttonObjectPreview.Orientation = Orientation.Horizontal;
			this.m_buttonObjectPreview.ShowDialogIndicator = false;
			this.m_buttonObjectPreview.ShowMenuIndicator = false;
			this.m_buttonObjectPreview.ShowSettingsIndicator = false;
			this.m_buttonObjectPreview.Size = new Size(862, 55);
			this.m_buttonObjectPreview.Style = ButtonStyles.Normal;
			this.m_buttonObjectPreview.TabIndex = 6;
			this.m_buttonObjectPreview.Text = "Preview";
			this.m_buttonObjectPreview.TextAlign = ContentAlignment.BottomCenter;
			this.m_buttonObjectPreview.TextAntiAlias = false;
			this.m_buttonObjectPreview.TextOffset = 0;
			this.m_buttonObjectPreview.UseOverline = false;
			this.m_buttonObjectPreview.UseRightLine = false;
			this.m_buttonObjectPreview.UseVisualStyleBackColor = false;
			this.m_buttonObjectPreview.Click += new EventHandler(this.m_buttonObjectPreview_Click);
			// 
			// m_panelInfoLabelDependentVariation
			// 
			this.m_panelInfoLabelDependentVariation.Advanced3DBorder = false;
			this.m_panelInfoLabelDependentVariation.BackColorGradient = Color.White;
			this.m_panelInfoLabelDependentVariation.BottomBorder = false;
			this.m_panelInfoLabelDependentVariation.Controls.Add(this.m_labelDependentVariation);
			this.m_panelInfoLabelDependentVariation.Controls.Add(this.m_buttonCloseDependentVariationPanel);
			this.m_panelInfoLabelDependentVariation.DarkShadeColor = Color.FromArgb(168, 155, 140);
			this.m_panelInfoLabelDependentVariation.Dock = DockStyle.Top;
			this.m_panelInfoLabelDependentVariation.ForeColorGradient = Color.FromArgb(233, 229, 224);
			this.m_panelInfoLabelDependentVariation.IgnoreSkin = false;
			this.m_panelInfoLabelDependentVariation.IsCurrent = false;
			this.m_panelInfoLabelDependentVariation.Location = new Point(0, 0);
			this.m_panelInfoLabelDependentVariation.Name = "m_panelInfoLabelDependentVariation";
			this.m_panelInfoLabelDependentVariation.NeedPaintDeepness = false;
			this.m_panelInfoLabelDependentVariation.Size = new Size(1636, 56);
			this.m_panelInfoLabelDependentVariation.TabIndex = 18;
			this.m_panelInfoLabelDependentVariation.TopBorder = false;
			this.m_panelInfoLabelDependentVariation.UseGradient = false;
			// 
			// m_labelDependentVariation
			// 
			this.m_labelDependentVariation.Dock = DockStyle.Left;
			this.m_labelDependentVariation.Location = new Point(0, 0);
			this.m_labelDependentVariation.Margin = new Padding(4, 0, 4, 0);
			this.m_labelDependentVariation.Name = "m_labelDependentVariation";
			this.m_labelDependentVariation.Size = new Size(816, 56);
			this.m_labelDependentVariation.TabIndex = 1;
			this.m_labelDependentVariation.Text = "Dependent variation";
			this.m_labelDependentVariation.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// m_buttonCloseDependentVariationPanel
			// 
			this.m_buttonCloseDependentVariationPanel.ActiveTextColor = false;
			this.m_buttonCloseDependentVariationPanel.AdvancedMode = false;
			this.m_buttonCloseDependentVariationPanel.AutoCheck = false;
			this.m_buttonCloseDependentVariationPanel.AutoScaleIcon = false;
			this.m_buttonCloseDependentVariationPanel.BackColor = Color.Transparent;
			this.m_buttonCloseDependentVariationPanel.BackColorGradient = Color.White;
			this.m_buttonCloseDependentVariationPanel.BackgroundImageLayout = ImageLayout.Stretch;
			this.m_buttonCloseDependentVariationPanel.BorderStyleLeft = BorderStyles.None;
			this.m_buttonCloseDependentVariationPanel.BorderStyleRight = BorderStyles.None;
			this.m_buttonCloseDependentVariationPanel.BottomColorGradient = Color.Empty;
			this.m_buttonCloseDependentVariationPanel.Checked = false;
			this.m_buttonCloseDependentVariationPanel.DarkShadeColor = Color.FromArgb(168, 155, 140);
			this.m_buttonCloseDependentVariationPanel.Description = "";
			this.m_buttonCloseDependentVariationPanel.DisabledIcon = null;
			this.m_buttonCloseDependentVariationPanel.Dock = DockStyle.Right;
			this.m_buttonCloseDependentVariationPanel.ForeColorGradient = Color.FromArgb(168, 155, 140);
			this.m_buttonCloseDependentVariationPanel.Icon = null;
			this.m_buttonCloseDependentVariationPanel.IconMouseDown = null;
			this.m_buttonCloseDependentVariationPanel.IconMouseOver = null;
			this.m_buttonCloseDependentVariationPanel.Id = null;
			this.m_buttonCloseDependentVariationPanel.IgnoreSkin = false;
			this.m_buttonCloseDependentVariationPanel.Location = new Point(1580, 0);
			this.m_buttonCloseDependentVariationPanel.Name = "m_buttonCloseDependentVariationPanel";
			this.m_buttonCloseDependentVariationPanel.OneLine = false;
			this.m_buttonCloseDependentVariationPanel.Orientation = Orientation.Horizontal;
			this.m_buttonCloseDependentVariationPanel.ShowDialogIndicator = false;
			this.m_buttonCloseDependentVariationPanel.ShowMenuIndicator = false;
			this.m_buttonCloseDependentVariationPanel.ShowSettingsIndicator = false;
			this.m_buttonCloseDependentVariationPanel.Size = new Size(56, 56);
			this.m_buttonCloseDependentVariationPanel.Style = ButtonStyles.Normal;
			this.m_buttonCloseDependentVariationPanel.TabIndex = 4;
			this.m_buttonCloseDependentVariationPanel.TextAlign = ContentAlignment.BottomCenter;
			this.m_buttonCloseDependentVariationPanel.TextAntiAlias = false;
			this.m_buttonCloseDependentVariationPanel.TextOffset = 0;
			this.m_buttonCloseDependentVariationPanel.UseOverline = false;
			this.m_buttonCloseDependentVariationPanel.UseRightLine = false;
			this.m_buttonCloseDependentVariationPanel.UseVisualStyleBackColor = false;
			this.m_buttonCloseDependentVariationPanel.Click += new EventHandler(this.m_buttonCloseDependentVariationPanel_Click);
			// 
			// m_buttonZoomOut
			// 
			this.m_buttonZoomOut.ActiveTextColor = false;
			this.m_buttonZoomOut.AdvancedMode = false;
			this.m_buttonZoomOut.AutoCheck = false;
			this.m_buttonZoomOut.AutoScaleIcon = false;
			this.m_buttonZoomOut.BackColor = Color.Transparent;
			this.m_buttonZoomOut.BackColorGradient = Color.White;
			this.m_buttonZoomOut.BackgroundImageLayout = ImageLayout.Stretch;
			this.m_buttonZoomOut.BorderStyleLeft = BorderStyles.None;
			this.m_buttonZoomOut.BorderStyleRight = BorderStyles.None;
			this.m_buttonZoomOut.BottomColorGradient = Color.Empty;
			this.m_buttonZoomOut.Checked = false;
			this.m_buttonZoomOut.DarkShadeColor = Color.FromArgb(168, 155, 140);
			this.m_buttonZoomOut.Description = "";
			this.m_buttonZoomOut.DisabledIcon = null;
			this.m_buttonZoomOut.Dock = DockStyle.Right;
			this.m_buttonZoomOut.ForeColorGradient = Color.FromArgb(168, 155, 140);
			this.m_buttonZoomOut.Icon = null;
			this.m_buttonZoomOut.IconMouseDown = null;
			this.m_buttonZoomOut.IconMouseOver = null;
			this.m_buttonZoomOut.Id = null;
			this.m_buttonZoomOut.IgnoreSkin = false;
			this.m_buttonZoomOut.Location = new Point(1436, 0);
			this.m_buttonZoomOut.Name = "m_buttonZoomOut";
			this.m_buttonZoomOut.OneLine = false;
			this.m_buttonZoomOut.Orientation = Orientation.Horizontal;
			this.m_buttonZoomOut.ShowDialogIndicator = false;
			this.m_buttonZoomOut.ShowMenuIndicator = false;
			this.m_buttonZoomOut.ShowSettingsIndicator = false;
			this.m_buttonZoomOut.Size = new Size(100, 100);
			this.m_buttonZoomOut.Style = ButtonStyles.Normal;
			this.m_buttonZoomOut.TabIndex = 4;
			this.m_buttonZoomOut.TextAlign = ContentAlignment.BottomCenter;
			this.m_buttonZoomOut.TextAntiAlias = false;
			this.m_buttonZoomOut.TextOffset = 0;
			this.m_buttonZoomOut.UseOverline = false;
			this.m_buttonZoomOut.UseRightLine = false;
			this.m_buttonZoomOut.UseVisualStyleBackColor = false;
			this.m_buttonZoomOut.Click += new EventHandler(this.m_buttonZoomOut_Click);
			// 
			// m_buttonVariationZoomOut
			// 
			this.m_buttonVariationZoomOut.ActiveTextColor = false;
			this.m_buttonVariationZoomOut.AdvancedMode = false;
			this.m_buttonVariationZoomOut.AutoCheck = false;
			this.m_buttonVariationZoomOut.AutoScaleIcon = false;
			this.m_buttonVariationZoomOut.BackColor = Color.Transparent;
			this.m_buttonVariationZoomOut.BackColorGradient = Color.White;
			this.m_buttonVariationZoomOut.BackgroundImageLayout = ImageLayout.Stretch;
			this.m_buttonVariationZoomOut.BorderStyleLeft = BorderStyles.None;
			this.m_buttonVariationZoomOut.BorderStyleRight = BorderStyles.None;
			this.m_buttonVariationZoomOut.BottomColorGradient = Color.Empty;
			this.m_buttonVariationZoomOut.Checked = false;
			this.m_buttonVariationZoomOut.DarkShadeColor = Color.FromArgb(168, 155, 140);
			this.m_buttonVariationZoomOut.Description = "";
			this.m_buttonVariationZoomOut.DisabledIcon = null;
			this.m_buttonVariationZoomOut.Dock = DockStyle.Right;
			this.m_buttonVariationZoomOut.ForeColorGradient = Color.FromArgb(168, 155, 140);
			this.m_buttonVariationZoomOut.Icon = null;
			this.m_buttonVariationZoomOut.IconMouseDown = null;
			this.m_buttonVariationZoomOut.IconMouseOver = null;
			this.m_buttonVariationZoomOut.Id = null;
			this.m_buttonVariationZoomOut.IgnoreSkin = false;
			this.m_buttonVariationZoomOut.Location = new Point(1436, 0);
			this.m_buttonVariationZoomOut.Name = "m_buttonVariationZoomOut";
			this.m_buttonVariationZoomOut.OneLine = false;
			this.m_buttonVariationZoomOut.Orientation = Orientation.Horizontal;
			this.m_buttonVariationZoomOut.ShowDialogIndicator = false;
			this.m_buttonVariationZoomOut.ShowMenuIndicator = false;
			this.m_buttonVariationZoomOut.ShowSettingsIndicator = false;
			this.m_buttonVariationZoomOut.Size = new Size(100, 100);
			this.m_buttonVariationZoomOut.Style = ButtonStyles.Normal;
			this.m_buttonVariationZoomOut.TabIndex = 4;
			this.m_buttonVariationZoomOut.TextAlign = ContentAlignment.BottomCenter;
			this.m_buttonVariationZoomOut.TextAntiAlias = false;
			this.m_buttonVariationZoomOut.TextOffset = 0;
			this.m_buttonVariationZoomOut.UseOverline = false;
			this.m_buttonVariationZoomOut.UseRightLine = false;
			this.m_buttonVariationZoomOut.UseVisualStyleBackColor = false;
			this.m_buttonVariationZoomOut.Click += new EventHandler(this.m_buttonVariationZoomOut_Click);
			// 
			// m_buttonZoomIn
			// 
			this.m_buttonZoomIn.ActiveTextColor = false;
			this.m_buttonZoomIn.AdvancedMode = false;
			this.m_buttonZoomIn.AutoCheck = false;
			this.m_buttonZoomIn.AutoScaleIcon = false;
			this.m_buttonZoomIn.BackColor = Color.Transparent;
			this.m_buttonZoomIn.BackColorGradient = Color.White;
			this.m_buttonZoomIn.BackgroundImageLayout = ImageLayout.Stretch;
			this.m_buttonZoomIn.BorderStyleLeft = BorderStyles.None;
			this.m_buttonZoomIn.BorderStyleRight = BorderStyles.None;
			this.m_buttonZoomIn.BottomColorGradient = Color.Empty;
			this.m_buttonZoomIn.Checked = false;
			this.m_buttonZoomIn.DarkShadeColor = Color.FromArgb(168, 155, 140);
			this.m_buttonZoomIn.Description = "";
			this.m_buttonZoomIn.DisabledIcon = null;
			this.m_buttonZoomIn.Dock = DockStyle.Right;
			this.m_buttonZoomIn.ForeColorGradient = Color.FromArgb(168, 155, 140);
			this.m_buttonZoomIn.Icon = null;
			this.m_buttonZoomIn.IconMouseDown = null;
			this.m_buttonZoomIn.IconMouseOver = null;
			this.m_buttonZoomIn.Id = null;
			this.m_buttonZoomIn.IgnoreSkin = false;
			this.m_buttonZoomIn.Location = new Point(1536, 0);
			this.m_buttonZoomIn.Name = "m_buttonZoomIn";
			this.m_buttonZoomIn.OneLine = false;
			this.m_buttonZoomIn.Orientation = Orientation.Horizontal;
			this.m_buttonZoomIn.ShowDialogIndicator = false;
			this.m_buttonZoomIn.ShowMenuIndicator = false;
			this.m_buttonZoomIn.ShowSettingsIndicator = false;
			this.m_buttonZoomIn.Size = new Size(100, 100);
			this.m_buttonZoomIn.Style = ButtonStyles.Normal;
			this.m_buttonZoomIn.TabIndex = 3;
			this.m_buttonZoomIn.TextAlign = ContentAlignment.BottomCenter;
			this.m_buttonZoomIn.TextAntiAlias = false;
			this.m_buttonZoomIn.TextOffset = 0;
			this.m_buttonZoomIn.UseOverline = false;
			this.m_buttonZoomIn.UseRightLine = false;
			this.m_buttonZoomIn.UseVisualStyleBackColor = false;
			this.m_buttonZoomIn.Click += new EventHandler(this.m_buttonZoomIn_Click);
			// 
			// m_buttonVariationZoomIn
			// 
			this.m_buttonVariationZoomIn.ActiveTextColor = false;
			this.m_buttonVariationZoomIn.AdvancedMode = false;
			this.m_buttonVariationZoomIn.AutoCheck = false;
			this.m_buttonVariationZoomIn.AutoScaleIcon = false;
			this.m_buttonVariationZoomIn.BackColor = Color.Transparent;
			this.m_buttonVariationZoomIn.BackColorGradient = Color.White;
			this.m_buttonVariationZoomIn.BackgroundImageLayout = ImageLayout.Stretch;
			this.m_buttonVariationZoomIn.BorderStyleLeft = BorderStyles.None;
			this.m_buttonVariationZoomIn.BorderStyleRight = BorderStyles.None;
			this.m_buttonVariationZoomIn.BottomColorGradient = Color.Empty;
			this.m_buttonVariationZoomIn.Checked = false;
			this.m_buttonVariationZoomIn.DarkShadeColor = Color.FromArgb(168, 155, 140);
			this.m_buttonVariationZoomIn.Description = "";
			this.m_buttonVariationZoomIn.DisabledIcon = null;
			this.m_buttonVariationZoomIn.Dock = DockStyle.Right;
			this.m_buttonVariationZoomIn.ForeColorGradient = Color.FromArgb(168, 155, 140);
			this.m_buttonVariationZoomIn.Icon = null;
			this.m_buttonVariationZoomIn.IconMouseDown = null;
			this.m_buttonVariationZoomIn.IconMouseOver = null;
			this.m_buttonVariationZoomIn.Id = null;
			this.m_buttonVariationZoomIn.IgnoreSkin = false;
			this.m_buttonVariationZoomIn.Location = new Point(1536, 0);
			this.m_buttonVariationZoomIn.Name = "m_buttonVariationZoomIn";
			this.m_buttonVariationZoomIn.OneLine = false;
			this.m_buttonVariationZoomIn.Orientation = Orientation.Horizontal;
			this.m_buttonVariationZoomIn.ShowDialogIndicator = false;
			this.m_buttonVariationZoomIn.ShowMenuIndicator = false;
			this.m_buttonVariationZoomIn.ShowSettingsIndicator = false;
			this.m_buttonVariationZoomIn.Size = new Size(100, 100);
			this.m_buttonVariationZoomIn.Style = ButtonStyles.Normal;
			this.m_buttonVariationZoomIn.TabIndex = 3;
			this.m_buttonVariationZoomIn.TextAlign = ContentAlignment.BottomCenter;
			this.m_buttonVariationZoomIn.TextAntiAlias = false;
			this.m_buttonVariationZoomIn.TextOffset = 0;
			this.m_buttonVariationZoomIn.UseOverline = false;
			this.m_buttonVariationZoomIn.UseRightLine = false;
			this.m_buttonVariationZoomIn.UseVisualStyleBackColor = false;
			this.m_buttonVariationZoomIn.Click += new EventHandler(this.m_buttonVariationZoomIn_Click);
			// 
			// m_contextMenuOperations
			// 
			this.m_contextMenuOperations.ImageScalingSize = new Size(32, 32);
			this.m_contextMenuOperations.Items.AddRange(new ToolStripItem[] { this.m_menuItemDelete, this.m_menuItemSsaveAsFavorite });
			this.m_contextMenuOperations.Name = "m_contextMenuOperations";
			this.m_contextMenuOperations.Size = new Size(209, 80);
			this.m_contextMenuOperations.Opening += new CancelEventHandler(this.m_contextMenuOperatios_Opening);
			// 
			// m_menuItemDelete
			// 
			this.m_menuItemDelete.Name = "m_menuItemDelete";
			this.m_menuItemDelete.ShortcutKeys = Keys.Delete;
			this.m_menuItemDelete.Size = new Size(208, 38);
			this.m_menuItemDelete.Text = "Delete";
			this.m_menuItemDelete.Click += new EventHandler(this.menuItemDelete_Click);
			// 
			// m_menuItemSsaveAsFavorite
			// 
			this.m_menuItemSsaveAsFavorite.Name = "m_menuItemSsaveAsFavorite";
			this.m_menuItemSsaveAsFavorite.Size = new Size(208, 38);
			this.m_menuItemSsaveAsFavorite.Text = "Save As";
			this.m_menuItemSsaveAsFavorite.Click += new EventHandler(this.m_menuItemSsaveAsFavorite_Click);
			// 
			// m_panelVariationItem
			// 
			this.m_panelVariationItem.Advanced3DBorder = false;
			this.m_panelVariationItem.BackColorGradient = Color.White;
			this.m_panelVariationItem.BottomBorder = false;
			this.m_panelVariationItem.Controls.Add(this.m_imageListViewVariationItems);
			this.m_panelVariationItem.Controls.Add(this.m_splitterConnectedVariation);
			this.m_panelVariationItem.Controls.Add(this.m_panelConnectedVariationItems);
			this.m_panelVariationItem.Controls.Add(this.m_panelTopVariationItemsList);
			this.m_panelVariationItem.DarkShadeColor = Color.FromArgb(168, 155, 140);
			this.m_panelVariationItem.Dock = DockStyle.Fill;
			this.m_panelVariationItem.ForeColorGradient = Color.FromArgb(233, 229, 224);
			this.m_panelVariationItem.IgnoreSkin = false;
			this.m_panelVariationItem.IsCurrent = false;
			this.m_panelVariationItem.Location = new Point(0, 0);
			this.m_panelVariationItem.Margin = new Padding(6);
			this.m_panelVariationItem.Name = "m_panelVariationItem";
			this.m_panelVariationItem.NeedPaintDeepness = false;
			this.m_panelVariationItem.Size = new Size(1636, 1276);
			this.m_panelVariationItem.TabIndex = 19;
			this.m_panelVariationItem.TopBorder = false;
			this.m_panelVariationItem.UseGradient = false;
			// 
			// m_splitterConnectedVariation
			// 
			this.m_splitterConnectedVariation.BackColor = SystemColors.ControlLight;
			this.m_splitterConnectedVariation.Dock = DockStyle.Bottom;
			this.m_splitterConnectedVariation.Location = new Point(0, 800);
			this.m_splitterConnectedVariation.Margin = new Padding(4);
			this.m_splitterConnectedVariation.Name = "m_splitterConnectedVariation";
			this.m_splitterConnectedVariation.Size = new Size(1636, 12);
			this.m_splitterConnectedVariation.TabIndex = 22;
			this.m_splitterConnectedVariation.TabStop = false;
			// 
			// m_panelConnectedVariationItems
			// 
			this.m_panelConnectedVariationItems.Controls.Add(this.m_imageListViewConnectedVariationItems);
			this.m_panelConnectedVariationItems.Controls.Add(this.m_panelInfoLabelDependentVariation);
			this.m_panelConnectedVariationItems.Dock = DockStyle.Bottom;
			this.m_panelConnectedVariationItems.Location = new Point(0, 812);
			this.m_panelConnectedVariationItems.MinimumSize = new Size(500, 56);
			this.m_panelConnectedVariationItems.Name = "m_panelConnectedVariationItems";
			this.m_panelConnectedVariationItems.Size = new Size(1636, 464);
			this.m_panelConnectedVariationItems.TabIndex = 18;
			this.m_panelConnectedVariationItems.SizeChanged += new EventHandler(this.m_panelConnectedVariationItems_SizeChanged);
			// 
			// m_imageListViewConnectedVariationItems
			// 
			this.m_imageListViewConnectedVariationItems.Alignment = ListViewAlignment.Top;
			this.m_imageListViewConnectedVariationItems.AllowColumnReorder = false;
			this.m_imageListViewConnectedVariationItems.AscendingSortedImg = null;
			this.m_imageListViewConnectedVariationItems.AutoFocusWhileDragItem = false;
			this.m_imageListViewConnectedVariationItems.BorderStyle = BorderStyle.Fixed3D;
			this.m_imageListViewConnectedVariationItems.CellSelectionColor = Color.FromArgb(235, 93, 11);
			this.m_imageListViewConnectedVariationItems.CorruptImg = null;
			this.m_imageListViewConnectedVariationItems.DescendingSortedImg = null;
			this.m_imageListViewConnectedVariationItems.Dock = DockStyle.Fill;
			this.m_imageListViewConnectedVariationItems.EditMode = true;
			this.m_imageListViewConnectedVariationItems.EnableAdvancedScrollbar = false;
			this.m_imageListViewConnectedVariationItems.FullRowSelect = true;
			this.m_imageListViewConnectedVariationItems.HideSelectionAdvanced = true;
			this.m_imageListViewConnectedVariationItems.IsLastColumnFill = true;
			this.m_imageListViewConnectedVariationItems.LabelEdit = false;
			this.m_imageListViewConnectedVariationItems.LoadingImg = null;
			this.m_imageListViewConnectedVariationItems.Location = new Point(0, 56);
			this.m_imageListViewConnectedVariationItems.Margin = new Padding(6);
			this.m_imageListViewConnectedVariationItems.MultiSelect = false;
			this.m_imageListViewConnectedVariationItems.NAImg = null;
			this.m_imageListViewConnectedVariationItems.Name = "m_imageListViewConnectedVariationItems";
			this.m_imageListViewConnectedVariationItems.OverrideZoomingOnMouseWheel = false;
			this.m_imageListViewConnectedVariationItems.RowSelectionColor = Color.FromArgb(235, 235, 235);
			this.m_imageListViewConnectedVariationItems.ShowItemText = true;
			this.m_imageListViewConnectedVariationItems.ShowProgressBar = true;
			this.m_imageListViewConnectedVariationItems.Size = new Size(1636, 408);
			this.m_imageListViewConnectedVariationItems.SizeImageOfBothMode = new Size(50, 50);
			this.m_imageListViewConnectedVariationItems.Sorted = SortOrder.Ascending;
			this.m_imageListViewConnectedVariationItems.SortedColumn = -1;
			this.m_imageListViewConnectedVariationItems.Sorting = SortOrder.Ascending;
			this.m_imageListViewConnectedVariationItems.TabIndex = 19;
			this.m_imageListViewConnectedVariationItems.ViewMode = ImageListViewMode.CustomListView;
			this.m_imageListViewConnectedVariationItems.SelectedIndexChanged += new EventHandler(this.m_imageListViewVariationItems_SelectedIndexChanged);
			// 
			// m_panelTopVariationItemsList
			// 
			this.m_panelTopVariationItemsList.Controls.Add(this.m_textBoxQuickSearchInOptions);
			this.m_panelTopVariationItemsList.Controls.Add(this.m_labelQuickSearch);
			this.m_panelTopVariationItemsList.Controls.Add(this.m_comboBoxViewMode);
			this.m_panelTopVariationItemsList.Controls.Add(this.m_labelViewMode);
			this.m_panelTopVariationItemsList.Controls.Add(this.m_buttonVariationZoomOut);
			this.m_panelTopVariationItemsList.Controls.Add(this.m_buttonVariationZoomIn);
			this.m_panelTopVariationItemsList.Dock = DockStyle.Top;
			this.m_panelTopVariationItemsList.Location = new Point(0, 0);
			this.m_panelTopVariationItemsList.Name = "m_panelTopVariationItemsList";
			this.m_panelTopVariationItemsList.Size = new Size(1636, 100);
			this.m_panelTopVariationItemsList.TabIndex = 23;
			// 
			// m_textBoxQuickSearchInOptions
			// 
			this.m_textBoxQuickSearchInOptions.BackColor = Color.FromArgb(215, 215, 215);
			this.m_textBoxQuickSearchInOptions.BackgroundImageLayout = ImageLayout.None;
			this.m_textBoxQuickSearchInOptions.Location = new Point(13, 45);
			this.m_textBoxQuickSearchInOptions.Margin = new Padding(12);
			this.m_textBoxQuickSearchInOptions.MinimumSize = new Size(200, 38);
			this.m_textBoxQuickSearchInOptions.Name = "m_textBoxQuickSearchInOptions";
			this.m_textBoxQuickSearchInOptions.Size = new Size(263, 38);
			this.m_textBoxQuickSearchInOptions.TabIndex = 46;
			// 
			// m_labelQuickSearch
			// 
			this.m_labelQuickSearch.Location = new Point(15, 9);
			this.m_labelQuickSearch.Margin = new Padding(6, 0, 6, 0);
			this.m_labelQuickSearch.Name = "m_labelQuickSearch";
			this.m_labelQuickSearch.Size = new Size(261, 31);
			this.m_labelQuickSearch.TabIndex = 47;
			this.m_labelQuickSearch.Text = "Search:";
			this.m_labelQuickSearch.TextAlign = ContentAlignment.BottomLeft;
			// 
			// m_comboBoxViewMode
			// 
			this.m_comboBoxViewMode.BackColor = Color.FromArgb(215, 215, 215);
			this.m_comboBoxViewMode.DrawMode = DrawMode.OwnerDrawVariable;
			this.m_comboBoxViewMode.DrawText = true;
			this.m_comboBoxViewMode.DropDownStyle = ComboBoxStyle.DropDownList;
			this.m_comboBoxViewMode.FlatStyle = FlatStyle.Flat;
			this.m_comboBoxViewMode.Font = new Font("Microsoft Sans Serif", 8.25f);
			this.m_comboBoxViewMode.FormattingEnabled = true;
			this.m_comboBoxViewMode.ItemImageShift = 0;
			this.m_comboBoxViewMode.ItemTextShift = 0f;
			this.m_comboBoxViewMode.Location = new Point(297, 49);
			this.m_comboBoxViewMode.Margin = new Padding(4);
			this.m_comboBoxViewMode.Name = "m_comboBoxViewMode";
			this.m_comboBoxViewMode.Size = new Size(224, 33);
			this.m_comboBoxViewMode.TabIndex = 18;
			this.m_comboBoxViewMode.SelectedIndexChanged += new EventHandler(this.m_comboBoxViewMode_SelectedIndexChanged);
			// 
			// m_labelViewMode
			// 
			this.m_labelViewMode.Location = new Point(297, 4);
			this.m_labelViewMode.Margin = new Padding(4, 0, 4, 0);
			this.m_labelViewMode.Name = "m_labelViewMode";
			this.m_labelViewMode.Size = new Size(216, 44);
			this.m_labelViewMode.TabIndex = 17;
			this.m_labelViewMode.Text = "View :";
			this.m_labelViewMode.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// m_splitter
			// 
			this.m_splitter.BackColor = SystemColors.ButtonShadow;
			this.m_splitter.Location = new Point(862, 0);
			this.m_splitter.Margin = new Padding(6);
			this.m_splitter.Name = "m_splitter";
			this.m_splitter.Size = new Size(12, 1442);
			this.m_splitter.TabIndex = 20;
			this.m_splitter.TabStop = false;
			// 
			// m_panelMain
			// 
			this.m_panelMain.Controls.Add(this.m_tabControlVariationItems);
			this.m_panelMain.Controls.Add(this.m_panelBottom);
			this.m_panelMain.Dock = DockStyle.Fill;
			this.m_panelMain.Location = new Point(874, 0);
			this.m_panelMain.Margin = new Padding(4);
			this.m_panelMain.Name = "m_panelMain";
			this.m_panelMain.Size = new Size(1644, 1442);
			this.m_panelMain.TabIndex = 21;
			// 
			// m_tabControlVariationItems
			// 
			this.m_tabControlVariationItems.ActiveBackgroundColor = Color.FromArgb(250, 250, 250);
			this.m_tabControlVariationItems.BackColorGradient = Color.Silver;
			this.m_tabControlVariationItems.BackColorGradientSelected = Color.LightGray;
			this.m_tabControlVariationItems.BoldFont = true;
			this.m_tabControlVariationItems.ControlColor = Color.FromArgb(250, 250, 250);
			this.m_tabControlVariationItems.Controls.Add(this.m_tabPageVariationItems);
			this.m_tabControlVariationItems.Controls.Add(this.m_tabPageFavorites);
			this.m_tabControlVariationItems.Controls.Add(this.m_tabPageStylingLanding);
			this.m_tabControlVariationItems.Dock = DockStyle.Fill;
			this.m_tabControlVariationItems.DrawMode = TabDrawMode.OwnerDrawFixed;
			this.m_tabControlVariationItems.DrawTabItemButton = true;
			this.m_tabControlVariationItems.ForeColorGradient = Color.FromArgb(233, 229, 224);
			this.m_tabControlVariationItems.ForeColorGradientSelected = Color.FromArgb(180, 180, 180);
			this.m_tabControlVariationItems.HotTrack = true;
			this.m_tabControlVariationItems.ItemSize = new Size(160, 36);
			this.m_tabControlVariationItems.LeftActiveLine = false;
			this.m_tabControlVariationItems.LeftBorder = false;
			this.m_tabControlVariationItems.LineActiveStatusColor = Color.FromArgb(235, 93, 11);
			this.m_tabControlVariationItems.LineStatusColor = Color.FromArgb(213, 213, 213);
			this.m_tabControlVariationItems.Location = new Point(0, 0);
			this.m_tabControlVariationItems.Margin = new Padding(0);
			this.m_tabControlVariationItems.MouseOverBackgroundColor = Color.FromArgb(222, 222, 222);
			this.m_tabControlVariationItems.MouseOverLineStatusColor = Color.FromArgb(178, 178, 178);
			this.m_tabControlVariationItems.Multiline = true;
			this.m_tabControlVariationItems.Name = "m_tabControlVariationItems";
			this.m_tabControlVariationItems.Padding = new Point(6, 8);
			this.m_tabControlVariationItems.SelectedIndex = 0;
			this.m_tabControlVariationItems.Size = new Size(1644, 1320);
			this.m_tabControlVariationItems.SizeMode = TabSizeMode.Fixed;
			this.m_tabControlVariationItems.Style = AdvancedTabControlStyle.Default;
			this.m_tabControlVariationItems.TabButtonBackColor = Color.FromArgb(235, 235, 235);
			this.m_tabControlVariationItems.TabIndex = 22;
			this.m_tabControlVariationItems.TextColor = Color.FromArgb(0, 0, 0);
			this.m_tabControlVariationItems.SelectedIndexChanged += new EventHandler(this.m_tabControlVariationItems_SelectedIndexChanged);
			// 
			// m_tabPageVariationItems
			// 
			this.m_tabPageVariationItems.BackColor = SystemColors.ActiveBorder;
			this.m_tabPageVariationItems.Controls.Add(this.m_panelVariationItem);
			this.m_tabPageVariationItems.Location = new Point(4, 40);
			this.m_tabPageVariationItems.Margin = new Padding(0);
			this.m_tabPageVariationItems.Name = "m_tabPageVariationItems";
			this.m_tabPageVariationItems.Size = new Size(1636, 1276);
			this.m_tabPageVariationItems.TabIndex = 2;
			this.m_tabPageVariationItems.Text = "Variation Items";
			// 
			// m_tabPageFavorites
			// 
			this.m_tabPageFavorites.Controls.Add(this.m_imageListViewFavorites);
			this.m_tabPageFavorites.Controls.Add(this.m_panelTopFavorites);
			this.m_tabPageFavorites.Location = new Point(4, 40);
			this.m_tabPageFavorites.Name = "m_tabPageFavorites";
			this.m_tabPageFavorites.Size = new Size(1636, 1276);
			this.m_tabPageFavorites.TabIndex = 3;
			this.m_tabPageFavorites.Text = "Favorites";
			this.m_tabPageFavorites.UseVisualStyleBackColor = true;
			// 
			// m_imageListViewFavorites
			// 
			this.m_imageListViewFavorites.Alignment = ListViewAlignment.Top;
			this.m_imageListViewFavorites.AllowColumnReorder = false;
			this.m_imageListViewFavorites.AscendingSortedImg = null;
			this.m_imageListViewFavorites.AutoFocusWhileDragItem = false;
			this.m_imageListViewFavorites.BorderStyle = BorderStyle.Fixed3D;
			this.m_imageListViewFavorites.CellSelectionColor = Color.FromArgb(235, 93, 11);
			this.m_imageListViewFavorites.ContextMenuStrip = this.m_contextMenuOperations;
			this.m_imageListViewFavorites.CorruptImg = null;
			this.m_imageListViewFavorites.DescendingSortedImg = null;
			this.m_imageListViewFavorites.Dock = DockStyle.Fill;
			this.m_imageListViewFavorites.EditMode = true;
			this.m_imageListViewFavorites.EnableAdvancedScrollbar = false;
			this.m_imageListViewFavorites.FullRowSelect = true;
			this.m_imageListViewFavorites.HideSelectionAdvanced = true;
			this.m_imageListViewFavorites.IsLastColumnFill = true;
			this.m_imageListViewFavorites.LabelEdit = false;
			this.m_imageListViewFavorites.LoadingImg = null;
			this.m_imageListViewFavorites.Location = new Point(0, 100);
			this.m_imageListViewFavorites.Margin = new Padding(6);
			this.m_imageListViewFavorites.MultiSelect = false;
			this.m_imageListViewFavorites.NAImg = null;
			this.m_imageListViewFavorites.Name = "m_imageListViewFavorites";
			this.m_imageListViewFavorites.OverrideZoomingOnMouseWheel = false;
			this.m_imageListViewFavorites.RowSelectionColor = Color.FromArgb(235, 235, 235);
			this.m_imageListViewFavorites.ShowItemText = true;
			this.m_imageListViewFavorites.ShowProgressBar = true;
			this.m_imageListViewFavorites.Size = new Size(1636, 1176);
			this.m_imageListViewFavorites.SizeImageOfBothMode = new Size(50, 50);
			this.m_imageListViewFavorites.Sorted = SortOrder.Ascending;
			this.m_imageListViewFavorites.SortedColumn = -1;
			this.m_imageListViewFavorites.Sorting = SortOrder.Ascending;
			this.m_imageListViewFavorites.TabIndex = 18;
			this.m_imageListViewFavorites.ViewMode = ImageListViewMode.CustomListView;
			this.m_imageListViewFavorites.SelectedIndexChanged += new EventHandler(this.m_imageListViewFavorites_SelectedIndexChanged);
			// 
			// m_panelTopFavorites
			// 
			this.m_panelTopFavorites.Controls.Add(this.m_comboBoxFavoritesLocationTypes);
			this.m_panelTopFavorites.Controls.Add(this.m_labelFavoritesType);
			this.m_panelTopFavorites.Controls.Add(this.m_buttonZoomOut);
			this.m_panelTopFavorites.Controls.Add(this.m_buttonZoomIn);
			this.m_panelTopFavorites.Controls.Add(this.m_comboBoxViewModeFavorites);
			this.m_panelTopFavorites.Controls.Add(this.m_labelFavoriteViewMode);
			this.m_panelTopFavorites.Controls.Add(this.m_comboBoxProgramStyle);
			this.m_panelTopFavorites.Controls.Add(this.m_labelProgrammStyle);
			this.m_panelTopFavorites.Dock = DockStyle.Top;
			this.m_panelTopFavorites.Location = new Point(0, 0);
			this.m_panelTopFavorites.Name = "m_panelTopFavorites";
			this.m_panelTopFavorites.Size = new Size(1636, 100);
			this.m_panelTopFavorites.TabIndex = 0;
			// 
			// m_comboBoxFavoritesLocationTypes
			// 
			this.m_comboBoxFavoritesLocationTypes.BackColor = Color.FromArgb(215, 215, 215);
			this.m_comboBoxFavoritesLocationTypes.DrawMode = DrawMode.OwnerDrawVariable;
			this.m_comboBoxFavoritesLocationTypes.DrawText = true;
			this.m_comboBoxFavoritesLocationTypes.DropDownHeight = 800;
			this.m_comboBoxFavoritesLocationTypes.DropDownStyle = ComboBoxStyle.DropDownList;
			this.m_comboBoxFavoritesLocationTypes.FlatStyle = FlatStyle.Flat;
			this.m_comboBoxFavoritesLocationTypes.Font = new Font("Microsoft Sans Serif", 8.25f);
			this.m_comboBoxFavoritesLocationTypes.FormattingEnabled = true;
			this.m_comboBoxFavoritesLocationTypes.IntegralHeight = false;
			this.m_comboBoxFavoritesLocationTypes.ItemImageShift = 0;
			this.m_comboBoxFavoritesLocationTypes.ItemTextShift = 0f;
			this.m_comboBoxFavoritesLocationTypes.Location = new Point(568, 52);
			this.m_comboBoxFavoritesLocationTypes.Margin = new Padding(4);
			this.m_comboBoxFavoritesLocationTypes.MaxDropDownItems = 30;
			this.m_comboBoxFavoritesLocationTypes.Name = "m_comboBoxFavoritesLocationTypes";
			this.m_comboBoxFavoritesLocationTypes.Size = new Size(356, 33);
			this.m_comboBoxFavoritesLocationTypes.TabIndex = 27;
			this.m_comboBoxFavoritesLocationTypes.SelectedIndexChanged += new EventHandler(this.m_comboBoxFavoritesLocationTypes_SelectedIndexChanged);
			// 
			// m_labelFavoritesType
			// 
			this.m_labelFavoritesType.Location = new Point(563, 9);
			this.m_labelFavoritesType.Margin = new Padding(4, 0, 4, 0);
			this.m_labelFavoritesType.Name = "m_labelFavoritesType";
			this.m_labelFavoritesType.Size = new Size(284, 39);
			this.m_labelFavoritesType.TabIndex = 26;
			this.m_labelFavoritesType.Text = "Type:";
			this.m_labelFavoritesType.TextAlign = ContentAlignment.BottomLeft;
			// 
			// m_comboBoxViewModeFavorites
			// 
			this.m_comboBoxViewModeFavorites.BackColor = Color.FromArgb(215, 215, 215);
			this.m_comboBoxViewModeFavorites.DrawMode = DrawMode.OwnerDrawVariable;
			this.m_comboBoxViewModeFavorites.DrawText = true;
			this.m_comboBoxViewModeFavorites.DropDownStyle = ComboBoxStyle.DropDownList;
			this.m_comboBoxViewModeFavorites.FlatStyle = FlatStyle.Flat;
			this.m_comboBoxViewModeFavorites.Font = new Font("Microsoft Sans Serif", 8.25f);
			this.m_comboBoxViewModeFavorites.FormattingEnabled = true;
			this.m_comboBoxViewModeFavorites.ItemImageShift = 0;
			this.m_comboBoxViewModeFavorites.ItemTextShift = 0f;
			this.m_comboBoxViewModeFavorites.Location = new Point(21, 52);
			this.m_comboBoxViewModeFavorites.Margin = new Padding(4);
			this.m_comboBoxViewModeFavorites.Name = "m_comboBoxViewModeFavorites";
			this.m_comboBoxViewModeFavorites.Size = new Size(224, 33);
			this.m_comboBoxViewModeFavorites.TabIndex = 22;
			this.m_comboBoxViewModeFavorites.SelectedIndexChanged += new EventHandler(this.m_comboBoxViewModeFavorites_SelectedIndexChanged);
			// 
			// m_labelFavoriteViewMode
			// 
			this.m_labelFavoriteViewMode.Location = new Point(16, 22);
			this.m_labelFavoriteViewMode.Margin = new Padding(4, 0, 4, 0);
			this.m_labelFavoriteViewMode.Name = "m_labelFavoriteViewMode";
			this.m_labelFavoriteViewMode.Size = new Size(229, 26);
			this.m_labelFavoriteViewMode.TabIndex = 21;
			this.m_labelFavoriteViewMode.Text = "View :";
			this.m_labelFavoriteViewMode.TextAlign = ContentAlignment.BottomLeft;
			// 
			// m_comboBoxProgramStyle
			// 
			this.m_comboBoxProgramStyle.BackColor = Color.FromArgb(215, 215, 215);
			this.m_comboBoxProgramStyle.DrawMode = DrawMode.OwnerDrawVariable;
			this.m_comboBoxProgramStyle.DrawText = true;
			this.m_comboBoxProgramStyle.DropDownHeight = 800;
			this.m_comboBoxProgramStyle.DropDownStyle = ComboBoxStyle.DropDownList;
			this.m_comboBoxProgramStyle.FlatStyle = FlatStyle.Flat;
			this.m_comboBoxProgramStyle.Font = new Font("Microsoft Sans Serif", 8.25f);
			this.m_comboBoxProgramStyle.FormattingEnabled = true;
			this.m_comboBoxProgramStyle.IntegralHeight = false;
			this.m_comboBoxProgramStyle.ItemImageShift = 0;
			this.m_comboBoxProgramStyle.ItemTextShift = 0f;
			this.m_comboBoxProgramStyle.Location = new Point(269, 52);
			this.m_comboBoxProgramStyle.Margin = new Padding(4);
			this.m_comboBoxProgramStyle.MaxDropDownItems = 30;
			this.m_comboBoxProgramStyle.Name = "m_comboBoxProgramStyle";
			this.m_comboBoxProgramStyle.Size = new Size(279, 33);
			this.m_comboBoxProgramStyle.TabIndex = 20;
			this.m_comboBoxProgramStyle.SelectedIndexChanged += new EventHandler(this.m_programmStyleImageListView_SelectedIndexChanged);
			// 
			// m_labelProgrammStyle
			// 
			this.m_labelProgrammStyle.Location = new Point(264, 9);
			this.m_labelProgrammStyle.Margin = new Padding(4, 0, 4, 0);
			this.m_labelProgrammStyle.Name = "m_labelProgrammStyle";
			this.m_labelProgrammStyle.Size = new Size(284, 39);
			this.m_labelProgrammStyle.TabIndex = 19;
			this.m_labelProgrammStyle.Text = "Program :";
			this.m_labelProgrammStyle.TextAlign = ContentAlignment.BottomLeft;
			// 
			// m_tabPageStylingLanding
			// 
			this.m_tabPageStylingLanding.Controls.Add(this.m_favoritesControl);
			this.m_tabPageStylingLanding.Location = new Point(4, 40);
			this.m_tabPageStylingLanding.Name = "m_tabPageStylingLanding";
			this.m_tabPageStylingLanding.Size = new Size(1636, 1276);
			this.m_tabPageStylingLanding.TabIndex = 4;
			this.m_tabPageStylingLanding.Text = "Styling";
			this.m_tabPageStylingLanding.UseVisualStyleBackColor = true;
			// 
			// m_favoritesControl
			// 
			this.m_favoritesControl.Dock = DockStyle.Fill;
			this.m_favoritesControl.Location = new Point(0, 0);
			this.m_favoritesControl.Margin = new Padding(6);
			this.m_favoritesControl.Name = "m_idmKitchenStylingLandingControl";
			this.m_favoritesControl.Size = new Size(1636, 1276);
			this.m_favoritesControl.TabIndex = 0;
			// 
			// m_panelBottom
			// 
			this.m_panelBottom.Controls.Add(this.m_checkBoxFilteredVariants);
			this.m_panelBottom.Controls.Add(this.m_buttonApply);
			this.m_panelBottom.Controls.Add(this.m_buttonCancel);
			this.m_panelBottom.Controls.Add(this.m_buttonOk);
			this.m_panelBottom.Dock = DockStyle.Bottom;
			this.m_panelBottom.Location = new Point(0, 1320);
			this.m_panelBottom.Margin = new Padding(2);
			this.m_panelBottom.Name = "m_panelBottom";
			this.m_panelBottom.Size = new Size(1644, 122);
			this.m_panelBottom.TabIndex = 25;
			// 
			// m_checkBoxFilteredVariants
			// 
			this.m_checkBoxFilteredVariants.AutoSize = true;
			this.m_checkBoxFilteredVariants.Checked = true;
			this.m_checkBoxFilteredVariants.CheckState = CheckState.Checked;
			this.m_checkBoxFilteredVariants.Location = new Point(34, 50);
			this.m_checkBoxFilteredVariants.Name = "m_checkBoxFilteredVariants";
			this.m_checkBoxFilteredVariants.Size = new Size(198, 29);
			this.m_checkBoxFilteredVariants.TabIndex = 6;
			this.m_checkBoxFilteredVariants.Text = "Filtered variants";
			this.m_checkBoxFilteredVariants.UseVisualStyleBackColor = true;
			this.m_checkBoxFilteredVariants.CheckedChanged += new EventHandler(this.m_checkBoxFilteredVariants_CheckedChanged);
			// 
			// m_buttonApply
			// 
			this.m_buttonApply.ActiveTextColor = false;
			this.m_buttonApply.AdvancedMode = false;
			this.m_buttonApply.AutoCheck = false;
			this.m_buttonApply.AutoScaleIcon = false;
			this.m_buttonApply.BackColor = Color.Transparent;
			this.m_buttonApply.BackColorGradient = Color.White;
			this.m_buttonApply.BackgroundImageLayout = ImageLayout.Stretch;
			this.m_buttonApply.BorderStyleLeft = BorderStyles.None;
			this.m_buttonApply.BorderStyleRight = BorderStyles.None;
			this.m_buttonApply.BottomColorGradient = Color.Empty;
			this.m_buttonApply.Checked = false;
			this.m_buttonApply.DarkShadeColor = Color.FromArgb(168, 155, 140);
			this.m_buttonApply.Description = "";
			this.m_buttonApply.DisabledIcon = null;
			this.m_buttonApply.Dock = DockStyle.Right;
			this.m_buttonApply.ForeColorGradient = Color.FromArgb(168, 155, 140);
			this.m_buttonApply.Icon = null;
			this.m_buttonApply.IconMouseDown = null;
			this.m_buttonApply.IconMouseOver = null;
			this.m_buttonApply.Id = null;
			this.m_buttonApply.IgnoreSkin = false;
			this.m_buttonApply.ImageAlign = ContentAlignment.MiddleLeft;
			this.m_buttonApply.Location = new Point(1160, 0);
			this.m_buttonApply.Margin = new Padding(6);
			this.m_buttonApply.Name = "m_buttonApply";
			this.m_buttonApply.OneLine = false;
			this.m_buttonApply.Orientation = Orientation.Horizontal;
			this.m_buttonApply.ShowDialogIndicator = false;
			this.m_buttonApply.ShowMenuIndicator = false;
			this.m_buttonApply.ShowSettingsIndicator = false;
			this.m_buttonApply.Size = new Size(196, 122);
			this.m_buttonApply.Style = ButtonStyles.Normal;
			this.m_buttonApply.TabIndex = 5;
			this.m_buttonApply.Text = "Apply";
			this.m_buttonApply.TextAlign = ContentAlignment.BottomCenter;
			this.m_buttonApply.TextAntiAlias = false;
			this.m_buttonApply.TextOffset = 0;
			this.m_buttonApply.UseOverline = false;
			this.m_buttonApply.UseRightLine = false;
			this.m_buttonApply.UseVisualStyleBackColor = false;
			this.m_buttonApply.Click += new EventHandler(this.m_buttonApply_Click);
			// 
			// m_buttonCancel
			// 
			this.m_buttonCancel.ActiveTextColor = false;
			this.m_buttonCancel.AdvancedMode = false;
			this.m_buttonCancel.AutoCheck = false;
			this.m_buttonCancel.AutoScaleIcon = false;
			this.m_buttonCancel.BackColor = Color.Transparent;
			this.m_buttonCancel.BackColorGradient = Color.White;
			this.m_buttonCancel.BackgroundImageLayout = ImageLayout.Stretch;
			this.m_buttonCancel.BorderStyleLeft = BorderStyles.None;
			this.m_buttonCancel.BorderStyleRight = BorderStyles.None;
			this.m_buttonCancel.BottomColorGradient = Color.Empty;
			this.m_buttonCancel.Checked = false;
			this.m_buttonCancel.DarkShadeColor = Color.FromArgb(168, 155, 140);
			this.m_buttonCancel.Description = "";
			this.m_buttonCancel.DialogResult = DialogResult.Cancel;
			this.m_buttonCancel.DisabledIcon = null;
			this.m_buttonCancel.Dock = DockStyle.Right;
			this.m_buttonCancel.ForeColorGradient = Color.FromArgb(168, 155, 140);
			this.m_buttonCancel.Icon = null;
			this.m_buttonCancel.IconMouseDown = null;
			this.m_buttonCancel.IconMouseOver = null;
			this.m_buttonCancel.Id = null;
			this.m_buttonCancel.IgnoreSkin = false;
			this.m_buttonCancel.ImageAlign = ContentAlignment.MiddleLeft;
			this.m_buttonCancel.Location = new Point(1356, 0);
			this.m_buttonCancel.Margin = new Padding(6);
			this.m_buttonCancel.Name = "m_buttonCancel";
			this.m_buttonCancel.OneLine = false;
			this.m_buttonCancel.Orientation = Orientation.Horizontal;
			this.m_buttonCancel.ShowDialogIndicator = false;
			this.m_buttonCancel.ShowMenuIndicator = false;
			this.m_buttonCancel.ShowSettingsIndicator = false;
			this.m_buttonCancel.Size = new Size(144, 122);
			this.m_buttonCancel.Style = ButtonStyles.Normal;
			this.m_buttonCancel.TabIndex = 4;
			this.m_buttonCancel.Text = "Cancel";
			this.m_buttonCancel.TextAlign = ContentAlignment.BottomCenter;
			this.m_buttonCancel.TextAntiAlias = false;
			this.m_buttonCancel.TextOffset = 0;
			this.m_buttonCancel.UseOverline = false;
			this.m_buttonCancel.UseRightLine = false;
			this.m_buttonCancel.UseVisualStyleBackColor = false;
			this.m_buttonCancel.Click += new EventHandler(this.m_buttonCancel_Click);
			// 
			// m_buttonOk
			// 
			this.m_buttonOk.ActiveTextColor = false;
			this.m_buttonOk.AdvancedMode = false;
			this.m_buttonOk.AutoCheck = false;
			this.m_buttonOk.AutoScaleIcon = false;
			this.m_buttonOk.BackColor = Color.Transparent;
			this.m_buttonOk.BackColorGradient = Color.White;
			this.m_buttonOk.BackgroundImageLayout = ImageLayout.Stretch;
			this.m_buttonOk.BorderStyleLeft = BorderStyles.None;
			this.m_buttonOk.BorderStyleRight = BorderStyles.None;
			this.m_buttonOk.BottomColorGradient = Color.Empty;
			this.m_buttonOk.Checked = false;
			this.m_buttonOk.DarkShadeColor = Color.FromArgb(168, 155, 140);
			this.m_buttonOk.Description = "";
			this.m_buttonOk.DialogResult = DialogResult.OK;
			this.m_buttonOk.DisabledIcon = null;
			this.m_buttonOk.Dock = DockStyle.Right;
			this.m_buttonOk.ForeColorGradient = Color.FromArgb(168, 155, 140);
			this.m_buttonOk.Icon = null;
			this.m_buttonOk.IconMouseDown = null;
			this.m_buttonOk.IconMouseOver = null;
			this.m_buttonOk.Id = null;
			this.m_buttonOk.IgnoreSkin = false;
			this.m_buttonOk.ImageAlign = ContentAlignment.MiddleLeft;
			this.m_buttonOk.Location = new Point(1500, 0);
			this.m_buttonOk.Margin = new Padding(6);
			this.m_buttonOk.Name = "m_buttonOk";
			this.m_buttonOk.OneLine = false;
			this.m_buttonOk.Orientation = Orientation.Horizontal;
			this.m_buttonOk.ShowDialogIndicator = false;
			this.m_buttonOk.ShowMenuIndicator = false;
			this.m_buttonOk.ShowSettingsIndicator = false;
			this.m_buttonOk.Size = new Size(144, 122);
			this.m_buttonOk.Style = ButtonStyles.Normal;
			this.m_buttonOk.TabIndex = 3;
			this.m_buttonOk.Text = "OK";
			this.m_buttonOk.TextAlign = ContentAlignment.BottomCenter;
			this.m_buttonOk.TextAntiAlias = false;
			this.m_buttonOk.TextOffset = 0;
			this.m_buttonOk.UseOverline = false;
			this.m_buttonOk.UseRightLine = false;
			this.m_buttonOk.UseVisualStyleBackColor = false;
			this.m_buttonOk.Click += new EventHandler(this.m_buttonOk_Click);
			// 
			// saveFileDialog1
			// 
			this.saveFileDialog1.Filter = "Kitchen Styling Files *.kstyling|*.kstyling;";
			// 
			// KitchenVariationsControl
			// 
			this.AutoScaleDimensions = new SizeF(12f, 25f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.m_panelMain);
			this.Controls.Add(this.m_splitter);
			this.Controls.Add(this.m_leftPanel);
			this.Margin = new Padding(6);
			this.Name = "IDMKitchentVariationsControl";
			this.Size = new Size(2518, 1442);
			this.SizeChanged += new EventHandler(this.m_leftPanel_SizeChanged);
			this.m_leftPanel.ResumeLayout(false);
			this.m_panelTopLeft.ResumeLayout(false);
			this.m_panelObject3DPreview.ResumeLayout(false);
			this.m_panelBottomFeatureMode.ResumeLayout(false);
			this.m_panelInfoLabelDependentVariation.ResumeLayout(false);
			this.m_contextMenuOperations.ResumeLayout(false);
			this.m_panelVariationItem.ResumeLayout(false);
			this.m_panelConnectedVariationItems.ResumeLayout(false);
			this.m_panelTopVariationItemsList.ResumeLayout(false);
			this.m_panelMain.ResumeLayout(false);
			this.m_tabControlVariationItems.ResumeLayout(false);
			this.m_tabPageVariationItems.ResumeLayout(false);
			this.m_tabPageFavorites.ResumeLayout(false);
			this.m_panelTopFavorites.ResumeLayout(false);
			this.m_tabPageStylingLanding.ResumeLayout(false);
			this.m_panelBottom.ResumeLayout(false);
			this.m_panelBottom.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
