/*
 * Copies sanitary catalogue objects from one Drametro database into another, or duplicates them
 * within the same one, together with the assemblies, geometry files, materials, point types,
 * variations and numbering schemas they depend on. Public entry points clear five static caches
 * and then walk the object graph depth-first. Each Copy* helper stores a new record through
 * DrametroDbService and remembers the source-to-copy mapping, so a shared dependency is copied
 * once per run. When source and destination share a short name, geometry, materials and variations
 * are reused by reference instead of duplicated. The caches are static, so all callers share them,
 * and each new run wipes the mapping left by the previous one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.drametro.Geo;
using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.Drametro.Var;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.drametro.Var;
using Priteza.Framework;
using Priteza.Framework.Sanitary.DRAMETRO;
using Priteza.Framework.UI;
using static Priteza.Framework.Get;

namespace SanitaryBrowser
{
    /// <summary>
    /// Holds no instance state; every member is static and the only state is the five caches below.
    /// </summary>
    public class SanitaryCopier
    {
        /// <summary>
        /// Maps a source MaterialID to its destination material. Because it is keyed by ID rather
        /// than instance, two source material objects with the same ID resolve to one copy.
        /// </summary>
        static Dictionary<uint, Material> _materialCopies = new Dictionary<uint, Material>();
        /// <summary>
        /// Keyed by source TypId. Entries are added before linked types are followed, which lets
        /// Socket/Pin links that point back at each other terminate.
        /// </summary>
        static Dictionary<uint, PunktTyp> _punktTypCopies = new Dictionary<uint, PunktTyp>();
        /// <summary>
        /// Keyed by the source VariationProperty instance and shared by all four Copy*Variation
        /// helpers. A property reached both directly and as a Secondary target is therefore copied
        /// only once.
        /// </summary>
        static Dictionary<VariationProperty, VariationProperty> _variationPropertyCopies = new Dictionary<VariationProperty, VariationProperty>();
        /// <summary>
        /// Keyed by the source Baugruppe instance; CopyGeosToDatabase fills it only after the whole
        /// sub-assembly has been stored.
        /// </summary>
        static Dictionary<Baugruppe, Baugruppe> _baugruppeCopies = new Dictionary<Baugruppe, Baugruppe>();
        /// <summary>
        /// Keyed by the source schema ID, not by the new destination ID.
        /// </summary>
        static Dictionary<string, NummernSchema> _schemaCopies = new Dictionary<string, NummernSchema>();
        /// <summary>
        /// Called at the start of every public method that begins a copy run. Helpers called
        /// directly, without going through one of those, reuse whatever the previous run left in
        /// the caches.
        /// </summary>
        public static void ClearCaches()
        {
            _materialCopies.Clear();
            _punktTypCopies.Clear();
            _variationPropertyCopies.Clear();
            _baugruppeCopies.Clear();
            _schemaCopies.Clear();
        }

        /// <summary>
        /// For each selected sanitary that has a DrametroObject, either links the existing object
        /// into the target series or writes a full copy. Returns one DrametroObject per handled
        /// entry, in input order. Entries without object data are skipped silently, so the result
        /// can be shorter than the input.
        /// </summary>
        public static List<DrametroObject> CopySanitaryObjects(DrametroDatabase db, DrametroSanitarySeries series, List<ISanitary> selectedSanitarys)
        {
            ClearCaches();
            List<DrametroObject> newObjects = new List<DrametroObject>();
            foreach (var sanitary in selectedSanitarys)
            {
                DrametroObject drametroObject = sanitary.GetDrametroObjectData()?.DrametroObject;
                if (drametroObject != null)
                {
                    // Only a move between series inside the same database can become a reference;
                    // across databases a copy is always made.
                    if (drametroObject.DB.ShortName == db.DrametroDb.ShortName)
                    {
                        // Asks only when a target series is given and it differs from the object's
                        // selected product group. If the object already belongs to that series, or
                        // the user answers No, control falls through to a full copy.
                        if (series?.VarObject != null && drametroObject.SelectedPG.ObjektID != series.VarObject.ObjektID)
                        {
                            // A reference adds the existing scene object to the target series
                            // rather than creating a new one. The returned list then holds the
                            // original DrametroObject, not a new one.
                            if (PritezaMessageBox.Show("Do you want to copy this object to another series as a new instance or a reference? Object: " + drametroObject.OrderNumber + "\nPress 'Yes' for a reference 'No' for new instance.  ",
                                PritezaMessageBoxTypes.YesNo) == System.Windows.Forms.DialogResult.Yes)
                            {
                                //Variante: Anker
                                series.VarObject.SceneObjects.Add(drametroObject.SceneObject);
                                // Persists the series' extended scene object list. The PGs
                                // back-link below is guarded by Contains, so referencing the same
                                // object twice adds no duplicate entry.
                                DrametroDbService.Instance.UpdateVarObject2(db.DrametroDb, series.VarObject);
                                //wegen hierarchie, wichtig
                                if (!drametroObject.SceneObject.PGs.Contains(series.VarObject))
                                    drametroObject.SceneObject.PGs.Add(series.VarObject);
                                newObjects.Add(drametroObject);
                                // Skips the copy step, so a referenced object is not also
                                // duplicated.
                                continue;
                            }
                        }
                    }
                    // A copy gets a new SceneObject in the destination, and CreateDrametroObject
                    // wraps it for the caller.
                    SceneObject sceneObject = CopyDrametroObject(db, series, drametroObject);
                    newObjects.Add(sceneObject.CreateDrametroObject());
                }
            }
            return newObjects;
        }

        /// <summary>
        /// Writes a new SceneObject into db with its GeoObject tree, variations and numbering
        /// schema, optionally attaches it to series, and returns it. It does not clear the caches
        /// itself, so a caller other than CopySanitaryObjects inherits whatever cache contents
        /// exist.
        /// </summary>
        public static SceneObject CopyDrametroObject(DrametroDatabase db, DrametroSanitarySeries series, DrametroObject drametro)
        {
            // By default the copy keeps the source's origin type and object ID.
            VarDatabaseObjektTableForignKey forignKey = new VarDatabaseObjektTableForignKey(drametro.SceneObject.OriginTyp.ToString(), drametro.SceneObject.ObjektID);
            DrametroObject existingOrder = DrametroDBManager.LoadDrametroObject(db.BrandID, drametro.SceneObject.ObjektID, true);
            Guid g = Guid.NewGuid();
            // The ID is renamed when copying inside the same brand or when the destination already
            // holds an object with that ID. Guid format "X" starts with "{0x", so Substring(3,7)
            // takes the first seven hex digits of the first group. A GUID beginning 1a2b3c4d gives
            // "1A2B3C4", and an original ID "W100" becomes "W100-Copy (1A2B3C4)".
            if (drametro.DB.ShortName == db.BrandID || existingOrder != null)
            {
                string newId = drametro.SceneObject.GetOriginalObjectID() + "-Copy (" + g.ToString("X").Substring(3, 7).ToUpperInvariant() + ")";
                forignKey = new VarDatabaseObjektTableForignKey(drametro.SceneObject.OriginTyp.ToString(), newId);
            }
            //Reinkopieren inklusive meine frisch erstellten Varianten 3DObjekt
            SceneObject newScene = new SceneObject(drametro.SceneObject, forignKey, db.DrametroDb);
            // Stored right away. The schema assigned at the end of this method is saved through
            // the later UpdateVarObject2 call on this same object.
            DrametroDbService.Instance.AddSceneObject2(db.DrametroDb, newScene);


            // A null series leaves the copy outside any series.
            if (series != null)
            {
                series.VarObject.SceneObjects.Add(newScene);
                DrametroDbService.Instance.UpdateVarObject2(db.DrametroDb, series.VarObject);
                //wegen hierarchie, wichtig
                if (!newScene.PGs.Contains(series.VarObject))
                    newScene.PGs.Add(series.VarObject);
            }

            // Child GeoObjects are copied first, each as its own new GeoObject with no article
            // number and no children of its own. Their translation and rotation are copied into
            // new XYZ instances.
            List<HatGeoObject> hatGeoObjects = new List<HatGeoObject>();
            foreach (HatGeoObject childGeoObject in drametro.SceneObject.GeoObject.Children)
            {
                HatGeoObject childHatGeoObject = new HatGeoObject(CopyGeoObject(drametro.DB, db.DrametroDb, childGeoObject.GeoObject),
                    new XYZ(childGeoObject.Translation), new XYZ(childGeoObject.Rotation));
                hatGeoObjects.Add(childHatGeoObject);
            }

            // The root GeoObject copy receives the copied children and the scene object's ID,
            // renamed or not, as its article number. The GeoObject this call returns is not used
            // further here.
            CopyGeoObject(drametro.DB, db.DrametroDb, drametro.SceneObject.GeoObject, forignKey.ObjektID, hatGeoObjects);

            // Each tuple carries a label naming where the variation came from. Only "SelectedPG"
            // entries are dropped, and only when the source database short name equals the target
            // brand ID.
            foreach (var kvp in CopyDrametroObjectVariationsToDatabase(drametro, db.DrametroDb))
            {                
                if(kvp.Item1 == "SelectedPG" && drametro.DB.ShortName == db.BrandID)
                {
                    continue;
                }

                newScene.Variations.Add(kvp.Item2);
            }


            //Workaround fuer Modelle ohne definierten Nummernkreis
            NummernSchema schema = CopyDrametroObjectSchemaToDatabase(drametro.DB, db.DrametroDb, newScene.NummernSchema.SchemaID, newScene.NummernSchema.Schema);
            // Replaces the scene's schema with the destination copy. That copy is
            // NummernSchema.Empty() when the source schema has no name.
            newScene.NummernSchema = schema;
            DrametroDbService.Instance.UpdateVarObject2(db.DrametroDb, newScene);
            return newScene;
        }

        /// <summary>
        /// Returns the destination schema for a source schema ID, creating a renamed copy at most
        /// once per run. A renamed ID has the form "&lt;code&gt;_1A2B3C4", where &lt;code&gt; is
        /// SanitaryHelpers.BuildMaterialCode(schemaName) and the suffix is seven hex digits taken
        /// from a new GUID.
        /// </summary>
        private static NummernSchema CopyDrametroObjectSchemaToDatabase(IDrametroDB sourceDb, IDrametroDB destdb, string schemaId, string schemaName)
        {
            // A destination schema counts as a clash whenever the same ID already exists there,
            // whatever its code.
            string query = DrametroDbService.Instance.GetSchemaCode(destdb, schemaId);
            // Normalises an empty code to null, so the clash test below needs a single null check.
            if (string.IsNullOrEmpty(query))
                query = null;

            // A schema without a name yields an empty schema, and nothing is written or cached.
            if (string.IsNullOrEmpty(schemaName))
                return NummernSchema.Empty();

            NummernSchema output = NummernSchema.Empty();
            // A new ID is needed when copying inside one database, when the ID already exists at
            // the destination, or when the ID contains a hyphen.
            if (sourceDb.ShortName == destdb.ShortName || query != null || schemaId.Contains("-"))
            {
                // Repeated uses of one source schema in the same run share the first renamed copy.
                if (_schemaCopies.ContainsKey(schemaId))
                {
                    output = _schemaCopies[schemaId];
                }
                else
                {

                    Guid g = Guid.NewGuid();
                    string newId = schemaName;
                    newId = SanitaryHelpers.BuildMaterialCode(newId);
                    newId = newId + "_" + g.ToString("X").Substring(3, 7).ToUpper();
                    output = DrametroDbService.Instance.AddSchema2(destdb, newId, schemaName);
                    _schemaCopies.Add(schemaId, output);
                }
            }
            else
            {
                // Without a clash the schema keeps its source ID. The indexer, unlike Add in the
                // renaming branch, replaces an earlier cache entry instead of throwing when the
                // same ID takes this branch twice.
                output = DrametroDbService.Instance.AddSchema2(destdb, schemaId, schemaName);
                _schemaCopies[schemaId] = output;
            }
            return output;
        }

        /// <summary>
        /// Copies every assembly hanging off the object's root GeoObject into db and returns fresh
        /// links with copied translation, rotation and scale. No GeoObject or SceneObject is
        /// created for these links. Assemblies whose copy comes back null are left out.
        /// </summary>
        public static List<HatBaugruppe> CloneAssemblyLinks(DrametroDatabase db, DrametroObject drametro)
        {
            ClearCaches();

            var sourceDb = drametro.DB;
            var destdb = db.DrametroDb;
            List<HatBaugruppe> output = new List<HatBaugruppe>();
            foreach (HatBaugruppe baugruppe in drametro.SceneObject.GeoObject.Baugruppes)
            {
                Baugruppe source = CopyGeosToDatabase(sourceDb, destdb, baugruppe.Baugruppe);

                if (source != null)
                {
                    HatBaugruppe test = new HatBaugruppe(source, new XYZ(baugruppe.Translation), new XYZ(baugruppe.Rotation), new XYZ(baugruppe.Skalierung));
                    output.Add(test);
                }
            }
            return output;
        }


        /// <summary>
        /// Collects the variations of the scene object, its selected product group and each
        /// assembly VarObject, labelled "SceneObject", "SelectedPG" or "BaugruppeVarObject".
        /// Returns them with the same labels and in the same order after copying.
        /// </summary>
        private static List<Tuple<string, HatVariation>> CopyDrametroObjectVariationsToDatabase(DrametroObject drametro, IDrametroDB destdb)
        {
            List<Tuple<string, HatVariation>> sceneObjectTupleList = new List<Tuple<string, HatVariation>>();
            foreach (HatVariation v in drametro.SceneObject.Variations)
            {
                sceneObjectTupleList.Add(new Tuple<string, HatVariation>("SceneObject", v));
            }

            if (drametro.SelectedPG != null)
            {
                foreach (HatVariation v in drametro.SelectedPG.Variations)
                {
                    sceneObjectTupleList.Add(new Tuple<string, HatVariation>("SelectedPG", v));
                }
            }

            if (drametro.BaugruppeVarObjects != null)
            {
                foreach (VarObject varObject in drametro.BaugruppeVarObjects)
                {
                    foreach (HatVariation v in varObject.Variations)
                    {
                        sceneObjectTupleList.Add(new Tuple<string, HatVariation>("BaugruppeVarObject", v));
                    }
                }
            }

            List<Tuple<string, HatVariation>> output = new List<Tuple<string, HatVariation>>();
            // Within one database the HatVariation links are new but point to the same
            // VariationProperty and NummernSchema, so nothing is written to the database.
            if (drametro.DB.ShortName == destdb.ShortName)
            {
                foreach (Tuple<string, HatVariation> sourceTuple in sceneObjectTupleList)
                {
                    HatVariation copy = new HatVariation(sourceTuple.Item2.Variation, sourceTuple.Item2.NummernSchema, sourceTuple.Item2.Position, sourceTuple.Item2.AnzZeichen);
                    output.Add(new Tuple<string, HatVariation>(sourceTuple.Item1, copy));
                }
                return output;
            }

            foreach (Tuple<string, HatVariation> sourceTuple in sceneObjectTupleList)
            {
                VariationProperty variationCopy = null;

                // Dispatches on the concrete type. A property of any other type leaves
                // variationCopy null, and its link is dropped from the output.
                if (!_variationPropertyCopies.ContainsKey(sourceTuple.Item2.Variation))
                {
                    MaterialVariation v1 = sourceTuple.Item2.Variation as MaterialVariation;
                    OptionalBaugruppeVariation v2 = sourceTuple.Item2.Variation as OptionalBaugruppeVariation;
                    GeometryTransformationVariation v3 = sourceTuple.Item2.Variation as GeometryTransformationVariation;
                    LeftRightVariation v4 = sourceTuple.Item2.Variation as LeftRightVariation;

                    if (v1 != null)
                    {
                        variationCopy = CopyMaterialVariation(drametro.DB, destdb, v1);
                    }
                    else if (v2 != null)
                    {
                        variationCopy = CopyOptionalAssemblyVariation(drametro.DB, destdb, v2);
                    }
                    else if (v3 != null)
                    {
                        variationCopy = CopyGeometryTransformationVariation(drametro.DB, destdb, v3);
                    }
                    else if (v4 != null)
                    {
                        variationCopy = CopyLeftRightVariation(drametro.DB, destdb, v4);
                    }
                }
                else
                {
                    variationCopy = _variationPropertyCopies[sourceTuple.Item2.Variation];
                }
                if (variationCopy != null)
                {
                    // The schema is looked up by OriginalSchemaID, so links that share one source
                    // schema share one destination schema through _schemaCopies.
                    NummernSchema schema = CopyDrametroObjectSchemaToDatabase(drametro.DB, destdb, sourceTuple.Item2.NummernSchema.OriginalSchemaID, sourceTuple.Item2.NummernSchema.Schema);
                    HatVariation copy = new HatVariation(variationCopy, schema, sourceTuple.Item2.Position, sourceTuple.Item2.AnzZeichen);
                    output.Add(new Tuple<string, HatVariation>(sourceTuple.Item1, copy));
                }
            }
            return output;
        }

        /// <summary>
        /// Copies a material variation with all its items into destdb, or returns the copy already
        /// cached for this run.
        /// </summary>
        internal static MaterialVariation CopyMaterialVariation(IDrametroDB sourceDb, IDrametroDB destdb, MaterialVariation v)
        {
            if (_variationPropertyCopies.ContainsKey(v))
                return _variationPropertyCopies[v] as MaterialVariation;

            MaterialVariation copy = new MaterialVariation(v);
            copy.BrandID = destdb.ShortName;
            // If the destination already has a matching property, the copy takes the next version
            // ID for that group. Otherwise Version is left as the copy constructor set it.
            VariationProperty query = DrametroDbService.Instance.GetVariationProperty(destdb, copy);
            if (query != null)
            {
                string version = DrametroDbService.Instance.NextVariationGroupVersionIdFor(destdb, query);
                copy.Version = version;
            }
            DrametroDbService.Instance.AddVariationProperty(destdb, copy);
            // Registered before the items are walked, so a Secondary chain that leads back to this
            // property gets this copy instead of recursing again.
            _variationPropertyCopies.Add(v, copy);

            foreach (VariationPropertyItem item in v.Values.Values)
            {
                MaterialVariationItem copyItem = item as MaterialVariationItem;
                // Each item's material goes through CopyMaterial. Within the same database the
                // original material is reused; across databases it is copied once per MaterialID.
                MaterialVariationItem copy2 = new MaterialVariationItem(CopyMaterial(sourceDb, destdb, copyItem.Material), copy, copyItem);
                copy2.BrandID = destdb.ShortName;
                // The default item is matched by reference, and its new counterpart becomes the
                // copy's default.
                if (v.Values.Default == item)
                {
                    copy.Values.Default = copy2;
                }
                DrametroDbService.Instance.AddVariationItem2(destdb, copy2);

                // A Secondary link points to an item of another variation property. That property
                // is copied first, or fetched from the cache, and then the item with the same Code
                // is looked up in the copy.
                if (copyItem.Secondary != null)
                {
                    VariationProperty variationProperty = copyItem.Secondary.VariationProperty;
                    VariationProperty retVal = null;

                    if (variationProperty is OptionalBaugruppeVariation)
                    {
                        retVal = CopyOptionalAssemblyVariation(sourceDb, destdb, variationProperty as OptionalBaugruppeVariation);
                    }
                    else if (variationProperty is MaterialVariation)
                    {
                        retVal = CopyMaterialVariation(sourceDb, destdb, variationProperty as MaterialVariation);
                    }
                    else if (variationProperty is GeometryTransformationVariation)
                    {
                        retVal = CopyGeometryTransformationVariation(sourceDb, destdb, variationProperty as GeometryTransformationVariation);
                    }
                    else if (variationProperty is LeftRightVariation)
                    {
                        retVal = CopyLeftRightVariation(sourceDb, destdb, variationProperty as LeftRightVariation);
                    }
                    var query2 = retVal.Values.GetByKey(copyItem.Secondary.Code);
                    // If the copy has no item with that code, Secondary stays as the item
                    // constructor left it. The item is updated in the destination either way.
                    if (query2 != null)
                    {
                        copy2.Secondary = query2;
                    }
                    DrametroDbService.Instance.UpdateVariationItem2(destdb, copy2.Code, copy2);
                }
            }
            return copy;
        }

        /// <summary>
        /// Same procedure as CopyMaterialVariation, but for optional-assembly variations. Its items
        /// carry no material, so sourceDb is used only when following Secondary links.
        /// </summary>
        internal static OptionalBaugruppeVariation CopyOptionalAssemblyVariation(IDrametroDB sourceDb, IDrametroDB destdb, OptionalBaugruppeVariation input)
        {
            if (_variationPropertyCopies.ContainsKey(input))
                return _variationPropertyCopies[input] as OptionalBaugruppeVariation;

            OptionalBaugruppeVariation copy = new OptionalBaugruppeVariation(input);
            copy.BrandID = destdb.ShortName;

            VariationProperty query = DrametroDbService.Instance.GetVariationProperty(destdb, copy);
            if (query != null)
            {
                string version = DrametroDbService.Instance.NextVariationGroupVersionIdFor(destdb, query);
                copy.Version = version;
            }
            DrametroDbService.Instance.AddVariationProperty(destdb, copy);
            _variationPropertyCopies.Add(input, copy);

            foreach (VariationPropertyItem item in input.Values.Values)
            {
                OptionalBaugruppeVariationItem copyItem = item as OptionalBaugruppeVariationItem;
                OptionalBaugruppeVariationItem copy2 = new OptionalBaugruppeVariationItem(copy, copyItem);
                copy2.BrandID = destdb.ShortName;
                if (input.Values.Default == item)
                {
                    copy.Values.Default = copy2;
                }
                DrametroDbService.Instance.AddVariationItem2(destdb, copy2);

                if (copyItem.Secondary != null)
                {
                    VariationProperty variationProperty = copyItem.Secondary.VariationProperty;
                    VariationProperty retVal = null;

                    if (variationProperty is OptionalBaugruppeVariation)
                    {
                        retVal = CopyOptionalAssemblyVariation(sourceDb, destdb, variationProperty as OptionalBaugruppeVariation);
                    }
                    else if (variationProperty is MaterialVariation)
                    {
                        retVal = CopyMaterialVariation(sourceDb, destdb, variationProperty as MaterialVariation);
                    }
                    else if (variationProperty is GeometryTransformationVariation)
                    {
                        retVal = CopyGeometryTransformationVariation(sourceDb, destdb, variationProperty as GeometryTransformationVariation);
                    }
                    else if (variationProperty is LeftRightVariation)
                    {
                        retVal = CopyLeftRightVariation(sourceDb, destdb, variationProperty as LeftRightVariation);
                    }
                    var query2 = retVal.Values.GetByKey(copyItem.Secondary.Code);
                    if (query2 != null)
                    {
                        copy2.Secondary = query2;
                    }
                    DrametroDbService.Instance.UpdateVariationItem2(destdb, copy2.Code, copy2);
                }
            }
            return copy;
        }


        /// <summary>
        /// Uses the same cache registration and versioning as the other variation copies. Its items
        /// get no Secondary handling, and sourceDb is not used.
        /// </summary>
        internal static GeometryTransformationVariation CopyGeometryTransformationVariation(IDrametroDB sourceDb, IDrametroDB destdb, GeometryTransformationVariation input)
        {
            if (_variationPropertyCopies.ContainsKey(input))
                return _variationPropertyCopies[input] as GeometryTransformationVariation;

            GeometryTransformationVariation copy = new GeometryTransformationVariation(input);
            copy.BrandID = destdb.ShortName;

            VariationProperty query = DrametroDbService.Instance.GetVariationProperty(destdb, copy);
            if (query != null)
            {
                string version = DrametroDbService.Instance.NextVariationGroupVersionIdFor(destdb, query);
                copy.Version = version;
            }
            DrametroDbService.Instance.AddVariationProperty(destdb, copy);
            _variationPropertyCopies.Add(input, copy);

            foreach (VariationPropertyItem item in input.Values.Values)
            {
                // Each item is obtained through GetGeometryTransformationVariationItem rather than
                // by a cast.
                GeometryTransformationVariationItem copyItem = item.GetGeometryTransformationVariationItem();
                GeometryTransformationVariationItem copy2 = new GeometryTransformationVariationItem(copy, copyItem);
                copy2.BrandID = destdb.ShortName;
                if (input.Values.Default == item)
                {
                    copy.Values.Default = copy2;
                }
                DrametroDbService.Instance.AddVariationItem2(destdb, copy2);
            }
            return copy;
        }

        /// <summary>
        /// Same procedure as CopyGeometryTransformationVariation, but for left/right variations.
        /// </summary>
        internal static LeftRightVariation CopyLeftRightVariation(IDrametroDB sourceDb, IDrametroDB destdb, LeftRightVariation input)
        {

            if (_variationPropertyCopies.ContainsKey(input))
                return _variationPropertyCopies[input] as LeftRightVariation;

            LeftRightVariation copy = new LeftRightVariation(input);
            copy.BrandID = destdb.ShortName;

            VariationProperty query = DrametroDbService.Instance.GetVariationProperty(destdb, copy);
            if (query != null)
            {
                string version = DrametroDbService.Instance.NextVariationGroupVersionIdFor(destdb, query);
                copy.Version = version;
            }
            DrametroDbService.Instance.AddVariationProperty(destdb, copy);
            _variationPropertyCopies.Add(input, copy);

            foreach (VariationPropertyItem item in input.Values.Values)
            {
                LeftRightVariationItem copyItem = item as LeftRightVariationItem;
                LeftRightVariationItem copy2 = new LeftRightVariationItem(copy, copyItem);
                copy2.BrandID = destdb.ShortName;
                if (input.Values.Default == item)
                {
                    copy.Values.Default = copy2;
                }
                DrametroDbService.Instance.AddVariationItem2(destdb, copy2);
            }
            return copy;
        }


        /// <summary>
        /// Stores and returns a new GeoObject in destdb, copied from geoObject with a fresh ID from
        /// the destination. Its assemblies are replaced by destination copies, optional children
        /// are appended, and the article number can be overridden.
        /// </summary>
        public static GeoObject CopyGeoObject(IDrametroDB sourceDb, IDrametroDB destdb, GeoObject geoObject, string artikelnummer = null, List<HatGeoObject> children = null)
        {
            List<HatBaugruppe> baugruppen = new List<HatBaugruppe>();

            foreach (HatBaugruppe baugruppe in geoObject.Baugruppes)
            {
                Baugruppe source = CopyGeosToDatabase(sourceDb, destdb, baugruppe.Baugruppe);

                if (source != null)
                {
                    HatBaugruppe test = new HatBaugruppe(source, new XYZ(baugruppe.Translation), new XYZ(baugruppe.Rotation), new XYZ(baugruppe.Skalierung));
                    baugruppen.Add(test);
                }
            }

            GeoObject geo = new GeoObject(DrametroDbService.Instance.NextGeoObjectId(destdb), geoObject);
            // Drops whatever assembly links the constructor carried over, so only the destination
            // copies remain.
            geo.Baugruppes.Clear();
            geo.Baugruppes.AddRange(baugruppen);

            if (children != null)
                geo.Children.AddRange(children);

            // A null or empty artikelnummer keeps the article number taken over from the source
            // object.
            if (!string.IsNullOrEmpty(artikelnummer))
                geo.Artikelnummer = artikelnummer;
            DrametroDbService.Instance.AddGeoObject2(destdb, geo);
            return geo;
        }

        /// <summary>
        /// Entry point for copying one assembly tree on its own. It clears the caches first, so
        /// dependencies shared with earlier runs are copied again.
        /// </summary>
        public static Baugruppe CopyAssembly(IDrametroDB sourceDb, IDrametroDB destdb, Baugruppe baugruppe)
        {
            ClearCaches();
            return CopyGeosToDatabase(sourceDb, destdb, baugruppe);
        }



        /// <summary>
        /// Works depth-first. Sub-assemblies, geometry links, geo variations and point groups are
        /// copied before the assembly itself is built and stored, so every child exists in destdb
        /// before its parent. Repeated source instances within a run map to one copy.
        /// </summary>
        private static Baugruppe CopyGeosToDatabase(IDrametroDB sourceDb, IDrametroDB destdb, Baugruppe baugruppe)
        {
            if (_baugruppeCopies.ContainsKey(baugruppe))
            {
                return _baugruppeCopies[baugruppe];
            }

            List<HatBaugruppe> baugruppen = new List<HatBaugruppe>();

            foreach (HatBaugruppe childbaugruppe in baugruppe.Baugruppes)
            {
                Baugruppe child = CopyGeosToDatabase(sourceDb, destdb, childbaugruppe.Baugruppe);

                if (child != null)
                {
                    HatBaugruppe test = new HatBaugruppe(child, new XYZ(childbaugruppe.Translation), new XYZ(childbaugruppe.Rotation), new XYZ(childbaugruppe.Skalierung));
                    baugruppen.Add(test);
                }
            }

            List<HatGeometrie> geometries = new List<HatGeometrie>();
            foreach (HatGeometrie geometrie in baugruppe.Geometries)
            {
                HatGeometrie src = CopyGeometryToDatabase2(sourceDb, destdb, geometrie);
                geometries.Add(src);
            }

            List<GeoVariation> geoVariations = new List<GeoVariation>();
            foreach (GeoVariation itemVariation in baugruppe.Variations)
            {
                // Geo variations get a new ID on every call and are not cached, so each assembly
                // copy owns its own variations.
                GeoVariation itemVariationCopy = new GeoVariation(DrametroDbService.Instance.NextGeoVariationId(destdb), itemVariation);
                DrametroDbService.Instance.AddGeoVariation2(destdb, itemVariationCopy);
                geoVariations.Add(itemVariationCopy);
            }

            List<Punktgruppe> pgs = new List<Punktgruppe>();

            // Point groups are copied one at a time without caching, and the loop stops at the
            // first null result.
            foreach (Punktgruppe punktgruppe in baugruppe.Punktgruppes)
            {
                Punktgruppe dest = CopyPointGroup(destdb, punktgruppe);
                if (dest == null)
                    break;
                pgs.Add(dest);
            }

            // The constructor copies from the source. The copied collections are then cleared and
            // refilled with the destination copies built above.
            Baugruppe bg = new Baugruppe(DrametroDbService.Instance.NextBaugruppeId(destdb), baugruppe);

            bg.Baugruppes.Clear();
            bg.Geometries.Clear();
            bg.Variations.Clear();

            bg.Baugruppes.AddRange(baugruppen);
            bg.Geometries.AddRange(geometries);
            bg.Variations.AddRange(geoVariations);
            bg.Punktgruppes.AddRange(pgs);

            DrametroDbService.Instance.AddBaugruppe2(destdb, bg);
            // The guard keeps Add from throwing if the key was already registered during the
            // recursive calls above.
            if (!_baugruppeCopies.ContainsKey(baugruppe))
                _baugruppeCopies.Add(baugruppe, bg);
            return bg;
        }


        /// <summary>
        /// Copies a point group with a fresh ID. Only its first point is carried over, and only
        /// when that point is a Socket or a Pin, whose PunktTyp goes through
        /// CopyPunktTypToDatabase. For an empty group, or a point of another kind, no point is
        /// added.
        /// </summary>
        public static Punktgruppe CopyPointGroup(IDrametroDB destdb, Punktgruppe punktgruppe)
        {
            Punktgruppe dest = new Punktgruppe(DrametroDbService.Instance.NextPunktgruppeId(destdb), punktgruppe);

            Punkt punkt = punktgruppe.Punkts.FirstOrDefault();
            Punkt newPunkt = null;

            if (punkt != null)
            {
                if (punkt is Socket)
                {
                    SocketTyp type1 = CopyPunktTypToDatabase((punkt as Socket).PunktTyp, destdb) as SocketTyp;
                    newPunkt = new Socket(type1, type1.TypId, punkt);
                }
                else if (punkt is Pin)
                {
                    PinTyp type2 = CopyPunktTypToDatabase((punkt as Pin).PunktTyp, destdb) as PinTyp;
                    newPunkt = new Pin(type2, type2.TypId, punkt);
                }

                if (newPunkt != null)
                {
                    dest.Punkts.Add(newPunkt);
                }
            }
            if (dest != null)
            {
                DrametroDbService.Instance.AddPunktgruppe2(destdb, dest);
            }
            return dest;
        }

        /// <summary>
        /// Entry point for copying a single geometry link. It clears the caches, so the link's
        /// material is copied afresh.
        /// </summary>
        public static HatGeometrie CopyGeometryLink(IDrametroDB sourceDb, IDrametroDB destdb, HatGeometrie geometrie)
        {
            ClearCaches();
            return CopyGeometryToDatabase2(sourceDb, destdb, geometrie);
        }

        /// <summary>
        /// Across databases, copies the material, the geometry file and a new Geometrie record.
        /// Within one database, it returns a new link that reuses the original Geometrie and
        /// material.
        /// </summary>
        private static HatGeometrie CopyGeometryToDatabase2(IDrametroDB sourceDb, IDrametroDB destdb, HatGeometrie geometrie)
        {
            HatGeometrie output = null;
            Geometrie geo = null;
            if (sourceDb.ShortName != destdb.ShortName)
            {
                Priteza.Datamodel.Drametro.Geo.Material mat = CopyMaterial(sourceDb, destdb, geometrie.Material);

                // The source file path is built as <DrametroDatabasePath>\<source short
                // name>\GEO\<WrmFileName>.
                string sourcePath = Priteza.Framework.Get.PritezaSettings.DrametroDatabasePath + "\\" + sourceDb.ShortName + "\\GEO\\" + "\\" + geometrie.Geometrie?.WrmFileName;
                uint newGeoId = DrametroDbService.Instance.NextGeometrieId(destdb);

                string destDir = Priteza.Framework.Get.PritezaSettings.DrametroDatabasePath + "\\" + destdb.ShortName + "\\GEO\\";
                if (!System.IO.Directory.Exists(destDir))
                {
                    System.IO.Directory.CreateDirectory(destDir);
                }

                // The copied file is renamed after the destination and the new ID: destination
                // "ABC" with ID 42 gives "ABC_42.vprt". An existing file with that name is
                // overwritten.
                string destFileName = destdb.ShortName + "_" + newGeoId + ".vprt";
                string destPath = destDir + destFileName;


                // A missing source file is skipped without error. The Geometrie record is still
                // created and refers to the new file name.
                if (System.IO.File.Exists(sourcePath))
                    System.IO.File.Copy(sourcePath, destPath, true);
                geo = new Priteza.Datamodel.Drametro.Geo.Geometrie(newGeoId, destFileName, geometrie.Geometrie.GeometryType, geometrie.Geometrie.Description);
                DrametroDbService.Instance.AddGeometrie2(destdb, geo);
                // Translation, rotation and scale are passed through as the same objects, unlike
                // assembly links, which wrap them in new XYZ instances.
                output = new HatGeometrie(geo.GeometryID, mat, geometrie.Geometriegruppe, geometrie.Translation, geometrie.Rotation, geometrie.Skalierung);
                output.Geometrie = geo;
            }
            else
            {
                output = new HatGeometrie(geometrie.Geometrie.GeometryID, geometrie.Material, geometrie.Geometriegruppe, geometrie.Translation, geometrie.Rotation, geometrie.Skalierung);
                output.Geometrie = geometrie.Geometrie;
            }

            return output;
        }

        /// <summary>
        /// Returns the destination material for v, cached by MaterialID for the run. Within one
        /// database the original is cached and returned unchanged. Otherwise a new
        /// Materialdefinition and Material with fresh destination IDs are created, the textures are
        /// copied through DrametroMaterialHelper with optimze, and the result is stored.
        /// </summary>
        public static Priteza.Datamodel.Drametro.Geo.Material CopyMaterial(IDrametroDB sourceDb, IDrametroDB destdb, Priteza.Datamodel.Drametro.Geo.Material v, bool optimze = false)
        {
            Priteza.Datamodel.Drametro.Geo.Material output = null;
            if (!_materialCopies.ContainsKey(v.MaterialID))
            {
                if (sourceDb.ShortName == destdb.ShortName)
                {
                    _materialCopies.Add(v.MaterialID, v);
                    return v;
                }
                Materialdefinition mat = new Materialdefinition(DrametroDbService.Instance.NextMaterialDefinitionId(destdb), v.Definition);
                DrametroDbService.Instance.AddMaterialDefinition2(destdb, mat);
                uint matId = DrametroDbService.Instance.NextMaterialId(destdb);
                string textureName = System.IO.Path.GetFileName(v.Texture);
                output = new Priteza.Datamodel.Drametro.Geo.Material(matId, v.MaterialTyp_ID, mat, textureName, v.Bezeichnung, v.RepeatT, v.RepeatS);
                output.BrandID = destdb.ShortName;
                string sourcePath = Priteza.Framework.Get.PritezaSettings.DrametroDatabasePath + "\\" + sourceDb.ShortName + "\\MAT\\" + "\\" + textureName;
                if (sourceDb.ShortName != destdb.ShortName)
                {
                    DrametroMaterialHelper.CopyTexturesToDatabaseFolder(sourcePath, output, destdb, optimze);
                }
                DrametroDbService.Instance.AddMaterial2(destdb, output);
                if (!string.IsNullOrEmpty(output.Texture))
                {
                    // After AddMaterial2 has been called with the bare name, the in-memory Texture
                    // gets a prefix: "wood.jpg" becomes "<dest short name>\MAT\wood.jpg". An empty
                    // texture stays empty.
                    output.Texture = destdb.ShortName + "\\MAT\\" + output.Texture;
                }
                _materialCopies.Add(v.MaterialID, output);
            }
            else
            {
                output = _materialCopies[v.MaterialID];
            }
            return output;
        }


        /// <summary>
        /// Copies a socket or pin type under a fresh destination ID, cached by the source TypId.
        /// </summary>
        private static PunktTyp CopyPunktTypToDatabase(PunktTyp v, IDrametroDB destdb)
        {
            if (_punktTypCopies.ContainsKey(v.TypId))
                return _punktTypCopies[v.TypId];

            if (v is SocketTyp)
            {
                SocketTyp socket = v as SocketTyp;
                SocketTyp type1 = new SocketTyp(DrametroDbService.Instance.NextPunktTypeId(destdb));
                // Only INFOTEXT and VarAuswahl are carried over at first; the links are filled in
                // after the type has been stored.
                type1.INFOTEXT = socket.INFOTEXT;
                type1.VarAuswahl = socket.VarAuswahl;

                DrametroDbService.Instance.AddPunktTyp2(destdb, type1);

                // Cached before Verknuepfung and Wechselgruppe are followed, so a chain that leads
                // back to this socket returns the new type instead of recursing again. The links
                // are then set and saved with UpdatePunktTyp2.
                _punktTypCopies.Add(v.TypId, type1);
                PinTyp newPin = null;
                if (socket.Verknuepfung != null)
                {
                    newPin = CopyPunktTypToDatabase(socket.Verknuepfung, destdb) as PinTyp;
                }

                SocketTyp newSocket = null;
                if (socket.Wechselgruppe != null)
                {
                    newSocket = CopyPunktTypToDatabase(socket.Wechselgruppe, destdb) as SocketTyp;
                }

                type1.Verknuepfung = newPin;
                type1.Wechselgruppe = newSocket;
                DrametroDbService.Instance.UpdatePunktTyp2(destdb, type1);
            }
            else if (v is PinTyp)
            {
                PinTyp pin = v as PinTyp;
                PinTyp type2 = new PinTyp(DrametroDbService.Instance.NextPunktTypeId(destdb));
                type2.INFOTEXT = pin.INFOTEXT;
                DrametroDbService.Instance.AddPunktTyp2(destdb, type2);
                _punktTypCopies.Add(v.TypId, type2);
            }

            // A PunktTyp that is neither a SocketTyp nor a PinTyp is never cached, so this lookup
            // throws KeyNotFoundException.
            return _punktTypCopies[v.TypId];
        }
    }
}
