// The operation that the project browser's save dialog calls on MainPritezaOperations and the
// first commit lacks.
using Priteza.Framework;

namespace Priteza.MiroTo
{
    public static partial class MainPritezaOperations
    {
        /// <summary>
        /// Ends the running tool, as before an export, so that nothing half-done outside the
        /// document is saved with it.
        /// </summary>
        public static void CloseNonDocumentCommands()
        {
            Get.UIManager.SetDefaultToolType();
        }
    }
}
