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
        // Named by the navigation view's 2D engine (021 Navigation3DGraphic2D).
        DrawOnlySelectedLevel = 0x4,
    }
}
