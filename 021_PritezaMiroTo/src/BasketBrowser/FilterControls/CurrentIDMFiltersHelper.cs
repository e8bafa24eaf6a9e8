/*
 * Keeps width, depth and height size ranges per IDM type key in static dictionaries that every
 * caller shares for the life of the process. Set methods store a range under the series' type key,
 * and Get methods read it back. Only a series that is an IDMSanitaryTypeKeySeries takes part; any
 * other series is ignored on Set and yields null on Get. Height lookups need an exact key match.
 * Width and depth lookups fall back to the range of a related type key when their own is missing.
 * A filter-aware width overload returns nothing when the filter selects only complements.
 */
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using System.Collections.Generic;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.IDM;

namespace Priteza.MiroTo.BasketBrowser.FilterControls
{
    public class CurrentIDMFiltersHelper
    {
        /// <summary>
        /// One entry per type key, holding whatever range the last SetWidthRange stored for it,
        /// null included.
        /// </summary>
        private static Dictionary<IDMTypeKeys, SanitaryObjectSizeRange> widthRanges = new Dictionary<IDMTypeKeys, SanitaryObjectSizeRange>();
        private static Dictionary<IDMTypeKeys, SanitaryObjectSizeRange> depthRanges = new Dictionary<IDMTypeKeys, SanitaryObjectSizeRange>();
        private static Dictionary<IDMTypeKeys, SanitaryObjectSizeRange> heightRanges = new Dictionary<IDMTypeKeys, SanitaryObjectSizeRange>();

        /// <summary>
        /// Returns null for a non-IDM series, for a type key other than Base, Tall, Wall or
        /// Counter, or when no height was stored; unlike width and depth there is no fallback to
        /// another key.
        /// </summary>
        public static SanitaryObjectSizeRange GetHeightRange(ISanitarySeries series)
        {
            var idmSeries = series as IDMSanitaryTypeKeySeries;
            if (idmSeries == null)
                return null;

            // TypeKey is cast straight to the enum; any value outside the four accepted keys is
            // rejected by the next check.
            var idmTypeKey = (IDMTypeKeys)idmSeries.TypeKey;
            if (idmTypeKey != IDMTypeKeys.Base &&
                idmTypeKey != IDMTypeKeys.Tall &&
                idmTypeKey != IDMTypeKeys.Wall &&
                idmTypeKey != IDMTypeKeys.Counter)
                return null;

            // The guard keeps the indexer from throwing KeyNotFoundException for a key never set.
            if (!heightRanges.ContainsKey(idmTypeKey))
                return null;

            return heightRanges[idmTypeKey];
        }

        #region Internal Methods

        /// <summary>
        /// Looks up the series' own key first and only then tries the related keys in the order
        /// listed in the switch.
        /// </summary>
        internal static SanitaryObjectSizeRange GetWidthRange(ISanitarySeries series)
        {
            var idmSeries = series as IDMSanitaryTypeKeySeries;
            if (idmSeries == null)
                return null;

            var idmTypeKey = (IDMTypeKeys)idmSeries.TypeKey;
            if (idmTypeKey != IDMTypeKeys.Base &&
                idmTypeKey != IDMTypeKeys.Tall &&
                idmTypeKey != IDMTypeKeys.Wall &&
                idmTypeKey != IDMTypeKeys.Counter)
                return null;

            // A key stored with a null range still counts as present here, so its null is returned
            // and no fallback is tried.
            if (widthRanges.ContainsKey(idmTypeKey))
                return widthRanges[idmTypeKey];

            // Tall has no case, so it only ever gets an exact match. For example, if only Wall has
            // a range, a Base query returns the Wall range, while a Tall query returns null.
            switch (idmTypeKey)
            {
                case IDMTypeKeys.Base:
                    if (widthRanges.ContainsKey(IDMTypeKeys.Wall))
                        return widthRanges[IDMTypeKeys.Wall];
                    else if (widthRanges.ContainsKey(IDMTypeKeys.Counter))
                        return widthRanges[IDMTypeKeys.Counter];
                    break;

                case IDMTypeKeys.Wall:
                    if (widthRanges.ContainsKey(IDMTypeKeys.Base))
                        return widthRanges[IDMTypeKeys.Base];
                    else if (widthRanges.ContainsKey(IDMTypeKeys.Counter))
                        return widthRanges[IDMTypeKeys.Counter];
                    break;

                case IDMTypeKeys.Counter:
                    if (widthRanges.ContainsKey(IDMTypeKeys.Base))
                        return widthRanges[IDMTypeKeys.Base];
                    else if (widthRanges.ContainsKey(IDMTypeKeys.Wall))
                        return widthRanges[IDMTypeKeys.Wall];
                    break;
            }

            return null;
        }

