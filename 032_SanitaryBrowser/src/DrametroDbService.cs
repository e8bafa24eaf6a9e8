/*
 * Gives the browser one shared entry point for editing and saving catalogue databases. Almost
 * every method takes an IDrametroDB, casts it to DrametroDBXml through DrametroDBToDrametroDBXml,
 * and forwards the call to that object's add, update, delete, save, lookup or next-ID method. The
 * class keeps no catalogue data of its own. The only shared state is the lazily created singleton,
 * reached through Instance because the constructor is private. A few methods do more than forward:
 * RemoveDrametroObject cleans up geometry, variant data and scene lists in a fixed order,
 * DeleteMaterials saves once after a batch, NextVariationItemCode works out a free code itself,
 * and RemoveSanitaryObjects and RefreshDatabaseInfo look catalogues up by name in
 * DrametroDBManager.
 */
using System.Collections;
using System.Collections.Generic;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.Drametro.Var;

namespace SanitaryBrowser
{
    /// <summary>
    /// Wrapper um die bestehende DrametroDatenbank zu abstrahieren.
    /// </summary>
    public class DrametroDbService
    {
        #region Constructor
        /// <summary>
        /// Private, so the only way to get an object is the Instance property, which creates it on
        /// first use and then returns the same one.
        /// </summary>
        private DrametroDbService()
        {
        }
        #region Instance

        /// <summary>
        /// Privates Static-Attribut das die Instanz der Klasse haelt
        /// </summary>
        private static DrametroDbService instance = null;

        /// <summary>
        /// Diese Methode erlaubt den Zugriff auf die Instanz der Klasse
        /// </summary>
        /// <returns></returns>
        public static DrametroDbService Instance => instance ?? (instance = new DrametroDbService());

        #endregion Instance

        #endregion Constructor

        #region Funktionen fur IDrametroDB-Handling


        #region IDrametroDB XMl FileHandling
        /// <summary>
        /// Da bei Serien ClassLibraries das Laden und Speichern von Alb- und Ablg-Dateien
        /// stattfindet, wird eine Referenz zu der bestehenden XMLLibrary benoetigt.
        /// Dadurch ist es moeglich, das bereits bestehende Laden und Speichern wieder zu nutzen
        /// </summary>
        /// <param name="drametroDB"></param>
        /// <returns></returns>
        private static DrametroDBXml DrametroDBToDrametroDBXml(IDrametroDB drametroDB)
        {
            // Loading and saving are implemented only by DrametroDBXml, so every operation works on
            // the catalogue cast to that type. Any other IDrametroDB implementation yields null here.
            return drametroDB as DrametroDBXml;
        }

        /// <summary>
        /// Calls LockSaveToFile on the catalogue; UnlockSave calls the matching UnLockSaveToFile on
        /// the same catalogue, so the two belong together around the work they enclose.
        /// </summary>
        public void LockSave(IDrametroDB drametroDB)
        {
            var drametroDBXml = DrametroDBToDrametroDBXml(drametroDB);
            drametroDBXml.LockSaveToFile();
        }
        public void UnlockSave(IDrametroDB drametroDB)
        {
            var drametroDBXml = DrametroDBToDrametroDBXml(drametroDB);
            drametroDBXml.UnLockSaveToFile();
        }
        /// <summary>
        /// Writes the variant data first and the geometry data second, as two separate saves;
        /// SaveVarDatabase writes only the variant part.
        /// </summary>
        public void SaveAll(IDrametroDB drametroDB)
        {
            var drametroDBXml = DrametroDBToDrametroDBXml(drametroDB);
            drametroDBXml.SaveVarDB();
            drametroDBXml.SaveGeoDB();
        }
        public void SaveVarDatabase(IDrametroDB drametroDB)
        {
            var drametroDBXml = DrametroDBToDrametroDBXml(drametroDB);
            drametroDBXml.SaveVarDB();
        }
        public void RefreshDatabaseInfo(DrametroDBXml drametroDBXml)
        {
            // The info is copied onto the instance registered under the same ShortName in
            // DrametroDBManager, not onto the object passed in. This keeps other holders of the
            // registered catalogue up to date.
            var registeredDBXml = Priteza.Datamodel.Drametro.DrametroDBManager.Instance[drametroDBXml.ShortName] as DrametroDBXml;
            // Copies the info from the object that was passed in onto the registered instance
            // found above.
            registeredDBXml.UpdateDatabaseInfo(drametroDBXml);
        }
        #endregion IDrametroDB XMl FileHandling


