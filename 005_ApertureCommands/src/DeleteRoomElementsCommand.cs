/*
 * Removes each given room element from the current room, then hands control to a
 * ConvertToGeometryMuralCommand built from the same elements, connectors and room object. The
 * removal step always leads into that conversion.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework;
using Priteza.Framework.Command;

namespace ApertureCommands
{
	/// <summary>
	/// Command that removes the given room elements and continues with the conversion command.
	/// </summary>
	internal class DeleteRoomElementsCommand : UndoCommand
	{
		private readonly List<RoomElement> elements;
		private readonly List<AbstractConnector> connectors;
		private readonly RoomObject roomObject;

		public DeleteRoomElementsCommand(Command parent, List<RoomElement> elements,
		                                 List<AbstractConnector> connectors, RoomObject roomObject)
			: base(parent)
		{
			this.elements = elements;
			this.connectors = connectors;
			this.roomObject = roomObject;
		}

		protected override Command DoCommand()
		{
			if (elements != null)
			{
				foreach (RoomElement element in elements)
				{
					// RoomObject elements go through RemoveRoomObjectCommand. Every other element
					// is cast to Mural, so an element that is neither throws an
					// InvalidCastException.
					if (element is RoomObject)
					{
						new RemoveRoomObjectCommand((RoomObject)element).PerformInRoom(Get.CurRoom);
					}
					else
					{
						new RemoveMuralCommand((Mural)element).PerformInRoom(Get.CurRoom);
					}
				}
			}

			// Even when elements is null, the conversion command is still returned and receives
			// the null list.
			return new ConvertToGeometryMuralCommand(elements, connectors, roomObject);
		}
	}
}
