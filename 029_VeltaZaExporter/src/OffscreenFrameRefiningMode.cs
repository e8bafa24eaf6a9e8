namespace VeltaZa.Exporter
{
    /// <summary>
    /// Enumeration of modes on how the engine will deal with refining the content in an offscreen render mode
    /// </summary>
    public enum OffscreenFrameRefiningMode
    {
        /// <summary>
        /// Do not refine progressive content while exporter in an offscreen rendering mode. 
        /// For example, do not wait until request goes in fast operation or edit mode or ON exporter's EndEdit() call.
        /// </summary>
        DoNotRefine = 0x00,

        /// <summary>
        /// Refine progressive content only ON fast operation or edit mode.
        /// On rendering gui screen, should be set in DrawScene() call itself.
        /// </summary>
        RefineFirstFrame,

        /// <summary>
        /// Refine progressive content until there are anything remains.
        /// </summary>
        RefineEachFrame
    }
}
