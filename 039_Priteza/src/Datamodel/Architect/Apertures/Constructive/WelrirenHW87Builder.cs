/*
 * Assembles the constructive parts of an HW87 aperture. It copies the aperture's base plane,
 * stores it with SetPlane, and then calls creators for frame, seals, window frame, glass, handle
 * and one frame cover. Each non-null result is appended in call order. In this sequence the
 * internal seal comes before the outer glass seal. Seals and frames are built by base-class
 * helpers from fixed profile constants. The frame materials come from WelrirenMaterials through
 * GetBaseMaterials.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect.Apertures.Constructive.Elements;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Datamodel.Materials;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.Apertures.Constructive
{
	[Serializable]
	public abstract partial class WelrirenHW87Builder : ApertureBuilder
	{
		protected WelrirenHW87Builder()
			: base()
		{
		}

		/// <summary>
		/// Rebuilds the list from scratch on each call. Creators that return null are skipped, so
		/// no null entries reach the result.
		/// </summary>
		public override IEnumerable<ConstructiveElement> InitializeElements()
		{
			List<ConstructiveElement> elements = new List<ConstructiveElement>();

			Rectangle2D boundingBox = Aperture.Shape.GetBounds();
			Plane plane = CalculateWorkingPlane();
			// The plane is stored before anything else because every creator below reads the Plane
			// property, not the local variable.
			SetPlane(plane);

			// A missing working plane leaves nothing to position, so the empty list is returned at
			// once.
			if (plane == null)
				return elements;

			var frame = CreateFrame(boundingBox);
			if (frame != null)
				elements.AddRange(frame);

			var FrameRubberOuter = CreateFrameRubberOuter(boundingBox);
			if (FrameRubberOuter != null)
				elements.AddRange(FrameRubberOuter);

			var windowFrame = CreateWindowFrame(boundingBox);
			if (windowFrame != null)
				elements.AddRange(windowFrame);

			var windowRubberMiddle = CreateWindowRubberMiddle(boundingBox);
			if (windowRubberMiddle != null)
				elements.AddRange(windowRubberMiddle);

			var windowRubberInside = CreateWindowRubberInside(boundingBox);
			if (windowRubberInside != null)
				elements.AddRange(windowRubberInside);

			var windowRubberInsideGlass = CreateGlassRubberInside(plane, boundingBox);
			if (windowRubberInsideGlass != null)
				elements.AddRange(windowRubberInsideGlass);

			// The internal seal is added before the outer glass seal, and the result list keeps
			// this order.
			var internalRubber = CreateInternalRubber(boundingBox);
			if (internalRubber != null)
				elements.AddRange(internalRubber);

			var windowRubberOutsideGlass = CreateGlassRubberOutside(boundingBox);
			if (windowRubberOutsideGlass != null)
				elements.AddRange(windowRubberOutsideGlass);

			GlassElement glassElement = CreateGlass();
			if (glassElement != null)
				elements.Add(glassElement);

			// The handle is typed here as HandleElement, so CreateHandle's result is added without
			// any conversion.
			HandleElement handleElement = CreateHandle();
			if (handleElement != null)
				elements.Add(handleElement);

			HorizontalProfileElement profileCover = CreateFrameProtectiveCover(boundingBox);
			if (profileCover != null)
				elements.Add(profileCover);

			return elements;
		}

		/// <summary>
		/// Supplies the shared lazy HW87 frame materials and the common glass. Every HW87 builder
		/// therefore works with the same material instances.
		/// </summary>
		protected override void GetBaseMaterials(out Material innerFrame, out Material outerFrame, out Material glass)
		{
			innerFrame = WelrirenMaterials.HW87_InnerFrame;
			outerFrame = WelrirenMaterials.HW87_OuterFrame;
			glass = WelrirenMaterials.Glass;
		}

		/// <summary>
		/// Each seal creator fetches a plastic material and hands the aperture, the working plane,
		/// the bounds, three constants, a profile and a flag to the base CreateRubber.
		/// </summary>
		protected virtual IEnumerable<ConstructiveElement> CreateWindowRubberInside(Rectangle2D bbox)
		{
			Material material = MaterialManager.GetAssociativeMaterial(MaterialAssociation.PlasticBlack);
			var plein = CreateRubber(Aperture, Plane, bbox, 7.012, 39.997, 39.738, WelrirenProfiles.HW87WindowRubberMiddle, material, true);
			return plein;
		}

		/// <summary>
		/// Private and non-virtual, so derived HW87 builders cannot replace the glazing. The
		/// element uses the shared glass material and is marked transformable.
		/// </summary>
		GlassElement CreateGlass()
		{
			var plane = Plane.Clone().Shift(11.944);
			var rectangle = Aperture.Shape.GetBounds().Reduce(107.99);

			var element = new GlassElement(Aperture, null, WelrirenMaterials.Glass, 24, 2, 3);
			element.SetIsTransformable(true);
			return element;
		}

		/// <summary>
		/// Not virtual: every HW87 builder works in the aperture's own base plane.
		/// </summary>
		Plane CalculateWorkingPlane()
		{
			return Aperture.BasePlane.Clone();
		}

		/// <summary>
		/// The outer frame seal is the only one here that passes false as its final flag.
		/// </summary>
		protected virtual IEnumerable<ConstructiveElement> CreateFrameRubberOuter(Rectangle2D bbox)
		{
			Material material = MaterialManager.GetAssociativeMaterial(MaterialAssociation.PlasticBlack);
			var plein = CreateRubber(Aperture, Plane, bbox, 6.198, -22.557, 69.097, WelrirenProfiles.HW87FrameRubberOuter, material, false);
			return plein;
		}

		protected virtual IEnumerable<ConstructiveElement> CreateWindowRubberMiddle(Rectangle2D bbox)
		{
			Material material = MaterialManager.GetAssociativeMaterial(MaterialAssociation.PlasticBlack);
			var plein = CreateRubber(Aperture, Plane, bbox, 6.136, 5.168, 61.969, WelrirenProfiles.HW87WindowRubberMiddle, material, true);
			return plein;
		}

		protected virtual IEnumerable<ConstructiveElement> CreateGlassRubberInside(Plane plane, Rectangle2D bbox)
		{
			Material material = MaterialManager.GetAssociativeMaterial(MaterialAssociation.PlasticBlack);
			var plein = CreateRubber(Aperture, Plane, bbox, 5.128, 23.913, 119.781, WelrirenProfiles.HW87GlassRubberInside, material, true);
			return plein;
		}

		protected virtual IEnumerable<ConstructiveElement> CreateGlassRubberOutside(Rectangle2D bbox)
		{
			Material material = MaterialManager.GetAssociativeMaterial(MaterialAssociation.PlasticBlack);
			var plein = CreateRubber(Aperture, Plane, bbox, 3.843, -4.114, 119.826, WelrirenProfiles.HW87GlassRubberOutside, material, true);
			return plein;
		}

		/// <summary>
		/// The internal seal uses gray plastic, while the other seals use black.
		/// </summary>
		protected virtual IEnumerable<ConstructiveElement> CreateInternalRubber(Rectangle2D bbox)
		{
			Material material = MaterialManager.GetAssociativeMaterial(MaterialAssociation.PlasticGray);
			var plein = CreateRubber(Aperture, Plane, bbox, 14.989, 4.24, 111.302, WelrirenProfiles.HW87InternalRubber, material, true);
			return plein;
		}

		/// <summary>
		/// Not virtual. It forwards to the base overload with fixed HW87 dimensions and the
		/// builder's inner and outer materials.
		/// </summary>
		protected IEnumerable<ConstructiveElement> CreateWindowFrame(Rectangle2D bbox)
		{
			var plein = CreateWindowFrame(Aperture, Plane, bbox, 80, 87, 40.996, 11, WelrirenProfiles.HW87WindowFrame, InnerMaterial, OuterMaterial);
			return plein;
		}

		/// <summary>
		/// Builds a plane at the working plane's base point from its normal and X axis. The cover
		/// is then sized from the aperture: a width of 1000 gives a length argument of 850, and
		/// bounds at MinY 10 give an offset of 94.
		/// </summary>
		protected virtual HorizontalProfileElement CreateFrameProtectiveCover(Rectangle2D bbox)
		{
			Plane localPlane = new Plane(Plane.BasePoint, Plane.Normal, Plane.OrtX);

			Rectangle2D rectangle = Aperture.Shape.GetBounds();

			var element = new HorizontalProfileElement(Aperture, null, localPlane, WelrirenProfiles.HW87FrameMetalCover, Aperture.Width - 150, rectangle.MinY + 84, 47, WelrirenMaterials.ProtectiveCoverMaterial);
			return element;
		}

		public override void UpdateElements()
		{
		}

		/// <summary>
		/// Construction from a serialisation stream and GetObjectData both defer to the base, which
		/// holds everything that is persisted.
		/// </summary>
		protected WelrirenHW87Builder(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			base.GetObjectData(info, context);
		}
	}
}
