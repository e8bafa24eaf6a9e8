/*
 * Reads an IFC file with Xbim, turns its walls into IfcWallInfo records through
 * IfcWallModelImporter, and runs a chain of 2D passes over their plan shapes: centre lines, shape
 * contact, junction points, start/end tagging and internal-wall marking. Import drives the passes
 * and then builds walls on the current level and a 3D preview. Order matters because each pass
 * reads fields that earlier ones write on the shared IfcWallInfo objects, such as Name,
 * CenterLine, Thickness, ConnectedWallsByShape and the position types in ConnectedPoints. Several
 * passes also reorder the caller's list in place. Length units come from the project's unit
 * assignment as a factor to millimetres, 304.8 for foot and 1000 for metre. Many steps open a
 * modal shape form to show intermediate geometry.
 */
using BimImport.ITest2;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Xbim.Common;
using Xbim.Common.Collections;
using Xbim.Ifc;
using Xbim.Ifc2x3.GeometricModelResource;
using Xbim.Ifc2x3.Interfaces;
using Xbim.Ifc2x3.MeasureResource;
using Xbim.IO;
using Xbim.ModelGeometry.Scene;




namespace BimImport.Import
{
    /// <summary>
    /// Keeps the store, spaces and walls of the most recently opened file. Each call to
    /// ImportIfcWallsInfo or Import replaces all three, so values from an earlier file do not carry
    /// over.
    /// </summary>
    public class IfcTest2
    {  
        /// <summary>
        /// Set by IfcStore.Open in ImportIfcWallsInfo and Import and overwritten on every open.
        /// Spaces and walls are read from its Instances.
        /// </summary>
        public IfcStore m_ifcModel;
        /// <summary>
        /// Created only when the opened store has no stored geometry. CreateContext then generates
        /// that geometry, which the wall importer can use.
        /// </summary>
        private Xbim3DModelContext m_context;    
        /// <summary>
        /// Stays null until a file has been opened, which is what makes Spaces return null. After
        /// an open it holds every IIfcSpace instance of that file, or an empty list if there are
        /// none.
        /// </summary>
        public List<IIfcSpace> m_ifcSpaces;
  
        /// <summary>
        /// Maps each space's GlobalId text to an array of name, long name and the nominal value of
        /// its "Level" property. The array's third element is null when GetPropertyByName finds no
        /// such property or the value is empty. ToDictionary throws an ArgumentException if two
        /// spaces share a GlobalId, and the map is rebuilt on every read.
        /// </summary>
        public Dictionary<string, string[]> Spaces
        {
            get
            {
                if (m_ifcSpaces == null)
                    return null;
                return m_ifcSpaces.ToDictionary(
                       x => x.GlobalId.ToString(),
                       x => new[]
                       { 
                         x.Name.ToString(),
                         x.LongName.ToString(),
                         GetPropertyByName(x, "Level")?.NominalValue?.ToString()
                       }
                    );
            }
        }

        /// <summary>
        /// This list is cleared and refilled with the walls of each file opened, before they are
        /// passed to ImportWalls.
        /// </summary>
        private List<IIfcWall> m_ifcWalls = new List<IIfcWall>();       

