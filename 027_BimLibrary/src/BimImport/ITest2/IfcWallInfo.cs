/*
 * Holds the imported data for one wall: the source IIfcWall, its Mural, height, thickness, three
 * 2D outlines and how it meets other walls. Connection data sits in dictionaries keyed by Point2D,
 * each holding ConnectedWallPointInfo entries that tag a point with a position type and the walls
 * that share it. The query methods scan ConnectedPoints, returning either the first match in
 * dictionary enumeration order or every match. ConnectedToMiddlePoint also reads the other walls'
 * own ConnectedPoints to see how they classify the same point. The class only reads these
 * collections, so they must be filled from outside before the queries return anything.
 */
using System.Collections.Generic;
using System.Linq;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Xbim.Ifc2x3.Interfaces;

namespace BimImport.ITest2
{
    public class IfcWallInfo
    {
        public enum WallLineTypes
        {
            CenterLine,InnerLine, OutterLine
        }
        public List<IIfcWall> ConnectedIFCWalls = new List<IIfcWall>();
        public List<IfcWallInfo> ConnectedWallsByShape = new List<IfcWallInfo>();
        public List<IfcWallInfo> ConnectedWalls = new List<IfcWallInfo>();
        /// <summary>
        /// Kept apart from ConnectedPoints; all of the query methods below read only
        /// ConnectedPoints.
        /// </summary>
        public Dictionary<Point2D, List<ConnectedWallPointInfo>> ConnectedPointsByCenterLine = new Dictionary<Point2D, List<ConnectedWallPointInfo>>();
        public Dictionary<Point2D,List<ConnectedWallPointInfo>> ConnectedPoints = new Dictionary<Point2D, List<ConnectedWallPointInfo>>() ;
        public IfcWallInfo()
        {

        }
        public IfcWallInfo(IIfcWall ifcWall, Priteza.Datamodel.Architect.Murals.Mural mural,
            double heigh)
        {
            this.IfcWall = ifcWall;
            Mural = mural;
            Height = heigh;
        }

        public override string ToString()
        {
            string outdoor = "External; ";
            if (IsInternal)
                outdoor = "Internal; ";

            // The cast of IfcWall.GlobalId needs IfcWall to be set, which the parameterless
            // constructor does not do.
            return Name + "; " + (string)IfcWall.GlobalId + "; Conn: " + ConnectedWalls.Count + "; " + outdoor + StartPoint + ", " + EndPoint;
        }
        public IIfcWall IfcWall { get; set; }
        public Priteza.Datamodel.Architect.Murals.Mural Mural { get; set; }
        public double Height { get; set; }
        public List<Point2D> PreviewPoints { get; set; }

        /// <summary>
        /// Matches with Point2D.Equals and a tolerance of 0.01 instead of a dictionary key lookup,
        /// so a slightly shifted point still finds its entry; the first hit across all keys wins,
        /// and null means no entry is that close.
        /// </summary>
        public ConnectedWallPointInfo GetConnectionPointInfo(Point2D point)
        {
            foreach (var item in ConnectedPoints)
            {
                foreach (var info in item.Value)
                {
                    if (info.Point.Equals(point, 0.01))
                    {
                        return info;
                    }
                }
            }
            return null;
        }

