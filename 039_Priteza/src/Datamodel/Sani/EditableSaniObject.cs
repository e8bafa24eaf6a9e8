/*
 * Wraps a SaniObject for editing. It holds the object's parts and the groups that reference them:
 * material, connection, animation and geometry-variation groups. It also records removed parts and
 * modified variation materials. Most geometric edits come as an instance method that forwards to a
 * static overload, which changes each part's IndexedFaceSet in place. Rotations and size changes
 * also move the pivot positions of animation groups so they follow the geometry. Building goes
 * through SaniObject.Builder, after which the methods read CachedGeometry and refresh Width,
 * Height and Thickness from its box. Groups hold parts by reference, so Clone rebuilds group
 * membership against the cloned parts by ID.
 */
using Priteza.Datamodel.Materials;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Priteza.Datamodel.Sani
{
    public class EditableSaniObject : SaniObject
    {
        /// <summary>
        /// Degrees-to-radians factor (pi / 180). Every rotation in this class takes its angle in
        /// degrees, so 90 becomes about 1.5708 before it reaches Matrix4D.
        /// </summary>
        private const double DegToRad = 0.017453292519943295;

        private readonly List<ObjectPart> m_objectParts = new List<ObjectPart>();
        private readonly List<ObjectPartGroup> m_materialObjectPartGroups = new List<ObjectPartGroup>();
        private readonly List<ObjectPartGroup> m_connectionObjectPartGroups = new List<ObjectPartGroup>();
        private List<ObjectPartGroup> m_animationlObjectPartGroups = new List<ObjectPartGroup>();
        private readonly List<ObjectPartGroup> m_geometryVariationObjectPartGroups = new List<ObjectPartGroup>();
        /// <summary>
        /// Filled by RemoveObjectPart, which adds each part at most once. It keeps the part
        /// instance that was taken out of ObjectParts.
        /// </summary>
        private readonly List<ObjectPart> m_removedObjectParts = new List<ObjectPart>();

        /// <summary>
        /// Keyed by the part object itself, not by its ID. Written only by
        /// NotedIfVariationMaterialModifiled, where a later call for the same part replaces the
        /// earlier entry.
        /// </summary>
        private readonly Dictionary<ObjectPart, SaniMaterial> m_modifiedVariationMaterials = new Dictionary<ObjectPart, SaniMaterial>();

        private readonly List<SaniEffect> _mRemovedSaniEffects = new List<SaniEffect>();

        /// <summary>
        /// Copies the two identifiers before handing the rest of the source over to Assing.
        /// </summary>
        public EditableSaniObject(SaniObject saniObject)
        {
            this.m_objectID = saniObject.ObjectID;
            this.m_globalUniqueID = saniObject.GlobalUniqueID;
            this.Assing(saniObject); 
        }

        public List<ObjectPart> ObjectParts
        {
            get { return m_objectParts; }
        }
        public List<ObjectPartGroup> MaterialObjectPartGroups
        {
            get { return m_materialObjectPartGroups; }
        }
        public List<ObjectPartGroup> ConnectionObjectPartGroups
        {
            get { return m_connectionObjectPartGroups; }
        }
        public List<ObjectPartGroup> AnimationObjectPartGroups
        {
            get
            {
                return m_animationlObjectPartGroups; 
            }
        }

        public List<ObjectPartGroup> GeometryVariationObjectPartGroups
        {
            get { return m_geometryVariationObjectPartGroups; }
        }

        public List<ObjectPart> RemovedObjectParts
        {
            get { return m_removedObjectParts; }
        }

        public Dictionary<ObjectPart, SaniMaterial> ModifiedVariationMaterials
        {
            get { return m_modifiedVariationMaterials; }
        }

        public List<SaniEffect> RemovedSaniEffects
        {
            get { return _mRemovedSaniEffects; }
        }

        /// <summary>
        /// Returns a new list, so adding to or removing from it leaves the stored group lists
        /// unchanged. Groups come in a fixed order: material, then animation, then
        /// geometry-variation.
        /// </summary>
        public List<ObjectPartGroup> GetAllObjectPartGroups()
        {
            List<ObjectPartGroup> allObjectPartGroups = new List<ObjectPartGroup>();
            allObjectPartGroups.AddRange(this.MaterialObjectPartGroups);
            allObjectPartGroups.AddRange(this.AnimationObjectPartGroups);
            allObjectPartGroups.AddRange(this.GeometryVariationObjectPartGroups);
            return allObjectPartGroups;
        }

        /// <summary>
        /// Removes each part in turn through the single-part overload, so each part gets the same
        /// ID lookup and group cleanup.
        /// </summary>
        public void RemoveObjectPart(List<ObjectPart> objectParts)
        {
            foreach (ObjectPart objectPart in objectParts)
            {
                RemoveObjectPart(objectPart);
            }
        }

        /// <summary>
        /// A part whose ID is not in ObjectParts is ignored entirely and is not recorded as
        /// removed. Otherwise the part is removed from ObjectParts and from every material and
        /// animation group that holds it, and each such group is flagged Modified.
        /// </summary>
        public void RemoveObjectPart(ObjectPart objectPart)
        {
            // This is needed because objectPart could come from the Groups we wish to remove it from.
            ObjectPart baseObjectPart = ObjectParts.Find(p => p.ObjectPartID == objectPart.ObjectPartID);
            if (baseObjectPart == null)
                return;

            if (ObjectParts.Contains(baseObjectPart))
                ObjectParts.Remove(baseObjectPart);

            foreach (ObjectPartGroup objectGroup in MaterialObjectPartGroups)
            {
                if (objectGroup.ObjectParts.Contains(baseObjectPart))
                {
                    objectGroup.Modified = true;
                    objectGroup.ObjectParts.Remove(baseObjectPart);
                }
            }
            foreach (ObjectPartGroup objectGroup in AnimationObjectPartGroups)
            {
                if (objectGroup.ObjectParts.Contains(baseObjectPart))
                {
                    objectGroup.Modified = true;
                    objectGroup.ObjectParts.Remove(baseObjectPart);
                }
            }

            if (!RemovedObjectParts.Contains(baseObjectPart))
                RemovedObjectParts.Add(baseObjectPart);
        }

        /// <summary>
        /// Searches material groups before animation groups and returns the first ID match. Returns
        /// null when no group in either list has the ID.
        /// </summary>
        public ObjectPartGroup GetObjectPartGroup(uint objectPartGroupID)
        {
            foreach (ObjectPartGroup objectGroup in MaterialObjectPartGroups)
            {
                if (objectGroup.ObjectPartGroupID == objectPartGroupID)
                    return objectGroup;
            }
            foreach (ObjectPartGroup objectGroup in AnimationObjectPartGroups)
            {
                if (objectGroup.ObjectPartGroupID == objectPartGroupID)
                    return objectGroup;
            }
            return null;
        }

        /// <summary>
        /// Parts are cloned first and indexed by ObjectPartID, so each cloned group can be filled
        /// with the clone's own part instances rather than the originals. Only the first part with
        /// a given ID is cloned; a later part with the same ID is skipped.
        /// </summary>
        public EditableSaniObject Clone()
        {
            EditableSaniObject clone = new EditableSaniObject(this);

            List<ObjectPart> cloneObjectParts = new List<ObjectPart>();
            List<ObjectPart> cloneRemovedObjectParts = new List<ObjectPart>();
            Dictionary<uint, ObjectPart> oldObjectPartId2Clone = new Dictionary<uint, ObjectPart>();

            List<ObjectPartGroup> cloneMaterialObjectPartGroups = new List<ObjectPartGroup>();
            List<ObjectPartGroup> cloneAnimationObjectPartGroups = new List<ObjectPartGroup>();
            List<ObjectPartGroup> cloneGeometryVariationObjectPartGroups = new List<ObjectPartGroup>();

            foreach (ObjectPart orginalObjectPart in ObjectParts)
            {
                if(!oldObjectPartId2Clone.ContainsKey(orginalObjectPart.ObjectPartID))
                {
                    ObjectPart copyObjectPart = orginalObjectPart.Clone();
                    cloneObjectParts.Add(copyObjectPart);
                    oldObjectPartId2Clone.Add(copyObjectPart.ObjectPartID, copyObjectPart);
                }
                
            }

            // Removed parts are copied separately and are not added to the ID map, so no cloned
            // group can point at them.
            foreach (ObjectPart orginalObjectPart in RemovedObjectParts)
            {
                ObjectPart removedCopyObjectPart = orginalObjectPart.Clone();
                cloneRemovedObjectParts.Add(removedCopyObjectPart);
            }

            // Material and animation groups use the dictionary indexer. Every part in those groups
            // must therefore have its ID among ObjectParts, or the indexer throws
            // KeyNotFoundException.
            foreach (ObjectPartGroup originalObjectPartGroup in MaterialObjectPartGroups)
            {
                ObjectPartGroup copyObjectPartGroup = originalObjectPartGroup.Clone();
                foreach (ObjectPart originalObjectPart in originalObjectPartGroup.ObjectParts)
                {
                    copyObjectPartGroup.ObjectParts.Add(oldObjectPartId2Clone[originalObjectPart.ObjectPartID]);
                }
                cloneMaterialObjectPartGroups.Add(copyObjectPartGroup);
            }
            foreach (ObjectPartGroup originalObjectPartGroup in AnimationObjectPartGroups)
            {
                ObjectPartGroup copyObjectPartGroup = originalObjectPartGroup.Clone();
                foreach (ObjectPart originalObjectPart in originalObjectPartGroup.ObjectParts)
                {
                    copyObjectPartGroup.ObjectParts.Add(oldObjectPartId2Clone[originalObjectPart.ObjectPartID]);
                }
                cloneAnimationObjectPartGroups.Add(copyObjectPartGroup);
            }
            // Geometry-variation groups only take members whose IDs were cloned. Any other member
            // is left out of the copied group instead of causing an exception.
            foreach (ObjectPartGroup originalObjectPartGroup in GeometryVariationObjectPartGroups)
            {
                ObjectPartGroup copyObjectPartGroup = originalObjectPartGroup.Clone();
                foreach (ObjectPart originalObjectPart in originalObjectPartGroup.ObjectParts)
                {
                    if(oldObjectPartId2Clone.ContainsKey(originalObjectPart.ObjectPartID))
                        copyObjectPartGroup.ObjectParts.Add(oldObjectPartId2Clone[originalObjectPart.ObjectPartID]);
                }
                cloneGeometryVariationObjectPartGroups.Add(copyObjectPartGroup);
            }

            clone.ObjectParts.AddRange(cloneObjectParts);
            clone.MaterialObjectPartGroups.AddRange(cloneMaterialObjectPartGroups);

            clone.AnimationObjectPartGroups.AddRange(cloneAnimationObjectPartGroups);
            clone.GeometryVariationObjectPartGroups.AddRange(cloneGeometryVariationObjectPartGroups);

            clone.RemovedObjectParts.AddRange(cloneRemovedObjectParts);

            // The cached geometry is cloned only when it exists. Otherwise the clone keeps
            // whatever geometry state its constructor gave it.
            if (this.CachedGeometry != null)
                clone.SetGeometry(this.CachedGeometry.Clone());
            return clone;
        }

        /// <summary>
        /// Matches by ObjectPartID rather than by reference. The break leaves only the inner loop,
        /// so if two groups held the same ID, the later group in MaterialObjectPartGroups would be
        /// returned.
        /// </summary>
        public ObjectPartGroup GetMaterialObjectPartGroup(ObjectPart objectPart)
        {
            ObjectPartGroup materialGroup = null;
            foreach (ObjectPartGroup objectGroup in MaterialObjectPartGroups)
            {
                foreach (ObjectPart part in objectGroup.ObjectParts)
                {
                    if (objectPart.ObjectPartID == part.ObjectPartID)
                    {
                        materialGroup = objectGroup;
                        break;
                    }
                }
            }
            return materialGroup;
        }

        /// <summary>
        /// Looks for a different part (another ID) whose SaniMaterial is unmodified and whose
        /// Material equals the one given, then returns that part's group. As above, the last
        /// matching group wins. Returns null if there is none.
        /// </summary>
        public ObjectPartGroup GetMaterialObjectPartGroupWithEqualsMaterial(Material material, ObjectPart objectPart)
        {
            ObjectPartGroup materialGroup = null;
            foreach (ObjectPartGroup objectGroup in MaterialObjectPartGroups)
            {
                foreach (ObjectPart part in objectGroup.ObjectParts)
                {
                    if (!part.SaniMaterial.Modified && part.SaniMaterial.Material.Equals(material) && part.ObjectPartID != objectPart.ObjectPartID)
                    {
                        materialGroup = objectGroup;
                        break;
                    }
                }
            }
            return materialGroup;
        }


        /// <summary>
        /// Maps the box axes to object dimensions as used throughout this class: X is Width, Z is
        /// Height and Y is Thickness.
        /// </summary>
        private void CalculateBoudigBox(Object3D object3D)
        {
            BoundingBox boundingBox = object3D.CalculateBoundingBox();

            this.Width = boundingBox.SizeX;
            this.Height = boundingBox.SizeZ;
            this.Thickness = boundingBox.SizeY;
        }

        /// <summary>
        /// Prefers the built CachedGeometry when present. Otherwise it unions the bounding boxes of
        /// the raw part geometries.
        /// </summary>
        public BoundingBox CalculateBoundingBox()
        {
            if (this.CachedGeometry == null)
                return CalculateBoundingBox(ObjectParts);
            else
                return this.CachedGeometry.CalculateBoundingBox();
        }

        /// <summary>
        /// Dimensions are recomputed from the part geometries, not from CachedGeometry, so they
        /// reflect the scale even before the next build.
        /// </summary>
        public void Scale(float scaleX, float scaleY, float scaleZ)
        {
            Scale(ObjectParts, scaleX, scaleY, scaleZ);
            BoundingBox boundingBox = CalculateBoundingBox(ObjectParts);
            this.Width = boundingBox.SizeX;
            this.Height = boundingBox.SizeZ;
            this.Thickness = boundingBox.SizeY;
        }
        

        /// <summary>
        /// Calls Transfrom with zero translation and the three scale factors. Parts with no
        /// geometry are skipped.
        /// </summary>
        private static void Scale(List<ObjectPart> objectParts, float scaleX, float scaleY, float scaleZ)
        {
            foreach (ObjectPart part in objectParts)
            {
                IndexedFaceSet geometry = part.SaniGeometry.Geometry;
                if (geometry != null)
                    geometry.Transfrom(0, 0, 0, scaleX, scaleY, scaleZ);
            }
        }
        /// <summary>
        /// Translates first, then scales each axis. For example, point (1,2,3) with translate
        /// (1,0,0) and scale (2,1,1) gives (4,2,3).
        /// </summary>
        public Point3D TransfromPoint(Point3D point, float translateX, float translateY, float translateZ, float scaleX, float scaleY, float scaleZ)
        {
            return new Point3D(scaleX * (point.X + translateX), scaleY  * (point.Y + translateY), scaleZ * (point.Z + translateZ));
        }

        public void Flip(bool flipX, bool flipY, bool flipZ)
        {
            Flip(ObjectParts, flipX, flipY, flipZ);
        }
        public static void Flip(List<ObjectPart> objectParts, bool flipX, bool flipY, bool flipZ)
        {
            foreach (ObjectPart part in objectParts)
            {
                IndexedFaceSet geometry = part.SaniGeometry.Geometry;
                if (geometry != null)
                    geometry.Flip(flipX, flipY, flipZ);
            }
        }

        
        /// <summary>
        /// A null smoothAngle selects the parameterless RebuildNormals. A value passes the angle
        /// on.
        /// </summary>
        public void RecalculateNormals(double? smoothAngle = null)
        {
            RecalculateNormals(ObjectParts, smoothAngle);
        }

        public static void RecalculateNormals(List<ObjectPart> objectParts, double? smoothAngle = null)
        {
            foreach (ObjectPart part in objectParts)
            {
                IndexedFaceSet geometry = part.SaniGeometry.Geometry;
                if (geometry != null)
                {
                    if (!smoothAngle.HasValue)
                        geometry.RebuildNormals();
                    else
                        geometry.RebuildNormals(smoothAngle.Value);
                }
            }
        }

        /// <summary>
        /// Geometry and animation pivot positions are rotated by the same angle, so pivots stay in
        /// place relative to the parts they animate.
        /// </summary>
        public void RotateX(double angleX)
        {
            RotateX(ObjectParts, angleX);
            RotateAnimationGroups(angleX, 0, 0);
        }

        public void RotateY(double angleY)
        {
            RotateY(ObjectParts, angleY);
            RotateAnimationGroups(0, angleY, 0);
            
        }

        public void RotateZ(double angleZ)
        {
            RotateZ(ObjectParts, angleZ);
            RotateAnimationGroups(0, 0, angleZ);
        }

        public static void RotateX(List<ObjectPart> objectParts, double angleX)
        {
            foreach (ObjectPart part in objectParts)
            {
                RotateXYZ(part, angleX, 0, 0);
            }
        }
        public static void RotateY(List<ObjectPart> objectParts, double angleY)
        {
            foreach (ObjectPart part in objectParts)
            {
                RotateXYZ(part, 0, angleY, 0);
            }
        }
        public static void RotateZ(List<ObjectPart> objectParts, double angleZ)
        {
            foreach (ObjectPart part in objectParts)
            {
                RotateXYZ(part, 0, 0, angleZ);
            }
        }

        /// <summary>
        /// Builds a fresh matrix for each part from RotateX, RotateY and RotateZ, called in that
        /// order, with degrees converted to radians. A part with null geometry is left unchanged.
        /// </summary>
        public static void RotateXYZ(ObjectPart objectPart, double angleX, double angleY, double angleZ)
        {
            var transformMatrix = new Matrix4D();
            transformMatrix.RotateX(angleX * DegToRad);
            transformMatrix.RotateY(angleY * DegToRad);
            transformMatrix.RotateZ(angleZ * DegToRad);

            IndexedFaceSet geometry = objectPart.SaniGeometry.Geometry;
            if (geometry == null)
                return;

            geometry.ApplyTransform(transformMatrix);
        }
        /// <summary>
        /// Uses the same matrix construction as the ObjectPart overload, so a pivot rotated here
        /// moves exactly as the geometry does.
        /// </summary>
        public static Point3D RotateXYZ(Point3D point3D, double angleX, double angleY, double angleZ)
        {
            var transformMatrix = new Matrix4D();
            transformMatrix.RotateX(angleX * DegToRad);
            transformMatrix.RotateY(angleY * DegToRad);
            transformMatrix.RotateZ(angleZ * DegToRad);

            return transformMatrix.Transform(point3D);
        }
        public static void Translate(List<ObjectPart> objectParts, double x, double y, double z)
        {
            foreach (ObjectPart part in objectParts)
            {
                Translate(part, x, y, z);
            }
        }
        /// <summary>
        /// Applies a pure translation matrix in place. A part with null geometry is left unchanged.
        /// </summary>
        public static void Translate(ObjectPart objectPart, double x, double y, double z)
        {
            var transformMatrix = new Matrix4D();
            transformMatrix.Translate(x, y, z);

            IndexedFaceSet geometry = objectPart.SaniGeometry.Geometry;
            if (geometry == null)
                return;

            geometry.ApplyTransform(transformMatrix);
        }
        /// <summary>
        /// The current width comes from CachedGeometry, so geometry must have been built before
        /// this is called. Width is set to the requested value, and animation pivots are scaled by
        /// the same factors as the parts.
        /// </summary>
        public void ChangeWidth(double newSizeValue, bool keepProportions = false)
        {
            Vector3D scaleVector = ChangeObjectSize(ObjectParts, CachedGeometry.CalculateBoundingBox().SizeX, newSizeValue, Vector3D.OrtX, keepProportions);
            this.Width = newSizeValue;
            TransformAnimationGroups(scaleVector);
        }
        public void ChangeHeight(double newSizeValue, bool keepProportions = false)
        {
            Vector3D scaleVector = ChangeObjectSize(ObjectParts, CachedGeometry.CalculateBoundingBox().SizeZ, newSizeValue, Vector3D.OrtZ, keepProportions);
            this.Height = newSizeValue;
            TransformAnimationGroups(scaleVector);
        }
        public void ChangeThickness(double newSizeValue, bool keepProportions = false)
        {
            Vector3D scaleVector = ChangeObjectSize(ObjectParts, CachedGeometry.CalculateBoundingBox().SizeY, newSizeValue, Vector3D.OrtY, keepProportions);
            this.Thickness = newSizeValue;
            TransformAnimationGroups(scaleVector);
        }
        /// <summary>
        /// Scales each animation pivot about the origin with the vector from ChangeObjectSize.
        /// Groups without AnimationProperties are skipped.
        /// </summary>
        private void TransformAnimationGroups(Vector3D scaleVector)
        {
            foreach (ObjectPartGroup objectGroup in AnimationObjectPartGroups)
            {
                if (objectGroup.AnimationProperties != null)
                {
                    var pos = new Point3D(objectGroup.AnimationProperties.PosX, objectGroup.AnimationProperties.PosY, objectGroup.AnimationProperties.PosZ);
                    pos = TransfromPoint(pos, 0,0,0, (float)scaleVector.X, (float)scaleVector.Y, (float)scaleVector.Z);
                    
                    objectGroup.AnimationProperties.SetPosX(pos.X);
                    objectGroup.AnimationProperties.SetPosY(pos.Y);
                    objectGroup.AnimationProperties.SetPosZ(pos.Z);
                }
            }
        }

        /// <summary>
        /// Rotates each pivot with RotateXYZ using the same degrees as the geometry. Groups without
        /// AnimationProperties are skipped.
        /// </summary>
        private void RotateAnimationGroups(double angleX, double angleY, double angleZ)
        {
            foreach (ObjectPartGroup objectGroup in AnimationObjectPartGroups)
            {
                if (objectGroup.AnimationProperties != null)
                {
                    var pos = new Point3D(objectGroup.AnimationProperties.PosX, objectGroup.AnimationProperties.PosY, objectGroup.AnimationProperties.PosZ);
                    pos = RotateXYZ(pos, angleX, angleY, angleZ);
                    objectGroup.AnimationProperties.SetPosX(pos.X);
                    objectGroup.AnimationProperties.SetPosY(pos.Y);
                    objectGroup.AnimationProperties.SetPosZ(pos.Z);
                }
            }
        }
        /// <summary>
        /// Unlike the instance versions, this measures the current size from the part geometries.
        /// It discards the scale vector and changes neither animation pivots nor any dimension
        /// property.
        /// </summary>
        public static void ChangeWidth(List<ObjectPart> objectParts, double newSizeValue, bool keepProportions = false)
        {
            ChangeObjectSize(objectParts, CalculateBoundingBox(objectParts).SizeX, newSizeValue, Vector3D.OrtX, keepProportions);
        }
        public static void ChangeHeight(List<ObjectPart> objectParts, double newSizeValue, bool keepProportions = false)
        {
            ChangeObjectSize(objectParts, CalculateBoundingBox(objectParts).SizeZ, newSizeValue, Vector3D.OrtZ, keepProportions);
        }
        public static void ChangeThickness(List<ObjectPart> objectParts, double newSizeValue, bool keepProportions = false)
        {
            ChangeObjectSize(objectParts, CalculateBoundingBox(objectParts).SizeY, newSizeValue, Vector3D.OrtY, keepProportions);
        }
        /// <summary>
        /// The factor is new size divided by previous size, so with a previous size of 0 it becomes
        /// infinity or NaN instead of throwing. Example: previous 2, new 3 gives 1.5. Along X
        /// without proportions this yields (1,1,1) - (1,0,0) + (1.5,0,0) = (1.5,1,1). With
        /// keepProportions it yields (1.5,1.5,1.5).
        /// </summary>
        private static Vector3D ChangeObjectSize(List<ObjectPart> objectParts, double preiousSizeValue, double newSizeValue, Vector3D direction, bool keepProportions)
        {
            Vector3D scaleVector;
            double scale = System.Convert.ToDouble(newSizeValue) / preiousSizeValue;

            if (keepProportions)
            {
                //pieskalojam pēc visām asīm vienādi
                scaleVector = new global::Priteza.Geom3D.Vector3D(scale, scale, scale);
            }
            else
            {
                //pieskalojam objektu pēc noteiktas ass
                scaleVector = (new global::Priteza.Geom3D.Vector3D(1, 1, 1) - direction) + direction* scale;
            }
            
            //pieskalojam visus object3d un sakumlaku objektu parametrus
            Scale(objectParts, (float)scaleVector.X, (float)scaleVector.Y, (float)scaleVector.Z);
            // Returning the float-rounded values means callers scale pivots with exactly the
            // factors the geometry received.
            return new Vector3D((double)((float)scaleVector.X), (double)((float)scaleVector.Y), (double)((float)scaleVector.Z)); // kastos uz Float, lai pēc tam mērogošana atkal būtu precīza.
        }

        public void FlipFaces()
        {
            FlipFaces(ObjectParts);
        }

        public static void FlipFaces(List<ObjectPart> objectParts)
        {
            foreach (ObjectPart part in objectParts)
            {
                FlipFaces(part);
            }
        }

        /// <summary>
        /// Reverses face orientation in place. A part with null geometry is left unchanged.
        /// </summary>
        public static void FlipFaces(ObjectPart objectPart)
        {
            IndexedFaceSet geometry = objectPart.SaniGeometry.Geometry;
            if (geometry == null)
                return;

            geometry.FlipFaces();
        }

        /// <summary>
        /// Maps built 3D objects back to their parts through the Tag that BuildObject3D sets. A
        /// MaterialObejct3D gives at most its one tagged part. A group is walked recursively, and
        /// any other object type yields an empty list.
        /// </summary>
        public static List<ObjectPart> GetOpjectPartsFromObject3D(Object3D object3D)
        {
            List <ObjectPart> res = new List<ObjectPart>();
            MaterialObejct3D materialObject3D = object3D as MaterialObejct3D;
            if(materialObject3D != null)
            {
                ObjectPart objectPart = materialObject3D.Tag as ObjectPart;
                if(objectPart != null)
                    res.Add(objectPart);
                return res;
            }

            Object3DGroup object3DGroup = object3D as Object3DGroup;
            if (object3DGroup != null)
            {
                foreach (Object3D child in object3DGroup.Children)
                {
                    if (child is Object3DGroup)
                    {
                        List<ObjectPart> childObjectPart = GetOpjectPartsFromObject3D(child);
                        if(childObjectPart != null)
                            res.AddRange(childObjectPart);
                    }
                    else
                    {
                        // Non-group children are assumed to be MaterialObejct3D. A child of
                        // another type makes the cast null and the Tag access throws. Children
                        // whose Tag is not an ObjectPart are skipped.
                        ObjectPart objectPart = (child as MaterialObejct3D).Tag as ObjectPart;
                        if (objectPart != null)
                            res.Add(objectPart);
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Starts from an empty box and adds each part's box under the identity transform. Every
        /// part must have non-null geometry here, unlike in Scale or Flip. An empty list returns
        /// the default BoundingBox.
        /// </summary>
        public static BoundingBox CalculateBoundingBox(List<ObjectPart> objectParts)
        {
            BoundingBox boundingBox = new BoundingBox();
            foreach (ObjectPart part in objectParts)
            {
                BoundingBox partBB = part.SaniGeometry.Geometry.GetBoundingBox(IdentityTransform.Instance);
                
                boundingBox.Add(partBB);
            }
            return boundingBox;
        }

        public bool HasDoubleSide()
        {
            return HasDoubleSide(ObjectParts);
        }
        /// <summary>
        /// True only when all parts are double-sided, so an empty list counts as double-sided.
        /// </summary>
        public static bool HasDoubleSide(List<ObjectPart> objectParts)
        {
            foreach (ObjectPart part in objectParts)
            {
                if (!part.SaniGeometry.Geometry.IsDoubleSided)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// True only when all parts cast shadows; an empty list gives true.
        /// </summary>
        public static bool HasCastShadow(List<ObjectPart> objectParts)
        {
            foreach (ObjectPart part in objectParts)
            {
                if (!part.SaniGeometry.Geometry.CastShadow)
                    return false;
            }
            return true;
        }

        public void SetDoubleSide(bool value)
        {
            SetDoubleSide(ObjectParts, value);
        }
        /// <summary>
        /// Sets AllowDoubleSide on every part. The geometry is converted only when its current
        /// state differs from the requested one, so repeating a call does not convert twice.
        /// </summary>
        public static void SetDoubleSide(List<ObjectPart> objectParts, bool value)
        {
            foreach (ObjectPart part in objectParts)
            {
                part.SaniGeometry.Geometry.AllowDoubleSide = value;
                if (value == true && !part.SaniGeometry.Geometry.IsDoubleSided)
                    part.SaniGeometry.Geometry.MakeDoubleside();
                else if (value == false && part.SaniGeometry.Geometry.IsDoubleSided)
                    part.SaniGeometry.Geometry.UndoDoubleside();
            }
        }
        public void SetCastShadow(bool value)
        {
            SetCastShadow(ObjectParts, value);
        }
        public static void SetCastShadow(List<ObjectPart> objectParts, bool value)
        {
            foreach (ObjectPart part in objectParts)
            {
                part.SaniGeometry.Geometry.CastShadow = value;
            }
        }

        /// <summary>
        /// Passes false for both builder flags and then reads CachedGeometry, which the builder is
        /// expected to fill. Dimensions are measured from what is returned, including transformable
        /// parts when requested. The caller gets a clone rather than the cached instance.
        /// </summary>
        public override Object3D BuildGeometry(bool withTransformableParts = false)
        {
            SaniObject.Builder.BuildGeometry(this, false, false);
            Object3D retObj = this.CachedGeometry;
            if (withTransformableParts)
            {
                retObj = AddTransformableParts();
            }
            CalculateBoudigBox(retObj);
            return retObj.Clone();
        }


        /// <summary>
        /// Same as BuildGeometry except that it passes true as the builder's second argument.
        /// </summary>
        public Object3D BuildGeometryWithReferenceToObjectPart(bool withTransformableParts = false)
        {
            SaniObject.Builder.BuildGeometry(this, true, false);
            Object3D retObj = this.CachedGeometry;
            if (withTransformableParts)
            {
                retObj = AddTransformableParts();
            }
            CalculateBoudigBox(retObj);
            return retObj.Clone();
        }

        /// <summary>
        /// Puts the cached geometry itself, not a copy, and each cached transformable part's
        /// Object3D into a new group. Callers clone the result before handing it out.
        /// </summary>
        private Object3D AddTransformableParts()
        {
            Object3DGroup ret = new Object3DGroup();
            ret.Children.Add(this.CachedGeometry);
            foreach (TransformableObject3DPart part in CachedTransformableParts)
            {
                ret.Children.Add(part.Object3D);
            }
            return ret;
        }

        /// <summary>
        /// Tags each MaterialObejct3D with its part, and GetOpjectPartsFromObject3D reads that Tag
        /// to recover parts from the built objects.
        /// </summary>
        public static Object3D BuildObject3D(List<ObjectPart> objectParts)
        {
            Object3DGroup objectGroup = new Object3DGroup();
            foreach (ObjectPart part in objectParts)
            {
                MaterialObejct3D materialObject3D = new MaterialObejct3D(part.SaniMaterial.Material, part.SaniGeometry.Geometry);
                materialObject3D.Tag = part;
                objectGroup.Children.Add(materialObject3D);
            }
            return objectGroup.Clone();
        }
        /// <summary>
        /// BuildGeometry for export, additionaly build transform graphics objects
        /// </summary>
        /// <returns>"pieskalotais" exportejamais objekta ģeometrijas stāvoklis </returns>
        public Object3D BuildGeometryForExport()
        {
            // Part names are normalised to start with their ID before building, so exported
            // objects can be traced back to parts.
            AddPartIDToNameIfNeed();
            SaniObject.Builder.BuildGeometry(this, false, true);
            Object3DGroup returnObj = new Object3DGroup();
            returnObj.Children.Add(this.CachedGeometry); 

            foreach (TransformableObject3DPart part in CachedTransformableParts)
            {
                returnObj.Children.Add(part.Object3D);
            }
            return returnObj.Clone();
        }


        /// <summary>
        /// Ensures each name begins with its ObjectPartID and the separator. Any "_ID" inside the
        /// name is removed first. For ID 7: "Tap" becomes "7_Tap", and "7_Tap" stays as it is.
        /// "Tap_Left" does not parse, so it becomes "7_Tap_Left". "3_Tap_Left" has a numeric prefix
        /// other than 7, so it becomes "7_TapLeft".
        /// </summary>
        private void AddPartIDToNameIfNeed()
        {
            char separator = '_';
            foreach (ObjectPart part in ObjectParts)
            {
                part.Name = part.Name.Replace(separator.ToString() + part.ObjectPartID, "");
                string[] splitedName = part.Name.Split(separator);
                if(splitedName.Length <= 1) 
                    part.Name = part.ObjectPartID + separator.ToString() + part.Name;
                else
                {
                    uint firstPart;
                    bool parseFailed;
                    // On a failed parse TryParse leaves firstPart at 0. A part whose ID is 0
                    // therefore keeps a name with a non-numeric prefix unchanged.
                    parseFailed = !uint.TryParse(splitedName[0], out firstPart);
                    if (firstPart != part.ObjectPartID)
                    {
                        if (parseFailed)
                            part.Name = part.ObjectPartID + separator.ToString() + part.Name;
                        else
                        {
                            part.Name = part.ObjectPartID + separator.ToString();
                            
                            // The old numeric prefix is dropped, and the remaining pieces are
                            // joined without separators between them.
                            for (int i = 1; i < splitedName.Length; i++)
                            {
                                part.Name += splitedName[i];
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only parts whose material group has a non-zero VariationGroupID are recorded. Parts with
        /// no material group, or in group 0, are ignored. Each recorded part gets a new
        /// SaniMaterial with ID 0 wrapping the given material and flagged Modified, which
        /// overwrites any earlier entry for that part.
        /// </summary>
        public void NotedIfVariationMaterialModifiled(Material material, List<ObjectPart> objectParts)
        {
            foreach (ObjectPart p in objectParts)
            {
                var groupWithMtl = GetMaterialObjectPartGroup(p);
                if (groupWithMtl != null && groupWithMtl.VariationGroupID != 0)
                {
                    var newModifiedMaterial = new SaniMaterial(0, material);
                    newModifiedMaterial.Modified = true;
                    if(!this.ModifiedVariationMaterials.ContainsKey(p))
                        this.ModifiedVariationMaterials.Add(p, newModifiedMaterial);
                    else
                        this.ModifiedVariationMaterials[p] = newModifiedMaterial;
                }
            }

        }

    }
}
