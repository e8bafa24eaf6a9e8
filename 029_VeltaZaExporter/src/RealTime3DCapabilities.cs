namespace VeltaZa.Exporter
{
    /// <summary>
    /// What the real-time 3D engines can do on this machine, as found when the exporters factory
    /// is created.
    /// </summary>
    public class RealTime3DCapabilities
    {
        /// <summary>
        /// Whether the legacy engine can use its advanced (shader) generation.
        /// </summary>
        public bool IsAdvancedModeAvailable { get; set; }

        /// <summary>
        /// Whether a Direct3D 11 device can be created.
        /// </summary>
        public bool IsDirectX11Available { get; set; }

        /// <summary>
        /// Whether the Direct3D 11 device reaches feature level 11.1.
        /// </summary>
        public bool IsDirectXFeatureLevel_11_1_Available { get; set; }
    }
}
