using System.Collections.Generic;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
	/// <summary>
	/// Puts a room object into the room at the given connector, the opposite of
	/// RemoveRoomObjectCommand. The returned undo step takes the object out again and restores the
	/// previous current object.
	/// </summary>
	public class AddRoomObjectCommand : RoomCommandBase3
	{
		private readonly RoomObject roomObject;

		private readonly AbstractConnector connector;

		private readonly bool select = true;

		private readonly RoomElementCollection connectedElements;

		private readonly Dictionary<RoomObject, int> indices;

		private readonly int index = -1;

		/// <summary>
		/// NaN keeps the object's own mounting height.
		/// </summary>
		private readonly double mountingHeight = double.NaN;

		private readonly IesLightMap iesMap;

		public AddRoomObjectCommand(RoomObject roomObject, AbstractConnector connector)
			: base(CommandsStrings.CREATE_ROOM_OBJECT)
		{
			this.roomObject = roomObject;
			this.connector = connector;
		}

		/// <param name="select">Makes the added object the current one.</param>
		/// <param name="connectedElements">Elements already connected to the object; they are
		/// updated with it.</param>
		public AddRoomObjectCommand(RoomObject roomObject, AbstractConnector connector, bool select, RoomElementCollection connectedElements)
			: this(roomObject, connector)
		{
			this.select = select;
			this.connectedElements = connectedElements;
		}

		/// <param name="indices">Positions in the room's sorted collection the connected objects
		/// had before they were removed.</param>
		/// <param name="index">Position of the object itself, -1 for none.</param>
		public AddRoomObjectCommand(Dictionary<RoomObject, int> indices, int index, RoomObject roomObject, AbstractConnector connector, bool select, RoomElementCollection connectedElements)
			: this(roomObject, connector, select, connectedElements)
		{
			this.indices = indices;
			this.index = index;
		}

		/// <summary>
		/// Adds an object carrying a light, as the light array and light commands do: the object
		/// is mounted at the given height (NaN keeps its own) and its light gets the IES map.
		/// </summary>
		public AddRoomObjectCommand(RoomObject roomObject, AbstractConnector connector, double mountingHeight, bool roundFinalShape, IesLightMap iesMap, bool differentLightShapes, bool createNewLightContainer)
			: this(roomObject, connector)
		{
			this.mountingHeight = mountingHeight;
			this.iesMap = iesMap;
		}

		protected override Command DoCommand()
		{
			Room room = EffectiveRoom;
			if (roomObject == null || room == null)
			{
				return DoNothing;
			}

			UndoCumulativeCommand undoCommand = new UndoCumulativeCommand(this);
			RoomObject previous = room.CurrentRoomObject;
			if (connector != null)
			{
				roomObject.Connector = connector;
			}
			room.RoomObjects.Add(roomObject);
			if (!double.IsNaN(mountingHeight))
			{
				roomObject.GlobalMountingHeight = mountingHeight;
			}
			// As in AttachRoomObjectCommand, saved positions are applied right after Add.
			if (index != -1)
			{
				room.ChangeElementIndexInSortedCollection(roomObject, index);
			}
			if (indices != null)
			{
				foreach (KeyValuePair<RoomObject, int> pair in indices)
				{
					if (pair.Value != -1 && room.RoomObjects.Contains(pair.Key))
					{
						room.ChangeElementIndexInSortedCollection(pair.Key, pair.Value);
					}
				}
			}

			// An object with light materials brings its light into the document.
			if (roomObject.HasObjectLight() && RoomObjectLight.GetRoomObjectLight(room.Document.Lights, roomObject) == null)
			{
				RoomObjectLight light = roomObject.CreateRoomObjectLight();
				if (light != null)
				{
					if (iesMap != null)
					{
						light.IesMap = iesMap;
					}
					undoCommand.Insert(new CreateRoomObjectLightCommand(light).InvokeWithUndo(true));
				}
			}

			if (select)
			{
				room.CurrentRoomObject = roomObject;
				RaiseRoomObjectSelected(roomObject);
			}
			ChangeManager.Invalidate(roomObject, ChangeAspect.RO_Created);
			if (connectedElements != null)
			{
				ChangeManager.Invalidate(connectedElements, ChangeAspect.Location);
			}

			undoCommand.Insert(new RoomObjectRemoveCommand(this, roomObject, previous));
			return undoCommand;
		}
	}
}
