/*
 * Sets a mural's Disable3DTilesForMurals flag and invalidates the mural; a null mural does
 * nothing. Undo is a MuralTilesToggleCommand holding the previous value.
 */
using DralaVan;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
	public class SetDisable3DTilesCommand : MuralCommandBase2
	{
		private readonly bool newValue;
		private readonly Mural mural;

		public SetDisable3DTilesCommand(string description, Mural mural, bool newValue)
			: base(description)
		{
			this.newValue = newValue;
			this.mural = mural;
		}

		protected override Command DoCommand()
		{
			if (null == mural)
				return Command.DoNothing;

			// Read before the assignment so the undo command can restore it.
			var current = mural.Disable3DTilesForMurals;

			mural.Disable3DTilesForMurals = newValue;

			ChangeManager.Invalidate(mural, ChangeAspect.Register);

			return new MuralTilesToggleCommand(this, mural, current);
		}
	}
}
