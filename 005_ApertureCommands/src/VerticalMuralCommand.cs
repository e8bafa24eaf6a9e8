using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI.Tools.Transform;


namespace ApertureCommands
{
    /// <summary>
    /// Mural style command
    /// </summary>
    public class VerticalMuralCommand : MuralCommandBase2
    {
        #region Private members
        private readonly LightConstruction style;
        #endregion
        #region Constructors

        /// <summary>
        /// Create new style command for vertical murals
        /// </summary>
        /// <param name="description">Command description</param>
        /// <param name="style">style template</param>
        public VerticalMuralCommand(string description, LightConstruction style): base(description)
        {
            this.style = style;
        }
        #endregion

        #region UndoCommand implementation

        /// <summary>
        /// Execute the command. Called by Undo()/Do()/Redo()
        /// </summary>
        /// <returns>Undo command</returns>
        protected override Command DoCommand()
        {
            // Only vertical murals are handled; any other current mural does nothing.
            VerticalMural mural = EffectiveRoom.CurrentMural as VerticalMural;
            if (mural == null)
            {
                return DoNothing;
            }

            ConstructionFace constFace = EffectiveRoom.CurrentVisibleFace;
            // Without a mural-on-face for the visible face the command stops before any face is
            // disconnected; the lookup needs the mural's connections to the face.
            MuralOnFace tmp = MuralOnFace.CreateMuralOnFace(mural, constFace);
            if (tmp == null)
            {
                return DoNothing;
            }

            // Faces are disconnected before the style change, and the old face list is kept for
            // the undo command.
            foreach (ConstructionFace face in mural.Faces)
            {
                face.Surface.DisconnectAll(true);
            }
            List<ConstructionFace> allFaces = mural.Faces.GetAsCollection();

            // The old construction is read from the face view so undo restores the settings seen
            // on this face.
            LightConstruction oldConstruction = LightConstruction.FromEx(tmp);
            // Unlike ConstructionTransformCommand, there is no corner conversion, group update or
            // link-height undo.
            style.SetTo(mural, true, true, true);
            ChangeManager.Invalidate(mural, ChangeAspect.Size);
            return new LightConstructionSetCommand(this, allFaces, oldConstruction);
        }
        #endregion
    }
}
