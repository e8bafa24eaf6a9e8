/*
 * Starts editing a point-light container, or starts creating one. IsAvailable accepts either a
 * fully selected container, judged by IsWholeContainerSelected, which other light commands also
 * use, or a single current light that is outside any container and allows location editing.
 * IsEnabled requires that no object is being transformed. OnInitialize applies the current light's
 * container, or switches to the LightPointContainer tool when there is none.
 */
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.Lights.LightContainers;
using Priteza.Framework;
using Priteza.Framework.UI.Tools;

namespace ApertureCommands
{
    /// <summary>
    /// Команда редактирования контейнера точечных источников света.
    /// </summary>
    public class EditLightContainerCommand : LightCommandBase3
    {
        public override bool IsAvailable
        {
            get
            {
                if (IsWholeContainerSelected())
                    return true;

                if (Get.CurLight?.Container == null)
                {
                    ICollection<Light> selected = Get.Document?.Lights?.Selected;
                    if (selected == null || Get.CurLight == null)
                        return false;

                    // Example: with zero or one selected light and a current light not in a
                    // container, the command is available if EnabledEditLocation is true. Two or
                    // more selected lights make it unavailable.
                    if (selected.Count <= 1 && Get.CurLight.EnabledEditLocation)
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Выбраны ли все источники света текущего контейнера.
        /// </summary>
        internal static bool IsWholeContainerSelected()
        {
            if (Get.CurLight?.Container == null)
                return false;

            // While a light container itself is being transformed, the selection is not treated as
            // a whole container.
            if (ToolManager.CurrentTransformedObject is LightContainer)
                return false;

            List<Light> selected = Get.Document?.Lights?.Selected?.ToList();
            if (selected == null)
                return false;

            // An empty selection counts as whole when the current light has a container. Otherwise
            // only the counts are compared, not which lights are selected: a container of 5 lights
            // with 5 selected gives true, and with 4 selected gives false.
            if (selected.Count < 1)
                return Get.CurLight?.Container != null;

            return Get.CurLight?.Container.GetLights().Count == selected.Count;
        }

        public override bool IsEnabled
        {
            get { return ToolManager.CurrentTransformedObject == null; }
        }

        protected override void OnInitialize()
        {
            if (Get.CurLight?.Container == null)
            {
                Get.UIManager.SetCurrentToolType(ToolTypes.LightPointContainer);
                return;
            }

            LightCommands.ApplyLightContainer(Get.CurLight?.Container);
        }
    }
}
