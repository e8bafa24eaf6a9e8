using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.Drametro.Var;
using Priteza.Datamodel.Sani;
using Priteza.Framework.DB.Sani;
using Priteza.Geom3D.Objects3d;
using System;
using System.Collections;
using System.Collections.Generic;
using ConnectionPoint = Priteza.Datamodel.Sani.ConnectionPoint;

namespace SanitaryBrowser
{
    /// <summary>
    /// Turns the optional assemblies of the object into geometry variation groups in the database
    /// and links them to the saved object.
    /// </summary>
    internal class VariationConnector
    {
        /// <summary>
        /// Part connections must be built first. They attach each ConnectedPartData to its part
        /// group and default parts, which the variation pass reads.
        /// </summary>
        public static List<Priteza.Datamodel.Sani.InternalObjectConnection> BuildVariationConnections(SaniManufacturerDBManager dbManager, SaniSeries series, DrametroObject drametroObject, Priteza.Datamodel.Sani.SaniObject saniObject, ImportContext context)
        {
            Dictionary<Priteza.Datamodel.drametro.Geo.ConnectedPartData, Priteza.Datamodel.Sani.InternalObjectConnection> dictionary = VariationConnector.CreatePartConnections(dbManager, saniObject.ObjectID, drametroObject, context);
            return VariationConnector.CreateVariationConnections(dbManager, drametroObject, saniObject, dictionary, context);
        }

