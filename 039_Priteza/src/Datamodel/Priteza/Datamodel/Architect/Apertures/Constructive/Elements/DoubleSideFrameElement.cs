/*
 * A constructive aperture element that builds a frame with separate inner and outer materials
 * around the element's bounding box. Its frame width and thickness each add an absolute value to a
 * percentage of the parent aperture's width or thickness. The 3D solid comes from
 * ApertureBuilder.ConstructDoubledFrameGeometry, and the wall schematic splits the same frame
 * width into border parts. Materials are read and replaced through the InnerFrame and OuterFrame
 * destinations. Copy, CopyParameters and deep cloning duplicate the materials with Material.Copy
 * instead of sharing them, and serialization writes and reads every stored value under matching
 * keys.
 */
using System;
using Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Datamodel.Materials;
using Priteza.Geom3D.Objects3d;
using Priteza.Datamodel.Architect.Apertures.Elements;
using Area = Priteza.Geom2D.Shapes.Area;
using Priteza.Geom2D.Shapes.BorderTools;
using System.Collections.Generic;

namespace Priteza.Datamodel.Priteza.Datamodel.Architect.Apertures.Constructive.Elements {
	[System.Serializable()]
	public sealed class DoubleSideFrameElement : ConstructiveElement {

		public DoubleSideFrameElement(ConstructiveAperture parentAperture, ConstructiveElement parentElement)
			: base(parentAperture, parentElement) {
		}

		/// <summary>
		/// The Rel arguments are percentages of the parent aperture's width or thickness, added to
		/// the matching Abs arguments when geometry is built; bottomFrame is passed unchanged to
		/// ConstructDoubledFrameGeometry.
		/// </summary>
		public DoubleSideFrameElement
			(ConstructiveAperture parentAperture, ConstructiveElement parentElement,
			Shape profile, Material innerMaterial, Material outerMaterial,
			double frameWidthAbs, double frameWidthRel, double frameThicknessAbs, double frameThicknessRel, bool bottomFrame)
			: base(parentAperture, parentElement) {

			Profile = profile;
			OuterMaterial = outerMaterial;
			InnerMaterial = innerMaterial;
			FrameWidthAbs = frameWidthAbs;
			FrameWidthRel = frameWidthRel;
			FrameThicknessAbs = frameThicknessAbs;
			FrameThicknessRel = frameThicknessRel;
			BottomFrame = bottomFrame;
		}

		///<inheritdoc/>
		public override ConstructiveElementType ElementType => ConstructiveElementType.DoubleSidedFrame;

		public Shape Profile { get; private set; }
		public Material InnerMaterial { get; private set; }
		public Material OuterMaterial { get; private set; }
		public double FrameWidthAbs { get; private set; }
		public double FrameThicknessAbs { get; private set; }
		public double FrameWidthRel { get; private set; }
		public double FrameThicknessRel { get; private set; }
		public bool BottomFrame { get; private set; }

		///<inheritdoc/>
		protected override Object3D Construct() {
			Plane plane = GetPlane();
			Rectangle2D bbox = GetBBox();
			// Example: FrameWidthAbs 20, FrameWidthRel 5 and an aperture Width of 900 give 20 + 5
			// * 900 / 100 = 65. The thickness on the next line scales by ParentAperture.Thickness,
			// not by Width.
			double width = FrameWidthAbs + FrameWidthRel * ParentAperture.Width / 100.0;
			double thickness = FrameThicknessAbs + FrameThicknessRel * ParentAperture.Thickness / 100.0;
			return ApertureBuilder.ConstructDoubledFrameGeometry(ParentAperture, plane, bbox, width, thickness, Profile, InnerMaterial, OuterMaterial, BottomFrame);
		}

		///<inheritdoc/>
		public override Dictionary<MaterialDestination, Material> GetMaterials() {
			// A new dictionary is built on each call, so editing it does not change the element;
			// AssignMaterial does that.
			return new Dictionary<MaterialDestination, Material>() { { MaterialDestination.InnerFrame, InnerMaterial }, { MaterialDestination.OuterFrame, OuterMaterial } };
		}

		///<inheritdoc/>
		public override void AssignMaterial(MaterialDestination materialDestination, Material material) {
			// Destinations other than InnerFrame and OuterFrame fall through the switch and are
			// ignored without error.
			switch (materialDestination) {
				case MaterialDestination.InnerFrame:
					InnerMaterial = material;
					break;
				case MaterialDestination.OuterFrame:
					OuterMaterial = material;
					break;
			}
		}

		///<inheritdoc/>
		public override System.Collections.Generic.IEnumerable<ApertureSchematicPresentation> GetSchematicPresentationOnWall() {
			Rectangle2D fromBBox = ParentAperture.Shape.GetBounds();
			Rectangle2D localBox = GetBBox();
			// Shifts the element's box so that it is relative to the aperture shape's bounds.
			// Example: aperture bounds X 100 and element box X 130 give a local X of 30.
			Rectangle2D toBBox = new Rectangle2D(localBox.X - fromBBox.X, localBox.Y - fromBBox.Y, localBox.Width, localBox.Height);
			// Same width formula as Construct; keep the two in step or the schematic and the 3D
			// frame will differ.
			double width = FrameWidthAbs + FrameWidthRel * ParentAperture.Width / 100.0;
			// The frame width is passed negated; the meaning of the sign and of the false flag
			// belongs to ComplexBorder.CalculateBorder.
			SingleBorderCollection border = ComplexBorder.CalculateBorder(toBBox, -width, false);
			List<ApertureSchematicPresentation> ret = new List<ApertureSchematicPresentation>();
			foreach (SingleBorder part in border) {
				// The direction of each part runs from its start to the start of the part after
				// it, as returned by GetNext.
				var vect = border.GetNext(part).StartingPoint - part.StartingPoint;
				var angle = vect.GetAngle(global::Priteza.Geom2D.Vector2D.OrtX);
				// The angle is turned by a quarter turn and converted to degrees, so an angle of 0
				// gives 90. Every part is tagged DoorFrame and drawn with InnerMaterial only.
				ret.Add(new ApertureSchematicPresentation(global::Priteza.Datamodel.Architect.Apertures.Elements.ElementType.DoorFrame, part.Shape, InnerMaterial, false) { RotationAngle = (float)((angle + Math.PI / 2.0) * 180.0 / Math.PI) });
			}
			return ret;
		}

