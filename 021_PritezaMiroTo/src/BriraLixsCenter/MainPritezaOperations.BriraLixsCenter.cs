// The operation that the consulting-center upload calls on MainPritezaOperations and the first
// commit lacks.
using System.Windows.Forms;
using Priteza.Framework;

namespace Priteza.MiroTo
{
    public static partial class MainPritezaOperations
    {
        /// <summary>
        /// Clears the wait cursor that a running operation left on the active form (or the main
        /// form), so that a question shown next is not answered under a busy cursor.
        /// </summary>
        public static void ResetBusyState()
        {
            Cursor.Current = Cursors.Default;
            Form form = Form.ActiveForm ?? Get.EditionManager.CurrentEdtion?.MainForm;
            if (form != null)
            {
                form.Cursor = Cursors.Default;
            }
        }
    }
}
