using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect;

namespace ApertureCommands
{
    public sealed class ZoomToObjectCommand : ActionBase
    {
        /// <summary>
        /// Static, so a change applies to every instance.
        /// </summary>
        public static ViewModes DefaultViewMode = ViewModes.top2D;
        private RoomObject meet;

        /// <summary>
        /// Флаг возможности команды: <see cref="ZoomToObjectCommand"/>.
        /// </summary>
        public override bool IsAvailable
        {
            get 
            {
                // Multiple selection hides it, since zooming targets a single object. A null
                // current room throws here.
                if (Priteza.Framework.Get.CurRoom.RoomObjects.Selected.Count > 1) return false;
                return Priteza.Framework.Get.CurRoomObject != null;
            }
        }

        /// <summary>
        /// <see cref="ZoomToObjectCommand"/>.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            meet = null;
        }

        protected override void OnInitialize()
        {
            // With no stored object the current one is the target, so the selection is not
            // switched to null; the stored object is left as it is.
            var target = meet ?? Priteza.Framework.Get.CurRoomObject as RoomObject;
            // Selection changes only when the target differs from the current one.
            if (Priteza.Framework.Get.CurRoomObject != target) new PointerSelectCommand(target).Invoke(true);
            if (Priteza.Framework.Get.UIManager.WorkMode != WorkModes.edit2D)
            {
                Priteza.Framework.Get.UIManager.SwitchWorkMode(Priteza.Framework.UI.WorkModes.edit2D);
            }

            Priteza.Framework.Get.OperationManager.Execute("void ChangeViewMode(ViewMode)", DefaultViewMode);
            // Falls back to the current view panel when the toolbar has no 2D work view. If
            // neither exists, no zoom happens.
            var view2D = Priteza.Framework.Get.UIManager.StandardToolBar3D.WorkView2D;
            if (view2D == null) view2D = Priteza.Framework.Get.ViewPanelManager.GetCurrentView() as PritezaView;
            if (view2D != null)
            {
                view2D.ZoomToSelectedObject();
            }
        }
    }
}
