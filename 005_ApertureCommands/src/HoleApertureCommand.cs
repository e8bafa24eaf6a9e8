/*
 * Defines two concrete ApertureFromFacesCommand types that differ only in the aperture
 * createAperture builds from the prepared face shapes. One builds a Hole from the shapes and their
 * orientation. The other builds a FreeHollow whose depth also comes from the current user
 * settings.
 */
namespace ApertureCommands
{
	using DralaVan;
	using Priteza.Datamodel.Architect;
	using Priteza.Datamodel.Architect.Apertures;
	using Priteza.Framework;
	using Priteza.Framework.Command;
	using Priteza.Framework.ModuleCommunications;
    using Priteza.Framework.UI.Tools.Transform;
    using Priteza.Geom2D.Shapes;
    using Priteza.Framework.UI.Tools.Util;
    using System.Collections.Generic;
    using Priteza.Datamodel.Architect.Apertures.Elements;
    using Priteza.Datamodel.Architect.Murals;
    using Priteza.Framework.Util;

	internal class HoleApertureCommand : ApertureFromFacesCommand
	{
        /// <summary>
        /// Accepts only a Mural owner.
        /// </summary>
        public HoleApertureCommand(LightFaceCollection lightFaces, Mural wall)
            : base (lightFaces, wall, CommandsStrings.CREATE_APERTURE)
        {
        }

        protected override Aperture createAperture(List<Shape> shapes, SurfaceOrientationType side)
        {
            return new Hole(shapes, side);
        }

    }

    internal class FreeHollowApertureCommand : ApertureFromFacesCommand
    {
        /// <summary>
        /// Accepts any Construction as owner, including a room floor.
        /// </summary>
        public FreeHollowApertureCommand(LightFaceCollection lightFaces, Construction construction)
            : base(lightFaces, construction, CommandsStrings.CREATE_APERTURE)
        {
        }

        protected override Aperture createAperture(List<Shape> shapes, SurfaceOrientationType side)
        {
            // The hollow depth is read from settings when DoCommand runs, not when the command is
            // constructed.
            return new FreeHollow(shapes, Get.PritezaSettings.CurrentUserSettings.HollowDepth, side);
        }

    }

}
