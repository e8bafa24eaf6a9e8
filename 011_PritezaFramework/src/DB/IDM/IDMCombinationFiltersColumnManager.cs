/*
 * Keeps, for each IDM type key, an ordered list of combination object filters, each paired with a
 * boolean flag, and persists it as one delimited string in the current user's settings. The
 * dictionary is built lazily from that string on the first get or set and is then served from
 * memory. Every set replaces one type's list and immediately rewrites the whole setting string
 * from all cached types. Filters are stored by the integer value of their filter type and resolved
 * back against the filters that the combination filter source currently offers for that type.
 */
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using System.Collections.Generic;
using Priteza.Datamodel.Priteza.Datamodel.IDM;

namespace Priteza.Framework.DB.IDM
{
    public class IDMCombinationFiltersColumnManager
    {
        /// <summary>
        /// Null until the first get or set. After that it is never reloaded, so the setting string
        /// is only read once per process and afterwards only written.
        /// </summary>
        private static Dictionary<IDMTypeKeys, List<KeyValuePair<IDMCombinationObjectFilter, bool>>> _sortedItems;

        /// <summary>
        /// Returns a new list holding the same pairs, so a caller can reorder or trim it without
        /// touching the cache. Returns null when the type has no stored entry, which includes every
        /// type when the setting is empty.
        /// </summary>
        public static List<KeyValuePair<IDMCombinationObjectFilter, bool>> GetSortedItems(IDMTypeKeys typeKey)
        {
            if (_sortedItems == null)
            {
                LoadSortedItems();
            }
            if (_sortedItems.ContainsKey(typeKey))
            {
                return new List<KeyValuePair<IDMCombinationObjectFilter, bool>>(_sortedItems[typeKey]);
            }
            return null;
        }

        /// <summary>
        /// Parses a string such as "K:3,True;5,False|L:7,False": '|' separates types, ':' splits
        /// key from filters, ';' separates filters and ',' splits the filter type number from the
        /// flag.
        /// </summary>
        private static void LoadSortedItems()
        {
            _sortedItems = new Dictionary<IDMTypeKeys, List<KeyValuePair<IDMCombinationObjectFilter, bool>>>();
            // An empty setting leaves an empty dictionary, not null, so the lazy-load check does
            // not run again.
            if (string.IsNullOrEmpty(Get.PritezaSettings.CurrentUserSettings.SortedIDMCombinationObjectFilters))
            {
                return;
            }
            string[] typeEntries = Get.PritezaSettings.CurrentUserSettings.SortedIDMCombinationObjectFilters.Split('|');
            foreach (string typeEntry in typeEntries)
            {
                string[] parts = typeEntry.Split(':');
                IDMTypeKeys typeKey;
                // Segments without exactly one ':' or with an unknown key are skipped;
                // Enum.TryParse accepts the enum names that SaveSortedItems writes as well as
                // numeric values.
                if (parts.Length == 2 && System.Enum.TryParse<IDMTypeKeys>(parts[0], out typeKey))
                {
                    if (!_sortedItems.ContainsKey(typeKey))
                    {
                        _sortedItems.Add(typeKey, new List<KeyValuePair<IDMCombinationObjectFilter, bool>>());
                    }
                    List<KeyValuePair<IDMCombinationObjectFilter, bool>> items = new List<KeyValuePair<IDMCombinationObjectFilter, bool>>();
                    string[] filterEntries = parts[1].Split(';');
                    foreach (string filterEntry in filterEntries)
                    {
                        string[] values = filterEntry.Split(',');
                        int filterType;
                        bool value;
                        // A malformed pair such as "3" or "x,True" is skipped; bool.TryParse
                        // ignores case, so "true" and "True" both parse.
                        if (values.Length == 2 && int.TryParse(values[0], out filterType) && bool.TryParse(values[1], out value))
                        {
                            IDMCombinationObjectFilter objectFilter = GetObjectFilter(filterType, typeKey);
                            // A stored number that matches none of the type's current filters is
                            // dropped, so the loaded list can be shorter than the saved one.
                            if (objectFilter != null)
                            {
                                items.Add(new KeyValuePair<IDMCombinationObjectFilter, bool>(objectFilter, value));
                            }
                        }
                    }
                    // If the same key appears twice, the later segment replaces the earlier one.
                    _sortedItems[typeKey] = items;
                }
            }
        }

        /// <summary>
        /// Linear search over the type's filters that returns the first one whose filter type cast
        /// to int equals the stored number, or null.
        /// </summary>
        private static IDMCombinationObjectFilter GetObjectFilter(int filterType, IDMTypeKeys typeKey)
        {
            List<IDMCombinationObjectFilter> objectFilters = IDMCombinationFilters.GetObjectFilters(typeKey);
            foreach (IDMCombinationObjectFilter objectFilter in objectFilters)
            {
                if ((int)objectFilter.IDMFilterType == filterType)
                {
                    return objectFilter;
                }
            }
            return null;
        }

        /// <summary>
        /// Loads first so that entries for the other types survive the full rewrite in
        /// SaveSortedItems. The caller's list is stored itself, not a copy.
        /// </summary>
        public static void SetSortedItems(List<KeyValuePair<IDMCombinationObjectFilter, bool>> sortedItems, IDMTypeKeys typeKey)
        {
            if (_sortedItems == null)
            {
                LoadSortedItems();
            }
            if (!_sortedItems.ContainsKey(typeKey))
            {
                _sortedItems.Add(typeKey, new List<KeyValuePair<IDMCombinationObjectFilter, bool>>());
            }
            _sortedItems[typeKey] = sortedItems;
            SaveSortedItems();
        }

        private static void SaveSortedItems()
        {
            // Rebuilds the whole string. A type with an empty list is written as "K:", which loads
            // back as an empty list because the lone empty filter entry fails to parse.
            Get.PritezaSettings.CurrentUserSettings.SortedIDMCombinationObjectFilters = "";
            foreach (KeyValuePair<IDMTypeKeys, List<KeyValuePair<IDMCombinationObjectFilter, bool>>> entry in _sortedItems)
            {
                if (!string.IsNullOrEmpty(Get.PritezaSettings.CurrentUserSettings.SortedIDMCombinationObjectFilters))
                {
                    Get.PritezaSettings.CurrentUserSettings.SortedIDMCombinationObjectFilters += "|";
                }
                Get.PritezaSettings.CurrentUserSettings.SortedIDMCombinationObjectFilters = Get.PritezaSettings.CurrentUserSettings.SortedIDMCombinationObjectFilters + entry.Key + ":";
                bool needsSeparator = false;
                foreach (KeyValuePair<IDMCombinationObjectFilter, bool> item in entry.Value)
                {
                    if (needsSeparator)
                    {
                        Get.PritezaSettings.CurrentUserSettings.SortedIDMCombinationObjectFilters += ";";
                    }
                    needsSeparator = true;
                    Get.PritezaSettings.CurrentUserSettings.SortedIDMCombinationObjectFilters = string.Concat(new object[]
                    {
                        Get.PritezaSettings.CurrentUserSettings.SortedIDMCombinationObjectFilters,
                        (int)item.Key.IDMFilterType,
                        ",",
                        item.Value.ToString()
                    });
                }
            }
        }
    }
}
