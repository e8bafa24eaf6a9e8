/*
 * Reports tile database errors as one exception type, built from a message, from another
 * exception's message, or from both joined into one text.
 */
using System;
using System.Runtime.Serialization;

namespace Priteza.Framework.DB.Tile {	

	/// <summary>
	/// Exception thrown by the tile database layer.
	/// </summary>
	[Serializable]
	public class TileDBException : Exception {
		public TileDBException(String message) : base(message) {
		}
		/// <summary>
		/// Copies only e's message text into this exception's message.
		/// </summary>
		public TileDBException(Exception e) : base(e.Message) {
		}
		/// <summary>
		/// Joins both texts, for example "Load failed" and an IOException with message "disk full"
		/// give "Load failed\n because of IOException : disk full".
		/// </summary>
		public TileDBException(Exception e, String message) : base(message + "\n because of " + e.GetType().Name + " : " + e.Message) {
		}
		/// <summary>
		/// Lets the [Serializable] exception be rebuilt from serialized data.
		/// </summary>
		protected TileDBException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info,context) {
		}
	}
}
