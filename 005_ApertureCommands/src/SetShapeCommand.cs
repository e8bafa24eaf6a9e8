/*
 * Replaces the current mural's shape with a stored area and returns another SetShapeCommand
 * holding a clone of the previous shape, so undo and redo swap shapes the same way. Nothing
 * happens when there is no current mural.
 */
using Priteza.Datamodel.Architect;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D.Shapes;

namespace ApertureCommands
{
    /// <summary>
    /// Mural shape command
    /// </summary>
    public class SetShapeCommand : MuralCommandBase2
    {
        #region Private members

        /// <summary>
        /// Target outline, read and written through TargetShape.
        /// </summary>
        private Area shape;
        #endregion

        #region Constructors

        /// <summary>
        /// Create mural shape command
        /// </summary>
        /// <param name="description">description</param>
        /// <param name="area">new mural shape</param>
        public SetShapeCommand(string description, Area area) : base(description)
        {
            this.TargetShape = area;
        }
        #endregion

        #region UndoCommand implementation

        protected Area TargetShape
        {
            get => shape;
            set => shape = value;
        }

        /// <summary>
        /// Execute the command. Called by Undo()/Do()/Redo()
        /// </summary>
        /// <returns>Undo command</returns>
        protected override Command DoCommand()
        {
            var mural = EffectiveRoom.CurrentMural;
            if (mural == null)
            {
                return DoNothing;
            }

            // Set changes mural.Shape in place, so the old outline is cloned before it to keep it
            // for the undo.
            Area oldShape = mural.Shape.Clone();
            mural.Shape.Set(this.TargetShape);
            ChangeManager.Invalidate(mural, ChangeAspect.Size);
            return new SetShapeCommand(Description, oldShape);
        }
        #endregion
    }
}
