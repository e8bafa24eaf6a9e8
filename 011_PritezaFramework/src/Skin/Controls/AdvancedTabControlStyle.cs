namespace Priteza.Framework.Skin.Controls
{
    /// <summary>
    /// Unicolor fills with one color. Bitmap draws images.
    /// </summary>
    public enum AdvancedTabControlStyle
    {
        Unicolor,
        Bitmap
    }
}
