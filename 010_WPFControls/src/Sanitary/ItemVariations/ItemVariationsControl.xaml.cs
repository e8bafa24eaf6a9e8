/*
 * Drives the sanitary item-variations panel for the current room object: a horizontal selector of
 * variation groups, a sub-list of choices for the selected group, and an info panel. The
 * constructor subscribes to the current-room-object change and edition-loaded events. When the
 * object changes to a different InternalID, Fill rebuilds the selector, raises its selection
 * notification and reloads the info panel. Picking a sub-list entry writes the variation or series
 * into the object's sanitary data, invalidates the object so it is redrawn and reloads the info
 * panel. When the apply-to-all box is ticked, the same choice is passed to VariationsHelper for
 * the other objects in the room.
 */
using System;

namespace WPFControls.Sanitary.ItemVariations
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Priteza.Datamodel.Architect.SanitaryObjects;
    using Priteza.Framework;
    using Priteza.Framework.Sanitary.Variation;
    using NineRays.Obfuscator;


    /// <summary>
    /// Interaction logic for ItemVariationsControl.xaml
    /// </summary>
    [NotObfuscate]
    public partial class ItemVariationsControl : UserControl
    {
        #region Constructors...
        /// <summary>
        /// Initializes a new instance of the <see cref="ItemVariationsControl"/> class.
        /// </summary>
        public ItemVariationsControl()
        {
            InitializeComponent();
            Priteza.Datamodel.Document.Updator.CurRoomObject.Change
                += OnCurrentRoomObjectChanged;
            Get.EditionManager.EditionLoadedEvent += OnEditionManager_EditionLoadedEvent;
        }

        void OnEditionManager_EditionLoadedEvent()
        {
            // Clearing the flag makes the next Fill set the check box and button captions from
            // FrameworkStrings again, so they pick up the newly loaded edition's strings.
            m_isTranslated = false;
        }
        #endregion

        #region Event Handling...
        public void Fill()
        {
            TranslateIfNecessary();
            // The sub-list is emptied before the selector is rebuilt, so choices belonging to the
            // previous object are not left on screen.
            m_subvariationsList.Clear();
            m_objectSelector.Fill();
            // Raising the selector's change notification explicitly lets its handlers run after
            // every fill, even when the selected index ends up with the same value as before.
            m_objectSelector.RaiseVariationChangedExplicitly();
            UpdateInfoPanel();
            // Records which object this fill was for, so OnCurrentRoomObjectChanged can skip
            // repeat notifications; -1 stands for no current object.
            m_lastRoomObjectID = Get.CurRoomObject == null ? -1
                : Get.CurRoomObject.InternalID;
        }

        private void OnCurrentRoomObjectChanged()
        {
            var roomObject = Get.CurRoomObject;

            // A notification for the same InternalID leaves the panel as it is, while a null
            // object always falls through to Fill.
            if (roomObject != null && roomObject.InternalID == m_lastRoomObjectID)
                return;
            
            // The selection report is sent only while the control is visible, but the refill
            // happens either way.
            if(IsVisible) 
                new Priteza.PritezaUtils.UserReports.SanitaryModeSelectObjectReport().BlankInvoke();
            Fill();
            m_lastRoomObjectID = roomObject == null ? -1 : roomObject.InternalID;
        }

        private void OnWindowMouseEnter(object sender, MouseEventArgs e)
        {
            m_objectSelector.AnimateMouseEnter();
            m_subvariationsList.AnimateMouseEnter();
        }

        private void OnWindowMouseLeave(object sender, MouseEventArgs e)
        {
            m_objectSelector.AnimateMouseLeave();
            m_subvariationsList.AnimateMouseLeave();
        }

        /// <summary>
        /// Handles a newly selected group in the selector; anything that is not a
        /// VariationGroupItem is ignored.
        /// </summary>
        private void OnVariationGroupChanged(object item)
        {
            VariationGroupItem vgItem = item as VariationGroupItem;

            if (vgItem == null)
                return;

            // Leaves the sub-list unchanged when the current object carries no sanitary data.
            if (Get.CurRoomObject.SanitaryObject == null) return;

            m_subvariationsList.Fill(vgItem);
        }

        private void OnSubvariationsList_SelectionChanged(object item)
        {
            if (item == null)
                return;

            // A VariationItem replaces the chosen item within the selector's selected group, and a
            // SeriesItem switches the object's series. Both selected objects are cast, so the
            // selector's selection must be a VariationGroupItem here.
            if (item is VariationItem)
                ChangeVariationItem((VariationGroupItem)m_objectSelector.GetSelectedItem(),
                                    ((VariationItem)item).SanitaryVariationItem);
            else if (item is SeriesItem)
                ChangeSeries((SeriesItem)item);

            // Both kinds of change then invalidate the object for redrawing, reload the info panel
            // and, only if apply-to-all is checked, spread the choice over the room.
            UpdateCurrentRoomObjectIn3D();
            UpdateInfoPanel();
            ChangeVariationForAllObjects();
        }

        private void ChangeSeries(SeriesItem seriesItem)
        {
            var svm = new SanitaryVariationManager(seriesItem.SanitaryObject);
            svm.SetSelectedSeries(seriesItem.SanitarySeries);
            ((VariationGroupItem)m_objectSelector.GetSelectedItem()).SelectedVariationName = seriesItem.SeriesName;
            // The index is captured because Fill rebuilds the selector and selects its first
            // entry. It is restored only if the list is still long enough: index 2 comes back with
            // three or more entries, but with two the selection stays at 0.
            int index = m_objectSelector.m_centeredList.SelectedIndex;
            Fill();
            if (m_objectSelector.m_centeredList.Items.Count > index)
                m_objectSelector.m_centeredList.SelectedIndex = index;
        }

        private void ChangeVariationItem(VariationGroupItem groupItem, ISanitaryVariationItem item)
        {
            var svManager = new SanitaryVariationManager(groupItem.SanitaryObject);
            // The choice is written into the sanitary object first, then copied onto the selected
            // selector entry so its display matches.
            svManager.SetSelectedVariationItem(groupItem.VariationGroup, item);

            var varGroupItem = m_objectSelector.GetSelectedItem() as VariationGroupItem;
            
            if (varGroupItem != null)
                varGroupItem.SelectedVariationItem = item;

            // After a material change, the selector compares its groups with the object's current
            // groups and swaps one that no longer matches.
            if(groupItem.VariationGroup.VariationType == SanitaryVariationTypes.Material)
                m_objectSelector.UpdateMaterialVariations();
        }

        /// <summary>
        /// Marks the current object stale: it refreshes the order number, drops the cached bitmap
        /// and 3D object, clears HasUniqueMaterial and notifies the change manager about the Object
        /// aspect. Nothing happens when no object is current.
        /// </summary>
        private static void UpdateCurrentRoomObjectIn3D()
        {
            var roomObject = Get.CurRoomObject;
            if (roomObject == null) return;
            roomObject.RefreshOrederNumber();
            roomObject.InvalidateBitmap();
            roomObject.InvalidateObject3D();
            roomObject.HasUniqueMaterial = false;
            Priteza.Framework.ModuleCommunications.ChangeManager.Invalidate(roomObject,
                Priteza.Framework.ModuleCommunications.ChangeAspect.Object);
        }

        private void UpdateInfoPanel()
        {
            m_infoPanel.SetObject(Get.CurRoomObject);
        }

        /// <summary>
        /// Ticking the box applies the sub-list's current selection at once, without waiting for
        /// the next pick.
        /// </summary>
        private void OnCheckBoxApplyToAll_Checked(object sender, RoutedEventArgs e)
        {
            ChangeVariationForAllObjects();
        }

        private void ChangeVariationForAllObjects()
        {
            // A null IsChecked counts as unchecked, so nothing is spread unless the box is
            // explicitly ticked.
            if (!m_checkBoxApplyToAll.IsChecked.GetValueOrDefault()) return;

            // Only the sub-list's selected entry is spread: variation items and series items go to
            // different helper methods, and other types are ignored.
            object currentItem = m_subvariationsList.GetCurrentItem();

            if (currentItem == null) return;

            var varItem = currentItem as VariationItem;

            if (varItem != null)
            {
                VariationsHelper.Instance.ApplyVariationChangeToTheRoom(varItem.SanitaryVariationItem);
            }
            else
            {
                var seriesItem = currentItem as SeriesItem;
                if (seriesItem != null)
                {
                    VariationsHelper.Instance.ApplySeriesChangeToTheRoom(seriesItem.SanitarySeries);
                }
            }

        }

        /// <summary>
        /// Unlike ChangeVariationForAllObjects, this pushes the selected item of every group in the
        /// selector and skips groups with no selection. It runs after a reset.
        /// </summary>
        private void ChangeAllVariationsForObjects()
        {
            if (!m_checkBoxApplyToAll.IsChecked.GetValueOrDefault()) return;

            foreach (VariationGroupItem item in m_objectSelector.GetItems())
            {
                if (item.SelectedVariationItem != null)
                {
                    VariationsHelper.Instance.ApplyVariationChangeToTheRoom(item.SelectedVariationItem);
                }
            }
        }

        private void OnButtonReset_Click(object sender, RoutedEventArgs e)
        {
            var varGroupItem = m_objectSelector.GetSelectedItem() as VariationGroupItem;
            if (varGroupItem == null) return;

            // The reset goes straight to the sanitary object of the selected entry, then the
            // object is redrawn and the panel refilled with the selector position kept as in
            // ChangeSeries.
            varGroupItem.SanitaryObject.ResetVariations();
            UpdateCurrentRoomObjectIn3D();
            int index = m_objectSelector.m_centeredList.SelectedIndex;
            Fill();
            if (m_objectSelector.m_centeredList.Items.Count > index)
                m_objectSelector.m_centeredList.SelectedIndex = index;

            ChangeAllVariationsForObjects();
        }

        private void TranslateIfNecessary()
        {
            // Captions are assigned at most once until an edition load clears m_isTranslated.
            if (m_isTranslated) return;
            m_checkBoxApplyToAll.Content = FrameworkStrings.ITEM_VARIATIONS_APPLY_TO_ALL;
            m_buttonReset.Content = FrameworkStrings.ITEM_VARIATIONS_RESET;
            m_isTranslated = true;
        }
        #endregion

        /// <summary>
        /// True once the captions have been set from FrameworkStrings; reset to false by each
        /// edition load.
        /// </summary>
        private bool m_isTranslated;
        /// <summary>
        /// InternalID of the object the panel was last filled for; -1 means none.
        /// </summary>
        private int m_lastRoomObjectID = -1;

    }
}
