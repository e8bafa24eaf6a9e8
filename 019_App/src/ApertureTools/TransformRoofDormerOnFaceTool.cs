/*
 * Edits a roof dormer inside a face view, where the dormer is drawn on the wall face. Activation
 * builds an editable construction from the view's current dormer, shifts it by the supporting
 * wall's height and subscribes to dormer current-object changes. OnAccept writes width, thickness
 * and both location values back through TransformApplier, and OnDeactivate drops the subscription.
 */
using Priteza.Framework.UI;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Framework = Priteza.Framework;

namespace ApertureTools
{
	public class TransformRoofDormerOnFaceTool : TransformObjectTool
	{
		public override string InternalDescription { get { return "Transform Roof Dormer On Face Tool"; } }
		public TransformRoofDormerOnFaceTool(PritezaToolManager toolManager) : base(toolManager) { }
		protected BaseFaceView DormerFaceView { get { return View as BaseFaceView; } }
		
		protected override double MinSideSize { get { return 200; } }
		public override bool EnableRotate { get { return false; } } 
		
		public override bool CanActivate
		{
			// Assumes the active view is a BaseFaceView; otherwise DormerFaceView is null and
			// reading this property throws.
			get { return DormerFaceView.CurrentRoofDormerOnFace != null; }
		}

		protected RoofDormerOnFace EditedRoofDormerOnFace { get { return OriginalObject as RoofDormerOnFace; } set { OriginalObject = value; } }

		protected override void OnActivate()
		{
			EditedRoofDormerOnFace = DormerFaceView.CurrentRoofDormerOnFace;
			Framework.Get.CurLevel.RoofDormers.SubscribeOnCurrentChange(DormerFaceView.OnBeforeChangeCurrentObject);
			EditedRoofDormerOnFace.OrtXLength = DormerFaceView.Face.Length;
			EditableShape = LightConstruction.From(EditedRoofDormerOnFace);
			double deltaHeight = EditedRoofDormerOnFace.RoofDormer.RoofBevel.Wall.Height;
			// LocationY drops by the bevel wall's height while the origin rises by the same
			// amount. With a wall height of 250, LocationY 1000 becomes 750 and origin Y 0 becomes
			// 250.
			EditableShape.LocationY -= deltaHeight;
			EditableShape.SetOrigin(new Point2D(EditableShape.Origin.X, EditableShape.Origin.Y + deltaHeight));
			base.OnActivate();
		}

		protected override void OnAccept()
		{
			base.OnAccept();
			TransformApplier.EditRoofDormerParameters(EditableShape.Width, EditableShape.Thickness, EditableShape.LocationX, EditableShape.LocationY);
		}
		protected override void OnDeactivate()
		{
			Framework.Get.CurLevel.RoofDormers.IgnoreOnCurrentChange(DormerFaceView.OnBeforeChangeCurrentObject);
			base.OnDeactivate();
		}

		protected override Area GetCollisionMap()
		{
			RoofDormerOnFace dormer = EditedRoofDormerOnFace;
			if (dormer == null) { return null; }
			Area roofBevel = null;
			// The collision map is a clone of the bevel's bottom-face region, lifted by the
			// current wall face's wall height.
			roofBevel = dormer.RoofDormer.RoofBevel.BottomFace.Surface.MainRegion.Area.Clone();
			double tempHeight = Framework.Get.CurWallFace.Wall.Height + 0;
			
			var matrix = new AffineTransform();
			matrix.Translate(0, tempHeight);
			roofBevel = matrix.CreateTransformedArea(roofBevel);
			return roofBevel;
		}
	}
}