        #region IDrametroDB DBCommands
        /// <summary>
        /// Does the same call as InsertVarObject further down, so either name adds the object.
        /// </summary>
        public void AddVarObject2(IDrametroDB drametroDB, VarObject varObject)
        {
            var drametroDBXml = DrametroDBToDrametroDBXml(drametroDB);
            drametroDBXml.AddVarObject(varObject);
        }
        /// <summary>
        /// Returns whatever DeleteVarObject reports; RemoveVarObject makes the same call.
        /// </summary>
        public bool DeleteVarObject2(IDrametroDB drametroDB, VarObject varObject)
        {
            var drametroDBXml = DrametroDBToDrametroDBXml(drametroDB);
            return drametroDBXml.DeleteVarObject(varObject);
        }
        /// <summary>
        /// Creates a number schema from the schema text and its usage, and hands back the
        /// NummernSchema object that AddSchema returns.
        /// </summary>
        public Priteza.Datamodel.Priteza.Datamodel.drametro.Var.NummernSchema AddSchema2(
            IDrametroDB drametroDB,
            string schema,
            string usage)
        {
            var drametroDBXml = DrametroDBToDrametroDBXml(drametroDB);
            return drametroDBXml.AddSchema(schema, usage);
        }
        /// <summary>
        /// cadElement selects the entry to change and is passed on as given, without the
        /// upper-casing that GetSchemaCode and FindSchema apply.
        /// </summary>
        public void UpdateSchema2(IDrametroDB drametroDB, string cadElement, string schema, string usage)
        {
            var drametroDBXml = DrametroDBToDrametroDBXml(drametroDB);
            drametroDBXml.UpdateSchema(cadElement, schema, usage);
        }
        /// <summary>
        /// Always passes true as the second argument of DeleteSchema, so callers cannot choose
        /// otherwise.
        /// </summary>
        public void DeleteSchema2(IDrametroDB drametroDB, string cadElement)
        {
            var drametroDBXml = DrametroDBToDrametroDBXml(drametroDB);
            drametroDBXml.DeleteSchema(cadElement, true);
        }
        public string GetSchemaCode(IDrametroDB drametroDB, string cadElement)
        {
            var drametroDBXml = DrametroDBToDrametroDBXml(drametroDB);

            // SchemaMap is looked up with the upper-cased key, so "wc01" and "WC01" reach the same
            // entry.
            cadElement = cadElement?.ToUpperInvariant();

            // Returns only the Schema text of the entry, or null when no entry exists for the key.
            return drametroDBXml.SchemaMap.ContainsKey(cadElement) ? drametroDBXml.SchemaMap[cadElement].Schema : null;
        }
        public Priteza.Datamodel.Priteza.Datamodel.drametro.Var.NummernSchema FindSchema(IDrametroDB drametroDB, string cadElement)
        {
            var drametroDBXml = DrametroDBToDrametroDBXml(drametroDB);

            cadElement = cadElement?.ToUpperInvariant();

            // A missing key gives NummernSchema.Empty() rather than the null that GetSchemaCode
            // returns, so callers get a NummernSchema object either way.
            return drametroDBXml.SchemaMap.ContainsKey(cadElement)
                ? drametroDBXml.SchemaMap[cadElement]
                : Priteza.Datamodel.Priteza.Datamodel.drametro.Var.NummernSchema.Empty();
        }
        /// <summary>
        /// Removes one placed object in four steps: its geometry object, then its variant entry,
        /// then its reference in the selected point group, and finally its entry in the root scene
        /// list.
        /// </summary>
        public bool RemoveDrametroObject(IDrametroDB drametroDB, DrametroObject drametroObject)
        {
            var drametroDBXml = DrametroDBToDrametroDBXml(drametroDB);

            // Geometry is removed before the SceneObject that refers to it; both steps read
            // drametroObject.SceneObject, so it has to be set.
            drametroDBXml.DeleteGeoObject(drametroObject.SceneObject.GeoObject);
            drametroDBXml.DeleteVarObject(drametroObject.SceneObject);

            // Only objects that sit in a point group need that group's scene list changed; the
            // group is then stored again under its own ObjektID so the catalogue keeps the
            // shortened list.
            if (drametroObject.SelectedPG != null)
            {
                drametroObject.SelectedPG.SceneObjects?.Remove(drametroObject.SceneObject);
                drametroDBXml.UpdateVarObject(drametroObject.SelectedPG, drametroObject.SelectedPG.ObjektID);
            }

            // drametroDB and drametroDBXml are the same object after the cast, so this Root is the
            // catalogue's own root.
            drametroDB.Root.SceneObjects?.Remove(drametroObject.SceneObject);
            // Returns true whenever the method finishes; the results of the delete calls above are
            // not passed on.
            return true;
        }
        #endregion IDrametroDB DBCommands


