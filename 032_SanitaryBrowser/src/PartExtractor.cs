/*
 * Walks a 3D group tree depth first and turns each material-bearing leaf into a stored geometry
 * and object part, naming it from its tag, resolving its material and indexing it by tag in the
 * import context. The overload with optional arguments returns only parts found under groups
 * tagged with connection data, and it records those parts per connection in the context. The
 * four-argument overload returns every part and leaves the connection map alone. A call with
 * exactly four arguments binds to the second overload, because C# prefers the candidate that needs
 * no default values.
 */
using Priteza.Datamodel.drametro.Geo;
using Priteza.Datamodel.Sani;
using Priteza.Framework.DB.Sani;
using Priteza.Geom3D.Objects3d;
using System.Collections.Generic;

namespace SanitaryBrowser
{
    public class PartExtractor
    {
        /// <summary>
        /// The collect flag is inherited: once a group tagged with connection data is reached, the
        /// flag is true for that group and every descendant. Parts outside such groups are still
        /// stored and indexed but not returned. When allParts is given, it receives every part
        /// whatever the flag says.
        /// </summary>
        public static List<Priteza.Datamodel.Sani.ObjectPart> ExtractParts(SaniManufacturerDBManager dbManager, uint objectId, Object3DGroup group, ImportContext context, List<Priteza.Datamodel.Sani.ObjectPart> allParts = null, bool collect = false)
        {
            List<Priteza.Datamodel.Sani.ObjectPart> parts = new List<Priteza.Datamodel.Sani.ObjectPart>();
            if (group.Tag is ConnectedPartData)
            {
                collect = true;
            }

            foreach (Object3D object3D in group.Children)
            {
                Object3DGroup object3DGroup = object3D as Object3DGroup;
                if (object3DGroup != null)
                {
                    List<Priteza.Datamodel.Sani.ObjectPart> childParts = PartExtractor.ExtractParts(dbManager, objectId, object3DGroup, context, allParts, collect);
                    if (childParts != null)
                    {
                        parts.AddRange(childParts);
                    }
                }
                else
                {
                    MaterialObejct3D materialObejct3D = object3D as MaterialObejct3D;
                    if (materialObejct3D != null)
                    {
                        string partName = materialObejct3D.Tag as string;
                        SaniGeometry saniGeometry = new SaniGeometry(0U, materialObejct3D.Geometry as IndexedFaceSet);
                        // The fallback name below reads the geometry ID after this insert, so an
                        // untagged part whose geometry ends up with ID 42 is named Part42.
                        saniGeometry.GeometryLocationTypeID = SaniDBInfo.GetDefaultGeometryLocationTypeID(dbManager.DBInfo);
                        dbManager.InsertGeometry(saniGeometry);
                        SaniMaterial saniMaterial = SanitaryMaterialResolver.ResolveSaniMaterial(dbManager, materialObejct3D.Material, context);
                        if (string.IsNullOrEmpty(partName))
                        {
                            partName = "Part" + saniGeometry.GeometryID;
                        }

                        Priteza.Datamodel.Sani.ObjectPart objectPart = new Priteza.Datamodel.Sani.ObjectPart(0U, partName, objectId, saniGeometry, saniMaterial);
                        dbManager.InsertObjectPart(objectPart);
                        if (allParts != null)
                        {
                            allParts.Add(objectPart);
                        }

                        if (collect)
                        {
                            parts.Add(objectPart);
                        }

                        // The raw tag is used here, not the fallback name, so untagged parts are
                        // not indexed by tag.
                        PartExtractor.AddPartByTag(materialObejct3D.Tag as string, objectPart, context);
                    }
                }
            }

            // Parts of nested connected groups have already been merged into this list, so an
            // outer connection's entry also holds its inner connections' parts. A connection key
            // that is seen again has its parts appended rather than replacing the earlier list.
            if (group.Tag is ConnectedPartData)
            {
                ConnectedPartData connectedPartData = (ConnectedPartData)group.Tag;
                if (context.PartsByConnection.ContainsKey(connectedPartData))
                {
                    context.PartsByConnection[connectedPartData].AddRange(parts);
                }
                else
                {
                    context.PartsByConnection.Add(connectedPartData, parts);
                }
            }

            return parts;
        }

        /// <summary>
        /// Null tags, including tags that are not strings, are skipped; otherwise the part is
        /// appended to the tag's list, which is created on first use.
        /// </summary>
        private static void AddPartByTag(string tag, Priteza.Datamodel.Sani.ObjectPart part, ImportContext context)
        {
            if (tag == null)
            {
                return;
            }

            if (context.PartsByTag.ContainsKey(tag))
            {
                context.PartsByTag[tag].Add(part);
                return;
            }

            List<Priteza.Datamodel.Sani.ObjectPart> tagParts = new List<Priteza.Datamodel.Sani.ObjectPart>();
            tagParts.Add(part);
            context.PartsByTag.Add(tag, tagParts);
        }

        /// <summary>
        /// Used for rebuilt variant geometry: every leaf part is returned, and neither the
        /// connection map nor an all-parts list is touched.
        /// </summary>
        public static List<Priteza.Datamodel.Sani.ObjectPart> ExtractParts(SaniManufacturerDBManager dbManager, uint objectId, Object3DGroup group, ImportContext context)
        {
            List<Priteza.Datamodel.Sani.ObjectPart> parts = new List<Priteza.Datamodel.Sani.ObjectPart>();
            foreach (Object3D object3D in group.Children)
            {
                Object3DGroup object3DGroup = object3D as Object3DGroup;
                if (object3DGroup != null)
                {
                    List<Priteza.Datamodel.Sani.ObjectPart> childParts = PartExtractor.ExtractParts(dbManager, objectId, object3DGroup, context);
                    parts.AddRange(childParts);
                }
                else
                {
                    MaterialObejct3D materialObejct3D = object3D as MaterialObejct3D;
                    if (materialObejct3D != null)
                    {
                        string partName = materialObejct3D.Tag as string;
                        SaniGeometry saniGeometry = new SaniGeometry(0U, materialObejct3D.Geometry as IndexedFaceSet);
                        saniGeometry.GeometryLocationTypeID = SaniDBInfo.GetDefaultGeometryLocationTypeID(dbManager.DBInfo);
                        dbManager.InsertGeometry(saniGeometry);
                        SaniMaterial saniMaterial = SanitaryMaterialResolver.ResolveSaniMaterial(dbManager, materialObejct3D.Material, context);
                        if (string.IsNullOrEmpty(partName))
                        {
                            partName = "Part" + saniGeometry.GeometryID;
                        }

                        Priteza.Datamodel.Sani.ObjectPart objectPart = new Priteza.Datamodel.Sani.ObjectPart(0U, partName, objectId, saniGeometry, saniMaterial);
                        dbManager.InsertObjectPart(objectPart);
                        parts.Add(objectPart);
                        PartExtractor.AddPartByTag(materialObejct3D.Tag as string, objectPart, context);
                    }
                }
            }

            return parts;
        }
    }
}
