using Priteza.Framework;

namespace ApertureTools
{
    /// <summary>
    /// What the transform tools do after they have left their edit.
    /// </summary>
    internal static class ToolNavigation
    {
        /// <summary>
        /// The edit is over: the active view is redrawn without the tool's preview.
        /// </summary>
        public static void CancelEdit()
        {
            Get.UIManager.GetActiveView()?.HardInvalidate();
        }

        /// <summary>
        /// The current object of the left edit (selected or current lights) is removed.
        /// </summary>
        public static void DeleteCurrentObject()
        {
            global::ApertureCommands.LightCommands.RemoveSelectedLights();
        }
    }
}
