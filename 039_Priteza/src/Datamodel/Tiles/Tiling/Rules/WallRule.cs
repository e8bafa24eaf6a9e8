using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Tiling.Boards;

namespace Priteza.Datamodel.Tiles.Tiling.Rules
{
	/// <summary>
	/// Absract class to be derived from custom WallRules
	/// </summary>
	[Serializable]
	public abstract class WallRule : TilingRule
	{
		/// <summary>
		/// Builds a WallRule
		/// </summary>
		/// <param name="wallBoard">the wall board that the rule applies to</param>
		protected WallRule(RuleWallBoard wallBoard)
			: base(wallBoard)
		{
		}

		/// <summary>
		/// Gets the wall board.
		/// </summary>
		public RuleWallBoard WallBoard
		{
			get { return (RuleWallBoard)TilingBoard; }
		}

		#region Serialization and Clone

		/// <summary>
		/// Deserialization contructor
		/// </summary>
		/// <param name="info">Serialization info.</param>
		/// <param name="context">Serialization context.</param>
		protected WallRule(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		#endregion Serialization and Clone
	}
}
