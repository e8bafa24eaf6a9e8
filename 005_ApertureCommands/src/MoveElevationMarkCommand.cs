/*
 * Per-element command for one segment elevation mark, created with a move distance and the move
 * description.
 */
using DralaVan;
using Priteza.Datamodel;
using Priteza.Datamodel.DraftElements.ElevationMarks;
using Priteza.Framework.Command;
using Priteza.Datamodel.Document;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI.Auxiliary;

namespace ApertureCommands
{
    internal class MoveElevationMarkCommand : PerElementCommand<SegmentElevationMark>
    {
        /// <summary>
        /// Move distance
        /// </summary>
        private readonly double distance;

        /// <summary>
        /// Creates command.
        /// </summary>
        /// <param name="elevationMark">ElevationMark to move</param>
        /// <param name="distance">move distance</param>
        public MoveElevationMarkCommand(SegmentElevationMark elevationMark, double distance)
            : base(elevationMark)
        {
            this.Description = CommandsStrings.MOVE_ELEVATION_MARK;
            this.distance = distance;
        }

        /// <summary>
        /// Returns Command.DoNothing for the mark it is given.
        /// </summary>
        protected override Command CreateCommand(SegmentElevationMark elevationMark)
        {
            return Command.DoNothing;
        }
    }
} // end of namepsace
