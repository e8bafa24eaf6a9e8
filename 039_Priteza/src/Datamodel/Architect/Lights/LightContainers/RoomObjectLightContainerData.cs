/*
 * A container data variant that records a room object instead of a light. Because it uses the
 * base's line-only constructor, the inherited Light stays null. Serialization writes the base
 * fields and adds a "RoomObject" key.
 */
using System;
using Priteza.Geom2D;
using System.Runtime.Serialization;

namespace Priteza.Datamodel.Architect.Lights.LightContainers
{
	[Serializable]
	public class RoomObjectLightContainerData : LightContainerData
	{
		public RoomObjectLightContainerData(RoomObject roomObject, IChainLine line)
			: base(line)
		{
			RoomObject = roomObject;
		}

		public RoomObject RoomObject
		{
			get;
			private set;
		}

		#region ISerializable
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("RoomObject", RoomObject);
		}

		/// <summary>
		/// The base constructor reads ChainLine and Light first, then the room object is restored.
		/// </summary>
		protected RoomObjectLightContainerData(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			RoomObject = (RoomObject)info.GetValue("RoomObject", typeof(RoomObject));
		}
		#endregion
	}
}
