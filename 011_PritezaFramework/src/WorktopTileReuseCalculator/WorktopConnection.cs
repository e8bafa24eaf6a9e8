/*
 * Holds one worktop connection: a worktop's 2D and 3D line lists, an integer and a connection
 * segment, all taken as given in the constructor; the lists are kept by reference, so later
 * changes made by their owner show here.
 */
using Priteza.Geom2D;
using Priteza.Geom3D;
using System.Collections.Generic;

namespace Priteza.Framework.WorktopTileReuseCalculator
{
    internal class WorktopConnection
    {
        public WorktopConnection(List<StreightLine2D> worktopLines, int worktopConnectionLine3D, List<StreightLine3D> worktopLines3D, Segment2D worktopConnectionLine)
        {
            WorktopLines2D = worktopLines;
            WorktopConnectionLine3D = worktopConnectionLine3D;
            WorktopLines3D = worktopLines3D;
            WorktopConnectionLine = worktopConnectionLine;
        }
        public int WorktopConnectionLine3D { get; private set; }
        public List<StreightLine2D> WorktopLines2D { get; private set; }
        public List<StreightLine3D> WorktopLines3D { get; private set; }
        public Segment2D WorktopConnectionLine { get; set; }
    }
}
