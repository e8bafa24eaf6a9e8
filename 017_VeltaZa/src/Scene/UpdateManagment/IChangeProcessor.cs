namespace VeltaZa.Scene.UpdateManagment
{
    /// <summary>
    /// IEffectsGenerationBridge extends this interface, so every bridge also processes changes.
    /// </summary>
    public interface IChangeProcessor
    {
        /// <summary>
        /// Korrektno obnavlyaet sostoyanie dlya change
        /// </summary>
        void ProcessChange(Change change);
    }
}
