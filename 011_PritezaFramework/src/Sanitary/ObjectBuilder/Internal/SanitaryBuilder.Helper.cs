using System;
using System.Collections.Generic;
using Priteza.Datamodel.Sani;
using Priteza.Geom3D.Objects3d;
using System.IO;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Framework.DB.Sani;
using Priteza.Datamodel;
using Priteza.Framework;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.ExternalManagment;
using Priteza.Geom3D;

namespace Priteza.Framework.Sanitary.ObjectBuilder.Internal
{
    internal class SanitaryBuilderHelper
    {
        ///<summary>
        ///Finds thumbnail for the object
        ///</summary>
        public static string GetThumbnailFileName(SaniObject saniObject)
        {
            // Without DBInfo no brand folder can be formed, so an empty string stands for "no
            // thumbnail".
            if (saniObject.DBInfo == null)
                return string.Empty;
            // The trailing backslash in Previews\ makes the object ID land inside the folder. For
            // example, object 42 of brand AB gives ...\AB\Previews\42.
            string localName = Path.Combine(Get.PritezaSettings.SaniDatabasePath, saniObject.DBInfo.BrandID, @"Previews\") + saniObject.ObjectID;
            // PNG is preferred when present. Otherwise the .jpg path is returned even if that file
            // does not exist either.
            if (File.Exists(localName + ".png"))
            {
                localName += ".png";
            }
            else
            {
                localName += ".jpg";
            }
            return localName;
        }

        ///<summary>
        ///Builds only 3D geometry for all object parts in the group
        ///</summary>
        public static Object3DGroup BuildGeometry(ObjectPartGroup objectPartGroup)
        {
            return BuildGeometry(objectPartGroup.ObjectParts);
        }

        ///<summary>
        ///Builds only 3D geometry for all object parts in the list
        ///</summary>
        public static Object3DGroup BuildGeometry(List<ObjectPart> objectParts)
        {
            Object3DGroup group3d = new Object3DGroup();
            foreach (ObjectPart objectPart in objectParts)
            {
                // Unlike BuildObject3D, this applies no transform, double-side flag or effect. The
                // part is tagged with the ObjectPart itself.
                MaterialObejct3D material = new MaterialObejct3D(objectPart.SaniMaterial.Material, objectPart.SaniGeometry.Geometry);
                material.Tag = objectPart;
                group3d.Children.Add(material);
            }
            return group3d;
        }

        ///<summary>
        ///Builds 3D geometry for EditableObject based on selected variation and builds connection points
        ///This function is used in the app when variations are made to the object and when order number 
        ///changes. In this implementation all variations are selected in advance.
        ///</summary>
        public static bool BuildGeometry(EditableSaniObject editableSaniObject, bool assingReferenceToObjectPart = false, bool buildForExport = false)
        {
            SaniManufacturerDBManager dbManager = SaniDBManager.Instance.GetManufacturerDBManager(editableSaniObject.DBInfo);
            if (dbManager == null)
            {
                //Error
                return false;
            }
            // The connection is opened inside try, so CloseConnection in finally runs even when
            // OpenConnection or the build throws.
            try
            {
                //Get Priteza.Datamodel.Sani.ObjectPartGroup based on options selected
                dbManager.OpenConnection();
                List<ObjectPartGroup> objectPartGroups = editableSaniObject.GetAllObjectPartGroups();
                // The build removes parts from group lists. Cloning keeps those removals out of
                // the EditableSaniObject's own groups.
                objectPartGroups = CloneObjectPartGroups(objectPartGroups);
                return BuildGeometry(editableSaniObject, dbManager, objectPartGroups, assingReferenceToObjectPart, true, editableSaniObject.ModifiedVariationMaterials, buildForExport);
            }
            finally
            {
                dbManager.CloseConnection();
            }
        }

        ///<summary>
        ///Clones object part groups for build - this function is used during build with variations
        ///since this change ObjectPartGroup and we do not want to save these changes in EditableSaniObject
        ///</summary>
        static List<ObjectPartGroup> CloneObjectPartGroups(List<ObjectPartGroup> editableObjectPartGroups)
        {
            List<ObjectPartGroup> clonedGroups = new List<ObjectPartGroup>();
            foreach (ObjectPartGroup editableObjectPartGroup in editableObjectPartGroups)
            {
                ObjectPartGroup newObjectPartGroup = editableObjectPartGroup.Clone();
                // The part objects are shared with the source group, so changes to the list do not
                // reach the source but changes to a part do.
                newObjectPartGroup.ObjectParts.AddRange(editableObjectPartGroup.ObjectParts); ;
                clonedGroups.Add(newObjectPartGroup);
            }
            return clonedGroups;
        }

        ///<summary>
        ///Builds geometry for an object instance, used when object is placed into architect
        ///In this implementation we assign all possible variations immediately - style variations, animations and geometry variations
        ///This is faster when we need to build geometry of an object but is slower when pplied variation changes frequently
        ///</summary>
        public static bool BuildGeometry(SaniObject saniObject)
        {
            SaniManufacturerDBManager dbManager = SaniDBManager.Instance.GetManufacturerDBManager(saniObject.DBInfo);
            if (dbManager == null)
            {
                //Error
                return false;
            }
            try
            {
                dbManager.OpenConnection();
                //----Check if a previous instance of the object was used
                if (!String.IsNullOrEmpty(saniObject.GlobalUniqueID))
                {
                    // A non-empty GlobalUniqueID lets a stored object be remapped when its
                    // ObjectID now belongs to a different catalog entry.
                    SaniObject saniObjectByGlobalIDToCheck = dbManager.GetSaniObject(saniObject.ObjectID);
                    if (saniObjectByGlobalIDToCheck != null)
                    {
                        // The ID still exists but carries another global ID, so the object is
                        // looked up by its global ID instead. If that lookup fails, the old
                        // ObjectID is kept.
                        if (saniObjectByGlobalIDToCheck.GlobalUniqueID != saniObject.GlobalUniqueID)
                        {
                            saniObjectByGlobalIDToCheck = dbManager.GetSaniObjectByGlobalUniqueID(saniObject.GlobalUniqueID);
                            if (saniObjectByGlobalIDToCheck != null)
                            {
                                saniObject.SetObjectID(saniObjectByGlobalIDToCheck.ObjectID);
                            }
                        }
                    }
                    else
                    {
                        // The ID no longer exists in the database, so the global ID is the only
                        // remaining way to find the object.
                        saniObjectByGlobalIDToCheck = dbManager.GetSaniObjectByGlobalUniqueID(saniObject.GlobalUniqueID);
                        if (saniObjectByGlobalIDToCheck != null)
                        {
                            saniObject.SetObjectID(saniObjectByGlobalIDToCheck.ObjectID);
                        }
                    }
                }
                //---
                List<ObjectPartGroup> objectPartGroups = dbManager.GetObjectPartGroups(saniObject.ObjectID);
                // This relies on GetObjectPartGroups never returning null. An object with no
                // groups is reported as a failed build.
                if (objectPartGroups.Count == 0)
                {
                    //Error
                    return false;
                }
                return BuildGeometry(saniObject, dbManager, objectPartGroups);
            }
            finally
            {
                dbManager.CloseConnection();
            }
        }

        ///<summary>
        ///Builds geometry and connection points for saniObject based on object part groups.
        ///This function can build geometry with variations (if assignVariations is true) and assign reference to object parts
        ///(if assingReferenceToObjectPart is true)
        ///</summary>
        static bool BuildGeometry(SaniObject saniObject,
            SaniManufacturerDBManager dbManager,
            List<ObjectPartGroup> objectPartGroups,
            bool assingReferenceToObjectPart = false,
            bool assignVariations = false,
            Dictionary<ObjectPart, SaniMaterial> modifiedVariationMaterials = null,
            bool buildForExport = false)
        {
            //Make sure to take all possible variations
            foreach (KeyValuePair<UInt32, UInt32> variationIDToVariationPartID in dbManager.GetDefaultVariationItemIDs(saniObject.ObjectID))
            {
                // Defaults only fill gaps: a variation the caller already selected is never
                // overwritten. A default of 0 is skipped, so that variation stays unselected.
                if (!saniObject.SelectedVariationIDs.ContainsKey(variationIDToVariationPartID.Key))
                {
                    if(variationIDToVariationPartID.Value != 0)
                        saniObject.SelectedVariationIDs.Add(variationIDToVariationPartID.Key, variationIDToVariationPartID.Value);
                }
            }
            //Variations can change object parts by changing variation materials
            List<ObjectPartGroup> materialObjectPartGroups = GetObjectPartGroups(objectPartGroups, ObjectPartGroupTypes.Material);
            // Material variations run first, because the geometry and animation steps below remove
            // parts from these same material groups.
            MaterialVariationBuilder.Build(saniObject, dbManager, materialObjectPartGroups, assignVariations, modifiedVariationMaterials);

            List<ObjectPartGroup> geometryObjectPartGroups = GetObjectPartGroups(objectPartGroups, ObjectPartGroupTypes.Variation);
            List<ObjectConnection> finalConnections = null;
            // Export builds skip geometry variations entirely, so finalConnections stays null and
            // no moved connections are added.
            if (!buildForExport)
            {
                List<ObjectPartGroup> replacedObjectPartGroups = new List<ObjectPartGroup>();

                //Update material object part groups by removing geometry variation parts
                RemoveAnimationParts(materialObjectPartGroups, geometryObjectPartGroups);

                //Geometry changes recreate geometry for object parts
                ObjectConnectionBuilder.Build(dbManager, saniObject, objectPartGroups, geometryObjectPartGroups, ref replacedObjectPartGroups, out finalConnections);

                //Update geometry object part groups by the replaced parts
                RemoveAnimationParts(geometryObjectPartGroups, replacedObjectPartGroups);
            }

            //Clear because they will change based on current variation Id!
            List<Priteza.Geom3D.Objects3d.TransformableObject3DPart> transformableObjectParts = new List<Priteza.Geom3D.Objects3d.TransformableObject3DPart>();

            //Update animation object part groups by removing geometry variation parts
            List<uint> animatedObjectPartIDs = new List<uint>();
            List<ObjectPartGroup> animationObjectPartGroups = GetObjectPartGroups(objectPartGroups, ObjectPartGroupTypes.Animation);
            // Parts owned by geometry variations are removed from animation groups too, before the
            // animation builder collects transformable parts and animated IDs.
            RemoveAnimationParts(animationObjectPartGroups, geometryObjectPartGroups);
            AnimationPartsBuilder.Build(animationObjectPartGroups, transformableObjectParts, animatedObjectPartIDs, null, assingReferenceToObjectPart, 0);

            //Animations can also remove object parts 
            Object3DGroup group3d = BuildObject3DGroup(materialObjectPartGroups, animatedObjectPartIDs, assingReferenceToObjectPart);

            //Connection points
            List<ObjectConnection> connections = dbManager.GetObjectConnections(saniObject.ObjectID);
            // Connections are replaced, not merged, so repeated builds do not accumulate
            // duplicates. Final connections are appended after this.
            saniObject.Connections.Clear();
            saniObject.Connections.AddRange(connections);

            // The order number is built after the default variations are merged into
            // SelectedVariationIDs, so it reflects the defaults.
            SaniOrderNumberHelper.BuildOrderNumber(saniObject, dbManager);

            //Assign new values to the object
            saniObject.SetTransformableParts(transformableObjectParts);
            saniObject.SetGeometry(group3d);

            //Move final connections by the minimum of the bounding box
            if (finalConnections != null && finalConnections.Count > 0)
            {
                // Geometry-variation connections are shifted by the negated box minimum. For
                // example, with MinX -0.2, a point at X 0.1 becomes 0.3.
                BoundingBox bb = group3d.CalculateBoundingBox();
                double foundationMinX = bb.MinX;
                double  foundationMinY = bb.MinY;
                double foundationMinZ = bb.MinZ;
                foundationMinX = -1 * foundationMinX;
                foundationMinY = -1 * foundationMinY;
                foundationMinZ = -1 * foundationMinZ;
                foreach (ObjectConnection objectConnection in finalConnections)
                {
                    Priteza.Geom3D.Point3D connectionPoint = objectConnection.ConnectionPoint.Location;
                    connectionPoint.X += foundationMinX;
                    connectionPoint.Y += foundationMinY;
                    connectionPoint.Z += foundationMinZ;
                    // Location is read, changed and written back as a whole. This keeps the change
                    // if Point3D is a value type.
                    objectConnection.ConnectionPoint.Location = connectionPoint;
                    saniObject.Connections.Add(objectConnection);
                }
            }
            return true;
        }

        ///<summary>
        ///Function used in calculator to build object parts
        ///</summary>
        public static List<ObjectPart> BuildObjectParts(SaniObject saniObject, SaniManufacturerDBManager dbManager)
        {
            // Only material groups are built here: no geometry variations, animations or
            // connections. Defaults are not merged into the selection either.
            List<ObjectPartGroup> objectPartGroups = dbManager.GetObjectPartGroups(saniObject.ObjectID, ObjectPartGroupTypes.Material);
            MaterialVariationBuilder.Build(saniObject, dbManager, objectPartGroups, false, null);
            List<ObjectPart> objectParts = new List<ObjectPart>();
            foreach (ObjectPartGroup objectPartGroup in objectPartGroups)
            {
                objectParts.AddRange(objectPartGroup.ObjectParts);
            }
            return objectParts;
        }

        ///<summary>
        ///Returns object part groups of requested type
        ///</summary>
        static List<ObjectPartGroup> GetObjectPartGroups(List<ObjectPartGroup> objectPartGroups, ObjectPartGroupTypes objectPartGroupType)
        {
            List<ObjectPartGroup> selectedGroups = new List<ObjectPartGroup>();
            foreach (ObjectPartGroup objectPartGroup in objectPartGroups)
            {
                if (objectPartGroup.Type == objectPartGroupType)
                {
                    selectedGroups.Add(objectPartGroup);
                }
            }
            return selectedGroups;
        }

        ///<summary>
        ///Removes the object parts of the second list of groups from the first list of groups
        ///</summary>
        static void RemoveAnimationParts(List<ObjectPartGroup> objectPartGroups, List<ObjectPartGroup> animationObjectPartGroups)
        {
            // An empty removal list leaves the groups untouched and skips building the part list.
            if (animationObjectPartGroups.Count == 0)
                return;

            List<ObjectPart> animationParts = new List<ObjectPart>();
            foreach (ObjectPartGroup animationObjectPartGroup in animationObjectPartGroups)
                animationParts.AddRange(animationObjectPartGroup.ObjectParts);

            foreach (ObjectPartGroup objectPartGroup in objectPartGroups)
            {
                foreach (ObjectPart animationPart in animationParts)
                {
                    // Removal works by reference equality unless ObjectPart overrides Equals.
                    // Clones made by CloneObjectPartGroups share part instances, so they still
                    // match.
                    objectPartGroup.ObjectParts.Remove(animationPart);  //Does not change if we do not find object part
                }
            }
        }

        ///<summary>
        ///Build 3D geometry and object parts based on collection of object part groups
        ///</summary>
        static Priteza.Geom3D.Objects3d.Object3DGroup BuildObject3DGroup(List<ObjectPartGroup> objectPartGroups, List<UInt32> remainingObjectPartIDs, bool referenceObject3D = false)
        {
            Priteza.Geom3D.Objects3d.Object3DGroup group3d = new Object3DGroup();
            foreach (ObjectPartGroup objectPartGroup in objectPartGroups)
            {
                foreach (ObjectPart objectPart in objectPartGroup.ObjectParts)
                {
                    // A part whose ID appears in the list is excluded here, since the animation
                    // builder already produced it.
                    if (!remainingObjectPartIDs.Contains(objectPart.ObjectPartID))
                    {
                        Priteza.Geom3D.Objects3d.Object3D object3D = BuildObject3D(objectPart);
                        if (referenceObject3D)
                            object3D.Tag = objectPart;      //Better for architect!!!
                        else
                            object3D.Tag = objectPart.Name;      //Better for object conductor!!!
                        group3d.Children.Add(object3D);
                    }
                }
            }
            return group3d;
        }

        ///<summary>
        ///Builds 3D geometry object from object part in this assembly
        ///We do not cal ObjectPart.BuildObject3D, becuase of dependency of this assembly so it makes more sense to
        ///put this function here
        ///</summary>
        public static Object3D BuildObject3D(ObjectPart objectPart)
        {
            Object3D object3D = null;
            // SaniEffect is checked for null before its type. A part without an effect falls to
            // the plain material branch.
            if (objectPart.SaniEffect != null && objectPart.SaniEffect.EffectType == SaniEffectTypes.Light)
            {
                //This object can emit light!
                ObjectLight objectLight = (objectPart.SaniEffect as SaniLightEffect).ObjectLight;
                LightMaterialObject3D lightMaterialObject3D = new LightMaterialObject3D(objectPart.SaniMaterial.Material, objectPart.SaniGeometry.Geometry, objectLight);
                lightMaterialObject3D.Transform = objectPart.SaniGeometry.Tarnsform;
                object3D = lightMaterialObject3D;
            }
            else if (objectPart.SaniEffect != null && objectPart.SaniEffect.EffectType == SaniEffectTypes.GeomHair)
            {
                //This part can participate in Geometry shader effect
                MaterialObejct3D materialObject3D = new MaterialObejct3D(objectPart.SaniMaterial.Material, objectPart.SaniGeometry.Geometry);

                materialObject3D.AllowDoubleSide = objectPart.SaniGeometry.Geometry.IsDoubleSided;
                materialObject3D.Transform = objectPart.SaniGeometry.Tarnsform;
                // A Parameters value that is not an IGeomEffect sets GeomEffect to null rather
                // than throwing.
                materialObject3D.GeomEffect = objectPart.SaniEffect.Parameters as IGeomEffect;
                object3D = materialObject3D;
            }
            else
            {
                MaterialObejct3D materialObject3D = new MaterialObejct3D(objectPart.SaniMaterial.Material, objectPart.SaniGeometry.Geometry);

                materialObject3D.AllowDoubleSide = objectPart.SaniGeometry.Geometry.IsDoubleSided;
                materialObject3D.Transform = objectPart.SaniGeometry.Tarnsform;
                object3D = materialObject3D;
            }
            return object3D;
        }

        //This function returns edit object wich contains all information that database holds
        //this object also holds connections and all object part groups for the editor purpose
        //this object also holds all object parts for variations 
        public static EditableSaniObject BuildEditableSaniObject(SaniObject saniObject)
        {
            // Uses Series.DBInfo, not saniObject.DBInfo as the other builders do. An object
            // without a Series throws here.
            SaniManufacturerDBManager dbManager = SaniDBManager.Instance.GetManufacturerDBManager(saniObject.Series.DBInfo);
            if (dbManager == null)
            {
                //Error
                return null;
            }
            List<ObjectPartGroup> objectPartGroups = dbManager.GetObjectPartGroups(saniObject.ObjectID);
            if (objectPartGroups == null || objectPartGroups.Count == 0)
            {
                //Error
                return null;
            }
            List<ObjectPartGroup> materialObjectPartGroups = GetObjectPartGroups(objectPartGroups, ObjectPartGroupTypes.Material);
            List<ObjectPartGroup> animationObjectPartGroups = GetObjectPartGroups(objectPartGroups, ObjectPartGroupTypes.Animation);
            List<ObjectPartGroup> geometryObjectPartGroups = GetObjectPartGroups(objectPartGroups, ObjectPartGroupTypes.Variation);
            EditableSaniObject editableSaniObject = new EditableSaniObject(saniObject);
            editableSaniObject.MaterialObjectPartGroups.AddRange(materialObjectPartGroups);
            editableSaniObject.AnimationObjectPartGroups.AddRange(animationObjectPartGroups);
            editableSaniObject.GeometryVariationObjectPartGroups.AddRange(geometryObjectPartGroups);
            List<ObjectPart> editableObjectParts = new List<ObjectPart>();
            List<uint> editablePartIDS = new List<uint>();
            foreach (ObjectPartGroup objectPartGroup in objectPartGroups)
            {
                foreach (ObjectPart op in objectPartGroup.ObjectParts)
                {
                    // A part can appear in several groups, so it is added once by ObjectPartID,
                    // keeping the first occurrence.
                    if (!editablePartIDS.Contains(op.ObjectPartID))
                    {
                        editableObjectParts.Add(op);
                        editablePartIDS.Add(op.ObjectPartID);
                    }
                }
            }
            editableSaniObject.ObjectParts.AddRange(editableObjectParts);
            return editableSaniObject;
        }

        ///<summary>
        ///Loads connection points for the object
        ///</summary>
        public static void LoadConnections(SaniObject saniObject)
        {
            SaniManufacturerDBManager dbManager = SaniDBManager.Instance.GetManufacturerDBManager(saniObject.DBInfo);
            if (dbManager == null)
            {
                //Error
                return;
            }
            // The existing connections are replaced by the database set. A failed manager lookup
            // leaves them untouched.
            List<ObjectConnection> objetConnections = dbManager.GetObjectConnections(saniObject.ObjectID);
            saniObject.Connections.Clear();
            saniObject.Connections.AddRange(objetConnections);
        }
    }
}
