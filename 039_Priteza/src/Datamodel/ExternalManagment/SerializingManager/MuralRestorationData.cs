/*
 * Read-only bundle for restoring a mural: room, parent, connector, lists of edge and corner-edge
 * restore data, and the outer connected room objects. Values are stored without null checks or
 * copying and are set only in the constructor.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Common;

namespace Priteza.Datamodel.ExternalManagment.SerializingManager
{
	public sealed class MuralRestorationData
	{
		public MuralRestorationData(Room room, AbstractChild parent, AbstractConnector connector,
			List<EdgeRestoreData> edgesData, List<CornerEdgeRestoreData> cornerEdgesData, IEnumerable<RoomObject> outerConnectedRoomObject)
		{
			Room = room;
			Parent = parent;
			Connector = connector;
			EdgesData = edgesData;
			CornerEdgesData = cornerEdgesData;
			// The sequence is kept as given; if a lazy query is passed, every enumeration re-runs
			// it against its source at that moment.
			OuterConnectedRoomObjects = outerConnectedRoomObject;
		}

		public Room Room { get; private set; }
		public AbstractChild Parent { get; private set; }
		public AbstractConnector Connector { get; private set; }
		public List<EdgeRestoreData> EdgesData { get; private set; }
		public List<CornerEdgeRestoreData> CornerEdgesData { get; private set; }
		public IEnumerable<RoomObject> OuterConnectedRoomObjects { get; private set; }
	}
}
