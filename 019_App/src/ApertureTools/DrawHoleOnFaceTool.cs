/*
 * Face-view tool for drawing a simple hole. It activates only when the base allows it and the
 * face's construction accepts simple-hole vertical apertures, and ApertureEditor2 finishes the
 * drawn faces at the mouse point.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Geom2D;

namespace ApertureTools
{
	public class DrawHoleOnFaceTool : DrawFreeHollowOnFaceTool
	{
		public DrawHoleOnFaceTool(Priteza.Framework.UI.Tools.PritezaToolManager manager) : base(manager) {}

		public override string InternalDescription
		{
			get { return "Draw Hole On Face Tool"; }
		}

		public override bool CanActivate
		{
			get
			{
				if (base.CanActivate == false) return false;
				// A null view, face or construction, or a construction that is not IAperturable,
				// makes the chain null, and ?? turns that into false.
				if ((FaceView?.Face?.Construction as IAperturable)?.IsEnabledVerticalAperture(OpeningType.SimpleHole)
				    ?? false) { return true; }
				return false;
			}
		}

		protected override void ArrangeFaces(LightFaceCollection collection, Point2D mouseP)
		{
			ApertureEditor2.FinishLightVerticalAperture(collection, mouseP);
		}
	}
}
