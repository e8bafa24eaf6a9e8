namespace VeltaZa.Exporter
{
    /// <summary>
    /// Interface for real time exporters that support OpenVR Mixed Reality Display
    /// </summary>
    public interface IOpenVRExporter
    {
        /// <summary>
        /// Run OpenVR rendering
        /// </summary>
        void RunOpenVR();

        /// <summary>
        /// Shutdown OpenVR rendering
        /// </summary>
        void ShutdownOpenVR();
        
        /// <summary>
        /// Ready to use information of the current exporter
        /// </summary>
        /// <remarks>
        /// Run OpenVR only after make substriction to Began, Changed events of the model and preview adapter
        /// </remarks>
        bool IsOpenVRRunning { get; }

        /// <summary>
        /// Synckonizes OpenVR render settings with {src_ref CreationInfo}
        /// </summary>
        void SyncOpenVRWithSettings();
    }
}
