/*
 * Invokes a reset of the draft elements that belong to the current associated mode. The command is
 * always available.
 */
using Priteza.Framework;
using Priteza.Framework.DraftElements;

namespace ApertureCommands
{
    public class AssociatedModeCommand : DraftElementCommandBase
    {
        protected override void OnInitialize()
        {
            new ResetDraftElementsCommand(DraftElementManager.GetAssociatedMode()).Invoke(true);
        }

        public override bool IsAvailable
        {
            get
            {
                return true;
            }
        }
    }
}
