namespace Priteza.Framework.Sanitary.IDM
{
    /// <summary>
    /// Keys of the attributes a basic front shape reads from IDMFrontShape.Parameters; the member
    /// name (ToString) is the key. Widths are the frame widths on each side of the front.
    /// </summary>
    public enum FrontShapeParameters
    {
        WIDTH_AT_LEFT,
        WIDTH_AT_RIGHT,
        WIDTH_AT_BOTTOM,
        WIDTH_AT_TOP,
        PANEL_DEPTH,
        CUTOUT_WIDTH,
        CUTOUT_DEPTH,
        CUTOUT_INDENT,
        CUTOUT_ROUND_RADIUS,
        CUTOUT_LOCATION,
        GLASS_OPTION,
        SHAPE_SYMMETRICAL,
        FRAME_PROFILE_DEPTH,
        FRAME_PROFILE_ROUND_DEPEPT,
        FRAME_HINGE_DEPTH,
        FILL_PANEL_DEPTH,
        CELL_BORDER_DEPTH,
    }
}
