/*
 * Holds one saved variation of the document's current room: a deep clone of the room plus its
 * environment, tile part-list data and material packets. The room is reached through a weak
 * reference, and can also be pinned by a strong reference that acts as a cache. GetRoom tries the
 * cache, then the live weak reference, and otherwise reloads the snapshot by name through the
 * variations manager and adopts the loaded data. Serialization writes the room obtained from
 * GetRoom, so saving a snapshot whose room was collected reloads it first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Details.Common;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Datamodel.Util;
using Priteza.Datamodel.Priteza.Datamodel.Document.Variations;

namespace Priteza.Datamodel.Document.Variations
{
	[Serializable]
	public sealed class RoomSnapshot : System.Runtime.Serialization.ISerializable, INotifyPropertyChanged
	{
		#region Constructors

		/// <summary>
		/// The name is checked before anything else, and document is not null-checked. One map is
		/// shared by room.Clone and EnvironmentSnapshot. Without isIncessant, only the weak
		/// reference holds the clone, so it may be collected at any time after construction, and
		/// GetRoom must then reload it.
		/// </summary>
		internal RoomSnapshot(string name, System.Drawing.Image thumbnailImage, Document document, bool isIncessant)
		{
			if (string.IsNullOrWhiteSpace(name))
			{
				throw new ArgumentException("Name of the snapshot is not correct");
			}
			
			Room room = document.CurrentRoom;

			if (room == null)
			{
				throw new RoomNotCreatedException();
			}

			IDictionary<DeepCloneable, DeepCloneable> map = new Dictionary<DeepCloneable, DeepCloneable>();

			Room clone = room.Clone(map);

			// Passing true makes the weak reference keep tracking the clone through finalization.
			this.RoomReference = new WeakReference(clone, true);
			this.Environment = new EnvironmentSnapshot(document, map);
			this.Info = new SnapshotInfo(name, thumbnailImage);

			// The part-list data and the packets are cloned with the parameterless DeepClone, not
			// against the shared map.
			this.TilePartListData = (global::Priteza.Datamodel.Document.PartList.TilePartListData)document.TilePartListData.DeepClone();

			MaterialPackets = new global::Priteza.Datamodel.Document.PartList.MaterialPacketCollection();
			foreach (global::Priteza.Datamodel.Document.PartList.MaterialPacket mat in document.MaterialPackets)
			{
				MaterialPackets.Add((global::Priteza.Datamodel.Document.PartList.MaterialPacket)mat.DeepClone());
			}
			CustomMaterialPackets = new global::Priteza.Datamodel.Document.PartList.MaterialPacketCollection();
			foreach (global::Priteza.Datamodel.Document.PartList.MaterialPacket mat in document.CustomMaterialPackets)
			{
				CustomMaterialPackets.Add((global::Priteza.Datamodel.Document.PartList.MaterialPacket)mat.DeepClone());
			}
			if (isIncessant == true)
			{
				this.RoomCloneReference = clone;
			}
		}

		/// <summary>
		/// Keeps the given info and clones the room only when createClone is set. A current room is
		/// still required even when no clone is made. Environment, part-list data and packets stay
		/// null until GetRoom reloads them.
		/// </summary>
		public RoomSnapshot(SnapshotInfo info, Document document, bool createClone)
		{
			Room room = document.CurrentRoom;

			if (room == null)
			{
				throw new RoomNotCreatedException();
			}

			IDictionary<DeepCloneable, DeepCloneable> map = new Dictionary<DeepCloneable, DeepCloneable>();

			if (createClone)
			{
				Room clone = room.Clone(map);

				this.RoomReference = new WeakReference(clone, true);
			}

			this.Info = info;
		}

		#endregion
		
		#region Methods

		/// <summary>
		/// A strong reference; while it is set, the room cannot be collected and GetRoom returns it
		/// directly.
		/// </summary>
		private Room RoomCloneReference
		{
			get;
			set;
		}

		public bool IsRoomCached
		{
			get
			{
				return RoomCloneReference != null;
			}
		}

		/// <summary>
		/// GetRoom may load the room from storage, and a null result leaves the cache unchanged.
		/// </summary>
		public void CacheRoom()
		{
			Room room = this.GetRoom();
			
			if (room != null)
			{
				RoomCloneReference = room;
			}
		}

		/// <summary>
		/// After this, the room is held only by the weak reference, if at all.
		/// </summary>
		public void ClearCache()
		{
			this.RoomCloneReference = null;
		}
		#endregion

		#region Properties

		/// <summary>
		/// Gets snapshot info.
		/// </summary>
		public SnapshotInfo Info
		{
			get;
			private set;
		}

		/// <summary>
		/// Gets or sets Tile PartList data.
		/// </summary>
		public global::Priteza.Datamodel.Document.PartList.TilePartListData TilePartListData
		{
			get;
			set;
		}

		public global::Priteza.Datamodel.Document.PartList.MaterialPacketCollection CustomMaterialPackets
		{
			get;
			set;
		}

		public global::Priteza.Datamodel.Document.PartList.MaterialPacketCollection MaterialPackets
		{
			get;
			set;
		}

		/// <summary>
		/// Gets reference of the Clone of the Room.
		/// If the original Room is restored, the same Room
		/// is used, that is why reference to room clone is retained.
		/// When the snapshot is disposed in VariationsManager,
		/// reference to Room clone should be forgotten, to garbage been collected.
		/// </summary>
		private WeakReference RoomReference
		{
			get;
			set;
		}

		/// <summary>
		/// Gets snapshot of document environment.
		/// </summary>
		public EnvironmentSnapshot Environment
		{
			get;
			private set;
		}

		/// <summary>
		/// Gets or sets thumbnail image.
		/// </summary>
		public System.Drawing.Image ThumbnailImage
		{
			get
			{
				return Info.Thumbnail;
			}
			set
			{
				Info.SetThumbnail(value);
			}
		}

		/// <summary>
		/// Gets or sets the name of the snapshot.
		/// </summary>
		public string Name
		{
			get
			{
				return Info.Name;
			}
			set
			{
				// Empty or whitespace names also throw ArgumentNullException, and PropertyChanged
				// is raised only after a valid name is stored.
				if (string.IsNullOrWhiteSpace(value))
				{
					throw new ArgumentNullException("value");
				}
				Info.Name = value;
				OnPropertyChanged("Name");
			}
		}

		/// <summary>
		/// Restores Room. If Room has not been restored before, it loads it from hard disk.
		/// </summary>		
		public Room GetRoom()
		{
			// Order of lookup: the cache, then a weak reference that is still alive, then a reload
			// by Name. A reload replaces the environment, part-list data and packets with the
			// loaded ones, but keeps the room only weakly and does not cache it, so a later call
			// may reload again.
			if (RoomCloneReference != null)
			{
				return RoomCloneReference as Room;
			}
			else if (RoomReference != null && RoomReference.IsAlive == true)
			{
				return RoomReference.Target as Room;
			}

			RoomSnapshot roomSnapshot = global::Priteza.Datamodel.ExternalManagment.ExternalManagers.VariationsManager.LoadSnapshot(Name);
			
			if (roomSnapshot == null)
			{
				// Null when the variations manager finds no snapshot under this name.
				return null;
			}
			Room room = roomSnapshot.GetRoom();
			RoomReference = new WeakReference(room);
			
			this.Environment = roomSnapshot.Environment;
			this.TilePartListData = roomSnapshot.TilePartListData;			
			this.MaterialPackets = roomSnapshot.MaterialPackets;
			this.CustomMaterialPackets = roomSnapshot.CustomMaterialPackets;
			return room;
		}

		/// <summary>
		/// Makes snapshot located in default folder disconnected from all others.
		/// </summary>
		public void DisconnectFromTheRoom()
		{
			// The flag is static on AbstractChild, so it affects every object and not only this
			// snapshot, until RestoreAfterDisconnecting clears it.
			AbstractChild.LimitedSerialization = true;
		}

		/// <summary>
		/// Disables make snapshot
		/// disconnected from all others.
		/// </summary>
		public void RestoreAfterDisconnecting()
		{
			AbstractChild.LimitedSerialization = false;
		}

		public override string ToString()
		{
			return Name;
		}


		#endregion

		#region Fields
		#endregion

		#region ISerializable Members

		/// <summary>
		/// "Room" may be missing or null and is then skipped; when present, it is held only weakly.
		/// "Environment" and "Info" are required. "TilePartListData" and both packet collections
		/// fall back to null when absent.
		/// </summary>
		private RoomSnapshot(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			var r = info.GetValue("Room", typeof(Room)) as Room;
			if (r != null)
			{
				this.RoomReference = new WeakReference(r);
			}
			this.Environment = (EnvironmentSnapshot)info.GetValue("Environment", typeof(EnvironmentSnapshot));
			this.Info = (SnapshotInfo)info.GetValue("Info", typeof(SnapshotInfo));

			SerializationInfoEx infoEx = new SerializationInfoEx(info);

			this.TilePartListData = infoEx.ContainsEntry("TilePartListData") ? infoEx.GetValue<global::Priteza.Datamodel.Document.PartList.TilePartListData>("TilePartListData") : null;

			this.MaterialPackets = infoEx.GetValue<global::Priteza.Datamodel.Document.PartList.MaterialPacketCollection>("MaterialPackets", default(global::Priteza.Datamodel.Document.PartList.MaterialPacketCollection));
			this.CustomMaterialPackets = infoEx.GetValue<global::Priteza.Datamodel.Document.PartList.MaterialPacketCollection>("CustomMaterialPackets", default(global::Priteza.Datamodel.Document.PartList.MaterialPacketCollection));
		}

		public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			// Calling GetRoom here means a collected room is reloaded by Name during
			// serialization; null is written if that load finds nothing.
			Room r = this.GetRoom();

			info.AddValue("Room", r);

			info.AddValue("Environment", this.Environment);
			info.AddValue("Info", this.Info);

			info.AddValue("TilePartListData", this.TilePartListData);
			info.AddValue("MaterialPackets", this.MaterialPackets);
			info.AddValue("CustomMaterialPackets", this.CustomMaterialPackets);
		}

		#endregion

		#region INotifyPropertyChanged Members

		/// <summary>
		/// Raised when a property is changed.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		private void OnPropertyChanged(string propertyName)
		{
			// The handler is copied to a local so that an unsubscribe between the null check and
			// the call cannot leave it null.
			PropertyChangedEventHandler handler = this.PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion
	}
}
