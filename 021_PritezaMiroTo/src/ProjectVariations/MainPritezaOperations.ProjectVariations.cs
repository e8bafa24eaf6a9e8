// The operation that the variations dialog calls on MainPritezaOperations and the first commit lacks.
using Priteza.Framework;

namespace Priteza.MiroTo
{
    public static partial class MainPritezaOperations
    {
        /// <summary>
        /// Keeps the current variation before another one is applied or a new one added, as
        /// ModuleImpl's SaveCurrentVariationWithProject does: the default variation is stored as
        /// a snapshot without asking, any other prompts (askAlways also when unmodified).
        /// False when the user cancels.
        /// </summary>
        internal static bool PrepareToCleanRoomApply(bool askAlways)
        {
            if (Get.Document != null && Get.Document.CurrentProjectVariationInfo.IsDefault)
            {
                SaveCurrentSnapshot();
                return true;
            }
            return AskForSaveCurrentVariation(askAlways);
        }
    }
}
