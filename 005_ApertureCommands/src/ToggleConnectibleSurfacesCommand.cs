/*
 * Disconnects the surfaces of a connectable mural and then sets ConnectibleSurface on all of its
 * surfaces. A null or non-connectable mural does nothing. HasConnectibleSurfaces reports whether
 * at least one surface has the flag set.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
	internal class ToggleConnectibleSurfacesCommand : MuralCommandBase2
	{
		private readonly bool newValue;
		private readonly Mural mural;

		public ToggleConnectibleSurfacesCommand(string description, Mural mural, bool newValue)
			: base(description)
		{
			this.newValue = newValue;
			this.mural = mural;
		}

		protected override Command DoCommand()
		{
			if (null == mural || !mural.IsConnectable())
				return Command.DoNothing;

			// Existing surface connections are dropped before the flags change, whichever value is
			// being set.
			mural.DisconectSurfaces();

			foreach (var surface in mural.AllSurfaces)
			{
				surface.ConnectibleSurface = newValue;
			}

			ChangeManager.Invalidate(mural, ChangeAspect.Substructure);

			// Undo sets every surface to !newValue rather than restoring each surface's previous
			// flag, so surfaces that started with mixed values all end up the same.
			return new ToggleConnectibleSurfacesCommand(Description, mural, !newValue);
		}

		public static bool HasConnectibleSurfaces(Mural mural)
		{
			foreach (var surface in mural.AllSurfaces)
			{
				if (surface.ConnectibleSurface)
					return true;
			}

			return false;
		}
	}
}
