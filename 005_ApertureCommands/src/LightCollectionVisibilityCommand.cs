/*
 * Toggles whether a collection of lights is enabled, reported as checked only when every light is
 * enabled. A null or empty collection does nothing, and a single light is toggled with an invoked
 * LightVisibilityCommand. Several lights are changed together through one CumulativeCommand run by
 * the command processor.
 */
using Priteza.Datamodel.Architect.Lights;
using Priteza.Framework.Command;

namespace ApertureCommands
{
    public class LightCollectionVisibilityCommand : LightCommandBase2
    {
        #region Private members

        private LightCollection _lights;
        #endregion //Private members
        public override bool IsAvailable
        {
            get
            {
                return _lights != null;
            }
        }

        public override bool IsChecked2
        {
            get
            {
                foreach (Light light in _lights)
                {
                    if (light.IsEnabled == false)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        protected override void OnInitialize()
        {
            if (_lights == null || _lights.Count == 0)
            {
                return;
            }

            if (_lights.Count == 1)
            {
                // LightVisibilityCommand takes the light first and the new state second, the
                // reverse of LightShadowCommand's argument order.
                new LightVisibilityCommand(_lights[0], !_lights[0].IsEnabled, false).Invoke(true);
            }
            else
            {
                CumulativeCommand __cumulativeCommand = new CumulativeCommand(DralaVan.CommandsStrings.SET_LIGHTS_VISIBLE);

                // If any light is disabled, all are enabled. If all are enabled, the else branch
                // sets each to !IsEnabled, which is false, so all are disabled. E.g. [on, off]
                // becomes [on, on], and [on, on] becomes [off, off].
                bool __switchOn = false;

                //check if at least one light is disabled
                foreach (Light __l in _lights)
                {
                    if (__l.IsEnabled == false)
                    {
                        __switchOn = true;
                        break;
                    }
                }

                if (__switchOn)
                {
                    foreach (Light __l in _lights)
                    {
                        __cumulativeCommand.Insert(new LightVisibilityCommand(__l, true, false));
                    }
                }
                else
                {
                    foreach (Light __l in _lights)
                    {
                        __cumulativeCommand.Insert(new LightVisibilityCommand(__l, !__l.IsEnabled, false));
                    }
                }

                Command.Processor.Do(__cumulativeCommand, true);
            }
        }
    }
}