        private static List<Priteza.Datamodel.Sani.InternalObjectConnection> CreateVariationConnections(SaniManufacturerDBManager dbManager, DrametroObject drametroObject, Priteza.Datamodel.Sani.SaniObject saniObject, Dictionary<Priteza.Datamodel.drametro.Geo.ConnectedPartData, Priteza.Datamodel.Sani.InternalObjectConnection> partConnections, ImportContext context)
        {
            // The map is cleared only after CreatePartConnections has read it. Clearing it earlier
            // would leave no connections to build.
            context.PartsByConnection.Clear();
            List<Priteza.Datamodel.Sani.InternalObjectConnection> list = new List<Priteza.Datamodel.Sani.InternalObjectConnection>();
            Dictionary<VariationProperty, List<ObjectPartGroup>> dictionary = new Dictionary<VariationProperty, List<ObjectPartGroup>>();
            Dictionary<VariationProperty, ObjectPartGroup> dictionary2 = new Dictionary<VariationProperty, ObjectPartGroup>();
            // Each optional assembly item is visited once. An item that is already selected or is
            // the default keeps the current build. Any other item is selected and the variations
            // are recalculated before rebuilding.
            foreach (KeyValuePair<string, VariationPropertyItemMap> keyValuePair in context.PropertyItemMapsByName)
            {
                foreach (DictionaryEntry entry in keyValuePair.Value)
                {
                    OptionalBaugruppeVariationItem vp = entry.Value as OptionalBaugruppeVariationItem;
                    if (vp == null)
                    {
                        continue;
                    }

                    VariationProperty variationProperty = vp.VariationProperty;
                    bool flag = false;
                    // The flag is set only when the item is not already selected and is the
                    // default. In that case the parts saved by the first import are reused instead
                    // of being extracted again.
                    if (vp != null && vp != drametroObject.SelectedProperties[variationProperty])
                    {
                        if (variationProperty.Values.Default == vp)
                        {
                            flag = true;
                        }
                        else
                        {
                            drametroObject.SelectedProperties[variationProperty] = vp;
                            drametroObject.CalculateAllVariations();
                        }
                    }

                    // Collects the existing connections that belong to this property, or to a
                    // property reachable through its Secondary chain. If there are none, this item
                    // creates no group.
                    List<Priteza.Datamodel.drametro.Geo.ConnectedPartData> list2 = new List<Priteza.Datamodel.drametro.Geo.ConnectedPartData>();
                    foreach (KeyValuePair<Priteza.Datamodel.drametro.Geo.ConnectedPartData, Priteza.Datamodel.Sani.InternalObjectConnection> keyValuePair2 in partConnections)
                    {
                        if (keyValuePair2.Key.VariationPropertyItem != null && VariationConnector.IsSameProperty(keyValuePair2.Key.VariationPropertyItem.VariationProperty, variationProperty))
                        {
                            list2.Add(keyValuePair2.Key);
                        }
                    }

                    if (list2.Count != 0)
                    {
                        // The connected parts are cleared before the rebuild, so the list
                        // afterwards reflects only the current selection.
                        drametroObject.ConnectedParts.Clear();
                        drametroObject.Build(true);
                        if (drametroObject.ConnectedParts.Count != 0)
                        {
                            List<Priteza.Datamodel.Sani.ObjectPart> list3 = new List<Priteza.Datamodel.Sani.ObjectPart>();
                            if (!flag)
                            {
                                foreach (Priteza.Datamodel.drametro.Geo.ConnectedPartData connectedPartData in drametroObject.ConnectedParts)
                                {
                                    if (connectedPartData.VariationPropertyItem != null && VariationConnector.IsSameProperty(connectedPartData.VariationPropertyItem.VariationProperty, variationProperty))
                                    {
                                        // Each variant's geometry is saved as new parts. Those
                                        // parts are added to any matching SimilarParts group, so
                                        // the group also covers the variant parts.
                                        List<Priteza.Datamodel.Sani.ObjectPart> list4 = PartExtractor.ExtractParts(dbManager, saniObject.ObjectID, connectedPartData.Variationobject3D as Object3DGroup, context);
                                        foreach (Priteza.Datamodel.drametro.Geo.ConnectedPartData connectedPartData2 in list2)
                                        {
                                            // This test repeats the one on the enclosing if, so it
                                            // is always true here.
                                            if (VariationConnector.IsSameProperty(connectedPartData.VariationPropertyItem.VariationProperty, variationProperty))
                                            {
                                                // When both sides have a socket, parts are added
                                                // only where the sockets lie within 50 units on
                                                // every axis. When either socket is missing, the
                                                // group gets the parts without the position check.
                                                if (connectedPartData2.Socket != null && connectedPartData.Socket != null)
                                                {
                                                    if (VariationConnector.IsNearSocket(connectedPartData2.Socket, connectedPartData.Socket) && connectedPartData2.ObjectPartGroupForConnect != null && connectedPartData2.ObjectPartGroupForConnect.Type == ObjectPartGroupTypes.Material)
                                                    {
                                                        connectedPartData2.ObjectPartGroupForConnect.ObjectParts.AddRange(list4);
                                                        dbManager.UpdateObjectPartGroup(connectedPartData2.ObjectPartGroupForConnect);
                                                    }
                                                }
                                                else if (connectedPartData2.ObjectPartGroupForConnect != null && connectedPartData2.ObjectPartGroupForConnect.Type == ObjectPartGroupTypes.Material)
                                                {
                                                    connectedPartData2.ObjectPartGroupForConnect.ObjectParts.AddRange(list4);
                                                    dbManager.UpdateObjectPartGroup(connectedPartData2.ObjectPartGroupForConnect);
                                                }
                                            }
                                        }

                                        list3.AddRange(list4);
                                    }
                                }
                            }
                            else
                            {
                                foreach (Priteza.Datamodel.drametro.Geo.ConnectedPartData connectedPartData3 in list2)
                                {
                                    if (VariationConnector.IsSameProperty(connectedPartData3.VariationPropertyItem.VariationProperty, variationProperty))
                                    {
                                        // For the default item, the parts saved by the first
                                        // import become the content of the group.
                                        list3.AddRange(connectedPartData3.DefaultObjectParts);
                                    }
                                }
                            }

                            ObjectPartGroup objectPartGroup = new ObjectPartGroup(0U, ObjectPartGroupTypes.Variation, saniObject.ObjectID);
                            objectPartGroup.Name = vp.Description;
                            objectPartGroup.ObjectParts.AddRange(list3);
                            // More than one connected part after the build marks the group as
                            // holding similar parts.
                            if (drametroObject.ConnectedParts.Count > 1)
                            {
                                objectPartGroup.SimilarParts = true;
                            }

                            // The group must be inserted first, because the default check below
                            // compares ObjectPartGroupIDs that the insert assigns.
                            dbManager.InsertObjectPartGroup(objectPartGroup);
                            if (dictionary.ContainsKey(variationProperty))
                            {
                                dictionary[variationProperty].Add(objectPartGroup);
                            }
                            else
                            {
                                List<ObjectPartGroup> list5 = new List<ObjectPartGroup>();
                                list5.Add(objectPartGroup);
                                dictionary.Add(variationProperty, list5);
                            }

                            // Only the first default group for each property is kept as its
                            // default.
                            if (flag && !dictionary2.ContainsKey(variationProperty))
                            {
                                dictionary2.Add(variationProperty, objectPartGroup);
                            }
                        }
                    }
                }
            }

            // Each property becomes one variation group with one item for each part group, and
            // then one VariationObject connection to the object.
            foreach (KeyValuePair<VariationProperty, List<ObjectPartGroup>> keyValuePair3 in dictionary)
            {
                GeometryObjectPartGroupVariationGroup geometryObjectPartGroupVariationGroup = new GeometryObjectPartGroupVariationGroup(0U, keyValuePair3.Key.Description);
                foreach (ObjectPartGroup objectPartGroup2 in keyValuePair3.Value)
                {
                    GeometryObjectPartGroupVariationItem geometryObjectPartGroupVariationItem = new GeometryObjectPartGroupVariationItem(0U, objectPartGroup2.Name, objectPartGroup2.ObjectPartGroupID);
                    geometryObjectPartGroupVariationGroup.GeometryVariations.Add(geometryObjectPartGroupVariationItem);
                    dbManager.InsertGeometryVariationItem(geometryObjectPartGroupVariationItem);
                    // A property with no default group keeps the group's initial
                    // DefaultVariationID.
                    if (dictionary2.ContainsKey(keyValuePair3.Key) && dictionary2[keyValuePair3.Key].ObjectPartGroupID == objectPartGroup2.ObjectPartGroupID)
                    {
                        geometryObjectPartGroupVariationGroup.DefaultVariationID = geometryObjectPartGroupVariationItem.VariationID;
                    }
                }

                // The group is inserted after its items, so the items already carry their
                // VariationIDs when the group is saved.
                dbManager.InsertGeometryVariationGroup(geometryObjectPartGroupVariationGroup);
                Priteza.Datamodel.Sani.InternalObjectConnection internalObjectConnection = new Priteza.Datamodel.Sani.InternalObjectConnection(0U, InternalObjectConnectionTypes.GeometryVariationGroup, null, 0U, geometryObjectPartGroupVariationGroup.VariationGroupID, saniObject.ObjectID);
                dbManager.InsertInternalObjectConnection(internalObjectConnection);
                list.Add(internalObjectConnection);
            }

            return list;
        }

