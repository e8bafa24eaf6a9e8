/*
 * Answers lookups over imported IFC objects and their Xbim geometry, and builds and prunes the
 * wall records used for import. Objects are found by GlobalId across the importer's collections.
 * Geometry comes from the shape instances of m_context. Walls become WallInfo records with shape
 * points, a direction and a material offset. FillConnectedWalls links walls that cross at an
 * angle, RemoveDubbedWalls drops parallel walls nested in larger ones, and RemoveMural trims each
 * wall's links to its two outermost neighbours and returns the rest as murals. Dispose closes
 * m_ifcModel, which these queries read from.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Priteza.Geom3D;
using Priteza.Geom2D;
using Priteza.Geom3D.Objects3d;
using Xbim.Ifc;
using Xbim.Ifc4;
using Xbim.Ifc4.UtilityResource;
using Xbim.Ifc4.Interfaces;
using Xbim.ModelGeometry.Scene;
using Xbim.Common.Geometry;
using Priteza.Geom2D.Shapes;
using BimImport.Import;
using CommonClasses;

namespace BimLibrary
{
    public partial class IfcImporter : IDisposable
    {
        private IIfcObject GetObjectByGlobalId(string objectId)
        {
            // When nothing matches, FirstOrDefault yields a default pair whose Key is null, so
            // every type test below fails and the search moves on to spaces, walls, openings and
            // murals in that order, returning null if none match.
            AbstractBuildingElement element = m_objectToObject3dGroup.FirstOrDefault(x => x.Key.GlobalId == objectId).Key;
            
            if (element is BuildingElementInfo buildingElement)
                return buildingElement.IfcBuildingElementProxy;

            if(element is FlowTerminalInfo flowTerminalInfo)
                return flowTerminalInfo.FlowTerminal;

            if (element is FlowControllerInfo flowControllerInfo)
                return flowControllerInfo.FlowController;

            if (element is BimImport.Import.FurnitureInfo furnitureInfo)
                return furnitureInfo.Furniture;

            if (element is BimImport.Import.FurnishingElementInfo furnishingElementInfo)
                return furnishingElementInfo.FurnishingElement;

            IIfcSpace space = m_ifcSpaces.FirstOrDefault(x => x.GlobalId == (IfcGloballyUniqueId)objectId);
            if (space != null) return space;

            IIfcObject wall = m_wallsInfo.FirstOrDefault(x => x.Wall.GlobalId == (IfcGloballyUniqueId)objectId)?.Wall;
            return wall
                ?? m_openingElementsInfo.FirstOrDefault(x => x.OpeningElement.GlobalId == (IfcGloballyUniqueId)objectId)?.OpeningElement
                ?? m_murals.FirstOrDefault(x => x.GlobalId == (IfcGloballyUniqueId)objectId);
        }

        /// <summary>
        /// Uses the Right axis (local X) of the first shape instance's transformation as the
        /// object's direction, or the zero vector if it has no instance; later wall comparisons
        /// test these vectors for exact equality.
        /// </summary>
        private XbimVector3D GetDirection(IIfcObject ifcObject)
        {
            IEnumerable<XbimShapeInstance> pr = m_context.ShapeInstances();
            XbimShapeInstance instance =  pr.FirstOrDefault( x=> x.IfcProductLabel == ifcObject.EntityLabel);
            if (instance == null) return XbimVector3D.Zero;
            return instance.Transformation.Right;
        }

        /// <summary>
        /// Starts from Empty and unions the world-space box of every shape instance, placed by
        /// applying each instance's transformation.
        /// </summary>
        private XbimRect3D GetBoundingBoxOfProject()
        {
            IEnumerable<XbimShapeInstance> instances = m_context.ShapeInstances(); 
            XbimRect3D boundingRect3D = XbimRect3D.Empty;
            foreach (XbimShapeInstance instance in instances)
            {
                XbimRect3D temp = instance.BoundingBox.Transform(instance.Transformation);
                boundingRect3D.Union(temp);
            }
            return boundingRect3D;
        }

        /// <summary>
        /// By default unions the transformed boxes of all of the object's instances; with firstItem
        /// set it returns the first instance's box untransformed. A null object matches no label
        /// and gives Empty.
        /// </summary>
        private XbimRect3D GetBoundingBox(IIfcObject ifcObject, bool firstItem = false)
        {
            IEnumerable<XbimShapeInstance> instances = m_context.ShapeInstances(); 
            XbimRect3D boundingRect3D = XbimRect3D.Empty;
            if (!firstItem)
            {
                var shapesForObject = instances.Where(x => x.IfcProductLabel == ifcObject?.EntityLabel).ToList();

                foreach (var instance in shapesForObject)
                {
                    var result = instance.BoundingBox.Transform(instance.Transformation);
                    boundingRect3D.Union(result);
                }
            }
            else  
                boundingRect3D = instances.FirstOrDefault(x => x.IfcProductLabel == ifcObject?.EntityLabel)?.BoundingBox ?? XbimRect3D.Empty;
            return boundingRect3D;
        }

        /// <summary>
        /// Walks the property sets attached through IsDefinedBy and returns the first single-value
        /// property whose name equals propertyName exactly (case-sensitive), or null if none
        /// matches.
        /// </summary>
        private static IIfcPropertySingleValue GetPropertyByName(IIfcObject ifcObject, string propertyName)
        {
            try
            {
                foreach (var relatingType in ifcObject.IsDefinedBy)
                {
                    var MaterialProperties = relatingType.RelatingPropertyDefinition as IIfcPropertySet;
                    if (MaterialProperties == null) continue;
                    foreach (var property in MaterialProperties.HasProperties.OfType<IIfcPropertySingleValue>())
                    {
                        if (property.Name.Value.ToString() == propertyName)
                        {
                            return property;
                        }
                    }
                }
                return null;
            }
            catch (NullReferenceException)
            {
                return null;
            }
        }
        
        /// <summary>
        /// Returns null for a null product, otherwise all of its shape instances except those of
        /// the OpeningsAndAdditionsExcluded representation type.
        /// </summary>
        private List<XbimShapeInstance> GetProductShapes(IIfcProduct ifcProduct, bool scale = true)
        {
            if (ifcProduct == null)
                return null;

            var shapes = m_context.ShapeInstancesOf(ifcProduct);
            var shapeInstances = shapes.Where(s => s.RepresentationType != XbimGeometryRepresentationType.OpeningsAndAdditionsExcluded).ToList();
            return shapeInstances;
        }

        public void Dispose()
        {
            m_ifcModel.Close();
        }

        private List<WallInfo>  ImportWallInformation(IEnumerable<IIfcWall> walls)
        {
            List<WallInfo> wallsInfo = new List<WallInfo>();
            // Every wall is recorded as a straight wall; its points come from its filtered shape
            // instances.
            foreach (var wall in walls.ToList())
            {
                List<Point3D> pointsOfWall = GetProductShapePoints(GetProductShapes(wall), double.NaN);
                XbimVector3D direction = GetDirection(wall);
                double materialOffset = GetMaterialOffset(wall);
                wallsInfo.Add(new WallInfo(wall, pointsOfWall, direction, IfcWallType.StraightWall, materialOffset));
            }
            return wallsInfo;
        }
        /// <summary>
        /// Among the wall and its connected walls with exactly the same direction, picks the one
        /// whose top face has the largest 2D bounding-box area. Areas within TOLERANCE of the
        /// maximum count as ties, and the first is taken; connected walls come before the wall
        /// itself. Example: areas 4, 9, 9 give the first wall of area 9.
        /// </summary>
        private WallInfo GetWallsByDirection(WallInfo wall)
        {
            var walls = wall.ConnectedWalls.Where(x => x.Direction == wall.Direction).Append(wall).ToList();
            if (walls.Count() <= 1)
                return wall;

            double maxArea = walls.Max(x => IfcGeometry.GetBoundingBox2D(x.GetTopFacePoints2D(TOLERANCE)).Area);
            return walls.FirstOrDefault(x => Math.Abs(IfcGeometry.GetBoundingBox2D(x.GetTopFacePoints2D(TOLERANCE)).Area - maxArea) < TOLERANCE);
        }
        
        /// <summary>
        /// For each wall in a direction group, builds a test line through its 2D bounding-box
        /// centre, between the points TransformPoint gives with the group key's components at
        /// +100000 and -100000. It then records every other wall in the group whose lines cross
        /// that test line. A wall appearing twice in the group would make Add throw.
        /// </summary>
        private Dictionary<IIfcWall, List<IIfcWall>> GetWallsWithIntersectedPerpendicular(IGrouping<Vector2D, KeyValuePair<IIfcWall, List<Line2D>>> wallGroup)
        {
            Dictionary<IIfcWall, List<IIfcWall>> IfcWallAndIntersectedWalls = new Dictionary<IIfcWall, List<IIfcWall>>();
            foreach (var wallAndLines in wallGroup)
            {
                IfcWallAndIntersectedWalls.Add(wallAndLines.Key, new List<IIfcWall>());

                // Distinct removes the duplicate XY points that come from projecting 3D shape
                // points onto the plane.
                var boundingBoxOfWall = IfcGeometry.GetBoundingBox2D(GetProductShapePoints(GetProductShapes(wallAndLines.Key), double.NaN).Select(x => x.ToPointXY()).Distinct());
                var testLine = new Line2D(IfcGeometry.TransformPoint(boundingBoxOfWall.Center, wallGroup.Key.X, wallGroup.Key.Y, 100000),
                    IfcGeometry.TransformPoint(boundingBoxOfWall.Center, wallGroup.Key.X, wallGroup.Key.Y, -100000));
                foreach (var otherWall in wallGroup)
                {
                    if(wallAndLines.Key == otherWall.Key)
                        continue;

                    if (IfcGeometry.IsObjectsIntersects(new List<Line2D> { testLine }, otherWall.Value))
                        IfcWallAndIntersectedWalls[wallAndLines.Key].Add(otherWall.Key);
                }
            }
            return IfcWallAndIntersectedWalls;
        }

        /// <summary>
        /// Links each wall to the walls GetIntersectedWalls reports. The link is kept only when the
        /// directions are neither equal nor exact opposites, so collinear or parallel contacts are
        /// not recorded.
        /// </summary>
        private void FillConnectedWalls(IEnumerable<WallInfo> wallsInfo)
        {
            foreach (var wallInfo in wallsInfo)
            {
                var intersectedWalls = GetIntersectedWalls(wallsInfo.Select(x => x.Wall), wallInfo.Wall);
                foreach (var connectedWall in intersectedWalls)
                {
                    var connectedWallInfo = wallsInfo.FirstOrDefault(x => x.Wall.GlobalId == connectedWall.GlobalId);
                    XbimVector3D oppositeDirection = wallInfo.Direction.Negated();
                    if(wallInfo.Direction != connectedWallInfo.Direction && 
                        oppositeDirection != connectedWallInfo.Direction )
                        wallInfo.AddConnectedWall(connectedWallInfo);
                }
            }
        }

        /// <summary>
        /// Handles walls largest bounding-box area first. A wall already marked for removal is
        /// skipped, so it cannot remove others. Each remaining wall marks every parallel wall (same
        /// or opposite direction) whose bounding-box centre lies inside its own box. Example: A
        /// (area 10) contains the centre of parallel B (area 4), so B is removed.
        /// </summary>
        private void RemoveDubbedWalls(List<WallInfo> walls)
        {
            var wallsOrderedByArea = walls.OrderByDescending(x => x.BoundingBox2D.Area);
            List<WallInfo> wallsToRemove = new List<WallInfo>();
            foreach (var bigWall in wallsOrderedByArea)
            {
                if(wallsToRemove.Contains(bigWall))
                    continue;

                var samedirectionWalls = wallsOrderedByArea.Where(x => x != bigWall && (x.Direction == bigWall.Direction || x.Direction == bigWall.Direction.Negated()));
                var innerWalls = samedirectionWalls.Where(x => bigWall.BoundingBox2D.Contains(x.BoundingBox2D.Center));
                wallsToRemove.AddRange(innerWalls);
            }
            // Removal is deferred to here, so the lazily ordered sequence above always enumerates
            // the unchanged list.
            walls.RemoveAll(x => wallsToRemove.Contains(x));
        }

        /// <summary>
        /// After pruning, each wall keeps only the connected walls whose centre-line intersections
        /// are outermost along its main axis. All others become murals, are taken out of walls and
        /// are returned.
        /// </summary>
        private List<WallInfo> RemoveMural(List<WallInfo> walls, IIfcSpace ifcSpace)
        {
            var spaceHull = GetObjectHull(ifcSpace, false);

            // Walls with no connection list are dropped first, since the pruning below reads
            // ConnectedWalls.Count.
            walls.RemoveAll(x => x.ConnectedWalls == null);
            // Repeated because removing a wall can leave its neighbours with fewer than two
            // connections; passes continue until one changes nothing.
            while (RemoveMuralsWithSingleConnection(walls) != 0)
            {
            }
            List<WallInfo> murals = new List<WallInfo>();
            foreach (var wall in walls)
            {
                // Maps each connected wall to where the two walls' bounding-box centre lines
                // intersect. When importing through a space, only intersections within 300 units
                // of the space hull are kept.
                var selectedConnectedWalls = m_isImportHappensThroughSpace ?
                    wall.ConnectedWalls.ToDictionary(
                    connectedWall => connectedWall,
                    connectedWall => IfcGeometry.GetIntersectionPoint(IfcGeometry.GetCenterLineFromBoundingBox(GetObjectsLines(wall.Wall)),
                            IfcGeometry.GetCenterLineFromBoundingBox(GetObjectsLines(connectedWall.Wall)))).Where(x => spaceHull.GetDistanceFromPoint(x.Value) < 300).ToList()
                            : wall.ConnectedWalls.ToDictionary(
                    connectedWall => connectedWall,
                    connectedWall => IfcGeometry.GetIntersectionPoint(IfcGeometry.GetCenterLineFromBoundingBox(GetObjectsLines(wall.Wall)),
                            IfcGeometry.GetCenterLineFromBoundingBox(GetObjectsLines(connectedWall.Wall)))).ToList();
                // Sorts along X when the wall runs more along X than Y, otherwise along Y.
                // Example: intersections at x = 0, 2, 5, 8 keep the walls at 0 and 8 and return
                // those at 2 and 5 as murals.
                var selectedMurals = Math.Abs( wall.Direction.X) > Math.Abs( wall.Direction.Y) ?
                    selectedConnectedWalls.OrderBy(x => x.Value.X).ToList()
                    : selectedConnectedWalls.OrderBy(x => x.Value.Y).ToList();
                var leftestMural = selectedMurals.FirstOrDefault(x => !x.Value.IsNaN());
                var rightestMural = selectedMurals.LastOrDefault(x => !x.Value.IsNaN());
                wall.ConnectedWalls.Clear();
                if (leftestMural.Key != null)
                    wall.ConnectedWalls.Add(leftestMural.Key);
                if (rightestMural.Key != null)
                    wall.ConnectedWalls.Add(rightestMural.Key);
                // Entries with NaN intersections are never chosen as leftmost or rightmost, so
                // they stay in the list and are returned as murals too.
                selectedMurals.Remove(leftestMural);
                selectedMurals.Remove(rightestMural);
                murals.AddRange(selectedMurals.Select(x=>x.Key));
            }
            walls.RemoveAll(x => murals.Contains(x));
            return murals;
        }

        /// <summary>
        /// Takes a snapshot of walls with fewer than two connections, unlinks them from every wall,
        /// then removes them by GlobalId. It returns the count of successful unlinks plus removals,
        /// so a nonzero result means something changed. Example: in a chain A–B–C, the first pass
        /// returns 4 and the second removes B and returns 1.
        /// </summary>
        private int RemoveMuralsWithSingleConnection(List<WallInfo> walls)
        {
            var twoOrLessConnectedWalls = walls.Where(x => x.ConnectedWalls.Count < 2).ToList();
            var removed = 0;
            foreach (var wall in walls)
            {
                foreach (var mural in twoOrLessConnectedWalls)
                {
                    removed += wall.RemoveConnectedWall(mural) ? 1 : 0;
                }
            }
            foreach (var mural in twoOrLessConnectedWalls)
            {
                removed += walls.RemoveAll(x => x.Wall.GlobalId == mural.Wall.GlobalId);
            }
            return removed;
        }
    }
}
