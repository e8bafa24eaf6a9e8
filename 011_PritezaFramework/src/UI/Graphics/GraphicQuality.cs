namespace Priteza.Framework.UI.Graphics
{
    /// <summary>
    /// Default is 0. The other two trade speed against quality.
    /// </summary>
    public enum GraphicQuality
    {
        Default,
        HighSpeed,
        HighQuality,
        // Names other parts use for the members above.
        Standard = Default,
        Low = HighSpeed,
        Ugly = HighSpeed
    }
}
