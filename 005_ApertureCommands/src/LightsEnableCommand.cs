/*
 * Removes a whole light collection through LightCommands.RemoveLightCollection. It is offered only
 * when the collection exists and every light in it may be removed.
 */
using Priteza.Datamodel.Architect.Lights;

namespace ApertureCommands
{
    public class LightsEnableCommand : LightCommandBase2
    {
        #region Private members

        private LightCollection _lights;
        #endregion //Private members

        public LightsEnableCommand(LightCollection lights)
        {
            _lights = lights;
        }

        public override bool IsAvailable
        {
            get
            {
                if (_lights == null)
                {
                    return false;
                }

                // Every light must pass CanRemoveLight with false as the second argument. An empty
                // collection passes the loop and counts as available.
                foreach (Light light in _lights)
                {
                    if (!LightCommands.CanRemoveLight(light, false))
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        protected override void OnInitialize()
        {
            LightCommands.RemoveLightCollection(_lights);
        }
    }
}
