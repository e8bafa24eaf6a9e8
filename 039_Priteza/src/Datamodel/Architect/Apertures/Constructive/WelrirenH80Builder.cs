/*
 * Assembles the constructive parts of an H80 aperture. It takes the aperture's shape bounds and a
 * copy of its base plane, stores that plane with SetPlane, and then runs a fixed chain of
 * creators: frame, seals, window frame, glass, handle and two metal covers. Each creator's
 * non-null result is appended to the list in the order it runs. Frame, window frame and seals come
 * from base-class helpers fed with fixed per-profile constants. Glass and the covers are
 * constructed here. Most creators are virtual, so a derived builder can replace a single part
 * without rewriting the sequence.
 */
using System;
using System.Collections.Generic;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Datamodel.Materials;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Datamodel.Architect.Apertures.Constructive.Elements;

namespace Priteza.Datamodel.Architect.Apertures.Constructive
{
	[Serializable]
	public abstract partial class WelrirenH80Builder : ApertureBuilder
	{
		protected WelrirenH80Builder()
			: base()
		{
		}

		/// <summary>
		/// Rebuilds the whole list on every call. Any creator that returns null just leaves its
		/// part out, so the list can be partial but never contains null entries.
		/// </summary>
		public override IEnumerable<ConstructiveElement> InitializeElements()
		{
			List<ConstructiveElement> elements = new List<ConstructiveElement>();

			// The bounds are read once and passed to every creator that takes a rectangle, so all
			// parts measure from the same box.
			Rectangle2D boundingBox = Aperture.Shape.GetBounds();
			Plane plane = CalculateWorkingPlane();
			// The plane is stored before the null check and before any creator runs, because the
			// creators read the Plane property rather than this local.
			SetPlane(plane);

			// Without a working plane nothing can be placed, so an empty list is returned.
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

			var windowRubberOutsideGlass = CreateGlassRubberOutside(boundingBox);
			if (windowRubberOutsideGlass != null)
				elements.AddRange(windowRubberOutsideGlass);

			var internalRubber = CreateInternalRubber(boundingBox);
			if (internalRubber != null)
				elements.AddRange(internalRubber);

			// Glass, handle and covers are single elements and are appended with Add instead of
			// AddRange.
			ConstructiveElement glassElement = CreateGlass();
			if (glassElement != null)
				elements.Add(glassElement);

			ConstructiveElement handleElement = CreateHandle();
			if (handleElement != null)
				elements.Add(handleElement);

			HorizontalProfileElement profileCover = CreateWindowProtectiveCover(boundingBox);
			if (profileCover != null)
				elements.Add(profileCover);

			HorizontalProfileElement profileCoverNext = CreateFrameProtectiveCover(boundingBox);
			if (profileCoverNext != null)
				elements.Add(profileCoverNext);
				
			return elements;
		}
		
		/// <summary>
		/// Hands out the shared lazily created WelrirenMaterials instances, so every H80 builder
		/// receives the same material objects.
		/// </summary>
		protected override void GetBaseMaterials(out Material innerFrame, out Material outerFrame, out Material glass)
		{
			innerFrame = WelrirenMaterials.H80_InnerFrame;
			outerFrame = WelrirenMaterials.H80_OuterFrame;
			glass = WelrirenMaterials.Glass;
		}

		/// <summary>
		/// Each seal creator fetches its material and passes the aperture, the working plane, the
		/// bounds, three constants, a profile and a flag to the base CreateRubber. Only the
		/// constants, profile, material and flag differ between seals.
		/// </summary>
		protected virtual IEnumerable<ConstructiveElement> CreateWindowRubberInside(Rectangle2D bbox)
		{
			Material material = MaterialManager.GetAssociativeMaterial(MaterialAssociation.PlasticBlack);
			var plein = CreateRubber(Aperture, Plane, bbox, 5.328, 40.092, 39.905, WelrirenProfiles.H80WindowRubberMiddle, material, true);
			return plein;
		}

		/// <summary>
		/// Virtual so a derived builder can change the glazing. The element gets the shared glass
		/// material and is flagged transformable before it is returned.
		/// </summary>
		protected virtual ConstructiveElement CreateGlass()
		{
			var plane = Plane.Clone().Shift(11.854);
			var rectangle = Aperture.Shape.GetBounds().Reduce(107.994);

			var element = new GlassElement(Aperture, null, WelrirenMaterials.Glass, 18, 2, 3);
			element.SetIsTransformable(true);
			return element;
		}

		/// <summary>
		/// Not virtual, so every H80 builder places its parts in the aperture's own base plane.
		/// </summary>
		Plane CalculateWorkingPlane()
		{
			return Aperture.BasePlane.Clone();
		}

