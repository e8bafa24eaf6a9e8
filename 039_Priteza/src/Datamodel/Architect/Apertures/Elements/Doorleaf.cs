/*
 * Builds the three-dimensional leaf of a door and places its children. The leaf is made of two
 * extruded slabs: an inner layer, which is the bounding box minus the door-window cutouts, and an
 * outer layer, which adds strips of WidthEnlargement on the chosen sides and along the top.
 * CalculateWorkingPlane lifts the base plane by half the aperture thickness plus extra offsets,
 * and both the slabs and the planes given to windows and handles start from it. Children ask
 * GetChildBasePlane and GetChildBBox for their placement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect.Apertures.DinDoors;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Priteza.Geom3D;
using Priteza.Datamodel.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Architect.Apertures.Elements
{
	[Serializable]
	public class Doorleaf : ApertureElement, IRootElement
	{
		/// <summary>
		/// Tag set on the material object that Construct produces.
		/// </summary>
		public const string GEOMETRY_NAME = "Door_leaf_part";

		private double m_innerWidth;

		#region Construction

		public Doorleaf(StandardAperture parent, ApertureElement parentElement,
		                Rectangle2D boundingBox, Plane basePlane,
						double innerThickness, double outerThickness)
			: this(parent, parentElement, boundingBox, basePlane, innerThickness, outerThickness, false, true, false)
		{
		}

		/// <summary>
		/// The plane is cloned, but the bounding box is kept by reference, so growing InnerWidth
		/// also changes the caller's rectangle. LeafEnlargement starts as Left|Right, and hinges
		/// are added only when createElements is set.
		/// </summary>
		public Doorleaf(StandardAperture parent, ApertureElement parentElement,
						Rectangle2D boundingBox, Plane basePlane,
						double innerThickness, double outerThickness, bool reversed, bool createElements, bool hiddenDoor)
			: base(parent, parentElement)
		{
			InnerThickness = innerThickness;
			OuterThickness = outerThickness;
			WidthEnlargement = ApertureConstructor.DoorleafWidthEnlargement;
			BasePlane = basePlane.Clone();
			BoundingBox = boundingBox;
			HiddenDoor = hiddenDoor;
			LeafEnlargement = LeafEnlargement.Left | LeafEnlargement.Right;
			// Add elements

			if (createElements)
			{
				var hinges = new Hinges(parent, this, reversed, hiddenDoor);
				AddChildElement(hinges);
			}
		}

		/// <summary>
		/// This constructor makes a root leaf with a null parent element. The given
		/// WidthEnlargement replaces the ApertureConstructor default set by the chained
		/// constructor, and additionalMoveFromParent is the extra lift that CalculateWorkingPlane
		/// uses for apertures that are not DinDoor.
		/// </summary>
		public Doorleaf(StandardAperture parent,
						Rectangle2D boundingBox, Plane basePlane,
						double innerThickness, double outerThickness,
						double widthEnlargement, double additionalMoveFromParent,
						bool reversed, bool createElements, bool hiddenDoor)
			: this(parent, null, boundingBox, basePlane, innerThickness, outerThickness, reversed, createElements, hiddenDoor)
		{
			WidthEnlargement = widthEnlargement;
			m_additionalMoveFromParent = additionalMoveFromParent;
		}


		/// <summary>
		/// BoundingBox and BasePlane stay null until they are set through SetBoundingBox and
		/// SetBasePlane.
		/// </summary>
		public Doorleaf(StandardAperture parentAperture, ApertureElement parentElement)
			: base(parentAperture, parentElement)
		{
		}


		#endregion

		#region Properties

		/// <summary>
		/// The setter grows the shared BoundingBox by the change in width, so it must be in step
		/// with the box. Example: 800 to 850 adds 50 to BoundingBox.Width. CreateDoorleaf
		/// overwrites the field with the width of the inner layer.
		/// </summary>
		public double InnerWidth
		{
			get { return m_innerWidth; }
			set {
				var enlargement = value - m_innerWidth;

				BoundingBox.Width += enlargement;
				m_innerWidth = value;
			}
		}
		/// <summary>
		/// Set for hidden doors, whose working plane is lifted further by the tile thickness of the
		/// owning wall or mural face.
		/// </summary>
		private bool HiddenDoor { get; set; }
		/// <summary>
		/// The plane and bounding box are assigned by reference, so the copy shares them with this
		/// leaf; only the material is duplicated.
		/// </summary>
		public override ApertureElement Copy()
		{
			var theCopy = (Doorleaf)base.Copy();
			theCopy.BasePlane = BasePlane;
			theCopy.BoundingBox = BoundingBox;
			theCopy.InnerThickness = InnerThickness;
			theCopy.OuterThickness = OuterThickness;
			theCopy.LeafEnlargement = LeafEnlargement;
			theCopy.WidthEnlargement = WidthEnlargement;
			theCopy.m_additionalMoveFromParent = m_additionalMoveFromParent;
			theCopy.HiddenDoor = HiddenDoor;

			if ((Material != null))
			{
				theCopy.Material = Material.Copy();
			}

			return theCopy;
		}

		public override void CopyParameters(ApertureElement element)
		{
			base.CopyParameters(element);
			var theCopy = element as Doorleaf;
			if ((theCopy == null))
			{
				return;
			}
			theCopy.BasePlane = BasePlane;
			theCopy.BoundingBox = BoundingBox;
			theCopy.InnerThickness = InnerThickness;
			theCopy.OuterThickness = OuterThickness;
			theCopy.LeafEnlargement = LeafEnlargement;
			theCopy.WidthEnlargement = WidthEnlargement;
			theCopy.HiddenDoor = HiddenDoor;
			theCopy.Material = Material != null ? Material.Copy() : null;
			// CopyWindows is static, so this switch applies to every leaf at once. When it is on,
			// the target's door windows are deleted and replaced by copies of this leaf's windows,
			// each reparented to the target.
			if (CopyWindows)
			{
				element.DeleteChildElementsOfType(ElementType.DoorWindow);
				foreach (var child in ChildElements)
				{
					var window = child as DoorWindow;
					if ((window == null))
					{
						continue;
					}

					var windowCopy = (DoorWindow)window.Copy();
					windowCopy.SetParentElement(theCopy);
					theCopy.ChildElements.Add(windowCopy);
				}
			}
		}

		private static bool m_copyWindows = true;

		public static bool CopyWindows
		{
			get { return m_copyWindows; }
			set { m_copyWindows = value; }
		}

		public override bool InterchangableCopyParameters => true;

		#endregion

		/// <summary>
		/// The leaf rectangle is moved into coordinates relative to the aperture bounds, and each
		/// door window's shape is cut out of it. The window shape is cloned first so the transform
		/// does not move the window's own shape.
		/// </summary>
		public override List<ApertureSchematicPresentation> GetSchematicPresentationOnWall()
		{
			var objectArea = new Area(BoundingBox.X, BoundingBox.Y, BoundingBox.Width, BoundingBox.Height);
			var objectBBox = objectArea.GetBounds();

			var toLocalCoord = AffineTransform.GetTranslateInstance(-objectBBox.MinX, -objectBBox.MinY);
			var wallBBox = ParentAperture.Shape.GetBounds();
			toLocalCoord.Translate(objectBBox.X - wallBBox.X, objectBBox.Y - wallBBox.Y);

			objectArea.Transform(toLocalCoord);

			var windows = GetChildElementsOfType<DoorWindow>();
			foreach (var window in windows)
			{
				var windowArea = window.GetWindowShape().Clone();
				windowArea.Transform(toLocalCoord);
				objectArea.Subtract(windowArea);
			}

			return new List<ApertureSchematicPresentation>
			{
				new ApertureSchematicPresentation(ElementType, objectArea, Material, true)
			};
		}

		public override List<ApertureSchematicPresentation> GetSchematicPresentationOnFloor()
		{
			var result = new List<ApertureSchematicPresentation>();

			var xyPlane = new Plane(Point3D.Zero, Vector3D.OrtX, Vector3D.OrtY);

			// Uses the matrix of the aperture's first transformable part, so at least one must
			// exist. The leaf geometry is placed with that matrix and then projected onto the
			// plane z = 0 to give the floor outline.
			var genXyPlaneToAperture = ParentAperture.TransformableParts[0].GetMatrix();
			var geometry = GetSingleGeometry();
			geometry.Transform = genXyPlaneToAperture;
			geometry.CompileTransform();
			var path = geometry.BuildProjection(xyPlane);

			result.Add(new ApertureSchematicPresentation(ElementType.Doorleaf, path, Material, true));

			return result;
		}

		/// <summary>
		/// Returns the same aperture-relative rectangle as the wall schematic, without the window
		/// cutouts. For example, a box at X 1050 in an aperture whose bounds start at X 1000 gives
		/// bounds starting at X 50.
		/// </summary>
		public Rectangle2D GetFullBounds()
		{
			var objectArea = new Area(BoundingBox.X, BoundingBox.Y, BoundingBox.Width, BoundingBox.Height);
			var objectBBox = objectArea.GetBounds();

			var toLocalCoord = AffineTransform.GetTranslateInstance(-objectBBox.MinX, -objectBBox.MinY);
			var wallBBox = ParentAperture.Shape.GetBounds();
			toLocalCoord.Translate(objectBBox.X - wallBBox.X, objectBBox.Y - wallBBox.Y);

			objectArea.Transform(toLocalCoord);

			return objectArea.GetBounds();
		}

		public LeafEnlargement LeafEnlargement { get; set; }

		private Plane BasePlane { get; set; }

		private Rectangle2D BoundingBox { get; set; }

		public Material Material { get; set; }

		public double InnerThickness { get; set; }

		private double OuterThickness { get; set; }

		private double WidthEnlargement { get; set; }


		private double m_additionalMoveFromParent;

		public override ElementType ElementType => ElementType.Doorleaf;

		/// <summary>
		/// A missing material is replaced by a copy of the default before building, and the leaf
		/// mesh is wrapped in a group.
		/// </summary>
		protected override Object3D Construct()
		{
			if (Material == null)
			{
				Material = ApertureConstructor.DoorleafMaterial.Copy();
			}

			var result = new MaterialObejct3D(Material, CreateDoorleaf()) {Tag = GEOMETRY_NAME};
			return new Object3DGroup {Children = {result}};
		}


		private IndexedFaceSet CreateDoorleaf()
		{
			// Create internal rectangle
			var workingPlane = CalculateWorkingPlane();
			var innerLayer = new Area(BoundingBox.X, BoundingBox.Y, BoundingBox.Width, BoundingBox.Height);

			// Each window is fitted to the leaf before its shape is cut out of the inner layer.
			foreach (var window in GetChildElementsOfType<DoorWindow>())
			{
				window.FitIntoBounds();

				innerLayer.Subtract(window.GetWindowShape());
			}

			var widthEnlargement = WidthEnlargement;
			// The enlargement is dropped only when the aperture is a DoorAperture whose first
			// DoorFrame exists and is disabled; if there is no frame, the enlargement stays.
			var doorFrame = ParentAperture as DoorAperture;
			var firstOrDefault = (doorFrame != null ? doorFrame.GetElementsOfType<DoorFrame>().FirstOrDefault() : null);
			if ((firstOrDefault != null && !firstOrDefault.Enabled))
			{
				widthEnlargement = 0;
			}

			// Create external rectangle
			var outerLayer = new Area(innerLayer);
			// The side strips are as tall as the box plus the enlargement, so they fill the top
			// corners. For example, with a box at 0,0 of 800 by 2000, an enlargement of 10 and
			// both sides set, the outer layer spans X -10 to 810 and Y 0 to 2010.
			if ((LeafEnlargement & LeafEnlargement.Left) == LeafEnlargement.Left)
			{
				outerLayer.Add(new Rectangle2D(BoundingBox.MinX - widthEnlargement, BoundingBox.MinY,
											  widthEnlargement, BoundingBox.Height + widthEnlargement));
			}

			if ((LeafEnlargement & LeafEnlargement.Right) == LeafEnlargement.Right)
			{
				outerLayer.Add(new Rectangle2D(BoundingBox.MaxX, BoundingBox.MinY,
											  widthEnlargement, BoundingBox.Height + widthEnlargement));
			}
			outerLayer.Add(new Rectangle2D(BoundingBox.MinX, BoundingBox.MaxY,
										  BoundingBox.Width, widthEnlargement));

			// The front slab gets a U-mirrored mapping (negative width), and the back slab gets
			// the plain one.
			var invertedTexMt = AffineTransform.BuildUVTransform(BoundingBox.X, BoundingBox.Y,
																-BoundingBox.Width, BoundingBox.Height);
			var texMt = AffineTransform.BuildUVTransform(BoundingBox.X, BoundingBox.Y,
														 BoundingBox.Width, BoundingBox.Height);

					// Define the layers, to be extruded
			var firstLayer = ParentAperture.OpeningDirection == OpeningDirections.Inside ? outerLayer : innerLayer;
			var secondLayer = ParentAperture.OpeningDirection == OpeningDirections.Inside ? innerLayer : outerLayer;

			// Define thickness for each layer
			var firstLayerThickness = ParentAperture.OpeningDirection == OpeningDirections.Inside ? 
																OuterThickness : InnerThickness;
			var secondLayerThickness = ParentAperture.OpeningDirection == OpeningDirections.Inside ? 
																InnerThickness : OuterThickness;



			// Opening Inside puts the outer layer, with OuterThickness, first; any other direction
			// puts the inner layer first. The first slab is extruded from the working plane. The
			// plane, a clone so BasePlane is untouched, is then moved back by the second thickness
			// before the second extrusion.
			var frontSurface = BaseTool3D.ExtrudeWithCaps(workingPlane, firstLayer, 0, firstLayerThickness);
			frontSurface.AddTexCoords(workingPlane, invertedTexMt);
			workingPlane.BasePoint -= workingPlane.Normal * secondLayerThickness;

			var backSurface = BaseTool3D.ExtrudeWithCaps(workingPlane, secondLayer, 0, secondLayerThickness);
			backSurface.AddTexCoords(workingPlane, texMt);

			// Set from the inner layer, which is never enlarged.
			m_innerWidth = innerLayer.GetBounds().Width;
			var result = IndexedFaceSet.JoinGeometries(frontSurface, backSurface);
			// When texture mapping info is set, box mapping is applied to the joined mesh after
			// the per-slab coordinates.
			if (TextureMappingInfo != null)
			{
				TextureCoordinateBuilder.ApplyBoxMapping(result, TextureMappingInfo);
			}
			return result;
		}

		private Plane CalculateWorkingPlane()
		{
			if ((BasePlane == null))
			{
				return null;
			}

			var workingPlane = BasePlane.Clone();

			// The extra lift is InnerThickness for a DinDoor and m_additionalMoveFromParent
			// otherwise; with no base plane the method has already returned null.
			var additionalLift = 0d;
			if (ParentAperture is DinDoor)
			{
				additionalLift = InnerThickness;
			}
			else
			{
				additionalLift = m_additionalMoveFromParent;
			}



			// A hidden door is lifted further by the tile thickness of the wall's back face or,
			// for a mural, of the first face that holds this aperture as its back half.
			if (HiddenDoor)
			{
				if(ParentAperture.Owner is Wall)
				{
					var wall = ParentAperture.Owner as Wall;
					additionalLift += wall.BackFace.Surface.FillRegionTilesThickness;
				}
				else if(ParentAperture.Owner is Mural)
				{
					var mural = ParentAperture.Owner as Mural;
					foreach (var face in mural.Faces)
					{
						bool foundFace = false;
						foreach (var aperture in face.HalfsApertures)
						{
							if (aperture.Aperture == ParentAperture && aperture.IsBackHalf)
							{
								additionalLift += face.Surface.FillRegionTilesThickness;
								foundFace = true;
								break;
							}
						}
						if(foundFace)
						{
							break;
						}
					}
				}
			}

			// Example: with an aperture thickness of 200, no extra lift and opening Inside, the
			// plane moves 100 along its normal. Opening Outside moves it 100 against the normal,
			// and any other direction leaves it on the base plane.
			var lift = ParentAperture.Thickness / 2 + additionalLift;
			if (ParentAperture.OpeningDirection == OpeningDirections.Inside)
			{
				workingPlane.BasePoint += workingPlane.Normal * lift;
			}
			else if (ParentAperture.OpeningDirection == OpeningDirections.Outside)
			{
				workingPlane.BasePoint -= workingPlane.Normal * lift;
			}

			return workingPlane;
		}

		public override Plane GetChildBasePlane(ApertureElement element)
		{
			// Door windows sit on a plane that separates the outer and the inner part of the leaf
			if ((element as DoorWindow) != null)
			{
				var doorWindowBasePlane = CalculateWorkingPlane();
				// Example: with InnerThickness 40, OuterThickness 20 and opening Inside, the plane
				// moves 20 against the normal; opening Outside flips the sign.
				double heightDif = InnerThickness - OuterThickness; // realtive to working plane (smaller => closer to the outside surface)
				if (ParentAperture.OpeningDirection == OpeningDirections.Outside)
				{
					heightDif *= -1;
				}

				doorWindowBasePlane.BasePoint -= doorWindowBasePlane.Normal * heightDif;
				return doorWindowBasePlane;
			}
			else if ((element as Hinges) != null)
			{
				// Hinges use the base plane itself, lifted by InnerThickness along the normal
				// (against it when opening Outside) only for a DinDoor.
				var hingeBasePlane = BasePlane.Clone();
				if (ParentAperture is DinDoors.DinDoor)
				{
					var lift = new Vector3D(hingeBasePlane.Normal);
					if (ParentAperture.OpeningDirection == OpeningDirections.Outside)
					{
						lift *= -1;
					}

					hingeBasePlane.BasePoint = hingeBasePlane.BasePoint + lift * InnerThickness;
				}
				return hingeBasePlane;
			}

			if ((element as DoorHandle) != null)
			{
				return CalculateWorkingPlane();
			}

			// Elements that are not windows, hinges or handles throw.
			throw new NotImplementedException("Doorleaf::GetChildBasePlane() is not implemented for specified element");
		}

		public override RectangularShape GetChildBBox(ApertureElement element)
		{
			if ((element as Hinges) != null)
			{
				// Hinges get the box widened by the stored WidthEnlargement on each side, not by
				// the value CreateDoorleaf may set to zero. For example, X 0 and width 800 with an
				// enlargement of 10 give X -10 and width 820.
				var bbox = BoundingBox.Clone();
				bbox.X = bbox.X - WidthEnlargement;
				bbox.Width = bbox.Width + 2 * WidthEnlargement;
				return bbox;
			}

			if ((element as DoorHandle) != null)
			{
				// Handles and windows get a clone, so changing it does not move the leaf.
				return BoundingBox.Clone();
			}

			if ((element as DoorWindow) != null)
			{
				return BoundingBox.Clone();
			}

			throw new NotImplementedException("Doorleaf::GetChildBBox() is not implemented for specified element");
		}

		/// <summary>
		/// Stores the rectangle by reference, so later InnerWidth changes also alter the caller's
		/// instance.
		/// </summary>
		public void SetBoundingBox(Rectangle2D bbox)
		{
			if ((bbox == null))
			{
				throw new ArgumentNullException("bbox");
			}

			BoundingBox = bbox;
		}

		public void SetBasePlane(Plane plane)
		{
			if ((plane == null))
			{
				throw new ArgumentNullException("plane");
			}

			BasePlane = plane;
		}

		protected override Material[] GetElementMaterials()
		{
			return new Material[] {Material};
		}

		#region ISerializable Members

		public Doorleaf(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			BasePlane = (Plane) info.GetValue("BasePlane", typeof (Plane));
			BoundingBox = (Rectangle2D) info.GetValue("BoundingBox", typeof (Rectangle2D));
			InnerThickness = info.GetDouble("InnerThickness");
			OuterThickness = info.GetDouble("OuterThickness");
			Material = (Material) info.GetValue("Material", typeof (Material));
			WidthEnlargement = info.GetDouble("WidthEnlargement");

			var infoEx = new SerializationInfoEx(info);
			// A positive legacy Transparency entry on a 0–255 scale becomes material transparency;
			// for example, 51 gives 1 - 51/255 = 0.8. A material must be present in that case.
			var transparency = infoEx.GetValue("Transparency", -1);
			if (transparency > 0) {
				Material.Transparency = 1 - (float)transparency/255;
			}

			// Without this entry, LeafEnlargement keeps the enum's default value rather than the
			// Left|Right that the main constructor sets.
			if (infoEx.ContainsEntry("LeafEnlargement")) {
				LeafEnlargement = (LeafEnlargement)info.GetValue("LeafEnlargement", typeof(LeafEnlargement));
			}
			
			// Missing entries fall back to 0 and false.
			m_additionalMoveFromParent = infoEx.GetValue("m_additionalMoveFromParent",0d);
			HiddenDoor = infoEx.GetValue("HiddenDoor", false);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);

			info.AddValue("BasePlane", BasePlane);
			info.AddValue("BoundingBox", BoundingBox);
			info.AddValue("InnerThickness", InnerThickness);
			info.AddValue("OuterThickness", OuterThickness);
			info.AddValue("Material", Material);
			info.AddValue("WidthEnlargement", WidthEnlargement);
			info.AddValue("m_additionalMoveFromParent", m_additionalMoveFromParent);
			info.AddValue("LeafEnlargement", LeafEnlargement);
			info.AddValue("HiddenDoor", HiddenDoor);
		}

		#endregion

		#region IDeepCloneable

		protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			return new Doorleaf(this, mapDict);
		}

		/// <summary>
		/// Unlike Copy, the plane and box are cloned, so the clone does not share them with the
		/// source.
		/// </summary>
		private Doorleaf(Doorleaf s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
			: base(s, mapDict)
		{
			Material = (s.Material != null) ? s.Material.Copy() : null;
            BasePlane = (s.BasePlane != null) ? s.BasePlane.Clone() : null;
            BoundingBox = (s.BoundingBox != null) ? s.BoundingBox.Clone() : null;
            InnerThickness = s.InnerThickness;
            OuterThickness = s.OuterThickness;
            WidthEnlargement = s.WidthEnlargement;
			m_additionalMoveFromParent = s.m_additionalMoveFromParent;
			LeafEnlargement = s.LeafEnlargement;
			HiddenDoor = s.HiddenDoor;
		}

		#endregion
	}
}
