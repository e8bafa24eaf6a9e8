/*
 * Builds the wall, opening and furniture data that the viewer draws from an IFC model, either for
 * one IIfcSpace or for the whole model. ImportUsingWallInformation is the entry point. It fills
 * the shared list m_availableForImportObjects, builds m_wallsInfo from its walls, and runs the
 * wall clean-up steps. It then fills m_openingElementsInfo through ImportDoorsWindowsInfo and,
 * when objects are requested, fills m_objectsToImport and m_objectToObject3dGroup. Later steps
 * read the lists that earlier steps filled, so the order of calls inside the entry point matters.
 * GetWallThickness reads m_wallsInfo and WallLinesUsingSpaceData, so its result depends on an
 * import having run first.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using BimImport.Import;
using BimLibrary.Diagnostics;
using Xbim.Common;
using Xbim.Ifc;
using Xbim.Ifc4.Interfaces;

#endregion

namespace BimLibrary
{
    /// <summary>
    ///     Parse and import only useful information from ifc file that we can use for
    ///     drawing objects in the viewer
    /// </summary>
    public partial class IfcImporter : IDisposable
    {
        public double GetWallThickness()
        {
            // Returns 150 when there is no wall data.
            double wallThickness = 150;
            // When walls exist, the thickness comes from them. When there are none but
            // space-derived lines exist, the count of those lines picks the value: 5 or fewer
            // gives 150, more than 5 gives 50.
            if (m_wallsInfo.Any())
            {
                // Takes the first wall in list order whose inner line is shorter than 150, not the
                // shortest one. For lengths 3000, 120 and 80 this gives 120. If no line is under
                // 150, the null result keeps 150.
                double? length = m_wallsInfo.FirstOrDefault(x => x.InnerLine.Length < wallThickness)?.InnerLine?.Length;

                wallThickness = length ?? wallThickness;
            }
            else if (WallLinesUsingSpaceData.Any())
                return WallLinesUsingSpaceData.Count <= 5 ? wallThickness : 50;

            return wallThickness;
        }

        public static bool IsLinesHaveSameDirection(Priteza.Geom2D.Shapes.Line2D line,
            Priteza.Geom2D.Shapes.Line2D[] connectedLines)
        {
            // A null line counts as matching. An empty connectedLines array also yields true,
            // because All returns true on an empty sequence.
            if (line == null) return true;
            // Takes the absolute components of each vector so that opposite directions compare
            // alike, then compares each connected line's vector to this one with ==.
            var lineVector = IfcGeometry.GetVectorAbs(line.GetVector(true));
            return connectedLines.All(x => IfcGeometry.GetVectorAbs(x.GetVector(true)) == lineVector);
        }

        private void ImportUsingWallInformation(IIfcSpace ifcSpace, bool isImportObjects, bool isImportMurals)
        {
            var metersFactor = 1000 / m_ifcModel.ModelFactors.OneMeter;
            // NaN marks that no space was given, which later turns the area comparison into 0.
            var expectedSpaceArea = double.NaN;
            if (ifcSpace != null)
            {
                // In space mode, the expected area is the convex hull area of the space's own
                // shape points, projected to XY.
                m_availableForImportObjects.AddRange(ImportSingleSpace(ifcSpace, isImportObjects, isImportMurals));
                expectedSpaceArea = IfcGeometry.GetPolygonArea(
                    IfcGeometry.MakeConvexHull(GetProductShapePoints(GetProductShapes(ifcSpace)).Select(x => x.ToPointXY()).ToList()));
            }
            else
            {
                // With no space, every wall, window, door, flow controller, furniture, flow
                // terminal and proxy in the model becomes importable.
                m_availableForImportObjects.AddRange(m_ifcModel.Instances.OfType<IIfcWall>().ToArray());
                m_availableForImportObjects.AddRange(m_ifcModel.Instances.OfType<IIfcWindow>().ToArray());
                m_availableForImportObjects.AddRange(m_ifcModel.Instances.OfType<IIfcDoor>().ToArray());
                m_availableForImportObjects.AddRange(m_ifcModel.Instances.OfType<IIfcFlowController>().ToArray());
                m_availableForImportObjects.AddRange(m_ifcModel.Instances.OfType<IIfcFurniture>().ToArray());
                m_availableForImportObjects.AddRange(m_ifcModel.Instances.OfType<IIfcFlowTerminal>().ToArray());
                m_availableForImportObjects.AddRange(m_ifcModel.Instances.OfType<IIfcBuildingElementProxy>().ToArray());
            }

            // When the model holds exactly one space, the list is rebuilt without walls. The wall
            // import below then receives no IIfcWall from this list.
            if (m_ifcModel.Instances.CountOf<IIfcSpace>() == 1)
            {
                m_availableForImportObjects.Clear();
                m_availableForImportObjects.AddRange(m_ifcModel.Instances.OfType<IIfcWindow>().ToArray());
                m_availableForImportObjects.AddRange(m_ifcModel.Instances.OfType<IIfcDoor>().ToArray());
                m_availableForImportObjects.AddRange(m_ifcModel.Instances.OfType<IIfcFlowController>().ToArray());
                m_availableForImportObjects.AddRange(m_ifcModel.Instances.OfType<IIfcFurniture>().ToArray());
                m_availableForImportObjects.AddRange(m_ifcModel.Instances.OfType<IIfcFlowTerminal>().ToArray());
                m_availableForImportObjects.AddRange(m_ifcModel.Instances.OfType<IIfcBuildingElementProxy>().ToArray());
            }

            m_wallsInfo = ImportWallInformation(m_availableForImportObjects.OfType<IIfcWall>());

            // Diagnostic drawing errors are swallowed here so they cannot stop the import.
            try
            {
                DiagnosticForm?.SwitchStage(0);
                DiagnosticForm?.SetIfcScale(10);
                DiagnosticForm?.InitData(m_wallsInfo, null); //init data
                DiagnosticForm?.Redraw();
            }
            catch (Exception)
            {
            }

            // The clean-up runs in sequence on m_wallsInfo: duplicates are removed, connections
            // are filled, murals are taken out, then openings and roof data are gathered for the
            // same space.
            RemoveDubbedWalls(m_wallsInfo);
            FillConnectedWalls(m_wallsInfo);
            var muralInfo = RemoveMural(m_wallsInfo, ifcSpace);
            ImportDoorsWindowsInfo(ifcSpace);
            ImportRoofInfoByCoveringsInSpaceMode(ifcSpace);

            if (isImportObjects)
            {
                // Furnishing elements that are also IIfcFurniture are filtered out, so each
                // furniture item is built once, through the furniture list.
                m_objectsToImport.AddRange(ImportObjectsInformation(
                    m_availableForImportObjects.OfType<IIfcBuildingElementProxy>(),
                    m_availableForImportObjects.OfType<IIfcFlowTerminal>(),
                    m_availableForImportObjects.OfType<IIfcFlowController>(),
                    m_availableForImportObjects.OfType<IIfcFurniture>(),
                    m_availableForImportObjects.OfType<IIfcFurnishingElement>().Where(x => !(x is IIfcFurniture))
                ));
                // A scale of 1 keeps the meshes in model units, and GetUniqueObjects then drops
                // repeated shapes.
                var selectedElements = RetrieveObjectsFromModel(1, m_objectsToImport);
                m_objectToObject3dGroup = GetUniqueObjects(selectedElements);
            }

            CalculateInnerPointsOfWalls(m_wallsInfo, ifcSpace);

            var currentSpaceArea = IfcGeometry.GetPolygonArea(
                IfcGeometry.MakeConvexHull(m_wallsInfo.SelectMany(x => new[] { x.InnerLine.GetP1(), x.InnerLine.GetP2() }).ToList()));

            // This is the percent difference relative to the mean of both areas. For an expected
            // area of 20 and a current area of 18: |2| / 19 × 100 ≈ 10.5.
            var expectedVsCurrrentArea = double.IsNaN(expectedSpaceArea)
                ? 0
                : Math.Abs(((expectedSpaceArea - currentSpaceArea) /
                            ((expectedSpaceArea + currentSpaceArea) / 2)) * 100);

            DiagnosticForm?.SwitchStage(1);
            DiagnosticForm?.InitData(m_wallsInfo, null); //init data
            DiagnosticForm?.Redraw();
        }

        private void ImportDoorsWindowsInfo(IIfcSpace ifcSpace)
        {
            // The list is rebuilt on each call. Windows come first, then doors, and each group is
            // ordered by shape area, largest first.
            m_openingElementsInfo.Clear();
            var windows = m_availableForImportObjects
                .OfType<IIfcWindow>()
                .Select(item =>
                    new OpeningElementInfo(item,
                        GetProductShapePoints(GetProductShapes(item, false)),
                        GetDirection(item), GetObjectLine(item)))
                .OrderByDescending(x => IfcGeometry.GetPolygonArea(x.EdgePoints)).ToList();
            var doors = new List<OpeningElementInfo>();
            // If building any door fails, the whole door list stays empty and only windows remain.
            try
            {
                doors = m_availableForImportObjects
                    .OfType<IIfcDoor>()
                    .Select(item =>
                        new OpeningElementInfo(item,
                            GetProductShapePoints(GetProductShapes(item, false)),
                            GetDirection(item), GetObjectLine(item)))
                    .OrderByDescending(x => IfcGeometry.GetPolygonArea(x?.EdgePoints)).ToList();
            }
            catch (Exception)
            {
            }

            var spaceLines = new Priteza.Geom2D.Line2DCollection(WallLinesUsingSpaceData.Select(item => item.InnerLine));
            m_openingElementsInfo.AddRange(windows.Concat(doors));

            // Removes openings without a 2D shape. Its two most distant points give the opening
            // width, and the opening is removed when either end is farther than that width from
            // the space lines. A door 900 wide with one end 1200 away is dropped.
            m_openingElementsInfo.RemoveAll(x =>
            {
                if (x.ShapePoints2d == null) return true;
                var mostDistantPoints = x.ShapePoints2d.GetMostDistantPoints();
                var realP1 = new Priteza.Geom2D.Point2D(mostDistantPoints[0].X, mostDistantPoints[0].Y);
                var realP2 = new Priteza.Geom2D.Point2D(mostDistantPoints[1].X, mostDistantPoints[1].Y);
                var doorLine = realP1.Distance(realP2);
                return spaceLines.GetDistanceToPoint(realP1) > doorLine ||
                       spaceLines.GetDistanceToPoint(realP2) > doorLine;
            });

            var spaceZ = 0d;
            // Without a space, the space offset is 0, and heights are measured only from Elevation
            // * globalScale.
            if (ifcSpace != null) spaceZ = GetGlobalPosition(ifcSpace).Z - Elevation * globalScale;
            // Mounting height is the opening's global Z relative to the space's Z, both shifted by
            // the same elevation term. A space at 3000 and an opening at 3900, with an elevation
            // term of 3000, give 900.
            foreach (var opening in m_openingElementsInfo)
                opening.MountingHeight = GetGlobalPosition(opening.GlobalId).Z - Elevation * globalScale - spaceZ;

        }

        private Dictionary<AbstractBuildingElement, Priteza.Geom3D.Objects3d.Object3DGroup> GetUniqueObjects(
            Dictionary<AbstractBuildingElement, Priteza.Geom3D.Objects3d.Object3DGroup> objects)
        {
            var resultDictionary = new Dictionary<AbstractBuildingElement, Priteza.Geom3D.Objects3d.Object3DGroup>();
            // Groups objects by their number of shape points. Objects alone in a group are kept as
            // they are.
            var allGroups = objects
                .GroupBy(x => x.Key.GetShapePoints().Count).ToList();
            var duplicates = allGroups.Where(x => x.Count() >= 2);
            var withoutDuplicates = allGroups.Where(x => x.Count() < 2).Select(x => x.First()).ToList();
            foreach (var woDuplic in withoutDuplicates)
            {
                resultDictionary.Add(woDuplic.Key, woDuplic.Value);
            }

            foreach (var duplicate in duplicates)
            {
                var duplicatePoints = duplicate.First().Key.GetShapePoints();

                // In a group of two or more, the first member is kept, and each other member is
                // kept only when its points differ from that first member's. Members are not
                // compared with each other.
                resultDictionary.Add(duplicate.First().Key, duplicate.First().Value);
                // The loop also visits the first member again. Dictionary.Add throws if that key
                // is added a second time, which does not happen when its points compare equal to
                // themselves.
                foreach (var pair in duplicate)
                {
                    var points = pair.Key.GetShapePoints();
                    // Both point lists are sorted by hash code before comparing, so the same
                    // points in a different order count as equal.
                    var seqEqual = duplicatePoints.OrderBy(t => t.GetHashCode())
                        .SequenceEqual(points.OrderBy(t => t.GetHashCode()));
                    if (!seqEqual)
                    {
                        resultDictionary.Add(pair.Key, pair.Value);
                    }
                }
            }

            return resultDictionary;
        }

        private List<AbstractBuildingElement> ImportObjectsInformation(
            IEnumerable<IIfcBuildingElementProxy> elementProxies, IEnumerable<IIfcFlowTerminal> flowTerminals,
            IEnumerable<IIfcFlowController> flowControllers, IEnumerable<IIfcFurniture> furnitures,
            IEnumerable<IIfcFurnishingElement> furnishingElement)
        {
            // Each element's shapes are read once and passed both as points and as instances. The
            // result keeps the order proxies, terminals, controllers, furniture, furnishing
            // elements.
            var result = new List<AbstractBuildingElement>();
            foreach (var item in elementProxies)
            {
                var instances = GetProductShapes(item);
                result.Add(new BuildingElementInfo(GetProductShapePoints(instances), item, instances));
            }

            foreach (var item in flowTerminals)
            {
                var instances = GetProductShapes(item);
                result.Add(new FlowTerminalInfo(GetProductShapePoints(instances), item, instances));
            }

            foreach (var item in flowControllers)
            {
                var instances = GetProductShapes(item);
                result.Add(new FlowControllerInfo(GetProductShapePoints(instances), item, instances));
            }

            foreach (var item in furnitures)
            {
                var instances = GetProductShapes(item);
                result.Add(new global::BimImport.Import.FurnitureInfo(GetProductShapePoints(instances), item, instances));
            }

            foreach (var item in furnishingElement)
            {
                var instances = GetProductShapes(item);
                result.Add(new global::BimImport.Import.FurnishingElementInfo(GetProductShapePoints(instances), item,
                    instances));
            }

            return result;
        }

        private Dictionary<AbstractBuildingElement, Priteza.Geom3D.Objects3d.Object3DGroup> RetrieveObjectsFromModel(
            double scaleMultiplier, List<AbstractBuildingElement> selectedObjects)
        {
            var resultCollection = new Dictionary<AbstractBuildingElement, Priteza.Geom3D.Objects3d.Object3DGroup>();
            foreach (var selectedObject in selectedObjects)
            {
                var represent = new Priteza.Geom3D.Objects3d.Object3DGroup();
                // Fills the new group from the element's stored shape instances, then rebuilds
                // normals before the uniform scale is applied.
                ReadSingleIfcProduct(
                    selectedObject.xbimShapeInstances, represent, double.MaxValue,
                    double.MinValue);
                represent.RebuildNormals();
                represent.Scale(scaleMultiplier, scaleMultiplier, scaleMultiplier);
                // Adding the same element twice would throw, because Dictionary.Add rejects
                // repeated keys.
                resultCollection.Add(selectedObject, represent);
            }

            return resultCollection;
        }

        private (double maxZ, double minZ) GetZLimitsOfObject(IIfcObject ifcObject)
        {
            // The cast throws for an IIfcObject that is not an IIfcProduct.
            var shapes = GetProductShapes((IIfcProduct)ifcObject);
            var points = GetProductShapePoints(shapes);
            if (points.Count == 0)
            {
                // A shape with no points reports 0 for both limits. Note that the tuple order is
                // (max, min).
                return (0, 0);
            }

            var zmin = points.Min(x => x.Z);
            var zmax = points.Max(x => x.Z);
            return (zmax, zmin);
        }
    }
}
