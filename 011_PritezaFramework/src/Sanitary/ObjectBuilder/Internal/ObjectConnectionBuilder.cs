/*
 * Attaches the geometry that an object's internal connections select. This is either a whole child
 * SaniObject placed at a connection point, or the parts of a variation object part group appended
 * to the group the connection names. Build resolves the effective variation selection, including
 * dependent variations and the child objects' defaults, writes it back into the object, and
 * dispatches each connection by variation type to BuildGeometryConnection or
 * BuildObjectPartGroupConnection. Both insert parts through ReplaceObjectParts under a name made
 * from the connection ID, so building the same connection again swaps out the earlier parts
 * instead of adding more. The static mapConnectedObjectPartGroups is cleared at the start of each
 * Build and holds the state of the most recent call only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Sani;
using Priteza.Framework.DB.Sani;

namespace Priteza.Framework.Sanitary.ObjectBuilder.Internal
{
    class ObjectConnectionBuilder
    {
        /// <summary>
        /// Maps a variation group whose parts were appended elsewhere to the group that received
        /// them; BuildGeometryConnection reads it to redirect a child object's parts to that
        /// receiving group.
        /// </summary>
        private static Dictionary<ObjectPartGroup, ObjectPartGroup> mapConnectedObjectPartGroups = new Dictionary<ObjectPartGroup, ObjectPartGroup>();

        /// <summary>
        /// Returns the result of the last connection handled by one of the two branches; earlier
        /// results are not combined. Connection points of placed child objects go to the out list,
        /// and the variation groups whose parts were moved are appended to
        /// connectedObjectPartGroups.
        /// </summary>
        public static bool Build(SaniManufacturerDBManager dbManager, SaniObject saniObject, List<ObjectPartGroup> allObjectPartGroups, 
            List<ObjectPartGroup> variationObjectPartGroups, ref List<ObjectPartGroup> connectedObjectPartGroups,
            out List<ObjectConnection> connectionPointsOfConnectedSaniObjects)
        {
            connectionPointsOfConnectedSaniObjects = new List<ObjectConnection>();
            List<InternalObjectConnection> allInternalObjectConnections = dbManager.GetInternalObjectConnections(saniObject.ObjectID);
            bool isBuilded = false;
            mapConnectedObjectPartGroups.Clear();
            // Works on a copy, so dependent variations and child defaults can be merged before the
            // object's own dictionary is rewritten.
            Dictionary<uint, uint> selectedVariationIDs = new Dictionary<uint, uint>(saniObject.SelectedVariationIDs);
            List<DependentVariation> dependentVariations = new List<DependentVariation>();
            if (selectedVariationIDs.Count > 0)
            {
                dependentVariations = dbManager.GetDependentVariations(saniObject.ObjectID);
                if (dependentVariations.Count > 0)
                {
                    ApplyDependentVariations(dependentVariations, selectedVariationIDs);
                }
            }
            Dictionary<uint, GeometryVariationItem> variationItems = new Dictionary<uint, GeometryVariationItem>();
            foreach (var internalObjectConnection in allInternalObjectConnections)
            {
                // Connections whose variation group has no selection are skipped.
                if (selectedVariationIDs.ContainsKey(internalObjectConnection.VariationGroupID))
                {
                    uint selectedVariationID = selectedVariationIDs[internalObjectConnection.VariationGroupID];
                    GeometryVariationItem geometryVariationItem = null;
                    if (!variationItems.ContainsKey(selectedVariationID))
                    {
                        geometryVariationItem = dbManager.GetGeometryVariationItem(selectedVariationID);
                        // An ID with no item is not memoized and is queried again if another
                        // connection selects it.
                        if (geometryVariationItem == null) { continue; }
                        variationItems.Add(selectedVariationID, geometryVariationItem);
                        // A child object's default selections are merged only when its item is
                        // first loaded, and keys the parent already chose keep the parent's value.
                        // Example without dependent variations: the parent selects {5: 20} and the
                        // child defaults are {5: 21, 6: 30}, so the result is {5: 20, 6: 30}.
                        if (geometryVariationItem.SaniObject != null)
                        {
                            var childDefaultSelectedVariationIDs = dbManager.GetDefaultVariationItemIDs(geometryVariationItem.SaniObject.ObjectID);
                            ApplyDependentVariations(dependentVariations, childDefaultSelectedVariationIDs);
                            foreach (var selectedObjectIdsPair in childDefaultSelectedVariationIDs)
                            {
                                if (!selectedVariationIDs.ContainsKey(selectedObjectIdsPair.Key))
                                {
                                    selectedVariationIDs.Add(selectedObjectIdsPair.Key, selectedObjectIdsPair.Value);
                                }
                            }
                        }
                    }
                    else
                    {
                        geometryVariationItem = variationItems[selectedVariationID];
                    }
                    // The merged selection is written back on every matching connection, so later
                    // steps, including the copy into the child object, see the child defaults.
                    saniObject.SelectedVariationIDs.Clear();
                    foreach (var selectedVariationIDsPair in selectedVariationIDs)
                    {
                        saniObject.SelectedVariationIDs.Add(selectedVariationIDsPair.Key, selectedVariationIDsPair.Value);
                    }

                    if (geometryVariationItem.VariationType == SanitaryVariationTypes.ObjectGeometry)
                    {
                        List<ObjectConnection> objectConnections = null;
                        isBuilded = BuildGeometryConnection(dbManager, saniObject, allObjectPartGroups,
                            internalObjectConnection, geometryVariationItem, out objectConnections);
                        if (isBuilded)
                        {
                            if (objectConnections != null)
                            {
                                connectionPointsOfConnectedSaniObjects.AddRange(objectConnections);
                            }
                        }
                    }
                    else if (geometryVariationItem.VariationType == SanitaryVariationTypes.ObjectPartGroupGeometry)
                    {
                        isBuilded = BuildObjectPartGroupConnection(dbManager, saniObject, allObjectPartGroups,
                            internalObjectConnection, geometryVariationItem, variationObjectPartGroups
                            );
                    }
                }
            }

            // Keys are the variation groups whose parts were moved; the list is passed by ref and
            // only appended to.
            foreach (var pair in mapConnectedObjectPartGroups)
            {
                connectedObjectPartGroups.Add(pair.Key);
            }

            return isBuilded;
        }
        /// <summary>
        /// Only group IDs that are the parent of a Root entry trigger a lookup, and an implied item
        /// only replaces groups already in the dictionary; it never adds new ones. The loop walks a
        /// copy because it writes into the dictionary it would otherwise be enumerating.
        /// </summary>
        private static void ApplyDependentVariations(List<DependentVariation> dependentVariations, Dictionary<uint, uint> selectedVariationIDs)
        {
            List<uint> variationGroupIDs = new List<uint>();
            foreach (var dependentVariation in dependentVariations)
            {
                if (dependentVariation.Root)
                {
                    if (!variationGroupIDs.Contains(dependentVariation.ParentVariationGroupID))
                    {
                        variationGroupIDs.Add(dependentVariation.ParentVariationGroupID);
                    }
                }
            }

            foreach (var item in new Dictionary<uint, uint>(selectedVariationIDs))
            {
                if (variationGroupIDs.Contains(item.Key))
                {
                    var dependentVariationIDs = Priteza.Framework.Sanitary.Variation.DependentVariationRequest.GetDependentVariationIDs(item.Key, item.Value, dependentVariations);
                    foreach (var dependentVariationID in dependentVariationIDs)
                    {
                        if (selectedVariationIDs.ContainsKey(dependentVariationID.VariationGroupID))
                        {
                            selectedVariationIDs[dependentVariationID.VariationGroupID] = dependentVariationID.VariationItemID;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Places a child SaniObject using a transform that maps its layout connection point (as
        /// the pin) onto this connection's point (as the socket). Returns false when the item has
        /// no child object, when the target group is missing, or when either point is missing or no
        /// transform results.
        /// </summary>
        private static bool BuildGeometryConnection(SaniManufacturerDBManager dbManager, SaniObject saniObject, List<ObjectPartGroup> theObjectPartGroups,
            InternalObjectConnection internalObjectConnection, GeometryVariationItem selectedGeometryVariationItem,
            out List<ObjectConnection> objectConnections)
        {
            objectConnections = null;
            if (selectedGeometryVariationItem.SaniObject == null)
            {
                return false;
            }

            // The child object's first layout connection that has a point serves as its anchor.
            ConnectionPoint parentConnectionPoint = GetLayoutConnectionPoint(dbManager, selectedGeometryVariationItem.SaniObject.ObjectID);
            ConnectionPoint childConnectionPoint = internalObjectConnection.ConnectionPoint;

            var connectToObjectPartObjectPartGroup = FindObjectPartGroup(theObjectPartGroups, internalObjectConnection.ObjectPartGroupID);
            if (connectToObjectPartObjectPartGroup == null)
            {
                return false;
            }

            Priteza.Geom3D.Matrix4D transformMatrix = null;
            if (parentConnectionPoint != null && childConnectionPoint != null)
            {
                Priteza.Datamodel.Drametro.Geo.Pin pin1 = new Priteza.Datamodel.Drametro.Geo.Pin(new Priteza.Datamodel.Drametro.Geo.PinTyp(),
                    parentConnectionPoint.Location, parentConnectionPoint.OrtX, parentConnectionPoint.OrtZ);
                Priteza.Datamodel.Drametro.Geo.Socket socket2 = new Priteza.Datamodel.Drametro.Geo.Socket(new Priteza.Datamodel.Drametro.Geo.SocketTyp(),
                    childConnectionPoint.Location, childConnectionPoint.OrtX, childConnectionPoint.OrtZ);
                transformMatrix = Priteza.Datamodel.Drametro.Geo.Punkt.BuildTransform(pin1, socket2);
            }

            if (transformMatrix == null)
            {
                return false;
            }

            // The child is built with the parent's full selection, which replaces any selection it
            // had before.
            selectedGeometryVariationItem.SaniObject.SelectedVariationIDs.Clear();
            foreach (var selectedVariationIDsPair in saniObject.SelectedVariationIDs)
            {
                selectedGeometryVariationItem.SaniObject.SelectedVariationIDs.Add(selectedVariationIDsPair.Key, selectedVariationIDsPair.Value);
            }
            List<ObjectPart> selectedGeometryVariationItemObjectParts = Priteza.Framework.Sanitary.ObjectBuilder.Internal.SanitaryBuilderHelper.BuildObjectParts(selectedGeometryVariationItem.SaniObject, dbManager);
            string uniqueName = "@ObjectConnection-" + internalObjectConnection.ID;

            Priteza.Geom3D.Objects3d.BoundingBox bbox = new Priteza.Geom3D.Objects3d.BoundingBox();
            foreach (ObjectPart selectedGeometryVariationItemObjectPart in selectedGeometryVariationItemObjectParts)
            {
                // The box is taken under each part's old transform before that transform is
                // replaced, so it measures the child in its own coordinates.
                bbox.Add(selectedGeometryVariationItemObjectPart.SaniGeometry.Geometry.GetBoundingBox(selectedGeometryVariationItemObjectPart.SaniGeometry.Tarnsform));
                selectedGeometryVariationItemObjectPart.SaniGeometry.Tarnsform = transformMatrix;
                // Every part gets the same name, so ReplaceObjectParts can find and remove them on
                // the next build of this connection.
                selectedGeometryVariationItemObjectPart.Name = uniqueName;
            }

            // If the target group had its parts moved into another group by a part-group
            // connection earlier in this call, the child object's parts go to that group instead.
            if (mapConnectedObjectPartGroups.ContainsKey(connectToObjectPartObjectPartGroup))
            {
                connectToObjectPartObjectPartGroup = mapConnectedObjectPartGroups[connectToObjectPartObjectPartGroup];
            }
            ReplaceObjectParts(selectedGeometryVariationItemObjectParts, connectToObjectPartObjectPartGroup, uniqueName
                );

            // The child object's own connections are returned so the caller can collect them as
            // connection points of the assembled object.
            objectConnections = dbManager.GetObjectConnections(selectedGeometryVariationItem.SaniObject.ObjectID);

            // Subtracting the negated minimum adds the box minimum to each point before the
            // transform is applied. Example: MinX -0.3 gives offsetX 0.3, so a point at X 0.5
            // moves to 0.2.
            double offsetX = bbox.MinX;
            double offsetY = bbox.MinY;
            double offsetZ = bbox.MinZ;
            offsetX *= -1;
            offsetY *= -1;
            offsetZ *= -1;
            foreach (ObjectConnection objectConnection in objectConnections)
            {
                Priteza.Geom3D.Point3D connectionPointLocation = objectConnection.ConnectionPoint.Location;
                connectionPointLocation.X = connectionPointLocation.X - offsetX;
                connectionPointLocation.Y = connectionPointLocation.Y - offsetY;
                connectionPointLocation.Z = connectionPointLocation.Z - offsetZ;

                connectionPointLocation = transformMatrix.Transform(connectionPointLocation);
                objectConnection.ConnectionPoint.Location = connectionPointLocation;
            }

            return true;
        }
        /// <summary>
        /// Appends the parts of the variation group chosen by a
        /// GeometryObjectPartGroupVariationItem to the group the connection names. Returns false
        /// when the item is of another type, when there are no variation groups, or when either
        /// group is not found.
        /// </summary>
        private static bool BuildObjectPartGroupConnection(SaniManufacturerDBManager dbManager, SaniObject saniObject, List<ObjectPartGroup> allObjectPartGroups,
            InternalObjectConnection internalObjectConnection, GeometryVariationItem selectedGeometryVariationItem,
            List<ObjectPartGroup> variationObjectPartGroups)
        {
            GeometryObjectPartGroupVariationItem selectedGeometryObjectPartGroupVariationItem = selectedGeometryVariationItem as GeometryObjectPartGroupVariationItem;
            if (selectedGeometryObjectPartGroupVariationItem == null) { return false; }
            if (variationObjectPartGroups == null || variationObjectPartGroups.Count == 0) { return false; }

            var childObjectPartGroup = FindObjectPartGroup(allObjectPartGroups, internalObjectConnection.ObjectPartGroupID);
            if (childObjectPartGroup == null) { return false; }

            // Like the one above, this lookup may find nothing.
            var ObjectConnectionToObjectPartGroup = FindObjectPartGroup(variationObjectPartGroups, selectedGeometryObjectPartGroupVariationItem.ObjectPartGroupID);
            if (ObjectConnectionToObjectPartGroup == null) { return false; }
            var selectedGeometryVariationItemObjectParts = ObjectConnectionToObjectPartGroup.ObjectParts;
            string uniqueName = "@ObjectPartGroupConnection-" + internalObjectConnection.ID;
            foreach (ObjectPart selectedGeometryVariationItemObjectPart in selectedGeometryVariationItemObjectParts)
            {
                selectedGeometryVariationItemObjectPart.Name = uniqueName;
            }

            // Only the first receiving group recorded for a moved group is kept.
            if (!mapConnectedObjectPartGroups.ContainsKey(ObjectConnectionToObjectPartGroup))
            {
                mapConnectedObjectPartGroups.Add(ObjectConnectionToObjectPartGroup, childObjectPartGroup);
            }

            // The source group's parts are appended to the receiving group; the source group's own
            // list is not changed here.
            ReplaceObjectParts(selectedGeometryVariationItemObjectParts, childObjectPartGroup,
                uniqueName);

            return true;
        }
        /// <summary>
        /// Removes every part already named uniqueName from the target group, then appends the new
        /// parts; matches are collected first so the list is not changed while it is being
        /// enumerated.
        /// </summary>
        private static void ReplaceObjectParts(List<ObjectPart> allObjectParts, ObjectPartGroup connectToObjectPartObjectPartGroup,
            string uniqueName)
        {
            List<ObjectPart> oldObjectParts = new List<ObjectPart>();
            foreach (ObjectPart objectPart in connectToObjectPartObjectPartGroup.ObjectParts)
            {
                if (objectPart.Name == uniqueName)
                {
                    oldObjectParts.Add(objectPart);
                }
            }

            foreach (ObjectPart objectPart in oldObjectParts)
            {
                connectToObjectPartObjectPartGroup.ObjectParts.Remove(objectPart);
            }
            connectToObjectPartObjectPartGroup.ObjectParts.AddRange(allObjectParts);
        }
        /// <summary>
        /// Returns the first LAYOUT_CONNECTION that has a point, or null if none does.
        /// </summary>
        private static ConnectionPoint GetLayoutConnectionPoint(SaniManufacturerDBManager dbManager, uint objectId)
        {
            List<InternalObjectConnection> fittingObjects = dbManager.GetInternalObjectConnections(objectId);
            foreach (InternalObjectConnection fittingObject in fittingObjects)
            {
                if (fittingObject.ConnectionType == InternalObjectConnectionTypes.LAYOUT_CONNECTION)
                {
                    if (fittingObject.ConnectionPoint != null)
                    {
                        return fittingObject.ConnectionPoint;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Linear search that returns the first group with the ID, or null.
        /// </summary>
        private static ObjectPartGroup FindObjectPartGroup(List<ObjectPartGroup> objectPartGroups, uint objectPartGroupId)
        {
            foreach (ObjectPartGroup objectPartGroup in objectPartGroups)
            {
                if (objectPartGroup.ObjectPartGroupID == objectPartGroupId)
                {
                    return objectPartGroup;
                }
            }
            return null;
        }
    }
}
