using System;

namespace Priteza.Datamodel.Priteza7.Structures
{
    /// <summary>
    /// Rectangle of the older plan files (menu areas): left, top, right and bottom corner.
    /// </summary>
    [Serializable]
    public struct rect_t
    {
        public short x1;
        public short y1;
        public short x2;
        public short y2;
    }
}
