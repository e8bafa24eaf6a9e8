/*
 * Sends the current draft element to the back of the drawing order. The command is available only
 * while a draft element is current.
 */
using Priteza.Datamodel.DraftElements;
using Priteza.Framework;

namespace ApertureCommands
{
    public class DraftElementCommand : DraftElementCommandBase
    {
        protected override void OnInitialize()
        {
            DraftElementCommander.SendToBack(Get.CurDraftElement);
        }

        public override bool IsAvailable
        {
            get
            {
                return Get.CurDraftElement != null;
            }
        }
    }
}
