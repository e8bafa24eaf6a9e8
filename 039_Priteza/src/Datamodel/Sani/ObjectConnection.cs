/*
 * Records one connection of a sanitary object: its own ID, the ID of the object it belongs to, a
 * ConnectionPoint and a connection type. GetObjectData writes each of the four fields under its
 * field name as the key. The protected constructor reads them back by the same keys.
 * DeepCloneHelper sends DeepClone to the copy constructor, which deep-clones the connection point
 * and copies the rest.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Datamodel.Sani
{
	[Serializable]
	public class ObjectConnection : DeepCloneable, ISerializable
	{
		private uint m_objectConnectionID;
		private uint m_saniObjectID;
		private ConnectionPoint m_connectionPoint;
		
		private ObjectConnectionTypes m_type;

		public ObjectConnection(uint id, uint saniObjectID, ConnectionPoint connectionPoint, ObjectConnectionTypes type)
		{
			m_objectConnectionID = id;
			m_saniObjectID = saniObjectID;
			m_connectionPoint = connectionPoint;
			m_type = type;
		}

		public uint ObjectConnectionID
		{
			get { return m_objectConnectionID; }
		}

		/// <summary>
		/// The ID has no property setter, so this method is the only way to change it after
		/// construction; the connection point and type cannot be changed at all.
		/// </summary>
		public void SetObjectConnectionID(uint id)
		{
			m_objectConnectionID = id;
		}

		public uint SaniObjectID
		{
			get { return m_saniObjectID; }
			set { m_saniObjectID = value; }
		}

		public ConnectionPoint ConnectionPoint
		{
			get { return m_connectionPoint; }
		}

		

		public ObjectConnectionTypes Type
		{
			get { return m_type; }
		}

		/// <summary>
		/// Keys and types must match GetObjectData exactly, because GetUInt32 and GetValue throw
		/// when a key is missing.
		/// </summary>
		protected ObjectConnection(SerializationInfo info, StreamingContext context)
		{
			this.m_objectConnectionID = info.GetUInt32("m_objectConnectionID");
			this.m_saniObjectID = info.GetUInt32("m_saniObjectID");
			this.m_connectionPoint = (ConnectionPoint)info.GetValue("m_connectionPoint", typeof(ConnectionPoint));
			
			this.m_type = (ObjectConnectionTypes)info.GetValue("m_type", typeof(ObjectConnectionTypes));
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("m_objectConnectionID", this.m_objectConnectionID);
			info.AddValue("m_saniObjectID", this.m_saniObjectID);
			info.AddValue("m_connectionPoint", this.m_connectionPoint);
			
			info.AddValue("m_type", this.m_type);
		}

		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			return new ObjectConnection(this, mapDict);
		}

		/// <summary>
		/// The connection point is cloned with the same mapDict as its owner. It must be non-null
		/// here, because DeepClone is called on it directly.
		/// </summary>
		protected ObjectConnection(ObjectConnection s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			this.m_type = s.m_type;
			this.m_connectionPoint = (ConnectionPoint)s.m_connectionPoint.DeepClone(mapDict);
			this.m_objectConnectionID = s.m_objectConnectionID;
			this.m_saniObjectID = s.m_saniObjectID;
		}
	}
}
