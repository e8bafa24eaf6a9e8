/*
 * Models a region whose interior is split between cosmetic child regions, inherited from the base
 * container, and one fill region that gets whatever area the visible cosmetic regions leave
 * uncovered. Assigning the fill region detaches the old one, reparents the new one and asks the
 * surface to recompute fill tile thickness. An inner current region pointer runs down nested
 * filled regions to locate the deepest current region, and child add/remove events keep it
 * pointing at a usable region. Area calculation, invalidation, cloning, serialization and validity
 * checks extend the base behaviour to include the fill region.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Datamodel.Regions
{
    [Serializable]
    public class FilledRegion : ContainerRegion
    {
        /// <summary>
        /// Receives the leftover area computed in CalculateChildrenArea; while assigned through the
        /// setter its parent is this region.
        /// </summary>
        private Region m_fillRegion;
        /// <summary>
        /// Null means this region itself is the end of the current chain, as GetLastCurrentRegion
        /// shows.
        /// </summary>
        private Region m_innerCurrentRegion;

        public FilledRegion()
        {

        }
        public Region FillRegion
        {
            get { return m_fillRegion; }
            set
            {
                // The old fill region is detached first so it no longer points back at this region
                // once replaced.
                if (FillRegion != null)
                    FillRegion.RemoveParentRegion();
                m_fillRegion = value;
                if (value != null)
                {
                    value.FullArea = null;
                    value.SetParentRegion(this);
                }
                // With no surface attached, the tile thickness recalculation is skipped.
                var s = Surface;
                if (s != null)
                    s.CalculateFillRegionTilesThickness(false);
            }
        }
        public override void CalculateChildrenArea()
        {
            // Evaluated even without a fill region; its result only decides whether the fill area
            // must be rebuilt.
            bool validCosmRegs = ValidateCosmeticRegionsArea();
            if (FillRegion != null)
            {
                if (!validCosmRegs || !FillRegion.IsAreaValid)
                {
                    // Fill area equals this region's area minus each visible cosmetic region. For
                    // example, a 10 by 10 area with one visible 2 by 2 cosmetic region leaves 96
                    // square units. Hidden regions cut no hole, and a null Area starts from an
                    // empty Area.
                    Area fillRegionArea = Area == null ? new Area() : Area.Clone();
                    foreach (var reg in CosmeticRegions)
                    {
                        if (!reg.IsHidden)
                            fillRegionArea.Subtract(reg.FullArea);
                    }
                    FillRegion.SetArea(fillRegionArea);
                }
            }

        }
        protected override void InvalidateChildrenArea()
        {
            base.InvalidateChildrenArea();
            if (FillRegion != null)
                FillRegion.InvalidateArea();
        }
        protected override void InvalidateChildrenArea(Region invalidRegion)
        {
            // When the fill region itself is the invalid one, cosmetic children are left alone;
            // the fill region is invalidated either way because its area depends on theirs.
            if (FillRegion != invalidRegion)
            {
                base.InvalidateChildrenArea(invalidRegion);
            }
            if (FillRegion != null)
                FillRegion.InvalidateArea();
        }

        /// <summary>
        /// Cosmetic regions are checked in list order and the first hit wins; a nested filled
        /// region is searched recursively, and if it yields null the loop moves on. Only tiled or
        /// textured regions are returned, so other types containing the point are passed over. The
        /// fill region is the fallback and is used without a containment test.
        /// </summary>
        public Region GetRegionAtHeight(Point2D p)
        {
            foreach (Region reg in CosmeticRegions)
            {
                if (reg.FullArea.Contains(p))
                {
                    if (reg is FilledRegion)
                    {
                        var indep = ((FilledRegion)reg).GetRegionAtHeight(p);
                        if (indep != null)
                            return indep;
                    }
                    else if (reg is TiledRegion || reg is TexturedRegion)
                        return reg;
                }
            }
            if (FillRegion != null)
            {
                if (FillRegion is FilledRegion)
                {
                    var indep = ((FilledRegion)(FillRegion)).GetRegionAtHeight(p);
                    if (indep != null)
                        return indep;
                }
                else if (FillRegion is TiledRegion || FillRegion is TexturedRegion)
                    return FillRegion;
            }
            return null;
        }

        public override ICollection<Region> RegionsInHiererhy
        {
            get
            {
                // The base result is cast to List and extended in place, so the base must return a
                // List.
                List<Region> l = (List<Region>)base.RegionsInHiererhy; //All CosmeticRegions
                if (FillRegion != null)
                {
                    // A container fill region contributes its own hierarchy list rather than being
                    // added itself.
                    if (FillRegion is ContainerRegion)
                    {
                        ContainerRegion r = (ContainerRegion)FillRegion;
                        l.AddRange(r.RegionsInHiererhy);
                    }
                    else
                        l.Add(FillRegion);
                }
                return l;
            }
        }
        public override void ChildRemoving(Region child)
        {
            // A replacement is chosen before base removal, while the child is still in
            // CosmeticRegions.
            if (InnerCurrentRegion == child)
            {
                int indx = CosmeticRegions.IndexOf(child);
                // A child not among the cosmetic regions, such as the fill region, simply clears
                // the pointer.
                if (indx == -1)
                    RemoveCurentRegion();
                else
                {
                    int cnt = CosmeticRegions.Count;
                    // With this child the only cosmetic region, fall back to the fill region, or
                    // detach this region if there is none.
                    if (cnt <= 1)
                    {
                        if (FillRegion == null)
                            RemoveParentRegion();
                        else
                            InnerCurrentRegion = FillRegion;
                    }
                    else if (indx == 0)
                    {
                        bool found = false;
                        // Removing the first region searches forward for the next one whose area
                        // is at least 1.
                        for (int i = 1; i < cnt; i++)
                        {
                            if (CosmeticRegions[i].Area.CalculateArea() < 1)
                                continue;
                            InnerCurrentRegion = CosmeticRegions[i];
                            found = true;
                            break;
                        }
                        if (!found)
                        {
                            if (FillRegion == null)
                                RemoveParentRegion();
                            else
                                InnerCurrentRegion = FillRegion;
                        }
                    }
                    else
                    {
                        bool found = false;
                        // Otherwise search backward; removing index 3 checks indices 2, 1, 0 in
                        // turn, skipping any with area below 1.
                        for (int i = indx - 1; i >= 0; i--)
                        {
                            if (CosmeticRegions[i].Area.CalculateArea() < 1)
                                continue;
                            InnerCurrentRegion = CosmeticRegions[i];
                            found = true;
                            break;
                        }
                        if (!found)
                        {
                            if (FillRegion == null)
                                RemoveParentRegion();
                            else
                                InnerCurrentRegion = FillRegion;
                        }
                    }
                }
            }
            base.ChildRemoving(child);
        }
        public override void ChildAdded(Region child)
        {
            base.ChildAdded(child);
            // The fill region becomes current only when nothing else already is.
            if (child == FillRegion && InnerCurrentRegion == null)
            {
                InnerCurrentRegion = child;
            }
        }
        public Region InnerCurrentRegion
        {
            get { return m_innerCurrentRegion; }
            set
            {
                m_innerCurrentRegion = value;
            }
        }
        private void RemoveInnerCurrent()
        {
            m_innerCurrentRegion = null;
        }
        /// <summary>
        /// Follows InnerCurrentRegion through nested filled regions. If A points to filled region B
        /// and B's pointer is null, the result is B.
        /// </summary>
        public Region GetLastCurrentRegion()
        {
            if (InnerCurrentRegion == null)
                return this;
            Region result = InnerCurrentRegion;
            if (result is FilledRegion)
            {
                return (result as FilledRegion).GetLastCurrentRegion();
            }
            return result;
        }
        protected void RemoveCurentRegion()
        {
            m_innerCurrentRegion = null;
        }

        /// <summary>
        /// Becoming current clears the inner pointer so the chain ends at this region.
        /// </summary>
        public override void MadeCurrent()
        {
            base.MadeCurrent();
            RemoveInnerCurrent();
        }
        /// <summary>
        /// Walks upward, pointing each filled ancestor at the child on the path; it stops at the
        /// first parent that is not a filled region.
        /// </summary>
        internal void MadeCurrentChain()
        {
            if (ParentRegion is FilledRegion)
            {
                ((FilledRegion)ParentRegion).InnerCurrentRegion = this;
                ((FilledRegion)ParentRegion).MadeCurrentChain();
            }
        }
        /// <summary>
        /// Descends through nested fill regions until one is not a filled region; returns null when
        /// no fill region is set.
        /// </summary>
        internal Region GetLastFillRegion()
        {
            Region result = FillRegion;
            if (FillRegion is FilledRegion)
            {
                result = ((FilledRegion)FillRegion).GetLastFillRegion();
            }
            return result;
        }
        public override Region Clone()
        {
            FilledRegion result = (FilledRegion)base.Clone();
            if (FillRegion != null)
            {
                // Cleared before assigning so the setter cannot detach the source's fill region
                // through a reference carried over by the base clone.
                result.m_fillRegion = null;
                result.FillRegion = FillRegion.Clone();
            }
            // The clone starts with no inner current region.
            result.m_innerCurrentRegion = null;
            return result;
        }
        protected override void OnFreeExtraMemory()
        {
            base.OnFreeExtraMemory();
            if (FillRegion != null)
            {
                FillRegion.FreeExtraMemory();
            }
        }
        #region Serialization
#pragma warning disable IDE0060 // Remove unused parameter
        protected FilledRegion(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Fields are read directly, bypassing the setter, so loading does no reparenting or
            // surface recalculation; keys must match GetObjectData.
            m_fillRegion = (Region)info.GetValue("m_fillRegion", typeof(Region));
            m_innerCurrentRegion = (Region)info.GetValue("m_innerCurrentRegion", typeof(Region));
        }
#pragma warning restore IDE0060 // Remove unused parameter
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("m_fillRegion", m_fillRegion);
            info.AddValue("m_innerCurrentRegion", m_innerCurrentRegion);
        }
        #endregion

        /// <summary>
        /// A fill region must point back to this region as its parent and be valid itself before
        /// the base checks run.
        /// </summary>
        public override bool IsValid()
        {
            if (FillRegion != null)
            {
                if (FillRegion.ParentRegion != this)
                {
                    return false;
                }
                if (!FillRegion.IsValid())
                {
                    return false;
                }
            }
            return base.IsValid();
        }
        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new FilledRegion(this, mapDict);
        }
        protected FilledRegion(FilledRegion srcObj, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(srcObj, mapDict)
        {
            // Both fields share mapDict with the base copy and are set directly, so the setter's
            // side effects do not run.
            m_fillRegion = srcObj.m_fillRegion != null ? (Region)srcObj.m_fillRegion.DeepClone(mapDict) : null;
            m_innerCurrentRegion = srcObj.m_innerCurrentRegion != null ? (Region)srcObj.m_innerCurrentRegion.DeepClone(mapDict) : null;
        }
    }
}
