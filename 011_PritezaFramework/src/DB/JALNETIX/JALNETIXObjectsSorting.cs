/*
 * Reorders lists of ISanitary catalogue items, mostly so that items matching the size of a cabinet
 * already placed in the current room come first. The Sort overloads pick a strategy from the
 * series type key and the filter type in SanitaryDatabaseFilters. The strategies are plain
 * type-key order, reference-size ordering for base, wall and tall cabinets, or, for Highboard, a
 * split into filter categories that are sorted and then interleaved round-robin. The reference
 * size comes from GetIDMObjectFromRoom when the room has a matching cabinet, otherwise from fixed
 * defaults or from items picked out of the list itself. Most paths rearrange the caller's list in
 * place by swapping items to the front with MoveToTopListItem. Nested comparers rank items by
 * their position in two static priority lists.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework.Exceptions;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Datamodel.Priteza.Datamodel;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;

namespace Priteza.Framework.DB.IDM
{
    /// <summary>
    /// Has no instance fields: every method works only on the list passed in, the two static
    /// priority lists and the room state read through GetIDMObjectFromRoom.
    /// </summary>
    public class IDMObjectsSorting
    {
        /// <summary>
        /// Priority order for the type-key comparers. Position 0 ranks highest after mapping:
        /// BaseCabinet maps to 10 and Worktop to 1. Any key not listed, such as Highboard, maps to
        /// -1 and sorts below all listed keys.
        /// </summary>
        private static readonly List<IDMTypeKeys> comparerTypeKeysList = new List<IDMTypeKeys>()
        {
            IDMTypeKeys.BaseCabinet,
            IDMTypeKeys.WallCabinet,
            IDMTypeKeys.TallCabinet,
            IDMTypeKeys.WorktopUpstandProfile,
            IDMTypeKeys.PlinthBoard,
            IDMTypeKeys.COLUMN,
            IDMTypeKeys.ADDITIONAL_PART_FOR_BASE_PIECES,
            IDMTypeKeys.ADDITIONAL_PART_FOR_WALL_PIECES,
            IDMTypeKeys.CorniceProfile,
            IDMTypeKeys.Worktop
        };

        /// <summary>
        /// Priority order for IDMSanitaryComparerByTypeClassKey: Normal maps to 5, MODEL_RANGE_TOP
        /// to 1, and an unlisted class to -1.
        /// </summary>
        private static readonly List<IDMTypeKeyClass> typeKeysClassList = new List<IDMTypeKeyClass>()
        {
            IDMTypeKeyClass.Normal,
            IDMTypeKeyClass.SINKS,
            IDMTypeKeyClass.UNDERSINK_CABINETS,
            IDMTypeKeyClass.MODEL_RANGE_BASE,
            IDMTypeKeyClass.MODEL_RANGE_TOP
        };

        /// <summary>
        /// Objects sorting by main IDM Base Type key
        /// </summary>
        public List<ISanitary> Sort(List<ISanitary> objects)
        {
            // An ascending sort with the type-key comparer puts unlisted keys first and
            // BaseCabinet last. The same list instance is returned after sorting in place.
            objects.Sort(new IDMSanitaryComparerByTypeKey());
            return objects;
        }

        #region Sorting for BRAND/SERIES
        public void Sort(List<ISanitary> objectsToSort, IDatabaseBrand databaseBrand)
        {
            // Reversing the ascending comparer order puts BaseCabinet first, Worktop last among
            // listed keys, and unlisted keys at the very end. List.Sort is not stable, so items
            // with the same key keep no particular order.
            objectsToSort.Sort(new IDMSanitaryComparerByTypeKey()); objectsToSort.Reverse();
        }

        /// <summary>
        /// Same ordering as the brand overload: descending type-key priority, in place.
        /// </summary>
        public void Sort(List<ISanitary> objectsToSort, IDatabaseSeries databaseSeries)
        {
            objectsToSort.Sort(new IDMSanitaryComparerByTypeKey()); objectsToSort.Reverse();
        }
        #endregion
        #region Sorting by IDM type keys
        public List<ISanitary> Sort(List<ISanitary> objectsToSort, SanitaryDatabaseFilters filters)
        {
            // The series is usable only when the filters carry a KitchenDatabaseSeries whose
            // Series is an IDMSanitaryTypeKeySeries; otherwise the plain type-key ordering below
            // applies.
            var series = (filters.DatabaseSeries as KitchenDatabaseSeries)?.Series as IDMSanitaryTypeKeySeries;
            if (series != null)
            {
                // A base cabinet series under GWFilter2 is ranked only by thickness and height
                // taken from the room's base cabinet, with no width step. Any other base cabinet
                // filter uses the full reference-size sort.
                if (series.TypeKey == (uint)IDMTypeKeys.BaseCabinet && filters != null && filters.IDMObjectFilter?.IDMFilterType == IDMFilterTypes.GWFilter2)
                {
                    SortBaseCabinetsGW(objectsToSort, IDMTypeKeys.BaseCabinet);
                }
                else if (series.TypeKey == (uint)IDMTypeKeys.BaseCabinet)
                {
                    SortBaseCabinets(objectsToSort);
                }
                else if (series.TypeKey == (uint)IDMTypeKeys.WallCabinet)
                {
                    SortWallCabinets(objectsToSort, filters);
                }

                // This chain tests type keys that differ from those in the chain above, so at most
                // one sort runs. Tall cabinets take the thickness-and-height path under GWFilter1
                // rather than GWFilter2.
                if (series.TypeKey == (uint)IDMTypeKeys.TallCabinet && filters != null && filters.IDMObjectFilter?.IDMFilterType == IDMFilterTypes.GWFilter1)
                {
                    SortBaseCabinetsGW(objectsToSort, IDMTypeKeys.TallCabinet);
                }
                else if (series.TypeKey == (uint)IDMTypeKeys.TallCabinet)
                {
                    SortHighCabinets(objectsToSort);
                }
                else if (series.TypeKey == (uint)IDMTypeKeys.Highboard)
                {
                    // This is the only branch that returns a list. The filter type is null when
                    // filters has no IDMObjectFilter, which makes SortAllCabinets split the items
                    // across every configured filter.
                    return SortAllCabinets(objectsToSort, (IDMTypeKeys)series.TypeKey, filters?.IDMObjectFilter?.IDMFilterType);
                }
            }
            else
            {
                objectsToSort.Sort(new IDMSanitaryComparerByTypeKey()); objectsToSort.Reverse();
            }

            // Every other path has already sorted objectsToSort in place, so callers read their
            // own list when null comes back.
            return null;
        }

        /// <summary>
        /// Sorts in place around a reference base cabinet size. The room's base cabinet supplies
        /// thickness, height and width when one exists; otherwise the defaults stand and only the
        /// height is taken from the list.
        /// </summary>
        private void SortBaseCabinets(List<ISanitary> objectsListToSort)
        {
            var baseCabinetData = GetIDMObjectFromRoom(IDMTypeKeys.BaseCabinet);
            double baseCabinetThickness = 555d,
                   baseCabinetHeight = 724d,
                   baseCabinetWidth = 600d;

            if (baseCabinetData != null)
            {
                baseCabinetThickness = baseCabinetData.Thickness;
                baseCabinetHeight = baseCabinetData.Height;
                baseCabinetWidth = baseCabinetData.Width;
            }
            else
            {
                // Reference height is the lowest Normal-class item that has thickness 555 and is
                // at least 600 high. For example, candidate heights 724, 800 and 650 give 650. If
                // there is no candidate, 724 stays.
                var objectsCurrSeries = objectsListToSort
                .Where(a => a.ContainsThickness(555) && a.Height >= 600 && a.GetIDMObjectData().IDMObject.TypeKeyClass == IDMTypeKeyClass.Normal)
                .OrderBy(c => c.Height);
                if (objectsCurrSeries.Any())
                {
                    baseCabinetHeight = objectsCurrSeries.FirstOrDefault().Height;
                }
            }
            SortSanitaryObjectsWithSameSize(objectsListToSort, baseCabinetThickness, baseCabinetHeight, baseCabinetWidth);
        }

        /// <summary>
        /// Returns a new list and leaves objectsToSort as it was. Items are grouped into categories
        /// keyed by filter type and sorted within each category: by price for Highboard, by
        /// thickness and height for the GW filters, otherwise by reference size. The categories are
        /// then merged by taking one item from each in turn.
        /// </summary>
        public List<ISanitary> SortAllCabinets(List<ISanitary> objectsToSort, IDMTypeKeys jalneTixTypeKey, IDMFilterTypes? jalneTixFilterTypes = null)
        {
            // Computed once for all categories. For type keys other than base, wall and tall
            // cabinet, the 555/724/600 defaults are returned unchanged.
            var (baseCabinetThickness, baseCabinetHeight, baseCabinetWidth) = CalculateCabinetSize(objectsToSort, jalneTixTypeKey, jalneTixFilterTypes);
            var allSortedCategories = new Dictionary<IDMFilterTypes, List<ISanitary>>();
            List<ISanitary> sortedInFilter = new List<ISanitary>();
            bool action;
            if (jalneTixFilterTypes != null)
            {
                var filter = jalneTixFilterTypes.Value;
                // With an explicit filter type, nothing is matched against filters: the whole list
                // forms one category, so the merge below returns that category in its sorted
                // order.
                allSortedCategories.Add(filter, new List<ISanitary>(objectsToSort));

                if (jalneTixTypeKey == IDMTypeKeys.Highboard)
                {
                    SortByHeightAndPrice(allSortedCategories[filter]);
                }
                else if (filter == IDMFilterTypes.GWFilter2 || filter == IDMFilterTypes.GWFilter1)
                {
                    SortSanitaryBySize(allSortedCategories[filter], baseCabinetThickness, baseCabinetHeight);
                }
                else
                {
                    SortSanitaryObjectsWithSameSize(allSortedCategories[filter], baseCabinetThickness, baseCabinetHeight, baseCabinetWidth);
                }
            }
            else
            {
                // An empty filter list sends every item to the FilterNoHasTypeKeyClass category
                // below.
                var subfilterObjs = GetFilters(jalneTixTypeKey);

                // first item in the list will be used as a base filter to find the remaining items
                var objectsBaseFilter = new List<ISanitary>(objectsToSort);
                // Cascade: the first filter receives all items, and each later filter receives
                // only what the previous one rejected. For example, with items p, q, r, s where F1
                // matches p and r and F2 matches q, the result is F1 = [p, r], F2 = [q], and s is
                // left over.
                foreach (var filtr in subfilterObjs)
                {
                    // If two filters share a filter type, the second reuses the existing category.
                    // The leftovers handed down to it do not enter that category and are replaced
                    // by the list rebuilt on the next line.
                    if (!allSortedCategories.ContainsKey(filtr.IDMFilterType))
                    {
                        allSortedCategories.Add(filtr.IDMFilterType, new List<ISanitary>(objectsBaseFilter));
                    }

                    // Collects only this filter's rejects, which become the next filter's input.
                    objectsBaseFilter = new List<ISanitary>();
                    for (int i = 0; i < allSortedCategories[filtr.IDMFilterType].Count; i++)
                    {
                        var currentIDMObject = allSortedCategories[filtr.IDMFilterType][i].GetIDMObjectData().IDMObject;
                        if (!filtr.IsCorrespondingFilters(currentIDMObject))
                        {
                            objectsBaseFilter.Add(allSortedCategories[filtr.IDMFilterType][i]);
                            // RemoveAt shifts the next item into position i, so i is stepped back
                            // so that item is not skipped.
                            allSortedCategories[filtr.IDMFilterType].RemoveAt(i); i--;
                        }
                    }

                    if (jalneTixTypeKey == IDMTypeKeys.Highboard)
                    {
                        SortByHeightAndPrice(allSortedCategories[filtr.IDMFilterType]);
                    }
                    else if (filtr.IDMFilterType == IDMFilterTypes.GWFilter2 || filtr.IDMFilterType == IDMFilterTypes.GWFilter1)
                    {
                        SortSanitaryBySize(allSortedCategories[filtr.IDMFilterType], baseCabinetThickness, baseCabinetHeight);
                    }
                    else
                    {
                        SortSanitaryObjectsWithSameSize(allSortedCategories[filtr.IDMFilterType], baseCabinetThickness, baseCabinetHeight, baseCabinetWidth);
                    }
                }

                // Items matched by no filter form one more category. Dictionary.Add throws
                // ArgumentException if a filter already used FilterNoHasTypeKeyClass as its type.
                if (objectsBaseFilter.Count > 0)
                {
                    allSortedCategories.Add(IDMFilterTypes.FilterNoHasTypeKeyClass, objectsBaseFilter);
                    if (jalneTixTypeKey == IDMTypeKeys.Highboard)
                    {
                        SortByHeightAndPrice(allSortedCategories[IDMFilterTypes.FilterNoHasTypeKeyClass]);
                    }
                    else
                    {
                        SortSanitaryObjectsWithSameSize(allSortedCategories[IDMFilterTypes.FilterNoHasTypeKeyClass], baseCabinetThickness, baseCabinetHeight, baseCabinetWidth);
                    }
                }
            }
            sortedInFilter = new List<ISanitary>();
            // Round-robin merge: each pass takes item itemindex from every category long enough to
            // have one, in the dictionary's enumeration order. With categories [p, r], [q] and
            // [s], the passes give p, q, s and then r. The loop stops after a pass adds nothing,
            // so empty input returns an empty list.
            int itemindex = 0; action = true;
            do
            {
                action = true;
                foreach (KeyValuePair<IDMFilterTypes, List<ISanitary>> basefilter in allSortedCategories)
                {
                    if (basefilter.Value.Count > itemindex)
                    {
                        sortedInFilter.Add(basefilter.Value[itemindex]);
                        action = false;
                    }
                }
                itemindex++;
            } while (action == false);

            return sortedInFilter;
        }

        /// <summary>
        /// Returns the reference thickness, height and width for SortAllCabinets, using the same
        /// room-first rules as the in-place helpers. It never returns early: when the room has no
        /// matching cabinets, the defaults of each case are returned.
        /// </summary>
        private (double, double, double) CalculateCabinetSize(List<ISanitary> objectsToSort, IDMTypeKeys jalneTixTypeKey, IDMFilterTypes? jalneTixFilterTypes = null)
        {
            // Defaults kept for any type key without a case below.
            double baseCabinetThickness = 555d,
                   baseCabinetHeight = 724d,
                   baseCabinetWidth = 600d,
                   wallCabinetHeight;

            switch (jalneTixTypeKey)
            {
                case IDMTypeKeys.BaseCabinet:
                    var baseCabinetData = GetIDMObjectFromRoom(IDMTypeKeys.BaseCabinet);
                    baseCabinetThickness = 555d;
                    baseCabinetHeight = 724d;
                    baseCabinetWidth = 600d;
                    if (baseCabinetData != null)
                    {
                        baseCabinetThickness = baseCabinetData.Thickness;
                        baseCabinetHeight = baseCabinetData.Height;
                        baseCabinetWidth = baseCabinetData.Width;
                    }
                    else
                    {
                        var objectsCurrSeries = objectsToSort
                        .Where(a => a.ContainsThickness(555) && a.Height >= 600 && a.GetIDMObjectData().IDMObject.TypeKeyClass == IDMTypeKeyClass.Normal)
                        .OrderBy(c => c.Height);
                        if (objectsCurrSeries.Any())
                        {
                            baseCabinetHeight = objectsCurrSeries.FirstOrDefault().Height;
                        }
                    }
                    break;
                // Wall cabinet reference: the room's wall cabinet wins. Otherwise the width comes
                // from the room's base cabinet, and thickness and height come from Normal-class
                // items thinner than 400 with that width. The 400/600/600 defaults stay when
                // neither cabinet is in the room.
                case IDMTypeKeys.WallCabinet:
                    var wallCabinetData = GetIDMObjectFromRoom(IDMTypeKeys.WallCabinet);
                    var baseCabinetDataW = GetIDMObjectFromRoom(IDMTypeKeys.BaseCabinet);
                    var highCabinetData = GetIDMObjectFromRoom(IDMTypeKeys.TallCabinet);
                    baseCabinetThickness = 400d;
                    baseCabinetHeight = 600d;
                    baseCabinetWidth = 600d;
                    if (wallCabinetData != null)
                    {
                        baseCabinetThickness = wallCabinetData.Thickness;
                        baseCabinetHeight = wallCabinetData.Height;
                        baseCabinetWidth = wallCabinetData.Width;
                    }
                    else if (baseCabinetDataW != null)
                    {
                        baseCabinetWidth = baseCabinetDataW.Width;
                        var objectsCurrSeries = objectsToSort
                        .Where(a => a.Thickness < 400 && a.Width == baseCabinetWidth && a.GetIDMObjectData().IDMObject.TypeKeyClass == IDMTypeKeyClass.Normal).OrderByDescending(c => c.Height);
                        if (objectsCurrSeries.FirstOrDefault() != null)
                        {
                            baseCabinetThickness = objectsCurrSeries.FirstOrDefault().Thickness;
                        }

                        // Upper bound for the wall cabinet height, used when the room lacks a tall
                        // cabinet.
                        wallCabinetHeight = 700;
                        if (highCabinetData != null && baseCabinetDataW != null)
                        {
                            // Height left above the base cabinet within the tall cabinet height.
                            // For example, tall 2100 and base 724 give 2100 - (724 + 39 + 559) =
                            // 778, so the tallest candidate up to 778 is chosen.
                            wallCabinetHeight = (highCabinetData.Height - (baseCabinetDataW.Height + 39 + (555 + 4)));
                        }

                        objectsCurrSeries = objectsCurrSeries.Where(a => a.Height <= wallCabinetHeight && a.GetIDMObjectData().IDMObject.TypeKeyClass == IDMTypeKeyClass.Normal).OrderByDescending(c => c.Height);
                        if (objectsCurrSeries.FirstOrDefault() != null)
                        {
                            baseCabinetHeight = objectsCurrSeries.FirstOrDefault().Height;
                        }
                    }
                    break;

                // Tall cabinet reference: the room's tall cabinet wins. Otherwise the room's base
                // cabinet gives thickness and width, and the tallest item with exactly those
                // values and at most 2100 high gives the height.
                case IDMTypeKeys.TallCabinet:
                    var highCabinetDataEx = GetIDMObjectFromRoom(IDMTypeKeys.TallCabinet);
                    var baseCabinetDataEx = GetIDMObjectFromRoom(IDMTypeKeys.BaseCabinet);
                    baseCabinetThickness = 555d;
                    baseCabinetHeight = 2100d;
                    baseCabinetWidth = 600d;
                    if (highCabinetDataEx != null)
                    {
                        baseCabinetThickness = highCabinetDataEx.Thickness;
                        baseCabinetHeight = highCabinetDataEx.Height;
                        baseCabinetWidth = highCabinetDataEx.Width;
                    }
                    else if (baseCabinetDataEx != null)
                    {
                        baseCabinetWidth = baseCabinetDataEx.Width;
                        baseCabinetThickness = baseCabinetDataEx.Thickness;
                        var sortedObjectsList = objectsToSort
                        .Where(a => a.Thickness == baseCabinetThickness && a.Width == baseCabinetWidth)
                        .Where(a => a.Height <= 2100)
                        .OrderByDescending(c => c.Height);
                        if (sortedObjectsList.FirstOrDefault() != null)
                        {
                            baseCabinetHeight = sortedObjectsList.FirstOrDefault().Height;
                        }
                    }
                    break;
            }

            return (baseCabinetThickness, baseCabinetHeight, baseCabinetWidth);
        }

        /// <summary>
        /// Builds the ordered filter list that SortAllCabinets cascades through. The column
        /// manager's order is used when it returns a list, and only the Key of each pair is kept.
        /// </summary>
        private List<IDMCombinationObjectFilter> GetFilters(IDMTypeKeys activeTypeKeyFilter)
        {
            List<IDMCombinationObjectFilter> filtersList = new List<IDMCombinationObjectFilter>();
            // A null result here means no column order exists, so the type key's own object
            // filters are used instead.
            List<KeyValuePair<IDMCombinationObjectFilter, bool>> sortedAtColumnFilters = IDMCombinationFiltersColumnManager.GetSortedItems(activeTypeKeyFilter);
            if (sortedAtColumnFilters == null)
            {
                var objFilters = IDMCombinationFilters.GetObjectFilters(activeTypeKeyFilter);
                if (objFilters != null)
                {
                    foreach (var coupled in objFilters)
                    {
                        // The filter named FrameworkStrings.ALL is left out of the cascade. The
                        // result is empty when neither source yields filters.
                        if (coupled.Name != FrameworkStrings.ALL)
                        {
                            filtersList.Add(coupled);
                        }
                    }
                }
            }
            else
            {
                foreach (KeyValuePair<IDMCombinationObjectFilter, bool> selFilter in sortedAtColumnFilters)
                {
                    filtersList.Add(selFilter.Key);
                }
            }

            return filtersList;
        }

        /// <summary>
        /// Ranks by thickness and height of the room's cabinet of the given type key. Without such
        /// a cabinet the list is left untouched, because the defaults below are never passed on.
        /// </summary>
        private void SortBaseCabinetsGW(List<ISanitary> objectsListToSort, IDMTypeKeys jalneTixTypeKeys)
        {
            var baseCabinetGWData = GetIDMObjectFromRoom(jalneTixTypeKeys);
            double baseCabinetGWThickness = 555d,
                   baseCabinetGWHeight = 724d;

            if (baseCabinetGWData != null)
            {
                baseCabinetGWThickness = baseCabinetGWData.Thickness;
                baseCabinetGWHeight = baseCabinetGWData.Height;
                SortSanitaryBySize(objectsListToSort, baseCabinetGWThickness, baseCabinetGWHeight);
            }
        }

        /// <summary>
        /// In-place counterpart of the WallCabinet case of CalculateCabinetSize. It returns early
        /// instead of using defaults, and falls back to 400 and 600 when the list has no candidate.
        /// </summary>
        private void SortWallCabinets(List<ISanitary> objectsListToSort, SanitaryDatabaseFilters filtersList)
        {
            var wallCabinetData = GetIDMObjectFromRoom(IDMTypeKeys.WallCabinet);
            var baseCabinetData = GetIDMObjectFromRoom(IDMTypeKeys.BaseCabinet);
            var highCabinetData = GetIDMObjectFromRoom(IDMTypeKeys.TallCabinet);
            // With neither a wall nor a base cabinet in the room, there is no reference size and
            // the order is unchanged.
            if (wallCabinetData == null && baseCabinetData == null)
            {
                return;
            }

            double baseCabinetW = 0d;
            double baseCabinetH = 0d;
            double baseCabinetWidth = 0d;
            if (wallCabinetData != null)
            {
                baseCabinetW = wallCabinetData.Thickness;
                baseCabinetH = wallCabinetData.Height;
                baseCabinetWidth = wallCabinetData.Width;
            }
            else if (baseCabinetData != null)
            {
                baseCabinetWidth = baseCabinetData.Width;
                var objectsCurrSeries = objectsListToSort.Where(a => a.Thickness < 400 && a.Width == baseCabinetWidth && a.GetIDMObjectData().IDMObject.TypeKeyClass == IDMTypeKeyClass.Normal)
                .OrderByDescending(c => c.Height);
                // If no thin item of the base cabinet width exists, the narrowed query below is
                // empty too, so the fallbacks 400 and 600 are applied together.
                if (objectsCurrSeries.FirstOrDefault() != null)
                {
                    baseCabinetW = objectsCurrSeries.FirstOrDefault().Thickness;
                }
                else
                {
                    baseCabinetW = 400;
                }

                double wallCabinetHeight = 700;
                if (highCabinetData != null && baseCabinetData != null)
                {
                    // Same height budget as in CalculateCabinetSize: tall 2100 and base 724 leave
                    // 778.
                    wallCabinetHeight = highCabinetData.Height - (baseCabinetData.Height + 39 + (555 + 4));
                }

                objectsCurrSeries = objectsCurrSeries.Where(a => a.Height <= wallCabinetHeight && a.GetIDMObjectData().IDMObject.TypeKeyClass == IDMTypeKeyClass.Normal).OrderByDescending(c => c.Height);
                if (objectsCurrSeries.FirstOrDefault() != null)
                {
                    baseCabinetH = objectsCurrSeries.FirstOrDefault().Height;
                }
                else
                {
                    baseCabinetH = 600;
                }
            }

            // True when filtersList or its IDMObjectFilter is null. In that case the fallback
            // branch of SortSanitaryObjectsWithSameSize also groups items by type-key class.
            bool isFilterEmpty = !(filtersList?.IDMObjectFilter != null);
            SortSanitaryObjectsWithSameSize(objectsListToSort, baseCabinetW, baseCabinetH, baseCabinetWidth, isFilterEmpty);
        }

        /// <summary>
        /// Sorts tall cabinets in place around a reference size. Without a tall or base cabinet in
        /// the room the order is unchanged. Otherwise the room's tall cabinet wins, or the base
        /// cabinet's thickness and width select the tallest item up to 2100.
        /// </summary>
        private void SortHighCabinets(List<ISanitary> objectsListToSort)
        {
            var highCabinetData = GetIDMObjectFromRoom(IDMTypeKeys.TallCabinet);
            var baseCabinetData = GetIDMObjectFromRoom(IDMTypeKeys.BaseCabinet);

            if (highCabinetData == null && baseCabinetData == null)
            {
                return;
            }

            double highCabinetThickness = 0d;
            double highCabinetHeight = 0d;
            double highCabinetWidth = 0d;
            if (highCabinetData != null)
            {
                highCabinetThickness = highCabinetData.Thickness;
                highCabinetHeight = highCabinetData.Height;
                highCabinetWidth = highCabinetData.Width;
            }
            else if (baseCabinetData != null)
            {
                highCabinetWidth = baseCabinetData.Width;
                highCabinetThickness = baseCabinetData.Thickness;
                // Thickness and width must equal the base cabinet's exactly. With no such item,
                // 2100 becomes the reference height.
                var objectsCurrSeries = objectsListToSort
                .Where(a => a.Thickness == highCabinetThickness && a.Width == highCabinetWidth)
                .Where(a => a.Height <= 2100)
                .OrderByDescending(c => c.Height);
                if (objectsCurrSeries.FirstOrDefault() != null)
                {
                    highCabinetHeight = objectsCurrSeries.FirstOrDefault().Height;
                }
                else
                {
                    highCabinetHeight = 2100;
                }
            }

            SortSanitaryObjectsWithSameSize(objectsListToSort, highCabinetThickness, highCabinetHeight, highCabinetWidth);
        }

        /// <summary>
        /// Moves items into three bands at the front: exact size with the reference width, then the
        /// other items of that thickness and height from widest down, and everything else after
        /// them. The parameter objectWidth is compared with Thickness. When nothing matches
        /// thickness and height, the items of the reference height go first instead.
        /// </summary>
        private void SortSanitaryObjectsWithSameSize(List<ISanitary> objectsListToSort, double objectWidth, double objectHeight, double baseCabinetWidth, bool withoutBaseTypeKeyClassSorting = false)
        {
            // Exact double equality, so a thickness of 555.0001 does not match 555.
            IEnumerable<ISanitary> objBasedonWith = objectsListToSort.Where(a => a.Thickness == objectWidth && a.Height == objectHeight);
            objBasedonWith = objBasedonWith.OrderBy(c => c.Width);

            // These queries are lazy and are re-run against the list as MoveToTopListItem reorders
            // it. Their membership depends only on item sizes, so the swaps do not change which
            // items match.
            var wallCabinetSizeByWidth = objBasedonWith.Where(a => a.Width == baseCabinetWidth);
            List<ISanitary> sortedObjectsList = new List<ISanitary>();
            if (wallCabinetSizeByWidth.Count() > 0)
            {
                // All items here share one width, and OrderByDescending is stable, so they keep
                // the list's current order.
                List<ISanitary> sortedWallCabinet = wallCabinetSizeByWidth.OrderByDescending(a => a.Width).ToList();
                MoveToTopListItem(objectsListToSort, sortedWallCabinet, 0);
            }

            if (objBasedonWith.Count() > 0)
            {
                // Contains re-runs the width query for each item. The reassignment also means the
                // check further down sees only the items left after the width band.
                objBasedonWith = objBasedonWith.Where(a => !wallCabinetSizeByWidth.Contains(a));
                sortedObjectsList = objBasedonWith.OrderByDescending(a => a.Width).ToList();
                int moveIndexByCount = wallCabinetSizeByWidth.Count();
                // Starts right after the width band. For example, with reference 555/724/600 and
                // items A(600), B(400) and C(900), all 555 thick and 724 high, the result is A, C,
                // B, followed by the remaining items.
                MoveToTopListItem(objectsListToSort, sortedObjectsList, moveIndexByCount);
            }

            // Both counts are zero only when no item has the reference thickness and height. If
            // every such item also had the reference width, this branch is skipped.
            if (objBasedonWith.Count() == 0 && wallCabinetSizeByWidth.Count() == 0)
            {
                sortedObjectsList = objectsListToSort.Where(a => a.Height == objectHeight).OrderByDescending(a => a.Width).ToList();
                if (withoutBaseTypeKeyClassSorting)
                {
                    // The ascending class comparer reversed gives Normal first and unlisted
                    // classes last. List.Sort is not stable, so the width order within one class
                    // is not guaranteed to survive.
                    sortedObjectsList.Sort(new IDMSanitaryComparerByTypeClassKey()); sortedObjectsList.Reverse();
                }

                MoveToTopListItem(objectsListToSort, sortedObjectsList, 0);
            }
        }

        /// <summary>
        /// Brings exact thickness-and-height matches to the front widest first. The second pass
        /// then re-sorts every item of the reference height to the front by ascending width.
        /// </summary>
        private void SortSanitaryBySize(List<ISanitary> objectsListToSort, double baseCabinetThickness, double baseCabinetHeight)
        {
            IEnumerable<ISanitary> objectsWithSizeBasedonBaseCabinet = objectsListToSort.Where(a => a.Thickness == baseCabinetThickness && a.Height == baseCabinetHeight);
            objectsWithSizeBasedonBaseCabinet = objectsWithSizeBasedonBaseCabinet.OrderBy(a => a.Width);
            List<ISanitary> sortedObjectsList = new List<ISanitary>();
            if (objectsWithSizeBasedonBaseCabinet.Count() > 0)
            {
                sortedObjectsList = objectsWithSizeBasedonBaseCabinet.OrderByDescending(a => a.Width).ToList();
                MoveToTopListItem(objectsListToSort, sortedObjectsList, 0);
            }

            // OrderBy is stable, so at equal widths the items ranked by the first pass stay ahead.
            // For example, with X(555, 600), Z(555, 300) and Y(600, 600), all 724 high, the first
            // pass gives X, Z, Y and this pass gives Z, X, Y.
            sortedObjectsList = objectsListToSort.Where(a => a.Height == baseCabinetHeight).OrderBy(a => a.Width).ToList();
            MoveToTopListItem(objectsListToSort, sortedObjectsList, 0);
        }

        /// <summary>
        /// Orders ascending by Price alone, in place. Items with equal prices keep no guaranteed
        /// order.
        /// </summary>
        private void SortByHeightAndPrice(List<ISanitary> objectsListToSort)
        {
            objectsListToSort.Sort((a, b) => a.Price.CompareTo(b.Price));
        }

        /// <summary>
        /// Swaps each item of itemsToMove, in order, into consecutive positions of allItems starting at moveIndex.
        /// </summary>
        /// <param name="allItems">List that is rearranged in place</param>
        /// <param name="itemsToMove">Items to place, matched by ObjectID</param>
        /// <param name="moveIndex">Position of the first placed item</param>
        public void MoveToTopListItem(List<ISanitary> allItems, List<ISanitary> itemsToMove, int moveIndex = 0)
        {
            foreach (ISanitary currItem in itemsToMove)
            {
                // The index is looked up again for each item, because earlier swaps may have moved
                // it. An ObjectID not found gives -1, which makes the indexer throw
                // ArgumentOutOfRangeException.
                int currentItemIndex = allItems.FindIndex(a => a.ObjectID == currItem.ObjectID);
                ISanitary SanitaryObjectReplacement = allItems[currentItemIndex];
                // The item displaced from moveIndex takes the moved item's old slot, so the rest
                // of the list is not order-preserving. For example, moving [c] to 0 in [a, b, c,
                // d] gives [c, b, a, d].
                allItems[currentItemIndex] = allItems[moveIndex];
                allItems[moveIndex] = SanitaryObjectReplacement;
                moveIndex++;
            }
        }

        /// <summary>
        /// Returns a new list and leaves the input untouched. It keeps base cabinets that are at
        /// least 500 thick with heights from 700 inclusive to 950 exclusive, lowest first.
        /// </summary>
        private List<ISanitary> SortSanitaryObjectsBySize(List<ISanitary> objectsListToSort)
        {
            var currObjectsSorted = objectsListToSort
                .Where(a => a.GetIDMObjectData().IDMObject.BaseType == IDMTypeKeys.BaseCabinet
                    && a.Thickness >= 500 && (a.Height >= 700 && a.Height < 950))
                .OrderBy(x => x.Height);
            List<ISanitary> sortedObjects = new List<ISanitary>();
            sortedObjects.AddRange(currObjectsSorted);

            return sortedObjects;
        }
        #endregion Sorting by IDM type keys

        /// <summary>
        /// Finds the reference cabinet that every size-based sort measures against. It matches on
        /// IDMObject.BaseType and reads the room state on each call.
        /// </summary>
        public static IDMObjectData GetIDMObjectFromRoom(IDMTypeKeys typeKey)
        {
            // Current room object first, then the first object in the current room with the same IDM type key
            var baseCabinetPiece = Get.CurRoomObject?.SanitaryObject?.GetIDMObjectData()?.IDMObject?.BaseType == typeKey ? Get.CurRoomObject.SanitaryObject?.GetIDMObjectData() : null;
            if (baseCabinetPiece != null)
            {
                return baseCabinetPiece;
            }

            if (Get.CurLevel?.CurrentRoom == null)
            {
                return null;
            }

            var hierarchyRoomObjList = new List<IDMObjectData>();
            // Matches are kept in RoomObjects enumeration order, so the first one in that order is
            // returned. An item whose data has no IDMObject would throw on the BaseType read.
            foreach (RoomObject currObjectInRoom in Get.CurLevel.CurrentRoom.RoomObjects)
            {
                var cabinetPiece = currObjectInRoom.SanitaryObject?.GetIDMObjectData();
                // Objects without IDM data are skipped; the result is null when none match or
                // no room is current.
                if (cabinetPiece != null && (cabinetPiece.IDMObject.BaseType == typeKey))
                {
                    hierarchyRoomObjList.Add(cabinetPiece);
                }
            }

            return hierarchyRoomObjList.FirstOrDefault();
        }

        #region Sorting by Price in Collections
        /// <summary>
        /// Sorts in place by the price each item would have under the given variation, and returns
        /// the same list. Prices are recalculated inside every comparison, so CalculatePrice runs
        /// twice per comparison.
        /// </summary>
        public List<ISanitary> SortByPrice(List<ISanitary> sanitaryObjectsToShow, IDMVariationProperties jalneTixVariation)
        {
            sanitaryObjectsToShow.Sort((a, b) =>
            {
                // Items without IDM data keep their stored price for comparison.
                var aPrice = (double)a.Price;
                var bPrice = (double)b.Price;

                var jalnetixObjA = a.GetIDMObjectData()?.IDMObject;
                if (jalnetixObjA != null)
                {
                    // The variation is applied only for pricing. A copy of the object's own
                    // variation is taken first and set back right after, so the object keeps its
                    // own variation after each comparison.
                    var originalIDMVariationA = jalnetixObjA.GetVariarionPropertiesCopy();
                    jalnetixObjA.SetVariarionProperties(jalneTixVariation);
                    aPrice = jalnetixObjA.CalculatePrice();
                    jalnetixObjA.SetVariarionProperties(originalIDMVariationA);
                }

                var jalnetixObjB = b.GetIDMObjectData()?.IDMObject;
                if (jalnetixObjB != null)
                {
                    var originalIDMVariationB = jalnetixObjB.GetVariarionPropertiesCopy();
                    jalnetixObjB.SetVariarionProperties(jalneTixVariation);
                    bPrice = jalnetixObjB.CalculatePrice();
                    jalnetixObjB.SetVariarionProperties(originalIDMVariationB);
                }

                return aPrice.CompareTo(bPrice);
            });

            return sanitaryObjectsToShow;
        }
        #endregion Sorting by Price in Collections

        #region Comparers
        /// <summary>
        /// Object sorting using IDMTypeKeys list
        /// </summary>
        public class IDMObjectComparerByTypeKey : IComparer<IDMObject>
        {
            /// <summary>
            /// IDM Objecs comparing by IDMTypeKeys list
            /// </summary>
            public int Compare(IDMObject first, IDMObject second)
            {
                // Maps position to priority: index 0 becomes Count, so BaseCabinet gets 10 and
                // Worktop 1, while a key not in the list stays -1.
                int firstListIndex = comparerTypeKeysList.IndexOf(first.BaseType);
                if (firstListIndex >= 0)
                {
                    firstListIndex = comparerTypeKeysList.Count - firstListIndex;
                }

                int secondListIndex = comparerTypeKeysList.IndexOf(second.BaseType);
                if (secondListIndex >= 0)
                {
                    secondListIndex = comparerTypeKeysList.Count - secondListIndex;
                }

                // Only the sign is returned, never a difference. For example, BaseCabinet (10)
                // against Worktop (1) gives 1, so an ascending sort places BaseCabinet after
                // Worktop.
                if (firstListIndex == secondListIndex)
                {
                    return 0;
                }
                else if (firstListIndex > secondListIndex)
                {
                    return 1;
                }
                else
                {
                    return -1;
                }
            }
        }

        /// <summary>
        /// ISanitary objecs comparing by IDMTypeKeys list
        /// </summary>
        public class IDMSanitaryComparerByTypeKey : IComparer<ISanitary>
        {
            /// <summary>
            /// Ascending use of this comparer yields unlisted keys, then Worktop, up to BaseCabinet
            /// last. The Sort overloads that reverse afterwards put BaseCabinet first.
            /// </summary>
            public int Compare(ISanitary first, ISanitary second)
            {
                int firstListIndex = comparerTypeKeysList.IndexOf(first.GetIDMObjectData().IDMObject.BaseType);
                if (firstListIndex >= 0)
                {
                    // Same mapping as the IDMObject comparer: BASE becomes 10, TABLETOP 1,
                    // and a key not in the list stays -1. Each call fetches object data for both
                    // items, so an item without IDM object data throws here.
                    firstListIndex = comparerTypeKeysList.Count - firstListIndex;
                }

                int secondListIndex = comparerTypeKeysList.IndexOf(second.GetIDMObjectData().IDMObject.BaseType);
                if (secondListIndex >= 0)
                {
                    secondListIndex = comparerTypeKeysList.Count - secondListIndex;
                }

                if (firstListIndex == secondListIndex)
                {
                    return 0;
                }
                else if (firstListIndex > secondListIndex)
                {
                    return 1;
                }
                else
                {
                    return -1;
                }
            }
        }

        /// <summary>
        /// ISanitary objecs comparing by IDMTypeKeyClass list
        /// </summary>
        public class IDMSanitaryComparerByTypeClassKey : IComparer<ISanitary>
        {
            public int Compare(ISanitary first, ISanitary second)
            {
                // Normal maps to 5 and MODEL_RANGE_TOP to 1, while an unlisted class or an item
                // without IDM object data either stays -1 or throws. Ascending use puts Normal
                // last.
                int firstListIndex = typeKeysClassList.IndexOf(first.GetIDMObjectData().IDMObject.TypeKeyClass);
                if (firstListIndex >= 0)
                {
                    firstListIndex = typeKeysClassList.Count - firstListIndex;
                }

                int secondListIndex = typeKeysClassList.IndexOf(second.GetIDMObjectData().IDMObject.TypeKeyClass);
                if (secondListIndex >= 0)
                {
                    secondListIndex = typeKeysClassList.Count - secondListIndex;
                }

                if (firstListIndex == secondListIndex)
                {
                    return 0;
                }
                else if (firstListIndex > secondListIndex)
                {
                    return 1;
                }
                else
                {
                    return -1;
                }
            }
        }
        #endregion Comparers
    }
}
