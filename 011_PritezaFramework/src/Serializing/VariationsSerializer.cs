/*
 * Stores room snapshots (variations) as file pairs in a variations folder: a .data file holding
 * the whole RoomSnapshot and a .info file holding only its SnapshotInfo. Load lists variations by
 * reading just the .info files into the variations manager, and LoadSnapshot reads one .data file
 * by variation name when needed. SaveSnapshot repairs the room, caches it, copies texture and
 * environment images, detaches the snapshot from its room, serializes it, writes the info file and
 * then restores the links. The removal methods delete both files of a pair. Each
 * TimeProfiler.Start is matched by an End on every normal return path, so early returns close
 * their open scopes first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Document.Variations;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Priteza.Datamodel.Document.Variations;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Document;
using Priteza.Framework.Util;
using Priteza.Framework.Util.FileUtils;

namespace Priteza.Framework.Serializing {
    internal static class VariationsSerializer {
        public const String INFO_FILE_EXTENSION = ".info";
        public const String DATA_FILE_EXTENSION = ".data";

        public static void Load(ProjectRecord record) {
            TimeProfiler.Start("Loading of variations");
            // Clears the existing snapshots first, so loading a project again does not add the
            // same variations twice.
            Get.Document.VariationsManager.RoomSnapshots.Clear();
            LoadVariations(record);
            TimeProfiler.End();
        }

        
        private static void LoadVariations(ProjectRecord record) {
            TimeProfiler.Start("VariationsSerializer::LoadVariations");
            String folder = record.VariationsFolder;
            if (!Directory.Exists(folder)) {
                TimeProfiler.End();
                return;
            }

            DirectoryInfo di = new DirectoryInfo(folder);
            // Only .info files with a matching .data file count as variations. For example,
            // "A.info" is loaded only if "A.data" also exists, and a lone .info file is skipped.
            foreach (FileInfo fi in di.EnumerateFiles("*" + INFO_FILE_EXTENSION)) {
                String s = Path.GetFileNameWithoutExtension(fi.Name);
                if (File.Exists(Path.Combine(folder, s + DATA_FILE_EXTENSION))) {
                    // fi.FullName is an absolute path, so Path.Combine returns it unchanged and
                    // folder is ignored here.
                    String path = Path.Combine(folder, fi.FullName);

                    BinaryFormatter bf = new BinaryFormatter {
                        Context =
                            new StreamingContext(
                                StreamingContextStates.File, 
                                new SerializationContext(null)),
                        Binder = new DocumentSerializationBinder()
                    };
                    SnapshotInfo snapshot = null;
                    FileStream stream = null;
                    // A file that fails to deserialize is reported and skipped, so one damaged
                    // variation does not stop the loop. A file holding some other type also gives
                    // null through the as cast and is skipped.
                    try {
                        stream = File.OpenRead(path);
                        snapshot = bf.Deserialize(stream) as SnapshotInfo;
                    } catch (Exception ex) {
                        ErrorManager.Report("VariationsSerializer.Load()", "error loading of variation", ex, "", true);
                    } finally {
                        if (stream != null) {
                            stream.Close();
                        }
                    }

                    if (snapshot != null) {
                        // Only the SnapshotInfo from the .info file is added here, and the room
                        // data in .data is not read at this point.
                        Get.Document.VariationsManager.AddSnapshot(snapshot, Get.Document, false);
                    }
                }
            }

            TimeProfiler.End();
        }

        private static String GetFileName(RoomSnapshot snapshot) {
            return GetFileName(snapshot.Name);
        }

        /// <summary>
        /// Turns a variation name into the shared base name of its .data and .info files by
        /// replacing each character that is invalid in file names with '_'. For example, "Kitchen:
        /// A" becomes "Kitchen_ A". Names that differ only in such characters map to the same pair
        /// of files. A null or blank name throws.
        /// </summary>
        private static String GetFileName(String originalName) {
            if (String.IsNullOrWhiteSpace(originalName)) {
                throw new ArgumentNullException("originalName");
            }

            return Path.GetInvalidFileNameChars().Aggregate(
                originalName, 
                (current, c) => current.Replace(c, '_'));
        }

        private static String GetVariationsFolder() {
            return Path.Combine(Get.DocumentManager.CurrentProjectFolder, "Variations");
        }

        /// <summary>
        /// Directory.CreateDirectory also succeeds when the folder already exists. Any failure is
        /// reported and turned into false rather than thrown.
        /// </summary>
        private static Boolean CreateFolderIfNecessary(String folder) {
            try {
                Directory.CreateDirectory(folder);
                return true;
            } catch (Exception ex) {
                ErrorManager.Report("VariationSerializer.CreateFolderIfNecessary", ex);
                return false;
            }
        }

        /// <summary>
        /// Reads the full snapshot from the current project's variations folder, not from a
        /// ProjectRecord. It returns null when that folder is missing, which is not reported. A
        /// missing file, a failed read or a wrong type is reported and also gives null. A blank
        /// name throws from GetFileName before any file access.
        /// </summary>
        public static RoomSnapshot LoadSnapshot(String variationName) {
            String originalPath = GetVariationsFolder();
            if (!Directory.Exists(originalPath)) {
                return null;
            }

            String fileName = GetFileName(variationName);
            String path = Path.Combine(originalPath, fileName);
            path += DATA_FILE_EXTENSION;

            if (!File.Exists(path)) {
                ErrorManager.Report(
                    "VariationsSerializer::LoadSnapshot", 
                    "File doesn't exists", 
                    true, 
                    true, 
                    path);
                return null;
            }

            // The DocumentSerializationBinder is set only on the reading side. Saving uses a
            // formatter without it.
            BinaryFormatter bf = new BinaryFormatter {
                Context =
                    new StreamingContext(
                        StreamingContextStates.File, 
                        new SerializationContext(null)),
                Binder = new DocumentSerializationBinder()
            };
            RoomSnapshot snapshot = null;

            FileStream stream = null;
            try {
                stream = File.OpenRead(path);
                snapshot = bf.Deserialize(stream) as RoomSnapshot;
                // If the repair steps throw after a successful deserialize, the error is reported
                // but the snapshot is still returned without repair.
                FixSnapshot(snapshot);    
            } catch (Exception ex) {
                ErrorManager.Report(
                    "VariationsSerializer.LoadRoom()", 
                    "error loading of variation", 
                    ex, 
                    "", 
                    true);
            } finally {
                if (stream != null) {
                    stream.Close();
                    stream.Dispose();
                }
            }

            if (snapshot == null) {
                ErrorManager.Report(
                    "VariationsSerializer::LoadSnapshot", 
                    "snapshot == null", 
                    true,
                    true,
                    String.Format("Name: {0}, Path: {1}", variationName, path));
            }
            return snapshot;
        }
        
        /// <summary>
        /// Runs the four DocumentManager repairs on the level of the snapshot's room, in this
        /// order. It does nothing when the snapshot has no room.
        /// </summary>
        private static void FixSnapshot(RoomSnapshot snapshot) {
            Room room = snapshot.GetRoom();
            if (room != null) {
                DocumentManager.FixHalfApertures(room.Level);
                DocumentManager.RemoveDefectiveRegions(room.Level);
                DocumentManager.FixWrongChildObjects(room.Level);
                DocumentManager.RebindLostObjects(room.Level);
            }
        }

        /// <summary>
        /// Requires a non-null snapshot. If the snapshot has no room, nothing is written. A blank
        /// folder falls back to the current project's variations folder, and a null record falls
        /// back to one built from the current document.
        /// </summary>
        public static void SaveSnapshot(
            RoomSnapshot snapshot,
            String variationsFolder,
            ProjectRecord record) {
            if (snapshot == null) {
                throw new ArgumentNullException("snapshot");
            }

            TimeProfiler.Start("VariationsSerializer::SaveSnapshot : " + snapshot.Name);
            TimeProfiler.Start("VariationsSerializer::SaveSnapshot - loading snapshot's room");
            Room room = snapshot.GetRoom();

            TimeProfiler.End();

            if (room == null) {
                TimeProfiler.End();
                return;
            }
            TimeProfiler.Start("VariationsSerializer::SaveSnapshot - fixing snapshot");
            FixSnapshot(snapshot);
            TimeProfiler.End();  

            TimeProfiler.Start("VariationsSerializer::SaveSnapshot - caching");
            // Remembers whether the room was already cached, so every exit path clears only a
            // cache that this call created.
            Boolean cachedAlready = snapshot.IsRoomCached;
            if (!cachedAlready) {
                snapshot.CacheRoom();
            }

            String folder = String.IsNullOrWhiteSpace(variationsFolder) ? GetVariationsFolder() : variationsFolder;
            // If the folder cannot be created, the method returns after closing both open profiler
            // scopes: the caching scope and the outer one.
            if (!CreateFolderIfNecessary(folder)) {
                if (!cachedAlready) {
                    snapshot.ClearCache();
                }
                TimeProfiler.End();
                TimeProfiler.End();
                return;
            }
            TimeProfiler.End();

            // Textures and environment images are written while the snapshot is still connected to
            // its room, before it is detached below.
            SaveMaterialsForSnapshot(snapshot, record);
            
            SaveEnvironmentsForSnapshot(snapshot, record);


            TimeProfiler.Start("VariationsSerializer::SaveSnapshot - prepare paths");
            // The data and info files share one base name. For example, a snapshot named "Room A"
            // is written to "Room A.data" and "Room A.info".
            String fileName = GetFileName(snapshot);
            String infoFileName = fileName;
            fileName += DATA_FILE_EXTENSION;
            infoFileName += INFO_FILE_EXTENSION;

            String path = Path.Combine(folder, fileName);
            String infoPath = Path.Combine(folder, infoFileName);
            TimeProfiler.End();

            TimeProfiler.Start("VariationsSerializer::SaveSnapshot - disconnecting the document");
            // odpojime objekty od projektu, abychom mohli ten projekt serializovat
            snapshot.DisconnectFromTheRoom();
            TimeProfiler.End();

            TimeProfiler.Start("VariationsSerializer::SaveSnapshot - serializing the document");
            // ulozime obejkt
            BinaryFormatter bf = new BinaryFormatter();
            bf.Context = new StreamingContext(StreamingContextStates.File,
                new SerializationContext(null));

            // provedeme serializaci
            FileStream stream = File.OpenWrite(path);
            try {
                bf.Serialize(stream, snapshot);
            } catch {
                stream.Close();
                snapshot.RestoreAfterDisconnecting();
                if (!cachedAlready) {
                    snapshot.ClearCache();
                }
                throw;
            }
            stream.Close();
            TimeProfiler.End();

            // Without an info file, Load will not list this variation the next time the project
            // opens, even though the .data file exists.
            if (snapshot.Info != null) {
                // ulozime info o snapshotu:
                SaveSnapshotInfo(snapshot, infoPath);
            }


            TimeProfiler.Start("VariationsSerializer::SaveSnapshot - restoring the connections, clearing cache");
            // obnovime odpojene vazby
            snapshot.RestoreAfterDisconnecting();
            if (!cachedAlready) {
                snapshot.ClearCache();
            }

            TimeProfiler.End();
            TimeProfiler.End();
        }

        /// <summary>
        /// Deletes this snapshot's environment folder (DataFolder/Environments/&lt;snapshot
        /// name&gt;) first, so images from an earlier save do not remain. It then copies the images
        /// of every non-native sky when the user setting allows it. The raw snapshot name is used
        /// here, not the sanitized file name.
        /// </summary>
        private static void SaveEnvironmentsForSnapshot(RoomSnapshot snapshot, ProjectRecord record) {
            ProjectRecord projectRecord = record ?? new ProjectRecord(Get.Document.FileName) {ProjectFolder = Get.DocumentManager.CurrentProjectFolder};
            List<LightingMode> lightingModes = snapshot.Environment.LightingModes;
            
            String environmentsFolder = Path.Combine(projectRecord.DataFolder, "Environments", snapshot.Name);
            if (Directory.Exists(environmentsFolder)) {
                new DeleteDirectoryOperation(environmentsFolder, false).Run();
            }

            foreach (LightingMode mode in lightingModes) {
                // Nedulezite environmenty se nevkladaji
                Boolean isNative = Get.Framework.SkyManager.IsNativeEnvironment(mode.Sky);
                if (Get.PritezaSettings.CurrentUserSettings.SaveEnvironmentPicturesWithProject && !isNative) {
                    UniqueFilesWriter writer = new UniqueFilesWriter(
                        projectRecord.ProjectFolder, UniqueFilesWriter.SameFilesPolicyType.UseFirstAdded);
                    foreach (
                        String path in
                            SkyManager.GetEnvironmentImageFilePaths(mode.Sky)) {
                        // The target is DataFolder/Environments/<snapshot name>/<sky name>/<image
                        // file name>. It is made relative to the writer's output directory before
                        // being added.
                        String targetPath = Path.GetFileName(path);
                        targetPath = Path.Combine(new String[] {
                            projectRecord.DataFolder, "Environments", snapshot.Name,
                            mode.Sky.Name, targetPath
                        });
                        Directory.CreateDirectory(Path.Combine(environmentsFolder, mode.Sky.Name));
                        targetPath = IOUtils.MakeRelativePath(targetPath, writer.OutputDirectory);
                        writer.AddFile(targetPath, path);
                    }
                }
            }
        }

        /// <summary>
        /// Serializes only snapshot.Info. Errors are reported and not thrown, so a failed info file
        /// never aborts the surrounding save.
        /// </summary>
        private static void SaveSnapshotInfo(RoomSnapshot snapshot, String path) {
            TimeProfiler.Start("VariationsSerializer::SaveSnapshotInfo : " + snapshot.Name);
            try {
                BinaryFormatter bf = new BinaryFormatter();
                bf.Context = new StreamingContext(
                    StreamingContextStates.File,
                    new SerializationContext(null));

                FileStream fileStream = File.OpenWrite(path);
                bf.Serialize(fileStream, snapshot.Info);
                fileStream.Close();
            } catch (Exception ex) {
                ErrorManager.Report("VariationsSerializer::SaveSnapshotInfo",
                    "Error saving of information file of snapshot", ex, "", true);
            }
            TimeProfiler.End();
        }

        /// <summary>
        /// nove metody pro ukladani textur k variaci
        /// </summary>
        private static void SaveMaterialsForSnapshot(RoomSnapshot snapshot, ProjectRecord record) {
            TimeProfiler.Start("VariationsSerializer::SaveMaterialsForSnapshot");
            ProjectRecord projectRecord = record ?? new ProjectRecord(Get.Document.FileName) {ProjectFolder = Get.DocumentManager.CurrentProjectFolder};
            UniqueFilesWriter writer = new UniqueFilesWriter(
                projectRecord.ProjectFolder, UniqueFilesWriter.SameFilesPolicyType.UseFirstAdded);

            // The texture folder is given to DocumentManager relative to the project folder.
            String texturesFolder = IOUtils.MakeRelativePath(projectRecord.TextureImagesFolder, projectRecord.ProjectFolder);
            // No textures are saved at all while the document file name contains "Untitled".
            // Object textures depend on SaveGeometryWithProject, while region and aperture
            // textures depend on SaveTilePicturesWithProject.
            if (!Get.Document.FileName.Contains("Untitled")) {
                if (Get.PritezaSettings.CurrentUserSettings.SaveGeometryWithProject) {
                    SaveVariationObjectTextures(writer, texturesFolder, snapshot);
                }

                if (Get.PritezaSettings.CurrentUserSettings.SaveTilePicturesWithProject) {
                    SaveRegionTextures(writer, texturesFolder, snapshot);
                    SaveApertureTextures(writer, texturesFolder, snapshot);
                }
            }

            TimeProfiler.End();
        }

        private static void SaveApertureTextures(UniqueFilesWriter writer, String folder, RoomSnapshot snapshot) {
            foreach (Material material in GetApertureMaterials(snapshot)) {
                DocumentManager.AddMaterialTextureFile(writer, folder, material);
            }
        }

        private static void SaveRegionTextures(UniqueFilesWriter writer, String folder, RoomSnapshot snapshot) {
            foreach (Material material in GetRegionMaterials(snapshot)) {
                DocumentManager.AddMaterialTextureFile(writer, folder, material);
            }
        }

        /// <summary>
        /// Unlike the region and aperture versions, this method catches and reports any error, so
        /// it does not throw to its caller.
        /// </summary>
        public static void SaveVariationObjectTextures(UniqueFilesWriter writer, String folder, RoomSnapshot snapshot) {
            try {
                foreach (Material material in GetRoomObjectMaterials(snapshot)) {
                    DocumentManager.AddMaterialTextureFile(writer, folder, material);
                }
            } catch (Exception ex) {
                ErrorManager.Report("DocumentManager::SaveVariationsTextures", ex);
            }
        }

        private static IEnumerable<Material> GetApertureMaterials(RoomSnapshot snapshot) {
            // The set uses reference equality, so each material instance is written once, and
            // distinct instances are kept apart even when they compare equal.
            HashSet<Material> materials = new HashSet<Material>(ReferenceEqualityComparer<Material>.Instance);

            Room room = snapshot.GetRoom();
            if (room != null) {
                Level level = room.Level;
                if (level != null) {
                    foreach (Aperture aperture in level.Apertures) {
                        foreach (Material material in aperture.GetUsedMaterials()) {
                            materials.Add(material);
                        }
                    }
                }
            }

            return materials;
        }

        private static IEnumerable<Material> GetRegionMaterials(RoomSnapshot snapshot) {
            Room room = snapshot.GetRoom();
            HashSet<Material> hashSet = new HashSet<Material>(ReferenceEqualityComparer<Material>.Instance);
            if (room != null) {
                // Walks the whole region hierarchy of each surface. A tiled region contributes
                // only when it has at least one tile region, and any textured region contributes.
                // A region of both kinds is checked twice, and the set drops the duplicates.
                foreach (Surface surface in room.AllSurfaces) {
                    foreach (Region region in surface.MainRegion.RegionsInHiererhy) {
                        TiledRegion tiledRegion = region as TiledRegion;
                        if (tiledRegion != null && tiledRegion.TileRegions.Count > 0) {
                            tiledRegion.GetMaterials(hashSet);
                        }
                        TexturedRegion texturedRegion = region as TexturedRegion;
                        if (texturedRegion != null) {
                            texturedRegion.GetMaterials(hashSet);
                        }
                    }
                }
            }
            return hashSet;
        }

        private static IEnumerable<Material> GetRoomObjectMaterials(RoomSnapshot snapshot) {
            HashSet<Material> materials = new HashSet<Material>(ReferenceEqualityComparer<Material>.Instance);

            Room room = snapshot.GetRoom();
            if (room != null) {
                foreach (RoomObject roomObject in room.RoomObjects) {
                    foreach (Material m in roomObject.GetMaterials()) {
                        materials.Add(m);
                    }
                }
            }

            return materials;
        }

        // ulozeni snapshotu bez udani adresare
        public static void SaveSnapshot(RoomSnapshot snapshot) {
            String folder = GetVariationsFolder();
            SaveSnapshot(snapshot, folder, null);
        }

        public static void RemoveSnapshot(RoomSnapshot snapshot) {
            String folder = GetVariationsFolder();
            RemoveSnapshot(snapshot, folder);
        }

        /// <summary>
        /// Deletes both files of a variation by name in the current project's variations folder.
        /// File.Delete does not throw for a missing file. Only an IOException is caught and
        /// reported, and if deleting the data file throws, deleting the info file is not attempted.
        /// </summary>
        public static void RemoveSnapshot(String name) {
            TimeProfiler.Start("VariationsSerializer::RemoveSnapshot");
            String originalPath = GetVariationsFolder();
            if (!Directory.Exists(originalPath)) {
                TimeProfiler.End();
                return;
            }

            String fileName = GetFileName(name);
            String infoFileName = fileName;
            fileName += DATA_FILE_EXTENSION;
            infoFileName += INFO_FILE_EXTENSION;

            String path = Path.Combine(originalPath, fileName);
            String infoPath = Path.Combine(originalPath, infoFileName);

            try {
                File.Delete(path);
                File.Delete(infoPath);
            } catch (IOException ex) {
                ErrorManager.Report("VariationsSerializer::RemoveSnapshot", "Error deleting the variation from the disk",
                    ex, path, true);
            }
            TimeProfiler.End();
        }

        /// <summary>
        /// Requires a non-null snapshot. A blank folder falls back to the current project's
        /// variations folder. It does nothing when that folder is missing, and otherwise deletes
        /// both files the same way as the name-based overload.
        /// </summary>
        public static void RemoveSnapshot(RoomSnapshot snapshot, String variationsFolder) {
            if (snapshot == null) {
                throw new ArgumentNullException("snapshot");
            }

            TimeProfiler.Start(String.Format("RemoveSnapshot: {0}", snapshot.Name));
            String folder = String.IsNullOrWhiteSpace(variationsFolder) ? GetVariationsFolder() : variationsFolder;
            if (!Directory.Exists(folder)) {
                TimeProfiler.End();
                return;
            }

            String fileName = GetFileName(snapshot);
            String infoFileName = fileName;
            fileName += DATA_FILE_EXTENSION;
            infoFileName += INFO_FILE_EXTENSION;

            String path = Path.Combine(folder, fileName);
            String infoPath = Path.Combine(folder, infoFileName);

            try {
                File.Delete(path);
                File.Delete(infoPath);
            } catch (IOException ex) {
                ErrorManager.Report(
                    "VariationsSerializer::RemoveSnapshot", 
                    "Error deleting the variation from the disk",
                    ex, 
                    path, 
                    true);
            }
            TimeProfiler.End();
        }

        /// <summary>
        /// Saves every snapshot in the variations manager into the record's variations folder
        /// without checking for changes. The record must not be null.
        /// </summary>
        public static void SaveSnapshotsIfNecessary(ProjectRecord record) {
            TimeProfiler.Start("VariationsSerializer::SaveSnapshotsIfNecessary");
            foreach (RoomSnapshot snapshot in Get.Document.VariationsManager.RoomSnapshots) {
                SaveSnapshot(snapshot, record.VariationsFolder, record);
            }
            TimeProfiler.End();
        }
    }
}
