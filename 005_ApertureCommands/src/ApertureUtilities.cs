using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Murals;
using Priteza.Framework;
using Priteza.Framework.ObjectShells;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Geom2D;

namespace ApertureCommands
{
	/// <summary>
	/// Aperture steps as the scripts, tools and importers call them: each runs the matching
	/// command on the current aperture with undo.
	/// </summary>
	internal static class ApertureUtilities
	{
		/// <summary>
		/// Places the aperture on the face at the given world point; it becomes the current
		/// aperture.
		/// </summary>
		public static void AddAperture(Aperture aperture, ConstructionFace face, Point2D position)
		{
			new CreateApertureCommand(aperture, face, position).Invoke(true);
		}

		/// <summary>
		/// Cuts a horizontal hollow shaped by the faces into the construction.
		/// </summary>
		public static void AddHorizontalHollow(LightFaceCollection lightFaces, Construction construction)
		{
			new FreeHollowApertureCommand(lightFaces, construction).Invoke(true);
		}

		/// <summary>
		/// Cuts a horizontal hole shaped by the faces into the mural.
		/// </summary>
		public static void AddHorizontalHole(LightFaceCollection lightFaces, Mural mural)
		{
			new HoleApertureCommand(lightFaces, mural).Invoke(true);
		}

		public static void SetApertureDistance(double distance)
		{
			new ApertureDistanceCommand(CommandsStrings.SET_APERTURE_DISTANCE, distance).Invoke(true);
		}

		public static void SetDistance(double distance)
		{
			SetApertureDistance(distance);
		}

		public static void SetApertureMountingHeight(double mountingHeight)
		{
			new ApertureMountingHeightCommand(CommandsStrings.SET_APERTURE_MOUNTINGHEIGHT, mountingHeight).Invoke(true);
		}

		public static void SetMountingHeight(double mountingHeight)
		{
			SetApertureMountingHeight(mountingHeight);
		}

		public static void SetWidth(double width)
		{
			new ApertureWidthCommand(CommandsStrings.SET_APERTURE_WIDTH, width).Invoke(true);
		}

		/// <summary>
		/// Sets the depth of the current aperture, a hollow or hole just cut.
		/// </summary>
		public static void SetHollowDepth(double depth)
		{
			new ApertureDepthCommand(CommandsStrings.SET_APERTURE_DEPTH, depth).Invoke(true);
		}

		/// <summary>
		/// The window of the current level whose sill the mural is, or null.
		/// </summary>
		public static Aperture FindAperture(WindowSillMural windowSill)
		{
			Level level = Get.CurLevel;
			if (windowSill == null || level == null)
			{
				return null;
			}
			foreach (Aperture aperture in level.Apertures)
			{
				if (ConstructionShell.GetDependentWidowSill(aperture) == windowSill)
				{
					return aperture;
				}
			}
			return null;
		}
	}
}
