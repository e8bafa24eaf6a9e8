/*
 * Starts pasting a light or a light container from the clipboard by switching to a paste tool.
 * IsAvailable checks the clipboard's object type, a current room and the view mode. OnInitialize
 * repeats the type test to choose between the LightPaste and LightPasteLightContainerData tools.
 */
using System;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.Lights.LightContainers;
using Priteza.Framework;
using Priteza.Framework.Clipboard;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools;

namespace ApertureCommands
{
    /// <summary>
    /// Команда вставки источника света или контейнера точечных источников света.
    /// </summary>
    public class PasteLightCommand : LightCommandBase3
    {
        /// <summary>
        /// Доступна ли команда.
        /// </summary>
        public override bool IsAvailable
        {
            get
            {
                // Если буфер обмена пуст, то команда не доступна.
                Type clipboardType = Clipboard.GetObjectType();
                if (clipboardType == null)
                    return false;

                // Если текущий уровень не определен, то команда не доступна.
                if (Get.CurRoom == null)
                    return false;

                ViewModes viewMode = Get.UIManager.ViewMode;
                // Pasting is allowed only in the plan, elevation and 3D view modes.
                if (viewMode != ViewModes.Plan && viewMode != ViewModes.Elevation && viewMode != ViewModes.View3D)
                    return false;

                Type lightType = typeof(Light);
                // A light of any type can be pasted in all three allowed view modes.
                if (clipboardType == lightType || clipboardType.IsSubclassOf(lightType))
                    return true;

                Type containerDataType = typeof(LightContainerData);
                // For container data, the exact LightContainerData type is allowed in plan and
                // elevation, and subclasses of it only in plan. Example: a derived container data
                // in elevation gives false.
                if (clipboardType == containerDataType || clipboardType.IsSubclassOf(containerDataType))
                {
                    if (clipboardType == containerDataType)
                        return viewMode != ViewModes.View3D;

                    return viewMode == ViewModes.Plan;
                }

                return false;
            }
        }

        /// <summary>
        /// Вставляет в документ источник света из буфера обмена.
        /// </summary>
        protected override void OnInitialize()
        {
            // The type is read again at invocation. A type matching neither branch leaves the
            // current tool unchanged.
            Type clipboardType = Clipboard.GetObjectType();
            Type lightType = typeof(Light);
            if (clipboardType == lightType || clipboardType.IsSubclassOf(lightType))
            {
                Get.UIManager.SetCurrentToolType(ToolTypes.LightPaste);
                return;
            }

            Type containerDataType = typeof(LightContainerData);
            if (clipboardType == containerDataType || clipboardType.IsSubclassOf(containerDataType))
                Get.UIManager.SetCurrentToolType(ToolTypes.LightPasteLightContainerData);
        }
    }
}
