/*
 * Applies a LightConstruction to a half-aperture. It first captures the half's current faces as a
 * LightConstruction for undo. It then reattaches the half to the new construction, and the
 * opposite half to a clone of it. Finally it moves and resizes the aperture to the construction's
 * location, width and thickness. The returned HalfApertureMoveCommand carries the captured states
 * and the computed offset.
 */
using System.Collections;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace ApertureCommands
{
	internal class LightApertureCommand : ApertureCommand
	{
		private LightConstruction lightConstruction;

		private ConstructionFace selectedFace;

		private HalfAperture selectedHalfAperture;

		public LightApertureCommand(string description, LightConstruction face)
			: base(description)
		{
			// Resets Angle on the object passed in, not on a copy made here.
			face.Angle = 0.0;
			lightConstruction = face;
		}

		internal LightApertureCommand(string description, LightConstruction face, ConstructionFace selFace, HalfAperture selAp)
			: this(description, face)
		{
			selectedFace = selFace;
			selectedHalfAperture = selAp;
		}

		protected override Command DoCommand()
		{
			// Falls back to the current selection and stores the choices, so running the command
			// again targets the same half and face.
			HalfAperture halfAperture = selectedHalfAperture ?? Get.CurHalfAperture;
			selectedHalfAperture = halfAperture;
			ConstructionFace constructionFace = selectedFace ?? Get.CurrentVisibleFace;
			selectedFace = constructionFace;
			if (halfAperture == null)
			{
				return Command.DoNothing;
			}
			Aperture aperture = halfAperture.Aperture;
			HalfAperture oppositeHalf = halfAperture.GetOppositeHalf();
			LightConstruction lightConstruction1 = LightConstruction.FromEx(ApertureOnFace.CreateApertureOnFace(halfAperture, constructionFace));
			LightConstruction lightConstruction2 = null;
			if (oppositeHalf != null)
			{
				// The opposite half gets its own clone of the captured state, with original
				// indices cleared.
				lightConstruction2 = CloneWithoutOriginalIndex(lightConstruction1);
			}
			ReattachFaces(halfAperture, lightConstruction);
			if (oppositeHalf != null)
			{
				LightConstruction face = CloneWithoutOriginalIndex(lightConstruction);
				ReattachFaces(oppositeHalf, face);
			}
			Point2D point = ApertureFitCommand2.ComputeOffset(constructionFace, halfAperture);
			AffineTransform affineTransform = new AffineTransform();
			if (halfAperture.IsFrontHalf)
			{
				// For a front half the X position is mirrored along the face. Example: face length
				// 400, width 100, Location.X 50 give 250. A half that is neither front nor back
				// keeps the identity transform.
				affineTransform = AffineTransform.GetTranslateInstance(halfAperture.Face.Length - lightConstruction.Width - lightConstruction.Location.X, lightConstruction.Location.Y - point.Y);
			}
			else if (halfAperture.IsBackHalf)
			{
				affineTransform = AffineTransform.GetTranslateInstance(lightConstruction.Location.X - point.X, lightConstruction.Location.Y - point.Y);
			}
			aperture.Transform(affineTransform, true);
			aperture._SetWidth(lightConstruction.Width);
			aperture._SetHeight(lightConstruction.Thickness);
			// Distance and mounting height are taken from the transform offsets, not from the
			// construction's location.
			aperture._SetDistance(affineTransform.OffsetX);
			aperture._SetMountingHeight(affineTransform.OffsetY);
			ChangeManager.Invalidate((object)aperture, ChangeAspect.All);
			return new HalfApertureMoveCommand(this, halfAperture, lightConstruction1, oppositeHalf, lightConstruction2, point);
		}

		/// <summary>
		/// Clones the construction and clears each face's original index. Used for the opposite
		/// half's undo state and for the construction applied to it.
		/// </summary>
		internal static LightConstruction CloneWithoutOriginalIndex(LightConstruction face)
		{
			LightConstruction lightConstruction = face.Clone();
			foreach (LightFace face2 in lightConstruction.Faces)
			{
				face2.ClearOriginalIndex();
			}
			return lightConstruction;
		}

		internal static void ReattachFaces(HalfAperture half, LightConstruction face)
		{
			// The faces are copied before SetTo changes half.Faces. Old faces that are no longer
			// attached afterwards can then still be found and invalidated.
			ArrayList arrayList = new ArrayList(half.Faces);
			foreach (ConstructionFace oldFace in arrayList)
			{
				oldFace.Surface.DisconnectAll(true);
			}
			face.SetTo(half, true, false, true);
			foreach (ConstructionFace constructionFace in arrayList)
			{
				if (!half.Faces.Contains(constructionFace))
				{
					ChangeManager.Invalidate((object)constructionFace, ChangeAspect.Geometry | ChangeAspect.Hierarchy);
				}
			}
		}
	}
}
