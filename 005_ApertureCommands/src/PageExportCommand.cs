using Priteza.Datamodel.Output.CustomPageElements;

namespace ApertureCommands
{

    public class PageExportCommand : PageCommandBase2
    {
        /// <summary>
        /// Always hidden.
        /// </summary>
        public override bool IsAvailable { get; } = false;

        /// <summary>
        /// The entry is always hidden, so it is never run.
        /// </summary>
        protected override void OnInitialize()
        {
        }

    }
}
