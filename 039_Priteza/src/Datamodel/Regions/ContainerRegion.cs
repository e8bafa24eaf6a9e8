/*
 * Holds an ordered collection of child regions and keeps each child's visible area in step with
 * its own. A child's area is its full area clipped to this container, minus the full areas of the
 * visible children before it, so earlier children take precedence. Adding, removing, hiding or
 * reshaping a child invalidates that child and every later sibling. Invalidating the container
 * invalidates all children. RegionsInHiererhy flattens the tree for material collection and
 * transforms. Clone and deep clone both give the copy its own collection filled with copies of the
 * children.
 */
using System;
using System.Collections.Generic;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Materials;
using System.Runtime.Serialization;

namespace Priteza.Datamodel.Regions
{
    [Serializable]
    public class ContainerRegion : Region
    {
        private RegionCollection m_regionCollection;
        
        public ContainerRegion()
        {
            m_regionCollection = new RegionCollection(this);
        }

		public override void GetMaterials(HashSet<global::Priteza.Datamodel.Materials.Material> result)
		{
			base.GetMaterials(result);
			// RegionsInHiererhy lists this region first, and it is skipped because
			// base.GetMaterials already covered it. A nested container recurses into its own
			// children, which also appear in the flattened list. Those descendants can be visited
			// twice, and the HashSet keeps the result free of duplicates.
			foreach (Region reg in this.RegionsInHiererhy) {
				if (reg != this) reg.GetMaterials(result);
			}
		}
		public RegionCollection CosmeticRegions {
            get { return m_regionCollection; }
        }
        
        public virtual ICollection<Region> RegionsInHiererhy {
            get
            {
                // The order is depth-first: this region, then each child, and each nested
                // container is followed at once by its own descendants.
                List<Region> res = new List<Region>();
                res.Add(this);
                AddRegionsInHierarhy(CosmeticRegions, res);
                return res;
            }
        }

        protected static void AddRegionsInHierarhy(RegionCollection regions, List<Region> result) {
            foreach (Region reg in regions) {
                // A nested container contributes its own list, which starts with itself, so it is
                // not added a second time here.
                if (reg is ContainerRegion) {
                    ContainerRegion cont = (ContainerRegion) reg;
                    result.AddRange(cont.RegionsInHiererhy);
                } else {
                    result.Add(reg);
                }
            }
        }


        /// <summary>
        /// method for invalidating Area in inherited Regions (<see cref="Stripe"/>, <see cref="VaultedRegion"/>, etc.)
        /// </summary>
        public virtual void CalculateChildrenArea()
        {            
            ValidateCosmeticRegionsArea();
        }


        /// <summary>
        /// Determines, if FullArea-s for CosmeticRegions stay correct. 
        /// If they are not, calculates them.
        /// </summary>
        /// <returns>True, if areas stay correct.</returns>
        protected bool ValidateCosmeticRegionsArea()
        {
            // Once one child is found invalid, every later child is recomputed even if it is
            // flagged valid, because its area depends on the siblings before it. With children A,
            // B and C where only B is invalid, A is kept and both B and C are recomputed.
            bool allStayValid = true;
            foreach (Region nextChild in CosmeticRegions)
            {
                if (allStayValid && nextChild.IsAreaValid)
                    continue;
                allStayValid = false;
                // A hidden child gets an empty area. It is also skipped when later siblings are
                // cut, so it hides nothing.
                if (nextChild.IsHidden)
                {
                    nextChild.SetArea(new Area());
                    continue;
                }
                Area cosmArea = nextChild.FullArea.Clone();
                cosmArea.Intersect(this.Area);
                // When the intersection leaves curves null, the unclipped full area is used
                // instead.
                if (cosmArea.curves == null)
                {
                    cosmArea = nextChild.FullArea.Clone();
                } 
                // Only siblings before nextChild are subtracted; the loop stops when it reaches
                // nextChild itself.
                foreach (Region reg in CosmeticRegions)
                {
                    if (nextChild == reg)
                        break;
                    if (!reg.IsHidden)
                        cosmArea.Subtract(reg.FullArea);
                }
                nextChild.SetArea(cosmArea);
            }
            // The result is true only when no child needed recomputing.
            return allStayValid;
        }
        
