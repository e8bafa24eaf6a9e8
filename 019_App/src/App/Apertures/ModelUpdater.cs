/*
 * Maps tab-page values onto the edit state of a TransformObjectTool, with each getter reading one
 * of the tool's ModifiedObject properties and each setter writing one. Several methods only
 * forward to another, so two names can reach the same property; the dormer width and distance, for
 * instance, share the aperture's width and location X. A null tool makes every getter return NaN
 * and every setter do nothing. Nothing here writes to the document itself.
 */
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI.Tools.Transform;

namespace App.Apertures
{
    /// <summary>
    /// The tab pages' values in local editing mode: they are read from and written to the object
    /// that the view's transform tool edits, which applies them when the edit is accepted.
    /// </summary>
    internal static class ModelUpdater
    {
        /// <summary>
        /// Gives the same value as LocalDWFrontWidthWidth, which is the tool's modified width.
        /// </summary>
        public static DoubleEx GetRoofDormerWidth(TransformObjectTool tool)
        {
            return LocalDWFrontWidthWidth(tool);
        }

        public static DoubleEx GetRoofDormerDistanceX(TransformObjectTool tool)
        {
            return LocalDWFront(tool);
        }

        public static void SetRoofDormerWidth(TransformObjectTool tool, double width)
        {
            SetLocalDWFrontWidth(tool, width);
        }

        /// <summary>
        /// Writes location X, the property that LocalDWFront and GetRoofDormerDistanceX read, not
        /// the width.
        /// </summary>
        public static void SetRoofDormerDistanceX(TransformObjectTool tool, double distanceX)
        {
            SetLocalDWFrontWidthWidth(tool, distanceX);
        }

        // The aperture fields: in the face the edited outline's width and thickness are the
        // aperture's width and height, its location X and Y the distance and mounting height.

        public static DoubleEx LocalDWFrontWidthWidth(TransformObjectTool tool)
        {
            // With no tool this returns DoubleEx.NaN, and the other getters follow the same rule.
            return tool == null ? DoubleEx.NaN : new DoubleEx(tool.ModifiedObjectWidth);
        }

        public static DoubleEx LocalDWFrontWidthHeight(TransformObjectTool tool)
        {
            return tool == null ? DoubleEx.NaN : new DoubleEx(tool.ModifiedObjectThickness);
        }

        /// <summary>
        /// Unlike its neighbours, this returns a plain double, which is NaN when there is no tool.
        /// </summary>
        public static double LocalDWFrontWidthY(TransformObjectTool tool)
        {
            return tool == null ? double.NaN : tool.ModifiedObjectLocationY;
        }

        public static DoubleEx LocalDWFront(TransformObjectTool tool)
        {
            return tool == null ? DoubleEx.NaN : new DoubleEx(tool.ModifiedObjectLocationX);
        }

        public static DoubleEx GlobalDWFrontXPos(TransformObjectTool tool)
        {
            return tool == null ? DoubleEx.NaN : new DoubleEx(tool.ModifiedObjectUserLocationX);
        }

        public static void SetLocalDWFrontWidth(TransformObjectTool tool, double width)
        {
            if (tool != null)
                tool.ModifiedObjectWidth = width;
        }

        public static void SetLocalDWFrontWidthWidth(TransformObjectTool tool, double distance)
        {
            if (tool != null)
                tool.ModifiedObjectLocationX = distance;
        }

        public static void SetLocalDWFrontWidthHeight(TransformObjectTool tool, double height)
        {
            if (tool != null)
                tool.ModifiedObjectThickness = height;
        }

        /// <summary>
        /// Forwards to SetLocalDWFrontWidthHeight, so it writes ModifiedObjectThickness, the value
        /// that LocalDWFrontWidthHeight reads.
        /// </summary>
        public static void SetGlobalDWFrontYPos(TransformObjectTool tool, double height)
        {
            SetLocalDWFrontWidthHeight(tool, height);
        }

        public static void SetLocalDWFrontY(TransformObjectTool tool, double mountingHeight)
        {
            if (tool != null)
                tool.ModifiedObjectLocationY = mountingHeight;
        }

        /// <summary>
        /// Forwards to SetLocalDWFrontY, so both names write ModifiedObjectLocationY.
        /// </summary>
        public static void SetLocalDWFrontWidthY(TransformObjectTool tool, double mountingHeight)
        {
            SetLocalDWFrontY(tool, mountingHeight);
        }

        /// <summary>
        /// ModifiedObjectUserLocationX is a separate property from ModifiedObjectLocationX, and
        /// GlobalDWFrontXPos reads it back.
        /// </summary>
        public static void SetGlobalDWFrontXPos(TransformObjectTool tool, double x)
        {
            if (tool != null)
                tool.ModifiedObjectUserLocationX = x;
        }
    }
}
