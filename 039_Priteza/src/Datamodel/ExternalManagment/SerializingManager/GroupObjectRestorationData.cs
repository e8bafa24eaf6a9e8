/*
 * Read-only bundle of the context around a group object. It holds the room, parent, connector, the
 * current mural, room object and aperture, the outer connected room objects, and lists of edge and
 * corner-edge restore data. The constructor checks nothing, so any member may be null. The lists
 * are stored as passed, not copied, so later changes the caller makes to them remain visible here.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Common;

namespace Priteza.Datamodel.ExternalManagment.SerializingManager
{
	public sealed class GroupObjectRestorationData
	{
		public GroupObjectRestorationData(Room room, AbstractChild parent, AbstractConnector connector,
			Mural currentMural, RoomObject currentRoomObject, Aperture currentAperture,
			RoomObjectCollection outterConnectedObjects, List<EdgeRestoreData> edgesData, 
			List<CornerEdgeRestoreData> cornerEdgesData)
		{
			Room = room;
			Parent = parent;
			Connector = connector;
			OutterConnectedRoomObjects = outterConnectedObjects;
			CurrentMural = currentMural;
			CurrentRoomObject = currentRoomObject;
			CurrentAperture = currentAperture;
			EdgesData = edgesData;
			CornerEdgesData = cornerEdgesData;
		}

		public Room Room { get; private set; }
		public AbstractConnector Connector { get; private set; }
		public AbstractChild Parent { get; private set; }
		public RoomObjectCollection OutterConnectedRoomObjects { get; private set; }

		public Mural CurrentMural { get; private set; }
		public RoomObject CurrentRoomObject { get; private set; }
		public Aperture CurrentAperture { get; private set; }
		/// <summary>
		/// These lists hold objects whose own RestoreEdge methods rebuild edge links; this class
		/// only carries them and never calls them.
		/// </summary>
		public List<EdgeRestoreData> EdgesData { get; private set; }
		public List<CornerEdgeRestoreData> CornerEdgesData { get; private set; }
	}
}
