using Priteza.Datamodel.Architect.Apertures;

namespace Priteza.Framework.Util
{
    /// <summary>
    /// Classifies aperture types. A type listed in neither IsDoor nor IsWindow returns false from
    /// both.
    /// </summary>
    public static class ApertureTypeHelper
    {

        /// <summary>
        /// True if apertureType represents one of the standardised din door types
        /// </summary>
        /// <param name="apertureType"></param>
        public static bool IsDinDoor(ApertureTypes apertureType)
        {
            // Only these four DIN types count; every other value returns false.
            switch (apertureType)
            {
                case ApertureTypes.DIN_OneAndHalfDoors:
                case ApertureTypes.DIN_OneDoorLeft:
                case ApertureTypes.DIN_OneDoorRight:
                case ApertureTypes.DIN_TwoDoors:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Returns True if the specified Aperture Type is a Door
        /// </summary>
        /// <param name="aType"></param>
        public static bool IsDoor(ApertureTypes aType)
        {
            // Plain and sliding single-leaf doors count as doors, together with their mirrored
            // variants in the next branch.
            if (aType == ApertureTypes.OneLeaf || aType == ApertureTypes.SlidingDoor1Leaf)
            {
                return true;
            }
            else if (aType == ApertureTypes.OneLeafDooorMirrored || aType == ApertureTypes.SlidingDoor1LeafMirrored)
            {
                return true;
            }
            // Every DIN door type is also a door.
            return IsDinDoor(aType);
        }

        /// <summary>
        /// Returns True if the specified Aperture Type is a Window
        /// </summary>
        /// <param name="aType"></param>
        public static bool IsWindow(ApertureTypes aType)
        {
            // Windows are matched by an explicit list only, and roof windows are included. No type
            // is both a door and a window here.
            if (aType == ApertureTypes.DoubleHungWindow || aType == ApertureTypes.SingleHungWindow)
            {//if
                return true;
            }//if
            else if (aType == ApertureTypes.WindowSash || aType == ApertureTypes.RoofWindow || aType == ApertureTypes.TripleCasement)
            {//else if
                return true;
            }//else if
            else if (aType == ApertureTypes.WindowFixedTopHalfTurned || aType == ApertureTypes.WindowBottomHalfTurned || aType == ApertureTypes.WindowTopSmallTurned)
            {//else if
                return true;
            }//else if
            else if (aType == ApertureTypes.WindowTopSmallInside || aType == ApertureTypes.WindowBottomLargeInside || aType == ApertureTypes.WindowFixedTopHalfInside)
            {//else if
                return true;
            }//else if
            return false;
        }
    }
}
