/*
 * Always-enabled command, offered while OutputPageCommands reports the current element visible,
 * that deletes the selected page elements.
 */
namespace ApertureCommands
{

    public class PageToggleCommand : PageCommandBase2
    {
        public override bool IsAvailable { get { return OutputPageCommands.IsCurrentElementVisible(); } }

        public override bool IsEnabled { get { return true; } }

        protected override void OnInitialize()
        {
            OutputPageCommands.DeleteSelectedElements();
        }
    }
    
}
