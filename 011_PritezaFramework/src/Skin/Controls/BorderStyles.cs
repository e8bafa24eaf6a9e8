namespace Priteza.Framework.Skin.Controls
{
    /// <summary>
    /// None is last, so it is not the default (0).
    /// </summary>
    public enum BorderStyles
    {
        Border,
        SeparatorDark,
        SeparatorLight,
        None
    }
}
