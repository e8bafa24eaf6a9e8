using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
	/// <summary>
	/// Command that switches the 3D tiles of a mural on or off.
	/// </summary>
	internal class MuralTilesToggleCommand : UndoCommand
	{
		private Mural mural;
		private bool disableTiles;

		public MuralTilesToggleCommand(Command parent, Mural mural, bool disableTiles) : base(parent)
		{
			this.mural = mural;
			this.disableTiles = disableTiles;
		}

		protected override Command DoCommand()
		{
			// True switches the 3D tiles off.
			mural.Disable3DTilesForMurals = disableTiles;
			// The regions are invalidated so the tiles are rebuilt.
			ChangeManager.Invalidate(mural, ChangeAspect.Regions);
			return base.DoCommand();
		}
	}
}
