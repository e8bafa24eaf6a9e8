/*
 * Filters and orders combination filters using a position list fetched for the current type key,
 * and collects the objects that match a chosen filter or type key. The constructor stores the full
 * list and type keys and builds SortedFilters once. UpdateItems rebuilds SortedFilters from the
 * stored full list. Both object lookups scan m_objects and read each item as IDMObjectData.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Sanitary.Sets;

namespace WPFControls.ObjectTypesViewer
{
    public class IDMTypesManager
    {
        List<IDMCombinationObjectFilter> m_allCombinations;
        List<IDMCombinationObjectFilter> m_iDMFilteredCombinations;
        List<ISanitary> m_objects;
        private string IDMCombinationObjectFilterItems = "";

        public List<IDMTypeKeys> TypeKeys { get; }

        public IDMTypesManager(List<IDMCombinationObjectFilter> iDMCombinations, List<IDMTypeKeys> typeKeys, List<ISanitary> objects)
        {
            m_allCombinations = iDMCombinations;
            // TypeKeys must be set before FilterCombination runs, because it calls GetIDMTypeKey
            // to choose which position list to fetch.
            TypeKeys = typeKeys;
            List<IDMCombinationObjectFilter> result = FilterCombination(m_allCombinations);
            m_iDMFilteredCombinations = result;
            m_objects = objects;
        }
        private List<IDMCombinationObjectFilter> FilterCombination(List<IDMCombinationObjectFilter> allCombinations)
        {
            if (allCombinations == null) return null;
            var pairIDMFilterPositions = Priteza.Framework.DB.IDM.IDMCombinationFiltersColumnManager.GetSortedItems(GetIDMTypeKey());

            // With no position list, the input list itself is returned, unfiltered and in its
            // original order.
            if (pairIDMFilterPositions == null) return allCombinations;
            List<IDMCombinationObjectFilter> result = new List<IDMCombinationObjectFilter>();
            foreach (IDMCombinationObjectFilter item in allCombinations)
            {
                // Only combinations whose entry in the position list is false are dropped;
                // combinations with no entry are kept.
                if (IsVisibleItem(pairIDMFilterPositions, item.IDMFilterType))
                {
                    result.Add(item);
                }
            }
            // Reversing and then inserting each shown entry at index 0 puts the shown entries
            // first, in position-list order. For shown entries A, B, C, the reversed loop inserts
            // C, then B, then A, giving A, B, C followed by the rest.
            pairIDMFilterPositions.Reverse();
            foreach (var pair in pairIDMFilterPositions)
            {
                if (pair.Value)
                {
                    var res = GetFilerItem(result, pair.Key.IDMFilterType);
                    if (res != null)
                    {
                        result.Remove(res);
                        result.Insert(0, res);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the first combination with the given filter type, or null when none has it.
        /// </summary>
        private IDMCombinationObjectFilter GetFilerItem(List<IDMCombinationObjectFilter> result, IDMFilterTypes id)
        {
            foreach (var item in result)
            {
                if (item.IDMFilterType == id)
                {
                    return item;
                }
            }
            return null;
        }

        private bool IsVisibleItem(List<KeyValuePair<IDMCombinationObjectFilter, bool>> filters, IDMFilterTypes id)
        {
            foreach (var item in filters)
            {
                if (item.Key.IDMFilterType == id)
                {
                    return item.Value;
                }
            }
            // A filter type missing from the position list counts as visible.
            return true;
        }

        public List<IDMCombinationObjectFilter> SortedFilters => m_iDMFilteredCombinations;

        /// <summary>
        /// Falls back to ObjectsTypes when TypeKeys is null or empty; otherwise only the first key
        /// is used.
        /// </summary>
        public IDMTypeKeys GetIDMTypeKey() => TypeKeys == null || TypeKeys.Count <= 0 ? IDMTypeKeys.ObjectsTypes : TypeKeys[0];

        internal SanitaryCollection GetSanitaryForFilter(IDMCombinationObjectFilter filter)
        {
            SanitaryCollection result = new SanitaryCollection();
            foreach (var item in m_objects)
            {
                var idmObject = item as IDMObjectData;
                if (filter.IsCorrespondingFilters(idmObject.IDMObject))
                {
                    result.Add(item);
                }
            }
            return result;
        }

        internal void UpdateItems()
        {
            List<IDMCombinationObjectFilter> result = FilterCombination(m_allCombinations);
            m_iDMFilteredCombinations = result;
        }

        internal SanitaryCollection GetSanitaryForTypeKey(IDMTypeKeys typeKey)
        {
            SanitaryCollection result = new SanitaryCollection();
            foreach (var item in m_objects)
            {
                var idmObject = item as IDMObjectData;
                // Matches on the object's base type only, not on any filter.
                if (typeKey == idmObject.IDMObject.BaseType)
                {
                    result.Add(item);
                }
            }
            return result;
        }
    }
}
