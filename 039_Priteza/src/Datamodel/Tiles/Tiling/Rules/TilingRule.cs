using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Tiling.Boards;
using Priteza.Datamodel.Util;

namespace Priteza.Datamodel.Tiles.Tiling.Rules
{
	/// <summary>
	/// Absract class to be derived from custom tiling rules
	/// </summary>
	[Serializable]
	public abstract class TilingRule : ISerializable
	{
		/// <summary>
		/// Disconnects the tiling rule from the Room. It frees Room-specific objects, so that room can be disposed.
		/// </summary>
		public abstract void DisconnectFromTheRoom();

		/// <summary>
		/// Builds a TilingRule
		/// </summary>
		/// <param name="tilingBoard">the tiling Board that the rule applies to</param>
		protected TilingRule(TilingBoard tilingBoard)
		{
			// Every rule is tied to a board. WallBoard and FloorBoard in subclasses cast this
			// value.
			if (tilingBoard == null) throw new ArgumentNullException("tilingBoard");
			TilingBoard = tilingBoard;
		}

		/// <summary>
		/// Gets the tiling board.
		/// </summary>
		public TilingBoard TilingBoard { get; private set; }

		/// <summary>
		/// Gets the surface this tiling rule is valid for
		/// </summary>
		public Surface Surface { get; protected set; }

		#region Serialization and Clone

		/// <summary>
		/// Deserialization constructor.
		/// </summary>
		/// <param name="info">Serialization info.</param>
		/// <param name="context">Serialization context.</param>
		protected TilingRule(SerializationInfo info, StreamingContext context)
		{
			var sInfo = new SerializationInfoEx(info);

			// Only the board is restored here. Subclasses read their own fields after this runs.
			TilingBoard = sInfo.GetValue<TilingBoard>("TilingBoard");
		}

		/// <summary>
		/// ISerializable implementation.
		/// </summary>
		/// <param name="info">Serialization info.</param>
		/// <param name="context">Serialization contect.</param>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("TilingBoard", TilingBoard);
		}

		#endregion Serialization and Clone
	}
}
