using Priteza.Datamodel.Output.CustomPageElements;

namespace ApertureCommands
{

    public class PageExportCommand : PageCommandBase2
    {
        /// <summary>
        /// Always hidden.
        /// </summary>
        public override bool IsAvailable { get; } = false;

    }
}