        /// <summary>
        /// Same scheme as GetWidthRange, but Tall takes part in the fallback here, both as a source
        /// and as a target.
        /// </summary>
        internal static SanitaryObjectSizeRange GetDepthRange(ISanitarySeries series)
        {
            var idmSeries = series as IDMSanitaryTypeKeySeries;
            if (idmSeries == null)
                return null;

            var idmTypeKey = (IDMTypeKeys)idmSeries.TypeKey;
            if (idmTypeKey != IDMTypeKeys.Base &&
                idmTypeKey != IDMTypeKeys.Tall &&
                idmTypeKey != IDMTypeKeys.Wall &&
                idmTypeKey != IDMTypeKeys.Counter)
                return null;

            if (depthRanges.ContainsKey(idmTypeKey))
                return depthRanges[idmTypeKey];

            // Example: if only Tall was stored, a Counter query checks Base, then Wall, then Tall,
            // and returns the Tall range.
            switch (idmTypeKey)
            {
                case IDMTypeKeys.Base:
                    if (depthRanges.ContainsKey(IDMTypeKeys.Wall))
                        return depthRanges[IDMTypeKeys.Wall];
                    else if (depthRanges.ContainsKey(IDMTypeKeys.Counter))
                        return depthRanges[IDMTypeKeys.Counter];
                    else if (depthRanges.ContainsKey(IDMTypeKeys.Tall))
                        return depthRanges[IDMTypeKeys.Tall];
                    break;

                case IDMTypeKeys.Wall:
                    if (depthRanges.ContainsKey(IDMTypeKeys.Base))
                        return depthRanges[IDMTypeKeys.Base];
                    else if (depthRanges.ContainsKey(IDMTypeKeys.Counter))
                        return depthRanges[IDMTypeKeys.Counter];
                    else if (depthRanges.ContainsKey(IDMTypeKeys.Tall))
                        return depthRanges[IDMTypeKeys.Tall];
                    break;

                case IDMTypeKeys.Counter:
                    if (depthRanges.ContainsKey(IDMTypeKeys.Base))
                        return depthRanges[IDMTypeKeys.Base];
                    else if (depthRanges.ContainsKey(IDMTypeKeys.Wall))
                        return depthRanges[IDMTypeKeys.Wall];
                    else if (depthRanges.ContainsKey(IDMTypeKeys.Tall))
                        return depthRanges[IDMTypeKeys.Tall];
                    break;

                case IDMTypeKeys.Tall:
                    if (depthRanges.ContainsKey(IDMTypeKeys.Base))
                        return depthRanges[IDMTypeKeys.Base];
                    else if (depthRanges.ContainsKey(IDMTypeKeys.Wall))
                        return depthRanges[IDMTypeKeys.Wall];
                    else if (depthRanges.ContainsKey(IDMTypeKeys.Counter))
                        return depthRanges[IDMTypeKeys.Counter];
                    break;
            }

            return null;
        }

        /// <summary>
        /// Stores under any type key, including keys the Get methods reject; passing null stores
        /// null rather than removing the entry.
        /// </summary>
        internal static void SetHeightRange(ISanitarySeries series, SanitaryObjectSizeRange range)
        {
            var idmSeries = series as IDMSanitaryTypeKeySeries;
            if (idmSeries == null)
                return;

            var idmTypeKey = (IDMTypeKeys)idmSeries.TypeKey;
            // The first store for a key adds it with null, and the indexer then writes the range;
            // later stores simply overwrite.
            if (!heightRanges.ContainsKey(idmTypeKey))
                heightRanges.Add(idmTypeKey, null);

            heightRanges[idmTypeKey] = range;
        }

        internal static void SetDepthRange(ISanitarySeries series, SanitaryObjectSizeRange range)
        {
            var idmSeries = series as IDMSanitaryTypeKeySeries;
            if (idmSeries == null)
                return;

            var idmTypeKey = (IDMTypeKeys)idmSeries.TypeKey;
            if (!depthRanges.ContainsKey(idmTypeKey))
                depthRanges.Add(idmTypeKey, null);

            depthRanges[idmTypeKey] = range;
        }

        internal static void SetWidthRange(ISanitarySeries series, SanitaryObjectSizeRange range)
        {
            var idmSeries = series as IDMSanitaryTypeKeySeries;
            if (idmSeries == null)
                return;

            var idmTypeKey = (IDMTypeKeys)idmSeries.TypeKey;
            if (!widthRanges.ContainsKey(idmTypeKey))
                widthRanges.Add(idmTypeKey, null);

            widthRanges[idmTypeKey] = range;
        }

        #endregion

        #region Filter Methods

        /// <summary>
        /// A null filter is treated as no filter and falls through to the plain width lookup.
        /// </summary>
        internal static SanitaryObjectSizeRange GetWidthRange(ISanitarySeries series, IDMCombinationObjectFilter idmFilter)
        {
            if (idmFilter != null && IsComplementSelected(idmFilter))
                return null;

            return GetWidthRange(series);
        }

        /// <summary>
        /// True only when the list holds exactly one class and that class is Complements; a list
        /// with Complements plus other classes gives false.
        /// </summary>
        private static bool IsComplementSelected(IDMCombinationObjectFilter idmFilter)
        {
            return idmFilter.TypeKeyClasses != null && idmFilter.TypeKeyClasses.Count == 1 && idmFilter.TypeKeyClasses[0] == IDMTypeKeyClass.Complements;
        }

        #endregion
    }


}
