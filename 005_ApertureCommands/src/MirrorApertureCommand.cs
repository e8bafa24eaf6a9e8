/*
 * Mirrors an empty aperture's outline about an axis. It turns one half into a light construction,
 * mirrors that construction's faces and reapplies them through LightApertureCommand. The inverse
 * it returns is the same mirror about the same axis, because reflecting twice about one axis gives
 * back the original shape.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Framework.Command;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI.Tools.Transform;
using System;
using Priteza.Geom2D;

namespace ApertureCommands
{
	class MirrorApertureCommand : ApertureCommand
	{
		Priteza.Datamodel.Architect.Apertures.EmptyAperture aperture;
		Vector2D mirrorAxis;

		public MirrorApertureCommand(string description, EmptyAperture aperture, Vector2D mirrorAxis) : base(description)
		{
			if (aperture == null)
			{
				throw new ArgumentNullException();
			}
			// A NaN or zero axis gives no direction to reflect about.
			if (mirrorAxis.IsNaN() || mirrorAxis.IsZero())
			{
				throw new ArgumentException();
			}
			this.aperture = aperture;
			this.mirrorAxis = mirrorAxis;
		}

		protected override Command DoCommand()
		{
			EmptyAperture emptyAperture = this.aperture;
			// The back face and back half are preferred over the front ones. If either is missing,
			// nothing changes.
			ConstructionFace constructionFace = emptyAperture.BackAperturableFace ?? emptyAperture.FrontAperturableFace;
			HalfAperture halfAperture = emptyAperture.BackHalf ?? emptyAperture.FrontHalf;
			if (constructionFace == null || halfAperture == null)
			{
				return Command.DoNothing;
			}
			ApertureOnFace aperture = ApertureOnFace.CreateApertureOnFace(halfAperture, constructionFace);
			LightConstruction lightConstruction = LightConstruction.FromEx(aperture);
			LightConstruction.MirrorFaces(lightConstruction, this.mirrorAxis);
			new LightApertureCommand("!", lightConstruction, constructionFace, halfAperture).BlankInvoke();

			return new MirrorApertureCommand(base.Description, this.aperture, this.mirrorAxis);
		}

	}
}
