/*
 * Adds a lookup by Profile3DID to the generic CollectionBaseEx list of 3D profiles and forwards
 * deserialization to the base.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using Priteza.Datamodel.Common;

namespace Priteza.Datamodel.Tiles
{
	#region Profile3DCollection

	[Serializable]
	public sealed class Profile3DCollection : CollectionBaseEx<Profile3D>
	{
		public Profile3DCollection()
		{
		}

		public Profile3D GetByID(uint id)
		{
			// Returns the first profile whose ID matches, or null when none does.
			return this.FirstOrDefault(profile3D => profile3D.Profile3DID == id);
		}

		private Profile3DCollection(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	#endregion
}
