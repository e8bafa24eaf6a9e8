using System;

namespace Priteza.Framework.UI.Graphics
{
    /// <summary>
    /// Aperture is 0, so it is the value when no other flag is set.
    /// </summary>
    [Flags]
    public enum DrawSelectionParams
    {
        Aperture = 0x0,
        Mural = 0x1,
        RoomObject = 0x2,
    }
}
