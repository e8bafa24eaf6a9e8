/*
 * Lighting modes in which many names alias the first three values.
 */
namespace Priteza.Datamodel.Architect.Lights
{
    public enum LightingModeTypes
    {
        Custom,
        Daylight,
        Nightlight,
        Day = Daylight,
        DayNight = 4,
        Design = 5,
        Exterior = 6,
        LightningMode_SecondaryAmbient = 7,
        /// <summary>
        /// LightsOff, Day, Sun and SunLight all equal Daylight (1); Night and LightsOnNight equal
        /// Nightlight (2).
        /// </summary>
        LightsOff = Daylight,
        LightsOnNight = Nightlight,
        Night = Nightlight,
        Project = 11,
        Sun = Daylight,
        SunLight = Daylight,
    }
}
