using System.Runtime.CompilerServices;
using Priteza.Framework;
using WPFControls.Sanitary.SanitarySetsVariations;

namespace RoomEditor
{
    /// <summary>
    /// The variations panel (WPFControls' VariationsWindow) as the room editor opens and hides it, and the checked
    /// state of the editor's two variation buttons (item variations, set variations) that the panel sets as its
    /// mode changes; closing the panel clears both. The WPF types are touched only in the methods that show or hide
    /// the panel, so the module loads where WPF does not run.
    /// </summary>
    internal static class VariationsPanel
    {
        private static bool opened;

        public static bool ItemVariationsChecked { get; set; }

        public static bool SetVariationsChecked { get; set; }

        public static void Initialize()
        {
            Get.UIManager.VariationWindowClosed += (sender, e) => ItemVariationsChecked = SetVariationsChecked = false;
        }

        /// <summary>The panel shows the variations of the current object, docked under the main view.</summary>
        public static void ShowItemVariations()
        {
            ShowWindow();
            opened = true;
            ItemVariationsChecked = true;
            SetVariationsChecked = false;
        }

        /// <summary>Only a panel that was opened is hidden, so hiding never makes the window.</summary>
        public static void Hide()
        {
            if (opened)
                HideWindow();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ShowWindow()
        {
            VariationsWindow window = WPFControls.DialogController.Instance.VariationsWindow;
            window.SetMode(WorkMode.ItemVariations);
            window.Show();
            window.CorrectPosition();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void HideWindow()
        {
            WPFControls.DialogController.Instance.VariationsWindow.HidePanel();
        }
    }
}
