/*
 * Opens an IFC file through Xbim and sets a scale factor from the project's length unit: 1000 when
 * the unit symbol is "m", otherwise 1. A geometry context is built only when the store holds no
 * geometry yet. All spaces are collected at construction. Walls, openings, object groups, murals
 * and curved-wall radii held in fields are exposed through properties that key them by GlobalId or
 * sort them. Space import turns a space's outline into a closed chain of lines wrapped as
 * BasicWall objects, and it also sets WallHeight from the space's bounding box.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Xbim.Common.Geometry;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BimLibrary.Diagnostics;
using BimImport.Import;
using Priteza.Geom2D;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Xbim.Common;
using Xbim.Ifc;
using Xbim.Ifc2x3.ProductExtension;
using Xbim.Ifc4.Interfaces;
using Xbim.IO;
using Xbim.ModelGeometry.Scene;
using static BimLibrary.IfcGeometry;


namespace BimLibrary
{
    public partial class IfcImporter : IDisposable
    {
        private const double TOLERANCE = 1e-9;

        private List<IIfcObject> m_murals = new List<IIfcObject>();
        private Dictionary<AbstractBuildingElement, Object3DGroup> m_objectToObject3dGroup;
        private List<IIfcWall> m_wallFor3dImport = new List<IIfcWall>();
        public List<WallInfo> m_wallsInfo;
        private List<OpeningElementInfo> m_openingElementsInfo;
        internal List<AbstractBuildingElement> m_objectsToImport;
        private readonly IfcStore m_ifcModel;
        public readonly List<IIfcSpace> m_ifcSpaces;
        private readonly Dictionary<IIfcWall, double> m_curvedWallRadiuses;
        private readonly Xbim3DModelContext m_context;
        public double globalScale = 1;
        private readonly Dictionary<WallInfo, Vector2D> m_wallExternalDirection;
        public double Elevation { get; private set; }
        public Point3D ProjectBildingCenter { get; set; }
        public DiagnosticForm DiagnosticForm;
        private readonly Dictionary<WallInfo, Tuple<double,double>> m_curvedWallExternalDirection;
        private readonly ArrayList m_availableForImportObjects;
        private double m_roomHeight;
        private bool m_isImportHappensThroughSpace;
        public List<BasicWall> WallLinesUsingSpaceData;
        /// <summary>
        /// When a worker is given, both opening the file and building the context report progress
        /// through worker.ReportProgress. The context is created only when GeometryStore is empty,
        /// so m_context stays null for files that already carry geometry.
        /// </summary>
        public IfcImporter(string fileName, BackgroundWorker worker = null)
        {
            if (worker != null)
            {
                m_ifcModel = IfcStore.Open(fileName, null, null, worker.ReportProgress);
                if (this.m_ifcModel.GeometryStore.IsEmpty)
                {
                    m_context = new Xbim3DModelContext(this.m_ifcModel);
                    m_context.CreateContext(worker.ReportProgress);
                }
            }
            else
            {
                m_ifcModel = IfcStore.Open(fileName);
                if (this.m_ifcModel.GeometryStore.IsEmpty)
                {
                    m_context = new Xbim3DModelContext(this.m_ifcModel);
                    m_context.CreateContext();
                }
            }

            var project = m_ifcModel.Instances.FirstOrDefault<IIfcProject>();
            // Scaling happens only for an SI length unit whose symbol is "m"; millimetres or a
            // missing unit keep a scale of 1. For example, a 3.2 m wall length becomes 3200.
            var unit = project.UnitsInContext.Units.Where<IIfcSIUnit>(x => x.UnitType == IfcUnitEnum.LENGTHUNIT).FirstOrDefault();
            if (unit != null && unit.Symbol == "m")
            {
                // IFC is in meters, convert to MM
                globalScale = 1000;
            }
            else
            {
                globalScale = 1;
            }
            m_availableForImportObjects = new();
            m_ifcSpaces = m_ifcModel.Instances.OfType<IIfcSpace>().ToList();
            m_wallsInfo = new();
            m_objectsToImport = new();
            m_openingElementsInfo = new();
            m_objectToObject3dGroup = new();
            m_wallExternalDirection = new();
            m_curvedWallExternalDirection = new();
            m_curvedWallRadiuses = new();
            WallLinesUsingSpaceData = new();
            // Storing a value below 1 makes the WallHeight getter return 2500 until a space import
            // sets a real height.
            WallHeight = 1e-9;
        }

        public double MinimumWallZ
        {
            get
            {
                // Uses only the wall of the first m_wallsInfo entry and returns the Z of Item1
                // from GetExtremumPoints.
                var result = GetExtremumPoints(m_wallsInfo?.FirstOrDefault()?.Wall);
                return result.Item1.Z;
            }
        }
        public Dictionary<string, Line2D> Walls
        {
            get
            {
                // Only straight walls are included, keyed by GlobalId. ToDictionary throws if two
                // straight walls share an id.
                return m_wallsInfo.Where(x => x.IfcWallType == IfcWallType.StraightWall).ToDictionary(x => x.Wall.GlobalId.ToString(), x => x.InnerLine);
            }
        }
        public Dictionary<string, string[]> Spaces
        {
            get
            {
                // Each array holds Name, LongName, the "Level" property value (null when that
                // property is absent) and ElevationWithFlooring, in that order.
                return m_ifcSpaces.ToDictionary(x => x.GlobalId.ToString(), x => new string[] { x.Name.ToString(), x.LongName.ToString(), GetPropertyByName(x, "Level")?.NominalValue?.ToString(), x.ElevationWithFlooring.ToString() });
            }
        }
        public Dictionary<string, Line2DCollection> Murals
        {
            get
            {
                // Distinct drops repeated wall references before keying. Walls whose shape comes
                // back null are removed by rebuilding the dictionary after the filter.
                var result = m_murals.OfType<IIfcWall>().Distinct().ToDictionary(x => x.GlobalId.ToString(), x => GetMuralShape(x)).Where(x => x.Value != null).ToDictionary(x => x.Key, x => x.Value);
                return result;
            }
        }
        public Dictionary<string, Line2DCollection> Slabs
        {
            get
            {
                // Same shaping as Murals, applied to slabs.
                var result = m_murals.OfType<IIfcSlab>().Distinct().ToDictionary(x => x.GlobalId.ToString(), x => GetMuralShape(x)).Where(x => x.Value != null).ToDictionary(x => x.Key, x => x.Value);
                return result;
            }
        }
        public Dictionary<string, double> RoundRadiuses
        {
            get
            {
                // A dictionary enumerates Keys and Values in matching order, so Zip pairs each
                // wall's GlobalId with its own radius.
                var result = m_curvedWallRadiuses.Keys.Select(x => x.GlobalId.ToString()).Zip(m_curvedWallRadiuses.Values, (k, v) => new { k, v }).ToDictionary(x => x.k, x => x.v);
                return result;
            }
        }
        public Dictionary<string, Object3DGroup> Objects
        {
            get
            {
                var objectGroups = m_objectToObject3dGroup.ToDictionary(x => x.Key, x => x.Value);
                // Elements sharing an id keep the group of the first element with that id.
                var result = objectGroups.Select(x => new { k = x.Key.GlobalId.ToString(), v = x.Value }).GroupBy(x => x.k).ToDictionary(g => g.Key, g => g.First().v);
                return result;
            }
        }
        public List<OpeningElementInfo> Windows
        {
            get
            {
                // Windows are sorted largest bounding-box volume first.
                var result = m_openingElementsInfo.Where(x => x.ifcBuildingElementType == IfcBuildingElementType.Window).OrderByDescending(x => GetBoundingBox(x.OpeningElement).Volume).ToList();
                return result;
            }
        }
        public List<OpeningElementInfo> Doors
        {
            get
            {
                // Doors are sorted largest bounding-box volume first, like windows.
                var result = m_openingElementsInfo.Where(x => x.ifcBuildingElementType == IfcBuildingElementType.Door).OrderByDescending(x => GetBoundingBox(x.OpeningElement).Volume).ToList();
                return result;
            }
        }
        public double WallHeight
        {
            get
            {
                // Any stored height under 1 is treated as unknown and reported as 2500.
                if (m_roomHeight < 1) return 2500;
                return m_roomHeight;
            }
            private set { m_roomHeight = value; }
        }

        /// <summary>
        /// IsFullModel is true when at least one wall exists and Have3dData is true when at least
        /// one space exists. The count covers every IIfcObject instance.
        /// </summary>
        public (bool? IsFullModel, bool? Have3dData, int? TotalObjectCount) GetBasicModelInformation(string pathToFile)
        {
            var instances = m_ifcModel.Instances;
            var wallFor3dImport = instances.FirstOrDefault<IIfcWall>();
            var m_ifcSpace = instances.FirstOrDefault<IIfcSpace>();
            var totalObjects = instances.OfType<IIfcObject>().Count();

            return (wallFor3dImport != null, m_ifcSpace != null, totalObjects);
        }

        public string GetIfcFilePath()
        {
            return m_ifcModel.FileName;
        }

        public bool IsAllDataAvailable()
        {
            var wall = m_ifcModel.Instances.FirstOrDefault<IIfcWall>();
            // Only the first wall in the model is checked.
            var wallWidth = GetDistance(wall, 1);
            var wallShape = wall?.Representation.Representations.FirstOrDefault(x => x.RepresentationType == "Curve2D")?.Items.OfType<Xbim.Ifc4.GeometryResource.IfcTrimmedCurve>().FirstOrDefault();
            double? radius = default;
            if (wallShape?.BasisCurve != null)
            {
                radius = (double)((IIfcCircle)wallShape.BasisCurve).Radius;
            }
            // Data counts as available when the first wall has a width from GetDistance or a
            // circular trimmed Curve2D radius.
            return wallWidth != null || radius != null;
        }

        public System.Drawing.Size GetOpeningSize(string openingId)
        {
            return GetOpeningSize(m_openingElementsInfo.FirstOrDefault(x => x.OpeningElement.GlobalId == openingId).OpeningElement);
        }

        public Object3D Read3DObject(string globalId)
        {
            var selectedSpace = m_ifcSpaces.FirstOrDefault(x => x.GlobalId == globalId);
            var result = new Object3DGroup();
            // The space's shapes are read with the true flag into a fresh group, passing
            // double.MaxValue and double.MinValue as the bounds.
            ReadSingleIfcProduct(GetProductShapes(selectedSpace, true), result, double.MaxValue, double.MinValue);
            return result;
        }

        public List<BasicWall> ImportUsingSpaceCoordinates(string globalId)
        {
            var selectedSpace = m_ifcSpaces.FirstOrDefault(x => x.GlobalId == globalId);
            var temp = ImportUsingSpaceCoordinates(selectedSpace, true);
            if (temp == null) return new List<BasicWall>();
            // An outline of three or fewer lines is rebuilt from the distinct XY positions of the
            // space's shape points. For example, a triangle of 3 lines is regenerated by
            // GetLinesFromPoints.
            if (temp.Count <= 3)
            {
                // The shape does not have more then 3 points in data, we have to rebuild the values based on points
                var points = GetProductShapePoints(GetProductShapes(selectedSpace, true)).Distinct().ToList();
                var points2d = points.Select(s => new Point2D(s.X, s.Y)).Distinct().ToList();
                temp = BimLibrary.IfcGeometry.GetLinesFromPoints(points2d).Select(item => new BasicWall()
                {
                    InnerLine = item
                }).ToList();
            }
            // Returns an empty list, never null, when the space yields no outline.
            return temp;
        }

        public List<BasicWall> ImportUsingSpaceCoordinates(IIfcSpace ifcSpace, bool usingTopFace)
        {
            var shapePoints = GetProductShapePoints(GetProductShapes(ifcSpace, false)).Distinct().ToList();
            var points2d = shapePoints.Select(x => new Point2D(x.X, x.Y)).Distinct().ToList();
            var spacePath = GetObjectHull2(ifcSpace, usingTopFace);
            var spaceBox = GetBoundingBox(ifcSpace);
            // Height is the bounding box's Z size scaled to millimetres. For example, a 2.7 m
            // space with scale 1000 gives 2700.
            WallHeight = spaceBox.SizeZ * globalScale;
            // Heights under 1 m (scaled) fall back to 2500 mm, the same default the getter uses.
            if (WallHeight < 1 * globalScale) WallHeight = 2500; // The seize of the space is calculated incorrectly
            // An empty hull returns null, which the string overload turns into an empty list.
            if (spacePath.GetNumCoords() == 0) return null;
            var line2DCollection = ShapeTools.CreateLinesFromShape(spacePath, new AffineTransform(), 1);
            // If the first line's start differs from the last line's end, a closing segment back
            // to the start is added. For example, lines A→B and B→C get C→A.
            if (line2DCollection.FirstOrDefault().GetP1() != line2DCollection.LastOrDefault().GetP2())
            {
                line2DCollection.Add(new Line2D(line2DCollection.LastOrDefault().GetP2(),
                    line2DCollection.FirstOrDefault().GetP1()));
            }
            var result = line2DCollection.Select(item => new BasicWall()
            {
                InnerLine = item
            }).ToList(); return result;
        }
    }
}