        #region IDrametroDB Sanitary
        internal void RemoveSanitaryObjects(IList<ISanitary> sanitaryObjects)
        {
            // Each object is removed from the catalogue registered under its own BrandID, so one
            // list may span several catalogues. Every entry is cast to DrametroObjectData to reach its
            // DrametroObject.
            foreach (ISanitary sanitary in sanitaryObjects)
            {
                DrametroDBXml drametroDBXml =
                    Priteza.Datamodel.Drametro.DrametroDBManager.Instance[sanitary.BrandID] as DrametroDBXml;
                // RemoveDrametroObject casts again internally; passing the DrametroDBXml from the
                // manager as an IDrametroDB gives back the same object.
                RemoveDrametroObject(drametroDBXml, (sanitary as DrametroObjectData).DrametroObject);
            }
        }
        #endregion IDrametroDB Sanitary


        #region IDrametroDB Vardata
        public void InsertVarObject(IDrametroDB drametroDB, VarObject varObject)
        {
            var drametroDBXml = DrametroDBToDrametroDBXml(drametroDB);
            drametroDBXml.AddVarObject(varObject);
        }
        /// <summary>
        /// Uses the object's current ObjektID as the second argument; UpdateVarObjectId passes a
        /// caller-given lastGUID in that place instead.
        /// </summary>
        public bool UpdateVarObject2(IDrametroDB drametroDB, VarObject varObject)
        {
            var drametroDBXml = DrametroDBToDrametroDBXml(drametroDB);
            return drametroDBXml.UpdateVarObject(varObject, varObject.ObjektID);
        }
        /// <summary>
        /// lastGUID takes the place of varObject.ObjektID in the call to UpdateVarObject.
        /// </summary>
        public bool UpdateVarObjectId(IDrametroDB drametroDB, VarObject varObject, string lastGUID)
        {
            var drametroDBXml = DrametroDBToDrametroDBXml(drametroDB);
            return drametroDBXml.UpdateVarObject(varObject, lastGUID);
        }
        public bool RemoveVarObject(IDrametroDB drametroDB, VarObject varObject)
        {
            var drametroDBXml = DrametroDBToDrametroDBXml(drametroDB);
            return drametroDBXml.DeleteVarObject(varObject);
        }
        #endregion IDrametroDB Vardata


