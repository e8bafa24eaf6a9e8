/*
 * Supplies a primary menu with the sun visibility and sun shadow toggles, whatever the view mode.
 */
using Priteza.Framework.UI;

namespace ApertureCommands
{
    public class ViewMenuProvider2 : DefaultMenuProvider
    {
        protected override EntryGroup BuildPrimaryMenu(ViewModes mode)
        {
            return new EntryGroup()
            {
                new ToggleSunVisibilityCommand(), new ToggleSunShadowCommand()
            };
        }
    }
}
