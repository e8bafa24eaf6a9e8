/*
 * Applies an affine transform to the outline construction of the current free outlined mural and
 * rebuilds the mural's faces from the result. DoCommand disconnects all faces and saves the old
 * faces, outline and a LightConstruction snapshot. It then transforms the construction's shapes
 * and shifts them so their bounds start at the origin, moving the mural's location by the opposite
 * amount. Apertures listed by FacesHelper.GetAperturesToRemoveAfterTransformation are removed, and
 * a new outline construction is stored. The returned undo command groups these sub-commands with
 * an ApplyOutlinedConstructionCommand built from the saved state.
 */
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals.OutlinedConstruction;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Framework.UI.Tools.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;

namespace ApertureCommands
{
	public sealed class TransformOutlinedMuralCommand : MuralCommandBase2
	{
		private readonly OutlineConstruction constructionInside;
		private readonly AffineTransform aft;

		public TransformOutlinedMuralCommand(OutlineConstruction construction, AffineTransform aft) : base(CommandsStrings.TRANSFORM_OUTLINED_MURAL)
		{
			if (null == construction)
				throw new System.ArgumentNullException("construction");

			this.constructionInside = construction;
			this.aft = aft;
		}

		protected override Command DoCommand()
		{
			var mural = EffectiveRoom.CurrentMural as FreeOutlinedMural;

			foreach (var face in mural.Faces)
			{
				face.Surface.DisconnectAll(true);
			}

			// Old faces and the outline are captured before anything is rebuilt; the undo command
			// and the removed-face checks below rely on them.
			var facesInside = mural.Faces.GetAsCollection();
			var oldOutlinedConstruction = mural.OutlinedConstruction.Clone();

			constructionInside.Invalidate();

			var details = LightConstruction.From(mural);
			var documents = constructionInside.Clone();

			foreach (var document in documents.Faces)
			{
				var target = document.Shape as ShapePart;
				if (null != target)
					target.ApplyTransformation(aft);
			}

			// The combined face shape is copied, transformed as a whole, then split into separate
			// shapes.
			var temporaryShape2 = new GeneralPath(constructionInside.FacesShape);
			temporaryShape2.Transform(aft);

			var bounds = temporaryShape2.GetBounds();
			// For example, transformed bounds min (-30, 15) give translation (30, -15). The
			// location later moves by the negation, so local shapes shift while the world position
			// stays the same.
			var translation = new Vector2D(-bounds.MinX, -bounds.MinY);
			var inputs = ShapeTools.GetSeparatedShapes(temporaryShape2);
			var transform = AffineTransform.GetTranslateInstance(translation);

			foreach (var temporaryShape3 in inputs)
			{
				((ShapePart)temporaryShape3).ApplyTransformation(transform);
			}

			// Cubic curves are replaced by arc approximations before the new faces are built.
			inputs = ShapeTools.ApproximateCubicCurvesWithArcs(inputs);

			documents.Faces.Clear();
			foreach (var shape in inputs)
			{
				var document = new LightFace(shape);
				documents.Faces.Add(document);
			}

			// Zero faces are dropped before indices from the saved faces are applied and the faces
			// are written to the mural.
			documents.RemoveZeroFaces();

			FacesHelper.ApplyOriginalIndices(documents, facesInside);
			documents.SetTo(mural, false, false, true);

			var cmd = ConvertApertures(mural);

			var originalPosition = mural.Location2D;
			var newPosition = originalPosition - translation;

			mural.Location = new Priteza.Geom3D.Point3D(newPosition.X, newPosition.Y, mural.Location.Z);

			UpdateOutlinedConstruction(mural, translation);

			ChangeManager.Invalidate(mural, ChangeAspect.Register);

			// Saved faces that the mural no longer contains are reported as removed.
			foreach (var oldFace in facesInside)
			{
				if (!mural.Faces.Contains(oldFace))
				{
					ChangeManager.Invalidate(oldFace, ChangeAspect.Removed);
				}
			}

			// The undo holds, in insertion order, the connected-element moves for removed faces,
			// then the aperture removals, then the outline restore.
			CumulativeCommand result = new UndoCumulativeCommand(this);

			foreach (var face in facesInside)
			{
				if (!mural.Faces.Contains(face))
					result.Insert(CreateMoveConnectedElementsCommand(face, mural));
			}

			result.Insert(cmd);
			result.Insert(new ApplyOutlinedConstructionCommand(this, facesInside, details, oldOutlinedConstruction, mural));

			return result;
		}

		/// <summary>
		/// Each RemoveApertureCommand is executed at once, and its returned command is collected
		/// into one cumulative command.
		/// </summary>
		private static Command ConvertApertures(FreeOutlinedMural mural)
		{
			var facesToRemoveAperture = FacesHelper.GetAperturesToRemoveAfterTransformation(mural);
			var setMuralLockCommand = new CumulativeCommand("!");

			foreach (var aperture in facesToRemoveAperture)
			{
				setMuralLockCommand.Insert(new RemoveApertureCommand(aperture).Execute());
			}

			return setMuralLockCommand;
		}

		/// <summary>
		/// Applies aft and then the origin translation, the same order used for the faces, so the
		/// stored outline matches the faces in mural-local coordinates.
		/// </summary>
		private void UpdateOutlinedConstruction(FreeOutlinedMural mural, Vector2D translation)
		{
			var affineTransform = AffineTransform.GetTranslateInstance(translation);
			var construction = constructionInside.Clone();

			foreach (var temporaryFace in construction.Faces)
			{
				var target = temporaryFace.Shape as ShapePart;
				target.ApplyTransformation(aft);
				target.ApplyTransformation(affineTransform);
			}

			construction.Invalidate();

			mural.SetOutlineConstruction(construction.CreateOutlineConstruction());
		}
	}
}
