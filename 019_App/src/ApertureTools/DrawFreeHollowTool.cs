/*
 * Free-drawn horizontal aperture tool whose closed outline is turned into a hollow in the target
 * construction through TransformApplier.AddHollow.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools.Create;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Geom2D;

namespace ApertureTools
{
    public class DrawFreeHollowTool : DrawFreeHorizontalApertureTool
    {
        public DrawFreeHollowTool(Priteza.Framework.UI.Tools.PritezaToolManager manager) : base(manager){}

        public override string InternalDescription
        {
            get { return "DrawFreeHollowTool"; }
        }

        public override bool CanActivate
        {
            // Unlike the base check, only a current room is required; when the room has no murals,
            // the floor becomes the target.
            get { return Get.CurRoom != null; }
        }

		protected override void CreateApertures(LightFaceCollection faces, Construction construction)
		{
			TransformApplier.AddHollow(faces, construction);
		}
    }
}
