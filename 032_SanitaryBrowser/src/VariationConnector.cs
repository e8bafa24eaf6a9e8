/*
 * Turns the variation items of an object into stored geometry variation groups. First it matches
 * each connection recorded during part extraction to the existing material or animation part group
 * that shares a part, and stores that group and the original parts on the connection record. Next
 * it selects each item in turn on the source object, rebuilds the object, extracts the parts of
 * the matching rebuilt connections, adds them to the matching material groups, and wraps each
 * item's parts in a variation part group. Finally it creates one variation group and one internal
 * connection per property and returns those connections. The part connection map must be built
 * before the second step clears the context's connection map.
 */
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
    internal class VariationConnector
    {
        /// <summary>
        /// Only the variation-group connections are returned; from the part connection map, the
        /// second step uses just its keys and the data stored on them.
        /// </summary>
        public static List<Priteza.Datamodel.Sani.InternalObjectConnection> BuildVariationConnections(SaniManufacturerDBManager dbManager, SaniSeries series, DrametroObject drametroObject, Priteza.Datamodel.Sani.SaniObject saniObject, ImportContext context)
        {
            Dictionary<Priteza.Datamodel.drametro.Geo.ConnectedPartData, Priteza.Datamodel.Sani.InternalObjectConnection> partConnections = VariationConnector.CreatePartConnections(dbManager, saniObject.ObjectID, drametroObject, context);
            return VariationConnector.CreateVariationConnections(dbManager, drametroObject, saniObject, partConnections, context);
        }

        private static List<Priteza.Datamodel.Sani.InternalObjectConnection> CreateVariationConnections(SaniManufacturerDBManager dbManager, DrametroObject drametroObject, Priteza.Datamodel.Sani.SaniObject saniObject, Dictionary<Priteza.Datamodel.drametro.Geo.ConnectedPartData, Priteza.Datamodel.Sani.InternalObjectConnection> partConnections, ImportContext context)
        {
            // Cleared before the extraction below, and nothing in this method refills it, because
            // the four-argument extraction leaves it alone.
            context.PartsByConnection.Clear();
            List<Priteza.Datamodel.Sani.InternalObjectConnection> connections = new List<Priteza.Datamodel.Sani.InternalObjectConnection>();
            // Per property, these hold every variation part group built and the group of the
            // property's default item, which becomes the default variation.
            Dictionary<VariationProperty, List<ObjectPartGroup>> groupsByProperty = new Dictionary<VariationProperty, List<ObjectPartGroup>>();
            Dictionary<VariationProperty, ObjectPartGroup> defaultGroupByProperty = new Dictionary<VariationProperty, ObjectPartGroup>();
            foreach (KeyValuePair<string, VariationPropertyItemMap> keyValuePair in context.PropertyItemMapsByName)
            {
                foreach (DictionaryEntry entry in keyValuePair.Value)
                {
                    // Only OptionalBaugruppeVariationItem entries are processed; entries of any
                    // other type are skipped.
                    OptionalBaugruppeVariationItem vp = entry.Value as OptionalBaugruppeVariationItem;
                    if (vp == null)
                    {
                        continue;
                    }

                    VariationProperty variationProperty = vp.VariationProperty;
                    bool isDefaultItem = false;
                    // If the item differs from the current selection, a default item is marked and
                    // left unselected so its original parts are reused. Any other item is selected
                    // and all variations are recalculated. An item that is already selected stays
                    // unmarked even if it is the default, so its geometry is extracted anew.
                    // Selections are not restored after the loop.
                    if (vp != null && vp != drametroObject.SelectedProperties[variationProperty])
                    {
                        if (variationProperty.Values.Default == vp)
                        {
                            isDefaultItem = true;
                        }
                        else
                        {
                            drametroObject.SelectedProperties[variationProperty] = vp;
                            drametroObject.CalculateAllVariations();
                        }
                    }

                    // Collects the connections recorded during the first import whose item belongs
                    // to this property; if there are none, the item produces no group.
                    List<Priteza.Datamodel.drametro.Geo.ConnectedPartData> propertyConnections = new List<Priteza.Datamodel.drametro.Geo.ConnectedPartData>();
                    foreach (KeyValuePair<Priteza.Datamodel.drametro.Geo.ConnectedPartData, Priteza.Datamodel.Sani.InternalObjectConnection> partConnection in partConnections)
                    {
                        if (partConnection.Key.VariationPropertyItem != null && VariationConnector.IsSameProperty(partConnection.Key.VariationPropertyItem.VariationProperty, variationProperty))
                        {
                            propertyConnections.Add(partConnection.Key);
                        }
                    }

                    if (propertyConnections.Count != 0)
                    {
                        // Cleared and rebuilt so ConnectedParts reflects the selection just made;
                        // if the rebuild yields no connected parts, no group is created.
                        drametroObject.ConnectedParts.Clear();
                        drametroObject.Build(true);
                        if (drametroObject.ConnectedParts.Count != 0)
                        {
                            List<Priteza.Datamodel.Sani.ObjectPart> groupParts = new List<Priteza.Datamodel.Sani.ObjectPart>();
                            if (!isDefaultItem)
                            {
                                foreach (Priteza.Datamodel.drametro.Geo.ConnectedPartData connectedPartData in drametroObject.ConnectedParts)
                                {
                                    if (connectedPartData.VariationPropertyItem != null && VariationConnector.IsSameProperty(connectedPartData.VariationPropertyItem.VariationProperty, variationProperty))
                                    {
                                        // Each rebuilt connection of this property yields newly
                                        // stored parts. These join the variation group and, below,
                                        // the material groups of the matching original
                                        // connections.
                                        List<Priteza.Datamodel.Sani.ObjectPart> variantParts = PartExtractor.ExtractParts(dbManager, saniObject.ObjectID, connectedPartData.Variationobject3D as Object3DGroup, context);
                                        foreach (Priteza.Datamodel.drametro.Geo.ConnectedPartData propertyConnection in propertyConnections)
                                        {
                                            if (VariationConnector.IsSameProperty(connectedPartData.VariationPropertyItem.VariationProperty, variationProperty))
                                            {
                                                // With both sockets present, the parts go only to
                                                // connections whose socket lies near the rebuilt
                                                // one. If either socket is missing, they go to every
                                                // material group of the property's connections.
                                                // Animation groups found for a connection never
                                                // receive them.
                                                if (propertyConnection.Socket != null && connectedPartData.Socket != null)
                                                {
                                                    if (VariationConnector.IsNearSocket(propertyConnection.Socket, connectedPartData.Socket) && propertyConnection.ObjectPartGroupForConnect != null && propertyConnection.ObjectPartGroupForConnect.Type == ObjectPartGroupTypes.Material)
                                                    {
                                                        propertyConnection.ObjectPartGroupForConnect.ObjectParts.AddRange(variantParts);
                                                        dbManager.UpdateObjectPartGroup(propertyConnection.ObjectPartGroupForConnect);
                                                    }
                                                }
                                                else if (propertyConnection.ObjectPartGroupForConnect != null && propertyConnection.ObjectPartGroupForConnect.Type == ObjectPartGroupTypes.Material)
                                                {
                                                    propertyConnection.ObjectPartGroupForConnect.ObjectParts.AddRange(variantParts);
                                                    dbManager.UpdateObjectPartGroup(propertyConnection.ObjectPartGroupForConnect);
                                                }
                                            }
                                        }

                                        groupParts.AddRange(variantParts);
                                    }
                                }
                            }
                            else
                            {
                                foreach (Priteza.Datamodel.drametro.Geo.ConnectedPartData propertyConnection in propertyConnections)
                                {
                                    // The default item reuses the parts saved on each original
                                    // connection, so no new geometry is stored; the filter above
                                    // guarantees VariationPropertyItem is non-null here.
                                    if (VariationConnector.IsSameProperty(propertyConnection.VariationPropertyItem.VariationProperty, variationProperty))
                                    {
                                        groupParts.AddRange(propertyConnection.DefaultObjectParts);
                                    }
                                }
                            }

                            ObjectPartGroup objectPartGroup = new ObjectPartGroup(0U, ObjectPartGroupTypes.Variation, saniObject.ObjectID);
                            objectPartGroup.Name = vp.Description;
                            objectPartGroup.ObjectParts.AddRange(groupParts);
                            // SimilarParts is set when the rebuild produced more than one
                            // connected part, counting those of every property, not just this one.
                            if (drametroObject.ConnectedParts.Count > 1)
                            {
                                objectPartGroup.SimilarParts = true;
                            }

                            dbManager.InsertObjectPartGroup(objectPartGroup);
                            if (groupsByProperty.ContainsKey(variationProperty))
                            {
                                groupsByProperty[variationProperty].Add(objectPartGroup);
                            }
                            else
                            {
                                List<ObjectPartGroup> groups = new List<ObjectPartGroup>();
                                groups.Add(objectPartGroup);
                                groupsByProperty.Add(variationProperty, groups);
                            }

                            // Only the first default group seen for a property is kept.
                            if (isDefaultItem && !defaultGroupByProperty.ContainsKey(variationProperty))
                            {
                                defaultGroupByProperty.Add(variationProperty, objectPartGroup);
                            }
                        }
                    }
                }
            }

            foreach (KeyValuePair<VariationProperty, List<ObjectPartGroup>> propertyGroups in groupsByProperty)
            {
                // Builds one variation group per property that produced at least one part group,
                // named by the property's description.
                GeometryObjectPartGroupVariationGroup geometryObjectPartGroupVariationGroup = new GeometryObjectPartGroupVariationGroup(0U, propertyGroups.Key.Description);
                foreach (ObjectPartGroup partGroup in propertyGroups.Value)
                {
                    GeometryObjectPartGroupVariationItem geometryObjectPartGroupVariationItem = new GeometryObjectPartGroupVariationItem(0U, partGroup.Name, partGroup.ObjectPartGroupID);
                    geometryObjectPartGroupVariationGroup.GeometryVariations.Add(geometryObjectPartGroupVariationItem);
                    // The default is taken from the item's VariationID as read after this insert,
                    // and the group is inserted only after all its items. If no default group was
                    // recorded, DefaultVariationID keeps the value the constructor gave it.
                    dbManager.InsertGeometryVariationItem(geometryObjectPartGroupVariationItem);
                    if (defaultGroupByProperty.ContainsKey(propertyGroups.Key) && defaultGroupByProperty[propertyGroups.Key].ObjectPartGroupID == partGroup.ObjectPartGroupID)
                    {
                        geometryObjectPartGroupVariationGroup.DefaultVariationID = geometryObjectPartGroupVariationItem.VariationID;
                    }
                }

                dbManager.InsertGeometryVariationGroup(geometryObjectPartGroupVariationGroup);
                // The connection refers to the variation group by the ID read after its insert and
                // carries no connection point or part group.
                Priteza.Datamodel.Sani.InternalObjectConnection internalObjectConnection = new Priteza.Datamodel.Sani.InternalObjectConnection(0U, InternalObjectConnectionTypes.GeometryVariationGroup, null, 0U, geometryObjectPartGroupVariationGroup.VariationGroupID, saniObject.ObjectID);
                dbManager.InsertInternalObjectConnection(internalObjectConnection);
                connections.Add(internalObjectConnection);
            }

            return connections;
        }

        /// <summary>
        /// Compares by Version, not by reference, and walks only the second argument's Secondary
        /// chain, so the check is not symmetric. A version-3 property matches a version-5 one whose
        /// Secondary has version 3, but that version-5 property does not match a version-3 property
        /// that has no Secondary.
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
        /// Exactly equal locations match at once; otherwise each axis must differ by strictly less
        /// than 50, a box test rather than a distance. For example, (0,0,0) and (49,49,49) are
        /// near, while (0,0,0) and (50,0,0) are not.
        /// </summary>
        private static bool IsNearSocket(Priteza.Datamodel.Drametro.Geo.Punkt point, Priteza.Datamodel.Drametro.Geo.Punkt other)
        {
            if (point.Location == other.Location)
            {
                return true;
            }

            double distanceX = Math.Abs(point.Location.X - other.Location.X);
            double distanceY = Math.Abs(point.Location.Y - other.Location.Y);
            double distanceZ = Math.Abs(point.Location.Z - other.Location.Z);
            double maxDistance = 50.0;
            return distanceX < maxDistance && distanceY < maxDistance && distanceZ < maxDistance;
        }

        /// <summary>
        /// For every connection recorded in the context, stores the found part group, or null, and
        /// the originally extracted parts on the connection record itself, where the variation step
        /// later reads them. The connection built per record has no connection point, uses part
        /// group ID 0 when no group was found, and is not inserted here.
        /// </summary>
        private static Dictionary<Priteza.Datamodel.drametro.Geo.ConnectedPartData, Priteza.Datamodel.Sani.InternalObjectConnection> CreatePartConnections(SaniManufacturerDBManager dbManager, uint objectId, DrametroObject drametroObject, ImportContext context)
        {
            Dictionary<Priteza.Datamodel.drametro.Geo.ConnectedPartData, Priteza.Datamodel.Sani.InternalObjectConnection> connections = new Dictionary<Priteza.Datamodel.drametro.Geo.ConnectedPartData, Priteza.Datamodel.Sani.InternalObjectConnection>();
            foreach (KeyValuePair<Priteza.Datamodel.drametro.Geo.ConnectedPartData, List<Priteza.Datamodel.Sani.ObjectPart>> keyValuePair in context.PartsByConnection)
            {
                Priteza.Datamodel.drametro.Geo.ConnectedPartData key = keyValuePair.Key;
                ConnectionPoint connectionPoint = null;
                ObjectPartGroup objectPartGroup = VariationConnector.FindPartGroup(dbManager, objectId, keyValuePair.Value);
                uint objectPartGroupID = 0U;
                if (objectPartGroup != null)
                {
                    objectPartGroupID = objectPartGroup.ObjectPartGroupID;
                }

                key.ObjectPartGroupForConnect = objectPartGroup;
                key.DefaultObjectParts = keyValuePair.Value;
                Priteza.Datamodel.Sani.InternalObjectConnection internalObjectConnection = new Priteza.Datamodel.Sani.InternalObjectConnection(0U, InternalObjectConnectionTypes.ObjectPartGroup, connectionPoint, objectPartGroupID, 0U, objectId);
                connections.Add(key, internalObjectConnection);
            }

            return connections;
        }

        /// <summary>
        /// Returns the first stored group of the object that shares any part ID with the given
        /// parts, searching material groups before animation groups. A part found in both kinds
        /// therefore yields the material group, and an empty list or no overlap gives null.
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
