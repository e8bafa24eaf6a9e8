/*
 * Models a region split by one straight border into a border strip and two filled pieces, called
 * top and bottom. AddBorder builds a FreeBorderRegion from a segment and stores it as cosmetic
 * child 0. CutAreaWithBorder then appends the top and bottom FilledRegion children at indexes 1
 * and 2, each filled with its own clone of the source region. The pieces come from subtracting the
 * border area from this region's area and splitting the rest into separate shapes. Each shape is
 * sorted by whether it holds a point where the enlarged border path crosses the region outline.
 * UpdateAreas and ShiftBorder redo this split later and depend on that child order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.BorderTools;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Tiling.Decoration;
using Priteza.Datamodel.Util;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Datamodel.Regions
{
	/// <summary>
	/// Describes a border region
	/// </summary>
	[Serializable]
    public class SimpleBorderRegion : FilledRegion
    {
        /// <summary>
        /// Stored, serialized and copied by both clone paths; no geometry in this class reads it.
        /// </summary>
        private double m_height;
        /// <summary>
        /// Passed to the border's creation parameters and used by FixStartingPoints to size the top
        /// region's shift; both clone paths give the copy its own clone.
        /// </summary>
        private JointSettings m_jointSettings;

        /// <summary>
        /// Represents a border area
        /// </summary>
        public SimpleBorderRegion(Area regionArea, JointSettings js, DeepCloneable transformConstruction)
        {
            // Keeps a clone of the given area rather than the caller's instance.
            FullArea = regionArea.Clone();
            m_jointSettings = js;
            TransformConstruction = transformConstruction;
        }
        /// <summary>
        /// Gets transform construction that has been applied to border layers
        /// after insertion. For example, one - a transformation that has been
        /// applied to preview border layer (in code - border producer prototype).
        /// </summary>
        /// <remarks>
        /// Null if there were not any transformation.
        /// </remarks>
        public DeepCloneable TransformConstruction { get; }

        /// <summary>
		/// Called after every call of
		/// <see cref="LevelObject.Validate"/> function 
		/// </summary>
		protected override void OnValidate()
		{
            // Each validation recomputes the child areas so the border, top and bottom pieces
            // follow the current Area.
            UpdateAreas();
        }

        /// <summary>
        /// Calculates children area
        /// </summary>
        /// <remarks>
        /// Children areas are simple border regions:
        /// one - free border region,
        /// two - two tiled regions.
        /// Result area consists of all three children areas.
        /// </remarks>
        public override void CalculateChildrenArea()
        {
            // After the split, a null Area is replaced by an empty one, so the area is non-null
            // after this call.
            UpdateAreas();

            if (Area == null)
            {
                SetArea(new Area());
            }
    	}


        /// <summary>
        /// Get or set height
        /// </summary>
		public double Height
        {
            get { return m_height; }
            set { m_height = value; }
        }
        /// <summary>
        /// Adds free border regions to other regions
        /// </summary>
        /// <returns>
        /// Freeborder region that was built
        /// </returns>
        public FreeBorderRegion AddBorder(Area borderArea, Segment2D borderSegment, CreatingTypes creatingType,
            TilingSchema borderTilingSchema, TilingSchema cornerTilingSchema, Region sourceRegion, bool isInverted)
        {
            // The path is a single segment closed back on itself; isInverted makes it run from P2
            // to P1 instead, and the flag is also passed in the creation parameters.
            var borderPath = new GeneralPath();
            if (!isInverted)
            {
                borderPath.MoveTo(borderSegment.P1);
                borderPath.LineTo(borderSegment.P2);
            }
            else
            {
                borderPath.MoveTo(borderSegment.P2);
                borderPath.LineTo(borderSegment.P1);
            }
            // Built this way, the path has a move, a line and a close; FixStartingPoints only
            // optimizes a path whose type count is three.
            borderPath.ClosePath();

		    BorderCreationParams bCreationParams = new BorderCreationParams(
                    borderPath, CornerTypes.Non, CreatingTypes.Left, false, false, 
                    isInverted, JointSettings, borderTilingSchema, cornerTilingSchema);
			FreeBorderRegion freeBorder = new FreeBorderRegion(bCreationParams);

            // The border must be child 0, because UpdateAreas, FixStartingPoints and ShiftBorder
            // read it from that index and CutAreaWithBorder appends the top and bottom pieces
            // after it.
            CosmeticRegions.Add(freeBorder);
            CutAreaWithBorder(sourceRegion, freeBorder);

		    return freeBorder;
        }

		/// <summary>
		/// Updates inner and outer areas of this object
		/// </summary>
		public void UpdateAreas()
		{
			// Nothing to split until AddBorder has added children.
			if (CosmeticRegions.Count == 0)
            {
				return;
            }

			FreeBorderRegion freeBorder = CosmeticRegions[0] as FreeBorderRegion;

			// When child 0 is not a free border, child 0 receives the whole region (FullArea, or
			// Area if FullArea is null) and every other child is emptied.
			if (freeBorder == null)
			{
				CosmeticRegions[0]. FullArea = FullArea ?? Area;
                for (int index = 1; index < CosmeticRegions.Count; index++)
				    CosmeticRegions[index].FullArea = new Area();
				return;
			}

			// A border without both top and bottom pieces is left unchanged.
			if (CosmeticRegions.Count < 3)
            {
				return;
            }

            // The border keeps its full shape but its visible area is clipped to this region.
            Area freeBorderNewArea = freeBorder.FullArea.Clone();
			freeBorderNewArea.Intersect(Area);
            freeBorder.SetArea(freeBorderNewArea);

        	FilledRegion topNewRegion = (FilledRegion) CosmeticRegions[1];
       		FilledRegion bottomNewRegion = (FilledRegion) CosmeticRegions[2];

        	Point2DCollection crossPoints = CalculateCrossPoints(freeBorder);
			// With no crossings, everything outside the border goes to the top piece and the
			// bottom piece is emptied.
			if (crossPoints.Count == 0)
			{
			    Area topArea = Area.Clone();
                topArea.Subtract(freeBorder.Area);
			    topNewRegion.SetArea(topArea);
			    bottomNewRegion.SetArea(new Area());
			    return;
			}

			// With exactly one crossing, the earlier full areas of both pieces are kept and only
			// clipped to the current Area.
			if (crossPoints.Count < 2)
			{
			    Area topArea = topNewRegion.FullArea.Clone();
                topArea.Intersect(Area);
                topNewRegion.SetArea(topArea);

			    Area bottomArea = bottomNewRegion.FullArea.Clone();
			    bottomArea.Intersect(Area);
			    bottomNewRegion.SetArea(bottomArea);
			    return;
			}

            List<Area> removeAreas;
            // Two or more crossings: the pieces are rebuilt from scratch with the same split used
            // by CutAreaWithBorder.
            IEnumerable<Area> allAreas = GetSimpleBorderAreas(freeBorder.FullArea, out removeAreas);

            Area topArea2;
            Area bottomArea2;
			GetAreas(allAreas, crossPoints, out topArea2, out bottomArea2, freeBorder.CreatingType, removeAreas);

		    topArea2.Intersect(Area);
		    bottomArea2.Intersect(Area);

			topNewRegion.SetArea(topArea2);
			bottomNewRegion.SetArea(bottomArea2);

            // The fill regions, when present, get the same clipped areas as their pieces.
            topNewRegion.FillRegion?.SetArea(topArea2);
            bottomNewRegion.FillRegion?.SetArea(bottomArea2);
		}

        /// <summary>
        /// Cuts free border area with independed region's area and 
        /// creates two new region (top and bottom) and adds it to children list
		/// Set texture for these two new regions and update its fill regions
        /// </summary>
        private void CutAreaWithBorder(Region sourceRegion, FreeBorderRegion freeBorder)
        {
            // Crossings are taken before the new pieces are added, using the current Area outline.
            Point2DCollection points = CalculateCrossPoints(freeBorder);
            
            List<Area> removeAreas;
            IEnumerable<Area> allAreas = GetSimpleBorderAreas(freeBorder.FullArea, out removeAreas);

            Area topArea;
            Area bottomArea;
            GetAreas(allAreas, points, out topArea, out bottomArea, freeBorder.CreatingType, removeAreas);

            FilledRegion topFilledRegion = new FilledRegion();
            FilledRegion bottomFilledRegion = new FilledRegion();

            // Each half gets its own clone of the source region, so the tiling of one half can
            // change without affecting the other.
            topFilledRegion.FillRegion = sourceRegion.Clone();
    		bottomFilledRegion.FillRegion = sourceRegion.Clone();

			if (sourceRegion is TiledRegion)
			{
				TiledRegion srcRegion = (TiledRegion)sourceRegion;

				TiledRegion topNewRegion = (TiledRegion)topFilledRegion.FillRegion;
				TiledRegion bottomNewRegion = (TiledRegion)bottomFilledRegion.FillRegion;

				// Each half receives its own clone of each decoration tile, so the two
				// maps do not share tile objects.
				foreach (DecorationTile tile in srcRegion.DecorationMap)
				{
					DecorationTile clone = tile.Clone();
					clone.DecoTile = tile.DecoTile.Clone();
					DecorationTile bottomClone = tile.Clone();
					bottomClone.DecoTile = tile.DecoTile.Clone();

					topNewRegion.DecorationMap.Add(clone);
					bottomNewRegion.DecorationMap.Add(bottomClone);
				}
			}

            // Only FullArea is set here; the clipped Area of each piece is set when UpdateAreas
            // runs.
            topFilledRegion.FullArea = topArea;
            bottomFilledRegion.FullArea = bottomArea;

            CosmeticRegions.Add(topFilledRegion);
            CosmeticRegions.Add(bottomFilledRegion);

			// Only tiled sources have starting points to align.
			if (sourceRegion is TiledRegion)
            {
				FixStartingPoints(true, true);
            }
		}

        /// <summary>
        /// Fixes starting points
        /// </summary>
        public void FixStartingPoints(bool shiftTopRegion, bool optimizeBorder)
        {
            // Needs the layout built by AddBorder: child 0 a FreeBorderRegion whose child 0 is a
            // TiledRegion, and child 1 a FilledRegion; any other layout makes these casts throw.
            TiledRegion border = (TiledRegion)((FreeBorderRegion)CosmeticRegions[0]).CosmeticRegions[0];
            TiledRegion topRegion = ((FilledRegion)CosmeticRegions[1]).FillRegion as TiledRegion;
            GeneralPath path = ((FreeBorderRegion)CosmeticRegions[0]).BorderPath;

            bool isVertical  = false;
            bool isHorizontal = false;

            Vector2D directionVector = Vector2D.NaN;

            if (optimizeBorder && path.GetNumTypes() == 3) //zamkniety border
            {
                var coords = path.GetPointCoords();
                // The direction runs from the first path point (coords 0 and 1) to the second
                // (coords 2 and 3), normalized to unit length.
                directionVector = new Vector2D(new Point2D(coords[0], coords[1]), new Point2D(coords[2], coords[3]));
                directionVector.Normalize();


                // A very long line through the border's starting point along the border direction
                // stands in for an unbounded line, so any projection onto it lands on the segment.
                var directSegment = new Segment2D(
                    border.StartingPoint + directionVector * 10000000.0,
                    border.StartingPoint - directionVector * 10000000.0);

                //true jesli border jest pionowy
                isVertical = Math.Abs(directionVector.X) == 1 && Math.Abs(directionVector.Y) < 1E-3;
				isHorizontal = Math.Abs(directionVector.Y) == 1 && Math.Abs(directionVector.X) < 1E-3;


				if (topRegion != null)
				{
					// Slides the border's tiling origin along its own line to sit level with the
					// top region's origin; for direction (1,0), border start (0,5) and top start
					// (3,8), the border start becomes (3,5).
					Point2D projPoint = directSegment.Project(topRegion.StartingPoint);
					border.StartingPoint = projPoint;
				}
            }

            // The shift needs a direction, so it happens only when the optimizing branch above
            // computed one.
            if (shiftTopRegion && !Vector2D.IsNaN(directionVector) && topRegion != null)
            {
                // wartosc o ktora chcemy przesunac nasz region
                double val = 0;	
                // The shift is one tile height plus twice the outer joint; when neither axis flag
                // is set it stays 0 and the top start does not move.
                if (isVertical)
                {
                    val = border.TilingSchema.TileSize(JointSettings).Height +
                          2.0 * JointSettings.CalculateOuterJoint(border.TilingSchema.MainTile);
                }
				else if (isHorizontal)
				{
					val = border.TilingSchema.TileSize(JointSettings).Height +
						  2.0 * JointSettings.CalculateOuterJoint(border.TilingSchema.MainTile);
				}

                // The top region's origin moves perpendicular to the border by val, along the
                // normal of the direction.
                Vector2D v = directionVector.Normal();
                v.Normalize();

				topRegion.StartingPoint = topRegion.StartingPoint + v * val;
            }
        }

		/// <summary>
        /// Calculates cross points for the previus created free border region
		/// </summary>
        private Point2DCollection CalculateCrossPoints(FreeBorderRegion freeBorder)
        {
            // Crossings are found between the region outline and the enlarged border path, not the
            // thin border line itself.
            GeneralPath freeBorderEnlargedPath = FreeBorderRegion.EnlargePath(freeBorder.BorderPath);

            var segments1 = ShapeTools.CreateSegmentsFromShape(Area);
            var segments2 = ShapeTools.CreateSegmentsFromShape(freeBorderEnlargedPath);
            // The last segment of the enlarged path is not tested against the outline.
            segments2.RemoveAt(segments2.Count - 1);

            var result = new Point2DCollection();
            foreach (var segment2 in segments2)
            {
                foreach (var segment1 in segments1)
                {
                    Point2D point;
                    // Each pair of segments that cross adds one point, so several crossings can be
                    // collected.
                    if (segment2.CrossedWith(segment1, out point))
                    {
                        result.Add(point);
                    }
                }
            }

            return result;
        }
        
		private static AreaPositions GetAreaPosition(Area area, IEnumerable<Point2D> points, CreatingTypes creatingType)
		{
			// A shape holding any crossing, within a tolerance of 10, is Bottom, or Top when
			// creatingType is Right; a shape holding none takes the other side.
			if (points.Any(point => area.ApproximateContains(point, 10.0)))
			{
				return creatingType == CreatingTypes.Right ? AreaPositions.Top : AreaPositions.Bottom;
			}

			return creatingType == CreatingTypes.Right ? AreaPositions.Bottom : AreaPositions.Top;
		}

        private IEnumerable<Area> GetSimpleBorderAreas(Area freeBorderArea, out List<Area> removeAreas)
        {
            removeAreas = new List<Area>();

            Area area;
            // When this region is the fill of a parent FilledRegion, the parent's area is used as
            // the whole to split.
            if (ParentRegion is FilledRegion && ((FilledRegion)ParentRegion).FillRegion == this)
            {
                area = ParentRegion.Area.Clone();
            }
            else
            {
                // Otherwise FullArea is preferred and Area is used only when FullArea is null.
                area = FullArea != null ? FullArea.Clone() : Area.Clone();
            }

			area.Subtract(freeBorderArea);

            // The remainder is split into its disjoint shapes, one Area each, and materialized so
            // later passes do not re-run the split.
            var areas = ShapeTools.SeparateShape(area).Select(path => new Area(path));

            // removeAreas is returned empty from here.
            return areas.ToList();
        }

        private static void GetAreas(IEnumerable<Area> allAreas, IEnumerable<Point2D> crossPoints, out Area topArea, out Area bottomArea,
            CreatingTypes creatingType, IEnumerable<Area> removeAreas)
        {
            topArea = new Area();
            bottomArea = new Area();

            // Shapes are merged into the side that GetAreaPosition chooses; an empty shape list
            // leaves both results empty.
            foreach (Area area in allAreas)
            {
                AreaPositions areaPosition = GetAreaPosition(area, crossPoints, creatingType);
                if (areaPosition == AreaPositions.Top)
                    topArea.Add(area);
                else if (areaPosition == AreaPositions.Bottom)
                    bottomArea.Add(area);
            }

            // Any removal shape is subtracted from the side it would have been sorted into.
            foreach (Area area in removeAreas)
            {
                AreaPositions areaPosition = GetAreaPosition(area, crossPoints, creatingType);
                if (areaPosition == AreaPositions.Top)
                    topArea.Subtract(area);
                else if (areaPosition == AreaPositions.Bottom)
                    bottomArea.Subtract(area);
            }
        }
        
        public JointSettings JointSettings => m_jointSettings;

        public override Region Clone()
        {
            SimpleBorderRegion region = (SimpleBorderRegion)base.Clone();
            region.m_height = m_height;
            // The copy gets its own joint settings instead of sharing this instance's.
            region.m_jointSettings = m_jointSettings != null ? m_jointSettings.Clone() : null;
            return region;
        }

        public void ShiftBorder(Vector2D shift)
        {
            // A NaN shift is rejected before any child is touched.
            if (shift.IsNaN())
                throw new ArgumentOutOfRangeException("shift");

            FreeBorderRegion freeBorder = CosmeticRegions[0] as FreeBorderRegion;

			// Without a free border as child 0 there is nothing to move.
			if (freeBorder == null)
				return;

            var affineTranform = AffineTransform.GetTranslateInstance(shift);

            freeBorder.BorderPath.Transform(affineTranform);
            // The border is rebuilt from its moved path before the pieces are split again around
            // it.
            freeBorder.UpdateBorders();

            UpdateAreas();
        }

        /// <summary>
        /// Special constructor to deserialize object.
        /// </summary>
        protected SimpleBorderRegion(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            var ex = new SerializationInfoEx(info);
            // Height defaults to 0.0 when the stream has no value for it.
            m_height = ex.GetValue<double>("m_height", 0.0);
            m_jointSettings = ex.GetValue<JointSettings>("m_jointSettings");
            // Data written without this field leaves TransformConstruction null.
            if (SerializationUtils.ContainsField(info, "m_transformConstruction"))
            {
                TransformConstruction = info.GetValue("m_transformConstruction", typeof(object)) as DeepCloneable;
            }
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("m_height", m_height);
            info.AddValue("m_jointSettings", m_jointSettings);
            // Written even when null, so reading it back takes the branch that checks for the
            // field.
            info.AddValue("m_transformConstruction", TransformConstruction);
        }

        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new SimpleBorderRegion(this, mapDict);
        }

        protected SimpleBorderRegion(SimpleBorderRegion srcObj, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(srcObj, mapDict)
        {
            m_height = srcObj.m_height;
            m_jointSettings = srcObj.m_jointSettings?.Clone();
            // Going through mapDict means an object already cloned in this deep copy maps to that
            // same clone.
            TransformConstruction = DeepCloneable.CopyIfNotNull(srcObj.TransformConstruction, mapDict);
        }
    }
}
