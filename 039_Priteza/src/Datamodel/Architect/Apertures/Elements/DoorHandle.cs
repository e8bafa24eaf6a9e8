/*
 * Places a 3D handle model on its parent element, usually a door or window leaf. Construct loads
 * the handle model and a default chrome material on demand, asks the parent element for a base
 * plane and bounding box, mirrors and rotates the model for the handle side, hinge side and wall
 * direction, then moves it to a position offset by the leaf thickness. The wall and floor
 * schematics project the same geometry onto the parent plane or the XY plane. Copy,
 * CopyParameters, serialization and deep cloning each carry the handle-specific fields on top of
 * the base element's.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect.Apertures.Util;
using Priteza.Datamodel.Details.Common;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Priteza.Geom3D;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Architect.Apertures.Elements
{
	[Serializable]
	public class DoorHandle : ApertureElement
	{
		private string m_handleFileName;
		/// <summary>
		/// Used as the handle height above the bottom of the parent box whenever that box is taller
		/// than this value.
		/// </summary>
		private const double DEFAULT_MOUNTING_HEIGHT = 1050;
		private double m_mountingHeight = DEFAULT_MOUNTING_HEIGHT;

		public DoorHandle(StandardAperture parent, ApertureElement parentElement, HandlePositions handlePosition, double leafInnerThickness, double leafOuterThickness):
			this(parent, parentElement, handlePosition, leafInnerThickness, leafOuterThickness, false) 
		{}

		public DoorHandle(StandardAperture parent, ApertureElement parentElement, HandlePositions handlePosition, double leafInnerThickness, double leafOuterThickness, bool reversed)
			: base(parent, parentElement)
		{
			HandleOrientation = HandleOrientation.Side;
			HandlePosition = handlePosition;
			// Door apertures get one model path and every other aperture another.
			HandleFileName = parent is DoorAperture ? "DoorHandles\\faro.wrl" : "handleWinStd.wrl";

			LeafInnerThickness = leafInnerThickness;
			LeafOuterThickness = leafOuterThickness;
			Reversed = reversed;
		}

		/// <summary>
		/// Leaves the handle fields at their defaults; the model and material are filled in on the
		/// first Construct.
		/// </summary>
		public DoorHandle(StandardAperture parentAperture, ApertureElement parentElement) : base (parentAperture, parentElement)
		{
		}

		public override List<ApertureSchematicPresentation> GetSchematicPresentationOnWall()
		{
			InitHandleObject();

			InitMaterial();

			Object3D handle = Construct();

			// The projection onto the parent plane is shifted so that the aperture's lower-left
			// bound becomes the origin; with MinX 200 and MinY 0, a point at x 250 ends up at x
			// 50.
			Plane parentPlane = ParentElement.GetChildBasePlane(this);
			var parentBBox = ParentAperture.Shape.GetBounds();

			var handleProj = handle.BuildProjection(parentPlane);
			handleProj.Transform(AffineTransform.GetTranslateInstance(-parentBBox.MinX, -parentBBox.MinY));

			return new List<ApertureSchematicPresentation>()
			{
				new ApertureSchematicPresentation(ElementType.DoorHandle, handleProj, Material, false)
			};
		}

		public override List<ApertureSchematicPresentation> GetSchematicPresentationOnFloor()
		{
			List<ApertureSchematicPresentation> rVal = new List<ApertureSchematicPresentation>();

			// The XY plane through the origin gives the floor view; unlike the wall view, no shift
			// is applied afterwards.
			Plane parentPlane = new Plane(Point3D.Zero, Vector3D.OrtX, Vector3D.OrtY, false);

			GeneralPath handleProj = GetSingleGeometry().BuildProjection(parentPlane);

			rVal.Add(new ApertureSchematicPresentation(ElementType.DoorHandle,
				handleProj, Material, true));

			return rVal;
		}



		/// <summary>
		/// The model object is shared with the copy while the material is copied; MountingHeight is
		/// not copied because Construct recomputes it.
		/// </summary>
		public override ApertureElement Copy()
		{
			var rVal = (DoorHandle)base.Copy();
			rVal.HandleFileName = HandleFileName;
			rVal.HandleObject = HandleObject;
			rVal.HandleOrientation = HandleOrientation;
			rVal.HandlePosition = HandlePosition;
			rVal.LeafInnerThickness = LeafInnerThickness;
			rVal.LeafOuterThickness = LeafOuterThickness;
			if (Material != null) { rVal.Material = Material.Copy(); }
			rVal.Reversed = Reversed;
			return rVal;
		}

		/// <summary>
		/// Unlike Copy, this leaves HandlePosition, HandleOrientation and Reversed of the target
		/// unchanged.
		/// </summary>
		public override void CopyParameters(ApertureElement element)
		{
			base.CopyParameters(element);
			var rVal = element as DoorHandle;
			if (rVal == null) { return; }
			rVal.HandleFileName = HandleFileName;
			rVal.HandleObject = HandleObject;
			rVal.LeafInnerThickness = LeafInnerThickness;
			rVal.LeafOuterThickness = LeafOuterThickness;
			rVal.Material = Material != null ? Material.Copy() : null;
		}


		/// <summary>
		/// When true, Construct takes the bitwise complement of the aperture's hinge value before
		/// using it.
		/// </summary>
		private bool Reversed { get; set; }
		public Object3D HandleObject { get; set; }
		public HandlePositions HandlePosition { get; set; }
		public global::Priteza.Datamodel.Architect.Apertures.Elements.HandleOrientation HandleOrientation { get; set; }
		public Material Material { get; set; }
		public double LeafInnerThickness { get; set; }
		private double LeafOuterThickness { get; set; }

		public string HandleFileName
		{
			get { return m_handleFileName; }
			set { m_handleFileName = value; }
		}

		public override ElementType ElementType
		{
			get	{ return ElementType.DoorHandle; }
		}

		/// <summary>
		/// Set only by GetHandleLocation during Construct, so it reads 1050 until the handle is
		/// first built.
		/// </summary>
		public double MountingHeight
		{
			get { return m_mountingHeight; }
			private set { m_mountingHeight = value; }
		}

		protected override Object3D Construct()
		{
			InitHandleObject();

			InitMaterial();

			// Find Parent info.
			Plane parentPlane = ParentElement.GetChildBasePlane(this);
			RectangularShape parentBBox = ParentElement.GetChildBBox(this);

			HingesDirections hinges = ParentAperture.HingesDirection;
			if (Reversed) { hinges = ~hinges; }

			// Transforms are applied to the result of Clone rather than to HandleObject, which
			// Copy and CopyParameters share between handles.
			Object3D handle = HandleObject.Clone();

			// An outer handle is mirrored and turned 180° about Z; right hinges add one more
			// mirror, so an outer handle with right hinges is mirrored twice.
			if (HandlePosition == HandlePositions.Outer)
			{
				handle.Flip();
				handle.CompileTransform(Matrix4D.BuildRotationZ(Math.PI));
			}
			if (hinges == HingesDirections.Right) { handle.Flip(); }
			Vector2D parentOrtX = new Vector2D(parentPlane.OrtX.X, parentPlane.OrtX.Y);
			// Align door handle with the wall direction.
			handle.CompileTransform(Matrix4D.BuildRotationZ(-parentOrtX.GetAngle(Vector2D.OrtX)));

			// Translate the handle geometry to the desired place in 3D space.
			Point3D handleLocation = parentPlane.TransformTo3D(GetHandleLocation(parentBBox, hinges));
			// An inner handle moves along the plane normal by the inner thickness, an outer one
			// back by the outer thickness; a DinDoor opening inside swaps the thicknesses. With
			// inner 40 and outer 30 that gives +40 and −30, or +30 and −40 for such a door.
			double offset = (HandlePosition == HandlePositions.Inner) ? LeafInnerThickness : -LeafOuterThickness;
			if (ParentAperture is DinDoors.DinDoor && 
				((DinDoors.DinDoor)ParentAperture).OpeningDirection == OpeningDirections.Inside)
			{
				offset = (HandlePosition == HandlePositions.Inner) ? LeafOuterThickness : -LeafInnerThickness;
			}
			handleLocation = handleLocation + parentPlane.Normal * offset;
			handle.CompileTransform(Matrix4D.BuildTranslation(handleLocation.X, handleLocation.Y, handleLocation.Z));

			if (TextureMappingInfo != null)
			{
				handle.ForeachMaterialObject<object>(delegate(MaterialObejct3D materialObj, object context)
				{
					TextureCoordinateBuilder.ApplyBoxMapping(materialObj, TextureMappingInfo);
				}, null);
			}

			// Material and Tag both use the type name, marking these objects as door-handle
			// geometry.
			Architect.Apertures.Util.FaceSetUtils.SetMaterialForObject3DGroup(handle, Material, typeof(DoorHandle).ToString());

			handle.Tag = typeof(DoorHandle).ToString();
			return handle;
		}
		#region private routines

		/// <summary>
		/// Only when no material is set: chrome from MaterialManager, given the diffuse map of the
		/// shared door-handle material.
		/// </summary>
		private void InitMaterial()
		{
			if (Material == null)
			{
			    var material = MaterialManager.GetAssociativeMaterial(MaterialAssociation.Chrome);
			    material.DiffuseMap = ApertureConstructor.DoorHandlesMaterial.DiffuseMap;
			    Material = material;
			}
		}

		/// <summary>
		/// An empty file name falls back to the default handle model; otherwise the named file is
		/// loaded.
		/// </summary>
		private void InitHandleObject()
		{
			if (HandleObject == null)
			{
				HandleObject = string.IsNullOrEmpty(HandleFileName)
					? ApertureConstructor.DefaultDoorHandle
					: Util.GeometryUtils.Loader3D.LoadDoorHandle(HandleFileName);
            }
		}
		/// <summary>
		/// X sits HandleLeftMargin inside the edge opposite the hinges: MaxX side for Left, MinX
		/// side otherwise. Y is half the box height when the box is at most 1050 tall, else 1050; a
		/// box from 0 to 800 gives 400, and one 2100 tall gives 1050.
		/// </summary>
		private Point2D GetHandleLocation(RectangularShape bbox, HingesDirections hinges)
		{
			double fromBorders = ApertureConstructor.HandleLeftMargin;
			double handleX = (hinges == HingesDirections.Left) ? bbox.MaxX - fromBorders : bbox.MinX + fromBorders;
			if (bbox.Height <= DEFAULT_MOUNTING_HEIGHT)
			{
				MountingHeight = bbox.CenterY - bbox.MinY;
			}
			else
			{
				MountingHeight = DEFAULT_MOUNTING_HEIGHT;
			}
			double handleY = bbox.MinY + MountingHeight;
			return new Point2D(handleX, handleY);
		}
		#endregion
		#region ApertureElement Members

		/// <summary>
		/// A handle has no children, so these overrides just throw.
		/// </summary>
		public override Plane GetChildBasePlane(ApertureElement element)
		{
			throw new NotImplementedException();
		}

		public override RectangularShape GetChildBBox(ApertureElement element)
		{
			throw new NotImplementedException();
		}

		#endregion

		/// <summary>
		/// The array can hold null when no material has been set yet.
		/// </summary>
		protected override Material[] GetElementMaterials()
		{
			return new[] { Material };
		}

        #region Serialization
        /// <summary>
        /// Reads exactly what GetObjectData writes; the model object is not stored and is reloaded
        /// from HandleFileName on the next Construct.
        /// </summary>
        protected DoorHandle(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            Material = (Material)info.GetValue("Material", typeof(Material));
            HandlePosition = (HandlePositions)info.GetValue("HandlePosition", typeof(HandlePositions));
            HandleFileName = info.GetString("HandleFileName");
            HandleOrientation = (HandleOrientation)info.GetValue("HandleOrientation", typeof(HandleOrientation));
            Reversed = info.GetBoolean("Reversed");
            LeafInnerThickness = info.GetDouble("LeafInnerThickness");
            LeafOuterThickness = info.GetDouble("LeafOuterThickness");
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Material", Material);
            info.AddValue("HandlePosition", HandlePosition);
            info.AddValue("HandleFileName", HandleFileName);
            info.AddValue("HandleOrientation", HandleOrientation);
            info.AddValue("Reversed", Reversed);
            info.AddValue("LeafInnerThickness", LeafInnerThickness);
            info.AddValue("LeafOuterThickness", LeafOuterThickness);
        }
        #endregion
        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new DoorHandle(this, mapDict);
        }

        /// <summary>
        /// HandleObject stays null, so the clone loads its model again when first built.
        /// </summary>
        private DoorHandle(DoorHandle s, IDictionary<DeepCloneable, DeepCloneable> mapDict) : base (s, mapDict)
        {
            Material = s.Material != null ? s.Material.Copy() : null;
            HandlePosition = s.HandlePosition;
            HandleFileName = s.HandleFileName;
            HandleOrientation = s.HandleOrientation;
            Reversed = s.Reversed;
            LeafInnerThickness = s.LeafInnerThickness;
            LeafOuterThickness = s.LeafOuterThickness;
        }

	}
}
