namespace Priteza.JALRILIO.Portals
{
    /// <summary>Represents quality of a cube reflection map</summary>
    public enum CubeReflectionMapQuality
    {
        /// <summary>Low quality. Lightmap is used instead of indirect lighting.</summary>
        Low = 0,

        /// <summary>High quality.</summary>
        High = 1
    }
}
