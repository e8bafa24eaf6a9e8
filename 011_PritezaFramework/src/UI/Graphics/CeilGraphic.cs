/*
 * Draws the ceiling view of one room on a level graphic. DrawCeil runs fixed steps in order:
 * ceiling regions, wall faces, floor outlines of the level's rooms, apertures, visible murals,
 * technical ceiling regions and the room objects on the ceiling. Several steps depend on output
 * mode and the active drawing layers. Floor outlines appear only on screen, while wall numbers and
 * object dimensions appear only in output with their layers on.
 */
using System.Drawing;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Output;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Geom2D.Shapes;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Priteza.Datamodel.Regions;

namespace Priteza.Framework.UI.Graphics
{
    public sealed class CeilGraphic : LevelGraphic2D
    {
        /// <summary>
        /// The steps run one after another, so murals, technical regions and ceiling objects are
        /// drawn after the walls and regions.
        /// </summary>
        public void DrawCeil(Room room)
        {
            DrawCeilingRegion(room);

            DrawWalls(room);

            DrawFloors(room.Level);

            // zeichne Aussparungen mitten aus der Decke
            DrawApertures(room, false, true, skipCeilApertures: false);

            DrawVisibleMurals(room);

            DrawTechnicalCeilingRegion(room);

            DrawCeilingObjects(room);
        }

        public void DrawCeilingRegion(Room room)
        {
            var showCSWLayer = ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.CSW);
            var showControllingDimensions = ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.ControllingDimensions);
            var showAreaLayer = ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.RoomName);
            var showCeilingLayer = ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.TrapezesDdivider);

            // Regions are skipped while navigating and when region drawing is off. The ceiling
            // layer flag comes from the TrapezesDdivider layer.
            if (EnableDrawRegions && !NavigationMode)
            {
                DrawSurfaceTechnicalRegions(
                       room.Ceil.Surface,
                       OutputMode,
                       room,
                       showCeilingLayer,
                       showCSWLayer,
                       showControllingDimensions,
                       showAreaLayer,
                       false,
                       false);
            }
        }
      
        private void DrawFloors(Level level)
        {
            // As in the plan view, the floor outlines of the level's rooms are drawn on screen only.
            if (OutputMode || NavigationMode)
                return;
            foreach (Room room in level.Rooms)
                DrawRoomFace(room);
        }

        private void DrawWalls(Room room)
        {
            DrawWallFaces(room);

            // nummer der wände anzeigen, wenn ausgewählt
            if (OutputMode && ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.Names))
            {
                // Numbers are drawn for the walls of the whole level, not only for this room's
                // walls.
                DrawWallNumbers(room.Level);
            }
        }

        private void DrawVisibleMurals(Room room)
        {
            // Dimensions are added only in output mode with the dimension layer on; the flag is
            // worked out once for all murals.
            var showDimensions = OutputMode && ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.dimensionLayer);

            var murals = OutputShell.GetVisibleMuralsOnCeiling(room);

            foreach (var mural in murals)
            {
                // Shadowing is checked for each mural and passed on to DrawMural.
                var isShadowing = IsShadowingObject(mural);
                DrawMural(mural, false, false, false, isShadowing);

                if (showDimensions)
                {
                    DrawObjectDimensions(mural);
                }
            }
        }

        private void DrawCeilingObjects(Room room)
        {
            bool showDimensions = OutputMode && ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.dimensionLayer);

            var objs = OutputShell.GetVisibleRoomObjectsOnCeiling(room);

            foreach (var roomObject in objs)
            {
                var isShadowing = IsShadowingObject(roomObject);
                DrawRoomObject(roomObject, false, false, false, isShadowing);

                if (showDimensions)
                {
                    DrawObjectDimensions(roomObject);
                }
            }
        }

        private void DrawTechnicalCeilingRegion(Room room)
        {
            if (!ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.TechnicalDevices))
            {
                return;
            }

            // The pen is black in output and the tile border colour on screen. One pen serves
            // every technical region and is disposed after the loop.
            Pen p = new Pen(OutputMode ? Color.Black : TileBorderColor);
            // Only the technical regions of the ceiling's main region are filled; area labels
            // follow the AreaName layer.
            foreach (TechnicalRegion tRegion in room.Ceil.Surface.MainRegion.TechnicalRegions)
            {
                FillTechnicalRegion(p, tRegion.TechnicalType, tRegion.Area);
                if (ActiveDrawingLayers.IsEnabled(DrawingLayersTypes.AreaName))
                {
                    DrawAreaSizeLabel(tRegion.Area);
                }
            }
            p.Dispose();
        }
    }
}
