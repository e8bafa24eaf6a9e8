/*
 * Reads a zipped room package, decrypted when possible, into an intermediate room model and turns
 * that model into editor commands. ReadPackage migrates the bytes, checks package.data against
 * PackageSignature, reads the metadata, parses rooms/0.data with ParseRoom and then reads the
 * attachments. A signature mismatch sets ignoreErrors, so the parsers return null or defaults
 * instead of throwing, and the Import methods skip the nulls. Parsers register objects by package
 * id in importedObjects, and the bindings, ImportMurals and ImportRoofBevels resolve ids against
 * that map. ImportFace fills surfacesById, which ImportEdges needs, so faces must be imported
 * before edges; because this state is static and shared, imports must not overlap.
 */
using App.Contracts;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Datamodel.Architect.Apertures.DinDoors;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Sani;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.DB.MaterialLibrary;
using Priteza.Framework.DB.Sani;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Document;
using Priteza.Framework.Materials;
using Priteza.Framework.Settings;
using Priteza.Framework.UI;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.LevelEditor;
using Priteza.LevelEditor.ApertureConstructor.XMLDescriptor;
using GalmeRel;

namespace App.Geometry
{
    /// <summary>
    /// Контроллер, отвечающий за процесс импорта документов из WebPlanner
    /// </summary>
    public static partial class WebPlannerImporter
    {
        #region Members

        /// <summary>
        /// Pairs one parsed package item (Source) with the command that will create or change it
        /// and the model object involved (Target). Target is null when the object only comes into
        /// being when Command runs, as for walls, edges and sanitary murals. It is also null for an
        /// aperture whose opening type matched no branch.
        /// </summary>
        private sealed class ImportResult<T, T2>
        {
            public readonly Command Command;
            public readonly T Source;
            public readonly T2 Target;

            public ImportResult(T source, Command command, T2 target)
            {
                this.Source = source;
                this.Command = command;
                this.Target = target;
            }
        }

        /// <summary>
        /// Factor applied to package sizes in ImportMurals. At 1 the sizes pass through unchanged,
        /// so a scale of (600, 100, 2400) stays (600, 100, 2400).
        /// </summary>
        private const Single UnitScale = 1f;

        /// <summary>
        /// Expected content of the package.data entry. A package carrying any other value is not
        /// rejected: ReadPackage only switches ignoreErrors on, so parsing continues in tolerant
        /// mode.
        /// </summary>
        private static readonly Guid PackageSignature = new Guid("{477656b1-5660-403f-aceb-9f04b9df64ba}");
        /// <summary>
        /// Raised when an item could not be mapped to a model object, either because a room object
        /// has no catalogue match or because an aperture has no supported opening type. Reset at
        /// the start of every ReadPackage.
        /// </summary>
        private static Boolean hasSkippedObjects;
        /// <summary>
        /// Tolerant-mode switch read by the parsers' catch blocks. When true, a parse error yields
        /// null or a default value instead of propagating. Only ReadPackage sets it, when the
        /// signature does not match, and it is reset on each read.
        /// </summary>
        private static Boolean ignoreErrors;
        /// <summary>
        /// Maps a package id to its parsed object. ParseRoom replaces the whole map with the parsed
        /// walls; joining knots, blocks, murals, apertures, room objects, roof bevels, edge corners
        /// and edges are then added. Dictionary.Add throws on a duplicate id, and the parsers
        /// handle that like any other error. The binding factory, ImportMurals and ImportRoofBevels
        /// resolve parent ids against this map.
        /// </summary>
        private static Dictionary<Int32, Object> importedObjects = new Dictionary<Int32, Object>();
        /// <summary>
        /// Maps a face id to the model surface it was imported onto. ImportFace fills it, ParseRoom
        /// clears it, and IntersectCorner and SurfacesBetweenCorners read it.
        /// </summary>
        private static Dictionary<Guid, Surface> surfacesById = new Dictionary<Guid, Surface>();

        #endregion Members

        #region Public methods

        /// <summary>
        /// Возвращает HD-коннектор, по заданым гранями
        /// </summary>
        internal static Point3D IntersectCorner(TilingPattern.GuidSet corner)
        {
            // Treats the first three ids of the corner as faces meeting at one point. Each id must
            // already be registered by ImportFace and must be a PlaneSurface; the corner is the
            // common point of the three planes. An unregistered id throws KeyNotFoundException and
            // a non-planar surface throws NullReferenceException. ImportEdges catches both and
            // drops the edge.
            var lightPlanes = new LightPlane[3];
            for (int i = 0; i < lightPlanes.Length; i++)
            {
                PlaneSurface surface = surfacesById[corner.Ids[i]] as PlaneSurface;
                lightPlanes[i] = new LightPlane(surface.Plane.BasePoint, surface.Plane.Normal);
            }
            return LightPlane.Intersect(lightPlanes[0], lightPlanes[1], lightPlanes[2]);
        }

        /// <summary>
        /// Возвращает грани по которым строится HD-коннектор
        /// </summary>
        internal static Surface[] SurfacesBetweenCorners(TilingPattern.GuidSet corner1, TilingPattern.GuidSet corner2)
        {
            // A.Except(A.Except(B)) keeps the distinct ids of corner1 that also occur in corner2,
            // in corner1's order. Example: corner1 {a, b, c, d} and corner2 {c, b, e, f} give
            // A.Except(B) = {a, d}, then {b, c}, so the surfaces of faces b and c are returned.
            // Each shared id must be in surfacesById or the lookup throws.
            return corner1.Ids.Except(corner1.Ids.Except(corner2.Ids)).Select(id => surfacesById[id]).ToArray();
        }

        /// <summary>
        /// Возвращает стену, фаску или мурал, находящиеся в заданной точке
        /// </summary>
        public static Object FindObjectAt(Point2D point)
        {
            // Without a current level there is nothing to search, so null is returned.
            Level level = Priteza.Framework.Get.CurLevel;
            if (level == null)
                return null;

            // Walls are tested in level order, and each wall before its roof bevel. The first wall
            // whose ground shape roughly contains the point wins, even if a bevel or mural also
            // covers it. A bevel is only tried when it is available, and it uses an exact
            // containment test.
            foreach (Wall wall in level.Walls)
            {
                if (wall.GetShapeOnGround().ApproximateContains(point, 100d))
                    return wall;
                if (wall.RoofBevel.IsAvailable && wall.RoofBevel.GetShapeOnGround().Contains(point))
                    return wall.RoofBevel;
            }

            // Murals are searched only in the level's current room, and only after no wall or
            // bevel matched. A null result means nothing was hit; ImportApertures then passes a
            // null host on.
            foreach (Mural mural in level.CurrentRoom.Murals)
            {
                if (mural.GetShapeOnGround().ApproximateContains(point, 100d))
                    return mural;
            }

            return null;
        }

        #endregion Public methods

        #region Private methods

        /// <summary>
        /// Сохраняет аттачи из файла
        /// </summary>
        /// <param name="attachments">Список аттачей, которые содержатся в пакете</param>
        private static void SaveAttachments(List<IAttachment> attachments)
        {
            // Nothing to save: no folder is created and the media browser is not switched.
            if (attachments == null || attachments.Count == 0)
                return;

            Boolean hasImages = false;
            // The pictures folder comes from a project record built around the current project
            // folder. It is created on first use so the bitmaps below can be written.
            var picturesFolder = new ProjectRecord(Path.GetFileName(Priteza.Framework.Get.DocumentManager.CurrentProjectFolder)) { ProjectFolder = Priteza.Framework.Get.DocumentManager.CurrentProjectFolder }.PicturesFolder;
            if (!Directory.Exists(picturesFolder))
                Directory.CreateDirectory(picturesFolder);

            foreach (IAttachment attachment in attachments)
            {
                if (attachment is ImageAttachment)
                {
                    hasImages = true;
                    ImageAttachment image = attachment as ImageAttachment;
                    // Each image is written to the pictures folder under its ImageName with a .jpg
                    // extension added.
                    var imagePath = Path.Combine(picturesFolder, image.ImageName + ".jpg");

                    try
                    {
                        // A name such as ..\x resolves outside the folder. It raises an exception
                        // that the catch below reports, so only that image is skipped.
                        if (!IsInsideFolder(picturesFolder, imagePath))
                            throw new ArgumentException("Image name points outside of the pictures folder");

                        using (Bitmap bitmap = new Bitmap(image.ImageData))
                        {
                            bitmap.Save(imagePath);
                        }
                    }
                    catch (Exception error)
                    {
                        // If one image fails to decode or write, the error is reported and the
                        // loop moves on. hasImages is already true, so the media browser is still
                        // switched afterwards.
                        ErrorManager.Report("WebPlannerImporter::SaveAttachments()", "Can't save image", error, "", true);
                    }
                }
                else if (attachment is TextAttachment)
                {
                    // The text becomes the project comment, with line feeds converted to the
                    // platform newline. When several text attachments are present, the last one in
                    // the list wins.
                    TextAttachment textAttachment = attachment as TextAttachment;
                    var comment = textAttachment.CommentData.Replace("\n", System.Environment.NewLine);
                    Priteza.Framework.Get.Document.ProjectInfo.Comment = comment;
                }
            }

            // Runs once after the loop, and only if at least one image attachment was seen.
            if (hasImages)
                Priteza.Framework.Get.OperationManager.Execute("void MiroTo::SwitchDatabaseBrowserToProjectMedia()");
        }

