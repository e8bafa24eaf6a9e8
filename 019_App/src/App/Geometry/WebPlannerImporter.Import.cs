/*
 * Rebuilds a WebPlanner room package as a new main document. Walls come first, then their faces,
 * the floor and ceiling, apertures, room objects, murals, roof bevels and edges. Each import step
 * yields commands that are invoked at once, and later steps depend on earlier results: murals take
 * the room-object map and roof bevels take the wall map. The class-level flags ignoreErrors and
 * hasSkippedObjects choose the warning shown at the end. ImportOutline sets hasSkippedObjects when
 * a region cannot be carried over.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary;
using Priteza.Datamodel.Regions;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.UI;
using Priteza.LevelEditor;

namespace App.Geometry
{
    public static partial class WebPlannerImporter
    {
        /// <summary>
        /// Импортирует проект WebPlanner из файла в новый документ
        /// </summary>
        public static void ImportFile(String fileName)
        {
            DocumentInfo document;
            // The file stream is closed as soon as the package is read, before any document is
            // built.
            using (FileStream stream = File.OpenRead(fileName))
                document = ReadPackage(stream);
            // A null package stops the import before a new document is created.
            if (document == null)
                return;

            RoomModel room = document.Room;
            Get.DocumentManager.NewMainDocument();
            Level level = Get.CurLevel;
            // A missing (NaN) or non-positive height keeps the new level's own height.
            if (!Single.IsNaN(room.DefaultHeight) && room.DefaultHeight > 0)
                level.Height = room.DefaultHeight;

            // Walls are drawn knot to knot, then the last knot is merged with the first one at its point to close the room.
            var walls = new Dictionary<Connection, Wall>();
            foreach (var result in ImportWalls(room))
            {
                result.Command.Invoke(true);
                // The wall just added by the command is taken to be the last one in the level's
                // list.
                Wall wall = level.Walls[level.Walls.Count - 1];
                if (!Single.IsNaN(result.Source.Length) && result.Source.Length > 0)
                    wall.Thickness = result.Source.Length;
                // Each source connection maps to exactly one wall; a repeated key makes Add throw.
                walls.Add(result.Source, wall);
            }
            // Closing the loop runs only when at least one wall was imported.
            if (walls.Count > 0)
            {
                level.Knots.DeselectAll();
                level.Knots.Select(level.Knots[level.Knots.Count - 1]);
                new ApertureCommands.ConnectKnotsCommand("Connect wallKnot").Invoke(true);
            }

            foreach (var pair in walls)
            {
                // The wall's front face takes the connection's Target style and the back face
                // takes its Source style.
                ImportFace(pair.Value.FrontFace.Surface, pair.Key.Target).Command.Invoke(true);
                ImportFace(pair.Value.BackFace.Surface, pair.Key.Source).Command.Invoke(true);
            }
            Room curRoom = Get.CurRoom;
            // The floor is styled from the primary edge and the ceiling from the primary corner,
            // each only when the room and that source exist.
            if (curRoom != null && room.PrimaryEdge != null)
                ImportFace(curRoom.Floor.Surface, room.PrimaryEdge.Start).Command.Invoke(true);
            if (curRoom != null && room.PrimaryCorner != null)
                ImportFace(curRoom.Ceil.Surface, room.PrimaryCorner.Start).Command.Invoke(true);

            if (room.Apertures.Any(m => m != null))
            {
                foreach (var result in ImportApertures(room))
                {
                    // Apertures with no built target are skipped without invoking their command.
                    if (result.Target == null)
                        continue;
                    result.Command.Invoke(true);
                    ImportApertureFaces(result.Source, result.Target);
                }
            }

            var roomObjects = new Dictionary<RoomObject2, RoomObject>();
            foreach (var result in ImportRoomObjects(room))
            {
                result.Command.Invoke(true);
                roomObjects.Add(result.Source, result.Target);
            }

            foreach (var result in ImportMurals(room, roomObjects))
            {
                result.Command.Invoke(true);
                // The mural command always runs, but faces are copied only when a target was
                // built.
                if (result.Target != null)
                    ImportConstructionFaces(result.Source, result.Target);
            }

            foreach (var result in ImportRoofBevels(room, walls))
            {
                result.Command.Invoke(true);
                ImportRoofBevelFaces(result.Source, result.Target);
            }

            foreach (var result in ImportEdges(room))
                result.Command.Invoke(true);

            SaveAttachments(document.Attachments);

            PritezaView view = Get.Framework.UIManager.GetActiveView();
            if (view != null)
                view.FitToAll();
            // Clearing the stacks leaves the imported model as the starting state, with nothing to
            // undo.
            Command.Processor.ClearStacks();

            // At most one warning is shown, and the ignoreErrors warning takes precedence over
            // skipped objects.
            if (ignoreErrors)
                PritezaMessageBox.Show(LevelStrings.WEBPLANNER_IMPORT_INVALID_FORMAT_ATTEMPT_WAS_MADE, PritezaMessageBoxTypes.Warning, true);
            else if (hasSkippedObjects)
                PritezaMessageBox.Show(LevelStrings.WEBPLANNER_IMPORT_MISSING_OBJECTS, PritezaMessageBoxTypes.Warning, true);
        }

        /// <summary>
        /// Переносит регион грани на поверхность. Фон с текстурой из библиотеки материалов
        /// задает материал поверхности; пустые регионы ничего не меняют; плитка и прочие регионы
        /// пропускаются.
        /// </summary>
        private static Command ImportOutline(Surface surface, Outline outline, Boolean mainOutline)
        {
            // Null and straight outlines give no command and do not mark anything as skipped.
            if (outline == null || outline is StraightOutline)
                return null;

            ArcOutline textured = outline as ArcOutline;
            TexturedRegion region = surface.MainRegion == null ? null : surface.MainRegion.FillRegion as TexturedRegion;
            // Only a main outline with an arc finish, on a surface whose main fill is textured,
            // can change the material. The material is looked up by the finish keys.
            if (mainOutline && textured != null && region != null)
            {
                MaterialObject material = FindMaterial(textured.Finish.Keys);
                if (material != null && material.Material != null)
                    return new ApertureCommands.ChangeMaterialCommand(region.Material, material.Material);
            }

            // Every other case, including a finish with no matching library material, flags
            // skipped objects for the final warning.
            hasSkippedObjects = true;
            return null;
        }
    }
}
