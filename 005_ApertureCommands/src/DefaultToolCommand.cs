/*
 * Restores the default tool and then deletes the selected output-page elements. Both enablement
 * and availability depend on whether the current element is visible.
 */
using Priteza.Framework;
using Priteza.Framework.UI;

namespace ApertureCommands
{
    public class DefaultToolCommand : DraftElementCommandBase
    {
        public override bool IsEnabled
        {
            get
            {
                return OutputPageCommands.IsCurrentElementVisible();
            }
        }

        public override bool IsAvailable
        {
            get
            {
                return OutputPageCommands.IsCurrentElementVisible();
            }
        }

        protected override void OnInitialize()
        {
            Get.UIManager.SetDefaultToolType();
            OutputPageCommands.DeleteSelectedElements();
        }
    }
}
