namespace VeltaZa.Core.Components
{
    /// <summary>
    /// ComponentCollection forwards its Update and OnRender calls to every item in turn.
    /// </summary>
    public interface IComponent
    {
        // Summary:
        //     Realization of update method. Must update all data in object.
        //
        // Parameters:
        //   engineTime:
        //     EngineTime structure contains information about frame time.
        void OnUpdate(EngineTime engineTime);

        // Summary:
        //     Realization of render method. Must render all needed objects.
        void OnRender();
    }
}
