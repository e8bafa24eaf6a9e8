/*
 * Moves editing to a light on the plan. It selects the remembered or current light, switches to
 * Light work mode, changes to the plan view mode, and zooms to the selection. The zoom uses the
 * toolbar's 2D work view, or else the current view panel's view. Available only with at most one
 * selected light and a current light.
 */
using Priteza.Datamodel.Architect.Lights;
using Priteza.Framework;
using Priteza.Framework.UI;

namespace ApertureCommands
{
    /// <summary>
    /// Команда перехода к редактированию источника света на плане.
    /// </summary>
    public sealed class EditLightInViewCommand : LightCommandBase3
    {
        private Light _light;

        public override bool IsAvailable
        {
            get
            {
                if (Get.Document.Lights.Selected.Count > 1)
                    return false;

                return Get.CurLight != null;
            }
        }

        protected override void OnInitialize()
        {
            // The first run remembers the current light. Later runs, until Reset, reselect that
            // same light if the current one has changed.
            if (_light == null)
                _light = Get.CurLight;
            // The cast to object makes this a reference comparison, bypassing any overloaded
            // inequality.
            if ((object)Get.CurLight != _light)
                new LightSelectCommand(_light).Invoke(true);

            if (Get.UIManager.WorkMode != WorkModes.Light)
                Get.UIManager.SwitchWorkMode(WorkModes.Light);

            Get.OperationManager.Execute("void ChangeViewMode(ViewMode)", new object[] { ViewModes.Plan });

            PritezaView view = Get.UIManager.StandardToolBar3D.WorkView2D;
            if (view == null)
                view = Get.ViewPanelManager.GetCurrentView() as PritezaView;

            view?.ZoomToSelectedObject();
        }

        public override void Reset()
        {
            base.Reset();
            _light = null;
        }
    }
}
