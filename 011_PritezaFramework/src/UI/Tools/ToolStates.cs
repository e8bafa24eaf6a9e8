/*
 * Immutable undo snapshots: each keeps a description and an untyped state object, and a typed
 * accessor casts that state back. The wallboard state also remembers which section was selected
 * when it was taken.
 */
using Priteza.Datamodel.Tiling.Boards;
using Priteza.Framework.UI.Tools.Transform;

namespace Priteza.Framework.UI.Tools
{
	public sealed class TransformToolState : IToolState
	{
		public TransformToolState( string description, LightConstruction state )
		{
			this.Description = description;
			this.State = state;
		}

		public string Description { get; }
		public object State { get; }

		public LightConstruction Construction
		{
			// Cast is valid because the constructor only accepts a LightConstruction.
			get { return (LightConstruction)this.State; }
		}

	}

	public sealed class WallboardToolState : IToolState
	{
		public WallboardToolState( string description, WallTileBoard board, WallTileBoardSection selectedSection )
		{
			this.Description = description;
			this.State = board;
			this.SelectedSection = selectedSection;
		}

		public string Description { get; }
		public object State { get; }
		public WallTileBoardSection SelectedSection { get; }

		public WallTileBoard Board
		{
			get { return (WallTileBoard)this.State; }
		}

	}
}
