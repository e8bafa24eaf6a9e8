using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Common;

namespace Priteza.Datamodel.Drametro.Geo
{
	/// <summary>
	/// Summary for SocketCollection.
	/// </summary>
	[System.Serializable]
	public sealed class SocketCollection : CollectionBaseEx<Socket>
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public SocketCollection()
		{
		}

		/// <summary>
		/// Liefert die Objecte aus der Collection als Liste
		/// </summary>
		public List<Socket> ToList()
		{
			// Copies into a new list, so changes to the result do not affect the collection.
			return new List<Socket>(ToArray());
		}

		/// <summary>
		/// Konstruktor für die Deserialisierung
		/// </summary>
		private SocketCollection(SerializationInfo info, StreamingContext context)
				  : base(info, context)
		{
		}
	}
}
