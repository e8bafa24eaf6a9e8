/*
 * Makes a Hole from the shapes passed in, with unspecified surface orientation, as the aperture
 * its base command creates from light faces at a position.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Geom2D;

namespace ApertureCommands
{
	public class HoleCreationCommand : CreateHollowFromFacesCommand
	{
		public HoleCreationCommand(LightFaceCollection faces, Point2D position)
			: base(faces, position)
		{
		}

		protected override Aperture CreateAperture(List<Priteza.Geom2D.Shapes.Shape> shapes)
		{
			return new Hole(shapes, SurfaceOrientationType.Unspecified);
		}
	}
}
