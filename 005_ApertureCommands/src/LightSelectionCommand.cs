/*
 * Removes lights from the document: either a light given to the constructor, or otherwise the
 * current selection. IsAvailable is false when the command was built disabled or a light container
 * is being transformed. In every other case it asks LightCommands whether the given light, the
 * current light (for an empty selection) or the selected lights can be removed.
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
    /// Команда удаления источников света из документа.
    /// </summary>
    public partial class LightSelectionCommand : LightCommandBase3
    {
        /// <summary>
        /// Set once at construction; false makes the command unavailable regardless of any other
        /// state.
        /// </summary>
        private readonly bool _enabled;

        private Light _light;

        public LightSelectionCommand(bool enabled = true)
        {
            _enabled = enabled;
        }

        public LightSelectionCommand(Light light, bool enabled = true) : this(enabled)
        {
            _light = light;
        }

        /// <summary>
        /// Доступна ли команда.
        /// </summary>
        public override bool IsAvailable
        {
            get
            {
                if (!_enabled)
                    return false;

                if (ToolManager.CurrentTransformedObject is LightContainer)
                    return false;

                if (_light != null)
                    return LightCommands.CanRemoveLight(_light, false);

                List<Light> selected = Get.Document.Lights.Selected.ToList();
                // With nothing selected, the current light stands in for the selection when
                // judging removal.
                if (selected.Count < 1)
                    return LightCommands.CanRemoveLight(Get.CurLight, false);

                return LightCommands.CanRemoveLights(selected, false);
            }
        }

        /// <summary>
        /// Удаление источников света из документа.
        /// </summary>
        protected override void OnInitialize()
        {
            // Without a constructor light, LightCommands.RemoveSelectedLights decides what is
            // removed.
            if (_light == null)
            {
                LightCommands.RemoveSelectedLights();
                return;
            }

            LightCommands.RemoveLight(_light);
        }
    }
}