        /// <summary>
        /// Compares versions. The second property's Secondary chain is followed recursively until a
        /// match is found or the chain ends, so the check is not symmetric.
        /// </summary>
        private static bool IsSameProperty(Priteza.Datamodel.Drametro.Var.VariationProperty property, Priteza.Datamodel.Drametro.Var.VariationProperty other)
        {
            if (property.Version == other.Version)
            {
                return true;
            }

            return other.Secondary != null && VariationConnector.IsSameProperty(property, other.Secondary);
        }

        /// <summary>
        /// Two points count as near when every axis differs by less than 50. For example, offsets
        /// of 49, 0 and 0 are near, while an offset of 50 on any axis is not.
        /// </summary>
        private static bool IsNearSocket(Priteza.Datamodel.Drametro.Geo.Punkt point, Priteza.Datamodel.Drametro.Geo.Punkt other)
        {
            if (point.Location == other.Location)
            {
                return true;
            }

            double num = Math.Abs(point.Location.X - other.Location.X);
            double num2 = Math.Abs(point.Location.Y - other.Location.Y);
            double num3 = Math.Abs(point.Location.Z - other.Location.Z);
            double num4 = 50.0;
            return num < num4 && num2 < num4 && num3 < num4;
        }

        /// <summary>
        /// Builds a PartConnection for each entry in PartsByConnection. As a side effect, each
        /// ConnectedPartData gets its part group and default parts, which
        /// CreateVariationConnections reads later. The connection point is always null.
        /// </summary>
        private static Dictionary<Priteza.Datamodel.drametro.Geo.ConnectedPartData, Priteza.Datamodel.Sani.InternalObjectConnection> CreatePartConnections(SaniManufacturerDBManager dbManager, uint objectId, DrametroObject drametroObject, ImportContext context)
        {
            Dictionary<Priteza.Datamodel.drametro.Geo.ConnectedPartData, Priteza.Datamodel.Sani.InternalObjectConnection> dictionary = new Dictionary<Priteza.Datamodel.drametro.Geo.ConnectedPartData, Priteza.Datamodel.Sani.InternalObjectConnection>();
            foreach (KeyValuePair<Priteza.Datamodel.drametro.Geo.ConnectedPartData, List<Priteza.Datamodel.Sani.ObjectPart>> keyValuePair in context.PartsByConnection)
            {
                Priteza.Datamodel.drametro.Geo.ConnectedPartData key = keyValuePair.Key;
                ConnectionPoint connectionPoint = null;
                ObjectPartGroup objectPartGroup = VariationConnector.FindPartGroup(dbManager, objectId, keyValuePair.Value);
                // Zero is used as the group ID when none of the parts belong to a stored group.
                uint num = 0U;
                if (objectPartGroup != null)
                {
                    num = objectPartGroup.ObjectPartGroupID;
                }

                key.ObjectPartGroupForConnect = objectPartGroup;
                key.DefaultObjectParts = keyValuePair.Value;
                Priteza.Datamodel.Sani.InternalObjectConnection internalObjectConnection = new Priteza.Datamodel.Sani.InternalObjectConnection(0U, InternalObjectConnectionTypes.ObjectPartGroup, connectionPoint, num, 0U, objectId);
                // Add throws if the same ConnectedPartData appears twice, but the source is a
                // dictionary, so each key appears once.
                dictionary.Add(key, internalObjectConnection);
            }

            return dictionary;
        }

