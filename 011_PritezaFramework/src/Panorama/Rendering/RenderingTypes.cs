namespace Priteza.Framework.Panorama.Rendering
{
    /// <summary>
    /// Spaced by 10 (Low 10, Ultra 40), so values compare by level and new levels can go in
    /// between.
    /// </summary>
    public enum RenderQuality
    {
        Low = 10,
        Medium = 20,
        High = 30,
        Ultra = 40,
        // Names MiroTo's panorama rendering uses for the members above.
        LOW = Low,
        MEDIUM = Medium,
        HIGH = High,
        IQULTRA = Ultra,
        // Qualities MiroTo names that have no value above.
        Draft = 1,
        Preview = 2,
        HD1080p = 25,
        VeryHigh = 35,
        HighestQuality = 50
    }


    /// <summary>
    /// Unknown is 0, so an unset value reads as Unknown. The others are spaced by 10.
    /// </summary>
    public enum RenderEngineTypes
    {
        Unknown = 0,
        PhotoTuning = 10,
        TurboTuning = 20,
        ThreeD = 30,
        PhotoTuningCPU = 40,
        PhotoTuningCUDA = 50,
        PhotoTuningGPU = 60
    }
}
