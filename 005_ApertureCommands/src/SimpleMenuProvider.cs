/*
 * Supplies a primary menu with one group of roof element and roof bevel commands, the same in
 * every view mode. The secondary menu is not overridden.
 */
using Priteza.Framework.UI;

namespace ApertureCommands
{
    public class SimpleMenuProvider : DefaultMenuProvider
    {
        private static EntryGroup RoofMenu()
        {
            return new EntryGroup()
            {
                new RoofElementCommand(),
                new RoofBevelCommand()
            };
        }

        protected override EntryGroup BuildPrimaryMenu(ViewModes mode)
        {
            return new EntryGroup() { RoofMenu() };
        }
    }
}
