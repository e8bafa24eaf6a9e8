namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.GUI.Controls
{
    /// <summary>
    /// Values are explicit ints, so shaders or stored data may depend on them.
    /// </summary>
    public enum ControlBlendingMode : int
    {
        /// <summary>
        /// Function fully overlaps the presentation
        /// </summary>
        Overlap = 0,
        /// <summary>
        /// Function alpha blends on the calculated presentation color
        /// </summary>
        AlphaBlend = 1,
        /// <summary>
        /// Function alpha blends on the calculated presentation color with overexposure (can stretch average color component over 1.0)
        /// </summary>
        AplhaAdd = 2,
    }
}
