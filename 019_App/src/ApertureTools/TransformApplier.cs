using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Geom2D;
using ApertureCommands;

namespace ApertureTools
{
	/// <summary>
	/// Applies what the plan and face tools edited to the document, each step as an undoable
	/// command of ApertureCommands.
	/// </summary>
	internal static class TransformApplier
	{
		/// <summary>
		/// Cuts the free-drawn hollow into the construction; it becomes the current aperture.
		/// </summary>
		public static void AddHollow(LightFaceCollection faces, Construction construction)
		{
			ApertureUtilities.AddHorizontalHollow(faces, construction);
		}

		/// <summary>
		/// Places a new dormer of the type at the plan point; it becomes the current dormer.
		/// </summary>
		public static void CreateRoofDormer(RoofDormerTypes type, Point2D location)
		{
			ApertureUtilities.CreateRoofDormer(type, location);
		}

		/// <summary>
		/// Sets width, height, distance along the face and mounting height of the current dormer;
		/// a NaN value leaves that parameter as it is.
		/// </summary>
		public static void EditRoofDormerParameters(double width, double height, double distanceX, double mountingHeight)
		{
			if (!double.IsNaN(width))
			{
				ApertureUtilities.SetRoofDormerWidth(width);
			}
			if (!double.IsNaN(height))
			{
				ApertureUtilities.SetRoofDormerHeight(height);
			}
			if (!double.IsNaN(distanceX))
			{
				ApertureUtilities.SetRoofDormerDistanceX(distanceX);
			}
			if (!double.IsNaN(mountingHeight))
			{
				ApertureUtilities.SetRoofDormerMountingHeight(mountingHeight);
			}
		}

		/// <summary>
		/// Moves the aperture in its base plane: x along the plane's X axis (its distance from the
		/// start of the face), y along its Y axis (its mounting height). The aperture becomes the
		/// current one first, since the commands act on the current aperture.
		/// </summary>
		public static void MoveAperture(Aperture aperture, double x, double y)
		{
			if (aperture != Priteza.Framework.Get.CurAperture)
			{
				ApertureUtilities.SelectAperture(aperture, false);
			}
			if (x != 0)
			{
				ApertureUtilities.SetApertureDistance(aperture.Distance + x);
			}
			if (y != 0)
			{
				ApertureUtilities.SetApertureMountingHeight(aperture.MountingHeight + y);
			}
		}

		/// <summary>
		/// Free transformation: the edited outline replaces the half's sides.
		/// </summary>
		public static void ReplaceByObject(HalfAperture half, LightConstruction shape)
		{
			ApertureUtilities.ApplyLightConstruction(half, shape);
		}

		/// <summary>
		/// Standard transformation: width, distance (X) and mounting height (Y) of the current
		/// aperture are taken from the edited shape.
		/// </summary>
		public static void UpdateFromTransformLocation(LightConstruction shape)
		{
			Aperture aperture = Priteza.Framework.Get.CurAperture;
			if (aperture == null)
			{
				return;
			}
			if (shape.Width != aperture.Width)
			{
				ApertureUtilities.SetWidth(shape.Width);
			}
			MoveAperture(aperture, shape.Location.X - aperture.Distance, shape.Location.Y - aperture.MountingHeight);
		}

		/// <summary>
		/// Sets the distance of the current aperture from the start of its face.
		/// </summary>
		public static void ApplyDistance(double distance)
		{
			ApertureUtilities.SetApertureDistance(distance);
		}
	}
}
