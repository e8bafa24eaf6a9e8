using ApertureCommands;

namespace DralaVan.CommandScripts
{
    /// <summary>
    /// Base of the room scripts that the script commander compiles: a script writes its commands
    /// in Build, which runs as one undoable operation, as the scenarios do.
    /// </summary>
    public abstract class RoomCommandScript : ScenarioHelpers
    {
        protected abstract void Build();

        protected override void ExecuteCore()
        {
            this.Build();
        }
    }
}
