/*
 * Attaches a room object to a connector and then adds it to the room through AddRoomObjectCommand,
 * whose result is returned. The connector is either passed in directly or found on the current
 * visible face at a 2D location. In the location case the object is also placed at that point, and
 * when savePin is true its old mounting height is put back afterwards. Any selection of room
 * objects, murals or group objects is cleared first.
 */
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using System;
using System.Collections.Generic;

namespace ApertureCommands
{
	public class AttachConnectorCommand : RoomCommandBase3
	{
		private readonly Priteza.Geom2D.Point2D targetLocation;

		private readonly bool keepMountingHeight;

		private readonly AbstractConnector targetConnector;

		private readonly RoomObject targetObject;

		/// <summary>
		/// Location form: the connector is looked up later, in DoCommand, from the face that is
		/// visible at that time.
		/// </summary>
		public AttachConnectorCommand(string descr, RoomObject roomObject, Priteza.Geom2D.Point2D location, bool savePin) : base(descr)
		{
			targetObject = roomObject;
			targetLocation = location;
			keepMountingHeight = savePin;
		}

		/// <summary>
		/// Connector form: a null connector throws here, so in DoCommand a null targetConnector
		/// always means the location form was used.
		/// </summary>
		public AttachConnectorCommand(string descr, RoomObject roomObject, AbstractConnector connector) : base(descr)
		{
			targetObject = roomObject;
			if (connector == null)
			{
				throw new ArgumentNullException("connector");
			}
			targetConnector = connector;
		}

		protected override Command DoCommand()
		{
			RoomObject roomObject = targetObject;
			if (roomObject == null)
			{
				return Command.DoNothing;
			}
			// An empty selection list is passed, so every selected room element is deselected
			// before the object is attached.
			if (base.EffectiveRoom.RoomObjects.Selected.Count > 0 || base.EffectiveRoom.Murals.Selected.Count > 0 || base.EffectiveRoom.GroupObjects.Selected.Count > 0)
			{
				new SelectRoomElementsCommand(new List<RoomElement>()).Perform();
			}
			Pin oldPin = roomObject.Pin;
			if (targetConnector == null)
			{
				// NaN means no height was saved, because the flag is off or the object had no
				// connector yet.
				double value = double.NaN;
				if (keepMountingHeight && roomObject.Connector != null)
				{
					value = roomObject.MountingHeight;
				}
				AbstractConnector connector = PlacementCommand.FindConnectorOnFace(Get.CurrentVisibleFace, targetLocation, oldPin);
				roomObject.Connector = connector;
				PlacementCommand.PlaceElementAt(roomObject, targetLocation, keepMountingHeight, null);
				// The saved height is written back only if it is a real, non-negative number, so a
				// value of -5 is dropped and PlaceElementAt's result stays.
				if (!double.IsNaN(value) && value >= 0.0)
				{
					roomObject.MountingHeight = value;
				}
			}
			else
			{
				roomObject.Connector = targetConnector;
			}
			return new AddRoomObjectCommand(roomObject, roomObject.Connector, true, null).Perform();
		}
	}
}
