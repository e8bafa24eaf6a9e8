/*
 * Loads tiling compositions from the XML files in the serializer's default folder and renders
 * preview images of them applied to a room. Compositions are cached by file path in a static
 * dictionary that ReadCompositions only adds to; ClearCompositions empties it, so the next read
 * reloads every file. There are two image caches. The parameterless GenerateImages fills one
 * top-view image per composition name. The tile-based overloads fill three images per composition
 * name and tile combination, and GetImages reads them back. The tile-based overloads temporarily
 * force four global view settings, write the given tiles into the cached compositions, and raise
 * ImageGenerated after each composition's images are stored.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiles.Tiling;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Document.Thumbnails;
using static Priteza.Framework.Get;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.Util;
using Priteza.Framework.XmlSerializers;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;

namespace Priteza.MiroTo.Configurator
{
    public class TileCompositionManager
    {
        /// <summary>
        /// Keyed by the full path returned by Directory.GetFiles. Once a path is in here,
        /// ReadCompositions does not read that file again, even if it changed on disk, until
        /// ClearCompositions runs.
        /// </summary>
        private static Dictionary<string, TilingComposition> _compositionsByFileName = new Dictionary<string, TilingComposition>();
        /// <summary>
        /// Composition name to its top-view thumbnail, filled only by the parameterless
        /// GenerateImages; entries are overwritten, never removed.
        /// </summary>
        private static Dictionary<string, Image> compositionsImages = new Dictionary<string, Image>();
        /// <summary>
        /// Composition name, then a tile key, then the images in the order side, right, from-door.
        /// The tile key concatenates the floor, accent and main TileIDs as text: IDs 12, 3 and 45
        /// give "12345".
        /// </summary>
        private static Dictionary<string, Dictionary<string, List<Image>>> compositionsImages1 = new Dictionary<string, Dictionary<string, List<Image>>>();

        /// <summary>
        /// Does nothing when the folder is missing. Only "*.xml" files are read, and entries whose
        /// files have since disappeared stay cached.
        /// </summary>
        private static void ReadCompositions()
        {
            string folderPath = TilingCompositionXmlSerializer.DefaultFolderPath;
            if (!Directory.Exists(folderPath))
            {
                return;
            }
            var filesList = Directory.GetFiles(folderPath, "*.xml");
            foreach (var fileXml in filesList)
            {
                if (!_compositionsByFileName.ContainsKey(fileXml))
                {
                    _compositionsByFileName.Add(fileXml, TilingCompositionXmlSerializer.ReadTileComposition(fileXml));
                }
            }
        }


        /// <summary>
        /// Reads first so files added since the last call are included.
        /// </summary>
        public static List<TilingComposition> GetCompositions()
        {
            ReadCompositions();
            return _compositionsByFileName.Values.ToList();

        }

        public static void ClearCompositions()
        {
            _compositionsByFileName.Clear();
        }


        /// <summary>
        /// Returns the first cached composition whose Name matches exactly, or null for an empty
        /// name or no match.
        /// </summary>
        public static TilingComposition GetCompositionByName(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            ReadCompositions();
            foreach(var item in _compositionsByFileName)
            {
                if (item.Value.Name == name)
                {
                    return item.Value;
                }
            }
            return null;
        }

        /// <summary>
        /// Only sees images from the parameterless GenerateImages; returns null when none exists
        /// for the name.
        /// </summary>
        public static Image GetImage(string compositionName)
        {
            if (compositionsImages.ContainsKey(compositionName))
            {
                return compositionsImages[compositionName];
            }
            return null;
        }


        /// <summary>
        /// Renders a 200×200 top view of every already-cached composition applied to a copy of the
        /// current room. It does not call ReadCompositions, so call GetCompositions first.
        /// </summary>
        public static void GenerateImages()
        {
            try
            {
                var room = Get.CurRoom;
                var tempRoom =  Copier.CreateRoomCopy(Get.CurRoom);
                // The thumbnails below (asked with useSetLevel) show the copy's level, which the
                // compositions tile, not the design's.
                ProjectThumbnailMaker.ShowOnLevel(tempRoom.Level);
                // The fit setting is saved and turned off only for this loop, then restored after
                // it.
                bool FitViewPointSetting = Get.PritezaSettings.FitViewpointToMaxView;
                Get.PritezaSettings.FitViewpointToMaxView = false;
                TopViewpoint viewpoint = new TopViewpoint();
                foreach (var item in _compositionsByFileName)
                {
                    ConfiguratorCurrentSelectionManager.ModifyComposition(item.Value);
                    (new ApertureCommands.ApplyTilingCompositionCommand(item.Value, tempRoom, false, true)).BlankInvoke();
                    // The same viewpoint is reused for every composition, and the thumbnail shows
                    // whichever composition was applied just before, so the apply must come first.
                    var image = ProjectThumbnailMaker.GetThumbnail(new Size(200, 200), viewpoint, false, true, true);
                    string compotitionName = item.Value.Name;
                    // If two files share a composition name, the later one's image replaces the
                    // earlier one's.
                    if (!compositionsImages.ContainsKey(compotitionName))
                    {
                        compositionsImages.Add(compotitionName, null);
                    }
                    compositionsImages[compotitionName] = image;
                }
                Get.PritezaSettings.FitViewpointToMaxView = FitViewPointSetting;
                tempRoom = null;
                ProjectThumbnailMaker.ShowOnLevel(null);
            }
            catch (Exception e)
            {
                ErrorManager.Report("TileCompositionManager::GenerateImages", e.Message, true);
            }
        }

        /// <summary>
        /// Raised by the private GenerateImages with the composition name, only after its three
        /// images are stored and only if no exception occurred.
        /// </summary>
        public delegate void GenerateImageEventHandler(string compositionName);

        public static event GenerateImageEventHandler ImageGenerated;


        /// <summary>
        /// Applies the same tiles to every cached composition by mutating the cached objects and
        /// renders three views of each into room. Viewpoints are chosen once for the whole loop. A
        /// failure in one composition is caught inside the private overload, so the loop continues
        /// and the settings are restored.
        /// </summary>
        public static void GenerateImages(Tile floorTile, Tile mainTile, Tile accentTile, Room room, Size size)
        {
            bool fit = Get.PritezaSettings.FitViewpointToMaxView;
            var hideMuralWithWall = Get.PritezaSettings.CurrentUserSettings.HideWallTogetherWithAssociatedMuralsIn3DView;
            var hideObjectWithWall = Get.PritezaSettings.CurrentUserSettings.HideWallTogetherWithAssociatedObjectsIn3DView;
            bool autoHideWallsAndCeil = Get.PritezaSettings.CurrentUserSettings.AutoHideWallsAndCeil;
            Get.PritezaSettings.FitViewpointToMaxView = true;
            Get.PritezaSettings.CurrentUserSettings.HideWallTogetherWithAssociatedMuralsIn3DView = true;
            Get.PritezaSettings.CurrentUserSettings.HideWallTogetherWithAssociatedObjectsIn3DView = true;
            Get.PritezaSettings.CurrentUserSettings.AutoHideWallsAndCeil = true;
            var viewpoints = GetViewpoints(room);

            foreach (var item in _compositionsByFileName)
            {
                TilingComposition composition = item.Value;
                composition.UseTileSet = false;
                composition.MainTile = mainTile;
                composition.FloorTile = floorTile;
                composition.AccentTile = accentTile;
                GenerateImages(room, composition, viewpoints.sideViewpoint, viewpoints.rightViewpoint, viewpoints.fromDoorViewpoint, size);
            }
            Get.PritezaSettings.FitViewpointToMaxView = fit;
            Get.PritezaSettings.CurrentUserSettings.HideWallTogetherWithAssociatedMuralsIn3DView = hideMuralWithWall;
            Get.PritezaSettings.CurrentUserSettings.HideWallTogetherWithAssociatedObjectsIn3DView = hideObjectWithWall;
            Get.PritezaSettings.CurrentUserSettings.AutoHideWallsAndCeil = autoHideWallsAndCeil;

        }

        /// <summary>
        /// The side viewpoint comes from the first fixture found, checking washbasin, bath, shower,
        /// then toilet, and the wall that fixture is attached to is noted. The right viewpoint is
        /// the side view of the first of bath, shower or toilet not on that wall, otherwise a plain
        /// right view. Example: a washbasin and a bath on wall A and a toilet on wall B give a
        /// washbasin side view and a toilet right view. With no fixtures at all, left and right
        /// views are used.
        /// </summary>
        private static ( Viewpoint sideViewpoint, Viewpoint rightViewpoint, Viewpoint fromDoorViewpoint) GetViewpoints(Room room)
        {
            // The from-door slot always uses a front viewpoint.
            FrontViewpoint fromDoorViewpoint = new FrontViewpoint();
            fromDoorViewpoint.FitToMax = true;
            fromDoorViewpoint.HideObjectsWithWall = true;
            fromDoorViewpoint.HideMuralsWithWall = true;
            AutoViewpoint sideViewpoint = null;
            AutoViewpoint rightViewpoint = null;

            RoomObject washbasin = AutoViewpointEx.GetMainWashbasin(room);
            RoomObject shower = AutoViewpointEx.GetMainShower(room);
            RoomObject bath = AutoViewpointEx.GetMainBath(room);
            RoomObject toilet = AutoViewpointEx.GetMainToilet(room);
            Wall wall = null;
            if (washbasin != null)
            {
                sideViewpoint = new SideViewOfWashBasin();
                if (washbasin.Connector is Datamodel.Architect.Connectors.FaceConnector faceConnector)
                {
                    if (faceConnector.Face is WallFace wallFace)
                    {
                        wall = wallFace.Wall;
                    }
                }
            }
            else if (bath != null)
            {
                sideViewpoint = new SideViewOfBathViewpoint();
                if (bath.Connector is Datamodel.Architect.Connectors.FaceConnector faceConnector)
                {
                    if (faceConnector.Face is WallFace wallFace)
                    {
                        wall = wallFace.Wall;
                    }
                }
            }
            else if (shower != null)
            {
                sideViewpoint = new SideViewOfShowerViewpoint();
                if (shower.Connector is Datamodel.Architect.Connectors.FaceConnector faceConnector)
                {
                    if (faceConnector.Face is WallFace wallFace)
                    {
                        wall = wallFace.Wall;
                    }
                }
            }
            else if (toilet != null)
            {
                sideViewpoint = new SideViewOfToiletViewpoint();
                if (toilet.Connector is Datamodel.Architect.Connectors.FaceConnector faceConnector)
                {
                    if (faceConnector.Face is WallFace wallFace)
                    {
                        wall = wallFace.Wall;
                    }
                }
            }

            // If the chosen fixture is not attached to a wall face, wall stays null.
            // IsConnectedToSameWall is then false for every candidate, so the first bath, shower
            // or toilet present becomes the right view, even if it is the same fixture as the side
            // view.
            if (sideViewpoint == null)
            {
                sideViewpoint = new LeftViewpoint();
                rightViewpoint = new RightViewpoint();
            }
            else if (bath != null && !IsConnectedToSameWall(bath, wall))
            {
                rightViewpoint = new SideViewOfBathViewpoint();
            }
            else if (shower != null && !IsConnectedToSameWall(shower, wall))
            {
                rightViewpoint = new SideViewOfShowerViewpoint();
            }
            else if (toilet != null && !IsConnectedToSameWall(toilet, wall))
            {
                rightViewpoint = new SideViewOfToiletViewpoint();
            }
            if (rightViewpoint == null)
            {
                rightViewpoint = new RightViewpoint();
            }

            // All three viewpoints fit to the maximum view and hide objects and murals with their
            // walls, matching the settings the public overloads force on.
            sideViewpoint.FitToMax = true;
            sideViewpoint.HideObjectsWithWall = true;
            sideViewpoint.HideMuralsWithWall = true;
            rightViewpoint.FitToMax = true;
            rightViewpoint.HideObjectsWithWall = true;
            rightViewpoint.HideMuralsWithWall = true;
            return (sideViewpoint, rightViewpoint, fromDoorViewpoint);
        }

        /// <summary>
        /// True only for a face connector on a wall face whose wall has the same ID; false for a
        /// null wall, a missing connector, or a face that is not on a wall.
        /// </summary>
        private static bool IsConnectedToSameWall(RoomObject roomObject, Wall wall)
        {
            if (wall == null || roomObject?.Connector == null)
            {
                return false;
            }
            if (roomObject.Connector is Datamodel.Architect.Connectors.FaceConnector connector)
            {
                if (connector.Face is WallFace wallFace1 && wall.ID == wallFace1.Wall.ID)
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Handles one composition: it writes the tiles into it, then saves, forces and restores
        /// the same four settings as the all-compositions overload.
        /// </summary>
        public static void GenerateImages(Tile floorTile, Tile mainTile, Tile accentTile, Room room, TilingComposition composition, Size size)
        {
            composition.UseTileSet = false;
            composition.MainTile = mainTile;
            composition.FloorTile = floorTile;
            composition.AccentTile = accentTile;
            bool fit = Get.PritezaSettings.FitViewpointToMaxView;
            var hideMuralWithWall = Get.PritezaSettings.CurrentUserSettings.HideWallTogetherWithAssociatedMuralsIn3DView;
            var hideObjectWithWall = Get.PritezaSettings.CurrentUserSettings.HideWallTogetherWithAssociatedObjectsIn3DView;
            bool autoHideWallsAndCeil = Get.PritezaSettings.CurrentUserSettings.AutoHideWallsAndCeil;
            Get.PritezaSettings.FitViewpointToMaxView = true;
            Get.PritezaSettings.CurrentUserSettings.HideWallTogetherWithAssociatedMuralsIn3DView = true;
            Get.PritezaSettings.CurrentUserSettings.HideWallTogetherWithAssociatedObjectsIn3DView = true;
            Get.PritezaSettings.CurrentUserSettings.AutoHideWallsAndCeil = true;
            var vpts = GetViewpoints(room);
            GenerateImages(room, composition, vpts.sideViewpoint, vpts.rightViewpoint, vpts.fromDoorViewpoint, size);
            Get.PritezaSettings.FitViewpointToMaxView = fit;
            Get.PritezaSettings.CurrentUserSettings.HideWallTogetherWithAssociatedMuralsIn3DView = hideMuralWithWall;
            Get.PritezaSettings.CurrentUserSettings.HideWallTogetherWithAssociatedObjectsIn3DView = hideObjectWithWall;
            Get.PritezaSettings.CurrentUserSettings.AutoHideWallsAndCeil = autoHideWallsAndCeil;

        }

        /// <summary>
        /// Applies the composition to room itself, not a copy, then renders the three views at a
        /// DPI-compensated size.
        /// </summary>
        private static void GenerateImages(
            Room room,
            TilingComposition composition,
            Viewpoint sideViewpoint,
            Viewpoint rightViewpoint,
            Viewpoint fromDoorViewpoint,
            Size size)
        {
            try
            {
                (new ApertureCommands.ApplyTilingCompositionCommand(composition, room, false, true)).BlankInvoke();
                var image = ProjectThumbnailMaker.GetThumbnail(
                    DpiCompensateHelper.CompensateDpi(size),
                    sideViewpoint,
                    true,
                    true,
                    true);
                var image1 = ProjectThumbnailMaker.GetThumbnail(
                     DpiCompensateHelper.CompensateDpi(size),
                    rightViewpoint,
                    true,
                    true,
                    true);
                var image2 = ProjectThumbnailMaker.GetThumbnail(
                    DpiCompensateHelper.CompensateDpi(size),
                    fromDoorViewpoint,
                    true,
                    true,
                    true);
                // Key order is floor, accent, main, which the GetImages parameter order matches.
                // If any of these tiles is null, this line throws, and the error is reported
                // below.
                string tileCompositionId = composition.FloorTile.TileID.ToString() + composition.AccentTile.TileID + composition.MainTile.TileID;
                string compotitionName = composition.Name;
                if (!compositionsImages1.ContainsKey(compotitionName))
                {
                    compositionsImages1.Add(compotitionName, new Dictionary<string, List<Image>>());
                }

                if (!compositionsImages1[compotitionName].ContainsKey(tileCompositionId))
                {
                    // When a name already holds six tile keys, the first key in enumeration order
                    // is dropped before adding, so a name holds at most six combinations.
                    if(compositionsImages1[compotitionName].Count > 5)
                    {
                        compositionsImages1[compotitionName].Remove(compositionsImages1[compotitionName].Keys.First());
                    }
                    compositionsImages1[compotitionName].Add(tileCompositionId, new List<Image>());
                }
                // Clearing the existing list means that rendering the same tiles again replaces
                // the old images instead of appending to them.
                compositionsImages1[compotitionName][tileCompositionId].Clear();
                compositionsImages1[compotitionName][tileCompositionId].Add(image);
                compositionsImages1[compotitionName][tileCompositionId].Add(image1);
                compositionsImages1[compotitionName][tileCompositionId].Add(image2);
                ImageGenerated?.Invoke(compotitionName);

            }
            catch (Exception e)
            {
                ErrorManager.Report("TileCompositionManager::GenerateImages", e.Message, true);
            }
        }


        /// <summary>
        /// Returns the cached list itself, ordered side, right, from-door, or null when the name or
        /// the tile combination has no entry.
        /// </summary>
        public static List<Image> GetImages(Tile floorTile, Tile accentTile, Tile mainTile, string name)
        {
            if (!compositionsImages1.ContainsKey(name))
            {
                return null;
            }

            string tileCompositionId = floorTile.TileID.ToString() + accentTile.TileID + mainTile.TileID;

            if (!compositionsImages1[name].ContainsKey(tileCompositionId))
            {
                return null;
            }
            return compositionsImages1[name][tileCompositionId];
        }

        /// <summary>
        /// Finds the file to delete. With no FileName set, it uses the cached path whose value is
        /// this exact object (the last match wins); otherwise it builds the path from the default
        /// folder, FileName and ".xml". After deleting, it reloads the cache from disk. Any
        /// exception from the delete or the reload is caught and ignored.
        /// </summary>
        internal static void DeleteCompositionFile(TilingComposition composition)
        {
            if (composition == null)
            {
                return;
            }
            string fileName = "";
            if (string.IsNullOrEmpty(composition.FileName))
            {
                foreach (var item in _compositionsByFileName)
                {
                    if (item.Value == composition)
                    {
                        fileName = item.Key;
                    }
                }
            }
            else
            {
                fileName = Path.Combine(TilingCompositionXmlSerializer.DefaultFolderPath, composition.FileName + ".xml");
            }
            if (string.IsNullOrEmpty(fileName))
            {
                return;
            }
            try
            {
                File.Delete(fileName);
                ClearCompositions();
                ReadCompositions();
            }
            catch
            {

            }
        }
    }
}
