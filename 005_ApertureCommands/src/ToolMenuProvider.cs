/*
 * Supplies a primary menu of three single-entry groups: the dormer command, an editing-mode switch
 * and the dormer view command. The view mode is not read, and the secondary menu is not
 * overridden.
 */
using Priteza.Framework.UI;

namespace ApertureCommands
{
    public class ToolMenuProvider : DefaultMenuProvider
    {
        private static EntryGroup DormerMenu()
        {
            return new EntryGroup()
                            {
                                new DormerCommand()
                            };
        }
        protected override EntryGroup BuildPrimaryMenu(ViewModes mode)
        {
            return new EntryGroup()
            {
                DormerMenu(),
                new EntryGroup() { new SwitchEditingModeCommand2() },
                new EntryGroup() { new DormerViewCommand() }
            };
        }
    }
}