        /// <summary>
        /// Проверяет, что путь находится внутри заданной папки
        /// </summary>
        private static Boolean IsInsideFolder(String folder, String path)
        {
            // The folder is normalised to a full path ending in exactly one separator before the
            // prefix test. So C:\Pics matches C:\Pics\a.jpg but not C:\Pics2\a.jpg. Both paths are
            // made absolute first, so .. segments are resolved before the comparison, which
            // ignores case.
            String root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Читает пакет
        /// </summary>
        /// <param name="packageStream">Поток пакета</param>
        private static DocumentInfo ReadPackage(Stream packageStream)
        {
            // Both flags are static, so they are cleared here before any parsing reads them.
            hasSkippedObjects = false;
            ignoreErrors = false;
            Stream stream = packageStream;

            try
            {
                // The decryptor is tried first. Any exception leaves stream pointing at the
                // caller's stream, which is then read as an unencrypted package. The caller's
                // stream therefore has to be seekable, because Position and Length are used below.
                stream = new MemoryStream(new StreamDecryptor().DecryptToBytes(packageStream));
            }
            catch (Exception)
            {
                // если не зашифрован
            }

            // Rewinds whichever stream was chosen, including the caller's stream if decryption
            // read part of it before failing.
            stream.Position = 0;
            Migrator vpWebPlannerPacket = new Migrator();
            byte[] packageData = new byte[stream.Length];
            StreamUtils.ReadFully(stream, packageData);
            // LoadPipeline returns null for bytes it cannot interpret. In that case the user is
            // told the package is damaged and null is returned.
            var pipeline = vpWebPlannerPacket.LoadPipeline(packageData);
            if (pipeline == null)
            {
                PritezaMessageBox.Show(LevelStrings.WEBPLANNER_IMPORT_DAMAGED, PritezaMessageBoxTypes.OK, true);
                return null;
            }

            // Applying the pipeline produces the zip archive bytes that the entries below are read
            // from.
            ZipFile zip = new ZipFile(new MemoryStream(pipeline.Apply()));

            // GetEntry returns null for a missing entry, and this read is outside any try block. A
            // package without package.data therefore throws out of ReadPackage.
            ZipEntry entry = zip.GetEntry("package.data");
            Byte[] entryData = new Byte[entry.Size];
            if (entry.IsFile)
                StreamUtils.ReadFully(zip.GetInputStream(entry), entryData);
            // new Guid(byte[]) needs exactly 16 bytes and throws otherwise. A mismatch does not
            // stop the import; it only turns on tolerant parsing for the rest of this read.
            Guid signature = new Guid(entryData);
            if (signature != PackageSignature)
                ignoreErrors = true;

            DocumentInfo document = new DocumentInfo();

            JObject roomJson;
            try
            {
                entry = zip.GetEntry("document.data");
                entryData = new Byte[entry.Size];
                if (entry.IsFile)
                    StreamUtils.ReadFully(zip.GetInputStream(entry), entryData);
                // document.data holds the author, guid and name fields. A missing entry, invalid
                // JSON or an unparsable guid all end in the invalid-format message and a null
                // result.
                JObject documentJson = JObject.Parse(Encoding.UTF8.GetString(entryData));
                document.AuthorName = (String)documentJson["author"];
                document.DocumentGuid = new Guid((String)documentJson["guid"]);
                document.DocumentName = (String)documentJson["name"];
            }
            catch (Exception)
            {
                PritezaMessageBox.Show(LevelStrings.WEBPLANNER_IMPORT_INVALID_FORMAT, PritezaMessageBoxTypes.OK, true);
                return null;
            }

            try
            {
                // Only the first room entry is read; ParseRoom below turns it into the room model.
                entry = zip.GetEntry("rooms/0.data");
                entryData = new Byte[entry.Size];
                if (entry.IsFile)
                    StreamUtils.ReadFully(zip.GetInputStream(entry), entryData);
                roomJson = JObject.Parse(Encoding.UTF8.GetString(entryData));
            }
            catch (Exception)
            {
                PritezaMessageBox.Show(LevelStrings.WEBPLANNER_IMPORT_INVALID_FORMAT, PritezaMessageBoxTypes.OK, true);
                return null;
            }
            try
            {
                // Any exception that escapes ParseRoom is reported as a damaged package. In strict
                // mode that is any error inside it.
                document.Room = ParseRoom(roomJson);
            }
            catch (Exception)
            {
                PritezaMessageBox.Show(LevelStrings.WEBPLANNER_IMPORT_DAMAGED, PritezaMessageBoxTypes.OK, true);
                return null;
            }
            try
            {
                // Attachment errors are reported but do not discard the document. It is still
                // returned, with Attachments not assigned from the package.
                document.Attachments = ReadAttachments(zip);
            }
            catch (Exception)
            {
                PritezaMessageBox.Show(LevelStrings.WEBPLANNER_IMPORT_DAMAGED, PritezaMessageBoxTypes.OK, true);
            }

            return document;
        }

        /// <summary>
        /// Создает грань стены, по данным из пакета
        /// </summary>
        /// <param name="wall">Грань стены которую нужно проинициализировать</param>
        /// <param name="face">Данные грани для инициализации</param>
        private static ImportResult<Node, Surface> ImportFace(Surface wall, Node face, Boolean create = false)
        {
            // The main outline is imported first with its flag set, then every additional outline
            // with the flag cleared. Outlines for which ImportOutline returns null add nothing to
            // the cumulative command.
            var cumulativeCommand = new CumulativeCommand("Importing regions for face: " + face);

            Command mainSurfaceCommand = ImportOutline(wall, face.MainOutline, true);
            if (mainSurfaceCommand != null)
                cumulativeCommand.Add(mainSurfaceCommand);

            foreach (var windowOwnSurfaceData in face.Outlines)
            {
                Command windowOwnSurfaceCommand = ImportOutline(wall, windowOwnSurfaceData, false);
                if (windowOwnSurfaceCommand != null)
                    cumulativeCommand.Add(windowOwnSurfaceCommand);
            }

            // Registration happens when the result is built, not when its command runs. The first
            // surface seen for a face id is kept. ImportEdges relies on these entries.
            if (!surfacesById.ContainsKey(face.Id))
                surfacesById.Add(face.Id, wall);

            return new ImportResult<Node, Surface>(face, cumulativeCommand, wall);
        }

        /// <summary>
        /// Создает набор стен по заданным данным из пакета
        /// </summary>
        /// <param name="room">Данные комнаты из пакета</param>
        private static IEnumerable<ImportResult<Connection, Wall>> ImportWalls(RoomModel room)
        {
            // Each wall runs from its TargetLocation to its SourceLocation. ParseWallKnot sets
            // both from the knots: a joining knot is the previous wall's source and the next
            // wall's target, so consecutive walls meet at the same point. A connection left
            // without a knot makes the coordinate read throw while this iterator is being
            // enumerated.
            IEnumerable<Connection> wallDataList = room.Connections.Where(m => m != null);
            foreach (var wallData in wallDataList)
            {
                Point2D startPoint = ToPoint2D(wallData.TargetLocation.Coordinates);
                Point2D endPoint = ToPoint2D(wallData.SourceLocation.Coordinates);
                Command cmd = ApertureCommands.ImportCommands.CreateWallImportCommand(startPoint, endPoint);
                // Target is null because the wall only exists once the command runs.
                yield return new ImportResult<Connection, Wall>(wallData, cmd, null);
            }
        }

        /// <summary>
        /// Создает набор Мурала по заданным данным из пакета
        /// </summary>
        /// <param name="room">Данные комнаты из пакета</param>
        /// <param name="cachedObjects">Кэш ссылок на объекты</param>
        private static IEnumerable<ImportResult<PlacedObject, Mural>> ImportMurals(RoomModel room, Dictionary<RoomObject2, RoomObject> cachedObjects)
        {
            // Each placed object is classified by its runtime type. The placement conversion below
            // is computed up front and shared by all branches.
            var wallDataList = room.Objects.Where(m => m != null);
            foreach (var muralData in wallDataList)
            {
                OpeningObject standMuralData = muralData as OpeningObject;
                AreaObject freeMuralData = muralData as AreaObject;
                CornerObject cornerMuralData = muralData as CornerObject;
                SanitaryMural sanitaryMuralData = muralData as SanitaryMural;

                // The package stores the object's centre. Subtracting half the size and rotating
                // that point around the centre gives the placement corner. Example: translation
                // (100, 50, 120), scale (40, 20, 240) and rotation pi/2. The corner offset (-20,
                // -10) rotates to (10, -20), giving (110, 30), and Z becomes 120 - 120 = 0, the
                // bottom.
                Float3 halfScale = muralData.Position.Scale * 0.5f;
                Float2 location = muralData.Position.Translation.XY();
                Float2 rotatedLocation = RotateAroundPoint(location - halfScale.XY(), location, muralData.Position.Rotation);
                Point3D worldLocation = ToPoint3D(new Float3(rotatedLocation, muralData.Position.Translation.Z - halfScale.Z));
                // Radians from the package become degrees for the model, so pi/2 becomes 90.
                Single angle = RadiansToDegrees(muralData.Position.Rotation);
                Float3 scale = muralData.Position.Scale * UnitScale;

                if (sanitaryMuralData != null)
                {
                    // A sanitary mural is attached to a room object. Its binding's parent id must
                    // map to a RoomObject2 in importedObjects. If that room object was not
                    // imported, so it is absent from cachedObjects, the mural is skipped.
                    ParentBinding sb = room.Bindings.FirstOrDefault(m => m.Child.Value == (Object)sanitaryMuralData);
                    RoomObject2 wfo = (RoomObject2)importedObjects[sb.ParentId];
                    if (!cachedObjects.ContainsKey(wfo))
                        continue;

                    // The parent room object is made current before the command is built, then
                    // flagged to cut its filling out of murals. The result carries no target
                    // because the command produces the mural.
                    Priteza.Framework.Get.CurRoom.CurrentRoomObject = cachedObjects[wfo];
                    Command cmd = ApertureCommands.ImportCommands.CreateRoomImportCommand(sanitaryMuralData.Footprint, sanitaryMuralData.Depth, sanitaryMuralData.Height, sanitaryMuralData.IsFixed, sanitaryMuralData.Width);
                    Priteza.Framework.Get.CurRoom.CurrentRoomObject.CutOutFillingInMurals = true;
                    yield return new ImportResult<PlacedObject, Mural>(muralData, cmd, null);
                    continue;
                }

                // Area murals are rejected with an exception, which ends the enumeration for
                // whatever consumes this iterator.
                if (freeMuralData != null)
                    throw new NotSupportedException("FreeMuralImport now is not supported");

                if (cornerMuralData != null)
                {
                    // Corner murals are placed on a wall face. The binding's parent id maps to a
                    // knot location, and the wall face whose start point equals that location
                    // exactly becomes the connector's face; X and Y are compared with float
                    // equality. If no face matches, the connector gets a null face.
                    var cornerMural = new CornerMural();
                    FaceCollection wallFaces = Priteza.Framework.Get.CurRoom.WallFaces;
                    ParentBinding so = room.Bindings.FirstOrDefault(m => m.Child.Value == (Object)cornerMuralData);
                    Location cornerData = importedObjects[so.ParentId] as Location;
                    ConstructionFace face = wallFaces.FirstOrDefault(m =>
                            m.StartPoint.X == cornerData.Coordinates.X && m.StartPoint.Y == cornerData.Coordinates.Y);
                    cornerMural.Connector = new CornerConnector(face);
                    // Corner murals take height from Z, width from Y and thickness from X.
                    // Standard murals below take width from X and thickness from Y. No angle is
                    // set here.
                    cornerMural.Height = scale.Z;
                    cornerMural.Width = scale.Y;
                    cornerMural.Thickness = scale.X;
                    cornerMural.Location = worldLocation;

                    //устанавливаем стандартный материал мурала
                    MaterialsHelper.SetMuralDefaultSurfaceMaterial(cornerMural);

                    Command cmd = ApertureCommands.ImportCommands.CreateMuralImportCommand(cornerMural, cornerMural.Connector, false);

                    yield return new ImportResult<PlacedObject, Mural>(muralData, cmd, cornerMural);
                }

                if (standMuralData != null)
                {
                    // Standard murals copy the computed corner, angle and sizes, then attach to
                    // the connector nearest the corner on the ground plane.
                    StandardMural wall = new StandardMural();
                    DefaultConnector connector = new DefaultConnector();
                    wall.Connector = connector;
                    wall.Location = worldLocation;
                    wall.Angle = angle;
                    wall.Height = scale.Z;
                    wall.Width = scale.X;
                    wall.Thickness = scale.Y;

                    //устанавливаем стандартный материал мурала
                    MaterialsHelper.SetMuralDefaultSurfaceMaterial(wall);

                    // The nearest-connector search is told whether the 3D scene view is active, so
                    // the chosen connector can depend on the current view mode. The mural height
                    // is passed along as well.
                    var nearestConnector = ConnectorUtil.GetNearestConnector(Priteza.Framework.Get.CurRoom, null, new Point2D(rotatedLocation.X, rotatedLocation.Y), null, Priteza.Framework.Get.UIManager.ViewMode == ViewModes.SceneView3D, wall.Height, true);
                    Command cmd = ApertureCommands.ImportCommands.CreateMuralImportCommand(wall, nearestConnector, false);
                    yield return new ImportResult<PlacedObject, Mural>(muralData, cmd, wall);
                }
            }
        }

        /// <summary>
        /// Инициализирует грани строительной конструкции по заданным данным из пакета
        /// </summary>
        private static void ImportConstructionFaces(PlacedObject data, Construction construction)
        {
            // Top and bottom faces come from the start and end nodes. Each command is invoked at
            // once instead of being returned.
            ImportFace(construction.TopFace.Surface, data.StartNode).Command.Invoke(true);
            ImportFace(construction.BottomFace.Surface, data.EndNode).Command.Invoke(true);

            // Side faces are paired by index, and only up to the shorter list. Five package nodes
            // against four faces import four faces; the fifth node is ignored.
            int count = Math.Min(data.Nodes.Count, construction.Faces.Count);

            for (int i = 0; i < count; i++)
            {
                ImportFace(construction.Faces[i].Surface, data.Nodes[i]).Command.Invoke(true);
            }
        }

        /// <summary>
        /// Инициализирует грани окна/двери по заданным данным из пакета
        /// </summary>
        private static void ImportApertureFaces(Aperture2 data, Aperture aperture)
        {
            // Package sash data is crossed over: LeftSash, parsed from frontHalfAperture, fills
            // the aperture's BackHalf, and RightSash, parsed from backHalfAperture, fills
            // FrontHalf. Side faces index into AllFaces by position, so AllFaces needs at least as
            // many entries as the package has side faces. Faces of undefined type are left alone.
            for (int i = 0; i < data.LeftSash.SideFaces.Count; i++)
            {
                if (aperture.BackHalf.AllFaces[i].Type != ConstructionFaceType.Undefined)
                {
                    // For windows, the sash's back face is imported onto the hollow face. This
                    // happens inside the loop, once for each defined side face.
                    if (data.Opening == OpeningType.Window)
                    {
                        ImportFace(aperture.BackHalf.HollowFace.Surface, data.LeftSash.BackFace).Command.Invoke(true);
                    }

                    ImportFace(aperture.BackHalf.AllFaces[i].Surface, data.LeftSash.SideFaces[i]).Command.Invoke(true);
                }
            }
            for (int i = 0; i < data.RightSash.SideFaces.Count; i++)
            {
                if (aperture.FrontHalf.AllFaces[i].Type != ConstructionFaceType.Undefined)
                    ImportFace(aperture.FrontHalf.AllFaces[i].Surface, data.RightSash.SideFaces[i]).Command.Invoke(true);
            }
        }

        /// <summary>
        /// Инициализирует грани фаски по заданным данным из пакета
        /// </summary>
        private static void ImportRoofBevelFaces(Segment data, RoofBevel roofBevel)
        {
            // Faces are routed by type. The undefined-type face gets the package front face, and
            // the left and right front surfaces get the left and right front faces. Faces of any
            // other type keep their current regions.
            foreach (var a in roofBevel.AllFaces)
            {
                ConstructionFaceType t = roofBevel.GetFaceType(a.Surface);
                if (t == ConstructionFaceType.Undefined)
                    ImportFace(a.Surface, data.First).Command.Invoke(true);
                else if (t == ConstructionFaceType.LeftFrontSurface)
                    ImportFace(a.Surface, data.Second, true).Command.Invoke(true);
                else if (t == ConstructionFaceType.RightFrontSurface)
                    ImportFace(a.Surface, data.Third, true).Command.Invoke(true);
            }
        }

        /// <summary>
        /// Создает набор ребер по заданным данным из пакета
        /// </summary>
        /// <param name="room">Данные комнаты из пакета</param>
        private static IEnumerable<ImportResult<TilingPattern, Edge>> ImportEdges(RoomModel room)
        {
            // Surfaces must already be registered by ImportFace, because the corner lookups go
            // through surfacesById. Any failure while building one edge drops that edge without a
            // report, and the loop continues with the next.
            IEnumerable<TilingPattern> edgeDataList = room.Tilings.Where(m => m != null);
            foreach (var edgeData in edgeDataList)
            {
                Command cmd;
                try
                {
                    // Both corners are found as three-plane intersections in world space. They are
                    // then projected into the local 2D system of the first face the two corners
                    // share, so the edge becomes a line on that surface.
                    Point3D worldPoint1 = IntersectCorner(edgeData.StartGuids);
                    Point3D worldPoint2 = IntersectCorner(edgeData.EndGuids);
                    Surface wall = SurfacesBetweenCorners(edgeData.StartGuids, edgeData.EndGuids)[0];
                    Point2D localPoint1 = wall.ProjectLocal(worldPoint1);
                    Point2D localPoint2 = wall.ProjectLocal(worldPoint2);
                    Line2D edgeLine = new Line2D(localPoint1, localPoint2);
                    // Columns, read from the package's configurationId, is used as the id in the
                    // edge database.
                    Priteza.Datamodel.Architect.Edges.EdgeObject edgeObject = Priteza.Framework.Get.Framework.EdgeDBManager.GetEdgeObjectByID((UInt32)edgeData.Columns);

                    cmd = ApertureCommands.ImportCommands.CreateSurfaceLineCommand(wall, edgeLine, edgeObject);
                }
                catch (Exception)
                {
                    continue;
                }
                yield return new ImportResult<TilingPattern, Edge>(edgeData, cmd, null);
            }
        }

        /// <summary>
        /// Создает набор проемов по заданным данным из пакета
        /// </summary>
        /// <param name="room">Данные комнаты из пакета</param>
        private static IEnumerable<ImportResult<Aperture2, Aperture>> ImportApertures(RoomModel room)
        {
            // A map from name to file is built for every .cap descriptor below the apertures
            // directory, before the first aperture is produced. The map is rebuilt on each
            // enumeration. Two descriptors with the same name make Add throw, and a descriptor
            // that fails to deserialize throws from ReadApertureName; either ends the enumeration.
            Dictionary<String, String> defaultApertureDirectories = new Dictionary<String, String>();
            String[] apertureFiles = Directory.GetFiles(AllUsersDataPaths.AperturesDirectoryPath, "*.cap", SearchOption.AllDirectories);
            foreach (String filePath in apertureFiles)
            {
                String name = ReadApertureName(filePath);
                defaultApertureDirectories.Add(name, filePath);
            }

            IEnumerable<Aperture2> apertureDataList = room.Apertures.Where(m => m != null);
            foreach (var apertureData in apertureDataList)
            {
                CoordinateFrame space = apertureData.CoordinateSpace;
                // The centre is the frame origin plus half the size along each frame axis: size X
                // along YAxis, size Y along ZAxis and size Z along XAxis. Example: origin (0, 0,
                // 0), YAxis (1, 0, 0), ZAxis (0, 1, 0), XAxis (0, 0, 1) and size (900, 200, 2100)
                // give (450, 100, 1050). Only X and Y are used to find the host.
                Float3 center = space.Origin + space.YAxis.Scale(apertureData.Scale.X / 2f) + space.ZAxis.Scale(apertureData.Scale.Y / 2f) + space.XAxis.Scale(apertureData.Scale.Z / 2f);
                Point2D rotatedLocation = ToPoint2D(center.XY());

                // The host is the wall, roof bevel or mural under the centre. Anything else, or
                // nothing at all, leaves host null, and it is passed to the command as it is.
                IAperturable host = FindObjectAt(rotatedLocation) as IAperturable;

                String name = apertureData.Name;
                #region Door
                // The name DIN_DOOR is handled before any check of opening type. The door is built
                // from its door table, and its size, mounting height, directions and depth are
                // copied from the package.
                if (name == "DIN_DOOR")
                {
                    var aperture = new DinDoor(new DoorDinTable(DoorDinNorm.Din860), apertureData.OpeningDirection);
                    aperture.Width = apertureData.Scale.X;
                    aperture.Height = apertureData.Scale.Z;
                    Single h = apertureData.Height;
                    aperture.MountingHeight = h;
                    aperture.OpeningDirection = apertureData.OpeningDirection;
                    aperture.HingesDirection = apertureData.HingeDirection;
                    // A package door without an opening direction is made to open inwards.
                    if (aperture.OpeningDirection == OpeningDirections.None)
                        aperture.OpeningDirection = OpeningDirections.IN;
                    // Depth comes from the package's mountingDepth, which ParseAperture stores in
                    // Width.
                    aperture.Depth = apertureData.Width;

                    // On murals and roof bevels, the location is recomputed by GetApertureCenter,
                    // which leaves out the ZAxis half-size term.
                    if (host is Mural || host is RoofBevel)
                        rotatedLocation = GetApertureCenter(apertureData, rotatedLocation);

                    yield return new ImportResult<Aperture2, Aperture>(apertureData, ApertureCommands.ImportCommands.CreateApertureCommand(aperture, host, rotatedLocation), aperture);
                    continue;
                }
                #endregion
                Aperture cap = null;
                #region Hollow
                // Windows become a plain hollow sized from the package. Doors and swinging
                // openings are loaded from the descriptor whose name equals the package name.
                if (apertureData.Opening == OpeningType.Window)
                {
                    cap = new Hollow(apertureData.Scale.X, apertureData.Scale.Z, apertureData.Width);
                    cap.MountingHeight = apertureData.Height;
                }
                #endregion
                #region Door swingings
                else if (apertureData.Opening == OpeningType.Door || apertureData.Opening == OpeningType.Swinging)
                {
                    // An unknown name throws KeyNotFoundException. A descriptor that is not a
                    // ConstructiveAperture gives a null reference that throws on the next line.
                    // Both end the enumeration.
                    var doorSwinging = ApertureSerializer.Instance.LoadAperture(defaultApertureDirectories[name]) as ConstructiveAperture;
                    doorSwinging.Height = apertureData.Scale.Z;
                    doorSwinging.Width = apertureData.Scale.X;
                    Single h = apertureData.Height;
                    doorSwinging.MountingHeight = h;
                    doorSwinging.OpeningDirection = apertureData.OpeningDirection;
                    doorSwinging.HingesDirection = apertureData.HingeDirection;
                    doorSwinging.Depth = apertureData.Width;
                    cap = doorSwinging;
                }
                #endregion

                // The same host-dependent recentring as for the door case above.
                if (host is Mural || host is RoofBevel)
                    rotatedLocation = GetApertureCenter(apertureData, rotatedLocation);
                // Opening type None matches no branch. The import is marked as having skipped
                // objects, and the result is still yielded with a null aperture.
                if (cap == null)
                    hasSkippedObjects = true;
                yield return new ImportResult<Aperture2, Aperture>(apertureData, ApertureCommands.ImportCommands.CreateApertureCommand(cap, host, rotatedLocation), cap);
            }
        }

        /// <summary>
        /// Возвращает положение центра проема по его системе координат
        /// </summary>
        private static Point2D GetApertureCenter(Aperture2 aperture, Point2D location)
        {
            // Computes the centre from the frame and size: origin plus half of size X along YAxis
            // and half of size Z along XAxis, with no ZAxis term. With the frame from the example
            // above and size (900, 200, 2100), this gives (450, 0) in X and Y.
            location = ToPoint2D((aperture.CoordinateSpace.Origin + aperture.CoordinateSpace.YAxis.Scale(aperture.Scale.X * 0.5f) + aperture.CoordinateSpace.XAxis.Scale(aperture.Scale.Z * 0.5f)).XY());

            return location;
        }

        /// <summary>
        /// Создает мебель по заданным данным из пакета
        /// </summary>
        /// <param name="room">Данные комнаты из пакета</param>
        private static IEnumerable<ImportResult<RoomObject2, RoomObject>> ImportRoomObjects(RoomModel room)
        {
            // Room objects are stored in the model's Murals list. Each is looked up by global id
            // in every manufacturer database in turn, and the first database that knows the id
            // supplies the catalogue object. An id that no database knows sets hasSkippedObjects
            // and is dropped.
            IEnumerable<RoomObject2> furnitureDataList = room.Murals.Where(m => m != null);
            SaniDBManager saniDBManager = SaniDBManager.Instance;
            foreach (var furnitureData in furnitureDataList)
            {
                Boolean found = false;
                foreach (SaniManufacturerDBManager pairDb in saniDBManager.GetManufacturersDBManagers())
                {
                    SaniObject sani = pairDb.GetSaniObjectByGlobalUniqueID(furnitureData.Identity.GlobalId);
                    if (sani == null)
                        continue;

                    RoomObject roomObject = new RoomObject(sani);

                    roomObject.Connector = new DefaultConnector();

                    // Same centre-to-corner conversion as in ImportMurals: the translation is the
                    // centre, and half the size rotated around it gives the corner. Z is lowered
                    // by half the height.
                    Float3 halfScale = furnitureData.Position.Scale * 0.5f;
                    Float2 location = furnitureData.Position.Translation.XY();
                    Float2 rotatedLocation = RotateAroundPoint(location - halfScale.XY(), location, furnitureData.Position.Rotation);
                    roomObject.Location = ToPoint3D(new Float3(rotatedLocation, furnitureData.Position.Translation.Z - halfScale.Z));
                    roomObject.Height = furnitureData.Position.Scale.Z;
                    roomObject.Width = furnitureData.Position.Scale.X;
                    roomObject.Thickness = furnitureData.Position.Scale.Y;
                    roomObject.Angle = RadiansToDegrees(furnitureData.Position.Rotation);

                    var defaultConnector = new DefaultConnector();
                    // A new default connector is passed to the command, separate from the one
                    // assigned to the object above.
                    yield return new ImportResult<RoomObject2, RoomObject>(furnitureData, ApertureCommands.ImportCommands.CreateRoomObjectConnectCommand(roomObject, defaultConnector), roomObject);
                    found = true;
                    break;
                }
                if (!found)
                {
                    hasSkippedObjects = true;
                    continue;
                }
            }
        }

        /// <summary>
        /// Возвращает материал из библиотеки материалов по ключам отделки
        /// </summary>
        private static MaterialObject FindMaterial(Finish.FinishKeys keys)
        {
            // The two known database names map to each other. A package naming either one is
            // looked up under the other name as the manufacturer.
            Dictionary<String, String> databaseNames = new Dictionary<String, String>
            {
                { "PriteZaDatabase", "BASE MATERIALS" },
                { "BASE MATERIALS", "PriteZaDatabase" }
            };
            // Unknown database names, unknown manufacturers and unknown material ids all return
            // null.
            if (!databaseNames.ContainsKey(keys.Name))
                return null;

            String manufacturerName = databaseNames[keys.Name];
            MaterialLibraryManufacturerDBManager manager = MaterialLibraryDBManager.Instance.GetManufacturerDBManager(manufacturerName);
            if (manager == null)
                return null;

            // The id must be a decimal unsigned 32-bit number; anything else makes UInt32.Parse
            // throw out of this method.
            MaterialObject material = manager.GetMaterialObject(UInt32.Parse(keys.Id));
            if (material == null)
                return null;

            return material;
        }

        /// <summary>
        /// Создает фаски по заданным данным из пакета
        /// </summary>
        /// <param name="room">Данные комнаты из пакета</param>
        /// <param name="walls">Созданные стены</param>
        private static IEnumerable<ImportResult<Segment, RoofBevel>> ImportRoofBevels(RoomModel room, Dictionary<Connection, Wall> walls)
        {
            IEnumerable<Segment> roofBevelDataList = room.Segments.Where(m => m != null);
            // The visitor receives the map from parsed connection to created wall, with keys and
            // values widened to Object, together with importedObjects.
            WallResultVisitor visitor = new WallResultVisitor(walls.ToDictionary(m => m.Key as Object, m => (Object)m.Value), importedObjects);

            foreach (var roofBevelData in roofBevelDataList)
            {
                // A segment without a binding in the room is skipped. Otherwise the binding's
                // child accepts the visitor, which leaves the roof bevel in Item2 and the command
                // in Result; both are read right after.
                ParentBinding relativeStruct = room.Bindings.FirstOrDefault(m => m.Child.Value == (Object)roofBevelData);
                if (relativeStruct == null)
                    continue;
                relativeStruct.Child.Accept(visitor);
                var roofBevel = (RoofBevel)visitor.PritezaBindingParentBindingChild.Item2;
                // The package angle, kept in Width, becomes the model angle as pi/2 minus that
                // value. The distance from the wall top, kept in Height, becomes a mounting height
                // measured from the bottom. Example: Width 0.5 gives about 1.0708, and wall height
                // 2500 with Height 300 gives 2200.
                roofBevel.Angle = Math.PI / 2 - roofBevelData.Width;
                roofBevel.MountingHeight = roofBevel.Wall.Height - roofBevelData.Height;

                yield return new ImportResult<Segment, RoofBevel>(roofBevelData, visitor.Result, roofBevel);
            }
        }

        /// <summary>
        /// Возвращает имя проема из файла описания
        /// </summary>
        private static String ReadApertureName(String fileName)
        {
            // Deserializes the descriptor with an empty default namespace and returns its Name.
            // The reader is closed in the finally block, and any read or XML error propagates to
            // ImportApertures.
            StreamReader sourceInput = null;
            ApertureDescriptor aperture;

            try
            {
                sourceInput = new StreamReader(fileName, Encoding.UTF8);

                XmlSerializer serializer = new XmlSerializer(typeof(ApertureDescriptor), String.Empty);

                aperture = (ApertureDescriptor)serializer.Deserialize(sourceInput);
            }
            finally
            {
                if (sourceInput != null)
                    sourceInput.Close();
            }

            return aperture.Name;
        }

        #endregion Private methods

        #region Extensions & private Methods

        /// <summary>
        /// Преобразует Float2 в Point2D
        /// </summary>
        private static Point2D ToPoint2D(Float2 vector)
        {
            vector *= 1;
            return new Point2D(vector.X, vector.Y);
        }

        /// <summary>
        /// Преобразует Float3 в Point3D
        /// </summary>
        private static Point3D ToPoint3D(Float3 vector)
        {
            vector *= 1;
            return new Point3D(vector.X, vector.Y, vector.Z);
        }

        /// <summary>
        /// Разбирает узел стены из пакета
        /// </summary>
        private static void ParseWallKnot(JObject json, Dictionary<Int32, Connection> walls)
        {
            // The order field gives the knot kind: 1 is a free wall end and 2 is a knot joining
            // two walls. Any other value throws NotSupportedException, which ParseRoom ignores
            // only in tolerant mode. A wall id missing from walls throws KeyNotFoundException.
            var type = Int32.Parse(json["order"].ToString());
            switch (type)
            {
                case 1:
                    {
                        Boolean isEndKnot = (Boolean)json.Value<Boolean>("isEndKnot");
                        Int32 wallId = (Int32)json.Value<Int32>("wallId");
                        Connection wall = walls[wallId];
                        PointObject ke = ParseEndKnot(json);
                        ke.Connection = wall;
                        // isEndKnot true places the knot at the wall's end (SourceLocation), and
                        // false places it at the start (TargetLocation); ImportWalls draws from
                        // target to source. Free end knots are not registered in importedObjects.
                        if (isEndKnot)
                            wall.SourceLocation = ke;
                        else
                            wall.TargetLocation = ke;
                        break;
                    }

                case 2:
                    {
                        Int32 leftWallId = (Int32)json.Value<Int32>("previousWallId");
                        Int32 rightWallId = (Int32)json.Value<Int32>("nextWallId");
                        Connection leftWall = walls[leftWallId];
                        Connection rightWall = walls[rightWallId];
                        LineObject betweenKnot = ParseBetweenKnot(json);
                        // The knot ends the previous wall and starts the next one, so the previous
                        // wall gets SourceLocation and the next wall gets TargetLocation. The knot
                        // in turn records the next wall as its start connection and the previous
                        // wall as its end.
                        leftWall.SourceLocation = betweenKnot;
                        rightWall.TargetLocation = betweenKnot;
                        betweenKnot.StartConnection = rightWall;
                        betweenKnot.EndConnection = leftWall;
                        // Only joining knots get an id entry, which ImportMurals uses to place
                        // corner murals. A duplicate id makes Add throw.
                        importedObjects.Add(json.Value<Int32>("id"), betweenKnot);
                        break;
                    }

                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Преобразует данные из пакета в Aperture2
        /// </summary>
        private static Aperture2 ParseAperture(JObject json)
        {
            // The whole parse sits in one try. In tolerant mode any error yields null, which
            // ImportApertures filters out; otherwise the error propagates. Size, depth and height
            // come from length strings, and the frame from plain numbers.
            try
            {
                Aperture2 wallAperture = new Aperture2();
                wallAperture.CoordinateSpace = ParseCoordinateFrame((JObject)json["apertureAlignmentSpace"]);
                wallAperture.Name = json["Metadata"]["ObjectId"].ToObject<String>();
                wallAperture.Width = GetLengthValue(json, "mountingDepth");
                wallAperture.Height = GetLengthValue(json, "mountingHeight");
                wallAperture.Scale = GetVector3Value(json, "size");
                // Opening codes 1, 2 and 3 map to swinging, door and window. Any other code
                // becomes None, which ImportApertures later marks as skipped unless the name is
                // DIN_DOOR.
                Int32 opType = json["Metadata"]["OpeningType"].ToObject<Int32>();
                switch (opType)
                {
                    case 1:
                        wallAperture.Opening = OpeningType.Swinging;
                        break;

                    case 2:
                        wallAperture.Opening = OpeningType.Door;
                        break;

                    case 3:
                        wallAperture.Opening = OpeningType.Window;
                        break;

                    default:
                        wallAperture.Opening = OpeningType.None;
                        break;
                }
                // ToObject converts the token to the enum type, so the package value must be
                // something Newtonsoft can convert to that enum.
                wallAperture.OpeningDirection = json["openingDirection"].ToObject<OpeningDirections>();
                wallAperture.HingeDirection = json["hingesDirection"].ToObject<HingesDirections>();
                // The package aperture's front half fills LeftSash and its optional back half
                // fills RightSash. The back half is read only when it is present and non-empty.
                wallAperture.LeftSash.FrontFace = RoomDeserializer.DeserializeRoom(json["frontHalfAperture"]["FrontFace"], ignoreErrors);
                wallAperture.LeftSash.BackFace = RoomDeserializer.DeserializeRoom(json["frontHalfAperture"]["BackFace"], ignoreErrors);
                foreach (JToken sfData in json["frontHalfAperture"]["SideFaces"].ToObject<JArray>())
                    wallAperture.LeftSash.SideFaces.Add(RoomDeserializer.DeserializeRoom(sfData, ignoreErrors));
                if (json["backHalfAperture"] != null && json["backHalfAperture"].HasValues)
                {
                    wallAperture.RightSash.FrontFace = RoomDeserializer.DeserializeRoom(json["backHalfAperture"]["FrontFace"], ignoreErrors);
                    wallAperture.RightSash.BackFace = RoomDeserializer.DeserializeRoom(json["backHalfAperture"]["BackFace"], ignoreErrors);
                    foreach (JToken sfData in json["backHalfAperture"]["SideFaces"].ToObject<JArray>())
                        wallAperture.RightSash.SideFaces.Add(RoomDeserializer.DeserializeRoom(sfData, ignoreErrors));
                }
                // The id is registered only after every field has parsed, so a failed aperture
                // leaves no entry.
                importedObjects.Add(json["id"].ToObject<Int32>(), wallAperture);
                return wallAperture;
            }
            catch (Exception)
            {
                if (ignoreErrors)
                    return null;
                else
                    throw;
            }
        }

        /// <summary>
        /// Преобразует данные из пакета в RoomObject2
        /// </summary>
        private static RoomObject2 ParseRoomObject(JObject json)
        {
            // ParsePlacement handles its own errors, so the placement is read outside the try. An
            // unparsable identity is the only error that drops the object (it returns null in
            // tolerant mode).
            RoomObject2 roomObject = new RoomObject2();
            roomObject.Position = ParsePlacement((JObject)json["position"]);
            try
            {
                roomObject.Identity = RoomObject2.ParseIdentity(json["Data"].ToObject<JObject>());
            }
            catch (Exception)
            {
                if (ignoreErrors)
                    return null;
                else
                    throw;
            }
            try
            {
                // In tolerant mode a missing or duplicate id is tolerated. The object is still
                // returned, but without an entry for bindings to resolve.
                importedObjects.Add(json["id"].ToObject<Int32>(), roomObject);
            }
            catch (Exception)
            {
                if (ignoreErrors)
                    ;
                else
                    throw;
            }
            return roomObject;
        }

        /// <summary>
        /// Преобразует данные из пакета в OpeningObject
        /// </summary>
        private static OpeningObject ParseBlock(JObject json)
        {
            // Blocks become OpeningObject items. Placement and top and bottom faces are read
            // first, then the id entry and the side faces, and each of those last two steps has
            // its own tolerant catch.
            OpeningObject standMural = new OpeningObject();
            standMural.Position = ParsePlacement((JObject)json["position"]);
            standMural.StartNode = RoomDeserializer.DeserializeRoom(json["TopFace"], ignoreErrors);
            standMural.EndNode = RoomDeserializer.DeserializeRoom(json["BottomFace"], ignoreErrors);
            try
            {
                importedObjects.Add(json["id"].ToObject<Int32>(), standMural);
            }
            catch (Exception)
            {
                if (ignoreErrors)
                    ;
                else
                    throw;
            }
            try
            {
                // In tolerant mode, a failure part way keeps the faces read so far and still
                // returns the block.
                foreach (JToken faceData in json["Faces"].ToObject<JArray>())
                    standMural.Nodes.Add(RoomDeserializer.DeserializeRoom(faceData, ignoreErrors));
            }
            catch (Exception)
            {
                if (ignoreErrors)
                    ;
                else
                    throw;
            }
            return standMural;
        }

        /// <summary>
        /// Преобразует данные из пакета в AreaObject
        /// </summary>
        private static AreaObject ParseFreeMural(JObject json)
        {
            // Free murals are parsed the same way as blocks; ImportMurals later rejects them with
            // NotSupportedException.
            AreaObject freeMural = new AreaObject();
            freeMural.Position = ParsePlacement((JObject)json["position"]);
            freeMural.StartNode = RoomDeserializer.DeserializeRoom(json["TopFace"], ignoreErrors);
            freeMural.EndNode = RoomDeserializer.DeserializeRoom(json["BottomFace"], ignoreErrors);
            try
            {
                importedObjects.Add(json["id"].ToObject<Int32>(), freeMural);
            }
            catch (Exception)
            {
                if (ignoreErrors)
                    ;
                else
                    throw;
            }
            try
            {
                JArray faces = json["Faces"].ToObject<JArray>();
                // Nodes is cleared before the package faces are added. If reading fails part way
                // in tolerant mode, the faces read so far remain.
                freeMural.Nodes.Clear();
                foreach (JToken faceData in faces)
                    freeMural.Nodes.Add(RoomDeserializer.DeserializeRoom(faceData, ignoreErrors));
            }
            catch (Exception)
            {
                if (ignoreErrors)
                    ;
                else
                    throw;
            }
            return freeMural;
        }

        /// <summary>
        /// Преобразует данные из пакета в CornerObject
        /// </summary>
        private static CornerObject ParseCornerMural(JObject json)
        {
            // Corner murals use the same layout as blocks. Their binding parent, resolved later in
            // ImportMurals, is a wall knot.
            CornerObject cornerMural = new CornerObject();
            cornerMural.Position = ParsePlacement((JObject)json["position"]);
            cornerMural.StartNode = RoomDeserializer.DeserializeRoom(json["TopFace"], ignoreErrors);
            cornerMural.EndNode = RoomDeserializer.DeserializeRoom(json["BottomFace"], ignoreErrors);
            try
            {
                importedObjects.Add(json["id"].ToObject<Int32>(), cornerMural);
            }
            catch (Exception)
            {
                if (ignoreErrors)
                    ;
                else
                    throw;
            }
            try
            {
                JArray faces = json["Faces"].ToObject<JArray>();
                // Cleared before filling; in tolerant mode a failure part way leaves the faces
                // read so far.
                cornerMural.Nodes.Clear();
                foreach (JToken faceData in faces)
                    cornerMural.Nodes.Add(RoomDeserializer.DeserializeRoom(faceData, ignoreErrors));
            }
            catch (Exception)
            {
                if (ignoreErrors)
                    ;
                else
                    throw;
            }
            return cornerMural;
        }

        /// <summary>
        /// Преобразует данные из пакета в SanitaryMural
        /// </summary>
        private static SanitaryMural ParseSanitaryMural(JObject json)
        {
            // Every step here is inside one try, so any failure in tolerant mode returns null and
            // drops the mural. Footprint is the area of the shape parsed from the Area string.
            // Width, height and depth are plain invariant numbers, not length strings, so no unit
            // conversion is applied to them.
            SanitaryMural sanitaryMural = new SanitaryMural();
            try
            {
                IndexedShape a = new IndexedShape();
                a.FromStringEx(json["Area"].ToObject<String>());
                sanitaryMural.Footprint = a.GetArea();
                sanitaryMural.StartNode = RoomDeserializer.DeserializeRoom(json["TopFace"], ignoreErrors);
                sanitaryMural.EndNode = RoomDeserializer.DeserializeRoom(json["BottomFace"], ignoreErrors);
                sanitaryMural.Width = json.GetInvariantFloat("SegmentLength");
                sanitaryMural.Height = json.GetInvariantFloat("Height");
                sanitaryMural.Depth = json.GetInvariantFloat("MuralSize");
                sanitaryMural.IsFixed = json["CutCorners"].ToObject<Boolean>();

                // The id is registered before the faces are read. A faces failure in tolerant mode
                // therefore leaves the id in importedObjects even though the method returns null.
                importedObjects.Add(json["id"].ToObject<Int32>(), sanitaryMural);

                JArray faces = json["Faces"].ToObject<JArray>();
                sanitaryMural.Nodes.Clear();
                foreach (JToken faceData in faces)
                    sanitaryMural.Nodes.Add(RoomDeserializer.DeserializeRoom(faceData, ignoreErrors));
            }
            catch (Exception)
            {
                if (ignoreErrors)
                    return null;
                else
                    throw;
            }
            return sanitaryMural;
        }

        /// <summary>
        /// Преобразует данные из пакета в Segment
        /// </summary>
        private static Segment ParseRoofBevel(JObject json)
        {
            // The bevel angle is a plain number from the angle field, stored in Width. The
            // distance from the wall top is a length string, stored in Height. In tolerant mode
            // each falls back to its own default.
            Segment roofBevel = new Segment();
            try
            {
                roofBevel.Width = json.GetFloatValue("angle");
            }
            catch (Exception)
            {
                if (ignoreErrors)
                    ;
                else
                    throw;
                // Only reached in tolerant mode, since strict mode rethrows above.
                // ImportRoofBevels turns this default into pi/2 minus it.
                roofBevel.Width = 0.785398f;
            }
            try
            {
                roofBevel.Height = GetLengthValue(json, "distanceFromWallTop");
            }
            catch (Exception)
            {
                if (ignoreErrors)
                    ;
                else
                    throw;
                // Tolerant default: a distance of zero from the wall top, so ImportRoofBevels
                // mounts the bevel at the full wall height.
                roofBevel.Height = 0;
            }
            // Faces go to First, Second and Third in the order ImportRoofBevelFaces expects:
            // front, left front, right front.
            roofBevel.First = RoomDeserializer.DeserializeRoom(json["FrontFace"], ignoreErrors);
            roofBevel.Second = RoomDeserializer.DeserializeRoom(json["LeftFrontFace"], ignoreErrors);
            roofBevel.Third = RoomDeserializer.DeserializeRoom(json["RightFrontFace"], ignoreErrors);
            try
            {
                importedObjects.Add(json["id"].ToObject<Int32>(), roofBevel);
            }
            catch (Exception)
            {
                if (ignoreErrors)
                    ;
                else
                    throw;
            }
            return roofBevel;
        }

        /// <summary>
        /// Преобразует данные из пакета в TilingPattern
        /// </summary>
        private static TilingPattern ParseEdge(JObject json)
        {
            // Corners are cached in importedObjects under their own id, so edges that share a
            // corner share one GuidSet instance and its faces are parsed once. If a corner id
            // already maps to an object that is not a corner, the cast throws.
            try
            {
                TilingPattern edge = new TilingPattern();
                Int32 startCornerId = json["StartCorner"]["id"].ToObject<Int32>();
                if (!importedObjects.ContainsKey(startCornerId))
                {
                    TilingPattern.GuidSet da = new TilingPattern.GuidSet();
                    // The three corner faces and the primary face are read as guid strings.
                    // IntersectCorner and SurfacesBetweenCorners later reach them through Ids.
                    da.FirstId = Guid.Parse(json["StartCorner"]["f1"].ToObject<String>());
                    da.SecondId = Guid.Parse(json["StartCorner"]["f2"].ToObject<String>());
                    da.ThirdId = Guid.Parse(json["StartCorner"]["f3"].ToObject<String>());
                    da.FourthId = Guid.Parse(json["StartCorner"]["primaryFace"].ToObject<String>());
                    importedObjects.Add(startCornerId, da);
                }
                edge.StartGuids = (TilingPattern.GuidSet)importedObjects[startCornerId];
                // startCornerId is reused here for the end corner id.
                startCornerId = json["EndCorner"]["id"].ToObject<Int32>();
                if (!importedObjects.ContainsKey(startCornerId))
                {
                    TilingPattern.GuidSet da = new TilingPattern.GuidSet();
                    da.FirstId = Guid.Parse(json["EndCorner"]["f1"].ToObject<String>());
                    da.SecondId = Guid.Parse(json["EndCorner"]["f2"].ToObject<String>());
                    da.ThirdId = Guid.Parse(json["EndCorner"]["f3"].ToObject<String>());
                    da.FourthId = Guid.Parse(json["EndCorner"]["primaryFace"].ToObject<String>());
                    importedObjects.Add(startCornerId, da);
                }
                edge.EndGuids = (TilingPattern.GuidSet)importedObjects[startCornerId];
                // startDistance and endDistance are stored as Pitch and Spacing. configurationId
                // becomes Columns, the edge database id used by ImportEdges.
                edge.Pitch = (Single)json["startDistance"].ToObject<Single>();
                edge.Spacing = (Single)json["endDistance"].ToObject<Single>();
                edge.Columns = (Int32)json["Configuration"]["configurationId"].ToObject<Int32>();
                importedObjects.Add(json["id"].ToObject<Int32>(), edge);

                return edge;
            }
            catch (Exception)
            {
                if (ignoreErrors)
                    return null;
                else
                    throw;
            }
        }

        /// <summary>
        /// Преобразует данные из пакета в Placement
        /// </summary>
        private static Placement ParsePlacement(JObject json)
        {
            // Always tolerant, whatever ignoreErrors says. If location, rotation or scale fails,
            // translation and rotation are reset to zero, while scale keeps whatever it held.
            // Example: a valid location and rotation with a malformed scale still end with
            // translation (0, 0, 0) and rotation 0.
            Placement alignmentSpace = new Placement();
            try
            {
                alignmentSpace.Translation = json.GetVector3Value("location");
                alignmentSpace.Rotation = json.GetFloatValue("rotation");
                alignmentSpace.Scale = json.GetVector3Value("scale");
            }
            catch (Exception)
            {
                alignmentSpace.Translation = Float3.Zero;
                alignmentSpace.Rotation = 0;
            }

            return alignmentSpace;
        }

        /// <summary>
        /// Преобразует данные из пакета в CoordinateFrame
        /// </summary>
        private static CoordinateFrame ParseCoordinateFrame(JObject json)
        {
            // All three vectors are plain invariant numbers, and a missing key throws. directionX
            // is passed as the frame's second argument and directionY as its third.
            Float3 origin = json.GetRequiredVector3("origin");
            Float3 up = json.GetRequiredVector3("directionX");
            Float3 right = json.GetRequiredVector3("directionY");

            return new CoordinateFrame(origin, up, right);
        }

        /// <summary>
        /// Преобразует данные из пакета в RoomModel
        /// </summary>
        private static RoomModel ParseRoom(JObject json)
        {
            // The order of steps matters. Walls must exist before knots attach to them, and every
            // parsed item must be in importedObjects before bindings resolve ids. surfacesById is
            // cleared so that faces from an earlier import do not reach the edge lookups.
            surfacesById.Clear();
            RoomModel data = new RoomModel();
            // wall-height is a length string; in tolerant mode a missing or unreadable value
            // becomes NaN.
            try { data.DefaultHeight = json.GetLengthValue("wall-height"); }
            catch (Exception)
            {
                if (ignoreErrors)
                    ;
                else
                    throw;
                data.DefaultHeight = Single.NaN;
            }
            JObject wallsArray;
            try
            {
                // Walls are a JSON object keyed by id. If it is missing, parsing of the room ends
                // here.
                wallsArray = (JObject)json["walls"];
                if (wallsArray == null)
                    throw new InvalidOperationException();
            }
            catch
            {
                if (ignoreErrors)
                    ;
                else
                    throw;
                // Tolerant mode without walls: the model is returned with only its default height.
                return data;
            }
            // Keys are parsed as integers, so a key of "3" yields wall id 3. A non-numeric key
            // throws FormatException, which no catch in this method handles, so it reaches
            // ReadPackage.
            Dictionary<Int32, Connection> cachedWalls = wallsArray.ToDictionary<KeyValuePair<String, JToken>, Int32, Connection>(m => Int32.Parse(m.Key), m => ParseWall((JObject)m.Value));
            // Assigning a new map discards every entry from a previous import. From here on, the
            // walls are registered under their ids.
            importedObjects = cachedWalls.ToDictionary(m => m.Key, m => (Object)m.Value);

            JArray knotsArray;
            try
            {
                knotsArray = (JArray)json["wall-knots"];
                if (knotsArray == null)
                    throw new InvalidOperationException();
            }
            catch (Exception)
            {
                if (ignoreErrors)
                    ;
                else
                    throw;
                // Returning here keeps the parsed walls in importedObjects, but Connections is
                // still empty because it is filled only after the knots.
                return data;
            }

            // Each knot has its own try, so in tolerant mode one bad knot is skipped and the rest
            // are still attached.
            for (int i = 0; i < knotsArray.Count; i++)
            {
                try
                {
                    ParseWallKnot((JObject)knotsArray[i], cachedWalls);
                }
                catch (Exception)
                {
                    if (ignoreErrors)
                        ;
                    else
                        throw;
                }
            }

            // Connections are added after the knots so that their locations are already set.
            data.Connections.AddRange(cachedWalls.Values);

            #region floor
            try
            {
                // Floor and ceiling each wrap a single face node, kept as PrimaryEdge and
                // PrimaryCorner.
                JObject floor = (JObject)json["floor"];
                if (floor == null)
                    throw new InvalidOperationException();
                data.PrimaryEdge = ParseFloor(floor);
            }
            catch (Exception)
            {
                if (ignoreErrors)
                    ;
                else
                    throw;
            }
            #endregion

            #region ceiling
            try
            {
                JObject ceiling = (JObject)json["ceiling"];
                if (ceiling == null)
                    throw new InvalidOperationException();
                data.PrimaryCorner = ParseCeiling(ceiling);
            }
            catch (Exception)
            {
                if (ignoreErrors)
                    ;
                else
                    throw;
            }
            #endregion

            #region blocks
            // From here each category has one try around its whole loop. In strict mode a missing
            // array or a bad item ends ParseRoom. In tolerant mode it stops only that category and
            // keeps the items added before it. Items that parsed to null are added as well, and
            // the Import methods filter them out.
            try
            {
                JArray jGrey = (JArray)json["blocks"];
                if (jGrey == null)
                    throw new InvalidOperationException();
                for (int i = 0; i < jGrey.Count; i++)
                {
                    JObject grey = (JObject)jGrey[i];
                    data.Objects.Add(ParseBlock(grey));
                }
            }
            catch (Exception)
            {
                if (ignoreErrors)
                    ;
                else
                    throw;
            }
            #endregion

            #region sanitaryMurals
            try
            {
                // Sanitary, free and corner murals join the blocks in the same Objects list, and
                // ImportMurals branches on their runtime type.
                JArray jSani = (JArray)json["sanitaryMurals"];
                if (jSani == null)
                    throw new InvalidOperationException();
                for (int i = 0; i < jSani.Count; i++)
                {
                    JObject sani = (JObject)jSani[i];
                    data.Objects.Add(ParseSanitaryMural(sani));
                }
            }
            catch (Exception)
            {
                if (ignoreErrors)
                    ;
                else
                    throw;
            }
            #endregion

            #region freeMurals
            try
            {
                JArray jFree = (JArray)json["freeMurals"];
                if (jFree == null)
                    throw new InvalidOperationException();
                for (int i = 0; i < jFree.Count; i++)
                {
                    JObject free = (JObject)jFree[i];
                    data.Objects.Add(ParseFreeMural(free));
                }
            }
            catch (Exception)
            {
                if (ignoreErrors)
                    ;
                else
                    throw;
            }
            #endregion

            #region cornerMurals
            try
            {
                JArray jCorner = (JArray)json["cornerMurals"];
                if (jCorner == null)
                    throw new InvalidOperationException();
                for (int i = 0; i < jCorner.Count; i++)
                {
                    JObject corner = (JObject)jCorner[i];
                    data.Objects.Add(ParseCornerMural(corner));
                }
            }
            catch (Exception)
            {
                if (ignoreErrors)
                    ;
                else
                    throw;
            }
            #endregion

            #region apertures
            try
            {
                // Aperture ids also enter importedObjects, so bindings can refer to them.
                JArray jAperture = (JArray)json["apertures"];
                if (jAperture == null)
                    throw new InvalidOperationException();
                for (int i = 0; i < jAperture.Count; i++)
                {
                    JObject aperture = (JObject)jAperture[i];
                    data.Apertures.Add(ParseAperture(aperture));
                }
            }
            catch (Exception)
            {
                if (ignoreErrors)
                    ;
                else
                    throw;
            }
            #endregion

            #region furnitures
            try
            {
                // roomObjects entries are RoomObject2 items kept in the Murals list, which
                // ImportRoomObjects reads.
                JArray jFurniture = (JArray)json["roomObjects"];
                if (jFurniture == null)
                    throw new InvalidOperationException();
                for (int i = 0; i < jFurniture.Count; i++)
                {
                    JObject furniture = (JObject)jFurniture[i];
                    data.Murals.Add(ParseRoomObject(furniture));
                }
            }
            catch (Exception)
            {
                if (ignoreErrors)
                    ;
                else
                    throw;
            }
            #endregion

            #region roofBevels
            try
            {
                // Roof bevels go to Segments; ImportRoofBevels later pairs each one with its
                // binding.
                JArray jRoofBevel = (JArray)json["roofBevels"];
                if (jRoofBevel == null)
                    throw new InvalidOperationException();
                for (int i = 0; i < jRoofBevel.Count; i++)
                {
                    JObject roofBevel = (JObject)jRoofBevel[i];
                    data.Segments.Add(ParseRoofBevel(roofBevel));
                }
            }
            catch (Exception)
            {
                if (ignoreErrors)
                    ;
                else
                    throw;
            }
            #endregion

            #region edges
            try
            {
                // Edges are parsed after every face-bearing object. Their corner guid sets are
                // also cached in importedObjects.
                JArray jEdges = (JArray)json["edges"];
                if (jEdges == null)
                    throw new InvalidOperationException();
                for (int i = 0; i < jEdges.Count; i++)
                {
                    JObject edgeObject = (JObject)jEdges[i];
                    data.Tilings.Add(ParseEdge(edgeObject));
                }
            }
            catch (Exception)
            {
                if (ignoreErrors)
                    ;
                else
                    throw;
            }
            #endregion

            // The factory is created only after every category is registered, so bindings can
            // resolve any parsed id. It also receives the tolerant flag.
            BindingFactory bindingsParser = new BindingFactory(importedObjects, ignoreErrors);

            #region bindings
            try
            {
                JArray jBinding = (JArray)json["bindings"];
                if (jBinding == null)
                    throw new InvalidOperationException();
                for (int i = 0; i < jBinding.Count; i++)
                {
                    JObject bindingObject = (JObject)jBinding[i];
                    // Each binding links a child item to its parent id. ImportMurals and
                    // ImportRoofBevels look bindings up by child.
                    ParentBinding binding = CreateBinding(bindingsParser, bindingObject);
                    data.Bindings.Add(binding);
                }
            }
            catch (Exception)
            {
                if (ignoreErrors)
                    ;
                else
                    throw;
            }
            #endregion

            return data;
        }

        /// <summary>
        /// Преобразует данные из пакета в ParentBinding
        /// </summary>
        private static ParentBinding CreateBinding(BindingFactory helper, JObject json)
        {
            // Delegates to the factory, which resolves ids against the map it was built with.
            return helper.CreateChild(json);
        }

        /// <summary>
        /// Преобразует данные из пакета в Connection
        /// </summary>
        private static Connection ParseWall(JObject json)
        {
            // thickness is a length string stored in Length; in tolerant mode a missing value
            // becomes NaN. The front face goes to Target and the back face to Source.
            Connection wall = new Connection();

            try
            {
                wall.Length = json.GetLengthValue("thickness");
            }
            catch
            {
                if (ignoreErrors)
                    ;
                else
                    throw;
                wall.Length = Single.NaN;
            }
            wall.Target = RoomDeserializer.DeserializeRoom(json["FrontFace"], ignoreErrors);
            wall.Source = RoomDeserializer.DeserializeRoom(json["BackFace"], ignoreErrors);

            return wall;
        }

        /// <summary>
        /// Преобразует данные из пакета в PointObject
        /// </summary>
        private static PointObject ParseEndKnot(JObject json)
        {
            // The knot position is a pair of length strings, each converted to units on its own.
            return new PointObject { Coordinates = json.GetVector2Value("location") };
        }

        /// <summary>
        /// Преобразует данные из пакета в LineObject
        /// </summary>
        private static LineObject ParseBetweenKnot(JObject json)
        {
            return new LineObject { Coordinates = json.GetVector2Value("location") };
        }

        /// <summary>
        /// Преобразует данные из пакета в Edge2
        /// </summary>
        private static Edge2 ParseFloor(JObject json)
        {
            // The floor keeps only its face node, wrapped as the start of an Edge2.
            Node wallFace = RoomDeserializer.DeserializeRoom(json["Face"], ignoreErrors);
            return new Edge2
            {
                Start = wallFace
            };
        }

        /// <summary>
        /// Преобразует данные из пакета в Corner
        /// </summary>
        private static Corner ParseCeiling(JObject json)
        {
            // The ceiling likewise keeps only its face node, as the start of a Corner.
            Node wallFace = RoomDeserializer.DeserializeRoom(json["Face"], ignoreErrors);
            return new Corner
            {
                Start = wallFace
            };
        }

        /// <summary>
        /// Читает аттачи из пакета
        /// </summary>
        private static List<IAttachment> ReadAttachments(ZipFile zip)
        {
            // attachments.data is a JSON array of descriptors. If it is missing or unreadable,
            // tolerant mode returns an empty list, and strict mode throws to ReadPackage, which
            // reports it.
            List<IAttachment> attachments = new List<IAttachment>();
            JArray items;
            try
            {
                var itemsEntry = zip.GetEntry("attachments.data");
                var itemsEntryRawData = new Byte[itemsEntry.Size];
                if (itemsEntry.IsFile)
                    StreamUtils.ReadFully(zip.GetInputStream(itemsEntry), itemsEntryRawData);
                items = JArray.Parse(System.Text.Encoding.UTF8.GetString(itemsEntryRawData));
            }
            catch (Exception)
            {
                if (ignoreErrors)
                    ;
                else
                    throw;
                return attachments;
            }
            foreach (JToken item in items)
            {
                try
                {
                    var type = item["type"].ToObject<String>();

                    // An image descriptor names another zip entry in attachmentDataFile. If that
                    // entry is absent or not a file, the image is skipped without an error.
                    if (type == ImageAttachment.TypeName)
                    {
                        ZipEntry dataEntry = null;
                        if (item["attachmentDataFile"] != null)
                            dataEntry = zip.GetEntry(item["attachmentDataFile"].ToObject<String>());
                        var metadata = item["Metadata"].ToObject<JObject>();
                        if (dataEntry != null && dataEntry.IsFile)
                            attachments.Add(new ImageAttachment(metadata, zip.GetInputStream(dataEntry)));
                    }
                    else if (type == TextAttachment.TypeName)
                    {
                        // Text attachments are built from their metadata alone.
                        var metadata = item["Metadata"].ToObject<JObject>();
                        attachments.Add(new TextAttachment(metadata));
                    }
                    else
                        throw new NotSupportedException("Attachment type is not implemented");
                }
                catch (Exception)
                {
                    // In tolerant mode, an unknown type or a broken item is skipped; otherwise the
                    // error is rethrown.
                    if (ignoreErrors)
                        continue;
                    else
                        throw;
                }
            }
            return attachments;
        }

        /// <summary>
        /// Возвращает длину из строкового значения с единицами измерения
        /// </summary>
        public static Single GetLengthValue(this JObject json, String key)
        {
            // The token is turned into its string form and parsed with ParseLength, so "10.31 mm"
            // gives 10.31, "2.5 cm" gives 25 and "7" gives 7. A missing key yields a null token
            // and the ToString call throws; callers' catch blocks treat that as the missing-value
            // case.
            return ((Object)json[key]).ToString().ParseLength(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Возвращает число, записанное в инвариантной культуре
        /// </summary>
        public static Single GetInvariantFloat(this JObject json, String key)
        {
            // Plain numbers only, with an exponent allowed and a dot as the decimal separator.
            // "1.5e2" gives 150, while "10 mm" fails. A missing key throws.
            return Single.Parse(json[key].ToObject<String>(), NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Rejects a missing key with ArgumentException. Each component is a plain invariant
        /// number.
        /// </summary>
        public static Float2 GetRequiredVector2(this JObject json, String key)
        {
            var obj = (JObject)json[key];
            if (obj == null)
                throw new ArgumentException();
            Single x = obj.GetInvariantFloat("x");
            Single y = obj.GetInvariantFloat("y");
            return new Float2(x, y);
        }

        /// <summary>
        /// Each component is a plain invariant number. A missing key leaves obj null, and the first
        /// component read then throws NullReferenceException.
        /// </summary>
        public static Float3 GetRequiredVector3(this JObject json, String key)
        {
            var obj = (JObject)json[key];
            Single x = obj.GetInvariantFloat("x");
            Single y = obj.GetInvariantFloat("y");
            Single z = obj.GetInvariantFloat("z");
            return new Float3(x, y, z);
        }

        public static Single GetFloatValue(this JObject json, String key)
        {
            // Single.Parse with only a format provider accepts thousands separators as well as
            // exponents, so "1,234.5" parses to 1234.5. Units are not accepted.
            return Single.Parse(((Object)json[key]).ToString(), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Components are length strings, so each can carry its own unit: x "5 cm" and y "20" give
        /// (50, 20).
        /// </summary>
        public static Float2 GetVector2Value(this JObject json, String key)
        {
            var obj = (JObject)json[key];
            Single x = obj.GetLengthValue("x");
            Single y = obj.GetLengthValue("y");
            return new Float2(x, y);
        }

        /// <summary>
        /// Same as GetVector2Value, with a third length-string component for Z.
        /// </summary>
        public static Float3 GetVector3Value(this JObject json, String key)
        {
            var obj = (JObject)json[key];
            Single x = obj.GetLengthValue("x");
            Single y = obj.GetLengthValue("y");
            Single z = obj.GetLengthValue("z");
            return new Float3(x, y, z);
        }

        /// <summary>
        /// Four plain invariant numbers, with no unit handling.
        /// </summary>
        public static Float4 GetVector4Value(this JObject json, String key)
        {
            var obj = (JObject)json[key];
            Single x = obj.GetInvariantFloat("x");
            Single y = obj.GetInvariantFloat("y");
            Single z = obj.GetInvariantFloat("z");
            Single w = obj.GetInvariantFloat("w");
            return new Float4(x, y, z, w);
        }

        /// <summary>
        /// Получает значение из строки без разделителей тысяч, например: "10.31 mm"
        /// </summary>
        private static Single ParseLength(this String text, CultureInfo culture)
        {
            // Throwing form of TryParseLength: any rejected text raises ArgumentException.
            Single value;
            if (!text.TryParseLength(out value, culture))
                throw new ArgumentException();
            return value;
        }

        /// <summary>
        /// Получает значение из строки без разделителей тысяч, например: "10.31 mm"
        /// </summary>
        private static Boolean TryParseLength(this String text, out Single result, CultureInfo culture)
        {
            result = 0;

            // The text is split on single spaces, and a first token that is not a number fails.
            // With exactly two tokens, the unit must be mm (times 1) or cm (times 10), compared
            // case-insensitively; any other unit fails. With one token, or three or more, the
            // number is taken as it is. So "1.2 CM" gives 12, "5 m" fails, and "5  mm" with two
            // spaces splits into three tokens and gives 5.
            String[] lst = text.Split(new Char[] { ' ' });
            Single v;
            if (!Single.TryParse(lst[0], NumberStyles.Float, culture, out v))
            {
                return false;
            }

            if (lst.Length == 2)
            {
                String s1 = String.Empty;
                if (lst.Length > 1)
                {
                    s1 = lst[1].ToLower(culture);
                }

                if (s1 == "mm")
                {
                    result = MillimetersToUnits(v);
                }
                else if (s1 == "cm")
                {
                    result = CentimetersToUnits(v);
                }
                else
                    return false;
                return true;
            }
            result = v;
            return true;
        }

        /// <summary>
        /// Математические функции для Single, помогают избежать явного приведения типов
        /// </summary>
        private static class TrigMath
        {
            /// <summary>
            /// Single-precision wrappers over System.Math; each casts the double result back, so
            /// Cosine(0) returns 1f.
            /// </summary>
            public const Single PiValue = (Single)Math.PI;

            public static Single ArcCosine(Single value)
            {
                return (Single)Math.Acos(value);
            }

            public static Single ArcTangent(Single value)
            {
                return (Single)Math.Atan(value);
            }

            public static Single ArcTangent2(Single y, Single x)
            {
                return (Single)Math.Atan2(y, x);
            }

            public static Single RoundUp(Single value)
            {
                return (Single)Math.Ceiling(value);
            }

            public static Single Cosine(Single value)
            {
                return (Single)Math.Cos(value);
            }

            public static Single RoundDown(Single value)
            {
                return (Single)Math.Floor(value);
            }

            public static Single PowerOf(Single value, Single power)
            {
                return (Single)Math.Pow(value, power);
            }

            public static Single RoundTo(Single value, Int32 digits = 0)
            {
                return (Single)Math.Round(value, digits);
            }

            public static Single Sine(Single value)
            {
                return (Single)Math.Sin(value);
            }

            public static Single SquareRoot(Single value)
            {
                return (Single)Math.Sqrt(value);
            }

            public static Single Tangent(Single value)
            {
                return (Single)Math.Tan(value);
            }
        }

        /// <summary>
        /// Преобразует см в единицы SDM
        /// </summary>
        private static Single CentimetersToUnits(Single value)
        {
            // Centimetres are multiplied by 10 and millimetres by 1, so one unit equals one
            // millimetre; 2.5 cm becomes 25.
            return value * 10f;
        }

        /// <summary>
        /// Преобразует мм в единицы SDM
        /// </summary>
        private static Single MillimetersToUnits(Single value)
        {
            // Millimetres pass through unchanged.
            return value * 1f;
        }

        /// <summary>
        /// Преобразует радианы в градусы SDM
        /// </summary>
        private static Single RadiansToDegrees(Single value)
        {
            // pi/2 gives 90 and pi gives 180.
            return value / (Single)Math.PI * 180.0f;
        }

        /// <summary>
        /// Rotates a given LightVector2 by the given angle relatively to (0, 0).
        /// </summary>
        private static Float2 RotateBy(this Float2 vector, Single angle)
        {
            // Counterclockwise rotation about (0, 0): (1, 0) rotated by pi/2 gives about (0, 1),
            // and (-20, -10) gives (10, -20).
            Single newX = vector.X * TrigMath.Cosine(angle) - vector.Y * TrigMath.Sine(angle);
            Single newY = vector.X * TrigMath.Sine(angle) + vector.Y * TrigMath.Cosine(angle);
            return new Float2(newX, newY);
        }

        /// <summary>
        /// Rotates a given LightVector2 by the given angle relatively to <paramref name="origin"/> LightVector2.
        /// </summary>
        private static Float2 RotateAroundPoint(this Float2 vector, Float2 origin, Single angle)
        {
            // Shifts so the origin sits at zero, rotates, and shifts back, so the origin itself
            // stays fixed: (80, 40) around (100, 50) by pi/2 gives (110, 30).
            return vector.Subtract(origin).RotateBy(angle).Add(origin);
        }

        /// <summary>
        /// Получает X и Y из lightvector3
        /// </summary>
        private static Float2 GetXY(this Float3 vector)
        {
            // Drops Z and keeps X and Y.
            return new Float2(vector.X, vector.Y);
        }

        #endregion Extensions & private Methods
    }
}
