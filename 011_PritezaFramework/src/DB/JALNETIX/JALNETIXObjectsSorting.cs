using System;
using System.Linq;
using System.Collections.Generic;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework.Exceptions;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Datamodel.Priteza.Datamodel;

namespace Priteza.Framework.DB.JALNETIX
{
    public class JALNETIXObjectsSorting
    {
        private static readonly List<JALNETIXTypeKeys> comparerTypeKeysList = new List<JALNETIXTypeKeys>()
        {
            JALNETIXTypeKeys.BASE,
            JALNETIXTypeKeys.TOP,
            JALNETIXTypeKeys.EXTRA,
            JALNETIXTypeKeys.APRON,
            JALNETIXTypeKeys.PLINTH,
            JALNETIXTypeKeys.COLUMN,
            JALNETIXTypeKeys.ADDITIONAL_PART_FOR_BASE_PIECES,
            JALNETIXTypeKeys.ADDITIONAL_PART_FOR_WALL_PIECES,
            JALNETIXTypeKeys.DECORATION,
            JALNETIXTypeKeys.TABLETOP
        };

        private static readonly List<JALNETIXTypeKeyClass> typeKeysClassList = new List<JALNETIXTypeKeyClass>()
        {
            JALNETIXTypeKeyClass.BASE_UNITS,
            JALNETIXTypeKeyClass.SINKS,
            JALNETIXTypeKeyClass.UNDERSINK_CABINETS,
            JALNETIXTypeKeyClass.MODEL_RANGE_BASE,
            JALNETIXTypeKeyClass.MODEL_RANGE_TOP
        };

        /// <summary>
        /// Objects sorting by main JALNETIX Base Type key
        /// </summary>
        public List<ISanitary> Sort(List<ISanitary> objects)
        {
            // Ascending, so keys not in comparerTypeKeysList come first and BASE last; the list is
            // sorted in place and returned.
            objects.Sort(new JALNETIXSanitaryComparerByTypeKey());
            return objects;
        }

        #region Sorting for BRAND/SERIES
        public void Sort(List<ISanitary> objectsToSort, IDatabaseBrand databaseBrand)
        {
            // Reverse after an ascending sort puts BASE first and keys not in the list last. The
            // brand argument does not affect the order.
            objectsToSort.Sort(new JALNETIXSanitaryComparerByTypeKey()); objectsToSort.Reverse();
        }

        public void Sort(List<ISanitary> objectsToSort, IDatabaseSeries databaseSeries)
        {
            objectsToSort.Sort(new JALNETIXSanitaryComparerByTypeKey()); objectsToSort.Reverse();
        }
        #endregion
        #region Sorting by JALNETIX type keys
        /// <summary>
        /// Only the PANTRY path returns a new list; every other path reorders objectsToSort in
        /// place and returns null, so callers must check for null.
        /// </summary>
        public List<ISanitary> Sort(List<ISanitary> objectsToSort, SanitaryDatabaseFilters filters)
        {
            // If filters is null this dereference throws, even though later conditions test
            // filters for null.
            var series = (filters.DatabaseSeries as KitchenDatabaseSeries)?.Series as JALNETIXSanitaryTypeKeySeries;
            if (series != null)
            {
                if (series.TypeKey == (uint)JALNETIXTypeKeys.BASE && filters != null && filters.JALNETIXObjectFilter?.JALNETIXFilterType == JALNETIXFilterTypes.GWFilter2)
                {
                    SortBaseCabinetsGW(objectsToSort, JALNETIXTypeKeys.BASE);
                }
                else if (series.TypeKey == (uint)JALNETIXTypeKeys.BASE)
                {
                    SortBaseCabinets(objectsToSort);
                }
                else if (series.TypeKey == (uint)JALNETIXTypeKeys.TOP)
                {
                    SortWallCabinets(objectsToSort, filters);
                }

                // Not an else branch of the checks above; BASE and TOP keys simply don't match
                // here.
                if (series.TypeKey == (uint)JALNETIXTypeKeys.EXTRA && filters != null && filters.JALNETIXObjectFilter?.JALNETIXFilterType == JALNETIXFilterTypes.GWFilter1)
                {
                    SortBaseCabinetsGW(objectsToSort, JALNETIXTypeKeys.EXTRA);
                }
                else if (series.TypeKey == (uint)JALNETIXTypeKeys.EXTRA)
                {
                    SortHighCabinets(objectsToSort);
                }
                else if (series.TypeKey == (uint)JALNETIXTypeKeys.PANTRY)
                {
                    return SortAllCabinets(objectsToSort, (JALNETIXTypeKeys)series.TypeKey, filters?.JALNETIXObjectFilter?.JALNETIXFilterType);
                }
            }
            else
            {
                // Without a type key series the order falls back to the type key order, with BASE
                // first after the reverse.
                objectsToSort.Sort(new JALNETIXSanitaryComparerByTypeKey()); objectsToSort.Reverse();
            }

            return null;
        }

