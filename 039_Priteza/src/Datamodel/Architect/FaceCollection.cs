/*
 * A multiselect collection of construction faces whose selection and current-item changes
 * invalidate the shared Updator face trackers, so whatever depends on the selected or current face
 * gets refreshed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Document;

namespace Priteza.Datamodel.Architect
{
    [Serializable]
    public sealed class FaceCollection
        : MultiselectCollection<ConstructionFace>
    {
        public FaceCollection()
        {
        }

        internal FaceCollection(Construction construction) : base(construction)
        {
        }

        /// <summary>
        /// Removes the given faces one at a time through Remove, so the base's per-item removal
        /// handling runs for each.
        /// </summary>
        public void RemoveRange(FaceCollection faces)
        {
            foreach (var face in faces)
            {
                Remove(face);
            }
        }

        internal void AddSilent(ConstructionFace face)
        {
            base.AddSilent(face);
        }

        /// <summary>
        /// Returns a new List, so later changes to this collection do not alter it.
        /// </summary>
        public List<ConstructionFace> GetAsCollection()
        {
            return this.ToList();
        }

        protected override void OnSelChange()
        {
            Updator.SelFace.Invalidate();
        }

        protected override void OnCurrentChange()
        {
            Updator.CurFace.Invalidate();
        }

        #region  Serialization

        private FaceCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion
    }
}
