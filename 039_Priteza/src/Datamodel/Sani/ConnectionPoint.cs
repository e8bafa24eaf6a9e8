/*
 * Stores one connection point: an ID, a location, two orientation vectors named X and Z, and a
 * type. The ISerializable members write these five values under keys named after the fields and
 * read them back under the same keys. DeepCloneHelper makes the copy through the protected copy
 * constructor, which assigns each field from the source instance.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Sani
{
   /// <summary>
   /// Beschreibt beide Verbindungspunkte
   /// </summary>
   [Serializable]
   public class ConnectionPoint : DeepCloneable, ISerializable
   {
	   /// <summary>
	   /// ortX and ortZ are stored as given. They are not normalized and not checked for being
	   /// perpendicular.
	   /// </summary>
	   public ConnectionPoint(uint id, Point3D location, Vector3D ortX, Vector3D ortZ, ConnectionPointTypes type)
      {
         m_connectionPointID = id;
         m_location = location;
         m_ortX = ortX;
         m_ortZ = ortZ;
         m_type = type;
      }

      public void SetConnectionPointID(uint id)
      {
         m_connectionPointID = id;
      }

      public uint ConnectionPointID
      {
         get { return m_connectionPointID; }
      }

      public Point3D Location
      {
         get { return m_location; }
			set { m_location = value; }
      }

      public Vector3D OrtZ
      {
         get { return m_ortZ; }
      }

      public Vector3D OrtX
      {
         get { return m_ortX; }
      }
      public ConnectionPointTypes Type
      {
         get { return m_type; }
      }

      #region ISerializable Members

      /// <summary>
      /// This constructor must read the same five keys that GetObjectData writes. If a key is
      /// renamed on only one side, data written by the other side can no longer be loaded.
      /// </summary>
      protected ConnectionPoint(SerializationInfo info, StreamingContext context)
      {
         m_connectionPointID = info.GetUInt32("m_connectionPointID");
         m_location = (Point3D) info.GetValue("m_location", typeof(Point3D));
		   m_ortX = (Vector3D)info.GetValue("m_ortX", typeof(Vector3D));
		   m_ortZ = (Vector3D)info.GetValue("m_ortZ", typeof(Vector3D));
         m_type = (ConnectionPointTypes)info.GetValue("m_type", typeof(ConnectionPointTypes));
      }

      /// <summary>
      /// The method is virtual, so a subclass can add its own values. Such an override should call
      /// this method so that the five base keys are still written.
      /// </summary>
      public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
      {
         info.AddValue("m_connectionPointID", m_connectionPointID);
         info.AddValue("m_location", m_location);
         info.AddValue("m_ortX", m_ortX);
         info.AddValue("m_ortZ", m_ortZ);
         info.AddValue("m_type", m_type);
      }

      #endregion

      /// <summary>
      /// This override supplies the copy for deep cloning. mapDict is passed on to the copy
      /// constructor, but that constructor never reads it.
      /// </summary>
      protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
      {
         return new ConnectionPoint(this, mapDict);
      }

      protected ConnectionPoint(ConnectionPoint s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
      {
         m_connectionPointID = s.m_connectionPointID;
         m_location = s.m_location;
         m_ortX =  s.m_ortX;
         m_ortZ = s.m_ortZ;
         m_type = s.m_type;
      }

      private uint m_connectionPointID = 0;
      private Point3D m_location;
      private Vector3D m_ortZ;
      private Vector3D m_ortX;
      private ConnectionPointTypes m_type = ConnectionPointTypes.Socket;
   }
}
