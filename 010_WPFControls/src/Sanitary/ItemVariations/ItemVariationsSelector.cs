/*
 * Fills the horizontal selector with entries for the current room object's sanitary variations.
 * When the object has more than one series, a series group entry comes first, followed by one
 * entry per variation group sorted by description. PerformFill and UpdateMaterialVariations both
 * load the sanitary object's data on demand and give up if it is still not initialized.
 * UpdateMaterialVariations patches the existing list in place instead of clearing it, swapping one
 * outdated group for a new one at the same position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using WPFControls.Controls;
using Priteza.Framework;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework.Sanitary.Variation;

namespace WPFControls.Sanitary.ItemVariations
{
    public sealed class ItemVariationsSelector : HorizontalSelector
    {
        protected override void PerformFill()
        {
            // Clearing first means every early return below leaves an empty list.
            m_centeredList.Items.Clear();
            if (Get.CurRoomObject == null)
                return;

            var sanitaryObject = Get.CurRoomObject.SanitaryObject;
            if (sanitaryObject == null)
                return;

            // LoadRequiredData is tried once; if the object is still not initialized afterwards,
            // nothing is listed.
            if (!sanitaryObject.IsInitialized())
                sanitaryObject.LoadRequiredData();

            if (!sanitaryObject.IsInitialized())
                return;

            var svManager = new SanitaryVariationManager(sanitaryObject);
            // A series entry appears only when there is more than one series to choose from, and
            // it is added before the sorted groups, so it sits at index 0.
            if (svManager.Series.Count > 1)
                m_centeredList.Items.Add(new SeriesGroupItem(sanitaryObject));
            var variationGroupItems = svManager.VariationGroups
                .Select(variationGroup => new VariationGroupItem(variationGroup, sanitaryObject))
                .ToList();
            // The sort uses VariationGroupItemComparer, which orders entries by Description.
            variationGroupItems.Sort(new VariationGroupItemComparer());
            foreach (VariationGroupItem item in variationGroupItems)
                m_centeredList.Items.Add(item);
            m_centeredList.UpdateLayout();
            if (m_centeredList.Items.Count <= 0) return;
            m_centeredList.SelectedIndex = 0;
            // The first entry is selected on both the centered list and its inner list box, so the
            // two stay in step.
            m_centeredList.m_listBox.SelectedIndex = 0;
        }

        protected override Style GetItemContainerStyle()
        {
            // The dictionary is loaded on every call, and the style is looked up under the key
            // ItemVariationsStyle.
            var rd = new ResourceDictionary { Source = new Uri("WPFControls;component/Sanitary/ItemVariations/ItemVariationsResources.xaml", UriKind.Relative) };
            return (Style)rd["ItemVariationsStyle"];
        }

        public void RaiseVariationChangedExplicitly()
        {
            m_centeredList.RaiseSelectedIndexChangedExplicitly();
        }

        protected override string GetNoItemsInfoText()
        {
            return FrameworkStrings.NO_VARIATIONS_AVAILABLE;
        }

        internal void UpdateMaterialVariations()
        {
            var roomObject = Get.CurRoomObject;
            if (roomObject == null)
                return;

            var sanitaryObject = roomObject.SanitaryObject;
            if (sanitaryObject == null)
                return;

            if (!sanitaryObject.IsInitialized())
                sanitaryObject.LoadRequiredData();

            if (!sanitaryObject.IsInitialized())
                return;

            var svManager = new SanitaryVariationManager(sanitaryObject);
            var variationGroupItems = svManager.VariationGroups
                .Select(variationGroup => new VariationGroupItem(variationGroup, sanitaryObject))
                .ToList();
            variationGroupItems.Sort(new VariationGroupItemComparer());

            // Only one entry of each kind is kept: if several groups differ, the last difference
            // found on each side wins. If either side finds no difference, the list is left
            // unchanged.
            VariationGroupItem itemToRemove = null;
            VariationGroupItem itemToAdd = null;
            foreach (VariationGroupItem item in m_centeredList.Items)
            {
                // Series entries are never removed because they are not in the newly built set.
                // Example: the list holds A, B, C and the object now has A, B, D, so C is marked
                // for removal.
                if (!(item is SeriesGroupItem) && GetItemWithDescription(variationGroupItems, item.Description) == null)
                {
                    itemToRemove = item;
                }
            }

            foreach (VariationGroupItem item in variationGroupItems)
            {
                // Matching is by Description, not by reference, because the new set is built from
                // fresh entry objects.
                if (GetItemWithDescription(m_centeredList.Items, item.Description) == null)
                {
                    itemToAdd = item;
                }
            }

            if (itemToAdd == null || itemToRemove == null) return;

            // The index is taken before removal so the new entry takes the old one's place; in the
            // example, D goes to index 2 where C was.
            int index = m_centeredList.Items.IndexOf(itemToRemove);

            m_centeredList.Items.Remove(itemToRemove);
            m_centeredList.Items.Insert(index, itemToAdd);
            m_centeredList.UpdateLayout();
        }

        /// <summary>
        /// Linear search that returns the first entry with an equal Description, or null; each
        /// element is cast to VariationGroupItem.
        /// </summary>
        private VariationGroupItem GetItemWithDescription(System.Collections.IEnumerable items, string description)
        {
            foreach (VariationGroupItem item in items)
            {
                if (item.Description == description)
                    return item;
            }
            return null;
        }
    }
}
