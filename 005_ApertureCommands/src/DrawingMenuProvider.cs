/*
 * Supplies the wall drawing menus. The primary group holds wall visibility actions, knot and wall
 * connection actions, and a group with the split-wall and shared-knot actions. The secondary group
 * holds only the wall properties action. Neither builder reads the mode argument, so the menus are
 * the same in every view mode.
 */
using Priteza.Framework.UI;

namespace ApertureCommands
{
    public class DrawingMenuProvider : DefaultMenuProvider
    {
        protected override EntryGroup BuildPrimaryMenu(ViewModes mode)
        {
            return new EntryGroup()
            {
                WallVisibilityMenu(),
                WallMenu(),
                new EntryGroup()
                {
                    new SplitWallAction(),
                    new SharedKnotAction()
                },
            };
        }

        private static EntryGroup WallVisibilityMenu()
        {
            return new EntryGroup()
            {
                new HideWallsAction(),
                new ShowWallsAction(),
                new ToggleToolAction(),
                new WallsNewProjectAction()
            };
        }

        private static EntryGroup WallMenu()
        {
            return new EntryGroup()
            {
                new OpenKnotsAction(),
                new ConnectWallsAction()
            };
        }
        protected override EntryGroup BuildSecondaryMenu(ViewModes mode)
        {
            return new EntryGroup()
            {
                new WallPropertiesAction()
            };
        }
    }
}
