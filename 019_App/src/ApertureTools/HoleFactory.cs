using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework.UI.Tools.Transform;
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
	}
}