        /// <summary>
        /// Walks the object's IsDefinedBy relations, keeps only property-set definitions, and
        /// returns the first single-value property whose name text equals propertyName exactly,
        /// with case counting. Sets are searched in IsDefinedBy order, so the earliest matching set
        /// wins. It returns null when nothing matches, and also when a NullReferenceException
        /// occurs anywhere in the walk, so callers must handle null and cannot tell the two cases
        /// apart.
        /// </summary>
        public static IIfcPropertySingleValue GetPropertyByName(IIfcObject ifcObject, string propertyName)
        {
            try
            {
                foreach (var relDef in ifcObject.IsDefinedBy)
                {
                    if (relDef is IIfcRelDefinesByProperties relProp)
                    {
                        if (relProp.RelatingPropertyDefinition is IIfcPropertySet prop)
                        {
                            foreach (var property in prop.HasProperties.OfType<IIfcPropertySingleValue>())
                            {
                                // The comparison is an ordinary string equality, so "level" does
                                // not match "Level".
                                if (property.Name.Value.ToString() == propertyName) return property;
                            }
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
        /// Builds a fresh IfcWallModelImporter and hands it the spaces. No state of this class is
        /// read or written, so it works even before a file is opened if the caller supplies the
        /// spaces.
        /// </summary>
        public List<IfcSpaceInfo> ImportIfcSpacesInfo(List<IIfcSpace> ifcSpaces)
        {
            var ifcWallImporter = new IfcWallModelImporter();
            var ifcWallsInfo = ifcWallImporter.ImportSpaces(ifcSpaces);
            return ifcWallsInfo;
        }
           
        /// <summary>
        /// Opens the file, creates geometry when the store has none, refreshes m_ifcSpaces and
        /// m_ifcWalls, converts the walls, and only then derives the unit factor. The wall records
        /// therefore stay in file units, and scale is for the caller to apply. Scale stays 1.0 when
        /// the file has no project, the unit owner is not an IfcUnitAssignment, or the length unit
        /// is not foot, metre or millimetre.
        /// </summary>
        public List<IfcWallInfo> ImportIfcWallsInfo(string fileName, out double scale)
        {
            // Replaces any store opened earlier, so m_ifcModel always refers to the latest file.
            m_ifcModel = IfcStore.Open(fileName);
            // Geometry is generated only when missing. A file whose store already carries geometry
            // skips the context, and m_context keeps whatever it held before.
            if (m_ifcModel.GeometryStore.IsEmpty)
            {
                m_context = new Xbim3DModelContext(m_ifcModel);
                m_context.CreateContext();
            }

            // FirstOrDefault gives null when the file has no project, and the unit check below is
            // then skipped.
            IIfcProject ifcProject = m_ifcModel.Instances.FirstOrDefault<IIfcProject>();
            // The list is cleared rather than recreated, so its identity stays the same across
            // files while its contents change.
            m_ifcWalls.Clear();

            // Replaced rather than appended, so Spaces reflects only this file.
            m_ifcSpaces = m_ifcModel.Instances.OfType<IIfcSpace>().ToList();

            m_ifcWalls.AddRange(m_ifcModel.Instances.OfType<IIfcWall>().ToList());

            var ifcWallImporter = new IfcWallModelImporter();
            // The importer receives the walls in instance order. Later passes in this class may
            // reorder the resulting list.
            var ifcWallsInfo = ifcWallImporter.ImportWalls(m_ifcWalls);
          
            //check units
            scale = 1.0;
            if (ifcProject != null)
            {
                // The unit collection is read through its proxy set to reach the entity that owns
                // it. The as casts give null when the types differ.
                var proxySet = ifcProject.UnitsInContext.Units as ProxyItemSet<IfcUnit, IIfcUnit>;
                var ifcAssignment = proxySet.OwningEntity as IfcUnitAssignment;
                // When the owner is not an IfcUnitAssignment, this check fails and scale stays
                // 1.0.
                if (ifcAssignment != null)
                {
                    // Names are compared in upper case invariant form, so "Foot" and "FOOT" both
                    // match.
                    if (ifcAssignment.LengthUnitName.ToUpperInvariant() == "FOOT")
                    {
                        // For foot the scale is power * 304.8. With power 1 a coordinate of 3
                        // becomes 914.4.
                        scale = ifcAssignment.LengthUnitPower * 304.8;
                    }
                    else if(ifcAssignment.LengthUnitName.ToUpperInvariant() == "METRE")
                    {
                        // For metre the factor is power times 1000. With power 1 a length of 2.5
                        // becomes 2500.
                        scale = ifcAssignment.LengthUnitPower * 1000.0;
                    }
                    else if (ifcAssignment.LengthUnitName.ToUpperInvariant() == "MILLIMETRE")
                    {
                        // For millimetre the factor is 1. With power 1 a length of 200 stays
                        // 200.
                        scale = ifcAssignment.LengthUnitPower * 1.0;

                    }
                }
            }
            // The scale is returned through the out parameter; the list holds unscaled wall data.
            return ifcWallsInfo;
        }

        /// <summary>
        /// Runs the full pipeline on one file. Walls are converted, the passes below fill in their
        /// geometry and links, the walls are built on the current level with the unit scale, and
        /// the 3D group is shown in an ITestIFCForm before being returned. The form is modal, so
        /// the method returns only after it closes. The passes are called with showDebugDlg true,
        /// so their forms also appear one after another.
        /// </summary>
        public Priteza.Geom3D.Objects3d.Object3D Import(string fileName, BackgroundWorker worker = null)
        {            
            // Opens the file the same way ImportIfcWallsInfo does and resets the same shared
            // fields.
            m_ifcModel = IfcStore.Open(fileName);
            if (m_ifcModel.GeometryStore.IsEmpty)
            {
                m_context = new Xbim3DModelContext(m_ifcModel);
                m_context.CreateContext();
            }

            // Here the project's units are read directly below, so the file is expected to contain
            // a project.
            IIfcProject ifcProject = m_ifcModel.Instances.FirstOrDefault<IIfcProject>();
            m_ifcWalls.Clear();

            m_ifcSpaces = m_ifcModel.Instances.OfType<IIfcSpace>().ToList();

            m_ifcWalls.AddRange(m_ifcModel.Instances.OfType<IIfcWall>().ToList());
           
            var ifcWallImporter = new IfcWallModelImporter();
            // ifcWallsInfo is the single list that every later pass mutates and, in some passes,
            // reorders.
            var ifcWallsInfo = ifcWallImporter.ImportWalls(m_ifcWalls);
                        
            //check units
            var proxySet = ifcProject.UnitsInContext.Units as ProxyItemSet<IfcUnit, IIfcUnit>;
            var ifcAssignment = proxySet.OwningEntity as IfcUnitAssignment;
            // Only foot and metre are recognised here. Millimetre files keep scale 1.0.
            double scale = 1.0;
            // With no IfcUnitAssignment owner, scale stays 1.0 and coordinates go to the level
            // unchanged.
            if (ifcAssignment != null)
            {
                if(ifcAssignment.LengthUnitName.ToUpperInvariant() == "FOOT")
                {
                    scale = ifcAssignment.LengthUnitPower * 304.8;
                }
                else if(ifcAssignment.LengthUnitName.ToUpperInvariant() == "METRE")
                {
                    scale = ifcAssignment.LengthUnitPower * 1000.0;
                }
            }

            // Besides returning the outer outline, this call names the walls "Wall 1", "Wall 2"
            // and so on in list order and sets a first Thickness per wall. It also opens two modal
            // forms. The names matter later, because the label dictionaries in the passes are
            // keyed by them and reject duplicates.
            var outterGeneralPath = GetOutterRingsGeneralPath(ifcWallsInfo);

            // Sets each wall's CenterLine and Thickness. DetectWallsConnectionPoints uses the
            // centre-line ends to decide which junctions are end candidates, so this must run
            // before it.
            DetectCenterLineOfWall(ifcWallsInfo, true);

            // Records which walls touch by shape. The junction search only examines those pairs.
            DetectWallsConnectionsByShapes(ifcWallsInfo, true);

            // Fills ConnectedWalls and ConnectedPoints and tags each point as an end or a middle.
            // This needs the centre lines and the shape links from the previous steps.
            DetectWallsConnectionPoints(ifcWallsInfo, true);
            
            // Tags one end candidate per wall as Start or End by walking from wall to wall, and
            // replaces the list with the walk order.
            DetectStartEndPointsWalls2(ifcWallsInfo, true);

            // Marks walls that meet others at middle points as internal and adds any missing Start
            // or End point for the remaining walls.
            DetectInternalWalls(ifcWallsInfo, true);

            // Walls are created on whatever level is current when the import runs. Its height is
            // overwritten from the first wall.
            var currentLevel = Priteza.Framework.Get.CurLevel;
            // CreateRoomWalls may reverse ifcWallsInfo, so the 3D build and the form below see the
            // list in that order.
            CreateRoomWalls(ifcWallsInfo, currentLevel, scale);

            // External walls keep their own material; internal ones are recoloured red in the
            // returned group.
            var object3d = BuildObjec3d(ifcWallsInfo);

            var form = new ITestIFCForm();
            // GetGeneralPath renumbers wall names in the current list order, which by now can
            // differ from the first numbering because earlier passes reorder the list and may
            // reverse it.
            form.GeneralPath = GetGeneralPath(ifcWallsInfo);
            form.Redraw2D();
            form.SetObject3d(object3d);
            form.ShowDialog();
            return object3d;
        }
     
        /// <summary>
        /// Finds one junction point per pair of walls already linked by shape, records it in both
        /// walls' ConnectedPoints, and then classifies every recorded point per wall. The key
        /// nearest each centre-line end becomes UndefinedStartOrEnd and every other key becomes
        /// Middle. It needs CenterLine (from DetectCenterLineOfWall) and ConnectedWallsByShape
        /// (from DetectWallsConnectionsByShapes). The returned path, labels and circles are only
        /// for display; the real result is the state left on the walls.
        /// </summary>
        public (Priteza.Geom2D.Shapes.GeneralPath, Dictionary<string, Priteza.Geom2D.Point2D>, List<Tuple<Priteza.Geom2D.Point2D, double>>) DetectWallsConnectionPoints(List<IfcWallInfo> ifcWallsInfo, bool showDebugDlg = true)
        {
            var generalPath = new Priteza.Geom2D.Shapes.GeneralPath();                            
            var joinLinespoints = new Dictionary<string, Priteza.Geom2D.Point2D>();
            
            // All ordered pairs are visited. Because both walls are linked as soon as a point is
            // found, the reverse pair fails the ConnectedWalls check, so each touching pair is
            // handled once.
            foreach(var wall1 in ifcWallsInfo)
            {                              
                foreach(var wall2 in ifcWallsInfo)
                {                   
                    // Only pairs already in ConnectedWallsByShape are tested. A pair linked by an
                    // earlier call is skipped, so running this twice adds no second point.
                    if(wall1 != wall2 && !wall1.ConnectedWalls.Contains(wall2) && wall1.ConnectedWallsByShape.Contains(wall2))
                    {
                        // Called with the arguments false and 1.5. Pairs that yield no point stay
                        // unlinked in ConnectedWalls even though they touch by shape.
                        var intersectionPoints = BimImport.ITest2.IfcGeometryMathTool.GetIntersectionPoints
                            (wall1, wall2, false, 1.5);
                        if (intersectionPoints.Count > 0)
                        {                          
                            // Only the first returned point is used for the junction, whatever the
                            // number of hits.
                            var intPoint = intersectionPoints[0];
                            if (!wall1.ConnectedWalls.Contains(wall2))
                            {
                                wall1.ConnectedWalls.Add(wall2);
                            }

                            if (!wall2.ConnectedWalls.Contains(wall1))
                            {
                                wall2.ConnectedWalls.Add(wall1);
                            }

                            // If the wall already has an entry that GetConnectionPointInfo matches
                            // to this point, the new record is filed under that entry's key.
                            // Several neighbours meeting at one corner then share one key instead
                            // of creating near-duplicate keys that Add would have to keep apart.
                            var wallInfo = wall1.GetConnectionPointInfo(intPoint);                            
                            var wall1ConnectionPoint = intPoint;                           
                            if (wallInfo != null)
                            {
                                wall1ConnectionPoint = wallInfo.Point;
                            }
                            
                            // Each wall gets its own record object for the junction, listing both
                            // walls. Later passes can then change one wall's position type without
                            // touching the other's.
                            var wallPointInfo1 = new ConnectedWallPointInfo(wall1ConnectionPoint);
                            wallPointInfo1.Walls.Add(wall1);
                            wallPointInfo1.Walls.Add(wall2);
                            if (wallInfo == null)
                            {
                                var pointInfo1List =  new List<ConnectedWallPointInfo>();
                                pointInfo1List.Add(wallPointInfo1);
                                wall1.ConnectedPoints.Add(wall1ConnectionPoint, pointInfo1List);
                            }
                            else
                            {
                                wallPointInfo1.Point = wallInfo.Point;
                                wall1.ConnectedPoints[wallInfo.Point].Add(wallPointInfo1);
                            }

                            // The second wall does its own matching against its own keys, so its
                            // key for the same junction may differ from the first wall's.
                            var wallInfo1 = wall2.GetConnectionPointInfo(intPoint);
                            var wall2ConnectionPoint = intPoint;                            
                            if (wallInfo1 != null)
                            {
                                wall2ConnectionPoint = wallInfo1.Point;
                            }
                            
                            var wallPointInfo2 = new ConnectedWallPointInfo(wall2ConnectionPoint);
                            wallPointInfo2.Walls.Add(wall1);
                            wallPointInfo2.Walls.Add(wall2);
                            if (wallInfo1 == null)
                            {
                                var pointInfo2List = new List<ConnectedWallPointInfo>();
                                pointInfo2List.Add(wallPointInfo2);
                                wall2.ConnectedPoints.Add(wall2ConnectionPoint, pointInfo2List);
                            }
                            else
                            {
                                wallPointInfo2.Point = wallInfo1.Point;
                                wall2.ConnectedPoints[wallInfo1.Point].Add(wallPointInfo2);
                            }
                        }
                    }
                }
            }

            // Classification runs only after all junctions exist, because nearest-point tests
            // depend on the full key set. A wall with a single key has that key nearest both ends,
            // so it becomes UndefinedStartOrEnd.
            foreach(var wall in ifcWallsInfo)
            {                
                var keys = wall.ConnectedPoints.Keys.ToList();
                // For example, with a centre line from (0,0) to (4000,0) and keys (10,0), (2000,0)
                // and (3990,0), the first and last become end candidates and (2000,0) becomes
                // Middle.
                var mirrorPoint1 = Priteza.Geom2D.Shapes.Tools.LineTools.GetNearestPoint(wall.CenterLine.GetP1(), keys);
                var mirrorPoint2 = Priteza.Geom2D.Shapes.Tools.LineTools.GetNearestPoint(wall.CenterLine.GetP2(), keys);
                foreach (var item in wall.ConnectedPoints)
                {
                    // Keys are compared with the point type's == operator, so only the exact
                    // points GetNearestPoint returned count as ends.
                    if (item.Key == mirrorPoint1 || item.Key == mirrorPoint2)
                    {
                        foreach (var item2 in item.Value)
                        {
                            item2.PossitionType = ConnectedWallPointInfo.PointPossitionTypes.UndefinedStartOrEnd;
                        }
                    }
                    else
                    {
                        foreach (var item2 in item.Value)
                        {
                            item2.PossitionType = ConnectedWallPointInfo.PointPossitionTypes.Middle;
                        }
                    }                    
                }
            }

            // What follows only builds display data: centre lines, numbered point labels and
            // circles of radius half the thickness at each junction.
            var innerLinesPoints = new List<Tuple<Priteza.Geom2D.Point2D, double>>();
            generalPath = new Priteza.Geom2D.Shapes.GeneralPath();
            foreach (var ifcWall in ifcWallsInfo)
            {             
                generalPath.Append(ifcWall.CenterLine, false);             
                double step = 0;                                
                var index = 1;
                foreach (var item in ifcWall.ConnectedPoints)
                {                                                                                            
                    {
                        // Labels for one wall are stacked downward so they do not overlap. With
                        // thickness 200 the first label sits at the point, the second 300 lower
                        // and the third 600 lower.
                        Priteza.Geom2D.Point2D wallP1 = new Priteza.Geom2D.Point2D(item.Key.X, item.Key.Y - step);
                        // Dictionary.Add throws on a repeated key, so wall names must be unique.
                        // In Import the numbering done by GetOutterRingsGeneralPath keeps them
                        // distinct.
                        joinLinespoints.Add(ifcWall.Name + ";  Point_ " + index, wallP1);
                        index++;
                        step = step + ifcWall.Thickness * 1.5;
                        innerLinesPoints.Add(new Tuple<Priteza.Geom2D.Point2D, double>(item.Key, ifcWall.Thickness / 2.0));                      
                    }
                }
                
                var center = ifcWall.CenterLine.GetCenterPoint();
                // The wall name is placed two thicknesses below the midpoint of its centre line.
                center = new Priteza.Geom2D.Point2D(center.X, center.Y - ifcWall.Thickness * 2.0);
                joinLinespoints.Add(ifcWall.Name + "; ", center);                
            }

            // With showDebugDlg false nothing is shown, and callers still get the same tuple.
            if (showDebugDlg)
            {
                var shapeForm = new IdmShapeBuilder.IdmShapeForm();
                shapeForm.Text = "Detect walls connection points";
                shapeForm.GeneralPath = generalPath;              
                shapeForm.WallNames = joinLinespoints;
                shapeForm.WallPoints = innerLinesPoints;
                shapeForm.ShowDialog();
            }
            return (generalPath, joinLinespoints, innerLinesPoints);
        }

        /// <summary>
        /// Replaces each wall's CenterLine and Thickness using DetectCenterLineOfWallShape and
        /// places a name label one and a half thicknesses below each line's midpoint. The centre
        /// lines are then merged into one path for display. The returned tuple carries the centre
        /// lines in its second path and the label positions in its dictionary. Thickness written
        /// here replaces the value set by GetOutterRingsGeneralPath.
        /// </summary>
        public (Priteza.Geom2D.Shapes.GeneralPath, Priteza.Geom2D.Shapes.GeneralPath, Dictionary<string, Priteza.Geom2D.Point2D>) DetectCenterLineOfWall(
            List<IfcWallInfo> ifcWallsInfo, bool showDebugDlg = true)
        {
            var generalPath = new Priteza.Geom2D.Shapes.GeneralPath();
           
            var wallsNames = new Dictionary<string, Priteza.Geom2D.Point2D>();

            foreach (var ifcWall in ifcWallsInfo)
            {
                // The starting value is replaced by the out parameter before it is read.
                double thickness2 = 1.0;
                ifcWall.CenterLine = DetectCenterLineOfWallShape(ifcWall, out thickness2);
                ifcWall.Thickness = thickness2;            
                var center = ifcWall.CenterLine.GetCenterPoint();
                center = new Priteza.Geom2D.Point2D(center.X, center.Y - ifcWall.Thickness * 1.5);
                // Add throws on a repeated name, so this pass expects walls to be uniquely named
                // already.
                wallsNames.Add(ifcWall.Name + "; ", center);
            }

            var generalPath2 = new Priteza.Geom2D.Shapes.GeneralPath();

            foreach(var ifcWall in ifcWallsInfo)
            {
                generalPath2.Append(ifcWall.CenterLine, false);             
            }

            var area = new Priteza.Geom2D.Shapes.Area(generalPath2);
            
            // The modal form shows the centre lines with the wall names; nothing is drawn when
            // showDebugDlg is false.
            if (showDebugDlg)
            {                
                var shapeForm = new IdmShapeBuilder.IdmShapeForm();                               
                shapeForm.Text = "DetectCenterWallLine";
                shapeForm.GeneralPath = generalPath;
                shapeForm.GeneralPath2 = generalPath2;
                shapeForm.WallNames = wallsNames;
                shapeForm.ShowDialog();
            }

            var generalPath3 = new Priteza.Geom2D.Shapes.GeneralPath();
            
            var segments2 = Priteza.Geom2D.Shapes.Tools.ShapeTools.CreateSegmentsFromShape
                (area, Priteza.Geom2D.Shapes.AffineTransform.Empty, 10.0);
            var rings = Priteza.Geom2D.Shapes.Tools.RingTools.GetOutterRings(segments2);
            
            if (rings.Count > 0)
            {
                generalPath3 = Priteza.Geom2D.Shapes.Tools.RingTools.RingToGeneralPath(rings[0]);
            }
            return (generalPath, generalPath2, wallsNames);
        }

        /// <summary>
        /// Links every pair of walls whose Mural shapes touch or overlap, in both walls'
        /// ConnectedWallsByShape. Touching means a shape distance of at most 0.001, which absorbs
        /// rounding where faces meet exactly. The link is symmetric, so the reverse pair is skipped
        /// by the Contains check and each distance is computed once. The returned path, dictionary
        /// and list are new and empty, so the dialog, when shown, has nothing drawn; the useful
        /// result is the links left on the walls.
        /// </summary>
        public (Priteza.Geom2D.Shapes.GeneralPath, Dictionary<string, Priteza.Geom2D.Point2D>, List<Tuple<Priteza.Geom2D.Point2D, double>>)
            DetectWallsConnectionsByShapes(List<IfcWallInfo> ifcWallsInfo, bool showDebugDlg = true)
        {
            var generalPath = new Priteza.Geom2D.Shapes.GeneralPath();
            var joinLinespoints = new Dictionary<string, Priteza.Geom2D.Point2D>();
                                       
            foreach (var wall1 in ifcWallsInfo)
            {
                foreach (var wall2 in ifcWallsInfo)
                {           
                    if (wall1 != wall2 && !wall1.ConnectedWallsByShape.Contains(wall2))
                    {
                        // The distance is computed first. Overlapping shapes that give a positive
                        // distance still pass through the IntersectsArea test on the same line
                        // below.
                        var minDist = Priteza.Geom2D.Shapes.Tools.ShapeTools.GetDistanceBetweenShapes(wall1.Mural.Shape, wall2.Mural.Shape);
                        
                        if (minDist <= 0.001 || wall1.Mural.Shape.IntersectsArea(wall2.Mural.Shape))
                        {                        
                            if(!wall1.ConnectedWallsByShape.Contains(wall2))
                            {
                                wall1.ConnectedWallsByShape.Add(wall2);
                            }

                            if (!wall2.ConnectedWallsByShape.Contains(wall1))
                            {
                                wall2.ConnectedWallsByShape.Add(wall1);
                            }                            
                        }
                    }
                }
            }

            var innerLinesPoints = new List<Tuple<Priteza.Geom2D.Point2D, double>>();
            generalPath = new Priteza.Geom2D.Shapes.GeneralPath();
            
            if (showDebugDlg)
            {
                var shapeForm = new IdmShapeBuilder.IdmShapeForm();
                shapeForm.Text = "Detect walls connection points";
                shapeForm.GeneralPath = generalPath;                                
                shapeForm.WallNames = joinLinespoints;
                shapeForm.WallPoints = innerLinesPoints;
                shapeForm.ShowDialog();
            }
            return (generalPath, joinLinespoints, innerLinesPoints);
        }

        /// <summary>
        /// Sets InnerLine, OutterLine (through DetectInnerLineOfWallShape) and Thickness for every
        /// wall against the given outer outline, then shows inner lines against outer lines in a
        /// modal form on every call. The outline must already exist, for example from
        /// GetOutterRingsGeneralPath. Names are placed two thicknesses below each inner line's
        /// midpoint and must be unique because of Dictionary.Add.
        /// </summary>
        private void DetectInnerWallLine(List<IfcWallInfo> ifcWallsInfo, Priteza.Geom2D.Shapes.GeneralPath outterGeneralPath)
        {
            var generalPath = new Priteza.Geom2D.Shapes.GeneralPath();            
            var wallsNames = new Dictionary<string, Priteza.Geom2D.Point2D>();

            foreach (var ifcWall in ifcWallsInfo)
            {
                double thickness2 = 1.0;
                ifcWall.InnerLine = DetectInnerLineOfWallShape(ifcWall, outterGeneralPath, out thickness2);
                ifcWall.Thickness = thickness2;
                var center = ifcWall.InnerLine.GetCenterPoint();
                center = new Priteza.Geom2D.Point2D(center.X, center.Y - ifcWall.Thickness * 2.0);
                wallsNames.Add(ifcWall.Name + "; ", center);
            }

            var generalPath2 = new Priteza.Geom2D.Shapes.GeneralPath();

            foreach (var ifcWall in ifcWallsInfo)
            {
                generalPath.Append(ifcWall.InnerLine, false);                
                generalPath2.Append(ifcWall.OutterLine, false);
            }

            var shapeForm = new IdmShapeBuilder.IdmShapeForm();            
            shapeForm.Text = "DetectInnerWallLine";
            shapeForm.GeneralPath = generalPath;
            shapeForm.GeneralPath2 = generalPath2;            
            shapeForm.WallNames = wallsNames;          
            shapeForm.ShowDialog();
        }

        /// <summary>
        /// Walks the walls from neighbour to neighbour and turns one UndefinedStartOrEnd junction
        /// per wall into End (or Start), giving the neighbour there the opposite role. This leaves
        /// connected walls chained head to tail. The caller's list is then replaced by the visit
        /// order. Triangle trace with walls A, B and C: A's point shared with B becomes End and B's
        /// matching point becomes Start; B's only remaining candidate, shared with C, becomes End
        /// and C's becomes Start; C's point shared with A becomes End, A's becomes Start, and the
        /// loop ends because no walls remain.
        /// </summary>
        public (Priteza.Geom2D.Shapes.GeneralPath, Dictionary<string, Priteza.Geom2D.Point2D>) DetectStartEndPointsWalls2(
            List<IfcWallInfo> ifcWallsInfo, bool showDebugDlg = true)
        {
            var generalPath = new Priteza.Geom2D.Shapes.GeneralPath();
                        
            var wallsNames = new Dictionary<string, Priteza.Geom2D.Point2D>();

            var ifcWalls2 = new List<IfcWallInfo>(ifcWallsInfo);
            var ifcWalls3 = new List<IfcWallInfo>();
            var baseWall = ifcWallsInfo.FirstOrDefault();            
            IfcWallInfo nextWall = null;
            // ifcWalls2 holds the walls not yet visited and ifcWalls3 the visit order. The loop
            // ends when none remain unvisited.
            while (ifcWalls2.Count > 0)
            {
                // When the previous step chose a neighbour, the walk continues there; otherwise it
                // restarts at the first unvisited wall. This is also how a separate group of walls
                // gets its own chain.
                if(nextWall != null)
                {
                    baseWall = nextWall;
                    nextWall = null;
                }
                else
                {
                    baseWall = ifcWalls2[0];
                }                                  
                ifcWalls2.Remove(baseWall);

                if (!ifcWalls3.Contains(baseWall))
                {
                    ifcWalls3.Add(baseWall);
                }

                // The candidates are the wall's points still tagged UndefinedStartOrEnd. Points
                // already turned into Start or End by a neighbour's step no longer appear, which
                // keeps the walk moving forward.
                var baseWallMidlePoints = baseWall.GetConnectionPointsInfoByType(ConnectedWallPointInfo.PointPossitionTypes.UndefinedStartOrEnd);
                if(baseWallMidlePoints.Count >= 1)
                {
                    // The first candidate is the fallback. The loop below prefers a candidate
                    // where none of the other walls there reports ConnectedToMiddlePoint.
                    var baseWallConnectionPoint = baseWallMidlePoints[0];
                    foreach (var midlPoint in baseWallMidlePoints)
                    {
                        var result = false;

                        var connectedWalls = midlPoint.Walls.
                              Where(w => w != baseWall).ToList();
                        foreach (var connWall in connectedWalls)
                        {
                            if (connWall.ConnectedToMiddlePoint())
                            {
                                result = true;
                                break;
                            }                            
                        }

                        if (!result && midlPoint.Walls.Contains(baseWall))
                        {
                            baseWallConnectionPoint = midlPoint;                            
                            break;
                        }
                    }

                    // A wall gets End first and Start only if it already has an End. A wall that
                    // already has both is left as it is, and nextWall stays null, so the next
                    // iteration takes the first unvisited wall.
                    if (!baseWall.ContainsPointPossitionType(ConnectedWallPointInfo.PointPossitionTypes.End))
                    {                        
                        baseWallConnectionPoint.PossitionType = ConnectedWallPointInfo.PointPossitionTypes.End;

                        var nextWalls = baseWallConnectionPoint.Walls.
                                          Where(w => w != baseWall).ToList();

                        // nextWall is null at this point on every path, since the top of the loop
                        // clears it, so the neighbour is the first other wall listed at the chosen
                        // point.
                        if(nextWall == null)
                        {
                            nextWall = nextWalls.FirstOrDefault();                          
                        }
                                              
                        // The neighbour's own record at the same point becomes Start unless that
                        // wall already has a Start or the record is already End. A point therefore
                        // never flips from End back to Start.
                        if (!nextWall.ContainsPointPossitionType(ConnectedWallPointInfo.PointPossitionTypes.Start))
                        {
                            var pointInfo = nextWall.GetConnectionPointInfo(baseWallConnectionPoint.Point);
                            if(pointInfo.PossitionType != ConnectedWallPointInfo.PointPossitionTypes.End)
                            {
                                pointInfo.PossitionType = ConnectedWallPointInfo.PointPossitionTypes.Start;
                            }                          
                        }
                        
                    }
                    else if(!baseWall.ContainsPointPossitionType(ConnectedWallPointInfo.PointPossitionTypes.Start))
                    {
                        // Mirror of the branch above: this wall takes Start here and the
                        // neighbour's record at the point becomes End under the same guards.
                        baseWallConnectionPoint.PossitionType = ConnectedWallPointInfo.PointPossitionTypes.Start;
                        
                        var nextWalls = baseWallConnectionPoint.Walls.
                            Where(w => w != baseWall).ToList();

                        if (nextWall == null)
                        {
                            nextWall = nextWalls.FirstOrDefault();                            
                        }

                        if (!nextWall.ContainsPointPossitionType(ConnectedWallPointInfo.PointPossitionTypes.End))
                        {
                            var pointInfo = nextWall.GetConnectionPointInfo(baseWallConnectionPoint.Point);
                            if (pointInfo.PossitionType != ConnectedWallPointInfo.PointPossitionTypes.Start)
                            {
                                pointInfo.PossitionType = ConnectedWallPointInfo.PointPossitionTypes.End;
                            }                            
                        }                        
                    }
                }
            }

            // The caller's list is mutated, so every later pass and the final build work in this
            // visit order.
            ifcWallsInfo.Clear();
            ifcWallsInfo.AddRange(ifcWalls3);

            foreach(var wall in ifcWallsInfo)
            {
                // A wall with more than two junction keys keeps Start and End from the walk, and
                // any of its end candidates still left untouched become Middle2.
                if(wall.ConnectedPoints.Count > 2)
                {
                    //Some wall has middle point that connected to other walls middle points. 
                    var midleConnectionPoints = wall.GetConnectionPointsInfoByType(ConnectedWallPointInfo.PointPossitionTypes.UndefinedStartOrEnd);                    
                    foreach (var midleCp in midleConnectionPoints)
                    {
                        midleCp.PossitionType = ConnectedWallPointInfo.PointPossitionTypes.Middle2;
                    }
                }
                else if (wall.ConnectedPoints.Count > 1)
                {
                    var midleConnectionPoints = wall.GetConnectionPointsInfoByType(ConnectedWallPointInfo.PointPossitionTypes.UndefinedStartOrEnd);                    
                }
            }

            // Display path: a line from Start to End for each wall not marked internal. A wall
            // missing either point is left out.
            generalPath = new Priteza.Geom2D.Shapes.GeneralPath();
            foreach (var wall in ifcWallsInfo)
            {
                if (!wall.IsInternal)
                {
                    var startPoint = wall.GetPointByPossition(ConnectedWallPointInfo.PointPossitionTypes.Start);
                    var endPoint = wall.GetPointByPossition(ConnectedWallPointInfo.PointPossitionTypes.End);
                    if (startPoint.HasValue && endPoint.HasValue)
                    {
                        var line = new Priteza.Geom2D.Shapes.Line2D(startPoint.Value, endPoint.Value);
                        generalPath.Append(line, false);
                        var center = startPoint.Value;
                        center = new Priteza.Geom2D.Point2D(center.X, center.Y - wall.Thickness * 2.0);
                        // The start label goes two thicknesses below the start point and the end
                        // label two thicknesses above the end point, so both stay readable on
                        // short walls.
                        wallsNames.Add(wall.Name + "; Start Point ", center);
                        center = endPoint.Value;
                        center = new Priteza.Geom2D.Point2D(center.X, center.Y + wall.Thickness * 2.0);
                        wallsNames.Add(wall.Name + "; End Point ", center);
                    }
                }                
            }
            
            if (showDebugDlg)
            {
                var shapeForm = new IdmShapeBuilder.IdmShapeForm();
                shapeForm.GeneralPath = generalPath;               
                shapeForm.WallNames = wallsNames;              
                shapeForm.ShowDialog();
            }
            return (generalPath, wallsNames);
        }

        /// <summary>
        /// Assigns StartPoint and EndPoint by intersecting InnerLine values, an approach separate
        /// from the junction records above, and always shows the result in a modal form. It needs a
        /// non-empty list, because it reads the first element, and InnerLine set, for example by
        /// DetectInnerWallLine. It visits walls along neighbours where it can and finally replaces
        /// the caller's list with the visit order. Internal walls are visited but never linked.
        /// </summary>
        private void DetectStartEndPointsWalls(List<IfcWallInfo> ifcWallsInfo, Priteza.Geom2D.Shapes.GeneralPath outterGeneralPath)
        {
            var generalPath = new Priteza.Geom2D.Shapes.GeneralPath();            
            var wallsNames = new Dictionary<string, Priteza.Geom2D.Point2D>();
            var ifcWalls = new List<IfcWallInfo>(ifcWallsInfo);
            var ifcWalls2 = new List<IfcWallInfo>();
            var baseWall = ifcWalls[0];
            IfcWallInfo test = null;
            while (ifcWalls.Count > 0)
            {
                if(test != null)
                {
                    baseWall = test;
                    test = null;
                }
                else
                {
                    baseWall = ifcWalls[0];
                }              
                
                ifcWalls.Remove(baseWall);

                if (!ifcWalls2.Contains(baseWall))
                {
                    ifcWalls2.Add(baseWall);
                }

                // For each external base wall, every other external wall not yet connected is
                // tested. The last one that intersects becomes the fallback next wall.
                if (!baseWall.IsInternal)
                {
                    IfcWallInfo nextWall = null;
                    foreach (var wall in ifcWallsInfo)
                    {
                        if (baseWall != wall && !wall.IsInternal)
                        {
                            if(!baseWall.ConnectedWalls.Contains(wall))
                            {
                                {
                                    // A direct crossing of the two inner lines is tried first.
                                    var dddd = Priteza.Geom2D.Shapes.Tools.ShapeTools.GetIntersectionPoints(baseWall.InnerLine, wall.InnerLine);
                                    if (dddd.Count == 0)
                                    {
                                        var extendedLine2 = (Priteza.Geom2D.Shapes.Line2D)wall.InnerLine.Copy();
                                        // When the lines miss, copies of each inner line are moved
                                        // along their own direction by 3.5 thicknesses both ways.
                                        // This lets lines that stop short of a corner still meet.
                                        // With thickness 0.2 each copy is shifted by 0.7.
                                        extendedLine2.MoveToVector(wall.InnerLine.GetVector(true) * wall.Thickness * 3.5);
                                        var extendedLine4 = (Priteza.Geom2D.Shapes.Line2D)wall.InnerLine.Copy();
                                        extendedLine4.MoveToVector(-wall.InnerLine.GetVector(true) * wall.Thickness * 3.5);

                                        var extendedLineS1 = (Priteza.Geom2D.Shapes.Line2D)baseWall.InnerLine.Copy();
                                        extendedLineS1.MoveToVector(baseWall.InnerLine.GetVector(true) * baseWall.Thickness * 3.5);
                                        var extendedLineS2 = (Priteza.Geom2D.Shapes.Line2D)baseWall.InnerLine.Copy();
                                        extendedLineS2.MoveToVector(-baseWall.InnerLine.GetVector(true) * baseWall.Thickness * 3.5);

                                        var list1 = new List<Priteza.Geom2D.Shapes.Line2D>();
                                        list1.Add(baseWall.InnerLine);
                                        list1.Add(extendedLineS1);
                                        list1.Add(extendedLineS2);

                                        var list2 = new List<Priteza.Geom2D.Shapes.Line2D>();
                                        list2.Add(wall.InnerLine);
                                        list2.Add(extendedLine2);
                                        list2.Add(extendedLine4);

                                        // All nine pairs of original and shifted lines are tried
                                        // in order, and both loops stop at the first pair that
                                        // intersects.
                                        foreach (var item in list1)
                                        {
                                            foreach (var item2 in list2)
                                            {
                                                dddd = Priteza.Geom2D.Shapes.Tools.ShapeTools.GetIntersectionPoints(item, item2);
                                                if (dddd.Count > 0)
                                                {

                                                    break;
                                                }
                                            }

                                            if (dddd.Count > 0)
                                            {

                                                break;
                                            }
                                        }
                                    }

                                    if (dddd.Count > 0)
                                    {
                                        // Only the first intersection is used.
                                        var intPoint = dddd[0];
                                        var dist1 = baseWall.InnerLine.GetP1().Distance(intPoint);
                                        var dist2 = baseWall.InnerLine.GetP2().Distance(intPoint);
                                        // A point counts as a corner of a wall only if it lies
                                        // within 5.5 thicknesses of one of that wall's inner-line
                                        // ends. With thickness 0.2 that is 1.1.
                                        var dist = baseWall.Thickness * 5.5;

                                        // true means the base wall took End, so the other wall
                                        // should take Start; false means the base took Start; null
                                        // means the base took nothing, and the other wall fills
                                        // whichever of its points is still empty.
                                        bool? startPointFlag = null;
                                        if (dist1 < dist || dist2 < dist)
                                        {
                                            if (!baseWall.EndPoint.HasValue)
                                            {
                                                baseWall.EndPoint = intPoint;
                                                startPointFlag = true;
                                                // Following the wall that received the base's End
                                                // makes the walk continue around the outline in one
                                                // direction.
                                                test = wall;
                                            }
                                            else if (!baseWall.StartPoint.HasValue)
                                            {
                                                baseWall.StartPoint = intPoint;
                                                startPointFlag = false;
                                            }
                                        }

                                        dist1 = wall.InnerLine.GetP1().Distance(intPoint);
                                        dist2 = wall.InnerLine.GetP2().Distance(intPoint);
                                        dist = wall.Thickness * 5.5;
                                        if (dist1 < dist || dist2 < dist)
                                        {
                                            if (startPointFlag.HasValue)
                                            {
                                                if (startPointFlag.Value)
                                                {
                                                    if (!wall.StartPoint.HasValue)
                                                    {
                                                        wall.StartPoint = intPoint;
                                                    }
                                                }
                                                else
                                                {
                                                    if (!wall.EndPoint.HasValue)
                                                    {
                                                        wall.EndPoint = intPoint;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                if (!wall.StartPoint.HasValue)
                                                {
                                                    wall.StartPoint = intPoint;
                                                }
                                                else if (!wall.EndPoint.HasValue)
                                                {
                                                    wall.EndPoint = intPoint;
                                                }
                                            }
                                        }

                                        // Links are symmetric. The ConnectedWalls test above then
                                        // skips this pair when the other wall becomes the base.
                                        if (!baseWall.ConnectedWalls.Contains(wall))
                                        {
                                            baseWall.ConnectedWalls.Add(wall);
                                        }

                                        if (!wall.ConnectedWalls.Contains(baseWall))
                                        {
                                            wall.ConnectedWalls.Add(baseWall);
                                        }

                                        nextWall = wall;
                                    }
                                }
                            }
                        }
                    }
                    // Without a wall picked for the End chain, the last intersecting wall is used.
                    // If there was none, the next iteration takes the first unvisited wall.
                    if (test == null)
                    {
                        test = nextWall;
                    }                    
                }
            }

            ifcWallsInfo.Clear();
            ifcWallsInfo.AddRange(ifcWalls2);

            // Only external walls with both StartPoint and EndPoint set appear in the displayed
            // path.
            generalPath = new Priteza.Geom2D.Shapes.GeneralPath();
            foreach (var wall in ifcWallsInfo)
            {
                if (!wall.IsInternal)
                {
                    if (wall.StartPoint.HasValue)
                    {
                        if (wall.EndPoint.HasValue)
                        {
                            var line = new Priteza.Geom2D.Shapes.Line2D(wall.StartPoint.Value, wall.EndPoint.Value);
                            generalPath.Append(line, false);
                            var center = wall.StartPoint.Value;
                            center = new Priteza.Geom2D.Point2D(center.X, center.Y - wall.Thickness * 2.0);
                            wallsNames.Add(wall.Name + "; Start Point ", center);
                            center = wall.EndPoint.Value;
                            center = new Priteza.Geom2D.Point2D(center.X, center.Y + wall.Thickness * 2.0);
                            wallsNames.Add(wall.Name + "; End Point ", center);
                        }
                    }                                                    
                }
            }           

            var shapeForm = new IdmShapeBuilder.IdmShapeForm();            
            shapeForm.GeneralPath = generalPath;            
            shapeForm.WallNames = wallsNames;

            shapeForm.ShowDialog();
        }

        /// <summary>
        /// Takes the wall outline's edges, keeps the two long parallel faces that
        /// GetTwoBigParalellLines returns along with the thickness, and picks as inner the face
        /// whose midpoint lies farther from the outer outline. The other face becomes OutterLine.
        /// The inner face is then lengthened by Enlarge with 1.5 thicknesses, so with thickness 200
        /// the call is Enlarge(300). Any exception yields thickness 1.0 and an empty line, and
        /// OutterLine is then not updated.
        /// </summary>
        private Priteza.Geom2D.Shapes.Line2D DetectInnerLineOfWallShape(IfcWallInfo ifcWall, Priteza.Geom2D.Shapes.GeneralPath outterGeneralPath, out double thickness)
        {
            try
            {
                var lines = Priteza.Geom2D.Shapes.Tools.ShapeTools.CreateLinesFromShape(ifcWall.Mural.Shape, null, 1.0);
                var twoLines = IfcGeometryMathTool.GetTwoBigParalellLines(lines, out thickness);

                var innerLine = twoLines[0];

                // minDistance stays fixed at the first face's distance, so the second face wins
                // only when it is strictly farther; equal distances keep the first face as inner.
                double minDistance = outterGeneralPath.GetDistanceFromPoint(twoLines[0].GetCenterPoint());
                foreach (var currentLine in twoLines)
                {
                    var distance = outterGeneralPath.GetDistanceFromPoint(currentLine.GetCenterPoint());                
                    if (distance > minDistance)
                    {
                        innerLine = currentLine;                    
                    }
                }

                if(twoLines[0] != innerLine)
                {
                    ifcWall.OutterLine = twoLines[0];
                }
                else
                {
                    ifcWall.OutterLine = twoLines[1];
                }

                innerLine.Enlarge(thickness * 1.5);
                return innerLine;
            }
            catch (Exception)
            {
                thickness = 1.0;
                return new Priteza.Geom2D.Shapes.Line2D();
            }        
        }

        /// <summary>
        /// Builds the centre line from the two long parallel faces. From the middle of the first
        /// face it casts a segment along the face normal, half the face's length long, and tries
        /// the opposite normal if that misses. The hit on the second face gives the thickness, and
        /// the centre line runs through the midpoint of that segment. Example: faces 3000 long and
        /// 200 apart give thickness 200 and a centre 100 from the first face. The initial
        /// half-length is 200/1.15, about 173.9, and the line is then enlarged by 1500.
        /// </summary>
        private Priteza.Geom2D.Shapes.Line2D DetectCenterLineOfWallShape(IfcWallInfo ifcWall, out double thickness)
        {
            var lines = Priteza.Geom2D.Shapes.Tools.ShapeTools.CreateLinesFromShape(ifcWall.Mural.Shape);
            var twoLines = IfcGeometryMathTool.GetTwoBigParalellLines(lines, out thickness);

            var line1 = twoLines[0];
            var line2 = twoLines[1];

            //to prevent cross
            var line1Dir = line1.GetNormal(true);
            // The cast length is half the first face's length. For faces 300 long and 200 apart
            // the segment reaches only 150, neither direction hits, and the method returns an
            // empty line with the thickness from GetTwoBigParalellLines.
            Priteza.Geom2D.Point2D shiftPoint = line1.GetCenterPoint() + line1Dir * line1.Length / 2.0;
            var crossLine = new Priteza.Geom2D.Shapes.Line2D(line1.GetCenterPoint(), shiftPoint);
            var intersectionPoints = Priteza.Geom2D.Shapes.Tools.ShapeTools.GetIntersectionPoints(crossLine, line2);
            if(intersectionPoints.Count == 0)
            {
                shiftPoint = line1.GetCenterPoint() + -line1Dir * line1.Length / 2.0;
                crossLine = new Priteza.Geom2D.Shapes.Line2D(line1.GetCenterPoint(), shiftPoint);
                intersectionPoints = Priteza.Geom2D.Shapes.Tools.ShapeTools.GetIntersectionPoints(crossLine, line2);
            }

            var centerLine = new Priteza.Geom2D.Shapes.Line2D();
            if (intersectionPoints.Count > 0)
            {
                var cenLine = new Priteza.Geom2D.Shapes.Line2D(line1.GetCenterPoint(), intersectionPoints[0]);
                thickness = cenLine.Length;

                var newP1 = cenLine.GetCenterPoint() + line1.GetVector(true) * thickness / 1.15f;
                var newP2 = cenLine.GetCenterPoint() + -line1.GetVector(true) * thickness / 1.15f;

                centerLine = new Priteza.Geom2D.Shapes.Line2D(newP1, newP2);
                // The enlargement uses half of the longer face, so a wall whose faces differ in
                // length is sized by the longer one.
                if (line1.Length > line2.Length)
                {
                    centerLine.Enlarge(line1.Length / 2.0);
                }
                else
                {
                    centerLine.Enlarge(line2.Length / 2.0);
                }                
            }
            return centerLine;
        }

        /// <summary>
        /// Names the walls "Wall 1" onward in the list's current order, sets Thickness from the two
        /// long parallel faces, and returns all wall outlines appended into one path for display. A
        /// wall whose list position changed since the last numbering gets a new name.
        /// </summary>
        public Priteza.Geom2D.Shapes.GeneralPath GetGeneralPath(List<IfcWallInfo> ifcWallsInfo)
        {
            Priteza.Geom2D.Shapes.GeneralPath generalPath = new Priteza.Geom2D.Shapes.GeneralPath();
            int wallname = 0;

            foreach (IfcWallInfo ifcWallInfo in ifcWallsInfo)
            {
                ifcWallInfo.Name = "Wall " + (++wallname);

                var mural = ifcWallInfo.Mural;
                
                generalPath.Append(mural.Shape, false);

                var lines = Priteza.Geom2D.Shapes.Tools.ShapeTools.CreateLinesFromShape(ifcWallInfo.Mural.Shape);
                double thickness = 0;
                IfcGeometryMathTool.GetTwoBigParalellLines(lines, out thickness);

                ifcWallInfo.Thickness = thickness;
            }
            var correntArea = new Priteza.Geom2D.Shapes.Area(generalPath);            
            
            return generalPath;
        }

        /// <summary>
        /// Numbers and measures the walls like GetGeneralPath, then merges their outlines into one
        /// Area, splits it into segments with the argument 10.0, and takes the outer rings. The
        /// first ring becomes the returned outline, and an empty path is returned when there is
        /// none. Two modal forms are shown on every call, first the raw outlines and then the
        /// outline.
        /// </summary>
        public Priteza.Geom2D.Shapes.GeneralPath GetOutterRingsGeneralPath(List<IfcWallInfo> ifcWallsInfo)
        {
            Priteza.Geom2D.Shapes.GeneralPath generalPath = new Priteza.Geom2D.Shapes.GeneralPath();
            int wallname = 0;

            foreach (IfcWallInfo ifcWallInfo in ifcWallsInfo)
            {
                ifcWallInfo.Name = "Wall " + (++wallname);

                var mural = ifcWallInfo.Mural;

                generalPath.Append(mural.Shape,false);

                var lines = Priteza.Geom2D.Shapes.Tools.ShapeTools.CreateLinesFromShape(ifcWallInfo.Mural.Shape);
                double thickness = 0;
                IfcGeometryMathTool.GetTwoBigParalellLines(lines, out thickness);

                ifcWallInfo.Thickness = thickness;
            }

      

            var correntArea = new Priteza.Geom2D.Shapes.Area(generalPath);

            var shapeForm = new IdmShapeBuilder.IdmShapeForm();
            shapeForm.GeneralPath = generalPath;
            shapeForm.ShowDialog();

            var outterGeneralPath = new Priteza.Geom2D.Shapes.GeneralPath();
            
            var segments2 = Priteza.Geom2D.Shapes.Tools.ShapeTools.CreateSegmentsFromShape
                (correntArea, Priteza.Geom2D.Shapes.AffineTransform.Empty, 10.0);
            var rings = Priteza.Geom2D.Shapes.Tools.RingTools.GetOutterRings(segments2);

            if (rings.Count > 0)
            {
                outterGeneralPath = Priteza.Geom2D.Shapes.Tools.RingTools.RingToGeneralPath(rings[0]);
            }

            shapeForm = new IdmShapeBuilder.IdmShapeForm();
            shapeForm.GeneralPath = outterGeneralPath;
            shapeForm.ShowDialog();
            return outterGeneralPath;
        }

        /// <summary>
        /// First marks as internal, in both IsInternal and IsInternalAlg2, every wall for which
        /// ConnectedToMiddlePoint is true. For each remaining wall that has only one of Start and
        /// End, it adds the missing one at the centre-line end farther from the existing point.
        /// Example: centre line (0,0) to (4000,0) with End at (3950,0) gets a new Start at (0,0).
        /// ConnectedPoints.Add throws if that end is already a key. The outline built afterwards is
        /// only shown, not returned.
        /// </summary>
        public void DetectInternalWalls(List<IfcWallInfo> ifcWallsInfo,
            bool showDebugDlg = true)
        {
            Priteza.Geom2D.Shapes.GeneralPath generalPath;
           
            foreach (var wall in ifcWallsInfo)
            {                
                var pointsPos = wall.GetConnectionPointsPossitionType(ConnectedWallPointInfo.PointPossitionTypes.Middle);

                if (wall.ConnectedToMiddlePoint())
                {
                    wall.IsInternal = true;
                    wall.IsInternalAlg2 = true;
                }
            }
                                    
            foreach (var wall in ifcWallsInfo)
            {
                if(!wall.IsInternal)
                {
                    var startPoint = wall.GetPointByPossition(ConnectedWallPointInfo.PointPossitionTypes.Start);
                    var endPoint = wall.GetPointByPossition(ConnectedWallPointInfo.PointPossitionTypes.End);
                    if (startPoint.HasValue || endPoint.HasValue)
                    {
                        if(!startPoint.HasValue)
                         {
                            var points = new List<Priteza.Geom2D.Point2D>();
                            points.Add(wall.CenterLine.GetP1());
                            points.Add(wall.CenterLine.GetP2());
                            // The end nearest the existing point is removed, so points[0] is the
                            // opposite end of the centre line.
                            var nearestPoint = Priteza.Geom2D.Shapes.Tools.LineTools.GetNearestPoint(endPoint.Value, points);
                            points.Remove(nearestPoint);

                            var connectionPointInfo = new ConnectedWallPointInfo(points[0]);
                            connectionPointInfo.PossitionType = ConnectedWallPointInfo.PointPossitionTypes.Start;
                            connectionPointInfo.Walls.Add(wall);
                            // The new entry lists only this wall, so it counts as a free end with
                            // no connected neighbour.
                            wall.ConnectedPoints.Add(connectionPointInfo.Point, new List<ConnectedWallPointInfo>() { connectionPointInfo });
                        }

                        if (!endPoint.HasValue)
                        {
                            var points = new List<Priteza.Geom2D.Point2D>();
                            points.Add(wall.CenterLine.GetP1());
                            points.Add(wall.CenterLine.GetP2());
                            var nearestPoint = Priteza.Geom2D.Shapes.Tools.LineTools.GetNearestPoint(startPoint.Value, points);
                            points.Remove(nearestPoint);

                            var connectionPointInfo = new ConnectedWallPointInfo(points[0]);
                            connectionPointInfo.PossitionType = ConnectedWallPointInfo.PointPossitionTypes.End;
                            connectionPointInfo.Walls.Add(wall);
                            wall.ConnectedPoints.Add(connectionPointInfo.Point, new List<ConnectedWallPointInfo>() {connectionPointInfo });
                        }
                    }
                }
            }


            generalPath = new Priteza.Geom2D.Shapes.GeneralPath();
            foreach (var wall in ifcWallsInfo)
            {
                if (!wall.IsInternal)
                {
                    var startPoint = wall.GetPointByPossition(ConnectedWallPointInfo.PointPossitionTypes.Start);
                    var endPoint = wall.GetPointByPossition(ConnectedWallPointInfo.PointPossitionTypes.End);
                    if (startPoint.HasValue && endPoint.HasValue)
                    {
                        var line = new Priteza.Geom2D.Shapes.Line2D(startPoint.Value, endPoint.Value);
                        generalPath.Append(line, true);

                        // A free Start or End with no connected walls adds a zero-length line at
                        // that point to the displayed path.
                        if (wall.GetConnectedWalls(ConnectedWallPointInfo.PointPossitionTypes.Start).Count == 0)
                        {
                            var line2 = new Priteza.Geom2D.Shapes.Line2D(startPoint.Value, new Priteza.Geom2D.Point2D(startPoint.Value.X, startPoint.Value.Y));
                            generalPath.Append(line2, true);
                        }

                        if(wall.GetConnectedWalls(ConnectedWallPointInfo.PointPossitionTypes.End).Count == 0)
                        {
                            var line2 = new Priteza.Geom2D.Shapes.Line2D(endPoint.Value, new Priteza.Geom2D.Point2D(endPoint.Value.X, endPoint.Value.Y));
                            generalPath.Append(line2, true);
                        }
                    }
                }
            }

            if(showDebugDlg)
            {
                var shapeForm = new IdmShapeBuilder.IdmShapeForm();
                shapeForm.Text = "***************** 2";
                shapeForm.GeneralPath = generalPath;            
                shapeForm.ShowDialog();
            }

            // The Start-End lines are merged and reduced to their first outer ring for the second
            // form.
            var area = new Priteza.Geom2D.Shapes.Area(generalPath);
            var generalPath2 = new Priteza.Geom2D.Shapes.GeneralPath();

            var segments = Priteza.Geom2D.Shapes.Tools.ShapeTools.CreateSegmentsFromShape
                (area, Priteza.Geom2D.Shapes.AffineTransform.Empty, 10.0);
            var rings = Priteza.Geom2D.Shapes.Tools.RingTools.GetOutterRings(segments);
            
            if (rings.Count > 0)
            {
                generalPath2 = Priteza.Geom2D.Shapes.Tools.RingTools.RingToGeneralPath(rings[0]);
            }
            
            if (showDebugDlg)
            {
                var shapeForm = new IdmShapeBuilder.IdmShapeForm();                
                shapeForm.Text = "OutterGeneralPath 2";                
                shapeForm.GeneralPath = generalPath2;
                shapeForm.ShowDialog();
            }
        }

      

        /// <summary>
        /// Groups external walls into rings by repeatedly following the first wall connected at
        /// each wall's Start. A ring closes on returning to its first wall, and the next ring
        /// starts at the next unplaced wall, including after a dead end. It returns the rings keyed
        /// by their first wall, or null for an empty list. Rings whose walls all lie in the ring
        /// with the most walls are dropped. If more than one ring then remains, walls of every ring
        /// except the one with the largest merged area are marked internal. At least one external
        /// wall is required, since ring[0] is read.
        /// </summary>
        public Dictionary<IfcWallInfo, List<IfcWallInfo>> DetectlWallsRings(List<IfcWallInfo> ifcWallsInfo,
            bool showDebugDlg = true)
        {
            if (ifcWallsInfo.Count == 0)
            {
                return null;
            }

            var ring = new List<IfcWallInfo>();
            foreach (IfcWallInfo ring1 in ifcWallsInfo)
            {
                if (!ring1.IsInternal)
                {
                    ring.Add(ring1);
                }
            }

            // The walk is capped at twice the wall count, so 6 walls allow at most 12 steps even
            // if the links never close a ring.
            var maxCount = ifcWallsInfo.Count * 2;
            var ringsData = new Dictionary<IfcWallInfo, List<IfcWallInfo>>();
            var ringInfo = ring[0];
            var baseRingInfo = ringInfo;
            // Each ring's list starts with its key wall, so a closed ring lists its walls in
            // walking order.
            ringsData.Add(ringInfo, new List<IfcWallInfo>());
            ringsData[ringInfo].Add(ringInfo);
            ring.Remove(ringInfo);
            var count = 0;
            do
            {
                var connectedWalls = baseRingInfo.GetConnectedWalls(ConnectedWallPointInfo.PointPossitionTypes.Start);
                var nextRingInfo = connectedWalls.FirstOrDefault();
                // A neighbour already placed in a ring is treated as a dead end.
                if (nextRingInfo != null && nextRingInfo != ringInfo && !ring.Contains(nextRingInfo))
                {
                    nextRingInfo = null;
                }

                if (nextRingInfo == null || ring.Contains(nextRingInfo) || nextRingInfo == ringInfo)
                {
                    if (nextRingInfo == ringInfo)
                    {
                        //New ring detected
                        if (ring.Count > 0)
                        {
                            ringInfo = ring[0];
                            ring.Remove(ringInfo);                        
                            ringsData.Add(ringInfo, new List<IfcWallInfo>());
                            ringsData[ringInfo].Add(ringInfo);
                            baseRingInfo = nextRingInfo = ringInfo;
                        }
                    }
                    else if (nextRingInfo != null)
                    {
                        //Add to current ring
                        ringsData[ringInfo].Add(nextRingInfo);
                        ring.Remove(nextRingInfo);
                        baseRingInfo = nextRingInfo;
                    }

                    // After a dead end, the next unplaced external wall starts a new ring, so one
                    // open chain does not stop the grouping.
                    if(nextRingInfo == null && ring.Count > 0)
                    {
                        while (ring.Count > 0)
                        {
                            ringInfo = ring[0];

                            if (ringInfo.IsInternal)
                            {
                                ring.Remove(ringInfo);
                            }
                            else if (ringInfo != null)
                            {
                                break;
                            }
                        }

                        if(ringInfo!= null)
                        {
                            ring.Remove(ringInfo);
                            ringsData.Add(ringInfo, new List<IfcWallInfo>());
                            ringsData[ringInfo].Add(ringInfo);
                            baseRingInfo = nextRingInfo = ringInfo;
                        }
                    }
                }

                // The loop stops as soon as every external wall has been placed, which can come
                // before the cap.
                if (ring.Count == 0)
                {
                    break;
                }
            } while (++count < maxCount);


            // The ring with the most walls is kept; on a tie the first one in dictionary order
            // stays.
            var maxRing = ringsData.Values.FirstOrDefault();

            foreach(var ring2 in ringsData.Values)
            {
                if(maxRing.Count < ring2.Count)
                {
                    maxRing = ring2;
                }
            }

            //Remove rings where all walls reside on other ring. Rings inside rings are not needed.
            var delWalls = new List<IfcWallInfo>();
            foreach(var item in ringsData.Keys)
            {
                if(maxRing != ringsData[item])
                {
                    var commonCount = 0;
                    foreach(var item2 in ringsData[item])
                    {
                        if(maxRing.Contains(item2))
                        {
                            commonCount++;
                        }                        
                    }

                    if(commonCount == ringsData[item].Count)
                    {
                        delWalls.Add(item);
                    }
                    
                }
            }

            foreach(var item in delWalls)
            {
                ringsData.Remove(item);
            }

            var areaRings = new Dictionary<IfcWallInfo, Priteza.Geom2D.Shapes.Area>();

            // With a single ring left nothing is marked internal. Otherwise the ring with the
            // largest merged area is taken as the outer one.
            if (ringsData.Count > 1)
            {
                //Find biggest ring
                foreach (var item in ringsData.Keys)
                {
                    Priteza.Geom2D.Shapes.GeneralPath generalPath = new Priteza.Geom2D.Shapes.GeneralPath();
                    foreach (var r in ringsData[item])
                    {
                        var mural = r.Mural;
                        generalPath.Append(mural.Shape, false);
                    }

                    var area = new Priteza.Geom2D.Shapes.Area(generalPath);
                    areaRings.Add(item, area);
                }

                var tempArea = 0.0;
                IfcWallInfo mainRingWall = null;
                foreach (var item in areaRings)
                {
                    // Only a strictly larger area replaces the current choice, so if every area is
                    // 0 no ring is chosen and every remaining ring's walls are marked internal.
                    var area = item.Value.CalculateArea();
                    if(area > tempArea)
                    {
                        tempArea = area;
                        mainRingWall = item.Key;
                    }
                }

                foreach (var item in areaRings)
                {
                    if (item.Key != mainRingWall)
                    {                        
                        foreach (var innerRingPart in ringsData[item.Key])
                        {
                            innerRingPart.IsInternal = true;
                            innerRingPart.IsInternalAlg2 = true;
                        }
                    }
                }
            }

            return ringsData;
        }

        /// <summary>
        /// Marks a wall internal when both its shape's bounding-box centre and its centre-line
        /// midpoint are farther than 1.25 thicknesses from the outer outline. With thickness 200
        /// the limit is 250, so a wall whose nearer point is 300 away is internal and one at 240 is
        /// not. Walls are only ever set internal here, never cleared.
        /// </summary>
        public void DetectInternalWalls(List<IfcWallInfo> ifcWallsInfo, Priteza.Geom2D.Shapes.GeneralPath outterGeneralPath)
        {
            foreach (var ifcWall in ifcWallsInfo)
            {
                var distToCenter = outterGeneralPath.GetDistanceFromPoint(ifcWall.Mural.Shape.GetBounds().Center);
                var distToCenterLine = outterGeneralPath.GetDistanceFromPoint(ifcWall.CenterLine.GetCenterPoint());
                var dist = Math.Min(distToCenter, distToCenterLine);
                if (!(dist <= ifcWall.Thickness + ifcWall.Thickness / 4.0))
                {
                    ifcWall.IsInternal = true;
                }
            }
        }
    
        /// <summary>
        /// Puts external walls' Mural objects in one group and internal ones in another, builds 3D
        /// for each, recolours every material object of the internal group red, and returns both as
        /// children of a new group. External walls come first among the children.
        /// </summary>
        public Priteza.Geom3D.Objects3d.Object3D BuildObjec3d(List<IfcWallInfo> ifcWallsInfo)
        {            
            var roomElements = new Priteza.Datamodel.Architect.GroupObjects.GroupObject();
            var roomElements2 = new Priteza.Datamodel.Architect.GroupObjects.GroupObject();

            foreach(var wall in ifcWallsInfo)
            {
                if (!wall.IsInternal)
                {
                    roomElements.Add(wall.Mural);                    
                }
                else
                {
                    roomElements2.Add(wall.Mural);
                }
            }

            var object3d = roomElements.Create3DObject() as Priteza.Geom3D.Objects3d.Object3DGroup;
            var object3d2 = roomElements2.Create3DObject() as Priteza.Geom3D.Objects3d.Object3DGroup;            
            // Every child of the internal group has its materials replaced, so the original
            // materials of internal walls are not kept in this preview.
            foreach (var obj in object3d2.Children)
            {
                var matObjs = Priteza.Framework.Util.Util.GetMaterialObjects(obj);
                foreach (var matObj in matObjs)
                {
                    matObj.Material = new Priteza.Datamodel.Materials.Material(System.Drawing.Color.Red);
                }
            }


            var object3D3 = new Priteza.Geom3D.Objects3d.Object3DGroup();
            object3D3.Children.Add(object3d);
            object3D3.Children.Add(object3d2);

            return object3D3;
        }

        /// <summary>
        /// Estimates each wall's thickness as its shortest edge, takes the largest of those, and
        /// marks a wall internal when its bounds centre lies farther from the outer ring of all
        /// walls than 0.6 times that largest thickness. The offset is half of it times 20 percent,
        /// so for 250 the offset is 25 and the limit 150. A modal form with the raw outlines is
        /// shown on every call. Walls are only set internal, never cleared.
        /// </summary>
        public void DetectInternalWalls2(List<IfcWallInfo> ifcWallsInfo)
        {
            var correctSum = new Priteza.Geom2D.Shapes.Area();
            var testSum = new Priteza.Geom2D.Shapes.Area();

            var generalPath = new Priteza.Geom2D.Shapes.GeneralPath();

            double maxThickness = 0;

            foreach (IfcWallInfo ifcWallInfo in ifcWallsInfo)
            {
                var mural = ifcWallInfo.Mural;

                correctSum.Add(mural.Shape);
                testSum.Add(mural.Shape);

                generalPath.Append(mural.Shape, false);
                

                var lines = Priteza.Geom2D.Shapes.Tools.ShapeTools.CreateLinesFromShape(ifcWallInfo.Mural.Shape);
                
                // Starting from the first edge's length, the loop keeps the smallest nonzero
                // minimum. If the first edge itself has length 0, every minimum is 0 and thickness
                // stays 0.
                var thickness = lines[0].Length;
                foreach (var line in lines)
                {
                    var temp = System.Math.Min(thickness, line.Length);

                    if (temp != 0.0)
                    {
                        thickness = temp;                        
                    }
                }

                if(thickness > maxThickness)
                {
                    maxThickness = thickness;
                }
            }

            var correctArea = new Priteza.Geom2D.Shapes.Area(generalPath);
            var shapeForm = new IdmShapeBuilder.IdmShapeForm();
            shapeForm.GeneralPath = generalPath;
            shapeForm.ShowDialog();

            // Repeated points are removed before ring extraction, and the outer ring then replaces
            // the merged area.
            correctArea = Priteza.Geom2D.Shapes.Tools.AreaTools.RemoveRepeatingPoints(correctArea);

            var outterGeneralPath = new Priteza.Geom2D.Shapes.GeneralPath();
           
            var segments2 = Priteza.Geom2D.Shapes.Tools.ShapeTools.CreateSegmentsFromShape
                (correctArea, Priteza.Geom2D.Shapes.AffineTransform.Empty, 10.0);
            var rings = Priteza.Geom2D.Shapes.Tools.RingTools.GetOutterRings(segments2);
            var ring = Priteza.Geom2D.Shapes.Tools.RingTools.GetLargestRing(segments2);

            if (rings.Count > 0)
            {
                correctArea = Priteza.Geom2D.Shapes.Tools.RingTools.RingToArea(rings[0]);
                outterGeneralPath = Priteza.Geom2D.Shapes.Tools.RingTools.RingToGeneralPath(rings[0]);
            }

            testSum.Scale(0.8f, 0.8f);
            var shiftV = correctSum.GetBounds().Center - testSum.GetBounds().Center;
            testSum.Translate(shiftV.X, shiftV.Y);

            var m1 = new Priteza.Datamodel.Architect.Murals.FreeMural(correctSum);
            var m2 = new Priteza.Datamodel.Architect.Murals.FreeMural(testSum);
            var m3 = new Priteza.Datamodel.Architect.Murals.FreeMural(correctArea);

            var roomElements = new Priteza.Datamodel.Architect.GroupObjects.GroupObject();
            
            var offset = maxThickness / 2.0 * 20.0 / 100.0;
            foreach (IfcWallInfo ifcWallInfo in ifcWallsInfo)
            {
                var mural = ifcWallInfo.Mural;
                                           
                var distCenter = outterGeneralPath.GetDistanceFromPoint(mural.Shape.GetBounds().Center);
                
                if (distCenter > maxThickness / 2.0 + offset)
                {                    
                    ifcWallInfo.IsInternal = true;
                }
            }
        }

        /// <summary>
        /// Returns half the shortest edge of the shape, so a 4000 by 200 rectangle gives 100. A
        /// shape with no edges makes lines[0] throw.
        /// </summary>
        private double GetDistance(Priteza.Geom2D.Shapes.Shape shape)
        {
            var lines = Priteza.Geom2D.Shapes.Tools.ShapeTools.CreateLinesFromShape(shape);
            
            var distance = lines[0].Length;
            foreach (var line in lines)
            {
                distance = System.Math.Min(distance, line.Length);
            }
            return distance / 2.0;
        }

        /// <summary>
        /// Extrudes the area to the given height with end caps and wraps it, in a yellow material,
        /// as the only child of a new group.
        /// </summary>
        public static Priteza.Geom3D.Objects3d.Object3D BuildExtrudeObject3D(Priteza.Geom2D.Shapes.Area area, double height)
        {
            var group = new Priteza.Geom3D.Objects3d.Object3DGroup();
            var box = Priteza.Geom3D.Objects3d.BaseTool3D.ExtrudeWithCaps(area, height);
            var object3d = new Priteza.Geom3D.Objects3d.MaterialObejct3D(new Priteza.Datamodel.Materials.Material(System.Drawing.Color.Yellow), box);
            group.Children.Add(object3d);
            return group;
        }

        /// <summary>
        /// Builds the external walls on the level from their _StartPoint and _EndPoint values,
        /// multiplying every coordinate and thickness by scale. With a foot file, where scale is
        /// 304.8, a point (10,0) becomes (3048,0) and thickness 0.5 becomes 152.4. The level height
        /// is set from the first wall in the list, so the list must not be empty. Walls missing
        /// either point are skipped.
        /// </summary>
        private static void CreateRoomWalls(List<IfcWallInfo> ifcWallsInfo, Priteza.Datamodel.Architect.Level level,double scale)
        {
            level.Height = ifcWallsInfo[0].Height * scale;

            var lines = new List<Priteza.Geom2D.Shapes.Line2D>();
            foreach (var wall in ifcWallsInfo)
           {
                if (!wall.IsInternal)
                {                   
                    if (wall._StartPoint.HasValue)
                    {
                        if (wall._EndPoint.HasValue)
                        {
                            var line = new Priteza.Geom2D.Shapes.Line2D(wall._StartPoint.Value, wall._EndPoint.Value);                                                        
                            lines.Add(line);
                        }
                    }
                }
            }

            // The winding of the external wall lines decides both the order in which walls are
            // issued and the direction of each wall.
            var direction = BimImport.ITest2.IfcGeometryMathTool.FindLinesDirection(lines);
            if(direction == Priteza.Geom2D.Directions.Clockwise)
            {
                // Reverse changes the caller's list in place, so in Import the 3D build and the
                // form afterwards see the reversed order.
                ifcWallsInfo.Reverse();
            }

            foreach (var wall in ifcWallsInfo)
            {
                if (!wall.IsInternal)
                {
                    if (wall._StartPoint.HasValue)
                    {
                        if (wall._EndPoint.HasValue)
                        {
                            // The wall's scaled thickness is applied to the level before the wall
                            // is built, so each wall uses its own thickness rather than the
                            // previous wall's.
                            var setWallThicknessCommand = new DralaVan.SetWallThicknessCommand(DralaVan.CommandsStrings.SET_WALL_THICKNESS, wall.Thickness * scale);
                            setWallThicknessCommand.executeCommand(level);

                            // For a clockwise outline each wall is built from end to start.
                            // Together with the reversed list, this issues the walls in the
                            // opposite order and direction from the stored one.
                            if (direction == Priteza.Geom2D.Directions.Clockwise)
                            {
                                var executeComman3 = new DralaVan.BuildSingleWallCommand(DralaVan.CommandsStrings.BUILD_SINGLE_WALL, new Priteza.Geom2D.Point2D(wall._EndPoint.Value.X * scale,
                                     wall._EndPoint.Value.Y * scale),
                                    new Priteza.Geom2D.Point2D(wall._StartPoint.Value.X * scale, wall._StartPoint.Value.Y * scale), Priteza.Datamodel.Architect.WallTypes.Normal);
                                executeComman3.executeCommand(level);
                            }
                            else
                            {
                                var executeComman3 = new DralaVan.BuildSingleWallCommand(DralaVan.CommandsStrings.BUILD_SINGLE_WALL, new Priteza.Geom2D.Point2D(wall._StartPoint.Value.X * scale,
                                     wall._StartPoint.Value.Y * scale),
                                    new Priteza.Geom2D.Point2D(wall._EndPoint.Value.X * scale, wall._EndPoint.Value.Y * scale),Priteza.Datamodel.Architect.WallTypes.Normal);
                                executeComman3.executeCommand(level);
                            }
                            


                            // The same thickness command is executed again after the wall has been
                            // built.
                            var setWallThicknessCommand2 = new DralaVan.SetWallThicknessCommand(DralaVan.CommandsStrings.SET_WALL_THICKNESS, wall.Thickness * scale);
                            setWallThicknessCommand2.executeCommand(level);                          
                        }
                    }
                }
            }

            // Invalidates the current document's views and performs the update, so the walls just
            // added are shown without further action.
            Priteza.Framework.ModuleCommunications.ChangeManager.Invalidate(Priteza.Framework.Get.Document, Priteza.Framework.ModuleCommunications.ChangeAspect.Views);
            Priteza.Framework.ModuleCommunications.ChangeManager.PerformUpdate();
        }
    }
}
