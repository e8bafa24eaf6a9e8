/*
 * Signals that a snapshot was requested while the document had no current room.
 */
using System;

namespace Priteza.Datamodel.Document.Variations
{
	public sealed class RoomNotCreatedException : System.ApplicationException
	{
		public override string Message
		{
			get
			{
				return "There are not rooms available";
			}
		}

		public RoomNotCreatedException()
		{
		}
	}
}
