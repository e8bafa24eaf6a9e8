using System.Collections.Generic;
using DralaVan;
using Priteza.Datamodel;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.ElevationMarks;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Output;
using Priteza.Datamodel.Regions;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Framework.Command;
using Priteza.Framework.DraftElements;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI.Auxiliary;

namespace ApertureCommands
{
    /// <summary>
    /// Shows or hides a set of elevation marks. It keeps the selection and current element so that
    /// undo can restore them.
    /// </summary>
    internal class SetElevationMarksVisibilityCommand : DocumentCommand
    {
        /// <summary>
        /// Elevation marks to edit
        /// </summary>
        private List<ElevationMark> elevationMarks;

        /// <summary>
        /// Elevation marks to reselect
        /// </summary>
        private List<ElevationMark> outputMenuElevation;

        /// <summary>
        /// Current draft element to restore
        /// </summary>
        private DraftElement currentElement;

        /// <summary>
        /// New visibility
        /// </summary>
        private readonly bool visiblity;

        /// <summary>
        /// Creates command.
        /// </summary>
        /// <param name="name">Command name</param>
        /// <param name="elevationMarks">Menu elevation to edit</param>
        /// <param name="outputMenuElevation">OutputMenuElevation to edit</param>
        /// <param name="visiblity">New visibility</param>
        public SetElevationMarksVisibilityCommand(string name, List<ElevationMark> elevationMarks, List<ElevationMark> outputMenuElevation, DraftElement currentElement, bool visiblity)
        {
            this.Description = name;
            this.elevationMarks = elevationMarks;
            this.outputMenuElevation = outputMenuElevation;
            this.visiblity = visiblity;
            this.currentElement = currentElement;
        }

        /// <summary>
        /// Executes command.
        /// </summary>
        /// <param name="document">Document whose elevation marks change</param>
        public override Command Execute(Document document)
        {
            // A null or empty list does nothing. Every later step, including the invalidation
            // through elevationMarks[0], needs at least one mark.
            if (elevationMarks == null || elevationMarks.Count == 0)
            {
                return Command.DoNothing;
            }

            // On hide, remember the current element before deselecting, so that a later show can
            // restore it.
            if (!visiblity)
            {
                currentElement = document.CurrentDraftElement;
                if (outputMenuElevation != null)
                {
                    // we need to deselect these elements in case of a hide operation
                    outputMenuElevation.ForEach(e => document.DraftElements.Deselect(e));
                }
            }

            // Visibility is set only after a hide has deselected the marks, so hidden marks do not
            // stay selected.
            elevationMarks.ForEach(e => e.Visible = visiblity);

            // On show, the selection is replaced by exactly the marks in outputMenuElevation, and
            // the remembered current element comes back.
            if (visiblity)
            {
                if (outputMenuElevation != null)
                {
                    document.DraftElements.DeselectAll();

                    outputMenuElevation.ForEach(e => document.DraftElements.Select(e));
                }

                document.CurrentDraftElement = currentElement;
            }

            // Invalidating the first mark is taken to refresh the drawing and output for the whole
            // set.
            ChangeManager.Invalidate(elevationMarks[0],
                ChangeAspect.Draw | ChangeAspect.OutputCalculation);

            // Undo passes the same lists and the current element with the visibility flipped, so
            // hide and show undo each other.
            return new SetElevationMarksVisibilityCommand(this.Description, elevationMarks, outputMenuElevation, currentElement, !this.visiblity);
        }
    }
}