        public bool ContainsPointPossitionType(ConnectedWallPointInfo.PointPossitionTypes possitionType)
        {
            foreach (var item in ConnectedPoints)
            {
                foreach (var info in item.Value)
                {
                    if (info.PossitionType == possitionType)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// True when some entry of this wall tagged Start, End or UndefinedStartOrEnd is shared
        /// with another wall that tags the same point as Middle or Middle2 in its own data.
        /// </summary>
        public bool ConnectedToMiddlePoint()
        {
            foreach (var item in ConnectedPoints)
            {
                foreach (var info in item.Value)
                {
                    if (info.PossitionType == ConnectedWallPointInfo.PointPossitionTypes.UndefinedStartOrEnd
                        || info.PossitionType == ConnectedWallPointInfo.PointPossitionTypes.Start
                        || info.PossitionType == ConnectedWallPointInfo.PointPossitionTypes.End)
                    {
                        // Walls at a point may include this wall itself; the != test compares
                        // references.
                        var wallList = info.Walls.Where(w => w != this);

                        foreach (IfcWallInfo wall in wallList)
                        {
                            // Each other wall listed here needs its own entry within 0.01 of the
                            // point, because the result is dereferenced with no null check.
                            var infoByWall = wall.GetConnectionPointInfo(info.Point);
                            if (infoByWall.PossitionType == ConnectedWallPointInfo.PointPossitionTypes.Middle
                            || infoByWall.PossitionType == ConnectedWallPointInfo.PointPossitionTypes.Middle2)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Builds a new list of every entry with the given type, in dictionary enumeration order;
        /// the list is empty when none match.
        /// </summary>
        public List<ConnectedWallPointInfo> GetConnectionPointsPossitionType(ConnectedWallPointInfo.PointPossitionTypes possitionType)
        {
            var list = new List<ConnectedWallPointInfo>();
            foreach (var item in ConnectedPoints)
            {
                foreach (var info in item.Value)
                {
                    if (info.PossitionType == possitionType)
                    {
                        list.Add(info);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Collects the walls of each matching entry except this one; a wall that shares several
        /// matching points is added once per point, so the list can hold duplicates.
        /// </summary>
        public List<IfcWallInfo> GetConnectedWalls(ConnectedWallPointInfo.PointPossitionTypes possitionType)
        {
            var list = new List<IfcWallInfo>();
            foreach (var item in ConnectedPoints)
            {
                foreach (var info in item.Value)
                {
                    if (info.PossitionType == possitionType)
                    {
                        var walls = info.Walls.Where(w => w != this).ToList();
                        list.AddRange(walls);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Returns the point of the first entry with this type; dictionary enumeration order
        /// decides which one when several match, and null means none.
        /// </summary>
        public Point2D? GetPointByPossition(ConnectedWallPointInfo.PointPossitionTypes possition)
        {
            foreach (var item in ConnectedPoints)
            {
                foreach (var info in item.Value)
                {
                    if (info.PossitionType == possition)
                    {
                        return info.Point;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Gives the same result as GetConnectionPointsPossitionType.
        /// </summary>
        public List<ConnectedWallPointInfo> GetConnectionPointsInfoByType(ConnectedWallPointInfo.PointPossitionTypes possitionType)
        {
            var list = new List<ConnectedWallPointInfo>();
            foreach (var item in ConnectedPoints)
            {
                foreach (var info in item.Value)
                {
                    if (info.PossitionType == possitionType)
                    {
                        list.Add(info);
                    }
                }
            }
            return list;
        }

        public string Name { get; set; }
        public bool IsInternal { get; set; }
        public bool IsInternalAlg2 { get; set; }
        public Line2D InnerLine { get; set; }
        public Line2D CenterLine { get; set; }
        public Line2D OutterLine { get; set; }

        /// <summary>
        /// Returns null only for a value outside the three named members, which can only come from
        /// a cast.
        /// </summary>
        public Line2D GetLine(WallLineTypes lineType)
        {
            if (lineType == WallLineTypes.CenterLine)
            {
                return CenterLine;
            }
            else if (lineType == WallLineTypes.InnerLine)
            {
                return InnerLine;
            }
            else if (lineType == WallLineTypes.OutterLine)
            {
                return OutterLine;
            }
            return null;
        }

        /// <summary>
        /// A value outside the three named members changes nothing.
        /// </summary>
        public void SetLine(WallLineTypes lineType, Line2D line)
        {
            if (lineType == WallLineTypes.CenterLine)
            {
                CenterLine = line;
            }
            else if (lineType == WallLineTypes.InnerLine)
            {
                InnerLine = line;
            }
            else if (lineType == WallLineTypes.OutterLine)
            {
                OutterLine = line;
            }
        }


        public double Thickness { get; set; }
        /// <summary>
        /// StartPoint and EndPoint are stored values, separate from _StartPoint and _EndPoint
        /// below, so the two pairs can differ.
        /// </summary>
        public Point2D? StartPoint { get; set; }
        public Point2D? EndPoint { get; set; }
        /// <summary>
        /// Recomputed from ConnectedPoints on every read by scanning for the first Start or End
        /// entry.
        /// </summary>
        public Point2D? _StartPoint => GetPointByPossition(ConnectedWallPointInfo.PointPossitionTypes.Start);
        public Point2D? _EndPoint => GetPointByPossition(ConnectedWallPointInfo.PointPossitionTypes.End);
    }
    /// <summary>
    /// One connection point of a wall, its position type as seen by the wall that holds the entry,
    /// and the walls meeting there, which may include that wall itself.
    /// </summary>
    public class ConnectedWallPointInfo
    {
        public enum PointPossitionTypes
        {
            Undefined, UndefinedStartOrEnd, Middle, Middle2, Start, End
        }
        /// <summary>
        /// Starts as Undefined, the enum's first member, until a caller assigns a type.
        /// </summary>
        private PointPossitionTypes m_PossitionType;

        public List<IfcWallInfo> Walls { get; set; } = new List<IfcWallInfo>() ;


        public ConnectedWallPointInfo(Point2D point)
        {
            Point = point;
        }


        public Point2D Point { get; set; }
        public PointPossitionTypes PossitionType
        {
            get => m_PossitionType;
            set
            {
                m_PossitionType = value;
            }
        }

        public override string ToString()
        {
            return "Point: " + Point + "; Wals: " + Walls.Count + ";  " + PossitionType.ToString();
        }
    }
}
