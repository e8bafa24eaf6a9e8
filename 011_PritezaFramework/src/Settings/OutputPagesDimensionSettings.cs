/*
 * Holds, in static fields shared process-wide, which dimension categories output pages show for
 * each kind of view, as GeneralDimensionTypes flag sets. There are four mutable sets (level, room
 * floor, room ceiling and room elevation), each with defaults and a property. GetDimensionTypes
 * maps a pair of work mode category and view mode to one of these sets, and SetActive maps the
 * same pair to the set in which it turns a flag on or off. The Available properties return fixed
 * masks that are independent of the mutable sets.
 */
using Priteza.Datamodel.Output;
using Priteza.Framework.UI;

namespace Priteza.Framework.Settings
{
    public static class OutputPagesDimensionSettings
    {
        /// <summary>
        /// Default flag sets. Floor and ceiling start identical, and elevation carries
        /// WallTilesExcluded instead of Materials and Decors.
        /// </summary>
        private static GeneralDimensionTypes levelDimensionTypes =
                                GeneralDimensionTypes.TotalArea |
                                GeneralDimensionTypes.Walls;
        private static GeneralDimensionTypes roomFloorDimensionTypes =
                                GeneralDimensionTypes.Tiles |
                                GeneralDimensionTypes.Materials |
                                GeneralDimensionTypes.Grouts |
                                GeneralDimensionTypes.Decors;
        private static GeneralDimensionTypes roomCeilingDimensionTypes =
                                GeneralDimensionTypes.Tiles |
                                GeneralDimensionTypes.Materials |
                                GeneralDimensionTypes.Grouts |
                                GeneralDimensionTypes.Decors;
        private static GeneralDimensionTypes roomElevationDimensionTypes =
                                GeneralDimensionTypes.Tiles |
                                GeneralDimensionTypes.WallTilesExcluded |
                                GeneralDimensionTypes.Grouts;

        public static GeneralDimensionTypes LevelDimensionTypes
        {
            get { return levelDimensionTypes; }
            set { levelDimensionTypes = value; }
        }

        public static GeneralDimensionTypes RoomFloorDimensionTypes
        {
            get { return roomFloorDimensionTypes; }
            set { roomFloorDimensionTypes = value; }
        }

        public static GeneralDimensionTypes RoomCeilingDimensionTypes
        {
            get { return roomCeilingDimensionTypes; }
            set { roomCeilingDimensionTypes = value; }
        }

        public static GeneralDimensionTypes RoomElevationDimensionTypes
        {
            get { return roomElevationDimensionTypes; }
            set { roomElevationDimensionTypes = value; }
        }
        

        /// <summary>
        /// Built anew on each get from constant flags, so it never reflects changes made through
        /// SetActive.
        /// </summary>
        public static GeneralDimensionTypes AllRoomDimensionTypes
        {
            get
            {
                return GeneralDimensionTypes.Tiles |
                                GeneralDimensionTypes.Materials |
                                GeneralDimensionTypes.Grouts |
                                GeneralDimensionTypes.Decors |
                                GeneralDimensionTypes.Walls;
            }
        }

        public static GeneralDimensionTypes AvailableLevelDimensionTypes
        {
            get { return AllRoomDimensionTypes; }
        }

        public static GeneralDimensionTypes AvailableRoomFloorDimensionTypes
        {
            get { return AllRoomDimensionTypes; }
        }

        public static GeneralDimensionTypes AvailableCeilingDimensionTypes
        {
            get { return AllRoomDimensionTypes; }
        }

        public static GeneralDimensionTypes AvailableRoomElevationDimensionTypes
        {
            // Clears the Materials bit from the full mask, which leaves Tiles, Grouts, Decors and
            // Walls.
            get { return AllRoomDimensionTypes & ~GeneralDimensionTypes.Materials; }
        }


