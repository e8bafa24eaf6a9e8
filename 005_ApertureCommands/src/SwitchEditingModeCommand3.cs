/*
 * Toggles the light editing mode through the tool manager of the standard toolbar's work view.
 * With several selected lights, it is available only when their count matches the current light's
 * container. With one or no selected light, the current light must allow location editing and the
 * view mode must not be 3D.
 */
using Priteza.Framework;
using Priteza.Framework.UI;

namespace ApertureCommands
{
    /// <summary>
    /// Команда переключения режима редактирования источников света.
    /// </summary>
    public class SwitchEditingModeCommand3 : LightCommandBase3
    {
        public override bool IsEnabled
        {
            get { return View != null; }
        }

        public override bool IsAvailable
        {
            get
            {
                if (Get.Document.Lights.Selected.Count > 1)
                {
                    return Get.CurLight?.Container != null
                        && Get.CurLight.Container.GetLights().Count == Get.Document.Lights.Selected.Count;
                }

                return Get.CurLight != null
                    && Get.CurLight.EnabledEditLocation
                    && Get.UIManager.ViewMode != ViewModes.View3D;
            }
        }

        protected override void OnInitialize()
        {
            // IsEnabled checks View, but this call goes through the standard toolbar's work view
            // instead.
            Get.UIManager.StandardToolBar.WorkView.ToolManager.SwitchEditingMode();
        }
    }
}
