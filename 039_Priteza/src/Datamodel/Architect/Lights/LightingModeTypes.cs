namespace Priteza.Datamodel.Architect.Lights
{
    /// <summary>
    /// Values follow declaration order, starting with Custom at 0.
    /// </summary>
    public enum LightingModeTypes
    {
        Custom,
        Daylight,
        Nightlight,
        Day = 3,
        DayNight = 4,
        Design = 5,
        Exterior = 6,
        LightningMode_SecondaryAmbient = 7,
        LightsOff = 8,
        LightsOnNight = 9,
        Night = 10,
        Project = 11,
        Sun = 12,
        SunLight = 13,
    }
}
