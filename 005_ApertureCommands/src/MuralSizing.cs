using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Framework;

namespace ApertureCommands
{
	/// <summary>
	/// Helpers the room object and mural commands share.
	/// </summary>
	internal static class MuralSizing
	{
		/// <summary>
		/// The room object the aperture holds: the object of a room object hole, or the water
		/// that <see cref="WaterFillCommand"/> hung off a free hollow's construction; null if none.
		/// </summary>
		public static RoomObject CreateRoomObject(Aperture ap)
		{
			if (ap is RoomObjectHole roomObjectHole)
			{
				return roomObjectHole.RoomObject;
			}
			if (!(ap is FreeHollow hollow) || hollow.HollowFace == null || Get.CurRoom == null)
			{
				return null;
			}
			foreach (RoomObject obj in Get.CurRoom.RoomObjects)
			{
				if (obj.SanitaryObject == null && obj.Connector is FreeObjectConnector connector && connector.ParentObject == hollow.HollowFace.Construction)
				{
					return obj;
				}
			}
			return null;
		}

		/// <summary>
		/// True for a room object hung on the ceiling: it follows the ceiling's visibility.
		/// </summary>
		public static bool adk(RoomObject roomObject)
		{
			return roomObject.Connector is CeilingConnector;
		}
	}
}
