using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Regions;
using Priteza.Framework.Command;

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
	}
}
