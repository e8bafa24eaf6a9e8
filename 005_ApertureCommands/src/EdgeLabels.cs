/*
 * Maps model items to selection commands and display labels. ApplyChildCommand picks and runs the
 * command for a wall face, mural, half aperture or mural face, and ignores levels and rooms.
 * GetChildLabel builds a label from the item's type, and GetAssociatedLabel builds on it with
 * labels specific to room and mural view modes.
 */
using System;
using DralaVan;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Output;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.Tiles.Tiling.TileOffcuts;

namespace ApertureCommands
{
    public class EdgeLabels
    {

        /// <summary>
        /// The class has only static members, and the private constructor blocks creating
        /// instances.
        /// </summary>
        private EdgeLabels()
        {
        }

        /// <summary>
        /// Items of any other type fall through without running a command.
        /// </summary>
        public static void ApplyChildCommand(AbstractChild item)
        {
            if (item is Level || item is Room)
                return;
            if (item is WallFace)
            {
                SelectWall cmd = new SelectWall("!", ((WallFace)item).Wall);
                cmd.Invoke(true);
            }
            else if (item is Mural)
            {
                PlaceMuralCommand cmd = new PlaceMuralCommand((Mural)item);
                cmd.Invoke(true);
            }
            else if (item is HalfAperture)
            {
                SetCurrentHalfApertureCommand cmd = new SetCurrentHalfApertureCommand((HalfAperture)item);
                cmd.Invoke(true);
            }
            else if (item is ConstructionFace && item.Parent is Mural)
            {
                // A construction face is handled only when its parent is a mural.
                SelectFaceCommand2 cmd = new SelectFaceCommand2((ConstructionFace)item);
                cmd.Invoke(true);
            }
        }

        public static string GetChildLabel(AbstractChild item)
        {
            // The type checks run in order and the first match wins. An item matching none of them
            // falls back to ToString.
            if (item is Level)
                return FrameworkStrings.LEVEL;
            else if (item is Room)
                return FrameworkStrings.ROOM;
            else if (item is WallFace)
                return FrameworkStrings.WALL + " " + ((WallFace)item).Wall.ID;
            else if (item is Mural || item is HalfAperture)
            {
                // Murals and half apertures share the short object name.
                return Get.GetObjectShortName(item);
            }
            else if (item is ConstructionFace && item.Parent is Mural)
                return Get.GetObjectShortName(item.Parent) + "/" + ((ConstructionFace)item).Index;
            else if (item is CustomOutputPage)
                return CommandsStrings.CUSTOM_OUTPUT_PAGE + " " + item.ID;
            else if (item is OutputElevationData)
            {
                string outputElevationData = ((OutputElevationData)item).Name;
                // An empty or missing name falls back to the item ID.
                if (string.IsNullOrEmpty(outputElevationData))
                    return FrameworkStrings.ELEVATION + " " + item.ID;
                return FrameworkStrings.ELEVATION + " " + outputElevationData + " - " + outputElevationData;
            }
            else if (item is TileReuseData)
                return "Tile Reuse " + " " + item.ID;
            return item.ToString();
        }

        public static string GetAssociatedLabel(AssociatedMode associatedMode)
        {
            // Both mode fields are cast straight to the enums, so the stored values must match
            // those enum values.
            WorkModeCategory workModeCategory = (WorkModeCategory)associatedMode.WorkModeCategory;
            ViewModes viewMode = (ViewModes)associatedMode.ViewMode;
            // The child label is built up front but is used only by the mural-top and technical
            // branches and the final fallback.
            string description = GetChildLabel(associatedMode.Object);
            // Order matters. The RoomInformationEdit check runs before the room-type checks, and
            // PlanView and CeilingView are checked before the Room category, which also yields
            // the floor label.
            if (viewMode == ViewModes.RoomInformationEdit)
            {
                return FrameworkStrings.ROOM_INFORMATION;
            }
            else if (viewMode == ViewModes.PlanView && associatedMode.Object is Room)
            {
                return FrameworkStrings.FLOOR;
            }
            else if (viewMode == ViewModes.CeilingView && associatedMode.Object is Room)
            {
                return FrameworkStrings.CEILING;
            }
            else if (workModeCategory == WorkModeCategory.Room && associatedMode.Object is Room)
            {
                return FrameworkStrings.FLOOR;
            }
            else if (viewMode == ViewModes.MuralTopViewEdit && associatedMode.Object is Mural)
            {
                return description + " / " + FrameworkStrings.MURAL_TOP;
            }
            else if (viewMode == ViewModes.TechnicalPlanView)
            {
                // In the technical plan view a room is labelled as the floor. Any other object
                // keeps its child label, and the technical suffix is added in both cases.
                if (associatedMode.Object is Room)
                {
                    description = FrameworkStrings.FLOOR;
                }
                return description + " (" + FrameworkStrings.TECHNICAL + ")";
            }
            return description;
        }
    }
}
