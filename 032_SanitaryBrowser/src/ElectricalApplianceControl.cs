/*
 * Shows the project's room equipment items in one WPF list and the electrical appliance sets in
 * another, both hosted in WinForms panels. A project item gets a sanitary object in three ways: a
 * drag from the basket, its action button taking the basket's first selection, or a set's action
 * button giving every item the first matching object in that set. LoadProjectItems fills both
 * lists, and the size handlers keep the WPF list widths in step with their hosts. Each edition
 * load re-reads the list strings.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Sanitary.Sets;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Framework;
using Priteza.Framework.Document.Selectors;
using static Priteza.Framework.Get;
using Priteza.Framework.Sanitary.IDM.Helpers;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.Utils.WPF;
using WPFControls;
using WPFControls.IDM;
using DragEventArgs = System.Windows.DragEventArgs;
using Orientation = System.Windows.Controls.Orientation;
using Priteza.MiroTo;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;

namespace SanitaryBrowser
{
	public partial class ElectricalApplianceControl : UserControl
	{
		/// <summary>
		/// Item whose action button was clicked last; it is overwritten on every click, even with
		/// null.
		/// </summary>
		private IDMEquipmentListViewItem m_currentItem;

		public ElectricalApplianceControl()
		{
			// Must run first, because the list view fields used below are created inside it.
			InitializeComponent();
			InitStringResources();

			// Subscription to EditionLoaded so that the strings are translated correctly
			EditionManager.EditionLoadedEvent += EditionManager_EditionLoadedEvent;

			// Drag and drop operations.
			m_itemsInDatabaseListView.ActionButtonClick += OnActionButtonClick;
			m_itemsInDatabaseListView.DropItem += OnDropItem;

			m_itemsInDatabaseListView.DockToLeft();
			m_itemsInDatabaseListView.Margin = new System.Windows.Thickness(40, 0, 0, 0);

			m_electricalSetListView.SetSmallMode(true);
			m_electricalSetListView.DockToLeft();
			m_electricalSetListView.ActionButtonClick += OnSetActionButtonClicked;
		}

		/// <summary>
		/// Reacts only when the drag data offers the database object format. The dragged data
		/// itself is not read: the first entry of the basket's current selection is used, and that
		/// entry is ignored unless it is a database object.
		/// </summary>
		private void OnDropItem(IDMEquipmentListViewItem item, DragEventArgs eventArgs)
		{
			if (eventArgs.Data is null)
				return;

			if (eventArgs.Data.GetDataPresent("Priteza.Datamodel.Priteza.Datamodel.Database.SanitaryDatabaseObject"))
			{
				var objs = SystemDialogController.Instance.BasketBrowserControl.GetSelectedItems();
				if (objs.Count > 0)
				{
					if (objs[0] is Priteza.Datamodel.Priteza.Datamodel.Database.SanitaryDatabaseObject obj)
					{
						OnDropItem(item, obj.SanitaryObject);
					}
				}
			}
		}

		/// <summary>
		/// A mismatched object is rejected after an error message. Otherwise it is assigned, and
		/// the thumbnail is reloaded from the item's IDM object, type key and first equipment type
		/// (null when there is none) before the row is redrawn.
		/// </summary>
		private void OnDropItem(IDMEquipmentListViewItem listViewItem, ISanitary iSanitary)
		{
			if (!CheckObject(iSanitary, listViewItem))
				return;

			SanitaryRegistry.Instance.AssignSanitary(listViewItem, iSanitary, null);

			listViewItem.Thumbnail = SanitaryRegistry.LoadPreviewImage(listViewItem.IDMObject, listViewItem.IDMTypeKey, listViewItem.IDMEquipmentTypes?.FirstOrDefault());
			m_itemsInDatabaseListView.RefreshItem(listViewItem);
		}

        /// <summary>
        /// Shows the error itself, so callers only need to return on false.
        /// </summary>
        private bool CheckObject(ISanitary database, IDMEquipmentListViewItem listViewItem)
		{
			if (!SanitaryRegistry.MatchesSanitary(database, listViewItem.IDMTypeKey, listViewItem.IDMEquipmentTypes, null))
			{
				PritezaMessageBox.Show(this, FrameworkStrings.YOU_HAVE_CHOSEN_AN_INAPPROPRIATE_OBJECT, PritezaMessageBoxTypes.Error);
				return false;
			}

			return true;
		}

		public void LoadProjectItems()
		{
			ObservableCollection<IDMEquipmentListViewItem> projectItems = SanitaryRegistry.Instance.CreateRoomEquipmentItems();
			// Integer division gives the project panel two thirds of the width: 2200 / 3 = 733,
			// then 733 * 2 = 1466.
			m_projectPanel.Width = Width / 3 * 2;
			m_itemsInDatabaseListView.Fill(projectItems);
			// List width is the host width divided by the DPI factor for 1, less the 40 left
			// margin, 4 more and the scroll bar width.
			m_itemsInDatabaseListView.SetWidth(m_elementHostListProjectItem.Width / DpiCompensateHelper.CompensateDpi(1d) - m_itemsInDatabaseListView.Margin.Left - 4d - SystemInformation.VerticalScrollBarWidth);
			LoadElectricalSets();
		}

		private void SetHostItemSize(object sender, EventArgs e)
		{
			m_itemsInDatabaseListView.SetWidth(m_elementHostListProjectItem.Width / DpiCompensateHelper.CompensateDpi(1d) - m_itemsInDatabaseListView.Margin.Left - 4d - SystemInformation.VerticalScrollBarWidth);
			// The set list keeps a DPI-scaled 20 free instead of the margin and scroll bar
			// deduction used above.
			m_electricalSetListView.SetWidth(m_elementHostListKitchenSet.Width / DpiCompensateHelper.CompensateDpi(1d) - DpiCompensateHelper.CompensateDpi(20));
		}

		private void LoadElectricalSets()
		{
			var sets = ObjectsetsManager.Instance.GetSetsForDatabase<KitchenElectricalApplianceSet>("", SanitaryCategoryTypes.ElectricalAppliance, true);
			var setItems = new ObservableCollection<IDMEquipmentListViewItem>();
			foreach (var set in sets)
			{
				var setItem = new IDMEquipmentListViewItem();
				setItem.Name = set.Name;
				// The set stored in Tag is what OnSetActionButtonClicked reads back.
				setItem.Tag = set;
				foreach (ISanitary sanitary in set.GetAllObjects())
				{
					// Brand gets a newline only between entries, so two objects give "Key: 123
					// BrandA;\n456 BrandB;", with the key prefix only where the object has IDM
					// equipment types.
					if (!string.IsNullOrEmpty(setItem.Brand))
						setItem.Brand += "\n";

					if (sanitary is IDMObjectData idmData && idmData.IDMObject.EquipmentTypes != null && idmData.IDMObject.EquipmentTypes.Count > 0)
						setItem.Brand += IDMStringHelper.GetEquipmentKeyName(idmData.IDMObject.EquipmentTypes.FirstOrDefault()) + ": ";

					setItem.Brand += sanitary.OrderNumber + " " + sanitary.BrandName + ";";
				}

				var image = set.Image;
				// Sets without an image get no thumbnail.
				setItem.Thumbnail = image == null ? null : WpfImageUtils.ToImageSource(image);
				setItems.Add(setItem);
			}

			m_electricalSetListView.Fill(setItems);
			m_electricalSetListView.SetWidth(m_elementHostListKitchenSet.Width / DpiCompensateHelper.CompensateDpi(1d) - DpiCompensateHelper.CompensateDpi(20));
		}

		private void OnSetActionButtonClicked(object sender, IDMEquipmentListViewItem obj)
		{
			var set = obj?.Tag as KitchenElectricalApplianceSet;
			// Clicks on null rows or rows not holding a set do nothing.
			if (set == null)
				return;

			var setObjects = set.GetAllObjects();

			// Each project item is matched on its own, so one set object can go to several items,
			// and items with no match keep their current assignment.
			foreach (IDMEquipmentListViewItem item in m_itemsInDatabaseListView.Items)
			{
				var database = CompareObject(item, setObjects);
				if (database is null)
				{
					continue;
				}

				SanitaryRegistry.Instance.AssignSanitary(item, database, null);
				item.Thumbnail = SanitaryRegistry.LoadPreviewImage(item.IDMObject, item.IDMTypeKey, item.IDMEquipmentTypes?.FirstOrDefault());
				m_itemsInDatabaseListView.RefreshItem(item);
            }
		}

		/// <summary>
		/// Returns the first object in set order that matches the item's type key and equipment
		/// types, or null.
		/// </summary>
		private ISanitary CompareObject(IDMEquipmentListViewItem item, IEnumerable<ISanitary> set)
        {
			ISanitary database = null; // the object to return
			foreach (var objectInSet in set)
            {
				if (!SanitaryRegistry.MatchesSanitary(objectInSet, item.IDMTypeKey, item.IDMEquipmentTypes, null))
                {
					continue;
				}
				return objectInSet;
			}
			return database;
        }

		/// <summary>
		/// "Change": the item takes the first object selected in the basket, as a drop does.
		/// </summary>
		private void OnActionButtonClick(object sender, IDMEquipmentListViewItem item)
		{
			m_currentItem = item;
			// Assigns through the same check as a drop, so a mismatched selection also shows the
			// error.
			if (m_currentItem != null && SystemDialogController.Instance.BasketBrowserControl.GetSelectedItems().FirstOrDefault() is Priteza.Datamodel.Priteza.Datamodel.Database.SanitaryDatabaseObject obj)
				OnDropItem(m_currentItem, obj.SanitaryObject);
		}

		/// <summary>
		/// Opens the object set browser; the set list is read again when it closes.
		/// </summary>
		private void m_buttonOpenSanitaryBrowser_Click(object sender, EventArgs e)
		{
			OperationManager.Execute("void ElneNo::ShowObjectsetBrowser(EventHandler)", new EventHandler((o, args) => LoadElectricalSets()));
		}

		private void m_groupBoxKitchenSet_SizeChanged(object sender, EventArgs e)
		{
			// Right-aligns the button with a DPI-scaled gap of 10, clamped at 100 so a narrow box
			// keeps it visible: width 412, button 308 and a gap of 10 give 94, which becomes 100.
			int left = m_electricalGroupBox.Width - m_buttonOpenSanitaryBrowser.Width - DpiCompensateHelper.CompensateDpi(10);
			if (left < 100)
				left = 100;
			m_buttonOpenSanitaryBrowser.Location = new Point(left, 2);
		}

		/// <summary>
		/// set new icon
		/// </summary>
		internal void SetButtonIcon()
		{
			m_buttonOpenSanitaryBrowser.Icon = SkinManager.GetIconById("Main\\openFolder_24.ico", 24);
		}

		private void EditionManager_EditionLoadedEvent()
		{
			// Re-reads the list strings after an edition loads so they appear in the new
			// translation.
			InitStringResources();
		}

		private void InitStringResources()
		{
			m_itemsInDatabaseListView.InitStringResources();
			m_electricalSetListView.InitStringResources();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
		}
	}
}
