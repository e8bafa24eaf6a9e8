/*
 * A constructive aperture element that builds one straight profile bar. A 2D profile is fitted to
 * ProfileWidth by ProfileThickness and extruded to a length that mixes percentages of the aperture
 * width and height with an absolute length. The bar is then rotated by the Rotation angles, tilted
 * according to the kind of aperture owner, turned to match the element plane and moved to the
 * corner of the element's bounding box. A single Material sits under the Profile destination. The
 * wall schematic keeps only the bounding rectangle of the bar's projection, and the floor
 * schematic projects it onto the XY plane. Copy, serialization and deep cloning carry every
 * parameter, and Profile and Material are duplicated with Copy.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Materials;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.Datamodel.Architect.Apertures.Elements;
using Shape = Priteza.Geom2D.Shapes.Shape;
using Priteza.Datamodel.Priteza.Datamodel.Architect;

namespace Priteza.Datamodel.Priteza.Datamodel.Architect.Apertures.Constructive.Elements {
	[System.Serializable()]
	public sealed class SingleProfileElement : ConstructiveElement {
		public SingleProfileElement(ConstructiveAperture parentAperture, ConstructiveElement parentElement)
			: base(parentAperture, parentElement) {
		}

		/// <summary>
		/// widthRel and heightRel are percentages of the aperture width and height, added to
		/// lengthAbs to give the bar length. shiftZ and shiftZRelative lift the bar along the
		/// element plane's Y axis. rotation holds angles about the X, Y and Z axes.
		/// </summary>
		public SingleProfileElement(ConstructiveAperture parentAperture, ConstructiveElement parentElement,
			Vector3D rotation, double shiftZ, double shiftZRelative, double widthRel, double heightRel, double lengthAbs, Shape profile, Material material, double profileWidth, double profileThickness)
			: base(parentAperture, parentElement) {
			Rotation = rotation;
			ShiftZ = shiftZ;
			ShiftZRelative = shiftZRelative;
			WidthRelative = widthRel;
			HeightRelative = heightRel;
			LengthAbs = lengthAbs;
			Profile = profile;
			Material = material;
			ProfileWidth = profileWidth;
			ProfileThickness = profileThickness;
		}

		public Vector3D Rotation { get; set; }
		public double ShiftZ { get; set; }
		public double ShiftZRelative { get; set; }
		public double WidthRelative { get; set; }
		public double HeightRelative { get; set; }
		public double LengthAbs { get; set; }
		public Shape Profile { get; private set; }
		public Material Material { get; private set; }
		public double ProfileWidth { get; private set; }
		public double ProfileThickness { get; private set; }
		///<inheritdoc/>
		public override ConstructiveElementType ElementType => ConstructiveElementType.SingleProfile;

		///<inheritdoc/>
		protected override Object3D Construct() {
			var shape = ApertureBuilder.FitProfileShape(ProfileWidth, ProfileThickness, Profile);
			// Example: Width 1200 with WidthRelative 50, Height 2000 with HeightRelative 0, and
			// LengthAbs 40 give 600 + 0 + 40 = 640.
			var length = ParentAperture.Width * WidthRelative / 100.0;
			length += ParentAperture.Height * HeightRelative / 100.0;
			length += LengthAbs;
			var faces = BaseTool3D.ExtrudeWithCaps(new Plane(), new Area(shape), 0, length, true, true);
			// After the extrusion and after each rotation, the face set is moved so its
			// bounding-box minimum is at the origin, so every rotation starts from the same
			// reference corner.
			Normalize(faces);
			var aX = Rotation.X;
			var aY = Rotation.Y;
			var aZ = Rotation.Z;
			// The rotations are applied about X, then Y, then Z. Rotations do not commute, so
			// reordering them changes the result.
			faces.ApplyTransform(Matrix4D.BuildRotation(Vector3D.OrtX, aX));
			Normalize(faces);
			faces.ApplyTransform(Matrix4D.BuildRotation(Vector3D.OrtY, aY));
			Normalize(faces);
			faces.ApplyTransform(Matrix4D.BuildRotation(Vector3D.OrtZ, aZ));
			Normalize(faces);
			var plane = GetPlane();
			// The angle between the element plane's X axis and world X becomes the final turn
			// about Z that aligns the bar with the aperture.
			var rot = plane.OrtX.GetAngle(Vector3D.OrtX);
			double aboutX = 0.0;
			// Tilt about X: a RoofBevel owner uses its Angle, and a RoomCeil owner tilts by a
			// quarter turn only when the aperture base point Z is above 1. Any other owner gets no
			// tilt.
			if (ParentAperture.Owner is RoofBevel refRof) {
				aboutX = refRof.Angle;
			}
			else if (ParentAperture.Owner is RoomCeil) {
				if (ParentAperture.BasePlane.BasePoint.Z > 1) {
					aboutX = Math.PI / 2;
				}
			}
			// The base point moves to the 3D position of the bounding-box minimum and is then
			// raised along OrtY. Example: Height 2000, ShiftZRelative 10 and ShiftZ 50 give 200 +
			// 50 = 250.
			plane.BasePoint = plane.TransformTo3D(GetBBox().Min);
			var sh = ParentAperture.Height * ShiftZRelative / 100.0 + ShiftZ;
			plane.BasePoint += plane.OrtY * sh;
			// Tilt, then turn, then translate. The translation comes last so that both rotations
			// act about the origin.
			faces.ApplyTransform(Matrix4D.BuildRotationX(aboutX));
			faces.ApplyTransform(Matrix4D.BuildRotationZ(rot));
			faces.ApplyTransform(Matrix4D.BuildTranslation(plane.BasePoint.X, plane.BasePoint.Y, plane.BasePoint.Z));
			// Box texture mapping is scaled by the larger of the material's texture width and
			// height.
			Geom3D.TextureCoordinateBuilder.ApplyBoxMapping(faces, Math.Max(Material.TextureSize.Width, Material.TextureSize.Height));
			return new MaterialObejct3D(Material, faces);
		}

		///<inheritdoc/>
		public override Dictionary<MaterialDestination, Material> GetMaterials() {
			return new Dictionary<MaterialDestination, Material>() { { MaterialDestination.Profile, Material } };
		}

		///<inheritdoc/>
		public override void AssignMaterial(MaterialDestination materialDestination, Material material) {
			switch (materialDestination) {
				case MaterialDestination.Profile:
					Material = material;
					break;
			}
		}

		///<inheritdoc/>
		public override System.Collections.Generic.IEnumerable<ApertureSchematicPresentation> GetSchematicPresentationOnWall() {
			var win = ParentAperture.Shape.GetBounds();
			// The built geometry is projected onto the aperture base plane and shifted by the
			// aperture bounds minimum, so its coordinates are relative to the aperture. Only the
			// bounding rectangle of the projection is kept.
			var shape = ConstructGeometry().BuildProjection(ParentAperture.BasePlane);
			shape.Transform(AffineTransform.GetTranslateInstance(-win.MinX, -win.MinY));
			return new List<ApertureSchematicPresentation>() { new ApertureSchematicPresentation(global::Priteza.Datamodel.Architect.Apertures.Elements.ElementType.Unknown, shape.GetBounds(), Material, true) };
		}

		///<inheritdoc/>
		public override System.Collections.Generic.IEnumerable<ApertureSchematicPresentation> GetSchematicPresentationOnFloor() {
			var ret = new List<ApertureSchematicPresentation>();

			var projplane = new Plane(Point3D.Zero, Vector3D.OrtX, Vector3D.OrtY, false);
			var geom = GetSingleGeometry().BuildProjection(projplane);
			ret.Add(new ApertureSchematicPresentation(global::Priteza.Datamodel.Architect.Apertures.Elements.ElementType.Unknown, geom, Material, true));

			return ret;
		}

		/// <summary>
		/// Moves the face set by the negated minimum of its bounding box, which is computed with a
		/// freshly constructed Matrix4D.
		/// </summary>
		private void Normalize(IndexedFaceSet faceset) {
			var bbox = faceset.GetBoundingBox(new Matrix4D());
			faceset.ApplyTransform(Matrix4D.BuildTranslation(-bbox.MinX, -bbox.MinY, -bbox.MinZ));
		}

		///<inheritdoc/>
		public override ConstructiveElement Copy(ConstructiveAperture newParentAperture, ConstructiveElement newParentElement) {
			// The cast requires base.Copy to return a SingleProfileElement. Profile and Material
			// are duplicated with Copy, and the other values are assigned directly.
			var me = (SingleProfileElement)base.Copy(newParentAperture, newParentElement);
			me.Profile = Profile.Copy();
			me.Rotation = Rotation;
			me.ShiftZ = ShiftZ;
			me.ShiftZRelative = ShiftZRelative;
			me.ProfileThickness = ProfileThickness;
			me.ProfileWidth = ProfileWidth;
			me.WidthRelative = WidthRelative;
			me.HeightRelative = HeightRelative;
			me.LengthAbs = LengthAbs;
			me.Material = Material.Copy();
			return me;
		}

		///<inheritdoc/>
		public override void CopyParameters(ConstructiveElement element) {
			base.CopyParameters(element);
			// The target must be a SingleProfileElement or the cast throws. Only its Material is
			// replaced; its shape, length and rotation values stay as they were.
			var el = (SingleProfileElement)element;
			el.Material = Material.Copy();
		}


		/// <summary>
		/// Serialization constructor; the keys must match the ones written in GetObjectData.
		/// </summary>
		private SingleProfileElement(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context) {

			Profile = (Shape)info.GetValue("Profile", typeof(Shape));
			Rotation = (Vector3D)info.GetValue("Rotation", typeof(Vector3D));
			ShiftZ = info.GetDouble("ShiftZ");
			ShiftZRelative = info.GetDouble("ShiftZRelative");
			ProfileThickness = info.GetDouble("ProfileThickness");
			ProfileWidth = info.GetDouble("ProfileWidth");
			WidthRelative = info.GetDouble("WidthRelative");
			HeightRelative = info.GetDouble("HeightRelative");
			LengthAbs = info.GetDouble("LengthAbs");
			Material = (Material)info.GetValue("Material", typeof(Material));
		}
		///<inheritdoc/>
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
			base.GetObjectData(info, context);
			info.AddValue("Profile", Profile);
			info.AddValue("Rotation", Rotation);
			info.AddValue("ShiftZ", ShiftZ);
			info.AddValue("ShiftZRelative", ShiftZRelative);
			info.AddValue("ProfileThickness", ProfileThickness);
			info.AddValue("ProfileWidth", ProfileWidth);
			info.AddValue("WidthRelative", WidthRelative);
			info.AddValue("HeightRelative", HeightRelative);
			info.AddValue("LengthAbs", LengthAbs);
			info.AddValue("Material", Material);
		}

		///<inheritdoc/>
		protected override global::Priteza.Datamodel.Details.Common.DeepCloneable DeepCloneHelper(IDictionary<global::Priteza.Datamodel.Details.Common.DeepCloneable, global::Priteza.Datamodel.Details.Common.DeepCloneable> mapDict) {
			return new SingleProfileElement(this, mapDict);
		}


		/// <summary>
		/// Deep-clone constructor: Profile and Material are duplicated with Copy, not looked up in
		/// mapDict.
		/// </summary>
		private SingleProfileElement(SingleProfileElement s, IDictionary<global::Priteza.Datamodel.Details.Common.DeepCloneable, global::Priteza.Datamodel.Details.Common.DeepCloneable> mapDict)
			: base(s, mapDict) {

			Profile = s.Profile.Copy();
			Material = s.Material.Copy();
			Rotation = s.Rotation;
			ShiftZ = s.ShiftZ;
			ShiftZRelative = s.ShiftZRelative;
			ProfileThickness = s.ProfileThickness;
			ProfileWidth = s.ProfileWidth;
			WidthRelative = s.WidthRelative;
			HeightRelative = s.HeightRelative;
			LengthAbs = s.LengthAbs;
		}
	}
}
