/*
 * Represents an edge border along a single straight line that also records which regions it
 * changed and which it created. AssignNeighboringRegions stores those two lists, and
 * DependentRegion checks a region against them. Height equals Thickness, and corner types are
 * turned off. Both lists are serialized and deep-cloned through StraightBorder.CloneBorderRegions,
 * while the shallow Clone resets them to empty lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;

namespace Priteza.Datamodel.Regions.Borders
{
    [Serializable]
    public class StraightEdgeBorder : EdgeBorder
    {
        #region Constructors
        public StraightEdgeBorder(BorderCreationParams cParams, PlaneEdgeProfile profile)
            : base(cParams, profile)
        {
        }
        #endregion

        #region Modify Scene Properties

        /// <summary>
        /// Both lists stay null after normal construction until AssignNeighboringRegions runs;
        /// DependentRegion and ToString dereference them, so they need them set.
        /// </summary>
        public List<ChangedRegionByBorder> ChangedRegions { get; set; }
        // Сюда записаем созданные регионы
        public List<Region> CreatedRegions { get; set; }
        #endregion

        #region Calculate

        public Line2D GetLine()
        {
            // Returns the first line extracted from BorderPath, or Line2D.Empty when the path
            // yields none.
            Line2DCollection lines = ShapeTools.CreateLinesFromShape(BorderPath, null, double.NaN);
            return lines.Count > 0 ? lines[0] : Line2D.Empty;
        }

        public void AssignNeighboringRegions(List<ChangedRegionByBorder> changedRegions, List<Region> createdRegions)
        {
            ChangedRegions = changedRegions;
            CreatedRegions = createdRegions;
        }
        public override double GetHeight()
        {
            // Thickness here is the edge object width taken at construction, so the border's
            // height equals its width.
            return Thickness;
        }

        public override bool SupportsCornerType => false;

        public override Region Clone()
        {
            // The clone gets fresh empty lists, so it does not claim the source border's regions.
            StraightEdgeBorder clone = (StraightEdgeBorder)base.Clone();
            clone.ChangedRegions = new List<ChangedRegionByBorder>();
            clone.CreatedRegions = new List<Region>();
            return clone;
        }
        #endregion

        #region ISerializable methods

        protected StraightEdgeBorder(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Absent keys give empty lists, so a deserialized border can be used with
            // DependentRegion and ToString right away.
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

        #region DeepClone methods
        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new StraightEdgeBorder(this, mapDict);
        }

        protected StraightEdgeBorder(StraightEdgeBorder srcObj, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(srcObj, mapDict)
        {
            // 1. Клонирование коллекций
            ChangedRegions = new List<ChangedRegionByBorder>();
            CreatedRegions = new List<Region>();
            // Fills the new lists from the source lists, mapping the regions through mapDict.
            StraightBorder.CloneBorderRegions(srcObj.ChangedRegions, srcObj.CreatedRegions,
                mapDict,
                ChangedRegions, CreatedRegions);
        }
        #endregion
        /// <summary>
        /// The changed list is searched first, comparing each entry's Region with ==, and then the
        /// created list is searched.
        /// </summary>
        public bool DependentRegion(Region region)
        {
            if (ChangedRegions.Any(changedRegion => changedRegion.Region == region))
            {
                return true;
            }

            return CreatedRegions.Any(createdRegion => createdRegion == region);
        }

        public override string ToString()
        {
            // Each ID is followed by ", ", so both lists end with a trailing separator.
            string createdRegions = CreatedRegions.Aggregate(string.Empty, (current, createdRegion) => current + createdRegion.InternalID + ", ");
            string changedRegions = ChangedRegions.Aggregate(string.Empty, (current, changedRegionByBorder) => current + changedRegionByBorder.Region.InternalID + ", ");
            return $"{InternalID}; {GetType().Name}; Parent:{ParentRegion?.InternalID.ToString() ?? "NULL"}; CreatedRegions:{createdRegions}; ChangedRegions:{changedRegions}";
        }
    }
}
