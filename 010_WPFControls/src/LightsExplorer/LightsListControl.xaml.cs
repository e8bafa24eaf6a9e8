/*
 * Drives a tree-shaped explorer of the document's lights and sun, where each top-level LightItem
 * may hold child items for the lights of a container. Selection flows both ways. Clicks, Shift
 * ranges and Ctrl toggles build m_selectedLights and push it to the document with
 * SelectLightsCommand. Document, current-light and work-mode events copy the document selection
 * back into the item flags through FillSelectedLightsCollection, ChangeViewSelection and
 * UpdateSelection. The shared m_updatesFromBrowser flag is raised by every UI handler, so events
 * fired by its own changes return early instead of re-entering. Brightness edits from the slider,
 * text box and enable check boxes go through the controller singletons and the actions link, using
 * the same item lookups.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using DralaVan;
using Priteza.Datamodel.Architect.Lights;
using System;
using Priteza.Datamodel.Architect.Lights.LightContainers;
using Priteza.Datamodel.Common;
using Priteza.Framework;
using WPFControls.Explorers;
using WPFControls.Explorers.LightsExplorer;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Skin;
using Priteza.Utils.WPF;
using System.Windows.Media;
using WPFControls.LightsExplorer;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Details.Common;
using Priteza.Framework.Document;
using Priteza.Utils;
using NineRays.Obfuscator;

namespace WPFControls.LightsExplorer
{
	/// <summary>
	/// Interaction logic for LightsListControl.xaml
	/// </summary>
	[NotObfuscate]
	public partial class LightsListControl
	{
		#region Private members

		/// <summary>
		/// Which work-mode panel the explorer believes is active. It is compared before calling
		/// SwitchWorkMode, so the mode is switched only when the panel actually changes.
		/// </summary>
		private enum ViewPanels
		{
			None,
			InsideLight, 
			Sun
		}

		/// <summary>
		/// Divisor from slider value to sun intensity. A slider value of 100 sends an intensity of
		/// 100 / 50 = 2.0.
		/// </summary>
		private const int BRIGHTNESS_KOEF = 50;
		/// <summary>
		/// Lights the explorer treats as selected. Readonly because the same collection is cleared
		/// and refilled, and it is passed by reference to SelectLightsCommand.
		/// </summary>
		private readonly Priteza.Datamodel.Architect.Lights.LightCollection m_selectedLights;
		/// <summary>
		/// True while the sun item, not interior lights, is the active selection. It routes slider
		/// output to the sun and makes RefreshTree always report a change.
		/// </summary>
		private bool m_sunMode;
		private ObservableCollection<LightItem> m_lights;
		/// <summary>
		/// Document light count at the last full rebuild. BuildView compares it to decide whether
		/// the item list must be recreated.
		/// </summary>
		private int m_lightsCount;
		/// <summary>
		/// Lighting mode at the last full rebuild. A mode change forces BuildView to recreate the
		/// items even when the light count is unchanged.
		/// </summary>
		private Priteza.Datamodel.Architect.Lights.LightingMode m_prevLightingMode;
		private LightItem m_currentlySelectedLight;
		/// <summary>
		/// Anchor item for Shift range selection. It is cleared when a click or selection refresh
		/// happens without Shift or Ctrl held.
		/// </summary>
		private LightItem m_startItem;
		private ViewPanels m_currentViewPanel;
		/// <summary>
		/// Guards SubscribeEvents so the document handlers are attached once. ValueChanged also
		/// ignores slider moves while it is false.
		/// </summary>
		private bool handlersAttached;
		/// <summary>
		/// Re-entrancy flag. It is set for the duration of each UI handler, so document events
		/// raised by that handler's own commands return early.
		/// </summary>
		private bool m_updatesFromBrowser;
		/// <summary>
		/// Set when the existing items should have their data refreshed in place. BuildView clears
		/// it only after a full rebuild.
		/// </summary>
		private bool m_mustRefresh;
		//LightItem which renders bigger than 1 light
		private LightItem m_selectedChain; 
		//LightItem which renders in one line all lights
		private LightItem m_selectedRoot;
		/// <summary>
		/// Item whose slider was grabbed in the last DragStarted.
		/// </summary>
		private LightItem m_currentSliderElement;
		/// <summary>
		/// Raised while code assigns brightness or ItemsSource, so OnSliderBrightness_ValueChanged
		/// ignores the value changes that bindings propagate.
		/// </summary>
		private bool m_localUpdatingSlider;
		/// <summary>
		/// Brightness captured when a brightness text box gains focus. Invalid text is reverted to
		/// it.
		/// </summary>
		private double m_curBrightness;

		#endregion

		public LightsListControl()
		{
			// Cleared before InitializeComponent, so bindings or events raised while the XAML
			// loads see no pending refresh.
			m_mustRefresh = false;
			InitializeComponent();
			m_lights = new ObservableCollection<LightItem>();
			m_selectedLights = new Priteza.Datamodel.Architect.Lights.LightCollection();
			// DPI compensation is applied to the list and then to the context menu, since the menu
			// is a resource and not a child of the list.
			LayoutUtils.CompensateDpiScaling(this, m_listViewMain, false);

			ExplorerContextMenu = (ContextMenu)TryFindResource("m_contextMenu");
			LayoutUtils.CompensateDpiScaling(this, ExplorerContextMenu, false);
			
			// A closed document or a newly loaded edition empties the items. The edition handler
			// also rebuilds when the control is visible.
			Get.DocumentManager.OnClosedMainDocument += CleanExplorer;
            Get.EditionManager.EditionLoadedEvent += OnEditionManager_EditionLoadedEvent;

			m_labelBrightness.Content = FrameworkStrings.BRIGHTNESS;
		}

        private void OnEditionManager_EditionLoadedEvent()
        {
            CleanExplorer();
            if (IsVisible)
            {
                RefreshExplorer();
            }
        }

        private ObservableCollection<LightItem> Lights
		{
			get { return m_lights; }
		}


		public override void SubscribeEvents()
		{
            // Without this flag a second call would attach each handler again, and every event
            // would run the handler twice.
            if (!handlersAttached)
            {
                ChangeManager.ModifyingDocumentEvent += UpdateSelectionFromView;
                Updator.CurLight.Change += CurLight_Change;
                Get.UIManager.WorkModeChanged += UIManager_WorkModeChanged;
                handlersAttached = true;
            }
		}

		public override void UnsubscribeEvents()
		{
			if (ChangeManager.ModifyingDocumentEvent != null)
			{
				ChangeManager.ModifyingDocumentEvent -= UpdateSelectionFromView;
			}

			Updator.CurLight.Change -= CurLight_Change;
			Get.UIManager.WorkModeChanged -= UIManager_WorkModeChanged;
            handlersAttached = false;
		}
		
		/// <summary>
		/// Disposes and drops every item and clears selection and anchors. Zeroing m_lightsCount
		/// makes the next BuildView see a count change whenever the document has lights, and so
		/// build a fresh list.
		/// </summary>
		private void CleanExplorer()
		{
			if (m_lights != null)
			{
				foreach (var light in m_lights)
				{
				    // Items are disposed before Clear, since Clear alone would drop the references
				    // without releasing them.
				    light.Dispose();
				}
			}
			if (m_lights != null)
			{
				m_lights.Clear();
			}
			if (m_selectedLights != null)
			{
				m_selectedLights.Clear();
			}
			m_lightsCount = 0;
			LightItemManager.Clear();
		    m_startItem = null;
			m_currentlySelectedLight = null;
			ChangeLightBrightnessBySliderController.Instance.ClearData();
		}

		/// <summary>
		/// Reloads the selection from the document and marks a refresh pending. The list is rebuilt
		/// only when visible, so a hidden explorer keeps m_mustRefresh for its next build. Sun mode
		/// skips re-flagging items, because the sun selection is not in m_selectedLights.
		/// </summary>
		public override void RefreshExplorer()
		{
			base.RefreshExplorer();
			FillSelectedLightsCollection();
			m_mustRefresh = true;
			if (IsVisible)
			{
				BuildView();
			}
			if (!m_sunMode)
			{
				ChangeViewSelection();
			}
		}

		/// <summary>
		/// Follows work-mode switches not started by this control. Panorama mode selects only the
		/// sun item. Inside mode drops the sun selection and restores the document's light
		/// selection.
		/// </summary>
		private void UIManager_WorkModeChanged()
		{
			if (m_updatesFromBrowser)
			{
				return;
			}
			if (Get.UIManager.WorkMode == WorkModes.CG_Panorama)
			{
				DeselectAllLights();
				var sunItem = m_lights.FirstOrDefault(item => item.SourceType is Sun);
				m_sunMode = true;
				if (sunItem != null)
				{
					if (m_currentViewPanel != ViewPanels.Sun)
					{
						m_currentViewPanel = ViewPanels.Sun;
					}
					sunItem.IsSelectedItem = true;
				}

				UpdateSelection();
			}
            else if (Get.UIManager.WorkMode == Priteza.Framework.UI.WorkModes.Inside)
			{
				DeselectAllLights();
				m_sunMode = false;
				if (m_currentViewPanel != ViewPanels.InsideLight)
				{
					m_currentViewPanel = ViewPanels.InsideLight;
				}
				FillSelectedLightsCollection();
				ChangeViewSelection();
			}
		}

		/// <summary>
		/// m_selectedChain is recomputed before the early returns, so it is current even for
		/// changes this control caused: it holds the current light's item when that light belongs
		/// to a container, otherwise null.
		/// </summary>
		private void CurLight_Change()
		{
			m_selectedChain = null;
			LightItem item = GetLightItem(Get.Document.Lights.Current, m_lights);
			if (item != null)
			{
				var light = item.SourceType as Priteza.Datamodel.Architect.Lights.Light;
			    var complexLight = light;
				if (complexLight != null && complexLight.Container != null)
				{
					m_selectedChain = item;
				}
			}
			if (m_updatesFromBrowser)
			{
				return;
			}
			// A hidden or room-less explorer skips the view update. RefreshExplorer and
			// UpdateSelectionFromView resync it later.
			if (!IsVisible || Room == null)
			{
				return;
			}
			FillSelectedLightsCollection();
			ChangeViewSelection();
			SetCurrentlySelectedLight();
		}

		/// <summary>
		/// First sets IsSelectedItem from m_selectedLights for the whole tree, then derives the
		/// ShowSelection highlight from those flags.
		/// </summary>
		private void ChangeViewSelection()
		{
			ChangeViewSelectionRecursive(m_lights);
			UpdateSelection();
		}

		/// <summary>
		/// Computes the highlight for each top-level item. A container light is highlighted when
		/// any light of its container has a selected item. An item without children mirrors its own
		/// selection. A parent is highlighted only when all its children are selected, or when at
		/// least one is selected if it is a SimpleChainLightContainer. A highlighted parent
		/// highlights every child; otherwise each child mirrors its own flag.
		/// </summary>
		private void UpdateSelection()
		{
			foreach (LightItem i in m_lights)
			{
				var complexLight = i.SourceType as Priteza.Datamodel.Architect.Lights.Light;
			    var light = complexLight;
			    if (light != null && light.Container != null)
				{
					bool selected = false;
                    foreach (var containerLight in light.Container.GetLights())
                    {
				        // GetLightItem searches only the top level and one level of children, so
				        // container lights deeper than that are not found here.
				        LightItem item = GetLightItem(containerLight, m_lights);
						if (item != null && item.IsSelectedItem)
						{
							i.ShowSelection = true;
							selected = true;
							break;
						}
					}
					if (selected)
					{
						continue;
					}
				}
				if (i.ChildrenElements == null || i.ChildrenElements.Count == 0)
				{
					i.ShowSelection = i.IsSelectedItem;
				}
				else
				{
					var showSelection = true;
			        foreach (var item in i.ChildrenElements)
			        {
				        if (!item.IsSelectedItem)
				        {
				            showSelection = false;
				            break;
				        }
			        }
					if (i.Tag is SimpleChainLightContainer)
					{
                        foreach (var item in i.ChildrenElements)
                        {
					        if (item.IsSelectedItem)
					        {
					            showSelection = true;
					            break;
					        }
					    }
					}
					i.ShowSelection = showSelection;
				    foreach (var item in i.ChildrenElements)
				    {
				        if (showSelection)
				        {
				            item.ShowSelection = true;
				        }
				        else
				        {
				            item.ShowSelection = item.IsSelectedItem;
				        }
				    }
					//Checks if we can select a piece of the chain
					SelectOnePiceOfChain();
				}
			}
		}

		/// <summary>
		/// Checks if we are selecting a piece of existing chain
		/// </summary>
		/// <returns>Returns flag that we need to select just a piece of existing chain</returns>
		private bool SelectOnePiceOfChain()
		{
			// True only when a container light's item with a parent was clicked last, no root row
			// was clicked, and the selection size equals the container's light count. For example,
			// a chain of 4 lights with all 4 selected qualifies, and the context menu then targets
			// only the clicked piece.
			if (m_selectedRoot == null && m_selectedChain != null && m_selectedChain.ParentElement != null)
			{
				var selLight = m_selectedChain.SourceType as Priteza.Datamodel.Architect.Lights.Light;
				if (selLight.Container == null)
				{
					return false;
				}
				if (m_selectedLights.Count != selLight.Container.GetLights().Count)
				{
					return false;
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns whether any item directly in this collection holds a selected light. A parent is
		/// expanded when its children report true, and it is never collapsed here.
		/// InitializeMembers(false) runs on every item after its flag is set.
		/// </summary>
		private bool ChangeViewSelectionRecursive(ObservableCollection<LightItem> items)
		{
			bool containsLight = false;
			foreach (LightItem i in items)
			{
				i.IsSelectedItem = m_selectedLights.Contains(i.SourceType);
				if (m_selectedLights.Contains(i.SourceType))
				{
					containsLight = true;
				}
				if (i.ChildrenElements != null)
				{
					if (ChangeViewSelectionRecursive(i.ChildrenElements))
					{
						i.IsExpandedItem = true;
					}
				}
				i.InitializeMembers(false);
			}
			return containsLight;
		}

		/// <summary>
		/// In-place refresh happens first: when m_mustRefresh is set and items exist, each item's
		/// SourceType, thumbnail and members are reloaded from the document. A full rebuild from
		/// LightItemManager then follows only when forced, when the light count or lighting mode
		/// changed, or when some document light has no item. With no room only the empty-state
		/// message is shown.
		/// </summary>
		private void BuildView(bool force = false)
		{
			// If no room is loaded, show message and exit
			if (Room == null)
			{
				ShowNoElements();
				return;
			}
			if (m_mustRefresh && m_lights.Any())
			{
				// Raised so the slider bindings touched by InitializeMembers do not fire
				// brightness changes back into the document.
				m_localUpdatingSlider = true;
                if (m_sunMode)
				{
					LightItem sunItem = m_lights.FirstOrDefault(item => item.SourceType is Sun);
					if (sunItem != null)
					{
						sunItem.SourceType = Get.Document.Sun;
						sunItem.Thumbnail = LightItemManager.GetImage(Get.Document.Sun);
						sunItem.InitializeMembers(false);
					}
					// The item of the object being transformed by the current tool has its editing
					// enabled again.
					LightItem selSun = GetLightItem(ToolManager.CurrentTransformedObject as AbstractChild, m_lights);
					if (selSun != null)
					{
						selSun.EnabledItem = true;
					}
				}
				else
				{
					foreach (var light in Get.Document.Lights)
					{
						LightItem item = GetLightItem(light, m_lights);
						if (item != null)
						{
							item.SourceType = light;
							item.Thumbnail = LightItemManager.GetImage(light);
							item.InitializeMembers(false);
							if (item.ParentElement != null)
							{
								// The parent is re-initialised with true after a child changes, so
								// a group row reflects its children's new values.
								item.ParentElement.InitializeMembers(true);
							}
						}
					}
				}
				if (m_currentlySelectedLight != null)
				{
					m_currentlySelectedLight.InitializeMembers(false);
					if (m_currentlySelectedLight.SourceType == ToolManager.CurrentTransformedObject)
					{
						// When the current light is being transformed and is in standalone mode,
						// IsStandalone is switched off just long enough to read IsEnabled, then
						// restored. The item's enabled state and thumbnail are updated only if
						// that value differs, and the item's editing is disabled.
						var standaloneLight = m_currentlySelectedLight.SourceType as Priteza.Datamodel.Architect.Lights.Light;
						//Disable standalone
						if (standaloneLight != null && standaloneLight.IsStandalone)
						{
							standaloneLight.IsStandalone = false;
							bool newEnabled = standaloneLight.IsEnabled;
							if (m_currentlySelectedLight.IsEnabled != newEnabled)
							{
								m_currentlySelectedLight.IsEnabled = newEnabled;
								m_currentlySelectedLight.Thumbnail = LightItemManager.GetImage(standaloneLight);
							}
							standaloneLight.IsStandalone = true;
							m_currentlySelectedLight.EnabledItem = false;
						}
					}
				}
				m_localUpdatingSlider = false;
			}
			var lightinModeChanged = m_prevLightingMode != Get.Document.CurrentLightingMode;
			// force, passed by Sort and Group, skips this check so the list is always recreated.
			if (!force && Get.Document.Lights.Count == m_lightsCount && !lightinModeChanged)
			{
				bool newLightsFound = false;
				foreach (var light in Get.Document.Lights)
				{
					if (GetLightItem(light, m_lights) == null)
					{
						newLightsFound = true;
						break;
					}
				}
				if (!newLightsFound)
				{
					return;
				}
			}
			m_lightsCount = Get.Document.Lights.Count;
			// A new collection replaces m_lights. Any earlier references to items, such as the
			// anchor, may no longer be in it.
			m_lights = LightItemManager.GetLightItems(); 
			SetCurrentlySelectedLight();
			m_localUpdatingSlider = true;
			m_listViewMain.ItemsSource = m_lights;
			m_localUpdatingSlider = false;
			m_mustRefresh = false;
			m_prevLightingMode = Get.Document.CurrentLightingMode;
		}

		/// <summary>
		/// Looks up the item whose SourceType is the same object as light, in the given items and
		/// their direct children only. Returns null for a null light or no match.
		/// </summary>
		private LightItem GetLightItem(AbstractChild light, IList<LightItem> items)
		{
			if (light == null)
			{
				return null;
			}
			foreach (LightItem item in items)
			{
				if (item.SourceType == light)
				{
					return item;
				}
				if (item.ChildrenElements != null)
				{
					foreach (LightItem child in item.ChildrenElements)
					{
						if (child.SourceType == light)
						{
							return child;
						}
					}
				}
			}
			return null;
		}
        
		public override void ShowNoElements()
		{
			base.ShowNoElements();
			m_labelNoElements.Visibility = Visibility.Visible;
		}

		public override void ShowList()
		{
			base.ShowList();
			m_labelNoElements.Visibility = Visibility.Hidden;
		}
		
		/// <summary>
		/// Replaces the whole selection with the lights of the given items and all their
		/// descendants, without duplicates. Non-light items, such as group rows, add only their
		/// children. The result is pushed to the document in one command.
		/// </summary>
		private void UpdateSelectionFromTree(List<LightItem> selItems)
		{
		    m_sunMode = false;
		    m_selectedLights.Clear();
		    CancelEditModeIfNeeded(true);
			UpdateSelectionFromTreeRecursive(selItems);					
			new ApertureCommands.SelectLightsCommand(m_selectedLights).Invoke(true);
		}

		private void UpdateSelectionFromTreeRecursive(List<LightItem> items)
		{
			foreach (LightItem selectedItem in items)
			{				
				var light = selectedItem.SourceType as Priteza.Datamodel.Architect.Lights.Light;
				if (light != null && !m_selectedLights.Contains(light))
				{
					m_selectedLights.Add(light);
				}
				if (selectedItem.ChildrenElements != null)
				{
					UpdateSelectionFromTreeRecursive(selectedItem.ChildrenElements.ToList());
				}
			}
		}

		/// <summary>
		/// Handles one clicked item. The sun clears every other selection and switches to panorama.
		/// A light toggles itself and every light of its container under Ctrl in the Inside panel.
		/// A group row, under Ctrl, selects all its children unless all are already selected, in
		/// which case it deselects them. Without Ctrl the light becomes the sole selection. Non-sun
		/// paths end by switching to the Inside panel.
		/// </summary>
		private void UpdateSelectionFromTree(LightItem selectedItem, bool multiSelection)
		{			
			selectedItem.IsSelectedItem = true;

			CancelEditModeIfNeeded(multiSelection);

			if (selectedItem.SourceType is Sun)
			{
				// DeselectAllLights also clears the flag set above, so it is set again after the
				// reset.
				DeselectAllLights();
				selectedItem.IsSelectedItem = true;
				m_sunMode = true;
				if (m_currentViewPanel != ViewPanels.Sun)
				{
				    Get.UIManager.SwitchWorkMode(WorkModes.CG_Panorama);
					m_currentViewPanel = ViewPanels.Sun;
				}
			    UpdateSelection();
			}
			else
			{
				UpdateSelection();
				m_sunMode = false;
				// Ctrl toggling is applied only in the Inside panel. From the sun panel a Ctrl
				// click falls through to single selection.
				if (multiSelection && m_currentViewPanel == ViewPanels.InsideLight)
				{
					var light = (Priteza.Datamodel.Architect.Lights.Light)selectedItem.SourceType;
					if (light != null) //element is light
					{
						if (!m_selectedLights.Contains(selectedItem.SourceType))
						{
							m_selectedLights.Add(light);
							if (light.Container != null)
							{
								foreach (var containerLight in light.Container.GetLights())
								{
									if (containerLight != light)
									{
										m_selectedLights.Add(containerLight);
									}
								}
							}
						}
						else
						{
							m_selectedLights.Remove((Priteza.Datamodel.Architect.Lights.Light)selectedItem.SourceType);
							if (light.Container != null)
							{
								foreach (var containerLight in light.Container.GetLights())
								{
									if (containerLight != light)
									{
										m_selectedLights.Remove(containerLight);
									}
								}
							}
						}
					}
					else if (selectedItem.ChildrenElements != null && selectedItem.ChildrenElements.Count > 0) //element is simple light item
					{
						// The group toggles on: if any child light is unselected all children get
						// selected, otherwise all get deselected.
						bool selectItem = false;
						foreach (LightItem child in selectedItem.ChildrenElements)
						{
							if (!m_selectedLights.Contains(child.SourceType))
							{
								selectItem = true;
								break;
							}
						}
						foreach (LightItem child in selectedItem.ChildrenElements)
						{
							var containselLight = child.SourceType as Priteza.Datamodel.Architect.Lights.Light;
							if (containselLight != null)
							{								
								if (selectItem)
								{
									if (!m_selectedLights.Contains(containselLight))
									{
										m_selectedLights.Add(containselLight);
									}
								}
								else if (m_selectedLights.Contains(containselLight))
								{
									m_selectedLights.Remove(containselLight);
								}
							}
						}
					}
					new ApertureCommands.SelectLightsCommand(m_selectedLights).Invoke(true);
				}
				else if (selectedItem.SourceType != null)
				{
					m_selectedLights.Clear();
					m_selectedLights.Add((Priteza.Datamodel.Architect.Lights.Light)selectedItem.SourceType);
					new ApertureCommands.SelectLightsCommand(m_selectedLights).Invoke(true);
				}				
				UpdateSelection();
				if (m_currentViewPanel != ViewPanels.InsideLight)
				{
				    Get.UIManager.SwitchWorkMode(WorkModes.Inside);
					m_currentViewPanel = ViewPanels.InsideLight;
				}
			}
		}

		/// <summary>
		/// Handler for document modifications. It clears the explorer when hidden or room-less,
		/// does nothing when RefreshTree finds no difference, and otherwise reloads the selection
		/// and refreshes the items.
		/// </summary>
		private void UpdateSelectionFromView()
		{
			if (m_updatesFromBrowser)
			{
				return;
			}
			if (!IsVisible || Room == null)
			{
				CleanExplorer();
				return;
			}
			if (!RefreshTree())
			{
				return;
			}
			FillSelectedLightsCollection();
			m_mustRefresh = true;			
			BuildView();
            if (!m_sunMode)
			{
				ChangeViewSelection();
			}
		}

        /// <summary>
        /// Check if we need to refresh tree
        /// </summary>
        /// <returns>Returns flag - should we refresh tree</returns>
		private bool RefreshTree()
		{
            if (m_sunMode)
            {
                return true;
            }
			if (!m_lights.Any() || Get.Document.Lights.Count != m_lightsCount)
			{
				return true;
			}
			foreach (var light in Get.Document.Lights)
			{
				LightItem item = GetLightItem(light, m_lights);
				if (item == null || light.IsEnabled != item.IsEnabled || light.IntensityLumen != item.Brightness)
				{
					return true;
				}
			}
			return false;
		}
        
		private void DeselectAllLights()
		{
			DeselectAllLightsRecursive(m_lights);
			m_selectedLights.Clear();
		}

		private void DeselectAllLightsRecursive(ObservableCollection<LightItem> items)
		{
			foreach (LightItem item in items)
			{
				item.IsSelectedItem = false;
				if (item.ChildrenElements != null)
				{
					DeselectAllLightsRecursive(item.ChildrenElements);
				}
			}
		}

		/// <summary>
		/// Get up to date selected lights collection
		/// </summary>
		private void FillSelectedLightsCollection()
		{
			// The selection is cleared first, so a document with no current light leaves it empty
			// even when Selected has entries. The current light is appended when it is not already
			// in Selected.
			m_selectedLights.Clear();
			var selectionCollection = new List<Priteza.Datamodel.Architect.Lights.Light>(Get.Document.Lights.Selected);
			Priteza.Datamodel.Architect.Lights.Light curSelectionObj = Get.Document.Lights.Current;
			if (curSelectionObj == null)
			{
				return;
			}
			if (!selectionCollection.Contains(curSelectionObj))
			{
				selectionCollection.Add(curSelectionObj);
			}
			var isShiftDown = Keyboard.IsKeyDown(Key.RightShift) || Keyboard.IsKeyDown(Key.LeftShift);
			var isCtrlDown = Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl);
			// A refresh with neither Shift nor Ctrl held ends any pending range, so the next Shift
			// click anchors on the current light.
			if (!isShiftDown && !isCtrlDown)
			{
				m_startItem = null;
			}
			foreach (Priteza.Datamodel.Architect.Lights.Light light in selectionCollection)
			{
				m_selectedLights.Add(light);
			}
		}

		private void SetCurrentlySelectedLight()
		{
			SetCurrentlySelectedLightRecursive(m_lights);
		}

		/// <summary>
		/// Makes the item of the document's current light the currently selected item, searching
		/// the whole tree. The break stops only the current level, and a match is kept only if one
		/// exists.
		/// </summary>
		private void SetCurrentlySelectedLightRecursive(ObservableCollection<LightItem> items)
		{
			foreach (LightItem light in items)
			{
				if (light.SourceType == Get.Document.Lights.Current)
				{
					m_currentlySelectedLight = light;
					break;
				}
				else if (light.ChildrenElements != null)
				{
					SetCurrentlySelectedLightRecursive(light.ChildrenElements);
				}
			}
		}
		
		#region Handlers

		/// <summary>
		/// Select-all takes every top-level item except the sun, so child lights are selected
		/// through their parents.
		/// </summary>
		private void SelectAllItems(object sender, ExecutedRoutedEventArgs e)
		{
            List<LightItem> selItems = m_lights.Where(item => !(item.SourceType is Sun)).ToList();
			UpdateSelectionFromTree(selItems);
		}
		
        private void OnListViewMain_OnKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Delete)
            {
                // Deletion is refused when the current light is a portal light, or when fewer than
                // two non-portal lights exist. At least one non-portal light therefore always
                // remains.
                if (Get.Document.Lights.Current is PortalLight)
                {
                    return;
                }
                if (Get.Document.Lights.Count(light => !(light is PortalLight)) < 2)
                {
                    return;
                }
	            ActionManager.CurrentActionsLink.EL_DeleteSelected_ExecutedHandler();
                e.Handled = true;
            }
        }

        private void OnViewMain_OnPreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			// Everything this click triggers runs with the re-entrancy flag up, so the document's
			// selection and work-mode events do not rebuild the view mid-click. The finally block
			// lowers it even on early return.
			m_updatesFromBrowser = true;
			try
			{
			    TreeViewItem listVewItem = GetListViewItemClicked(
			        (FrameworkElement)e.OriginalSource, m_listViewMain);
			    if (listVewItem == null)
			    {
			        return;
			    }
			    var sel = listVewItem.DataContext as LightItem;
			    // The first click in the explorer activates explorer mode, and a later click while
			    // it is Activated returns it to Normal.
			    if (!Get.UIManager.ExplorerActivated())
			    {
			        Get.UIManager.ExplorerMode = ExplorerModeStates.Activated;
                }
			    else if (Get.UIManager.ExplorerMode == ExplorerModeStates.Activated)
			    {
			        Get.UIManager.ExplorerMode = ExplorerModeStates.Normal;
			    }
                m_selectedChain = null;
				//Whene we select chain (simple light item in tree which covers couple of lights)
                var lightContainer = sel.SourceType as Priteza.Datamodel.Architect.Lights.Light;
                var complexLight = lightContainer;
				if (complexLight != null && complexLight.Container != null)
				{
					m_selectedChain = sel;
				}
				//Whene we clicked (simple light item in tree which covers couple of lights)
				m_selectedRoot = null;
				// A row with no source light but with children is a group root, and is recorded as
				// m_selectedRoot.
				if (sel.SourceType == null && sel.ChildrenElements != null)
				{
					m_selectedRoot = sel;
				}
				if (e.RightButton == MouseButtonState.Pressed)
				{
					// A right click on an item that is already selected, or whose children are all
					// selected, keeps the current multi-selection for the context menu. Otherwise
					// the item becomes the only selection first.
					if (ConainesAllSelectedLights(sel))
					{
						SelectSingleItem(sel);
					}
					InitContextMenu(sel);
					UpdateSelection();
				}
				else
				{
					var isShiftDown = Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift);
					var isCtrlDown = Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl);
					// Without Shift, the anchor follows the click only while Ctrl is held and an
					// anchor exists; in every other case it is cleared.
					if (!isShiftDown)
					{
						if (m_startItem != null && isCtrlDown)
						{
							m_startItem = sel;
						}
						else
						{
							m_startItem = null;
						}
					}
					if (isCtrlDown)
					{
						UpdateSelectionFromTree(sel, true);
					}
					else if (isShiftDown && !(sel.SourceType is Sun) && m_currentViewPanel == ViewPanels.InsideLight)
					{
						// The first Shift click anchors on the current light and selects up to the
						// clicked row. Later Shift clicks keep that anchor, so the range shrinks
						// or grows from the same start.
						if (m_startItem == null)
						{
							m_startItem = m_currentlySelectedLight;
							UpdateSelectionFromTree(GetLightsToSelect(m_currentlySelectedLight, sel));
						}
						else
						{
							UpdateSelectionFromTree(GetLightsToSelect(sel, m_startItem));
						}
					}
					else
					{
						SelectSingleItem(sel);
					}
				}
			}
			finally
			{
				m_updatesFromBrowser = false;
			}
		}

		/// <summary>
		/// Returns false when the item's own light is selected or all of its children's lights are
		/// selected. Returns true otherwise, including for a childless item whose source is not
		/// selected.
		/// </summary>
		private bool ConainesAllSelectedLights(LightItem sel)
		{
			if (m_selectedLights.Contains(sel.SourceType))
			{
				return false;
			}
			if (sel.ChildrenElements != null)
			{
				foreach (LightItem item in sel.ChildrenElements)
				{
					if (!m_selectedLights.Contains(item.SourceType))
					{
						return true;
					}
				}
				return false;
			}
			return true;
		}

		/// <summary>
		/// Clears everything, then selects one row. A group row selects all its children and forces
		/// the Inside panel. A row with a source light becomes the currently selected item and goes
		/// through UpdateSelectionFromTree.
		/// </summary>
		private void SelectSingleItem(LightItem sel)
		{
			if (sel == null)
			{
				return;
			}
			DeselectAllLights();
			if (sel.SourceType == null)
			{
				if (sel.ChildrenElements != null)
				{
					UpdateSelectionFromTree(sel.ChildrenElements?.ToList());
				}
				if (m_currentViewPanel != ViewPanels.InsideLight)
				{
				    Get.UIManager.SwitchWorkMode(WorkModes.Inside);
					m_currentViewPanel = ViewPanels.InsideLight;
				}
			}
			else
			{
				m_currentlySelectedLight = sel;
				UpdateSelectionFromTree(sel, false);
			}
		}

		/// <summary>
		/// Returns the inclusive run of top-level items between the two given items, in list order.
		/// Clicking index 5 with the anchor at index 2 yields items 2, 3, 4 and 5. If either item
		/// is a child row, so not at the top level, the list is empty.
		/// </summary>
		private List<LightItem> GetLightsToSelect(LightItem currentlySelectedLight, LightItem sel)
		{
			var lights = new List<LightItem>();
			int clickedItemIndex = m_lights.IndexOf(sel);
			int currentlySelectedLightIndex = m_lights.IndexOf(currentlySelectedLight);
			if (clickedItemIndex == -1 || currentlySelectedLightIndex == -1)
			{
				return lights;
			}
			int startIndex = Math.Min(clickedItemIndex, currentlySelectedLightIndex);
			int endIndex = Math.Max(clickedItemIndex, currentlySelectedLightIndex);
			if (startIndex == -1 || endIndex == -1)
			{
				return lights;
			}
			for (int i = startIndex; i <= endIndex; i++)
			{
				lights.Add(m_lights[i]);
			}
			return lights;
		}

		/// <summary>
		/// Maps the event's source element to a point in the list's coordinates, hit-tests there,
		/// and walks up the visual tree to the TreeViewItem that owns it. Returns null when the
		/// point is not on a row.
		/// </summary>
		private TreeViewItem GetListViewItemClicked(UIElement sender, UIElement listView)
		{
			Point point = sender.TranslatePoint(new Point(0, 0), listView);
			var itemElement = listView.InputHitTest(point) as DependencyObject;
			while (itemElement != null && !(itemElement is TreeViewItem))
			{
				itemElement = System.Windows.Media.VisualTreeHelper.GetParent(itemElement);
			}
			return itemElement as TreeViewItem;
		}

		private void OnSliderBrightness_DragCompleted(object sender, DragCompletedEventArgs e)
		{
			m_updatesFromBrowser = true;
			try
			{
				var sldr = sender as Slider;
				// The sun's intensity is the slider value divided by BRIGHTNESS_KOEF. Otherwise
				// every selected item, at the top level or one level down, is sent to the
				// controller once the drag ends.
				if (m_sunMode)
				{
					ActionManager.CurrentActionsLink.EL_UpdateSunIntensity((float)(sldr.Value / BRIGHTNESS_KOEF));
				}
				else
				{
					var selLights = new List<LightItem>();
					foreach (LightItem item in m_lights)
					{
						if (m_selectedLights.Contains(item.SourceType))
						{
							selLights.Add(item);
						}
						if (item.ChildrenElements != null)
						{
							foreach (LightItem i in item.ChildrenElements)
							{
								if (m_selectedLights.Contains(i.SourceType))
								{
									selLights.Add(i);
								}
							}
						}
					}
					ChangeLightBrightnessBySliderController.Instance.SetInsideLightBrightness(selLights);
				}
			}
			finally
			{
				m_updatesFromBrowser = false;
			}
		}

		/// <summary>
		/// Grabbing a row's slider first makes that row selected, or adds it under Ctrl. The
		/// brightness of the resulting selection is then stored in the controller before the values
		/// begin to change.
		/// </summary>
		private void OnSliderBrightness_DragStarted(object sender, DragStartedEventArgs e)
		{
			m_updatesFromBrowser = true;
			try
			{
				LightItem sel = GetListViewItemClicked((FrameworkElement)e.OriginalSource, m_listViewMain).DataContext as LightItem;
				if (sel == null)
				{
					return;
				}
				m_selectedChain = null;
				Priteza.Datamodel.Architect.Lights.Light selLight = sel.SourceType as Priteza.Datamodel.Architect.Lights.Light;
				if (selLight != null && selLight.Container != null)
				{
					m_selectedChain = sel;
				}
				m_currentSliderElement = sel;
				ProcessItemsSelectingWhileMovingSlider(sel);
				ChangeLightBrightnessBySliderController.Instance.StoreBrightnessBeforeSliderDrag(m_selectedLights);
			}
			finally
			{
				m_updatesFromBrowser = false;
			}
		}

		private void OnSliderBrightness_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
		{
			m_updatesFromBrowser = true;
			try
			{
                // Value changes are ignored while the main window is minimized, before handlers
                // are attached, with no room, or while code itself is updating the slider.
                if (Get.EditionManager.CurrentEdtion.MainForm.WindowState == System.Windows.Forms.FormWindowState.Minimized)
                {
                    return;
                }
				if (!handlersAttached)
				{
					return;
				}
				if (Room == null)
				{
					return;
				}
				if (m_localUpdatingSlider)
				{
					return;
				}
                var sldr = sender as Slider;
 
				TreeViewItem listVewItem = GetListViewItemClicked(
                   e.OriginalSource as FrameworkElement, m_listViewMain);
				if (listVewItem == null)
				{
					return;
				}
				var sel = listVewItem.DataContext as LightItem;
				ProcessItemsSelectingWhileMovingSlider(sel);

				// With several lights selected, a row with children sets the same brightness on
				// all its children. A single light shifts the other selected lights by the same
				// delta. With one selection only the current item changes.
				if (m_selectedLights.Count > 1)
				{
					//one with children - can be complex light or simple light
					if (sel?.ChildrenElements != null && sel.ChildrenElements.Count > 0)
					{
						UpdateBrightness(sel, sldr.Value);
					}
					else // one light
					{
						UpdateMultiLightItemsBrightnes(sel, sldr.Value);
					}
				}
				else
				{
					m_currentlySelectedLight.Brightness = sldr.Value;
				}
				if (m_sunMode)
				{
					ActionManager.CurrentActionsLink.EL_UpdateSunIntensity((float)(sldr.Value / BRIGHTNESS_KOEF));
				}
				else
				{
					var selLights = new List<LightItem>();
					foreach (LightItem item in m_lights)
					{
						if (m_selectedLights.Contains(item.SourceType))
						{
							selLights.Add(item);
						}
						if (item.ChildrenElements != null)
						{
							foreach (LightItem child in item.ChildrenElements)
							{
								if (m_selectedLights.Contains(child.SourceType))
								{
									selLights.Add(child);
								}
							}
						}
					}
					// The controller is called with true during the drag.
					// OnSliderBrightness_DragCompleted makes the final call without it.
					ChangeLightBrightnessBySliderController.Instance.SetInsideLightBrightness(selLights, true);
					// A group row has no light of its own, so it shows the first selected child's
					// brightness.
					if (sel.SourceType == null && selLights.Count > 0)
					{
						sel.Brightness = selLights[0].Brightness;
					}
				}
			}
			finally
			{
				m_updatesFromBrowser = false;
			}
		}

		/// <summary>
		/// Applies one brightness to an item and all its direct children. For the sun it sends
		/// value / BRIGHTNESS_KOEF instead. m_localUpdatingSlider is raised for the whole update,
		/// so the resulting slider changes are not handled again.
		/// </summary>
		private void UpdateBrightness(LightItem item, double brightness)
		{
			m_localUpdatingSlider = true;
			item.Brightness = brightness;
			if (item.SourceType is Sun)
			{
				ActionManager.CurrentActionsLink.EL_UpdateSunIntensity((float)brightness / BRIGHTNESS_KOEF);
			}
			else
			{
				var selLights = new List<LightItem>();
				if (item.SourceType != null)
				{
					selLights.Add(item);
				}
				if (item.ChildrenElements != null)
				{
					selLights.AddRange(item.ChildrenElements);
				}
				foreach (LightItem selLight in selLights)
				{
					selLight.Brightness = brightness;
				}
				ChangeLightBrightnessBySliderController.Instance.SetInsideLightBrightness(selLights, true);
			}
			m_localUpdatingSlider = false;
		}

		/// <summary>
		/// Under Ctrl an unselected item is added to the selection. Without Ctrl the item becomes
		/// the single selection, unless it is already the only selected item.
		/// </summary>
		private void ProcessItemsSelectingWhileMovingSlider(LightItem sel)
		{
			if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
			{
				if (!m_selectedLights.Contains(sel.SourceType))
				{
					UpdateSelectionFromTree(sel, true);
				}
			}
			else
			{
				if (sel == m_currentlySelectedLight && m_selectedLights != null && m_selectedLights.Count == 1)
				{
					return;
				}
				m_currentlySelectedLight = sel;
				SelectSingleItem(sel);
			}
		}
        
		/// <summary>
		/// Moves the dragged item to the new value and shifts every other selected light by the
		/// same delta, clamped to the range. Moving the dragged item from 200 to 300 gives a delta
		/// of +100: a light at 9950 is capped at 10000 and one at 50 goes to 150. With a delta of
		/// -100 a light at 60 would fall below zero, so it is set to 1.
		/// </summary>
		private void UpdateMultiLightItemsBrightnes(LightItem majorItem, double intensity)
		{
			var minorItems = new List<LightItem>();
			foreach (var light in m_selectedLights)
			{
				if (light != majorItem.SourceType)
				{
					LightItem item = GetLightItem(light, m_lights);
					if (item != null)
					{
						minorItems.Add(item);
					}
				}
			}
			var delta = intensity - majorItem.Brightness;
			majorItem.Brightness = intensity;
			int minIntensityValue = 1;
			foreach (var item in minorItems)
			{
				if (item.Brightness + delta < 0)
				{
					item.Brightness = minIntensityValue;
				}
				else if (item.Brightness + delta > 10000)
				{
					item.Brightness = 10000;
				}
				else
				{
					item.Brightness += delta;
				}
			}
		}

		/// <summary>
		/// Routes the enable check box by row type. The sun toggles sun lighting. A light goes
		/// through the single-light enable changer and refreshes its parent row. A group row
		/// toggles all its child lights together and refreshes each child's members and thumbnail.
		/// The clicked row's thumbnail is updated last in every case.
		/// </summary>
		private void OnCheckBoxIsEnabled_Checked(object sender, RoutedEventArgs e)
		{
			m_updatesFromBrowser = true;
			try
			{
				CheckBox cb = sender as CheckBox;
				TreeViewItem listVewItem = GetListViewItemClicked(
					e.OriginalSource as FrameworkElement, m_listViewMain);
				if (listVewItem == null)
				{
					return;
				}
				var sel = listVewItem.DataContext as LightItem;
				if (sel.SourceType is Sun)
				{
					// Touching the sun's check box also puts the explorer in sun mode.
					m_sunMode = true;
					ActionManager.CurrentActionsLink.EL_SunIsEnabled_CheckChangedHandler(cb.IsChecked.Value);
				}
				else if (sel.SourceType is Priteza.Datamodel.Architect.Lights.Light)
				{
					SinglLightEnableChanger.ProceedWithLightBrightnessChanging(
                        (Priteza.Datamodel.Architect.Lights.Light)sel.SourceType, 
                        cb.IsChecked.Value);
					if (sel.ParentElement != null)
					{
						sel.ParentElement.InitializeMembers(false);
					}
				}
				else if (sel.ChildrenElements != null)
				{
					var selLights = new List<Priteza.Datamodel.Architect.Lights.Light>();
					foreach (LightItem item in sel.ChildrenElements)
					{
						var light = item.SourceType as Priteza.Datamodel.Architect.Lights.Light;
						if (light != null)
						{
							selLights.Add(light);
						}
					}
					MultiLightEnableChanger.ControlLightsEnabling(selLights, cb.IsChecked.Value);
					foreach (LightItem item in sel.ChildrenElements)
					{
						item.InitializeMembers(false);
						UpdateLightThumbnail(item);
					}
				}
                UpdateLightThumbnail(sel);
            }
			finally
			{
				m_updatesFromBrowser = false;
			}
		}

        private void UpdateLightThumbnail(LightItem sel)
        {
            sel.Thumbnail = LightItemManager.GetImage(sel.SourceType);
        }

        private void OnContextMenuItem_Click(object sender, RoutedEventArgs e)
		{
			var originalSender =  e.OriginalSource as MenuItem;
			var func = originalSender.Tag as CommandMenuFunction;
			func.RunScript();
		}

		/// <summary>
		/// Rebuilds the context menu for the clicked row. The sun gets its own command set. Lights
		/// get commands for the lights returned by GetItemsForContextMenu, and the menu stays empty
		/// when there are none. A null entry in the command list becomes a separator.
		/// </summary>
		private void InitContextMenu(LightItem lightItem)
		{
			ClearContextMenuItems();
			if (lightItem == null)
			{
				return;
			}
			bool isSun = false;
			if (lightItem.SourceType is Sun)
			{
				isSun = true;
			}
			List<CommandMenuFunction> commands = new List<CommandMenuFunction>();
			var converter = new System.Windows.Forms.KeysConverter();
			if (isSun)
			{
				commands.Add(new ResetSun());
				commands.Add(new EditOffsetSunYawCMF());
				commands.Add(new DisplayLightitingCMF(false));
				commands.Add(null);
				commands.Add(new EditSunDayTimeCMF(false));
			}
			else
			{
				LightCollection selectedLights = GetItemsForContextMenu();
                //one or more lights not selected
				if (selectedLights == null || selectedLights.Count == 0)
				{
					return;
				}
				commands.Add(new EditLightPosition(selectedLights));
				commands.Add(new EditLightDirection(selectedLights));
				// A selection containing a portal light gets lighting display without a light
				// argument. Several lights get rotation editing instead. A single light gets
				// lighting display for that light.
				if (selectedLights.OfType<PortalLight>().Any())
				{
					commands.Add(new DisplayLightitingCMF(false));
				}
				else if (selectedLights.Count > 1)
				{
					commands.Add(new EditLightRotation(selectedLights));
				}
				else
				{
					commands.Add(new DisplayLightitingCMF(selectedLights[0], !isSun));
				}
				if (Get.UIManager.ViewMode != ViewModes.RemoteDesign)
				{
					commands.Add(new EditLightRGBCMF());
				}
				// Cut & Paste
				commands.Add(null);
				commands.Add(new EditPasteArrayCMF(selectedLights));
			}
			foreach (var command in commands)
			{
				if (command == null)
				{
					Separator sep = new Separator();
					sep.Margin = new Thickness(-28, 1, 2, 1);
					sep.VerticalContentAlignment = VerticalAlignment.Center;
					sep.Padding = new Thickness(0);
					sep.Background = ColorSchemaBrushes.ContextMenuBorderBrush;
					ExplorerContextMenu.Items.Add(sep);
					continue;
				}
				var item = new MenuItem
				{
					Header = command.ItemText(),
					Tag = command,
					IsEnabled = command.IsEnabled(),
					InputGestureText = command.InputChord != System.Windows.Forms.Keys.None
							? converter.ConvertToString(command.InputChord)
							: string.Empty
                };
				// A command with an image shows it as the menu icon. Otherwise its checked state
				// is shown instead.
				if (command.ItemImage() != null)
				{
					item.Icon = new Image()
					{
						Source = command.ItemImage().ToImageSource()
					};
				}
				else
				{
					item.IsChecked = command.ItemIsChecked();
				}
				ExplorerContextMenu.Items.Add(item);
			}
		}

		/// <summary>
		/// When the clicked chain piece qualifies under SelectOnePiceOfChain, the menu acts on that
		/// one light. Otherwise it acts on the whole current selection.
		/// </summary>
		private LightCollection GetItemsForContextMenu() {
			if (SelectOnePiceOfChain())
			{
				var selectedLights = new LightCollection();
				var light = m_selectedChain.SourceType as Priteza.Datamodel.Architect.Lights.Light;
			    if (light != null)
			    {
			        selectedLights.Add(light);
			    }
			    return selectedLights;
			}
		    return m_selectedLights;
		}
        
		private void TextBox_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
		{
			m_updatesFromBrowser = true;
			try
			{
				if (e.Key == System.Windows.Input.Key.Return)
				{
					// Enter moves focus to the brightness label, which raises LostFocus and so
					// applies the typed value.
					m_labelBrightness.Focus();
				}
			}
			finally
			{
				m_updatesFromBrowser = false;
			}
		}
        
		private void TextBox_GotFocus(object sender, RoutedEventArgs e)
		{
			m_updatesFromBrowser = true;
			try
			{
				LightItem sel = ((TextBox) sender).DataContext as LightItem;
				if (sel == null)
				{
					return;
				}
                m_curBrightness = sel.Brightness;
			}
			finally
			{
				m_updatesFromBrowser = false;
			}
		}

		private void TextBox_LostFocus(object sender, RoutedEventArgs e)
		{
			m_updatesFromBrowser = true;
			try
			{
				TextBoxChangeBrightness(sender);
			}
			finally
			{
				m_updatesFromBrowser = false;
			}
		}

		/// <summary>
		/// Applies typed brightness to the row and its children. Text that does not parse gives 0
		/// and, like any value of 0 or less or above the row's MaxBrightness, is replaced by the
		/// brightness captured when the box gained focus.
		/// </summary>
		private void TextBoxChangeBrightness(object sender)
		{
			var txtBox = sender as TextBox;
			LightItem sel = txtBox.DataContext as LightItem;
			if (sel == null)
			{
				return;
			}
            int newBrightness = -1;
            int.TryParse(txtBox.Text, out newBrightness);
			if (newBrightness > sel.MaxBrightness || newBrightness <= 0)
			{
				txtBox.Text = m_curBrightness.ToString();
			}
			else
			{
                UpdateBrightness(sel, newBrightness);
			}
		}

		///<summary>
		///  Called when the Expander in a LightItem is checked or expanded.
		///</summary>
		private void Expander_Checked(object sender, RoutedEventArgs e)
		{
			LightItem li = (sender as ToggleButton)?.DataContext as LightItem;
			if (li == null)
			{
				return;
			}
			// Records the expanded state per item name in LightItemManager.
			LightItemManager.UpdateRootState(li.Name, true);
		}

	    ///<summary>
		///  Called when the Expander in a LightItem is unchecked or collapsed.
		///</summary>
		private void Expander_Unchecked(object sender, RoutedEventArgs e)
		{
			LightItem li = (sender as ToggleButton)?.DataContext as LightItem;
			if (li == null)
			{
				return;
			}
			LightItemManager.UpdateRootState(li.Name, false);
		}

		/// <summary>
		/// Sorts objects in the explorer tree according to the given selection criteria
		/// </summary>
		public void Sort()
		{
			// Forcing a rebuild makes LightItemManager recreate the items in their current order.
			BuildView(true);
		}

		public void Search(string searchText)
		{
		}

		/// <summary>
		/// Set the explorer to group al lights
		/// </summary>
		public void Group(bool group)
		{
			BuildView(true);
		}
		#endregion

	}
}
