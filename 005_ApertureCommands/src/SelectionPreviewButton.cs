using Priteza.Framework;
using Priteza.Framework.UI;

namespace ApertureCommands
{
    /// <summary>
    /// Menu entry that zooms the view onto the selected elements, so the selection can be looked
    /// at before it is edited.
    /// </summary>
    public class SelectionPreviewButton : MenuCommand
    {
        public override bool IsAvailable => Get.CurRoom != null;

        /// <summary>
        /// Gives the entry its caption before it is put in a menu.
        /// </summary>
        public void Initialize()
        {
            Title = FrameworkStrings.ZOOM_TO_SELECTION;
        }

        protected override void OnInitialize()
        {
            // The view the menu was opened in, else the current one.
            PritezaView view = View ?? Get.ViewPanelManager.GetCurrentView() as PritezaView;
            view?.ZoomToSelectedObject();
        }
    }
}
