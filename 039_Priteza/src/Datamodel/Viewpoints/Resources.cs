/*
 * Holds the English display names of the automatic viewpoints as constants visible only inside
 * this assembly.
 */
namespace Priteza.Datamodel.Viewpoints
{
    /// <summary>
    /// Display names of the automatic viewpoints.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// Const strings are copied into the calling code when it is built, so callers pick up a
        /// changed text only after they are rebuilt.
        /// </summary>
        public const string STR_AUTO_VIEWPOINT_NAME_ABOVE_TOILET = "Above toilet";
        public const string STR_AUTO_VIEWPOINT_NAME_SIDE_VIEW_OF_TOILET = "Side view of toilet";
        public const string STR_AUTO_VIEWPOINT_NAME_SIDE_VIEW_OF_WASHBASIN_ARMATURE = "Side view of washbasin armature";
        public const string STR_AUTO_VIEWPOINT_NAME_SITTING_IN_BATH = "Sitting in bath";
        public const string STR_AUTO_VIEWPOINT_NAME_SITTING_ON_TOILET = "Sitting on toilet";
        public const string STR_AUTO_VIEWPOINT_NAME_TOP = "Top";
        public const string STR_AUTO_VIEWPOINT_NAME_TO_CORNER = "To corner";
        public const string STR_AUTO_VIEWPOINT_NAME_TO_DOOR = "To door";
        public const string STR_AUTO_VIEWPOINT_NAME_TO_LARGEST_WALL = "To largest wall";
    }
}
