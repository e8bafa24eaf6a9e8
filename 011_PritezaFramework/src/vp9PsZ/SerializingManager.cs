/*
 * Detaches a mural or a group object from its room and the surrounding construction, and later
 * reattaches it from data captured at detach time. Each Disconnect method records the parent, the
 * connector, the edge restore lists and the outside room objects whose cut-outs touch the
 * element's faces, turns those cut-outs off, and then clears the links. The matching Restore
 * method replays that record and invalidates the element. A Restore call expects the data returned
 * by the matching Disconnect call for the same element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Regions;
using Priteza.Framework;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.ObjectShells;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.ExternalManagment.SerializingManager;
using Priteza.Framework.Diagnostics;

namespace vp9PsZ
{
	/// <summary>	Disconnects and restores the connections of murals and group objects. </summary>
	sealed class SerializingManager : Priteza.Datamodel.ExternalManagment.SerializingManager.ISerializingManager
	{
		#region ISerializingManager Members

		/// <summary>	Disconnect mural. </summary>
		///
		/// <param name="mural">	The mural. </param>
		/// <param name="room"> 	The room. </param>
		///
		/// <returns>	A MuralRestorationData. </returns>
		public MuralRestorationData DisconnectMural(Mural mural, Room room)
		{
			// Parent and connector are read before anything is cleared, because the returned data
			// must hold the original links.
			AbstractChild startParent = mural.Parent;

			AbstractConnector connector = mural.Connector;

			// Iterates a copy of the children, so the loop still walks a fixed list if detaching a
			// face or aperture alters the mural's children.
			foreach (AbstractChild child in new List<AbstractChild>(mural.GetChildren()))
			{
				if (child is ConstructionFace face)
				{
					face.ResetRoom();
				}
				else if (child is Aperture ape)
				{
					ape.InvalidateGeometry();

					ape.DisconnectFromRoom();
				}
			}

			List<EdgeRestoreData> edgesData;
			List<CornerEdgeRestoreData> cornerEdgesData;
			// The edge restore lists filled here travel back through MuralRestorationData to
			// ConstructionShell.RestoreEdges.
			new MuralShell(mural).DisconnectEdges(out edgesData, out cornerEdgesData);
			List<RoomObject> outObjects = FindOutConnectedRoomObjects(mural);
			foreach (RoomObject ro in outObjects)
			{
				// Outside room objects stop cutting into murals while this one is detached;
				// RestoreMuralConnections switches the flag back to true for the same objects.
				ro.CutOutFillingInMurals = false;
				ro.UpdateCutOut();
			}

			mural.DisconectSurfaces();

			// Parent and connector are cleared only when set, so a mural without them is left
			// untouched; the connector is cleared silently.
			if (startParent != null)
			{
				mural.SetParent(null);
			}
			if (connector != null)
			{
				mural.SetConnectorSilent(null);
			}

			return new MuralRestorationData(room, startParent, connector, edgesData, cornerEdgesData, outObjects);
		}

		/// <summary>	Restore mural connections. </summary>
		///
		/// <param name="mural"> 	The mural. </param>
		/// <param name="data">  	The data. </param>
		/// <param name="room">  	The room. </param>
		public void RestoreMuralConnections(Mural mural, MuralRestorationData data, Room room)
		{
			// With a null room, faces and apertures are not reattached; only connections,
			// connector, parent, edges and cut-outs are restored.
			if (room != null)
			{
				foreach (AbstractChild child in new List<AbstractChild>(mural.GetChildren()))
				{
					if (child is ConstructionFace face)
					{
						face.SetRoom(room);
					}
					else if (child is Aperture ape)
					{
						ape.RestoreAfterGrouping(room.Level);
						ape.ReconnectFaces(room);
						ape.Update();
					}
				}
			}
			mural.RestoreOppositeConnections();
			if (data.Connector != null)
			{
				mural.Connector = data.Connector;
			}
			if (data.Parent != null)
			{
				mural.SetParent(data.Parent);
			}
			// Edges are restored only when both lists are present.
			if (data.EdgesData != null && data.CornerEdgesData != null)
			{
				ConstructionShell.RestoreEdges(data.EdgesData, data.CornerEdgesData);
			}
			foreach (RoomObject ro in data.OuterConnectedRoomObjects)
			{
				ro.CutOutFillingInMurals = true;
				ro.UpdateCutOut();
			}
			ChangeManager.Invalidate(mural, ChangeAspect.Refresh);
		}

		/// <summary>	Disconnect group object. </summary>
		///
		/// <param name="group">	The group object. </param>
		///
		/// <returns>	A GroupObjectRestorationData. </returns>
		public GroupObjectRestorationData DisconnectGroupObject(GroupObject group)
		{
			Mural mural = Get.CurMural;  // memorize current mural and restore it after group object addition.
			RoomObject ro = Get.CurRoomObject;
			Aperture ape = Get.CurAperture;
			// The room is read before the group is removed from room.GroupObjects below, and it is
			// the room the group is re-added to on restore.
			Room room = group.Room;

			AbstractChild parent = group.Parent;

			List<EdgeRestoreData> edgesData;
			List<CornerEdgeRestoreData> cornerEdgesData;
			new GroupObjectShell(group).DisconnectEdges(out edgesData, out cornerEdgesData);

			// Unlike the mural case, room objects that the group itself contains are excluded, so
			// only outside objects have their cut-outs turned off.
			RoomObjectCollection outConnectedRoomObjects = FindOutConnectedRoomObjects(group);
			foreach (RoomObject objectToRestoreLater in outConnectedRoomObjects)
			{
				objectToRestoreLater.CutOutFillingInMurals = false;
				objectToRestoreLater.UpdateCutOut();
			}
			room.GroupObjects.Remove(group);

			AbstractConnector connector = group.Connector;
			group.SetConnectorSilent(null);

			return new GroupObjectRestorationData(room, parent, connector, mural, ro, ape, outConnectedRoomObjects, edgesData, cornerEdgesData);
		}

		/// <summary>	Restore group object connections. </summary>
		///
		/// <param name="group">          	The group object. </param>
		/// <param name="restorationData">	The data. </param>
		public void RestoreGroupObjectConnections(GroupObject group, GroupObjectRestorationData restorationData)
		{
			Room room = restorationData.Room;
			// The group goes back into the room's collection first, then connector and parent are
			// set, before cut-outs and edges are rebuilt.
			room.GroupObjects.Add(group);

			group.SetConnectorSilent(restorationData.Connector);

			group.SetParent(restorationData.Parent);

			// Attach the original room objects back on the mural
			foreach (RoomObject originalRoomObject in restorationData.OutterConnectedRoomObjects)
			{
				originalRoomObject.CutOutFillingInMurals = true;
				// A failing cut-out update is reported and skipped, so the remaining room objects
				// and the edges are still restored.
				try
				{
					originalRoomObject.UpdateCutOut();
				}
				catch (Exception ex)
				{
					ErrorManager.Report(nameof(SerializingManager) + "::" + nameof(RestoreGroupObjectConnections), ex);
				}
			}

			ConstructionShell.RestoreEdges(restorationData.EdgesData, restorationData.CornerEdgesData);

			// The remembered current room object, mural and aperture are reapplied only if they
			// still belong to the room or its level; otherwise the current selection is left as
			// is.
			if (restorationData.CurrentRoomObject != null && room.RoomObjects.Contains(restorationData.CurrentRoomObject))
			{
				room.CurrentRoomObject = restorationData.CurrentRoomObject;
			}

			if (restorationData.CurrentMural != null && room.Murals.Contains(restorationData.CurrentMural))
			{
				room.CurrentMural = restorationData.CurrentMural;
			}

			if (restorationData.CurrentAperture != null && room.Level != null && room.Level.Apertures.Contains(restorationData.CurrentAperture))
			{
				room.Level.CurrentAperture = restorationData.CurrentAperture;
			}

			// After the group is relocated, the group, each of its murals and each mural's
			// apertures are invalidated for resize.
			group.SetupLocation(true);
			ChangeManager.Invalidate(group, ChangeAspect.Resize);

			foreach (Mural mural in group.Murals)
			{
				ChangeManager.Invalidate(mural, ChangeAspect.Resize);
				foreach (Aperture aper in mural.Apertures)
				{
					ChangeManager.Invalidate(aper, ChangeAspect.Resize);
				}
			}
		}

		/// <summary>	Updates the room connections. </summary>
		///
		/// <param name="group">	The group object. </param>
		public void UpdateRoomConnections(GroupObject group)
		{
			DataModelUpdator.UpdateAllConnectionsInCollection(group.GetAllSurfaces());
		}

		/// <summary>	Updates the room connections. </summary>
		///
		/// <param name="mural">	The mural. </param>
		public void UpdateRoomConnections(Mural mural)
		{
		}

		#endregion

		#region Internal Use Only

		/// <summary>
		/// Collects each distinct room object connected to any face of any mural in the group,
		/// excluding objects the group contains; a room object touching several faces is added
		/// once.
		/// </summary>
		private static RoomObjectCollection FindOutConnectedRoomObjects(GroupObject group)
		{
			RoomObjectCollection list = new RoomObjectCollection();
			foreach (Mural mural in group.Murals)
			{
				foreach (ConstructionFace face in mural.AllFaces)
				{
					foreach (RoomObjectConnectionRegion reg in face.Surface.MainRegion.Connections.OfType<RoomObjectConnectionRegion>())
					{
						RoomObject ro = reg.RoomObject;
						if (ro != null && !group.Contains(ro) && !list.Contains(ro))
						{
							list.Add(ro);
						}
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Runs the same search over one mural's faces, keeping each distinct room object once,
		/// with no objects excluded.
		/// </summary>
		private static List<RoomObject> FindOutConnectedRoomObjects(Mural mural)
		{
			var list = new RoomObjectCollection();
			foreach (ConstructionFace face in mural.AllFaces)
			{
				foreach (Region reg in face.Surface.MainRegion.Connections)
				{
					if (reg is RoomObjectConnectionRegion roReg)
					{
						RoomObject ro = roReg.RoomObject;
						if (ro != null && !list.Contains(ro))
						{
							list.Add(ro);
						}
					}
				}
			}
			return list;
		}


		#endregion
	}
}
