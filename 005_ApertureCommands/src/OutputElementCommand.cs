/*
 * Invokes a command that removes all elements created by the user. It is enabled when a current
 * output element exists that is not an elevation mark. It is shown only when, in addition, at
 * least one visible draft element exists.
 */
using Priteza.Datamodel.DraftElements.ElevationMarks;
using Priteza.Datamodel.Output;
using Priteza.Framework;
using Priteza.Framework.DraftElements;

namespace ApertureCommands
{
    public class OutputElementCommand : DraftElementCommandBase
    {
        protected override void OnInitialize()
        {
            new RemoveAllCreatedByUserCommand().Invoke(true);
        }


        public override bool IsEnabled
        {
            get
            {
                IOutputableElement outputElement = Priteza.Framework.Get.CurOutputElement;
                if (outputElement == null || outputElement is ElevationMark)
                {
                    return false;
                }

                return true;
            }
        }

        public override bool IsAvailable
        {
            get
            {
                return IsEnabled && DraftElementManager.GetVisibleDraftElements(true).Count > 0;
            }
        }

    }
}
