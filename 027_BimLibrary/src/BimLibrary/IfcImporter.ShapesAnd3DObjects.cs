namespace BimLibrary
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using Priteza.Datamodel.Materials;
    using Priteza.Geom2D;
    using Priteza.Geom2D.Shapes;
    using Priteza.Geom3D;
    using Priteza.Geom3D.Objects3d;
    using Xbim.Common;
    using Xbim.Common.Geometry;
    using Xbim.Common.XbimExtensions;
    using Xbim.Ifc;
    using Xbim.Ifc4.GeometricConstraintResource;
    using Xbim.Ifc4.Interfaces;
    using Xbim.Ifc4.MeasureResource;
    using Xbim.Ifc4.SharedBldgElements;
    using Xbim.ModelGeometry.Scene;

    public partial class IfcImporter : IDisposable
    {
        /// <summary>
        /// Gets an end point of a curved wall.
        /// </summary>
        /// <param name="wall">Wall to calculate the end point from.</param>
        /// <param name="startPoint2D">Start point of the wall.</param>
        /// <param name="radius">Radius of the wall.</param>
        /// <param name="trim1">First trim value of the wall.</param>
        /// <param name="trim2">Second trim value of the wall.</param>
        /// <returns>End point of the wall.</returns>
        private Point2D GetCurvedWallEndPoint(IIfcWall wall, Point2D startPoint2D, IfcPositiveLengthMeasure radius, double trim1, double trim2)
        {
            // Adding TOLERANCE keeps the search radius above zero, so even a wall with no material
            // offset can still match a mesh point.
            double materialOffset = Math.Abs(this.GetMaterialOffset(wall)) + TOLERANCE;
            // The swept angle is the second trim minus the first. Trims of 30 and 120 give 90
            // degrees, so the half angle used below is 45 degrees.
            double trimDifference = trim2 - trim1;

            List<XbimShapeInstance> productShapeList = this.GetProductShapes(wall, true);
            List<Point3D> productPoints = this.GetProductShapePoints(productShapeList).Distinct().ToList();

            // Get all points, that are at the top most level.
            List<Point2D> topLevelPoints = productPoints.Where(x => Math.Abs(x.Z - (productPoints.Max(y => y.Z))) < TOLERANCE).Select(x => x.ToPointXY()).ToList();

            // Calculate the half of the angle between the center, start and end points.
            double halfTrimDifference = ((Math.PI) * ((0.5 * trimDifference)) / 180d);

            // Calculate the distance from the center to the start and end points.
            double pointsDistanceFromCenter = 2 * (double)radius * Math.Sin(halfTrimDifference);

            // Calculate the calculationEndPoint.
            Point2D endPoint2DNegative = IfcGeometry.TransformPoint(startPoint2D, Math.PI * (180 - (trimDifference / 2)) / 180, -pointsDistanceFromCenter);

            // Calculate the end points, that are perpendiculat to rotation 0.
            var angle = (Math.PI * (180 - trimDifference) / 180);
            // A and B lie at the same angle on opposite sides of the start point. The first one
            // that has a top-level mesh point within materialOffset is taken as the end point.
            Point2D transformPointA = IfcGeometry.TransformPoint(startPoint2D, angle, -pointsDistanceFromCenter);
            Point2D transformPointB = IfcGeometry.TransformPoint(startPoint2D, angle, pointsDistanceFromCenter);
            Point2D transformPoint = IfcGeometry.TransformPoint(startPoint2D, Math.PI * (180 - (trimDifference / 2)) / 180, pointsDistanceFromCenter);

            // Validate the rotated end points.
            Point2D endPoint2D = topLevelPoints.Any(x => x.Distance(transformPointA) <= materialOffset) ? transformPointA : transformPointB;
            // If no mesh point lies near A or B, the pair A/B is dropped. The half-angle candidates are
            // tried next, and the positive one is the fallback when neither matches.
            bool isValid = topLevelPoints.Any(x => x.Distance(endPoint2D) <= materialOffset);
            if (!isValid)
            {
                // The negative half-angle point is used only when the mesh confirms it. Otherwise
                // the positive one is returned without any check.
                return topLevelPoints.Any(x => x.Distance(endPoint2DNegative) <= materialOffset) ? endPoint2DNegative : transformPoint;
            }

            // Reached only when A or B is confirmed. A is preferred whenever it is near a
            // mesh point.
            return endPoint2D;
        }

        /// <summary>
        /// Gets the points of the wall's top outer edge.
        /// </summary>
        /// <param name="wall">Wall to calculate the edge points from.</param>
        /// <param name="generalPath">Wall's path.</param>
        /// <param name="center">Wall's center point.</param>
        /// <param name="centerLine">Wall's center line.</param>
        /// <returns>Edge points.</returns>
        private Line2D GetWallEdgePoints(WallInfo wall, Shape generalPath, Point2D center, Line2D centerLine)
        {
            // Get the general path top most points.
            var productShapeList = this.GetProductShapes(wall.Wall, true);
            // Passing the wall's bounding-box height limits GetTopFacePoints to the top of the
            // wall. The points are then flattened to XY for the 2D edge search.
            List<Point2D> productPoints = this.GetProductShapePoints(productShapeList, this.GetBoundingBox(wall.Wall).SizeZ).Select(x => x.ToPointXY()).ToList();

            // Add the points of the wall, connected to the end points of the current wall.
            List<Point2D> extendedPoints = new List<Point2D>();

            double materialOffsetX = this.GetMaterialOffset(wall.Wall);
            // The diagonal of a square whose side is twice the offset, rounded and then tripled.
            // For an offset of 5 this gives round(sqrt(100+100)) = 14, times 3 = 42.
            double offsetMultiplier = Math.Round(Math.Sqrt(Math.Pow(materialOffsetX * 2, 2) + Math.Pow(materialOffsetX * 2, 2)), MidpointRounding.AwayFromZero) * 3;

            // Points from connected walls are gathered so that a corner point shared with a
            // neighbour can become this wall's edge end.
            foreach (var connectedWall in wall.ConnectedWalls)
            {
                // Get the general path top most points.
                productShapeList = this.GetProductShapes(connectedWall.Wall, true);
                extendedPoints.AddRange(this.GetProductShapePoints(productShapeList, this.GetBoundingBox(connectedWall.Wall).SizeZ).Select(x => x.ToPointXY()));
            }

            // Filter out the points, that are not near the edge points of the current wall. Extended.
            List<Point2D> extendedPoints1 = new List<Point2D>();
            extendedPoints1.AddRange(extendedPoints.Where(x =>
            {
                // Only neighbour points near either end of this wall's centre line are kept.
                // Points elsewhere on the neighbour would pull the edge away.
                return x.Distance(centerLine.GetP1()) < offsetMultiplier || x.Distance(centerLine.GetP2()) < offsetMultiplier;
            }));

            productPoints.AddRange(extendedPoints1);
            // Distinct runs before the path filter, so duplicates from shared corners count once.
            // Only points inside the general path survive.
            productPoints = productPoints.Distinct().Where(generalPath.Contains).ToList();

            // extension of wall for corners
            List<Point2D> points1 = productPoints.Where(x => x.Distance(centerLine.GetP1()) < (offsetMultiplier + TOLERANCE)).ToList();
            // TOLERANCE widens the radius a little beyond the neighbour filter, so that points
            // right on that boundary are not lost.
            List<Point2D> points2 = productPoints.Where(x => x.Distance(centerLine.GetP2()) < (offsetMultiplier + TOLERANCE)).ToList();

            // The point chosen has the smallest combined distance to the centre and to P1. When
            // there is no candidate the result is NaN instead of an exception.
            Point2D p1 = points1.OrderBy(x => Math.Abs(x.Distance(center) + x.Distance(centerLine.GetP1()))).Any() ? points1.OrderBy(x => Math.Abs(x.Distance(center) + x.Distance(centerLine.GetP1()))).FirstOrDefault() : Point2D.NaN;
            Point2D p2 = points2.OrderBy(x => Math.Abs(x.Distance(center) + x.Distance(centerLine.GetP2()))).Any() ? points2.OrderBy(x => Math.Abs(x.Distance(center) + x.Distance(centerLine.GetP2()))).FirstOrDefault() : Point2D.NaN;

            // Either end can be Point2D.NaN, so callers must check for it.
            return new Line2D(p1, p2);
        }

        /// <summary>
        /// Gets the point of given product shape list.
        /// </summary>
        /// <param name="productShapeList">Product's shapes.</param>
        /// <param name="height">Hieght of the object.</param>
        /// <returns>Points.</returns>
        private List<Point3D> GetProductShapePoints(List<XbimShapeInstance> productShapeList, double height = double.NaN)
        {
            // A null shape list gives null, not an empty list. Both Read3D methods pass this
            // result on without checking it.
            if (productShapeList == null)
            {
                return null;
            }

            List<Point3D> result = new List<Point3D>();

            foreach (var item in productShapeList)
            {
                XbimShapeGeometry shapeGeometry = this.m_context.ShapeGeometry(item);
                MemoryStream geometryStream = new MemoryStream(((IXbimShapeGeometryData)shapeGeometry).ShapeData);
                BinaryReader reader = new BinaryReader(geometryStream);
                // Triangulations are stored in local coordinates. Transform puts them into the
                // model's placement before points are taken.
                XbimShapeTriangulation shape = reader.ReadShapeTriangulation();
                shape = shape.Transform(item.Transformation);

                List<int> linds = new List<int>();
                foreach (XbimFaceTriangulation face in shape.Faces)
                {
                    linds = linds.Concat(face.Indices).ToList();

                    // Each face adds only the points that GetTopFacePoints returns for the given
                    // height. With NaN, the default, that helper decides on its own.
                    result.AddRange(this.GetTopFacePoints(shape, face, height));
                }
            }

            // Scaling happens after collection so every point is scaled exactly once. A scale of 1
            // skips the pass.
            if (this.globalScale != 1)
            {
                for (int i = 0; i < result.Count; i++)
                {
                    result[i] = new Point3D((result[i].X * this.globalScale), (result[i].Y * this.globalScale), (result[i].Z * this.globalScale));
                }
            }

            return result;
        }

        /// <summary>
        /// Reads all 3D models.
        /// </summary>
        /// <returns>Object3D.</returns>
        public Object3D Read3DObject()
        {
            // Check if the model is empty.
            if (this.m_ifcModel.GeometryStore.IsEmpty)
            {
                // Geometry is meshed only when the store is empty, so a second call reuses the
                // existing triangulation.
                this.m_context.CreateContext(null, true);
            }

            // Create the objects for walls.
            Object3DGroup objct3d = new Object3DGroup();

            // Spaces are left out; only physical products are turned into meshes.
            var ifcProducts = this.m_ifcModel.Instances.OfType<IIfcProduct>().Where(x => x is not IIfcSpace).ToList();

            // Cm to m;
            double CmToM = 1000 / this.m_ifcModel.ModelFactors.OneMeter;

            foreach (IIfcProduct ifcProduct in ifcProducts)
            {
                // Get the product's shape instances.
                List<XbimShapeInstance> productShapeList = this.GetProductShapes(ifcProduct, true);
                List<Point3D> productPoints = this.GetProductShapePoints(productShapeList);

                this.ReadSingleIfcProduct(productShapeList, objct3d);
            }

            // Normals are rebuilt before scaling, once every child mesh has been added.
            objct3d.RebuildNormals();
            objct3d.Scale(CmToM, CmToM, CmToM);

            return objct3d;
        }

        /// <summary>
        /// Method for reading room products.
        /// </summary>
        /// <returns>3D object with all respective products</returns>
        public Object3D Read3DRoomObject()
        {
            if (this.m_ifcModel.GeometryStore.IsEmpty)
            {
                this.m_context.CreateContext(null, true);
            }

            Object3DGroup objct3d = new Object3DGroup();
            List<IIfcProduct> importObjectList = new List<IIfcProduct>();
            // Walls found during analysis take priority. The fallback list is used only when that
            // analysis found no walls.
            if (this.Walls.Any())
                importObjectList.AddRange(this.Walls.Select(x => (IIfcProduct)this.GetObjectByGlobalId(x.Key)));
            else
                importObjectList.AddRange(m_wallFor3dImport);
            // For windows and doors the opening element is meshed, not the window or door itself.
            importObjectList.AddRange(this.Windows.Select(x => x.OpeningElement));
            importObjectList.AddRange(this.Doors.Select(x => x.OpeningElement));
            importObjectList.AddRange(this.Objects.Select(x => (IIfcProduct)this.GetObjectByGlobalId(x.Key)));
            importObjectList.AddRange(this.Murals.Select(x => (IIfcProduct)this.GetObjectByGlobalId(x.Key)));

            // Cm to m;
            double CmToM = 1000 / this.m_ifcModel.ModelFactors.OneMeter;

            foreach (IIfcProduct ifcProduct in importObjectList)
            {
                // Get the product's shape instances.
                List<XbimShapeInstance> productShapeList = this.GetProductShapes(ifcProduct, true);
                List<Point3D> productPoints = this.GetProductShapePoints(productShapeList);

                this.ReadSingleIfcProduct(productShapeList, objct3d);
            }

            objct3d.RebuildNormals();
            objct3d.Scale(CmToM, CmToM, CmToM);

            return objct3d;
        }

        /// <summary>
        /// Read one object.
        /// </summary>
        /// <param name="productShapeList"></param>
        /// <param name="object3d"></param>
        ///  <param name="maxZZ"></param>
        /// <param name="minZZ"></param>
        private void ReadSingleIfcProduct(List<XbimShapeInstance> productShapeList, Object3DGroup object3d, double maxZZ = double.MaxValue, double minZZ = double.MinValue)
        {
            // All surface styles are read once per call and matched to each shape instance by
            // entity label.
            List<IIfcSurfaceStyle> allStyles = this.m_ifcModel.Instances.OfType<IIfcSurfaceStyle>().ToList();
            foreach (XbimShapeInstance shapeInstance in productShapeList)
            {
                XbimShapeGeometry shapeGeometry = this.m_context.ShapeGeometry(shapeInstance);
                MemoryStream geometryStream = new MemoryStream(((IXbimShapeGeometryData)shapeGeometry).ShapeData);
                BinaryReader reader = new BinaryReader(geometryStream);
                XbimShapeTriangulation shape = reader.ReadShapeTriangulation();
                shape = shape.Transform(shapeInstance.Transformation);

                IIfcSurfaceStyle iIfcSurfaceStyle = allStyles.FirstOrDefault(x => x.EntityLabel == shapeInstance.StyleLabel);

                Xbim.Ifc.XbimTexture texture;
                Xbim.Ifc.XbimColour color;
                Xbim.Ifc4.Interfaces.IIfcSurfaceStyleRendering rendering;
                Color materialColor;
                float transparency = 0;
                Material material = null;
                // If Material cannot be built, the exception is swallowed. The mesh is then added
                // with a null material and keeps no style colour.
                try
                {
                    material = new Material();
                }
                catch
                {
                }

                if (iIfcSurfaceStyle is not null && material is not null)
                {
                    texture = Xbim.Ifc.XbimTexture.Create(iIfcSurfaceStyle);
                    // Only the first colour map entry and the first style element are used. The
                    // alpha, red, green and blue fractions in 0..1 are scaled to 0..255.
                    color = texture.ColourMap[0];
                    rendering = iIfcSurfaceStyle.Styles[0] as Xbim.Ifc4.Interfaces.IIfcSurfaceStyleRendering;

                    materialColor = Color.FromArgb((int)(color.Alpha * 255), (int)(color.Red * 255), (int)(color.Green * 255), (int)(color.Blue * 255));

                    if (rendering is not null)
                    {
                        if (rendering.Transparency.HasValue)
                        {
                            transparency = (float)(double)rendering.Transparency.Value;
                        }
                    }

                    material = new Material(materialColor)
                    {
                        Reflectivity = color.DiffuseFactor,
                        SpecularMultiplier = color.SpecularFactor,
                        Transparency = transparency,
                    };
                }

                // The index stride below assumes three indices per triangle in every face.
                double localMaxZ = shape.Vertices.Max(x => x.Z);
                foreach (XbimFaceTriangulation face in shape.Faces)
                {
                    Point3DFCollection point3CFs = new Point3DFCollection();
                    Int32Collection cilist = new Int32Collection();
                    Vector3DFCollection vector3DFs = new Vector3DFCollection();
                    int i = 0;
                    for (int fPindex = 0; fPindex < face.Indices.Count; fPindex += 3, i += 3)
                    {
                        XbimPoint3D p1 = shape.Vertices[face.Indices[fPindex]]; // First Point
                        XbimPoint3D p2 = shape.Vertices[face.Indices[fPindex + 1]]; // Second Point
                        XbimPoint3D p3 = shape.Vertices[face.Indices[fPindex + 2]]; // Third Point
                        // A triangle is dropped when any vertex lies outside minZZ..maxZZ. The
                        // defaults, MaxValue and MinValue, keep every triangle.
                        if (maxZZ < p1.Z || maxZZ < p3.Z || maxZZ < p2.Z)
                        {
                            // Undoing the step keeps i equal to the number of points already
                            // added, so the indices stay consecutive after a skipped triangle.
                            i -= 3;
                            continue;
                        }

                        if (minZZ > p1.Z || minZZ > p3.Z || minZZ > p2.Z)
                        {
                            i -= 3;
                            continue;
                        }

                        point3CFs.Add(new Point3D(p1.X * this.globalScale, p1.Y * this.globalScale, p1.Z * this.globalScale));
                        point3CFs.Add(new Point3D(p2.X * this.globalScale, p2.Y * this.globalScale, p2.Z * this.globalScale));
                        point3CFs.Add(new Point3D(p3.X * this.globalScale, p3.Y * this.globalScale, p3.Z * this.globalScale));

                        cilist.AddTriangle(i, i + 1, i + 2, true);
                        // Every triangle in a face gets the face's first normal, which fits planar
                        // faces.
                        Vector3DF vector = new Vector3DF((float)(face.Normals.FirstOrDefault().Normal.X), (float)(face.Normals.FirstOrDefault().Normal.Y), (float)(face.Normals.FirstOrDefault().Normal.Z));
                        vector3DFs.AddRange(new Vector3DF[] { vector, vector, vector });
                    }

                    IndexedFaceSet indexedFaceSet = new IndexedFaceSet(point3CFs, cilist, vector3DFs, null, false);
                    // Double-sided rendering hides faces whose winding is flipped by the
                    // transform.
                    MaterialObejct3D material3DObj = new MaterialObejct3D(material, indexedFaceSet) { AllowDoubleSide = true };
                    object3d.Children.Add(material3DObj);
                }
            }
        }

        /// <summary>
        /// Formats the given line.
        /// </summary>
        /// <param name="line">Line to format.</param>
        /// <returns>Formatted line.</returns>
        private Line2D FormatLine(Line2D line)
        {
            // Rounding to two decimals lets endpoints that differ only by floating-point noise
            // compare as equal.
            return new Line2D(
                Math.Round(line.GetP1().X, 2),
                Math.Round(line.GetP1().Y, 2),
                Math.Round(line.GetP2().X, 2),
                Math.Round(line.GetP2().Y, 2));
        }

        /// <summary>
        /// Finds all walls from the given spaces.
        /// </summary>
        /// <param name="availableForImportObjects">All objects.</param>
        /// <param name="spaceCount">Element count.</param>
        /// <param name="useCustomWallSearch">Specifies, if wall loop should be fixed.</param>
        /// <returns>Connected walls.</returns>
        private IEnumerable<List<IIfcElement>> GetWallsFromSpace(IEnumerable availableForImportObjects, int spaceCount, bool useCustomWallSearch = false)
        {
            List<IIfcElement> resultWalls = new();

            // Declare the walls.
            IIfcWall[] availableWalls = availableForImportObjects.Cast<object>().ToArray().OfType<IIfcWall>().ToArray();

            // Get all walls, that are connected. First stage.
            foreach (IIfcWall wall in availableWalls)
            {
                // Every wall goes in together with its neighbours, so the first stage holds each
                // reachable wall. Distinct then removes the repeats.
                resultWalls.Add(wall);

                resultWalls.AddRange(useCustomWallSearch ? this.GetIntersectedWalls(availableWalls, wall) : GetConnectedWalls(availableWalls, wall));
            }

            resultWalls = resultWalls.Distinct().ToList();

            // Second stage.
            List<List<IIfcElement>> secondStageResults = new List<List<IIfcElement>>();
            // One group is built for each space. Each group starts from the first wall not yet
            // taken; once all are used, it starts from null.
            for (int j = 0; j < spaceCount; j++)
            {
                List<IIfcElement> secondStageResult = new List<IIfcElement>() { resultWalls.FirstOrDefault() };
                for (int i = 0; i < availableWalls.Count(); i++)
                {
                    // The next wall to expand is the first one in the group that is not yet
                    // consumed. The expansion stops when every member has been removed.
                    IIfcElement wall = secondStageResult.FirstOrDefault(x => resultWalls.Contains(x));
                    if (wall == null)
                    {
                        break;
                    }

                    secondStageResult.AddRange(useCustomWallSearch ? this.GetIntersectedWalls(availableWalls, (IIfcWall)wall) : GetConnectedWalls(availableWalls, wall));

                    // Removing by GlobalId stops a wall from being expanded twice, and keeps it
                    // out of the groups that follow.
                    resultWalls.RemoveAll(x => x.GlobalId == wall.GlobalId);
                }

                secondStageResults.Add(secondStageResult.Distinct().ToList());
            }

            return secondStageResults;
        }
    }
}
