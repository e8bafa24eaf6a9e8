/*
 * Builds a complete sample room by issuing, in a fixed order, the same commands and helper calls a
 * user would trigger. It creates three walls and closes the room, then adds apertures, an arched
 * mural painted with a tinted stucco material, a row of room objects, a lower mural, a group of
 * murals around an opening with tiled regions and a decor patch, more murals on another wall, and
 * an attached object, and it ends on a 3D front view. Most steps take no target and rely on the UI
 * mode, view mode, selected wall or region, and the current mural or object left by earlier steps.
 * Right after several commands the code reads Get.CurMural or Get.CurRoomObject to capture what
 * was just created, so reordering calls changes what later steps act on. ScenarioHelpers supplies
 * the mode switches, tile lookups and object loading, and CreateStuccoMaterial builds the paint
 * material.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework;
using Priteza.Framework.Forms.MaterialAssistant;
using Priteza.Framework.Materials;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Framework.UI.Tools.Util;
using Priteza.Framework.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes.BorderTools;
using Priteza.Geom2D.Shapes;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace ApertureCommands
{
    /// <summary>
    /// Runs as an UndoableOperation through ScenarioHelpers, and all of its work happens in
    /// ExecuteCore.
    /// </summary>
    public class MuralLayoutScenario : ScenarioHelpers
    {
        /// <summary>
        /// One linear script with no early exits, in which each block switches mode and view before
        /// acting.
        /// </summary>
        protected override void ExecuteCore()
        {
            DelayMilliseconds = 5;
            // The room spans roomWidth along x and roomLength along y, and the later corner
            // points, mural outlines and object positions are derived from these two values.
            double roomWidth = 4000.0;
            double roomLength = 5300.0;
            string wallCommandName = "Create wall";
            string sanitaryCommandName = "Create sanitary object";
            string muralCommandName = "Create mural";
            Point2D rightFront = new Point2D(roomWidth, 0.0);
            Point2D rightBack = new Point2D(roomWidth, roomLength);
            Point2D leftBack = new Point2D(0.0, roomLength);
            // The walls run (0,0)→(4000,0)→(4000,5300)→(0,5300), so the edge from (0,5300) back to
            // the origin gets no wall command of its own and CloseRoom is called afterwards.
            InvokeCommand(new WallCreateCommand(wallCommandName, Point2D.Zero, rightFront));
            InvokeCommand(new WallCreateCommand(wallCommandName, rightFront, rightBack));
            InvokeCommand(new WallCreateCommand(wallCommandName, rightBack, leftBack));
            ApertureUtilities.CloseRoom();
            // wallHeight also sets the top of the arch outline and the height of later murals, so
            // changing it moves those as well.
            double wallHeight = 2800.0;
            ApertureUtilities.B(wallHeight);
            ScenarioHelpers.ChangeUIMode(WorkModes.APERTURE_MODE);
            ScenarioHelpers.ChangeViewMode2(ViewModes.DF_WALLS);
            // The door point x = -100 lies 100 outside the x = 0 edge, the side that got no
            // explicit wall command.
            ApertureUtilities.aav(new ApertureConstructor(ApertureTypes.FOLDED_DOOR, string.Empty), new Point2D(-100.0, 1000.0));
            ApertureUtilities.aav(OpeningDirections.RIGHT);
            ApertureUtilities.h(800.0);
            ApertureUtilities.H(3850.0);
            // The mode and view are set again before the second aperture, because other calls have
            // run since the last switch.
            ScenarioHelpers.ChangeUIMode(WorkModes.APERTURE_MODE);
            ScenarioHelpers.ChangeViewMode2(ViewModes.DF_WALLS);
            // The window point is (2000, 5400), which lies 100 beyond the back wall at y = 5300
            // and at the middle of its 4000 width.
            ApertureUtilities.aav(new ApertureConstructor(ApertureTypes.FOLDED_WINDOW_1, string.Empty), new Point2D(2000.0, roomLength + 100.0));
            ApertureUtilities.G(90.0);
            ApertureUtilities.h(810.0);
            ApertureUtilities.H(1960.0);
            ApertureUtilities.aav(OpeningDirections.RIGHT);
            ApertureUtilities.g(1910.0);
            Tile floorTile = ScenarioHelpers.GetTileById(106283u);
            SimpleSchema floorSchema = new SimpleSchema(floorTile);
            SimpleSchema rotatedFloorSchema = new SimpleSchema(floorTile);
            // Math.PI / 4 sets the tile angle to 45 degrees.
            rotatedFloorSchema.TileAngle = Math.PI / 4.0;
            Tile trimTile = ScenarioHelpers.GetTileById(106284u);
            SimpleSchema trimSchema = new SimpleSchema(trimTile);
            SimpleSchema rotatedTrimSchema = new SimpleSchema(trimTile);
            rotatedTrimSchema.TileAngle = Math.PI / 4.0;
            Tile wallTile = ScenarioHelpers.GetTileById(102272u);
            ScenarioHelpers.GetTileById(102269u);
            ScenarioHelpers.GetTileById(102280u);
            ScenarioHelpers.GetTileById(102270u);
            Tile decorTile = ScenarioHelpers.GetTileById(102277u);
            // Tinted stucco with RGB (150, 209, 240), used for both ceiling regions and for every
            // mural fill region further down.
            RegionMaterial stuccoMaterial = CreateStuccoMaterial(Color.FromArgb(150, 209, 240));
            // Selects the first wall in the level's list before the front-wall view, so the mural
            // outline below is drawn on that wall.
            ApertureUtilities.SelectWall(Get.CurLevel.Walls[0]);
            ScenarioHelpers.ChangeViewMode2(ViewModes.DF_WALL_FRONT);
            ScenarioHelpers.ChangeUIMode(WorkModes.MURAL_MODE);
            // The arched outline is built as a chain of faces, each starting where the previous
            // one ends: up the left side from 1400 to 2800, across the top to x = 4000, and back
            // down to 1400.
            LightFaceCollection archFaces = new LightFaceCollection(new Line2DCollection());
            double archBaseHeight = 1400.0;
            // Twelve slots hold points 0–3 for the frame and 4–11 for the four arches written by
            // the loop.
            Point2D[] archPoints = new Point2D[12];
            archPoints[0] = new Point2D(0.0, archBaseHeight);
            archPoints[1] = new Point2D(0.0, wallHeight);
            archFaces.Add(new LightFace(archPoints[0], archPoints[1]));
            archPoints[2] = new Point2D(roomWidth, wallHeight);
            archFaces.Add(new LightFace(archPoints[1], archPoints[2]));
            archPoints[3] = new Point2D(roomWidth, archBaseHeight);
            archFaces.Add(new LightFace(archPoints[2], archPoints[3]));
            // archIndex takes the values 0, 2, 4 and 6, so integer division archIndex / 2 gives
            // 0–3 and the loop builds four arches.
            for (int archIndex = 0; archIndex < 7; archIndex += 2)
            {
                // The arches start at x = 3800, 2850, 1900 and 950 and end at 3050, 2100, 1150 and
                // 200, so each spans 750, with a flat 200 piece between them.
                double archStart = roomWidth - 200.0 - 950 * (archIndex / 2);
                archPoints[archIndex + 4] = new Point2D(archStart, archBaseHeight);
                // This straight face joins the previous end point to the arch start: on the first
                // pass it runs from the frame corner (4000,1400) to (3800,1400), and on later
                // passes it spans the 200 gap.
                archFaces.Add(new LightFace(archPoints[archIndex + 3], archPoints[archIndex + 4]));
                archPoints[archIndex + 5] = new Point2D(roomWidth - 950 * (1 + archIndex / 2), archBaseHeight);
                // Each arc is built from its two base points plus (archStart, 750), a point below
                // the 1400 base line.
                LightFace arcFace = new LightFace(Arc2D.ConstructArcBy2Points(archPoints[archIndex + 4], archPoints[archIndex + 5], new Point2D(archStart, 750.0), false));
                archFaces.Add(arcFace);
            }
            // This writes (200, 1400), the same value the last loop pass stored in this slot.
            archPoints[11] = new Point2D(200.0, archBaseHeight);
            archFaces.Add(new LightFace(archPoints[10], archPoints[11]));
            // This face closes the chain back to the left side at (0, 1400).
            archFaces.Add(new LightFace(archPoints[11], archPoints[0]));
            InvokeCommand(new CreateVerticalMuralCommand(muralCommandName, archFaces));
            MuralSizing.y(200.0);
            MuralSizing.adx(400.0, false);
            ScenarioHelpers.ChangeUIMode(WorkModes.PAINTING_MODE);
            // aex is passed no region, so a region is selected in ceiling view right before each
            // call with the stucco material.
            RegionCommands.SelectRegionAtPoint(new Point2D(-2000.0, -1000.0), ViewModes.DF_CEILING, 0.0);
            AutoEdgeCommand.aex(stuccoMaterial);
            RegionCommands.SelectRegionAtPoint(new Point2D(2000.0, -1000.0), ViewModes.DF_CEILING, 0.0);
            AutoEdgeCommand.aex(stuccoMaterial);
            // The loop walks the faces of the current mural, which is the arched one since no
            // other mural has been created yet.
            foreach (ConstructionFace face in Get.CurMural.Faces)
            {
                // The direct cast throws InvalidCastException if a face's MainRegion is not a
                // FilledRegion, and faces whose FillRegion is null are skipped.
                if (((FilledRegion)face.Surface.MainRegion).FillRegion != null)
                {
                    RegionCommands.SelectSingleRegion(((FilledRegion)face.Surface.MainRegion).FillRegion);
                    AutoEdgeCommand.aex(stuccoMaterial);
                }
            }
            ScenarioHelpers.ChangeUIMode(WorkModes.SANITARY_MODE);
            // Places five objects: for columnIndex 0–4 the first point x is 200, 1000, 1800, 2600,
            // 3400, and the value passed to adw is 100, 1050, 2000, 2950, 3900.
            for (int columnIndex = 0; columnIndex < 5; columnIndex++)
            {
                InvokeCommand(new SceneObject2(sanitaryCommandName, ScenarioHelpers.LoadDrametroRoomObject("DE", "SAU1"), new Point2D(200 + 800 * columnIndex, 200.0), new Point2D(20 + 800 * columnIndex, 200.0)));
                MuralSizing.aee(200.0, true);
                MuralSizing.adv(archBaseHeight, false);
                MuralSizing.adw(100 + 950 * columnIndex, false);
                MuralSizing.adx(400.0, false);
            }
            // This is read once after the loop, and the result becomes the top edge of the lower
            // mural outline.
            double lowerHeight = archBaseHeight - MuralSizing.n().Value;
            ScenarioHelpers.ChangeUIMode(WorkModes.MURAL_MODE);
            // Closed rectangle from the origin to (4000, lowerHeight), with four faces ending back
            // at the origin.
            LightFaceCollection lowerFaces = new LightFaceCollection(new Line2DCollection());
            lowerFaces.Add(new LightFace(Point2D.Zero, new Point2D(0.0, lowerHeight)));
            lowerFaces.Add(new LightFace(new Point2D(0.0, lowerHeight), new Point2D(roomWidth, lowerHeight)));
            lowerFaces.Add(new LightFace(new Point2D(roomWidth, lowerHeight), new Point2D(roomWidth, 0.0)));
            lowerFaces.Add(new LightFace(new Point2D(roomWidth, 0.0), Point2D.Zero));
            InvokeCommand(new CreateVerticalMuralCommand(muralCommandName, lowerFaces));
            MuralSizing.y(200.0);
            MuralSizing.adx(400.0, false);
            ScenarioHelpers.ChangeUIMode(WorkModes.TILING_MODE);
            AutoEdgeCommand.aex(floorSchema);
            AutoEdgeCommand.afg(TilePlaceModes.AUTOMATIC);
            // The floor region is picked in floor view at (2000, -100), and starting-point Center
            // is applied to it.
            RegionCommands.SelectRegionAtPoint(new Point2D(2000.0, -100.0), ViewModes.DF_FLOOR, 0.0);
            AutoEdgeCommand.aex(TiledRegion.StartingPointPosition.Center, false);
            AutoEdgeCommand.afk(TilePlaceModes.AUTOMATIC);
            ScenarioHelpers.ChangeViewMode2(ViewModes.DF_WALLS);
            ScenarioHelpers.ChangeUIMode(WorkModes.MURAL_MODE);
            // The connector point x = -100 is the same as the door's, on the side that has no
            // explicit wall command.
            InvokeCommand(new CreateMuralFromConnectorCommand(new MuralContext(CreateMuralType.VERTICAL), new Point2D(-100.0, 1700.0)));
            MuralSizing.Y(wallHeight);
            MuralSizing.y(2235.0);
            MuralSizing.x(200.0);
            MuralSizing.adw(3500.0, false);
            // Collects the two murals and the room object created in this block, each added right
            // after its command.
            ArrayList createdElements = new ArrayList();
            InvokeCommand(new CreateMuralFromConnectorCommand(new MuralContext(CreateMuralType.HORIZONTAL), new Point2D(1000.0, 1800.0)));
            MuralSizing.Y(480.0);
            MuralSizing.y(900.0);
            MuralSizing.x(2033.0);
            MuralSizing.adw(0.0, false);
            createdElements.Add(Get.CurMural);
            InvokeCommand(new CreateMuralFromConnectorCommand(new MuralContext(CreateMuralType.VERTICAL), new Point2D(2500.0, 2100.0)));
            MuralSizing.Y(560.0);
            MuralSizing.y(900.0);
            MuralSizing.x(202.0);
            MuralSizing.adw(2033.0, false);
            createdElements.Add(Get.CurMural);
            ScenarioHelpers.ChangeUIMode(WorkModes.APERTURE_MODE);
            ScenarioHelpers.ChangeViewMode2(ViewModes.DF_WALLS);
            // A simple opening at (1000, 1700), inside the murals created above.
            ApertureUtilities.aav(new ApertureConstructor(ApertureTypes.SIMPLE_OPENING, string.Empty), new Point2D(1000.0, 1700.0));
            ApertureUtilities.h(1048.0);
            ApertureUtilities.H(695.0);
            ApertureUtilities.G(851.0);
            ApertureUtilities.g(1048.0);
            ScenarioHelpers.ChangeUIMode(WorkModes.TILING_MODE);
            ScenarioHelpers.ChangeViewMode2(ViewModes.DF_MURAL);
            // Five regions are picked in mural view, and each gets automatic placement, a new
            // floorTile schema and an offset derived from half the tile width.
            RegionCommands.SelectRegionAtPoint(new Point2D(650.0, 1700.0), ViewModes.DF_MURAL, 0.0);
            AutoEdgeCommand.aex(TilePlaceModes.AUTOMATIC);
            AutoEdgeCommand.aex(new SimpleSchema(floorTile));
            // floorTile.Width is divided by 2f: with a width of 100 this offset is (-44, -35), and
            // the next pair of offsets uses +15 and +9 instead.
            AutoEdgeCommand.aex(new Vector2D(-floorTile.Width / 2f + 6f, -floorTile.Width / 2f + 15f), false);
            RegionCommands.SelectRegionAtPoint(new Point2D(1000.0, 1960.0), ViewModes.DF_MURAL, 0.0);
            AutoEdgeCommand.aex(TilePlaceModes.AUTOMATIC);
            AutoEdgeCommand.aex(new SimpleSchema(floorTile));
            AutoEdgeCommand.aex(new Vector2D(-floorTile.Width / 2f + 15f, -floorTile.Width / 2f + 9f), false);
            RegionCommands.SelectRegionAtPoint(new Point2D(1780.0, 1700.0), ViewModes.DF_MURAL, 0.0);
            AutoEdgeCommand.aex(TilePlaceModes.AUTOMATIC);
            AutoEdgeCommand.aex(new SimpleSchema(floorTile));
            AutoEdgeCommand.aex(new Vector2D(-floorTile.Width / 2f + 6f, -floorTile.Width / 2f + 15f), false);
            RegionCommands.SelectRegionAtPoint(new Point2D(1000.0, 800.0), ViewModes.DF_MURAL, 0.0);
            AutoEdgeCommand.aex(TilePlaceModes.AUTOMATIC);
            AutoEdgeCommand.aex(new SimpleSchema(floorTile));
            AutoEdgeCommand.aex(new Vector2D(-floorTile.Width / 2f + 15f, -floorTile.Width / 2f + 9f), false);
            RegionCommands.SelectRegionAtPoint(new Point2D(1000.0, 1700.0), ViewModes.DF_MURAL, 0.0);
            AutoEdgeCommand.aex(TilePlaceModes.AUTOMATIC);
            AutoEdgeCommand.aex(new SimpleSchema(floorTile));
            AutoEdgeCommand.aex(TiledRegion.StartingPointPosition.BottomLeft, false);
            // Adding the double 1.5 promotes the float half-width, so the vector gets double
            // components.
            AutoEdgeCommand.aex(new Vector2D(floorTile.Width / 2f + 1.5, floorTile.Width / 2f + 1.5), false);
            // New region whose two size arguments are both 2 × floorTile.Width + 6, filled with
            // the decor tile starting from the bottom left.
            RegionCommands.CreateRegionFromArea(new Area(1014.0, 1172.0, floorTile.Width * 2f + 6f, floorTile.Width * 2f + 6f), ViewModes.DF_MURAL, 0.0, RegionTypes.NORMAL);
            AutoEdgeCommand.aex(TilePlaceModes.AUTOMATIC);
            AutoEdgeCommand.aex(new SimpleSchema(decorTile));
            AutoEdgeCommand.aex(TiledRegion.StartingPointPosition.BottomLeft, false);
            ScenarioHelpers.ChangeUIMode(WorkModes.SANITARY_MODE);
            // If the "TK"/"XWP0280" entry is missing, LoadDrametroRoomObject returns a placeholder
            // object, so the steps that follow still have an object to work on.
            InvokeCommand(new SceneObject2(sanitaryCommandName, ScenarioHelpers.LoadDrametroRoomObject("TK", "XWP0280"), new Point2D(1000.0, 1800.0), new Point2D(1000.0, 1800.0)));
            MuralSizing.ady(-90.0, false);
            MuralSizing.adv(510.0, false);
            MuralSizing.adw(-410.0, false);
            MuralSizing.adx(80.0, false);
            MuralSizing.SwitchToEdit2D();
            // The object is captured only after SwitchToEdit2D, which is the last call made on it
            // in this block.
            createdElements.Add(Get.CurRoomObject);
            ScenarioHelpers.ChangeViewMode2(ViewModes.DF_WALLS);
            ScenarioHelpers.ChangeUIMode(WorkModes.MURAL_MODE);
            // Mural placements at (400,1700), (1000,2200) and (2100,2200), each made in the wall
            // view.
            InvokeCommand(new PlaceMuralCommand(new Point2D(400.0, 1700.0)));
            ScenarioHelpers.ChangeUIMode(WorkModes.TILING_MODE);
            ScenarioHelpers.ChangeViewMode2(ViewModes.DF_FLOOR);
            ScenarioHelpers.ChangeViewMode2(ViewModes.DF_WALLS);
            InvokeCommand(new PlaceMuralCommand(new Point2D(1000.0, 2200.0)));
            AutoEdgeCommand.afk(TilePlaceModes.AUTOMATIC);
            // This selection passes 10.0 as the final argument, while every other selection in the
            // script passes 0.0.
            RegionCommands.SelectRegionAtPoint(new Point2D(900.0, 200.0), ViewModes.DF_FLOOR, 10.0);
            AutoEdgeCommand.aex(TilePlaceModes.MANUAL);
            ScenarioHelpers.ChangeViewMode2(ViewModes.DF_WALLS);
            InvokeCommand(new PlaceMuralCommand(new Point2D(2100.0, 2200.0)));
            AutoEdgeCommand.afk(TilePlaceModes.AUTOMATIC);
            // The current tile is set to wallTile before afg, and floorTile is restored later,
            // before afl.
            Get.TileSelector.CurrentTile = wallTile;
            AutoEdgeCommand.afg(TilePlaceModes.AUTOMATIC);
            ScenarioHelpers.ChangeUIMode(WorkModes.MURAL_MODE);
            // The connector points use x = roomWidth, so this block works on the x = 4000 side.
            InvokeCommand(new CreateMuralFromConnectorCommand(new MuralContext(CreateMuralType.VERTICAL), new Point2D(roomWidth, 1700.0)));
            MuralSizing.Y(wallHeight);
            MuralSizing.y(747.0);
            MuralSizing.x(200.0);
            InvokeCommand(new CreateMuralFromConnectorCommand(new MuralContext(CreateMuralType.HORIZONTAL), new Point2D(roomWidth, 2000.0)));
            // The first horizontal mural is kept as baseMural. Its Height, Width and DistanceX are
            // read only after its own sizing calls, and later murals derive their values from
            // them.
            Mural baseMural = Get.CurMural;
            MuralSizing.Y(700.0);
            MuralSizing.y(544.0);
            MuralSizing.x(2236.0);
            MuralSizing.adw(1800.0, false);
            InvokeCommand(new CreateMuralFromConnectorCommand(new MuralContext(CreateMuralType.HORIZONTAL), new Point2D(roomWidth, 2000.0)));
            MuralSizing.Y(80.0);
            MuralSizing.adv(baseMural.Height, false);
            MuralSizing.y(600.0);
            MuralSizing.x(baseMural.Width);
            // This reuses baseMural's DistanceX, so the strip above it starts at the same offset.
            MuralSizing.adw(baseMural.DistanceX, false);
            InvokeCommand(new CreateMuralFromConnectorCommand(new MuralContext(CreateMuralType.VERTICAL), new Point2D(roomWidth, 4000.0)));
            MuralSizing.Y(wallHeight);
            MuralSizing.y(747.0);
            MuralSizing.x(200.0);
            // baseMural.DistanceX + baseMural.Width is the far end of baseMural, so the second
            // vertical mural is offset to there.
            MuralSizing.adw(baseMural.DistanceX + baseMural.Width, false);
            InvokeCommand(new CreateMuralFromConnectorCommand(new MuralContext(CreateMuralType.HORIZONTAL), new Point2D(roomWidth, 2000.0)));
            MuralSizing.adv(baseMural.Height + 80.0, false);
            // MountingHeight is read after adv on the same mural, so swapping the two calls can
            // change the value passed to Y.
            MuralSizing.Y(wallHeight - Get.CurMural.MountingHeight);
            MuralSizing.y(145.0);
            MuralSizing.x(290.0);
            MuralSizing.adw(baseMural.DistanceX, false);
            InvokeCommand(new CreateMuralFromConnectorCommand(new MuralContext(CreateMuralType.HORIZONTAL), new Point2D(roomWidth, 4000.0)));
            MuralSizing.adv(baseMural.Height + 80.0, false);
            MuralSizing.Y(wallHeight - Get.CurMural.MountingHeight);
            MuralSizing.y(145.0);
            MuralSizing.x(290.0);
            // The value is chosen so that it plus this mural's own Width equals
            // baseMural.DistanceX + baseMural.Width.
            MuralSizing.adw(baseMural.DistanceX + baseMural.Width - Get.CurMural.Width, false);
            ScenarioHelpers.ChangeViewMode2(ViewModes.DF_WALL_FRONT);
            ScenarioHelpers.ChangeUIMode(WorkModes.SANITARY_MODE);
            // Selects the second wall in the list, then attaches the "MN"/"MHLS-OB" object at
            // (2433, 1916).
            ApertureUtilities.SelectWall(Get.CurLevel.Walls[1]);
            InvokeCommand(new AttachConnectorCommand(sanitaryCommandName, ScenarioHelpers.LoadDrametroRoomObject("MN", "MHLS-OB"), new Point2D(2433.0, 1916.0), true));
            MuralSizing.aee(1051.0, false);
            MuralSizing.y(6.0);
            MuralSizing.Y(845.0);
            MuralSizing.adv(1913.0, false);
            MuralSizing.adw(2430.0, false);
            ScenarioHelpers.ChangeViewMode2(ViewModes.DF_WALLS);
            ScenarioHelpers.ChangeUIMode(WorkModes.TILING_MODE);
            // Restores floorTile as the current tile before afl and its offset.
            Get.TileSelector.CurrentTile = floorTile;
            AutoEdgeCommand.afl(TilePlaceModes.AUTOMATIC);
            AutoEdgeCommand.aex(new Vector2D(2.0, -floorTile.Width / 2f + 1490f), false);
            ScenarioHelpers.ChangeViewMode2(ViewModes.DF_3D);
            // ApplyViewpoint does nothing when there is no current room.
            ScenarioHelpers.ApplyViewpoint(new FrontViewpoint());
        }

        /// <summary>
        /// The texture path is the pattern folder joined with the resolved resource name plus
        /// ".jpg". The image is tinted with tintColor and wrapped with a default MaterialDetails.
        /// </summary>
        private static RegionMaterial CreateStuccoMaterial(Color tintColor)
        {
            string path = MaterialAssistant.PatternFolderAbsolutePath;
            string fileName = ResolveResourcePath(FrameworkStrings.SOPRO_DECORATIVE_STUCCO);
            // The `as Bitmap` cast yields null if the loaded image is not a Bitmap.
            Image texture = MaterialAssistant.GenerateTexture(ImageUtil.ReadImageFromFile(Path.Combine(path, fileName + ".jpg"), true) as Bitmap, tintColor);
            MaterialDetails matDetails = new MaterialDetails();
            return MaterialConstructor.Create(texture, matDetails);
        }

        /// <summary>
        /// Splits at the first ':' and returns the folder and name joined with Path.Combine, so "A:
        /// b" becomes "A" joined with "b". Only the part after the colon is trimmed, and input with
        /// no colon, including an empty string, comes back unchanged.
        /// </summary>
        private static string ResolveResourcePath(string resourceName)
        {
            int separatorIndex = resourceName.IndexOf(":");
            if (separatorIndex < 0)
            {
                return resourceName;
            }
            return Path.Combine(resourceName.Substring(0, separatorIndex), resourceName.Substring(separatorIndex + 1).Trim());
        }

        /// <summary>
        /// points holds flat x,y pairs and needs at least 4 values (two points), otherwise nothing
        /// is built. The loop stops at i &lt; Length - 1, so an odd trailing value is ignored. For
        /// example, 6 values give faces p0→p1 and p1→p2.
        /// </summary>
        private static void BuildBorderedConstruction(double[] points, bool isClosed, Tile baseTile)
        {
            if (points.Length >= 4)
            {
                List<Shape> list = new List<Shape>();
                GeneralPath generalPath = new GeneralPath();
                generalPath.MoveTo(new Point2D(points[0], points[1]));
                for (int i = 2; i < points.Length - 1; i += 2)
                {
                    Point2D startPoint = new Point2D(points[i - 2], points[i - 1]);
                    Point2D endPoint = new Point2D(points[i], points[i + 1]);
                    list.Add(new LightFace(startPoint, endPoint).Shape);
                    generalPath.LineTo(endPoint);
                }
                // The path is closed only when isClosed is true, and the same flag goes into the
                // border parameters.
                if (isClosed)
                {
                    generalPath.ClosePath();
                }
                FacesHelper.BuildConstructionFromShapes(list, null);
                new BorderCreationParams(generalPath, CornerTypes.OUTER_ROUNDED, CreatingTypes.ON_BORDER, isClosed, false, false, Get.JointSelector.CreateJointSettings(), new SimpleSchema(baseTile), new SimpleSchema(Get.TileSelector.CurrentBorderCornerTile));
            }
        }
    }
}
