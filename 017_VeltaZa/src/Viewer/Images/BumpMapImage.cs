/*
 * Extends the texture image with a bump factor taken from a BumpMapHolder, and keeps that factor
 * across binary serialization by adding one entry after whatever the base class writes.
 */
using System.Runtime.Serialization;
using VeltaZa.Scene;

namespace VeltaZa.Viewer.Images
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2240:ImplementISerializableCorrectly", Justification="No additional links to add")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2229:ImplementSerializationConstructors", Justification="No additional links to add")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2237:MarkISerializableTypesWithSerializable", Justification="[Serializable] attribute present on base class")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1036:OverrideMethodsOnComparableTypes")]
    [System.Serializable]
    public class BumpMapImage : TextureImage
    {
        /// <summary>
        /// Set only by the two constructors; the private setter keeps it fixed afterwards.
        /// </summary>
        public float BumpFactor
        {
            get;
            private set;
        }

        public BumpMapImage( BumpMapHolder holder ) : base(holder)
        {
            // Everything except the factor comes from the base constructor, which gets the same
            // holder.
            this.BumpFactor = holder.BumpFactor;
        }

    protected BumpMapImage(SerializationInfo info, StreamingContext context)
           : base(info, context)
        {
             // The key must match the one written in GetObjectData; GetSingle throws if the entry
             // is absent.
             BumpFactor = info.GetSingle("BumpFactor");
        }

         public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("BumpFactor", this.BumpFactor);
        }
    }
}
