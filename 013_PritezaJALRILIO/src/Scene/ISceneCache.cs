namespace Priteza.JALRILIO.Scene
{
    /// <summary>
    /// Scene cache interface.
    /// </summary>
    public interface ISceneCache
    {
        /// <summary>
        /// Clears scene cache.
        /// </summary>
        void Clear();

        /// <summary>
        /// True if need recalculate GI voxels.
        /// </summary>
        bool NeedRecalculateGIVoxels { get; set; }
    }
}
