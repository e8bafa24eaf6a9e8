using System.Collections.Generic;
using System.Drawing;

using Priteza.Datamodel.Priteza.Geom3D.GUI;

namespace Priteza.Geom3D.Gui
{
    public class ColoredLines3DPrimitive : GuiPrimitive
    {
        /// <summary>
        /// Holds its own list, which callers fill; only the setter is private.
        /// </summary>
        public List<StreightLine3D> Lines { get; private set; }

        public Color Color { get; set; }

        public uint DashWidth { get; set; }

        /// <summary>
        /// If this is set to TRUE, then geometry will be always visible. False by default.
        /// </summary>
        public bool IsVisibleBehindObjectsInSpace { get; set; }

        /// <summary>
        /// If this is set to TRUE, then geometry will NOT resize it`s size when camera go
        /// away. Geometry will has the same size in any camera position.
        /// </summary>
        public bool IsUnboundProjectionMode { get; set; }

        public ColoredLines3DPrimitive()
        {
            Lines = new List<StreightLine3D>();
        }

        /// <summary>
        /// Line order counts, since each end point is folded in sequence with factor 23.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = 17;
            foreach (var line in Lines)
            {
                hash = hash * 23 + line.P1.GetHashCode();
                hash = hash * 23 + line.P2.GetHashCode();
            }
            hash = hash * 23 + Color.GetHashCode();
            hash = hash * 23 + DashWidth.GetHashCode();
            hash = hash * 23 + IsVisibleBehindObjectsInSpace.GetHashCode();
            hash = hash * 23 + IsUnboundProjectionMode.GetHashCode();

            return hash;
        }
    }
}
