using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Priteza.Geom3D.Objects3d;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI.Auxiliary;

namespace ApertureCommands
{
	/// <summary>
	/// Helpers the room object and mural commands share.
	/// </summary>
	internal static partial class MuralSizing
	{
		/// <summary>
		/// The room object the aperture holds: the object of a room object hole, or the water
		/// that <see cref="WaterFillCommand"/> hung off a free hollow's construction; null if none.
		/// </summary>
		public static RoomObject GetRoomObject(Aperture ap)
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
		public static bool IsOnCeiling(RoomObject roomObject)
		{
			return roomObject.Connector is CeilingConnector;
		}

		/// <summary>
		/// Fits the murals to the room object after it was moved or resized: the cut-outs that the
		/// object makes in the murals are worked out again. Returns a command that does the same
		/// again, as the undo of the change that moved the object restores the old place.
		/// </summary>
		public static Command AdjustMurals(RoomObject roomObject)
		{
			return TryInvoke(new List<RoomObject>() { roomObject });
		}

		/// <summary>
		/// <see cref="AdjustMurals"/> for the room object the sanitary object creation placed.
		/// </summary>
		public static Command AdjustMuralsToNewObject(RoomObject roomObject)
		{
			return AdjustMurals(roomObject);
		}

		/// <summary>
		/// <see cref="AdjustMurals"/> for one moved object.
		/// </summary>
		public static Command TryInvoke(RoomObject roomObject)
		{
			return AdjustMurals(roomObject);
		}

		/// <summary>
		/// Fits the murals to the moved room objects that cut out their filling in murals;
		/// DoNothing when none of them does.
		/// </summary>
		public static Command TryInvoke(List<RoomObject> roomObjects)
		{
			List<RoomObject> cutting = new List<RoomObject>();
			foreach (RoomObject roomObject in roomObjects)
			{
				if (roomObject != null && roomObject.CutOutFillingInMurals && roomObject.Connector != null)
				{
					cutting.Add(roomObject);
				}
			}
			if (cutting.Count == 0)
			{
				return Command.DoNothing;
			}
			return new UpdateCutOutCommand(cutting).RunInternal();
		}

		/// <summary>
		/// Works the cut-outs of the objects in the murals out again; its undo does the same, at
		/// the objects' place of that moment.
		/// </summary>
		private sealed class UpdateCutOutCommand : Command
		{
			private readonly List<RoomObject> roomObjects;

			public UpdateCutOutCommand(List<RoomObject> roomObjects)
			{
				this.roomObjects = roomObjects;
			}

			protected override Command DoCommand()
			{
				foreach (RoomObject roomObject in roomObjects)
				{
					foreach (Construction construction in roomObject.UpdateCutOut())
					{
						ChangeManager.Invalidate(construction, ChangeAspect.Shape);
					}
				}
				return new UpdateCutOutCommand(roomObjects);
			}
		}
	}
}
