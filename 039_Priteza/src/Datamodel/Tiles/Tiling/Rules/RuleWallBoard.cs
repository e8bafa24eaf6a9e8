/*
 * A wall tile board used by wall tiling rules, adding only constructors, including one for
 * deserialization.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Tiling.Boards;

namespace Priteza.Datamodel.Tiles.Tiling.Rules
{
	[Serializable]
	public sealed class RuleWallBoard : WallTileBoard
	{
		public RuleWallBoard()
		{
		}

		#region Serialization

		RuleWallBoard(SerializationInfo info, StreamingContext context) :
			base(info, context)
		{
		}

		#endregion Serialization
	}
}
