/*
 * Shows or hides the sun in one lighting mode by adding or removing that mode's type in
 * sun.ActiveLightingModes, using the document's current mode when none was given. The
 * prevAutoSettings flag goes to SunSettingCommand and on into the inverse.
 */
using DralaVan;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Document;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ApertureCommands
{
    class SunVisibilityCommand : SunSettingCommand
    {
        public SunVisibilityCommand(bool visible, bool prevAutoSettings): base(prevAutoSettings)
        {
            Description = CommandsStrings.SET_SUN_VISIBLE;
            Visible = visible;
        }
        /// <summary>
        /// This overload fixes the lighting mode that ApplySunChange acts on.
        /// </summary>
        public SunVisibilityCommand(bool visible, LightingMode lightingMode, bool prevAutoSettings): this(visible, prevAutoSettings)
        {            
            LightingMode = lightingMode;
        }

        protected bool Visible { get; private set;}
        protected LightingMode LightingMode { get; private set; }

        protected override Command ApplySunChange(Sun sun)
        {
            LightingMode lm = LightingMode ?? sun.Document.CurrentLightingMode;
            // A request that already matches the set returns DoNothing, so no inverse is made; for
            // example, showing the sun in a mode that is already listed.
            if (Visible)
            {
                if (sun.ActiveLightingModes.Contains(lm.Type))
                    return Command.DoNothing;

                sun.ActiveLightingModes.Add(lm.Type);
            }
            else
            {
                if (!sun.ActiveLightingModes.Contains(lm.Type))
                    return Command.DoNothing;

                sun.ActiveLightingModes.Remove(lm.Type);
            }
            // The undo keeps the mode that was changed, so undo and redo act on that same mode.
            return new SunVisibilityCommand(!Visible, lm, PrevAutoSettings);
        }
    }
}