        protected override void OnFreeExtraMemory()
        {
            base.OnFreeExtraMemory();
            foreach (Region region in CosmeticRegions)
            {
                region.FreeExtraMemory();
            }
		}

		
		protected override void OnInvalidateArea()
		{
			base.OnInvalidateArea();
            // Every child's area depends on this region's area, so all of them are invalidated
            // with it.
            InvalidateChildrenArea();
		}

        protected virtual void InvalidateChildrenArea()
		{
            foreach (Region rgn in CosmeticRegions)
            {
                rgn.InvalidateArea();
            }
		}

        protected virtual void InvalidateChildrenArea(Region invalidRegion)
        {
            // Siblings before invalidRegion are skipped, and invalidRegion and every sibling after
            // it are invalidated. If invalidRegion is not in the collection, nothing is
            // invalidated.
            bool all = true;
            foreach (Region rgn in CosmeticRegions)
            {
                if (rgn == invalidRegion)
                    all = false;
                else if (all) continue;
                rgn.InvalidateArea();

            }
        }


        /// <summary>
        /// Creates new ContainerRegion with the same parameters, but doesn't set it to parent's Children Collection
        /// </summary>
        /// <returns>Returns cloned ContainerRegion</returns>
        public override Region Clone()
        {
            ContainerRegion clone = (ContainerRegion)base.Clone();
            // The clone gets a new collection owned by the clone before any children go in, so it
            // does not share the source's list.
            clone.m_regionCollection = new RegionCollection(clone);
            foreach (Region nextChild in CosmeticRegions)
            {
                // If any child is a ConnectionRegion or an EdgeRegion, whose Clone throws, this
                // throws too.
                clone.CosmeticRegions.Add(nextChild.Clone());
            }
            return clone;
        }
        #region events calculated areas of all child regions after change

        public void ChildVisibilityChanged(Region child)
        {
            // Invalidation comes first. A child that is now hidden then gets an empty area at
            // once, without waiting for revalidation.
            InvalidateChildrenArea(child);
            if (child.IsHidden)
                child.SetArea(new Area());
        }


        public virtual void ChildAdded(Region child)
        {
            InvalidateChildrenArea(child);
        }
        public virtual void ChildRemoving(Region child)
        {
            InvalidateChildrenArea(child);
        }
        public void ChildFullAreaChanged(Region child, Area oldArea, Area newArea)
        {
            InvalidateChildrenArea(child);
        }
        #endregion

        #region Serialization
        protected ContainerRegion(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            m_regionCollection = (RegionCollection)info.GetValue("m_regionCollection", typeof(RegionCollection));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("m_regionCollection", m_regionCollection);
        }
        #endregion
        #region Checking validity


        /// <summary>
        /// Checks if ContainerRegion is valid.
        /// Checks if all CosmeticRegions have correct Parent and also are valid.
        /// </summary>
        public override bool IsValid()
        {
            foreach (Region childRegion in CosmeticRegions)
            {
                // A child whose ParentRegion is not this container makes the whole container
                // invalid, even if the child is valid itself.
                if (childRegion.ParentRegion != this)
                    return false;
                if (!childRegion.IsValid())
                    return false;
            }
            return base.IsValid();
        }
        #endregion


        /// <summary>
        /// Transforms this Region and all Cosmetic regions by matrix.
        /// </summary>
        public override void Transform(AffineTransform matrix)
        {
            // Children are moved first and this region last. CalculateChildrenArea then clips the
            // children against the moved container area. A nested container moves its own
            // children, so only regions whose parent is this one are moved here.
            foreach (Region region in this.RegionsInHiererhy)
            {
                if(region == this || region.ParentRegion != this)
                    continue;
                region.Transform(matrix);
            }
            base.Transform(matrix);
            this.CalculateChildrenArea();
		}
		#region IDeepClonable Members
		protected override DeepCloneable DeepCloneHelper(System.Collections.Generic.IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			return new ContainerRegion(this, mapDict);
		}
		
		protected ContainerRegion(ContainerRegion srcObj, System.Collections.Generic.IDictionary<DeepCloneable, DeepCloneable> mapDict)
			: base(srcObj, mapDict)
		{
			// The new collection is owned by the new container. Each child is deep cloned with the
			// shared map and added with AddSilent rather than Add.
			this.m_regionCollection = new RegionCollection(this);
			foreach (Region region in srcObj.m_regionCollection)
			{
				this.m_regionCollection.AddSilent((Region)region.DeepClone(mapDict));
			}
		}
		#endregion
	}
}
