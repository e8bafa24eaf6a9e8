using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Tiling.Boards;

namespace Priteza.Datamodel.Tiles.Tiling.Rules
{
	/// <summary>
	/// Absract class to be derived from custom FloorRules
	/// </summary>
	[Serializable]
	public abstract class FloorRule : TilingRule
	{
		/// <summary>
		/// Builds instance of a FloorRule
		/// </summary>
		/// <param name="floorBoard">the floor board that the rule applies to</param>
		protected FloorRule(FloorTileBoard floorBoard)
			: base(floorBoard)
		{
		}

		/// <summary>
		/// Gets the floor board.
		/// </summary>
		public FloorTileBoard FloorBoard
		{
			// The cast throws if the board given at construction or on deserialization is not a
			// FloorTileBoard.
			get { return (FloorTileBoard)TilingBoard; }
		}

		#region Serialization and Clone

		/// <summary>
		/// Serialization constructor
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected FloorRule(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		#endregion Serialization and Clone
	}
}
