namespace VeltaZa.Scene.UpdateManagment
{
    // Summary:
    //     Interface bridge for bus connection between drawing objects and render effects
    internal interface IEffectsGenerationBridge : IChangeProcessor
    {
        // Summary:
        //     Synchronizes effect with drawing object.
        void SetEffect(DrawingObject drawingObject);
    }
}
