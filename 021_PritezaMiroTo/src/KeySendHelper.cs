// Releases the keys the active tool may still hold as pressed when the main form loses the focus:
// the key-up of a modifier pressed in the form then reaches another window, never the tool.
// MainPritezaForm.OnDeactivate calls it; the first commit lacks it.
using System.Windows.Forms;
using Priteza.Framework;

namespace Priteza.MiroTo
{
    internal sealed class KeySendHelper
    {
        private static readonly Keys[] ModifierKeyCodes = { Keys.ShiftKey, Keys.ControlKey, Keys.Menu };

        /// <summary>Sends the key-up of each modifier key to the active tool.</summary>
        public void Release()
        {
            foreach (Keys key in ModifierKeyCodes)
            {
                Get.UIManager.ProcessKeyUpByActiveTool(key);
            }
        }
    }
}
