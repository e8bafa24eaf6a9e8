/*
 * Copies the current light, or its whole container, to the clipboard, but only while the active
 * tool mode is Edit. IsAvailable needs either several selected lights matching the current light's
 * container in count, or a current light in Light work mode. That light must allow location
 * editing and must not be a RoomObjectLight. CreateLightData and CreateContainerData wrap Copier
 * results in ClipboardData.
 */
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.Lights.LightContainers;
using Priteza.Framework;
using Priteza.Framework.Clipboard;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI.Tools;

namespace ApertureCommands
{
    /// <summary>
    /// Команда копирования источника света или контейнера точечных источников света.
    /// </summary>
    public class ToggleLightContainerToolCommand : LightCommandBase3
    {
        /// <summary>
        /// Доступна ли команда.
        /// </summary>
        public override bool IsAvailable
        {
            get
            {
                int selectedCount = Get.Document.Lights.Selected.Count;
                if (selectedCount > 1)
                {
                    // Если выбраны не все источники контейнера, то команда не доступна.
                    return Get.CurLight.Container != null && Get.CurLight.Container.GetLights().Count == selectedCount;
                }

                return Get.CurLight != null
                    && Get.CurLight.EnabledEditLocation
                    && !(Get.CurLight is RoomObjectLight)
                    && Get.UIManager.WorkMode == WorkModes.Light;
            }
        }

        /// <summary>
        /// Копирует источник света или контейнер точечных источников света в буфер обмена.
        /// </summary>
        protected override void OnInitialize()
        {
            // Outside the Edit tool mode nothing is copied.
            if (Get.UIManager.GetActiveToolMode() == ToolModes.Edit)
            {
                LightContainer container = Get.CurLight.Container;
                // The same count test as in IsAvailable chooses container data over a single
                // light. Example: one selected light in a one-light container copies the
                // container.
                if (container != null && container.GetLights().Count == Get.Document.Lights.Selected.Count)
                {
                    Priteza.Framework.Clipboard.Clipboard.SetData(CreateContainerData());
                    return;
                }
                Priteza.Framework.Clipboard.Clipboard.SetData(CreateLightData());
            }
        }

        private IClipboardData CreateLightData()
        {
            return new ClipboardData(Copier.Copy(Get.CurLight));
        }

        private IClipboardData CreateContainerData()
        {
            return new ClipboardData(Copier.CopyContainerData(Get.CurLight.Container));
        }
    }
}
