/*
 * Holds the buildings of a land area with multi-selection support. When the selection or the
 * current building changes, it invalidates the matching Updator entry.
 */
using System;


using Priteza.Datamodel.Common;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Document;

namespace Priteza.Datamodel.Architect
{
    /// <summary>
    /// A collection of buildings on a landarea.
    /// </summary>
    [Serializable()]
    public sealed class BuildingCollection : MultiselectCollection<Building>
    {
        public BuildingCollection()
        {
        }

        /// <summary>
        /// Ties the collection to its owning land area through the base constructor.
        /// </summary>
        internal BuildingCollection(LandArea landArea)
            :base(landArea)
        {            
        }

        protected override void OnSelChange()
        {
            // Marks the selected-building state for refresh after any selection change.
            Updator.SelBuilding.Invalidate();
        }

        protected override void OnCurrentChange()
        {
            // Marks the current-building state for refresh when the current item changes.
            Updator.CurBuilding.Invalidate();
        }

        #region Serialization
        /// <summary>
        /// Adds no fields of its own, so the base constructor restores all state.
        /// </summary>
        private BuildingCollection(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
        #endregion
    }
}
