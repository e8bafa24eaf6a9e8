/*
 * Applies an edited light construction to one half of an aperture, and a clone of it to the
 * opposite half if there is one. It then moves and resizes the aperture to match. Before
 * overwriting anything, it snapshots the half's current outline, plus a clone for the opposite
 * half, and returns these in a MoveHalfApertureCommand as the inverse. A FreeHollow tied to a room
 * object also has that object removed and a water fill added, and all steps go into one cumulative
 * undo.
 */
using Priteza.Framework.Command;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Common;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace ApertureCommands
{
	internal class ApplyLightConstructionCommand : ApertureCommand
	{
		private LightConstruction construction;

		private HalfAperture half;

		public ApplyLightConstructionCommand(string desctription, HalfAperture hal, LightConstruction lc)
			: base(desctription)
		{
			this.construction = lc;
			this.half = hal;
		}

		protected override Command DoCommand()
		{
			HalfAperture halfAperture = this.half;
			Aperture aperture = this.half?.Aperture;
			// A null half, or a half with no aperture, leaves the model untouched.
			if (aperture == null)
			{
				return Command.DoNothing;
			}
			HalfAperture oppositeHalf = halfAperture.GetOppositeHalf();
			LightConstruction lightConstruction = LightConstruction.From(new Priteza.Framework.UI.Auxiliary.ApertureOnFloor(aperture));
			Rectangle2D bounds = aperture.CurrentHalf.Shape.GetBounds();
			// The snapshot's faces are rebuilt from the current half's sides with their indices.
			// They are then shifted so that the bounds corner sits at the origin, so bounds at X
			// 120, Y 40 shift by (-120, -40).
			lightConstruction.Faces.Clear();
			for (int i = 0; i < aperture.CurrentHalf.Sides.Count; i++)
			{
				lightConstruction.Faces.Add(new LightFace(aperture.CurrentHalf.Sides[i], i));
			}
			lightConstruction.ShiftFaces(new Priteza.Geom2D.Vector2D(0.0 - bounds.X, 0.0 - bounds.Y));
			LightConstruction lightConstruction2 = null;
			if (oppositeHalf != null)
			{
				// The opposite half gets its own clone of the snapshot, taken before the faces are
				// reattached.
				lightConstruction2 = LightApertureCommand.CloneWithoutOriginalIndex(lightConstruction);
			}
			LightApertureCommand.ReattachFaces(halfAperture, this.construction);
			if (oppositeHalf != null)
			{
				LightConstruction lc = LightApertureCommand.CloneWithoutOriginalIndex(this.construction);
				LightApertureCommand.ReattachFaces(oppositeHalf, lc);
			}

			// Only apertures owned by a room floor add the construction's origin to the back-half
			// offset.
			Priteza.Geom2D.Vector2D vector2D = ((aperture.Owner is RoomFloor) ? new Priteza.Geom2D.Vector2D(this.construction.Origin.X, this.construction.Origin.Y) : Priteza.Geom2D.Vector2D.Zero);
			AffineTransform affineTransform;
			if (halfAperture.IsFrontHalf)
			{
				// The front half is measured from the other side of the face, so its distance is
				// the face width minus the opening's location and width.
				affineTransform = AffineTransform.GetTranslateInstance(halfAperture.Face.Construction.Width - this.construction.Location.X - this.construction.Width, this.construction.Location.Y);
			}
			else
			{
				if (!halfAperture.IsBackHalf)
				{
					// A half that is neither front nor back is rejected.
					throw new System.NotImplementedException();
				}
				affineTransform = AffineTransform.GetTranslateInstance(this.construction.Location.X + vector2D.X, this.construction.Location.Y + vector2D.Y);
			}
			aperture.Transform(affineTransform, true);
			aperture._SetWidth(this.construction.Width);
			aperture._SetHeight(this.construction.Thickness);
			// Distance and MountingHeight are taken straight from the offsets of the translation
			// chosen above.
			aperture._SetDistance(affineTransform.OffsetX);
			aperture._SetMountingHeight(affineTransform.OffsetY);
			ChangeManager.Invalidate(aperture, ChangeAspect.ELEVATIONS);
			RoomObject roomObject = ToRoomObject(aperture);
			if (roomObject != null && aperture is FreeHollow)
			{
				UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand(this);
				// The aperture is updated before the room object is removed. The water fill uses
				// the removed object's global mounting height and ID, and the half-move undo is
				// added last.
				aperture.Update();
				undoCumulativeCommand.Add(new RemoveRoomObjectCommand(roomObject).InvokeWithUndo(true));
				undoCumulativeCommand.Add(new WaterFillCommand((FreeHollow)aperture, roomObject.GlobalMountingHeight, roomObject.ID).InvokeWithUndo(true));
				undoCumulativeCommand.Add(new MoveHalfApertureCommand(this, halfAperture, lightConstruction, oppositeHalf, lightConstruction2));
				return undoCumulativeCommand;
			}
			return new MoveHalfApertureCommand(this, halfAperture, lightConstruction, oppositeHalf, lightConstruction2);
		}
	}
}
