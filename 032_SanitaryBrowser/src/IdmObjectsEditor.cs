/*
 * Exposes one shared editor through which the browser adds, updates, deletes and looks up entries
 * in IDM manufacturer databases: objects, materials, features, feature classes, options, styles,
 * default option groups, restrictions, series and product groups. Nearly every method resolves the
 * manager for a database through IDMDbManager.Instance.GetManufacturerDBManager and forwards one
 * call to it, so all data state lives in those managers and the editor keeps only its own
 * instance. The few methods with logic of their own filter lists before deleting, scan objects by
 * order number, or copy objects between product groups. Copying renames an object whose order
 * number already exists at the destination and copies its geometry and preview files alongside the
 * database entry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Variation;
using Priteza.Framework.DB.IDM;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Sanitary.IDM.Variation;

namespace SanitaryBrowser
{
    /// <summary>
    /// Apart from GetOptionsForMaterial, which reads features from IDMVariationManager, every
    /// method picks its target database either from a passed IDMDatabaseInfo or from the Series of
    /// the object or product group it receives.
    /// </summary>
    public class IdmObjectsEditor
    {
        /// <summary>
        /// Stays null until the first read of Instance and then holds the only editor, since the
        /// constructor is private.
        /// </summary>
        private static IdmObjectsEditor _instance = null;

        private IdmObjectsEditor()
        {
        }

        public static IdmObjectsEditor Instance
        {
            get
            {
                // Created on the first read; every later read returns the same object.
                if (_instance == null)
                {
                    _instance = new IdmObjectsEditor();
                }

                return _instance;
            }
        }

        /// <summary>
        /// Saving is delegated entirely to the database's manager; DeleteMaterials calls the same
        /// SaveDB after deferring its individual deletions.
        /// </summary>
        public void SaveDatabase( IDMDatabaseInfo database )
        {
            IDMDbManager.Instance.GetManufacturerDBManager( database ).SaveDB();
        }

        /// <summary>
        /// Returns at most one option per feature: the first option whose material has the given
        /// ID. For example, if feature A has options with material IDs 5 and 7 and feature B has
        /// two options with ID 7, asking for 7 yields A's option and B's first option. Features
        /// with no matching option contribute nothing, and material must not be null.
        /// </summary>
        public List<IDMOption> GetOptionsForMaterial( IDMDatabaseInfo database, IDMMaterial material )
        {
            List<IDMFeature> features = IDMVariationManager.Instance.GetFeatures( database , false );

            Dictionary<IDMFeature, IDMOption> map = new Dictionary<IDMFeature, IDMOption>();

            foreach ( IDMFeature feature in features )
            {
                foreach ( IDMOption option in feature.Options )
                {
                    // Options without a material are skipped, and the break stops the scan at the
                    // first match, so a later option of the same feature with the same material is
                    // ignored.
                    if ( option.Material != null && option.Material.ID == material.ID )
                    {
                        map.Add( feature, option );
                        break;
                    }
                }
            }

            return map.Values.ToList();
        }

        /// <summary>
        /// The read-only check looks only at the first item's series database, so the whole list is
        /// treated as belonging to that one database, and at least one item is expected. The result
        /// is false only for a read-only database; otherwise it is true even when nothing was
        /// deleted.
        /// </summary>
        public bool DeleteSanitaryObjects(IList<ISanitary> sanitaryObjects)
        {
            if( sanitaryObjects.FirstOrDefault().Series.Database.IsReadOnly )
            {
                return false;
            }

            List<IDMObject> idmObjectsList = new List<IDMObject>();

            foreach (ISanitary san in sanitaryObjects)
            {
                // Null items, and items without IDM data or without an IDM object, are skipped by
                // the null-conditional chain instead of failing.
                IDMObject idmObject = san?.GetIDMObjectData()?.IDMObject;

                if (idmObject != null)
                {
                    idmObjectsList.Add(idmObject);
                }
            }

            // The list may be empty after filtering, in which case there is nothing to delete.
            if (idmObjectsList.Count > 0)
            {
                DeleteObjectItems2(idmObjectsList);
            }

            return true;
        }

        /// <summary>
        /// The manager comes from the first object's product group, so every object in the list is
        /// deleted through that one database. The list must hold at least one object;
        /// DeleteSanitaryObjects checks the count before calling this.
        /// </summary>
        public void DeleteObjectItems2( List<IDMObject> idmObjectsList )
        {
            IDMObject firstObj = idmObjectsList.FirstOrDefault();
            IDMDbManager.Instance.GetManufacturerDBManager( firstObj.ProductGroup.Series.DatabaseInfo ).DeleteObjectItems( idmObjectsList );
        }

        /// <summary>
        /// Returns true whenever the call completes; the manager's outcome is not inspected.
        /// </summary>
        public bool DeleteObjectItem2(IDMObject idmObject)
        {
            IDMDbManager.Instance.GetManufacturerDBManager(idmObject.ProductGroup.Series.DatabaseInfo).DeleteObjectItem(idmObject);
            return true;
        }

        public void UpdateObject(IDMObject idmObject)
        {
            IDMDbManager.Instance.GetManufacturerDBManager(idmObject.ProductGroup.Series.DatabaseInfo).UpdateIDMObject(idmObject);
        }

        /// <summary>
        /// Returns an empty list for null input and null when any step throws, after reporting the
        /// error. Objects added before the failure stay in the destination. Items whose
        /// DatabaseType is not IDM are skipped without notice. Each copied object gets a new
        /// database entry built from the source XML node plus copies of its geometry and preview
        /// files.
        /// </summary>
        public List<IDMObject> CopySanitaryObjects(IList<ISanitary> sanitaryObjects, IDMProductGroup destinationProductGroup)
        {
            List<IDMObject> resultList = new List<IDMObject>();

            if (sanitaryObjects == null)
            {
                return resultList;
            }

            try
            {
                foreach (ISanitary san in sanitaryObjects)
                {
                    if (san.DatabaseType == SanitaryDatabaseTypes.IDM)
                    {
                        IDMObject idmObject = san.GetIDMObjectData().IDMObject;

                        // Both managers are resolved again for each item; source and destination
                        // may be the same database, and then the order-number check below always
                        // finds the source object itself.
                        IDMManufacturerDBManager sourceIDMDb = IDMDbManager.Instance.GetManufacturerDBManager(idmObject.ProductGroup.Series.DatabaseInfo);
                        IDMManufacturerDBManager destinationIDMDb = IDMDbManager.Instance.GetManufacturerDBManager(destinationProductGroup.Series.DatabaseInfo);

                        // The XML node is read by the original object's ID before any clone or
                        // rename, and it is passed together with the object to AddIDMObject.
                        XmlNode xmlNode = sourceIDMDb.GetIDMObjectXmlNode(idmObject.ID);
                        // Keeps the unrenamed original so that the existing geometry path below is
                        // computed from the source, even when idmObject is replaced by a clone.
                        IDMObject sourceObject = idmObject;

                        // On an order-number clash in the destination, a clone is renamed and the
                        // source object keeps its number. Guid format "X" starts with "{0x", so
                        // Substring(3, 6) takes the first six hex digits of the GUID; "AB-100"
                        // becomes, for instance, "AB-100 - Copy (1F3A9C)".
                        if (FindObjectByOrderNumber(idmObject.OrderNumber, destinationIDMDb.DatabseInfo) != null)
                        {
                            idmObject = idmObject.Clone();
                            idmObject.OrderNumber = idmObject.OrderNumber + " - Copy (" + Guid.NewGuid().ToString("X").Substring(3, 6) + ")";
                        }

                        IDMObject newIdmObject = destinationIDMDb.AddIDMObject(idmObject, xmlNode, destinationProductGroup);
                        resultList.Add(newIdmObject);

                        // When the source had front divisions and the added object came back
                        // without any, they are assigned and written through
                        // UpdateObjectFrontDivision with true.
                        if( idmObject.FrontDivisions!= null && newIdmObject.FrontDivisions == null )
                        {
                            newIdmObject.FrontDivisions = idmObject.FrontDivisions;
                            destinationIDMDb.UpdateObjectFrontDivision( newIdmObject, true );

                        }

                        // The existing path comes from the source object and the new path from the
                        // added object, so after a rename or a move to another database the new
                        // geometry file can differ in name or folder from the existing one.
                        string pathToExistingThumb = IDMDatabaseBuilder.Instance.GetPathToGeometry(sourceObject);
                        string pathToNewThumb = IDMDatabaseBuilder.Instance.GetPathToGeometry(newIdmObject);

                        // Without a source geometry file no files are copied, but the object is
                        // still added and counted in the result.
                        if (File.Exists(pathToExistingThumb))
                        {
                            // The destination folder is created on demand, because File.Copy fails
                            // when the target directory does not exist.
                            string geometriesPath = Path.GetDirectoryName(pathToNewThumb);

                            if (!Directory.Exists(geometriesPath))
                            {
                                Directory.CreateDirectory(geometriesPath);
                            }

                            // The true argument overwrites a geometry file already at the new
                            // path.
                            File.Copy(pathToExistingThumb, pathToNewThumb, true);

                            // The preview path is the geometry path lowercased with every
                            // ".veltaza" replaced by ".png". For example, "C:\Geo\AB100.veltaza"
                            // becomes "c:\geo\ab100.png", and a folder name containing ".veltaza"
                            // would change as well.
                            string pathToExistingPreview = pathToExistingThumb.ToLower().Replace(".veltaza", ".png");
                            string pathToNewPreview = pathToNewThumb.ToLower().Replace(".veltaza", ".png");

                            // Overwrites any preview already at the target path. A geometry file
                            // without its preview is copied without one.
                            if (File.Exists(pathToExistingPreview))
                            {
                                File.Copy(pathToExistingPreview, pathToNewPreview, true);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Returning null here, instead of the partial list, lets callers tell a failure
                // apart from null or non-IDM input, which yields an empty list.
                ErrorManager.Report("IDMObjectsEditor::AddObjects()", ex);
                return null;
            }

            return resultList;
        }

        /// <summary>
        /// Unlike CopySanitaryObjects, no XML node is passed and no geometry or preview files are
        /// copied; the database is taken from the destination group's series.
        /// </summary>
        public IDMObject AddObject(IDMObject idmObject, IDMProductGroup destinationProductGroup)
        {
            return IDMDbManager.Instance.GetManufacturerDBManager( destinationProductGroup.Series.DatabaseInfo ).AddIDMObject( idmObject, destinationProductGroup );
        }

        public void UpdateObjectFrontDivision2( IDMObject idmObject, IDMDatabaseInfo database )
        {
            IDMDbManager.Instance.GetManufacturerDBManager( database ).UpdateObjectFrontDivision(idmObject,true);
        }

        /// <summary>
        /// The executQueries flag is handed to the manager unchanged and defaults to true.
        /// </summary>
        public void UpdateMaterial3(IDMMaterial material, IDMDatabaseInfo database, bool executQueries = true)
        {
            IDMDbManager.Instance.GetManufacturerDBManager(database).UpdateMaterial(material, executQueries);
        }

        public void AddMaterial3(IDMMaterial material, IDMDatabaseInfo database)
        {
            IDMDbManager.Instance.GetManufacturerDBManager(database).AddMaterial(material);
        }

        /// <summary>
        /// Looks the material up by key in the manager's MapMaterials and returns null when the key
        /// is absent. ToString on a string returns the same text, so the ID is used as given and
        /// must not be null.
        /// </summary>
        public IDMMaterial FindMaterialByKey(string materaialID, IDMDatabaseInfo database)
        {
            IDMManufacturerDBManager idmDbManager = IDMDbManager.Instance.GetManufacturerDBManager(database);

            if (idmDbManager.MapMaterials.ContainsKey(materaialID.ToString()))
            {
                return idmDbManager.MapMaterials[materaialID.ToString()];
            }

            return null;
        }

        public void DeleteMaterial2(IDMMaterial material, IDMDatabaseInfo database, bool executQueries = true)
        {
            IDMDbManager.Instance.GetManufacturerDBManager(database).DeleteMaterial(material, executQueries);
        }

        /// <summary>
        /// Each deletion passes false for executQueries and a single SaveDB follows the loop; an
        /// empty list still triggers that save.
        /// </summary>
        public void DeleteMaterials(List<IDMMaterial> materials, IDMDatabaseInfo database)
        {
            IDMManufacturerDBManager idmDbManager = IDMDbManager.Instance.GetManufacturerDBManager(database);
            foreach (IDMMaterial material in materials)
            {
                idmDbManager.DeleteMaterial(material, false);
            }

            idmDbManager.SaveDB();
        }

        /// <summary>
        /// Deletes one at a time through DeleteFeature2, resolving the manager again for each
        /// feature, and issues no save of its own.
        /// </summary>
        public void DeleteFeatures(List<IDMFeature> features, IDMDatabaseInfo database)
        {
            foreach (IDMFeature feature in features)
            {
                DeleteFeature2(feature, database);
            }
        }

        public void DeleteFeature2(IDMFeature feature, IDMDatabaseInfo database)
        {
            IDMDbManager.Instance.GetManufacturerDBManager(database).DeleteFeature(feature);
        }

        public void AddFeature2(IDMFeature feature, IDMDatabaseInfo database)
        {
            IDMDbManager.Instance.GetManufacturerDBManager(database).AddFeature(feature);
        }

        public void UpdateFeature2(IDMFeature feature, IDMDatabaseInfo database)
        {
            IDMDbManager.Instance.GetManufacturerDBManager(database).UpdateFeature(feature);
        }

        /// <summary>
        /// Exact key lookup in MapFeatureClasses by name; returns null when the name is not
        /// registered.
        /// </summary>
        public IDMFeatureClass FindFeatureClass(string featureClassName, IDMDatabaseInfo database)
        {
            IDMManufacturerDBManager idmDbManager = IDMDbManager.Instance.GetManufacturerDBManager(database);

            if (idmDbManager.MapFeatureClasses.ContainsKey(featureClassName))
            {
                return idmDbManager.MapFeatureClasses[featureClassName];
            }

            return null;
        }

        public void AddStyle2(IDMStyle style, IDMDatabaseInfo database)
        {
            IDMDbManager.Instance.GetManufacturerDBManager(database).AddStyle(style);
        }

        /// <summary>
        /// Passes the previous name alongside the edited style, with true as the third argument.
        /// </summary>
        public void UpdateStyle2(string oldStyleName, IDMStyle style, IDMDatabaseInfo database)
        {
            IDMDbManager.Instance.GetManufacturerDBManager(database).UpdateStyle(oldStyleName, style, true);
        }

        public void UpdateStyleDefaultOptionGroupReference(IDMStyle style, IDMDatabaseInfo database)
        {
            IDMDbManager.Instance.GetManufacturerDBManager(database).UpdateStyleDefaultOptionGroupReff(style);
        }

        public void DeleteStyle2(IDMStyle style, IDMDatabaseInfo database)
        {
            IDMDbManager.Instance.GetManufacturerDBManager(database).DeleteStyle(style, true);
        }

        public IDMStyle GetStyle2(string styleName, IDMDatabaseInfo database)
        {
            return IDMDbManager.Instance.GetManufacturerDBManager(database).GetStyle(styleName);
        }

        /// <summary>
        /// ReadVariationsDataIfNecessary runs before MapStyles is read so that the map can be
        /// filled on demand. The result is a new list, so adding or removing entries does not touch
        /// the manager's map, and a null map yields an empty list.
        /// </summary>
        public List<IDMStyle> GetStyles(IDMDatabaseInfo database)
        {
            IDMManufacturerDBManager idmDbManager = IDMDbManager.Instance.GetManufacturerDBManager(database);

            idmDbManager.ReadVariationsDataIfNecessary();

            if (idmDbManager.MapStyles != null)
            {
                return new List<IDMStyle>(idmDbManager.MapStyles.Values.ToList());
            }
            else
            {
                return new List<IDMStyle>();
            }
        }

        public void AddDefaultOptionGroup2(IDMDefaultOptionGroup defaultOptionGroup, IDMDatabaseInfo database)
        {
            IDMDbManager.Instance.GetManufacturerDBManager(database).AddDefaultOptionGroup(defaultOptionGroup);
        }

        public void UpdateDefaultOptionGroup2(IDMDefaultOptionGroup defaultOptionGroup, IDMDatabaseInfo database)
        {
            IDMDbManager.Instance.GetManufacturerDBManager(database).UpdateDefaultOptionGroup(defaultOptionGroup);
        }

        public void DeleteDefaultOptionGroup2(IDMDefaultOptionGroup defaultOptionGroup, IDMDatabaseInfo database)
        {
            IDMDbManager.Instance.GetManufacturerDBManager(database).DeleteDefaultOptionGroup(defaultOptionGroup);
        }

        /// <summary>
        /// Works the same way as GetStyles: it reads variation data if needed, copies the map
        /// values into a new list and returns an empty list when the map is null.
        /// </summary>
        public List<IDMRestriction> GetRestrictions(IDMDatabaseInfo database)
        {
            IDMManufacturerDBManager idmDbManager = IDMDbManager.Instance.GetManufacturerDBManager(database);

            idmDbManager.ReadVariationsDataIfNecessary();

            if (idmDbManager.MapRestrictions != null)
            {
                return new List<IDMRestriction>(idmDbManager.MapRestrictions.Values.ToList());
            }
            else
            {
                return new List<IDMRestriction>();
            }
        }

        public void AddRestriction2(IDMRestriction restriction, IDMDatabaseInfo database)
        {
            IDMDbManager.Instance.GetManufacturerDBManager(database).AddRestriction(restriction);
        }

        /// <summary>
        /// Passes the restriction's previous ID alongside the edited restriction, with true as the
        /// third argument.
        /// </summary>
        public void UpdateRestriction2(uint oldRestrictionID, IDMRestriction restriction, IDMDatabaseInfo database)
        {
            IDMDbManager.Instance.GetManufacturerDBManager(database).UpdateRestriction(oldRestrictionID, restriction, true);
        }

        public void DeleteRestriction2(IDMRestriction restriction, IDMDatabaseInfo database)
        {
            IDMDbManager.Instance.GetManufacturerDBManager(database).DeleteRestriction(restriction, true);
        }

        /// <summary>
        /// Linear scan over every object in the database with exact, case-sensitive string
        /// equality. It returns the first match or null, and CopySanitaryObjects uses it to detect
        /// order-number clashes.
        /// </summary>
        public IDMObject FindObjectByOrderNumber(string orderNumber, IDMDatabaseInfo database)
        {
            List<IDMObject> objects = IDMDbManager.Instance.GetManufacturerDBManager(database).GetAllIDMObjects();

            foreach (IDMObject obj in objects)
            {
                if (obj.OrderNumber == orderNumber)
                {
                    return obj;
                }
            }

            return null;
        }

        /// <summary>
        /// Results follow the database's object order, not the order of orderNumbers. Repeated
        /// numbers in the input add nothing extra, while several objects sharing one order number
        /// are all returned. Each object costs a linear Contains over the input list.
        /// </summary>
        public List<IDMObject> GetIDMObjectsByOrderNumbers(List<string> orderNumbers, IDMDatabaseInfo database)
        {
            List<IDMObject> objects = IDMDbManager.Instance.GetManufacturerDBManager(database).GetAllIDMObjects();

            List<IDMObject> filteredObjects = new List<IDMObject>();

            foreach (IDMObject obj in objects)
            {
                if (orderNumbers.Contains(obj.OrderNumber))
                {
                    filteredObjects.Add(obj);
                }
            }

            return filteredObjects;
        }

        /// <summary>
        /// Identical to RegisterFeatureClass; both forward to AddFeatureClass.
        /// </summary>
        public void AddFeatureClass2(IDMFeatureClass featureClass, IDMDatabaseInfo database)
        {
            IDMDbManager.Instance.GetManufacturerDBManager(database).AddFeatureClass(featureClass);
        }

        public void RegisterFeatureClass(IDMFeatureClass featureClass, IDMDatabaseInfo database)
        {
            IDMDbManager.Instance.GetManufacturerDBManager(database).AddFeatureClass(featureClass);
        }

        public void UpdateFeatureClass2(IDMFeatureClass featureClass, IDMDatabaseInfo database)
        {
            IDMDbManager.Instance.GetManufacturerDBManager( database ).UpdateFeatureClass( featureClass );
        }

        public void AddOption2(IDMOption option, IDMDatabaseInfo database)
        {
            IDMDbManager.Instance.GetManufacturerDBManager(database).AddOption(option);
        }

        public void UpdateOption2(string oldOptionKey, IDMOption option, IDMDatabaseInfo database)
        {
            IDMDbManager.Instance.GetManufacturerDBManager(database).UpdateOption(oldOptionKey, option);
        }

        /// <summary>
        /// Deletes one at a time through DeleteOption2, resolving the manager again for each
        /// option.
        /// </summary>
        public void DeleteOptions(List<IDMOption> options, IDMDatabaseInfo database)
        {
            foreach (IDMOption option in options)
            {
                DeleteOption2(option, database);
            }
        }

        public void DeleteOption2(IDMOption option, IDMDatabaseInfo database)
        {
            IDMDbManager.Instance.GetManufacturerDBManager(database).DeleteOption(option);
        }

        /// <summary>
        /// The option is found by numeric ID together with the variation string, both passed to
        /// GetOptionByKey.
        /// </summary>
        public IDMOption GetOptionByKey2(uint optionID, string variation, IDMDatabaseInfo database)
        {
            return IDMDbManager.Instance.GetManufacturerDBManager(database).GetOptionByKey(optionID, variation);
        }

        /// <summary>
        /// Returns the manager's own result for the series deletion.
        /// </summary>
        public bool DeleteSeries2(IDMSeries series, IDMDatabaseInfo database)
        {
            return IDMDbManager.Instance.GetManufacturerDBManager(database).DeleteSeries(series);
        }

        public bool DeleteProductGroup2(IDMProductGroup productGroup, IDMDatabaseInfo database)
        {
            return IDMDbManager.Instance.GetManufacturerDBManager(database).DeleteProductGroup(productGroup);
        }

        public void UpdateDatabaseInfo2(IDMDatabaseInfo database)
        {
            IDMDbManager.Instance.GetManufacturerDBManager(database).UpdateDatabaseInfo(database);
        }

        /// <summary>
        /// ID generation is left to the manager; this and the next three getters only forward the
        /// call.
        /// </summary>
        public uint GetNextSeriesId(IDMDatabaseInfo database)
        {
            return IDMDbManager.Instance.GetManufacturerDBManager(database).GetNextSeriesID();
        }

        public uint GetNextDefaultOptionGroupId(IDMDatabaseInfo database)
        {
            return IDMDbManager.Instance.GetManufacturerDBManager(database).GetNextDefaultOptionGroupID();
        }

        public uint GetNextMaterialId(IDMDatabaseInfo database)
        {
            return IDMDbManager.Instance.GetManufacturerDBManager(database).GetNextMaterialID();
        }

        public uint GetNextFeatureClassId(IDMDatabaseInfo database)
        {
            return IDMDbManager.Instance.GetManufacturerDBManager(database).GetNextFeatureClassID();
        }

        /// <summary>
        /// The database is taken from the series itself instead of a parameter; AddProductGroup2
        /// goes through the group's series in the same way.
        /// </summary>
        public void AddSeries2(IDMSeries series)
        {
            IDMDbManager.Instance.GetManufacturerDBManager(series.DatabaseInfo).AddSeries(series);
        }

        public void AddProductGroup2(IDMProductGroup productGroup)
        {
            IDMDbManager.Instance.GetManufacturerDBManager(productGroup.Series.DatabaseInfo).AddProductGroup(productGroup);
        }

        /// <summary>
        /// The manager is chosen from the existing group's series, so the update runs against the
        /// database that holds productGroup.
        /// </summary>
        public void UpdateProductGroup2(IDMProductGroup productGroup, IDMProductGroup newProductGroup)
        {
            IDMDbManager.Instance.GetManufacturerDBManager(productGroup.Series.DatabaseInfo).UpdateProductGroup(productGroup, newProductGroup);
        }

        /// <summary>
        /// Unlike GetStyles and GetRestrictions, no read is triggered first, so the count covers
        /// only what the manager's map already holds, and 0 is returned when the map is null.
        /// </summary>
        public int CountProductGroups(IDMDatabaseInfo database)
        {
            IDMManufacturerDBManager idmDbManager = IDMDbManager.Instance.GetManufacturerDBManager(database);
            if (idmDbManager.MapProductGroups == null)
            {
                return 0;
            }

            return idmDbManager.MapProductGroups.Count();
        }
    }
}
