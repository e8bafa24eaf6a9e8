namespace Priteza.Framework.Skin.Controls.CollapsiblePanel
{
    /// <summary>
    /// Mouse state of an ImageButton; it picks the background color.
    /// </summary>
    internal enum ImageButtonState
    {
        Normal,
        Hovered,
        Pressed
    }
}