        /// <summary>
        /// Gets the dimension types using the workModeCategories and viewMode.
        /// </summary>
        /// <param name="workModeCategory">Has to be one of WorkModeCategory.Level,WorkModeCategory.Room.</param>
        /// <param name="viewMode">Has to be one of ViewModes.</param>
        public static GeneralDimensionTypes GetDimensionTypes(int workModeCategory, int viewMode)
        {           
            // A Room category picks the ceiling set for Ceiling, the elevation set for Mural,
            // Wall, SideElevation or MuralCaps, and the floor set for any other view, including
            // Floor.
            if (workModeCategory == (int)WorkModeCategory.Room)
            {
                if (viewMode == (int)ViewModes.Ceiling)
                {
                    return RoomCeilingDimensionTypes;
                }
                else if (viewMode == (int)ViewModes.Mural ||
                         viewMode == (int)ViewModes.Wall ||
                         viewMode == (int)ViewModes.SideElevation ||
                         viewMode == (int)ViewModes.MuralCaps)
                {
                    return RoomElevationDimensionTypes;
                }
                else
                {
                    return RoomFloorDimensionTypes;
                }
            }
            else if (workModeCategory == (int)WorkModeCategory.Level)
            {
                // At Level, the Mural and Wall views read the room elevation set and MuralCaps
                // reads the room floor set. A change made through one category therefore shows up
                // in the other.
                if (viewMode == (int)ViewModes.Mural ||
                    viewMode == (int)ViewModes.Wall)
                {
                    return RoomElevationDimensionTypes;
                }
                else if (viewMode == (int)ViewModes.MuralCaps)
                {
                    return RoomFloorDimensionTypes;
                }
                else
                {
                    return LevelDimensionTypes;
                }
            }
            else
            {
                // An unknown category yields no flags. IsEnabled on that result is true only for a
                // type of 0.
                return 0;
            }
        }

        /// <summary>
        /// Requires every bit of type to be set. With Tiles|Grouts, asking for Tiles gives true,
        /// while asking for Tiles|Materials gives false because Materials is missing. A type of 0
        /// always gives true.
        /// </summary>
        public static bool IsEnabled(GeneralDimensionTypes dimensionTypes, GeneralDimensionTypes type)
        {
            return ((dimensionTypes & type) == type);
        }

        public static bool IsEnabled(int workModeCategory, int viewMode, GeneralDimensionTypes type)
        {
            return ((GetDimensionTypes(workModeCategory, viewMode) & type) == type);
        }


        /// <summary>
        /// Mirrors the mapping in GetDimensionTypes so that a toggle lands in the set that is later
        /// read, and an unknown category changes nothing.
        /// </summary>
        public static void SetActive(int workModeCategory, int viewMode, GeneralDimensionTypes type, bool active)
        {
            if (workModeCategory == (int)WorkModeCategory.Room)
            {
                // Room floor changes only for ViewModes.Floor. A Room view that is not listed here
                // changes no set, although GetDimensionTypes reports the floor set for it.
                if (viewMode == (int)ViewModes.Floor)
                {
                    SetDimensionType(ref roomFloorDimensionTypes, type, active);
                }
                else if (viewMode == (int)ViewModes.Ceiling)
                {
                    SetDimensionType(ref roomCeilingDimensionTypes, type, active);
                }
                else if (viewMode == (int)ViewModes.Wall ||
                         viewMode == (int)ViewModes.Mural ||
                         viewMode == (int)ViewModes.MuralCaps ||
                         viewMode == (int)ViewModes.SideElevation)
                {
                    SetDimensionType(ref roomElevationDimensionTypes, type, active);
                }
            }
            else if (workModeCategory == (int)WorkModeCategory.Level)
            {
                if (viewMode == (int)ViewModes.Mural ||
                    viewMode == (int)ViewModes.Wall)
                {
                    SetDimensionType(ref roomElevationDimensionTypes, type, active);
                }
                else if (viewMode == (int)ViewModes.MuralCaps)
                {
                    SetDimensionType(ref roomFloorDimensionTypes, type, active);
                }
                else
                {
                    SetDimensionType(ref levelDimensionTypes, type, active);
                }
            }
        }


        /// <summary>
        /// A flag is set with OR and cleared with AND NOT. Clearing Grouts from Tiles|Grouts leaves
        /// Tiles, and setting a bit that is already present changes nothing.
        /// </summary>
        private static void SetDimensionType(ref GeneralDimensionTypes dimensionTypes, GeneralDimensionTypes type, bool active)
        {
            if (active)
                dimensionTypes = dimensionTypes | type;
            else
                dimensionTypes = dimensionTypes & ~type;
        }
    }
}