		/// <summary>
		/// This seal is the only one in this class that passes false as its final flag.
		/// </summary>
		protected virtual IEnumerable<ConstructiveElement> CreateFrameRubberOuter(Rectangle2D bbox)
		{
			Material material = MaterialManager.GetAssociativeMaterial(MaterialAssociation.PlasticBlack);
			var plein = CreateRubber(Aperture, Plane, bbox, 5.71, -22.16, 69.004, WelrirenProfiles.H80FrameRubberOuter, material, false);
			return plein;
		}

		protected virtual IEnumerable<ConstructiveElement> CreateWindowRubberMiddle(Rectangle2D bbox)
		{
			Material material = MaterialManager.GetAssociativeMaterial(MaterialAssociation.PlasticBlack);
			var plein = CreateRubber(Aperture, Plane, bbox, 5.328, 5.835, 61.61, WelrirenProfiles.H80WindowRubberMiddle, material, true);
			return plein;
		}

		protected virtual IEnumerable<ConstructiveElement> CreateGlassRubberInside(Plane plane, Rectangle2D bbox)
		{
			Material material = MaterialManager.GetAssociativeMaterial(MaterialAssociation.PlasticBlack);
			var plein = CreateRubber(Aperture, Plane, bbox, 4.995, 24.057, 119.66, WelrirenProfiles.H80GlassRubberInside, material, true);
			return plein;
		}

		protected virtual IEnumerable<ConstructiveElement> CreateGlassRubberOutside(Rectangle2D bbox)
		{
			Material material = MaterialManager.GetAssociativeMaterial(MaterialAssociation.PlasticBlack);
			var plein = CreateRubber(Aperture, Plane, bbox, 4.995, -5.127, 119.66, WelrirenProfiles.H80GlassRubberOutside, material, true);
			return plein;
		}

		/// <summary>
		/// The internal seal uses gray plastic, while every other seal here uses black.
		/// </summary>
		protected virtual IEnumerable<ConstructiveElement> CreateInternalRubber(Rectangle2D bbox)
		{
			Material material = MaterialManager.GetAssociativeMaterial(MaterialAssociation.PlasticGray);
			var plein = CreateRubber(Aperture, Plane, bbox, 15.188, 4.486, 111.149, WelrirenProfiles.H80InternalRubber, material, true);
			return plein;
		}

		/// <summary>
		/// Not virtual. It forwards to the base overload with fixed H80 dimensions and the
		/// builder's InnerMaterial and OuterMaterial pair.
		/// </summary>
		protected IEnumerable<ConstructiveElement> CreateWindowFrame(Rectangle2D bbox)
		{
			var plein = CreateWindowFrame(Aperture, Plane, bbox, 80, 80, 40.904, 19.121, WelrirenProfiles.H80WindowFrame, InnerMaterial, OuterMaterial);
			return plein;
		}

		/// <summary>
		/// Builds a plane at the working plane's base point from its normal and X axis. The cover
		/// is then sized from the aperture: with a width of 1200 and bounds starting at MinY 0, the
		/// length argument becomes 970 and the offset 124.
		/// </summary>
		protected virtual HorizontalProfileElement CreateWindowProtectiveCover(Rectangle2D bbox)
		{
			Plane localPlane = new Plane(Plane.BasePoint, Plane.Normal, Plane.OrtX);

			Rectangle2D rectangle = Aperture.Shape.GetBounds();
		    var Element = new HorizontalProfileElement(Aperture, null, localPlane, WelrirenProfiles.H80WindowMetalCover,
			Aperture.Width - 230, rectangle.MinY + 124, 26, WelrirenMaterials.ProtectiveCoverMaterial);

			Element.SetIsTransformable(true);

            return Element;
		}

		/// <summary>
		/// Same construction as the window cover but with its own profile and constants. For
		/// example, a width of 1200 gives a length argument of 1050, and MinY 0 gives an offset of
		/// 84.
		/// </summary>
		protected virtual HorizontalProfileElement CreateFrameProtectiveCover(Rectangle2D bbox)
		{

			Plane localPlane = new Plane(Plane.BasePoint, Plane.Normal, Plane.OrtX);

			Rectangle2D rectangle = Aperture.Shape.GetBounds();

			var element = new HorizontalProfileElement(Aperture, null, localPlane, WelrirenProfiles.H80FrameMetalCover, Aperture.Width - 150, rectangle.MinY + 84, 47, WelrirenMaterials.ProtectiveCoverMaterial);
			return element;
		}

		public override void UpdateElements()
		{
		}

		/// <summary>
		/// The serialisation constructor and GetObjectData only defer to the base, so all persisted
		/// state is handled there.
		/// </summary>
		protected WelrirenH80Builder(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			base.GetObjectData(info, context);
		}
	}

}
