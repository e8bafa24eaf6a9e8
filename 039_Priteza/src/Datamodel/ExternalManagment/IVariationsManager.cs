using System.Linq;

namespace Priteza.Datamodel.ExternalManagment
{
	using Document.Variations;

	/// <summary>
	/// Persists room variations as RoomSnapshot objects. A variation can be removed through its
	/// snapshot or by its name alone, so it need not be loaded first.
	/// </summary>
	public interface IVariationsManager : IExternalManager
	{
		/// <summary>
		/// Load room variation from disk.
		/// </summary>
		/// <param name="variationName">The variation which should be loaded/read.</param>
		RoomSnapshot LoadSnapshot(string variationName);

		/// <summary>
		/// Save room variation on disk.
		/// </summary>
		/// <param name="snapshot">The room variation.</param>
		void SaveSnapshot(RoomSnapshot snapshot);

		/// <summary>
		/// Save room variation on disk.
		/// </summary>
		/// <param name="roomSnapshot">The room variation.</param>
		void SaveSnapshotInfo(RoomSnapshot roomSnapshot);

		/// <summary>
		/// Remove the given room fariation on drive/disk.
		/// </summary>
		/// <param name="snapshot">The snapshot.</param>
		void RemoveSnapshot(RoomSnapshot snapshot);

		/// <summary>
		/// Remove the room variation with the specified name.
		/// </summary>
		/// <param name="name">The name.</param>
		void RemoveSnapshot(string name);
	}
}
