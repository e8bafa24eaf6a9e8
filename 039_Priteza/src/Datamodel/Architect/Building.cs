/*
 * Models a building that belongs to a land area, holding its levels and an optional region. Both
 * constructors seed the building with exactly one level, and the height is always the sum of the
 * level heights. Serialization stores and restores the levels and the region under fixed keys.
 * Deep cloning builds a fresh level collection owned by the copy and passes the same mapDict to
 * every level and region copy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

using Priteza.Datamodel.Common;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Regions;

namespace Priteza.Datamodel.Architect
{
    /// <summary>
    /// Building on a LandArea. A building has levels.
    /// </summary>
    [Serializable()]
    public class Building : AbstractChild
    {
        BuildingRegion m_region = null;

        LevelCollection m_levels;

        /// <summary>
        /// Chains to the height constructor, so a new building starts with one level of height
        /// 2500.0.
        /// </summary>
        public Building()
            : this (2500.0)
        {
        }

        public Building(double height)
        {
            // The collection must exist before the next line, because Levels returns m_levels and
            // would be null otherwise.
            m_levels = new LevelCollection(this);
            Levels.Add(new Level(height));
        }

        /// <summary>
        /// Returns the parent land area for this building
        /// </summary>
        public LandArea LandArea
        {
            // Null when the building has no parent or its parent is not a LandArea.
            get { return Parent as LandArea; }
        }

        /// <summary>
        /// Region of this building
        /// </summary>
        public BuildingRegion Region
        {
            get { return m_region; }
            set { m_region = value; }
        }

        /// <summary>
        /// Levels in this building
        /// </summary>
        public LevelCollection Levels
        {
            get { return m_levels; }
        }

        /// <summary>
        /// Returns the sum of the heights of the levels in this building
        /// </summary>
        public double GetHeight()
        {
            // For example, levels of 2500 and 3000 give 5500; an empty collection gives 0.
            return Levels.Cast<Level>().Sum(level => level.Height);
        }

        #region Serialization
        protected Building(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // These keys must match the ones written in GetObjectData, or deserialization cannot
            // find the values.
            m_levels = (LevelCollection)info.GetValue("m_levels", typeof(LevelCollection));
            m_region = (BuildingRegion)info.GetValue("m_region", typeof(BuildingRegion));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("m_levels", m_levels);
            info.AddValue("m_region", m_region);
        }
        #endregion

        #region Clone
        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new Building(this, mapDict);
        }

        private Building(Building s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
            // The clone gets its own collection owned by itself, not by the source building.
            m_levels = new LevelCollection(this);
            foreach (Level level in s.m_levels)
            {
                // Levels are copied in source enumeration order, so level order is kept.
                m_levels.AddSilent((Level)level.DeepClone(mapDict));
            }

            m_region = DeepCloneable.CopyIfNotNull(s.m_region, mapDict);
        }
        #endregion
    }
}