        /// <summary>
        /// Returns the first stored group that shares any part ID with the given parts.
        /// SimilarParts groups are searched before Identical groups. Returns null when nothing
        /// matches or the list is empty.
        /// </summary>
        private static ObjectPartGroup FindPartGroup(SaniManufacturerDBManager dbManager, uint objectId, List<Priteza.Datamodel.Sani.ObjectPart> parts)
        {
            foreach (ObjectPartGroup objectPartGroup in dbManager.GetObjectPartGroups(objectId, ObjectPartGroupTypes.Material))
            {
                foreach (Priteza.Datamodel.Sani.ObjectPart objectPart in objectPartGroup.ObjectParts)
                {
                    foreach (Priteza.Datamodel.Sani.ObjectPart objectPart2 in parts)
                    {
                        if (objectPart.ObjectPartID == objectPart2.ObjectPartID)
                        {
                            return objectPartGroup;
                        }
                    }
                }
            }

            foreach (ObjectPartGroup objectPartGroup2 in dbManager.GetObjectPartGroups(objectId, ObjectPartGroupTypes.Animation))
            {
                foreach (Priteza.Datamodel.Sani.ObjectPart objectPart3 in objectPartGroup2.ObjectParts)
                {
                    foreach (Priteza.Datamodel.Sani.ObjectPart objectPart4 in parts)
                    {
                        if (objectPart3.ObjectPartID == objectPart4.ObjectPartID)
                        {
                            return objectPartGroup2;
                        }
                    }
                }
            }

            return null;
        }
    }
}
