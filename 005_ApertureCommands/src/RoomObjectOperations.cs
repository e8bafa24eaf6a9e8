using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;

namespace ApertureCommands
{
	/// <summary>
	/// Room object steps as the importers call them, on the current room.
	/// </summary>
	public static class RoomObjectOperations
	{
		/// <summary>
		/// Adds the object to the current room on the connector, with undo.
		/// </summary>
		public static void BuildObject(RoomObject roomObject, AbstractConnector connector)
		{
			new AddRoomObjectCommand(roomObject, connector).Invoke(true);
		}
	}
}
