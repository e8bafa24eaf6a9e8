using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Regions;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
	/// <summary>
	/// Base for commands that work on a region of a surface.
	/// </summary>
	internal class SurfaceRegionCommandBase : UndoCommand
	{
		protected Surface BaseSurface;

		protected Region BaseRegion;

		/// <summary>
		/// Read-only views of the protected fields, which subclasses set directly.
		/// </summary>
		protected Surface Surface => BaseSurface;

		protected Region Region => BaseRegion;

		/// <summary>
		/// Keeps the fill region the surface has now, so that undo of the parent's change puts it
		/// back.
		/// </summary>
		public SurfaceRegionCommandBase(Surface surface, Command parent)
			: base(parent)
		{
			BaseSurface = surface;
			BaseRegion = surface?.MainRegion?.FillRegion;
		}

		protected override void DoUndo()
		{
			if (BaseSurface?.MainRegion is FilledRegion filledRegion && BaseRegion != null)
			{
				filledRegion.FillRegion = BaseRegion;
				ChangeManager.Invalidate(BaseSurface, ChangeAspect.Regions);
			}
		}
	}
}
