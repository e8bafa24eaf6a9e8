/*
 * Toggles shadow casting for the document's selected lights, or for the current light when fewer
 * than two are selected. With two or more selected, IsChecked2 and OnInitialize both work on the
 * whole selection; otherwise the current light decides. The bulk change is collected into one
 * CumulativeCommand and run through the command processor. Availability comes from
 * LightCommands.HasCurrentLight.
 */
using Priteza.Datamodel.Architect.Lights;
using Priteza.Framework.Command;
using Priteza.Framework;

namespace ApertureCommands
{
    public class SelectedLightsShadowCommand : LightCommandBase2
    {
        public override bool IsAvailable
        {
            get
            {
                return LightCommands.HasCurrentLight();
            }
        }

        public override bool IsChecked2
        {
            get
            {
                // Several selected lights count as checked only when each casts a shadow. With
                // zero or one selected, the current light's flag is used, or false when there is
                // no current light.
                if (Get.Document.Lights.Selected.Count > 1)
                {
                    var __selected = Get.Document.Lights.Selected;
                    foreach (Light light in __selected)
                    {
                        if (light.Shadow == false)
                        {
                            return false;
                        }
                    }
                    return true;
                }
                if (Get.CurLight != null)
                {
                    return Get.CurLight.Shadow;
                }
                return false;
            }
        }

        protected override void OnInitialize()
        {
            //one element only
            if (Get.Document.Lights.Selected.Count < 2)
            {
                // Flips the current light's shadow flag as a single change, without a cumulative
                // command.
                LightCommands.SetLightShadowEnabled(!Get.CurLight.Shadow);
            }
            //more then one element
            else
            {
                CumulativeCommand __cumulativeCommand = new CumulativeCommand (DralaVan.CommandsStrings.DROP_SHADOW);

                // If any selected light lacks a shadow, all are switched on. If all cast shadows,
                // the else branch passes !Shadow, which is false, so all switch off. E.g. [on,
                // off] gives [on, on], and [on, on] gives [off, off].
                bool __switchOn = false;

                //check if at least one light is not having shadow on
                foreach (Light __l in Get.Document.Lights.Selected)
                {
                    if (__l.Shadow == false)
                    {
                        __switchOn = true;
                        break;
                    }
                }

                if (__switchOn)
                {
                    foreach (Light __l in Get.Document.Lights.Selected)
                    {
                        __cumulativeCommand.Insert(new LightShadowCommand(true, __l, false));
                    }
                }
                else
                {
                    foreach (Light __l in Get.Document.Lights.Selected)
                    {
                        __cumulativeCommand.Insert(new LightShadowCommand(!__l.Shadow, __l, false));
                    }
                }

                Command.Processor.Do(__cumulativeCommand, true);
            }
        }
    }
}
