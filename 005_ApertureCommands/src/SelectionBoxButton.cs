using Priteza.Framework;
using Priteza.Framework.UI;

namespace ApertureCommands
{
    /// <summary>
    /// Menu entry that switches the box drawn around the selected elements on or off, as the 3D
    /// tool bar's selection button does; checked while the box is shown.
    /// </summary>
    public class SelectionBoxButton : MenuCommand
    {
        public override bool IsAvailable => Get.CurRoom != null;

        public override bool IsChecked2 => Get.PritezaSettings.CurrentUserSettings.HighlightSelection;

        /// <summary>
        /// Gives the entry its caption before it is put in a menu.
        /// </summary>
        public void Initialize()
        {
            Title = FrameworkStrings.HIGHLIGHT_SELECTION;
        }

        protected override void OnInitialize()
        {
            Get.PritezaSettings.CurrentUserSettings.HighlightSelection = !Get.PritezaSettings.CurrentUserSettings.HighlightSelection;
            // The view the menu was opened in, else the current one, is drawn again.
            PritezaView view = View ?? Get.ViewPanelManager.GetCurrentView() as PritezaView;
            view?.Invalidate();
        }
    }
}
