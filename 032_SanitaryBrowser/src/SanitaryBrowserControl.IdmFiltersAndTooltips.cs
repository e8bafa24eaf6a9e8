/*
 * Builds the IDM filter drop-downs, applies the chosen filters to the sanitary object list, and
 * drives the hover tooltip panel. SanitaryOptionCollector is refreshed from the objects on show
 * when the IDM controls are switched on. Each drop-down handler refills its combo from that
 * collector when it opens. A change in any filter combo runs ApplyObjectFilters.
 * ApplyObjectFilters rebuilds SanitaryObjectsToShow from SanitaryObjects in three stages: the IDM
 * option, the key filters, then the size ranges. The isInitialized flag is shared state: while it
 * is false, filter changes are ignored. The tooltip path runs through hover, then hoverTimer, then
 * ShowAt, and HideTooltip stops the timer again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Globalization;
using System.Xml.Linq;
using Priteza.ElneNo;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Framework;
using Priteza.Framework.DB.IDM;
using static Priteza.Framework.Get;
using Priteza.Framework.Sanitary;
using Priteza.Framework.Sanitary.IDM.Helpers;
using Priteza.Framework.Sanitary.IDM.Variation;
using Priteza.Framework.Skin.Controls;
using Priteza.Datamodel.Priteza.Datamodel.Sanitary;
using WPFControls.ObjectTypesViewer;
using Priteza.Framework.Util;

namespace SanitaryBrowser
{
	public partial class SanitaryBrowserControl : UserControl
	{
		/// <summary>
		/// Rebuilds the oversize range choices from objects that already pass the closet depth and
		/// width selections. The source list is copied, so the filtering never changes
		/// sourceObjects or SanitaryObjectsToShow. If no objects are left, it returns with the
		/// height combo empty and its visibility unchanged.
		/// </summary>
		private void UpdateSizeRangeChoices(SanitarySubCategory subCategory, SanitaryObjectSizeRange selectedRange = null, List<ISanitary> sourceObjects = null)
		{
			heightRangeComboBox.Text = string.Empty;
			heightRangeComboBox.Items.Clear();
			SanitaryObjectSizeRange closetWidth = this.filteredRangeComboBox.SelectedItem as SanitaryObjectSizeRange;
			SanitaryObjectSizeRange closetDepth = this.firstSizeComboBox.SelectedItem as SanitaryObjectSizeRange;
			List<ISanitary> sanitaryObjects = new List<ISanitary>(sourceObjects ?? this.SanitaryObjectsToShow);

			if (sanitaryObjects.Count == 0)
			{
				return;
			}

			if (closetDepth != null)
			{
				// Depth is narrowed before width, the same order ApplyObjectFilters uses.
				sanitaryObjects = SanitaryObjectSizeRange.FilterBySize(sanitaryObjects, closetDepth, SanitarySizeTypes.CLOSET_DEPTH);
			}

			if (closetWidth != null)
			{
				sanitaryObjects = SanitaryObjectSizeRange.FilterBySize(sanitaryObjects, closetWidth, SanitarySizeTypes.CLOSET_WIDTH);
			}

			this.heightRangeComboBox.Visible = true;
			// The ranges are computed from the narrowed list, so they only cover objects that
			// match the current depth and width.
			this.heightSizeRanges = SanitarySizeHelper.Instance.GetSizeRanges(sanitaryObjects, SanitarySizeTypes.OVERSIZE, selectedRange);

			if (selectedRange != null)
			{
				// Only the preselected range is put into the combo here, so the user's selection
				// survives the clear at the top.
				this.heightRangeComboBox.Items.Add(selectedRange);
				this.SelectMatchingSizeRange(this.heightRangeComboBox, selectedRange, false);
			}
		}

		/// <summary>
		/// Finds the item whose MinValue and MaxValue both equal those of range, and selects it.
		/// Items are compared by their bounds, so a separately built range with equal bounds also
		/// matches. With keepInitialized false, isInitialized is cleared before SelectedIndex
		/// changes. Any handler that checks the flag, such as OnFilterComboChanged, then returns
		/// early for that change. The flag is set back to true after the selection either way. If
		/// nothing matches, the selection and the flag are left as they were.
		/// </summary>
		private void SelectMatchingSizeRange(ComboBoxEx comboBox, SanitaryObjectSizeRange range, bool keepInitialized = false)
		{
			foreach (var item in comboBox.Items)
			{
				var sanitaryObjectsSizeRange = item as SanitaryObjectSizeRange;

				if (sanitaryObjectsSizeRange.MaxValue == range.MaxValue && sanitaryObjectsSizeRange.MinValue == range.MinValue)
				{
					if (!keepInitialized)
					{
						this.isInitialized = false;
					}

					comboBox.SelectedIndex = comboBox.Items.IndexOf(item);
					this.isInitialized = true;
					break;
				}
			}
		}

		public bool IsIdmSelected { get; set; }

		/// <summary>
		/// An empty object list gives no first element to inspect, so it falls back to the
		/// externally set IsIdmSelected. Otherwise the first object's database type decides for the
		/// whole list.
		/// </summary>
		private bool IsIdmDatabaseActive()
		{
			if (this.SanitaryObjects.Count == 0)
			{
				return this.IsIdmSelected;
			}

			return this.SanitaryObjects[0].DatabaseType == SanitaryDatabaseTypes.IDM;
		}

		public bool IDMIntegrationMode { get; set; }

		private void UpdateIdmControlVisibility()
		{
			// The developer filters need an active IDM database and, in addition, either developer
			// mode or IDM integration mode.
			bool devOptionVisibility = this.IsIdmDatabaseActive() && (PritezaSettings.CurrentUserSettings.DevelopersMode || this.IDMIntegrationMode);
			bool idmVisibility = this.IsIdmDatabaseActive();

			// Visibility and location changes are batched inside Suspend/ResumeLayout, so the
			// panel lays out once instead of once per change.
			this.contentPanel.SuspendLayout();

			this.filterComboBox.Visible = idmVisibility;
			this.idmFilterCombo1.Visible = idmVisibility;
			this.idmFilterCombo7.Visible = idmVisibility;
			this.depthComboBox.Visible = idmVisibility;

			this.idmFilterCombo2.Visible = devOptionVisibility;
			this.idmFilterCombo3.Visible = devOptionVisibility;
			this.idmFilterCombo4.Visible = devOptionVisibility;
			this.filterSubCategoryComboBox.Visible = devOptionVisibility;
			this.databaseComboBox.Visible = devOptionVisibility;

			bool thumbVisibility = idmVisibility;
			// The filter button stays hidden in thumbnail view even when the IDM database is
			// active.
			if ((viewModeComboBox.SelectedItem?.ToString() == DrametroResourceStrings.THUMBNAILS))
			{
				thumbVisibility = false; ;
			}

			this.filterButton.Visible = thumbVisibility;
			// The generic object type combos and the IDM filters show in opposite states, so
			// exactly one set is visible.
			this.objectTypeComboBox.Visible = !idmVisibility;
			this.objectTypeCombo.Visible = !idmVisibility;

			if (idmVisibility)
			{
				// Under IDM the toolbar sits after the search box plus a DPI-compensated gap of
				// 10; otherwise it follows objectTypeCombo directly.
				this.toolbarPanel.Location = new Point(this.searchBox.Location.X + this.searchBox.Width + DpiCompensateHelper.CompensateDpi(10), 0);
			}
			else
			{
				this.toolbarPanel.Location = new Point(this.objectTypeCombo.Location.X + this.objectTypeCombo.Width, 0);
			}

			this.contentPanel.ResumeLayout(false);

			if (idmVisibility)
			{
				// Emptying the combos and refreshing the collector from the current objects means
				// each drop-down is rebuilt from fresh options the next time it opens.
				this.ClearIdmComboBoxes();
				SanitaryOptionCollector.Refresh(this.SanitaryObjectsToShow);
			}
		}

		/// <summary>
		/// Resets text and items of every IDM filter combo, which also drops any selection, so
		/// ApplyObjectFilters afterwards sees no key filter.
		/// </summary>
		private void ClearIdmComboBoxes()
		{
			this.depthComboBox.Text = string.Empty;
			this.depthComboBox.Items.Clear();

			this.idmFilterCombo7.Text = string.Empty;
			this.idmFilterCombo7.Items.Clear();

			this.idmFilterCombo1.Text = string.Empty;
			this.idmFilterCombo1.Items.Clear();
			this.databaseComboBox.Text = string.Empty;
			this.databaseComboBox.Items.Clear();
			this.filterSubCategoryComboBox.Text = string.Empty;
			this.filterSubCategoryComboBox.Items.Clear();

			this.idmFilterCombo4.Text = string.Empty;
			this.idmFilterCombo4.Items.Clear();
			this.idmFilterCombo3.Text = string.Empty;
			this.idmFilterCombo3.Items.Clear();
			this.idmFilterCombo2.Text = string.Empty;
			this.idmFilterCombo2.Items.Clear();

			this.filterComboBox.Text = string.Empty;
			this.filterComboBox.Items.Clear();
		}

		/// <summary>
		/// The option list is sorted by display text before ALL_TYPES is inserted at index 0, so
		/// the "all" entry stays first whatever the sort gives. With no collected options, it
		/// returns without touching e. The combo then opens with its existing items.
		/// </summary>
		private void OnIdmOptionDropDown(object sender, HandledEventArgs e)
		{
			if (SanitaryOptionCollector.Options == null)
			{
				return;
			}

			var items = new List<object>();

			foreach (var option in SanitaryOptionCollector.Options)
			{
				items.Add(new FilterItem(option.OptionKey, option.Name, option));
			}

			items.Sort((x, y) => string.Compare(x.ToString(), y.ToString()));

			items.Insert(0, DrametroResourceStrings.ALL_TYPES);

			// Only when RefillComboBox reports true is the event marked handled and the list
			// opened by hand.
			if (this.RefillComboBox(this.filterComboBox, items))
			{
				e.Handled = true;
				this.filterComboBox.DropDownCombobox();
			}
		}

		/// <summary>
		/// Same refill pattern as OnIdmOptionDropDown, but ALL_TYPES is added first and the type
		/// keys keep the collector's order.
		/// </summary>
		private void OnTypeKeyDropDown(object sender, HandledEventArgs e)
		{
			if (SanitaryOptionCollector.TypeClassIds == null)
			{
				return;
			}

			var items = new List<object>();

			items.Add(DrametroResourceStrings.ALL_TYPES);

			foreach (var typeKey in SanitaryOptionCollector.TypeClassIds)
			{
				items.Add(new FilterItem(typeKey, IDMStringHelper.GetTypeKeyClass(typeKey)));
			}

			// items is already a List<object>, so the Cast/ToList only produces a copy.
			if (this.RefillComboBox(idmFilterCombo1, items.Cast<object>().ToList()))
			{
				e.Handled = true;
				this.idmFilterCombo1.DropDownCombobox();
			}
		}

		private void OnFrontAppearanceDropDown(object sender, HandledEventArgs e)
		{
			if (SanitaryOptionCollector.FrontAppearanceIds == null)
			{
				return;
			}

			var items = new List<object>();

			items.Add(DrametroResourceStrings.ALL_TYPES);

			foreach (var typeKey in SanitaryOptionCollector.FrontAppearanceIds)
			{
				items.Add(new FilterItem(typeKey, IDMStringHelper.GetFrontAppearanceName(typeKey)));
			}

			if (this.RefillComboBox(idmFilterCombo7, items))
			{
				e.Handled = true;
				this.idmFilterCombo7.DropDownCombobox();
			}
		}

		private void OnEquipmentDropDown(object sender, HandledEventArgs e)
		{
			if (SanitaryOptionCollector.EquipmentNumbers == null)
			{
				return;
			}

			var items = new List<object>();

			items.Add(DrametroResourceStrings.ALL_TYPES);

			foreach (var typeKey in SanitaryOptionCollector.EquipmentNumbers)
			{
				items.Add(new FilterItem(typeKey, IDMStringHelper.GetEquipmentKeyName(typeKey)));
			}

			if (this.RefillComboBox(depthComboBox, items))
			{
				e.Handled = true;
				this.depthComboBox.DropDownCombobox();
			}
		}

		private void OnShapeDropDown(object sender, HandledEventArgs e)
		{
			if (SanitaryOptionCollector.ShapeKeys == null)
			{
				return;
			}

			var items = new List<object>();

			items.Add(DrametroResourceStrings.ALL_TYPES);

			foreach (var typeKey in SanitaryOptionCollector.ShapeKeys)
			{
				// The stored key is cast to the shape enum only to look up its display name; the
				// FilterItem ID keeps the raw key that ApplyObjectFilters compares with TK_SHAPE.
				items.Add(new FilterItem(typeKey, IDMStringHelper.GetShapeKeyName((IDMShapeKeys)typeKey)));
			}

			if (this.RefillComboBox(idmFilterCombo2, items))
			{
				e.Handled = true;
				this.idmFilterCombo2.DropDownCombobox();
			}
		}

		private void OnMaterialDropDown(object sender, HandledEventArgs e)
		{
			if (SanitaryOptionCollector.MaterialKeys == null)
			{
				return;
			}

			var items = new List<object>();

			items.Add(DrametroResourceStrings.ALL_TYPES);

			foreach (var typeKey in SanitaryOptionCollector.MaterialKeys)
			{
				items.Add(new FilterItem(typeKey, IDMStringHelper.GetMaterialKeyName((IDMMaterialKeys)typeKey)));
			}

			if (this.RefillComboBox(idmFilterCombo3, items))
			{
				e.Handled = true;
				this.idmFilterCombo3.DropDownCombobox();
			}
		}

		private void OnInstallationDropDown(object sender, HandledEventArgs e)
		{
			if (SanitaryOptionCollector.InstallationKeys == null)
			{
				return;
			}

			var items = new List<object>();

			items.Add(DrametroResourceStrings.ALL_TYPES);

			foreach (var typeKey in SanitaryOptionCollector.InstallationKeys)
			{
				items.Add(new FilterItem(typeKey, IDMStringHelper.GetInstallationInformationKeyName((IDMInstallationInformationKey)typeKey)));
			}

			if (this.RefillComboBox(idmFilterCombo4, items))
			{
				e.Handled = true;
				this.idmFilterCombo4.DropDownCombobox();
			}
		}

		/// <summary>
		/// The IDs here are just a running counter (0, 1, 2…), not data values. ApplyObjectFilters
		/// therefore matches carcase shapes by the item Text, which holds the shape number string.
		/// </summary>
		private void OnCarcaseShapeDropDown(object sender, HandledEventArgs e)
		{
			if (SanitaryOptionCollector.CarcaseShapeNumbers == null)
			{
				return;
			}

			var items = new List<object>();

			items.Add(DrametroResourceStrings.ALL_TYPES);

			uint counter = 0;
			foreach (var shapeNo in SanitaryOptionCollector.CarcaseShapeNumbers)
			{
				items.Add(new FilterItem(counter++, shapeNo));
			}

			if (this.RefillComboBox(databaseComboBox, items))
			{
				e.Handled = true;
				this.databaseComboBox.DropDownCombobox();
			}
		}

		/// <summary>
		/// The fixed IDs matter: ApplyObjectFilters treats ID 0 as "without front division" and any
		/// other ID as "with".
		/// </summary>
		private void OnFrontDivisionDropDown(object sender, HandledEventArgs e)
		{
			var items = new List<object>();

			items.Add(DrametroResourceStrings.ALL_TYPES);

			items.Add(new FilterItem(1u, "With front division"));
			items.Add(new FilterItem(0u, "Without front division"));

			if (this.RefillComboBox(filterSubCategoryComboBox, items))
			{
				e.Handled = true;
				this.filterSubCategoryComboBox.DropDownCombobox();
			}
		}

		/// <summary>
		/// Ignored while isInitialized is false, so programmatic selections made during setup do
		/// not filter.
		/// </summary>
		private void OnFilterComboChanged(object sender, EventArgs e)
		{
			if (!this.isInitialized)
			{
				return;
			}

			using (new WaitCursor(this.FindForm()))
			{
				this.ApplyObjectFilters();
			}

			// The filtered result becomes the new baseSanitaryObjects snapshot.
			this.baseSanitaryObjects = new List<ISanitary>(this.SanitaryObjectsToShow);
		}

		/// <summary>
		/// Always returns a new list. With no IDMOption selected it returns a copy of the input. If
		/// the first object is not IDMObjectData, it returns an empty list. The first object's
		/// database is used for the whole list. The restriction filter only runs when that
		/// database's manager has a feature map entry under key 1; otherwise the input is copied
		/// unchanged.
		/// </summary>
		private List<ISanitary> FilterByIdmOption(List<ISanitary> sanitaryObjects, FilterItem filterItem)
		{
			var idmOption = filterItem?.FilterObject as IDMOption;
			var outList = new List<ISanitary>();
			if (idmOption == null)
			{
				outList.AddRange(sanitaryObjects);
				return outList;
			}

			var sanitaryObject = sanitaryObjects.FirstOrDefault() as IDMObjectData;
			if (sanitaryObject == null)
			{
				return outList;
			}

			IDMManufacturerDBManager manager = IDMDbManager.Instance.GetManufacturerDBManager(sanitaryObject.IDMObject.ProductGroup.Series.DatabaseInfo);
			if (manager.MapFeatures != null && manager.MapFeatures.ContainsKey(1u))
			{
				var database = new IDMSanitaryDatabase(sanitaryObject.IDMObject.ProductGroup.Series.DatabaseInfo);

				if (idmOption != null)
				{
					outList = IDMVariationManager.FilterObjectsByRestrictions(manager.MapFeatures[1u], idmOption.OptionKey, database.Database, sanitaryObjects);
				}
				else
				{
					outList.AddRange(sanitaryObjects);
				}
			}
			else
			{
				outList.AddRange(sanitaryObjects);
			}

			return outList;
		}

		/// <summary>
		/// Reads every filter selection first, because the clearing steps below change the lists
		/// these filters act on.
		/// </summary>
		private void ApplyObjectFilters()
		{
			var typekeyclass = this.idmFilterCombo1.SelectedItem as FilterItem;
			var frontapperance = this.idmFilterCombo7.SelectedItem as FilterItem;
			var installationequipment = this.depthComboBox.SelectedItem as FilterItem;
			var installationinfoTypeKeyClass = this.idmFilterCombo4.SelectedItem as FilterItem;
			var material = this.idmFilterCombo3.SelectedItem as FilterItem;
			var shape = this.idmFilterCombo2.SelectedItem as FilterItem;
			var frontdivision = this.filterSubCategoryComboBox.SelectedItem as FilterItem;
			var shapecombination = this.databaseComboBox.SelectedItem as FilterItem;
			var closetWidth = this.filteredRangeComboBox.SelectedItem as SanitaryObjectSizeRange;
			var closetDepth = this.firstSizeComboBox.SelectedItem as SanitaryObjectSizeRange;
			var oversize = this.heightRangeComboBox.SelectedItem as SanitaryObjectSizeRange;

			this.SanitaryObjectsToShow.Clear();
			this.ClearSearchText();

			// Filtering always starts from the full SanitaryObjects list, not from the current
			// view, so removing a filter brings objects back.
			var filterdInList = new List<ISanitary>(this.SanitaryObjects);
			filterdInList = this.FilterByIdmOption(filterdInList, this.filterComboBox.SelectedItem as FilterItem);

			// With no key filter set, everything that passed the option filter is kept, including
			// objects that are not IDMObjectData.
			if (typekeyclass == null && frontapperance == null && installationequipment == null && shapecombination == null
			        && installationinfoTypeKeyClass == null && material == null && shape == null && frontdivision == null)
			{
				this.SanitaryObjectsToShow.AddRange(filterdInList);
			}
			else
			{
				// Once any key filter is set, only IDMObjectData objects can pass. Each test skips
				// an object when its TypeKey is null, so such objects pass that test.
				foreach (ISanitary so in filterdInList)
				{
					IDMObjectData sanitaryObject = so as IDMObjectData;
					if (sanitaryObject != null)
					{
						if (typekeyclass != null && sanitaryObject.IDMObject.TypeKey != null && (uint)sanitaryObject.IDMObject.TypeKeyClass != typekeyclass.ID)
						{
							continue;
						}

						if (frontdivision != null)
						{
							if (sanitaryObject.IDMObject?.FrontDivisions == null)
							{
								// Geometry is built on demand because FrontDivisions may still be
								// unset until then.
								sanitaryObject.IDMObject.BuildGeometry(true);
							}

							// The object is dropped when the wish for "without" matches having
							// divisions. Example: ID 1 ("with") and FrontDivisions null gives
							// false == false, so the object is skipped. ID 0 with FrontDivisions
							// null gives true == false, so it is kept.
							if ((frontdivision.ID == 0) == (sanitaryObject.IDMObject?.FrontDivisions != null))
							{
								continue;
							}
						}

						if (frontapperance != null && sanitaryObject.IDMObject.TypeKey != null && sanitaryObject.IDMObject.TypeKey.TK_FRONT_APPEARANCE != frontapperance.ID)
						{
							continue;
						}

						if (installationequipment != null && sanitaryObject.IDMObject.TypeKey != null)
						{

							bool eqexists = false;
							// An object passes the equipment filter if any of its equipments has
							// the selected number.
							foreach (var eq in sanitaryObject.IDMObject.TypeKey.TK_EQUIPMENTS)
							{
								if (eq.TK_EQUIPMENT_NO == installationequipment.ID)
								{
									eqexists = true;
									break;
								}
							}
							if (!eqexists)
							{
								continue;
							}
						}

						if (installationinfoTypeKeyClass != null && sanitaryObject.IDMObject.TypeKey != null)
						{
							bool eqexists = false;

							foreach (var eq in sanitaryObject.IDMObject.TypeKey.TK_EQUIPMENTS)
							{
								// Equipments with no installation recess are passed over; one
								// recess whose installation information matches is enough.
								if (eq?.TK_INSTALLATION_RECESS != null && eq.TK_INSTALLATION_RECESS.TK_INSTALLATION_INFORMATION == installationinfoTypeKeyClass.ID)
								{
									eqexists = true;
									break;
								}
							}
							if (!eqexists)
							{
								continue;
							}
						}

						if (material != null && sanitaryObject.IDMObject.TypeKey != null && sanitaryObject.IDMObject.TypeKey.TK_MATERIAL != material.ID)
						{
							continue;
						}

						if (shape != null && sanitaryObject.IDMObject.TypeKey != null && sanitaryObject.IDMObject.TypeKey.TK_SHAPE != shape.ID)
						{
							continue;
						}
						// Compared by Text because the carcase shape IDs are only list positions;
						// objects without a carcase shape number pass.
						if (shapecombination != null && sanitaryObject.IDMObject.CarcaseShapeNumber != null && sanitaryObject.IDMObject.CarcaseShapeNumber != shapecombination.Text)
						{
							continue;
						}

						this.SanitaryObjectsToShow.Add(so);
					}
				}
			}

			// Size filters run last, on the key-filtered result, in the order depth, width,
			// oversize; each range left unset is skipped.
			var filteredBySize = new List<ISanitary>(this.SanitaryObjectsToShow);
			this.SanitaryObjectsToShow.Clear();

			if (closetDepth != null)
			{
				filteredBySize = SanitaryObjectSizeRange.FilterBySize(filteredBySize, closetDepth, SanitarySizeTypes.CLOSET_DEPTH);
			}

			if (closetWidth != null)
			{
				filteredBySize = SanitaryObjectSizeRange.FilterBySize(filteredBySize, closetWidth, SanitarySizeTypes.CLOSET_WIDTH);
			}

			if (oversize != null)
			{
				filteredBySize = SanitaryObjectSizeRange.FilterBySize(filteredBySize, oversize, SanitarySizeTypes.OVERSIZE);
			}

			this.SanitaryObjectsToShow.AddRange(filteredBySize);

			// The result is copied into FilteredSanitaryObjects, so later changes to
			// SanitaryObjectsToShow do not alter this snapshot.
			this.FilteredSanitaryObjects = new List<ISanitary>(this.SanitaryObjectsToShow);

			this.FillListView(true, 0, true);
		}

		private void OnSizeTextChanged(object sender, EventArgs e)
		{
			var comboEx = sender as ComboBoxEx;

			if (comboEx == null)
			{
				return;
			}

			double value;

			// Typed sizes are parsed with the invariant culture, so a dot is the decimal separator
			// whatever the user's locale.
			if (double.TryParse(comboEx.Text, NumberStyles.Any, CultureInfo.InvariantCulture, out value))
			{
				SanitaryObjectSizeRange range = null;

				// The value is scaled by ten and truncated, e.g. "12.5" becomes 125 and "12.57"
				// becomes 125 as well.
				var num = (uint)(value * 10);

				foreach (var item in comboEx.Items)
				{
					var csv = item as SanitaryObjectSizeRange;

					// Only single-value ranges are reused; a min/max range whose MinValue happens
					// to equal num does not count as a match.
					if (csv != null && csv.OneValue && csv.MinValue == num)
					{
						range = csv;
						break;
					}
				}

				if (range == null)
				{
					// An unmatched value is added to the sender combo as a new single-value range,
					// so the same text later finds it.
					range = new SanitaryObjectSizeRange(num, false);
					comboEx.Items.Add(range);
				}

				// keepInitialized is true, so isInitialized is not cleared before the selection
				// changes.
				this.SelectMatchingSizeRange(this.firstSizeComboBox, range, true);
			}
		}

		/// <summary>
		/// Only refills the viewer when the host exists and is visible; a hidden viewer is left as
		/// it was.
		/// </summary>
		private void RefreshObjectTypeViewer()
		{
			if (this.listHost == null)
			{
				return;
			}

			if (this.listHost.Visible)
			{
				this.FillObjectTypeViewer(this.SanitaryObjectsToShow);
			}
		}

		/// <summary>
		/// Takes one of two paths. With a type key series it gets that single type key, plus either
		/// the current filter or all brand filters except the one named ALL. With an IDM database
		/// and no such series, it collects the type keys of all IDM series sorted by text, and the
		/// filters stay null. Otherwise both stay null.
		/// </summary>
		private void FillObjectTypeViewer(List<ISanitary> sanitaryObjects)
		{
			List<IDMCombinationObjectFilter> filters = null;
			List<IDMTypeKeys> typeKeys = null;

			IDMSanitaryTypeKeySeries typeKeySeries;
			if ((typeKeySeries = this.CurrentSeries as IDMSanitaryTypeKeySeries) != null)
			{
				IDMTypeKeys currentTypeKey = (IDMTypeKeys)typeKeySeries.TypeKey;
				typeKeys = new List<IDMTypeKeys> { currentTypeKey };

				filters = new List<IDMCombinationObjectFilter>();

				if (this.CurrentIDMObjectFilter == null)
				{
					List<IDMCombinationObjectFilter> objectFilters = IDMCombinationFilters.GetObjectFilters(typeKeySeries.Database.BrandID, currentTypeKey);

					if (objectFilters != null)
					{
						foreach (var filter in objectFilters)
						{
							if (filter.Name == FrameworkStrings.ALL)
							{
								continue;
							}

							filters.Add(filter);
						}
					}
				}
				else
				{
					filters.Add(this.CurrentIDMObjectFilter);
				}
			}
			else if (this.CurrentDatabase != null && this.CurrentDatabase.DatabaseType == SanitaryDatabaseTypes.IDM)
			{
				typeKeys = new List<IDMTypeKeys>();

				foreach (var series in this.CurrentDatabase.GetSeries(true))
				{
					IDMSanitaryTypeKeySeries idmSer;
					if ((idmSer = series as IDMSanitaryTypeKeySeries) != null)
					{
						IDMTypeKeys currentTypeKey = (IDMTypeKeys)idmSer.TypeKey;
						typeKeys.Add(currentTypeKey);
					}
				}

				typeKeys.Sort((x, y) => string.Compare(x.ToString(), y.ToString()));
			}

			// The filter button is only enabled on the series path, the only one that builds a
			// filter list.
			this.filterButton.Enabled = (filters != null);

			((ObjectTypeViewer)this.listHost.Child).Fill(sanitaryObjects, filters, typeKeys, this.IsIdmDatabaseActive());
		}

		/// <summary>
		/// Fills the viewer with an empty list rather than hiding it, so its type keys and filters
		/// are still set up.
		/// </summary>
		private void ClearObjectTypeViewer()
		{
			if (this.listHost == null)
			{
				return;
			}

			if (this.listHost.Visible)
			{
				this.FillObjectTypeViewer(new List<ISanitary>());
			}
		}

		/// <summary>
		/// columnsFromLayout records which column set is in place, and the set is only swapped when
		/// it disagrees with the current database type. Thumbnail view has no grid columns, so it
		/// returns early.
		/// </summary>
		private void SyncIntegrationMode()
		{
			if (this.objectView.ViewMode == ImageListViewMode.thumbnails)
			{
				return;
			}

			var visible = this.IsIdmDatabaseActive();

			if (visible && !this.columnsFromLayout)
			{
				this.LoadColumnsFromLayout();
			}

			if (!visible && this.columnsFromLayout)
			{
				this.InitGridColumns();
			}
		}

		public bool IntegrationToolMode { get; set; }

		/// <summary>
		/// Background refresh only starts in details view with the developer column shown and
		/// either developer or integration tool mode on.
		/// </summary>
		private void OnPreviewTimerTick(object sender, EventArgs e)
		{
			if (this.objectView.ViewMode == ImageListViewMode.details && this.developerColumn.Visible && (PritezaSettings.CurrentUserSettings.DevelopersMode || this.IntegrationToolMode))
			{
				// The current token source is read once into a local, so the worker gets the
				// source that was in place at this tick.
				var cts = this.loadCancellation;
				this.RunOnWorkerThread(cts);
			}
		}

		/// <summary>
		/// Without a cancellation source the worker is thrown away before any thread starts.
		/// Otherwise each call starts a new thread running RefreshItemsInBackground.
		/// </summary>
		private void RunOnWorkerThread(CancellationTokenSource cts)
		{
			var worker = new ObjectLoadWorker();
			worker.owner = this;
			worker.cancellationSource = cts;
			if (worker.cancellationSource == null)
			{
				return;
			}

			new Thread(worker.RefreshItemsInBackground).Start();
		}

		/// <summary>
		/// Returns the same item. Symbols are only added when the setting is on and the view is not
		/// the image view.
		/// </summary>
		private SanitaryListViewItem DecorateWithSymbols(SanitaryListViewItem listItem)
		{
			if (ModuleProperties.Instance.ShowSaniInfoSymbols && this.objectView.ViewMode != ImageListViewMode.images)
			{
				try
				{
					this.RefreshItemConnectionFlags(ref listItem);
					listItem.IntegrationToolMode = this.IntegrationToolMode;
				}
				catch
				{

				}
			}

			return listItem;
		}

		private void OnItemMouseHover(object sender, EventArgs e)
		{
			if (!ModuleProperties.Instance.ShowSaniToolTip)
			{
				return;
			}

			ISanitary sanitaryObject = null;

			var lvihea = e as ListViewItemMouseHoverEventArgs;
			if (lvihea != null)
			{
				// The hovered row's Tag holds a SanitaryListViewItem, whose own Tag holds the
				// sanitary object; if either cast fails, sanitaryObject stays null.
				var item = lvihea.Item.Tag as SanitaryListViewItem;
				if (item != null)
				{
					sanitaryObject = ((ListViewItem)item).Tag as ISanitary;
				}
			}

			// Restarting the timer and resetting currentPage to 0 means the panel is only shown
			// after one full timer interval of hovering.
			this.hoverTimer.Stop();
			this.currentPage = 0;
			this.filtersPanel.Hide();
			this.filtersPanel.ShowSanitary(sanitaryObject, PritezaSettings.CurrentUserSettings.SanitaryDescriptionItems.HasFlag(SanitaryDescriptionItem.LeftRight));
			this.hoverTimer.Start();
			this.FocusSearchBox();
		}

		private void OnHoverCounterTick(object sender, EventArgs e)
		{
			// currentPage counts ticks since the last hover, so the panel is shown exactly once,
			// on the first tick, and the timer is stopped there.
			this.currentPage++;

			if (this.currentPage == 1)
			{
				this.hoverTimer.Stop();
				this.filtersPanel.ShowAt(Control.MousePosition, this.objectView);
				this.FocusSearchBox();
			}
		}

		private void OnTooltipMouseLeave(object sender, EventArgs e)
		{
			// ClientRectangle is in client coordinates, while MousePosition is in screen
			// coordinates, so the mouse position is converted to client coordinates first.
			if (!this.filtersPanel.ClientRectangle.Contains(this.filtersPanel.PointToClient(Control.MousePosition)))
			{
				this.HideTooltip();
			}
		}

		private void OnTooltipMouseMove(object sender, EventArgs e)
		{
			// Same client-coordinate check as on mouse leave: moving outside the panel's client
			// area hides it.
			if (!this.filtersPanel.ClientRectangle.Contains(this.filtersPanel.PointToClient(Control.MousePosition)))
			{
				this.HideTooltip();
			}
		}

		/// <summary>
		/// Returns false if the cursor is inside the client area of either the content panel or the
		/// objects panel, and true only when it is outside both.
		/// </summary>
		public bool IsCursorOutsidePanels()
		{
			if (contentPanel.ClientRectangle.Contains(this.contentPanel.PointToClient(Cursor.Position)))
			{
				return false;
			}

			if (this.objectsPanel.ClientRectangle.Contains(this.objectsPanel.PointToClient(Cursor.Position)))
			{
				return false;
			}

			return true;
		}

		private void OnTooltipDeactivate(object sender, EventArgs e)
		{
			// Deactivation alone does not hide the panel while the cursor is still over it.
			if (!this.filtersPanel.IsCursorOver())
			{
				this.HideTooltip();
			}
		}

		private void OnListViewLeave(object sender, EventArgs e)
		{
			// Focus is pulled back to the list only while the tooltip panel is hidden, so the
			// panel can keep focus while it is shown.
			if (!this.filtersPanel.Visible)
			{
				this.objectView.Focus();
			}
		}

		private void HideTooltip()
		{
			// The timer is stopped first, so a pending tick cannot show the panel again right
			// after it is hidden.
			this.hoverTimer.Stop();
			this.filtersPanel.Hide();
		}

		/// <summary>
		/// The two name and id collections are emptied in place, while the connected and parent id
		/// sets are dropped to null.
		/// </summary>
		private void ClearConnectionCaches()
		{
			this.connectionPointNames.Clear();
			this.connectionPointIds.Clear();
			this.connectedObjectIds = null;
			this.parentIds = null;
		}
	}
}
