/*
 * Narrows the lists of sanitary catalogues and series the browser shows, using brand and series ID
 * lists fetched by name through the framework's operation manager. FilterDatabases combines a
 * hidden-brand list from SanitaryDatabaseManager with an optional allow list. The series overload
 * of FilterObjects keeps only series whose IDs are returned for the given brand. The three fetch
 * helpers share one pattern: an exception or null result yields an empty list, so with the filter
 * on a failed fetch removes every non-custom entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Framework;
using Priteza.Framework.Sanitary;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Sani;
using Priteza.ElneNo;
using Newtonsoft.Json;

namespace SanitaryBrowser {
    /// <summary>
    /// Filters which catalogues, series and objects the browser offers. The CALMEFEN flag is read on
    /// every call. The custom catalogue id is matched case-insensitively, but brand and series ids
    /// are compared exactly.
    /// </summary>
    public class SanitaryFilter {
        
        public static List<ISanitaryDatabase> FilterDatabases(List<ISanitaryDatabase> lsd) {
            List<ISanitaryDatabase> lFinal = new List<ISanitaryDatabase>();
            List<string> lHiddenBrandIDs = SanitaryDatabaseManager.GetIDsHidenManufactures();

            List<string> allowBrandIDs = new List<string>();
            if (ModuleProperties.Instance.CALMEFEN_Filter) {     // filter active
                allowBrandIDs = getAllowBrandIDs();
            }

            // The custom catalogue is checked before the hidden list, so it stays even if its
            // brand ID is hidden. For example, with the filter on, hidden [B] and allowed [A]: A
            // is kept, B and C are dropped, and the custom catalogue is kept.
            foreach (ISanitaryDatabase db in lsd) {
                if (db.BrandID.ToUpperInvariant() == SaniDBInfo.CUSTOM_DATABASE_ID.ToUpperInvariant()) {
                    lFinal.Add(db);
                }
                else if (!lHiddenBrandIDs.Contains(db.BrandID)) {
                    if (ModuleProperties.Instance.CALMEFEN_Filter == false || allowBrandIDs.Contains(db.BrandID)) {
                        lFinal.Add(db);
                    }
                }
            }

            return lFinal;
        }

        /// <summary>
        /// Returns the input list itself when filtering is off or the brand is the custom one.
        /// Otherwise it returns a new list with the same items in the same order.
        /// </summary>
        public static List<ISanitary> FilterObjects(string brandID, List<ISanitary> list) {

            if (!ModuleProperties.Instance.CALMEFEN_Filter) {
                return list;
            }
            if (brandID.ToUpperInvariant() == SaniDBInfo.CUSTOM_DATABASE_ID.ToUpperInvariant()) {
                return list;
            }

            List<ISanitary> final = new List<ISanitary>();
            foreach (ISanitary san in list) {
                final.Add(san);
            }
            return final;
        }

        public static List<ISanitarySeries> FilterObjects(string brandID, List<ISanitarySeries> list) {
            if (!ModuleProperties.Instance.CALMEFEN_Filter) {
                return list;
            }
            if (brandID.ToUpperInvariant() == SaniDBInfo.CUSTOM_DATABASE_ID.ToUpperInvariant()) {
                return list;
            }

            // An empty allow list, from a failed or null fetch, removes every series.
            List<string> allowedIDs = GetSeriesIdsForBrand(brandID);
            List<ISanitarySeries> final = new List<ISanitarySeries>();
            foreach (ISanitarySeries serie in list) {
                if (allowedIDs.Contains(serie.SeriesID)) {
                    final.Add(serie);
                }
            }
            return final;
        }

        private static List<string> getAllowBrandIDs() {
            List<string> list = new List<string>();

            try {
                // The cast is inside the try, so a result of another type is caught like any other
                // exception and the empty list is returned.
                list = (List<string>)Get.OperationManager.Execute("List<string> CALMEFENLink::GetBrandIDs()", null);
                if (list == null) {
                    return new List<string>();
                }

            }
            catch (Exception ex) {
            }

            return list;
        }
        public static List<string> GetSeriesIdsForBrand(string brandID) {
            List<string> list = new List<string>();
            try {
                // brandID is passed as the only argument to the named operation.
                list = (List<string>)Get.OperationManager.Execute("List<string> CALMEFENLink::GetSeriesIDs()", new object[] { brandID });
                if (list == null) {
                    return new List<string>();
                }
            }
            catch (Exception ex) {
            }
            return list;
        }
        public static List<string> GetObjectIds(string seriesID) {
            List<string> list = new List<string>();
            try {
                // Same pattern as GetSeriesIdsForBrand, with seriesID as the only argument.
                list = (List<string>)Get.OperationManager.Execute("List<string> CALMEFENLink::GetObjectIDs()", new object[] { seriesID });
                if (list == null) {
                    return new List<string>();
                }
            }
            catch (Exception ex) {
            }
            return list;
        }
    }
}
