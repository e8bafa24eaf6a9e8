/*
 * Sets the current mural's width, thickness, distances, height, angle and global mounting height
 * from a transform, and returns an undo that applies the previous values the same way. The old
 * values are read through an XYTransformable view of the mural plus its global mounting height.
 * Commands built through the public constructor refresh the mural and move connected elements. The
 * undo instance is created with refresh turned off, so undoing does only the plain property reset.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace ApertureCommands
{
    /// <summary>
    /// Style Command
    /// </summary>
    public class RestoreDimensionsCommand : MuralCommandBase2
    {
        #region Private members

        private AbstractTransformable transformInfo;
        /// <summary>
        /// True for commands built by callers; the private constructor sets it to false for the
        /// undo.
        /// </summary>
        private bool doRefresh = true;

        #endregion

        #region Constructors

        /// <summary>
        /// Create new style command
        /// </summary>
        /// <param name="description">Command description</param>
        /// <param name="transformInfo">style template</param>
        public RestoreDimensionsCommand(string description, AbstractTransformable transformInfo) : base(description)
        {
            this.transformInfo = transformInfo;
        }
        
        /// <summary>
        /// Create new style command
        /// </summary>
        /// <param name="description">Command description</param>
        /// <param name="transformInfo">style template</param>
        /// <param name="doRefresh">refresh room object</param>
        private RestoreDimensionsCommand(string description, AbstractTransformable transformInfo, bool doRefresh) : base(description)
        {
            this.transformInfo = transformInfo;
            this.doRefresh = doRefresh;
        }
        #endregion

        #region UndoCommand implementation

        /// <summary>
        /// Execute the command. Called by Undo()/Do()/Redo()
        /// </summary>
        /// <returns>Undo command</returns>
        protected override Command DoCommand()
        {
            Mural mural = EffectiveRoom.CurrentMural;
            if (mural == null)
            {
                return DoNothing;
            }
            Transformed2DObject oldTransformInfo = new Transformed2DObject(new Area());
            XYTransformable xyInfo = new XYTransformable(mural, mural.Shape);
            // The snapshot is taken before any property is written, so it holds the state before
            // the change.
            oldTransformInfo.Set(xyInfo);
            oldTransformInfo.MountingHeight = mural.GlobalMountingHeight;
            
            mural.Width = transformInfo.Width;
            mural.Thickness = transformInfo.Thickness;
            // The transform's location X and Y become the mural's DistanceX and DistanceY.
            mural.DistanceX = transformInfo.Location.X;
            mural.DistanceY = transformInfo.Location.Y;
            mural.Height = transformInfo.Height;
            mural.Angle = transformInfo.Angle;
            mural.GlobalMountingHeight = transformInfo.MountingHeight;
            ChangeManager.Invalidate(mural, ChangeAspect.Size);
            
            UndoCumulativeCommand cmd = new UndoCumulativeCommand(this);

            // Only the refreshing run updates the mural and records a restoring move of its
            // connected elements in the undo.
            if (doRefresh)
            {
                mural.Update();
                cmd.Insert(CreateMoveConnectedElementsCommand(null, mural));
            }

            cmd.Insert(new RestoreDimensionsCommand("", oldTransformInfo, false));
            return cmd;
        }

        #endregion
    }
}
