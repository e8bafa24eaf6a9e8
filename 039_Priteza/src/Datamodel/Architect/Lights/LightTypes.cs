namespace Priteza.Datamodel.Architect.Lights
{
    /// <summary>
    /// Values are explicit, so stored numbers stay stable if members are reordered.
    /// </summary>
    public enum LightTypes
    {
        /// <summary>
        /// No light
        /// </summary>
        Undefined = 0,
        /// <summary>
        /// Omni Light wmSoftLightShader
        /// </summary>
        Point = 1,
        /// <summary>
        /// Spot wmDirectionalLightShader
        /// </summary>
        Spot = 2,
        /// <summary>
        /// RoomObject Rc_GeneralLightComplexShader
        /// this Lighttype must not all rendered 
        /// </summary>
        RoomObjectLight = 3,
        FloodLight = 4,
        Line = 5,
        RoomObject = 6,
        SlidingChainType = 7,
        SpotLight = 8,
    }
}
