/*
 * Models a door sill as a child of another aperture element. The parent supplies the sill's
 * bounding box and base plane; the sill keeps a height and a material, and Construct turns them
 * into a bar as wide as that box and as deep as the aperture. Height and material fall back to
 * ApertureConstructor defaults when zero or unset. The sill gives a rectangle for the wall
 * schematic and nothing for the floor schematic, and it supports copying, parameter transfer,
 * serialization and deep cloning.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Materials;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Architect.Apertures.Elements
{
	[Serializable]
	public sealed class DoorSill : ApertureElement
	{
		#region Construction
		public DoorSill(StandardAperture parentAperture, ApertureElement parentElement)
				: base(parentAperture, parentElement)
		{
			// A sill must have a parent element, because its box and plane come from that parent's
			// GetChildBBox and GetChildBasePlane.
			if ((parentElement == null))
			{
				throw new ArgumentNullException("parentElement", "Door sill can't be the root element.");
			}
			SetEnabled(ApertureConstructor.DoorSill, true);
		}
		#endregion

		public override List<ApertureSchematicPresentation> GetSchematicPresentationOnWall()
		{
			var localBbox = ParentElement.GetChildBBox(this);
			var toLocalCoord = AffineTransform.GetTranslateInstance(-localBbox.MinX, -localBbox.MinY);
			var apertureBbox = ParentAperture.Shape.GetBounds();
			// The two translations move the box corner at (MinX, MinY) to the box position
			// relative to the aperture bounds. For a box at X 1200 and aperture bounds at X 1000,
			// the rectangle starts at X 200.
			toLocalCoord.Translate(localBbox.X - apertureBbox.X, localBbox.Y - apertureBbox.Y);

			// Only the bottom Height of the parent's box is drawn, across the box's full width.
			var area = new Area(new Rectangle2D(localBbox.MinX, localBbox.MinY, localBbox.Width, Height));
			area.Transform(toLocalCoord);

			return new List<ApertureSchematicPresentation>
			{
				new ApertureSchematicPresentation(ElementType.DoorSill, area, Material, false)
			};
		}

		public override List<ApertureSchematicPresentation> GetSchematicPresentationOnFloor()
		{
			return new List<ApertureSchematicPresentation>();
		}

		public override ApertureElement Copy()
		{
			var theCopy = (DoorSill) base.Copy();
			theCopy.Height = Height;
			theCopy.Material = Material.Copy();
			return theCopy;
		}

		public override void CopyParameters(ApertureElement element)
		{
			base.CopyParameters(element);
			// Parameters flow from this sill into element; any other element type keeps only what
			// the base class copied.
			var theCopy = element as DoorSill;
			if ((theCopy == null))
			{
				return;
			}

			theCopy.Height = Height;
			theCopy.Material = Material.Copy();
		}

		public double Height { get; set; }

		private Material m_material;

		public Material Material
		{
			get
			{
				// The material is created lazily from a copy of the default, so reads never see
				// null and serialization stores that copy as well.
				if (m_material == null)
				{
					Material = ApertureConstructor.DoorSillMaterial.Copy();
				}
				return m_material;
			}
			set { m_material = value; }
		}

		protected override Object3D Construct()
		{
			// A height of zero (within 1e-5) is replaced by the default and kept, so later builds
			// use the stored value.
			if (Math.Abs(Height) < 0.00001)
			{
				Height = ApertureConstructor.DoorSillHeight;
			}

			return new MaterialObejct3D(Material, CreateSill());
		}

		private IndexedFaceSet CreateSill()
		{
			var thickness = ParentAperture.Thickness;
			var orgPlane = ParentElement.GetChildBasePlane(this);
			RectangularShape rectangularShape = ParentElement.GetChildBBox(this);



			// These are the corners of a rectangle running from the box bottom up to Height across
			// the box width; the aperture thickness gives the bar its depth.
			var p1 = new Point2D(rectangularShape.MinX, rectangularShape.MinY);
			var p2 = new Point2D(rectangularShape.MinX, rectangularShape.MinY + Height);
			var p3 = new Point2D(rectangularShape.MaxX, rectangularShape.MinY + Height);
			var p4 = new Point2D(rectangularShape.MaxX, rectangularShape.MinY);

			var faceSet = new IndexedFaceSet();
			GeometryBuilder.AddBarToFaceset(orgPlane, faceSet, p2, p3, p4, p1, thickness, Material.TextureSize);

			return faceSet;
		}

		protected override Material[] GetElementMaterials()
		{
			return new Material[] { Material };
		}

		public override ElementType ElementType => ElementType.DoorSill;

		#region ISerializable Members

		public DoorSill(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			Height = info.GetDouble("Height");
			Material = (Material)info.GetValue("Material", typeof(Material));
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);

			info.AddValue("Height", Height);
			info.AddValue("Material", Material);
		}

		#endregion

		#region IDeepCloneable

		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			return new DoorSill(this, mapDict);
		}

		private DoorSill(DoorSill s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
			: base(s, mapDict)
		{
			Material = (s.Material != null) ? s.Material.Copy() : null;
			Height = s.Height;
		}
		#endregion
	}
}
