/*
 * Applies a construction template, and optionally a new connector, to the room's current mural,
 * and returns an undo that restores the previous construction, connector and connected elements.
 * DoCommand first disconnects every face surface of the mural and records its faces, connector and
 * construction. A corner mural is either resized in place or converted into a free mural before
 * the template is set. Afterwards, old faces the mural no longer owns are invalidated for
 * visibility, and each gets a move-connected-elements step in the returned UndoCumulativeCommand.
 */
using System.Collections.Generic;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Geom2D;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Murals;


namespace ApertureCommands
{
    /// <summary>
    /// Mural style command
    /// </summary>
    public class ConstructionTransformCommand : MuralCommandBase2
    {
        #region Private members
        /// <summary>
        /// Template that supplies the mural's width, thickness and mounting height; it is kept and
        /// reused on every DoCommand call.
        /// </summary>
        private readonly LightConstruction construction;
        /// <summary>
        /// Connector to attach. Null keeps the mural's current connector, and a corner mural that
        /// is converted to a free mural then gets no connector assigned here.
        /// </summary>
        private AbstractConnector connector;

        #endregion
        #region Constructors

        /// <summary>
        /// Create new style command
        /// </summary>
        /// <param name="description">Command description</param>
        /// <param name="muralTransformConstruction">construction template</param>
        /// <param name="connector">new connector (or null)</param>
        public ConstructionTransformCommand(string description, LightConstruction muralTransformConstruction, AbstractConnector connector): base(description)
        {
            construction = muralTransformConstruction;
            this.connector = connector;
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
            // Every face surface of the mural is disconnected before any change. The face list
            // taken next is later compared with the mural's new faces.
            foreach (ConstructionFace face in mural.Faces)
            {
                face.Surface.DisconnectAll(true);
            }
            List<ConstructionFace> allFaces = mural.Faces.GetAsCollection();
            AbstractConnector oldConnector = mural.Connector;
            // Snapshot of the current construction. Its mounting height is overwritten with the
            // global value, so the undo restores the global height the mural has now.
            LightConstruction oldConstruction =
                LightConstruction.From(mural);
            oldConstruction.MountingHeight = mural.GlobalMountingHeight;
            Command cumulative = null;
            if (mural is CornerMural)
            {
                if (connector != null && mural.Connector is CornerConnector)
                {
                    // A corner mural keeps its corner form only when the new connector sits at the
                    // origin, within a tolerance of 1. In that case only width and thickness come
                    // from the template; any other location converts it to a free mural.
                    if (connector.Location.ToPointXY().Equals(Point2D.Zero, 1) )
                    {
                        mural.Width = construction.Width;
                        mural.Thickness = construction.Thickness;
                    }
                    else
                    {
                        // The conversion's undo is kept in cumulative so it becomes part of the
                        // returned undo. The converted mural is read back from Get.CurMural before
                        // it takes the connector.
                        cumulative = new ConvertMuralToFreeCommand(CommandsStrings.CONVERT_INTO_FREE_MURAL, mural).InvokeWithUndo();
                        mural = Get.CurMural;
                        mural.Connector = connector;
                    }
                }
                else
                {
                    // Without a new connector, or when the corner mural is not on a corner
                    // connector, the corner mural is converted to a free mural.
                    cumulative = new ConvertMuralToFreeCommand(CommandsStrings.CONVERT_INTO_FREE_MURAL, mural).InvokeWithUndo();
                    mural = Get.CurMural;
                    if (connector != null)
                    {
                        mural.Connector = connector;
                    }
                }
            }
            else if (connector != null)
            {
                mural.Connector = connector;
            }
            // Geometry murals get the template without optimization; every other kind gets it with
            // optimization.
            bool doOptimize = !(mural is GeometryMural);

            // By now mural may be the converted free mural. A corner mural that reaches this test
            // is one that stayed corner and already took its width and thickness above.
            if (!(mural is CornerMural))
            {
                construction.SetTo(mural, doOptimize);
            }

            // The mounting height is applied globally in every branch, including the corner case
            // that skipped SetTo.
            mural.GlobalMountingHeight = construction.MountingHeight;
            EffectiveRoom.SetParentFaceAsCurrent(mural);


            if (mural is CounterTopMural ctm)
            {
                ctm.RefreshAllFaceToBevelAssignments(global::Priteza.Framework.Get.CurLevel.Walls);
            }
            ChangeManager.Invalidate(mural, ChangeAspect.Size);
            if (mural.Group != null)
            {
                mural.Group.SetupLocation();
                ChangeManager.Invalidate(mural.Group, ChangeAspect.Size);
            }
            // Faces from the snapshot that the mural no longer owns are invalidated for
            // visibility.
            foreach (ConstructionFace cf in allFaces)
            {
                if (! mural.Faces.Contains(cf))
                {
                    ChangeManager.Invalidate(cf, ChangeAspect.Visibility);
                }
            }
            // The undo bundles the conversion undo (if any), move steps for elements on dropped
            // faces and on the mural itself, and a construction reset with the old faces,
            // construction and connector.
            UndoCumulativeCommand cmd = new UndoCumulativeCommand(this);
            if (cumulative != null)
            {
                cmd.Add(cumulative);
            }
            foreach (ConstructionFace cf in allFaces)
            {
                if (!mural.Faces.Contains(cf))
                {
                    cmd.Insert(CreateMoveConnectedElementsCommand(cf, mural));
                }
            }
            cmd.Insert(CreateMoveConnectedElementsCommand(null, mural));
            cmd.Insert(new LightConstructionSetCommand(this, allFaces, oldConstruction, oldConnector));
            return cmd;
        }
        #endregion
    }
}