        private void SortBaseCabinets(List<ISanitary> objectsListToSort)
        {
            var baseCabinetData = GetJALNETIXObjectFromRoom(JALNETIXTypeKeys.BASE);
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
                // No base cabinet in the room: keep the default depth 555 and width 600, and take
                // the lowest base unit of at least 600 height with a 555 thickness option as the
                // reference height.
                var objectsCurrSeries = objectsListToSort
                .Where(a => a.ContainsThickness(555) && a.Height >= 600 && a.GetJALNETIXObjectData().JALNETIXObject.TypeKeyClass == JALNETIXTypeKeyClass.BASE_UNITS)
                .OrderBy(c => c.Height);
                if (objectsCurrSeries.Any())
                {
                    baseCabinetHeight = objectsCurrSeries.FirstOrDefault().Height;
                }
            }
            SortSanitaryObjectsWithSameSize(objectsListToSort, baseCabinetThickness, baseCabinetHeight, baseCabinetWidth);
        }

        public List<ISanitary> SortAllCabinets(List<ISanitary> objectsToSort, JALNETIXTypeKeys jalneTixTypeKey, JALNETIXFilterTypes? jalneTixFilterTypes = null)
        {
            // Target size of the cabinet already in the room (or defaults), used to pull matching
            // catalogue items to the top of each category.
            var (baseCabinetThickness, baseCabinetHeight, baseCabinetWidth) = CalculateCabinetSize(objectsToSort, jalneTixTypeKey, jalneTixFilterTypes);
            var allSortedCategories = new Dictionary<JALNETIXFilterTypes, List<ISanitary>>();
            List<ISanitary> sortedInFilter = new List<ISanitary>();
            bool action;
            // With an explicit filter type all objects form a single category, so the merge below
            // returns them in that category's sorted order.
            if (jalneTixFilterTypes != null)
            {
                var filter = jalneTixFilterTypes.Value;
                allSortedCategories.Add(filter, new List<ISanitary>(objectsToSort));

                if (jalneTixTypeKey == JALNETIXTypeKeys.PANTRY)
                {
                    SortByHeightAndPrice(allSortedCategories[filter]);
                }
                else if (filter == JALNETIXFilterTypes.GWFilter2 || filter == JALNETIXFilterTypes.GWFilter1)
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
                var subfilterObjs = GetFilters(jalneTixTypeKey);

                // first item in the list will be used as a base filter to find the remaining items
                var objectsBaseFilter = new List<ISanitary>(objectsToSort);
                // Filters form a chain. Each category starts from what the previous filter
                // rejected, keeps only the items its filter accepts, and passes the rest on, so an
                // item lands in the first filter that accepts it.
                foreach (var filtr in subfilterObjs)
                {
                    // When the same filter type appears more than once, the first list is reused
                    // and only filtered again, so items rejected by the repeated filter move on
                    // and are not added twice.
                    if (!allSortedCategories.ContainsKey(filtr.JALNETIXFilterType))
                    {
                        allSortedCategories.Add(filtr.JALNETIXFilterType, new List<ISanitary>(objectsBaseFilter));
                    }

                    // Reset before scanning, so after the last filter this holds only items that
                    // no filter accepted.
                    objectsBaseFilter = new List<ISanitary>();
                    for (int i = 0; i < allSortedCategories[filtr.JALNETIXFilterType].Count; i++)
                    {
                        var currentJALNETIXObject = allSortedCategories[filtr.JALNETIXFilterType][i].GetJALNETIXObjectData().JALNETIXObject;
                        if (!filtr.IsCorrespondingFilters(currentJALNETIXObject))
                        {
                            objectsBaseFilter.Add(allSortedCategories[filtr.JALNETIXFilterType][i]);
                            // Removing from the list being indexed; i-- keeps the next item from
                            // being skipped.
                            allSortedCategories[filtr.JALNETIXFilterType].RemoveAt(i); i--;
                        }
                    }

                    if (jalneTixTypeKey == JALNETIXTypeKeys.PANTRY)
                    {
                        SortByHeightAndPrice(allSortedCategories[filtr.JALNETIXFilterType]);
                    }
                    else if (filtr.JALNETIXFilterType == JALNETIXFilterTypes.GWFilter2 || filtr.JALNETIXFilterType == JALNETIXFilterTypes.GWFilter1)
                    {
                        SortSanitaryBySize(allSortedCategories[filtr.JALNETIXFilterType], baseCabinetThickness, baseCabinetHeight);
                    }
                    else
                    {
                        SortSanitaryObjectsWithSameSize(allSortedCategories[filtr.JALNETIXFilterType], baseCabinetThickness, baseCabinetHeight, baseCabinetWidth);
                    }
                }

                // Leftover items become a category of their own, so they still take part in the
                // round-robin merge and are not dropped.
                if (objectsBaseFilter.Count > 0)
                {
                    allSortedCategories.Add(JALNETIXFilterTypes.FilterNoHasTypeKeyClass, objectsBaseFilter);
                    if (jalneTixTypeKey == JALNETIXTypeKeys.PANTRY)
                    {
                        SortByHeightAndPrice(allSortedCategories[JALNETIXFilterTypes.FilterNoHasTypeKeyClass]);
                    }
                    else
                    {
                        SortSanitaryObjectsWithSameSize(allSortedCategories[JALNETIXFilterTypes.FilterNoHasTypeKeyClass], baseCabinetThickness, baseCabinetHeight, baseCabinetWidth);
                    }
                }
            }
            // Round-robin merge. Each pass takes the item at itemindex from every category in
            // dictionary enumeration order and stops after a pass that adds nothing. For example,
            // lists of sizes 3, 1 and 2 give the order A0 B0 C0 A1 C1 A2.
            sortedInFilter = new List<ISanitary>();
            // Set to true at the start of every pass; any category that still has an item at
            // itemindex clears it, so the loop runs max(Count) + 1 times.
            int itemindex = 0; action = true;
            do
            {
                action = true;
                foreach (KeyValuePair<JALNETIXFilterTypes, List<ISanitary>> basefilter in allSortedCategories)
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

        private (double, double, double) CalculateCabinetSize(List<ISanitary> objectsToSort, JALNETIXTypeKeys jalneTixTypeKey, JALNETIXFilterTypes? jalneTixFilterTypes = null)
        {
            double baseCabinetThickness = 555d,
                   baseCabinetHeight = 724d,
                   baseCabinetWidth = 600d,
                   wallCabinetHeight;

            switch (jalneTixTypeKey)
            {
                case JALNETIXTypeKeys.BASE:
                    var baseCabinetData = GetJALNETIXObjectFromRoom(JALNETIXTypeKeys.BASE);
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
                        // Same fallback as SortBaseCabinets: the lowest qualifying base unit sets
                        // the height and the 555/600 defaults stay.
                        var objectsCurrSeries = objectsToSort
                        .Where(a => a.ContainsThickness(555) && a.Height >= 600 && a.GetJALNETIXObjectData().JALNETIXObject.TypeKeyClass == JALNETIXTypeKeyClass.BASE_UNITS)
                        .OrderBy(c => c.Height);
                        if (objectsCurrSeries.Any())
                        {
                            baseCabinetHeight = objectsCurrSeries.FirstOrDefault().Height;
                        }
                    }
                    break;
                case JALNETIXTypeKeys.TOP:
                    var wallCabinetData = GetJALNETIXObjectFromRoom(JALNETIXTypeKeys.TOP);
                    var baseCabinetDataW = GetJALNETIXObjectFromRoom(JALNETIXTypeKeys.BASE);
                    var highCabinetData = GetJALNETIXObjectFromRoom(JALNETIXTypeKeys.EXTRA);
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
                        // Wall-cabinet candidates are base-class items shallower than 400 with the
                        // base cabinet's width, tallest first.
                        var objectsCurrSeries = objectsToSort
                        .Where(a => a.Thickness < 400 && a.Width == baseCabinetWidth && a.GetJALNETIXObjectData().JALNETIXObject.TypeKeyClass == JALNETIXTypeKeyClass.BASE_UNITS).OrderByDescending(c => c.Height);
                        if (objectsCurrSeries.FirstOrDefault() != null)
                        {
                            baseCabinetThickness = objectsCurrSeries.FirstOrDefault().Thickness;
                        }

                        wallCabinetHeight = 700;
                        if (highCabinetData != null && baseCabinetDataW != null)
                        {
                            // Room left above the base cabinet inside the high cabinet's height.
                            // With a high cabinet of 2100 and a base of 724, this gives 2100 -
                            // (724 + 39 + 559) = 778.
                            wallCabinetHeight = (highCabinetData.Height - (baseCabinetDataW.Height + 39 + (555 + 4)));
                        }

                        // Chained on the earlier query, so this keeps only the base-width,
                        // thickness-under-400 candidates that also fit the computed height.
                        objectsCurrSeries = objectsCurrSeries.Where(a => a.Height <= wallCabinetHeight && a.GetJALNETIXObjectData().JALNETIXObject.TypeKeyClass == JALNETIXTypeKeyClass.BASE_UNITS).OrderByDescending(c => c.Height);
                        if (objectsCurrSeries.FirstOrDefault() != null)
                        {
                            baseCabinetHeight = objectsCurrSeries.FirstOrDefault().Height;
                        }
                    }
                    break;

                case JALNETIXTypeKeys.EXTRA:
                    var highCabinetDataEx = GetJALNETIXObjectFromRoom(JALNETIXTypeKeys.EXTRA);
                    var baseCabinetDataEx = GetJALNETIXObjectFromRoom(JALNETIXTypeKeys.BASE);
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
                        // With no high cabinet in the room, the base cabinet's depth and width set
                        // the size, and the tallest matching item up to 2100 sets the height.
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

        private List<JALNETIXCombinationObjectFilter> GetFilters(JALNETIXTypeKeys activeTypeKeyFilter)
        {
            List<JALNETIXCombinationObjectFilter> filtersList = new List<JALNETIXCombinationObjectFilter>();
            List<KeyValuePair<JALNETIXCombinationObjectFilter, bool>> sortedAtColumnFilters = JALNETIXCombinationFiltersColumnManager.GetSortedItems(activeTypeKeyFilter);
            // A null result means no column order is stored; then the default filters are used,
            // without the ALL entry, which would match everything.
            if (sortedAtColumnFilters == null)
            {
                var objFilters = JALNETIXCombinationFilters.GetObjectFilters(activeTypeKeyFilter);
                if (objFilters != null)
                {
                    foreach (var coupled in objFilters)
                    {
                        if (coupled.Name != FrameworkStrings.ALL)
                        {
                            filtersList.Add(coupled);
                        }
                    }
                }
            }
            else
            {
                foreach (KeyValuePair<JALNETIXCombinationObjectFilter, bool> selFilter in sortedAtColumnFilters)
                {
                    filtersList.Add(selFilter.Key);
                }
            }

            return filtersList;
        }

        private void SortBaseCabinetsGW(List<ISanitary> objectsListToSort, JALNETIXTypeKeys jalneTixTypeKeys)
        {
            // Unlike the other sorts, this does nothing at all when the room has no cabinet of
            // this type key; the defaults below are never used for sorting.
            var baseCabinetGWData = GetJALNETIXObjectFromRoom(jalneTixTypeKeys);
            double baseCabinetGWThickness = 555d,
                   baseCabinetGWHeight = 724d;

            if (baseCabinetGWData != null)
            {
                baseCabinetGWThickness = baseCabinetGWData.Thickness;
                baseCabinetGWHeight = baseCabinetGWData.Height;
                SortSanitaryBySize(objectsListToSort, baseCabinetGWThickness, baseCabinetGWHeight);
            }
        }

        private void SortWallCabinets(List<ISanitary> objectsListToSort, SanitaryDatabaseFilters filtersList)
        {
            var wallCabinetData = GetJALNETIXObjectFromRoom(JALNETIXTypeKeys.TOP);
            var baseCabinetData = GetJALNETIXObjectFromRoom(JALNETIXTypeKeys.BASE);
            var highCabinetData = GetJALNETIXObjectFromRoom(JALNETIXTypeKeys.EXTRA);
            // With no wall or base cabinet in the room there is no reference size, so the list
            // keeps its incoming order.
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
                var objectsCurrSeries = objectsListToSort.Where(a => a.Thickness < 400 && a.Width == baseCabinetWidth && a.GetJALNETIXObjectData().JALNETIXObject.TypeKeyClass == JALNETIXTypeKeyClass.BASE_UNITS)
                .OrderByDescending(c => c.Height);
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
                    // Same height budget as in CalculateCabinetSize. With a high cabinet of 2100
                    // and a base of 724, walls up to 778 qualify.
                    wallCabinetHeight = highCabinetData.Height - (baseCabinetData.Height + 39 + (555 + 4));
                }

                objectsCurrSeries = objectsCurrSeries.Where(a => a.Height <= wallCabinetHeight && a.GetJALNETIXObjectData().JALNETIXObject.TypeKeyClass == JALNETIXTypeKeyClass.BASE_UNITS).OrderByDescending(c => c.Height);
                if (objectsCurrSeries.FirstOrDefault() != null)
                {
                    baseCabinetH = objectsCurrSeries.FirstOrDefault().Height;
                }
                else
                {
                    baseCabinetH = 600;
                }
            }

            // True when no object filter is chosen; only then does the fallback below also order
            // items by type key class.
            bool isFilterEmpty = !(filtersList?.JALNETIXObjectFilter != null);
            SortSanitaryObjectsWithSameSize(objectsListToSort, baseCabinetW, baseCabinetH, baseCabinetWidth, isFilterEmpty);
        }

