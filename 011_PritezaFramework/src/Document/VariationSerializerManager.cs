using Priteza.Datamodel.Document.Variations;
using Priteza.Datamodel.ExternalManagment;
using vp9PsZ;

namespace Priteza.Framework.Document
{
    /// <summary>
    /// Sends every variation operation to the storage helper without extra checks.
    /// </summary>
    public sealed class VariationSerializerManager : IVariationsManager
    {
        #region IVariationsManager Members

        public RoomSnapshot LoadSnapshot(string variationName) => fc.LoadSnapshot(variationName);

		public void SaveSnapshot(RoomSnapshot snapshot) => fc.SaveSnapshot(snapshot);

        /// <summary>
        /// Saves the whole snapshot; there is no separate path that stores only the info.
        /// </summary>
        public void SaveSnapshotInfo(RoomSnapshot snapshot) => fc.SaveSnapshot(snapshot);

        public void RemoveSnapshot(RoomSnapshot snapshot) =>fc.RemoveSnapshot(snapshot);

		public void RemoveSnapshot(string name) => fc.RemoveSnapshot(name);

		#endregion

	}
}
