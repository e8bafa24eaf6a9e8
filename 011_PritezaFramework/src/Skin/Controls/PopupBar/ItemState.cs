namespace Priteza.Framework.Skin.Controls.PopupBar
{
    /// <summary>
    /// Mouse state of an ItemPanel. OVER (the pointer is outside) is the plain look and the
    /// default.
    /// </summary>
    public enum ItemState
    {
        OVER,
        ENTERED,
        DOWN
    }
}