		///<inheritdoc/>
		public override System.Collections.Generic.IEnumerable<ApertureSchematicPresentation> GetSchematicPresentationOnFloor() {
			var ret = new List<ApertureSchematicPresentation>();

			var projplane = new Plane(Point3D.Zero, Vector3D.OrtX, Vector3D.OrtY, false);
			// Projects the element's single geometry onto the XY plane through the origin to get
			// its floor footprint.
			var geom = GetSingleGeometry().BuildProjection(projplane);
			ret.Add(new ApertureSchematicPresentation(global::Priteza.Datamodel.Architect.Apertures.Elements.ElementType.DoorFrame, geom, InnerMaterial, true));

			return ret;
		}

		///<inheritdoc/>
		public override ConstructiveElement Copy(ConstructiveAperture newParentAperture, ConstructiveElement newParentElement) {
			// The cast requires base.Copy to return a DoubleSideFrameElement. Materials and
			// Profile are duplicated with Copy, while the numbers and the flag are copied by
			// value.
			var me = (DoubleSideFrameElement)base.Copy(newParentAperture, newParentElement);
			me.InnerMaterial = this.InnerMaterial.Copy(); ;
			me.OuterMaterial = this.OuterMaterial.Copy(); ;
			me.FrameWidthAbs = this.FrameWidthAbs;
			me.FrameThicknessAbs = this.FrameThicknessAbs;
			me.FrameWidthRel = this.FrameWidthRel;
			me.FrameThicknessRel = this.FrameThicknessRel;
			me.Profile = Profile.Copy();
			me.BottomFrame = BottomFrame;
			return me;
		}

		///<inheritdoc/>
		public override void CopyParameters(ConstructiveElement element) {
			base.CopyParameters(element);

			// The target must be a DoubleSideFrameElement or the cast throws. Only the materials
			// are copied here; width, thickness, profile and BottomFrame on the target stay as
			// they were.
			var el = (DoubleSideFrameElement)element;
			el.InnerMaterial = this.InnerMaterial.Copy(); ;
			el.OuterMaterial = this.OuterMaterial.Copy(); ;
		}


		/// <summary>
		/// Serialization constructor; the keys must match the ones written in GetObjectData.
		/// </summary>
		private DoubleSideFrameElement(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context) {

			InnerMaterial = (Material)info.GetValue("InnerMaterial", typeof(Material));
			OuterMaterial = (Material)info.GetValue("OuterMaterial", typeof(Material));
			Profile = (Shape)info.GetValue("Profile", typeof(Shape));
			FrameWidthAbs = info.GetDouble("FrameWidthAbs");
			FrameThicknessAbs = info.GetDouble("FrameThicknessAbs");
			FrameWidthRel = info.GetDouble("FrameWidthRel");
			FrameThicknessRel = info.GetDouble("FrameThicknessRel");
			BottomFrame = info.GetBoolean("BottomFrame");
		}
		///<inheritdoc/>
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
			base.GetObjectData(info, context);
			info.AddValue("InnerMaterial", InnerMaterial);
			info.AddValue("OuterMaterial", OuterMaterial);
			info.AddValue("Profile", Profile);
			info.AddValue("FrameWidthAbs", FrameWidthAbs);
			info.AddValue("FrameThicknessAbs", FrameThicknessAbs);			
			info.AddValue("FrameWidthRel", FrameWidthRel);			
			info.AddValue("FrameThicknessRel", FrameThicknessRel);
			info.AddValue("BottomFrame", BottomFrame);
		}

		///<inheritdoc/>
		protected override global::Priteza.Datamodel.Details.Common.DeepCloneable DeepCloneHelper(IDictionary<global::Priteza.Datamodel.Details.Common.DeepCloneable, global::Priteza.Datamodel.Details.Common.DeepCloneable> mapDict) {
			return new DoubleSideFrameElement(this, mapDict);
		}

		/// <summary>
		/// Deep-clone constructor: materials and profile are duplicated with Copy, not looked up in
		/// mapDict.
		/// </summary>
		private DoubleSideFrameElement(DoubleSideFrameElement s, IDictionary<global::Priteza.Datamodel.Details.Common.DeepCloneable, global::Priteza.Datamodel.Details.Common.DeepCloneable> mapDict)
			: base(s, mapDict) {

			InnerMaterial = s.InnerMaterial.Copy();
			OuterMaterial = s.OuterMaterial.Copy();
			Profile = s.Profile.Copy();
			FrameWidthAbs = s.FrameWidthAbs;
			FrameThicknessAbs = s.FrameThicknessAbs;
			FrameWidthRel = s.FrameWidthRel;
			FrameThicknessRel = s.FrameThicknessRel;
			BottomFrame = s.BottomFrame;
		}


	}
}
