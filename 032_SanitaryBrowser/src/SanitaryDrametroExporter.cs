/*
 * Writes sanitary objects and free 3D models into an DRAMETRO database as scene objects, geo
 * objects, Baugruppe groups, geometry files, materials and variations. For a sanitary object,
 * BuildDrametroObjects calls CreateVarObjectFromSaniObject, which calls BuildPartGroups; that
 * method uses ExportMaterial, ExportMaterialVariation and CreateAnimationGroup and writes one
 * .vprt face-set file for each part that has coordinates. Free models go from
 * ExportModelSceneObject (or GroupMaterialObjects) into CreateMaterialSceneObject or
 * ExportMaterialGeometry, which create a new material for every material key and use no cache. The
 * static material and variation caches are emptied only by BuildDrametroObjects and
 * ExportObjectGroups. Their lookups ignore the database argument, so a cached entry is returned as
 * it is, whichever database a later call targets.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.Drametro.Var;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Datamodel.Sani;
using Priteza.Framework.DB.Sani;
using static Priteza.Framework.Get;
using Priteza.Framework.Sanitary;
using Priteza.Framework.Sanitary.DRAMETRO;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.Datamodel.Priteza.Datamodel.drametro.Var;

namespace SanitaryBrowser
{
    /// <summary>
    /// Exports sanitary objects and free models into an DRAMETRO database. Material and variation
    /// lookups live in static fields and are shared by every call until ClearIDDictionaries runs,
    /// so concurrent exports would share them.
    /// </summary>
    internal class SanitaryDrametroExporter
    {
        /// <summary>
        /// Keyed by the sani MaterialID. ExportMaterial fills it so each source material is written
        /// once between clears.
        /// </summary>
        static Dictionary<uint, Priteza.Datamodel.Drametro.Geo.Material> materials = new Dictionary<uint, Priteza.Datamodel.Drametro.Geo.Material>();
        /// <summary>
        /// Keyed by the sani VariationGroupID. CreateVarObjectFromSaniObject also reads the whole
        /// map to attach HatVariation entries to each scene object.
        /// </summary>
        static Dictionary<uint, VariationProperty> variations = new Dictionary<uint, VariationProperty>();

        /// <summary>
        /// Resets both caches so the next export writes new material and variation records instead
        /// of reusing ones from an earlier run.
        /// </summary>
        static void ClearIDDictionaries()
        {
            materials.Clear();
            variations.Clear();
        }

        /// <summary>
        /// Builds one scene object per sanitary object and returns the matching DrametroObjects. The
        /// caches are cleared once for the whole list, not once per object.
        /// </summary>
        public static List<DrametroObject> BuildDrametroObjects(DrametroDatabase targetDatabase, DrametroSanitarySeries series, List<ISanitary> saniObjects)
        {
            ClearIDDictionaries();

            var drametroObjects = new List<DrametroObject>();

            foreach (var saniObject in saniObjects)
            {
                // The null-conditional skips objects that have no sani data, so the returned list
                // can be shorter than saniObjects and its indexes need not match the input.
                var editableSaniObject = saniObject.GetSaniObjectData()
                    ?.SaniObject;

                if (editableSaniObject == null)
                {
                    continue;
                }

                // The export works on an editable copy built from the stored object, and later
                // BuildGeometry calls run on that copy.
                var saniObjectCopy = SaniObject.Builder.BuildEditableSaniObject(editableSaniObject);

                var sceneObject = CreateVarObjectFromSaniObject(targetDatabase, series, saniObjectCopy);

                drametroObjects.Add(sceneObject.CreateDrametroObject());
            }

            return drametroObjects;
        }

        static SceneObject CreateVarObjectFromSaniObject(DrametroDatabase targetDatabase, DrametroSanitarySeries series, Priteza.Datamodel.Sani.EditableSaniObject saniObject)
        {
            // Builds the geometry before any field is read. BuildPartGroups builds it again to
            // take its bounding box.
            saniObject.BuildGeometry(false);

            var objectName = saniObject.Description;

            // The name falls back from Description to Name, and objectName is used for both the
            // scene object and the geo object InfoText.
            if (string.IsNullOrEmpty(objectName))
            {
                objectName = saniObject.Name;
            }

            string artikelnummer = saniObject.OrderNumber;

            VarDatabaseObjektTableForignKey objektid = new VarDatabaseObjektTableForignKey(VarObjectType.AS.ToString(), artikelnummer);

            // Checks whether an object with this order number already exists under the brand,
            // first with the number as given and then upper-cased, so a case-only difference still
            // counts as a match.
            DrametroObject ex = DrametroDBManager.LoadDrametroObject(targetDatabase.BrandID, saniObject.OrderNumber, true);

            if (ex == null)
            {
                ex = DrametroDBManager.LoadDrametroObject(targetDatabase.BrandID, saniObject.OrderNumber.ToUpper(), true);
            }

            if (ex != null)
            {
                // The "X" format of a Guid starts with "{0x" and then the eight hex digits of its
                // first field, so Substring(3, 7) takes seven of those digits. An order number
                // "AB12" then becomes "AB12-Copy (" plus those seven upper-case digits plus ")".
                Guid gd = Guid.NewGuid();
                artikelnummer = saniObject.OrderNumber + "-Copy (" + gd.ToString("X").Substring(3, 7).ToUpperInvariant() + ")";
                // The foreign key is rebuilt because it was created from the unchanged order
                // number.
                objektid = new VarDatabaseObjektTableForignKey(VarObjectType.AS.ToString(), artikelnummer);
            }

            var sceneObj = new SceneObject(VarObjectType.AS, objektid, objectName, NummernSchema.Empty(), targetDatabase.DrametroDb, 0, 0, 0);

            // The scene object is added first. It is updated again at the end, after its
            // variations are attached.
            DrametroDbService.Instance.AddSceneObject2(targetDatabase.DrametroDb, sceneObj);

            if (series != null)
            {
                // Links both ways: the series lists the scene object, and the scene object lists
                // the series in PGs. The Contains check stops a second entry when the object
                // already carries it.
                series.VarObject.SceneObjects.Add(sceneObj);
                DrametroDbService.Instance.UpdateVarObject2(targetDatabase.DrametroDb, series.VarObject);

                if (!sceneObj.PGs.Contains(series.VarObject))
                {
                    sceneObj.PGs.Add(series.VarObject);
                }
            }

            // The part groups are built before the geo object ID is reserved, so all geometry,
            // material and Baugruppe IDs for this object are requested first.
            var baugruppes = BuildPartGroups(targetDatabase, saniObject);

            uint geoobjectid = DrametroDbService.Instance.NextGeoObjectId(targetDatabase.DrametroDb);

            uint drametroObjTypeID = SanitaryObjectTypeManager.Instance.ConvertSanitaryTypeIDToDrametro(saniObject.ObjectTypeID);

            // A result of 0 means the type has no DRAMETRO mapping. The code then falls back to the
            // first object type of the same subcategory.
            if (drametroObjTypeID == 0)
            {
                uint rootSubCategoryID = saniObject.ObjectType.SubCategory.ObjectTypes.FirstOrDefault()
                    .ObjectTypeID;

                drametroObjTypeID = SanitaryObjectTypeManager.Instance.ConvertSanitaryTypeIDToDrametro(rootSubCategoryID);
            }

            // The geo object is placed at the origin with a unit vector.
            GeoObject geoObj = new GeoObject(geoobjectid, drametroObjTypeID, new XYZ(0, 0, 0), new XYZ(1, 1, 1), 0, 0, 0, null);
            geoObj.InfoText = objectName;
            geoObj.Artikelnummer = artikelnummer;
            // MountingHeight and DefaultWallDistance are divided by 1000. A height of 850 is
            // stored as 0.85 and a distance of 20 as 0.02. MountingPivotLocation is copied as it
            // is.
            geoObj.Einbauhoehe = saniObject.MountingHeight / 1000.0;
            geoObj.Bezugshoehe = saniObject.MountingPivotLocation;
            geoObj.Wandabstand = saniObject.DefaultWallDistance / 1000.0;


            geoObj.Baugruppes.AddRange(baugruppes);

            DrametroDbService.Instance.AddGeoObject2(targetDatabase.DrametroDb, geoObj);

            // The cache is cleared once per BuildDrametroObjects list, so this loop attaches every
            // variation exported so far in the run, including those created for earlier objects in
            // the same list, each with an empty number scheme.
            foreach (var variationKeyValue in variations)
            {
                var varItem = new HatVariation(variationKeyValue.Value, NummernSchema.Empty(), 0, 0);
                sceneObj.Variations.Add(varItem);
            }

            DrametroDbService.Instance.UpdateVarObject2(targetDatabase.DrametroDb, sceneObj);

            return sceneObj;
        }

        /// <summary>
        /// Clears both caches before building, so materials and variations are written again even
        /// if an earlier run already exported them.
        /// </summary>
        public static List<HatBaugruppe> ExportObjectGroups(DrametroDatabase targetDatabase, Priteza.Datamodel.Sani.EditableSaniObject saniObject)
        {
            ClearIDDictionaries();

            return BuildPartGroups(targetDatabase, saniObject);
        }

        /// <summary>
        /// Returns one HatBaugruppe per material part group, followed by one per top-level
        /// animation group. Parts that belong to an animation group are moved out of their material
        /// group into that animation group's Baugruppe.
        /// </summary>
        protected static List<HatBaugruppe> BuildPartGroups(DrametroDatabase targetDatabase, Priteza.Datamodel.Sani.EditableSaniObject saniObject)
        {
            var boundingBox = saniObject.BuildGeometry(false)
                .CalculateBoundingBox();

            // Translates by the negative bounding-box minimum so the exported geometry starts at
            // the origin. A minimum of (-200, 0, 50) gives a translation of (200, 0, -50).
            var transform = Matrix4D.BuildTranslation(-boundingBox.MinX, -boundingBox.MinY, -boundingBox.MinZ);

            // Holds the manufacturer DB manager for the object's brand. It is used here only to
            // resolve material variation groups.
            var mappedCountries = SaniDBManager.Instance.GetManufacturerDBManager(saniObject.DBInfo.BrandID);

            var hatBaugruppes = new List<HatBaugruppe>();

            // Maps each part ID to its animation group. When a part appears in more than one
            // group, the first group that lists it wins because later ones are skipped.
            var animationBaseObjects = new Dictionary<uint, ObjectPartGroup>();

            // Keyed by the ObjectPartGroup instance, and collects the exported geometries of its
            // parts across all material groups.
            var partGroups = new Dictionary<ObjectPartGroup, List<HatGeometrie>>();

            foreach (var animationObjectPartGroup in saniObject.AnimationObjectPartGroups)
            {
                foreach (var part in animationObjectPartGroup.ObjectParts)
                {
                    if (!animationBaseObjects.ContainsKey(part.ObjectPartID))
                    {
                        animationBaseObjects.Add(part.ObjectPartID, animationObjectPartGroup);
                    }
                }
            }

            foreach (var partGroup in saniObject.MaterialObjectPartGroups)
            {
                MaterialVariation variation = null;

                // A VariationGroupID of 0 means the part group has no variation. An ID the manager
                // cannot resolve is treated the same way, and its geometries get no
                // Geometriegruppe.
                if (partGroup.VariationGroupID != 0)
                {
                    var variationGroup = mappedCountries.GetMaterialVariationGroup(partGroup.VariationGroupID);

                    if (variationGroup != null)
                    {
                        variation = ExportMaterialVariation(variationGroup, saniObject.Series.DBInfo.BrandID, targetDatabase.DrametroDb);
                    }
                }

                var hatGeometries = new List<HatGeometrie>();

                foreach (var part in partGroup.ObjectParts)
                {
                    // A part with no coordinates produces no file, no geometry record and no
                    // material export.
                    if (part.SaniGeometry.Geometry.Coords.Count == 0)
                    {
                        continue;
                    }

                    // The material is exported or taken from the cache before the geometry ID is
                    // reserved.
                    Priteza.Datamodel.Drametro.Geo.Material drametroMaterial = ExportMaterial(part.SaniMaterial, saniObject.Series.DBInfo.BrandID, targetDatabase.DrametroDb);

                    uint geoID = DrametroDbService.Instance.NextGeometrieId(targetDatabase.DrametroDb);

                    // The file goes to "<DrametroDatabasePath>\<BrandID>\GEO\", and the folder is
                    // created on first use.
                    string fileLocation = PritezaSettings.DrametroDatabasePath + "\\" + targetDatabase.BrandID + "\\GEO\\";
                    if (!Directory.Exists(fileLocation))
                    {
                        Directory.CreateDirectory(fileLocation);
                    }

                    // The file name uses the database ShortName and the geometry ID. ShortName
                    // "ABC" with ID 42 gives "ABC_42.vprt".
                    string filename = string.Format("{0}_{1}.vprt", targetDatabase.DrametroDb.ShortName, geoID);
                    string filepath = fileLocation + filename;

                    // The bounding-box translation is set and compiled on this wrapper before
                    // ToIndexedFaceSet reads tempMat.Geometry, so the written face set reflects
                    // the transform.
                    var tempMat = new MaterialObejct3D(part.SaniMaterial.Material, part.SaniGeometry.Geometry);
                    tempMat.Transform = transform;
                    tempMat.CompileTransform();

                    string PTR = ExportHelpers.ToIndexedFaceSet(tempMat.Geometry);

                    var geometryName = part.Name;
                    if (string.IsNullOrEmpty(geometryName))
                    {
                        // A part without a name gets "Geom_" plus its geometry ID, for example
                        // "Geom_42".
                        geometryName = "Geom_" + geoID;
                    }
                    // File.WriteAllText overwrites any existing file with the same name.
                    File.WriteAllText(filepath, PTR);

                    Geometrie drametroGeometry = new Geometrie(geoID, filename, 1, geometryName);

                    DrametroDbService.Instance.AddGeometrie2(targetDatabase.DrametroDb, drametroGeometry);

                    // Every part gets a "NONVARIANT" placement with two zero vectors and a unit
                    // vector. Variation is expressed only through the Geometriegruppe set below.
                    HatGeometrie hatGeometry = new HatGeometrie(geoID, drametroMaterial, "NONVARIANT", new XYZ(0, 0, 0), new XYZ(0, 0, 0), new XYZ(1, 1, 1));

                    hatGeometry.Geometrie = drametroGeometry;

                    if (variation != null)
                    {
                        hatGeometry.Geometriegruppe = variation.Geometriegruppe;
                    }

                    // Animated parts are held back per animation group and left out of this
                    // material Baugruppe. A material group whose parts are all animated still gets
                    // an empty Baugruppe.
                    if (animationBaseObjects.ContainsKey(part.ObjectPartID))
                    {
                        var group = animationBaseObjects[part.ObjectPartID];

                        if (!partGroups.ContainsKey(group))
                        {
                            partGroups.Add(group, new List<HatGeometrie>() { hatGeometry });
                        }
                        else
                        {
                            partGroups[group].Add(hatGeometry);
                        }
                    }
                    else
                    {
                        hatGeometries.Add(hatGeometry);
                    }
                }

                var drametroBaugruppe = new Baugruppe(DrametroDbService.Instance.NextBaugruppeId(targetDatabase.DrametroDb));

                drametroBaugruppe.InfoText = partGroup.Name;

                // An unnamed group is labelled with its ID, so group 7 becomes "Baugruppe 7".
                if (string.IsNullOrEmpty(drametroBaugruppe.InfoText))
                {
                    drametroBaugruppe.InfoText = "Baugruppe " + partGroup.ObjectPartGroupID;
                }

                drametroBaugruppe.Geometries.AddRange(hatGeometries);

                DrametroDbService.Instance.AddBaugruppe2(targetDatabase.DrametroDb, drametroBaugruppe);

                // The material group is returned as a top-level HatBaugruppe with zero vectors and
                // a unit vector.
                var hat = new HatBaugruppe(drametroBaugruppe, new XYZ(0, 0, 0), new XYZ(0, 0, 0), new XYZ(1, 1, 1));
                hatBaugruppes.Add(hat);


            }


            // Maps ObjectPartGroupID to the created Baugruppe. Dictionary.Add throws if two
            // animation groups share an ID.
            var animationGroups = new Dictionary<uint, Baugruppe>();
            // Maps AnimationPropertiesID to the Baugruppe so children can find their parent. Add
            // throws on a repeated properties ID.
            var animationGroupsWithProperties = new Dictionary<uint, Baugruppe>();

            foreach (var partGroupWithProperties in partGroups)
            {
                var group = partGroupWithProperties.Key;
                var geometries = partGroupWithProperties.Value;

                // Every collected animation group gets its own Baugruppe and GeoVariation before
                // any nesting is decided.
                var animationGroupBaugruppe = CreateAnimationGroup(targetDatabase.DrametroDb, group, geometries, transform);

                animationGroups.Add(group.ObjectPartGroupID, animationGroupBaugruppe);

                if (group.AnimationProperties != null)
                {
                    animationGroupsWithProperties.Add(group.AnimationProperties.AnimationPropertiesID, animationGroupBaugruppe);
                }
            }

            var baseGroupsCollection = new Dictionary<Baugruppe, List<Baugruppe>>();


            foreach (var partGroupWithProperties in partGroups)
            {
                // A parent properties ID of 0 marks a root. Each root becomes a key in
                // baseGroupsCollection and is later returned as a top-level HatBaugruppe.
                if (partGroupWithProperties.Key.AnimationProperties.ParetntAnimationPropertiesID == 0)
                {
                    var baseGroup = animationGroups[partGroupWithProperties.Key.ObjectPartGroupID];

                    if (!baseGroupsCollection.ContainsKey(baseGroup))
                    {
                        baseGroupsCollection.Add(baseGroup, new List<Baugruppe>());
                    }
                }
                else
                {
                    // A child whose parent was not exported in this object is not added to any
                    // collection, so it appears in neither the result nor a nested list.
                    if (animationGroupsWithProperties.ContainsKey(partGroupWithProperties.Key.AnimationProperties.ParetntAnimationPropertiesID))
                    {
                        var baseGroup = animationGroupsWithProperties[partGroupWithProperties.Key.AnimationProperties.ParetntAnimationPropertiesID];

                        Baugruppe collectionGroup = null;
                        if (animationGroups.ContainsKey(partGroupWithProperties.Key.ObjectPartGroupID))
                        {
                            collectionGroup = animationGroups[partGroupWithProperties.Key.ObjectPartGroupID];
                        }

                        // A group whose parent properties resolve to its own Baugruppe is not
                        // nested into itself.
                        if (baseGroup == collectionGroup)
                        {
                            collectionGroup = null;
                        }

                        // When the parent has no entry yet, the parent is registered here as a
                        // base group and the child starts its list.
                        if (!baseGroupsCollection.ContainsKey(baseGroup))
                        {
                            var newList = new List<Baugruppe>();
                            if (collectionGroup != null)
                            {
                                newList.Add(collectionGroup);
                            }
                            baseGroupsCollection.Add(baseGroup, newList);
                        }
                        else
                        {
                            // When the parent already has an entry, collectionGroup is appended to
                            // that parent's list as it is.
                            baseGroupsCollection[baseGroup].Add(collectionGroup);
                        }
                    }
                }
            }

            // Each base group becomes a top-level HatBaugruppe, and its children are nested into
            // its Baugruppes with zero vectors and a unit vector.
            foreach (var baseCollection in baseGroupsCollection)
            {
                var baseGroup = baseCollection.Key;
                var hat = new HatBaugruppe(baseGroup, new XYZ(0, 0, 0), new XYZ(0, 0, 0), new XYZ(1, 1, 1));
                hatBaugruppes.Add(hat);

                var groups = baseCollection.Value;
                if (groups.Count > 0)
                {
                    foreach (var baugruppe in groups)
                    {
                        var variant = new HatBaugruppe(baugruppe, new XYZ(0, 0, 0), new XYZ(0, 0, 0), new XYZ(1, 1, 1));
                        baseGroup.Baugruppes.Add(variant);
                    }
                    // Only base groups that received children are updated, because
                    // CreateAnimationGroup already added every Baugruppe without nested groups.
                    DrametroDbService.Instance.UpdateBaugruppe2(targetDatabase.DrametroDb, baseGroup);
                }
            }


            return hatBaugruppes;
        }

        /// <summary>
        /// Creates a Baugruppe holding the given geometries and one GeoVariation built from the
        /// group's AnimationProperties, then adds both to db. AnimationProperties is read without a
        /// null check.
        /// </summary>
        internal static Baugruppe CreateAnimationGroup(IDrametroDB db, ObjectPartGroup group, List<HatGeometrie> geometries, Matrix4D transform)
        {
            var drametroAnimationBaugruppe = new Baugruppe(DrametroDbService.Instance.NextBaugruppeId(db));

            drametroAnimationBaugruppe.InfoText = group.Name;

            // InfoText is always prefixed: a group named "Door" becomes "BG_Animation_Door", and
            // an unnamed group 5 becomes "BG_Animation_5".
            if (string.IsNullOrEmpty(drametroAnimationBaugruppe.InfoText))
            {
                drametroAnimationBaugruppe.InfoText = "BG_Animation_" + group.ObjectPartGroupID;
            }
            else
            {
                drametroAnimationBaugruppe.InfoText = "BG_Animation_" + drametroAnimationBaugruppe.InfoText;
            }

            drametroAnimationBaugruppe.Geometries.AddRange(geometries);

            uint variationID = DrametroDbService.Instance.NextGeoVariationId(db);

            // The feature ID is "INT" for every animation. The selection value is "9" unless the
            // type is OpenClose, which uses "7".
            string merkmalID = "INT";
            string auswahlmen = "9";

            if (group.AnimationProperties.Type == AnimationTypes.OpenClose)
            {
                auswahlmen = "7";
            }

            // For types other than OpenCloseTwoSided, the pivot and MaxAngle are used as stored,
            // without the bounding-box translation.
            var position = new Point3D(group.AnimationProperties.PosX, group.AnimationProperties.PosY, group.AnimationProperties.PosZ);

            double maxValue = group.AnimationProperties.MaxAngle;

            double rotFactor = 0;

            if (group.AnimationProperties.Type == AnimationTypes.OpenCloseTwoSided)
            {
                // Only two-sided groups move their pivot by the same translation that was applied
                // to the geometry.
                position = transform.Transform(new Point3D(group.AnimationProperties.PosX, group.AnimationProperties.PosY, group.AnimationProperties.PosZ));

                rotFactor = 0;

                double maxAngle = (double)SanitaryHelpers.RadiansToDecimalDegrees(group.AnimationProperties.MaxAngle);

                double minAngle = (double)SanitaryHelpers.RadiansToDecimalDegrees(group.AnimationProperties.MinAngle);

                // Angles whose magnitudes differ by at most 2 degrees count as symmetric. Max 90
                // and min -90 give a factor of 0.5 and a range of 180 degrees.
                if (Math.Abs(Math.Abs(maxAngle) - Math.Abs(minAngle)) <= 2)
                {
                    rotFactor = 0.5;
                }
                else if (Math.Abs(maxAngle) > Math.Abs(minAngle))
                {
                    rotFactor = 0.3f;

                    if (minAngle == 0)
                    {
                        rotFactor = 0;
                    }
                }
                else if (Math.Abs(maxAngle) < Math.Abs(minAngle))
                {
                    rotFactor = (1 - 0.3f);

                    if (maxAngle == 0)
                    {
                        rotFactor = 1;
                    }
                }

                // The range is the sum of both magnitudes, converted back to radians. Max 60 and
                // min -30 give a 90-degree range with factor 0.3.
                maxValue = SanitaryHelpers.DegreesToRadians(Math.Abs(maxAngle) + Math.Abs(minAngle));
            }

            var rotation = new Priteza.Geom3D.Vector3D(group.AnimationProperties.RotVector.X, group.AnimationProperties.RotVector.Y,
                group.AnimationProperties.RotVector.Z);

            // The pivot is divided by 1000, and both the pivot and the rotation vector are passed
            // in X, Z, Y order. A pivot of (100, 200, 300) becomes 0.1, 0.3, 0.2.
            var drametroGeoVariation = new Priteza.Datamodel.drametro.Geo.GeoVariation(variationID, group.Name, merkmalID, "", auswahlmen,
                position.X / 1000.0, position.Z / 1000.0, position.Y / 1000.0,
                rotation.X, rotation.Z, rotation.Y, maxValue, rotFactor);

            DrametroDbService.Instance.AddGeoVariation2(db, drametroGeoVariation);

            drametroAnimationBaugruppe.Variations.Add(drametroGeoVariation);

            DrametroDbService.Instance.AddBaugruppe2(db, drametroAnimationBaugruppe);

            return drametroAnimationBaugruppe;
        }

        /// <summary>
        /// Writes a material variation property and one item per sani variation, or returns the
        /// cached property when this group was already exported since the last clear.
        /// </summary>
        internal static MaterialVariation ExportMaterialVariation(MaterialVariationGroup group, string brandID, Priteza.Datamodel.Drametro.IDrametroDB db)
        {
            if (variations.ContainsKey(group.VariationGroupID))
            {
                // The cache is typed as VariationProperty, so the stored entry is cast back to
                // MaterialVariation.
                return variations[group.VariationGroupID] as MaterialVariation;
            }

            var drametroMaterialVariationProperty = new MaterialVariation();
            drametroMaterialVariationProperty.MerkmalsID = "ADJ";
            drametroMaterialVariationProperty.Description = group.Description;
            drametroMaterialVariationProperty.InternalDescription = group.Description;
            // Geometriegruppe joins the group ID and string ID. Group 12 with StringID "WH" gives
            // "12_WH", which is the value copied to geometries in BuildPartGroups.
            drametroMaterialVariationProperty.Geometriegruppe = group.VariationGroupID + "_" + group.StringID;

            if (string.IsNullOrEmpty(drametroMaterialVariationProperty.Geometriegruppe))
            {
                drametroMaterialVariationProperty.Geometriegruppe = "GeomGroup_" + group.VariationGroupID;
            }

            if (string.IsNullOrEmpty(drametroMaterialVariationProperty.Description))
            {
                // An empty description is replaced by Geometriegruppe plus "_" plus the ID, for
                // example "12_WH_12".
                drametroMaterialVariationProperty.Description = drametroMaterialVariationProperty.Geometriegruppe + "_" + group.VariationGroupID;
            }

            // The version comes from the service for this property before it is added. The
            // property is added before its items, which are created against it.
            drametroMaterialVariationProperty.Version = DrametroDbService.Instance.NextVariationGroupVersionIdFor(db, drametroMaterialVariationProperty);
            DrametroDbService.Instance.AddVariationProperty(db, drametroMaterialVariationProperty);

            foreach (Priteza.Datamodel.Sani.MaterialVariationItem item in group.MaterialVariations)
            {
                // Each item code is requested from the service for this property, one at a time,
                // inside the loop.
                string itemid = DrametroDbService.Instance.NextVariationItemCode(db, drametroMaterialVariationProperty);

                var varItem = new Priteza.Datamodel.Drametro.Var.MaterialVariationItem(drametroMaterialVariationProperty, itemid);

                varItem.Description = item.Description;
                varItem.InternalDescription = item.Description;

                // Item materials go through the shared material cache, so a material also used by
                // a part is written only once.
                varItem.Material = ExportMaterial(item.SaniMaterial, brandID, db);
                // Auswahl holds the DRAMETRO material ID as text, or null when no material was
                // exported.
                varItem.Auswahl = varItem.Material?.MaterialID.ToString();
                // The item whose VariationID matches DefaultVariationID becomes the default. If
                // none matches, Default is not set here.
                if (group.DefaultVariationID == item.VariationID)
                {
                    drametroMaterialVariationProperty.Values.Default = varItem;
                }

                DrametroDbService.Instance.AddVariationItem2(db, varItem);
            }

            // The group is cached only after all its items are added, so a repeat call returns the
            // same fully populated property.
            variations.Add(group.VariationGroupID, drametroMaterialVariationProperty);

            return drametroMaterialVariationProperty;
        }

        /// <summary>
        /// Exports a sani material once per run and returns the cached DRAMETRO material on repeat
        /// calls.
        /// </summary>
        internal static Priteza.Datamodel.Drametro.Geo.Material ExportMaterial(SaniMaterial saniMaterial, string brandID, Priteza.Datamodel.Drametro.IDrametroDB db)
        {
            // The cache lookup uses only MaterialID, whatever brandID or db is passed.
            if (materials.ContainsKey(saniMaterial.MaterialID))
            {
                return materials[saniMaterial.MaterialID];
            }

            // A material definition is created and added first, because the material is built from
            // it.
            uint matmatdefid = DrametroDbService.Instance.NextMaterialDefinitionId(db);
            Priteza.Datamodel.Drametro.Geo.Materialdefinition mat1 = ExportHelpers.CreateMaterialDefinition(saniMaterial.Material, matmatdefid);
            DrametroDbService.Instance.AddMaterialDefinition2(db, mat1);

            uint matid = DrametroDbService.Instance.NextMaterialId(db);
            Priteza.Datamodel.Drametro.Geo.Material drametroMat = ExportHelpers.CreateMaterial(saniMaterial.Material, mat1, matid);

            //copy texture
            if (saniMaterial.Material.DiffuseMap != null)
            {
                // The texture is looked up by file name only, under
                // "<DrametroDatabasePath>\<brandID>\Textures\". It is copied into the database
                // folder only if that file exists, and a missing file is skipped without error.
                string sourceTexturePath = PritezaSettings.DrametroDatabasePath + "\\" + brandID + "\\Textures\\" + "\\" +
                                           Path.GetFileName(saniMaterial.Material.DiffuseMap
                                               .GetPreferredExportFilename());

                if (File.Exists(sourceTexturePath))
                {
                    DrametroMaterialHelper.CopyTexturesToDatabaseFolder(sourceTexturePath, drametroMat, db, true);
                }
            }
            DrametroDbService.Instance.AddMaterial2(db, drametroMat);

            if (!string.IsNullOrEmpty(drametroMat.Texture))
            {
                // A non-empty Texture is prefixed with "<ShortName>\MAT\" after AddMaterial2 runs,
                // and the returned and cached object carries the prefixed value.
                drametroMat.Texture = db.ShortName + @"\MAT\" + drametroMat.Texture;
            }

            materials.Add(saniMaterial.MaterialID, drametroMat);
            return drametroMat;
        }

        /// <summary>
        /// Collects every material object in the model and groups them by their Material key,
        /// keeping the encounter order within each list. The same grouping feeds
        /// CreateMaterialSceneObject.
        /// </summary>
        public static Dictionary<Priteza.Datamodel.Materials.Material, List<MaterialObejct3D>> GroupMaterialObjects(Object3D geometry)
        {
            var materialsWithGeometry = new List<MaterialObejct3D>();

            geometry.ForeachMaterialObject<object>((materialGeometry, none) =>
            {
                materialsWithGeometry.Add(materialGeometry);
            }, null);

            var sortedMaterialGeometry = new Dictionary<Priteza.Datamodel.Materials.Material, List<MaterialObejct3D>>();

            foreach (var geometryWithMaterial in materialsWithGeometry)
            {
                if (!sortedMaterialGeometry.ContainsKey(geometryWithMaterial.Material))
                {
                    var geoData = new List<MaterialObejct3D>();
                    geoData.Add(geometryWithMaterial);
                    sortedMaterialGeometry.Add(geometryWithMaterial.Material, geoData);
                }
                else
                {
                    sortedMaterialGeometry[geometryWithMaterial.Material].Add(geometryWithMaterial);
                }
            }

            return sortedMaterialGeometry;
        }

        /// <summary>
        /// Creates a new material definition, material and geometry record for one material object
        /// on each call, without using the material cache. It returns a "NONVARIANT" HatGeometrie
        /// and does not add it to any Baugruppe.
        /// </summary>
        public static HatGeometrie ExportMaterialGeometry(IDrametroDB targetDatabase, MaterialObejct3D materialObject3D)
        {
            var saniMaterial = materialObject3D.Material;

            var matmatdefid = DrametroDbService.Instance.NextMaterialDefinitionId(targetDatabase);
            Priteza.Datamodel.Drametro.Geo.Materialdefinition mat1 = ExportHelpers.CreateMaterialDefinition(saniMaterial, matmatdefid);
            DrametroDbService.Instance.AddMaterialDefinition2(targetDatabase, mat1);

            uint drametroMatID = DrametroDbService.Instance.NextMaterialId(targetDatabase);
            var drametroMat = ExportHelpers.CreateMaterial(saniMaterial, mat1, drametroMatID);

            //copy texture
            if (saniMaterial.DiffuseMap != null)
            {
                // Unlike ExportMaterial, the source texture path is the texture's own FullPath
                // rather than a file name under the brand folder.
                string sourceTexturePath =
                    (saniMaterial.DiffuseMap as FileTextureSource)
                    .FullPath;

                if (File.Exists(sourceTexturePath))
                {
                    DrametroMaterialHelper.CopyTexturesToDatabaseFolder(sourceTexturePath, drametroMat, targetDatabase, true);
                }
            }
            DrametroDbService.Instance.AddMaterial2(targetDatabase, drametroMat);


            if (!string.IsNullOrEmpty(drametroMat.Texture))
            {
                drametroMat.Texture = targetDatabase.ShortName + @"\MAT\" + drametroMat.Texture;
            }

            uint geoID = DrametroDbService.Instance.NextGeometrieId(targetDatabase);

            // The folder here is named after the database ShortName, so files go to
            // "<DrametroDatabasePath>\<ShortName>\GEO\".
            string templateLocation = PritezaSettings.DrametroDatabasePath + "\\" + targetDatabase.ShortName + "\\GEO\\";
            if (!Directory.Exists(templateLocation))
            {
                Directory.CreateDirectory(templateLocation);
            }

            string filename = string.Format("{0}_{1}.vprt", targetDatabase.ShortName, geoID);
            string filepath = templateLocation + filename;

            string outputString = ExportHelpers.ToIndexedFaceSet(materialObject3D.Geometry);

            // The geometry name comes from the object's Tag when it is a non-empty string.
            // Otherwise it is the file name without its extension, for example "ABC_42".
            string tag = materialObject3D.Tag as string;
            if (string.IsNullOrEmpty(tag))
            {
                tag = Path.GetFileNameWithoutExtension(filename);
            }
            File.WriteAllText(filepath, outputString);

            Geometrie drametroGeometry = new Geometrie(geoID, filename, 1, tag);

            DrametroDbService.Instance.AddGeometrie2(targetDatabase, drametroGeometry);

            HatGeometrie hatGeometry = new HatGeometrie(geoID, drametroMat, "NONVARIANT", new XYZ(0, 0, 0),
                new XYZ(0, 0, 0), new XYZ(1, 1, 1));

            hatGeometry.Geometrie = drametroGeometry;

            return hatGeometry;
        }

        /// <summary>
        /// Groups the model's material objects by Material, in the same way as
        /// GroupMaterialObjects, and hands them to CreateMaterialSceneObject.
        /// </summary>
        public static SceneObject ExportModelSceneObject(Object3D geometry, string objectName, DrametroDatabase targetDatabase, DrametroSanitarySeries series)
        {
            var allMaterialObjects = new List<MaterialObejct3D>();
            geometry.ForeachMaterialObject<object>((fe, b) =>
            {
                allMaterialObjects.Add(fe);
            }, null);

            var objectsByMaterial = new Dictionary<Priteza.Datamodel.Materials.Material, List<MaterialObejct3D>>();

            foreach (var item in allMaterialObjects)
            {
                if (!objectsByMaterial.ContainsKey(item.Material))
                {
                    var materialGroup = new List<MaterialObejct3D>();
                    materialGroup.Add(item);
                    objectsByMaterial.Add(item.Material, materialGroup);
                }
                else
                {
                    objectsByMaterial[item.Material].Add(item);
                }
            }


            return CreateMaterialSceneObject(targetDatabase, series, objectName, objectsByMaterial);
        }

        /// <summary>
        /// Builds a scene object from free geometry, with one material and one Baugruppe per
        /// dictionary entry. Geometry is written as given, without the bounding-box translation
        /// used for sanitary objects.
        /// </summary>
        public static SceneObject CreateMaterialSceneObject(DrametroDatabase targetDatabase, DrametroSanitarySeries series, string objectName, Dictionary<Priteza.Datamodel.Materials.Material, List<MaterialObejct3D>> objectsByMaterial)
        {
            var dbase = targetDatabase;
            Guid gd = Guid.NewGuid();
            // The article number is "MFB-" plus seven hex digits from a new Guid, so each call
            // creates a new object rather than matching an existing one.
            string artikelnummer = "MFB-" + gd.ToString("X").Substring(3, 7).ToUpperInvariant();
            VarDatabaseObjektTableForignKey objektid = new VarDatabaseObjektTableForignKey(VarObjectType.AS.ToString(), artikelnummer);
            SceneObject drametroVarObject = new SceneObject(VarObjectType.AS, objektid, objectName, NummernSchema.Empty(), dbase.DrametroDb, 100, 100, 200);

            DrametroDbService.Instance.AddSceneObject2(dbase.DrametroDb, drametroVarObject);

            if (series != null)
            {
                series.VarObject.SceneObjects.Add(drametroVarObject);
                DrametroDbService.Instance.UpdateVarObject2(dbase.DrametroDb, series.VarObject);

                if (!drametroVarObject.PGs.Contains(series.VarObject))
                {
                    drametroVarObject.PGs.Add(series.VarObject);
                }
            }

            var baugruppes = new List<HatBaugruppe>();

            foreach (var materialEntry in objectsByMaterial)
            {
                //materials
                Priteza.Datamodel.Materials.Material mat = materialEntry.Key;

                // Each dictionary key gets a new definition and material, even if an equal
                // material was exported earlier.
                uint matmatdefid = DrametroDbService.Instance.NextMaterialDefinitionId(dbase.DrametroDb);
                Priteza.Datamodel.Drametro.Geo.Materialdefinition materialDefinition = ExportHelpers.CreateMaterialDefinition(mat, matmatdefid);
                DrametroDbService.Instance.AddMaterialDefinition2(dbase.DrametroDb, materialDefinition);

                uint matid = DrametroDbService.Instance.NextMaterialId(dbase.DrametroDb);
                Priteza.Datamodel.Drametro.Geo.Material drametroMat = ExportHelpers.CreateMaterial(mat, materialDefinition, matid);

                //copy texture
                if (mat.DiffuseMap != null)
                {
                    string sourceTexturePath =
                                    (mat.DiffuseMap as FileTextureSource)
                                    .FullPath;

                    if (File.Exists(sourceTexturePath))
                    {
                        DrametroMaterialHelper.CopyTexturesToDatabaseFolder(sourceTexturePath, drametroMat, dbase.DrametroDb, true);
                    }
                }
                DrametroDbService.Instance.AddMaterial2(dbase.DrametroDb, drametroMat);

                if (!string.IsNullOrEmpty(drametroMat.Texture))
                {
                    drametroMat.Texture = targetDatabase.DrametroDb.ShortName + @"\MAT\" + drametroMat.Texture;
                }

                var hatGeometries = new List<HatGeometrie>();

                foreach (var materialObject in materialEntry.Value)
                {                    
                    // Empty geometry is skipped. A material whose objects are all empty still gets
                    // an empty Baugruppe.
                    if (materialObject.Geometry.Coords.Count == 0)
                    {
                        continue;
                    }

                    uint geoID = DrametroDbService.Instance.NextGeometrieId(dbase.DrametroDb);

                    // Files go under the brand folder "<DrametroDatabasePath>\<BrandID>\GEO\", and
                    // the name uses the database ShortName.
                    string fileLocation = PritezaSettings.DrametroDatabasePath + "\\" + dbase.BrandID + "\\GEO\\";
                    if (!Directory.Exists(fileLocation))
                    {
                        Directory.CreateDirectory(fileLocation);
                    }

                    string filename = string.Format("{0}_{1}.vprt", dbase.DrametroDb.ShortName, geoID);
                    string filepath = fileLocation + filename;

                    string outputString = ExportHelpers.ToIndexedFaceSet(materialObject.Geometry);

                    string tag = materialObject.Tag as string;
                    if (string.IsNullOrEmpty(tag))
                    {
                        tag = Path.GetFileNameWithoutExtension(filename);
                    }
                    File.WriteAllText(filepath, outputString);

                    Geometrie drametroGeometry = new Geometrie(geoID, filename, 1, tag);

                    DrametroDbService.Instance.AddGeometrie2(dbase.DrametroDb, drametroGeometry);

                    HatGeometrie hatGeometry = new HatGeometrie(geoID, drametroMat, "NONVARIANT", new XYZ(0, 0, 0),
                        new XYZ(0, 0, 0), new XYZ(1, 1, 1));

                    hatGeometry.Geometrie = drametroGeometry;

                    hatGeometries.Add(hatGeometry);
                }

                Baugruppe gruppe = new Baugruppe(DrametroDbService.Instance.NextBaugruppeId(dbase.DrametroDb));
                // The label joins the object ID and the material definition name, for example
                // "<ObjektID> - <Name> - ".
                gruppe.InfoText = drametroVarObject.ObjektID + " - " + materialDefinition.Name + " - ";
                gruppe.Geometries.AddRange(hatGeometries);

                DrametroDbService.Instance.AddBaugruppe2(dbase.DrametroDb, gruppe);

                HatBaugruppe hat = new HatBaugruppe(gruppe, new XYZ(0, 0, 0), new XYZ(0, 0, 0), new XYZ(1, 1, 1));

                baugruppes.Add(hat);
            }

            uint geoobjectid = DrametroDbService.Instance.NextGeoObjectId(dbase.DrametroDb);

            // Free models always use the DRAMETRO type mapped from sanitary type 501001.
            uint drametroObjTypeID = SanitaryObjectTypeManager.Instance.ConvertSanitaryTypeIDToDrametro(501001);

            GeoObject geoObj = new GeoObject(geoobjectid, drametroObjTypeID, new XYZ(0, 0, 0), new XYZ(1, 1, 1), 0, 0, 0, null);
            geoObj.InfoText = objectName;
            geoObj.Artikelnummer = artikelnummer;

            geoObj.Baugruppes.AddRange(baugruppes);

            DrametroDbService.Instance.AddGeoObject2(dbase.DrametroDb, geoObj);

            return drametroVarObject;
        }

        /// <summary>
        /// Writes one fixed scene object to the database with hard-coded names, colors, texture
        /// name and transforms, under an "MFB_" article number. It registers a geometry record for
        /// "filename.ptr" but writes no geometry file.
        /// </summary>
        public void CreateTestSceneObject(DrametroDatabase targetDatabase, DrametroSanitarySeries series)
        {
            var dbase = targetDatabase;
            Guid gd = Guid.NewGuid();
            string artikelnummer = "MFB_" + gd.ToString("X").Substring(3, 7).ToUpperInvariant();
            VarDatabaseObjektTableForignKey objektid = new VarDatabaseObjektTableForignKey(VarObjectType.AS.ToString(), artikelnummer);
            SceneObject drametroVarObject = new SceneObject(VarObjectType.AS, objektid, "New Test Scene Object", NummernSchema.Empty(), dbase.DrametroDb, 100, 100, 200);

            DrametroDbService.Instance.AddSceneObject2(dbase.DrametroDb, drametroVarObject);

            if (series != null)
            {
                series.VarObject.SceneObjects.Add(drametroVarObject);
                // Unlike the other builders, this one does not add the series to the scene
                // object's PGs.
                DrametroDbService.Instance.UpdateVarObject2(dbase.DrametroDb, series.VarObject);
            }

            Geometrie argegeom = new Geometrie(DrametroDbService.Instance.NextGeometrieId(dbase.DrametroDb), "filename.ptr", 1, "geoname ");
            DrametroDbService.Instance.AddGeometrie2(dbase.DrametroDb, argegeom);

            Priteza.Datamodel.Drametro.Geo.Materialdefinition materialdefinition = new Priteza.Datamodel.Drametro.Geo.Materialdefinition(DrametroDbService.Instance.NextMaterialDefinitionId(dbase.DrametroDb), "material name", "template name", Color.Red, Color.Gold, Color.Gray, 0.0, 0.0, 1.0, 1.0);

            DrametroDbService.Instance.AddMaterialDefinition2(dbase.DrametroDb, materialdefinition);

            Priteza.Datamodel.Drametro.Geo.Material material = new Priteza.Datamodel.Drametro.Geo.Material(DrametroDbService.Instance.NextMaterialId(dbase.DrametroDb), 0, materialdefinition, "testtexture.jpg", "Material 1", true, true);


            DrametroDbService.Instance.AddMaterial2(dbase.DrametroDb, material);

            Priteza.Datamodel.Drametro.Geo.HatGeometrie hatgeo = new Priteza.Datamodel.Drametro.Geo.HatGeometrie(argegeom.GeometryID, material, "NOVARIANT", new XYZ(3, 3, 3), new XYZ(1, 2, 5), new XYZ(10, 10, 10));

            Priteza.Datamodel.Drametro.Geo.Baugruppe bg = new Priteza.Datamodel.Drametro.Geo.Baugruppe(DrametroDbService.Instance.NextBaugruppeId(dbase.DrametroDb));
            bg.InfoText = "Baugruppe - " + drametroVarObject.Description;
            bg.Geometries.Add(hatgeo);

            DrametroDbService.Instance.AddBaugruppe2(dbase.DrametroDb, bg);

            Priteza.Datamodel.Drametro.Geo.HatBaugruppe hatBG = new Priteza.Datamodel.Drametro.Geo.HatBaugruppe(bg, new XYZ(2, 2, 2), new XYZ(3, 3, 3), new XYZ(17, 17, 17));

            uint geoobjectid = DrametroDbService.Instance.NextGeoObjectId(dbase.DrametroDb);
            // The DRAMETRO object type is set directly to 100 rather than converted from a
            // sanitary type.
            uint drametroObjTypeID = 100;

            Priteza.Datamodel.Drametro.Geo.GeoObject geoObj = new Priteza.Datamodel.Drametro.Geo.GeoObject(geoobjectid, drametroObjTypeID, new XYZ(0, 0, 0), new XYZ(1, 1, 1), 0, 0, 0, null);
            geoObj.InfoText = "New Test Object";
            geoObj.Artikelnummer = artikelnummer;
            geoObj.Baugruppes.Add(hatBG);

            DrametroDbService.Instance.AddGeoObject2(dbase.DrametroDb, geoObj);
        }
    }
}
