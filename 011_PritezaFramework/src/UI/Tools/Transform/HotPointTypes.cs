using System;

namespace Priteza.Framework.UI.Tools.Transform
{
    /// <summary>
    /// Types of transformation hot points, can be used in binary OR operations
    /// </summary>
    [Flags]
    public enum HotPointTypes
    {
        /// <summary>
        /// Center of vertical polygon
        /// </summary>
        Center = 0x01,
        
        /// <summary>
        /// Handle for rotating
        /// </summary>
        Rotate = 0x02,

        /// <summary>
        /// Left side of the vertical polygon
        /// </summary>
        Left = 0x04,
        
        /// <summary>
        /// Upper side of the vertical polygon
        /// </summary>
        Top = 0x08,

        /// <summary>
        /// Right side of the vertical polygon
        /// </summary>
        Right = 0x10,
        
        /// <summary>
        /// Lower side of the vertical polygon
        /// </summary>
        Bottom = 0x20,
        
        /// <summary>
        /// Line or polyline
        /// </summary>
        Shape = 0x40
    }
}
