/*
 * Toggles shadow casting for a collection of lights, reported as checked only when every light
 * casts a shadow. Zero or one light is toggled with a directly invoked LightShadowCommand. Two or
 * more lights are bundled into one CumulativeCommand run by the command processor.
 */
using Priteza.Datamodel.Architect.Lights;
using Priteza.Framework.Command;

namespace ApertureCommands
{
    public class LightCollectionShadowCommand : LightCommandBase2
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
                    if (light.Shadow == false)
                    {
                        return false;
                    }
                }
                    
                return true;
            }
        }

        protected override void OnInitialize()
        {
            // Below two lights, each light's own shadow flag is flipped individually.
            if (_lights.Count < 2)
            {
                foreach (Light __l in _lights)
                {
                    new LightShadowCommand(!__l.Shadow, __l, false).Invoke(true);
                }
            }
            else
            {
                CumulativeCommand __cumulativeCommand = new CumulativeCommand (DralaVan.CommandsStrings.DROP_SHADOW);

                // Bulk rule: if any light lacks a shadow, all are switched on. Only when all
                // already cast shadows does the else branch run, where !Shadow is false for each
                // light, so all switch off. E.g. [on, off, on] becomes all on, and [on, on]
                // becomes all off.
                bool __switchOn = false;

                //check if at least one light is not having shadow on
                foreach (Light __l in _lights)
                {
                    if (__l.Shadow == false)
                    {
                        __switchOn = true;
                        break;
                    }
                }

                if (__switchOn)
                {
                    foreach (Light __l in _lights)
                    {
                        __cumulativeCommand.Insert(new LightShadowCommand(true, __l, false));
                    }
                }
                else
                {
                    foreach (Light __l in _lights)
                    {
                        __cumulativeCommand.Insert(new LightShadowCommand(!__l.Shadow, __l, false));
                    }
                }

                Command.Processor.Do(__cumulativeCommand, true);
            }
        }
    }
}
