namespace Priteza.Datamodel.Architect.Lights
{
    /// <summary>
    /// Values follow declaration order, starting with Custom at 0.
    /// </summary>
    public enum LightingModeTypes
    {
        Custom,
        Daylight,
        Nightlight
    }
}
