namespace Priteza.JALRILIO.Graphics
{
    /// <summary>Contains graphics capabilities.</summary>
    public struct GraphicsCapabilities
    {
        /// <summary>Gets maximum texture width.</summary>
        public int MaxTextureWidth;

        /// <summary>Gets maximum texture height.</summary>
        public int MaxTextureHeight;

        /// <summary>Gets maximum reflection maps count.</summary>
        public int MaxCubeReflectionMaps;

        /// <summary>Gets maximum shadow maps count.</summary>
        public int MaxShadowMaps;

        /// <summary>Indicates if viewports passes are executed in parallel.</summary>
        public bool ParallelViewportsPass;
    }
}
