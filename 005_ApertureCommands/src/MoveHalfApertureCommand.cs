/*
 * Sets an aperture's position from one of its halves. Both halves are first reattached to their
 * constructions. A translation is then built from the half's location, applied to the whole
 * aperture, and its offsets become the aperture's distance and mounting height.
 */
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Common;
using Priteza.Framework.Command;
using Priteza.Datamodel.Architect;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Geom2D;

namespace ApertureCommands
{
    /// <summary>
    /// Undo команда для восстановления положения проема по его половинке
    /// </summary>
    internal class MoveHalfApertureCommand : UndoCommand
    {
        private HalfAperture half;
        private HalfAperture otherHalf;
        private LightConstruction construction;
        private LightConstruction otherConstruction;

        public MoveHalfApertureCommand(Command parent, HalfAperture half, LightConstruction construction, HalfAperture other, LightConstruction otherSide)
          : base(parent)
        {
            this.half = half;
            this.otherHalf = other;
            this.construction = construction;
            this.otherConstruction = otherSide;
        }

        protected override Command DoCommand()
        {
            LightApertureCommand.ReattachFaces(this.half, this.construction);
            if (this.otherHalf != null)
            {
                LightApertureCommand.ReattachFaces(this.otherHalf, this.otherConstruction);
            }
            Aperture aperture = this.half.Aperture;
            // This default transform is replaced in every branch that does not throw.
            Priteza.Geom2D.Shapes.AffineTransform affineTransform = new Priteza.Geom2D.Shapes.AffineTransform();
            if (this.half.IsFrontHalf)
            {
                // For a front half, X counts from the far end of the face: with face length 5,
                // width 1 and location X 1.5, the offset is 5 − 1 − 1.5 = 2.5. Y is the location's
                // Y unchanged.
                affineTransform = Priteza.Geom2D.Shapes.AffineTransform.GetTranslateInstance(this.half.Face.Length - this.half.Width - this.half.Location.X, this.half.Location.Y);
            }
            else if (this.half.IsBackHalf)
            {
                // For a back half, the offset is the construction's location as it stands.
                affineTransform = Priteza.Geom2D.Shapes.AffineTransform.GetTranslateInstance(this.construction.Location.X, this.construction.Location.Y);
            }
            else
            {
                // A half that is neither front nor back throws InvalidOperationException, and
                // nothing is moved, although the faces above are already reattached.
                throw new System.InvalidOperationException();
            }
            aperture.Transform(affineTransform, true);
            // Distance and mounting height take the translation's offsets directly.
            aperture._SetDistance(affineTransform.OffsetX);
            aperture._SetMountingHeight(affineTransform.OffsetY);
            ChangeManager.Invalidate(aperture, ChangeAspect.ManyToManyRelations);
            return base.DoCommand();
        }
    }
}
