/*
 * Holds apertures in a multiselect collection that can be tied to a construction. When the
 * selection changes it invalidates SelAperture, and when the current item changes it invalidates
 * CurAperture, both taken from the document's Updator. The private constructor lets the serializer
 * rebuild the collection.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Common;
using Priteza.Datamodel;
using static Priteza.Datamodel.Document.Updator;
using Priteza.Datamodel.Architect;

namespace Priteza.Datamodel.Architect.Apertures {
    [Serializable]
    public sealed
    class ApertureCollection : MultiselectCollection<Aperture>
    { // -------- Ќачало ApertureCollection -------
        public ApertureCollection() { }
        internal ApertureCollection( Construction construction ) : base( construction ) { }

        protected override
        void OnSelChange() {
            SelAperture.Invalidate();
        }
        protected override
        void OnCurrentChange() {
            CurAperture.Invalidate();
        }

#region Deserialization

        private ApertureCollection( SerializationInfo info, StreamingContext context )
        : base( info, context ) { }
#endregion Deserialization
    }
}
