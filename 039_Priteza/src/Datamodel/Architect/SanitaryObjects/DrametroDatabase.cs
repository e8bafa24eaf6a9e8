/*
 * Presents one Drametro database through the sanitary database interface, reading brand, version
 * and date values straight from the wrapped IDrametroDB. Series, product lines and product groups
 * are found by recursive walks over the database's VarObject tree, starting at Root. Each object
 * found is wrapped in the matching Drametro series, product line or product type adapter. Most
 * members read DrametroDb without a null check, so a database must be attached before they are
 * used.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Priteza.Datamodel.Drametro.Var;
using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.ExternalManagment;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;

namespace Priteza.Datamodel.Architect.SanitaryObjects {
    /// <summary>
    /// Adapts an Drametro database to the sanitary database interface; brand ID and name come from the
    /// database's short name and manufacturer name.
    /// </summary>
    public class DrametroDatabase : ISanitaryDatabase {
        /// <summary>
        /// The property is get-only with an initializer, so every instance reports true.
        /// </summary>
        public bool IsActivated {
            get;
        } = true;

        public DrametroDatabase(IDrametroDB argedb) {
            this.DrametroDb = argedb;
        }
        public IDrametroDB DrametroDb {
            get;
            set;
        }
        public SanitaryDatabaseTypes DatabaseType {
            get { return SanitaryDatabaseTypes.Drametro; }
        }

        /// <summary>
        /// BrandName and NativeBrandName both return the manufacturer name, so there is no separate
        /// native form here.
        /// </summary>
        public string BrandName {
            get { return DrametroDb.HerstellerName; }
        }

        public string NativeBrandName {
            get { return DrametroDb.HerstellerName; }
        }

        /// <summary>
        /// An object with no scene objects is skipped only when the database is read-only, so an
        /// editable database keeps its empty series. The optional SaniBuilder.FilterSeries pass
        /// then replaces the list.
        /// </summary>
        public List<ISanitarySeries> GetSeries(bool filterSeries = true) {
            var varObjects = new List<VarObject>();
            FillSeies(DrametroDb.Root, varObjects);

            var seriesList = new List<ISanitarySeries>();
            foreach (var varObject in varObjects) {
                if (varObject.SceneObjects.Count == 0 && DrametroDb.Readonly) {
                    continue;
                }
                var series = new DrametroSanitarySeries(varObject);
                seriesList.Add(series);
            }

            if (filterSeries) {
                seriesList = SaniBuilder.FilterSeries(seriesList);
            }

            return seriesList;
        }

        /// <summary>
        /// Drametro databases have no series groups, so this is always empty.
        /// </summary>
        public List<ISanitarySeriesGroup> GetSeriesGroups() {
            return new List<ISanitarySeriesGroup>();
        }

        /// <summary>
        /// Unlike series, product lines and groups get no emptiness or read-only filtering.
        /// </summary>
        public List<ISanitaryProductLine> GetProductLines() {
            var varObjects = new List<VarObject>();
            FillProductLines(DrametroDb.Root, varObjects);

            var productLines = new List<ISanitaryProductLine>();
            foreach (var varObject in varObjects) {
                var productLine = new DrametroProductLine(varObject);
                productLines.Add(productLine);
            }
            return productLines;
        }

        public List<ISanitaryProductType> GetProductGroups() {
            var varObjects = new List<VarObject>();
            FillProductGroups(DrametroDb.Root, varObjects);

            var productGroups = new List<ISanitaryProductType>();
            foreach (var varObject in varObjects) {
                var productGroup = new DrametroProductType(varObject);
                productGroups.Add(productGroup);
            }
            return productGroups;
        }

        /// <summary>
        /// A child described as "PGs" is a container, and each of its children is added whatever
        /// its type. A child of type PG is added as well. Because the recursive call returns the
        /// node it was given, a node is added only after its own subtree has been walked. For Root
        /// → "PGs" → A → B (type PG), the list ends up [B, A]. The starting node is returned, not
        /// added.
        /// </summary>
        internal static VarObject FillSeies(VarObject varObject, List<VarObject> series) {
            foreach (VarObject child in varObject.Children) {
                if (child.Description == "PGs") {
                    foreach (VarObject child2 in child.Children) {
                        series.Add(FillSeies(child2, series));
                    }
                }
                if (child.ObjektTyp == VarObjectType.PG) {
                    series.Add(FillSeies(child, series));
                }
            }
            return varObject;
        }

        /// <summary>
        /// This is the same walk as FillSeies, keyed on a "PLs" container and the PL type.
        /// </summary>
        private VarObject FillProductLines(VarObject varObject, List<VarObject> productLines) {
            foreach (VarObject child in varObject.Children) {
                if (child.Description == "PLs") {
                    foreach (VarObject child2 in child.Children) {
                        productLines.Add(FillProductLines(child2, productLines));
                    }
                }
                if (child.ObjektTyp == VarObjectType.PL) {
                    productLines.Add(FillProductLines(child, productLines));
                }
            }
            return varObject;
        }

        /// <summary>
        /// This is the same walk keyed on "WGs" and the WG type. The list receives the
        /// product-group objects.
        /// </summary>
        internal static VarObject FillProductGroups(VarObject varObject, List<VarObject> productLines) {
            foreach (VarObject child in varObject.Children) {
                if (child.Description == "WGs") {
                    foreach (VarObject child2 in child.Children) {
                        productLines.Add(FillProductGroups(child2, productLines));
                    }
                }
                if (child.ObjektTyp == VarObjectType.WG) {
                    productLines.Add(FillProductGroups(child, productLines));
                }
            }
            return varObject;
        }

        public bool IsReadOnly {
            get { return DrametroDb.Readonly; }
        }
   
        /// <summary>
        /// Databases match by ShortName alone. A non-Drametro argument, or a missing database on
        /// either side, gives false. Two null short names compare equal under string ==.
        /// </summary>
        public bool IsEqualTo(ISanitaryDatabase database) {
            var drametroDatabase = database as DrametroDatabase;

            if (drametroDatabase == null || drametroDatabase.DrametroDb == null || this.DrametroDb == null) {
                return false;
            }

            if (this.DrametroDb.ShortName == drametroDatabase.DrametroDb.ShortName) {
                return true;
            }
            
            return false;
        }

        public string BrandID {
            get { return this.DrametroDb?.ShortName; }
        }

        /// <summary>
        /// Returns RootDir\ShortName\MM\ShortName.jpg when that file exists. Otherwise it returns
        /// RootDir\Logo\ShortName.jpg without checking that this file exists.
        /// </summary>
        public string GetLogoFileName() {
            string logoDir = Path.Combine(Datamodel.Drametro.DrametroDBManager.Instance.RootDir, "Logo") + "\\" + DrametroDb.ShortName + ".jpg";
            string logoFailName = Path.Combine(Datamodel.Drametro.DrametroDBManager.Instance.RootDir, DrametroDb.ShortName) + "\\MM\\" + DrametroDb.ShortName + ".jpg";
            if (File.Exists(logoFailName)) {
                return logoFailName;
            }
            return logoDir;
        }

        public override string ToString() {
            return DrametroDb.HerstellerName;
        }

        public string HomePage {
            get { return DrametroDb.HerstellerMultimediaInfo; }
        }

        public string CountryName {
            get { return DrametroDb.HerstellerAddress; }
        }

        public DateTime Updated {
            get { return DrametroDb.DBUpdated; }
        }

        /// <summary>
        /// Joins DBModellVersion and DBBestandsVersion with a slash, so 4 and 17 give "4 / 17".
        /// </summary>
        public string Version {
            get { return DrametroDb.DBModellVersion + " / " + DrametroDb.DBBestandsVersion; }
        }

        /// <summary>
        /// Counts only the direct children of a "PGs" node that sits directly under Root. It does
        /// none of the recursion or filtering of GetSeries, so the two counts can differ. When
        /// there are several such nodes the last one's count wins, and when there are none the
        /// result is 0.
        /// </summary>
        public int GetCountSeries() {
            int count = 0;

            foreach (VarObject obj in DrametroDb.Root.Children) {
                if (obj.Description == "PGs") {
                    count = obj.Children.Count;                    
                }
            }
            return count;
        }

        /// <summary>
        /// Counts only the scene objects held by Root itself.
        /// </summary>
        public int GetCountObjects() {
            return DrametroDb.Root.SceneObjects.Count;
        }

        public void UnloadIfPossible() {
            DrametroDb.UnloadIfPossible();
        }
        /// <summary>
        /// The null check means this does nothing when no database is attached, unlike the other
        /// members that read DrametroDb directly.
        /// </summary>
        public void DisconnectDBConnection() {
            DrametroDb?.DisconnectDBConnections();
        }
    }
}
