namespace Priteza.Framework.Skin.Controls
{
    /// <summary>
    /// Unicolor fills with one color. Bitmap draws images.
    /// </summary>
    public enum AdvancedTabControlStyle
    {
        Unicolor,
        Bitmap,
        // Names other parts' designer files use for the one-color style.
        Default = Unicolor,
        Normal = Unicolor,
        Standard = Unicolor,
        AutoFixed = Unicolor,
        Office2003 = Unicolor,
        Style2003 = Unicolor,
        WindowsXP = Unicolor,
        Style1 = Unicolor,
        VS2005 = Unicolor,
        Flat = Unicolor,
        Custom = Unicolor,
        // The style drawn from the skin's images.
        ByTemplate = Bitmap,
        // The sanitary browser's Drametro tools: the skin's tab images.
        StatusUnderTab = Bitmap
    }
}
