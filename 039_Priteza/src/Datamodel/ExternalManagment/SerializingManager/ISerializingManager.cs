using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Datamodel.ExternalManagment.SerializingManager
{
	/// <summary>
	/// Disconnect or reconnect certain objects to the room
	/// </summary>
	public interface ISerializingManager : IExternalManager
	{
		#region Wall Muarls
		/// <summary>
		/// Removes all connections to aperatures, objects and fixtures so IsDeleted can be set to true
		/// and the object will be clean up by GarbageCollector
		/// </summary>
		MuralRestorationData DisconnectMural(Mural mural, Room room);

		/// <summary>
		/// Restores all connections of the mural.
		/// </summary>
		/// <returns></returns>
		void RestoreMuralConnections(Mural mural, MuralRestorationData restorationData, Room room);
		#endregion Wall Muarls
		#region Group Objects
		/// <summary>
		/// Removes all connections to aperatures, objects and fixtures so IsDeleted can be set to true
		/// and the object will be clean up by GarbageCollector
		/// </summary>
		GroupObjectRestorationData DisconnectGroupObject(GroupObject group);

		/// <summary>
		/// Restores all connections of the group object.
		/// </summary>
		/// <returns></returns>
		void RestoreGroupObjectConnections(GroupObject group, GroupObjectRestorationData restorationData);
		#endregion Group Objects
		#region Global
		/// <summary>
		/// Update all connections for room or draft object.
		/// </summary>
		void UpdateRoomConnections(GroupObject group);
		/// <summary>
		/// Upd all connections for mural.
		/// </summary>
		void UpdateRoomConnections(Mural mural);
		#endregion Global
	}
}
