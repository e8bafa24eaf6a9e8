using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Geom2D;
using ApertureCommands;

namespace ApertureTools
{
	/// <summary>
	/// Cuts the holes that the drawing tools outline into murals.
	/// </summary>
	internal static class HoleFactory
	{
		/// <summary>
		/// Cuts a hole shaped by the faces into the mural; it becomes the current aperture.
		/// </summary>
		public static void CreateHole(LightFaceCollection faces, Mural mural)
		{
			ApertureUtilities.AddHorizontalHole(faces, mural);
		}

		/// <summary>
		/// Cuts a free hollow shaped by the faces into the current face; the corner of the
		/// outline gives its place there. It becomes the current aperture.
		/// </summary>
		public static void CreateHole(LightFaceCollection faces, Point2D placement)
		{
			new CreateHollowFromFacesCommand(faces, placement).Invoke(true);
		}
	}
}
