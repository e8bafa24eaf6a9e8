/*
 * Builds the sorted entries for the landing list, choosing what they stand for from the module's
 * ProductGroupMode and from whether a database or subcategory is given. In ObjectTypes mode it
 * lists subcategories, or the databases of one subcategory's type. Otherwise, with a database it
 * lists that database's series groups and ungrouped series, product groups or product lines.
 * Without a database it lists every unique database. Each item's Tag holds the object it stands
 * for, and its Name holds the text shown and sorted on.
 */
using System.Collections.Generic;
using Priteza.ElneNo;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Additional.SaniBrowser;
using WPFControls.LandingControl;
using Priteza.Framework.Sanitary;

namespace SanitaryBrowser {
    public class LandingListBuilder {
        public static List<SeriesLandingListItem> BuildLandingItems(ISanitaryDatabase db, SanitarySubCategory category, out bool multipleBrand) {
            // Only the branch for a given database outside ObjectTypes mode sets this to false.
            multipleBrand = true;
            List<SeriesLandingListItem> items = new List<SeriesLandingListItem>();
            //Special mode for group mode to ObjectTypes
            if (ModuleProperties.Instance.ProductGroupMode == ProductGroupModes.ObjectTypes) {
                // This mode ignores db. A null category lists all subcategories, named by their
                // description.
                if (category == null) {
                    foreach (SanitarySubCategory cat in SanitaryDatabaseManager.Instance.GetAllSubCutegories()) {
                        SeriesLandingListItem item = new SeriesLandingListItem();
                        item.Tag = cat;
                        item.Name = cat.Description;
                        items.Add(item);
                    }
                } else {
                    // Lists every database for the category's type, named by brand, so one
                    // category can show several brands.
                    foreach (ISanitaryDatabase objectTypeDB in SanitaryDatabaseManager.Instance.GetDatabases(category.Type, null)) {
                        SeriesLandingListItem item = new SeriesLandingListItem();
                        item.Tag = objectTypeDB;
                        item.Name = objectTypeDB.BrandName;
                        items.Add(item);
                    }
                }
            } else if (db != null) {
                multipleBrand = false;

                // A mode other than Series, ProductGroup or ProductLine adds nothing, so the list
                // comes back empty.
                if (ModuleProperties.Instance.ProductGroupMode == ProductGroupModes.Series) {
                    // Databases of type SanitaryConnection skip series groups and show only
                    // ungrouped series.
                    if (db.DatabaseType != SanitaryDatabaseTypes.SanitaryConnection) {
                        foreach (ISanitarySeriesGroup group in db.GetSeriesGroups()) {
                            SeriesLandingListItem item = new SeriesLandingListItem();
                            item.Tag = group;
                            item.Name = group.Name;
                            items.Add(item);
                        }
                    }

                    // Get all series
                    foreach (ISanitarySeries serie in db.GetSeries(true)) {
                        // Only series without a group get their own item, so a grouped series
                        // never appears beside its group.
                        if (serie.SeriesGroup == null) {
                            SeriesLandingListItem item = new SeriesLandingListItem();
                            item.Tag = serie;
                            item.Name = serie.DescriptionExtended;
                            items.Add(item);
                        }
                    }
                } else if (ModuleProperties.Instance.ProductGroupMode == ProductGroupModes.ProductGroup) {
                    foreach (ISanitaryProductType productType in db.GetProductGroups()) {
                        SeriesLandingListItem item = new SeriesLandingListItem();
                        item.Tag = productType;
                        item.Name = productType.DescriptionExtended;
                        items.Add(item);
                    }
                } else if (ModuleProperties.Instance.ProductGroupMode == ProductGroupModes.ProductLine) {
                    List<ISanitaryProductLine> productLines = db.GetProductLines();
                    // A database without product lines falls back to the same series-group and
                    // ungrouped-series listing as Series mode.
                    if (productLines.Count > 0) {
                        foreach (ISanitaryProductLine line in productLines) {
                            SeriesLandingListItem item = new SeriesLandingListItem();
                            item.Tag = line;
                            item.Name = line.DescriptionExtended;
                            items.Add(item);
                        }
                    } else {
                        if (db.DatabaseType != SanitaryDatabaseTypes.SanitaryConnection) {
                            foreach (ISanitarySeriesGroup group in db.GetSeriesGroups()) {
                                SeriesLandingListItem item = new SeriesLandingListItem();
                                item.Tag = group;
                                item.Name = group.Name;
                                items.Add(item);
                            }
                        }

                        // Get all series
                        foreach (ISanitarySeries serie in db.GetSeries(true)) {
                            if (serie.SeriesGroup == null) {
                                SeriesLandingListItem item = new SeriesLandingListItem();
                                item.Tag = serie;
                                item.Name = serie.DescriptionExtended;
                                items.Add(item);
                            }
                        }
                    }
                }
            } else {
                // With no database and no ObjectTypes mode, there is one item per unique database,
                // named by brand.
                foreach (ISanitaryDatabase supplier in SanitaryDatabaseManager.Instance.GetAllUniqueSaniDatabases()) {
                    SeriesLandingListItem item = new SeriesLandingListItem();
                    item.Tag = supplier;
                    item.Name = supplier.BrandName;
                    items.Add(item);
                }
            }

            // string.CompareTo compares with the current culture. It is called on the first item's
            // Name, so every item needs a non-null name for the sort.
            items.Sort((a, b) => a.Name.CompareTo(b.Name));

            return items;
        }
    }
}
