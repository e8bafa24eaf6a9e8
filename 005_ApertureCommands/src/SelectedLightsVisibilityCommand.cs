/*
 * Toggles whether the document's selected lights are enabled, using the current light when fewer
 * than two are selected. The command is available whenever the document has a current light. With
 * two or more selected, both the checked state and the change cover the whole selection. The
 * change is gathered into one CumulativeCommand run by the command processor.
 */
using Priteza.Datamodel.Architect.Lights;
using Priteza.Framework.Command;
using Priteza.Framework;
using Priteza.Datamodel.Common;

namespace ApertureCommands
{
    public class SelectedLightsVisibilityCommand : LightCommandBase2
    {
        public override bool IsAvailable
        {
            get
            {
                return Get.Document.Lights.Current != null;
            }
        }

        public override bool IsChecked2
        {
            get
            {
                // With more than one selected light, checked means each one is enabled. Otherwise
                // LightCommands.IsCurrentLightEnabled decides.
                if (Get.Document.Lights.Selected.Count > 1)
                {
                    System.Collections.Generic.ICollection<Light> __allSelected = Get.Document.Lights.Selected;
                    foreach (Light light in __allSelected)
                    {
                        if (light.IsEnabled == false)
                        {
                            return false;
                        }
                    }
                    return true;
                }

                return LightCommands.IsCurrentLightEnabled();
            }
        }

        protected override void OnInitialize()
        {
            //one element only
            if (Get.Document.Lights.Selected.Count < 2)
            {
                // Passes the inverse of the current light's enabled state to SetAllLightsVisible.
                LightCommands.SetAllLightsVisible(!Get.CurLight.IsEnabled);
            }
            //more then one element
            else
            {
                CumulativeCommand __cumulativeCommand = new CumulativeCommand(DralaVan.CommandsStrings.SET_LIGHTS_VISIBLE);

                // If any selected light is disabled, all are enabled. If all are enabled, the else
                // branch passes !IsEnabled, which is false, so all are disabled. E.g. [on, off]
                // gives [on, on], and [on, on] gives [off, off].
                bool __switchOn = false;

                //check if at least one light is disabled
                foreach (Light __l in Get.Document.Lights.Selected)
                {
                    if (__l.IsEnabled == false)
                    {
                        __switchOn = true;
                        break;
                    }
                }

                if (__switchOn)
                {
                    foreach (Light __l in Get.Document.Lights.Selected)
                    {
                        __cumulativeCommand.Insert(new LightVisibilityCommand(__l, true, false));
                    }
                }
                else
                {
                    foreach (Light __l in Get.Document.Lights.Selected)
                    {
                        __cumulativeCommand.Insert(new LightVisibilityCommand(__l, !__l.IsEnabled, false));
                    }
                }

                Command.Processor.Do(__cumulativeCommand, true);
            }
        }
    }
}
