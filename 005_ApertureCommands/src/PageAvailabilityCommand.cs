using Priteza.Datamodel.Output;
using Priteza.Datamodel.Output.CustomPageElements;
using Priteza.Framework.UI;

namespace ApertureCommands
{

    public class PageAvailabilityCommand : PageCommandBase2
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
