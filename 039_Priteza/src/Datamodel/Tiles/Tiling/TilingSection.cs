/*
 * Describes one tiled section of a wall board: the schema and joint settings that fill it, its
 * fill type, and how its tile grid is aligned and offset. CreateRegion builds the region for a
 * board orientation from clones of the schema and joints. PerformFixup later places each tiled
 * region's grid starting point, from CustomStartingPoint or else from the TilingAlign flags, then
 * shifts it by HorizStartingPoint and VertStartingPoint in tile units. GetHeight derives the
 * section height from HeightType and the schema's tile size, and deserialization turns a
 * vertical-only VertAlign entry into TilingAlign flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Tiling.Boards;
using Priteza.Datamodel.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.BorderTools;

namespace Priteza.Datamodel.Tiles.Tiling
{
    /// <summary>
    /// Класс, который содержит информацию об облицовываемой области 
    /// </summary>
    [Serializable]
    public class TilingSection : WallTileBoardSection
    {
        // Тип облицовки стены - заполнение, бордюр, цоколь
        private WBSectionType m_tilingType;

        #region Constructors

        /// <summary>
        /// Both arguments are required because CreateRegion and CorrectRegionStartingPoint use them
        /// without further checks.
        /// </summary>
        public TilingSection(JointSettings jointSettings, TilingSchema schema, WBSectionType type)
        {
            if (jointSettings == null)
            {
                throw new ArgumentNullException("jointSettings");
            }
            if (schema == null)
            {
                throw new ArgumentNullException("schema");
            }

            // TileIndices starts as an empty list so BuildTileIndices can clear and refill it.
            TileIndices = new List<int>();
            JointSettings = jointSettings;
            TilingSchema = schema;

            HorizStartingPoint = 0f;
            VertStartingPoint = 0f;
            TilingAlign = TilingAlignPoint.none;

            // Only the three fill kinds are accepted and any other WBSectionType throws; the Type
            // setter and the deserialization constructor do not repeat this check.
            switch (type)
            {
                case WBSectionType.Uni:
                case WBSectionType.Border:
                case WBSectionType.Sokel:
                    break;
                default:
                    throw new ArgumentException("incorrect type of the section");
            }

            m_tilingType = type;
            // Ort matches the default the deserialization constructor uses when CornerType is
            // absent.
            CornerType = CornerTypes.Ort;
        }

        #endregion


        #region Public properties

        public WBSectionType Type
        {
            get { return m_tilingType; }
            set { m_tilingType = value; }
        }

        public TilingSchema TilingSchema { get; set; }

        /// <summary>
        /// Added on top of the grid angle of each region CreateRegion builds.
        /// </summary>
        public double TileGridAngle { get; set; }

        public TilingSchema CornerSchema { get; set; }

        public CornerTypes CornerType { get; set; }

        public JointSettings JointSettings { get; private set; }

        public void SetJointSettings(JointSettings jointSettings)
        {
            JointSettings = jointSettings;
        }

        /// <summary>
        /// Внутренний список индексов плиток, используемых для облицовки
        /// </summary>
        public List<int> TileIndices
        {
            get;
            internal set;
        }

        /// <summary>
        /// Горизонтальное смещение в долях от размера плитки для совмещения плиток в области с ячейкой облицовки
        /// </summary>
        public Single HorizStartingPoint
        {
            get;
            set;
        }

        /// <summary>
        /// Вертикальное смещение в долях от размера плитки для совмещения плиток в области с ячейкой облицовки
        /// </summary>
        public Single VertStartingPoint
        {
            get;
            set;
        }

        public TilingAlignPoint TilingAlign
        {
            get;
            set;
        }

        #endregion


        /// <summary>
        /// Set first point of tileGrid for each tiled region 
        /// </summary>
        /// <param name="point">point</param>
        public void SetStartingPoints(Point2D point)
        {
            // Every tiled region of the section gets the same point; other region kinds are
            // skipped.
            foreach (Region region in SectionRegions)
            {
                TiledRegion tr = region as TiledRegion;
                if (tr != null)
                {
                    tr.StartingPoint = point;
                }
            }
        }

        /// <summary>
        /// Get first point of tileGrid for first tiled region 
        /// </summary>
        /// <returns>point</returns>
        public Point2D GetFirstStartingPoint()
        {
            // Returns the first tiled region's point, or Point2D.NaN when the section has no tiled
            // region, so callers should test IsNaN.
            foreach (Region region in SectionRegions)
            {
                TiledRegion tr = region as TiledRegion;
                if (tr != null)
                {
                    return tr.StartingPoint;
                }
            }
            return Point2D.NaN;
        }

        public override bool EqualsTo(WallTileBoardSection section)
        {
            if (!base.EqualsTo(section))
            {
                return false;
            }

            // The cast gives null for any other section type, and Equals(TilingSection) returns
            // false for null.
            return Equals(section as TilingSection);
        }

        /// <summary>
        /// Create region for observed section
        /// </summary>
        /// <param name="orientation">board orientation</param>
        /// <param name="reversedSurface">is board replaced back of the surface</param>
        /// <returns>new region</returns>
        public override Region CreateRegion(WallBoardOrientation orientation, bool reversedSurface)
        {
            if (orientation == WallBoardOrientation.Horizontal || orientation == WallBoardOrientation.Vertical)
            {
                // The region receives clones, so editing its schema or joints leaves this section
                // unchanged.
                TiledRegion tiledRegion = new TiledRegion(TilingSchema.Clone(), JointSettings.Clone());
                if (orientation == WallBoardOrientation.Vertical)
                {
                    // A vertical board turns the grid a quarter turn before the section angle is
                    // added. Example: TileGridAngle 0.1 on a vertical board adds π/2 + 0.1 to the
                    // new region's grid angle, on a horizontal board only 0.1.
                    tiledRegion.TileGridAngle = Math.PI / 2.0;
                }
                tiledRegion.TileGridAngle += TileGridAngle;

                return tiledRegion;
            }

            if (orientation == WallBoardOrientation.SymmetricEdges)
            {
                // Symmetric edges give a free border region that receives a clone of the joints
                // and two separate clones of the schema.
                CreatingTypes creatingType = CreatingTypes.Right; // default
                return new FreeBorderRegion(new BorderCreationParams(null, CornerTypes.Ort, creatingType, true, false, false, JointSettings.Clone(), TilingSchema.Clone(), TilingSchema.Clone()), true);
            }

            throw new NotImplementedException();
        }

        #region override object

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // Exact type test, so an instance of a derived class never equals a TilingSection
            // here.
            if (obj.GetType() != typeof(TilingSection))
            {
                return false;
            }
            return Equals((TilingSection)obj);
        }

        /// <summary>
        /// A static switch shared by every instance; turning it off makes Equals ignore region
        /// geometry and compare only the section settings.
        /// </summary>
        public static bool CompareBounds { get; set; } = true;

        public bool Equals(TilingSection other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Bounds match when each corner lies within distance 1 of the other section's, as
            // squared distance at most 1.0. Example: mins (0, 0) and (0.8, 0.5) give 0.89 and
            // pass; (1, 1) gives 2 and fails.
            if (CompareBounds)
            {
                Rectangle2D thisBounds = CalculateBounds();
                Rectangle2D otherBounds = other.CalculateBounds();
                if (thisBounds.Min.DistanceSqr(otherBounds.Min) > 1.0
                    || thisBounds.Max.DistanceSqr(otherBounds.Max) > 1.0)
                {
                    return false;
                }
            }

            // Offsets are compared with a 1e-3 tolerance; TileGridAngle, CornerSchema and
            // CornerType take no part in this comparison.
            return
                other.m_tilingType == m_tilingType &&
                other.TilingSchema.EqualSchema(TilingSchema) &&
                other.JointSettings.Equals(JointSettings) &&
                EqualTileIndices(other.TileIndices, TileIndices) &&
                Math.Abs(other.HorizStartingPoint - HorizStartingPoint) < 1e-3 &&
                Math.Abs(other.VertStartingPoint - VertStartingPoint) < 1e-3 &&
                other.TilingAlign == TilingAlign;
        }

        /// <summary>
        /// Looser check: after the base comparison only the main tile IDs are compared, ignoring
        /// joints, offsets, indices and alignment.
        /// </summary>
        public bool EqualsSimple(WallTileBoardSection section)
        {
            if (!base.EqualsTo(section))
            {
                return false;
            }

            if (section == null)
            {
                return false;
            }
            if (ReferenceEquals(this, section))
            {
                return true;
            }
            if (section.GetType() != typeof(TilingSection))
            {
                return false;
            }

            TilingSection ts = (TilingSection)section;

            // Two distinct sections where either lacks a schema or main tile never match.
            if (TilingSchema?.MainTile == null || ts.TilingSchema?.MainTile == null)
            {
                return false;
            }
            else
            {
                return TilingSchema.MainTile.TileID == ts.TilingSchema.MainTile.TileID;
            }
        }

        private Rectangle2D CalculateBounds()
        {
            // Starts from a default rectangle and grows it by each region's area bounds; with no
            // regions that default rectangle is returned.
            Rectangle2D thisRect = new Rectangle2D();
            foreach (Region region in SectionRegions)
            {
                thisRect.Add(region.Area.GetBounds());
            }
            return thisRect;
        }

        private bool EqualTileIndices(List<int> indices1, List<int> indices2)
        {
            // Order-sensitive; a null list on either side, including both, counts as unequal.
            if (indices1 == null || indices2 == null)
            {
                return false;
            }
            if (indices1.Count != indices2.Count)
            {
                return false;
            }
            for (int i = 0; i < indices1.Count; i++)
            {
                if (indices1[i] != indices2[i])
                {
                    return false;
                }
            }
            return true;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Multiply-by-397 then XOR mixing, where unchecked lets overflow wrap instead of
                // throwing. Region bounds are not hashed, so the hash does not depend on
                // CompareBounds.
                int hashCode = (int)m_tilingType;
                hashCode = (hashCode * 397) ^ (TilingSchema != null ? TilingSchema.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (JointSettings != null ? JointSettings.GetHashCode() : 0);
                // This hashes the list contents in order.
                hashCode = (hashCode * 397) ^ (TileIndices != null ? TileIndices.Aggregate(0, (h, i) => (h * 397) ^ i) : 0);
                hashCode = (hashCode * 397) ^ HorizStartingPoint.GetHashCode();
                hashCode = (hashCode * 397) ^ VertStartingPoint.GetHashCode();
                hashCode = (hashCode * 397) ^ TilingAlign.GetHashCode();
                return hashCode;
            }
        }

        #endregion

        /// <summary>
        /// Calculate height of section based on its type
        /// </summary>
        /// <param name="wallHeight">wall height</param>
        /// <param name="orientation">board orientation</param>
        /// <returns>height</returns>
        public override double GetHeight(double wallHeight, WallBoardOrientation orientation)
        {
            // Without a schema there is no tile size, so the height is 0 for every HeightType,
            // Fill included.
            if (TilingSchema == null)
            {
                return 0.0;
            }

            double height = 0.0;
            // For non-horizontal orientations the tile's width and height are swapped before the
            // cases below.
            bool isHorizontal = (orientation == WallBoardOrientation.Horizontal);
            double tileWidth = 
                isHorizontal 
                    ? TilingSchema.TileSize(JointSettings).Width 
                    : TilingSchema.TileSize(JointSettings).Height;
            double tileHeight =
                isHorizontal
                    ? TilingSchema.TileSize(JointSettings).Height
                    : TilingSchema.TileSize(JointSettings).Width;
            switch (HeightType)
            {
                // AbsoluteHeight counts tiles here, each adding its vertical extent after rotation
                // by TileAngle. The orientation swaps cancel in this case, giving TileSize
                // height·cos + width·sin either way. Example: size 300×200 at angle 0 with
                // AbsoluteHeight 3 gives 3 × 200 = 600.
                case WBSectionHeightType.Tile:
                    double angle = Math.Abs(TilingSchema.TileAngle);
                    double catetH = isHorizontal ? tileHeight * Math.Cos(angle) : tileWidth * Math.Cos(angle);
                    double catetV = isHorizontal ? tileWidth * Math.Sin(angle) : tileHeight * Math.Sin(angle);
                    height = AbsoluteHeight * (Math.Abs(catetH) + Math.Abs(catetV));
                    break;
                case WBSectionHeightType.Absolute:
                    height = AbsoluteHeight;
                    break;
                // Rounds the requested height to a whole number of tiles, measuring one tile as
                // tileHeight·cos + tileWidth·sin after the swap. Example: one tile 200 high and
                // AbsoluteHeight 550 give round(2.75) = 3, so 600. Math.Round sends halves to the
                // even number by default, so 2.5 tiles gives 2.
                case WBSectionHeightType.AbsoluteFitToTile:
                    angle = Math.Abs(TilingSchema.TileAngle);
                    catetH = tileHeight * Math.Cos(angle);
                    catetV = tileWidth * Math.Sin(angle);
                    double oneTileHeight = Math.Abs(catetH) + Math.Abs(catetV);
                    int tileCount = (int)Math.Round(AbsoluteHeight / oneTileHeight);
                    height = oneTileHeight * tileCount;
                    break;
                // AbsoluteHeight is a fraction of the wall here: 0.5 on a 2400 wall gives 1200.
                case WBSectionHeightType.Wall:
                    height = AbsoluteHeight * wallHeight;
                    break;
                // Fill ignores AbsoluteHeight; any HeightType not listed leaves the height at 0.
                case WBSectionHeightType.Fill:
                    height = wallHeight;
                    break;
            }

            return height;
        }

        /// <summary>
        /// The clone gets its own copy of the TileIndices list, so clearing or rebuilding it
        /// in one does not affect the other.
        /// </summary>
        public override WallTileBoardSection Clone()
        {
            // The schema, the joints and any corner schema go through Clone, and a missing corner
            // schema stays null.
            return new TilingSection(JointSettings.Clone(), TilingSchema.Clone(), Type)
            {
                CustomStartingPoint = CustomStartingPoint,
                TileGridAngle = TileGridAngle,
                CornerSchema = CornerSchema?.Clone(),
                CornerType = CornerType,
                IsUnavailable = IsUnavailable,
                AbsoluteHeight = AbsoluteHeight,
                HeightType = HeightType,
                HorizStartingPoint = HorizStartingPoint,
                TileIndices = TileIndices != null ? new List<int>(TileIndices) : null,
                VertStartingPoint = VertStartingPoint,
                TilingAlign = TilingAlign
            };
        }

        public void BuildTileIndices(TileCollection originalCollection)
        {
            // The list is emptied first, so a null collection leaves it empty rather than stale.
            TileIndices.Clear();
            if (originalCollection == null)
            {
                return;
            }

            // One entry per schema tile, in schema order, each holding that tile's position in
            // originalCollection as IndexOf reports it.
            foreach (Tile tile in TilingSchema.Tiles)
            {
                int index = originalCollection.IndexOf(tile);
                TileIndices.Add(index);
            }
        }

        public TiledRegion.StartingPointPosition GetStartingPointPosition()
        {
            // Each TilingAlign flag present sets the matching StartingPointPosition flag, so
            // combinations such as Top | Left carry over.
            TiledRegion.StartingPointPosition sp = TiledRegion.StartingPointPosition.None;

            if ((TilingAlign & TilingAlignPoint.Left) == TilingAlignPoint.Left)
            {
                sp |= TiledRegion.StartingPointPosition.Left;
            }
            if ((TilingAlign & TilingAlignPoint.Top) == TilingAlignPoint.Top)
            {
                sp |= TiledRegion.StartingPointPosition.Top;
            }
            if ((TilingAlign & TilingAlignPoint.Right) == TilingAlignPoint.Right)
            {
                sp |= TiledRegion.StartingPointPosition.Right;
            }
            if ((TilingAlign & TilingAlignPoint.Bottom) == TilingAlignPoint.Bottom)
            {
                sp |= TiledRegion.StartingPointPosition.Bottom;
            }
            if ((TilingAlign & TilingAlignPoint.Center) == TilingAlignPoint.Center)
            {
                sp |= TiledRegion.StartingPointPosition.Center;
            }

            sp ^= TiledRegion.StartingPointPosition.None;

            return sp;
        }

        public void SetStartingPointPosition(TiledRegion.StartingPointPosition p)
        {
            // Clearing the custom point makes PerformFixup use these alignment flags instead of a
            // fixed point.
            CustomStartingPoint = Point2D.NaN;

            // Only the four edge flags are translated, so a Center flag in p does not reach
            // TilingAlign.
            TilingAlignPoint ap = TilingAlignPoint.none;
            if ((p & TiledRegion.StartingPointPosition.Top) == TiledRegion.StartingPointPosition.Top)
            {
                ap |= TilingAlignPoint.Top;
            }
            if ((p & TiledRegion.StartingPointPosition.Left) == TiledRegion.StartingPointPosition.Left)
            {
                ap |= TilingAlignPoint.Left;
            }
            if ((p & TiledRegion.StartingPointPosition.Bottom) == TiledRegion.StartingPointPosition.Bottom)
            {
                ap |= TilingAlignPoint.Bottom;
            }
            if ((p & TiledRegion.StartingPointPosition.Right) == TiledRegion.StartingPointPosition.Right)
            {
                ap |= TilingAlignPoint.Right;
            }
            TilingAlign = ap;
        }

        public override void PerformFixup(WallBoardOrientation orientation)
        {
            // A set custom point overrides alignment: it is copied to every tiled region, and
            // HorizStartingPoint and VertStartingPoint are not applied.
            Point2D tileGripStartingPoint = CustomStartingPoint;
            if (!tileGripStartingPoint.IsNaN())
            {
                //Убиваем старые стартинговые точки
                foreach (TiledRegion region in SectionRegions.OfType<TiledRegion>())
                {
                    region.StartingPoint = CustomStartingPoint;
                }
                return;
            }

            if (orientation == WallBoardOrientation.Horizontal || orientation == WallBoardOrientation.Vertical)
            {
                foreach (TiledRegion region in SectionRegions.OfType<TiledRegion>())
                {
                    if (region == null)
                    {
                        continue;
                    }

                    TiledRegion.StartingPointPosition startingPoint = GetStartingPointPosition();

                    Area area;
                    if (orientation == WallBoardOrientation.SymmetricEdges)
                    {
                        area = region.Area;
                    }
                    else
                    {
                        // Only the exact single values Center, Top and Bottom prefer the full
                        // area, falling back to Area; every other value, combined flags included,
                        // prefers Area.
                        switch (startingPoint)
                        {
                            case TiledRegion.StartingPointPosition.Center:
                            case TiledRegion.StartingPointPosition.Top:
                            case TiledRegion.StartingPointPosition.Bottom:
                                area = region.FullArea ?? region.Area;
                                break;
                            default:
                                area = region.Area ?? region.FullArea;
                                break;
                        }
                    }

                    // Extra joints are cut when the chosen area starts at y = 0, within 1e-3.
                    bool cutExtraJoints = area.GetBounds().MinY < 1e-3;

                    if (region.Surface != null)
                    {
                        Rectangle2D surfaceMainRegionBounds = region.Surface.MainRegion.Area.GetBounds();
                        // A region that starts higher than its surface's main region is placed
                        // against the full area shrunk by the outer joints, instead of being moved
                        // by its own rules.
                        if (region.Area.GetBounds().MinY > surfaceMainRegionBounds.MinY)
                        {
                            // abnormal area
                            SetTilingRegionStartingPointForFullArea(region, region.Area, area, cutExtraJoints, startingPoint);
                        }
                        else
                        {   // normal area
                            region.MoveStartingPoint(startingPoint, area, cutExtraJoints);
                        }
                    }
                    else
                    {   // abnormal not attached area
                        region.MoveStartingPoint(startingPoint, area, cutExtraJoints);
                    }
                    // Runs after either placement and adds the fractional tile offsets.
                    CorrectRegionStartingPoint(region, startingPoint, cutExtraJoints);
                }
            }
            else if (orientation == WallBoardOrientation.SymmetricEdges)
            {
                // Only the first region is used; its border path becomes the section's bounding
                // rectangle.
                FreeBorderRegion region = SectionRegions[0] as FreeBorderRegion;
                if (region != null)
                {
                    GeneralPath gp = new GeneralPath(GetBounds());
                    region.BorderPath = gp;
                }
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        public void SetTilingRegionStartingPointForFullArea(TiledRegion tRegion, Area area, Area fullArea, bool cutExtraJoints, TiledRegion.StartingPointPosition position)
        {
            // The joint tuple is read as Item1 min X, Item2 min Y, Item3 max X, Item4 max Y, and
            // the rectangle is the full area shrunk by them, its origin moved by min X and max Y.
            // Example: bounds (0, 0, 1000, 500) with joints 2, 3, 4, 5 give (2, 5, 994, 492).
            var start = tRegion.TilingSchema.GetExternalSurfaceJoints(tRegion, cutExtraJoints);

            Rectangle2D fullAreaBounds = fullArea.GetBounds();
            double minXJointSize = start.Item1;
            double maxXJointSize = start.Item3;
            double minYJointSize = start.Item2;
            double maxYJointSize = start.Item4;

            double w = fullAreaBounds.Width - minXJointSize - maxXJointSize;
            double h = fullAreaBounds.Height - minYJointSize - maxYJointSize;

            Rectangle2D bigRect = new Rectangle2D(
                    fullAreaBounds.X + minXJointSize,
                    fullAreaBounds.Y + maxYJointSize,
                    w,
                    h);
            tRegion.StartingPoint = tRegion.GetStartingPointLocation(position, bigRect);
        }

        public void CorrectRegionStartingPoint(TiledRegion tRegion, TiledRegion.StartingPointPosition position, bool cutExtraJoints)
        {
            // Example: tile width 300 and HorizStartingPoint 0.5 move the point 150 along X; an
            // offset of 0 leaves that coordinate unchanged.
            Point2D tileGripStartingPoint = new Point2D(
                tRegion.StartingPoint.X + TilingSchema.TileSize(JointSettings).Width * this.HorizStartingPoint,
                tRegion.StartingPoint.Y + TilingSchema.TileSize(JointSettings).Height * this.VertStartingPoint);

            tRegion.StartingPoint = tileGripStartingPoint;
        }

        #region serialization

        protected TilingSection(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // Entries read with a default value may be absent from the stream; the rest are read
            // without one.
            SerializationInfoEx infoEx = new SerializationInfoEx(info);
            m_tilingType = infoEx.GetValue<WBSectionType>("TilingSectionType");
            TilingSchema = infoEx.GetValue<TilingSchema>("TilingSchema");
            JointSettings = infoEx.GetValue<JointSettings>("JointSettings");
            TileIndices = infoEx.GetValue<List<int>>("TileIndices");
            HorizStartingPoint = infoEx.GetValue<float>("HorizStartingPoint");
            VertStartingPoint = infoEx.GetValue<float>("VertStartingPoint");

            // A stream carrying VertAlign has only a vertical alignment, which becomes flags, with
            // Top and Bottom also setting Center. GetObjectData writes only TilingAlign, so a
            // section saved again takes the else branch.
            if (infoEx.ContainsEntry("VertAlign"))
            {
                WBVerticalAlignPoint align = infoEx.GetValue<WBVerticalAlignPoint>("VertAlign");

                if (align == WBVerticalAlignPoint.Top)
                {
                    TilingAlign |= TilingAlignPoint.Top | TilingAlignPoint.Center;
                }
                if (align == WBVerticalAlignPoint.Center)
                {
                    TilingAlign |= TilingAlignPoint.Center;
                }
                if (align == WBVerticalAlignPoint.Bottom)
                {
                    TilingAlign |= TilingAlignPoint.Bottom | TilingAlignPoint.Center;
                }
            }
            else
            {
                TilingAlign = infoEx.GetValue<TilingAlignPoint>("TilingAlign");
            }

            // Missing entries fall back to no corner schema, an Ort corner and a zero grid angle.
            CornerSchema = infoEx.GetValue<TilingSchema>("CornerSchema", default(TilingSchema));
            CornerType = infoEx.GetValue<CornerTypes>("CornerType", CornerTypes.Ort);
            TileGridAngle = infoEx.GetValue<double>("TileGridAngle", 0.0);
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            // Key names must match those read in the serialization constructor; VertAlign is never
            // written.
            info.AddValue("TilingSectionType", Type);
           
            info.AddValue("TilingSchema", TilingSchema);
            info.AddValue("TileGridAngle", TileGridAngle);
            info.AddValue("JointSettings", JointSettings);
            info.AddValue("TileIndices", TileIndices);
            info.AddValue("HorizStartingPoint", HorizStartingPoint);
            info.AddValue("VertStartingPoint", VertStartingPoint);
            info.AddValue("TilingAlign", TilingAlign);

            info.AddValue("CornerSchema", CornerSchema);
            info.AddValue("CornerType", CornerType);
        }

        #endregion
    }
}
