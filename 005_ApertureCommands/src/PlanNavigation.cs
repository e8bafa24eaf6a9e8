// Public entry to the commands that step the selection through the level plan's walls, doors and
// windows, roofs and dormers, for MiroTo's navigation panel (ObjectsNavigationPanel). The first
// commit lacks it.
namespace ApertureCommands
{
    public static class PlanNavigation
    {
        public static void NextWall()
        {
            new NextWallCommand(string.Empty).Invoke(true);
        }

        public static void PreviousWall()
        {
            new SelectPreviousWall(string.Empty).Invoke(true);
        }

        public static void NextDoorWin()
        {
            new SelectNextApertureCommand(string.Empty).Invoke(true);
        }

        public static void PreviousDoorWin()
        {
            new SelectPreviousApertureCommand(string.Empty).Invoke(true);
        }

        public static void NextRoof()
        {
            new SelectNextRoofDormerCommand(string.Empty).Invoke(true);
        }

        public static void PreviousRoof()
        {
            new SelectPreviousRoofDormerCommand(string.Empty).Invoke(true);
        }

        public static void NextRoofDormer()
        {
            new NextDormerCommand(string.Empty).Invoke(true);
        }

        public static void PreviousRoofDormer()
        {
            new PreviousDormerCommand(string.Empty).Invoke(true);
        }
    }
}