        private void SortHighCabinets(List<ISanitary> objectsListToSort)
        {
            var highCabinetData = GetJALNETIXObjectFromRoom(JALNETIXTypeKeys.EXTRA);
            var baseCabinetData = GetJALNETIXObjectFromRoom(JALNETIXTypeKeys.BASE);

            // With no high or base cabinet in the room, the list keeps its incoming order.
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
                    // 2100 is the fallback height when no matching high cabinet fits.
                    highCabinetHeight = 2100;
                }
            }

            SortSanitaryObjectsWithSameSize(objectsListToSort, highCabinetThickness, highCabinetHeight, highCabinetWidth);
        }

        private void SortSanitaryObjectsWithSameSize(List<ISanitary> objectsListToSort, double objectWidth, double objectHeight, double baseCabinetWidth, bool withoutBaseTypeKeyClassSorting = false)
        {
            // The parameter named objectWidth is compared with Thickness here; callers pass the
            // thickness of the reference cabinet.
            IEnumerable<ISanitary> objBasedonWith = objectsListToSort.Where(a => a.Thickness == objectWidth && a.Height == objectHeight);
            objBasedonWith = objBasedonWith.OrderBy(c => c.Width);

            var wallCabinetSizeByWidth = objBasedonWith.Where(a => a.Width == baseCabinetWidth);
            List<ISanitary> sortedObjectsList = new List<ISanitary>();
            // Items matching all three sizes go to the top first.
            if (wallCabinetSizeByWidth.Count() > 0)
            {
                List<ISanitary> sortedWallCabinet = wallCabinetSizeByWidth.OrderByDescending(a => a.Width).ToList();
                MoveToTopListItem(objectsListToSort, sortedWallCabinet, 0);
            }

            if (objBasedonWith.Count() > 0)
            {
                // This excludes the items already placed at the top, and the ones with the same
                // depth and height but a different width follow them from index Count.
                objBasedonWith = objBasedonWith.Where(a => !wallCabinetSizeByWidth.Contains(a));
                sortedObjectsList = objBasedonWith.OrderByDescending(a => a.Width).ToList();
                int moveIndexByCount = wallCabinetSizeByWidth.Count();
                MoveToTopListItem(objectsListToSort, sortedObjectsList, moveIndexByCount);
            }

            // Reached only when nothing matches both thickness and height. Then height alone
            // decides, with the widest items first.
            if (objBasedonWith.Count() == 0)
            {
                sortedObjectsList = objectsListToSort.Where(a => a.Height == objectHeight).OrderByDescending(a => a.Width).ToList();
                if (withoutBaseTypeKeyClassSorting)
                {
                    // Sorting with the class comparer and then reversing puts BASE_UNITS first;
                    // List.Sort is unstable, so the width order among equal classes is not kept.
                    sortedObjectsList.Sort(new JALNETIXSanitaryComparerByTypeClassKey()); sortedObjectsList.Reverse();
                }

                MoveToTopListItem(objectsListToSort, sortedObjectsList, 0);
            }
        }

        private void SortSanitaryBySize(List<ISanitary> objectsListToSort, double baseCabinetThickness, double baseCabinetHeight)
        {
            // Exact thickness and height matches are moved to the top, widest first.
            IEnumerable<ISanitary> objectsWithSizeBasedonBaseCabinet = objectsListToSort.Where(a => a.Thickness == baseCabinetThickness && a.Height == baseCabinetHeight);
            objectsWithSizeBasedonBaseCabinet = objectsWithSizeBasedonBaseCabinet.OrderBy(a => a.Width);
            List<ISanitary> sortedObjectsList = new List<ISanitary>();
            if (objectsWithSizeBasedonBaseCabinet.Count() > 0)
            {
                sortedObjectsList = objectsWithSizeBasedonBaseCabinet.OrderByDescending(a => a.Width).ToList();
                MoveToTopListItem(objectsListToSort, sortedObjectsList, 0);
            }

            // A second pass over all items of the reference height, narrowest first, starts again
            // at index 0 and so overrides the first pass's order for those items.
            sortedObjectsList = objectsListToSort.Where(a => a.Height == baseCabinetHeight).OrderBy(a => a.Width).ToList();
            MoveToTopListItem(objectsListToSort, sortedObjectsList, 0);
        }

        private void SortByHeightAndPrice(List<ISanitary> objectsListToSort)
        {
            // Sorts by price only, ascending, despite the name; List.Sort is unstable, so items of
            // equal price may swap.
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
                // Items are matched by ObjectID, not by reference. If no item matches, FindIndex
                // returns -1 and the indexer throws, so every item to move must be present in
                // allItems.
                int currentItemIndex = allItems.FindIndex(a => a.ObjectID == currItem.ObjectID);
                // This is a swap, not an insert: whatever sat at moveIndex goes to the moved
                // item's old slot. Items not being moved therefore lose their relative order.
                ISanitary SanitaryObjectReplacement = allItems[currentItemIndex];
                allItems[currentItemIndex] = allItems[moveIndex];
                allItems[moveIndex] = SanitaryObjectReplacement;
                // Placing an item that already sits below moveIndex swaps it back down, so the
                // items to move should not overlap positions already filled in this call.
                moveIndex++;
            }
        }

        private List<ISanitary> SortSanitaryObjectsBySize(List<ISanitary> objectsListToSort)
        {
            // Base-type items at least 500 deep and from 700 up to but not including 950 high,
            // lowest first.
            var currObjectsSorted = objectsListToSort
                .Where(a => a.GetJALNETIXObjectData().JALNETIXObject.BaseType == JALNETIXTypeKeys.BASE
                    && a.Thickness >= 500 && (a.Height >= 700 && a.Height < 950))
                .OrderBy(x => x.Height);
            List<ISanitary> sortedObjects = new List<ISanitary>();
            sortedObjects.AddRange(currObjectsSorted);

            return sortedObjects;
        }
        #endregion Sorting by JALNETIX type keys

        public static JALNETIXObjectData GetJALNETIXObjectFromRoom(JALNETIXTypeKeys typeKey)
        {
            // Current room object first, then the first object in the current room with the same JALNETIX type key
            var baseCabinetPiece = Get.CurRoomObject?.SanitaryObject?.GetJALNETIXObjectData()?.JALNETIXObject?.BaseType == typeKey ? Get.CurRoomObject.SanitaryObject?.GetJALNETIXObjectData() : null;
            if (baseCabinetPiece != null)
            {
                return baseCabinetPiece;
            }

            if (Get.CurLevel?.CurrentRoom == null)
            {
                return null;
            }

            var hierarchyRoomObjList = new List<JALNETIXObjectData>();
            foreach (RoomObject currObjectInRoom in Get.CurLevel.CurrentRoom.RoomObjects)
            {
                var cabinetPiece = currObjectInRoom.SanitaryObject?.GetJALNETIXObjectData();
                // Objects without JALNETIX data are skipped; the result is null when none match or
                // no room is current.
                if (cabinetPiece != null && (cabinetPiece.JALNETIXObject.BaseType == typeKey))
                {
                    hierarchyRoomObjList.Add(cabinetPiece);
                }
            }

            return hierarchyRoomObjList.FirstOrDefault();
        }

        #region Sorting by Price in Collections
        public List<ISanitary> SortByPrice(List<ISanitary> sanitaryObjectsToShow, JALNETIXVariationProperties jalneTixVariation)
        {
            // Each item is priced as if it had the chosen variation, and its own variation is put
            // back after pricing. Prices are recomputed on every comparison, so the cost grows
            // with the number of comparisons, not the number of items.
            sanitaryObjectsToShow.Sort((a, b) =>
            {
                // Items without JALNETIX data keep their stored price for comparison.
                var aPrice = (double)a.Price;
                var bPrice = (double)b.Price;

                var jalnetixObjA = a.GetJALNETIXObjectData()?.JALNETIXObject;
                if (jalnetixObjA != null)
                {
                    var originalJALNETIXVariationA = jalnetixObjA.GetVariarionPropertiesCopy();
                    jalnetixObjA.SetVariarionProperties(jalneTixVariation);
                    aPrice = jalnetixObjA.CalculatePrice();
                    // Restoring right away keeps the items' own variation unchanged after the
                    // sort; an exception in CalculatePrice would skip this.
                    jalnetixObjA.SetVariarionProperties(originalJALNETIXVariationA);
                }

                var jalnetixObjB = b.GetJALNETIXObjectData()?.JALNETIXObject;
                if (jalnetixObjB != null)
                {
                    var originalJALNETIXVariationB = jalnetixObjB.GetVariarionPropertiesCopy();
                    jalnetixObjB.SetVariarionProperties(jalneTixVariation);
                    bPrice = jalnetixObjB.CalculatePrice();
                    jalnetixObjB.SetVariarionProperties(originalJALNETIXVariationB);
                }

                return aPrice.CompareTo(bPrice);
            });

            return sanitaryObjectsToShow;
        }
        #endregion Sorting by Price in Collections

        #region Comparers
        /// <summary>
        /// Object sorting using JALNETIXTypeKeys list
        /// </summary>
        public class JALNETIXObjectComparerByTypeKey : IComparer<JALNETIXObject>
        {
            /// <summary>
            /// JALNETIX Objecs comparing by JALNETIXTypeKeys list
            /// </summary>
            public int Compare(JALNETIXObject first, JALNETIXObject second)
            {
                int firstListIndex = comparerTypeKeysList.IndexOf(first.BaseType);
                if (firstListIndex >= 0)
                {
                    // Known keys map to Count - index, so BASE gets 10 and TABLETOP gets 1;
                    // unknown keys stay -1 and compare lowest. Ascending order therefore puts
                    // unknown keys first and BASE last, which is why callers reverse after
                    // sorting.
                    firstListIndex = comparerTypeKeysList.Count - firstListIndex;
                }

                int secondListIndex = comparerTypeKeysList.IndexOf(second.BaseType);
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
        /// ISanitary objecs comparing by JALNETIXTypeKeys list
        /// </summary>
        public class JALNETIXSanitaryComparerByTypeKey : IComparer<ISanitary>
        {
            public int Compare(ISanitary first, ISanitary second)
            {
                int firstListIndex = comparerTypeKeysList.IndexOf(first.GetJALNETIXObjectData().JALNETIXObject.BaseType);
                if (firstListIndex >= 0)
                {
                    // Same mapping as the JALNETIXObject comparer: BASE becomes 10, TABLETOP 1,
                    // and a key not in the list stays -1. Each call fetches object data for both
                    // items, so an item without JALNETIX object data throws here.
                    firstListIndex = comparerTypeKeysList.Count - firstListIndex;
                }

                int secondListIndex = comparerTypeKeysList.IndexOf(second.GetJALNETIXObjectData().JALNETIXObject.BaseType);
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
        /// ISanitary objecs comparing by JALNETIXTypeKeyClass list
        /// </summary>
        public class JALNETIXSanitaryComparerByTypeClassKey : IComparer<ISanitary>
        {
            public int Compare(ISanitary first, ISanitary second)
            {
                int firstListIndex = typeKeysClassList.IndexOf(first.GetJALNETIXObjectData().JALNETIXObject.TypeKeyClass);
                if (firstListIndex >= 0)
                {
                    // BASE_UNITS maps to 5 and MODEL_RANGE_TOP to 1; a class not in the list stays
                    // -1, so after the caller's reverse, listed classes come first in list order.
                    firstListIndex = typeKeysClassList.Count - firstListIndex;
                }

                int secondListIndex = typeKeysClassList.IndexOf(second.GetJALNETIXObjectData().JALNETIXObject.TypeKeyClass);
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
