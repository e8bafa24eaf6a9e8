namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.GUI.Controls
{
    /// <summary>
    /// Fit only shrinks a dimension that exceeds the default; it never enlarges one.
    /// </summary>
    public enum Texture2DLayout
    {
        /// <summary>
        /// The program stretches image to default width and height regardless of the original ratio.
        /// </summary>
        Stretch,

        /// <summary>
        /// If image width is larger than default width, the program resizes the image to fit it. Else, the program leaves the image width unchanged.
        /// If image height is larger than default height, the program resizes the image to fit it. Else, the program leaves the image height unchanged.
        /// </summary>
        Fit,
    }
}
