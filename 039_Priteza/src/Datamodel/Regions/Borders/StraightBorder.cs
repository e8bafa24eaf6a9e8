using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.BorderTools;
using Priteza.Geom2D.Shapes.Tools;

namespace Priteza.Datamodel.Regions.Borders
{
    /// <summary>
    /// Border laid along one straight line through a surface. It remembers the regions it cut and
    /// the regions it created, so the cut can be found and undone later.
    /// </summary>
    [Serializable]
    public class StraightBorder : FreeBorderRegion
    {
        public StraightBorder(BorderCreationParams cParams)
            : base(cParams)
        {
            ChangedRegions = new List<ChangedRegionByBorder>();
            CreatedRegions = new List<Region>();
        }

        public List<ChangedRegionByBorder> ChangedRegions { get; set; }

        public List<Region> CreatedRegions { get; set; }

        public void AssignNeighboringRegions(List<ChangedRegionByBorder> changedRegions, List<Region> createdRegions)
        {
            ChangedRegions = changedRegions;
            CreatedRegions = createdRegions;
        }

        /// <summary>
        /// The first line of the border path; Line2D.Empty without one.
        /// </summary>
        public Line2D GetLine()
        {
            Line2DCollection lines = ShapeTools.CreateLinesFromShape(BorderPath, null, double.NaN);
            return lines.Count > 0 ? lines[0] : Line2D.Empty;
        }

        /// <summary>
        /// Normal of the border line toward the side the border is laid on (flipped for a right
        /// orientation); NaN without a line.
        /// </summary>
        public Vector2D GetNormal()
        {
            Vector2D result = Vector2D.NaN;
            Line2DCollection lines = ShapeTools.CreateLinesFromShape(BorderPath, null, double.NaN);
            if (lines.Count > 0)
            {
                result = -lines[0].GetNormal(true);
                if (Orientation == CreatingTypes.Right)
                {
                    result *= -1;
                }
            }
            return result;
        }

        /// <summary>
        /// The point the tiling of the border's first tiled piece starts at; NaN when the border
        /// has no tiled piece.
        /// </summary>
        public Point2D GetStartingPoint()
        {
            foreach (Region region in CosmeticRegions)
            {
                if (region is TiledRegion tiledRegion)
                {
                    return tiledRegion.StartingPoint;
                }
            }
            return Point2D.NaN;
        }

        /// <summary>
        /// Starts the tiling of every tiled piece of the border at the point, so its joints line up
        /// with a neighbouring tiling.
        /// </summary>
        public void SetStartingPoint(Point2D point)
        {
            foreach (Region region in CosmeticRegions)
            {
                if (region is TiledRegion tiledRegion)
                {
                    tiledRegion.StartingPoint = point;
                }
            }
        }

        /// <summary>
        /// Height is the border thickness, not the path extent.
        /// </summary>
        public override double GetHeight()
        {
            return Thickness;
        }

        public bool DependentRegion(Region region)
        {
            return ChangedRegions.Any(changedRegion => changedRegion.Region == region) || CreatedRegions.Any(createdRegion => createdRegion == region);
        }

        public override Region Clone()
        {
            StraightBorder clone = (StraightBorder)base.Clone();
            clone.ChangedRegions = new List<ChangedRegionByBorder>();
            clone.CreatedRegions = new List<Region>();
            return clone;
        }

        /// <summary>
        /// Copies the lists of changed and created regions for a deep clone; a region that was
        /// cloned in the same pass is replaced by its clone.
        /// </summary>
        public static void CloneBorderRegions(List<ChangedRegionByBorder> changedRegions, List<Region> createdRegions,
            IDictionary<DeepCloneable, DeepCloneable> mapDict,
            List<ChangedRegionByBorder> clonedChangedRegions, List<Region> clonedCreatedRegions)
        {
            foreach (ChangedRegionByBorder changed in changedRegions ?? new List<ChangedRegionByBorder>())
            {
                clonedChangedRegions.Add(new ChangedRegionByBorder(Remap(changed.Region, mapDict),
                    changed.PreviousArea == null ? null : changed.PreviousArea.Clone(), changed.StartingPoint));
            }
            foreach (Region created in createdRegions ?? new List<Region>())
            {
                clonedCreatedRegions.Add(Remap(created, mapDict));
            }
        }

        private static Region Remap(Region region, IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            DeepCloneable clone;
            return region != null && mapDict.TryGetValue(region, out clone) ? (Region)clone : region;
        }

        #region Serialization
        protected StraightBorder(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ChangedRegions = SerializationUtils.GetValue(info, "ChangedRegions", new List<ChangedRegionByBorder>());
            CreatedRegions = SerializationUtils.GetValue(info, "CreatedRegions", new List<Region>());
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("ChangedRegions", ChangedRegions);
            info.AddValue("CreatedRegions", CreatedRegions);
        }
        #endregion

        #region DeepClone
        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new StraightBorder(this, mapDict);
        }

        protected StraightBorder(StraightBorder srcObj, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(srcObj, mapDict)
        {
            ChangedRegions = new List<ChangedRegionByBorder>();
            CreatedRegions = new List<Region>();
            CloneBorderRegions(srcObj.ChangedRegions, srcObj.CreatedRegions, mapDict, ChangedRegions, CreatedRegions);
        }
        #endregion
    }
}