        #region IDrametroDB DBSet
        /// <summary>
        /// Scans every root scene object and collects each one whose ObjektID matches pgGUID
        /// regardless of case, so "ab12" finds "AB12". It returns an empty list when nothing
        /// matches, and it can return several objects if IDs repeat.
        /// </summary>
        internal List<SceneObject> FindSceneObjectsById(IDrametroDB drametroDB, string pgGUID)
        {
            var drametroDBXml = DrametroDBToDrametroDBXml(drametroDB);
            List<SceneObject> varObjects = new List<SceneObject>();
            foreach (SceneObject so in drametroDBXml.Root.SceneObjects)
            {
                // ToUpper uses the current culture, unlike the ToUpperInvariant used for the
                // schema keys above.
                if (so.ObjektID.ToUpper() == pgGUID.ToUpper())
                {
                    varObjects.Add(so);
                }
            }

            return varObjects;
        }
        internal void ReloadSceneObjectMaps(IDrametroDB drametroDB, string varObjectType, string oldGUID)
        {
            var drametroDBXml = DrametroDBToDrametroDBXml(drametroDB);
            drametroDBXml.ReloadSceneObjectInMaps(varObjectType, oldGUID);
        }
        public void AddSceneObject2(IDrametroDB drametroDB, SceneObject sceneObject)
        {
            var drametroDBXml = DrametroDBToDrametroDBXml(drametroDB);
            drametroDBXml.AddSceneObject(sceneObject);
        }
        public void AddGeoObject2(IDrametroDB drametroDB, GeoObject geoObject)
        {
            var drametroDBXml = DrametroDBToDrametroDBXml(drametroDB);
            drametroDBXml.AddGeoObject(geoObject);
        }
        public void UpdateGeoObject2(IDrametroDB drametroDB, GeoObject geoObject)
        {
            var drametroDBXml = DrametroDBToDrametroDBXml(drametroDB);
            drametroDBXml.UpdateGeoObject(geoObject);
        }
        public void AddGeometrie2(IDrametroDB drametroDB, Geometrie geometrie)
        {
            var drametroDBXml = DrametroDBToDrametroDBXml(drametroDB);
            drametroDBXml.AddGeometrie(geometrie);
        }
        public void UpdateGeometrie2(IDrametroDB drametroDB, Geometrie geometrie)
        {
            var drametroDBXml = DrametroDBToDrametroDBXml(drametroDB);
            drametroDBXml.UpdateGeometrie(geometrie);
        }
        public void AddGeoVariation2(IDrametroDB drametroDB, Priteza.Datamodel.drametro.Geo.GeoVariation geoVariation)
        {
            var drametroDBXml = DrametroDBToDrametroDBXml(drametroDB);
            drametroDBXml.AddGeoVariation(geoVariation);
        }
        public void UpdateGeoVariation2(IDrametroDB drametroDB, Priteza.Datamodel.drametro.Geo.GeoVariation geoVariation)
        {
            var drametroDBXml = DrametroDBToDrametroDBXml(drametroDB);
            drametroDBXml.UpdateGeoVariation(geoVariation);
        }
        public void AddPunktgruppe2(IDrametroDB drametroDB, Punktgruppe punktgruppe)
        {
            var drametroDBXml = DrametroDBToDrametroDBXml(drametroDB);
            drametroDBXml.AddPunktgruppe(punktgruppe);
        }
        internal void UpdatePunktgruppe2(IDrametroDB drametroDB, Punktgruppe punktgruppe)
        {
            var drametroDBXml = DrametroDBToDrametroDBXml(drametroDB);
            drametroDBXml.UpdatePunktgruppe(punktgruppe);
        }
        public void AddPunktTyp2(IDrametroDB drametroDB, PunktTyp punktTyp)
        {
            var drametroDBXml = DrametroDBToDrametroDBXml(drametroDB);
            drametroDBXml.AddPunktTyp(punktTyp);
        }
        public void UpdatePunktTyp2(IDrametroDB drametroDB, PunktTyp punktTyp)
        {
            var drametroDBXml = DrametroDBToDrametroDBXml(drametroDB);
            drametroDBXml.UpdatePunktTyp(punktTyp);
        }
        internal void AddMaterialDefinition2(IDrametroDB drametroDB, Materialdefinition materialDefinition)
        {
            var drametroDBXml = DrametroDBToDrametroDBXml(drametroDB);
            drametroDBXml.AddMaterialDefinition(materialDefinition);
        }
        internal void UpdateMaterialDefinition2(IDrametroDB drametroDB, Materialdefinition materialDefinition)
        {
            var drametroDBXml = DrametroDBToDrametroDBXml(drametroDB);
            drametroDBXml.UpdateMaterialDefinition(materialDefinition);
        }
        internal void AddMaterial2(IDrametroDB drametroDB, Material material)
        {
            var drametroDBXml = DrametroDBToDrametroDBXml(drametroDB);
            drametroDBXml.AddMaterial(material);
        }
        internal void UpdateMaterial2(IDrametroDB drametroDB, Material material)
        {
            var drametroDBXml = DrametroDBToDrametroDBXml(drametroDB);
            drametroDBXml.UpdateMaterial(material);
        }
        /// <summary>
        /// Deletes the material's definition first and then the material, passing saveData to both.
        /// The default true covers a single delete. With false, the caller has to save afterwards,
        /// as DeleteMaterials does.
        /// </summary>
        public void DeleteMaterial(
            IDrametroDB drametroDB,
            Material material,
            bool saveData = true)
        {
            var drametroDBXml = DrametroDBToDrametroDBXml(drametroDB);
            drametroDBXml.DeleteMaterialDefinishion(material.Definition, saveData);
            drametroDBXml.DeleteMaterial(material, saveData);
        }
        /// <summary>
        /// Deletes each material with saveData false and then saves the geometry data once, so
        /// removing 20 materials leads to one SaveGeoDB rather than a save inside each of the 20
        /// DeleteMaterial calls.
        /// </summary>
        public void DeleteMaterials(
            IDrametroDB drametroDB,
            List<Material> materialArray)
        {
            var drametroDBXml = DrametroDBToDrametroDBXml(drametroDB);

            foreach (Material material in materialArray)
            {
                DeleteMaterial(drametroDB, material, false); // Load/Save-Performanceoptimierung
            }

            // An empty list leaves the stored data untouched.
            if (materialArray.Count > 0)
            { // Load/Save-Performanceoptimierung
                drametroDBXml.SaveGeoDB();
            }
        }
        /// <summary>
        /// VariationProperty objects are added through the catalogue's MerkmalsVersionVariation
        /// methods; the update, delete and get methods below use the same family of methods.
        /// </summary>
        internal void AddVariationProperty(IDrametroDB drametroDB, VariationProperty varGroup)
        {
            var drametroDBXml = DrametroDBToDrametroDBXml(drametroDB);
            drametroDBXml.AddMerkmalsVersionVariation(varGroup);
        }
        /// <summary>
        /// Passes the previous MerkmalsID along with the property to
        /// UpdateMerkmalsVersionVariation.
        /// </summary>
        internal void UpdateVariationProperty(IDrametroDB drametroDB, VariationProperty varGroup, string oldMerkmalsID)
        {
            var drametroDBXml = DrametroDBToDrametroDBXml(drametroDB);
            drametroDBXml.UpdateMerkmalsVersionVariation(varGroup, oldMerkmalsID);
        }
        /// <summary>
        /// Always passes true as the second argument, as DeleteSchema2 and DeleteBaugruppe2 do.
        /// </summary>
        internal void DeleteVariationProperty(IDrametroDB drametroDB, VariationProperty varGroup)
        {
            var drametroDBXml = DrametroDBToDrametroDBXml(drametroDB);
            drametroDBXml.DeleteMerkmalsVersionVariation(varGroup, true);
        }
        internal VariationProperty GetVariationProperty(IDrametroDB drametroDB, VariationProperty varGroup)
        {
            var drametroDBXml = DrametroDBToDrametroDBXml(drametroDB);
            return drametroDBXml.GetMerkmalsVersionVariation(varGroup);
        }
        /// <summary>
        /// Checks for the stored XML node for that ID and version rather than for a loaded
        /// VariationProperty object.
        /// </summary>
        internal bool HasVariationPropertyNode(IDrametroDB drametroDB, string varGroupID, string version)
        {
            var drametroDBXml = DrametroDBToDrametroDBXml(drametroDB);
            return drametroDBXml.GetMerkmalsVersionXmlNode(varGroupID, version) != null;
        }
        internal void AddVariationItem2(IDrametroDB drametroDB, VariationPropertyItem variationPropertyItem)
        {
            var drametroDBXml = DrametroDBToDrametroDBXml(drametroDB);
            drametroDBXml.AddVariationItem(variationPropertyItem);
        }
        internal void UpdateVariationItem2(
            IDrametroDB drametroDB,
            string valueIDNew,
            VariationPropertyItem variationPropertyItem)
        {
            var drametroDBXml = DrametroDBToDrametroDBXml(drametroDB);
            drametroDBXml.UpdateVariationItem(valueIDNew, variationPropertyItem);
        }
        /// <summary>
        /// saveData defaults to true; passing false lets a caller delete several items before
        /// saving, in the same pattern that DeleteMaterials follows for materials.
        /// </summary>
        internal void DeleteVariationItem2(
            IDrametroDB drametroDB,
            VariationPropertyItem variationPropertyItem,
            bool saveData = true)
        {
            var drametroDBXml = DrametroDBToDrametroDBXml(drametroDB);
            drametroDBXml.DeleteVariationItem(variationPropertyItem, saveData);
        }
        internal void AddBaugruppe2(IDrametroDB drametroDB, Baugruppe baugruppe)
        {
            var drametroDBXml = DrametroDBToDrametroDBXml(drametroDB);
            drametroDBXml.AddBaugruppe(baugruppe);
        }
        internal void UpdateBaugruppe2(IDrametroDB drametroDB, Baugruppe baugruppe)
        {
            var drametroDBXml = DrametroDBToDrametroDBXml(drametroDB);
            drametroDBXml.UpdateBaugruppe(baugruppe);
        }
        internal void DeleteBaugruppe2(IDrametroDB drametroDB, Baugruppe baugruppe)
        {
            var drametroDBXml = DrametroDBToDrametroDBXml(drametroDB);
            drametroDBXml.DeleteBaugruppe(baugruppe, true);
        }
        /// <summary>
        /// Each Next…Id method here forwards to the catalogue's matching GetNext… method and
        /// returns its value unchanged.
        /// </summary>
        public uint NextGeometrieId(IDrametroDB drametroDB)
        {
            return DrametroDBToDrametroDBXml(drametroDB).GetNextGeometrieID();
        }
        public uint NextGeoVariationId(IDrametroDB drametroDB)
        {
            return DrametroDBToDrametroDBXml(drametroDB).GetNextGeoVariationID();
        }
        /// <summary>
        /// Reads the ID from the property's MerkmalsID; NextVariationGroupVersionId does the same
        /// from a bare ID string.
        /// </summary>
        public string NextVariationGroupVersionIdFor(IDrametroDB drametroDB, VariationProperty variationProperty)
        {
            return DrametroDBToDrametroDBXml(drametroDB).GetNextVariationGroupVersionID(variationProperty.MerkmalsID);
        }
        public string NextVariationGroupVersionId(IDrametroDB drametroDB, string id)
        {
            return DrametroDBToDrametroDBXml(drametroDB).GetNextVariationGroupVersionID(id);
        }
        /// <summary>
        /// Works from varGroup alone and never uses drametroDB. It starts at the item count plus
        /// one and counts up until the decimal string is not an existing Code. With codes "1", "2"
        /// and "4" it first tries "4", finds it taken, and returns "5"; with no items it returns
        /// "1".
        /// </summary>
        public string NextVariationItemCode(IDrametroDB drametroDB, VariationProperty varGroup)
        {
            List<string> existingIDs = new List<string>();
            foreach (VariationPropertyItem variationPropertyItem in varGroup.Values.Values)
            {
                existingIDs.Add(variationPropertyItem.Code);
            }

            // There are only Count existing codes, so at most Count candidates from here on can be
            // taken, and the loop below ends after at most Count steps.
            int id = varGroup.Values.Values.Count + 1;
            string variationCode = id.ToString();
            while (existingIDs.Contains(variationCode))
            {
                id++;
                variationCode = id.ToString();
            }

            return variationCode;
        }
        public uint NextPunktgruppeId(IDrametroDB drametroDB)
        {
            return DrametroDBToDrametroDBXml(drametroDB).GetNextPunktgruppeID();
        }
        public uint NextPunktTypeId(IDrametroDB drametroDB)
        {
            return DrametroDBToDrametroDBXml(drametroDB).GetNextPunktTypeID();
        }
        public uint NextGeoObjectId(IDrametroDB drametroDB)
        {
            return DrametroDBToDrametroDBXml(drametroDB).GetNextGeoObjectID();
        }
        public uint NextBaugruppeId(IDrametroDB drametroDB)
        {
            return DrametroDBToDrametroDBXml(drametroDB).GetNextBaugruppeID();
        }
        public uint NextMaterialDefinitionId(IDrametroDB drametroDB)
        {
            return DrametroDBToDrametroDBXml(drametroDB).GetNextMaterialDefinitionID();
        }
        public uint NextMaterialId(IDrametroDB drametroDB)
        {
            return DrametroDBToDrametroDBXml(drametroDB).GetNextMaterialID();
        }
        /// <summary>
        /// Returns the number of entries in the catalogue's PGMap.
        /// </summary>
        public int PunktgruppeCount(IDrametroDB drametroDB)
        {
            return DrametroDBToDrametroDBXml(drametroDB).PGMap.Count;
        }
        #endregion IDrametroDB DBSet


        #endregion Funktionen fur IDrametroDB-Handling
    }
}
