using Priteza.Datamodel.Output.CustomPageElements;
using Priteza.Framework.UI;

namespace ApertureCommands
{

    public class PageVisibilityCommand : PageCommandBase2
    { 
        /// <summary>
        /// Always disabled.
        /// </summary>
        public override bool IsEnabled { get; } = false;

        /// <summary>
        /// The entry is always disabled, so it is never run.
        /// </summary>
        protected override void OnInitialize()
        {
        }
        
    }

}
