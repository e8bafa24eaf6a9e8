namespace Priteza.Wrapper3D
{
    /// <summary>
    /// Values of the user setting RenderingMode: 0 is the standard (raster) mode, 1 the advanced
    /// ray traced mode with its physically based (Disney) materials.
    /// </summary>
    public static class PritezaRenderingMode
    {
        public const int Standard = 0;
        public const int Disney = 1;
    }
}
