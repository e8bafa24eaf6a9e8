using System.Collections.Generic;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Framework.Command;

namespace ApertureCommands
{
    /// <summary>
    /// Command for changing type of Edge Overlap
    /// </summary>
    public class ChangeEdgeTypeCommand : RoomCommand
    {
        /// <summary>
        /// selected edges to change
        /// </summary>
        private readonly List<Edge> EdgesList;

        /// <summary>
        /// constructor of ChangeEdgeTypeCommand
        /// </summary>
        /// <param name="edges">selected edges to change</param>
        public ChangeEdgeTypeCommand(List<Edge> edges)
        {
            Description = CommandsStrings.CHANGE_EDGE_TYPE;
            EdgesList = edges;
        }

        /// <summary>
        /// switches the overlap type of every selected edge
        /// </summary>
        public override Command BuildCommand(Room room)
        {
            var cumulativeCommand = new CumulativeCommand(Description);
            foreach (var edge in EdgesList)
            {
                // Edges whose overlap is not an EdgeOverlap are skipped, so they add no entry to
                // the combined undo.
                if (!(edge.Overlap is EdgeOverlap overlap))
                {
                    continue;
                }
                // Join and Clip swap with each other. Any other overlap type is left as it is,
                // with nothing added.
                switch (overlap.Type)
                {
                    case EdgeOverlapType.Join:
                        // Each inner command runs immediately, and its returned undo is collected,
                        // so undoing the combined command reverses every switch.
                        cumulativeCommand.Add(new ChangeEdgeTypeCommand2(edge, EdgeOverlapType.Clip).Run());
                        break;
                    case EdgeOverlapType.Clip:
                        cumulativeCommand.Add(new ChangeEdgeTypeCommand2(edge, EdgeOverlapType.Join).Run());
                        break;

                }
            }

            return cumulativeCommand;
        }
    }
}
