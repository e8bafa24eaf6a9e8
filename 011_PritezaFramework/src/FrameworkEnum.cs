namespace Priteza.Framework
{
    /// <summary>
    /// Choices of the framework's settings.
    /// </summary>
    public static class FrameworkEnum
    {
        /// <summary>
        /// The antialiasing of photo-tuning pictures: none, subsampling or FXAA.
        /// </summary>
        public enum AntialiasingType
        {
            None,
            Subsampling,
            FXAA
        }
    }
}
