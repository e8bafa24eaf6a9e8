/*
 * Implements IVariationsManager by forwarding each call straight to the static
 * VariationsSerializer, so loading, saving and removing room snapshots, by snapshot object or by
 * name, all go through that serializer, and this class keeps no state of its own.
 */
using Priteza.Datamodel.Document.Variations;
using Priteza.Datamodel.ExternalManagment;
using vp9PsZ;

namespace Priteza.Framework.Document
{
    public sealed class VariationSerializerManager : IVariationsManager
    {
        #region IVariationsManager Members

        public RoomSnapshot LoadSnapshot(string variationName) => Priteza.Framework.Serializing.VariationsSerializer.LoadSnapshot(variationName);

		public void SaveSnapshot(RoomSnapshot snapshot) => Priteza.Framework.Serializing.VariationsSerializer.SaveSnapshot(snapshot);

        public void SaveSnapshotInfo(RoomSnapshot snapshot) => Priteza.Framework.Serializing.VariationsSerializer.SaveSnapshot(snapshot);

        public void RemoveSnapshot(RoomSnapshot snapshot) => Priteza.Framework.Serializing.VariationsSerializer.RemoveSnapshot(snapshot);

		public void RemoveSnapshot(string name) => Priteza.Framework.Serializing.VariationsSerializer.RemoveSnapshot(name);

		#endregion

	}
}
