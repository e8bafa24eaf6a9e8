/*
 * Turns a path into a border made of tiled pieces. Each setter of the path, corner type,
 * orientation, border schema or thickness calls UpdateBorders. UpdateBorders builds a
 * ComplexBorder from the path (closed paths are first rebuilt as polygons by CheckPath) and keeps
 * one TiledRegion per piece in CosmeticRegions. For each piece it sets the area, grid angle and
 * starting point, and it joins all piece shapes into FullArea. Clone, the deep-clone constructor
 * and serialization copy the same state. EnlargePath is a separate static helper that extends an
 * open path with long straight lines at both ends and closes it.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Details.Common;
using Priteza.Geom2D.Shapes.BorderTools;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom2D.Triangulation;
using Priteza.Datamodel.Util;
using System.Diagnostics.CodeAnalysis;
using Priteza.Datamodel.Regions.Borders;

namespace Priteza.Datamodel.Regions
{
    [Serializable()]
    public class FreeBorderRegion : FilledRegion, IBorder
    {
        /// <summary>
        /// Length of the straight extension lines that EnlargePath adds before the start and after
        /// the end of a path.
        /// </summary>
        private const double SIMPLE_BORDER_ENLARGE_COEF = 100000.0;
        private const int MAX_TILED_REGIONS_NUMBER = 10;

        GeneralPath m_borderPath;
        GeneralPath m_originalPath;
        /// <summary>
        /// Corner type (mitred, squared)
        /// </summary>
        private CornerTypes m_cornerType;
        private CreatingTypes m_creatingType;
        /// <summary>
        /// The tiling schema of the border areas
        /// </summary>
        private TilingSchema m_borderTS;
        private double m_thickness;

        /// <summary>
        /// NaN until SetRegionBorder or deserialization sets it; MountingDistance returns it as is.
        /// </summary>
        private double m_distanceToRegion = double.NaN;

        /// <summary>
        /// Creates FreeBorderRegion based on some input params
        /// </summary>
        /// <param name="autoRotateTiles">If true the BorderCreator will rotate tiles along borded (otherwise it will just higher tiles as is)</param>
        public FreeBorderRegion(BorderCreationParams cParams, bool autoRotateTiles)
        {
            // Fields are assigned directly rather than through their setters, so UpdateBorders
            // does not run while the state is only partly set. The Thickness setter below is the
            // first thing that triggers it.
            m_borderPath = cParams.Shape;
            m_cornerType = cParams.CornerType;
            m_creatingType = cParams.CreatingType;
            IsClosedBorder = cParams.IsClosed;
            m_borderTS = cParams.BorderSchema;
            CornerTS = cParams.CornerSchema;
            JointSettings = cParams.JointSettings?.Clone();
            IsInverted = cParams.IsInverted;

            // Thickness is computed with the autoRotateTiles argument. The ComplexBorder built
            // later receives the virtual AutoRotateTiles property instead.
            Thickness = BorderCalculator.CalculateThickness(BorderTS, JointSettings, autoRotateTiles);
            UpdateBorders();
        }

        /// <summary>
        /// Creates FreeBorderRegion based on some input params (autoRotateTiles = false)
        /// </summary>
        public FreeBorderRegion(BorderCreationParams cParams) : this(cParams, false)
        {
        } //ctor

        #region props

        /// <summary>
        /// Passed to every ComplexBorder this class builds; derived classes can override it to turn
        /// on tile rotation.
        /// </summary>
        public virtual bool AutoRotateTiles
        {
            get { return false; }
        }

        public bool IsRegionBorder { get; private set; }

        public double DistanceToRegion
        {
            get { return m_distanceToRegion; }
        }

        public GeneralPath BorderPath
        {
            get { return m_borderPath; }
            set
            {
                m_borderPath = value;
                UpdateBorders();
            }
        }

        public GeneralPath OriginalPath
        {
            // Lazily snapshots a copy of BorderPath on the first read and returns that same copy
            // afterwards, even if BorderPath later changes. GetOriginalPath reads the field
            // without creating it, so it can return null.
            get { return m_originalPath ?? (m_originalPath = BorderPath?.Clone()); }
            set { m_originalPath = value; }
        }

        public void ClearOriginalPath()
        {
            // After clearing, the next OriginalPath read snapshots the current BorderPath again.
            m_originalPath = null;
        }

        public GeneralPath GetOriginalPath()
        {
            return m_originalPath;
        }

        public virtual bool SupportsCornerType
        {
            get { return true; }
        }

        public CornerTypes CornerType
        {
            get { return m_cornerType; }
            set
            {
                m_cornerType = value;
                UpdateBorders();
            }
        }

        public TilingSchema TilingSchema
        {
            get { return BorderTS; }
        }

        public CreatingTypes CreatingType
        {
            get { return m_creatingType; }
            set
            {
                // Builds a trial border with the proposed orientation before accepting it. If the
                // trial yields no pieces, or any two pieces overlap, the setter returns and the
                // old value and the regions stay unchanged.
                ComplexBorder compB = new ComplexBorder(BorderPath, IsClosedBorder, value, CornerType, BorderTS, CornerTS,
                    JointSettings, true, IsInverted, false, AutoRotateTiles, Thickness);
                if (compB.Borders.Count == 0)
                    return;
                // Every ordered pair is tested, so each pair is intersected twice. An overlap
                // counts once its area exceeds 10; pieces that only touch give an intersection
                // area near 0 and pass.
                foreach (SingleBorder aSB in compB.Borders)
                {
                    foreach (SingleBorder bSB in compB.Borders)
                    {
                        if (aSB != bSB)
                        {
                            Area a = new Area(aSB.Shape), b = new Area(bSB.Shape);
                            a.Intersect(b);
                            if (a.CalculateArea() > 10)
                            {
                                return;
                            }
                        }
                    }
                }
                
                m_creatingType = value;
                UpdateBorders();
            }
        }

        /// <summary>
        /// Whether border is closed (for nonsimple borders only)
        /// </summary>
        public bool IsClosedBorder { get; protected set; }

        public TilingSchema BorderTS
        {
            get { return m_borderTS; }
            set
            {
                m_borderTS = value;
                UpdateBorders();
            }
        } // BorderTS

        /// <summary>
        /// The tiling schema of the corners (only for chief border)
        /// </summary>
        public TilingSchema CornerTS { get; private set; } // CornerTilingSchema

        /// <summary>
        /// Border general settings
        /// </summary>
        public JointSettings JointSettings { get; private set; } // JointSettings

        /// <summary>
        /// Whether icons in each tiling cell will be rotated by 180 degree
        /// </summary>
        public bool IsInverted { get; private set; }

        /// <summary>
        /// The shape used to create border
        /// Can be null in general case as border do not depend on construction anymore
        /// </summary>
        public List<Shape> ConstructionShape { get; set; }

        #endregion ///////////////////

        #region methods


        /// <summary>
        /// Returns null when ConstructionShape is null; otherwise returns a new list holding a Copy
        /// of each shape, so callers can change the result without touching this region.
        /// </summary>
        public List<Shape> GetConstructionShapeCopy()
        {
            if (ConstructionShape == null)
            {
                return null;
            }

            List<Shape> result = new List<Shape>();
            foreach (Shape shape in ConstructionShape)
            {
                result.Add(shape.Copy());
            }
            return result;
        }

        /// <summary>
        /// Same null rule and per-shape Copy as the instance overload, applied to any list; the
        /// deep-clone constructor uses it.
        /// </summary>
        public static List<Shape> GetConstructionShapeCopy(List<Shape> shapes)
        {
            if (shapes == null)
            {
                return null;
            }

            List<Shape> result = new List<Shape>();
            foreach (Shape shape in shapes)
            {
                result.Add(shape.Copy());
            }
            return result;
        }


        /// <summary>
        /// Only stores the values; the border is not rebuilt. IsRegionBorder drives
        /// SupportsMountingDistance, and distToRegion becomes MountingDistance.
        /// </summary>
        public void SetRegionBorder(bool isRegionBorder, double distToRegion)
        {
            IsRegionBorder = isRegionBorder;
            m_distanceToRegion = distToRegion;
        }


        /// <summary>
        /// Rebuilds every tiled piece from the current state. Cosmetic regions are matched to
        /// border pieces by index: missing slots are padded, slots in use are replaced, and surplus
        /// slots are emptied.
        /// </summary>
        public virtual void UpdateBorders()
        {
            // With no path there is nothing to build, and the existing regions are left as they
            // were.
            if (BorderPath == null)
                return;

            ComplexBorder compB = new ComplexBorder(CheckPath(this.BorderPath), this.IsClosedBorder, CreatingType, CornerType, BorderTS, CornerTS,
                JointSettings, true, IsInverted, false, AutoRotateTiles, Thickness);
            GeneralPath chiefGP = new GeneralPath();

            JointSettings js = JointSettings ?? new JointSettings();

            // Pads CosmeticRegions with empty placeholders so there is a slot for each piece. For
            // example, 2 existing regions and 5 pieces add 3 placeholders.
            int cosmCnt = CosmeticRegions.Count;
            if (compB.Borders.Count > cosmCnt)
            {
                int missingNum = compB.Borders.Count - cosmCnt;
                for (int i = 0; i < missingNum; i++)
                {
                    CosmeticRegions.Add(new TiledRegion(m_borderTS, JointSettings) { FullArea = new Area() });
                }
            }

            // maxIndex is taken after padding, so the branch for borderIndex > maxIndex does not run
            // while padding keeps the list at least as long as the piece count.
            int maxIndex = CosmeticRegions.Count - 1;
            int borderIndex = 0;
            foreach (SingleBorder sb in compB.Borders)
            {
                Vector2D vect = sb.Vector;

                // Straight pieces tile with the border schema and corner pieces with the corner
                // schema.
                TilingSchema ts = sb.Type == SingleBorderType.Line ? this.BorderTS : this.CornerTS;

                TiledRegion tiRegion;

                bool toAdd = false;
                if (borderIndex > maxIndex)
                {
                    tiRegion = new TiledRegion(ts, js.Clone());
                    toAdd = true;
                }
                else
                {
                    // The region in each slot is replaced by a fresh TiledRegion, so nothing set
                    // on the previous region in that slot survives. The schema is then set again
                    // to a clone, so the piece does not share the instance held by this border.
                    CosmeticRegions.RemoveAt(borderIndex);
                    CosmeticRegions.Insert(borderIndex, new TiledRegion(ts, js.Clone()));
                    tiRegion = (TiledRegion)CosmeticRegions[borderIndex];

                    if (sb.Type == SingleBorderType.Line)
                    {
                        if (this.BorderTS != null)
                        {
                            tiRegion.TilingSchema = this.BorderTS.Clone();
                        }
                    }
                    else if (sb.Type == SingleBorderType.Corner)
                    {
                        if (CornerTS != null)
                        {
                            tiRegion.TilingSchema = CornerTS.Clone();
                        }
                    }
                }

                if (tiRegion == null)
                {
                    return;
                }

                // Each piece region covers exactly its piece shape. Its tile grid follows the
                // piece direction: the angle of sb.Vector to the X axis, with π added for straight
                // pieces when ReverseTilingAngle is true.
                tiRegion.FullArea = new Area(sb.Shape);
                tiRegion.TileGridAngle = vect.GetAngle(Vector2D.OrtX);
                if (ReverseTilingAngle && sb.Type == SingleBorderType.Line)
                {
                    tiRegion.TileGridAngle += Math.PI;
                }

                tiRegion.StartingPoint = sb.StartingPoint;

                if (toAdd)
                {
                    CosmeticRegions.Add(tiRegion);
                }

                // Piece outlines are appended unconnected; FullArea, built from chiefGP after the
                // loop, is their union.
                chiefGP.Append(sb.Shape, false);
                borderIndex++;
            }

            // Surplus regions from a longer earlier build are kept but given empty areas, so index
            // positions stay stable across rebuilds.
            for (int i = compB.Borders.Count; i < CosmeticRegions.Count; i++)
            {
                CosmeticRegions[i].FullArea = new Area();
            }

            FullArea = new Area(chiefGP);
            
            // The fill region is created only once and given an empty area, so a border never
            // fills its interior.
            if (FillRegion == null)
            {
                FillRegion = new TexturedRegion();
                FillRegion.SetArea(Area.Empty); // Filling area is disabled in borders.
            }
        } // UpdateBorders()

        /// <summary>
        /// Splits the path into shapes and drops the last one when there is more than one. It then
        /// adds a straight lead-in before the first shape and a lead-out after the last, each
        /// SIMPLE_BORDER_ENLARGE_COEF long, and closes the result.
        /// </summary>
        public static GeneralPath EnlargePath(GeneralPath path)
        {
            List<Shape> shapes = ShapeTools.GetSeparatedShapes(path);
            if (shapes.Count > 1)
            {
                shapes.RemoveAt(shapes.Count - 1);
            }

            if (shapes.Count > 0)
            {
                // Only ShapePart segments expose end and control points; any other first or last
                // shape makes the method throw.
                ShapePart firstShape = shapes[0] as ShapePart;
                if (firstShape == null)
                {
                    throw new NotSupportedException();
                }
                Point2D startPoint = firstShape.GetP1();
                Point2D snapPoint = GetSnapPoint(firstShape, true);
                // The direction runs from the neighbouring point back through the endpoint, so the
                // new line continues the path outward. For a line (0,0)-(10,0), snap is (10,0),
                // the vector is (-1,0), and the new start is (-100000,0).
                Vector2D snapVect = startPoint - snapPoint;
                snapVect.Normalize();

                Point2D newStartPoint = startPoint + snapVect * SIMPLE_BORDER_ENLARGE_COEF;
                shapes.Insert(0, new Line2D(newStartPoint, startPoint));
            }

            if (shapes.Count > 0)
            {
                ShapePart lastShape = shapes[shapes.Count - 1] as ShapePart;
                if (lastShape == null)
                {
                    throw new NotSupportedException();
                }
                Point2D endPoint = lastShape.GetP2();
                Point2D snapPoint = GetSnapPoint(lastShape, false);
                Vector2D snapVect = endPoint - snapPoint;
                snapVect.Normalize();

                // Symmetric to the start: for a last line (0,0)-(10,0), snap is (0,0), the vector
                // is (1,0), and the new end is (100000,0).
                Point2D newEndPoint = endPoint + snapVect * SIMPLE_BORDER_ENLARGE_COEF;
                shapes.Add(new Line2D(endPoint, newEndPoint));
            }

            GeneralPath enlPath = new GeneralPath();
            foreach (Shape shape in shapes)
            {
                // Appending with connect set to true joins each shape to the previous one, giving
                // one continuous outline before ClosePath.
                enlPath.Append(shape, true);
            }
            enlPath.ClosePath();

            return enlPath;
        } // EnlargePath()

        /// <summary>
        /// Returns the point that sets the tangent direction at an endpoint. For a line it is the
        /// opposite end; for a quadratic curve it is the single control point at either end; for a
        /// cubic curve it is the control point next to the requested end. Other segment types give
        /// Point2D.NaN.
        /// </summary>
        private static Point2D GetSnapPoint(ShapePart shape, bool firstPoint)
        {
            Line2D line = shape as Line2D;
            if (line != null)
            {
                return firstPoint ? line.GetP2() : line.GetP1();
            }
            
            QuadCurve2D qc = shape as QuadCurve2D;
            if (qc != null)
            {
                return qc.GetCtrlPt();
            }

            CubicCurve2D cc = shape as CubicCurve2D;
            if (cc != null)
            {
                return firstPoint ? cc.GetCtrlP1() : cc.GetCtrlP2();
            }
            
            return Point2D.NaN;
        }
        #endregion

        #region implementation

        public override Region Clone()
        {
            // Reading this.OriginalPath below creates the source's snapshot when it is still null,
            // so cloning can fill m_originalPath on the source as well. No rebuild is run here.
            FreeBorderRegion frB = (FreeBorderRegion)base.Clone();

            frB.m_cornerType = this.CornerType;
            frB.m_borderTS = this.BorderTS == null ? null : (TilingSchema)this.BorderTS.Clone();
            frB.CornerTS = this.CornerTS == null ? null : (TilingSchema)this.CornerTS.Clone();
            frB.m_creatingType = this.CreatingType;
            frB.m_borderPath = this.BorderPath == null ? null : this.BorderPath.Clone();
            frB.IsClosedBorder = this.IsClosedBorder;
            frB.IsHidden = this.IsHidden;

            frB.JointSettings = this.JointSettings == null ? null : this.JointSettings.Clone();
            frB.m_distanceToRegion = this.DistanceToRegion;
            frB.IsInverted = this.IsInverted;
            frB.IsRegionBorder = this.IsRegionBorder;
            frB.m_originalPath = this.OriginalPath?.Clone();
            frB.m_thickness = this.Thickness;

            return frB;
        }

        public virtual double GetHeight()
        {
            return Thickness;
        }

        public override void Transform(AffineTransform matrix)
        {
            base.Transform(matrix);

            // The stored path is transformed in place and the construction shapes are dropped,
            // since they no longer match the moved path. The pieces are then rebuilt from the
            // transformed path.
            BorderPath.Transform(matrix);
            ConstructionShape = null;

            UpdateBorders();
        }

        /// <summary>
        /// Derived classes can return false to keep the straight-piece grid angle unchanged.
        /// </summary>
        protected virtual bool ReverseTilingAngle
        {
            get { return true; }
        }

        /// <summary>
        /// Open paths pass through unchanged. Closed paths are split into rings (with 1.0 passed to
        /// the ring conversion); rings reported as clockwise are reversed; each ring with at least
        /// 3 points is redrawn as a closed polyline. Rings with fewer points are dropped, and
        /// curves are replaced by the ring points.
        /// </summary>
        protected GeneralPath CheckPath(GeneralPath path)
        {
            if (!IsClosedBorder)
            {
                return path;
            }
            GeneralPath result = new GeneralPath();
            RingCollection rings = RingTools.ShapeToRingCollection(path, 1.0);
            foreach (Ring ring in rings)
            {
                if (ring.Direction == Directions.Clockwise)
                {
                    ring.Reverse();
                }
                if (ring.Points.Count >= 3)
                {
                    result.MoveTo(ring.Points[0]);
                    for (int id = 1; id < ring.Points.Count; id++)
                    {
                        result.LineTo(ring.Points[id]);
                    }
                    result.ClosePath();
                }
            }
            return result;
        }

        #endregion ///////////////////


        #region IBorder

        public bool SupportsThickness
        {
            get { return true; }
        }

        public double Thickness
        {
            get { return m_thickness; }
            set
            {
                // Every thickness change rebuilds the pieces, including the first assignment made
                // in the public constructor.
                m_thickness = value;
                UpdateBorders();
            }
        }

        public bool SupportsMountingDistance
        {
            // A mounting distance exists only for borders marked with SetRegionBorder; it can be
            // read but never set here.
            get { return IsRegionBorder; }
        }

        public double MountingDistance
        {
            get { return DistanceToRegion; }
            set { throw new NotSupportedException("Changing of mounting distance directly is not supported by FreeBorder"); }
        }

        public bool SupportsOrientation
        {
            get { return true; }
        }

        public CreatingTypes Orientation
        {
            get { return CreatingType; }
            // Goes through the CreatingType setter, so an orientation that would make pieces
            // overlap is silently ignored.
            set { CreatingType = value; }
        }

        #endregion ///////////////////

        #region ISerializable Members

        /// <summary>
        /// Does not call UpdateBorders; the pieces come from the base class state. The order
        /// matters: IsClosedBorder must be read before the path fallback, and m_borderTS and
        /// JointSettings before the thickness fallback, because the callbacks read them.
        /// </summary>
        protected FreeBorderRegion(SerializationInfo info, StreamingContext context) :
            base(info, context)
        {
            SerializationInfoEx sInfo = new SerializationInfoEx(info);

            m_borderTS = (TilingSchema)info.GetValue("m_borderTilingSchema", typeof(TilingSchema));
            CornerTS = (TilingSchema)info.GetValue("m_cornerTilingSchema", typeof(TilingSchema));

            m_cornerType = (CornerTypes)info.GetValue("m_cornerType", typeof(CornerTypes));
            m_creatingType = (CreatingTypes)info.GetValue("m_creatingType", typeof(CreatingTypes));
            IsClosedBorder = info.GetBoolean("m_isClosedBorder");
            IsInverted = info.GetBoolean("m_isInverted");
            JointSettings = (JointSettings)info.GetValue("m_jointSettings", typeof(JointSettings));

            // False and NaN are passed as the values used when these entries are absent.
            IsRegionBorder = sInfo.GetValue("m_isRegionBorder", false);
            m_distanceToRegion = sInfo.GetValue("m_distanceToRegion", double.NaN);
            // When the stream holds no m_borderPath entry, the callback rebuilds the path: from
            // m_chiefAreaPath for open borders, or from the Area stored under m_chiefArea for
            // closed ones.
            m_borderPath = sInfo.GetValue("m_borderPath",
                new SerializationInfoEx.NoValueCallback<GeneralPath>(delegate ()
                {
                    GeneralPath path;
                    if (!IsClosedBorder)
                    {
                        path = (GeneralPath)info.GetValue("m_chiefAreaPath", typeof(GeneralPath));
                    }
                    else
                    {
                        path = new GeneralPath((Area)info.GetValue("m_chiefArea", typeof(Area)));
                    }
                    return path;
                }));
            // Without a stored thickness, it is recomputed from the border schema and joint
            // settings when both are present; otherwise 100.0 is used.
            m_thickness = sInfo.GetValue("m_thickness",
                new SerializationInfoEx.NoValueCallback<double>(delegate ()
                {
                    double th;
                    if (m_borderTS != null && JointSettings != null)
                    {
                        th = BorderCalculator.CalculateThickness(m_borderTS, JointSettings, AutoRotateTiles);
                    }
                    else
                    {
                        th = 100.0;
                    }
                    return th;
                }));
            ConstructionShape = sInfo.GetValue("ConstructionShape", (List<Shape>)null);
        } // FreeBorderRegion(SerializationInfo info, StreamingContext context)

        /// <summary>
        /// Key names here must match the ones read in the serialization constructor, or a round
        /// trip falls back to the callbacks or defaults.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("m_borderTilingSchema", m_borderTS);
            info.AddValue("m_borderPath", m_borderPath);

            info.AddValue("m_cornerTilingSchema", CornerTS);
            info.AddValue("m_cornerType", m_cornerType);
            info.AddValue("m_creatingType", m_creatingType);
            info.AddValue("m_isClosedBorder", IsClosedBorder);
            info.AddValue("m_isInverted", IsInverted);
            info.AddValue("m_jointSettings", JointSettings);

            info.AddValue("m_isRegionBorder", IsRegionBorder);
            info.AddValue("m_distanceToRegion", m_distanceToRegion);
            info.AddValue("m_thickness", Thickness);

            info.AddValue("ConstructionShape", ConstructionShape);
        } // GetObjectData(SerializationInfo info, StreamingContext context)
        #endregion ////////////////////

        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            // Deep cloning goes through the copy constructor below, which receives the shared
            // mapping dictionary.
            return new FreeBorderRegion(this, mapDict);
        } // DeepCloneHelper(IDictionary mapDict)

        /// <summary>
        /// Copies the same border state as Clone. Schemas, path and joint settings are cloned, and
        /// the construction shapes are copied shape by shape, so the copy shares none of these with
        /// the source.
        /// </summary>
        protected FreeBorderRegion(FreeBorderRegion srcObj, IDictionary<DeepCloneable, DeepCloneable> mapDict) :
            base(srcObj, mapDict)
        {
            m_borderTS = srcObj.m_borderTS == null ? null : (TilingSchema)srcObj.m_borderTS.Clone();
           
            m_borderPath = srcObj.m_borderPath == null ? null : srcObj.m_borderPath.Clone();
            CornerTS = srcObj.CornerTS == null ? null : (TilingSchema)srcObj.CornerTS.Clone();
            m_cornerType = srcObj.m_cornerType;
            m_creatingType = srcObj.m_creatingType;
            IsClosedBorder = srcObj.IsClosedBorder;
            IsInverted = srcObj.IsInverted;
            JointSettings = srcObj.JointSettings?.Clone();
            IsRegionBorder = srcObj.IsRegionBorder;
            m_distanceToRegion = srcObj.m_distanceToRegion;
            m_thickness = srcObj.m_thickness;
            ConstructionShape = GetConstructionShapeCopy(srcObj.ConstructionShape);
        } // FreeBorderRegion(FreeBorderRegion srcObj, IDictionary mapDict)
    } // FreeBorderRegion
}
